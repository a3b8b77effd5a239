using System;

namespace Belmemex.client
{
	/// <summary>
	/// Login mode
	/// </summary>
	internal class LoginReqInt
	{
		/// <summary>
		/// mode is a string here, while the public LoginReq uses the LoginMode enum.
		/// </summary>
		public String mode { get; set; }

		public String workgroup { get; set; }

		public String user { get; set; }

		public String password { get; set; }

		public String pwdcryptype { get; set; }

		public String certificatebase64 { get; set; }

		public String challengerawbase64 { get; set; }

		public String challengesignedhex { get; set; }
	}


	/// <summary>
	/// Login Trusted mode
	/// </summary>
	internal class LoginTrustedReqInt
	{
		public String workgroup { get; set; }

		public String user { get; set; }
	}

	/// <summary>
	/// Login
	/// </summary>
	public class LoginReq : ILoginReq
	{
		public LoginMode mode { get; set; }

		public String workgroup { get; set; }

		public String user { get; set; }

		public String password { get; set; }

		public String certificatebase64 { get; set; }

		public String challengerawbase64 { get; set; }

		public String challengesignedhex { get; set; }
	}


	/// <summary>
	/// User list
	/// </summary>
	public class UserListReq : IUserListReq
	{
		public Boolean bGetProfileList { get; set; }

		public Boolean bGetSiteList { get; set; }
	}

	public class LicenseCreateReq: ILicenseCreateReq
	{
		public String product { get; set; }

		public String customer { get; set; }

		public String key { get; set; }
	}


	/// <summary>
	/// Import workfolder list
	/// </summary>
	public class ProjectListReq : IProjectListReq
	{
		public String product { get; set; }

		public Boolean bGetWorkList { get; set; }
	}


	/// <summary>
	/// Scripts, data list
	/// </summary>
	public class WorkListReq : IWorkListReq
	{
		public String product { get; set; }

		public String project { get; set; }
	}


	/// <summary>
	/// Basic double authentication, informs the code of verification
	/// </summary>
	public class VerifCodeReq : IVerifCodeReq
	{
		public String twoauthcode { get; set; }
	}


	/// <summary>
	/// Function rights level
	/// </summary>
	internal class FunctionRightsReqInt
	{
		public String[] functions { get; set; }
	}

	internal class FunctionRightsByUserReqInt
	{
		public String user { get; set; }

		public String[] functions { get; set; }
	}

	internal class FunctionRightsByProfileReqInt
	{
		public String profile { get; set; }

		public String[] functions { get; set; }
	}

	public class FunctionRightsReq : IFunctionRightsReq
	{
		/// <summary>
		/// level chooses the request shape: no target, by user or by profile. code fills the user
		/// or profile field.
		/// </summary>
		public FunctionRightsLevel level { get; set; }

		public String code { get; set; }

		public String[] functions { get; set; }
	}

	public class PasswordReq : IPasswordReq
	{
		public string workgroup { get; set; }

		public string user { get; set; }

		public string old_password { get; set; }

		public string new_password { get; set; }
	}

	public class PasswordReqByAction : IPasswordReqByAction
    {
        public string old_password { get; set; }

        public string new_password { get; set; }
	}

	/// <summary>
	/// This is the internal form of ConnectionStringReqPub. The enums are sent as strings, together
	/// with a public key.
	/// </summary>
	internal class ConnectionStringReq
	{
		public String product { get; set; }

		public String type { get; set; }

		public String pubkey { get; set; }
	}

	public class ConnectionStringReqPub : IConnectionStringReqPub
	{
		public DatabaseProductID product { get; set; }

		public DatabaseOwner type { get; set; }
	}
}

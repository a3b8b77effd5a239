using System;
using System.Runtime.InteropServices;


namespace Belmemex.client
{
	/// <summary>
	/// COM contract GUID; DispIds must stay as they are.
	/// </summary>
	[Guid("AE53FA0D-1F08-4101-BB8E-6A97F04F6BC0")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComVisible(true)]
	public interface ICheckUserReq
	{

		/// <summary>
		/// The login.
		/// </summary>
		[DispId(1610743808)]
		string user { get; set; }
		/// <summary>
		/// The user password or the secret code for a two-factor authentication user according to the 2nd factor enabled parameter<br/>
		/// If the login is a two-factor authentication user and the 2nd factor enabled parameter enables OTP or an identity service, the secret code has to be passed in argument, not the password.
		/// </summary>
		[DispId(1610743810)]
		string password { get; set; }

		/// <summary>
		/// The ctrl of the user password. Only use when password not entered
		/// </summary>
		[DispId(1610743812)]
		bool ctrlpwd { get; set; }

	}
}

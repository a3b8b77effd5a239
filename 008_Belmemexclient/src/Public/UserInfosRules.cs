using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using Newtonsoft.Json;

namespace Belmemex.client.Public
{
	///<summary>
	/// Password and feature rules of the user.
	///</summary>
	public class UserInfosRules : IUserInfosRules
    {
		/// <summary>
		/// Mini number of digits in the user password.
		/// </summary>
		public int iAccountsMinDigitsInPassword {get; set;}

		/// <summary>
		/// Mini number of capital letters in the password.
		/// </summary>
		public int iAccountsMinCapLettersInPassword {get; set;}

		/// <summary>
		/// Mini length of the password.
		/// </summary>
		public int iAccountsMinPasswordLength {get; set;}

		/// <summary>
		/// Check the last passwords.
		/// </summary>
		public int iAccountsCheckPasswordsHistoryLength {get; set;}

		/// <summary>
		/// Check if the password is different from the login name.
		/// </summary>
		public bool bAccountsCheckPasswordsDifferFromUserName {get; set;}

		/// <summary>
		/// Value of the default password.
		/// </summary>
		public string sAccountsDefaultPassword {get; set;}

		/// <summary>
		/// Custom LDAP server
		/// </summary>
		public bool bUseCustomLDAPServer {get; set;}

		/// <summary>
		/// Sage ID enabled
		/// </summary>
		public bool bSageIDEnabled {get; set;}

		/// <summary>
		/// Sage ID V2 enabled
		/// </summary>
		public bool bSageIDV2Enabled {get; set;}

		/// <summary>
		/// SAML enabled
		/// </summary>
		public bool bSAMLEnabled {get; set;}

		/// <summary>
		/// Update emails with SAML
		/// </summary>
		public bool bSAMLUseMail {get; set;}

		/// <summary>
		/// Manage activation users
		/// </summary>
		public bool bActivateUsers {get; set;}

		/// <summary>
		/// Manage activation sites
		/// </summary>
		public bool bActivateSites {get; set;}

		/// <summary>
		/// Manage activation profiles
		/// </summary>
		public bool bActivateProfiles {get; set;}

		/// <summary>
		/// Manage activation export transferts
		/// </summary>
		public bool bActivateBankexport {get; set;}

		/// <summary>
		/// Manage activation report transferts
		/// </summary>
		public bool bActivateBankreport {get; set;}

		/// <summary>
		/// Manage activation clean transferts
		/// </summary>
		public bool bActivateBankdelete {get; set;}

		/// <summary>
		/// Manage activation of workflow
		/// </summary>
		public bool bActivateWorkflow {get; set;}

		/// <summary>
		/// Manage activation for control procedures
		/// </summary>
		public bool bActivateCtrlproc {get; set;}

		/// <summary>
		/// Manage four eyes for user
		/// </summary>
		public bool bFourEyesUsers {get; set;}

		/// <summary>
		/// Manage four eyes for sites
		/// </summary>
		public bool bFourEyesSites {get; set;}

		/// <summary>
		/// Manage four eyes for profiles
		/// </summary>
		public bool bFourEyesProfiles {get; set;}

		/// <summary>
		/// Manage four eyes for params
		/// </summary>
		public bool bFourEyesParams {get; set;}

		/// <summary>
		/// Manage four eyes for conception objects
		/// </summary>
		public bool bFourEyesConception {get; set;}

		/// <summary>
		/// Manage four eyes for correspondants
		/// </summary>
		public bool bFourEyesCorrespondances {get; set;}

		/// <summary>
		/// Manage four eyes for third party
		/// </summary>
		public bool bFourEyesThdpartlist {get; set;}

		/// <summary>
		/// Manage four eyes for bank exportation
		/// </summary>
		public bool bFourEyesBankexport {get; set;}

		/// <summary>
		/// Manage four eyes for bank reporting
		/// </summary>
		public bool bFourEyesBankreport {get; set;}

		/// <summary>
		/// Manage four eyes for bank cleaning
		/// </summary>
		public bool bFourEyesBankdelete {get; set;}
	}
}

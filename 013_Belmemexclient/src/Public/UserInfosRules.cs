using System;

namespace Belmemex.client.Public
{
    #region UserInfos object, defines all attributs
    /// <summary>
    /// User infos object
    /// </summary>
    public class UserInfosRules : IUserInfosRules
    {
        #region IUserInfos
        /// <summary>
        /// Identifies the minimum number of digits in a password
        /// </summary>
        public int iAccountsMinDigitsInPassword { get; set; }

        /// <summary>
        /// Identifies the minimum number of capital letters in a password
        /// </summary>
        public int iAccountsMinCapLettersInPassword { get; set; }

        /// <summary>
        /// Identifies the minimum password length
        /// </summary>
        public int iAccountsMinPasswordLength { get; set; }

        /// <summary>
        /// Identifies which password history length will not be allowed
        /// </summary>
        public int iAccountsCheckPasswordsHistoryLength { get; set; }

        /// <summary>
        /// true to Identifies that the password cannot be similar to the User ID
        /// </summary>
        public bool bAccountsCheckPasswordsDifferFromUserName { get; set; }

        /// <summary>
        /// Identifies the default password
        /// </summary>
        public System.String sAccountsDefaultPassword { get; set; }

        /// <summary>
        /// true if using custom LDAP server
        /// </summary>
        public bool bUseCustomLDAPServer { get; set; }

        /// <summary>
        /// true if using SageID, V1 (AD FS V9)
        /// </summary>
        public bool bSageIDEnabled { get; set; }

        /// <summary>
        /// true if using SageID, V2 (AD FS V10 )
        /// </summary>
        public bool bSageIDV2Enabled { get; set; }

        /// <summary>
        /// true if using SAML
        /// </summary>
        public bool bSAMLEnabled { get; set; }

        /// <summary>
        /// true if using e-mail against user ID during security check
        /// </summary>
        public bool bSAMLUseMail { get; set; }

        /// <summary>
        /// true if Activate users is checked
        /// </summary>
        public bool bActivateUsers { get; set; }

        /// <summary>
        /// true if Activate sites is checked
        /// </summary>
        public bool bActivateSites { get; set; }

        /// <summary>
        /// true if Activate profiles is checked
        /// </summary>
        public bool bActivateProfiles { get; set; }

        /// <summary>
        /// true if Activate CFONBAI creation is checked
        /// </summary>
        public bool bActivateBankexport { get; set; }

        /// <summary>
        /// true if Activate BR import is checked
        /// </summary>
        public bool bActivateBankreport { get; set; }

        /// <summary>
        /// true if Activate BR deletion is checked
        /// </summary>
        public bool bActivateBankdelete { get; set; }

        /// <summary>
        /// true if Activate workflow is checked
        /// </summary>
        public bool bActivateWorkflow { get; set; }

        /// <summary>
        /// true if Activate CTRLPROG is checked
        /// </summary>
        public bool bActivateCtrlproc { get; set; }

        /// <summary>
        /// true if 4yes users is checked
        /// </summary>
        public bool bFourEyesUsers { get; set; }

        /// <summary>
        /// true if 4yes sites is checked
        /// </summary>
        public bool bFourEyesSites { get; set; }

        /// <summary>
        /// true if 4yes profiles is checked
        /// </summary>
        public bool bFourEyesProfiles { get; set; }

        /// <summary>
        /// true if 4yes params is checked
        /// </summary>
        public bool bFourEyesParams { get; set; }

        /// <summary>
        /// true if 4yes conceptions is checked
        /// </summary>
        public bool bFourEyesConception { get; set; }

        /// <summary>
        /// true if 4yes correspondences is checked
        /// </summary>
        public bool bFourEyesCorrespondances { get; set; }

        /// <summary>
        /// true if 4yes thdpartlist is checked
        /// </summary>
        public bool bFourEyesThdpartlist { get; set; }

        /// <summary>
        /// true if 4yes bankexport is checked
        /// </summary>
        public bool bFourEyesBankexport { get; set; }

        /// <summary>
        /// true if 4yes bankreport is checked
        /// </summary>
        public bool bFourEyesBankreport { get; set; }

        /// <summary>
        /// true if 4yes bankdelete is checked
        /// </summary>
        public bool bFourEyesBankdelete { get; set; }

        #endregion IUserInfos
    }
    #endregion UserInfos object, defines all attributs
}

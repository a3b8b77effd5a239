using System;

namespace Belmemex.client.Public
{
    /// <summary>
    /// Public class data attribut elmnt sec
    /// </summary>
    public class DataParamsUpdatePassword : IDataParamsUpdatePassword
    {
        #region IDataParamsUpdatePassword

        /// <summary>
        /// Identifies the default password
        /// </summary>
        public System.String sAccountsDefaultPassword { get; set; }

        /// <summary>
        /// 1 if bTrustedConnection enabled else 0
        /// </summary>
        public int bTrustedConnection { get; set; } = -1;

        /// <summary>
        /// Identifies the minimum number of digits in a password
        /// </summary>
        public int iAccountsMinDigitsInPassword { get; set; } = -1;

        /// <summary>
        /// Identifies the minimum number of capital letters in a password
        /// </summary>
        public int iAccountsMinCapLettersInPassword { get; set; } = -1;

        /// <summary>
        /// Identifies the minimum password length            
        /// </summary>
        public int iAccountsMinPasswordLength { get; set; } = -1;

        /// <summary>
        /// Identifies which password history length will not be allowed             
        /// </summary>
        public int iAccountsCheckPasswordsHistoryLength { get; set; } = -1;

        /// <summary>
        /// 1 = to Identifies that the password cannot be similar to the User ID
        /// 0 = to Identifies that the password may be similar to the User ID
        /// </summary>
        public int bAccountsCheckPasswordsDifferFromUserName { get; set; } = -1;

        /// <summary>
        /// Identifies the default password validity period type
        /// 0 - MONTH
        /// 1 - DAY
        /// 2 - HOUR 
        /// </summary>
        public int iAccountsDefaultPasswordValidityPeriodType { get; set; } = -1;

        /// <summary>
        /// Identifies the default password validity period count
        /// </summary>
        public int iAccountsDefaultPasswordValidityPeriodCount { get; set; } = -1;

        /// <summary>
        /// Identifies the password validity period type
        /// 0 - MONTH
        /// 1 - DAY
        /// 2 - HOUR 
        /// </summary>
        public int iAccountsPasswordValidityPeriodType { get; set; } = -1;

        /// <summary>
        /// Identifies the password validity period count
        /// </summary>
        public int iAccountsPasswordValidityPeriodCount { get; set; } = -1;

        /// <summary>
        /// Identifies the maximum unsuccessful login attempts (before the account is required to wait.) 
        /// </summary>
        public int iAccountsLockoutAfterAttemtsCount { get; set; } = -1;

        /// <summary>
        /// Identifies the account lockout period type
        /// 0 - MONTH
        /// 1 - DAY
        /// 2 - HOUR 
        /// </summary>
        public int iAccountsLockoutPeriodType { get; set; } = -1;

        /// <summary>
        /// Identifies the count of iAccountsLockoutPeriodType
        /// </summary>
        public int iAccountsLockoutPeriodCount { get; set; } = -1;

        #endregion IDataParamsUpdatePassword
    }
}

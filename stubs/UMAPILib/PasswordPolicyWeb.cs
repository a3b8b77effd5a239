// Stand-in for PasswordPolicyWeb of the UMAPILib COM library: the workgroup's password, lock-out,
// activation and four-eyes rules, kept in UM_PARAMS (a value set is stored at once; an absent value
// reads as false, 0, "" or TimeSpan.MinValue, which means "no limit").
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace UMAPILib
{
    public class PasswordPolicyWeb : BaseObject
    {
        public PasswordPolicyWeb(UMAPIUser p_oUser)
        {
            CopyWorkgroupInfos(p_oUser);
        }

        public bool AccountsCheckPasswordsDifferFromUserName { get { return GetBool("AccountsCheckPasswordsDifferFromUserName"); } set { SetBool("AccountsCheckPasswordsDifferFromUserName", value); } }
        public bool ActivateBankdelete { get { return GetBool("ActivateBankdelete"); } set { SetBool("ActivateBankdelete", value); } }
        public bool ActivateBankexport { get { return GetBool("ActivateBankexport"); } set { SetBool("ActivateBankexport", value); } }
        public bool ActivateBankreport { get { return GetBool("ActivateBankreport"); } set { SetBool("ActivateBankreport", value); } }
        public bool ActivateCtrlproc { get { return GetBool("ActivateCtrlproc"); } set { SetBool("ActivateCtrlproc", value); } }
        public bool ActivateProfiles { get { return GetBool("ActivateProfiles"); } set { SetBool("ActivateProfiles", value); } }
        public bool ActivateSites { get { return GetBool("ActivateSites"); } set { SetBool("ActivateSites", value); } }
        public bool ActivateUsers { get { return GetBool("ActivateUsers"); } set { SetBool("ActivateUsers", value); } }
        public bool ActivateWorkflow { get { return GetBool("ActivateWorkflow"); } set { SetBool("ActivateWorkflow", value); } }
        public bool FourEyesBankdelete { get { return GetBool("FourEyesBankdelete"); } set { SetBool("FourEyesBankdelete", value); } }
        public bool FourEyesBankexport { get { return GetBool("FourEyesBankexport"); } set { SetBool("FourEyesBankexport", value); } }
        public bool FourEyesBankreport { get { return GetBool("FourEyesBankreport"); } set { SetBool("FourEyesBankreport", value); } }
        public bool FourEyesConception { get { return GetBool("FourEyesConception"); } set { SetBool("FourEyesConception", value); } }
        public bool FourEyesCorrespondances { get { return GetBool("FourEyesCorrespondances"); } set { SetBool("FourEyesCorrespondances", value); } }
        public bool FourEyesParams { get { return GetBool("FourEyesParams"); } set { SetBool("FourEyesParams", value); } }
        public bool FourEyesProfiles { get { return GetBool("FourEyesProfiles"); } set { SetBool("FourEyesProfiles", value); } }
        public bool FourEyesSites { get { return GetBool("FourEyesSites"); } set { SetBool("FourEyesSites", value); } }
        public bool FourEyesThdpartlist { get { return GetBool("FourEyesThdpartlist"); } set { SetBool("FourEyesThdpartlist", value); } }
        public bool FourEyesUsers { get { return GetBool("FourEyesUsers"); } set { SetBool("FourEyesUsers", value); } }
        public bool SecureAuthenticationCheckCertificateDates { get { return GetBool("SecureAuthenticationCheckCertificateDates"); } set { SetBool("SecureAuthenticationCheckCertificateDates", value); } }
        public bool SecureAuthenticationCheckCertificateSignature { get { return GetBool("SecureAuthenticationCheckCertificateSignature"); } set { SetBool("SecureAuthenticationCheckCertificateSignature", value); } }
        public int AccountsCheckPasswordsHistoryLength { get { return GetInt("AccountsCheckPasswordsHistoryLength"); } set { Set("AccountsCheckPasswordsHistoryLength", value.ToString()); } }
        public int AccountsLockoutAfterAttemtsCount { get { return GetInt("AccountsLockoutAfterAttemtsCount"); } set { Set("AccountsLockoutAfterAttemtsCount", value.ToString()); } }
        public int AccountsMinCapLettersInPassword { get { return GetInt("AccountsMinCapLettersInPassword"); } set { Set("AccountsMinCapLettersInPassword", value.ToString()); } }
        public int AccountsMinDigitsInPassword { get { return GetInt("AccountsMinDigitsInPassword"); } set { Set("AccountsMinDigitsInPassword", value.ToString()); } }
        public int AccountsMinPasswordLength { get { return GetInt("AccountsMinPasswordLength"); } set { Set("AccountsMinPasswordLength", value.ToString()); } }
        public int OTPAccountsLockoutAfterAttemtsCount { get { return GetInt("OTPAccountsLockoutAfterAttemtsCount"); } set { Set("OTPAccountsLockoutAfterAttemtsCount", value.ToString()); } }
        public int SecureAuthenticationPurgePeriod { get { return GetInt("SecureAuthenticationPurgePeriod"); } set { Set("SecureAuthenticationPurgePeriod", value.ToString()); } }
        public TimeSpan AccountsDefaultPasswordValidityPeriod { get { return GetSpan("AccountsDefaultPasswordValidityPeriod"); } set { SetSpan("AccountsDefaultPasswordValidityPeriod", value); } }
        public TimeSpan AccountsLockoutPeriod { get { return GetSpan("AccountsLockoutPeriod"); } set { SetSpan("AccountsLockoutPeriod", value); } }
        public TimeSpan AccountsPasswordValidityPeriod { get { return GetSpan("AccountsPasswordValidityPeriod"); } set { SetSpan("AccountsPasswordValidityPeriod", value); } }
        public TimeSpan OTPAccountsLockoutPeriod { get { return GetSpan("OTPAccountsLockoutPeriod"); } set { SetSpan("OTPAccountsLockoutPeriod", value); } }
        public string AccountsDefaultPassword { get { return UmDb.GetParam(ActiveConnection, "AccountsDefaultPassword") ?? ""; } set { Set("AccountsDefaultPassword", value ?? ""); } }
        public X509RevocationMode SecureAuthenticationCheckCRLMode { get { return (X509RevocationMode)GetInt("SecureAuthenticationCheckCRLMode"); } set { Set("SecureAuthenticationCheckCRLMode", ((int)value).ToString()); } }
        public X509RevocationFlag SecureAuthenticationCheckCRLFlag { get { return (X509RevocationFlag)GetInt("SecureAuthenticationCheckCRLFlag"); } set { Set("SecureAuthenticationCheckCRLFlag", ((int)value).ToString()); } }

        private bool GetBool(string p_strName)
        {
            return UmDb.GetParam(ActiveConnection, p_strName) == "1";
        }

        private void SetBool(string p_strName, bool p_bValue)
        {
            Set(p_strName, p_bValue ? "1" : "0");
        }

        private int GetInt(string p_strName)
        {
            int l_i;
            int.TryParse(UmDb.GetParam(ActiveConnection, p_strName), out l_i);
            return l_i;
        }

        /// <summary>A period is stored in minutes; none stored is TimeSpan.MinValue, TimeSpan.MaxValue (no end) reads back as itself.</summary>
        private TimeSpan GetSpan(string p_strName)
        {
            double l_d;
            return double.TryParse(UmDb.GetParam(ActiveConnection, p_strName), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out l_d)
                ? (l_d >= (long)TimeSpan.MaxValue.TotalMinutes ? TimeSpan.MaxValue : TimeSpan.FromMinutes(l_d)) : TimeSpan.MinValue;
        }

        private void SetSpan(string p_strName, TimeSpan p_tsValue)
        {
            Set(p_strName, p_tsValue == TimeSpan.MinValue ? "" : p_tsValue.TotalMinutes.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        private void Set(string p_strName, string p_strValue)
        {
            UmDb.SetParam(ActiveConnection, p_strName, p_strValue);
        }

        /// <summary>Checks a password against the length, digit, capital-letter and user-name rules; p_strError tells the first rule broken.</summary>
        public bool ValidatePassword(string p_strPassword, string p_strUser, ref string p_strError)
        {
            string l_strPassword = p_strPassword ?? "";
            if (l_strPassword.Length < AccountsMinPasswordLength)
                p_strError = string.Format("The password must be at least {0} characters long.", AccountsMinPasswordLength);
            else if (l_strPassword.Count(char.IsDigit) < AccountsMinDigitsInPassword)
                p_strError = string.Format("The password must contain at least {0} digits.", AccountsMinDigitsInPassword);
            else if (l_strPassword.Count(char.IsUpper) < AccountsMinCapLettersInPassword)
                p_strError = string.Format("The password must contain at least {0} capital letters.", AccountsMinCapLettersInPassword);
            else if (AccountsCheckPasswordsDifferFromUserName && string.Equals(l_strPassword, p_strUser, StringComparison.OrdinalIgnoreCase))
                p_strError = "The password must differ from the user name.";
            else
                return true;
            return false;
        }

        /// <summary>Last user who changed the settings of a section (four-eyes rule).</summary>
        public string FourEyesGetLastUser(string p_strSection)
        {
            return UmDb.GetParam(ActiveConnection, "FOUREYES_" + p_strSection) ?? "";
        }

        public void FourEyesInsertLastUser(string p_strSection, string p_strUser)
        {
            Set("FOUREYES_" + p_strSection, p_strUser ?? "");
        }

        /// <summary>True when the user is the last one who changed the section: the next change must come from someone else.</summary>
        public bool FourEyesIsLastUser(string p_strSection, string p_strUser)
        {
            return string.Equals(FourEyesGetLastUser(p_strSection), p_strUser, StringComparison.OrdinalIgnoreCase);
        }
    }
}

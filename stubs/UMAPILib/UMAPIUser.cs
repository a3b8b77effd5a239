// Stand-in for UMAPIUser of the UMAPILib COM library: a user of a workgroup as UM_USERS holds it,
// its password check (a salted hash is stored, never the password), its web sessions (UM_SESSIONS:
// a token exists only after a login created it), its rights (UM_PROFILE_RIGHTS of its profiles)
// and its audit logs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace UMAPILib
{
    /// <summary>A password as given to a user before it is stored.</summary>
    public class CPassword
    {
        internal readonly string m_strClear;

        public CPassword(string p_strPassword, bool p_bClear)
        {
            m_strClear = p_strPassword ?? "";
        }

        internal static string Hash(string p_strPassword)
        {
            byte[] l_arrSalt = new byte[16];
            using (RandomNumberGenerator l_oRng = RandomNumberGenerator.Create()) l_oRng.GetBytes(l_arrSalt);
            return Convert.ToBase64String(l_arrSalt) + ":" + Convert.ToBase64String(Derive(p_strPassword, l_arrSalt));
        }

        internal static bool Check(string p_strPassword, string p_strStored)
        {
            if (string.IsNullOrEmpty(p_strStored) || p_strPassword == null) return false;
            string[] l_arrParts = p_strStored.Split(':');
            if (l_arrParts.Length != 2) return false;
            byte[] l_arrExpected = Convert.FromBase64String(l_arrParts[1]);
            byte[] l_arrGot = Derive(p_strPassword, Convert.FromBase64String(l_arrParts[0]));
            int l_iDiff = l_arrExpected.Length ^ l_arrGot.Length;
            for (int i = 0; i < l_arrExpected.Length && i < l_arrGot.Length; i++) l_iDiff |= l_arrExpected[i] ^ l_arrGot[i];
            return l_iDiff == 0;
        }

        private static byte[] Derive(string p_strPassword, byte[] p_arrSalt)
        {
            using (Rfc2898DeriveBytes l_oKdf = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(p_strPassword), p_arrSalt, 10000))
                return l_oKdf.GetBytes(32);
        }
    }

    public class UMAPIUserDesc : BaseObject
    {
        public string Code { get; set; } = "";

        public string GetCode()
        {
            return Code;
        }
    }

    public class UMAPIUser : UMAPIUserDesc
    {
        /// <summary>Minutes a web session stays valid without use (UM_PARAMS SESSION_TIMEOUT overrides it).</summary>
        private const int SESSION_TIMEOUT_MINUTES = 60;

        public string Description { get; set; } = "";
        public string EMail { get; set; } = "";
        public string Lang { get; set; } = "";
        /// <summary>Language of the user's audits; set on a stored user, it is written to UM_USERS at once.</summary>
        public string AuditLanguage { get { return m_strAuditLanguage; } set { m_strAuditLanguage = value; StoreColumn("AUDIT_LANGUAGE", value ?? ""); } }
        public string Active { get; set; } = "1";
        public string LastActionUser { get; set; } = "";
        public string TwoFactorAuth { get; set; } = "0";
        public string TFASecretCodeValid { get; set; } = "0";
        /// <summary>Two-factor (TOTP) secret of the user, base32.</summary>
        public string TFASecret { get; set; } = "";
        public UmapiEnums.UmapiSecurityLevelEnum SecurityLevel { get; set; } = UmapiEnums.UmapiSecurityLevelEnum.umapiSecurityLevelUser;
        public UmapiEnums.UmapiUserAuthenticationType AuthenticationType { get; set; } = UmapiEnums.UmapiUserAuthenticationType.Umapi;
        public bool AuthenticateX509 { get; set; }
        /// <summary>Set on a stored user, it is written to UM_USERS at once.</summary>
        public bool TrustedConnection { get { return m_bTrustedConnection; } set { m_bTrustedConnection = value; StoreColumn("TRUSTED_CONNECTION", value ? 1 : 0); } }
        public bool Virtual { get; set; }
        public bool IsDefaultPassword { get; set; }
        public DateTime ValidTillDate { get; set; } = DateTime.MinValue;
        public DateTime LockedTillDate { get; set; } = DateTime.MinValue;

        /// <summary>Password given to the user; stored (hashed) by UMAPIUsers.Add or Update.</summary>
        public CPassword m_Password;
        /// <summary>Token of the web session the last login created.</summary>
        public string m_WebSession = "";
        /// <summary>Two-factor level of the user that logged in.</summary>
        public string m_TwoFactorAuth = "";

        private string m_strAuditLanguage = "";
        private bool m_bTrustedConnection;
        private UMAPIProfiles m_oProfiles;
        private UMAPISites m_oSites;
        internal bool m_bStored;

        public string Password
        {
            set { m_Password = new CPassword(value, true); }
        }

        /// <summary>User acting on this one (written as last action user and in audits).</summary>
        public UMAPIUser User
        {
            set { m_oActingUser = value; }
        }

        public bool IsLanguageDefined
        {
            get { return !string.IsNullOrEmpty(Lang); }
        }

        public bool IsSecurityLevelDefined
        {
            get { return !Virtual || SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.SecurityLevelUndefined; }
        }

        /// <summary>Profiles the user belongs to.</summary>
        public UMAPIProfiles Profiles
        {
            get
            {
                if (m_oProfiles == null)
                {
                    m_oProfiles = new UMAPIProfiles();
                    m_oProfiles.CopyWorkgroupInfos(this);
                    m_oProfiles.OpenOfUser(this);
                }
                return m_oProfiles;
            }
        }

        /// <summary>Sites the user belongs to.</summary>
        public UMAPISites Sites
        {
            get
            {
                if (m_oSites == null)
                {
                    m_oSites = new UMAPISites();
                    m_oSites.CopyWorkgroupInfos(this);
                    m_oSites.OpenOfUser(this);
                }
                return m_oSites;
            }
        }

        public UMAPIAudit SystemAudit { get { return Audit(UMAPIAudit.AUDIT_SYSTEM, "System"); } }
        public UMAPIAudit FunctionalAudit { get { return Audit(UMAPIAudit.AUDIT_APPLICATION, "Functional"); } }
        public UMAPIAudit StmtAccAudit { get { return Audit(10, "Statements accounts"); } }
        public UMAPIAudit StmtIntraAudit { get { return Audit(11, "Statements intraday"); } }
        public UMAPIAudit StmtOpeAudit { get { return Audit(12, "Statements operations"); } }
        public UMAPIAudit StmtImpAudit { get { return Audit(14, "Statements import"); } }
        public UMAPIAudit StmtMonAudit { get { return Audit(14, "Statements monitor"); } }
        public UMAPIAudit StmtExpAudit { get { return Audit(15, "Statements export"); } }
        public UMAPIAudit StmtRptAudit { get { return Audit(16, "Statements report"); } }
        public UMAPIAudit StmtDelAudit { get { return Audit(17, "Statements purge"); } }
        public UMAPIAudit StmtGrpAudit { get { return Audit(18, "Statements groups"); } }
        public UMAPIAudit StmtStatusAudit { get { return Audit(19, "Statements status"); } }

        private UMAPIAudit Audit(int p_iType, string p_strCategory)
        {
            UMAPIAudit l_oAudit = new UMAPIAudit(this);
            l_oAudit.m_iType = p_iType;
            l_oAudit.m_strCategory = p_strCategory;
            return l_oAudit;
        }

        /// <summary>NT account name as users are stored: upper case, DOMAIN\NAME.</summary>
        public static string NTName(string p_strName)
        {
            return (p_strName ?? "").Trim().ToUpperInvariant();
        }

        public CultureInfo GetUserLanguageCulture()
        {
            return LanguageCulture(Lang);
        }

        public CultureInfo GetAuditLanguageCulture()
        {
            return string.IsNullOrEmpty(AuditLanguage) ? GetUserLanguageCulture() : LanguageCulture(AuditLanguage);
        }

        /// <summary>Culture of a language code as stored in UM_USERS.LANG: the primary language id in hex ("09", "0C").</summary>
        private static CultureInfo LanguageCulture(string p_strLang)
        {
            int l_iLang;
            if (!string.IsNullOrEmpty(p_strLang) && int.TryParse(p_strLang, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out l_iLang) && l_iLang > 0)
            {
                try { return CultureInfo.GetCultureInfo(0x0400 | l_iLang); }
                catch (CultureNotFoundException) { }
            }
            return CultureInfo.CurrentCulture;
        }

        /// <summary>True when one of the user's active profiles grants the function.</summary>
        public bool IsAllowedTo(UmapiEnums.UmapiFunctionsEnum p_eFunction)
        {
            if (Active != "1") return false;
            object l_o = UmDb.Scalar(ActiveConnection,
                "SELECT COUNT(*) FROM UM_PROFILE_RIGHTS R, UM_USER_PROFILES U, UM_PROFILES P WHERE R.PROFILE_CODE = U.PROFILE_CODE AND P.PROFILE_CODE = U.PROFILE_CODE AND P.ACTIVE = '1' AND U.USER_CODE = ? AND R.FUNCTION_CODE = ? AND R.STATUS IN (?, ?)",
                Code, (int)p_eFunction, (int)UmapiEnums.UmapiPermissionStatusEnum.umapiPermissionGranted, (int)UmapiEnums.UmapiPermissionStatusEnum.enumUmapiPermissionYesDisconnected);
            return Convert.ToInt32(l_o) > 0;
        }

        internal void Load(Dictionary<string, object> p_oRow)
        {
            Code = UmDb.Str(p_oRow, "USER_CODE");
            Description = UmDb.Str(p_oRow, "DESCRIPTION");
            EMail = UmDb.Str(p_oRow, "EMAIL");
            Lang = UmDb.Str(p_oRow, "LANG");
            m_strAuditLanguage = UmDb.Str(p_oRow, "AUDIT_LANGUAGE");
            Active = UmDb.Str(p_oRow, "ACTIVE");
            LastActionUser = UmDb.Str(p_oRow, "LAST_ACTION_USER");
            TwoFactorAuth = UmDb.Str(p_oRow, "TWO_FACTOR_AUTH");
            TFASecretCodeValid = UmDb.Str(p_oRow, "TFA_SECRET_CODE_VALID");
            TFASecret = UmDb.Str(p_oRow, "TFA_SECRET");
            SecurityLevel = (UmapiEnums.UmapiSecurityLevelEnum)UmDb.Int(p_oRow, "SECURITY_LEVEL");
            AuthenticationType = (UmapiEnums.UmapiUserAuthenticationType)UmDb.Int(p_oRow, "AUTHENTICATION_TYPE");
            AuthenticateX509 = UmDb.Int(p_oRow, "AUTHENTICATE_X509") != 0;
            m_bTrustedConnection = UmDb.Int(p_oRow, "TRUSTED_CONNECTION") != 0;
            Virtual = UmDb.Int(p_oRow, "VIRTUAL") != 0;
            IsDefaultPassword = UmDb.Int(p_oRow, "IS_DEFAULT_PASSWORD") != 0;
            ValidTillDate = UmDb.Date(p_oRow, "VALID_TILL_DATE");
            LockedTillDate = UmDb.Date(p_oRow, "LOCKED_TILL_DATE");
            m_oProfiles = null;
            m_oSites = null;
            m_bStored = true;
        }

        /// <summary>The library keeps what is set on a user it has read: the column is written at once.</summary>
        private void StoreColumn(string p_strColumn, object p_oValue)
        {
            if (m_bStored)
                UmDb.Exec(ActiveConnection, "UPDATE UM_USERS SET " + p_strColumn + " = ? WHERE USER_CODE = ?", p_oValue, Code);
        }

        /// <summary>Reads the user of this workgroup with the given code, or null.</summary>
        internal Dictionary<string, object> ReadRow(string p_strCode)
        {
            List<Dictionary<string, object>> l_lst = UmDb.Query(ActiveConnection, "SELECT * FROM UM_USERS WHERE USER_CODE = ?", p_strCode);
            return l_lst.Count == 0 ? null : l_lst[0];
        }

        internal void Insert()
        {
            if (ReadRow(Code) != null)
                throw new UMAPIException(string.Format("The user '{0}' already exists.", Code));
            if (string.IsNullOrEmpty(LastActionUser)) LastActionUser = ActingUserCode;
            UmDb.Exec(ActiveConnection,
                "INSERT INTO UM_USERS (USER_CODE, DESCRIPTION, EMAIL, LANG, AUDIT_LANGUAGE, SECURITY_LEVEL, AUTHENTICATION_TYPE, AUTHENTICATE_X509, TRUSTED_CONNECTION, ACTIVE, VIRTUAL, LAST_ACTION_USER, VALID_TILL_DATE, LOCKED_TILL_DATE, IS_DEFAULT_PASSWORD, TWO_FACTOR_AUTH, TFA_SECRET, TFA_SECRET_CODE_VALID, FAILED_ATTEMPTS) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, 0)",
                Code, Description ?? "", EMail ?? "", Lang ?? "", AuditLanguage ?? "", (int)SecurityLevel, (int)AuthenticationType, AuthenticateX509 ? 1 : 0, TrustedConnection ? 1 : 0,
                Active ?? "1", Virtual ? 1 : 0, LastActionUser ?? "", UmDb.DbDate(ValidTillDate), UmDb.DbDate(LockedTillDate), IsDefaultPassword ? 1 : 0, TwoFactorAuth ?? "0", TFASecret ?? "", TFASecretCodeValid ?? "0");
            StorePassword();
            m_bStored = true;
            UmDb.BumpDataVersion(ActiveConnection);
        }

        /// <summary>Writes the user's properties (and a new password, if one was given) to UM_USERS.</summary>
        public void Update()
        {
            int l_iRows = UmDb.Exec(ActiveConnection,
                "UPDATE UM_USERS SET DESCRIPTION = ?, EMAIL = ?, LANG = ?, AUDIT_LANGUAGE = ?, SECURITY_LEVEL = ?, AUTHENTICATION_TYPE = ?, AUTHENTICATE_X509 = ?, TRUSTED_CONNECTION = ?, ACTIVE = ?, VIRTUAL = ?, LAST_ACTION_USER = ?, VALID_TILL_DATE = ?, LOCKED_TILL_DATE = ?, IS_DEFAULT_PASSWORD = ?, TWO_FACTOR_AUTH = ?, TFA_SECRET = ?, TFA_SECRET_CODE_VALID = ? WHERE USER_CODE = ?",
                Description ?? "", EMail ?? "", Lang ?? "", AuditLanguage ?? "", (int)SecurityLevel, (int)AuthenticationType, AuthenticateX509 ? 1 : 0, TrustedConnection ? 1 : 0,
                Active ?? "1", Virtual ? 1 : 0, LastActionUser ?? "", UmDb.DbDate(ValidTillDate), UmDb.DbDate(LockedTillDate), IsDefaultPassword ? 1 : 0, TwoFactorAuth ?? "0", TFASecret ?? "", TFASecretCodeValid ?? "0", Code);
            if (l_iRows == 0 && ReadRow(Code) == null)
                throw new UMAPIException(string.Format("The user '{0}' does not exist.", Code));
            StorePassword();
            UmDb.BumpDataVersion(ActiveConnection);
        }

        private void StorePassword()
        {
            if (m_Password == null) return;
            KeepInHistory(ReadRow(Code));
            UmDb.Exec(ActiveConnection, "UPDATE UM_USERS SET PASSWORD_HASH = ?, PASSWORD_DATE = ? WHERE USER_CODE = ?",
                CPassword.Hash(m_Password.m_strClear), DateTime.Now, Code);
            m_Password = null;
        }

        /// <summary>Information on a user of the workgroup, as XML; throws when the user does not exist.</summary>
        public string getUserXMLInfo(string p_strCode)
        {
            Dictionary<string, object> l_oRow = ReadRow(p_strCode);
            if (l_oRow == null)
                throw new UMAPIException(string.Format("The user '{0}' does not exist.", p_strCode));
            UMAPIUser l_oUser = new UMAPIUser();
            l_oUser.Load(l_oRow);
            return new System.Xml.Linq.XElement("user",
                new System.Xml.Linq.XAttribute("code", l_oUser.Code),
                new System.Xml.Linq.XAttribute("description", l_oUser.Description),
                new System.Xml.Linq.XAttribute("email", l_oUser.EMail),
                new System.Xml.Linq.XAttribute("lang", l_oUser.Lang),
                new System.Xml.Linq.XAttribute("securitylevel", (int)l_oUser.SecurityLevel),
                new System.Xml.Linq.XAttribute("authenticationtype", (int)l_oUser.AuthenticationType),
                new System.Xml.Linq.XAttribute("active", l_oUser.Active)).ToString();
        }

        #region Sign-in and sessions

        /// <summary>
        /// Checks the password against the stored hash and the account's state, then opens a web
        /// session (m_WebSession). Throws UMAPIException: access denied (unknown user, wrong password),
        /// account locked/inactive/out of validity, password to change (default or expired), password
        /// against the user name rule.
        /// </summary>
        public void LoginWeb(string p_strCode, string p_strPassword, bool p_bWeb, string p_strApplication, string p_strApplicationName)
        {
            Dictionary<string, object> l_oRow = ReadRow(p_strCode);
            if (l_oRow == null)
            {
                UmapiLog.Write("WARN", "Login of [{0}] in [{1}] refused: unknown user", p_strCode, Workgroup);
                throw new UMAPIException(UmapiEnums.UMAPIExceptionResEnum.UMAPI_Auth_Access_Denied);
            }
            Load(l_oRow);
            CheckAccountState();
            PasswordPolicyWeb l_oPolicy = new PasswordPolicyWeb(this);
            if (!CPassword.Check(p_strPassword, UmDb.Str(l_oRow, "PASSWORD_HASH")))
            {
                int l_iAttempts = UmDb.Int(l_oRow, "FAILED_ATTEMPTS") + 1;
                int l_iMax = l_oPolicy.AccountsLockoutAfterAttemtsCount;
                if (l_iMax > 0 && l_iAttempts >= l_iMax)
                {
                    TimeSpan l_tsLock = l_oPolicy.AccountsLockoutPeriod;
                    LockedTillDate = l_tsLock == TimeSpan.MinValue || l_tsLock == TimeSpan.MaxValue ? DateTime.MaxValue : DateTime.Now.Add(l_tsLock);
                    UmDb.Exec(ActiveConnection, "UPDATE UM_USERS SET FAILED_ATTEMPTS = 0, LOCKED_TILL_DATE = ? WHERE USER_CODE = ?", LockedTillDate, Code);
                }
                else
                {
                    UmDb.Exec(ActiveConnection, "UPDATE UM_USERS SET FAILED_ATTEMPTS = ? WHERE USER_CODE = ?", l_iAttempts, Code);
                }
                UmapiLog.Write("WARN", "Login of [{0}] in [{1}] refused: wrong password", Code, Workgroup);
                throw new UMAPIException(UmapiEnums.UMAPIExceptionResEnum.UMAPI_Auth_Access_Denied);
            }
            UmDb.Exec(ActiveConnection, "UPDATE UM_USERS SET FAILED_ATTEMPTS = 0 WHERE USER_CODE = ?", Code);

            TimeSpan l_tsValidity = IsDefaultPassword ? l_oPolicy.AccountsDefaultPasswordValidityPeriod : l_oPolicy.AccountsPasswordValidityPeriod;
            DateTime l_dPassword = UmDb.Date(l_oRow, "PASSWORD_DATE");
            bool l_bExpired = l_tsValidity != TimeSpan.MinValue && l_dPassword != DateTime.MinValue && l_dPassword.Add(l_tsValidity) < DateTime.Now;
            if (IsDefaultPassword || l_bExpired)
            {
                UmapiLog.Write("WARN", "Login of [{0}] in [{1}] refused: the password must be changed", Code, Workgroup);
                throw new UMAPIException(UmapiEnums.UMAPIExceptionResEnum.UMAPI_Auth_Invalid_Passwd);
            }
            if (l_oPolicy.AccountsCheckPasswordsDifferFromUserName && string.Equals(p_strPassword, Code, StringComparison.OrdinalIgnoreCase))
                throw new UMAPIException(UmapiEnums.UMAPIExceptionResEnum.UMAPI_Auth_Invalid_UserName_Passwd);

            OpenSession(p_strApplication);
            UmapiLog.Write("INFO", "Login of [{0}] in [{1}] ({2})", Code, Workgroup, p_strApplicationName);
        }

        /// <summary>Opens a web session for a user whose identity Windows has already checked.</summary>
        public void LoginWebTrusted(string p_strCode, string p_strApplication, string p_strApplicationName)
        {
            Dictionary<string, object> l_oRow = ReadRow(p_strCode);
            if (l_oRow == null)
                throw new UMAPIException(UmapiEnums.UMAPIExceptionResEnum.UMAPI_Auth_Access_Denied);
            Load(l_oRow);
            CheckAccountState();
            OpenSession(p_strApplication);
            UmapiLog.Write("INFO", "Trusted login of [{0}] in [{1}] ({2})", Code, Workgroup, p_strApplicationName);
        }

        private void CheckAccountState()
        {
            DateTime l_dNow = DateTime.Now;
            if (Active != "1" || LockedTillDate > l_dNow || (ValidTillDate != DateTime.MinValue && ValidTillDate < l_dNow))
                throw new UMAPIException(UmapiEnums.UMAPIExceptionResEnum.UMAPI_Auth_Account_Locked);
        }

        private void OpenSession(string p_strApplication)
        {
            m_WebSession = CreateSession(Code, p_strApplication);
            // "0" none, "1" the secret code is to be set up (initsecretcode), "2" a code of the secret in use is asked.
            m_TwoFactorAuth = string.IsNullOrEmpty(TwoFactorAuth) || TwoFactorAuth == "0" ? "0" : (TFASecretCodeValid == "1" ? "2" : "1");
        }

        private string CreateSession(string p_strCode, string p_strApplication)
        {
            byte[] l_arrToken = new byte[32];
            using (RandomNumberGenerator l_oRng = RandomNumberGenerator.Create()) l_oRng.GetBytes(l_arrToken);
            string l_strToken = BitConverter.ToString(l_arrToken).Replace("-", "");
            UmDb.Exec(ActiveConnection, "INSERT INTO UM_SESSIONS (TOKEN, USER_CODE, WORKGROUP, APPLICATION, CREATED, EXPIRES) VALUES (?, ?, ?, ?, ?, ?)",
                l_strToken, p_strCode, Workgroup, p_strApplication ?? "", DateTime.Now, DateTime.Now.Add(SessionTimeout()));
            return l_strToken;
        }

        private TimeSpan SessionTimeout()
        {
            int l_iMinutes;
            if (!int.TryParse(UmDb.GetParam(ActiveConnection, "SESSION_TIMEOUT"), out l_iMinutes) || l_iMinutes <= 0)
                l_iMinutes = SESSION_TIMEOUT_MINUTES;
            return TimeSpan.FromMinutes(l_iMinutes);
        }

        /// <summary>
        /// Checks that the token is a live session of the user in the workgroup (and prolongs it);
        /// throws UMAPIException when it is absent or expired.
        /// </summary>
        public void VerifyWebSessionConn(string p_strCode, string p_strWorkgroup, string p_strToken, string p_strApplication, string p_strApplicationName)
        {
            Workgroup = p_strWorkgroup;
            List<Dictionary<string, object>> l_lst = UmDb.Query(ActiveConnection,
                "SELECT EXPIRES FROM UM_SESSIONS WHERE TOKEN = ? AND USER_CODE = ? AND WORKGROUP = ?", p_strToken ?? "", p_strCode ?? "", p_strWorkgroup);
            if (l_lst.Count == 0)
                throw new UMAPIException(UmapiEnums.UMAPIExceptionResEnum.UMAPI_Session_Invalid);
            if (UmDb.Date(l_lst[0], "EXPIRES") < DateTime.Now)
            {
                UmDb.Exec(ActiveConnection, "DELETE FROM UM_SESSIONS WHERE TOKEN = ?", p_strToken);
                throw new UMAPIException(UmapiEnums.UMAPIExceptionResEnum.UMAPI_Session_Invalid);
            }
            UmDb.Exec(ActiveConnection, "UPDATE UM_SESSIONS SET EXPIRES = ? WHERE TOKEN = ?", DateTime.Now.Add(SessionTimeout()), p_strToken);
            m_WebSession = p_strToken;
        }

        /// <summary>Replaces a live session of the user by a new one and gives its token.</summary>
        public string RefreshToken(string p_strCode, string p_strToken, string p_strWorkgroup)
        {
            VerifyWebSessionConn(p_strCode, p_strWorkgroup, p_strToken, "CS", "");
            string l_strApplication = Convert.ToString(UmDb.Scalar(ActiveConnection, "SELECT APPLICATION FROM UM_SESSIONS WHERE TOKEN = ?", p_strToken));
            UmDb.Exec(ActiveConnection, "DELETE FROM UM_SESSIONS WHERE TOKEN = ?", p_strToken);
            m_WebSession = CreateSession(p_strCode, l_strApplication);
            return m_WebSession;
        }

        /// <summary>Opens, for a logged-in user (a service), a session in its workgroup on behalf of another user code.</summary>
        public string GenerateToken(string p_strCode)
        {
            if (string.IsNullOrEmpty(m_WebSession))
                throw new UMAPIException(UmapiEnums.UMAPIExceptionResEnum.UMAPI_Session_Invalid);
            VerifyWebSessionConn(Code, Workgroup, m_WebSession, "CS", "");
            return CreateSession(p_strCode, "CS");
        }

        /// <summary>Ends the user's web sessions in the workgroup for the application.</summary>
        public void Disconnect(string p_strCode, string p_strWorkgroup, string p_strApplication, string p_strApplicationName)
        {
            Workgroup = p_strWorkgroup;
            UmDb.Exec(ActiveConnection, "DELETE FROM UM_SESSIONS WHERE USER_CODE = ? AND WORKGROUP = ? AND APPLICATION = ?", p_strCode, p_strWorkgroup, p_strApplication ?? "");
            UmapiLog.Write("INFO", "Disconnection of [{0}] in [{1}]", p_strCode, p_strWorkgroup);
            if (string.Equals(p_strCode, Code, StringComparison.OrdinalIgnoreCase))
                m_WebSession = "";
        }

        /// <summary>Ends the session the last login of this object opened.</summary>
        public void Logoff()
        {
            if (string.IsNullOrEmpty(m_WebSession)) return;
            UmDb.Exec(ActiveConnection, "DELETE FROM UM_SESSIONS WHERE TOKEN = ?", m_WebSession);
            m_WebSession = "";
        }

        /// <summary>Changes the user's password: the old one must match the stored one and the new one the workgroup's policy.</summary>
        public void ChangeLoggedUsersPassword(string p_strOldPassword, string p_strNewPassword)
        {
            Dictionary<string, object> l_oRow = ReadRow(Code);
            if (l_oRow == null || !CPassword.Check(p_strOldPassword, UmDb.Str(l_oRow, "PASSWORD_HASH")))
                throw new UMAPIException(UmapiEnums.UMAPIExceptionResEnum.UMAPI_Auth_Access_Denied);
            string l_strError = "";
            PasswordPolicyWeb l_oPolicy = new PasswordPolicyWeb(this);
            if (!l_oPolicy.ValidatePassword(p_strNewPassword, Code, ref l_strError))
                throw new UMAPIException(l_strError);
            // The history length counts the password in use and the ones before it.
            int l_iHistory = l_oPolicy.AccountsCheckPasswordsHistoryLength;
            if (l_iHistory > 0)
            {
                List<string> l_lstHashes = new List<string> { UmDb.Str(l_oRow, "PASSWORD_HASH") };
                foreach (Dictionary<string, object> l_oOld in UmDb.Query(ActiveConnection, "SELECT PASSWORD_HASH FROM UM_PASSWORD_HISTORY WHERE USER_CODE = ? ORDER BY CHANGED DESC, ID DESC", Code))
                    l_lstHashes.Add(UmDb.Str(l_oOld, "PASSWORD_HASH"));
                if (l_lstHashes.Take(l_iHistory).Any(h => CPassword.Check(p_strNewPassword, h)))
                {
                    UmapiLog.Write("WARN", "Password change of [{0}] in [{1}] refused: the password is one of the last {2}", Code, Workgroup, l_iHistory);
                    throw new UMAPIException(string.Format("The password must differ from the last {0} passwords.", l_iHistory));
                }
            }
            KeepInHistory(l_oRow);
            UmapiLog.Write("INFO", "Password of [{0}] in [{1}] changed", Code, Workgroup);
            UmDb.Exec(ActiveConnection, "UPDATE UM_USERS SET PASSWORD_HASH = ?, PASSWORD_DATE = ?, IS_DEFAULT_PASSWORD = 0 WHERE USER_CODE = ?",
                CPassword.Hash(p_strNewPassword), DateTime.Now, Code);
            IsDefaultPassword = false;
        }

        /// <summary>The password being replaced goes to the user's password history.</summary>
        private void KeepInHistory(Dictionary<string, object> p_oRow)
        {
            string l_strHash = p_oRow == null ? "" : UmDb.Str(p_oRow, "PASSWORD_HASH");
            if (!string.IsNullOrEmpty(l_strHash))
                UmDb.Exec(ActiveConnection, "INSERT INTO UM_PASSWORD_HISTORY (USER_CODE, PASSWORD_HASH, CHANGED) VALUES (?, ?, ?)", Code, l_strHash, DateTime.Now);
        }

        #endregion
    }
}

/*
 * Defines, as classes nested in Rights, the request bodies for security settings: LDAP servers,
 * password and lockout policy, one-time-password lockout, certificate checks, import directories,
 * Sage ID, Sage ID V2 and SAML. Each property has DataMember for serialization, SwaggerWcf
 * metadata for the API description, and DataAnnotations or EnsureElementInListAttribute rules that
 * DevTrends.WCFDataAnnotations can check on WCF parameters. Integer settings start at -1, and
 * every one of their ranges and lists admits -1. Members prefixed b are ints limited to -1..1,
 * except in the Sage classes, where they are bool. Conditions written only in descriptions, such
 * as a bind password being mandatory for credentials type 3, have no attribute enforcing them.
 */
using System.Runtime.Serialization;
using System.ServiceModel.Activation;
using System.ServiceModel.Configuration;
using System.ServiceModel.Web;
using DevTrends.WCFDataAnnotations;

namespace PrilaNia
{
    public partial class Rights
    {
        public partial class DataParamsUpdateLDAP
        {
            /// <summary>
            /// Get or Set sSecondaryLDAPServerBindPassword
            /// </summary>
            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "secret", Required = false, Description = "Bind Password, Mandatory if iSecondaryLDAPServerCredentialsType = 3")]
            [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string sSecondaryLDAPServerBindPassword { get; set; }

            /// <summary>
            /// Get or Set iCustomLDAPServerPort
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "389", Required = false, Description = "Port")]
            [System.ComponentModel.DataAnnotations.Range(-1, 65535, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int iCustomLDAPServerPort { get; set; } = -1;

            /// <summary>
            /// Get or Set bCustomLDAPServerUseSSL
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Use SSL : 0 for false, 1 for true")]
            [System.ComponentModel.DataAnnotations.Range(-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int bCustomLDAPServerUseSSL { get; set; } = -1;

            /// <summary>
            /// Get or Set iCustomLDAPServerCredentialsType
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "3", Required = false, Description = "Login credentials : 1 for anonymous, 2 for current nt user, 3 for custom value")]
            [EnsureElementInListAttribute(new[] {"-1", "1","2","3" }, ErrorMessage ="Value for {0} is incorrect.")]
            public int iCustomLDAPServerCredentialsType { get; set; } = -1;

            /// <summary>
            /// Get or Set bUseSecondaryLDAPServer
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Use secondary LDAP server : 0 for false, 1 for true")]
            [System.ComponentModel.DataAnnotations.Range(-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int bUseSecondaryLDAPServer { get; set; } = -1;

            /// <summary>
            /// Get or Set iSecondaryLDAPServerPort
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "389", Required = false, Description = "Port")]
            [System.ComponentModel.DataAnnotations.Range(-1, 65535, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int iSecondaryLDAPServerPort { get; set; } = -1;

            /// <summary>
            /// Get or Set bSecondaryLDAPServerUseSSL
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Use SSL : 0 for false, 1 for true")]
            [System.ComponentModel.DataAnnotations.Range(-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int bSecondaryLDAPServerUseSSL { get; set; } = -1;

            /// <summary>
            /// Get or Set iSecondaryLDAPServerCredentialsType
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "3", Required = false, Description = "Login credentials : 1 for anonymous, 2 for current nt user, 3 for custom value")]
            [EnsureElementInListAttribute(new[] {"-1", "1","2","3" }, ErrorMessage ="Value for {0} is incorrect.")]
            public int iSecondaryLDAPServerCredentialsType { get; set; } = -1;


        }


        /// <summary>
        /// Password policy and login lockout settings. sAccountsDefaultPassword is checked only for
        /// length: StringLength skips null, so an omitted value passes, while 51 characters fails
        /// with {0} filled by the member name and {1} by 50. Counts use Range, whose message fills
        /// {1} and {2} with the bounds; for example, 101 in iAccountsMinDigitsInPassword gives
        /// "must be between -1 and 100". Validity period types take -1..2 and pair with counts up
        /// to 99999. The lockout period type uses a list instead: -1, 0, 2, 3, 4, 5 and 1000. So 1
        /// is rejected there even though it lies between allowed values.
        /// </summary>
        public class DataParamsUpdatePassword
        {

            /// <summary>
            /// Get or Set sAccountsDefaultPassword
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "password", Required = false, Description = "Default password for new accounts")]
            [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string sAccountsDefaultPassword { get; set; }


            /// <summary>
            /// Get or Set bTrustedConnection
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Mandatory password for NT users : 0 for false, 1 for true")]
            [System.ComponentModel.DataAnnotations.Range(-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int bTrustedConnection { get; set; } = -1;


            /// <summary>
            /// Get or Set iAccountsMinDigitsInPassword
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Mandatory number of digits for new passwords")]
            [System.ComponentModel.DataAnnotations.Range(-1, 100, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int iAccountsMinDigitsInPassword { get; set; } = -1;


            /// <summary>
            /// Get or Set iAccountsMinCapLettersInPassword
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Mandatory number of uppercase letters for new passwords")]
            [System.ComponentModel.DataAnnotations.Range(-1, 100, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int iAccountsMinCapLettersInPassword { get; set; } = -1;


            /// <summary>
            /// Get or Set iAccountsMinPasswordLength
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Minimum password length")]
            [System.ComponentModel.DataAnnotations.Range(-1, 100, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int iAccountsMinPasswordLength { get; set; } = -1;


            /// <summary>
            /// Get or Set iAccountsCheckPasswordsHistoryLength
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Differences between previous and new passwords")]
            [System.ComponentModel.DataAnnotations.Range(-1, 100, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int iAccountsCheckPasswordsHistoryLength { get; set; } = -1;


            /// <summary>
            /// Get or Set bAccountsCheckPasswordsDifferFromUserName
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Differences between new password and user name : 0 for false, 1 for true")]
            [System.ComponentModel.DataAnnotations.Range(-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int bAccountsCheckPasswordsDifferFromUserName { get; set; } = -1;

            /// <summary>
            /// Get or Set iAccountsDefaultPasswordValidityPeriodType
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "1", Required = false, Description = "Lock the account if the password has not been modified after (type) : 0 for none, 1 for week(s), 2 for days(s)")]
            [System.ComponentModel.DataAnnotations.Range(-1, 2, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int iAccountsDefaultPasswordValidityPeriodType { get; set; } = -1;


            /// <summary>
            /// Get or Set iAccountsDefaultPasswordValidityPeriodCount
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "1", Required = false, Description = "Lock the account if the password has not been modified after (number)")]
            [System.ComponentModel.DataAnnotations.Range(-1, 99999, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int iAccountsDefaultPasswordValidityPeriodCount { get; set; } = -1;


            /// <summary>
            /// Get or Set iAccountsPasswordValidityPeriodType
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "1", Required = false, Description = "Validity for new passwords (type) : 0 for none, 1 for week(s), 2 for days(s)")]
            [System.ComponentModel.DataAnnotations.Range(-1, 2, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int iAccountsPasswordValidityPeriodType { get; set; } = -1;

            /// <summary>
            /// Get or Set iAccountsPasswordValidityPeriodCount
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "1", Required = false, Description = "Validity for new passwords (number)")]
            [System.ComponentModel.DataAnnotations.Range(-1, 99999, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int iAccountsPasswordValidityPeriodCount { get; set; } = -1;

            /// <summary>
            /// Get or Set iAccountsLockoutAfterAttemtsCount
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "1", Required = false, Description = "Number of failed login before the account is locked : 0 for none")]
            [System.ComponentModel.DataAnnotations.Range(-1, 100, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int iAccountsLockoutAfterAttemtsCount { get; set; } = -1;

            /// <summary>
            /// Get or Set iAccountsLockoutPeriodType
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "1", Required = false, Description = "Lock the account for (type) : 2 for days(s), 3 for hour(s), 4 for minute(s), 5 for second(s), 1000 for permanently")]
            [EnsureElementInListAttribute(new[] {"-1", "0", "2", "3", "4", "5", "1000" }, ErrorMessage ="Value for {0} is incorrect.")]
            public int iAccountsLockoutPeriodType { get; set; } = -1;

            /// <summary>
            /// Get or Set iAccountsLockoutPeriodCount
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "1", Required = false, Description = "Lock the account for (number)")]
            [System.ComponentModel.DataAnnotations.Range(-1, 99999, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int iAccountsLockoutPeriodCount { get; set; } = -1;


        }


        /// <summary>
        /// Lockout after bad one-time-password entries. The three members carry the same names and
        /// limits as the lockout part of DataParamsUpdatePassword; only the Swagger description of
        /// the attempts count differs. An attempts count of 0 is described as no lockout. The
        /// period type must be one of -1, 0, 2, 3, 4, 5 or 1000, and the count runs from -1 to
        /// 99999. By the described codes, a type of 3 with a count of 2 means two hours, and 1000
        /// means permanent whatever the count.
        /// </summary>
        public class DataParamsUpdateDblAuth
        {

            /// <summary>
            /// Get or Set iAccountsLockoutAfterAttemtsCount
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "1", Required = false, Description = "Number of bad OTP inputs before the account is locked : 0 for none")]
            [System.ComponentModel.DataAnnotations.Range(-1, 100, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int iAccountsLockoutAfterAttemtsCount { get; set; } = -1;

            /// <summary>
            /// Get or Set iAccountsLockoutPeriodType
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "1", Required = false, Description = "Lock the account for (type) : 2 for days(s), 3 for hour(s), 4 for minute(s), 5 for second(s), 1000 for permanently")]
            [EnsureElementInListAttribute(new[] {"-1", "0", "2", "3", "4", "5", "1000" }, ErrorMessage ="Value for {0} is incorrect.")]
            public int iAccountsLockoutPeriodType { get; set; } = -1;

            /// <summary>
            /// Get or Set iAccountsLockoutPeriodCount
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "1", Required = false, Description = "Lock the account for (number)")]
            [System.ComponentModel.DataAnnotations.Range(-1, 99999, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int iAccountsLockoutPeriodCount { get; set; } = -1;
        }


        /// <summary>
        /// Certificate checks for secure authentication and purging of expired sessions. The CRL
        /// mode and CRL flag each take -1..2, with 0, 1 and 2 mapped to the codes in their
        /// descriptions. The signature and date checks are ints limited to -1..1. The purge period
        /// is a list of day counts rather than a range: -1, 0, 1, 3, 7, 14 or 31. So 30 is rejected
        /// by EnsureElementInListAttribute, while 31 stands for one month according to its
        /// description.
        /// </summary>
        public class DataParamsUpdateSecure
        {

            /// <summary>
            /// Get or Set iSecureAuthenticationCheckCRLMode
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "1", Required = false, Description = "Check certificate revocation list (CRL) : 0 for none, 1 for Online, 2 for Offline")]
            [System.ComponentModel.DataAnnotations.Range(-1, 2, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int iSecureAuthenticationCheckCRLMode { get; set; } = -1;

            /// <summary>
            /// Get or Set iSecureAuthenticationCheckCRLFlag
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "1", Required = false, Description = "Check certificate string : 0 for EndCertificateOnly, 1 for EntireChain, 2 for ExcludeRoot")]
            [System.ComponentModel.DataAnnotations.Range(-1, 2, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int iSecureAuthenticationCheckCRLFlag { get; set; } = -1;

            /// <summary>
            /// Get or Set bSecureAuthenticationCheckCertificateSignature
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Check certificate signature : 0 for false, 1 for true")]
            [System.ComponentModel.DataAnnotations.Range(-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int bSecureAuthenticationCheckCertificateSignature { get; set; } = -1;

            /// <summary>
            /// Get or Set bSecureAuthenticationCheckCertificateDates
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Check certificate expiration date : 0 for false, 1 for true")]
            [System.ComponentModel.DataAnnotations.Range(-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int bSecureAuthenticationCheckCertificateDates { get; set; } = -1;

            /// <summary>
            /// Get or Set iSecureAuthenticationPurgePeriod
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "false", Required = false, Description = "Delete sessions expired since : 1 for 1 day, 3 for 3 days, 7 for 1 week, 14 for 2 weeks, 31 for 1 month")]
            [EnsureElementInListAttribute(new[] {"-1", "0", "1", "3", "7", "14", "31" }, ErrorMessage ="Value for {0} is incorrect.")]
            public int iSecureAuthenticationPurgePeriod { get; set; } = -1;
        }

        /// <summary>
        /// Import directories and the database encryption key code. imprep must be 1 to 4096
        /// characters when present. An empty string fails the MinimumLength, while null passes
        /// because StringLength skips null. The example joins several directory paths with commas,
        /// and the whole joined text counts toward the 4096 limit. keycode starts as an empty
        /// string and has no MinimumLength, so any value up to 128 characters passes, the empty one
        /// included.
        /// </summary>
        public class DataParamsUpdateElmntSec
        {
            /// <summary>
            /// Get or Set imprep
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "C:\\DATA\\IMP1,C:\\DATA\\IMP2", Required = false, Description = "Directories for importation")]
            [System.ComponentModel.DataAnnotations.StringLength(4096, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.", MinimumLength = 1)]
            public string imprep { get; set; }

            /// <summary>
            /// Get or Set keycode
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "Default", Required = false, Description = "Key code for database encryption")]
            [System.ComponentModel.DataAnnotations.StringLength(128, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.")]
            public string keycode { get; set; } = "";
        }


        /// <summary>
        /// Sign-in settings for Sage ID, with both switches held as bool rather than coded ints.
        /// RegularExpressionAttribute requires the whole value to match. So sSageIDCertificate may
        /// hold only base64 alphabet characters: letters, digits, +, / and =. Spaces or line breaks
        /// in pasted base64 make it fail. The key and IV use the same alphabet but stop at 128
        /// characters. Null and empty strings pass these patterns, and no Required attribute backs
        /// the Required = true flags on the key and IV. The password, client ID and scope are
        /// limited to 50 characters.
        /// </summary>
        public class DataParamsUpdateSageID
        {
            /// <summary>
            /// Get or Set bSageIDEnabled
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "false", Required = false, Description = "Authentication through Sage ID, false is the default value")]
            public bool bSageIDEnabled { get; set; }

            /// <summary>
            /// Get or Set sSageIDCertificate
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "CERTIFICATE_BASE64_PLACEHOLDER", Required = false, Description = "Certificate base64 encoded")]
            [System.ComponentModel.DataAnnotations.RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string sSageIDCertificate { get; set; }

            /// <summary>
            /// Get or Set sSageIDCertificatePassword
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "password", Required = false, Description = "Password to access private key")]
            [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string sSageIDCertificatePassword { get; set; }

            /// <summary>
            /// Has no validation attribute and no summary, and its Swagger description marks it as
            /// not used for input. Whatever a caller sends in this member therefore passes
            /// validation.
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Required = false, Description = "Not used for input")]
            public string sSageIDCertificateName { get; set; }

            /// <summary>
            /// Get or Set bSageIDUseProductionEnvironment
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "false", Required = true, Description = "Use production environment, false is the default value")]
            public bool bSageIDUseProductionEnvironment { get; set; }

            /// <summary>
            /// Get or Set sSageIDEncryptionKey
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "ENCRYPTION_KEY_PLACEHOLDER", Required = true, Description = "Encryption keys base64 encoded")]
            [System.ComponentModel.DataAnnotations.RegularExpression("[A-Za-z0-9+/=]{0,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string sSageIDEncryptionKey { get; set; }

            /// <summary>
            /// Get or Set sSageIDIV
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "IV_PLACEHOLDER", Required = true, Description = "Initialization vector base64 encoded")]
            [System.ComponentModel.DataAnnotations.RegularExpression("[A-Za-z0-9+/=]{0,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string sSageIDIV { get; set; }


            /// <summary>
            /// Get or Set sSageIDFCSClientID
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "CLIENT_ID_PLACEHOLDER", Required = false, Description = "Client ID")]
            [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string sSageIDFCSClientID { get; set; }


            /// <summary>
            /// Get or Set sSageIDFCSScope
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "SCOPE_PLACEHOLDER", Required = false, Description = "Set of Authorizations")]
            [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string sSageIDFCSScope { get; set; }
        }


        /// <summary>
        /// Settings for Sage ID V2, which its Swagger description links to CloudID. Unlike
        /// DataParamsUpdateSageID, this class has no certificate, key or IV; the client is
        /// identified by an ID and a secret. The secret may be up to 128 characters, while the ID
        /// and profile stop at 50. All three pass when null, since StringLength skips null. The two
        /// bool switches have no -1 state like the coded ints elsewhere, and their descriptions
        /// give false as the default.
        /// </summary>
        public class DataParamsUpdateSageIDV2
        {
            /// <summary>
            /// Get or Set bSageIDV2Enabled
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "false", Required = false, Description = "Authentication through Sage ID V2 (corresponding to CloudID), false is the default value")]
            public bool bSageIDV2Enabled { get; set; }

            /// <summary>
            /// Get or Set bSageIDV2UseProductionEnvironment
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "false", Required = true, Description = "Use production environment, false is the default value")]
            public bool bSageIDV2UseProductionEnvironment { get; set; }

            /// <summary>
            /// Get or Set sSageIDV2FCSClientID
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "CLIENT_ID_PLACEHOLDER", Required = false, Description = "Client ID (application)")]
            [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string sSageIDV2FCSClientID { get; set; }

            /// <summary>
            /// Get or Set sSageIDV2FCSClientSecret
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "CLIENT_SECRET_PLACEHOLDER", Required = false, Description = "Client Secret")]
            [System.ComponentModel.DataAnnotations.StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string sSageIDV2FCSClientSecret { get; set; }

            /// <summary>
            /// Get or Set sSageIDV2FCSProfile
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "PRF1", Required = false, Description = "SCS Profile (50 characters max)")]
            [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string sSageIDV2FCSProfile { get; set; }
        }


        public partial class DataSAML
        {
            /// <summary>
            /// Get or Set sIdProvSsoUrl
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "http://ssourl", Required = false, Description = "Identity Provider SSO URL, 1024 characters max")]
            [System.ComponentModel.DataAnnotations.StringLength(1024, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string sIdProvSsoUrl { get; set; }

            /// <summary>
            /// Get or Set sIdProvIdent
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "IDPROV", Required = false, Description = "Identity Provider Identifiant, 1024 characters max")]
            [System.ComponentModel.DataAnnotations.StringLength(1024, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string sIdProvIdent { get; set; }

            /// <summary>
            /// Get or Set sSrvProvIdent
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "SRVPROV", Required = false, Description = "Service Provider Identifiant, 1024 characters max")]
            [System.ComponentModel.DataAnnotations.StringLength(1024, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string sSrvProvIdent { get; set; }

            /// <summary>
            /// Get or Set sMetaData
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "E-Mail-Addresses", Required = false, Description = "Metadata : 'E-Mail-Addresses' or 'SAM-Account-Name'")]
            [EnsureElementInListAttribute(new[] {"E-MAIL-ADDRESSES", "SAM-ACCOUNT-NAME" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string sMetaData { get; set; }

            /// <summary>
            /// Get or Set sCookie
            /// </summary>
            [DataMember()]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "_saml_idp", Required = false, Description = "Cookie name, 50 characters max")]
            [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string sCookie { get; set; }

        }
    }
}

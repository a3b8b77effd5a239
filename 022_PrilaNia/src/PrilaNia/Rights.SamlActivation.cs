/*
 * Defines the request and result shapes that the Rights service exchanges for SAML, activation and
 * four-eyes settings, certificate checks and LDAP tests, all nested inside the partial Rights
 * class. None of these types holds logic. Input rules live in attributes: the
 * System.ComponentModel.DataAnnotations attributes Required, StringLength, Range and
 * RegularExpression, plus EnsureElementInList, state what each value must be, and the SwaggerWcf
 * attributes feed the generated API description. The Retour types are plain public-field holders
 * that pair an Erreur with any returned data. Properties marked DataMember take part in WCF
 * serialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ServiceModel;
using System.Security.Cryptography.X509Certificates;
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;
using System.Runtime.Serialization;
using System.ServiceModel.Activation;

namespace PrilaNia
{
    public partial class Rights : IRights
    {
        public partial class DataSAML
        {
            /// <summary>
            /// RegularExpressionAttribute requires the whole value to match, so only letters,
            /// digits, plus, slash and equals are accepted, and a value containing a space or line
            /// break fails. The empty alternative after the bar also lets an empty string match.
            /// The attribute passes null and empty values anyway, so the certificate may be left
            /// out.
            /// </summary>
            [DataMember]
            [RegularExpression(@"[A-Za-z0-9+/=]+|",
            ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfPropertyAttribute(Example = "MIICzDCCAbSgAwIBAgIQNSbfkbi+mrBGoibQOQp2TzANBgkqhkiG9w0BAQsFADAPMQ0wCwYDVQQDEwRFMDAyMB4XDTE4MDQyMDEwMDIyNloXDTIzMDQyMDEwMDIyNlowDzENMAsGA1UEAxMERTAwMjCCASIwDQYJKoZIhvcNAQEBBQADggEPADCCAQoCggEBAKV3Eim1Sk9o/SNDaGUI4kcNS3r6oPNVVEyoMeF/dG3nXFcFQaY6YcPEVST8SxPO2FVTnrfHdmmeVaJlJIKUf8PBUYrT83jSqQXpzal6t3K98EHDPFvm2iB0sV/xjtmjGiiSrsj7J9nUN6n5Z9D6pb1VUx7j3nNW1NIHkp451pV2vBBzJRz9EGvyD1D17Uy/mrMtJ73jTAACGL3SUyeb+lvvWqNmitbjIjXlSP41rgLT4mTGuSeUEnkEniY2Ngv/2EG9clXUucToPmDYS74OMLKmznV/5nWkyw3liQK7B6tWrP3ARWCjW7lJDsojEKpai04FhXw1T6kK6kkqRqB1d1cCAwEAAaMkMCIwCwYDVR0PBAQDAgMoMBMGA1UdJQQMMAoGCCsGAQUFBwMBMA0GCSqGSIb3DQEBCwUAA4IBAQBj6WOtKJamvQ3N9fqrn1TmfiEJujqtbMezqKL+m7XcNEFJHCT+rpiSSOjmjL9C5eQhhF9Fotm9yqv7r78E4vFssl/wA8ui3tzVw2jFmiVKRqUpMZcTrrobWRrgpIQzISW+TTKaTkq37aTllQs5+WWXwNARtpx1k48w8h9Rbzp9Nx6UlVueknTkadbscf7ouwuKiZgQtCUwmv6E14fI830ii7OxguGa0VZtrw9kw20UnrMFqL1zRgKXtTP6h/DTGBGWd9/H/Z7OnfDd8LpWghZkv78KQZ3DtzobFxdbh+HtIw6mJ1vF9DkeVh0YPcTcQJYFR4tCCkJZfFgc2SQ2K8S5",
                Required = false, Description = "Certificate base64 encoded")]
            public string sCertificate { get; set; }
            /// <summary>
            /// Documented as not used for input, and it carries no validation attribute, so the
            /// attributes in this file do not check whatever a caller sends here.
            /// </summary>
            [DataMember]
            [SwaggerWcfPropertyAttribute(Required = false, Description = "Not used for input")]
            public string sCertificateName { get; set; }
            /// <summary>
            /// Must be one of the eight listed service names, including the entries that contain
            /// spaces. The initializer sets "ALL", which is itself in the list, as is the Swagger
            /// example SCSDTS.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "ALL", "SXSC", "SCSDTS", "SXBEONLINEBANKING", "SXBEADMINISTRATION", "SAGE XRT ADVANCED", "XRTEBANKING", "VIEWANDSIGN" },
             ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "SCSDTS", Required = true, Description = "Identity Provider SSO URL, 1024 characters max")]
            public string sService { get; set; } = "ALL";
        }

        /// <summary>
        /// Request body for updating SAML: one switch for SAML v2 authentication and a list of
        /// DataSAML entries, each with its certificate and service name.
        /// </summary>
        public class DataParamsUpdateSAML
        {
            /// <summary>
            /// A plain bool, so an unset value reads false, which matches the documented default.
            /// </summary>
            [DataMember]
            [SwaggerWcfPropertyAttribute( Example = "false", Required = true, Description = "Authentication through SAML v2, false is the default value")]
            public Boolean bEnabled { get; set; }
            /// <summary>
            /// No attribute here limits the size of the list or rejects a null list.
            /// </summary>
            [DataMember]
            [SwaggerWcfPropertyAttribute(Example = "", Required = true, Description = "List of services")]
            public List<DataSAML> lstservices { get; set; }
        }
        /// <summary>
        /// Holds activation and four-eyes settings as tri-state ints rather than bools: 1 turns a
        /// setting on and 0 turns it off. The initializer value -1 lies inside every Range below,
        /// so an object built in code without touching a flag still validates and can be told apart
        /// from an explicit 0 or 1. The iInactive counters are documented as output only and,
        /// unlike the flags, carry neither a DataMember nor a validation attribute.
        /// </summary>
        public class DataParamsUpdateActivation
        {
            [SwaggerWcfPropertyAttribute(Required = false, Description = "Not used for input")]
            public int iInactiveUsers { get; set; }
            [SwaggerWcfPropertyAttribute(Required = false, Description = "Not used for input")]
            public int iInactiveSites { get; set; }
            [SwaggerWcfPropertyAttribute(Required = false, Description = "Not used for input")]
            public int iInactiveProfiles { get; set; }
            [SwaggerWcfPropertyAttribute(Required = false, Description = "Not used for input")]
            public int iInactiveBankexport { get; set; }
            [SwaggerWcfPropertyAttribute(Required = false, Description = "Not used for input")]
            public int iInactiveBankreport { get; set; }
            [SwaggerWcfPropertyAttribute(Required = false, Description = "Not used for input")]
            public int iInactiveBankdelete { get; set; }
            [SwaggerWcfPropertyAttribute(Required = false, Description = "Not used for input")]
            public int iInactiveWorkflow { get; set; }
            [SwaggerWcfPropertyAttribute(Required = false, Description = "Not used for input")]
            public int iInactiveCtrlproc { get; set; }
            /// <summary>
            /// Range(-1, 1) is inclusive, so -1, 0 and 1 pass. A value of 2 fails with "Value for
            /// bUsersEnabled must be between -1 and 1.", where the {0}, {1} and {2} placeholders
            /// take the member name, minimum and maximum. Every flag that follows uses the same
            /// rule and message.
            /// </summary>
            [DataMember]
            [Range(-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Users activation required : 0 for false, 1 for true")]
            public int bUsersEnabled { get; set; } = -1;
            [DataMember]
            [Range(-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Sites activation required : 0 for false, 1 for true")]
            public int bSitesEnabled { get; set; } = -1;
            [DataMember]
            [Range(-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Profiles activation required : 0 for false, 1 for true")]
            public int bProfilesEnabled { get; set; } = -1;
            [DataMember]
            [Range(-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Bank report activation required : 0 for false, 1 for true")]
            public int bBankreportEnabled { get; set; } = -1;
            [DataMember]
            [Range(-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Bank purge activation required : 0 for false, 1 for true")]
            public int bBankdeleteEnabled { get; set; } = -1;
            [DataMember]
            [Range(-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Bank export activation required : 0 for false, 1 for true")]
            public int bBankexportEnabled { get; set; } = -1;
            [DataMember]
            [Range(-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Workflow activation required : 0 for false, 1 for true")]
            public int bWorkflowEnabled { get; set; } = -1;
            [DataMember]
            [Range(-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Control process activation required : 0 for false, 1 for true")]
            public int bCtrlprocEnabled { get; set; } = -1;
            /// <summary>
            /// From here the flags cover four-eyes approval for each management area, with the same
            /// tri-state values as the activation flags above.
            /// </summary>
            [DataMember]
            [Range(-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "4 eyes : Apply to User Management : 0 for false, 1 for true")]
            public int bFourEyesUsersEnabled { get; set; } = -1;
            [DataMember]
            [Range(-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "4 eyes : Apply to Site Management : 0 for false, 1 for true")]
            public int bFourEyesSitesEnabled { get; set; } = -1;
            [DataMember]
            [Range(-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "4 eyes : Apply to Profile Management : 0 for false, 1 for true")]
            public int bFourEyesProfilesEnabled { get; set; } = -1;
            [DataMember]
            [Range(-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "4 eyes : Apply to Authentication Parameters : 0 for false, 1 for true")]
            public int bFourEyesParamsEnabled { get; set; } = -1;
            [DataMember]
            [Range(-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "4 eyes : Apply to Transcoding Table Management : 0 for false, 1 for true")]
            public int bFourEyesConceptionEnabled { get; set; } = -1;
            [DataMember]
            [Range(-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "4 eyes : Apply to Correspondance Management of Transcoding Tables : 0 for false, 1 for true")]
            public int bFourEyesCorrespondancesEnabled { get; set; } = -1;
            [DataMember]
            [Range(-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "4 eyes : Apply to Management of Third Parties : 0 for false, 1 for true")]
            public int bFourEyesThdpartlistEnabled { get; set; } = -1;
            [DataMember]
            [Range(-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "4 eyes : Apply to Bank Reports Management : 0 for false, 1 for true")]
            public int bFourEyesBankreportEnabled { get; set; } = -1;
            [DataMember]
            [Range(-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "4 eyes : Apply to Bank Purges Management : 0 for false, 1 for true")]
            public int bFourEyesBankdeleteEnabled { get; set; } = -1;
            [DataMember]
            [Range(-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "4 eyes : Apply to Bank Exports Management : 0 for false, 1 for true")]
            public int bFourEyesBankexportEnabled { get; set; } = -1;
        }

        /// <summary>
        /// Result of reading all authentication settings: one parameter object per area and, for
        /// every area except sageidv2, a string under the matching lastactionuser_ name. All
        /// members are public fields without DataMember, and error carries the outcome.
        /// </summary>
        public class RetourParamsInfos { public DataParamsUpdateSAML saml; public DataParamsUpdateSageID sageid; public DataParamsUpdateSageIDV2 sageidv2; public DataParamsUpdateSecure sec; public DataParamsUpdateLDAP ldap; public DataParamsUpdatePassword pwd; public DataParamsUpdateDblAuth dblauth; public DataParamsUpdateActivation activation; public DataParamsUpdateElmntSec elmntsec; public string lastactionuser_saml; public string lastactionuser_sageid; public string lastactionuser_sec; public string lastactionuser_ldap; public string lastactionuser_pwd; public string lastactionuser_dblauth; public string lastactionuser_activation; public string lastactionuser_elmntsec; public Erreur error; }
        /// <summary>
        /// Update operations only report an outcome, so this result holds nothing but the error.
        /// </summary>
        public class RetourParamsUpdate { public Erreur error; }
        /// <summary>
        /// Input for checking a certificate: the base64 content, an optional password for the
        /// private key, and a flag about private-key presence.
        /// </summary>
        public class DataCert
        {
            /// <summary>
            /// Unlike DataSAML.sCertificate, this pattern has no empty alternative. Required also
            /// rejects null, empty and whitespace-only values, so a non-empty base64 string is
            /// needed.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[A-Za-z0-9+/=]+",
            ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfPropertyAttribute(Example = "PKCS12CertificatePlaceholder",
                Required = true, Description = "Certificate base64 encoded")]
            public string sCertificate { get; set; }
            /// <summary>
            /// Capped at 50 characters. StringLength does not count null, so the password may be
            /// left out.
            /// </summary>
            [DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "password", Required = false, Description = "Password to access private key")]
            public string sCertificatePassword { get; set; }
            /// <summary>
            /// A plain bool, so an omitted value reads false, the documented default.
            /// </summary>
            [DataMember]
            [SwaggerWcfPropertyAttribute(Example = "false", Required = false, Description = "Check if certificate has a private key, false is the default value")]
            public Boolean bCheckPrivateKey { get; set; }
        }
        /// <summary>
        /// Pairs the outcome of the check with a certificate name string.
        /// </summary>
        public class RetourParamsCheckCert { public Erreur error; public string sCertificateName; }
        /// <summary>
        /// Connection settings for an LDAP test: host, SSL switch, port, credential type and
        /// optional bind credentials.
        /// </summary>
        public class DataParamsTestLDAP
        {
            /// <summary>
            /// Required and MinimumLength 1 both reject an empty host. The upper bound is 128
            /// characters, so a 129-character name fails.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(128, MinimumLength = 1, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "MYCOMPUTER", Required = true, Description = "128 characters max")]
            public string sLDAPServerHost { get; set; }
            /// <summary>
            /// A plain bool, so SSL stays off unless a caller sets it; nothing here changes the
            /// port to match.
            /// </summary>
            [DataMember]
            [SwaggerWcfPropertyAttribute( Example = "false", Required = false, Description = "Use SSL, false is the default value")]
            public Boolean bLDAPServerUseSSL { get; set; }
            /// <summary>
            /// The description makes this mandatory for credential type 3, but no attribute here
            /// ties it to iLDAPServerCredentialsType. Unlike the matching property in
            /// DataParamsCheckObjectsLDAP, it also has no length limit.
            /// </summary>
            [DataMember]
            [SwaggerWcfPropertyAttribute(Example = "cn=manager,dc=maxcrc,dc=com", Required = false, Description = "Mandatory if iLDAPServerCredentialsType = 3")]
            public string sLDAPServerBindDN { get; set; }
            /// <summary>
            /// As with the bind DN, this is required only by the description for type 3, and it
            /// lacks the 50-character cap that DataParamsCheckObjectsLDAP applies.
            /// </summary>
            [DataMember]
            [SwaggerWcfPropertyAttribute(Example = "secret", Required = false, Description = "Mandatory if iLDAPServerCredentialsType = 3")]
            public string sLDAPServerBindPassword { get; set; }
            /// <summary>
            /// Range 1 to 65535 covers every TCP port number, so 0 and 65536 fail. The initializer
            /// gives the standard LDAP port 389; a caller using SSL must set its port here, since
            /// nothing ties this value to bLDAPServerUseSSL.
            /// </summary>
            [DataMember]
            [Range(1, 65535, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfPropertyAttribute(Example = "389", Required = false, Description = "Port, 389 is the default value")]
            public int iLDAPServerPort { get; set; } = 389;
            /// <summary>
            /// The accepted codes are 1, 2 and 3, listed as strings while the property is an int.
            /// The initializer -1 is not among them.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "1", "2", "3" },ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "3", Required = true, Description = "Login credentials : 1 for anonymous, 2 for current nt user, 3 for custom value")]
            public int iLDAPServerCredentialsType { get; set; } = -1;
        }
        /// <summary>
        /// Only the outcome of the test is returned.
        /// </summary>
        public class RetourParamsTestLDAP { public Erreur error; }
        public partial class DataParamsCheckObjectsLDAP
        {
            /// <summary>
            /// Same host rule as DataParamsTestLDAP: 1 to 128 characters, with an empty value
            /// rejected by both Required and MinimumLength.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(128, MinimumLength = 1, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "MYCOMPUTER", Required = true, Description = "Host, 128 characters max")]
            public string sLDAPServerHost { get; set; }
            [DataMember]
            [SwaggerWcfPropertyAttribute( Example = "false", Required = false, Description = "Use SSL, false is the default value")]
            public Boolean bLDAPServerUseSSL { get; set; }
            /// <summary>
            /// Here the bind DN is limited to 128 characters. StringLength lets null through, so
            /// the DN may be omitted.
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "cn=manager,dc=maxcrc,dc=com", Required = false, Description = "Mandatory if iLDAPServerCredentialsType = 3")]
            public string sLDAPServerBindDN { get; set; }
            /// <summary>
            /// The password is limited to 50 characters, so a 51-character value fails, while null
            /// passes and leaves the field optional.
            /// </summary>
            [DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "secret", Required = false, Description = "Mandatory if iLDAPServerCredentialsType = 3")]
            public string sLDAPServerBindPassword { get; set; }
        }
    } // class
} // namespace

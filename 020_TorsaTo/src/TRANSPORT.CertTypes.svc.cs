/*
 * Declares the request and reply data classes nested in TRANSPORT for the X.509 certificate
 * administration calls, grouped as one Req/Rep pair per operation. Request properties carry
 * DataAnnotations rules (Required, RegularExpression, StringLength) and EnsureElementInList value
 * lists. They also carry Swagger metadata that documents each field. Reply classes are bare public
 * fields, each ending with an Erreur field. CertKey is the one shared type: it names a certificate
 * by cn, issuer and serial, and the delete, validate and view requests each take a list of them.
 * On/off options are strings such as "0"/"1" or "YES"/"NO", not booleans.
 */
using System.ServiceModel.Web;
using System.IO;
using Sage.SCDTSCommonLib;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace TorsaTo {
    public partial class TRANSPORT : ITRANSPORT {

        // TrsprtAdmConfCommSecureX509AutoSignedGenerate

        public partial class TrsprtAdmConfCommSecureX509AutoSignedGenerateReq {
            /// <summary>
            /// RegularExpressionAttribute must match the whole value, so "2048" and "65536" pass,
            /// while "100000" (six digits) and "2048a" fail. The pattern alone would also accept an
            /// empty string, but Required rejects empty and whitespace-only strings by default, so
            /// at least one digit is needed.
            /// </summary>
            [Required]
            [DataMember]
            [RegularExpression("[\\d]{0,5}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "2048", Required = true, Description = "Key size")]
            public string keysize { get; set; } = "2048";

            /// <summary>
            /// The initializer gives "EXCHANGE" to any instance built with new; a client that sends
            /// its own value must pick one of the three listed strings.
            /// </summary>
            [Required]
            [DataMember]
            [EnsureElementInList("EXCHANGE", "SIGNATURE", "BOTH", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "EXCHANGE", Required = true, Description = "Key type : EXCHANGE, SIGNATURE or BOTH")]
            public string keytype { get; set; } = "EXCHANGE";

            /// <summary>
            /// This list uses the hyphenated forms such as "SHA2-256". The request-generation call
            /// lists "SHA256" instead, so a hash name valid for one operation is not in the other's
            /// list.
            /// </summary>
            [Required]
            [DataMember]
            [EnsureElementInList("SHA1", "MD2", "MD5", "SHA2-256", "SHA2-384", "SHA2-512", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "EXCHANGE", Required = true, Description = "Hash algorithm : SHA1, MD2, MD5, SHA2-256, SHA2-384, SHA2-512")]
            public string hashalgo { get; set; } = "SHA2-256";

            /// <summary>
            /// Flags are strings rather than bools, and only "0" and "1" are listed, so a value
            /// such as "true" or "yes" falls outside the accepted set.
            /// </summary>
            [Required]
            [DataMember]
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "0", Required = true, Description = "Export private key : 0 for FALSE, 1 for TRUE")]
            public string exportkey { get; set; } = "0";

            /// <summary>
            /// This flag and the five after it down to crflag follow the same rules. Each is an
            /// independent "0"/"1" string defaulting to "0", so an instance left at its defaults
            /// requests no key usage at all.
            /// </summary>
            [Required]
            [DataMember]
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "0", Required = true, Description = "Key usage (digital signature) : 0 for FALSE, 1 for TRUE")]
            public string dsflag { get; set; } = "0";

            [Required]
            [DataMember]
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "0", Required = true, Description = "Key usage (non repudiation) : 0 for FALSE, 1 for TRUE")]
            public string nrflag { get; set; } = "0";

            [Required]
            [DataMember]
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "0", Required = true, Description = "Key usage (key encipherment) : 0 for FALSE, 1 for TRUE")]
            public string keflag { get; set; } = "0";

            [Required]
            [DataMember]
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "0", Required = true, Description = "Key usage (data encipherment) : 0 for FALSE, 1 for TRUE")]
            public string deflag { get; set; } = "0";

            [Required]
            [DataMember]
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "0", Required = true, Description = "Key usage (key agreement) : 0 for FALSE, 1 for TRUE")]
            public string kaflag { get; set; } = "0";

            [Required]
            [DataMember]
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "0", Required = true, Description = "Key usage (cert sign) : 0 for FALSE, 1 for TRUE")]
            public string csflag { get; set; } = "0";

            /// <summary>
            /// Last of the six key-usage flags; nothing here ties them together, so any combination
            /// of "0" and "1" across the six is accepted.
            /// </summary>
            [Required]
            [DataMember]
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "0", Required = true, Description = "Key usage (crl sign) : 0 for FALSE, 1 for TRUE")]
            public string crflag { get; set; } = "0";
        }

        /// <summary>
        /// The reply carries only the error field and no generated data.
        /// </summary>
        public class TrsprtAdmConfCommSecureX509AutoSignedGenerateRep {
            public Erreur error;
        }

        // TrsprtAdmConfCommSecureX509InsertCertCheck

        public class TrsprtAdmConfCommSecureX509InsertCertCheckReq {
            /// <summary>
            /// The pattern must match the whole string, so only base64 alphabet characters are
            /// accepted and at least one is required. A body wrapped with line breaks or spaces
            /// fails. Length and padding placement are not checked: "abc", which is not a multiple
            /// of four long, still passes.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "H4sICCcIEVsAC3Z0c19vay5qc29uAI2UX2vCMBTF3wW/Q+nz2PrP1u0t1lYCW3WpgjD2EGuUgE0ljTCRffcl7XRWltrz0kv5nZubkzYno98zDMOcc8xKnAlaMPPF+KjfSp0u1Q01P+6JJM05ioD5cA3BsjxQtgVbwsQIhgoCEwRjNJu5rttkx2QlCt4JhYwKioXsPMNcHBOcV+unYBIZMQJJGN3h1dR4B9fKZTuuN/CD4XOrJywOTHD5WFdLxei/4dUgduskNdepGcgy0RmstxKjwLeVHCX3T56nM57Pzm4CI8LIhmYU82a66QzARIvejBulTTLkZE1/Y2rreOY6tgPb8weTTidRlL6B5XKpRbs2vYQapUNvIKUiDQL/Ir1Pk+nVHwNyNYViBpbUo2XdQcckozneJSvlcbRwVW4IF+GBc8KyY7WBBdIaEJG0BOss3hfwFY6QOhbLfrL8J3uodUZfJDuoYoxF5bZsy3esFgciuKyuFFPeE+k00YJQHhAOi3yP2RGyNc2wDLZaQmtZcHVv3MBn9rsqPvs9WfwAoFfQLuUEAAA=", Required = true, Description = "File base64 encoded")]
            public string filecontent { get; set; }
        }

        /// <summary>
        /// Besides error, the reply returns askpwd, typed as a string like the request flags.
        /// </summary>
        public class TrsprtAdmConfCommSecureX509InsertCertCheckRep {
            public string askpwd;
            public Erreur error;
        }

        // TrsprtAdmConfCommSecureX509InsertCertImport

        public class TrsprtAdmConfCommSecureX509InsertCertImportReq {
            /// <summary>
            /// Same attributes and pattern as the check request's filecontent, so content that
            /// passes that check passes this one too.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "H4sICCcIEVsAC3Z0c19vay5qc29uAI2UX2vCMBTF3wW/Q+nz2PrP1u0t1lYCW3WpgjD2EGuUgE0ljTCRffcl7XRWltrz0kv5nZubkzYno98zDMOcc8xKnAlaMPPF+KjfSp0u1Q01P+6JJM05ioD5cA3BsjxQtgVbwsQIhgoCEwRjNJu5rttkx2QlCt4JhYwKioXsPMNcHBOcV+unYBIZMQJJGN3h1dR4B9fKZTuuN/CD4XOrJywOTHD5WFdLxei/4dUgduskNdepGcgy0RmstxKjwLeVHCX3T56nM57Pzm4CI8LIhmYU82a66QzARIvejBulTTLkZE1/Y2rreOY6tgPb8weTTidRlL6B5XKpRbs2vYQapUNvIKUiDQL/Ir1Pk+nVHwNyNYViBpbUo2XdQcckozneJSvlcbRwVW4IF+GBc8KyY7WBBdIaEJG0BOss3hfwFY6QOhbLfrL8J3uodUZfJDuoYoxF5bZsy3esFgciuKyuFFPeE+k00YJQHhAOi3yP2RGyNc2wDLZaQmtZcHVv3MBn9rsqPvs9WfwAoFfQLuUEAAA=", Required = true, Description = "File base64 encoded")]
            public string filecontent { get; set; }
            /// <summary>
            /// Not marked Required, and RegularExpressionAttribute treats null or empty as valid,
            /// so leaving the password out passes. When present, it must consist only of base64
            /// alphabet characters; a value containing a space fails.
            /// </summary>
            [DataMember]
            [RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "cGFzc3dvcmQy", Required = false, Description = "Password base64 encoded")]
            public string password { get; set; }
            /// <summary>
            /// Required and limited to the four listed store names; the same list appears in the
            /// delete, validate and view requests.
            /// </summary>
            [Required]
            [DataMember]
            [EnsureElementInList("MY", "CA", "ROOT", "ADDRESSBOOK", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "MY", Required = true, Description = "Store : MY, CA, ROOT or ADDRESSBOOK")]
            public string store { get; set; }
            /// <summary>
            /// Not marked Required, so validation does not demand the field; the initializer
            /// supplies "0" when the instance is built with new.
            /// </summary>
            [DataMember]
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "0", Required = true, Description = "Protect key : 0 for FALSE (default), 1 for TRUE")]
            public string protectkey { get; set; } = "0";
            /// <summary>
            /// Same rules as protectkey: optional, "0" or "1", defaulting to "0".
            /// </summary>
            [DataMember]
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "0", Required = true, Description = "Exportable : 0 for FALSE (default), 1 for TRUE")]
            public string exportable { get; set; } = "0";
        }

        /// <summary>
        /// The reply carries only the error field.
        /// </summary>
        public class TrsprtAdmConfCommSecureX509InsertCertImportRep {
            public Erreur error;
        }

        // TrsprtAdmConfCommSecureX509RequestGenerate

        public class TrsprtAdmConfCommSecureX509RequestGenerateReq {
            /// <summary>
            /// Required and restricted to the two listed format strings; no default is given, so
            /// the caller must send it.
            /// </summary>
            [Required]
            [DataMember]
            [EnsureElementInList("PKCS#10", "PEM", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "PEM", Required = true, Description = "Format : PKCS#10 or PEM")]
            public string format { get; set; }

            /// <summary>
            /// Required and at most 64 characters. A 65-character name fails, and an empty or
            /// whitespace-only name fails the Required check.
            /// </summary>
            [Required]
            [DataMember]
            [StringLength(64, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "Common Name", Required = true, Description = "Common Name")]
            public string cn { get; set; }

            /// <summary>
            /// Optional: StringLengthAttribute treats null as valid, so only a supplied email
            /// longer than 128 characters is rejected.
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "user@client.com", Required = false, Description = "Email")]
            public string email { get; set; }

            /// <summary>
            /// No Required attribute here, so a missing department passes; only the 64-character
            /// cap applies.
            /// </summary>
            [DataMember]
            [StringLength(64, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "CREUSE", Required = true, Description = "Department")]
            public string department { get; set; }

            /// <summary>
            /// Same rules as department: optional, capped at 64 characters.
            /// </summary>
            [DataMember]
            [StringLength(64, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "MARKETING", Required = true, Description = "Organization")]
            public string organization { get; set; }

            /// <summary>
            /// Optional and capped at 128 characters.
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "PARIS", Required = true, Description = "City")]
            public string city { get; set; }

            /// <summary>
            /// Optional and capped at 128 characters, like city.
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "WASHINGTON", Required = true, Description = "Etat")]
            public string state { get; set; }

            /// <summary>
            /// StringLength sets only a maximum, with a default minimum of zero. "FR" passes, but
            /// so do "F" and an empty string; "FRA" fails.
            /// </summary>
            [DataMember]
            [StringLength(2, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "FR", Required = true, Description = "Country code")]
            public string country { get; set; }

            /// <summary>
            /// Required and at most 128 characters, so an empty provider name is rejected.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "Microsoft Base Cryptographic Provider v1.0", Required = true, Description = "Provider name")]
            public string providername { get; set; }

            /// <summary>
            /// Same digits-only whole-match rule as keysize: "24" passes, "123456" fails on length,
            /// and "2a" fails on the letter.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression("[\\d]{0,5}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "24", Required = true, Description = "Provider type")]
            public string providertype { get; set; }

            /// <summary>
            /// The list includes the empty string as an accepted value, and the property has no
            /// Required attribute, so an empty usage is a valid choice.
            /// </summary>
            [DataMember]
            [EnsureElementInList("", "MAIL", "SERVER", "CLIENT", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "CLIENT", Required = true, Description = "Usage : CLIENT pour client authentication, SERVER for server authentication, MAIL for mail protection or empty value")]
            public string usage { get; set; }

            /// <summary>
            /// Optional, with the largest cap in this request at 1024 characters.
            /// </summary>
            [DataMember]
            [StringLength(1024, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "MY", Required = false, Description = "Container name")]
            public string containername { get; set; }

            /// <summary>
            /// Same digit rule and default as keysize in the auto-signed request.
            /// </summary>
            [Required]
            [DataMember]
            [RegularExpression("[\\d]{0,5}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "2048", Required = true, Description = "Key size")]
            public string keysize { get; set; } = "2048";

            /// <summary>
            /// Same three key types and default as in the auto-signed request.
            /// </summary>
            [Required]
            [DataMember]
            [EnsureElementInList("EXCHANGE", "SIGNATURE", "BOTH", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "EXCHANGE", Required = true, Description = "Key type : EXCHANGE, SIGNATURE or BOTH")]
            public string keytype { get; set; } = "EXCHANGE";

            /// <summary>
            /// Unhyphenated names such as "SHA256"; "SHA2-256", valid in the auto-signed request,
            /// is not listed here.
            /// </summary>
            [Required]
            [DataMember]
            [EnsureElementInList("SHA1", "MD2", "MD5", "SHA256", "SHA384", "SHA512", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "EXCHANGE", Required = true, Description = "Hash algorithm : SHA1, MD2, MD5, SHA256, SHA384, SHA512")]
            public string hashalgo { get; set; } = "SHA256";

            /// <summary>
            /// Required "0"/"1" string defaulting to "0"; Required passes on the default because
            /// "0" is a non-empty string.
            /// </summary>
            [Required]
            [DataMember]
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "0", Required = true, Description = "Use existing keyset : 0 for FALSE, 1 for TRUE")]
            public string existingkey { get; set; } = "0";

            /// <summary>
            /// Same rules as existingkey: "0" or "1", defaulting to "0".
            /// </summary>
            [Required]
            [DataMember]
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "0", Required = true, Description = "Allow key export : 0 for FALSE, 1 for TRUE")]
            public string exportkey { get; set; } = "0";
        }

        /// <summary>
        /// Reply with a string result beside error.
        /// </summary>
        public class TrsprtAdmConfCommSecureX509RequestGenerateRep {
            public string b64zipfile;
            public Erreur error;
        }

        /// <summary>
        /// Names one certificate by three strings: cn, issuer and serial. Each is required and
        /// capped at 2048 characters. Delete, validate and view requests take lists of this type.
        /// </summary>
        public class CertKey {
            [Required]
            [DataMember]
            [StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "CN", Required = true, Description = "Common Name")]
            public string cn { get; set; }

            [Required]
            [DataMember]
            [StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "Issuer", Required = true, Description = "Issuer")]
            public string issuer { get; set; }

            /// <summary>
            /// The example shows space-separated hex bytes, but only the length is enforced here,
            /// so no attribute checks the serial's format.
            /// </summary>
            [Required]
            [DataMember]
            [StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "00 FE DC E3 01 0F C9 48 FF", Required = true, Description = "Serial Number")]
            public string serial { get; set; }
        }

        // TrsprtAdmConfCommSecureX509CertDelete

        public class TrsprtAdmConfCommSecureX509CertDeleteReq {
            /// <summary>
            /// Required and limited to the four listed store names.
            /// </summary>
            [Required]
            [DataMember]
            [EnsureElementInList("MY", "CA", "ROOT", "ADDRESSBOOK", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "MY", Required = true, Description = "Store : MY, CA, ROOT or ADDRESSBOOK")]
            public string store { get; set; }
            /// <summary>
            /// RequiredAttribute only rejects a null list. An empty list has no string to test and
            /// passes, so a request can name zero certificates.
            /// </summary>
            [Required]
            [DataMember]
            public List<CertKey> certlist { get; set; }
        }

        /// <summary>
        /// The reply carries only the error field.
        /// </summary>
        public class TrsprtAdmConfCommSecureX509CertDeleteRep {
            public Erreur error;
        }

        // TrsprtAdmConfCommSecureX509CertValidate

        public class TrsprtAdmConfCommSecureX509CertValidateReq {
            /// <summary>
            /// Same store rules as the delete request.
            /// </summary>
            [Required]
            [DataMember]
            [EnsureElementInList("MY", "CA", "ROOT", "ADDRESSBOOK", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "MY", Required = true, Description = "Store : MY, CA, ROOT or ADDRESSBOOK")]
            public string store { get; set; }
            /// <summary>
            /// As in the delete request, Required rejects only a null list; an empty list passes.
            /// </summary>
            [Required]
            [DataMember]
            public List<CertKey> certlist { get; set; }
        }

        /// <summary>
        /// Unlike the delete reply, this reply returns a b64zipfile string alongside error.
        /// </summary>
        public class TrsprtAdmConfCommSecureX509CertValidateRep {
            public string b64zipfile;
            public Erreur error;
        }

        // TrsprtAdmConfCommSecureX509CertView

        public class TrsprtAdmConfCommSecureX509CertViewReq {
            /// <summary>
            /// Same store rules as the delete and validate requests.
            /// </summary>
            [Required]
            [DataMember]
            [EnsureElementInList("MY", "CA", "ROOT", "ADDRESSBOOK", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "MY", Required = true, Description = "Store : MY, CA, ROOT or ADDRESSBOOK")]
            public string store { get; set; }
            /// <summary>
            /// Same list rule: null is rejected, and an empty list passes.
            /// </summary>
            [Required]
            [DataMember]
            public List<CertKey> certlist { get; set; }
        }

        /// <summary>
        /// Reply with the same two fields as the validate reply.
        /// </summary>
        public class TrsprtAdmConfCommSecureX509CertViewRep {

            public string b64zipfile;

            public Erreur error;
        }

        // TrsprtAdmConfCommSecureX509OptionsCrlCreate

        public class TrsprtAdmConfCommSecureX509OptionsCrlCreateReq {
            /// <summary>
            /// Required and at most 2048 characters.
            /// </summary>
            [Required]
            [DataMember]
            [StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "Common Name", Required = true, Description = "Common Name")]
            public string name { get; set; }

            /// <summary>
            /// Same rule as CertKey's serial: required, at most 2048 characters, with no format
            /// check.
            /// </summary>
            [Required]
            [DataMember]
            [StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "00 FE DC E3 01 0F C9 48 FF", Required = true, Description = "Serial Number")]
            public string serial { get; set; }

            /// <summary>
            /// Optional; only the 2048-character cap applies, and nothing here checks that the
            /// value is a well-formed URL.
            /// </summary>
            [DataMember]
            [StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "https://securedsite.com", Required = false, Description = "Url")]
            public string url { get; set; }

            /// <summary>
            /// This option uses "YES"/"NO" rather than the "0"/"1" strings used elsewhere, so "1"
            /// is not in its list.
            /// </summary>
            [DataMember]
            [EnsureElementInList("YES", "NO", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "YES", Required = false, Description = "complete Url : YES or NO")]
            public string urlcomplete { get; set; }

            /// <summary>
            /// Optional, capped at 255 characters.
            /// </summary>
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "user", Required = false, Description = "Login")]
            public string login { get; set; }

            /// <summary>
            /// Only a 255-character cap applies, with no base64 pattern as on the import request's
            /// password, so a value containing spaces passes here. The cap counts encoded
            /// characters.
            /// </summary>
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "fm95fg==", Required = false, Description = "Password (base64 encoded)")]
            public string password { get; set; }

            /// <summary>
            /// Optional, capped at 255 characters.
            /// </summary>
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "CERTCLI", Required = false, Description = "Client certificate for SSL")]
            public string sslcertcli { get; set; }
        }

        /// <summary>
        /// The reply carries only the error field.
        /// </summary>
        public class TrsprtAdmConfCommSecureX509OptionsCrlCreateRep {
            public Erreur error;
        }

        // TrsprtAdmConfCommSecureX509OptionsCrlUpdate

        public partial class TrsprtAdmConfCommSecureX509OptionsCrlUpdateReq {
            /// <summary>
            /// Fields from here mirror the create request's name through password, with identical
            /// required flags and limits.
            /// </summary>
            [Required]
            [DataMember]
            [StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "Common Name", Required = true, Description = "Common Name")]
            public string name { get; set; }

            /// <summary>
            /// Required serial, at most 2048 characters, with no format check.
            /// </summary>
            [Required]
            [DataMember]
            [StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "00 FE DC E3 01 0F C9 48 FF", Required = true, Description = "Serial Number")]
            public string serial { get; set; }

            /// <summary>
            /// Optional URL, capped at 2048 characters.
            /// </summary>
            [DataMember]
            [StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "https://securedsite.com", Required = false, Description = "Url")]
            public string url { get; set; }

            /// <summary>
            /// Same "YES"/"NO" list as in the create request.
            /// </summary>
            [DataMember]
            [EnsureElementInList("YES", "NO", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "YES", Required = false, Description = "complete Url : YES or NO")]
            public string urlcomplete { get; set; }

            /// <summary>
            /// Optional login, capped at 255 characters.
            /// </summary>
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "user", Required = false, Description = "Login")]
            public string login { get; set; }

            /// <summary>
            /// Same rule as the create request: only a 255-character cap, with no base64 pattern.
            /// </summary>
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Example = "fm95fg==", Required = false, Description = "Password (base64 encoded)")]
            public string password { get; set; }
        }
    }
}

/*
 * Defines the request and response shapes for the authentication service's operations: X.509
 * pre-login, two-factor secret and code check, function and product rights, password change, token
 * refresh and generation, credential check and service logon. Each class whose name ends in Rep or
 * Response pairs an Erreur error field with its payload fields. Request classes carry
 * DataAnnotations rules for whatever validates them, and SwaggerWcf attributes that describe the
 * same fields in the generated API document. A RegularExpression rule accepts a value only when
 * the match spans the whole string, and it treats null or empty as valid, so Required is what
 * rejects missing values. The Base64 fields share a pattern that checks only the character set,
 * not padding position or whether the text decodes. EnsureElementSizeAttribute is the one custom
 * validation attribute defined here, and it checks every string in an array field such as
 * functions.
 */
namespace Sage.SCASServer
{
    public partial class Auth: IAuth
    {
        /// <summary>
        /// User X.509 Pre-Login
        /// </summary>
        public partial class RequestPreLoginX509
        {
            /// <summary>
            /// UserCertificate Base64 encoded for STRONG_AUTH.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required()]
            [System.ComponentModel.DataAnnotations.RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "CERTIFICATE_BASE64_PLACEHOLDER", Required = true, Description = "Certificate base64 encoded for STRONG_AUTH")]
            public string certificatebase64 { get; set; }
        }

        /// <summary>
        /// Reply to RequestPreLoginX509, whose certificate field has a Required rule and the Base64
        /// character pattern but no StringLength rule, unlike the other Base64 inputs here, which
        /// stop at 128, 2048 or 4096 characters.
        /// </summary>
        public class ResponsePreLoginX509
        {
            /// <summary>
            /// The same Erreur error field that each Rep and Response class here declares, so every
            /// operation reports its outcome in one shape.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Challenge text from the pre-login step; response fields carry no validation rules,
            /// so its format is whatever the code that fills it writes.
            /// </summary>
            public string challengerawbase64;
        }

        /// <summary>
        /// Secret Code for 2FA
        /// </summary>
        public class ResponseSecretCode
        {
            public Erreur error;
            /// <summary>
            /// secretcode and secretqrcode both travel to the client as plain strings; their
            /// formats are set by the code that fills this object, not by any rule here.
            /// </summary>
            public string secretcode;
            public string secretqrcode;
        }

        /// <summary>
        /// VERIFY CODE 2FA
        /// </summary>
        public class RequestVerifCode
        {
            /// <summary>
            /// Required rejects null, empty and whitespace-only codes, and StringLength(6) only
            /// caps the length, so "123456" and "12" both pass while "1234567" fails; no pattern
            /// restricts the code to digits.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required()]
            [System.ComponentModel.DataAnnotations.StringLength(6, ErrorMessage = @"The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "123456", Required = true)]
            public string twoauthcode { get; set; }
        }

        /// <summary>
        /// Result of the code check; valid is a string rather than a bool, so callers read its
        /// outcome as text.
        /// </summary>
        public class ResponseVerifCode
        {
            public Erreur error;
            public string valid;
        }

        /// <summary>
        /// Result of APIs : Login Backoffice, Login XRTCOM, Retrieve function order by user name, Retrieve function order by profile
        /// </summary>
        public class FuncRight
        {
            /// <summary>
            /// Function code as a string; the request rules hold requested codes to 3 or 4
            /// characters, such as "601".
            /// </summary>
            public string function { get; set; }
            /// <summary>
            /// Whether the function is granted; a plain bool, so an entry that is never set reads
            /// as false.
            /// </summary>
            public bool right { get; set; }
        }

        /// <summary>
        /// Response for the function-rights calls, holding one FuncRight per function;
        /// ProductRightsRep uses the same element type.
        /// </summary>
        public class ResponseFunctionRights
        {
            public Erreur error;
            public System.Collections.Generic.List<FuncRight> functions;
        }

        /// <summary>
        /// Check that each element of the list is not empty and has a size between minSize and maxSize.
        /// </summary>
        public class EnsureElementSizeAttribute : System.ComponentModel.DataAnnotations.ValidationAttribute
        {
            /// <summary>
            /// Inclusive bounds on each element's length, fixed when the attribute is applied; with
            /// EnsureElementSize(3, 4), "601" and "6011" fit while "60" and "60111" do not.
            /// </summary>
            private readonly int _minSize;
            private readonly int _maxSize;
            /// <summary>
            /// Attribute arguments must be compile-time constants, so the bounds arrive as literal
            /// ints at each use, as in EnsureElementSize(3, 4).
            /// </summary>
            public EnsureElementSizeAttribute(int minSize, int maxSize)
            {
                _minSize = minSize;
                _maxSize = maxSize;
            }

            /// <summary>
            /// Accepts anything that is not a string array, including null, so pairing it with
            /// Required is what rejects a missing list; an empty array also passes because the loop
            /// never runs.
            /// </summary>
            public override bool IsValid(object value)
            {
                // The as cast yields null instead of throwing for other types, such as a
                // List<string>, and those values then count as valid.
                string[] array = value as string[];
                if (array != null)
                {
                    // Stops at the first element out of range: for { "601", "60", "61111" } it
                    // returns false at index 1, because 2 < 3, without looking at the third
                    // element.
                    for (int i = 0; i < array.Length; i++)
                    {
                        // The zero-length test keeps empty strings invalid even if the attribute
                        // is declared with minSize 0; with minSize 3 the lower bound already
                        // covers it.
                        if ((array[i].Length == 0) || (array[i].Length < _minSize) || (array[i].Length > _maxSize))
                        {
                            return false;
                        }
                    }
                }
                // Reached for null, for values that are not string arrays, for empty arrays, and
                // for arrays whose every element fits the bounds.
                return true;
            }
            /// <summary>
            /// Supplies the arguments for the ErrorMessage format: {0} is the member name, {1} the
            /// minimum and {2} the maximum.
            /// </summary>
            public override string FormatErrorMessage(string name)
            {
                // ErrorMessageString resolves the ErrorMessage text set on the attribute; for
                // functions with bounds 3 and 4 the result is "The elements of 'functions' must be
                // not empty and between 3 and 4 characters long.", and the current culture affects
                // only how the numbers print.
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, ErrorMessageString, name, _minSize, _maxSize);
            }
        }

        /// <summary>
        /// Result of APIS : Retriev Product Rights of a user
        /// </summary>
        public class ProductRightsRep
        {
            public Erreur error;
            /// <summary>
            /// Same FuncRight element type as ResponseFunctionRights, so product rights and
            /// function rights reach clients as the same list shape.
            /// </summary>
            public System.Collections.Generic.List<Auth.FuncRight> functions;
        }

        /// <summary>
        /// Inputs of APIS : Retriev Product Rights of a user
        /// </summary>
        public class ProductRightsReq
        {
            /// <summary>
            /// The accepted identifiers are written into the attribute itself, and
            /// ProductRightsByUserReq repeats the same list, so adding a product identifier means
            /// editing both.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [EnsureElementInList(new[] { "400", "440", "600", "1000", "3000", "6000" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "600", Required = true, Description = "Product Identifier for UMAPI.")]
            public string productrightsid { get; set; }
        }

        /// <summary>
        /// Inputs of APIS : Retriev Product Rights of a user
        /// </summary>
        public class ProductRightsByUserReq
        {
            /// <summary>
            /// No Required rule, so a request may leave the user out; when a user is present,
            /// StringLength caps it at 128 characters.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "FCS USER", Required = false)]
            public string user { get; set; }
            /// <summary>
            /// Same accepted list as ProductRightsReq.productrightsid; the two lists must be kept
            /// in step.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [EnsureElementInList(new[] { "400", "440", "600", "1000", "3000", "6000" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "600", Required = true, Description = "Product Identifier for UMAPI.")]
            public string productrightsid { get; set; }
        }

        /// <summary>
        /// Inputs of API: Retrieve Functions Right of a user.
        /// </summary>
        public class RequestFunctionRights
        {
            /// <summary>
            /// List of functions.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required()]
            [EnsureElementSize(3, 4, ErrorMessage = "The elements of '{0}' must be not empty and between {1} and {2} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = new string[] { "601", "611" }, Required = true, Description = "List of functions codes")]
            public string[] functions { get; set; }
        }


        /// <summary>
        /// Inputs of API: Retrieve Functions Right of a user.
        /// </summary>
        public class RequestFunctionRightsByUser
        {
            /// <summary>
            /// User name.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "FCS USER", Required = false)]
            public string user { get; set; }

            /// <summary>
            /// List of functions.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required()]
            [EnsureElementSize(3, 4, ErrorMessage = "The elements of '{0}' must be not empty and between {1} and {2} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = new string[] { "601", "611" }, Required = true, Description = "List of functions codes")]
            public string[] functions { get; set; }
        }

        /// <summary>
        /// Inputs of API: Retrieve Functions Right of Profiles.
        /// </summary>
        public class RequestFunctionRightsByProfile
        {
            /// <summary>
            /// User profile.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "FCS PROFILE", Required = false)]
            public string profile { get; set; }
            /// <summary>
            /// List of functions.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required()]
            [EnsureElementSize(3, 4, ErrorMessage = "The elements of '{0}' must be not empty and between {1} and {2} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = new string[] { "601", "611" }, Required = true, Description = "List of functions codes")]
            public string[] functions { get; set; }
        }

        /// <summary>
        /// Cookie use for Federation and Single Sign On
        /// </summary>
        public class Cookie
        {
            /// <summary>
            /// Every name/value pair in the dictionary shares the Domain, Path, expiry and flag
            /// fields below; a Dictionary holds each name once, so a second value for the same name
            /// replaces the first through the indexer or throws through Add.
            /// </summary>
            public System.Collections.Generic.Dictionary<string, string> NameValue;
            /// <summary>
            /// Expires and MaxAge are held as text, so their format is whatever the code that fills
            /// them writes.
            /// </summary>
            public string Domain, Path, Expires, MaxAge;
            /// <summary>
            /// Plain bools that default to false, so a Cookie built without setting them carries
            /// neither flag.
            /// </summary>
            public bool Secure, HttpOnly;
        }

        /// <summary>
        /// SAML information to send back to END USER.
        /// </summary>
        public class SamlInfos
        {
            /// <summary>
            /// Plain string properties with no validation rules; they are filled on the server side
            /// and returned as they are.
            /// </summary>
            public string workgroup { get; set; }
            public string product { get; set; }
            public string url { get; set; }
            public string xrtloginweborigin { get; set; }
        }

        /// <summary>
        /// Public key as text plus a size: modulus and exponent are the two numbers that make up an
        /// RSA public key, and their text encoding is set by the code that fills this object.
        /// </summary>
        public class RsaPublicKey
        {
            public int keysize;
            public string modulus;
            public string exponent;
        }

        /// <summary>
        /// Outcome plus the key; rsapublickey is a reference field, so it stays null unless the
        /// filling code assigns it.
        /// </summary>
        public class PublicKeyRep
        {
            public Erreur error;
            public RsaPublicKey rsapublickey;
        }


        /// <summary>
        /// Resultat of API : Change User Password Expired or By Rule
        /// </summary>
        public class ResponseChgPwdExpOrByRule
        {
            /// <summary>
            /// Outcome of the password change; the other four fields are strings, twofactorauth
            /// included, so any yes/no meaning is carried as text.
            /// </summary>
            public Erreur error;
            public string username;
            public string authorization;
            public string description;
            public string twofactorauth;
        }

        /// <summary>
        /// Inputs of API : Change User Password Expired or By Rule
        /// </summary>
        public class RequestChgPwdExpOrByRule
        {
            /// <summary>
            /// Tenant Name.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required()]
            [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "FCS WORKGROUP", Required = true)]
            public string workgroup { get; set; }
            /// <summary>
            /// User name.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required()]
            [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "FCSUSER", Required = false)]
            public string user { get; set; }
            /// <summary>
            /// Old Password Base64 encoded.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required()]
            [System.ComponentModel.DataAnnotations.StringLength(128, MinimumLength = 1, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.")]
            [System.ComponentModel.DataAnnotations.RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "WFJU", Required = false, Description = "Old password Base64 encoded")]
            public string old_password { get; set; }
            /// <summary>
            /// New Password Base64 encoded.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required()]
            [System.ComponentModel.DataAnnotations.StringLength(128, MinimumLength = 1, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.")]
            [System.ComponentModel.DataAnnotations.RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "WFJU", Required = false, Description = "New password Base64 encoded")]
            public string new_password { get; set; }
            /// <summary>
            /// URL
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [EnsureElementIsUrl(ErrorMessage = "Value {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "http://localhost", Required = false, Description = "url value.")]
            public string usexrtfederation { get; set; }
        }

        /// <summary>
        /// Resultat of API : Refresh Token
        /// </summary>
        public class RefreshTokenRep
        {
            /// <summary>
            /// The request below accepts a signedtoken of 1 to 4096 Base64 characters and a
            /// hashalgo of exactly "SHA1" or "SHA256"; the match must cover the whole value and is
            /// case-sensitive, so "sha256" and "SHA256 " fail. Its serialnumber pattern admits any
            /// ASCII letters and digits from 1 to 128 characters, so lowercase hex passes as well
            /// as uppercase.
            /// </summary>
            public Erreur error;
            public string cryptednewtoken;
        }
        /// <summary>
        /// Inputs of API : Refresh Token
        /// </summary>
        public class RefreshTokenReq
        {

            /// <summary>
            /// Token signe et chiffré : (PreloginInfos & Verification Code).
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required()]
            [System.ComponentModel.DataAnnotations.StringLength(4096, MinimumLength = 1, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.")]
            [System.ComponentModel.DataAnnotations.RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "LcrK2unBQxf77N9Y9I+1MEEBCf3QCh8jI0vZOJEyGJm89GogVBKfeMmoyAWvxDI+w/1hcCv0lvevZanZ1asy48ZcaV1c1/4HmV8iUOJmdtqRnwFa79khiOsebDzO/ymNQJQHdlF4b+4pTp4nTAc9MFoZJBrQLA2+MBrJUglc/2TI/O9CKPDRznG1WtFeRA5FhIIrL6HDWGTqlwTpjpG3won3wzrcIzSOuftyQPyzlq9ZcJKnaj9PtUu6LaMdDediacZMmzFOd9IfEA/azh6EeEHSeLH6JH/pkCFWlLoEuJx3z4u/SbnaO6N5RuhEAYYgU1oVSwzYpqiV5Hihix7MHg==", Required = false, Description = "Signed Token base64 encoded.")]
            public string signedtoken { get; set; }
            /// <summary>
            /// Hash algorithm used to sign the CN.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required()]
            [System.ComponentModel.DataAnnotations.RegularExpression("SHA1|SHA256", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Pattern = "SHA1|SHA256", Example = "SHA256", Required = true, Description = "Hash algorithm")]
            public string hashalgo { get; set; }

            /// <summary>
            /// Sérial number of the certificate (BASE16) not base64.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required()]
            [System.ComponentModel.DataAnnotations.StringLength(128, MinimumLength = 1, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.")]
            [System.ComponentModel.DataAnnotations.RegularExpression("[A-Za-z0-9]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "141DC84BB162F89C4269DD5CA6E4FC16", Required = false, Description = "Certificate serial number.")]
            public string serialnumber { get; set; }
        }

        /// <summary>
        /// Resultat of API : Reafresh Token by WEB authentication.
        /// </summary>
        public class RefreshTokenWebRep
        {
            /// <summary>
            /// Web variant of the refresh result; the token field is named newtoken here, not
            /// cryptednewtoken as in RefreshTokenRep.
            /// </summary>
            public Erreur error;
            public string newtoken;
        }

        /// <summary>
        /// Neither user nor password has a Required rule, and the password pattern treats null or
        /// empty as valid, so both may be left out and still pass validation; a password that is
        /// present must be at most 2048 Base64 characters.
        /// </summary>
        public class CheckUserReq
        {
            /// <summary>
            /// USER name.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "USER1", Required = false, Description = "Name, 50 characters max")]
            public string user { get; set; }
            /// <summary>
            /// Password for STANDARD_AUTH, Base64 encoded.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [System.ComponentModel.DataAnnotations.RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "WFJU", Required = false, Description = "Password for STANDARD_AUTH, Base64 encoded")]
            public string password { get; set; }

            /// <summary>
            /// A bool with no validation rule; when the field is never set it keeps false, the
            /// default for bool.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "true", Required = false, Description = "Let you control the password.")]
            public bool ctrlpwd { get; set; }

            /// <summary>
            /// Supported values : B64, RSA
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [EnsureElementInList(new[] { "B64", "RSA" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "B64", Required = true, Description = "Supported values : B64, RSA")]
            public string pwdcryptype { get; set; } = "B64";
        }

        /// <summary>
        /// Resultat of API : Check Credentials of a user.
        /// </summary>
        public class CheckUserRep
        {
            /// <summary>
            /// The only member, so this response carries the outcome and nothing else.
            /// </summary>
            public Erreur error;
        }

        /// <summary>
        /// Resultat of API : Logon Service
        /// </summary>
        public class LoginSrvcRep
        {
            /// <summary>
            /// Result of the service logon; cryptednewtoken carries the issued token as text.
            /// </summary>
            public Erreur error;
            public string cryptednewtoken;
        }
        /// <summary>
        /// Inputs of API : Logon Service
        /// </summary>
        public class LoginSrvcReq
        {
            /// <summary>
            /// Service name.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required()]
            [System.ComponentModel.DataAnnotations.RegularExpression("XRTCOMADM|XRTSIGNADM|XRTSIGNCLI|XRTCOM|XRTSIGN|SRA|RAPI|P5CWEB|P5COM|P5CAUT|XSMONITOR|SXA|BCPCOMM|COMSIGNAPI|SXT|BFL", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Pattern = "XRTCOMADM|XRTSIGNADM|XRTSIGNCLI|XRTCOM|XRTSIGN|SRA|RAPI|P5CWEB|P5COM|P5CAUT|XSMONITOR|SXA|BCPCOMM|COMSIGNAPI|SXT|BFL", Example = "XRTCOM", Required = true, Description = "Service name")]
            public string servicename { get; set; }

            /// <summary>
            /// Required with a 50-character cap and no pattern. servicename above must equal one
            /// listed name exactly, and its pattern puts XRTCOMADM before XRTCOM and XRTSIGNADM and
            /// XRTSIGNCLI before XRTSIGN. The order matters because the regex returns the first
            /// alternative that matches at the start, and the attribute then requires that match to
            /// cover the whole value: with XRTSIGN first, "XRTSIGNADM" would match only seven
            /// characters and be rejected.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required()]
            [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "", Required = false, Description = "Tenant.")]
            public string workgroup { get; set; }
            /// <summary>
            /// Signed servicename Base64 encoded.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required()]
            [System.ComponentModel.DataAnnotations.StringLength(4096, MinimumLength = 1, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.")]
            [System.ComponentModel.DataAnnotations.RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "", Required = false, Description = "Signed service name base64 encoded.")]
            public string signedservicename { get; set; }
            /// <summary>
            /// Hash algorithm used to sign the CN.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required()]
            [System.ComponentModel.DataAnnotations.RegularExpression("SHA1|SHA256", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Pattern = "SHA1|SHA256", Example = "SHA256", Required = true, Description = "Hash algorithm")]
            public string hashalgo { get; set; }

            /// <summary>
            /// Sérial number of the certificate.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required()]
            [System.ComponentModel.DataAnnotations.StringLength(128, MinimumLength = 1, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.")]
            [System.ComponentModel.DataAnnotations.RegularExpression("[A-Za-z0-9]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "141DC84BB162F89C4269DD5CA6E4FC16", Required = false, Description = "Certificate serial number.")]
            public string serialnumber { get; set; }
        }

        /// <summary>
        /// Resultat of API : Logon Service External
        /// </summary>
        public class LoginSrvcExtRep
        {
            /// <summary>
            /// Same outcome-plus-token shape as LoginSrvcRep, for the external logon.
            /// </summary>
            public Erreur error;
            public string cryptednewtoken;
        }
        /// <summary>
        /// Inputs of API : Logon Service
        /// </summary>
        public class LoginSrvcExtReq
        {
            /// <summary>
            /// Service name.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required()]
            [System.ComponentModel.DataAnnotations.RegularExpression("XRTCOMADM|XRTSIGNADM|XRTSIGNCLI|XRTCOM|XRTSIGN|SRA|RAPI|P5CWEB|P5COM|P5CAUT|XSMONITOR|SXA|BCPCOMM|COMSIGNAPI|SXT|BFL", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Pattern = "XRTCOMADM|XRTSIGNADM|XRTSIGNCLI|XRTCOM|XRTSIGN|SRA|RAPI|P5CWEB|P5COM|P5CAUT|XSMONITOR|SXA|BCPCOMM|COMSIGNAPI|SXT|BFL", Example = "XRTCOM", Required = true, Description = "Service name")]
            public string servicename { get; set; }

            /// <summary>
            /// The service-name list above repeats the one in LoginSrvcReq, so a new service must
            /// be added to both RegularExpression patterns and both SwaggerWcf Pattern values;
            /// workgroup itself is required and capped at 50 characters.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required()]
            [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "", Required = false, Description = "Tenant.")]
            public string workgroup { get; set; }
            /// <summary>
            /// Signed servicename Base64 encoded.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required()]
            [System.ComponentModel.DataAnnotations.StringLength(4096, MinimumLength = 1, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.")]
            [System.ComponentModel.DataAnnotations.RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "", Required = false, Description = "Signed service name base64 encoded.")]
            public string signedservicename { get; set; }
            /// <summary>
            /// Hash algorithm used to sign the CN.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required()]
            [System.ComponentModel.DataAnnotations.RegularExpression("SHA1|SHA256", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Pattern = "SHA1|SHA256", Example = "SHA256", Required = true, Description = "Hash algorithm")]
            public string hashalgo { get; set; }

            /// <summary>
            /// Sérial number of the certificate.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required()]
            [System.ComponentModel.DataAnnotations.StringLength(128, MinimumLength = 1, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.")]
            [System.ComponentModel.DataAnnotations.RegularExpression("[A-Za-z0-9]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "141DC84BB162F89C4269DD5CA6E4FC16", Required = false, Description = "Certificate serial number.")]
            public string serialnumber { get; set; }
        }

        /// <summary>
        /// Resultat of API : Generate Token
        /// </summary>
        public class GenerateTokenRep
        {
            /// <summary>
            /// Result of token generation, in the same outcome-plus-token shape as the logon and
            /// refresh responses. Its request requires username, with up to 128 characters of any
            /// kind, and signedusername, with 1 to 4096 Base64 characters.
            /// </summary>
            public Erreur error;
            public string cryptednewtoken;
        }
        /// <summary>
        /// Inputs of API : Generate Token
        /// </summary>
        public partial class GenerateTokenReq
        {
            /// <summary>
            /// UserName.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required()]
            [System.ComponentModel.DataAnnotations.StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "", Required = false, Description = "User name.")]
            public string username { get; set; }

            /// <summary>
            /// Signed username Base64 encoded.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required()]
            [System.ComponentModel.DataAnnotations.StringLength(4096, MinimumLength = 1, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.")]
            [System.ComponentModel.DataAnnotations.RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "", Required = false, Description = "Signed user name base64 encoded.")]
            public string signedusername { get; set; }
        }
    }
}

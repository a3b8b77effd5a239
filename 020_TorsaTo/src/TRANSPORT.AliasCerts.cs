/*
 * Declares the request and reply shapes for EBICS alias operations (certificate change, cancel and
 * print, bank-key check and retrieval, information requests) and for calendar creation and update,
 * all nested in the partial TRANSPORT class. Each Req class holds string or list properties whose
 * DataAnnotations attributes (Required, StringLength, RegularExpression), together with
 * EnsureElementInList and its array of allowed values, state the input rules. These rules only
 * take effect when a validator is run over the object. SwaggerWcfProperty adds the example,
 * required flag and description shown in the generated API documentation. Each Rep class is a
 * plain holder of public fields, and all eight start with a TRANSPORT.Erreur named error, followed
 * by results such as orderid. Yes/no flags are strings limited to "0" and "1" rather than
 * booleans.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Sage.SCDTSCommonLib;
using SwaggerWcf.Attributes;

namespace TorsaTo
{
    public partial class TRANSPORT : ITRANSPORT
    {
        #region Nested classes: TrsprtAdmRefContractEbicsAliasCertChangeReq, TrsprtAdmRefContractEbicsAliasCertChangeRep
        public partial class TrsprtAdmRefContractEbicsAliasCertChangeReq
        {
            /// <summary>
            /// Required rejects null, empty and whitespace-only strings, and StringLength then caps
            /// the value at 35 characters. A 36-character user id therefore fails with the message
            /// "The attribute 'userid' must be at max 35 characters long.", because {0} takes the
            /// member name and {1} takes the limit.
            /// </summary>
            [Required]
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "USERID", Required = true, Description = "User-Id")]
            public string userid { get; set; }

            /// <summary>
            /// The flag is text, so only the exact strings "0" or "1" listed in the array are
            /// accepted. Values such as "true" or "2" are refused with "Value for testmode is
            /// incorrect."
            /// </summary>
            [Required]
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")] 
            [SwaggerWcfProperty(Example = "0", Required = true, Description = "Test mode : 0 for FALSE, 1 for TRUE")]
            public string testmode { get; set; }

            /// <summary>
            /// None of the six old and new certificate names carries Required, so any of them may
            /// be left out. StringLength lets null through and only limits a supplied common name
            /// to 127 characters.
            /// </summary>
            [DataMember]
            [StringLength(127, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "OLDCERTSIGN", Required = false, Description = "Old Signature certificate (CN)")]
            public string oldcertsign { get; set; }

            [DataMember]
            [StringLength(127, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "OLDCERTAUTH", Required = false, Description = "Old Authentication certificate (CN)")]
            public string oldcertauth { get; set; }

            [DataMember]
            [StringLength(127, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "OLDCERTCHIF", Required = false, Description = "Old Encryption certificate (CN)")]
            public string oldcertchif { get; set; }

            /// <summary>
            /// The new certificate names mirror the three old ones (signature, authentication,
            /// encryption) under the same optional 127-character rule. Each new value is therefore
            /// checked on its own, with nothing here requiring it to be paired with its old
            /// counterpart.
            /// </summary>
            [DataMember]
            [StringLength(127, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "NEWCERTSIGN", Required = false, Description = "New Signature certificate (CN)")]
            public string newcertsign { get; set; }

            [DataMember]
            [StringLength(127, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "OLDCERTAUTH", Required = false, Description = "New Authentication certificate (CN)")]
            public string newcertauth { get; set; }

            [DataMember]
            [StringLength(127, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "OLDCERTCHIF", Required = false, Description = "New Encryption certificate (CN)")]
            public string newcertchif { get; set; }

            /// <summary>
            /// ini and hia are independent required flags under the same "0"/"1" rule as testmode.
            /// Both must be sent, even when only one of them is "1".
            /// </summary>
            [Required]
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = true, Description = "INI : 0 for FALSE, 1 for TRUE")]
            public string ini { get; set; }

            /// <summary>
            /// Because hia has no link to the certificate fields above, a request may set it to "1"
            /// without supplying any new authentication or encryption name. These attributes do not
            /// reject that combination.
            /// </summary>
            [Required]
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = true, Description = "HIA : 0 for FALSE, 1 for TRUE")]
            public string hia { get; set; }

        }

        /// <summary>
        /// Reply to a certificate change, carrying the outcome in error plus an order id. It has
        /// plain public fields without validation attributes, because the service fills it and
        /// clients do not send it.
        /// </summary>
        public class TrsprtAdmRefContractEbicsAliasCertChangeRep
        {
            public TRANSPORT.Erreur error;
            public string orderid;
        }
        #endregion

        #region Nested classes: TrsprtAdmRefContractEbicsAliasCertCancelReq, TrsprtAdmRefContractEbicsAliasCertCancelRep
        /// <summary>
        /// Unlike the change request, this request names the full connection context: partner,
        /// service and client aliases, alias, URL path, host, protocol version, partner and user
        /// ids. All three certificate names are mandatory here.
        /// </summary>
        public class TrsprtAdmRefContractEbicsAliasCertCancelReq
        {
            /// <summary>
            /// RegularExpressionAttribute needs the whole value to match, not just part of it.
            /// "BNP" passes, while "bnp" (lower case), "BNP-1" (dash) or a 9-character value fail.
            /// An empty string gets past the pattern, but Required has already refused it.
            /// </summary>
            [Required]
            [DataMember]
            [RegularExpression(@"[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Partner alias")]
            public string partner { get; set; }

            [Required]
            [DataMember]
            [RegularExpression(@"[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "V160", Required = true, Description = "Service alias")]
            public string service { get; set; }

            /// <summary>
            /// This pattern is written without the verbatim @ prefix, yet it holds no backslashes,
            /// so it is the same pattern as for partner and service: 1 to 8 upper-case letters or
            /// digits.
            /// </summary>
            [Required]
            [DataMember]
            [RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "SAGE", Required = true, Description = "Client alias")]
            public string client { get; set; }

            /// <summary>
            /// The alias is required and only length-checked, so up to 36 characters of any kind,
            /// including lower case and punctuation, are allowed, unlike the pattern-restricted
            /// partner, service and client.
            /// </summary>
            [Required]
            [DataMember]
            [StringLength(36, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "EBICS", Required = true, Description = "Alias")]
            public string alias { get; set; }

            /// <summary>
            /// The URL path is optional and only limited to 100 characters. No pattern forces a
            /// leading slash, even though the example has one.
            /// </summary>
            [DataMember]
            [StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "/TEST", Required = false, Description = "URL Path")]
            public string url { get; set; }

            /// <summary>
            /// The host id is required, with a maximum of 35 characters, the same limit used for
            /// partnerid and userid in every request in this file.
            /// </summary>
            [Required]
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "HOSTID", Required = true, Description = "Host-ID")]
            public string hostid { get; set; }

            /// <summary>
            /// Only the three protocol codes in the array are accepted. Per the description, H003,
            /// H004 and H005 stand for versions 2.4, 2.5 and 3.0, so a caller must send the code
            /// ("H004"), not the version number ("2.5").
            /// </summary>
            [Required]
            [DataMember]
            [EnsureElementInList(new[] { "H003", "H004", "H005" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "H005", Required = true, Description = "Protocol version : H003 for V2.4, H004 for 2.5, H005 for 3.0")]
            public string version { get; set; }

            [Required]
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "PARTNERID", Required = true, Description = "Partner-Id")]
            public string partnerid { get; set; }

            [Required]
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "USERID", Required = true, Description = "User-Id")]
            public string userid { get; set; }

            [Required]
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = true, Description = "Test mode : 0 for FALSE, 1 for TRUE")]
            public string testmode { get; set; }

            /// <summary>
            /// certsign, certauth and certchif are all Required here, each up to 127 characters, so
            /// a cancel must name all three certificates even though a change may name none.
            /// </summary>
            [Required]
            [DataMember]
            [StringLength(127, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CERTSIGN", Required = true, Description = "Signature certificate (CN)")]
            public string certsign { get; set; }

            [Required]
            [DataMember]
            [StringLength(127, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CERTAUTH", Required = true, Description = "Authentication certificate (CN)")]
            public string certauth { get; set; }

            [Required]
            [DataMember]
            [StringLength(127, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CERTCHIF", Required = true, Description = "Encryption certificate (CN)")]
            public string certchif { get; set; }
        }

        /// <summary>
        /// Cancel reply; compared with the change reply it adds a status string beside error and
        /// orderid.
        /// </summary>
        public class TrsprtAdmRefContractEbicsAliasCertCancelRep
        {
            public TRANSPORT.Erreur error;
            public string status;
            public string orderid;
        }
        #endregion

        #region Nested classes :TrsprtAdmRefContractEbicsAliasPrintCertReq, TrsprtAdmRefContractEbicsAliasPrintCertRep
        /// <summary>
        /// Request for printing the certificate letters of one subscriber, identified by host,
        /// partner and user ids. It carries the letter standard, an optional user name and
        /// certificate names, and a required initialization timestamp.
        /// </summary>
        public class TrsprtAdmRefContractEbicsAliasPrintCertReq
        {
            [Required]
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "HOSTID", Required = true, Description = "Host-Id")]
            public string hostid { get; set; }

            [Required]
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "PARTNERID", Required = true, Description = "Partner-Id")]
            public string partnerid { get; set; }

            [Required]
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "USERID", Required = true, Description = "User-Id")]
            public string userid { get; set; }

            /// <summary>
            /// "0" selects CFONB and "1" selects ZKA. Any other string, including the names
            /// themselves, is refused by the allowed-value list.
            /// </summary>
            [Required]
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = true, Description = "Standard : 0 for CFONB, 1 for ZKA")]
            public string standard { get; set; }

            /// <summary>
            /// The ZKA-only note lives only in the documentation text. No attribute ties username
            /// to standard, so a value sent with standard "0" still passes validation as long as it
            /// fits in 63 characters.
            /// </summary>
            [DataMember]
            [StringLength(63, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "USERNAME", Required = false, Description = "User Name (ZKA only)")]
            public string username { get; set; }

            /// <summary>
            /// Here all three certificate names are optional, unlike the cancel request, and each
            /// is checked only for its 127-character limit when present.
            /// </summary>
            [DataMember]
            [StringLength(127, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CERTSIGN", Required = false, Description = "Signature certificate (CN)")]
            public string certsign { get; set; }

            [DataMember]
            [StringLength(127, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CERTAUTH", Required = false, Description = "Authentication certificate (CN)")]
            public string certauth { get; set; }

            [DataMember]
            [StringLength(127, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CERTCHIF", Required = false, Description = "Encryption certificate (CN)")]
            public string certchif { get; set; }

            /// <summary>
            /// The property is a string, and DataTypeAttribute only labels it as a date-time
            /// without checking the text. The MM/dd/yyyy HH:mm:ss layout from the description is
            /// therefore not enforced here. Required only ensures it is not empty.
            /// </summary>
            [Required]
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "12/07/2023 17:04:30", Required = true, Description = "Initialization date time (MM/dd/yyyy HH:mm:ss")]
            public string initdatetime { get; set; }
        }

        /// <summary>
        /// Print reply: error plus b64zipfile. The result is held as a single string, so any binary
        /// archive has to travel as encoded text.
        /// </summary>
        public class TrsprtAdmRefContractEbicsAliasPrintCertRep
        {
            public TRANSPORT.Erreur error;
            public string b64zipfile;
        }
        #endregion

        #region Nested classes :TrsprtAdmRefContractEbicsAliasCheckBankKeysReq, TrsprtAdmRefContractEbicsAliasCheckBankKeysRep
        /// <summary>
        /// Bank-key check request: a host id and two digest strings to compare for that host.
        /// </summary>
        public class TrsprtAdmRefContractEbicsAliasCheckBankKeysReq
        {
            [Required]
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "HOSTID", Required = true, Description = "Host-Id")]
            public string hostid { get; set; }

            /// <summary>
            /// The 64-character cap equals a 32-byte value written as two hex digits per byte. The
            /// 40-character example fits within it. Only length is checked, so neither hex content
            /// nor case is enforced here. x002digest follows the same rule.
            /// </summary>
            [Required]
            [DataMember]
            [StringLength(64, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0", Required = true, Description = "E002-Digest")]
            public string e002digest { get; set; }

            [Required]
            [DataMember]
            [StringLength(64, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0", Required = true, Description = "X002-Digest")]
            public string x002digest { get; set; }
        }

        /// <summary>
        /// The verification outcome is returned as a string rather than a bool, next to the usual
        /// error field.
        /// </summary>
        public class TrsprtAdmRefContractEbicsAliasCheckBankKeysRep
        {
            public TRANSPORT.Erreur error;
            public string verified;
        }
        #endregion

        #region Nested classes :TrsprtAdmRefContractEbicsAliasGetBankKeysReq, TrsprtAdmRefContractEbicsAliasGetBankKeysRep
        /// <summary>
        /// Bank-key retrieval request. It shares the connection fields of the cancel request, but
        /// needs only the authentication and encryption certificate names, with no signature
        /// certificate.
        /// </summary>
        public class TrsprtAdmRefContractEbicsAliasGetBankKeysReq
        {
            [Required]
            [DataMember]
            [RegularExpression(@"[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Partner alias")]
            public string partner { get; set; }

            [Required]
            [DataMember]
            [RegularExpression(@"[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "V160", Required = true, Description = "Service alias")]
            public string service { get; set; }

            [Required]
            [DataMember]
            [RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "SAGE", Required = true, Description = "Client alias")]
            public string client { get; set; }

            [DataMember]
            [StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "/TEST", Required = false, Description = "URL Path")]
            public string url { get; set; }

            [Required]
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "HOSTID", Required = true, Description = "Host-Id")]
            public string hostid { get; set; }

            [Required]
            [DataMember]
            [EnsureElementInList(new[] { "H003", "H004", "H005" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "H005", Required = true, Description = "Protocol version : H003 for V2.4, H004 for 2.5, H005 for 3.0")]
            public string version { get; set; }

            [Required]
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "PARTNERID", Required = true, Description = "Partner-Id")]
            public string partnerid { get; set; }

            [Required]
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "USERID", Required = true, Description = "User-Id")]
            public string userid { get; set; }

            /// <summary>
            /// certauth and certchif are both required here, and there is no certsign property at
            /// all in this request.
            /// </summary>
            [Required]
            [DataMember]
            [StringLength(127, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CERTAUTH", Required = true, Description = "Authentication certificate (CN)")]
            public string certauth { get; set; }

            [Required]
            [DataMember]
            [StringLength(127, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CERTCHIF", Required = true, Description = "Encryption certificate (CN)")]
            public string certchif { get; set; }

            /// <summary>
            /// In this request the alias is optional (no Required), while the cancel request
            /// requires it. Both share the 36-character limit.
            /// </summary>
            [DataMember]
            [StringLength(36, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "EBICS", Required = false, Description = "Alias")]
            public string alias { get; set; }

        }

        /// <summary>
        /// Retrieval reply: error plus the order id assigned to the request.
        /// </summary>
        public class TrsprtAdmRefContractEbicsAliasGetBankKeysRep
        {
            public TRANSPORT.Erreur error;
            public string orderid;
        }

        #endregion

        #region TrsprtAdmRefContractEbicsAliasInfoRequestReq, TrsprtAdmRefContractEbicsAliasInfoRequestRep
        /// <summary>
        /// Information request. It takes the same connection and certificate fields as bank-key
        /// retrieval, except alias, plus an order type, an output format and an optional order id.
        /// </summary>
        public class TrsprtAdmRefContractEbicsAliasInfoRequestReq
        {
            [Required]
            [DataMember]
            [RegularExpression(@"[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Partner alias")]
            public string partner { get; set; }

            [Required]
            [DataMember]
            [RegularExpression(@"[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "V160", Required = true, Description = "Service alias")]
            public string service { get; set; }

            [Required]
            [DataMember]
            [RegularExpression(@"[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "SAGE", Required = true, Description = "Client alias")]
            public string client { get; set; }

            [DataMember]
            [StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "/TEST", Required = false, Description = "URL Path")]
            public string url { get; set; }

            [Required]
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "HOSTID", Required = true, Description = "Host-Id")]
            public string hostid { get; set; }

            [Required]
            [DataMember]
            [EnsureElementInList(new[] { "H003", "H004", "H005" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "H005", Required = true, Description = "Protocol version : H003 for V2.4, H004 for 2.5, H005 for 3.0")]
            public string version { get; set; }

            [Required]
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "PARTNERID", Required = true, Description = "Partner-Id")]
            public string partnerid { get; set; }

            [Required]
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "USERID", Required = true, Description = "User-Id")]
            public string userid { get; set; }

            [Required]
            [DataMember]
            [StringLength(127, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CERTAUTH", Required = true, Description = "Authentication certificate (CN)")]
            public string certauth { get; set; }

            [Required]
            [DataMember]
            [StringLength(127, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CERTCHIF", Required = true, Description = "Encryption certificate (CN)")]
            public string certchif { get; set; }

            /// <summary>
            /// The accepted order types are exactly HAA, HKD, HPD and HTD, so any other code fails
            /// before reaching the service.
            /// </summary>
            [Required]
            [DataMember]
            [EnsureElementInList(new[] { "HAA", "HKD", "HPD", "HTD" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "HAA", Required = true, Description = "Information request type : HAA, HKD, HPD or HTD")]
            public string type { get; set; }

            /// <summary>
            /// Only "EDIT" or "XML" are allowed, and the value is required even though the order
            /// type alone already names what is requested.
            /// </summary>
            [Required]
            [DataMember]
            [EnsureElementInList(new[] { "EDIT", "XML" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "EDIT", Required = true, Description = "Information request format : EDIT or XML")]
            public string format { get; set; }

            /// <summary>
            /// An instance built with new starts with "A000", which is four characters and so
            /// exactly fills the StringLength limit of 4. A supplied longer id such as "A0001"
            /// fails validation.
            /// </summary>
            [DataMember]
            [StringLength(4, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "A000", Required = false, Description = "Order ID")]
            public string orderid { get; set; } = "A000";

        }

        /// <summary>
        /// Information reply, returning both an encoded file string and the order id used, next to
        /// error.
        /// </summary>
        public class TrsprtAdmRefContractEbicsAliasInfoRequestRep
        {
            public TRANSPORT.Erreur error;
            public string b64zipfile;
            public string orderid;
        }
        #endregion

        #region Nested classes :TrsprtAdmRefContractCalendarCreateReq, TrsprtAdmRefContractCalendarCreateRep
        /// <summary>
        /// Calendar creation request: a year given as text and the list of days off for that year.
        /// </summary>
        public class TrsprtAdmRefContractCalendarCreateReq
        {
            /// <summary>
            /// The full-match pattern requires exactly four digits, so "2024" passes while "24" or
            /// "20245" fail. Nothing here checks the range of the year.
            /// </summary>
            [Required]
            [DataMember]
            [RegularExpression(@"[0-9]{4,4}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "2024", Required = true, Description = "Calendar year")]
            public string name { get; set; }

            /// <summary>
            /// Required on a list only rejects null, so an empty list passes. The documentation
            /// marks the property as not required even so. Entries are free strings, and this class
            /// does not check the YYYY-MM-DD form or that each day falls in the named year.
            /// </summary>
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = new [] { "2024-11-19", "2024-11-18" }, Required = false, Description = "Calendar days off (YYYY-MM-DD)")]
            public List<string> daysoff { get; set; }

        }

        /// <summary>
        /// Creation reply carrying only the error field, with no id or echo of the calendar.
        /// </summary>
        public class TrsprtAdmRefContractCalendarCreateRep
        {
            public TRANSPORT.Erreur error;
        }
        #endregion 

        #region Nested classes :TrsprtAdmRefContractCalendarUpdateReq, TrsprtAdmRefContractCalendarUpdateRep
        /// <summary>
        /// Update request with the same two members and rules as the creation request: a four-digit
        /// year and a list of days off.
        /// </summary>
        public class TrsprtAdmRefContractCalendarUpdateReq
        {
            [Required]
            [DataMember]
            [RegularExpression(@"[0-9]{4,4}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "2024", Required = true, Description = "Calendar year")]
            public string name { get; set; }

            /// <summary>
            /// As in creation, a null list is refused but an empty one is accepted, and the day
            /// strings are not format-checked by these attributes.
            /// </summary>
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = new[] { "2024-11-18", "2024-11-19" }, Required = false, Description = "Calendar days off (YYYY-MM-DD)")]
            public List<string> daysoff { get; set; }

        }

        /// <summary>
        /// Update reply, again holding only the error field.
        /// </summary>
        public class TrsprtAdmRefContractCalendarUpdateRep
        {
            public TRANSPORT.Erreur error;
        }
        #endregion 
    }
}

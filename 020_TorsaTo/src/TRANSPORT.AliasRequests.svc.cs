/*
 * Holds the request and reply shapes for the EBICS alias operations: create, update, delete,
 * version query, certificate initialisation and certificate change. They are nested inside the
 * partial TRANSPORT service class. Every request member carries DataAnnotations rules (required,
 * maximum length, whole-value pattern or allowed-value list) that a validator checks against the
 * received object, plus SwaggerWcf metadata describing it to API clients. Replies expose an Erreur
 * field named error, and some also return result values. Codes such as standard, status, version
 * and the 0/1 flags are kept as strings and checked against fixed lists rather than parsed as
 * numbers.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using DevTrends.WCFDataAnnotations;
using Newtonsoft.Json;
using SwaggerWcf.Attributes;
using Sage.SCDTSCommonLib;

namespace TorsaTo
{
    public partial class TRANSPORT : ITRANSPORT
    {
        #region  CreateAlias & UpdateAlias

        public partial class TrsprtAdmRefContractEbicsAliasCreateReq
        {
            /// <summary>
            /// Certificate common names may be up to 127 characters; StringLength counts characters
            /// and treats null as valid, so leaving the member out passes validation.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "CERTSIGN", Description = "Signature certificate (CN)")]
            [StringLength(127, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string certsign { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "CERTAUTH", Description = "Authentication certificate (CN)")]
            [StringLength(127, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string certauth { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "CERTCHIF", Description = "Encryption certificate (CN)")]
            [StringLength(127, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string certchif { get; set; }
            /// <summary>
            /// A new instance starts at "0", the value the description ties to CFONB; only "0" and
            /// "1" are in the accepted list, so "2" is rejected with the "is incorrect" message.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "0", Description = "Standard : 0 for CFONB, 1 for ZKA")]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string standard { get; set; } = "0";
            /// <summary>
            /// The description marks the user name as ZKA only, but the code enforces no link to
            /// standard; any text up to 63 characters passes.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "USERNAME", Description = "User Name (ZKA only)")]
            [StringLength(63, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string username { get; set; }
            /// <summary>
            /// Accepted values run from "0" to "4", following the description's lifecycle from New
            /// through partially initialised INI or HIA, Suspended and Ready; a new instance starts
            /// at "0".
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "0", Description = "Status : 0 for New (not Initialised), 1 for Partially Initialised INI, 2 for Partially Initialised HIA, 3 for Suspended, 4 for Ready")]
            [EnsureElementInList(new string[] { "0", "1", "2", "3", "4" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string status { get; set; } = "0";
            /// <summary>
            /// DataType only adds metadata and does not parse the text, so a value that doesn't
            /// follow the MM/dd/yyyy HH:mm:ss form in the description still passes validation here.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "12/07/2023 17:04:30", Description = "Initialization date time (MM/dd/yyyy HH:mm:ss")]
            [DataType(DataType.DateTime)]
            public string initdatetime { get; set; }
            /// <summary>
            /// The default "A000" is exactly four characters and so fits the limit; "A0001" would
            /// fail with "The attribute 'orderid' must be at max 4 characters long.", where {0}
            /// becomes the member name and {1} the limit.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "A000", Description = "Order ID")]
            [StringLength(4, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string orderid { get; set; } = "A000";
            /// <summary>
            /// Only the length is checked: any text up to 64 characters passes, with no check on
            /// which characters it uses.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0", Description = "E002-Digest")]
            [StringLength(64, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string e002digest { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0", Description = "X002-Digest")]
            [StringLength(64, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string x002digest { get; set; }
            /// <summary>
            /// Only the three protocol codes in the list pass; a new instance starts at "H003",
            /// which the description maps to V2.4, while the example shows "H005".
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "H005", Description = "Protocol version : H003 for V2.4, H004 for 2.5, H005 for 3.0")]
            [EnsureElementInList(new string[] { "H003", "H004", "H005" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string version { get; set; } = "H003";
            /// <summary>
            /// A 0/1 flag held as text, defaulting to "0"; "true" or "false" are not in the list
            /// and are rejected.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "0", Description = "INI/HIA if H3K not supported : 0 for FALSE, 1 for TRUE")]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string useinihia { get; set; } = "0";
            /// <summary>
            /// Defaults to "0", so tracing is off unless the caller sends "1"; tracefile below is
            /// validated only for length, whatever this flag holds.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "1", Description = "Trace flag (0 for NO, 1 for YES)")]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string traceflag { get; set; } = "0";
            /// <summary>
            /// The trace file path is limited to 260 characters; the code does not check that the
            /// path exists or is well formed.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "C:\\TEMP\\EBICS.LOG", Description = "Trace file")]
            [StringLength(260, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string tracefile { get; set; }
        }

        /// <summary>
        /// Reply to the create operation, carrying only the outcome in error.
        /// </summary>
        public class TrsprtAdmRefContractEbicsAliasCreateRep
        {
            public Erreur error;
        }

        /// <summary>
        /// Update request: partner and alias are required and pick the alias to change. The other
        /// members have no initializers, unlike the create request, so an omitted member stays null
        /// and passes the length checks.
        /// </summary>
        public class TrsprtAdmRefContractEbicsAliasUpdateReq
        {
            /// <summary>
            /// RegularExpression must match the whole value, so "BNP" passes while "bnp", "BN-P" or
            /// a nine-character name fail. Required rejects null and empty strings, which the
            /// pattern check alone would let through.
            /// </summary>
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "BNP", Description = "Partner alias")]
            [RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string partner { get; set; }
            /// <summary>
            /// The alias is free text up to 36 characters; no pattern is applied, unlike partner.
            /// </summary>
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "EBICS", Description = "Alias")]
            [StringLength(36, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string alias { get; set; }
            /// <summary>
            /// Partner, user and host identifiers are each limited to 35 characters and are
            /// optional in an update.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "PARTNERID", Description = "Partner-Id")]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string partnerid { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "USERID", Description = "User-Id")]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string userid { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "HOSTID", Description = "Host-ID")]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string hostid { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "CERTSIGN", Description = "Signature certificate (CN)")]
            [StringLength(127, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string certsign { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "CERTAUTH", Description = "Authentication certificate (CN)")]
            [StringLength(127, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string certauth { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "CERTCHIF", Description = "Encryption certificate (CN)")]
            [StringLength(127, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string certchif { get; set; }
            /// <summary>
            /// No default here: leaving standard out keeps it null instead of the create request's
            /// "0".
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "0", Description = "Standard : 0 for CFONB, 1 for ZKA")]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string standard { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "USERNAME", Description = "User Name (ZKA only)")]
            [StringLength(63, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string username { get; set; }
            /// <summary>
            /// Same five-value list as the create request, but without a starting value.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "0", Description = "Status : 0 for New (not Initialised), 1 for Partially Initialised INI, 2 for Partially Initialised HIA, 3 for Suspended, 4 for Ready")]
            [EnsureElementInList(new string[] { "0", "1", "2", "3", "4" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string status { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "12/07/2023 17:04:30", Description = "Initialization date time (MM/dd/yyyy HH:mm:ss")]
            [DataType(DataType.DateTime)]
            public string initdatetime { get; set; }
            /// <summary>
            /// Same four-character limit as in the create request, but with no "A000" default.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "A000", Description = "Order ID")]
            [StringLength(4, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string orderid { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0", Description = "E002-Digest")]
            [StringLength(64, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string e002digest { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0A0", Description = "X002-Digest")]
            [StringLength(64, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string x002digest { get; set; }
            /// <summary>
            /// Accepted codes match the create request; an omitted version stays null instead of
            /// "H003".
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "H005", Description = "Protocol version : H003 for V2.4, H004 for 2.5, H005 for 3.0")]
            [EnsureElementInList(new string[] { "H003", "H004", "H005" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string version { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "0", Description = "INI/HIA if H3K not supported : 0 for FALSE, 1 for TRUE")]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string useinihia { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "1", Description = "Trace flag (0 for NO, 1 for YES)")]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string traceflag { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "C:\\TEMP\\EBICS.LOG", Description = "Trace file")]
            [StringLength(260, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string tracefile { get; set; }
        }

        /// <summary>
        /// Reply to the update operation, carrying only the outcome in error.
        /// </summary>
        public class TrsprtAdmRefContractEbicsAliasUpdateRep
        {
            public Erreur error;
        }

        /// <summary>
        /// Deleting needs only the two keys that identify the alias, under the same rules as in the
        /// update request.
        /// </summary>
        public class TrsprtAdmRefContractEbicsAliasDeleteReq
        {
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "BNP", Description = "Partner alias")]
            [RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string partner { get; set; }
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "EBICS", Description = "Alias")]
            [StringLength(36, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string alias { get; set; }
        }

        /// <summary>
        /// Reply to the delete operation, carrying only the outcome in error.
        /// </summary>
        public class TrsprtAdmRefContractEbicsAliasDeleteRep
        {
            public Erreur error;
        }
        #endregion


        #region Get End-user Part

        /// <summary>
        /// Version query: the alias is located by partner, service, client and alias together, and
        /// hostid and version are also required; only url may be omitted.
        /// </summary>
        public class TrsprtAdmRefContractEbicsAliasGetVersionReq
        {
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "BNP", Description = "Partner alias")]
            [RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string partner { get; set; }
            /// <summary>
            /// Service and client aliases follow the partner rule: one to eight uppercase letters
            /// or digits across the whole value.
            /// </summary>
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "V160", Description = "Service alias")]
            [RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string service { get; set; }
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "SAGE", Description = "Client alias")]
            [RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string client { get; set; }
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "EBICS", Description = "Alias")]
            [StringLength(36, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string alias { get; set; }
            /// <summary>
            /// The URL path is optional and checked only for length (up to 100 characters); no URL
            /// syntax check is applied.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "/TEST", Description = "URL Path")]
            [StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string url { get; set; }
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "HOSTID", Description = "Host-ID")]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string hostid { get; set; }
            /// <summary>
            /// Required here, unlike in create or update, and limited to the same three protocol
            /// codes.
            /// </summary>
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "H005", Description = "Protocol version : H003 for V2.4, H004 for 2.5, H005 for 3.0")]
            [EnsureElementInList(new string[] { "H003", "H004", "H005" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string version { get; set; }
        }

        /// <summary>
        /// Reply to the version query: error carries the outcome and version carries the returned
        /// value as text.
        /// </summary>
        public class TrsprtAdmRefContractEbicsAliasGetVersionRep
        {
            public Erreur error;
            public string version;
        }

        /// <summary>
        /// Certificate initialisation needs the most complete data of all the requests: every
        /// member except url is Required, including the three certificate names and the flags that
        /// are optional in create and update.
        /// </summary>
        public class TrsprtAdmRefContractEbicsAliasCertInitReq
        {
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "BNP", Description = "Partner alias")]
            [RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string partner { get; set; }
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "V160", Description = "Service alias")]
            [RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string service { get; set; }
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "SAGE", Description = "Client alias")]
            [RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string client { get; set; }
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "EBICS", Description = "Alias")]
            [StringLength(36, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string alias { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "/TEST", Description = "URL Path")]
            [StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string url { get; set; }
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "HOSTID", Description = "Host-ID")]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string hostid { get; set; }
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "H005", Description = "Protocol version : H003 for V2.4, H004 for 2.5, H005 for 3.0")]
            [EnsureElementInList(new string[] { "H003", "H004", "H005" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string version { get; set; }
            /// <summary>
            /// The current status must be sent and must be one of "0" to "4".
            /// </summary>
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "0", Description = "Status : 0 for New (not Initialised), 1 for Partially Initialised INI, 2 for Partially Initialised HIA, 3 for Suspended, 4 for Ready")]
            [EnsureElementInList(new string[] { "0", "1", "2", "3", "4" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string status { get; set; }
            /// <summary>
            /// Partner-Id and User-Id are mandatory here, each up to 35 characters.
            /// </summary>
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "PARTNERID", Description = "Partner-Id")]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string partnerid { get; set; }
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "USERID", Description = "User-Id")]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string userid { get; set; }
            /// <summary>
            /// Test mode is a 0/1 text flag; only these two exact values pass.
            /// </summary>
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "0", Description = "Test mode : 0 for FALSE, 1 for TRUE")]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string testmode { get; set; }
            /// <summary>
            /// All three certificate names (signature, authentication, encryption) are required and
            /// limited to 127 characters each.
            /// </summary>
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "CERTSIGN", Description = "Signature certificate (CN)")]
            [StringLength(127, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string certsign { get; set; }
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "CERTAUTH", Description = "Authentication certificate (CN)")]
            [StringLength(127, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string certauth { get; set; }
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "CERTCHIF", Description = "Encryption certificate (CN)")]
            [StringLength(127, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string certchif { get; set; }
            /// <summary>
            /// Required 0/1 flag for using INI/HIA; it has no default, so it must be sent
            /// explicitly.
            /// </summary>
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "0", Description = "INI/HIA if H3K not supported : 0 for FALSE, 1 for TRUE")]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string useinihia { get; set; }
        }

        /// <summary>
        /// Reply to certificate initialisation: besides error, it returns status, orderid and
        /// initdatetime, which share their names with create and update request members, and
        /// useini.
        /// </summary>
        public class TrsprtAdmRefContractEbicsAliasCertInitRep
        {
            public Erreur error;
            /// <summary>
            /// Returned as text; its name differs from the useinihia request member.
            /// </summary>
            public string useini;
            public string status;
            public string orderid;
            public string initdatetime;
        }

        public partial class TrsprtAdmRefContractEbicsAliasCertChangeReq
        {
            /// <summary>
            /// Certificate change identifies the alias with the same required partner, service,
            /// client and alias keys as the version query.
            /// </summary>
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "BNP", Description = "Partner alias")]
            [RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string partner { get; set; }
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "V160", Description = "Service alias")]
            [RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string service { get; set; }
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "SAGE", Description = "Client alias")]
            [RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string client { get; set; }
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "EBICS", Description = "Alias")]
            [StringLength(36, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string alias { get; set; }
            /// <summary>
            /// Optional path, checked only for length as in the other requests.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "/TEST", Description = "URL Path")]
            [StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string url { get; set; }
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "HOSTID", Description = "Host-Id")]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string hostid { get; set; }
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "H005", Description = "Protocol version : H003 for V2.4, H004 for 2.5, H005 for 3.0")]
            [EnsureElementInList(new string[] { "H003", "H004", "H005" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string version { get; set; }
            /// <summary>
            /// Partner-Id is required here, along with hostid and version above, each identifier up
            /// to 35 characters.
            /// </summary>
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Required = true, Example = "PARTNERID", Description = "Partner-Id")]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string partnerid { get; set; }
        }
        #endregion Get End-user Part
    }
}

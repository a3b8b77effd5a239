/*
 * Declares the nested request and reply classes that the TRANSPORT partial class uses for its
 * administration operations: calendar delete; create, update and delete of EBICS BTF format
 * entries; script fetch, save and delete; trace viewing; and listing or saving general,
 * authentication and service configuration. Request classes expose properties with data-annotation
 * validators (Required, StringLength, RegularExpression, Range and a list-membership attribute)
 * and SwaggerWcf metadata giving examples and descriptions. Reply classes are plain public fields
 * with no validation, and most of them hold an Erreur next to any payload. None of the types has
 * behaviour or shared state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Activation;
using SwaggerWcf.Attributes;
using Sage.SCDTSCommonLib;
using TorsaTo;
using TorsaTo.BCPADMIN;

namespace TorsaTo
{
	public partial class TRANSPORT : ITRANSPORT
    {
// Declare Struct begin
        public class TrsprtAdmRefContractCalendarDeleteReq
		{
/// <summary>
/// RegularExpressionAttribute accepts a value only when the pattern matches the whole string, so
/// exactly four digits pass: "2024" is accepted and "24" or "20245" are rejected. The pattern check
/// lets null and empty strings through, so Required is what rejects a missing year.
/// </summary>
[Required][DataMember][SwaggerWcfProperty(Example = "2024", Required = true, Description = "Calendar year")][RegularExpression("[0-9]{4,4}", ErrorMessage = "Value is not allowed for attribute '{0}'.")] public string name { get; set; }
		}
        /// <summary>
        /// The reply's only member is the error object, so the outcome of the delete is carried by
        /// it alone.
        /// </summary>
        public class TrsprtAdmRefContractCalendarDeleteRep
		{
			public Erreur error;
		}

        /// <summary>
        /// Only libformat, fileformat and read carry Required. StringLength accepts a null value,
        /// so the other members may be left out. A value that is present but too long still fails,
        /// for example "FDLX" for zkaordertype, whose limit is 3.
        /// </summary>
        public class TrsprtAdmRefContractEbicsBtfCreateReq
		{
[Required][DataMember][SwaggerWcfProperty(Example = "Relevé de compte intraday AFB120", Required = true, Description = "Format description")][StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string libformat { get; set; }
[DataMember][SwaggerWcfProperty(Example = "E_REL120", Required = false, Description = "Clint project")][StringLength(30, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string clintproject { get; set; }
[Required][DataMember][SwaggerWcfProperty(Example = "camt.xxx.cfonb120.rep", Required = true, Description = "File format")][StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string fileformat { get; set; }
[DataMember][SwaggerWcfProperty(Example = "FDL", Required = false, Description = "ZKA order type")][StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string zkaordertype { get; set; }
[DataMember][SwaggerWcfProperty(Example = "STM", Required = false, Description = "Service name")][StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string svcname { get; set; }
[DataMember][SwaggerWcfProperty(Example = "cfonb120", Required = false, Description = "Message name")][StringLength(10, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string msgname { get; set; }
[DataMember][SwaggerWcfProperty(Example = "001", Required = false, Description = "Message variant")][StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string msgvariant { get; set; }
[DataMember][SwaggerWcfProperty(Example = "01", Required = false, Description = "Message version")][StringLength(2, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string msgversion { get; set; }
[DataMember][SwaggerWcfProperty(Example = "XML", Required = false, Description = "Message format")][StringLength(4, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string msgformat { get; set; }
[DataMember][SwaggerWcfProperty(Example = "MORD", Required = false, Description = "Service options")][StringLength(10, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string svcoptions { get; set; }
[DataMember][SwaggerWcfProperty(Example = "FR", Required = false, Description = "Domain (scope)")][StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string scope { get; set; }
[DataMember][SwaggerWcfProperty(Example = "ZIP", Required = false, Description = "Container")][StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string container { get; set; }
/// <summary>
/// The list attribute limits the flag to "0" or "1". The initializer gives a newly constructed
/// request "1" until the caller assigns another value.
/// </summary>
[DataMember][SwaggerWcfProperty(Example = "1", Required = true, Description = "Read flag : 0 for write, 1 for read")][Required][EnsureElementInListAttribute(new[] { "0", "1"}, ErrorMessage ="Value for {0} is incorrect.")] public string read { get; set; } = "1";
		}
        public class TrsprtAdmRefContractEbicsBtfCreateRep
		{
			public Erreur error;
		}


        /// <summary>
        /// Has the same members and limits as the create request, except that clintproject and read
        /// are absent, so an update cannot change either of them.
        /// </summary>
        public class TrsprtAdmRefContractEbicsBtfUpdateReq
		{
[Required][DataMember][SwaggerWcfProperty(Example = "Relevé de compte intraday AFB120", Required = true, Description = "Format description")][StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string libformat { get; set; }
[Required][DataMember][SwaggerWcfProperty(Example = "camt.xxx.cfonb120.rep", Required = true, Description = "File format")][StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string fileformat { get; set; }
[DataMember][SwaggerWcfProperty(Example = "FDL", Required = false, Description = "ZKA order type")][StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string zkaordertype { get; set; }
[DataMember][SwaggerWcfProperty(Example = "STM", Required = false, Description = "Service name")][StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string svcname { get; set; }
[DataMember][SwaggerWcfProperty(Example = "cfonb120", Required = false, Description = "Message name")][StringLength(10, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string msgname { get; set; }
[DataMember][SwaggerWcfProperty(Example = "001", Required = false, Description = "Message variant")][StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string msgvariant { get; set; }
[DataMember][SwaggerWcfProperty(Example = "01", Required = false, Description = "Message version")][StringLength(2, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string msgversion { get; set; }
[DataMember][SwaggerWcfProperty(Example = "XML", Required = false, Description = "Message format")][StringLength(4, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string msgformat { get; set; }
[DataMember][SwaggerWcfProperty(Example = "MORD", Required = false, Description = "Service options")][StringLength(10, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string svcoptions { get; set; }
[DataMember][SwaggerWcfProperty(Example = "FR", Required = false, Description = "Domain (scope)")][StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string scope { get; set; }
[DataMember][SwaggerWcfProperty(Example = "ZIP", Required = false, Description = "Container")][StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string container { get; set; }
		}
        public class TrsprtAdmRefContractEbicsBtfUpdateRep
		{
			public Erreur error;
		}

        /// <summary>
        /// The entry to delete is identified only by its libformat text, which is required and at
        /// most 255 characters.
        /// </summary>
        public class TrsprtAdmRefContractEbicsBtfDeleteReq
		{
[Required][DataMember][SwaggerWcfProperty(Example = "Relevé de compte intraday AFB120", Required = true, Description = "Format description")][StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string libformat { get; set; }
		}
        public class TrsprtAdmRefContractEbicsBtfDeleteRep
		{
			public Erreur error;
		}

        /// <summary>
        /// Names a script with up to 8 characters plus its inout type; the matching reply returns
        /// the content in b64zipfile.
        /// </summary>
        public class TrsprtAdmRefContractScriptDataReq
		{
[Required][DataMember][SwaggerWcfProperty(Example = "LOGOUT", Required = true, Description = "Script name")][StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string name { get; set; }
[Required][DataMember][SwaggerWcfProperty(Example = "1", Required = true, Description = "Script type : IN for login or OUT for logout")][EnsureElementInListAttribute(new[] { "IN", "OUT"}, ErrorMessage ="Value for {0} is incorrect.")] public string inout { get; set; } = "IN";
		}
        public class TrsprtAdmRefContractScriptDataRep
		{
			public Erreur error;
/// <summary>
/// Carries the requested script content as text. Unlike request members, it has no validation
/// attributes.
/// </summary>
public string b64zipfile;
		}


        public class TrsprtAdmRefContractScriptSaveReq
		{
[Required][DataMember][SwaggerWcfProperty(Example = "LOGOUT", Required = true, Description = "Script name")][StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string name { get; set; }
/// <summary>
/// The pattern must cover the whole value, so only base64 alphabet characters and '=' padding are
/// allowed, and a space or line break anywhere makes validation fail. It checks the character set
/// only, not that the text decodes or decompresses.
/// </summary>
[DataMember][SwaggerWcfProperty(Example = "H4sICCcIEVsAC3Z0c19vay5qc29uAI2UX2vCMBTF3wW/Q+nz2PrP1u0t1lYCW3WpgjD2EGuUgE0ljTCRffcl7XRWltrz0kv5nZubkzYno98zDMOcc8xKnAlaMPPF+KjfSp0u1Q01P+6JJM05ioD5cA3BsjxQtgVbwsQIhgoCEwRjNJu5rttkx2QlCt4JhYwKioXsPMNcHBOcV+unYBIZMQJJGN3h1dR4B9fKZTuuN/CD4XOrJywOTHD5WFdLxei/4dUgduskNdepGcgy0RmstxKjwLeVHCX3T56nM57Pzm4CI8LIhmYU82a66QzARIvejBulTTLkZE1/Y2rreOY6tgPb8weTTidRlL6B5XKpRbs2vYQapUNvIKUiDQL/Ir1Pk+nVHwNyNYViBpbUo2XdQcckozneJSvlcbRwVW4IF+GBc8KyY7WBBdIaEJG0BOss3hfwFY6QOhbLfrL8J3uodUZfJDuoYoxF5bZsy3esFgciuKyuFFPeE+k00YJQHhAOi3yP2RGyNc2wDLZaQmtZcHVv3MBn9rsqPvs9WfwAoFfQLuUEAAA=", Required = true, Description = "Script content zipped with gzip and base64 encoded")][Required][RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")] public string b64zipfile { get; set; }
/// <summary>
/// The list attribute accepts "IN" or "OUT". The initializer makes a newly constructed request
/// default to "IN".
/// </summary>
[Required][DataMember][SwaggerWcfProperty(Example = "1", Required = true, Description = "Script type : IN for login or OUT for logout")][EnsureElementInListAttribute(new[] { "IN", "OUT"}, ErrorMessage ="Value for {0} is incorrect.")] public string inout { get; set; } = "IN";
		}
        public class TrsprtAdmRefContractScriptSaveRep
		{
			public Erreur error;
		}

        /// <summary>
        /// The data and save requests name a script only by name and inout. Deletion also names the
        /// partner, protocol, service and client aliases.
        /// </summary>
        public class TrsprtAdmRefContractScriptDeleteReq
		{
/// <summary>
/// [A-Z0-9]{1,8} must match the entire alias: "BNP" passes, while lower-case "bnp", an empty value
/// or a nine-character alias fails. Service and client below follow the same rule.
/// </summary>
[Required][DataMember][SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Partner alias")][RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")] public string partner { get; set; }
/// <summary>
/// The value must be one of the fourteen protocol names given in the attribute's list. Required
/// rejects a missing value before the list check.
/// </summary>
[Required][DataMember][SwaggerWcfProperty(Example = "ebics", Required = true, Description = "Protocol : etebac3, ftp, sftp, padef, swiftpnp2, alliancelite2, http, ebics, file, ext, pesitd, pesite, x400, mail")][EnsureElementInListAttribute(new[] { "etebac3", "ftp", "sftp", "padef", "swiftpnp2", "alliancelite2", "http", "ebics", "file", "ext", "pesitd", "pesite", "x400", "mail"}, ErrorMessage ="Value for {0} is incorrect.")] public string protocol { get; set; }
[Required][DataMember][SwaggerWcfProperty(Example = "V160", Required = true, Description = "Service alias")][RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")] public string service { get; set; }
[Required][DataMember][SwaggerWcfProperty(Example = "SAGE", Required = true, Description = "Client alias")][RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")] public string client { get; set; }
[Required][DataMember][SwaggerWcfProperty(Example = "LOGOUT", Required = true, Description = "Script name")][StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string name { get; set; }
[Required][DataMember][SwaggerWcfProperty(Example = "1", Required = true, Description = "Script type : IN for login or OUT for logout")][EnsureElementInListAttribute(new[] { "IN", "OUT"}, ErrorMessage ="Value for {0} is incorrect.")] public string inout { get; set; } = "IN";
		}
        public class TrsprtAdmRefContractScriptDeleteRep
		{
			public Erreur error;
		}

        public class TrsprtAdmRefContractEbicsViewTraceReq
		{
/// <summary>
/// Only the length of the path text is checked, up to 260 characters; nothing here checks its form
/// or whether the file exists.
/// </summary>
[Required][DataMember][SwaggerWcfProperty(Example = "C:\\Program Files\\Sage\\BCP\\Wkspace\\Com\\ebics_trace.txt", Required = true, Description = "Trace file name")][StringLength(260, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string tracefile { get; set; }
		}
        public class TrsprtAdmRefContractEbicsViewTraceRep
		{
			public Erreur error;
/// <summary>
/// Carries the trace content as text next to the error object.
/// </summary>
public string b64zipfile;
		}

        /// <summary>
        /// General settings as returned by the list operation, with every value held as a string,
        /// including frequencies such as purficarc. The save request sends infolog, alertlog and
        /// errorlog and neither filterlog nor installpath, so the two shapes do not map one to one.
        /// </summary>
        public class AdmConfParamGeneral
		{
public string monitor;
public string purficarc;
public string recsesdif;
public string scrutpnp2;
public string email;
public string installpath;
public string installbase;
public string duplicatelog;
public string filterlog;
		}
        /// <summary>
        /// One key/value pair of the fcsclient list in the authentication reply.
        /// </summary>
        public class AdmConfParamAuthFcsclientParam
		{
public string key;
public string value;
		}
        public class AdmConfParamAuthentication
		{
public string samlv2;
public string strongauth;
public string workgroup;
/// <summary>
/// Holds any number of key/value entries; it stays null unless the code filling the reply assigns a
/// list.
/// </summary>
public List<AdmConfParamAuthFcsclientParam> fcsclient;
		}

        /// <summary>
        /// Combines the error object with the general and authentication blocks in one list reply;
        /// either block may be null if it was not filled.
        /// </summary>
        public class TrsprtAdmConfParamsListRep
		{
			public Erreur error;
			public AdmConfParamGeneral general;
			public AdmConfParamAuthentication authentication;
		}

        public class TrsprtAdmConfParamsGeneralSaveReq
		{
/// <summary>
/// Monitor is the only member marked Required here, limited to 15 characters.
/// </summary>
[Required][DataMember][SwaggerWcfProperty(Example = "MONITOR", Required = true, Description = "Monitor name")][StringLength(15, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string monitor { get; set; }
[DataMember][SwaggerWcfProperty(Example = "monitor@mail.example", Required = true, Description = "Email")][StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string email { get; set; }
/// <summary>
/// RangeAttribute converts the string to an integer before comparing it. "0" (no purge, per the
/// description) passes, "1000" fails, and a non-numeric value fails conversion and is rejected. An
/// empty string passes because the attribute skips null and empty values. Recsesdif and scrutpnp2
/// follow the same rule.
/// </summary>
[DataMember][SwaggerWcfProperty(Example = "0", Required = true, Description = "Frequency in hour for purge (0 for NONE)")][Range(0, 999, ErrorMessage = "Value for {0} must be between {1} and {2}.")] public string purficarc { get; set; }
[DataMember][SwaggerWcfProperty(Example = "50", Required = true, Description = "Frequency in minute for deferred session search (0 for NONE)")][Range(0, 999, ErrorMessage = "Value for {0} must be between {1} and {2}.")] public string recsesdif { get; set; }
[DataMember][SwaggerWcfProperty(Example = "10", Required = true, Description = "Frequency in minute for Transmission Report Switft PNP2 search (0 for NONE)")][Range(0, 999, ErrorMessage = "Value for {0} must be between {1} and {2}.")] public string scrutpnp2 { get; set; }
[DataMember][SwaggerWcfProperty(Example = "C:\\Program Files\\Sage\\BCP\\Wkspace\\", Required = true, Description = "Workspace directory")][StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string installbase { get; set; }
/// <summary>
/// The list attribute limits this flag to "YES" or "NO", and the three log flags that follow use
/// the same list.
/// </summary>
[DataMember][SwaggerWcfProperty(Example = "YES", Required = true, Description = "information log : YES or NO")][EnsureElementInListAttribute(new[] { "YES", "NO"}, ErrorMessage ="Value for {0} is incorrect.")] public string infolog { get; set; }
[DataMember][SwaggerWcfProperty(Example = "YES", Required = true, Description = "Alert log : YES or NO")][EnsureElementInListAttribute(new[] { "YES", "NO"}, ErrorMessage ="Value for {0} is incorrect.")] public string alertlog { get; set; }
[DataMember][SwaggerWcfProperty(Example = "YES", Required = true, Description = "Error log : YES or NO")][EnsureElementInListAttribute(new[] { "YES", "NO"}, ErrorMessage ="Value for {0} is incorrect.")] public string errorlog { get; set; }
[DataMember][SwaggerWcfProperty(Example = "NO", Required = true, Description = "Duplicate log : YES or NO")][EnsureElementInListAttribute(new[] { "YES", "NO"}, ErrorMessage ="Value for {0} is incorrect.")] public string duplicatelog { get; set; }
		}
        public class TrsprtAdmConfParamsGeneralSaveRep
		{
			public Erreur error;
		}

        /// <summary>
        /// The request-side key/value pair. Unlike the reply pair, each side has a 255-character
        /// limit.
        /// </summary>
        public class AdmConfParamAuthFcsclientParamReq
        {
            /// <summary>
            /// The key names an entry in the appSettings section of a client configuration file,
            /// according to the description.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "securitylevel", Required = true, Description = "Key in configuration/appSettings section of belmemex.client.dll.config")]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string key { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "http", Required = true, Description = "Value in configuration/appSettings section of belmemex.client.dll.config")]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string value { get; set; }
        }
        /// <summary>
        /// No member is marked Required, so any of them may be omitted. The authentication block in
        /// the list reply also has workgroup, which this request does not send.
        /// </summary>
        public class TrsprtAdmConfParamsAuthenticationSaveReq
        {
            [DataMember]
            [SwaggerWcfProperty(Example = "YES", Required = true, Description = "Strong authentication : YES or NO")]
            [EnsureElementInListAttribute(new[] { "YES", "NO" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string strongauth { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "YES", Required = true, Description = "SAML V2 : YES or NO")]
            [EnsureElementInListAttribute(new[] { "YES", "NO" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string samlv2 { get; set; }
            /// <summary>
            /// A plain field with no annotations. Validating this object on its own does not apply
            /// the StringLength limits of AdmConfParamAuthFcsclientParamReq to each list element,
            /// so the entries have to be validated separately.
            /// </summary>
            public List<AdmConfParamAuthFcsclientParamReq> fcsclient;
        }
        public class TrsprtAdmConfParamsAuthenticationSaveRep
        {
            public Erreur error;
        }

		/// <summary>
		/// Service settings as listed. Server appears only here; the save request below sends port,
		/// emaillocalhost and hstbankfilefreq only.
		/// </summary>
		public class TrsprtAdmConfServiceListRep
		{
public string server;
public string port;
public string emaillocalhost;
public string hstbankfilefreq;
			public Erreur error;
		}

        public class TrsprtAdmConfServiceSaveReq
		{
/// <summary>
/// The port string is converted to an integer and compared with the bounds in the attribute, so
/// "701" passes and a non-numeric port fails. As with the other Range members, an empty string
/// passes the Range check, but Required rejects it.
/// </summary>
[Required][DataMember][SwaggerWcfProperty(Example = "701", Required = true, Description = "Port number")][Range(0, 65353, ErrorMessage = "Value for {0} must be between {1} and {2}.")] public string port { get; set; }
[DataMember][SwaggerWcfProperty(Example = "localhost", Required = false, Description = "Email localhost")][StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string emaillocalhost { get; set; }
/// <summary>
/// This follows the same conversion rule with bounds 0 to 999: "0" turns the search off according
/// to the description, "60" passes and "1000" fails. The swagger example value of 701 lies inside
/// that range.
/// </summary>
[Required][DataMember][SwaggerWcfProperty(Example = "701", Required = true, Description = "History : frequency for finding informations in bank files  (0 for NONE, max 999 minutes")][Range(0, 999, ErrorMessage = "Value for {0} must be between {1} and {2}.")] public string hstbankfilefreq { get; set; }
		}
        public class TrsprtAdmConfServiceSaveRep
		{
			public Erreur error;
		}

		/// <summary>
		/// Derives from ErrorRep instead of declaring an error field like the other replies, and
		/// adds only the status text.
		/// </summary>
		public class TrsprtAdmConfServiceStatusRep : ErrorRep
		{
public string status;
		}

        /// <summary>
        /// A name/value specification entry. The name is required, and both name and value are
        /// limited to 490 characters.
        /// </summary>
        public class AdmConfSpec
		{
[Required][DataMember][StringLength(490, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string name { get; set; }
[DataMember][StringLength(490, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string value { get; set; }
		}
        /// <summary>
        /// Groups a list of specification names under one type string.
        /// </summary>
        public class AdmConfSpecType
		{
public List<string> names;
public string type;
		}
        /// <summary>
        /// Describes a communication protocol entry. Its specs list holds AdmConfSpec entries whose
        /// validation attributes apply only when each entry is validated itself.
        /// </summary>
        public class AdmConfCommProt
		{
public string name;
public string description;
public string type;
public string module;
public string mount;
public string alarm;
public List<AdmConfSpec> specs;
		}
        /// <summary>
        /// A protocol model with its own specs list. Isdefault is held as a string rather than a
        /// boolean.
        /// </summary>
        public class AdmConfCommProtModel
		{
public string protocol;
public string name;
public List<AdmConfSpec> specs;
public string isdefault;
		}
// Declare Struct end
    }
}

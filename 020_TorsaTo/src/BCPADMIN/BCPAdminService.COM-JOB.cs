/*
 * Describes the request and reply shapes for listing, creating, relaunching, suspending and
 * destroying communication jobs, and for the filter choices offered for listing. A list request
 * carries an optional AdmComJobListFilter plus sort and paging settings, and the reply returns
 * AdmComJobItem rows with a totalRecords count. The filter-choice reply nests partners into
 * protocols, services and clients, and sessions into connections and exits, matching the partner,
 * protocol, service, client, session and connection fields of the filter. Input limits are
 * declared as data-annotation and custom attributes on request members only; the reply types carry
 * none.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using SwaggerWcf.Attributes;
using Sage.SCDTSCommonLib;

namespace TorsaTo.BCPADMIN
{
    /// <summary>
    /// One connection inside a session, tied by code to a partner, protocol, service and client,
    /// with the same recv flag that job rows carry. Members are public fields, not properties like
    /// the partner tree types below.
    /// </summary>
    public class AdmComJobConnectionItem
    {
        public String code;
        public String label;
        public String partnercode;
        public String protocolecode;
        public String servicecode;
        public String clientcode;
        public bool recv;
        public string ntwdev;
    }

    public class AdmComJobSessionExitItem
    {
        public string code;
        /// <summary>
        /// Starts as "unknown", so an exit whose type is never assigned still reports a value
        /// instead of null.
        /// </summary>
        public string type = "unknown";
    }

    /// <summary>
    /// Top level of the session tree returned in AdmComJobListFiltersRep.sessions; each session
    /// lists its connections and its exits separately.
    /// </summary>
    public class AdmComJobSessionItem
    {
        public string code;
        public string label;
        public List<AdmComJobConnectionItem> connections;
        public List<AdmComJobSessionExitItem> exits;
    }

    public class AdmComJobClientItem
    {
        public string code { get; set; }
    }

    public class AdmComJobServiceItem
    {
        public string code { get; set; }

        public List<AdmComJobClientItem> clients { get; set; }
    }

    public class AdmComJobProtocolItem
    {
        public string code { get; set; }

        public List<AdmComJobServiceItem> services { get; set; }
    }

    /// <summary>
    /// Root of the contract tree: a partner holds protocols, each protocol holds services, each
    /// service holds clients, and every level carries only a code.
    /// </summary>
    public class AdmComJobPartnerItem
    {
        public string code { get; set; }

        public List<AdmComJobProtocolItem> protocols { get; set; }
    }

    public class AdmComJobListFiltersRep : ErrorRep
    {
        public List<AdmComJobSessionItem> sessions { get; set; }

        public List<AdmComJobPartnerItem> contracts { get; set; }
    }

    /// <summary>
    /// Every member is optional: the standard RegularExpression and StringLength attributes treat
    /// null or empty as valid, so an absent field adds no constraint. RegularExpression must match
    /// the whole value, so patterns without ^ and $ still reject extra characters.
    /// </summary>
    public class AdmComJobListFilter
    {
        /// <summary>
        /// EnsureElementInList is given the four accepted state strings, and a value must match one
        /// of them as written.
        /// </summary>
        [DataMember]
        [EnsureElementInList(new string[] { "waiting", "transfering", "suspended", "failed" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfProperty(Example = "failed", Required = false, Description = "Transfer state")]        
        public string status { get; set; }
        /// <summary>
        /// Upper-case letters and digits only, 1 to 8 characters: "SESS1" passes, while "sess1"
        /// (lower case) and "SESSION12" (9 characters) fail.
        /// </summary>
        [DataMember]
        [RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "SESS1", Required = false, Description = "Session alias")]        
        public string session { get; set; }
        [DataMember]
        [RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "CNX1", Required = false, Description = "Session alias")]        
        public string connection { get; set; }
        /// <summary>
        /// Unlike session and connection, partner also allows lower case and underscore, e.g.
        /// "bnp_fr", still capped at 8 characters.
        /// </summary>
        [DataMember]
        [RegularExpression("^[a-zA-Z0-9_]{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "BNP", Required = false, Description = "Partner code.")]        
        public string partner { get; set; }
        /// <summary>
        /// The accepted values come from the EnsureElementInProtocolList attribute rather than a
        /// list written here.
        /// </summary>
        [DataMember]
        [EnsureElementInProtocolList(ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfProperty(Example = "ebics", Required = false, Description = "Protocole")]
        public string protocol { get; set; }
        /// <summary>
        /// Same character set as partner, but up to 128 characters long.
        /// </summary>
        [DataMember]
        [RegularExpression("^[a-zA-Z0-9_]{1,128}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "SCT", Required = false, Description = "Service code.")]        
        public string service { get; set; }
        /// <summary>
        /// Any characters other than a line break are allowed, spaces included, as long as there
        /// are 1 to 8 of them.
        /// </summary>
        [DataMember]
        [RegularExpression("^.{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "CLIENT", Required = false, Description = "Client code.")]        
        public string client { get; set; }
        /// <summary>
        /// StringLength sets only a maximum of 18 characters, the length of a reference such as
        /// "R210908-103600-430".
        /// </summary>
        [DataMember]
        [StringLength(18, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "R2513", Required = false, Description = "Reference")]        
        public string reference { get; set; }
        /// <summary>
        /// Up to 24 characters, with no restriction on which characters.
        /// </summary>
        [DataMember]
        [StringLength(24, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "MYREF", Required = false, Description = "External reference")]        
        public string extref { get; set; }
    }

    public class AdmComJobListReq
    {

        [DataMember]
        [SwaggerWcfProperty(Required = false, Description = "Data filter")]        
        public AdmComJobListFilter filter { get; set; }

        [DataMember]
        [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of files : true or false (default)")]        
        public bool bGetCount { get; set; }

        /// <summary>
        /// Must be one of the fifteen upper-case column names passed to EnsureElementInList;
        /// lower-case "request" is not in that list. Starts as REQUEST.
        /// </summary>
        [DataMember]
        [EnsureElementInList(new string[] { "STATUS", "SESSION", "CONNECTION", "PARTNER", "PROTOCOL", "SERVICE", "CLIENT", "START", "END", "MACHINE", "REQUEST", "EXTREF", "RETRY", "RECV", "SIGCOUNT" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfProperty(Example = "REQUEST", Required = false, Description = "Sorted column : STATUS,SESSION,CONNECTION,PARTNER,PROTOCOL,SERVICE,CLIENT,START,END,MACHINE,REQUEST,EXTREF,RETRY,RECV,SIGCOUNT")]
        public string sortedColumn { get; set; } = "REQUEST";

        /// <summary>
        /// Starts as DESC; only ASC and DESC are listed as accepted.
        /// </summary>
        [DataMember]
        [EnsureElementInList(new string[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC (default), DESC")]
        public string sortOrder { get; set; } = "DESC";

        /// <summary>
        /// Range accepts 1 to 1000 inclusive, and the initial value sits at the upper bound.
        /// </summary>
        [DataMember]
        [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
        [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
        public int pageSize { get; set; } = 1000;

        /// <summary>
        /// Page numbers start at 1, not 0: Range rejects 0 and anything above 100000.
        /// </summary>
        [DataMember]
        [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
        [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
        public int currentPage { get; set; } = 1;
    }

    /// <summary>
    /// One job row; start, end and date are plain strings, so their format is set wherever rows are
    /// filled.
    /// </summary>
    public class AdmComJobItem
    {
        public int id { get; set; }

        public string start { get; set; }

        public string end { get; set; }

        public bool recv { get; set; }

        public string status { get; set; }

        public string date { get; set; }

        public string machine { get; set; }

        public string session { get; set; }

        public string connection { get; set; }

        public string retry { get; set; }

        public string partner { get; set; }

        public string service { get; set; }

        public string client { get; set; }

        public string protocol { get; set; }

        public string request { get; set; }

        public string extref { get; set; }

        public int sigcount { get; set; }
    }

    /// <summary>
    /// Pairs one page of AdmComJobItem rows with a separate totalRecords count.
    /// </summary>
    public class AdmComJobListRep : ErrorRep
    {
        public List<AdmComJobItem> list { get; set; }

        public int totalRecords { get; set; }
    }

    /// <summary>
    /// Both codes are Required, so null, empty and whitespace-only values fail, and each is at most
    /// 8 characters. Unlike the filter fields, no character set is enforced.
    /// </summary>
    public class AdmComJobAddReq
    {
        [DataMember]
        [Required]
        [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Session Code.")]
        public string sessioncode { get; set; }

        [DataMember]
        [Required]
        [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "SCT", Required = true, Description = "Connection Code.")]
        public string connectioncode { get; set; }
    }

    /// <summary>
    /// Each reference may hold letters, digits and hyphens, 1 to 18 characters;
    /// "R210908-103600-430" is exactly 18 (1 + 6 + 1 + 6 + 1 + 3). The error text ties the 1000
    /// argument to a maximum item count. Required rejects only a null array, not an empty one.
    /// </summary>
    public class AdmComJobRelaunchReq
    {
        [DataMember]
        [Required]
        [EnsureElementRegularExpression("[A-Za-z0-9\\-]{1,18}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = new string[] { "R210908-103600-430", "R210908-103904-035" }, Required = true, Description = "Reference list")]
        public string[] listref { get; set; }
    }

    /// <summary>
    /// Same reference rules as AdmComJobRelaunchReq.listref.
    /// </summary>
    public class SuspendComJobListReq
    {
        [DataMember]
        [Required]
        [EnsureElementRegularExpression("[A-Za-z0-9\\-]{1,18}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = new string[] { "R210908-103600-430", "R210908-103904-035" }, Required = true, Description = "Reference list")]
        public string[] listref { get; set; }
    }

    /// <summary>
    /// Same reference rules as AdmComJobRelaunchReq.listref.
    /// </summary>
    public class DestroyComJobListReq
    {
        [DataMember]
        [Required]
        [EnsureElementRegularExpression("[A-Za-z0-9\\-]{1,18}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = new string[] { "R210908-103600-430", "R210908-103904-035" }, Required = true, Description = "Reference list")]
        public string[] listref { get; set; }
    }
}

/*
 * Defines the request and reply contracts for administration operations covering generated
 * interface files, output paths, interface generation, transfer history, logs and purge settings.
 * Request classes carry DataAnnotations rules (required fields, regular expressions, length and
 * range limits) and allowed-value lists, plus Swagger metadata, so incoming values can be checked
 * before any handler reads them. The top-level reply classes derive from ErrorRep and are plain
 * holders. The list requests share one shape: an optional filter object, a bGetCount flag, a
 * sortedColumn and sortOrder pair defaulting to descending, and paging through pageSize (1 to
 * 1000, default 1000) and currentPage (1 to 100000, default 1). Every date in these contracts is a
 * string, not a DateTime.
 */
using System;
using System.Runtime.Serialization;
using DevTrends.WCFDataAnnotations;
using Sage.SCDTSCommonLib;
using SwaggerWcf.Attributes;

namespace TorsaTo.BCPADMIN
{

    #region InterfaceFileListReq

    /// <summary>
    /// Optional criteria for narrowing the interface file list. Each field may be omitted. The
    /// RegularExpression checks in DataAnnotations pass null or empty values, so only values that
    /// are actually supplied are tested against the patterns.
    /// </summary>
    public class InterfaceFileListFilter
    {
        /// <summary>
        /// The partner alias must be 1 to 8 letters, digits or underscores. For example, "BNP"
        /// passes, while "BNP-PARIS" fails on both the hyphen and the length.
        /// </summary>
        [DataMember(IsRequired = false)]
        [System.ComponentModel.DataAnnotations.RegularExpression(@"^[a-zA-Z0-9_]{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfPropertyAttribute(Example = "BNP", Required = false, Description = "Partner alias")]
        public string partner { get; set; }

        /// <summary>
        /// The service alias uses the same character set as partner but allows up to 128
        /// characters. "VIR_160" is 7 characters from that set, so it passes.
        /// </summary>
        [DataMember(IsRequired = false)]
        [System.ComponentModel.DataAnnotations.RegularExpression(@"^[a-zA-Z0-9_]{1,128}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfPropertyAttribute(Example = "VIR_160", Required = false, Description = "Service alias")]
        public string service { get; set; }

        /// <summary>
        /// Unlike partner and service, the client alias accepts any characters except a line break,
        /// limited to 1 to 8 of them. A 4-character alias passes, and a 9-character one fails.
        /// </summary>
        [DataMember(IsRequired = false)]
        [System.ComponentModel.DataAnnotations.RegularExpression(@"^.{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfPropertyAttribute(Example = "SAGE", Required = false, Description = "Client alias")]
        public string client { get; set; }

        /// <summary>
        /// The value is kept as a string. DataTypeAttribute only labels it as a date-time and does
        /// not test its form, so the yyyy-MM-dd layout appears only in the Swagger description and
        /// no pattern enforces it.
        /// </summary>
        [DataMember(IsRequired = false)]
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.DateTime)]
        [SwaggerWcfPropertyAttribute(Example = "2020-11-19", Required = false, Description = "Add date from : yyyy-MM-dd for a date")]
        public string from { get; set; }

        /// <summary>
        /// This is the upper bound paired with from. It has the same string form and the same lack
        /// of pattern checking.
        /// </summary>
        [DataMember(IsRequired = false)]
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.DateTime)]
        [SwaggerWcfPropertyAttribute(Example = "2020-11-19", Required = false, Description = "Add date from : yyyy-MM-dd for a date")]
        public string to { get; set; }

        /// <summary>
        /// Because this is a plain bool, a caller that omits it gets false.
        /// </summary>
        [DataMember(IsRequired = false)]
        [SwaggerWcfPropertyAttribute(Example = false, Required = false, Description = "Get generated files from desactivated services interfaces")]
        public bool desactivated { get; set; }
    }

    /// <summary>
    /// Paged query over the generated files of one exit type. Besides the page of rows, bGetCount
    /// asks for a total and bGetFiltersList asks for the partner, service and client lists that
    /// InterfaceFileListRep can carry.
    /// </summary>
    public class InterfaceFileListReq
    {
        /// <summary>
        /// The exit type is required and must be one of the six codes passed to
        /// EnsureElementInList. The identical six-code list is repeated in InterfacePathSaveReq,
        /// InterfaceDeleteAllReq, InterfaceDirectoryValidReq and InterfaceGenerateReq, so adding or
        /// renaming a type means editing all five.
        /// </summary>
        [DataMember]
        [System.ComponentModel.DataAnnotations.Required()]
        [EnsureElementInList(new string[] { "CTM", "RAP", "LCR", "FLUX5", "SEPAMAIL", "CNCI" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfPropertyAttribute(Example = "CTM", Required = true, Description = "List of exit code")]
        public string type { get; set; }
        
        /// <summary>
        /// This is null when the caller sends no filter, so any code reading filter.partner or the
        /// other fields has to test for null first.
        /// </summary>
        [DataMember(IsRequired = false)]
        [SwaggerWcfPropertyAttribute(Required = false, Description = "Data filter")]
        public InterfaceFileListFilter filter { get; set; }

        /// <summary>
        /// Because this is a plain bool, an omitted value reads as false.
        /// </summary>
        [DataMember(IsRequired = false)]
        [SwaggerWcfPropertyAttribute(Example = "false", Required = false, Description = "Get number of files : true or false (default)")]
        public bool bGetCount { get; set; }

        [DataMember(IsRequired = false)]
        [SwaggerWcfPropertyAttribute(Example = "false", Required = false, Description = "Get filters lists : true or false (default)")]
        public bool bGetFiltersList { get; set; }

        /// <summary>
        /// The allowed column codes are given to EnsureElementInList. The initializer makes
        /// DATESOLDE the value held when a constructed request never sets this property.
        /// </summary>
        [DataMember(IsRequired = false)]
        [EnsureElementInList(new string[] { "PARTNER", "SERVICE", "CLIENT", "DATESOLDE", "DATEGEN", "FILENAME", "ID", "EXTREF", "FINAL" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfPropertyAttribute(Example = "LDATESOLDE", Required = false, Description = "Sorted column : CODE (default)")]
        public string sortedColumn { get; set; } = "DATESOLDE";

        /// <summary>
        /// Only ASC or DESC are accepted. The initializer makes DESC the value held when nothing
        /// else is assigned.
        /// </summary>
        [DataMember(IsRequired = false)]
        [EnsureElementInList(new string[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfPropertyAttribute(Example = "ASC", Required = false, Description = "Sort order : ASC, DESC (default)")]
        public string sortOrder { get; set; } = "DESC";

        /// <summary>
        /// Range is inclusive: 1 and 1000 pass, while 0 and 1001 fail. The default of 1000 is
        /// already the maximum.
        /// </summary>
        [DataMember(IsRequired = false)]
        [System.ComponentModel.DataAnnotations.Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
        [SwaggerWcfPropertyAttribute(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
        public int pageSize { get; set; } = 1000;

        /// <summary>
        /// Page numbering starts at 1, not 0. Range rejects 0, and the initializer starts at 1.
        /// </summary>
        [DataMember(IsRequired = false)]
        [System.ComponentModel.DataAnnotations.Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
        [SwaggerWcfPropertyAttribute(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
        public int currentPage { get; set; } = 1;
    }
    #endregion

    #region InterfaceFileListRep

    /// <summary>
    /// One row of the file list reply. Every field is a string except activated.
    /// </summary>
    public class InterfaceFileItem
    {
        public string partner { get; set; }
        public string service { get; set; }
        public string client { get; set; }
        public string id { get; set; }
        public string extref { get; set; }
        public string solde { get; set; }
        public string final { get; set; }
        public string gen { get; set; }
        public string filepath { get; set; }
        public bool activated { get; set; }
    }

    /// <summary>
    /// Reply to InterfaceFileListReq. totalRecords is held apart from list, so a single page of
    /// rows can travel with a larger overall count. For example, a page of 100 rows can sit next to
    /// a totalRecords of 2500.
    /// </summary>
    public class InterfaceFileListRep : ErrorRep
    {
        public int totalRecords { get; set; }
        public string path { get; set; }
        public string workspace { get; set; }

        /// <summary>
        /// These three lists use the LORDENEX.CNTR contract types, whereas each InterfaceFileItem
        /// reports partner, service and client only as plain strings.
        /// </summary>
        public System.Collections.Generic.List<LORDENEX.CNTR.Partner> partners { get; set; }
        public System.Collections.Generic.List<LORDENEX.CNTR.Service> services { get; set; }
        public System.Collections.Generic.List<LORDENEX.CNTR.Client> clients { get; set; }

        /// <summary>
        /// Holds the rows of the current page.
        /// </summary>
        public System.Collections.Generic.List<InterfaceFileItem> list { get; set; }
    }
    #endregion

    #region InterfacePathSaveReq

    /// <summary>
    /// Pairs an exit type with an optional output path. After C# escape processing, the Swagger
    /// example value is %w\BANQUE, with a single backslash.
    /// </summary>
    public class InterfacePathSaveReq
    {
        [DataMember]
        [System.ComponentModel.DataAnnotations.Required()]
        [EnsureElementInList(new string[] { "CTM", "RAP", "LCR", "FLUX5", "SEPAMAIL", "CNCI" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfPropertyAttribute(Example = "CTM", Required = true, Description = "List of exit code")]
        public string type { get; set; }

        /// <summary>
        /// No length or pattern rule applies here. InterfaceGenerateReq, by contrast, requires its
        /// path and caps it at 260 characters.
        /// </summary>
        [DataMember(IsRequired = false)]
        [SwaggerWcfPropertyAttribute(Example = "%w\\BANQUE", Required = false, Description = "Interface output path")]
        public string path { get; set; }
    }
    #endregion

    #region InterfaceDeleteAllReq

    /// <summary>
    /// Carries only the exit type, validated against the same six codes. No other field narrows
    /// what the request covers.
    /// </summary>
    public class InterfaceDeleteAllReq
    {
        [DataMember]
        [System.ComponentModel.DataAnnotations.Required()]
        [EnsureElementInList(new string[] { "CTM", "RAP", "LCR", "FLUX5", "SEPAMAIL", "CNCI" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfPropertyAttribute(Example = "CTM", Required = true, Description = "List of exit code")]
        public string type { get; set; }
    }
    #endregion

    #region InterfaceDirectoryValidReq

    /// <summary>
    /// Has the same two fields and rules as InterfacePathSaveReq: a required exit type and an
    /// optional, unbounded path.
    /// </summary>
    public class InterfaceDirectoryValidReq
    {
        [DataMember]
        [System.ComponentModel.DataAnnotations.Required()]
        [EnsureElementInList(new string[] { "CTM", "RAP", "LCR", "FLUX5", "SEPAMAIL", "CNCI" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfPropertyAttribute(Example = "CTM", Required = true, Description = "List of exit code")]
        public string type { get; set; }

        [DataMember(IsRequired = false)]
        [SwaggerWcfPropertyAttribute(Example = "%w\\BANQUE", Required = false, Description = "Interface output path")]
        public string path { get; set; }
    }

    #endregion

    #region InterfaceDirectoryValidRep

    /// <summary>
    /// Because valid is a plain bool, a reply that never sets it reports false.
    /// </summary>
    public class InterfaceDirectoryValidRep : ErrorRep
    {
        public bool valid { get; set; }
    }
    #endregion

    #region InterfaceGenerateReq
    /// <summary>
    /// Describes one file in a generation request. Both fields are required and length-bounded, and
    /// RequiredAttribute by default also rejects empty or whitespace-only strings.
    /// </summary>
    public class InterfaceFile
    {
        /// <summary>
        /// StringLength sets a maximum of 18 characters and no minimum. The example
        /// "R230221-102010-222" uses exactly 18: 7, then a hyphen, 6, a hyphen and 3.
        /// </summary>
        [DataMember]
        [System.ComponentModel.DataAnnotations.Required()]
        [System.ComponentModel.DataAnnotations.StringLength(18, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfPropertyAttribute(Example = "R230221-102010-222", Required = true, Description = "Reference")]
        public string reference { get; set; }

        /// <summary>
        /// The cap of 260 characters is the same number as the classic Windows MAX_PATH limit. The
        /// example is a full absolute path.
        /// </summary>
        [DataMember]
        [System.ComponentModel.DataAnnotations.Required()]
        [System.ComponentModel.DataAnnotations.StringLength(260, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfPropertyAttribute(Example = "C:\\Program Files\\Sage\\BCP\\Wkspace\\Vfs\\VIR160\\ARCHIVE\\BNO.d0", Required = true, Description = "Deposit file name")]
        public string depfilename { get; set; }
    }

    /// <summary>
    /// Request to generate interface output of one exit type from a list of files into a path. The
    /// overwrite and firsttry flags travel with it.
    /// </summary>
    public class InterfaceGenerateReq
    {
        [DataMember]
        [System.ComponentModel.DataAnnotations.Required()]
        [EnsureElementInList(new string[] { "CTM", "RAP", "LCR", "FLUX5", "SEPAMAIL", "CNCI" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfPropertyAttribute(Example = "CTM", Required = true, Description = "List of exit code")]
        public string type { get; set; }

        /// <summary>
        /// Here the path is Required and limited to 260 characters, unlike the optional, unbounded
        /// path of InterfacePathSaveReq and InterfaceDirectoryValidReq.
        /// </summary>
        [DataMember]
        [System.ComponentModel.DataAnnotations.Required()]
        [System.ComponentModel.DataAnnotations.StringLength(260, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfPropertyAttribute(Example = "%w\\BANQUE", Required = false, Description = "Interface output path")]
        public string path { get; set; }

        /// <summary>
        /// Required on a list only rejects null, so an empty list passes this check. Each
        /// InterfaceFile element carries its own annotations.
        /// </summary>
        [DataMember]
        [System.ComponentModel.DataAnnotations.Required()]
        public System.Collections.Generic.List<InterfaceFile> files { get; set; }
        
        /// <summary>
        /// Required never fails on a bool, because it cannot be null. An omitted value reads as
        /// false.
        /// </summary>
        [DataMember]
        [System.ComponentModel.DataAnnotations.Required()]
        [SwaggerWcfPropertyAttribute(Example = false, Required = false, Description = "Overwrite output path")]
        public bool overwrite { get; set; }
        
        /// <summary>
        /// The initializer makes true the value held by a newly constructed request, so a caller
        /// has to set this to false explicitly to mark a later attempt.
        /// </summary>
        [DataMember]
        [System.ComponentModel.DataAnnotations.Required()]
        [SwaggerWcfPropertyAttribute(Example = false, Required = false, Description = "First try")]
        public bool firsttry { get; set; } = true;
    }

    #endregion

    #region InterfaceGenerateRep
    /// <summary>
    /// Reply to InterfaceGenerateReq: a single string result, alongside whatever ErrorRep holds.
    /// </summary>
    public class InterfaceGenerateRep : ErrorRep
    {
        public string result { get; set; }
    }
    #endregion

    #region HstListReq

    /// <summary>
    /// Optional criteria for the history list. The partner, service and client patterns match those
    /// of InterfaceFileListFilter.
    /// </summary>
    public class HstListFilter
    {
        [DataMember(IsRequired = false)]
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.DateTime)]
        [SwaggerWcfPropertyAttribute(Example = "2020-11-19", Required = false, Description = "history date from : yyyy-MM-dd for a date")]
        public string from { get; set; }

        /// <summary>
        /// The description marks this bound as excluded. From 2020-11-19 to 2020-11-20 therefore
        /// covers one day of history.
        /// </summary>
        [DataMember(IsRequired = false)]
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.DateTime)]
        [SwaggerWcfPropertyAttribute(Example = "2020-11-20", Required = false, Description = "history date to (excluded) : yyyy-MM-dd for a date")]
        public string to { get; set; }

        [DataMember(IsRequired = false)]
        [System.ComponentModel.DataAnnotations.RegularExpression(@"^[a-zA-Z0-9_]{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfPropertyAttribute(Example = "BNP", Required = false, Description = "Partner alias")]
        public string partner { get; set; }

        /// <summary>
        /// Unlike the other enumerated fields, the protocol is checked by
        /// EnsureElementInProtocolList, which takes no inline list of values here.
        /// </summary>
        [DataMember(IsRequired = false)]
        [EnsureElementInProtocolList(ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfPropertyAttribute(Example = "ebics", Required = false, Description = "Protocole")]
        public string protocol { get; set; }

        [DataMember(IsRequired = false)]
        [System.ComponentModel.DataAnnotations.RegularExpression(@"^[a-zA-Z0-9_]{1,128}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfPropertyAttribute(Example = "VIR_160", Required = false, Description = "Service alias")]
        public string service { get; set; }

        [DataMember(IsRequired = false)]
        [System.ComponentModel.DataAnnotations.RegularExpression(@"^.{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfPropertyAttribute(Example = "SAGE", Required = false, Description = "Client alias")]
        public string client { get; set; }

        /// <summary>
        /// The machine name is limited to 128 characters, with no pattern.
        /// </summary>
        [DataMember(IsRequired = false)]
        [System.ComponentModel.DataAnnotations.StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfPropertyAttribute(Example = "machine1", Required = false, Description = "Machine name")]
        public string machine { get; set; }

        /// <summary>
        /// Only the three lowercase codes ok, nok and wait are listed for EnsureElementInList.
        /// </summary>
        [DataMember(IsRequired = false)]
        [EnsureElementInList(new string[] { "ok", "nok", "wait" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfPropertyAttribute(Example = "nok", Required = true, Description = "History event type : info, error or wait")]
        public string status { get; set; }
    }

    /// <summary>
    /// Paged query over history entries. It follows the same filter, count, sort and paging shape
    /// as InterfaceFileListReq but has no bGetFiltersList flag. The filter lists come from
    /// AdmHistoryFiltersRep instead.
    /// </summary>
    public class HstListReq
    {
        [DataMember(IsRequired = false)]
        [SwaggerWcfPropertyAttribute(Required = false, Description = "Data filter")]
        public HstListFilter filter { get; set; }

        [DataMember(IsRequired = false)]
        [SwaggerWcfPropertyAttribute(Example = "false", Required = false, Description = "Get number of files : true or false (default)")]
        public bool bGetCount { get; set; }

        
        /// <summary>
        /// The allowed sort column codes are listed here. The initializer makes LDATE the default
        /// column, and with sortOrder's DESC default an unconfigured request is sorted descending
        /// on that column.
        /// </summary>
        [DataMember(IsRequired = false)]
        [EnsureElementInList(new string[] { "STATUS", "LDATE", "REQUEST", "EXTREF", "PARTNER", "PROTOCOL", "SERVICE", "CLIENT", "MACHINE" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfPropertyAttribute(Example = "ID", Required = false, Description = "Sorted column : STATUS, LDATE, REQUEST, EXTREF, PARTNER, PROTOCOL, SERVICE, CLIENT, MACHINE")]
        public string sortedColumn { get; set; } = "LDATE";

        [DataMember(IsRequired = false)]
        [EnsureElementInList(new string[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfPropertyAttribute(Example = "ASC", Required = false, Description = "Sort order : ASC (default), DESC")]
        public string sortOrder { get; set; } = "DESC";

        /// <summary>
        /// Paging rules are the same as in the other list requests: 1 to 1000 rows per page,
        /// defaulting to the maximum.
        /// </summary>
        [DataMember(IsRequired = false)]
        [System.ComponentModel.DataAnnotations.Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
        [SwaggerWcfPropertyAttribute(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
        public int pageSize { get; set; } = 1000;

        /// <summary>
        /// The page index is 1-based, from 1 to 100000.
        /// </summary>
        [DataMember(IsRequired = false)]
        [System.ComponentModel.DataAnnotations.Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
        [SwaggerWcfPropertyAttribute(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
        public int currentPage { get; set; } = 1;
    }

    #endregion

    #region HstListRep
    /// <summary>
    /// One history entry as returned in HstListRep. Dates such as date, beginproc and endproc are
    /// strings, and the byte and record counters are 32-bit ints.
    /// </summary>
    public class HstInfo
    {
        public string date { get; set; }
        public string status { get; set; }
        public string machine { get; set; }
        public string request { get; set; }
        public string extref { get; set; }
        public string partner { get; set; }
        public string protocol { get; set; }
        public string service { get; set; }
        public string client { get; set; }

        public string description { get; set; }
        public string description2 { get; set; }
        public string trace { get; set; }
        public int sentio { get; set; }
        public int sentbytes { get; set; }
        public int recvio { get; set; }
        public int recvbytes { get; set; }
        public int recordcount { get; set; }
        public int filelength { get; set; }
        public string deviceptcname { get; set; }
        public string devicentwname { get; set; }
        public string session { get; set; }
        /// <summary>
        /// Boolean is System.Boolean, the same type as bool.
        /// </summary>
        public Boolean recv { get; set; }
        public string priority { get; set; }
        public string beginproc { get; set; }
        public string endproc { get; set; }
        public string ptcinfo { get; set; }
    }
    
    /// <summary>
    /// Reply to HstListReq. It holds the page of entries in list and the overall count in
    /// totalRecords.
    /// </summary>
    public class HstListRep : ErrorRep
    {
        public System.Collections.Generic.List<HstInfo> list { get; set; }
        public int totalRecords { get; set; }
    }
    #endregion

    #region AdmHistoryFiltersRep
    /// <summary>
    /// Supplies the values for building history filters: contract entries as AdmComJobPartnerItem
    /// and machine names as plain strings.
    /// </summary>
    public class AdmHistoryFiltersRep : ErrorRep
    {
        public System.Collections.Generic.List<AdmComJobPartnerItem> contracts { get; set; }
        public System.Collections.Generic.List<string> machines { get; set; }
    }
    #endregion

    #region EbicsPsrInfoReq
    /// <summary>
    /// Asks for one entry by reference. The reference follows the same 18-character rule as
    /// InterfaceFile.reference.
    /// </summary>
    public class EbicsPsrInfoReq
    {
        [DataMember]
        [System.ComponentModel.DataAnnotations.Required()]
        [System.ComponentModel.DataAnnotations.StringLength(18, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfPropertyAttribute(Example = "R230221-102010-222", Required = true, Description = "Reference")]
        public string reference { get; set; }
    }

    #endregion

    #region EbicsPsrInfoRep
    /// <summary>
    /// Carries a status and a message as strings, alongside whatever ErrorRep holds.
    /// </summary>
    public class EbicsPsrInfoRep : ErrorRep
    {
        public string status { get; set; }
        public string message { get; set; }
    }
    #endregion

    #region AdmHistoryListPurgeReq

    /// <summary>
    /// Purge request for history. The date is required, while partner and service are optional and
    /// use the same patterns as in the filters.
    /// </summary>
    public class AdmHistoryListPurgeReq
    {
        /// <summary>
        /// Required rejects a missing or blank date string. As in the filters, the yyyy-MM-dd form
        /// appears only in the description.
        /// </summary>
        [DataMember]
        [System.ComponentModel.DataAnnotations.Required()]
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.DateTime)]
        [SwaggerWcfPropertyAttribute(Example = "2024-11-19", Required = true, Description = "Purge date : yyyy-MM-dd for a date")]
        public string date { get; set; }

        [DataMember(IsRequired = false)]
        [System.ComponentModel.DataAnnotations.RegularExpression(@"^[a-zA-Z0-9_]{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfPropertyAttribute(Example = "BNP", Required = false, Description = "Partner alias")]
        public string partner { get; set; }

        [DataMember(IsRequired = false)]
        [System.ComponentModel.DataAnnotations.RegularExpression(@"^[a-zA-Z0-9_]{1,128}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfPropertyAttribute(Example = "VIR_160", Required = false, Description = "Service alias")]
        public string service { get; set; }
    }
    #endregion

    #region AdmHistoryTraceFileReq

    /// <summary>
    /// Identifies one trace file by a reference and a trace file name. Both are required.
    /// </summary>
    public class AdmHistoryTraceFileReq
    {
        [DataMember]
        [System.ComponentModel.DataAnnotations.Required()]
        [System.ComponentModel.DataAnnotations.StringLength(18, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfPropertyAttribute(Example = "R230221-102010-222", Required = true, Description = "Reference")]
        public string reference { get; set; }

        /// <summary>
        /// The name must start with RQS, followed by five hexadecimal groups of 8, 4, 4, 4 and 12
        /// digits separated by hyphens. It must end with any one character followed by tmp, which
        /// the example fills with a dot.
        /// </summary>
        [DataMember]
        [System.ComponentModel.DataAnnotations.Required()]
        [System.ComponentModel.DataAnnotations.RegularExpression(@"^RQS[0-9A-Fa-f]{8}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{12}.tmp$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfPropertyAttribute(Example = "RQS0ed60403-9ef1-4a60-a709-20dfb6514d94.tmp", Required = true, Description = "Trace filename")]
        public string trace { get; set; }
    }

    #endregion

    #region AdmHistoryTraceFileRep
    /// <summary>
    /// Reply carrying the trace file's content as a string.
    /// </summary>
    public class AdmHistoryTraceFileRep : ErrorRep
    {
        /// <summary>
        /// filecontent is a public field rather than an auto-property, unlike most members in these
        /// contracts.
        /// </summary>
        public string filecontent;
    }
    #endregion

    #region LogListReq

    /// <summary>
    /// Optional criteria for the log list. Each field is a string, and each has only a length cap
    /// or a date-time label.
    /// </summary>
    public class LogListFilter
    {
        [DataMember(IsRequired = false)]
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.DateTime)]
        [SwaggerWcfPropertyAttribute(Example = "2020-11-19", Required = false, Description = "Create log date from : yyyy-MM-dd for a date")]
        public string searchcreatedatefrom { get; set; }

        /// <summary>
        /// The description marks this bound as excluded, just like HstListFilter.to.
        /// </summary>
        [DataMember(IsRequired = false)]
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.DateTime)]
        [SwaggerWcfPropertyAttribute(Example = "2020-11-20", Required = false, Description = "Create log date to (excluded) : yyyy-MM-dd for a date")]
        public string searchcreatedateto { get; set; }

        [DataMember(IsRequired = false)]
        [System.ComponentModel.DataAnnotations.StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfPropertyAttribute(Example = "XRT", Required = false, Description = "User code")]
        public string searchuser { get; set; }

        [DataMember(IsRequired = false)]
        [System.ComponentModel.DataAnnotations.StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfPropertyAttribute(Example = "machine1", Required = false, Description = "Machine name")]
        public string searchmachine { get; set; }

        /// <summary>
        /// The module name is capped at 9 characters. "COM" in the example uses 3.
        /// </summary>
        [DataMember(IsRequired = false)]
        [System.ComponentModel.DataAnnotations.StringLength(9, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfPropertyAttribute(Example = "COM", Required = false, Description = "Module name")]
        public string searchmodule { get; set; }

        /// <summary>
        /// The free-text search on logged information is capped at 250 characters.
        /// </summary>
        [DataMember(IsRequired = false)]
        [System.ComponentModel.DataAnnotations.StringLength(250, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfPropertyAttribute(Example = "ref", Required = false, Description = "Informations logged")]
        public string searchlabel { get; set; }
    }

    /// <summary>
    /// Paged query over log entries. It has the same count, sort and paging shape as HstListReq.
    /// </summary>
    public class LogListReq
    {
        [DataMember(IsRequired = false)]
        [SwaggerWcfPropertyAttribute(Required = false, Description = "Data filter")]
        public LogListFilter filter { get; set; }

        [DataMember(IsRequired = false)]
        [SwaggerWcfPropertyAttribute(Example = "false", Required = false, Description = "Get number of files : true or false (default)")]
        public bool bGetCount { get; set; }

        /// <summary>
        /// The allowed sort column codes are listed here. The initializer makes DATE the default,
        /// and results are sorted descending unless sortOrder is changed.
        /// </summary>
        [DataMember(IsRequired = false)]
        [EnsureElementInList(new string[] { "DATE", "TYPE", "USER", "MACHINE", "MODULE", "LABEL" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfPropertyAttribute(Example = "ID", Required = false, Description = "Sorted column : DATECREA, TYPE, USER, MACHINE, MODULE, LABEL")]
        public string sortedColumn { get; set; } = "DATE";

        [DataMember(IsRequired = false)]
        [EnsureElementInList(new string[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfPropertyAttribute(Example = "ASC", Required = false, Description = "Sort order : ASC (default), DESC")]
        public string sortOrder { get; set; } = "DESC";

        [DataMember(IsRequired = false)]
        [System.ComponentModel.DataAnnotations.Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
        [SwaggerWcfPropertyAttribute(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
        public int pageSize { get; set; } = 1000;

        [DataMember(IsRequired = false)]
        [System.ComponentModel.DataAnnotations.Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
        [SwaggerWcfPropertyAttribute(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
        public int currentPage { get; set; } = 1;
    }

    #endregion

    #region LogListRep
    /// <summary>
    /// One log entry, with every field as a string, including the creation date.
    /// </summary>
    public class LogInfo
    {
        public string datecrea { get; set; }
        public string type { get; set; }
        public string user { get; set; }
        public string machine { get; set; }
        public string module { get; set; }
        public string label { get; set; }
    }

    /// <summary>
    /// Reply to LogListReq, holding the page of entries and the overall count.
    /// </summary>
    public class LogListRep : ErrorRep
    {
        public System.Collections.Generic.List<LogInfo> list { get; set; }
        public int totalRecords { get; set; }
    }
    #endregion

    #region LogFiltersRep
    /// <summary>
    /// Supplies the value lists for building log filters.
    /// </summary>
    public class LogFiltersRep : ErrorRep
    {
        /// <summary>
        /// users is declared as a public field, while modules and machines are properties.
        /// </summary>
        public System.Collections.Generic.List<string> users;
        public System.Collections.Generic.List<string> modules { get; set; }
        public System.Collections.Generic.List<string> machines { get; set; }
    }
    #endregion


    #region AdmLogListPurgeReq

    /// <summary>
    /// Purge request for logs. Unlike AdmHistoryListPurgeReq, it carries only the required date,
    /// with no partner or service.
    /// </summary>
    public class AdmLogListPurgeReq
    {
        [DataMember]
        [System.ComponentModel.DataAnnotations.Required()]
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.DateTime)]
        [SwaggerWcfPropertyAttribute(Example = "2024-11-19", Required = true, Description = "Purge date : yyyy-MM-dd for a date")]
        public string date { get; set; }
    }
    #endregion

    #region AdmPurgeSettingReq
    /// <summary>
    /// Selects which purge setting to read: "log" or "hst".
    /// </summary>
    public class AdmPurgeSettingReq
    {
        [DataMember]
        [System.ComponentModel.DataAnnotations.Required()]
        [EnsureElementInList(new string[] { "log", "hst" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfPropertyAttribute(Example = "log", Required = true, Description = "Purge type : hst or log")]
        public string type { get; set; }
    }
    #endregion

    #region AdmPurgeSettingRep
    /// <summary>
    /// Holds the number of days kept for the requested purge type.
    /// </summary>
    public class AdmPurgeSettingRep : ErrorRep
    {
        public int nbDaysToKeep { get; set; }
    }
    #endregion

    #region AdmSavePurgeSettingReq
    /// <summary>
    /// Saves the retention setting for one purge type. The type uses the same two allowed values as
    /// AdmPurgeSettingReq.
    /// </summary>
    public class AdmSavePurgeSettingReq
    {
        [DataMember]
        [System.ComponentModel.DataAnnotations.Required()]
        [EnsureElementInList(new string[] { "log", "hst" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfPropertyAttribute(Example = "log", Required = true, Description = "Purge type : hst or log")]
        public string type { get; set; }

        /// <summary>
        /// Required cannot fail on an int, and there is no Range annotation, so any int value,
        /// including zero or a negative number, passes the annotations shown here.
        /// </summary>
        [DataMember]
        [System.ComponentModel.DataAnnotations.Required()]
        [SwaggerWcfPropertyAttribute(Example = 120, Required = true, Description = "Purge setting")]
        public int nbDaysToKeep { get; set; }
    }
    #endregion
}

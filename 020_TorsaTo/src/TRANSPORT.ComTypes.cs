/*
 * Declares the request, filter and reply data types used by the operations of a partial WCF
 * service class. ValidateDataAnnotationsBehavior makes WCF check the data-annotation attributes on
 * incoming request objects before the operations run, and SwaggerWcf publishes their descriptions
 * under the given path. Request types expose DataMember properties constrained by length limits,
 * numeric ranges, regular expressions and fixed value lists. The list requests share one shape: an
 * optional filter, boolean flags for extra output, a sort column and order, and 1-based paging.
 * Reply types are plain public fields, each with an error member next to its result data.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using DevTrends.WCFDataAnnotations;
using System.ComponentModel.DataAnnotations;

using SwaggerWcf;
using SwaggerWcf.Attributes;
using HST = LORDENEX.HST;
using Sage.SCDTSCommonLib;

#endregion

namespace TorsaTo
{
    #region Objets Necessaires à la webservice

    [ValidateDataAnnotationsBehavior]
    [SwaggerWcf("/LORDENEX")]
    public partial class TRANSPORT : ITRANSPORT
    {
        //
        // DTO definitions
        //
        // HstPayTrnListReq
        // HstPayTrnListRep

        public partial class HstPayTrnListFilter
        {
            /// <summary>
            /// First amount comparison. It admits all five operators from the list, so it can
            /// express equality as well as a lower or upper bound on searchamount1.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "=", "<", "<=", ">", ">=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = ">", Required = false, Description = "Amount 1 type")]
            public string searchamount1type { get; set; }

            /// <summary>
            /// The amount travels as text. DataType(Currency) only tags the value and does no
            /// parsing, so a malformed amount passes validation here and must be handled wherever
            /// the filter is applied.
            /// </summary>
            [DataMember]
            [DataType(DataType.Currency)]
            [SwaggerWcfProperty(Example = "-2000.32", Required = false, Description = "Amount 1")]
            public string searchamount1 { get; set; }

            /// <summary>
            /// Only "&lt;" and "&lt;=" are listed for the second comparison, so searchamount2 can
            /// only cap values from above. A range is therefore built with the first operator as
            /// the lower side, as in the examples: greater than the first amount and at most the
            /// second.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "<", "<=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "<=", Required = false, Description = "Amount 2 type")]
            public string searchamount2type { get; set; }

            /// <summary>
            /// Same text-only handling as searchamount1: the Currency tag performs no numeric
            /// check.
            /// </summary>
            [DataMember]
            [DataType(DataType.Currency)]
            [SwaggerWcfProperty(Example = "4000.54", Required = false, Description = "Amount 2")]
            public string searchamount2 { get; set; }

            /// <summary>
            /// The date is a string. DataType(DateTime) checks nothing, so the yyyy-MM-dd form
            /// named in the description is not enforced by any attribute shown.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Execution date from : yyyy-MM-dd for a date")]
            public string searchdateexecfrom { get; set; }

            /// <summary>
            /// Its description marks this bound as excluded. A single-day window therefore uses
            /// that day as the start and the following day as this end, as the two examples do.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Execution date to (excluded) : yyyy-MM-dd for a date")]
            public string searchdateexecto { get; set; }
        }

        /// <summary>
        /// Property initializers give a request built without these values a POSITION/ASC sort, a
        /// page size of 1000 and page 1. Each default already satisfies its own attribute.
        /// </summary>
        public class HstPayTrnListReq
        {
            /// <summary>
            /// The filter has no Required attribute, so null is accepted and means no filter
            /// criteria are sent.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public HstPayTrnListFilter filter { get; set; }

            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of transports : true or false (default)")]
            public bool bGetCount { get; set; }

            /// <summary>
            /// Only the eight listed column names are admitted. A column outside the list makes the
            /// request fail validation before the operation runs.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] {
                "POSITION",
                "HPREF",
                "ACCOUNT",
                "OTHERACCOUNT",
                "AMOUNT",
                "REFERENCE",
                "URGENT",
                "DATEEXEC"
            }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "REFERENCE", Required = false, Description = "Sorted column : POSITION (default), HPREF, ACCOUNT, OTHERACCOUNT, AMOUNT, REFERENCE, URGENT, DATEEXEC")]
            public string sortedColumn { get; set; } = "POSITION";

            /// <summary>
            /// The default here is ascending, while TrsprtComListReq defaults to descending.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] {
                "ASC",
                "DESC"
            }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC (default), DESC")]
            public string sortOrder { get; set; } = "ASC";

            /// <summary>
            /// The range is inclusive, so 0 or 1001 fails validation. Because the type is int, the
            /// value can never be null and always goes through this check.
            /// </summary>
            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;

            /// <summary>
            /// The page number is 1-based. The largest combination, 1000 rows per page at page
            /// 100000, spans 100,000,000 rows, which still fits in an int.
            /// </summary>
            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;
        }

        /// <summary>
        /// Reply fields carry no validation or Swagger attributes. They are filled on the server
        /// and returned, not checked.
        /// </summary>
        public class HstPayTrnListRep
        {
            public Erreur error;

            public List<HST.HstTrn> hsttrnlist;

            public int totalRecords;
        }

        // TrsprtComListReq
        // TrsprtComListRep
        // TrsprtSessionListReq
        // TrsprtSessionListRep
        // TrsprtAddJobReq
        // TrsprtAddJobRep
        // TrsprtSendFileReq
        // TrsprtSendFileRep
        // TrsprtFollowFileReq
        // TrsprtFollowFileRep
        // TrsprtGetFileReceivedReq
        // TrsprtGetFileReceivedRep
        // HstStmtListReq

        public class TrsprtComListFilter
        {
            /// <summary>
            /// StringLength sets only a maximum. Null and empty values pass, and a nine-character
            /// value is rejected.
            /// </summary>
            [DataMember]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SCT", Required = false, Description = "Service name")]
            public string searchservice { get; set; }

            [DataMember]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SAGE", Required = false, Description = "Entity name")]
            public string searchentity { get; set; }

            [DataMember]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "BNP", Required = false, Description = "Bank code by truncating")]
            public string searchbankcode { get; set; }

            /// <summary>
            /// Same eight-character cap as searchbankcode. The two are separate fields, so each is
            /// checked on its own.
            /// </summary>
            [DataMember]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "BNP", Required = false, Description = "Bank code")]
            public string searchbankcodeeext { get; set; }

            /// <summary>
            /// The status is sent as text from "0" to "10", while each returned Com row carries
            /// statuscode as an int.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "3", Required = false, Description = "Status : 0 (Waiting), 1 (Transfering), 2 (Suspended), 3 (Failed), 4 (Transfered), 5 (WaitingForAck), 6 (Ack), 7 (Deleted), 8 (NAck), 9 (Unexpected), 10 (Duplicated)")]
            public string searchstatus { get; set; }

            /// <summary>
            /// This reference allows up to 255 characters, far longer than the eight-character code
            /// fields.
            /// </summary>
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "REFEXT", Required = false, Description = "External Reference")]
            public string searchrefext { get; set; }

            /// <summary>
            /// The example includes a time of day. As with the other DataType fields, no format is
            /// enforced here.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19 10:12:13", Required = false, Description = "Status date from : yyyy-MM-dd for a date")]
            public string searchstatusdatefrom { get; set; }

            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20 11:20:13", Required = false, Description = "Status date to : yyyy-MM-dd for a date")]
            public string searchstatusdateto { get; set; }
        }

        /// <summary>
        /// Unlike HstPayTrnListReq, this request adds a filter-lists flag, a mandatory PAY/STMT
        /// type and different sort defaults (STATUSDATE, DESC).
        /// </summary>
        public class TrsprtComListReq
        {
            /// <summary>
            /// This field has no DataMember or validation attributes, so no annotation check
            /// applies to it.
            /// </summary>
            public WidgetParams widgetparams;

            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public TrsprtComListFilter filter { get; set; }

            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of transports : true or false (default)")]
            public bool bGetCount { get; set; }

            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; }

            /// <summary>
            /// Required rejects null, empty and whitespace-only strings, and the list then limits
            /// the value to PAY or STMT. The PAY initializer means a request object built without a
            /// type still validates.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new string[] {
                "PAY",
                "STMT"
            }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "PAY", Required = false, Description = "PAY : communication payment, STMT : communication statement")]
            public string type { get; set; } = "PAY";

            /// <summary>
            /// Eight column names are admitted, and STATUSDATE is the default.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] {
                "SERVICE",
                "PARTNER",
                "CLIENT",
                "REFERENCE",
                "STATUSCODE",
                "STATUSDATE",
                "EXTREF",
                "PROTOCOL"
            }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "SERVICE", Required = false, Description = "Sorted column : SERVICE, PARTNER, CLIENT, PROTOCOL, EXTREF, STATUSCODE, STATUSDATE (default)")]
            public string sortedColumn { get; set; } = "STATUSDATE";

            /// <summary>
            /// The default here is descending, the reverse of HstPayTrnListReq.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] {
                "ASC",
                "DESC"
            }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC, DESC (default)")]
            public string sortOrder { get; set; } = "DESC";

            /// <summary>
            /// Same inclusive 1 to 1000 bound and 1000 default as the other paged requests.
            /// </summary>
            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;

            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;
        }

        public class ComStatus
        {
            public string date;
            public string code;
        }

        /// <summary>
        /// One row of the communications list in TrsprtComListRep. Every member is text except
        /// statuscode.
        /// </summary>
        public class Com
        {
            public string service;
            public string partner;
            public string client;
            public string fileid;
            public string reference;
            public int statuscode;
            public string statusdate;
            public string protocol;
            public string extref;
            public string statuserror;
        }

        /// <summary>
        /// Besides the paged rows and totalRecords, this reply has room for service and entity
        /// lists next to comlist.
        /// </summary>
        public class TrsprtComListRep
        {
            public Erreur error;

            public List<Com> comlist;

            public int totalRecords;

            public List<HST.Service> servicelist;
            public List<HST.Entity> entitylist;
        }

        public class Connection
        {
            public string conncode;
            public string partnercode;
            public string protocolecode;
            public string servicecode;
            public string clientcode;
            public int sens;
            public int sign;
        }

        /// <summary>
        /// Groups the Connection entries under a single sessioncode.
        /// </summary>
        public class Session
        {
            public string sessioncode;
            public List<Connection> connections;
        }

        public class TrsprtSessionListRep
        {
            public Erreur error;
            public List<Session> sessions;
        }

        public class TrsprtSessionListReq
        {
            public WidgetParams widgetparams;
        }

        /// <summary>
        /// Both codes are Required and capped at eight characters, so an empty or nine-character
        /// code fails before the operation runs. The type follows the same PAY/STMT rule as
        /// TrsprtComListReq.
        /// </summary>
        public class TrsprtAddJobReq
        {
            public WidgetParams widgetparams;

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

            [DataMember]
            [Required]
            [EnsureElementInList(new string[] {
                "PAY",
                "STMT"
            }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "PAY", Required = false, Description = "PAY : communication payment, STMT : communication statement")]
            public string type { get; set; } = "PAY";
        }

        public class TrsprtAddJobRep
        {
            public Erreur error;
        }

        /// <summary>
        /// Every member except authdupfile is Required, so a send request must name the session,
        /// connection, reference, file name, compression mode and data.
        /// </summary>
        public class TrsprtSendFileReq
        {
            public WidgetParams widgetparams;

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

            [DataMember]
            [Required]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "my reference", Required = true, Description = "Reference.")]
            public string reference { get; set; }

            /// <summary>
            /// A plain bool with no attribute. Omitting it leaves the C# default of false.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "true", Required = false, Description = "Authorise duplicate file.")]
            public bool authdupfile { get; set; }

            [DataMember]
            [Required]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "sct.xml", Required = true, Description = "File name to add.")]
            public string filename { get; set; }

            /// <summary>
            /// Required together with the list means the compression mode must be exactly one of
            /// None, Deflate or Gzip. The description ties it to how filedata is encoded.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new string[] {
                "None",
                "Deflate",
                "Gzip"
            }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "Gzip", Required = true, Description = "file data compression mode : None, Deflate or Gzip")]
            public string filedatacompression { get; set; }

            /// <summary>
            /// RegularExpressionAttribute succeeds only when the match spans the whole value. The
            /// data must therefore consist solely of letters, digits, '+', '/' and '='. Line
            /// breaks, spaces and the URL-safe '-' and '_' are rejected. The pattern checks
            /// characters only, not the length or where padding appears.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "H4sIAAAAAAAA/+1a3XKiShC+36egvE+YAUW0CFsImLilaAGe2spdFvCnSjALk7832vMc58VOD4gOoBsrGjfZMlaU6enu6enp/j6wVL4+hwvuMYiT+TK6quFLVOOCyFv682h6VXsgkwu59lX9ohhL7yEMIsKBepTATBy158mynRA//RQQEoQ2CbxZ+znx2/d38+gSIRn+waVQy8xgan5VmxFy3+b5p6enyyfxchlPeTDG/PdB3/FmQQiWCbmLvKCmfuE4RU9IGBuxR4wfpBfNSUSlIL+O72/8OBvAcJBMe77qaNemozmiICNwqfCZNNfR48AgbqgKCAsXGF8IoovkNkJtJCt8PpkrWz+GE/c5URsKn1+u/ZB44TyEKpZbYLca5JM0xumIvOQC6irMAwNfITMBti/DiR0katdOPa1GuS++6Ezh2U0roxASMlkrZ0PYrogg5vWImR4QXzWMdI5elneKd++0gaobBS/uPRMAiJxHr/+42AioBzgUc6SBuc8o8mVNpe8tenDucVi21oe2Wbbeoqw4wU/3XrX1MWQyu15nsRypYgc/fX25WJDIIJtqgCIoTKyT4JN462ly//1LX+yh0kg32qmp5nmEMe/5hR32OpoFp9+URKjYOsKiSC/oX0PAMqpDDVANZvOsA0X3XlSTbpleFGJgl83imLJhdOcRTWFUCqfT09WONdK69mik8HTErFy1WS218ayMFyQkOzNWTFVFV9Fn8bQTq07f/AdcZ4N8boUB7nOx5mihl1JKSwNkA80yNLdhm13aSJmM1TMj313CG4ixDC3DjJlNl/yn3n0tJBxk/KoGua+l3ZGLGc11wIVVB5FP7AXxC7tYz2zCBvDKxkUlgwwnzjSCnGV1iy5wU+E30qK2FvphBEDgq5O7RRIo/EbAxsTvCCqtGwDlMKjEURbQk4gfK/GmE0Myi6vizEnXxsLt7S0WxHpDKhY3o5jGYIXb5tKFATlXMJNdb/PB73Si8NsipL6qGyqHmHVAJUdwJNXTV2BcbMOdjbhqRe271tnSitubMV21vEK6ZsGSduPI1HsD0+J0zb0x7Z5lckVmoklNyELzywVFOWpNVsWAKgZZNOXtF9BwSyFtEBELjbqMhFZLXiEibsAdhVRGxAom8tV1MljaLxUljuYrpszZrvslJ9xXqVk6NjVj8ZNQc9d23JNR87twMpakltBoNs+cfCAnY3E0HNvOmO7nVWaWD2Bm2hzHZmbqcy9qhrrFn5uam2dq/vPUfGbm0zBz803MLP6GmQXpk1DziZ+af9HXmaE/NENL+z02tw4hZ+kdyFnan5yFMzn/reSs650RbUbjm3VkftYcZ6jDG2fqN5oF7clZQ4sbaLZe/iowS/EH4GoJNSk2tloNhFtNUZZEQUTH5erdWXkTZx+AW8g29T1wSzoEt97h6z7qc0/cQq0zbv2tuHWyh4ryHViW1w8AVh/zwYLe/RYeHLIVAGR8leI+54xtrj+0rseAEByuIx1un0zbtHST6/euLZMTfqOSaYivO6kXVCDONAAm8GKQR4ZWwcV7IGvzIGR9D2gVzreEjOIZWs/QekJord4Vv+F7G0hQ9VcgYLT6TYr6P4qK/Z/FIgAA", Required = true, Description = "File data b64 encoded.")]
            public string filedata { get; set; }
        }

        /// <summary>
        /// Besides the error member, this reply returns a single id string for the sent file.
        /// </summary>
        public class TrsprtSendFileRep
        {
            public Erreur error;
            public string id { get; set; }
        }

        /// <summary>
        /// One status entry in TrsprtFollowFileRep.status. It mixes public fields (id, reference,
        /// childid) with auto-properties (state, timestate).
        /// </summary>
        public class FileStatusItemResponse
        {
            public string id;
            public string state { get; set; }
            public string timestate { get; set; }
            public string reference;
            public string childid;
        }

        public class TrsprtFollowFileReq
        {
            public WidgetParams widgetparams;

            /// <summary>
            /// The whole value must be 1 to 50 letters, digits or hyphens. A 36-character
            /// hyphenated GUID like the example fits, but braces or a 51st character fail.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[A-Za-z0-9\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC", Required = true, Description = "It is an guid")]
            public string id { get; set; }

            /// <summary>
            /// No attribute applies. An absent value stays false.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get history : true or false (default)")]
            public bool history { get; set; }
        }

        public class TrsprtFollowFileRep
        {
            public Erreur error;
            public string rid;
            public bool refusals;
            public bool rejects;
            public string state;
            /// <summary>
            /// The list is created empty with the object, so a reply that adds no status entries
            /// still returns an empty list rather than null, unless the field is reassigned.
            /// </summary>
            public List<FileStatusItemResponse> status = new List<FileStatusItemResponse>();
        }

        public class TrsprtGetFileReceivedReq
        {
            public WidgetParams widgetparams;

            /// <summary>
            /// Same whole-value rule as TrsprtFollowFileReq.id: 1 to 50 letters, digits or hyphens.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[A-Za-z0-9\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC", Required = true, Description = "It is an guid")]
            public string idjob { get; set; }

            /// <summary>
            /// Required plus the list limits the requested format to exactly STANDARD or JSON.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new string[] {
                "STANDARD",
                "JSON"
            }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "JSON", Required = true, Description = "Bank file fomat STANDARD or JSON.")]
            public string fileformat { get; set; }
        }

        public class TrsprtGetFileReceivedRep
        {
            public Erreur error;
            /// <summary>
            /// The received file is returned as a single string field.
            /// </summary>
            public string file;
        }

        /// <summary>
        /// Service and entity names keep the eight-character cap, while bank name and account allow
        /// up to 255. This filter has two date windows: one on status date and one on operation
        /// date.
        /// </summary>
        public class HstStmtListFilter
        {
            [DataMember]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SCT", Required = false, Description = "Service name")]
            public string searchservice { get; set; }

            [DataMember]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SAGE", Required = false, Description = "Entity name")]
            public string searchentity { get; set; }

            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "BNP", Required = false, Description = "Bank name")]
            public string searchbankname { get; set; }

            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "1245", Required = false, Description = "Account number")]
            public string searchaccount { get; set; }

            /// <summary>
            /// Same "0" to "10" text codes as TrsprtComListFilter.searchstatus.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "3", Required = false, Description = "Status : 0 (Waiting), 1 (Transfering), 2 (Suspended), 3 (Failed), 4 (Transfered), 5 (WaitingForAck), 6 (Ack), 7 (Deleted), 8 (NAck), 9 (Duplicated), 10 (Unexpected)")]
            public string searchstatus { get; set; }

            /// <summary>
            /// Like the other DataType(DateTime) fields, this date is passed as unchecked text.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Status date from : yyyy-MM-dd for a date")]
            public string searchdatestatusfrom { get; set; }

            /// <summary>
            /// Its description marks this bound as excluded, so a one-day window ends on the
            /// following day.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Status date to (excluded) : yyyy-MM-dd for a date")]
            public string searchdatestatusto { get; set; }

            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Operation date from : yyyy-MM-dd for a date")]
            public string searchdateexecfrom { get; set; }

            /// <summary>
            /// Its description marks this end of the operation-date window as excluded too.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Operation date to (excluded) : yyyy-MM-dd for a date")]
            public string searchdateexecto { get; set; }
        }

        public partial class HstStmtListReq
        {
            /// <summary>
            /// This partial declaration adds only the filter and two flags. It sets no sort or
            /// paging members and no defaults.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public HstStmtListFilter filter { get; set; }

            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of transports : true or false (default)")]
            public bool bGetCount { get; set; }

            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; }
        }
    }

    #endregion
}

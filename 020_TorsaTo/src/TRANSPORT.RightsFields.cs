/*
 * Declares, on the partial TRANSPORT class, the static state and nested data types it works with:
 * integer right codes, a permission error text, a format cache with a machine-wide named mutex,
 * widget and service-user name tables, widget configuration holders, a WebClient that applies a
 * timeout, and the request, filter and reply shapes for history payment, remittance and
 * transaction listings. Every field here is static, so one copy is shared by all TRANSPORT
 * instances and threads in the application domain. None is readonly or const, so any code in the
 * class can reassign it. The request classes carry DataAnnotations attributes that bound incoming
 * values, and property initialisers that supply defaults for objects built through their
 * constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Runtime.Serialization;
using System.Xml.XPath;
using System.Threading;
using DevTrends.WCFDataAnnotations;
using UMAPILib;
using Newtonsoft.Json;
using SwaggerWcf.Attributes;
using TorsaTo;
using Sage.SCDTSCommonLib;


namespace TorsaTo
{
    public partial class TRANSPORT : ITRANSPORT
    {
        /// <summary>
        /// Static and assignable, so this text is one process-wide value, and changing it changes
        /// it for every later reader.
        /// </summary>
        static string _PERMISSION_ERROR_MSG_ = "Permission error";
        /// <summary>
        /// History payment access, edition and relaunch take the consecutive codes 6604 to 6606,
        /// and the statement trio takes 6607 to 6609. These are static fields, not constants, so
        /// they are read at run time and could be reassigned. Every code in the list is distinct,
        /// and two names given one number could not be told apart by value.
        /// </summary>
        static int _RIGHT_TRANSPORT_HST_PAY_ACCESS_ = 6604;
        static int _RIGHT_TRANSPORT_HST_PAY_EDITION_ = 6605;
        static int _RIGHT_TRANSPORT_HST_PAY_RELAUNCH_ = 6606;
        static int _RIGHT_TRANSPORT_HST_STMT_ACCESS_ = 6607;
        static int _RIGHT_TRANSPORT_HST_STMT_EDITION_ = 6608;
        static int _RIGHT_TRANSPORT_HST_STMT_RELAUNCH_ = 6609;
        static int _RIGHT_TRANSPORT_BANKCNTR_ACCESS_ = 6623;
        static int _RIGHT_TRANSPORT_BANKCNTR_CREATE_ = 6624;
        static int _RIGHT_TRANSPORT_BANKCNTR_UPDATE_ = 6625;
        static int _RIGHT_TRANSPORT_BANKCNTR_ACTIVE_ = 6626;
        static int _RIGHT_TRANSPORT_BOARD_DISPLAY_ = 6631;
        static int _RIGHT_TRANSPORT_BOARD_SETUP_ACCESS_ = 6633;
        static int _RIGHT_TRANSPORT_BOARD_SETUP_DETAILS_ = 6634;
        static int _RIGHT_TRANSPORT_BOARD_SETUP_CREATE_ = 6635;
        static int _RIGHT_TRANSPORT_BOARD_SETUP_UPDATE_ = 6636;
        static int _RIGHT_TRANSPORT_BOARD_SETUP_DELETE_ = 6637;
        static int _RIGHT_TRANSPORT_XRTEBANKING_ACCESS_ = 6641;

        /// <summary>
        /// The payment communication-management codes run from 6643 to 6646, but the matching
        /// statement codes jump to 6710 to 6713, so the two blocks are not adjacent.
        /// </summary>
        static int _RIGHT_TRANSPORT_MANAGECOM_PAY_ACCESS_ = 6643;
        /// <summary>
        /// Unlike most of its neighbours, this name has no trailing underscore, and neither do the
        /// statement and monitoring EDITFILE names, so references must spell each exactly as
        /// declared.
        /// </summary>
        static int _RIGHT_TRANSPORT_MANAGECOM_PAY_EDITFILE = 6644;
        static int _RIGHT_TRANSPORT_MANAGECOM_PAY_RELAUNCH_ = 6645;
        static int _RIGHT_TRANSPORT_MANAGECOM_PAY_IMMEDIATECOM_ = 6646;
        static int _RIGHT_TRANSPORT_MANAGECOM_STMT_ACCESS_ = 6710;
        static int _RIGHT_TRANSPORT_MANAGECOM_STMT_EDITFILE = 6711;
        static int _RIGHT_TRANSPORT_MANAGECOM_STMT_RELAUNCH_ = 6712;
        static int _RIGHT_TRANSPORT_MANAGECOM_STMT_IMMEDIATECOM_ = 6713;
        /// <summary>
        /// The contract, client, service and partner blocks each take five codes ending in 1 to 5
        /// within their ten, in the order access, details, create, update, delete; for contract
        /// that is 6651 for access through 6655 for delete.
        /// </summary>
        static int _RIGHT_TRANSPORT_ADMREF_CONTRACT_ACCESS_ = 6651;
        static int _RIGHT_TRANSPORT_ADMREF_CONTRACT_DETAILS_ = 6652;
        static int _RIGHT_TRANSPORT_ADMREF_CONTRACT_CREATE_ = 6653;
        static int _RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_ = 6654;
        static int _RIGHT_TRANSPORT_ADMREF_CONTRACT_DELETE_ = 6655;
        static int _RIGHT_TRANSPORT_ADMREF_CLIENT_ACCESS_ = 6661;
        static int _RIGHT_TRANSPORT_ADMREF_CLIENT_DETAILS_ = 6662;
        static int _RIGHT_TRANSPORT_ADMREF_CLIENT_CREATE_ = 6663;
        static int _RIGHT_TRANSPORT_ADMREF_CLIENT_UPDATE_ = 6664;
        static int _RIGHT_TRANSPORT_ADMREF_CLIENT_DELETE_ = 6665;
        static int _RIGHT_TRANSPORT_ADMREF_SERVICE_ACCESS_ = 6671;
        static int _RIGHT_TRANSPORT_ADMREF_SERVICE_DETAILS_ = 6672;
        static int _RIGHT_TRANSPORT_ADMREF_SERVICE_CREATE_ = 6673;
        static int _RIGHT_TRANSPORT_ADMREF_SERVICE_UPDATE_ = 6674;
        static int _RIGHT_TRANSPORT_ADMREF_SERVICE_DELETE_ = 6675;
        static int _RIGHT_TRANSPORT_ADMREF_PARTNER_ACCESS_ = 6681;
        static int _RIGHT_TRANSPORT_ADMREF_PARTNER_DETAILS_ = 6682;
        static int _RIGHT_TRANSPORT_ADMREF_PARTNER_CREATE_ = 6683;
        static int _RIGHT_TRANSPORT_ADMREF_PARTNER_UPDATE_ = 6684;
        static int _RIGHT_TRANSPORT_ADMREF_PARTNER_DELETE_ = 6685;
        /// <summary>
        /// The session, message and exit blocks start at 7001 and step by ten, with four codes each
        /// for access, create, update and delete. The exit block adds a fifth code, 7025.
        /// </summary>
        static int _RIGHT_TRANSPORT_ADMREF_SESSION_ACCESS_ = 7001;
        static int _RIGHT_TRANSPORT_ADMREF_SESSION_CREATE_ = 7002;
        static int _RIGHT_TRANSPORT_ADMREF_SESSION_UPDATE_ = 7003;
        static int _RIGHT_TRANSPORT_ADMREF_SESSION_DELETE_ = 7004;
        static int _RIGHT_TRANSPORT_ADMREF_MSG_ACCESS_ = 7011;
        static int _RIGHT_TRANSPORT_ADMREF_MSG_CREATE_ = 7012;
        static int _RIGHT_TRANSPORT_ADMREF_MSG_UPDATE_ = 7013;
        static int _RIGHT_TRANSPORT_ADMREF_MSG_DELETE_ = 7014;
        static int _RIGHT_TRANSPORT_ADMREF_EXIT_ACCESS_ = 7021;
        static int _RIGHT_TRANSPORT_ADMREF_EXIT_CREATE_ = 7022;
        static int _RIGHT_TRANSPORT_ADMREF_EXIT_UPDATE_ = 7023;
        static int _RIGHT_TRANSPORT_ADMREF_EXIT_DELETE_ = 7024;
        static int _RIGHT_TRANSPORT_ADMREF_EXIT_BFL_TEST_ = 7025;
        /// <summary>
        /// These two configuration codes, 6691 and 6692, sit between the partner block and the 7000
        /// range.
        /// </summary>
        static int _RIGHT_TRANSPORT_ADMCONF_ACCESS_ = 6691;
        static int _RIGHT_TRANSPORT_ADMCONF_UPDATE_ = 6692;
        /// <summary>
        /// Each interface block from TRESO to FLUX5 uses five codes in a ten-wide slot, from 7031
        /// to 7085, always in the order access, delete, generate, edit, save. The next ten,
        /// starting at 7091, belongs to the inbox block.
        /// </summary>
        static int _RIGHT_TRANSPORT_ADMINTF_TRESO_ACCESS_ = 7031;
        static int _RIGHT_TRANSPORT_ADMINTF_TRESO_DELETE_ = 7032;
        static int _RIGHT_TRANSPORT_ADMINTF_TRESO_GENERATE_ = 7033;
        static int _RIGHT_TRANSPORT_ADMINTF_TRESO_EDIT_ = 7034;
        static int _RIGHT_TRANSPORT_ADMINTF_TRESO_SAVE_ = 7035;
        static int _RIGHT_TRANSPORT_ADMINTF_RAP_ACCESS_ = 7041;
        static int _RIGHT_TRANSPORT_ADMINTF_RAP_DELETE_ = 7042;
        static int _RIGHT_TRANSPORT_ADMINTF_RAP_GENERATE_ = 7043;
        static int _RIGHT_TRANSPORT_ADMINTF_RAP_EDIT_ = 7044;
        static int _RIGHT_TRANSPORT_ADMINTF_RAP_SAVE_ = 7045;
        static int _RIGHT_TRANSPORT_ADMINTF_CNCI_ACCESS_ = 7051;
        static int _RIGHT_TRANSPORT_ADMINTF_CNCI_DELETE_ = 7052;
        static int _RIGHT_TRANSPORT_ADMINTF_CNCI_GENERATE_ = 7053;
        static int _RIGHT_TRANSPORT_ADMINTF_CNCI_EDIT_ = 7054;
        static int _RIGHT_TRANSPORT_ADMINTF_CNCI_SAVE_ = 7055;
        static int _RIGHT_TRANSPORT_ADMINTF_RAPLCR_ACCESS_ = 7061;
        static int _RIGHT_TRANSPORT_ADMINTF_RAPLCR_DELETE_ = 7062;
        static int _RIGHT_TRANSPORT_ADMINTF_RAPLCR_GENERATE_ = 7063;
        static int _RIGHT_TRANSPORT_ADMINTF_RAPLCR_EDIT_ = 7064;
        static int _RIGHT_TRANSPORT_ADMINTF_RAPLCR_SAVE_ = 7065;
        static int _RIGHT_TRANSPORT_ADMINTF_SEPAMAIL_ACCESS_ = 7071;
        static int _RIGHT_TRANSPORT_ADMINTF_SEPAMAIL_DELETE_ = 7072;
        static int _RIGHT_TRANSPORT_ADMINTF_SEPAMAIL_GENERATE_ = 7073;
        static int _RIGHT_TRANSPORT_ADMINTF_SEPAMAIL_EDIT_ = 7074;
        static int _RIGHT_TRANSPORT_ADMINTF_SEPAMAIL_SAVE_ = 7075;
        static int _RIGHT_TRANSPORT_ADMINTF_FLUX5_ACCESS_ = 7081;
        static int _RIGHT_TRANSPORT_ADMINTF_FLUX5_DELETE_ = 7082;
        static int _RIGHT_TRANSPORT_ADMINTF_FLUX5_GENERATE_ = 7083;
        static int _RIGHT_TRANSPORT_ADMINTF_FLUX5_EDIT_ = 7084;
        static int _RIGHT_TRANSPORT_ADMINTF_FLUX5_SAVE_ = 7085;

        /// <summary>
        /// The inbox codes run from 7091 to 7094, log from 7101 to 7104, and exit monitoring from
        /// 7111 to 7112.
        /// </summary>
        static int _RIGHT_TRANSPORT_ADMREF_INBOX_ACCESS_ = 7091;
        static int _RIGHT_TRANSPORT_ADMREF_INBOX_VIEW_ = 7092;
        static int _RIGHT_TRANSPORT_ADMREF_INBOX_ASSIGN_ = 7093;
        static int _RIGHT_TRANSPORT_ADMREF_INBOX_DELETE_ = 7094;
        static int _RIGHT_TRANSPORT_ADMREF_LOG_ACCESS_ = 7101;
        static int _RIGHT_TRANSPORT_ADMREF_LOG_PURGE_ = 7102;
        static int _RIGHT_TRANSPORT_ADMREF_LOG_UPDATE_PURGE_ = 7103;
        static int _RIGHT_TRANSPORT_ADMREF_LOG_FILES_ = 7104;
        static int _RIGHT_TRANSPORT_ADMREF_EXITMON_ACCESS_ = 7111;
        static int _RIGHT_TRANSPORT_ADMREF_EXITMON_DELETE_ = 7112;

        /// <summary>
        /// Seven consecutive codes, 7121 to 7127, make this the largest block; the history
        /// administration trio follows at 7131 to 7133.
        /// </summary>
        static int _RIGHT_TRANSPORT_ADM_MONCOM_ACCESS_ =7121;
        static int _RIGHT_TRANSPORT_ADM_MONCOM_IMMEDIATECOM_ =7122;
        static int _RIGHT_TRANSPORT_ADM_MONCOM_RELAUNCH_ =7123;
        static int _RIGHT_TRANSPORT_ADM_MONCOM_SUSPEND_ =7124;
        static int _RIGHT_TRANSPORT_ADM_MONCOM_DESTROY_ =7125;
        static int _RIGHT_TRANSPORT_ADM_MONCOM_EDITFILE =7126;
        static int _RIGHT_TRANSPORT_ADM_MONCOM_UPDATECM_ =7127;

        static int _RIGHT_TRANSPORT_ADM_HST_ACCESS_ = 7131;
        static int _RIGHT_TRANSPORT_ADM_HST_PURGE_ = 7132;
        static int _RIGHT_TRANSPORT_ADM_HST_UPDATE_PURGE_ = 7133;

      


        /// <summary>
        /// An initial capacity of 256 only sizes the first allocation, and the table grows past it
        /// as entries are added. Being static, the cache lives as long as the application domain
        /// and is shared by every instance and thread. A Hashtable lookup on a missing key returns
        /// null rather than throwing.
        /// </summary>
        static System.Collections.Hashtable m_oHashCacheFormat = new System.Collections.Hashtable(256);
        /// <summary>
        /// A named mutex is an operating-system object, so every process on the machine that opens
        /// MUTEX_CACHE_TRANSPORT gets the same lock, and it can serialise work across processes as
        /// well as threads. The false argument creates it unowned, so a thread holds it only after
        /// WaitOne, and each acquire needs a matching ReleaseMutex on the same thread.
        /// </summary>
        static System.Threading.Mutex m_mutexHnd = new System.Threading.Mutex(false, "MUTEX_CACHE_TRANSPORT");

        /// <summary>
        /// Null until assigned, so any reader must handle the unassigned case.
        /// </summary>
        static XPathNavigator m_objNavFcsClientConfig = null;

        /// <summary>
        /// These public statics are shared by the whole process, so setting Debug,
        /// DefaultWidgetModel or TrsPrtSrvcUser in one call affects every later reader.
        /// </summary>
        public static bool Debug = false;
        public static string DefaultWidgetModel = "";
        /// <summary>
        /// Both event maps start as null, not empty, so each must be given a Dictionary before any
        /// lookup or add, or a NullReferenceException follows. Each AutoResetEvent releases a
        /// single waiting thread per Set and then resets itself.
        /// </summary>
        public static Dictionary<string, AutoResetEvent> ShutdownStmtEventTask1 = null;
        public static Dictionary<string, AutoResetEvent> ShutdownStmtEventTask3 = null;
        public static string TrsPrtSrvcUser = "";

        /// <summary>
        /// Null until loaded, like the client configuration navigator.
        /// </summary>
        private static XPathNavigator m_objNavXmlWidget = null;
        /// <summary>
        /// Starts as an empty dictionary, so lookups work before anything is stored. TryGetValue
        /// avoids the KeyNotFoundException that the indexer throws for an absent key.
        /// </summary>
        private static Dictionary<string, WidgetInfo> m_dicWidgetInfo = new Dictionary<string, WidgetInfo>();

        /// <summary>
        /// Newtonsoft.Json matches property names without regard to case by default, so a JSON
        /// object with these lowercase keys fills the properties directly. Any key that is absent
        /// leaves its property null.
        /// </summary>
        private class defaultwidgetmodel
        {
            public string tenant { get; set; }
            public string model { get; set; }
            public string initcatalog { get; set; }
            public string initcatalogpds { get; set; }
            public string family { get; set; }
        }

        /// <summary>
        /// The single property shares its name with the item type, so a JSON object with a
        /// defaultwidgetmodel array maps onto the list. If the array is absent, the property stays
        /// null rather than becoming an empty list.
        /// </summary>
        private class WidgetDefaultModelList
        {
            public List<defaultwidgetmodel> defaultwidgetmodel { get; set; }
        }

        /// <summary>
        /// None of the three strings has an initialiser, so each starts null.
        /// </summary>
        private class WidgetInfos
        {
            public string Profile { get; set; }
            public string InitCatalog { get; set; }
            public string InitCatalogPDS { get; set; }
        }

        /// <summary>
        /// The three string properties start as empty strings, so they can be compared or
        /// concatenated without a null check. DicoWidgetInfos has no initialiser and stays null
        /// until it is assigned.
        /// </summary>
        private class WidgetInfo
        {
            public string TransportWorkgroup { get; set; } = "";
            public string FunctionalProfile { get; set; } = "";
            public string FunctionalCatalog { get; set; } = "";
            public Dictionary<string, WidgetInfos> DicoWidgetInfos { get; set; }
        }
        /// <summary>
        /// These are public fields rather than properties. The two flags are false unless set, and
        /// the three strings default to null.
        /// </summary>
        public class WidgetParams
        {
            public string authorizedaccounts;
            public string accountvalue;
            public string bicvalue;
            public bool isuserferate = false;
            public bool isuseradmin = false;
        }


        /// <summary>
        /// Nineteen widget identifiers, each prefixed TRSPRT. The array is static but not readonly,
        /// and its elements are writable, so a change to any entry is seen by the whole process.
        /// </summary>
        static string[] m_arrListWidget = new string[] { "TRSPRTMANAGECOM", "TRSPRTHST", "TRSPRTCNTR", "TRSPRTBOARD", "TRSPRTADMCNTR", "TRSPRTADMPART",
            "TRSPRTADMSRVC", "TRSPRTADMCLI", "TRSPRTADMSES", "TRSPRTADMCONF", "TRSPRTADMMSG", "TRSPRTADMEXIT", "TRSPRTRETRYSES", "TRSPRTADMINTF", "TRSPRTADMLOG",
            "TRSPRTADMHST", "TRSPRTADMMON", "TRSPRTADMEXITMON", "TRSPRTADMINBOX" };

        /// <summary>
        /// Sixteen service account names, each prefixed SRVC_. Like the widget list, the array and
        /// its entries can be changed at run time for the whole process.
        /// </summary>
        static string[] m_SrvcUser = new string[] { "SRVC_XRTCOM", "SRVC_XRTSIGN", "SRVC_SRA", "SRVC_RAPI", "SRVC_P5CWEB", "SRVC_P5COM", "SRVC_P5CAUT", "SRVC_XSMONITOR", "SRVC_BCPCOMM", "SRVC_COMSIGNAPI", "SRVC_SXA", "SRVC_SXT", "SRVC_BFL", "SRVC_XRTCOMADM", "SRVC_XRTSIGNADM", "SRVC_XRTSIGNCLI" };


        /// <summary>
        /// WebClient exposes no timeout of its own. Every download or upload call obtains its
        /// request through GetWebRequest, so overriding it is where a timeout can be applied.
        /// </summary>
        internal class WebClientEx : WebClient
        {
            /// <summary>
            /// Milliseconds, as WebRequest.Timeout expects. An unset value is 0 and is passed to
            /// the request unchanged.
            /// </summary>
            public int Timeout { get; set; }

            protected override WebRequest GetWebRequest(Uri uri)
            {
                WebRequest lWebRequest = base.GetWebRequest(uri);
                // Timeout bounds the wait in GetResponse and GetRequestStream, while
                // ReadWriteTimeout bounds each read or write on the body stream, so setting both
                // also ends a stalled transfer. The cast assumes an http or https URI; for another
                // scheme, such as file, the base returns a different WebRequest subclass and the
                // cast throws InvalidCastException.
                lWebRequest.Timeout = Timeout;
                ((HttpWebRequest)lWebRequest).ReadWriteTimeout = Timeout;
                return lWebRequest;
            }
        }

        /// <summary>
        /// Nests an Erreur under the error field, which is null unless set.
        /// </summary>
        public class FrpComSignErreur
        {
            public Erreur error;
        }

        /// <summary>
        /// number defaults to 0 and description to an empty string, so an instance built without
        /// values reads as number 0 with no text.
        /// </summary>
        public class Erreur
        {
            public int number;
            public string description = "";
        }

        /// <summary>
        /// Every filter member is a string, dates and amounts included, so these attributes
        /// constrain text rather than typed values. StringLength counts characters, and a null
        /// value passes it.
        /// </summary>
        public class HstPayListFilter
        {
            /// <summary>
            /// At most 8 characters; the example SCT has 3.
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
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "BNP", Required = false, Description = "Bank name")]
            public string searchbankname { get; set; }
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "1245", Required = false, Description = "Account number")]
            public string searchaccount { get; set; }
            /// <summary>
            /// Status is carried as text, and the allowed set is the eleven strings "0" through
            /// "10".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "3", Required = false, Description = "Status : 0 (Waiting), 1 (Transfering), 2 (Suspended), 3 (Failed), 4 (Transfered), 5 (WaitingForAck), 6 (Ack), 7 (Deleted), 8 (NAck), 9 (Duplicated), 10 (Unexpected)")]
            public string searchstatus { get; set; }
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Status date from : yyyy-MM-dd for a date")]
            public string searchdatestatusfrom { get; set; }
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Status date to (excluded) : yyyy-MM-dd for a date")]
            public string searchdatestatusto { get; set; }
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Execution date from : yyyy-MM-dd for a date")]
            public string searchdateexecfrom { get; set; }
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Execution date to (excluded) : yyyy-MM-dd for a date")]
            public string searchdateexecto { get; set; }
            /// <summary>
            /// The first bound accepts =, &lt;, &lt;=, &gt; or &gt;=, but the second accepts only
            /// &lt; or &lt;=. With the examples, &gt; -2000.32 combined with &lt;= 4000.54
            /// describes an interval, and both amounts use a dot as the decimal separator.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "=", "<", "<=", ">", ">=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = ">", Required = false, Description = "Amount 1 type")]
            public string searchamount1type { get; set; }
            [DataMember]
            [DataType(DataType.Currency)]
            [SwaggerWcfProperty(Example = "-2000.32", Required = false, Description = "Amount 1")]
            public string searchamount1 { get; set; }
            [DataMember]
            [EnsureElementInList(new[] { "<", "<=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "<=", Required = false, Description = "Amount 2 type")]
            public string searchamount2type { get; set; }
            [DataMember]
            [DataType(DataType.Currency)]
            [SwaggerWcfProperty(Example = "4000.54", Required = false, Description = "Amount 2")]
            public string searchamount2 { get; set; }
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "REFEXT", Required = false, Description = "External Reference")]
            public string searchrefext { get; set; }
        }


        /// <summary>
        /// Initialisers give a sort column of DATESTATUS, an order of DESC, a page size of 1000 and
        /// page 1 for objects built by the constructor. Both booleans default to false, and the
        /// filter defaults to null.
        /// </summary>
        public class HstPayListReq
        {
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public HstPayListFilter filter { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of transports : true or false (default)")]
            public bool bGetCount { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; }
            [DataMember]
            [EnsureElementInList(new[] { "SERVICE", "PARTNER", "CLIENT", "ACCOUNT", "DATEEXEC", "STATUS", "DATESTATUS", "AMOUNT", "NBREM", "NBTRN" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "SERVICE", Required = false, Description = "Sorted column : SERVICE, PARTNER, CLIENT, ACCOUNT, DATEEXEC, STATUS, DATESTATUS (default), AMOUNT, NBREM, NBTRN")]
            public string sortedColumn { get; set; } = "DATESTATUS";
            [DataMember]
            [EnsureElementInList(new[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC, DESC (default)")]
            public string sortOrder { get; set; } = "DESC";
            /// <summary>
            /// Range bounds are inclusive: 1 and 1000 pass, while 0 and 1001 fail. The default of
            /// 1000 sits on the upper bound.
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

        /// <summary>
        /// The error, the three lists and the count are null or 0 until they are filled.
        /// </summary>
        public class HstPayListRep
        {
            public Erreur error;
            public List<LORDENEX.HST.Hst> hstlist;
            public int totalRecords;
            public List<LORDENEX.HST.Service> servicelist;
            public List<LORDENEX.HST.Entity> entitylist;
        }

        public class HstPayRemListFilter
        {
            /// <summary>
            /// RegularExpressionAttribute requires the whole value to match, not just part of it,
            /// so only letters, digits and hyphens pass, up to 37 characters. The example
            /// R211013-150033-785 has 18 characters. A null or empty value passes.
            /// </summary>
            [DataMember]
            [RegularExpression("[A-Za-z0-9\\-]{0,37}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "R211013-150033-785", Required = false, Description = "File id")]
            public string searchfileid { get; set; }

            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "REF123", Required = false, Description = "Reference")]
            public string searchreference { get; set; }
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "1245", Required = false, Description = "Account number")]
            public string searchaccount { get; set; }
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Execution date from : yyyy-MM-dd for a date")]
            public string searchdateexecfrom { get; set; }
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Execution date to (excluded) : yyyy-MM-dd for a date")]
            public string searchdateexecto { get; set; }
        }

        /// <summary>
        /// Paging has the same bounds as HstPayListReq, but the default sort column is REFERENCE
        /// and there is no filters-list flag.
        /// </summary>
        public class HstPayRemListReq
        {

            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public HstPayRemListFilter filter { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of transports : true or false (default)")]
            public bool bGetCount { get; set; }
            [DataMember]
            [EnsureElementInList(new[] { "REFERENCE", "ACCOUNT", "DATEEXEC", "AMOUNT", "NBTRN" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "REFERENCE", Required = false, Description = "Sorted column : REFERENCE (default), ACCOUNT, DATEEXEC, AMOUNT, NBTRN")]
            public string sortedColumn { get; set; } = "REFERENCE";
            [DataMember]
            [EnsureElementInList(new[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC, DESC (default)")]
            public string sortOrder { get; set; } = "DESC";
            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;
            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;
        }

        /// <summary>
        /// The error, the list and the count are null or 0 until they are filled.
        /// </summary>
        public class HstPayRemListRep
        {
            public Erreur error;
            public List<LORDENEX.HST.HstRem> hstremlist;
            public int totalRecords;
        }

        public partial class HstPayTrnListFilter
        {
            /// <summary>
            /// The file id uses the same whole-value pattern as the remittance filter. searchhpnum
            /// is capped at 16 characters and the reference at 255.
            /// </summary>
            [DataMember]
            [RegularExpression("[A-Za-z0-9\\-]{0,37}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "R211013-150033-785", Required = false, Description = "File id")]
            public string searchfileid { get; set; }
            [DataMember]
            [StringLength(16, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "0001", Required = false, Description = "Internal remittance number")]
            public string searchhpnum { get; set; }
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "REF123", Required = false, Description = "Reference")]
            public string searchreference { get; set; }
        }
    }
}

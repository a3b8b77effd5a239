using Sage.SCDTSCommonLib;
using SwaggerWcf.Attributes;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace TorsaTo
{
    public partial class SIGN : ISIGN
    {
        /// <summary>
        /// Data selection options.
        /// </summary>
        public partial class SignMonHstFileListFilter
        {
            /// <summary>
            /// Regex expression for the reference field
            /// reference is a integer type defined in DataMember as a string field without any controls (only RegularExpression control defined)
            /// </summary>
            [DataMember]
            [RegularExpression("[0-9]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "190", Required = false, Description = "Signature reference file")]
            public string reference { get; set; }
        }

        /// <summary>
        /// History data for signature files
        /// </summary>
        public class SignMonHstFileRep
        {
            /// <summary>
            /// File information list.
            /// </summary>
            public List<MonFileInfo> hstfilelist;

            /// <summary>
            /// Number of files in the database.
            /// </summary>
            public int totalRecords;

            /// <summary>
            /// Error returned 
            /// </summary>
            public Erreur error;

            /// <summary>
            /// Menu/service.
            /// </summary>
            public List<Service> services;

            /// <summary>
            /// List of banks.
            /// </summary>
            public List<Bank> banks;

            /// <summary>
            /// List of Entity.
            /// </summary>
            public List<Client> clients;

            /// <summary>
            /// List of Currencies.
            /// </summary>
            public List<DORTAREN.SERVEROBRLib.Ccy> currencies;
        }

        /// <summary>
        /// Input parameters of function SignMonHstFileList
        /// Get the list of signature files with the associated parameters for column customization, sorting and filtering.
        /// "tools","context","apiname": "SignMonHstFileList","apicall": "/DTSSIGN/hstfilelist"
        /// </summary>
        public class SignMonHstFileReq
        {
            /// <summary>
            /// Front widget parameters.
            /// </summary>
            public WidgetParams widgetparams;

            /// <summary>
            /// Search filter.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public SignMonHstFileListFilter filter { get; set; }

            /// <summary>
            /// Get number of records flag (default false).
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of files : true or false (default)")]
            public bool bGetCount { get; set; }

            /// <summary>
            /// Get filters list flag (default false).
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; }

            /// <summary>
            /// Sorted column name (default REFERENCE).
            /// </summary>
            [DataMember]
            [EnsureElementInList("REFERENCE", "REFEXT", "DEPOSITDATE", "BANK", "SERVICE", "ENTITY", "SIGNINT", "STATUS", "DATEEXECLIST", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "SERVICE", Required = false, Description = "Sorted column : REFERENCE (default), REFEXT, DEPOSITDATE, BANK, SERVICE, ENTITE, SIGNINT, STATUS, DATEEXECLIST")]
            public string sortedColumn { get; set; } = "REFERENCE";

            /// <summary>
            /// Sort order : ASC or DESC (default DESC).
            /// </summary>
            [DataMember]
            [EnsureElementInList("ASC", "DESC", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC (default), DESC")]
            public string sortOrder { get; set; } = "DESC";

            /// <summary>
            /// Page size : number of displayed lines (default 1000).
            /// </summary>
            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;

            /// <summary>
            /// Current page : page number (default 1).
            /// </summary>
            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;
        }

        /// <summary>
        /// Log entry.
        /// </summary>
        public class MonLogInfo
        {
            /// <summary>
            /// Identifier of the log entry. The SignMonHstLogReq sort column ID orders the list on
            /// this value, and it is the default sort column, in descending order unless sortOrder
            /// says otherwise. The class has no DataContract attribute, so the data contract
            /// serializer writes every public field by its own name. Renaming a field here renames
            /// it in the JSON or XML that callers receive.
            /// </summary>
            public string id;
            /// <summary>
            /// Creation date of the entry, carried as a string. Sort column DATECREA orders on it.
            /// The filter fields searchcreatedatefrom and searchcreatedateto bound it, both given
            /// as yyyy-MM-dd. The upper bound is excluded, so from 2020-11-19 to 2020-11-20 returns
            /// the entries of a single day.
            /// </summary>
            public string datecrea;
            /// <summary>
            /// Entry type, sortable with the column TYPE. The log filter has no matching search
            /// field, so a caller can sort on this value but cannot filter on it.
            /// </summary>
            public string type;
            /// <summary>
            /// User code of the entry, sortable with the column USER. It is searched through
            /// searchuser, which is limited to 128 characters by StringLength.
            /// </summary>
            public string user;
            /// <summary>
            /// Machine name, sortable with the column MACHINE. It is searched through
            /// searchmachine, which is limited to 128 characters.
            /// </summary>
            public string machine;
            /// <summary>
            /// Application name, sortable with the column APPLICATION. Its filter,
            /// searchapplication, allows at most 9 characters, far fewer than the other text
            /// filters. A longer application name cannot be typed into the filter in full.
            /// </summary>
            public string application;
            /// <summary>
            /// Free text logged with the entry, sortable with the column INFOS. It is searched
            /// through searchinfos, which allows at most 250 characters.
            /// </summary>
            public string infos;
        }

        /// <summary>
        /// Data selection options.
        /// </summary>
        public class SignMonHstLogListFilter
        {
            /// <summary>
            /// Create date from
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Create log date from : yyyy-MM-dd for a date")]
            public string searchcreatedatefrom { get; set; }

            /// <summary>
            /// Create date to
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Create log date to (excluded) : yyyy-MM-dd for a date")]
            public string searchcreatedateto { get; set; }

            /// <summary>
            /// User filter
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "XRT", Required = false, Description = "User code")]
            public string searchuser { get; set; }

            /// <summary>
            /// Machine filter
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "srv-sage", Required = false, Description = "Machine name")]
            public string searchmachine { get; set; }

            /// <summary>
            /// Application filter
            /// </summary>
            [DataMember]
            [StringLength(9, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "WEB", Required = false, Description = "Application name")]
            public string searchapplication { get; set; }

            /// <summary>
            /// Informations filter
            /// </summary>
            [DataMember]
            [StringLength(250, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "ref", Required = false, Description = "Informations logged")]
            public string searchinfos { get; set; }
        }

        /// <summary>
        /// History data for signature logs
        /// </summary>
        public class SignMonHstLogRep
        {
            /// <summary>
            /// Log information list.
            /// </summary>
            public List<MonLogInfo> hstloglist;

            /// <summary>
            /// Number of records in the database.
            /// </summary>
            public int totalRecords;

            /// <summary>
            /// Error returned 
            /// </summary>
            public Erreur error;
        }

        /// <summary>
        /// Input parameters of function SignMonHstLogList
        /// Get the list of signature logs with the associated parameters for column customization, sorting and filtering.
        /// "tools","context","apiname": "SignMonHstLogList","apicall": "/DTSSIGN/hstloglist"
        /// </summary>
        public class SignMonHstLogReq
        {
            /// <summary>
            /// Front widget parameters.
            /// </summary>
            public WidgetParams widgetparams;

            /// <summary>
            /// Search filter.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public SignMonHstLogListFilter filter { get; set; }

            /// <summary>
            /// Get number of records flag (default false).
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of files : true or false (default)")]
            public bool bGetCount { get; set; }

            /// <summary>
            /// Sorted column name (default ID).
            /// </summary>
            [DataMember]
            [EnsureElementInList("ID", "DATECREA", "USER", "TYPE", "MACHINE", "APPLICATION", "INFOS", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ID", Required = false, Description = "Sorted column : ID (default), DATECREA, TYPE, USER, MACHINE, APPLICATION, INFOS")]
            public string sortedColumn { get; set; } = "ID";

            /// <summary>
            /// Sort order : ASC or DESC (default DESC).
            /// </summary>
            [DataMember]
            [EnsureElementInList("ASC", "DESC", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC (default), DESC")]
            public string sortOrder { get; set; } = "DESC";

            /// <summary>
            /// Page size : number of displayed lines (default 1000).
            /// </summary>
            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;

            /// <summary>
            /// Current page : page number (default 1).
            /// </summary>
            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;
        }

        /// <summary>
        /// Input parameters of function SignMonHstStatusList
        /// Get the status history of a signature file.
        /// "tools","context","apiname": "SignMonHstStatusList","apicall": "/DTSSIGN/hststatuslist"
        /// </summary>
        public class SignMonHstStatusReq
        {
            /// <summary>
            /// Front widget parameters.
            /// </summary>
            public WidgetParams widgetparams;

            /// <summary>
            /// Reference file.
            /// </summary>
            [DataMember]
            [Required]
            [SwaggerWcfProperty(Example = "123", Required = true, Description = "File reference")]
            public int reference { get; set; }
        }

        /// <summary>
        /// Status entry.
        /// </summary>
        public class MonStatusInfo
        {
            /// <summary>
            /// One status reached by the file whose reference was sent in SignMonHstStatusReq. That
            /// reference is a required int, so the list always belongs to a single file. The reply
            /// carries no totalRecords and the request has no paging fields, so the whole history
            /// comes back in one list.
            /// </summary>
            public string status;
            /// <summary>
            /// Date of the status, sent as a string rather than a DateTime, so callers receive it
            /// unparsed.
            /// </summary>
            public string status_date;
            /// <summary>
            /// User code linked to this status change.
            /// </summary>
            public string status_user;
        }

        /// <summary>
        /// Status history data for signature files
        /// </summary>
        public class SignMonHstStatusRep
        {
            /// <summary>
            /// Status information list.
            /// </summary>
            public List<MonStatusInfo> hststatuslist;

            /// <summary>
            /// Error returned 
            /// </summary>
            public Erreur error;
        }

        /// <summary>
        /// Input parameters of function SignMonEditFile
        /// Get the content of a signature file.
        /// "tools","context","apiname": "SignMonEditFile","apicall": "/DTSSIGN/editfile/{id}"
        /// </summary>
        public class SignMonEditFileReq
        {
            /// <summary>
            /// Front widget parameters.
            /// </summary>
            public WidgetParams widgetparams;

            /// <summary>
            /// Reference file.
            /// </summary>
            [DataMember]
            [Required]
            [SwaggerWcfProperty(Example = "123", Required = true, Description = "File reference")]
            public int reference { get; set; }
        }

        /// <summary>
        /// Output parameters of function SignMonEditFile
        /// Get the content of a signature file.
        /// "tools","context","apiname": "SignMonEditFile","apicall": "/DTSSIGN/editfile/{id}"
        /// </summary>
        public class SignMonEditFileRep
        {
            /// <summary>
            /// File.
            /// </summary>
            public string filecontent;

            /// <summary>
            /// Error returned.
            /// </summary>
            public Erreur error;
        }

        /// <summary>
        /// Data selection options.
        /// </summary>
        public class SignMonRejectedTrnFilter
        {
            /// <summary>
            /// Service type filter : V (payment) or P (wire transfer)
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList("V", "P", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "V", Required = false, Description = "Service type : V or P")]
            public string typeservice { get; set; }
        }

        /// <summary>
        /// Input parameters of function SignMonRejectedTrnList
        /// Get the list of rejected transactions with the associated parameters for column customization, sorting and filtering.
        /// "tools","context","apiname": "SignMonRejectedTrnList","apicall": "/DTSSIGN/rejtrnlist"
        /// </summary>
        public class SignMonRejectedTrnReq
        {
            /// <summary>
            /// Front widget parameters.
            /// </summary>
            public WidgetParams widgetparams;

            /// <summary>
            /// Search filter.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public SignMonRejectedTrnFilter filter { get; set; }

            /// <summary>
            /// Get number of records flag (default false).
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of files : true or false (default)")]
            public bool bGetCount { get; set; }

            /// <summary>
            /// Sorted column name (default TRNREF).
            /// </summary>
            [DataMember]
            [EnsureElementInList("TRNREF", "TRNAMOUNT", "TRNCURRENCY", "TRNACCOUNT", "TRNNAME", "ERRCODE", "ERRREASON", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "TRNREF", Required = false, Description = "Sorted column : TRNREF (default), TRNAMOUNT, TRNCURRENCY, TRNACCOUNT, TRNNAME, ERRCODE, ERRREASON ")]
            public string sortedColumn { get; set; } = "TRNREF";

            /// <summary>
            /// Sort order : ASC or DESC (default DESC).
            /// </summary>
            [DataMember]
            [EnsureElementInList("ASC", "DESC", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC (default), DESC")]
            public string sortOrder { get; set; } = "DESC";

            /// <summary>
            /// Page size : number of displayed lines (default 1000).
            /// </summary>
            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;

            /// <summary>
            /// Current page : page number (default 1).
            /// </summary>
            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;
        }

        /// <summary>
        /// Rejected transaction
        /// </summary>
        public class MonRejTrnInfo
        {
            /// <summary>
            /// Row number of the line within the returned page. It is the only numeric field of the
            /// class. No sort column names it, so it cannot be used to order the list.
            /// </summary>
            public int rownum;
            /// <summary>
            /// Transaction reference. TRNREF is the default sort column, and the default order is
            /// descending.
            /// </summary>
            public string trnref;
            /// <summary>
            /// Amount kept as a string. Sorting on TRNAMOUNT therefore depends on how the text is
            /// ordered when the list is built, not on a decimal field of this class.
            /// </summary>
            public string trnamount;
            /// <summary>
            /// Currency of the transaction, sortable with the column TRNCURRENCY.
            /// </summary>
            public string trncurrency;
            /// <summary>
            /// Name on the transaction, sortable with the column TRNNAME.
            /// </summary>
            public string trnname;
            /// <summary>
            /// Account of the transaction, sortable with the column TRNACCOUNT.
            /// </summary>
            public string trnaccount;
            /// <summary>
            /// Error code of the reject, sortable with the column ERRCODE.
            /// </summary>
            public string errcode;
            /// <summary>
            /// Reason text of the reject, sortable with the column ERRREASON. The list is filtered
            /// only by typeservice, which must be V or P.
            /// </summary>
            public string errreason;
        }

        /// <summary>
        /// Rejected transactions data
        /// </summary>
        public class SignMonRejectedTrnRep
        {
            /// <summary>
            /// Rejected transaction list.
            /// </summary>
            public List<MonRejTrnInfo> rejtrnlist;

            /// <summary>
            /// Number of records in the database.
            /// </summary>
            public int totalRecords;

            /// <summary>
            /// Error returned 
            /// </summary>
            public Erreur error;
        }

        /// <summary>
        /// Parameter bksigpower
        /// </summary>
        public class HstSignBkPower
        {
            /// <summary>
            /// Debit account.
            /// </summary>
            public string debitaccount;

            /// <summary>
            /// Credit account.
            /// </summary>
            public string creditdaccount;

            /// <summary>
            /// Currency.
            /// </summary>
            public string currency;

            /// <summary>
            /// Amount.
            /// </summary>
            public decimal amount;
        }

        /// <summary>
        /// Rule signint or signrel
        /// </summary>
        public class HstSignRule
        {
            /// <summary>
            /// Rule name.
            /// </summary>
            public string id;

            /// <summary>
            /// Type of grid.
            /// </summary>
            public int modsign;

            /// <summary>
            /// Does it have details.
            /// </summary>
            public int detail;

            /// <summary>
            /// Inf bound.
            /// </summary>
            public decimal inf;

            /// <summary>
            /// Sup bound.
            /// </summary>
            public decimal sup;

            /// <summary>
            /// Threshold value.
            /// </summary>
            public decimal seuil;
        }

        /// <summary>
        /// Information signint or signrel.
        /// </summary>
        public class HstSignInfo
        {
            /// <summary>
            /// Rule definition
            /// </summary>
            public HstSignRule rule;

            /// <summary>
            /// Powers list.
            /// </summary>
            public List<HstSignBkPower> bkpower;
        }

        /// <summary>
        /// user or group description for signint or signrel.
        /// </summary>
        public class HstSignUsrAndGrp
        {
            /// <summary>
            /// User.
            /// </summary>
            public string signusr;

            /// <summary>
            /// Group.
            /// </summary>
            public string signgrp;

            /// <summary>
            /// Value if xrtusergrp (name;name) and value or xrtusrgrp is null.
            /// </summary>
            public List<string> listsignusr;

            /// <summary>
            /// Signint or signrel.
            /// </summary>
            public HstSignInfo signinfo;
        }

        /// <summary>
        /// user contract definition
        /// </summary>
        public class HstSignCntrUserDef
        {
            /// <summary>
            /// Name of user.
            /// </summary>
            public string name;

            /// <summary>
            /// At least one signature Yes or No
            /// </summary>
            public string issign;
        }

        /// <summary>
        /// user contract definition
        /// </summary>
        public class HstSignCntrUserAndProfile
        {
            /// <summary>
            /// User contract.
            /// </summary>
            public HstSignCntrUserDef usrcntr;

            /// <summary>
            /// Profile assigned in this user contract.
            /// </summary>
            public string profilecntr;

            /// <summary>
            /// List of users associate with this profile contract.
            /// </summary>
            public List<HstSignCntrUserDef> listprofileusrcntr;
        }

        /// <summary>
        /// Contract Definition.
        /// </summary>
        public class HstSignContract
        {
            /// <summary>
            /// Bank associate with the contract.
            /// </summary>
            public string bank;

            /// <summary>
            /// Protocol associate with the contract.
            /// </summary>
            public string protocol;

            /// <summary>
            /// Service associate with the file.
            /// </summary>
            public string service;

            /// <summary>
            /// Client associate with the file.
            /// </summary>
            public string client;

            /// <summary>
            /// List of user contract used by this file.
            /// </summary>
            public List<HstSignCntrUserAndProfile> listcntrusr;
        }

        /// <summary>
        /// Input parameters of function SignMonResumeParam
        /// Get the parameters used for the checking.
        /// "tools","context","apiname": "SignMonResumeParam","apicall": "/DTSSIGN/signresumeparam"
        /// </summary>
        public class SignMonResumeParamReq
        {
            /// <summary>
            /// Front widget parameters.
            /// </summary>
            public WidgetParams widgetparams;

            /// <summary>
            /// Reference file.
            /// </summary>
            [DataMember]
            [Required]
            [SwaggerWcfProperty(Example = "123", Required = true, Description = "File reference")]
            public int reference { get; set; }
        }

        /// <summary>
        /// Output parameters of function SignMonResumeParam
        /// Get the control parameters used by the file reference.
        /// "tools","context","apiname": "SignMonResumeParam","apicall": "/DTSSIGN/signresumeparam"
        /// </summary>
        public class SignMonResumeParamRep
        {
            /// <summary>
            /// Used contract.
            /// </summary>
            public HstSignContract contract;

            /// <summary>
            /// List of signint1.
            /// </summary>
            public List<HstSignUsrAndGrp> listsignint1;

            /// <summary>
            /// List of signint2.
            /// </summary>
            public List<HstSignUsrAndGrp> listsignint2;

            /// <summary>
            /// List of signrel1.
            /// </summary>
            public List<HstSignUsrAndGrp> listsignrel1;

            /// <summary>
            /// List of signrel2.
            /// </summary>
            public List<HstSignUsrAndGrp> listsignrel2;

            /// <summary>
            /// Error returned.
            /// </summary>
            public Erreur error;
        }

        /// <summary>
        /// Board.
        /// </summary>
        public class SignBoard
        {
            /// <summary>
            /// Board identifier. Every board setting below is a string, even the counters and day
            /// counts. SignBoardCreateReq, by contrast, takes volnbsignalertdays and
            /// volnbsendalertdays as ints, so callers must convert values when moving them between
            /// the two types.
            /// </summary>
            public string id;
            /// <summary>
            /// Board description. At creation it is required and limited to 140 characters.
            /// </summary>
            public string description;
            /// <summary>
            /// Default-board marker, sent as a string.
            /// </summary>
            public string isdefault;
            /// <summary>
            /// Setting for the volume of files to sign.
            /// </summary>
            public string volnbsign;
            public string volnbsignamount;
            public string volnbsignalert;
            /// <summary>
            /// Days setting of the files-to-sign alert. At creation the value is an int from 0 to
            /// 99, with 0 by default. A value read here comes back as text.
            /// </summary>
            public string volnbsignalertdays;
            public string volnbsigntype;
            public string volnbsend;
            public string volnbsendamount;
            public string volnbsendalert;
            /// <summary>
            /// Days setting of the files-to-send alert. At creation it follows the same range as
            /// volnbsignalertdays, from 0 to 99, with 0 by default.
            /// </summary>
            public string volnbsendalertdays;
            public string volnbsendtype;
            public string volnbsignlocked;
            public string volnbsendlocked;
            /// <summary>
            /// Period setting for the event counters that follow.
            /// </summary>
            public string evtperiod;
            public string evtnbrejected;
            public string evtnbrejectedamount;
            public string evtnbrejectedtype;
            public string evtnbstopped;
            public string evtnbstoppedamount;
            public string evtnbreturned;
            public string evtnbreturnedamount;
            public string evtnbarchived;
            public string evtnbarchivedamount;
            /// <summary>
            /// Statistics settings. Each value has a matching period field right after it.
            /// </summary>
            public string statevolnbfilesbank;
            public string statevolnbfilesbankperiod;
            public string statevolnbtrnbank;
            public string statevolnbtrnbankperiod;
            public string statevolnbfilestrn;
            public string statevolnbfilestrnperiod;
            public string statevolnbtrncurr;
            public string statevolnbtrncurrperiod;
            public string staterepfilesbank;
            public string staterepfilesbankperiod;
            public string statereptrnbank;
            public string statereptrnbankperiod;
            /// <summary>
            /// Layout entries of the board, typed as SignBoardLayoutData. SignBoardCreateReq has no
            /// matching field.
            /// </summary>
            public List<SignBoardLayoutData> layout;
        }

        /// <summary>
        /// Input parameters of function SignBoardList
        /// "tools","context","apiname": "SignBoardList","apicall": "/DTSSIGN/boards"
        /// </summary>
        public class SignBoardListReq
        {
            /// <summary>
            /// Front widget parameters.
            /// </summary>
            public WidgetParams widgetparams;
        }

        /// <summary>
        /// Output parameters of function SignBoardList
        /// "tools","context","apiname": "SignBoardList","apicall": "/DTSSIGN/boards"
        /// </summary>
        public class SignBoardListRep
        {
            /// <summary>
            /// List of boards.
            /// </summary>
            public List<SignBoard> boards;

            /// <summary>
            /// Error returned.
            /// </summary>
            public Erreur error;
        }

        /// <summary>
        /// Input parameters for board creation.
        /// </summary>
        public partial class SignBoardCreateReq
        {
            /// <summary>
            /// Front widget parameters.
            /// </summary>
            public WidgetParams widgetparams;

            /// <summary>
            /// Board description.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(140, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "Description", Required = false, Description = "Board description")]
            public string description { get; set; }

            /// <summary>
            /// Show number of files to sign alert on execution date nb of days (default 0).
            /// </summary>
            [Range(0, 99, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show number of files to sign alert on execution date nb of days : between 0 (default) and 99")]
            public int volnbsignalertdays { get; set; }

            /// <summary>
            /// Show number of files to send alert on execution date nb of days (default 0).
            /// </summary>
            [Range(0, 99, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show number of files to send alert on execution date nb of days : between 0 (default) and 99")]
            public int volnbsendalertdays { get; set; }
        }
    }
}

using Sage.SCDTSCommonLib;
using SwaggerWcf.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace TorsaTo
{
    /// <summary>
    /// Request and reply classes of the PAY operations whose classes are absent from the other
    /// pieces: copyrights, workflow delete/activate/deactivate, control procedures and the manage
    /// file operations. Written from the operations that fill and read them.
    /// </summary>
    public partial class PAY : IPAY
    {
        #region PayCopyrightsGet
        public class PayCopyrightsGetReq
        {
            [DataMember]
            [Required]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Widget name", Example = "PAYMANAGEFILE")]
            public string widget { get; set; }
        }

        public class PayCopyrightsGetRep
        {
            public Erreur error;
            public string widgetprofile;
            public bool copyrights = true;
            public List<string> products;
        }
        #endregion

        #region WorkflowDelete, WorkflowActivate, WorkflowDeactivate
        public class WorkflowDeleteReq
        {
            [DataMember]
            [Required]
            [SwaggerWcfProperty(Required = true, Description = "Workflow id list", Example = new[] { "12", "13" })]
            public string[] workflowslist { get; set; }
        }

        public class WorkflowDeleteRep
        {
            public Erreur error;
            public List<string> workflowdeletedlist;
            public List<string> workflownotdeletedlist;
            public string workflowinerror;
        }

        public class WorkflowActivateReq
        {
            [DataMember]
            [Required]
            [SwaggerWcfProperty(Required = true, Description = "Workflow id list", Example = new[] { "12", "13" })]
            public string[] workflowslist { get; set; }
        }

        public class WorkflowActivateRep
        {
            public Erreur error;
            public List<string> workflowactivatedlist;
            public List<string> workflownotactivatedlist;
            public string workflowinerror;
        }

        public class WorkflowDeactivateReq
        {
            [DataMember]
            [Required]
            [SwaggerWcfProperty(Required = true, Description = "Workflow id list", Example = new[] { "12", "13" })]
            public string[] workflowslist { get; set; }
        }

        public class WorkflowDeactivateRep
        {
            public Erreur error;
            public List<string> workflowdeactivatedlist;
            public List<string> workflownotdeactivatedlist;
            public string workflowinerror;
        }

        public partial class WorkflowUpdateReq
        {
            // SuiteSession
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Session for post-control treatment", Example = "SESSION")]
            public string suitesession { get; set; }
            // SuiteConnexion
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Connection for post-control treatment", Example = "CONNEXION")]
            public string suiteconnexion { get; set; }
            // SuiteFolder
            [DataMember]
            [StringLength(512, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Folder for post-control treatment Folder deposit", Example = "FOLDER")]
            public string suitefolder { get; set; }
        }
        #endregion

        #region Control procedures
        public class Ctrlpointdata
        {
            public string name;
            public string value;
        }

        public class Ctrlpoint
        {
            public string type;
            public string idtask;
            public List<Ctrlpointdata> data;
        }

        public class Ctrlproc
        {
            public string elmntid;
            public string description;
            public bool active;
            public string product;
            public string continueafter;
            public string workflow;
            public string nbfiles;
            public List<Ctrlpoint> ctrlpoints;
        }

        public class CtrlprocListReq
        {
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Get filters lists : true or false (default)", Example = "false")]
            public bool bGetFiltersList { get; set; } = false;
        }

        public class CtrlprocListRep
        {
            public Erreur error;
            public string widgetprofile;
            public List<Ctrlproc> ctrlprocs;
            public List<Workflow> workflows;
            public List<SELLATOR.RISKTRANS.Risktrans> risktranslist;
        }

        public class CtrlprocCreateReq
        {
            [DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Product alias (SXA, SXBE, X3, ...)", Example = "SXA")]
            public string product { get; set; }

            [DataMember]
            [Required]
            [StringLength(70, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Description", Example = "PROC1")]
            public string description { get; set; }

            [DataMember]
            [Required]
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = true, Description = "Continue after technical error : 0 (false) or 1 (true)", Example = "0")]
            public string continueafter { get; set; }

            [DataMember]
            [Required]
            [RegularExpression(@"[\d]{1,16}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "Workflow id", Example = "12")]
            public string workflow { get; set; }

            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Control points")]
            public List<Ctrlpoint> ctrlpoints { get; set; }
        }

        public class CtrlprocCreateRep
        {
            public Erreur error;
            public string elmntid;
        }

        public class CtrlprocUpdateReq
        {
            [DataMember]
            [Required]
            [RegularExpression(@"[\d]{1,16}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "Control procedure id", Example = "12")]
            public string elmntid { get; set; }

            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Control points")]
            public List<Ctrlpoint> ctrlpoints { get; set; }
        }

        public class CtrlprocUpdateRep
        {
            public Erreur error;
        }

        public class CtrlprocDeleteReq
        {
            [DataMember]
            [Required]
            [SwaggerWcfProperty(Required = true, Description = "Control procedure id list", Example = new[] { "12", "13" })]
            public string[] ctrlprocslist { get; set; }
        }

        public class CtrlprocDeleteRep
        {
            public Erreur error;
            public List<string> ctrlprocdeletedlist;
            public List<string> ctrlprocnotdeletedlist;
            public string ctrlprocinerror;
        }

        public class CtrlprocActivateReq
        {
            [DataMember]
            [Required]
            [SwaggerWcfProperty(Required = true, Description = "Control procedure id list", Example = new[] { "12", "13" })]
            public string[] ctrlprocslist { get; set; }
        }

        public class CtrlprocActivateRep
        {
            public Erreur error;
            public List<string> ctrlprocactivatedlist;
            public List<string> ctrlprocnotactivatedlist;
            public string ctrlprocinerror;
        }

        public class CtrlprocDeactivateReq
        {
            [DataMember]
            [Required]
            [SwaggerWcfProperty(Required = true, Description = "Control procedure id list", Example = new[] { "12", "13" })]
            public string[] ctrlprocslist { get; set; }
        }

        public class CtrlprocDeactivateRep
        {
            public Erreur error;
            public List<string> ctrlprocdeactivatedlist;
            public List<string> ctrlprocnotdeactivatedlist;
            public string ctrlprocinerror;
        }

        public class Ctrltask
        {
            public string type;
            public string status;
        }

        public class Ctrlprocmonitoring
        {
            public string idproc;
            public string description;
            public string status;
            public string begin;
            public string end;
            public string idfile;
            public string product;
            public List<Ctrltask> ctrltasks;
        }

        public class CtrlprocMonitoringFilter
        {
            [DataMember]
            [RegularExpression("[0-9]{1,5}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = false, Description = "Execution status", Example = "1")]
            public string searchstatus { get; set; }

            [DataMember]
            [StringLength(70, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Description contains", Example = "PROC")]
            public string searchdescription { get; set; }

            [DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "File id contains", Example = "37166A42")]
            public string searchidfile { get; set; }

            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Product contains", Example = "SXA")]
            public string searchproduct { get; set; }

            [DataMember]
            [RegularExpression(@"\d{4}-\d{2}-\d{2}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = false, Description = "Begin date from : yyyy-MM-dd", Example = "2020-11-19")]
            public string searchbegindatefrom { get; set; }

            [DataMember]
            [RegularExpression(@"\d{4}-\d{2}-\d{2}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = false, Description = "Begin date to (excluded) : yyyy-MM-dd", Example = "2020-11-20")]
            public string searchbegindateto { get; set; }
        }

        public class CtrlprocMonitoringReq
        {
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public CtrlprocMonitoringFilter filter { get; set; } = new CtrlprocMonitoringFilter();

            [DataMember]
            [EnsureElementInList(new string[] { "idproc", "description", "status", "begin", "end", "idfile", "product" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Sorted column : idproc, description, status, begin (default), end, idfile, product", Example = "begin")]
            public string sortedColumn { get; set; } = "begin";

            [DataMember]
            [EnsureElementInList(new string[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Sort order : ASC, DESC (default)", Example = "ASC")]
            public string sortOrder { get; set; } = "DESC";

            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Required = false, Description = "Page size : from 1 to 1000 (default)", Example = "100")]
            public int pageSize { get; set; } = 1000;

            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Required = false, Description = "Page number : from 1 (default) to 100000", Example = "1")]
            public int currentPage { get; set; } = 1;

            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Get number of records : true or false (default)", Example = "false")]
            public bool bGetCount { get; set; } = false;
        }

        public class CtrlprocMonitoringRep
        {
            public Erreur error;
            public int totalRecords;
            public List<Ctrlprocmonitoring> ctrlprocs;
        }
        #endregion

        #region Manage files
        /// <summary>
        /// Search fields on the transactions of a file, shared by the parent list and the parent
        /// data list filters.
        /// </summary>
        public class PayManageFileTrnFilter
        {
            [DataMember] [EnsureElementInList("gt", "gte", "lt", "lte", "eq", ErrorMessage = "Value for {0} is incorrect.")]
            public string searchtrnamount1type { get; set; }
            [DataMember] [RegularExpression(@"[0-9]{1,15}(\.[0-9]{1,5})?", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string searchtrnamount1 { get; set; }
            [DataMember] [EnsureElementInList("gt", "gte", "lt", "lte", "eq", ErrorMessage = "Value for {0} is incorrect.")]
            public string searchtrnamount2type { get; set; }
            [DataMember] [RegularExpression(@"[0-9]{1,15}(\.[0-9]{1,5})?", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string searchtrnamount2 { get; set; }
            [DataMember] [StringLength(11, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string searchdebbic { get; set; }
            [DataMember] [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string searchtrnid { get; set; }
            [DataMember] [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string searchtrnamountcurr { get; set; }
            [DataMember] [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            public string searchurgent { get; set; }
            [DataMember] [StringLength(140, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string searchmotif { get; set; }
            [DataMember] [StringLength(16, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string searchmotifeco { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Filter conditions")]
            public List<FilterCondition> value { get; set; }
        }

        public class PayManageFileParentListFilter : PayManageFileTrnFilter
        {
            [DataMember] [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string searchdescription { get; set; }
            [DataMember] [StringLength(250, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string searchpayor { get; set; }
            [DataMember] [StringLength(34, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string searchpayoraccount { get; set; }
            [DataMember] [StringLength(250, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string searchpaye { get; set; }
            [DataMember] [StringLength(34, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string searchpayeaccount { get; set; }
            [DataMember] [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            public string searchfileano { get; set; }
            [DataMember] [RegularExpression("[0-9,]{1,100}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string searchstatus { get; set; }
            [DataMember] [DataType(DataType.DateTime)]
            public string searchexecdatefrom { get; set; }
            [DataMember] [DataType(DataType.DateTime)]
            public string searchexecdateto { get; set; }
            [DataMember] [EnsureElementInList("gt", "gte", "lt", "lte", "eq", ErrorMessage = "Value for {0} is incorrect.")]
            public string searchamount1type { get; set; }
            [DataMember] [RegularExpression(@"[0-9]{1,15}(\.[0-9]{1,5})?", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string searchamount1 { get; set; }
            [DataMember] [EnsureElementInList("gt", "gte", "lt", "lte", "eq", ErrorMessage = "Value for {0} is incorrect.")]
            public string searchamount2type { get; set; }
            [DataMember] [RegularExpression(@"[0-9]{1,15}(\.[0-9]{1,5})?", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string searchamount2 { get; set; }
        }

        public class PayManageFileParentListReq
        {
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public PayManageFileParentListFilter filter { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "id", "dategen", "status", "nbrtrn", "label" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "status", Required = false, Description = "Sorted column : id, dategen, status (default), nbrtrn, label")]
            public string sortedColumn { get; set; } = "status";

            [DataMember]
            [EnsureElementInList(new string[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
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

        public class PayManageFileParentListRep
        {
            public Erreur error;
            public int totalRecords;
            public List<DORTAREN.MANAGEFILE.ParentFile> parentlist;
            public List<DORTAREN.SERVEROBRLib.Ccy> currencylist;
        }

        public class PayManageFileParentDataListFilter : PayManageFileTrnFilter
        {
            [DataMember] [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string searchtrn { get; set; }
            [DataMember] [StringLength(250, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string searchpayor { get; set; }
            [DataMember] [StringLength(34, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string searchaccount { get; set; }
            [DataMember] [DataType(DataType.DateTime)]
            public string searchexecdatefrom { get; set; }
            [DataMember] [DataType(DataType.DateTime)]
            public string searchexecdateto { get; set; }
            [DataMember] [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            public string searchlinkfile { get; set; }
            [DataMember] [StringLength(250, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string searchpaye { get; set; }
            [DataMember] [StringLength(34, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string searchpayeaccount { get; set; }
        }

        public class PayManageFileParentDataListReq
        {
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public PayManageFileParentDataListFilter filter { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "reference", "position", "amount", "dateexec", "payor", "paye" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "reference", Required = false, Description = "Sorted column : reference (default), position, amount, dateexec, payor, paye")]
            public string sortedColumn { get; set; } = "reference";

            [DataMember]
            [EnsureElementInList(new string[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC (default), DESC")]
            public string sortOrder { get; set; } = "ASC";

            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;

            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;
        }

        public class PayManageFileParentDataListRep
        {
            public Erreur error;
            public int geddatalink;
            public int totalRecords;
            public List<DORTAREN.MANAGEFILE.ParentFileData> parentdatalist;
            public List<DORTAREN.SERVEROBRLib.Ccy> currencylist;
        }

        public class PayManageFileChildListFilter
        {
            [DataMember] [StringLength(250, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string searchpayor { get; set; }
            [DataMember] [StringLength(34, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string searchaccount { get; set; }
            [DataMember] [DataType(DataType.DateTime)]
            public string searchexecdatefrom { get; set; }
            [DataMember] [DataType(DataType.DateTime)]
            public string searchexecdateto { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Filter conditions")]
            public List<FilterCondition> value { get; set; }
        }

        public partial class PayManageFileChildListReq
        {
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public PayManageFileChildListFilter filter { get; set; }
        }

        /// <summary>
        /// Filter fields of the parent list: label, status, afano and amount apply to the file
        /// row (DTSAFBANKFILE), the others to its transactions (DTSAFBANKFILECP).
        /// </summary>
        public class PayManageFileParent_Filter : ISXSAFilter
        {
            public override void Validate(FilterCondition condition)
            {
                try
                {
                    foreach (string text in condition.values)
                    {
                        switch (condition.field)
                        {
                            case "status":
                            case "afano":
                                if (!System.Text.RegularExpressions.Regex.IsMatch(text, "^[0-9]{1,5}$")) throw new Exception(condition.field);
                                break;
                            case "amount":
                                if (!System.Text.RegularExpressions.Regex.IsMatch(text, @"^[0-9]{1,15}(\.[0-9]{1,5})?$")) throw new Exception(condition.field);
                                break;
                            case "dateexec":
                                new DataTypeAttribute(DataType.DateTime).Validate(text, condition.field);
                                break;
                            case "acctdeb":
                            case "acctpaye":
                                if (text.Length > 34) throw new Exception(condition.field);
                                break;
                            default:
                                if (text.Length > 250) throw new Exception(condition.field);
                                break;
                        }
                    }
                }
                catch (Exception)
                {
                    throw new Exception("Incorrect filter value.");
                }
            }

            public override ValueTuple<SqlType, string, string> ToDBColumn(FilterCondition condition)
            {
                switch (condition.field)
                {
                    case "label": return (SqlType.TEXT, "DTSAFBANKFILE.FILEORINAME", string.Empty);
                    case "status": return (SqlType.SQLNumber, "DTSAFBANKFILE.STATUS", string.Empty);
                    case "afano": return (SqlType.SQLNumber, "(SELECT COUNT(*) FROM DTSAFBANKFILECP C WHERE C.FILE_ID = DTSAFBANKFILE.FILE_ID AND C.AFANOID <> 0)", string.Empty);
                    case "amount": return (SqlType.SQLNumber, "(SELECT SUM(C.CTL_MONTANT) FROM DTSAFBANKFILECP C WHERE C.FILE_ID = DTSAFBANKFILE.FILE_ID)", string.Empty);
                    case "payor": return (SqlType.TEXT, "DTSAFBANKFILECP.DEBTOR_NAME", string.Empty);
                    case "acctdeb": return (SqlType.TEXT, "DTSAFBANKFILECP.CTL_CPTDEBIT", string.Empty);
                    case "paye": return (SqlType.TEXT, "DTSAFBANKFILECP.CREDITOR_NAME", string.Empty);
                    case "acctpaye": return (SqlType.TEXT, "DTSAFBANKFILECP.CTL_CPTCREDIT", string.Empty);
                    case "dateexec": return (SqlType.DATETIME, "DTSAFBANKFILECP.CTL_EXEC_DATE", string.Empty);
                }
                throw new Exception(condition.field);
            }
        }

        /// <summary>
        /// Filter fields of the transactions of one file (DTSAFBANKFILECP).
        /// </summary>
        public class PayManageFileParentData_Filter : ISXSAFilter
        {
            public override void Validate(FilterCondition condition)
            {
                try
                {
                    foreach (string text in condition.values)
                    {
                        switch (condition.field)
                        {
                            case "amount":
                            case "afano":
                                if (!System.Text.RegularExpressions.Regex.IsMatch(text, @"^[0-9]{1,15}(\.[0-9]{1,5})?$")) throw new Exception(condition.field);
                                break;
                            case "dateexec":
                                new DataTypeAttribute(DataType.DateTime).Validate(text, condition.field);
                                break;
                            case "acctdeb":
                            case "acctpaye":
                                if (text.Length > 34) throw new Exception(condition.field);
                                break;
                            default:
                                if (text.Length > 250) throw new Exception(condition.field);
                                break;
                        }
                    }
                }
                catch (Exception)
                {
                    throw new Exception("Incorrect filter value.");
                }
            }

            public override ValueTuple<SqlType, string, string> ToDBColumn(FilterCondition condition)
            {
                switch (condition.field)
                {
                    case "reference": return (SqlType.TEXT, "DTSAFBANKFILECP.CTL_REF_TRANS", string.Empty);
                    case "payor": return (SqlType.TEXT, "DTSAFBANKFILECP.DEBTOR_NAME", string.Empty);
                    case "acctdeb": return (SqlType.TEXT, "DTSAFBANKFILECP.CTL_CPTDEBIT", string.Empty);
                    case "paye": return (SqlType.TEXT, "DTSAFBANKFILECP.CREDITOR_NAME", string.Empty);
                    case "acctpaye": return (SqlType.TEXT, "DTSAFBANKFILECP.CTL_CPTCREDIT", string.Empty);
                    case "dateexec": return (SqlType.DATETIME, "DTSAFBANKFILECP.CTL_EXEC_DATE", string.Empty);
                    case "amount": return (SqlType.SQLNumber, "DTSAFBANKFILECP.CTL_MONTANT", string.Empty);
                    case "currency": return (SqlType.TEXT, "DTSAFBANKFILECP.CTL_DEVISE", string.Empty);
                    case "afano": return (SqlType.SQLNumber, "DTSAFBANKFILECP.AFANOID", string.Empty);
                }
                throw new Exception(condition.field);
            }
        }

        public class PayManageFileEditionReq
        {
            [DataMember]
            [SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC", Required = true, Description = "It is an guid")]
            [Required]
            [RegularExpression("[A-Za-z0-9\\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string fileid { get; set; }
        }

        public class PayManageFileEditionRep
        {
            public Erreur error;
            /// <summary>
            /// The edition zipped and base64 encoded.
            /// </summary>
            public string filecontent;
        }

        public class PayManageFileDropOutReq
        {
            [DataMember]
            [SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC", Required = true, Description = "It is an guid")]
            [Required]
            [RegularExpression("[A-Za-z0-9\\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string fileid { get; set; }

            [DataMember]
            [SwaggerWcfProperty(Example = "Duplicate file", Required = false, Description = "Drop out cause")]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string cause { get; set; }
        }

        public class PayManageFileDropOutRep
        {
            public Erreur error;
        }

        public class PayManageFileEndWorkFlowReq
        {
            [DataMember]
            [SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC", Required = true, Description = "It is an guid")]
            [Required]
            [RegularExpression("[A-Za-z0-9\\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string fileid { get; set; }
        }

        public class PayManageFileEndWorkFlowRep
        {
            public Erreur error;
        }

        public class PayManageFileTrnId
        {
            [DataMember]
            [Required]
            [RegularExpression("[A-Za-z0-9\\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string fileid { get; set; }

            [DataMember]
            [Required]
            [RegularExpression("[0-9]{1,25}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string pos { get; set; }

            [DataMember]
            [Required]
            [RegularExpression("[0-9]{1,25}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string hpnum { get; set; }
        }

        public class PayManageGenLinkFileReq
        {
            [DataMember]
            [Required]
            [SwaggerWcfProperty(Required = true, Description = "Transactions (file id, position, hpnum) put in the linked file")]
            public List<PayManageFileTrnId> trnlist { get; set; }
        }

        public class PayManageGenLinkFileRep
        {
            public Erreur error;
            public string linkfileid;
        }
        #endregion
    }
}

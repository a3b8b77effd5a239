using DevTrends.WCFDataAnnotations;
using DORTAREN;
using DORTAREN.SERVEROBRLib;
using DTSPAYMENT;
using Sage.SCDTSCommonLib;
using GardeDor;
using SwaggerWcf.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace TorsaTo
{
    /// <summary>
    /// WCF ServiceContract for Payment Module
    /// </summary>
    public partial class PAY : IPAY
    {
        /// <summary>
        /// Send new transactions in Payment module Request
        /// </summary>
        public partial class TransactionReq
        {
            /// <summary>
            /// Iban account
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(34, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "FR7630056001000000000007312",
                Required = true,
                Description = "Iban account.")]
            public string cptetrn { get; set; }

            /// <summary>
            /// Transaction type
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new string[] {"PAYMENT", "COLLECTION"}, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "PAYMENT",
                Required = true,
                Description = "PAYMENT OR COLLECTION")]
            public string typetrn { get; set; }

            /// <summary>
            /// Amount transaction
            /// </summary>
            [DataMember]
            [Required]
            [SwaggerWcfProperty(Example = "35.14",
                Required = true,
                Description = "Transaction amount.")]
            public decimal amounttrn { get; set; }

        }

        /// <summary>
        /// Generic class to handle multi-lingual data used in messages.
        /// </summary>
        public class LocData
        {
            /// <summary>
            /// French value  
            /// </summary>
            public string fr;
            /// <summary>
            /// Spanish value  
            /// </summary>
            public string es;
            /// <summary>
            /// English value  
            /// </summary>
            public string en;
            /// <summary>
            /// Portuguese value  
            /// </summary>
            public string pt;
            /// <summary>
            /// Italian value  
            /// </summary>
            public string it;
        }

        /// <summary>
        /// Class representing information about transaction status.
        /// </summary>
        public class StatusTrnRep
        {
            /// <summary>
            /// Transaction status label
            /// </summary>
            public LocData label;
            /// <summary>
            /// Date/time of transaction status
            /// </summary>
            public string date;
            /// <summary>
            /// Transaction status code - ISO 20022 compliant
            /// </summary>
            public string id;
            /// <summary>
            /// Additional information
            /// </summary>
            public LocData addinfo;
        }

        /// <summary>
        /// Class representing information about processed transactions used in responses.
        /// </summary>
        public class TransactionRep
        {
            /// <summary>
            /// Transaction final/external reference
            /// </summary>
            public string reftrn;
            /// <summary>
            /// IBAN/BBAN bank account
            /// </summary>
            public string cptetrn;
            /// <summary>
            ///Transaction amount 
            /// </summary>
            public decimal amounttrn;
            /// <summary>
            /// Technical status of transaction
            /// </summary>
            public StatusTrnRep statustrn;
            /// <summary>
            /// Internal/frame contract status of transaction
            /// </summary>
            public LocData afstate;
        }

        /// <summary>
        /// Class representing result of transactions followup
        /// </summary>
        public class FollowTrnInXrtSolutionsRep
        {
            /// <summary>
            /// Can contain information if any issue has happened during processing
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Job identifier of the file sent for processing
            /// </summary>
            public string idjob;
            /// <summary>
            /// List of transactions and their status following
            /// </summary>
            public List<TransactionRep> transactions;
        }

        /// <summary>
        /// Class representing information of transactions to process, on behalf of client etc.
        /// </summary>
        public class FollowTrnInXrtSolutionsReq
        {
            /// <summary>
            /// List of transaction
            /// </summary>
            public List<TransactionReq> transactions;
            /// <summary>
            /// Job identifier provided by client
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression("[A-Za-z0-9\\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC",
                Required = true,
                Description = "It is an guid")]
            public string idjob { get; set; }

            /// <summary>
            /// Origin of the request
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SXA",
                Required = true,
                Description = "Client identifier initied in payment module")]
            public string origin { get; set; }
        }

        /// <summary>
        /// Transaction record
        /// </summary>
        public class TrnRef
        {
            /// <summary>
            /// Transaction Reference
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "REF00123",
                Required = true,
                Description = "transaction reference.")]
            public string TransactionReference { get; set; }
        }

        /// <summary>
        /// Class representing transaction infos task list
        /// </summary>
        public class CheckTrnRefReq
        {
            /// <summary>
            /// Origin of the request
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression("\\w{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "SXA",
                Required = true,
                Description = "Client identifier initied in payment module")]
            public string origin { get; set; }
            /// <summary>
            /// Transaction reference list
            /// </summary>
            public List<TrnRef> TransactionReferenceList { get; set; }
        }

        /// <summary>
        /// Transaction detail
        /// </summary>
        public class TrnFindData
        {
            /// <summary>
            /// Id Job
            /// </summary>
            public string IdJob { get; set; }
            /// <summary>
            /// Transaction Type
            /// </summary>
            public string TransactionType { get; set; }
            /// <summary>
            /// Payor account number
            /// </summary>
            public string DebtorAcctId { get; set; }
            /// <summary>
            /// Payee account number
            /// </summary>
            public string CreditorAcctId { get; set; }
            /// <summary>
            /// Amount
            /// </summary>
            public decimal TransactionAmount { get; set; }
            /// <summary>
            /// Amount currency
            /// </summary>
            public string TransactionTransfertCurrency { get; set; }
            /// <summary>
            /// Execution date
            /// </summary>
            public string TransactionExecutionDate { get; set; }
        }

        /// <summary>
        /// Reference record
        /// </summary>
        public class TrnRefData
        {
            /// <summary>
            /// Transaction Reference
            /// </summary>
            public string TransactionReference { get; set; }
            /// <summary>
            /// Transaction detail availability
            /// </summary>
            public bool TransactionFound { get; set; }
            /// <summary>
            /// Transaction detail
            /// </summary>
            public List<TrnFindData> TransactionList { get; set; }
        }

        /// <summary>
        /// Class representing transaction reference with flag for existance
        /// </summary>
        public class CheckTrnRefRep
        {
            /// <summary>
            /// Can contain information if any issue has happened during processing
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Transaction reference list with flag and detail if exists
            /// </summary>
            public List<TrnRefData> TransactionReferenceList { get; set; }
        }

        /// <summary>
        /// List filter type
        /// </summary>
        public class PayJobListFilter
        {
            /// <summary>
            /// id job filter
            /// </summary>
            [DataMember]
            [RegularExpression("[A-Za-z0-9\\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC",
                Required = false,
                Description = "Filter by Id Job.")]
            public string idjob { get; set; }
            /// <summary>
            /// status filter = "1" or "2" or "3"
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1",
                Required = false,
                Description = "Filter by Status : 1 for in progress, 2 for Completed with error, 3 for Completed with success.")]
            public string statusjob { get; set; }
            /// <summary>
            /// periodjob filter = "1" or "2" or "3" or "4" or "5" or "6" or "7"
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "1", "2", "3", "4", "5", "6", "7" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1",
               Required = false,
               Description = "filter by creation datetime period : 1 for today, 2 for the last 7 days, 3 for the last 30 days, 4 for the 12 last months, 5 for this week, 6 for this month, 7 for this year")]
            public string periodjob { get; set; }
            /// <summary>
            /// searchtrntype filter = 0 or 1
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0",
               Required = false,
               Description = "0: Payment, 1: Direct debit")]
            public string searchtrntype { get; set; }
            /// <summary>
            /// searchpayor filter = string account number
            /// </summary>
            [DataMember]
            [StringLength(34, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "30001",
               Required = false,
               Description = "Exact or partial account number")]
            public string searchpayoraccount { get; set; }
            /// <summary>
            /// searchpaye filter = string account number
            /// </summary>
            [DataMember]
            [StringLength(34, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "30001",
               Required = false,
               Description = "Exact or partial account number")]
            public string searchpayeaccount { get; set; }
            /// <summary>
            /// searchexecdatefrom filter = date
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19",
              Required = false,
              Description = "Execution date from : yyyy-MM-dd for a date")]
            public string searchexecdatefrom { get; set; }
            /// <summary>
            /// searchexecdateto filter = date
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20",
              Required = false,
              Description = "Execution date to (excluded) : yyyy-MM-dd for a date")]
            public string searchexecdateto { get; set; }
            /// <summary>
            /// searchtrnamount1type filter : '=', '<', '<=', '>', '>='
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "=", "<", "<=", ">", ">=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = ">",
               Required = false,
               Description = "Transaction Amount 1 type")]
            public string searchtrnamount1type { get; set; }
            /// <summary>
            /// searchtrnamount1 filter : double
            /// </summary>
            [DataMember]
            [DataType(DataType.Currency)]
            [SwaggerWcfProperty(Example = "2000.32",
               Required = false,
               Description = "Transaction Amount 1")]
            public string searchtrnamount1 { get; set; }
            /// <summary>
            /// searchtrnamount2type filter : '<', '<='
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "<", "<=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "<=",
               Required = false,
               Description = "Transaction Amount 2 type")]
            public string searchtrnamount2type { get; set; }
            /// <summary>
            /// searchtrnamount2 filter : double
            /// </summary>
            [DataMember]
            [DataType(DataType.Currency)]
            [SwaggerWcfProperty(Example = "4000.54",
               Required = false,
               Description = "Transaction Amount 2")]
            public string searchtrnamount2 { get; set; }
            /// <summary>
            /// searchpayor filter = string account name
            /// </summary>
            [DataMember]
            [StringLength(140, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "COMPANY",
                Required = false,
                Description = "Exact or partial company name")]
            public string searchpayor { get; set; }
            /// <summary>
            /// searchpaye filter = string account name
            /// </summary>
            [DataMember]
            [StringLength(140, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "COMPANY",
                Required = false,
                Description = "Exact or partial company name")]
            public string searchpaye { get; set; }
            /// <summary>
            /// searchdebbic filter
            /// </summary>
            [DataMember]
            [StringLength(12, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SOGEFRPP",
                Required = false,
                Description = "Exact or partial BIC")]
            public string searchdebbic { get; set; }
            /// <summary>
            /// searchtrnref filter
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "ref",
                Required = false,
                Description = "Exact or partial transaction reference")]
            public string searchtrnref { get; set; }
            /// <summary>
            /// searchtrnamountcurr filter
            /// </summary>
            [DataMember]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SOGEFRPP",
                Required = false,
                Description = "Transfert currency")]
            public string searchtrnamountcurr { get; set; }
            /// <summary>
            /// searchurgent filter = 0 or 1
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0",
               Required = false,
               Description = "1: Urgent, 0: No urgent")]
            public string searchurgent { get; set; }
            /// <summary>
            /// searchmotif filter
            /// </summary>
            [DataMember]
            [StringLength(250, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "Motif",
               Required = false,
               Description = "Motif")]
            public string searchmotif { get; set; }
        }

        /// <summary>
        /// Payment job list response
        /// </summary>
        public class PayJobListRep
        {
            /// <summary>
            /// error
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Payment job list
            /// </summary>
            public List<PayJob> payjoblist;
            /// <summary>
            /// Currency list
            /// </summary>
            public List<Ccy> currencylist;
            /// <summary>
            /// Number of job (total number of records in result)
            /// </summary>
            public int totalRecords;
        }

        /// <summary>
        /// Class representing request to get payment job list
        /// </summary>
        public class PayJobListReq
        {
            /// <summary>
            /// Data filter
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public PayJobListFilter filter { get; set; }
            /// <summary>
            /// Sorted column : idjob, status, datecrea (default)
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "idjob", "status", "datecrea"}, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "idjob",
               Required = false,
               Description = "Sorted column : idjob (default), status, datecrea")]
            public string sortedColumn { get; set; } = "datecrea";
            /// <summary>
            /// asc, desc (default)
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "asc", "desc" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "asc",
               Required = false,
               Description = "Sort order : asc, desc (default)")]
            public string sortOrder { get; set; } = "desc";
            /// <summary>
            /// page size - counting records for each page - 1000 (default), from 1 to 1000
            /// </summary>
            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "100",
               Required = false,
               Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;
            /// <summary>
            /// page number : from 1 (default) to 100000
            /// </summary>
            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1",
               Required = false,
               Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;
            /// <summary>
            /// Get number of statements : true or false (default)
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "false",
               Required = false,
               Description = "Get number of statements : true or false (default)")]
            public bool bGetCount { get; set; }
            /// <summary>
            /// Get filters lists : true or false (default)
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "false",
               Required = false,
               Description = "Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; }
        }

        /// <summary>
        /// Payment transaction list for job response
        /// </summary>
        public class PayTrnListByJobRep
        {
            /// <summary>
            /// error
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Payment transaction list
            /// </summary>
            public List<PayTrn> paytrnlist;
            /// <summary>
            /// Number of transactions (total number of records in result)
            /// </summary>
            public int totalRecords;
        }

        /// <summary>
        /// Class representing request to get payment transaction list for given job
        /// </summary>
        public class PayTrnListByJobReq
        {
            /// <summary>
            /// Data filter
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public PayJobListFilter filter { get; set; }
            /// <summary>
            /// Sorted column : ref (default), dateexec, amount
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "ref", "dateexec", "amount" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ref",
               Required = false,
               Description = "Sorted column : idjob (default), status, datecrea")]
            public string sortedColumn { get; set; } = "ref";
            /// <summary>
            /// asc, desc (default)
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "asc", "desc" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "asc",
               Required = false,
               Description = "Sort order : asc, desc (default)")]
            public string sortOrder { get; set; } = "desc";
            /// <summary>
            /// page size - counting records for each page - 1000 (default), from 1 to 1000
            /// </summary>
            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "100",
               Required = false,
               Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;
            /// <summary>
            /// page number : from 1 (default) to 100000
            /// </summary>
            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1",
               Required = false,
               Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;
            /// <summary>
            /// Get number of statements : true or false (default)
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "false",
               Required = false,
               Description = "Get number of statements : true or false (default)")]
            public bool bGetCount { get; set; }
            /// <summary>
            /// Get filters lists : true or false (default)
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "false",
               Required = false,
               Description = "Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; }
        }

        /// <summary>
        /// Class representing response after relaunching job
        /// </summary>
        public class PayJobRelaunchRep
        {
            /// <summary>
            /// error
            /// </summary>
            public Erreur error;
        }

        /// <summary>
        /// Class representing request to relaunch job
        /// </summary>
        public class PayJobRelaunchReq
        {
            /// <summary>
            /// Id Job
            /// </summary>
            [Required]
            [DataMember]
            [RegularExpression("[A-Za-z0-9\\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC",
                Required = true,
                Description = "Id Job For Payment.")]
            public string payidjob { get; set; }
            /// <summary>
            /// Id File
            /// </summary>
            [Required]
            [DataMember]
            [RegularExpression("[0-9]{1,15}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "150",
                Required = true,
                Description = "Id File For Payment.")]
            public string payidfic { get; set; }
        }

        /// <summary>
        /// Payment JSON flow before enrichment response
        /// </summary>
        public class PayJsonFlowOriRep
        {
            /// <summary>
            /// error
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Job id
            /// </summary>
            public string idjob;
            /// <summary>
            /// original json flux before enrichment
            /// </summary>
            public string jsonori;
        }

        /// <summary>
        /// Class representing request to get original JSON flux
        /// </summary>
        public class PayJsonFlowOriReq
        {
            /// <summary>
            /// Id Job
            /// </summary>
            [Required]
            [DataMember]
            [RegularExpression("[A-Za-z0-9\\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC",
                Required = true,
                Description = "Id Job For Payment.")]
            public string payidjob { get; set; }
        }

        /// <summary>
        /// Payment generated file response
        /// </summary>
        public class PayFileGenRep
        {
            /// <summary>
            /// error
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Id File
            /// </summary>
            public string idfile;
            /// <summary>
            /// generated file
            /// </summary>
            public string paygenfile;
        }

        /// <summary>
        /// Class representing request to get payment generated file
        /// </summary>
        public class PayFileGenReq
        {
            /// <summary>
            /// Id File
            /// </summary>
            [Required]
            [DataMember]
            [RegularExpression("[0-9]{1,16}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "1",
                Required = true,
                Description = "Id file For Payment.")]
            public string payidfile { get; set; }
        }

        /// <summary>
        /// Class representing a Task Anomaly in File Following
        /// </summary>
        public class PayFileTrackingStatusTaskAno
        {
            /// <summary>
            /// Anomaly message
            /// </summary>
            public string anomaly;
            /// <summary>
            /// Nb of transactions for one anomaly
            /// </summary>
            public int nbtrans;
        }

        /// <summary>
        /// Class representing status information in File Following
        /// </summary>
        public class PayFileTrackingStatus
        {
            /// <summary>
            /// Creation date/time (“yyyy-MM-dd HH:mm:ss” format)
            /// </summary>
            public string statusdate;
            /// <summary>
            /// Status value or label value
            /// </summary>
            public string status;
            /// <summary>
            /// Name of the user who caused the status change
            /// </summary>
            public string statususer;
            /// <summary>
            /// Additional information
            /// </summary>
            public string infos;
            /// <summary>
            /// List of PayFileTrackingStatusTaskAno for one status- PayFileTrackingStatusTaskAno object
            /// </summary>
            public List<PayFileTrackingStatusTaskAno> anolist;
        }

        /// <summary>
        /// Class representing file following response
        /// </summary>
        public class PayFileTrackingRep
        {
            /// <summary>
            /// Can contain information if any issue has happened during processing
            /// </summary>
            public Erreur error;
            /// <summary>
            /// List of statues
            /// </summary>
            public List<PayFileTrackingStatus> statuslist;
        }

        /// <summary>
        /// Class representing follow request
        /// </summary>
        public class PayFileTrackingReq
        {
            /// <summary>
            /// File identifier
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression("[A-Za-z0-9\\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC",
                Required = true,
                Description = "Id File.")]
            public string fileid { get; set; }
            /// <summary>
            /// Origin of the request
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression("\\w{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "SXA",
                Required = true,
                Description = "Client identifier")]
            public string origin { get; set; }
        }

        /// <summary>
        /// Class representing download request
        /// </summary>
        public class PayFileDownloadReq
        {
            /// <summary>
            /// File identifier
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression("[A-Za-z0-9\\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC",
                Required = true,
                Description = "Id File.")]
            public string fileid { get; set; }
            /// <summary>
            /// Origin of the request
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression("\\w{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "SXA",
                Required = true,
                Description = "Client identifier")]
            public string origin { get; set; }
        }

        /// <summary>
        /// Class representing download Response
        /// </summary>
        public class PayFileDownloadRep
        {
            /// <summary>
            /// Can contain information if any issue has happened during processing
            /// </summary>
            public Erreur error;
            /// <summary>
            /// file
            /// </summary>
            public string file;
        }

        /// <summary>
        /// SxaCodetrnIssuingagentbic request - SxaCodetrnIssuingagentbic
        /// </summary>
        public class SxaCodetrnIssuingagentbicReq
        {
            /// <summary>
            /// payment Integration Identifier 
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression("[A-Za-z0-9\\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC",
                Required = true,
                Description = "Id Job For Payment.")]
            public string payidjob { get; set; }
            /// <summary>
            /// payment generated file integration identifier
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression("[0-9]{1,16}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "405",
                Required = true,
                Description = "Id File For Payment.")]
            public string payidfile { get; set; }

            /// <summary>
            /// bicbank
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression("^[A-Z0-9]{8}$|^[A-Z0-9]{11}$",
                ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = "^[A-Z0-9]{8}$|^[A-Z0-9]{11}$",
                Example = "BNPAFRPP",
                Required = true,
                Description = "BIC Bank")]
            public string bicbank { get; set; }

            /// <summary>
            /// Profile used
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(64, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SCT VTSDOM 001.001.03",
                Required = true,
                Description = "payment profil.")]
            public string profilpay { get; set; }

        }

        /// <summary>
        /// SxaCodetrnIssuingagentbic response - SxaCodetrnIssuingagentbic
        /// </summary>
        public class SxaCodetrnIssuingagentbicRep
        {
            /// <summary>
            /// error
            /// </summary>
            public Erreur error;
            /// <summary>
            /// codetrn Response
            /// </summary>
            public string codetrn { get; set; }
            /// <summary>
            /// issuingagentbic
            /// </summary>
            public string issuingagentbic { get; set; }

        }

        /// <summary>
        /// frpServerInfo request - frpSessionConnInfo
        /// </summary>
        public partial class FrpSessionConnInfoReq
        {
            /// <summary>
            /// transaction code corresponding to the client code in COM contract or in external file
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(25, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "PAYSUPP",
                Required = true,
                Description = "transaction code corresponding to the client code in COM contract or in external file")]
            public string codetrn { get; set; }

            /// <summary>
            /// issuing agent bic
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(11, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "PSSTFRPPSCE",
                Required = true,
                Description = "issuing agent bic")]
            public string issuingagentbic { get; set; }

            /// <summary>
            /// parties   //for each transaction in payment file
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "COMPANY",
                Required = false,
                Description = "parties")]
            public string parties { get; set; }

            /// <summary>
            /// payment Integration Identifier 
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression("[A-Za-z0-9\\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC",
                Required = true,
                Description = "Id Job For Payment.")]
            public string payidjob { get; set; }

            /// <summary>
            /// payment file zipped with gzip and base64 encoded
            /// </summary>
            [DataMember]
            [RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "",
                Required = false,
                Description = "payment file zipped with gzip and base64 encoded")]
            public string filedata { get; set; }

            /// <summary>
            /// workflow id.
            /// </summary>
            [DataMember]
            [RegularExpression("[0-9]{1,16}|", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "123",
                Required = false,
                Description = "workflow id.")]
            public string workflow { get; set; }


            /// <summary>
            /// federate workgroup.
            /// </summary>
            [DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "WORKGROUP",
                Required = false,
                Description = "federate workgroup")]
            public string federatewkgrp { get; set; }
        }
    }
}

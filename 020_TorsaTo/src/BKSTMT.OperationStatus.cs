/*
 * Declares the request and reply shapes the BKSTMT service exchanges for operation detail lists,
 * data-to-control extraction, saved operation options, and status lists for files and remittances.
 * Request members carry DataAnnotations and DevTrends WCF validation attributes, so values can be
 * checked against the fixed lists, maximum lengths and ranges written here. SwaggerWcf attributes
 * supply the examples and descriptions for the API description. Every list request follows one
 * pattern: an optional filter object, a count flag, a sort column, a sort order, a page size and a
 * page number. Each of those members has a default that passes its own attribute. Replies are
 * plain classes with public fields, and each has an error member that starts null.
 */
using System.ServiceModel;
using DevTrends.WCFDataAnnotations;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sage.SCDTSCommonLib;
using DTSBANKSTATEMENT;
using UMAPILib;
using System.ComponentModel.DataAnnotations;
using SwaggerWcf.Attributes;

namespace TorsaTo
{
    public partial class BKSTMT : IBKSTMT
    {
        public partial class OperationDetailsListFilter
        {
            /// <summary>
            /// The first operator may be any of the five comparisons, but the second slot below
            /// accepts only &lt; and &lt;=. So only the first slot can express equality or a lower
            /// bound. With the examples, &gt; 2000.32 and &lt; 4000.44 select an amount strictly
            /// between the two.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "=", "<", "<=", ">", ">=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = ">", Required = false, Description = "Transaction Amount 1 type")]
            public string searchtrnamount1type { get; set; }

            /// <summary>
            /// Amounts travel as strings. DataType(Currency) records their meaning but does not by
            /// itself check that the text parses as a number, so the attributes here would not
            /// reject "abc".
            /// </summary>
            [DataMember]
            [DataType(DataType.Currency)]
            [SwaggerWcfProperty(Example = "2000.32", Required = false, Description = "Transaction Amount 1")]
            public string searchtrnamount1 { get; set; }

            /// <summary>
            /// This upper-bound operator does not accept &gt; or =, so a single exact-amount match
            /// has to use the first slot.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "<", "<=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "<", Required = false, Description = "Transaction Amount 2 type")]
            public string searchtrnamount2type { get; set; }

            /// <summary>
            /// Neither bound nor its operator has a Required attribute, so a caller can send either
            /// bound alone or neither.
            /// </summary>
            [DataMember]
            [DataType(DataType.Currency)]
            [SwaggerWcfProperty(Example = "4000.44", Required = false, Description = "Transaction Amount 2")]
            public string searchtrnamount2 { get; set; }

            /// <summary>
            /// The instructed amount uses the same two-slot scheme as the transaction amount: any
            /// comparison here, and only &lt; or &lt;= in the second slot.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "=", "<", "<=", ">", ">=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = ">", Required = false, Description = "Instructed Amount 1 type")]
            public string searchinstramount1type { get; set; }

            [DataMember]
            [DataType(DataType.Currency)]
            [SwaggerWcfProperty(Example = "2000.32", Required = false, Description = "Instructed Amount 1")]
            public string searchinstramount1 { get; set; }

            /// <summary>
            /// This slot has the same restriction as searchtrnamount2type: only &lt; or &lt;= is
            /// listed.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "<", "<=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "<", Required = false, Description = "Instructed Amount 2 type")]
            public string searchinstramount2type { get; set; }

            [DataMember]
            [DataType(DataType.Currency)]
            [SwaggerWcfProperty(Example = "4000.44", Required = false, Description = "Instructed Amount 2")]
            public string searchinstramount2 { get; set; }

            /// <summary>
            /// The counter-value amount repeats the scheme, so this filter holds three amount
            /// ranges side by side with identical operator lists.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "=", "<", "<=", ">", ">=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = ">", Required = false, Description = "CounterValue Amount 1 type")]
            public string searchcontramount1type { get; set; }

            [DataMember]
            [DataType(DataType.Currency)]
            [SwaggerWcfProperty(Example = "2000.32", Required = false, Description = "CounterValue Amount 1")]
            public string searchcontramount1 { get; set; }

            [DataMember]
            [EnsureElementInList(new[] { "<", "<=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "<", Required = false, Description = "CounterValue Amount 2 type")]
            public string searchcontramount2type { get; set; }

            [DataMember]
            [DataType(DataType.Currency)]
            [SwaggerWcfProperty(Example = "4000.44", Required = false, Description = "CounterValue Amount 2")]
            public string searchcontramount2 { get; set; }

            /// <summary>
            /// StringLength sets only a maximum of 3, so a two-letter code, an empty string or null
            /// also pass. The two currency fields below share this rule.
            /// </summary>
            [DataMember]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "USD", Required = false, Description = "Transaction Amount Currency")]
            public string searchtrnamountcurr { get; set; }

            [DataMember]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "USD", Required = false, Description = "Instructed Amount Currency")]
            public string searchinstramountcurr { get; set; }

            [DataMember]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "USD", Required = false, Description = "CounterValue Amount Currency")]
            public string searchcontramountcurr { get; set; }
        }

        /// <summary>
        /// Request for a page of operation details. Every member is optional and every default
        /// passes its own attribute, so a body of just braces is read as: no filter, no count,
        /// empty sort column, descending order, page 1 of size 1000.
        /// </summary>
        public class OperationDetailsListReq
        {
            /// <summary>
            /// filter is null when omitted, so code reading it must check for null before touching
            /// its fields.
            /// </summary>
            [DataMember(IsRequired = false)]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public OperationDetailsListFilter filter { get; set; }

            /// <summary>
            /// Defaults to false. The reply's totalRecords is a plain int that stays 0 unless it is
            /// assigned.
            /// </summary>
            [DataMember(IsRequired = false)]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of transactions : true or false (default)")]
            public bool bGetCount { get; set; } = false;

            /// <summary>
            /// The default empty string is itself in the accepted list, so leaving the column unset
            /// passes validation. The four column names are the only other accepted values.
            /// </summary>
            [DataMember(IsRequired = false)]
            [EnsureElementInList(new[] { "", "REFERENCE", "AMOUNT", "TYPE", "DESCRIPTION" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "REFERENCE", Required = false, Description = "Sorted column : REFERENCE, AMOUNT, TYPE, DESCRIPTION")]
            public string sortedColumn { get; set; } = "";

            /// <summary>
            /// Only the upper-case spellings ASC and DESC are listed, so "asc" is not among the
            /// accepted values.
            /// </summary>
            [DataMember(IsRequired = false)]
            [EnsureElementInList(new[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC, DESC (default)")]
            public string sortOrder { get; set; } = "DESC";

            /// <summary>
            /// The range is inclusive, so 1 and 1000 pass while 0 and 1001 fail. The default equals
            /// the maximum, so an unset page size asks for the largest allowed page.
            /// </summary>
            [DataMember(IsRequired = false)]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;

            /// <summary>
            /// Pages are numbered from 1. A value of 0 is outside the range and fails the check.
            /// </summary>
            [DataMember(IsRequired = false)]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;
        }

        /// <summary>
        /// Reply for the operation detail list. Its members are public fields without serialization
        /// attributes, unlike the attributed properties on the request classes.
        /// </summary>
        public class OperationDetailsListRep
        {
            public Erreur error = null;
            /// <summary>
            /// This list starts null rather than empty, so a consumer must handle both null and an
            /// empty list.
            /// </summary>
            public List<OPESTMT.OperationDetail> accountdetaillist = null;
            /// <summary>
            /// A plain int with no initializer, so it reads 0 until assigned.
            /// </summary>
            public int totalRecords;
        }
        /// <summary>
        /// Reply with an error slot and a single string field named file. Neither field carries any
        /// attribute.
        /// </summary>
        public class OperationGetDataToCtrlRep
        {
            public Erreur error = null;
            public string file;
        }
        /// <summary>
        /// Both members of this request are marked Required. Unlike the list requests, an empty
        /// body does not satisfy its attributes.
        /// </summary>
        public class OperationGetDataToCtrlReq
        {
            /// <summary>
            /// type accepts exactly one of the two listed upper-case codes.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new[] { "PRELEV", "CREDIT" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "PRELEV", Required = true, Description = "data type : PRELEV, CREDIT")]
            public string type { get; set; }

            /// <summary>
            /// lastrun is text, not a DateTime. The format shown in its description is not enforced
            /// by DataType(DateTime), which does not parse the value.
            /// </summary>
            [DataMember]
            [Required]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19 15:31:20", Required = true, Description = "Last run date : yyyy-MM-dd HH:mm:ss for a date")]
            public string lastrun { get; set; }
        }
        public class OperationOptionsGetRep
        {
            public Erreur error = null;
            public List<OPESTMT.OperationOption> options;
            public List<string> originlist;
            public List<string> entitylist;
            public List<string> banklist;
            public string types;
            public bool copyrights = true;
        }
        /// <summary>
        /// One named setting: name is checked against a fixed list of upper-case keys, while value
        /// is free text.
        /// </summary>
        public class OperationOption
        {
            [DataMember]
            [Required]
            [EnsureElementInList(new[] { "DIRECTACCOUNT", "WITHWAIT", "WITHINFO", "TRNFILENTITY", "TRNFILBANK", "TRNFILPERIODCRE", "TRNFILPERIODOPE", "TRNFILTYP", "TRNFILSTATUS"}, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = true, Description = "DIRECTACCOUNT, WITHWAIT, WITHINFO, TRNFILENTITY, TRNFILBANK, TRNFILPERIODOPE, TRNFILPERIODVAL, TRNFILTYP, TRNFILSTATUS")]
            public string name { get; set; }

            /// <summary>
            /// value is a string for every name. A flag travels as "0" or "1" and a filter-type
            /// name carries other text, and nothing on this class checks that a value fits its
            /// name.
            /// </summary>
            [DataMember]
            [Required]
            [SwaggerWcfProperty(Example = "0", Required = true, Description = "0 for false, 1 for true or a value for filters")]
            public string value { get; set; }
        }
        /// <summary>
        /// Reply with only an error field and no initializer, so the field is null until assigned.
        /// </summary>
        public class OperationOptionsSaveRep
        {
            public Erreur error;
        }
        /// <summary>
        /// options defaults to null and is not required, so an empty body gives null here rather
        /// than an empty list.
        /// </summary>
        public class OperationOptionsSaveReq
        {
            [DataMember(IsRequired = false)]
            public List<OperationOption> options { get; set; } = null;
        }

        /// <summary>
        /// Filter for status files. Every member is optional; banks is the only list, and
        /// laststatus is the only member with a default.
        /// </summary>
        public class StatusFilesListFilter
        {
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SXA", Required = false, Description = "Origin")]
            public string origin { get; set; }

            /// <summary>
            /// ArrayElementMaxLength caps each entry at 128 characters; it does not limit how many
            /// entries the list holds. There is no Required attribute on the property, so the list
            /// may be absent.
            /// </summary>
            [DataMember]
            [ArrayElementMaxLength(128, ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = new[] { "BNP", "CA" }, Required = true, Description = "Bank list")]
            public List<string> banks { get; set; }

            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "Banque Nationale de Paris", Required = false, Description = "Exact or partial bank description")]
            public string libbank { get; set; }

            /// <summary>
            /// status takes a single code, not a list, and that code must be one of the listed
            /// four-letter codes.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "ACCP", "ACSP", "ACTC", "ACWC", "PART", "PDNG", "RCVD", "RJCT", "RCVC", "RVCM", "RVNA", "RVMC", "RVNM", "RCVC" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ACCP", Required = false, Description = "Status : ACCP, ACSP, ACTC, ACWC, PART, PDNG, RCVD, RJCT, RCVC , RVCM, RVNA, RVMC, RVNM, RCVC")]
            public string status { get; set; }

            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "BO-2013", Required = false, Description = "Exact or partial original file reference")]
            public string reference { get; set; }

            /// <summary>
            /// Dates travel as yyyy-MM-dd text. The to date is excluded, so a range from day D to
            /// day D+1 covers exactly day D, and giving the same day for both covers nothing.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Status date from : yyyy-MM-dd for a date")]
            public string statusdatefrom { get; set; }

            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Status date to (excluded) : yyyy-MM-dd for a date")]
            public string statusdateto { get; set; }

            [DataMember]
            [StringLength(140, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "ORIGIN", Required = false, Description = "Exact or partial origin")]
            public string statusorigin { get; set; }

            /// <summary>
            /// laststatus is a "0" or "1" string rather than a bool. The default "0" is in the
            /// accepted list, so an omitted value passes.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Get only last status : 0 (default) for FALSE, 1 for TRUE")]
            public string laststatus { get; set; } = "0";
        }

        /// <summary>
        /// Request for a page of status files. It is built like the operation details request but
        /// adds a bGetFiltersList flag and defaults the sort column to BANK.
        /// </summary>
        public class StatusFilesListReq
        {
            [DataMember(IsRequired = false)]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public StatusFilesListFilter filter { get; set; }

            [DataMember(IsRequired = false)]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of statements : true or false (default)")]
            public bool bGetCount { get; set; } = false;

            /// <summary>
            /// StatusFilesListRep carries originlist and banklist fields next to the page of files,
            /// and this flag is the request member named for filter lists.
            /// </summary>
            [DataMember(IsRequired = false)]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; } = false;

            /// <summary>
            /// The empty string is not in this list, unlike the operation request. An unset sort
            /// column stays BANK because of the initializer.
            /// </summary>
            [DataMember(IsRequired = false)]
            [EnsureElementInList(new[] { "BANK", "LIBBANK", "ORIGIN", "MSGID", "REFERENCE", "STATUS", "STATUSDATE" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "BANK", Required = false, Description = "Sorted column : BANK (default), LIBBANK, ORIGIN, MSGID, REFERENCE, STATUS, STATUSDATE")]
            public string sortedColumn { get; set; } = "BANK";

            [DataMember(IsRequired = false)]
            [EnsureElementInList(new[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC, DESC (default)")]
            public string sortOrder { get; set; } = "DESC";

            /// <summary>
            /// The paging bounds are the same as in the operation request: 1 to 1000 inclusive,
            /// defaulting to the maximum.
            /// </summary>
            [DataMember(IsRequired = false)]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;

            [DataMember(IsRequired = false)]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;
        }

        /// <summary>
        /// Reply for status files. Besides the page of files and the count, it holds origin and
        /// bank string lists, and all three lists are null until assigned.
        /// </summary>
        public class StatusFilesListRep
        {
            public Erreur error = null;
            public List<STATUSSTMT.StatusFile> statusfilelist = null;
            public int totalRecords;
            public List<string> originlist;
            public List<string> banklist;
        }

        /// <summary>
        /// Filter for remittance statuses. It repeats the status file fields and adds a message id,
        /// an account, one amount range, execution dates, ultimate and account owner text, and
        /// status information text.
        /// </summary>
        public class StatusRemittancesListFilter
        {
            /// <summary>
            /// idmes is text of at most 16 characters rather than a number, so leading zeros or
            /// letters are kept as sent.
            /// </summary>
            [DataMember]
            [StringLength(16, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "12", Required = false, Description = "Internal message identification")]
            public string idmes { get; set; }

            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SXA", Required = false, Description = "Origin")]
            public string origin { get; set; }

            [DataMember]
            [ArrayElementMaxLength(128, ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = new[] { "BNP", "CA" }, Required = true, Description = "Bank list")]
            public List<string> banks { get; set; }

            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "Banque Nationale de Paris", Required = false, Description = "Exact or partial bank description")]
            public string libbank { get; set; }

            /// <summary>
            /// account allows up to 34 characters and may hold a partial number, as the example
            /// shows.
            /// </summary>
            [DataMember]
            [StringLength(34, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "30001", Required = false, Description = "Exact or partial account number")]
            public string account { get; set; }

            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "BO-20130", Required = false, Description = "Exact or partial original remittance identification")]
            public string remid { get; set; }

            [DataMember]
            [EnsureElementInList(new[] { "ACCP", "ACSP", "ACTC", "ACWC", "PART", "PDNG", "RCVD", "RJCT", "RCVC", "RVCM", "RVNA", "RVMC", "RVNM", "RCVC" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ACCP", Required = false, Description = "Status : ACCP, ACSP, ACTC, ACWC, PART, PDNG, RCVD, RJCT, RCVC , RVCM, RVNA, RVMC, RVNM, RCVC")]
            public string status { get; set; }

            /// <summary>
            /// This amount range uses the same two-slot form as the operation filter: any
            /// comparison first, only &lt; or &lt;= second. For example, &gt; 2000.32 with &lt;=
            /// 4000.54 admits 4000.54 itself but not 2000.32.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "=", "<", "<=", ">", ">=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = ">", Required = false, Description = "Amount 1 type")]
            public string amount1type { get; set; }

            [DataMember]
            [DataType(DataType.Currency)]
            [SwaggerWcfProperty(Example = "2000.32", Required = false, Description = "Amount 1")]
            public string amount1 { get; set; }

            [DataMember]
            [EnsureElementInList(new[] { "<", "<=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "<=", Required = false, Description = "Amount 2 type")]
            public string amount2type { get; set; }

            [DataMember]
            [DataType(DataType.Currency)]
            [SwaggerWcfProperty(Example = "4000.54", Required = false, Description = "Amount 2")]
            public string amount2 { get; set; }

            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Status date from : yyyy-MM-dd for a date")]
            public string statusdatefrom { get; set; }

            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Status date to (excluded) : yyyy-MM-dd for a date")]
            public string statusdateto { get; set; }

            /// <summary>
            /// Execution dates follow the same excluded-end rule as status dates. The two date
            /// pairs are separate members, and nothing here stops a caller from sending both.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Execution date from : yyyy-MM-dd for a date")]
            public string execdatefrom { get; set; }

            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Execution date to (excluded) : yyyy-MM-dd for a date")]
            public string execdateto { get; set; }

            /// <summary>
            /// idultimate and accountowner are both capped at 105 characters.
            /// </summary>
            [DataMember]
            [StringLength(105, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "ULTIMATE", Required = false, Description = "Exact or partial ultimate")]
            public string idultimate { get; set; }

            [DataMember]
            [StringLength(105, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "ACCOWNER", Required = false, Description = "Exact or partial ultimate")]
            public string accountowner { get; set; }

            [DataMember]
            [StringLength(140, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "ORIGIN", Required = false, Description = "Exact or partial origin")]
            public string statusorigin { get; set; }

            [DataMember]
            [StringLength(140, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "INFOS", Required = false, Description = "Exact or partial informations")]
            public string statusinfos { get; set; }

            /// <summary>
            /// Same "0"/"1" string flag as in the status file filter, with the default "0" passing
            /// its own list.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Get only last status : 0 (default) for FALSE, 1 for TRUE")]
            public string laststatus { get; set; } = "0";
        }

        /// <summary>
        /// Request for a page of remittance statuses. Compared with the status file request, its
        /// sort list adds REMID, ACCOUNT, ACCOUNTOWNER, EXECDATE and AMOUNT and drops MSGID.
        /// </summary>
        public class StatusRemittancesListReq
        {
            [DataMember(IsRequired = false)]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public StatusRemittancesListFilter filter { get; set; }

            [DataMember(IsRequired = false)]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of statements : true or false (default)")]
            public bool bGetCount { get; set; } = false;

            [DataMember(IsRequired = false)]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; } = false;

            [DataMember(IsRequired = false)]
            [EnsureElementInList(new[] { "BANK", "LIBBANK", "ORIGIN", "REMID", "ACCOUNT", "ACCOUNTOWNER", "STATUS", "STATUSDATE", "EXECDATE", "AMOUNT" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "BANK", Required = false, Description = "Sorted column : BANK (default), LIBBANK, ORIGIN, REMID, ACCOUNT, ACCOUNTOWNER, STATUS, STATUSDATE, EXECDATE, AMOUNT")]
            public string sortedColumn { get; set; } = "BANK";

            [DataMember(IsRequired = false)]
            [EnsureElementInList(new[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC, DESC (default)")]
            public string sortOrder { get; set; } = "DESC";

            /// <summary>
            /// These paging bounds match the other list requests: size 1 to 1000 defaulting to
            /// 1000, and page 1 to 100000 defaulting to 1.
            /// </summary>
            [DataMember(IsRequired = false)]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;

            [DataMember(IsRequired = false)]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;
        }
    }
}

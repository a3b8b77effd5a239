/*
 * Defines the request and reply shapes for the status-statement and export operations of the
 * BKSTMT service, as nested types inside the partial BKSTMT class. Request types carry the rules
 * that incoming values must meet: length caps, allowed-value lists, numeric ranges and
 * whole-string patterns. The Swagger attributes hold the examples and descriptions shown to API
 * users. Reply types are plain public-field holders with no attributes: an Erreur value plus
 * result lists, and in some cases the origin, bank, account or user lists a client can filter by.
 * Each Req/Rep pair is meant to travel together through one service operation.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;

namespace TorsaTo
{
  public partial class BKSTMT : IBKSTMT
  {
        #region Classes StatusRemittancesListReq / StatusRemittancesListRep
        /// <summary>
        /// Reply for a remittance status listing. It has no attributes, so every public field is a
        /// plain result slot. The list-type fields are null until filled.
        /// </summary>
        public class StatusRemittancesListRep
        {
            /// <summary>
            /// Erreur value returned alongside the results. Its meaning comes from the Erreur type,
            /// not from this class.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Page of remittance status rows, typed by the STATUSSTMT namespace of
            /// DTSBANKSTATEMENT.
            /// </summary>
            public System.Collections.Generic.List<DTSBANKSTATEMENT.STATUSSTMT.StatusRemittance> statusremittancelist;
            /// <summary>
            /// Plain int field, so it reads 0 when nothing sets it; 0 alone does not show whether a
            /// count was computed.
            /// </summary>
            public int totalRecords;
            /// <summary>
            /// Distinct origin values a client can filter by, as plain strings.
            /// </summary>
            public System.Collections.Generic.List<string> originlist;
            /// <summary>
            /// Bank values a client can filter by, as plain strings.
            /// </summary>
            public System.Collections.Generic.List<string> banklist;
        }
        #endregion

        #region Classes StatusTransactionsListReq / StatusTransactionsListRep
        /// <summary>
        /// Filter for the transaction status listing. Every property is optional (Required =
        /// false), so a null property applies no check. StringLength only caps length: for idmes,
        /// "12" passes and a 17-character value fails the 16 cap. Several text filters are
        /// described as "exact or partial".
        /// </summary>
        public class StatusTransactionsListFilter
        {
            /// <summary>
            /// Capped at 16 characters, the same bound used for idrem.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "12", Required = false, Description = "Internal message identification")]
            [System.ComponentModel.DataAnnotations.StringLength(16, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string idmes { get; set; }
            /// <summary>
            /// Same 16-character cap as idmes; the value is text even though the example is
            /// numeric.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "12", Required = false, Description = "Internal remittance identification")]
            [System.ComponentModel.DataAnnotations.StringLength(16, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string idrem { get; set; }
            /// <summary>
            /// Up to 128 characters, matching the origin length used in ExportingExportCreateReq.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "SXA", Required = false, Description = "Origin")]
            [System.ComponentModel.DataAnnotations.StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string origin { get; set; }
            /// <summary>
            /// Bank code filter capped at 128 characters; libbank holds the longer description
            /// text.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "BNP", Required = false, Description = "Bank")]
            [System.ComponentModel.DataAnnotations.StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string bank { get; set; }
            /// <summary>
            /// Bank description text, up to 255 characters, the widest cap in this filter.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "Banque Nationale de Paris", Required = false, Description = "Exact or partial bank description")]
            [System.ComponentModel.DataAnnotations.StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string libbank { get; set; }
            /// <summary>
            /// Capped at 34 characters, the same bound as the IBAN filters debiban and crediban.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "30001", Required = false, Description = "Exact or partial account number")]
            [System.ComponentModel.DataAnnotations.StringLength(34, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string account { get; set; }
            /// <summary>
            /// Remittance identifier text, up to 35 characters.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "BO-20130", Required = false, Description = "Exact or partial original remittance identification")]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string remid { get; set; }
            /// <summary>
            /// Transaction identifier text, up to 35 characters, like remid.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "BO-20135", Required = false, Description = "Exact or partial original transaction identification")]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string trnid { get; set; }
            /// <summary>
            /// Free-text description filter, up to 175 characters.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "Description", Required = false, Description = "Exact or partial description")]
            [System.ComponentModel.DataAnnotations.StringLength(175, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string description { get; set; }
            /// <summary>
            /// Only the codes in the attribute's list are accepted, so "ACCP" passes while a code
            /// outside the list is rejected with "Value for status is incorrect.". A null status
            /// skips the check.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "ACCP", Required = false, Description = "Status : ACCP, ACSP, ACTC, ACWC, PART, PDNG, RCVD, RJCT, RCVC , RVCM, RVNA, RVMC, RVNM, RCVC")]
            [Sage.SCDTSCommonLib.EnsureElementInListAttribute(new string[] { "ACCP", "ACSP", "ACTC", "ACWC", "PART", "PDNG", "RCVD", "RJCT", "RCVC", "RVCM", "RVNA", "RVMC", "RVNM", "RCVC" }, ErrorMessage = "Value for {0} is incorrect.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string status { get; set; }
            /// <summary>
            /// Comparison operator for amount1: one of =, &lt;, &lt;=, &gt; or &gt;=. Any other
            /// text, such as "!=", is rejected.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = ">", Required = false, Description = "Amount 1 type")]
            [Sage.SCDTSCommonLib.EnsureElementInListAttribute(new string[] { "=", "<", "<=", ">", ">=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string amount1type { get; set; }
            /// <summary>
            /// Amount kept as text, e.g. "2000.32". The DataType attribute marks it as currency but
            /// the property type stays string, so no numeric conversion happens in this class.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "2000.32", Required = false, Description = "Amount 1")]
            [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string amount1 { get; set; }
            /// <summary>
            /// Operator list for amount2 is narrower than for amount1: only &lt; or &lt;= are
            /// accepted, so "&gt;" passes here only as amount1type.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "<=", Required = false, Description = "Amount 2 type")]
            [Sage.SCDTSCommonLib.EnsureElementInListAttribute(new string[] { "<", "<=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string amount2type { get; set; }
            /// <summary>
            /// Second amount, also text, e.g. "4000.54", with the same currency marking as amount1.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "4000.54", Required = false, Description = "Amount 2")]
            [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string amount2 { get; set; }
            /// <summary>
            /// Date as yyyy-MM-dd text. The DataType attribute labels it DateTime while the value
            /// stays a string.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "2020-11-19", Required = false, Description = "Status date from : yyyy-MM-dd for a date")]
            [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.DateTime)]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string statusdatefrom { get; set; }
            /// <summary>
            /// End date is excluded per its description, so from 2020-11-19 to 2020-11-20 spans the
            /// single day 2020-11-19.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "2020-11-20", Required = false, Description = "Status date to (excluded) : yyyy-MM-dd for a date")]
            [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.DateTime)]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string statusdateto { get; set; }
            /// <summary>
            /// Execution date lower bound, yyyy-MM-dd text like statusdatefrom.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "2020-11-19", Required = false, Description = "Execution date from : yyyy-MM-dd for a date")]
            [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.DateTime)]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string execdatefrom { get; set; }
            /// <summary>
            /// Excluded upper bound for execution date: from 2020-11-19 to 2020-11-20 again covers
            /// one day.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "2020-11-20", Required = false, Description = "Execution date to (excluded) : yyyy-MM-dd for a date")]
            [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.DateTime)]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string execdateto { get; set; }
            /// <summary>
            /// Bank reference text, up to 35 characters.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "Bank reference", Required = false, Description = "Exact or partial bank reference")]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string accsrvref { get; set; }
            /// <summary>
            /// Creditor identifier text, up to 35 characters.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "Creditor id", Required = false, Description = "Exact or partial creditor id")]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string credschid { get; set; }
            /// <summary>
            /// Mandate identifier text, up to 35 characters.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "Mandate id", Required = false, Description = "Exact or partial mandate id")]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string mdteid { get; set; }
            /// <summary>
            /// Status identifier text, up to 35 characters.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "Mandate id", Required = false, Description = "Exact or partial status id")]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string statusid { get; set; }
            /// <summary>
            /// Original creditor identifier, capped at 35 like credschid.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "Original Creditor id", Required = false, Description = "Exact or partial original creditor id")]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string origcredschid { get; set; }
            /// <summary>
            /// Original mandate identifier, capped at 35 like mdteid.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "Original mandate id", Required = false, Description = "Exact or partial original mandate id")]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string origmdteid { get; set; }
            /// <summary>
            /// Name fields for debtor and creditor parties share a 140-character cap.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "Ultimate debtor name", Required = false, Description = "Exact or partial ultimate debtor name")]
            [System.ComponentModel.DataAnnotations.StringLength(140, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string ultdebname { get; set; }
            /// <summary>
            /// Debtor name, up to 140 characters.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "Debtor name", Required = false, Description = "Exact or partial debtor name")]
            [System.ComponentModel.DataAnnotations.StringLength(140, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string debname { get; set; }
            /// <summary>
            /// Capped at 34 characters, the same as account and crediban.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "FR7630056000010000000000164", Required = false, Description = "Exact or partial debtor IBAN")]
            [System.ComponentModel.DataAnnotations.StringLength(34, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string debiban { get; set; }
            /// <summary>
            /// Agent identifier capped at 11 characters; the example value is exactly 11 long.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "BNPAFRPPXXX", Required = false, Description = "Exact or partial debtor agent id")]
            [System.ComponentModel.DataAnnotations.StringLength(11, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string debagid { get; set; }
            /// <summary>
            /// Ultimate creditor name, up to 140 characters.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "Ultimate creditor name", Required = false, Description = "Exact or partial ultimate creditor name")]
            [System.ComponentModel.DataAnnotations.StringLength(140, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string ultcredname { get; set; }
            /// <summary>
            /// Creditor name, up to 140 characters.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "Creditor name", Required = false, Description = "Exact or partial creditor name")]
            [System.ComponentModel.DataAnnotations.StringLength(140, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string credname { get; set; }
            /// <summary>
            /// Creditor IBAN text with the same 34-character cap as debiban.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "FR7630056000010000000000164", Required = false, Description = "Exact or partial creditor IBAN")]
            [System.ComponentModel.DataAnnotations.StringLength(34, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string crediban { get; set; }
            /// <summary>
            /// Creditor agent identifier, 11 characters at most, like debagid.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "BNPAFRPPXXX", Required = false, Description = "Exact or partial creditor agent id")]
            [System.ComponentModel.DataAnnotations.StringLength(11, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string credagid { get; set; }
            /// <summary>
            /// Separate from origin above: capped at 140 rather than 128.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "ORIGIN", Required = false, Description = "Exact or partial origin")]
            [System.ComponentModel.DataAnnotations.StringLength(140, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string statusorigin { get; set; }
        }

        /// <summary>
        /// Listing request: an optional filter plus count, filter-list, sort and paging options.
        /// The initializers give BANK, DESC, page size 1000 and page 1 when those members are not
        /// set.
        /// </summary>
        public class StatusTransactionsListReq
        {
            /// <summary>
            /// May be null; a null filter carries no filter values.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Required = false, Description = "Data filter")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public StatusTransactionsListFilter filter { get; set; }
            /// <summary>
            /// A bool, so it reads false when the caller omits it.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "false", Required = false, Description = "Get number of statements : true or false (default)")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool bGetCount { get; set; }
            /// <summary>
            /// Also false when omitted.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "false", Required = false, Description = "Get filters lists : true or false (default)")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool bGetFiltersList { get; set; }
            /// <summary>
            /// Only the listed column names are accepted; for example "DATE" is rejected, while
            /// "STATUSDATE" and "EXECDATE" are valid. The initializer defaults it to BANK.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "BANK", Required = false, Description = "Sorted column : BANK (default), LIBBANK, ORIGIN, TRNID, ACCOUNT, ACCOUNTOWNER, STATUS, STATUSDATE, EXECDATE, AMOUNT")]
            [Sage.SCDTSCommonLib.EnsureElementInListAttribute(new string[] { "BANK", "LIBBANK", "ORIGIN", "TRNID", "ACCOUNT", "ACCOUNTOWNER", "STATUS", "STATUSDATE", "EXECDATE", "AMOUNT" }, ErrorMessage = "Value for {0} is incorrect.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string sortedColumn { get; set; } = "BANK";
            /// <summary>
            /// Only "ASC" or "DESC" pass the list check; the initializer makes DESC the default.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "ASC", Required = false, Description = "Sort order : ASC, DESC (default)")]
            [Sage.SCDTSCommonLib.EnsureElementInListAttribute(new string[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string sortOrder { get; set; } = "DESC";
            /// <summary>
            /// The Range bounds are inclusive, so 1 and 1000 pass and 0 or 1001 fail. The default
            /// equals the maximum, 1000.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            [System.ComponentModel.DataAnnotations.Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public int pageSize { get; set; } = 1000;
            /// <summary>
            /// Inclusive range 1 to 100000, default 1. With pageSize 100, page 3 would refer to
            /// rows 201 to 300 under 1-based paging.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            [System.ComponentModel.DataAnnotations.Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public int currentPage { get; set; } = 1;
        }

        /// <summary>
        /// Reply for the transaction status listing. It mirrors StatusRemittancesListRep except the
        /// rows are StatusTransaction items.
        /// </summary>
        public class StatusTransactionsListRep
        {
            /// <summary>
            /// Erreur value returned with the reply.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Page of transaction status rows.
            /// </summary>
            public System.Collections.Generic.List<DTSBANKSTATEMENT.STATUSSTMT.StatusTransaction> statustransactionlist;
            /// <summary>
            /// Int field, 0 unless set.
            /// </summary>
            public int totalRecords;
            /// <summary>
            /// Origin values for filter choices.
            /// </summary>
            public System.Collections.Generic.List<string> originlist;
            /// <summary>
            /// Bank values for filter choices.
            /// </summary>
            public System.Collections.Generic.List<string> banklist;
        }

        #endregion

        #region Classes  StatusOptionsGetReq / StatusOptionsGetRep 
        /// <summary>
        /// Reply that returns saved status options with the origin and bank lists and a types
        /// string.
        /// </summary>
        public class StatusOptionsGetRep
        {
            /// <summary>
            /// Erreur value returned with the options.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Option entries typed by DTSBANKSTATEMENT.STATUSSTMT, distinct from the nested
            /// StatusOption type defined below.
            /// </summary>
            public System.Collections.Generic.List<DTSBANKSTATEMENT.STATUSSTMT.StatusOption> options;
            /// <summary>
            /// Origin choices returned with the options.
            /// </summary>
            public System.Collections.Generic.List<string> originlist;
            /// <summary>
            /// Bank choices returned with the options.
            /// </summary>
            public System.Collections.Generic.List<string> banklist;
            /// <summary>
            /// Single string rather than a list; its format is set by whatever fills it.
            /// </summary>
            public string types;
            /// <summary>
            /// Field initializer makes this true on every new instance unless it is changed
            /// afterwards.
            /// </summary>
            public bool copyrights = true;
        }
        #endregion

        #region Classes  StatusOptionsSaveReq / StatusOptionsSaveRep 
        /// <summary>
        /// One name/value pair sent in StatusOptionsSaveReq. Both members are Required, so null or
        /// empty text fails validation; DataAnnotations Required rejects empty strings by default.
        /// </summary>
        public class StatusOption
        {
            /// <summary>
            /// The name must be one of the listed option keys, e.g. "REMITFILBANK". The example "0"
            /// is not in that list.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "0", Required = true, Description = "FILESLASTSTATUS, REMITLASTSTATUS, FILESFILBANK, FILESFILPERIODSTATUS, FILESFILSTATUS, REMITFILBANK, REMITFILPERIODSTATUS, REMITFILSTATUS, TRANSFILBANK, TRANSFILPERIODSTATUS, TRANSFILSTATUS")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            [Sage.SCDTSCommonLib.EnsureElementInListAttribute(new string[] { "FILESLASTSTATUS", "REMITLASTSTATUS", "FILESFILBANK", "FILESFILPERIODSTATUS", "FILESFILSTATUS", "REMITFILBANK", "REMITFILPERIODSTATUS", "REMITFILSTATUS", "TRANSFILBANK", "TRANSFILPERIODSTATUS", "TRANSFILSTATUS" }, ErrorMessage = "Value for {0} is incorrect.")]
            [System.ComponentModel.DataAnnotations.Required]
            public string name { get; set; }
            /// <summary>
            /// Text for both flags and filter values: "0" or "1" for a switch, or another string
            /// when the named option is a filter.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "0", Required = true, Description = "0 for false, 1 for true or a value for filters")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required]
            public string value { get; set; }
        }
        /// <summary>
        /// Save reply carrying only the Erreur value.
        /// </summary>
        public class StatusOptionsSaveRep
        {
            /// <summary>
            /// Only outcome field of the save reply.
            /// </summary>
            public Erreur error;
        }
        /// <summary>
        /// Save request wrapping the option pairs to store.
        /// </summary>
        public class StatusOptionsSaveReq
        {
            /// <summary>
            /// No Required attribute, so a null or empty list passes validation on this property.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public System.Collections.Generic.List<StatusOption> options { get; set; }
        }
        #endregion

        #region Classes  ExportingExportListReq / ExportingExportListRep 
        /// <summary>
        /// Request for the export list. It takes an account list, a pattern-checked account number
        /// and a "0"/"1" switch for the extra lists.
        /// </summary>
        public class ExportingExportListReq
        {
            /// <summary>
            /// Each account string is limited by the ArrayElementMaxLength attribute set to 50, the
            /// same length ceiling the accountnumber pattern allows.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = new string[] { "1111122222", "1111122223" }, Required = false, Description = "Account list")]
            [Sage.SCDTSCommonLib.ArrayElementMaxLengthAttribute(50, ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public System.Collections.Generic.List<string> accounts { get; set; }
            /// <summary>
            /// RegularExpression must match the whole value, so "AB12" passes but "ab12" or "AB 12"
            /// fail. An empty or null value counts as valid because the pattern check skips it.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "1111122222", Required = false, Description = "Exact or partial account number")]
            [System.ComponentModel.DataAnnotations.RegularExpression("[A-Z0-9]{0,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string accountnumber { get; set; }
            /// <summary>
            /// Only "0" or "1" are accepted. Swagger marks it required, but there is no Required
            /// attribute; the initializer supplies "1" when it is not set.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "1", Required = true, Description = "Get origin and user list : 0 for no, 1 for yes (default)")]
            [Sage.SCDTSCommonLib.EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string getlist { get; set; } = "1";
        }

        /// <summary>
        /// Reply for the export list: exports, duplicate exports, a widget profile string and
        /// several lookup lists.
        /// </summary>
        public class ExportingExportListRep
        {
            /// <summary>
            /// Erreur value returned with the export list.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Export definitions typed by DTSBANKSTATEMENT.EXPORTSTMT.
            /// </summary>
            public System.Collections.Generic.List<DTSBANKSTATEMENT.EXPORTSTMT.Export> exports;
            /// <summary>
            /// Duplicate entries kept in their own list, typed ExportDuplicate.
            /// </summary>
            public System.Collections.Generic.List<DTSBANKSTATEMENT.EXPORTSTMT.ExportDuplicate> exportsduplicate;
            /// <summary>
            /// Single string value sent back with the list.
            /// </summary>
            public string widgetprofile;
            /// <summary>
            /// Origins as strings, unlike the typed account, bank and company lists.
            /// </summary>
            public System.Collections.Generic.List<string> originlist;
            /// <summary>
            /// Account entries typed by EXPORTSTMT.
            /// </summary>
            public System.Collections.Generic.List<DTSBANKSTATEMENT.EXPORTSTMT.Account> accountlist;
            /// <summary>
            /// Bank entries typed by EXPORTSTMT.
            /// </summary>
            public System.Collections.Generic.List<DTSBANKSTATEMENT.EXPORTSTMT.Bank> banklist;
            /// <summary>
            /// Company entries typed by EXPORTSTMT.
            /// </summary>
            public System.Collections.Generic.List<DTSBANKSTATEMENT.EXPORTSTMT.Company> companylist;
            /// <summary>
            /// User names as strings.
            /// </summary>
            public System.Collections.Generic.List<string> userlist;
            /// <summary>
            /// Initialised to true on every new reply.
            /// </summary>
            public bool copyrights = true;
        }
        #endregion


        #region Classes ExportingExportDataReq / ExportingExportDataRep 
        /// <summary>
        /// Reply carrying one export's data as a single ExportData object.
        /// </summary>
        public class ExportingExportDataRep
        {
            /// <summary>
            /// Erreur value returned with the data.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// One object, not a list, matching the single elmntid in the request.
            /// </summary>
            public DTSBANKSTATEMENT.EXPORTSTMT.ExportData data;
        }
        /// <summary>
        /// Asks for the data of a single export element.
        /// </summary>
        public class ExportingExportDataReq
        {
            /// <summary>
            /// Required rejects null or empty text, and the pattern must match the whole value:
            /// "42" passes, "12a" fails, and 17 digits fail. Sixteen digits top out at
            /// 9,999,999,999,999,999, which fits in the long elmntid returned by
            /// ExportingExportCreateRep.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Pattern = "[\\d]{1,16}", Example = "1", Required = true, Description = "Element id, automatically generated")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required]
            [System.ComponentModel.DataAnnotations.RegularExpression("[\\d]{1,16}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string elmntid { get; set; }
        }
        #endregion


        #region Classes ExportingExportForUserListReq / ExportingExportForUserListRep 
        /// <summary>
        /// Requests the account, bank, company and origin lists for one user.
        /// </summary>
        public class ExportingExportForUserListReq
        {
            /// <summary>
            /// Required plus a 50-character cap, so "XRT" passes and an empty value fails.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "XRT", Required = true, Description = "For the user")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required()]
            [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string foruser { get; set; }
        }

        /// <summary>
        /// Lookup lists returned for the user named in the request.
        /// </summary>
        public class ExportingExportForUserListRep
        {
            /// <summary>
            /// Erreur value returned with the lists.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Account entries for that user.
            /// </summary>
            public System.Collections.Generic.List<DTSBANKSTATEMENT.EXPORTSTMT.Account> accountlist;
            /// <summary>
            /// Bank entries for that user.
            /// </summary>
            public System.Collections.Generic.List<DTSBANKSTATEMENT.EXPORTSTMT.Bank> banklist;
            /// <summary>
            /// Company entries for that user.
            /// </summary>
            public System.Collections.Generic.List<DTSBANKSTATEMENT.EXPORTSTMT.Company> companylist;
            /// <summary>
            /// Origin values for that user, as strings.
            /// </summary>
            public System.Collections.Generic.List<string> originlist;
        }

        #endregion

        #region Classes ExportingExportCreateReq / ExportingExportCreateRep 
        /// <summary>
        /// Create reply returning the new element id as a long, plus the Erreur value.
        /// </summary>
        public class ExportingExportCreateRep
        {
            /// <summary>
            /// Long field, 0 unless set; the data request takes this id back as digit text.
            /// </summary>
            public long elmntid;
            /// <summary>
            /// Erreur value for the create call.
            /// </summary>
            public Erreur error;
        }
        public partial class ExportingExportCreateReq
        {
            /// <summary>
            /// Required, at most 128 characters, the same cap as the filter's origin.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "SXA", Required = true, Description = "Origin alias (SXA, SXBE, X3, ...)")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required]
            [System.ComponentModel.DataAnnotations.StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string origin { get; set; }
            /// <summary>
            /// Required user name, capped at 50 like ExportingExportForUserListReq.foruser.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "XRT", Required = true, Description = "For the user")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required]
            [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string foruser { get; set; }
            /// <summary>
            /// LCID code as text; only "1033", "1034" or "1036" pass, so "1031" is rejected.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "1036", Required = true, Description = "Language (LCID) : 1033 for English, 1034 for Spanish, 1036 for French")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required]
            [Sage.SCDTSCommonLib.EnsureElementInListAttribute(new string[] { "1033", "1034", "1036" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string language { get; set; }
            /// <summary>
            /// Statement type code as text, limited to "101" through "104".
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "101", Required = true, Description = "Type : 101 for account statement, 102 for status statement, 103 for intraday statements, 104 for notification statements ")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required]
            [Sage.SCDTSCommonLib.EnsureElementInListAttribute(new string[] { "101", "102", "103", "104" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string type { get; set; }
            /// <summary>
            /// Swagger marks it required but there is no Required attribute, so null passes. Any
            /// value given must be "1" through "7".
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "1", Required = true, Description = "Subtype : 1 for transactions, 2 for balances, 3 for statements, 4 for file, 5 for remitance, 6 for transactions (status), 7 for operation")]
            [Sage.SCDTSCommonLib.EnsureElementInListAttribute(new string[] { "1", "2", "3", "4", "5", "6", "7" }, ErrorMessage = "Value for {0} is incorrect.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string subtype { get; set; }
            /// <summary>
            /// Required name of at most 16 characters; "NEW_EXPORT" is 10.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "NEW_EXPORT", Required = true, Description = "Export name")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required]
            [System.ComponentModel.DataAnnotations.StringLength(16, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string name { get; set; }
            /// <summary>
            /// Required title of at most 80 characters.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "NEW_TITLE", Required = true, Description = "Export title")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required]
            [System.ComponentModel.DataAnnotations.StringLength(80, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string title { get; set; }
            /// <summary>
            /// Format code text restricted to the listed codes; "13", for example, is rejected.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "11", Required = true, Description = "Format : 11 for XML, 12 for CSV, 20 for AFB120, 21 for MT940, 22 for CAMT053, 23 for AEB43, 24 for PDF, 25 for CAMT054")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            [System.ComponentModel.DataAnnotations.Required]
            [Sage.SCDTSCommonLib.EnsureElementInListAttribute(new string[] { "11", "12", "20", "21", "22", "23", "24", "25" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string format { get; set; }
            /// <summary>
            /// Period mode from "0" to "3"; per the descriptions, 0 and 2 pick a rolling period
            /// value while 1 and 3 pick fixed dates.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "1", Required = false, Description = "Import period type : 0 for current import, 1 for fixed import, 2 for current operation date, 3 for fixed operation date")]
            [Sage.SCDTSCommonLib.EnsureElementInListAttribute(new string[] { "0", "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string imppertyp { get; set; }
            /// <summary>
            /// Rolling import period code, "1" through "8"; "8" stands for yesterday per its
            /// description.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "1", Required = false, Description = "Value of the current import period : 1 for today, 2 for the last 7 days, 3 for the last 30 days, 4 for the 12 last months, 5 for this week, 6 for this month, 7 for this year, 8 for yesterday ")]
            [Sage.SCDTSCommonLib.EnsureElementInListAttribute(new string[] { "1", "2", "3", "4", "5", "6", "7", "8" }, ErrorMessage = "Value for {0} is incorrect.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string curimpperval { get; set; }
            /// <summary>
            /// Fixed import start date as yyyy-MM-dd text.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "2020-11-19", Required = false, Description = "Date from for fixed import period : yyyy-MM-dd for a date")]
            [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.DateTime)]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string fiximpdatefrom { get; set; }
            /// <summary>
            /// Excluded end date: 2020-11-19 to 2020-11-20 covers only 2020-11-19.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "2020-11-20", Required = false, Description = "Date to for fixed import period (excluded) : yyyy-MM-dd for a date")]
            [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.DateTime)]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string fiximpdateto { get; set; }
            /// <summary>
            /// Rolling operation-date period, same "1" through "8" codes as curimpperval.
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "1", Required = false, Description = "Value of the current operation date period : 1 for today, 2 for the last 7 days, 3 for the last 30 days, 4 for the 12 last months, 5 for this week, 6 for this month, 7 for this year, 8 for yesterday ")]
            [Sage.SCDTSCommonLib.EnsureElementInListAttribute(new string[] { "1", "2", "3", "4", "5", "6", "7", "8" }, ErrorMessage = "Value for {0} is incorrect.")]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string curopedateperval { get; set; }
            /// <summary>
            /// Fixed operation-date start as yyyy-MM-dd text, paired with imppertyp "3".
            /// </summary>
            [SwaggerWcfPropertyAttribute(Example = "2020-11-19", Required = false, Description = "Date from for fixed operation date period : yyyy-MM-dd for a date")]
            [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.DateTime)]
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string fixopedatedatefrom { get; set; }

            #endregion
        }
    }
}

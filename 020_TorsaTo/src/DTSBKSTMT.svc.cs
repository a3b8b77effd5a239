/*
 * Defines the request and response message classes that the BKSTMT service exchanges for account
 * balance lists, single-account balance history, balance corrections, bank balance history and
 * transaction-list filters. Request classes carry DataAnnotations rules (Range, StringLength,
 * Required, DataType) plus EnsureElementInList and ArrayElementMaxLength. The DevTrends WCF
 * data-annotations library can check these rules on incoming operation parameters before an
 * operation body runs. SwaggerWcfProperty only feeds the generated Swagger description and
 * enforces nothing. Response classes expose public fields for an Erreur, a result list of ACCTSTMT
 * row types and a record count. Paged requests pair a filter object with pageSize and currentPage,
 * whose initializers default to 1000 and 1.
 */
using DevTrends.WCFDataAnnotations;
using CYVOVO;
using DTSBANKSTATEMENT;
using DTSPAYMENT;
using Newtonsoft.Json.Linq;
using Sage.SCDTSCommonLib;
using SwaggerWcf.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace TorsaTo
{

    public partial class BKSTMT : IBKSTMT
    {
        #region Request/Response Messages
        
        /// <summary>
        /// Paged request for bank balance history. It carries an AccountBankBalancesHistoFilter, a
        /// different type from the AccountBalancesHistoFilter declared below, so the two history
        /// requests validate different filter fields.
        /// </summary>
        public class AccountBankBalancesHistoReq
        {
            /// <summary>
            /// Range is inclusive at both ends: 1 and 1000 pass, while 0 or 1001 fail validation
            /// instead of being clamped. The initializer sets 1000 when the object is constructed.
            /// </summary>
            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;

            /// <summary>
            /// Accepted page numbers run from 1 to 100000 inclusive, so a page of 0 or below is
            /// rejected by Range.
            /// </summary>
            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;

            /// <summary>
            /// The filter carries no [Required] attribute, so a request may leave it out and the
            /// property stays null.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public AccountBankBalancesHistoFilter filter { get; set; }

            /// <summary>
            /// Plain bool with no initializer, so it is false unless the caller sends true.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of statements : true or false (default)")]
            public bool bGetCount { get; set; }
        }

        /// <summary>
        /// Response for the bank balance history request. It pairs an Erreur with one page of
        /// ACCTSTMT.AccountBankBalanceHisto rows and an integer record count, all as public fields.
        /// </summary>
        public class AccountBankBalancesHistoRep
        {
            public Erreur error;
            public List<ACCTSTMT.AccountBankBalanceHisto> accountbalancelist;
            public int totalRecords;
        }
        
        /// <summary>
        /// Filter for the balance list. Swagger documents balancetype, entities, banks and groups
        /// as required, but none carries a [Required] attribute, so data-annotation checks alone
        /// let them arrive null.
        /// </summary>
        public class AccountBalancesListFilter
        {
            /// <summary>
            /// The attribute receives the two accepted values "0" and "1" as strings, so the
            /// balance type travels as text rather than as a number.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = true, Description = "Balance type : 0 for transaction date, 1 for value date")]
            public string balancetype { get; set; }

            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SXA", Required = false, Description = "Origin")]
            public string origin { get; set; }

            /// <summary>
            /// The list members use ArrayElementMaxLength with 128, the same bound that
            /// StringLength puts on the single origin string. StringLength itself is not applied to
            /// the lists.
            /// </summary>
            [DataMember]
            [ArrayElementMaxLength(128, ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = new string[] { "CONTOSO", "FABRIKAM" }, Required = true, Description = "Entity list")]
            public List<string> entities { get; set; }

            [DataMember]
            [ArrayElementMaxLength(128, ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = new string[] { "BNP", "CA" }, Required = true, Description = "Bank list")]
            public List<string> banks { get; set; }

            [DataMember]
            [ArrayElementMaxLength(128, ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = new string[] { "GRP1", "GRP2" }, Required = true, Description = "Group list")]
            public List<string> groups { get; set; }

            /// <summary>
            /// The accepted list holds the literal "&lt;NONE&gt;" as a third value besides "0" and
            /// "1".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "<NONE>", "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Credit indicator : 0 (Debtor) or 1 (Creditor)")]
            public string creditindicator { get; set; }

            /// <summary>
            /// Limited to 34 characters. StringLength treats null as valid, so leaving out the
            /// account passes.
            /// </summary>
            [DataMember]
            [StringLength(34, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "30001", Required = false, Description = "Exact or partial account number")]
            public string account { get; set; }

            /// <summary>
            /// Only a maximum of 3 is set, so "EUR" fits and a shorter value such as "EU" also
            /// passes.
            /// </summary>
            [DataMember]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "EUR", Required = false, Description = "Currency account")]
            public string accountcurr { get; set; }

            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "BNP CONTOSO Account", Required = false, Description = "Account description")]
            public string libaccount { get; set; }

            /// <summary>
            /// DataType only tags the string and never rejects a value, so the yyyy-MM-dd shape is
            /// not checked by these attributes.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Balance date to (excluded) : yyyy-MM-dd for a date")]
            public string searchdateto { get; set; }

            /// <summary>
            /// The initializer gives true, so intraday transactions count unless the caller sends
            /// false.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "true", Required = false, Description = "Use intraday transactions : true (default) or false")]
            public bool useintradays { get; set; } = true;
        }

        /// <summary>
        /// Paged, sortable balance list request. pageSize and currentPage choose the page,
        /// sortedColumn and sortOrder the ordering, and filter narrows the rows. Two flags ask for
        /// a count and for filter value lists.
        /// </summary>
        public class AccountBalancesListReq
        {
            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;

            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;

            /// <summary>
            /// The value must match one of the six upper-case column names in the list, and the
            /// initializer picks ACCOUNT.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "ACCOUNT", "DESCRIPTION", "ENTITY", "BANK", "CLOSINGAMOUNT", "NEXTCLOSINGAMOUNT" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ACCOUNT", Required = false, Description = "Sorted column : ACCOUNT (default), DESCRIPTION, ENTITY, BANK, CLOSINGAMOUNT, NEXTCLOSINGAMOUNT")]
            public string sortedColumn { get; set; } = "ACCOUNT";

            /// <summary>
            /// Only ASC or DESC appear in the accepted list, and the initializer sets DESC.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC, DESC (default)")]
            public string sortOrder { get; set; } = "DESC";

            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public AccountBalancesListFilter filter { get; set; }

            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of statements : true or false (default)")]
            public bool bGetCount { get; set; }

            /// <summary>
            /// False unless sent. The matching response class below carries origin, entity and bank
            /// string lists.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; }
        }

        /// <summary>
        /// Balance list response. Besides the error, the ACCTSTMT.AccountBalance rows and the
        /// count, it holds three string lists, for origins, entities and banks.
        /// </summary>
        public class AccountBalancesListRep
        {
            public Erreur error;
            public List<ACCTSTMT.AccountBalance> accountbalancelist;
            public int totalRecords;
            public List<string> originlist;
            public List<string> entitylist;
            public List<string> banklist;
        }

        /// <summary>
        /// History filter for one account. Here balancetype, origin, account and accountcurr all
        /// carry [Required], unlike the list filter, where those fields are optional.
        /// </summary>
        public class AccountBalancesHistoFilter
        {
            /// <summary>
            /// By default [Required] rejects null, empty and whitespace-only strings. The list
            /// check then limits the value to "0" or "1".
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = true, Description = "Balance type : 0 for transaction date, 1 for value date")]
            public string balancetype { get; set; }

            [DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SXA", Required = true, Description = "Origin")]
            public string origin { get; set; }

            /// <summary>
            /// A single account number of up to 34 characters. The 23-digit example fits well
            /// inside that limit.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(34, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "10107004710034071228731", Required = true, Description = "Account number")]
            public string account { get; set; }

            [DataMember]
            [Required]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "EUR", Required = true, Description = "Currency account")]
            public string accountcurr { get; set; }

            /// <summary>
            /// Both date bounds are optional strings. DataType does not parse them, so an empty or
            /// malformed date passes this layer.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Balance date from : yyyy-MM-dd for a date")]
            public string searchdatefrom { get; set; }
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Balance date to (excluded) : yyyy-MM-dd for a date")]
            public string searchdateto { get; set; }

            /// <summary>
            /// The long bounds bind RangeAttribute's double overload, so the string is converted to
            /// a double when it is checked. Null or empty passes, "-2000" passes, and text that
            /// cannot be converted fails. A fractional value such as "-2000.5" also falls inside
            /// the range.
            /// </summary>
            [DataMember]
            [Range(-9223372036854775808, 9223372036854775807, ErrorMessage = "Please enter valid long Number")]
            [SwaggerWcfProperty(Example = "-2000", Required = false, Description = "Balance closing amount from")]
            public string searchclosbalfrom { get; set; }

            /// <summary>
            /// Same double-based Range as the lower bound. Nothing in this class compares the two
            /// bounds, so a from value above the to value still passes validation.
            /// </summary>
            [DataMember]
            [Range(-9223372036854775808, 9223372036854775807, ErrorMessage = "Please enter valid long Number")]
            [SwaggerWcfProperty(Example = "2000", Required = false, Description = "Balance closing amount to")]
            public string searchclosbalto { get; set; }

            /// <summary>
            /// The initializer sets true, matching the list filter's default for intraday
            /// transactions.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "true", Required = false, Description = "Use intraday transactions : true (default) or false")]
            public bool useintradays { get; set; } = true;
        }

        /// <summary>
        /// Paged request for one account's balance history, wrapping AccountBalancesHistoFilter
        /// together with the same paging bounds as the other requests.
        /// </summary>
        public class AccountBalancesHistoReq
        {
            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;

            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;

            /// <summary>
            /// The filter's own fields are [Required], but this property is not, so a null filter
            /// passes the request's own checks.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public AccountBalancesHistoFilter filter { get; set; }

            /// <summary>
            /// False unless the caller sends true, as in the other paged requests.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of statements : true or false (default)")]
            public bool bGetCount { get; set; }
        }

        /// <summary>
        /// History response: an Erreur, a page of ACCTSTMT.AccountBalanceHisto rows and an integer
        /// record count.
        /// </summary>
        public class AccountBalancesHistoRep
        {
            public Erreur error;
            public List<ACCTSTMT.AccountBalanceHisto> accountbalancelist;
            public int totalRecords;
        }

        /// <summary>
        /// Request to record a balance correction on one account. The four identifying fields are
        /// required, trndate is optional, and the amount and description must be present.
        /// </summary>
        public class AccountBalancesCorrectReq
        {
            [DataMember]
            [Required]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = true, Description = "Balance type : 0 for transaction date, 1 for value date")]
            public string balancetype { get; set; }

            [DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SXA", Required = true, Description = "Origin")]
            public string origin { get; set; }

            [DataMember]
            [Required]
            [StringLength(34, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "10107004710034071228731", Required = true, Description = "Account number")]
            public string account { get; set; }

            [DataMember]
            [Required]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "EUR", Required = true, Description = "Currency account")]
            public string accountcurr { get; set; }

            /// <summary>
            /// Optional date string. As with the other dates, DataType does not check its format.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Transaction date : yyyy-MM-dd for a date")]
            public string trndate { get; set; }

            /// <summary>
            /// A decimal can't be null, so [Required] never fails here, and an amount left out of
            /// the message stays 0. DataType.Currency is only a tag, so it checks neither range nor
            /// the number of decimals.
            /// </summary>
            [DataMember]
            [Required]
            [DataType(DataType.Currency)]
            [SwaggerWcfProperty(Example = "1534.22", Required = true, Description = "Transaction amount (#######.#####)")]
            public decimal trnamount { get; set; }

            /// <summary>
            /// Required and at most 500 characters, the longest text limit in these messages.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(500, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "Correction de solde", Required = true, Description = "Description")]
            public string description { get; set; }
        }

        /// <summary>
        /// Correction response: an Erreur plus a bool field, bHasChanged.
        /// </summary>
        public class AccountBalancesCorrectRep
        {
            public Erreur error;
            public bool bHasChanged;
        }

        public partial class AccountTransactionsListFilter
        {
            /// <summary>
            /// Origin, entity and bank are single strings here, whereas the balance list filter
            /// takes lists of entities and banks.
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SXA", Required = false, Description = "Origin")]
            public string origin { get; set; }

            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CONTOSO", Required = false, Description = "Entity")]
            public string entity { get; set; }

            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "BNP", Required = false, Description = "Bank")]
            public string bank { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "<NONE>", "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Credit indicator : 0 (Debtor) or 1 (Creditor)")]
            public string creditindicator { get; set; }

            /// <summary>
            /// MinimumLength equals the maximum, so a type that is sent must be exactly 12
            /// characters, like the 12-digit example. Null still passes, but an empty string has
            /// length 0 and fails.
            /// </summary>
            [DataMember]
            [StringLength(12, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.", MinimumLength = 12)]
            [SwaggerWcfProperty(Example = "000500010000", Required = false, Description = "Type (in dts_cbidesc.json)")]
            public string type { get; set; }

            /// <summary>
            /// Up to 34 characters. Whether the value is matched exactly or as a fragment follows
            /// the bMatchExactAccount flag below.
            /// </summary>
            [DataMember]
            [StringLength(34, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "30001", Required = false, Description = "Exact or partial account number")]
            public string account { get; set; }

            [DataMember]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "EUR", Required = false, Description = "Currency account")]
            public string accountcurr { get; set; }

            /// <summary>
            /// Defaults to true when not set.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "true", Required = false, Description = "Account in filter must match exactly : true (default) or false")]
            public bool bMatchExactAccount { get; set; } = true;

            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "Banque Nationale de Paris", Required = false, Description = "Bank description")]
            public string libbank { get; set; }

            /// <summary>
            /// The anomaly flag is a string restricted to "0" or "1", not a bool.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Anomaly detected : 0 (FALSE) or 1 (FALSE)")]
            public string anomaly { get; set; }

            /// <summary>
            /// Booking and value dates each have optional from and to strings, none of them
            /// format-checked by these attributes.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Booking date from : yyyy-MM-dd for a date")]
            public string searchbookingdatefrom { get; set; }
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Booking date to (excluded) : yyyy-MM-dd for a date")]
            public string searchbookingdateto { get; set; }

            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Value date from : yyyy-MM-dd for a date")]
            public string searchvaluedatefrom { get; set; }
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Value date to (excluded) : yyyy-MM-dd for a date")]
            public string searchvaluedateto { get; set; }

            /// <summary>
            /// The first amount comparison accepts all five operators, including "=".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "=", "<", "<=", ">", ">=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = ">", Required = false, Description = "Amount 1 type")]
            public string searchamount1type { get; set; }

            /// <summary>
            /// The amount is a string tagged Currency. Unlike the closing-balance bounds it has no
            /// Range, so any text passes these attributes.
            /// </summary>
            [DataMember]
            [DataType(DataType.Currency)]
            [SwaggerWcfProperty(Example = "2000.32", Required = false, Description = "Amount 1")]
            public string searchamount1 { get; set; }

            /// <summary>
            /// The second comparison accepts only "&lt;" and "&lt;=". The examples pair "&gt;
            /// 2000.32" with "&lt;= 4000.54".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "<", "<=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "<=", Required = false, Description = "Amount 2 type")]
            public string searchamount2type { get; set; }

            [DataMember]
            [DataType(DataType.Currency)]
            [SwaggerWcfProperty(Example = "4000.54", Required = false, Description = "Amount 2")]
            public string searchamount2 { get; set; }

            /// <summary>
            /// Each of the free-text search fields below allows up to 35 characters, and null
            /// passes.
            /// </summary>
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "01", Required = false, Description = "Exact or partial Bank transaction code")]
            public string searchdescription { get; set; }

            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "XCW-723132Z", Required = false, Description = "Exact or partial Reference")]
            public string searchreference { get; set; }

            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "0001", Required = false, Description = "Exact or partial Check number")]
            public string searchchecknum { get; set; }

            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "INSTRID", Required = false, Description = "Exact or partial Instruction Id")]
            public string searchinstrid { get; set; }

            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "ENDID", Required = false, Description = "Exact or partial EndToEnd Id")]
            public string searchendid { get; set; }

            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "TRNID", Required = false, Description = "Exact or partial Transaction Id")]
            public string searchtrnid { get; set; }

            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "REMREF", Required = false, Description = "Exact or partial Batch Reference")]
            public string searchpayinfoid { get; set; }

            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "BKREF", Required = false, Description = "Exact or partial Bank Reference")]
            public string searchaccsrvref { get; set; }

            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "MDTEID", Required = false, Description = "Exact or partial Mandate Id")]
            public string searchmdteid { get; set; }

            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "DEBNAME", Required = false, Description = "Exact or partial Debtor Name")]
            public string searchdebname { get; set; }

            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CREDNAME", Required = false, Description = "Exact or partial Creditor Name")]
            public string searchcredname { get; set; }

            /// <summary>
            /// Separate operator for the transaction amount, accepting the same five operators as
            /// the first amount filter.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "=", "<", "<=", ">", ">=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = ">", Required = false, Description = "Transaction Amount 1 type")]
            public string searchtrnamount1type { get; set; }

            /// <summary>
            /// A string with no Range, so its numeric form is not checked by these attributes.
            /// </summary>
            [DataMember]
            [DataType(DataType.Currency)]
            [SwaggerWcfProperty(Example = "2000.32", Required = false, Description = "Transaction Amount 1")]
            public string searchtrnamount1 { get; set; }
        }
        #endregion
    }
}

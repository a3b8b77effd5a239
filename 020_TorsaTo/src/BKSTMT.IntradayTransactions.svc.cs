/*
 * Defines the request and response shapes for intraday transactions, their details, user options,
 * consolidated operation notifications and notification history, all nested inside BKSTMT. Each
 * request wraps a filter object together with paging, sorting and flags that ask for a count or
 * for filter lists. Each response carries an Erreur plus result lists and totals. Rules on
 * incoming values are declared with data-annotation and custom attributes, while SwaggerWcf
 * attributes supply the examples and descriptions for the generated API documentation. The types
 * only hold data, so every rule a maintainer can see here lies in attributes and default values.
 */
using DevTrends.WCFDataAnnotations;
using Sage.SCDTSCommonLib;
using SwaggerWcf.Attributes;
using System;
using System.Data.Common;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ComponentModel.DataAnnotations;
using DTSBANKSTATEMENT;
using System.ServiceModel.Description;

namespace TorsaTo
{
    public partial class BKSTMT : IBKSTMT
    {
        #region parameters definition

        ///<summary>
        /// Parameters for GetList
        ///</summary>
        public partial class IntradayTransactionsListFilter
        {
            /// <summary>
            /// Only &lt; or &lt;= is listed, so this operator can express only an upper limit on
            /// the counter-value amount. Paired with searchcontramount2, the Swagger examples read
            /// as amount &lt; 4000.44.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "<", "<=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "<", Required = false, Description = "CounterValue Amount 2 type")]
            public string searchcontramount2type { get; set; }
            /// <summary>
            /// The amount is held as text, not as a number. DataType(Currency) only tags the value
            /// and does not reject malformed text, so a value such as abc is not stopped by this
            /// attribute.
            /// </summary>
            [DataMember]
            [DataType(DataType.Currency)]
            [SwaggerWcfPropertyAttribute(Example = "4000.44", Required = false, Description = "CounterValue Amount 2")]
            public string searchcontramount2 { get; set; }
            /// <summary>
            /// StringLength sets only a maximum of 3 characters, which fits three-letter codes like
            /// USD. Null passes, and so does a shorter string such as US, because no minimum is
            /// given.
            /// </summary>
            [DataMember]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "USD", Required = false, Description = "Transaction Amount Currency")]
            public string searchtrnamountcurr { get; set; }
            /// <summary>
            /// Same 3-character ceiling as the transaction currency, applied here to the instructed
            /// amount.
            /// </summary>
            [DataMember]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "USD", Required = false, Description = "Instructed Amount Currency")]
            public string searchinstramountcurr { get; set; }
            [DataMember]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "USD", Required = false, Description = "CounterValue Amount Currency")]
            public string searchcontramountcurr { get; set; }
        }

        /// <summary>
        /// Request envelope for the intraday transaction list. The filter selects rows, the two
        /// flags ask for extra output, and the last four properties sort and page the result.
        /// Defaults come from property initializers, so an object built with new starts at column
        /// ACCOUNT, order DESC, page 1 and page size 1000.
        /// </summary>
        public class IntradayTransactionsListReq
        {
            /// <summary>
            /// Not marked Required, so the filter may be null. Every property of the filter is
            /// optional as well.
            /// </summary>
            [DataMember]
            [SwaggerWcfPropertyAttribute(Required = false, Description = "Data filter")]
            public IntradayTransactionsListFilter filter { get; set; }
            /// <summary>
            /// A plain bool, so an omitted value is false, which matches the documented default.
            /// </summary>
            [DataMember]
            [SwaggerWcfPropertyAttribute(Example = "false", Required = false, Description = "Get number of transactions : true or false (default)")]
            public bool bGetCount { get; set; }
            [DataMember]
            [SwaggerWcfPropertyAttribute(Example = "false", Required = false, Description = "Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; }
            /// <summary>
            /// Restricted to the ten listed column names. The initializer ACCOUNT is among them, so
            /// an untouched request passes the check. The allowed list and the Swagger description
            /// are written out separately, so adding a sortable column means editing both.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "ACCOUNT", "ENTITY", "BANK", "DESCRIPTION", "REFERENCE", "AMOUNT", "BOOKINGDATE", "VALUEDATE", "TYPE", "NBDETAILS" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "ACCOUNT", Required = false, Description = "Sorted column : ACCOUNT (default), ENTITY, BANK, DESCRIPTION, REFERENCE, AMOUNT, BOOKINGDATE, VALUEDATE, TYPE, NBDETAILS")]
            public string sortedColumn { get; set; } = "ACCOUNT";
            /// <summary>
            /// The default DESC is one of the two listed values, matching the documented default.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "ASC", Required = false, Description = "Sort order : ASC, DESC (default)")]
            public string sortOrder { get; set; } = "DESC";
            /// <summary>
            /// Range bounds are inclusive, so 0 and 1001 fail, and the default 1000 is the largest
            /// page allowed.
            /// </summary>
            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfPropertyAttribute(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;
            /// <summary>
            /// Pages are numbered from 1 up to 100000 inclusive. With the largest page size, paging
            /// can address at most 1000 × 100000 = 100,000,000 rows.
            /// </summary>
            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfPropertyAttribute(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;
        }
        #endregion
        #region response definition

        ///<summary>
        /// results for List function
        ///</summary>
        public class IntradayTransactionsListRep
        {
            /// <summary>
            /// Results travel in public fields with no attributes. Every response class in this
            /// file has an Erreur field, and it is the first field in each.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// No reference-type field has an initializer, so each stays null until it is filled. A
            /// partly filled response therefore carries null rather than empty lists.
            /// </summary>
            public List<INTRASTMT.IntradayTransaction> accounttransactionlist;
            /// <summary>
            /// Defaults to 0, so an unfilled count looks the same as a genuine zero.
            /// </summary>
            public int totalRecords;
            public int callbankapimanually;
            public List<String> originlist;
            public List<String> entitylist;
            public List<String> banklist;
            /// <summary>
            /// The other filter lists here hold strings, but currencies come as
            /// DORTAREN.SERVEROBRLib.Ccy objects.
            /// </summary>
            public List<DORTAREN.SERVEROBRLib.Ccy> currencylist;
            /// <summary>
            /// A single string rather than a list. IntradayOptionsGetRep declares the same field.
            /// </summary>
            public String types;
            /// <summary>
            /// The constructor is empty and this class has no field initializers, so a new instance
            /// has every field at its type default.
            /// </summary>
            public IntradayTransactionsListRep()
            {
            }
        }
        #endregion

        #region parameters definition for details

        ///<summary>
        /// Parameters for details GetList
        ///</summary>
        public class IntradayDetailsListFilter
        {
            /// <summary>
            /// Required rejects null, empty and whitespace-only text. RegularExpression must match
            /// the whole value, so 1534 passes, while 12a or a 17-digit string fails. The value
            /// stays a string even though only digits are accepted.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"\d{1,16}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfPropertyAttribute(Example = "1534", Required = true, Description = "Statement Id")]
            public string identry { get; set; }
            /// <summary>
            /// With MinimumLength 12, a supplied value must be exactly 12 characters, as in
            /// 000500010000. Null is still accepted because the field is not Required.
            /// </summary>
            [DataMember]
            [StringLength(12, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.", MinimumLength = 12)]
            [SwaggerWcfPropertyAttribute(Example = "000500010000", Required = false, Description = "Type (in dts_cbidesc.json)")]
            public string type { get; set; }
            /// <summary>
            /// All text search fields in this filter share a 35-character ceiling and are
            /// documented as exact or partial matches.
            /// </summary>
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "01", Required = false, Description = "Exact or partial Bank transaction code")]
            public string searchdescription { get; set; }
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "XCW-723132Z", Required = false, Description = "Exact or partial Reference")]
            public string searchreference { get; set; }
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "0001", Required = false, Description = "Exact or partial Check number")]
            public string searchchecknum { get; set; }
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "INSTRID", Required = false, Description = "Exact or partial Instruction Id")]
            public string searchinstrid { get; set; }
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "ENDID", Required = false, Description = "Exact or partial EndToEnd Id")]
            public string searchendid { get; set; }
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "TRNID", Required = false, Description = "Exact or partial Transaction Id")]
            public string searchtrnid { get; set; }
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "REMREF", Required = false, Description = "Exact or partial Batch Reference")]
            public string searchpayinfoid { get; set; }
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "BKREF", Required = false, Description = "Exact or partial Bank Reference")]
            public string searchaccsrvref { get; set; }
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "MDTEID", Required = false, Description = "Exact or partial Mandate Id")]
            public string searchmdteid { get; set; }
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "DEBNAME", Required = false, Description = "Exact or partial Debtor Name")]
            public string searchdebname { get; set; }
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "CREDNAME", Required = false, Description = "Exact or partial Creditor Name")]
            public string searchcredname { get; set; }
            /// <summary>
            /// For each amount, the first operator accepts =, &lt;, &lt;=, &gt; or &gt;=, and the
            /// second accepts only &lt; or &lt;=. With the Swagger examples, a pair reads as amount
            /// &gt; 2000.32 and amount &lt; 4000.44, a bounded range.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "=", "<", "<=", ">", ">=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = ">", Required = false, Description = "Transaction Amount 1 type")]
            public string searchtrnamount1type { get; set; }
            /// <summary>
            /// Held as a string, like every amount in these filters. DataType(Currency) is
            /// descriptive only, so it does not check the number format.
            /// </summary>
            [DataMember]
            [DataType(DataType.Currency)]
            [SwaggerWcfPropertyAttribute(Example = "2000.32", Required = false, Description = "Transaction Amount 1")]
            public string searchtrnamount1 { get; set; }
            [DataMember]
            [EnsureElementInList(new[] { "<", "<=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "<", Required = false, Description = "Transaction Amount 2 type")]
            public string searchtrnamount2type { get; set; }
            [DataMember]
            [DataType(DataType.Currency)]
            [SwaggerWcfPropertyAttribute(Example = "4000.44", Required = false, Description = "Transaction Amount 2")]
            public string searchtrnamount2 { get; set; }
            /// <summary>
            /// Instructed amounts use the same two-operator pattern as transaction amounts, with
            /// their own currency field further down.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "=", "<", "<=", ">", ">=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = ">", Required = false, Description = "Instructed Amount 1 type")]
            public string searchinstramount1type { get; set; }
            [DataMember]
            [DataType(DataType.Currency)]
            [SwaggerWcfPropertyAttribute(Example = "2000.32", Required = false, Description = "Instructed Amount 1")]
            public string searchinstramount1 { get; set; }
            [DataMember]
            [EnsureElementInList(new[] { "<", "<=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "<", Required = false, Description = "Instructed Amount 2 type")]
            public string searchinstramount2type { get; set; }
            [DataMember]
            [DataType(DataType.Currency)]
            [SwaggerWcfPropertyAttribute(Example = "4000.44", Required = false, Description = "Instructed Amount 2")]
            public string searchinstramount2 { get; set; }
            /// <summary>
            /// Counter-value amounts repeat the same pattern. The second operator and value mirror
            /// the fields of IntradayTransactionsListFilter.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "=", "<", "<=", ">", ">=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = ">", Required = false, Description = "CounterValue Amount 1 type")]
            public string searchcontramount1type { get; set; }
            [DataMember]
            [DataType(DataType.Currency)]
            [SwaggerWcfPropertyAttribute(Example = "2000.32", Required = false, Description = "CounterValue Amount 1")]
            public string searchcontramount1 { get; set; }
            [DataMember]
            [EnsureElementInList(new[] { "<", "<=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "<", Required = false, Description = "CounterValue Amount 2 type")]
            public string searchcontramount2type { get; set; }
            [DataMember]
            [DataType(DataType.Currency)]
            [SwaggerWcfPropertyAttribute(Example = "4000.44", Required = false, Description = "CounterValue Amount 2")]
            public string searchcontramount2 { get; set; }
            /// <summary>
            /// These three currency fields share names and the 3-character limit with the fields of
            /// IntradayTransactionsListFilter. A change to one set should be checked against the
            /// other.
            /// </summary>
            [DataMember]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "USD", Required = false, Description = "Transaction Amount Currency")]
            public string searchtrnamountcurr { get; set; }
            [DataMember]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "USD", Required = false, Description = "Instructed Amount Currency")]
            public string searchinstramountcurr { get; set; }
            [DataMember]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "USD", Required = false, Description = "CounterValue Amount Currency")]
            public string searchcontramountcurr { get; set; }
        }

        /// <summary>
        /// Mirrors the transaction list request but has no bGetFiltersList. Its filter declares
        /// identry as Required, so a filter that is supplied must name a statement.
        /// </summary>
        public class IntradayDetailsListReq
        {
            [DataMember]
            [SwaggerWcfPropertyAttribute(Required = false, Description = "Data filter")]
            public IntradayDetailsListFilter filter { get; set; }
            [DataMember]
            [SwaggerWcfPropertyAttribute(Example = "false", Required = false, Description = "Get number of transactions : true or false (default)")]
            public bool bGetCount { get; set; }
            /// <summary>
            /// The empty string is both the default and one of the allowed values, so an untouched
            /// request passes. Unlike the list request, account-level columns such as ACCOUNT,
            /// ENTITY or BANK are not accepted.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "", "REFERENCE", "AMOUNT", "TYPE", "DESCRIPTION" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "REFERENCE", Required = false, Description = "Sorted column : REFERENCE, AMOUNT, TYPE, DESCRIPTION")]
            public string sortedColumn { get; set; } = "";
            [DataMember]
            [EnsureElementInList(new[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "ASC", Required = false, Description = "Sort order : ASC, DESC (default)")]
            public string sortOrder { get; set; } = "DESC";
            /// <summary>
            /// Same inclusive paging bounds as the transaction list request: 1 to 1000 rows per
            /// page.
            /// </summary>
            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfPropertyAttribute(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;
            /// <summary>
            /// Pages run from 1 to 100000 inclusive, with 1 as the default.
            /// </summary>
            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfPropertyAttribute(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;
        }
        #endregion
        #region response definition details

        ///<summary>
        /// results for details List function
        ///</summary>
        public class IntradayDetailsListRep
        {
            /// <summary>
            /// Carries only the error, the detail rows and totalRecords. This response has no
            /// filter-list fields.
            /// </summary>
            public Erreur error;
            public List<INTRASTMT.IntradayDetail> accountdetaillist;
            public int totalRecords;
            public IntradayDetailsListRep()
            {
            }
        }
        #endregion

        #region parameters definition for options

        ///<summary>
        /// options getter
        ///</summary>
        public class IntradayOptionsGetRep
        {
            public Erreur error;
            /// <summary>
            /// Holds INTRASTMT.IntradayOption items. That type is distinct from the nested
            /// IntradayOption class below, which the save request uses.
            /// </summary>
            public List<INTRASTMT.IntradayOption> options;
            public List<String> originlist;
            public List<String> entitylist;
            public List<String> banklist;
            public String types;
            /// <summary>
            /// The only response field in this file with an initializer. It runs when the
            /// constructor is called, so each instance built with new starts at true until a caller
            /// changes it.
            /// </summary>
            public bool copyrights = true;
            public IntradayOptionsGetRep()
            {
            }
        }

        ///<summary>
        /// option element
        ///</summary>
        public class IntradayOption
        {
            /// <summary>
            /// Restricted to the seven listed option names, and Required, so each saved entry must
            /// carry a name.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new[] { "SHOWBALANCEHELP", "DIRECTACCOUNT", "TRNFILENTITY", "TRNFILBANK", "TRNFILPERIODOPE", "TRNFILPERIODVAL", "TRNFILTYP" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = true, Description = "SHOWBALANCEHELP, DIRECTACCOUNT, TRNFILENTITY, TRNFILBANK, TRNFILPERIODOPE, TRNFILPERIODVAL, TRNFILTYP")]
            public string name { get; set; }
            /// <summary>
            /// Always a string: 0 or 1 for on/off options, or a value for filters, as the
            /// description states. Required rejects empty and whitespace-only text, so an option
            /// cannot be saved blank.
            /// </summary>
            [DataMember]
            [Required]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = true, Description = "0 for false, 1 for true or a value for filters")]
            public string value { get; set; }
        }

        ///<summary>
        /// options saver
        ///</summary>
        public class IntradayOptionsSaveReq
        {
            /// <summary>
            /// Has no Required attribute and no size limit. The list may be null or empty, and
            /// nothing here stops the same option name from appearing twice.
            /// </summary>
            [DataMember]
            public List<IntradayOption> options { get; set; }
        }

        #endregion
        #region response definition options

        ///<summary>
        /// results for options save function
        ///</summary>
        public class IntradayOptionsSaveRep
        {
            /// <summary>
            /// The save response carries only an Erreur, so saved options are not echoed back.
            /// </summary>
            public Erreur error;
            public IntradayOptionsSaveRep()
            {
            }
        }
        #endregion

        #region parameters definition for notifications

        ///<summary>
        /// Parameters for GetList
        ///</summary>
        public class OperationConsolidatedNotificationsListFilter
        {
            /// <summary>
            /// Optional in this filter but Required in the history filter below. Both limit it to
            /// 128 characters.
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "SXA", Required = false, Description = "Origin")]
            public String origin { get; set; }
            /// <summary>
            /// ArrayElementMaxLength is given 128, the same figure as the length limit on origin.
            /// No attribute bounds how many elements the list holds.
            /// </summary>
            [DataMember]
            [ArrayElementMaxLength(128, ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfPropertyAttribute(Example = new string[] { "BNP", "CA" }, Required = true, Description = "Bank list")]
            public List<string> banks { get; set; }
            [DataMember]
            [ArrayElementMaxLength(128, ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfPropertyAttribute(Example = new string[] { "GRP1", "GRP2" }, Required = true, Description = "Group list")]
            public List<string> groups { get; set; }
            /// <summary>
            /// Three literal values are listed: 0 and 1, as documented, plus the text &lt;NONE&gt;.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "<NONE>", "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Credit indicator : 0 (Debtor) or 1 (Creditor)")]
            public String creditindicator { get; set; }
            /// <summary>
            /// A 34-character ceiling is long enough for account numbers up to full IBAN length.
            /// Partial numbers such as 30001 are also accepted.
            /// </summary>
            [DataMember]
            [StringLength(34, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "30001", Required = false, Description = "Exact or partial account number")]
            public String account { get; set; }
            [DataMember]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "EUR", Required = false, Description = "Currency account")]
            public String accountcurr { get; set; }
            /// <summary>
            /// The widest text limit in this filter, at 255 characters, for a free-text bank label.
            /// </summary>
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "Banque Nationale de Paris", Required = false, Description = "Bank description")]
            public String libbank { get; set; }
            /// <summary>
            /// Same exact-12-character rule as the type field of IntradayDetailsListFilter. Null
            /// still passes.
            /// </summary>
            [DataMember]
            [StringLength(12, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.", MinimumLength = 12)]
            [SwaggerWcfPropertyAttribute(Example = "000500010000", Required = false, Description = "Type (in dts_cbidesc.json)")]
            public string type { get; set; }
            /// <summary>
            /// These flags are strings limited to 0 or 1 rather than bools, so an omitted value is
            /// null, not 0. The description gives 0 as the default for pending status but states no
            /// default for information status.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "1", Required = false, Description = "With pending status : 1 for true or 0 for false (default)")]
            public string withpendingstatus { get; set; }
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "1", Required = false, Description = "With information status : 1 for true or 0 for false")]
            public string withinfostatus { get; set; }
        }

        /// <summary>
        /// Same flag and paging layout as the transaction list request, with notification columns
        /// for sorting.
        /// </summary>
        public class OperationConsolidatedNotificationsListReq
        {
            [DataMember]
            [SwaggerWcfPropertyAttribute(Required = false, Description = "Data filter")]
            public OperationConsolidatedNotificationsListFilter filter { get; set; }
            [DataMember]
            [SwaggerWcfPropertyAttribute(Example = "false", Required = false, Description = "Get number of statements : true or false (default)")]
            public bool bGetCount { get; set; }
            [DataMember]
            [SwaggerWcfPropertyAttribute(Example = "false", Required = false, Description = "Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; }
            /// <summary>
            /// Nine column names are listed. The initializer GROUP is among them, so an untouched
            /// request passes.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "GROUP", "ORIGIN", "NBACCOUNTS", "CREATIONDATE", "NBTYPE", "NBOPE", "TOTDEBIT", "TOTCREDIT", "CORRDOM" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "GROUP", Required = false, Description = "Sorted column : GROUP (default), ORIGIN, NBACCOUNTS, CREATIONDATE, NBTYPE, NBOPE, TOTDEBIT, TOTCREDIT, CORRDOM")]
            public string sortedColumn { get; set; } = "GROUP";
            [DataMember]
            [EnsureElementInList(new[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "ASC", Required = false, Description = "Sort order : ASC, DESC (default)")]
            public string sortOrder { get; set; } = "DESC";
            /// <summary>
            /// Same inclusive paging bounds as the other list requests: 1 to 1000 rows per page,
            /// pages 1 to 100000.
            /// </summary>
            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfPropertyAttribute(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;
            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfPropertyAttribute(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;
        }
        #endregion
        #region response definition notifications

        ///<summary>
        /// results for notications List function
        ///</summary>
        public class OperationConsolidatedNotificationsListRep
        {
            public Erreur error;
            /// <summary>
            /// Results are OPESTMT.OperationConsolidatedNotification items. Compared with the
            /// transaction response, grouplist is added, while currencylist and types are not
            /// present.
            /// </summary>
            public List<OPESTMT.OperationConsolidatedNotification> operationnotificationlist;
            public int totalRecords;
            public List<String> originlist;
            public List<String> entitylist;
            public List<String> banklist;
            public List<String> grouplist;
            public OperationConsolidatedNotificationsListRep()
            {
            }
        }


        #endregion

        #region parameters definition for notifications histo

        ///<summary>
        /// Parameters for GetList
        ///</summary>
        public partial class OperationConsolidatedNotificationsHistoFilter
        {
            /// <summary>
            /// Required here, so null, empty or whitespace-only text fails whatever its length.
            /// Longer text is capped at 128 characters.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "SXA", Required = true, Description = "Origin")]
            public String origin { get; set; }
            /// <summary>
            /// Required, with a 128-character cap, the same figure the notifications filter gives
            /// its group elements.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfPropertyAttribute(Example = "GRPMAIN", Required = false, Description = "Group")]
            public String group { get; set; }
            /// <summary>
            /// Kept as a string. DataType(DateTime) only tags the value, so the yyyy-MM-dd shape is
            /// documented but not enforced by this attribute.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfPropertyAttribute(Example = "2020-11-19", Required = false, Description = "Creation date from : yyyy-MM-dd for a date")]
            public string searchdatefrom { get; set; }
        }
        #endregion
    }
}

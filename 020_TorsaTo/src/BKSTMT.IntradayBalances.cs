/*
 * Defines the request and reply shapes for the intraday operations of BKSTMT: consolidated
 * balances by group, balances per bank, balances per account, a manual bank API call, and a
 * transaction search filter. The balance list requests share the same sort column, sort order,
 * page size and page number properties, each bounded by validation attributes. The bank and
 * account requests also carry a filter object and two boolean flags. The reply classes pair an
 * Erreur with a list of DTSBANKSTATEMENT.INTRASTMT rows, a record total and string lists. No logic
 * runs here: limits come from DataAnnotations and the EnsureElementInList and
 * ArrayElementMaxLength attributes, and SwaggerWcfProperty supplies the published description and
 * example.
 */
using Sage.SCDTSCommonLib;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace TorsaTo
{
    public partial class BKSTMT : IBKSTMT
    {
        #region API INTRADAY_GET_BALANCES_CONSOLIDATED_LIST

        public partial class IntradayConsolidatedBalancesListReq
        {
            /// <summary>
            /// The values given to EnsureElementInList here are GROUP, NBACCOUNTS, CLOSINGAMOUNT
            /// and NEXTCLOSINGAMOUNT, and the GROUP default is one of them. The Swagger description
            /// is separate text and is not what the attribute checks, so read the attribute's
            /// arguments when deciding which columns are accepted.
            /// </summary>
            [DataMember]
            [EnsureElementInList("GROUP", "NBACCOUNTS", "CLOSINGAMOUNT", "NEXTCLOSINGAMOUNT", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "GROUP", Required = false, Description = "Sorted column : GROUP (default), NBACCOUNTS, BANK, CLOSINGAMOUNT, NEXTCLOSINGAMOUNT")]
            public string sortedColumn { get; set; } = "GROUP";

            /// <summary>
            /// Only ASC and DESC are listed for the check. The default is DESC even though the
            /// Swagger example shows ASC, so a caller that omits this in code-built requests gets
            /// descending order.
            /// </summary>
            [DataMember]
            [EnsureElementInList("ASC", "DESC", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC, DESC (default)")]
            public string sortOrder { get; set; } = "DESC";

            /// <summary>
            /// RangeAttribute includes both ends, so 1 and 1000 pass while 0 or 1001 fail with the
            /// message "Value for pageSize must be between 1 and 1000." The default of 1000 sits on
            /// the upper bound, so the default page is also the largest one allowed.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;

            /// <summary>
            /// Pages count from 1: a value of 0 fails the inclusive Range check. The default is 1
            /// and the upper limit is 100000.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;
        }

        /// <summary>
        /// Reply for the consolidated list. It is the only reply here with a grouplist, and its
        /// rows are IntradayConsolidatedBalance. Unlike the other replies, its fields are public
        /// fields with no DataMember attribute.
        /// </summary>
        public class IntradayConsolidatedBalancesListRep
        {
            public Erreur error;
            public List<DTSBANKSTATEMENT.INTRASTMT.IntradayConsolidatedBalance> accountbalancelist;
            /// <summary>
            /// Kept apart from the row list, so it can differ from accountbalancelist.Count when a
            /// page holds only part of the matching rows.
            /// </summary>
            public int totalRecords;
            public List<string> originlist;
            public List<string> entitylist;
            public List<string> banklist;
            /// <summary>
            /// Present only on the consolidated reply, matching the GROUP sort column that exists
            /// only on the consolidated request.
            /// </summary>
            public List<string> grouplist;
        }

        #endregion

        #region API INTRADAY_GET_BALANCES_BANK_LIST

        /// <summary>
        /// Filter for the per-bank balance list. It has a single origin string, a list of banks,
        /// and optional account, currency and bank-description criteria. There is no entity or
        /// group list here.
        /// </summary>
        public class IntradayBankBalancesListFilter
        {
            /// <summary>
            /// StringLength caps the string at 128 characters, and a null value passes
            /// StringLength, so leaving origin out is allowed.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "SXA", Required = false, Description = "Origin")]
            public string origin { get; set; }

            /// <summary>
            /// ArrayElementMaxLength takes 128 as its argument, so the limit is on each element's
            /// length, not on how many banks the list may hold. Swagger marks the list as Required,
            /// but no RequiredAttribute sits on it.
            /// </summary>
            [DataMember]
            [ArrayElementMaxLength(128, ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = new string[] { "BNP", "CA" }, Required = true, Description = "Bank list")]
            public List<string> banks { get; set; }

            /// <summary>
            /// Three values are listed for the check: the literal "&lt;NONE&gt;", "0" and "1". The
            /// Swagger description documents only 0 and 1.
            /// </summary>
            [DataMember]
            [EnsureElementInList("<NONE>", "0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "0", Required = false, Description = "Credit indicator : 0 (Debtor) or 1 (Creditor)")]
            public string creditindicator { get; set; }

            /// <summary>
            /// The limit is 34 characters. The description allows a partial account number, such as
            /// a prefix like 30001.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(34, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "30001", Required = false, Description = "Exact or partial account number")]
            public string account { get; set; }

            /// <summary>
            /// Limited to 3 characters, the length of a code such as EUR. There is no minimum
            /// length, so shorter values pass this attribute.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "EUR", Required = false, Description = "Currency account")]
            public string accountcurr { get; set; }

            /// <summary>
            /// The bank description allows up to 255 characters, longer than any other string
            /// criterion in this filter.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "Banque Nationale de Paris", Required = false, Description = "Bank description")]
            public string libbank { get; set; }
        }

        /// <summary>
        /// Request for balances grouped per bank. It wraps the filter, adds the count and
        /// filter-list flags, and shares the same paging and sort-order bounds as the consolidated
        /// request.
        /// </summary>
        public class IntradayBankBalancesListReq
        {
            /// <summary>
            /// The filter carries no validation attribute of its own, so it may be null. Its
            /// members' attributes apply to the nested object only where the validator walks into
            /// nested objects.
            /// </summary>
            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public IntradayBankBalancesListFilter filter { get; set; }

            /// <summary>
            /// A plain bool, so when it is not set it keeps the language default of false, which
            /// matches the "false (default)" in its description.
            /// </summary>
            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of statements : true or false (default)")]
            public bool bGetCount { get; set; }

            /// <summary>
            /// Like bGetCount, this is false unless it is set. The description ties it to the
            /// filter lists, and the reply offers originlist, entitylist and banklist.
            /// </summary>
            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "false", Required = false, Description = "Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; }

            /// <summary>
            /// The accepted sort columns are BANK, LIBBANK, NBACCOUNTS, CLOSINGAMOUNT and
            /// NEXTCLOSINGAMOUNT, and the default is BANK. GROUP is not listed, so a value copied
            /// from the consolidated request fails this check.
            /// </summary>
            [DataMember]
            [EnsureElementInList("BANK", "LIBBANK", "NBACCOUNTS", "CLOSINGAMOUNT", "NEXTCLOSINGAMOUNT", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "BANK", Required = false, Description = "Sorted column : BANK (default), LIBBANK, NBACCOUNTS, BANK, CLOSINGAMOUNT, NEXTCLOSINGAMOUNT")]
            public string sortedColumn { get; set; } = "BANK";

            /// <summary>
            /// Same two-value check and DESC default as the other list requests.
            /// </summary>
            [DataMember]
            [EnsureElementInList("ASC", "DESC", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC, DESC (default)")]
            public string sortOrder { get; set; } = "DESC";

            /// <summary>
            /// Inclusive range of 1 to 1000, with the default at the maximum.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;

            /// <summary>
            /// Inclusive range of 1 to 100000, starting from 1.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;
        }

        /// <summary>
        /// Reply for the per-bank list, with IntradayBankBalance rows. It has no grouplist.
        /// </summary>
        public class IntradayBankBalancesListRep
        {
            public Erreur error;
            public List<DTSBANKSTATEMENT.INTRASTMT.IntradayBankBalance> accountbalancelist;
            public int totalRecords;
            public List<string> originlist;
            public List<string> entitylist;
            /// <summary>
            /// One of the three string lists on this reply, alongside originlist and entitylist.
            /// </summary>
            public List<string> banklist;
        }

        #endregion

        #region API INTRADAY_GET_BALANCES_LIST

        /// <summary>
        /// Filter for the per-account balance list. It is the widest balance filter: it takes lists
        /// of entities, banks and groups, and it matches on account description (libaccount)
        /// instead of bank description.
        /// </summary>
        public class IntradayBalancesListFilter
        {
            [DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "SXA", Required = false, Description = "Origin")]
            public string origin { get; set; }

            /// <summary>
            /// Each entity name may be up to 128 characters. The check applies to elements, not to
            /// the number of entries.
            /// </summary>
            [DataMember]
            [ArrayElementMaxLength(128, ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = new string[] { "SAGE", "XRT" }, Required = true, Description = "Entity list")]
            public List<string> entities { get; set; }

            /// <summary>
            /// Same per-element limit of 128 as the entity list.
            /// </summary>
            [DataMember]
            [ArrayElementMaxLength(128, ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = new string[] { "BNP", "CA" }, Required = true, Description = "Bank list")]
            public List<string> banks { get; set; }

            /// <summary>
            /// Group names are checked the same way. This is the only filter in the file that takes
            /// groups, even though the reply for this request has no grouplist.
            /// </summary>
            [DataMember]
            [ArrayElementMaxLength(128, ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = new string[] { "GRP1", "GRP2" }, Required = true, Description = "Group list")]
            public List<string> groups { get; set; }

            /// <summary>
            /// The same three-value set ("&lt;NONE&gt;", "0", "1") as the bank filter.
            /// </summary>
            [DataMember]
            [EnsureElementInList("<NONE>", "0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "0", Required = false, Description = "Credit indicator : 0 (Debtor) or 1 (Creditor)")]
            public string creditindicator { get; set; }

            /// <summary>
            /// Up to 34 characters, and it accepts an exact or partial account number.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(34, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "30001", Required = false, Description = "Exact or partial account number")]
            public string account { get; set; }

            /// <summary>
            /// The currency is capped at 3 characters.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "EUR", Required = false, Description = "Currency account")]
            public string accountcurr { get; set; }

            /// <summary>
            /// The account description is capped at 255 characters. This replaces the libbank
            /// criterion used in the bank filter.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "BNP SAGE Account", Required = false, Description = "Account description")]
            public string libaccount { get; set; }
        }

        /// <summary>
        /// Request for per-account balances. Its structure mirrors IntradayBankBalancesListReq, but
        /// the sort columns are account-level ones.
        /// </summary>
        public class IntradayBalancesListReq
        {
            /// <summary>
            /// May be left null, because nothing on this property requires it.
            /// </summary>
            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public IntradayBalancesListFilter filter { get; set; }

            /// <summary>
            /// Defaults to false as a plain bool.
            /// </summary>
            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of statements : true or false (default)")]
            public bool bGetCount { get; set; }

            /// <summary>
            /// Defaults to false as a plain bool.
            /// </summary>
            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "false", Required = false, Description = "Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; }

            /// <summary>
            /// Eight columns are accepted, including CLOSINGDATE and NEXTCLOSINGDATE, which the
            /// Swagger text does not name. The default is ACCOUNT.
            /// </summary>
            [DataMember]
            [EnsureElementInList("ACCOUNT", "DESCRIPTION", "ENTITY", "BANK", "CLOSINGAMOUNT", "CLOSINGDATE", "NEXTCLOSINGAMOUNT", "NEXTCLOSINGDATE", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "ACCOUNT", Required = false, Description = "Sorted column : ACCOUNT (default), DESCRIPTION, ENTITY, BANK, CLOSINGAMOUNT, NEXTCLOSINGAMOUNT")]
            public string sortedColumn { get; set; } = "ACCOUNT";

            /// <summary>
            /// Only ASC or DESC are accepted, and DESC is the default.
            /// </summary>
            [DataMember]
            [EnsureElementInList("ASC", "DESC", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC, DESC (default)")]
            public string sortOrder { get; set; } = "DESC";

            /// <summary>
            /// Inclusive range of 1 to 1000, so the largest page holds 1000 rows.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;

            /// <summary>
            /// Inclusive range of 1 to 100000.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;
        }

        /// <summary>
        /// Reply for the per-account list, carrying IntradayBalance rows together with the total
        /// and the origin, entity and bank lists.
        /// </summary>
        public class IntradayBalancesListRep
        {
            public Erreur error;
            public List<DTSBANKSTATEMENT.INTRASTMT.IntradayBalance> accountbalancelist;
            public int totalRecords;
            public List<string> originlist;
            public List<string> entitylist;
            public List<string> banklist;
        }

        #endregion

        #region API INTRADAY_CALL_BANKAPI_MANUALLY

        /// <summary>
        /// The manual bank-call operation returns no data, only the Erreur value.
        /// </summary>
        public class IntradayCallBankApiManuallyRep
        {
            public Erreur error;
        }

        #endregion

        #region API INTRADAY_GET_TRANSACTIONS_LIST

        public partial class IntradayTransactionsListFilter
        {
            /// <summary>
            /// Unlike the balance filters, origin, entity and bank here are single strings of up to
            /// 128 characters, not lists.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "SXA", Required = false, Description = "Origin")]
            public string origin { get; set; }

            /// <summary>
            /// The entity is a single name of up to 128 characters. A null value passes
            /// StringLength.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "SAGE", Required = false, Description = "Entity")]
            public string entity { get; set; }

            /// <summary>
            /// A single bank code, with the same 128-character limit.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "BNP", Required = false, Description = "Bank")]
            public string bank { get; set; }

            /// <summary>
            /// The same "&lt;NONE&gt;", "0" and "1" set as the balance filters.
            /// </summary>
            [DataMember]
            [EnsureElementInList("<NONE>", "0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "0", Required = false, Description = "Credit indicator : 0 (Debtor) or 1 (Creditor)")]
            public string creditindicator { get; set; }

            /// <summary>
            /// MinimumLength and the maximum are both 12, so any non-null value must be exactly 12
            /// characters: the 12-digit example passes, but 11 or 13 characters fail. Null still
            /// passes, so the type may be left out.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(12, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.", MinimumLength = 12)]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "000500010000", Required = false, Description = "Type (in dts_cbidesc.json)")]
            public string type { get; set; }

            /// <summary>
            /// Up to 34 characters. Whether a partial value is allowed also depends on
            /// bMatchExactAccount below.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(34, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "30001", Required = false, Description = "Exact or partial account number")]
            public string account { get; set; }

            /// <summary>
            /// A currency code of up to 3 characters.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "EUR", Required = false, Description = "Currency account")]
            public string accountcurr { get; set; }

            /// <summary>
            /// Defaults to true when the member is absent, so an omitted flag means an exact
            /// account match.
            /// </summary>
            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "true", Required = false, Description = "Intraday in filter must match exactly : true (default) or false")]
            public bool bMatchExactAccount { get; set; } = true;

            /// <summary>
            /// The bank description has a 255-character limit.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "Banque Nationale de Paris", Required = false, Description = "Bank description")]
            public string libbank { get; set; }

            /// <summary>
            /// This is a string, not a DateTime. DataTypeAttribute only labels the value and does
            /// not parse it, so the yyyy-MM-dd format is not enforced by these attributes.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.DataType(DataType.DateTime)]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Booking date from : yyyy-MM-dd for a date")]
            public string searchbookingdatefrom { get; set; }

            /// <summary>
            /// The description marks this bound as excluded. With that half-open range, setting
            /// "to" to the day after "from" selects a single booking day.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.DataType(DataType.DateTime)]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Booking date to (excluded) : yyyy-MM-dd for a date")]
            public string searchbookingdateto { get; set; }

            /// <summary>
            /// Lower bound for the value date. Like the booking dates, it is held as an unparsed
            /// string.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.DataType(DataType.DateTime)]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Value date from : yyyy-MM-dd for a date")]
            public string searchvaluedatefrom { get; set; }

            /// <summary>
            /// Upper bound for the value date, excluded as its description states. Setting it to
            /// the day after "from" selects one value date.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.DataType(DataType.DateTime)]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Value date to (excluded) : yyyy-MM-dd for a date")]
            public string searchvaluedateto { get; set; }

            /// <summary>
            /// The first amount operator may be any of =, &lt;, &lt;=, &gt; or &gt;=, while the
            /// second accepts only &lt; or &lt;=. The second bound can therefore only cap from
            /// above: &gt; -2000.32 with &lt;= 4000.54 describes the range between the two
            /// examples.
            /// </summary>
            [DataMember]
            [EnsureElementInList("=", "<", "<=", ">", ">=", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = ">", Required = false, Description = "Amount 1 type")]
            public string searchamount1type { get; set; }

            /// <summary>
            /// The amount travels as text. DataType(Currency) does not check that it is numeric,
            /// and the example shows that negative values such as -2000.32 are written with a
            /// leading minus.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.DataType(DataType.Currency)]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "-2000.32", Required = false, Description = "Amount 1")]
            public string searchamount1 { get; set; }

            /// <summary>
            /// Limited to &lt; and &lt;=, so this operator can only act as an upper limit next to
            /// the first amount.
            /// </summary>
            [DataMember]
            [EnsureElementInList("<", "<=", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "<=", Required = false, Description = "Amount 2 type")]
            public string searchamount2type { get; set; }

            /// <summary>
            /// Text value paired with searchamount2type. As with the other amounts, no attribute
            /// here parses it.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.DataType(DataType.Currency)]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "4000.54", Required = false, Description = "Amount 2")]
            public string searchamount2 { get; set; }

            /// <summary>
            /// This and the following text criteria share a 35-character limit and accept exact or
            /// partial values. The description calls this one a bank transaction code, although the
            /// property is named searchdescription.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "01", Required = false, Description = "Exact or partial Bank transaction code")]
            public string searchdescription { get; set; }

            /// <summary>
            /// A reference of up to 35 characters.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "XCW-723132Z", Required = false, Description = "Exact or partial Reference")]
            public string searchreference { get; set; }

            /// <summary>
            /// A check number, kept as a string so that leading zeros such as 0001 are preserved.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "0001", Required = false, Description = "Exact or partial Check number")]
            public string searchchecknum { get; set; }

            /// <summary>
            /// An instruction id of up to 35 characters.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "INSTRID", Required = false, Description = "Exact or partial Instruction Id")]
            public string searchinstrid { get; set; }

            /// <summary>
            /// An end-to-end id of up to 35 characters.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "ENDID", Required = false, Description = "Exact or partial EndToEnd Id")]
            public string searchendid { get; set; }

            /// <summary>
            /// A transaction id of up to 35 characters.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "TRNID", Required = false, Description = "Exact or partial Transaction Id")]
            public string searchtrnid { get; set; }

            /// <summary>
            /// The description calls this a batch reference, with the same 35-character cap.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "REMREF", Required = false, Description = "Exact or partial Batch Reference")]
            public string searchpayinfoid { get; set; }

            /// <summary>
            /// A bank reference of up to 35 characters.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "BKREF", Required = false, Description = "Exact or partial Bank Reference")]
            public string searchaccsrvref { get; set; }

            /// <summary>
            /// A mandate id of up to 35 characters.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "MDTEID", Required = false, Description = "Exact or partial Mandate Id")]
            public string searchmdteid { get; set; }

            /// <summary>
            /// A debtor name, capped at 35 characters like the other text criteria.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "DEBNAME", Required = false, Description = "Exact or partial Debtor Name")]
            public string searchdebname { get; set; }

            /// <summary>
            /// A creditor name, with the same 35-character limit.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "CREDNAME", Required = false, Description = "Exact or partial Creditor Name")]
            public string searchcredname { get; set; }

            /// <summary>
            /// Transaction amounts follow the same scheme as the statement amount: any of the five
            /// operators for the first bound.
            /// </summary>
            [DataMember]
            [EnsureElementInList("=", "<", "<=", ">", ">=", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = ">", Required = false, Description = "Transaction Amount 1 type")]
            public string searchtrnamount1type { get; set; }

            /// <summary>
            /// The transaction amount is text and is not parsed by these attributes.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.DataType(DataType.Currency)]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "2000.32", Required = false, Description = "Transaction Amount 1")]
            public string searchtrnamount1 { get; set; }

            /// <summary>
            /// Only &lt; or &lt;=, so this operator can only act as an upper limit. For example,
            /// &gt; 2000.32 with &lt; 4000.44 leaves amounts strictly between the two.
            /// </summary>
            [DataMember]
            [EnsureElementInList("<", "<=", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "<", Required = false, Description = "Transaction Amount 2 type")]
            public string searchtrnamount2type { get; set; }

            /// <summary>
            /// The transaction amount upper value, sent as text.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.DataType(DataType.Currency)]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "4000.44", Required = false, Description = "Transaction Amount 2")]
            public string searchtrnamount2 { get; set; }

            /// <summary>
            /// The instructed amount uses the same operator set as the other first bounds.
            /// </summary>
            [DataMember]
            [EnsureElementInList("=", "<", "<=", ">", ">=", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = ">", Required = false, Description = "Instructed Amount 1 type")]
            public string searchinstramount1type { get; set; }

            /// <summary>
            /// The instructed amount lower value, sent as text.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.DataType(DataType.Currency)]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "2000.32", Required = false, Description = "Instructed Amount 1")]
            public string searchinstramount1 { get; set; }

            /// <summary>
            /// The instructed amount's second operator is restricted to &lt; or &lt;=.
            /// </summary>
            [DataMember]
            [EnsureElementInList("<", "<=", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "<", Required = false, Description = "Instructed Amount 2 type")]
            public string searchinstramount2type { get; set; }

            /// <summary>
            /// The instructed amount upper value, sent as text.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.DataType(DataType.Currency)]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "4000.44", Required = false, Description = "Instructed Amount 2")]
            public string searchinstramount2 { get; set; }

            /// <summary>
            /// The countervalue amount's first operator accepts all five comparison signs.
            /// </summary>
            [DataMember]
            [EnsureElementInList("=", "<", "<=", ">", ">=", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = ">", Required = false, Description = "CounterValue Amount 1 type")]
            public string searchcontramount1type { get; set; }

            /// <summary>
            /// The countervalue amount is text. DataType(Currency) labels it but does not validate
            /// it.
            /// </summary>
            [DataMember]
            [System.ComponentModel.DataAnnotations.DataType(DataType.Currency)]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "2000.32", Required = false, Description = "CounterValue Amount 1")]
            public string searchcontramount1 { get; set; }
        }
        #endregion
    }
}

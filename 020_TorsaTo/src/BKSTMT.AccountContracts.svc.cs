/*
 * Defines the request, filter and reply contract types for the BKSTMT service's account-statement
 * operations: transaction lists, transaction detail lists, account option reading and saving, and
 * intraday consolidated balances. Each request class nests a filter object next to sorting, paging
 * and flag members, and each reply class carries an Erreur field beside its result lists.
 * DataAnnotations and library attributes attach validation rules to the request members, and
 * SwaggerWcf attributes only add API documentation and examples. The types hold data only and have
 * no methods. Defaults come from property and field initializers.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;
using Sage.SCDTSCommonLib;

using DORTAREN.SERVEROBRLib;

#region DTS alias
using BK = DTSBANKSTATEMENT;
#endregion

namespace TorsaTo
{
    // NOTE: You can use the "Rename" command on the "Tools" menu to change the class name "BKSTMT" in both code and config file together.
    public partial class BKSTMT : IBKSTMT
    {

        #region AccountTransactionsListReq
        public partial class AccountTransactionsListFilter
        {
            /// <summary>
            /// The second transaction-amount comparison accepts only "&lt;" or "&lt;=", so it can
            /// only set an upper limit. The Swagger examples pair it with a first bound: "&gt;
            /// 2000.32" with "&lt; 4000.44" describes amounts between those two values.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [EnsureElementInList(new string[] { "<", "<=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "<", Required = false,
                Description="Transaction Amount 2 type")]
            public string searchtrnamount2type { get; set; }

            /// <summary>
            /// Amounts are kept as strings. DataType(Currency) is descriptive metadata and does not
            /// check the format, so "4000.44" and a non-numeric string pass validation alike.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
            [SwaggerWcfProperty(Example = "4000.44", Required = false,
                Description="Transaction Amount 2")]
            public string searchtrnamount2 { get; set; }

            /// <summary>
            /// The first instructed-amount comparison may use any of the five operators, so on its
            /// own it can express equality or either kind of bound.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [EnsureElementInList(new string[] { "=", "<", "<=", ">", ">=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = ">", Required = false,
                Description="Instructed Amount 1 type")]
            public string searchinstramount1type { get; set; }

            /// <summary>
            /// Holds the instructed amount compared with searchinstramount1type. The string is not
            /// checked for numeric format here.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
            [SwaggerWcfProperty(Example = "2000.32", Required = false,
                Description="Instructed Amount 1")]
            public string searchinstramount1 { get; set; }


            /// <summary>
            /// As with the transaction amount, the second instructed-amount bound allows only
            /// "&lt;" or "&lt;=", which makes it an upper limit beside the first bound.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [EnsureElementInList(new string[] { "<", "<=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "<", Required = false,
                Description="Instructed Amount 2 type")]
            public string searchinstramount2type { get; set; }

            /// <summary>
            /// Upper-limit value for the instructed amount. The Swagger example "4000.44" pairs
            /// with the "2000.32" example of the first bound.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
            [SwaggerWcfProperty(Example = "4000.44", Required = false,
                Description="Instructed Amount 2")]
            public string searchinstramount2 { get; set; }

            /// <summary>
            /// Counter-value amounts follow the same two-bound pattern as the transaction and
            /// instructed amounts. The first bound takes any of "=", "&lt;", "&lt;=", "&gt;",
            /// "&gt;=".
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [EnsureElementInList(new string[] { "=", "<", "<=", ">", ">=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = ">", Required = false,
                Description="CounterValue Amount 1 type")]
            public string searchcontramount1type { get; set; }

            /// <summary>
            /// Counter-value amount for the first bound, stored as an unvalidated numeric string.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
            [SwaggerWcfProperty(Example = "2000.32", Required = false,
                Description="CounterValue Amount 1")]
            public string searchcontramount1 { get; set; }


            /// <summary>
            /// Only "&lt;" or "&lt;=" are allowed here, so the second counter-value bound is always
            /// an upper limit.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [EnsureElementInList(new string[] { "<", "<=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "<", Required = false,
                Description="CounterValue Amount 2 type")]
            public string searchcontramount2type { get; set; }
            /// <summary>
            /// Upper counter-value amount, paired with searchcontramount2type.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
            [SwaggerWcfProperty(Example = "4000.44", Required = false,
                Description="CounterValue Amount 2")]
            public string searchcontramount2 { get; set; }

            /// <summary>
            /// StringLength(3) caps the currency at three characters: "USD" passes, while "EURO"
            /// fails with the formatted message. A null value passes because the attribute does not
            /// check null.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "USD", Required = false,
                Description="Transaction Amount Currency")]
            public string searchtrnamountcurr { get; set; }
            /// <summary>
            /// Same three-character cap, applied to the instructed amount currency.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "USD", Required = false,
                Description="Instructed Amount Currency")]
            public string searchinstramountcurr { get; set; }

            /// <summary>
            /// Same three-character cap, applied to the counter-value amount currency.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "USD", Required = false,
                Description="CounterValue Amount Currency")]
            public string searchcontramountcurr { get; set; }

            /// <summary>
            /// Generic filter conditions from Sage.SCDTSCommonLib. No validation attribute is
            /// applied to this list here.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            public List<Sage.SCDTSCommonLib.FilterCondition> value { get; set; }

            /// <summary>
            /// The initializer defaults this to true, matching the Swagger description.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [SwaggerWcfProperty(Example = "true", Required = false,
                Description="Use intraday transactions : true (default) or false")]
            public bool useintradays { get; set; } = true;

            /// <summary>
            /// Accepts only "HIDE", "SHOW" or "ONLY". The initializer makes "SHOW" the default.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [EnsureElementInList(new string[] { "HIDE", "SHOW", "ONLY" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "true", Required = false,
                Description="Show manual balance corrections : HIDE, SHOW (default) or ONLY")]
            public string showcorrect { get; set; } = "SHOW";
        }
        #endregion

        #region AccountTransactionsListRep
        /// <summary>
        /// Top-level request for the transaction list. It combines the optional filter with count
        /// and filter-list flags, a sort column and order, and paging bounds.
        /// </summary>
        public class AccountTransactionsListReq
        {
            /// <summary>
            /// Optional data filter. No Required attribute is applied, so a request may omit it.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [SwaggerWcfProperty(Required = false,
                Description="Data filter")]
            public AccountTransactionsListFilter filter { get; set; }

            /// <summary>
            /// Per its Swagger description, asks for the number of transactions. It pairs with
            /// totalRecords in the reply.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false,
                Description="Get number of transactions : true or false (default)")]
            public bool bGetCount { get; set; }

            /// <summary>
            /// Per its Swagger description, asks for the filter lists. It pairs with the origin,
            /// entity, bank and currency lists in the reply.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false,
                Description="Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; }

            /// <summary>
            /// Restricted to ten column names, with "ACCOUNT" as the initializer default. Any other
            /// name, including lowercase "account", falls outside the list.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [EnsureElementInList(new string[] { "ACCOUNT", "ENTITY", "BANK", "DESCRIPTION", "REFERENCE", "AMOUNT", "BOOKINGDATE", "VALUEDATE", "TYPE", "NBDETAILS" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ACCOUNT", Required = false,
                Description="Sorted column : ACCOUNT (default), ENTITY, BANK, DESCRIPTION, REFERENCE, AMOUNT, BOOKINGDATE, VALUEDATE, TYPE, NBDETAILS")]
            public string sortedColumn { get; set; } = "ACCOUNT";

            /// <summary>
            /// Only "ASC" or "DESC" are accepted. The initializer sets "DESC".
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [EnsureElementInList(new string[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ASC", Required = false,
                Description="Sort order : ASC, DESC (default)")]
            public string sortOrder { get; set; } = "DESC";

            /// <summary>
            /// Range(1, 1000) rejects 0 and 1001. The default of 1000 sits at the upper end of the
            /// range.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "100", Required = false,
                Description="Page size : from 1 to 1000 (default)")]
            public Int32 pageSize { get; set; } = 1000;

            /// <summary>
            /// Range(1, 100000) bounds the page number, so 0 fails and 100000 is the highest
            /// accepted page. The default is 1.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false,
                Description="Page number : from 1 (default) to 100000")]
            public Int32 currentPage { get; set; } = 1;
        }
        #endregion

        /// <summary>
        /// Reply to the transaction list request. Its members are public fields rather than
        /// properties.
        /// </summary>
        public class AccountTransactionsListRep
        {
            /// <summary>
            /// Error information returned with the reply.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Transactions of the requested page, typed by the ACCTSTMT namespace under the BK
            /// alias.
            /// </summary>
            public List<BK.ACCTSTMT.AccountTransaction> accounttransactionlist;
            /// <summary>
            /// Transaction count, paired with the request's bGetCount flag.
            /// </summary>
            public Int32 totalRecords;

            /// <summary>
            /// This list and the three members after it carry the filter lists paired with
            /// bGetFiltersList.
            /// </summary>
            public List<String> originlist;
            public List<String> entitylist;
            public List<String> banklist;
            /// <summary>
            /// Currency choices are held as Ccy values rather than plain strings, unlike the three
            /// lists above.
            /// </summary>
            public List<Ccy> currencylist;
            /// <summary>
            /// Types are returned as a single string rather than a list.
            /// </summary>
            public string types;
        }

        #region AccountDetailsListReq
        /// <summary>
        /// Filter for the detail lines of one statement entry. intra and identry are the only
        /// members marked Required.
        /// </summary>
        public class AccountDetailsListFilter
        {
            /// <summary>
            /// Required, and restricted to the strings "0" or "1", which the description maps to no
            /// and yes.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.Required]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example="0", Required=true, 
                Description="Intraday transaction flag (0 for NO, 1 for YES)")]
            public string intra { get; set; }

            /// <summary>
            /// RegularExpression must match the whole value, so "1534" passes, "12a" fails, and a
            /// 17-digit id fails because at most 16 digits are allowed.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.Required]
            [System.ComponentModel.DataAnnotations.RegularExpression(@"\d{1,16}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example="1534", Required=true, 
                Description="Statement Id")]
            public string identry { get; set; }

            /// <summary>
            /// MinimumLength equals the maximum, so the value must be exactly 12 characters, like
            /// the 12-digit example. A null value passes because the field is optional.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(12, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.", MinimumLength = 12)]
            [SwaggerWcfProperty(Example="000500010000", Required=false, 
                Description="Type (in dts_cbidesc.json)")]
            public string type { get; set; }

            /// <summary>
            /// Each free-text search field from here on is capped at 35 characters. Per the
            /// descriptions, the match may be exact or partial.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example="01", Required=false, 
                Description="Exact or partial Bank transaction code")]
            public string searchdescription { get; set; }

            /// <summary>
            /// Reference search text, capped at 35 characters.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example="XCW-723132Z", Required=false, 
                Description="Exact or partial Reference")]
            public string searchreference { get; set; }

            /// <summary>
            /// Check number search text, capped at 35 characters.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example="0001", Required=false, 
                Description="Exact or partial Check number")]
            public string searchchecknum { get; set; }

            /// <summary>
            /// Instruction id search text, capped at 35 characters.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example="INSTRID", Required=false, 
                Description="Exact or partial Instruction Id")]
            public string searchinstrid { get; set; }

            /// <summary>
            /// End-to-end id search text, capped at 35 characters.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example="ENDID", Required=false, 
                Description="Exact or partial EndToEnd Id")]
            public string searchendid { get; set; }

            /// <summary>
            /// Transaction id search text, capped at 35 characters.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example="TRNID", Required=false, 
                Description="Exact or partial Transaction Id")]
            public string searchtrnid { get; set; }

            /// <summary>
            /// The member name and the "Batch Reference" description differ. Callers use the member
            /// name.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example="REMREF", Required=false, 
                Description="Exact or partial Batch Reference")]
            public string searchpayinfoid { get; set; }

            /// <summary>
            /// The member name and the "Bank Reference" description differ. Callers use the member
            /// name.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example="BKREF", Required=false, 
                Description="Exact or partial Bank Reference")]
            public string searchaccsrvref { get; set; }

            /// <summary>
            /// Mandate id search text, capped at 35 characters.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example="MDTEID", Required=false, 
                Description="Exact or partial Mandate Id")]
            public string searchmdteid { get; set; }

            /// <summary>
            /// Debtor name search text, capped at 35 characters.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example="DEBNAME", Required=false, 
                Description="Exact or partial Debtor Name")]
            public string searchdebname { get; set; }

            /// <summary>
            /// Creditor name search text, capped at 35 characters.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example="CREDNAME", Required=false, 
                Description="Exact or partial Creditor Name")]
            public string searchcredname { get; set; }

            /// <summary>
            /// Unlike the transaction-list filter, this filter also has the first
            /// transaction-amount bound, which accepts all five operators.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [EnsureElementInList(new string[] { "=", "<", "<=", ">", ">=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example=">", Required=false, 
                Description="Transaction Amount 1 type")]
            public string searchtrnamount1type { get; set; }

            /// <summary>
            /// The examples here are negative ("-2000.32"), so signed amounts are shown as valid
            /// input. The string format itself is not validated.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
            [SwaggerWcfProperty(Example="-2000.32", Required=false, 
                Description="Transaction Amount 1")]
            public string searchtrnamount1 { get; set; }


            /// <summary>
            /// The second bound again allows only "&lt;" or "&lt;=", acting as the upper limit of
            /// the amount range.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [EnsureElementInList(new string[] { "<", "<=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example="<", Required=false, 
                Description="Transaction Amount 2 type")]
            public string searchtrnamount2type { get; set; }

            /// <summary>
            /// Upper transaction amount for the range started by searchtrnamount1.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
            [SwaggerWcfProperty(Example="4000.44", Required=false, 
                Description="Transaction Amount 2")]
            public string searchtrnamount2 { get; set; }

            /// <summary>
            /// First instructed-amount bound, with all five operators allowed.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [EnsureElementInList(new string[] { "=", "<", "<=", ">", ">=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example=">", Required=false, 
                Description="Instructed Amount 1 type")]
            public string searchinstramount1type { get; set; }

            /// <summary>
            /// Instructed amount for the first bound, with a signed example value.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
            [SwaggerWcfProperty(Example="-2000.32", Required=false, 
                Description="Instructed Amount 1")]
            public string searchinstramount1 { get; set; }


            /// <summary>
            /// Upper-limit operator for the instructed amount, restricted to "&lt;" or "&lt;=".
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [EnsureElementInList(new string[] { "<", "<=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example="<", Required=false, 
                Description="Instructed Amount 2 type")]
            public string searchinstramount2type { get; set; }

            /// <summary>
            /// Upper instructed amount, kept as an unvalidated string.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
            [SwaggerWcfProperty(Example="4000.44", Required=false, 
                Description="Instructed Amount 2")]
            public string searchinstramount2 { get; set; }

            /// <summary>
            /// First counter-value bound, with all five operators allowed.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [EnsureElementInList(new string[] { "=", "<", "<=", ">", ">=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example=">", Required=false, 
                Description="CounterValue Amount 1 type")]
            public string searchcontramount1type { get; set; }

            /// <summary>
            /// Counter-value amount for the first bound, with a signed example value.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
            [SwaggerWcfProperty(Example="-2000.32", Required=false, 
                Description="CounterValue Amount 1")]
            public string searchcontramount1 { get; set; }


            /// <summary>
            /// Upper-limit operator for the counter-value amount, restricted to "&lt;" or "&lt;=".
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [EnsureElementInList(new string[] { "<", "<=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example="<", Required=false, 
                Description="CounterValue Amount 2 type")]
            public string searchcontramount2type { get; set; }

            /// <summary>
            /// Upper counter-value amount.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
            [SwaggerWcfProperty(Example="4000.44", Required=false, 
                Description="CounterValue Amount 2")]
            public string searchcontramount2 { get; set; }

            /// <summary>
            /// Three-character cap on the transaction currency. "USD" fits exactly.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example="USD", Required=false, 
                Description="Transaction Amount Currency")]
            public string searchtrnamountcurr { get; set; }

            /// <summary>
            /// Three-character cap on the instructed amount currency.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example="USD", Required=false, 
                Description="Instructed Amount Currency")]
            public string searchinstramountcurr { get; set; }

            /// <summary>
            /// Three-character cap on the counter-value amount currency.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example="USD", Required=false, 
                Description="CounterValue Amount Currency")]
            public string searchcontramountcurr { get; set; }
        }
        #endregion

        #region AccountDetailsListRep
        /// <summary>
        /// Request for the detail lines. It has a count flag but, unlike the transaction-list
        /// request, no filter-list flag. Its sort columns are a smaller set.
        /// </summary>
        public class AccountDetailsListReq
        {
            /// <summary>
            /// Optional data filter, although its own intra and identry members are marked
            /// Required.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [SwaggerWcfProperty(Required = false,
                Description="Data filter")]
            public AccountDetailsListFilter filter { get; set; }

            /// <summary>
            /// Per its Swagger description, asks for the count returned in totalRecords of
            /// AccountDetailsListRep.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false,
                Description="Get number of transactions : true or false (default)")]
            public bool bGetCount { get; set; }

            /// <summary>
            /// The default "" is itself in the allowed list, so an unchanged request passes
            /// validation. Otherwise only the four named columns are accepted.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [EnsureElementInList(new string[] { "", "REFERENCE", "AMOUNT", "TYPE", "DESCRIPTION" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "REFERENCE", Required = false,
                Description="Sorted column : REFERENCE, AMOUNT, TYPE, DESCRIPTION")]
            public string sortedColumn { get; set; } = "";

            /// <summary>
            /// Accepts "ASC" or "DESC", defaulting to "DESC".
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [EnsureElementInList(new string[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ASC", Required = false,
                Description="Sort order : ASC, DESC (default)")]
            public string sortOrder { get; set; } = "DESC";

            /// <summary>
            /// Page size bounded from 1 to 1000, defaulting to 1000.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "100", Required = false,
                Description="Page size : from 1 to 1000 (default)")]
            public Int32 pageSize { get; set; } = 1000;

            /// <summary>
            /// Page number bounded from 1 to 100000, defaulting to 1.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false,
                Description="Page number : from 1 (default) to 100000")]
            public Int32 currentPage { get; set; } = 1;
        }
        #endregion

        /// <summary>
        /// Reply to the detail list request. It carries an error, the detail rows and a total
        /// count.
        /// </summary>
        public class AccountDetailsListRep
        {
            public Erreur error;
            /// <summary>
            /// Detail rows, typed by the ACCTSTMT namespace under the BK alias.
            /// </summary>
            public List<BK.ACCTSTMT.AccountDetail> accountdetaillist;
            /// <summary>
            /// Count paired with the request's bGetCount flag.
            /// </summary>
            public Int32 totalRecords;
        }
        /// <summary>
        /// Reply for reading account options. It carries the options and the origin, entity and
        /// bank lists.
        /// </summary>
        public class AccountOptionsGetRep
        {
            public Erreur error;
            /// <summary>
            /// Options use the BK.ACCTSTMT AccountOption type, not the request-side AccountOption
            /// class declared below.
            /// </summary>
            public List<BK.ACCTSTMT.AccountOption> options;

            public List<String> originlist;
            public List<String> entitylist;
            public List<String> banklist;
            /// <summary>
            /// Types are returned as a single string, as in the transaction list reply.
            /// </summary>
            public string types;
            /// <summary>
            /// The field initializer makes this true for a newly constructed reply.
            /// </summary>
            public bool copyrights = true;
        }

        /// <summary>
        /// The save reply carries only the error member.
        /// </summary>
        public class AccountOptionsSaveRep
        {
            public Erreur error;
        }

        #region AccountOptionsSaveReq
        /// <summary>
        /// One option entry for saving. It names the option and gives its value as a string.
        /// </summary>
        public class AccountOption
        {
            /// <summary>
            /// Required, and limited to the eight option names in the list. The Swagger example "0"
            /// is not one of those names.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.Required]
            [EnsureElementInList(new string[] { "SHOWBALANCEHELP", "USEINTRADAY", "DIRECTACCOUNT", "TRNFILENTITY", "TRNFILBANK", "TRNFILPERIODOPE", "TRNFILPERIODVAL", "TRNFILTYP" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example="0", Required=true, 
                Description="SHOWBALANCEHELP, USEINTRADAY, DIRECTACCOUNT, TRNFILENTITY, TRNFILBANK, TRNFILPERIODOPE, TRNFILPERIODVAL, TRNFILTYP")]
            public string name { get; set; }

            /// <summary>
            /// Required. Per the description, it holds "0" or "1" for flags or a filter value for
            /// the TRNFIL options, and the value is not otherwise constrained here.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.Required]
            [SwaggerWcfProperty(Example="0", Required=true, 
                Description="0 for false, 1 for true or a value for filters")]
            public string value { get; set; }

        }
        /// <summary>
        /// Save request: a list of option entries, each validated by its own attributes.
        /// </summary>
        public class AccountOptionsSaveReq
        {
            /// <summary>
            /// No Required or length attribute is applied to the list itself.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            public List<AccountOption> options { get; set; }
        }
        #endregion

        #region IntradayConsolidatedBalancesListReq
        /// <summary>
        /// Filter for the intraday consolidated balances request.
        /// </summary>
        public class IntradayConsolidatedBalancesListFilter
        {
            /// <summary>
            /// Origin text, capped at 128 characters.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SXA", Required = false,
                Description="Origin")]
            public string origin { get; set; }
            /// <summary>
            /// ArrayElementMaxLength applies the 128-character limit to each bank entry rather than
            /// to the list. Swagger marks the list as required.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [Sage.SCDTSCommonLib.ArrayElementMaxLength(128, ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = new string[] { "BNP", "CA" }, Required = true,
                Description="Bank list")]
            public List<String> banks { get; set; }
            /// <summary>
            /// Group entries get the same per-element limit of 128 characters.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [Sage.SCDTSCommonLib.ArrayElementMaxLength(128, ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = new string[] { "GRP1", "GRP2" }, Required = true,
                Description="Group list")]
            public List<String> groups { get; set; }

            /// <summary>
            /// Restricted to "&lt;NONE&gt;", "0" or "1". Per the description, 0 is debtor and 1 is
            /// creditor.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [SwaggerWcfProperty(Example = "0", Required = false,
                Description="Credit indicator : 0 (Debtor) or 1 (Creditor)")]
            [EnsureElementInList(new string[] { "<NONE>", "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string creditindicator { get; set; }

            /// <summary>
            /// At most 34 characters of account text. Per the description, the match may be exact
            /// or partial.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(34, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "30001", Required = false,
                Description="Exact or partial account number")]
            public string account { get; set; }

            /// <summary>
            /// Account currency, capped at three characters.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "EUR", Required = false,
                Description="Currency account")]
            public string accountcurr { get; set; }

            /// <summary>
            /// Bank description text, capped at 255 characters.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [System.ComponentModel.DataAnnotations.StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "Banque Nationale de Paris", Required = false,
                Description="Bank description")]
            public string libbank { get; set; }
        }
        #endregion

        #region IntradayConsolidatedBalancesListRep
        public partial class IntradayConsolidatedBalancesListReq
        {
            /// <summary>
            /// Optional balance filter.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [SwaggerWcfProperty(Required = false,
                Description="Data filter")]
            public IntradayConsolidatedBalancesListFilter filter { get; set; }

            /// <summary>
            /// Per its Swagger description, asks for the number of statements.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false,
                Description="Get number of statements : true or false (default)")]
            public bool bGetCount { get; set; }

            /// <summary>
            /// Per its Swagger description, asks for the filter lists.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false,
                Description="Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; }
        }
        #endregion
    }
}

/// \file
/// API DTS BKSTMT (WCF)
using Newtonsoft.Json;
using Belmemex.client;
using Sage.SCDTSCommonLib;
using GardeDor;
using Swagger = global::SwaggerWcf.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.ComponentModel.DataAnnotations;
using DevTrends.WCFDataAnnotations;
using System.IO.Compression;

namespace TorsaTo
{
    //! BKSTMT service
    public partial class BKSTMT : IBKSTMT
    {
        #region Operations Notifications Histo
        //! number of statements request
        public class OperationNotificationsHistoReq
        {
            /// <summary>
            /// Optional filter for the notification history query; no validation attribute sits on
            /// this property itself, so a request may leave it null.
            /// </summary>
            [DataMember]
            [Swagger.SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public OperationNotificationsHistoFilter filter { get; set; }

            /// <summary>
            /// Plain bool, so a request that omits it reads false; the Swagger example only
            /// documents the value and never sets it.
            /// </summary>
            [DataMember]
            [Swagger.SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of statements : true or false (default)")]
            public bool bGetCount { get; set; }

            /// <summary>
            /// The DataAnnotations Range check is inclusive, 1 to 1000, and the initializer gives
            /// 1000; a value of 0 or 1001 yields "Value for pageSize must be between 1 and 1000.",
            /// with {0}, {1} and {2} filled by the member name and the two bounds.
            /// </summary>
            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [Swagger.SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;

            /// <summary>
            /// Pages count from 1, capped by Range at 100000, with 1 from the initializer; at
            /// pageSize 1000 the last allowed page covers items 99,999,001 to 100,000,000.
            /// </summary>
            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [Swagger.SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;

        }
        //! Operations Notifications Histo Filter is a filter where all attributes are optional.
        public partial class OperationNotificationsHistoFilter
        {

            /// <summary>
            /// Kept as a string; DataType(DataType.DateTime) only marks it as a date-time and does
            /// not check the text, so the yyyy-MM-dd shape is not enforced by this attribute. Per
            /// its description, the bound is exclusive.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [Swagger.SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Creation date to (excluded) : yyyy-MM-dd for a date")]
            public string searchdateto { get; set; }

            /// <summary>
            /// Flag carried as the string "0" or "1", not as a bool. These two strings are the
            /// array given to EnsureElementInList, so a value such as "true" is outside that list.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [Swagger.SwaggerWcfProperty(Example = "1", Required = false, Description = "With pending status : 1 for true or 0 for false (default)")]
            public string withpendingstatus { get; set; }

            /// <summary>
            /// Uses the same "0"/"1" string convention as withpendingstatus; unlike that member,
            /// its description names no default.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [Swagger.SwaggerWcfProperty(Example = "1", Required = false, Description = "With information status : 1 for true or 0 for false")]
            public string withinfostatus { get; set; }

        }
        //! Operations Notifications Histo reply
        public class OperationNotificationsHistoRep
        {
            //! operation
            public Erreur error;

            //! list of notifications histo
            public List<DTSBANKSTATEMENT.OPESTMT.OperationNotificationHisto> operationnotificationlist;

            //! total number of notifications histo
            public int totalRecords;
        }
        #endregion
        #region Operations Transactions
        //! number of statements request
        public class OperationTransactionsListReq
        {
            /// <summary>
            /// Optional filter for the transaction list; OperationTransactionsListFilter marks none
            /// of its members Required, so any subset of them may be sent.
            /// </summary>
            [DataMember]
            [Swagger.SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public OperationTransactionsListFilter filter { get; set; }

            /// <summary>
            /// Plain bool, so a request that omits it reads false.
            /// </summary>
            [DataMember]
            [Swagger.SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of transactions : true or false (default)")]
            public bool bGetCount { get; set; }

            /// <summary>
            /// Also a plain bool that reads false when omitted; it is separate from bGetCount, so
            /// either can be asked for without the other.
            /// </summary>
            [DataMember]
            [Swagger.SwaggerWcfProperty(Example = "false", Required = false, Description = "Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; }

            /// <summary>
            /// The values checked are the eleven upper-case names in the EnsureElementInList array,
            /// which include CREATIONDATE; the Swagger description is text only and plays no part
            /// in the check. The initializer gives "ACCOUNT".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "ACCOUNT", "ENTITY", "BANK", "DESCRIPTION", "REFERENCE", "AMOUNT", "STATUS", "BOOKINGDATE", "CREATIONDATE", "TYPE", "NBDETAILS" }, ErrorMessage = "Value for {0} is incorrect.")]
            [Swagger.SwaggerWcfProperty(Example = "ACCOUNT", Required = false, Description = "Sorted column : ACCOUNT (default), ENTITY, BANK, DESCRIPTION, REFERENCE, AMOUNT, STATUS, BOOKINGDATE, VALUEDATE, TYPE, NBDETAILS")]
            public string sortedColumn { get; set; } = "ACCOUNT";

            /// <summary>
            /// Only the two upper-case tokens "ASC" and "DESC" are listed. The initializer gives
            /// "DESC", which matches the default the description names.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            [Swagger.SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC, DESC (default)")]
            public string sortOrder { get; set; } = "DESC";

            /// <summary>
            /// Same inclusive 1..1000 Range and initializer of 1000 as the notification history
            /// request.
            /// </summary>
            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [Swagger.SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;

            /// <summary>
            /// Same 1..100000 Range and initializer of 1 as the notification history request, so
            /// both requests page the same way.
            /// </summary>
            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [Swagger.SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;

        }
        //! Operations Transactions Filter is a filter where all attributes are optional.
        public class OperationTransactionsListFilter
        {
            /// <summary>
            /// Free text of up to 128 characters. StringLength treats null as valid, so leaving it
            /// out passes, while a 129-character value fails.
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "SXA", Required = false, Description = "Origin")]
            public string origin { get; set; }

            /// <summary>
            /// Same 128-character cap as origin, and null passes in the same way.
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "SAGE", Required = false, Description = "Entity")]
            public string entity { get; set; }

            /// <summary>
            /// Same 128-character cap; the longer bank label has its own member, libbank.
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "BNP", Required = false, Description = "Bank")]
            public string bank { get; set; }

            /// <summary>
            /// Three strings are accepted: "0", "1" and the literal token "&lt;NONE&gt;". The
            /// description mentions only the first two.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "<NONE>", "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [Swagger.SwaggerWcfProperty(Example = "0", Required = false, Description = "Credit indicator : 0 (Debtor) or 1 (Creditor)")]
            public string creditindicator { get; set; }

            /// <summary>
            /// The status codes are the upper-case four-letter tokens BOOK, PDNG and INFO.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "BOOK", "PDNG", "INFO" }, ErrorMessage = "Value for {0} is incorrect.")]
            [Swagger.SwaggerWcfProperty(Example = "BOOK", Required = false, Description = "Status : BOOK, PDNG or INFO")]
            public string status { get; set; }

            /// <summary>
            /// Same "0"/"1" string flag as in the notification history filter.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [Swagger.SwaggerWcfProperty(Example = "1", Required = false, Description = "With pending status : 1 for true or 0 for false (default)")]
            public string withpendingstatus { get; set; }

            /// <summary>
            /// Same "0"/"1" string flag as withpendingstatus.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [Swagger.SwaggerWcfProperty(Example = "1", Required = false, Description = "With information status : 1 for true or 0 for false")]
            public string withinfostatus { get; set; }

            /// <summary>
            /// MinimumLength equals the maximum, so a value that is present must be exactly 12
            /// characters long. "000500010000" passes, while an 8-character or 13-character value
            /// fails; null is not checked.
            /// </summary>
            [DataMember]
            [StringLength(12, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.", MinimumLength = 12)]
            [Swagger.SwaggerWcfProperty(Example = "000500010000", Required = false, Description = "Type (in dts_cbidesc.json)")]
            public string type { get; set; }

            /// <summary>
            /// Up to 34 characters. Per its description, the value may be a whole account number or
            /// part of one.
            /// </summary>
            [DataMember]
            [StringLength(34, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "30001", Required = false, Description = "Exact or partial account number")]
            public string account { get; set; }

            /// <summary>
            /// The cap is 3 with no minimum, so "EU" passes the length check just as "EUR" does.
            /// </summary>
            [DataMember]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "EUR", Required = false, Description = "Currency account")]
            public string accountcurr { get; set; }

            /// <summary>
            /// A plain bool cannot be left unset. When the member is absent it keeps its initializer,
            /// true.
            /// </summary>
            [DataMember]
            [Swagger.SwaggerWcfProperty(Example = "true", Required = false, Description = "Operation in filter must match exactly : true (default) or false")]
            public bool bMatchExactAccount { get; set; } = true;

            /// <summary>
            /// Bank label of up to 255 characters, the longest text limit in this filter.
            /// </summary>
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "Banque Nationale de Paris", Required = false, Description = "Bank description")]
            public string libbank { get; set; }

            /// <summary>
            /// Lower booking-date bound, kept as a string. The DataType attribute does not parse
            /// it, so text that is not a date is not rejected here.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [Swagger.SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Booking date from : yyyy-MM-dd for a date")]
            public string searchbookingdatefrom { get; set; }

            /// <summary>
            /// Upper booking-date bound, described as excluded. A from of day D and a to of day D+1
            /// therefore describe exactly day D.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [Swagger.SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Booking date to (excluded) : yyyy-MM-dd for a date")]
            public string searchbookingdateto { get; set; }

            /// <summary>
            /// Lower bound on the statement creation date, a string under the same non-checking
            /// DataType attribute.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [Swagger.SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Statement creation date from : yyyy-MM-dd for a date")]
            public string searchcreationdatefrom { get; set; }

            /// <summary>
            /// Exclusive upper bound on the creation date, paired with searchcreationdatefrom in
            /// the same way as the booking dates.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [Swagger.SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Statement creation date to (excluded) : yyyy-MM-dd for a date")]
            public string searchcreationdateto { get; set; }

            /// <summary>
            /// First amount operator; it accepts all five comparisons: =, &lt;, &lt;=, &gt; and
            /// &gt;=.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "=", "<", "<=", ">", ">=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [Swagger.SwaggerWcfProperty(Example = ">", Required = false, Description = "Amount 1 type")]
            public string searchamount1type { get; set; }

            /// <summary>
            /// The amount is kept as a string. DataType.Currency is metadata only, so this
            /// attribute does not tell a number from other text. The example shows that negative
            /// values are expected.
            /// </summary>
            [DataMember]
            [DataType(DataType.Currency)]
            [Swagger.SwaggerWcfProperty(Example = "-2000.32", Required = false, Description = "Amount 1")]
            public string searchamount1 { get; set; }

            /// <summary>
            /// The second operator takes only "&lt;" or "&lt;=", so it can only give an upper
            /// limit. With the examples "&gt;" -2000.32 and "&lt;=" 4000.54, the described interval
            /// is (-2000.32, 4000.54].
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "<", "<=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [Swagger.SwaggerWcfProperty(Example = "<=", Required = false, Description = "Amount 2 type")]
            public string searchamount2type { get; set; }

            /// <summary>
            /// Upper amount value as a string, with the same currency-only metadata as
            /// searchamount1.
            /// </summary>
            [DataMember]
            [DataType(DataType.Currency)]
            [Swagger.SwaggerWcfProperty(Example = "4000.54", Required = false, Description = "Amount 2")]
            public string searchamount2 { get; set; }

            /// <summary>
            /// Up to 35 characters; per its description, an exact or partial transaction code.
            /// </summary>
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "01", Required = false, Description = "Exact or partial Bank transaction code")]
            public string searchdescription { get; set; }

            /// <summary>
            /// Reference text, capped at 35 characters like the other search strings that follow.
            /// </summary>
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "XCW-723132Z", Required = false, Description = "Exact or partial Reference")]
            public string searchreference { get; set; }

            /// <summary>
            /// Check number kept as text, so leading zeros such as "0001" are preserved; cap of 35.
            /// </summary>
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "0001", Required = false, Description = "Exact or partial Check number")]
            public string searchchecknum { get; set; }

            /// <summary>
            /// Instruction id, exact or partial, at most 35 characters.
            /// </summary>
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "INSTRID", Required = false, Description = "Exact or partial Instruction Id")]
            public string searchinstrid { get; set; }

            /// <summary>
            /// End-to-end id, exact or partial, at most 35 characters.
            /// </summary>
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "ENDID", Required = false, Description = "Exact or partial EndToEnd Id")]
            public string searchendid { get; set; }

            /// <summary>
            /// Transaction id, exact or partial, at most 35 characters.
            /// </summary>
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "TRNID", Required = false, Description = "Exact or partial Transaction Id")]
            public string searchtrnid { get; set; }

            /// <summary>
            /// Batch reference, exact or partial, at most 35 characters.
            /// </summary>
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "REMREF", Required = false, Description = "Exact or partial Batch Reference")]
            public string searchpayinfoid { get; set; }

            /// <summary>
            /// Bank reference, exact or partial, at most 35 characters.
            /// </summary>
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "BKREF", Required = false, Description = "Exact or partial Bank Reference")]
            public string searchaccsrvref { get; set; }

            /// <summary>
            /// Mandate id, exact or partial, at most 35 characters.
            /// </summary>
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "MDTEID", Required = false, Description = "Exact or partial Mandate Id")]
            public string searchmdteid { get; set; }

            /// <summary>
            /// Debtor name, limited to 35 characters, so longer names can only be searched by part.
            /// </summary>
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "DEBNAME", Required = false, Description = "Exact or partial Debtor Name")]
            public string searchdebname { get; set; }

            /// <summary>
            /// Creditor name, with the same 35-character limit as searchdebname.
            /// </summary>
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "CREDNAME", Required = false, Description = "Exact or partial Creditor Name")]
            public string searchcredname { get; set; }

            /// <summary>
            /// Transaction amount lower operator; it allows all five comparisons, as
            /// searchamount1type does.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "=", "<", "<=", ">", ">=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [Swagger.SwaggerWcfProperty(Example = ">", Required = false, Description = "Transaction Amount 1 type")]
            public string searchtrnamount1type { get; set; }

            /// <summary>
            /// Transaction amount as a string; its format is not checked by the DataType attribute.
            /// </summary>
            [DataMember]
            [DataType(DataType.Currency)]
            [Swagger.SwaggerWcfProperty(Example = "2000.32", Required = false, Description = "Transaction Amount 1")]
            public string searchtrnamount1 { get; set; }

            /// <summary>
            /// Transaction amount upper operator, restricted to "&lt;" or "&lt;=".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "<", "<=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [Swagger.SwaggerWcfProperty(Example = "<", Required = false, Description = "Transaction Amount 2 type")]
            public string searchtrnamount2type { get; set; }

            /// <summary>
            /// Upper transaction amount value, as a string.
            /// </summary>
            [DataMember]
            [DataType(DataType.Currency)]
            [Swagger.SwaggerWcfProperty(Example = "4000.44", Required = false, Description = "Transaction Amount 2")]
            public string searchtrnamount2 { get; set; }

            /// <summary>
            /// Instructed amount operator pair, first half; all five comparisons are allowed.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "=", "<", "<=", ">", ">=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [Swagger.SwaggerWcfProperty(Example = ">", Required = false, Description = "Instructed Amount 1 type")]
            public string searchinstramount1type { get; set; }

            /// <summary>
            /// Instructed amount as a string, with currency metadata only.
            /// </summary>
            [DataMember]
            [DataType(DataType.Currency)]
            [Swagger.SwaggerWcfProperty(Example = "2000.32", Required = false, Description = "Instructed Amount 1")]
            public string searchinstramount1 { get; set; }

            /// <summary>
            /// Instructed amount upper operator, which takes only "&lt;" or "&lt;=".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "<", "<=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [Swagger.SwaggerWcfProperty(Example = "<", Required = false, Description = "Instructed Amount 2 type")]
            public string searchinstramount2type { get; set; }

            /// <summary>
            /// Upper instructed amount value, as a string.
            /// </summary>
            [DataMember]
            [DataType(DataType.Currency)]
            [Swagger.SwaggerWcfProperty(Example = "4000.44", Required = false, Description = "Instructed Amount 2")]
            public string searchinstramount2 { get; set; }

            /// <summary>
            /// Counter-value amount operator, first half; all five comparisons are allowed.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "=", "<", "<=", ">", ">=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [Swagger.SwaggerWcfProperty(Example = ">", Required = false, Description = "CounterValue Amount 1 type")]
            public string searchcontramount1type { get; set; }

            /// <summary>
            /// Counter-value amount as a string, not parsed by its attribute.
            /// </summary>
            [DataMember]
            [DataType(DataType.Currency)]
            [Swagger.SwaggerWcfProperty(Example = "2000.32", Required = false, Description = "CounterValue Amount 1")]
            public string searchcontramount1 { get; set; }

            /// <summary>
            /// Counter-value upper operator, which takes only "&lt;" or "&lt;=".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "<", "<=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [Swagger.SwaggerWcfProperty(Example = "<", Required = false, Description = "CounterValue Amount 2 type")]
            public string searchcontramount2type { get; set; }

            /// <summary>
            /// Upper counter-value amount, as a string.
            /// </summary>
            [DataMember]
            [DataType(DataType.Currency)]
            [Swagger.SwaggerWcfProperty(Example = "4000.44", Required = false, Description = "CounterValue Amount 2")]
            public string searchcontramount2 { get; set; }

            /// <summary>
            /// Currency of the transaction amount, at most 3 characters with no minimum.
            /// </summary>
            [DataMember]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "USD", Required = false, Description = "Transaction Amount Currency")]
            public string searchtrnamountcurr { get; set; }

            /// <summary>
            /// Currency of the instructed amount, with the same 3-character cap.
            /// </summary>
            [DataMember]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "USD", Required = false, Description = "Instructed Amount Currency")]
            public string searchinstramountcurr { get; set; }

            /// <summary>
            /// Currency of the counter-value amount, with the same 3-character cap.
            /// </summary>
            [DataMember]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "USD", Required = false, Description = "CounterValue Amount Currency")]
            public string searchcontramountcurr { get; set; }

            /// <summary>
            /// List of FilterCondition items. It carries no validation attribute, so neither its
            /// size nor its contents are limited on this member.
            /// </summary>
            [DataMember]
            public List<FilterCondition> value { get; set; }

        }

        //! Operations Transactions reply
        public class OperationTransactionsListRep
        {
            //! operation
            public Erreur error;

            //! list of transactions
            public List<DTSBANKSTATEMENT.OPESTMT.OperationTransaction> operationtransactionlist;

            //! total number of transactions
            public int totalRecords;

            //! origin list
            public List<string> originlist;

            //! entity list
            public List<string> entitylist;

            //! bank list
            public List<string> banklist;

            //! currency list
            public List<DORTAREN.SERVEROBRLib.Ccy> currencylist;

            //! transaction type list
            public string types;

            //! transaction return code list
            public string retcodes;
        }
        #endregion
        #region Operations Details
        //! Operations Details Filter is a filter where all attributes are optional.
        public partial class OperationDetailsListFilter
        {
            /// <summary>
            /// Required rejects null and, because AllowEmptyStrings is false by default, also
            /// rejects "". RegularExpression must match the whole value, so "1534" passes while
            /// "15a4" and a 17-digit string fail. The regular expression alone lets an empty string
            /// through.
            /// </summary>
            [DataMember]
            [Swagger.SwaggerWcfProperty(Example = "1534", Required = true, Description = "Statement Id")]
            [Required]
            [RegularExpression(@"\d{1,16}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string identry { get; set; }

            /// <summary>
            /// Exactly 12 characters when present, as in the transaction filter's type member.
            /// </summary>
            [DataMember]
            [StringLength(12, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.", MinimumLength = 12)]
            [Swagger.SwaggerWcfProperty(Example = "000500010000", Required = false, Description = "Type (in dts_cbidesc.json)")]
            public string type { get; set; }

            /// <summary>
            /// Transaction code, exact or partial, at most 35 characters.
            /// </summary>
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "01", Required = false, Description = "Exact or partial Bank transaction code")]
            public string searchdescription { get; set; }

            /// <summary>
            /// Reference, exact or partial, at most 35 characters.
            /// </summary>
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "XCW-723132Z", Required = false, Description = "Exact or partial Reference")]
            public string searchreference { get; set; }

            /// <summary>
            /// Check number as text, at most 35 characters.
            /// </summary>
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "0001", Required = false, Description = "Exact or partial Check number")]
            public string searchchecknum { get; set; }

            /// <summary>
            /// Instruction id, at most 35 characters.
            /// </summary>
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "INSTRID", Required = false, Description = "Exact or partial Instruction Id")]
            public string searchinstrid { get; set; }

            /// <summary>
            /// End-to-end id, at most 35 characters.
            /// </summary>
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "ENDID", Required = false, Description = "Exact or partial EndToEnd Id")]
            public string searchendid { get; set; }

            /// <summary>
            /// Transaction id, at most 35 characters.
            /// </summary>
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "TRNID", Required = false, Description = "Exact or partial Transaction Id")]
            public string searchtrnid { get; set; }

            /// <summary>
            /// Batch reference, at most 35 characters.
            /// </summary>
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "REMREF", Required = false, Description = "Exact or partial Batch Reference")]
            public string searchpayinfoid { get; set; }

            /// <summary>
            /// Bank reference, at most 35 characters.
            /// </summary>
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "BKREF", Required = false, Description = "Exact or partial Bank Reference")]
            public string searchaccsrvref { get; set; }

            /// <summary>
            /// Mandate id, at most 35 characters.
            /// </summary>
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "MDTEID", Required = false, Description = "Exact or partial Mandate Id")]
            public string searchmdteid { get; set; }

            /// <summary>
            /// Debtor name, at most 35 characters.
            /// </summary>
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "DEBNAME", Required = false, Description = "Exact or partial Debtor Name")]
            public string searchdebname { get; set; }

            /// <summary>
            /// Creditor name, at most 35 characters. This filter has no amount or date members,
            /// only identry, type and text searches.
            /// </summary>
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Swagger.SwaggerWcfProperty(Example = "CREDNAME", Required = false, Description = "Exact or partial Creditor Name")]
            public string searchcredname { get; set; }
        }

        #endregion
    }
}

/*
 * Defines the request and reply shapes for creating and updating a signatures dashboard board, as
 * types nested in the partial SIGN service class. The create request carries one string option per
 * dashboard element. Each option is either a "0"/"1" switch or a period keyword, and each has a
 * property initializer so a caller need only send the options it changes. The create reply pairs
 * the new board's id with an error object. The update request names an existing board by a numeric
 * id, holds widget settings in a separate object, and adds two alert day counts checked by range
 * attributes.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel.DataAnnotations;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Runtime.Serialization;
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;
using Sage.SCDTSCommonLib;
using CYVOVO;

namespace TorsaTo
{
    /// <summary>
    /// Dashboard and statistics of signatures management
    /// </summary>
    public partial class SIGN : ISIGN
    {
        // Parameters for board created
        public partial class SignBoardCreateReq
        {
            /// <summary>
            /// Every "0"/"1" switch in this class uses the same pattern: the attribute is given
            /// exactly the two strings "0" and "1", and the initializer supplies "0". Values such
            /// as "true", "yes" or "2" are outside the list. The ErrorMessage template has a {0}
            /// placeholder rather than a fixed member name.
            /// </summary>
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Is default board : 0 for FALSE (default), 1 for TRUE")]
            public string isdefault { get; set; } = "0";

            /// <summary>
            /// Starts the group of volume switches for files awaiting signature. This base count is
            /// followed by amount, alert and sign-type variants, and each is switched on
            /// independently.
            /// </summary>
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Show number of files to sign : 0 for FALSE (default), 1 for TRUE")]
            public string volnbsign { get; set; } = "0";

            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Show number of files to sign amount : 0 for FALSE (default), 1 for TRUE")]
            public string volnbsignamount { get; set; } = "0";

            /// <summary>
            /// Only the on/off choice for the signature alert lives here. Its day count,
            /// volnbsignalertdays, is not part of the create request and appears only on
            /// SignBoardUpdateReq.
            /// </summary>
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Show number of files to sign alert on execution date : 0 for FALSE (default), 1 for TRUE")]
            public string volnbsignalert { get; set; } = "0";

            /// <summary>
            /// Last of the four switches for files awaiting signature. The send group that follows
            /// repeats the same four variants, so a change to one group usually needs a matching
            /// change in the other.
            /// </summary>
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Show number of files to sign sign type : 0 for FALSE (default), 1 for TRUE")]
            public string volnbsigntype { get; set; } = "0";

            /// <summary>
            /// Mirrors the signature volume group for files awaiting sending, with the same four
            /// variants and the same "0" defaults.
            /// </summary>
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Show number of files to send : 0 for FALSE (default), 1 for TRUE")]
            public string volnbsend { get; set; } = "0";

            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Show number of files to send amount : 0 for FALSE (default), 1 for TRUE")]
            public string volnbsendamount { get; set; } = "0";

            /// <summary>
            /// On/off switch for the send alert. Like the signature alert, its day count
            /// (volnbsendalertdays) exists only on the update request.
            /// </summary>
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Show number of files to send alert on execution date : 0 for FALSE (default), 1 for TRUE")]
            public string volnbsendalert { get; set; } = "0";

            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Show number of files to send sign type : 0 for FALSE (default), 1 for TRUE")]
            public string volnbsendtype { get; set; } = "0";

            /// <summary>
            /// The two lock-count switches sit apart from the sign and send groups and have no
            /// amount, alert or type variants.
            /// </summary>
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Show number of locks for files to sign : 0 for FALSE (default), 1 for TRUE")]
            public string volnbsignlocked { get; set; } = "0";

            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Show number of locks for files to send : 0 for FALSE (default), 1 for TRUE")]
            public string volnbsendlocked { get; set; } = "0";

            /// <summary>
            /// Period for the event counters below. This is the widest of the period lists in this
            /// class, with nine keywords. Its default LAST7DAYS is used whenever the caller omits
            /// the value.
            /// </summary>
            [EnsureElementInList(new string[] { "TODAY", "LAST7DAYS", "LAST30DAYS", "LAST6MONTHS", "LAST12MONTHS", "THISWEEK", "THISMONTH", "THISSEMESTER", "THISYEAR" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "LAST7DAYS", Required = false, Description = "Events period : TODAY, LAST7DAYS (default), LAST30DAYS, LAST6MONTHS, LAST12MONTHS, THISWEEK, THISMONTH, THISSEMESTER, THISYEAR")]
            public string evtperiod { get; set; } = "LAST7DAYS";

            /// <summary>
            /// Rejected files have three switches: count, amount and reject type. The stopped,
            /// returned and archived events that follow have only count and amount.
            /// </summary>
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Show number of rejected files : 0 for FALSE (default), 1 for TRUE")]
            public string evtnbrejected { get; set; } = "0";

            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Show number of rejected files amount : 0 for FALSE (default), 1 for TRUE")]
            public string evtnbrejectedamount { get; set; } = "0";

            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Show number of rejected files reject type : 0 for FALSE (default), 1 for TRUE")]
            public string evtnbrejectedtype { get; set; } = "0";

            /// <summary>
            /// Stopped-file events have a count switch and an amount switch, but no type switch.
            /// </summary>
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Show number of stopped files : 0 for FALSE (default), 1 for TRUE")]
            public string evtnbstopped { get; set; } = "0";

            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Show number of stopped files amount : 0 for FALSE (default), 1 for TRUE")]
            public string evtnbstoppedamount { get; set; } = "0";

            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Show number of returned files : 0 for FALSE (default), 1 for TRUE")]
            public string evtnbreturned { get; set; } = "0";

            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Show number of returned files amount : 0 for FALSE (default), 1 for TRUE")]
            public string evtnbreturnedamount { get; set; } = "0";

            /// <summary>
            /// Archived-file events complete the event counters. All of them share the single
            /// evtperiod above rather than each having its own period.
            /// </summary>
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Show number of archived files : 0 for FALSE (default), 1 for TRUE")]
            public string evtnbarchived { get; set; } = "0";

            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Show number of archived files amount : 0 for FALSE (default), 1 for TRUE")]
            public string evtnbarchivedamount { get; set; } = "0";

            /// <summary>
            /// Starts the statistics section. Each monthly-evolution switch here is paired with its
            /// own period property, unlike the event counters, which share one period.
            /// </summary>
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Show monthly evolution of number of signed files by bank : 0 for FALSE (default), 1 for TRUE")]
            public string statevolnbfilesbank { get; set; } = "0";

            /// <summary>
            /// Evolution periods accept only four keywords and default to LAST12MONTHS. For
            /// example, "TODAY" or "LAST7DAYS" is valid for evtperiod but fails this list, because
            /// a monthly series needs several months.
            /// </summary>
            [EnsureElementInList(new string[] { "LAST6MONTHS", "LAST12MONTHS", "THISSEMESTER", "THISYEAR" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "LAST12MONTHS", Required = false, Description = "Period for evolution of number of signed files by bank: LAST6MONTHS, LAST12MONTHS (default), THISSEMESTER, THISYEAR")]
            public string statevolnbfilesbankperiod { get; set; } = "LAST12MONTHS";

            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Show monthly evolution of number of signed transactions by bank : 0 for FALSE (default), 1 for TRUE")]
            public string statevolnbtrnbank { get; set; } = "0";

            /// <summary>
            /// Same four-keyword list and LAST12MONTHS default as the other evolution periods. The
            /// lists are repeated literally on each property, so adding a keyword means editing
            /// every copy.
            /// </summary>
            [EnsureElementInList(new string[] { "LAST6MONTHS", "LAST12MONTHS", "THISSEMESTER", "THISYEAR" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "LAST12MONTHS", Required = false, Description = "Period for evolution of number of signed transactions by bank: LAST6MONTHS, LAST12MONTHS (default), THISSEMESTER, THISYEAR")]
            public string statevolnbtrnbankperiod { get; set; } = "LAST12MONTHS";

            /// <summary>
            /// This evolution switch covers files and transactions together, instead of being split
            /// by bank or currency.
            /// </summary>
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Show monthly evolution of number of signed files and transactions : 0 for FALSE (default), 1 for TRUE")]
            public string statevolnbfilestrn { get; set; } = "0";

            [EnsureElementInList(new string[] { "LAST6MONTHS", "LAST12MONTHS", "THISSEMESTER", "THISYEAR" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "LAST12MONTHS", Required = false, Description = "Period for evolution of number of signed files and transactions : LAST6MONTHS, LAST12MONTHS (default), THISSEMESTER, THISYEAR")]
            public string statevolnbfilestrnperiod { get; set; } = "LAST12MONTHS";

            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Show monthly evolution of number of signed transactions by currency: 0 for FALSE (default), 1 for TRUE")]
            public string statevolnbtrncurr { get; set; } = "0";

            /// <summary>
            /// Period for the currency evolution. It follows the same rule and default as the other
            /// three evolution periods.
            /// </summary>
            [EnsureElementInList(new string[] { "LAST6MONTHS", "LAST12MONTHS", "THISSEMESTER", "THISYEAR" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "LAST12MONTHS", Required = false, Description = "Period for evolution of number of signed transactions by currency : LAST6MONTHS, LAST12MONTHS (default), THISSEMESTER, THISYEAR")]
            public string statevolnbtrncurrperiod { get; set; } = "LAST12MONTHS";

            /// <summary>
            /// Repartition switches come with their own period lists, which differ from the
            /// evolution lists.
            /// </summary>
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Show repartition of files by bank: 0 for FALSE (default), 1 for TRUE")]
            public string staterepfilesbank { get; set; } = "0";

            /// <summary>
            /// Repartition periods allow LAST30DAYS, LAST12MONTHS, THISMONTH and THISYEAR, and
            /// default to LAST30DAYS. LAST6MONTHS and THISSEMESTER pass the evolution lists but
            /// fail here.
            /// </summary>
            [EnsureElementInList(new string[] { "LAST30DAYS", "LAST12MONTHS", "THISMONTH", "THISYEAR" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "LAST30DAYS", Required = false, Description = "Period for repartition of files by bank : LAST30DAYS (default), LAST12MONTHS, THISMONTH, THISYEAR")]
            public string staterepfilesbankperiod { get; set; } = "LAST30DAYS";

            /// <summary>
            /// Pairs with statereptrnbankperiod below, as staterepfilesbank pairs with
            /// staterepfilesbankperiod.
            /// </summary>
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Show repartition of files by bank: 0 for FALSE (default), 1 for TRUE")]
            public string statereptrnbank { get; set; } = "0";

            [EnsureElementInList(new string[] { "LAST30DAYS", "LAST12MONTHS", "THISMONTH", "THISYEAR" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "LAST30DAYS", Required = false, Description = "Period for repartition of transactions by bank : LAST30DAYS (default), LAST12MONTHS, THISMONTH, THISYEAR")]
            public string statereptrnbankperiod { get; set; } = "LAST30DAYS";

        } // SignBoardCreateReq

        /// <summary>
        /// Reply to a board creation. Unlike the request types, it uses public fields instead of
        /// properties and carries no validation attributes.
        /// </summary>
        public class SignBoardCreateRep
        {
            /// <summary>
            /// The new board's identifier, returned as a string. It matches the string id that
            /// SignBoardUpdateReq expects.
            /// </summary>
            public string id;
            /// <summary>
            /// Error details returned alongside id. Its shape comes from the Erreur type.
            /// </summary>
            public Erreur error;
        }

        // Update board request
        public partial class SignBoardUpdateReq
        {
            /// <summary>
            /// RegularExpressionAttribute accepts a value only when the whole string matches, so
            /// "1003" passes while "10a3" or a 17-digit value fails. That attribute treats null or
            /// empty as valid, so [Required] is what rejects a missing or empty id.
            /// </summary>
            [Required]
            [DataMember]
            [RegularExpression("[\\d]{1,16}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfPropertyAttribute(Example = "1003", Required = false, Description = "Dashbooard id")]
            public string id { get; set; }

            /// <summary>
            /// A public field with no validation attributes of its own. Any checking of the widget
            /// settings depends on the WidgetParams type.
            /// </summary>
            public WidgetParams widgetparams;

            /// <summary>
            /// An int with no initializer, so an omitted value is 0. That lies inside Range(0, 99)
            /// and passes, while -1 or 100 fails with the ErrorMessage template.
            /// </summary>
            [Range(0, 99, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Show number of files to sign alert on execution date nb of days : between 0 (default) and 99")]
            public int volnbsignalertdays { get; set; }

            /// <summary>
            /// Same 0 to 99 rule as volnbsignalertdays, applied to the send alert. An omitted value
            /// stays at 0 and passes the range check.
            /// </summary>
            [Range(0, 99, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Show number of files to send alert on execution date nb of days : between 0 (default) and 99")]
            public int volnbsendalertdays { get; set; }

        } // SignBoardUpdateReq

    } // Class
} // Namespace

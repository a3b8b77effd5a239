/*
 * Declares the request and reply types that the SIGN service exchanges for its signature dashboard
 * ("board") calls: updating board settings, deleting boards, saving a layout, reading volume
 * counters and graph series, listing sessions with their connections, and submitting a file to
 * send. Requests carry their rules as attributes: DataAnnotations checks (Required, StringLength,
 * Range, RegularExpression), list and pattern checks, and SwaggerWcf properties that publish
 * examples, defaults and descriptions for the API description. Each reply type pairs its payload,
 * if any, with an Erreur field, and five of the seven request types carry a WidgetParams field.
 * Flags, ids and counts travel as strings, so values such as "0", "1" or "1003" are checked as
 * text rather than as numbers or booleans.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.IO;
using DevTrends.WCFDataAnnotations;
using Sage.SCDTSCommonLib;
using Belmemex.client;
using System.Data.SqlClient;
using System.IO.Compression;
using Newtonsoft.Json;
using SwaggerWcf.Attributes;
using static TorsaTo.DTS;

namespace TorsaTo
{
    public partial class SIGN : ISIGN
    {

        public partial class SignBoardUpdateReq
        {
            /// <summary>
            /// Board settings sent on update. Each switch is a string whose list check is given
            /// only "0" and "1", so a JSON true or "yes" is not a valid value. A new instance
            /// starts every switch at "0" and every period at its documented default through the
            /// property initializers.
            /// </summary>
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Is default board : 0 for FALSE (default), 1 for TRUE")]
            public string isdefault { get; set; } = "0";

            /// <summary>
            /// The sign counters form a family: this base count, then amount, alert and type
            /// variants that the Swagger text describes for the same files to sign. Each variant
            /// has its own switch, so showing the amount does not depend on the base count being
            /// on.
            /// </summary>
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show number of files to sign : 0 for FALSE (default), 1 for TRUE")]
            public string volnbsign { get; set; } = "0";

            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show number of files to sign amount : 0 for FALSE (default), 1 for TRUE")]
            public string volnbsignamount { get; set; } = "0";

            /// <summary>
            /// This switch only turns the alert on or off. It carries no day window; StatVolume
            /// requests take that separately as nbdaysalertexecdate.
            /// </summary>
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show number of files to sign alert on execution date : 0 for FALSE (default), 1 for TRUE")]
            public string volnbsignalert { get; set; } = "0";

            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show number of files to sign sign type : 0 for FALSE (default), 1 for TRUE")]
            public string volnbsigntype { get; set; } = "0";

            /// <summary>
            /// The send family repeats the sign family above one for one: base count, amount, alert
            /// and type, each defaulting to "0".
            /// </summary>
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show number of files to send : 0 for FALSE (default), 1 for TRUE")]
            public string volnbsend { get; set; } = "0";

            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show number of files to send amount : 0 for FALSE (default), 1 for TRUE")]
            public string volnbsendamount { get; set; } = "0";

            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show number of files to send alert on execution date : 0 for FALSE (default), 1 for TRUE")]
            public string volnbsendalert { get; set; } = "0";

            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show number of files to send sign type : 0 for FALSE (default), 1 for TRUE")]
            public string volnbsendtype { get; set; } = "0";

            /// <summary>
            /// The locked counters for sign and send have a single switch each, with no amount,
            /// alert or type variants.
            /// </summary>
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show number of locks for files to sign : 0 for FALSE (default), 1 for TRUE")]
            public string volnbsignlocked { get; set; } = "0";

            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show number of locks for files to send : 0 for FALSE (default), 1 for TRUE")]
            public string volnbsendlocked { get; set; } = "0";

            /// <summary>
            /// Only period in this request that admits all nine values, including TODAY and the
            /// week range. By its description it applies to events, and the evt* switches that
            /// follow have no period of their own.
            /// </summary>
            [EnsureElementInList(new[] { "TODAY", "LAST7DAYS", "LAST30DAYS", "LAST6MONTHS", "LAST12MONTHS", "THISWEEK", "THISMONTH", "THISSEMESTER", "THISYEAR"}, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "LAST7DAYS", Required = false, Description = "Events period : TODAY, LAST7DAYS (default), LAST30DAYS, LAST6MONTHS, LAST12MONTHS, THISWEEK, THISMONTH, THISSEMESTER, THISYEAR")]
            public string evtperiod { get; set; } = "LAST7DAYS";

            /// <summary>
            /// Rejected files get amount and type variants. Stopped, returned and archived files
            /// below get only an amount variant.
            /// </summary>
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show number of rejected files : 0 for FALSE (default), 1 for TRUE")]
            public string evtnbrejected { get; set; } = "0";

            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show number of rejected files amount : 0 for FALSE (default), 1 for TRUE")]
            public string evtnbrejectedamount { get; set; } = "0";

            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show number of rejected files reject type : 0 for FALSE (default), 1 for TRUE")]
            public string evtnbrejectedtype { get; set; } = "0";

            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show number of stopped files : 0 for FALSE (default), 1 for TRUE")]
            public string evtnbstopped { get; set; } = "0";

            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show number of stopped files amount : 0 for FALSE (default), 1 for TRUE")]
            public string evtnbstoppedamount { get; set; } = "0";

            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show number of returned files : 0 for FALSE (default), 1 for TRUE")]
            public string evtnbreturned { get; set; } = "0";

            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show number of returned files amount : 0 for FALSE (default), 1 for TRUE")]
            public string evtnbreturnedamount { get; set; } = "0";

            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show number of archived files : 0 for FALSE (default), 1 for TRUE")]
            public string evtnbarchived { get; set; } = "0";

            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show number of archived files amount : 0 for FALSE (default), 1 for TRUE")]
            public string evtnbarchivedamount { get; set; } = "0";

            /// <summary>
            /// Each stat* switch is followed directly by its own period property. The monthly
            /// evolution periods admit only LAST6MONTHS, LAST12MONTHS, THISSEMESTER and THISYEAR,
            /// with LAST12MONTHS as the default.
            /// </summary>
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show monthly evolution of number of signed files by bank : 0 for FALSE (default), 1 for TRUE")]
            public string statevolnbfilesbank { get; set; } = "0";

            /// <summary>
            /// Narrower than evtperiod: "LAST7DAYS" or "TODAY" passes evtperiod but fails here.
            /// </summary>
            [EnsureElementInList(new[] { "LAST6MONTHS", "LAST12MONTHS", "THISSEMESTER", "THISYEAR" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "LAST12MONTHS", Required = false, Description = "Period for evolution of number of signed files by bank: LAST6MONTHS, LAST12MONTHS (default), THISSEMESTER, THISYEAR")]
            public string statevolnbfilesbankperiod { get; set; } = "LAST12MONTHS";

            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show monthly evolution of number of signed transactions by bank : 0 for FALSE (default), 1 for TRUE")]
            public string statevolnbtrnbank { get; set; } = "0";

            [EnsureElementInList(new[] { "LAST6MONTHS", "LAST12MONTHS", "THISSEMESTER", "THISYEAR" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "LAST12MONTHS", Required = false, Description = "Period for evolution of number of signed transactions by bank: LAST6MONTHS, LAST12MONTHS (default), THISSEMESTER, THISYEAR")]
            public string statevolnbtrnbankperiod { get; set; } = "LAST12MONTHS";

            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show monthly evolution of number of signed files and transactions : 0 for FALSE (default), 1 for TRUE")]
            public string statevolnbfilestrn { get; set; } = "0";

            [EnsureElementInList(new[] { "LAST6MONTHS", "LAST12MONTHS", "THISSEMESTER", "THISYEAR" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "LAST12MONTHS", Required = false, Description = "Period for evolution of number of signed files and transactions : LAST6MONTHS, LAST12MONTHS (default), THISSEMESTER, THISYEAR")]
            public string statevolnbfilestrnperiod { get; set; } = "LAST12MONTHS";

            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show monthly evolution of number of signed transactions by currency: 0 for FALSE (default), 1 for TRUE")]
            public string statevolnbtrncurr { get; set; } = "0";

            [EnsureElementInList(new[] { "LAST6MONTHS", "LAST12MONTHS", "THISSEMESTER", "THISYEAR" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "LAST12MONTHS", Required = false, Description = "Period for evolution of number of signed transactions by currency : LAST6MONTHS, LAST12MONTHS (default), THISSEMESTER, THISYEAR")]
            public string statevolnbtrncurrperiod { get; set; } = "LAST12MONTHS";

            /// <summary>
            /// The repartition periods use a different set: LAST30DAYS, LAST12MONTHS, THISMONTH and
            /// THISYEAR, defaulting to LAST30DAYS. For example, "LAST6MONTHS" is valid for
            /// statevolnbfilesbankperiod but fails here.
            /// </summary>
            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show repartition of files by bank: 0 for FALSE (default), 1 for TRUE")]
            public string staterepfilesbank { get; set; } = "0";

            [EnsureElementInList(new[] { "LAST30DAYS", "LAST12MONTHS", "THISMONTH", "THISYEAR" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "LAST30DAYS", Required = false, Description = "Period for repartition of transactions by bank : LAST30DAYS (default), LAST12MONTHS, THISMONTH, THISYEAR")]
            public string staterepfilesbankperiod { get; set; } = "LAST30DAYS";

            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show repartition of files by bank: 0 for FALSE (default), 1 for TRUE")]
            public string statereptrnbank { get; set; } = "0";

            [EnsureElementInList(new[] { "LAST30DAYS", "LAST12MONTHS", "THISMONTH", "THISYEAR" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "LAST30DAYS", Required = false, Description = "Period for repartition of transactions by bank : LAST30DAYS (default), LAST12MONTHS, THISMONTH, THISYEAR")]
            public string statereptrnbankperiod { get; set; } = "LAST30DAYS";
        }

        /// <summary>
        /// Reply to a board update; it returns only the error object, with no payload.
        /// </summary>
        public class SignBoardUpdateRep
        {
            public Erreur error;
        }

        public class SignBoardDeleteReq
        {
            /// <summary>
            /// Delete request: names the boards to remove by id and carries the same widget
            /// parameters as the other widget requests.
            /// </summary>
            public WidgetParams widgetparams;

            /// <summary>
            /// Required rejects a null array. The list attribute is given the same 1-16 digit
            /// pattern used for single ids, plus the number 1000, which its error message ties to a
            /// maximum number of items.
            /// </summary>
            [DataMember()]
            [Required()]
            [EnsureElementRegularExpression(@"[\d]{1,16}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\d]{1,16}", Example = new[] { "1", "2" }, Required = true, Description = "Dashboard id list")]
            public string[] idlist { get; set; }
        }

        public class SignBoardDeleteRep
        {
            public Erreur error;
        }

        /// <summary>
        /// Holds one string and four integers, each marked DataMember and Required. A layout
        /// request sends a list of these.
        /// </summary>
        public class SignBoardLayoutData
        {
            [DataMember()]
            [Required()]
            public string i;

            [DataMember()]
            [Required()]
            public int x;

            [DataMember()]
            [Required()]
            public int y;

            [DataMember()]
            [Required()]
            public int w;

            [DataMember()]
            [Required()]
            public int h;
        }

        public class SignBoardLayoutReq
        {
            /// <summary>
            /// RegularExpressionAttribute requires the whole value to match, so "1003" passes while
            /// "10a3" and a 17-digit string fail. A null or empty value skips the pattern check,
            /// and Required rejects it instead.
            /// </summary>
            [DataMember()]
            [Required()]
            [RegularExpression(@"[\d]{1,16}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "1003", Required = true, Description = "Dashbooard id")]
            public string id { get; set; }

            /// <summary>
            /// Required only checks for null here: a null list is rejected, but an empty list
            /// passes.
            /// </summary>
            [DataMember()]
            [Required()]
            public List<SignBoardLayoutData> layout;

            public WidgetParams widgetparams;
        }

        public class SignBoardLayoutRep
        {
            public Erreur error;
        }

        public class SignBoardStatVolumeReq
        {
            /// <summary>
            /// Required, and limited to the eight listed kinds. The initializer makes "SIGN" the
            /// value of a new instance.
            /// </summary>
            [DataMember()]
            [Required()]
            [EnsureElementInList(new[] { "SIGN", "SEND", "SIGNLOCKED", "SENDLOCKED", "REJECTED", "STOPPED", "RETURNED", "ARCHIVED" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "SIGN", Required = true, Description = "Type of volume : SIGN (default), SEND, SIGNLOCKED, SENDLOCKED, REJECTED, STOPPED, RETURNED, ARCHIVED")]
            public string type { get; set; } = "SIGN";

            /// <summary>
            /// Optional and without an initializer, unlike type, so a new instance leaves it null.
            /// </summary>
            [DataMember()]
            [EnsureElementInList(new[] { "SIGNINTERNAL", "SIGNREAL", "REJPARTIAL", "REJTOTAL" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "SIGNINT", Required = false, Description = "Specific : SIGNINTERNAL, SIGNREAL, REJPARTIAL or REJTOTAL")]
            public string spec { get; set; }

            [EnsureElementInList(new[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Show total amount and currency : 0 for FALSE (default), 1 for TRUE")]
            public string showamountcurr { get; set; } = "0";

            /// <summary>
            /// Range is inclusive at both ends: -1 and 100 pass, while -2 and 101 fail. The default
            /// -1 stands for NONE, per the description.
            /// </summary>
            [Range(-1, 100, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Number of days for execution date alert : from -1 (NONE - default) to 100")]
            public int nbdaysalertexecdate { get; set; } = -1;

            /// <summary>
            /// Accepts the same nine values as evtperiod in the update request and starts at
            /// LAST7DAYS.
            /// </summary>
            [DataMember()]
            [EnsureElementInList(new[] { "TODAY", "LAST7DAYS", "LAST30DAYS", "LAST6MONTHS", "LAST12MONTHS", "THISWEEK", "THISMONTH", "THISSEMESTER", "THISYEAR" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "LAST7DAYS", Required = true, Description = "period of graph : TODAY, LAST7DAYS (default), LAST30DAYS, LAST6MONTHS, LAST12MONTHS, THISWEEK, THISMONTH, THISSEMESTER, THISYEAR")]
            public string period { get; set; } = "LAST7DAYS";

            public WidgetParams widgetparams;
        }

        /// <summary>
        /// Keeps the total as text beside its currency code, so this type does no numeric parsing
        /// or rounding.
        /// </summary>
        public class AmountShort
        {
            public string total;
            public string currency;
        }

        /// <summary>
        /// Volume reply payload. The file count and alert count are strings, and amountlist is a
        /// single string rather than a collection.
        /// </summary>
        public class SignBoardStatVolumeData
        {
            public string nbfiles;
            public string nbalert;
            public string amountlist;
        }

        public class SignBoardStatVolumeRep
        {
            public SignBoardStatVolumeData data;
            public Erreur error;
        }

        public class SignBoardStatGraphReq
        {
            /// <summary>
            /// Both type and period are Required and have no initializer, so a graph request must
            /// state both explicitly.
            /// </summary>
            [DataMember()]
            [Required()]
            [EnsureElementInList(new[] { "VOLNBFILESBANK", "VOLNBTRNBANK", "VOLNBFILESTRN", "VOLNBTRNCURR", "REPFILESBANK", "REPTRNBANK" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "REPFILESBANK", Required = true, Description = "Type of graph : VOLNBFILESBANK, VOLNBTRNBANK, VOLNBFILESTRN, VOLNBTRNCURR, REPFILESBANK, REPTRNBANK")]
            public string type { get; set; }

            /// <summary>
            /// The six periods here are exactly the union of the evolution set {LAST6MONTHS,
            /// LAST12MONTHS, THISSEMESTER, THISYEAR} and the repartition set {LAST30DAYS,
            /// LAST12MONTHS, THISMONTH, THISYEAR} from the update request. Each attribute checks
            /// its own property alone, so REPFILESBANK with LAST6MONTHS passes here, although the
            /// update request's repartition period would reject LAST6MONTHS.
            /// </summary>
            [DataMember()]
            [Required()]
            [EnsureElementInList(new[] { "LAST30DAYS", "LAST6MONTHS", "LAST12MONTHS", "THISMONTH", "THISSEMESTER", "THISYEAR" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "LAST12MONTHS", Required = true, Description = "period of graph : LAST30DAYS, LAST6MONTHS, LAST12MONTHS, THISMONTH, THISSEMESTER, THISYEAR")]
            public string period { get; set; }

            public WidgetParams widgetparams;
        }

        /// <summary>
        /// One row of a graph series; the group label, creation date and count are all strings, and
        /// the reply holds a list of rows.
        /// </summary>
        public class SignBoardStatGraphData
        {
            public string group;
            public string datecrea;
            public string nb;
        }

        public class SignBoardStatGraphRep
        {
            public List<SignBoardStatGraphData> data;
            public Erreur error;
        }

        /// <summary>
        /// Five code strings identifying one connection. Session groups these under a session code,
        /// and the list reply returns the sessions.
        /// </summary>
        public class Connection
        {
            public string conncode;
            public string partnercode;
            public string protocolecode;
            public string servicecode;
            public string clientcode;
        }

        public class Session
        {
            public string sessioncode;
            public List<Connection> connections;
        }

        public class SignAddSesConnListRep
        {
            public Erreur error;
            public List<Session> sessions;
        }

        /// <summary>
        /// The only input is the widget parameters; there is no filter on sessions or connections.
        /// </summary>
        public class SignAddSesConnListReq
        {
            public WidgetParams widgetparams;
        }

        public class SignAddSendFileRep
        {
            /// <summary>
            /// Reply to a file submission: the error object plus a string id.
            /// </summary>
            public Erreur error;
            public string id { get; set; }

        }

        public partial class SignAddSendFileReq
        {
            /// <summary>
            /// StringLength(8) sets only a maximum, so "ABCDEFGHI" (9 characters) fails. Required
            /// rejects null and also the empty string, because empty strings are not allowed by
            /// default.
            /// </summary>
            [DataMember()]
            [Required()]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Session Code.")]
            public string sessioncode { get; set; }

            /// <summary>
            /// Follows the same rules as sessioncode: required, with at most 8 characters.
            /// </summary>
            [DataMember()]
            [Required()]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SCT", Required = true, Description = "Connection Code.")]
            public string connectioncode { get; set; }

            /// <summary>
            /// Required, with at most 255 characters.
            /// </summary>
            [DataMember()]
            [Required()]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "my reference", Required = true, Description = "Reference.")]
            public string reference { get; set; }

            /// <summary>
            /// Only the length is checked. A null value passes StringLength, so leaving this field
            /// out is accepted.
            /// </summary>
            [DataMember()]
            [StringLength(250, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SAP", Required = false, Description = "Application.")]
            public string application { get; set; } // optional

            /// <summary>
            /// A plain bool that is false on a new instance, so duplicates are not authorised
            /// unless the caller sets it to true.
            /// </summary>
            [DataMember()]
            [SwaggerWcfProperty(Example = "true", Required = false, Description = "Authorise duplicate file.")]
            public bool authdupfile { get; set; } // optional

            /// <summary>
            /// Required, with at most 255 characters; only the length is checked, not the
            /// characters of the name.
            /// </summary>
            [DataMember()]
            [Required()]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "sct.xml", Required = true, Description = "File name to add.")]
            public string filename { get; set; }

            /// <summary>
            /// Exactly one of None, Deflate or Gzip, spelled as listed. By its description, it
            /// names the compression applied to filedata before base64 encoding.
            /// </summary>
            [DataMember()]
            [Required(), EnsureElementInList(new[] { "None", "Deflate", "Gzip" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "Gzip", Required = true, Description = "file data compression mode : None, Deflate or Gzip")]
            public string filedatacompression { get; set; }

            /// <summary>
            /// The pattern must cover the whole value, so only base64 letters, digits, '+', '/' and
            /// '=' are allowed: a value containing a space or a line break fails. The pattern does
            /// not check padding or that the length is a multiple of four, and Required rejects an
            /// empty value.
            /// </summary>
            [DataMember()]
            [Required()]
            [RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "H4sIAAAAAAAA/+1a3XKiShC+36egvE+YAUW0CFsImLilaAGe2spdFvCnSjALk7832vMc58VOD4gOoBsrGjfZMlaU6enu6enp/j6wVL4+hwvuMYiT+TK6quFLVOOCyFv682h6VXsgkwu59lX9ohhL7yEMIsKBepTATBy158mynRA//RQQEoQ2CbxZ+znx2/d38+gSIRn+waVQy8xgan5VmxFy3+b5p6enyyfxchlPeTDG/PdB3/FmQQiWCbmLvKCmfuE4RU9IGBuxR4wfpBfNSUSlIL+O72/8OBvAcJBMe77qaNemozmiICNwqfCZNNfR48AgbqgKCAsXGF8IoovkNkJtJCt8PpkrWz+GE/c5URsKn1+u/ZB44TyEKpZbYLca5JM0xumIvOQC6irMAwNfITMBti/DiR0katdOPa1GuS++6Ezh2U0roxASMlkrZ0PYrogg5vWImR4QXzWMdI5elneKd++0gaobBS/uPRMAiJxHr/+42AioBzgUc6SBuc8o8mVNpe8tenDucVi21oe2Wbbeoqw4wU/3XrX1MWQyu15nsRypYgc/fX25WJDIIJtqgCIoTKyT4JN462ly//1LX+yh0kg32qmp5nmEMe/5hR32OpoFp9+URKjYOsKiSC/oX0PAMqpDDVANZvOsA0X3XlSTbpleFGJgl83imLJhdOcRTWFUCqfT09WONdK69mik8HTErFy1WS218ayMFyQkOzNWTFVFV9Fn8bQTq07f/AdcZ4N8boUB7nOx5mihl1JKSwNkA80yNLdhm13aSJmM1TMj313CG4ixDC3DjJlNl/yn3n0tJBxk/KoGua+l3ZGLGc11wIVVB5FP7AXxC7tYz2zCBvDKxkUlgwwnzjSCnGV1iy5wU+E30qK2FvphBEDgq5O7RRIo/EbAxsTvCCqtGwDlMKjEURbQk4gfK/GmE0Myi6vizEnXxsLt7S0WxHpDKhY3o5jGYIXb5tKFATlXMJNdb/PB73Si8NsipL6qGyqHmHVAJUdwJNXTV2BcbMOdjbhqRe271tnSitubMV21vEK6ZsGSduPI1HsD0+J0zb0x7Z5lckVmoklNyELzywVFOWpNVsWAKgZZNOXtF9BwSyFtEBELjbqMhFZLXiEibsAdhVRGxAom8tV1MljaLxUljuYrpszZrvslJ9xXqVk6NjVj8ZNQc9d23JNR87twMpakltBoNs+cfCAnY3E0HNvOmO7nVWaWD2Bm2hzHZmbqcy9qhrrFn5uam2dq/vPUfGbm0zBz803MLP6GmQXpk1DziZ+af9HXmaE/NENL+z02tw4hZ+kdyFnan5yFMzn/reSs650RbUbjm3VkftYcZ6jDG2fqN5oF7clZQ4sbaLZe/iowS/EH4GoJNSk2tloNhFtNUZZEQUTH5erdWXkTZx+AW8g29T1wSzoEt97h6z7qc0/cQq0zbv2tuHWyh4ryHViW1w8AVh/zwYLe/RYeHLIVAGR8leI+54xtrj+0rseAEByuIx1un0zbtHST6/euLZMTfqOSaYivO6kXVCDONAAm8GKQR4ZWwcV7IGvzIGR9D2gVzreEjOIZWs/QekJord4Vv+F7G0hQ9VcgYLT6TYr6P4qK/Z/FIgAA", Required = true, Description = "File data b64 encoded.")]
            public string filedata { get; set; }

        }

    }
}

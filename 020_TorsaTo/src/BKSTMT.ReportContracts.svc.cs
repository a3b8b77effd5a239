/*
 * Defines the wire contracts for scheduling bank-statement reports, nested inside the BKSTMT
 * service class. They cover creating and updating a schedule, deleting, activating or deactivating
 * reports by id, and listing generated reports. Requests hold almost every option as a string code
 * and rely on DataAnnotations and the Ensure* attributes for per-field checks, while
 * SwaggerWcfProperty describes each field for the API docs. Each attribute checks one field on its
 * own, so pairs such as periodday and perioddaynb, or allaccounts and accounts, are not checked
 * against each other by these attributes. Responses pair an Erreur with either per-report results
 * or generated-report rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;
using static TorsaTo.DTS;
using SwaggerWcf.Attributes;
using DTSBANKSTATEMENT;
using DevTrends.WCFDataAnnotations;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using Sage.SCDTSCommonLib;
using static DTSBANKSTATEMENT.REPORTSTMT;

namespace TorsaTo
{
    #region Interface BKSTMT
    public partial class BKSTMT : IBKSTMT
    {
        #region DataContract

        #region Reporting - CreateReport
        public partial class ReportingReportCreateReq
        {
            /// <summary>
            /// Daily period type : 0 in every x day(s), 1 in every day
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Daily period flag : 0 for every x day(s), 1 for every day")]
            [EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string periodday { get; set; }

            /// <summary>
            /// Daily period details : x in every x day(s)
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Daily period : x in every x day(s)")]
            [Range(1, 366, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public string perioddaynb { get; set; }

            /// <summary>
            /// Weekly period details : x in every x week(s)
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Weekly period : x in every x week(s)")]
            [Range(1, 52, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public string periodweeknb { get; set; }

            /// <summary>
            /// Weekly period details : 0: no, 1: yes (for each day option)
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "On monday for weekly period : 1 true, 0 false")]
            [EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string periodweekmonday { get; set; }
            /// <summary>
            /// Same 0/1 coding as periodweekmonday, and each weekday is its own flag. A
            /// Monday-and-Thursday schedule sends "1" on those two flags and "0" on the rest.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "On tuesday for weekly period : 1 true, 0 false")]
            [EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string periodweektuesday { get; set; }
            /// <summary>
            /// This is an independent flag: setting it does not clear any other weekday. These
            /// attributes do not check the weekday flags against periodweeknb or periodtype.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "On wednesday for weekly period : 1 true, 0 false")]
            [EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string periodweekwednesday { get; set; }
            /// <summary>
            /// Only the exact strings "0" and "1" are in the list given to
            /// EnsureElementInListAttribute, so a value such as "true" or "2" is outside it.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "On thursday for weekly period : 1 true, 0 false")]
            [EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string periodweekthursday { get; set; }
            /// <summary>
            /// Coded like the other weekday flags. A caller wanting every working day sends "1"
            /// here and on Monday through Thursday.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "On friday for weekly period : 1 true, 0 false")]
            [EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string periodweekfriday { get; set; }
            /// <summary>
            /// With periodweeknb "2" and only this flag set to "1", the schedule reads as every
            /// second week on Saturday.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "On saturday for weekly period : 1 true, 0 false")]
            [EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string periodweeksaturday { get; set; }
            /// <summary>
            /// Last of the seven weekday flags. In the monthly rank form Sunday is not a flag of
            /// its own but the code "7" in periodmonthrankday.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "On sunday for weekly period : 1 true, 0 false")]
            [EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string periodweeksunday { get; set; }

            /// <summary>
            /// Monthly period type : 0 in every x month(s) the 2nd (number day of month), 1 in every x month(s) the last monday (rank based)
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Monthly period flag : 0 for a day number (on the 2nd), 1 for a specific day (ex. : last friday)")]
            [EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string periodmonth { get; set; }

            /// <summary>
            /// Monthly period details for day number : x in every x month(s) the 2nd (day number)
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Day number for monthly period")]
            [Range(1, 31, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public string periodmonthnumday { get; set; }
            /// <summary>
            /// Month interval for the day-number form. RangeAttribute converts the string to an
            /// integer before comparing, so "12" passes and "0" or "13" fails, while a null or
            /// empty string is accepted. Together with periodmonthnumday, "3" here and "15" there
            /// read as the 15th every 3 months.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Monthly period : x in every x month(s) with a day number")]
            [Range(1, 12, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public string periodmonthnumnb { get; set; }

            /// <summary>
            /// Monthly period details for specific day : x in every x month(s) the ... (rank e.g. last) the ... (day e.g. friday)
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Specific day position for monthly period : 1 for first, 2 for second, 3 for third, 4 for fourth, 5 for last")]
            [EnsureElementInListAttribute(new string[] { "1", "2", "3", "4", "5" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string periodmonthrankpos { get; set; }
            /// <summary>
            /// Weekday for the rank form, from "1" for Monday to "7" for Sunday. With
            /// periodmonthrankpos "5", periodmonthranknb "1" and this set to "7", the schedule
            /// reads as the last Sunday of every month.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Specific day for monthly period : 1 for monday, 2 for tuesday, ..., 7 for sunday")]
            [EnsureElementInListAttribute(new string[] { "1", "2", "3", "4", "5", "6", "7" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string periodmonthrankday { get; set; }
            /// <summary>
            /// Month interval for the rank form. It is kept apart from periodmonthnumnb so each
            /// monthly form has its own interval, and the same 1 to 12 bounds apply.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Monthly period : x in every x month(s) with a specific day")]
            [Range(1, 12, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public string periodmonthranknb { get; set; }

            /// <summary>
            /// The property initializer sets this to "1", so an instance built through its
            /// constructor targets all accounts unless the caller sends "0".
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "All the existing accounts : 0 for no, 1 for yes (default)")]
            [EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string allaccounts { get; set; } = "1";

            /// <summary>
            /// Same default as allaccounts, so banks are not narrowed unless "0" is sent. The
            /// update request declares the same flag with no default value.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "All the existing banks : 0 for no, 1 for yes (default)")]
            [EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string allbanks { get; set; } = "1";
        }
        #endregion
        #region Reporting - UpdateReport
        /// <summary>
        /// Response for an update. It carries only the error holder, so the caller learns the
        /// outcome from error rather than from any returned report data.
        /// </summary>
        public class ReportingReportUpdateRep
        {
            /// <summary>
            /// Outcome of the update. Erreur is the error type used by every response class in this
            /// file.
            /// </summary>
            public Erreur error;
        }

        /// <summary>
        /// Full set of report settings sent to change the report identified by elmntid. Only
        /// elmntid carries [Required], so any other member left absent arrives as null. Range,
        /// StringLength and RegularExpression let null through, so such a member is not rejected by
        /// them.
        /// </summary>
        public class ReportingReportUpdateReq
        {
            /// <summary>
            /// [Required] rejects null, empty and whitespace-only strings, and RegularExpression
            /// must match the whole value. So "42" passes, while "4a2" or a 17-digit id fails. The
            /// id stays a string, so it is not parsed to a number here.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Pattern = "[\\d]{1,16}", Example = "1", Required = true, Description = "Element id, automatically generated")]
            [RegularExpression("[\\d]{1,16}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [Required]
            public string elmntid { get; set; }

            /// <summary>
            /// StringLength(50) only caps the length and lets null pass, so validation here does
            /// not demand a value even though the Swagger metadata marks it as required.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "XRT", Required = true, Description = "For the user")]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string foruser { get; set; }

            /// <summary>
            /// Language is given as LCID codes in strings. Only "1033", "1034" and "1036" are in
            /// the allowed list, so another LCID such as "2057" is rejected.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1036", Required = true, Description = "Language (LCID) : 1033 for English, 1034 for Spanish, 1036 for French")]
            [EnsureElementInListAttribute(new string[] { "1033", "1034", "1036" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string language { get; set; }

            /// <summary>
            /// A title of up to 80 characters. An 81-character title fails StringLength, and a null
            /// title passes.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "NEW_TITLE", Required = false, Description = "Report title")]
            [StringLength(80, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string title { get; set; }

            /// <summary>
            /// Output format code. The allowed list stops at "3", so a value such as "4" or "PDF"
            /// fails the list check.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Format : 1 for PDF, 2 for XLS, 3 for HTML")]
            [EnsureElementInListAttribute(new string[] { "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string format { get; set; }

            /// <summary>
            ///  Import period type : 0 current, 1 fixed
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Import period type : 0 for current, 1 for fixed")]
            [EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string imppertyp { get; set; }

            /// <summary>
            /// Import period value for current import period type
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Value of the current import period : 1 for today, 2 for the last 7 days, 3 for the last 30 days, 4 for the 12 last months, 5 for this week, 6 for this month, 7 for this year ")]
            [EnsureElementInListAttribute(new string[] { "1", "2", "3", "4", "5", "6", "7" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string curimpperval { get; set; }

            /// <summary>
            /// Date from for fixed import period type (if imppertyp = 1)
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Date from for fixed import period : yyyy-MM-dd for a date")]
            [DataType(DataType.DateTime)]
            public string fiximpdatefrom { get; set; }

            /// <summary>
            /// Date to for fixed import period type (if imppertyp = 1)
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Date to for fixed import period (excluded) : yyyy-MM-dd for a date")]
            [DataType(DataType.DateTime)]
            public string fiximpdateto { get; set; }

            /// <summary>
            /// All the existing accounts : 0 for no, 1 for yes
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "All the existing accounts : 0 for no, 1 for yes")]
            [EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string allaccounts { get; set; }

            /// <summary>
            /// Local account numbers to control/receive (if allaccounts is 0)
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Pattern = "[A-Z0-9]{0,50}", Example = new string[] { "111112222200000000001", "111112222200000000002" }, Required = true, Description = "Local account numbers to control/receive (if allaccounts is 0)")]
            [EnsureElementRegularExpression("[A-Z0-9]{0,50}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            public string[] accounts { get; set; }

            /// <summary>
            /// All the existing banks : 0 for no, 1 for yes
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "All the existing banks : 0 for no, 1 for yes")]
            [EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string allbanks { get; set; }

            /// <summary>
            /// BIC Bank (if allbanks is 0)
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Pattern = "[A-Z0-9]{8}", Example = new string[] { "BARCGB22", "BNPAFRPP" }, Required = true, Description = "BIC Bank (if allbanks is 0)")]
            [EnsureElementRegularExpression("[A-Z0-9]{8}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            public string[] banks { get; set; }

            /// <summary>
            /// Group by : 0 for none, 1 for origin, 2 for entity, 3 for bic bank
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Group by : 0 for none, 1 for origin, 2 for entity, 3 for BIC bank")]
            [EnsureElementInListAttribute(new string[] { "0", "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string group { get; set; }

            /// <summary>
            /// Sub group by : 0 for none, 1 for origin, 2 for entity, 3 for bic bank
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Sub group by : 0 for none, 1 for origin, 2 for entity, 3 for BIC bank")]
            [EnsureElementInListAttribute(new string[] { "0", "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string subgroup { get; set; }

            /// <summary>
            /// 1st sort on : 0 for none, 1 for receipt date, 2 for success count, 3 for failed count, 4 for received count, 5 for not received count
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Sort 1 : 0 for none, 1 for receipt date, 2 for success, 3 for failed, 4 for received, 5 for not received")]
            [EnsureElementInListAttribute(new string[] { "0", "1", "2", "3", "4", "5" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string sort1 { get; set; }

            /// <summary>
            /// 2nd sort on : 0 for none, 1 for receipt date, 2 for success count, 3 for failed count, 4 for received count, 5 for not received count
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Sort 1 : 0 for none, 1 for receipt date, 2 for success, 3 for failed, 4 for received, 5 for not received")]
            [EnsureElementInListAttribute(new string[] { "0", "1", "2", "3", "4", "5" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string sort2 { get; set; }

            /// <summary>
            /// 3rd sort on : 0 for none, 1 for receipt date, 2 for success count, 3 for failed count, 4 for received count, 5 for not received count
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Sort 1 : 0 for none, 1 for receipt date, 2 for success, 3 for failed, 4 for received, 5 for not received")]
            [EnsureElementInListAttribute(new string[] { "0", "1", "2", "3", "4", "5" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string sort3 { get; set; }

            /// <summary>
            /// Date from for the generation start
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Date from for generation : yyyy-MM-dd for a date")]
            [DataType(DataType.DateTime)]
            public string execdatefrom { get; set; }

            /// <summary>
            /// Ending date running option for the generation ending : 0 no ending date, 1 fixed date, 2 number of occurences
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Ending date for generation : 0 for none, 1 for fixed date, 2 for a number of occurrences")]
            [EnsureElementInListAttribute(new string[] { "0", "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string execdateto { get; set; }

            /// <summary>
            /// Fixed date to for the generation ending (if execdateto = 1)
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Date to for generation : yyyy-MM-dd for a date")]
            [DataType(DataType.DateTime)]
            public string execdatetodate { get; set; }

            /// <summary>
            /// Number of occurences to for the generation ending (if execdateto = 2)
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Number of occurrences for generation")]
            [Range(1, 10000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public string execdatetonb { get; set; }

            /// <summary>
            /// Execution time : 13:10:24 for example
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "13:10:24", Required = false, Description = "Execution time (13:10:24 for example)")]
            [DataType(DataType.Time)]
            public string exectime { get; set; }

            /// <summary>
            /// Period type : 1 for daily, 2 for weekly, 3 for monthly
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Period type : 1 for daily, 2 for weekly, 3 for monthly")]
            [EnsureElementInListAttribute(new string[] { "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string periodtype { get; set; }

            /// <summary>
            /// Daily period flag : 0 in every x day(s), 1 in every day
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Daily period flag : 0 for every x day(s), 1 for every day")]
            [EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string periodday { get; set; }

            /// <summary>
            /// Daily period details : x in every x day(s) (if periodday = 0)
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Daily period : x in every x day(s)")]
            [Range(1, 366, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public string perioddaynb { get; set; }

            /// <summary>
            /// Weekly period details : x in every x week(s)
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Weekly period : x in every x week(s)")]
            [Range(1, 52, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public string periodweeknb { get; set; }

            /// <summary>
            /// Weekly period details : 0: no, 1: yes (for each day option)
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "On monday for weekly period : 1 true, 0 false")]
            [EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string periodweekmonday { get; set; }
            /// <summary>
            /// Same independent 0/1 weekday flags as in the create request. Each day is checked
            /// alone, so all seven may be "0" without raising an error from these attributes.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "On tuesday for weekly period : 1 true, 0 false")]
            [EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string periodweektuesday { get; set; }
            /// <summary>
            /// With periodweeknb "1" and both this flag and periodweekfriday at "1", the schedule
            /// reads as every week on Wednesday and Friday.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "On wednesday for weekly period : 1 true, 0 false")]
            [EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string periodweekwednesday { get; set; }
            /// <summary>
            /// Only the listed strings "0" and "1" are allowed, so a boolean-style "true" falls
            /// outside the list.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "On thursday for weekly period : 1 true, 0 false")]
            [EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string periodweekthursday { get; set; }
            /// <summary>
            /// Coded like the other weekday flags and read alongside periodtype "2", which marks a
            /// weekly schedule.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "On friday for weekly period : 1 true, 0 false")]
            [EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string periodweekfriday { get; set; }
            /// <summary>
            /// No attribute ties this flag to periodtype, so it can be sent even when periodtype is
            /// "1" or "3".
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "On saturday for weekly period : 1 true, 0 false")]
            [EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string periodweeksaturday { get; set; }
            /// <summary>
            /// Sunday flag, the last of seven. The monthly rank form instead codes Sunday as
            /// periodmonthrankday "7".
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "On sunday for weekly period : 1 true, 0 false")]
            [EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string periodweeksunday { get; set; }

            /// <summary>
            /// Monthly period type : 0 in every x month(s) the 2nd (number day of month), 1 in every x month(s) the last monday (rank based)
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Monthly period flag : 0 for a day number (on the 2nd), 1 for a specific day (ex. : last friday)")]
            [EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string periodmonth { get; set; }

            /// <summary>
            /// Monthly period details for day number : x in every x month(s) the 2nd (day number)
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Day number for monthly period")]
            [Range(1, 31, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public string periodmonthnumday { get; set; }
            /// <summary>
            /// Interval for the day-number monthly form. The string is converted to an integer
            /// before comparing, so "6" passes, "0" and "13" fail, and null or empty passes. With
            /// periodmonthnumday "31", validation still accepts every interval, because Range
            /// checks only the 1 to 31 bounds and not the length of any month.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Monthly period : x in every x month(s) with a day number")]
            [Range(1, 12, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public string periodmonthnumnb { get; set; }

            /// <summary>
            /// Monthly period details for specific day : x in every x month(s) the ... (rank e.g. last) the ... (day e.g. friday)
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Specific day position for monthly period : 1 for first, 2 for second, 3 for third, 4 for fourth, 5 for last")]
            [EnsureElementInListAttribute(new string[] { "1", "2", "3", "4", "5" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string periodmonthrankpos { get; set; }
            /// <summary>
            /// Weekday for the rank form, from "1" for Monday to "7" for Sunday. With
            /// periodmonthrankpos "1" and this set to "1", the schedule reads as the first Monday
            /// of the month.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Specific day for monthly period : 1 for monday, 2 for tuesday, ..., 7 for sunday")]
            [EnsureElementInListAttribute(new string[] { "1", "2", "3", "4", "5", "6", "7" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string periodmonthrankday { get; set; }
            /// <summary>
            /// Interval for the rank form, with the same 1 to 12 bounds as periodmonthnumnb. A
            /// value of "2", with periodmonthrankpos "5" and periodmonthrankday "5", reads as the
            /// last Friday every two months.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Monthly period : x in every x month(s) with a specific day")]
            [Range(1, 12, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public string periodmonthranknb { get; set; }
        }
        #endregion
        #region Reporting - DeleteReport
        /// <summary>
        /// Result of a batch delete. The processed report ids are gathered in successlist, and
        /// itemerror holds the report in error, if any.
        /// </summary>
        public class ReportingReportDeleteRep
        {
            /// <summary>
            /// Has no initializer, so it stays null until assigned rather than starting as an empty
            /// list.
            /// </summary>
            public List<string> successlist; // List of processed report
            /// <summary>
            /// A single string, so a response names at most one report in error, next to the ids
            /// already in successlist.
            /// </summary>
            public string itemerror;        // Element in error (contained the report id)
            /// <summary>
            /// Read together with itemerror to tell which report the error concerns.
            /// </summary>
            public Erreur error;
        }
        /// <summary>
        /// Carries the ids of the reports to delete. The activate and deactivate requests have the
        /// same shape.
        /// </summary>
        public class ReportingReportDeleteReq
        {
            /// <summary>
            /// [Required] rejects a null array, but an empty array is not null and passes it.
            /// EnsureElementRegularExpression is given the pattern of one to sixteen digits and
            /// 1000, which its error message ties to the largest allowed number of items.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Pattern = "[\\d]{1,16}", Example = new string[] { "1", "2" }, Required = true, Description = "Element id list")]
            [EnsureElementRegularExpression("[\\d]{1,16}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            [Required]
            public string[] reportslist { get; set; }
        }
        #endregion
        #region Reporting - ActivateReport
        /// <summary>
        /// Same fields as the delete response, used when reports are activated.
        /// </summary>
        public class ReportingReportActivateRep
        {
            /// <summary>
            /// Ids of the activated reports. It has no initializer, so it stays null until
            /// assigned.
            /// </summary>
            public List<string> successlist; // List of processed report
            /// <summary>
            /// Report in error, if any. As a single string, it names at most one report per
            /// response.
            /// </summary>
            public string itemerror;        // Element in error (contained the report id)
            /// <summary>
            /// Error holder of the shared Erreur type, read alongside itemerror.
            /// </summary>
            public Erreur error;
        }
        /// <summary>
        /// Ids of the reports to activate, validated with the same attributes as the delete
        /// request.
        /// </summary>
        public class ReportingReportActivateReq
        {
            /// <summary>
            /// Each id must fit one to sixteen digits, and the list is bounded by the 1000 given to
            /// the attribute. [Required] rejects null but not an empty array.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Pattern = "[\\d]{1,16}", Example = new string[] { "1", "2" }, Required = true, Description = "Element id list")]
            [EnsureElementRegularExpression("[\\d]{1,16}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            [Required]
            public string[] reportslist { get; set; }
        }
        #endregion
        #region Reporting - DeactivateReport
        /// <summary>
        /// Same fields as the delete and activate responses, used when reports are deactivated.
        /// </summary>
        public class ReportingReportDeactivateRep
        {
            /// <summary>
            /// Ids of the deactivated reports. It stays null until assigned, since it has no
            /// initializer.
            /// </summary>
            public List<string> successlist; // List of processed report
            /// <summary>
            /// Single report in error, if any, next to the ids that succeeded.
            /// </summary>
            public string itemerror;        // Element in error (contained the report id)
            /// <summary>
            /// Error holder of the same Erreur type as the other responses.
            /// </summary>
            public Erreur error;
        }
        /// <summary>
        /// Ids of the reports to deactivate. Apart from its class name, it matches the delete and
        /// activate requests field for field.
        /// </summary>
        public class ReportingReportDeactivateReq
        {
            /// <summary>
            /// The digit pattern and the 1000-item bound match the other id lists. An array such as
            /// {"1", "2"} fits both.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Pattern = "[\\d]{1,16}", Example = new string[] { "1", "2" }, Required = true, Description = "Element id list")]
            [EnsureElementRegularExpression("[\\d]{1,16}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            [Required]
            public string[] reportslist { get; set; }
        }
        #endregion
        #region ReportGenerated - ListOfReportGenerated
        /// <summary>
        /// Response for the generated-report list. It holds the rows, a total count and a list of
        /// origins, plus the shared error holder.
        /// </summary>
        public class RptGenListRep
        {
            /// <summary>
            /// Error holder of the same Erreur type as the other responses.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Rows typed from DTSBANKSTATEMENT.REPORTSTMT.RptGenList. It stays null until filled,
            /// since it has no initializer.
            /// </summary>
            public List<DTSBANKSTATEMENT.REPORTSTMT.RptGenList> rptgenlist;
            /// <summary>
            /// Starts at 0, so a response that never sets it reports zero records rather than
            /// leaving the field unset.
            /// </summary>
            public Int32 totalRecords = 0;
            /// <summary>
            /// Origin values as plain strings. It has no initializer, so it stays null unless set.
            /// </summary>
            public List<string> originlist;
        }

        public partial class RptGenListReq
        {
            /// <summary>
            /// Optional filter of type RptGenListFilter. No validation attribute is applied to it,
            /// so a null filter is accepted.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public RptGenListFilter filter { get; set; }

            /// <summary>
            /// A real bool rather than a "0"/"1" string like the other flags in this file. The
            /// initializer makes it false when the object is built through its constructor.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "false", Description = "Get number of statements : true or false (default)")]
            public bool bGetCount { get; set; } = false;

            /// <summary>
            /// Same false default. It is kept separate from bGetCount so either extra can be
            /// requested on its own.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "false", Description = "Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; } = false;
        }
        #endregion
        #endregion

    }
    #endregion
}

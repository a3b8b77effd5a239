/*
 * Declares the request, response and filter contracts for the BKSTMT service operations: the
 * Delete group (create, update, list, data, delete, activate, deactivate), PDF publishing, audit
 * options and job and bank monitoring. Request members are all strings or string arrays, even
 * numbers, flags and dates, so each constraint lives in a validation attribute rather than in the
 * type. Each member pairs DataAnnotations or custom Ensure* attributes, which give the allowed
 * values, with a SwaggerWcfProperty that describes the same field in the API docs. Response
 * classes hold public fields: an Erreur for the outcome, next to the result lists or values of
 * their operation.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using SwaggerWcf.Attributes;
using System.Runtime.Serialization;
using DevTrends.WCFDataAnnotations;
using System.ComponentModel.DataAnnotations;
using Sage.SCDTSCommonLib;

namespace TorsaTo
{
    public partial class BKSTMT : IBKSTMT
    {
        /// <summary>
        /// Request object for DeleteCreate operation
        /// </summary>
        public partial class DeleteCreateReq
        {
            /// <summary>
            /// The Range attribute's int bounds are applied to text, so the string is converted to
            /// a number before comparing. "366" passes, while "0" or "367" fails with "Value for
            /// perioddaynb must be between 1 and 366." A null or empty value is treated as valid by
            /// Range, so the field can be left out.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Daily period : x in every x day(s)")]
            [Range(1, 366, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public string perioddaynb { get; set; }

            /// <summary>
            /// Same string-to-number Range check with a 1 to 52 span, so "52" passes and "53"
            /// fails.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Weekly period : x in every x week(s)")]
            [Range(1, 52, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public string periodweeknb { get; set; }

            /// <summary>
            /// Weekday flags are the strings "0" and "1", not booleans, so "true" or "false" are
            /// outside the given list. Each of the seven day flags carries its own copy of the
            /// list, so a weekly schedule can mark any mix of days.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "On monday for weekly period : 1 true, 0 false")]
            public string periodweekmonday { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "On tuesday for weekly period : 1 true, 0 false")]
            public string periodweektuesday { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "On wednesday for weekly period : 1 true, 0 false")]
            public string periodweekwednesday { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "On thursday for weekly period : 1 true, 0 false")]
            public string periodweekthursday { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "On friday for weekly period : 1 true, 0 false")]
            public string periodweekfriday { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "On saturday for weekly period : 1 true, 0 false")]
            public string periodweeksaturday { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "On sunday for weekly period : 1 true, 0 false")]
            public string periodweeksunday { get; set; }

            /// <summary>
            /// According to the descriptions, "0" pairs with periodmonthnumday and
            /// periodmonthnumnb, and "1" pairs with periodmonthrankpos, periodmonthrankday and
            /// periodmonthranknb. Each attribute checks only its own member, so nothing here
            /// requires the fields of the unused group to be empty.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Monthly period flag : 0 for a day number (on the 2nd), 1 for a specific day (ex. : last friday)")]
            public string periodmonth { get; set; }

            /// <summary>
            /// Range allows "31" for every month. The attribute cannot tell which month the
            /// schedule falls in, so it accepts a day that a short month lacks.
            /// </summary>
            [DataMember]
            [Range(1, 31, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Day number for monthly period")]
            public string periodmonthnumday { get; set; }

            [DataMember]
            [Range(1, 12, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Monthly period : x in every x month(s) with a day number")]
            public string periodmonthnumnb { get; set; }

            /// <summary>
            /// "5" means the last such weekday in the month, not the fifth one. For example,
            /// rankpos "5" with rankday "5" reads as the last Friday.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "1", "2", "3", "4", "5" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Specific day position for monthly period : 1 for first, 2 for second, 3 for third, 4 for fourth, 5 for last")]
            public string periodmonthrankpos { get; set; }

            /// <summary>
            /// Days are numbered 1 for Monday through 7 for Sunday. This differs from .NET
            /// DayOfWeek, where Sunday is 0, so converting between the two needs a mapping.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "1", "2", "3", "4", "5", "6", "7" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Specific day for monthly period : 1 for monday, 2 for tuesday, ..., 7 for sunday")]
            public string periodmonthrankday { get; set; }

            [DataMember]
            [Range(1, 12, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Monthly period : x in every x month(s) with a specific day")]
            public string periodmonthranknb { get; set; }

            /// <summary>
            /// The "1" initializer runs whenever the object is created with new, so in that case
            /// all accounts are the default. The same field in DeleteUpdateReq has no initializer
            /// and starts as null.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "All the existing accounts : 0 for no, 1 for yes (default)")]
            public string allaccounts { get; set; } = "1";
        }
        /// <summary>
        /// Request object for DeleteUpdate operation
        /// </summary>
        public class DeleteUpdateReq
        {
            /// <summary>
            /// RegularExpressionAttribute only passes when the whole value matches. "123" passes,
            /// while "12a" and a 17-digit string fail. Required rejects both null and an empty
            /// string, so an id must be present.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[\d]{1,16}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = "[\\d]{1,16}", Example = "1", Required = true, Description = "Element id, automatically generated")]
            public string elmntid { get; set; }

            /// <summary>
            /// StringLength lets null through and only checks the length. A 51-character value
            /// fails with "The attribute 'foruser' must be at max 50 characters long."
            /// </summary>
            [DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "XRT", Required = true, Description = "For the user")]
            public string foruser { get; set; }

            [DataMember]
            [StringLength(80, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "NEW_TITLE", Required = false, Description = "Report title")]
            public string title { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Import period type : 0 for current, 1 for fixed")]
            public string imppertyp { get; set; }

            /// <summary>
            /// Codes 1 to 7 name a rolling or calendar window, for example "3" for the last 30
            /// days. According to the descriptions this is the current-period choice, and the two
            /// fixed dates below describe the other choice.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "1", "2", "3", "4", "5", "6", "7" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Value of the current import period : 1 for today, 2 for the last 7 days, 3 for the last 30 days, 4 for the 12 last months, 5 for this week, 6 for this month, 7 for this year ")]
            public string curimpperval { get; set; }

            /// <summary>
            /// DataType only labels the kind of value; it does not check the text. The yyyy-MM-dd
            /// format shown in the example is therefore not enforced by this attribute.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Date from for fixed import period : yyyy-MM-dd for a date")]
            public string fiximpdatefrom { get; set; }

            /// <summary>
            /// The end date is excluded, so from 2020-11-19 to 2020-11-20 covers exactly one day,
            /// 2020-11-19.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Date to for fixed import period (excluded) : yyyy-MM-dd for a date")]
            public string fiximpdateto { get; set; }

            /// <summary>
            /// The three "ope" members repeat the import period settings for the operation period,
            /// with the same 1 to 7 codes and the same exclusive end date.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "1", "2", "3", "4", "5", "6", "7" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Value of the current operation period : 1 for today, 2 for the last 7 days, 3 for the last 30 days, 4 for the 12 last months, 5 for this week, 6 for this month, 7 for this year ")]
            public string curimppervalope { get; set; }

            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Date from for fixed operation period : yyyy-MM-dd for a date")]
            public string fiximpdatefromope { get; set; }

            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Date to for fixed operation period (excluded) : yyyy-MM-dd for a date")]
            public string fiximpdatetoope { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "All the existing accounts : 0 for no, 1 for yes")]
            public string allaccounts { get; set; }

            /// <summary>
            /// The custom attribute receives the per-item pattern and the number 1000. Its error
            /// message covers both a bad item and too many items. The character class allows only
            /// uppercase letters and digits, so lowercase account numbers fall outside it.
            /// </summary>
            [DataMember]
            [EnsureElementRegularExpression(@"[A-Z0-9]{0,50}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = "[A-Z0-9]{0,50}", Example = new string[] { "111112222200000000001", "111112222200000000002" }, Required = true, Description = "Local account numbers to control/receive (if allaccounts is 0)")]
            public string[] accounts { get; set; }

            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Date from for execution : yyyy-MM-dd for a date")]
            public string execdatefrom { get; set; }

            /// <summary>
            /// Selects how execution ends: "0" has no end, "1" uses execdatetodate, and "2" uses
            /// execdatetonb as a count of runs.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Ending date for execution : 0 for none, 1 for fixed date, 2 for a number of occurrences")]
            public string execdateto { get; set; }

            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Date to for execution : yyyy-MM-dd for a date")]
            public string execdatetodate { get; set; }

            /// <summary>
            /// Occurrence count checked as a number between 1 and 10000, so "10000" passes and
            /// "10001" fails.
            /// </summary>
            [DataMember]
            [Range(1, 10000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Number of occurrences for execution")]
            public string execdatetonb { get; set; }

            /// <summary>
            /// DataType.Time is a label only, like the date fields. A value such as 13:10:24 is not
            /// format-checked by this attribute.
            /// </summary>
            [DataMember]
            [DataType(DataType.Time)]
            [SwaggerWcfProperty(Example = "13:10:24", Required = false, Description = "Execution time (13:10:24 for example)")]
            public string exectime { get; set; }

            /// <summary>
            /// Picks the schedule group that applies. "1" uses periodday and perioddaynb, "2" uses
            /// periodweeknb and the weekday flags, and "3" uses periodmonth and its two monthly
            /// groups.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Period type : 1 for daily, 2 for weekly, 3 for monthly")]
            public string periodtype { get; set; }

            /// <summary>
            /// "1" runs every day and "0" uses perioddaynb. For example, periodday "0" with
            /// perioddaynb "3" means every third day.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Daily period flag : 0 for every x day(s), 1 for every day")]
            public string periodday { get; set; }

            /// <summary>
            /// From here down, the schedule fields repeat DeleteCreateReq with identical
            /// attributes. A change to one class's limits has to be made in the other to keep
            /// create and update accepting the same schedules.
            /// </summary>
            [DataMember]
            [Range(1, 366, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Daily period : x in every x day(s)")]
            public string perioddaynb { get; set; }

            [DataMember]
            [Range(1, 52, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Weekly period : x in every x week(s)")]
            public string periodweeknb { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "On monday for weekly period : 1 true, 0 false")]
            public string periodweekmonday { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "On tuesday for weekly period : 1 true, 0 false")]
            public string periodweektuesday { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "On wednesday for weekly period : 1 true, 0 false")]
            public string periodweekwednesday { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "On thursday for weekly period : 1 true, 0 false")]
            public string periodweekthursday { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "On friday for weekly period : 1 true, 0 false")]
            public string periodweekfriday { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "On saturday for weekly period : 1 true, 0 false")]
            public string periodweeksaturday { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "On sunday for weekly period : 1 true, 0 false")]
            public string periodweeksunday { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Monthly period flag : 0 for a day number (on the 2nd), 1 for a specific day (ex. : last friday)")]
            public string periodmonth { get; set; }

            [DataMember]
            [Range(1, 31, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Day number for monthly period")]
            public string periodmonthnumday { get; set; }

            [DataMember]
            [Range(1, 12, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Monthly period : x in every x month(s) with a day number")]
            public string periodmonthnumnb { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "1", "2", "3", "4", "5" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Specific day position for monthly period : 1 for first, 2 for second, 3 for third, 4 for fourth, 5 for last")]
            public string periodmonthrankpos { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "1", "2", "3", "4", "5", "6", "7" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Specific day for monthly period : 1 for monday, 2 for tuesday, ..., 7 for sunday")]
            public string periodmonthrankday { get; set; }

            [DataMember]
            [Range(1, 12, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Monthly period : x in every x month(s) with a specific day")]
            public string periodmonthranknb { get; set; }
        }
        /// <summary>
        /// Response object for DeleteUpdate operation
        /// </summary>
        public class DeleteUpdateRep
        {
            /// <summary>
            /// The update returns no data, only the Erreur that reports how the operation ended.
            /// </summary>
            public Erreur error;
        }
        /// <summary>
        /// Request object for DeleteForUserList operation
        /// </summary>
        public class DeleteForUserListReq
        {
            /// <summary>
            /// Unlike foruser in DeleteUpdateReq, this one carries Required, so null or empty fails
            /// before the 50-character length check matters.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "XRT", Required = true, Description = "For the user")]
            public string foruser { get; set; }
        }
        /// <summary>
        /// Response object for DeleteForUserList operation
        /// </summary>
        public class DeleteForUserListRep
        {
            /// <summary>
            /// Public fields without initializers, so accountlist and originlist stay null until
            /// the operation fills them.
            /// </summary>
            public Erreur error;
            public List<string> accountlist;
            public List<string> originlist;
        }
        /// <summary>
        /// Response object for DeleteData operation
        /// </summary>
        public class DeleteDataRep
        {
            /// <summary>
            /// Returns the element's data as a DTSBANKSTATEMENT.DELETESTMT.DeleteData, with the
            /// same two list names as DeleteForUserListRep.
            /// </summary>
            public Erreur error;
            public DTSBANKSTATEMENT.DELETESTMT.DeleteData data;
            public List<string> originlist;
            public List<string> accountlist;
        }
        /// <summary>
        /// Request object for DeleteData operation
        /// </summary>
        public class DeleteDataReq
        {
            /// <summary>
            /// Same id rule as DeleteUpdateReq.elmntid: required, and 1 to 16 digits for the whole
            /// value.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[\d]{1,16}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = "[\\d]{1,16}", Example = "1", Required = true, Description = "Element id, automatically generated")]
            public string elmntid { get; set; }
        }
        /// <summary>
        /// Request object for DeleteDel operation
        /// </summary>
        public class DeleteDelReq
        {
            /// <summary>
            /// Required on an array only rejects null, so an empty array gets past Required. The
            /// custom attribute receives the 1 to 16 digit pattern and the limit 1000 for the ids.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementRegularExpression(@"[\d]{1,16}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = "[\\d]{1,16}", Example = new string[] { "1", "2" }, Required = true, Description = "Element id list")]
            public string[] deleteslist { get; set; }
        }
        /// <summary>
        /// Response object for DeleteDel operation
        /// </summary>
        public class DeleteDelRep
        {
            /// <summary>
            /// The same successlist, itemerror and error fields appear in DeleteDelRep,
            /// DeleteActivateRep and DeleteDeactivateRep. Code that reads one of these batch
            /// results can read the others the same way.
            /// </summary>
            public List<string> successlist;
            public string itemerror;
            public Erreur error;
        }
        /// <summary>
        /// Request object for DeleteActivate operation
        /// </summary>
        public class DeleteActivateReq
        {
            /// <summary>
            /// Same id list rules as DeleteDelReq: non-null, with each id matched against the digit
            /// pattern and a limit of 1000.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementRegularExpression(@"[\d]{1,16}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = "[\\d]{1,16}", Example = new string[] { "1", "2" }, Required = true, Description = "Element id list")]
            public string[] deleteslist { get; set; }
        }
        /// <summary>
        /// Response object for DeleteActivate operation
        /// </summary>
        public class DeleteActivateRep
        {
            /// <summary>
            /// Same result shape as DeleteDelRep.
            /// </summary>
            public List<string> successlist;
            public string itemerror;
            public Erreur error;
        }
        /// <summary>
        /// Request object for DeleteDeactivate operation
        /// </summary>
        public class DeleteDeactivateReq
        {
            /// <summary>
            /// Same id list rules as DeleteDelReq and DeleteActivateReq.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementRegularExpression(@"[\d]{1,16}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = "[\\d]{1,16}", Example = new string[] { "1", "2" }, Required = true, Description = "Element id list")]
            public string[] deleteslist { get; set; }
        }
        /// <summary>
        /// Response object for DeleteDeactivate operation
        /// </summary>
        public class DeleteDeactivateRep
        {
            /// <summary>
            /// Same result shape as DeleteDelRep and DeleteActivateRep.
            /// </summary>
            public List<string> successlist;
            public string itemerror;
            public Erreur error;
        }
        /// <summary>
        /// Request object for PublishingPdf operation
        /// </summary>
        public class PublishingPdfReq
        {
            /// <summary>
            /// Ids of the elements to publish. The custom attribute receives a digit pattern of up
            /// to 16 characters and a limit of 1000 items.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementRegularExpression(@"[0-9]{1,16}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = "[\\d]{1,16}", Example = new string[] { "101","250" }, Required = true, Description = "Element Id List")]
            public string[] listelement { get; set; }

            /// <summary>
            /// Required, and limited to the five listed codes, which according to the description
            /// name the kind of data the listed ids refer to.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new string[] { "TRNACCOUNT", "STMTACCOUNT", "TRNINTRADAY", "TRNOPE", "STMTOPE" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "TRNACCOUNT", Required = true, Description = "type of data : TRNACCOUNT, STMTACCOUNT, TRNINTRADAY, TRNOPE, STMTOPE")]
            public string type { get; set; }
        }
        /// <summary>
        /// Response object for PublishingPdf operation
        /// </summary>
        public class PublishingPdfRep
        {
            /// <summary>
            /// The publish result comes back as two strings, pdffile and pdfref, next to the
            /// Erreur.
            /// </summary>
            public Erreur error;
            public string pdffile;
            public string pdfref;
        }
        /// <summary>
        /// Response object for AuditOptionsGet operation
        /// </summary>
        public class AuditOptionsGetRep
        {
            public Erreur error;
            /// <summary>
            /// Initialized to true, so a response built with new reports true unless the operation
            /// sets it to false.
            /// </summary>
            public bool copyrights = true;
        }
        /// <summary>
        /// Response object for MonitorBankList operation
        /// </summary>
        public class MonitorBankListRep
        {
            public Erreur error;
            /// <summary>
            /// Public field with no initializer, null until the operation fills it.
            /// </summary>
            public List<string> list;
        }
        /// <summary>
        /// Filter for fields search
        /// </summary>
        public partial class MonitorJobListFilter
        {
            /// <summary>
            /// The whole value must match 0 to 50 letters, digits or hyphens. The 36-character
            /// example with hyphens passes, while braces or spaces fail. An empty value is also
            /// accepted by RegularExpressionAttribute.
            /// </summary>
            [DataMember]
            [RegularExpression(@"[A-Za-z0-9\-]{0,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC", Required = true, Description = "Id job")]
            public string searchidjob { get; set; }

            /// <summary>
            /// Creation date bounds are plain text. DataType labels them but does not check the
            /// yyyy-MM-dd format.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Creation date from : yyyy-MM-dd for a date")]
            public string searchcreatedatefrom { get; set; }

            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Creation date to : yyyy-MM-dd for a date")]
            public string searchcreatedateto { get; set; }

            /// <summary>
            /// Length-only check up to 20 characters. The 11-character example fits, and null
            /// passes.
            /// </summary>
            [DataMember]
            [StringLength(20, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "BARCFRPPXXX", Required = false, Description = "Bank BIC")]
            public string searchbank { get; set; }

            /// <summary>
            /// Statement type filter, limited to the codes "1" through "5" with the meanings listed
            /// in the description.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "1", "2", "3", "4", "5" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Statement type : 1 for ACCOUNT, 2 for INTRADAY, 3 for OPERATION, 4 for FEE, 5 for STATUS")]
            public string searchtype { get; set; }
        }
    }
}

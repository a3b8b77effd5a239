/*
 * Defines the request and reply shapes for creating and updating a scheduled bank-statement export
 * in the BKSTMT service. Each request property is a string or string array marked for
 * data-contract serialization. Validation attributes on it reject out-of-range codes, bad lengths
 * or bad patterns, and Swagger metadata documents examples. Numeric choices travel as text codes,
 * and a few selector fields decide which others matter: periodtype picks the daily, weekly or
 * monthly group, execdateto picks between an end date and an occurrence count, and
 * allaccounts/allbanks decide whether the account and bank lists apply.
 */
namespace TorsaTo
{
    using static TorsaTo.DTS;
    using System;
    using System.Data.SqlClient;
    using System.Web;
    using System.ServiceModel.Web;
    using System.ServiceModel;
    using System.ServiceModel.Activation;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Json;
    using System.Security.Cryptography;
    using System.Web.Script.Serialization;
    using System.Net.Mail;
    using DevTrends.WCFDataAnnotations;
    using System.ComponentModel.DataAnnotations;
    using Sage.SCDTSCommonLib;
    using System.Security.Principal;
    using SwaggerWcf.Attributes;

    public partial class BKSTMT : IBKSTMT
    {       
        public partial class ExportingExportCreateReq
        {
            /// <summary>
            /// The end of this window is exclusive, so a period running to 2020-11-20 stops before
            /// that day begins and its last day is 2020-11-19. DataType only labels the value as a
            /// date; it does not parse the text, so the yyyy-MM-dd shape is not checked by this
            /// attribute.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(
            Example = "2020-11-20",
            Required = false,
            Description = "Date to for fixed operation date period (excluded) : yyyy-MM-dd for a date"
            )]
            public string fixopedatedateto { get; set; }

            /// <summary>
            /// The list check admits only the exact strings "0" and "1"; values such as "yes",
            /// "true" or " 1" fail.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "Only not exported items : 0 for no, 1 for yes"
            )]
            public string onlynotexported { get; set; }

            /// <summary>
            /// Two-value flag compared as text: "0" marks the export private and "1" public.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "0 for private, 1 for public"
            )]
            public string exppubpriv { get; set; }

            /// <summary>
            /// Each array element is matched against a pattern of up to 50 uppercase letters or
            /// digits. The attribute's message covers both a value that fails the pattern and an
            /// array with too many items, with 1000 as the bound given to it. Per its description
            /// the list is read only when allaccounts is "0", which it is not by default.
            /// </summary>
            [DataMember]
            [EnsureElementRegularExpression("[A-Z0-9]{0,50}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            [SwaggerWcfProperty(
            Pattern = "[A-Z0-9]{0,50}",
            Example = new string[] { "111112222200000000001", "111112222200000000002" },
            Required = true,
            Description = "Local account numbers (if allaccounts is 0)"
            )]
            public string[] accounts { get; set; }


            /// <summary>
            /// Bank codes follow the same per-element check, here eight uppercase letters or
            /// digits, matching the eight-character examples such as BARCGB22.
            /// </summary>
            [DataMember]
            [EnsureElementRegularExpression("[A-Z0-9]{8}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            [SwaggerWcfProperty(
            Pattern = "[A-Z0-9]{8}",
            Example = new string[] { "BARCGB22", "BNPAFRPP" },
            Required = false,
            Description = "BIC Bank (if allbanks is 0)"
            )]
            public string[] banks { get; set; }

            /// <summary>
            /// No validation attribute is set here, so any field names pass; the examples join a
            /// prefix and a column with a dot, like STMT.LOCALACCOUNTID. Swagger's Required flag
            /// only shapes the published description and does not by itself reject a missing array.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(
            Example = new string[] { "STMT.LOCALACCOUNTID", "NTRY.IDENTRY" },
            Required = true,
            Description = "Fields to export"
            )]
            public string[] fields { get; set; }


            /// <summary>
            /// Required makes the standard validator reject null and, since empty strings are not
            /// allowed by default, also "" or whitespace; the date text itself is not parsed here.
            /// </summary>
            [Required]
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(
            Example = "2020-11-19",
            Required = true,
            Description = "Date from for generation : yyyy-MM-dd for a date"
            )]
            public string execdatefrom { get; set; }

            /// <summary>
            /// Selects how generation ends: "0" leaves it open, "1" points to execdatetodate and
            /// "2" to execdatetonb. Because it is required, a new schedule must always state one of
            /// the three.
            /// </summary>
            [Required]
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = true,
            Description = "Ending date for generation : 0 for none, 1 for fixed date, 2 for a number of occurrences"
            )]
            public string execdateto { get; set; }

            /// <summary>
            /// Read when execdateto is "1"; it is optional on its own, and no attribute here ties
            /// it to that selector.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(
            Example = "2020-11-19",
            Required = false,
            Description = "Date to for generation : yyyy-MM-dd for a date"
            )]
            public string execdatetodate { get; set; }

            /// <summary>
            /// Range compares the string as an integer, so "0" or "10001" fails while "1" and
            /// "10000" pass. The standard Range attribute treats null and an empty string as valid,
            /// so leaving the count out is accepted. Used when execdateto is "2".
            /// </summary>
            [DataMember]            
            [Range(1, 10000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(
            Example = "100",
            Required = false,
            Description = "Number of occurrences for generation"
            )]
            public string execdatetonb { get; set; }
            
            /// <summary>
            /// Required, with DataType.Time only as a label: "13:10:24" shows the
            /// hours:minutes:seconds shape, but the text is not checked against it here.
            /// </summary>
            [Required]
            [DataMember]
            [DataType(DataType.Time)]
            [SwaggerWcfProperty(
            Example = "13:10:24",
            Required = true,
            Description = "Execution time (13:10:24 for example)"
            )]
            public string exectime { get; set; }
            
            /// <summary>
            /// Chooses the schedule group. "1" uses periodday and perioddaynb. "2" uses
            /// periodweeknb and the seven weekday flags. "3" uses periodmonth with its day-number
            /// or ranked-day fields. Only these three strings pass the list check.
            /// </summary>
            [Required]
            [DataMember]
            [EnsureElementInList(new string[] { "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = true,
            Description = "Period type : 1 for daily, 2 for weekly, 3 for monthly"
            )]
            public string periodtype { get; set; }

            /// <summary>
            /// Within a daily schedule, "1" means every day and "0" means every perioddaynb days;
            /// for example "0" with perioddaynb "3" runs on every third day.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "Daily period flag : 0 for every x day(s), 1 for every day"
            )]
            public string periodday { get; set; }

            /// <summary>
            /// Range 1 to 366 allows a gap up to a leap year's length in days; as with the other
            /// Range checks, an empty value passes.
            /// </summary>
            [DataMember]
            [Range(1, 366, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(
            Example = "100",
            Required = false,
            Description = "Daily period : x in every x day(s)"
            )]
            public string perioddaynb { get; set; }

            /// <summary>
            /// Weekly gap in weeks, 1 to 52, checked as an integer; "2" with periodweekmonday "1"
            /// describes every other week on Monday.
            /// </summary>
            [DataMember]
            [Range(1, 52, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(
            Example = "100",
            Required = false,
            Description = "Weekly period : x in every x week(s)"
            )]
            public string periodweeknb { get; set; }

            /// <summary>
            /// The seven weekday flags are independent "0"/"1" strings, so several days can be set
            /// together, for example Monday and Thursday both "1" in the same weekly cycle.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "On monday for weekly period : 1 true, 0 false"
            )]
            public string periodweekmonday { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "On tuesday for weekly period : 1 true, 0 false"
            )]
            public string periodweektuesday { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "On wednesday for weekly period : 1 true, 0 false"
            )]
            public string periodweekwednesday { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "On thursday for weekly period : 1 true, 0 false"
            )]
            public string periodweekthursday { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "On friday for weekly period : 1 true, 0 false"
            )]
            public string periodweekfriday { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "On saturday for weekly period : 1 true, 0 false"
            )]
            public string periodweeksaturday { get; set; }

            /// <summary>
            /// Last of the seven flags. Unlike periodmonthrankday, which numbers days 1 to 7 in one
            /// field, the weekly choice is carried by separate properties.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "On sunday for weekly period : 1 true, 0 false"
            )]
            public string periodweeksunday { get; set; }


            /// <summary>
            /// Monthly selector: "0" uses periodmonthnumday with periodmonthnumnb, and "1" uses
            /// periodmonthrankpos, periodmonthrankday and periodmonthranknb. For instance, "1" with
            /// rankpos "5" and rankday "5" names the last Friday.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "Monthly period flag : 0 for a day number (on the 2nd), 1 for a specific day (ex. : last friday)"
            )]
            public string periodmonth { get; set; }

            /// <summary>
            /// Range 1 to 31 accepts any calendar day number, including 29 to 31, which not every
            /// month has; these attributes do not decide how such months are handled.
            /// </summary>
            [DataMember]
            [Range(1, 31, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "Day number for monthly period"
            )]
            public string periodmonthnumday { get; set; }

            /// <summary>
            /// Month gap 1 to 12 for the day-number form; "2" with periodmonthnumday "15" reads as
            /// the 15th of every second month.
            /// </summary>
            [DataMember]
            [Range(1, 12, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "Monthly period : x in every x month(s) with a day number"
            )]
            public string periodmonthnumnb { get; set; }

            /// <summary>
            /// Position "5" stands for the last occurrence rather than a fifth one, so it exists in
            /// every month, whereas "4" is the fourth.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "1", "2", "3", "4", "5" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "Specific day position for monthly period : 1 for first, 2 for second, 3 for third, 4 for fourth, 5 for last"
            )]
            public string periodmonthrankpos { get; set; }

            /// <summary>
            /// Day codes start with Monday as "1" and end with Sunday as "7"; any other string
            /// fails the list check.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "1", "2", "3", "4", "5", "6", "7" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "Specific day for monthly period : 1 for monday, 2 for tuesday, ..., 7 for sunday"
            )]
            public string periodmonthrankday { get; set; }

            /// <summary>
            /// Month gap for the ranked-day form, kept separate from periodmonthnumnb so each
            /// monthly form carries its own interval.
            /// </summary>
            [DataMember]
            [Range(1, 12, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "Monthly period : x in every x month(s) with a specific day"
            )]
            public string periodmonthranknb { get; set; }

            /// <summary>
            /// The initializer gives a newly constructed request the value "1", so by its
            /// description the account list only matters once a caller sets "0".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "All the existing accounts : 0 for no, 1 for yes (default)"
            )]
            public string allaccounts { get; set; } = "1";

            /// <summary>
            /// Same default for banks: "1" until set, with the banks list relevant only at "0".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "All the existing banks : 0 for no, 1 for yes (default)"
            )]
            public string allbanks { get; set; } = "1";
        }


        public partial class ExportingExportUpdateReq
        {
            /// <summary>
            /// Identifies the export being changed. Required plus the full-match regular expression
            /// allows only 1 to 16 digits, so signs, spaces and letters are rejected. Sixteen nines
            /// (9999999999999999) still fits in a 64-bit integer, whose maximum has 19 digits.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression("[\\d]{1,16}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(
            Pattern = "[\\d]{1,16}",
            Example = "1",
            Required = true,
            Description = "Element id, automatically generated"
            )]
            public string elmntid { get; set; }
            
            /// <summary>
            /// StringLength with a minimum of 0 caps the user text at 50 characters, while null and
            /// "" pass.
            /// </summary>
            [DataMember]            
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.", MinimumLength = 0)]
            [SwaggerWcfProperty(
            Example = "XRT",
            Required = true,
            Description = "For the user"
            )]
            public string foruser { get; set; }
            
            /// <summary>
            /// Locale identifier sent as text; only the three listed codes pass.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "1033", "1034", "1036" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1036",
            Required = true,
            Description = "Language (LCID) : 1033 for English, 1034 for Spanish, 1036 for French"
            )]
            public string language { get; set; }
            
            /// <summary>
            /// Capped at 16 characters; "NEW_EXPORT" uses 10 of them.
            /// </summary>
            [DataMember]
            [StringLength(16, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.", MinimumLength = 0)]
            [SwaggerWcfProperty(
            Example = "NEW_EXPORT",
            Required = true,
            Description = "Export name"
            )]
            public string name { get; set; }

            /// <summary>
            /// Capped at 80 characters; null passes since nothing here requires it.
            /// </summary>
            [DataMember]
            [StringLength(80, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.", MinimumLength = 0)]
            [SwaggerWcfProperty(
            Example = "NEW_TITLE",
            Required = false,
            Description = "Export title"
            )]
            public string title { get; set; }
            
            /// <summary>
            /// Format codes come in two bands, 11–12 and 20–25; 13 to 19 are not in the list and
            /// fail the check.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "11", "12", "20", "21", "22", "23", "24", "25" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "11",
            Required = true,
            Description = "Format : 11 for XML, 12 for CSV, 20 for AFB120, 21 for MT940, 22 for CAMT053, 23 for AEB43, 24 for PDF, 25 for CAMT054"
            )]
            public string format { get; set; }

            /// <summary>
            /// Picks which period fields apply. "0" uses curimpperval and "1" uses
            /// fiximpdatefrom/fiximpdateto. "2" uses curopedateperval and "3" uses
            /// fixopedatedatefrom/fixopedatedateto.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "Import period type : 0 for current import, 1 for fixed import, 2 for current operation date, 3 for fixed operation date"
            )]
            public string imppertyp { get; set; }

            /// <summary>
            /// Relative import period code, read when imppertyp is "0"; "8" (yesterday) follows "7"
            /// (this year) rather than sitting next to "1".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "1", "2", "3", "4", "5", "6", "7", "8" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "Value of the current import period : 1 for today, 2 for the last 7 days, 3 for the last 30 days, 4 for the 12 last months, 5 for this week, 6 for this month, 7 for this year, 8 for yesterday "
            )]
            public string curimpperval { get; set; }

            /// <summary>
            /// Start of a fixed import window, read when imppertyp is "1"; as elsewhere, DataType
            /// only labels it.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(
            Example = "2020-11-19",
            Required = false,
            Description = "Date from for fixed import period : yyyy-MM-dd for a date"
            )]
            public string fiximpdatefrom { get; set; }

            /// <summary>
            /// Exclusive end: from 2020-11-19 to 2020-11-20 spans exactly one day of imports.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(
            Example = "2020-11-20",
            Required = false,
            Description = "Date to for fixed import period (excluded) : yyyy-MM-dd for a date"
            )]
            public string fiximpdateto { get; set; }

            /// <summary>
            /// Same eight relative codes as curimpperval, but applied to operation dates when
            /// imppertyp is "2".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "1", "2", "3", "4", "5", "6", "7", "8" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "Value of the current operation date period : 1 for today, 2 for the last 7 days, 3 for the last 30 days, 4 for the 12 last months, 5 for this week, 6 for this month, 7 for this year, 8 for yesterday "
            )]
            public string curopedateperval { get; set; }

            /// <summary>
            /// Start of a fixed operation-date window, read when imppertyp is "3".
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(
            Example = "2020-11-19",
            Required = false,
            Description = "Date from for fixed operation date period : yyyy-MM-dd for a date"
            )]
            public string fixopedatedatefrom { get; set; }

            /// <summary>
            /// Exclusive end of that window, paired with fixopedatedatefrom the same way as the
            /// import window.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(
            Example = "2020-11-20",
            Required = false,
            Description = "Date to for fixed operation date period (excluded) : yyyy-MM-dd for a date"
            )]
            public string fixopedatedateto { get; set; }

            /// <summary>
            /// "1" limits the export to items not yet exported; "0" includes them.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "Only not exported items : 0 for no, 1 for yes"
            )]
            public string onlynotexported { get; set; }

            /// <summary>
            /// Visibility flag: "0" private, "1" public, compared as text.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "0 for private, 1 for public"
            )]
            public string exppubpriv { get; set; }

            /// <summary>
            /// Unlike the create request, no initializer sets "1" here, so a newly constructed
            /// update request holds null until a caller supplies a value.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "All the existing accounts : 0 for no, 1 for yes"
            )]
            public string allaccounts { get; set; }

            /// <summary>
            /// Same element rule as on create: each account is up to 50 uppercase letters or
            /// digits, with 1000 as the attribute's item bound. The list is relevant when
            /// allaccounts is "0".
            /// </summary>
            [DataMember]
            [EnsureElementRegularExpression("[A-Z0-9]{0,50}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            [SwaggerWcfProperty(
            Pattern = "[A-Z0-9]{0,50}",
            Example = new string[] { "111112222200000000001", "111112222200000000002" },
            Required = true,
            Description = "Local account numbers to control/receive (if allaccounts is 0)"
            )]
            public string[] accounts { get; set; }


            /// <summary>
            /// Eight uppercase letters or digits per element, with the same item bound as the
            /// account list.
            /// </summary>
            [DataMember]
            [EnsureElementRegularExpression("[A-Z0-9]{8}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            [SwaggerWcfProperty(
            Pattern = "[A-Z0-9]{8}",
            Example = new string[] { "BARCGB22", "BNPAFRPP" },
            Required = false,
            Description = "BIC Bank (if allbanks is 0)"
            )]
            public string[] banks { get; set; }

            /// <summary>
            /// Unvalidated list of dotted field names, as on create.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(
            Example = new string[] { "STMT.LOCALACCOUNTID", "NTRY.IDENTRY" },
            Required = true,
            Description = "Fields to export"
            )]
            public string[] fields { get; set; }


            /// <summary>
            /// Optional on update, unlike create where Required applies, so a change request may
            /// leave the schedule start out.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(
            Example = "2020-11-19",
            Required = false,
            Description = "Date from for generation : yyyy-MM-dd for a date"
            )]
            public string execdatefrom { get; set; }

            /// <summary>
            /// Optional here; when given, the same three codes select an open end, execdatetodate
            /// or execdatetonb.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "Ending date for generation : 0 for none, 1 for fixed date, 2 for a number of occurrences"
            )]
            public string execdateto { get; set; }

            /// <summary>
            /// End date used with execdateto "1".
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(
            Example = "2020-11-19",
            Required = false,
            Description = "Date to for generation : yyyy-MM-dd for a date"
            )]
            public string execdatetodate { get; set; }

            /// <summary>
            /// Occurrence count from 1 to 10000 as text, used with execdateto "2"; an empty value
            /// passes the Range check.
            /// </summary>
            [DataMember]            
            [Range(1, 10000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(
            Example = "100",
            Required = false,
            Description = "Number of occurrences for generation"
            )]
            public string execdatetonb { get; set; }

            /// <summary>
            /// Optional time of day in hours:minutes:seconds form, not parsed by the attribute.
            /// </summary>
            [DataMember]
            [DataType(DataType.Time)]
            [SwaggerWcfProperty(
            Example = "13:10:24",
            Required = false,
            Description = "Execution time (13:10:24 for example)"
            )]
            public string exectime { get; set; }

            /// <summary>
            /// Same selector as on create, but optional here: "1" daily, "2" weekly, "3" monthly
            /// fields.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "Period type : 1 for daily, 2 for weekly, 3 for monthly"
            )]
            public string periodtype { get; set; }

            /// <summary>
            /// "1" means every day, "0" means every perioddaynb days.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "Daily period flag : 0 for every x day(s), 1 for every day"
            )]
            public string periodday { get; set; }

            /// <summary>
            /// Day gap 1 to 366, compared as an integer.
            /// </summary>
            [DataMember]
            [Range(1, 366, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(
            Example = "100",
            Required = false,
            Description = "Daily period : x in every x day(s)"
            )]
            public string perioddaynb { get; set; }

            /// <summary>
            /// Week gap 1 to 52, used together with the weekday flags that follow.
            /// </summary>
            [DataMember]
            [Range(1, 52, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(
            Example = "100",
            Required = false,
            Description = "Weekly period : x in every x week(s)"
            )]
            public string periodweeknb { get; set; }

            /// <summary>
            /// The Monday to Sunday flags that follow each accept "0" or "1", and any combination
            /// of them can be set.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "On monday for weekly period : 1 true, 0 false"
            )]
            public string periodweekmonday { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "On tuesday for weekly period : 1 true, 0 false"
            )]
            public string periodweektuesday { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "On wednesday for weekly period : 1 true, 0 false"
            )]
            public string periodweekwednesday { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "On thursday for weekly period : 1 true, 0 false"
            )]
            public string periodweekthursday { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "On friday for weekly period : 1 true, 0 false"
            )]
            public string periodweekfriday { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "On saturday for weekly period : 1 true, 0 false"
            )]
            public string periodweeksaturday { get; set; }

            /// <summary>
            /// Last of the seven weekly flags.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "On sunday for weekly period : 1 true, 0 false"
            )]
            public string periodweeksunday { get; set; }


            /// <summary>
            /// "0" picks the day-number form using periodmonthnumday and periodmonthnumnb; "1"
            /// picks the ranked-day form.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "Monthly period flag : 0 for a day number (on the 2nd), 1 for a specific day (ex. : last friday)"
            )]
            public string periodmonth { get; set; }

            /// <summary>
            /// Day 1 to 31 of the month for the day-number form.
            /// </summary>
            [DataMember]
            [Range(1, 31, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "Day number for monthly period"
            )]
            public string periodmonthnumday { get; set; }

            /// <summary>
            /// Month gap 1 to 12 for the day-number form; "3" with day "1" reads as the first of
            /// every third month.
            /// </summary>
            [DataMember]
            [Range(1, 12, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(
            Example = "1",
            Required = false,
            Description = "Monthly period : x in every x month(s) with a day number"
            )]
            public string periodmonthnumnb { get; set; }
        }


        /// <summary>
        /// Reply type for the update call, holding a single public field of type Erreur.
        /// </summary>
        public class ExportingExportUpdateRep
        {
            public Erreur error;
        }
    }

}

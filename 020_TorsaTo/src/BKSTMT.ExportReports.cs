using System;
using System.Runtime.Serialization;
using SwaggerWcf.Attributes;
using DevTrends.WCFDataAnnotations;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Sage.SCDTSCommonLib;
using static TorsaTo.DTS;
using DTSEXPSTMT = DTSBANKSTATEMENT.EXPORTSTMT;
using DTSREPSTMT = DTSBANKSTATEMENT.REPORTSTMT;
using System.ServiceModel.Channels;
using System.ServiceModel;

namespace TorsaTo
{
    public partial class BKSTMT : IBKSTMT
    {
        /// <summary>
        /// Update an export (new behavior)
        /// </summary>
        public partial class ExportingExportUpdateReq
        {
            /// <summary>
            /// Specific day position for monthly period : 1 for first, 2 for second, 3 for third, 4 for fourth, 5 for last
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "1", "2", "3", "4", "5" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Specific day position for monthly period : 1 for first, 2 for second, 3 for third, 4 for fourth, 5 for last")]
            public string periodmonthrankpos { get; set; }
            /// <summary>
            /// Specific day for monthly period : 1 for monday, 2 for tuesday, ..., 7 for sunday
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "1", "2", "3", "4", "5", "6", "7" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Specific day for monthly period : 1 for monday, 2 for tuesday, ..., 7 for sunday")]
            public string periodmonthrankday { get; set; }
            /// <summary>
            /// Monthly period : x in every x month(s) with a specific day
            /// </summary>
            [DataMember]
            [Range(1, 12, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Monthly period : x in every x month(s) with a specific day")]
            public string periodmonthranknb { get; set; }
            /// <summary>
            /// All the existing banks : 0 for no, 1 for yes (default)
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "All the existing banks : 0 for no, 1 for yes (default)")]
            public string allbanks { get; set; } = "1";
        }

        /// <summary>
        /// Delete an export (new behavior)
        /// </summary>
        public class ExportingExportDeleteRep
        {
            /// <summary>
            /// Holds the ids from exportslist that were deleted, as strings in the same digit form
            /// the request sent.
            /// </summary>
            public List<string> successlist;
            /// <summary>
            /// Names the item that failed, so a client can tell it apart from the ids in
            /// successlist.
            /// </summary>
            public string itemerror;
            /// <summary>
            /// Carries the error state of the call, next to whatever partial result successlist and
            /// itemerror hold.
            /// </summary>
            public Erreur error;
        }

        /// <summary>
        /// Each id must match one to sixteen digits, and the error text counts a list of more than
        /// 1000 items as invalid. Sixteen digits stay below the long range, so 9999999999999999 can
        /// be parsed without overflow.
        /// </summary>
        public class ExportingExportDeleteReq
        {
            /// <summary>
            /// Element id list
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementRegularExpression(@"[\d]{1,16}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\d]{1,16}", Example = new string[] { "1", "2" }, Required = true, Description = "Element id list")]
            public string[] exportslist { get; set; }
        }

        /// <summary>
        /// Activate an export (new behavior)
        /// </summary>
        public class ExportingExportActivateRep
        {
            /// <summary>
            /// Holds the ids from exportslist that were activated.
            /// </summary>
            public List<string> successlist;
            /// <summary>
            /// Names the item that failed.
            /// </summary>
            public string itemerror;
            /// <summary>
            /// Carries the error state of the activation call.
            /// </summary>
            public Erreur error;
        }

        /// <summary>
        /// Uses the same id rule as the delete request: one to sixteen digits per item and at most
        /// 1000 items. Keep the three lists in step so the same ids are accepted everywhere.
        /// </summary>
        public class ExportingExportActivateReq
        {
            /// <summary>
            /// Element id list
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementRegularExpression(@"[\d]{1,16}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\d]{1,16}", Example = new string[] { "1", "2" }, Required = true, Description = "Element id list")]
            public string[] exportslist { get; set; }
        }

        /// <summary>
        /// Deactivate an export (new behavior)
        /// </summary>
        public class ExportingExportDeactivateRep
        {
            /// <summary>
            /// Holds the ids from exportslist that were deactivated.
            /// </summary>
            public List<string> successlist;
            /// <summary>
            /// Names the item that failed.
            /// </summary>
            public string itemerror;
            /// <summary>
            /// Carries the error state of the deactivation call.
            /// </summary>
            public Erreur error;
        }

        /// <summary>
        /// Uses the same id and count limits as the activate and delete requests, so one selection
        /// of exports can be sent to all three.
        /// </summary>
        public class ExportingExportDeactivateReq
        {
            /// <summary>
            /// Element id list
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementRegularExpression(@"[\d]{1,16}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\d]{1,16}", Example = new string[] { "1", "2" }, Required = true, Description = "Element id list")]
            public string[] exportslist { get; set; }
        }

        /// <summary>
        /// Provides extractions list
        /// </summary>
        public class ExpGenListRep
        {
            /// <summary>
            /// Carries the error state of the list call.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Holds one page of extractions, sized by pageSize and chosen by currentPage in the
            /// request.
            /// </summary>
            public List<DTSEXPSTMT.ExpGenList> expgenlist;
            /// <summary>
            /// Counts all matching records, not only the ones on this page. For example, 2500
            /// matches with pageSize 1000 give three pages, and the last one holds 500 items.
            /// </summary>
            public int totalRecords;
            /// <summary>
            /// Lists the origins that can be used as values of the expori filter.
            /// </summary>
            public List<string> originlist;
        }

        /// <summary>
        /// The sort column and sort order are each checked against a fixed list, so only the five
        /// named columns and ASC or DESC get past validation. pageSize is limited to 1 to 1000 and
        /// currentPage to 1 to 100000, so at most 100000000 rows can be reached by paging.
        /// </summary>
        public class ExpGenListReq
        {
            /// <summary>
            /// Data filter
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public ExpGenListFilter filter { get; set; }
            /// <summary>
            /// Get number of statements : true or false (default)
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of statements : true or false (default)")]
            public bool bGetCount { get; set; }
            /// <summary>
            /// Get filters lists : true or false (default)
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; }
            /// <summary>
            /// Sorted column : EXPORI, EXPLABEL (default), EXPTYPE, EXPSUBTYPE, EXPENDJOB
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "EXPORI", "EXPLABEL", "EXPTYPE", "EXPSUBTYPE", "EXPENDJOB" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "EXPLABEL", Required = false, Description = "Sorted column : EXPORI, EXPLABEL (default), EXPTYPE, EXPSUBTYPE, EXPENDJOB")]
            public string sortedColumn { get; set; } = "EXPLABEL";
            /// <summary>
            /// Sort order : ASC, DESC (default)
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC, DESC (default)")]
            public string sortOrder { get; set; } = "DESC";
            /// <summary>
            /// Page size : from 1 to 1000 (default)
            /// </summary>
            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;
            /// <summary>
            /// Page number : from 1 (default) to 100000
            /// </summary>
            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;
        }

        /// <summary>
        /// Every member is optional for validation, since none has a Required attribute, even where
        /// the Swagger text marks expsubtype and expstatus as required. Values left null are not
        /// checked by the list or length attributes. The date pairs are plain strings in the
        /// yyyy-MM-dd form shown in their examples.
        /// </summary>
        public class ExpGenListFilter
        {
            /// <summary>
            /// Origin
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SXA", Required = false, Description = "Origin")]
            public string expori { get; set; }
            /// <summary>
            /// Type : 101 for account statement, 102 for status statement, 103 for intraday statements, 104 for notification statements
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "101", "102", "103", "104" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "101", Required = false, Description = "Type : 101 for account statement, 102 for status statement, 103 for intraday statements, 104 for notification statements")]
            public string exptype { get; set; }
            /// <summary>
            /// Subtype : 1 for transactions, 2 for balances, 3 for statements, 4 for file, 5 for remitance, 6 for transactions (status), 7 for operation
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "1", "2", "3", "4", "5", "6", "7" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = true, Description = "Subtype : 1 for transactions, 2 for balances, 3 for statements, 4 for file, 5 for remitance, 6 for transactions (status), 7 for operation")]
            public string expsubtype { get; set; }
            /// <summary>
            /// Status : 0 for waiting, 1 for pending, 2 for success, 3 for error
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = true, Description = "Status : 0 for waiting, 1 for pending, 2 for success, 3 for error")]
            public string expstatus { get; set; }
            /// <summary>
            /// Report label
            /// </summary>
            [DataMember]
            [StringLength(16, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "NEW_REPORT", Required = false, Description = "Report label")]
            public string explabel { get; set; }
            /// <summary>
            /// Creation date from : yyyy-MM-dd for a date
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Creation date from : yyyy-MM-dd for a date")]
            public string expdatecreabegin { get; set; }
            /// <summary>
            /// Creation date to : yyyy-MM-dd for a date
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Creation date to : yyyy-MM-dd for a date")]
            public string expdatecreaend { get; set; }
            /// <summary>
            /// Start job from : yyyy-MM-dd for a date
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Start job from : yyyy-MM-dd for a date")]
            public string expstartjobbegin { get; set; }
            /// <summary>
            /// Start job to : yyyy-MM-dd for a date
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Start job to : yyyy-MM-dd for a date")]
            public string expstartjobend { get; set; }
            /// <summary>
            /// End job from : yyyy-MM-dd for a date
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "End job from : yyyy-MM-dd for a date")]
            public string expendjobbegin { get; set; }
            /// <summary>
            /// End job to : yyyy-MM-dd for a date
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "End job to : yyyy-MM-dd for a date")]
            public string expendjobend { get; set; }
        }

        /// <summary>
        /// Delete the selected extraction(s) (statement orders)
        /// </summary>
        public class ExpGenDeleteRep
        {
            /// <summary>
            /// This is the only result of a delete. It reports no per-job outcome.
            /// </summary>
            public Erreur error;
        }

        /// <summary>
        /// The job ids are documented with a GUID example. Apart from Required, no format rule is
        /// applied to the items.
        /// </summary>
        public class ExpGenDeleteReq
        {
            /// <summary>
            /// Id Job
            /// </summary>
            [DataMember]
            [Required]
            [SwaggerWcfProperty(Example = "F3DE07D2-88B5-4BF3-B930-79B167A175C4", Required = true, Description = "Id Job")]
            public List<string> listexpjob { get; set; }
        }

        /// <summary>
        /// Get a base 64 encoded file of a specific job
        /// </summary>
        public class ExpGenGetFileRep
        {
            /// <summary>
            /// Carries the error state of the file request.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Holds the job file as base 64 text, not raw bytes.
            /// </summary>
            public string expfile;
        }

        /// <summary>
        /// Takes a single job id in the same GUID form as the delete request.
        /// </summary>
        public class ExpGenGetFileReq
        {
            /// <summary>
            /// Id Job
            /// </summary>
            [DataMember]
            [Required]
            [SwaggerWcfProperty(Example = "F3DE07D2-88B5-4BF3-B930-79B167A175C4", Required = true, Description = "Id Job")]
            public string expjob { get; set; }
        }

        /// <summary>
        /// Import a export setup file
        /// </summary>
        public class ExportParamImportRep
        {
            /// <summary>
            /// Carries the only result of an import, which is an error state.
            /// </summary>
            public Erreur error { get; set; }
        }

        /// <summary>
        /// file must be whole base 64 text. RegularExpressionAttribute needs the full value to
        /// match, so any space or line break makes it fail. The content is gzip-compressed JSON, so
        /// it has to be decoded and then decompressed in that order.
        /// </summary>
        public class ExportParamImportReq
        {
            /// <summary>
            /// Export Setup json file zipped with gzip and base64 encoded
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[A-Za-z0-9+/=]+", Example = "", Required = true, Description = "Export Setup json file zipped with gzip and base64 encoded")]
            public string file { get; set; }
        }

        /// <summary>
        /// Export
        /// </summary>
        public class ExportParamExportReq
        {
            /// <summary>
            /// Element id list
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementRegularExpression(@"[\d]{1,16}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\d]{1,16}", Example = new string[] { "1", "2" }, Required = true, Description = "Element id list")]
            public string[] exportslist { get; set; }
        }

        /// <summary>
        /// Answers ExportParamExportReq, whose exportslist follows the same rule of one to sixteen
        /// digits per id and at most 1000 ids.
        /// </summary>
        public class ExportParamExportRep
        {
            /// <summary>
            /// Carries the error state of the export call.
            /// </summary>
            public Erreur error { get; set; }
            /// <summary>
            /// Holds the setup in the same gzip and base 64 form that ExportParamImportReq.file
            /// accepts, so an exported file can be imported again.
            /// </summary>
            public string file { get; set; }
        }

        /// <summary>
        /// List of reports
        /// </summary>
        public class ReportingReportListReq
        {
            /// <summary>
            /// Exact or partial account number
            /// </summary>
            [DataMember]
            [RegularExpression("[A-Z0-9]{0,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "1111122222", Required = false, Description = "Exact or partial account number")]
            public string accountnumber { get; set; }
            /// <summary>
            /// Get origin and user list : 0 for no, 1 for yes (default)
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = true, Description = "Get origin and user list : 0 for no, 1 for yes (default)")]
            public string getlist { get; set; } = "1";
        }

        /// <summary>
        /// Answers ReportingReportListReq. The list fields beside the reports hold the values that
        /// can be used as filters.
        /// </summary>
        public class ReportingReportListRep
        {
            /// <summary>
            /// Carries the error state of the report list call.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Holds the reports that match the request.
            /// </summary>
            public List<DTSREPSTMT.Report> reports;
            /// <summary>
            /// Holds a widget profile string sent back with the list.
            /// </summary>
            public string widgetprofile;
            /// <summary>
            /// Lists the origins that go with the reports.
            /// </summary>
            public List<string> originlist;
            /// <summary>
            /// Lists the account numbers that go with the reports.
            /// </summary>
            public List<string> accountlist;
            /// <summary>
            /// Lists the banks that go with the reports.
            /// </summary>
            public List<string> banklist;
            /// <summary>
            /// Lists the users that go with the reports.
            /// </summary>
            public List<string> userlist;
            /// <summary>
            /// Set to true when the object is created with new.
            /// </summary>
            public bool copyrights = true;
        }


        /// <summary>
        /// Get report data
        /// </summary>
        public class ReportingReportDataRep
        {
            /// <summary>
            /// Carries the error state of the report data call.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Holds the data of the report chosen by elmntid.
            /// </summary>
            public DTSREPSTMT.ReportData data;
            /// <summary>
            /// Lists the origins that go with the report data.
            /// </summary>
            public List<string> originlist;
            /// <summary>
            /// Lists the account numbers that go with the report data.
            /// </summary>
            public List<string> accountlist;
            /// <summary>
            /// Lists the banks that go with the report data.
            /// </summary>
            public List<string> banklist;
        }

        /// <summary>
        /// The whole value must be one to sixteen digits, because RegularExpressionAttribute only
        /// passes a full match. For example, "12a" fails and "0000000000000001" passes. This
        /// matches the long id sent back in ReportingReportCreateRep.
        /// </summary>
        public class ReportingReportDataReq
        {
            /// <summary>
            /// Element id, automatically generated
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression("[\\d]{1,16}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\d]{1,16}", Example = "1", Required = true, Description = "Element id, automatically generated")]
            public string elmntid { get; set; }
        }

        /// <summary>
        /// List of reports for an user
        /// </summary>
        public class ReportingReportForUserListReq
        {
            /// <summary>
            /// For the user
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "USER01", Required = true, Description = "For the user")]
            public string foruser { get; set; }
        }

        /// <summary>
        /// Answers ReportingReportForUserListReq, where foruser is required and can be at most 50
        /// characters.
        /// </summary>
        public class ReportingReportForUserListRep
        {
            /// <summary>
            /// Carries the error state of the per-user call.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Lists the account numbers found for the user.
            /// </summary>
            public List<string> accountlist;
            /// <summary>
            /// Lists the origins found for the user.
            /// </summary>
            public List<string> originlist;
        }

        /// <summary>
        /// Returns the new report id as a long. Its digits fit the sixteen-digit pattern used by
        /// ReportingReportDataReq.elmntid, so the value can be sent back unchanged.
        /// </summary>
        public class ReportingReportCreateRep
        {
            /// <summary>
            /// Holds the id of the created report. It is only meaningful when error reports no
            /// failure.
            /// </summary>
            public long elmntid;
            /// <summary>
            /// Carries the error state of the create call.
            /// </summary>
            public Erreur error;
        }

        public partial class ReportingReportCreateReq
        {
            /// <summary>
            /// Origin alias (SXA, SXBE, X3, ...)
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SXA", Required = true, Description = "Origin alias (SXA, SXBE, X3, ...)")]
            public string origin { get; set; }
            /// <summary>
            /// For the user
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "USER01", Required = true, Description = "For the user")]
            public string foruser { get; set; }
            /// <summary>
            /// Language (LCID) : 1033 for English, 1034 for Spanish, 1036 for French
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new string[] { "1033", "1034", "1036" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1036", Required = true, Description = "Language (LCID) : 1033 for English, 1034 for Spanish, 1036 for French")]
            public string language { get; set; }
            /// <summary>
            /// Type : 1 for information control report, 2 for detailed information receipt status, 3 for synthetic status of receipt of information, 4 for verification of the perimeter of the accounts
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new string[] { "1", "2", "3", "4" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = true, Description = "Type : 1 for information control report, 2 for detailed information receipt status, 3 for synthetic status of receipt of information, 4 for verification of the perimeter of the accounts")]
            public string type { get; set; }
            /// <summary>
            /// Subtype : 0 for none, 1 for account statements, 2 for intraday statements, 3 for operation statements, 4 for fee statements, 5 for continuity check, 6 for integrity check, 7 for integrity and continuity check, 8 for status statements
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = true, Description = "Subtype : 0 for none, 1 for account statements, 2 for intraday statements, 3 for operation statements, 4 for fee statements, 5 for continuity check, 6 for integrity check, 7 for integrity and continuity check, 8 for status statements")]
            public string subtype { get; set; }
            /// <summary>
            /// Report name
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(16, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "NEW_REPORT", Required = true, Description = "Report name")]
            public string name { get; set; }
            /// <summary>
            /// Report title
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(80, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "NEW_TITLE", Required = true, Description = "Report title")]
            public string title { get; set; }
            /// <summary>
            /// Format : 1 for PDF, 2 for XLS, 3 for HTML
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new string[] { "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = true, Description = "Format : 1 for PDF, 2 for XLS, 3 for HTML")]
            public string format { get; set; }
            /// <summary>
            /// Import period type : 0 for current, 1 for fixed
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Import period type : 0 for current, 1 for fixed")]
            public string imppertyp { get; set; }
            /// <summary>
            /// Value of the current import period : 1 for today, 2 for the last 7 days, 3 for the last 30 days, 4 for the 12 last months, 5 for this week, 6 for this month, 7 for this year
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "1", "2", "3", "4", "5", "6", "7" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Value of the current import period : 1 for today, 2 for the last 7 days, 3 for the last 30 days, 4 for the 12 last months, 5 for this week, 6 for this month, 7 for this year ")]
            public string curimpperval { get; set; }
            /// <summary>
            /// Date from for fixed import period : yyyy-MM-dd for a date
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Date from for fixed import period : yyyy-MM-dd for a date")]
            public string fiximpdatefrom { get; set; }
            /// <summary>
            /// Date to for fixed import period (excluded) : yyyy-MM-dd for a date
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Date to for fixed import period (excluded) : yyyy-MM-dd for a date")]
            public string fiximpdateto { get; set; }
            /// <summary>
            /// Local account numbers to control (if allaccounts is 0)
            /// </summary>
            [DataMember]
            [EnsureElementRegularExpression(@"[A-Z0-9]{0,50}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[A-Z0-9]{0,50}", Example = new string[] { "111112222200000000001", "111112222200000000002" }, Required = true, Description = "Local account numbers to control (if allaccounts is 0)")]
            public string[] accounts { get; set; }
            /// <summary>
            /// BIC Bank (if allbanks is 0)
            /// </summary>
            [DataMember]
            [EnsureElementRegularExpression(@"[A-Z0-9]{8}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[A-Z0-9]{8}", Example = new string[] { "BARCGB22", "BNPAFRPP" }, Required = false, Description = "BIC Bank (if allbanks is 0)")]
            public string[] banks { get; set; }
            /// <summary>
            /// Group by : 0 for none, 1 for origin, 2 for entity, 3 for BIC bank
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Group by : 0 for none, 1 for origin, 2 for entity, 3 for BIC bank")]
            public string group { get; set; }
            /// <summary>
            /// Sub group by : 0 for none, 1 for origin, 2 for entity, 3 for BIC bank
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Sub group by : 0 for none, 1 for origin, 2 for entity, 3 for BIC bank")]
            public string subgroup { get; set; }
            /// <summary>
            /// Sort 1 : 0 for none, 1 for receipt date, 2 for success, 3 for failed, 4 for received, 5 for not received
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2", "3", "4", "5" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Sort 1 : 0 for none, 1 for receipt date, 2 for success, 3 for failed, 4 for received, 5 for not received")]
            public string sort1 { get; set; }
            /// <summary>
            /// Sort 1 : 0 for none, 1 for receipt date, 2 for success, 3 for failed, 4 for received, 5 for not received
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2", "3", "4", "5" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Sort 1 : 0 for none, 1 for receipt date, 2 for success, 3 for failed, 4 for received, 5 for not received")]
            public string sort2 { get; set; }
            /// <summary>
            /// Sort 1 : 0 for none, 1 for receipt date, 2 for success, 3 for failed, 4 for received, 5 for not received
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2", "3", "4", "5" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Sort 1 : 0 for none, 1 for receipt date, 2 for success, 3 for failed, 4 for received, 5 for not received")]
            public string sort3 { get; set; }
            /// <summary>
            /// Date from for generation : yyyy-MM-dd for a date
            /// </summary>
            [DataMember]
            [Required]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = true, Description = "Date from for generation : yyyy-MM-dd for a date")]
            public string execdatefrom { get; set; }
            /// <summary>
            /// Ending date for generation : 0 for none, 1 for fixed date, 2 for a number of occurrences
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new string[] { "0", "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = true, Description = "Ending date for generation : 0 for none, 1 for fixed date, 2 for a number of occurrences")]
            public string execdateto { get; set; }
            /// <summary>
            /// Date to for generation : yyyy-MM-dd for a date
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Date to for generation : yyyy-MM-dd for a date")]
            public string execdatetodate { get; set; }
            /// <summary>
            /// Number of occurrences for generation
            /// </summary>
            [DataMember]
            [Range(1, 10000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Number of occurrences for generation")]
            public string execdatetonb { get; set; }
            /// <summary>
            /// Execution time (13:10:24 for example)
            /// </summary>
            [DataMember]
            [Required]
            [DataType(DataType.Time)]
            [SwaggerWcfProperty(Example = "13:10:24", Required = true, Description = "Execution time (13:10:24 for example)")]
            public string exectime { get; set; }
            /// <summary>
            /// Period type : 1 for daily, 2 for weekly, 3 for monthly
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new string[] { "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = true, Description = "Period type : 1 for daily, 2 for weekly, 3 for monthly")]
            public string periodtype { get; set; }
        }
    }
}

/*
 * Defines the request and response shapes that the BKSTMT service exchanges for report entries,
 * statement groups, widget group settings and DELETESTMT.Delete entries, as classes nested in the
 * partial BKSTMT class. Request classes carry System.ComponentModel.DataAnnotations checks
 * (Required, StringLength, Range, RegularExpression, DataType) along with the EnsureElementInList
 * and EnsureElementRegularExpression attributes. Their SwaggerWcfProperty attributes supply
 * examples and descriptions for the generated API documentation. Response classes are plain public
 * fields: an Erreur named error plus any payload. The classes hold no logic, and their defaults
 * come only from property and field initializers.
 */
using static TorsaTo.DTS;
using DTSBANKSTATEMENT;
using Sage.SCDTSCommonLib;
using SwaggerWcf.Attributes;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace TorsaTo
{
    public partial class BKSTMT : IBKSTMT
    {
        #region CONTRACT REPORT GEN LIST
        public partial class RptGenListReq
        {
            /// <summary>
            /// sortedColumn may only take one of the five column names passed to the attribute, and
            /// it starts as "RPTLABEL", so a request that omits it still holds a listed name.
            /// </summary>
            [EnsureElementInList("RPTORI", "RPTLABEL", "RPTTYPE", "RPTSUBTYPE", "RPTENDJOB", ErrorMessage = "Value for {0} is incorrect.")]
            [DataMember]
            [SwaggerWcfProperty(Example = "RPTLABEL", Required = false, Description = "Sorted column : RPTORI, RPTLABEL (default), RPTTYPE, RPTSUBTYPE, RPTENDJOB")]
            public string sortedColumn { get; set; } = "RPTLABEL";

            /// <summary>
            /// The initializer is "DESC" while the Swagger example shows "ASC"; a request that
            /// omits sortOrder keeps "DESC".
            /// </summary>
            [EnsureElementInList("ASC", "DESC", ErrorMessage = "Value for {0} is incorrect.")]
            [DataMember]
            [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC, DESC (default)")]
            public string sortOrder { get; set; } = "DESC";

            /// <summary>
            /// Range(1, 1000) is inclusive at both ends, so 1 and 1000 pass and 0 or 1001 fail; the
            /// initializer 1000 sits on the upper bound.
            /// </summary>
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [DataMember]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;

            /// <summary>
            /// currentPage accepts 1 through 100000 inclusive and starts at 1; as an int it can
            /// never be null, so it needs no Required attribute to hold a value.
            /// </summary>
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;
        }
        /// <summary>
        /// Every criterion here is an optional string with no Required attribute, and the
        /// DataAnnotations length checks treat null as valid, so an unset criterion passes
        /// validation.
        /// </summary>
        public class RptGenListFilter
        {
            /// <summary>
            /// StringLength(128) sets only a maximum, so null and the empty string both pass.
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SXA", Required = false, Description = "Origin")]
            public string rptori { get; set; }

            /// <summary>
            /// The type code travels as text and must be one of "1" to "4"; a client must send "1",
            /// not the number 1.
            /// </summary>
            [EnsureElementInList("1", "2", "3", "4", ErrorMessage = "Value for {0} is incorrect.")]
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Type : 1 for information control report, 2 for detailed information receipt status, 3 for synthetic status of receipt of information, 4 for verification of the perimeter of the accounts")]
            public string rpttype { get; set; }

            /// <summary>
            /// Nine subtype codes, "0" through "8", are accepted, and by the description "0" means
            /// none.
            /// </summary>
            [EnsureElementInList("0", "1", "2", "3", "4", "5", "6", "7", "8", ErrorMessage = "Value for {0} is incorrect.")]
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Subtype : 0 for none, 1 for account statements, 2 for intraday statements, 3 for operation statements, 4 for fee statements, 5 for continuity check, 6 for integrity check, 7 for integrity and continuity check, 8 for status statements")]
            public string rptsubtype { get; set; }

            /// <summary>
            /// rptlabel is capped at 16 characters, far below the 128 allowed for rptori; the
            /// example "NEW_REPORT" has 10.
            /// </summary>
            [DataMember]
            [StringLength(16, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "NEW_REPORT", Required = false, Description = "Report label")]
            public string rptlabel { get; set; }

            /// <summary>
            /// DataType(DataType.DateTime) is only a hint for tooling; DataTypeAttribute does not
            /// check that the text parses as a date, so "2020-11-19" and any other string pass
            /// alike.
            /// </summary>
            [DataType(DataType.DateTime)]
            [DataMember]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Date to start job process : yyyy-MM-dd for a date")]
            public string rptendjobbegin { get; set; }

            /// <summary>
            /// No attribute compares this value with rptendjobbegin, so this class does not reject
            /// a range whose end comes before its begin.
            /// </summary>
            [DataType(DataType.DateTime)]
            [DataMember]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Date to end job process : yyyy-MM-dd for a date")]
            public string rptendjobend { get; set; }
        }

        #endregion

        #region CONTRACT REPORT GEN DELETE
        /// <summary>
        /// The delete response carries only the error; it reports neither a count nor the jobs
        /// removed.
        /// </summary>
        public class RptGenDeleteRep                        // réponse
        {
            /// <summary>
            /// A public field with no initializer, so it is null until the service assigns it.
            /// </summary>
            public Erreur error;
        }
        public class RptGenDeleteReq                        // requête
        {
            /// <summary>
            /// RequiredAttribute rejects null but does not look inside collections, so an empty
            /// list passes; the ids in it are checked neither for format nor for duplicates.
            /// </summary>
            [DataMember]
            [Required]
            [SwaggerWcfProperty(Example = "F3DE07D2-88B5-4BF3-B930-79B167A175C4", Required = true, Description = "Id Job")]
            public List<string> listrptjob { get; set; }
        }
        #endregion

        #region CONTRACT REPORT GET FILE
        public class RptGenGetFileRep                       // réponse
        {
            public Erreur error;
            /// <summary>
            /// rptfile stays null until it is assigned, as error does.
            /// </summary>
            public string rptfile;
        }
        public class RptGenGetFileReq                        // requête
        {
            /// <summary>
            /// Required rejects null, empty and whitespace-only strings; the GUID-like example is
            /// not enforced, because no pattern attribute is present.
            /// </summary>
            [DataMember]
            [Required]
            [SwaggerWcfProperty(Example = "F3DE07D2-88B5-4BF3-B930-79B167A175C4", Required = true, Description = "Id Job")]
            public string rptjob { get; set; }
        }
        #endregion  

        #region CONTRACT GROUP LIST
        public class GroupListRep                        // réponse
        {
            public Erreur error;
            /// <summary>
            /// grouplist and totalRecords are separate members, so totalRecords is not derived from
            /// grouplist.Count and can differ from it.
            /// </summary>
            public List<GRPSTMT.GrpList> grouplist;
            public int totalRecords;
        }
        /// <summary>
        /// Combines an optional filter, two flags, and the same sort and paging fields as
        /// RptGenListReq, with a column list of its own.
        /// </summary>
        public class GroupListReq                        // requête
        {
            /// <summary>
            /// filter may be null; Validator.TryValidateObject does not descend into nested objects
            /// by itself, so the attributes on GroupListFilter apply only when that object is
            /// validated in its own right.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public GroupListFilter filter { get; set; }

            /// <summary>
            /// An unset bool is false, which matches the default given in its description.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of statements : true or false (default)")]
            public bool bGetCount { get; set; }

            /// <summary>
            /// Also false by default; the two flags are independent and any combination can be
            /// sent.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; }

            /// <summary>
            /// Only the four group column names listed are accepted, with "GRPNAME" as the initial
            /// value.
            /// </summary>
            [EnsureElementInList("GRPNAME", "GRPSUBTYPE", "GRPDESC", "GRPPUBLIC", ErrorMessage = "Value for {0} is incorrect.")]
            [DataMember]
            [SwaggerWcfProperty(Example = "GRPNAME", Required = false, Description = "Sorted column : GRPNAME (default), GRPSUBTYPE, GRPDESC, GRPPUBLIC")]
            public string sortedColumn { get; set; } = "GRPNAME";

            /// <summary>
            /// As in the report list, an omitted sort order keeps "DESC".
            /// </summary>
            [EnsureElementInList("ASC", "DESC", ErrorMessage = "Value for {0} is incorrect.")]
            [DataMember]
            [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC, DESC (default)")]
            public string sortOrder { get; set; } = "DESC";

            /// <summary>
            /// Inclusive range of 1 to 1000, starting at the maximum.
            /// </summary>
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [DataMember]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;

            /// <summary>
            /// Inclusive range of 1 to 100000, starting at the first page.
            /// </summary>
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;
        }
        /// <summary>
        /// All four criteria are optional strings; grppublic and grpprivate are separate "0"/"1"
        /// flags, so a caller may set both, either or neither.
        /// </summary>
        public class GroupListFilter
        {
            /// <summary>
            /// The codes "0", "1" and "2" here are the same three codes that GroupCreateReq stores
            /// in grpsubtype.
            /// </summary>
            [EnsureElementInList("0", "1", "2", ErrorMessage = "Value for {0} is incorrect.")]
            [DataMember]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "filter by group type -> 0 : Companies, 1 : Banks, 2 : Accounts")]
            public string grptype { get; set; }

            /// <summary>
            /// The 128-character cap matches the limit on grpname in the create, update and get
            /// requests.
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "GROUP1", Required = false, Description = "filter by Group Name")]
            public string grpname { get; set; }

            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [DataMember]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "filter by public group -> 0 : false, 1 : yes")]
            public string grppublic { get; set; }

            /// <summary>
            /// Accepts the same two codes as grppublic.
            /// </summary>
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [DataMember]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "filter by private group -> 0 : false, 1 : yes")]
            public string grpprivate { get; set; }
        }

        #endregion  

        #region CONTRACT WIDGET GROUP PARAM
        /// <summary>
        /// No request class for this response appears in this file; its two defaults come from
        /// field initializers.
        /// </summary>
        public class WidgetGroupParamRep                        // réponse
        {
            public Erreur error;
            public bool copyrights = true;
            /// <summary>
            /// A newly constructed instance carries "SELFWORKING" until it is changed.
            /// </summary>
            public string widgetprofile = "SELFWORKING";
        }

        #endregion  

        #region CONTRACT GROUP DATA LIST
        public class GroupDataListRep                        // réponse
        {
            public Erreur error;
            /// <summary>
            /// The data entries and the filter are both GRPSTMT types and are set independently of
            /// each other.
            /// </summary>
            public List<GRPSTMT.GrpListTypeData> grplisttypedata;
            public GRPSTMT.GrpListTypeDataFilter datafilter;
        }
        /// <summary>
        /// Both fields are optional: grpname is capped at 128 characters and grptype at the three
        /// codes below.
        /// </summary>
        public class GroupDataListReq                        // requête
        {
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "GROUP1", Required = false, Description = "Group Name")]
            public string grpname { get; set; }

            /// <summary>
            /// Accepts the same three codes as GroupListFilter.grptype.
            /// </summary>
            [EnsureElementInList("0", "1", "2", ErrorMessage = "Value for {0} is incorrect.")]
            [DataMember]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Group type -> 0 : Companies, 1 : Banks, 2 : Accounts")]
            public string grptype { get; set; }
        }

        #endregion  

        #region CONTRACT GROUP CREATE
        public class GroupCreateRep                        // réponse
        {
            public Erreur error;
        }
        /// <summary>
        /// Pairs a type name with a value; both are Required, so null, empty or whitespace-only
        /// values fail.
        /// </summary>
        public class GroupData
        {
            /// <summary>
            /// The type name must be one of the six listed in uppercase; valdata is not checked
            /// against it, so "INTEGER" paired with "SAGE" still passes these attributes.
            /// </summary>
            [EnsureElementInList("INTEGER", "SHORT", "DATETIME", "VARCHAR", "LONGVARCHAR", "FLOAT", ErrorMessage = "Value for {0} is incorrect.")]
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "VARCHAR", Required = true, Description = "data type (INTEGER, SHORT, DATETIME, VARCHAR, LONGVARCHAR, FLOAT)")]
            public string typedata { get; set; }

            /// <summary>
            /// The value is capped at 128 characters whatever typedata names.
            /// </summary>
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "SAGE", Required = true, Description = "data value")]
            public string valdata { get; set; }
        }
        public class GroupCreateReq                        // requête
        {
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "GROUP1", Required = true, Description = "Group Name")]
            public string grpname { get; set; }

            /// <summary>
            /// The allowed list given to the attribute holds only "0", so "0" is the single value
            /// these attributes admit for grptype.
            /// </summary>
            [EnsureElementInList("0", ErrorMessage = "Value for {0} is incorrect.")]
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "0", Required = true, Description = "Group type -> 0 : Group For Statement, 1 : Group For Antifraud")]
            public string grptype { get; set; }

            /// <summary>
            /// Selects companies, banks or accounts with the codes "0" to "2".
            /// </summary>
            [EnsureElementInList("0", "1", "2", ErrorMessage = "Value for {0} is incorrect.")]
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "0", Required = true, Description = "Group sub type -> 0 : Companies, 1 : Banks, 2 : Accounts")]
            public string grpsubtype { get; set; }

            /// <summary>
            /// Optional, up to 128 characters.
            /// </summary>
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [DataMember]
            [SwaggerWcfProperty(Example = "GROUP DESC", Required = false, Description = "Group Description")]
            public string grpdesc { get; set; }

            /// <summary>
            /// Required: "0" makes the group private and "1" makes it public.
            /// </summary>
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "0", Required = true, Description = "0 : private group, 1 : public group")]
            public string grppublic { get; set; }

            /// <summary>
            /// listgroupdata carries no attributes, so it may be null or empty, and attributes on
            /// this class do not validate the GroupData items inside it.
            /// </summary>
            public List<GroupData> listgroupdata { get; set; }
        }

        #endregion  

        #region CONTRACT GROUP UPDATE
        public class GroupUpdateRep                        // réponse
        {
            public Erreur error;
        }
        /// <summary>
        /// The group is identified by grpname; unlike GroupCreateReq there is no grptype or
        /// grpsubtype, so this request cannot change them.
        /// </summary>
        public class GroupUpdateReq                        // requête
        {
            /// <summary>
            /// Required and capped at 128 characters, matching the create request.
            /// </summary>
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "GROUP1", Required = true, Description = "Group Name")]
            public string grpname { get; set; }

            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [DataMember]
            [SwaggerWcfProperty(Example = "GROUP DESC", Required = false, Description = "Group Description")]
            public string grpdesc { get; set; }

            /// <summary>
            /// Required here too, so every update must state private or public even when that
            /// setting does not change.
            /// </summary>
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "0", Required = true, Description = "0 : private group, 1 : public group")]
            public string grppublic { get; set; }

            /// <summary>
            /// Unvalidated in the same way as listgroupdata in the create request.
            /// </summary>
            public List<GroupData> listgroupdata { get; set; }
        }

        #endregion  

        #region CONTRACT GROUP GET DATA
        /// <summary>
        /// Mirrors the create fields without any attributes, and listgroupdata uses
        /// GRPSTMT.GrpListTypeData rather than GroupData.
        /// </summary>
        public class GroupGetDataRep                        // réponse
        {
            public Erreur error;
            public string grpname { get; set; }
            public string grpsubtype { get; set; }
            public string grpdesc { get; set; }
            public string grppublic { get; set; }
            public List<GRPSTMT.GrpListTypeData> listgroupdata { get; set; }
        }
        public class GroupGetDataReq                        // requête
        {
            /// <summary>
            /// The single lookup key: Required and at most 128 characters.
            /// </summary>
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "GROUP1", Required = true, Description = "Group Name")]
            public string grpname { get; set; }
        }
        #endregion

        #region CONTRACT GROUP DELETE
        public class GroupDeleteRep                        // réponse
        {
            public Erreur error;
        }
        public class GroupDeleteReq                        // requête
        {
            /// <summary>
            /// Required rejects a null array but not an empty one; the names inside are neither
            /// length-checked nor deduplicated.
            /// </summary>
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = new string[] { "GROUP1", "GROUP2" }, Required = true, Description = "Group Name")]
            public string[] listgrpname { get; set; }
        }
        #endregion

        #region CONTRACT GROUP IMPORT BATCH
        public class GroupImportBatchRep                        // réponse
        {
            public Erreur error;
            public string rptfile { get; set; }
        }
        public class GroupImportBatchReq                        // requête
        {
            /// <summary>
            /// RegularExpressionAttribute requires the whole value to match, so only A-Z, a-z, 0-9,
            /// '+', '/' and '=' are allowed and any line break or space fails; it checks characters
            /// only, so "abc" passes although it is not a complete Base64 block, and neither gzip
            /// nor JSON content is checked here.
            /// </summary>
            [Required]
            [RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [DataMember]
            [SwaggerWcfProperty(Example = "", Required = true, Description = "JSON flow zipped with gzip and base64 encoded")]
            public string file { get; set; }
        }

        #endregion

        #region CONTRACT DELETE LIST
        public class DeleteListReq                        // requête
        {
            /// <summary>
            /// The whole value must be 0 to 50 uppercase letters or digits: "1111122222" passes,
            /// "abc" fails, and null or empty passes.
            /// </summary>
            [RegularExpression("[A-Z0-9]{0,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [DataMember]
            [SwaggerWcfProperty(Example = "1111122222", Required = false, Description = "Exact or partial account number")]
            public string accountnumber { get; set; }

            /// <summary>
            /// Swagger marks getlist as required, but no Required attribute is present, so an
            /// omitted value simply keeps the initializer "1".
            /// </summary>
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = true, Description = "Get origin and user list : 0 for no, 1 for yes (default)")]
            public string getlist { get; set; } = "1";
        }
        public class DeleteListRep                        // réponse
        {
            public Erreur error;
            public List<DELETESTMT.Delete> deletes;
            public string widgetprofile;
            public List<string> originlist;
            public List<string> accountlist;
            public List<string> userlist;
            public bool copyrights = true;
        }

        #endregion

        #region CONTRACT DELETE CREATE       
        public class DeleteCreateRep                        // réponse
        {
            /// <summary>
            /// elmntid is a long that stays 0 until it is assigned.
            /// </summary>
            public long elmntid;
            public Erreur error;
        }
        public partial class DeleteCreateReq                        // requête
        {
            /// <summary>
            /// Required, up to 128 characters; the alias list in the description is not enforced.
            /// </summary>
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "SXA", Required = true, Description = "Origin alias (SXA, SXBE, X3, ...)")]
            public string origin { get; set; }

            /// <summary>
            /// Capped at 50 characters, a tighter limit than origin.
            /// </summary>
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "XRT", Required = true, Description = "For the user")]
            public string foruser { get; set; }

            /// <summary>
            /// The four type codes are three-digit strings and must be sent as text, such as "201".
            /// </summary>
            [EnsureElementInList("201", "202", "203", "204", ErrorMessage = "Value for {0} is incorrect.")]
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "201", Required = true, Description = "Type : 201 for Account statements, 202 for Intraday statements, 203 for Notification statements, 204 for Status statements")]
            public string type { get; set; }

            /// <summary>
            /// Capped at 16 characters, the same limit as rptlabel in the report filter.
            /// </summary>
            [StringLength(16, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "NEW_REPORT", Required = true, Description = "Report name")]
            public string name { get; set; }

            /// <summary>
            /// Capped at 80 characters.
            /// </summary>
            [StringLength(80, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "NEW_TITLE", Required = true, Description = "Report title")]
            public string title { get; set; }

            /// <summary>
            /// Accepts "0" to "3". Per the descriptions it chooses between curimpperval and the
            /// fiximpdate pair, but no attribute ties these fields together, so both or neither may
            /// be sent.
            /// </summary>
            [EnsureElementInList("0", "1", "2", "3", ErrorMessage = "Value for {0} is incorrect.")]
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Import period type : 0 for current, 1 for fixed")]
            public string imppertyp { get; set; }

            /// <summary>
            /// Seven period codes, "1" to "7", from today to this year.
            /// </summary>
            [EnsureElementInList("1", "2", "3", "4", "5", "6", "7", ErrorMessage = "Value for {0} is incorrect.")]
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Value of the current import period : 1 for today, 2 for the last 7 days, 3 for the last 30 days, 4 for the 12 last months, 5 for this week, 6 for this month, 7 for this year ")]
            public string curimpperval { get; set; }

            [DataType(DataType.DateTime)]
            [DataMember]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Date from for fixed import period : yyyy-MM-dd for a date")]
            public string fiximpdatefrom { get; set; }

            /// <summary>
            /// By its description this date is excluded, so a range from 2020-11-19 to 2020-11-20
            /// covers only 2020-11-19.
            /// </summary>
            [DataType(DataType.DateTime)]
            [DataMember]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Date to for fixed import period (excluded) : yyyy-MM-dd for a date")]
            public string fiximpdateto { get; set; }

            /// <summary>
            /// The operation period uses the same seven codes as the import period.
            /// </summary>
            [EnsureElementInList("1", "2", "3", "4", "5", "6", "7", ErrorMessage = "Value for {0} is incorrect.")]
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Value of the current operation period : 1 for today, 2 for the last 7 days, 3 for the last 30 days, 4 for the 12 last months, 5 for this week, 6 for this month, 7 for this year ")]
            public string curimppervalope { get; set; }

            [DataType(DataType.DateTime)]
            [DataMember]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Date from for fixed operation period : yyyy-MM-dd for a date")]
            public string fiximpdatefromope { get; set; }

            /// <summary>
            /// Excluded by its description, like fiximpdateto, and it is not parsed by these
            /// attributes.
            /// </summary>
            [DataType(DataType.DateTime)]
            [DataMember]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Date to for fixed operation period (excluded) : yyyy-MM-dd for a date")]
            public string fiximpdatetoope { get; set; }

            /// <summary>
            /// The attribute receives the pattern and 1000; per its error message it rejects an
            /// item that does not match or more than 1000 items. Swagger marks the array required,
            /// but no Required attribute is present.
            /// </summary>
            [EnsureElementRegularExpression("[A-Z0-9]{0,50}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            [DataMember]
            [SwaggerWcfProperty(Pattern = "[A-Z0-9]{0,50}", Example = new string[] { "111112222200000000001", "111112222200000000002" }, Required = true, Description = "Local account numbers to control (if allaccounts is 0)")]
            public string[] accounts { get; set; }

            /// <summary>
            /// Required rejects a missing value, but the date format is not parsed here.
            /// </summary>
            [Required]
            [DataType(DataType.DateTime)]
            [DataMember]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = true, Description = "Date from for execution : yyyy-MM-dd for a date")]
            public string execdatefrom { get; set; }

            /// <summary>
            /// A mode code rather than a date: "0" means no end, "1" points to execdatetodate and
            /// "2" to execdatetonb.
            /// </summary>
            [EnsureElementInList("0", "1", "2", ErrorMessage = "Value for {0} is incorrect.")]
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = true, Description = "Ending date for execution : 0 for none, 1 for fixed date, 2 for a number of occurrences")]
            public string execdateto { get; set; }

            /// <summary>
            /// No attribute makes this date required when execdateto is "1".
            /// </summary>
            [DataType(DataType.DateTime)]
            [DataMember]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Date to for execution : yyyy-MM-dd for a date")]
            public string execdatetodate { get; set; }

            /// <summary>
            /// Range(1, 10000) bounds the occurrence count, which by its description applies when
            /// execdateto is "2".
            /// </summary>
            [Range(1, 10000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [DataMember]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Number of occurrences for execution")]
            public string execdatetonb { get; set; }

            /// <summary>
            /// Required, but DataType.Time is only a hint, so the "13:10:24" form is not enforced.
            /// </summary>
            [Required]
            [DataType(DataType.Time)]
            [DataMember]
            [SwaggerWcfProperty(Example = "13:10:24", Required = true, Description = "Execution time (13:10:24 for example)")]
            public string exectime { get; set; }

            /// <summary>
            /// Required: "1" daily, "2" weekly or "3" monthly.
            /// </summary>
            [EnsureElementInList("1", "2", "3", ErrorMessage = "Value for {0} is incorrect.")]
            [Required]
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = true, Description = "Period type : 1 for daily, 2 for weekly, 3 for monthly")]
            public string periodtype { get; set; }

            /// <summary>
            /// Optional; by its description it refines only the daily period, and no attribute
            /// links it to periodtype.
            /// </summary>
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [DataMember]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Daily period flag : 0 for every x day(s), 1 for every day")]
            public string periodday { get; set; }
        }

        #endregion
    }
}

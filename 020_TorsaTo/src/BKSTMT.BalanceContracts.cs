/*
 * Declares the request and response contracts, nested in the partial class BKSTMT, for four
 * service areas: posting a statement import, following an import job, listing balances per group
 * or bank, and reading balance history. Requests carry DataAnnotations and custom list and length
 * attributes that validate incoming values, plus Swagger metadata that documents them. Responses
 * are bags of public fields with an Erreur slot for failures. An import post returns an idjob,
 * which a follow request sends back with its origin. List and history requests wrap an optional
 * filter together with paging settings; list requests also carry sorting settings and count and
 * filter-list flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using DevTrends.WCFDataAnnotations;
using DTSBANKSTATEMENT;
using Sage.SCDTSCommonLib;
using SwaggerWcf.Attributes;

namespace TorsaTo
{
    public partial class BKSTMT : IBKSTMT
    {
        #region Widget import
        public class WidgetImportParamRep
        {
            /// <summary>
            /// Carries the failure details; with no error set, the field stays null.
            /// </summary>
            public Erreur error;
            public bool copyrights = true;
            public string widgetprofile = "SELFWORKING";
        }
        #endregion

        #region DTSBSPostImport

        /// <summary>
        /// Import request in which every member is marked [Required], so a null or empty string in
        /// any of them fails validation whatever its other attributes allow. The remaining
        /// attributes then restrict each value to its own alphabet or list of codes.
        /// </summary>
        public class BsPostImportReq
        {
            /// <summary>
            /// RegularExpressionAttribute must match the whole value. The payload may therefore
            /// hold only letters, digits, plus, slash and equals, with no spaces or line breaks. No
            /// length limit is set here, so the size of the compressed flow is bounded only by the
            /// transport.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "H4sICCcIEVsAC3Z0c19vay5qc29uAI2UX2vCMBTF3wW/Q+nz2PrP1u0t1lYCW3WpgjD2EGuUgE0ljTCRffcl7XRWltrz0kv5nZubkzYno98zDMOcc8xKnAlaMPPF+KjfSp0u1Q01P+6JJM05ioD5cA3BsjxQtgVbwsQIhgoCEwRjNJu5rttkx2QlCt4JhYwKioXsPMNcHBOcV+unYBIZMQJJGN3h1dR4B9fKZTuuN/CD4XOrJywOTHD5WFdLxei/4dUgduskNdepGcgy0RmstxKjwLeVHCX3T56nM57Pzm4CI8LIhmYU82a66QzARIvejBulTTLkZE1/Y2rreOY6tgPb8weTTidRlL6B5XKpRbs2vYQapUNvIKUiDQL/Ir1Pk+nVHwNyNYViBpbUo2XdQcckozneJSvlcbRwVW4IF+GBc8KyY7WBBdIaEJG0BOss3hfwFY6QOhbLfrL8J3uodUZfJDuoYoxF5bZsy3esFgciuKyuFFPeE+k00YJQHhAOi3yP2RGyNc2wDLZaQmtZcHVv3MBn9rsqPvs9WfwAoFfQLuUEAAA=", Required = true, Description = "JSON flow zipped with gzip and base64 encoded")]
            public string file { get; set; }

            /// <summary>
            /// The whole value must be 1 to 128 word characters (letters, digits or underscore).
            /// "SXA" passes, while "SX-A" fails on the hyphen, even though the follow request's
            /// origin below only caps the length at 128.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression("\\w{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "SXA", Required = true, Description = "Client identifier initied.")]
            public string origin { get; set; }

            /// <summary>
            /// The mode travels as a string code rather than an integer, and only the three listed
            /// strings are accepted.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new string[] { "0", "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = true, Description = "0:Remplace, 1:Ajout, 2:Erreur")]
            public string mode { get; set; }

            /// <summary>
            /// Twelve format identifiers are accepted. A format that is not in this array is
            /// rejected during validation even if later processing could read it, so the list and
            /// the Swagger description must grow together.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new string[] { "AFB120", "CAMT053", "AEB43", "MT940", "XRTCERG", "CAMT052", "MT942", "CAMT054", "AFB240", "CAMT086", "JSON", "PAIN002" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "AFB120", Required = true, Description = "Statement format")]
            public string format { get; set; }

            /// <summary>
            /// Statement type is a one-character string from "1" to "5"; the meaning of each code
            /// is given in the Swagger description.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new string[] { "1", "2", "3", "4", "5" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = true, Description = "1:Account Statement, 2:Intraday Statement, 3:Operation Statement, 4:Fees Statement, 5:Status Statement")]
            public string type { get; set; }

            /// <summary>
            /// Check flags are the strings "0" and "1", not booleans, so JSON true or false is not
            /// one of the listed values.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = true, Description = "0:Do not continuity check, 1:Do continuity check")]
            public string ctrlconti { get; set; }

            /// <summary>
            /// Same two-value string flag as ctrlconti, applied to the integrity check.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = true, Description = "0:Do not integrity check, 1:Do integrity check")]
            public string ctrlinte { get; set; }

            /// <summary>
            /// The initializer gives new instances "0". The member stays [Required], so an explicit
            /// null or empty string still fails validation.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = true, Description = "0:Do not anti-laundering check, 1:Do anti-laundering check")]
            public string ctrlantilaundering { get; set; } = "0";

            /// <summary>
            /// Defaults to "0" on construction in the same way as ctrlantilaundering, and is held
            /// to the same two codes.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = true, Description = "0:Do not mandate data check, 1:Do mandate data check")]
            public string ctrlmandate { get; set; } = "0";
        }

        /// <summary>
        /// Reply to an import post: idjob names the created job, and error is filled when the post
        /// fails.
        /// </summary>
        public class BsPostImportRep
        {
            /// <summary>
            /// This value is what a later BsFollowImportReq sends in its idjob member.
            /// </summary>
            public string idjob;
            public Erreur error;
        }
        #endregion

        #region DTSBSFollowImport

        /// <summary>
        /// Follow-up request: both members are required, and origin is limited only by length, not
        /// by the word-character pattern used when posting.
        /// </summary>
        public class BsFollowImportReq
        {
            /// <summary>
            /// Letters, digits and hyphens, 1 to 50 of them, across the whole value. A GUID in its
            /// usual text form is 36 characters (8+4+4+4+12 hex digits plus 4 hyphens), so it fits;
            /// braces would not pass.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression("[A-Za-z0-9\\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC", Required = true, Description = "It is an guid")]
            public string idjob { get; set; }

            /// <summary>
            /// StringLength caps the value at 128 characters but allows any characters, and
            /// [Required] rejects null or empty.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SXA", Required = true, Description = "Client identifier initied.")]
            public string origin { get; set; }
        }

        /// <summary>
        /// Follow reply with plain fields. Any of file, message or error may be null when the
        /// service does not set them.
        /// </summary>
        public class BsFollowImportRep
        {
            public string idjob;
            public Erreur error;
            public string file;
            public string message;
        }
        #endregion

        #region DTSBKSTMT
        /// <summary>
        /// Filter for the consolidated (group-level) balance list. None of its members is
        /// [Required], and DataAnnotations attributes other than Required accept null, so a filter
        /// with every member left null passes validation.
        /// </summary>
        public class AccountConsolidatedBalancesListFilter
        {
            /// <summary>
            /// Balance basis code as a string: "0" or "1" per the Swagger text.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = true, Description = "Balance type : 0 for transaction date, 1 for value date")]
            public string balancetype { get; set; }

            /// <summary>
            /// Optional origin, capped at 128 characters.
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SXA", Required = false, Description = "Origin")]
            public string origin { get; set; }

            /// <summary>
            /// ArrayElementMaxLength applies the 128-character limit to each entry of the list
            /// rather than to the list as a whole.
            /// </summary>
            [DataMember]
            [ArrayElementMaxLength(128, ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = new string[] { "BNP", "CA" }, Required = true, Description = "Bank list")]
            public List<string> banks { get; set; }

            /// <summary>
            /// Group names, each held to the same 128-character per-element limit as banks.
            /// </summary>
            [DataMember]
            [ArrayElementMaxLength(128, ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = new string[] { "GRP1", "GRP2" }, Required = true, Description = "Group list")]
            public List<string> groups { get; set; }

            /// <summary>
            /// Besides "0" and "1", the literal token "&lt;NONE&gt;", angle brackets included, is
            /// also an accepted value.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "<NONE>", "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Credit indicator : 0 (Debtor) or 1 (Creditor)")]
            public string creditindicator { get; set; }

            /// <summary>
            /// Up to 34 characters; per the Swagger text, the value may be a fragment of an account
            /// number rather than the full number.
            /// </summary>
            [DataMember]
            [StringLength(34, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "30001", Required = false, Description = "Exact or partial account number")]
            public string account { get; set; }

            /// <summary>
            /// Only the length is checked, so any string of up to three characters passes, for
            /// example "EU" as well as "EUR".
            /// </summary>
            [DataMember]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "EUR", Required = false, Description = "Currency account")]
            public string accountcurr { get; set; }

            /// <summary>
            /// Bank label text, capped at 255 characters.
            /// </summary>
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "Banque Nationale de Paris", Required = false, Description = "Bank description")]
            public string libbank { get; set; }

            /// <summary>
            /// Held as text, so the yyyy-MM-dd shape is a documented convention rather than
            /// something the member type enforces. The bound is exclusive, so "2020-11-20" leaves
            /// out balances dated on that day.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Balance date to (excluded) : yyyy-MM-dd for a date")]
            public string searchdateto { get; set; }

            /// <summary>
            /// A new instance starts with intraday transactions included; the value must be set to
            /// false to leave them out.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "true", Required = false, Description = "Use intraday transactions : true (default) or false")]
            public bool useintradays { get; set; } = true;
        }

        /// <summary>
        /// Paged, sorted request for consolidated balances. The filter may be omitted. bGetCount
        /// and bGetFiltersList default to false like any uninitialized bool.
        /// </summary>
        public class AccountConsolidatedBalancesListReq
        {
            /// <summary>
            /// Optional; when present, its own attributes are validated separately from this
            /// wrapper's paging and sorting values.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public AccountConsolidatedBalancesListFilter filter { get; set; }

            /// <summary>
            /// Asks for the total count returned in the response's totalRecords.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of statements : true or false (default)")]
            public bool bGetCount { get; set; }

            /// <summary>
            /// Asks for the origin, entity, bank and group lists that the response type can carry.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; }

            /// <summary>
            /// The sortedColumn value is checked against GROUP, NBACCOUNTS, CLOSINGAMOUNT and
            /// NEXTCLOSINGAMOUNT; an omitted value is GROUP, the documented default.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "GROUP", "NBACCOUNTS", "CLOSINGAMOUNT", "NEXTCLOSINGAMOUNT" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "GROUP", Required = false, Description = "Sorted column : GROUP (default), NBACCOUNTS, CLOSINGAMOUNT, NEXTCLOSINGAMOUNT")]
            public string sortedColumn { get; set; } = "GROUP";

            /// <summary>
            /// Two accepted values; a new instance starts at "DESC".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC, DESC (default)")]
            public string sortOrder { get; set; } = "DESC";

            /// <summary>
            /// 1 to 1000 rows per page, with 1000 as the initial value, so an unset page size takes
            /// the largest page allowed.
            /// </summary>
            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;

            /// <summary>
            /// Pages count from 1. With the caps of 1000 rows and 100000 pages, at most 100,000,000
            /// rows can be reached through paging.
            /// </summary>
            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;
        }

        /// <summary>
        /// Result page for the consolidated list. Apart from the page itself, it has slots for the
        /// count and for four lists of filter values.
        /// </summary>
        public class AccountConsolidatedBalancesListRep
        {
            public Erreur error;
            /// <summary>
            /// Items use the AccountConsolidatedBalance type from the DTSBANKSTATEMENT.ACCTSTMT
            /// library.
            /// </summary>
            public List<DTSBANKSTATEMENT.ACCTSTMT.AccountConsolidatedBalance> accountbalancelist;
            /// <summary>
            /// Plain int, so it reads 0 when the count is not filled.
            /// </summary>
            public int totalRecords;
            /// <summary>
            /// Origin, entity, bank and group value lists, each left null when not filled.
            /// </summary>
            public List<string> originlist;
            public List<string> entitylist;
            public List<string> banklist;
            public List<string> grouplist;
        }

        /// <summary>
        /// Consolidated history filter: balancetype, origin and group are [Required], while the
        /// date bounds and amount bounds are optional.
        /// </summary>
        public class AccountConsolidatedBalancesHistoFilter
        {
            /// <summary>
            /// Required here, unlike in the list filter, where a null basis passes.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = true, Description = "Balance type : 0 for transaction date, 1 for value date")]
            public string balancetype { get; set; }

            [DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SXA", Required = true, Description = "Origin")]
            public string origin { get; set; }

            /// <summary>
            /// [Required] rejects null or empty regardless of the Swagger metadata flag, which only
            /// affects the published documentation.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "GRPMAIN", Required = false, Description = "Group")]
            public string group { get; set; }

            /// <summary>
            /// Inclusive start paired with the exclusive end below. From "2020-11-19" to
            /// "2020-11-20" covers the single day 2020-11-19.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Balance date from : yyyy-MM-dd for a date")]
            public string searchdatefrom { get; set; }

            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Balance date to (excluded) : yyyy-MM-dd for a date")]
            public string searchdateto { get; set; }

            /// <summary>
            /// The amount is sent as a string, and the Range attribute over the full long span
            /// makes validation read it as a number. A null value skips the check.
            /// </summary>
            [DataMember]
            [Range(long.MinValue, long.MaxValue, ErrorMessage = "Please enter valid long Number")]
            [SwaggerWcfProperty(Example = "-2000", Required = false, Description = "Balance closing amount from")]
            public string searchclosbalfrom { get; set; }

            /// <summary>
            /// Upper closing-amount bound, held as a string and checked the same way as
            /// searchclosbalfrom.
            /// </summary>
            [DataMember]
            [Range(long.MinValue, long.MaxValue, ErrorMessage = "Please enter valid long Number")]
            [SwaggerWcfProperty(Example = "2000", Required = false, Description = "Balance closing amount to")]
            public string searchclosbalto { get; set; }

            /// <summary>
            /// Starts true on construction, as in the list filters.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "true", Required = false, Description = "Use intraday transactions : true (default) or false")]
            public bool useintradays { get; set; } = true;
        }

        /// <summary>
        /// History request: it has paging and a count flag but no sort members or filter-list flag.
        /// </summary>
        public class AccountConsolidatedBalancesHistoReq
        {
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public AccountConsolidatedBalancesHistoFilter filter { get; set; }

            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of statements : true or false (default)")]
            public bool bGetCount { get; set; }

            /// <summary>
            /// Same 1 to 1000 range and 1000 initial value as the list requests.
            /// </summary>
            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;

            /// <summary>
            /// Same 1 to 100000 page range, starting at page 1.
            /// </summary>
            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;
        }

        /// <summary>
        /// History result page with error, rows and count.
        /// </summary>
        public class AccountConsolidatedBalancesHistoRep
        {
            public Erreur error;
            /// <summary>
            /// Rows use AccountConsolidatedBalanceHisto from DTSBANKSTATEMENT.ACCTSTMT.
            /// </summary>
            public List<DTSBANKSTATEMENT.ACCTSTMT.AccountConsolidatedBalanceHisto> accountbalancelist;
            public int totalRecords;
        }

        /// <summary>
        /// Bank-level counterpart of the consolidated list filter. It has the same members and
        /// rules except that there is no groups list, and every member is optional.
        /// </summary>
        public class AccountBankBalancesListFilter
        {
            /// <summary>
            /// "0" or "1" as a string, and null also passes because the member is not [Required].
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = true, Description = "Balance type : 0 for transaction date, 1 for value date")]
            public string balancetype { get; set; }

            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SXA", Required = false, Description = "Origin")]
            public string origin { get; set; }

            /// <summary>
            /// Each bank entry may be at most 128 characters.
            /// </summary>
            [DataMember]
            [ArrayElementMaxLength(128, ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = new string[] { "BNP", "CA" }, Required = true, Description = "Bank list")]
            public List<string> banks { get; set; }

            /// <summary>
            /// Accepts "&lt;NONE&gt;" as well as "0" and "1", the same as the consolidated filter.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "<NONE>", "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Credit indicator : 0 (Debtor) or 1 (Creditor)")]
            public string creditindicator { get; set; }

            /// <summary>
            /// At most 34 characters; a partial number is allowed per the Swagger text.
            /// </summary>
            [DataMember]
            [StringLength(34, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "30001", Required = false, Description = "Exact or partial account number")]
            public string account { get; set; }

            /// <summary>
            /// Length check only, at most 3 characters.
            /// </summary>
            [DataMember]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "EUR", Required = false, Description = "Currency account")]
            public string accountcurr { get; set; }

            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "Banque Nationale de Paris", Required = false, Description = "Bank description")]
            public string libbank { get; set; }

            /// <summary>
            /// Exclusive upper date bound kept as yyyy-MM-dd text.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Balance date to (excluded) : yyyy-MM-dd for a date")]
            public string searchdateto { get; set; }

            /// <summary>
            /// A new instance includes intraday transactions.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "true", Required = false, Description = "Use intraday transactions : true (default) or false")]
            public bool useintradays { get; set; } = true;
        }

        /// <summary>
        /// Bank list request. Its sort choices are per bank instead of per group, and the paging
        /// limits are the same.
        /// </summary>
        public class AccountBankBalancesListReq
        {
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public AccountBankBalancesListFilter filter { get; set; }

            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of statements : true or false (default)")]
            public bool bGetCount { get; set; }

            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; }

            /// <summary>
            /// Five sort keys are accepted; a new instance sorts by "BANK".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "BANK", "LIBBANK", "NBACCOUNTS", "CLOSINGAMOUNT", "NEXTCLOSINGAMOUNT" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "BANK", Required = false, Description = "Sorted column : BANK (default), LIBBANK, NBACCOUNTS, CLOSINGAMOUNT, NEXTCLOSINGAMOUNT")]
            public string sortedColumn { get; set; } = "BANK";

            /// <summary>
            /// Two accepted values, with "DESC" as the initial value.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC, DESC (default)")]
            public string sortOrder { get; set; } = "DESC";

            /// <summary>
            /// Page size from 1 to 1000, with 1000 as the initial value.
            /// </summary>
            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;

            /// <summary>
            /// Page number from 1 to 100000, starting at 1.
            /// </summary>
            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;
        }

        /// <summary>
        /// Bank list reply. It has no grouplist, unlike the consolidated reply.
        /// </summary>
        public class AccountBankBalancesListRep
        {
            public Erreur error;
            /// <summary>
            /// Items use AccountBankBalance from DTSBANKSTATEMENT.ACCTSTMT.
            /// </summary>
            public List<DTSBANKSTATEMENT.ACCTSTMT.AccountBankBalance> accountbalancelist;
            /// <summary>
            /// Reads 0 when the count is not filled.
            /// </summary>
            public int totalRecords;
            /// <summary>
            /// Origin, entity and bank value lists, null when not filled.
            /// </summary>
            public List<string> originlist;
            public List<string> entitylist;
            public List<string> banklist;
        }

        /// <summary>
        /// Bank history filter with four [Required] members (balancetype, origin, bank and
        /// accountcurr), so a single bank and currency pair is always named.
        /// </summary>
        public class AccountBankBalancesHistoFilter
        {
            [DataMember]
            [Required]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Required = true, Description = "Balance type : 0 for transaction date, 1 for value date")]
            public string balancetype { get; set; }

            [DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SXA", Required = true, Description = "Origin")]
            public string origin { get; set; }

            [DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Bank")]
            public string bank { get; set; }

            /// <summary>
            /// Required and limited to three characters, so "EUR" passes and an empty value fails.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "EUR", Required = true, Description = "Currency account")]
            public string accountcurr { get; set; }

            /// <summary>
            /// Inclusive start of the date window, as yyyy-MM-dd text.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Balance date from : yyyy-MM-dd for a date")]
            public string searchdatefrom { get; set; }

            /// <summary>
            /// Exclusive end of the date window.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Balance date to (excluded) : yyyy-MM-dd for a date")]
            public string searchdateto { get; set; }

            /// <summary>
            /// A numeric string within the long span; null skips the check.
            /// </summary>
            [DataMember]
            [Range(long.MinValue, long.MaxValue, ErrorMessage = "Please enter valid long Number")]
            [SwaggerWcfProperty(Example = "-2000", Required = false, Description = "Balance closing amount from")]
            public string searchclosbalfrom { get; set; }

            /// <summary>
            /// Upper amount bound, checked like searchclosbalfrom.
            /// </summary>
            [DataMember]
            [Range(long.MinValue, long.MaxValue, ErrorMessage = "Please enter valid long Number")]
            [SwaggerWcfProperty(Example = "2000", Required = false, Description = "Balance closing amount to")]
            public string searchclosbalto { get; set; }

            /// <summary>
            /// Intraday transactions are included unless this is set to false.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "true", Required = false, Description = "Use intraday transactions : true (default) or false")]
            public bool useintradays { get; set; } = true;
        }
        #endregion
    }
}

/*
 * Defines the request, filter and reply shapes that the BKSTMT service takes in and hands back for
 * bank-statement operation notifications. They are grouped by query: consolidated history, bank
 * list, bank history, account list, notification types and account history. Each request wraps an
 * optional nested filter with paging, and some add count, sort and filter-list switches.
 * DataAnnotations and DevTrends.WCFDataAnnotations attributes carry the rules for incoming values,
 * while SwaggerWcf attributes describe the fields for the published API. Replies pair an Erreur
 * slot with a list of OPESTMT row types and a record count, and the classes hold no logic or
 * shared state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Security;
using System.Web;
using System.ServiceModel;
using UMAPILib;
using System.Data.SqlClient;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Description;
using System.Runtime.Serialization;
using DevTrends.WCFDataAnnotations;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Sage.SCDTSCommonLib;
using CYVOVO;
using DTSBANKSTATEMENT;
using static DTSBANKSTATEMENT.OPESTMT;
using System.IO.Compression;
using SwaggerWcf.Attributes;
using System.ComponentModel;

namespace TorsaTo
{
    public partial class BKSTMT : IBKSTMT
    {
        #region OPERATIONS CONSOLIDATED NOTIFICATIONS HISTO

        /// <summary>
        /// Operations consolidated notifications histo filter
        /// </summary>
        public partial class OperationConsolidatedNotificationsHistoFilter
        {
            /// <summary>
            /// Upper date bound kept as text; the DataType attribute labels it a date-time without
            /// parsing it, so the yyyy-MM-dd form is conveyed to callers through the Swagger
            /// example.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Required = false, Example = "2020-11-20", Description = "Creation date to (excluded) : yyyy-MM-dd for a date")]
            public string searchdateto { get; set; }

            /// <summary>
            /// A string flag, not a bool: EnsureElementInList limits it to the two strings "0" and
            /// "1", so a JSON true or "true" is not among the listed values.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Example = "1", Description = "With pending status : 1 for true or 0 for false (default)")]
            public string withpendingstatus { get; set; }

            /// <summary>
            /// Same "0"/"1" string convention as withpendingstatus; unlike that flag, its Swagger
            /// text names no default.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Example = "1", Description = "With information status : 1 for true or 0 for false")]
            public string withinfostatus { get; set; }
        }

        /// <summary>
        /// Operations consolidated notifications histo request
        /// </summary>
        public class OperationConsolidatedNotificationsHistoReq
        {
            /// <summary>
            /// Optional nested criteria; the request itself carries only the count switch and
            /// paging.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public OperationConsolidatedNotificationsHistoFilter filter { get; set; }

            /// <summary>
            /// Count switch whose result has a home in totalRecords of the matching reply; an
            /// omitted bool stays false.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "false", Description = "Get number of statements : true or false (default)")]
            public bool bGetCount { get; set; }

            /// <summary>
            /// Set to 1000 on construction, the top of its Range of 1 to 1000, so a value of 0 or
            /// 1001 fails validation.
            /// </summary>
            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Required = false, Example = "100", Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000; // 1000 max

            /// <summary>
            /// Pages are counted from 1, with 1 set on construction; Range caps it at 100000, so 0
            /// or a negative page fails.
            /// </summary>
            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Required = false, Example = "1", Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1; // 1 default
        }

        /// <summary>
        /// Operations consolidated notifications histo reply
        /// </summary>
        public class OperationConsolidatedNotificationsHistoRep
        {
            /// <summary>
            /// Error slot of the reply; like the other reply members it is a plain public field
            /// with no DataMember attribute.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Notification list
            /// </summary>
            public List<OPESTMT.OperationConsolidatedNotificationHisto> operationnotificationlist;
            /// <summary>
            /// Notification list number
            /// </summary>
            public int totalRecords;
        }

        #endregion
        #region OPERATIONS BANK NOTIFICATIONS LIST

        /// <summary>
        /// Operations bank notifications list filter
        /// </summary>
        public class OperationBankNotificationsListFilter
        {
            /// <summary>
            /// Optional single origin code up to 128 characters, whereas banks below takes several
            /// values.
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Example = "SXA", Description = "Origin")]
            public string origin { get; set; }

            /// <summary>
            /// Bank codes as a list, bounded through ArrayElementMaxLength(128), the same 128 limit
            /// StringLength puts on origin.
            /// </summary>
            [DataMember]
            [ArrayElementMaxLength(128, ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Example = new string[] { "BNP", "CA" }, Description = "Bank list")]
            public List<string> banks { get; set; }

            /// <summary>
            /// Account text up to 34 characters; the Swagger description allows an exact or partial
            /// number, so a fragment such as "30001" is valid input.
            /// </summary>
            [DataMember]
            [StringLength(34, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Example = "30001", Description = "Exact or partial account number")]
            public string account { get; set; }

            /// <summary>
            /// Currency code capped at 3 characters with no minimum, so "EUR" and "EU" pass
            /// StringLength while "EURO" does not.
            /// </summary>
            [DataMember]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Example = "EUR", Description = "Currency account")]
            public string accountcurr { get; set; }

            /// <summary>
            /// Free-text bank label up to 255 characters, the widest limit in this filter.
            /// </summary>
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Example = "Banque Nationale de Paris", Description = "Bank description")]
            public string libbank { get; set; }

            /// <summary>
            /// MinimumLength equals the maximum, so a type given here must be exactly 12
            /// characters, as in "000500010000"; StringLength treats null as valid, which keeps the
            /// field optional.
            /// </summary>
            [DataMember]
            [StringLength(12, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.", MinimumLength = 12)]
            [SwaggerWcfProperty(Required = false, Example = "000500010000", Description = "Type (in dts_cbidesc.json)")]
            public string type { get; set; }

            /// <summary>
            /// "0"/"1" string flag, following the same rule as in the consolidated history filter.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Example = "1", Description = "With pending status : 1 for true or 0 for false (default)")]
            public string withpendingstatus { get; set; }

            /// <summary>
            /// Same convention; any string besides "0" and "1" falls outside the
            /// EnsureElementInList set.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Example = "1", Description = "With information status : 1 for true or 0 for false")]
            public string withinfostatus { get; set; }
        }

        /// <summary>
        /// Operations bank notifications request
        /// </summary>
        public class OperationBankNotificationsListReq
        {
            /// <summary>
            /// Optional criteria covering origin, banks, account, currency, label, type and the two
            /// status flags.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public OperationBankNotificationsListFilter filter { get; set; }

            /// <summary>
            /// Count switch; the total has its slot in totalRecords of
            /// OperationBankNotificationsListRep.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "false", Description = "Get number of statements : true or false (default)")]
            public bool bGetCount { get; set; }

            /// <summary>
            /// Asks for the lists of available choices, which the reply carries in originlist,
            /// entitylist and banklist.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "false", Description = "Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; }

            /// <summary>
            /// Sort key restricted to ten column names, with "BANK" set on construction; "ACCOUNT"
            /// is not in this set even though the account list request accepts it.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] {"BANK", "LIBBANK", "ORIGIN", "NBACCOUNTS"
                , "CREATIONDATE", "NBTYPE", "NBOPE", "TOTDEBIT", "TOTCREDIT", "CORRDOM" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Example = "BANK",
                Description = "Sorted column : BANK (default), LIBBANK, ORIGIN, NBACCOUNTS, CREATIONDATE, NBTYPE, NBOPE, TOTDEBIT, TOTCREDIT, CORRDOM")]
            public string sortedColumn { get; set; } = "BANK";

            /// <summary>
            /// Only "ASC" or "DESC", upper case as listed, with "DESC" set on construction.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Example = "ASC", Description = "Sort order : ASC, DESC (default)")]
            public string sortOrder { get; set; } = "DESC"; // DESC default

            /// <summary>
            /// Same paging bounds as the other requests: 1 to 1000 rows per page, 1000 on
            /// construction.
            /// </summary>
            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Required = false, Example = "100", Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000; // 1000 max

            /// <summary>
            /// Page number from 1 to 100000, initialized to 1.
            /// </summary>
            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Required = false, Example = "1", Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1; // 1 default
        }

        /// <summary>
        /// Operations bank notifications reply
        /// </summary>
        public class OperationBankNotificationsListRep
        {
            /// <summary>
            /// Error slot; the remaining fields hold the rows, their total and the three filter
            /// choice lists.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Notification list
            /// </summary>
            public List<OPESTMT.OperationBankNotification> operationnotificationlist;
            /// <summary>
            /// Notification list number
            /// </summary>
            public int totalRecords;
            /// <summary>
            /// Origin list
            /// </summary>
            public List<string> originlist;
            /// <summary>
            /// Entity list
            /// </summary>
            public List<string> entitylist;
            /// <summary>
            /// Bank list
            /// </summary>
            public List<string> banklist;
        }

        #endregion
        #region OPERATIONS BANK NOTIFICATIONS HISTO

        /// <summary>
        /// Operations bank notifications histo filter
        /// </summary>
        public class OperationBankNotificationsHistoFilter
        {
            /// <summary>
            /// Unlike the bank list filter, origin is mandatory here: Required rejects null and, by
            /// default, an empty string, besides the 128-character limit.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Example = "SXA", Description = "Origin")]
            public string origin { get; set; }

            /// <summary>
            /// One bank rather than a list; required and up to 128 characters, it forms with origin
            /// and accountcurr the three mandatory keys of this filter.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Example = "BNP", Description = "Bank")]
            public string bank { get; set; }

            /// <summary>
            /// Required currency code of at most 3 characters, such as "EUR".
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Example = "EUR", Description = "Currency account")]
            public string accountcurr { get; set; }

            /// <summary>
            /// Optional lower date bound as yyyy-MM-dd text; the DataType attribute does not parse
            /// it.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Required = false, Example = "2020-11-19", Description = "Creation date from : yyyy-MM-dd for a date")]
            public string searchdatefrom { get; set; }

            /// <summary>
            /// Optional upper bound, described as excluded, so from "2020-11-19" to "2020-11-20"
            /// describes the single day 2020-11-19.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Required = false, Example = "2020-11-20", Description = "Creation date to (excluded) : yyyy-MM-dd for a date")]
            public string searchdateto { get; set; }

            /// <summary>
            /// "0"/"1" string flag; the Swagger text gives "0" as the default meaning.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Example = "1", Description = "With pending status : 1 for true or 0 for false (default)")]
            public string withpendingstatus { get; set; }

            /// <summary>
            /// Same "0"/"1" convention for the information status.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Example = "1", Description = "With information status : 1 for true or 0 for false")]
            public string withinfostatus { get; set; }
        }

        /// <summary>
        /// Operations bank notifications request
        /// </summary>
        public class OperationBankNotificationsHistoReq
        {
            /// <summary>
            /// Holds the required origin, bank and currency keys plus the optional date range and
            /// status flags.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public OperationBankNotificationsHistoFilter filter { get; set; }

            /// <summary>
            /// Count switch matching totalRecords in OperationBankNotificationsHistoRep.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "false", Description = "Get number of statements : true or false (default)")]
            public bool bGetCount { get; set; }

            /// <summary>
            /// Page size from 1 to 1000, set to 1000 on construction.
            /// </summary>
            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Required = false, Example = "100", Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000; // 1000 max

            /// <summary>
            /// Page number from 1 to 100000, set to 1 on construction.
            /// </summary>
            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Required = false, Example = "1", Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1; // 1 default
        }

        /// <summary>
        /// Operations bank notifications reply
        /// </summary>
        public class OperationBankNotificationsHistoRep
        {
            /// <summary>
            /// Error slot for the bank history reply, next to its rows and total.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Notification list
            /// </summary>
            public List<OPESTMT.OperationBankNotificationHisto> operationnotificationlist;
            /// <summary>
            /// Notification list number
            /// </summary>
            public int totalRecords;
        }
        #endregion

        #region OPERATIONS NOTIFICATIONS LIST

        /// <summary>
        /// Operations notifications list filter
        /// </summary>
        public class OperationNotificationsListFilter
        {
            /// <summary>
            /// Optional single origin up to 128 characters; entities, banks and groups below take
            /// lists instead.
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Example = "SXA", Description = "Origin")]
            public string origin { get; set; }

            /// <summary>
            /// Entity names as a list, bounded through ArrayElementMaxLength(128).
            /// </summary>
            [DataMember]
            [ArrayElementMaxLength(128, ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Example = new string[] { "SAGE", "NORDA" }, Description = "Entity list")]
            public List<string> entities { get; set; }

            /// <summary>
            /// Bank codes as a list, with the same 128 bound as entities.
            /// </summary>
            [DataMember]
            [ArrayElementMaxLength(128, ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Example = new string[] { "BNP", "CA" }, Description = "Bank list")]
            public List<string> banks { get; set; }

            /// <summary>
            /// Group codes as a list, again bounded through ArrayElementMaxLength(128).
            /// </summary>
            [DataMember]
            [ArrayElementMaxLength(128, ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Example = new string[] { "GRP1", "GRP2" }, Description = "Group list")]
            public List<string> groups { get; set; }

            /// <summary>
            /// Exact or partial account text up to 34 characters, such as the prefix "30001".
            /// </summary>
            [DataMember]
            [StringLength(34, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Example = "30001", Description = "Exact or partial account number")]
            public string account { get; set; }

            /// <summary>
            /// Currency code of at most 3 characters with no minimum length.
            /// </summary>
            [DataMember]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Example = "EUR", Description = "Currency account")]
            public string accountcurr { get; set; }

            /// <summary>
            /// Account label, unlike the bank list filter which takes a bank label; up to 255
            /// characters.
            /// </summary>
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Example = "BNP SAGE Account", Description = "Account description")]
            public string libaccount { get; set; }

            /// <summary>
            /// Exactly 12 characters when present, because MinimumLength and the maximum are both
            /// 12; null passes StringLength.
            /// </summary>
            [DataMember]
            [StringLength(12, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.", MinimumLength = 12)]
            [SwaggerWcfProperty(Required = false, Example = "000500010000", Description = "Type (in dts_cbidesc.json)")]
            public string type { get; set; }

            /// <summary>
            /// "0"/"1" string flag for pending status.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Example = "1", Description = "With pending status : 1 for true or 0 for false (default)")]
            public string withpendingstatus { get; set; }

            /// <summary>
            /// "0"/"1" string flag for information status.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Example = "1", Description = "With information status : 1 for true or 0 for false")]
            public string withinfostatus { get; set; }

            /// <summary>
            /// First date comparison accepts all five operators, so with searchdate1 it can state
            /// an exact day with "=" or an open bound with "&lt;", "&lt;=", "&gt;" or "&gt;=".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "=", "<", "<=", ">", ">=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Example = ">", Description = "Creation date 1 type")]
            public string searchdate1type { get; set; }

            /// <summary>
            /// Date compared through searchdate1type, such as "&gt;" with "2020-11-19"; kept as
            /// text and not parsed by the DataType attribute.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Required = false, Example = "2020-11-19", Description = "Creation date 1")]
            public string searchdate1 { get; set; }

            /// <summary>
            /// Second comparison is limited to "&lt;" or "&lt;=", so it can only cap the dates from
            /// above; with searchdate1type "&gt;=" the pair describes a closed range.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "<", "<=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Example = "<=", Description = "Creation date 2 type")]
            public string searchdate2type { get; set; }

            /// <summary>
            /// Upper date for searchdate2type; for example "&gt;=" "2020-11-19" then "&lt;="
            /// "2020-11-20" spans two days.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Required = false, Example = "2020-11-19", Description = "Creation date 2")]
            public string searchdate2 { get; set; }
        }

        /// <summary>
        /// Operations notifications list request
        /// </summary>
        public class OperationNotificationsListReq
        {
            /// <summary>
            /// Optional criteria with entity, bank and group lists, account fields, type, flags and
            /// two date comparisons.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public OperationNotificationsListFilter filter { get; set; }

            /// <summary>
            /// Count switch matching totalRecords in OperationNotificationsListRep.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "false", Description = "Get number of statements : true or false (default)")]
            public bool bGetCount { get; set; }

            /// <summary>
            /// Asks for the choice lists, which the reply carries in originlist, entitylist and
            /// banklist.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "false", Description = "Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; }

            /// <summary>
            /// Ten accepted column names with "ACCOUNT" set on construction; "DESCRIPTION" and
            /// "ENTITY" are valid here, while "LIBBANK", "ORIGIN" and "NBACCOUNTS" are valid only
            /// for the bank list request.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] {"ACCOUNT", "DESCRIPTION", "ENTITY", "BANK", "CREATIONDATE"
                , "NBTYPE", "NBOPE", "TOTDEBIT", "TOTCREDIT", "CORRDOM" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Example = "ACCOUNT",
                Description = "Sorted column : ACCOUNT (default), DESCRIPTION, ENTITY, BANK, CREATIONDATE, NBTYPE, NBOPE, TOTDEBIT, TOTCREDIT, CORRDOM")]
            public string sortedColumn { get; set; } = "ACCOUNT";

            /// <summary>
            /// "ASC" or "DESC" only, with "DESC" set on construction.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Example = "ASC", Description = "Sort order : ASC, DESC (default)")]
            public string sortOrder { get; set; } = "DESC"; // DESC default

            /// <summary>
            /// Page size from 1 to 1000, set to 1000 on construction.
            /// </summary>
            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Required = false, Example = "100", Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000; // 1000 max

            /// <summary>
            /// Page number from 1 to 100000, set to 1 on construction.
            /// </summary>
            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Required = false, Example = "1", Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1; // 1 default
        }

        /// <summary>
        /// Operations notifications reply
        /// </summary>
        public class OperationNotificationsListRep
        {
            /// <summary>
            /// Error slot for the account list reply, beside the rows, total and filter choice
            /// lists.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Notification list
            /// </summary>
            public List<OPESTMT.OperationNotification> operationnotificationlist;
            /// <summary>
            /// Notification list number
            /// </summary>
            public int totalRecords;
            /// <summary>
            /// Origin list
            /// </summary>
            public List<string> originlist;
            /// <summary>
            /// Entity list
            /// </summary>
            public List<string> entitylist;
            /// <summary>
            /// Bank list
            /// </summary>
            public List<string> banklist;
        }

        #endregion
        #region NOTIFICATIONS TYPES

        /// <summary>
        /// Operations notifications types filter
        /// </summary>
        public class OperationNotificationsTypesFilter
        {
            /// <summary>
            /// Required origin up to 128 characters; Required rejects null and, by default, an
            /// empty string.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Example = "SXA", Description = "Origin")]
            public string origin { get; set; }

            /// <summary>
            /// Required full account number; the 23-character example fits inside the 34-character
            /// limit.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(34, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Example = "10107004710034071228731", Description = "Account number")]
            public string account { get; set; }

            /// <summary>
            /// Required currency code of at most 3 characters.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Example = "EUR", Description = "Currency account")]
            public string accountcurr { get; set; }

            /// <summary>
            /// Required single creation day rather than a range, written as yyyy-MM-dd text and not
            /// parsed by DataType.
            /// </summary>
            [DataMember]
            [Required]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Required = true, Example = "2020-11-19", Description = "Creation date : yyyy-MM-dd for a date")]
            public string creationdate { get; set; }

            /// <summary>
            /// Optional type that must be exactly 12 characters when given, because both length
            /// bounds are 12.
            /// </summary>
            [DataMember]
            [StringLength(12, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.", MinimumLength = 12)]
            [SwaggerWcfProperty(Required = false, Example = "000500010000", Description = "Type (in dts_cbidesc.json)")]
            public string type { get; set; }

            /// <summary>
            /// "0"/"1" string flag for pending status.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Example = "1", Description = "With pending status : 1 for true or 0 for false (default)")]
            public string withpendingstatus { get; set; }

            /// <summary>
            /// "0"/"1" string flag for information status.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Example = "1", Description = "With information status : 1 for true or 0 for false")]
            public string withinfostatus { get; set; }
        }

        /// <summary>
        /// Operations notifications types request
        /// </summary>
        public class OperationNotificationsTypesReq
        {
            /// <summary>
            /// Holds the required origin, account, currency and creation day plus optional type and
            /// flags.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public OperationNotificationsTypesFilter filter { get; set; }

            /// <summary>
            /// Count switch matching totalRecords in OperationNotificationsTypesRep.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Example = "false", Description = "Get number of statements : true or false (default)")]
            public bool bGetCount { get; set; }

            /// <summary>
            /// Page size from 1 to 1000, set to 1000 on construction.
            /// </summary>
            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Required = false, Example = "100", Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000; // 1000 max

            /// <summary>
            /// Page number from 1 to 100000, set to 1 on construction.
            /// </summary>
            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Required = false, Example = "1", Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1; // 1 default
        }

        /// <summary>
        /// Operations notifications types reply
        /// </summary>
        public class OperationNotificationsTypesRep
        {
            /// <summary>
            /// Error slot for the types reply; its list holds OPESTMT.OperationNotificationType
            /// rows.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Notification list
            /// </summary>
            public List<OPESTMT.OperationNotificationType> operationnotificationlist;
            /// <summary>
            /// Notification list number
            /// </summary>
            public int totalRecords;
        }

        #endregion
        #region OPERATIONS NOTIFICATIONS HISTO

        /// <summary>
        /// Operations notifications histo filter
        /// </summary>
        public partial class OperationNotificationsHistoFilter
        {
            /// <summary>
            /// Required origin up to 128 characters, one of the three mandatory keys with account
            /// and accountcurr.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Example = "SXA", Description = "Origin")]
            public string origin { get; set; }

            /// <summary>
            /// Required account number up to 34 characters, a full number rather than a fragment.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(34, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Example = "10107004710034071228731", Description = "Account number")]
            public string account { get; set; }

            /// <summary>
            /// Required currency code of at most 3 characters, such as "EUR".
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Example = "EUR", Description = "Currency account")]
            public string accountcurr { get; set; }

            /// <summary>
            /// Optional lower date bound as yyyy-MM-dd text; the DataType attribute only labels it.
            /// </summary>
            [DataMember]
            [DataType(DataType.DateTime)]
            [SwaggerWcfProperty(Required = false, Example = "2020-11-19", Description = "Creation date from : yyyy-MM-dd for a date")]
            public string searchdatefrom { get; set; }
        }
        #endregion
    }
}

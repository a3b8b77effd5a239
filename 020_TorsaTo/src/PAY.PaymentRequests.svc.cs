/*
 * Defines the request and reply data contracts that the partial PAY service uses for its
 * payment-control endpoints. These cover posting a transaction file to control, following a
 * control job, listing, reading, deleting and relaunching control jobs, listing prevision codes,
 * and listing, creating and updating workflows. The file holds no logic. Request types carry
 * DataAnnotations validators, custom list checks and Swagger metadata, and property initializers
 * supply defaults for omitted fields. Reply types expose public fields, and every one carries an
 * Erreur field for failures next to its result data.
 */
using System;
using System.Collections.Generic;
using DTSPAYMENT;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Sage.SCDTSCommonLib;
using SwaggerWcf.Attributes;

namespace TorsaTo
{
    public partial class PAY : IPAY
    {
        #region Classes
        public partial class FrpSessionConnInfoReq
        {
            /// <summary>
            /// RegularExpressionAttribute only passes when the match covers the whole value. So
            /// "405" is accepted, while "40a" or a 17-digit value is rejected. The default "0"
            /// already satisfies the pattern, so an omitted value still validates.
            /// </summary>
            [DataMember]
            [RegularExpression(@"[0-9]{1,16}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = false, Description = "Id File For Payment.", Example = "405")]
            public string payidfile { get; set; } = "0";
            /// <summary>
            /// Three values are accepted, and the Swagger description maps each one to a
            /// destination. When the caller omits the field, the initializer makes the request
            /// target "PARAPH".
            /// </summary>
            [DataMember]
            [EnsureElementInList("PARAPH", "AF", "FRPSIGN", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "PARAPH: to send file to SigningBook , AF : to send file to Antifraud , FRPSIGN : to send file to frpsign", Example = "PARAPH")]
            public string send { get; set; } = "PARAPH";
        }
        /// <summary>
        /// Reply for the session/connection lookup. All three codes are plain strings, and error is
        /// a public field rather than a property like the request members.
        /// </summary>
        public class FrpSessionConnInfoRep
        {
            public string sessioncode { get; set; }
            public string connectioncode { get; set; }
            public string paraphfileid { get; set; }

            public Erreur error;
        }
        #endregion
        #region Payment
        #region PayPostTrnToCtrl
        #region Classes
        #endregion

        /// <summary>
        /// The idjob returned here matches the hyphenated alphanumeric pattern that
        /// FollowTrnCrtlReq.idjob and the paysecidjob fields accept. A GUID-shaped id like the
        /// Swagger examples (36 characters) fits their 50-character limit.
        /// </summary>
        public class PayPostTrnToCtrlRep
        {
            //Erreur
            public Erreur error;

            public string idjob;
        }

        /// <summary>
        /// Request to submit a file for control. Only origin, mode and format are marked Required;
        /// file, fileid, provider and rule may be left out.
        /// </summary>
        public class PayPostTrnToCtrlReq
        {
            /// <summary>
            /// The character class is the standard base64 alphabet and must cover the entire value.
            /// As a result, line breaks, spaces, or the URL-safe "-" and "_" characters make
            /// validation fail. A null or empty value passes this attribute because it is not
            /// Required.
            /// </summary>
            [DataMember]
            [RegularExpression(@"[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]   //add the ="=" in the list of allowed characters to receive the encoded files
            [SwaggerWcfProperty(Required = false, Description = "JSON flow zipped with gzip and base64 encoded", Example = "H4sICCcIEVsAC3Z0c19vay5qc29uAI2UX2vCMBTF3wW/Q+nz2PrP1u0t1lYCW3WpgjD2EGuUgE0ljTCRffcl7XRWltrz0kv5nZubkzYno98zDMOcc8xKnAlaMPPF+KjfSp0u1Q01P+6JJM05ioD5cA3BsjxQtgVbwsQIhgoCEwRjNJu5rttkx2QlCt4JhYwKioXsPMNcHBOcV+unYBIZMQJJGN3h1dR4B9fKZTuuN/CD4XOrJywOTHD5WFdLxei/4dUgduskNdepGcgy0RmstxKjwLeVHCX3T56nM57Pzm4CI8LIhmYU82a66QzARIvejBulTTLkZE1/Y2rreOY6tgPb8weTTidRlL6B5XKpRbs2vYQapUNvIKUiDQL/Ir1Pk+nVHwNyNYViBpbUo2XdQcckozneJSvlcbRwVW4IF+GBc8KyY7WBBdIaEJG0BOss3hfwFY6QOhbLfrL8J3uodUZfJDuoYoxF5bZsy3esFgciuKyuFFPeE+k00YJQHhAOi3yP2RGyNc2wDLZaQmtZcHVv3MBn9rsqPvs9WfwAoFfQLuUEAAA=")]
            public string file { get; set; }
            /// <summary>
            /// Letters, digits and hyphens only, 1 to 50 characters. A braced GUID such as
            /// "{37166A42-...}" is rejected because of the braces.
            /// </summary>
            [DataMember]
            [RegularExpression(@"[A-Za-z0-9\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = false, Description = "It is an guid", Example = "37166A42-B400-4672-9F4B-54065E3825DC")]
            public string fileid { get; set; }
            /// <summary>
            /// \w in .NET matches Unicode letters, digits and underscore, so "SXA" or "SXA_1" pass
            /// but "SXA-1" fails. The field is Required, so null or empty is refused before the
            /// pattern applies.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"\w{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "Client identifier", Example = "SXA")]
            public string origin { get; set; }
            /// <summary>
            /// Mode is sent as the strings "0" and "1". PaySecJobListFilter.ctrlmodel uses "1" and
            /// "2" for internal and external instead, so the two codes must not be copied between
            /// them.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = true, Description = "Control mode:  0:Internal, 1:External ", Example = "1")]
            public string mode { get; set; }
            /// <summary>
            /// Same \w rule as origin, capped at 50 characters. "JSON" passes, but a format
            /// containing a hyphen or dot does not.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"\w{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "Data format of the file to be checked", Example = "JSON")]
            public string format { get; set; }
            /// <summary>
            /// The accepted codes are not contiguous ("0", "1", "100"). They also differ from the
            /// filter's provider codes, where "1" and "2" are used, so a value valid here may mean
            /// a different provider in a list filter.
            /// </summary>
            [DataMember]
            [EnsureElementInList("0", "1", "100", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Provider to be used : 0:Trustpair, 1:SisId, 100:SAGE", Example = "0")]
            public string provider { get; set; }
            /// <summary>
            /// The trailing empty alternative lets the pattern match an empty string. Because the
            /// match must cover the whole value, "1" passes, "" passes, and "12" fails.
            /// </summary>
            [DataMember]
            [RegularExpression(@"\d{1,1}|", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = false, Description = "Rule id from Antifraude module that to be used for data control", Example = "1")]
            public string rule { get; set; }
        }
        #endregion
        #region FollowTrnCrtl
        #region Classes
        /// <summary>
        /// Reply for following a control job. Besides the job id and error it returns file, message
        /// and tkmessage as opaque strings.
        /// </summary>
        public class FollowTrnCrtlRep
        {
            public string idjob;

            public Erreur error;

            public string file;

            public string message;

            public string tkmessage;
        }

        /// <summary>
        /// Request to follow one job. Both idjob and origin are Required.
        /// </summary>
        public class FollowTrnCrtlReq
        {
            [DataMember]
            [Required]
            [RegularExpression(@"[A-Za-z0-9\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "It is an guid", Example = "37166A42-B400-4672-9F4B-54065E3825DC")]
            public string idjob { get; set; }
            /// <summary>
            /// Only length is checked here, up to 128 characters of any kind.
            /// PayPostTrnToCtrlReq.origin also restricts characters with \w, so a value accepted
            /// here can still be refused there.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Client identifier", Example = "SXA")]
            public string origin { get; set; }
        }
        #endregion
        #endregion
        #region PaySecJobList
        #region Classes
        /// <summary>
        /// Optional filters for the job list. Each one is a string code checked against a fixed
        /// set, and a null member is simply not set on the request.
        /// </summary>
        public class PaySecJobListFilter
        {
            [DataMember]
            [RegularExpression(@"[A-Za-z0-9\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = false, Description = "Filter by Id Job.", Example = "37166A42-B400-4672-9F4B-54065E3825DC")]
            public string idjob { get; set; }
            /// <summary>
            /// Status codes run "1" to "3" in the order given by the Swagger description.
            /// </summary>
            [DataMember]
            [EnsureElementInList("1", "2", "3", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Filter by Status : 1 for in progress, 2 for Completed with error, 3 for Completed with success.", Example = "1")]
            public string statusjob { get; set; }
            /// <summary>
            /// Seven period codes are accepted. Codes "2" to "4" are rolling ranges (7 days, 30
            /// days, 12 months), and "5" to "7" are calendar periods (this week, month, year).
            /// </summary>
            [DataMember]
            [EnsureElementInList("1", "2", "3", "4", "5", "6", "7", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "filter by creation datetime period : 1 for today, 2 for the last 7 days, 3 for the last 30 days, 4 for the 12 last months, 5 for this week, 6 for this month, 7 for this year", Example = "1")]
            public string periodjob { get; set; }
            [DataMember]
            [EnsureElementInList("1", "2", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Filter by ctrl model : 1 for internal, 2 for external.", Example = "1")]
            public string ctrlmodel { get; set; }
            [DataMember]
            [EnsureElementInList("1", "2", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Filter by Provider : 1 for Trustpair, 2 for SisId.", Example = "1")]
            public string provider { get; set; }
        }
        /// <summary>
        /// Reply for a job list page. paysecjoblist holds DTSPAYMENT.PaySecJob items, and
        /// totalRecords is a separate integer alongside them.
        /// </summary>
        public class PaySecJobListRep
        {
            public Erreur error;

            public List<DTSPAYMENT.PaySecJob> paysecjoblist;

            public int totalRecords;
        }

        public class PaySecJobListReq
        {
            /// <summary>
            /// The initializer defaults the sort column to "datecrea" when the caller omits it.
            /// Only the three listed names are accepted.
            /// </summary>
            [DataMember]
            [EnsureElementInList("idjob", "status", "datecrea", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Sorted column : idjob (default), status, datecrea", Example = "idjob")]
            public string sortedColumn { get; set; } = "datecrea";
            /// <summary>
            /// The default is "desc", so combined with the default column an empty request lists
            /// the most recent creation dates first.
            /// </summary>
            [DataMember]
            [EnsureElementInList("asc", "desc", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Sort order : asc, desc (default)", Example = "asc")]
            public string sortOrder { get; set; } = "desc";
            /// <summary>
            /// Range is inclusive. 1 and 1000 are valid, 0 or 1001 fail, and the default 1000 sits
            /// at the upper bound.
            /// </summary>
            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Required = false, Description = "Page size : from 1 to 1000 (default)", Example = "100")]
            public int pageSize { get; set; } = 1000;
            /// <summary>
            /// Inclusive range starting at 1, so pages are 1-based. The default 1 requests the
            /// first page.
            /// </summary>
            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Required = false, Description = "Page number : from 1 (default) to 100000", Example = "1")]
            public int currentPage { get; set; } = 1;

            /// <summary>
            /// Defaults to false when omitted.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Get filters lists : true or false (default)", Example = "false")]
            public bool bGetFiltersList { get; set; } = false;

            /// <summary>
            /// Null by default, meaning no filter object is sent unless the caller supplies one.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public PaySecJobListFilter filter { get; set; } = null;
        }
        #endregion
        #endregion
        #region PaySecJsonFlowRequest
        #region Classes
        /// <summary>
        /// Reply carrying the request-side JSON flow of a job as a string, together with idjob and
        /// error.
        /// </summary>
        public class PaySecJsonFlowRequestRep
        {
            public Erreur error;

            public string idjob;
            public string jsonflowreq;
        }

        /// <summary>
        /// Required job id, using the same hyphenated alphanumeric 1 to 50 character pattern as the
        /// other job ids in this file.
        /// </summary>
        public class PaySecJsonFlowRequestReq
        {
            [Required]
            [DataMember]
            [RegularExpression(@"[A-Za-z0-9\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "Id Job For Payment Check.", Example = "37166A42-B400-4672-9F4B-54065E3825DC")]
            public string paysecidjob { get; set; }
        }
        #endregion
        #endregion PaySecJsonFlowRequest

        #region PaySecJsonFlowResponse
        #region Classes
        /// <summary>
        /// Reply carrying the response-side JSON flow of a job as a string, together with idjob and
        /// error.
        /// </summary>
        public class PaySecJsonFlowResponseRep
        {
            public Erreur error;
            public string idjob;
            public string jsonflowrep;
        }

        /// <summary>
        /// Same job id rule as PaySecJsonFlowRequestReq.paysecidjob.
        /// </summary>
        public class PaySecJsonFlowResponseReq
        {
            [Required]
            [DataMember]
            [RegularExpression(@"[A-Za-z0-9\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "Id Job For Payment Check.", Example = "37166A42-B400-4672-9F4B-54065E3825DC")]
            public string paysecidjob { get; set; }
        }
        #endregion
        #endregion PaySecJsonFlowResponse

        #region PaySecJobDelete
        #region Classes
        /// <summary>
        /// The delete reply holds only error, so a caller learns about failure but receives no
        /// per-item result.
        /// </summary>
        public class PaySecJobDeleteRep
        {
            public Erreur error;
        }
        public class PaySecJobDeleteReq
        {
            /// <summary>
            /// The attribute receives the id pattern and the number 1000. Its error message
            /// indicates a value is refused if an item breaks the pattern or the list exceeds that
            /// size. The Swagger Pattern repeats the same expression for documentation.
            /// </summary>
            [Required]
            [DataMember]
            [EnsureElementRegularExpression(@"[A-Za-z0-9\-]{1,50}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "Element id list", Pattern = @"[A-Za-z0-9\-]{1,50}", Example = new[] { "37166A42-B400-4672-9F4B-54065E3825DC", "26297B50-8372-4C94-B0D7-E59BB19790FA" })]
            public string[] payseclistidjob { get; set; }
        }
        #endregion
        #endregion PaySecJobDelete

        #region PaySecJobRelaunch
        #region Classes
        /// <summary>
        /// Reply for relaunching a job. Alongside error it returns an idjob string.
        /// </summary>
        public class PaySecJobRelaunchRep
        {
            public Erreur error;

            public string idjob;
        }

        /// <summary>
        /// Single job id to relaunch, validated like the other paysecidjob fields.
        /// </summary>
        public class PaySecJobRelaunchReq
        {
            [Required]
            [DataMember]
            [RegularExpression(@"[A-Za-z0-9\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "Id Job For Payment Check.", Example = "37166A42-B400-4672-9F4B-54065E3825DC")]
            public string paysecidjob { get; set; }
        }
        #endregion
        #endregion PaySecJobRelaunch
        #region PrevisionFlowBudget
        #region Classes
        /// <summary>
        /// Code and description pair. It is shared by PrevisionFlowBudgetRep and WorkflowListRep
        /// for both flow and budget lists.
        /// </summary>
        public class Prevision
        {
            public string code;
            public string description;
        }
        /// <summary>
        /// Flows and budgets are returned as two separate lists of the same Prevision shape.
        /// </summary>
        public class PrevisionFlowBudgetRep
        {
            public Erreur error;

            public List<Prevision> flows;

            public List<Prevision> budgets;
        }
        #endregion
        #endregion PrevisionFlowBudget
        #region WorkflowList
        #region Classes

        /// <summary>
        /// One session/connection entry for WorkflowListRep. It holds string codes plus a signature
        /// flag that, unlike most flags in this file, is a real bool.
        /// </summary>
        public class SessionConnexion
        {
            public string session;
            public string connexion;
            public bool signature;
            public string service;
        }
        /// <summary>
        /// Workflow as returned by the list call. Its field names mirror WorkflowCreateReq, plus
        /// elmntid, active, product and nbprocs. Flags such as ctrlaf and donmod stay "0"/"1"
        /// strings, while active is a bool.
        /// </summary>
        public class Workflow
        {
            public string elmntid;
            public string description;
            public string sens;
            public string format;
            public string ctrlaf;
            public string donmod;
            public string prevflow;
            public string prevbudget;
            public string suite;
            public string suitesession;
            public string suiteconnexion;
            public string suitefolder;
            public bool active;
            public string folder;
            public string cancelfileafteraf;
            public string cleanfileafteraf;
            public string sendfileafteraf;
            public string product;
            public string nbprocs;
        }

        /// <summary>
        /// Only option is whether to also return filter lists. It defaults to false.
        /// </summary>
        public class WorkflowListReq
        {
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Get filters lists : true or false (default)", Example = "false")]
            public bool bGetFiltersList { get; set; } = false;
        }

        /// <summary>
        /// Besides workflows, the reply can carry the prevision flow and budget lists and the
        /// session/connection entries, plus a widgetprofile string.
        /// </summary>
        public class WorkflowListRep
        {
            public Erreur error;
            public string widgetprofile;
            public List<Workflow> workflows;
            public List<Prevision> prevflows;
            public List<Prevision> prevbudgets;
            public List<SessionConnexion> sescnx;
        }
        #endregion
        #endregion WorkflowList
        #region WorkflowCreate
        #region Classes
        /// <summary>
        /// Create request. Every field except prevflow, prevbudget and the three suite* details is
        /// Required. The flag fields take the strings "0" or "1", not booleans.
        /// </summary>
        public class WorkflowCreateReq
        {
            /// <summary>
            /// Any characters up to 128 are allowed. The alias is not checked against a list.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Product alias (SXA, SXBE, X3, ...)", Example = "SXA")]
            public string product { get; set; }
            /// <summary>
            /// Capped at 70 characters, the same cap WorkflowUpdateReq applies.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(70, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Description", Example = "SXA")]
            public string description { get; set; }
            [DataMember]
            [Required]
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = true, Description = "0 (Emission) or 1 (Reception)", Example = "0")]
            public string sens { get; set; }
            /// <summary>
            /// Length-only check, up to 25 characters. Values such as "VIR_160" or "E_REL120" are
            /// not matched against a list here.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(25, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Format id (VIR_160, E_REL120, ...)", Example = "VIR_160")]
            public string format { get; set; }
            /// <summary>
            /// Up to 512 characters. The Swagger example is written in C# as "\\FOLDER1", which is
            /// the text \FOLDER1.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(512, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Base folder", Example = "\\FOLDER1")]
            public string folder { get; set; }
            [DataMember]
            [Required]
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = true, Description = "Antifraud control : 0 (false) or 1 (true)", Example = "0")]
            public string ctrlaf { get; set; }
            [DataMember]
            [Required]
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = true, Description = "Cancel when AF anomaly : 0 (false) or 1 (true)", Example = "0")]
            public string cancelfileafteraf { get; set; }
            [DataMember]
            [Required]
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = true, Description = "Clean when AF anomaly : 0 (false) or 1 (true)", Example = "0")]
            public string cleanfileafteraf { get; set; }
            [DataMember]
            [Required]
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = true, Description = "Updatable data : 0 (false) or 1 (true)", Example = "0")]
            public string donmod { get; set; }
            [DataMember]
            [Required]
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = true, Description = "Send file if no AF anomaly : 0 (false) or 1 (true)", Example = "0")]
            public string sendfileafteraf { get; set; }
            /// <summary>
            /// No Required attribute is present, so null passes. Only the 255-character limit is
            /// enforced, even though Swagger marks the field as required.
            /// </summary>
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Flow code for SXA prevision", Example = "AFEE")]
            public string prevflow { get; set; }
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Budget code for SXA prevision", Example = "OPERECEIPT")]
            public string prevbudget { get; set; }
            /// <summary>
            /// Four post-control treatments are encoded as "0" to "3". The suitesession,
            /// suiteconnexion and suitefolder fields below carry the details that the descriptions
            /// tie to "0" and "1".
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList("0", "1", "2", "3", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = true, Description = "Post-control treatment : 0 (Sage XRT Solutions Advanced Signature) , 1 (Folder deposit), 2 (Result availability), 3 (Sage XRT Solutions Advanced Communication)", Example = "0")]
            public string suite { get; set; }
            /// <summary>
            /// Capped at 8 characters and optional at validation. Swagger ties it to post-control
            /// treatment "0".
            /// </summary>
            [DataMember]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Session code for post-control treatment Sage XRT Solution Advanced Signature", Example = "SESSION")]
            public string suitesession { get; set; }
            [DataMember]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Connexion code for post-control treatment Sage XRT Solution Advanced Signature", Example = "CONNEXION")]
            public string suiteconnexion { get; set; }
            /// <summary>
            /// Folder name for treatment "1", capped at 25 characters. The base folder above allows
            /// 512.
            /// </summary>
            [DataMember]
            [StringLength(25, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Folder for post-control treatment Folder deposit", Example = "FOLDER")]
            public string suitefolder { get; set; }
        }

        /// <summary>
        /// On success the reply returns elmntid, the id that WorkflowUpdateReq.elmntid later
        /// expects.
        /// </summary>
        public class WorkflowCreateRep
        {
            public Erreur error;
            public string elmntid;
        }
        #endregion
        #endregion WorkflowCreate
        #region WorkflowUpdate
        #region Classes
        /// <summary>
        /// Update reply with only an error field and no echo of the updated workflow.
        /// </summary>
        public class WorkflowUpdateRep
        {
            public Erreur error;
        }
        public partial class WorkflowUpdateReq
        {
            /// <summary>
            /// Only the workflow id is Required, and it must be 1 to 16 digits covering the whole
            /// value. "12" passes, "12a" fails, and the GUID-shaped job ids used elsewhere do not
            /// fit.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[\d]{1,16}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "Workflow id", Example = "12")]
            public string elmntid { get; set; }

            // Description
            [DataMember]
            [StringLength(70, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Description", Example = "SXA")]
            public string description { get; set; }
            // Sens
            [DataMember]
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "0 (Emission) or 1 (Reception)", Example = "0")]
            public string sens { get; set; }
            // Format
            [DataMember]
            [StringLength(25, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Format id (VIR_160, E_REL120, ...)", Example = "VIR_160")]
            public string format { get; set; }
            // Folder
            [DataMember]
            [StringLength(512, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Base folder", Example = "\\FOLDER1")]
            public string folder { get; set; }
            // CtrlAF
            [DataMember]
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Antifraud control : 0 (false) or 1 (true)", Example = "0")]
            public string ctrlaf { get; set; }
            // CancelFileAfterAF
            [DataMember]
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Cancel when AF anomaly : 0 (false) or 1 (true)", Example = "0")]
            public string cancelfileafteraf { get; set; }
            // CleanFileAfterAF
            [DataMember]
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Clean when AF anomaly : 0 (false) or 1 (true)", Example = "0")]
            public string cleanfileafteraf { get; set; }
            // DonMod
            [DataMember]
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Updatable data : 0 (false) or 1 (true)", Example = "0")]
            public string donmod { get; set; }
            // SendFileAfterAF
            [DataMember]
            [EnsureElementInList("0", "1", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Send file if no AF anomaly : 0 (false) or 1 (true)", Example = "0")]
            public string sendfileafteraf { get; set; }
            // PrevFlow
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Flow code for SXA prevision", Example = "AFEE")]
            public string prevflow { get; set; }
            // PrevBudget
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Budget code for SXA prevision", Example = "OPERECEIPT")]
            public string prevbudget { get; set; }
            // Suite
            [DataMember]
            [EnsureElementInList("0", "1", "2", "3", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Post-control treatment : 0 (Sage XRT Solutions Advanced Signature) , 1 (Folder deposit), 2 (Result availability), 3 (Sage XRT Solutions Advanced Communication)", Example = "0")]
            public string suite { get; set; }
        }
        #endregion
        #endregion WorkflowUpdate

        #endregion
    }
}

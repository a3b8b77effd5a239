using DevTrends.WCFDataAnnotations;
using Belmemex.client;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using Sage.SCDTSCommonLib;
using DTSBANKSTATEMENT;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using SwaggerWcf.Attributes;

namespace TorsaTo
{
    public partial class BKSTMT : IBKSTMT
    {
        public partial class MonitorJobListFilter
        {
            /// <summary>
            /// The allowed codes are 0, 2 and 3; 1 is not accepted.
            /// </summary>
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Status : 0 for running, 2 for ended, 3 for error")]
            [DataMember]
            [EnsureElementInList(new string[] { "0", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string searchstatus { set; get; }

            /// <summary>
            /// "Pain 002" contains a space and must be sent with it for the value to be accepted.
            /// </summary>
            [SwaggerWcfProperty(Example = "AFB120", Required = false, Description = "Format : AFB120, CAMT053, AEB43, MT940, XRTCERG, JSON, CAMT052, MT942, CAMT054, AFB240, CAMT086, Pain 002")]
            [DataMember]
            [EnsureElementInList(new string[] { "AFB120", "CAMT053", "AEB43", "MT940", "XRTCERG", "JSON", "CAMT052", "MT942", "CAMT054", "AFB240", "CAMT086", "Pain 002" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string searchformat { set; get; }
        }

        public class MonitorJobListReq
        {
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            [DataMember]
            public MonitorJobListFilter filter { set; get; }

            /// <summary>
            /// Defaults to false, so totalRecords is only asked for when the caller sets it.
            /// </summary>
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of statements : true or false (default)")]
            [DataMember]
            public bool bGetCount { set; get; } = false;

            [SwaggerWcfProperty(Example = "IDJOB", Required = false, Description = "Sorted column : IDJOB (default), CREADATE, TYPE, BANK, STATUS, NBACC, NBSTMT, FORMAT, MODE")]
            [DataMember]
            [EnsureElementInList(new string[] { "IDJOB", "CREADATE", "TYPE", "BANK", "STATUS", "NBACC", "NBSTMT", "FORMAT", "MODE" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string sortedColumn { set; get; } = "IDJOB";

            [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC, DESC (default)")]
            [DataMember]
            [EnsureElementInList(new string[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string sortOrder { set; get; } = "DESC";

            /// <summary>
            /// With the defaults, one page holds up to 1000 jobs and page 1 is returned unless
            /// currentPage is set.
            /// </summary>
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int pageSize { set; get; } = 1000;

            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            public int currentPage { set; get; } = 1;
        }

        public class MonitorJobListRep
        {
            public Erreur error;

            public int totalRecords;

            public List<MONITORSTMT.Job> list;
        }

        public class MonitorJobPurgeRep
        {
            public Erreur error;
        }

        public class MonitorJobPurgeReq
        {
            /// <summary>
            /// The validator applied here is the DTS one, not the nested attribute below; it allows
            /// letters, digits and hyphens up to 50 characters and at most 1000 ids, which the
            /// Pattern shown in Swagger does not match.
            /// </summary>
            [SwaggerWcfProperty(Pattern = "[\\d]{1,16}", Example = new string[] { "1BC72C9E-CA77-460B-B2CF-60532B13FDBB", "2DAD19B2-17B5-4784-AB11-3022E6A1070D" }, Required = true, Description = "Job id list")]
            [DataMember]
            [Required]
            //InArray validation
            [EnsureElementRegularExpressionAttribute("[A-Za-z0-9\\-]{1,50}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            public string[] idjoblist { set; get; }
        }

        public class MonitorJobRelaunchRep
        {
            public Erreur error;
        }

        public class MonitorJobRelaunchReq
        {
            [SwaggerWcfProperty(Pattern = "[\\d]{1,16}", Example = new string[] { "1BC72C9E-CA77-460B-B2CF-60532B13FDBB", "2DAD19B2-17B5-4784-AB11-3022E6A1070D" }, Required = true, Description = "Job id list")]
            [DataMember]
            [Required]
            //InArray validation
            [EnsureElementRegularExpressionAttribute("[A-Za-z0-9\\-]{1,50}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            public string[] idjoblist { set; get; }
        }

        public class BkstmtCopyrightsGetRep
        {
            public Erreur error;

            /// <summary>
            /// Starts true, so a reply that never sets it reports the widget right as granted.
            /// </summary>
            public bool copyrights = true;
        }

        public class BkstmtCopyrightsGetReq
        {
            [SwaggerWcfProperty(Example = "BKMON", Required = true, Description = "Bank statement widget : BKMON")]
            [DataMember]
            [Required]
            [EnsureElementInList(new string[] { "BKMON" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string widget { set; get; }
        }

        /// <summary>
        /// Checks an array of strings element by element against one pattern and caps how many
        /// elements it may hold.
        /// </summary>
        // Left out of the build: the one copy of this attribute is Sage.SCDTSCommonLib.EnsureElementRegularExpressionAttribute (019).
#if false
        public class EnsureElementRegularExpressionAttribute : ValidationAttribute
        {
            private readonly Regex m_oRegExp;
            private readonly int m_iMaxElmnt;

            public EnsureElementRegularExpressionAttribute(string p_strRegExp, int p_iMaxElmnt)
            {
                // The pattern is compiled once when the attribute is built and reused for every
                // element and every call.
                m_oRegExp = new Regex(p_strRegExp);
                m_iMaxElmnt = p_iMaxElmnt;
            }

            public override bool IsValid(object value)
            {
                // A null array passes here; rejecting a missing list is left to the separate
                // Required attribute on the property.
                if (null != value)
                {
                    // A value that is not a string array becomes null here and the Length read
                    // below throws, so the attribute only suits string[] properties.
                    string[] arrayPropValue = value as string[];
                    // The count is checked before any element, so an oversized list fails without
                    // running the pattern on each item.
                    if (arrayPropValue.Length > m_iMaxElmnt)
                    {
                        return false;
                    }
                    for (int iElmntCursor = 0; iElmntCursor < arrayPropValue.Length; iElmntCursor++)
                    {
                        // IsMatch is unanchored, so any run of one allowed character inside an
                        // element is a match; with "[A-Za-z0-9\-]{1,50}" an element like "a;b"
                        // passes. A null element makes IsMatch throw.
                        if (false == m_oRegExp.IsMatch(arrayPropValue[iElmntCursor]))
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
        }
#endif
    }
}

using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel.DataAnnotations;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Text.RegularExpressions;
using DevTrends.WCFDataAnnotations;
using Belmemex.client;
using Sage.SCDTSCommonLib;
using SwaggerWcf.Attributes;
using UMAPILib;
using Microsoft.Win32;
using System.IO.Compression;
using System.ServiceModel.Web;


namespace TorsaTo
{    
    public partial class DTS : IDTS
    {
#region [STRUCTURES]
        #region [***Apifmt***]
        #region [ApifmtPostWork]                        
        public partial class ApifmtPostWorkReq
        {            
            /// <summary>
            /// Only the length is limited. The content of the command line is not checked against
            /// any pattern.
            /// </summary>
            [DataMember]
            [StringLength(1024, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]                        
            [SwaggerWcfProperty(Example = "", Required = false, Description = "Argument cli file command line")]
            public string args { get; set; }            
            
            /// <summary>
            /// The whole queue name must match, which caps it at 128 characters drawn from word
            /// characters and _ ' ( ) space . &amp; and backslash.
            /// </summary>
            [DataMember]
            [RegularExpression(@"[\w_'() .&\\]{0,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_'() .&\]{0,128}", Example = "Queue", Required = false, Description = "Queue (BFI_MQ)")]
            public string bankimport_queue { get; set; }            
            
            /// <summary>
            /// This is the same character set as the queue but without the backslash, and it is
            /// also capped at 128 characters.
            /// </summary>
            [DataMember]
            [RegularExpression(@"[\w_'() .&]{0,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_'() .&]{0,128}", Example = "Bank", Required = false, Description = "Bank (BFI_MQ)")]
            public string bankimport_bank { get; set; }            
            
            [DataMember]
            [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "BNP", Required = false, Description = "Ebics Partner (HAA_VISU)")]
            public string ebics_partner { get; set; }            
            
            /// <summary>
            /// Only the length is enforced here. The description gives 0 or 1, but any single
            /// character gets through.
            /// </summary>
            [DataMember]
            [StringLength(1, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Creditor BIC for domestic transfer.[0: not filled or 1: filled] (RB7)")]
            public string rulebook_bic { get; set; }            
            
            /// <summary>
            /// The match must cover the entire value, so a report file name is limited to 64 word
            /// characters, underscores and dots, with no path separators.
            /// </summary>
            [DataMember]
            [RegularExpression(@"[\w_.]{0,64}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_.]{0,64}", Example = "HST_NTF.RPT", Required = false, Description = "Crystal Report File (SQL_FORMULA_VISU)")]
            public string rptfile { get; set; }            
            
            /// <summary>
            /// This is a semicolon-separated list of name='value' pairs, as in the example, and
            /// only its length is checked.
            /// </summary>
            [DataMember]
            [StringLength(4096, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "TitleRPT='Rpt Title';ALaDate='15/01/2018';", Required = false, Description = "Parameters (SQL_FORMULA_VISU)")]
            public string rptparam { get; set; }            
            
            /// <summary>
            /// Only the length of the request text is limited.
            /// </summary>
            [DataMember]
            [StringLength(4096, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "{HSTCPTE.STATUSCTL}=0 AND {HSTCPTE.SOLDEFINAL} >= 0", Required = false, Description = "Sql Request (SQL_FORMULA_VISU)")]
            public string rptsqlreq { get; set; }            
            
            /// <summary>
            /// Only the three listed language codes are accepted, compared as strings.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new[] { "1033", "1034", "1036" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1033", Required = false, Description = "Language (1033, 1034, 1036)")]
            public string rptlang { get; set; }            
            
            [DataMember]
            [StringLength(25, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SCT", Required = false, Description = "SBE Service Alias (_VIASBE)")]
            public string sbeservice { get; set; }            
            
            [DataMember]
            [StringLength(25, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SALARY", Required = false, Description = "Payment finality (_VIASBE)")]
            public string finality { get; set; }
            
            [DataMember]
            [StringLength(25, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Transaction Code (ViaFRPPaiement)")]
            public string transactioncode { get; set; }            
            
            /// <summary>
            /// The whole value must be digits, for example "12", so signs, spaces and decimals are
            /// rejected. Null or empty is not checked here, so rank stays optional.
            /// </summary>
            [DataMember]
            [RegularExpression(@"[\d]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\d]+", Required = false, Description = "Rank (ViaFRPPaiement)")]
            public string rank { get; set; }

            [DataMember]
            [StringLength(64, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Interlocutor (UPDATEFILE)")]
            public string updatefile_interlocutor { get; set; }

            [DataMember]
            [StringLength(64, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Protocol (UPDATEFILE)")]
            public string updatefile_protocolo { get; set; }

            [DataMember]
            [StringLength(64, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Service (UPDATEFILE)")]
            public string updatefile_servicio { get; set; }

            [DataMember]
            [StringLength(64, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Client (UPDATEFILE)")]
            public string updatefile_cliente { get; set; }
            
            /// <summary>
            /// RegularExpression treats an empty string as valid, so the "" default passes. Any
            /// other value must be exactly "L", because the attribute requires the whole value to
            /// match.
            /// </summary>
            [DataMember]
            [RegularExpression(@"L", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"L", Required = false, Description = "Visualize prepa files (VisualizationPrepa)")]
            public string visuprepa { get; set; } = "";
        }
        /// <summary>
        /// This adds no members, so synchronous requests are validated by the same rules as
        /// ApifmtPostWorkReq.
        /// </summary>
        public class ApifmtPostWorkSyncReq : ApifmtPostWorkReq
        {
        }
        /// <summary>
        /// This is the reply to a synchronous post. The error, the resulting file and the trace
        /// come back together.
        /// </summary>
        public class ApifmtPostWorkSyncRep
        {
            public Erreur error { get; set; }
            public string file { get; set; }
            public string trace { get; set; }
        }
        #endregion [ApifmtPostWork]
        #region [ApifmtFollowWork]
        /// <summary>
        /// This is the follow-up reply for a job. The status and message report progress alongside
        /// the file and trace.
        /// </summary>
        public class ApifmtFollowWorkRep
        {
            public Erreur error { get; set; }
            public string file { get; set; }
            public int status { get; set; }
            public string message { get; set; }
            public string trace { get; set; }
        }
        /// <summary>
        /// This identifies the job being followed, and the identifier may be at most 50 characters
        /// long.
        /// </summary>
        public class ApifmtFollowWorkReq
        {
           /// <summary>
           /// The identifier is limited only in length. Empty or null is not rejected here.
           /// </summary>
           [DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string idreq { get; set; }
        }
        #endregion [ApifmtFollowWork]
        #region [ApifmtproductsetupLoad]
        /// <summary>
        /// Its fields line up one to one with ApifmtproductsetupSaveReq, so what a load returns can
        /// be sent back in a save.
        /// </summary>
        public class ApifmtproductsetupLoadRep
        {
            public Erreur error;
            public string script_product;
            public string script_path;
            public string extensions;
            public string traceapifmt;
            public string traceclint;
            public string separator;
        }
        #endregion [ApifmtproductsetupLoad]
        #region [ApifmtproductsetupSave]
        public class ApifmtproductsetupSaveReq
        {
            /// <summary>
            /// 260 characters is the classic Windows path length limit.
            /// </summary>
            [DataMember]
            [StringLength(260, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "C:\\Program Files\\Common Files\\xrt\\Product\\", Required = false, Description = "Product path for Clint")]
            public string script_product { get; set; }
            /// <summary>
            /// This is a semicolon-separated list of include paths, so it is allowed far more room
            /// than the single product path above.
            /// </summary>
            [DataMember]
            [StringLength(2609, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "C:\\Program Files\\Common Files\\xrt\\Product\\;C:\\Program Files\\Common Files\\xrt\\Product\\Common;C:\\Program Files\\Common Files\\xrt\\Product\\Payment;", Required = false, Description = "Path to include for Clint")]
            public string script_path { get; set; }
            /// <summary>
            /// This is a comma-separated list of file extensions given without dots, as in the
            /// example.
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "bat,cmd,sys,ini,inf,vbs,js", Required = false, Description = "Disabled extensions (ODBC)")]
            public string extensions { get; set; }
            /// <summary>
            /// StringLength with MinimumLength 1 and a maximum of 1, together with the [01]
            /// pattern, means a supplied value must be exactly "0" or "1".
            /// </summary>
            [DataMember]
            [StringLength(1, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.", MinimumLength = 1)]
            [RegularExpression(@"[01]", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[01]", Example = "1", Required = false, Description = "Activate Apifmt trace")]
            public string traceapifmt { get; set; }
            [DataMember]
            [StringLength(1, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.", MinimumLength = 1)]
            [RegularExpression(@"[01]", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[01]", Example = "1", Required = false, Description = "Activate Clint trace")]
            public string traceclint { get; set; }
            [DataMember]
            [StringLength(64, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "Delimited(;)", Required = false, Description = "ODBC separator")]
            public string separator { get; set; }
        }
        public class ApifmtproductsetupSaveRep
        {
            public Erreur error;
        }
        #endregion //[ApifmtproductsetupSave]
        #endregion //[***Apifmt***]
#region [***Common***]        
        /// <summary>
        /// Validates a list of strings: the list must be non-null and non-empty, and every item
        /// must be 1 to the configured maximum characters long. With a maximum of 10, ["AB",
        /// "CDEFGHIJKL"] passes, while [] or ["", "X"] fails.
        /// </summary>
        public class EnsureElementMaxSizeAttribute : ValidationAttribute
        {
          private readonly int _maxSize;

          public EnsureElementMaxSizeAttribute(int maxSize)
          {
            _maxSize = maxSize;
          }

          public override bool IsValid(object value)
          {
              // A missing list counts as invalid, unlike the standard attributes, which let null
              // through.
              if (value == null)
             {
                 return false;
              }
              List<string> lstValues = value as List<string>;
              if (lstValues.Count == 0)
              {
                  return false;
              }
              for (int i = 0; i < lstValues.Count; i++)
              {
                  // An empty item fails as well as one that is too long, so each item has to carry
                  // at least one character.
                  if (lstValues[i].Length == 0 || lstValues[i].Length > _maxSize)
                  {
                      return false;
                  } 
              }

            return true;
          }

          /// <summary>
          /// Puts the maximum size into the message's {1} slot next to the member name in {0}, as
          /// StringLength does. This keeps the same "at max {1}" message style working.
          /// </summary>
          public override string FormatErrorMessage(string name)
          {
            return string.Format(CultureInfo.CurrentCulture,
                                ErrorMessageString,
                                name,
                                _maxSize);
          }
        }
        /// <summary>
        /// Validates a string array: it may hold at most the configured number of items, and each
        /// item must match the pattern. A null array is accepted without any check.
        /// </summary>
        // Left out of the build: the one copy of this attribute is Sage.SCDTSCommonLib.EnsureElementRegularExpressionAttribute (019).
#if false
        public class EnsureElementRegularExpressionAttribute : ValidationAttribute
        {
            private readonly Regex m_oRegExp;
            private readonly int m_iMaxElmnt;
            public EnsureElementRegularExpressionAttribute(string p_strRegExp, int p_iMaxElmnt)
            {
                // The pattern is compiled once, when the attribute is built, and shared by every
                // validation.
                m_oRegExp = new Regex(p_strRegExp);
                m_iMaxElmnt = p_iMaxElmnt;
            }
            public override bool IsValid(object value)
            {
                if (value != null)
                {
                    string[] lstValues = value as string[];
                    // The item count is checked before any pattern matching, so an oversized array
                    // is rejected without evaluating the pattern.
                    if (lstValues.Length > m_iMaxElmnt)
                    {
                        return false;
                    }
                    for (int i = 0; i < lstValues.Length; i++)
                    {
                        if (!m_oRegExp.IsMatch(lstValues[i]))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }
#endif
        #endregion //[***Common***]
#endregion
    }
}

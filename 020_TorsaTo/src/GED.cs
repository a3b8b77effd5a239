/*
 * Defines the request and reply shapes for the GED web service. Request classes carry
 * data-annotation and Swagger attributes that constrain each incoming field before an operation
 * runs. Reply classes are plain public fields that the service methods in GED.svc.cs fill in.
 * Every reply class holds an Erreur, whose number is 0 and description empty until a method
 * records a permission refusal or a caught exception, so callers should check error before reading
 * the other fields.
 */
using System.Linq;
using System.ServiceModel;
using System.Runtime.Serialization;
using System.ServiceModel.Web;
using Sage.SCDTSCommonLib;
using System.ComponentModel.DataAnnotations;

namespace TorsaTo
{
    public partial class GED
    {
        #region IGED
        #region Message response/requests

        #region Request/reply GedCopyrightsGet
        /// <summary>
        /// Both display flags start true and are cleared only when the widget's profile model node
        /// in the XML says false, so a SELFWORKING profile or a missing model node leaves both set.
        /// </summary>
        public class GedCopyrightsGetRep
        {
            public Erreur error;
            public bool copyrights = true;
            public bool origin = true;
        }

        public class GedCopyrightsGetReq
        {
            /// <summary>
            /// The widget must be one of the two names accepted by EnsureElementInList, and the
            /// same names key the per-workgroup widget dictionary built in the constructor, so any
            /// other value would miss that lookup.
            /// </summary>
            [DataMember][Required][SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Required = true, Example = "GEDYOUDOC", Description = "Ged widget : GEDYOUDOC, GEDDATALINK")][Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "GEDYOUDOC","GEDDATALINK" }, ErrorMessage = "Value for {0} is incorrect.")] public string widget { get; set; }
        }
        #endregion

        #region Request/reply YoudocGetConfig
        /// <summary>
        /// Mirrors the stored configuration returned by DTSGED.YOUDOC.GetConfig except the
        /// password, which YoudocGetConfig discards, so the reply never carries it.
        /// </summary>
        public class YoudocGetConfigRep
        {
            public Erreur error;
            public string user;
            public string baseurl;
            public string servicecontext;
            public string tenantid;
            public string departmentid;
            public string pacid;
            public string origin;
        }
        #endregion

        #region Request/reply YoudocSetConfig
        /// <summary>
        /// RegularExpressionAttribute requires the pattern to match the whole value, so for example
        /// a 51-character user or a tenantid containing a space is rejected before YoudocSetConfig
        /// runs.
        /// </summary>
        public class YoudocSetConfigReq
        {
            [DataMember][Required][SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Required = true, Example = "32945945D", Description = "Youdoc user.")][RegularExpression(@"[\w@\.\-_]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")] public string user { get; set; }
            /// <summary>
            /// pwd is accepted only as base64-alphabet text of 1 to 258 characters and is handed to
            /// SetConfig exactly as received, without being decoded here.
            /// </summary>
            [DataMember][Required][SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Required = true, Example = "MTIzNDU2Nzg=", Description = "Youdoc password base64 encoded.")][RegularExpression(@"[A-Za-z0-9+/=]{1,258}", ErrorMessage = "Value is not allowed for attribute '{0}'.")] public string pwd { get; set; }
            /// <summary>
            /// baseurl is only length-limited here; YoudocSetConfig also rejects any value that is
            /// not a well-formed absolute URI.
            /// </summary>
            [DataMember][Required][SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Required = true, Example = "https://sandbox.youdoc.fr", Description = "Youdoc url access.")][StringLength(1024, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string baseurl { get; set; }
            [DataMember][Required][SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Required = true, Example = "eyJ1c2VySWQiOiJ4cnQtdXNlci1vcmctYWRtIiwiZW52aXJvbm1lbnROYW1lIjoiMDAxIiwicmVnaW9uYWxTZXR0aW5ncyI6ImZyIiwiY29udGV4dHVhbFJvbGUiOiIifQ==", Description = "Youdoc service context base64 encoded.")][RegularExpression(@"[A-Za-z0-9+/=]{1,2048}", ErrorMessage = "Value is not allowed for attribute '{0}'.")] public string servicecontext { get; set; }
            [DataMember][Required][SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Required = true, Example = "01", Description = "Youdoc tenant id.")][RegularExpression(@"[\w@\.\-_]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")] public string tenantid { get; set; }
            [DataMember][Required][SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Required = true, Example = "01", Description = "Youdoc department id.")][RegularExpression(@"[\w@\.\-_]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")] public string departmentid { get; set; }
            [DataMember][Required][SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Required = true, Example = "PAC_RALDEVIO", Description = "Youdoc pac id.")][RegularExpression(@"[\w@\.\-_]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")] public string pacid { get; set; }
            [DataMember][Required][SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Required = true, Example = "SXA", Description = "Product identifier.")][RegularExpression(@"\w{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")] public string origin { get; set; }
        }
        
        public class YoudocSetConfigRep
        {
            public Erreur error;
        }
        #endregion

        #region Request/reply DatalinkGetConfig
        /// <summary>
        /// Filled from the base URL and origin returned by DTSGED.EXTERNAL.GetConfig.
        /// </summary>
        public class DatalinkGetConfigRep
        {
            public Erreur error;
            public string baseurl;
            public string origin;
        }
        #endregion

        #region Request/reply DatalinkSetConfig
        public class DatalinkSetConfigReq
        {
            /// <summary>
            /// As with the Youdoc request, the URL is only length-checked here, and
            /// DatalinkSetConfig adds the absolute-URI check.
            /// </summary>
            [DataMember][Required][SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Required = true, Example = "https://external.fr", Description = "External link url access.")][StringLength(1024, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] public string baseurl { get; set; }
            [DataMember][Required][SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Required = true, Example = "SXA", Description = "Product identifier.")][RegularExpression(@"\w{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")] public string origin { get; set; }
        }
        
        public class DatalinkSetConfigRep
        {
            public Erreur error;
        }
        #endregion

        #region Request/reply DatalinkGetDoc
        /// <summary>
        /// pos and hpnum are digit strings kept as text, so leading zeros such as 0001 reach GetDoc
        /// unchanged.
        /// </summary>
        public class DatalinkGetDocReq
        {
            [DataMember][Required][SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Required = true, Example = "37166A42-B400-4672-9F4B-54065E3825DC", Description = "It is an guid")][RegularExpression(@"[A-Za-z0-9\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")] public string fileid { get; set; }
            [DataMember][Required][SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Required = true, Example = "1", Description = "Trn position")][RegularExpression(@"[0-9]{1,25}", ErrorMessage = "Value is not allowed for attribute '{0}'.")] public string pos { get; set; }
            [DataMember][Required][SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Required = true, Example = "0001", Description = "Rm id")][RegularExpression(@"[0-9]{1,25}", ErrorMessage = "Value is not allowed for attribute '{0}'.")] public string hpnum { get; set; }
            /// <summary>
            /// module starts as PARAPH, and any value supplied must be PARAPH or SIGN.
            /// </summary>
            [DataMember][SwaggerWcf.Attributes.SwaggerWcfPropertyAttribute(Required = false, Example = "PARAPH", Description = "Doc come from module PARAPH or SIGN.")][Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "PARAPH", "SIGN" }, ErrorMessage = "Value for {0} is incorrect.")] public string module { get; set; } = "PARAPH";
        }
        
        /// <summary>
        /// file and ext stay null whenever error is set, because they are assigned only after
        /// GetDoc returns.
        /// </summary>
        public class DatalinkGetDocRep
        {
            public Erreur error;
            public string file;
            public string ext;
        }
        #endregion

        /// <summary>
        /// Error carrier shared by every reply: number is either a right identifier on a permission
        /// refusal or the HResult of a caught exception, and description holds the matching
        /// message.
        /// </summary>
        public class Erreur
        {
            public int number;

            public string description = "";
        }
        #endregion
        #endregion
    }
}

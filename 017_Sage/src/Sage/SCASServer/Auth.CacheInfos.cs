/*
 * Adds nested types to the partial Auth service class: more members of the token-generation
 * request, a private pair of integers, and a static holder for workgroup data. Validation
 * attributes mean a request passes only if hashalgo matches SHA1 or SHA256 as a whole, and
 * serialnumber is 1 to 128 letters or digits.
 */
using ADODB;
using System.ServiceModel;
using System.DirectoryServices;
using System.Security.Cryptography;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using DevTrends.WCFDataAnnotations;
using System.ServiceModel.Web;
using System.Net.Security;
using System.Net.Http;
using SwaggerWcf.Attributes;



namespace Sage.SCASServer
{
    public partial class Auth : IAuth
    {
        public partial class GenerateTokenReq
        {
            /// <summary>
            /// Signature hash algorithm (SHA1/SHA256)
            /// </summary>
            [DataMember]
            [SwaggerWcfPropertyAttribute(Pattern = "SHA1|SHA256", Example = "SHA256", Required = true, Description = "Hash algorithm")]
            [Required]
            [RegularExpression("SHA1|SHA256", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string hashalgo { get; set; }
            /// <summary>
            /// Certificate serial number used to generate the token
            /// </summary>
            [DataMember]
            [SwaggerWcfPropertyAttribute(Example = "141DC84BB162F89C4269DD5CA6E4FC16", Required = false, Description = "Certificate serial number.")]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.", MinimumLength = 1)]
            [RegularExpression("[A-Za-z0-9]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string serialnumber { get; set; }
        }
        /// <summary>
        /// Holds two integer fields, reg_num and bit_num, which are zero until set.
        /// </summary>
        private class SXSSREGBIT
        {
            public int reg_num;
            public int bit_num;
        }
        /// <summary>
        /// The fields are static, so one copy is shared by every Auth instance in the process, and
        /// both stay null until assigned.
        /// </summary>
        public static class CacheInfos
        {
            /// <summary>
            /// Nothing here ties this value to an entry in workgroups.
            /// </summary>
            public static string selectedworkgroup;
            public static string[] workgroups;
        }
    }
}

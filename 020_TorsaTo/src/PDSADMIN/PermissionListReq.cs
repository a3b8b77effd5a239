using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using SwaggerWcf.Attributes;
using Sage.SCDTSCommonLib;

namespace TorsaTo.PDSADMIN
{
    /// <summary>
    /// <para>Name: PermissionListReq</para>
    /// <para>Description: Request implementation for the web method 'PermissionList'.</para>
    /// </summary>
    public class PermissionListReq
    {
        /// <summary>
        /// Partner code.
        /// </summary>
        [DataMember]
        [Required]
        [RegularExpression(@"^[a-zA-Z0-9_]{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Partner code.")]
        public string partner { get; set; }

        /// <summary>
        /// Protocol code.
        /// </summary>
        [DataMember]
        [Required]
        [EnsureElementInProtocolList(ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfProperty(Example = "ebics", Required = false, Description = "Protocole")]
        public string protocol { get; set; }

        /// <summary>
        /// Service code.
        /// </summary>
        [DataMember]
        [Required]
        [RegularExpression(@"^[a-zA-Z0-9_]{1,128}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "SCT", Required = true, Description = "Service code.")]
        public string service { get; set; }


        /// <summary>
        /// Client code.
        /// </summary>
        [DataMember]
        [Required]
        [RegularExpression(@"^.{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "CLIENT", Required = true, Description = "Client code.")]
        public string client { get; set; }

    }
}

using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Sage.SCDTSCommonLib;
using SwaggerWcf.Attributes;

namespace TorsaTo.PDSADMIN
{
    /// <summary>
    /// <para>Name: SavePermissionListReq</para>
    /// <para>Description: Request implementation for the web method 'SavePermissionList'.</para>
    /// </summary>
    public class SavePermissionListReq
    {
        /// <summary>
        /// Lists to save.
        /// </summary>
        [DataMember]
        [Required]
        public PermissionListTab lists { get; set; }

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
        [EnsureElementInProtocolList(ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfProperty(Example = "ebics", Required = false, Description = "Protocole")]
        public string protocol { get; set; }

        /// <summary>
        /// Service code.
        /// </summary>
        [DataMember]
        [RegularExpression(@"^[a-zA-Z0-9_]{1,128}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "SCT", Required = false, Description = "Service code.")]
        public string service { get; set; }


        /// <summary>
        /// Client code.
        /// </summary>
        [DataMember]
        [RegularExpression(@"^.{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "CLIENT", Required = false, Description = "Client code.")]
        public string client { get; set; }

        /// <summary>
        /// Sigature permission type (Access, Edit, Extract or Delete).
        /// </summary>
        [DataMember]
        [Required]
        [SwaggerWcfProperty(Example = "Access", Required = true, Description = "Signature permission type")]
        public SignaturePermissionType type { get; set; }
    }
}

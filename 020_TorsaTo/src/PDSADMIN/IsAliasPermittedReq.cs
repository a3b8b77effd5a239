using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using SwaggerWcf.Attributes;
using Sage.SCDTSCommonLib;

namespace TorsaTo.PDSADMIN
{
    /// <summary>
    /// <para>Name: IsAliasPermittedReq</para>
    /// <para>Description: Request implementation for the web method 'IsAliasAddPermitted'.</para>
    /// </summary>
    public class IsAliasPermittedReq
    {

        /// <summary>
        /// Alias to test for possibility of future addition.
        /// </summary>
        [DataMember]
        [Required]
        public UserOrGroupItem toadd { get; set; }

        /// <summary>
        /// Internal signature.
        /// </summary>
        [DataMember]
        [Required]
        [SwaggerWcfProperty(Example = "false", Required = true, Description = "Is internal signature : true or false (default)")]
        public bool sigint { get; set; }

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

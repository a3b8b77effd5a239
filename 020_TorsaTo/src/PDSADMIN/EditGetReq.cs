using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using SwaggerWcf.Attributes;

namespace TorsaTo.PDSADMIN
{
    /// <summary>
    /// <para>Name: EditGetReq</para>
    /// <para>Description: Request implementation for the web method 'EditGet'.</para>
    /// </summary>
    public class EditGetReq
    {
        /// <summary>
        /// Edition guid handle.
        /// </summary>
        [DataMember]
        [RegularExpression(@"^[{]?[0-9A-Fa-f]{8}[-]?(?:[0-9A-Fa-f]{4}[-]?){3}[0-9A-Fa-f]{12}[}]?$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "e4809df4-d3d5-4b6f-be58-3ea577aa457e", Required = false, Description = "Edition guid handle")]
        public string guid { get; set; }
    }
}

using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using SwaggerWcf.Attributes;

namespace TorsaTo.PDSADMIN
{
    /// <summary>
    /// <para>Name: PreferencesReq</para>
    /// <para>Description: Request implementation for the web method 'GetPreferences'.</para>
    /// </summary>
    public class PreferencesReq
    {
        /// <summary>
        /// Widget code.
        /// </summary>
        [DataMember]
        [StringLength(64, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "SIGNADMCNTR", Required = true, Description = "Widget code")]
        public string widget { get; set; }
    }
    
}

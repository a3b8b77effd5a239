using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using SwaggerWcf.Attributes;

namespace TorsaTo.PDSADMIN
{
    /// <summary>
    /// <para>Name: SavePreferencesReq</para>
    /// <para>Description: Request implementation for the web method 'SetPreferences'.</para>
    /// </summary>
    public class SavePreferencesReq
    {
        /// <summary>
        /// Widget code.
        /// </summary>
        [DataMember]
        [StringLength(64, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "SIGNADMCNTR", Required = true, Description = "Widget code")]
        public string widget { get; set; }

        /// <summary>
        /// Preferences in json format.
        /// </summary>
        [DataMember]
        [StringLength(1024, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "{}", Required = true, Description = "Preferences (json format)")]
        public string preferences { get; set; }
    }
}

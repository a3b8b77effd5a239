using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Sage.SCDTSCommonLib;

namespace TorsaTo.BCPADMIN
{
    /// <summary>Delete exit request</summary>
    [DataContract]
    [MessageInspector]
    public class ExitDeleteReq
    {
        /// <summary>List of exit code</summary>
        [DataMember]
        [Required]
        [EnsureElementRegularExpression(@"^[A-Z0-9_ ]{1,51}$", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = new[] { "EXIT1", "EXIT2" }, Required = false, Description = "List of exit code")]
        public string[] exits { get; set; }
    }
}

using DevTrends.WCFDataAnnotations;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using SwaggerWcf.Attributes;
using Sage.SCDTSCommonLib;

namespace TorsaTo.BCPADMIN
{

    /// <summary>Server message item to delete request</summary>
    [DataContract]
    [MessageInspector]
    public class DeleteServerMessageItem
    {

        /// <summary>Alias</summary>
        [DataMember]
        [Required]
        [RegularExpression("^.{1,50}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "SMTPSERVER", Required = true, Description = "Server alias")]
        public string alias { get; set; }
    }
}

using SwaggerWcf.Attributes;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Web;
using System.ComponentModel.DataAnnotations;
using DevTrends.WCFDataAnnotations;
using Sage.SCDTSCommonLib;

namespace TorsaTo.BCPADMIN
{
    /// <summary>Message list query</summary>
    [DataContract]
    [DoNotInstrument]
    [MessageInspector]
    public class DeleteMessageListReq
    {
        /// <summary>List of message alias</summary>
        [DataMember]
        [Required]
        [ArrayElementMaxLength(8, ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "MSG1", Required = true, Description = "Message alias")]
        public List<string> aliases { get; set; }

    }

}

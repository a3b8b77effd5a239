/*
 * Carries one message definition to be saved: its alias, label, server alias, subject, body,
 * recipients and the kinds of files to attach. create selects create mode when true. Only create
 * and alias are marked Required. The other text fields are limited in length only, so they may be
 * left null.
 */
using SwaggerWcf.Attributes;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Web;
using System.ComponentModel.DataAnnotations;
using DevTrends.WCFDataAnnotations;
using Sage.SCDTSCommonLib;

namespace TorsaTo.BCPADMIN
{
    /// <summary>
    /// Because create is a bool it can never be null, so its Required check always passes and an
    /// omitted value arrives as false. StringLength ignores null, so label, server, subject, body,
    /// to and cc fail only when too long, even though their Swagger metadata says Required = true.
    /// Example: alias "MSG1" (4 characters) passes, while "MESSAGE01" (9 characters) fails the
    /// 8-character cap. attachments may hold only the eight names listed, for example origin and
    /// archived.
    /// </summary>
    [DataContract]
    [DoNotInstrument]
    [MessageInspector]
    public class SaveMessageReq
    {
        /// <summary>Create mode : true or false</summary>
        [DataMember]
        [Required]
        [SwaggerWcfProperty(Example = "true", Required = true, Description = "Create mode")]
        public bool create { get; set; }

        /// <summary>Alias</summary>
        [DataMember]
        [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [Required]
        [SwaggerWcfProperty(Example = "MSG1", Required = true, Description = "Message alias")]
        public string alias { get; set; }

        /// <summary>Message label</summary>
        [DataMember]
        [StringLength(30, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "My MSG1", Required = true, Description = "Message label")]
        public string label { get; set; }

        /// <summary>Name of server</summary>
        [DataMember]
        [StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "SMTPSERVER", Required = true, Description = "Server alias")]
        public string server { get; set; }

        /// <summary>Message subject</summary>
        [DataMember]
        [StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "Subject", Required = true, Description = "Message subject")]
        public string subject { get; set; }

        /// <summary>Text of message</summary>
        [DataMember]
        [StringLength(1024, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "Text", Required = true, Description = "Message body")]
        public string body { get; set; }

        /// <summary>Message to</summary>
        [DataMember]
        [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "dest", Required = true, Description = "To")]
        public string to { get; set; }

        /// <summary>Message cc</summary>
        [DataMember]
        [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "dest", Required = true, Description = "Cc")]
        public string cc { get; set; }

        /// <summary>Content of attachments</summary>
        [DataMember]
        [EnsureArrayElementInList(new string[] { "origin", "rejected", "refused", "tosign", "archived", "tosend", "summaryticket", "detailedticket" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfProperty(Example = new string[] { "origin", "archived" }, Required = true, Description = "List of attached files")]
        public List<string> attachments { get; set; }

    }
}

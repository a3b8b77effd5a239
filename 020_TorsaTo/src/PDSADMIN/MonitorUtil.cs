/*
 * Defines how monitor settings travel through the admin service. A reply lists the monitor name,
 * the port and six sections of name/value items, and a save request sends the port and the same
 * six sections back. Each item is a MonitorParamItem whose name must be one of five listed keys
 * and whose value is text of up to 2048 characters.
 */
using Sage.SCDTSCommonLib;
using SwaggerWcf.Attributes;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace TorsaTo.PDSADMIN
{
    /// <summary>
    /// Monitor settings into monitor.ini file
    /// </summary>
    public class MonitorParamItem
    {
        /// <summary>
        /// param must be one of the five listed keys, and the same list applies whichever section
        /// the item sits in.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = "nb_process", Required = true, Description = "Monitor paramter name")]
        [EnsureElementInList(new string[] { "nb_process", "url", "default_email", "localhost_smtp", "purge_time" }, ErrorMessage = "Value for {0} is incorrect.")]
        public string param { get; set; }
        /// <summary>
        /// value is always text, so a number such as 10 is sent as "10", and a null value passes
        /// StringLength.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = "10", Required = true, Description = "Monitor paramter value")]
        [StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        public string value { get; set; }
    }
    /// <summary>
    /// port is a string in this reply but an int in SaveMonitorParamListReq, so copying a reply
    /// into a save request means converting it.
    /// </summary>
    public class MonitorParamListRep : ErrorRep
    {
        /// <summary>
        /// Monitor module name
        /// </summary>
        public string monitor { get; set; }
        /// <summary>
        /// Monitor network port
        /// </summary>
        public string port { get; set; }
        /// <summary>
        /// Listening parameters list
        /// </summary>
        public List<MonitorParamItem> listen { get; set; }
        /// <summary>
        /// File parameters list
        /// </summary>
        public List<MonitorParamItem> file { get; set; }
        /// <summary>
        /// Notification parameters list
        /// </summary>
        public List<MonitorParamItem> notification { get; set; }
        /// <summary>
        /// Edition parameters list
        /// </summary>
        public List<MonitorParamItem> edition { get; set; }
        /// <summary>
        /// Exit parameters list
        /// </summary>
        public List<MonitorParamItem> exit { get; set; }
        /// <summary>
        /// Purge parameters list
        /// </summary>
        public List<MonitorParamItem> purge { get; set; }
    }
    /// <summary>
    /// Save Monitor settings req
    /// </summary>
    public class SaveMonitorParamListReq
    {
        [DataMember]
        [Required]
        [SwaggerWcfProperty(Example = 702, Required = true, Description = "Signature monitor port")]
        public int port { get; set; }
        /// <summary>
        /// Required on each section list fails only when the list is null, so an empty section
        /// passes.
        /// </summary>
        [DataMember]
        [Required]
        public List<MonitorParamItem> listen { get; set; }
        [DataMember]
        [Required]
        public List<MonitorParamItem> file { get; set; }
        [DataMember]
        [Required]
        public List<MonitorParamItem> notification { get; set; }
        [DataMember]
        [Required]
        public List<MonitorParamItem> edition { get; set; }
        [DataMember]
        [Required]
        public List<MonitorParamItem> exit { get; set; }
        [DataMember]
        [Required]
        public List<MonitorParamItem> purge { get; set; }
    }
}

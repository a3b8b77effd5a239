/*
 * Data contracts for the exit administration calls. ExitListRep, derived from ErrorRep, bundles
 * the exits with their usages, templates and the services they can refer to. ExitProjectListRep
 * carries BFL projects from the TRANSPORT namespace. ActionVarItem is the only type here with
 * validation attributes, because it is also the element type of ExitSaveReq.vars. The other types
 * are plain shapes with no checks.
 */
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Web;
using Sage.SCDTSCommonLib;

namespace TorsaTo.BCPADMIN
{
    /// <summary>
    /// Plain alias and label pair listed in ExitListRep.services, with no validation.
    /// </summary>
    [DataContract]
    [DoNotInstrument]
    [MessageInspector]
    public class ActionServiceItem
    {
        /// <summary>Service alias</summary>
        [DataMember]
        public string alias { get; set; }

        /// <summary>Service label</summary>
        [DataMember]
        public string label { get; set; }
    }

    /// <summary>
    /// Exit variable, used in both ExitItem.vars and ExitSaveReq.vars. service, name and type are
    /// required. service is capped at 8 characters, name at 50 and value at 260, and value may be
    /// omitted. type must be one of string or pwd. Example: service "VIR_160" (7 characters)
    /// passes, while "VIR_1600X" (9 characters) is rejected.
    /// </summary>
    [DataContract]
    [MessageInspector]
    public class ActionVarItem
    {
        /// <summary>Service code</summary>
        [DataMember]
        [StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [Required]
        [SwaggerWcfProperty(Example = "VIR_160", Required = true, Description = "Service alias")]
        public string service { get; set; }

        /// <summary>Variable name</summary>
        [DataMember]
        [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [Required]
        [SwaggerWcfProperty(Example = "Variable1", Required = true, Description = "Exit variable name.")]
        public string name { get; set; }

        /// <summary>Variable value</summary>
        [DataMember]
        [StringLength(260, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "Value", Required = false, Description = "Exit variable value.")]
        public string value { get; set; }

        /// <summary>Variable type</summary>
        [DataMember]
        [Required]
        [EnsureElementInList(new string[] { "string", "pwd" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfProperty(Example = "string", Required = true, Description = "Exit variable type")]
        public string type { get; set; }
    }

    /// <summary>One action exit</summary>
    [DataContract]
    [DoNotInstrument]
    [MessageInspector]
    public class ExitItem
    {
        /// <summary>Exit code</summary>
        [DataMember]
        public string alias { get; set; }

        /// <summary>Exit label</summary>
        [DataMember]
        public string label { get; set; }

        /// <summary>
        /// Same pre and post flags as ExitSaveReq, where they are described as pre-session and
        /// post-session.
        /// </summary>
        [DataMember]
        public bool pre { get; set; }

        [DataMember]
        public bool post { get; set; }

        /// <summary>
        /// command, args and directory come back as stored; on save they are capped at 260, 256 and
        /// 260 characters.
        /// </summary>
        [DataMember]
        public string command { get; set; }

        [DataMember]
        public string args { get; set; }

        [DataMember]
        public string directory { get; set; }

        /// <summary>
        /// foreground, serialized and show mirror the ExitSaveReq booleans of the same names.
        /// </summary>
        [DataMember]
        public bool foreground { get; set; }

        [DataMember]
        public bool serialized { get; set; }

        /// <summary>
        /// On save ExitSaveReq accepts only 0 to 3600 inclusive here.
        /// </summary>
        [DataMember]
        public int timeout { get; set; }

        [DataMember]
        public bool show { get; set; }

        /// <summary>
        /// On save this is limited to cmd or bfl.
        /// </summary>
        [DataMember]
        public string type { get; set; }

        /// <summary>
        /// svcprj, project, work and parameters are the BFL settings from ExitSaveReq, where
        /// project and work are capped at 30 characters and parameters at 512.
        /// </summary>
        [DataMember]
        public bool svcprj { get; set; }

        [DataMember]
        public string project { get; set; }

        [DataMember]
        public string work { get; set; }

        [DataMember]
        public string parameters { get; set; }

        /// <summary>
        /// Reuses ActionVarItem, so a listed exit's variables have the same shape that
        /// ExitSaveReq.vars accepts.
        /// </summary>
        [DataMember]
        public List<ActionVarItem> vars { get; set; }
    }

    /// <summary>One action usage</summary>
    [DataContract]
    [DoNotInstrument]
    [MessageInspector]
    public class Usage
    {
        /// <summary>
        /// Plain strings with no validation, listed in ExitListRep.usages.
        /// </summary>
        [DataMember]
        public string work { get; set; }

        [DataMember]
        public string fr { get; set; }

        [DataMember]
        public string en { get; set; }

        [DataMember]
        public string es { get; set; }
    }

    /// <summary>One action template</summary>
    [DataContract]
    [DoNotInstrument]
    [MessageInspector]
    public class Template
    {
        /// <summary>
        /// Fields match those of ExitSaveReq, but type has no list check here.
        /// </summary>
        [DataMember]
        public string type { get; set; }

        [DataMember]
        public string fr { get; set; }

        [DataMember]
        public string en { get; set; }

        [DataMember]
        public string es { get; set; }

        [DataMember]
        public bool pre { get; set; }

        [DataMember]
        public bool post { get; set; }

        [DataMember]
        public bool svcprj { get; set; }

        [DataMember]
        public bool serialized { get; set; }

        [DataMember]
        public string project { get; set; }

        [DataMember]
        public string work { get; set; }

        [DataMember]
        public string parameters { get; set; }

        [DataMember]
        public string command { get; set; }

        [DataMember]
        public string args { get; set; }

        /// <summary>
        /// As an int, an absent value deserializes as 0, which lies inside the 0 to 3600 range
        /// ExitSaveReq enforces.
        /// </summary>
        [DataMember]
        public int timeout { get; set; }

        [DataMember]
        public string directory { get; set; }

        [DataMember]
        public bool foreground { get; set; }

        [DataMember]
        public bool show { get; set; }
    }

    /// <summary>Exit list result</summary>
    [DataContract]
    [DoNotInstrument]
    public class ExitListRep : ErrorRep
    {
        /// <summary>List of exit</summary>
        [DataMember]
        public List<ExitItem> list { get; set; }

        /// <summary>List of exit usages</summary>
        [DataMember]
        public List<Usage> usages;

        /// <summary>List of exit templates</summary>
        [DataMember]
        public List<Template> templates;

        /// <summary>List of services</summary>
        [DataMember]
        public List<ActionServiceItem> services;
    }

    /// <summary>Bfl project list</summary>
    [DataContract]
    [DoNotInstrument]
    public class ExitProjectListRep : ErrorRep
    {
        /// <summary>Bfl project list</summary>
        [DataMember]
        public List<TRANSPORT.BflProject> list;
    }
}

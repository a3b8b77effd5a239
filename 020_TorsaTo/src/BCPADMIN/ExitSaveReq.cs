using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Sage.SCDTSCommonLib;

namespace TorsaTo.BCPADMIN
{
    /// <summary>Save exit request</summary>
    [DataContract]
    [MessageInspector]
    public class ExitSaveReq
    {
        /// <summary>Exit code</summary>
        [DataMember]
        [Required]
        [RegularExpression(@"^[A-Z0-9_ ]{1,51}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "EXIT1", Required = true, Description = "Exit code")]
        public string alias { get; set; }

        /// <summary>Exit label</summary>
        [DataMember]
        [StringLength(80, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "Label", Required = false, Description = "Exit label.")]
        public string label { get; set; }

        /// <summary>Exit pre compute</summary>
        [DataMember]
        [SwaggerWcfProperty(Example = false, Required = false, Description = "Exit pre-session.")]
        public bool pre { get; set; }

        /// <summary>Exit post compute</summary>
        [DataMember]
        [SwaggerWcfProperty(Example = true, Required = false, Description = "Exit post-session.")]
        public bool post { get; set; }

        /// <summary>Exit command</summary>
        [DataMember]
        [StringLength(260, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "example.exe", Required = false, Description = "Exit command.")]
        public string command { get; set; }

        /// <summary>Exit command args</summary>
        [DataMember]
        [StringLength(256, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "arg1 arg2", Required = false, Description = "Exit command args.")]
        public string args { get; set; }

        /// <summary>Command working directory</summary>
        [DataMember]
        [StringLength(260, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = @"C:\Folder", Required = false, Description = "Exit command working directory.")]
        public string directory { get; set; }

        /// <summary>Exit command visible</summary>
        [DataMember]
        [SwaggerWcfProperty(Example = true, Required = false, Description = "Exit command visible.")]
        public bool show { get; set; }

        /// <summary>Exit command serialized</summary>
        [DataMember]
        [SwaggerWcfProperty(Example = true, Required = false, Description = "Exit command serialized.")]
        public bool serialized { get; set; }

        /// <summary>Exit command timeout</summary>
        [DataMember]
        [Range(0, 3600, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
        [SwaggerWcfProperty(Example = "30", Required = true, Description = "Exit command timeout")]
        public int timeout { get; set; }

        /// <summary>Exit command visible foreground</summary>
        [DataMember]
        [SwaggerWcfProperty(Example = true, Required = false, Description = "Exit command visible foreground.")]
        public bool foreground { get; set; }

        /// <summary>Exit type</summary>
        [DataMember]
        [EnsureElementInList(new string[] { "cmd", "bfl" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfProperty(Example = "signed", Required = true, Description = "Exit type")]
        public string type { get; set; }

        /// <summary>Exit bfl work of current service contract</summary>
        [DataMember]
        [SwaggerWcfProperty(Example = true, Required = false, Description = "Exit bfl work of current contract service.")]
        public bool svcprj { get; set; }

        /// <summary>Exit bfl project</summary>
        [DataMember]
        [StringLength(30, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "SCT", Required = false, Description = "Clint project")]
        public string project { get; set; }

        /// <summary>Exit bfl work</summary>
        [DataMember]
        [StringLength(30, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "FORECAST", Required = false, Description = "Clint work")]
        public string work { get; set; }

        /// <summary>Exit bfl parameters</summary>
        [DataMember]
        [StringLength(512, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "arg1 arg2", Required = false, Description = "Exit bfl parameters.")]
        public string parameters { get; set; }

        /// <summary>List of variable</summary>
        [DataMember]
        public List<ActionVarItem> vars { get; set; }

    }
}

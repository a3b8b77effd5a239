using DevTrends.WCFDataAnnotations;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using SwaggerWcf.Attributes;
using Sage.SCDTSCommonLib;

namespace TorsaTo.BCPADMIN
{

    /// <summary>Server message diag request</summary>
    [DataContract]
    [MessageInspector]
    public class ServerMessageDiagReq
    {
        /// <summary>Address of server</summary>
        [DataMember]
        [RegularExpression("^.{1,50}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "127.0.0.1", Required = false, Description = "Server address")]
        public string address { get; set; }

        /// <summary>Port of server</summary>
        [DataMember]
        [RegularExpression("^.{1,50}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "25", Required = false, Description = "Server port")]
        public string port { get; set; }

        /// <summary>Login on server</summary>
        [DataMember]
        [RegularExpression("^.{1,50}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "JDOE", Required = false, Description = "Login")]
        public string login { get; set; }

        /// <summary>Password on server</summary>
        [DataMember]
        [RegularExpression("^.{1,50}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "password", Required = false, Description = "Password")]
        public string pwd { get; set; }

        /// <summary>Security for SMTP connection</summary>
        [DataMember]
        [Required]
        [EnsureElementInList(new string[] { "none", "starttls", "impltls" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfProperty(Example = "starttls", Required = true, Description = "Security for SMTP connection")]
        public string security { get; set; }

        /// <summary>Authentication for SMTP connection</summary>
        [DataMember]
        [Required]
        [EnsureElementInList(new string[] { "none", "login", "plain", "crammd5", "digestmd5", "ntlm", "auto" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfProperty(Example = "auto", Required = true, Description = "SMTP authentication")]
        public string auth { get; set; }
    }

    /// <summary>Server diag result</summary>
    [DataContract]
    [DoNotInstrument]
    public class ServerMessageDiagRep : ErrorRep
    {

        /// <summary>Diag log</summary>
        [DataMember]
        public string log { get; set; }
    }
}

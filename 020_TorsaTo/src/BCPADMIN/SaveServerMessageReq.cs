/*
 * Carries the fields needed to create or update a mail server entry as a WCF data contract, with
 * data annotations stating each field's rules and Swagger attributes documenting them. The create
 * flag, alias, security and auth are marked required. Security and auth must come from fixed
 * lists, so a value like "ssl" for security fails. The length patterns on the optional text fields
 * accept 1 to 50 characters, and the secret accepts 0 to 256. The standard regular-expression
 * check passes null or empty values, so optional fields may be left out. The two ID patterns take
 * 32 hex digits in 8-4-4-4-12 groups, so "838bf43c3a2a4af9ab3bad4abc87db95" passes just as the
 * hyphenated form does.
 */
using DevTrends.WCFDataAnnotations;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using SwaggerWcf.Attributes;
using Sage.SCDTSCommonLib;

namespace TorsaTo.BCPADMIN
{

    /// <summary>Save server message request</summary>
    [DataContract]
    [MessageInspector]
    public class SaveServerMessageReq
    {
        /// <summary>Create mode : true or false</summary>
        [DataMember]
        [Required]
        [SwaggerWcfProperty(Example = "true", Required = true, Description = "Create mode")]
        public bool create { get; set; }

        /// <summary>Alias</summary>
        [DataMember]
        [Required]
        [RegularExpression("^.{1,50}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "SMTPSERVER", Required = true, Description = "Server alias")]
        public string alias { get; set; }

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

        /// <summary>MS Graph client id</summary>
        [DataMember]
        [RegularExpression("^[{]?[0-9A-Fa-f]{8}[-]?(?:[0-9A-Fa-f]{4}[-]?){3}[0-9A-Fa-f]{12}[}]?$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "838bf43c-3a2a-4af9-ab3b-ad4abc87db95", Required = false, Description = "MS Graph Client ID")]
        public string clientid { get; set; }

        /// <summary>MS Graph tenant id</summary>
        [DataMember]
        [RegularExpression("^[{]?[0-9A-Fa-f]{8}[-]?(?:[0-9A-Fa-f]{4}[-]?){3}[0-9A-Fa-f]{12}[}]?$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "838bf43c-3a2a-4af9-ab3b-ad4abc87db95", Required = false, Description = "MS Graph Tenant ID")]
        public string tenantid { get; set; }

        /// <summary>MS Graph client secret</summary>
        [DataMember]
        [RegularExpression("^.{0,256}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "gz-2i2f524ci63vBw8ti4ivi73eo35", Required = false, Description = "MS Graph Client secret")]
        public string secret { get; set; }

        /// <summary>Protocol for SMTP connection</summary>
        [DataMember]
        [EnsureElementInList(new string[] { "smtp", "o365graph" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfProperty(Example = "smtp", Required = false, Description = "SMTP (default) or Api Graph (Office 365) protocol")]
        public string protocol { get; set; } = "smtp";

        /// <summary>
        /// Runs before the serializer reads any member values, so it fills in defaults that the
        /// serializer would otherwise skip.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            // The data contract serializer creates the object without running its constructor or
            // property initializers, so the "= smtp" initializer above has no effect on incoming
            // requests. Setting the value here means a request that leaves out protocol still gets
            // "smtp", while a request that sends "o365graph" overwrites it when the members are
            // read afterwards.
            protocol = "smtp";
        }

    }
}

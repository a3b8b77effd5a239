/*
 * Request and reply shapes for a customization delete. The request takes an id of up to 36
 * letters, digits or hyphens and a type checked against view and filter; the reply carries only an
 * Erreur.
 */
using System.Runtime.Serialization;
using Sage;
using UMAPILib;
using System.ComponentModel.DataAnnotations;

namespace Sage.SCDTSCommonLib
{
    public class ListCustomDeleteRep
    {
        public Erreur error;
    }

    public class ListCustomDeleteReq
    {
        /// <summary>
        /// RegularExpressionAttribute must match the whole value; Required rejects the empty
        /// string, which the {0,36} pattern would allow.
        /// </summary>
        [DataMember]
        [Required]
        [RegularExpression("[A-Za-z0-9\\-]{0,36}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC", Required = true, Description = "It is an guid")]
        public string id { get; set; }
        [DataMember]
        [Required][EnsureElementInList(new string[] { "view", "filter" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "view", Required = true, Description = "Customization type: view or filter")]
        public string type { get; set; }
    }

}

/*
 * Shapes for saving a customization. The request carries an optional id, a table, a label, a type,
 * a JSON value, and shared and default flags; the reply returns an Erreur and the resulting id.
 * Validation attributes bound each string: id up to 36 and table 1 to 50 characters from letters,
 * digits and hyphens, label at most 50 characters, and value at most 3000 characters.
 */
using System.Runtime.Serialization;
using Sage;
using UMAPILib;
using System.ComponentModel.DataAnnotations;

namespace Sage.SCDTSCommonLib
{
    public class ListCustomSaveRep
    {
        public Erreur error;
        public string id;
    }

    public class ListCustomSaveReq
    {
        /// <summary>
        /// There is no Required attribute here, so id may be omitted or empty; any text present
        /// must be letters, digits or hyphens, at most 36 characters.
        /// </summary>
        [DataMember]
        [RegularExpression("[A-Za-z0-9\\-]{0,36}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC", Required = false, Description = "It is an guid")]
        public string id { get; set; }
        [DataMember]
        [Required]
        [RegularExpression("[A-Za-z0-9\\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "my-table", Required = true, Description = "Table name")]
        public string table { get; set; }
        /// <summary>
        /// The label is only length-bounded, so any characters up to 50 are accepted.
        /// </summary>
        [DataMember]
        [Required]
        [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "My custom view", Required = true, Description = "Table name")]
        public string label { get; set; }
        /// <summary>
        /// Required and the view/filter list check both apply to the type.
        /// </summary>
        [DataMember]
        [Required][EnsureElementInList(new string[] { "view", "filter" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "view", Required = true, Description = "Customization type: view or filter")]
        public string type { get; set; }
        /// <summary>
        /// The value is passed as an opaque string; the only check on it is its length, capped at
        /// 3000.
        /// </summary>
        [DataMember]
        [Required]
        [StringLength(3000, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "{}", Required = true, Description = "JSON string")]
        public string value { get; set; }
        [DataMember]
        [Required]
        [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = false, Required = true, Description = "Customization shared or not")]
        public bool shared { get; set; }
        [DataMember]
        [Required]
        [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = false, Required = true, Description = "Customization default or not")]
        public bool isdefault { get; set; }        

    }
}

/*
 * Shapes for listing customizations. The request names a table and an optional type, and the reply
 * returns an Erreur plus ListCustomizationItem rows carrying id, label, value, shared, owner, type
 * and default flags.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sage;
using UMAPILib;
using System.ComponentModel.DataAnnotations;

namespace Sage.SCDTSCommonLib
{
    public class ListCustomizationItem
    {
        public string id { get; set; }
        public string label { get; set; }
        public string value { get; set; }
        public bool shared { get; set; }
        public bool owner { get; set; }
        public string type { get; set; }
        public bool isdefault { get; set; }

    }

    public class ListCustomListRep
    {
        public Erreur error;
        public List<ListCustomizationItem> list { get; set; }
    }

    public class ListCustomListReq
    {
        /// <summary>
        /// The table must be 1 to 50 letters, digits or hyphens, with the pattern matched against
        /// the whole string.
        /// </summary>
        [DataMember]
        [Required]
        [RegularExpression("[A-Za-z0-9\\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "my-table", Required = true, Description = "Table name")]
        public string table { get; set; }
        /// <summary>
        /// There is no Required attribute here, so type may be omitted; when present it is checked
        /// against view and filter.
        /// </summary>
        [DataMember]
        [EnsureElementInList(new string[] { "view","filter"}, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "view", Required = false, Description = "Customization type: view or filter")]
        public string type { get; set; }
    }  
}

using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using SwaggerWcf.Attributes;

namespace TorsaTo.PDSADMIN
{
    /// <summary>
    /// <para>Name: UserOrGroupItem</para>
    /// <para>Description: Alias item relative to a user or a group</para>
    /// </summary>
    public class UserOrGroupItem
    {
        /// <summary>
        /// Alis of user or group.
        /// </summary>
        [DataMember]
        [Required]
        [RegularExpression(@"^.{1,255}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfPropertyAttribute(Example = "USER1", Required = true, Description = "Alias for user or group")]
        public string alias { get; set; }

        /// <summary>
        /// Is the alias a group ?
        /// </summary>
        [DataMember]
        [Required]
        [SwaggerWcfPropertyAttribute(Example = true, Required = true, Description = "User (false) or group (true)")]
        public bool group { get; set; }
    }
}

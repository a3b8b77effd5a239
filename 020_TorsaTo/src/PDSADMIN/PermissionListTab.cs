/*
 * Seven UserOrGroupItem lists, one per level: partner, protocol, service and client, plus the
 * int-prefixed protocol, service and client. PermissionListRep holds one per permission type, and
 * SavePermissionListReq carries one to save.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using SwaggerWcf.Attributes;

namespace TorsaTo.PDSADMIN
{
    /// <summary>
    /// <para>Name: PermissionListTab</para>
    /// <para>Description: Permission list tab</para>
    /// </summary>
    public class PermissionListTab
    {
        /// <summary>
        /// On a list, [Required] fails only when the list is null, so an empty list passes
        /// validation.
        /// </summary>
        [DataMember]
        [Required]
        public List<UserOrGroupItem> partner { get; set; }
        [DataMember]
        [Required]
        public List<UserOrGroupItem> protocol { get; set; }
        [DataMember]
        [Required]
        public List<UserOrGroupItem> service { get; set; }
        [DataMember]
        [Required]
        public List<UserOrGroupItem> client { get; set; }
        [DataMember]
        [Required]
        public List<UserOrGroupItem> intprotocol { get; set; }
        [DataMember]
        [Required]
        public List<UserOrGroupItem> intservice { get; set; }
        [DataMember]
        [Required]
        public List<UserOrGroupItem> intclient { get; set; }
    }
}

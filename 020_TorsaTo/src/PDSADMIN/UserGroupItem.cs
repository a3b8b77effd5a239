using System.ComponentModel.DataAnnotations;
using System.Web;
using SwaggerWcf.Attributes;

namespace TorsaTo.PDSADMIN
{
    /// <summary>
    /// <para>Name: UserGroupItem</para>
    /// <para>Description: User Group Item</para>
    /// </summary>
    public class UserGroupItem
    {
        /// <summary>
        /// Signer alias paired with the alias of the group it belongs to.
        /// </summary>
        public string aliassig { get; set; }
        public string aliasgrp { get; set; }
    }
}

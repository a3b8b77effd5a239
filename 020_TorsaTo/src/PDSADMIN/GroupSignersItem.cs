using System.Collections.Generic;

namespace TorsaTo.PDSADMIN
{
    /// <summary>
    /// <para>Name: GroupSignersItem</para>
    /// <para>Description: Group alias with the users it holds</para>
    /// </summary>
    public class GroupSignersItem
    {
        /// <summary>
        /// Group alias; users lists the user aliases that belong to this group.
        /// </summary>
        public string alias { get; set; }
        public List<string> users { get; set; }
    }
}

using static TorsaTo.SIGN;
using System.Collections.Generic;

namespace TorsaTo.PDSADMIN
{
    /// <summary>
    /// <para>Name: UserAndGroupListRep</para>
    /// <para>Description: Response implementation for the web method 'ListUsersOrGroups'.</para>
    /// </summary>
    public class UserAndGroupListRep : ErrorRep
    {
        /// <summary>
        /// Each entry says whether its alias is a user or a group.
        /// </summary>
        public List<UserOrGroupItem> list { get; set; }
    }
}

using static TorsaTo.SIGN;

namespace TorsaTo.PDSADMIN
{
    /// <summary>
    /// <para>Name: PermissionListRep</para>
    /// <para>Description: Response implementation for the web method 'PermissionList'.</para>
    /// </summary>
    public class PermissionListRep : ErrorRep
    {
        /// <summary>
        /// One permission tab per permission type, matching Access, Edit, Extract and Delete.
        /// </summary>
        public PermissionListTab access { get; set; }
        public PermissionListTab edit { get; set; }
        public PermissionListTab extract { get; set; }
        public PermissionListTab delete { get; set; }
    }
}

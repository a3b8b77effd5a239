/*
 * Holds dlgroupsguid, the current name and newname, all plain strings.
 */
namespace Belmemex.client
{
    public class DLGroupsRenameReq
    {
        public string dlgroupsguid { get; set; }
        public string name { get; set; }
        public string newname { get; set; }
    }
}

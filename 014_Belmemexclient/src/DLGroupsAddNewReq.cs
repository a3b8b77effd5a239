/*
 * Pairs the dlgroupsguid identifier with a name string; both default to null.
 */
namespace Belmemex.client
{
    public class DLGroupsAddNewReq
    {
        public string dlgroupsguid { get; set; }
        public string name { get; set; }
    }
}

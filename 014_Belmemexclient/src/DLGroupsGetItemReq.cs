/*
 * Holds dlgroupsguid and an int index that is 0 unless assigned.
 */
namespace Belmemex.client
{
    public class DLGroupsGetItemReq
    {
        public string dlgroupsguid { get; set; }
        public int index { get; set; }
    }
}

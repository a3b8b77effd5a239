/*
 * Four string identifiers from dlgroupsguid to dlinkguid plus a bool isavailable, which is false
 * unless assigned.
 */
namespace Belmemex.client
{
    public class DLinkPutIsAvailabilityGroupReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
        public bool isavailable { get; set; }
    }
}

/*
 * Two public string identifiers, dlgroupsguid and dlgroupguid, with no other state.
 */
namespace Belmemex.client
{
    public class DLGroupGetNameReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
    }
}

/*
 * Holds only dlgroupsguid, dlgroupguid and dlinksguid, each null unless assigned.
 */
namespace Belmemex.client
{
    public class DLinksGetServPrcNameReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
    }
}

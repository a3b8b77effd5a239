/*
 * Holds dlgroupsguid, dlgroupguid and a product string, each null unless set.
 */
namespace Belmemex.client
{
    public class DLGroupGetConnStringReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string product { get; set; }
    }
}

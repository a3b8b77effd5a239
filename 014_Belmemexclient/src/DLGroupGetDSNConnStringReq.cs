/*
 * Holds dlgroupsguid, dlgroupguid and a product string, all public and unchecked.
 */
namespace Belmemex.client
{
    public class DLGroupGetDSNConnStringReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string product { get; set; }
    }
}

/*
 * Holds dlgroupsguid, dlgroupguid and a name string, none of them checked.
 */
namespace Belmemex.client
{
    public class DLGroupPutNameReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string name { get; set; }
    }
}

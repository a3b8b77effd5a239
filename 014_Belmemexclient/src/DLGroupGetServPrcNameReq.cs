/*
 * Holds only dlgroupsguid and dlgroupguid, plain strings null until assigned.
 */
namespace Belmemex.client
{
    public class DLGroupGetServPrcNameReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
    }
}

/*
 * Only two string identifiers, dlgroupsguid and dlgroupguid, each defaulting to null.
 */
namespace Belmemex.client
{
    public class DLGroupGetDataLinksReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
    }
}

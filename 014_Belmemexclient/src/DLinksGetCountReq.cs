/*
 * Three string identifiers, dlgroupsguid, dlgroupguid and dlinksguid, nothing more.
 */
namespace Belmemex.client
{
    public class DLinksGetCountReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
    }
}

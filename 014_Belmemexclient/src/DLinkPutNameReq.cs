/*
 * Four string identifiers from dlgroupsguid to dlinkguid plus a name string, none checked here.
 */
namespace Belmemex.client
{
    public class DLinkPutNameReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
        public string name { get; set; }
    }
}

/*
 * Four string identifiers from dlgroupsguid to dlinkguid plus a name string, all null unless set.
 */
namespace Belmemex.client
{
    public class DLinkGetConnStrReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
        public string name { get; set; }
    }
}

/*
 * Four string identifiers from dlgroupsguid to dlinkguid plus a user string, none checked here.
 */
namespace Belmemex.client
{
    public class DLinkGetDSNCSReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
        public string user { get; set; }
    }
}

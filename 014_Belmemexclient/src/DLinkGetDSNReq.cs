/*
 * Holds the four string identifiers dlgroupsguid through dlinkguid and no other state.
 */
namespace Belmemex.client
{
    public class DLinkGetDSNReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
    }
}

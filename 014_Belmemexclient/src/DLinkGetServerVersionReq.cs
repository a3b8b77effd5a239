/*
 * Holds only dlgroupsguid through dlinkguid, four plain strings that are null unless set.
 */
namespace Belmemex.client
{
    public class DLinkGetServerVersionReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
    }
}

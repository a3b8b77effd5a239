/*
 * Holds only the four string identifiers from dlgroupsguid to dlinkguid, each null unless set.
 */
namespace Belmemex.client
{
    public class DLinkGetConnStrDBOReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
    }
}

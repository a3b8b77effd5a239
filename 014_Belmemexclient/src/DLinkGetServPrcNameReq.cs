/*
 * Four string identifiers, dlgroupsguid through dlinkguid, make up the whole class.
 */
namespace Belmemex.client
{
    public class DLinkGetServPrcNameReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
    }
}

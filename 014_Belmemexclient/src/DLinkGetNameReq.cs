/*
 * Holds four string identifiers, dlgroupsguid down to dlinkguid, and no other data.
 */
namespace Belmemex.client
{
    public class DLinkGetNameReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
    }
}

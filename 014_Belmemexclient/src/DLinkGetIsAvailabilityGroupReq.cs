/*
 * Holds four string identifiers, dlgroupsguid to dlinkguid, and nothing else; each is null unless
 * set.
 */
namespace Belmemex.client
{
    public class DLinkGetIsAvailabilityGroupReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
    }
}

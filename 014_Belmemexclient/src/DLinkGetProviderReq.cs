/*
 * Carries the four string identifiers dlgroupsguid to dlinkguid, each defaulting to null.
 */
namespace Belmemex.client
{
    public class DLinkGetProviderReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
    }
}

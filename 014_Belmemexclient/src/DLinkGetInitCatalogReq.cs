/*
 * Carries just the four string identifiers from dlgroupsguid through dlinkguid, unchecked.
 */
namespace Belmemex.client
{
    public class DLinkGetInitCatalogReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
    }
}

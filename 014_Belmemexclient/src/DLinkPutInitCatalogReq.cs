/*
 * Four string identifiers from dlgroupsguid to dlinkguid plus an initcatalog string, each
 * unchecked.
 */
namespace Belmemex.client
{
    public class DLinkPutInitCatalogReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
        public string initcatalog { get; set; }
    }
}

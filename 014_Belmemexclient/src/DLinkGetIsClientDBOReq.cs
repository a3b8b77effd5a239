/*
 * Four public string identifiers, dlgroupsguid through dlinkguid, with no validation.
 */
namespace Belmemex.client
{
    public class DLinkGetIsClientDBOReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
    }
}

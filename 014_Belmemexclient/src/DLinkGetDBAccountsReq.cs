/*
 * Four public string identifiers, dlgroupsguid down to dlinkguid, and nothing else.
 */
namespace Belmemex.client
{
    public class DLinkGetDBAccountsReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
    }
}

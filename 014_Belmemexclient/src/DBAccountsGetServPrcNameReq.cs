/*
 * Holds five string identifiers, dlgroupsguid down to dbaccountsguid, with no other fields or
 * logic.
 */
namespace Belmemex.client
{
    public class DBAccountsGetServPrcNameReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
        public string dbaccountsguid { get; set; }
    }
}

/*
 * Five public string identifiers, dlgroupsguid through dbaccountsguid, and nothing else; each
 * defaults to null.
 */
namespace Belmemex.client
{
    public class DBAccountsGetCountReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
        public string dbaccountsguid { get; set; }
    }
}

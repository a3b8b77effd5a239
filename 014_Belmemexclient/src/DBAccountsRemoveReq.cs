/*
 * Five string identifiers ending at dbaccountsguid, plus a name string; all default to null.
 */
namespace Belmemex.client
{
    public class DBAccountsRemoveReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
        public string dbaccountsguid { get; set; }
        public string name { get; set; }
    }
}

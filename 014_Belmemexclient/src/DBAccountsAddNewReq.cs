/*
 * Five string identifiers ending at dbaccountsguid, with no dbaccountguid, plus name, user and
 * password strings and an int type that is 0 unless assigned.
 */
namespace Belmemex.client
{
    public class DBAccountsAddNewReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
        public string dbaccountsguid { get; set; }
        public string name { get; set; }
        public string user { get; set; }
        public string password { get; set; }
        public int type { get; set; }
    }
}

/*
 * Six string identifiers from dlgroupsguid to dbaccountguid plus a password string, held as plain
 * text with no checks.
 */
namespace Belmemex.client
{
    public class DBAccountPutPasswordReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
        public string dbaccountsguid { get; set; }
        public string dbaccountguid { get; set; }
        public string password { get; set; }
    }
}

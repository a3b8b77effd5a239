/*
 * Six string identifiers from dlgroupsguid to dbaccountguid plus a user string; every property is
 * a public auto-property defaulting to null.
 */
namespace Belmemex.client
{
    public class DBAccountPutUserReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
        public string dbaccountsguid { get; set; }
        public string dbaccountguid { get; set; }
        public string user { get; set; }
    }
}

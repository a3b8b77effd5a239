/*
 * Six string identifiers from dlgroupsguid to dbaccountguid plus an int type, which reads as 0
 * when never assigned; no value is checked.
 */
namespace Belmemex.client
{
    public class DBAccountPutAuthorizationTypeReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
        public string dbaccountsguid { get; set; }
        public string dbaccountguid { get; set; }
        public int type { get; set; }
    }
}

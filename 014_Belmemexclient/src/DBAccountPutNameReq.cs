/*
 * Six string identifiers from dlgroupsguid to dbaccountguid plus a name string; all are public,
 * unchecked and null unless set.
 */
namespace Belmemex.client
{
    public class DBAccountPutNameReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
        public string dbaccountsguid { get; set; }
        public string dbaccountguid { get; set; }
        public string name { get; set; }
    }
}

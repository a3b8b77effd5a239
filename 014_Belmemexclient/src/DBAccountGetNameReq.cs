/*
 * Six public string identifiers, from dlgroupsguid to dbaccountguid, and nothing else; each stays
 * null unless set.
 */
namespace Belmemex.client
{
    public class DBAccountGetNameReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
        public string dbaccountsguid { get; set; }
        public string dbaccountguid { get; set; }
    }
}

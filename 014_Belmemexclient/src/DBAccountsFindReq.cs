/*
 * Five string identifiers ending at dbaccountsguid, plus a name string; nothing here validates
 * either.
 */
namespace Belmemex.client
{
    public class DBAccountsFindReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
        public string dbaccountsguid { get; set; }
        public string name { get; set; }
    }
}

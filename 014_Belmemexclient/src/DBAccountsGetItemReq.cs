/*
 * Five string identifiers through dbaccountsguid plus an int index, which is 0 unless set and has
 * no range check.
 */
namespace Belmemex.client
{
    public class DBAccountsGetItemReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
        public string dbaccountsguid { get; set; }
        public int index { get; set; }
    }
}

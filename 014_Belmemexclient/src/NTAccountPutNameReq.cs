/*
 * Nine string identifiers, group, ntaccount, link and dbaccount pairs then referencesguid, plus a
 * name string; all are public auto-properties without validation.
 */
namespace Belmemex.client
{
    public class NTAccountPutNameReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string ntaccountsguid { get; set; }
        public string ntaccountguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
        public string dbaccountsguid { get; set; }
        public string dbaccountguid { get; set; }
        public string referencesguid { get; set; }
        public string name { get; set; }
    }
}

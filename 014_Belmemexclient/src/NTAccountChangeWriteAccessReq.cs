/*
 * Nine string identifiers in the order group pair, ntaccount pair, link pair, dbaccount pair, then
 * referencesguid, plus a bool access that is false unless set; nothing is validated.
 */
namespace Belmemex.client
{
    public class NTAccountChangeWriteAccessReq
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
        public bool access { get; set; }
    }
}

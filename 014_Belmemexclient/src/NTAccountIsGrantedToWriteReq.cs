/*
 * Holds nine string identifiers, group, ntaccount, link and dbaccount pairs followed by
 * referencesguid, and no other data; unset ones stay null.
 */
namespace Belmemex.client
{
    public class NTAccountIsGrantedToWriteReq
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
    }
}

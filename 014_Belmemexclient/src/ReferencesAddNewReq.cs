/*
 * Eleven string identifiers: the group, link and dbaccount pairs, then referencesguid, then a
 * second ntdlgroup pair and ntaccount pair; there are no other fields, and unset ones stay null.
 */
namespace Belmemex.client
{
    public class ReferencesAddNewReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
        public string dbaccountsguid { get; set; }
        public string dbaccountguid { get; set; }
        public string referencesguid { get; set; }
        public string ntdlgroupsguid { get; set; }
        public string ntdlgroupguid { get; set; }
        public string ntaccountsguid { get; set; }
        public string ntaccountguid { get; set; }
    }
}

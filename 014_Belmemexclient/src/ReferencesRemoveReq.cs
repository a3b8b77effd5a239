/*
 * Seven string identifiers, the group, link and dbaccount pairs then referencesguid, plus a name
 * string; all are plain public properties defaulting to null.
 */
namespace Belmemex.client
{
    public class ReferencesRemoveReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
        public string dbaccountsguid { get; set; }
        public string dbaccountguid { get; set; }
        public string referencesguid { get; set; }
        public string name { get; set; }
    }
}

/*
 * Seven string identifiers, the group, link and dbaccount pairs followed by referencesguid, and
 * nothing else; none is checked.
 */
namespace Belmemex.client
{
    public class ReferencesGetCountReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
        public string dbaccountsguid { get; set; }
        public string dbaccountguid { get; set; }
        public string referencesguid { get; set; }
    }
}

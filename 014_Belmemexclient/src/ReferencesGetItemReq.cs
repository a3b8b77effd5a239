/*
 * Seven string identifiers from dlgroupsguid through referencesguid, plus an int index that is 0
 * unless assigned and has no range check.
 */
namespace Belmemex.client
{
    public class ReferencesGetItemReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
        public string dbaccountsguid { get; set; }
        public string dbaccountguid { get; set; }
        public string referencesguid { get; set; }
        public int index { get; set; }
    }
}

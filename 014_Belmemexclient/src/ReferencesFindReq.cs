/*
 * Seven string identifiers from dlgroupsguid through referencesguid, plus a name string; the class
 * has no constructor, so unset values are null.
 */
namespace Belmemex.client
{
    public class ReferencesFindReq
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

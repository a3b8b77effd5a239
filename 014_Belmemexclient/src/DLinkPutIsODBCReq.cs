/*
 * Four string identifiers from dlgroupsguid to dlinkguid plus a bool isodbc, false when unset.
 */
namespace Belmemex.client
{
    public class DLinkPutIsODBCReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
        public bool isodbc { get; set; }
    }
}

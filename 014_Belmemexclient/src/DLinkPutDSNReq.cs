/*
 * Four string identifiers from dlgroupsguid to dlinkguid plus a dsn string, none validated here.
 */
namespace Belmemex.client
{
    public class DLinkPutDSNReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
        public string dsn { get; set; }
    }
}

/*
 * Four string identifiers from dlgroupsguid to dlinkguid plus a serverversion held as a string,
 * not parsed or checked here.
 */
namespace Belmemex.client
{
    public class DLinkPutServerVersionReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
        public string serverversion { get; set; }
    }
}

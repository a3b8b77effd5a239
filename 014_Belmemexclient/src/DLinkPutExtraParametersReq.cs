/*
 * Four string identifiers from dlgroupsguid to dlinkguid plus a parameters string; all are public
 * and none is validated.
 */
namespace Belmemex.client
{
    public class DLinkPutExtraParametersReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
        public string parameters { get; set; }
    }
}

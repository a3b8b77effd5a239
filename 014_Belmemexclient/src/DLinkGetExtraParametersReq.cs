/*
 * Four string identifiers, dlgroupsguid down to dlinkguid, with no other fields or logic.
 */
namespace Belmemex.client
{
    public class DLinkGetExtraParametersReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
    }
}

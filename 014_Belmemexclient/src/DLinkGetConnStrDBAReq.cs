/*
 * Four string identifiers, dlgroupsguid through dlinkguid, with no other data or checks.
 */
namespace Belmemex.client
{
    public class DLinkGetConnStrDBAReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
    }
}

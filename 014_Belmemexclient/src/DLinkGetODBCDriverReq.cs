/*
 * Four public string identifiers from dlgroupsguid through dlinkguid, with no constructor or
 * checks.
 */
namespace Belmemex.client
{
    public class DLinkGetODBCDriverReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
    }
}

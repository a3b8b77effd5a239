/*
 * Pairs dlgroupsguid with a user string; neither is validated here.
 */
namespace Belmemex.client
{
    public class DLGroupsIsNTUserGrantedToWriteReq
    {
        public string dlgroupsguid { get; set; }
        public string user { get; set; }
    }
}

/*
 * Pairs dlgroupsguid with a user string; both stay null unless set.
 */
namespace Belmemex.client
{
    public class DLGroupsGetByLoggedNTUserReq
    {
        public string dlgroupsguid { get; set; }
        public string user { get; set; }
    }
}

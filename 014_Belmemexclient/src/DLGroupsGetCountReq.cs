/*
 * Carries a single string identifier, dlgroupsguid, null unless assigned.
 */
namespace Belmemex.client
{
    public class DLGroupsGetCountReq
    {
        public string dlgroupsguid { get; set; }
    }
}

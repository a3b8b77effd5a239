/*
 * Carries only a user string, null unless assigned.
 */
namespace Belmemex.client
{
    public class XDLOGetDLGroupsReq
    {
        public string user { get; set; }
    }
}

/*
 * Carries a single ntaccount string, null unless assigned.
 */
namespace Belmemex.client
{
    public class XDLOIsExistentNtGroupReq
    {
        public string ntaccount { get; set; }
    }
}

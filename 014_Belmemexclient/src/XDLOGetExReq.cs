/*
 * Holds ntaccount and product strings and a short type, 0 by default.
 */
namespace Belmemex.client
{
    public class XDLOGetExReq
    {
        public string ntaccount { get; set; }
        public string product { get; set; }
        public short type { get; set; }
    }
}

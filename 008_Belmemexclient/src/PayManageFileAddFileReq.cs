/*
 * PayManageFileAddFile serializes this object whole, so its four properties become the keys of the
 * posted body.
 */
#nullable enable

namespace Belmemex.client
{
    public class PayManageFileAddFileReq : IPayManageFileAddFileReq {
        public string? file { get; set; }
        public string? idworkflow { get; set; }
        public string? oriext { get; set; }
        public string? refext { get; set; }
    }
}

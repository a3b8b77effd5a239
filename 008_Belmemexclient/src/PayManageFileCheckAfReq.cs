/*
 * PayManageFileCheckAf copies only fileid into the body it posts.
 */
#nullable enable

namespace Belmemex.client
{
    public class PayManageFileCheckAfReq : IPayManageFileCheckAfReq {
        public string? fileid { get; set; }
    }
}

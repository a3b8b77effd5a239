/*
 * SignAddFollowFile serializes this whole: the id and the history flag.
 */
#nullable enable

namespace Belmemex.client
{
    public class SignAddFollowFileReq : ISignAddFollowFileReq {
        public string? id { get; set; }
        public bool history { get; set; }
    }
}

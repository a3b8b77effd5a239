/*
 * TranscoAdd serializes this object whole, sending tablename, input and output as keys.
 */
#nullable enable

namespace Belmemex.client
{
    public class TranscoAddReq : ITranscoAddReq {
        public string? tablename { get; set; }
        public string? input { get; set; }
        public string? output { get; set; }
    }
}

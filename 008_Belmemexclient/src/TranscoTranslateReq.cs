/*
 * TranscoTranslate serializes this object whole, sending tablename and invalue.
 */
#nullable enable

namespace Belmemex.client
{
    public class TranscoTranslateReq : ITranscoTranslateReq {
        public string? tablename { get; set; }
        public string? invalue { get; set; }
    }
}

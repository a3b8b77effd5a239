/*
 * ImportWhiteThdPart serializes this object whole, so filepath is sent as is.
 */
#nullable enable

namespace Belmemex.client
{
    public class ImportWhiteThdPartReq : IImportWhiteThdPartReq {
        public string? filepath { get; set; }
    }
}

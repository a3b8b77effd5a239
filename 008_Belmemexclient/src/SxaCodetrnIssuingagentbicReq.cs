/*
 * GetSxaCodetrnIssuingagentbic serializes this object whole; each of the four strings becomes a
 * JSON key of the same name.
 */
#nullable enable

namespace Belmemex.client
{
    public class SxaCodetrnIssuingagentbicReq : ISxaCodetrnIssuingagentbicReq {
        public string? payidjob { get; set; }
        public string? bicbank { get; set; }
        public string? profilpay { get; set; }
        public string? payidfile { get; set; }
    }
}

/*
 * TranscoDel copies tablename and splits the comma-separated invalue into the list sent under the
 * key correspondances-list.
 */
#nullable enable
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Belmemex.client
{
    public class TranscoDelReq : ITranscoDelReq {
        public string? tablename { get; set; }
        public string? invalue { get; set; }
    }
    /// <summary>
    /// The serialized form. Each list entry keeps any spaces that surrounded it in invalue.
    /// </summary>
    internal class TranscoDelReqInt {
        public string? tablename { get; set; }
        [JsonProperty("correspondances-list")]
        public List<string> correspondanceslist { get; set; }
    }
}

/*
 * GetSrvcUrl copies type into the JSON body it posts.
 */
#nullable enable

using Newtonsoft.Json;

namespace Belmemex.client
{
    public class GetSrvcUrlReq : IGetSrvcUrlReq {
        [JsonProperty("type")]
        public string? type { get; set; }
    }
}

/*
 * The body GenerateToken posts: the user name, its signature, the hash algorithm and the
 * certificate serial number, each under a hyphenated JSON key.
 */
#nullable enable

using Newtonsoft.Json;

namespace Belmemex.client
{
    public class GenerateTokenReqInt {
        [JsonProperty("user")]
        public string? username { get; set; }
        [JsonProperty("signed-user")]
        public string? signedusername { get; set; }
        [JsonProperty("hash-algo")]
        public string? hashalgo { get; set; }
        [JsonProperty("serial-number")]
        public string? serialnumber { get; set; }
    }
}

/*
 * GenerateToken copies username into GenerateTokenReqInt; this type's JSON key is user.
 */
#nullable enable

using Newtonsoft.Json;

namespace Belmemex.client
{
    public class GenerateTokenReq : IGenerateTokenReq
    {
        [JsonProperty("user")]
        public string? username { get; set; }
    }
}

/*
 * Holds the secretcode and secretqrcode values, both plain strings, with nothing derived between
 * them.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class SecretCodeRep : ISecretCodeRep
    {
        public string secretcode { get; set; }
        public string secretqrcode { get; set; }
    }
}

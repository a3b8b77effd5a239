/*
 * CryptKeySet sends only this key, under the JSON name cryptkey.
 */
#nullable enable

namespace Belmemex.client
{
    public class CryptKeySetReq : ICryptKeySetReq {
        public string? cryptkey { get; set; }
    }
}

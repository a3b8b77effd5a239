/*
 * Holds an optional error and a nullable cryptkey string.
 */
namespace Belmemex.client.Internal
{
    internal class CryptKeyGetRep
    {
        public Erreur? error { get; set; }
        public string? cryptkey { get; set; }
    }
}

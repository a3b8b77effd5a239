/*
 * Carries only an optional error and no other data.
 */
namespace Belmemex.client.Internal
{
    internal class CryptKeySetRep
    {
        public Erreur? error { get; set; }
    }
}

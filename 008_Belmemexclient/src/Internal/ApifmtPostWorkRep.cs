/*
 * Holds an optional error and a single nullable idreq string.
 */
namespace Belmemex.client.Internal
{
    internal class ApifmtPostWorkRep
    {
        public Erreur? error { get; set; }
        public string? idreq { get; set; }
    }
}

/*
 * Holds an error field plus session code, connection code and paraphfileid strings.
 */
namespace Belmemex.client.Internal
{
    internal class FrpSessionConnInfoRep
    {
        public Erreur? error;
        public string? sessioncode { get; set; }
        public string? connectioncode { get; set; }
        public string? paraphfileid { get; set; }
    }
}

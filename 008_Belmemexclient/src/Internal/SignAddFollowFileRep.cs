/*
 * Holds an optional error, an rid string, refusals and rejects flags, and a state string.
 */
namespace Belmemex.client.Internal
{
    internal class SignAddFollowFileRep
    {
        public Erreur? error { get; set; }
        public string? rid { get; set; }
        public bool refusals { get; set; }
        public bool rejects { get; set; }
        public string? state { get; set; }
    }
}

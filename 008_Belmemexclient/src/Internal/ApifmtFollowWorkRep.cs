/*
 * Holds an optional error plus the generated file, a numeric status, and message and trace
 * strings.
 */
namespace Belmemex.client.Internal
{
    internal class ApifmtFollowWorkRep
    {
        public Erreur? error { get; set; }
        public string? file { get; set; }
        public int status { get; set; }
        public string? message { get; set; }
        public string? trace { get; set; }
    }
}

/*
 * Holds an error field plus codetrn and issuingagentbic strings, all nullable.
 */
namespace Belmemex.client.Internal
{
    internal class SxaCodetrnIssuingagentbicRep
    {
        public Erreur? error;
        public string? codetrn { get; set; }
        public string? issuingagentbic { get; set; }
    }
}

/*
 * Holds an error field and the rptfile string, both nullable.
 */
namespace Belmemex.client.Internal
{
    internal class GroupImportBatchRep
    {
        public Erreur? error;
        public string? rptfile { get; set; }
    }
}

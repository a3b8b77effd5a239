/*
 * Holds an optional error and the afresult string, both nullable.
 */
namespace Belmemex.client.Internal
{
    internal class PayManageFileCheckAfRep
    {
        public Erreur? error { get; set; }
        public string? afresult { get; set; }
    }
}

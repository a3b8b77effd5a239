/*
 * Holds an optional error and the fileid string, both nullable.
 */
namespace Belmemex.client.Internal
{
    internal class PayManageFileAddFileRep
    {
        public Erreur? error { get; set; }
        public string? fileid { get; set; }
    }
}

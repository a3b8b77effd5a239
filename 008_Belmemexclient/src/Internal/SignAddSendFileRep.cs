/*
 * Holds an optional error and the id string, both nullable.
 */
namespace Belmemex.client.Internal
{
    internal class SignAddSendFileRep
    {
        public Erreur? error { get; set; }
        public string? id { get; set; }
    }
}

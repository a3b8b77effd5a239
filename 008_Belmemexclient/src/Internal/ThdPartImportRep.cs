/*
 * Holds an optional error and two integer counters, iNbOfCrea and iNbOfMod.
 */
namespace Belmemex.client.Internal
{
    internal class ThdPartImportRep
    {
        public Erreur? error { get; set; }
        public int iNbOfCrea { get; set; }
        public int iNbOfMod { get; set; }
    }
}

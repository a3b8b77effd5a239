/*
 * Holds an optional error and a nullable list of Currency records.
 */
using Belmemex.client.Public;
using System.Collections.Generic;

namespace Belmemex.client.Internal
{
    internal class CurrencyListRep
    {
        public Erreur? error { get; set; }
        public List<Currency>? currencies { get; set; }
    }
}

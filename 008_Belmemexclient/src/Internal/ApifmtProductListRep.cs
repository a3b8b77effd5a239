/*
 * Holds an optional Erreur error and a nullable list of ProductList entries.
 */
using Belmemex.client.Public;
using System.Collections.Generic;

namespace Belmemex.client.Internal
{
    internal class ApifmtProductListRep
    {
        public Erreur? error { get; set; }
        public List<ProductList>? products { get; set; }
    }
}

/*
 * Holds an optional Erreur error and a nullable list of ApifmtFamily entries.
 */
using Belmemex.client.Public;
using System.Collections.Generic;

namespace Belmemex.client.Internal
{
    internal class ApifmtFamilyListRep
    {
        public Erreur? error { get; set; }
        public List<ApifmtFamily>? families { get; set; }
    }
}

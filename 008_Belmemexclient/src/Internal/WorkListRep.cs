/*
 * Holds an optional error and a nullable list of this namespace's own WorkList entries.
 */
using System.Collections.Generic;

namespace Belmemex.client.Internal
{
    internal class WorkListRep
    {
        public Erreur? error { get; set; }
        public List<WorkList>? works { get; set; }
    }
}

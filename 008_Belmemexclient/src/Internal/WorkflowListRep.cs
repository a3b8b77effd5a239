/*
 * Holds an optional error and a nullable list of public Workflow records.
 */
using System.Collections.Generic;
using Belmemex.client.Public;

namespace Belmemex.client.Internal
{
    internal class WorkflowListRep
    {
        public Erreur? error { get; set; }
        public List<Workflow>? workflows { get; set; }
    }
}

/*
 * Holds an optional error and two separate nullable lists of Prevision records, one for flows and
 * one for budgets.
 */
using System.Collections.Generic;
using Belmemex.client.Public;

namespace Belmemex.client.Internal
{
    internal class PrevisionFlowBudgetRep
    {
        public Erreur? error { get; set; }
        public List<Prevision>? flows { get; set; }
        public List<Prevision>? budgets { get; set; }
    }
}

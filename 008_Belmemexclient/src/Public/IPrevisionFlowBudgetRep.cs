using System;
using System.Runtime.InteropServices;

namespace Belmemex.client.Public
{
    // Interface du seul code de type PrevisionFlowBudgetRep
    [Guid("8568111B-58AD-45CC-8CA9-151374CDC755"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface IPrevisionFlowBudgetRep
    {
        // Liste des flows associés à une prévision
        [DispId(0x60020010)]
        object? flows { get; set; }

        // Liste des budgets associés à une prévision
        [DispId(0x60020022)]
        object? budgets { get; set; }
    }

    /// <summary>
    /// Public counterpart of Internal.PrevisionFlowBudgetRep. Flows and budgets are exposed as
    /// object so that scripts can read them through IDispatch.
    /// </summary>
    public class PrevisionFlowBudgetRep : IPrevisionFlowBudgetRep
    {
        /// <summary>
        /// Its DispIds, 0x60020010 and 0x60020022, are not contiguous. Scripts bind by id, so they
        /// must not be renumbered.
        /// </summary>
        public object? flows { get; set; }
        public object? budgets { get; set; }
    }
}

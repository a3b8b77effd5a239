using System;

using System.Runtime.InteropServices;

namespace Belmemex.client.Public
{
    // Interface de type WorkflowListRep
    [Guid("711DAF62-0EC3-436F-AABB-DF31CBB8CE29"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface IWorkflowListRep
    {
        // Tableau des workflows disponible pour la société
        [DispId(0x60020000)]
        object? workflows { get; set; }
    }

    /// <summary>
    /// Public counterpart of Internal.WorkflowListRep. The list is exposed as object so that it can
    /// pass through IDispatch.
    /// </summary>
    public class WorkflowListRep : IWorkflowListRep
    {
        /// <summary>
        /// Holds the workflows available for the company.
        /// </summary>
        public object? workflows { get; set; }
    }
}

/*
 * Exposes the nbofcrea and nbofmod counts to COM late-bound callers through an IDispatch interface
 * and its implementing class.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client.Public
{
    [Guid("85ED8DF6-4016-45D8-9A58-44134F48A5A2"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface IImportWhiteThdPartRep
    {
        [DispId(0x60020000)]
        int nbofcrea { get; set; }

        /// <summary>
        /// Late-bound callers find members by DispId, so this value must stay fixed once clients
        /// use it.
        /// </summary>
        [DispId(0x60020006)]
        int nbofmod { get; set; }
    }

    public class ImportWhiteThdPartRep : IImportWhiteThdPartRep
    {
        public int nbofcrea { get; set; }
        public int nbofmod { get; set; }
    }
}

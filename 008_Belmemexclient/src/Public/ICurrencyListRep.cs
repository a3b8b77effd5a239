/*
 * Exposes a currency list to COM late-bound callers through an IDispatch interface and a class
 * implementing it.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client.Public
{
    [Guid("2B419937-E99D-4D9A-B77C-B4387F1312D8"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface ICurrencyListRep
    {
        /// <summary>
        /// Typed as object, which COM interop marshals as a VARIANT.
        /// </summary>
        [DispId(0x60020000)]
        object? currencies { get; set; }
    }

    public class CurrencyListRep : ICurrencyListRep
    {
        public object? currencies { get; set; }
    }
}

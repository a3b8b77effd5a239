/*
 * Exposes a single afresult string to COM late-bound callers through an IDispatch interface and a
 * class implementing it.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client.Public
{
    [Guid("A45266FE-0C89-4C41-A520-0E9C10ECCE2F"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface IPayManageFileCheckAfRep
    {
        [DispId(0x60020000)]
        string? afresult { get; set; }
    }

    public class PayManageFileCheckAfRep : IPayManageFileCheckAfRep
    {
        public string? afresult { get; set; }
    }
}

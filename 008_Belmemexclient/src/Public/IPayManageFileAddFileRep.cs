/*
 * Exposes a single fileid string to COM late-bound callers through an IDispatch interface and a
 * class implementing it.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client.Public
{
    [Guid("5448FD63-A0B7-4646-BB64-40259ED41AD2"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface IPayManageFileAddFileRep
    {
        [DispId(0x60020000)]
        string? fileid { get; set; }
    }

    public class PayManageFileAddFileRep : IPayManageFileAddFileRep
    {
        public string? fileid { get; set; }
    }
}

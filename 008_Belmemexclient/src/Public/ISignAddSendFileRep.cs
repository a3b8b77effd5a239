/*
 * Exposes one id string to COM late-bound callers through an IDispatch interface and a matching
 * class.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client.Public
{
    [Guid("C7B50C1E-911A-472A-A81B-B47D8C5E3C37"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface ISignAddSendFileRep
    {
        [DispId(0x60020000)]
        string? id { get; set; }
    }

    public class SignAddSendFileRep : ISignAddSendFileRep
    {
        public string? id { get; set; }
    }
}

/*
 * Exposes the rid, refusals, rejects and state values to COM late-bound callers through an
 * IDispatch interface and a matching class.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client.Public
{
    [Guid("90E6CCBC-0081-4C6B-80A2-8F99641272D6"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface ISignAddFollowFileRep
    {
        [DispId(0x60020000)]
        string? rid { get; set; }

        /// <summary>
        /// Both booleans cross COM as VARIANT_BOOL values when read through IDispatch.
        /// </summary>
        [DispId(0x60020002)]
        bool refusals { get; set; }

        [DispId(0x60020004)]
        bool rejects { get; set; }

        [DispId(0x60020006)]
        string? state { get; set; }
    }

    public class SignAddFollowFileRep : ISignAddFollowFileRep
    {
        public string? rid { get; set; }
        public bool refusals { get; set; }
        public bool rejects { get; set; }
        public string? state { get; set; }
    }
}

/*
 * Inherits Fields15 and redeclares the same indexer with new, so lookups through a Fields20
 * reference bind to this getter. Key and result marshal as before.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ADODB
{
    [ComImport]
    [TypeIdentifier]
    [Guid("0000154D-0000-0010-8000-00AA006D2EA4")]
    public interface Fields20 : Fields15
    {
        [DispId(0)]
        new Field this[[In][MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
    }
}

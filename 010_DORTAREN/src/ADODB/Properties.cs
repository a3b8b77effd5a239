/*
 * Collection of Property objects built on _Collection. Its indexer at dispatch ID 0 takes any
 * object marshalled as a VARIANT and returns a Property interface from COM.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ADODB
{
    [ComImport]
    [TypeIdentifier]
    [Guid("00000504-0000-0010-8000-00AA006D2EA4")]
    public interface Properties : _Collection
    {
        [DispId(0)]
        Property this[[In][MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
    }
}

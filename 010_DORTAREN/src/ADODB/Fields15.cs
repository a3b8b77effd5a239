/*
 * Base collection of Field objects with one read-only indexer at dispatch ID 0. It takes any
 * object as a VARIANT key and returns the Field interface from COM.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ADODB
{
    [ComImport]
    [Guid("00001506-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifier]
    public interface Fields15 : _Collection
    {
        [DispId(0)]
        Field this[[In][MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
    }
}

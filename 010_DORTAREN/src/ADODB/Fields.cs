/*
 * Adds a read-only Count at dispatch ID 1 and redeclares the indexer of Fields20. The indexer's
 * Index is an object marshalled as a VARIANT, so an int or a string can be passed as the key.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ADODB
{
    [ComImport]
    [Guid("00001564-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifier]
    public interface Fields : Fields20
    {
        [DispId(1)]
        int Count
        {
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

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

/*
 * Collection of Parameter objects returned by Command15.Parameters. Its only member is an indexer
 * at dispatch ID 0 that takes a VARIANT key and returns a Parameter interface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ADODB
{
    [ComImport]
    [TypeIdentifier]
    [Guid("0000150D-0000-0010-8000-00AA006D2EA4")]
    public interface Parameters : _DynaCollection
    {
        [DispId(0)]
        Parameter this[[In][MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
    }
}

/*
 * Exposes the COM object's ConnectionString as a read-write default property at dispatch ID 0.
 * Both accessors marshal the .NET string as a BSTR, and the runtime dispatches them to the COM
 * object.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ADODB
{
    [ComImport]
    [Guid("00001515-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifier]
    [DefaultMember("ConnectionString")]
    public interface Connection15 : _ADO
    {
        [DispId(0)]
        string ConnectionString
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            // The value is marked In, so the string is passed to the COM side and nothing is
            // copied back into it.
            [DispId(0)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }
    }
}

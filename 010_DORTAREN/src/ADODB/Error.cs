/*
 * Wraps a COM error object and exposes only its Description text, a read-only default property
 * returned as a BSTR and converted to a .NET string.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ADODB
{
    [ComImport]
    [Guid("00000500-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifier]
    [DefaultMember("Description")]
    public interface Error
    {
        [DispId(0)]
        string Description
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
    }
}

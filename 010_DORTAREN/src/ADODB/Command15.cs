/*
 * Declares a COM interface whose only member is a read-only Parameters property at dispatch ID 0,
 * the default member. The runtime forwards each get to the COM object.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ADODB
{
    [ComImport]
    [Guid("00001508-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifier]
    [DefaultMember("Parameters")]
    public interface Command15 : _ADO
    {
        [DispId(0)]
        Parameters Parameters
        {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
    }
}

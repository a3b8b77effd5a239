/*
 * Extends Command15 by redeclaring Parameters with new at the same dispatch ID 0, so a call
 * through a Command25 reference binds to this getter rather than the inherited one.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ADODB
{
    [ComImport]
    [Guid("0000154E-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifier]
    [DefaultMember("Parameters")]
    public interface Command25 : Command15
    {
        [DispId(0)]
        new Parameters Parameters
        {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
    }
}

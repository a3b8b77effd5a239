/*
 * Exposes one COM property value as a read-write default member. The getter turns the VARIANT into
 * a boxed .NET object, and the setter converts the object back, passing it in only.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ADODB
{
    [ComImport]
    [TypeIdentifier]
    [Guid("00000503-0000-0010-8000-00AA006D2EA4")]
    [DefaultMember("Value")]
    public interface Property
    {
        [DispId(0)]
        object Value
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [DispId(0)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }
    }
}

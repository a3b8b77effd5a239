/*
 * Declares the base field interface, whose only member is the Value default property at dispatch
 * ID 0. Values cross to and from COM as VARIANTs held in a .NET object.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ADODB
{
    [ComImport]
    [Guid("0000154C-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifier]
    [DefaultMember("Value")]
    public interface Field20 : _ADO
    {
        [DispId(0)]
        object Value
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            // The setter is In only: the object is converted to a VARIANT and handed to COM, and
            // nothing is copied back.
            [DispId(0)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }
    }
}

/*
 * Describes a COM field object that adds a read-only Name and a read-write Type to the Value
 * property it inherits from Field20. The runtime dispatches each accessor to the COM object by its
 * dispatch ID.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ADODB
{
    [ComImport]
    [Guid("00001569-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifier]
    [DefaultMember("Value")]
    public interface Field : Field20
    {
        [DispId(1100)]
        string Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1100)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// Type travels as a 32-bit integer, so a code with no DataTypeEnum name still arrives and
        /// is kept as its raw number.
        /// </summary>
        [DispId(1102)]
        DataTypeEnum Type
        {
            [DispId(1102)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.I4)]
            get;
            [DispId(1102)]
            [param: In]
            [param: MarshalAs(UnmanagedType.I4)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }

        /// <summary>
        /// Redeclared with new so that a Field reference binds this Value. VARIANT marshalling
        /// turns the COM value into a boxed .NET object on get and back into a VARIANT on set.
        /// </summary>
        [DispId(0)]
        new object Value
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

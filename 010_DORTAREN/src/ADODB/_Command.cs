/*
 * Top of the command interface chain: _Command extends Command25 with the connection it uses, the
 * command text and an Execute method, and it redeclares Parameters once more. Execute is the only
 * method, and it returns a Recordset interface from COM. Each member is dispatched by the runtime
 * to the COM object under its dispatch ID.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ADODB
{
    [ComImport]
    [Guid("986761E8-7269-4890-AA65-AD7C03697A6D")]
    [TypeIdentifier]
    [DefaultMember("Parameters")]
    public interface _Command : Command25
    {
        /// <summary>
        /// The Connection passes as a COM interface pointer in both directions, and the setter
        /// hands the reference to the COM side as In only.
        /// </summary>
        [DispId(1)]
        Connection ActiveConnection
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [DispId(1)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }

        /// <summary>
        /// CommandText is marshalled as a BSTR both ways, at dispatch ID 2.
        /// </summary>
        [DispId(2)]
        string CommandText
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [DispId(2)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }

        [DispId(0)]
        new Parameters Parameters
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// RecordsAffected is an out parameter, so C# callers must still pass a variable even
        /// though it is marked Optional. Parameters is a ref VARIANT, and Options takes -1 when
        /// omitted.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        Recordset Execute([Optional][MarshalAs(UnmanagedType.Struct)] out object RecordsAffected, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object Parameters, [In] int Options = -1);
    }
}

/*
 * Declares COM interop views of an ADO connection and command, so managed code can open a database
 * connection, run transactions and execute parameterized commands through the native ADO objects.
 * Each member carries a DispId and is marked InternalCall, so the runtime forwards each call to
 * the COM object instead of running managed code. A command is tied to a connection through
 * ActiveConnection and is given its text and parameters, and Execute returns a Recordset. The
 * connection normally has to be opened before a command runs against it.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ADODB
{
    /// <summary>
    /// Because this interface is marked as a type identifier, it is matched to the ADO connection
    /// interface by its GUID rather than by assembly, and its default member is ConnectionString.
    /// </summary>
    [ComImport]
    [Guid("00001550-0000-0010-8000-00AA006D2EA4")]
    [DefaultMember("ConnectionString")]
    [TypeIdentifier]
    public interface _Connection : Connection15
    {
        [DispId(0)]
        string ConnectionString
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        void Close();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        int BeginTrans();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        void CommitTrans();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        void RollbackTrans();

        /// <summary>
        /// Every argument is optional: the three strings default to empty and Options defaults to
        /// -1, so a call with no arguments relies on the ConnectionString that is already set.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        void Open([In][MarshalAs(UnmanagedType.BStr)][Optional][DefaultParameterValue("")] string ConnectionString, [In][MarshalAs(UnmanagedType.BStr)][Optional][DefaultParameterValue("")] string UserID, [In][MarshalAs(UnmanagedType.BStr)][Optional][DefaultParameterValue("")] string Password, [In][Optional][DefaultParameterValue(-1)] int Options);

        [DispId(18)]
        int State
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(18)]
            get;
        }
    }

    [ComImport]
    [Guid("986761E8-7269-4890-AA65-AD7C03697A6D")]
    [DefaultMember("Parameters")]
    [TypeIdentifier]
    public interface _Command : Command25
    {
        [DispId(1)]
        Connection ActiveConnection
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [DispId(2)]
        string CommandText
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// RecordsAffected comes back as a VARIANT, Parameters is passed by reference as a VARIANT
        /// holding the argument values, and Options defaults to -1.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Recordset Execute([Optional][MarshalAs(UnmanagedType.Struct)] out object RecordsAffected, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object Parameters, [In] int Options = -1);

        /// <summary>
        /// Builds a Parameter from a name, type, direction, size and value, with defaults of an
        /// unnamed adEmpty input parameter of size 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Parameter CreateParameter([In][Optional][DefaultParameterValue("")][MarshalAs(UnmanagedType.BStr)] string Name, [Optional][DefaultParameterValue(DataTypeEnum.adEmpty)][In] DataTypeEnum Type, [In][Optional][DefaultParameterValue(ParameterDirectionEnum.adParamInput)] ParameterDirectionEnum Direction, [In][Optional][DefaultParameterValue(0)] int Size, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Value);

        [DispId(0)]
        Parameters Parameters
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}

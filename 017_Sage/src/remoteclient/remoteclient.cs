/*
 * Declares managed views of COM interfaces. Through them, .NET code can walk a collection of data
 * links, get each link's database accounts, and read or set an account's Name or test it with
 * IsRefPresent. Each collection exposes an indexer and a Count. ComImport with MethodImpl
 * InternalCall makes the runtime route every member call to the underlying COM object.
 * TypeIdentifier lets the runtime treat each interface as equivalent to another declaration
 * carrying the same GUID.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace remoteclient
{
    #region IDataLinks

    [ComImport, Guid("8AFB0056-7F67-4F72-8765-E501604BFEEC"), TypeIdentifier]
    public interface IDataLinks
    {
        [DispId(1)]
        IDataLink this[[In] int Index] { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(2)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; }

    }
    #endregion
    #region IDataLink

    [ComImport, Guid("C02C9AD3-BB50-4453-9815-3913B55EEB06"), TypeIdentifier]
    public interface IDataLink
    {
        /// <summary>
        /// The returned COM interface pointer is marshalled into an IDBAccounts view. That view is
        /// the only path from a link to its accounts.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        IDBAccounts GetDBAccounts();

    }
    #endregion

    #region IDBAccounts

    [ComImport, Guid("E301D7FC-665C-4740-9A41-7192D7359013"), TypeIdentifier]
    public interface IDBAccounts
    {
        [DispId(1)]
        IDBAccount this[[In] int Index] { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(2)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; }

    }
    #endregion
    #region IDBAccount

    [ComImport, Guid("97C9E5DD-7F10-4A4B-A80A-00BE01AC581A"), TypeIdentifier]
    public interface IDBAccount
    {
        [DispId(1)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// The string argument is marshalled as a BSTR. The COM result comes back as a managed
        /// bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        bool IsRefPresent([In, MarshalAs(UnmanagedType.BStr)] string _nta);
    }
    #endregion
}

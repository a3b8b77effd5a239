using System.Runtime.InteropServices;

namespace TorsaTo.BCPADMIN
{
    /// <summary>
    /// The underlying values are 0 and 1 in declaration order; inserting or reordering members
    /// changes what stored numbers mean.
    /// </summary>
    public enum NotificationProtocolType
    {
        smtp,
        o365graph,
    }

    /// <summary>
    /// The numbers follow declaration order, none as 0, starttls as 1 and impltls as 2, so new
    /// members belong at the end.
    /// </summary>
    public enum ServerMsgSecType
    {
        none,
        starttls,
        impltls,
    }

    public enum ServerMsgAuthType
    {
        none,
        login,
        plain,
        crammd5,
        digestmd5,
        ntlm,
        /// <summary>
        /// The value 9 is set explicitly, so the members before it take 0 to 5 and 6 to 8 are
        /// unused; this number is what gets stored or passed, so it must not be renumbered.
        /// </summary>
        auto = 9
    }
}
namespace TorsaTo.PDSADMIN
{
    public enum ServerMsgSecType
    {
        none,
        starttls,
        impltls,
    }

    public enum ServerMsgAuthType
    {
        none,
        login,
        plain,
        crammd5,
        digestmd5,
        ntlm,
        /// <summary>
        /// Kept numerically identical to the BCPADMIN copy, none through ntlm as 0 to 5 and auto as
        /// 9, so values can be cast between the two enums.
        /// </summary>
        auto = 9
    }
}
// Another copy of the XDLO interfaces: the one built is in assembly remoteclient (022_PrilaNia/src/remoteclient).
#if XDLO_INTERFACES_COPY
namespace remoteclient
{
    /// <summary>
    /// TypeIdentifier marks this as an embedded local copy of the COM interface; the Guid and every
    /// DispId must match the registered type library or late-bound calls reach the wrong member.
    /// </summary>
    [ComImport()]
    [Guid("C02C9AD3-BB50-4453-9815-3913B55EEB06")]
    [TypeIdentifier()]
    public interface IDataLink
    {
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetConnStrDBA();
        
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetConnStrDBO();
        
        [DispId(7)]
        string Provider
        {
            [DispId(7)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(7)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(9)]
        string InitCatalog
        {
            [DispId(9)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(9)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(31)]
        string Guid
        {
            [DispId(31)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(31)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

    }

    [ComImport()]
    [Guid("8AFB0056-7F67-4F72-8765-E501604BFEEC")]
    [TypeIdentifier()]
    public interface IDataLinks
    {
        [DispId(2)]
        int Count { [DispId(2)] get; }

        [DispId(5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDataLink Find([In, MarshalAs(UnmanagedType.BStr)] string bstrName);
    }

    [ComImport()]
    [Guid("AF5EC24F-D672-446B-89A6-E8C760DDE49E")]
    [TypeIdentifier()]
    public interface IDataLinksGroup
    {
        [DispId(1)]
        string Name
        {
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDataLinks GetDataLinks();

        [DispId(5)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetConnString([In, MarshalAs(UnmanagedType.BStr)] string Prod);
    }

    [ComImport()]
    [Guid("1B0E51E8-5861-47FE-B815-FFCC53D61F62")]
    [TypeIdentifier()]
    public interface IDataLinksGroups
    {
        [DispId(1)]
        int Count { [DispId(1)] get; }

        /// <summary>
        /// Indexed access to groups by integer; Count gives how many there are.
        /// </summary>
        [DispId(2)]
        IDataLinksGroup this[[In] int Index]
        {
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDataLinksGroup Find([In, MarshalAs(UnmanagedType.BStr)] string bstrName);
    }

    [ComImport()]
    [Guid("808AA8A9-1F10-47E3-B117-E2EBAE6588EF")]
    [TypeIdentifier()]
    public interface IXDLOCOM
    {
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDataLinksGroups GetDLGroups();
        
        [DispId(8)]
        enNTAccountStatus ClientNTAccountStatus { [DispId(8)] get; }

        [DispId(20)]
        void CloseSession();
        
        [DispId(30)]
        void Exit();
        
    }
        /// <summary>
        /// The scope and name let the runtime treat this enum as the same type as the one in the
        /// type library.
        /// </summary>
        [TypeIdentifier("0634f0f1-a5be-4dd9-a44b-71c7710a03ec", "remoteclient.enNTAccountStatus")]
        public enum enNTAccountStatus
        {
            /// <summary>
            /// Zero means no access right was granted.
            /// </summary>
            NotGranted,
            Administrator,
            User,
        }
}
#endif

/*
 * Declares the client-side contracts of the data-link server as interfaces, plus enums whose
 * numbers copy the server's. Navigation starts at an IXDLOCOM session: GetDLGroups or
 * GetUserDLGroups yields a groups collection. From there, each group gives its data links, each
 * link its database accounts, and each account its credentials and authorization kind. IDComXDLO
 * hands out that session, and ICSCache reads a single value of a product's link for an account.
 * The five interfaces marked ComImport bind to server objects by their GUIDs; the others are plain
 * .NET interfaces.
 */
namespace remoteclient
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// The server's values are 0, 1 and 2. The four extra names are aliases of 0 and compare equal
    /// to NotGranted, and formatting 0 may print any of those five names, so test the value rather
    /// than its text.
    /// </summary>
    public enum enNTAccountStatus
    {
        NotGranted=0,
        Administrator,
        User,
        // Names the callers use for the no-access status.
        enMember = NotGranted,
        enumNTAccountNoAccess = NotGranted,
        enNTAccountNotFound = NotGranted,
        enNTAccountStatusNoGrantedAccount = NotGranted
    }

    /// <summary>
    /// Value kinds of ICSCache.GetEx; the numbers are those of XDLO_COM_SERVER.enRetValueType.
    /// </summary>
    public enum enRetValueType
    {
        /// <summary>
        /// 0 is the server's rvtCS_Default and 4 its rvtODBC_CS_Default; the server's 1, 2 and 3
        /// (DBA, DBO, ODBC DSN) have no name here but can still be passed by casting the number.
        /// </summary>
        enGetConnString = 0,
        enGetODBCConnString = 4,
        enRVTWorkgroup = 8,
        /// <summary>
        /// Same value as enRVTWorkgroup, so both ask for the server's rvtUserWorkgroupName and the
        /// server cannot tell them apart.
        /// </summary>
        enRetValueAsString = 8,
        enGetInitialCatalog = 9
    }

    /// <summary>
    /// Authorization of a database account; the numbers are those of
    /// XDLO_COM_SERVER.enAuthorizationType (system, server).
    /// </summary>
    public enum enAuthorizationType
    {
        /// <summary>
        /// The server's third kind, atDefault, is 2 and has no name here; a 2 read back from an
        /// account still fits the enum but matches neither member.
        /// </summary>
        enAuthtypeWindows = 0,
        enAuthtypeDBMS = 1
    }

    #region IDataLink
    /// <summary>
    /// With no InterfaceType attribute a ComImport interface is dual, so early-bound calls go by
    /// member order, not by DispId; adding, removing or reordering members would call a different
    /// server method.
    /// </summary>
    [ComImport]
    [Guid("C02C9AD3-BB50-4453-9815-3913B55EEB06")]    
    public interface IDataLink
    {

        /// <summary>
        /// When ntName is omitted, the caller's compiled call passes "users"; the default is fixed
        /// into each caller, so changing it needs callers rebuilt.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(4)]
        string GetConnStr([In, MarshalAs(UnmanagedType.BStr)] string ntName = "users");
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetConnStrDBA();        

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetConnStrDBO();        

        /// <summary>
        /// Getter and setter share DispId 31, as a COM property's get and put do.
        /// </summary>
        [DispId(31)]
        string Guid { [MethodImpl(MethodImplOptions.InternalCall), DispId(31)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get; [MethodImpl(MethodImplOptions.InternalCall), DispId(31)]
        [param: In, MarshalAs(UnmanagedType.BStr)]
        set; }

        [DispId(1)]
        string Name { get; set; }

        [DispId(3)]
        IDBAccounts GetDBAccounts();

        [DispId(7)]
        string Provider { get; set; }

        [DispId(8)]
        string DataSource { get; set; }

        [DispId(9)]
        string InitCatalog { get; set; }

        [DispId(10)]
        string DSN { get; set; }

        [DispId(11)]
        string ServerVersion { get; set; }

        [DispId(12)]
        string ODBCDriver { get; set; }

        [DispId(13)]
        bool IsODBC { get; set; }

        [DispId(14)]
        bool IsAvailabilityGroup { get; set; }

        [DispId(15)]
        string ExtraParameters { get; set; }

        [DispId(16)]
        bool IsClientDBO { get; }

        [DispId(17)]
        string GetDSNCS(string ntName);
       
    }
    #endregion




    #region IDataLinks

    [ComImport]
    [Guid("8AFB0056-7F67-4F72-8765-E501604BFEEC")]    
    public interface IDataLinks
    { 
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDataLink Find([In, MarshalAs(UnmanagedType.BStr)] string bstrName);

        [DispId(1)]
        IDataLink this[int Index] { get; }

        [DispId(2)]
        int Count { get; }

        [DispId(3)]
        IDataLink AddNew(string bstrName, string bstrProvider, string bstrDataSource, string bstrInitCatalog);

        [DispId(4)]
        void Remove(string bstrName);

     }



    #endregion

    #region IDataLinksGroup

    /// <summary>
    /// ComImport and dual like IDataLink, so member order here must stay as it is.
    /// </summary>
    [ComImport]
    [Guid("AF5EC24F-D672-446B-89A6-E8C760DDE49E")]    
    public interface IDataLinksGroup
    {
        [DispId(1)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        [param: In, MarshalAs(UnmanagedType.BStr)]
        set; }


        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDataLinks GetDataLinks();

        [DispId(5)]
        string GetConnString(string Prod);
    }

    /// <summary>
    /// The group object the groups collection hands out.
    /// </summary>
    public interface XDLGroup : IDataLinksGroup
    {
    }
    #endregion

    #region IDataLinksGroups
    [ComImport]
    [Guid("1B0E51E8-5861-47FE-B815-FFCC53D61F62")]    
    public interface IDataLinksGroups
    {        
        [DispId(1)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        get; }

        [DispId(2)]
        IDataLinksGroup this[[In] int Index] { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        get; }
        
        /// <summary>
        /// Returns XDLGroup rather than IDataLinksGroup; XDLGroup adds no members, so callers reach
        /// the same members either way.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        XDLGroup Find([In, MarshalAs(UnmanagedType.BStr)] string bstrName);

        [DispId(3)]
        IDataLinksGroup AddNew(string bstrName);

        [DispId(4)]
        void Remove(string bstrName);

        [DispId(6)]
        IDataLinksGroup GetByLoggedNTUser(string bstrNTUser);

        [DispId(7)]
        void MoveNTAccount(string bstrNTUser, string bstrGroupName);

        [DispId(8)]
        int IsNTUserGrantedToWrite(string bstrNTUser);
           
    }

    #endregion



  

    #region IXDLOCOM
    [ComImport]
    [Guid("808AA8A9-1F10-47E3-B117-E2EBAE6588EF")]    
    public interface IXDLOCOM
    {        

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDataLinksGroups GetDLGroups();


        /// <summary>
        /// Typed as this namespace's enNTAccountStatus, whose 0, 1 and 2 line up with the server's
        /// NotGranted, Administrator and User.
        /// </summary>
        [DispId(8)]
        enNTAccountStatus ClientNTAccountStatus { [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        get; }


        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        void CloseSession();


        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(30)]
        void Exit();

        [DispId(2)]
        IDataLinksGroups GetUserDLGroups(string bstrNTUser);

    }
    #endregion

    #region IDBAccounts
    /// <summary>
    /// Plain interface with no ComImport or Guid; IDataLink.GetDBAccounts returns it.
    /// </summary>
    public interface IDBAccounts
    {
        [DispId(1)]
        IDBAccount this[int Index] { get; }

        [DispId(2)]
        int Count { get; }

        /// <summary>
        /// Type takes this namespace's enAuthorizationType, so only 0 (Windows) and 1 (DBMS) have
        /// names.
        /// </summary>
        [DispId(3)]
        IDBAccount AddNew(string bstrName, string bstrUser, string bstrPassword, enAuthorizationType Type);
    }
    #endregion

    #region IDBAccount
    /// <summary>
    /// One account of a data link; AuthorizationType holds one of the two enAuthorizationType
    /// members.
    /// </summary>
    public interface IDBAccount
    {
        [DispId(1)]
        string Name { get; set; }

        [DispId(2)]
        string User { get; set; }

        [DispId(3)]
        string Password { get; set; }

        [DispId(4)]
        enAuthorizationType AuthorizationType { get; set; }

        [DispId(6)]
        bool IsRefPresent(string _nta);
    }
    #endregion

    #region IDComXDLO
    /// <summary>
    /// The entry object: opens a remote XDLO session and writes its changes back.
    /// </summary>
    public interface IDComXDLO
    {
        IXDLOCOM GetRemoteXDLO();

        /// <summary>
        /// Takes an IXDLOCOM, the type GetRemoteXDLO returns.
        /// </summary>
        void Update(IXDLOCOM pXDLO);
    }
    #endregion

    #region ICSCache
    /// <summary>
    /// Values of a product's data link for an NT account (empty: the logged user).
    /// </summary>
    public interface ICSCache
    {
        /// <summary>
        /// Type defaults to enGetODBCConnString (4, the server's rvtODBC_CS_Default). That default
        /// is fixed into each caller at compile time, so GetEx(account, product) asks for the ODBC
        /// connection string.
        /// </summary>
        string GetEx(string bstrNTAccount, string bstrProduct, enRetValueType Type = enRetValueType.enGetODBCConnString);
    }
    #endregion

}

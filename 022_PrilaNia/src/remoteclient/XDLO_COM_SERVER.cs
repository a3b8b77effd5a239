namespace remoteclient
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// This duplicates the enum of the same name in XDLO_COM_SERVER but under a different
    /// type-library GUID; the two are distinct types and need a cast between them.
    /// </summary>
    [TypeIdentifier("0634f0f1-a5be-4dd9-a44b-71c7710a03ec", "remoteclient.enNTAccountStatus")]
    public enum enNTAccountStatus
    {
        NotGranted=0,
        Administrator,
        User        
    }

    #region IDataLink
    /// <summary>
    /// Calls dispatch through the COM vtable in declaration order, so members here must not be
    /// reordered or removed.
    /// </summary>
    [ComImport]
    [TypeIdentifier]
    [Guid("C02C9AD3-BB50-4453-9815-3913B55EEB06")]    
    public interface IDataLink
    {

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
        /// Getter and setter share DispId 31 because COM distinguishes a property get from a put by
        /// invoke kind, not by id.
        /// </summary>
        [DispId(31)]
        string Guid { [MethodImpl(MethodImplOptions.InternalCall), DispId(31)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get; [MethodImpl(MethodImplOptions.InternalCall), DispId(31)]
        [param: In, MarshalAs(UnmanagedType.BStr)]
        set; }
       
    }
    #endregion




    #region IDataLinks

    [ComImport]
    [TypeIdentifier]
    [Guid("8AFB0056-7F67-4F72-8765-E501604BFEEC")]    
    public interface IDataLinks
    { 
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDataLink Find([In, MarshalAs(UnmanagedType.BStr)] string bstrName);

     }



    #endregion

    #region IDataLinksGroup

    [ComImport]
    [TypeIdentifier]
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
    }
    #endregion

    #region IDataLinksGroups
    [ComImport]
    [TypeIdentifier]
    [Guid("1B0E51E8-5861-47FE-B815-FFCC53D61F62")]    
    public interface IDataLinksGroups
    {        
        [DispId(1)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        get; }

        /// <summary>
        /// The valid index range is set by the server; Count alone does not show whether it starts
        /// at 0 or 1.
        /// </summary>
        [DispId(2)]
        IDataLinksGroup this[[In] int Index] { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        get; }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDataLinksGroup Find([In, MarshalAs(UnmanagedType.BStr)] string bstrName);
           
    }

    #endregion



  

    #region IXDLOCOM
    [ComImport]
    [TypeIdentifier]
    [Guid("808AA8A9-1F10-47E3-B117-E2EBAE6588EF")]    
    public interface IXDLOCOM
    {        

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDataLinksGroups GetDLGroups();


        [DispId(8)]
        enNTAccountStatus ClientNTAccountStatus { [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        get; }


        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        void CloseSession();


        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(30)]
        void Exit();

    }
    #endregion

}

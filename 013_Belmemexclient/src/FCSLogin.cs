/*
 * Declares COM-visible, dispatch-only interfaces describing the request and reply shapes for
 * function rights, connection strings, features, user information, session connections and service
 * logins. Each interface has only get/set properties, so it carries data and holds no logic.
 * Late-bound callers reach each property through its fixed DispId, and the interface is identified
 * by its GUID.
 */
using System.Runtime.InteropServices;


namespace Belmemex.client
{
    /// <summary>
    /// The GUID is the interface identity that COM clients bind to, so changing it breaks any
    /// client built against the current value.
    /// </summary>
    [GuidAttribute("2550DA99-4F0B-4896-B84B-8E7C39A9EA58"), ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IFunctionRightsReq
    {
        /// <summary>
        /// An enum-typed property crosses the dispatch boundary as the enum's underlying integer,
        /// so renumbering the enum's members changes what callers must send.
        /// </summary>
        [DispId(0x60010000)]
        FunctionRightsLevel level { get; set; }
        [DispId(0x60010002)]
        string code { get; set; }
        /// <summary>
        /// Under default interop marshaling a string array travels as a SAFEARRAY of BSTR, so
        /// script callers must pass an array rather than a delimited string.
        /// </summary>
        [DispId(0x60010004)]
        string[] functions { get; set; }
    }

    [GuidAttribute("896200F6-A467-4BD9-BBAC-1031D7B5CBEA"), ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IFuncRight
    {
        [DispId(0x60010000)]
        string function { get; set; }
        [DispId(0x60010002)]
        bool right { get; set; }
    }

    [GuidAttribute("A4C6CE17-A617-407E-B250-80FB9E29FAC4"), ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IConnectionStringReqPub
    {
        [DispId(0x60010000)]
        DatabaseProductID product { get; set; }
        [DispId(0x60010002)]
        DatabaseOwner type { get; set; }
    }

    [GuidAttribute("76272EBF-E57F-4424-933A-6B8B7C6CF365"), ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IFeature
    {
        [DispId(0x60010000)]
        string id { get; set; }

        [DispId(0x60010002)]
        string description { get; set; }

        /// <summary>
        /// DispId 0 makes value the default member, so a dispatch caller that reads or assigns the
        /// object without naming a member reaches this property.
        /// </summary>
        [DispId(0)]
        string value { get; set; }
    }

    [GuidAttribute("E9E69D7F-1D06-4983-990F-64843AA5F0F8"), ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDataUserInfosReq
    {
        [DispId(0x60010000)]
        string username { get; set; }

        /// <summary>
        /// A .NET bool on a dispatch interface is marshaled as VARIANT_BOOL by default, where true
        /// is -1 rather than 1.
        /// </summary>
        [DispId(0x60010002)]
        bool bGetRules { get; set; }

        [DispId(0x60010004)]
        bool bGetProfilsAndSites { get; set; }
    }

    [GuidAttribute("35D01FA8-CE30-4F39-BD76-7A1C28692ECF"), ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IFrpSessionConnInfoRep
    {
        [DispId(0x60010000)]
        string sessioncode { get; set; }
        [DispId(0x60010002)]
        string connectioncode { get; set; }
        [DispId(0x60010004)]
        string paraphfileid { get; set; }
    }

    [GuidAttribute("17CC89F4-5A92-480D-8E56-7C481A32509D"), ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IFrpSessionConnInfoReq
    {
        [DispId(0x60010000)]
        string codetrn { get; set; }
        [DispId(0x60010002)]
        string issuingagentbic { get; set; }
        [DispId(0x60010004)]
        string parties { get; set; }
        [DispId(0x60010006)]
        string send { get; set; }
        [DispId(0x60010008)]
        string filedata { get; set; }
        [DispId(0x6001000A)]
        string federatewkgrp { get; set; }
        [DispId(0x6001000C)]
        string payidjob { get; set; }
        [DispId(0x6001000E)]
        string workflow { get; set; }
        [DispId(0x60010010)]
        string payidfile { get; set; }
    }

    [GuidAttribute("6F100A88-DAAA-4DD8-BB7B-14D26E5E2C8C"), ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDoLoginServiceReq
    {
        [DispId(0x60010000)]
        ServiceName servicename { get; set; }
        [DispId(0x60010002)]
        string workgroup { get; set; }
    }

    [GuidAttribute("18F0E52F-C37A-4382-ABC5-63577465AD0F"), ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDoLoginServiceExtReq
    {
        /// <summary>
        /// Keeps the same DispIds as IDoLoginServiceReq for servicename and workgroup and adds
        /// apikey at the next id, so a caller can bind the shared members by the same numbers on
        /// either request.
        /// </summary>
        [DispId(0x60010000)]
        ServiceName servicename { get; set; }
        [DispId(0x60010002)]
        string workgroup { get; set; }
        [DispId(0x60010004)]
        string apikey { get; set; }
    }
}

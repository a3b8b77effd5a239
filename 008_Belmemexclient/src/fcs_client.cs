/*
 * Declares the data shapes used by this client: COM interfaces for work, workflow and workgroup
 * requests and replies, enums of login, product, license, schema, language and service codes, and
 * internal reply classes. The COM interfaces fix their GUIDs and dispatch IDs, so late-bound
 * callers keep working across rebuilds. The internal classes are not marked ComVisible and stay
 * out of COM. Every class whose name ends in Rep holds an Erreur next to its payload fields, so
 * one status shape serves all replies. None of the types carries logic; they only hold values that
 * other code sets and reads.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.InteropServices;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Net.Security;

namespace Belmemex.client
{
    /// <summary>
    /// Guid fixes the interface ID, and InterfaceIsIDispatch exposes the members only through
    /// IDispatch, so script and late-bound clients reach them by dispatch ID. Changing the Guid
    /// breaks callers that registered or cached it.
    /// </summary>
    [ComVisible(true)]
    [Guid("EBF51822-6AC8-4AF8-8285-E246C8646DBF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWorkExecReq
    {
        /// <summary>
        /// Dispatch IDs start at 0x60020000 and step by 2 per property (offsets 0, 2, 4, 6, 8). A
        /// new member needs an unused offset, and changing an existing one breaks late-bound
        /// callers that cached the ID.
        /// </summary>
        [DispId((int)(0x60020000 + 0))]
        ApifmtProductID product { get; set; }
        [DispId((int)(0x60020000 + 2))]
        string project { get; set; }
        [DispId((int)(0x60020000 + 4))]
        string work { get; set; }
        [DispId((int)(0x60020000 + 6))]
        string parameters { get; set; }
        [DispId((int)(0x60020000 + 8))]
        bool concatdata { get; set; }
    }

    [ComVisible(true)]
    [Guid("23250664-DE65-4D9C-A83D-4A45074F02EF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWorkList
    {
        [DispId((int)(0x60020000 + 0))]
        string code { get; set; }
        [DispId((int)(0x60020000 + 2))]
        string name { get; set; }
        [DispId((int)(0x60020000 + 4))]
        string version { get; set; }
        /// <summary>
        /// types and tasks are typed object, so any value, arrays included, crosses IDispatch as a
        /// VARIANT and callers must cast it themselves.
        /// </summary>
        [DispId((int)(0x60020000 + 6))]
        object types { get; set; }
        [DispId((int)(0x60020000 + 8))]
        object tasks { get; set; }
    }

    [ComVisible(true)]
    [Guid("16EE820B-A468-473E-86C3-9EBAFE0CA08E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWorkListRep
    {
        [DispId((int)(0x60020000 + 0))]
        object works { get; set; }
    }

    [ComVisible(true)]
    [Guid("CE8AF801-6DFC-405D-9277-C1435E013512")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWorkListReq
    {
        [DispId((int)(0x60020000 + 0))]
        string product { get; set; }
        [DispId((int)(0x60020000 + 2))]
        string project { get; set; }
    }

    [ComVisible(true)]
    [Guid("9CB1BE7F-2906-4412-8F61-306EB8656DFA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWorkflow
    {
        [DispId((int)(0x60020000 + 0))]
        string elmntid { get; set; }
        [DispId((int)(0x60020000 + 2))]
        string description { get; set; }
        [DispId((int)(0x60020000 + 4))]
        string format { get; set; }
        [DispId((int)(0x60020000 + 6))]
        string ctrlaf { get; set; }
        [DispId((int)(0x60020000 + 8))]
        string suite { get; set; }
        [DispId((int)(0x60020000 + 10))]
        string suitesession { get; set; }
        [DispId((int)(0x60020000 + 12))]
        string suiteconnexion { get; set; }
    }

    [ComVisible(true)]
    [Guid("41FBD965-9512-4216-B484-6DC0B2732A64")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWorkflowListRep
    {
        [DispId((int)(0x60020000 + 0))]
        object workflows { get; set; }
    }

    /// <summary>
    /// Has the same members and dispatch IDs as IWorkgroupListRep but a separate Guid. COM treats
    /// the two as distinct interfaces, and QueryInterface for one does not find the other unless an
    /// object implements both.
    /// </summary>
    [ComVisible(true)]
    [Guid("F9FA4691-E0EE-4E33-8DA9-6E2C66A7D283")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWorkgroupListNtRep
    {
        [DispId((int)(0x60020000 + 0))]
        string selectedworkgroup { get; set; }
        [DispId((int)(0x60020000 + 2))]
        object workgroups { get; set; }
    }

    [ComVisible(true)]
    [Guid("48F6133C-704B-492A-AF7A-64329FAE0364")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWorkgroupListNtReq
    {
        [DispId((int)(0x60020000 + 0))]
        string user { get; set; }
    }

    [ComVisible(true)]
    [Guid("9B4D9F23-170C-4EF1-909D-1BC4AB066B93")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWorkgroupListRep
    {
        [DispId((int)(0x60020000 + 0))]
        string selectedworkgroup { get; set; }
        [DispId((int)(0x60020000 + 2))]
        object workgroups { get; set; }
    }

    /// <summary>
    /// No explicit values, so the members are 0 to 3 in declaration order (SAMLV2_AUTH = 0,
    /// WINNT_AUTH = 3). Inserting or reordering members changes what any stored or transmitted
    /// number means.
    /// </summary>
    public enum LoginMode
    {
        SAMLV2_AUTH, STRONG_AUTH, STANDARD_AUTH,
        WINNT_AUTH
    }

    public enum LoginProductID
    {
        XCS = 0,
        XBE = 1,
        XBESign = 2,
        U2 = 3,
        U2Sign = 4,
        U2Com = 5
    }
    
    /// <summary>
    /// Values are sparse (400, 440, 600, 1000, 3000, 6000). Casting another int, such as 500,
    /// yields an unnamed value that Enum.IsDefined rejects and ToString prints as digits.
    /// </summary>
    public enum ProductRights 
    {
        SAGE_XRT_TREASURY_SIGNATURE = 400,
        SAGE_XRT_TREASURY_COMMUNICATION = 440,
        SAGE_XRT_COMMON_SERVICES = 600,
        SAGE_XRT_BUSINESS_EXCHANGE = 1000,
        SAGE_XRT_TREASURY = 3000,
        SAGE_XRT_FUNCTIONAL_SERVICE = 6000
    }
    public enum ProductRightsLevel
    {
        CURRENTUSER = 0,
        USER = 1
    }

    public enum LicenseProductID
    {
        FORMATS = 0,
        U2 = 1,
        PDS = 2,
        BCP = 3,
        CONVERTERS = 4,
        SXA = 5
    }
    /// <summary>
    /// LicenseProductID and SchemaProductID both name BCP and PDS but with different numbers (BCP
    /// is 3 there and 0 here). A value cast from one enum to the other changes meaning.
    /// </summary>
    public enum SchemaProductID
    {
        BCP = 0,
        PDS = 1,
        UN2 = 2,
        XBE = 3,
        NEXT = 4
    }
    public enum LanguageID
    {
        French = 0,
        English = 1,
        Spanish = 2,
        German = 3,
        Italian = 4,
        Portuguese = 5,
        Polish = 6,
        Catalan = 7
    }
    /// <summary>
    /// Explicit values run consecutively from 0 to 15, so adding a member at the end keeps the
    /// existing numbers stable.
    /// </summary>
    public enum ServiceName
    {
        XRTCOM = 0,
        XRTSIGN = 1,
        SRA = 2,
        RAPI = 3,
        P5CWEB = 4,
        P5COM = 5,
        P5CAUT = 6,
        XSMONITOR = 7,
        BCPCOMM = 8,
        COMSIGNAPI = 9,
        SXA = 10,
        SXT = 11,
        BFL = 12,
        XRTCOMADM = 13,
        XRTSIGNADM = 14,
        XRTSIGNCLI = 15
    }
}

namespace Belmemex.client.Internal
{
    /// <summary>
    /// These classes have default internal access, so code elsewhere in the assembly can fill and
    /// read their public fields directly, but COM cannot see them.
    /// </summary>
    class SecretCodeRep
    {
        public Erreur error;
        public string secretcode;
        public string secretqrcode;
    };
    class VerifCodeRep
    {
        public Erreur error;
        /// <summary>
        /// valid is a string, not a bool, so callers must compare its text rather than test it
        /// directly.
        /// </summary>
        public string valid;
    };
    class UserInfosRep
    {
        public Erreur error;
        public User user;
        public Public.UserInfosRules rules;
    };
    class UserListRep
    {
        public Erreur error;
        public User[] users;
        public Public.Profile[] profiles;
        public Public.Site[] sites;
    };
    class ProfileListRep
    {
        public Erreur error;
        public Public.Profile[] profiles;
    };
    class DoLoginServiceRep
    {
        /// <summary>
        /// DoLoginServiceRep, RefreshTokenRep and GenerateTokenRep have identical fields, error and
        /// cryptednewtoken, but remain separate types.
        /// </summary>
        public Erreur error;
        public string cryptednewtoken;
    };
    class RefreshTokenRep
    {
        public Erreur error;
        public string cryptednewtoken;
    };
    class GenerateTokenRep
    {
        public Erreur error;
        public string cryptednewtoken;
    };
    class FunctionRightsRep
    {
        public Erreur error;
        public List<Public.FuncRight> functions;
    };
    class ProductRightsRep
    {
        public Erreur error;
        public List<Public.FuncRight> functions;
    };
    class UmFeaturesProductKeyRep
    {
        public Erreur error;
        public string featuresproductkey;
    };
    class UmDataVersionRep
    {
        public Erreur error;
        /// <summary>
        /// dataversion is an int and reads 0 when never assigned, so a real 0 cannot be told apart
        /// from a missing value.
        /// </summary>
        public int dataversion;
    };
    class ConnectionStringRep
    {
        public Erreur error;
        public string sConnectionString;
    };
    class CorrespondanceTranslateRep
    {
        public Erreur error;
        public string outvalue;
    };
    /// <summary>
    /// This class, CorrespondanceDeleteRep, CheckUserRep and PasswordByActionRep carry only an
    /// Erreur, so success or failure is all they report.
    /// </summary>
    class CorrespondanceCreateRep
    {
        public Erreur error;
    };
    class CorrespondanceDeleteRep
    {
        public Erreur error;
    };
    class TranscoTableListRep
    {
        public Erreur error;
        public List<Public.Table> tables;
    };
    class ApifmtWorkDataRep
    {
        public Erreur error;
        public Belmemex.client.WorkList work;
    }
    class ApifmtPostWorkSyncRep
    {
        public Erreur error;
        public string file;
        public string trace;
    }
    class LicenseListRep
    {
        public Erreur error;
        public List<Public.License> licenses;
        public List<Public.Product> products;
    }
    class LicenseDetailsRep
    {
        public Erreur error;
        public List<Public.Feature> features;
    };
    class LicenseCreateRep
    {
        public Erreur error;
        public string enddate;
    };
    /// <summary>
    /// idjob also appears in the three following follow replies and in ImportStmtRep.
    /// </summary>
    class PayPostTrnRep
    {
        public string idjob;
        public Erreur error;
    }
    class PayFollowBatchRep
    {
        public string idjob;
        public Erreur error;
        public string file;
        public string message;
    }
    class BsFollowImportRep
    {
        public string idjob;
        public Erreur error;
        public string file;
        public string message;
    }
    class PayFollowTrnInXrtSolutionsRep
    {
        public string idjob;
        public Erreur error;
        public List<Public.TransactionRep> transactions;
    }
    class CheckUserRep
    {
        public Erreur error;
    }
    /// <summary>
    /// number and hresult are separate ints. An HRESULT with its high bit set is stored as a
    /// negative number; for example, 0x80004005 reads as -2147467259.
    /// </summary>
    class Erreur
    {
        public int number;
        public int hresult;
        public string description;
    }

    class OperationGetDataToCtrlRep
    {
        public Erreur error;
        public string file;
    }
    class LoginRep
    {
        public Erreur error;
        public string authorization;
        public string description;
        public string twofactorauth;
        public string fcsuser;
        public string idpurl;
    }
    /// <summary>
    /// Repeats the first four fields of LoginRep but lacks fcsuser and idpurl.
    /// </summary>
    class PasswordRep
    {
        public Erreur error;
        public string authorization;
        public string description;
        public string twofactorauth;
    }
    class PasswordByActionRep
    {
        public Erreur error;
    }
    class ImportStmtRep
    {
        public Erreur error;
        public string idjob;
    }
    /// <summary>
    /// keysize is stored apart from modulus, and nothing here checks that the two agree.
    /// RSAParameters takes byte arrays, so modulus and exponent must be converted from these
    /// strings before use.
    /// </summary>
    class RsaPublicKey
    {
        public int keysize;
        public string modulus;
        public string exponent;
    }
    class PublicKeyRep
    {
        public Erreur error;
        public RsaPublicKey rsapublickey;
    }
    /// <summary>
    /// Each of the seven settings groups has a matching string field with the lastactionuser_
    /// prefix and the same suffix. Adding a group means adding both fields to keep the pairs
    /// aligned.
    /// </summary>
    class ParamsInfosRep
    {
        public Public.DataParamsUpdateSAML saml;
        public Public.DataParamsUpdateSageID sageid;
        public Public.DataParamsUpdateSecure sec;
        public Public.DataParamsUpdateLDAP ldap;
        public Public.DataParamsUpdatePassword pwd;
        public Public.DataParamsUpdateActivation activation;
        public Public.DataParamsUpdateElmntSec elmntsec;
        public string lastactionuser_saml;
        public string lastactionuser_sageid;
        public string lastactionuser_sec;
        public string lastactionuser_ldap;
        public string lastactionuser_pwd;
        public string lastactionuser_activation;
        public string lastactionuser_elmntsec;
        public Erreur error;
    }
}

/*
 * Declares a COM-visible IDispatch contract through which outside callers reach a tree of data
 * link groups, data links, database accounts, references and NT accounts. Every member except
 * XDLOGetSession takes a string token as its first argument. Each item is addressed by a chain of
 * string identifiers passed on every call, one added per level: groups, group, links, link,
 * accounts, account, references. The interface keeps no state of its own, so each call carries its
 * full path. NT accounts hang off the group level, and references point back to them through four
 * identifiers.
 */
using System.Runtime.InteropServices;

namespace Belmemex.client {
    /// <summary>
    /// This fixed GUID is the interface identifier that registered COM clients bind to, so changing
    /// it detaches every existing client.
    /// </summary>
    [Guid("DA4088C4-EB36-400B-B6DA-9672F73E8F89")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IBelmeMexXdlo {
        /// <summary>
        /// This is the only member with no token parameter, and it returns a string. That matches
        /// the string token that every other member takes first.
        /// </summary>
        string XDLOGetSession();

        /// <summary>
        /// Returns nothing, so a caller learns of a failure only through a COM error raised by the
        /// implementation.
        /// </summary>
        void XDLOCloseSession(string token);

        string XDLOGetDLGroups(string token, string user);

        int XDLOVersion(string token);

        /// <summary>
        /// The type argument is a 16-bit short, unlike the int type used for database accounts. COM
        /// callers must pass a value that fits in 16 bits.
        /// </summary>
        string XDLOGetEx(string token, string ntaccount, string product, short type);

        string XDLOServPrcName(string token);

        void XDLOUpdate(string token);

        /// <summary>
        /// Same token-only signature as XDLOUpdate but returns an int, so callers needing a result
        /// must use this one.
        /// </summary>
        int XDLOUpdateEx(string token);

        /// <summary>
        /// Returns a 16-bit short rather than an int, as XDLOGetEx's type argument does.
        /// </summary>
        short XDLOClientNTAccountStatus(string token);

        bool XDLOIsExistentNtGroup(string token, string ntaccount);

        string XDLOLocalAdministratorsGroupName(string token);

        //DATA LINKS GROUPS
        int DLGroupsGetCount(string token, string dlgroupsguid);

        /// <summary>
        /// Find, GetItem, GetByLoggedNTUser and AddNew return strings. Remove and Rename take a
        /// name, so items at this level are addressed by name for removal.
        /// </summary>
        string DLGroupsFind(string token, string dlgroupsguid, string name);

        /// <summary>
        /// The int index pairs with DLGroupsGetCount. The valid range and base are set by the
        /// implementation, not by this contract.
        /// </summary>
        string DLGroupsGetItem(string token, string dlgroupsguid, int index);

        string DLGroupsGetByLoggedNTUser(string token, string dlgroupsguid, string user);

        /// <summary>
        /// Returns a string that callers can feed into the group-level members as dlgroupguid.
        /// </summary>
        string DLGroupsAddNew(string token, string dlgroupsguid, string name);

        void DLGroupsRemove(string token, string dlgroupsguid, string name);

        void DLGroupsRename(string token, string dlgroupsguid, string name, string newname);

        void DLGroupsMoveNTAccount(string token, string dlgroupsguid, string user, string group);

        bool DLGroupsIsNTUserGrantedToWrite(string token, string dlgroupsguid, string user);

        bool DLGroupsIsPresentLoggedIn(string token, string dlgroupsguid, string user);

        void DLGroupsInitialize(string token, string dlgroupsguid, string user);

        //DATA LINKS GROUP
        string DLGroupGetName(string token, string dlgroupsguid, string dlgroupguid);

        /// <summary>
        /// Group-level members add dlgroupguid after dlgroupsguid. A caller needs both identifiers,
        /// not the group identifier alone.
        /// </summary>
        void DLGroupPutName(string token, string dlgroupsguid, string dlgroupguid, string name);

        string DLGroupGetDataLinks(string token, string dlgroupsguid, string dlgroupguid);

        string DLGroupGetNTAccounts(string token, string dlgroupsguid, string dlgroupguid);

        /// <summary>
        /// Takes the same product string that XDLOGetEx takes, next to the two group identifiers.
        /// </summary>
        string DLGroupGetConnString(string token, string dlgroupsguid, string dlgroupguid, string product);

        string DLGroupGetDSNConnString(string token, string dlgroupsguid, string dlgroupguid, string product);

        void DLGroupPutLoggedNTUser(string token, string dlgroupsguid, string dlgroupguid, string user);

        string DLGroupGetServPrcName(string token, string dlgroupsguid, string dlgroupguid);

        //DATA LINKS
        int DLinksGetCount(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid);

        /// <summary>
        /// The links level adds dlinksguid, so every call here carries three identifiers after the
        /// token.
        /// </summary>
        string DLinksGetItem(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, int index);

        string DLinksFind(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string name);

        string DLinksAddNew(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string name, string provider, string datasource, string initcatalog);

        /// <summary>
        /// Identical to DLinksAddNew plus a trailing odbcdsn argument. Both return a string
        /// identifying the new link.
        /// </summary>
        string DLinksAddNewEx(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string name, string provider, string datasource, string initcatalog, string odbcdsn);

        void DLinksRemove(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string name);

        string DLinksGetServPrcName(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid);

        //DATA LINK
        string DLinkGetConnStr(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string name);

        /// <summary>
        /// Link-level members carry five identifiers after the token: groups, group, links and
        /// link, with dlinkguid last. Property getters and setters come in Get and Put pairs over
        /// the same path.
        /// </summary>
        string DLinkGetName(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid);

        void DLinkPutName(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string name);

        string DLinkGetDBAccounts(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid);

        string DLinkGetConnStrDBA(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid);

        string DLinkGetConnStrDBO(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid);

        string DLinkGetProvider(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid);

        void DLinkPutProvider(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string provider);

        string DLinkGetDataSource(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid);

        void DLinkPutDataSource(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string datasource);

        string DLinkGetInitCatalog(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid);

        void DLinkPutInitCatalog(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string initcatalog);

        string DLinkGetDSN(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid);

        void DLinkPutDSN(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dsn);

        string DLinkGetServerVersion(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid);

        void DLinkPutServerVersion(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string serverversion);

        string DLinkGetODBCDriver(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid);

        void DLinkPutODBCDriver(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string odbcdriver);

        /// <summary>
        /// A bool crosses an IDispatch interface as a COM boolean by default, so script callers see
        /// true and false in COM's form.
        /// </summary>
        bool DLinkGetIsODBC(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid);

        void DLinkPutIsODBC(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, bool isodbc);

        bool DLinkGetIsAvailabilityGroup(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid);

        void DLinkPutIsAvailabilityGroup(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, bool isavailable);

        string DLinkGetExtraParameters(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid);

        void DLinkPutExtraParameters(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string parameters);

        string DLinkGetServPrcName(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid);

        /// <summary>
        /// Unlike DLinkGetDSNCSDBA and DLinkGetDSNCSDBO, this variant takes an extra user argument
        /// after dlinkguid.
        /// </summary>
        string DLinkGetDSNCS(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string user);

        string DLinkGetDSNCSDBA(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid);

        string DLinkGetDSNCSDBO(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid);

        bool DLinkGetIsClientDBO(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid);

        string DBAccountsGetItem(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, int index);

        int DBAccountsGetCount(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid);

        /// <summary>
        /// The password travels as a plain string argument, and the account type is an int.
        /// DBAccountPutAuthorizationType also takes an int type.
        /// </summary>
        string DBAccountsAddNew(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string name, string user, string password, int type);

        void DBAccountsRemove(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string name);

        string DBAccountsFind(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string name);

        string DBAccountsGetServPrcName(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid);

        //DATA LINK - DBO AND DBADMIN PASSWORDS
        string DBAccountGetName(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid);

        /// <summary>
        /// Account-level members carry seven identifiers after the token, ending with
        /// dbaccountsguid and dbaccountguid.
        /// </summary>
        void DBAccountPutName(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string name);

        string DBAccountGetUser(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid);

        void DBAccountPutUser(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string user);

        string DBAccountGetPassword(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid);

        void DBAccountPutPassword(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string password);

        /// <summary>
        /// The last four arguments name an NT account by its own path: NT groups, NT group, NT
        /// accounts and NT account. ReferencesAddNew ends with the same four.
        /// </summary>
        void DBAccountAddNewRef(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string ntdlgroupsguid, string ntdlgroupguid, string ntaccountsguid, string ntaccountguid);

        /// <summary>
        /// Takes a user name rather than an identifier chain for the NT account, so the check
        /// matches by name.
        /// </summary>
        bool DBAccountIsRefPresent(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string user);

        int DBAccountGetAuthorizationType(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid);

        void DBAccountPutAuthorizationType(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, int type);

        string DBAccountGetReferences(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid);

        string DBAccountGetServPrcName(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid);

        //REFERENCES
        string ReferencesGetItem(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid, int index);

        /// <summary>
        /// References add referencesguid as an eighth identifier. ReferencesGetItem puts its int
        /// index after all eight.
        /// </summary>
        int ReferencesGetCount(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid);

        /// <summary>
        /// Unlike the other AddNew members, this returns nothing. A caller wanting the new entry
        /// must look it up with ReferencesFind or walk it with ReferencesGetItem.
        /// </summary>
        void ReferencesAddNew(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid, string ntdlgroupsguid, string ntdlgroupguid, string ntaccountsguid, string ntaccountguid);

        void ReferencesRemove(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid, string name);

        string ReferencesFind(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid, string name);

        //NT ACCOUNTS
        string NTAccountsGetItem(string token, string dlgroupsguid, string dlgroupguid, string ntaccountsguid, int index);

        /// <summary>
        /// NT accounts branch from the group level, not from a link. The path is groups, group,
        /// then ntaccountsguid.
        /// </summary>
        int NTAccountsGetCount(string token, string dlgroupsguid, string dlgroupguid, string ntaccountsguid);

        string NTAccountsAddNew(string token, string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string name, bool access);

        /// <summary>
        /// Removal is by name, as in the other Remove members.
        /// </summary>
        void NTAccountsRemove(string token, string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string name);

        string NTAccountsFind(string token, string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string name);

        /// <summary>
        /// The signature matches NTAccountsAddNew exactly, including the bool access flag. Callers
        /// choose between the two only by member name.
        /// </summary>
        string NTAccountsAddNewGroup(string token, string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string name, bool access);

        //NT ACCOUNT
        string NTAccountGetName(string token, string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string ntaccountguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid);

        /// <summary>
        /// Each single NT account member takes ten identifiers after the token. Four form the NT
        /// path (groups, group, accounts, account) and six form the link path down to
        /// referencesguid. All ten must be supplied on every call.
        /// </summary>
        void NTAccountPutName(string token, string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string ntaccountguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid, string name);

        bool NTAccountIsGrantedToWrite(string token, string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string ntaccountguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid);

        /// <summary>
        /// The bool access argument has the same form as the access flag given to NTAccountsAddNew
        /// and NTAccountsAddNewGroup.
        /// </summary>
        void NTAccountChangeWriteAccess(string token, string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string ntaccountguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid, bool access);

        bool NTAccountGetIsNTGroup(string token, string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string ntaccountguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid);

        /// <summary>
        /// Returns a string, while NTAccountGetIsNTGroup on the same path returns a bool.
        /// </summary>
        string NTAccountGetParentNtGroup(string token, string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string ntaccountguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid);
    }
}

/*
 * Exposes a COM-creatable facade in which each method sends one remote operation and returns one
 * field of its reply. Where an operation has arguments, the method packs them into a request
 * object of its own type. It then passes that request, with a caller-supplied token and a server
 * URL, to a shared request builder. The methods form a tree of string handles: a data-link group
 * collection leads to groups, groups to data-link collections and NT-account collections, data
 * links to database-account collections, database accounts to reference collections, and reference
 * items back to NT-account handles. Each deeper call repeats every handle of the path above it, so
 * callers must keep the whole chain of returned strings. The class keeps no state beyond its two
 * helper objects and catches no exceptions, so a failure in the URL lookup or the builder reaches
 * the caller unchanged.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Security.Cryptography;

namespace Belmemex.client
{
    /// <summary>
    /// ClassInterfaceType.None stops the runtime from generating a class interface, so COM clients
    /// reach these members only through IBelmeMexXdlo. The Guid fixes the class identifier and the
    /// ProgId is the name COM clients create the object by, so changing either breaks existing
    /// registrations and late-bound callers.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("17021B2C-C3B8-4AA6-B52E-3F1F28B5AC2F")]
    [ProgId("FCSAPI.XDLO")]
    public class BelmeMexXdlo : IBelmeMexXdlo
    {
        /// <summary>
        /// Supplies the server URL. Each facade instance owns its own Tools object, and every
        /// method calls getSCPSServer_URL again on each call; no URL is cached in this class.
        /// </summary>
        private Tools m_oTools = new Tools();
        /// <summary>
        /// Performs every server round trip made by this class. Each public method maps onto the
        /// builder method of the same name, except DLinksAddNew, which is routed to DLinksAddNewEx.
        /// The instance is created per facade object and is never replaced.
        /// </summary>
        private BelmeMexClientRequestBuilder m_oBelmeMexClientRequestBuilder = new BelmeMexClientRequestBuilder();

        /// <summary>
        /// COM activation of a .NET class needs a public parameterless constructor. Both helper
        /// fields are already set by their field initializers before this empty body runs, so no
        /// setup has to be added here.
        /// </summary>
        public BelmeMexXdlo()
        {
        }

        /// <summary>
        /// Opens a session and returns the response's xdloguid field. It is the only member here
        /// that takes no token, so it is the one call a client can make before holding any token
        /// string.
        /// </summary>
        public string XDLOGetSession()
        {
            // No request object is built because the URL is the only input. Whatever the builder
            // returns is dereferenced directly to read xdloguid.
            return m_oBelmeMexClientRequestBuilder.XDLOGetSession(m_oTools.getSCPSServer_URL()).xdloguid;
        }

        /// <summary>
        /// Ends the session named by the token. The method returns nothing, so from this class's
        /// side a call counts as successful only if the builder does not throw.
        /// </summary>
        public void XDLOCloseSession(string token)
        {
            m_oBelmeMexClientRequestBuilder.XDLOCloseSession(token, m_oTools.getSCPSServer_URL());
        }

        /// <summary>
        /// Entry point of the handle tree. The returned dlgroupsguid is the first identifier taken
        /// by every DLGroups, DLGroup, DLinks, DLink, DBAccounts, DBAccount, References and
        /// NTAccounts method below.
        /// </summary>
        public string XDLOGetDLGroups(string token, string user)
        {
            // Only the user goes into the request body. The token always travels as a separate
            // builder argument and is never stored in a request object, and the same holds in
            // every method of this class.
            XDLOGetDLGroupsReq req = new XDLOGetDLGroupsReq();
            req.user = user;
            return m_oBelmeMexClientRequestBuilder.XDLOGetDLGroups(token, m_oTools.getSCPSServer_URL(), req).dlgroupsguid;
        }

        /// <summary>
        /// Sends only the token and returns the response's version as an int. XDLOUpdateEx reads a
        /// field of the same name from its own response.
        /// </summary>
        public int XDLOVersion(string token)
        {
            return m_oBelmeMexClientRequestBuilder.XDLOVersion(token, m_oTools.getSCPSServer_URL()).version;
        }

        /// <summary>
        /// Gets a value based on type.
        /// </summary>
        /// <param name="token">Session token for authorization.</param>
        /// <param name="ntaccount">NT account name.</param>
        /// <param name="product">Product name.</param>
        /// <param name="type">Search value type.</param>
        /// <returns>The value returned by the server based on search value type.</returns>
        public string XDLOGetEx(string token, string ntaccount, string product, short type)
        {
            // The short type is copied into the request without any range check, so any value a
            // caller passes, including zero or a negative number, reaches the builder as it is.
            XDLOGetExReq req = new XDLOGetExReq();
            req.ntaccount = ntaccount;
            req.product = product;
            req.type = type;
            return m_oBelmeMexClientRequestBuilder.XDLOGetEx(token, m_oTools.getSCPSServer_URL(), req).value;
        }

        /// <summary>
        /// Reads the response's name field. The same pattern repeats at group, data-link
        /// collection, data link, database-account collection and database-account level, each
        /// adding the handles of its own level to the request.
        /// </summary>
        public string XDLOServPrcName(string token)
        {
            return m_oBelmeMexClientRequestBuilder.XDLOServPrcName(token, m_oTools.getSCPSServer_URL()).name;
        }

        /// <summary>
        /// XDLOUpdate and XDLOUpdateEx both send only the token. This one returns nothing to the
        /// caller, while the Ex form hands back the version from its response.
        /// </summary>
        public void XDLOUpdate(string token)
        {
            m_oBelmeMexClientRequestBuilder.XDLOUpdate(token, m_oTools.getSCPSServer_URL());
        }

        /// <summary>
        /// Use this form when the caller needs the version after the update. Otherwise it matches
        /// XDLOUpdate.
        /// </summary>
        public int XDLOUpdateEx(string token)
        {
            return m_oBelmeMexClientRequestBuilder.XDLOUpdateEx(token, m_oTools.getSCPSServer_URL()).version;
        }

        /// <summary>
        /// The status is returned as a short, copied straight from the response with no mapping or
        /// validation here.
        /// </summary>
        public short XDLOClientNTAccountStatus(string token)
        {
            return m_oBelmeMexClientRequestBuilder.XDLOClientNTAccountStatus(token, m_oTools.getSCPSServer_URL()).status;
        }

        /// <summary>
        /// The ntaccount string is sent unchanged, with no trimming or case change. The boolean
        /// result is the response's exists field.
        /// </summary>
        public bool XDLOIsExistentNtGroup(string token, string ntaccount)
        {
            XDLOIsExistentNtGroupReq req = new XDLOIsExistentNtGroupReq();
            req.ntaccount = ntaccount;
            return m_oBelmeMexClientRequestBuilder.XDLOIsExistentNtGroup(token, m_oTools.getSCPSServer_URL(), req).exists;
        }

        /// <summary>
        /// Token-only call that returns the response's name field, the same shape as
        /// XDLOServPrcName but with a different builder operation.
        /// </summary>
        public string XDLOLocalAdministratorsGroupName(string token)
        {
            return m_oBelmeMexClientRequestBuilder.XDLOLocalAdministratorsGroupName(token, m_oTools.getSCPSServer_URL()).name;
        }

        /// <summary>
        /// Gives the bound for indexes passed to DLGroupsGetItem. Neither method compares an index
        /// with this count inside this class.
        /// </summary>
        public int DLGroupsGetCount(string token, string dlgroupsguid)
        {
            DLGroupsGetCountReq req = new DLGroupsGetCountReq();
            // The collection handle is sent exactly as returned by XDLOGetDLGroups. An empty or
            // stale handle is not detected here.
            req.dlgroupsguid = dlgroupsguid;
            return m_oBelmeMexClientRequestBuilder.DLGroupsGetCount(token, m_oTools.getSCPSServer_URL(), req).count;
        }

        /// <summary>
        /// Looks a group up by name inside the collection and returns a dlgroupguid.
        /// DLGroupsGetItem, DLGroupsGetByLoggedNTUser and DLGroupsAddNew return the same kind of
        /// handle.
        /// </summary>
        public string DLGroupsFind(string token, string dlgroupsguid, string name)
        {
            DLGroupsFindReq req = new DLGroupsFindReq();
            req.dlgroupsguid = dlgroupsguid;
            req.name = name;
            return m_oBelmeMexClientRequestBuilder.DLGroupsFind(token, m_oTools.getSCPSServer_URL(), req).dlgroupguid;
        }

        /// <summary>
        /// Returns the dlgroupguid at the given position. For example, with a count of 3 from
        /// DLGroupsGetCount, a caller would pass indexes within that count. This class passes any
        /// int, negative or too large, to the builder unchecked.
        /// </summary>
        public string DLGroupsGetItem(string token, string dlgroupsguid, int index)
        {
            DLGroupsGetItemReq req = new DLGroupsGetItemReq();
            req.dlgroupsguid = dlgroupsguid;
            req.index = index;
            return m_oBelmeMexClientRequestBuilder.DLGroupsGetItem(token, m_oTools.getSCPSServer_URL(), req).dlgroupguid;
        }

        /// <summary>
        /// Selects a group by user inside the collection and returns its dlgroupguid. The result
        /// can be passed straight into the DLGroup methods like any other group handle.
        /// </summary>
        public string DLGroupsGetByLoggedNTUser(string token, string dlgroupsguid, string user)
        {
            DLGroupsGetByLoggedNTUserReq req = new DLGroupsGetByLoggedNTUserReq();
            req.dlgroupsguid = dlgroupsguid;
            req.user = user;
            return m_oBelmeMexClientRequestBuilder.DLGroupsGetByLoggedNTUser(token, m_oTools.getSCPSServer_URL(), req).dlgroupguid;
        }

        /// <summary>
        /// Creates a group under the collection and returns the new group's dlgroupguid. No
        /// duplicate-name check happens in this class; the name goes to the builder as given.
        /// </summary>
        public string DLGroupsAddNew(string token, string dlgroupsguid, string name)
        {
                DLGroupsAddNewReq req = new DLGroupsAddNewReq();
                req.dlgroupsguid = dlgroupsguid;
                req.name = name;
                return m_oBelmeMexClientRequestBuilder.DLGroupsAddNew(token, m_oTools.getSCPSServer_URL(), req).dlgroupguid;
        }

        /// <summary>
        /// Removal is keyed by group name, not by dlgroupguid, so a group handle the caller already
        /// holds plays no part. The method is void, so nothing here confirms that a group was
        /// removed.
        /// </summary>
        public void DLGroupsRemove(string token, string dlgroupsguid, string name)
        {

            DLGroupsRemoveReq req = new DLGroupsRemoveReq();
            req.dlgroupsguid = dlgroupsguid;
            req.name = name;
            m_oBelmeMexClientRequestBuilder.DLGroupsRemove(token, m_oTools.getSCPSServer_URL(), req);
        }

        /// <summary>
        /// Renames the group found by name to newname. Both strings are copied unmodified, and this
        /// class does not compare them or reject equal values.
        /// </summary>
        public void DLGroupsRename(string token, string dlgroupsguid, string name, string newname)
        {
            DLGroupsRenameReq req = new DLGroupsRenameReq();
            req.dlgroupsguid = dlgroupsguid;
            req.name = name;
            req.newname = newname;
            m_oBelmeMexClientRequestBuilder.DLGroupsRename(token, m_oTools.getSCPSServer_URL(), req);
        }

        /// <summary>
        /// The user and the target group travel in their own request fields, separate from the
        /// collection handle. The only group identifier this method receives is that plain group
        /// string.
        /// </summary>
        public void DLGroupsMoveNTAccount(string token, string dlgroupsguid, string user, string group)
        {
            DLGroupsMoveNTAccountReq req = new DLGroupsMoveNTAccountReq();
            req.dlgroupsguid = dlgroupsguid;
            req.user = user;
            req.group = group;
            m_oBelmeMexClientRequestBuilder.DLGroupsMoveNTAccount(token, m_oTools.getSCPSServer_URL(), req);
        }

        /// <summary>
        /// Asks about one user within the collection and returns the response's isgranted field.
        /// NTAccountIsGrantedToWrite asks a similar question for a single NT-account handle.
        /// </summary>
        public bool DLGroupsIsNTUserGrantedToWrite(string token, string dlgroupsguid, string user)
        {

            DLGroupsIsNTUserGrantedToWriteReq req = new DLGroupsIsNTUserGrantedToWriteReq();
            req.dlgroupsguid = dlgroupsguid;
            req.user = user;
            return m_oBelmeMexClientRequestBuilder.DLGroupsIsNTUserGrantedToWrite(token, m_oTools.getSCPSServer_URL(), req).isgranted;
        }

        /// <summary>
        /// Returns the response's ispresent field for the user within the collection.
        /// </summary>
        public bool DLGroupsIsPresentLoggedIn(string token, string dlgroupsguid, string user)
        {
            DLGroupsIsPresentLoggedInReq req = new DLGroupsIsPresentLoggedInReq();
            req.dlgroupsguid = dlgroupsguid;
            req.user = user;
            return m_oBelmeMexClientRequestBuilder.DLGroupsIsPresentLoggedIn(token, m_oTools.getSCPSServer_URL(), req).ispresent;
        }

        /// <summary>
        /// Sends the collection handle and the user and returns nothing. Whatever initialization
        /// the server performs is not reflected in any state of this object.
        /// </summary>
        public void DLGroupsInitialize(string token, string dlgroupsguid, string user)
        {
            DLGroupsInitializeReq req = new DLGroupsInitializeReq();
            req.dlgroupsguid = dlgroupsguid;
            req.user = user;
            m_oBelmeMexClientRequestBuilder.DLGroupsInitialize(token, m_oTools.getSCPSServer_URL(), req);
        }

        /// <summary>
        /// From here on, DLGroup methods need both the collection handle and the group handle. The
        /// group handle is never sent without its collection handle.
        /// </summary>
        public string DLGroupGetName(string token, string dlgroupsguid, string dlgroupguid)
        {
            DLGroupGetNameReq req = new DLGroupGetNameReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            return m_oBelmeMexClientRequestBuilder.DLGroupGetName(token, m_oTools.getSCPSServer_URL(), req).name;
        }

        /// <summary>
        /// Writes the group name that DLGroupGetName reads back. This is a separate operation from
        /// DLGroupsRename, which finds the group by its old name instead of by handle.
        /// </summary>
        public void DLGroupPutName(string token, string dlgroupsguid, string dlgroupguid, string name)
        {
           DLGroupPutNameReq req = new DLGroupPutNameReq();
           req.dlgroupsguid = dlgroupsguid;
           req.dlgroupguid = dlgroupguid;
           req.name = name;
           m_oBelmeMexClientRequestBuilder.DLGroupPutName(token, m_oTools.getSCPSServer_URL(), req);
        }

        /// <summary>
        /// Returns dlinksguid, the data-link collection handle. Every DLinks, DLink, DBAccounts,
        /// DBAccount and References method takes it as its third identifier.
        /// </summary>
        public string DLGroupGetDataLinks(string token, string dlgroupsguid, string dlgroupguid)
        {
            DLGroupGetDataLinksReq req = new DLGroupGetDataLinksReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            return m_oBelmeMexClientRequestBuilder.DLGroupGetDataLinks(token, m_oTools.getSCPSServer_URL(), req).dlinksguid;
        }

        /// <summary>
        /// Returns ntaccountsguid. The NTAccounts methods take it after dlgroupsguid and
        /// dlgroupguid and need no data-link handle.
        /// </summary>
        public string DLGroupGetNTAccounts(string token, string dlgroupsguid, string dlgroupguid)
        {
            DLGroupGetNTAccountsReq req = new DLGroupGetNTAccountsReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;

            // Only the two group-level handles are sent. The NT-account collection is reached from
            // the group directly, not through a data link.
            return m_oBelmeMexClientRequestBuilder.DLGroupGetNTAccounts(token, m_oTools.getSCPSServer_URL(), req).ntaccountsguid;
        }

        /// <summary>
        /// The product string is added to the group path, and the response's cs field is returned
        /// as the connection string.
        /// </summary>
        public string DLGroupGetConnString(string token, string dlgroupsguid, string dlgroupguid, string product)
        {
            DLGroupGetConnStringReq req = new DLGroupGetConnStringReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.product = product;
            return m_oBelmeMexClientRequestBuilder.DLGroupGetConnString(token, m_oTools.getSCPSServer_URL(), req).cs;
        }

        /// <summary>
        /// Same three request fields as DLGroupGetConnString, but it uses a distinct request type
        /// and builder call. It also returns the response's cs field.
        /// </summary>
        public string DLGroupGetDSNConnString(string token, string dlgroupsguid, string dlgroupguid, string product)
        {
            DLGroupGetDSNConnStringReq req = new DLGroupGetDSNConnStringReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.product = product;
            return m_oBelmeMexClientRequestBuilder.DLGroupGetDSNConnString(token, m_oTools.getSCPSServer_URL(), req).cs;
        }

        /// <summary>
        /// Writes the user against the group named by the two handles and returns nothing.
        /// DLGroupsGetByLoggedNTUser looks groups up by user at collection level.
        /// </summary>
        public void DLGroupPutLoggedNTUser(string token, string dlgroupsguid, string dlgroupguid, string user)
        {
            DLGroupPutLoggedNTUserReq req = new DLGroupPutLoggedNTUserReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.user = user;
            m_oBelmeMexClientRequestBuilder.DLGroupPutLoggedNTUser(token, m_oTools.getSCPSServer_URL(), req);
        }

        /// <summary>
        /// Group-level variant of the ServPrcName calls: it sends both group handles and returns
        /// the name field.
        /// </summary>
        public string DLGroupGetServPrcName(string token, string dlgroupsguid, string dlgroupguid)
        {
            DLGroupGetServPrcNameReq req = new DLGroupGetServPrcNameReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            return m_oBelmeMexClientRequestBuilder.DLGroupGetServPrcName(token, m_oTools.getSCPSServer_URL(), req).name;
        }

        /// <summary>
        /// Counts data links in the collection and gives the bound for DLinksGetItem indexes. This
        /// class does not enforce that bound.
        /// </summary>
        public int DLinksGetCount(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid)
        {
            DLinksGetCountReq req = new DLinksGetCountReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            // All three handles above the data links are required. Passing only dlinksguid is not
            // possible through this interface.
            return m_oBelmeMexClientRequestBuilder.DLinksGetCount(token, m_oTools.getSCPSServer_URL(), req).count;
        }

        /// <summary>
        /// Returns the dlinkguid at the index, the fourth handle in the chain, which every DLink,
        /// DBAccounts, DBAccount and References method needs.
        /// </summary>
        public string DLinksGetItem(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, int index)
        {
            DLinksGetItemReq req = new DLinksGetItemReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            // The index is copied unchecked into the request, as with the other GetItem calls.
            req.index = index;
            return m_oBelmeMexClientRequestBuilder.DLinksGetItem(token, m_oTools.getSCPSServer_URL(), req).dlinkguid;
        }

        /// <summary>
        /// Finds a data link by name and returns its dlinkguid, the same kind of handle
        /// DLinksGetItem returns.
        /// </summary>
        public string DLinksFind(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string name)
        {
            DLinksFindReq req = new DLinksFindReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.name = name;
            return m_oBelmeMexClientRequestBuilder.DLinksFind(token, m_oTools.getSCPSServer_URL(), req).dlinkguid;
        }

        /// <summary>
        /// Has no odbcdsn parameter. It builds a DLinksAddNewExReq, sets odbcdsn to an empty
        /// string, and calls the builder's DLinksAddNewEx, so it sends the same request type as
        /// DLinksAddNewEx and differs only in that field.
        /// </summary>
        public string DLinksAddNew(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string name, string provider, string datasource, string initcatalog)
        {
            DLinksAddNewExReq req = new DLinksAddNewExReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.name = name;
            req.provider = provider;
            req.datasource = datasource;
            req.initcatalog = initcatalog;
            // Assigning the field explicitly means the request always carries a non-null string
            // here, whatever the default of DLinksAddNewExReq.odbcdsn is.
            req.odbcdsn = "";
            return m_oBelmeMexClientRequestBuilder.DLinksAddNewEx(token, m_oTools.getSCPSServer_URL(), req).dlinkguid;
        }

        /// <summary>
        /// Full form of data-link creation: every argument, odbcdsn included, is copied into the
        /// request unchanged, and the new dlinkguid is returned.
        /// </summary>
        public string DLinksAddNewEx(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string name, string provider, string datasource, string initcatalog, string odbcdsn)
        {
            DLinksAddNewExReq req = new DLinksAddNewExReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.name = name;
            req.provider = provider;
            req.datasource = datasource;
            req.initcatalog = initcatalog;
            req.odbcdsn = odbcdsn;
            return m_oBelmeMexClientRequestBuilder.DLinksAddNewEx(token, m_oTools.getSCPSServer_URL(), req).dlinkguid;
        }

        /// <summary>
        /// Removes a data link by name rather than by dlinkguid, so a handle held by the caller is
        /// not consulted. The method is void.
        /// </summary>
        public void DLinksRemove(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string name)
        {
            DLinksRemoveReq req = new DLinksRemoveReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.name = name;
            m_oBelmeMexClientRequestBuilder.DLinksRemove(token, m_oTools.getSCPSServer_URL(), req);
        }

        /// <summary>
        /// Collection-level ServPrcName call: it sends the three handles down to dlinksguid and
        /// returns the name field.
        /// </summary>
        public string DLinksGetServPrcName(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid)
        {
            DLinksGetServPrcNameReq req = new DLinksGetServPrcNameReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            return m_oBelmeMexClientRequestBuilder.DLinksGetServPrcName(token, m_oTools.getSCPSServer_URL(), req).name;
        }

        /// <summary>
        /// Takes a name next to all four handles and returns cs. For example, a data link reached
        /// by XDLOGetDLGroups, then DLGroupsFind, then DLGroupGetDataLinks, then DLinksFind passes
        /// those four returned strings here in that order.
        /// </summary>
        public string DLinkGetConnStr(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string name)
        {
            DLinkGetConnStrReq req = new DLinkGetConnStrReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.name = name;
            return m_oBelmeMexClientRequestBuilder.DLinkGetConnStr(token, m_oTools.getSCPSServer_URL(), req).cs;
        }

        /// <summary>
        /// The DLink getters and setters come in pairs. Each Get returns one response field, and
        /// each Put copies one value into its request and returns nothing, so a Put is never
        /// followed by a read inside this class.
        /// </summary>
        public string DLinkGetName(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid)
        {
            DLinkGetNameReq req = new DLinkGetNameReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            return m_oBelmeMexClientRequestBuilder.DLinkGetName(token, m_oTools.getSCPSServer_URL(), req).name;
        }

        /// <summary>
        /// Writes the data-link name. DLinkGetName reads the same value back through a separate
        /// request type.
        /// </summary>
        public void DLinkPutName(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string name)
        {
            DLinkPutNameReq req = new DLinkPutNameReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.name = name;
            m_oBelmeMexClientRequestBuilder.DLinkPutName(token, m_oTools.getSCPSServer_URL(), req);
        }

        /// <summary>
        /// Returns dbaccountsguid, the fifth handle. All DBAccounts, DBAccount and References
        /// methods take it after dlinkguid.
        /// </summary>
        public string DLinkGetDBAccounts(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid)
        {
            DLinkGetDBAccountsReq req = new DLinkGetDBAccountsReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            return m_oBelmeMexClientRequestBuilder.DLinkGetDBAccounts(token, m_oTools.getSCPSServer_URL(), req).dbaccountsguid;
        }

        /// <summary>
        /// The DBA and DBO connection-string calls send identical fields but use different request
        /// types and builder operations. Both return the response's cs field.
        /// </summary>
        public string DLinkGetConnStrDBA(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid)
        {
            DLinkGetConnStrDBAReq req = new DLinkGetConnStrDBAReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            return m_oBelmeMexClientRequestBuilder.DLinkGetConnStrDBA(token, m_oTools.getSCPSServer_URL(), req).cs;
        }

        /// <summary>
        /// DBO counterpart of DLinkGetConnStrDBA. The request carries only the four data-link
        /// handles, with no user or name.
        /// </summary>
        public string DLinkGetConnStrDBO(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid)
        {
            DLinkGetConnStrDBOReq req = new DLinkGetConnStrDBOReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            return m_oBelmeMexClientRequestBuilder.DLinkGetConnStrDBO(token, m_oTools.getSCPSServer_URL(), req).cs;
        }

        /// <summary>
        /// Returns the provider string that DLinkPutProvider sets and that DLinksAddNew and
        /// DLinksAddNewEx supply at creation.
        /// </summary>
        public string DLinkGetProvider(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid)
        {
            DLinkGetProviderReq req = new DLinkGetProviderReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            return m_oBelmeMexClientRequestBuilder.DLinkGetProvider(token, m_oTools.getSCPSServer_URL(), req).provider;
        }

        /// <summary>
        /// Replaces the provider of an existing data link. The value is copied unchanged, and an
        /// empty or null string is passed on as it is.
        /// </summary>
        public void DLinkPutProvider(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string provider)
        {
            DLinkPutProviderReq req = new DLinkPutProviderReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.provider = provider;
            m_oBelmeMexClientRequestBuilder.DLinkPutProvider(token, m_oTools.getSCPSServer_URL(), req);
        }

        /// <summary>
        /// Returns the data source, the value given as datasource when the link was created.
        /// </summary>
        public string DLinkGetDataSource(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid)
        {
            DLinkGetDataSourceReq req = new DLinkGetDataSourceReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            return m_oBelmeMexClientRequestBuilder.DLinkGetDataSource(token, m_oTools.getSCPSServer_URL(), req).datasource;
        }

        /// <summary>
        /// Writes a new data source for the link and returns nothing.
        /// </summary>
        public void DLinkPutDataSource(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string datasource)
        {
            DLinkPutDataSourceReq req = new DLinkPutDataSourceReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.datasource = datasource;
            m_oBelmeMexClientRequestBuilder.DLinkPutDataSource(token, m_oTools.getSCPSServer_URL(), req);
        }

        /// <summary>
        /// Returns the initial catalog, the value given as initcatalog at creation.
        /// </summary>
        public string DLinkGetInitCatalog(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid)
        {
            DLinkGetInitCatalogReq req = new DLinkGetInitCatalogReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            return m_oBelmeMexClientRequestBuilder.DLinkGetInitCatalog(token, m_oTools.getSCPSServer_URL(), req).initcatalog;
        }

        /// <summary>
        /// Writes a new initial catalog for the link. Like the other Put calls here, it returns
        /// nothing.
        /// </summary>
        public void DLinkPutInitCatalog(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string initcatalog)
        {
            DLinkPutInitCatalogReq req = new DLinkPutInitCatalogReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.initcatalog = initcatalog;
            m_oBelmeMexClientRequestBuilder.DLinkPutInitCatalog(token, m_oTools.getSCPSServer_URL(), req);
        }

        /// <summary>
        /// Reads the response field named dsn. DLinksAddNewEx sends a request field named odbcdsn,
        /// and this class does not connect the two.
        /// </summary>
        public string DLinkGetDSN(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid)
        {
            DLinkGetDSNReq req = new DLinkGetDSNReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            return m_oBelmeMexClientRequestBuilder.DLinkGetDSN(token, m_oTools.getSCPSServer_URL(), req).dsn;
        }

        /// <summary>
        /// Writes the dsn field of the data link. The value is copied without validation.
        /// </summary>
        public void DLinkPutDSN(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dsn)
        {
            DLinkPutDSNReq req = new DLinkPutDSNReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dsn = dsn;
            m_oBelmeMexClientRequestBuilder.DLinkPutDSN(token, m_oTools.getSCPSServer_URL(), req);
        }

        /// <summary>
        /// The server version is carried as a string here, unlike XDLOVersion and XDLOUpdateEx,
        /// which return an int version.
        /// </summary>
        public string DLinkGetServerVersion(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid)
        {
            DLinkGetServerVersionReq req = new DLinkGetServerVersionReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            return m_oBelmeMexClientRequestBuilder.DLinkGetServerVersion(token, m_oTools.getSCPSServer_URL(), req).serverversion;
        }

        /// <summary>
        /// Writes the serverversion string for the link unchanged.
        /// </summary>
        public void DLinkPutServerVersion(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string serverversion)
        {
            DLinkPutServerVersionReq req = new DLinkPutServerVersionReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.serverversion = serverversion;
            m_oBelmeMexClientRequestBuilder.DLinkPutServerVersion(token, m_oTools.getSCPSServer_URL(), req);
        }

        /// <summary>
        /// Returns the ODBC driver string stored for the data link.
        /// </summary>
        public string DLinkGetODBCDriver(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid)
        {
            DLinkGetODBCDriverReq req = new DLinkGetODBCDriverReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            return m_oBelmeMexClientRequestBuilder.DLinkGetODBCDriver(token, m_oTools.getSCPSServer_URL(), req).odbcdriver;
        }

        /// <summary>
        /// Writes the odbcdriver string for the link and returns nothing.
        /// </summary>
        public void DLinkPutODBCDriver(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string odbcdriver)
        {
            DLinkPutODBCDriverReq req = new DLinkPutODBCDriverReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.odbcdriver = odbcdriver;
            m_oBelmeMexClientRequestBuilder.DLinkPutODBCDriver(token, m_oTools.getSCPSServer_URL(), req);
        }

        /// <summary>
        /// Returns the boolean isodbc field of the response. DLinkPutIsODBC writes it.
        /// </summary>
        public bool DLinkGetIsODBC(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid)
        {
            DLinkGetIsODBCReq req = new DLinkGetIsODBCReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            return m_oBelmeMexClientRequestBuilder.DLinkGetIsODBC(token, m_oTools.getSCPSServer_URL(), req).isodbc;
        }

        /// <summary>
        /// Copies the bool into the request. Both true and false are sent explicitly, so there is
        /// no unset state from this side.
        /// </summary>
        public void DLinkPutIsODBC(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, bool isodbc)
        {
            DLinkPutIsODBCReq req = new DLinkPutIsODBCReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.isodbc = isodbc;
            m_oBelmeMexClientRequestBuilder.DLinkPutIsODBC(token, m_oTools.getSCPSServer_URL(), req);
        }

        /// <summary>
        /// Reads the availability-group flag from the response's isavailable field.
        /// </summary>
        public bool DLinkGetIsAvailabilityGroup(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid)
        {
            DLinkGetIsAvailabilityGroupReq req = new DLinkGetIsAvailabilityGroupReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            return m_oBelmeMexClientRequestBuilder.DLinkGetIsAvailabilityGroup(token, m_oTools.getSCPSServer_URL(), req).isavailable;
        }

        /// <summary>
        /// Writes the isavailable flag for the data link. The boolean is sent explicitly either
        /// way.
        /// </summary>
        public void DLinkPutIsAvailabilityGroup(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, bool isavailable)
        {
            DLinkPutIsAvailabilityGroupReq req = new DLinkPutIsAvailabilityGroupReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.isavailable = isavailable;
            m_oBelmeMexClientRequestBuilder.DLinkPutIsAvailabilityGroup(token, m_oTools.getSCPSServer_URL(), req);
        }

        /// <summary>
        /// Returns the parameters string as a whole. This class does not parse or split it.
        /// </summary>
        public string DLinkGetExtraParameters(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid)
        {
            DLinkGetExtraParametersReq req = new DLinkGetExtraParametersReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            return m_oBelmeMexClientRequestBuilder.DLinkGetExtraParameters(token, m_oTools.getSCPSServer_URL(), req).parameters;
        }

        /// <summary>
        /// Sends the whole parameters string as given, so any format rules for it are not checked
        /// here.
        /// </summary>
        public void DLinkPutExtraParameters(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string parameters)
        {
            DLinkPutExtraParametersReq req = new DLinkPutExtraParametersReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.parameters = parameters;
            m_oBelmeMexClientRequestBuilder.DLinkPutExtraParameters(token, m_oTools.getSCPSServer_URL(), req);
        }

        /// <summary>
        /// Data-link-level ServPrcName call: it sends all four handles and returns the name field.
        /// </summary>
        public string DLinkGetServPrcName(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid)
        {
            DLinkGetServPrcNameReq req = new DLinkGetServPrcNameReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            return m_oBelmeMexClientRequestBuilder.DLinkGetServPrcName(token, m_oTools.getSCPSServer_URL(), req).name;
        }

        /// <summary>
        /// Of the three DSN connection-string calls, only this one takes a user, which is added to
        /// the four handles. The DBA and DBO variants send just the handles.
        /// </summary>
        public string DLinkGetDSNCS(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string user)
        {
            DLinkGetDSNCSReq req = new DLinkGetDSNCSReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.user = user;
            return m_oBelmeMexClientRequestBuilder.DLinkGetDSNCS(token, m_oTools.getSCPSServer_URL(), req).cs;
        }

        /// <summary>
        /// DBA variant without a user field. It returns cs.
        /// </summary>
        public string DLinkGetDSNCSDBA(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid)
        {
            DLinkGetDSNCSDBAReq req = new DLinkGetDSNCSDBAReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            return m_oBelmeMexClientRequestBuilder.DLinkGetDSNCSDBA(token, m_oTools.getSCPSServer_URL(), req).cs;
        }

        /// <summary>
        /// DBO variant without a user field. It returns cs.
        /// </summary>
        public string DLinkGetDSNCSDBO(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid)
        {
            DLinkGetDSNCSDBOReq req = new DLinkGetDSNCSDBOReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            return m_oBelmeMexClientRequestBuilder.DLinkGetDSNCSDBO(token, m_oTools.getSCPSServer_URL(), req).cs;
        }

        /// <summary>
        /// Returns the response's isclient field for the data link.
        /// </summary>
        public bool DLinkGetIsClientDBO(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid)
        {
            DLinkGetIsClientDBOReq req = new DLinkGetIsClientDBOReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            return m_oBelmeMexClientRequestBuilder.DLinkGetIsClientDBO(token, m_oTools.getSCPSServer_URL(), req).isclient;
        }

        /// <summary>
        /// Returns the dbaccountguid at the index, the sixth handle, which every DBAccount and
        /// References method needs.
        /// </summary>
        public string DBAccountsGetItem(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, int index)
        {
            DBAccountsGetItemReq req = new DBAccountsGetItemReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dbaccountsguid = dbaccountsguid;
            // The index is not compared with DBAccountsGetCount here.
            req.index = index;
            return m_oBelmeMexClientRequestBuilder.DBAccountsGetItem(token, m_oTools.getSCPSServer_URL(), req).dbaccountguid;
        }

        /// <summary>
        /// Counts database accounts in the collection and gives the bound for DBAccountsGetItem.
        /// </summary>
        public int DBAccountsGetCount(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid)
        {
            DBAccountsGetCountReq req = new DBAccountsGetCountReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dbaccountsguid = dbaccountsguid;
            return m_oBelmeMexClientRequestBuilder.DBAccountsGetCount(token, m_oTools.getSCPSServer_URL(), req).count;
        }

        /// <summary>
        /// Creates a database account with name, user, password and an int type, and returns the
        /// new dbaccountguid. The type has the same int form that DBAccountPutAuthorizationType
        /// sends.
        /// </summary>
        public string DBAccountsAddNew(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string name, string user, string password, int type)
        {
            DBAccountsAddNewReq req = new DBAccountsAddNewReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dbaccountsguid = dbaccountsguid;
            req.name = name;
            req.user = user;
            req.password = password;
            // The type is copied as an int with no range check. Any value, zero included, reaches
            // the builder as given.
            req.type = type;
            return m_oBelmeMexClientRequestBuilder.DBAccountsAddNew(token, m_oTools.getSCPSServer_URL(), req).dbaccountguid;
        }

        /// <summary>
        /// Removes a database account by name, not by dbaccountguid. The method is void.
        /// </summary>
        public void DBAccountsRemove(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string name)
        {
            DBAccountsRemoveReq req = new DBAccountsRemoveReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dbaccountsguid = dbaccountsguid;
            req.name = name;
            m_oBelmeMexClientRequestBuilder.DBAccountsRemove(token, m_oTools.getSCPSServer_URL(), req);
        }

        /// <summary>
        /// Finds a database account by name and returns its dbaccountguid.
        /// </summary>
        public string DBAccountsFind(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string name)
        {
            DBAccountsFindReq req = new DBAccountsFindReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dbaccountsguid = dbaccountsguid;
            req.name = name;
            return m_oBelmeMexClientRequestBuilder.DBAccountsFind(token, m_oTools.getSCPSServer_URL(), req).dbaccountguid;
        }

        /// <summary>
        /// Account-collection ServPrcName call: it sends five handles and returns the name field.
        /// </summary>
        public string DBAccountsGetServPrcName(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid)
        {
            DBAccountsGetServPrcNameReq req = new DBAccountsGetServPrcNameReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dbaccountsguid = dbaccountsguid;
            return m_oBelmeMexClientRequestBuilder.DBAccountsGetServPrcName(token, m_oTools.getSCPSServer_URL(), req).name;
        }

        /// <summary>
        /// DBAccount methods need all six handles, from dlgroupsguid down to dbaccountguid, in this
        /// fixed order.
        /// </summary>
        public string DBAccountGetName(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid)
        {
            DBAccountGetNameReq req = new DBAccountGetNameReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dbaccountsguid = dbaccountsguid;
            req.dbaccountguid = dbaccountguid;
            return m_oBelmeMexClientRequestBuilder.DBAccountGetName(token, m_oTools.getSCPSServer_URL(), req).name;
        }

        /// <summary>
        /// Writes the account name that DBAccountGetName reads back.
        /// </summary>
        public void DBAccountPutName(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string name)
        {
            DBAccountPutNameReq req = new DBAccountPutNameReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dbaccountsguid = dbaccountsguid;
            req.dbaccountguid = dbaccountguid;
            req.name = name;
            m_oBelmeMexClientRequestBuilder.DBAccountPutName(token, m_oTools.getSCPSServer_URL(), req);
        }

        /// <summary>
        /// Returns the user field stored for the database account.
        /// </summary>
        public string DBAccountGetUser(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid)
        {
            DBAccountGetUserReq req = new DBAccountGetUserReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dbaccountsguid = dbaccountsguid;
            req.dbaccountguid = dbaccountguid;
            return m_oBelmeMexClientRequestBuilder.DBAccountGetUser(token, m_oTools.getSCPSServer_URL(), req).user;
        }

        /// <summary>
        /// Writes the account's user string unchanged.
        /// </summary>
        public void DBAccountPutUser(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string user)
        {
            DBAccountPutUserReq req = new DBAccountPutUserReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dbaccountsguid = dbaccountsguid;
            req.dbaccountguid = dbaccountguid;
            req.user = user;
            m_oBelmeMexClientRequestBuilder.DBAccountPutUser(token, m_oTools.getSCPSServer_URL(), req);
        }

        /// <summary>
        /// Returns the response's password field as a string.
        /// </summary>
        public string DBAccountGetPassword(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid)
        {
            DBAccountGetPasswordReq req = new DBAccountGetPasswordReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dbaccountsguid = dbaccountsguid;
            req.dbaccountguid = dbaccountguid;
            return m_oBelmeMexClientRequestBuilder.DBAccountGetPassword(token, m_oTools.getSCPSServer_URL(), req).password;
        }

        /// <summary>
        /// Writes the password string into the request exactly as given. This class applies no
        /// transformation to it.
        /// </summary>
        public void DBAccountPutPassword(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string password)
        {
            DBAccountPutPasswordReq req = new DBAccountPutPasswordReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dbaccountsguid = dbaccountsguid;
            req.dbaccountguid = dbaccountguid;
            req.password = password;
            m_oBelmeMexClientRequestBuilder.DBAccountPutPassword(token, m_oTools.getSCPSServer_URL(), req);
        }

        /// <summary>
        /// Links a database account to an NT account. It sends the six-handle account path plus a
        /// separate four-part NT path: ntdlgroupsguid, ntdlgroupguid, ntaccountsguid and
        /// ntaccountguid.
        /// </summary>
        public void DBAccountAddNewRef(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string ntdlgroupsguid, string ntdlgroupguid, string ntaccountsguid, string ntaccountguid)
        {
            DBAccountAddNewRefReq req = new DBAccountAddNewRefReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dbaccountsguid = dbaccountsguid;
            req.dbaccountguid = dbaccountguid;
            // The NT-side group handles are distinct request fields from dlgroupsguid and
            // dlgroupguid, so the caller may point them at a group other than the account's own.
            req.ntdlgroupsguid = ntdlgroupsguid;
            req.ntdlgroupguid = ntdlgroupguid;
            req.ntaccountsguid = ntaccountsguid;
            req.ntaccountguid = ntaccountguid;

            m_oBelmeMexClientRequestBuilder.DBAccountAddNewRef(token, m_oTools.getSCPSServer_URL(), req);
        }

        /// <summary>
        /// Checks for a reference by user string rather than by NT-account handles, and returns the
        /// response's ispresent field.
        /// </summary>
        public bool DBAccountIsRefPresent(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string user)
        {
            DBAccountIsRefPresentReq req = new DBAccountIsRefPresentReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dbaccountsguid = dbaccountsguid;
            req.dbaccountguid = dbaccountguid;
            req.user = user;

            return m_oBelmeMexClientRequestBuilder.DBAccountIsRefPresent(token, m_oTools.getSCPSServer_URL(), req).ispresent;
        }

        /// <summary>
        /// Returns the authorization type as an int, the same form DBAccountsAddNew and
        /// DBAccountPutAuthorizationType take.
        /// </summary>
        public int DBAccountGetAuthorizationType(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid)
        {
            DBAccountGetAuthorizationTypeReq req = new DBAccountGetAuthorizationTypeReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dbaccountsguid = dbaccountsguid;
            req.dbaccountguid = dbaccountguid;
            // The (int) cast converts the response's type field into the int this interface
            // returns.
            return (int)m_oBelmeMexClientRequestBuilder.DBAccountGetAuthorizationType(token, m_oTools.getSCPSServer_URL(), req).type;
        }

        /// <summary>
        /// Writes the authorization type as an int, copied without validation.
        /// </summary>
        public void DBAccountPutAuthorizationType(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, int type)
        {
            DBAccountPutAuthorizationTypeReq req = new DBAccountPutAuthorizationTypeReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dbaccountsguid = dbaccountsguid;
            req.dbaccountguid = dbaccountguid;
            req.type = type;
            m_oBelmeMexClientRequestBuilder.DBAccountPutAuthorizationType(token, m_oTools.getSCPSServer_URL(), req);
        }

        /// <summary>
        /// Returns referencesguid, the seventh handle, required by every References method.
        /// </summary>
        public string DBAccountGetReferences(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid)
        {
            DBAccountGetReferencesReq req = new DBAccountGetReferencesReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dbaccountsguid = dbaccountsguid;
            req.dbaccountguid = dbaccountguid;
            return m_oBelmeMexClientRequestBuilder.DBAccountGetReferences(token, m_oTools.getSCPSServer_URL(), req).referencesguid;
        }

        /// <summary>
        /// Account-level ServPrcName call: it sends all six handles and returns the name field.
        /// </summary>
        public string DBAccountGetServPrcName(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid)
        {
            DBAccountGetServPrcNameReq req = new DBAccountGetServPrcNameReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dbaccountsguid = dbaccountsguid;
            req.dbaccountguid = dbaccountguid;
            return m_oBelmeMexClientRequestBuilder.DBAccountGetServPrcName(token, m_oTools.getSCPSServer_URL(), req).name;
        }

        /// <summary>
        /// Items of a reference collection come back as ntaccountguid values, not as a separate
        /// reference handle, so the result plugs into the NTAccount methods.
        /// </summary>
        public string ReferencesGetItem(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid, int index)
        {
            ReferencesGetItemReq req = new ReferencesGetItemReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dbaccountsguid = dbaccountsguid;
            req.dbaccountguid = dbaccountguid;
            req.referencesguid = referencesguid;
            // The index is not checked against ReferencesGetCount in this class.
            req.index = index;
            return m_oBelmeMexClientRequestBuilder.ReferencesGetItem(token, m_oTools.getSCPSServer_URL(), req).ntaccountguid;
        }

        /// <summary>
        /// Counts references of the account and gives the bound for ReferencesGetItem.
        /// </summary>
        public int ReferencesGetCount(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid)
        {
            ReferencesGetCountReq req = new ReferencesGetCountReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dbaccountsguid = dbaccountsguid;
            req.dbaccountguid = dbaccountguid;
            req.referencesguid = referencesguid;
            return m_oBelmeMexClientRequestBuilder.ReferencesGetCount(token, m_oTools.getSCPSServer_URL(), req).count;
        }

        /// <summary>
        /// Like DBAccountAddNewRef, but it also carries referencesguid, so the new link is
        /// addressed through an already obtained reference collection.
        /// </summary>
        public void ReferencesAddNew(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid, string ntdlgroupsguid, string ntdlgroupguid, string ntaccountsguid, string ntaccountguid)
        {
            ReferencesAddNewReq req = new ReferencesAddNewReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dbaccountsguid = dbaccountsguid;
            req.dbaccountguid = dbaccountguid;
            req.referencesguid = referencesguid;
            req.ntdlgroupsguid = ntdlgroupsguid;
            req.ntdlgroupguid = ntdlgroupguid;
            req.ntaccountsguid = ntaccountsguid;
            req.ntaccountguid = ntaccountguid;
            m_oBelmeMexClientRequestBuilder.ReferencesAddNew(token, m_oTools.getSCPSServer_URL(), req);
        }

        /// <summary>
        /// Removes a reference by name. The method is void.
        /// </summary>
        public void ReferencesRemove(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid, string name)
        {
            ReferencesRemoveReq req = new ReferencesRemoveReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dbaccountsguid = dbaccountsguid;
            req.dbaccountguid = dbaccountguid;
            req.referencesguid = referencesguid;
            req.name = name;
            m_oBelmeMexClientRequestBuilder.ReferencesRemove(token, m_oTools.getSCPSServer_URL(), req);
        }

        /// <summary>
        /// Finds a reference by name and returns an ntaccountguid, the same kind of handle
        /// ReferencesGetItem returns.
        /// </summary>
        public string ReferencesFind(string token, string dlgroupsguid, string dlgroupguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid, string name)
        {
            ReferencesFindReq req = new ReferencesFindReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dbaccountsguid = dbaccountsguid;
            req.dbaccountguid = dbaccountguid;
            req.referencesguid = referencesguid;
            req.name = name;
            return m_oBelmeMexClientRequestBuilder.ReferencesFind(token, m_oTools.getSCPSServer_URL(), req).ntaccountguid;
        }

        /// <summary>
        /// Reaches an NT account through the group's NT-account collection. It needs only three
        /// handles plus the index and returns an ntaccountguid.
        /// </summary>
        public string NTAccountsGetItem(string token, string dlgroupsguid, string dlgroupguid, string ntaccountsguid, int index)
        {
            NTAccountsGetItemReq req = new NTAccountsGetItemReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.ntaccountsguid = ntaccountsguid;
            // The index is copied unchecked, with the bound coming from NTAccountsGetCount.
            req.index = index;

            return m_oBelmeMexClientRequestBuilder.NTAccountsGetItem(token, m_oTools.getSCPSServer_URL(), req).ntaccountguid;
        }

        /// <summary>
        /// Counts NT accounts in the collection reached by DLGroupGetNTAccounts.
        /// </summary>
        public int NTAccountsGetCount(string token, string dlgroupsguid, string dlgroupguid, string ntaccountsguid)
        {
            NTAccountsGetCountReq req = new NTAccountsGetCountReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.ntaccountsguid = ntaccountsguid;
            return m_oBelmeMexClientRequestBuilder.NTAccountsGetCount(token, m_oTools.getSCPSServer_URL(), req).count;
        }

        /// <summary>
        /// Adds an NT account by name with an initial write-access flag and returns its
        /// ntaccountguid. The flag can later be changed with NTAccountChangeWriteAccess.
        /// </summary>
        public string NTAccountsAddNew(string token, string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string name, bool access)
        {
            NTAccountsAddNewReq req = new NTAccountsAddNewReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.ntaccountsguid = ntaccountsguid;
            req.name = name;
            req.access = access;

            return m_oBelmeMexClientRequestBuilder.NTAccountsAddNew(token, m_oTools.getSCPSServer_URL(), req).ntaccountguid;
        }

        /// <summary>
        /// Removes an NT account by name. The method is void.
        /// </summary>
        public void NTAccountsRemove(string token, string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string name)
        {
            NTAccountsRemoveReq req = new NTAccountsRemoveReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.ntaccountsguid = ntaccountsguid;
            req.name = name;
            m_oBelmeMexClientRequestBuilder.NTAccountsRemove(token, m_oTools.getSCPSServer_URL(), req);
        }

        /// <summary>
        /// Finds an NT account by name and returns its ntaccountguid.
        /// </summary>
        public string NTAccountsFind(string token, string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string name)
        {
            NTAccountsFindReq req = new NTAccountsFindReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.ntaccountsguid = ntaccountsguid;
            req.name = name;
            return m_oBelmeMexClientRequestBuilder.NTAccountsFind(token, m_oTools.getSCPSServer_URL(), req).ntaccountguid;
        }

        /// <summary>
        /// Sends the same five fields as NTAccountsAddNew but uses a separate request type and
        /// builder call. NTAccountGetIsNTGroup reports the group flag afterwards.
        /// </summary>
        public string NTAccountsAddNewGroup(string token, string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string name, bool access)
        {
            NTAccountsAddNewGroupReq req = new NTAccountsAddNewGroupReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.ntaccountsguid = ntaccountsguid;
            req.name = name;
            req.access = access;

            return m_oBelmeMexClientRequestBuilder.NTAccountsAddNewGroup(token, m_oTools.getSCPSServer_URL(), req).ntaccountguid;
        }

        /// <summary>
        /// The NTAccount methods take nine handles, covering both the NT-account collection path
        /// and the data-link, account and reference path. This class copies all nine whatever the
        /// caller fills in and does not choose between the two paths.
        /// </summary>
        public string NTAccountGetName(string token, string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string ntaccountguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid)
        {
            NTAccountGetNameReq req = new NTAccountGetNameReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.ntaccountsguid = ntaccountsguid;
            req.ntaccountguid = ntaccountguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dbaccountsguid = dbaccountsguid;
            req.dbaccountguid = dbaccountguid;
            // The referencesguid is copied along with the rest, even when the ntaccountguid came
            // from NTAccountsGetItem rather than ReferencesGetItem.
            req.referencesguid = referencesguid;
            return m_oBelmeMexClientRequestBuilder.NTAccountGetName(token, m_oTools.getSCPSServer_URL(), req).name;
        }

        /// <summary>
        /// Writes the NT account name. It sends the same nine handles as NTAccountGetName plus the
        /// new name.
        /// </summary>
        public void NTAccountPutName(string token, string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string ntaccountguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid, string name)
        {
            NTAccountPutNameReq req = new NTAccountPutNameReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.ntaccountsguid = ntaccountsguid;
            req.ntaccountguid = ntaccountguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dbaccountsguid = dbaccountsguid;
            req.dbaccountguid = dbaccountguid;
            req.referencesguid = referencesguid;
            req.name = name;

            m_oBelmeMexClientRequestBuilder.NTAccountPutName(token, m_oTools.getSCPSServer_URL(), req);
        }

        /// <summary>
        /// Returns the response's isgranted field for one NT account, the per-account counterpart
        /// of DLGroupsIsNTUserGrantedToWrite.
        /// </summary>
        public bool NTAccountIsGrantedToWrite(string token, string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string ntaccountguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid)
        {
            NTAccountIsGrantedToWriteReq req = new NTAccountIsGrantedToWriteReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.ntaccountsguid = ntaccountsguid;
            req.ntaccountguid = ntaccountguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dbaccountsguid = dbaccountsguid;
            req.dbaccountguid = dbaccountguid;
            req.referencesguid = referencesguid;
            return m_oBelmeMexClientRequestBuilder.NTAccountIsGrantedToWrite(token, m_oTools.getSCPSServer_URL(), req).isgranted;
        }

        /// <summary>
        /// Changes the write-access flag first set by NTAccountsAddNew or NTAccountsAddNewGroup.
        /// The bool is sent explicitly either way.
        /// </summary>
        public void NTAccountChangeWriteAccess(string token, string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string ntaccountguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid, bool access)
        {
            NTAccountChangeWriteAccessReq req = new NTAccountChangeWriteAccessReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.ntaccountsguid = ntaccountsguid;
            req.ntaccountguid = ntaccountguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dbaccountsguid = dbaccountsguid;
            req.dbaccountguid = dbaccountguid;
            req.referencesguid = referencesguid;
            req.access = access;
            m_oBelmeMexClientRequestBuilder.NTAccountChangeWriteAccess(token, m_oTools.getSCPSServer_URL(), req);
        }

        /// <summary>
        /// Returns the response's isntgroup field, telling group entries apart from plain account
        /// entries.
        /// </summary>
        public bool NTAccountGetIsNTGroup(string token, string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string ntaccountguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid)
        {
            NTAccountGetIsNTGroupReq req = new NTAccountGetIsNTGroupReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.ntaccountsguid = ntaccountsguid;
            req.ntaccountguid = ntaccountguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dbaccountsguid = dbaccountsguid;
            req.dbaccountguid = dbaccountguid;
            req.referencesguid = referencesguid;
            return m_oBelmeMexClientRequestBuilder.NTAccountGetIsNTGroup(token, m_oTools.getSCPSServer_URL(), req).isntgroup;
        }

        /// <summary>
        /// Returns the response's parent field as a string. No handle conversion is done on it
        /// here.
        /// </summary>
        public string NTAccountGetParentNtGroup(string token, string dlgroupsguid, string dlgroupguid, string ntaccountsguid, string ntaccountguid, string dlinksguid, string dlinkguid, string dbaccountsguid, string dbaccountguid, string referencesguid)
        {
            NTAccountGetParentNtGroupReq req = new NTAccountGetParentNtGroupReq();
            req.dlgroupsguid = dlgroupsguid;
            req.dlgroupguid = dlgroupguid;
            req.ntaccountsguid = ntaccountsguid;
            req.ntaccountguid = ntaccountguid;
            req.dlinksguid = dlinksguid;
            req.dlinkguid = dlinkguid;
            req.dbaccountsguid = dbaccountsguid;
            req.dbaccountguid = dbaccountguid;
            req.referencesguid = referencesguid;
            return m_oBelmeMexClientRequestBuilder.NTAccountGetParentNtGroup(token, m_oTools.getSCPSServer_URL(), req).parent;
        }
    }
}

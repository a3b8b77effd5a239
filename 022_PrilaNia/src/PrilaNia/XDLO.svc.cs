using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Web;
using XDLO_COM_SERVER;
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;
using System.Security.Principal;
using System.Threading;

namespace PrilaNia
{
#if XDLO_INLINE_CONTRACT // second copy of IXDLO; the full one is IXDLO.cs
    public interface IXDLO
    {
        [OperationContract][WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "POST")] XDLO.XDLOGetSessionRep XDLOGetSession();
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] void XDLOCloseSession();
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.XDLOGetDLGroupsRep XDLOGetDLGroups(XDLO.XDLOGetDLGroupsReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.XDLOVersionRep XDLOVersion();
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.XDLOGetExRep XDLOGetEx(XDLO.XDLOGetExReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.XDLOServPrcNameRep XDLOServPrcName();
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.XDLOUpdateRep XDLOUpdate();
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.XDLOUpdateExRep XDLOUpdateEx();
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.XDLOClientNTAccountStatusRep XDLOClientNTAccountStatus();
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.XDLOIsExistentNtGroupRep XDLOIsExistentNtGroup(XDLO.XDLOIsExistentNtGroupReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.XDLOLocalAdministratorsGroupNameRep XDLOLocalAdministratorsGroupName();
        // DataLinksGroups
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLGroupsGetCountRep DLGroupsGetCount(XDLO.DLGroupsGetCountReq p_oReq);
        // DataLinkGroups
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLGroupsFindRep DLGroupsFind(XDLO.DLGroupsFindReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLGroupsGetItemRep DLGroupsGetItem(XDLO.DLGroupsGetItemReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLGroupsGetByLoggedNTUserRep DLGroupsGetByLoggedNTUser(XDLO.DLGroupsGetByLoggedNTUserReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLGroupsAddNewRep DLGroupsAddNew(XDLO.DLGroupsAddNewReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLGroupsRemoveRep DLGroupsRemove(XDLO.DLGroupsRemoveReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLGroupsRenameRep DLGroupsRename(XDLO.DLGroupsRenameReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLGroupsMoveNTAccountRep DLGroupsMoveNTAccount(XDLO.DLGroupsMoveNTAccountReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLGroupsIsNTUserGrantedToWriteRep DLGroupsIsNTUserGrantedToWrite(XDLO.DLGroupsIsNTUserGrantedToWriteReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLGroupsIsPresentLoggedInRep DLGroupsIsPresentLoggedIn(XDLO.DLGroupsIsPresentLoggedInReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLGroupsInitializeRep DLGroupsInitialize(XDLO.DLGroupsInitializeReq p_oReq);
        // DataLinksGroup
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLGroupGetNameRep DLGroupGetName(XDLO.DLGroupGetNameReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLGroupPutNameRep DLGroupPutName(XDLO.DLGroupPutNameReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLGroupGetDataLinksRep DLGroupGetDataLinks(XDLO.DLGroupGetDataLinksReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLGroupGetNTAccountsRep DLGroupGetNTAccounts(XDLO.DLGroupGetNTAccountsReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLGroupGetConnStringRep DLGroupGetConnString(XDLO.DLGroupGetConnStringReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLGroupGetDSNConnStringRep DLGroupGetDSNConnString(XDLO.DLGroupGetDSNConnStringReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLGroupPutLoggedNTUserRep DLGroupPutLoggedNTUser(XDLO.DLGroupPutLoggedNTUserReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLGroupGetServPrcNameRep DLGroupGetServPrcName(XDLO.DLGroupGetServPrcNameReq p_oReq);
        // DataLinks
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinksGetCountRep DLinksGetCount(XDLO.DLinksGetCountReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinksGetItemRep DLinksGetItem(XDLO.DLinksGetItemReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinksFindRep DLinksFind(XDLO.DLinksFindReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinksAddNewExRep DLinksAddNewEx(XDLO.DLinksAddNewExReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinksRemoveRep DLinksRemove(XDLO.DLinksRemoveReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinksGetServPrcNameRep DLinksGetServPrcName(XDLO.DLinksGetServPrcNameReq p_oReq);
        // Data Link
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinkGetConnStrRep DLinkGetConnStr(XDLO.DLinkGetConnStrReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinkGetNameRep DLinkGetName(XDLO.DLinkGetNameReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinkPutNameRep DLinkPutName(XDLO.DLinkPutNameReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinkGetDBAccountsRep DLinkGetDBAccounts(XDLO.DLinkGetDBAccountsReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinkGetConnStrDBARep DLinkGetConnStrDBA(XDLO.DLinkGetConnStrDBAReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinkGetConnStrDBORep DLinkGetConnStrDBO(XDLO.DLinkGetConnStrDBOReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinkGetProviderRep DLinkGetProvider(XDLO.DLinkGetProviderReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinkPutProviderRep DLinkPutProvider(XDLO.DLinkPutProviderReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinkGetDataSourceRep DLinkGetDataSource(XDLO.DLinkGetDataSourceReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinkPutDataSourceRep DLinkPutDataSource(XDLO.DLinkPutDataSourceReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinkGetInitCatalogRep DLinkGetInitCatalog(XDLO.DLinkGetInitCatalogReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinkPutInitCatalogRep DLinkPutInitCatalog(XDLO.DLinkPutInitCatalogReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinkGetDSNRep DLinkGetDSN(XDLO.DLinkGetDSNReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinkPutDSNRep DLinkPutDSN(XDLO.DLinkPutDSNReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinkGetServerVersionRep DLinkGetServerVersion(XDLO.DLinkGetServerVersionReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinkPutServerVersionRep DLinkPutServerVersion(XDLO.DLinkPutServerVersionReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinkGetODBCDriverRep DLinkGetODBCDriver(XDLO.DLinkGetODBCDriverReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinkPutODBCDriverRep DLinkPutODBCDriver(XDLO.DLinkPutODBCDriverReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinkGetIsODBCRep DLinkGetIsODBC(XDLO.DLinkGetIsODBCReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinkPutIsODBCRep DLinkPutIsODBC(XDLO.DLinkPutIsODBCReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinkGetIsAvailabilityGroupRep DLinkGetIsAvailabilityGroup(XDLO.DLinkGetIsAvailabilityGroupReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinkPutIsAvailabilityGroupRep DLinkPutIsAvailabilityGroup(XDLO.DLinkPutIsAvailabilityGroupReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinkGetExtraParametersRep DLinkGetExtraParameters(XDLO.DLinkGetExtraParametersReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinkPutExtraParametersRep DLinkPutExtraParameters(XDLO.DLinkPutExtraParametersReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinkGetServPrcNameRep DLinkGetServPrcName(XDLO.DLinkGetServPrcNameReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinkGetDSNCSRep DLinkGetDSNCS(XDLO.DLinkGetDSNCSReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinkGetDSNCSDBARep DLinkGetDSNCSDBA(XDLO.DLinkGetDSNCSDBAReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinkGetDSNCSDBORep DLinkGetDSNCSDBO(XDLO.DLinkGetDSNCSDBOReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DLinkGetIsClientDBORep DLinkGetIsClientDBO(XDLO.DLinkGetIsClientDBOReq p_oReq);
        // DBAccounts
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DBAccountsGetItemRep DBAccountsGetItem(XDLO.DBAccountsGetItemReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DBAccountsGetCountRep DBAccountsGetCount(XDLO.DBAccountsGetCountReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DBAccountsAddNewRep DBAccountsAddNew(XDLO.DBAccountsAddNewReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DBAccountsRemoveRep DBAccountsRemove(XDLO.DBAccountsRemoveReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DBAccountsFindRep DBAccountsFind(XDLO.DBAccountsFindReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DBAccountsGetServPrcNameRep DBAccountsGetServPrcName(XDLO.DBAccountsGetServPrcNameReq p_oReq);
        // DBAccount
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DBAccountGetNameRep DBAccountGetName(XDLO.DBAccountGetNameReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DBAccountPutNameRep DBAccountPutName(XDLO.DBAccountPutNameReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DBAccountGetUserRep DBAccountGetUser(XDLO.DBAccountGetUserReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DBAccountPutUserRep DBAccountPutUser(XDLO.DBAccountPutUserReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DBAccountGetPasswordRep DBAccountGetPassword(XDLO.DBAccountGetPasswordReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DBAccountPutPasswordRep DBAccountPutPassword(XDLO.DBAccountPutPasswordReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DBAccountAddNewRefRep DBAccountAddNewRef(XDLO.DBAccountAddNewRefReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DBAccountIsRefPresentRep DBAccountIsRefPresent(XDLO.DBAccountIsRefPresentReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DBAccountGetAuthorizationTypeRep DBAccountGetAuthorizationType(XDLO.DBAccountGetAuthorizationTypeReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DBAccountPutAuthorizationTypeRep DBAccountPutAuthorizationType(XDLO.DBAccountPutAuthorizationTypeReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DBAccountGetReferencesRep DBAccountGetReferences(XDLO.DBAccountGetReferencesReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.DBAccountGetServPrcNameRep DBAccountGetServPrcName(XDLO.DBAccountGetServPrcNameReq p_oReq);
        // References
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.ReferencesGetItemRep ReferencesGetItem(XDLO.ReferencesGetItemReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.ReferencesGetCountRep ReferencesGetCount(XDLO.ReferencesGetCountReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.ReferencesAddNewRep ReferencesAddNew(XDLO.ReferencesAddNewReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.ReferencesRemoveRep ReferencesRemove(XDLO.ReferencesRemoveReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.ReferencesFindRep ReferencesFind(XDLO.ReferencesFindReq p_oReq);
        // NTAccounts
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.NTAccountsGetItemRep NTAccountsGetItem(XDLO.NTAccountsGetItemReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.NTAccountsGetCountRep NTAccountsGetCount(XDLO.NTAccountsGetCountReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.NTAccountsAddNewRep NTAccountsAddNew(XDLO.NTAccountsAddNewReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.NTAccountsRemoveRep NTAccountsRemove(XDLO.NTAccountsRemoveReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.NTAccountsFindRep NTAccountsFind(XDLO.NTAccountsFindReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.NTAccountsAddNewGroupRep NTAccountsAddNewGroup(XDLO.NTAccountsAddNewGroupReq p_oReq);
        // NTAccount
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.NTAccountGetNameRep NTAccountGetName(XDLO.NTAccountGetNameReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.NTAccountPutNameRep NTAccountPutName(XDLO.NTAccountPutNameReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.NTAccountIsGrantedToWriteRep NTAccountIsGrantedToWrite(XDLO.NTAccountIsGrantedToWriteReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.NTAccountChangeWriteAccessRep NTAccountChangeWriteAccess(XDLO.NTAccountChangeWriteAccessReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.NTAccountGetIsNTGroupRep NTAccountGetIsNTGroup(XDLO.NTAccountGetIsNTGroupReq p_oReq);
        [OperationContract] [WebInvoke(RequestFormat=WebMessageFormat.Json,ResponseFormat=WebMessageFormat.Json,Method="POST")] XDLO.NTAccountGetParentNtGroupRep NTAccountGetParentNtGroup(XDLO.NTAccountGetParentNtGroupReq p_oReq);
    }

#endif

    [ValidateDataAnnotationsBehavior]
    [SwaggerWcfAttribute("/XDLO")]
    public class XDLO : IXDLO
    {
        public static bool Debug = false;
        public static bool Verbose = false;

        public static int ClientSessionTimeout = 60;
        public static int iTotalClientSessions = 0;

        static public CXDLOCOMSERVER m_oComServer = null; 
        static private Mutex m_mutex = new Mutex();

        public class Erreur
        {
            public int number;
            public string description = "";
        }

        public class ClientStatus
        {
            public string username;
            public short status; //enNTAccountStatus
        }

        public class ClientInfo
        {
            public string guid;
            public string username;
            public string computername;
            public List<string> dlgroupsguid;
            public DateTime lastactiondate;
        }

        private static List<ClientInfo> m_SessionList = new List<ClientInfo>();
        private ClientInfo m_oClient = new ClientInfo();

        public static void RemoveClientSession()
        {
            try
            {
                m_mutex.WaitOne();

                int iSessions = m_SessionList.Count;
                // list all client session to FindAll
                m_SessionList.FindAll(s => DateTime.Now.Subtract(s.lastactiondate).TotalSeconds >= ClientSessionTimeout).ForEach(s =>
                {
                    // before to remove session, close associated DLGroups sessions
                    for (int i = 0; i < s.dlgroupsguid.Count; i++)
                    {
                        m_oComServer.CloseSession(s.dlgroupsguid[i]);
                    }
                    // remove session on session list
                    m_SessionList.Remove(s);
                });

                if (Debug && Verbose)
                {
                    int iAfter = m_SessionList.Count;

                    Console.WriteLine();
                    Console.WriteLine("Sessions deleted : {0} - {1} sessions left - {2} total asked sessions", iSessions - iAfter, iAfter, iTotalClientSessions);
                    Console.WriteLine();
                }
            }
            catch
            {
            }

            m_mutex.ReleaseMutex();

            // try to release XDLO recording objects
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
        }

        public XDLO()
        {
            // The route (each one is its operation's name) from the request address: UriTemplateMatch
            // is not set yet when Mono builds the service.
            string strOperation = OperationContext.Current.IncomingMessageHeaders.To.Segments.Last();
            if (string.Compare(WebOperationContext.Current.IncomingRequest.Method, "OPTIONS", true) != 0 && string.Compare(strOperation, "XDLOGETSESSION", true) != 0)
            {
                if (!CheckToken(WebOperationContext.Current.IncomingRequest.Headers.Get("Token")))
                { // bad token
                    if (Debug) Console.WriteLine("Bad token.");
                    WebOperationContext.Current.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.Forbidden;
                    throw new ApplicationException("Forbidden access");
                }

                if (Debug && Verbose)
                {
                    Console.WriteLine("{0} method has been called", strOperation);
                    if (string.Compare(strOperation, "XDLOCLOSESESSION", true) != 0)
                    {
                        WriteLineDebugVerbose(OperationContext.Current.RequestContext.RequestMessage.ToString());
                    }
                    else
                    {
                        WriteLineDebugVerbose(String.Format("Guid : {0}", m_oClient.guid));
                    }
                }
            }
        }

        private void WriteLineDebugVerbose(string message)
        {
            if (Debug && Verbose)
            {
                Console.WriteLine(DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt"));
                Console.WriteLine(message);
                Console.WriteLine();
            }
        }

        public static void CheckXDLO()
        {
            remoteclient.CDComXDLO comXDLO = new remoteclient.CDComXDLO();
            remoteclient.IXDLOCOM oRemoteXDLO = comXDLO.GetRemoteXDLO();
            remoteclient.enNTAccountStatus AccountStatus = oRemoteXDLO.ClientNTAccountStatus;
            oRemoteXDLO.CloseSession();
            if (AccountStatus == remoteclient.enNTAccountStatus.enMember)
            {
                throw new Exception("Service account is not granted to XDLO access");
            }
        }

        public static void ExitXDLO()
        {
            remoteclient.CDComXDLO comXDLO = new remoteclient.CDComXDLO();
            remoteclient.IXDLOCOM oRemoteXDLO = comXDLO.GetRemoteXDLO();
            oRemoteXDLO.CloseSession();
            oRemoteXDLO.Exit();
        }

        public static string GetFrpcomsignWorkgroup()
        {
            string frpcomsign_workgroup = "";

            remoteclient.CDComXDLO comXDLO = new remoteclient.CDComXDLO();
            remoteclient.IXDLOCOM oRemoteXDLO = comXDLO.GetRemoteXDLO();
            remoteclient.IDataLinksGroups oGroups = oRemoteXDLO.GetDLGroups();
            for (int i = oGroups.Count, j = 0; j < i; j++)
            {
                int count = 0;
                remoteclient.IDataLinks oLinks = oRemoteXDLO.GetDLGroups().Find(oGroups[j+1].Name).GetDataLinks();
                var oLinksDLName = new Dictionary<string, string>(){
                        {"BCP", "FRPCOM"},
                        {"PDS", "FRPCOM"}
                    };
                foreach (string sDLName in oLinksDLName.Keys)
                {
                    remoteclient.IDataLink oLink = oLinks.Find(sDLName);
                    if ((oLink != null) && (oLink.Guid != ""))
                    {
                        count++;
                    }
                    if (count == oLinksDLName.Count)
                    {
                        frpcomsign_workgroup = oGroups[j+1].Name;
                        break;
                    }
                }
            }
            oRemoteXDLO.CloseSession();
            return frpcomsign_workgroup;
        }

        #region Internal Methods
        private bool CheckToken(string token="")
        {
            bool bIsGranted = false;

            string [] parameters = (token ?? "").Split(new char[] {';'});
            if (parameters.Length == 4)
            { // sessionid+';'+username+';'+userhostname+';'+userdomain
                try
                {
                    m_mutex.WaitOne();

                    if (m_oComServer.CheckToken(parameters[0] + ";" + parameters[1] + ";" + parameters[2], parameters[3]))
                    { // token is ok
                        ClientInfo oClient = m_SessionList.Find(c => c.guid == parameters[0]);
                        if (oClient != null)
                        { // session is ok
                            if (String.IsNullOrEmpty(oClient.username))
                            {
                                oClient.username = (parameters[2] == System.Environment.MachineName ? parameters[1].Replace(parameters[2] + @"\", "") : parameters[1]);
                                oClient.computername = parameters[2];
                            }
                            oClient.lastactiondate = DateTime.Now;
                            m_oClient = oClient;
                            bIsGranted = true;
                        }
                    }
                }
                catch (System.Exception)
                {
                }
                m_mutex.ReleaseMutex();
            }

            return bIsGranted;
        }
        #endregion

        #region IXDLO Members

        public class XDLOGetSessionRep
        {
            public XDLO.Erreur error;
            public string xdloguid;
        }

        [SwaggerWcfTag("XDLO - XDLO")]
        public XDLOGetSessionRep XDLOGetSession()
        {
            if (Debug && Verbose)
                Console.WriteLine("XDLOGetSession method has been called");
            XDLOGetSessionRep oRep = new XDLOGetSessionRep();
            oRep.error = new XDLO.Erreur();
            try
            {
                m_mutex.WaitOne();

                iTotalClientSessions++;

                m_oClient.guid = Guid.NewGuid().ToString();
                m_oClient.username = "";
                m_oClient.computername = "";
                m_oClient.dlgroupsguid = new List<string>();
                m_oClient.lastactiondate = DateTime.Now;

                m_SessionList.Add(m_oClient);

                m_mutex.ReleaseMutex();

                WriteLineDebugVerbose(String.Format("Guid : {0}", m_oClient.guid));

                oRep.xdloguid = m_oClient.guid;
            }
            catch (System.Exception eXDLOSWError)
            {
                m_mutex.ReleaseMutex();
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("XDLOGetSession error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class XDLOGetDLGroupsReq
        {
            public string xdloguid;
            public string user;
        }

        public class XDLOGetDLGroupsRep
        {
            public XDLO.Erreur error;
            public string dlgroupsguid;
        }

        [SwaggerWcfTag("XDLO - XDLO")]
        public void XDLOCloseSession()
        {
            try
            {
                m_mutex.WaitOne();

                ClientInfo oClient = m_SessionList.Find(s => s.guid == m_oClient.guid);
                if (oClient != null)
                {
                    // before to remove session, close associated DLGroups sessions
                    for (int i = 0; i < oClient.dlgroupsguid.Count; i++)
                    {
                        m_oComServer.CloseSession(oClient.dlgroupsguid[i]);
                    }
                    // remove session on session list
                    m_SessionList.Remove(oClient);
                    // Debug mode only
                    if (Debug && Verbose)
                    {
                        int iAfter = m_SessionList.Count;

                        Console.WriteLine();
                        Console.WriteLine("Sessions deleted : 1 - {1} sessions left - {2} total asked sessions", 1, iAfter, iTotalClientSessions);
                        Console.WriteLine();
                    }
                }
            }
            catch (System.Exception eXDLOSWError)
            {
                if (Debug) Console.WriteLine("XDLOCloseSession error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
            }
            m_mutex.ReleaseMutex();
        }

        [SwaggerWcfTag("XDLO - XDLO")]
        public XDLOGetDLGroupsRep XDLOGetDLGroups(XDLOGetDLGroupsReq p_oReq)
        {
            XDLOGetDLGroupsRep oRep = new XDLOGetDLGroupsRep();
            oRep.error = new XDLO.Erreur();
            bool bLocked = false;

            try
            {
                oRep.dlgroupsguid = m_oComServer.GetUserDLGroups(m_oClient.username, p_oReq.user);
                // session
                m_mutex.WaitOne();
                bLocked = true;
                m_SessionList.Find(c => c.guid == m_oClient.guid).dlgroupsguid.Add(oRep.dlgroupsguid);
                m_mutex.ReleaseMutex();
                bLocked = false;
            }
            catch (System.Exception eXDLOSWError)
            {
                if (bLocked) m_mutex.ReleaseMutex();
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("XDLOGetDLGroups error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class XDLOVersionRep
        {
            public XDLO.Erreur error;
            public int version;
        }

        [SwaggerWcfTag("XDLO - XDLO")]
        public XDLOVersionRep XDLOVersion()
        {
            XDLOVersionRep oRep = new XDLOVersionRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.version = m_oComServer.Version;
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("XDLOVersion error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class XDLOGetExReq
        {
            public string ntaccount{ get; set; }
            public string product { get; set; }
            public short type { get; set; }
        }

        public class XDLOGetExRep
        {
            public XDLO.Erreur error;
            public string value;
        }

        [SwaggerWcfTag("XDLO - XDLO")]
        public XDLOGetExRep XDLOGetEx(XDLOGetExReq p_oReq)
        {
            XDLOGetExRep oRep = new XDLOGetExRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.value = m_oComServer.GetEx(m_oClient.username, p_oReq.ntaccount, p_oReq.product, (enRetValueType)p_oReq.type);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("XDLOGetEx error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class XDLOServPrcNameRep
        {
            public XDLO.Erreur error;
            public string name;
        }

        [SwaggerWcfTag("XDLO - XDLO")]
        public XDLOServPrcNameRep XDLOServPrcName()
        {
            XDLOServPrcNameRep oRep = new XDLOServPrcNameRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.name = m_oComServer.ServPrcName;
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("XDLOServPrcNameRep error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class XDLOUpdateRep
        {
            public XDLO.Erreur error;
        }

        [SwaggerWcfTag("XDLO - XDLO")]
        public XDLOUpdateRep XDLOUpdate()
        {
            XDLOUpdateRep oRep = new XDLOUpdateRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                m_oComServer.Update(m_oClient.username);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("XDLOUpdate error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class XDLOUpdateExRep
        {
            public XDLO.Erreur error;
            public int version;
        }

        [SwaggerWcfTag("XDLO - XDLO")]
        public XDLOUpdateExRep XDLOUpdateEx()
        {
            XDLOUpdateExRep oRep = new XDLOUpdateExRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.version = m_oComServer.UpdateEx(m_oClient.username);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("XDLOUpdateEx error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class XDLOClientNTAccountStatusRep
        {
            public XDLO.Erreur error;
            public short status;
        }

        [SwaggerWcfTag("XDLO - XDLO")]
        public XDLOClientNTAccountStatusRep XDLOClientNTAccountStatus()
        {
            XDLOClientNTAccountStatusRep oRep = new XDLOClientNTAccountStatusRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.status = (short)m_oComServer[m_oClient.username];
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("XDLOClientNTAccountStatus error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class XDLOIsExistentNtGroupReq
        {
            public string ntaccount { get; set; }
        }

        public class XDLOIsExistentNtGroupRep
        {
            public XDLO.Erreur error;
            public bool exists;
        }

        [SwaggerWcfTag("XDLO - XDLO")]
        public XDLOIsExistentNtGroupRep XDLOIsExistentNtGroup(XDLOIsExistentNtGroupReq p_oReq)
        {
            XDLOIsExistentNtGroupRep oRep = new XDLOIsExistentNtGroupRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.exists = m_oComServer.IsExistentNtGroup(p_oReq.ntaccount);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("XDLOIsExistentNtGroup error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class XDLOLocalAdministratorsGroupNameRep
        {
            public XDLO.Erreur error;
            public string name;
        }

        [SwaggerWcfTag("XDLO - XDLO")]
        public XDLOLocalAdministratorsGroupNameRep XDLOLocalAdministratorsGroupName()
        {
            XDLOLocalAdministratorsGroupNameRep oRep = new XDLOLocalAdministratorsGroupNameRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.name = m_oComServer.LocalAdministratorsGroupName;
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("XDLOLocalAdministratorsGroupName error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        #endregion // IXDLO

        #region IDLGroups

        public class DLGroupsGetCountReq
        {
            public string dlgroupsguid;
        }

        public class DLGroupsGetCountRep
        {
            public XDLO.Erreur error;
            public int count;
        }

        [SwaggerWcfTag("XDLO - DataLinksGroups")]
        public DLGroupsGetCountRep DLGroupsGetCount(DLGroupsGetCountReq p_oReq)
        {
            DLGroupsGetCountRep oRep = new DLGroupsGetCountRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.count = m_oComServer.GetDLGroupsGetCount(p_oReq.dlgroupsguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLGroupsGetCount error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLGroupsFindReq
        {
            public string dlgroupsguid;
            public string name;
        }

        public class DLGroupsFindRep
        {
            public XDLO.Erreur error;
            public string dlgroupguid;
        }

        [SwaggerWcfTag("XDLO - DataLinkGroups")]
        public DLGroupsFindRep DLGroupsFind(DLGroupsFindReq p_oReq)
        {
            DLGroupsFindRep oRep = new DLGroupsFindRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.dlgroupguid = m_oComServer.GetDLGroupsFind(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.name);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLGroupsFind error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLGroupsGetItemReq
        {
            public string dlgroupsguid;
            public int index;
        }

        public class DLGroupsGetItemRep
        {
            public XDLO.Erreur error;
            public string dlgroupguid;
        }

        [SwaggerWcfTag("XDLO - DataLinkGroups")]
        public DLGroupsGetItemRep DLGroupsGetItem(DLGroupsGetItemReq p_oReq)
        {
            DLGroupsGetItemRep oRep = new DLGroupsGetItemRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.dlgroupguid = m_oComServer.GetDLGroupsGetItem(p_oReq.dlgroupsguid, p_oReq.index);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLGroupsGetItem error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLGroupsGetByLoggedNTUserReq
        {
            public string dlgroupsguid;
            public string user;
        }

        public class DLGroupsGetByLoggedNTUserRep
        {
            public XDLO.Erreur error;
            public string dlgroupguid;
        }

        [SwaggerWcfTag("XDLO - DataLinkGroups")]
        public DLGroupsGetByLoggedNTUserRep DLGroupsGetByLoggedNTUser(DLGroupsGetByLoggedNTUserReq p_oReq)
        {
            DLGroupsGetByLoggedNTUserRep oRep = new DLGroupsGetByLoggedNTUserRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.dlgroupguid = m_oComServer.GetDLGroupsGetByLoggedNTUser(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.user);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLGroupsGetByLoggedNTUser error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLGroupsAddNewReq
        {
            public string dlgroupsguid;
            public string name;
        }

        public class DLGroupsAddNewRep
        {
            public XDLO.Erreur error;
            public string dlgroupguid;
        }

        [SwaggerWcfTag("XDLO - DataLinkGroups")]
        public DLGroupsAddNewRep DLGroupsAddNew(DLGroupsAddNewReq p_oReq)
        {
            DLGroupsAddNewRep oRep = new DLGroupsAddNewRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.dlgroupguid = m_oComServer.GetDLGroupsAddNew(p_oReq.dlgroupsguid, p_oReq.name);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLGroupsAddNew error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLGroupsRemoveReq
        {
            public string dlgroupsguid;
            public string name;
        }

        public class DLGroupsRemoveRep
        {
            public XDLO.Erreur error;
        }

        [SwaggerWcfTag("XDLO - DataLinkGroups")]
        public DLGroupsRemoveRep DLGroupsRemove(DLGroupsRemoveReq p_oReq)
        {
            DLGroupsRemoveRep oRep = new DLGroupsRemoveRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                m_oComServer.GetDLGroupsRemove(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.name);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLGroupsRemove error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLGroupsRenameReq
        {
            public string dlgroupsguid;
            public string name;
            public string newname;
        }

        public class DLGroupsRenameRep
        {
            public XDLO.Erreur error;
        }

        [SwaggerWcfTag("XDLO - DataLinkGroups")]
        public DLGroupsRenameRep DLGroupsRename(DLGroupsRenameReq p_oReq)
        {
            DLGroupsRenameRep oRep = new DLGroupsRenameRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                m_oComServer.GetDLGroupsRename(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.name, p_oReq.newname);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLGroupsRename error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLGroupsMoveNTAccountReq
        {
            public string dlgroupsguid;
            public string user;
            public string group;
        }

        public class DLGroupsMoveNTAccountRep
        {
            public XDLO.Erreur error;
        }

        [SwaggerWcfTag("XDLO - DataLinkGroups")]
        public DLGroupsMoveNTAccountRep DLGroupsMoveNTAccount(DLGroupsMoveNTAccountReq p_oReq)
        {
            DLGroupsMoveNTAccountRep oRep = new DLGroupsMoveNTAccountRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                m_oComServer.GetDLGroupsMoveNTAccount(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.user, p_oReq.group);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLGroupsMoveNTAccount error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLGroupsIsNTUserGrantedToWriteReq
        {
            public string dlgroupsguid;
            public string user;
        }

        public class DLGroupsIsNTUserGrantedToWriteRep
        {
            public XDLO.Erreur error;
            public bool isgranted;
        }

        [SwaggerWcfTag("XDLO - DataLinkGroups")]
        public DLGroupsIsNTUserGrantedToWriteRep DLGroupsIsNTUserGrantedToWrite(DLGroupsIsNTUserGrantedToWriteReq p_oReq)
        {
            DLGroupsIsNTUserGrantedToWriteRep oRep = new DLGroupsIsNTUserGrantedToWriteRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.isgranted = (m_oComServer.GetDLGroupsIsNTUserGrantedToWrite(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.user) != 0);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLGroupsIsNTUserGrantedToWrite error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLGroupsIsPresentLoggedInReq
        {
            public string dlgroupsguid;
            public string user;
        }

        public class DLGroupsIsPresentLoggedInRep
        {
            public XDLO.Erreur error;
            public bool ispresent;
        }

        [SwaggerWcfTag("XDLO - DataLinkGroups")]
        public DLGroupsIsPresentLoggedInRep DLGroupsIsPresentLoggedIn(DLGroupsIsPresentLoggedInReq p_oReq)
        {
            DLGroupsIsPresentLoggedInRep oRep = new DLGroupsIsPresentLoggedInRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.ispresent = (m_oComServer.GetDLGroupsIsPresentLoggedIn(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.user) != 0);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLGroupsIsPresentLoggedIn error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLGroupsInitializeReq
        {
            public string dlgroupsguid;
            public string user;
        }

        public class DLGroupsInitializeRep
        {
            public XDLO.Erreur error;
        }

        [SwaggerWcfTag("XDLO - DataLinkGroups")]
        public DLGroupsInitializeRep DLGroupsInitialize(DLGroupsInitializeReq p_oReq)
        {
            DLGroupsInitializeRep oRep = new DLGroupsInitializeRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                m_oComServer.GetDLGroupsInitialize(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.user);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLGroupsInitialize error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        #endregion // IDLGroups

        #region IDLGroup

        public class DLGroupGetNameReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
        }

        public class DLGroupGetNameRep
        {
            public XDLO.Erreur error;
            public string name;
        }

        [SwaggerWcfTag("XDLO - DataLinksGroup")]
        public DLGroupGetNameRep DLGroupGetName(DLGroupGetNameReq p_oReq)
        {
            DLGroupGetNameRep oRep = new DLGroupGetNameRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.name = m_oComServer.GetDLGroupGetName(p_oReq.dlgroupsguid, p_oReq.dlgroupguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLGroupGetName error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLGroupPutNameReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string name;
        }

        public class DLGroupPutNameRep
        {
            public XDLO.Erreur error;
        }

        [SwaggerWcfTag("XDLO - DataLinksGroup")]
        public DLGroupPutNameRep DLGroupPutName(DLGroupPutNameReq p_oReq)
        {
            DLGroupPutNameRep oRep = new DLGroupPutNameRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                m_oComServer.GetDLGroupPutName(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.name);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLGroupPutName error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLGroupGetDataLinksReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
        }

        public class DLGroupGetDataLinksRep
        {
            public XDLO.Erreur error;
            public string dlinksguid;
        }

        [SwaggerWcfTag("XDLO - DataLinksGroup")]
        public DLGroupGetDataLinksRep DLGroupGetDataLinks(DLGroupGetDataLinksReq p_oReq)
        {
            DLGroupGetDataLinksRep oRep = new DLGroupGetDataLinksRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.dlinksguid = m_oComServer.GetDLGroupGetDataLinks(p_oReq.dlgroupsguid, p_oReq.dlgroupguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLGroupGetDataLinks error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLGroupGetNTAccountsReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
        }

        public class DLGroupGetNTAccountsRep
        {
            public XDLO.Erreur error;
            public string ntaccountsguid;
        }

        [SwaggerWcfTag("XDLO - DataLinksGroup")]
        public DLGroupGetNTAccountsRep DLGroupGetNTAccounts(DLGroupGetNTAccountsReq p_oReq)
        {
            DLGroupGetNTAccountsRep oRep = new DLGroupGetNTAccountsRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.ntaccountsguid = m_oComServer.GetDLGroupGetNTAccounts(p_oReq.dlgroupsguid, p_oReq.dlgroupguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLGroupGetNTAccounts error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLGroupGetConnStringReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string product;
        }

        public class DLGroupGetConnStringRep
        {
            public XDLO.Erreur error;
            public string cs;
        }

        [SwaggerWcfTag("XDLO - DataLinksGroup")]
        public DLGroupGetConnStringRep DLGroupGetConnString(DLGroupGetConnStringReq p_oReq)
        {
            DLGroupGetConnStringRep oRep = new DLGroupGetConnStringRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.cs = m_oComServer.GetDLGroupGetConnString(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.product);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLGroupGetConnString error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLGroupGetDSNConnStringReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string product;
        }

        public class DLGroupGetDSNConnStringRep
        {
            public XDLO.Erreur error;
            public string cs;
        }

        [SwaggerWcfTag("XDLO - DataLinksGroup")]
        public DLGroupGetDSNConnStringRep DLGroupGetDSNConnString(DLGroupGetDSNConnStringReq p_oReq)
        {
            DLGroupGetDSNConnStringRep oRep = new DLGroupGetDSNConnStringRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.cs = m_oComServer.GetDLGroupGetDSNConnString(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.product);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLGroupGetDSNConnString error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLGroupPutLoggedNTUserReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string user;
        }

        public class DLGroupPutLoggedNTUserRep
        {
            public XDLO.Erreur error;
        }

        [SwaggerWcfTag("XDLO - DataLinksGroup")]
        public DLGroupPutLoggedNTUserRep DLGroupPutLoggedNTUser(DLGroupPutLoggedNTUserReq p_oReq)
        {
            DLGroupPutLoggedNTUserRep oRep = new DLGroupPutLoggedNTUserRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                m_oComServer.GetDLGroupPutLoggedNTUser(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.user);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLGroupPutLoggedNTUser error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLGroupGetServPrcNameReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
        }

        public class DLGroupGetServPrcNameRep
        {
            public XDLO.Erreur error;
            public string name;
        }

        [SwaggerWcfTag("XDLO - DataLinksGroup")]
        public DLGroupGetServPrcNameRep DLGroupGetServPrcName(DLGroupGetServPrcNameReq p_oReq)
        {
            DLGroupGetServPrcNameRep oRep = new DLGroupGetServPrcNameRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.name = m_oComServer.GetDLGroupGetServPrcName(p_oReq.dlgroupsguid, p_oReq.dlgroupguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLGroupGetServPrcName error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        #endregion // IDLGroup

        #region IDLinks

        public class DLinksGetCountReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
        }

        public class DLinksGetCountRep
        {
            public XDLO.Erreur error;
            public int count;
        }

        [SwaggerWcfTag("XDLO - DataLinks")]
        public DLinksGetCountRep DLinksGetCount(DLinksGetCountReq p_oReq)
        {
            DLinksGetCountRep oRep = new DLinksGetCountRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.count = m_oComServer.GetDLinksGetCount(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinksGetCount error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinksGetItemReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public int index;
        }

        public class DLinksGetItemRep
        {
            public XDLO.Erreur error;
            public string dlinkguid;
        }

        [SwaggerWcfTag("XDLO - DataLinks")]
        public DLinksGetItemRep DLinksGetItem(DLinksGetItemReq p_oReq)
        {
            DLinksGetItemRep oRep = new DLinksGetItemRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.dlinkguid = m_oComServer.GetDLinksGetItem(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.index);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinksGetItem error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinksFindReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string name;
        }

        public class DLinksFindRep
        {
            public XDLO.Erreur error;
            public string dlinkguid;
        }

        [SwaggerWcfTag("XDLO - DataLinks")]
        public DLinksFindRep DLinksFind(DLinksFindReq p_oReq)
        {
            DLinksFindRep oRep = new DLinksFindRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.dlinkguid = m_oComServer.GetDLinksFind(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.name);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinksFind error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinksAddNewExReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string name;
            public string provider;
            public string datasource;
            public string initcatalog;
            public string odbcdsn;
        }

        public class DLinksAddNewExRep
        {
            public XDLO.Erreur error;
            public string dlinkguid;
        }

        [SwaggerWcfTag("XDLO - DataLinks")]
        public DLinksAddNewExRep DLinksAddNewEx(DLinksAddNewExReq p_oReq)
        {
            DLinksAddNewExRep oRep = new DLinksAddNewExRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.dlinkguid = m_oComServer.GetDLinksAddNewEx(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.name, p_oReq.provider, (p_oReq.datasource == @"(local)" ? m_oClient.computername : p_oReq.datasource), p_oReq.initcatalog, p_oReq.odbcdsn);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinksAddNewEx error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinksRemoveReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string name;
        }

        public class DLinksRemoveRep
        {
            public XDLO.Erreur error;
        }

        [SwaggerWcfTag("XDLO - DataLinks")]
        public DLinksRemoveRep DLinksRemove(DLinksRemoveReq p_oReq)
        {
            DLinksRemoveRep oRep = new DLinksRemoveRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                m_oComServer.GetDLinksRemove(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.name);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinksRemove error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinksGetServPrcNameReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
        }

        public class DLinksGetServPrcNameRep
        {
            public XDLO.Erreur error;
            public string name;
        }

        [SwaggerWcfTag("XDLO - DataLinks")]
        public DLinksGetServPrcNameRep DLinksGetServPrcName(DLinksGetServPrcNameReq p_oReq)
        {
            DLinksGetServPrcNameRep oRep = new DLinksGetServPrcNameRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.name = m_oComServer.GetDLinksGetServPrcName(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinksGetServPrcName error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        #endregion // IDLinks

        #region IDLink

        public class DLinkGetConnStrReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string name;
        }

        public class DLinkGetConnStrRep
        {
            public XDLO.Erreur error;
            public string cs;
        }

        [SwaggerWcfTag("XDLO - DataLink")]
        public DLinkGetConnStrRep DLinkGetConnStr(DLinkGetConnStrReq p_oReq)
        {
            DLinkGetConnStrRep oRep = new DLinkGetConnStrRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.cs = m_oComServer.GetDLinkGetConnStr(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.name);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinkGetConnStr error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinkGetNameReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
        }

        public class DLinkGetNameRep
        {
            public XDLO.Erreur error;
            public string name;
        }

        [SwaggerWcfTag("XDLO - DataLink")]
        public DLinkGetNameRep DLinkGetName(DLinkGetNameReq p_oReq)
        {
            DLinkGetNameRep oRep = new DLinkGetNameRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.name = m_oComServer.GetDLinkGetName(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinkGetName error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinkPutNameReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string name;
        }

        public class DLinkPutNameRep
        {
            public XDLO.Erreur error;
        }

        [SwaggerWcfTag("XDLO - DataLink")]
        public DLinkPutNameRep DLinkPutName(DLinkPutNameReq p_oReq)
        {
            DLinkPutNameRep oRep = new DLinkPutNameRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                m_oComServer.GetDLinkPutName(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.name);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinkPutName error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinkGetDBAccountsReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
        }

        public class DLinkGetDBAccountsRep
        {
            public XDLO.Erreur error;
            public string dbaccountsguid;
        }

        [SwaggerWcfTag("XDLO - DataLink")]
        public DLinkGetDBAccountsRep DLinkGetDBAccounts(DLinkGetDBAccountsReq p_oReq)
        {
            DLinkGetDBAccountsRep oRep = new DLinkGetDBAccountsRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.dbaccountsguid = m_oComServer.GetDLinkGetDBAccounts(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinkGetDBAccounts error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinkGetConnStrDBAReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
        }

        public class DLinkGetConnStrDBARep
        {
            public XDLO.Erreur error;
            public string cs;
        }

        [SwaggerWcfTag("XDLO - DataLink")]
        public DLinkGetConnStrDBARep DLinkGetConnStrDBA(DLinkGetConnStrDBAReq p_oReq)
        {
            DLinkGetConnStrDBARep oRep = new DLinkGetConnStrDBARep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.cs = m_oComServer.GetDLinkGetConnStrDBA(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinkGetConnStrDBA error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinkGetConnStrDBOReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
        }

        public class DLinkGetConnStrDBORep
        {
            public XDLO.Erreur error;
            public string cs;
        }

        [SwaggerWcfTag("XDLO - DataLink")]
        public DLinkGetConnStrDBORep DLinkGetConnStrDBO(DLinkGetConnStrDBOReq p_oReq)
        {
            DLinkGetConnStrDBORep oRep = new DLinkGetConnStrDBORep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.cs = m_oComServer.GetDLinkGetConnStrDBO(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinkGetConnStrDBO error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinkGetProviderReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
        }

        public class DLinkGetProviderRep
        {
            public XDLO.Erreur error;
            public string provider;
        }

        [SwaggerWcfTag("XDLO - DataLink")]
        public DLinkGetProviderRep DLinkGetProvider(DLinkGetProviderReq p_oReq)
        {
            DLinkGetProviderRep oRep = new DLinkGetProviderRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.provider = m_oComServer.GetDLinkGetProvider(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinkGetProvider error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinkPutProviderReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string provider;
        }

        public class DLinkPutProviderRep
        {
            public XDLO.Erreur error;
        }

        [SwaggerWcfTag("XDLO - DataLink")]
        public DLinkPutProviderRep DLinkPutProvider(DLinkPutProviderReq p_oReq)
        {
            DLinkPutProviderRep oRep = new DLinkPutProviderRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                m_oComServer.GetDLinkPutProvider(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.provider);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinkPutProvider error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinkGetDataSourceReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
        }

        public class DLinkGetDataSourceRep
        {
            public XDLO.Erreur error;
            public string datasource;
        }

        [SwaggerWcfTag("XDLO - DataLink")]
        public DLinkGetDataSourceRep DLinkGetDataSource(DLinkGetDataSourceReq p_oReq)
        {
            DLinkGetDataSourceRep oRep = new DLinkGetDataSourceRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.datasource = m_oComServer.GetDLinkGetDataSource(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinkGetDataSource error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinkPutDataSourceReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string datasource;
        }

        public class DLinkPutDataSourceRep
        {
            public XDLO.Erreur error;
        }

        [SwaggerWcfTag("XDLO - DataLink")]
        public DLinkPutDataSourceRep DLinkPutDataSource(DLinkPutDataSourceReq p_oReq)
        {
            DLinkPutDataSourceRep oRep = new DLinkPutDataSourceRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                m_oComServer.GetDLinkPutDataSource(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, (p_oReq.datasource == @"(local)" ? m_oClient.computername : p_oReq.datasource));
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinkPutDataSource error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinkGetInitCatalogReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
        }

        public class DLinkGetInitCatalogRep
        {
            public XDLO.Erreur error;
            public string initcatalog;
        }

        [SwaggerWcfTag("XDLO - DataLink")]
        public DLinkGetInitCatalogRep DLinkGetInitCatalog(DLinkGetInitCatalogReq p_oReq)
        {
            DLinkGetInitCatalogRep oRep = new DLinkGetInitCatalogRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.initcatalog = m_oComServer.GetDLinkGetInitCatalog(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinkGetInitCatalog error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinkPutInitCatalogReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string initcatalog;
        }

        public class DLinkPutInitCatalogRep
        {
            public XDLO.Erreur error;
        }

        [SwaggerWcfTag("XDLO - DataLink")]
        public DLinkPutInitCatalogRep DLinkPutInitCatalog(DLinkPutInitCatalogReq p_oReq)
        {
            DLinkPutInitCatalogRep oRep = new DLinkPutInitCatalogRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                m_oComServer.GetDLinkPutInitCatalog(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.initcatalog);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinkPutInitCatalog error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinkGetDSNReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
        }

        public class DLinkGetDSNRep
        {
            public XDLO.Erreur error;
            public string dsn;
        }

        [SwaggerWcfTag("XDLO - DataLink")]
        public DLinkGetDSNRep DLinkGetDSN(DLinkGetDSNReq p_oReq)
        {
            DLinkGetDSNRep oRep = new DLinkGetDSNRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.dsn = m_oComServer.GetDLinkGetDSN(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinkGetDSN error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinkPutDSNReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dsn;
        }

        public class DLinkPutDSNRep
        {
            public XDLO.Erreur error;
        }

        [SwaggerWcfTag("XDLO - DataLink")]
        public DLinkPutDSNRep DLinkPutDSN(DLinkPutDSNReq p_oReq)
        {
            DLinkPutDSNRep oRep = new DLinkPutDSNRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                m_oComServer.GetDLinkPutDSN(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dsn);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinkPutDSN error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinkGetServerVersionReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
        }

        public class DLinkGetServerVersionRep
        {
            public XDLO.Erreur error;
            public string serverversion;
        }

        [SwaggerWcfTag("XDLO - DataLink")]
        public DLinkGetServerVersionRep DLinkGetServerVersion(DLinkGetServerVersionReq p_oReq)
        {
            DLinkGetServerVersionRep oRep = new DLinkGetServerVersionRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.serverversion = m_oComServer.GetDLinkGetServerVersion(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinkGetServerVersion error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinkPutServerVersionReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string serverversion;
        }

        public class DLinkPutServerVersionRep
        {
            public XDLO.Erreur error;
        }

        [SwaggerWcfTag("XDLO - DataLink")]
        public DLinkPutServerVersionRep DLinkPutServerVersion(DLinkPutServerVersionReq p_oReq)
        {
            DLinkPutServerVersionRep oRep = new DLinkPutServerVersionRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                m_oComServer.GetDLinkPutServerVersion(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.serverversion);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinkPutServerVersion error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinkGetODBCDriverReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
        }

        public class DLinkGetODBCDriverRep
        {
            public XDLO.Erreur error;
            public string odbcdriver;
        }

        [SwaggerWcfTag("XDLO - DataLink")]
        public DLinkGetODBCDriverRep DLinkGetODBCDriver(DLinkGetODBCDriverReq p_oReq)
        {
            DLinkGetODBCDriverRep oRep = new DLinkGetODBCDriverRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.odbcdriver = m_oComServer.GetDLinkGetODBCDriver(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinkGetODBCDriver error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinkPutODBCDriverReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string odbcdriver;
        }

        public class DLinkPutODBCDriverRep
        {
            public XDLO.Erreur error;
        }

        [SwaggerWcfTag("XDLO - DataLink")]
        public DLinkPutODBCDriverRep DLinkPutODBCDriver(DLinkPutODBCDriverReq p_oReq)
        {
            DLinkPutODBCDriverRep oRep = new DLinkPutODBCDriverRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                m_oComServer.GetDLinkPutODBCDriver(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.odbcdriver);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinkPutODBCDriver error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinkGetIsODBCReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
        }

        public class DLinkGetIsODBCRep
        {
            public XDLO.Erreur error;
            public bool isodbc;
        }

        [SwaggerWcfTag("XDLO - DataLink")]
        public DLinkGetIsODBCRep DLinkGetIsODBC(DLinkGetIsODBCReq p_oReq)
        {
            DLinkGetIsODBCRep oRep = new DLinkGetIsODBCRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.isodbc = m_oComServer.GetDLinkGetIsODBC(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinkGetIsODBC error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinkPutIsODBCReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public bool isodbc;
        }

        public class DLinkPutIsODBCRep
        {
            public XDLO.Erreur error;
        }

        [SwaggerWcfTag("XDLO - DataLink")]
        public DLinkPutIsODBCRep DLinkPutIsODBC(DLinkPutIsODBCReq p_oReq)
        {
            DLinkPutIsODBCRep oRep = new DLinkPutIsODBCRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                m_oComServer.GetDLinkPutIsODBC(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.isodbc);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinkPutIsODBC error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinkGetIsAvailabilityGroupReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
        }

        public class DLinkGetIsAvailabilityGroupRep
        {
            public XDLO.Erreur error;
            public bool isavailable;
        }

        [SwaggerWcfTag("XDLO - DataLink")]
        public DLinkGetIsAvailabilityGroupRep DLinkGetIsAvailabilityGroup(DLinkGetIsAvailabilityGroupReq p_oReq)
        {
            DLinkGetIsAvailabilityGroupRep oRep = new DLinkGetIsAvailabilityGroupRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.isavailable = m_oComServer.GetDLinkGetIsAvailabilityGroup(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinkGetIsAvailabilityGroup error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinkPutIsAvailabilityGroupReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public bool isavailable;
        }

        public class DLinkPutIsAvailabilityGroupRep
        {
            public XDLO.Erreur error;
        }

        [SwaggerWcfTag("XDLO - DataLink")]
        public DLinkPutIsAvailabilityGroupRep DLinkPutIsAvailabilityGroup(DLinkPutIsAvailabilityGroupReq p_oReq)
        {
            DLinkPutIsAvailabilityGroupRep oRep = new DLinkPutIsAvailabilityGroupRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                m_oComServer.GetDLinkPutIsAvailabilityGroup(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.isavailable);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinkPutIsAvailabilityGroup error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinkGetExtraParametersReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
        }

        public class DLinkGetExtraParametersRep
        {
            public XDLO.Erreur error;
            public string parameters;
        }

        [SwaggerWcfTag("XDLO - DataLink")]
        public DLinkGetExtraParametersRep DLinkGetExtraParameters(DLinkGetExtraParametersReq p_oReq)
        {
            DLinkGetExtraParametersRep oRep = new DLinkGetExtraParametersRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.parameters = m_oComServer.GetDLinkGetExtraParameters(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinkGetExtraParameters error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinkPutExtraParametersReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string parameters;
        }

        public class DLinkPutExtraParametersRep
        {
            public XDLO.Erreur error;
        }

        [SwaggerWcfTag("XDLO - DataLink")]
        public DLinkPutExtraParametersRep DLinkPutExtraParameters(DLinkPutExtraParametersReq p_oReq)
        {
            DLinkPutExtraParametersRep oRep = new DLinkPutExtraParametersRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                m_oComServer.GetDLinkPutExtraParameters(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.parameters);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinkPutExtraParameters error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinkGetServPrcNameReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
        }

        public class DLinkGetServPrcNameRep
        {
            public XDLO.Erreur error;
            public string name;
        }

        [SwaggerWcfTag("XDLO - DataLink")]
        public DLinkGetServPrcNameRep DLinkGetServPrcName(DLinkGetServPrcNameReq p_oReq)
        {
            DLinkGetServPrcNameRep oRep = new DLinkGetServPrcNameRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.name = m_oComServer.GetDLinkGetServPrcName(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinkGetServPrcName error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinkGetDSNCSReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string user;
        }

        public class DLinkGetDSNCSRep
        {
            public XDLO.Erreur error;
            public string cs;
        }

        [SwaggerWcfTag("XDLO - DataLink")]
        public DLinkGetDSNCSRep DLinkGetDSNCS(DLinkGetDSNCSReq p_oReq)
        {
            DLinkGetDSNCSRep oRep = new DLinkGetDSNCSRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.cs = m_oComServer.GetDLinkGetDSNCS(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.user);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinkGetDSNCS error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinkGetDSNCSDBAReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
        }

        public class DLinkGetDSNCSDBARep
        {
            public XDLO.Erreur error;
            public string cs;
        }

        [SwaggerWcfTag("XDLO - DataLink")]
        public DLinkGetDSNCSDBARep DLinkGetDSNCSDBA(DLinkGetDSNCSDBAReq p_oReq)
        {
            DLinkGetDSNCSDBARep oRep = new DLinkGetDSNCSDBARep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.cs = m_oComServer.GetDLinkGetDSNCSDBA(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinkGetDSNCSDBA error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinkGetDSNCSDBOReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
        }

        public class DLinkGetDSNCSDBORep
        {
            public XDLO.Erreur error;
            public string cs;
        }

        [SwaggerWcfTag("XDLO - DataLink")]
        public DLinkGetDSNCSDBORep DLinkGetDSNCSDBO(DLinkGetDSNCSDBOReq p_oReq)
        {
            DLinkGetDSNCSDBORep oRep = new DLinkGetDSNCSDBORep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.cs = m_oComServer.GetDLinkGetDSNCSDBO(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinkGetDSNCSDBO error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DLinkGetIsClientDBOReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
        }

        public class DLinkGetIsClientDBORep
        {
            public XDLO.Erreur error;
            public bool isclient;
        }

        [SwaggerWcfTag("XDLO - DataLink")]
        public DLinkGetIsClientDBORep DLinkGetIsClientDBO(DLinkGetIsClientDBOReq p_oReq)
        {
            DLinkGetIsClientDBORep oRep = new DLinkGetIsClientDBORep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.isclient = m_oComServer.GetDLinkGetIsClientDBO(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DLinkGetIsClientDBO error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        #endregion // IDLink

        #region IDBAccounts

        public class DBAccountsGetItemReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dbaccountsguid;
            public int index;
        }

        public class DBAccountsGetItemRep
        {
            public XDLO.Erreur error;
            public string dbaccountguid;
        }

        [SwaggerWcfTag("XDLO - DBAccounts")]
        public DBAccountsGetItemRep DBAccountsGetItem(DBAccountsGetItemReq p_oReq)
        {
            DBAccountsGetItemRep oRep = new DBAccountsGetItemRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.dbaccountguid = m_oComServer.GetDBAccountsGetItem(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dbaccountsguid, p_oReq.index);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DBAccountsGetItem error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DBAccountsGetCountReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dbaccountsguid;
        }

        public class DBAccountsGetCountRep
        {
            public XDLO.Erreur error;
            public int count;
        }

        [SwaggerWcfTag("XDLO - DBAccounts")]
        public DBAccountsGetCountRep DBAccountsGetCount(DBAccountsGetCountReq p_oReq)
        {
            DBAccountsGetCountRep oRep = new DBAccountsGetCountRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.count = m_oComServer.GetDBAccountsGetCount(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dbaccountsguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DBAccountsGetCount error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DBAccountsAddNewReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dbaccountsguid;
            public string name;
            public string user;
            public string password;
            public enAuthorizationType type;
        }

        public class DBAccountsAddNewRep
        {
            public XDLO.Erreur error;
            public string dbaccountguid;
        }

        [SwaggerWcfTag("XDLO - DBAccounts")]
        public DBAccountsAddNewRep DBAccountsAddNew(DBAccountsAddNewReq p_oReq)
        {
            DBAccountsAddNewRep oRep = new DBAccountsAddNewRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.dbaccountguid = m_oComServer.GetDBAccountsAddNew(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dbaccountsguid, p_oReq.name, p_oReq.user, p_oReq.password, p_oReq.type);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DBAccountsAddNew error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DBAccountsRemoveReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dbaccountsguid;
            public string name;
        }

        public class DBAccountsRemoveRep
        {
            public XDLO.Erreur error;
        }

        [SwaggerWcfTag("XDLO - DBAccounts")]
        public DBAccountsRemoveRep DBAccountsRemove(DBAccountsRemoveReq p_oReq)
        {
            DBAccountsRemoveRep oRep = new DBAccountsRemoveRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                m_oComServer.GetDBAccountsRemove(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dbaccountsguid, p_oReq.name);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DBAccountsRemove error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DBAccountsFindReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dbaccountsguid;
            public string name;
        }

        public class DBAccountsFindRep
        {
            public XDLO.Erreur error;
            public string dbaccountguid;
        }

        [SwaggerWcfTag("XDLO - DBAccounts")]
        public DBAccountsFindRep DBAccountsFind(DBAccountsFindReq p_oReq)
        {
            DBAccountsFindRep oRep = new DBAccountsFindRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.dbaccountguid = m_oComServer.GetDBAccountsFind(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dbaccountsguid, p_oReq.name);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DBAccountsFind error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DBAccountsGetServPrcNameReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dbaccountsguid;
        }

        public class DBAccountsGetServPrcNameRep
        {
            public XDLO.Erreur error;
            public string name;
        }

        [SwaggerWcfTag("XDLO - DBAccounts")]
        public DBAccountsGetServPrcNameRep DBAccountsGetServPrcName(DBAccountsGetServPrcNameReq p_oReq)
        {
            DBAccountsGetServPrcNameRep oRep = new DBAccountsGetServPrcNameRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.name = m_oComServer.GetDBAccountsGetServPrcName(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dbaccountsguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DBAccountsGetServPrcName error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        #endregion // IDBAccounts

        #region IDBAccount

        public class DBAccountGetNameReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dbaccountsguid;
            public string dbaccountguid;
        }

        public class DBAccountGetNameRep
        {
            public XDLO.Erreur error;
            public string name;
        }

        [SwaggerWcfTag("XDLO - DBAccount")]
        public DBAccountGetNameRep DBAccountGetName(DBAccountGetNameReq p_oReq)
        {
            DBAccountGetNameRep oRep = new DBAccountGetNameRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.name = m_oComServer.GetDBAccountGetName(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dbaccountsguid, p_oReq.dbaccountguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DBAccountGetName error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DBAccountPutNameReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dbaccountsguid;
            public string dbaccountguid;
            public string name;
        }

        public class DBAccountPutNameRep
        {
            public XDLO.Erreur error;
        }

        [SwaggerWcfTag("XDLO - DBAccount")]
        public DBAccountPutNameRep DBAccountPutName(DBAccountPutNameReq p_oReq)
        {
            DBAccountPutNameRep oRep = new DBAccountPutNameRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                m_oComServer.GetDBAccountPutName(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dbaccountsguid, p_oReq.dbaccountguid, p_oReq.name);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DBAccountPutName error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DBAccountGetUserReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dbaccountsguid;
            public string dbaccountguid;
        }

        public class DBAccountGetUserRep
        {
            public XDLO.Erreur error;
            public string user;
        }

        [SwaggerWcfTag("XDLO - DBAccount")]
        public DBAccountGetUserRep DBAccountGetUser(DBAccountGetUserReq p_oReq)
        {
            DBAccountGetUserRep oRep = new DBAccountGetUserRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.user = m_oComServer.GetDBAccountGetUser(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dbaccountsguid, p_oReq.dbaccountguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DBAccountGetUser error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DBAccountPutUserReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dbaccountsguid;
            public string dbaccountguid;
            public string user;
        }

        public class DBAccountPutUserRep
        {
            public XDLO.Erreur error;
        }

        [SwaggerWcfTag("XDLO - DBAccount")]
        public DBAccountPutUserRep DBAccountPutUser(DBAccountPutUserReq p_oReq)
        {
            DBAccountPutUserRep oRep = new DBAccountPutUserRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                m_oComServer.GetDBAccountPutUser(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dbaccountsguid, p_oReq.dbaccountguid, p_oReq.user);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DBAccountPutUser error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DBAccountGetPasswordReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dbaccountsguid;
            public string dbaccountguid;
        }

        public class DBAccountGetPasswordRep
        {
            public XDLO.Erreur error;
            public string password;
        }

        [SwaggerWcfTag("XDLO - DBAccount")]
        public DBAccountGetPasswordRep DBAccountGetPassword(DBAccountGetPasswordReq p_oReq)
        {
            DBAccountGetPasswordRep oRep = new DBAccountGetPasswordRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.password = m_oComServer.GetDBAccountGetPassword(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dbaccountsguid, p_oReq.dbaccountguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DBAccountGetPassword error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DBAccountPutPasswordReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dbaccountsguid;
            public string dbaccountguid;
            public string password;
        }

        public class DBAccountPutPasswordRep
        {
            public XDLO.Erreur error;
        }

        [SwaggerWcfTag("XDLO - DBAccount")]
        public DBAccountPutPasswordRep DBAccountPutPassword(DBAccountPutPasswordReq p_oReq)
        {
            DBAccountPutPasswordRep oRep = new DBAccountPutPasswordRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                m_oComServer.GetDBAccountPutPassword(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dbaccountsguid, p_oReq.dbaccountguid, p_oReq.password);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DBAccountPutPassword error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DBAccountAddNewRefReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dbaccountsguid;
            public string dbaccountguid;
            public string ntdlgroupsguid;
            public string ntdlgroupguid;
            public string ntaccountsguid;
            public string ntaccountguid;
        }

        public class DBAccountAddNewRefRep
        {
            public XDLO.Erreur error;
        }

        [SwaggerWcfTag("XDLO - DBAccount")]
        public DBAccountAddNewRefRep DBAccountAddNewRef(DBAccountAddNewRefReq p_oReq)
        {
            DBAccountAddNewRefRep oRep = new DBAccountAddNewRefRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                m_oComServer.GetDBAccountAddNewRef(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dbaccountsguid, p_oReq.dbaccountguid, p_oReq.ntdlgroupsguid, p_oReq.ntdlgroupguid, p_oReq.ntaccountsguid, p_oReq.ntaccountguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DBAccountAddNewRef error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DBAccountIsRefPresentReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dbaccountsguid;
            public string dbaccountguid;
            public string user;
        }

        public class DBAccountIsRefPresentRep
        {
            public XDLO.Erreur error;
            public bool ispresent;
        }

        [SwaggerWcfTag("XDLO - DBAccount")]
        public DBAccountIsRefPresentRep DBAccountIsRefPresent(DBAccountIsRefPresentReq p_oReq)
        {
            DBAccountIsRefPresentRep oRep = new DBAccountIsRefPresentRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.ispresent = m_oComServer.GetDBAccountIsRefPresent(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dbaccountsguid, p_oReq.dbaccountguid, p_oReq.user);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DBAccountIsRefPresent error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DBAccountGetAuthorizationTypeReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dbaccountsguid;
            public string dbaccountguid;
        }

        public class DBAccountGetAuthorizationTypeRep
        {
            public XDLO.Erreur error;
            public enAuthorizationType type;
        }

        [SwaggerWcfTag("XDLO - DBAccount")]
        public DBAccountGetAuthorizationTypeRep DBAccountGetAuthorizationType(DBAccountGetAuthorizationTypeReq p_oReq)
        {
            DBAccountGetAuthorizationTypeRep oRep = new DBAccountGetAuthorizationTypeRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.type = m_oComServer.GetDBAccountGetAuthorizationType(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dbaccountsguid, p_oReq.dbaccountguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DBAccountGetAuthorizationType error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DBAccountPutAuthorizationTypeReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dbaccountsguid;
            public string dbaccountguid;
            public enAuthorizationType type;
        }

        public class DBAccountPutAuthorizationTypeRep
        {
            public XDLO.Erreur error;
        }

        [SwaggerWcfTag("XDLO - DBAccount")]
        public DBAccountPutAuthorizationTypeRep DBAccountPutAuthorizationType(DBAccountPutAuthorizationTypeReq p_oReq)
        {
            DBAccountPutAuthorizationTypeRep oRep = new DBAccountPutAuthorizationTypeRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                m_oComServer.GetDBAccountPutAuthorizationType(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dbaccountsguid, p_oReq.dbaccountguid, p_oReq.type);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DBAccountPutAuthorizationType error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DBAccountGetReferencesReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dbaccountsguid;
            public string dbaccountguid;
        }

        public class DBAccountGetReferencesRep
        {
            public XDLO.Erreur error;
            public string referencesguid;
        }

        [SwaggerWcfTag("XDLO - DBAccount")]
        public DBAccountGetReferencesRep DBAccountGetReferences(DBAccountGetReferencesReq p_oReq)
        {
            DBAccountGetReferencesRep oRep = new DBAccountGetReferencesRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.referencesguid = m_oComServer.GetDBAccountGetReferences(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dbaccountsguid, p_oReq.dbaccountguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DBAccountGetReferences error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class DBAccountGetServPrcNameReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dbaccountsguid;
            public string dbaccountguid;
        }

        public class DBAccountGetServPrcNameRep
        {
            public XDLO.Erreur error;
            public string name;
        }

        [SwaggerWcfTag("XDLO - DBAccount")]
        public DBAccountGetServPrcNameRep DBAccountGetServPrcName(DBAccountGetServPrcNameReq p_oReq)
        {
            DBAccountGetServPrcNameRep oRep = new DBAccountGetServPrcNameRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.name = m_oComServer.GetDBAccountGetServPrcName(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dbaccountsguid, p_oReq.dbaccountguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("DBAccountGetServPrcName error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        #endregion // IDBAccount

        #region IReferences

        public class ReferencesGetItemReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dbaccountsguid;
            public string dbaccountguid;
            public string referencesguid;
            public int index;
        }

        public class ReferencesGetItemRep
        {
            public XDLO.Erreur error;
            public string ntaccountguid;
        }

        [SwaggerWcfTag("XDLO - References")]
        public ReferencesGetItemRep ReferencesGetItem(ReferencesGetItemReq p_oReq)
        {
            ReferencesGetItemRep oRep = new ReferencesGetItemRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.ntaccountguid = m_oComServer.GetReferencesGetItem(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dbaccountsguid, p_oReq.dbaccountguid, p_oReq.referencesguid, p_oReq.index);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("ReferencesGetItem error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class ReferencesGetCountReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dbaccountsguid;
            public string dbaccountguid;
            public string referencesguid;
        }

        public class ReferencesGetCountRep
        {
            public XDLO.Erreur error;
            public int count;
        }

        [SwaggerWcfTag("XDLO - References")]
        public ReferencesGetCountRep ReferencesGetCount(ReferencesGetCountReq p_oReq)
        {
            ReferencesGetCountRep oRep = new ReferencesGetCountRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.count = m_oComServer.GetReferencesGetCount(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dbaccountsguid, p_oReq.dbaccountguid, p_oReq.referencesguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("ReferencesGetCount error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class ReferencesAddNewReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dbaccountsguid;
            public string dbaccountguid;
            public string referencesguid;
            public string ntdlgroupsguid;
            public string ntdlgroupguid;
            public string ntaccountsguid;
            public string ntaccountguid;
        }

        public class ReferencesAddNewRep
        {
            public XDLO.Erreur error;
        }

        [SwaggerWcfTag("XDLO - References")]
        public ReferencesAddNewRep ReferencesAddNew(ReferencesAddNewReq p_oReq)
        {
            ReferencesAddNewRep oRep = new ReferencesAddNewRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                m_oComServer.GetReferencesAddNew(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dbaccountsguid, p_oReq.dbaccountguid, p_oReq.referencesguid, p_oReq.ntdlgroupsguid, p_oReq.ntdlgroupguid, p_oReq.ntaccountsguid, p_oReq.ntaccountguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("ReferencesAddNew error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class ReferencesRemoveReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dbaccountsguid;
            public string dbaccountguid;
            public string referencesguid;
            public string name;
        }

        public class ReferencesRemoveRep
        {
            public XDLO.Erreur error;
        }

        [SwaggerWcfTag("XDLO - References")]
        public ReferencesRemoveRep ReferencesRemove(ReferencesRemoveReq p_oReq)
        {
            ReferencesRemoveRep oRep = new ReferencesRemoveRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                m_oComServer.GetReferencesRemove(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dbaccountsguid, p_oReq.dbaccountguid, p_oReq.referencesguid, p_oReq.name);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("ReferencesRemove error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class ReferencesFindReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dbaccountsguid;
            public string dbaccountguid;
            public string referencesguid;
            public string name;
        }

        public class ReferencesFindRep
        {
            public XDLO.Erreur error;
            public string ntaccountguid;
        }

        [SwaggerWcfTag("XDLO - References")]
        public ReferencesFindRep ReferencesFind(ReferencesFindReq p_oReq)
        {
            ReferencesFindRep oRep = new ReferencesFindRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.ntaccountguid = m_oComServer.GetReferencesFind(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dbaccountsguid, p_oReq.dbaccountguid, p_oReq.referencesguid, p_oReq.name);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("ReferencesFind error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        #endregion // IReferences

        #region INTAccounts

        public class NTAccountsGetItemReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string ntaccountsguid;
            public int index;
        }

        public class NTAccountsGetItemRep
        {
            public XDLO.Erreur error;
            public string ntaccountguid;
        }

        [SwaggerWcfTag("XDLO - NTAccounts")]
        public NTAccountsGetItemRep NTAccountsGetItem(NTAccountsGetItemReq p_oReq)
        {
            NTAccountsGetItemRep oRep = new NTAccountsGetItemRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.ntaccountguid = m_oComServer.GetNTAccountsGetItem(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.ntaccountsguid, p_oReq.index);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("NTAccountsGetItem error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class NTAccountsGetCountReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string ntaccountsguid;
        }

        public class NTAccountsGetCountRep
        {
            public XDLO.Erreur error;
            public int count;
        }

        [SwaggerWcfTag("XDLO - NTAccounts")]
        public NTAccountsGetCountRep NTAccountsGetCount(NTAccountsGetCountReq p_oReq)
        {
            NTAccountsGetCountRep oRep = new NTAccountsGetCountRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.count = m_oComServer.GetNTAccountsGetCount(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.ntaccountsguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("NTAccountsGetCount error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class NTAccountsAddNewReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string ntaccountsguid;
            public string name;
            public bool access;
        }

        public class NTAccountsAddNewRep
        {
            public XDLO.Erreur error;
            public string ntaccountguid;
        }

        [SwaggerWcfTag("XDLO - NTAccounts")]
        public NTAccountsAddNewRep NTAccountsAddNew(NTAccountsAddNewReq p_oReq)
        {
            NTAccountsAddNewRep oRep = new NTAccountsAddNewRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.ntaccountguid = m_oComServer.GetNTAccountsAddNew(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.ntaccountsguid, p_oReq.name, p_oReq.access);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("NTAccountsAddNew error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class NTAccountsRemoveReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string ntaccountsguid;
            public string name;
        }

        public class NTAccountsRemoveRep
        {
            public XDLO.Erreur error;
        }

        [SwaggerWcfTag("XDLO - NTAccounts")]
        public NTAccountsRemoveRep NTAccountsRemove(NTAccountsRemoveReq p_oReq)
        {
            NTAccountsRemoveRep oRep = new NTAccountsRemoveRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                m_oComServer.GetNTAccountsRemove(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.ntaccountsguid, p_oReq.name);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("NTAccountsRemove error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class NTAccountsFindReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string ntaccountsguid;
            public string name;
        }

        public class NTAccountsFindRep
        {
            public XDLO.Erreur error;
            public string ntaccountguid;
        }

        [SwaggerWcfTag("XDLO - NTAccounts")]
        public NTAccountsFindRep NTAccountsFind(NTAccountsFindReq p_oReq)
        {
            NTAccountsFindRep oRep = new NTAccountsFindRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.ntaccountguid = m_oComServer.GetNTAccountsFind(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.ntaccountsguid, p_oReq.name);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("NTAccountsFind error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class NTAccountsAddNewGroupReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string ntaccountsguid;
            public string name;
            public bool access;
        }

        public class NTAccountsAddNewGroupRep
        {
            public XDLO.Erreur error;
            public string ntaccountguid;
        }

        [SwaggerWcfTag("XDLO - NTAccounts")]
        public NTAccountsAddNewGroupRep NTAccountsAddNewGroup(NTAccountsAddNewGroupReq p_oReq)
        {
            NTAccountsAddNewGroupRep oRep = new NTAccountsAddNewGroupRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.ntaccountguid = m_oComServer.GetNTAccountsAddNewGroup(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.ntaccountsguid, p_oReq.name, p_oReq.access);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("NTAccountsAddNewGroup error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        #endregion // INTAccounts

        #region INTAccount

        public class NTAccountGetNameReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string ntaccountsguid;
            public string ntaccountguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dbaccountsguid;
            public string dbaccountguid;
            public string referencesguid;
        }

        public class NTAccountGetNameRep
        {
            public XDLO.Erreur error;
            public string name;
        }

        [SwaggerWcfTag("XDLO - NTAccounts")]
        public NTAccountGetNameRep NTAccountGetName(NTAccountGetNameReq p_oReq)
        {
            NTAccountGetNameRep oRep = new NTAccountGetNameRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.name = m_oComServer.GetNTAccountGetName(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.ntaccountsguid, p_oReq.ntaccountguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dbaccountsguid, p_oReq.dbaccountguid, p_oReq.referencesguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("NTAccountGetName error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class NTAccountPutNameReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string ntaccountsguid;
            public string ntaccountguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dbaccountsguid;
            public string dbaccountguid;
            public string referencesguid;
            public string name;
        }

        public class NTAccountPutNameRep
        {
            public XDLO.Erreur error;
        }

        [SwaggerWcfTag("XDLO - NTAccounts")]
        public NTAccountPutNameRep NTAccountPutName(NTAccountPutNameReq p_oReq)
        {
            NTAccountPutNameRep oRep = new NTAccountPutNameRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                m_oComServer.GetNTAccountPutName(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.ntaccountsguid, p_oReq.ntaccountguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dbaccountsguid, p_oReq.dbaccountguid, p_oReq.referencesguid, p_oReq.name);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("NTAccountPutName error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class NTAccountIsGrantedToWriteReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string ntaccountsguid;
            public string ntaccountguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dbaccountsguid;
            public string dbaccountguid;
            public string referencesguid;
        }

        public class NTAccountIsGrantedToWriteRep
        {
            public XDLO.Erreur error;
            public bool isgranted;
        }

        [SwaggerWcfTag("XDLO - NTAccounts")]
        public NTAccountIsGrantedToWriteRep NTAccountIsGrantedToWrite(NTAccountIsGrantedToWriteReq p_oReq)
        {
            NTAccountIsGrantedToWriteRep oRep = new NTAccountIsGrantedToWriteRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.isgranted = m_oComServer.GetNTAccountIsGrantedToWrite(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.ntaccountsguid, p_oReq.ntaccountguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dbaccountsguid, p_oReq.dbaccountguid, p_oReq.referencesguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("NTAccountIsGrantedToWrite error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class NTAccountChangeWriteAccessReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string ntaccountsguid;
            public string ntaccountguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dbaccountsguid;
            public string dbaccountguid;
            public string referencesguid;
            public bool access;
        }

        public class NTAccountChangeWriteAccessRep
        {
            public XDLO.Erreur error;
        }

        [SwaggerWcfTag("XDLO - NTAccounts")]
        public NTAccountChangeWriteAccessRep NTAccountChangeWriteAccess(NTAccountChangeWriteAccessReq p_oReq)
        {
            NTAccountChangeWriteAccessRep oRep = new NTAccountChangeWriteAccessRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                m_oComServer.GetNTAccountChangeWriteAccess(m_oClient.username, p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.ntaccountsguid, p_oReq.ntaccountguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dbaccountsguid, p_oReq.dbaccountguid, p_oReq.referencesguid, p_oReq.access);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("NTAccountChangeWriteAccess error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class NTAccountGetIsNTGroupReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string ntaccountsguid;
            public string ntaccountguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dbaccountsguid;
            public string dbaccountguid;
            public string referencesguid;
        }

        public class NTAccountGetIsNTGroupRep
        {
            public XDLO.Erreur error;
            public bool isntgroup;
        }

        [SwaggerWcfTag("XDLO - NTAccounts")]
        public NTAccountGetIsNTGroupRep NTAccountGetIsNTGroup(NTAccountGetIsNTGroupReq p_oReq)
        {
            NTAccountGetIsNTGroupRep oRep = new NTAccountGetIsNTGroupRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.isntgroup = m_oComServer.GetNTAccountGetIsNTGroup(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.ntaccountsguid, p_oReq.ntaccountguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dbaccountsguid, p_oReq.dbaccountguid, p_oReq.referencesguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("NTAccountGetIsNTGroup error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        public class NTAccountGetParentNtGroupReq
        {
            public string dlgroupsguid;
            public string dlgroupguid;
            public string ntaccountsguid;
            public string ntaccountguid;
            public string dlinksguid;
            public string dlinkguid;
            public string dbaccountsguid;
            public string dbaccountguid;
            public string referencesguid;
        }

        public class NTAccountGetParentNtGroupRep
        {
            public XDLO.Erreur error;
            public string parent;
        }

        [SwaggerWcfTag("XDLO - NTAccounts")]
        public NTAccountGetParentNtGroupRep NTAccountGetParentNtGroup(NTAccountGetParentNtGroupReq p_oReq)
        {
            NTAccountGetParentNtGroupRep oRep = new NTAccountGetParentNtGroupRep();
            oRep.error = new XDLO.Erreur();

            try
            {
                oRep.parent = m_oComServer.GetNTAccountGetParentNtGroup(p_oReq.dlgroupsguid, p_oReq.dlgroupguid, p_oReq.ntaccountsguid, p_oReq.ntaccountguid, p_oReq.dlinksguid, p_oReq.dlinkguid, p_oReq.dbaccountsguid, p_oReq.dbaccountguid, p_oReq.referencesguid);
            }
            catch (System.Exception eXDLOSWError)
            {
                oRep.error.number = eXDLOSWError.HResult;
                oRep.error.description = eXDLOSWError.Message;
                if (Debug) Console.WriteLine("NTAccountGetParentNtGroup error : HResult = [" + eXDLOSWError.HResult.ToString() + "], Message = [" + eXDLOSWError.Message + "], StackTrace = [" + eXDLOSWError.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }
        #endregion // INTAccount
    }
}

using System.ServiceModel;
using SwaggerWcf.Attributes;
using System.ServiceModel.Web;
using DevTrends.WCFDataAnnotations;

namespace PrilaNia
{
   /// <summary>
   /// DTSNTAccounts API description
   /// </summary>
   [ServiceContract]
   public interface IXDLO
   {
      // GENERATOR MARKER - DO NOT ERASE - IXDLO GENERATOR INSERTION        
      
      #region XDLO API Service

      /// <summary>
      /// Get client session.
      /// </summary>
      [OperationContract, SwaggerWcfPath("Get Client Session", "Let you get client session."),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "xdlogetsession",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.XDLOGetSessionRep XDLOGetSession();

      /// <summary>
      /// Close client session.
      /// </summary>
      [OperationContract, SwaggerWcfPath("Close Client Session", "Let you close client session."),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "xdloclosesession",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      void XDLOCloseSession();

      /// <summary>
      /// Get data links groups.
      /// </summary>
      [OperationContract, SwaggerWcfPath("Get Data Links Groups", "Let you get data links groups."),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "xdlogetdlgroups",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.XDLOGetDLGroupsRep XDLOGetDLGroups(XDLO.XDLOGetDLGroupsReq p_oReq);
      
      /// <summary>
      /// XDLO Version.
      /// </summary>
      [OperationContract, SwaggerWcfPath("XDLO Version", "Let you get XDLO version."),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "xdloversion",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.XDLOVersionRep XDLOVersion();
      
      /// <summary>
      /// XDLO GetEx
      /// </summary>
      [OperationContract, SwaggerWcfPath("XDLO GetEx", "XDLO GetEx Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "xdlogetex",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.XDLOGetExRep XDLOGetEx(XDLO.XDLOGetExReq p_oReq);
      
      /// <summary>
      /// XDLO ServPrcName
      /// </summary>
      [OperationContract, SwaggerWcfPath("XDLO ServPrcName", "XDLO ServPrcName Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "xdloservprcname",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.XDLOServPrcNameRep XDLOServPrcName();
      
      /// <summary>
      /// XDLO Update
      /// </summary>
      [OperationContract, SwaggerWcfPath("XDLO Update", "XDLO Update Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "xdloupdate",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.XDLOUpdateRep XDLOUpdate();
      
      /// <summary>
      /// XDLO UpdateEx
      /// </summary>
      [OperationContract, SwaggerWcfPath("XDLO UpdateEx", "XDLO UpdateEx Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "xdloupdateex",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.XDLOUpdateExRep XDLOUpdateEx();
      
      /// <summary>
      /// XDLO ClientNTAccountStatus
      /// </summary>
      [OperationContract, SwaggerWcfPath("XDLO ClientNTAccountStatus", "XDLO ClientNTAccountStatus Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "xdloclientntaccountstatus",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.XDLOClientNTAccountStatusRep XDLOClientNTAccountStatus();
      
      /// <summary>
      /// XDLO IsExistentNtGroup
      /// </summary>
      [OperationContract, SwaggerWcfPath("XDLO IsExistentNtGroup", "XDLO IsExistentNtGroup Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "xdloisexistentntgroup",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.XDLOIsExistentNtGroupRep XDLOIsExistentNtGroup(XDLO.XDLOIsExistentNtGroupReq p_oReq);
      
      /// <summary>
      /// XDLO XDLOLocalAdministratorsGroupName
      /// </summary>
      [OperationContract, SwaggerWcfPath("XDLO XDLOLocalAdministratorsGroupName", "XDLO XDLOLocalAdministratorsGroupName Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "xdlolocaladministratorsgroupname",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.XDLOLocalAdministratorsGroupNameRep XDLOLocalAdministratorsGroupName();
      
      /// <summary>
      /// CDataLinksGroupsServer GetCount
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinksGroupsServer GetCount", "CDataLinksGroupsServer GetCount Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlgroupsgetcount",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLGroupsGetCountRep DLGroupsGetCount(XDLO.DLGroupsGetCountReq p_oReq);
      
      /// <summary>
      /// CDataLinksGroupsServer Find
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinksGroupsServer Find", "CDataLinksGroupsServer Find Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlgroupsfind",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLGroupsFindRep DLGroupsFind(XDLO.DLGroupsFindReq p_oReq);
      
      /// <summary>
      /// CDataLinksGroupsServer GetItem
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinksGroupsServer GetItem", "CDataLinksGroupsServer GetItem Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlgroupsgetitem",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLGroupsGetItemRep DLGroupsGetItem(XDLO.DLGroupsGetItemReq p_oReq);
      
      /// <summary>
      /// CDataLinksGroupsServer GetByLoggedNTUser
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinksGroupsServer GetByLoggedNTUser", "CDataLinksGroupsServer GetByLoggedNTUser Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlgroupsgetbyloggedntuser",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLGroupsGetByLoggedNTUserRep DLGroupsGetByLoggedNTUser(XDLO.DLGroupsGetByLoggedNTUserReq p_oReq);
      
      /// <summary>
      /// CDataLinksGroupsServer AddNew
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinksGroupsServer AddNew", "CDataLinksGroupsServer AddNew Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlgroupsaddnew",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLGroupsAddNewRep DLGroupsAddNew(XDLO.DLGroupsAddNewReq p_oReq);
      
      /// <summary>
      /// CDataLinksGroupsServer Remove
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinksGroupsServer Remove", "CDataLinksGroupsServer Remove Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlgroupsremove",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLGroupsRemoveRep DLGroupsRemove(XDLO.DLGroupsRemoveReq p_oReq);
      
      /// <summary>
      /// CDataLinksGroupsServer Rename
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinksGroupsServer Rename", "CDataLinksGroupsServer Rename Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlgroupsrename",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLGroupsRenameRep DLGroupsRename(XDLO.DLGroupsRenameReq p_oReq);
      
      /// <summary>
      /// CDataLinksGroupsServer MoveNTAccount
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinksGroupsServer MoveNTAccount", "CDataLinksGroupsServer MoveNTAccount Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlgroupsmoventaccount",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLGroupsMoveNTAccountRep DLGroupsMoveNTAccount(XDLO.DLGroupsMoveNTAccountReq p_oReq);
      
      /// <summary>
      /// CDataLinksGroupsServer IsNTUserGrantedToWrite
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinksGroupsServer IsNTUserGrantedToWrite", "CDataLinksGroupsServer IsNTUserGrantedToWrite Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlgroupsisntusergrantedtowrite",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLGroupsIsNTUserGrantedToWriteRep DLGroupsIsNTUserGrantedToWrite(XDLO.DLGroupsIsNTUserGrantedToWriteReq p_oReq);
      
      /// <summary>
      /// CDataLinksGroupsServer IsPresentLoggedIn
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinksGroupsServer IsPresentLoggedIn", "CDataLinksGroupsServer IsPresentLoggedIn Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlgroupsispresentloggedin",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLGroupsIsPresentLoggedInRep DLGroupsIsPresentLoggedIn(XDLO.DLGroupsIsPresentLoggedInReq p_oReq);
      
      /// <summary>
      /// CDataLinksGroupsServer Initialize
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinksGroupsServer Initialize", "CDataLinksGroupsServer Initialize Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlgroupsinitialize",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLGroupsInitializeRep DLGroupsInitialize(XDLO.DLGroupsInitializeReq p_oReq);
      
      /// <summary>
      /// CDataLinksGroupServer GetName
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinksGroupServer GetName", "CDataLinksGroupServer GetName Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlgroupgetname",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLGroupGetNameRep DLGroupGetName(XDLO.DLGroupGetNameReq p_oReq);
      
      /// <summary>
      /// CDataLinksGroupServer PutName
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinksGroupServer PutName", "CDataLinksGroupServer PutName Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlgroupputname",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLGroupPutNameRep DLGroupPutName(XDLO.DLGroupPutNameReq p_oReq);
      
      /// <summary>
      /// CDataLinksGroupServer GetDataLinks
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinksGroupServer GetDataLinks", "CDataLinksGroupServer GetDataLinks Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlgroupgetdatalinks",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLGroupGetDataLinksRep DLGroupGetDataLinks(XDLO.DLGroupGetDataLinksReq p_oReq);
      
      /// <summary>
      /// CDataLinksGroupServer GetNTAccounts
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinksGroupServer GetNTAccounts", "CDataLinksGroupServer GetNTAccounts Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlgroupgetntaccounts",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLGroupGetNTAccountsRep DLGroupGetNTAccounts(XDLO.DLGroupGetNTAccountsReq p_oReq);
      
      /// <summary>
      /// CDataLinksGroupServer GetConnString
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinksGroupServer GetConnString", "CDataLinksGroupServer GetConnString Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlgroupgetconnstring",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLGroupGetConnStringRep DLGroupGetConnString(XDLO.DLGroupGetConnStringReq p_oReq);
      
      /// <summary>
      /// CDataLinksGroupServer GetDSNConnString
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinksGroupServer GetDSNConnString", "CDataLinksGroupServer GetDSNConnString Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlgroupgetdsnconnstring",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLGroupGetDSNConnStringRep DLGroupGetDSNConnString(XDLO.DLGroupGetDSNConnStringReq p_oReq);
      
      /// <summary>
      /// CDataLinksGroupServer PutLoggedNTUser
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinksGroupServer PutLoggedNTUser", "CDataLinksGroupServer PutLoggedNTUser Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlgroupputloggedntuser",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLGroupPutLoggedNTUserRep DLGroupPutLoggedNTUser(XDLO.DLGroupPutLoggedNTUserReq p_oReq);
      
      /// <summary>
      /// CDataLinksGroupServer GetServPrcName
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinksGroupServer GetServPrcName", "CDataLinksGroupServer GetServPrcName Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlgroupgetservprcname",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLGroupGetServPrcNameRep DLGroupGetServPrcName(XDLO.DLGroupGetServPrcNameReq p_oReq);
      
      /// <summary>
      /// CDataLinksServer GetCount
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinksServer GetCount", "CDataLinksServer GetCount Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinksgetcount",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinksGetCountRep DLinksGetCount(XDLO.DLinksGetCountReq p_oReq);
      
      /// <summary>
      /// CDataLinksServer GetItem
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinksServer GetItem", "CDataLinksServer GetItem Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinksgetitem",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinksGetItemRep DLinksGetItem(XDLO.DLinksGetItemReq p_oReq);
      
      /// <summary>
      /// CDataLinksServer Find
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinksServer Find", "CDataLinksServer Find Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinksfind",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinksFindRep DLinksFind(XDLO.DLinksFindReq p_oReq);
      
      /// <summary>
      /// CDataLinksServer AddNewEx
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinksServer AddNewEx", "CDataLinksServer AddNewEx Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinksaddnewex",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinksAddNewExRep DLinksAddNewEx(XDLO.DLinksAddNewExReq p_oReq);
      
      /// <summary>
      /// CDataLinksServer Remove
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinksServer Remove", "CDataLinksServer Remove Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinksremove",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinksRemoveRep DLinksRemove(XDLO.DLinksRemoveReq p_oReq);
      
      /// <summary>
      /// CDataLinksServer GetServPrcName
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinksServer GetServPrcName", "CDataLinksServer GetServPrcName Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinksgetservprcname",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinksGetServPrcNameRep DLinksGetServPrcName(XDLO.DLinksGetServPrcNameReq p_oReq);
      
      /// <summary>
      /// CDataLinkServer GetConnStr
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinkServer GetConnStr", "CDataLinkServer GetConnStr Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinkgetconnstr",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinkGetConnStrRep DLinkGetConnStr(XDLO.DLinkGetConnStrReq p_oReq);
      
      /// <summary>
      /// CDataLinkServer GetName
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinkServer GetName", "CDataLinkServer GetName Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinkgetname",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinkGetNameRep DLinkGetName(XDLO.DLinkGetNameReq p_oReq);
      
      /// <summary>
      /// CDataLinkServer PutName
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinkServer PutName", "CDataLinkServer PutName Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinkputname",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinkPutNameRep DLinkPutName(XDLO.DLinkPutNameReq p_oReq);
      
      /// <summary>
      /// CDataLinkServer GetDBAccounts
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinkServer GetDBAccounts", "CDataLinkServer GetDBAccounts Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinkgetdbaccounts",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinkGetDBAccountsRep DLinkGetDBAccounts(XDLO.DLinkGetDBAccountsReq p_oReq);
      
      /// <summary>
      /// CDataLinkServer GetConnStrDBA
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinkServer GetConnStrDBA", "CDataLinkServer GetConnStrDBA Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinkgetconnstrdba",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinkGetConnStrDBARep DLinkGetConnStrDBA(XDLO.DLinkGetConnStrDBAReq p_oReq);
      
      /// <summary>
      /// CDataLinkServer GetConnStrDBO
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinkServer GetConnStrDBO", "CDataLinkServer GetConnStrDBO Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinkgetconnstrdbo",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinkGetConnStrDBORep DLinkGetConnStrDBO(XDLO.DLinkGetConnStrDBOReq p_oReq);
      
      /// <summary>
      /// CDataLinkServer GetProvider
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinkServer GetProvider", "CDataLinkServer GetProvider Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinkgetprovider",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinkGetProviderRep DLinkGetProvider(XDLO.DLinkGetProviderReq p_oReq);
      
      /// <summary>
      /// CDataLinkServer PutProvider
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinkServer PutProvider", "CDataLinkServer PutProvider Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinkputprovider",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinkPutProviderRep DLinkPutProvider(XDLO.DLinkPutProviderReq p_oReq);
      
      /// <summary>
      /// CDataLinkServer GetDataSource
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinkServer GetDataSource", "CDataLinkServer GetDataSource Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinkgetdatasource",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinkGetDataSourceRep DLinkGetDataSource(XDLO.DLinkGetDataSourceReq p_oReq);
      
      /// <summary>
      /// CDataLinkServer PutDataSource
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinkServer PutDataSource", "CDataLinkServer PutDataSource Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinkputdatasource",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinkPutDataSourceRep DLinkPutDataSource(XDLO.DLinkPutDataSourceReq p_oReq);
      
      /// <summary>
      /// CDataLinkServer GetInitCatalog
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinkServer GetInitCatalog", "CDataLinkServer GetInitCatalog Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinkgetinitcatalog",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinkGetInitCatalogRep DLinkGetInitCatalog(XDLO.DLinkGetInitCatalogReq p_oReq);
      
      /// <summary>
      /// CDataLinkServer PutInitCatalog
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinkServer PutInitCatalog", "CDataLinkServer PutInitCatalog Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinkputinitcatalog",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinkPutInitCatalogRep DLinkPutInitCatalog(XDLO.DLinkPutInitCatalogReq p_oReq);
      
      /// <summary>
      /// CDataLinkServer GetDSN
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinkServer GetDSN", "CDataLinkServer GetDSN Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinkgetdsn",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinkGetDSNRep DLinkGetDSN(XDLO.DLinkGetDSNReq p_oReq);
      
      /// <summary>
      /// CDataLinkServer PutDSN
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinkServer PutDSN", "CDataLinkServer PutDSN Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinkputdsn",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinkPutDSNRep DLinkPutDSN(XDLO.DLinkPutDSNReq p_oReq);
      
      /// <summary>
      /// CDataLinkServer GetServerVersion
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinkServer GetServerVersion", "CDataLinkServer GetServerVersion Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinkgetserverversion",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinkGetServerVersionRep DLinkGetServerVersion(XDLO.DLinkGetServerVersionReq p_oReq);
      
      /// <summary>
      /// CDataLinkServer PutServerVersion
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinkServer PutServerVersion", "CDataLinkServer PutServerVersion Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinkputserverversion",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinkPutServerVersionRep DLinkPutServerVersion(XDLO.DLinkPutServerVersionReq p_oReq);
      
      /// <summary>
      /// CDataLinkServer GetODBCDriver
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinkServer GetODBCDriver", "CDataLinkServer GetODBCDriver Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinkgetodbcdriver",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinkGetODBCDriverRep DLinkGetODBCDriver(XDLO.DLinkGetODBCDriverReq p_oReq);
      
      /// <summary>
      /// CDataLinkServer PutODBCDriver
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinkServer PutODBCDriver", "CDataLinkServer PutODBCDriver Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinkputodbcdriver",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinkPutODBCDriverRep DLinkPutODBCDriver(XDLO.DLinkPutODBCDriverReq p_oReq);
      
      /// <summary>
      /// CDataLinkServer GetIsODBC
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinkServer GetIsODBC", "CDataLinkServer GetIsODBC Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinkgetisodbc",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinkGetIsODBCRep DLinkGetIsODBC(XDLO.DLinkGetIsODBCReq p_oReq);
      
      /// <summary>
      /// CDataLinkServer PutIsODBC
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinkServer PutIsODBC", "CDataLinkServer PutIsODBC Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinkputisodbc",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinkPutIsODBCRep DLinkPutIsODBC(XDLO.DLinkPutIsODBCReq p_oReq);
      
      /// <summary>
      /// CDataLinkServer GetIsAvailabilityGroup
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinkServer GetIsAvailabilityGroup", "CDataLinkServer GetIsAvailabilityGroup Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinkgetisavailabilitygroup",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinkGetIsAvailabilityGroupRep DLinkGetIsAvailabilityGroup(XDLO.DLinkGetIsAvailabilityGroupReq p_oReq);
      
      /// <summary>
      /// CDataLinkServer PutIsAvailabilityGroup
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinkServer PutIsAvailabilityGroup", "CDataLinkServer PutIsAvailabilityGroup Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinkputisavailabilitygroup",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinkPutIsAvailabilityGroupRep DLinkPutIsAvailabilityGroup(XDLO.DLinkPutIsAvailabilityGroupReq p_oReq);
      
      /// <summary>
      /// CDataLinkServer GetExtraParameters
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinkServer GetExtraParameters", "CDataLinkServer GetExtraParameters Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinkgetextraparameters",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinkGetExtraParametersRep DLinkGetExtraParameters(XDLO.DLinkGetExtraParametersReq p_oReq);
      
      /// <summary>
      /// CDataLinkServer PutExtraParameters
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinkServer PutExtraParameters", "CDataLinkServer PutExtraParameters Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinkputextraparameters",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinkPutExtraParametersRep DLinkPutExtraParameters(XDLO.DLinkPutExtraParametersReq p_oReq);
      
      /// <summary>
      /// CDataLinkServer GetServPrcName
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinkServer GetServPrcName", "CDataLinkServer GetServPrcName Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinkgetservprcname",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinkGetServPrcNameRep DLinkGetServPrcName(XDLO.DLinkGetServPrcNameReq p_oReq);
      
      /// <summary>
      /// CDataLinkServer GetDSNCS
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinkServer GetDSNCS", "CDataLinkServer GetDSNCS Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinkgetdsncs",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinkGetDSNCSRep DLinkGetDSNCS(XDLO.DLinkGetDSNCSReq p_oReq);
      
      /// <summary>
      /// CDataLinkServer GetDSNCSDBA
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinkServer GetDSNCSDBA", "CDataLinkServer GetDSNCSDBA Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinkgetdsncsdba",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinkGetDSNCSDBARep DLinkGetDSNCSDBA(XDLO.DLinkGetDSNCSDBAReq p_oReq);
      
      /// <summary>
      /// CDataLinkServer GetDSNCSDBO
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinkServer GetDSNCSDBO", "CDataLinkServer GetDSNCSDBO Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinkgetdsncsdbo",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinkGetDSNCSDBORep DLinkGetDSNCSDBO(XDLO.DLinkGetDSNCSDBOReq p_oReq);
      
      /// <summary>
      /// CDataLinkServer GetIsClientDBO
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDataLinkServer GetIsClientDBO", "CDataLinkServer GetIsClientDBO Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dlinkgetisclientdbo",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DLinkGetIsClientDBORep DLinkGetIsClientDBO(XDLO.DLinkGetIsClientDBOReq p_oReq);
      
      /// <summary>
      /// CDBAccountsServer GetItem
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDBAccountsServer GetItem", "CDBAccountsServer GetItem Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dbaccountsgetitem",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DBAccountsGetItemRep DBAccountsGetItem(XDLO.DBAccountsGetItemReq p_oReq);
      
      /// <summary>
      /// CDBAccountsServer GetCount
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDBAccountsServer GetCount", "CDBAccountsServer GetCount Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dbaccountsgetcount",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DBAccountsGetCountRep DBAccountsGetCount(XDLO.DBAccountsGetCountReq p_oReq);
      
      /// <summary>
      /// CDBAccountsServer AddNew
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDBAccountsServer AddNew", "CDBAccountsServer AddNew Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dbaccountsaddnew",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DBAccountsAddNewRep DBAccountsAddNew(XDLO.DBAccountsAddNewReq p_oReq);
      
      /// <summary>
      /// CDBAccountsServer Remove
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDBAccountsServer Remove", "CDBAccountsServer Remove Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dbaccountsremove",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DBAccountsRemoveRep DBAccountsRemove(XDLO.DBAccountsRemoveReq p_oReq);
      
      /// <summary>
      /// CDBAccountsServer Find
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDBAccountsServer Find", "CDBAccountsServer Find Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dbaccountsfind",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DBAccountsFindRep DBAccountsFind(XDLO.DBAccountsFindReq p_oReq);
      
      /// <summary>
      /// CDBAccountsServer GetServPrcName
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDBAccountsServer GetServPrcName", "CDBAccountsServer GetServPrcName Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dbaccountsgetservprcname",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DBAccountsGetServPrcNameRep DBAccountsGetServPrcName(XDLO.DBAccountsGetServPrcNameReq p_oReq);
      
      /// <summary>
      /// CDBAccountServer GetName
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDBAccountServer GetName", "CDBAccountServer GetName Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dbaccountgetname",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DBAccountGetNameRep DBAccountGetName(XDLO.DBAccountGetNameReq p_oReq);
      
      /// <summary>
      /// CDBAccountServer PutName
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDBAccountServer PutName", "CDBAccountServer PutName Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dbaccountputname",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DBAccountPutNameRep DBAccountPutName(XDLO.DBAccountPutNameReq p_oReq);
      
      /// <summary>
      /// CDBAccountServer GetUser
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDBAccountServer GetUser", "CDBAccountServer GetUser Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dbaccountgetuser",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DBAccountGetUserRep DBAccountGetUser(XDLO.DBAccountGetUserReq p_oReq);
      
      /// <summary>
      /// CDBAccountServer PutUser
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDBAccountServer PutUser", "CDBAccountServer PutUser Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dbaccountputuser",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DBAccountPutUserRep DBAccountPutUser(XDLO.DBAccountPutUserReq p_oReq);
      
      /// <summary>
      /// CDBAccountServer GetPassword
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDBAccountServer GetPassword", "CDBAccountServer GetPassword Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dbaccountgetpassword",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DBAccountGetPasswordRep DBAccountGetPassword(XDLO.DBAccountGetPasswordReq p_oReq);
      
      /// <summary>
      /// CDBAccountServer PutPassword
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDBAccountServer PutPassword", "CDBAccountServer PutPassword Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dbaccountputpassword",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DBAccountPutPasswordRep DBAccountPutPassword(XDLO.DBAccountPutPasswordReq p_oReq);
      
      /// <summary>
      /// CDBAccountServer AddNewRef
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDBAccountServer AddNewRef", "CDBAccountServer AddNewRef Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dbaccountaddnewref",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DBAccountAddNewRefRep DBAccountAddNewRef(XDLO.DBAccountAddNewRefReq p_oReq);
      
      /// <summary>
      /// CDBAccountServer IsRefPresent
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDBAccountServer IsRefPresent", "CDBAccountServer IsRefPresent Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dbaccountisrefpresent",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DBAccountIsRefPresentRep DBAccountIsRefPresent(XDLO.DBAccountIsRefPresentReq p_oReq);
      
      /// <summary>
      /// CDBAccountServer GetAuthorizationType
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDBAccountServer GetAuthorizationType", "CDBAccountServer GetAuthorizationType Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dbaccountgetauthorizationtype",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DBAccountGetAuthorizationTypeRep DBAccountGetAuthorizationType(XDLO.DBAccountGetAuthorizationTypeReq p_oReq);
      
      /// <summary>
      /// CDBAccountServer PutAuthorizationType
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDBAccountServer PutAuthorizationType", "CDBAccountServer PutAuthorizationType Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dbaccountputauthorizationtype",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DBAccountPutAuthorizationTypeRep DBAccountPutAuthorizationType(XDLO.DBAccountPutAuthorizationTypeReq p_oReq);
      
      /// <summary>
      /// CDBAccountServer GetReferences
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDBAccountServer GetReferences", "CDBAccountServer GetReferences Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dbaccountgetreferences",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DBAccountGetReferencesRep DBAccountGetReferences(XDLO.DBAccountGetReferencesReq p_oReq);
      
      /// <summary>
      /// CDBAccountServer GetServPrcName
      /// </summary>
      [OperationContract, SwaggerWcfPath("CDBAccountServer GetServPrcName", "CDBAccountServer GetServPrcName Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "dbaccountgetservprcname",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.DBAccountGetServPrcNameRep DBAccountGetServPrcName(XDLO.DBAccountGetServPrcNameReq p_oReq);
      
      /// <summary>
      /// CReferencesServer GetItem
      /// </summary>
      [OperationContract, SwaggerWcfPath("CReferencesServer GetItem", "CReferencesServer GetItem Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "referencesgetitem",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.ReferencesGetItemRep ReferencesGetItem(XDLO.ReferencesGetItemReq p_oReq);
      
      /// <summary>
      /// CReferencesServer GetCount
      /// </summary>
      [OperationContract, SwaggerWcfPath("CReferencesServer GetCount", "CReferencesServer GetCount Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "referencesgetcount",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.ReferencesGetCountRep ReferencesGetCount(XDLO.ReferencesGetCountReq p_oReq);
      
      /// <summary>
      /// CReferencesServer AddNew
      /// </summary>
      [OperationContract, SwaggerWcfPath("CReferencesServer AddNew", "CReferencesServer AddNew Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "referencesaddnew",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.ReferencesAddNewRep ReferencesAddNew(XDLO.ReferencesAddNewReq p_oReq);
      
      /// <summary>
      /// CReferencesServer Remove
      /// </summary>
      [OperationContract, SwaggerWcfPath("CReferencesServer Remove", "CReferencesServer Remove Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "referencesremove",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.ReferencesRemoveRep ReferencesRemove(XDLO.ReferencesRemoveReq p_oReq);
      
      /// <summary>
      /// CReferencesServer Find
      /// </summary>
      [OperationContract, SwaggerWcfPath("CReferencesServer Find", "CReferencesServer Find Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "referencesfind",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.ReferencesFindRep ReferencesFind(XDLO.ReferencesFindReq p_oReq);
      
      /// <summary>
      /// CNTAccountsServer GetItem
      /// </summary>
      [OperationContract, SwaggerWcfPath("CNTAccountsServer GetItem", "CNTAccountsServer GetItem Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "ntaccountsgetitem",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.NTAccountsGetItemRep NTAccountsGetItem(XDLO.NTAccountsGetItemReq p_oReq);
      
      /// <summary>
      /// CNTAccountsServer GetCount
      /// </summary>
      [OperationContract, SwaggerWcfPath("CNTAccountsServer GetCount", "CNTAccountsServer GetCount Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "ntaccountsgetcount",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.NTAccountsGetCountRep NTAccountsGetCount(XDLO.NTAccountsGetCountReq p_oReq);
      
      /// <summary>
      /// CNTAccountsServer AddNew
      /// </summary>
      [OperationContract, SwaggerWcfPath("CNTAccountsServer AddNew", "CNTAccountsServer AddNew Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "ntaccountsaddnew",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.NTAccountsAddNewRep NTAccountsAddNew(XDLO.NTAccountsAddNewReq p_oReq);
      
      /// <summary>
      /// CNTAccountsServer Remove
      /// </summary>
      [OperationContract, SwaggerWcfPath("CNTAccountsServer Remove", "CNTAccountsServer Remove Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "ntaccountsremove",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.NTAccountsRemoveRep NTAccountsRemove(XDLO.NTAccountsRemoveReq p_oReq);
      
      /// <summary>
      /// CNTAccountsServer Find
      /// </summary>
      [OperationContract, SwaggerWcfPath("CNTAccountsServer Find", "CNTAccountsServer Find Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "ntaccountsfind",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.NTAccountsFindRep NTAccountsFind(XDLO.NTAccountsFindReq p_oReq);
      
      /// <summary>
      /// CNTAccountsServer AddNewGroup
      /// </summary>
      [OperationContract, SwaggerWcfPath("CNTAccountsServer AddNewGroup", "CNTAccountsServer AddNewGroup Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "ntaccountsaddnewgroup",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.NTAccountsAddNewGroupRep NTAccountsAddNewGroup(XDLO.NTAccountsAddNewGroupReq p_oReq);
      
      /// <summary>
      /// CNTAccountServer GetName
      /// </summary>
      [OperationContract, SwaggerWcfPath("CNTAccountServer GetName", "CNTAccountServer GetName Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "ntaccountgetname",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.NTAccountGetNameRep NTAccountGetName(XDLO.NTAccountGetNameReq p_oReq);
      
      /// <summary>
      /// CNTAccountServer PutName
      /// </summary>
      [OperationContract, SwaggerWcfPath("CNTAccountServer PutName", "CNTAccountServer PutName Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "ntaccountputname",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.NTAccountPutNameRep NTAccountPutName(XDLO.NTAccountPutNameReq p_oReq);
      
      /// <summary>
      /// CNTAccountServer IsGrantedToWrite
      /// </summary>
      [OperationContract, SwaggerWcfPath("CNTAccountServer IsGrantedToWrite", "CNTAccountServer IsGrantedToWrite Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "ntaccountisgrantedtowrite",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.NTAccountIsGrantedToWriteRep NTAccountIsGrantedToWrite(XDLO.NTAccountIsGrantedToWriteReq p_oReq);
      
      /// <summary>
      /// CNTAccountServer ChangeWriteAccess
      /// </summary>
      [OperationContract, SwaggerWcfPath("CNTAccountServer ChangeWriteAccess", "CNTAccountServer ChangeWriteAccess Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "ntaccountchangewriteaccess",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.NTAccountChangeWriteAccessRep NTAccountChangeWriteAccess(XDLO.NTAccountChangeWriteAccessReq p_oReq);
      
      /// <summary>
      /// CNTAccountServer GetIsNTGroup
      /// </summary>
      [OperationContract, SwaggerWcfPath("CNTAccountServer GetIsNTGroup", "CNTAccountServer GetIsNTGroup Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "ntaccountgetisntgroup",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.NTAccountGetIsNTGroupRep NTAccountGetIsNTGroup(XDLO.NTAccountGetIsNTGroupReq p_oReq);
      
      /// <summary>
      /// CNTAccountServer GetParentNtGroup
      /// </summary>
      [OperationContract, SwaggerWcfPath("CNTAccountServer GetParentNtGroup", "CNTAccountServer GetParentNtGroup Method"),
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "ntaccountgetparentntgroup",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare),
         CorsEnabledService.CorsEnabled]
      [SwaggerWcfHeader("TaldeVik", true, "Fcs User", "FCSUSER")]
      [SwaggerWcfHeader("BeldaRia", true, "Fcs Workgroup", "FCSWORKGROUP")]
      [SwaggerWcfHeader("TortaVan", true, "Fcs Security Token", "FCSTOKEN")]
      XDLO.NTAccountGetParentNtGroupRep NTAccountGetParentNtGroup(XDLO.NTAccountGetParentNtGroupReq p_oReq);

      #endregion // XDLO API Service
   }
}

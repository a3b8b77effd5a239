using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using static TorsaTo.AF;

namespace TorsaTo
{
    /// <summary>
    /// C# Service Contract
    /// </summary>
    [ServiceContract]
    public interface IAF
    {

        /// <summary>
        /// Permit to get the black list of third party.
        /// </summary>
        /// <param name="p_oReq">ThdPartListReq</param>
        /// <returns>ThdPartListRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("Third Party List", "Let you get third party black list.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "blackthdpartlist")]
        [CorsEnabledService.CorsEnabled]
        THDPART.ThdPartListRep BlackThdPartList(THDPART.ThdPartListReq p_oReq);

        /// <summary>
        /// Let you get third party information.
        /// </summary>
        /// <param name="p_oReq">ThdPartAllInfoReq</param>
        /// <returns>ThdPartAllInfoRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("Third Party All Info", "Let you get all information about one third party.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "blackthdpartallinfo")]
        [CorsEnabledService.CorsEnabled]
        THDPART.ThdPartAllInfoRep BlackThdPartAllInfo(THDPART.ThdPartAllInfoReq p_oReq);

        /// <summary>
        /// Permit to set authorization of third parties.
        /// </summary>
        /// <param name="p_oReq">ThdPartAuthorizeReq</param>
        /// <returns>ThdPartAuthorizeRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("Third Party authorize", "Authorize third parties (white list).", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "blackthdpartauthorize")]
        [CorsEnabledService.CorsEnabled]
        THDPART.ThdPartAuthorizeRep BlackThdPartAuthorize(THDPART.ThdPartAuthorizeReq p_oReq);

        /// <summary>
        /// Permit to delete third party.
        /// </summary>
        /// <param name="p_oReq">ThdPartDeleteReq</param>
        /// <returns>ThdPartDeleteRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("Third Party delete", "Delete third parties.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "blackthdpartdelete")]
        [CorsEnabledService.CorsEnabled]
        THDPART.ThdPartDeleteRep BlackThdPartDelete(THDPART.ThdPartDeleteReq p_oReq);

        /// <summary>
        /// Permit to create a third party.
        /// </summary>
        /// <param name="p_oReq">ThdPartCreateReq</param>
        /// <returns>ThdPartCreateRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("Third Party Create", "Let you create a third party.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "blackthdpartcreate")]
        [CorsEnabledService.CorsEnabled]
        THDPART.ThdPartCreateRep BlackThdPartCreate(THDPART.ThdPartCreateReq p_oReq);

        /// <summary>
        /// Permit to update third party.
        /// </summary>
        /// <param name="p_oReq">ThdPartUpdateReq</param>
        /// <returns>ThdPartUpdateRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("Third Party Update", "Let you update a third party.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "blackthdpartupdate")]
        [CorsEnabledService.CorsEnabled]
        THDPART.ThdPartUpdateRep BlackThdPartUpdate(THDPART.ThdPartUpdateReq p_oReq);

        /// <summary>
        /// Permit to import third parties.
        /// </summary>
        /// <param name="p_oReq">ThdPartImportReq</param>
        /// <returns>ThdPartImportRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("Third Party Import", "Let you import a list of third parties.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "blackthdpartimport")]
        [CorsEnabledService.CorsEnabled]
        THDPART.ThdPartImportRep BlackThdPartImport(THDPART.ThdPartImportReq p_oReq);

        /// <summary>
        /// Permit to get the white list of third party.
        /// </summary>
        /// <param name="p_oReq">THDPART.ThdPartListReq</param>
        /// <returns>THDPART.ThdPartListRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("Third Party List", "Let you get third party white list.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "whitethdpartlist")]
        [CorsEnabledService.CorsEnabled]
        THDPART.ThdPartListRep WhiteThdPartList(THDPART.ThdPartListReq p_oReq);

        /// <summary>
        /// Let you get third party information.
        /// </summary>
        /// <param name="p_oReq">THDPART.ThdPartAllInfoReq</param>
        /// <returns>THDPART.ThdPartAllInfoRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("Third Party All Info", "Let you get all information about one third party.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "whitethdpartallinfo")]
        [CorsEnabledService.CorsEnabled]
        THDPART.ThdPartAllInfoRep WhiteThdPartAllInfo(THDPART.ThdPartAllInfoReq p_oReq);

        /// <summary>
        /// Permit to revoke authorization of third parties.
        /// </summary>
        /// <param name="p_oReq">THDPART.ThdPartRevokeReq</param>
        /// <returns>THDPART.ThdPartRevokeRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("Third Party revoke", "Revoke third parties (white list).", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "whitethdpartrevoke")]
        [CorsEnabledService.CorsEnabled]
        THDPART.ThdPartRevokeRep WhiteThdPartRevoke(THDPART.ThdPartRevokeReq p_oReq);

        /// <summary>
        /// Permit to delete third party.
        /// </summary>
        /// <param name="p_oReq">THDPART.ThdPartDeleteReq</param>
        /// <returns>THDPART.ThdPartDeleteRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("Third Party delete", "Delete third parties.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "whitethdpartdelete")]
        [CorsEnabledService.CorsEnabled]
        THDPART.ThdPartDeleteRep WhiteThdPartDelete(THDPART.ThdPartDeleteReq p_oReq);

        /// <summary>
        /// Permit to create a third party.
        /// </summary>
        /// <param name="p_oReq">THDPART.ThdPartCreateReq</param>
        /// <returns>THDPART.ThdPartCreateRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("Third Party Create", "Let you create a third party.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "whitethdpartcreate")]
        [CorsEnabledService.CorsEnabled]
        THDPART.ThdPartCreateRep WhiteThdPartCreate(THDPART.ThdPartCreateReq p_oReq);

        /// <summary>
        /// Permit to update third party.
        /// </summary>
        /// <param name="p_oReq">THDPART.ThdPartUpdateReq</param>
        /// <returns>THDPART.ThdPartUpdateRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("Third Party Update", "Let you update a third party.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "whitethdpartupdate")]
        [CorsEnabledService.CorsEnabled]
        THDPART.ThdPartUpdateRep WhiteThdPartUpdate(THDPART.ThdPartUpdateReq p_oReq);

        /// <summary>
        /// Permit to import third parties.
        /// </summary>
        /// <param name="p_oReq">THDPART.ThdPartImportReq</param>
        /// <returns>THDPART.ThdPartImportRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("Third Party Import", "Let you import a list of third parties.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "whitethdpartimport")]
        [CorsEnabledService.CorsEnabled]
        THDPART.ThdPartImportRep WhiteThdPartImport(THDPART.ThdPartImportReq p_oReq);


        /// <summary>
        /// Permit to get the OFAC list.
        /// </summary>
        /// <param name="p_oReq">AF.OfficialExcludeOfacListReq</param>
        /// <returns>AF.OfficialExcludeOfacListRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("OFAC List", "Let you get OFAC list.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "officialexcludeofaclist")]
        [CorsEnabledService.CorsEnabled]
        AF.OfficialExcludeOfacListRep OfficialExcludeOfacList(AF.OfficialExcludeOfacListReq p_oReq);

        /// <summary>
        /// Let you edit OFAC identity.
        /// </summary>
        /// <param name="p_oReq">AF.OfficialExcludeOfacEditionReq</param>
        /// <returns>AF.OfficialExcludeOfacEditionRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("OFAC Edition", "Let you get edit OFAC identity.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "officialexcludeofacedition")]
        [CorsEnabledService.CorsEnabled]
        AF.OfficialExcludeOfacEditionRep OfficialExcludeOfacEdition(AF.OfficialExcludeOfacEditionReq p_oReq);

        /// <summary>
        /// Permit to get the UN list.
        /// </summary>
        /// <param name="p_oReq">AF.OfficialExcludeUnListReq</param>
        /// <returns>AF.OfficialExcludeUnListRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("UN List", "Let you get UN list.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "officialexcludeunlist")]
        [CorsEnabledService.CorsEnabled]
        AF.OfficialExcludeUnListRep OfficialExcludeUnList(AF.OfficialExcludeUnListReq p_oReq);

        /// <summary>
        /// Let you edit UN identity.
        /// </summary>
        /// <param name="p_oReq">AF.OfficialExcludeUnEditionReq</param>
        /// <returns>AF.OfficialExcludeUnEditionRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("UN Edition", "Let you get edit UN identity.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "officialexcludeunedition")]
        [CorsEnabledService.CorsEnabled]
        AF.OfficialExcludeUnEditionRep OfficialExcludeUnEdition(AF.OfficialExcludeUnEditionReq p_oReq);

        /// <summary>
        /// Permit to get the EU list.
        /// </summary>
        /// <param name="p_oReq">AF.OfficialExcludeEuListReq</param>
        /// <returns>AF.OfficialExcludeEuListRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("EU List", "Let you get EU list.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "officialexcludeeulist")]
        [CorsEnabledService.CorsEnabled]
        AF.OfficialExcludeEuListRep OfficialExcludeEuList(AF.OfficialExcludeEuListReq p_oReq);

        /// <summary>
        /// Let you edit EU identity.
        /// </summary>
        /// <param name="p_oReq">AF.OfficialExcludeEuEditionReq</param>
        /// <returns>AF.OfficialExcludeEuEditionRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("EU Edition", "Let you get edit EU identity.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "officialexcludeeuedition")]
        [CorsEnabledService.CorsEnabled]
        AF.OfficialExcludeEuEditionRep OfficialExcludeEuEdition(AF.OfficialExcludeEuEditionReq p_oReq);


        /// <summary>
        /// Permit to post bank file.
        /// </summary>
        /// <param name="p_oDataReq">AF.PostBankfileToDematReq</param>
        /// <returns>AF.PostBankfileToDematRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("Post Bankfile To Demat", "Let you dematerialize bank file.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "postbankfiletodemat")]
        [CorsEnabledService.CorsEnabled]
        AF.PostBankfileToDematRep PostBankfileToDemat(AF.PostBankfileToDematReq p_oDataReq);

        /// <summary>
        /// Permit to follow dematerialization.
        /// </summary>
        /// <param name="p_oDataReq">AF.FollowBankfileToDematReq</param>
        /// <returns>AF.FollowBankfileToDematRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("Follow Job By Batch", "Let you follow dematerialize bank file.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "followbankfiletodemat")]
        [CorsEnabledService.CorsEnabled]
        AF.FollowBankfileToDematRep FollowBankfileToDemat(AF.FollowBankfileToDematReq p_oDataReq);

        /// <summary>
        /// Permit to get the risk translist.
        /// </summary>
        /// <param name="p_oDataReq">AF.RisktransListReq</param>
        /// <returns>AF.RisktransListRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("Risk transaction List", "Let you get risk transaction list.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "risktranslist")]
        [CorsEnabledService.CorsEnabled]
        AF.RisktransListRep RisktransList(AF.RisktransListReq p_oDataReq);

        /// <summary>
        /// Permit to set risk translist
        /// </summary>
        /// <param name="p_oDataReq">AF.RisktransCreateReq</param>
        /// <returns>AF.RisktransCreateRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("Risk transaction Creation", "Let you create a risk transaction definition.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "risktranscreate")]
        [CorsEnabledService.CorsEnabled]
        AF.RisktransCreateRep RisktransCreate(AF.RisktransCreateReq p_oDataReq);

        /// <summary>
        /// Permit to update risk transaction.
        /// </summary>
        /// <param name="p_oDataReq">AF.RisktransUpdateReq</param>
        /// <returns>AF.RisktransUpdateRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("Risk transaction Update", "Let you update a risk transaction definition.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "risktransupdate")]
        [CorsEnabledService.CorsEnabled]
        AF.RisktransUpdateRep RisktransUpdate(AF.RisktransUpdateReq p_oDataReq);

        /// <summary>
        /// Permit to delete risk transaction.
        /// </summary>
        /// <param name="p_oDataReq">AF.RisktransDeleteReq</param>
        /// <returns>AF.RisktransDeleteRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("Risk transaction Delete", "Let you delete a risk transaction definition.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "risktransdelete")]
        [CorsEnabledService.CorsEnabled]
        AF.RisktransDeleteRep RisktransDelete(AF.RisktransDeleteReq p_oDataReq);

        /// <summary>
        /// Permit to get the mandate list.
        /// </summary>
        /// <param name="p_oDataReq">AF.MandateListReq</param>
        /// <returns>AF.MandateListRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("Mandate List", "Let you get mandate list.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "mandatelist")]
        [CorsEnabledService.CorsEnabled]
        AF.MandateListRep MandateList(AF.MandateListReq p_oDataReq);

        /// <summary>
        /// Permit to set mandate.
        /// </summary>
        /// <param name="p_oReq">AF.MandateCreateReq</param>
        /// <returns>AF.MandateCreateRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("Mandate Creation", "Let you create a mandate definition.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "mandatecreate")]
        [CorsEnabledService.CorsEnabled]
        AF.MandateCreateRep MandateCreate(AF.MandateCreateReq p_oReq);

        /// <summary>
        /// Permit to update a mandate.
        /// </summary>
        /// <param name="p_oDataReq">AF.MandateCreateReq</param>
        /// <returns>AF.MandateCreateRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("Mandate Update", "Let you update a mandate definition.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "mandateupdate")]
        [CorsEnabledService.CorsEnabled]
        AF.MandateCreateRep MandateUpdate(AF.MandateCreateReq p_oDataReq);


        /// <summary>
        /// Permit to delete mandate.
        /// </summary>
        /// <param name="p_oDataReq">AF.MandateDeleteReq</param>
        /// <returns>AF.MandateDeleteRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("Mandate Delete", "Let you delete a mandate definition.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "mandatedelete")]
        [CorsEnabledService.CorsEnabled]
        AF.MandateDeleteRep MandateDelete(AF.MandateDeleteReq p_oDataReq);

        /// <summary>
        /// Permit to import mandates.
        /// </summary>
        /// <param name="p_oReq">AF.MandateImportReq</param>
        /// <returns>AF.MandateImportRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("Third Party Import", "Let you import a list of mandates.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "mandateimport")]
        [CorsEnabledService.CorsEnabled]
        AF.MandateImportRep MandateImport(AF.MandateImportReq p_oReq);


        /// <summary>
        /// Permit to get copyrights option.
        /// </summary>
        /// <param name="p_oReq">AF.AfCopyrightsGetReq</param>
        /// <returns>AF.AfCopyrightsGetRep</returns>
        [SwaggerWcf.Attributes.SwaggerWcfPath("Antifraude Copyrights Get", "Let you get copyrights option.", null, null, null, false)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "afcopyrightsget")]
        [CorsEnabledService.CorsEnabled]
        AF.AfCopyrightsGetRep AfCopyrightsGet(AF.AfCopyrightsGetReq p_oReq);
    }
}

using CorsEnabledService;
using TorsaTo.PDSADMIN;
using SwaggerWcf.Attributes;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;


namespace TorsaTo
{
    #region Service Contract

    /// <summary>
    /// Because every operation uses WebMessageBodyStyle.Bare, each can bind at most one parameter
    /// to the JSON body. A new operation that needs more input must wrap it in one request class or
    /// take extra values from the UriTemplate, as SignMonRejectedTrn does with its {reference} path
    /// segment. Operations with no parameter, such as SignCertificateList or SignAdmGetConfig, are
    /// still POST routes but read no body. Most operations declare the SageUser, SageWkGrp and
    /// SageAuth headers as required. SignFileCheckCert, SignFileSeal, SignFileSign and
    /// SignFileAFStatus declare none of them.
    /// </summary>
    [ServiceContract]
    public interface ISIGN
    {
        #region Let you change internal signature password

        /// <summary>
        /// Let you change internal signature password
        /// </summary>
        /// <param name="p_oReq">SignChangePasswordReq class</param>
        /// <returns>return SignChangePasswordRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signchangepassword", "Let you change internal signature password.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signchangepassword")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignChangePasswordRep SignChangePassword(SIGN.SignChangePasswordReq p_oReq);
        #endregion

        #region Let you get certificate list

        /// <summary>
        /// Let you get certificate list
        /// </summary>
        /// <returns>return SignCertificateListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signcertificatelist", "Let you get certificate list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signcertificatelist")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignCertificateListRep SignCertificateList();
        #endregion

        #region Let you get EBICS certificate list

        /// <summary>
        /// Let you get EBICS certificate list
        /// </summary>
        /// <returns>return SignCertificateEbicsListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signcertificateebicslist", "Let you get EBICS certificate list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signcertificateebicslist")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignCertificateEbicsListRep SignCertificateEbicsList();
        #endregion

        #region Let you pre-init an EBICS user id

        /// <summary>
        /// Let you pre-init an EBICS user id
        /// </summary>
        /// <param name="p_oReq">SignCertificateEbicsPreInitReq class</param>
        /// <returns>return SignCertificateEbicsPreInitRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signcertificateebicspreinit", "Let you preinit an EBICS user id.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signcertificateebicspreinit")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignCertificateEbicsPreInitRep SignCertificateEbicsPreInit(SIGN.SignCertificateEbicsPreInitReq p_oReq);
        #endregion

        #region Let you init an EBICS user id

        /// <summary>
        /// Let you init an EBICS user id
        /// </summary>
        /// <param name="p_oReq">SignCertificateEbicsSendH3KReq class</param>
        /// <returns>return SignCertificateEbicsSendH3KRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signcertificateebicssendh3k", "Let you init an EBICS user id.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signcertificateebicssendh3k")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignCertificateEbicsSendH3KRep SignCertificateEbicsSendH3K(SIGN.SignCertificateEbicsSendH3KReq p_oReq);
        #endregion

        #region Let you revoke an EBICS user id

        /// <summary>
        /// Let you revoke an EBICS user id
        /// </summary>
        /// <param name="p_oReq">SignCertificateEbicsRevokeReq class</param>
        /// <returns>return SignCertificateEbicsRevokeRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signcertificateebicsrevoke", "Let you revoke an EBICS user id.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signcertificateebicsrevoke")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignCertificateEbicsRevokeRep SignCertificateEbicsRevoke(SIGN.SignCertificateEbicsRevokeReq p_oReq);
        #endregion

        #region Let you pre-update an EBICS user id

        /// <summary>
        /// Let you pre-update an EBICS user id
        /// </summary>
        /// <param name="p_oReq">SignCertificateEbicsPreUpdateReq class</param>
        /// <returns>return SignCertificateEbicsPreUpdateRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signcertificateebicspreupdate", "Let you preupdate an EBICS user id.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signcertificateebicspreupdate")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignCertificateEbicsPreUpdateRep SignCertificateEbicsPreUpdate(SIGN.SignCertificateEbicsPreUpdateReq p_oReq);
        #endregion

        #region Let you update an EBICS user id

        /// <summary>
        /// Let you update an EBICS user id
        /// </summary>
        /// <param name="p_oReq">SignCertificateEbicsUpdateReq class</param>
        /// <returns>return SignCertificateEbicsUpdateRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signcertificateebicsupdate", "Let you update an EBICS user id.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signcertificateebicsupdate")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignCertificateEbicsUpdateRep SignCertificateEbicsUpdate(SIGN.SignCertificateEbicsUpdateReq p_oReq);
        #endregion

        #region Let you create an EBICS init letter

        /// <summary>
        /// Let you create an EBICS init letter
        /// </summary>
        /// <param name="p_oReq">SignCertificateEbicsTicketCreateReq class</param>
        /// <returns>return SignCertificateEbicsTicketCreateRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signcertificateebicsticketcreate", "Let you create an EBICS init letter.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signcertificateebicsticketcreate")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignCertificateEbicsTicketCreateRep SignCertificateEbicsTicketCreate(SIGN.SignCertificateEbicsTicketCreateReq p_oReq);
        #endregion

        #region Let you get an EBICS init letter

        /// <summary>
        /// Let you get an EBICS init letter
        /// </summary>
        /// <param name="p_oReq">SignCertificateEbicsTicketGetReq class</param>
        /// <returns>return SignCertificateEbicsTicketGetRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signcertificateebicsticketget", "Let you get an EBICS init letter.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signcertificateebicsticketget")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignCertificateEbicsTicketGetRep SignCertificateEbicsTicketGet(SIGN.SignCertificateEbicsTicketGetReq p_oReq);
        #endregion
        #region Let you get file list

        /// <summary>
        /// Let you get file list
        /// </summary>
        /// <param name="p_oReq">SignFileListReq class</param>
        /// <returns>return SignFileListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signfilelist", "Let you get file list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signfilelist")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignFileListRep SignFileList(SIGN.SignFileListReq p_oReq);
        #endregion

        #region Let you edit a file

        /// <summary>
        /// Let you edit a file
        /// </summary>
        /// <param name="p_oReq">SignFileEditionCreateReq class</param>
        /// <returns>return SignFileEditionCreateRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signfileeditioncreate", "Let you edit a file.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signfileeditioncreate")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignFileEditionCreateRep SignFileEditionCreate(SIGN.SignFileEditionCreateReq p_oReq);
        #endregion

        #region Let you edit a file

        /// <summary>
        /// Let you edit a file
        /// </summary>
        /// <param name="p_oReq">SignFileEditionGetReq class</param>
        /// <returns>return SignFileEditionGetRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signfileeditionget", "Let you edit a file.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signfileeditionget")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignFileEditionGetRep SignFileEditionGet(SIGN.SignFileEditionGetReq p_oReq);
        #endregion
        #region Let you get a detailed ticket file

        /// <summary>
        /// Let you get a detailed ticket file
        /// </summary>
        /// <param name="p_oReq">SignFileTicketCreateReq class</param>
        /// <returns>return SignFileEditionCreateRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signfiledetailedticketcreate", "Let you get detailed ticket file.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signfiledetailedticketcreate")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignFileEditionCreateRep SignFileDetailedTicketCreate(SIGN.SignFileTicketCreateReq p_oReq);
        #endregion

        #region Let you get a detailed ticket file

        /// <summary>
        /// Let you get a detailed ticket file
        /// </summary>
        /// <param name="p_oReq">SignFileTicketGetReq class</param>
        /// <returns>return SignFileEditionGetRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signfiledetailedticketget", "Let you get detailed ticket file.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signfiledetailedticketget")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignFileEditionGetRep SignFileDetailedTicketGet(SIGN.SignFileTicketGetReq p_oReq);
        #endregion

        #region Let you get a resume ticket file

        /// <summary>
        /// Let you get a resume ticket file
        /// </summary>
        /// <param name="p_oReq">SignFileTicketCreateReq class</param>
        /// <returns>return SignFileEditionCreateRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signfileresumeticketcreate", "Let you get resume ticket file.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signfileresumeticketcreate")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignFileEditionCreateRep SignFileResumeTicketCreate(SIGN.SignFileTicketCreateReq p_oReq);
        #endregion

        #region Let you get a resume file ticket

        /// <summary>
        /// Let you get a resume file ticket
        /// </summary>
        /// <param name="p_oReq">SignFileTicketGetReq class</param>
        /// <returns>return SignFileEditionGetRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signfileresumeticketget", "Let you get resume ticket file.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signfileresumeticketget")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignFileEditionGetRep SignFileResumeTicketGet(SIGN.SignFileTicketGetReq p_oReq);
        #endregion

        #region Let you unlock a file

        /// <summary>
        /// Let you unlock a file
        /// </summary>
        /// <param name="p_oReq">SignFileUnlockReq class</param>
        /// <returns>return SignFileUnlockRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signfileunlock", "Let you unlock a file.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signfileunlock")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignFileUnlockRep SignFileUnlock(SIGN.SignFileUnlockReq p_oReq);
        #endregion

        #region Let you prepare a file for sending

        /// <summary>
        /// Let you prepare a file for sending
        /// </summary>
        /// <param name="p_oReq">SignFileSendReq class</param>
        /// <returns>return SignFileSendRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signfilesend", "Let you prepare a file for sending.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signfilesend")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignFileSendRep SignFileSend(SIGN.SignFileSendReq p_oReq);
        #endregion

        #region Let you check an EBICS certificate

        /// <summary>
        /// Let you check an EBICS certificate
        /// </summary>
        /// <param name="p_oReq">SignFileCheckCertReq class</param>
        /// <returns>return SignFileCheckCertRep class</returns>
        [SwaggerWcfPath("signfilecheckcert", "Let you check an EBICS certificate.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signfilecheckcert")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignFileCheckCertRep SignFileCheckCert(SIGN.SignFileCheckCertReq p_oReq);
        #endregion

        #region Let you get seal from a file

        /// <summary>
        /// Let you get seal from a file
        /// </summary>
        /// <param name="p_oReq">SignFileSealReq class</param>
        /// <returns>return SignFileSealRep class</returns>
        [SwaggerWcfPath("signfileseal", "Let you get seal from a file.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signfileseal")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignFileSealRep SignFileSeal(SIGN.SignFileSealReq p_oReq);
        #endregion

        #region Let you sign a file

        /// <summary>
        /// Let you sign a file
        /// </summary>
        /// <param name="p_oReq">SignFileSignReq class</param>
        /// <returns>return SignFileSignRep class</returns>
        [SwaggerWcfPath("signfilesign", "Let you sign a file.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signfilesign")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignFileSignRep SignFileSign(SIGN.SignFileSignReq p_oReq);
        #endregion

        #region Let you get the AF status of a file

        /// <summary>
        /// Let you get the AF status of a file
        /// </summary>
        /// <param name="p_oReq">SignFileAFStatusReq class</param>
        /// <returns>return SignFileAFStatusRep class</returns>
        [SwaggerWcfPath("signfileafstatus", "Let you get AF status of a file.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signfileafstatus")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignFileAFStatusRep SignFileAFStatus(SIGN.SignFileAFStatusReq p_oReq);
        #endregion

        #region Let you refuse a file

        /// <summary>
        /// Let you refuse a file
        /// </summary>
        /// <param name="p_oReq">SignFileRefuseReq class</param>
        /// <returns>return SignFileRefuseRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signfilerefuse", "Let you refuse a file.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signfilerefuse")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignFileRefuseRep SignFileRefuse(SIGN.SignFileRefuseReq p_oReq);
        #endregion

        #region Let you archive a file

        /// <summary>
        /// Let you archive a file
        /// </summary>
        /// <param name="p_oReq">SignFileArchiveReq class</param>
        /// <returns>return SignFileArchiveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signfilearchive", "Let you archive a file.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signfilearchive")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignFileArchiveRep SignFileArchive(SIGN.SignFileArchiveReq p_oReq);
        #endregion

        #region Let you purge a file

        /// <summary>
        /// Let you purge a file
        /// </summary>
        /// <param name="p_oReq">SignFilePurgeReq class</param>
        /// <returns>return SignFilePurgeRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signfilepurge", "Let you purge a file.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signfilepurge")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignFilePurgeRep SignFilePurge(SIGN.SignFilePurgeReq p_oReq);
        #endregion

        #region Let you get transaction list

        /// <summary>
        /// Let you get transaction list
        /// </summary>
        /// <param name="p_oReq">SignTransListReq class</param>
        /// <returns>return SignTransListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signtranslist", "Let you get transaction list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signtranslist")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignTransListRep SignTransList(SIGN.SignTransListReq p_oReq);
        #endregion
        #region Let you get copyrights option

        /// <summary>
        /// Let you get copyrights option
        /// </summary>
        /// <param name="p_oReq">SignCopyrightsGetReq class</param>
        /// <returns>return SignCopyrightsGetRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signcopyrightsget", "Let you get copyrights option.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signcopyrightsget")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignCopyrightsGetRep SignCopyrightsGet(SIGN.SignCopyrightsGetReq p_oReq);
        #endregion
        #region Let you get list of currencies

        /// <summary>
        /// Let you get list currencies
        /// </summary>
        /// <returns>return CurrencyListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("currencylist", "Let you get list of currencies.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "currencylist")]
        [CorsEnabled]
        [OperationContract]
        SIGN.CurrencyListRep CurrencyList();
        #endregion

        #region Let you get file ledger

        /// <summary>
        /// Let you get file ledger
        /// </summary>
        /// <param name="p_oReq">SignMonHstFileReq class</param>
        /// <returns>return SignMonHstFileRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signmonhstfile", "Let you get file ledger list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signmonhstfile")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignMonHstFileRep SignMonHstFile(SIGN.SignMonHstFileReq p_oReq);
        #endregion

        #region Let you get log list

        /// <summary>
        /// Let you get log list
        /// </summary>
        /// <param name="p_oReq">SignMonHstLogReq class</param>
        /// <returns>return SignMonHstLogRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signmonhstlog", "Let you get log list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signmonhstlog")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignMonHstLogRep SignMonHstLog(SIGN.SignMonHstLogReq p_oReq);
        #endregion
        #region Let you get status history

        /// <summary>
        /// Let you get status history
        /// </summary>
        /// <param name="p_oReq">SignMonHstStatusReq class</param>
        /// <returns>return SignMonHstStatusRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signmonhststatus", "Let you get status history.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signmonhststatus")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignMonHstStatusRep SignMonHstStatus(SIGN.SignMonHstStatusReq p_oReq);
        #endregion

        #region Let you edit file

        /// <summary>
        /// Let you edit file
        /// </summary>
        /// <param name="p_oReq">SignMonEditFileReq class</param>
        /// <returns>return SignMonEditFileRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signmoneditfile", "Let you edit file.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signmoneditfile")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignMonEditFileRep SignMonEditFile(SIGN.SignMonEditFileReq p_oReq);
        #endregion
        #region Let you get all rejected transaction from one file

        /// <summary>
        /// Let you get all rejected transaction from one file
        /// </summary>
        /// <param name="reference">File reference</param>
        /// <param name="p_oReq">SignMonRejectedTrnReq class</param>
        /// <returns>return SignMonRejectedTrnRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signmonrejectedtrn", "Let you get all rejected transaction from one file.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signmonrejectedtrn/{reference}")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignMonRejectedTrnRep SignMonRejectedTrn(string reference, SIGN.SignMonRejectedTrnReq p_oReq);
        #endregion
        #region Let you get some parameters in relation with one file

        /// <summary>
        /// Let you get some parameters in relation with one file
        /// </summary>
        /// <param name="p_oReq">SignMonResumeParamReq class</param>
        /// <returns>return SignMonResumeParamRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signmonresumeparam", "Let you get some parameters in relation with one file.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signmonresumeparam")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignMonResumeParamRep SignMonResumeParam(SIGN.SignMonResumeParamReq p_oReq);
        #endregion
        #region Let you get dashboard list

        /// <summary>
        /// Let you get dashboard list
        /// </summary>
        /// <param name="p_oReq">SignBoardListReq class</param>
        /// <returns>return SignBoardListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signboardlist", "Let you get dashboard list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signboardlist")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignBoardListRep SignBoardList(SIGN.SignBoardListReq p_oReq);
        #endregion

        #region Let you create a dashboard

        /// <summary>
        /// Let you create a dashboard
        /// </summary>
        /// <param name="p_oReq">SignBoardCreateReq class</param>
        /// <returns>return SignBoardCreateRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signboardcreate", "Let you create a dashboard.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signboardcreate")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignBoardCreateRep SignBoardCreate(SIGN.SignBoardCreateReq p_oReq);
        #endregion
        #region Let you update a dashboard

        /// <summary>
        /// Let you update a dashboard
        /// </summary>
        /// <param name="p_oReq">SignBoardUpdateReq class</param>
        /// <returns>return SignBoardUpdateRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signboardupdate", "Let you update a dashboard.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signboardupdate")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignBoardUpdateRep SignBoardUpdate(SIGN.SignBoardUpdateReq p_oReq);
        #endregion
        #region Let you delete dashboard(s)

        /// <summary>
        /// Let you delete dashboard(s)
        /// </summary>
        /// <param name="p_oReq">SignBoardDeleteReq class</param>
        /// <returns>return SignBoardDeleteRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signboarddelete", "Let you delete dashboard(s).")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signboarddelete")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignBoardDeleteRep SignBoardDelete(SIGN.SignBoardDeleteReq p_oReq);
        #endregion
        #region Let you update dashboard layout

        /// <summary>
        /// Let you update dashboard layout
        /// </summary>
        /// <param name="p_oReq">SignBoardLayoutReq class</param>
        /// <returns>return SignBoardLayoutRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signboardlayout", "Let you update dashboard layout")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signboardlayout")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignBoardLayoutRep SignBoardLayout(SIGN.SignBoardLayoutReq p_oReq);
        #endregion

        #region Let you get volume statistics

        /// <summary>
        /// Let you get volume statistics
        /// </summary>
        /// <param name="p_oReq">SignBoardStatVolumeReq class</param>
        /// <returns>return SignBoardStatVolumeRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signboardstatvolume", "Let you get volume statistics.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signboardstatvolume")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignBoardStatVolumeRep SignBoardStatVolume(SIGN.SignBoardStatVolumeReq p_oReq);
        #endregion

        #region let you get graph statistics

        /// <summary>
        /// Let you get graph statistics
        /// </summary>
        /// <param name="p_oReq">SignBoardStatGraphReq class</param>
        /// <returns>return SignBoardStatGraphRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signboardstatgraph", "Let you get graph statistics.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signboardstatgraph")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignBoardStatGraphRep SignBoardStatGraph(SIGN.SignBoardStatGraphReq p_oReq);
        #endregion

        #region Let you get list of session and connection to add file in signature

        /// <summary>
        /// Let you get list of session and connection to add file in signature
        /// </summary>
        /// <returns>return SignAddSesConnListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signaddsesconnlist", "Let you get list of session and connection to add file in signature.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signaddsesconnlist")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignAddSesConnListRep SignAddSesConnList();
        #endregion
        #region Let you add file to signature

        /// <summary>
        /// Let you add file to signature
        /// </summary>
        /// <param name="p_oReq">SignAddSendFileReq class</param>
        /// <returns>return SignAddSendFileRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signaddsendfile", "Let you add file to signature.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signaddsendfile")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignAddSendFileRep SignAddSendFile(SIGN.SignAddSendFileReq p_oReq);
        #endregion
        #region Let you follow file added

        /// <summary>
        /// Let you follow file added
        /// </summary>
        /// <param name="p_oReq">SignAddFollowFileReq class</param>
        /// <returns>return SignAddFollowFileRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signaddfollowfile", "Let you follow file added.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signaddfollowfile")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignAddFollowFileRep SignAddFollowFile(SIGN.SignAddFollowFileReq p_oReq);
        #endregion

        #region Let you get signatory list

        /// <summary>
        /// Let you get signatory list
        /// </summary>
        /// <param name="p_oReq">SignatoryListProdReq class</param>
        /// <returns>return SignatoryListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Signatory List", "Let you get signatory list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signprodsignatorylist")]
        [CorsEnabled]
        [OperationContract]
        SignatoryListRep SignProdSignatoryList(SIGN.SignatoryListProdReq p_oReq);
        #endregion

        #region Let you get group list

        /// <summary>
        /// Let you get group list
        /// </summary>
        /// <param name="p_oReq">SignatoryGrpListProdReq class</param>
        /// <returns>return SignatoryGrpListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Group List", "Let you get group list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signprodsignatorygrplist")]
        [CorsEnabled]
        [OperationContract]
        SignatoryGrpListRep SignProdSignatoryGrpList(SIGN.SignatoryGrpListProdReq p_oReq);
        #endregion

        #region Let you get group data

        /// <summary>
        /// Let you get group data
        /// </summary>
        /// <param name="p_oReq">SignatoryGrpGetDataProdReq class</param>
        /// <returns>return SignatoryGrpGetDataRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Group Get Data", "Let you get group data.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signprodsignatorygrpgetdata")]
        [CorsEnabled]
        [OperationContract]
        SignatoryGrpGetDataRep SignProdSignatoryGrpGetData(SIGN.SignatoryGrpGetDataProdReq p_oReq);
        #endregion

        #region Let you delete groups

        /// <summary>
        /// Let you delete group
        /// </summary>
        /// <param name="p_oReq">SignatoryGrpDeleteProdReq class</param>
        /// <returns>return SignatoryGrpDeleteRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Group Delete", "Let you delete groups.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signprodsignatorygrpdelete")]
        [CorsEnabled]
        [OperationContract]
        SignatoryGrpDeleteRep SignProdSignatoryGrpDelete(SIGN.SignatoryGrpDeleteProdReq p_oReq);
        #endregion

        #region Let you create one group

        /// <summary>
        /// Let you create one group
        /// </summary>
        /// <param name="p_oReq">SignatoryGrpCreateProdReq class</param>
        /// <returns>return SignatoryGrpCreateRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Group Create", "Let you create one group.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signprodsignatorygrpcreate")]
        [CorsEnabled]
        [OperationContract]
        SignatoryGrpCreateRep SignProdSignatoryGrpCreate(SIGN.SignatoryGrpCreateProdReq p_oReq);
        #endregion

        #region Let you update one group

        /// <summary>
        /// Let you update one group
        /// </summary>
        /// <param name="p_oReq">SignatoryGrpUpdateProdReq class</param>
        /// <returns>return SignatoryGrpUpdateRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Group Update", "Let you update one group.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signprodsignatorygrpupdate")]
        [CorsEnabled]
        [OperationContract]
        SignatoryGrpUpdateRep SignProdSignatoryGrpUpdate(SIGN.SignatoryGrpUpdateProdReq p_oReq);
        #endregion

        #region Let you get signatory data

        /// <summary>
        /// Let you get signatory data
        /// </summary>
        /// <returns>return SignatoryProdDataRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Signatory Data", "Let you get signatory data.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signprodsignatorydata")]
        [CorsEnabled]
        [OperationContract]
        SIGN.SignatoryProdDataRep SignProdSignatoryData();
        #endregion

        #region Let you create one signatory

        /// <summary>
        /// Let you create one signatory
        /// </summary>
        /// <param name="p_oReq">SignatoryCreateProdReq class</param>
        /// <returns>return SignatoryCreateRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Signatory Create", "Let you create one signatory.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signprodsignatorycreate")]
        [CorsEnabled]
        [OperationContract]
        SignatoryCreateRep SignProdSignatoryCreate(SIGN.SignatoryCreateProdReq p_oReq);
        #endregion

        #region Let you update one signatory

        /// <summary>
        /// Let you update one signatory
        /// </summary>
        /// <param name="p_oReq">SignatoryUpdateProdReq class</param>
        /// <returns>return SignatoryUpdateRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Signatory Update", "Let you update one signatory.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signprodsignatoryupdate")]
        [CorsEnabled]
        [OperationContract]
        SignatoryUpdateRep SignProdSignatoryUpdate(SIGN.SignatoryUpdateProdReq p_oReq);
        #endregion

        #region Let you get data one signatory

        /// <summary>
        /// Let you get data one signatory
        /// </summary>
        /// <param name="p_oReq">SignatoryGetDataProdReq class</param>
        /// <returns>return SignatoryGetDataRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Signatory Get Data", "Let you get data one signatory.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signprodsignatorygetdata")]
        [CorsEnabled]
        [OperationContract]
        SignatoryGetDataRep SignProdSignatoryGetData(SIGN.SignatoryGetDataProdReq p_oReq);
        #endregion

        #region Let you delete signatories

        /// <summary>
        /// Let you delete signatory
        /// </summary>
        /// <param name="p_oReq">SignatoryDeleteProdReq class</param>
        /// <returns>return SignatoryDeleteRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Signatory Delete", "Let you delete signatories.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signprodsignatorydelete")]
        [CorsEnabled]
        [OperationContract]
        SignatoryDeleteRep SignProdSignatoryDelete(SIGN.SignatoryDeleteProdReq p_oReq);
        #endregion

        #region Use SCS password policy.

        /// <summary>
        /// Use SCS password policy.
        /// </summary>
        /// <returns>return PasswordPolicyRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signprodgetpwdpolicy", "Use SCS password policy.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signprodgetpwdpolicy")]
        [CorsEnabled]
        [OperationContract]
        PasswordPolicyRep SignProdGetPasswordPolicy();
        #endregion

        #region Let you get domain ids and name

        /// <summary>
        /// Let you get domain ids and name
        /// </summary>
        /// <param name="data_in">DataUserDomains Class</param>
        /// <returns>return RetourUserDomains Class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("List Domain", "Let you get domain list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signproduserdomains")]
        [CorsEnabled]
        [OperationContract]
        SIGN.RetourUserDomains SignProdUserDomains(SIGN.DataUserDomains data_in);
        #endregion

        #region Let you get user ids and common names about one domain

        /// <summary>
        /// Let you get user ids and common names about one domain.
        /// </summary>
        /// <param name="data_in">DataUserDomainUsers class</param>
        /// <returns>return RetourUserDomainUsers class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("List User Domain", "Let you get user list about one domain.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signproduserdomainusers")]
        [CorsEnabled]
        [OperationContract]
        SIGN.RetourUserDomainUsers SignProdUserDomainUsers(SIGN.DataUserDomainUsers data_in);
        #endregion
        #region Let you know if one user belongs to one domain

        /// <summary>
        /// Let you know if one user belongs to one domain.
        /// </summary>
        /// <param name="data_in">DataUserValidateDomainUser class</param>
        /// <returns>return RetourValidateDomainUser class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Validate Domain User", "Let you know if one user is belong one domain.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signproduservalidatedomainuser")]
        [CorsEnabled]
        [OperationContract]
        SIGN.RetourValidateDomainUser SignProdUserValidateDomainUser(SIGN.DataUserValidateDomainUser data_in);
        #endregion

        #region Let you create user
        /// <summary>
        /// Let you create user.
        /// </summary>
        /// <param name="data_in">UserCreateReq class</param>
        /// <returns>return UserCreateRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Create User", "Let you create user")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signprodusercreate")]
        [CorsEnabled]
        [OperationContract]
        SIGN.UserCreateRep SignProdUserCreate(SIGN.UserCreateReq data_in);
        #endregion

        #region Let you get view and filter lists

        /// <summary>
        /// Let you get view and filter lists
        /// </summary>
        /// <param name="p_oReq">ListCustomListReq class</param>
        /// <returns>return ListCustomListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signlistcustomlist", "Let you get view and filter lists.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signlistcustomlist")]
        [CorsEnabled]
        [OperationContract]
        SIGN.ListCustomListRep ListCustomList(SIGN.ListCustomListReq p_oReq);
        #endregion

        #region Let you save a view or a filter

        /// <summary>
        /// Let you save a view or a filter
        /// </summary>
        /// <param name="p_oReq">ListCustomSaveReq class</param>
        /// <returns>return ListCustomSaveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signlistcustomsave", "Let you save a view or a filter.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signlistcustomsave")]
        [CorsEnabled]
        [OperationContract]
        SIGN.ListCustomSaveRep ListCustomSave(SIGN.ListCustomSaveReq p_oReq);
        #endregion

        #region Let you delete a view or a filter

        /// <summary>
        /// Let you delete a view or a filter
        /// </summary>
        /// <param name="p_oReq">ListCustomDeleteReq class</param>
        /// <returns>return ListCustomDeleteRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signlistcustomdelete", "Let you delete a view or a filter.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signlistcustomdelete")]
        [CorsEnabled]
        [OperationContract]
        SIGN.ListCustomDeleteRep ListCustomDelete(SIGN.ListCustomDeleteReq p_oReq);
        #endregion

        #region Let you save selection of a view or a filter

        /// <summary>
        /// Let you save selection of a view or a filter
        /// </summary>
        /// <param name="p_oReq">ListCustomSelSaveReq class</param>
        /// <returns>return ListCustomSelSaveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signlistcustomselsave", "Let you save selection of a view or a filter.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signlistcustomselsave")]
        [CorsEnabled]
        [OperationContract]
        SIGN.ListCustomSelSaveRep ListCustomSelSave(SIGN.ListCustomSelSaveReq p_oReq);
        #endregion

        #region Let you get signature contract list

        /// <summary>
        /// Let you get signature contract list
        /// </summary>
        /// <returns>return ContractListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmcntrlist", "Let you get signature contract list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmcntrlist")]
        [CorsEnabled]
        [OperationContract]
        ContractListRep SignAdmContractList();
        #endregion

        #region Let you get users and profils list

        /// <summary>
        /// Let you get users and profils list
        /// </summary>
        /// <returns>return UserAndGroupListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmusrprflist", "Let you get users and profils list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmusrprflist")]
        [CorsEnabled]
        [OperationContract]
        UserAndGroupListRep SignAdmUserAndProfileList();
        #endregion

        #region Let you get signer and group list

        /// <summary>
        /// Let you get signer and group list
        /// </summary>
        /// <param name="p_oReq">SignerAndGroupListReq class</param>
        /// <returns>return SignerAndGroupListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmsiggrplist", "Let you get signer and group list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsiggrplist")]
        [CorsEnabled]
        [OperationContract]
        SignerAndGroupListRep SignAdmSignerAndGroupList(SignerAndGroupListReq p_oReq);
        #endregion

        #region Let you get user preferences

        /// <summary>
        /// Let you get user preferences
        /// </summary>
        /// <param name="p_oReq">PreferencesReq class</param>
        /// <returns>return PreferencesRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmgetpref", "Let you get user preferences.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmgetpref")]
        [CorsEnabled]
        [OperationContract]
        PreferencesRep SignAdmGetPreferences(PreferencesReq p_oReq);
        #endregion

        #region Let you save user preferences

        /// <summary>
        /// Let you save user preferences
        /// </summary>
        /// <param name="p_oReq">SavePreferencesReq class</param>
        /// <returns>return SaveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmsavepref", "Let you save user preferences.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsavepref")]
        [CorsEnabled]
        [OperationContract]
        SaveRep SignAdmSavePreferences(SavePreferencesReq p_oReq);
        #endregion

        #region Let you get signature permission list

        /// <summary>
        /// Let you get signature permission list
        /// </summary>
        /// <param name="p_oReq">PermissionListReq class</param>
        /// <returns>return PermissionListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmpermlist", "Let you get signature permission list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmpermlist")]
        [CorsEnabled]
        [OperationContract]
        PermissionListRep SignAdmPermissionList(PermissionListReq p_oReq);
        #endregion

        #region Let you verify if allowed before adding alias to permission

        /// <summary>
        /// Let you verify if allowed before adding alias to permission
        /// </summary>
        /// <param name="p_oReq">IsAliasPermittedReq class</param>
        /// <returns>return IsAliasPermittedRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmisaliasperm", "Let you verify if allowed before adding alias to permission.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmisaliasperm")]
        [CorsEnabled]
        [OperationContract]
        IsAliasPermittedRep SignAdmIsAliasPermitted(IsAliasPermittedReq p_oReq);
        #endregion

        #region Let you save permission list

        /// <summary>
        /// Let you save permission list
        /// </summary>
        /// <param name="p_oReq">SavePermissionListReq class</param>
        /// <returns>return SaveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmsavepermlist", "Let you save permission list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsavepermlist")]
        [CorsEnabled]
        [OperationContract]
        SaveRep SignAdmSavePermissionList(SavePermissionListReq p_oReq);
        #endregion

        #region Let you get notification period list

        /// <summary>
        /// Let you get notification period list
        /// </summary>
        /// <param name="p_oReq">PeriodListReq class</param>
        /// <returns>return PeriodListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmperiodlist", "Let you get notification period list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmperiodlist")]
        [CorsEnabled]
        [OperationContract]
        PeriodListRep SignAdmPeriodList(PeriodListReq p_oReq);
        #endregion

        #region Let you save notification period list

        /// <summary>
        /// Let you save notification period list
        /// </summary>
        /// <param name="p_oReq">SavePeriodListReq class</param>
        /// <returns>return SaveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmsaveperiodlist", "Let you save notification period list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsaveperiodlist")]
        [CorsEnabled]
        [OperationContract]
        SaveRep SignAdmSavePeriodList(SavePeriodListReq p_oReq);
        #endregion

        #region Let you get signature contract settings

        /// <summary>
        /// Let you get signature contract settings
        /// </summary>
        /// <param name="p_oReq">CntrSettingsReq class</param>
        /// <returns>return CntrSettingsRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmcntrsettings", "Let you get signature contract settings.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmcntrsettings")]
        [CorsEnabled]
        [OperationContract]
        CntrSettingsRep SignAdmCntrSettings(CntrSettingsReq p_oReq);
        #endregion

        #region Let you get contract workflow list

        /// <summary>
        /// Let you get contract workflow list
        /// </summary>
        /// <param name="p_oReq">CntrWorkflowListReq class</param>
        /// <returns>return CntrWorkflowListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmcntrsettings", "Let you get signature contract settings.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmworkflowlist")]
        [CorsEnabled]
        [OperationContract]
        CntrWorkflowListRep SignAdmWorkflowList(CntrWorkflowListReq p_oReq);
        #endregion

        #region Let you get forecast lists

        /// <summary>
        /// Let you get forecast lists (flow,budget)
        /// </summary>
        /// <param name="p_oReq">ForecastListsReq class</param>
        /// <returns>return ForecastListsRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmforecastlists", "Let you get forecast lists (flow,budget).")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmforecastlists")]
        [CorsEnabled]
        [OperationContract]
        ForecastListsRep SignAdmForecastLists(ForecastListsReq p_oReq);
        #endregion

        #region Let you get files to sign count

        /// <summary>
        /// Let you get files to sign count
        /// </summary>
        /// <param name="p_oReq">FileToSignCountReq class</param>
        /// <returns>return FileToSignCountRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmfiletosigncount", "Let you get files to sign count.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmfiletosigncount")]
        [CorsEnabled]
        [OperationContract]
        FileToSignCountRep SignAdmFileToSignCount(FileToSignCountReq p_oReq);
        #endregion

        #region Let you get all files to sign count

        /// <summary>
        /// Let you get all files to sign count
        /// </summary>
        /// <returns>return FileToSignCountRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmfiletosigncountall", "Let you get all files to sign count.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmfiletosigncountall")]
        [CorsEnabled]
        [OperationContract]
        FileToSignCountRep SignAdmFileToSignCountAll();
        #endregion

        #region Let you save signature contract settings

        /// <summary>
        /// Let you save signature contract settings
        /// </summary>
        /// <param name="p_oReq">SaveCntrSettingsReq class</param>
        /// <returns>return SaveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmsavecntrsettings", "Let you save signature contract settings.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsavecntrsettings")]
        [CorsEnabled]
        [OperationContract]
        SaveRep SignAdmSaveCntrSettings(SaveCntrSettingsReq p_oReq);
        #endregion

        #region Let you copy signature contract settings

        /// <summary>
        /// Let you copy signature contract settings
        /// </summary>
        /// <param name="p_oReq">CopyCntrSettingsFromReq class</param>
        /// <returns>return CopyCntrSettingsFromRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmcopycntrsettings", "Let you copy signature contract settings.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmcopycntrsettings")]
        [CorsEnabled]
        [OperationContract]
        CopyCntrSettingsFromRep SignAdmCopyCntrSettingsFrom(CopyCntrSettingsFromReq p_oReq);
        #endregion
        #region Let you check if group contains signers already in rank selected groups

        /// <summary>
        /// Let you check if group contains signers already in rank selected groups on add
        /// </summary>
        /// <param name="p_oReq">AddGroupCheckReq class</param>
        /// <returns>return AddGroupCheckRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmaddgrpchk", "Let you check if group contains signers already in rank selected groups on add.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmaddgrpchk")]
        [CorsEnabled]
        [OperationContract]
        AddGroupCheckRep SignAdmAddGroupCheck(AddGroupCheckReq p_oReq);
        #endregion
        #region Let you get preparation rule list

        /// <summary>
        /// Let you get preparation rule list
        /// </summary>
        /// <param name="p_oReq">PreparationRuleListReq class</param>
        /// <returns>return RuleListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmpreprulelist", "Let you get preparation rule list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmpreprulelist")]
        [CorsEnabled]
        [OperationContract]
        RuleListRep SignAdmPreparationRuleList(PreparationRuleListReq p_oReq);
        #endregion

        #region Let you save preparation rule list

        /// <summary>
        /// Let you save preparation rule list
        /// </summary>
        /// <param name="p_oReq">SavePreparationRuleListReq class</param>
        /// <returns>return SaveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmsavepreprulelist", "Let you save preparation rule list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsavepreprulelist")]
        [CorsEnabled]
        [OperationContract]
        SaveRep SignAdmSavePreparationRuleList(SavePreparationRuleListReq p_oReq);
        #endregion

        #region Let you get signer rule list

        /// <summary>
        /// Let you get signer rule list
        /// </summary>
        /// <param name="p_oReq">SignerRuleListReq class</param>
        /// <returns>return RuleListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmsigrulelist", "Let you get signer rule list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsigrulelist")]
        [CorsEnabled]
        [OperationContract]
        RuleListRep SignAdmSignerRuleList(SignerRuleListReq p_oReq);
        #endregion

        #region Let you save signer rule list

        /// <summary>
        /// Let you save signer rule list
        /// </summary>
        /// <param name="p_oReq">SaveSignerCtlListsReq class</param>
        /// <returns>return SaveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signdamsavesigctllists", "Let you save signer rule list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signdamsavesigctllists")]
        [CorsEnabled]
        [OperationContract]
        SaveRep SignAdmSaveSignerCtlLists(SaveSignerCtlListsReq p_oReq);
        #endregion

        #region Let you get signers list for the contract

        /// <summary>
        /// Let you get signer list for the contract
        /// </summary>
        /// <param name="p_oReq">CntrSignersReq class</param>
        /// <returns>return CntrSignersRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmcntrsigners", "Let you get signer list for the contract.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmcntrsigners")]
        [CorsEnabled]
        [OperationContract]
        CntrSignersRep SignAdmCntrSigners(CntrSignersReq p_oReq);
        #endregion

        #region Let you get raw signers list for the contract

        /// <summary>
        /// Let you get raw signer list for the contract
        /// </summary>
        /// <param name="p_oReq">CntrSignersReq class</param>
        /// <returns>return CntrRawSignersRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmcntrrawsigners", "Let you get raw signer list for the contract.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmcntrrawsigners")]
        [CorsEnabled]
        [OperationContract]
        CntrRawSignersRep SignAdmCntrRawSigners(CntrSignersReq p_oReq);
        #endregion

        #region Let you get signers bind list for the contract

        /// <summary>
        /// Let you get signer bind list for the contract
        /// </summary>
        /// <param name="p_oReq">CntrBindsReq class</param>
        /// <returns>return CntrBindsRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmcntrbinds", "Let you get signer bind list for the contract.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmcntrbinds")]
        [CorsEnabled]
        [OperationContract]
        CntrBindsRep SignAdmCntrBinds(CntrBindsReq p_oReq);
        #endregion

        #region Let you save contract bind list

        /// <summary>
        /// Let you save contract bind list
        /// </summary>
        /// <param name="p_oReq">SaveBindsReq class</param>
        /// <returns>return SaveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmsavebinds", "Let you save contract bind list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsavebinds")]
        [CorsEnabled]
        [OperationContract]
        SaveRep SignAdmSaveBinds(SaveBindsReq p_oReq);
        #endregion

        #region Let you get signer identity list

        /// <summary>
        /// Let you get signer identity list
        /// </summary>
        /// <param name="p_oReq">SignerIdentityListReq class</param>
        /// <returns>return SignerIdentityListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmsigidlist", "Let you get signer identity list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsigidlist")]
        [CorsEnabled]
        [OperationContract]
        SignerIdentityListRep SignAdmSignerIdentityList(SignerIdentityListReq p_oReq);
        #endregion

        #region Let you get message list

        /// <summary>
        /// Let you get message list
        /// </summary>
        /// <returns>return MessageListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmmsglist", "Let you get message list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmmsglist")]
        [CorsEnabled]
        [OperationContract]
        MessageListRep SignAdmMessageList();
        #endregion

        #region Let you save message

        /// <summary>
        /// Let you save message
        /// </summary>
        /// <param name="p_oReq">SaveMessageReq class</param>
        /// <returns>return SaveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmsavemsg", "Let you save message.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsavemsg")]
        [CorsEnabled]
        [OperationContract]
        SaveRep SignAdmSaveMessage(SaveMessageReq p_oReq);
        #endregion

        #region Let you delete message list

        /// <summary>
        /// Let you delete message list
        /// </summary>
        /// <param name="p_oReq">DeleteMessageListReq class</param>
        /// <returns>return SaveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmdelmsgs", "Let you delete message list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmdelmsgs")]
        [CorsEnabled]
        [OperationContract]
        SaveRep SignAdmDeleteMessageList(DeleteMessageListReq p_oReq);
        #endregion

        #region Let you get server (for messages) list

        /// <summary>
        /// Let you get server (for messages) list
        /// </summary>
        /// <returns>return ServerMessageListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmsmeslist", "Let you get server (for messages) list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsmeslist")]
        [CorsEnabled]
        [OperationContract]
        ServerMessageListRep SignAdmServerMessageList();
        #endregion

        #region Let you save server (for message)

        /// <summary>
        /// Let you save server (for messages)
        /// </summary>
        /// <param name="p_oReq">SaveServerMessageReq class</param>
        /// <returns>return SaveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmsavesmes", "Let you save server (for messages).")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsavesmes")]
        [CorsEnabled]
        [OperationContract]
        SaveRep SignAdmSaveServerMessage(SaveServerMessageReq p_oReq);
        #endregion

        #region Let you delete server (for messages)

        /// <summary>
        /// Let you delete server (for messages)
        /// </summary>
        /// <param name="p_oReq">List of DeleteServerMessageItem</param>
        /// <returns>return SaveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmdelsmes", "Let you delete servers (for messages).")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmdelsmes")]
        [CorsEnabled]
        [OperationContract]
        SaveRep SignAdmDeleteServerMessageList(List<DeleteServerMessageItem> p_oReq);
        #endregion

        #region Let you get contact list

        /// <summary>
        /// Let you get contact list
        /// </summary>
        /// <returns>return ContactListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmcontactlist", "Let you get contact list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmcontactlist")]
        [CorsEnabled]
        [OperationContract]
        ContactListRep SignAdmContactList();
        #endregion

        #region Let you update signer list of files to sign

        /// <summary>
        /// Let you update signer list of files to sign
        /// </summary>
        /// <returns>return UpdateSignersRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmapplyrules", "Let you update signer list of files to sign.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmapplyrules")]
        [CorsEnabled]
        [OperationContract]
        UpdateSignersRep SignAdmUpdateSigners();
        #endregion
        #region Let you get application list

        /// <summary>
        /// Let you get application list
        /// </summary>
        /// <returns>return AppListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmapplist", "Let you get application list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmapplist")]
        [CorsEnabled]
        [OperationContract]
        AppListRep SignAdmAppList();
        #endregion
        #region Let you save application

        /// <summary>
        /// Let you save application
        /// </summary>
        /// <param name="p_oReq">SaveAppReq class</param>
        /// <returns>return SaveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmsaveapp", "Let you save application.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsaveapp")]
        [CorsEnabled]
        [OperationContract]
        SaveRep SignAdmSaveApp(SaveAppReq p_oReq);
        #endregion
        #region Let you delete application

        /// <summary>
        /// Let you delete application
        /// </summary>
        /// <param name="p_oReq">List of DeleteAppItem</param>
        /// <returns>return SaveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmdelapp", "Let you delete application.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmdelapp")]
        [CorsEnabled]
        [OperationContract]
        SaveRep SignAdmDeleteAppList(List<DeleteAppItem> p_oReq);
        #endregion

        #region Let you get exit list

        /// <summary>
        /// Let you get exit list
        /// </summary>
        /// <param name="p_oReq">ExitListReq class</param>
        /// <returns>return ExitListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmexitlist", "Let you get exit list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmexitlist")]
        [CorsEnabled]
        [OperationContract]
        ExitListRep SignAdmExitList(ExitListReq p_oReq);
        #endregion

        #region Let you update event exit list order

        /// <summary>
        /// Let you update event exit list order
        /// </summary>
        /// <param name="p_oReq">ExitRefListReq Class</param>
        /// <returns>return SaveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmexitorder", "Let you update event exit list order.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmexitorder")]
        [CorsEnabled]
        [OperationContract]
        SaveRep SignAdmUpdateExitOrder(ExitRefListReq p_oReq);
        #endregion

        #region Let you delete event exit list

        /// <summary>
        /// Let you delete event exit list
        /// </summary>
        /// <param name="p_oReq">ExitRefListReq Class</param>
        /// <returns>return SaveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmdelexit", "Let you delete event exit list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmdelexit")]
        [CorsEnabled]
        [OperationContract]
        SaveRep SignAdmDeleteExitList(ExitRefListReq p_oReq);
        #endregion
        #region Let you save event exit

        /// <summary>
        /// Let you save event exit
        /// </summary>
        /// <param name="p_oReq">SaveExitReq Class</param>
        /// <returns>return SaveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmsaveexit", "Let you delete event exit list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsaveexit")]
        [CorsEnabled]
        [OperationContract]
        SaveRep SignAdmSaveExit(SaveExitReq p_oReq);
        #endregion
        #region Let you get currency list

        /// <summary>
        /// Let you get currency list
        /// </summary>
        /// <returns>return AdmCurrencyListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmcurlist", "Let you get currency list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmcurlist")]
        [CorsEnabled]
        [OperationContract]
        AdmCurrencyListRep SignAdmCurrencyList();
        #endregion

        #region Let you save currency

        /// <summary>
        /// Let you save currency
        /// </summary>
        /// <param name="p_oReq">SaveAdmCurrencyReq class</param>
        /// <returns>return SaveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmsavecur", "Let you save currency.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsavecur")]
        [CorsEnabled]
        [OperationContract]
        SaveRep SignAdmSaveCurrency(SaveAdmCurrencyReq p_oReq);
        #endregion

        #region Let you delete currency list

        /// <summary>
        /// Let you delete currency list
        /// </summary>
        /// <param name="p_oReq">DeleteAdmCurrencyListReq class</param>
        /// <returns>return SaveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmdelcur", "Let you delete currency list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmdelcur")]
        [CorsEnabled]
        [OperationContract]
        SaveRep SignAdmDeleteCurrencyList(DeleteAdmCurrencyListReq p_oReq);
        #endregion
        #region Let you get configuration settings

        /// <summary>
        /// Let you get configuration settings
        /// </summary>
        /// <returns>return ConfigRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmgetconf", "Let you get configuration settings.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmgetconf")]
        [CorsEnabled]
        [OperationContract]
        ConfigRep SignAdmGetConfig();
        #endregion

        #region Let you save configuration settings

        /// <summary>
        /// Let you save configuration settings
        /// </summary>
        /// <param name="p_oReq">SaveConfigReq class</param>
        /// <returns>return SaveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmsaveconf", "Let you save configuration settings.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsaveconf")]
        [CorsEnabled]
        [OperationContract]
        SaveRep SignAdmSaveConfig(SaveConfigReq p_oReq);
        #endregion

        #region Let you purge signature data

        /// <summary>
        /// Let you purge signature data
        /// </summary>
        /// <param name="p_oReq">PurgeReq class</param>
        /// <returns>return PurgeRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmpurge", "Let you purge signature data.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmpurge")]
        [CorsEnabled]
        [OperationContract]
        PurgeRep SignAdmPurge(PurgeReq p_oReq);
        #endregion

        #region Let you get file lock list

        /// <summary>
        /// Let you get file lock list
        /// </summary>
        /// <returns>return LockListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmlocklist", "Let you get file lock list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmlocklist")]
        [CorsEnabled]
        [OperationContract]
        LockListRep SignAdmLockList();
        #endregion
        #region Let you unlock file list

        /// <summary>
        /// Let you unlock file list
        /// </summary>
        /// <param name="p_oReq">UnlockListReq class</param>
        /// <returns>return SaveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmunlock", "Let you unlock file list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmunlock")]
        [CorsEnabled]
        [OperationContract]
        SaveRep SignAdmUnlockList(UnlockListReq p_oReq);
        #endregion
        #region Let you create rules report request

        /// <summary>
        /// Let you create rules report request
        /// </summary>
        /// <param name="p_oReq">EditRulesCreateReq class</param>
        /// <returns>return EditCreateRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmeditrulescreate", "Let you create rules report request.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmeditrulescreate")]
        [CorsEnabled]
        [OperationContract]
        EditCreateRep SignAdmEditRulesCreate(EditRulesCreateReq p_oReq);
        #endregion

        #region Let you get rules report

        /// <summary>
        /// Let you get rules report
        /// </summary>
        /// <param name="p_oReq">EditGetReq class</param>
        /// <returns>return EditGetRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmeditrulesget", "Let you get rules report.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmeditrulesget")]
        [CorsEnabled]
        [OperationContract]
        EditGetRep SignAdmEditRulesGet(EditGetReq p_oReq);
        #endregion
        #region Let you create status report request

        /// <summary>
        /// Let you create status report request
        /// </summary>
        /// <param name="p_oReq">EditStatusCreateReq class</param>
        /// <returns>return EditCreateRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmeditstatuscreate", "Let you create status report request.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmeditstatuscreate")]
        [CorsEnabled]
        [OperationContract]
        EditCreateRep SignAdmEditStatusCreate(EditStatusCreateReq p_oReq);
        #endregion

        #region Let you get status report

        /// <summary>
        /// Let you get status report
        /// </summary>
        /// <param name="p_oReq">EditGetReq class</param>
        /// <returns>return EditGetRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmeditstatusget", "Let you get status report.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmeditstatusget")]
        [CorsEnabled]
        [OperationContract]
        EditGetRep SignAdmEditStatusGet(EditGetReq p_oReq);
        #endregion
        #region Let you get tenant list

        /// <summary>
        /// Let you get tenant list
        /// </summary>
        /// <returns>return AdmSignatoryTenantListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmsignatorytenantlist", "Let you get tenant list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsignatorytenantlist")]
        [CorsEnabled]
        [OperationContract]
        AdmSignatoryTenantListRep SignAdmSignatoryTenantList();
        #endregion

        #region Let you get signatory list

        /// <summary>
        /// Let you get signatory list
        /// </summary>
        /// <param name="p_oReq">SignatoryListReq class</param>
        /// <returns>return SignatoryListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Signatory List", "Let you get signatory list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsignatorylist")]
        [CorsEnabled]
        [OperationContract]
        SignatoryListRep SignAdmSignatoryList(SignatoryListReq p_oReq);
        #endregion

        #region Let you get group list

        /// <summary>
        /// Let you get group list
        /// </summary>
        /// <param name="p_oReq">SignatoryGrpListReq class</param>
        /// <returns>return SignatoryGrpListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Group List", "Let you get group list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsignatorygrplist")]
        [CorsEnabled]
        [OperationContract]
        SignatoryGrpListRep SignAdmSignatoryGrpList(SignatoryGrpListReq p_oReq);
        #endregion

        #region Let you get group data

        /// <summary>
        /// Let you get group data
        /// </summary>
        /// <param name="p_oReq">SignatoryGrpGetDataReq class</param>
        /// <returns>return SignatoryGrpGetDataRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Group Get Data", "Let you get group data.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsignatorygrpgetdata")]
        [CorsEnabled]
        [OperationContract]
        SignatoryGrpGetDataRep SignAdmSignatoryGrpGetData(SignatoryGrpGetDataReq p_oReq);
        #endregion

        #region Let you delete groups

        /// <summary>
        /// Let you delete group
        /// </summary>
        /// <param name="p_oReq">SignatoryGrpDeleteReq class</param>
        /// <returns>return SignatoryGrpDeleteRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Group Delete", "Let you delete groups.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsignatorygrpdelete")]
        [CorsEnabled]
        [OperationContract]
        SignatoryGrpDeleteRep SignAdmSignatoryGrpDelete(SignatoryGrpDeleteReq p_oReq);
        #endregion

        #region Let you create one group

        /// <summary>
        /// Let you create one group
        /// </summary>
        /// <param name="p_oReq">SignatoryGrpCreateReq class</param>
        /// <returns>return SignatoryGrpCreateRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Group Create", "Let you create one group.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsignatorygrpcreate")]
        [CorsEnabled]
        [OperationContract]
        SignatoryGrpCreateRep SignAdmSignatoryGrpCreate(SignatoryGrpCreateReq p_oReq);
        #endregion

        #region Let you update one group

        /// <summary>
        /// Let you update one group
        /// </summary>
        /// <param name="p_oReq">SignatoryGrpUpdateReq class</param>
        /// <returns>return SignatoryGrpUpdateRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Group Update", "Let you update one group.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsignatorygrpupdate")]
        [CorsEnabled]
        [OperationContract]
        SignatoryGrpUpdateRep SignAdmSignatoryGrpUpdate(SignatoryGrpUpdateReq p_oReq);
        #endregion

        #region Let you get signatory data

        /// <summary>
        /// Let you get signatory data
        /// </summary>
        /// <returns>return SignatoryDataRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Signatory Data", "Let you get signatory data.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsignatorydata")]
        [CorsEnabled]
        [OperationContract]
        SignatoryDataRep SignAdmSignatoryData();
        #endregion

        #region Let you create one signatory

        /// <summary>
        /// Let you create one signatory
        /// </summary>
        /// <param name="p_oReq">SignatoryCreateReq class</param>
        /// <returns>return SignatoryCreateRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Signatory Create", "Let you create one signatory.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsignatorycreate")]
        [CorsEnabled]
        [OperationContract]
        SignatoryCreateRep SignAdmSignatoryCreate(SignatoryCreateReq p_oReq);
        #endregion

        #region Let you update one signatory

        /// <summary>
        /// Let you update one signatory
        /// </summary>
        /// <param name="p_oReq">SignatoryUpdateReq class</param>
        /// <returns>return SignatoryUpdateRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Signatory Update", "Let you update one signatory.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsignatoryupdate")]
        [CorsEnabled]
        [OperationContract]
        SignatoryUpdateRep SignAdmSignatoryUpdate(SignatoryUpdateReq p_oReq);
        #endregion

        #region Let you get data one signatory

        /// <summary>
        /// Let you get data one signatory
        /// </summary>
        /// <param name="p_oReq">SignatoryGetDataReq class</param>
        /// <returns>return SignatoryGetDataRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Signatory Get Data", "Let you get data one signatory.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsignatorygetdata")]
        [CorsEnabled]
        [OperationContract]
        SignatoryGetDataRep SignAdmSignatoryGetData(SignatoryGetDataReq p_oReq);
        #endregion

        #region Let you delete signatories

        /// <summary>
        /// Let you delete signatory
        /// </summary>
        /// <param name="p_oReq">SignatoryDeleteReq class</param>
        /// <returns>return SignatoryDeleteRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Signatory Delete", "Let you delete signatories.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsignatorydelete")]
        [CorsEnabled]
        [OperationContract]
        SignatoryDeleteRep SignAdmSignatoryDelete(SignatoryDeleteReq p_oReq);
        #endregion
        #region Let you get monitor parameter list

        /// <summary>
        /// Let you get monitor parameter list
        /// </summary>
        /// <returns>return MonitorParamListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmmonparamlist", "Let you get monitor parameter list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmmonparamlist")]
        [CorsEnabled]
        [OperationContract]
        MonitorParamListRep SignAdmMonitorParamList();
        #endregion
        #region Let you save monitor parameter list

        /// <summary>
        /// Let you save monitor parameter list.
        /// </summary>
        /// <param name="p_oReq">SaveMonitorParamListReq class</param>
        /// <returns>return SaveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmsavemonparamlist", "Let you save monitor parameter list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsavemonparamlist")]
        [CorsEnabled]
        [OperationContract]
        SaveRep SignAdmSaveMonitorParamList(SaveMonitorParamListReq p_oReq);
        #endregion
        #region Let you get log list

        /// <summary>
        /// Let you get log list
        /// </summary>
        /// <param name="p_oReq">LogListReq class</param>
        /// <returns>return LogListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmloglist", "Let you get log list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmloglist")]
        [CorsEnabled]
        [OperationContract]
        LogListRep SignAdmLogList(LogListReq p_oReq);
        #endregion

        #region Let you get log filter values

        /// <summary>
        /// Let you get log filter values
        /// </summary>
        /// <returns>return HstLogFiltersRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmlogfilters", "Let you get log filter values.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmlogfilters")]
        [CorsEnabled]
        [OperationContract]
        HstLogFiltersRep SignAdmLogFilters();
        #endregion

        #region Let you delete log list

        /// <summary>
        /// Let you delete log list
        /// </summary>
        /// <param name="p_oReq">DeleteLogListReq class</param>
        /// <returns>return SaveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmdellog", "Let you delete log list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmdellog")]
        [CorsEnabled]
        [OperationContract]
        SaveRep SignAdmDeleteLogList(DeleteLogListReq p_oReq);
        #endregion

        #region Let you get trace setting and file list

        /// <summary>
        /// Let you get trace setting and file list
        /// </summary>
        /// <returns>return ProductLogInfoRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmprodloginfo", "Let you get trace setting and file list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmprodloginfo")]
        [CorsEnabled]
        [OperationContract]
        ProductLogInfoRep SignAdmProductLogInfo();
        #endregion

        #region Let you get product log file

        /// <summary>
        /// Let you get product log file
        /// </summary>
        /// <param name="p_oReq">ProductLogFileReq class</param>
        /// <returns>return ProductLogFileRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmprodlogfile", "Let you get product log file.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmprodlogfile")]
        [CorsEnabled]
        [OperationContract]
        ProductLogFileRep SignAdmProductLogFile(ProductLogFileReq p_oReq);
        #endregion

        #region Let you delete product log file

        /// <summary>
        /// Let you delete product log file
        /// </summary>
        /// <param name="p_oReq">ProductLogFileDeleteReq class</param>
        /// <returns>return ErrorRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmprodlogfiledel", "Let you delete product log file.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmprodlogfiledel")]
        [CorsEnabled]
        [OperationContract]
        ErrorRep SignAdmProductLogFileDelete(ProductLogFileDeleteReq p_oReq);
        #endregion

        #region Let you save product log info

        /// <summary>
        /// Let you save product log info
        /// </summary>
        /// <param name="p_oReq">ProductLogInfoSaveReq class</param>
        /// <returns>return ErrorRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmprodlogsave", "Let you save product log info.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmprodlogsave")]
        [CorsEnabled]
        [OperationContract]
        ErrorRep SignAdmProductLogInfoSave(ProductLogInfoSaveReq p_oReq);
        #endregion

        #region Let you get history list

        /// <summary>
        /// Let you get history list
        /// </summary>
        /// <param name="p_oReq">HstListReq class</param>
        /// <returns>return HstListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmhstlist", "Let you get history list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmhstlist")]
        [CorsEnabled]
        [OperationContract]
        HstListRep SignAdmHistoryList(HstListReq p_oReq);
        #endregion

        #region Let you get history filter values

        /// <summary>
        /// Let you get history filter values
        /// </summary>
        /// <returns>return HstLogFiltersRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmhstfilters", "Let you get history filter values.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmhstfilters")]
        [CorsEnabled]
        [OperationContract]
        HstLogFiltersRep SignAdmHistoryFilters();
        #endregion

        #region Let you delete history list

        /// <summary>
        /// Let you delete history list
        /// </summary>
        /// <param name="p_oReq">DeleteHistoryListReq class</param>
        /// <returns>return SaveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmdelhst", "Let you delete history list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmdelhst")]
        [CorsEnabled]
        [OperationContract]
        SaveRep SignAdmDeleteHistoryList(DeleteHistoryListReq p_oReq);
        #endregion

        #region Let you create history report request

        /// <summary>
        /// Let you create history report request
        /// </summary>
        /// <returns>return EditCreateRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmedithstcreate", "Let you create history report request.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmedithstcreate")]
        [CorsEnabled]
        [OperationContract]
        EditCreateRep SignAdmEditHistoryCreate();
        #endregion

        #region Let you get history report

        /// <summary>
        /// Let you get history report
        /// </summary>
        /// <param name="p_oReq">EditGetReq class</param>
        /// <returns>return EditGetRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmedithstget", "Let you get history report.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmedithstget")]
        [CorsEnabled]
        [OperationContract]
        EditGetRep SignAdmEditHistoryGet(EditGetReq p_oReq);
        #endregion
        #region Let you get purge parameter

        /// <summary>
        /// Let you get purge parameter
        /// </summary>
        /// <param name="p_oReq">PurgeParamReq class</param>
        /// <returns>return PurgeParamRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmgetpurgeprm", "Let you get purge parameter.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmgetpurgeprm")]
        [CorsEnabled]
        [OperationContract]
        PurgeParamRep SignAdmGetPurgeParam(PurgeParamReq p_oReq);
        #endregion

        #region Let you save purge parameter

        /// <summary>
        /// Let you save purge parameter
        /// </summary>
        /// <param name="p_oReq">SavePurgeParamReq class</param>
        /// <returns>return SaveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmsavepurgeprm", "Let you save purge parameter.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsavepurgeprm")]
        [CorsEnabled]
        [OperationContract]
        SaveRep SignAdmSavePurgeParam(SavePurgeParamReq p_oReq);
        #endregion

        #region Let you get signature service status

        /// <summary>
        /// Let you get signature service status
        /// </summary>
        /// <returns>return SSStateRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmgetssstatus", "Let you get signature service status.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmgetssstatus")]
        [CorsEnabled]
        [OperationContract]
        SSStateRep SignAdmGetSSStatus();
        #endregion

        #region Let you start signature service

        /// <summary>
        /// Let you start signature service
        /// </summary>
        /// <returns>return ErrorRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmstartss", "Let you start signature service.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmstartss")]
        [CorsEnabled]
        [OperationContract]
        ErrorRep SignAdmStartSS();
        #endregion

        #region Let you stop signature service

        /// <summary>
        /// Let you stop signature service
        /// </summary>
        /// <returns>return ErrorRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmstopss", "Let you stop signature service.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmstopss")]
        [CorsEnabled]
        [OperationContract]
        ErrorRep SignAdmStopSS();
        #endregion
        #region Use SCS password policy.

        /// <summary>
        /// Use SCS password policy.
        /// </summary>
        /// <returns>return PasswordPolicyRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmgetpwdpolicy", "Use SCS password policy.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmgetpwdpolicy")]
        [CorsEnabled]
        [OperationContract]
        PasswordPolicyRep SignAdmGetPasswordPolicy();

        /// <summary>
        /// Save Use SCS password policy.
        /// </summary>
        /// <param name="p_oReq">SavePasswordPolicyReq class</param>
        /// <returns>return SaveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmsavepwdpolicy", "Save Use SCS password policy.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsavepwdpolicy")]
        [CorsEnabled]
        [OperationContract]
        SaveRep SignAdmSavePasswordPolicy(SavePasswordPolicyReq p_oReq);

        #endregion
        #region Let you get RSSP list

        /// <summary>
        /// Let you get RSSP list
        /// </summary>
        /// <returns>return AdmRSSPListRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmrssplist", "Let you get RSSP list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmrssplist")]
        [CorsEnabled]
        [OperationContract]
        AdmRSSPListRep SignAdmRSSPList();
        #endregion
        #region Let you save RSSP

        /// <summary>
        /// Let you save RSSP
        /// </summary>
        /// <param name="p_oReq">SaveAdmRSSPReq class</param>
        /// <returns>return SaveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmsaverssp", "Let you save RSSP.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmsaverssp")]
        [CorsEnabled]
        [OperationContract]
        SaveRep SignAdmSaveRSSP(SaveAdmRSSPReq p_oReq);
        #endregion
        #region Let you delete RSSP list

        /// <summary>
        /// Let you delete RSSP list
        /// </summary>
        /// <param name="p_oReq">DeleteAdmRSSPListReq class</param>
        /// <returns>return SaveRep class</returns>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("signadmdelrssp", "Let you delete RSSP list.")]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "signadmdelrssp")]
        [CorsEnabled]
        [OperationContract]
        SaveRep SignAdmDeleteRSSPList(DeleteAdmRSSPListReq p_oReq);
        #endregion
        
    }

    #endregion
}

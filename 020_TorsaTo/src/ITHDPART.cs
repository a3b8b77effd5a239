/*
 * Declares the WCF contract for a JSON web endpoint that lists, reads, authorizes, revokes,
 * deletes, creates, updates and imports third parties. Each of the nine operations takes one
 * request object and returns one response object, both nested types of THDPART, and maps to its
 * own relative URI under the service address. Every operation carries the same three Swagger
 * header descriptions and the same CORS attribute. A new operation should copy that whole
 * attribute block so it stays consistent in the generated documentation and cross-origin handling.
 */
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace TorsaTo
{
    /// <summary>
    /// ServiceContract exposes only the members that also carry OperationContract, and the
    /// implementing class supplies the behaviour.
    /// </summary>
    [ServiceContract]
    public interface ITHDPART
    {
        /// <summary>
        /// The second argument marks each header as required in the Swagger description, followed
        /// by a description and a sample value. Bare body style means the posted JSON maps straight
        /// onto p_oReq and the reply is the response object itself, with no wrapper named after the
        /// operation. Listing uses POST, so its criteria travel in the body rather than the query
        /// string.
        /// </summary>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Third Party List", "Let you get third party list.")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "thdpartlist")]
        [CorsEnabledService.CorsEnabled]
        THDPART.ThdPartListRep ThdPartList(THDPART.ThdPartListReq p_oReq);

        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Third Parties Copyrights Get", "Let you get copyrights option.")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "thdpartcopyrightsget")]
        [CorsEnabledService.CorsEnabled]
        THDPART.ThdPartCopyrightsGetRep ThdPartCopyrightsGet(THDPART.ThdPartCopyrightsGetReq p_oReq);

        /// <summary>
        /// Documented as returning all information about a single third party. Each UriTemplate
        /// must stay unique for POST across this contract, because WCF rejects conflicting
        /// templates when the host opens.
        /// </summary>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Third Party All Info", "Let you get all information about one third party.")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "thdpartallinfo")]
        [CorsEnabledService.CorsEnabled]
        THDPART.ThdPartAllInfoRep ThdPartAllInfo(THDPART.ThdPartAllInfoReq p_oReq);

        /// <summary>
        /// Documented as adding third parties to a white list. It has its own request and response
        /// types, separate from revoke.
        /// </summary>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Third Party authorize", "Authorize third parties (white list).")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "thdpartauthorize")]
        [CorsEnabledService.CorsEnabled]
        THDPART.ThdPartAuthorizeRep ThdPartAuthorize(THDPART.ThdPartAuthorizeReq p_oReq);

        /// <summary>
        /// Revoke is the black-list counterpart of authorize, on its own route, so the two can
        /// change independently.
        /// </summary>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Third Party revoke", "Revoke third parties (black list).")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "thdpartrevoke")]
        [CorsEnabledService.CorsEnabled]
        THDPART.ThdPartRevokeRep ThdPartRevoke(THDPART.ThdPartRevokeReq p_oReq);

        /// <summary>
        /// Deletion has its own request type, so its input shape is independent of revoke and
        /// authorize.
        /// </summary>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Third Party delete", "Delete third parties.")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "thdpartdelete")]
        [CorsEnabledService.CorsEnabled]
        THDPART.ThdPartDeleteRep ThdPartDelete(THDPART.ThdPartDeleteReq p_oReq);

        /// <summary>
        /// Create and update use distinct request and response types, so fields required for
        /// creation need not appear in an update request.
        /// </summary>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Third Party Create", "Let you create a third party.")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "thdpartcreate")]
        [CorsEnabledService.CorsEnabled]
        THDPART.ThdPartCreateRep ThdPartCreate(THDPART.ThdPartCreateReq p_oReq);

        /// <summary>
        /// Update is routed separately from create at thdpartupdate. The implementation decides how
        /// an update behaves for a third party that does not exist.
        /// </summary>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Third Party Update", "Let you update a third party.")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "thdpartupdate")]
        [CorsEnabledService.CorsEnabled]
        THDPART.ThdPartUpdateRep ThdPartUpdate(THDPART.ThdPartUpdateReq p_oReq);

        /// <summary>
        /// Documented as importing a list of third parties in one request. The whole JSON body is
        /// deserialized into p_oReq before the method runs.
        /// </summary>
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Third Party Import", "Let you import a list of third parties.")]
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "thdpartimport")]
        [CorsEnabledService.CorsEnabled]
        THDPART.ThdPartImportRep ThdPartImport(THDPART.ThdPartImportReq p_oReq);
    }
}

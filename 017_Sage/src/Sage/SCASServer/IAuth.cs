/*
 * Declares the WCF REST contract for authentication: logging in by password, service account, API
 * key, X509 certificate or SAML post; setting up and checking two-factor secret codes; refreshing
 * or generating tokens; and querying product and function rights. Each operation maps one relative
 * URI template to one method. Most operations exchange a single bare JSON object, so the request
 * body is the request type itself rather than a wrapper named after the parameter. Most operations
 * declare three required Swagger headers for user, workgroup and security token. The login, page,
 * key and readiness routes declare none, and LoginSrvcExt declares only an API key header.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Xml.Serialization;
using CorsEnabledService;
using System.ServiceModel.Channels;
using SwaggerWcf.Attributes;

namespace Sage.SCASServer
{
    /// <summary>
    /// Every member is exposed over HTTP through WebInvoke. All of them but CloudId answer POST,
    /// because a WebInvoke that sets no Method takes WCF's POST default.
    /// </summary>
    [ServiceContract()]
    public interface IAuth
    {
        #region Workgroups List
        /// <summary>
        /// No Method is set, so the WCF default of POST applies. The method takes no parameter and
        /// declares no header, so only the URI reaches it through the contract.
        /// </summary>
        [OperationContract]
        [WebInvoke(ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "workgroups")]
        [SwaggerWcfPath("Worgroups List", "Let you get worgroups list.")]
        [CorsEnabled]
        Auth.RetourWorkgroups Workgroups();
        #endregion
        #region Login
        /// <summary>
        /// The DataLogin object is the whole JSON body. SpSamlSso returns the same RetourLogin
        /// type, so both login routes give back one result shape.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "login", Method = "POST")]
        [SwaggerWcfPath("Login", "Let you login to the system.")]
        [CorsEnabled]
        Auth.RetourLogin Login(Auth.DataLogin dl);

        #endregion
        #region Init Secret Code
        /// <summary>
        /// Takes no body, so only the URI and the three declared headers reach it.
        /// InitSecretCodeFromSign and ReInitSecretCode share this ResponseSecretCode result type.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "initsecretcode", Method = "POST")]
        [SwaggerWcfPath("Init Secret Code", "Let you initialize secret code for two factor authentication.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        Auth.ResponseSecretCode InitSecretCode();
        #endregion
        #region Init Secret Code From External Process
        /// <summary>
        /// Signature, headers and response type match InitSecretCode. A client picks between the
        /// two only by route.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "initsecretcodefromsign", Method = "POST")]
        [SwaggerWcfPath("Init Secret Code From External Process", "Let you initialize secret code for two factor authentication when you are out of authentication process.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        Auth.ResponseSecretCode InitSecretCodeFromSign();

        #endregion
        #region Reinit Secret Code
        /// <summary>
        /// Same signature as the two init operations; the route is the only thing the contract uses
        /// to tell the three apart.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "reinitsecretcode", Method = "POST")]
        [SwaggerWcfPath("Reinit Secret Code", "Let you reinitialize secret code for two factor authentication.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        Auth.ResponseSecretCode ReInitSecretCode();

        #endregion
        #region Check Web Session
        /// <summary>
        /// No formats are set, so a response would default to XML. The method is void and sends no
        /// body, so a caller learns the outcome from the HTTP status or a fault.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "verifywebsession", Method = "POST")]
        [SwaggerWcfPath("Check Web Session", "Let you check if the web session is ok.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        void VerifyWebSession();
        #endregion
        #region Check TwoFactor Code
        /// <summary>
        /// The code travels in a RequestVerifCode body. VerifyCodeFromSign shares both the request
        /// and response types, so the same payload can be sent to either route.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "verifycode", Method = "POST")]
        [SwaggerWcfPath("Check TwoFactor Code", "Let you check twofactor code.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        Auth.ResponseVerifCode VerifyCode(Auth.RequestVerifCode p_oReq);

        #endregion
        #region Check TwoFactor Code From External Process
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "verifycodefromsign", Method = "POST")]
        [SwaggerWcfPath("Check TwoFactor Code From External Process", "Let you check twofactor code when you are out of authentication process.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        Auth.ResponseVerifCode VerifyCodeFromSign(Auth.RequestVerifCode p_oReq);

        #endregion
        #region Login Page
        /// <summary>
        /// The Stream parameter receives the raw request body with no JSON or XML deserialization.
        /// WCF allows such a Stream only as the sole body parameter.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "loginpage", Method = "POST")]
        [SwaggerWcfPath("Login Page", "Let you get login page")]
        [CorsEnabled]
        void LoginPage(Stream data);

        #endregion
        #region Login Using Certificate
        /// <summary>
        /// The certificate route returns ResponsePreLoginX509, not RetourLogin. Its result is
        /// therefore shaped differently from those of Login and SpSamlSso.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "preloginx509", Method = "POST")]
        [SwaggerWcfPath("Login Using Certificate", "Let you pre-login using X509 certificate.")]
        [CorsEnabled]
        Auth.ResponsePreLoginX509 PreloginX509(Auth.RequestPreLoginX509 p_oReq);

        #endregion
        #region Login Using SAMLV2 WebSSO protocol
        /// <summary>
        /// The {infos} segment of the URI binds to the infos string, and the raw body arrives as
        /// the Stream. With no ResponseFormat set, the RetourLogin result is serialized as XML,
        /// unlike Login's JSON.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "spsamlsso/{infos}", Method = "POST")]
        [SwaggerWcfPath("Login Using SAMLV2 WebSSO protocol", "Url supports Web-browser-based claims providers.")]
        [CorsEnabled]
        Auth.RetourLogin SpSamlSso(string infos, Stream data);

        #endregion
        #region Cloud Id (for Sage ID V2)
        /// <summary>
        /// This is the only GET operation in the contract. It has no parameters and a void result,
        /// so nothing is bound from the query string and the JSON ResponseFormat has no body to
        /// apply to.
        /// </summary>
        [OperationContract]
        [WebInvoke(ResponseFormat = WebMessageFormat.Json, Method = "GET", UriTemplate = "cloudid")]
        [SwaggerWcfPath("Cloud Id (for Sage ID V2)", "Let you manage Sage ID callback.")]
        [CorsEnabled]
        void CloudId();

        #endregion
        #region Are You Ready
        /// <summary>
        /// Returning a Stream makes WCF write its bytes as the response body unchanged, bypassing
        /// the serializer, so this reply is not JSON-encoded.
        /// </summary>
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "areyouready", Method = "POST")]
        [SwaggerWcfPath("Are You Ready", "Test if the service is started.")]
        [CorsEnabled]
        Stream Areyouready();

        #endregion
        #region Disconnect

        /// <summary>
        /// No body is read or written despite the JSON formats. Only the headers and the HTTP
        /// status matter to a caller.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "disconnect", Method = "POST")]
        [SwaggerWcfPath("Disconnect", "Let you disconnect.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        void Disconnect();

        #endregion
        #region Product Rights
        /// <summary>
        /// Returns ProductRightsRep, the same type as ProductRightsByUser, so one client-side
        /// parser handles both.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "productrights")]
        [SwaggerWcfPath("Product Rights", "Let you to know the rights of functions for the product passed in argument.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        Auth.ProductRightsRep ProductRights(Auth.ProductRightsReq l_oReq);

        #endregion
        #region Product Rights By User
        /// <summary>
        /// Shares ProductRights' response type and differs only by its request type and route.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "productrightsbyuser")]
        [SwaggerWcfPath("Product Rights By User", "Let you to know the rights of functions for the product and the user passed in argument.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        Auth.ProductRightsRep ProductRightsByUser(Auth.ProductRightsByUserReq p_oReq);

        #endregion
        #region Function Rights
        /// <summary>
        /// This is the first of three function-rights routes that all return
        /// ResponseFunctionRights. They differ only by request type and URI.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "functionrights")]
        [SwaggerWcfPath("Function Rights", "Let you to know the rights of the function list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        Auth.ResponseFunctionRights FunctionRights(Auth.RequestFunctionRights l_oReq);

        #endregion
        #region Function Rights By User
        /// <summary>
        /// Same result type as FunctionRights, with RequestFunctionRightsByUser as its body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "functionrightsbyuser")]
        [SwaggerWcfPath("Function Rights By User", "Let you to know the rights of the function list for the requested user.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        Auth.ResponseFunctionRights FunctionRightsByUser(Auth.RequestFunctionRightsByUser l_oReq);

        #endregion
        #region Function Rights By Profile
        /// <summary>
        /// Same result type as the other two function-rights routes, with
        /// RequestFunctionRightsByProfile as its body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "functionrightsbyprofile")]
        [SwaggerWcfPath("Function Rights By Profile", "Let you to know the rights of the function list for the requested profile.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        Auth.ResponseFunctionRights FunctionRightsByProfile(Auth.RequestFunctionRightsByProfile l_oReq);

        #endregion
        #region Change Password Expired Or By Rules
        /// <summary>
        /// Declares no headers, unlike the token-refresh operations. All its input comes through
        /// RequestChgPwdExpOrByRule.
        /// </summary>
        [OperationContract]
        [WebInvoke(ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "chgpwdexporbyrule", Method = "POST")]
        [SwaggerWcfPath("Change Password Expired Or By Rules", "Let you change your password when it is expired or because there is on rule that indicate you have to change it.")]
        [CorsEnabled]
        Auth.ResponseChgPwdExpOrByRule ChgPwdExpOrByRule(Auth.RequestChgPwdExpOrByRule l_oReq);

        #endregion
        #region Get Rsa Public Key For Pwd Crypt
        /// <summary>
        /// No body or header is declared. The key comes back wrapped in a PublicKeyRep, serialized
        /// as JSON.
        /// </summary>
        [OperationContract]
        [WebInvoke(ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "getrsapublickeyforpwdcrypt", Method = "POST")]
        [SwaggerWcfPath("Get Rsa Public Key For Pwd Crypt", "Let you get rsa public key for password encryption.")]
        [CorsEnabled]
        Auth.PublicKeyRep GetRsaPublicKeyForPwdCrypt();

        #endregion
        #region Refresh Token
        /// <summary>
        /// Takes a RefreshTokenReq body along with the three headers. RefreshTokenWeb takes no body
        /// and returns a different type.
        /// </summary>
        [OperationContract]
        [WebInvoke(ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "refreshtoken", Method = "POST")]
        [SwaggerWcfPath("Refresh Token", "Let you refresh your token.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        Auth.RefreshTokenRep RefreshToken(Auth.RefreshTokenReq l_oReq);

        #endregion
        #region Refresh Token (WEB)
        /// <summary>
        /// Shares the Swagger title "Refresh Token" with RefreshToken. In the generated docs the
        /// two are told apart only by path and description.
        /// </summary>
        [OperationContract]
        [WebInvoke(ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "refreshtokenweb", Method = "POST")]
        [SwaggerWcfPath("Refresh Token", "Let you refresh your token for web interface.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        Auth.RefreshTokenWebRep RefreshTokenWeb();

        #endregion
        #region Check User
        /// <summary>
        /// The CheckUserReq and CheckUserRep objects are themselves the bare JSON request and
        /// response.
        /// </summary>
        [OperationContract]
        [WebInvoke(ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "checkuser", Method = "POST")]
        [SwaggerWcfPath("Check User", "Let you check the user.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        Auth.CheckUserRep CheckUser(Auth.CheckUserReq p_oDataReq);

        #endregion
        #region Login Service
        /// <summary>
        /// Declares no headers, so in the Swagger metadata a service login needs only its
        /// LoginSrvcReq body.
        /// </summary>
        [OperationContract]
        [WebInvoke(ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "loginsrvc", Method = "POST")]
        [SwaggerWcfPath("Login Service", "Let you login as service.")]
        [CorsEnabled]
        Auth.LoginSrvcRep LoginSrvc(Auth.LoginSrvcReq p_oDataReq);

        #endregion
        #region Login Service Ext
        /// <summary>
        /// Declares a single required API key header instead of the user, workgroup and token
        /// headers. It uses its own Ext request and response types rather than LoginSrvc's.
        /// </summary>
        [OperationContract]
        [WebInvoke(ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "loginsrvcext", Method = "POST")]
        [SwaggerWcfPath("Login Service Ext", "Let you login as service with api key.")]
        [SwaggerWcfHeader("SageApiKey", true, "Sage Api Key", "SAGEAPIKEY")]
        [CorsEnabled]
        Auth.LoginSrvcExtRep LoginSrvcExt(Auth.LoginSrvcExtReq p_oDataReq);

        #endregion
        #region Generate Token
        /// <summary>
        /// Declares the three headers and uses its own GenerateTokenReq and GenerateTokenRep types,
        /// separate from those of RefreshToken.
        /// </summary>
        [OperationContract]
        [WebInvoke(ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "generatetoken", Method = "POST")]
        [SwaggerWcfPath("Generate Token", "Let you generate one token for a specific user.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabled]
        Auth.GenerateTokenRep GenerateToken(Auth.GenerateTokenReq l_oReq);

        #endregion
    }
}

/*
 * Declares the WCF web contract of the payment service. Each operation maps one HTTP verb and one
 * relative URI to a method that reads and writes JSON. Most operations are POSTs whose whole JSON
 * body becomes a single request object nested in PAY and whose returned object becomes the whole
 * JSON response, because the body style is Bare in both directions. A few routes also carry a path
 * segment ({idjob}, {fileid}, {bank}), which WCF binds to the string parameter of the same name.
 * The contract itself imposes no call order: any sequence, such as listing jobs before relaunching
 * one, depends only on the data the caller passes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using Sage.SCDTSCommonLib;
using SCDTSCommonLib = Sage.SCDTSCommonLib;
using System.Security.Cryptography;
using System.Web.Script.Serialization;
using System.Linq.Expressions;

namespace TorsaTo
{
    /// <summary>
    /// ServiceContract turns every OperationContract member below into an endpoint of the class
    /// that implements this interface. The WebInvoke attributes take effect only when that endpoint
    /// is exposed with the web HTTP binding and behavior. The URL of each endpoint comes from its
    /// UriTemplate alone, so renaming a method or its request and reply types does not move the
    /// route, while editing a template string breaks existing clients.
    /// </summary>
    [ServiceContract]
    public interface IPAY
    {
        /// <summary>
        /// Turns the intermediary file described in the request into a payment file. With a Bare
        /// request the JSON body must be the DataPayIntFile object itself, not wrapped in a
        /// property named p_oDPIF, so that parameter name never appears on the wire. The
        /// RetourPayFile result is also written as the top-level JSON object, with no wrapper
        /// property. Three SwaggerWcfHeader attributes mark the user, workgroup and token headers
        /// as required in the generated description, and the same three appear on every
        /// authenticated route below.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "payfile")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Get Payment File", "Let you transform intermediary file to payment file.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.RetourPayFile IntFileToPayFile(PAY.DataPayIntFile p_oDPIF);

        /// <summary>
        /// Sends a transaction list to be controlled. The body is bound entirely to
        /// PayPostTrnToCtrlReq and the reply is a bare PayPostTrnToCtrlRep. This route sits beside
        /// the payposttrncentral and payposttrn routes, and each of the three has its own request
        /// and reply types, so a client must send the shape that matches the URI it calls.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "payposttrntoctrl")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Pay Post Trn To Ctrl", "Let you send transaction list to be controlled.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PayPostTrnToCtrlRep PayPostTrnToCtrl(PAY.PayPostTrnToCtrlReq p_oDataReq);

        /// <summary>
        /// Returns the state of transaction control for the request given in FollowTrnCrtlReq. It
        /// is bound the same way as the other POST routes: one bare JSON body in and one bare JSON
        /// object out. Only the UriTemplate "followtrnctrl" decides the URL, not the member names.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "followtrnctrl")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Follow Transaction Control", "Let you follow transactions control.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.FollowTrnCrtlRep FollowTrnCrtl(PAY.FollowTrnCrtlReq p_oDataReq);

        /// <summary>
        /// Sends a transaction list to the payment central. The request and reply types are
        /// separate from those of the control and plain posting routes. A JSON body built for
        /// PayPostTrnToCtrlReq or PayPostTrnReq is therefore deserialized against a different
        /// contract here.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "payposttrncentral")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Pay Post Trn Central", "Let you send transaction list to payment central.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PayPostTrnCentralRep PayPostTrnCentral(PAY.PayPostTrnCentralReq p_oDataReq);

        /// <summary>
        /// Posts a transaction list without naming control or central in the route. Binding is
        /// identical to the two routes above, with a bare PayPostTrnReq body and a bare
        /// PayPostTrnRep reply, so only the URI and the data types tell the three posting
        /// operations apart.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "payposttrn")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Pay Post Trn", "Let you send transaction list.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PayPostTrnRep PayPostTrn(PAY.PayPostTrnReq p_oDataReq);

        /// <summary>
        /// Follows the transactions, remittances or files of one job, grouped by batch. The
        /// FollowBatchReq body is the only input, since the route has no path variables. Whatever
        /// identifies the job must therefore travel inside that JSON object.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "followbatch")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Follow Job By Batch", "Let you follow all transactions, remitances or files of your job.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.FollowBatchRep FollowBatch(PAY.FollowBatchReq p_oDataReq);

        /// <summary>
        /// Follows transactions, remittances or files of a job for the case the Swagger description
        /// names. The route differs from followbatch, and its request and reply types are distinct
        /// from FollowBatchReq and FollowBatchRep. A client must choose the route that matches its
        /// setup, because the contract never switches between the two.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "followtrninxrtsolutions")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Follow Transaction In XrtSolutions", "Let you follow transactions, remitances or files of your job when you are using frpcom and frpsin.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.FollowTrnInXrtSolutionsRep FollowTrnInXrtSolutions(PAY.FollowTrnInXrtSolutionsReq p_oDataReq);

        /// <summary>
        /// Reads the transaction code and the issuing agent BIC for a job. The whole request is the
        /// bare SxaCodetrnIssuingagentbicReq body. The two values come back as members of
        /// SxaCodetrnIssuingagentbicRep in a single JSON object rather than as two separate
        /// results.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "sxacodetrnissuingagentbic")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Sxa Codetrn Issuingagentbic", "Let you get transaction code and issuing agent bic from your job.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.SxaCodetrnIssuingagentbicRep SxaCodetrnIssuingagentbic(PAY.SxaCodetrnIssuingagentbicReq p_oDataReq);

        /// <summary>
        /// Returns a session code and a connection code from a transaction code passed in the bare
        /// FrpSessionConnInfoReq body. Both values come back together in one FrpSessionConnInfoRep
        /// object.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "frpsessionconninfo")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Frp Session Conn Info", "Let you get session code and connection code from SXA transaction code.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.FrpSessionConnInfoRep FrpSessionConnInfo(PAY.FrpSessionConnInfoReq p_oDataReq);

        /// <summary>
        /// Checks whether transaction references have already been used. The references travel in
        /// the CheckTrnRefReq body, and the verdict comes back in CheckTrnRefRep. The route has no
        /// path variable, so a list of references fits in one call.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "checktrnref")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Check Transaction Reference", "Let you check if transactions references already were been used.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.CheckTrnRefRep CheckTrnRef(PAY.CheckTrnRefReq p_oDataReq);

        /// <summary>
        /// Returns the payment job list. The filters, if any, are taken from the bare PayJobListReq
        /// body, because the route has no query or path variables to bind.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "payjoblist")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Pay Job List", "Let you get job list.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PayJobListRep PayJobList(PAY.PayJobListReq p_oDataReq);

        /// <summary>
        /// Relaunches a job taken from the payment job list. This pairs with payjoblist: the job to
        /// relaunch is named inside the PayJobRelaunchReq body. It is separate from
        /// paysecjobrelaunch, which works on the payments check list with its own types.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "payjobrelaunch")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Pay Job Relaunch", "Let you relaunch job from payments job list.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PayJobRelaunchRep PayJobRelaunch(PAY.PayJobRelaunchReq p_oDataReq);

        /// <summary>
        /// Returns an origin JSON payment flow. The reply is the PayJsonFlowOriRep object
        /// serialized as JSON. Any JSON flow it holds is therefore a member of that object, not the
        /// raw response body.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "payjsonflowori")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Pay JSON Flow Ori", "Let you get an origin JSON payment flow.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PayJsonFlowOriRep PayJsonFlowOri(PAY.PayJsonFlowOriReq p_oDataReq);

        /// <summary>
        /// Returns a generated payment file wrapped in the PayFileGenRep object. The return type is
        /// a data class and the response format is JSON, so the file content reaches the client as
        /// a member of a JSON object, not as a raw stream.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "payfilegen")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Pay File Gen", "Let you get generated payment file.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PayFileGenRep PayFileGen(PAY.PayFileGenReq p_oDataReq);

        /// <summary>
        /// Returns the status history of a file. The file to track is given inside the bare
        /// PayFileTrackingReq body, and the history comes back in PayFileTrackingRep.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "payfiletracking")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Pay File tracking", "Let you track file status history.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PayFileTrackingRep PayFileTracking(PAY.PayFileTrackingReq p_oDataReq);

        /// <summary>
        /// Downloads a bank file. The method returns a data object rather than a Stream, so the
        /// file arrives inside a JSON PayFileDownloadRep and is not streamed as a raw attachment. A
        /// client must therefore read the content out of the JSON before saving it.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "payfiledownload")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Pay File download", "Let you download bank file.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PayFileDownloadRep PayFileDownload(PAY.PayFileDownloadReq p_oDataReq);

        /// <summary>
        /// Sends one instant payment. The parameter is named p_oReq here rather than p_oDataReq,
        /// which changes nothing on the wire: with a Bare body the parameter name is not part of
        /// the JSON.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paypostunitinst")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Pay Post Unit Inst", "Let you send unitary payment instant.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PayPostUnitInstRep PayPostUnitInst(PAY.PayPostUnitInstReq p_oReq);

        /// <summary>
        /// Validates one instant payment, using the same binding as paypostunitinst but with its
        /// own request and reply types. The contract does not tie the two routes together, so any
        /// link between validation and posting is carried in the data.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "payvalidunitinst")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Pay Valid Unit Inst", "Let you valid unitary payment instant.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PayValidUnitInstRep PayValidUnitInst(PAY.PayValidUnitInstReq p_oReq);

        /// <summary>
        /// Lists the supported bank APIs. This POST has no parameters, so no request object is
        /// bound from the body and the call depends only on the route and the headers. The
        /// BankApiRep reply is written as the top-level JSON object.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "bankapilist")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Bank Api List", "Let you get all bank api supported.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.BankApiRep BankApiList();

        /// <summary>
        /// Starts the OAuth2 token setup for one bank API. As a GET it takes no body, and bank is
        /// bound from the last path segment: for example, GET initbankapitoken/abc under the
        /// service base address calls InitBankApiToken("abc"), after WCF unescapes the segment. The
        /// method returns void, so the HTTP reply carries no JSON object. Unlike the routes around
        /// it, it declares no Swagger header attributes, so the generated description lists no
        /// user, workgroup or token header for it.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "GET", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "initbankapitoken/{bank}")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Init Bank Api Token", "Let you init bank api token (oauth2).", null, null, null, false, null)]
        void InitBankApiToken(String bank);

        /// <summary>
        /// Manages the one-time password of a bank API. It has the same shape as InitBankApiToken:
        /// a GET with bank taken from the path, no body, a void reply and no Swagger header
        /// attributes. The attribute is written without parentheses, which C# treats the same as
        /// OperationContract().
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "managebankapiotp/{bank}")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Manage Bank Api Otp", "Let you manage bank api otp.", null, null, null, false, null)]
        void ManageBankApiOtp(String bank);

        /// <summary>
        /// Returns the job list for payments check. It is separate from payjoblist, with its own
        /// PaySecJobListReq and PaySecJobListRep types. The check-list routes that follow (flow
        /// request, flow response, delete, relaunch) work on jobs from this list.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paysecjoblist")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Pay Sec Job List", "Let you get job list for payments check.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PaySecJobListRep PaySecJobList(PAY.PaySecJobListReq p_oDataReq);

        /// <summary>
        /// Lists the transactions of one job. A Bare body can bind only one parameter, so the job
        /// id comes from the path, and idjob must keep the name of the {idjob} template variable
        /// for WCF to bind it. For example, POST paytrnlistbyjob/1234 gives idjob = "1234" as a
        /// string and deserializes the body into PayTrnListByJobReq.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paytrnlistbyjob/{idjob}")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Pay Trn List By Job", "Let you get transaction list for one job.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PayTrnListByJobRep PayTrnListByJob(string idjob, PAY.PayTrnListByJobReq p_oDataReq);

        /// <summary>
        /// Returns the JSON that produced the request of a payments check. It pairs with
        /// paysecjsonflowresp, which returns the JSON of the response. Each route has its own
        /// request and reply types.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paysecjsonflowreq")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Pay Sec Job Flow Request", "Let you get json that generate the request for payments check.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PaySecJsonFlowRequestRep PaySecJsonFlowRequest(PAY.PaySecJsonFlowRequestReq p_oDataReq);

        /// <summary>
        /// Returns the JSON that produced the response of a payments check. It is the counterpart
        /// of paysecjsonflowreq and is bound the same way: a bare PaySecJsonFlowResponseReq body in
        /// and a bare PaySecJsonFlowResponseRep out.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paysecjsonflowresp")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Pay Sec Json Flow Response", "Let you get json that generate the response for payments check.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PaySecJsonFlowResponseRep PaySecJsonFlowResponse(PAY.PaySecJsonFlowResponseReq p_oDataReq);

        /// <summary>
        /// Deletes a job from the payments check list. The job to delete is named in the bare
        /// PaySecJobDeleteReq body, since the route carries no path variable.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paysecjobdelete")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Pay Sec Job Delete", "Let you delete job from payments check list.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PaySecJobDeleteRep PaySecJobDelete(PAY.PaySecJobDeleteReq p_oDataReq);

        /// <summary>
        /// Relaunches a job from the payments check list. It differs from payjobrelaunch in route
        /// and in types, so a client must call the route that matches the list the job came from.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paysecjobrelaunch")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Pay Sec Job Relaunch", "Let you relaunch job from payments check list.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PaySecJobRelaunchRep PaySecJobRelaunch(PAY.PaySecJobRelaunchReq p_oDataReq);

        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paycopyrightsget")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Payment Copyrights Get", "Let you get copyrights option.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PayCopyrightsGetRep PayCopyrightsGet(PAY.PayCopyrightsGetReq p_oReq);

        /// <summary>
        /// Returns flow codes and budget codes. Like BankApiList, this POST takes no parameters, so
        /// no body is bound and the PrevisionFlowBudgetRep reply depends only on the route and the
        /// headers.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "previsionflowbudget")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Prevision flow and budget codes", "Let you get flow and budget codes.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PrevisionFlowBudgetRep PrevisionFlowBudget();

        /// <summary>
        /// Lists payment workflows. Together with the create, update, delete, activate and
        /// deactivate routes below, it forms the workflow management set. Each of these routes has
        /// its own request and reply types.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "workflowlist")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Payment Workflows List", "Let you get workflows list.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.WorkflowListRep WorkflowList(PAY.WorkflowListReq p_oReq);

        /// <summary>
        /// Creates a workflow from the definition carried in the bare WorkflowCreateReq body. The
        /// outcome comes back in WorkflowCreateRep.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "workflowcreate")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Payment Workflow Create", "Let you create a workflow.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.WorkflowCreateRep WorkflowCreate(PAY.WorkflowCreateReq p_oReq);

        /// <summary>
        /// Updates an existing workflow. Which workflow to change is identified inside the
        /// WorkflowUpdateReq body, because the route has no path variable.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "workflowupdate")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Payment Workflow Update", "Let you update a workflow.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.WorkflowUpdateRep WorkflowUpdate(PAY.WorkflowUpdateReq p_oReq);

        /// <summary>
        /// Deletes workflows. Per its Swagger description it takes a list of ids, so one call can
        /// remove several workflows through the WorkflowDeleteReq body.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "workflowdelete")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Payment Workflow Delete", "Let you delete a workflow id list.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.WorkflowDeleteRep WorkflowDelete(PAY.WorkflowDeleteReq p_oReq);

        /// <summary>
        /// Activates workflows, taking a list of ids in the WorkflowActivateReq body. It mirrors
        /// workflowdeactivate, which takes the same kind of list in its own request type.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "workflowactivate")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Payment Workflow Activate", "Let you activate a workflow id list.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.WorkflowActivateRep WorkflowActivate(PAY.WorkflowActivateReq p_oReq);

        /// <summary>
        /// Deactivates workflows, taking a list of ids in the WorkflowDeactivateReq body. It is the
        /// counterpart of workflowactivate.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "workflowdeactivate")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Payment Workflow Deactivate", "Let you deactivate a workflow id list.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.WorkflowDeactivateRep WorkflowDeactivate(PAY.WorkflowDeactivateReq p_oReq);

        /// <summary>
        /// Lists control processes. Together with the create, update, delete, activate, deactivate
        /// and monitoring routes below, it forms the control process set, built in the same pattern
        /// as the workflow routes.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ctrlproclist")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Payment Control process List", "Let you get control process list.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.CtrlprocListRep CtrlprocList(PAY.CtrlprocListReq p_oReq);

        /// <summary>
        /// Creates a control process from the bare CtrlprocCreateReq body. The outcome comes back
        /// in CtrlprocCreateRep.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ctrlproccreate")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Payment Control process Create", "Let you create a control process.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.CtrlprocCreateRep CtrlprocCreate(PAY.CtrlprocCreateReq p_oReq);

        /// <summary>
        /// Updates a control process. The target is identified inside CtrlprocUpdateReq, because
        /// the URI carries no id.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ctrlprocupdate")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Payment Control process Update", "Let you update a control process.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.CtrlprocUpdateRep CtrlprocUpdate(PAY.CtrlprocUpdateReq p_oReq);

        /// <summary>
        /// Deletes control processes from a list of ids given in the CtrlprocDeleteReq body.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ctrlprocdelete")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Payment Control process Delete", "Let you delete a control process id list.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.CtrlprocDeleteRep CtrlprocDelete(PAY.CtrlprocDeleteReq p_oReq);

        /// <summary>
        /// Activates control processes from a list of ids. It is the counterpart of
        /// ctrlprocdeactivate.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ctrlprocactivate")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Payment Control process Activate", "Let you activate a control process id list.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.CtrlprocActivateRep CtrlprocActivate(PAY.CtrlprocActivateReq p_oReq);

        /// <summary>
        /// Deactivates control processes from a list of ids given in the CtrlprocDeactivateReq
        /// body.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ctrlprocdeactivate")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Payment Control process Deactivate", "Let you deactivate a control process id list.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.CtrlprocDeactivateRep CtrlprocDeactivate(PAY.CtrlprocDeactivateReq p_oReq);

        /// <summary>
        /// Returns the monitoring of control processes, with any filter taken from the bare
        /// CtrlprocMonitoringReq body.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ctrlprocmonitoring")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Payment Control process Monitoring", "Let you get control process monitoring.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.CtrlprocMonitoringRep CtrlprocMonitoring(PAY.CtrlprocMonitoringReq p_oReq);

        /// <summary>
        /// Lists parent files for file management. The parent-file routes that take {fileid} (data
        /// list, child list) work on files from this list.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paymanagefileparentlist")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Payment Manage File Parent List", "Let you get parent file list for managing them.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PayManageFileParentListRep PayManageFileParentList(PAY.PayManageFileParentListReq p_oReq);

        /// <summary>
        /// Returns the data of one parent file. fileid is bound from the path, because a Bare body
        /// can fill only p_oReq. For example, POST paymanagefileparentdatalist/77 gives fileid =
        /// "77" as a string. The parameter name must keep matching the template variable for the
        /// binding to hold.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paymanagefileparentdatalist/{fileid}")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Payment Manage File Parent Data List", "Let you get parent file data list for managing them.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PayManageFileParentDataListRep PayManageFileParentDataList(string fileid, PAY.PayManageFileParentDataListReq p_oReq);

        /// <summary>
        /// Produces an edition of a file, which the Swagger description gives as a PDF. Because the
        /// reply is a data object sent as JSON, that document arrives inside
        /// PayManageFileEditionRep, not as a raw PDF response.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paymanagefileedition")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Payment Manage File Edition", "Let you get edit your file (pdf).", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PayManageFileEditionRep PayManageFileEdition(PAY.PayManageFileEditionReq p_oReq);

        /// <summary>
        /// Drops out a file. The file is named inside the PayManageFileDropOutReq body, since this
        /// route has no {fileid} segment, unlike the list routes around it.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paymanagefiledropout")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Payment Manage File Drop Out", "Let you drop out a file.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PayManageFileDropOutRep PayManageFileDropOut(PAY.PayManageFileDropOutReq p_oReq);

        /// <summary>
        /// Generates a link file. It pairs with paymanagefiledellinkfile, which deletes one, and
        /// with paymanagefileendworkflowlinkfile, which ends its workflow.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paymanagegenlinkfile")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Payment Manage Gen Link File", "Let you generate a link file.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PayManageGenLinkFileRep PayManageGenLinkFile(PAY.PayManageGenLinkFileReq p_oReq);

        /// <summary>
        /// Ends the workflow of a given file. The file is identified in the body, not in the path.
        /// The link-file variant of this action uses a separate route and separate types.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paymanagefileendworkflow")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Payment Manage File End Workflow", "Let you end the workflow for given file.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PayManageFileEndWorkFlowRep PayManageFileEndWorkFlow(PAY.PayManageFileEndWorkFlowReq p_oReq);

        /// <summary>
        /// Returns the child files of one parent file. fileid comes from the path and the body
        /// fills PayManageFileChildListReq. For example, POST paymanagefilechildlist/77 lists the
        /// children of the parent whose id the client passed as "77".
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paymanagefilechildlist/{fileid}")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Payment Manage File Child List", "Let you get child file list for managing them.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PayManageFileChildListRep PayManageFileChildList(string fileid, PAY.PayManageFileChildListReq p_oReq);

        /// <summary>
        /// Deletes a link file. Its Swagger description says this reinitializes the transactions.
        /// It works on the link files produced by paymanagegenlinkfile.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paymanagefiledellinkfile")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Payment Manage File Del Link File", "Let you delete the link file (reinit trn).", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PayManageFileDelLinkFileRep PayManageFileDelLinkFile(PAY.PayManageFileDelLinkFileReq p_oReq);

        /// <summary>
        /// Ends the workflow of a link file. It has the same shape as paymanagefileendworkflow, but
        /// its own route and types.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paymanagefileendworkflowlinkfile")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Payment Manage File End Workflow Link File", "Let you end the workflow for given link file.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PayManageFileEndWorkFlowLinkFileRep PayManageFileEndWorkFlowLinkFile(PAY.PayManageFileEndWorkFlowLinkFileReq p_oReq);

        /// <summary>
        /// Modifies the data of a file, with the changes carried in the bare
        /// PayManageFileModifDataReq body. It pairs with paymanagefilereinitdata, which
        /// reinitializes that data.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paymanagefilemodifdata")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Payment Manage File Modif Data", "Let you modificate data of file.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PayManageFileModifDataRep PayManageFileModifData(PAY.PayManageFileModifDataReq p_oReq);

        /// <summary>
        /// Reinitializes the data of a file. It is the counterpart of paymanagefilemodifdata.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paymanagefilereinitdata")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Payment Manage File Reinit Data", "Let you reinitialize data of file.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PayManageFileReinitDataRep PayManageFileReinitData(PAY.PayManageFileReinitDataReq p_oReq);

        /// <summary>
        /// Adds a file to the signing book. The file to add travels inside the
        /// PayManageFileAddFileReq body.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paymanagefileaddfile")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Payment Manage File Add File", "Let you add file to signing book.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PayManageFileAddFileRep PayManageFileAddFile(PAY.PayManageFileAddFileReq p_oReq);

        /// <summary>
        /// Checks the antifraud result for one file. The file is named in the body, and the result
        /// comes back in PayManageFileCheckAfRep.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paymanagefilecheckaf")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Payment Manage File Check Af", "Let you check antifraude result for one file.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        PAY.PayManageFileCheckAfRep PayManageFileCheckAf(PAY.PayManageFileCheckAfReq p_oReq);

        /// <summary>
        /// Returns saved views and filters. The request and reply types come from
        /// Sage.SCDTSCommonLib and are reached through the SCDTSCommonLib alias declared at the
        /// top. Removing that alias would stop the "SCDTSCommonLib." prefixes on these four
        /// operations from resolving. The route and Swagger summary share the same string.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paylistcustomlist")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("paylistcustomlist", "Let you get view and filter lists.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        SCDTSCommonLib.ListCustomListRep ListCustomList(SCDTSCommonLib.ListCustomListReq p_oReq);

        /// <summary>
        /// Saves a view or a filter, using the shared ListCustomSaveReq and ListCustomSaveRep types
        /// instead of types from PAY.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paylistcustomsave")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("paylistcustomsave", "Let you save a view or a filter.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        SCDTSCommonLib.ListCustomSaveRep ListCustomSave(SCDTSCommonLib.ListCustomSaveReq p_oReq);

        /// <summary>
        /// Deletes a view or a filter. It has the same binding as the other list-custom routes: one
        /// bare JSON body in and one bare JSON object out.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paylistcustomdelete")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("paylistcustomdelete", "Let you delete a view or a filter.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        SCDTSCommonLib.ListCustomDeleteRep ListCustomDelete(SCDTSCommonLib.ListCustomDeleteReq p_oReq);

        /// <summary>
        /// Saves the selection of a view or a filter. This is the last of the four list-custom
        /// routes that use the shared library types.
        /// </summary>
        [OperationContract()]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paylistcustomselsave")]
        [CorsEnabledService.CorsEnabled]
        [SwaggerWcf.Attributes.SwaggerWcfPath("paylistcustomselsave", "Let you save selection of a view or a filter.", null, null, null, false, null)]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        SCDTSCommonLib.ListCustomSelSaveRep ListCustomSelSave(SCDTSCommonLib.ListCustomSelSaveReq p_oReq);
    }
}

/*
 * Declares the transport back end's HTTP JSON surface as one WCF service contract. The web
 * dispatcher reaches each operation by a POST to its UriTemplate, deserializes the JSON body
 * straight into the operation's single request parameter, calls the implementation, and serializes
 * the returned reply object back as JSON. Regions group the operations by area: communication and
 * statement history, banking contracts, dashboards, communication jobs, referential administration
 * (clients, services, partners, contracts with their EBICS, calendar, BTF and script settings),
 * configuration, messages, exits, interfaces, history, logs, purge, help, inbox and monitor
 * control. Request and reply types come from the TRANSPORT and BCPADMIN groups, and many
 * administrative writes answer with the shared BCPADMIN.ErrorRep. Every operation repeats the same
 * Swagger header block and the CorsEnabled marker, so a new operation should copy the whole
 * attribute stack.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using CorsEnabledService;
using SwaggerWcf.Attributes;
using TorsaTo.BCPADMIN;

namespace TorsaTo
{
    /// <summary>
    /// Makes the interface a WCF contract: only members tagged OperationContract are exposed, and
    /// their WebInvoke attributes bind each one to a REST route. WCF builds its table of URI
    /// templates when the service host opens, and two operations with the same method and an
    /// equivalent template make that step fail. Keep every UriTemplate unique when adding or
    /// renaming routes, since all operations here share POST. The only route with a variable
    /// segment is trsprtcomlist/{type}. There the segment is bound to the string parameter and the
    /// body to the request object, which Bare style allows because only one parameter comes from
    /// the body.
    /// </summary>
    [ServiceContract]
    public interface ITRANSPORT
    {
        #region COMMUNICATION LIST

        // ecoute les communications
        [OperationContract]
        [SwaggerWcfPath("Communication List", "Let you get all communication list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtcomlist/{type}")]
        [CorsEnabled]
        TRANSPORT.TrsprtComListRep TrsprtComList(string type, TRANSPORT.TrsprtComListReq p_oReq);

        // liste historique paiements
        [OperationContract]
        [SwaggerWcfPath("Payment history List", "Let you get payment history list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "hstpaylist")]
        [CorsEnabled]
        TRANSPORT.HstPayListRep HstPayList(TRANSPORT.HstPayListReq p_oReq);

        // liste historique remises
        [OperationContract]
        [SwaggerWcfPath("Payment remittances List", "Let you get payment remittances list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "hstpayremlist")]
        [CorsEnabled]
        TRANSPORT.HstPayRemListRep HstPayRemList(TRANSPORT.HstPayRemListReq p_oReq);

        // liste historique transactions paiements
        [OperationContract]
        [SwaggerWcfPath("Payment transactions List", "Let you get payment transactions list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "hstpaytrnlist")]
        [CorsEnabled]
        TRANSPORT.HstPayTrnListRep HstPayTrnList(TRANSPORT.HstPayTrnListReq p_oReq);

        // liste historique relevés
        [OperationContract]
        [SwaggerWcfPath("Statement history List", "Let you get statement history list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "hststmtlist")]
        [CorsEnabled]
        TRANSPORT.HstStmtListRep HstStmtList(TRANSPORT.HstStmtListReq p_oReq);

        // liste historique fichiers relevés
        [OperationContract]
        [SwaggerWcfPath("File statements List", "Let you get file statements list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "hststmtremlist")]
        [CorsEnabled]
        TRANSPORT.HstStmtRemListRep HstStmtRemList(TRANSPORT.HstStmtRemListReq p_oReq);

        // liste historique transactions relevés
        [OperationContract]
        [SwaggerWcfPath("Statement operations List", "Let you get statement operations list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "hststmttrnlist")]
        [CorsEnabled]
        TRANSPORT.HstStmtTrnListRep HstStmtTrnList(TRANSPORT.HstStmtTrnListReq p_oReq);

        // édition transfert
        [OperationContract]
        [SwaggerWcfPath("Edit transfer", "Let you edit transfer.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "hstedition")]
        [CorsEnabled]
        TRANSPORT.HstEditionRep HstEdition(TRANSPORT.HstEditionReq p_oReq);

        // relance en échec ou en attente
        [OperationContract]
        [SwaggerWcfPath("Relaunch failed or waiting transfers", "Let you relaunch failed or waiting transfers.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "hstrelaunch")]
        [CorsEnabled]
        TRANSPORT.HstRelaunchRep HstRelaunch(TRANSPORT.HstRelaunchReq p_oReq);
        #endregion

        #region BANKING CONTRACT

        /// <summary>
        /// Returns the banking contract list for the criteria in BankCntrListReq. With
        /// WebMessageBodyStyle.Bare, the client posts the request object itself as the JSON root,
        /// with no outer property named after the parameter. Likewise, the reply arrives as the
        /// bare BankCntrListRep object rather than wrapped in a result property.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("Bank Contract List", "Let you get bank contract list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "bankcntrlist")]
        [CorsEnabled]
        TRANSPORT.BankCntrListRep BankCntrList(TRANSPORT.BankCntrListReq p_oReq);

        /// <summary>
        /// Takes no parameter, so nothing from the body or the URI is bound, and a client may POST
        /// an empty body. The three headers declared above are listed as required only in the
        /// generated Swagger description. SwaggerWcf attributes document the API and check nothing
        /// at run time.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("Bank Contract Data", "Let you get bank contract data.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "bankcntrdata")]
        [CorsEnabled]
        TRANSPORT.BankCntrDataRep BankCntrData();

        /// <summary>
        /// Creates a banking contract from the JSON posted as BankCntrCreateReq and reports the
        /// outcome in BankCntrCreateRep. Like every route here it answers only POST, so a GET to
        /// bankcntrcreate does not match this operation.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("Create Banking Contract", "Let you create banking contract.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "bankcntrcreate")]
        [CorsEnabled]
        TRANSPORT.BankCntrCreateRep BankCntrCreate(TRANSPORT.BankCntrCreateReq p_oReq);

        /// <summary>
        /// Applies changes to an existing banking contract from BankCntrUpdateReq. The contract
        /// file sets no call order. Any need to fetch current values first through
        /// bankcntrupdategetdata is left to the client, which must then post the edited values
        /// here.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("Update Banking Contract", "Let you update banking contract.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "bankcntrupdate")]
        [CorsEnabled]
        TRANSPORT.BankCntrUpdateRep BankCntrUpdate(TRANSPORT.BankCntrUpdateReq p_oReq);

        /// <summary>
        /// Returns the data the Swagger text describes as needed for updating a banking contract,
        /// keyed by whatever BankCntrUpdateGetDataReq carries. It uses its own route and reply
        /// type, separate from the plain data call on bankcntrdata, which takes no request at all.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("Get Data For Updating Banking Contract", "Let you get data for updating banking contract.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "bankcntrupdategetdata")]
        [CorsEnabled]
        TRANSPORT.BankCntrUpdateGetDataRep BankCntrUpdateGetData(TRANSPORT.BankCntrUpdateGetDataReq p_oReq);

        /// <summary>
        /// Validates, or declines to validate, a list of banking contracts in one call, per its
        /// Swagger text. The list travels inside BankCntrValidReq, so the JSON root is an object
        /// holding the list, not a bare array.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("Bank Contract Validate", "Let you validate or not a list of contract.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "bankcntrvalid")]
        [CorsEnabled]
        TRANSPORT.BankCntrValidRep BankCntrValid(TRANSPORT.BankCntrValidReq p_oReq);

        /// <summary>
        /// Deletes a list of banking contracts in one request. As with the validation route, the
        /// items are wrapped in BankCntrDeleteReq, and the single BankCntrDeleteRep reply covers
        /// the whole batch rather than one reply per contract.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("Bank Contract Delete", "Let you delete a list of contract.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "bankcntrdelete")]
        [CorsEnabled]
        TRANSPORT.BankCntrDeleteRep BankCntrDelete(TRANSPORT.BankCntrDeleteReq p_oReq);
        #endregion

        #region DASHBOARD
        /// <summary>
        /// Lists dashboards without taking any input, so the reply can only depend on the headers
        /// and what the implementation looks up. In this region the Swagger summaries are the route
        /// names themselves, which the generated documentation shows as titles.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtboardlist", "Let you get dashboard list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtboardlist")]
        [CorsEnabled]
        TRANSPORT.TrsprtBoardListRep TrsprtBoardList();

        /// <summary>
        /// Creates a dashboard from TrsprtBoardCreateReq. Dashboard creation, update, deletion and
        /// layout each have a separate route and reply type, so a client calls them independently
        /// rather than through one save call.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtboardcreate", "Let you create a dashboard.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtboardcreate")]
        [CorsEnabled]
        TRANSPORT.TrsprtBoardCreateRep TrsprtBoardCreate(TRANSPORT.TrsprtBoardCreateReq p_oReq);

        /// <summary>
        /// Updates one dashboard from TrsprtBoardUpdateReq. Layout changes go through
        /// trsprtboardlayout instead, so a client that edits both content and arrangement makes two
        /// separate POSTs.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtboardupdate", "Let you update a dashboard.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtboardupdate")]
        [CorsEnabled]
        TRANSPORT.TrsprtBoardUpdateRep TrsprtBoardUpdate(TRANSPORT.TrsprtBoardUpdateReq p_oReq);

        /// <summary>
        /// Deletes one or more dashboards, as the plural in its Swagger text states. The targets
        /// are carried inside TrsprtBoardDeleteReq, and one TrsprtBoardDeleteRep answers for the
        /// whole request.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtboarddelete", "Let you delete dashboard(s).")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtboarddelete")]
        [CorsEnabled]
        TRANSPORT.TrsprtBoardDeleteRep TrsprtBoardDelete(TRANSPORT.TrsprtBoardDeleteReq p_oReq);

        /// <summary>
        /// Saves a dashboard layout, separately from the dashboard update route. The request type
        /// TrsprtBoardLayoutReq is distinct from TrsprtBoardUpdateReq, so JSON built for one will
        /// not bind field for field to the other unless the two types happen to share member names.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtboardlayout", "Let you update dashboard layout")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtboardlayout")]
        [CorsEnabled]
        TRANSPORT.TrsprtBoardLayoutRep TrsprtBoardLayout(TRANSPORT.TrsprtBoardLayoutReq p_oReq);

        /// <summary>
        /// Returns volume statistics for the dashboard, selected by the criteria in
        /// TrsprtBoardStatVolumeReq. It is read-only by its Swagger text, but it still uses POST
        /// like every other route, so its criteria travel in the body and not in a query string.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtboardstatvolume", "Let you get volume statistics.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtboardstatvolume")]
        [CorsEnabled]
        TRANSPORT.TrsprtBoardStatVolumeRep TrsprtBoardStatVolume(TRANSPORT.TrsprtBoardStatVolumeReq p_oReq);

        /// <summary>
        /// Returns graph statistics for the dashboard, under the same POST-with-body pattern as the
        /// volume statistics. Its request and reply types are separate from the volume ones, so a
        /// change to one statistics shape does not affect the other.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtboardstatgraph", "Let you get graph statistics.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtboardstatgraph")]
        [CorsEnabled]
        TRANSPORT.TrsprtBoardStatGraphRep TrsprtBoardStatGraph(TRANSPORT.TrsprtBoardStatGraphReq p_oReq);
        #endregion

        #region COMMUNICATION
        /// <summary>
        /// Returns the communication session list with no input bound from the request. A second
        /// session list exists at trsprtadmseslist, with a different route and a BCPADMIN reply
        /// type; the two are separate operations and are not aliases of each other.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtseslist", "Let you get Session list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtseslist")]
        [CorsEnabled]
        TRANSPORT.TrsprtSessionListRep TrsprtSessionList();

        /// <summary>
        /// Adds a communication job from TrsprtAddJobReq on route trsprtaddjob. Its Swagger summary
        /// text is not the route name, so look up this operation by its UriTemplate or method name
        /// rather than by the title shown in the documentation.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtseslist", "Let you add a job.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtaddjob")]
        [CorsEnabled]
        TRANSPORT.TrsprtAddJobRep TrsprtAddJob(TRANSPORT.TrsprtAddJobReq p_oReq);

        /// <summary>
        /// Sends a file through the communication layer, with the file details carried in
        /// TrsprtSendFileReq. Any file content must fit inside that JSON body, because the
        /// operation has no stream parameter.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("Send File", "Let you send file from communication.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtsendfile")]
        [CorsEnabled]
        TRANSPORT.TrsprtSendFileRep TrsprtSendFile(TRANSPORT.TrsprtSendFileReq p_oReq);

        /// <summary>
        /// Returns the status of a file being followed, identified through TrsprtFollowFileReq.
        /// This is a single request-reply exchange: the contract declares no callback or push, so a
        /// client watching progress has to post to this route again each time.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("Follow File", "Let you follow file status.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtfollowfile")]
        [CorsEnabled]
        TRANSPORT.TrsprtFollowFileRep TrsprtFollowFile(TRANSPORT.TrsprtFollowFileReq p_oReq);

        /// <summary>
        /// Returns a file received through communication, selected by TrsprtGetFileReceivedReq. The
        /// reply is serialized as JSON like every other reply, so any file content it carries
        /// travels inside the JSON object rather than as a raw download.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("Get File Received", "Let you get file received from communication.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtgetfilereceived")]
        [CorsEnabled]
        TRANSPORT.TrsprtGetFileReceivedRep TrsprtGetFileReceived(TRANSPORT.TrsprtGetFileReceivedReq p_oReq);
        #endregion

        #region ADMINISTRATION - REFERENTIAL

        #region Client
        /// <summary>
        /// Returns the referential client list for the filter in TrsprtAdmRefClientListReq. It
        /// opens the client section, which follows the list, create, update and delete pattern
        /// repeated for services, partners and contracts below.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefclientlist", "Let you get client list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefclientlist")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefClientListRep TrsprtAdmRefClientList(TRANSPORT.TrsprtAdmRefClientListReq p_oReq);

        /// <summary>
        /// Creates a referential client from TrsprtAdmRefClientCreateReq. The outcome comes back in
        /// TrsprtAdmRefClientCreateRep, not in the shared BCPADMIN.ErrorRep that many
        /// administrative writes further down return.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefclientcreate", "Let you create a client.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefclientcreate")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefClientCreateRep TrsprtAdmRefClientCreate(TRANSPORT.TrsprtAdmRefClientCreateReq p_oReq);

        /// <summary>
        /// Updates one referential client. It has its own request type rather than reusing the
        /// create type, so a field added to one is not automatically accepted by the other route.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefclientupdate", "Let you update a client.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefclientupdate")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefClientUpdateRep TrsprtAdmRefClientUpdate(TRANSPORT.TrsprtAdmRefClientUpdateReq p_oReq);

        /// <summary>
        /// Deletes a referential client, described in the singular. The target is identified inside
        /// TrsprtAdmRefClientDeleteReq, whose shape decides whether more than one client can be
        /// named.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefclientdelete", "Let you delete a client.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefclientdelete")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefClientDeleteRep TrsprtAdmRefClientDelete(TRANSPORT.TrsprtAdmRefClientDeleteReq p_oReq);
        #endregion

        #region SERVICE
        /// <summary>
        /// Returns the file or archive list belonging to a service. Which of the two kinds is
        /// listed is chosen inside TrsprtAdmRefServiceFilesReq, since the route itself is the same
        /// for both.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefservicefiles", "Let you get file or archive list for a service.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefservicefiles")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefServiceFilesRep TrsprtAdmRefServiceFiles(TRANSPORT.TrsprtAdmRefServiceFilesReq p_oReq);

        /// <summary>
        /// Edits one file or archive of a service. It pairs with the listing route above, whose
        /// entries identify what this request then targets.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefservicefileedit", "Let you edit file or archive for a service.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefservicefileedit")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefServiceFileEditRep TrsprtAdmRefServiceFileEdit(TRANSPORT.TrsprtAdmRefServiceFileEditReq p_oReq);

        /// <summary>
        /// Deletes or purges files or archives of a service. Both actions share this one route, so
        /// the choice between them is carried in TrsprtAdmRefServiceFileDeleteReq and not by
        /// separate URIs.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefservicefiledelete", "Let you delete or purge files or archives for a service.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefservicefiledelete")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefServiceFileDeleteRep TrsprtAdmRefServiceFileDelete(TRANSPORT.TrsprtAdmRefServiceFileDeleteReq p_oReq);

        /// <summary>
        /// Returns the referential service list for the criteria in TrsprtAdmRefServiceListReq. It
        /// is a separate operation from the configuration route trsprtadmconfservicelist, which
        /// takes no input and returns service settings rather than referential services.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefservicelist", "Let you get service list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefservicelist")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefServiceListRep TrsprtAdmRefServiceList(TRANSPORT.TrsprtAdmRefServiceListReq p_oReq);

        /// <summary>
        /// Creates a referential service from TrsprtAdmRefServiceCreateReq and answers with its own
        /// create reply type. Its files are then handled through the service file routes above.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefservicecreate", "Let you create a service.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefservicecreate")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefServiceCreateRep TrsprtAdmRefServiceCreate(TRANSPORT.TrsprtAdmRefServiceCreateReq p_oReq);

        /// <summary>
        /// Updates a referential service. Only the fields carried by TrsprtAdmRefServiceUpdateReq
        /// reach the implementation, because Bare binding maps the JSON root onto that one type.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefserviceupdate", "Let you update a service.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefserviceupdate")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefServiceUpdateRep TrsprtAdmRefServiceUpdate(TRANSPORT.TrsprtAdmRefServiceUpdateReq p_oReq);

        /// <summary>
        /// Deletes a referential service, identified inside TrsprtAdmRefServiceDeleteReq. It is a
        /// different operation from the file delete route, which removes a service's files or
        /// archives rather than the service itself.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefservicedelete", "Let you delete a service.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefservicedelete")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefServiceDeleteRep TrsprtAdmRefServiceDelete(TRANSPORT.TrsprtAdmRefServiceDeleteReq p_oReq);
        #endregion

        #region PARTNER
        /// <summary>
        /// Returns the referential partner list for the criteria in TrsprtAdmRefPartnerListReq. It
        /// opens the partner section, which follows the same four-route pattern as clients and
        /// services.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefpartnerlist", "Let you get partner list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefpartnerlist")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefPartnerListRep TrsprtAdmRefPartnerList(TRANSPORT.TrsprtAdmRefPartnerListReq p_oReq);

        /// <summary>
        /// Creates a referential partner from TrsprtAdmRefPartnerCreateReq, with a dedicated reply
        /// type for the result.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefpartnercreate", "Let you create a partner.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefpartnercreate")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefPartnerCreateRep TrsprtAdmRefPartnerCreate(TRANSPORT.TrsprtAdmRefPartnerCreateReq p_oReq);

        /// <summary>
        /// Updates a referential partner. The route name follows the shared trsprtadmref prefix
        /// plus entity plus verb naming, which keeps it distinct from the other update routes in
        /// the template table.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefpartnerupdate", "Let you update a partner.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefpartnerupdate")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefPartnerUpdateRep TrsprtAdmRefPartnerUpdate(TRANSPORT.TrsprtAdmRefPartnerUpdateReq p_oReq);

        /// <summary>
        /// Deletes a referential partner named in TrsprtAdmRefPartnerDeleteReq, answering with
        /// TrsprtAdmRefPartnerDeleteRep.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefpartnerdelete", "Let you delete a partner.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefpartnerdelete")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefPartnerDeleteRep TrsprtAdmRefPartnerDelete(TRANSPORT.TrsprtAdmRefPartnerDeleteReq p_oReq);
        #endregion
        #region CONTRACT

        /// <summary>
        /// Returns the referential contract list. The contract sub-areas that follow (protocol
        /// parameters, links, EBICS aliases and certificates, calendars, BTF, scripts and traces)
        /// each have their own routes, so this list is the entry point a client uses to find the
        /// contract they act on.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefcontractlist", "Let you get contract list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefcontractlist")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefContractListRep TrsprtAdmRefContractList(TRANSPORT.TrsprtAdmRefContractListReq p_oReq);

        /// <summary>
        /// Updates the protocol parameters of a contract, separately from the general contract
        /// update route. This lets a client change protocol settings without resending the whole
        /// contract.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefcontractprotocolupdate", "Let you update protocol params.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefcontractprotocolupdate")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefContractProtocolUpdateRep TrsprtAdmRefContractProtocolUpdate(TRANSPORT.TrsprtAdmRefContractProtocolUpdateReq p_oReq);

        /// <summary>
        /// Creates a link under a contract from TrsprtAdmRefContractLinkCreateReq. Links have their
        /// own create, update and delete trio, apart from the contract's own trio further down.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefcontractlinkcreate", "Let you create a link.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefcontractlinkcreate")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefContractLinkCreateRep TrsprtAdmRefContractLinkCreate(TRANSPORT.TrsprtAdmRefContractLinkCreateReq p_oReq);

        /// <summary>
        /// Updates an existing contract link. The link to change is identified in
        /// TrsprtAdmRefContractLinkUpdateReq, since the route carries no identifier segment.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefcontractlinkupdate", "Let you update a link.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefcontractlinkupdate")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefContractLinkUpdateRep TrsprtAdmRefContractLinkUpdate(TRANSPORT.TrsprtAdmRefContractLinkUpdateReq p_oReq);

        /// <summary>
        /// Removes a contract link on route trsprtadmrefcontractlinkdelete. Request and reply use
        /// the delete-specific types, and the method name and route are the reliable identifiers
        /// for this operation.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefcontractlinkdelete", "Let you update a link.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefcontractlinkdelete")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefContractLinkDeleteRep TrsprtAdmRefContractLinkDelete(TRANSPORT.TrsprtAdmRefContractLinkDeleteReq p_oReq);

        /// <summary>
        /// Creates a referential contract from TrsprtAdmRefContractCreateReq. The contract's
        /// sub-items (links, EBICS aliases, calendars, BTF, scripts) are added afterwards through
        /// their own routes; none of them are part of this request type's name.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefcontractcreate", "Let you create a contract.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefcontractcreate")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefContractCreateRep TrsprtAdmRefContractCreate(TRANSPORT.TrsprtAdmRefContractCreateReq p_oReq);

        /// <summary>
        /// Updates a referential contract as a whole. Protocol parameters have a dedicated update
        /// route, so it is the contents of TrsprtAdmRefContractUpdateReq that decide whether they
        /// can also change here.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefcontractupdate", "Let you update a contract.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefcontractupdate")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefContractUpdateRep TrsprtAdmRefContractUpdate(TRANSPORT.TrsprtAdmRefContractUpdateReq p_oReq);

        /// <summary>
        /// Deletes a referential contract identified in TrsprtAdmRefContractDeleteReq and reports
        /// the result in TrsprtAdmRefContractDeleteRep.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefcontractdelete", "Let you delete a contract.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefcontractdelete")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefContractDeleteRep TrsprtAdmRefContractDelete(TRANSPORT.TrsprtAdmRefContractDeleteReq p_oReq);
        #endregion

        #region EBICS ALIAS

        /// <summary>
        /// Creates an EBICS alias under a contract. Every EBICS alias route begins with
        /// trsprtadmrefcontractebicsalias, so alias and certificate operations sort together in the
        /// route table.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefcontractebicsaliascreate", "Let you create EBICS alias.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefcontractebicsaliascreate")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefContractEbicsAliasCreateRep TrsprtAdmRefContractEbicsAliasCreate(TRANSPORT.TrsprtAdmRefContractEbicsAliasCreateReq p_oReq);

        /// <summary>
        /// Updates an EBICS alias from TrsprtAdmRefContractEbicsAliasUpdateReq, with a dedicated
        /// reply type for the result.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefcontractebicsaliasupdate", "Let you update EBICS alias.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefcontractebicsaliasupdate")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefContractEbicsAliasUpdateRep TrsprtAdmRefContractEbicsAliasUpdate(TRANSPORT.TrsprtAdmRefContractEbicsAliasUpdateReq p_oReq);

        /// <summary>
        /// Deletes an EBICS alias. The certificate routes below also address aliases, so a client
        /// that deletes an alias should not go on to post certificate requests for it.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefcontractebicsaliasdelete", "Let you delete EBICS alias.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefcontractebicsaliasdelete")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefContractEbicsAliasDeleteRep TrsprtAdmRefContractEbicsAliasDelete(TRANSPORT.TrsprtAdmRefContractEbicsAliasDeleteReq p_oReq);

        /// <summary>
        /// Returns the EBICS version for an alias. It is a read operation, yet it uses POST like
        /// the rest of the contract, so the alias is identified in the JSON body.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefcontractebicsaliasgetversion", "Let you get EBICS version for an alias.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefcontractebicsaliasgetversion")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefContractEbicsAliasGetVersionRep TrsprtAdmRefContractEbicsAliasGetVersion(TRANSPORT.TrsprtAdmRefContractEbicsAliasGetVersionReq p_oReq);
        #endregion

        #region EBICS CERTIFICATE

        /// <summary>
        /// Starts EBICS certificate initialization for an alias. It is the first of the certificate
        /// routes; change, cancel, letter printing and bank key checks follow as separate POSTs.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefcontractebicsaliascertinit", "Let you init EBICS certs.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefcontractebicsaliascertinit")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefContractEbicsAliasCertInitRep TrsprtAdmRefContractEbicsAliasCertInit(TRANSPORT.TrsprtAdmRefContractEbicsAliasCertInitReq p_oReq);

        /// <summary>
        /// Changes the EBICS certificates of an alias, per its Swagger text. The contract file adds
        /// no ordering check against initialization, so any rule that the certificates must already
        /// exist belongs to the implementation.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefcontractebicsaliascertchange", "Let you change EBICS certs.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefcontractebicsaliascertchange")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefContractEbicsAliasCertChangeRep TrsprtAdmRefContractEbicsAliasCertChange(TRANSPORT.TrsprtAdmRefContractEbicsAliasCertChangeReq p_oReq);

        /// <summary>
        /// Cancels the EBICS certificates of an alias, carried in
        /// TrsprtAdmRefContractEbicsAliasCertCancelReq, with its own reply type for the outcome.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefcontractebicsaliascertcancel", "Let you cancel EBICS certs.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefcontractebicsaliascertcancel")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefContractEbicsAliasCertCancelRep TrsprtAdmRefContractEbicsAliasCertCancel(TRANSPORT.TrsprtAdmRefContractEbicsAliasCertCancelReq p_oReq);

        /// <summary>
        /// Produces the EBICS certificate initialization letter for printing. Whatever document
        /// content the reply holds is serialized as JSON, because ResponseFormat is JSON for this
        /// route as for all others.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefcontractebicsaliasprintcert", "Let you print EBICS cert initialization letter.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefcontractebicsaliasprintcert")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefContractEbicsAliasPrintCertRep TrsprtAdmRefContractEbicsAliasPrintCert(TRANSPORT.TrsprtAdmRefContractEbicsAliasPrintCertReq p_oReq);

        /// <summary>
        /// Checks the EBICS bank keys of an alias. It is separate from the fetch route below, so
        /// checking and retrieving the keys are two distinct requests with distinct reply types.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefcontractebicsaliascheckbankkeys", "Let you check EBICS bank keys.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefcontractebicsaliascheckbankkeys")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefContractEbicsAliasCheckBankKeysRep TrsprtAdmRefContractEbicsAliasCheckBankKeys(TRANSPORT.TrsprtAdmRefContractEbicsAliasCheckBankKeysReq p_oReq);

        /// <summary>
        /// Gets the EBICS bank keys for an alias. Deleting them is done elsewhere, on the
        /// communication configuration route trsprtadmconfcommsecureebicsdelete.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefcontractebicsaliasgetbankkeys", "Let you get EBICS bank keys.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefcontractebicsaliasgetbankkeys")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefContractEbicsAliasGetBankKeysRep TrsprtAdmRefContractEbicsAliasGetBankKeys(TRANSPORT.TrsprtAdmRefContractEbicsAliasGetBankKeysReq p_oReq);

        /// <summary>
        /// Returns EBICS request information for an alias, to view only according to its Swagger
        /// summary. The request type decides which information is returned.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefcontractebicsaliasinforequest", "Let you view EBICS request information.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefcontractebicsaliasinforequest")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefContractEbicsAliasInfoRequestRep TrsprtAdmRefContractEbicsAliasInfoRequest(TRANSPORT.TrsprtAdmRefContractEbicsAliasInfoRequestReq p_oReq);
        #endregion

        #region CONTRACT CALENDAR

        /// <summary>
        /// Creates a calendar attached to a contract. Contract calendars have only create, update
        /// and delete routes here; a calendar list for a session is served separately by
        /// trsprtadmsescallist.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefcontractcalendarcreate", "Let you create a contract calendar.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefcontractcalendarcreate")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefContractCalendarCreateRep TrsprtAdmRefContractCalendarCreate(TRANSPORT.TrsprtAdmRefContractCalendarCreateReq p_oReq);

        /// <summary>
        /// Updates a contract calendar described by TrsprtAdmRefContractCalendarUpdateReq and
        /// answers with a dedicated reply type.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefcontractcalendarupdate", "Let you update a contract calendar.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefcontractcalendarupdate")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefContractCalendarUpdateRep TrsprtAdmRefContractCalendarUpdate(TRANSPORT.TrsprtAdmRefContractCalendarUpdateReq p_oReq);

        /// <summary>
        /// Deletes a contract calendar. As elsewhere, the item to delete is named in the body
        /// because no route in this contract carries an identifier in its URI.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefcontractcalendardelete", "Let you delete a contract calendar.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefcontractcalendardelete")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefContractCalendarDeleteRep TrsprtAdmRefContractCalendarDelete(TRANSPORT.TrsprtAdmRefContractCalendarDeleteReq p_oReq);
        #endregion

        #region EBICS BTF
        /// <summary>
        /// Creates an EBICS business transaction format on a contract. BTF entries are managed
        /// through this create, update and delete trio, apart from the EBICS alias routes.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefcontractebicsbtfcreate", "Let you create a business transaction format for EBICS.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefcontractebicsbtfcreate")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefContractEbicsBtfCreateRep TrsprtAdmRefContractEbicsBtfCreate(TRANSPORT.TrsprtAdmRefContractEbicsBtfCreateReq p_oReq);

        /// <summary>
        /// Updates an EBICS business transaction format from TrsprtAdmRefContractEbicsBtfUpdateReq.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefcontractebicsbtfupdate", "Let you update a business transaction format for EBICS.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefcontractebicsbtfupdate")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefContractEbicsBtfUpdateRep TrsprtAdmRefContractEbicsBtfUpdate(TRANSPORT.TrsprtAdmRefContractEbicsBtfUpdateReq p_oReq);

        /// <summary>
        /// Deletes an EBICS business transaction format, returning
        /// TrsprtAdmRefContractEbicsBtfDeleteRep for the outcome.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefcontractebicsbtfdelete", "Let you delete a business transaction format for EBICS.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefcontractebicsbtfdelete")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefContractEbicsBtfDeleteRep TrsprtAdmRefContractEbicsBtfDelete(TRANSPORT.TrsprtAdmRefContractEbicsBtfDeleteReq p_oReq);
        #endregion

        #region CLASSIC SCRIPT

        /// <summary>
        /// Returns script data for a contract's classic script. It is the read half of the script
        /// section; saving and deleting use the two routes after it.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefcontractscriptdata", "Let you get script data.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefcontractscriptdata")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefContractScriptDataRep TrsprtAdmRefContractScriptData(TRANSPORT.TrsprtAdmRefContractScriptDataReq p_oReq);

        /// <summary>
        /// Creates or updates a contract script through one route. The request has to carry enough
        /// for the implementation to tell a new script from an existing one, since there is no
        /// separate create route.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefcontractscriptsave", "Let you create or update a script.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefcontractscriptsave")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefContractScriptSaveRep TrsprtAdmRefContractScriptSave(TRANSPORT.TrsprtAdmRefContractScriptSaveReq p_oReq);

        /// <summary>
        /// Removes a contract script on route trsprtadmrefcontractscriptdelete, using the
        /// delete-specific request and reply types.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefcontractscriptdelete", "Let you update a script.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefcontractscriptdelete")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefContractScriptDeleteRep TrsprtAdmRefContractScriptDelete(TRANSPORT.TrsprtAdmRefContractScriptDeleteReq p_oReq);
        #endregion

        #region EBICS VIEW TRACE FILE

        /// <summary>
        /// Returns the EBICS trace file for viewing. A separate history trace route,
        /// trsprtadmhsttrace, has different BCPADMIN types and is a different operation.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmrefcontractebicsviewtrace", "Let you view EBICS trace file.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmrefcontractebicsviewtrace")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmRefContractEbicsViewTraceRep TrsprtAdmRefContractEbicsViewTrace(TRANSPORT.TrsprtAdmRefContractEbicsViewTraceReq p_oReq);
        #endregion
        #endregion

        #region ADMINISTRATION - CONFIGURATION PARAMETERS

        /// <summary>
        /// Returns the general and authentication settings together, with no input. Saving is split
        /// in two: general settings and authentication settings each have their own save route.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfparamslist", "Let you get general and authentication settings.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfparamslist")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfParamsListRep TrsprtAdmConfParamsList();

        /// <summary>
        /// Saves the general settings only. Authentication settings go through
        /// trsprtadmconfparamsauthenticationsave, so one screen that edits both needs two POSTs.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfparamsgeneralsave", "Let you save general settings.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfparamsgeneralsave")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfParamsGeneralSaveRep TrsprtAdmConfParamsGeneralSave(TRANSPORT.TrsprtAdmConfParamsGeneralSaveReq p_oReq);

        /// <summary>
        /// Saves the authentication settings from TrsprtAdmConfParamsAuthenticationSaveReq,
        /// independently of the general settings save.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfparamsauthenticationsave", "Let you save authentication settings.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfparamsauthenticationsave")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfParamsAuthenticationSaveRep TrsprtAdmConfParamsAuthenticationSave(TRANSPORT.TrsprtAdmConfParamsAuthenticationSaveReq p_oReq);
        #endregion

        #region ADMINISTRATION - CONFIGURATION SERVICE
        /// <summary>
        /// Returns the service configuration settings without taking input. Unlike the referential
        /// service list, nothing in the request narrows what comes back.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfservicelist", "Let you get service settings.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfservicelist")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfServiceListRep TrsprtAdmConfServiceList();

        /// <summary>
        /// Saves service configuration settings and answers with TrsprtAdmConfServiceSaveRep.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfservicesave", "Let you save service settings.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfservicesave")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfServiceSaveRep TrsprtAdmConfServiceSave(TRANSPORT.TrsprtAdmConfServiceSaveReq p_oReq);

        /// <summary>
        /// Returns the status of the communication monitor with no input. The monitor region near
        /// the end of the file exposes a status route as well, trsprtadmmonstatus, with a BCPADMIN
        /// reply type; the two are separate operations.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfservicestatus", "Let you get status of communication monitor.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfservicestatus")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfServiceStatusRep TrsprtAdmConfServiceStatus();

        /// <summary>
        /// Starts the communication monitor and returns only the shared BCPADMIN.ErrorRep. It has
        /// no request body. A second start route, trsprtadmmonstart, exists in the monitor region,
        /// and each is bound to its own implementation method.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfservicestart", "Let you start communication monitor.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfservicestart")]
        [CorsEnabled]
        BCPADMIN.ErrorRep TrsprtAdmConfServiceStart();

        /// <summary>
        /// Stops the communication monitor, mirroring the start route above, with no input and a
        /// BCPADMIN.ErrorRep result. It is paired with trsprtadmmonstop in the monitor region.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfservicestop", "Let you stop communication monitor.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfservicestop")]
        [CorsEnabled]
        BCPADMIN.ErrorRep TrsprtAdmConfServiceStop();
        #endregion

        #region ADMINISTRATION - CONFIGURATION COMMUNICATION

        /// <summary>
        /// Returns the communication configuration settings without input. The protocol, network,
        /// EBICS, SFTP, X.509, OCSP, CRL and swift bank routes below each save or delete one part
        /// of that configuration.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommlist", "Let you get communication settings.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommlist")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommListRep TrsprtAdmConfCommList();

        /// <summary>
        /// Saves a protocol device, one create-or-update route rather than separate ones, with the
        /// device described in TrsprtAdmConfCommProtocolSaveReq.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommprotocolsave", "Let you save protocol device.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommprotocolsave")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommProtocolSaveRep TrsprtAdmConfCommProtocolSave(TRANSPORT.TrsprtAdmConfCommProtocolSaveReq p_oReq);

        /// <summary>
        /// Deletes a protocol device, returning the dedicated delete reply type.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommprotocoldelete", "Let you delete protocol device.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommprotocoldelete")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommProtocolDeleteRep TrsprtAdmConfCommProtocolDelete(TRANSPORT.TrsprtAdmConfCommProtocolDeleteReq p_oReq);

        /// <summary>
        /// Saves a network device, following the same single save route pattern as protocol
        /// devices.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommnetworksave", "Let you save network device.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommnetworksave")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommNetworkSaveRep TrsprtAdmConfCommNetworkSave(TRANSPORT.TrsprtAdmConfCommNetworkSaveReq p_oReq);

        /// <summary>
        /// Deletes a network device named in TrsprtAdmConfCommNetworkDeleteReq.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommnetworkdelete", "Let you delete network device.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommnetworkdelete")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommNetworkDeleteRep TrsprtAdmConfCommNetworkDelete(TRANSPORT.TrsprtAdmConfCommNetworkDeleteReq p_oReq);

        /// <summary>
        /// Saves the setting that makes EBICS use OpenSSL, per its Swagger text. The route and type
        /// names carry the OpenSSL spelling in mixed case, while the UriTemplate is all lower case.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommsecureebicsopenssl", "Let you save EBICS use openssl.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommsecureebicsopenssl")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommSecureEbicsOpenSSLRep TrsprtAdmConfCommSecureEbicsOpenSSL(TRANSPORT.TrsprtAdmConfCommSecureEbicsOpenSSLReq p_oReq);

        /// <summary>
        /// Deletes EBICS bank keys from the secure communication settings. This differs from the
        /// per-alias bank key routes, which check and fetch keys rather than remove them.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommsecureebicsdelete", "Let you delete EBICS bank keys.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommsecureebicsdelete")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommSecureEbicsDeleteRep TrsprtAdmConfCommSecureEbicsDelete(TRANSPORT.TrsprtAdmConfCommSecureEbicsDeleteReq p_oReq);

        /// <summary>
        /// Turns the SFTP server on or off through an update route. The on or off choice is carried
        /// in TrsprtAdmConfCommSecureSftpUpdateReq, so there is no separate enable or disable URI.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommsecuresftpupdate", "Let you activate or deactivate SFTP server.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommsecuresftpupdate")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommSecureSftpUpdateRep TrsprtAdmConfCommSecureSftpUpdate(TRANSPORT.TrsprtAdmConfCommSecureSftpUpdateReq p_oReq);

        /// <summary>
        /// Deletes the SFTP server on route trsprtadmconfcommsecuresftpdelete. Its Swagger summary
        /// drops the trsprt prefix, so the generated documentation title does not match the
        /// UriTemplate exactly.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("admconfcommsecuresftpdelete", "Let you delete SFTP server.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommsecuresftpdelete")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommSecureSftpDeleteRep TrsprtAdmConfCommSecureSftpDelete(TRANSPORT.TrsprtAdmConfCommSecureSftpDeleteReq p_oReq);

        /// <summary>
        /// Returns the thumbprint of the SFTP public key. It is a read done by POST, with any
        /// selection in TrsprtAdmConfCommSecureSftpThumbprintReq.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommsecuresftpthumbprint", "Let you get SFTP public key thumbprint.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommsecuresftpthumbprint")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommSecureSftpThumbprintRep TrsprtAdmConfCommSecureSftpThumbprint(TRANSPORT.TrsprtAdmConfCommSecureSftpThumbprintReq p_oReq);

        /// <summary>
        /// Generates a self-signed X.509 certificate. The X.509 routes that follow cover checking
        /// and importing a certificate file, generating a request, and deleting, validating and
        /// viewing certificates.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommsecurex509autosignedgenerate", "Let you generate autosigned certificate.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommsecurex509autosignedgenerate")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommSecureX509AutoSignedGenerateRep TrsprtAdmConfCommSecureX509AutoSignedGenerate(TRANSPORT.TrsprtAdmConfCommSecureX509AutoSignedGenerateReq p_oReq);

        /// <summary>
        /// Checks a certificate file before import. The import itself is the next route, so a
        /// client can run this check and then post the import as a second step; the contract does
        /// not require that order.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommsecurex509insertcertcheck", "Let you check certificate file.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommsecurex509insertcertcheck")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommSecureX509InsertCertCheckRep TrsprtAdmConfCommSecureX509InsertCertCheck(TRANSPORT.TrsprtAdmConfCommSecureX509InsertCertCheckReq p_oReq);

        /// <summary>
        /// Imports a certificate file. The file content can only arrive inside the JSON request
        /// object, since the operation has no stream parameter.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommsecurex509insertcertimport", "Let you import certificate file.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommsecurex509insertcertimport")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommSecureX509InsertCertImportRep TrsprtAdmConfCommSecureX509InsertCertImport(TRANSPORT.TrsprtAdmConfCommSecureX509InsertCertImportReq p_oReq);

        /// <summary>
        /// Generates a certificate request from TrsprtAdmConfCommSecureX509RequestGenerateReq and
        /// returns the result as JSON.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommsecurex509requestgenerate", "Let you generate certificate request.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommsecurex509requestgenerate")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommSecureX509RequestGenerateRep TrsprtAdmConfCommSecureX509RequestGenerate(TRANSPORT.TrsprtAdmConfCommSecureX509RequestGenerateReq p_oReq);

        /// <summary>
        /// Deletes one or more certificates in a single call, per its Swagger text. The items are
        /// carried inside the request object and not as a bare JSON array.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommsecurex509certdelete", "Let you delete certificate(s).")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommsecurex509certdelete")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommSecureX509CertDeleteRep TrsprtAdmConfCommSecureX509CertDelete(TRANSPORT.TrsprtAdmConfCommSecureX509CertDeleteReq p_oReq);

        /// <summary>
        /// Validates a certificate named in TrsprtAdmConfCommSecureX509CertValidateReq, with a
        /// dedicated reply type for the verdict.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommsecurex509certvalidate", "Let you validate a certificate.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommsecurex509certvalidate")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommSecureX509CertValidateRep TrsprtAdmConfCommSecureX509CertValidate(TRANSPORT.TrsprtAdmConfCommSecureX509CertValidateReq p_oReq);

        /// <summary>
        /// Returns a certificate's details for viewing. It is read-only by its description, but it
        /// still uses POST with a JSON body.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommsecurex509certview", "Let you view a certificate.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommsecurex509certview")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommSecureX509CertViewRep TrsprtAdmConfCommSecureX509CertView(TRANSPORT.TrsprtAdmConfCommSecureX509CertViewReq p_oReq);

        /// <summary>
        /// Creates a CRL authority under the X.509 options. CRL authorities have their own create,
        /// update and delete trio, apart from the OCSP server and OCSP authority routes.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommsecurex509optionscrlcreate", "Let you create a crl authority.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommsecurex509optionscrlcreate")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommSecureX509OptionsCrlCreateRep TrsprtAdmConfCommSecureX509OptionsCrlCreate(TRANSPORT.TrsprtAdmConfCommSecureX509OptionsCrlCreateReq p_oReq);

        /// <summary>
        /// Updates a CRL authority described in TrsprtAdmConfCommSecureX509OptionsCrlUpdateReq.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommsecurex509optionscrlupdate", "Let you update a crl authority.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommsecurex509optionscrlupdate")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommSecureX509OptionsCrlUpdateRep TrsprtAdmConfCommSecureX509OptionsCrlUpdate(TRANSPORT.TrsprtAdmConfCommSecureX509OptionsCrlUpdateReq p_oReq);

        /// <summary>
        /// Deletes one or more CRL authorities, returning one reply for the batch.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommsecurex509optionscrldelete", "Let you delete crl authority(ies).")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommsecurex509optionscrldelete")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommSecureX509OptionsCrlDeleteRep TrsprtAdmConfCommSecureX509OptionsCrlDelete(TRANSPORT.TrsprtAdmConfCommSecureX509OptionsCrlDeleteReq p_oReq);

        /// <summary>
        /// Creates an OCSP server. OCSP servers are managed here, and the authority routes below
        /// link servers to authorities through trsprtadmconfcommsecurex509ocspauthorityserver.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommsecurex509optionsocspservercreate", "Let you create an OCSP server.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommsecurex509optionsocspservercreate")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommSecureX509OptionsOcspServerCreateRep TrsprtAdmConfCommSecureX509OptionsOcspServerCreate(TRANSPORT.TrsprtAdmConfCommSecureX509OptionsOcspServerCreateReq p_oReq);

        /// <summary>
        /// Updates an OCSP server from TrsprtAdmConfCommSecureX509OptionsOcspServerUpdateReq.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommsecurex509optionsocspserverupdate", "Let you update an OCSP server.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommsecurex509optionsocspserverupdate")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommSecureX509OptionsOcspServerUpdateRep TrsprtAdmConfCommSecureX509OptionsOcspServerUpdate(TRANSPORT.TrsprtAdmConfCommSecureX509OptionsOcspServerUpdateReq p_oReq);

        /// <summary>
        /// Deletes one or more OCSP servers in one request. An authority may still name a server
        /// through the assignment route, and nothing in this contract ties the two operations
        /// together.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommsecurex509optionsocspserverdelete", "Let you delete OCSP server(s).")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommsecurex509optionsocspserverdelete")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommSecureX509OptionsOcspServerDeleteRep TrsprtAdmConfCommSecureX509OptionsOcspServerDelete(TRANSPORT.TrsprtAdmConfCommSecureX509OptionsOcspServerDeleteReq p_oReq);

        /// <summary>
        /// Saves the alert message of the X.509 options, with a dedicated request and reply pair.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommsecurex509optionssavealertmsg", "Let you save alert message.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommsecurex509optionssavealertmsg")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommSecureX509OptionsSaveAlertMsgRep TrsprtAdmConfCommSecureX509OptionsSaveAlertMsg(TRANSPORT.TrsprtAdmConfCommSecureX509OptionsSaveAlertMsgReq p_oReq);

        /// <summary>
        /// Creates an authority for OCSP. Unlike CRL authorities there is no update route for it;
        /// the server assignment and parameter routes below cover later changes.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommsecurex509ocspauthoritycreate", "Let you create an authority for OCSP.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommsecurex509ocspauthoritycreate")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommSecureX509OcspAuthorityCreateRep TrsprtAdmConfCommSecureX509OcspAuthorityCreate(TRANSPORT.TrsprtAdmConfCommSecureX509OcspAuthorityCreateReq p_oReq);

        /// <summary>
        /// Deletes one or more OCSP authorities named in
        /// TrsprtAdmConfCommSecureX509OcspAuthorityDeleteReq.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommsecurex509ocspauthoritydelete", "Let you delete authory(ies) for OCSP.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommsecurex509ocspauthoritydelete")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommSecureX509OcspAuthorityDeleteRep TrsprtAdmConfCommSecureX509OcspAuthorityDelete(TRANSPORT.TrsprtAdmConfCommSecureX509OcspAuthorityDeleteReq p_oReq);

        /// <summary>
        /// Assigns an OCSP server to an authority, so both must already exist for the assignment to
        /// refer to them. The request carries the pairing.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommsecurex509ocspauthorityserver", "Let you assign an OCSP server to an authority.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommsecurex509ocspauthorityserver")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommSecureX509OcspAuthorityServerRep TrsprtAdmConfCommSecureX509OcspAuthorityServer(TRANSPORT.TrsprtAdmConfCommSecureX509OcspAuthorityServerReq p_oReq);

        /// <summary>
        /// Updates the OCSP parameters, separately from the server and authority routes, with its
        /// own request and reply types.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommsecurex509ocspparamsupdate", "Let you update OCSP params.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommsecurex509ocspparamsupdate")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommSecureX509OcspParamsUpdateRep TrsprtAdmConfCommSecureX509OcspParamsUpdate(TRANSPORT.TrsprtAdmConfCommSecureX509OcspParamsUpdateReq p_oReq);

        /// <summary>
        /// Reinitializes the swift bank list. It binds no request at all, so every call is the same
        /// regardless of what the client posts.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommswiftbankreinit", "Let you reinit swift bank list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommswiftbankreinit")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommSwiftBankReinitRep TrsprtAdmConfCommSwiftBankReinit();

        /// <summary>
        /// Creates a swift bank entry from TrsprtAdmConfCommSwiftBankCreateReq.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommswiftbankcreate", "Let you create a swift bank.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommswiftbankcreate")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommSwiftBankCreateRep TrsprtAdmConfCommSwiftBankCreate(TRANSPORT.TrsprtAdmConfCommSwiftBankCreateReq p_oReq);

        /// <summary>
        /// Updates a swift bank entry; the one to update is identified inside the request.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommswiftbankupdate", "Let you update a swift bank.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommswiftbankupdate")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommSwiftBankUpdateRep TrsprtAdmConfCommSwiftBankUpdate(TRANSPORT.TrsprtAdmConfCommSwiftBankUpdateReq p_oReq);

        /// <summary>
        /// Deletes one or more swift bank entries in one call, answered by
        /// TrsprtAdmConfCommSwiftBankDeleteRep.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmconfcommswiftbankdelete", "Let you delete swift bank(s).")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmconfcommswiftbankdelete")]
        [CorsEnabled]
        TRANSPORT.TrsprtAdmConfCommSwiftBankDeleteRep TrsprtAdmConfCommSwiftBankDelete(TRANSPORT.TrsprtAdmConfCommSwiftBankDeleteReq p_oReq);
        #endregion

        #region ADMIN - COPYRIGHTS
        [OperationContract]
        [SwaggerWcfPath("trsprtcopyrightsget", "Let you get copyrights option.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtcopyrightsget")]
        [CorsEnabled]
        TRANSPORT.TrsprtCopyrightsGetRep TrsprtCopyrightsGet(TRANSPORT.TrsprtCopyrightsGetReq p_oReq);
        #endregion

        #region ADMINISTRATION - SESSION

        /// <summary>
        /// Takes no input and returns the reply the Swagger text ties to opening another
        /// application with single sign-on. Its route has no trsprt prefix, unlike most routes
        /// here.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("Redirect To XrtEbanking", "Let you open XRTEbanking with SSO.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "redirecttoxrtebanking")]
        [CorsEnabled]
        TRANSPORT.RedirectToXrtEbankingRep RedirectToXrtEbanking();

        /// <summary>
        /// Returns the administrative session list as BCPADMIN.SessionListRep. It is the admin
        /// counterpart of trsprtseslist, which returns a TRANSPORT reply; clients must not assume
        /// the two reply shapes match.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmseslist", "Let you get Session list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmseslist")]
        [CorsEnabled]
        BCPADMIN.SessionListRep TrsprtAdmSessionList();

        /// <summary>
        /// Returns the forecast lists, flow and budget by its Swagger text, for the criteria in
        /// BCPADMIN.ForecastListsReq. It sits in the session region and answers on its own route.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmforecastlists", "Let you get forecast lists (flow,budget).")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmforecastlists")]
        [CorsEnabled]
        BCPADMIN.ForecastListsRep TrsprtAdmForecastLists(BCPADMIN.ForecastListsReq p_oReq);

        /// <summary>
        /// Returns the connection list filtered by BCPADMIN.ConnectionListReq.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmcnxlist", "Let you get connection list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmcnxlist")]
        [CorsEnabled]
        BCPADMIN.ConnectionListRep TrsprtAdmConnectionList(BCPADMIN.ConnectionListReq p_oReq);

        /// <summary>
        /// Returns the contract list used for selection, without input. It is separate from the
        /// inbox route that lists contracts for assignment, which takes a request and returns a
        /// different type.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmcntrsellist", "Let you get contract list for selection.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmcntrsellist")]
        [CorsEnabled]
        BCPADMIN.ContractSelectionListRep TrsprtAdmContractSelectionList();

        /// <summary>
        /// Returns the calendar list for one session, identified in
        /// BCPADMIN.SessionCalendarListReq.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmsescallist", "Let you get calendar list for a session.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmsescallist")]
        [CorsEnabled]
        BCPADMIN.SessionCalendarListRep TrsprtAdmSessionCalendarList(BCPADMIN.SessionCalendarListReq p_oReq);

        /// <summary>
        /// Returns the exit list for one session, the companion of the calendar list route above;
        /// both take a request that names the session.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmsesexitlist", "Let you get exit list for a session.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmsesexitlist")]
        [CorsEnabled]
        BCPADMIN.SessionExitListRep TrsprtAdmSessionExitList(BCPADMIN.SessionExitListReq p_oReq);

        /// <summary>
        /// Saves a session and reports only through BCPADMIN.ErrorRep, so a caller learns success
        /// or failure but gets no saved object back.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmsessave", "Let you save a session.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmsessave")]
        [CorsEnabled]
        BCPADMIN.ErrorRep TrsprtAdmSessionSave(BCPADMIN.SessionSaveReq p_oReq);

        /// <summary>
        /// Deletes a list of sessions in one request and answers with BCPADMIN.ErrorRep for the
        /// whole batch.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmsesdel", "Let you delete a session list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmsesdel")]
        [CorsEnabled]
        BCPADMIN.ErrorRep TrsprtAdmSessionDelete(BCPADMIN.SessionDeleteReq p_oReq);
        #endregion
        
        #region ADMIN - MESSAGE

        /// <summary>
        /// Returns the message list with no input. Saving and deleting messages, and managing the
        /// servers they use, have the routes that follow.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmmsglist", "Let you get message list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmmsglist")]
        [CorsEnabled]
        BCPADMIN.MessageListRep TrsprtAdmMessageList();

        /// <summary>
        /// Saves a message and returns only the shared BCPADMIN.ErrorRep.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmsavemsg", "Let you save message.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmsavemsg")]
        [CorsEnabled]
        BCPADMIN.ErrorRep TrsprtAdmSaveMessage(BCPADMIN.SaveMessageReq p_oReq);

        /// <summary>
        /// Deletes a list of messages carried inside BCPADMIN.DeleteMessageListReq; the server list
        /// delete route below instead takes a bare list.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmdelmsgs", "Let you delete message list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmdelmsgs")]
        [CorsEnabled]
        BCPADMIN.ErrorRep TrsprtAdmDeleteMessageList(BCPADMIN.DeleteMessageListReq p_oReq);

        /// <summary>
        /// Returns the list of servers used for messages, with no input bound from the request.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmsmeslist", "Let you get server (for messages) list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmsmeslist")]
        [CorsEnabled]
        BCPADMIN.ServerMessageListRep TrsprtAdmServerMessageList();

        /// <summary>
        /// Saves a message server and returns only the shared BCPADMIN.ErrorRep.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmsavesmes", "Let you save server (for messages).")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmsavesmes")]
        [CorsEnabled]
        BCPADMIN.ErrorRep TrsprtAdmSaveServerMessage(BCPADMIN.SaveServerMessageReq p_oReq);

        /// <summary>
        /// Deletes message servers. The parameter is a List, so under Bare binding the JSON body
        /// must be an array of DeleteServerMessageItem objects rather than an object holding one.
        /// This is the only List parameter here and the reason System.Collections.Generic is
        /// imported.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmdelsmes", "Let you delete servers (for messages).")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmdelsmes")]
        [CorsEnabled]
        BCPADMIN.ErrorRep TrsprtAdmDeleteServerMessageList(List<BCPADMIN.DeleteServerMessageItem> p_oReq);

        /// <summary>
        /// Tests the connection to a message server described in BCPADMIN.ServerMessageDiagReq. The
        /// result comes back as a dedicated diagnostic reply rather than BCPADMIN.ErrorRep.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmsmesdiag", "Let you test message server connection.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmsmesdiag")]
        [CorsEnabled]
        BCPADMIN.ServerMessageDiagRep TrsprtAdmServerMessageDiagnostic(BCPADMIN.ServerMessageDiagReq p_oReq);

        /// <summary>
        /// Returns the contact list without input. It sits with the message routes and is the last
        /// of them.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmcontactlist", "Let you get contact list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmcontactlist")]
        [CorsEnabled]
        BCPADMIN.ContactListRep TrsprtAdmContactList();
        #endregion

        #region ADMIN - EXIT

        /// <summary>
        /// Returns the exit list with no input. The exit routes that follow cover BFL projects, BFL
        /// testing, saving and deleting.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmexitlist", "Let you get exit list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmexitlist")]
        [CorsEnabled]
        BCPADMIN.ExitListRep TrsprtAdmExitList();

        /// <summary>
        /// Returns the BFL project list for exits, with no input.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmexitbfllist", "Let you get BFL project list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmexitbfllist")]
        [CorsEnabled]
        BCPADMIN.ExitProjectListRep TrsprtAdmExitProjectList();

        /// <summary>
        /// Runs a BFL treatment test from BCPADMIN.ExitBflTestReq and returns its own result type
        /// rather than BCPADMIN.ErrorRep.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmexitbfltest", "Let you test BFL treatment.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmexitbfltest")]
        [CorsEnabled]
        BCPADMIN.ExitBflTestRep TrsprtAdmExitBflTest(BCPADMIN.ExitBflTestReq p_oReq);

        /// <summary>
        /// Saves an exit and reports through BCPADMIN.ErrorRep only.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmexitsave", "Let you save exit.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmexitsave")]
        [CorsEnabled]
        BCPADMIN.ErrorRep TrsprtAdmExitSave(BCPADMIN.ExitSaveReq p_oReq);

        /// <summary>
        /// Deletes an exit named in BCPADMIN.ExitDeleteReq and answers with BCPADMIN.ErrorRep.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmexitdel", "Let you delete exit.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmexitdel")]
        [CorsEnabled]
        BCPADMIN.ErrorRep TrsprtAdmExitDelete(BCPADMIN.ExitDeleteReq p_oReq);
        #endregion

        #region ADMIN - INTERFACE

        /// <summary>
        /// Returns the interface list with no input. The file list route that follows takes a
        /// request naming what to list.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmintflist", "Let you get file list from interface.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmintflist")]
        [CorsEnabled]
        BCPADMIN.InterfaceListRep TrsprtAdmInterfaceList();

        /// <summary>
        /// Returns the files of an interface chosen in BCPADMIN.InterfaceFileListReq.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmintffilelist", "Let you get file list from interface.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmintffilelist")]
        [CorsEnabled]
        BCPADMIN.InterfaceFileListRep TrsprtAdmInterfaceFileList(BCPADMIN.InterfaceFileListReq p_oReq);

        /// <summary>
        /// Saves the output path of an interface, reporting through BCPADMIN.ErrorRep. A separate
        /// route checks whether a path is authorized, and this save operation does not call it.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmintfpathsave", "Let you save output path from interface.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmintfpathsave")]
        [CorsEnabled]
        BCPADMIN.ErrorRep TrsprtAdmInterfacePathSave(BCPADMIN.InterfacePathSaveReq p_oReq);

        /// <summary>
        /// Deletes all files of an interface in one call, with the interface chosen in
        /// BCPADMIN.InterfaceDeleteAllReq, and answers with BCPADMIN.ErrorRep.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmintfdelall", "Let you delete all files from interface.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmintfdelall")]
        [CorsEnabled]
        BCPADMIN.ErrorRep TrsprtAdmInterfaceDeleteAll(BCPADMIN.InterfaceDeleteAllReq p_oReq);

        /// <summary>
        /// Reports whether a path is authorized by the configuration file, per its Swagger text.
        /// The method name ends in Req even though it is the operation and not a type, so search
        /// for it by that exact name.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmintfdirvalid", "Let you verify if path is authorized by config file.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmintfdirvalid")]
        [CorsEnabled]
        BCPADMIN.InterfaceDirectoryValidRep TrsprtAdmInterfaceDirectoryValidReq(BCPADMIN.InterfaceDirectoryValidReq p_oReq);

        /// <summary>
        /// Generates a file from an interface and returns BCPADMIN.InterfaceGenerateRep, a
        /// dedicated type rather than the shared error reply.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmintfgen", "Let you generate file.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmintfgen")]
        [CorsEnabled]
        BCPADMIN.InterfaceGenerateRep TrsprtAdmInterfaceGenerate(BCPADMIN.InterfaceGenerateReq p_oReq);
        
        #endregion

        #region HISTORY

        /// <summary>
        /// Returns the event history list for the filter in BCPADMIN.HstListReq. The filter values
        /// it can use come from the route after it.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmhstlist", "Let you get event history list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmhstlist")]
        [CorsEnabled]
        BCPADMIN.HstListRep TrsprtAdmHstList(BCPADMIN.HstListReq p_oReq);

        /// <summary>
        /// Returns the available history filter values without input, which clients can use to
        /// build the request for the history list.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmhstfilters", "Let you get history filter values.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmhstfilters")]
        [CorsEnabled]
        BCPADMIN.AdmHistoryFiltersRep TrsprtAdmHistoryFilters();

        /// <summary>
        /// Returns EBICS PSR information for the entry named in BCPADMIN.EbicsPsrInfoReq.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmebicspsrinfo", "Let you get EBICS PSR.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmebicspsrinfo")]
        [CorsEnabled]
        BCPADMIN.EbicsPsrInfoRep TrsprtAdmEbicsPsrInfo(BCPADMIN.EbicsPsrInfoReq p_oReq);

        /// <summary>
        /// Purges history by the criteria in BCPADMIN.AdmHistoryListPurgeReq and answers only with
        /// BCPADMIN.ErrorRep.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmhstpurge", "Let you purge history.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmhstpurge")]
        [CorsEnabled]
        BCPADMIN.ErrorRep TrsprtAdmHistoryListPurge(BCPADMIN.AdmHistoryListPurgeReq p_oReq);

        /// <summary>
        /// Returns a trace file from the history, selected through BCPADMIN.AdmHistoryTraceFileReq;
        /// its content travels inside the JSON reply.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmhsttrace", "Let you get trace file.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmhsttrace")]
        [CorsEnabled]
        BCPADMIN.AdmHistoryTraceFileRep TrsprtAdmHistoryTraceFile(BCPADMIN.AdmHistoryTraceFileReq p_oReq);
        #endregion

        #region ADMINISTRATION - LOG
        /// <summary>
        /// Returns the event log list for the filter in BCPADMIN.LogListReq, under the same list,
        /// filters and purge pattern as history.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmloglist", "Let you get event log list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmloglist")]
        [CorsEnabled]
        BCPADMIN.LogListRep TrsprtAdmLogList(BCPADMIN.LogListReq p_oReq);

        /// <summary>
        /// Returns the available log filter values with no input. The monitor region reuses the
        /// same Swagger wording for a different route, trsprtadmmonfilters.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmlogfilters", "Let you get log filter values.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmlogfilters")]
        [CorsEnabled]
        BCPADMIN.LogFiltersRep TrsprtAdmLogFilters();

        /// <summary>
        /// Purges the log by the criteria in BCPADMIN.AdmLogListPurgeReq and answers with
        /// BCPADMIN.ErrorRep.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmlogpurge", "Let you purge log.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmlogpurge")]
        [CorsEnabled]
        BCPADMIN.ErrorRep TrsprtAdmLogListPurge(BCPADMIN.AdmLogListPurgeReq p_oReq);
        #endregion

        #region ADMINISTRATION - PURGE

        /// <summary>
        /// Returns the purge setting for what BCPADMIN.AdmPurgeSettingReq names. Even this read
        /// needs a request body.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmgetpurgeprm", "Let you get purge setting.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmgetpurgeprm")]
        [CorsEnabled]
        BCPADMIN.AdmPurgeSettingRep TrsprtAdmPurgeSetting(BCPADMIN.AdmPurgeSettingReq p_oReq);

        /// <summary>
        /// Saves the purge setting. The method name puts Save before Adm, unlike the route
        /// trsprtadmsavepurgeprm, so search for both forms when tracing it.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmsavepurgeprm", "Let you save purge setting.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmsavepurgeprm")]
        [CorsEnabled]
        BCPADMIN.ErrorRep TrsprtSaveAdmPurgeSetting(BCPADMIN.AdmSavePurgeSettingReq p_oReq);
        #endregion

        #region ADMINISTRATION - HELP

        /// <summary>
        /// Returns the trace setting and the product log file list with no input. The next routes
        /// read, delete or save that log information.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmprodloginfo", "Let you get trace setting and file list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmprodloginfo")]
        [CorsEnabled]
        BCPADMIN.ProductLogInfoRep TrsprtAdmProductLogInfo();

        /// <summary>
        /// Returns one product log file picked in BCPADMIN.ProductLogFileReq, with the file's
        /// content carried inside the JSON reply.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmprodlogfile", "Let you get product log file.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmprodlogfile")]
        [CorsEnabled]
        BCPADMIN.ProductLogFileRep TrsprtAdmProductLogFile(BCPADMIN.ProductLogFileReq p_oReq);

        /// <summary>
        /// Deletes a product log file and reports through BCPADMIN.ErrorRep.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmprodlogfiledel", "Let you delete product log file.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmprodlogfiledel")]
        [CorsEnabled]
        BCPADMIN.ErrorRep TrsprtAdmProductLogFileDelete(BCPADMIN.ProductLogFileDeleteReq p_oReq);

        /// <summary>
        /// Saves the product log information, the trace setting returned by the info route, and
        /// answers with BCPADMIN.ErrorRep.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmprodlogsave", "Let you save product log info.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmprodlogsave")]
        [CorsEnabled]
        BCPADMIN.ErrorRep TrsprtAdmProductLogInfoSave(BCPADMIN.ProductLogInfoSaveReq p_oReq);
        #endregion

        #region ADMIN - EXIT MONITORING

        /// <summary>
        /// Returns the exit list used for monitoring, filtered by BCPADMIN.ExitMonListReq. It is
        /// separate from the plain exit list route, which takes no input.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmexitmonlist", "Let you get exit list (monitoring).")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmexitmonlist")]
        [CorsEnabled]
        BCPADMIN.ExitMonListRep TrsprtAdmExitMonList(BCPADMIN.ExitMonListReq p_oReq);

        /// <summary>
        /// Deletes a list of monitored exits and answers with BCPADMIN.ErrorRep for the batch.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmexitmonlistdelete", "Let you delete a list of exit (monitoring).")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmexitmonlistdelete")]
        [CorsEnabled]
        BCPADMIN.ErrorRep TrsprtAdmExitMonListDelete(BCPADMIN.ExitMonListDeleteReq p_oReq);

        #endregion

        #region INBOX

        /// <summary>
        /// Returns the inbox message list without input. Attached files, contract assignment and
        /// deletion follow as separate routes.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadminboxlist", "Let you get message list from inbox.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadminboxlist")]
        [CorsEnabled]
        BCPADMIN.AdmInboxListRep TrsprtAdmInboxList();

        /// <summary>
        /// Deletes a list of inbox messages in one request, reporting through BCPADMIN.ErrorRep.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadminboxlistdelete", "Let you delete a list of messages from inbox.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadminboxlistdelete")]
        [CorsEnabled]
        BCPADMIN.ErrorRep TrsprtAdmInboxListDelete(BCPADMIN.AdmInboxListDeleteReq p_oReq);

        /// <summary>
        /// Returns the attached files of one inbox message, identified in
        /// BCPADMIN.AdmInboxAttachedFileListReq.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadminboxaflist", "Let you get attached file list from message.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadminboxaflist")]
        [CorsEnabled]
        BCPADMIN.AdmInboxAttachedFileListRep TrsprtAdmInboxAttachedFileList(BCPADMIN.AdmInboxAttachedFileListReq p_oReq);

        /// <summary>
        /// Returns the content of one attached file from a message. The content travels inside the
        /// JSON reply because the response format is JSON.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadminboxaf", "Let you get attached file content from message.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadminboxaf")]
        [CorsEnabled]
        BCPADMIN.AdmInboxAttachedFileRep TrsprtAdmInboxAttachedFile(BCPADMIN.AdmInboxAttachedFileReq p_oReq);

        /// <summary>
        /// Returns contracts that can be assigned to an attached file. The method is named
        /// TrsprtAssignContractSelectionList while the route is trsprtadminboxassigncntrlist, so
        /// search by both when tracing a request.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadminboxassigncntrlist", "Let you get contract list for assignation.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadminboxassigncntrlist")]
        [CorsEnabled]
        BCPADMIN.AssignContractSelectionListRep TrsprtAssignContractSelectionList(BCPADMIN.AssignContractSelectionReq p_oReq);

        /// <summary>
        /// Assigns a contract to an attached file, using the choice made from the selection list
        /// above, and answers with BCPADMIN.ErrorRep.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadminboxassign", "Let you assign contract to attached file.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadminboxassign")]
        [CorsEnabled]
        BCPADMIN.ErrorRep TrsprtAdmInboxAssign(BCPADMIN.AdmInboxAssignReq p_oReq);
        #endregion
        #region COMMUNICATION

        /// <summary>
        /// Returns the communication job list for BCPADMIN.AdmComJobListReq. The filter values for
        /// it come from trsprtadmmonfilters in the monitor region.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmcomjoblist", "Let you get communication job list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmcomjoblist")]
        [CorsEnabled]
        BCPADMIN.AdmComJobListRep TrsprtAdmComJobList(BCPADMIN.AdmComJobListReq p_oReq);

        /// <summary>
        /// Adds new transfers as communication jobs, reporting only through BCPADMIN.ErrorRep. It
        /// is separate from trsprtaddjob, which returns a TRANSPORT reply.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmcomjobadd", "Let you add new transfers.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmcomjobadd")]
        [CorsEnabled]
        BCPADMIN.ErrorRep TrsprtAdmComJobAdd(BCPADMIN.AdmComJobAddReq p_oReq);

        /// <summary>
        /// Relaunches failed or waiting transfers, the same Swagger wording as hstrelaunch. The two
        /// are distinct routes with different request and reply types.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmcomjobrelaunch", "Let you relaunch failed or waiting transfers.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmcomjobrelaunch")]
        [CorsEnabled]
        BCPADMIN.ErrorRep TrsprtAdmComJobRelaunch(BCPADMIN.AdmComJobRelaunchReq p_oReq);

        /// <summary>
        /// Suspends transfers in communication. Its route drops the adm part used by its
        /// neighbours, so it does not sort with the trsprtadmcomjob routes.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtsuspendcomjoblist", "Let you suspend transfer from communication.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtsuspendcomjoblist")]
        [CorsEnabled]
        BCPADMIN.ErrorRep TrsprtSuspendComJobList(BCPADMIN.SuspendComJobListReq p_oReq);

        /// <summary>
        /// Destroys transfers in communication, named in BCPADMIN.DestroyComJobListReq, and answers
        /// with BCPADMIN.ErrorRep.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtdestroycomjoblist", "Let you destroy transfer from communication.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtdestroycomjoblist")]
        [CorsEnabled]
        BCPADMIN.ErrorRep TrsprtDestroyComJobList(BCPADMIN.DestroyComJobListReq p_oReq);
        #endregion
        #region COMMUNICATION MONITOR

        /// <summary>
        /// Returns the communication monitor state as BCPADMIN.BCPCommStateRep with no input. The
        /// method name differs from the route trsprtadmmonstatus, and trsprtadmconfservicestatus is
        /// a second status route with a TRANSPORT type.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmmonstatus", "Let you get communication monitor status.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmmonstatus")]
        [CorsEnabled]
        BCPADMIN.BCPCommStateRep TrsprtGetBCPCommStatus();

        /// <summary>
        /// Starts the communication monitor with no input, returning BCPADMIN.ErrorRep.
        /// trsprtadmconfservicestart has the same description; each route is bound to its own
        /// method.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmmonstart", "Let you start communication monitor.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmmonstart")]
        [CorsEnabled]
        BCPADMIN.ErrorRep TrsprtStartBCPComm();

        /// <summary>
        /// Stops the communication monitor, the counterpart of the start route above, with the same
        /// error-only reply and no request body.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmmonstop", "Let you stop communication monitor.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmmonstop")]
        [CorsEnabled]
        BCPADMIN.ErrorRep TrsprtStopBCPComm();

        /// <summary>
        /// Returns the filter values for the communication job list without input. Its Swagger text
        /// speaks of log filters, and its method name TrsprtAdmComJobListFilters differs from the
        /// route trsprtadmmonfilters, so trace it by both.
        /// </summary>
        [OperationContract]
        [SwaggerWcfPath("trsprtadmmonfilters", "Let you get log filter values.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "trsprtadmmonfilters")]
        [CorsEnabled]
        BCPADMIN.AdmComJobListFiltersRep TrsprtAdmComJobListFilters();
        #endregion
    }
}

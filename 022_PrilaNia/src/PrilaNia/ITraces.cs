/*
 * Declares the WCF contract for audit, log and settings operations. Each operation is exposed as a
 * POST at its own UriTemplate and tagged with three required Swagger headers for user, workgroup
 * and token. Most operations exchange JSON objects from the Traces namespace. AuditExport and
 * LogList return a raw Stream instead, and AuditWrite returns nothing. The interface holds no
 * state and sets no order of calls between its operations.
 */
using System.ComponentModel.DataAnnotations;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Web;
using SwaggerWcf.Attributes;
using DevTrends.WCFDataAnnotations;
using System.ServiceModel.Channels;
using Message = System.ServiceModel.Channels.Message;

namespace PrilaNia {
    /// <summary>
    /// Every operation uses the Bare body style, so the posted JSON is read directly as the single
    /// request parameter, and POST is used even for reads such as AuditList and AuditCount. The
    /// SwaggerWcfHeaderAttribute entries only describe the SageUser, SageWkGrp and SageAuth headers
    /// in the generated Swagger document; these declarations do not read them. AuditExport and
    /// LogList return a Stream and set no ResponseFormat, so WCF writes the stream's bytes as the
    /// body without JSON serialization. The UriTemplate values are the paths clients call, so
    /// editing a template breaks existing callers.
    /// </summary>
    [ServiceContract]
    public interface ITraces
    {
        #region AUDIT
        //Audit List
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "auditlist")]
        [SwaggerWcfHeaderAttribute("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeaderAttribute("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeaderAttribute("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Audit List", "Let you get audit list.")]
        [CorsEnabledService.CorsEnabled] [OperationContract] Traces.RetourAuditList AuditList(Traces.DataAuditList data_in);

        //Audit Count
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "auditcount")]
        [SwaggerWcfHeaderAttribute("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeaderAttribute("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeaderAttribute("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Audit Count", "Let you get the number of events in audit list before a given date.")]
        [CorsEnabledService.CorsEnabled] [OperationContract] Traces.RetourAuditCount AuditCount(Traces.DataAuditCount data_in);

        //Audit Export
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "auditexport")]
        [SwaggerWcfHeaderAttribute("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeaderAttribute("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeaderAttribute("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Audit Export", "Let you export the events in audit list before a given date.")]
        [CorsEnabledService.CorsEnabled] [OperationContract] Stream AuditExport(Traces.DataAuditExport data_in);

        //Audit Delete
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "auditdelete")]
        [SwaggerWcfHeaderAttribute("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeaderAttribute("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeaderAttribute("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Audit Delete", "Let you delete events in audit list before a given date.")]
        [CorsEnabledService.CorsEnabled] [OperationContract] Traces.RetourAuditDelete AuditDelete(Traces.DataAuditDelete data_in);

        //Audit Details
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "auditdetails")]
        [SwaggerWcfHeaderAttribute("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeaderAttribute("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeaderAttribute("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Audit Details", "Let you get details for an audit id.")]
        [CorsEnabledService.CorsEnabled] [OperationContract] Traces.RetourAuditDetails AuditDetails(Traces.DataAuditDetails data_in);
        #endregion AUDIT

        #region LOG
        //Log List
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "loglist")]
        [SwaggerWcfHeaderAttribute("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeaderAttribute("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeaderAttribute("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Log List", "Let you get log file.")]
        [CorsEnabledService.CorsEnabled] [OperationContract] Stream LogList(Traces.DataLogList data_in);
        #endregion LOG

        #region PARAMS
        //Audit and Log Parameters
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paramsinfos")]
        [SwaggerWcfHeaderAttribute("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeaderAttribute("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeaderAttribute("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Configuration Summary", "Let you see the summary of configuration.")]
        [CorsEnabledService.CorsEnabled] [OperationContract] Traces.RetourParamsInfos ParamsInfos(Traces.ParamsInfosReq p_oReq);

        /// <summary>
        /// ParamsUpdate is the first of four settings operations that all answer with
        /// Traces.RetourParamsUpdate. Each takes its own request type, so each settings group is
        /// changed through its own path, while clients can process every result with the same code.
        /// </summary>
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paramsupdate")]
        [SwaggerWcfHeaderAttribute("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeaderAttribute("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeaderAttribute("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Audits and Logs Settings", "Let you setup audits and logs settings.")]
        [CorsEnabledService.CorsEnabled] [OperationContract] Traces.RetourParamsUpdate ParamsUpdate(Traces.DataParamsUpdate data_in);

        /// <summary>
        /// Statement audit settings arrive as a Traces.DataParamsUpdateStmt. Adding a field for
        /// this group means changing that request type, not RetourParamsUpdate, since the reply
        /// type is shared with the other three settings operations.
        /// </summary>
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paramsupdatestmt")]
        [SwaggerWcfHeaderAttribute("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeaderAttribute("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeaderAttribute("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Statements audits Settings", "Let you setup statements audits settings.")]
        [CorsEnabledService.CorsEnabled] [OperationContract] Traces.RetourParamsUpdate ParamsUpdateStmt(Traces.DataParamsUpdateStmt data_in);


        /// <summary>
        /// Signature audit settings follow the same pattern: a dedicated request type at
        /// paramsupdatesign plus the shared reply. A change to RetourParamsUpdate therefore also
        /// reaches the clients of this path.
        /// </summary>
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paramsupdatesign")]
        [SwaggerWcfHeaderAttribute("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeaderAttribute("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeaderAttribute("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Signature audits Settings", "Let you setup signature audits settings.")]
        [CorsEnabledService.CorsEnabled] [OperationContract] Traces.RetourParamsUpdate ParamsUpdateSign(Traces.DataParamsUpdateSign data_in);

        /// <summary>
        /// The antifraude settings path completes the group. Its template must stay exactly
        /// paramsupdateantifraude, since callers reach the operation by that string and not by the
        /// method name. Like the three before it, it is a JSON POST with a Bare body, so the client
        /// sends the DataParamsUpdateAntifraude fields at the top level of the JSON.
        /// </summary>
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "paramsupdateantifraude")]
        [SwaggerWcfHeaderAttribute("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeaderAttribute("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeaderAttribute("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Antifraude audits Settings", "Let you setup antifraude audits settings.")]
        [CorsEnabledService.CorsEnabled] [OperationContract] Traces.RetourParamsUpdate ParamsUpdateAntifraude(Traces.DataParamsUpdateAntifraude data_in);
        #endregion PARAMS

        #region AUDIT WRITE
        //Audit Write
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "auditwrite")]
        [SwaggerWcfHeaderAttribute("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeaderAttribute("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeaderAttribute("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Audit Write", "Let you write information in the log.")]
        [CorsEnabledService.CorsEnabled] [OperationContract] void AuditWrite(Traces.AuditWriteReq p_oReq);
        #endregion AUDIT WRITE
    }
}

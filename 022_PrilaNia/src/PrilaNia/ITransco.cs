/*
 * Declares the WCF contract for managing tables, correspondences, and file import and export. Each
 * operation is a JSON POST at its own UriTemplate, with the three Swagger-described headers for
 * user, workgroup and token. Requests and replies are types from the Transco namespace, except
 * FileExport, which returns a raw Stream. Create and update operations share one reply type per
 * area. The interface keeps no state and sets no order of calls.
 */
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using SwaggerWcf.Attributes;
using DevTrends.WCFDataAnnotations;
using System.ServiceModel.Channels;
using Message = System.ServiceModel.Channels.Message;

namespace PrilaNia {
    /// <summary>
    /// TableList takes no parameter, so with a Bare body style nothing in the POST body is bound to
    /// a request object. Clients still send a POST to tablelist and receive a
    /// Transco.RetourTableList as JSON.
    /// </summary>
    [ServiceContract]
    public interface ITransco
    {
        #region TABLES
        //Tables
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "tablelist")]
        [SwaggerWcfHeaderAttribute("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeaderAttribute("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeaderAttribute("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Table List", "Let you get table list.")]
        [CorsEnabledService.CorsEnabled] [OperationContract] Transco.RetourTableList TableList();

        /// <summary>
        /// TableDelete receives a Transco.DataTableDelete directly as the JSON body. It replies
        /// with its own RetourTableDelete, unlike create and update, which share a reply type.
        /// </summary>
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "tabledelete")]
        [SwaggerWcfHeaderAttribute("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeaderAttribute("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeaderAttribute("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Delete Table", "Let you delete table.")]
        [CorsEnabledService.CorsEnabled] [OperationContract] Transco.RetourTableDelete TableDelete(Transco.DataTableDelete data_in);

        /// <summary>
        /// The reply type RetourTableColumns is separate from RetourTableList, so the shape of
        /// column data and the shape of table listings can change independently.
        /// </summary>
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "tablecolumns")]
        [SwaggerWcfHeaderAttribute("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeaderAttribute("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeaderAttribute("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Columns Table", "Let you get all columns of table.")]
        [CorsEnabledService.CorsEnabled] [OperationContract] Transco.RetourTableColumns TableColumns(Transco.DataTableColumns data_in);

        /// <summary>
        /// TableCreate and TableUpdate both answer with Transco.RetourTableUpdate, so a field added
        /// to that type appears in both replies. Their request types differ: DataTableCreate here
        /// and DataTableUpdate below.
        /// </summary>
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "tablecreate")]
        [SwaggerWcfHeaderAttribute("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeaderAttribute("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeaderAttribute("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Create Table", "Let you create table.")]
        [CorsEnabledService.CorsEnabled] [OperationContract] Transco.RetourTableUpdate TableCreate(Transco.DataTableCreate data_in);

        /// <summary>
        /// TableUpdate closes the table operations. Clients call its path, tableupdate, so the
        /// template must stay as it is even if the method is renamed.
        /// </summary>
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "tableupdate")]
        [SwaggerWcfHeaderAttribute("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeaderAttribute("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeaderAttribute("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Update Table", "Let you update table.")]
        [CorsEnabledService.CorsEnabled] [OperationContract] Transco.RetourTableUpdate TableUpdate(Transco.DataTableUpdate data_in);
        #endregion TABLES

        #region CORRESPONDENCES
        //Correspondences
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "correspondancelist")]
        [SwaggerWcfHeaderAttribute("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeaderAttribute("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeaderAttribute("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Correspondence List", "Let you get correspondence list.")]
        [CorsEnabledService.CorsEnabled] [OperationContract] Transco.RetourCorrespondanceList CorrespondanceList(Transco.DataCorrespondanceList data_in);

        /// <summary>
        /// CorrespondanceTranslate uses Req/Rep naming with a p_oReq parameter, as
        /// GetConnectionString and AuditWrite do, rather than the Data and Retour pairs used
        /// elsewhere in this contract. Because of the Bare style, the translate request is the JSON
        /// body itself.
        /// </summary>
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "correspondancetranslate")]
        [SwaggerWcfHeaderAttribute("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeaderAttribute("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeaderAttribute("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Correspondence Translate", "Let you translate value.")]
        [CorsEnabledService.CorsEnabled] [OperationContract] Transco.CorrespondanceTranslateRep CorrespondanceTranslate(Transco.CorrespondanceTranslateReq p_oReq);

        /// <summary>
        /// Deleting a correspondence has its own reply, Transco.RetourCorrespondanceDelete, while
        /// create and update share RetourCorrespondanceUpdate.
        /// </summary>
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "correspondancedelete")]
        [SwaggerWcfHeaderAttribute("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeaderAttribute("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeaderAttribute("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Delete Correspondence", "Let you delete correspondence.")]
        [CorsEnabledService.CorsEnabled] [OperationContract] Transco.RetourCorrespondanceDelete CorrespondanceDelete(Transco.DataCorrespondanceDelete data_in);

        /// <summary>
        /// CorrespondanceCreate and CorrespondanceUpdate both reply with
        /// RetourCorrespondanceUpdate, so a change to that type affects both paths.
        /// </summary>
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "correspondancecreate")]
        [SwaggerWcfHeaderAttribute("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeaderAttribute("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeaderAttribute("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Create Correspondence", "Let you create correspondence.")]
        [CorsEnabledService.CorsEnabled] [OperationContract] Transco.RetourCorrespondanceUpdate CorrespondanceCreate(Transco.DataCorrespondanceCreate data_in);

        /// <summary>
        /// The template spells the path correspondanceupdate, and clients call that exact string,
        /// so changing its spelling here would break them.
        /// </summary>
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "correspondanceupdate")]
        [SwaggerWcfHeaderAttribute("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeaderAttribute("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeaderAttribute("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Update Correspondence", "Let you update correspondence.")]
        [CorsEnabledService.CorsEnabled] [OperationContract] Transco.RetourCorrespondanceUpdate CorrespondanceUpdate(Transco.DataCorrespondanceUpdate data_in);

        /// <summary>
        /// CorrespondanceDuplicate takes a Transco.DataCorrespondanceDuplicate and returns its own
        /// RetourCorrespondanceDuplicate, separate from the create and update reply.
        /// </summary>
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "correspondanceduplicate")]
        [SwaggerWcfHeaderAttribute("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeaderAttribute("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeaderAttribute("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Duplicate Output Correspondence", "Let you duplicated output correspondence.")]
        [CorsEnabledService.CorsEnabled] [OperationContract] Transco.RetourCorrespondanceDuplicate CorrespondanceDuplicate(Transco.DataCorrespondanceDuplicate data_in);
        #endregion CORRESPONDENCES

        #region FILES
        //Files
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "fileimport")]
        [SwaggerWcfHeaderAttribute("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeaderAttribute("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeaderAttribute("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Import File", "Let you import data file.")]
        [CorsEnabledService.CorsEnabled] [OperationContract] Transco.RetourFileImport FileImport(Transco.DataFileImport data_in);

        /// <summary>
        /// FileExport sets no ResponseFormat because it returns a Stream: WCF writes the stream's
        /// bytes as the response body without JSON serialization. FileImport above takes its data
        /// in a JSON body and replies with a JSON RetourFileImport. Callers of fileexport therefore
        /// read raw content, not a JSON object.
        /// </summary>
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "fileexport")]
        [SwaggerWcfHeaderAttribute("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeaderAttribute("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeaderAttribute("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Export File", "Let you export data file.")]
        [CorsEnabledService.CorsEnabled] [OperationContract] Stream FileExport(Transco.DataFileExport data_in);
        #endregion FILES
    }
}

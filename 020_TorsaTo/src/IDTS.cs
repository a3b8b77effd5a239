/*
 * Declares the WCF contract of an HTTP JSON service, in which WebInvoke binds each method to a
 * fixed URI path. Three operations are GET reads with no body. The rest are POST calls whose
 * single request object, when there is one, is the raw JSON body. The SwaggerWcf attributes
 * describe each route for generated documentation, and every operation lists the same three
 * headers as required: user, workgroup and security token. All POST operations except the first
 * import also declare ValidationFault, so validation errors on the request reach the caller as
 * that typed fault.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using static TorsaTo.DTS;
using System.Collections.Generic;

using DevTrends.WCFDataAnnotations;
using System;
using DORTAREN;
using SwaggerWcf.Attributes;

namespace TorsaTo
{
    /// <summary>
    /// Service contract, all the method we want to successfully implement.
    /// </summary>
    [ServiceContract]
    public interface IDTS
    {
        /// <summary>
        /// GET on the sourceformat path, so there is no request body and only the returned object
        /// is serialized to JSON. Unlike the Apifmt operations, this one declares no
        /// ValidationFault, so no typed validation fault is part of its contract.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "sourceformat",Method = "GET",ResponseFormat = WebMessageFormat.Json)]
        [SwaggerWcfPath("Source Format", "Let you get all supported tranformation format.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabledService.CorsEnabled]
        RetourSourceFormat GetSourceFormat();

        /// <summary>
        /// Bank statement variant of the entry-field query. It differs from GetEntryFieldsGL only
        /// in its last path segment and its name. Both return RetourEntryFields, so the two share
        /// one response shape.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "entryfields/bs", Method = "GET", ResponseFormat = WebMessageFormat.Json)]
        [SwaggerWcfPath("Bank Statement Entry fields", "Let you get all entry fields for Bank Statement.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabledService.CorsEnabled]
        RetourEntryFields GetEntryFieldsBS();

        /// <summary>
        /// This path shares the entryfields prefix with the bank statement route, and WCF tells the
        /// two apart only by the literal last segment. Renaming either segment changes the public
        /// URL that clients call.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "entryfields/gl", Method = "GET", ResponseFormat = WebMessageFormat.Json)]
        [SwaggerWcfPath("General Ledger Entry fields", "Let you get all entry fields for General Ledger.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabledService.CorsEnabled]
        RetourEntryFields GetEntryFieldsGL();

        /// <summary>
        /// Bare body style maps the JSON body straight onto DataImport, with no wrapping property
        /// named after the parameter. Bare allows only one body parameter, so any extra input has
        /// to live inside DataImport.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "import", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [SwaggerWcfPath("Import", "Let you call data transformation.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabledService.CorsEnabled]
        RetourImport PostImport(DataImport di);

        /// <summary>
        /// A POST with no parameter: clients reach it with POST but send no request object. A
        /// validation error still comes back as the declared ValidationFault type.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "apifmtproductlist", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(ValidationFault))]
        [SwaggerWcfPath("Apifmt Product List", "Let you get product list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabledService.CorsEnabled]
        ApifmtProductListRep ApifmtProductList();

        /// <summary>
        /// Same shape as the product list: a parameterless POST whose only JSON output is
        /// ApifmtFamilyListRep.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "apifmtfamilylist", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(ValidationFault))]
        [SwaggerWcfPath("Apifmt Family List", "Let you get family list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabledService.CorsEnabled]
        ApifmtFamilyListRep ApifmtFamilyList();

        /// <summary>
        /// The format list follows the same pattern. As with the other parameterless lists, the
        /// caller cannot pass a filter, so narrowing the result would need a request object, and
        /// Bare style limits that to one.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "apifmtformatlist", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(ValidationFault))]
        [SwaggerWcfPath("Apifmt Format List", "Let you get format list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabledService.CorsEnabled]
        ApifmtFormatListRep ApifmtFormatList();

        /// <summary>
        /// Unlike the product, family and format lists, the project list takes
        /// ApifmtProjectListReq. The JSON body is deserialized into it and handed to the
        /// implementation as p_oReq.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "apifmtprojectlist", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(ValidationFault))]
        [SwaggerWcfPath("Apifmt Project List", "Let you get project list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabledService.CorsEnabled]
        ApifmtProjectListRep ApifmtProjectList(ApifmtProjectListReq p_oReq);

        /// <summary>
        /// Product add, update and delete each have their own request and reply types. Because of
        /// Bare style, the JSON body is the request object itself.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "apifmtproductadd", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(ValidationFault))]
        [SwaggerWcfPath("Apifmt Product Add", "Let you add product.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabledService.CorsEnabled]
        ApifmtProductAddRep ApifmtProductAdd(ApifmtProductAddReq p_oReq);

        /// <summary>
        /// Update has its own POST path instead of using an HTTP verb such as PUT, so clients
        /// choose the action by URI alone.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "apifmtproductupdate", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(ValidationFault))]
        [SwaggerWcfPath("Apifmt Product Update", "Let you update product.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabledService.CorsEnabled]
        ApifmtProductUpdateRep ApifmtProductUpdate(ApifmtProductUpdateReq p_oReq);

        /// <summary>
        /// The route says apifmtproductdelete while the method is ApifmtProductDel. Clients see
        /// only the UriTemplate, so changing the template breaks callers even if the method name
        /// stays the same.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "apifmtproductdelete", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(ValidationFault))]
        [SwaggerWcfPath("Apifmt Product Delete", "Let you delete product.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabledService.CorsEnabled]
        ApifmtProductDelRep ApifmtProductDel(ApifmtProductDelReq p_oReq);

        /// <summary>
        /// Project add mirrors product add, with project-specific request and reply types.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "apifmtprojectadd", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(ValidationFault))]
        [SwaggerWcfPath("Apifmt Project Add", "Let you add project.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabledService.CorsEnabled]
        ApifmtProjectAddRep ApifmtProjectAdd(ApifmtProjectAddReq p_oReq);

        /// <summary>
        /// Project update, routed by its own POST path with a dedicated request type, the same as
        /// product update.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "apifmtprojectupdate", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(ValidationFault))]
        [SwaggerWcfPath("Apifmt Project Update", "Let you update project.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabledService.CorsEnabled]
        ApifmtProjectUpdateRep ApifmtProjectUpdate(ApifmtProjectUpdateReq p_oReq);

        /// <summary>
        /// Project delete. As with products, the URI spells out delete while the C# name uses the
        /// short form.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "apifmtprojectdelete", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(ValidationFault))]
        [SwaggerWcfPath("Apifmt Project Delete", "Let you delete project.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabledService.CorsEnabled]
        ApifmtProjectDelRep ApifmtProjectDel(ApifmtProjectDelReq p_oReq);

        /// <summary>
        /// The work list takes ApifmtWorkListReq, so unlike the parameterless product list the
        /// caller sends a body, which arrives as p_oReq.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "apifmtworklist", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(ValidationFault))]
        [SwaggerWcfPath("Apifmt Work List", "Let you get work list.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabledService.CorsEnabled]
        ApifmtWorkListRep ApifmtWorkList(ApifmtWorkListReq p_oReq);

        /// <summary>
        /// Work add opens the group of work operations. Its companions for data, execution and
        /// follow-up are declared below, each with its own request and reply pair.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "apifmtworkadd", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(ValidationFault))]
        [SwaggerWcfPath("Apifmt Work Add", "Let you add work.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabledService.CorsEnabled]
        ApifmtWorkAddRep ApifmtWorkAdd(ApifmtWorkAddReq p_oReq);

        /// <summary>
        /// Work update follows the same add, update and delete pattern used for products and
        /// projects, on its own POST path.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "apifmtworkupdate", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(ValidationFault))]
        [SwaggerWcfPath("Apifmt Work Update", "Let you update work.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabledService.CorsEnabled]
        ApifmtWorkUpdateRep ApifmtWorkUpdate(ApifmtWorkUpdateReq p_oReq);

        /// <summary>
        /// Work delete, reached on apifmtworkdelete. The parameter name p_oReq never appears on the
        /// wire, because a Bare body has no named wrapper.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "apifmtworkdelete", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(ValidationFault))]
        [SwaggerWcfPath("Apifmt Work List", "Let you delete work.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabledService.CorsEnabled]
        ApifmtWorkDelRep ApifmtWorkDel(ApifmtWorkDelReq p_oReq);

        /// <summary>
        /// Work data is read with POST rather than GET because its ApifmtWorkDataReq request object
        /// travels in the JSON body.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "apifmtworkdata", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(ValidationFault))]
        [SwaggerWcfPath("Apifmt Work Data", "Let you get work data.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabledService.CorsEnabled]
        ApifmtWorkDataRep ApifmtWorkData(ApifmtWorkDataReq p_oReq);

        /// <summary>
        /// Its Swagger description says it requests a work execution. The apifmtfollowwork
        /// operation is described as following an execution, and apifmtpostworksync is described as
        /// the synchronous form.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "apifmtpostwork", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(ValidationFault))]
        [SwaggerWcfPath("Apifmt Post Work", "Let you request the work execution.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabledService.CorsEnabled]
        ApifmtPostWorkRep ApifmtPostWork(ApifmtPostWorkReq p_oReq);

        /// <summary>
        /// Synchronous counterpart of apifmtpostwork, with separate request and reply types, so the
        /// two can carry different fields. In both operations the HTTP reply is sent only when the
        /// method returns, so any difference in behaviour lies in the implementations.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "apifmtpostworksync", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(ValidationFault))]
        [SwaggerWcfPath("Apifmt Post Work (Synchronous)", "Let you request the work execution (Synchronous).")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabledService.CorsEnabled]
        ApifmtPostWorkSyncRep ApifmtPostWorkSync(ApifmtPostWorkSyncReq p_oReq);

        /// <summary>
        /// Follow work has its own request type, ApifmtFollowWorkReq, separate from the post
        /// request, so that type defines which execution is followed.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "apifmtfollowwork", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(ValidationFault))]
        [SwaggerWcfPath("Apifmt Follow Work", "Let you follow the work execution.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabledService.CorsEnabled]
        ApifmtFollowWorkRep ApifmtFollowWork(ApifmtFollowWorkReq p_oReq);

        /// <summary>
        /// Import takes ApifmtImportReq in the body, while the export below takes no parameter, so
        /// only the import direction carries client data.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "apifmtimport", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(ValidationFault))]
        [SwaggerWcfPath("Apifmt Import", "Let you import the Apifmt file.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabledService.CorsEnabled]
        ApifmtImportRep ApifmtImport(ApifmtImportReq p_oReq);

        /// <summary>
        /// Export is a parameterless POST, so its whole output is ApifmtExportRep serialized as
        /// JSON.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "apifmtexport", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(ValidationFault))]
        [SwaggerWcfPath("Apifmt Export", "Let you export the Apifmt file.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabledService.CorsEnabled]
        ApifmtExportRep ApifmtExport();

        /// <summary>
        /// Setup load has no request object and returns ApifmtproductsetupLoadRep. The lowercase
        /// "product" in this pair of method and type names must be matched exactly by any
        /// implementation.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "apifmtproductsetupload", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(ValidationFault))]
        [SwaggerWcfPath("Apifmt Product Setup Load", "Let you load setup.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabledService.CorsEnabled]
        ApifmtproductsetupLoadRep ApifmtproductsetupLoad();

        /// <summary>
        /// Setup save takes ApifmtproductsetupSaveReq. Together with the load operation above, it
        /// forms a read-and-write pair over the setup on separate routes.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "apifmtproductsetupsave", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(ValidationFault))]
        [SwaggerWcfPath("Apifmt Product Setup Save", "Let you save setup.")]
        [SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [CorsEnabledService.CorsEnabled]
        ApifmtproductsetupSaveRep ApifmtproductsetupSave(ApifmtproductsetupSaveReq p_oReq);
    }
}

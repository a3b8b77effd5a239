/*
 * Declares the WCF service contract for user-management data and licence operations, reached over
 * HTTP POST with JSON bodies in and out. Every operation carries the same stack of attributes:
 * three Swagger header descriptions, a Swagger path entry, the WCF operation marker, the CORS
 * marker and a WebInvoke binding. A class implementing this interface supplies the behaviour, and
 * the hosting endpoint routes each request by its UriTemplate. Licence operations come in pairs: a
 * tenant form and a Default form that share request and response types. Only the route, Swagger
 * text and method name tell the two forms of a pair apart.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;
using System;
using System.Collections.Generic;
using DTSPAYMENT;
using DTSBANKSTATEMENT;
using DORTAREN;
using SwaggerWcf.Attributes;
using static PrilaNia.Environment;
using System.Xml.Serialization;
using ADODB;
using UMAPILib;

namespace PrilaNia
{
       /*******************************************************************************************************
       *                                                                                                      *
       *                                                                                                      *
       *                                   Domain of implementation Services                                  *
       *                                                                                                      *
       *                                                                                                      *
       *******************************************************************************************************/

    #region Domain of Environment

    [ServiceContract]
    public interface IEnvironment
    {
        #region UmDataVersion

        /// <summary>
        /// The three SwaggerWcfHeader attributes only describe headers in the generated Swagger
        /// document, marking each as required and giving the placeholder default shown there. They
        /// add no header check to the WCF call. The header values are not parameters of this
        /// method, so an implementation would have to read them from the incoming request context.
        /// UmDataVersion takes no body parameter, so a POST to umdataversion needs no payload.
        /// </summary>
        [SwaggerWcfHeader("SageUser", true, Description = "Fcs User", Default = "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, Description = "Fcs Workgroup", Default = "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, Description = "Fcs Security Token", Default = "FCSTOKEN")]
        [SwaggerWcfPath(Title = "umdataversion", Description = "Let you get umapi data version (users and profiles) for current tenant.")]
        [OperationContract]
        [CorsEnabledService.CorsEnabled]
        [WebInvoke(Method = "POST", UriTemplate = "umdataversion", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UmDataVersionRep UmDataVersion();
        #endregion

        #region UmDataCryptKeyGet

        /// <summary>
        /// UmDataCryptKeyGet takes no argument and returns its result as JSON in a
        /// UmDataCryptKeyGetRep. Like the other operations here, it is bound to POST and not GET,
        /// so callers and CORS clients must send POST even though the operation only reads.
        /// </summary>
        [SwaggerWcfHeader("SageUser", true, Description = "Fcs User", Default = "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, Description = "Fcs Workgroup", Default = "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, Description = "Fcs Security Token", Default = "FCSTOKEN")]
        [SwaggerWcfPath(Title = "umdatacryptkeyget", Description = "Let you get umapi data crypt key.")]
        [OperationContract]
        [CorsEnabledService.CorsEnabled]
        [WebInvoke(Method = "POST", UriTemplate = "umdatacryptkeyget", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UmDataCryptKeyGetRep UmDataCryptKeyGet();
        #endregion

        #region UmDataCryptKeySet

        /// <summary>
        /// SwaggerWcfPathAttribute is the same attribute as SwaggerWcfPath, since C# lets the
        /// Attribute suffix be left off. With BodyStyle Bare, the JSON body maps directly onto the
        /// single UmDataCryptKeySetReq parameter, with no wrapper object named after p_oReq. Under
        /// Bare, adding a second body parameter to this signature would stop WCF from building the
        /// operation.
        /// </summary>
        [SwaggerWcfHeader("SageUser", true, Description = "Fcs User", Default = "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, Description = "Fcs Workgroup", Default = "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, Description = "Fcs Security Token", Default = "FCSTOKEN")]
        [SwaggerWcfPathAttribute(Title = "umdatacryptkeyset", Description = "Let you get umapi data version (users and profiles) for current tenant.")]
        [OperationContract]
        [CorsEnabledService.CorsEnabled]
        [WebInvoke(Method = "POST", UriTemplate = "umdatacryptkeyset", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UmDataCryptKeySetRep UmDataCryptKeySet(UmDataCryptKeySetReq p_oReq);
        #endregion

        #region UmFeaturesProductKey
        /// <summary>
        /// UmFeaturesProductKey takes its input only from the bare JSON body deserialized into
        /// UmFeaturesProductKeyReq. Its UriTemplate has no path variables, so nothing in the URL
        /// reaches the method.
        /// </summary>
        [SwaggerWcfHeader("SageUser", true, Description = "Fcs User", Default = "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, Description = "Fcs Workgroup", Default = "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, Description = "Fcs Security Token", Default = "FCSTOKEN")]
        [SwaggerWcfPath(Title = "umfeaturesproductkey", Description = "Let you get umapi features product key for current tenant.")]
        [OperationContract]
        [CorsEnabledService.CorsEnabled]
        [WebInvoke(Method = "POST", UriTemplate = "umfeaturesproductkey", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UmFeaturesProductKeyRep UmFeaturesProductKey(UmFeaturesProductKeyReq p_oReq);
        #endregion

        #region LicenseCreate
        /// <summary>
        /// LicenseCreate and DefaultLicenseCreate share DataLicenseCreate and RetourLicenseCreate.
        /// A change to either type alters the JSON contract of both routes at once.
        /// </summary>
        [SwaggerWcfHeader("SageUser", true, Description = "Fcs User", Default = "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, Description = "Fcs Workgroup", Default = "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, Description = "Fcs Security Token", Default = "FCSTOKEN")]
        [SwaggerWcfPath(Title = "Create License", Description = "Let you create license for the current tenant.")]
        [OperationContract]
        [CorsEnabledService.CorsEnabled]
        [WebInvoke(Method = "POST", UriTemplate = "licensecreate", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        RetourLicenseCreate LicenseCreate(DataLicenseCreate data_in);
        #endregion

        #region DefaultLicenseCreate
        /// <summary>
        /// DefaultLicenseCreate differs from LicenseCreate here only in route, method name and
        /// Swagger text. The contract gives both the same data_in shape, so the Swagger text alone
        /// tells a default licence apart from a tenant one.
        /// </summary>
        [SwaggerWcfHeader("SageUser", true, Description = "Fcs User", Default = "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, Description = "Fcs Workgroup", Default = "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, Description = "Fcs Security Token", Default = "FCSTOKEN")]
        [SwaggerWcfPath(Title = "Create Default License", Description = "Let you create a default license.")]
        [OperationContract]
        [CorsEnabledService.CorsEnabled]
        [WebInvoke(Method = "POST", UriTemplate = "defaultlicensecreate", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        RetourLicenseCreate DefaultLicenseCreate(DataLicenseCreate data_in);
        #endregion

        #region LicenseUpdate
        /// <summary>
        /// LicenseUpdate receives a DataLicenseUpdate body and answers with RetourLicenseUpdate.
        /// Whatever happens on failure must show up in that response type, because the contract
        /// declares no fault types for any operation.
        /// </summary>
        [SwaggerWcfHeader("SageUser", true, Description = "Fcs User", Default = "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, Description = "Fcs Workgroup", Default = "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, Description = "Fcs Security Token", Default = "FCSTOKEN")]
        [SwaggerWcfPath(Title = "Update License", Description = "Let you update license for the current tenant.")]
        [OperationContract]
        [CorsEnabledService.CorsEnabled]
        [WebInvoke(Method = "POST", UriTemplate = "licenseupdate", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        RetourLicenseUpdate LicenseUpdate(DataLicenseUpdate data_in);
        #endregion

        #region DefaultLicenseUpdate
        /// <summary>
        /// DefaultLicenseUpdate mirrors LicenseUpdate with the same request and response types. It
        /// is bound to its own literal route, defaultlicenseupdate.
        /// </summary>
        [SwaggerWcfHeader("SageUser", true, Description = "Fcs User", Default = "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, Description = "Fcs Workgroup", Default = "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, Description = "Fcs Security Token", Default = "FCSTOKEN")]
        [SwaggerWcfPath(Title = "Update Default License", Description = "Let you update a default license.")]
        [OperationContract]
        [CorsEnabledService.CorsEnabled]
        [WebInvoke(Method = "POST", UriTemplate = "defaultlicenseupdate", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        RetourLicenseUpdate DefaultLicenseUpdate(DataLicenseUpdate data_in);
        #endregion

        #region LicenseDelete
        /// <summary>
        /// LicenseDelete uses POST and not the HTTP DELETE verb. The data_in body is what the
        /// implementation has to rely on to choose the licence, since the route has no segments.
        /// </summary>
        [SwaggerWcfHeader("SageUser", true, Description = "Fcs User", Default = "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, Description = "Fcs Workgroup", Default = "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, Description = "Fcs Security Token", Default = "FCSTOKEN")]
        [SwaggerWcfPath(Title = "Delete License", Description = "Let you delete license for the current tenant.")]
        [OperationContract]
        [CorsEnabledService.CorsEnabled]
        [WebInvoke(Method = "POST", UriTemplate = "licensedelete", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        RetourLicenseDelete LicenseDelete(DataLicenseDelete data_in);
        #endregion

        #region DefaultLicenseDelete
        /// <summary>
        /// DefaultLicenseDelete pairs with LicenseDelete, sharing DataLicenseDelete and
        /// RetourLicenseDelete. The route string is the only part of the binding that differs
        /// between the two.
        /// </summary>
        [SwaggerWcfHeader("SageUser", true, Description = "Fcs User", Default = "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, Description = "Fcs Workgroup", Default = "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, Description = "Fcs Security Token", Default = "FCSTOKEN")]
        [SwaggerWcfPath(Title = "Delete Default License", Description = "Let you delete a default license.")]
        [OperationContract]
        [CorsEnabledService.CorsEnabled]
        [WebInvoke(Method = "POST", UriTemplate = "defaultlicensedelete", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        RetourLicenseDelete DefaultLicenseDelete(DataLicenseDelete data_in);
        #endregion

        #region LicenseDetails
        /// <summary>
        /// LicenseDetails and DefaultLicenseDetails both take DataLicenseDetails and return
        /// RetourLicenseDetails as bare JSON. A client can switch between the two routes without
        /// changing its payload.
        /// </summary>
        [SwaggerWcfHeader("SageUser", true, Description = "Fcs User", Default = "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, Description = "Fcs Workgroup", Default = "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, Description = "Fcs Security Token", Default = "FCSTOKEN")]
        [SwaggerWcfPath(Title = "License details", Description = "Let you get license details for the current tenant.")]
        [OperationContract]
        [CorsEnabledService.CorsEnabled]
        [WebInvoke(Method = "POST", UriTemplate = "licensedetails", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        RetourLicenseDetails LicenseDetails(DataLicenseDetails data_in);
        #endregion

        #region DefaultLicenseDetails
        /// <summary>
        /// DefaultLicenseDetails is documented as reading default licence details and not tenant
        /// ones. The signature alone does not enforce that distinction, which lives entirely in the
        /// implementation behind this route.
        /// </summary>
        [SwaggerWcfHeader("SageUser", true, Description = "Fcs User", Default = "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, Description = "Fcs Workgroup", Default = "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, Description = "Fcs Security Token", Default = "FCSTOKEN")]
        [SwaggerWcfPath(Title = "Default License details", Description = "Let you get default license details.")]
        [OperationContract]
        [CorsEnabledService.CorsEnabled]
        [WebInvoke(Method = "POST", UriTemplate = "defaultlicensedetails", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        RetourLicenseDetails DefaultLicenseDetails(DataLicenseDetails data_in);
        #endregion

        #region LicenseList
        /// <summary>
        /// LicenseList has no parameter, so a POST with an empty body is enough. The whole list
        /// comes back in a single RetourLicenseList. Because the contract has no paging or filter
        /// argument, any narrowing would need a new request type and a changed signature.
        /// </summary>
        [SwaggerWcfHeader("SageUser", true, Description = "Fcs User", Default = "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, Description = "Fcs Workgroup", Default = "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, Description = "Fcs Security Token", Default = "FCSTOKEN")]
        [SwaggerWcfPath(Title = "License List", Description = "Let you get license list for the current tenant.")]
        [OperationContract]
        [CorsEnabledService.CorsEnabled]
        [WebInvoke(Method = "POST", UriTemplate = "licenselist", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        RetourLicenseList LicenseList();
        #endregion

        #region DefaultLicenseList
        /// <summary>
        /// DefaultLicenseList closes the contract as the parameterless counterpart of LicenseList,
        /// returning the same RetourLicenseList type. Any new operation added after it needs the
        /// same attribute stack to show up in Swagger and be reachable over the web binding.
        /// </summary>
        [SwaggerWcfHeader("SageUser", true, Description = "Fcs User", Default = "FCSUSER")]
        [SwaggerWcfHeader("SageWkGrp", true, Description = "Fcs Workgroup", Default = "FCSWORKGROUP")]
        [SwaggerWcfHeader("SageAuth", true, Description = "Fcs Security Token", Default = "FCSTOKEN")]
        [SwaggerWcfPath(Title = "Default License List", Description = "Let you get default license list.")]
        [OperationContract]
        [CorsEnabledService.CorsEnabled]
        [WebInvoke(Method = "POST", UriTemplate = "defaultlicenselist", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        RetourLicenseList DefaultLicenseList();
        #endregion
    }
    #endregion
}

using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Xml.Serialization;

namespace TorsaTo
{
    /// <summary>
    /// The interface has no access modifier, so it is internal to its assembly. Every operation has
    /// the same attribute set: the CORS marker and three Swagger headers (SageUser, SageWkGrp,
    /// SageAuth), each declared as required. Swagger only documents these headers; nothing here
    /// enforces them. A new operation should copy the full attribute set, or its Swagger entry and
    /// CORS handling will differ from the others. YoudocGetConfig and DatalinkGetConfig take no
    /// parameter, so callers still send a POST, but no request object is read for them.
    /// </summary>
    [ServiceContract]
    interface IGED
    {
        #region GED copyrights

        /// <summary>
        /// Copyrights settings values
        /// </summary>
        /// <returns>Copyrights settings or error</returns>
        [OperationContract]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Ged Copyrights Get", "Let you get copyrights option.")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [CorsEnabledService.CorsEnabled]
        [WebInvoke(Method = "POST",
          RequestFormat = WebMessageFormat.Json,
          ResponseFormat = WebMessageFormat.Json,
          BodyStyle = WebMessageBodyStyle.Bare,
          UriTemplate = "gedcopyrightsget")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        GED.GedCopyrightsGetRep GedCopyrightsGet(GED.GedCopyrightsGetReq p_oReq);

        #endregion GED copyrights

        #region Youdoc

        /// <summary>
        /// Youdoc get config values
        /// </summary>
        /// <returns>Youdoc get config or error</returns>
        [OperationContract]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Youdoc Get Config", "Let you get youdocs configuration.")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [CorsEnabledService.CorsEnabled]
        [WebInvoke(Method = "POST",
          RequestFormat = WebMessageFormat.Json,
          ResponseFormat = WebMessageFormat.Json,
          BodyStyle = WebMessageBodyStyle.Bare,
          UriTemplate = "youdoc/getconfig")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        GED.YoudocGetConfigRep YoudocGetConfig();

        /// <summary>
        /// Youdoc set config
        /// </summary>
        /// <param name="p_oDataReq">Request parameters</param>
        [OperationContract]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Youdoc Set Config", "Let you set youdocs configuration.")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [CorsEnabledService.CorsEnabled]
        [WebInvoke(Method = "POST",
          RequestFormat = WebMessageFormat.Json,
          ResponseFormat = WebMessageFormat.Json,
          BodyStyle = WebMessageBodyStyle.Bare,
          UriTemplate = "youdoc/setconfig")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        GED.YoudocSetConfigRep YoudocSetConfig(GED.YoudocSetConfigReq p_oDataReq);
        #endregion Youdoc

        #region Datalink

        /// <summary>
        /// Datalink get config
        /// </summary>
        /// <returns>Datalink get config or error</returns>
        [OperationContract]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Datalink Get Config", "Let you get datalink configuration.")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [CorsEnabledService.CorsEnabled]
        [WebInvoke(Method = "POST",
          RequestFormat = WebMessageFormat.Json,
          ResponseFormat = WebMessageFormat.Json,
          BodyStyle = WebMessageBodyStyle.Bare,
          UriTemplate = "datalink/getconfig")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        GED.DatalinkGetConfigRep DatalinkGetConfig();

        /// <summary>
        /// Datalink set config
        /// </summary>
        /// <param name="p_oDataReq">Request parameters</param>
        [OperationContract]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Datalink Set Config", "Let you set datalink configuration.")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [CorsEnabledService.CorsEnabled]
        [WebInvoke(Method = "POST",
          RequestFormat = WebMessageFormat.Json,
          ResponseFormat = WebMessageFormat.Json,
          BodyStyle = WebMessageBodyStyle.Bare,
          UriTemplate = "datalink/setconfig")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        GED.DatalinkSetConfigRep DatalinkSetConfig(GED.DatalinkSetConfigReq p_oDataReq);

        /// <summary>
        /// Get the document from URL linked to datalink
        /// </summary>
        /// <param name="p_oDataReq">Request parameters</param>
        /// <returns>all informations relative to the document </returns>
        [OperationContract]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Datalink Get Doc", "Let you get the document from GED using a link.")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageUser", true, "Fcs User", "FCSUSER")]
        [CorsEnabledService.CorsEnabled]
        [WebInvoke(Method = "POST",
          RequestFormat = WebMessageFormat.Json,
          ResponseFormat = WebMessageFormat.Json,
          BodyStyle = WebMessageBodyStyle.Bare,
          UriTemplate = "datalink/getdoc")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        GED.DatalinkGetDocRep DatalinkGetDoc(GED.DatalinkGetDocReq p_oDataReq);

        #endregion Datalink
    }
}

/*
 * Declares a WCF service contract with one JSON-over-POST operation at the getconnectionstring
 * path. It receives a Security.ConnectionStringReq body and returns a
 * Security.ConnectionStringRep.
 */
using System.ComponentModel.DataAnnotations;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using SwaggerWcf.Attributes;
using DevTrends.WCFDataAnnotations;
using System.ServiceModel.Channels;
using Message = System.ServiceModel.Channels.Message;

namespace PrilaNia {
    /// <summary>
    /// Because the body style is Bare, the posted JSON maps straight onto p_oDataReq, with no
    /// wrapper object around it.
    /// </summary>
    [ServiceContract]
    public interface ISecurity
    {
        //Get Connection String
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "getconnectionstring")]
        [SwaggerWcfHeaderAttribute("SageUser", true, "Fcs User", "FCSUSER")]
        [SwaggerWcfHeaderAttribute("SageWkGrp", true, "Fcs Workgroup", "FCSWORKGROUP")]
        [SwaggerWcfHeaderAttribute("SageAuth", true, "Fcs Security Token", "FCSTOKEN")]
        [SwaggerWcfPath("Get Connection String", "Let you get product connection string.")]
        [CorsEnabledService.CorsEnabled] [OperationContract] Security.ConnectionStringRep GetConnectionString(Security.ConnectionStringReq p_oDataReq);
    }
}

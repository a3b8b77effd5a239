/*
 * Declares a WCF contract with three POST operations reachable at the URI templates shown, each
 * described for Swagger and marked for CORS; two exchange raw streams, while one returns a
 * VersionRep serialized as JSON.
 */
using CorsEnabledService;
using static PrilaNia.Home;
using SwaggerWcf.Attributes;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace PrilaNia
{
    [ServiceContract()]
    public interface IHome
    {
        [SwaggerWcfPath("Are You Ready", "Test if the service is started.")]
        [WebInvoke(Method = "POST"
         , BodyStyle = WebMessageBodyStyle.Bare
         , UriTemplate = "areyouready")]
        [CorsEnabled]
        [OperationContract()]
        Stream Areyouready();

        /// <summary>
        /// Bare body style hands the whole request body to the Stream parameter, and the operation
        /// sends no result back.
        /// </summary>
        [SwaggerWcfPath("Home Page", "Let you get home page")]
        [WebInvoke(Method = "POST"
         , BodyStyle = WebMessageBodyStyle.Bare
         , UriTemplate = "homepage")]
        [CorsEnabled]
        [OperationContract()]
        void HomePage(Stream data);

        /// <summary>
        /// VersionRep resolves through the static import of Home.
        /// </summary>
        [SwaggerWcfPath("Product Versions", "Let you get product versions")]
        [WebInvoke(Method = "POST"
         , RequestFormat = WebMessageFormat.Json
         , ResponseFormat = WebMessageFormat.Json
         , BodyStyle = WebMessageBodyStyle.Bare
         , UriTemplate = "productversions")]
        [CorsEnabled]
        [OperationContract()]
        VersionRep ProductVersions();
    }
}

/*
 * Declares the public web contract for checking that the service is up and for serving home page
 * widgets, both as POST endpoints with raw streams and no JSON formats.
 */
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace TorsaTo
{
    /// <summary>
    /// Neither operation declares the Swagger security headers used elsewhere. HomePage takes its
    /// widget name from the last URI path segment and receives the request body unparsed as a
    /// Stream, which requires the Bare body style.
    /// </summary>
    [ServiceContract]
    public interface IHome
    {
        /// <summary>
        /// Test the communication with the service
        /// </summary>
        [OperationContract]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Are You Ready", "Test if the service is started.")]
        [CorsEnabledService.CorsEnabled]
        [WebInvoke(Method = "POST",
          BodyStyle = WebMessageBodyStyle.Bare,
          UriTemplate = "areyouready")]
        Stream Areyouready();

        /// <summary>
        /// Get Home page
        /// </summary>
        /// <param name="widget">Page</param>
        [OperationContract]
        [SwaggerWcf.Attributes.SwaggerWcfPath("Home Page", "Let you get home page")]
        [CorsEnabledService.CorsEnabled]
        [WebInvoke(Method = "POST",
                    BodyStyle = WebMessageBodyStyle.Bare,
                    UriTemplate = "homepage/{widget}")]
        void HomePage(string widget, Stream data);
    }
}

/*
 * Provides a WCF web service with a readiness check that answers "Ok" and a HomePage operation
 * that sends the caller on with an HTTP 302 redirect. HomePage picks the host to redirect to from
 * the ApplicationSettings section and, when configured, from the request's Referer. It reads a
 * form-encoded body and copies the user, workgroup and auth values into response headers. A static
 * Debug flag, shared by all instances, adds console output on top of the trace output that is
 * always written.
 */
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;
using System.Text;
using System.Web;
using System.Text.RegularExpressions;

namespace TorsaTo
{
    [SwaggerWcf("/DTSHome")]
    public class Home : IHome
    {
        /// <summary>
        /// Static, so setting it once turns on console output for every instance.
        /// </summary>
        public static Boolean Debug = false;

        [SwaggerWcfTag("DTSHome")]
        public Stream Areyouready()
        {
            String rep = "Ok";

            // The body is the UTF-8 bytes of the text, here just the two letters O and k.
            return new MemoryStream(Encoding.UTF8.GetBytes(rep));
        }

        [SwaggerWcfTag("DTSHome", false)]
        public void HomePage(string widget, System.IO.Stream data)
        {
            if (Debug)
            {
                Console.WriteLine("HomePage method has been called");
            }

            // Both websitehost and websitehostdefault are read through ToString, so each key must
            // exist in this section.
            var appSettings = ConfigurationManager.GetSection("ApplicationSettings") as System.Collections.Specialized.NameValueCollection;

            string hosttoreturn = "";
            if (Debug)
            {
                Console.WriteLine("websitehost : " + appSettings["websitehost"].ToString());
                Console.WriteLine("websitehostdefault : " + appSettings["websitehostdefault"].ToString());
            }
            System.Diagnostics.Trace.TraceInformation("websitehost : " + appSettings["websitehost"].ToString());
            System.Diagnostics.Trace.TraceInformation("websitehostdefault : " + appSettings["websitehostdefault"].ToString());

            // The Referer is consulted only when websitehost holds a '*'; otherwise the default
            // host is always used.
            if (appSettings["websitehost"].ToString().Contains("*"))
            {
                var incomingrequestheader = System.ServiceModel.Web.WebOperationContext.Current.IncomingRequest.Headers;
                if (incomingrequestheader.AllKeys.Contains("Referer") && !string.IsNullOrWhiteSpace(incomingrequestheader.Get("Referer")))
                {
                    var uri = new Uri(incomingrequestheader.Get("Referer"));
                    hosttoreturn = uri.Scheme + "://" + uri.Host + ((uri.Port != 80) ? ":" + uri.Port.ToString() : "");

                    // The caller's site is taken only when it matches websitehost, whose '*' stands for any text.
                    if (!Regex.IsMatch(uri.Scheme + "://" + uri.Authority, "^" + Regex.Escape(appSettings["websitehost"].ToString()).Replace(@"\*", ".*") + "$", RegexOptions.IgnoreCase))
                        hosttoreturn = appSettings["websitehostdefault"].ToString();

                }
                else
                {
                    // A missing or blank Referer falls back to the default host.
                    hosttoreturn = appSettings["websitehostdefault"].ToString();

                }
            }
            else
            {
                hosttoreturn = appSettings["websitehostdefault"].ToString();
            }


            StreamReader reader = new StreamReader(data);
            string paramsdata = reader.ReadToEnd();

            var param = new System.Collections.Specialized.NameValueCollection();

            // Each pair is split at its first '=' only, so "a=b=c" gives key a the value "b=c". A
            // piece without '=' becomes a key with an empty value. Repeated keys are added again,
            // and the indexer then returns their values joined by commas.
            foreach (var paramPair in paramsdata.Split('&'))
            {
                if (paramPair.IndexOf('=') > -1)
                {

                    var paramPairArray = paramPair.Split(new[] { '=' }, 2);
                    param.Add(paramPairArray[0], paramPairArray[1]);

                }
                else
                {
                    param.Add(paramPair, string.Empty);
                }

            }




            // Sets 302 Found, so Location decides where the client goes next.
            WebOperationContext.Current.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.Found;
            // The user stays URL-encoded, as the services that read SageUser decode it.
            WebOperationContext.Current.OutgoingResponse.Headers.Add("SageUser", param["redirectusr"]);
            WebOperationContext.Current.OutgoingResponse.Headers.Add("SageWkGrp", WebUtility.UrlDecode(param["redirectwkgrp"]));
            WebOperationContext.Current.OutgoingResponse.Headers.Add("SageAuth", WebUtility.UrlDecode(param["redirectauth"]));
            // Each "--" in widget becomes a path separator, so "sales--board" gives host +
            // "/sales/board/index.html".
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Location", hosttoreturn + "/" + widget.Replace("--", "/") + "/index.html");


        }

        /// <summary>
        /// Flushes buffered trace output when the instance is finalized.
        /// </summary>
        ~Home()
        {
            Trace.Flush();
        }
    }
}

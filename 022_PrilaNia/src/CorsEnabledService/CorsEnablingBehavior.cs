/*
 * Adds CORS handling to a WCF endpoint, limited to operations whose behaviors include
 * CorsEnabledAttribute. When the service is dispatched, the endpoint behavior collects those
 * operations and installs one message inspector for them. The inspector checks each matching
 * request that carries an Origin header against a comma-separated host whitelist. That whitelist
 * is read once from an XML config file located through a registry install path, and cached in
 * static fields shared by every inspector. An unmatched origin is logged to the Application event
 * log and throws, while a matched origin is passed as correlation state to BeforeSendReply, which
 * echoes it in Access-Control-Allow-Origin.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.Xml.XPath;
using Microsoft.Win32;
using DevTrends.WCFDataAnnotations;

namespace CorsEnabledService
{
    class CorsEnabledMessageInspector : IDispatchMessageInspector
    {
        /// <summary>
        /// Holds the operation names compared against the request's HttpOperationName property.
        /// </summary>
        private List<string> corsEnabledOperationNames;
        /// <summary>
        /// Static and loaded lazily on the first request with an Origin header, then never reset,
        /// so later registry or config changes are not seen until the process restarts.
        /// </summary>
        private static string m_strInstallPath;
        private static string[] m_arrWhiteListHost;

        public CorsEnabledMessageInspector(List<OperationDescription> corsEnabledOperations)
        {
            this.corsEnabledOperationNames = corsEnabledOperations.Select(o => o.Name).ToList();
        }

        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            var httpRequestProperty = (request.Properties[HttpRequestMessageProperty.Name] as HttpRequestMessageProperty);
            object httpOperationName;
            request.Properties.TryGetValue("HttpOperationName", out httpOperationName);

            // Requests with no HTTP property, no operation name, or a different operation fall
            // through to return null, so BeforeSendReply adds no header.
            if (httpRequestProperty != null && httpOperationName != null && corsEnabledOperationNames.Contains(httpOperationName as string))
            {
                var origin = httpRequestProperty.Headers["Origin"];

                if (origin != null)
                {
                    bool bWhiteListHostOK = false;

                    if (m_arrWhiteListHost == null)
                    {
                        if (m_strInstallPath == null)
                        {
                            string strInstallPath = "";

                            RegistryKey oKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\RALDEVIO\Common");

                            if (oKey != null)
                            {
                                strInstallPath = (string)oKey.GetValue("INSTALLPATH");
                                oKey.Close();
                            }
                            // Appends a trailing backslash if missing, e.g. "C:\App" becomes
                            // "C:\App\", so the config file name can be concatenated directly.
                            if (string.Compare(strInstallPath.Substring(strInstallPath.Length - 1, 1), "\\") != 0)
                                strInstallPath = strInstallPath + "\\";
                            m_strInstallPath = strInstallPath;
                        }

                        XPathDocument oConfigFile = new XPathDocument(m_strInstallPath + "Sage.SCASServer.Service.exe.config");

                        // A value such as "a.com, *" splits into "a.com" and " *" with no
                        // trimming; OriginMatchesHost trims host entries, but the "*" comparison
                        // below is exact.
                        m_arrWhiteListHost = oConfigFile.CreateNavigator().SelectSingleNode("//configuration/ApplicationSettings/add[@key='redirectwhitelisthost']").GetAttribute("value", "").Split(',');
                    }

                    for (int i = 0; i < m_arrWhiteListHost.Length; i++)
                    {
                        // A "*" entry does not accept every origin; it accepts the origin only
                        // when it matches the host named in the Referer header.
                        if (string.Compare(m_arrWhiteListHost[i], "*") == 0)
                        {
                            if (httpRequestProperty.Headers.AllKeys.Contains("Referer") && !string.IsNullOrWhiteSpace(httpRequestProperty.Headers["Referer"]))
                            {
                                Uri oReferer = new Uri(httpRequestProperty.Headers["Referer"]);

                                if (!string.IsNullOrWhiteSpace(oReferer.Host) && OriginMatchesHost(origin, oReferer.Host))
                                {
                                    bWhiteListHostOK = true;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrWhiteSpace(m_arrWhiteListHost[i]) && OriginMatchesHost(origin, m_arrWhiteListHost[i]))
                            {
                                bWhiteListHostOK = true;
                                break;
                            }
                        }
                    }

                    if (!bWhiteListHostOK)
                    {
                        using (EventLog oEventLog = new EventLog("Application"))
                        {
                            oEventLog.Source = "Application";
                            oEventLog.WriteEntry("CORS error : http origin unknown [" + origin + "]", EventLogEntryType.Error);
                        }
                        // Throwing here stops the request before the operation runs, after the
                        // event log entry is written.
                        throw new Exception("CORS error : http origin unknown [" + origin + "]");
                    }
                    else
                        return origin;
                }
            }

            return null;
        }

        private static bool OriginMatchesHost(string origin, string host)
        {
            if (string.IsNullOrWhiteSpace(origin) || string.IsNullOrWhiteSpace(host))
                return false;
            host = host.Trim();
            if (string.Equals(origin, host, StringComparison.OrdinalIgnoreCase))
                return true;
            Uri oOrigin;
            if (!Uri.TryCreate(origin, UriKind.Absolute, out oOrigin) || string.IsNullOrEmpty(oOrigin.Host))
                return false;
            string strSuffix = host.StartsWith(".") ? host : "." + host;
            // Authority is included so whitelist entries that carry a port, such as
            // "example.com:8443", can match exactly.
            foreach (string strOriginHost in new[] { oOrigin.Host, oOrigin.Authority })
            {
                if (string.Equals(strOriginHost, host, StringComparison.OrdinalIgnoreCase)
                    || strOriginHost.EndsWith(strSuffix, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        public void BeforeSendReply(ref Message reply, object correlationState)
        {
            var origin = correlationState as string;
            if (origin != null)
            {
                HttpResponseMessageProperty httpResponseProperty = null;
                // Reuses an existing response property so headers already set on it are kept.
                if (reply.Properties.ContainsKey(HttpResponseMessageProperty.Name))
                {
                    httpResponseProperty = (HttpResponseMessageProperty)reply.Properties[HttpResponseMessageProperty.Name];
                }
                else
                {
                    httpResponseProperty = new HttpResponseMessageProperty();
                    reply.Properties.Add(HttpResponseMessageProperty.Name, httpResponseProperty);
                }

                // Echoes the specific validated origin rather than "*".
                httpResponseProperty.Headers.Add("Access-Control-Allow-Origin", origin);
            }
        }
    }

    class EnableCorsEndpointBehavior : IEndpointBehavior
    {
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
            // N/A
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            // N/A
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            // Each endpoint gets its own inspector, and only operations carrying
            // CorsEnabledAttribute take part.
            var corsEnabledOperations = endpoint.Contract.Operations.Where(o => o.Behaviors.Find<CorsEnabledAttribute>() != null).ToList();
            endpointDispatcher.DispatchRuntime.MessageInspectors.Add(new CorsEnabledMessageInspector(corsEnabledOperations));
        }

        public void Validate(ServiceEndpoint endpoint)
        {
            // N/A
        }
    }
}

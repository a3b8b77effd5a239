/*
 * Answers a readiness probe, turns a posted login form into a browser redirect to the web client,
 * and reports file versions of installed libraries. HomePage reads the ApplicationSettings section
 * and picks the redirect host. It uses the Referer's origin when websitehost holds a '*' and the
 * Referer matches it; otherwise it uses websitehostdefault. It then parses the URL-encoded form
 * body and answers with a 302 whose custom headers carry the user, workgroup and auth values. The
 * static Debug and ShowFriendlyMessage flags are shared by every instance.
 */
using SwaggerWcf.Attributes;
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;
using System.Text;
using System.Text.RegularExpressions;

namespace PrilaNia
{
    [SwaggerWcf("/SCPSHome")]
    public class Home : IHome
    {
        /// <summary>
        /// Carries two file versions; both are empty strings when ShowFriendlyMessage is false, and
        /// bfl stays null when its library file is absent.
        /// </summary>
        public class VersionRep
        {
            public string xcs;
            public string bfl;
        }
        /// <summary>
        /// Gates console output only; Trace output below is written regardless.
        /// </summary>
        public static bool Debug =  false;
		public static bool ShowFriendlyMessage = false;
        /// <summary>
        /// Returns the UTF-8 text "Ok" so a caller can tell the service is up.
        /// </summary>
        [SwaggerWcfTag(displayTag: "SCPSHome", allowDeprecated: false)]
        public Stream Areyouready()
        {
            var info = "Ok";
            return new MemoryStream(Encoding.UTF8.GetBytes(info));
        }

        /// <summary>
        /// Homepage
        /// </summary>
        [SwaggerWcfTag(displayTag: "SCPSHome", allowDeprecated: false)]
        public void HomePage(Stream data)
        {
            if (Debug)
            {
                Console.WriteLine("HomePage method has been called");
            }

            // The section must define both websitehost and websitehostdefault, since each value is
            // read with ToString without a null check.
            NameValueCollection appSettings = (NameValueCollection)ConfigurationManager.GetSection("ApplicationSettings");
            string websitehost = "";

            if (Debug)
            {
                Console.WriteLine("websitehost : " + appSettings["websitehost"].ToString());
                Console.WriteLine("websitehostdefault : " + appSettings["websitehostdefault"].ToString());
            }
            Trace.TraceInformation("websitehost : " + appSettings["websitehost"].ToString());
            Trace.TraceInformation("websitehostdefault : " + appSettings["websitehostdefault"].ToString());

            // Without a '*' the configured host is never compared and the default is always used.
            if (appSettings["websitehost"].ToString().Contains("*"))
            {

                System.Net.WebHeaderCollection hc = WebOperationContext.Current.IncomingRequest.Headers;
                if (hc.AllKeys.Contains("Referer") && !string.IsNullOrWhiteSpace(hc["Referer"]))
                {
                    Uri uri = new Uri(hc["Referer"]);
                    websitehost = uri.Scheme + Uri.SchemeDelimiter + uri.Host + (uri.Port != 80 ? ":" + uri.Port.ToString() : "");
                    // The caller's site is taken only when it matches websitehost, whose '*' stands for any text.
                    if (!Regex.IsMatch(uri.Scheme + Uri.SchemeDelimiter + uri.Authority, "^" + Regex.Escape(appSettings["websitehost"].ToString()).Replace(@"\*", ".*") + "$", RegexOptions.IgnoreCase))
                    {
                        websitehost = appSettings["websitehostdefault"].ToString();
                    }
                }
                else
                {
                    websitehost = appSettings["websitehostdefault"].ToString();
                }
            }
            else
            {
                websitehost = appSettings["websitehostdefault"].ToString();
            }
          
            // The body is expected to be application/x-www-form-urlencoded; keys and values are
            // kept encoded at this stage.
            string body = new StreamReader(data).ReadToEnd();
            // parse the content
            NameValueCollection pairs = new NameValueCollection();
            // An empty body gives one empty pair, stored with an empty value; a repeated key makes
            // pairs[key] return its values joined by commas.
            foreach (string pair in body.Split('&'))
            {
                // account for malformed pairs
                if (pair.IndexOf('=') > -1)
                {
                    var item = pair.Split('=');
                    pairs.Add(item[0], item[1]);
                }
                else
                {
                    pairs.Add(pair, string.Empty);
                }
            }

            // 302 Found makes the browser follow the Location header added last.
            WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Found;
            // The user stays URL-encoded, as the services that read SageUser decode it.
            WebOperationContext.Current.OutgoingResponse.Headers.Add("SageUser", pairs["redirectusr"]);
            WebOperationContext.Current.OutgoingResponse.Headers.Add("SageWkGrp", WebUtility.UrlDecode(pairs["redirectwkgrp"]));
            WebOperationContext.Current.OutgoingResponse.Headers.Add("SageAuth", WebUtility.UrlDecode(pairs["redirectauth"]));

            WebOperationContext.Current.OutgoingResponse.Headers.Add("Location", websitehost + "/SCPS/index.html");
        }


        [SwaggerWcfTag(displayTag: "SCPSHome", allowDeprecated: false)]
        public VersionRep ProductVersions()
        {
            VersionRep oRep = new VersionRep();

            if (ShowFriendlyMessage == false)
            {
                oRep.xcs = "";
                oRep.bfl = "";
            }
            else
            {
                // The install folder comes from INSTALLPATH under the HKLM key; both version
                // lookups are built from it.
                var installpath = (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\XRT\Common").GetValue("INSTALLPATH");
                oRep.xcs = FileVersionInfo.GetVersionInfo(installpath + @"\PrilaNia.dll").FileVersion;
                if (File.Exists(installpath + @"\apifmtloc16.dll"))
                {
                    oRep.bfl = FileVersionInfo.GetVersionInfo(installpath + @"\apifmtloc16.dll").FileVersion.Replace(", ", ".");
                }
            }
            return oRep;
        }

        /// <summary>
        /// Flushes trace listeners when the instance is finalized, so buffered trace lines are
        /// written out.
        /// </summary>
        ~Home()
        {
            Trace.Flush();
        }
    }
}

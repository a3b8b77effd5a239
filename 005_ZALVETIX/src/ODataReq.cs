/*
 * Sends JSON requests to an OData service whose base URL is looked up once per process from the
 * local machine registry and a tenants config file. The ODataReq constructor stores that URL in a
 * static field shared by every instance. Its public methods build a relative URL or a JSON body
 * and pass it to the private SendRequest. SendRequest uses WebClientEx for a 20-second timeout,
 * adds optional Token headers, and turns HTTP failures into exceptions that carry the response
 * body. An instance must be constructed before any call, because BaseODataUrl stays empty until
 * then.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Cache;
using System.Net.Security;
using System.IO;
using System.Text;
using System.Xml.XPath;

namespace ZALVETIX
{
    /// <summary>
    /// WebClient subclass that applies one Timeout value, in milliseconds, to both the request as a
    /// whole and each read or write on the stream of every request it creates.
    /// </summary>
    class WebClientEx : WebClient
    {
        public int Timeout { get; set; }
        protected override WebRequest GetWebRequest(Uri uri)
        {
            var webRequest = base.GetWebRequest(uri);
            webRequest.Timeout = this.Timeout;
            ((HttpWebRequest)webRequest).ReadWriteTimeout = this.Timeout;
            return webRequest;
        }
    }

    /// <summary>
    /// Optional header values; SendRequest sends each one only when it is not null or whitespace.
    /// </summary>
    public class Token
    {
        public string SageAuth { get; set; }
        public string SageUsr { get; set; }
        public string SageWkGrp { get; set; }
    }

    public class ODataReq
    {
        /// <summary>
        /// Static, so it is resolved once and shared by all instances; an empty string means it has
        /// not been resolved yet.
        /// </summary>
        public static string BaseODataUrl = "";
        /// <summary>
        /// When true, SendRequest writes each URL, request body, response and error to the console
        /// with a timestamp.
        /// </summary>
        public bool Debug = false;
        public Token Token { get; set; }

        public ODataReq()
        {
            // Recherche de l'url de connexion à SXA
            if (string.IsNullOrEmpty(BaseODataUrl))
            {
                string strODataPath = "";
                // OpenSubKey returns null when the key is missing, which leaves the path empty and
                // leads to exception (1).
                using (RegistryKey rkInstall = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\XRT\SXA\INSTANCES\0"))
                {
                    if (rkInstall != null)
                    {
                        strODataPath = rkInstall.GetValue("Path").ToString();
                        rkInstall.Close();
                    }
                    if (string.IsNullOrEmpty(strODataPath))
                    {
                        throw new Exception("NO ODATA SERVER WAS INSTALLED (1).");
                    }

                    // Loading throws if the config file under the registry path does not exist.
                    XPathDocument xpdoc = new XPathDocument(strODataPath + @"\Odata\_tenants.config");
                    // Reads the ODataUrlPath attribute of the root ConnectCfg element; an
                    // attribute value of X gives a BaseODataUrl of X/odata/.
                    XPathNavigator xpnav = xpdoc.CreateNavigator().SelectSingleNode("/ConnectCfg/@ODataUrlPath");
                    if (xpnav != null)
                    {
                        BaseODataUrl = xpnav.Value + "/odata/";
                    }
                    else
                    {
                        throw new Exception("NO ODATA SERVER WAS INSTALLED (2).");
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the response holds an empty value array, meaning no dictionary
        /// entry has this code; a match, or a response formatted differently, gives false.
        /// </summary>
        public bool IsStatusLoc(string p_strCode)
        {
            bool bRes = false;
            // Single quotes are doubled for the OData string literal before URL escaping, so O'K
            // becomes O''K, then O%27%27K, inside the %27 quotes.
            string strRes = SendRequest(BaseODataUrl + "LocalizationDictionarySet?$filter=LocCode%20eq%20%27" + Uri.EscapeDataString((p_strCode ?? "").Replace("'", "''")) + "%27", "", "GET");
            // Matching is on exact text with no spaces, so it depends on value following another
            // property in the server's compact JSON.
            if (!string.IsNullOrEmpty(strRes) && strRes.Contains(",\"value\":[]"))
            {
                bRes = true;
            }
            return bRes;
        }

        public void AddStatusLoc(string p_strCode, string p_strLcId, string p_strLoc)
        {
            // Maps each of the 24 supported codes to a fixed ID; any other code makes the indexer
            // throw KeyNotFoundException before a request is sent.
            Dictionary<string, int> dicId = new Dictionary<string, int>();

            dicId.Add("TKERROR", 1);
            dicId.Add("PAYINPROGRESS", 2);
            dicId.Add("COMERROR", 3);
            dicId.Add("COMOK", 4);
            dicId.Add("COMINPROGRESS", 5);
            dicId.Add("PDSTOBESIGN", 6);
            dicId.Add("PDSREJECTED", 7);
            dicId.Add("PDSRETURNTOPARAPH", 8);
            dicId.Add("PDSSTOP", 9);
            dicId.Add("PDSSIGN1_1", 10);
            dicId.Add("PDSSIGN1_2", 11);
            dicId.Add("PDSSIGN2_2", 12);
            dicId.Add("PDSTRANSMITTEDTOCOM", 13);
            dicId.Add("PDSINPROGRESS", 14);
            dicId.Add("PARAPHCTRLAFERROR", 15);
            dicId.Add("PARAPHAUTOCANCEL", 16);
            dicId.Add("PARAPHMANUABORT", 17);
            dicId.Add("PARAPHDEPO", 18);
            dicId.Add("PARAPHINPROGRESS", 19);
            dicId.Add("PAYCTRLERROR", 20);
            dicId.Add("PAYPOSTGENERROR", 21);
            dicId.Add("PAYPOSTGENSUCCESS", 22);
            dicId.Add("PAYDEPO", 23);
            dicId.Add("PAYGEN", 24);

            // Values are inserted without JSON escaping, so p_strCode and p_strLoc must not
            // contain quotes or backslashes, and p_strLcId goes in unquoted, so it must be numeric
            // text; COMOK, 1036, OK yields LocCode COMOK, LCID 1036, LocString OK, ID 4.
            string strdata = "{\"LocCode\": \"" + p_strCode + "\",\r\n" +
                                  "                                  \"LCID\": " + p_strLcId + ",\r\n" +
                                  "                                  \"LocString\": \"" + p_strLoc + "\",\r\n" +
                                  "                                  \"ID\":" + dicId[p_strCode].ToString() + "}";
            // The response text is ignored; failures reach the caller only as exceptions.
            SendRequest(BaseODataUrl + "LocalizationDictionarySet", strdata, "POST");
        }

        public void UpdateStatus(string p_strUrl, string p_strJson)
        {
            // p_strUrl is relative to BaseODataUrl and the JSON body is sent unchanged.
            SendRequest(BaseODataUrl + p_strUrl, p_strJson, "PATCH");
        }

        public string GetDataId(string p_strUrl)
        {
            // The Id is found by text search, not by parsing JSON; the leading quote in the
            // pattern keeps names such as ParentId from matching, and the search is
            // case-sensitive.
            string strData = SendRequest(BaseODataUrl + p_strUrl, "", "GET");
            // Analyse de la réponse 
            int iIndex = strData.IndexOf("\"Id\":");
            if (iIndex == -1)
            {
                throw new Exception("Id not found in [" + strData + "]");
            }
            else
            {
                // The value ends at the next comma, or at the closing brace if no comma follows;
                // if neither exists, the negative length makes Substring throw
                // ArgumentOutOfRangeException.
                int iIndexVirgule = strData.IndexOf(",", iIndex);
                if (iIndexVirgule == -1)
                {
                    iIndexVirgule = strData.IndexOf("}", iIndex); // S'il n'y a plus de ",", il y a une accolade de fin
                }

                // Skips the five characters of "Id": so {"Id":42,"N":1} yields 42; a string Id
                // keeps its quotes and any space after the colon is kept.
                return strData.Substring(iIndex + 5, iIndexVirgule - (iIndex + 5));
            }
        }

        private string SendRequest(string p_strUrl, string p_strJsonData = "", string p_strMethod = "POST")
        {
            using (var myWebClient = new WebClientEx())
            {
                // Authenticates with the Windows credentials of the current process.
                myWebClient.UseDefaultCredentials = true;
                myWebClient.Timeout = 20000;

                // CacheIfAvailable lets a cached response be returned instead of contacting the
                // server.
                var policy = new RequestCachePolicy(RequestCacheLevel.CacheIfAvailable);
                myWebClient.CachePolicy = policy;

                try
                {
                    // The callback is set on the process-wide ServicePointManager, so it applies
                    // to every HTTPS request in the process and stays in place after this call
                    // returns.
                    if (p_strUrl.StartsWith("https", StringComparison.OrdinalIgnoreCase))
                    {
                        // Accepte uniquement les certificats valides
                        ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                            sslPolicyErrors == SslPolicyErrors.None;
                    }

                    // The JSON content type is set for every method, GET included.
                    myWebClient.Headers[HttpRequestHeader.ContentType] = "application/json";
                    if (this.Token != null)
                    {
                        if (!string.IsNullOrWhiteSpace(this.Token.SageAuth))
                        {
                            myWebClient.Headers.Add("SageAuth", this.Token.SageAuth);
                        }
                        if (!string.IsNullOrWhiteSpace(this.Token.SageUsr))
                        {
                            // The SageUsr value is sent under the header name SageUser.
                            myWebClient.Headers.Add("SageUser", this.Token.SageUsr);
                        }
                        if (!string.IsNullOrWhiteSpace(this.Token.SageWkGrp))
                        {
                            myWebClient.Headers.Add("SageWkGrp", this.Token.SageWkGrp);
                        }
                    }
                    myWebClient.Encoding = Encoding.UTF8;

                    if (Debug)
                    {
                        Console.WriteLine(String.Format("{2:HH:mm:ss.fffffff} SendRequest -> Url=[{0}], Data=[{1}]", p_strUrl, p_strJsonData, DateTime.Now));
                    }

                    //create and post the data by the webclient
                    string strRes = "";
                    // Method matching is exact and case-sensitive; any other value, such as post
                    // or DELETE, falls through to a GET that ignores the body.
                    if (p_strMethod == "POST")
                    {
                        strRes = myWebClient.UploadString(p_strUrl, "POST", p_strJsonData);
                    }
                    else if (p_strMethod == "PATCH")
                    {
                        strRes = myWebClient.UploadString(p_strUrl, "PATCH", p_strJsonData);
                    }
                    else
                    {
                        // The GET body is decoded by StreamReader's default (UTF-8 with
                        // byte-order-mark detection), not through WebClient.Encoding.
                        using (Stream responseStream = myWebClient.OpenRead(p_strUrl))
                        {
                            using (StreamReader reader = new StreamReader(responseStream))
                            {
                                strRes = reader.ReadToEnd();
                            }
                        }
                    }

                    if (Debug)
                    {
                        Console.WriteLine(String.Format("{2:HH:mm:ss.fffffff} GetResponse -> Url=[{0}], Data=[{1}]", p_strUrl, strRes, DateTime.Now));
                    }
                    return strRes;
                }
                catch (WebException we)
                {
                    if (Debug)
                    {
                        Console.WriteLine(String.Format("{1:HH:mm:ss.fffffff} SendRequest -> WebException=[{0}]", we.Message, DateTime.Now));
                    }
                    // A response exists when the server answered with an HTTP status, so its body
                    // is read to enrich the message.
                    if (we.Response != null)
                    {
                        HttpWebResponse response = (HttpWebResponse)we.Response;
                        string strMsgResponse = "";
                        using (Stream responseStream = response.GetResponseStream())
                        {
                            using (StreamReader reader = new StreamReader(responseStream))
                            {
                                strMsgResponse = reader.ReadToEnd();
                            }
                        }
                        // StatusCode	400 (BadRequest, Checking dependencies, etc)
                        // StatusCode	403 (Forbidden)
                        // StatusCode	404 (NotFound)
                        // StatusCode	500 (InternalServerError)
                        if (response.StatusCode == HttpStatusCode.BadRequest)
                        {
                            throw new Exception("400 Bad Request [" + strMsgResponse + "]");
                        }
                        else if (response.StatusCode == HttpStatusCode.Forbidden)
                        {
                            throw new Exception("403 Forbidden [" + strMsgResponse + "]");
                        }
                        else if (response.StatusCode == HttpStatusCode.NotFound)
                        {
                            throw new Exception("404 Not Found [" + strMsgResponse + "]");
                        }
                        else if (response.StatusCode == HttpStatusCode.InternalServerError)
                        {
                            throw new Exception("500 Internal Server Error [" + strMsgResponse + "]");
                        }
                        else
                        {
                            throw new Exception(we.Message + " [" + strMsgResponse + "]");
                        }

                    }
                    // No response, as on a timeout or name resolution failure, so only the
                    // WebException message is available.
                    throw new Exception(we.Message);
                }
                catch (Exception e)
                {
                    if (Debug)
                    {
                        Console.WriteLine(String.Format("SendRequest -> Exception=[{0}]", e.Message));
                    }
                    throw e;
                }
            }
        }
    }
}

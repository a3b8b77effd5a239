// Stand-in for the outside OData server whose address 005_ZALVETIX reads from <Path>\Odata\_tenants.config:
// it keeps the entities posted to each entity set (LocalizationDictionarySet, key ID) in memory and answers
// the calls ODataReq makes, from what was posted before:
//   GET   {prefix}odata/<Set>[?$filter=<Property> eq '<text>'|<number>]  -> {"odata.metadata":..,"value":[...]}
//   GET   {prefix}odata/<Set>(<ID>)                                      -> the entity, or 404
//   POST  {prefix}odata/<Set>          (JSON entity; ID given or next)   -> 201 and the entity, 400 if the ID exists
//   PATCH {prefix}odata/<Set>(<ID>)    (JSON of the properties to set)   -> 204, or 404
// A call without the SageAuth header is refused (403).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;

namespace ODataServer
{
    public class ODataServer : IDisposable
    {
        private readonly HttpListener m_oListener = new HttpListener();
        private readonly Dictionary<string, List<Dictionary<string, object>>> m_dicSets = new Dictionary<string, List<Dictionary<string, object>>>();
        private readonly JavaScriptSerializer m_oJson = new JavaScriptSerializer();
        public readonly string Prefix;

        public static void Main(string[] args)
        {
            using (ODataServer oServer = new ODataServer(args.Length > 0 ? args[0] : "http://localhost:8096/"))
            {
                Console.WriteLine("OData server on " + oServer.Prefix + "odata/");
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
        }

        public ODataServer(string p_strPrefix)
        {
            Prefix = p_strPrefix.EndsWith("/") ? p_strPrefix : p_strPrefix + "/";
            m_oListener.Prefixes.Add(Prefix + "odata/");
            m_oListener.Start();
            m_oListener.BeginGetContext(OnRequest, null);
        }

        private void OnRequest(IAsyncResult p_oResult)
        {
            HttpListenerContext oCtx;
            try { oCtx = m_oListener.EndGetContext(p_oResult); }
            catch (Exception) { return; }
            m_oListener.BeginGetContext(OnRequest, null);
            try
            {
                lock (m_dicSets)
                    Answer(oCtx);
            }
            catch (Exception ex)
            {
                oCtx.Response.StatusCode = 400;
                Write(oCtx, new Dictionary<string, object> { { "odata.error", new Dictionary<string, object> { { "message", ex.Message } } } });
            }
            oCtx.Response.Close();
        }

        private void Answer(HttpListenerContext p_oCtx)
        {
            HttpListenerRequest oReq = p_oCtx.Request;
            if (string.IsNullOrEmpty(oReq.Headers["SageAuth"]))
            {
                p_oCtx.Response.StatusCode = 403;
                return;
            }
            Match oPath = Regex.Match(Uri.UnescapeDataString(oReq.Url.AbsolutePath), @"/odata/(\w+)(?:\((\d+)\))?/?$");
            if (!oPath.Success)
            {
                p_oCtx.Response.StatusCode = 404;
                return;
            }
            string strSet = oPath.Groups[1].Value;
            if (!m_dicSets.TryGetValue(strSet, out List<Dictionary<string, object>> lstSet))
                m_dicSets[strSet] = lstSet = new List<Dictionary<string, object>>();
            Dictionary<string, object> dicEntity = oPath.Groups[2].Success ? lstSet.FirstOrDefault(e => Convert.ToString(e["ID"]) == oPath.Groups[2].Value) : null;
            string strBody = new StreamReader(oReq.InputStream, Encoding.UTF8).ReadToEnd();

            if (oReq.HttpMethod == "GET" && !oPath.Groups[2].Success)
            {
                IEnumerable<Dictionary<string, object>> lstFound = lstSet;
                string strFilter = oReq.QueryString["$filter"];
                if (!string.IsNullOrEmpty(strFilter))
                {
                    Match oFilter = Regex.Match(strFilter, @"^\s*(\w+)\s+eq\s+(?:'((?:[^']|'')*)'|(-?\d+))\s*$");
                    if (!oFilter.Success)
                        throw new Exception("Unsupported $filter [" + strFilter + "]");
                    string strValue = oFilter.Groups[2].Success ? oFilter.Groups[2].Value.Replace("''", "'") : oFilter.Groups[3].Value;
                    lstFound = lstSet.Where(e => e.ContainsKey(oFilter.Groups[1].Value) && Convert.ToString(e[oFilter.Groups[1].Value]) == strValue);
                }
                Write(p_oCtx, new Dictionary<string, object> { { "odata.metadata", Prefix + "odata/$metadata#" + strSet }, { "value", lstFound.ToList() } });
            }
            else if (oReq.HttpMethod == "POST" && !oPath.Groups[2].Success)
            {
                Dictionary<string, object> dicNew = m_oJson.Deserialize<Dictionary<string, object>>(strBody);
                if (!dicNew.ContainsKey("ID"))
                    dicNew["ID"] = lstSet.Count == 0 ? 1 : lstSet.Max(e => Convert.ToInt32(e["ID"])) + 1;
                if (lstSet.Any(e => Convert.ToString(e["ID"]) == Convert.ToString(dicNew["ID"])))
                    throw new Exception("An entity with the key " + dicNew["ID"] + " already exists in " + strSet);
                lstSet.Add(dicNew);
                p_oCtx.Response.StatusCode = 201;
                Write(p_oCtx, dicNew);
            }
            else if (dicEntity == null)
                p_oCtx.Response.StatusCode = 404;
            else if (oReq.HttpMethod == "GET")
                Write(p_oCtx, dicEntity);
            else if (oReq.HttpMethod == "PATCH")
            {
                foreach (KeyValuePair<string, object> oProperty in m_oJson.Deserialize<Dictionary<string, object>>(strBody))
                    if (oProperty.Key != "ID")
                        dicEntity[oProperty.Key] = oProperty.Value;
                p_oCtx.Response.StatusCode = 204;
            }
            else
                p_oCtx.Response.StatusCode = 405;
        }

        private void Write(HttpListenerContext p_oCtx, object p_oBody)
        {
            byte[] arrBody = Encoding.UTF8.GetBytes(m_oJson.Serialize(p_oBody));
            p_oCtx.Response.ContentType = "application/json";
            p_oCtx.Response.OutputStream.Write(arrBody, 0, arrBody.Length);
        }

        public void Dispose()
        {
            m_oListener.Close();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;
using System.Text;
using System.Xml.XPath;
using Microsoft.Win32;

namespace TorsaTo
{
    /// <summary>
    /// Head of the transport service: the session check every call goes through, the per-workgroup
    /// widget cache (BCP data link of the workgroup) and the call to the communication server.
    /// </summary>
    public partial class TRANSPORT : ITRANSPORT
    {
        // user currently logged on the workgroup (or the federated user on the transport workgroup)
        private UMAPILib.UMAPIUser m_oLoggedUser = null;

        string m_strWebUser = "";
        string m_strFedUser = "";
        string m_strWebWorkgroup = "";
        string m_strWebsession = "";

        // report culture info
        private System.Globalization.CultureInfo m_iAuditLang = System.Globalization.CultureInfo.CurrentCulture;

        System.Web.Script.Serialization.JavaScriptSerializer m_oJsonSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();

        public TRANSPORT()
        {
            // Raised to the maximum so large server replies (files, lists) deserialize.
            m_oJsonSerializer.MaxJsonLength = Int32.MaxValue;

            // CORS preflight requests skip the session check and the caches.
            if (String.Compare(WebOperationContext.Current.IncomingRequest.Method, "OPTIONS", true) == 0)
                return;

            // get the user and workgoup and session
            m_strWebUser = WebOperationContext.Current.IncomingRequest.Headers.Get("SageUser");
            m_strWebWorkgroup = WebOperationContext.Current.IncomingRequest.Headers.Get("SageWkGrp");
            m_strWebsession = WebOperationContext.Current.IncomingRequest.Headers.Get("SageAuth");

            if (m_strWebUser == null || m_strWebWorkgroup == null || m_strWebsession == null)
            {
                if (Debug)
                    Console.WriteLine("Http header is wrong.");
                WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                throw new ApplicationException("Forbidden access is denied");
            }

            // Obtain the user
            try
            {
                m_strWebUser = WebUtility.UrlDecode(m_strWebUser);
                m_oLoggedUser = new UMAPILib.UMAPIUser();
                m_oLoggedUser.Code = m_strWebUser;
                m_oLoggedUser.Workgroup = m_strWebWorkgroup;

                UMAPILib.UMAPIUsers oUser = new UMAPILib.UMAPIUsers();
                oUser.CopyWorkgroupInfos(m_oLoggedUser);
                oUser.OpenSingleUser(m_oLoggedUser.Database, m_oLoggedUser, m_strWebUser);
                m_oLoggedUser = (UMAPILib.UMAPIUser)oUser[0];
                m_oLoggedUser.CopyWorkgroupInfos(oUser);

                m_iAuditLang = m_oLoggedUser.GetAuditLanguageCulture();

                m_oLoggedUser.VerifyWebSessionConn(m_strWebUser, m_strWebWorkgroup, m_strWebsession, "CS", "FCS Web");
            }
            catch (Exception oError)
            {
                if (Debug)
                {
                    Console.WriteLine("Session Error");
                    Console.WriteLine("HResult : " + oError.HResult.ToString());
                    Console.WriteLine("Message :" + oError.Message);
                    Console.WriteLine("Stack Trace :" + oError.StackTrace);
                }
                WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                WebOperationContext.Current.OutgoingResponse.Headers.Add("HResult", oError.HResult.ToString());
                throw new ApplicationException("Forbidden access is denied");
            }

            // Widget cache of the workgroup: transport catalog (BCP), signature catalog (PDS),
            // profile and transport workgroup.
            if (!m_dicWidgetInfo.Keys.Contains(m_strWebWorkgroup))
            {
                bool bMutexObtained = false;
                try
                {
                    bMutexObtained = m_mutexHnd.WaitOne();

                    if (!m_dicWidgetInfo.Keys.Contains(m_strWebWorkgroup))
                    {
                        string strPDSInitCatalog = "";
                        string strBCPInitCatalog = "";
                        string strBCPProfile = "FRPCOM";
                        string strTransportWorkgroup = "";
                        bool bLocalDefaultModel = true;

                        if (!string.IsNullOrWhiteSpace(DefaultWidgetModel))
                        {
                            // A default widget model of family TRANSPORT for this tenant gives the
                            // catalogs; a model other than SELFWORKING is a virtual workgroup.
                            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                            var defaultwidgetmodel = serializer.Deserialize<WidgetDefaultModelList>(DefaultWidgetModel).defaultwidgetmodel;
                            var model = defaultwidgetmodel.Find(s => (s.tenant == m_strWebWorkgroup) && (s.family == "TRANSPORT"));
                            if (model != null)
                            {
                                bLocalDefaultModel = false;
                                strBCPInitCatalog = model.initcatalog;
                                strPDSInitCatalog = model.initcatalogpds;
                                strTransportWorkgroup = m_strWebWorkgroup;
                                if (model.model != "SELFWORKING")
                                    strBCPProfile = model.model;
                            }
                        }

                        if (bLocalDefaultModel)
                        {
                            // Data links BCP (transport) and PDS (signature) of the workgroup
                            remoteclient.IXDLOCOM remote = new remoteclient.CDComXDLO().GetRemoteXDLO();
                            remoteclient.IDataLinks datalinks = remote.GetDLGroups().Find(m_strWebWorkgroup).GetDataLinks();
                            foreach (string strDLName in new[] { "BCP", "PDS" })
                            {
                                remoteclient.IDataLink singledatalink = datalinks.Find(strDLName);
                                if ((singledatalink != null) && (singledatalink.Guid != ""))
                                {
                                    string strCatalog = (singledatalink.Provider.IndexOf("ORA", StringComparison.InvariantCultureIgnoreCase) != -1)
                                        ? "\"" + singledatalink.InitCatalog + "\""
                                        : "[" + singledatalink.InitCatalog + "].dbo";
                                    if (strDLName == "PDS")
                                        strPDSInitCatalog = strCatalog;
                                    else
                                    {
                                        strBCPInitCatalog = strCatalog;
                                        strTransportWorkgroup = m_strWebWorkgroup;
                                    }
                                }
                            }
                            remote.CloseSession();
                        }

                        // Transport product installed for another workgroup (BCP settings registry)
                        if (strBCPInitCatalog == "" && strBCPProfile == "FRPCOM")
                        {
                            string strRegistryWorkgroup = "";
                            RegistryKey oRKeyBCP = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\RALDEVIO\BCP\Setting", false);
                            if (oRKeyBCP != null)
                            {
                                object v = oRKeyBCP.GetValue("Workgroup");
                                if (v != null)
                                    strRegistryWorkgroup = v.ToString();
                                oRKeyBCP.Close();
                            }

                            if (strRegistryWorkgroup != "")
                            {
                                strTransportWorkgroup = strRegistryWorkgroup;
                                remoteclient.IXDLOCOM remote = new remoteclient.CDComXDLO().GetRemoteXDLO();
                                remoteclient.IDataLink singledatalink = remote.GetDLGroups().Find(strRegistryWorkgroup).GetDataLinks().Find("BCP");
                                if ((singledatalink != null) && (singledatalink.Guid != ""))
                                {
                                    if (singledatalink.Provider.IndexOf("ORA", StringComparison.InvariantCultureIgnoreCase) != -1)
                                        strBCPInitCatalog = "\"" + singledatalink.InitCatalog + "\"";
                                    else
                                        strBCPInitCatalog = "[" + singledatalink.InitCatalog + "].dbo";
                                }
                                remote.CloseSession();
                            }
                        }

                        if (strBCPInitCatalog == "" || strTransportWorkgroup == "")
                            throw new ApplicationException("Transport product not available for this workgroup");

                        // Every widget gets the same profile and catalogs for this workgroup.
                        Dictionary<string, WidgetInfos> dicoWidgetInfos = new Dictionary<string, WidgetInfos>();
                        for (int i = 0; i < m_arrListWidget.Length; i++)
                        {
                            WidgetInfos oWidgetInfos = new WidgetInfos();
                            oWidgetInfos.Profile = strBCPProfile;
                            oWidgetInfos.InitCatalog = strBCPInitCatalog;
                            oWidgetInfos.InitCatalogPDS = strPDSInitCatalog;
                            dicoWidgetInfos.Add(m_arrListWidget[i], oWidgetInfos);
                        }

                        WidgetInfo oWidgetInfo = new WidgetInfo();
                        oWidgetInfo.DicoWidgetInfos = dicoWidgetInfos;
                        oWidgetInfo.TransportWorkgroup = strTransportWorkgroup;
                        m_dicWidgetInfo[m_strWebWorkgroup] = oWidgetInfo;
                    }
                }
                finally
                {
                    if (bMutexObtained)
                        m_mutexHnd.ReleaseMutex();
                }
            }

            // dts_profilswidget.xml and Belmemex.client.dll.config of the install path
            if (m_objNavXmlWidget == null || m_objNavFcsClientConfig == null)
            {
                bool bMutexObtained = false;
                try
                {
                    bMutexObtained = m_mutexHnd.WaitOne();
                    if (m_objNavXmlWidget == null || m_objNavFcsClientConfig == null)
                    {
                        string INSTALLDIR = "";
                        RegistryKey objLocalKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\RALDEVIO\Common");
                        if (objLocalKey != null)
                        {
                            INSTALLDIR = objLocalKey.GetValue("INSTALLPATH").ToString();
                            objLocalKey.Close();
                        }
                        if (String.Compare(INSTALLDIR.Substring(INSTALLDIR.Length - 1, 1), "\\") != 0)
                            INSTALLDIR += "\\";

                        if (m_objNavXmlWidget == null)
                            m_objNavXmlWidget = new XPathDocument(INSTALLDIR + "dts_profilswidget.xml").CreateNavigator();
                        if (m_objNavFcsClientConfig == null)
                            m_objNavFcsClientConfig = new XPathDocument(INSTALLDIR + "Belmemex.client.dll.config").CreateNavigator();
                    }
                }
                finally
                {
                    if (bMutexObtained)
                        m_mutexHnd.ReleaseMutex();
                }
            }

            // store user id
            m_strFedUser = m_strWebUser;
            // Catalogs of another workgroup: the federated user of that workgroup works there.
            if (m_dicWidgetInfo[m_strWebWorkgroup].TransportWorkgroup != m_strWebWorkgroup)
            {
                try
                {
                    m_oLoggedUser = new UMAPILib.UMAPIUser();
                    m_oLoggedUser.Code = m_strWebWorkgroup + "_" + m_strWebUser;
                    m_oLoggedUser.Workgroup = m_dicWidgetInfo[m_strWebWorkgroup].TransportWorkgroup;

                    UMAPILib.UMAPIUsers oFedUsers = new UMAPILib.UMAPIUsers();
                    oFedUsers.CopyWorkgroupInfos(m_oLoggedUser);
                    oFedUsers.OpenSingleUser(m_oLoggedUser.Database, m_oLoggedUser, m_strWebWorkgroup + "_" + m_strWebUser);
                    m_oLoggedUser = (UMAPILib.UMAPIUser)oFedUsers[0];
                    m_oLoggedUser.CopyWorkgroupInfos(oFedUsers);
                    m_iAuditLang = m_oLoggedUser.GetAuditLanguageCulture();
                }
                catch (Exception oFedError)
                {
                    if (Debug)
                        Console.WriteLine("The federated user [" + m_strWebWorkgroup + "_" + m_strWebUser + "] cannot connect. [" + oFedError.Message + "]");
                    Trace.TraceInformation("The federated user [" + m_strWebWorkgroup + "_" + m_strWebUser + "] cannot connect.");
                    WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Unauthorized;
                    throw new ApplicationException("Unauthorized access is denied");
                }
            }

            // Functional profile of the workgroup (account restrictions of the history and the
            // communication widgets)
            if (String.IsNullOrWhiteSpace(m_dicWidgetInfo[m_strWebWorkgroup].FunctionalProfile))
            {
                bool bMutexObtained = false;
                try
                {
                    bMutexObtained = m_mutexHnd.WaitOne();
                    if (String.IsNullOrWhiteSpace(m_dicWidgetInfo[m_strWebWorkgroup].FunctionalProfile))
                    {
                        m_dicWidgetInfo[m_strWebWorkgroup].FunctionalProfile = "SELFWORKING";
                        if (!string.IsNullOrWhiteSpace(DefaultWidgetModel))
                        {
                            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                            var model = serializer.Deserialize<WidgetDefaultModelList>(DefaultWidgetModel).defaultwidgetmodel.Find(s => (s.tenant == m_strWebWorkgroup));
                            if (model != null)
                            {
                                m_dicWidgetInfo[m_strWebWorkgroup].FunctionalProfile = model.model;
                                m_dicWidgetInfo[m_strWebWorkgroup].FunctionalCatalog = model.initcatalog;
                            }
                        }
                        else
                        {
                            remoteclient.IXDLOCOM remote = new remoteclient.CDComXDLO().GetRemoteXDLO();
                            remoteclient.IDataLinks datalinks = remote.GetDLGroups().Find(m_strWebWorkgroup).GetDataLinks();
                            Dictionary<string, string> functionalprofils = new Dictionary<string, string>();
                            functionalprofils.Add("NEXT", "SXA");
                            functionalprofils.Add("U2", "FRPTREASURY");
                            foreach (string strDLName in new[] { "NEXT", "U2" })
                            {
                                remoteclient.IDataLink singledatalink = datalinks.Find(strDLName);
                                if ((singledatalink != null) && (singledatalink.Guid != ""))
                                {
                                    m_dicWidgetInfo[m_strWebWorkgroup].FunctionalProfile = functionalprofils[strDLName];
                                    if (singledatalink.Provider.IndexOf("ORA", StringComparison.InvariantCultureIgnoreCase) != -1)
                                        m_dicWidgetInfo[m_strWebWorkgroup].FunctionalCatalog = "\"" + singledatalink.InitCatalog + "\"";
                                    else
                                        m_dicWidgetInfo[m_strWebWorkgroup].FunctionalCatalog = "[" + singledatalink.InitCatalog + "].dbo";
                                    break;
                                }
                            }
                            remote.CloseSession();
                        }
                    }
                }
                finally
                {
                    if (bMutexObtained)
                        m_mutexHnd.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Sends one command to the communication server and returns its JSON reply. The server
        /// address is the key "securitylevel"_servicehost_SXSABCPServer_priv of
        /// Belmemex.client.dll.config; administration commands go under /BCPADMIN/, front office
        /// commands under /BCPPROD/. A federated user reaches the server with a token of the
        /// communication service.
        /// </summary>
        private string SendComRequest(string p_strUrlAction, bool p_bAdmin, string p_strJsonData = "")
        {
            XPathNavigator oNav = m_objNavFcsClientConfig.SelectSingleNode("/configuration/appSettings/add[@key = 'securitylevel']");
            if (oNav == null)
                throw new Exception("securitylevel not found, please check Belmemex.client.dll.config.");
            string strSecuritylevel = oNav.GetAttribute("value", "");
            if (strSecuritylevel != "http" && strSecuritylevel != "https")
                throw new Exception("securitylevel should be http or https, please check Belmemex.client.dll.config.");
            oNav = m_objNavFcsClientConfig.SelectSingleNode("/configuration/appSettings/add[@key = '" + strSecuritylevel + "_servicehost_SXSABCPServer_priv']");
            if (oNav == null)
                throw new Exception(strSecuritylevel + "_servicehost_SXSABCPServer_priv not found, please check Belmemex.client.dll.config.");
            string strUrlService = oNav.GetAttribute("value", "");
            if (string.IsNullOrWhiteSpace(strUrlService))
                throw new Exception("Url for Sage RALDEVIO Solutions Advanced Communication not found.");

            strUrlService = strUrlService + (p_bAdmin ? "/BCPADMIN/" : "/BCPPROD/") + p_strUrlAction;

            using (WebClientEx webClient = new WebClientEx())
            {
                webClient.UseDefaultCredentials = true;
                webClient.Timeout = 600000; // 10 minutes
                webClient.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.CacheIfAvailable);

                try
                {
                    if (strUrlService.StartsWith("https", StringComparison.OrdinalIgnoreCase))
                        ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;

                    string strSageAuth = "";
                    if (m_oLoggedUser.Code != m_strWebUser) // delegate proxy
                    {
                        Belmemex.client.BelmeMexClient client = new Belmemex.client.BelmeMexClient();

                        Belmemex.client.DoLoginServiceReq requestService = new Belmemex.client.DoLoginServiceReq();
                        requestService.servicename = Belmemex.client.ServiceName.BCPCOMM;
                        requestService.workgroup = m_oLoggedUser.Workgroup;
                        client.DoLoginService(requestService);

                        Belmemex.client.GenerateTokenReq requestToken = new Belmemex.client.GenerateTokenReq();
                        requestToken.username = m_oLoggedUser.Code;
                        strSageAuth = ((Belmemex.client.Public.GenerateTokenRep)client.GenerateToken(requestToken)).usertoken.SageAuth;
                    }
                    else
                        strSageAuth = m_strWebsession;

                    webClient.Headers[HttpRequestHeader.ContentType] = "application/json";
                    webClient.Headers.Add("SageAuth", strSageAuth);
                    webClient.Headers.Add("SageUser", m_oLoggedUser.Code);
                    webClient.Headers.Add("SageWkGrp", m_oLoggedUser.Workgroup);

                    webClient.Encoding = Encoding.UTF8;
                    return webClient.UploadString(strUrlService, "POST", p_strJsonData);
                }
                catch (WebException webEx)
                {
                    string strMessage = webEx.Message;
                    if (webEx.Response != null && !String.IsNullOrEmpty(((HttpWebResponse)webEx.Response).StatusDescription))
                        strMessage = strMessage + "[" + ((HttpWebResponse)webEx.Response).StatusDescription + "]";
                    if (Debug)
                        Console.WriteLine(String.Format("{1:HH:mm:ss.fffffff} SendComRequest -> WebException=[{0}]", strMessage, DateTime.Now));
                    throw new Exception(strMessage);
                }
            }
        }

        /// <summary>
        /// Contract data travel as JSON zipped with gzip and base64 encoded.
        /// </summary>
        private static string m_GunzipBase64(string p_strData)
        {
            using (MemoryStream oIn = new MemoryStream(Convert.FromBase64String(p_strData)))
            using (GZipStream oZip = new GZipStream(oIn, CompressionMode.Decompress))
            using (StreamReader oReader = new StreamReader(oZip, Encoding.UTF8))
                return oReader.ReadToEnd();
        }

        private static string m_GzipBase64(string p_strData)
        {
            using (MemoryStream oOut = new MemoryStream())
            {
                using (GZipStream oZip = new GZipStream(oOut, CompressionMode.Compress))
                {
                    byte[] baData = Encoding.UTF8.GetBytes(p_strData);
                    oZip.Write(baData, 0, baData.Length);
                }
                return Convert.ToBase64String(oOut.ToArray());
            }
        }
    }
}

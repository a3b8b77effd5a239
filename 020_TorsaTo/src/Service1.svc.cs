/*
 * Serves signature operations over a web endpoint. The SIGN constructor authenticates the caller
 * from three request headers, resolves the caller's workgroup settings, and fills several lazily
 * loaded caches that are guarded by m_mutexHnd. Each operation checks a user right and confirms
 * that the widget's profile is FRPCOM. It then forwards the request as JSON to the signature
 * server through SendSignRequest, which reads the server address from the configuration navigator
 * that the constructor loads. m_oLoggedUser may be replaced by a federated user on a transport
 * workgroup, while m_oAuditUser keeps the session user so that audit entries go to the caller's
 * own workgroup.
 */
using GardeDor;
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;
using Microsoft.SqlServer.Server;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using static TorsaTo.GED;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Text;
using System.Web;
using System.Xml.XPath;
using System.Text.RegularExpressions;

namespace TorsaTo
{
    [ValidateDataAnnotationsBehavior]
    [SwaggerWcf("/DTSSIGN")]
    public partial class SIGN : ISIGN
    {
        // user currently logged on the workgroup
        private UMAPILib.UMAPIUser m_oLoggedUser = null;
        /// <summary>
        /// Keeps the user that passed the session check. Audit entries are written through it even
        /// after m_oLoggedUser has been swapped for the federated user on the transport workgroup.
        /// </summary>
        private UMAPILib.UMAPIUser m_oAuditUser = null;

        /// <summary>
        /// User code from the request header, URL-decoded in the constructor. SendSignRequest
        /// compares it with m_oLoggedUser.Code to decide whether it must obtain a delegated token.
        /// </summary>
        string m_strWebUser = "";
        /// <summary>
        /// User code with any federation tenant prefix removed. It starts equal to m_strWebUser and
        /// is trimmed only for virtual users whose first profile is a federation profile.
        /// </summary>
        string m_strFedUser = "";
        /// <summary>
        /// Initial catalog of the session user's database, already formatted for use in queries:
        /// double-quoted when the connection check reports true, otherwise bracketed with a .dbo
        /// suffix.
        /// </summary>
        string m_strFedInitialCatalogSCS = "";
        /// <summary>
        /// Workgroup from the request header, kept undecoded. It is the key into m_dicWidgetInfo,
        /// so every widget lookup depends on it.
        /// </summary>
        string m_strWebWorkgroup = "";
        /// <summary>
        /// Session token from the request header. SendSignRequest forwards it unchanged when no
        /// delegation is needed.
        /// </summary>
        string m_strWebsession = "";

        // report culture info (informe)
        private System.Globalization.CultureInfo m_iAuditLang = System.Globalization.CultureInfo.CurrentCulture;

        /// <summary>
        /// The constructor raises MaxJsonLength to Int32.MaxValue so that large signature-server
        /// replies can be serialized and deserialized without hitting the serializer's default
        /// length limit.
        /// </summary>
        System.Web.Script.Serialization.JavaScriptSerializer m_oJsonSerializer= new System.Web.Script.Serialization.JavaScriptSerializer();

        public SIGN()
        {
            // This must run before any operation uses the serializer, which is why it runs even
            // for OPTIONS requests.
            m_oJsonSerializer.MaxJsonLength = Int32.MaxValue;

            // OPTIONS requests skip the header check and all setup below. Such an instance has no
            // logged user and no caches filled by this call.
            if (String.Compare(WebOperationContext.Current.IncomingRequest.Method, "OPTIONS", true) != 0)
            {
                // get the user and workgoup and session(untouched)
                m_strWebUser = WebOperationContext.Current.IncomingRequest.Headers.Get("SageUser");
                // Header values are null when the header is absent, which the check below relies
                // on. An empty header still passes that check.
                m_strWebWorkgroup = WebOperationContext.Current.IncomingRequest.Headers.Get("SageWkGrp");
                m_strWebsession = WebOperationContext.Current.IncomingRequest.Headers.Get("SageAuth");

                // All three headers are required. A missing one ends construction with a 403
                // status before any user lookup is attempted.
                if (m_strWebUser == null || m_strWebWorkgroup == null || m_strWebsession == null)
                {
                    if (Debug)
                        Console.WriteLine("Http header is wrong.");
                    WebOperationContext.Current.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.Forbidden;
                    throw new ApplicationException("Forbidden access is denied");
                }

                // Obtain the user
                try
                {
                    // Only the user code is URL-decoded. The workgroup and session values are used
                    // exactly as received.
                    m_strWebUser = WebUtility.UrlDecode(m_strWebUser);
                    m_oLoggedUser = new UMAPILib.UMAPIUser();
                    m_oLoggedUser.Code = m_strWebUser;
                    m_oLoggedUser.Workgroup = m_strWebWorkgroup;

                    // CopyWorkgroupInfos and OpenSingleUser load the user's record. The loaded
                    // entry at index 0 then replaces the partial user object, and the workgroup
                    // details are copied back onto it.
                    UMAPILib.UMAPIUsers oUser = new UMAPILib.UMAPIUsers();
                    oUser.CopyWorkgroupInfos(m_oLoggedUser);

                    oUser.OpenSingleUser(m_oLoggedUser.Database, m_oLoggedUser, m_strWebUser);
                    m_oLoggedUser = (UMAPILib.UMAPIUser)oUser[0];
                    m_oLoggedUser.CopyWorkgroupInfos(oUser);

                    // Example: InitCatalog CAT1 becomes "CAT1" with quotes when the connection
                    // check reports true, and [CAT1].dbo otherwise.
                    if (m_oLoggedUser.IsOracleConnection())
                        m_strFedInitialCatalogSCS = "\"" + m_oLoggedUser.InitialCatalog + "\"";
                    else
                        m_strFedInitialCatalogSCS = "[" + m_oLoggedUser.InitialCatalog + "].dbo";

                    // we get the report culture that the user has selected
                    m_iAuditLang = m_oLoggedUser.GetAuditLanguageCulture();

                    // Validates the header session for this user and workgroup. If it throws,
                    // control passes to the catch below, so an invalid session is reported the
                    // same way as a failed user lookup.
                    m_oLoggedUser.VerifyWebSessionConn(m_strWebUser, m_strWebWorkgroup, m_strWebsession, "CS", "FCS Web");

                    // Set only after the session check succeeds. Audit writes therefore never see
                    // a user whose session was not verified.
                    m_oAuditUser = m_oLoggedUser;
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

                    // Any failure in user lookup, language lookup or session check becomes a 403
                    // status. The underlying HResult is exposed in a response header for the
                    // caller to inspect.
                    WebOperationContext.Current.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.Forbidden;
                    WebOperationContext.Current.OutgoingResponse.Headers.Add("HResult", oError.HResult.ToString());
                    throw new ApplicationException("Forbidden access is denied");
                }

                // m_strWebsitehost is resolved once. Later constructions find it set and skip the
                // block, so its value comes from whichever request first reached this point.
                if (m_strWebsitehost == null)
                {
                    bool bMutexObtained = false; // Delegate call only not to block other thread
                    try
                    {
                        // Double-checked: the field is tested again after m_mutexHnd is taken, so
                        // a thread that waited does not overwrite a value another thread has just
                        // set.
                        bMutexObtained = m_mutexHnd.WaitOne();
                        if (m_strWebsitehost == null)
                        {
                            // The websitehost
                            System.Collections.Specialized.NameValueCollection oSection =
                                (System.Collections.Specialized.NameValueCollection)ConfigurationManager.GetSection("ApplicationSettings");

                            // Obtain Referer and host name
                            if (oSection["websitehost"].ToString().Contains("*"))
                            {
                                // The Referer is used only when the websitehost setting contains
                                // an asterisk. Without an asterisk, or without a usable Referer,
                                // the websitehostdefault setting applies.
                                WebHeaderCollection oHeaders = WebOperationContext.Current.IncomingRequest.Headers;
                                if (oHeaders.AllKeys.Contains("Referer") && (!string.IsNullOrWhiteSpace(oHeaders["Referer"])))
                                {
                                    var uri = new Uri((oHeaders["Referer"]));
                                    m_strWebsitehost = uri.Scheme + "://" + uri.Host + (uri.Port == 80 ? "" : ":" + uri.Port);

                                    // The caller's site is taken only when it matches websitehost, whose '*' stands for any text.
                                    if (!Regex.IsMatch(uri.Scheme + "://" + uri.Authority, "^" + Regex.Escape(oSection["websitehost"].ToString()).Replace(@"\*", ".*") + "$", RegexOptions.IgnoreCase))
                                        m_strWebsitehost = oSection["websitehostdefault"].ToString();
                                }
                                else
                                    m_strWebsitehost = oSection["websitehostdefault"].ToString();
                            }
                            else
                                m_strWebsitehost = oSection["websitehostdefault"].ToString();
                        }
                    }
                    finally
                    {
                        if (bMutexObtained)
                            m_mutexHnd.ReleaseMutex();
                    }
                }

                // The widget settings are cached per workgroup and built once under the mutex,
                // using the same double-check as above.
                if (!m_dicWidgetInfo.Keys.Contains(m_strWebWorkgroup))
                {
                    bool bMutexObtained = false; // Delegate call only not to block other thread
                    try
                    {
                        bMutexObtained = m_mutexHnd.WaitOne();

                        if (!m_dicWidgetInfo.Keys.Contains(m_strWebWorkgroup))
                        {
                            // The WidgetInfo is only stored at the end of this block: a lookup
                            // that throws leaves no entry, and the next call looks again.
                            string strPDSInitCatalog = "";
                            string strBCPInitCatalog = "";
                            // FRPCOM is the default profile. It is also the signal at the registry
                            // fallback below, which runs only if no catalog was found and this
                            // value was never replaced.
                            string strBCPProfile = "FRPCOM";
                            string strTransportWorkgroup = "";

                            // Stays true unless the default-model JSON holds an entry for this
                            // workgroup whose family is TRANSPORT. In that case the datalink
                            // lookup below is skipped.
                            bool bLocalDefaultModel = true;

                            if (!string.IsNullOrWhiteSpace(DefaultWidgetModel)){
                                // Check if a default widget model is defined for this websitehost and tenant name

                                var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                                // DefaultWidgetModel is a JSON list. Only the first entry matching
                                // both tenant and family is used.
                                var defaultwidgetmodel = serializer.Deserialize<WidgetDefaultModelList>(DefaultWidgetModel).defaultwidgetmodel;

                                var model = defaultwidgetmodel.Find(s => (s.tenant == m_strWebWorkgroup) && (s.family == "TRANSPORT"));

                                // There is a default widget model defined 
                                if (model != null)
                                {
                                    // The model entry supplies both catalogs directly, as written
                                    // in the JSON, without the quoting or .dbo formatting applied
                                    // to datalinks.
                                    bLocalDefaultModel = false;

                                    strBCPInitCatalog = model.initcatalog;
                                    strPDSInitCatalog = model.initcatalogpds;
                                    strTransportWorkgroup = m_strWebWorkgroup;
                                    
                                    // A model value of SELFWORKING keeps the FRPCOM profile. Any
                                    // other value becomes the widget profile.
                                    if(model.model != "SELFWORKING") // It is a virtual workgroup
                                        strBCPProfile = model.model;
                                }
                            }

                            if(bLocalDefaultModel){
                                // Read BCP Settings registry for workgroup BCP/PDS
                                remoteclient.IXDLOCOM remote = new remoteclient.CDComXDLO().GetRemoteXDLO();
                                // The workgroup's datalink group is found by the workgroup name,
                                // and its BCP, P5 and PDS links are inspected.
                                remoteclient.IDataLinks datalinks = remote.GetDLGroups().Find(m_strWebWorkgroup).GetDataLinks();
                                // assign the profil for each DL
                                Dictionary<string, string> profilDL = new Dictionary<string, string>();
                                // Maps each datalink name to the widget profile it implies. PDS
                                // never sets the profile, so its FRPCOM entry is not read.
                                profilDL.Add("BCP", "FRPCOM");
                                profilDL.Add("PDS", "FRPCOM");
                                profilDL.Add("P5", "SXBE");
                                // Order matters. P5 is visited after BCP, so when both exist, P5's
                                // catalog and the SXBE profile replace BCP's values.
                                foreach (string strDLName in new[] { "BCP", "P5", "PDS" })
                                {
                                    remoteclient.IDataLink singledatalink = datalinks.Find(strDLName);
                                    // A link with an empty Guid is treated as absent.
                                    if ((singledatalink != null) && (singledatalink.Guid != ""))
                                    {
                                        // The PDS link fills only the PDS catalog. BCP or P5 fills
                                        // the main catalog and the profile.
                                        if (strDLName == "PDS")
                                        {
                                            if (singledatalink.Provider.IndexOf("ORA", StringComparison.InvariantCultureIgnoreCase) != -1)
                                                strPDSInitCatalog = "\"" + singledatalink.InitCatalog + "\"";
                                            else
                                                strPDSInitCatalog = "[" + singledatalink.InitCatalog + "].dbo";
                                        }
                                        else
                                        {
                                            if (singledatalink.Provider.IndexOf("ORA", StringComparison.InvariantCultureIgnoreCase) != -1)
                                                strBCPInitCatalog = "\"" + singledatalink.InitCatalog + "\"";
                                            else
                                                strBCPInitCatalog = "[" + singledatalink.InitCatalog + "].dbo";

                                            strBCPProfile = profilDL[strDLName].ToString();
                                        }

                                        // Any link found marks the session workgroup as the
                                        // transport workgroup.
                                        strTransportWorkgroup = m_strWebWorkgroup;
                                    }
                                }

                                // The remote session is closed only on success. An exception above
                                // propagates out of the constructor.
                                remote.CloseSession();
                            }

                            // from transport non integrated product identified by the keyword TRANSPORT,
                            // be carreful, please do not change the keyword, it allows to identify all kind on transport product
                            if (strBCPInitCatalog == "" && strBCPProfile == "FRPCOM")
                            {
                                // Fallback for a workgroup without its own transport links: the
                                // machine-wide registry names another workgroup whose BCP and PDS
                                // links are used instead.
                                string registryBCPKeyName = @"SOFTWARE\RALDEVIO\BCP\Setting";
                                string strRegistryWorkgroup = "";

                                // Opened read-only. A missing key or value leaves
                                // strRegistryWorkgroup empty, which skips the fallback.
                                RegistryKey oRKeyBCP = Registry.LocalMachine.OpenSubKey(registryBCPKeyName, false);
                                if (oRKeyBCP != null)
                                {
                                    object v = oRKeyBCP.GetValue("Workgroup");
                                    if (v != null)
                                        strRegistryWorkgroup = v.ToString();

                                    oRKeyBCP.Close();
                                    oRKeyBCP.Dispose();
                                }

                                if (strRegistryWorkgroup != "")
                                {
                                    // The transport workgroup now differs from the session
                                    // workgroup. That difference later triggers the federated
                                    // login.
                                    strTransportWorkgroup = strRegistryWorkgroup;

                                    // Read BCP Settings registry for workgroup BCP/PDS
                                    remoteclient.IXDLOCOM remote = new remoteclient.CDComXDLO().GetRemoteXDLO();
                                    // Here BCP and PDS are read separately. P5 is not consulted,
                                    // so the profile stays FRPCOM.
                                    remoteclient.IDataLinks datalinks = remote.GetDLGroups().Find(strRegistryWorkgroup).GetDataLinks();
                                    // Take the first one
                                    remoteclient.IDataLink singledatalink = datalinks.Find("BCP");
                                    if ((singledatalink != null) && (singledatalink.Guid != ""))
                                    {
                                        if (singledatalink.Provider.IndexOf("ORA", StringComparison.InvariantCultureIgnoreCase) != -1)
                                            strBCPInitCatalog = "\"" + singledatalink.InitCatalog + "\"";
                                        else
                                            strBCPInitCatalog = "[" + singledatalink.InitCatalog + "].dbo";
                                    }
                                    singledatalink = datalinks.Find("PDS");
                                    if ((singledatalink != null) && (singledatalink.Guid != ""))
                                    {
                                        if (singledatalink.Provider.IndexOf("ORA", StringComparison.InvariantCultureIgnoreCase) != -1)
                                            strPDSInitCatalog = "\"" + singledatalink.InitCatalog + "\"";
                                        else
                                            strPDSInitCatalog = "[" + singledatalink.InitCatalog + "].dbo";
                                    }

                                    remote.CloseSession();
                                }
                            }

                            // All three values are required. If any is missing, construction fails
                            // and nothing is cached for the workgroup.
                            if (strBCPInitCatalog == "" || strPDSInitCatalog == "" || strTransportWorkgroup == "")
                                throw new ApplicationException("Transport product not available for this workgroup");

                            // profile associated with the widget
                            Dictionary<string, WidgetInfos> dicoWidgetInfos = new Dictionary<string, WidgetInfos>();
                            // Every widget name in m_arrListWidget receives the same profile and
                            // catalogs, so a later lookup by widget name finds an entry for each
                            // listed name.
                            for (int i = 0; i < m_arrListWidget.Length; i++)
                            {
                                WidgetInfos oWidgetInfos = new WidgetInfos();
                                oWidgetInfos.Profile = strBCPProfile;
                                oWidgetInfos.InitCatalog = strBCPInitCatalog;
                                oWidgetInfos.InitCatalogPDS = strPDSInitCatalog;
                                dicoWidgetInfos.Add(m_arrListWidget[i], oWidgetInfos);
                            }

                            // Copy to cache
                            WidgetInfo oWidgetInfo = new WidgetInfo();
                            oWidgetInfo.DicoWidgetInfos = dicoWidgetInfos;
                            oWidgetInfo.TransportWorkgroup = strTransportWorkgroup;
                            // Stored only after the dictionary is complete, so other threads never
                            // see a partly built entry.
                            m_dicWidgetInfo[m_strWebWorkgroup] = oWidgetInfo;
                        }
                    }
                    finally
                    {
                        if (bMutexObtained)
                            m_mutexHnd.ReleaseMutex();
                    }
                }

                // dts_profilswidget.xml
                if (m_objNavXmlWidget == null)
                {
                    bool bMutexObtained = false; // Delegate call only not to block other thread
                    try
                    {
                        // The widget profile XML is loaded once into an XPath navigator and shared
                        // by later requests.
                        bMutexObtained = m_mutexHnd.WaitOne();

                        // if another thread has just written the variable at the same moment
                        if (m_objNavXmlWidget == null)
                        {
                            // get the Sage Common Directory
                            string INSTALLDIR = "";
                            // The install path is read from the machine registry, and a trailing
                            // backslash is added when it is missing.
                            RegistryKey objLocalKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\RALDEVIO\Common");
                            if (objLocalKey != null)
                            {
                                INSTALLDIR = objLocalKey.GetValue("INSTALLPATH").ToString();
                                objLocalKey.Close();
                            }
                            if (String.Compare(INSTALLDIR.Substring(INSTALLDIR.Length - 1, 1), "\\") != 0)
                                INSTALLDIR += "\\";

                            XPathDocument docWidget = new XPathDocument(INSTALLDIR + "\\dts_profilswidget.xml");
                            m_objNavXmlWidget = docWidget.CreateNavigator();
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
                // A transport workgroup that differs from the session workgroup means the user
                // must act as a federated user there.
                if (m_dicWidgetInfo[m_strWebWorkgroup].TransportWorkgroup != m_strWebWorkgroup)
                {
                    // connect the federated user on the transport workgroup
                    try
                    {
                        m_oLoggedUser = new UMAPILib.UMAPIUser();
                        // The federated code is the workgroup, an underscore, then the user. For
                        // example, workgroup WG1 and user U1 give WG1_U1.
                        m_oLoggedUser.Code = m_strWebWorkgroup + "_" + m_strWebUser;
                        m_oLoggedUser.Workgroup = m_dicWidgetInfo[m_strWebWorkgroup].TransportWorkgroup;

                        UMAPILib.UMAPIUsers oFedUsers = new UMAPILib.UMAPIUsers();
                        oFedUsers.CopyWorkgroupInfos(m_oLoggedUser);

                        oFedUsers.OpenSingleUser(m_oLoggedUser.Database, m_oLoggedUser, m_strWebWorkgroup + "_" + m_strWebUser);
                        m_oLoggedUser = (UMAPILib.UMAPIUser)oFedUsers[0];
                        m_oLoggedUser.CopyWorkgroupInfos(oFedUsers);

                        // The audit language is switched to the federated user's setting, although
                        // audit entries are still written through m_oAuditUser.
                        m_iAuditLang = m_oLoggedUser.GetAuditLanguageCulture();
                    }
                    catch (Exception oFedError)
                    {
                        if (Debug)
                            Console.WriteLine("The federated user [" + m_strWebWorkgroup + "_" + m_strWebUser + "] cannot connect. [" + oFedError.Message + "]");
                        Trace.TraceInformation("The federated user [" + m_strWebWorkgroup + "_" + m_strWebUser + "] cannot connect.");

                        // Here the failure gives 401, unlike the 403 used for session failures, so
                        // callers can tell the two apart.
                        WebOperationContext.Current.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.Unauthorized;
                        throw new ApplicationException("Unauthorized access is denied");
                    }
                }
                else
                {
                    if (m_oLoggedUser.Virtual)
                    {
                        // Only the first profile is examined. Example: tenant T1 and web user
                        // T1_U1 give m_strFedUser U1, while a web user without the T1_ prefix is
                        // left unchanged.
                        UMAPILib.UMAPIProfile profil = (UMAPILib.UMAPIProfile)((UMAPILib.UMAPIProfiles)m_oLoggedUser.Profiles)[0];
                        if (profil.ProfileType == UMAPILib.UmapiEnums.UmapiUserProfileTypeEnum.UMS_PROFILE_TYPE_FEDERATION
                            && m_strWebUser.StartsWith(profil.FederationTenant + "_"))
                            m_strFedUser = m_strWebUser.Substring(profil.FederationTenant.Length + 1);
                    }
                }

                // Get the functional profile for the user
                if (String.IsNullOrWhiteSpace(m_dicWidgetInfo[m_strWebWorkgroup].FunctionalProfile))
                {
                    bool bMutexObtained = false; // Delegate call only not to block other thread
                    try
                    {
                        bMutexObtained = m_mutexHnd.WaitOne();
                        // FunctionalProfile is set to SELFWORKING first. A non-blank value then
                        // blocks later threads, even when no model or datalink replaces it.
                        if (String.IsNullOrWhiteSpace(m_dicWidgetInfo[m_strWebWorkgroup].FunctionalProfile))
                        {
                            m_dicWidgetInfo[m_strWebWorkgroup].FunctionalProfile = "SELFWORKING";
                            if (!string.IsNullOrWhiteSpace(DefaultWidgetModel))
                            {
                                // Check if a default widget model is defined for this websitehost and tenant name

                                var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                                var defaultwidgetmodel = serializer.Deserialize<WidgetDefaultModelList>(DefaultWidgetModel).defaultwidgetmodel;

                                // Unlike the transport lookup, this match ignores the family, so
                                // the first entry for the tenant wins. Without a match,
                                // FunctionalCatalog stays unset.
                                var model = defaultwidgetmodel.Find(s => (s.tenant == m_strWebWorkgroup));

                                // There is a default widget model defined 
                                if (model != null)
                                {
                                    m_dicWidgetInfo[m_strWebWorkgroup].FunctionalProfile = model.model;
                                    m_dicWidgetInfo[m_strWebWorkgroup].FunctionalCatalog = model.initcatalog;
                                }
                            }
                            else
                            {
                                // Without default-model JSON, the datalinks decide. NEXT is tried
                                // before U2, and the first one present sets the profile: SXA for
                                // NEXT, FRPTREASURY for U2.
                                remoteclient.IXDLOCOM remote = new remoteclient.CDComXDLO().GetRemoteXDLO();
                                remoteclient.IDataLinks datalinks = remote.GetDLGroups().Find(m_strWebWorkgroup).GetDataLinks();
                                Dictionary<string, string> functionalprofils = new Dictionary<string, string>();
                                functionalprofils.Add("NEXT", "SXA");
                                functionalprofils.Add("U2", "FRPTREASURY");
                                // Take the first one
                                foreach (string strDLName in new[] { "NEXT", "U2" })
                                {
                                    remoteclient.IDataLink singledatalink = datalinks.Find(strDLName);
                                    if ((singledatalink != null) && (singledatalink.Guid != ""))
                                    {
                                        m_dicWidgetInfo[m_strWebWorkgroup].FunctionalProfile = functionalprofils[strDLName].ToString();

                                        if (singledatalink.Provider.IndexOf("ORA", StringComparison.InvariantCultureIgnoreCase) != -1)
                                            m_dicWidgetInfo[m_strWebWorkgroup].FunctionalCatalog = "\"" + singledatalink.InitCatalog + "\"";
                                        else
                                            m_dicWidgetInfo[m_strWebWorkgroup].FunctionalCatalog = "[" + singledatalink.InitCatalog + "].dbo";

                                        // Stops at the first link found, so U2 is ignored whenever
                                        // NEXT exists.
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

                // Belmemex.client.dll.config file
                if (m_objNavFcsClientConfig == null)
                {
                    bool bMutexObtained = false; // Delegate call only not to block other thread
                    try
                    {
                        // The client configuration is loaded once. SendSignRequest reads the
                        // security level and server address from it, so this step must finish
                        // before any operation is called.
                        bMutexObtained = m_mutexHnd.WaitOne();

                        // if another thread has just written the variable at the same moment
                        if (m_objNavFcsClientConfig == null)
                        {
                            // get the Sage Common Directory
                            string INSTALLDIR = "";
                            RegistryKey objLocalKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\RALDEVIO\Common");
                            if (objLocalKey != null)
                            {
                                INSTALLDIR = objLocalKey.GetValue("INSTALLPATH").ToString();
                                objLocalKey.Close();
                            }
                            if (String.Compare(INSTALLDIR.Substring(INSTALLDIR.Length - 1, 1), "\\") != 0)
                                INSTALLDIR += "\\";

                            // This file sits directly in the install directory, which always ends
                            // with a backslash at this point.
                            XPathDocument docConfig = new XPathDocument(INSTALLDIR + "Belmemex.client.dll.config");
                            m_objNavFcsClientConfig = docConfig.CreateNavigator();
                        }
                    }
                    finally
                    {
                        if (bMutexObtained)
                            m_mutexHnd.ReleaseMutex();
                    }
                }
            }
        }

        /// <summary>
        /// Flushes pending trace output when the instance is finalized.
        /// </summary>
        ~SIGN()
        {
            Trace.Flush();
        }

        /// <summary>
        /// Maps the list-type code to an audit category. Example: 0 gives EXPORT, 1 gives SIGN, 3
        /// gives LOTDISTRIB, and 2 or any other value gives MULTIPLE.
        /// </summary>
        private UMAPILib.UMAPIAudit.eAuditCategory m_LogCategory(string p_sTypeList)
        {
            switch (p_sTypeList)
            {
                case ("0"):
                    return UMAPILib.UMAPIAudit.eAuditCategory.FUNC_AUDIT_CAT_EXPORT;
                case ("1"):
                    return UMAPILib.UMAPIAudit.eAuditCategory.FUNC_AUDIT_CAT_SIGN;
                case ("2"):
                    return UMAPILib.UMAPIAudit.eAuditCategory.FUNC_AUDIT_CAT_MULTIPLE;
                case ("3"):
                    return UMAPILib.UMAPIAudit.eAuditCategory.FUNC_AUDIT_CAT_LOTDISTRIB;
                default:
                    return UMAPILib.UMAPIAudit.eAuditCategory.FUNC_AUDIT_CAT_MULTIPLE;
            }

        }

        private void m_WriteLogError(string p_sTypeList, string p_sLogMsg)
        {
            // Writes through m_oAuditUser, so it needs a completed constructor. An instance built
            // for an OPTIONS request has no audit user.
            m_oAuditUser.FunctionalAudit.AddLog(m_LogCategory(p_sTypeList), UMAPILib.UMAPIAudit.eAuditState.FUNC_AUDIT_ERROR, p_sLogMsg);
        }

        private void m_WriteLogInfo(string p_sTypeList, string p_sLogMsg)
        {
            // Informational counterpart of m_WriteLogError, with the same category mapping and the
            // same dependency on m_oAuditUser.
            m_oAuditUser.FunctionalAudit.AddLog(m_LogCategory(p_sTypeList), UMAPILib.UMAPIAudit.eAuditState.FUNC_AUDIT_INF, p_sLogMsg);
        }

        private List<DORTAREN.SERVEROBRLib.Cntry> m_GetCountryList()
        {
            DORTAREN.SERVEROBRLib.Country country = new DORTAREN.SERVEROBRLib.Country();

            // The user's language code picks the numeric language passed to the country list. 0C
            // passes 1036, 0A passes 1034, and anything else passes 1033.
            return country.GetCntryList(m_oLoggedUser.Lang == "0C" ? 1036 : m_oLoggedUser.Lang == "0A" ? 1034 : 1033);
        }

        /// <summary>
        /// Returns the user codes from the user table in ascending order, excluding those matched
        /// by the SRVC_ pattern. An empty table gives an empty list.
        /// </summary>
        public List<string> UserList(UMAPILib.UMAPIUser p_oLoggedUser)
        {
            List<string> aList = new List<string>();
            ADODB.Connection oConnect = new ADODB.Connection();
            ADODB.Command oCmd = new ADODB.Command();
            ADODB.Recordset oRS = new ADODB.Recordset();

            try
            {
                // Opens a new connection from the given user's connection string rather than a
                // connection held by the instance.
                oConnect.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
                oCmd.ActiveConnection = oConnect;
                oCmd.CommandText = string.Format(
                    $"SELECT USER_CODE FROM UM_USERS WHERE USER_CODE NOT LIKE 'SRVC_%' ORDER BY USER_CODE ASC"
                );
                oRS = oCmd.Execute(out _, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified);

                // Reads rows until the end of the recordset, adding each USER_CODE to the list in
                // query order.
                while (!oRS.EOF)
                {
                    aList.Add(oRS["USER_CODE"]);
                    oRS.MoveNext();
                }

                oCmd = null;

                oConnect.Close();
                oConnect = null;
            }
            catch (Exception ex)
            {
                // On failure, an open connection is closed before the exception is rethrown to the
                // caller.
                if (oConnect != null && oConnect.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    oConnect.Close();
                throw ex;
            }

            return aList;
        }

        /// <summary>
        /// Posts JSON to the signature server and returns the raw reply. The address is built from
        /// the configuration loaded in the constructor, followed by uri and p_strUrlAction.
        /// </summary>
        private string SendSignRequest(string p_strUrlAction, string p_strJsonData = "", string uri = "/PDSPROD/")
        {
            string strUrlService = "";

            XPathNavigator oNav;
            // securitylevel must be http or https. It selects which servicehost key supplies the
            // base address, and each missing piece throws with its own message.
            oNav = m_objNavFcsClientConfig.SelectSingleNode("/configuration/appSettings/add[@key = 'securitylevel']");
            if (oNav == null)
                throw new Exception("securitylevel not found, please check Belmemex.client.dll.config.");
            string strSecuritylevel = oNav.GetAttribute("value", "");
            if (strSecuritylevel != "http" && strSecuritylevel != "https")
                throw new Exception("securitylevel should be http or https, please check Belmemex.client.dll.config.");
            // Example: a security level of https reads the https_servicehost_SXSAPDSServer_priv
            // entry.
            oNav = m_objNavFcsClientConfig.SelectSingleNode("/configuration/appSettings/add[@key = '" + strSecuritylevel + "_servicehost_SXSAPDSServer_priv']");
            if (oNav == null)
                throw new Exception(strSecuritylevel + "_servicehost_SXSAPDSServer_priv not found, please check Belmemex.client.dll.config.");
            strUrlService = oNav.GetAttribute("value", "");
            if (string.IsNullOrWhiteSpace(strUrlService))
                throw new Exception("Url for Sage RALDEVIO Solutions Advanced Signature not found.");

            // Example: base address, then /PDSPROD/, then changepassword. The base is expected to
            // have no trailing slash, since none is removed.
            strUrlService = strUrlService + uri + p_strUrlAction;

            using (WebClientEx webClient = new WebClientEx())
            {
                webClient.UseDefaultCredentials = true;
                // Allows a single request up to 600000 ms before it times out.
                webClient.Timeout = 600000; // 10 minutes

                System.Net.Cache.RequestCachePolicy noCachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.CacheIfAvailable);
                webClient.CachePolicy = noCachePolicy;

                try
                {
                    // security
                    if (strUrlService.StartsWith("https", StringComparison.OrdinalIgnoreCase))
                    {
                        ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                    }

                    string strSageAuth = "";
                    // check delegate operation and established the web session
                    if (m_oLoggedUser.Code != m_strWebUser) // delegate proxy
                    {
                        // Reached when m_oLoggedUser is the federated user, whose code differs
                        // from the header user. The incoming session does not belong to that user,
                        // so a token is generated for it after a service login on its workgroup.
                        Belmemex.client.BelmeMexClient client = new Belmemex.client.BelmeMexClient();

                        Belmemex.client.DoLoginServiceReq requestService = new Belmemex.client.DoLoginServiceReq();
                        requestService.servicename = Belmemex.client.ServiceName.XRTSIGN;
                        requestService.workgroup = m_oLoggedUser.Workgroup;

                        client.DoLoginService(requestService);

                        Belmemex.client.GenerateTokenReq requestToken = new Belmemex.client.GenerateTokenReq();
                        requestToken.username = m_oLoggedUser.Code;
                        Belmemex.client.Public.GenerateTokenRep repGenerateToken = (Belmemex.client.Public.GenerateTokenRep)client.GenerateToken(requestToken);

                        // The generated session token replaces the caller's token for this request
                        // only.
                        strSageAuth = repGenerateToken.usertoken.SageAuth;
                    }
                    else
                        strSageAuth = m_strWebsession;

                    // The three identity headers mirror those the constructor requires, but carry
                    // the acting user, which may be the federated one.
                    webClient.Headers[HttpRequestHeader.ContentType] = "application/json";
                    webClient.Headers.Add("SageAuth", strSageAuth);
                    webClient.Headers.Add("SageUser", m_oLoggedUser.Code);
                    webClient.Headers.Add("SageWkGrp", m_oLoggedUser.Workgroup);

                    webClient.Encoding = Encoding.UTF8;
                    // The body is sent as a UTF-8 POST. An empty p_strJsonData posts an empty
                    // body, as SignCertificateList does.
                    return webClient.UploadString(strUrlService, "POST", p_strJsonData);
                }
                catch (WebException webEx)
                {
                    string strMessage = webEx.Message;
                    // The HTTP status description is appended in brackets when present, so callers
                    // see both the transport message and the server's reason.
                    if (webEx.Response != null && !String.IsNullOrEmpty(((HttpWebResponse)webEx.Response).StatusDescription))
                        strMessage = strMessage + "[" + ((HttpWebResponse)webEx.Response).StatusDescription + "]";

                    if (Debug)
                        Console.WriteLine(String.Format("{1:HH:mm:ss.fffffff} SendRequest -> WebException=[{0}]", strMessage, DateTime.Now));
                    // Rethrown as a plain Exception carrying only the combined message, which the
                    // operations then copy into their error object.
                    throw new Exception(strMessage);
                }
                catch (Exception ex)
                {
                    if (Debug)
                        Console.WriteLine(String.Format("SendRequest -> Exception=[{0}]", ex.Message));
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Checks up to three rights in order. A later right is consulted only if every earlier one
        /// failed and its value is nonzero; zero means the right is not used.
        /// </summary>
        private bool IsAllowedTo(Erreur error, string widget, int iFunctionRight, int iFunctionRight2 = 0, int iFunctionRight3 = 0)
        {
            bool bIsAllowedTo2 = (iFunctionRight2 != 0);
            bool bIsAllowedTo3 = (iFunctionRight3 != 0);

            bool bIsAllowedTo = m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)iFunctionRight);
            if (!bIsAllowedTo && bIsAllowedTo2)
                bIsAllowedTo2 = m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)iFunctionRight2);
            if (!bIsAllowedTo && !bIsAllowedTo2 && bIsAllowedTo3)
                bIsAllowedTo3 = m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)iFunctionRight3);
            // When every right fails, the error carries the first right's number. Otherwise the
            // result is whether the widget's profile is FRPCOM, which returns false without an
            // error for other profiles.
            if (!bIsAllowedTo && !bIsAllowedTo2 && !bIsAllowedTo3)
            {
                error.number = iFunctionRight;
                error.description = _PERMISSION_ERROR_MSG_;
            }
            else
                bIsAllowedTo = (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[widget].Profile == "FRPCOM");

            return bIsAllowedTo;
        }

        /// <summary>
        /// Builds a comma-separated list of Unicode string literals from the user's profile codes.
        /// Example: profiles A and B give N'A',N'B', and no profiles give N''.
        /// </summary>
        public string GetProfilesList(UMAPILib.UMAPIUser p_oLoggedUser)
        {
            string strProfilesCode = "";
            int nCount = ((UMAPILib.UMAPIProfiles)p_oLoggedUser.Profiles).Count;
            for (int i = 0; i < nCount; i++)
            {
                if (i != 0)
                    strProfilesCode = strProfilesCode + ",";
                strProfilesCode = strProfilesCode + "N'" + ((UMAPILib.UMAPIProfile)((UMAPILib.UMAPIProfiles)p_oLoggedUser.Profiles)[i]).Code + "'";
            }
            if (nCount == 0)
                return "N''";
            else
                return strProfilesCode;
        }

        /// <summary>
        /// Changes the signature password by forwarding the request to the signature server. The
        /// permission check runs before the widget profile check.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN", false)]
        // Entré : SignChangePasswordReq
        // Sortie : SignChangePasswordRep
        public SignChangePasswordRep SignChangePassword(SignChangePasswordReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignChangePassword method has been called");
            
            SignChangePasswordRep p_oRep = new SignChangePasswordRep();
            p_oRep.error = new Erreur();
            
            try
            {
                // Verif : L'utilisateur a le droit de changer le mot de passe de signature 
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_SIGNATURE_PWD_))
                {
                    // A refused right is reported in the reply, with the right number as the error
                    // number, rather than thrown.
                    p_oRep.error.number = _RIGHT_SIGNATURE_PWD_;
                    p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return p_oRep;
                }
                         
                // Only the FRPCOM profile forwards the request. Any other profile returns the
                // reply with an empty error object and writes no audit entry.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["SIGNPWD"].Profile == "FRPCOM")
                {
                    // The whole request object is serialized as the JSON body.
                    string soap_requette = m_oJsonSerializer.Serialize(p_oReq);

                    // Envoi de la requette JSON au serveur signature
                    string response = SendSignRequest("changepassword", soap_requette);

                    // Réponse du serveur signature
                    p_oRep = m_oJsonSerializer.Deserialize<SignChangePasswordRep>(response);

                    // Audit
                    string sLog = String.Format(UMAPILib.UMAPIException.resourceManager.GetString("Audit.Sign.Password.Change", m_iAuditLang), m_oLoggedUser.Code);
                    // Audited under category 1, the signature category, only after a reply has
                    // been received and deserialized. The message is localized with m_iAuditLang.
                    m_WriteLogInfo("1", sLog);
                }

            }
            catch (Exception oEx)
            {
                // Any failure, including one from SendSignRequest, is returned as the exception's
                // HResult and message instead of being thrown to the client.
                p_oRep.error.number = oEx.HResult;
                p_oRep.error.description = oEx.Message;

                if (Debug)
                    Console.WriteLine("SignChangePassword error : HResult = [" + oEx.HResult.ToString()
                        + "] ,Message = [" + oEx.Message + "], StackTrace = [" + oEx.StackTrace + "]");
            }

            return p_oRep;
        }

        [SwaggerWcfTag("DTS - SIGN", false)]
        // Sortie : SignCertificateListRep
        public SignCertificateListRep SignCertificateList()
        {
            // Lists signature certificates from the signature server. It needs the
            // certificate-management right, and the request is forwarded only when the SIGNCERT
            // widget has the FRPCOM profile.
            if (Debug) Console.WriteLine("SignCertificateList method has been called");
            
            SignCertificateListRep p_oRep = new SignCertificateListRep();
            p_oRep.error = new Erreur();
            
            try
            {
                // Verif : L'utilisateur a le droit de voir les certificats 
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_SIGNATURE_CERT_MAN_ACCESS_))
                {
                    p_oRep.error.number = _RIGHT_SIGNATURE_CERT_MAN_ACCESS_;
                    p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return p_oRep;
                }

                // This path sends no body and writes no audit entry. With another profile, the
                // reply carries no certificates and an empty error object.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["SIGNCERT"].Profile == "FRPCOM")
                {
                    // Envoi de la requette JSON au serveur signature
                    string response = SendSignRequest("certificatelist");

                    // Réponse du serveur signature
                    p_oRep = m_oJsonSerializer.Deserialize<SignCertificateListRep>(response);
                }

            }
            catch (Exception oEx)
            {
                // As in SignChangePassword, failures come back as the exception's HResult and
                // message inside the reply.
                p_oRep.error.number = oEx.HResult;
                p_oRep.error.description = oEx.Message;

                if (Debug)
                    Console.WriteLine("SignCertificateList error : HResult = [" + oEx.HResult.ToString()
                        + "] ,Message = [" + oEx.Message + "], StackTrace = [" + oEx.StackTrace + "]");
            }

            return p_oRep;
        }
    }

}

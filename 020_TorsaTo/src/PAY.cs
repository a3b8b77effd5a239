/*
 * Serves a WCF REST payment endpoint that checks the caller, converts an uploaded integration file
 * with an external converter and meters each use. The parameterless constructor runs per request:
 * for non-GET, non-OPTIONS calls it checks the user, workgroup and session headers, then loads the
 * install path and website host. It also builds a cached profile and catalog entry in
 * m_dicWidgetInfo for the workgroup, loads the widget XML and may open a federated user in the
 * transport workgroup. IntFileToPayFile unzips the Base64 file and reads its six-byte header code.
 * It runs the converter twice through m_ClintExecutePay, returns the zipped outputs and then calls
 * Histo, which logs the call and decrements the caller's remaining access count.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using System.Xml.Serialization;
using System.Xml.XPath;
using Microsoft.Win32;
using UMAPILib;
using XRTLogin;

using System.Text;
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;



namespace TorsaTo
{
    [ValidateDataAnnotationsBehavior]
    [SwaggerWcf("/DTSPAY")]
    public partial class PAY : IPAY
    {
        /// <summary>
        /// Static, so it holds one value for the whole process rather than one per request.
        /// </summary>
        public static DateTime DatetimeServiceStarted;

        // Optimisation des performances
        private UMAPIUser m_oLoggedUser;
        /// <summary>
        /// Set at the end of the parameterless constructor. It is the logged user when the
        /// transport workgroup equals the caller's, a user opened in the transport workgroup when
        /// they differ, and null when no transport workgroup is set or opening fails.
        /// </summary>
        private UMAPIUser m_oFederatedUser;


        /// <summary>
        /// Loaded only when PayFlowMode is CLOUDPARTNER; in other modes both this field and its
        /// navigator stay null.
        /// </summary>
        private XPathDocument m_objDocXmlModeConfigFile;
        private XPathNavigator m_objNavXmlModeConfigFile;

        /// <summary>
        /// Win32 call: it returns the length copied when the buffer is large enough, the size
        /// needed (terminator included) when it is too small, and 0 on failure.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int GetShortPathName([MarshalAs(UnmanagedType.LPTStr)] string path, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder shortPath, int shortPathLength);

        /// <summary>
        /// On failure the API returns 0 and leaves the builder empty, so the method returns "".
        /// </summary>
        private string m_ConvertLongPathToShort(string longPathName)
        {
            // 512 characters covers most paths; longer results are handled by the retry below.
            StringBuilder shortPathName = new StringBuilder(512);
            int result = GetShortPathName(longPathName, shortPathName, shortPathName.Capacity);
            // A result at or above capacity means the buffer was too small. For example, a
            // 600-character short path returns 601, capacity becomes 602, and the second call
            // fills it.
            if (result >= shortPathName.Capacity)
            {
                shortPathName.Capacity = result + 1;
                GetShortPathName(longPathName, shortPathName, shortPathName.Capacity);
            }
            return shortPathName.ToString();
        }

        /// <summary>
        /// The three header values stay "" for GET and OPTIONS requests, which skip the session
        /// check.
        /// </summary>
        private string m_strWebUser = "";
        private string m_strWebWorkgroup = "";
        private string m_strWebsession = "";

        // Nouveau constructeur pour l'API REST
        public PAY(UMAPIUser p_oLoggedUser)
        {
            // This constructor skips the header and session checks: it trusts the given user and
            // only fills the workgroup cache entry if it is missing.
            m_oLoggedUser = p_oLoggedUser;
            m_strWebWorkgroup = p_oLoggedUser.Workgroup;

            // An entry is built once per workgroup; later instances for the same workgroup reuse
            // it as is.
            if (!m_dicWidgetInfo.ContainsKey(m_strWebWorkgroup))
            {
                // Defaults kept when no rule below applies: an empty catalog and the SELFWORKING
                // profile.
                string initCatalog = "";
                string modelFactureDSNPay = "SELFWORKING";

                remoteclient.CDComXDLO objCDComXDLO;
                remoteclient.IXDLOCOM objXDLO;
                remoteclient.IDataLinks objXDLDataLinks;
                objCDComXDLO = new remoteclient.CDComXDLO();
                objXDLO = objCDComXDLO.GetRemoteXDLO();

                // The data links of the group named after the workgroup decide how the profile is
                // chosen below.
                objXDLDataLinks = objXDLO.GetDLGroups().Find(m_strWebWorkgroup).GetDataLinks();

                #region DSNPAY

                // With one data link or more than two, only a tenant entry in DefaultWidgetModel
                // can change the defaults; zero links keep them.
                if (objXDLDataLinks.Count > 2 || objXDLDataLinks.Count == 1)
                {
                    //Recherche dans le fichier dtsrunmode si le profil est renseigné pour cette workgroup
                    if (!string.IsNullOrWhiteSpace(DefaultWidgetModel))
                    {
                        JavaScriptSerializer jss = new JavaScriptSerializer();
                        // DefaultWidgetModel is parsed as JSON, and the first entry whose tenant
                        // equals the workgroup supplies the catalog and profile.
                        defaultwidgetmodel defaut = jss.Deserialize<WidgetDefaultModelList>(DefaultWidgetModel).defaultwidgetmodel.Find(s => s.tenant == m_strWebWorkgroup);

                        if (defaut != null)
                        {

                            initCatalog = defaut.initcatalog;
                            modelFactureDSNPay = defaut.model;

                        }
                    }
                }
                else if (objXDLDataLinks.Count == 2)
                {
                    // With exactly two links, a tenant entry wins; the fixed data-link scan runs
                    // only when no such entry exists.
                    bool UseNotModifiedDefaultWidgetModel = true;

                    //Recherche dans le fichier dtsrunmode si le profil est renseigné pour cette workgroup
                    if (!string.IsNullOrWhiteSpace(DefaultWidgetModel))
                    {
                        JavaScriptSerializer jss = new JavaScriptSerializer();
                        defaultwidgetmodel defaut = jss.Deserialize<WidgetDefaultModelList>(DefaultWidgetModel).defaultwidgetmodel.Find(s => s.tenant == m_strWebWorkgroup);
                        
                        if (defaut != null)
                        {
                            UseNotModifiedDefaultWidgetModel = false;
                            initCatalog = defaut.initcatalog;
                            modelFactureDSNPay = defaut.model;
                        }
                    }

                    //Utilisation des dataline disponible
                    if (UseNotModifiedDefaultWidgetModel)
                    {

                        // Maps each known data-link name to the profile name that is stored when
                        // that link is picked.
                        Dictionary<string, string> dicFDSNPayModel = new Dictionary<string, string>();
                        dicFDSNPayModel.Add("P5", "SXBE");
                        dicFDSNPayModel.Add("NEXT", "SXA");
                        dicFDSNPayModel.Add("BCP", "FRPCOM");
                        dicFDSNPayModel.Add("PDS", "FRPSIGN");
                        dicFDSNPayModel.Add("U2", "FRPTREASURY");
                        dicFDSNPayModel.Add("NFS", "NFS");
                        dicFDSNPayModel.Add("DWH", "DWH");

                        // Order matters: the first name found with a non-empty Guid is used and
                        // the loop stops.
                        string[] arrDataLinkName = { "P5", "NEXT", "BCP", "PDS", "U2", "NFS", "DWH" };
                        for (int i = 0; i < arrDataLinkName.Length; i++)
                        {
                            remoteclient.IDataLink objXDLDataLink = objXDLDataLinks.Find(arrDataLinkName[i]);

                            if (objXDLDataLink != null && objXDLDataLink.Guid != "")
                            {
                                // A provider whose name contains ORA (any case) gets the catalog
                                // in double quotes; any other provider gets it bracketed with a
                                // .dbo suffix. For example, PAYDB becomes "PAYDB" or [PAYDB].dbo.
                                if (objXDLDataLink.Provider.IndexOf("ORA", StringComparison.InvariantCultureIgnoreCase) != -1)
                                {
                                    initCatalog = "\"" + objXDLDataLink.InitCatalog + "\"";
                                }
                                else
                                {
                                    initCatalog = "[" + objXDLDataLink.InitCatalog + "].dbo";
                                }
                                modelFactureDSNPay = dicFDSNPayModel[arrDataLinkName[i]].ToString();
                                break;
                            }
                        }
                    }
                }
                objXDLDataLinks = null;

                #endregion

                #region Transport
                string strKeyPathTransport = "SOFTWARE\\XRT\\BCP\\Setting";
                string strReturnWorkgroupTransport = "";

                // Reads the transport workgroup from the settings key in read-only mode; a missing
                // key or value leaves it "".
                Microsoft.Win32.RegistryKey objRegKeyImpersonate = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(strKeyPathTransport, false);
                if (objRegKeyImpersonate != null)
                {
                    object objBcpWorkgroup = objRegKeyImpersonate.GetValue("Workgroup");
                    if (objBcpWorkgroup != null)
                    {
                        strReturnWorkgroupTransport = objBcpWorkgroup.ToString();
                    }
                    objRegKeyImpersonate.Close();
                    objRegKeyImpersonate.Dispose();
                }
                #endregion
                // Every widget name gets its own WidgetInfos carrying the same profile and
                // catalog. A repeated name in m_arrListWidget would make Add throw.
                Dictionary<string, WidgetInfos> dicWidgetinfos = new Dictionary<string, WidgetInfos>();
                for (int i = 0; i < m_arrListWidget.Length; i++)
                {

                    WidgetInfos objInfo = new WidgetInfos();
                    objInfo.Profile = modelFactureDSNPay;
                    objInfo.InitCatalog = initCatalog;

                    dicWidgetinfos.Add(m_arrListWidget[i], objInfo);
                }
                WidgetInfo objWidgetInfo = new WidgetInfo();
                objWidgetInfo.DicoWidgetInfos = dicWidgetinfos;
                objWidgetInfo.TransportWorkgroup = strReturnWorkgroupTransport;

                // Add throws on an existing key; the ContainsKey check above is what keeps this to
                // one entry per workgroup.
                m_dicWidgetInfo.Add(m_strWebWorkgroup, objWidgetInfo);

                // The remote session is only needed for the data-link lookup and is closed once
                // the entry is stored.
                objXDLO.CloseSession();
                objXDLO = null;
            }

        }

        /// <summary>
        /// Runs for each request. The steps run in a set order, because the transport step at the
        /// end reads the cache entry that the BCP step fills for the same workgroup.
        /// </summary>
        public PAY()
        {
            #region Vérif Session User
            // Comparisons ignore case. Preflight OPTIONS and GET calls skip authentication, so
            // their user, workgroup and session stay "".
            if (String.Compare(WebOperationContext.Current.IncomingRequest.Method, "OPTIONS", true) != 0 && String.Compare(WebOperationContext.Current.IncomingRequest.Method, "GET", true) != 0)
            {
                // These three request headers carry the user code, the workgroup and the session
                // token.
                m_strWebUser = WebOperationContext.Current.IncomingRequest.Headers.Get("SageUser");
                m_strWebWorkgroup = WebOperationContext.Current.IncomingRequest.Headers.Get("SageWkGrp");
                m_strWebsession = WebOperationContext.Current.IncomingRequest.Headers.Get("SageAuth");

                // If any of the three headers is missing, the call gets a 403 status and the
                // exception stops construction.
                if (m_strWebUser == null
                    || m_strWebWorkgroup == null
                    || m_strWebsession == null)
                {
                    if (Debug)
                    {
                        Console.WriteLine("Http header is wrong.");
                    }

                    // The status is set before throwing so the client receives Forbidden rather
                    // than a generic error.
                    WebOperationContext.Current.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.Forbidden;
                    throw new ApplicationException("Forbidden access is denied");
                }
                else
                {
                    try
                    {
                        //Vérification de la session
                        m_strWebUser = WebUtility.UrlDecode(m_strWebUser);
                        m_oLoggedUser = new UMAPIUser();
                        m_oLoggedUser.Code = m_strWebUser;
                        m_oLoggedUser.Workgroup = m_strWebWorkgroup;

                        // Any exception from this check, including a rejected session, is turned
                        // into a 403 below.
                        m_oLoggedUser.VerifyWebSessionConn(m_strWebUser, m_strWebWorkgroup, m_strWebsession, "CS", "FCS Web");

                    }
                    catch (Exception Ex)
                    {
                        if (Debug)
                        {
                            Console.WriteLine("Session Error");
                            Console.WriteLine("HResult : " + Ex.HResult.ToString());
                            Console.WriteLine("Message :" + Ex.Message);
                            Console.WriteLine("Stack Trace :" + Ex.StackTrace);
                        }
                        // The HResult of the failure is returned in a response header so the
                        // client can tell causes apart while the message stays generic.
                        WebOperationContext.Current.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.Forbidden;
                        WebOperationContext.Current.OutgoingResponse.Headers.Add("HResult", Ex.HResult.ToString());
                        throw new ApplicationException("Forbidden access is denied");
                    }
                }
            }
            #endregion
            #region InstallPath
            // Read from the registry only while the value is still null; after that the stored
            // path is reused.
            if (m_strInstallPath == null)
            {
                String strInstallPath = "";
                Microsoft.Win32.RegistryKey objRegKeyInstallPath = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\XRT\\Common");

                if (objRegKeyInstallPath != null)
                {
                    strInstallPath = (string)objRegKeyInstallPath.GetValue("INSTALLPATH");
                    objRegKeyInstallPath.Close();
                }

                // Ensures a trailing backslash, so C:\App becomes C:\App\ and file names can be
                // appended directly.
                if (String.Compare((strInstallPath.Substring(strInstallPath.Length - 1, 1)), "\\") != 0)
                {
                    strInstallPath += "\\";
                }
                m_strInstallPath = strInstallPath;
            }

            #endregion

            #region WebsiteHost
            // Resolved only once. The first request's Referer decides the host used afterwards.
            if (m_strWebsitehost == null)
            {
                // Reads the ApplicationSettings section as key/value pairs; websitehost and
                // websitehostdefault are read from it.
                NameValueCollection collectionParams = (NameValueCollection)ConfigurationManager.GetSection("ApplicationSettings");
                // A '*' in websitehost means the host is taken from the caller's Referer when it
                // matches websitehost, with websitehostdefault as the fallback.
                if (collectionParams["websitehost"].ToString().Contains('*'))
                {
                    // The Referer header must be present and non-blank before it is parsed.
                    WebHeaderCollection headers = WebOperationContext.Current.IncomingRequest.Headers;

                    if (headers.AllKeys.Contains("Referer") && !string.IsNullOrWhiteSpace(headers["Referer"]))
                    {
                        Uri resourcePath = new Uri(headers["Referer"]);
                        m_strWebsitehost = resourcePath.Scheme + "://" + resourcePath.Host + (resourcePath.Port == 80 ? "" : ":" + resourcePath.Port);

                        // The caller's site is taken only when it matches websitehost, whose '*' stands for any text.
                        if (!Regex.IsMatch(resourcePath.Scheme + "://" + resourcePath.Authority, "^" + Regex.Escape(collectionParams["websitehost"].ToString()).Replace(@"\*", ".*") + "$", RegexOptions.IgnoreCase))
                            m_strWebsitehost = collectionParams["websitehostdefault"].ToString();
                    }
                    else
                    {
                        // No usable Referer, so the default host is used.
                        m_strWebsitehost = collectionParams["websitehostdefault"].ToString();
                    }
                }
                else
                {
                    // Without a '*' in websitehost, the Referer is ignored and the default host is
                    // used.
                    m_strWebsitehost = collectionParams["websitehostdefault"].ToString();
                }
            }

            #endregion

            #region Chargement  configuration mode payfile
            //Gestion du dtsanswerlink
            if (PayFlowMode == "CLOUDPARTNER")
            {
                // The exits-post-gen XML is loaded from the install directory, so the install-path
                // step above must run first.
                m_objDocXmlModeConfigFile = new XPathDocument(m_strInstallPath + "dtspay_exitspostgen.xml");
                m_objNavXmlModeConfigFile = m_objDocXmlModeConfigFile.CreateNavigator();
            }

            #endregion

            #region BCP (optimisé seulement si il n'est pas déaj chargé)

            // Same resolution as in the REST constructor, except that the group lookup uses
            // null-conditionals: an unknown workgroup leaves the link count null, so no branch
            // runs and the defaults are stored.
            if (!m_dicWidgetInfo.ContainsKey(m_strWebWorkgroup))
            {
                string initCatalog = "";
                string modelFactureDSNPay = "SELFWORKING";

                remoteclient.CDComXDLO objCDComXDLO;
                remoteclient.IXDLOCOM objXDLO;
                remoteclient.IDataLinks objXDLDataLinks;
                objCDComXDLO = new remoteclient.CDComXDLO();
                objXDLO = objCDComXDLO.GetRemoteXDLO();

                // No data-link group is named "" (the workgroup of a GET): its entry keeps the defaults.
                objXDLDataLinks = objXDLO.GetDLGroups().Find(m_strWebWorkgroup)?.GetDataLinks();

                #region DSNPAY

                // A null count compares false in both tests, so a missing group falls through to
                // the defaults.
                if (objXDLDataLinks?.Count > 2 || objXDLDataLinks?.Count == 1)
                {
                    //Recherche dans le fichier dtsrunmode si le profil est renseigné pour cette workgroup
                    if (!string.IsNullOrWhiteSpace(DefaultWidgetModel))
                    {
                        JavaScriptSerializer jss = new JavaScriptSerializer();
                        defaultwidgetmodel defaut = jss.Deserialize<WidgetDefaultModelList>(DefaultWidgetModel).defaultwidgetmodel.Find(s => s.tenant == m_strWebWorkgroup);

                        if (defaut != null)
                        {

                            initCatalog = defaut.initcatalog;
                            modelFactureDSNPay = defaut.model;

                        }
                    }
                }
                else if (objXDLDataLinks?.Count == 2)
                {
                    // Two links: a tenant entry from DefaultWidgetModel takes priority over the
                    // fixed data-link scan.
                    bool UseNotModifiedDefaultWidgetModel = true;


                    //Recherche dans le fichier dtsrunmode si le profil est renseigné pour cette workgroup
                    if (!string.IsNullOrWhiteSpace(DefaultWidgetModel))
                    {
                        JavaScriptSerializer jss = new JavaScriptSerializer();
                        defaultwidgetmodel defaut = jss.Deserialize<WidgetDefaultModelList>(DefaultWidgetModel).defaultwidgetmodel.Find(s => s.tenant == m_strWebWorkgroup);
                        
                        if (defaut != null)
                        {
                            UseNotModifiedDefaultWidgetModel = false;
                            initCatalog = defaut.initcatalog;
                            modelFactureDSNPay = defaut.model;
                        }
                    }

                    //Utilisation des dataline disponible
                    if (UseNotModifiedDefaultWidgetModel)
                    {
                        // Data-link name to profile name, the same table as in the REST
                        // constructor.
                        Dictionary<string, string> dicFDSNPayModel = new Dictionary<string, string>();
                        dicFDSNPayModel.Add("P5", "SXBE");
                        dicFDSNPayModel.Add("NEXT", "SXA");
                        dicFDSNPayModel.Add("BCP", "FRPCOM");
                        dicFDSNPayModel.Add("PDS", "FRPSIGN");
                        dicFDSNPayModel.Add("U2", "FRPTREASURY");
                        dicFDSNPayModel.Add("NFS", "NFS");
                        dicFDSNPayModel.Add("DWH", "DWH");

                        // Scanned in this order; the first link with a non-empty Guid decides both
                        // the catalog and the profile.
                        string[] arrDataLinkName = { "P5", "NEXT", "BCP", "PDS", "U2", "NFS", "DWH" };
                        for (int i = 0; i < arrDataLinkName.Length; i++)
                        {
                            remoteclient.IDataLink objXDLDataLink = objXDLDataLinks.Find(arrDataLinkName[i]);

                            if (objXDLDataLink != null && objXDLDataLink.Guid != "")
                            {
                                // Provider names containing ORA get a quoted catalog; all others
                                // get a [catalog].dbo form.
                                if (objXDLDataLink.Provider.IndexOf("ORA", StringComparison.InvariantCultureIgnoreCase) != -1)
                                {
                                    initCatalog = "\"" + objXDLDataLink.InitCatalog + "\"";
                                }
                                else
                                {
                                    initCatalog = "[" + objXDLDataLink.InitCatalog + "].dbo";
                                }
                                modelFactureDSNPay = dicFDSNPayModel[arrDataLinkName[i]].ToString();
                                break;
                            }
                        }
                    }
                }

                #endregion

                #region Transport
                string strKeyPathTransport = "SOFTWARE\\XRT\\BCP\\Setting";
                string strReturnWorkgroupTransport = "";

                // Opened read-only; the workgroup stays "" when the key or value is absent, which
                // turns off the transport step below.
                Microsoft.Win32.RegistryKey objRegKeyImpersonate = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(strKeyPathTransport, false);
                if (objRegKeyImpersonate != null)
                {
                    object objBcpWorkgroup = objRegKeyImpersonate.GetValue("Workgroup");
                    if (objBcpWorkgroup != null)
                    {
                        strReturnWorkgroupTransport = objBcpWorkgroup.ToString();
                    }
                    objRegKeyImpersonate.Close();
                    objRegKeyImpersonate.Dispose();
                }
                #endregion

                // One WidgetInfos per widget name, all sharing the resolved profile and catalog.
                Dictionary<string, WidgetInfos> dicWidgetinfos = new Dictionary<string, WidgetInfos>();
                for (int i = 0; i < m_arrListWidget.Length; i++)
                {

                    WidgetInfos objInfo = new WidgetInfos();
                    objInfo.Profile = modelFactureDSNPay;
                    objInfo.InitCatalog = initCatalog;

                    dicWidgetinfos.Add(m_arrListWidget[i], objInfo);
                }
                WidgetInfo objWidgetInfo = new WidgetInfo();
                objWidgetInfo.DicoWidgetInfos = dicWidgetinfos;
                objWidgetInfo.TransportWorkgroup = strReturnWorkgroupTransport;

                // Cached under the request's workgroup, which is "" for GET and OPTIONS calls.
                m_dicWidgetInfo.Add(m_strWebWorkgroup, objWidgetInfo);

                // Ends the remote session once the data links have been read.
                objXDLO.CloseSession();

            }

            #endregion

            #region Widget
            // The widget profile navigator is loaded once and then reused.
            if (m_objNavXmlWidget == null)
            {
                string strInstallPath = "";
                Microsoft.Win32.RegistryKey objRegKeyInstallPath = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\XRT\\Common");

                if (objRegKeyInstallPath != null)
                {
                    // The install path is read again here on its own instead of reusing
                    // m_strInstallPath.
                    strInstallPath = objRegKeyInstallPath.GetValue("INSTALLPATH").ToString();
                    objRegKeyInstallPath.Close();
                }

                if (String.Compare((strInstallPath.Substring(strInstallPath.Length - 1, 1)), "\\") != 0)
                {
                    strInstallPath += "\\";
                }

                // The widget profile definitions are read from an XML file in the install
                // directory.
                XPathDocument objDocXmlWidget = new XPathDocument(strInstallPath + "\\dts_profilswidget.xml");
                m_objNavXmlWidget = objDocXmlWidget.CreateNavigator();
            }

            #endregion

            #region Transport

            //Connexion de la session à Transport => Convertion du user vers le workgroup de la session de transport
            if (m_dicWidgetInfo[m_strWebWorkgroup].TransportWorkgroup != "")
            {
                //BCP
                if (m_dicWidgetInfo[m_strWebWorkgroup].TransportWorkgroup != m_strWebWorkgroup)
                {
                    // The federated user code joins the workgroup and user with an underscore; for
                    // example, W1 and u give W1_u. It is opened in the transport workgroup.
                    try
                    {
                        m_oFederatedUser = new UMAPIUser();
                        m_oFederatedUser.Code = m_strWebWorkgroup + "_" + m_strWebUser;
                        m_oFederatedUser.Workgroup = m_dicWidgetInfo[m_strWebWorkgroup].TransportWorkgroup;

                        UMAPIUsers objUsers = new UMAPIUsers();
                        ((BaseObject)objUsers).CopyWorkgroupInfos(m_oFederatedUser);
                        // The workgroup connection details are copied to the collection first,
                        // because the single-user open runs against the federated user's database.
                        objUsers.OpenSingleUser(m_oFederatedUser.Database, m_oFederatedUser, m_strWebWorkgroup + "_" + m_strWebUser);
                        // The first user returned replaces the placeholder, and the workgroup
                        // details are copied back onto it.
                        m_oFederatedUser = objUsers[0] as UMAPIUser;
                        m_oFederatedUser.CopyWorkgroupInfos((BaseObject)objUsers);
                    }
                    catch (Exception Ex)
                    {
                        // A failure to connect does not fail the request: it is traced and
                        // m_oFederatedUser is left null.
                        if (Debug) { Console.WriteLine("The federated user [" + m_strWebWorkgroup + "_" + m_strWebUser + "] cannot connect. [" + Ex.Message + "]"); };
                        System.Diagnostics.Trace.TraceInformation("The federated user [" + m_strWebWorkgroup + "_" + m_strWebUser + "] cannot connect.");
                        m_oFederatedUser = null;
                    }
                }
                else
                {
                    // When the transport workgroup is the caller's own, no second user is opened
                    // and the logged user is reused.
                    m_oFederatedUser = m_oLoggedUser;
                }
            }
            #endregion

        }


        #region ---------------------------- Clint ----------------------
        #region PayFile
        #region Private

        /// <summary>
        /// Action historique
        /// </summary>
        /// <param name="p_oDPIF">Flux d’intégration contenant l'identifiant de l'utilisateur</param>
        private void Histo(DataPayIntFile p_oDPIF)
        {
            // Authentification OK, on a recupéré l'id , il reste à vérifier les autorisations
            OleDbConnection HistoConnection = null;
            // The reader is declared outside the try so the finally block can close whatever
            // reader is open at that point.
            OleDbDataReader myReader = null;
            // Each call needs a DTS_ACCESS row for the sage id with a positive current counter. It
            // then adds one DTS_HISTO row and lowers the counter by one.
            try
            {
                // An empty sage id is metered under the id "default".
                string sageId = p_oDPIF.sageid.Length > 0 ? p_oDPIF.sageid : "default";

                // The workgroup whose database holds the access tables comes from the DTS registry
                // key.
                RegistryKey oKey = Registry.LocalMachine.OpenSubKey("Software\\XRT\\DTS");

                String XCSWorkGroup = (String)oKey.GetValue("WebServerWorkGroup");

                Login RMLogin = new Login();
                // The connection string for that workgroup comes from the Login helper.
                HistoConnection = new OleDbConnection(RMLogin.getWorkgroupXCSConnString(XCSWorkGroup));
                HistoConnection.Open();

                // The query is parameterised; the single ? is bound positionally to the sage id.
                OleDbCommand checkCommand = new OleDbCommand(String.Format("SELECT CPTDEB, CPTCOUR FROM DTS_ACCESS WHERE USERID = ?"), HistoConnection);

                checkCommand.Parameters.Add("@p1", OleDbType.WChar).Value = sageId;

                myReader = checkCommand.ExecuteReader();
                // No row for the id means the call is refused with an Access denied message.
                if (myReader.Read())
                {
                    // The first column is read as the starting allowance and the second as the
                    // remaining count.
                    decimal paliers_cptdeb = myReader.GetDecimal(0);
                    decimal paliers_cptcour = myReader.GetDecimal(1);

                    // On provoque l'erreur avec cptcour a 0
                    if (paliers_cptcour > 0)
                    {

                        // First, add a record to HISTO table
                        OleDbCommand cmdHisto = new OleDbCommand("INSERT INTO DTS_HISTO(DATEHST,SESSIONID,WEBROUTE,DATA,USERID) VALUES (?,?,?,?,?)", HistoConnection);
                        // Each history row records the time, a fresh GUID as session id, the route
                        // name payfile, the request as JSON and the sage id.
                        cmdHisto.Parameters.Add("@p1", OleDbType.Date).Value = DateTime.Now;
                        cmdHisto.Parameters.Add("@p2", OleDbType.WChar).Value = Guid.NewGuid().ToString();
                        cmdHisto.Parameters.Add("@p3", OleDbType.WChar).Value = "payfile";

                        var javaScriptSerializer = new JavaScriptSerializer();
                        // The whole request, including its Base64 file, is serialised into the
                        // DATA column.
                        cmdHisto.Parameters.Add("@p4", OleDbType.LongVarWChar).Value = javaScriptSerializer.Serialize(p_oDPIF);
                        cmdHisto.Parameters.Add("@p5", OleDbType.WChar).Value = sageId;

                        // The open reader is closed before the next command runs on the same
                        // connection.
                        myReader.Close();
                        myReader = cmdHisto.ExecuteReader();

                        // And then update the DTS_ACCESS table
                        OleDbCommand cmdAccess = new OleDbCommand("UPDATE DTS_ACCESS SET CPTCOUR = ? WHERE USERID = ?", HistoConnection);
                        // The pre-decrement stores one less than was read; for example, 5
                        // remaining becomes 4.
                        cmdAccess.Parameters.Add("@p1", OleDbType.Decimal).Value = --paliers_cptcour;
                        cmdAccess.Parameters.Add("@p2", OleDbType.WChar).Value = sageId;
                        myReader.Close();
                        myReader = cmdAccess.ExecuteReader();
                    }
                    else
                    {
                        // A count of zero or less is refused, e.g. "Access expired for default :
                        // 0/100" where 0 is the remaining count and 100 the starting one.
                        throw new ApplicationException(String.Format("Access expired for {0} : {1}/{2}", sageId, paliers_cptcour, paliers_cptdeb));
                    }
                }
                else
                {
                    throw new ApplicationException(String.Format("Access denied for {0}", sageId));
                }

                // The return is reached only after the counter has been lowered.
                return;
            }
            catch (Exception Ex)
            {
                // Every failure is re-thrown as an ApplicationException carrying only the original
                // message.
                throw new ApplicationException(Ex.Message);
            }
            finally
            {
                // The reader and the connection are closed on every path, whether the call
                // succeeds or fails.
                if (myReader != null)
                {
                    myReader.Close();
                }
                if (HistoConnection != null)
                {
                    HistoConnection.Close();
                }
            }
        }

        /// <summary>
        /// Permet de lancer clint et de traiter les réponses standard & erreurs.
        /// </summary>
        /// <param name="p_strClintExe">Nom complet du fichier clint.exe</param>
        /// <param name="p_strArgs">Arguments à passer à clint.exe</param>
        private void m_GetClintPay(string p_strClintExe, string p_strArgs)
        {
            // Runs the converter with redirected output and waits for it to finish.
            Process myProcess = new Process();

            myProcess.StartInfo.FileName = p_strClintExe;
            myProcess.StartInfo.Arguments = p_strArgs;
            myProcess.StartInfo.UseShellExecute = false;
            myProcess.StartInfo.RedirectStandardOutput = true;
            myProcess.Start();

            // Output is read to the end before WaitForExit, so a child that fills the redirected
            // pipe cannot block waiting for a reader.
            string strDetail = myProcess.StandardOutput.ReadToEnd();
            myProcess.WaitForExit();
            myProcess.Close();
        }

        /// <summary>
        /// Permet de lancer clint et de récupérer le retour sous forme de chaine
        /// </summary>
        /// <param name="p_strClintExe">Nom complet du fichier clint.exe</param>
        /// <param name="p_strArgs">Arguments à passer à clint.exe</param>
        private string m_GetClintName(string p_strClintExe, string p_strArgs)
        {
            // Runs the converter and returns its standard output, trimmed, as the result.
            Process myProcess = new Process();

            myProcess.StartInfo.FileName = p_strClintExe;
            myProcess.StartInfo.Arguments = p_strArgs;
            myProcess.StartInfo.UseShellExecute = false;
            myProcess.StartInfo.RedirectStandardOutput = true;
            myProcess.Start();

            // Read fully before waiting on exit, for the same pipe reason as in m_GetClintPay.
            string strChaineRetour = myProcess.StandardOutput.ReadToEnd();

            // Only non-empty output is trimmed; empty output is returned unchanged.
            if (!string.IsNullOrEmpty(strChaineRetour))
            {
                strChaineRetour = strChaineRetour.Trim();
            }


            myProcess.WaitForExit();
            myProcess.Close();
            return strChaineRetour;
        }

        /// <summary>
        /// Fonction permettant de lancer la conversion clint du fichier d'intégration
        /// </summary>
        /// <param name="p_strCset">Nom du cset : ex SANP3_4-V0</param>
        /// <param name="p_strEncode">Encode : UTF8 ou STAN</param>
        /// <param name="p_strFile">Nom du fichier à convertir</param>
        /// <param name="p_strLinkFileName">Nom du fichier de retour : si vide, pas de dtsanswerlink</param>
        /// <param name="p_strCodeRegime">Code régime lu en tête du fichier</param>
        /// <param name="p_strResFinalFileName">[out] : Nom du fichier converti</param>
        /// <param name="p_strResLinkFileName">[out] : Nom du fichier retour dtsanswerlink si le p_strLinkFileName était renseigné</param>
        private void m_ClintExecutePay(string p_strCset, string p_strEncode, string p_strFile, string p_strLinkFileName, string p_strCodeRegime, ref string p_strResFinalFileName, ref string p_strResLinkFileName)
        {
            // One GUID names both outputs in the temp folder, with .fin for the converted file and
            // .lin for the link file.
            Guid strTmpFileGuid = Guid.NewGuid();

            p_strResFinalFileName = Path.GetTempPath() + strTmpFileGuid.ToString() + ".fin";

            // The link path is set only when a link file name was requested; otherwise the ref
            // value keeps whatever the caller passed, null from IntFileToPayFile, and the link
            // argument is left blank.
            if (!String.IsNullOrEmpty(p_strLinkFileName))
            {
                p_strResLinkFileName = Path.GetTempPath() + strTmpFileGuid.ToString() + ".lin";
            }

            // For UTF8, ignoring case, the output file is created in advance holding only the
            // UTF-8 byte-order mark.
            if (String.Compare(p_strEncode, "UTF8", true) == 0)
            {
                byte[] preamble = new System.Text.UTF8Encoding(true).GetPreamble();

                using (FileStream fs = File.Create(p_strResFinalFileName))
                {
                    if (fs != null)
                    {
                        fs.Write(preamble, 0, preamble.Length);
                        fs.Close();
                    }
                }
            }

            string strClintExe = "", strScriptPath = "", strRequest = "", strArgs = "";

            // The converter directory and the script directory come from the registry. Both are
            // concatenated directly below, so they must end with a path separator.
            Microsoft.Win32.RegistryKey objRegKeyClintPath = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\XRT\\CLINT\\Setting");
            strClintExe = (string)objRegKeyClintPath.GetValue("CLINT4_PATH");
            strScriptPath = (string)objRegKeyClintPath.GetValue("SCRIPT_PRODUCT");


            string clintexeFilePath = strClintExe + "clint4.exe";
            // The first run asks the GetClintFile.cli script which script fits the code. int.Parse
            // drops leading zeros, so 000123 is passed as 123, and a non-numeric header throws.
            strRequest = "-i\"" + strScriptPath + "Payment\" \"GetClintFile.cli\" \"" + int.Parse(p_strCodeRegime) + "\"";
            // The trimmed output of that first run is the name of the conversion script used in
            // the second run.
            strArgs = m_GetClintName(clintexeFilePath, strRequest);

            // Quotes and backslashes are removed so the cset stays inside its quoted argument; a
            // value such as SANP3_4-V0 passes unchanged. A null cset stays null and yields an
            // empty -cset: argument.
            string strCset = p_strCset == null ? null : p_strCset.Replace("\"", "").Replace("\\", "");

            // The second run passes the script, input file, temp folder without its trailing
            // backslash, output file, link file and cset, each quoted.
            strRequest = "-i\"" + strScriptPath + "Payment\" \"" + strArgs + "\" \"" + p_strFile + "\" \"" + Path.GetTempPath().TrimEnd('\\') + "\" \"-outputfile:" + p_strResFinalFileName + "\" \"-linkfile:" + p_strResLinkFileName + "\" \"-cset:" + strCset + "\"";
            if (Debug)
            {
                Console.WriteLine("ClintExe :[" + clintexeFilePath + "] Args :[" + strRequest + "]");
            }

            // The converter writes the outputs to the paths built above, which IntFileToPayFile
            // then reads.
            m_GetClintPay(clintexeFilePath, strRequest);
        }
        #endregion
        /// <summary>
        /// Failures never escape this method: they are returned as error 10 with the exception
        /// message.
        /// </summary>
        [SwaggerWcfTag("DTS - PAYMENT")]
        /// <summary>
        /// Converti un fichier d’intégration (BAE5, FSDEV, BAN OFX, BAN 240...) en dsnp, d’appel en en fichier retour
        /// </summary>
        /// <param name="p_oDPIF">Flux d’intégration contenant les champs file, cset etc.</param>
        /// <returns>SET DE DONNEES DE RETOUR A PASSER EN COMMUN</returns>
        public RetourPayFile IntFileToPayFile(DataPayIntFile p_oDPIF)
        {
            if (Debug) { Console.WriteLine("IntFileToPayFile method has been called"); }

            // error is created in advance so callers always receive an error object, even on
            // success.
            RetourPayFile oDPR = new RetourPayFile();
            oDPR.error = new Erreur();
            try
            {
                // UNZIP FILE AND SAVE IN SERVER
                string filePath = JsonHelpers.UnzipInFile(Convert.FromBase64String(p_oDPIF.file));

                string p_oDBCstm = p_oDPIF.cset;
                string p_oDBCsts = p_oDPIF.encodage;
                string p_strFileNameR = p_oDPIF.linkfile;

                //Detection du format du fichier
                string strIdfCodeRegime = "";
                // The first six bytes are decoded as UTF-8 to form the header code. A shorter file
                // leaves zero bytes in the buffer, and the resulting text then fails the integer
                // parse in m_ClintExecutePay.
                using (FileStream fs = File.OpenRead(filePath))
                {
                    byte[] b = new byte[6];
                    fs.Read(b, 0, b.Length);
                    strIdfCodeRegime = System.Text.Encoding.UTF8.GetString(b);
                }

                string p_strFinalFileName = null;
                string p_strLinkFileName = null;
                // Both ref outputs start as null and are filled with the temp paths of the
                // converted file and, if requested, the link file.
                m_ClintExecutePay(p_oDBCstm, p_oDBCsts, filePath, p_strFileNameR, strIdfCodeRegime, ref p_strFinalFileName, ref p_strLinkFileName);

                // The converted file is read as text, zipped and Base64-encoded into the result.
                oDPR.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllText(p_strFinalFileName)));
                // The link file is returned only when its path was set, that is when the request
                // named a link file.
                if (!String.IsNullOrEmpty(p_strLinkFileName))
                {
                    oDPR.linkfile = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllText(p_strLinkFileName)));
                }
                //les erreurs sont gérés dans le common service

                Histo(p_oDPIF);
            }
            catch (Exception Ex)
            {
                // Every failure, whether from unzip, header, converter, file read or metering, is
                // reported as error number 10.
                oDPR.error.number = 10;
                oDPR.error.description = Ex.Message;
                if (Debug) { Console.WriteLine("IntFileToPayFile error : HResult = [" + Ex.HResult + "] ,Message = [" + Ex.Message + "], StackTrace = [" + Ex.StackTrace + "]"); }
            }
            return oDPR;

        }

        #endregion

        /// <summary>
        /// Adds to p_iCount the number of case-insensitive matches of the pattern p_strToSearch in
        /// the text p_strSearch. For example, the pattern ab over "AB ab" adds 2.
        /// </summary>
        private void m_SearchPattern(ref int p_iCount, string p_strSearch, string p_strToSearch)
        {
            RegexOptions myRegOpt = RegexOptions.IgnoreCase;
            // The pattern is used as a regular expression, not as literal text, so special
            // characters in it keep their regex meaning.
            Regex myRegEx = new Regex(p_strToSearch, myRegOpt);
            MatchCollection myRegMC = myRegEx.Matches(p_strSearch);

            if (myRegMC.Count > 0)
            {
                p_iCount = p_iCount + myRegMC.Count;
            }

        }
        #endregion
    }
}

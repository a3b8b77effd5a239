/*
 * Serves the GED web operations of the service. The constructor authenticates every request except
 * GET and OPTIONS using three request headers and a session check. It then fills static caches
 * shared by all requests: the install path, the widget profile and catalog for each workgroup, the
 * PDS catalog of a transport workgroup, and a navigator over dts_profilswidget.xml. The call
 * methods read these caches, or check a rights code on the logged user. They then hand
 * configuration and document work to helper objects bound to that user's active connection. They
 * report failures in the response's error field, while constructor failures set 403 and throw.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Microsoft.Win32;
using System.Xml.XPath;
using System.Web.Script.Serialization;
using System.Net;
using System.ServiceModel.Web;
using SwaggerWcf.Attributes;


namespace TorsaTo
{
    [DevTrends.WCFDataAnnotations.ValidateDataAnnotationsBehavior]
    [SwaggerWcf("/DTSGED")]
    public partial class GED : IGED
    {
        #region constructor
        /// <summary>
        /// Runs for each service instance. Authentication comes first, so a refused request throws
        /// before any registry, remote data-link or XML work is done. The later steps fill a static
        /// cache only while it is still null or lacks the current workgroup, so only the first
        /// request that needs a value pays for building it.
        /// </summary>
        public GED()
        {

            #region Protected Web methods
            // The comparison ignores case. Any method other than OPTIONS or GET, such as POST,
            // must carry the three headers. OPTIONS and GET skip this block, which leaves
            // m_oLoggedUser unset and the user, workgroup and session fields at their initial
            // values.
            if (string.Compare(WebOperationContext.Current.IncomingRequest.Method, "OPTIONS", true) != 0 && string.Compare(WebOperationContext.Current.IncomingRequest.Method, "GET", true) != 0)
            {
                
                m_strWebUser = WebOperationContext.Current.IncomingRequest.Headers.Get("SageUser");
                m_strWebWorkgroup = WebOperationContext.Current.IncomingRequest.Headers.Get("SageWkGrp");
                m_strWebsession = WebOperationContext.Current.IncomingRequest.Headers.Get("SageAuth");
                // One missing header is enough to refuse the request. The status is set to
                // Forbidden before the throw, so the client receives 403.
                if (m_strWebUser == null || m_strWebWorkgroup == null || m_strWebsession == null)
                {
                    if (Debug)
                        Console.WriteLine("Http header is wrong.");

                    WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                    throw new ApplicationException("Forbidden access is denied");
                }
                else
                {
                    try
                    {
                        // Only the user code is URL-decoded; the workgroup and session are used as
                        // received. For example, "j%20doe" becomes "j doe".
                        m_strWebUser = WebUtility.UrlDecode(m_strWebUser);
                        m_oLoggedUser = new UMAPILib.UMAPIUser();
                        m_oLoggedUser.Code = m_strWebUser;
                        m_oLoggedUser.Workgroup = m_strWebWorkgroup;

                        // Any exception from creating the user or from the session check becomes a
                        // 403 in the catch below. The exception's HResult is copied into an
                        // "HResult" response header, so the client can tell failure causes apart.
                        m_oLoggedUser.VerifyWebSessionConn(m_strWebUser, m_strWebWorkgroup, m_strWebsession, "CS", "FCS Web");
                    }
                    catch (Exception ex)
                    {
                        if (Debug)
                        {
                            Console.WriteLine("Session Error");
                            Console.WriteLine("HResult : " + ex.HResult.ToString());
                            Console.WriteLine("Message :" + ex.Message);
                            Console.WriteLine("Stack Trace :" + ex.StackTrace);
                        }

                        WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                        WebOperationContext.Current.OutgoingResponse.Headers.Add("HResult", ex.HResult.ToString());
                        throw new ApplicationException("Forbidden access is denied");
                    }
                }
            }
            #endregion

            // get SOFTWARE\\RALDEVIO\\Comon registery key InstallPath
            if (m_strInstallPath == null)
            {
                // The install path is read only while the static field is null, so the registry is
                // read once per process.
                string strEg500Instalpath = "";
                RegistryKey rkDll = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\RALDEVIO\Common");
                if (rkDll != null)
                {
                    strEg500Instalpath = (string)rkDll.GetValue("INSTALLPATH");
                    rkDll.Close();
                }

                // Ensures a trailing backslash: "C:\App" becomes "C:\App\", and "C:\App\" is kept
                // as it is.
                if (string.Compare(strEg500Instalpath.Substring(strEg500Instalpath.Length - 1, 1), "\\") != 0)
                    strEg500Instalpath = strEg500Instalpath + "\\";

                m_strInstallPath = strEg500Instalpath;
            }

            #region m_dicWidgetInfo
            // The lookup holds the lock because m_dicWidgetInfo is a static Dictionary shared by
            // concurrent requests. The costly build below runs without the lock.
            bool bWidgetInfoKnown;
            lock (m_dicWidgetInfo)
                bWidgetInfoKnown = m_dicWidgetInfo.ContainsKey(m_strWebWorkgroup);
            if (bWidgetInfoKnown == false)
            {
                // Set default initialize data
                string strWidgetInitCatalog = "";
                // These defaults apply when no rule below replaces them: an empty catalog and the
                // SELFWORKING profile, for which GedCopyrightsGet skips the XML lookup.
                string strWidgetProfil = "SELFWORKING";


                remoteclient.CDComXDLO raldevioXdlo = new remoteclient.CDComXDLO();
                remoteclient.IXDLOCOM oXdloSession = raldevioXdlo.GetRemoteXDLO();
                // The number of data links in the caller's workgroup chooses the path. With 1 link
                // or more than 2, only the JSON default model is used. With exactly 2, the data
                // links themselves are a fallback. With 0, the defaults stay.
                remoteclient.IDataLinks oDataLinks = oXdloSession.GetDLGroups().Find(m_strWebWorkgroup).GetDataLinks();

                //SELFWORKING
                if (oDataLinks.Count > 2 || oDataLinks.Count == 1)
                {
                    // If contructor has been called by GET method, DefaultWidgetModel is null ,
                    // so initialize fail, skip this section of code.
                    if (!string.IsNullOrWhiteSpace(DefaultWidgetModel))
                    {
                        JavaScriptSerializer jsonWidgetDefaultModelSerializer = new JavaScriptSerializer();
                        // DefaultWidgetModel holds a "defaultwidgetmodel" array, and the first
                        // entry whose tenant equals the workgroup wins. For example,
                        // {"defaultwidgetmodel":[{"tenant":"WG1","model":"M","initcatalog":"C"}]}
                        // gives workgroup WG1 the profile M and the catalog C.
                        defaultwidgetmodel defaultwidgetmodel = jsonWidgetDefaultModelSerializer.Deserialize<WidgetDefaultModelList>(DefaultWidgetModel).defaultwidgetmodel.Find(delegate (defaultwidgetmodel s)
                        {
                            return s.tenant == m_strWebWorkgroup;
                        });

                        if (defaultwidgetmodel != null)
                        {
                            strWidgetInitCatalog = defaultwidgetmodel.initcatalog;
                            strWidgetProfil = defaultwidgetmodel.model;
                        }
                    }
                }

                else if (oDataLinks.Count == 2)
                {
                    // Becomes false only when the JSON has an entry for this workgroup, so that
                    // entry takes precedence over the data-link mapping below.
                    bool bUseRaldevioDlProfile = true;
                    // If contructor has been called by GET method, DefaultWidgetModel is null ,
                    // so initialize fail, skip this section of code.
                    if (!string.IsNullOrWhiteSpace(DefaultWidgetModel))
                    {
                        JavaScriptSerializer jsonWidgetDefaultModelSerializer = new JavaScriptSerializer();
                        defaultwidgetmodel defaultwidgetmodel = jsonWidgetDefaultModelSerializer.Deserialize<WidgetDefaultModelList>(DefaultWidgetModel).defaultwidgetmodel.Find(delegate (defaultwidgetmodel s)
                        {
                            return s.tenant == m_strWebWorkgroup;
                        });

                        if (defaultwidgetmodel != null)
                        {
                            bUseRaldevioDlProfile = false;
                            strWidgetInitCatalog = defaultwidgetmodel.initcatalog;
                            strWidgetProfil = defaultwidgetmodel.model;
                        }
                    }

                    if (bUseRaldevioDlProfile)
                    {
                        // Maps each data-link key to the profile name that is matched against the
                        // m attribute of model elements in the widget XML.
                        Dictionary<string, string> dicODataLinkProfile = new Dictionary<string, string>();
                        dicODataLinkProfile.Add("P5", "SXBE");
                        dicODataLinkProfile.Add("NEXT", "SXA");
                        dicODataLinkProfile.Add("BCP", "FRPCOM");
                        dicODataLinkProfile.Add("PDS", "FRPSIGN");
                        dicODataLinkProfile.Add("U2", "FRPTREASURY");
                        dicODataLinkProfile.Add("NFS", "NFS");
                        dicODataLinkProfile.Add("DWH", "DWH");

                        // The array fixes the search order. The first key whose data link is found
                        // with a non-empty Guid sets the profile and catalog, and the loop stops
                        // there. For example, if only BCP and U2 qualify, BCP wins and the profile
                        // is FRPCOM.
                        string[] arrODataLinkDTSKey = new string[] { "P5", "NEXT", "BCP", "PDS", "U2", "NFS", "DWH" };
                        for (int i = 0; i < arrODataLinkDTSKey.Length; i++)
                        {
                            remoteclient.IDataLink oDataLink = oDataLinks.Find(arrODataLinkDTSKey[i]);
                            if (oDataLink != null && oDataLink.Guid != "")
                            {
                                // A provider name containing "ORA" in any case gets the catalog in
                                // double quotes, such as "\"SCHEMA1\"". Any other provider gets
                                // brackets plus dbo, such as "[DB1].dbo".
                                if (oDataLink.Provider.IndexOf("ORA", StringComparison.InvariantCultureIgnoreCase) != -1)
                                    strWidgetInitCatalog = "\"" + oDataLink.InitCatalog + "\"";
                                else
                                    strWidgetInitCatalog = "[" + oDataLink.InitCatalog + "].dbo";

                                strWidgetProfil = dicODataLinkProfile[arrODataLinkDTSKey[i]].ToString();
                                break;
                            }
                        }
                    }
                }
                #region get transport widget workgroup

                // The key is opened read-only. A missing key or value leaves the transport
                // workgroup empty, which skips the PDS lookup below.
                string strTransportKeyPath = @"SOFTWARE\RALDEVIO\BCP\Setting";
                string strTransportWorkgroup = "";
                RegistryKey rkTransport = Registry.LocalMachine.OpenSubKey(strTransportKeyPath, false);

                if (rkTransport != null)
                {
                    object oRegistryValue;
                    oRegistryValue = rkTransport.GetValue("Workgroup");
                    if (oRegistryValue != null)
                    {
                        strTransportWorkgroup = oRegistryValue.ToString();
                    }
                    rkTransport.Close();
                    rkTransport.Dispose();
                    rkTransport = null;
                }
                #endregion

                // m_strInitCatalogPDS is static and is set once per process from the transport
                // workgroup's PDS link, with the same quoting rule as above. If no usable PDS link
                // is found, it stays null and the lookup runs again when the next new workgroup is
                // built.
                if (strTransportWorkgroup != "" && m_strInitCatalogPDS == null)
                {
                    remoteclient.CDComXDLO raldevioXdloTransport = new remoteclient.CDComXDLO();
                    remoteclient.IXDLOCOM oXdloSessionTransport = raldevioXdloTransport.GetRemoteXDLO();

                    remoteclient.IDataLink oDataLinkTransport = oXdloSessionTransport.GetDLGroups().Find(strTransportWorkgroup).GetDataLinks().Find("PDS");
                    if (oDataLinkTransport != null && oDataLinkTransport.Guid != "")
                    {
                        if (oDataLinkTransport.Provider.IndexOf("ORA", StringComparison.InvariantCultureIgnoreCase) != -1)
                            m_strInitCatalogPDS = "\"" + oDataLinkTransport.InitCatalog + "\"";
                        else
                            m_strInitCatalogPDS = "[" + oDataLinkTransport.InitCatalog + "].dbo";
                    }
                    // Closes the separate remote session that was opened only for the transport
                    // lookup.
                    oXdloSessionTransport.CloseSession();
                }

                Dictionary<string, WidgetInfos> m_dicWidgetProfileInfos = new Dictionary<string, WidgetInfos>();
                // Every name in m_arrListWidget gets the same profile and catalog, so GEDYOUDOC
                // and GEDDATALINK share the same values within a workgroup.
                for (int i = 0; i < m_arrListWidget.Length; i++)
                {
                    WidgetInfos oWidgetInfos = new WidgetInfos();
                    oWidgetInfos.Profile = strWidgetProfil;
                    oWidgetInfos.InitCatalog = strWidgetInitCatalog;
                    m_dicWidgetProfileInfos.Add(m_arrListWidget[i], oWidgetInfos);
                }

                WidgetInfo oWidgetInfo = new WidgetInfo();
                oWidgetInfo.DicoWidgetInfos = m_dicWidgetProfileInfos;
                oWidgetInfo.TransportWorkgroup = strTransportWorkgroup;
                // Two first requests for the same new workgroup can both reach this line; the
                // later one replaces the entry with an equivalent profile.
                lock (m_dicWidgetInfo)
                    m_dicWidgetInfo[m_strWebWorkgroup] = oWidgetInfo;

                // The main remote session is closed only after every use of oDataLinks above has
                // finished.
                oXdloSession.CloseSession();
            }
            #endregion


            #region get m_objNavXmlWidget : IXPathNavigableutine de lecture du fichier xml en memoire. NavXml
            // Loaded once per process and kept in a static field, so later requests reuse the
            // parsed file instead of reading it again.
            if (m_objNavXmlWidget == null)
            {
                string strEg500Instalpath = "";
                RegistryKey rkdll = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\RALDEVIO\Common");
                if (rkdll != null)
                {
                    strEg500Instalpath = rkdll.GetValue("INSTALLPATH").ToString();
                    rkdll.Close();
                }
                if (string.Compare(strEg500Instalpath.Substring(strEg500Instalpath.Length - 1, 1), "\\") != 0)
                    strEg500Instalpath = strEg500Instalpath + "\\";

                // The path already ends with a backslash and the file name adds another, so
                // "C:\App\" produces "C:\App\\dts_profilswidget.xml".
                XPathDocument xmlWidgetDoc = new XPathDocument(strEg500Instalpath + "\\dts_profilswidget.xml");
                m_objNavXmlWidget = xmlWidgetDoc.CreateNavigator();
            }
            #endregion

        }
        #endregion
        #region Public fields
        /// <summary>
        /// Static, so the setting applies to every request. When true, method calls and errors are
        /// written to the console.
        /// </summary>
        public static bool Debug = false;
        /// <summary>
        /// JSON read by the constructor only when it is not blank or whitespace. A blank value
        /// leaves workgroups on the data-link or default profile.
        /// </summary>
        public static string DefaultWidgetModel = "";
        #endregion

        #region Private fields
        /// <summary>
        /// Set only for requests that passed the header and session checks. The call methods use it
        /// for rights checks and for its ActiveConnection.
        /// </summary>
        private UMAPILib.UMAPIUser m_oLoggedUser;
        private string m_strWebUser = "";
        private string m_strWebWorkgroup = "";
        private string m_strWebsession = "";

        static string m_strInstallPath = null;
        /// <summary>
        /// PDS catalog of the transport workgroup, already quoted for its provider. It is filled by
        /// the constructor and passed to the helper in DatalinkGetDoc.
        /// </summary>
        static string m_strInitCatalogPDS = null;

        private static string _PERMISSION_ERROR_MSG_ = "Permission error";
        /// <summary>
        /// These codes are cast to the functions enum for the rights checks. They are also returned
        /// as the error number when a check fails, with the text "Permission error".
        /// </summary>
        private static int _RIGHT_YOUDOC_ = 6981;
        private static int _RIGHT_DATALINK_ = 6982;

        /// <summary>
        /// Static fields are shared by all requests and tenants; only the widget dictionary is accessed under a lock.
        /// </summary>
        static System.Xml.XPath.XPathNavigator m_objNavXmlWidget = null;  // dts_profilswidget.xml
        /// <summary>
        /// Keyed by workgroup. The constructor adds an entry the first time it meets a workgroup,
        /// and GedCopyrightsGet reads it.
        /// </summary>
        static Dictionary<string, WidgetInfo> m_dicWidgetInfo = new Dictionary<string, WidgetInfo>();

        /// <summary>
        /// Widget keys for each workgroup entry. A request widget name that matches none of them
        /// makes the lookup in GedCopyrightsGet throw, and that error is returned in the error
        /// field.
        /// </summary>
        static string[] m_arrListWidget = new string[] {
            "GEDYOUDOC",  // Youdoc GED
            "GEDDATALINK"   // Datalink GED
        };
        #endregion

        #region /DTSGED used bean
        /// <summary>
        /// Shape of one entry in the DefaultWidgetModel JSON; the property names are the JSON keys.
        /// </summary>
        private class defaultwidgetmodel
        {
            public string tenant { get; set; }
            public string model { get; set; }
            public string initcatalog { get; set; }
        }
        private class WidgetDefaultModelList
        {
            public List<defaultwidgetmodel> defaultwidgetmodel { get; set; }
        }

        /// <summary>
        /// Profile and catalog stored for one widget.
        /// </summary>
        private class WidgetInfos
        {
            public string Profile { get; set; }
            public string InitCatalog { get; set; }
        }
        /// <summary>
        /// Everything cached for one workgroup: the values for each widget plus the transport
        /// workgroup read from the registry.
        /// </summary>
        private class WidgetInfo
        {
            public Dictionary<string, WidgetInfos> DicoWidgetInfos { get; set; }
            public string TransportWorkgroup { get; set; } = "";
        }
        #endregion

        #region Call method

        /// <summary>
        /// Get the copyrights and origin display flags of a GED widget.
        /// </summary>
        [SwaggerWcfTag("DTS - GED")]
        public GedCopyrightsGetRep GedCopyrightsGet(GedCopyrightsGetReq p_oReq)
        {
            if (Debug)
                Console.WriteLine("GedCopyrightsGet method has been called");

            GedCopyrightsGetRep oRep = new GedCopyrightsGetRep();
            oRep.error = new Erreur();

            try
            {
                string strWidgetProfile;
                // Throws when either the workgroup entry or the widget key is absent, and the
                // catch turns that into the error field.
                lock (m_dicWidgetInfo)
                    strWidgetProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[p_oReq.widget].Profile;
                // A SELFWORKING widget returns the response unchanged without consulting the XML.
                if (strWidgetProfile != "SELFWORKING")
                {
                    // Selects the model element under the widget whose n attribute is the
                    // requested widget and whose m attribute is the profile. For example, widget
                    // GEDYOUDOC with profile SXA gives /widgets/widget[@n = 'GEDYOUDOC']/model[@m
                    // = 'SXA']. When nothing matches, the flags stay untouched.
                    XPathNavigator oCopyrightsNode = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = '" + p_oReq.widget + "']" + "/model[@m = '" + strWidgetProfile + "']");
                    if (oCopyrightsNode != null)
                    {
                        // Only the exact text "false" clears a flag. If a display child is absent,
                        // SelectSingleNode returns null, ToString throws, and the catch reports
                        // it.
                        if (oCopyrightsNode.SelectSingleNode("display/copyrights").ToString() == "false")
                            oRep.copyrights = false;

                        if (oCopyrightsNode.SelectSingleNode("display/origin").ToString() == "false")
                            oRep.origin = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // As in every call method, the exception's HResult and message go into the error
                // field and the response is returned instead of rethrown.
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug)
                    Console.WriteLine("GedCopyrightsGet error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");

                return oRep;
            }

            return oRep;
        }

        /// <summary>
        /// Get configuration of youdoc access to be displayed in the configuration object page.
        /// </summary>
        [SwaggerWcfTag("DTS - GED")]
        public YoudocGetConfigRep YoudocGetConfig()
        {
            if (Debug)
                Console.WriteLine("YoudocGetConfig method has been called");

            YoudocGetConfigRep oRep = new YoudocGetConfigRep();
            oRep.error = new Erreur();

            try
            {
                // The rights check runs before any helper is created. On failure the method
                // returns right code 6981 as the error number, without throwing.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_YOUDOC_))
                {
                    oRep.error.number = _RIGHT_YOUDOC_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // The helper receives the Debug flag and the user's active connection before
                // GetConfig is called on it.
                DTSGED.YOUDOC oYoudoc = new DTSGED.YOUDOC();
                oYoudoc.Debug = Debug;
                oYoudoc.DsnFi = m_oLoggedUser.ActiveConnection;

                (string strUser, _, string strBaseUrl, string strServiceContext, string strTenantId, string strDepartmentId, string strPacId, string strOrigin) = oYoudoc.GetConfig();

                // The second element of the tuple returned by GetConfig is discarded and never
                // placed in the response.
                oRep.user = strUser;
                oRep.baseurl = strBaseUrl;
                oRep.servicecontext = strServiceContext;
                oRep.tenantid = strTenantId;
                oRep.departmentid = strDepartmentId;
                oRep.pacid = strPacId;
                oRep.origin = strOrigin;                
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug)
                    Console.WriteLine("YoudocGetConfig error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }

        /// <summary>
        /// Set configuration of youdoc access.
        /// </summary> 
        [SwaggerWcfTag("DTS - GED")]
        public YoudocSetConfigRep YoudocSetConfig(YoudocSetConfigReq p_oDataReq)
        {
            if (Debug)
                Console.WriteLine("YoudocSetConfig method has been called");

            YoudocSetConfigRep oRep = new YoudocSetConfigRep();
            oRep.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_YOUDOC_))
                {
                    oRep.error.number = _RIGHT_YOUDOC_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                if (!System.Uri.IsWellFormedUriString(p_oDataReq.baseurl, UriKind.Absolute))
                    throw new Exception("Invalid url.");

                DTSGED.YOUDOC oYoudoc = new DTSGED.YOUDOC();
                oYoudoc.Debug = Debug;
                oYoudoc.DsnFi = m_oLoggedUser.ActiveConnection;

                // Every request field, pwd included, is passed to the helper as received.
                oYoudoc.SetConfig(p_oDataReq.user, p_oDataReq.pwd, p_oDataReq.baseurl, p_oDataReq.servicecontext, p_oDataReq.tenantid, p_oDataReq.departmentid, p_oDataReq.pacid, p_oDataReq.origin);
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug)
                    Console.WriteLine("YoudocSetConfig error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }

        /// <summary>
        /// Get configuration of datalink access to be displayed in the configuration page.
        /// </summary>
        [SwaggerWcfTag("DTS - GED")]
        public DatalinkGetConfigRep DatalinkGetConfig()
        {
            if (Debug)
                Console.WriteLine("DatalinkGetConfig method has been called");

            DatalinkGetConfigRep oRep = new DatalinkGetConfigRep();
            oRep.error = new Erreur();

            try
            {
                // Datalink operations use right code 6982 instead of the Youdoc code.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_DATALINK_))
                {
                    oRep.error.number = _RIGHT_DATALINK_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                DTSGED.EXTERNAL oExternal = new DTSGED.EXTERNAL();
                oExternal.Debug = Debug;
                oExternal.DsnFi = m_oLoggedUser.ActiveConnection;

                (string strBaseUrl, string strOrigin) = oExternal.GetConfig();

                oRep.baseurl = strBaseUrl; 
                oRep.origin = strOrigin;
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug)
                    Console.WriteLine("DatalinkGetConfig error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }

        /// <summary>
        /// Set configuration of datalink access.
        /// </summary>
        [SwaggerWcfTag("DTS - GED")]
        public DatalinkSetConfigRep DatalinkSetConfig(DatalinkSetConfigReq p_oDataReq)
        {
            if (Debug)
                Console.WriteLine("DatalinkSetConfig method has been called");

            DatalinkSetConfigRep oRep = new DatalinkSetConfigRep();
            oRep.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_DATALINK_))
                {
                    oRep.error.number = _RIGHT_DATALINK_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // Same absolute-URL check as YoudocSetConfig, done before the helper is created.
                if (!System.Uri.IsWellFormedUriString(p_oDataReq.baseurl, UriKind.Absolute))
                    throw new Exception("Invalid url.");

                DTSGED.EXTERNAL oExternal = new DTSGED.EXTERNAL();
                oExternal.Debug = Debug;
                oExternal.DsnFi = m_oLoggedUser.ActiveConnection;

                oExternal.SetConfig(p_oDataReq.baseurl, p_oDataReq.origin);
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug)
                    Console.WriteLine("DatalinkSetConfig error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }

        /// <summary>
        /// Get document from datalink Youdoc identified by document identifier.
        /// </summary>
        /// <returns>fileContents</returns>
        [SwaggerWcfTag("DTS - GED")]
        public DatalinkGetDocRep DatalinkGetDoc(DatalinkGetDocReq p_oDataReq)
        {
            if (Debug)
                Console.WriteLine("DatalinkGetDoc method has been called");

            DatalinkGetDocRep oRep = new DatalinkGetDocRep();
            oRep.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_DATALINK_))
                {
                    oRep.error.number = _RIGHT_DATALINK_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                DTSGED.EXTERNAL oExternal = new DTSGED.EXTERNAL();
                oExternal.Debug = Debug;
                oExternal.DsnFi = m_oLoggedUser.ActiveConnection;
                // Passes the static PDS catalog, which is null when the constructor found no
                // usable PDS link for the transport workgroup.
                oExternal.InitCatalogPds = m_strInitCatalogPDS;

                (string strFileContents, string strExt) = oExternal.GetDoc(p_oDataReq.fileid, p_oDataReq.pos, p_oDataReq.hpnum, p_oDataReq.module);

                // The file contents come back as a string together with the extension from the
                // helper.
                oRep.file = strFileContents;
                oRep.ext = strExt;
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug)
                    Console.WriteLine("DatalinkGetDoc error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }
        #endregion
    }
}

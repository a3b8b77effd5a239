using System;
using System.Collections.Generic;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Net;
using System.Web.Script.Serialization;
using System.Xml.XPath;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using static TorsaTo.DTS;
using DORTAREN;
using CYVOVO;

using System.ComponentModel.DataAnnotations;
using DevTrends.WCFDataAnnotations;
using Sage.SCDTSCommonLib;
using SwaggerWcf.Attributes;

namespace TorsaTo
{
    /// <summary>
    /// With this behavior on the class, the DataAnnotations attributes on the request classes below
    /// are checked against incoming parameters, so the operation bodies rely on fields already
    /// matching their patterns, lengths and ranges.
    /// </summary>
    [ValidateDataAnnotationsBehavior]
    [SwaggerWcf("/CYVOVO")]    
    public class APIBANK : IAPIBANK
    {
        // Configuration
        public static bool Debug = false;

        /// <summary>
        /// JSON text whose root object holds a list named defaultwidgetmodel of tenant, model and
        /// initcatalog entries. When it is not blank, it overrides profile detection for a matching
        /// workgroup, but only while that workgroup's entry is first being built.
        /// </summary>
        public static string DefaultWidgetModel = "";

        // Install path
        private static string m_strInstallPath = null;

        // Other
        private static string _PERMISSION_ERROR_MSG_ = "Permission error";
        /// <summary>
        /// Cast to UmapiFunctionsEnum for the IsAllowedTo check in every AFTERBANK operation, and
        /// returned as error.number when that check refuses the user.
        /// </summary>
        private static int _RIGHT_AFTERBANK_ = 6701;
        /// <summary>
        /// Same role as the AFTERBANK right code, used by the two SGMARKETS operations.
        /// </summary>
        private static int _RIGHT_SGMARKETS_ = 6702;

        // Widget template
        private static XPathNavigator m_objNavXmlWidget = null;
        /// <summary>
        /// Keyed by workgroup, then by widget code. Operations index it without taking the lock, so
        /// an unknown workgroup or widget raises KeyNotFoundException, which their catch blocks
        /// turn into an error response.
        /// </summary>
        private static Dictionary<string, WidgetInfo> m_dicWidgetInfo = new Dictionary<string, WidgetInfo>();
        /// <summary>
        /// Guards only the check-and-replace of m_dicWidgetInfo. Reads go through the field
        /// reference without locking.
        /// </summary>
        private static readonly object m_oWidgetInfoLock = new object();

        // Widget list
        private static string[] m_arrListWidget = { "APIBKAFTERBANK", "APIBKSGMARKETS" };

        // Global session params
        private UMAPILib.UMAPIUser m_oLoggedUser = null;
        /// <summary>
        /// Stay as empty strings for GET and OPTIONS requests, because the header block is skipped.
        /// In that case the workgroup cache key is this initial value.
        /// </summary>
        private string m_strWebUser = "";
        /// <summary>
        /// Used raw as the cache key for m_dicWidgetInfo and as the data link group name, unlike
        /// the user code, which is URL-decoded first.
        /// </summary>
        private string m_strWebWorkgroup = "";
        /// <summary>
        /// Session token from the request headers, passed only to VerifyWebSessionConn.
        /// </summary>
        private string m_strWebsession = "";

        // Internal message
        private class defaultwidgetmodel
        {
            /// <summary>
            /// Matched against the request workgroup with ordinal string equality, so case and
            /// spacing must match exactly.
            /// </summary>
            public string tenant { get; set; }            
            /// <summary>
            /// Copied as the widget profile name, replacing the SELFWORKING default.
            /// </summary>
            public string model { get; set; }
            /// <summary>
            /// Copied into InitCatalog exactly as written, without the quoting or brackets that
            /// data link detection adds.
            /// </summary>
            public string initcatalog { get; set; }
        }
        /// <summary>
        /// Root shape for deserializing DefaultWidgetModel. The property name must match the JSON
        /// list key.
        /// </summary>
        private class WidgetDefaultModelList
        {
            /// <summary>
            /// Searched with List.Find, so when several entries share a tenant the first one wins.
            /// </summary>
            public List<defaultwidgetmodel> defaultwidgetmodel { get; set; }
        }
        private class WidgetInfos
        {
            /// <summary>
            /// Profile name used as the model key in the XML file. SELFWORKING means no model
            /// applies.
            /// </summary>
            public string Profile { get; set; }
            // Table prefix
            public string InitCatalog { get; set; }
        }
        private class WidgetInfo
        {
            /// <summary>
            /// Holds one entry per code in m_arrListWidget, and all entries carry the same Profile
            /// and InitCatalog values.
            /// </summary>
            public Dictionary<string, WidgetInfos> DicoWidgetInfos { get; set; }
            // Transport workgroup
            public string TransportWorkgroup { get; set; } = "";
        }

        // Error
        public class Erreur
        {
            /// <summary>
            /// Zero on success, because the field is never set then. Otherwise it holds the HResult
            /// of the caught exception, or the right code when permission is refused.
            /// </summary>
            public int number;
            /// <summary>
            /// Stays empty on success.
            /// </summary>
            public string description = "";
        }

        // Use the APIBANK class constructor to verify the session validity
        public APIBANK()
        {
            // Check if the HTTP headers are present and correct for all type of HTTP request issued by the API BANK server
            if (string.Compare(WebOperationContext.Current.IncomingRequest.Method, "OPTIONS", true) != 0 && string.Compare(WebOperationContext.Current.IncomingRequest.Method, "GET", true) != 0)
            {
                // Retrieve HTTP custom headers
                m_strWebUser = WebOperationContext.Current.IncomingRequest.Headers.Get("SageUser");
                // Header values are null when absent. That null case is what the next check
                // rejects.
                m_strWebWorkgroup = WebOperationContext.Current.IncomingRequest.Headers.Get("SageWkGrp");
                // Read together with the user and workgroup headers, and all three must be present
                // before the session is verified.
                m_strWebsession = WebOperationContext.Current.IncomingRequest.Headers.Get("SageAuth");

                // Block wrong HTTP request out of session                
                if (m_strWebUser == null || m_strWebWorkgroup == null || m_strWebsession == null)
                {
                    // Diagnostics only. The rejection below happens whether or not Debug is set.
                    if (Debug == true)
                    {
                        Console.WriteLine("Http header is wrong.");
                    }
                    // The status is set before throwing, so the client receives 403. The throw
                    // aborts construction, so no operation runs for this request.
                    WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                    // Any one missing header is enough to reject the request before the session
                    // service is contacted.
                    throw new ApplicationException("Forbidden access is denied"); // Session failed                    
                }

                // Any failure in decoding, creating the user or verifying the session is mapped to
                // the same 403 response.
                try
                {
                    // For example, a header value of "john%20doe" becomes "john doe" before it is
                    // used as the user code.
                    m_strWebUser = WebUtility.UrlDecode(m_strWebUser);
                    // Call SCOM to open / check user session validity, when failed: exception 
                    m_oLoggedUser = new UMAPILib.UMAPIUser();
                    // Code and Workgroup are set before verification so the user object carries
                    // them for the rights checks done later in the operations.
                    m_oLoggedUser.Code = m_strWebUser; // Used by others classes                    
                    // The workgroup is used raw here, matching how it is used as the widget cache
                    // key.
                    m_oLoggedUser.Workgroup = m_strWebWorkgroup; // Used by others classes                    
                    // Reports an invalid session by throwing, which the catch below turns into
                    // 403. On success, m_oLoggedUser is ready for IsAllowedTo and
                    // ActiveConnection.
                    m_oLoggedUser.VerifyWebSessionConn(m_strWebUser, m_strWebWorkgroup, m_strWebsession, "CS", "FCS Web");
                }
                catch (Exception ex)
                {
                    // Logs the failure details to the console only when Debug is on.
                    if (Debug == true)
                    {
                        Console.WriteLine("Session Error");
                        Console.WriteLine("HResult : " + ex.HResult);
                        Console.WriteLine("Message :" + ex.Message);
                        Console.WriteLine("Stack Trace :" + ex.StackTrace);
                    }
                    // Same 403 status as a missing header, so clients tell these failures apart
                    // only by the extra HResult header.
                    WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                    // Sends the HResult of the session failure back to the client in a response
                    // header.
                    WebOperationContext.Current.OutgoingResponse.Headers.Add("HResult", ex.HResult.ToString());
                    throw new ApplicationException("Forbidden access is denied"); // Session failed                                        
                }
            }
            // Filled once per process, by the first instance that gets here. Later instances skip
            // the registry read.
            if (m_strInstallPath == null)
            {
                // Starts empty and is replaced by the registry value when the key exists.
                string strInstallPath = "";
                // Read install path from regitry keys
                Microsoft.Win32.RegistryKey oRegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\RALDEVIO\Common");
                // The value is read only when the registry key opens.
                if (oRegKey != null)
                {
                    // Reads the INSTALLPATH registry value.
                    strInstallPath = (string)oRegKey.GetValue("INSTALLPATH");
                    // The key is closed right after its value is read.
                    oRegKey.Close();
                }
                // Adds a trailing backslash when one is missing. For example, "C:\App" becomes
                // "C:\App\", and "C:\App\" stays unchanged.
                if (string.Compare(strInstallPath.Substring(strInstallPath.Length - 1, 1), @"\") != 0) strInstallPath += @"\";
                // Stored in the static field that later instances check.
                m_strInstallPath = strInstallPath;
            }

            // The widget settings are cached per workgroup for the life of the process. Later
            // changes to DefaultWidgetModel, the registry or the data links are not picked up
            // until restart. Concurrent first requests for the same workgroup can both build the
            // settings; the first one stored is kept.
            if (!m_dicWidgetInfo.ContainsKey(m_strWebWorkgroup))
            {                
                // Detect the server workgroup table prefix to set it into profiles params
                // Widget profile is would be detected from databank object parsing by getting widget template file from server
                string strServerDLgDbName = "";

                // Get server workgroup database
                remoteclient.IXDLOCOM oRemoXDLO = new remoteclient.CDComXDLO().GetRemoteXDLO();
                // Get databank from data link number
                remoteclient.IDataLinks objSelDataLinks = oRemoXDLO.GetDLGroups().Find((m_strWebWorkgroup)).GetDataLinks();

                // Kept when no override entry applies and no known data link is found. Operations
                // then skip the XML model lookup and, for AFTERBANK, use product "ALL".
                string strSelWidgetProfile = "SELFWORKING";

                // Detect correct data link
                if (objSelDataLinks.Count > 2 || objSelDataLinks.Count == 1) // Default values depend on product
                {
                    #region Override widget params with default widget model
                    // Override widget params with default widget model                    
                    if (!string.IsNullOrWhiteSpace(DefaultWidgetModel))
                    {
                        // The whole DefaultWidgetModel string is parsed on each cache build.
                        // Nothing parsed is kept apart from the matched entry.
                        JavaScriptSerializer javascriptserializer = new JavaScriptSerializer();
                        // Find returns null when no entry's tenant equals this workgroup, and the
                        // defaults are then left as they are.
                        defaultwidgetmodel defaultwidgetmodel = javascriptserializer.Deserialize<WidgetDefaultModelList>(DefaultWidgetModel)
                                                                            .defaultwidgetmodel
                                                                            .Find(s => s.tenant == m_strWebWorkgroup);
                        // With no matching entry, the defaults stay as they were.
                        if (defaultwidgetmodel != null)
                        {
                            // Taken verbatim from the JSON entry.
                            strServerDLgDbName = defaultwidgetmodel.initcatalog;
                            // Replaces the SELFWORKING default with the model named in the JSON
                            // entry.
                            strSelWidgetProfile = defaultwidgetmodel.model;
                        }
                    }
                    #endregion                    
                }
                else if (objSelDataLinks.Count == 2) // Product : NFS, ...
                {
                    // Cleared only when a JSON entry matches, so that entry takes priority over
                    // the data link search.
                    bool bDefaultModelNotSet = true;
                    #region Override widget params with default widget model
                    // Override widget params with default widget model                    
                    if (!string.IsNullOrWhiteSpace(DefaultWidgetModel))
                    {
                        // Same override lookup as in the other branch.
                        JavaScriptSerializer javascriptserializer = new JavaScriptSerializer();
                        // Same tenant match as in the other branch.
                        defaultwidgetmodel defaultwidgetmodel = javascriptserializer.Deserialize<WidgetDefaultModelList>(DefaultWidgetModel)
                                                                            .defaultwidgetmodel
                                                                            .Find(s => s.tenant == m_strWebWorkgroup);
                        // A match here also turns off the data link search below.
                        if (defaultwidgetmodel != null)
                        {
                            // Clearing the flag skips the data link search below.
                            bDefaultModelNotSet = false;
                            // Taken verbatim from the JSON entry.
                            strServerDLgDbName = defaultwidgetmodel.initcatalog;
                            // Set from the JSON entry.
                            strSelWidgetProfile = defaultwidgetmodel.model;
                        }
                    }
                    #endregion
                    // The data link search runs only when no JSON entry matched.
                    if (bDefaultModelNotSet)
                    {
                        // Maps a data link name to the profile name stored for the widgets.
                        Dictionary<string, string> dicDlgDbModel = new Dictionary<string, string>();
                        // check in exist databank one of the key of dictionnary
                        dicDlgDbModel.Add("P5", "SXBE");
                        dicDlgDbModel.Add("NEXT", "SXA");
                        dicDlgDbModel.Add("BCP", "FRPCOM");
                        dicDlgDbModel.Add("PDS", "FRPSIGN");
                        dicDlgDbModel.Add("U2", "FRPTREASURY");
                        dicDlgDbModel.Add("NFS", "NFS");
                        dicDlgDbModel.Add("DWH", "DWH");

                        // Sets the search order. The first link found wins. For example, if both
                        // BCP and NFS exist, the profile becomes the BCP mapping and NFS is never
                        // checked.
                        string[] arrPossibleDlgDb = new string[] { "P5", "NEXT", "BCP", "PDS", "U2", "NFS", "DWH" };
                        // The loop walks the names in array order and stops at the first usable
                        // link.
                        for (int i = 0; i < arrPossibleDlgDb.Length; i++)
                        {
                            // Looks up a data link by name among the workgroup's links.
                            remoteclient.IDataLink objDb = objSelDataLinks.Find(arrPossibleDlgDb[i]);
                            // A link counts only when it exists and has a non-empty Guid.
                            // Otherwise the search moves on to the next name.
                            if (objDb != null && objDb.Guid != "")
                            {
                                // The provider decides how the catalog is quoted. A provider
                                // containing "ORA" (any case) gives a double-quoted name, so
                                // catalog DB1 becomes "DB1". Any other provider gives [DB1].dbo.
                                if (objDb.Provider.IndexOf("ORA", StringComparison.InvariantCultureIgnoreCase) != -1)
                                    strServerDLgDbName = "\"" + objDb.InitCatalog + "\"";
                                else
                                    strServerDLgDbName = "[" + objDb.InitCatalog + "].dbo";
                                // Looks up the mapped profile with the same name just found, so
                                // the key always exists.
                                strSelWidgetProfile = dicDlgDbModel[arrPossibleDlgDb[i]].ToString();
                                // Stops at the first match, so names later in the list are
                                // ignored.
                                break;
                            }
                        }
                    }
                }

                // Get Transport WG to use it while calling  FTT                
                string strRegistryPath = @"SOFTWARE\RALDEVIO\BCP\Setting";
                // Stays empty when the registry key or its Workgroup value is missing.
                string strTransportWG = "";
                // Opened read-only.
                Microsoft.Win32.RegistryKey oRegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(strRegistryPath, false);
                // The registry key may be absent, in which case the transport workgroup stays
                // empty.
                if (oRegKey != null)
                {
                    // GetValue returns null when the value is absent, which the next line guards.
                    object objTransportWG = oRegKey.GetValue("Workgroup");
                    // Converted to text only when the value exists.
                    if (objTransportWG != null) strTransportWG = objTransportWG.ToString();
                    // Released once the value has been read.
                    oRegKey.Close();
                    // Called right after Close on the same key.
                    oRegKey.Dispose();
                }
                
                // Built fully before being published, so no reader sees a partly filled table.
                Dictionary<string, WidgetInfos> oDicWidgetInfos = new Dictionary<string, WidgetInfos>();
                // Avoid WIdget service create his profile file
                for (int i = 0; i < m_arrListWidget.Length; i++)
                {
                    // Each widget gets its own WidgetInfos instance holding the same two values.
                    WidgetInfos wdgInfos = new WidgetInfos();
                    // The same profile goes to both widgets.
                    wdgInfos.Profile = strSelWidgetProfile;
                    // The same catalog text goes to both widgets.
                    wdgInfos.InitCatalog = strServerDLgDbName;
                    // Keyed by the same widget codes that the request validators accept.
                    oDicWidgetInfos.Add(m_arrListWidget[i], wdgInfos);
                }

                // Bundles the widget table and the transport workgroup as this workgroup's cache
                // entry.
                WidgetInfo wdgInfo = new WidgetInfo();
                // Attaches the per-widget table built above.
                wdgInfo.DicoWidgetInfos = oDicWidgetInfos;
                // Stored alongside the widget table in the same cache entry.
                wdgInfo.TransportWorkgroup = strTransportWG;

                // The dictionary is copied on write so readers always see a complete instance,
                // and a workgroup already added by another request is kept as is.
                lock (m_oWidgetInfoLock)
                {
                    // Checked again under the lock, because another request may have added the
                    // workgroup since the unlocked check above.
                    if (!m_dicWidgetInfo.ContainsKey(m_strWebWorkgroup))
                    {
                        // Copies the current table before adding to it.
                        Dictionary<string, WidgetInfo> dicWidgetInfo = new Dictionary<string, WidgetInfo>(m_dicWidgetInfo);
                        // Adds this workgroup's entry to the copy, not to the published table.
                        dicWidgetInfo.Add(m_strWebWorkgroup, wdgInfo);
                        // Publishes the new table in a single reference assignment.
                        m_dicWidgetInfo = dicWidgetInfo;
                    }
                }

                // Closes RALDEVIO session
                oRemoXDLO.CloseSession();
            }

            // Loaded once per process. Every later instance and every ApiBkCopyrightsGet call
            // share this navigator.
            if (m_objNavXmlWidget == null)
            {
                // Avoid WIdget service create his profile file
                string strInstallPath = "";
                // Read install path from regitry keys
                Microsoft.Win32.RegistryKey oRegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\RALDEVIO\Common");
                // The value is read only when the registry key opens.
                if (oRegKey != null)
                {
                    // Reads INSTALLPATH again rather than reusing m_strInstallPath.
                    strInstallPath = oRegKey.GetValue("INSTALLPATH").ToString();
                    // Closed once the value has been read.
                    oRegKey.Close();
                }
                // Same trailing-backslash rule as above, so "C:\App" becomes "C:\App\".
                if (string.Compare(strInstallPath.Substring(strInstallPath.Length - 1, 1), @"\") != 0) strInstallPath += @"\";
                
                // Get widget model reference
                XPathDocument oXMLapp = new XPathDocument(strInstallPath + @"\dts_profilswidget.xml");
                // The navigator is created from a read-only XPathDocument, so the profile file is
                // read once and later file changes are not seen.
                m_objNavXmlWidget = oXMLapp.CreateNavigator();
            }
        }
        
        #region Copyrights API

        public class ApiBkCopyrightsGetRep
        {
            /// <summary>
            /// Always set to an Erreur object before return. Its number stays 0 on success.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Starts as true, so it stays true unless the model explicitly says false.
            /// </summary>
            public bool copyrights = true;
        }
        public class ApiBkCopyrightsGetReq
        {
            /// <summary>
            /// The widget is limited to the two codes in m_arrListWidget, which are the only keys
            /// in DicoWidgetInfos.
            /// </summary>
            [Required]
            [DataMember, EnsureElementInList(new string[] { "APIBKAFTERBANK", "APIBKSGMARKETS" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = true, Description = "Api Bank widget : APIBKAFTERBANK, APIBKSGMARKETS", Example = "APIBKAFTERBANK")]
            public string widget { get; set; }
        }

        /// <summary>
        /// This endpoint performs no rights check. It reads only the cached profile and the XML
        /// navigator.
        /// </summary>
        [SwaggerWcfTag("DTS - APIBANK")]
        public ApiBkCopyrightsGetRep ApiBkCopyrightsGet(ApiBkCopyrightsGetReq p_oReq)
        {
            // Debug
            if (Debug == true) Console.WriteLine("ApiBkCopyrightsGet method has been called");

            // Created first so that both the success and error paths return the same object.
            ApiBkCopyrightsGetRep oRep = new ApiBkCopyrightsGetRep();
            // The error object is always present, even on success.
            oRep.error = new Erreur();

            // Errors, including a missing cache entry, are reported in oRep.error rather than
            // thrown.
            try
            {
                // Get widget profile from XML profiles file                    
                string strProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[p_oReq.widget].Profile;

                if (strProfile != "SELFWORKING")
                {                    
                    // Detect widget model XML profil item
                    XPathNavigator oXMLwidgetModel = m_objNavXmlWidget.SelectSingleNode(@"/widgets/widget[@n = '" + p_oReq.widget + "']/model[@m = '" + strProfile + "']");
                    // The XPath query picks the widget element whose n matches the code and its
                    // model whose m matches the profile. For example, widget APIBKAFTERBANK with
                    // profile NFS selects /widgets/widget[@n='APIBKAFTERBANK']/model[@m='NFS'].
                    // When no such model exists, the result is null and the default holds.
                    if (oXMLwidgetModel != null)
                    {
                        if (oXMLwidgetModel.SelectSingleNode(@"display/copyrights").ToString() == "false")
                        {
                            // This is the only path that clears the flag.
                            oRep.copyrights = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception's HResult becomes the error number.
                oRep.error.number = ex.HResult;
                // The exception message is returned to the client.
                oRep.error.description = ex.Message;
                // Debug
                if (Debug == true) Console.WriteLine("ApiBkCopyrightsGet error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                // Returns the same object as the success path, now with the error set.
                return oRep;
            }
            // On success, error.number is 0 and description is empty.
            return oRep;
        }
        #endregion

        #region Afterbank Services
        /// <summary>
        /// totalRecords counts every matching service, not only those in the returned page.
        /// </summary>
        public class AfterBankSrvcListRep
        {
            /// <summary>
            /// Set to a new Erreur before the try, so it is never null.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Filled from the out parameter of SrvcList.
            /// </summary>
            public int totalRecords;
            /// <summary>
            /// Left null when the call fails or the right is refused.
            /// </summary>
            public List<AFTERBANK.DATASRVC> srvclist;
        }
        public class AfterBankSrvcListReq
        {
            /// <summary>
            /// Only srvcname is accepted. It is uppercased before being passed on.
            /// </summary>
            [DataMember, EnsureElementInList(new string[] { "srvcname" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Sorted column : srvcname (default)", Example = "srvcname")]
            public string sortedColumn { get; set; } = "srvcname";

            /// <summary>
            /// Defaults to descending order, and is uppercased to ASC or DESC before use.
            /// </summary>
            [DataMember, EnsureElementInList(new string[] { "asc", "desc" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Sort order : asc, desc (default)", Example = "asc")]
            public string sortOrder { get; set; } = "desc";

            /// <summary>
            /// A value between 1 and 1000. It defaults to 1000, the largest allowed page size.
            /// </summary>
            [DataMember, Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Required = false, Description = "Page size : from 1 to 1000 (default)", Example = "100")]
            public int pageSize { get; set; } = 1000;

            /// <summary>
            /// Page numbers start at 1, which is the default.
            /// </summary>
            [DataMember, Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Required = false, Description = "Page number : from 1 (default) to 100000", Example = "1")]
            public int currentPage { get; set; } = 1;
        }

        /// <summary>
        /// The profile cached for APIBKAFTERBANK decides the product filter passed to AFTERBANK.
        /// </summary>
        [SwaggerWcfTag("DTS - APIBANK")]
        public AfterBankSrvcListRep AfterBankSrvcList(AfterBankSrvcListReq p_oReq)
        {
            // Debug
            if (Debug == true) Console.WriteLine("AfterBankSrvcList method has been called");

            // Created before the try so the same object is returned on every path.
            AfterBankSrvcListRep oRep = new AfterBankSrvcListRep();
            // The error object is always present, even on success.
            oRep.error = new Erreur();

            // Any exception, including a missing cache entry, is reported in oRep.error.
            try
            {
                // Check right
                if (m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_AFTERBANK_) == false)
                {
                    // A refused right is not an exception. The response carries the right code and
                    // the permission message, and no database work is done.
                    oRep.error.number = _RIGHT_AFTERBANK_;
                    // The permission message is the same for every refused right.
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    // Returns before creating AFTERBANK, so nothing is queried.
                    return oRep;
                }

                // A new AFTERBANK instance per call. Only the settings assigned below are set by
                // this code.
                AFTERBANK oAfterBank = new AFTERBANK();
                // Passes the Debug setting on to AFTERBANK.
                oAfterBank.Debug = Debug; // Set debug flag                
                // This is the only AFTERBANK operation here that sets DsnFiType: 2 for an Oracle
                // connection and 1 otherwise.
                if (m_oLoggedUser.IsOracleConnection()) oAfterBank.DsnFiType = 2; else oAfterBank.DsnFiType = 1;
                // AFTERBANK works over the logged user's connection.
                oAfterBank.DsnFi = m_oLoggedUser.ActiveConnection;

                // Get widget profile from XML profiles file
                string strProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["APIBKAFTERBANK"].Profile;
                // SELFWORKING maps to "ALL", and any other profile name is passed through
                // unchanged.
                oAfterBank.Product = (strProfile == @"SELFWORKING" ? "ALL" : strProfile);

                // The parameter object passed to SrvcList.
                AFTERBANK.SrvcParams param = new AFTERBANK.SrvcParams();
                // Uppercased for the call, so "srvcname" becomes "SRVCNAME".
                param.sortedColumn = p_oReq.sortedColumn.ToUpper();
                // Uppercased the same way, so "asc" becomes "ASC".
                param.sortOrder = p_oReq.sortOrder.ToUpper();
                // Passed on as the validated page size.
                param.pageSize = p_oReq.pageSize;
                // Passed on as the validated page number.
                param.currentPage = p_oReq.currentPage;
                // Filled by SrvcList through the out parameter.
                int totalRecords = 0;
                // SrvcList returns the page of services in srvcs and the full match count through
                // the out parameter.
                oRep.srvclist = oAfterBank.SrvcList(param, out totalRecords).srvcs;
                // Set only after SrvcList succeeds.
                oRep.totalRecords = totalRecords;
            }
            catch (Exception ex)
            {
                // The exception's HResult becomes the error number.
                oRep.error.number = ex.HResult;
                // The exception message is returned as the description.
                oRep.error.description = ex.Message;
                // Debug
                if (Debug == true) Console.WriteLine("AfterBankSrvcList error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                // Returns the same response object, with the error set.
                return oRep;
            }
            // On success, the error fields keep their defaults.
            return oRep;
        }
        
        /// <summary>
        /// The request carries a required list of service names, each checked against the pattern,
        /// with at most 1000 items allowed.
        /// </summary>
        public class AfterBankSrvcDeleteReq
        {
            [DataMember]
            [Required]
            [EnsureElementRegularExpression(@"[a-z_\-]{1,30}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "Afterbanks service name list", Example = new string[] { "bbva_emp", "sabadell" }, Pattern = "[a-z_\\-]{1,30}")]
            public string[] srvclist { get; set; }
        }
        /// <summary>
        /// Carries only the error object.
        /// </summary>
        public class AfterBankSrvcDeleteRep
        {
            /// <summary>
            /// Always set before the try.
            /// </summary>
            public Erreur error;
        }

        /// <summary>
        /// Deletes the listed services through AFTERBANK after the rights check.
        /// </summary>
        [SwaggerWcfTag("DTS - APIBANK")]
        public AfterBankSrvcDeleteRep AfterBankSrvcDelete(AfterBankSrvcDeleteReq p_oDataReq)
        {
            // Debug
            if (Debug == true) Console.WriteLine("AfterBankSrvcDelete method has been called");

            // Created before the try so the same object is returned on every path.
            AfterBankSrvcDeleteRep oRep = new AfterBankSrvcDeleteRep();
            // The error object is always present.
            oRep.error = new Erreur();

            // Failures are reported in oRep.error.
            try
            {
                // Check right
                if (m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_AFTERBANK_) == false)
                {
                    // The right code becomes the error number on refusal.
                    oRep.error.number = _RIGHT_AFTERBANK_;
                    // The same permission message is used for every refusal.
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    // Returns before any delete is attempted.
                    return oRep;
                }

                // A new AFTERBANK instance for this call.
                AFTERBANK oAfterBank = new AFTERBANK();
                // Passes the Debug setting on.
                oAfterBank.Debug = Debug; // Set debug flag
                // DsnFiType is not set here or in the other AFTERBANK operations below, so each of
                // them keeps whatever value AFTERBANK starts with.
                oAfterBank.DsnFi = m_oLoggedUser.ActiveConnection;
                // Delete
                oAfterBank.SrvcDelete(p_oDataReq.srvclist);
            }
            catch (Exception ex)
            {
                // The exception's HResult becomes the error number.
                oRep.error.number = ex.HResult;
                // The exception message is returned as the description.
                oRep.error.description = ex.Message;
                // Debug
                if (Debug == true) Console.WriteLine("AfterBankSrvcDelete error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            // There is a single return for success and failure alike.
            return oRep;
        }

        /// <summary>
        /// Each product field is optional and only length- or pattern-checked before being
        /// forwarded.
        /// </summary>
        public class AfterbankManageSrvcInfoProduct
        {
            /// <summary>
            /// Optional product code, limited to 50 characters.
            /// </summary>
            [DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Afterbanks product code.", Example = "A5885V")]
            public string product { get; set; }
            /// <summary>
            /// Optional, limited to 50 characters, and not checked as an IBAN here.
            /// </summary>
            [DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Iban.", Example = "ES9121000418450200051332")]
            public string iban { get; set; }
            /// <summary>
            /// Digits only, at most ten, and optional.
            /// </summary>
            [DataMember]
            [RegularExpression(@"[0-9]{1,10}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = false, Description = "Afterbanks contract id.", Example = "0")]
            public string cntrid { get; set; }
        }
        /// <summary>
        /// Both the service name and the products list are required.
        /// </summary>
        public class AfterBankManageSrvcInfoReq
        {
            /// <summary>
            /// The same service name pattern as in the delete request.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[a-z_\-]{1,30}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "Afterbanks service name.", Example = "bbva_emp")]
            public string srvcname { get; set; }

            /// <summary>
            /// Required, but an empty list passes validation and is forwarded as empty.
            /// </summary>
            [DataMember]
            [Required]
            [SwaggerWcfProperty(Required = true, Description = "Products list")]
            public List<AfterbankManageSrvcInfoProduct> productslist { get; set; }
        }
        /// <summary>
        /// Carries only the error object.
        /// </summary>
        public class AfterBankManageSrvcInfotRep
        {
            /// <summary>
            /// Always set before the try.
            /// </summary>
            public Erreur error;
        }

        /// <summary>
        /// Copies the request products into AFTERBANK's product list and saves them against one
        /// service.
        /// </summary>
        [SwaggerWcfTag("DTS - APIBANK")]
        public AfterBankManageSrvcInfotRep AfterBankManageSrvcInfo(AfterBankManageSrvcInfoReq p_oDataReq)
        {
            // Debug
            if (Debug == true) Console.WriteLine("AfterBankManageSrvcInfo method has been called");

            // Created before the try so the same object is returned on every path.
            AfterBankManageSrvcInfotRep oRep = new AfterBankManageSrvcInfotRep();
            // The error object is always present.
            oRep.error = new Erreur();

            // Any exception is reported in oRep.error.
            try
            {
                // Check right
                if (m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_AFTERBANK_) == false)
                {
                    // The right code becomes the error number on refusal.
                    oRep.error.number = _RIGHT_AFTERBANK_;
                    // The same permission message is used for every refusal.
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    // Returns before any products are saved.
                    return oRep;
                }

                // A new AFTERBANK instance for this call.
                AFTERBANK oAfterBank = new AFTERBANK();
                // Passes the Debug setting on.
                oAfterBank.Debug = Debug; // Set debug flag
                // Works over the logged user's connection.
                oAfterBank.DsnFi = m_oLoggedUser.ActiveConnection;

                // The list that ManageSrvcInfo receives.
                AFTERBANK.AFTERBANKSPRODUCTSLIST oAfterBankSProductsList = new AFTERBANK.AFTERBANKSPRODUCTSLIST();
                // Starts empty. An empty request list leaves it empty.
                oAfterBankSProductsList.productslist = new List<AFTERBANK.AFTERBANKSPRODUCTS>();
                // Walks the request's products in order.
                for (int i = 0; i < p_oDataReq.productslist.Count; i++)
                {
                    // A new AFTERBANK product object for each request item.
                    AFTERBANK.AFTERBANKSPRODUCTS oAfterBankSProducts = new AFTERBANK.AFTERBANKSPRODUCTS();
                    
                    // Copied field by field from the request item.
                    oAfterBankSProducts.product = p_oDataReq.productslist[i].product;
                    // Copied unchanged, including null.
                    oAfterBankSProducts.iban = p_oDataReq.productslist[i].iban;
                    // Copied unchanged.
                    oAfterBankSProducts.cntrid = p_oDataReq.productslist[i].cntrid;
                    // Descriptions are always stored empty, because the request has no description
                    // field.
                    oAfterBankSProducts.description = "";
                    // The copies keep the request's order.
                    oAfterBankSProductsList.productslist.Add(oAfterBankSProducts);
                }
                // Update products
                oAfterBank.ManageSrvcInfo(oAfterBankSProductsList, p_oDataReq.srvcname);
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                // Debug
                if (Debug == true) Console.WriteLine("AfterBankManageSrvcInfo error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }

        /// <summary>
        /// The contract id is optional for validation, and whatever arrives, including null, is
        /// forwarded and echoed back on each product.
        /// </summary>
        public class AfterBankProductsReq
        {
            /// <summary>
            /// Required service name, using the same pattern as the other AFTERBANK requests.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[a-z_\-]{1,30}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "Afterbanks service name.", Example = "bbva_emp")]
            public string srvcname { get; set; }

            /// <summary>
            /// Digits only, at most ten.
            /// </summary>
            [DataMember]
            [RegularExpression(@"[0-9]{1,10}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "Afterbanks contract id.", Example = "0")]
            public string cntrid { get; set; }
        }
        
        /// <summary>
        /// Response row for one product.
        /// </summary>
        public class AfterbankProduct
        {
            /// <summary>
            /// The product code, which for some rows also serves as the IBAN (see the filter
            /// below).
            /// </summary>
            public string product;
            /// <summary>
            /// Copied from AFTERBANK's product.
            /// </summary>
            public string description;
            /// <summary>
            /// The IBAN, or the product code when no IBAN was given.
            /// </summary>
            public string iban;
            /// <summary>
            /// Copied from the request, not from AFTERBANK.
            /// </summary>
            public string cntrid;
        }
        /// <summary>
        /// Response row for one contract, taken from additional_info.
        /// </summary>
        public class AfterbankCntr
        {
            /// <summary>
            /// Copied from AFTERBANK's contract row.
            /// </summary>
            public string account_id;
            /// <summary>
            /// Copied from AFTERBANK's contract row.
            /// </summary>
            public string description;
        }
        /// <summary>
        /// Each list stays null when AFTERBANK returns none, rather than being sent back empty.
        /// </summary>
        public class AfterBankProductsRep
        {
            /// <summary>
            /// Always set before the try.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Holds only the products that pass the IBAN filter.
            /// </summary>
            public List<AfterbankProduct> products;
            /// <summary>
            /// Filled from additional_info when it is present.
            /// </summary>
            public List<AfterbankCntr> cntrs;
        }

        /// <summary>
        /// Fetches the products and contracts for one service, keeps only products carrying an
        /// IBAN, and copies them into response rows.
        /// </summary>
        [SwaggerWcfTag("DTS - APIBANK")]
        public AfterBankProductsRep AfterBankProducts(AfterBankProductsReq p_oDataReq)
        {
            // Debug
            if (Debug == true) Console.WriteLine("AfterBankProducts method has been called");

            // Created before the try so the same object is returned on every path.
            AfterBankProductsRep oRep = new AfterBankProductsRep();
            // The error object is always present.
            oRep.error = new Erreur();

            // Any exception is reported in oRep.error.
            try
            {
                // Check right
                if (m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_AFTERBANK_) == false)
                {
                    // The right code becomes the error number on refusal.
                    oRep.error.number = _RIGHT_AFTERBANK_;
                    // The same permission message is used for every refusal.
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    // Returns before AFTERBANK is called.
                    return oRep;
                }

                // A new AFTERBANK instance for this call.
                AFTERBANK oAfterBank = new AFTERBANK();
                // Passes the Debug setting on.
                oAfterBank.Debug = Debug; // Set debug flag
                // Works over the logged user's connection.
                oAfterBank.DsnFi = m_oLoggedUser.ActiveConnection;

                // Returns a pair: Item1 is the product list and Item2 is the contract list.
                var rep = oAfterBank.ProductsList(p_oDataReq.srvcname, p_oDataReq.cntrid);
                // First item of the pair, the product list.
                AFTERBANK.AFTERBANKSPRODUCTSLIST oAfterBankSProductsList = rep.Item1;
                // Second item of the pair, the contract list.
                AFTERBANK.AFTERBANKSCNTRLIST oAfterBankSCntrsList = rep.Item2;

                // Create response
                if (oAfterBankSProductsList.productslist != null)
                {
                    // Check IBAN                
                    DORTAREN.TOOLS oTools = new DORTAREN.TOOLS();
                    // Created only when AFTERBANK returned a product list.
                    oRep.products = new List<AfterbankProduct>();
                    // Walks AFTERBANK's products in order.
                    for (int i = 0; i < oAfterBankSProductsList.productslist.Count; i++)
                    {
                        // A product is kept when it has a non-empty IBAN, or when its IBAN is null
                        // and its code is at most 34 characters and starts with a code
                        // IsCountryCode accepts. For example, a null IBAN with code "ES91..." of
                        // 24 characters is kept, while an empty-string IBAN is dropped because it
                        // is neither null nor non-empty.
                        if (!string.IsNullOrEmpty(oAfterBankSProductsList.productslist[i].iban) 
                            || (oAfterBankSProductsList.productslist[i].iban == null && oAfterBankSProductsList.productslist[i].product.Length <= 34 && oTools.IsCountryCode(oAfterBankSProductsList.productslist[i].product.Substring(0, 2)))
                            )
                        {
                            // A new response row for each kept product.
                            AfterbankProduct oProduct = new AfterbankProduct();
                            // The product code is copied unchanged.
                            oProduct.product = oAfterBankSProductsList.productslist[i].product;
                            // Copied from AFTERBANK's product.
                            oProduct.description = oAfterBankSProductsList.productslist[i].description;
                            // When the IBAN is null, the product code itself is returned as the
                            // IBAN.
                            oProduct.iban = (oAfterBankSProductsList.productslist[i].iban != null) ? oAfterBankSProductsList.productslist[i].iban : oAfterBankSProductsList.productslist[i].product;
                            // Echoes the request's contract id, not a value from AFTERBANK.
                            oProduct.cntrid = p_oDataReq.cntrid;
                            // Kept rows keep AFTERBANK's order.
                            oRep.products.Add(oProduct);
                        }
                    }
                }

                // Contracts come from additional_info. When it is null, cntrs stays null.
                if (oAfterBankSCntrsList.additional_info != null)
                {
                    // Created only when contracts are present.
                    oRep.cntrs = new List<AfterbankCntr>();
                    // Walks the contract rows in order.
                    for (int i = 0; i < oAfterBankSCntrsList.additional_info.Count; i++)
                    {
                        // A new response row for each contract.
                        AfterbankCntr oCntr = new AfterbankCntr();
                        // Copied from the contract row.
                        oCntr.account_id = oAfterBankSCntrsList.additional_info[i].account_id;
                        // Copied from the contract row.
                        oCntr.description = oAfterBankSCntrsList.additional_info[i].description;
                        // Added in the same order as AFTERBANK returned them.
                        oRep.cntrs.Add(oCntr);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception's HResult becomes the error number.
                oRep.error.number = ex.HResult;
                // The exception message is returned as the description.
                oRep.error.description = ex.Message;
                // Debug
                if (Debug == true) Console.WriteLine("AfterBankProducts error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            // There is a single return for success and failure alike.
            return oRep;
        }

        /// <summary>
        /// supportedbanks is null unless the call succeeds.
        /// </summary>
        public class AfterBankSupportedBanksRep
        {
            /// <summary>
            /// Always set before the try.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Taken directly from AFTERBANK.SupportedBanks.
            /// </summary>
            public List<string> supportedbanks;
        }

        /// <summary>
        /// A rights check followed by a direct pass-through to AFTERBANK.SupportedBanks.
        /// </summary>
        [SwaggerWcfTag("DTS - APIBANK")]
        public AfterBankSupportedBanksRep AfterBankSupportedBanks()
        {
            // Debug
            if (Debug == true) Console.WriteLine("AfterBankSupportedBanks method has been called");

            // Created before the try so the same object is returned on every path.
            AfterBankSupportedBanksRep oRep = new AfterBankSupportedBanksRep();
            // The error object is always present.
            oRep.error = new Erreur();

            // Any exception is reported in oRep.error.
            try
            {
                // Check right
                if (m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_AFTERBANK_) == false)
                {
                    // The right code becomes the error number on refusal.
                    oRep.error.number = _RIGHT_AFTERBANK_;
                    // The same permission message is used for every refusal.
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    // Returns before AFTERBANK is called.
                    return oRep;
                }

                // A new AFTERBANK instance for this call.
                AFTERBANK oAfterBank = new AFTERBANK();
                // Passes the Debug setting on.
                oAfterBank.Debug = Debug; // Set debug flag
                // Works over the logged user's connection.
                oAfterBank.DsnFi = m_oLoggedUser.ActiveConnection;

                // Get supported banks
                oRep.supportedbanks = oAfterBank.SupportedBanks();
            }
            catch (Exception ex)
            {
                // The exception's HResult becomes the error number.
                oRep.error.number = ex.HResult;
                // The exception message is returned as the description.
                oRep.error.description = ex.Message;
                // Debug
                if (Debug == true) Console.WriteLine("AfterBankSupportedBanks error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                // Returns the same object, with the error set.
                return oRep;
            }
            // On success, the error fields keep their defaults.
            return oRep;
        }

        /// <summary>
        /// configuretedbanks is null unless the call succeeds.
        /// </summary>
        public class AfterBankConfiguretedBanksRep
        {
            /// <summary>
            /// Always set before the try.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Taken directly from AFTERBANK.ConfiguretedBanks.
            /// </summary>
            public List<string> configuretedbanks;
        }

        /// <summary>
        /// Same shape as AfterBankSupportedBanks, but reads the configured bank list instead.
        /// </summary>
        [SwaggerWcfTag("DTS - APIBANK")]
        public AfterBankConfiguretedBanksRep AfterBankConfiguretedBanks()
        {
            // Debug
            if (Debug == true) Console.WriteLine("AfterBankConfiguretedBanks method has been called");

            // Created before the try so the same object is returned on every path.
            AfterBankConfiguretedBanksRep oRep = new AfterBankConfiguretedBanksRep();
            // The error object is always present.
            oRep.error = new Erreur();

            // Any exception is reported in oRep.error.
            try
            {
                // Check right
                if (m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_AFTERBANK_) == false)
                {
                    // The right code becomes the error number on refusal.
                    oRep.error.number = _RIGHT_AFTERBANK_;
                    // The same permission message is used for every refusal.
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    // Returns before AFTERBANK is called.
                    return oRep;
                }

                // A new AFTERBANK instance for this call.
                AFTERBANK oAfterBank = new AFTERBANK();
                // Passes the Debug setting on.
                oAfterBank.Debug = Debug; // Set debug flag
                // Works over the logged user's connection.
                oAfterBank.DsnFi = m_oLoggedUser.ActiveConnection;

                // Get configured banks
                oRep.configuretedbanks = oAfterBank.ConfiguretedBanks();
            }
            catch (Exception ex)
            {
                // The exception's HResult becomes the error number.
                oRep.error.number = ex.HResult;
                // The exception message is returned as the description.
                oRep.error.description = ex.Message;
                // Debug
                if (Debug == true) Console.WriteLine("AfterBankConfiguretedBanks error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                // Returns the same object, with the error set.
                return oRep;
            }
            // On success, the error fields keep their defaults.
            return oRep;
        }

        /// <summary>
        /// Mirrors the four items of AFTERBANK.GetConfig in the same order.
        /// </summary>
        public class AfterBankGetConfigRep
        {
            /// <summary>
            /// Always set before the try.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Item1 of the GetConfig result.
            /// </summary>
            public string baseurl;
            /// <summary>
            /// Item2 of the GetConfig result.
            /// </summary>
            public string servicekey;
            /// <summary>
            /// Item3 of the GetConfig result, returned as AFTERBANK supplies it.
            /// </summary>
            public List<AFTERBANK.AfterBankId> listid;
            /// <summary>
            /// Item4 of the GetConfig result.
            /// </summary>
            public string origin;
        }

        /// <summary>
        /// Reads the stored AFTERBANK configuration and returns every item, including the id list.
        /// </summary>
        [SwaggerWcfTag("DTS - APIBANK")]
        public AfterBankGetConfigRep AfterBankGetConfig()
        {
            // Debug
            if (Debug == true) Console.WriteLine("AfterBankGetConfig method has been called");

            // Created before the try so the same object is returned on every path.
            AfterBankGetConfigRep oRep = new AfterBankGetConfigRep();
            // The error object is always present.
            oRep.error = new Erreur();

            // Any exception is reported in oRep.error.
            try
            {
                // Check right
                if (m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_AFTERBANK_) == false)
                {
                    // The right code becomes the error number on refusal.
                    oRep.error.number = _RIGHT_AFTERBANK_;
                    // The same permission message is used for every refusal.
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    // Returns before the configuration is read.
                    return oRep;
                }

                // A new AFTERBANK instance for this call.
                AFTERBANK oAfterBank = new AFTERBANK();
                // Passes the Debug setting on.
                oAfterBank.Debug = Debug; // Set debug flag
                // Works over the logged user's connection.
                oAfterBank.DsnFi = m_oLoggedUser.ActiveConnection;

                // Get config
                var res = oAfterBank.GetConfig();
                // Tuple order is base URL, service key, id list, then origin. Keep it aligned with
                // GetConfig if either side changes.
                oRep.baseurl = res.Item1;
                // Second item of the tuple.
                oRep.servicekey = res.Item2;
                // Third item of the tuple.
                oRep.listid = res.Item3;
                // Fourth item of the tuple.
                oRep.origin = res.Item4;
            }
            catch (Exception ex)
            {
                // The exception's HResult becomes the error number.
                oRep.error.number = ex.HResult;
                // The exception message is returned as the description.
                oRep.error.description = ex.Message;
                // Debug
                if (Debug == true) Console.WriteLine("AfterBankGetConfig error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }
            // There is a single return for success and failure alike.
            return oRep;
        }

        /// <summary>
        /// One set of credentials per service. The password fields accept only base64 characters
        /// and are forwarded as received.
        /// </summary>
        public class AfterBankSetConfigId
        {
            /// <summary>
            /// Required, using the same service name pattern as elsewhere.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[a-z_\-]{1,30}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = "[a-z_\\-]{1,30}", Required = true, Description = "Afterbanks service name", Example = "bbva_emp")]
            public string srvc { get; set; }
            /// <summary>
            /// Word characters, at sign and dot, from 1 to 50 characters.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[\w@\.]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "Afterbank user.", Example = "00000000T")]
            public string usr { get; set; }
            /// <summary>
            /// Required, base64 characters only.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[A-Za-z0-9+/=]{1,258}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "Afterbank password base64 encoded.", Example = "MTIzNDU2Nzg=")]
            public string pwd { get; set; }
            /// <summary>
            /// Optional, base64 characters only.
            /// </summary>
            [DataMember]
            [RegularExpression(@"[A-Za-z0-9+/=]{1,258}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = false, Description = "Afterbank password 2 base64 encoded.", Example = "MTIzNDU2Nzg=")]
            public string pwd2 { get; set; }
            /// <summary>
            /// Optional, base64 characters only.
            /// </summary>
            [DataMember]
            [RegularExpression(@"[A-Za-z0-9+/=]{1,258}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = false, Description = "Afterbank password 3 base64 encoded.", Example = "MTIzNDU2Nzg=")]
            public string pwd3 { get; set; }
        }

        /// <summary>
        /// The service key, base URL and origin are required, while the id list may be omitted.
        /// </summary>
        public class AfterBankSetConfigReq
        {
            /// <summary>
            /// Letters and digits only, 5 to 25 characters.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[A-Za-z0-9]{5,25}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string servicekey { get; set; }
            /// <summary>
            /// Only its length is checked here. The operation itself also requires an absolute URI.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(1024, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Afterbank url access.", Example = "https://tenant.afterbanks.example")]
            public string baseurl { get; set; }

            /// <summary>
            /// When omitted or null, an empty list is passed to SetConfig.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "id list")]
            public List<AfterBankSetConfigId> listid { get; set; }

            /// <summary>
            /// Word characters only, 1 to 128.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"\w{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "Client identifier.", Example = "SXA")]
            public string origin { get; set; }
        }

        /// <summary>
        /// Carries only the error object.
        /// </summary>
        public class AfterBankSetConfigRep
        {
            /// <summary>
            /// Always set before the try.
            /// </summary>
            public Erreur error;
        }

        /// <summary>
        /// Checks the right and the base URL, copies the ids into AFTERBANK's type, then saves
        /// everything through SetConfig.
        /// </summary>
        [SwaggerWcfTag("DTS - APIBANK")]
        public AfterBankSetConfigRep AfterBankSetConfig(AfterBankSetConfigReq p_oDataReq)
        {
            // Debug
            if (Debug == true) Console.WriteLine("AfterBankSetConfig method has been called");

            // Created before the try so the same object is returned on every path.
            AfterBankSetConfigRep oRep = new AfterBankSetConfigRep();
            // The error object is always present.
            oRep.error = new Erreur();

            // Any exception, including the URL check below, is reported in oRep.error.
            try
            {
                // Check right
                if (m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_AFTERBANK_) == false)
                {
                    // The right code becomes the error number on refusal.
                    oRep.error.number = _RIGHT_AFTERBANK_;
                    // The same permission message is used for every refusal.
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    // Returns before the URL is checked or anything is saved.
                    return oRep;
                }

                // Check URL
                if (!Uri.IsWellFormedUriString(p_oDataReq.baseurl, UriKind.Absolute))
                {
                    // Thrown inside the try, so the client gets error.description "Invalid url."
                    // and nothing is saved.
                    throw new Exception("Invalid url.");
                }

                // A new AFTERBANK instance for this call.
                AFTERBANK oAfterBank = new AFTERBANK();
                // Passes the Debug setting on.
                oAfterBank.Debug = Debug; // Set debug flag
                // Works over the logged user's connection.
                oAfterBank.DsnFi = m_oLoggedUser.ActiveConnection;

                // Starts empty and stays empty when the request has no id list.
                List<AFTERBANK.AfterBankId> listid = new List<AFTERBANK.AfterBankId>();
                // A null list leaves listid empty.
                if (p_oDataReq.listid != null)
                {
                    // Copies the ids in request order.
                    for (int i = 0; i < p_oDataReq.listid.Count; i++)
                    {
                        // A new AFTERBANK id for each request item.
                        AFTERBANK.AfterBankId item = new AFTERBANK.AfterBankId();
                        // Copied field by field from the request item.
                        item.srvc = p_oDataReq.listid[i].srvc;
                        // Copied as received.
                        item.usr = p_oDataReq.listid[i].usr;
                        // Copied as received, still base64 text.
                        item.pwd = p_oDataReq.listid[i].pwd;
                        // Copied as received, and may be null.
                        item.pwd2 = p_oDataReq.listid[i].pwd2;
                        // Copied as received, and may be null.
                        item.pwd3 = p_oDataReq.listid[i].pwd3;
                        // Added in request order.
                        listid.Add(item);
                    }
                }

                // Set config
                oAfterBank.SetConfig(p_oDataReq.baseurl, p_oDataReq.servicekey, listid, p_oDataReq.origin);
            }
            catch (Exception ex)
            {
                // The exception's HResult becomes the error number.
                oRep.error.number = ex.HResult;
                // The exception message is returned as the description.
                oRep.error.description = ex.Message;
                // Debug
                if (Debug == true) Console.WriteLine("AfterBankSetConfig error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            // There is a single return for success and failure alike.
            return oRep;
        }
        #endregion

        #region Sogec Markets
        
        /// <summary>
        /// privatekeypwd is always returned empty by SgMarketsGetConfig.
        /// </summary>
        public class SgMarketsGetConfigRep
        {
            /// <summary>
            /// Always set before the try.
            /// </summary>
            public Erreur error;
            /// <summary>
            /// Item2 of the SGMARKETS GetConfig result.
            /// </summary>
            public string baseurl;
            /// <summary>
            /// Item1 of the SGMARKETS GetConfig result.
            /// </summary>
            public string baseurlauth;
            /// <summary>
            /// Item3 of the result.
            /// </summary>
            public string clientid;
            /// <summary>
            /// Item4 of the result, returned as read.
            /// </summary>
            public string clientsecret;
            /// <summary>
            /// Item5 of the result, the certificate file name.
            /// </summary>
            public string certfile;
            /// <summary>
            /// Filled from the result and then blanked before return.
            /// </summary>
            public string privatekeypwd;
            /// <summary>
            /// Item7 of the result.
            /// </summary>
            public string kid;
            /// <summary>
            /// Taken from strListAcct in Item8.
            /// </summary>
            public string listacct;
            /// <summary>
            /// Taken from strProduct in Item8.
            /// </summary>
            public string origin;
        }

        /// <summary>
        /// Guarded by the SGMARKETS right rather than the AFTERBANK one.
        /// </summary>
        [SwaggerWcfTag("DTS - APIBANK")]
        public SgMarketsGetConfigRep SgMarketsGetConfig()
        {
            // Debug
            if (Debug == true) Console.WriteLine("SgMarketsGetConfig method has been called");

            // Created before the try so the same object is returned on every path.
            SgMarketsGetConfigRep oRep = new SgMarketsGetConfigRep();
            // The error object is always present.
            oRep.error = new Erreur();

            // Any exception is reported in oRep.error.
            try
            {
                // Check right
                if (m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_SGMARKETS_) == false)
                {
                    // The SGMARKETS right code becomes the error number on refusal.
                    oRep.error.number = _RIGHT_SGMARKETS_;
                    // The same permission message is used for every refusal.
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    // Returns before the configuration is read.
                    return oRep;
                }

                // A new SGMARKETS instance for this call.
                SGMARKETS oSGMarkets = new SGMARKETS();
                // Passes the Debug setting on.
                oSGMarkets.Debug = Debug; // Set debug flag
                // Works over the logged user's connection.
                oSGMarkets.DsnFi = m_oLoggedUser.ActiveConnection;

                // Get config
                var res = oSGMarkets.GetConfig();
                // Item1 is the auth URL and Item2 the base URL, which is the reverse of the
                // response field order. Item8 is an object carrying the account list and the
                // product.
                oRep.baseurlauth = res.Item1;
                // Item2 is the base URL.
                oRep.baseurl = res.Item2;
                // Item3 is the client id.
                oRep.clientid = res.Item3;
                // Item4 is the client secret.
                oRep.clientsecret = res.Item4;
                // Item5 is the certificate file name.
                oRep.certfile = res.Item5;
                // Overwritten with an empty string a few lines below, so this value is never
                // returned.
                oRep.privatekeypwd = res.Item6;
                // Item7 of the result.
                oRep.kid = res.Item7;
                // Returned in the same semicolon-separated form that SgMarketsSetConfig accepts.
                oRep.listacct = res.Item8.strListAcct;
                // Item8's product becomes origin, matching the origin argument that SetConfig
                // receives.
                oRep.origin = res.Item8.strProduct;

                // Desactive for security : because of tab desactivation
                oRep.privatekeypwd = "";
            }
            catch (Exception ex)
            {
                // The exception's HResult becomes the error number.
                oRep.error.number = ex.HResult;
                // The exception message is returned as the description.
                oRep.error.description = ex.Message;
                // Debug
                if (Debug == true) Console.WriteLine("SgMarketsGetConfig error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }
            // There is a single return for success and failure alike.
            return oRep;
        }

        /// <summary>
        /// Every field is required. Both URLs are only length-limited by validation, and the
        /// operation also checks baseurl.
        /// </summary>
        public class SgMarketsSetConfigReq
        {
            /// <summary>
            /// Letters, digits and hyphens, up to 50 characters.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[A-Za-z0-9\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "Client ID", Example = "00000000-0000-0000-0000-000000000000")]
            public string clientid { get; set; }

            /// <summary>
            /// Letters and digits only, up to 50 characters.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[A-Za-z0-9]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "Client secret.", Example = "CLIENTSECRET")]
            public string clientsecret { get; set; }

            /// <summary>
            /// Letters, digits, dot and underscore, so a file name like certificate.pfx passes.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[A-Za-z0-9\._]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "Certificate pfx file name.", Example = "certificate.pfx")]
            public string certfile { get; set; }

            /// <summary>
            /// Only its length is limited, to 25 characters. Any characters are allowed.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(25, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Private key password.", Example = "PRIVATEKEYPASSWORD")]
            public string privatekeypwd { get; set; }

            /// <summary>
            /// Only its length is limited, to 25 characters.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(25, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Certificate id for SG.", Example = "generic")]
            public string kid { get; set; }

            /// <summary>
            /// Semicolon-separated accounts from a character set of letters, digits and semicolons,
            /// up to 4000 characters. Individual accounts are not checked as IBANs here.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[A-Za-z0-9\;]{1,4000}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "List of account (IBAN)", Example = "FR7630003015400001234567823;FR7630003015400001234567920")]
            public string listacct { get; set; }

            /// <summary>
            /// Must also be an absolute URI, which the operation checks before saving.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(1024, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "SG  url access.", Example = "https://api-z.sgmarkets.com/sandbox")]
            public string baseurl { get; set; }

            /// <summary>
            /// Only the length limit applies. The operation does not check this value as a URI.
            /// </summary>
            [DataMember]
            [Required]
            [StringLength(1024, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "SG  url auth.", Example = "https://sso.sgmarkets.com/sgconnect/oauth2/access_token")]
            public string baseurlauth { get; set; }

            /// <summary>
            /// Word characters only, 1 to 128.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"\w{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = true, Description = "Client identifier.", Example = "SXA")]
            public string origin { get; set; }
        }
        
        /// <summary>
        /// Carries only the error object.
        /// </summary>
        public class SgMarketsSetConfigRep
        {
            /// <summary>
            /// Always set before the try.
            /// </summary>
            public Erreur error;
        }

        /// <summary>
        /// Checks the SGMARKETS right and the base URL, then saves all fields in one SetConfig
        /// call.
        /// </summary>
        [SwaggerWcfTag("DTS - APIBANK")]
        public SgMarketsSetConfigRep SgMarketsSetConfig(SgMarketsSetConfigReq p_oDataReq)
        {
            // Debug
            if (Debug == true) Console.WriteLine("SgMarketsSetConfig method has been called");

            // Created before the try so the same object is returned on every path.
            SgMarketsSetConfigRep oRep = new SgMarketsSetConfigRep();
            // The error object is always present.
            oRep.error = new Erreur();

            // Any exception, including the URL check, is reported in oRep.error.
            try
            {
                // Check right
                if (m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_SGMARKETS_) == false)
                {
                    // The SGMARKETS right code becomes the error number on refusal.
                    oRep.error.number = _RIGHT_SGMARKETS_;
                    // The same permission message is used for every refusal.
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    // Returns before anything is checked or saved.
                    return oRep;
                }

                // Check URL
                if (!Uri.IsWellFormedUriString(p_oDataReq.baseurl, UriKind.Absolute))
                {
                    // Only baseurl is checked here. An ill-formed baseurlauth still reaches
                    // SetConfig.
                    throw new Exception("Invalid url.");
                }

                // A new SGMARKETS instance for this call.
                SGMARKETS oSGMarkets = new SGMARKETS();
                // Passes the Debug setting on.
                oSGMarkets.Debug = Debug; // Set debug flag
                // Works over the logged user's connection.
                oSGMarkets.DsnFi = m_oLoggedUser.ActiveConnection;

                // Set config
                oSGMarkets.SetConfig(p_oDataReq.baseurlauth, p_oDataReq.baseurl, p_oDataReq.clientid, p_oDataReq.clientsecret, p_oDataReq.certfile, p_oDataReq.privatekeypwd, p_oDataReq.kid, p_oDataReq.listacct, p_oDataReq.origin);
            }
            catch (Exception ex)
            {
                // The exception's HResult becomes the error number.
                oRep.error.number = ex.HResult;
                // The exception message is returned as the description.
                oRep.error.description = ex.Message;
                // Debug
                if (Debug == true) Console.WriteLine("SgMarketsSetConfig error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            // There is a single return for success and failure alike.
            return oRep;
        }
        #endregion
    }
}

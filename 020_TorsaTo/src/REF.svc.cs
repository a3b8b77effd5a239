/*
 * Serves a web reference endpoint whose answer depends on the caller's workgroup and widget. The
 * constructor authenticates every request except GET and OPTIONS from three headers, loads the
 * matching user and verifies the web session, answering 403 on any failure. It then lazily fills
 * two pieces of state under m_mutexHnd. The first is a per-workgroup map of widget profile and
 * catalog, derived from the workgroup's data links. The second is an XPath navigator over a widget
 * profile XML file. RefCopyrightsGet reads both: a SELFWORKING profile triggers a database query
 * for the origins the user's profiles do not exclude, while any other profile takes its display
 * flags from the XML.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using ADODB;
using UMAPILib;
using Microsoft.Win32;
using System.Xml.XPath;
using DevTrends.WCFDataAnnotations;
using System.Web;//DIMDEV-1022
using SwaggerWcf.Attributes;

namespace TorsaTo
{


    public partial class REF : IREF
    {
        /// <summary>
        /// Filled only for requests other than GET and OPTIONS; for those two methods it stays
        /// null, so any member that reaches through it fails.
        /// </summary>
        private UMAPIUser m_oLoggedUser = null;

        /// <summary>
        /// Header values; they stay empty for GET and OPTIONS, which makes the empty string the
        /// workgroup key used for those requests.
        /// </summary>
        private String m_strWebUser = "";
        private String m_strWebWorkgroup = "";
        private String m_strWebsession = "";
        /// <summary>
        /// Defaults to the current culture and is replaced by the user's audit culture once the
        /// user loads.
        /// </summary>
        private System.Globalization.CultureInfo m_iAuditLang = System.Globalization.CultureInfo.CurrentCulture;

        public REF()
        {

            // The comparison ignores case, so "get" and "Options" also skip authentication.
            if (String.Compare(WebOperationContext.Current.IncomingRequest.Method, "OPTIONS", true) != 0
                && String.Compare(WebOperationContext.Current.IncomingRequest.Method, "GET", true) != 0)
            {

                m_strWebUser = WebOperationContext.Current.IncomingRequest.Headers.Get("SageUser");
                m_strWebWorkgroup = WebOperationContext.Current.IncomingRequest.Headers.Get("SageWkGrp");
                m_strWebsession = WebOperationContext.Current.IncomingRequest.Headers.Get("SageAuth");


                // Headers.Get returns null for an absent header, so only a missing header is
                // refused here; an empty value passes on to session verification.
                if (m_strWebUser == null || m_strWebWorkgroup == null || m_strWebsession == null)
                {
                    if (Debug)
                        Console.WriteLine("Http header is wrong.");
                    WebOperationContext.Current.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.Forbidden;
                    throw new ApplicationException("Forbidden access is denied");
                }


                try
                {
                    // Only the user code is URL-decoded; the workgroup and session token are used
                    // exactly as received.
                    m_strWebUser = System.Net.WebUtility.UrlDecode(m_strWebUser);

                    // The stub user carries the code and workgroup so the collection can copy
                    // workgroup information before opening. Element 0 then replaces the stub, and
                    // the workgroup information is copied back onto the loaded record.
                    m_oLoggedUser = new UMAPIUser();
                    m_oLoggedUser.Code = m_strWebUser;
                    m_oLoggedUser.Workgroup = m_strWebWorkgroup;

                    UMAPIUsers l_oTmpUsers = new UMAPIUsers();
                    l_oTmpUsers.CopyWorkgroupInfos(m_oLoggedUser);
                    l_oTmpUsers.OpenSingleUser(m_oLoggedUser.Database, m_oLoggedUser, m_strWebUser);
                    m_oLoggedUser = l_oTmpUsers[0];
                    m_oLoggedUser.CopyWorkgroupInfos(l_oTmpUsers);
                    m_iAuditLang = m_oLoggedUser.GetAuditLanguageCulture();
                    // The session check runs last, against the fully loaded user; an exception
                    // from it or from any earlier step lands in the catch below.
                    m_oLoggedUser.VerifyWebSessionConn(m_strWebUser, m_strWebWorkgroup, m_strWebsession, "CS", "FCS Web");
                }
                catch (Exception e)
                {
                    if (Debug)
                    {
                        Console.WriteLine("Session Error");
                        Console.WriteLine("HResult : " + e.HResult);
                        Console.WriteLine("Message :" + e.Message);
                        Console.WriteLine("Stack Trace :" + e.StackTrace);
                    }
                    WebOperationContext.Current.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.Forbidden;
                    // The failure's HResult goes back as a response header, so the client can tell
                    // causes apart behind the single 403.
                    WebOperationContext.Current.OutgoingResponse.Headers.Add("HResult", e.HResult.ToString());
                    throw new ApplicationException("Forbidden access is denied");
                }

            }

            /*SDX-72835/SDX-72834 This treatment use to calculate the allowed list of origins from widget*/
            /*Init m_dicWidgetInfo*/
            if (!m_dicWidgetInfo.ContainsKey(m_strWebWorkgroup))
            {
                // Double-checked initialisation: the outer test skips the mutex once the workgroup
                // is cached, and the inner test repeats it because another request may have filled
                // the entry while this one waited.
                Boolean l_bMutexAcquired = false;

                try
                {
                    // WaitOne has no timeout; the flag makes the finally release the mutex only if
                    // it was actually acquired.
                    l_bMutexAcquired = m_mutexHnd.WaitOne();

                    if (!m_dicWidgetInfo.ContainsKey(m_strWebWorkgroup))
                    {
                        // Defaults used when nothing matches below, including when the workgroup
                        // has no data links at all.
                        String initCatalog = "";
                        String widgetProfile = "SELFWORKING";


                        /*Link to XDLO*/
                        remoteclient.IXDLOCOM l_oXDLO = new remoteclient.CDComXDLO().GetRemoteXDLO();

                        /*Get the datalink informations*/
                        remoteclient.IDataLinks l_oWrkgrpDataLinks = l_oXDLO.GetDLGroups().Find(m_strWebWorkgroup).GetDataLinks();

                        // One data link, or more than two, takes profile and catalog from the
                        // DefaultWidgetModel JSON setting; exactly two goes to the fixed probe
                        // list instead.
                        if (l_oWrkgrpDataLinks.Count > 2 || l_oWrkgrpDataLinks.Count == 1)
                        {
                            if (!String.IsNullOrWhiteSpace(DefaultWidgetModel))
                            {
                                System.Web.Script.Serialization.JavaScriptSerializer l_jsnSer = new System.Web.Script.Serialization.JavaScriptSerializer();


                                WidgetDefaultModelList l_oDefaultWidgetModelsList = l_jsnSer.Deserialize<WidgetDefaultModelList>(DefaultWidgetModel);

                                // The tenant is matched to the workgroup with exact,
                                // case-sensitive equality; no match keeps the defaults.
                                defaultwidgetmodel l_oDefaultWidgetModel = l_oDefaultWidgetModelsList.defaultwidgetmodel.Find(s => s.tenant == this.m_strWebWorkgroup);

                                if (l_oDefaultWidgetModel != null)
                                {
                                    initCatalog = l_oDefaultWidgetModel.initcatalog;
                                    widgetProfile = l_oDefaultWidgetModel.model;

                                }

                            }
                        }

                        else if (l_oWrkgrpDataLinks.Count == 2)
                        {
                            // Maps each data link code to the profile it selects.
                            System.Collections.Generic.Dictionary<String, String> l_dicDataLinkProfile = new System.Collections.Generic.Dictionary<String, String>();
                            l_dicDataLinkProfile.Add("P5", "SXBE");
                            l_dicDataLinkProfile.Add("NEXT", "SXA");
                            l_dicDataLinkProfile.Add("BCP", "FRPCOM");
                            l_dicDataLinkProfile.Add("PDS", "FRPSIGN");
                            l_dicDataLinkProfile.Add("U2", "FRPTREASURY");
                            l_dicDataLinkProfile.Add("NFS", "NFS");
                            l_dicDataLinkProfile.Add("DWH", "DWH");

                            // The array fixes the probe order, and the first link found with a
                            // non-empty Guid wins. For example, a workgroup holding BCP and NFS
                            // gets FRPCOM, because BCP is probed first.
                            String[] l_arrDataLinkCode = new String[] { "P5", "NEXT", "BCP", "PDS", "U2", "NFS", "DWH" };

                            for (int iIndex = 0; iIndex < l_arrDataLinkCode.Length; iIndex++)
                            {
                                remoteclient.IDataLink l_oDataLink = l_oWrkgrpDataLinks.Find(l_arrDataLinkCode[iIndex]);

                                if (l_oDataLink != null && l_oDataLink.Guid != "")
                                {
                                    // A provider containing "ORA" in any case gets the catalog in
                                    // double quotes, so InitCatalog ABC becomes "ABC" with the
                                    // quotes; any other provider gets [ABC].dbo.
                                    if (l_oDataLink.Provider.IndexOf("ORA", StringComparison.InvariantCultureIgnoreCase) != -1)
                                    {
                                        initCatalog = "\"" + l_oDataLink.InitCatalog + "\"";
                                    }
                                    else
                                    {
                                        initCatalog = "[" + l_oDataLink.InitCatalog + "].dbo";
                                    }

                                    widgetProfile = l_dicDataLinkProfile[l_arrDataLinkCode[iIndex]].ToString();

                                    break;
                                }
                            }

                        }

                        /*DicoWidgetInfos*/
                        System.Collections.Generic.Dictionary<String, WidgetInfos> l_dicWidgetInfos = new System.Collections.Generic.Dictionary<string, WidgetInfos>();

                        //the dictionary that stocks infos of each widget,  key is the metadata
                        for (int l_iIndex = 0; l_iIndex < m_arrListWidget.Length; l_iIndex++)
                        {
                            WidgetInfos l_oWidgetInfos = new WidgetInfos();
                            l_oWidgetInfos.Profile = widgetProfile;
                            l_oWidgetInfos.InitCatalog = initCatalog;
                            l_dicWidgetInfos.Add(m_arrListWidget[l_iIndex], l_oWidgetInfos);
                        }

                        WidgetInfo l_oWidgetInfo = new WidgetInfo();
                        l_oWidgetInfo.DicoWidgetInfos = l_dicWidgetInfos;

                        // The entry is added only after all lookups succeed, so a failure above
                        // leaves the workgroup uncached and the next request retries.
                        m_dicWidgetInfo.Add(m_strWebWorkgroup, l_oWidgetInfo);

                        l_oXDLO.CloseSession();
                    }

                }
                finally
                {
                    if (l_bMutexAcquired)
                        m_mutexHnd.ReleaseMutex();
                }

            }

            /*Init m_objNavXmlWidget*/
            if (m_objNavXmlWidget == null)
            {
                Boolean l_bMutexAcquired = false;

                try
                {
                    l_bMutexAcquired = m_mutexHnd.WaitOne();

                    if (m_objNavXmlWidget == null)
                    {
                        string l_strPath = "";
                        // The install path comes from HKEY_LOCAL_MACHINE; the value is read and
                        // the key closed only when the key exists.
                        RegistryKey l_regKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\XRT\\Common");

                        if (l_regKey != null)
                        {
                            l_strPath = l_regKey.GetValue("INSTALLPATH").ToString();
                            l_regKey.Close();
                        }

                        // Ensures the path ends in a backslash before the file name is appended.
                        if (String.Compare((l_strPath.Substring(l_strPath.Length - 1, 1)), @"\") != 0)
                        {
                            l_strPath += @"\";
                        }

                        // Loaded once and then only read by RefCopyrightsGet.
                        XPathDocument l_XmlDoc = new XPathDocument(l_strPath + @"\dts_profilswidget.xml");
                        m_objNavXmlWidget = l_XmlDoc.CreateNavigator();
                    }

                }
                finally
                {
                    if (l_bMutexAcquired)
                        m_mutexHnd.ReleaseMutex();
                }

            }

        }



        /// <summary>
        /// Returns trimmed VPNAME values of partner type 1000, sorted ascending, filtered by the
        /// criteria text that m_OriginRights builds; that text is appended directly after VPNAME in
        /// the SQL. The connection string comes from the logged user.
        /// </summary>
        private List<String> m_OriginList(String l_strOriginRights)
        {
            List<String> o_oListe = new List<String>();

            Connection l_oConn = new Connection();
            Command l_oCmd = new Command();
            Recordset l_oQry = new Recordset();

            try
            {
                l_oConn.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                l_oCmd.ActiveConnection = l_oConn;

                l_oCmd.CommandText = string.Format("SELECT VPNAME FROM DTSPAYPARTIES WHERE TYPE_PARTENAIRE = 1000 AND VPNAME {0} ORDER BY VPNAME ASC", l_strOriginRights);

                l_oQry = l_oCmd.Execute();

                while (!l_oQry.EOF)
                {
                    // Trimming removes padding around the stored names before they are returned.
                    o_oListe.Add(l_oQry["VPNAME"].Trim());//DIMDEV-11943 trim
                    l_oQry.MoveNext();
                }

                // Setting the connection to null after a normal close lets the finally skip it; on
                // an exception it is still open (ADO State 1) and gets closed there.
                l_oCmd = null;

                l_oConn.Close();
                l_oConn = null;

            }

            catch (Exception l_oErreur)
            {
                throw l_oErreur;
            }

            finally
            {
                if (l_oConn != null && l_oConn.State == 1)
                {
                    l_oConn.Close();
                }
            }

            return o_oListe;
        }


        /// <summary>
        /// To get the criteria of UM_PROFILES_ORIGIN
        /// </summary>
        /// <param name="p_sWidgetprofile"></param>
        /// <returns></returns>
        public string m_OriginRights(string p_sWidgetprofile)
        {
            // For SELFWORKING with profiles A and O'B the result is " NOT IN (SELECT VPNAME FROM
            // UM_PROFILES_ORIGIN WHERE PROFILE_CODE IN (N'A',N'O''B')) ". With no profiles the
            // list becomes N'' so the SQL stays valid. Any other profile P yields " IN ('P') ".
            string o_sOriginRights = "";

            if (p_sWidgetprofile == "SELFWORKING")
            {
                String l_sProfileCodes = "";
                int l_iProfileCount = m_oLoggedUser.Profiles.Count;
                for (int i = 0; i < l_iProfileCount; i++)
                {
                    if (i != 0)
                    {
                        l_sProfileCodes += ",";
                    }
                    // A null profile code is treated as empty, and single quotes are doubled so
                    // the code stays inside its SQL literal.
                    l_sProfileCodes += "N'" + ((String)m_oLoggedUser.Profiles[i].Code ?? "").Replace("'", "''") + "'";
                }
                o_sOriginRights = String.Format(" NOT IN (SELECT VPNAME FROM UM_PROFILES_ORIGIN WHERE PROFILE_CODE IN ({0})) ", l_iProfileCount == 0 ? "N''" : l_sProfileCodes);//DIMDEV-11943 "N'success'" instead of success but "N''" instead of "'' to keep 'success' behavior
            }
            else
            {
                // A null profile becomes an empty literal, and quotes are doubled as above.
                o_sOriginRights = " IN ('" + (p_sWidgetprofile ?? "").Replace("'", "''") + "') ";
            }
            return o_sOriginRights;
        }


        /// <summary>
        /// To get all origin code
        /// </summary>
        /// <param name="entitylist"></param>
        private void m_EntityList(ref List<String> entitylist)
        {
            // Appends every VPNAME in DTSPAYPARTIES, unfiltered, to the caller's list without
            // clearing it; connection handling matches m_OriginList.
            Connection l_oConn = new Connection();
            Command l_oCmd = new Command();
            Recordset l_oQry = new Recordset();

            try
            {
                l_oConn.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                l_oCmd.ActiveConnection = l_oConn;

                l_oCmd.CommandText = "SELECT VPNAME FROM DTSPAYPARTIES";

                l_oQry = l_oCmd.Execute();

                while (!l_oQry.EOF)
                {
                    entitylist.Add(l_oQry["VPNAME"].Trim());//DIMDEV-11943 trim
                    l_oQry.MoveNext();
                }

                l_oCmd = null;

                l_oConn.Close();
                l_oConn = null;
            }

            catch (Exception l_oErreur)
            {
                throw l_oErreur;
            }

            finally
            {
                if (l_oConn != null && l_oConn.State == 1)
                {
                    l_oConn.Close();
                }
            }
        }

        /// <summary>
        /// Failures are reported in the response's error field rather than as an HTTP status, so
        /// the method itself always returns a response.
        /// </summary>
        [SwaggerWcfTag("DTS - REF", false)]
        public RefCopyrightsGetRep RefCopyrightsGet(RefCopyrightsGetReq p_oReq)
        {
            if (Debug)
                Console.WriteLine("RefCopyrightsGet method has been called");

            RefCopyrightsGetRep o_oReponse = new RefCopyrightsGetRep();
            o_oReponse.error = new Erreur();

            try
            {
                // Throws KeyNotFoundException if the workgroup or widget is not cached; the catch
                // turns that into the response error.
                o_oReponse.widgetprofile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[p_oReq.widget].Profile;

                if (o_oReponse.widgetprofile == "SELFWORKING")
                {
                    o_oReponse.products = m_OriginList(m_OriginRights(o_oReponse.widgetprofile));
                }
                else
                {
                    // Picks the model node whose n attribute equals the widget and whose m
                    // attribute equals the profile; if none matches, the response keeps its
                    // defaults.
                    XPathNavigator l_objNavNodeRootWidget = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = '" + p_oReq.widget + "']/model[@m = '" + o_oReponse.widgetprofile + "']");

                    if (l_objNavNodeRootWidget != null)
                    {
                        XPathNavigator l_objNodeDisplayRootWidget = l_objNavNodeRootWidget.SelectSingleNode("display/copyrights");
                        if (l_objNodeDisplayRootWidget != null && l_objNodeDisplayRootWidget.Value.ToString() == "false")
                        {
                            o_oReponse.copyrights = false;
                        }

                        XPathNavigator l_objNodeOriginRootWidget = l_objNavNodeRootWidget.SelectSingleNode("display/origin");
                        if (l_objNodeOriginRootWidget != null)
                        {
                            // "false" clears the product list, any other text returns the profile
                            // itself as the single product, and a missing origin node leaves
                            // products unset.
                            if (l_objNodeOriginRootWidget.Value.ToString() == "false")
                            {
                                o_oReponse.products = null;
                            }
                            else
                            {
                                o_oReponse.products = new List<string>() { o_oReponse.widgetprofile };
                            }
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // Fields set before the exception, such as widgetprofile, stay in the returned
                // response alongside the error.
                o_oReponse.error.number = e.HResult;
                o_oReponse.error.description = e.Message;

                if (Debug)
                    Console.WriteLine("RefCopyrightsGet error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                return o_oReponse;

            }

            return o_oReponse;

        }
    }
}

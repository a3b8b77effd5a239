/*
 * Serves a WCF web service that lists, reads, creates, updates, imports, authorizes, revokes and
 * deletes third-party records, limited to the product origins the caller may see. Each request
 * builds a new instance. Its constructor reads the user, workgroup and session headers, then loads
 * and verifies the user. On the first request for a workgroup it caches which widget profile and
 * catalog apply, and once per process it loads the widget model XML. Operations check a function
 * right and take the cached profile. m_OriginRights turns that profile into an SQL origin
 * condition, and m_CheckOrigin checks each product against it. Filter strings or serialized XML
 * then go to the BENEFICIARY component. Write operations log to the user's functional audit with
 * messages built from localized resources, and the helpers catch their exceptions and return them
 * in an Erreur object.
 */
using DevTrends.WCFDataAnnotations;
using DTSPAYMENT;
using Microsoft.Win32;
using Sage.SCDTSCommonLib;
using SwaggerWcf.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ServiceModel.Web;
using System.Text;
using System.Web.Script.Serialization;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using UMAPILib;

namespace TorsaTo
{
    /// <summary>
    /// Implements the WebService for Third Parties
    /// </summary>
    [ValidateDataAnnotationsBehavior]
    [SwaggerWcfAttribute("/DTSTHDPART")]
    public class THDPART : ITHDPART
    {
        // Internal properties
        private UMAPIUser m_oLoggedUser;            // Logged user for all operations
        private string m_strWebUser = "";           // OAuth user
        private string m_strWebWorkgroup = "";      // OAuth workgroup
        private string m_strWebsession = "";        // OAuth session
        /// <summary>
        /// Holds the server's current culture until the constructor replaces it with the loaded
        /// user's audit culture. The write operations pass it to the resource lookups that build
        /// audit messages.
        /// </summary>
        private CultureInfo m_iAuditLang = CultureInfo.CurrentCulture;  // Language for audit log

        // Messages
        private static string _PERMISSION_ERROR_MSG_ = "Permission error";
        /// <summary>
        /// Function rights checked through IsAllowedTo. Each value is also returned as
        /// Erreur.number when its check fails, so a caller can tell which right was missing.
        /// </summary>
        private static int _RIGHT_LIST_ACCESS_ = 6382;
        private static int _RIGHT_LIST_CREATE_ = 6383;
        private static int _RIGHT_LIST_IMPORT_ = 6384;
        private static int _RIGHT_LIST_EDIT_ = 6385;
        private static int _RIGHT_LIST_AUTHORIZE_ = 6386;
        private static int _RIGHT_LIST_REVOKE_ = 6387;
        private static int _RIGHT_LIST_UPDATE_ = 6388;
        private static int _RIGHT_LIST_DELETE_ = 6389;

        /// <summary>
        /// Shared by every instance and request. When true, calls and errors are echoed to the
        /// console, and the BENEFICIARY component gets WriteStackTrace set to false.
        /// </summary>
        public static bool Debug = false;

        // Default widget model
        public static string DefaultWidgetModel = "";

        // XML model widget
        private static XPathNavigator m_objNavXmlWidget = null;

        // Dictionary for widget info
        private static Dictionary<string, WidgetInfo> m_dicWidgetInfo = new Dictionary<string, WidgetInfo>();

        // Lock for updating the widget info dictionary
        private static readonly object m_objWidgetInfoLock = new object();

        // List of widgets
        private static string[] m_arrListWidget = new string[] { "THDPARTLIST" };

        // Constructor
        public THDPART()
        {
            // Preflight OPTIONS requests skip the header and session checks, so m_oLoggedUser
            // stays null for them. The widget cache and XML model blocks below still run.
            if (string.Compare(WebOperationContext.Current.IncomingRequest.Method, "OPTIONS", true) != 0)
            {
                // All three headers must be present. A missing header makes Get return null, and
                // the request is refused with 403 before any user lookup.
                m_strWebUser = WebOperationContext.Current.IncomingRequest.Headers.Get("SageUser");
                m_strWebWorkgroup = WebOperationContext.Current.IncomingRequest.Headers.Get("SageWkGrp");
                m_strWebsession = WebOperationContext.Current.IncomingRequest.Headers.Get("SageAuth");
                if (m_strWebUser == null || m_strWebWorkgroup == null || m_strWebsession == null)
                {
                    if (Debug)
                    {
                        Console.WriteLine("Http header is wrong.");
                    }
                    WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                    throw new ApplicationException("Forbidden access is denied");
                }

                try
                {
                    // Only the user code is URL-decoded; the workgroup and session values are used
                    // exactly as sent.
                    m_strWebUser = WebUtility.UrlDecode(m_strWebUser);
                    m_oLoggedUser = new UMAPIUser();
                    m_oLoggedUser.Code = m_strWebUser;
                    m_oLoggedUser.Workgroup = m_strWebWorkgroup;

                    // The user is built in steps. Workgroup infos are copied into the collection,
                    // and the single user is opened from the workgroup database. The loaded entry
                    // at index 0 then replaces the bare object built from the headers and takes
                    // back the collection's workgroup infos.
                    UMAPIUsers oUsers = new UMAPIUsers();
                    oUsers.CopyWorkgroupInfos(m_oLoggedUser);
                    oUsers.OpenSingleUser(m_oLoggedUser.Database, m_oLoggedUser, (m_strWebUser));
                    m_oLoggedUser = ((UMAPIUser)(oUsers[0]));
                    m_oLoggedUser.CopyWorkgroupInfos(oUsers);

                    // Must come after the user is loaded, because the audit culture belongs to the
                    // stored user and not to the header values.
                    m_iAuditLang = m_oLoggedUser.GetAuditLanguageCulture();

                    // Check connection password
                    m_oLoggedUser.VerifyWebSessionConn(
                        m_strWebUser,
                        m_strWebWorkgroup,
                        m_strWebsession,
                        "CS",
                        "FCS Web");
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
                    // Any failure while loading or verifying the session becomes a 403 with the
                    // original HResult in a response header. The constructor then throws, so no
                    // operation method runs for this request.
                    WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                    WebOperationContext.Current.OutgoingResponse.Headers.Add("HResult", oError.HResult.ToString());
                    throw new ApplicationException("Forbidden access is denied");
                }
            }

            // Get widget information
            if (!m_dicWidgetInfo.ContainsKey(m_strWebWorkgroup))
            {
                // Defaults apply when nothing more specific is found: profile SELFWORKING and an
                // empty catalog. A workgroup with no data links keeps them, because neither branch
                // below matches a count of zero.
                string defaultprofile = "";
                string res = "SELFWORKING";

                // The workgroup's data links decide the widget profile. The remote session opened
                // here is closed after the cache entry has been handled.
                remoteclient.IXDLOCOM xdloObj = new remoteclient.CDComXDLO().GetRemoteXDLO();
                var listDataLinks = xdloObj.GetDLGroups().Find(m_strWebWorkgroup).GetDataLinks();

                // With exactly one or more than two data links, only an explicit per-tenant entry
                // in DefaultWidgetModel can change the defaults. For example, three links and no
                // matching tenant leave SELFWORKING.
                if (listDataLinks.Count > 2 || listDataLinks.Count == 1)
                {
                    if (!string.IsNullOrWhiteSpace(DefaultWidgetModel))
                    {
                        // DefaultWidgetModel is JSON with a defaultwidgetmodel array of tenant,
                        // model and initcatalog entries. The first entry whose tenant equals the
                        // workgroup supplies both the catalog and the profile.
                        JavaScriptSerializer jSerializer = new JavaScriptSerializer();
                        var tabjsondefaultmodel = jSerializer.Deserialize<WidgetDefaultModelList>(DefaultWidgetModel);
                        defaultwidgetmodel dataweb = tabjsondefaultmodel.defaultwidgetmodel.Find(s => s.tenant == m_strWebWorkgroup);
                        if (dataweb != null)
                        {
                            defaultprofile = dataweb.initcatalog;
                            res = dataweb.model;
                        }
                    }
                }
                else if (listDataLinks.Count == 2)
                {
                    // With exactly two data links, the same per-tenant lookup is tried first. The
                    // flag records whether it found an entry, so the product search below runs
                    // only when it did not.
                    bool notFoundConfigOnTenant = true;
                    if (!string.IsNullOrWhiteSpace(DefaultWidgetModel))
                    {
                        JavaScriptSerializer jSerializer = new JavaScriptSerializer();
                        var tabjsondefaultmodel = jSerializer.Deserialize<WidgetDefaultModelList>(DefaultWidgetModel);
                        defaultwidgetmodel dataweb = tabjsondefaultmodel.defaultwidgetmodel.Find(s => s.tenant == m_strWebWorkgroup);
                        if (dataweb != null)
                        {
                            notFoundConfigOnTenant = false;
                            defaultprofile = dataweb.initcatalog;
                            res = dataweb.model;
                        }
                    }

                    if (notFoundConfigOnTenant)
                    {
                        // Maps a data link name to the profile value stored for the widget.
                        // arrayOrder fixes the search priority, since the dictionary is used only
                        // for lookups, not for ordering.
                        Dictionary<string, string> dicoProduct = new Dictionary<string, string>();
                        dicoProduct.Add("P5", "SXBE");
                        dicoProduct.Add("NEXT", "SXA");
                        dicoProduct.Add("BCP", "FRPCOM");
                        dicoProduct.Add("PDS", "FRPSIGN");
                        dicoProduct.Add("U2", "FRPTREASURY");
                        dicoProduct.Add("NFS", "NFS");
                        dicoProduct.Add("DWH", "DWH");
                        string[] arrayOrder = { "P5", "NEXT", "BCP", "PDS", "U2", "NFS", "DWH" };
                        for (int i = 0; i < arrayOrder.Length; i++)
                        {
                            // The first link in priority order that exists with a non-empty Guid
                            // wins, and the loop stops. For example, if only the NEXT and NFS
                            // links are set up, NEXT is found first and the profile becomes SXA.
                            remoteclient.IDataLink tmp = listDataLinks.Find(arrayOrder[i]);
                            if (tmp != null && tmp.Guid != "")
                            {
                                // The catalog is stored as a ready-made schema prefix. A provider
                                // name containing ORA in any case gives the catalog in double
                                // quotes; any other gives the bracketed catalog followed by .dbo,
                                // so catalog CAT becomes [CAT].dbo.
                                if (tmp.Provider.IndexOf("ORA", StringComparison.InvariantCultureIgnoreCase) != -1)
                                {
                                    defaultprofile = "\"" + tmp.InitCatalog + "\"";
                                }
                                else
                                {
                                    defaultprofile = "[" + tmp.InitCatalog + "].dbo";
                                }
                                res = dicoProduct[arrayOrder[i]];
                                break;
                            }
                        }
                    }
                }

                // Every widgets are from same product
                Dictionary<string, WidgetInfos> dicoWidgetInfos = new Dictionary<string, WidgetInfos>();
                // Each widget named in m_arrListWidget gets its own WidgetInfos, all carrying the
                // same profile and catalog. With the current single entry this yields one
                // THDPARTLIST entry.
                for (int i = 0; i < m_arrListWidget.Length; i++)
                {
                    WidgetInfos widgetInfoTmp = new WidgetInfos();
                    widgetInfoTmp.Profile = res;
                    widgetInfoTmp.InitCatalog = defaultprofile;
                    dicoWidgetInfos.Add(m_arrListWidget[i], widgetInfoTmp);
                }

                WidgetInfo widgetInfo = new WidgetInfo();
                widgetInfo.DicoWidgetInfos = dicoWidgetInfos;
                // Two concurrent first requests for the same workgroup can both reach this point.
                // Only the first one stores its entry, in a new copy of the dictionary, so readers
                // never see a dictionary that is being changed.
                lock (m_objWidgetInfoLock)
                {
                    if (!m_dicWidgetInfo.ContainsKey(m_strWebWorkgroup))
                    {
                        Dictionary<string, WidgetInfo> dicWidgetInfoCopy = new Dictionary<string, WidgetInfo>(m_dicWidgetInfo);
                        dicWidgetInfoCopy.Add(m_strWebWorkgroup, widgetInfo);
                        m_dicWidgetInfo = dicWidgetInfoCopy;
                    }
                }

                // Reached on both outcomes of the lock, whether this request stored the entry or
                // another request had already done so.
                xdloObj.CloseSession();
            }

            // The widget model XML is loaded once per process and shared by all instances. Later
            // requests reuse the navigator and do not reread the file.
            if (m_objNavXmlWidget == null)
            {
                // Get intallation path from registry
                string xrtRootPath = "";
                // The install path comes from the local machine registry. When the key is absent
                // the path stays empty.
                RegistryKey pathKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\XRT\Common");
                if (pathKey != null)
                {
                    xrtRootPath = pathKey.GetValue("INSTALLPATH").ToString();
                    pathKey.Close();
                }

                // Add faclutative \ if not specified
                if (string.Compare(xrtRootPath.Substring(xrtRootPath.Length - 1, 1), @"\") != 0)
                {
                    xrtRootPath = xrtRootPath + @"\";
                }

                // Load XML file
                XPathDocument xmlDocModel = new XPathDocument(xrtRootPath + @"\dts_profilswidget.xml");
                m_objNavXmlWidget = xmlDocModel.CreateNavigator();
            }
        }

        // Destructor
        ~THDPART()
        {
            // Flushes pending Trace output, which the operations write through Trace.TraceError,
            // when the garbage collector finalizes an instance.
            Trace.Flush();
        }

        /// <summary>
        /// Get the country list from the Server
        /// </summary>
        /// <returns></returns>
        private List<DORTAREN.SERVEROBRLib.Cntry> m_GetCountryList()
        {
            var oCountry = new DORTAREN.SERVEROBRLib.Country();
            // The user's language code picks the value passed to GetCntryList. 0C gives 1036, 0A
            // gives 1034, and any other code gives 1033.
            return oCountry.GetCntryList(m_oLoggedUser.Lang == "0C" ? 1036 : m_oLoggedUser.Lang == "0A" ? 1034 : 1033);
        }  
               
        /// <summary>
        /// Get the product right and construct the condition that will be used in the sql query (used in all list related method)
        /// </summary>
        /// <param name="p_oLoggedUser">Logged user</param>
        /// <param name="p_sWidgetprofile">Widget profile</param>
        /// <returns>the query condition</returns>
        static public string m_OriginRights(UMAPIUser p_oLoggedUser, string p_sWidgetprofile)
        {
            // The returned fragment is placed right after a VPNAME column in SQL, so it always
            // starts with IN or NOT IN and is a complete clause.
            string l_strOriginRights = ""; // will be a condition in an sql query for ORIGIN

            // With SELFWORKING the user may see every origin not mapped to one of their profiles.
            // For example, profiles A and B give NOT IN (SELECT VPNAME FROM UM_PROFILES_ORIGIN
            // WHERE PROFILE_CODE IN (N'A',N'B')).
            if (p_sWidgetprofile == "SELFWORKING")
            {
                string sql_products = "";
                int iCount = ((UMAPIProfiles)p_oLoggedUser.Profiles).Count;
                for (int i = 0; i < iCount; i++)
                {
                    if (i != 0)
                        sql_products += ",";
                    sql_products += "N'" + ((UMAPIProfile)((UMAPIProfiles)p_oLoggedUser.Profiles)[i]).Code + "'";
                }

                // With no profiles the IN list would be empty, which SQL does not accept, so N''
                // is used instead and the subquery is built with that single value.
                l_strOriginRights = string.Format(" NOT IN (SELECT VPNAME FROM UM_PROFILES_ORIGIN WHERE PROFILE_CODE IN ({0})) ", iCount == 0 ? "N''" : sql_products);
            }
            else
            {
                // Any other profile limits the origin to exactly that value; for example, SXA
                // gives IN ('SXA').
                l_strOriginRights = " IN ('" + p_sWidgetprofile + "') ";
            }
            return l_strOriginRights;
        }

        /// <summary>
        /// Limiting store access to product part
        /// </summary>
        /// <param name="p_oLoggedUser">Logged user</param>
        /// <param name="p_sWidgetprofile">Widget profile</param>
        /// <param name="p_origin">Origin name</param>
        static public void m_CheckOrigin(UMAPIUser p_oLoggedUser, string p_sWidgetprofile, string p_origin)
        {
            // object variables
            ADODB.Connection l_objADOCn = new ADODB.Connection();
            ADODB.Command l_objADOCmd = new ADODB.Command();
            ADODB.Recordset l_objADORst = new ADODB.Recordset();

            try
            {
                // Opens its own connection from the user's connection string for this one check.
                // The finally block closes it if an exception left it open.
                l_objADOCn.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
                l_objADOCmd.ActiveConnection = l_objADOCn;

                //-----------------------------------------------------------------------------
                //check if the origin (store) is available on the product part on the widget
                //-----------------------------------------------------------------------------
                l_objADOCmd.CommandText = string.Format("SELECT VPNAME FROM DTSPAYPARTIES " +
                    "WHERE TYPE_PARTENAIRE = 1000 AND VPNAME = N'{0}' AND VPNAME {1} ",
                            p_origin.Replace("'", "''"),
                            m_OriginRights(p_oLoggedUser, p_sWidgetprofile));
                // Type.Missing fills the optional parameters argument of the ADO Execute call.
                object l_oRecordsAffected;
                object l_oParameters = Type.Missing;
                l_objADORst = l_objADOCmd.Execute(out l_oRecordsAffected, ref l_oParameters, -1);
                // An empty recordset means the origin is either not a type 1000 row of
                // DTSPAYPARTIES or not allowed by the rights condition. Both cases throw the same
                // message, which the calling operation turns into its Erreur.
                if (l_objADORst.EOF)
                    throw new Exception("Data permission error");

                // On success the connection is closed and the reference cleared, so the finally
                // block finds null and does nothing.
                l_objADOCmd = null;
                l_objADOCn.Close();
                l_objADOCn = null;
            }
            catch (Exception l_objError)
            {
                throw l_objError;
            }
            finally
            {
                if (l_objADOCn != null)
                {
                    if (l_objADOCn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                        l_objADOCn.Close();
                }
            }
        }

        /// <summary>
        /// Get the list
        /// </summary>
        /// <param name="p_oLoggedUser">Logged user</param>
        /// <param name="l_strOriginRights">Product right returned by THDPART.m_OriginRights() method</param>
        /// <returns>List of stores</returns>
        static public List<string> m_OriginList(UMAPIUser p_oLoggedUser, string l_strOriginRights)
        {
            // Returns the allowed origin names, trimmed and sorted ascending, for the products
            // filter of ThdPartList. The list is empty when no row matches.
            List<string> l_OriginsList = new List<string>();
            // object variables
            ADODB.Connection l_objADOCn = new ADODB.Connection();
            ADODB.Command l_objADOCmd = new ADODB.Command();
            ADODB.Recordset l_objADORst = new ADODB.Recordset();

            try
            {
                l_objADOCn.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
                l_objADOCmd.ActiveConnection = l_objADOCn;

                //-----------------------------
                //get the origins (store)
                //-----------------------------
                l_objADOCmd.CommandText = string.Format(
                    "SELECT VPNAME FROM DTSPAYPARTIES " +
                    "WHERE TYPE_PARTENAIRE = 1000 AND VPNAME {0} ORDER BY VPNAME ASC",
                    l_strOriginRights);

                object l_oRecordsAffected;
                object l_oParameters = Type.Missing;
                l_objADORst = l_objADOCmd.Execute(out l_oRecordsAffected, ref l_oParameters, -1);
                while (!l_objADORst.EOF)
                {
                    // Values are trimmed before being added, so trailing spaces from the column do
                    // not reach clients.
                    l_OriginsList.Add(l_objADORst["VPNAME"].Trim());
                    l_objADORst.MoveNext();
                }

                l_objADOCmd = null;
                l_objADOCn.Close();
                l_objADOCn = null;
            }
            catch (Exception l_objError)
            {
                // This method closes an open connection in the catch block, then rethrows, instead
                // of using a finally block as m_CheckOrigin does.
                if (l_objADOCn != null)
                {
                    if (l_objADOCn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                        l_objADOCn.Close();
                }
                throw l_objError;
            }
            return l_OriginsList;
        }

        /// <summary>
        /// Get the Third parties list
        /// </summary>
        /// <param name="p_oLoggedUser">Logged user</param>
        /// <param name="l_strOriginRights">Product right returned by THDPART.m_OriginRights() method</param>
        /// <param name="p_oReq">THDPART.ThdPartListReq object containing pagination information</param>
        /// <param name="l_oRep">THDPART.ThdPartListRep object for the result</param>
        /// <param name="p_bDebug">Debug mode</param>
        static public void m_ThdPartList(
            UMAPIUser p_oLoggedUser,
            string l_strOriginRights,
            ThdPartListReq p_oReq,
            ref ThdPartListRep l_oRep,
            bool p_bDebug)
        {
            // default sql type
            short sql_type = 2; // FCS.FcsIntegrationLayer.SQL_PROVIDER_OLEDB

            // The sql type and connection string tell the BENEFICIARY component how to reach the
            // database. Value 2 is kept for Oracle connections and 1 is used otherwise, as the
            // trailing comments name.
            DTSPAYMENT.BENEFICIARY l_objBenef = new DTSPAYMENT.BENEFICIARY();
            if (!p_oLoggedUser.IsOracleConnection())
                sql_type = 1; // FCS.FcsIntegrationLayer.SQL_PROVIDER_ADONET

            l_objBenef.DsnFiType = sql_type;
            l_objBenef.DsnFi = p_oLoggedUser.ActiveConnection;
            // The component writes stack traces only when Debug is off.
            l_objBenef.WriteStackTrace = !p_bDebug;

            // parameters filter condition
            string whereClause = string.Format(@"WHERE VPNAME {0}", l_strOriginRights);
            // A missing filter is replaced by an empty one, so each test below sees null fields
            // and adds nothing. With no filter at all, the WHERE clause holds only the origin
            // condition.
            if (p_oReq.filter == null)
                p_oReq.filter = new ThdPartListFilter();
            if (p_oReq.filter.searchlabel != null)
            {
                // Text filters match anywhere in the column through LIKE %value%. Single quotes
                // are doubled so the value stays inside the N'...' literal; for example,
                // searchlabel O'Neil becomes LIKE N'%O''Neil%'.
                whereClause += string.Format(@" AND BENEF_LABEL LIKE N'%{0}%'", p_oReq.filter.searchlabel.Replace("'", "''"));
            }
            if (p_oReq.filter.searchname != null)
            {
                whereClause += string.Format(@" AND BENEF_NAME LIKE N'%{0}%'", p_oReq.filter.searchname.Replace("'", "''"));
            }
            if (p_oReq.filter.searchrib != null)
            {
                // A local account search matches the main account column or any extra account row
                // in DTSPAYBENEFCPTE with the same third party name and origin.
                whereClause += string.Format(@" AND (BENEF_RIB LIKE N'%{0}%' OR EXISTS (SELECT 1 FROM DTSPAYBENEFCPTE CPT WHERE CPT.BENEF_NAME = DTSPAYBENEF.BENEF_NAME AND CPT.VPNAME = DTSPAYBENEF.VPNAME AND CPT.BENEF_RIB LIKE N'%{0}%'))", p_oReq.filter.searchrib.Replace("'", "''"));
            }
            if (p_oReq.filter.searchcountry != null)
            {
                whereClause += string.Format(@" AND BENEF_COUNTRY = N'{0}'", p_oReq.filter.searchcountry.Replace("'", "''"));
            }
            if (p_oReq.filter.searchbankcountry != null)
            {
                whereClause += string.Format(@" AND BENEF_BANK_COUNTRY = N'{0}'", p_oReq.filter.searchbankcountry.Replace("'", "''"));
            }
            // The list type, body type and source filters are written without quotes, so single
            // quotes are removed rather than doubled. The request class limits these fields to
            // short digit codes.
            if (p_oReq.filter.searchtypelist != null)
            {
                whereClause += string.Format(@" AND BENEF_TYPELIST = {0}", p_oReq.filter.searchtypelist.Replace("'", ""));
            }
            if (p_oReq.filter.searchtype != null)
            {
                whereClause += string.Format(@" AND BENEF_BODYTYPE = {0}", p_oReq.filter.searchtype.Replace("'", ""));
            }
            if (p_oReq.filter.searchsource != null)
            {
                whereClause += string.Format(@" AND SOURCE = {0}", p_oReq.filter.searchsource.Replace("'", ""));
            }
            if (p_oReq.filter.searchproduct != null)
            {
                // Narrows the result to one origin on top of the rights condition; a row must
                // satisfy both to appear.
                whereClause += string.Format(@" AND VPNAME = N'{0}'", p_oReq.filter.searchproduct.Replace("'", "''"));
            }

            // sort
            p_oReq.sortedColumn = p_oReq.sortedColumn.ToUpper();
            // The column name is upper-cased and, except for SOURCE, prefixed with BENEF_. For
            // example, sortedColumn label with sortOrder DESC gives BENEF_LABEL DESC, while source
            // with the default order gives SOURCE ASC.
            string orderClause = (p_oReq.sortedColumn == "SOURCE" ? "" : "BENEF_") + p_oReq.sortedColumn + " " + p_oReq.sortOrder;


            // Paging values are passed as strings, and the component does the paging. It returns
            // JSON holding a pagination block and one page of third parties.
            string l_strResultat = l_objBenef.LstBenef(p_oReq.currentPage.ToString(), p_oReq.pageSize.ToString(), whereClause, orderClause);

            JavaScriptSerializer jsTest = new JavaScriptSerializer();
            // JavaScriptSerializer binds the JSON fields to ThdPartListStream, Pagination and
            // ThdPart by name.
            ThdPartListStream oStruct = jsTest.Deserialize<ThdPartListStream>(l_strResultat);

            l_oRep.identities = oStruct.beneflist;
            // totalRecords is the count of all matching rows reported by the component, not the
            // size of the returned page. A missing or non-numeric numelmt makes int.Parse throw,
            // and ThdPartList reports that in error.
            l_oRep.totalRecords = int.Parse(oStruct.pagination.numelmt);
        } // End of m_ThdPartList

        /// <summary>
        ///  method to retrieve product, countries, and third party list
        /// </summary>
        /// <param name="p_oReq">Input parameters, contains data filter, sorting column and order, page size and page number.</param>
        /// <returns>list of stores, list of countries and third parties list with data corresponding to the data filter parameters.</returns>
        [SwaggerWcfTag("DTS - THDPART")]
        public ThdPartListRep ThdPartList(ThdPartListReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("ThdPartList method has been called");
            }

            // error starts with number 0 and an empty description. It changes only on a refused
            // right or a caught exception.
            ThdPartListRep l_oRep = new ThdPartListRep();
            l_oRep.error = new Erreur();

            try
            {
                // Check access to list (parent function)
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_LIST_ACCESS_))
                {
                    l_oRep.error.number = _RIGHT_LIST_ACCESS_;
                    l_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return l_oRep;
                }

                // The profile cached for this workgroup by the constructor selects the origin
                // condition used both for the filter list and for the query.
                l_oRep.widgetprofile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["THDPARTLIST"].Profile;
                // Products
                var l_strOriginRights = m_OriginRights(m_oLoggedUser, l_oRep.widgetprofile);

                if (p_oReq.bGetFiltersList)
                {
                    // With SELFWORKING the products list is read from the database. Otherwise it
                    // holds only the profile value, or is null when the widget model for that
                    // profile sets display/origin to false.
                    if (l_oRep.widgetprofile == "SELFWORKING")
                    {
                        l_oRep.products = m_OriginList(m_oLoggedUser, l_strOriginRights);
                    }
                    else
                    {
                        // When no model node exists for the profile, products is not assigned and
                        // stays null in the response, just as when display is off.
                        var l_objNavYesno = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'THDPARTLIST']/model[@m = '" + l_oRep.widgetprofile + "']");
                        if (l_objNavYesno != null)
                        {
                            // ToString on an XPathNavigator returns the node's text value, so this
                            // compares the element content with false.
                            if (l_objNavYesno.SelectSingleNode("display/origin").ToString() == "false")
                            {
                                l_oRep.products = null;
                            }
                            else
                            {
                                l_oRep.products = new List<string>();
                                l_oRep.products.Add(l_oRep.widgetprofile);
                            }
                        }                        
                    }

                    // The country list is fetched only when filter lists were requested, after the
                    // products list.
                    l_oRep.countries = m_GetCountryList();
                }

                // Runs whether or not filter lists were requested. The ref response receives
                // identities and totalRecords.
                m_ThdPartList(m_oLoggedUser, l_strOriginRights, p_oReq, ref l_oRep, Debug);
            }
            catch (Exception oException)
            {
                if (Debug)
                {
                    Console.WriteLine("ThdPartList error : HResult = [" + oException.HResult.ToString() + "] ,Message = [" + oException.Message + "], StackTrace = [" + oException.StackTrace + "]");
                }
                Trace.TraceError("ThdPartList error : HResult = [" + oException.HResult.ToString() + "] ,Message = [" + oException.Message + "], StackTrace = [" + oException.StackTrace + "]");
                // The exception's HResult and message go back to the client instead of
                // propagating, after being written to Trace.
                l_oRep.error.number = oException.HResult;
                l_oRep.error.description = oException.Message;
            }

            return l_oRep;
        }

        /// <summary>
        /// Get all information of third party
        /// </summary>
        /// <param name="p_oLoggedUser">Logged user</param>
        /// <param name="p_sWidgetProfile">Widget profile</param>
        /// <param name="p_oReq">Input parameters : third party code, product</param>
        /// <param name="l_oResp">Output result : all information of third party</param>
        /// <param name="p_bDebug">Debug mode</param>
        static public void m_ThdPartAllInfo(UMAPIUser p_oLoggedUser, string p_sWidgetProfile, ThdPartAllInfoReq p_oReq, ref ThdPartAllInfoRep l_oResp, bool p_bDebug)
        {
            // The origin check comes first, so a product outside the caller's rights throws before
            // the component is created.
            m_CheckOrigin(p_oLoggedUser, p_sWidgetProfile, p_oReq.product);

            // default sql type
            short sql_type = 2; // FCS.FcsIntegrationLayer.SQL_PROVIDER_OLEDB

            DTSPAYMENT.BENEFICIARY l_objBenef = new DTSPAYMENT.BENEFICIARY();
            if (!p_oLoggedUser.IsOracleConnection())
                sql_type = 1; // FCS.FcsIntegrationLayer.SQL_PROVIDER_ADONET

            l_objBenef.DsnFiType = sql_type;
            l_objBenef.DsnFi = p_oLoggedUser.ActiveConnection;
            // EntityName tells the component which origin the code belongs to. AllInfoBenef
            // returns the whole record as one string, which is placed unchanged in allinfo.
            l_objBenef.EntityName = p_oReq.product;
            l_objBenef.WriteStackTrace = !p_bDebug;

            l_oResp.allinfo = l_objBenef.AllInfoBenef(p_oReq.code);
        }

        /// <summary>
        /// Get all information of third party
        /// </summary>
        /// <param name="p_oReq">Input : third party code, product</param>
        /// <returns>Output ThdPartAllInfoRep, third party all information</returns>
        [SwaggerWcfTag("DTS - THDPART")]
        public ThdPartAllInfoRep ThdPartAllInfo(ThdPartAllInfoReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("ThdPartAllInfo method has been called");
            }

            ThdPartAllInfoRep l_oResp = new ThdPartAllInfoRep();
            l_oResp.error = new Erreur();

            try
            {
                // Check access to list (parent function)
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_LIST_EDIT_))
                {
                    l_oResp.error.number = _RIGHT_LIST_EDIT_;
                    l_oResp.error.description = _PERMISSION_ERROR_MSG_;
                    return l_oResp;
                }

                // Reading one third party requires the edit right, not the access right used by
                // ThdPartList.
                m_ThdPartAllInfo(m_oLoggedUser, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["THDPARTLIST"].Profile, p_oReq, ref l_oResp, Debug);
            }
            catch (Exception oException)
            {
                if (Debug)
                {
                    Console.WriteLine("ThdPartAllInfo error : HResult = [" + oException.HResult.ToString() + "] ,Message = [" + oException.Message + "], StackTrace = [" + oException.StackTrace + "]");
                }
                Trace.TraceError("ThdPartAllInfo error : HResult = [" + oException.HResult.ToString() + "] ,Message = [" + oException.Message + "], StackTrace = [" + oException.StackTrace + "]");
                l_oResp.error.number = oException.HResult;
                l_oResp.error.description = oException.Message;
            }
            return l_oResp;
        }

        /// <summary>
        /// Get list name
        /// </summary>
        /// <param name="p_sTypeList">Third parties list type</param>
        /// <returns>The name corresponding to the type</returns>
        static private String m_ListName(string p_sTypeList)
        {
            // Maps the list type to the name prefix used in console and trace messages. 0 gives an
            // empty prefix, 1 gives White, and any other value, including null, gives Black.
            switch (p_sTypeList)
            {
                case "0":
                    return "";
                case "1":
                    return "White";
                default:
                    return "Black";
            }
        }

        /// <summary>
        /// Get audit category
        /// </summary>
        /// <param name="p_sTypeList">Third parties list type</param>
        /// <returns>The audit category corresponding to the type</returns>
        static private UMAPIAudit.eAuditCategory m_LogCategory(string p_sTypeList)
        {
            // Follows the same rule as m_ListName, so any list type other than 0 or 1 is audited
            // in the blacklist category.
            switch (p_sTypeList)
            {
                case "0":
                    return UMAPIAudit.eAuditCategory.Audit_Category_Thdpartlist;
                case "1":
                    return UMAPIAudit.eAuditCategory.Audit_Category_Antifraude_whitelist;
                default:
                    return UMAPIAudit.eAuditCategory.Audit_Category_Antifraude_blacklist;
            }
        }

        /// <summary>
        /// Write in log an error message
        /// </summary>
        /// <param name="p_sTypeList">Third parties list type</param>
        /// <param name="p_oLoggedUser">Logged user</param>
        /// <param name="p_sLogMsg">Log message</param>
        static private void m_WriteLogError(string p_sTypeList, UMAPIUser p_oLoggedUser, string p_sLogMsg)
        {
            // Both log helpers write to the logged user's functional audit, in the category chosen
            // from the list type. They differ only in the state they record.
            p_oLoggedUser.FunctionalAudit.AddLog(m_LogCategory(p_sTypeList), UMAPIAudit.eAuditState.Audit_State_Error, p_sLogMsg);
        }

        /// <summary>
        /// Write in log an info message
        /// </summary>
        /// <param name="p_sTypeList">Third parties list type</param>
        /// <param name="p_oLoggedUser">Logged user</param>
        /// <param name="p_sLogMsg">Log message</param>
        static private void m_WriteLogInfo(string p_sTypeList, UMAPIUser p_oLoggedUser, string p_sLogMsg)
        {
            p_oLoggedUser.FunctionalAudit.AddLog(m_LogCategory(p_sTypeList), UMAPIAudit.eAuditState.Audit_State_Info, p_sLogMsg);
        }

        /// <summary>
        /// Authorize / Revoke / Delete process for Third parties
        /// </summary>
        /// <param name="p_sTypeList">Third parties list type</param>
        /// <param name="iPermission">Permission</param>
        /// <param name="p_sAction">Action</param>
        /// <param name="p_oLoggedUser">Logged user</param>
        /// <param name="p_iAuditLang">Language for log</param>
        /// <param name="p_sWidgetProfile">Widget profile</param>
        /// <param name="p_identitieslist">Third parties list</param>
        /// <param name="p_bDebug">Debug mode</param>
        static public Erreur m_ThdPartAction(
            string p_sTypeList,
            int iPermission,
            string p_sAction,
            UMAPIUser p_oLoggedUser,
            CultureInfo p_iAuditLang,
            string p_sWidgetProfile,
            List<ThdPartAllInfoReq> p_identitieslist,
            bool p_bDebug)
        {
            // Shared by authorize, revoke and delete. The public operations pass list type 0, and
            // the action name selects both the resource key and the component call.
            string l_sListName = m_ListName(p_sTypeList);
            if (Debug)
            {
                Console.WriteLine(l_sListName + "ThdPart" + p_sAction + " method has been called");
            }

            Erreur l_oError = new Erreur();

            // A null or empty list returns an untouched Erreur at once, with no right check, no
            // audit entry and no database work.
            if (p_identitieslist == null || p_identitieslist.Count == 0)
            {
                return l_oError;
            }
            // All entries go into one audit message; for example, two entries give CODE001 (SXA),
            // CODE002 (SXBE).
            string identitieslist = string.Join(", ", p_identitieslist.Select(id => id.code + " (" + id.product + ")"));

            string auditLogMessage;
            // For list type 0 the resource key is built from the action name, for example
            // Audit.Thdpartlist.AuthorizeId. White and black lists only tell Delete apart from any
            // other action.
            if (p_sTypeList == "0")
            {
                auditLogMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Thdpartlist." + p_sAction + "Id", p_iAuditLang), identitieslist);
            }
            else if (p_sTypeList == "1")
            {
                if (p_sAction == "Delete")
                {
                    auditLogMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Antifraude.Whitelist.Delete", p_iAuditLang), identitieslist);
                }
                else
                {
                    auditLogMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Antifraude.Whitelist.AddBlacklist", p_iAuditLang), identitieslist);
                }
            }
            else
            {
                if (p_sAction == "Delete")
                {
                    auditLogMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Antifraude.Blacklist.Delete", p_iAuditLang), identitieslist);
                }
                else
                {
                    auditLogMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Antifraude.Blacklist.AddWhitelist", p_iAuditLang), identitieslist);
                }
            }

            try
            {
                // Check access to list (parent function)
                if (!p_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)iPermission))
                {
                    // A refused right is still audited, as an error entry joining the action
                    // message and the permission text.
                    m_WriteLogError(p_sTypeList, p_oLoggedUser, string.Format("{0} : {1}", auditLogMessage, _PERMISSION_ERROR_MSG_));

                    l_oError.number = iPermission;
                    l_oError.description = _PERMISSION_ERROR_MSG_;
                    return l_oError;
                }

                // Check origins
                for (int i = 0; i < p_identitieslist.Count; i++)
                {
                    // Every entry's product must pass the origin check before anything changes.
                    // The first failure throws, and the whole batch is skipped.
                    m_CheckOrigin(p_oLoggedUser, p_sWidgetProfile, p_identitieslist[i].product);
                }

                // Need to tranform data to xml for calling the desired method
                var l_strXMLFile = m_GetXMLFromObject(p_identitieslist, "identitieslist").Replace("ThdPartAllInfoReq", "identity");

                // default sql type
                short sql_type = 2; // FCS.FcsIntegrationLayer.SQL_PROVIDER_OLEDB

                BENEFICIARY l_objBenef = new BENEFICIARY();
                if (!p_oLoggedUser.IsOracleConnection())
                    sql_type = 1; // FCS.FcsIntegrationLayer.SQL_PROVIDER_ADONET

                l_objBenef.DsnFiType = sql_type;
                l_objBenef.DsnFi = p_oLoggedUser.ActiveConnection;
                l_objBenef.WriteStackTrace = !p_bDebug;
                // The component runs as $SYSTEM$, while FullUser_Name records the calling user's
                // code.
                l_objBenef.UserName = "$SYSTEM$";
                l_objBenef.FullUser_Name = p_oLoggedUser.Code;

                // The password policy object supplies the FourEyesThdpartlist setting passed to
                // each component call below.
                PasswordPolicyWeb l_SDPPW = new UMAPILib.PasswordPolicyWeb(p_oLoggedUser);

                // Authorize passes code 1 and Revoke passes code 2 to MoveListBenef. Delete
                // removes entries of list type 0, and moves white or black list entries with code
                // 0.
                switch (p_sAction)
                {
                    case "Authorize":
                        // Authorize Third parties list
                        l_objBenef.MoveListBenef(l_strXMLFile, "1", l_SDPPW.FourEyesThdpartlist);
                        break;
                    case "Revoke":
                        // Revoke Third parties list
                        l_objBenef.MoveListBenef(l_strXMLFile, "2", l_SDPPW.FourEyesThdpartlist);
                        break;
                    case "Delete":
                        // Delete by Third parties list : Exploitation to delete, White / Black to move to Exploitation
                        if (p_sTypeList == "0")
                        {
                            l_objBenef.DeleteBenef(l_strXMLFile, l_SDPPW.FourEyesThdpartlist);
                        }
                        else
                        {
                            l_objBenef.MoveListBenef(l_strXMLFile, "0", l_SDPPW.FourEyesThdpartlist);
                        }
                        break;
                }

                // The info audit entry is written only after the component call returns without
                // throwing.
                m_WriteLogInfo(p_sTypeList, p_oLoggedUser, auditLogMessage);
            }
            catch (Exception oException)
            {
                // Failures after the audit message is built are audited as errors with the
                // exception message appended, then traced and returned in the Erreur.
                m_WriteLogError(p_sTypeList, p_oLoggedUser, string.Format("{0} : {1}", auditLogMessage, oException.Message));
                if (Debug)
                {
                    Console.WriteLine(l_sListName + "ThdPart" + p_sAction + " error : HResult = [" + oException.HResult.ToString() + "] ,Message = [" + oException.Message + "], StackTrace = [" + oException.StackTrace + "]");
                }
                Trace.TraceError(l_sListName + "ThdPart" + p_sAction + " error : HResult = [" + oException.HResult.ToString() + "] ,Message = [" + oException.Message + "], StackTrace = [" + oException.StackTrace + "]");
                l_oError.number = oException.HResult;
                l_oError.description = oException.Message;
            }
            return l_oError;
        }

        /// <summary>
        /// Authorize a record in Third parties list
        /// </summary>
        /// <param name="p_oReq">Array of one or several (for massive processing) ThdPartAllInfoReq objects for input parameters</param>
        /// <returns>Erreur object</returns>
        [SwaggerWcfTag("DTS - THDPART")]
        public ThdPartAuthorizeRep ThdPartAuthorize(ThdPartAuthorizeReq p_oReq)
        {
            ThdPartAuthorizeRep l_oRep = new ThdPartAuthorizeRep();
            // Passes the workgroup's cached profile and the authorize right. The Erreur returned
            // by the helper is the whole response.
            l_oRep.error = m_ThdPartAction(
                "0",
                _RIGHT_LIST_AUTHORIZE_,
                "Authorize",
                m_oLoggedUser,
                m_iAuditLang,
                m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["THDPARTLIST"].Profile,
                p_oReq.identitieslist,
                Debug
                );
            return l_oRep;
        }

        /// <summary>
        /// Revoke a record in Third parties list
        /// </summary>
        /// <param name="p_oReq">Array of one or several (for massive processing) ThdPartAllInfoReq objects for input parameters</param>
        /// <returns>Erreur object</returns>
        [SwaggerWcfTag("DTS - THDPART")]
        public ThdPartRevokeRep ThdPartRevoke(ThdPartRevokeReq p_oReq)
        {
            ThdPartRevokeRep l_oRep = new ThdPartRevokeRep();
            // Same flow as ThdPartAuthorize, with the revoke right and action name.
            l_oRep.error = m_ThdPartAction(
                "0",
                _RIGHT_LIST_REVOKE_,
                "Revoke",
                m_oLoggedUser,
                m_iAuditLang,
                m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["THDPARTLIST"].Profile,
                p_oReq.identitieslist,
                Debug
                );
            return l_oRep;
        }

        /// <summary>
        /// Delete a record in Third parties list
        /// </summary>
        /// <param name="p_oReq">Array of one or several (for massive processing) ThdPartAllInfoReq objects for input parameters</param>
        /// <returns>Erreur object</returns>
        [SwaggerWcfTag("DTS - THDPART")]
        public ThdPartDeleteRep ThdPartDelete(ThdPartDeleteReq p_oReq)
        {
            ThdPartDeleteRep l_oRep = new ThdPartDeleteRep();
            // Same flow again with the delete right. Because the list type is 0, the helper calls
            // DeleteBenef rather than moving entries.
            l_oRep.error = m_ThdPartAction(
                "0",
                _RIGHT_LIST_DELETE_,
                "Delete",
                m_oLoggedUser,
                m_iAuditLang,
                m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["THDPARTLIST"].Profile,
                p_oReq.identitieslist,
                Debug
            );
            return l_oRep;
        }

        /// <summary>
        /// Get XML from object
        /// </summary>
        /// <param name="p_oObjectToConvert">Object to convert</param>
        /// <param name="p_strRootXmlName">Root xml name</param>
        /// <returns>The XML string</returns>
        static private string m_GetXMLFromObject(object p_oObjectToConvert, string p_strRootXmlName)
        {
            // Serializes any object with XmlSerializer under the given root element name and
            // returns the stream content as UTF-8 text.
            string l_strResultat = "";
            MemoryStream objStream = new MemoryStream();
            XmlSerializer objSerializer = new XmlSerializer(p_oObjectToConvert.GetType(), new XmlRootAttribute(p_strRootXmlName));
            XmlTextWriter objTextWriter = new XmlTextWriter(objStream, Encoding.UTF8);
            // An empty prefix mapped to an empty namespace keeps the serializer from adding its
            // default xsi and xsd namespace declarations to the root.
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            try
            {
                // Empty NameSpace.
                ns.Add("", "");

                // Serialize.
                objSerializer.Serialize(objTextWriter, p_oObjectToConvert, ns);
                // The stream is read after Serialize returns and decoded with the same UTF-8
                // encoding the writer used.
                l_strResultat = Encoding.UTF8.GetString(objStream.ToArray());
            }
            catch (Exception oError)
            {
                throw oError;
            }
            finally
            {
                // The stream and the writer are both closed in finally, whether or not
                // serialization threw.
                if (objStream != null)
                {
                    objStream.Close();
                    objStream.Dispose();
                }
                if (objTextWriter != null)
                {
                    objTextWriter.Close();
                    objTextWriter.Dispose();
                }
            }

            return l_strResultat;
        }

        /// <summary>
        /// Convert to specific other other_identifier_type
        /// </summary>
        /// <param name="p_strIntCode">initial other_identifier_type</param>
        /// <returns>Converted other_identifier_type</returns>
        static private string m_ConvertOtherType(string p_strIntCode)
        {
            // Translates the numeric identifier types accepted in requests into the code strings
            // sent to the component; for example, 5 becomes SIREN and 48 becomes VATNUMBER. Any
            // value not listed, including null, becomes an empty string.
            string l_strExtCode = "";
            switch (p_strIntCode)
            {
                case "1":
                    l_strExtCode = "BE"; // Belgium_National_Register_Number
                    break;
                case "2":
                    l_strExtCode = "DUNS"; // Dunn_Brandstreet
                    break;
                case "3":
                    l_strExtCode = "GB"; // GB_client_Number
                    break;
                case "4":
                    l_strExtCode = "ISO"; // ISO_Ref_Dossier
                    break;
                case "5":
                    l_strExtCode = "SIREN"; // SIREN_FR
                    break;
                case "6":
                    l_strExtCode = "ZZZ"; // TVA_Client
                    break;
                case "7":
                    l_strExtCode = "NIF"; // SPL_Client_ES
                    break;
                case "8":
                    l_strExtCode = "ABA"; // United_States_ABA
                    break;
                case "9":
                    l_strExtCode = "CHIPS"; // United_States_CHIPS_number
                    break;
                case "10":
                    l_strExtCode = "CHAPS"; // United_Kingdom_CRESTCODE
                    break;
                case "11":
                    l_strExtCode = "OTHER"; // External_Identification
                    break;
                case "15":
                    l_strExtCode = "SIA"; // Codice_ABI_Italie
                    break;
                case "16":
                    l_strExtCode = "ABI"; // Codice_SIA_Italie
                    break;
                case "17":
                    l_strExtCode = "MATRICOLA"; // Registro_Delle_Imprese_Italie
                    break;
                case "18":
                    l_strExtCode = "CODFISCALE"; // Fiscal_Code_Italie
                    break;
                case "19":
                    l_strExtCode = "CODCLIENTE"; // Codice_Cliente
                    break;
                case "20":
                    l_strExtCode = "CODFORNITORE"; // Codice_Fornitore
                    break;
                case "21":
                    l_strExtCode = "NIE"; // Foreigner_identity_number_ES
                    break;
                case "35":
                    l_strExtCode = "BEI"; // BUESINESS_EU_Identifier
                    break;
                case "36":
                    l_strExtCode = "IBEI"; // INDIVIDUAL_EU_IDENTIFIER
                    break;
                case "47":
                    l_strExtCode = "CUC"; // COMMON_US_Customer_Identifier
                    break;
                case "48":
                    l_strExtCode = "VATNUMBER"; // Tax number VAT number
                    break;
                case "49":
                    l_strExtCode = "TAXCODE"; // Tax number Tax code
                    break;
            }

            return l_strExtCode;
        }

        /// <summary>
        /// Create a third party in a specific list : manual entry
        /// Authorized only for exploitation entry ($SYSTEM$)
        /// </summary>
        /// <param name="p_sTypeList">Third parties list type</param>
        /// <param name="iPermission">Permission</param>
        /// <param name="p_oLoggedUser">Logged user</param>
        /// <param name="p_iAuditLang">Language for log</param>
        /// <param name="p_sWidgetProfile">Widget profile</param>
        /// <param name="p_oReq">Third party</param>
        /// <param name="p_bDebug">Debug mode</param>
        static public Erreur m_ThdPartCreate(
            string p_sTypeList,
            int iPermission,
            UMAPIUser p_oLoggedUser,
            CultureInfo p_iAuditLang,
            string p_sWidgetProfile,
            ThdPartCreateReq p_oReq,
            bool p_bDebug)
        {
            string l_sListName = m_ListName(p_sTypeList);
            if (Debug)
            {
                Console.WriteLine(l_sListName + "ThdPartCreate method has been called");
            }

            Erreur l_oError = new Erreur();

            string auditLogMessage;
            if (p_sTypeList == "0")
            {
                // The audit message is built before the try block from identification_code and
                // product, so beneficiary and its identification must be present for the call to
                // reach the permission check.
                auditLogMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Thdpartlist.CreateManualId", p_iAuditLang), p_oReq.beneficiary.identification.identification_code, p_oReq.product);
            }
            else if (p_sTypeList == "1")
            {
                auditLogMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Antifraude.Whitelist.Create", p_iAuditLang), p_oReq.beneficiary.identification.identification_code, p_oReq.product);
            }
            else
            {
                auditLogMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Antifraude.Blacklist.Create", p_iAuditLang), p_oReq.beneficiary.identification.identification_code, p_oReq.product);
            }

            try
            {
                // Check access to list (parent function)
                if (!p_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)iPermission))
                {
                    // A refused right is audited as an error, as in the batch actions, before the
                    // permission Erreur is returned.
                    m_WriteLogError(p_sTypeList, p_oLoggedUser, string.Format("{0} : {1}", auditLogMessage, _PERMISSION_ERROR_MSG_));
                    l_oError.number = iPermission;
                    l_oError.description = _PERMISSION_ERROR_MSG_;
                    return l_oError;
                }
                //-------------------------------------------------
                // Filter on the authorized store (store)
                m_CheckOrigin(p_oLoggedUser, p_sWidgetProfile, p_oReq.product);
                //-------------------------------------------------

                int iWithoutErr = 0;
                // The counters receive the component's created, modified and error counts by ref,
                // but this method does not return them.
                int iNbOfCrea = 0;
                int iNbOfMod = 0;

                List<beneficiary> l_oBensList = new List<beneficiary>();

                // The identifier type is converted in place on the request object before
                // serialization, so the XML carries the code string instead of the number.
                p_oReq.beneficiary.identification.other_identifier_type = m_ConvertOtherType(p_oReq.beneficiary.identification.other_identifier_type);

                l_oBensList.Add(p_oReq.beneficiary);
                // Even one record is wrapped in a list, which gives a beneficiary_list root
                // holding a single beneficiary element.
                var l_strXML = m_GetXMLFromObject(l_oBensList, "beneficiary_list");

                // default sql type
                short sql_type = 2; // FCS.FcsIntegrationLayer.SQL_PROVIDER_OLEDB

                BENEFICIARY l_objBenef = new BENEFICIARY();
                if (!p_oLoggedUser.IsOracleConnection())
                    sql_type = 1; // FCS.FcsIntegrationLayer.SQL_PROVIDER_ADONET

                l_objBenef.DsnFiType = sql_type;
                l_objBenef.DsnFi = p_oLoggedUser.ActiveConnection;
                // EntityName is the origin just checked by m_CheckOrigin.
                l_objBenef.EntityName = p_oReq.product;
                l_objBenef.UserName = "$SYSTEM$";
                l_objBenef.FullUser_Name = p_oLoggedUser.Code;
                l_objBenef.WriteStackTrace = !p_bDebug;

                PasswordPolicyWeb l_SDPPW = new UMAPILib.PasswordPolicyWeb(p_oLoggedUser);
                // Create and update differ only in their resource keys and in calling CreateBenef
                // or UpdateBenef.
                l_objBenef.CreateBenef(l_strXML, ref iWithoutErr, ref iNbOfCrea, ref iNbOfMod, l_SDPPW.FourEyesThdpartlist);
                m_WriteLogInfo(p_sTypeList, p_oLoggedUser, auditLogMessage);
            }
            catch (Exception oException)
            {
                m_WriteLogError(p_sTypeList, p_oLoggedUser, string.Format("{0} : {1}", auditLogMessage, oException.Message));
                if (Debug)
                {
                    Console.WriteLine(l_sListName + "ThdPartCreate error : HResult = [" + oException.HResult.ToString() + "] ,Message = [" + oException.Message + "], StackTrace = [" + oException.StackTrace + "]");
                }
                Trace.TraceError(l_sListName + "ThdPartCreate error : HResult = [" + oException.HResult.ToString() + "] ,Message = [" + oException.Message + "], StackTrace = [" + oException.StackTrace + "]");
                l_oError.number = oException.HResult;
                l_oError.description = oException.Message;
            }
            return l_oError;
        }

        /// <summary>
        /// Create a third party in Third parties list
        /// </summary>
        /// <param name="p_oReq">ThdPartCreateReq object with third party information</param>
        /// <returns>Erreur object</returns>
        [SwaggerWcfTag("DTS - THDPART")]
        public ThdPartCreateRep ThdPartCreate(ThdPartCreateReq p_oReq)
        {
            ThdPartCreateRep l_oRep = new ThdPartCreateRep();
            // Creates the record in list type 0 under the create right. The helper's Erreur is the
            // whole response.
            l_oRep.error = m_ThdPartCreate(
                "0",
                _RIGHT_LIST_CREATE_,
                m_oLoggedUser,
                m_iAuditLang,
                m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["THDPARTLIST"].Profile,
                p_oReq,
                Debug);
            return l_oRep;
        }

        /// <summary>
        /// Update a specific list : manual entry
        /// Authorized only for exploitation entry ($SYSTEM$)
        /// </summary>
        /// <param name="p_sTypeList">Third parties list type</param>
        /// <param name="iPermission">Permission</param>
        /// <param name="p_oLoggedUser">Logged user</param>
        /// <param name="p_iAuditLang">Language for log</param>
        /// <param name="p_sWidgetProfile">Widget profile</param>
        /// <param name="p_oReq">Third parties list</param>
        /// <param name="p_bDebug">Debug mode</param>
        static public Erreur m_ThdPartUpdate(
            string p_sTypeList,
            int iPermission,
            UMAPIUser p_oLoggedUser,
            CultureInfo p_iAuditLang,
            string p_sWidgetProfile,
            ThdPartUpdateReq p_oReq,
            bool p_bDebug)
        {
            string l_sListName = m_ListName(p_sTypeList);
            if (Debug)
            {
                Console.WriteLine(l_sListName + "ThdPartUpdate method has been called");
            }

            Erreur l_oError = new Erreur();

            string auditLogMessage;
            if (p_sTypeList == "0")
            {
                auditLogMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Thdpartlist.UpdateManualId", p_iAuditLang), p_oReq.beneficiary.identification.identification_code, p_oReq.product);
            }
            else if (p_sTypeList == "1")
            {
                auditLogMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Antifraude.Whitelist.Update", p_iAuditLang), p_oReq.beneficiary.identification.identification_code, p_oReq.product);
            }
            else
            {
                auditLogMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Antifraude.Blacklist.Update", p_iAuditLang), p_oReq.beneficiary.identification.identification_code, p_oReq.product);
            }

            try
            {
                // Check access to list (parent function)
                if (!p_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)iPermission))
                {
                    m_WriteLogError(p_sTypeList, p_oLoggedUser, string.Format("{0} : {1}", auditLogMessage, _PERMISSION_ERROR_MSG_));
                    l_oError.number = iPermission;
                    l_oError.description = _PERMISSION_ERROR_MSG_;
                    return l_oError;
                }

                //-------------------------------------------------
                // Filter on the authorized store (partie produit)
                m_CheckOrigin(p_oLoggedUser, p_sWidgetProfile, p_oReq.product);
                //-------------------------------------------------

                int iWithoutErr = 0;
                int iNbOfCrea = 0;
                int iNbOfMod = 0;

                List<beneficiary> l_oBensList = new List<beneficiary>();
                // As in create, the conversion changes the request object before it is serialized.
                p_oReq.beneficiary.identification.other_identifier_type = m_ConvertOtherType(p_oReq.beneficiary.identification.other_identifier_type);
                l_oBensList.Add(p_oReq.beneficiary);
                var l_strXML = m_GetXMLFromObject(l_oBensList, "beneficiary_list");

                // default sql type
                short sql_type = 2; // FCS.FcsIntegrationLayer.SQL_PROVIDER_OLEDB

                BENEFICIARY l_objBenef = new BENEFICIARY();
                if (!p_oLoggedUser.IsOracleConnection())
                    sql_type = 1; // FCS.FcsIntegrationLayer.SQL_PROVIDER_ADONET

                l_objBenef.DsnFiType = sql_type;
                l_objBenef.DsnFi = p_oLoggedUser.ActiveConnection;
                l_objBenef.EntityName = p_oReq.product;
                l_objBenef.UserName = "$SYSTEM$";
                l_objBenef.FullUser_Name = p_oLoggedUser.Code;
                l_objBenef.WriteStackTrace = !p_bDebug;

                PasswordPolicyWeb l_SDPPW = new UMAPILib.PasswordPolicyWeb(p_oLoggedUser);
                // UpdateBenef takes the same XML shape, counters and four-eyes setting as
                // CreateBenef.
                l_objBenef.UpdateBenef(l_strXML, ref iWithoutErr, ref iNbOfCrea, ref iNbOfMod, l_SDPPW.FourEyesThdpartlist);
                m_WriteLogInfo(p_sTypeList, p_oLoggedUser, auditLogMessage);
            }
            catch (Exception oException)
            {
                m_WriteLogError(p_sTypeList, p_oLoggedUser, string.Format("{0} : {1}", auditLogMessage, oException.Message));
                if (Debug)
                {
                    Console.WriteLine(l_sListName + "ThdPartUpdate error : HResult = [" + oException.HResult.ToString() + "] ,Message = [" + oException.Message + "], StackTrace = [" + oException.StackTrace + "]");
                }
                Trace.TraceError(l_sListName + "ThdPartUpdate error : HResult = [" + oException.HResult.ToString() + "] ,Message = [" + oException.Message + "], StackTrace = [" + oException.StackTrace + "]");
                l_oError.number = oException.HResult;
                l_oError.description = oException.Message;
            }
            return l_oError;
        }

        /// <summary>
        /// Update a third party in Third parties list
        /// </summary>
        /// <param name="p_oReq">ThdPartUpdateReq object with third party information</param>
        /// <returns>Erreur object</returns>
        [SwaggerWcfTag("DTS - THDPART")]
        public ThdPartUpdateRep ThdPartUpdate(ThdPartUpdateReq p_oReq)
        {
            ThdPartUpdateRep l_oRep = new ThdPartUpdateRep();
            l_oRep.error = m_ThdPartUpdate(
                "0",
                _RIGHT_LIST_UPDATE_,
                m_oLoggedUser,
                m_iAuditLang,
                m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["THDPARTLIST"].Profile,
                p_oReq,
                Debug);
            return l_oRep;
        }

        /// <summary>
        /// Import third party list
        /// </summary>
        /// <param name="p_sTypeList">Third parties list type</param>
        /// <param name="iPermission">Permission</param>
        /// <param name="p_oLoggedUser">Logged user</param>
        /// <param name="p_iAuditLang">Language for log</param>
        /// <param name="p_sWidgetProfile">Widget profile</param>
        /// <param name="p_oReq">Third parties list</param>
        /// <param name="p_bDebug">Debug mode</param>
        /// <returns>ThdPartImportRep object</returns>
        static public ThdPartImportRep m_ThdPartImport(
            string p_sTypeList,
            int iPermission,
            UMAPIUser p_oLoggedUser,
            CultureInfo p_iAuditLang,
            string p_sWidgetProfile,
            ThdPartImportReq p_oReq,
            bool p_bDebug)
        {
            string l_sListName = m_ListName(p_sTypeList);
            if (Debug)
            {
                Console.WriteLine(l_sListName + "ThdPartImport method has been called");
            }

            // The counters start at zero and change only if ImportBenef returns. The response
            // carries them together with the error.
            ThdPartImportRep l_oRep = new ThdPartImportRep();
            l_oRep.iNbOfCrea = 0;
            l_oRep.iNbOfMod = 0;

            l_oRep.error = new Erreur();

            string auditLogMessage;
            if (p_sTypeList == "0")
            {
                // This message names only the product and is used for error entries. A successful
                // import is logged with a separate message that includes the counts.
                auditLogMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Thdpartlist.ImportId", p_iAuditLang), p_oReq.product);
            }
            else if (p_sTypeList == "1")
            {
                auditLogMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Antifraude.Whitelist.Import", p_iAuditLang), p_oReq.product);
            }
            else
            {
                auditLogMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Antifraude.Blacklist.Import", p_iAuditLang), p_oReq.product); ;
            }

            try
            {
                // Check access to list (parent function)
                if (!p_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)iPermission))
                {
                    m_WriteLogError(p_sTypeList, p_oLoggedUser, string.Format("{0} : {1}", auditLogMessage, _PERMISSION_ERROR_MSG_));
                    l_oRep.error.number = iPermission;
                    l_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return l_oRep;
                }

                //-------------------------------------------------
                // Filter on the authorized store (partie produit)
                m_CheckOrigin(p_oLoggedUser, p_sWidgetProfile, p_oReq.product);
                //-------------------------------------------------

                p_oReq.beneficiary_list.ForEach(b =>
                {
                    // Every imported beneficiary gets the target list type and a converted
                    // identifier type, replacing any typelist sent by the client. A null
                    // beneficiary_list or identification throws here, and the exception is
                    // reported in error.
                    b.identification.other_identifier_type = m_ConvertOtherType(b.identification.other_identifier_type);
                    b.identification.typelist = p_sTypeList;
                });

                var withoutErr = 0;
                // default sql type
                short sql_type = 2; // FCS.FcsIntegrationLayer.SQL_PROVIDER_OLEDB

                BENEFICIARY l_objBenef = new BENEFICIARY();
                if (!p_oLoggedUser.IsOracleConnection())
                    sql_type = 1; // FCS.FcsIntegrationLayer.SQL_PROVIDER_ADONET

                l_objBenef.DsnFiType = sql_type;
                l_objBenef.DsnFi = p_oLoggedUser.ActiveConnection;
                l_objBenef.EntityName = p_oReq.product;
                l_objBenef.UserName = "$SYSTEM$";
                l_objBenef.FullUser_Name = p_oLoggedUser.Code;
                l_objBenef.WriteStackTrace = !p_bDebug;

                PasswordPolicyWeb l_SDPPW = new UMAPILib.PasswordPolicyWeb(p_oLoggedUser);

                // The XML reaches the component as a file. A temp file is created, filled with the
                // serialized list, and deleted in finally even when ImportBenef throws.
                var tmpFile = Path.GetTempFileName();
                try
                {
                    var xmlString = m_GetXMLFromObject(p_oReq.beneficiary_list, "beneficiary_list");
                    File.WriteAllText(tmpFile, xmlString);

                    // ImportBenef writes the created and modified counts straight into the
                    // response fields through ref.
                    l_objBenef.ImportBenef(ref l_oRep.iNbOfCrea, ref l_oRep.iNbOfMod, ref withoutErr, tmpFile, l_SDPPW.FourEyesThdpartlist);
                }
                finally
                {
                    File.Delete(tmpFile);
                }

                // For example, product SXA with 3 created and 2 modified passes SXA, 3 and 2 to
                // the success resource as format arguments 0 to 2.
                string auditSuccessLogMessage;
                if (p_sTypeList == "0")
                {
                    auditSuccessLogMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Thdpartlist.ImportSuccessId", p_iAuditLang), p_oReq.product, l_oRep.iNbOfCrea, l_oRep.iNbOfMod);
                }
                else if (p_sTypeList == "1")
                {
                    auditSuccessLogMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Antifraude.Whitelist.ImportSuccess", p_iAuditLang), p_oReq.product, l_oRep.iNbOfCrea, l_oRep.iNbOfMod);
                }
                else
                {
                    auditSuccessLogMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Antifraude.Blacklist.ImportSuccess", p_iAuditLang), p_oReq.product, l_oRep.iNbOfCrea, l_oRep.iNbOfMod);
                }
                m_WriteLogInfo(p_sTypeList, p_oLoggedUser, auditSuccessLogMessage);
            }
            catch (Exception oException)
            {
                m_WriteLogError(p_sTypeList, p_oLoggedUser, string.Format("{0} : {1}", auditLogMessage, oException.Message));
                if (Debug)
                {
                    Console.WriteLine(l_sListName + "ThdPartImport error : HResult = [" + oException.HResult.ToString() + "] ,Message = [" + oException.Message + "], StackTrace = [" + oException.StackTrace + "]");
                }
                Trace.TraceError(l_sListName + "ThdPartImport error : HResult = [" + oException.HResult.ToString() + "] ,Message = [" + oException.Message + "], StackTrace = [" + oException.StackTrace + "]");
                l_oRep.error.number = oException.HResult;
                l_oRep.error.description = oException.Message;
            }
            return l_oRep;
        }

        /// <summary>
        /// Import third party list
        /// </summary>
        /// <param name="p_oReq">Input, list of Third party to import</param>
        /// <returns>Output ThdPartImportRep object</returns>
        [SwaggerWcfTag("DTS - THDPART")]
        public ThdPartImportRep ThdPartImport(ThdPartImportReq p_oReq)
        {
            // Imports into list type 0 under the import right; the helper's response is returned
            // as is.
            ThdPartImportRep l_oRep = m_ThdPartImport(
                "0",
                _RIGHT_LIST_IMPORT_,
                m_oLoggedUser,
                m_iAuditLang,
                m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["THDPARTLIST"].Profile,
                p_oReq,
                Debug);
            return l_oRep;
        }

        /// <summary>
        /// Get information if copyrights is available
        /// </summary>
        /// <param name="p_oReq">Widget name. Authorized value : THDPARTLIST</param>
        /// <returns>Object ThdPartCopyrightsGetRep, information of copyrights</returns>
        [SwaggerWcfTag("DTS - THDPART")]
        public ThdPartCopyrightsGetRep ThdPartCopyrightsGet(ThdPartCopyrightsGetReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("ThdPartCopyrightsGet method has been called");
            }
            ThdPartCopyrightsGetRep l_oRep = new ThdPartCopyrightsGetRep();
            l_oRep.error = new Erreur();

            try
            {
                // The widget name is the key into the workgroup's cached widget entries. A name
                // that is not cached throws KeyNotFoundException, which is returned in error.
                var l_strWidgetprofile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[p_oReq.widget].Profile;

                if (l_strWidgetprofile != "SELFWORKING")
                {
                    // Both the widget name and the profile go into the XPath to find the model
                    // node for that pair.
                    var l_objNavYesno = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = '" + p_oReq.widget + "']/model[@m = '" + l_strWidgetprofile + "']");
                    if (l_objNavYesno != null)
                    {
                        if (l_objNavYesno.SelectSingleNode("display/copyrights").ToString() == "false")
                        {
                            l_oRep.copyrights = false;
                        }
                    }
                }
            }
            catch (Exception oException)
            {
                l_oRep.error.number = oException.HResult;
                l_oRep.error.description = oException.Message;
                if (Debug)
                {
                    Console.WriteLine("ThdPartCopyrightsGet error : HResult = [" + oException.HResult.ToString() + "] ,Message = [" + oException.Message + "], StackTrace = [" + oException.StackTrace + "]");
                }
                // Errors here are written to the console in debug mode only, not to Trace.
                return l_oRep;
            }
            
            return l_oRep;
        }

        // Default widget model per tenant
        private class defaultwidgetmodel
        {
            /// <summary>
            /// Bound from the DefaultWidgetModel JSON. tenant is matched against the workgroup,
            /// model becomes the profile, and initcatalog becomes the catalog.
            /// </summary>
            public string tenant { get; set; }
            public string model { get; set; }
            public string initcatalog { get; set; }
        }

        // List of default widget models
        private class WidgetDefaultModelList
        {
            /// <summary>
            /// The property name matches the JSON array key, which JavaScriptSerializer needs to
            /// fill it.
            /// </summary>
            public List<defaultwidgetmodel> defaultwidgetmodel { get; set; }
        }

        // Widget information
        private class WidgetInfos
        {
            /// <summary>
            /// Profile selects the origin condition and the widget model node. InitCatalog holds
            /// the schema prefix or configured catalog worked out in the constructor.
            /// </summary>
            public string Profile { get; set; }
            public string InitCatalog { get; set; }
        }

        // Widgets information for a workgroup
        private class WidgetInfo
        {
            /// <summary>
            /// Keyed by widget name, such as THDPARTLIST.
            /// </summary>
            public Dictionary<string, WidgetInfos> DicoWidgetInfos { get; set; }
        }

        /// <summary>
        /// Error carrier of each response. Number 0 with an empty description means success;
        /// otherwise number is either the missing right or the exception's HResult.
        /// </summary>
        public class Erreur
        {
            public int number;
            public string description = "";
        }

        /// <summary>
        /// Filled from the pagination block of the component's JSON, where every value arrives as a
        /// string. Only numelmt is read, to set totalRecords.
        /// </summary>
        public class Pagination
        {
            public string pagesize;
            public string numelmt;
            public string maxpages;
            public string currentpage;
        }

        /// <summary>
        /// One row of the component's list result; field names match its JSON keys so the
        /// serializer can bind them.
        /// </summary>
        public class ThdPart
        {
            public string benef_name;
            public string benef_label;
            public string benef_bodytype;
            public string benef_country;
            public string benef_bank_country;
            public string benef_bic_code;
            public string benef_rib_type;
            public string benef_rib;
            public string vpname;
            public string validtiers;
            public string source;
            public string benef_typelist;
            public string benef_typelistdate;
            public string lastactionuser;
            public string sqlrownum;
        }

        public class ThdPartListStream
        {
            public Pagination pagination;
            public List<ThdPart> beneflist;
        }

        /// <summary>
        /// products and countries are filled only when bGetFiltersList is true. identities and
        /// totalRecords come from m_ThdPartList.
        /// </summary>
        public class ThdPartListRep
        {
            public Erreur error;
            public List<ThdPart> identities;
            public List<string> products;
            public List<DORTAREN.SERVEROBRLib.Cntry> countries;
            public string widgetprofile;
            public int totalRecords;
        }

        public class ThdPartListFilter
        {
            /// <summary>
            /// Text filters such as this one are matched as substrings by m_ThdPartList, with
            /// single quotes doubled.
            /// </summary>
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SAGE", Required = false, Description = "Name")]
            public string searchlabel { get; set; }

            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CODINTSAGE", Required = false, Description = "Internal code")]
            public string searchname { get; set; }

            [DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CODINTSAGE", Required = false, Description = "Local account")]
            public string searchrib { get; set; }

            [DataMember]
            [EnsureCountryCodeInList(ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "FR", Required = false, Description = "Country code")]
            public string searchcountry { get; set; }

            [DataMember]
            [EnsureCountryCodeInList(ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "FR", Required = false, Description = "Bank country code")]
            public string searchbankcountry { get; set; }

            /// <summary>
            /// Code filters are matched exactly. The allowed values are listed in the attribute,
            /// and the value goes into SQL without quotes.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "List type : 0 (exploitation), 1 (white), 1 (black)")]
            public string searchtypelist { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Type : 1 (entity), 2 (individual)")]
            public string searchtype { get; set; }

            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Source : 0 (manual), 1 (import)")]
            public string searchsource { get; set; }

            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SXA", Required = false, Description = "Product (SXA, SXBE, X3)")]
            public string searchproduct { get; set; }
        }

        /// <summary>
        /// Defaults apply when the client omits a field: label ascending, page 1, page size 1000.
        /// </summary>
        public class ThdPartListReq
        {
            [DataMember]
            [SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public ThdPartListFilter filter { get; set; }

            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of identities : true or false (default)")]
            public bool bGetCount { get; set; }

            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; }

            /// <summary>
            /// Column names are given without the BENEF_ prefix; m_ThdPartList adds it for every
            /// column except SOURCE.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "LABEL", "BODYTYPE", "NAME", "COUNTRY", "RIB", "BANK_COUNTRY", "TYPELIST", "SOURCE" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "SERVICE", Required = false, Description = "Sorted column : LABEL (default), BODYTYPE, NAME, COUNTRY, RIB, BANK_COUNTRY, TYPELIST, SOURCE")]
            public string sortedColumn { get; set; } = "LABEL";

            [DataMember]
            [EnsureElementInList(new string[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC (default), DESC")]
            public string sortOrder { get; set; } = "ASC";

            /// <summary>
            /// These ranges bound what is passed to LstBenef as page size and page number.
            /// </summary>
            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;

            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;
        }

        public class ThdPartAllInfoRep
        {
            public Erreur error;
            public string allinfo;
        }

        /// <summary>
        /// Identifies one third party by code within a product origin. ThdPartAllInfo uses it
        /// alone; the batch actions use it as a list element, whose XML element name is rewritten
        /// to identity.
        /// </summary>
        public class ThdPartAllInfoReq
        {
            [DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SXA", Required = true, Description = "Product alias (SXA, SXBE, X3, ...)")]
            public string product { get; set; }

            [DataMember]
            [Required]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CODE001", Required = true, Description = "Third Party code")]
            public string code { get; set; }
        }

        public class ThdPartAuthorizeRep
        {
            public Erreur error;
        }

        /// <summary>
        /// The authorize, revoke and delete requests share this shape. An empty list is accepted
        /// and does nothing.
        /// </summary>
        public class ThdPartAuthorizeReq
        {
            [DataMember]
            [Required]
            public List<ThdPartAllInfoReq> identitieslist;
        }

        public class ThdPartRevokeRep
        {
            public Erreur error;
        }

        public class ThdPartRevokeReq
        {
            [DataMember]
            [Required]
            public List<ThdPartAllInfoReq> identitieslist;
        }

        public class ThdPartDeleteRep
        {
            public Erreur error;
        }

        public class ThdPartDeleteReq
        {
            [DataMember]
            [Required]
            public List<ThdPartAllInfoReq> identitieslist;
        }

        /// <summary>
        /// Extra account of a beneficiary. RegularExpression patterns must match the whole value,
        /// so BIC allows at most 11 upper-case letters or digits.
        /// </summary>
        public class otheraccount
        {
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SOCIETE GENERALE", Required = false, Description = "Bank name")]
            public string name { get; set; }

            [DataMember]
            [EnsureCountryCodeInList(ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "FR", Required = false, Description = "Bank country code")]
            public string country { get; set; }

            [DataMember]
            [EnsureBIC(ErrorMessage = "Value for {0} is incorrect.")]
            [RegularExpression("[A-Z0-9]{0,11}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "BOUSFRPPXXX", Required = false, Description = "BIC")]
            public string BIC { get; set; }

            /// <summary>
            /// The attribute restricts type to the listed values Local and IBAN.
            /// </summary>
            [DataMember]
            [EnsureElementInListCase(new string[] { "Local", "IBAN" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "IBAN", Required = true, Description = "IBAN or Local")]
            public string type { get; set; }

            [DataMember]
            [RegularExpression(@"[\d]{0,2}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "07", Required = false, Description = "IBAN key")]
            public string IBAN_key { get; set; }

            [DataMember]
            [EnsureCountryCodeInList(ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "FR", Required = false, Description = "IBAN country code")]
            public string IBAN_country { get; set; }

            [DataMember]
            [RegularExpression("[A-Z0-9]{0,30}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "FR7620041010051111122222428", Required = true, Description = "Account number")]
            public string account { get; set; }
        }

        public class ThdPartAccount
        {
            [DataMember]
            [EnsureElementInListCase(new string[] { "Local", "IBAN" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "IBAN", Required = false, Description = "IBAN or Local")]
            public string identifier_type { get; set; }

            [DataMember]
            [RegularExpression(@"[\d]{0,2}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "07", Required = false, Description = "IBAN key")]
            public string IBAN_key { get; set; }

            [DataMember]
            [RegularExpression("[A-Z0-9]{0,30}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "FR7620041010051111122222428", Required = false, Description = "Account number")]
            public string local_account_identifier { get; set; }
        }

        public class ThdPartBank
        {
            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SOCIETE GENERALE", Required = false, Description = "Bank name")]
            public string bank_name { get; set; }

            [DataMember]
            [EnsureCountryCodeInList(ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "FR", Required = false, Description = "Bank country code")]
            public string country_code { get; set; }

            [DataMember]
            [EnsureBIC(ErrorMessage = "Value for {0} is incorrect.")]
            [RegularExpression("[A-Z0-9]{0,11}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "BOUSFRPPXXX", Required = false, Description = "BIC")]
            public string BIC_code { get; set; }
        }

        public class ThdPartAddress
        {
            [DataMember]
            [StringLength(70, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "12 rue des Alouettes", Required = false, Description = "Address")]
            public string line { get; set; }
        }

        /// <summary>
        /// Identity of a third party as serialized into the beneficiary XML sent to the component.
        /// </summary>
        public class ThdPartIdentification
        {
            [DataMember]
            [Required]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "CODE001", Required = true, Description = "Third Party code")]
            public string identification_code { get; set; }

            [DataMember]
            [Required]
            [StringLength(140, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "John Smith", Required = true, Description = "Third Party name or company name")]
            public string beneficiary_name { get; set; }

            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "NANTES", Required = false, Description = "Birth city")]
            public string placeofbirth { get; set; }

            [DataMember]
            [EnsureCountryCodeInList(ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "FR", Required = false, Description = "Country code")]
            public string countryofbirth { get; set; }

            [DataMember]
            [RegularExpression("[A-Z0-9]{0,14}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "50511595600011", Required = false, Description = "SIRET")]
            public string local_identifier { get; set; }

            /// <summary>
            /// Accepted identifier type codes; m_ConvertOtherType turns each one into its code
            /// string before serialization.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "1", "2", "3", "4", "5", "6", "7", "11", "15", "16", "17", "18", "19", "20", "21", "35", "36", "47", "48", "49" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "7", Required = false, Description = "Other identifier type")]
            public string other_identifier_type { get; set; }

            [DataMember]
            [RegularExpression("[A-Z0-9]{0,140}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "502667583", Required = false, Description = "Other identifier")]
            public string other_identifier { get; set; }

            public ThdPartAddress address { get; set; }

            [DataMember]
            [StringLength(9, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "44000", Required = false, Description = "Zip code")]
            public string postal_code { get; set; }

            [DataMember]
            [StringLength(70, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "NANTES", Required = false, Description = "Town")]
            public string town { get; set; }

            [DataMember]
            [EnsureCountryCodeInList(ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "FR", Required = false, Description = "Country code")]
            public string country_code { get; set; }

            [DataMember]
            [Required]
            [EnsureElementInList(new string[] { "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Required = true, Description = "Type : 1 for physical person, 2 for moral person, 3 for both ")]
            public string benef_bodytype { get; set; }

            /// <summary>
            /// m_ThdPartImport overwrites this with the target list type. Create and update send
            /// whatever it holds, which is 0 by default.
            /// </summary>
            public string typelist { get; set; } = "0";

            /// <summary>
            /// Set to local time when the object is constructed, formatted as MM/dd/yyyy HH:mm:ss.
            /// </summary>
            public string typelistdate { get; set; } = DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss");

            /// <summary>
            /// The empty alternative after the bar lets an empty value pass. Any other value must
            /// be two digits, two digits and four digits separated by slashes.
            /// </summary>
            [DataMember]
            [RegularExpression("[0-9]{2,2}/[0-9]{2,2}/[0-9]{4,4}|", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "11/19/1971", Required = false, Description = "Birth date : MM/dd/yyyy")]
            public string dateofbirth { get; set; } = "";
        }

        public class ThdPartOtherAccount
        {
            public otheraccount[] otheraccount { get; set; }
        }

        /// <summary>
        /// Each instance becomes one beneficiary element in the beneficiary_list XML.
        /// </summary>
        public class beneficiary
        {
            public ThdPartIdentification identification { get; set; }
            public ThdPartBank beneficiary_bank { get; set; }
            public ThdPartAccount beneficiary_account { get; set; }
            public List<otheraccount> beneficiary_otheraccount { get; set; }
        }

        public class ThdPartCreateRep
        {
            public Erreur error;
        }

        /// <summary>
        /// product is checked by m_CheckOrigin and given to the component as EntityName.
        /// </summary>
        public class ThdPartCreateReq
        {
            [DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SXA", Required = true, Description = "Product alias (SXA, SXBE, X3, ...)")]
            public string product { get; set; }

            public beneficiary beneficiary { get; set; }
        }

        public class ThdPartUpdateRep
        {
            public Erreur error;
        }

        /// <summary>
        /// product plays the same role as in ThdPartCreateReq: it is checked by m_CheckOrigin and
        /// becomes EntityName.
        /// </summary>
        public class ThdPartUpdateReq
        {
            [DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SXA", Required = true, Description = "Product alias (SXA, SXBE, X3, ...)")]
            public string product { get; set; }

            public beneficiary beneficiary { get; set; }
        }

        /// <summary>
        /// The counts come from ImportBenef and stay 0 on a refused right or a failure.
        /// </summary>
        public class ThdPartImportRep
        {
            public Erreur error;
            public int iNbOfCrea;
            public int iNbOfMod;
        }

        /// <summary>
        /// beneficiary_list is serialized whole into the temp file handed to ImportBenef.
        /// </summary>
        public class ThdPartImportReq
        {
            [DataMember]
            [Required]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "SXA", Required = true, Description = "Product alias (SXA, SXBE, X3, ...)")]
            public string product { get; set; }

            public List<beneficiary> beneficiary_list { get; set; }
        }

        public class ThdPartCopyrightsGetRep
        {
            public Erreur error;
            public bool copyrights = true;
        }

        /// <summary>
        /// Only THDPARTLIST is accepted, the one widget the constructor caches for each workgroup.
        /// </summary>
        public class ThdPartCopyrightsGetReq
        {
            [Required]
            [DataMember]
            [EnsureElementInList(new string[] { "THDPARTLIST" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "THDPARTLIST", Required = true, Description = "Third parties widget : THDPARTLIST")]
            public string widget { get; set; }
        }
    }
}

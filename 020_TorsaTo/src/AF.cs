/*
 * Implements the anti-fraud web service operations and their request and response contracts:
 * third-party black and white lists, direct-debit mandates, official exclusion lists, risk
 * transaction rules and bank file jobs. Each call gets a new AF instance. Its constructor
 * authenticates the caller from request headers into m_oLoggedUser and, once per workgroup, fills
 * the shared static widget table with a profile and catalog for each widget code; the widget
 * profile XML is also loaded once into a shared navigator. Most operations then check a numeric
 * right with IsAllowedTo, read the caller's widget profile and catalog from that table, and either
 * delegate to THDPART and SELLATOR helpers or run ADODB commands on the user's connection.
 * Operations with their own try block catch failures and return an Erreur carrying the exception
 * HResult and message; a refused right returns the right code itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Text;
using System.ComponentModel.DataAnnotations;
using System.Net;
using UMAPILib;
using System.Diagnostics;
using System.IO;
using System.Data;
using System.Globalization;
using SELLATOR;
using System.Threading;
using System.Xml.XPath;
using Microsoft.Win32;
using Sage.SCDTSCommonLib;
using static TorsaTo.DTS;

namespace TorsaTo
{
    /// <summary>
    /// The request contracts below carry DataAnnotations such as Required, StringLength, Range,
    /// RegularExpression and EnsureElementInList. This behavior validates operation parameters
    /// against them before the operation body runs. That is why the operations do not re-check, for
    /// example, that pageSize lies between 1 and 1000 or that a sort order is ASC or DESC.
    /// </summary>
    [DevTrends.WCFDataAnnotations.ValidateDataAnnotationsBehavior]
    [SwaggerWcf.Attributes.SwaggerWcf("/DTSAF")]
    public class AF : IAF
    {
        #region Global Vars

        /// <summary>
        /// Caller resolved by the constructor. Operations read rights, language, connection string,
        /// workgroup and the functional audit log from it. For OPTIONS requests it stays null, so
        /// it is only usable after a successful construction for any other HTTP method.
        /// </summary>
        private UMAPIUser m_oLoggedUser;

        /// <summary>
        /// URL-decoded user code from the first identity header. The constructor fills it in before
        /// anything else and uses it to load the user and check the session.
        /// </summary>
        private String m_strWebUser = "";

        /// <summary>
        /// Workgroup code as received in the request header. It is the key into m_dicWidgetInfo, so
        /// every operation that reads a profile or catalog depends on the constructor having added
        /// this key.
        /// </summary>
        private String m_strWebWorkgroup = "";

        /// <summary>
        /// Session token from the third identity header. It is used only when the constructor calls
        /// VerifyWebSessionConn.
        /// </summary>
        private String m_strWebsession = "";

        /// <summary>
        /// Culture used to pick audit texts from UMAPIException.resourceManager. The constructor
        /// replaces the current-culture default with the logged user's audit language, so audit
        /// lines follow the user rather than the server.
        /// </summary>
        private CultureInfo m_iAuditLang = CultureInfo.CurrentCulture;

        /// <summary>
        /// Text returned in error.description when IsAllowedTo refuses. error.number then holds the
        /// right code that was checked, so the client can tell which right is missing.
        /// </summary>
        private static string _PERMISSION_ERROR_MSG_ = "Permission error";
        /// <summary>
        /// Right codes. Each is cast to UmapiEnums.UmapiFunctionsEnum for IsAllowedTo here, or
        /// passed to a THDPART helper that receives it as an argument. Changing a value changes
        /// which user function gates the operation.
        /// </summary>
        private static int _RIGHT_BLACKLIST_ACCESS_ = 6321;
        private static int _RIGHT_BLACKLIST_CREATE_ = 6322;
        private static int _RIGHT_BLACKLIST_IMPORT_ = 6323;
        private static int _RIGHT_BLACKLIST_EDIT_ = 6324;
        private static int _RIGHT_BLACKLIST_AUTHORIZE_ = 6325;
        private static int _RIGHT_BLACKLIST_REVOKE_ = 9999;
        private static int _RIGHT_BLACKLIST_UPDATE_ = 6326;
        private static int _RIGHT_BLACKLIST_DELETE_ = 6327;
        private static int _RIGHT_WHITELIST_ACCESS_ = 6302;
        private static int _RIGHT_WHITELIST_CREATE_ = 6303;
        private static int _RIGHT_WHITELIST_IMPORT_ = 6304;
        private static int _RIGHT_WHITELIST_EDIT_ = 6305;
        private static int _RIGHT_WHITELIST_AUTHORIZE_ = 9999;
        private static int _RIGHT_WHITELIST_REVOKE_ = 6306;
        private static int _RIGHT_WHITELIST_UPDATE_ = 6307;
        private static int _RIGHT_WHITELIST_DELETE_ = 6308;
        private static int _RIGHT_OFFICIALEXCLUDE_OFAC_ACCESS_ = 6375;
        private static int _RIGHT_OFFICIALEXCLUDE_UN_ACCESS_ = 6376;
        private static int _RIGHT_OFFICIALEXCLUDE_EU_ACCESS_ = 6377;
        private static int _RIGHT_RISK_TRANSACTION_ACCESS_ = 6351;
        private static int _RIGHT_RISK_TRANSACTION_CREATE_ = 6352;
        private static int _RIGHT_RISK_TRANSACTION_UPDATE_ = 6354;
        private static int _RIGHT_RISK_TRANSACTION_DELETE_ = 6355;
        private static int _RIGHT_DEMATFILE_FOLLOWJOB_ = 6362;
        private static int _RIGHT_DEMATFILE_CREATEJOB_ = 6363;
        private static int _RIGHT_MANDATELIST_ACCESS_ = 6341;
        private static int _RIGHT_MANDATELIST_CREATE_ = 6342;
        private static int _RIGHT_MANDATELIST_IMPORT_ = 6343;
        private static int _RIGHT_MANDATELIST_EDIT_ = 6344;
        private static int _RIGHT_MANDATELIST_UPDATE_ = 6345;
        private static int _RIGHT_MANDATELIST_DELETE_ = 6346;
        private static int _RIGHT_MANDATELIST_AUTHORIZE_ = 6345;
        private static int _RIGHT_MANDATELIST_REVOKE_ = 9999;

        /// <summary>
        /// Process-wide switch. When true, operations echo calls and errors to the console, the
        /// BankFile helper receives it, and PostBankfileToDemat keeps its unzipped temporary file
        /// instead of deleting it.
        /// </summary>
        public static bool Debug = false;
        /// <summary>
        /// JSON text read by the constructor for workgroups whose data link count is not 2. It must
        /// deserialize into WidgetDefaultModelList, that is, an object with a defaultwidgetmodel
        /// array of tenant, model and initcatalog entries. Null, empty or whitespace skips the
        /// lookup, and the defaults apply.
        /// </summary>
        public static string DefaultWidgetModel = "";

        private static System.Xml.XPath.XPathNavigator m_objNavXmlWidget = null;                                            

        // Dictionnaire entre le tenant et les infos nécessaires d'un widget (profil , initcatalog SDG, etc...)
        private static Dictionary<String, WidgetInfo> m_dicWidgetInfo = new Dictionary<String, WidgetInfo>();

        // Liste des widgets utilisés
        private static String[] m_arrListWidget = new String[] {
                                                "AFDEMATFILE",
                                                "AFTHDPARTAUTORIS",
                                                "AFTHDPARTEXLOCAL",
                                                "AFTHDPARTEXOFFI",
                                                "AFTHDPARTVALID",
                                                "AFRISKTRANS",
                                                "AFAUDIT",
                                                "AFMANDATEAUTORIS"
        };

        /// <summary>
        /// Starts as null and is filled outside this class. PostBankfileToDemat looks up the
        /// caller's workgroup in it and signals that AutoResetEvent once per posted file. A missing
        /// dictionary or key raises an exception, which that operation reports in its error field.
        /// </summary>
        public static Dictionary<String, AutoResetEvent> ShutdownAfEventTask1 = null; // Task 1 : Files Demat Integration

        /// <summary>
        /// One entry of the DefaultWidgetModel JSON. The serializer maps JSON keys onto these
        /// lower-case member names, so renaming a member changes the JSON it accepts.
        /// </summary>
        private class defaultwidgetmodel
        {
            /// <summary>
            /// Compared with the workgroup code using plain string equality, so case and spacing
            /// must match exactly.
            /// </summary>
            public String tenant { get; set; }
            /// <summary>
            /// Becomes the Profile of every widget of the tenant.
            /// </summary>
            public String model { get; set; }
            /// <summary>
            /// Used as the catalog exactly as written, unlike the two-link branch of the
            /// constructor, which wraps the catalog in quotes or brackets.
            /// </summary>
            public String initcatalog { get; set; }
        }

        /// <summary>
        /// Root object that DefaultWidgetModel must deserialize into. Its defaultwidgetmodel list
        /// is searched by tenant.
        /// </summary>
        private class WidgetDefaultModelList
        {
            public List<defaultwidgetmodel> defaultwidgetmodel { get; set; }
        }
        #endregion

        #region WidgetInfo

        /// <summary>
        /// Profile and catalog that one widget uses for one tenant. The operations read them
        /// through m_dicWidgetInfo[workgroup].DicoWidgetInfos[widget code].
        /// </summary>
        private class WidgetInfos 
        {

            // Le profile de l'utilisateur d'exploitation géré par le widget
            public String Profile { get; set; }

            // Le nom de l'initcatalog des SDG accessibles par le widget
            public String InitCatalog { get; set; }
        }

        /// <summary>
        /// Per-tenant value of m_dicWidgetInfo. The constructor fills DicoWidgetInfos with one
        /// entry per code in m_arrListWidget, and all entries share the same Profile and
        /// InitCatalog. A lookup with any other widget code raises KeyNotFoundException.
        /// </summary>
        private class WidgetInfo
        {
            // Les infos par widget
            public Dictionary<String,WidgetInfos> DicoWidgetInfos { get; set; }
        }
        #endregion

        #region AF Ctor()

        /// <summary>
        /// Constructeur de la classe : vérification de la session web et chargement des infos des widgets du tenant
        /// </summary>
        public AF()
        {           
            // Preflight OPTIONS requests skip header checks and user loading, so m_oLoggedUser
            // stays null and the workgroup stays empty for them. The widget table and the XML are
            // still prepared below for every request method.
            if (String.Compare(WebOperationContext.Current.IncomingRequest.Method, "OPTIONS", true) != 0)
            {
                // Headers.Get returns null for a missing header, which the check below turns into
                // a refusal.
                m_strWebUser = WebOperationContext.Current.IncomingRequest.Headers.Get("SageUser");
                m_strWebWorkgroup = WebOperationContext.Current.IncomingRequest.Headers.Get("SageWkGrp");
                m_strWebsession = WebOperationContext.Current.IncomingRequest.Headers.Get("SageAuth");

                // All three headers must be present. An empty value passes this check and is left
                // to the user loading and session verification.
                if (m_strWebUser == null || m_strWebWorkgroup == null || m_strWebsession == null)
                {
                    if (Debug)
                    {
                        Console.WriteLine("Http header is wrong.");
                    }
                    // The 403 status is set on the outgoing response before the exception aborts
                    // construction, so no operation body runs.
                    WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                    throw new System.ApplicationException("Forbidden access is denied");
                }

                try
                {
                    // Only the user code is URL-decoded; the workgroup and session token are used
                    // as received.
                    m_strWebUser = System.Net.WebUtility.UrlDecode(m_strWebUser);
                    m_oLoggedUser = new UMAPIUser();
                    m_oLoggedUser.Code = m_strWebUser;

                    m_oLoggedUser.Workgroup = m_strWebWorkgroup;

                    // Order matters here. The collection first takes the workgroup information of
                    // the stub user, then loads that user by code from the stub's Database. The
                    // loaded entry at index 0 replaces the stub and takes the workgroup
                    // information back from the collection.
                    UMAPIUsers m_vUsers = new UMAPIUsers();
                    m_vUsers.CopyWorkgroupInfos(m_oLoggedUser);

                    m_vUsers.OpenSingleUser(m_oLoggedUser.Database, m_oLoggedUser, m_strWebUser);
                    m_oLoggedUser = (UMAPIUser)m_vUsers[0];

                    m_oLoggedUser.CopyWorkgroupInfos(m_vUsers);

                    // Récupération langue des messages
                    m_iAuditLang = m_oLoggedUser.GetAuditLanguageCulture();

                    // The session is verified against the decoded user code, the workgroup and the
                    // token, after the user record is loaded. Any exception in this try, from
                    // loading or from verification, becomes a 403 below.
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
                    // The original HResult travels in an HResult response header, so the client
                    // can tell causes apart while the message stays the same generic text.
                    WebOperationContext.Current.OutgoingResponse.Headers.Add("HResult", ex.HResult.ToString());
                    throw new System.ApplicationException("Forbidden access is denied");
                }
            }

            // The lock serializes the first-time fill of the shared per-tenant table. Without it,
            // two concurrent first requests for one workgroup could both reach Add, and the second
            // Add would throw on the duplicate key.
            lock (m_dicWidgetInfo)
            {
            if (!m_dicWidgetInfo.ContainsKey(m_strWebWorkgroup))
            {
                // Defaults used when nothing overrides them: no catalog and the SELFWORKING
                // profile. The operations test for SELFWORKING to load origin lists from the
                // user's rights instead of from the widget XML.
                String strInitCatalogSdg = "";
                String strProfile = "SELFWORKING";

                // Opens a remote session to read the data links attached to this workgroup's
                // group. The session is closed once the tenant entry has been added.
                remoteclient.CDComXDLO comXDLO = new remoteclient.CDComXDLO();
                // on instancie l'objet IXDLOCOM 
                var objXDLOCOM = comXDLO.GetRemoteXDLO();
                remoteclient.XDLGroup objXDLGroup = objXDLOCOM.GetDLGroups().Find(m_strWebWorkgroup);
                // les DL liées au WKGRP 
                remoteclient.IDataLinks objDataLinks = objXDLGroup.GetDataLinks();
                // Any count other than exactly 2, but at least 1, takes the JSON default path. A
                // count of 0 matches neither branch and keeps the defaults. For example, 3 links
                // use DefaultWidgetModel, and 2 links use the code priority list below.
                if (objDataLinks.Count > 2 || objDataLinks.Count == 1)
                {
                    if (!String.IsNullOrWhiteSpace(DefaultWidgetModel))
                    {
                        System.Web.Script.Serialization.JavaScriptSerializer oJS = new System.Web.Script.Serialization.JavaScriptSerializer();
                        // Find returns null when no entry matches this tenant, which leaves the
                        // defaults. A JSON without a defaultwidgetmodel array makes the Find call
                        // raise inside the constructor.
                        defaultwidgetmodel defaultwidgetmodel = oJS.Deserialize<WidgetDefaultModelList>(DefaultWidgetModel).defaultwidgetmodel.Find(s=> s.tenant == m_strWebWorkgroup);
                        if (defaultwidgetmodel != null)
                        {
                            strInitCatalogSdg = defaultwidgetmodel.initcatalog;
                            strProfile = defaultwidgetmodel.model;
                        }
                    }
                }
                else if (objDataLinks.Count == 2)
                {
                    // On reprend l'initcatalog,le provider d'un SDG, et le profil associé par ordre d'apparition
                    Dictionary<string, string> dicoSdgList = new Dictionary<string, string>();
                    // Maps each data link code to the profile name stored for the tenant when that
                    // link is the one chosen.
                    dicoSdgList.Add("P5", "SXBE");
                    dicoSdgList.Add("NEXT", "SXA");
                    dicoSdgList.Add("BCP", "FRPCOM");
                    dicoSdgList.Add("PDS", "FRPSIGN");
                    dicoSdgList.Add("U2", "FRPTREASURY");
                    dicoSdgList.Add("NFS", "NFS");
                    dicoSdgList.Add("DWH", "DWH");
                    // This array fixes the priority order, which the dictionary cannot express.
                    // The first code whose data link exists with a non-empty Guid wins. For
                    // example, if links NEXT and U2 both qualify, NEXT is found first and the
                    // profile becomes SXA.
                    String[] sdgCodes = new String[] { "P5", "NEXT", "BCP", "PDS", "U2", "NFS", "DWH" };
                    for (int i = 0; i < sdgCodes.Length; i++)
                    {
                        remoteclient.IDataLink objDataLink = objDataLinks.Find(sdgCodes[i]);
                        if (objDataLink != null)
                        {
                            if (objDataLink.Guid != "")
                            {
                                // The catalog is stored as a ready-made schema prefix for later
                                // SQL. A provider name containing ora in any case gets the catalog
                                // wrapped in double quotes; any other provider gets [catalog].dbo.
                                // For example, catalog FIN on a non-matching provider gives
                                // [FIN].dbo.
                                if (objDataLink.Provider.IndexOf("ORA", StringComparison.InvariantCultureIgnoreCase) != -1)
                                {
                                    strInitCatalogSdg = "\"" + objDataLink.InitCatalog + "\"";
                                }
                                else
                                {
                                    strInitCatalogSdg = "[" + objDataLink.InitCatalog + "].dbo";
                                }
                                strProfile = dicoSdgList[sdgCodes[i]].ToString();
                                break;
                            }
                        }
                    }
                }

                // pour chaque widget un profil et une base associee 
                Dictionary<String, WidgetInfos> dicoWidgetInfos = new Dictionary<string, WidgetInfos>();
                // Each widget code gets its own WidgetInfos object, but all of them carry the same
                // profile and catalog values.
                for (int i = 0; i < m_arrListWidget.Length; i++)
                {
                    WidgetInfos oWidgetInfo = new WidgetInfos();
                    oWidgetInfo.Profile = strProfile;
                    oWidgetInfo.InitCatalog = strInitCatalogSdg;
                    dicoWidgetInfos.Add(m_arrListWidget[i], oWidgetInfo);
                }

                WidgetInfo oTenantWidgetInfo = new WidgetInfo();
                oTenantWidgetInfo.DicoWidgetInfos = dicoWidgetInfos;
                // The tenant entry is added only after its inner dictionary is complete, so it
                // never appears half-filled.
                m_dicWidgetInfo.Add(m_strWebWorkgroup, oTenantWidgetInfo);
                // Ends the remote session opened above. Only the computed strings are kept.
                objXDLOCOM.CloseSession();
            }
            }
            // pour le fichier des profils de widget
            if (m_objNavXmlWidget == null)
            {
                String strRootDir = "";
                // The install directory comes from a machine-wide registry value. When the key is
                // absent, strRootDir stays empty.
                RegistryKey regKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\RALDEVIO\\Common");
                if (regKey != null)
                {
                    strRootDir = regKey.GetValue("INSTALLPATH").ToString();
                    regKey.Close();
                }
                // on regarde si il finit ou non par \\
                if (String.Compare(strRootDir.Substring(strRootDir.Length - 1, 1), "\\") != 0)
                {
                    strRootDir += "\\";
                }

                // XPathDocument reads the whole XML into a read-only, in-memory tree. The
                // navigator created from it is what every later XPath query runs on.
                XPathDocument objXmlDoc = new XPathDocument(strRootDir + "\\dts_profilswidget.xml");
                m_objNavXmlWidget = objXmlDoc.CreateNavigator();

            }
        }

        #endregion

        #region AF Dtor()
        /// <summary>
        /// Destructeur de la classe
        /// </summary>
        ~AF()
        {
            // Write content of buffer to log file 
            System.Diagnostics.Trace.Flush();
        }

        #endregion


        #region Services
        /// <summary>
        /// Maps the list type to an audit category. Exactly "0" gives the black-list category;
        /// anything else, including "1", "2" and null, gives the white-list category.
        /// RisktransCreate, RisktransUpdate and RisktransDelete pass "0".
        /// </summary>
        private static UMAPIAudit.eAuditCategory m_LogCategory(String p_sTypeList)
        {
            if (p_sTypeList == "0")
                return UMAPIAudit.eAuditCategory.CATEGORY_ANTIFRAUDBLACKLIST;
            else
                return UMAPIAudit.eAuditCategory.CATEGORY_ANTIFRAUDWHITELIST;
        }

        /// <summary>
        /// Writes an error-state line in the audit category chosen by m_LogCategory for the list
        /// type.
        /// </summary>
        private static void m_WriteLogError(String p_sTypeList, UMAPIUser p_oLoggedUser, String p_sLogMsg)
        {
            p_oLoggedUser.FunctionalAudit.AddLog(m_LogCategory(p_sTypeList), UMAPIAudit.eAuditState.STATE_ERROR, p_sLogMsg);
        }

        /// <summary>
        /// Writes an info-state line in the audit category chosen by m_LogCategory for the list
        /// type.
        /// </summary>
        private static void m_WriteLogInfo(String p_sTypeList, UMAPIUser p_oLoggedUser, String p_sLogMsg)
        {
            p_oLoggedUser.FunctionalAudit.AddLog(m_LogCategory(p_sTypeList), UMAPIAudit.eAuditState.STATE_INFO, p_sLogMsg);
        }

        /// <summary>
        /// Country names are requested in a language chosen from the user's Lang code. 0C gives
        /// 1036, 0A gives 1034, and any other code, including null, gives 1033.
        /// </summary>
        private List<DORTAREN.SERVEROBRLib.Cntry> m_GetCountryList()
        {
            DORTAREN.SERVEROBRLib.Country oCountry = new DORTAREN.SERVEROBRLib.Country();
            int iCountryLang = m_oLoggedUser.Lang == "0C" ? 1036 : (m_oLoggedUser.Lang == "0A" ? 1034 : 1033);
            return oCountry.GetCntryList(iCountryLang);
        }

        /// <summary>
        /// Uses the same Lang mapping as m_GetCountryList, so country and currency names come back
        /// in the same language.
        /// </summary>
        private List<DORTAREN.SERVEROBRLib.Ccy> m_GetCurrencyList()
        {
            DORTAREN.SERVEROBRLib.Currency oCurrency = new DORTAREN.SERVEROBRLib.Currency();
            int iCurrencyLang = m_oLoggedUser.Lang == "0C" ? 1036 : (m_oLoggedUser.Lang == "0A" ? 1034 : 1033);
            return oCurrency.GetCcyList(iCurrencyLang);
        }

        // Double les apostrophes d'une valeur insérée dans une chaine SQL
        private static String m_SqlQuote(String p_strValue)
        {
            // Doubles each apostrophe so that the value can sit inside N'...' in the SQL text. For
            // example, O'Neil becomes O''Neil. Null stays null, and String.Format then writes it
            // as an empty string.
            return p_strValue == null ? null : p_strValue.Replace("'", "''");
        }

        /// <summary>
        /// Runs the command with adExecuteNoRecords, so no recordset is built. The affected-row
        /// count is discarded, and Type.Missing makes ADO use the parameters already appended to
        /// the command.
        /// </summary>
        private static void m_ExecuteNoRecords(ADODB.Command p_oCommand)
        {
            object oRecordsAffected;
            object oParameters = Type.Missing;
            p_oCommand.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
        }

        /// <summary>
        /// Returns the recordset of a SELECT. Callers test EOF for no row and read column 0 by
        /// index.
        /// </summary>
        private static ADODB.Recordset m_ExecuteQuery(ADODB.Command p_oCommand)
        {
            object oRecordsAffected;
            object oParameters = Type.Missing;
            return p_oCommand.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.CommandTypeEnum.adCmdUnspecified);
        }

        /// <summary>
        /// Adds one name and value row for a risk element. For example, ("42", "TYPDEF", "1")
        /// produces INSERT ... VALUES (42, N'TYPDEF', N'1'). Only the value passes through
        /// m_SqlQuote; the element id comes from a prior SELECT, and the name comes from a constant
        /// or a property name.
        /// </summary>
        private static void m_InsertRiskData(ADODB.Command p_oCommand, String p_strRiskElmntId, String p_strDataName, String p_strValue)
        {
            // The element id is written unquoted, as a number; the name and value are written as
            // N'' Unicode literals.
            p_oCommand.CommandText = String.Format("INSERT INTO DTSAFTRNRISKDATA (RISKELMNTID, RISKDATANAME, TVARCHAR) VALUES ({0}, N'{1}', N'{2}')",
                p_strRiskElmntId, p_strDataName, m_SqlQuote(p_strValue));
            m_ExecuteNoRecords(p_oCommand);
        }

        /// <summary>
        /// Black-list endpoint. List type "2" selects the black-list right, the AFTHDPARTAUTORIS
        /// profile and the error text prefix Black in ThdPartList.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public THDPART.ThdPartListRep BlackThdPartList(THDPART.ThdPartListReq p_oReq)
        {
            return ThdPartList(p_oReq, "2");
        }

        /// <summary>
        /// White-list endpoint. List type "1" selects the white-list right, the AFTHDPARTEXLOCAL
        /// profile and the error text prefix White in ThdPartList.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public THDPART.ThdPartListRep WhiteThdPartList(THDPART.ThdPartListReq p_oReq)
        {
            return ThdPartList(p_oReq, "1");
        }

        /// <summary>
        /// Shared list handler. It checks the access right, resolves the widget profile, optionally
        /// builds the product and country filter lists, forces the list type into the filter, and
        /// lets THDPART.m_ThdPartList fill the response by ref. Any exception is traced and
        /// returned in error, with widgetprofile and any lists already set left in place.
        /// </summary>
        private THDPART.ThdPartListRep ThdPartList(THDPART.ThdPartListReq p_oReq, String p_sTypeList)
        {
            // Used only in console and trace texts. Any value other than "1" is labelled Black.
            String m_sListType = p_sTypeList == "1" ? "White" : "Black";
            if (Debug)
            {
                Console.WriteLine(m_sListType + "ThdPartList method has been called");
            }
            THDPART.ThdPartListRep p_oRep = new THDPART.ThdPartListRep();
            p_oRep.error = new THDPART.Erreur();
            try
            {
                // Access right chosen by list type. A refusal returns that right code as
                // error.number without touching the database.
                int iRightValue = p_sTypeList == "1" ?
                    _RIGHT_WHITELIST_ACCESS_ : _RIGHT_BLACKLIST_ACCESS_;
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)iRightValue))
                {
                    p_oRep.error.number = iRightValue;
                    p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return p_oRep;
                }
                // White lists read the AFTHDPARTEXLOCAL widget and black lists read
                // AFTHDPARTAUTORIS. The key feeds both the profile lookup and the XML query below.
                String strWidgetProfilKey = p_sTypeList == "1" ?
                    "AFTHDPARTEXLOCAL" : "AFTHDPARTAUTORIS";
                // The tenant's profile for that widget is returned to the client in widgetprofile
                // and reused for rights and filters below.
                p_oRep.widgetprofile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[strWidgetProfilKey].Profile;

                // The origin rights string is computed once from the user and profile. It is
                // passed to both the product list and the main query, so both see the same origin
                // scope.
                String m_strRights = THDPART.m_OriginRights(m_oLoggedUser, p_oRep.widgetprofile);
                // Filter lists are built only when requested; otherwise products and countries
                // stay unset.
                if (p_oReq.bGetFiltersList)
                {
                    if (p_oRep.widgetprofile == "SELFWORKING")
                    {
                        // SELFWORKING takes products from the origins the user's rights allow.
                        p_oRep.products = THDPART.m_OriginList(m_oLoggedUser, m_strRights);
                    }
                    else
                    {
                        // Looks up the model of this widget for the tenant's profile. When no
                        // model node exists, products is left unset.
                        XPathNavigator objNavXmlWidget = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = '" + strWidgetProfilKey + "']/model[@m = '" + p_oRep.widgetprofile + "']");
                        if (objNavXmlWidget != null)
                        {
                            // XPathNavigator.ToString returns the node's text value, so only a
                            // literal false hides products. Any other value offers a single
                            // product equal to the profile name. A model without a display/origin
                            // node raises, and the catch reports it as an error.
                            if (objNavXmlWidget.SelectSingleNode("display/origin").ToString() == "false")
                            {
                                p_oRep.products = null;
                            }
                            else
                            {
                                p_oRep.products = new List<String>();
                                p_oRep.products.Add(p_oRep.widgetprofile);
                            }
                        }
                    }
                    p_oRep.countries = m_GetCountryList();
                }

                // The endpoint's list type overrides whatever the client sent in
                // filter.searchtypelist. This line needs a non-null filter; a null one raises and
                // is reported through the catch.
                p_oReq.filter.searchtypelist = p_sTypeList;
                // The helper receives the rights string and the Debug switch and fills the
                // response's rows and counts by ref.
                THDPART.m_ThdPartList(m_oLoggedUser, m_strRights, p_oReq, ref p_oRep, Debug);

            }
            catch (Exception ex)
            {
                if (Debug)
                {
                    Console.WriteLine(m_sListType + "ThdPartList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
                Trace.TraceError(m_sListType + "ThdPartList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                // The exception HResult becomes the error number; a zero number elsewhere means
                // success.
                p_oRep.error.number = ex.HResult;
                p_oRep.error.description = ex.Message;
            }
            return p_oRep;
        }

        /// <summary>
        /// Black-list detail endpoint; "2" selects the black-list edit right and the
        /// AFTHDPARTAUTORIS profile.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public THDPART.ThdPartAllInfoRep BlackThdPartAllInfo(THDPART.ThdPartAllInfoReq p_oReq)
        {
            return ThdPartAllInfo(p_oReq, "2");
        }

        /// <summary>
        /// White-list detail endpoint; "1" selects the white-list edit right and the
        /// AFTHDPARTEXLOCAL profile.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public THDPART.ThdPartAllInfoRep WhiteThdPartAllInfo(THDPART.ThdPartAllInfoReq p_oReq)
        {
            return ThdPartAllInfo(p_oReq, "1");
        }

        /// <summary>
        /// Shared detail handler. It gates on the edit right, not the access right, and then lets
        /// THDPART.m_ThdPartAllInfo fill the response by ref for the profile of the list's widget.
        /// </summary>
        private THDPART.ThdPartAllInfoRep ThdPartAllInfo(THDPART.ThdPartAllInfoReq p_oReq, String p_sTypeList)
        {
            String m_sListType = p_sTypeList == "1" ? "White" : "Black";
            if (Debug)
            {
                Console.WriteLine(m_sListType + "ThdPartAllInfo method has been called");
            }

            THDPART.ThdPartAllInfoRep p_oRep = new THDPART.ThdPartAllInfoRep();
            p_oRep.error = new THDPART.Erreur();
            try
            {

                // A refused edit right returns its code before any profile lookup.
                int iRightValue = p_sTypeList == "1" ?
                    _RIGHT_WHITELIST_EDIT_ : _RIGHT_BLACKLIST_EDIT_;
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)iRightValue))
                {
                    p_oRep.error.number = iRightValue;
                    p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return p_oRep;
                }
                String strWidgetProfilKey = p_sTypeList == "1" ?
                    "AFTHDPARTEXLOCAL" : "AFTHDPARTAUTORIS";
                // Only the profile is passed, not the origin rights string; the helper receives
                // the user to work out the rest.
                THDPART.m_ThdPartAllInfo(m_oLoggedUser, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[strWidgetProfilKey].Profile, 
                    p_oReq, ref p_oRep, Debug);
            }
            catch (Exception ex)
            {
                if (Debug)
                {
                    Console.WriteLine(m_sListType + "ThdPartAllInfo error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
                Trace.TraceError(m_sListType + "ThdPartAllInfo error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                p_oRep.error.number = ex.HResult;
                p_oRep.error.description = ex.Message;
            }
            return p_oRep;
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public THDPART.ThdPartAuthorizeRep BlackThdPartAuthorize(THDPART.ThdPartAuthorizeReq p_oReq)
        {
            // Has no rights check and no try block of its own. List type "2", the black-list
            // authorize right, the action name Authorize, the audit culture and the
            // AFTHDPARTEXLOCAL profile go to THDPART.m_ThdPartAction, and its returned Erreur
            // becomes the response.
            THDPART.ThdPartAuthorizeRep p_oRep = new THDPART.ThdPartAuthorizeRep();
            p_oRep.error = THDPART.m_ThdPartAction("2", _RIGHT_BLACKLIST_AUTHORIZE_,
                "Authorize", m_oLoggedUser, m_iAuditLang, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFTHDPARTEXLOCAL"].Profile, p_oReq.identitieslist, Debug);
            return p_oRep;
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public THDPART.ThdPartRevokeRep WhiteThdPartRevoke(THDPART.ThdPartRevokeReq p_oReq)
        {
            // Delegates with list type "1", the white-list revoke right, the action Revoke and the
            // AFTHDPARTAUTORIS profile. An exception raised before or inside the call is not
            // caught in this method.
            THDPART.ThdPartRevokeRep p_oRep = new THDPART.ThdPartRevokeRep();
            p_oRep.error = THDPART.m_ThdPartAction("1", _RIGHT_WHITELIST_REVOKE_,
                "Revoke", m_oLoggedUser, m_iAuditLang, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFTHDPARTAUTORIS"].Profile, p_oReq.identitieslist, Debug);
            return p_oRep;
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public THDPART.ThdPartDeleteRep BlackThdPartDelete(THDPART.ThdPartDeleteReq p_oReq)
        {
            // Delegates with list type "2", the black-list delete right and the AFTHDPARTEXLOCAL
            // profile, applying Delete to every identity in identitieslist.
            THDPART.ThdPartDeleteRep p_oRep = new THDPART.ThdPartDeleteRep();
            p_oRep.error = THDPART.m_ThdPartAction("2", _RIGHT_BLACKLIST_DELETE_,
                "Delete", m_oLoggedUser, m_iAuditLang, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFTHDPARTEXLOCAL"].Profile, p_oReq.identitieslist, Debug);
            return p_oRep;
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public THDPART.ThdPartDeleteRep WhiteThdPartDelete(THDPART.ThdPartDeleteReq p_oReq)
        {
            // Delegates with list type "1", the white-list delete right and the AFTHDPARTAUTORIS
            // profile, applying Delete to every identity in identitieslist.
            THDPART.ThdPartDeleteRep p_oRep = new THDPART.ThdPartDeleteRep();
            p_oRep.error = THDPART.m_ThdPartAction("1", _RIGHT_WHITELIST_DELETE_,
                "Delete", m_oLoggedUser, m_iAuditLang, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFTHDPARTAUTORIS"].Profile, p_oReq.identitieslist, Debug);
            return p_oRep;
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public THDPART.ThdPartCreateRep BlackThdPartCreate(THDPART.ThdPartCreateReq p_oReq)
        {
            // typelist is forced onto the incoming beneficiary before delegation, so the stored
            // type follows the endpoint, not the client's payload. A request without beneficiary
            // or identification raises here, outside any try in this method.
            p_oReq.beneficiary.identification.typelist = "2";
            THDPART.ThdPartCreateRep p_oRep = new THDPART.ThdPartCreateRep();
            // The helper checks the create right it is given and writes the audit in the given
            // culture; its Erreur is the only content of the response.
            p_oRep.error = THDPART.m_ThdPartCreate("2", _RIGHT_BLACKLIST_CREATE_,
                    m_oLoggedUser, m_iAuditLang, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFTHDPARTEXLOCAL"].Profile, p_oReq, Debug);
            return p_oRep;
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public THDPART.ThdPartImportRep BlackThdPartImport(THDPART.ThdPartImportReq p_oReq)
        {
            // Unlike create, the import helper builds and returns the whole response, not just an
            // Erreur.
            THDPART.ThdPartImportRep p_oRep = THDPART.m_ThdPartImport("2", _RIGHT_BLACKLIST_IMPORT_,
                    m_oLoggedUser, m_iAuditLang, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFTHDPARTEXLOCAL"].Profile, p_oReq, Debug);
            return p_oRep;
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public THDPART.ThdPartCreateRep WhiteThdPartCreate(THDPART.ThdPartCreateReq p_oReq)
        {
            // Forces type "1" onto the beneficiary so that a white-list create cannot store
            // another type.
            p_oReq.beneficiary.identification.typelist = "1";
            THDPART.ThdPartCreateRep p_oRep = new THDPART.ThdPartCreateRep();
            // White-list create uses the AFTHDPARTAUTORIS profile and the white-list create right.
            p_oRep.error = THDPART.m_ThdPartCreate("1", _RIGHT_WHITELIST_CREATE_,
                    m_oLoggedUser, m_iAuditLang, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFTHDPARTAUTORIS"].Profile, p_oReq, Debug);
            return p_oRep;
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public THDPART.ThdPartImportRep WhiteThdPartImport(THDPART.ThdPartImportReq p_oReq)
        {
            // White-list import uses the AFTHDPARTAUTORIS profile and the white-list import right.
            THDPART.ThdPartImportRep p_oRep = THDPART.m_ThdPartImport("1", _RIGHT_WHITELIST_IMPORT_,
                    m_oLoggedUser, m_iAuditLang, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFTHDPARTAUTORIS"].Profile, p_oReq, Debug);
            return p_oRep;
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public THDPART.ThdPartUpdateRep BlackThdPartUpdate(THDPART.ThdPartUpdateReq p_oReq)
        {
            // Forces type "2" before the update, as the create path does.
            p_oReq.beneficiary.identification.typelist = "2";
            THDPART.ThdPartUpdateRep p_oRep = new THDPART.ThdPartUpdateRep();
            p_oRep.error = THDPART.m_ThdPartUpdate("2", _RIGHT_BLACKLIST_UPDATE_,
                    m_oLoggedUser, m_iAuditLang, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFTHDPARTEXLOCAL"].Profile, p_oReq, Debug);
            return p_oRep;
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public THDPART.ThdPartUpdateRep WhiteThdPartUpdate(THDPART.ThdPartUpdateReq p_oReq)
        {
            // Forces type "1" before the update, as the create path does.
            p_oReq.beneficiary.identification.typelist = "1";
            THDPART.ThdPartUpdateRep p_oRep = new THDPART.ThdPartUpdateRep();
            p_oRep.error = THDPART.m_ThdPartUpdate("1", _RIGHT_WHITELIST_UPDATE_,
                    m_oLoggedUser, m_iAuditLang, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFTHDPARTAUTORIS"].Profile, p_oReq, Debug);
            return p_oRep;
        }

        /// <summary>
        /// Lists mandates page by page. It checks the access right, resolves the AFMANDATEAUTORIS
        /// profile, optionally builds product filters, turns the filter into SQL conditions and a
        /// sort, and lets MANDATELIST.GetList return the page and total. Failures are traced and
        /// returned in error.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public MandateListRep MandateList(MandateListReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("MandateList method has been called");
            }
            MandateListRep p_oRep = new MandateListRep();
            p_oRep.error = new Erreur();
            // The empty list is created up front, so a refused call returns an empty list rather
            // than null.
            p_oRep.mandatelist = new List<SELLATOR.MANDATELIST.Mandate>();
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_MANDATELIST_ACCESS_))
                {
                    p_oRep.error.number = _RIGHT_MANDATELIST_ACCESS_;
                    p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return p_oRep;
                }
                p_oRep.widgetprofile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFMANDATEAUTORIS"].Profile;
                if (p_oReq.bGetFiltersList)
                {
                    if (p_oRep.widgetprofile == "SELFWORKING")
                    {
                        // SELFWORKING fills products by ref from the user's origins. Other
                        // profiles read the THDPARTLIST widget model in the XML, with the same
                        // false-hides and otherwise-one-product rule as ThdPartList.
                        SELLATOR.Common.m_OriginList(m_oLoggedUser, p_oRep.widgetprofile, ref p_oRep.products);
                    }
                    else
                    {
                        XPathNavigator objNavXmlWidget = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'THDPARTLIST']/model[@m = '" + p_oRep.widgetprofile + "']");
                        if (objNavXmlWidget != null)
                        {
                            if (objNavXmlWidget.SelectSingleNode("display/origin").ToString() == "false")
                            {
                                p_oRep.products = null;
                            }
                            else
                            {
                                p_oRep.products = new List<String>();
                                p_oRep.products.Add(p_oRep.widgetprofile);
                            }
                        }
                    }
                }

                // The helper gets the shared navigator, the profile, the tenant's catalog prefix
                // and the user. It is built before the filter, so a failure here skips all SQL
                // building.
                SELLATOR.MANDATELIST oMandateList = new SELLATOR.MANDATELIST(m_objNavXmlWidget, p_oRep.widgetprofile,
                    m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFMANDATEAUTORIS"].InitCatalog, m_oLoggedUser);

                // A missing filter is replaced by an empty one, so every check below simply sees
                // null criteria.
                if (p_oReq.filter == null)
                {
                    p_oReq.filter = new MandateListFilter();
                }
                // Each present criterion appends an AND clause with its apostrophes doubled, so
                // strWhere is either empty or starts with AND. For example, searchRUM AB'C and
                // searchics FR12 give " AND REFERENCE LIKE N'%AB''C%' AND IDCREAN LIKE N'%FR12%'".
                String strWhere = "";
                if (p_oReq.filter.searchRUM != null)
                {
                    strWhere += String.Format(" AND REFERENCE LIKE N'%{0}%'", p_oReq.filter.searchRUM.Replace("'", "''"));
                }
                if (p_oReq.filter.searchlibelle != null)
                {
                    strWhere += String.Format(" AND LABEL LIKE N'%{0}%'", p_oReq.filter.searchlibelle.Replace("'", "''"));
                }
                if (p_oReq.filter.searchpaye != null)
                {
                    strWhere += String.Format(" AND PAYE_NAME LIKE N'%{0}%'", p_oReq.filter.searchpaye.Replace("'", "''"));
                }
                if (p_oReq.filter.searchpayeur != null)
                {
                    strWhere += String.Format(" AND PAYEUR_NAME LIKE N'%{0}%'", p_oReq.filter.searchpayeur.Replace("'", "''"));
                }
                if (p_oReq.filter.searchics != null)
                {
                    strWhere += String.Format(" AND IDCREAN LIKE N'%{0}%'", p_oReq.filter.searchics.Replace("'", "''"));
                }
                // "0" means no recurrence filter. Other values are parsed as integers and written
                // unquoted; a non-numeric value raises FormatException, which is reported as the
                // error.
                if (p_oReq.filter.searchtyperecurrence != null && p_oReq.filter.searchtyperecurrence != "0")
                {
                    strWhere += String.Format(" AND RECURRENCE = {0}", int.Parse(p_oReq.filter.searchtyperecurrence, CultureInfo.InvariantCulture));
                }
                if (p_oReq.filter.searchsigndatefrom != null)
                {
                    // Dates must be written yyyy-MM-dd. Schema.SQLDate turns them into the date
                    // literal for the user's workgroup. The from value is an inclusive lower bound
                    // and the to value an inclusive upper bound.
                    strWhere += String.Format(" AND DATE_SIGN >= {0}", UMAPILib.Schema.SQLDate(DateTime.ParseExact(p_oReq.filter.searchsigndatefrom, "yyyy-MM-dd", CultureInfo.InvariantCulture), m_oLoggedUser.Workgroup));
                }
                if (p_oReq.filter.searchsigndateto != null)
                {
                    strWhere += String.Format(" AND DATE_SIGN <= {0}", UMAPILib.Schema.SQLDate(DateTime.ParseExact(p_oReq.filter.searchsigndateto, "yyyy-MM-dd", CultureInfo.InvariantCulture), m_oLoggedUser.Workgroup));
                }

                // AMOUNT, in any case and with surrounding spaces, is an alias for the AMOUNT_MAX
                // column; any other accepted name is only upper-cased. Trim applies to the
                // comparison only.
                if (p_oReq.sortedColumn.ToUpper().Trim() == "AMOUNT")
                {
                    p_oReq.sortedColumn = "AMOUNT_MAX";
                }
                else
                {
                    p_oReq.sortedColumn = p_oReq.sortedColumn.ToUpper();
                }
                // For example, sortedColumn amount with sortOrder DESC gives AMOUNT_MAX DESC.
                String strOrderBy = p_oReq.sortedColumn + " " + p_oReq.sortOrder;

                int iTotalRecords = 0;
                // currentPage and pageSize pick the page. The helper fills the list and the total
                // by ref; iTotalRecords stays 0 unless it sets it.
                oMandateList.GetList(ref p_oRep.mandatelist, ref iTotalRecords, p_oReq.currentPage, p_oReq.pageSize, strWhere, strOrderBy);
                // A null list from the helper forces totalRecords to 0, whatever total was
                // returned.
                if (p_oRep.mandatelist == null)
                {
                    p_oRep.totalRecords = 0;
                }
                else
                {
                    p_oRep.totalRecords = iTotalRecords;
                }
            }
            catch (Exception ex)
            {
                if (Debug)
                {
                    Console.WriteLine("MandateList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
                Trace.TraceError("MandateList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                p_oRep.error.number = ex.HResult;
                p_oRep.error.description = ex.Message;
            }
            return p_oRep;
        }

        /// <summary>
        /// Reads one mandate's details through the third-party detail helper. It is gated by the
        /// mandate edit right and uses the AFMANDATEAUTORIS profile, filling the response by ref.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public THDPART.ThdPartAllInfoRep MandateAllInfo(THDPART.ThdPartAllInfoReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("MandateAllInfo method has been called");
            }
            THDPART.ThdPartAllInfoRep p_oRep = new THDPART.ThdPartAllInfoRep();
            p_oRep.error = new THDPART.Erreur();
            try
            {
                // A refused edit right returns its code before the helper runs.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_MANDATELIST_EDIT_))
                {
                    p_oRep.error.number = _RIGHT_MANDATELIST_EDIT_;
                    p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return p_oRep;
                }
                THDPART.m_ThdPartAllInfo(m_oLoggedUser, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFMANDATEAUTORIS"].Profile,
                    p_oReq, ref p_oRep, Debug);
            }
            catch (Exception ex)
            {
                if (Debug)
                {
                    Console.WriteLine("MandateAllInfo error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
                Trace.TraceError("MandateAllInfo error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                p_oRep.error.number = ex.HResult;
                p_oRep.error.description = ex.Message;
            }
            return p_oRep;
        }

        /// <summary>
        /// Delegates with list type "1", _RIGHT_WHITELIST_REVOKE_, the action Revoke and the
        /// AFTHDPARTAUTORIS profile, which are the same arguments as WhiteThdPartRevoke. The
        /// resulting Erreur is wrapped in a ThdPartAuthorizeRep.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public THDPART.ThdPartAuthorizeRep MandateAuthorize(THDPART.ThdPartAuthorizeReq p_oReq)
        {
            THDPART.ThdPartAuthorizeRep p_oRep = new THDPART.ThdPartAuthorizeRep();
            p_oRep.error = THDPART.m_ThdPartAction("1", _RIGHT_WHITELIST_REVOKE_,
                "Revoke", m_oLoggedUser, m_iAuditLang, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFTHDPARTAUTORIS"].Profile, p_oReq.identitieslist, Debug);
            return p_oRep;
        }

        /// <summary>
        /// Creates one mandate. After the create right check, it copies the request fields onto a
        /// MANDATELIST.Mandate, lets CreateUpdateMandate store it for the AFMANDATEAUTORIS profile
        /// and catalog, and writes a mandate audit line with the reference and product.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public MandateCreateRep MandateCreate(MandateCreateReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("MandateCreate method has been called");
            }
            MandateCreateRep p_oRep = new MandateCreateRep();
            p_oRep.error = new Erreur();
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_MANDATELIST_CREATE_))
                {
                    p_oRep.error.number = _RIGHT_MANDATELIST_CREATE_;
                    p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return p_oRep;
                }
                String strProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFMANDATEAUTORIS"].Profile;
                SELLATOR.MANDATELIST oMandateList = new SELLATOR.MANDATELIST(m_objNavXmlWidget, strProfile,
                    m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFMANDATEAUTORIS"].InitCatalog, m_oLoggedUser);
                // Field names differ between contract and helper, for example datebegin becomes
                // date_debut and product becomes vpname. Dates are passed as the client wrote
                // them.
                SELLATOR.MANDATELIST.Mandate oMandate = new SELLATOR.MANDATELIST.Mandate();
                oMandate.amount_max = p_oReq.amountmax;
                oMandate.amount_min = p_oReq.amountmin;
                oMandate.reference = p_oReq.reference;
                oMandate.label = p_oReq.label;
                oMandate.idcrean = p_oReq.idcrean;
                oMandate.date_sign = p_oReq.datesign;
                oMandate.date_debut = p_oReq.datebegin;
                oMandate.date_fin = p_oReq.dateend;
                oMandate.paye_name = p_oReq.payename;
                oMandate.payeur_name = p_oReq.payeurname;
                oMandate.recurrence = p_oReq.recurrence;
                oMandate.vpname = p_oReq.product;
                // CreateUpdateMandate returns the error number and fills the description by ref.
                // The false flag selects creation, while MandateUpdate passes true.
                p_oRep.error.number = oMandateList.CreateUpdateMandate(oMandate, ref p_oRep.error.description, false);

                // The audit line is written whatever number CreateUpdateMandate returned; only an
                // exception skips it.
                String strLog = String.Format(UMAPIException.resourceManager.GetString("Audit.Antifraude.MandateList.Create", m_iAuditLang), p_oReq.reference, p_oReq.product);
                m_oLoggedUser.FunctionalAudit.AddLog(UMAPIAudit.eAuditCategory.CATEGORY_ANTIFRAUDMANDATE, UMAPIAudit.eAuditState.STATE_INFO, strLog);
            }
            catch (Exception ex)
            {
                if (Debug)
                {
                    Console.WriteLine("MandateCreate error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
                Trace.TraceError("MandateCreate error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                p_oRep.error.number = ex.HResult;
                p_oRep.error.description = ex.Message;
            }
            return p_oRep;
        }

        /// <summary>
        /// Same flow as MandateCreate, but gated by the update right and calling
        /// CreateUpdateMandate with true, with its own audit text.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public MandateCreateRep MandateUpdate(MandateCreateReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("MandateUpdate method has been called");
            }
            MandateCreateRep p_oRep = new MandateCreateRep();
            p_oRep.error = new Erreur();
            try
            {
                // A refused update right returns before the helper is built.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_MANDATELIST_UPDATE_))
                {
                    p_oRep.error.number = _RIGHT_MANDATELIST_UPDATE_;
                    p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return p_oRep;
                }
                String strProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFMANDATEAUTORIS"].Profile;
                SELLATOR.MANDATELIST oMandateList = new SELLATOR.MANDATELIST(m_objNavXmlWidget, strProfile,
                    m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFMANDATEAUTORIS"].InitCatalog, m_oLoggedUser);
                SELLATOR.MANDATELIST.Mandate oMandate = new SELLATOR.MANDATELIST.Mandate();
                oMandate.amount_max = p_oReq.amountmax;
                oMandate.amount_min = p_oReq.amountmin;
                oMandate.reference = p_oReq.reference;
                oMandate.label = p_oReq.label;
                oMandate.idcrean = p_oReq.idcrean;
                oMandate.date_sign = p_oReq.datesign;
                oMandate.date_debut = p_oReq.datebegin;
                oMandate.date_fin = p_oReq.dateend;
                oMandate.paye_name = p_oReq.payename;
                oMandate.payeur_name = p_oReq.payeurname;
                oMandate.recurrence = p_oReq.recurrence;
                oMandate.vpname = p_oReq.product;
                // The true flag selects the update path of CreateUpdateMandate; its return value
                // is the response's error number.
                p_oRep.error.number = oMandateList.CreateUpdateMandate(oMandate, ref p_oRep.error.description, true);

                // Audited after the call, whatever number it returned.
                String strLog = String.Format(UMAPIException.resourceManager.GetString("Audit.Antifraude.MandateList.Update", m_iAuditLang), p_oReq.reference, p_oReq.product);
                m_oLoggedUser.FunctionalAudit.AddLog(UMAPIAudit.eAuditCategory.CATEGORY_ANTIFRAUDMANDATE, UMAPIAudit.eAuditState.STATE_INFO, strLog);
            }
            catch (Exception ex)
            {
                if (Debug)
                {
                    Console.WriteLine("MandateUpdate error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
                Trace.TraceError("MandateUpdate error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                p_oRep.error.number = ex.HResult;
                p_oRep.error.description = ex.Message;
            }
            return p_oRep;
        }

        /// <summary>
        /// Deletes mandates by reference, creditor id and product. Each key is origin-checked and
        /// then deleted with its own audit line. No transaction is opened, so rows deleted before a
        /// failing key stay deleted, and the loop stops at the failure.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public MandateDeleteRep MandateDelete(MandateDeleteReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("MandateDelete method has been called");
            }
            MandateDeleteRep p_oRep = new MandateDeleteRep();
            p_oRep.error = new Erreur();
            // A missing or empty list returns an empty error before the rights check and before
            // any connection is opened.
            if (p_oReq.identitieslist == null || p_oReq.identitieslist.Count == 0)
            {
                return p_oRep;
            }

            ADODB.Connection oConnection = new ADODB.Connection();
            ADODB.Command oCommand = new ADODB.Command();
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_MANDATELIST_DELETE_))
                {
                    p_oRep.error.number = _RIGHT_MANDATELIST_DELETE_;
                    p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return p_oRep;
                }
                // The connection opens only after the right is granted. The user's
                // ActiveConnection string is used with empty credentials.
                oConnection.Open(m_oLoggedUser.ActiveConnection, "", "", (int)ADODB.ConnectOptionEnum.adConnectUnspecified);
                oCommand.ActiveConnection = oConnection;

                String strProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFMANDATEAUTORIS"].Profile;
                for (int i = 0; i < p_oReq.identitieslist.Count; i++)
                {
                    MandateKeyInfoReq oMandateKey = p_oReq.identitieslist[i];
                    // m_CheckOrigin receives the open connection and this key's product before
                    // each delete. An exception from it stops the loop before the row is deleted.
                    SELLATOR.Common.m_CheckOrigin(m_oLoggedUser, strProfile, oConnection, oMandateKey.product);
                    // All three key parts must match, with apostrophes doubled, so one call can
                    // remove several rows only if they share this exact key.
                    oCommand.CommandText = String.Format("DELETE FROM DTSAFWHITEMANDAT WHERE REFERENCE = N'{0}' AND IDCREAN = N'{1}' AND VPNAME = N'{2}'",
                        m_SqlQuote(oMandateKey.reference), m_SqlQuote(oMandateKey.idcrean), m_SqlQuote(oMandateKey.product));
                    m_ExecuteNoRecords(oCommand);

                    // One audit line per deleted key, carrying its reference.
                    String strLog = String.Format(UMAPIException.resourceManager.GetString("Audit.Antifraude.MandateList.Delete", m_iAuditLang), oMandateKey.reference);
                    m_oLoggedUser.FunctionalAudit.AddLog(UMAPIAudit.eAuditCategory.CATEGORY_ANTIFRAUDMANDATE, UMAPIAudit.eAuditState.STATE_INFO, strLog);
                }
                // Nulling oConnection after Close lets the finally block skip it; finally closes
                // only a connection that an exception left open.
                oCommand = null;
                oConnection.Close();
                oConnection = null;
            }
            catch (Exception ex)
            {
                // This catch does not call Trace.TraceError; the error reaches the console only
                // when Debug is on.
                p_oRep.error.number = ex.HResult;
                p_oRep.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("MandateDelete error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            finally
            {
                if (oConnection != null && oConnection.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    oConnection.Close();
                }
            }
            return p_oRep;
        }

        /// <summary>
        /// Imports a batch of mandates for one product. Each row's amounts and dates are parsed and
        /// the row is handed to MANDATELIST.ImportMandate, which counts creations and
        /// modifications. Success is audited only when no row returned an error; any exception is
        /// audited as an error under the same prefix.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public MandateImportRep MandateImport(MandateImportReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("MandateImport method has been called");
            }
            MandateImportRep p_oRep = new MandateImportRep();
            p_oRep.iNbOfCrea = 0;
            p_oRep.iNbOfMod = 0;
            p_oRep.error = new Erreur();
            // The audit prefix is built before the try, so both the rights refusal and the catch
            // can reuse it.
            String strLogImport = String.Format(UMAPIException.resourceManager.GetString("Audit.Antifraude.MandateList.Import", m_iAuditLang), p_oReq.product);
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_MANDATELIST_IMPORT_))
                {
                    // Unlike the other mandate operations, a refused import right is also written
                    // to the audit log.
                    m_oLoggedUser.FunctionalAudit.AddLog(UMAPIAudit.eAuditCategory.CATEGORY_ANTIFRAUDMANDATE, UMAPIAudit.eAuditState.STATE_ERROR,
                        String.Format("{0} : {1}", strLogImport, _PERMISSION_ERROR_MSG_));
                    p_oRep.error.number = _RIGHT_MANDATELIST_IMPORT_;
                    p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return p_oRep;
                }
                String strProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFMANDATEAUTORIS"].Profile;
                SELLATOR.MANDATELIST oMandateList = new SELLATOR.MANDATELIST(m_objNavXmlWidget, strProfile,
                    m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFMANDATEAUTORIS"].InitCatalog, m_oLoggedUser);
                SELLATOR.MANDATELIST.Mandate oMandate = new SELLATOR.MANDATELIST.Mandate();
                // One Mandate object is reused for all rows. Every field is reassigned on each
                // pass, so no value carries over from the previous row. A null mandate list raises
                // and is reported as an error.
                foreach (SELLATOR.MANDATELIST.MandateImport oMandateImport in p_oReq.mandate)
                {
                    // Amounts are parsed with the invariant culture, so 1000.01 reads with a dot
                    // as the decimal separator. An unparsable amount stops the whole import at
                    // that row.
                    oMandate.amount_max = decimal.Parse(oMandateImport.max_amount, CultureInfo.InvariantCulture);
                    oMandate.amount_min = decimal.Parse(oMandateImport.min_amount, CultureInfo.InvariantCulture);
                    oMandate.reference = oMandateImport.rum;
                    oMandate.label = oMandateImport.label;
                    oMandate.idcrean = oMandateImport.ics;
                    // Dates arrive as day/month/year text and are stored as month/day/year text. A
                    // value in any other shape raises FormatException and stops the import at that
                    // row.
                    oMandate.date_sign = DateTime.ParseExact(oMandateImport.date_signature, "dd/MM/yyyy", CultureInfo.InvariantCulture).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
                    oMandate.date_debut = DateTime.ParseExact(oMandateImport.begin_date, "dd/MM/yyyy", CultureInfo.InvariantCulture).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
                    oMandate.date_fin = DateTime.ParseExact(oMandateImport.end_date, "dd/MM/yyyy", CultureInfo.InvariantCulture).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
                    oMandate.paye_name = oMandateImport.creditor_name;
                    oMandate.payeur_name = oMandateImport.debtor_name;
                    oMandate.recurrence = oMandateImport.type;
                    oMandate.vpname = p_oReq.product;
                    // The creation and modification counters and the description accumulate across
                    // rows through ref. A non-zero return is kept as error.number, and later
                    // non-zero returns overwrite it, while zero returns leave it unchanged.
                    int iImportRet = oMandateList.ImportMandate(oMandate, ref p_oRep.error.description, ref p_oRep.iNbOfCrea, ref p_oRep.iNbOfMod);
                    if (iImportRet != 0)
                    {
                        p_oRep.error.number = iImportRet;
                    }
                }
                // The success audit reports the product and both counters, and only when no row
                // returned an error.
                if (p_oRep.error.number == 0)
                {
                    String strLog = String.Format(UMAPIException.resourceManager.GetString("Audit.Antifraude.MandateList.ImportSuccess", m_iAuditLang),
                        p_oReq.product, p_oRep.iNbOfCrea, p_oRep.iNbOfMod);
                    m_oLoggedUser.FunctionalAudit.AddLog(UMAPIAudit.eAuditCategory.CATEGORY_ANTIFRAUDMANDATE, UMAPIAudit.eAuditState.STATE_INFO, strLog);
                }
            }
            catch (Exception ex)
            {
                // The error audit carries the prefix plus the exception message; rows imported
                // before the failure are not rolled back here.
                m_oLoggedUser.FunctionalAudit.AddLog(UMAPIAudit.eAuditCategory.CATEGORY_ANTIFRAUDMANDATE, UMAPIAudit.eAuditState.STATE_ERROR,
                    String.Format("{0} : {1}", strLogImport, ex.Message));
                if (Debug)
                {
                    Console.WriteLine("MandateImport error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
                Trace.TraceError("MandateImport error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                p_oRep.error.number = ex.HResult;
                p_oRep.error.description = ex.Message;
            }
            return p_oRep;
        }

        /// <summary>
        /// Lists OFAC identities. After the access right check, the request is copied into an
        /// Ofacsqlparams object; OfacIdentityList returns the rows and fills totalRecords by ref.
        /// Programs and countries are added only when filter lists are requested.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public OfficialExcludeOfacListRep OfficialExcludeOfacList(OfficialExcludeOfacListReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("OfficialExcludeOfacList method has been called");
            }
            OfficialExcludeOfacListRep p_oRep = new OfficialExcludeOfacListRep();
            p_oRep.error = new Erreur();
            p_oRep.identities = new List<SELLATOR.OfficialExclude.OfacIdentity>();
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_OFFICIALEXCLUDE_OFAC_ACCESS_))
                {
                    p_oRep.error.number = _RIGHT_OFFICIALEXCLUDE_OFAC_ACCESS_;
                    p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return p_oRep;
                }
                SELLATOR.OfficialExclude.Ofacsqlparams oParams = new SELLATOR.OfficialExclude.Ofacsqlparams();
                oParams.sortedColumn = p_oReq.sortedColumn;
                oParams.sortOrder = p_oReq.sortOrder;
                oParams.pageSize = p_oReq.pageSize;
                oParams.currentPage = p_oReq.currentPage;
                // An empty filter is always supplied, so the helper never receives a null filter
                // even when the request has none.
                oParams.filter = new SELLATOR.OfficialExclude.Ofacsqlfilter();
                if (p_oReq.filter != null)
                {
                    // -1, the contract default, means no id filter and is sent as null; any other
                    // value is sent as its decimal text.
                    oParams.filter.searchid = p_oReq.filter.searchid == -1 ? null : p_oReq.filter.searchid.ToString();
                    oParams.filter.searchtype = p_oReq.filter.searchtype;
                    oParams.filter.searchprogram = p_oReq.filter.searchprogram;
                    oParams.filter.searchlist = p_oReq.filter.searchlist;
                    oParams.filter.searchcountry = p_oReq.filter.searchcountry;
                    oParams.filter.searchname = p_oReq.filter.searchname;
                    oParams.filter.searchidnumber = p_oReq.filter.searchidnumber;
                    oParams.filter.searchaddress = p_oReq.filter.searchaddress;
                    oParams.filter.searchstate = p_oReq.filter.searchstate;
                    oParams.filter.searchcity = p_oReq.filter.searchcity;
                    oParams.filter.searchinfos = p_oReq.filter.searchinfos;
                }
                // bGetCount is passed through, so whether totalRecords is computed depends on the
                // helper.
                oParams.bGetCount = p_oReq.bGetCount;
                p_oRep.identities = SELLATOR.OfficialExclude.OfacIdentityList(m_oLoggedUser, oParams, ref p_oRep.totalRecords);
                if (p_oReq.bGetFiltersList)
                {
                    // Programs are requested for the OFAC list code; countries use the user's
                    // language mapping.
                    p_oRep.programs = SELLATOR.OfficialExclude.ProgramList("OFAC", m_oLoggedUser);
                    p_oRep.countries = m_GetCountryList();
                }
            }
            catch (Exception ex)
            {
                p_oRep.error.number = ex.HResult;
                p_oRep.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("OfficialExcludeOfacList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            return p_oRep;
        }

        /// <summary>
        /// Returns one OFAC edition as base64. SELLATOR.OfficialExclude.Edition writes a file for
        /// the id and returns its path. That file is zipped, read, encoded and then deleted.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public OfficialExcludeOfacEditionRep OfficialExcludeOfacEdition(OfficialExcludeOfacEditionReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("OfficialExcludeOfacEdition method has been called");
            }
            OfficialExcludeOfacEditionRep p_oRep = new OfficialExcludeOfacEditionRep();
            p_oRep.error = new Erreur();
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_OFFICIALEXCLUDE_OFAC_ACCESS_))
                {
                    p_oRep.error.number = _RIGHT_OFFICIALEXCLUDE_OFAC_ACCESS_;
                    p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return p_oRep;
                }
                // The path is tested with File.Exists, so a missing or empty path leaves
                // filecontent null with error 0.
                String strEditionFile = SELLATOR.OfficialExclude.Edition(m_oLoggedUser, p_oReq.id, "OFAC");
                if (File.Exists(strEditionFile))
                {
                    // JsonHelpers.ZipInFile returns the path of the archive, whose bytes are read
                    // whole into memory before encoding.
                    byte[] arrFileContent = File.ReadAllBytes(JsonHelpers.ZipInFile(new List<String>() { strEditionFile }));
                    p_oRep.filecontent = Convert.ToBase64String(arrFileContent);
                    // The edition file is removed only after its zipped copy has been read.
                    File.Delete(strEditionFile);
                }
            }
            catch (Exception ex)
            {
                p_oRep.error.number = ex.HResult;
                p_oRep.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("OfficialExcludeOfacEdition error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            return p_oRep;
        }

        /// <summary>
        /// Same flow as OfficialExcludeOfacList for the UN list. Its filter has a postal code
        /// instead of state and list fields, and programs are requested with the UN list code.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public OfficialExcludeUnListRep OfficialExcludeUnList(OfficialExcludeUnListReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("OfficialExcludeUnList method has been called");
            }
            OfficialExcludeUnListRep p_oRep = new OfficialExcludeUnListRep();
            p_oRep.error = new Erreur();
            p_oRep.identities = new List<SELLATOR.OfficialExclude.UnIdentity>();
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_OFFICIALEXCLUDE_UN_ACCESS_))
                {
                    p_oRep.error.number = _RIGHT_OFFICIALEXCLUDE_UN_ACCESS_;
                    p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return p_oRep;
                }
                SELLATOR.OfficialExclude.Unsqlparams oParams = new SELLATOR.OfficialExclude.Unsqlparams();
                oParams.sortedColumn = p_oReq.sortedColumn;
                oParams.sortOrder = p_oReq.sortOrder;
                oParams.pageSize = p_oReq.pageSize;
                oParams.currentPage = p_oReq.currentPage;
                oParams.filter = new SELLATOR.OfficialExclude.Unsqlfilter();
                if (p_oReq.filter != null)
                {
                    // -1 means no id filter, as in the OFAC listing.
                    oParams.filter.searchid = p_oReq.filter.searchid == -1 ? null : p_oReq.filter.searchid.ToString();
                    oParams.filter.searchtype = p_oReq.filter.searchtype;
                    oParams.filter.searchprogram = p_oReq.filter.searchprogram;
                    oParams.filter.searchcountry = p_oReq.filter.searchcountry;
                    oParams.filter.searchname = p_oReq.filter.searchname;
                    oParams.filter.searchidnumber = p_oReq.filter.searchidnumber;
                    oParams.filter.searchaddress = p_oReq.filter.searchaddress;
                    oParams.filter.searchpostalcode = p_oReq.filter.searchpostalcode;
                    oParams.filter.searchcity = p_oReq.filter.searchcity;
                    oParams.filter.searchinfos = p_oReq.filter.searchinfos;
                }
                oParams.bGetCount = p_oReq.bGetCount;
                // The rows come back as the return value and the total by ref.
                p_oRep.identities = SELLATOR.OfficialExclude.UnIdentityList(m_oLoggedUser, oParams, ref p_oRep.totalRecords);
                if (p_oReq.bGetFiltersList)
                {
                    p_oRep.programs = SELLATOR.OfficialExclude.ProgramList("UN", m_oLoggedUser);
                    p_oRep.countries = m_GetCountryList();
                }
            }
            catch (Exception ex)
            {
                p_oRep.error.number = ex.HResult;
                p_oRep.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("OfficialExcludeUnList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            return p_oRep;
        }

        /// <summary>
        /// Same flow as OfficialExcludeOfacEdition, gated by the UN access right and passing the UN
        /// list code.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public OfficialExcludeUnEditionRep OfficialExcludeUnEdition(OfficialExcludeUnEditionReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("OfficialExcludeUnEdition method has been called");
            }
            OfficialExcludeUnEditionRep p_oRep = new OfficialExcludeUnEditionRep();
            p_oRep.error = new Erreur();
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_OFFICIALEXCLUDE_UN_ACCESS_))
                {
                    p_oRep.error.number = _RIGHT_OFFICIALEXCLUDE_UN_ACCESS_;
                    p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return p_oRep;
                }
                // The path is checked with File.Exists before reading, as in the OFAC edition.
                String strEditionFile = SELLATOR.OfficialExclude.Edition(m_oLoggedUser, p_oReq.id, "UN");
                if (File.Exists(strEditionFile))
                {
                    byte[] arrFileContent = File.ReadAllBytes(JsonHelpers.ZipInFile(new List<String>() { strEditionFile }));
                    p_oRep.filecontent = Convert.ToBase64String(arrFileContent);
                    File.Delete(strEditionFile);
                }
            }
            catch (Exception ex)
            {
                p_oRep.error.number = ex.HResult;
                p_oRep.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("OfficialExcludeUnEdition error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            return p_oRep;
        }

        /// <summary>
        /// Same flow as OfficialExcludeUnList for the EU list, with its own right, its own params
        /// type and the EU list code for programs.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public OfficialExcludeEuListRep OfficialExcludeEuList(OfficialExcludeEuListReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("OfficialExcludeEuList method has been called");
            }
            OfficialExcludeEuListRep p_oRep = new OfficialExcludeEuListRep();
            p_oRep.error = new Erreur();
            p_oRep.identities = new List<SELLATOR.OfficialExclude.EuIdentity>();
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_OFFICIALEXCLUDE_EU_ACCESS_))
                {
                    p_oRep.error.number = _RIGHT_OFFICIALEXCLUDE_EU_ACCESS_;
                    p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return p_oRep;
                }
                SELLATOR.OfficialExclude.Eusqlparams oParams = new SELLATOR.OfficialExclude.Eusqlparams();
                oParams.sortedColumn = p_oReq.sortedColumn;
                oParams.sortOrder = p_oReq.sortOrder;
                oParams.pageSize = p_oReq.pageSize;
                oParams.currentPage = p_oReq.currentPage;
                oParams.filter = new SELLATOR.OfficialExclude.Eusqlfilter();
                if (p_oReq.filter != null)
                {
                    // -1 means no id filter, as in the other listings.
                    oParams.filter.searchid = p_oReq.filter.searchid == -1 ? null : p_oReq.filter.searchid.ToString();
                    oParams.filter.searchtype = p_oReq.filter.searchtype;
                    oParams.filter.searchprogram = p_oReq.filter.searchprogram;
                    oParams.filter.searchcountry = p_oReq.filter.searchcountry;
                    oParams.filter.searchname = p_oReq.filter.searchname;
                    oParams.filter.searchidnumber = p_oReq.filter.searchidnumber;
                    oParams.filter.searchaddress = p_oReq.filter.searchaddress;
                    oParams.filter.searchpostalcode = p_oReq.filter.searchpostalcode;
                    oParams.filter.searchcity = p_oReq.filter.searchcity;
                    oParams.filter.searchinfos = p_oReq.filter.searchinfos;
                }
                oParams.bGetCount = p_oReq.bGetCount;
                p_oRep.identities = SELLATOR.OfficialExclude.EuIdentityList(m_oLoggedUser, oParams, ref p_oRep.totalRecords);
                if (p_oReq.bGetFiltersList)
                {
                    p_oRep.programs = SELLATOR.OfficialExclude.ProgramList("EU", m_oLoggedUser);
                    p_oRep.countries = m_GetCountryList();
                }
            }
            catch (Exception ex)
            {
                p_oRep.error.number = ex.HResult;
                p_oRep.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("OfficialExcludeEuList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            return p_oRep;
        }

        /// <summary>
        /// Same flow as the other edition operations, gated by the EU access right and passing the
        /// EU list code.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public OfficialExcludeEuEditionRep OfficialExcludeEuEdition(OfficialExcludeEuEditionReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("OfficialExcludeEuEdition method has been called");
            }
            OfficialExcludeEuEditionRep p_oRep = new OfficialExcludeEuEditionRep();
            p_oRep.error = new Erreur();
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_OFFICIALEXCLUDE_EU_ACCESS_))
                {
                    p_oRep.error.number = _RIGHT_OFFICIALEXCLUDE_EU_ACCESS_;
                    p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return p_oRep;
                }
                // A missing file leaves filecontent null and the error at 0.
                String strEditionFile = SELLATOR.OfficialExclude.Edition(m_oLoggedUser, p_oReq.id, "EU");
                if (File.Exists(strEditionFile))
                {
                    byte[] arrFileContent = File.ReadAllBytes(JsonHelpers.ZipInFile(new List<String>() { strEditionFile }));
                    p_oRep.filecontent = Convert.ToBase64String(arrFileContent);
                    File.Delete(strEditionFile);
                }
            }
            catch (Exception ex)
            {
                p_oRep.error.number = ex.HResult;
                p_oRep.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("OfficialExcludeEuEdition error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            return p_oRep;
        }

        /// <summary>
        /// Accepts a compressed bank file and queues a job for it. It checks the create-job right,
        /// gives the file a new upper-case GUID as its id, unzips it to a temporary file, lets
        /// BankFile.CreateJob record the job for the AFDEMATFILE profile and catalog, and then
        /// wakes the workgroup's waiting task through its AutoResetEvent.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public PostBankfileToDematRep PostBankfileToDemat(PostBankfileToDematReq p_oDataReq)
        {
            if (Debug)
            {
                Console.WriteLine("PostBankfileToDemat method has been called");
            }
            String strFilePath = "";
            PostBankfileToDematRep p_oRep = new PostBankfileToDematRep();
            p_oRep.error = new Erreur();
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_DEMATFILE_CREATEJOB_))
                {
                    p_oRep.error.number = _RIGHT_DEMATFILE_CREATEJOB_;
                    p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return p_oRep;
                }
                // A GUID in upper-case text, for example 37166A42-B400-4672-9F4B-54065E3825DC in
                // shape. It names both the temporary file and the job.
                String strIdFile = Guid.NewGuid().ToString().ToUpper();
                // idfile is set before any processing, so a failed call still returns the id it
                // allocated.
                p_oRep.idfile = strIdFile;
                // The payload must be base64 text; a malformed value raises FormatException before
                // any file is written. The decoded bytes are unzipped under the afpost area, and
                // the returned path is kept for cleanup.
                strFilePath = JsonHelpers.UnzipInFile(Convert.FromBase64String(p_oDataReq.file), strIdFile, "afpost", true);

                String strProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFDEMATFILE"].Profile;
                String strInitCatalog = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFDEMATFILE"].InitCatalog;
                // The helper gets the shared navigator, the profile, the catalog prefix and the
                // user code. DsnFi then gives it the user's connection string.
                SELLATOR.BankFile oBankFile = new SELLATOR.BankFile(m_objNavXmlWidget, strProfile, strInitCatalog, m_oLoggedUser.Code);
                oBankFile.Debug = Debug;
                oBankFile.DsnFi = m_oLoggedUser.ActiveConnection;
                // fmttype is parsed as an integer, so a missing or non-numeric value raises here
                // and no job is created. The WIDGETDEMAT label and zero numeric argument are fixed
                // for jobs posted through this operation.
                oBankFile.CreateJob(strFilePath, p_oDataReq.origin, int.Parse(p_oDataReq.fmttype), p_oDataReq.fmtname, strIdFile, strProfile,
                    m_oLoggedUser.Code, strInitCatalog, 0L, "WIDGETDEMAT", "");

                // Signalled only after CreateJob returns, so the woken task can find the new job.
                // Each Set releases one waiting thread.
                ShutdownAfEventTask1[m_oLoggedUser.Workgroup].Set();
            }
            catch (Exception ex)
            {
                p_oRep.error.number = ex.HResult;
                p_oRep.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("PostBankfileToDemat error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            finally
            {
                // Cleanup runs even after an error. strFilePath stays empty when the failure came
                // before the unzip, and Debug keeps the file on disk.
                if (strFilePath != "" && File.Exists(strFilePath) && !Debug)
                {
                    File.Delete(strFilePath);
                }
            }
            return p_oRep;
        }

        /// <summary>
        /// Reports a bank file job's state. After the follow-job right check, BankFile.FollowJob
        /// looks the job up by file id and origin and returns a message and a numeric status, which
        /// is sent back as text.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public FollowBankfileToDematRep FollowBankfileToDemat(FollowBankfileToDematReq p_oDataReq)
        {
            if (Debug)
            {
                Console.WriteLine("FollowBankfileToDemat method has been called");
            }
            FollowBankfileToDematRep p_oRep = new FollowBankfileToDematRep();
            p_oRep.error = new Erreur();
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_DEMATFILE_FOLLOWJOB_))
                {
                    p_oRep.error.number = _RIGHT_DEMATFILE_FOLLOWJOB_;
                    p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return p_oRep;
                }
                String strProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFDEMATFILE"].Profile;
                SELLATOR.BankFile oBankFile = new SELLATOR.BankFile(m_objNavXmlWidget, strProfile,
                    m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFDEMATFILE"].InitCatalog, m_oLoggedUser.Code);
                oBankFile.Debug = Debug;
                oBankFile.DsnFi = m_oLoggedUser.ActiveConnection;
                // Item1 is the message and Item2 the status; a null tuple raises and is reported
                // as an error.
                Tuple<String, int> oJobState = oBankFile.FollowJob(p_oDataReq.idfile, p_oDataReq.origin);
                p_oRep.message = oJobState.Item1;
                p_oRep.status = oJobState.Item2.ToString();
            }
            catch (Exception ex)
            {
                p_oRep.error.number = ex.HResult;
                p_oRep.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("FollowBankfileToDemat error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            return p_oRep;
        }

        /// <summary>
        /// Lists risk transaction rules for the AFRISKTRANS profile. After the access right check,
        /// RISKTRANS.GetList fills the rows by ref. When filter lists are requested, the same
        /// helper fills products, debtors, banks and accounts, and countries and currencies are
        /// added in the user's language.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public RisktransListRep RisktransList(RisktransListReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("RisktransList method has been called");
            }
            RisktransListRep p_oRep = new RisktransListRep();
            p_oRep.error = new Erreur();
            p_oRep.risktranslist = new List<SELLATOR.RISKTRANS.Risktrans>();
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_RISK_TRANSACTION_ACCESS_))
                {
                    p_oRep.error.number = _RIGHT_RISK_TRANSACTION_ACCESS_;
                    p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return p_oRep;
                }
                // The profile is returned to the client and also configures the helper.
                p_oRep.widgetprofile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFRISKTRANS"].Profile;
                SELLATOR.RISKTRANS oRiskTrans = new SELLATOR.RISKTRANS(m_objNavXmlWidget, p_oRep.widgetprofile,
                    m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFRISKTRANS"].InitCatalog, m_oLoggedUser);
                oRiskTrans.GetList(ref p_oRep.risktranslist);
                if (p_oReq.bGetFiltersList)
                {
                    // Four lists are filled by ref in one call.
                    oRiskTrans.GetFilterList(ref p_oRep.products, ref p_oRep.debtorlist, ref p_oRep.debtorbanklist, ref p_oRep.debtoraccountlist);
                    p_oRep.countries = m_GetCountryList();
                    p_oRep.currencies = m_GetCurrencyList();
                }
            }
            catch (Exception ex)
            {
                p_oRep.error.number = ex.HResult;
                p_oRep.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("RisktransList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            return p_oRep;
        }

        /// <summary>
        /// Creates one risk rule inside a transaction. It inserts the header row, finds its
        /// generated RISKID again by matching the values just written, then for each element
        /// inserts an element row, finds its id the same way and stores name and value rows. Any
        /// exception leaves the transaction uncommitted, and finally rolls it back.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public RisktransCreateRep RisktransCreate(RisktransCreateReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("RisktransCreate method has been called");
            }
            RisktransCreateRep p_oRep = new RisktransCreateRep();
            p_oRep.error = new Erreur();
            ADODB.Connection oConnection = new ADODB.Connection();
            ADODB.Command oCommand = new ADODB.Command();
            ADODB.Recordset oRecordset = new ADODB.Recordset();
            // The Random is created per call with a time-based seed; it only produces the marker
            // used to find the rows just inserted.
            Random oRandom = new Random();
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_RISK_TRANSACTION_CREATE_))
                {
                    p_oRep.error.number = _RIGHT_RISK_TRANSACTION_CREATE_;
                    p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return p_oRep;
                }
                oConnection.Open(m_oLoggedUser.ActiveConnection, "", "", (int)ADODB.ConnectOptionEnum.adConnectUnspecified);
                oCommand.ActiveConnection = oConnection;
                // Every insert below runs in this transaction, so a failure part way through
                // leaves no partial rule behind once finally rolls back.
                oConnection.BeginTrans();

                // The product's origin is checked for the caller before anything is written; an
                // exception from the check aborts the transaction.
                SELLATOR.Common.m_CheckOrigin(m_oLoggedUser, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFRISKTRANS"].Profile, oConnection, p_oReq.product);

                // Masking with int.MaxValue clears the sign bit, so Next always gets a
                // non-negative upper bound. For example, a hash of -5 becomes 2147483643. A bound
                // of 0 makes Next return 0.
                String strRandom = oRandom.Next(oRandom.GetHashCode() & int.MaxValue).ToString();
                // One timestamp for the whole call. The header and every element share it through
                // the single RECDATE parameter.
                DateTime dtRecDate = DateTime.Now;

                // Création de la transaction à risque
                oCommand.CommandText = String.Format("INSERT INTO DTSAFTRNRISK (LABEL, VPNAME, RANDOM, RISKTYPE, RECDATE) VALUES (N'{0}', N'{1}', {2}, {3}, ?)",
                    m_SqlQuote(p_oReq.description), m_SqlQuote(p_oReq.product), strRandom, m_SqlQuote(p_oReq.type));
                // The parameter is appended once and stays on the command. Every later command
                // text with a ? is bound to the same dtRecDate, which is what lets each re-select
                // find exactly the row just inserted.
                oCommand.Parameters.Append(oCommand.CreateParameter("RECDATE", ADODB.DataTypeEnum.adDBTimeStamp, ADODB.ParameterDirectionEnum.adParamInput, 50, dtRecDate));
                m_ExecuteNoRecords(oCommand);

                // The generated key is recovered by matching product, random marker, label, type
                // and timestamp, because the insert does not return it.
                oCommand.CommandText = String.Format("SELECT RISKID FROM DTSAFTRNRISK WHERE VPNAME = N'{0}' AND RANDOM = {1} AND LABEL = N'{2}' AND RISKTYPE = {3} AND RECDATE = ?",
                    m_SqlQuote(p_oReq.product), strRandom, m_SqlQuote(p_oReq.description), m_SqlQuote(p_oReq.type));
                oRecordset = m_ExecuteQuery(oCommand);
                // No matching row throws, which skips the commit so that finally rolls back.
                if (oRecordset.EOF)
                {
                    throw new Exception("Can't get risk id");
                }
                // RISKID of the new rule. It is returned to the client and used as the parent id
                // of every element.
                p_oRep.elmntid = oRecordset[0].ToString();

                if (p_oReq.elements == null)
                {
                    p_oReq.elements = new List<RisktransElementReq>();
                }
                // An empty list gets one blank element, so at least one element row always exists
                // to carry the type-level settings below.
                if (p_oReq.elements.Count == 0)
                {
                    p_oReq.elements.Add(new RisktransElementReq());
                }

                // Création des éléments et de leurs données
                for (int i = 0; i < p_oReq.elements.Count; i++)
                {
                    // ELTPOS is the 1-based position in the request, so the first element gets 1
                    // and the third gets 3.
                    oCommand.CommandText = String.Format("INSERT INTO DTSAFTRNRISKELMNT (RISKID, RANDOM, ELTPOS, RECDATE) VALUES ({0}, {1}, {2}, ?)",
                        m_SqlQuote(p_oRep.elmntid), strRandom, i + 1);
                    m_ExecuteNoRecords(oCommand);

                    // The element id is found the same way as the header id, adding the position
                    // to the match.
                    oCommand.CommandText = String.Format("SELECT RISKELMNTID FROM DTSAFTRNRISKELMNT WHERE RISKID = {0} AND RANDOM = {1} AND ELTPOS = {2} AND RECDATE = ?",
                        m_SqlQuote(p_oRep.elmntid), strRandom, i + 1);
                    oRecordset = m_ExecuteQuery(oCommand);
                    if (oRecordset.EOF)
                    {
                        throw new Exception("Can't get risk element id");
                    }
                    String strRiskElmntId = oRecordset[0].ToString();

                    // Type 2 stores SAMECREDCOUNTRY. Types 1 and 2 store TYPDEF. Type 3 stores the
                    // duplicate settings. Type 0 stores nothing here, only the element properties.
                    if (p_oReq.type == "2")
                    {
                        m_InsertRiskData(oCommand, strRiskElmntId, "SAMECREDCOUNTRY", p_oReq.samecredcountry);
                    }
                    if (p_oReq.type == "1" || p_oReq.type == "2")
                    {
                        m_InsertRiskData(oCommand, strRiskElmntId, "TYPDEF", p_oReq.typdef);
                    }
                    // For type 3, the amount and currency flag and the execution date flag are
                    // always stored. The duplicate allowance is stored only when sameexecdate is
                    // 0, and its count and period only when authorizeduplicates is 1 and they are
                    // non-null.
                    if (p_oReq.type == "3")
                    {
                        m_InsertRiskData(oCommand, strRiskElmntId, "SAMEAMOUNTCURRENCY", p_oReq.sameamountcurrency);
                        m_InsertRiskData(oCommand, strRiskElmntId, "SAMEEXECDATE", p_oReq.sameexecdate);
                        if (p_oReq.sameexecdate == "0")
                        {
                            m_InsertRiskData(oCommand, strRiskElmntId, "AUTHORIZEDUPLICATES", p_oReq.authorizeduplicates);
                            if (p_oReq.authorizeduplicates == "1")
                            {
                                if (p_oReq.authorizeduplicatesnb != null)
                                {
                                    m_InsertRiskData(oCommand, strRiskElmntId, "AUTHORIZEDUPLICATESNB", p_oReq.authorizeduplicatesnb);
                                }
                                if (p_oReq.authorizeduplicatesperiod != null)
                                {
                                    m_InsertRiskData(oCommand, strRiskElmntId, "AUTHORIZEDUPLICATESPERIOD", p_oReq.authorizeduplicatesperiod);
                                }
                            }
                        }
                        // These three flags are stored for every type 3 element, with their
                        // contract defaults when the client omits them.
                        m_InsertRiskData(oCommand, strRiskElmntId, "SAMECPTDEB", p_oReq.samecptdeb);
                        m_InsertRiskData(oCommand, strRiskElmntId, "SAMECREDITOR", p_oReq.samecreditor);
                        m_InsertRiskData(oCommand, strRiskElmntId, "SAMECPTCRED", p_oReq.samecptcred);
                        // The horizon is optional. Period type and count are stored only for
                        // HISTODEFINED and only when present. For example, HISTODEFINED with 3 and
                        // MONTH yields three rows.
                        if (p_oReq.searchhorizon != null)
                        {
                            m_InsertRiskData(oCommand, strRiskElmntId, "SEARCHHORIZON", p_oReq.searchhorizon);
                            if (p_oReq.searchhorizon == "HISTODEFINED")
                            {
                                if (p_oReq.horizonperiodtype != null)
                                {
                                    m_InsertRiskData(oCommand, strRiskElmntId, "HORIZONPERIODTYPE", p_oReq.horizonperiodtype);
                                }
                                if (p_oReq.horizonperiodnb != null)
                                {
                                    m_InsertRiskData(oCommand, strRiskElmntId, "HORIZONPERIODNB", p_oReq.horizonperiodnb);
                                }
                            }
                        }
                    }

                    // Every non-null property of the element becomes one data row, named by the
                    // upper-cased property name. For example, amountoperator > becomes
                    // AMOUNTOPERATOR with value >. Renaming a property therefore renames the
                    // stored data.
                    foreach (PropertyInfo oProperty in p_oReq.elements[i].GetType().GetProperties())
                    {
                        object oValue = oProperty.GetValue(p_oReq.elements[i], null);
                        if (oValue != null)
                        {
                            m_InsertRiskData(oCommand, strRiskElmntId, oProperty.Name.ToUpper(), oValue.ToString());
                        }
                    }
                }

                // The commit comes before the audit line, so an audit failure is reported as an
                // error even though the rule is already saved.
                oConnection.CommitTrans();
                // Nulling the connection after Close keeps finally from calling RollbackTrans on a
                // committed transaction.
                oCommand = null;
                oConnection.Close();
                oConnection = null;

                String strLog = String.Format(UMAPIException.resourceManager.GetString("Audit.Antifraude.RiskTransac.Create", m_iAuditLang), p_oReq.description);
                // "0" routes this audit line to the black-list category through m_LogCategory.
                m_WriteLogInfo("0", m_oLoggedUser, strLog);
            }
            catch (Exception ex)
            {
                p_oRep.error.number = ex.HResult;
                p_oRep.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("RisktransCreate error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            finally
            {
                // Reached with an open connection only when an exception occurred after Open,
                // because the success path nulls it. A refused right returns before Open, so the
                // connection is closed and nothing is rolled back.
                if (oConnection != null && oConnection.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    oConnection.RollbackTrans();
                    oConnection.Close();
                }
            }
            return p_oRep;
        }

        /// <summary>
        /// Replaces the elements of an existing risk rule inside a transaction. It reads the stored
        /// risk type within the caller's origin scope, refuses rules referenced by a bank file
        /// still in progress, optionally renames the rule, deletes all its element rows and
        /// recreates them from the request as RisktransCreate does.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public RisktransUpdateRep RisktransUpdate(RisktransUpdateReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("RisktransUpdate method has been called");
            }
            RisktransUpdateRep p_oRep = new RisktransUpdateRep();
            p_oRep.error = new Erreur();
            ADODB.Connection oConnection = new ADODB.Connection();
            ADODB.Command oCommand = new ADODB.Command();
            ADODB.Recordset oRecordset = new ADODB.Recordset();
            Random oRandom = new Random();
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_RISK_TRANSACTION_UPDATE_))
                {
                    p_oRep.error.number = _RIGHT_RISK_TRANSACTION_UPDATE_;
                    p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return p_oRep;
                }
                oConnection.Open(m_oLoggedUser.ActiveConnection, "", "", (int)ADODB.ConnectOptionEnum.adConnectUnspecified);
                oCommand.ActiveConnection = oConnection;
                oConnection.BeginTrans();

                // Contrôle des droits sur la donnée et récupération du type de risque
                oCommand.CommandText = String.Format("SELECT RISKTYPE FROM DTSAFTRNRISK WHERE VPNAME {0} AND RISKID = {1}",
                    SELLATOR.Common.m_OriginRights(m_oLoggedUser, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFRISKTRANS"].Profile), p_oReq.elmntid);
                oRecordset = m_ExecuteQuery(oCommand);
                if (oRecordset.EOF)
                {
                    throw new Exception("Data permission error");
                }
                // The stored type, not anything in the request, decides which type-level settings
                // are written below.
                String strRiskType = oRecordset[0].ToString();

                // La transaction à risque ne doit pas être utilisée par un fichier en cours de traitement
                oCommand.CommandText = String.Format("SELECT 1 FROM DTSAFBANKFILE B, DTSAFPROC_EXEC_HST H WHERE H.IDPROC IN (SELECT T.IDPROC FROM DTSPAYPROC_TASK_DATA D, DTSPAYPROC_TASK T WHERE D.IDTASK = T.IDTASK AND T.TASKTYPE = 6 AND DATANAME LIKE 'RISKTRANSID%' AND TVARCHAR = N'{0}') AND B.FILE_ID = H.FILE_ID AND B.STATUS NOT IN (13,14,15,16,17,24,21,104,105,106,107)",
                    p_oReq.elmntid);
                oRecordset = m_ExecuteQuery(oCommand);
                if (!oRecordset.EOF)
                {
                    throw new Exception("Can't update : in use");
                }

                // A null description keeps the existing label; an empty string replaces it.
                if (p_oReq.description != null)
                {
                    oCommand.CommandText = String.Format("UPDATE DTSAFTRNRISK SET LABEL = N'{0}' WHERE RISKID = {1}", m_SqlQuote(p_oReq.description), p_oReq.elmntid);
                    m_ExecuteNoRecords(oCommand);
                }

                // Elements are always deleted and recreated, so the request must carry the full
                // element set; elements left out are lost.
                oCommand.CommandText = String.Format("DELETE FROM DTSAFTRNRISKELMNT WHERE RISKID = {0}", p_oReq.elmntid);
                m_ExecuteNoRecords(oCommand);

                // As in RisktransCreate, a blank element is added when none is sent.
                if (p_oReq.elements == null)
                {
                    p_oReq.elements = new List<RisktransElementReq>();
                }
                if (p_oReq.elements.Count == 0)
                {
                    p_oReq.elements.Add(new RisktransElementReq());
                }

                DateTime dtRecDate = DateTime.Now;
                // A single RECDATE parameter serves every insert and re-select below, as in
                // RisktransCreate.
                oCommand.Parameters.Append(oCommand.CreateParameter("RECDATE", ADODB.DataTypeEnum.adDBTimeStamp, ADODB.ParameterDirectionEnum.adParamInput, 50, dtRecDate));
                // New marker for this call, so the recreated elements are told apart from any
                // other rows with the same position.
                String strRandom = oRandom.Next(oRandom.GetHashCode() & int.MaxValue).ToString();

                // Recréation des éléments et de leurs données
                for (int i = 0; i < p_oReq.elements.Count; i++)
                {
                    oCommand.CommandText = String.Format("INSERT INTO DTSAFTRNRISKELMNT (RISKID, RANDOM, ELTPOS, RECDATE) VALUES ({0}, {1}, {2}, ?)",
                        p_oReq.elmntid, strRandom, i + 1);
                    m_ExecuteNoRecords(oCommand);

                    oCommand.CommandText = String.Format("SELECT RISKELMNTID FROM DTSAFTRNRISKELMNT WHERE RISKID = {0} AND RANDOM = {1} AND ELTPOS = {2} AND RECDATE = ?",
                        p_oReq.elmntid, strRandom, i + 1);
                    oRecordset = m_ExecuteQuery(oCommand);
                    if (oRecordset.EOF)
                    {
                        throw new Exception("Can't get risk element id");
                    }
                    String strRiskElmntId = oRecordset[0].ToString();

                    // The stored type drives the same branches as the type field of
                    // RisktransCreate.
                    if (strRiskType == "2")
                    {
                        m_InsertRiskData(oCommand, strRiskElmntId, "SAMECREDCOUNTRY", p_oReq.samecredcountry);
                    }
                    if (strRiskType == "1" || strRiskType == "2")
                    {
                        m_InsertRiskData(oCommand, strRiskElmntId, "TYPDEF", p_oReq.typdef);
                    }
                    if (strRiskType == "3")
                    {
                        m_InsertRiskData(oCommand, strRiskElmntId, "SAMEAMOUNTCURRENCY", p_oReq.sameamountcurrency);
                        m_InsertRiskData(oCommand, strRiskElmntId, "SAMEEXECDATE", p_oReq.sameexecdate);
                        if (p_oReq.sameexecdate == "0")
                        {
                            m_InsertRiskData(oCommand, strRiskElmntId, "AUTHORIZEDUPLICATES", p_oReq.authorizeduplicates);
                            if (p_oReq.authorizeduplicates == "1")
                            {
                                if (p_oReq.authorizeduplicatesnb != null)
                                {
                                    m_InsertRiskData(oCommand, strRiskElmntId, "AUTHORIZEDUPLICATESNB", p_oReq.authorizeduplicatesnb);
                                }
                                if (p_oReq.authorizeduplicatesperiod != null)
                                {
                                    m_InsertRiskData(oCommand, strRiskElmntId, "AUTHORIZEDUPLICATESPERIOD", p_oReq.authorizeduplicatesperiod);
                                }
                            }
                        }
                        m_InsertRiskData(oCommand, strRiskElmntId, "SAMECPTDEB", p_oReq.samecptdeb);
                        m_InsertRiskData(oCommand, strRiskElmntId, "SAMECREDITOR", p_oReq.samecreditor);
                        m_InsertRiskData(oCommand, strRiskElmntId, "SAMECPTCRED", p_oReq.samecptcred);
                        if (p_oReq.searchhorizon != null)
                        {
                            m_InsertRiskData(oCommand, strRiskElmntId, "SEARCHHORIZON", p_oReq.searchhorizon);
                            if (p_oReq.searchhorizon == "HISTODEFINED")
                            {
                                if (p_oReq.horizonperiodtype != null)
                                {
                                    m_InsertRiskData(oCommand, strRiskElmntId, "HORIZONPERIODTYPE", p_oReq.horizonperiodtype);
                                }
                                if (p_oReq.horizonperiodnb != null)
                                {
                                    m_InsertRiskData(oCommand, strRiskElmntId, "HORIZONPERIODNB", p_oReq.horizonperiodnb);
                                }
                            }
                        }
                    }

                    // Element properties are stored by reflection, exactly as on creation.
                    foreach (PropertyInfo oProperty in p_oReq.elements[i].GetType().GetProperties())
                    {
                        object oValue = oProperty.GetValue(p_oReq.elements[i], null);
                        if (oValue != null)
                        {
                            m_InsertRiskData(oCommand, strRiskElmntId, oProperty.Name.ToUpper(), oValue.ToString());
                        }
                    }
                }

                // The commit covers the rename, the deletions and all recreated rows together.
                oConnection.CommitTrans();
                oCommand = null;
                oConnection.Close();
                oConnection = null;

                String strLog = String.Format(UMAPIException.resourceManager.GetString("Audit.Antifraude.RiskTransac.Update", m_iAuditLang), p_oReq.description);
                // Audited in the black-list category through "0", with the new description, which
                // may be null.
                m_WriteLogInfo("0", m_oLoggedUser, strLog);
            }
            catch (Exception ex)
            {
                p_oRep.error.number = ex.HResult;
                p_oRep.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("RisktransUpdate error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            finally
            {
                // Rolls back every change when an exception left the connection open.
                if (oConnection != null && oConnection.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    oConnection.RollbackTrans();
                    oConnection.Close();
                }
            }
            return p_oRep;
        }

        /// <summary>
        /// Deletes risk rules one id at a time, without a transaction. Each id must be visible in
        /// the caller's origin scope and unreferenced by any type 6 task. The first failing id
        /// stops the loop and is reported in risktransinerror, while the ids already deleted stay
        /// deleted and are listed as such.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public RisktransDeleteRep RisktransDelete(RisktransDeleteReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("RisktransDelete method has been called");
            }
            RisktransDeleteRep p_oRep = new RisktransDeleteRep();
            p_oRep.error = new Erreur();
            // A missing or empty list returns an empty error and leaves both result lists null.
            if (p_oReq.risktranslist == null || p_oReq.risktranslist.Length == 0)
            {
                return p_oRep;
            }
            // Every id starts as not deleted and moves to the deleted list only after its DELETE
            // runs. A failure therefore leaves the unprocessed ids in risktransnotdeletedlist.
            p_oRep.risktransnotdeletedlist = new List<String>(p_oReq.risktranslist);
            p_oRep.risktransdeletedlist = new List<String>();

            String strRiskTransId = null;
            ADODB.Connection oConnection = new ADODB.Connection();
            ADODB.Command oCommand = new ADODB.Command();
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_RISK_TRANSACTION_DELETE_))
                {
                    p_oRep.error.number = _RIGHT_RISK_TRANSACTION_DELETE_;
                    p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return p_oRep;
                }
                oConnection.Open(m_oLoggedUser.ActiveConnection, "", "", (int)ADODB.ConnectOptionEnum.adConnectUnspecified);
                oCommand.ActiveConnection = oConnection;
                // Decides which SQL text the delete uses to compare RISKID with the text column.
                bool bIsOracle = m_oLoggedUser.IsOracleConnection();

                for (int i = 0; i < p_oReq.risktranslist.Length; i++)
                {
                    strRiskTransId = p_oReq.risktranslist[i];

                    // The origin scope check runs per id. An id already removed earlier in this
                    // call, for example a duplicate in the list, finds no row and fails here.
                    oCommand.CommandText = String.Format("SELECT 1 FROM DTSAFTRNRISK WHERE VPNAME {0} AND RISKID = {1}",
                        SELLATOR.Common.m_OriginRights(m_oLoggedUser, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["AFRISKTRANS"].Profile), strRiskTransId);
                    if (m_ExecuteQuery(oCommand).EOF)
                    {
                        throw new Exception("Data permission error");
                    }

                    // Any type 6 task data row naming this id as text blocks its deletion.
                    oCommand.CommandText = String.Format("SELECT 1 FROM DTSPAYPROC_TASK_DATA D, DTSPAYPROC_TASK T WHERE D.IDTASK = T.IDTASK AND T.TASKTYPE = 6 AND DATANAME LIKE 'RISKTRANSID%' AND TVARCHAR = N'{0}'",
                        strRiskTransId);
                    if (!m_ExecuteQuery(oCommand).EOF)
                    {
                        throw new Exception("Can't delete : in use");
                    }

                    // The NOT EXISTS repeats the usage test inside the DELETE itself, comparing
                    // the text column with RISKID converted to text: TO_NCHAR on Oracle
                    // connections and CAST AS NVARCHAR(16) on others. If usage appears between the
                    // check and the delete, the statement removes nothing.
                    oCommand.CommandText = String.Format("DELETE FROM DTSAFTRNRISK WHERE RISKID = {0} AND NOT EXISTS (SELECT 1 FROM DTSPAYPROC_TASK_DATA D, DTSPAYPROC_TASK T WHERE D.IDTASK = T.IDTASK AND T.TASKTYPE = 6 AND DATANAME LIKE 'RISKTRANSID%' AND TVARCHAR = "
                        + (bIsOracle ? "TO_NCHAR(RISKID)" : "CAST(RISKID AS NVARCHAR(16))") + ")", strRiskTransId);
                    m_ExecuteNoRecords(oCommand);

                    p_oRep.risktransdeletedlist.Add(strRiskTransId);
                    // Remove drops the first matching entry, so a duplicate id still appears once
                    // in the not-deleted list.
                    p_oRep.risktransnotdeletedlist.Remove(strRiskTransId);
                }
                oCommand = null;
                oConnection.Close();
                oConnection = null;

                // One audit line for the whole call, naming only the last id processed.
                String strLog = String.Format(UMAPIException.resourceManager.GetString("Audit.Antifraude.RiskTransac.Delete", m_iAuditLang), strRiskTransId);
                m_WriteLogInfo("0", m_oLoggedUser, strLog);
            }
            catch (Exception ex)
            {
                // strRiskTransId is null only if the failure came before the loop started, for
                // example when opening the connection.
                if (strRiskTransId != null)
                {
                    p_oRep.risktransinerror = strRiskTransId;
                }
                p_oRep.error.number = ex.HResult;
                p_oRep.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("RisktransDelete error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            finally
            {
                if (oConnection != null && oConnection.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    oConnection.Close();
                }
            }
            return p_oRep;
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - ANTIFRAUD", false)]
        public AfCopyrightsGetRep AfCopyrightsGet(AfCopyrightsGetReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("AfCopyrightsGet method has been called");
            }
            AfCopyrightsGetRep p_oRep = new AfCopyrightsGetRep();
            p_oRep.error = new Erreur();
            try
            {
                // A widget code not in the tenant's table raises KeyNotFoundException, which is
                // reported in error.
                String strProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[p_oReq.widget].Profile;
                if (strProfile != "SELFWORKING")
                {
                    XPathNavigator objNavXmlWidget = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = '" + p_oReq.widget + "']/model[@m = '" + strProfile + "']");
                    if (objNavXmlWidget != null && objNavXmlWidget.SelectSingleNode("display/copyrights").ToString() == "false")
                    {
                        p_oRep.copyrights = false;
                    }
                }
            }
            catch (Exception ex)
            {
                p_oRep.error.number = ex.HResult;
                p_oRep.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("AfCopyrightsGet error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            return p_oRep;
        }

        #region RESPONSE
        /// <summary>
        /// Error part of every response. number 0 means success; otherwise it holds a right code, a
        /// helper's return value or an exception HResult. description starts empty rather than
        /// null.
        /// </summary>
        public class Erreur
        {
            public int number;
            public string description = "";
        }

        /// <summary>
        /// mandatelist starts as an empty list in MandateList. totalRecords is 0 when the helper
        /// returns no list.
        /// </summary>
        public class MandateListRep
        {
            public Erreur error;
            public List<SELLATOR.MANDATELIST.Mandate> mandatelist;
            public string widgetprofile;
            public List<string> products;
            public int totalRecords;
        }
        /// <summary>
        /// Every member is optional. Null means no condition, and each present string becomes a
        /// LIKE %value% condition in MandateList.
        /// </summary>
        public class MandateListFilter
        {           
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "REFERENCE", Required = false, Description = "Reference RUM")]
            public String searchRUM { get; set; }

            [DataMember]
            [StringLength(140, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "LIBELLE", Required = false, Description = "Libelle")]
            public String searchlibelle { get; set; }

            [DataMember]
            [StringLength(250, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "PAYEURSAGE", Required = false, Description = "Payeur name")]
            public String searchpayeur { get; set; }

            [DataMember]
            [StringLength(250, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "PAYESAGE", Required = false, Description = "Paye name")]
            public String searchpaye { get; set; }

            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "IDCREAN", Required = false, Description = "Id crean")]
            public String searchics { get; set; }

            /// <summary>
            /// Only 1 or 2 pass validation. MandateList also skips the condition for 0, which
            /// validation does not admit.
            /// </summary>
            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new String[] { "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Type : 1 (unique), 2 (recurrent)")]
            public String searchtyperecurrence { get; set; }

            /// <summary>
            /// Parsed by MandateList as yyyy-MM-dd and used as the inclusive upper bound on
            /// DATE_SIGN.
            /// </summary>
            [DataMember]
            [StringLength(20, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "01/01/2023", Required = false, Description = "Date signature min")]
            public String searchsigndateto { get; set; }

            /// <summary>
            /// Parsed by MandateList as yyyy-MM-dd and used as the inclusive lower bound on
            /// DATE_SIGN.
            /// </summary>
            [DataMember]
            [StringLength(20, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "01/01/2023", Required = false, Description = "Date signature max")]
            public String searchsigndatefrom { get; set; }

        }

        /// <summary>
        /// Paging and sorting request for MandateList. A null filter is replaced by an empty one
        /// there.
        /// </summary>
        public class MandateListReq
        {
            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public MandateListFilter filter { get; set; }

            /// <summary>
            /// Not read by MandateList; the total is always filled from the helper.
            /// </summary>
            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of identities : true or false (default)")]
            public bool bGetCount { get; set; }
            = false;

            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "false", Required = false, Description = "Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; }
            = false;

            /// <summary>
            /// Validation admits AMOUNT, which MandateList rewrites to AMOUNT_MAX. The property
            /// default is LABEL.
            /// </summary>
            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "REFERENCE", "LABEL", "IDCREAN", "PAYE_NAME", "PAYEUR_NAME", "DATE_SIGN", "RECURRENCE", "VPNAME", "AMOUNT" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "SERVICE", Required = false, Description = "Sorted column : REFERENCE (default), LABEL, IDCREAN, PAYE_NAME, PAYEUR_NAME, DATE_SIGN, RECURRENCE, VPNAME, AMOUNT_MAX")]
            public string sortedColumn { get; set; } = "LABEL";

            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC (default), DESC")]
            public string sortOrder { get; set; } = "ASC";

            /// <summary>
            /// Rows per page, 1 to 1000, passed to MANDATELIST.GetList.
            /// </summary>
            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;

            /// <summary>
            /// 1-based page number, 1 to 100000, passed to MANDATELIST.GetList.
            /// </summary>
            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;
        }

        /// <summary>
        /// Holds only the Erreur returned by MandateCreate or MandateUpdate.
        /// </summary>
        public class MandateCreateRep
        {
            public Erreur error;
        }

        /// <summary>
        /// Shared by MandateCreate and MandateUpdate. Which path runs depends on the operation
        /// called, and each field is copied onto the helper's Mandate.
        /// </summary>
        public class MandateCreateReq
        {
            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new[] { "true", "false" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "true", Required = false, Description = "update")]
            public String update { get; set; }

            [DataMember]
            [Required, StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "REFERENCE", Required = true, Description = "Reference RUM")]
            public String reference { get; set; }

            [DataMember]
            [StringLength(140, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "LIBELLE", Required = false, Description = "Libelle")]
            public String label { get; set; }

            [DataMember]
            [Required, StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "IDCREAN", Required = true, Description = "Id crean")]
            public String idcrean { get; set; }

            [DataMember]
            [Required, StringLength(140, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "PAYEURSAGE", Required = true, Description = "Payeur name")]
            public String payeurname { get; set; }

            [DataMember]
            [Required, StringLength(140, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "PAYESAGE", Required = true, Description = "Paye name")]
            public String payename { get; set; }

            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new String[] { "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            [Required, SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = true, Description = "Type : 1 (unique), 2 (recurrent)")]
            public String recurrence { get; set; }

            /// <summary>
            /// Passed to the helper as text, as written by the client; no parsing happens in this
            /// class.
            /// </summary>
            [DataMember]
            [Required, StringLength(20, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "01/01/2023", Required = true, Description = "Date signature")]
            public String datesign { get; set; }

            [DataMember]
            [StringLength(20, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "01/01/2023", Required = false, Description = "Date de début")]
            public String datebegin { get; set; }

            [DataMember]
            [StringLength(20, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "01/01/2023", Required = false, Description = "Date de fin")]
            public String dateend { get; set; }

            /// <summary>
            /// Non-nullable decimals, so an omitted amount arrives as 0.
            /// </summary>
            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1000.01", Required = false, Description = "Amount min")]
            public decimal amountmin { get; set; }

            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1000.01", Required = false, Description = "Amount max")]
            public decimal amountmax { get; set; }

            [DataMember]
            [Required, StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "SXA", Required = true, Description = "Product alias (SXA, SXBE, X3, ...)")]
            public String product { get; set; }
        }

        /// <summary>
        /// Holds only the Erreur from MandateDelete.
        /// </summary>
        public class MandateDeleteRep
        {
            public Erreur error;
        }

        /// <summary>
        /// One key for MandateDelete. All three parts must match a row for it to be removed, and
        /// product is also origin-checked.
        /// </summary>
        public class MandateKeyInfoReq
        {
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "REFERENCE", Required = true, Description = "Reference RUM")]
            public string reference { get; set; }

            [DataMember]
            [StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "IDCREAN", Required = true, Description = "Id crean")]
            public string idcrean { get; set; }

            [DataMember]
            [Required, StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "SXA", Required = true, Description = "Product alias (SXA, SXBE, X3, ...)")]
            public string product { get; set; } = "SXA";
        }

        /// <summary>
        /// Validation requires the list to be present; MandateDelete still returns early on an
        /// empty one.
        /// </summary>
        public class MandateDeleteReq
        {
            [DataMember]
            [Required]
            public List<MandateKeyInfoReq> identitieslist;
        }

        /// <summary>
        /// Batch for MandateImport. product applies to every row and to the audit texts.
        /// </summary>
        public class MandateImportReq
        {
            [DataMember]
            [Required, StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "SXA", Required = true, Description = "Product alias (SXA, SXBE, X3, ...)")]
            public string product { get; set; }

            /// <summary>
            /// Amounts and dates arrive as text in each row and are parsed by MandateImport.
            /// </summary>
            public List<SELLATOR.MANDATELIST.MandateImport> mandate { get; set; }
        }

        /// <summary>
        /// iNbOfCrea and iNbOfMod start at 0 and are raised by ImportMandate through ref.
        /// </summary>
        public class MandateImportRep
        {
            public Erreur error;
            public int iNbOfCrea;
            public int iNbOfMod;
        }

        /// <summary>
        /// Filter for OFAC listings. Null strings mean no condition, and the values are copied one
        /// for one into Ofacsqlfilter.
        /// </summary>
        public class OfficialExcludeOfacFilter
        {

            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Type : 1 (entity), 2 (individual)")]
            public String searchtype { get; set; }

            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "CUBA", Required = false, Description = "Program")]
            public String searchprogram { get; set; }

            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "List : 1 (SDN) 2 (Non-SDN)")]
            public String searchlist { get; set; }

            [DataMember]
            [EnsureCountryCodeInList(ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "FR", Required = false, Description = "Country code")]
            public String searchcountry { get; set; }

            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "ISLAMIC", Required = false, Description = "Name")]
            public String searchname { get; set; }

            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1632207", Required = false, Description = "Id number")]
            public String searchidnumber { get; set; }

            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "Ciudad Jardin", Required = false, Description = "Address")]
            public String searchaddress { get; set; }

            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "Baja California", Required = false, Description = "State/Province Code")]
            public String searchstate { get; set; }

            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "Panama City", Required = false, Description = "City")]
            public String searchcity { get; set; }

            /// <summary>
            /// Passed through unchanged to the helper.
            /// </summary>
            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "false", Required = false, Description = "Get detailed informations")]
            public bool searchinfos { get; set; }

            /// <summary>
            /// -1 means no id filter and is sent as null; any other value is sent as text.
            /// </summary>
            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "SDN UID (internal)")]
            public int searchid { get; set; } = -1;
        }

        /// <summary>
        /// Paging and sorting request for OfficialExcludeOfacList; a missing filter is replaced by
        /// an empty one there.
        /// </summary>
        public class OfficialExcludeOfacListReq
        {
            
            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public OfficialExcludeOfacFilter filter { get; set; }

            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of identities : true or false (default)")]
            public bool bGetCount { get; set; }
            = false;

            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "false", Required = false, Description = "Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; }
            = false;

            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "NAME", "TYPE", "PROGRAM", "LIST" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "SERVICE", Required = false, Description = "Sorted column : NAME (default), TYPE, PROGRAM, LIST")]
            public string sortedColumn { get; set; } = "NAME";

            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC (default), DESC")]
            public string sortOrder { get; set; } = "ASC";

            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;

            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;
        }

        /// <summary>
        /// programs and countries stay null unless filter lists were requested.
        /// </summary>
        public class OfficialExcludeOfacListRep
        {

            public Erreur error;
            public List<SELLATOR.OfficialExclude.OfacIdentity> identities;
            public int totalRecords;
            public List<String> programs;
            public List<DORTAREN.SERVEROBRLib.Cntry> countries;
        }

        /// <summary>
        /// Identifier of the OFAC record to render; the default is 0 when omitted.
        /// </summary>
        public class OfficialExcludeOfacEditionReq
        {
            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "SDN UID (internal)")]
            public int id { get; set; }
        }

        /// <summary>
        /// filecontent is base64 of the zipped edition, or null when no file was produced.
        /// </summary>
        public class OfficialExcludeOfacEditionRep
        {
            public Erreur error;
            public String filecontent;
        }
        /// <summary>
        /// Filter for UN listings. It has a postal code and no state or list field, and is copied
        /// one for one into Unsqlfilter.
        /// </summary>
        public class OfficialExcludeUnFilter
        {

            /// <summary>
            /// UN types are letters, E or P, while OFAC uses 1 or 2.
            /// </summary>
            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "E", "P" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "E", Required = false, Description = "Type : E (entity), P (individual)")]
            public String searchtype { get; set; }

            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "CUBA", Required = false, Description = "Program")]
            public String searchprogram { get; set; }

            [DataMember]
            [EnsureCountryCodeInList(ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "FR", Required = false, Description = "Country code")]
            public String searchcountry { get; set; }

            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "ISLAMIC", Required = false, Description = "Name")]
            public String searchname { get; set; }

            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1632207", Required = false, Description = "Id number")]
            public String searchidnumber { get; set; }

            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "Ciudad Jardin", Required = false, Description = "Address")]
            public String searchaddress { get; set; }

            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "75000", Required = false, Description = "Postal Code")]            
            public String searchpostalcode { get; set; }

            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "Panama City", Required = false, Description = "City")]
            public String searchcity { get; set; }

            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "false", Required = false, Description = "Get detailed informations")]
            public bool searchinfos { get; set; }

            /// <summary>
            /// -1 means no id filter, as for OFAC.
            /// </summary>
            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "UN ID (internal)")]
            public int searchid { get; set; } = -1;
            
        }

        /// <summary>
        /// Paging and sorting request for OfficialExcludeUnList.
        /// </summary>
        public class OfficialExcludeUnListReq
        {

            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public OfficialExcludeUnFilter filter { get; set; }

            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of identities : true or false (default)")]
            public bool bGetCount { get; set; }
            = false;

            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "false", Required = false, Description = "Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; }
            = false;
                         
            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "NAME", "TYPE", "PROGRAM" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "SERVICE", Required = false, Description = "Sorted column : NAME (default), TYPE, PROGRAM")]
            public string sortedColumn { get; set; } = "NAME";

            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC (default), DESC")]
            public string sortOrder { get; set; } = "ASC";

            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;

            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;
        }

        /// <summary>
        /// programs and countries stay null unless filter lists were requested.
        /// </summary>
        public class OfficialExcludeUnListRep
        {
            public Erreur error;
            public List<SELLATOR.OfficialExclude.UnIdentity> identities;
            public int totalRecords;
            public List<String> programs;
            public List<DORTAREN.SERVEROBRLib.Cntry> countries;
        }

        /// <summary>
        /// Identifier of the UN record to render.
        /// </summary>
        public class OfficialExcludeUnEditionReq
        {
            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "UN ID (internal)")]
            public int id { get; set; }
        }

        /// <summary>
        /// filecontent is base64 of the zipped edition, or null when no file was produced.
        /// </summary>
        public class OfficialExcludeUnEditionRep
        {
            public Erreur error;
            public String filecontent;
        }
        /// <summary>
        /// Filter for EU listings, with the same members as the UN filter, copied into Eusqlfilter.
        /// </summary>
        public class OfficialExcludeEuFilter
        {

            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "E", "P" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "E", Required = false, Description = "Type : E (entity), P (individual)")]
            public String searchtype { get; set; }

            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "CUBA", Required = false, Description = "Program")]
            public String searchprogram { get; set; }

            [DataMember]
            [EnsureCountryCodeInList(ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "FR", Required = false, Description = "Country code")]
            public String searchcountry { get; set; }

            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "ISLAMIC", Required = false, Description = "Name")]
            public String searchname { get; set; }

            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1632207", Required = false, Description = "Id number")]
            public String searchidnumber { get; set; }

            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "Ciudad Jardin", Required = false, Description = "Address")]
            public String searchaddress { get; set; }
                       
            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "75000", Required = false, Description = "Postal Code")]
            public String searchpostalcode { get; set; }

            [DataMember]
            [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "Panama City", Required = false, Description = "City")]
            public String searchcity { get; set; }

            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "false", Required = false, Description = "Get detailed informations")]
            public bool searchinfos { get; set; }

            /// <summary>
            /// -1 means no id filter, as in the other listings.
            /// </summary>
            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "EU ID (internal)")]
            public int searchid { get; set; } = -1;
        }

        /// <summary>
        /// Paging and sorting request for OfficialExcludeEuList.
        /// </summary>
        public class OfficialExcludeEuListReq
        {

            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Required = false, Description = "Data filter")]
            public OfficialExcludeEuFilter filter { get; set; }

            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of identities : true or false (default)")]
            public bool bGetCount { get; set; }
            = false;

            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "false", Required = false, Description = "Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; }
            = false;

            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "NAME", "TYPE", "PROGRAM" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "SERVICE", Required = false, Description = "Sorted column : NAME (default), TYPE, PROGRAM")]
            public string sortedColumn { get; set; } = "NAME";

            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC (default), DESC")]
            public string sortOrder { get; set; } = "ASC";

            [DataMember]
            [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int pageSize { get; set; } = 1000;

            [DataMember]
            [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int currentPage { get; set; } = 1;
        }

        /// <summary>
        /// programs and countries stay null unless filter lists were requested.
        /// </summary>
        public class OfficialExcludeEuListRep
        {
            public Erreur error;
            public List<SELLATOR.OfficialExclude.EuIdentity> identities;
            public int totalRecords;
            public List<String> programs;
            public List<DORTAREN.SERVEROBRLib.Cntry> countries;
        }

        /// <summary>
        /// Identifier of the EU record to render.
        /// </summary>
        public class OfficialExcludeEuEditionReq
        {
            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "EU ID (internal)")]
            public int id { get; set; }
        }

        /// <summary>
        /// filecontent is base64 of the zipped edition, or null when no file was produced.
        /// </summary>
        public class OfficialExcludeEuEditionRep
        {
            public Erreur error;
            public String filecontent;
        }

        /// <summary>
        /// idfile is filled as soon as the GUID is drawn, even when later steps fail.
        /// </summary>
        public class PostBankfileToDematRep
        {
            public String idfile;
            public Erreur error;
        }

        /// <summary>
        /// Upload request for PostBankfileToDemat. RegularExpression attributes must match the
        /// whole value, so origin is 1 to 128 word characters and fmtname 1 to 25.
        /// </summary>
        public class PostBankfileToDematReq
        {
            /// <summary>
            /// Validation admits only base64 characters. The example is a sample payload shown in
            /// the service documentation.
            /// </summary>
            [DataMember]
            [Required, RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "H4sICCcIEVsAC3Z0c19vay5qc29uAI2UX2vCMBTF3wW/Q+nz2PrP1u0t1lYCW3WpgjD2EGuUgE0ljTCRffcl7XRWltrz0kv5nZubkzYno98zDMOcc8xKnAlaMPPF+KjfSp0u1Q01P+6JJM05ioD5cA3BsjxQtgVbwsQIhgoCEwRjNJu5rttkx2QlCt4JhYwKioXsPMNcHBOcV+unYBIZMQJJGN3h1dR4B9fKZTuuN/CD4XOrJywOTHD5WFdLxei/4dUgduskNdepGcgy0RmstxKjwLeVHCX3T56nM57Pzm4CI8LIhmYU82a66QzARIvejBulTTLkZE1/Y2rreOY6tgPb8weTTidRlL6B5XKpRbs2vYQapUNvIKUiDQL/Ir1Pk+nVHwNyNYViBpbUo2XdQcckozneJSvlcbRwVW4IF+GBc8KyY7WBBdIaEJG0BOss3hfwFY6QOhbLfrL8J3uodUZfJDuoYoxF5bZsy3esFgciuKyuFFPeE+k00YJQHhAOi3yP2RGyNc2wDLZaQmtZcHVv3MBn9rsqPvs9WfwAoFfQLuUEAAA=", Required = true, Description = "JSON flow zipped with gzip and base64 encoded")]
            public String file { get; set; }

            [DataMember]
            [Required, RegularExpression(@"\w{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "SXA", Required = true, Description = "Client identifier.")]
            public String origin { get; set; }

            /// <summary>
            /// Parsed with int.Parse in PostBankfileToDemat, so although it is optional here, an
            /// omitted value makes the call fail.
            /// </summary>
            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "0:WRITING, 1:READING.")]
            public String fmttype { get; set; }

            [DataMember]
            [Required, RegularExpression(@"\w{1,25}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "VIR_160", Required = true, Description = "Bfl project name.")]
            public String fmtname { get; set; }
        }

        /// <summary>
        /// Only error, status and message are filled by FollowBankfileToDemat.
        /// </summary>
        public class FollowBankfileToDematRep
        {
            public String idjob;
            public Erreur error;
            public String status;
            public String message;
        }

        /// <summary>
        /// Lookup key for FollowBankfileToDemat: the idfile returned by PostBankfileToDemat plus
        /// the same origin.
        /// </summary>
        public class FollowBankfileToDematReq
        {
            /// <summary>
            /// Letters, digits and hyphens only, 1 to 50 characters, which fits the upper-case GUID
            /// text that PostBankfileToDemat issues.
            /// </summary>
            [DataMember]
            [Required, RegularExpression(@"[A-Za-z0-9\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC", Required = true, Description = "It is an guid")]
            public String idfile { get; set; }

            [DataMember]
            [Required, StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "SXA", Required = true, Description = "Client identifier.")]
            public String origin { get; set; }
        }

        /// <summary>
        /// Only asks whether the filter lists should be built.
        /// </summary>
        public class RisktransListReq
        {
            [DataMember]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "false", Required = false, Description = "Get filters lists : true or false (default)")]
            public bool bGetFiltersList { get; set; }
                = false;
        }

        /// <summary>
        /// risktranslist starts empty. The filter lists stay null unless requested.
        /// </summary>
        public class RisktransListRep
        {
            public Erreur error;
            public String widgetprofile;
            public List<SELLATOR.RISKTRANS.Risktrans> risktranslist;
            public List<String> products;
            public List<SELLATOR.RISKTRANS.RisktransCompany> debtorlist;
            public List<SELLATOR.RISKTRANS.RisktransBank> debtorbanklist;
            public List<SELLATOR.RISKTRANS.RisktransAccount> debtoraccountlist;
            public List<DORTAREN.SERVEROBRLib.Cntry> countries;
            public List<DORTAREN.SERVEROBRLib.Ccy> currencies;
        }

        /// <summary>
        /// One element of a risk rule. RisktransCreate and RisktransUpdate store each non-null
        /// property as a data row named by the upper-cased property name, so adding, renaming or
        /// removing a property changes the stored data names.
        /// </summary>
        public class RisktransElementReq
        {
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "CODSAGE", Required = false, Description = "Debtor code or _ALL_")]
            public String debtorcode { get; set; }

            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "SAGE", Required = false, Description = "Debtor name")]
            public String debtorname { get; set; }

            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "BNP", Required = false, Description = "Debtor bank code or _ALL_")]
            public String debtorbank { get; set; }

            [DataMember]
            [StringLength(11, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "BNPAFRPHXXX", Required = false, Description = "Debtor bank BIC")]
            public String debtorbankbic { get; set; }

            [DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "111112222233333333333", Required = false, Description = "Debtor account or _ALL_")]
            public String debtoraccount { get; set; }

            [DataMember]
            [EnsureCountryCodeInList(ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "RU", Required = false, Description = "Country code of creditor bank")]
            public String credbankcountry { get; set; }

            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "<", "<=", ">", ">=" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = ">", Required = false, Description = "Amount operator : < or <= or > or >=")]
            public String amountoperator { get; set; }

            /// <summary>
            /// Digits only, 1 to 16 of them, stored as text with no separators.
            /// </summary>
            [DataMember]
            [RegularExpression(@"[\d]{1,16}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1000000", Required = false, Description = "Amount (without decimal and thousand separator)")]
            public String amount { get; set; }

            [DataMember]
            [EnsureCurrencyCodeInList(ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "EUR", Required = false, Description = "Currency code")]
            public String currency { get; set; }

        }

        /// <summary>
        /// Creation request for RisktransCreate. type selects which of the optional settings are
        /// written, and the flags carry defaults that are stored when the client omits them.
        /// </summary>
        public class RisktransCreateReq
        {
            [DataMember]
            [Required, StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "SXA", Required = true, Description = "Product alias (SXA, SXBE, X3, ...)")]
            public String product { get; set; }

            [DataMember]
            [Required, StringLength(70, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "SXA", Required = true, Description = "Description")]
            public String description { get; set; }

            /// <summary>
            /// 0 stores no type-level rows, 1 stores TYPDEF, 2 stores SAMECREDCOUNTRY and TYPDEF,
            /// and 3 stores the duplicate settings.
            /// </summary>
            [DataMember]
            [Required]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "0", "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "2", Required = true, Description = "Data type : 0 (Amount), 1 (Currency), 2 (Country), 3 (Duplicate)")]
            public String type { get; set; }

            /// <summary>
            /// Stored only for type 3 when sameexecdate is 0 and authorizeduplicates is 1.
            /// </summary>
            [DataMember]
            [RegularExpression(@"[\d]{1,3}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "3", Required = false, Description = "Number of authorized duplicates for a given period")]
            public String authorizeduplicatesnb { get; set; }

            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "LAST7DAYS", "LAST30DAYS", "LAST12MONTHS", "THISWEEK", "THISMONTH", "THISYEAR" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "MONTH", Required = false, Description = "Search period for computing duplicates")]
            public String authorizeduplicatesperiod { get; set; }

            /// <summary>
            /// For type 3 only. HISTODEFINED additionally stores horizonperiodnb and
            /// horizonperiodtype when present.
            /// </summary>
            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "SAMEREMIT", "SAMEFILE", "HISTOAVAIL", "HISTODEFINED" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "SAMEREMIT", Required = false, Description = "Search horizon (Duplicate)")]
            public String searchhorizon { get; set; }

            [DataMember]
            [RegularExpression(@"[\d]{1,3}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "3", Required = false, Description = "Horizon defined for (horizonperiodnb) (horizonperiodtype)")]
            public String horizonperiodnb { get; set; }

            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "DAY", "MONTH", "YEAR" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "MONTH", Required = false, Description = "Horizon defined for (horizonperiodnb) (horizonperiodtype)")]
            public String horizonperiodtype { get; set; }

            /// <summary>
            /// Required by validation. An empty list still produces one blank element in
            /// RisktransCreate.
            /// </summary>
            [DataMember]
            [Required]
            public List<RisktransElementReq> elements { get; set; }

            /// <summary>
            /// Used only for type 2; the default 1 is stored when omitted.
            /// </summary>
            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Creditor country and bank creditor country must be the same : 1 (YES), 0 (NO)")]
            public String samecredcountry { get; set; } = "1";

            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Definition type : 1 (AUTHORIZATION), 0 (PROHIBITION)")]
            public String typdef { get; set; } = "1";
                
            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Same amount currency (Duplicate) : 1 (YES), 0 (FALSE)")]
            public String sameamountcurrency { get; set; } = "1";
                
            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Same execution date (Duplicate) : 1 (YES), 0 (FALSE)")]
            public String sameexecdate { get; set; } = "1";
                
            /// <summary>
            /// Default 0. Its value matters only for type 3 with sameexecdate 0.
            /// </summary>
            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Duplicates authorized depending on frequency (Duplicate) : 1 (YES), 0 (FALSE)")]
            public String authorizeduplicates { get; set; } = "0";
                
            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Same debtor account (Duplicate) : 1 (YES), 0 (FALSE)")]
            public String samecptdeb { get; set; } = "1";
                
            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Same creditor (Duplicate) : 1 (YES), 0 (FALSE)")]
            public String samecreditor { get; set; } = "1";
                
            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Same creditor account (Duplicate) : 1 (YES), 0 (FALSE)")]
            public String samecptcred { get; set; } = "1";
        }

        /// <summary>
        /// elmntid is the RISKID of the created rule, filled before the elements are written.
        /// </summary>
        public class RisktransCreateRep
        {
            public Erreur error;
            public String elmntid;
        }

        /// <summary>
        /// Update request. The stored risk type, not a field here, decides which settings are
        /// rewritten, and elements replace all existing ones.
        /// </summary>
        public class RisktransUpdateReq
        {
            /// <summary>
            /// Digits only, so it can be placed unquoted in the SQL of RisktransUpdate.
            /// </summary>
            [DataMember]
            [Required, RegularExpression(@"[\d]{1,16}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "12", Required = true, Description = "Risk transaction id")]
            public String elmntid { get; set; }

            [DataMember]
            [StringLength(70, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "SXA", Required = false, Description = "Description")]
            public String description { get; set; }

            [DataMember]
            [RegularExpression(@"[\d]{1,3}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "3", Required = false, Description = "Number of authorized duplicates for a given period")]
            public String authorizeduplicatesnb { get; set; }

            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "LAST7DAYS", "LAST30DAYS", "LAST12MONTHS", "THISWEEK", "THISMONTH", "THISYEAR" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "MONTH", Required = false, Description = "Search period for computing duplicates")]
            public String authorizeduplicatesperiod { get; set; }

            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "SAMEREMIT", "SAMEFILE", "HISTOAVAIL", "HISTODEFINED" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "SAMEREMIT", Required = false, Description = "Search horizon (Duplicate)")]
            public String searchhorizon { get; set; }

            [DataMember]
            [RegularExpression(@"[\d]{1,3}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "3", Required = false, Description = "Horizon defined for (horizonperiodnb) (horizonperiodtype)")]
            public String horizonperiodnb { get; set; }

            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "DAY", "MONTH", "YEAR" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "MONTH", Required = false, Description = "Horizon defined for (horizonperiodnb) (horizonperiodtype)")]
            public String horizonperiodtype { get; set; }

            [DataMember]
            [Required]
            public List<RisktransElementReq> elements { get; set; }

            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Creditor country and bank creditor country must be the same : 1 (YES), 0 (NO)")]
            public String samecredcountry { get; set; } = "1";

            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Definition type : 1 (AUTHORIZATION), 0 (PROHIBITION)")]
            public String typdef { get; set; } = "1";
                
            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Same amount currency (Duplicate) : 1 (YES), 0 (FALSE)")]
            public String sameamountcurrency { get; set; } = "1";

            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Same execution date (Duplicate) : 1 (YES), 0 (FALSE)")]
            public String sameexecdate { get; set; } = "1";

            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Duplicates authorized depending on frequency (Duplicate) : 1 (YES), 0 (FALSE)")]
            public String authorizeduplicates { get; set; } = "0";

            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Same debtor account (Duplicate) : 1 (YES), 0 (FALSE)")]
            public String samecptdeb { get; set; } = "1";

            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Same creditor (Duplicate) : 1 (YES), 0 (FALSE)")]
            public String samecreditor { get; set; } = "1";

            [DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Same creditor account (Duplicate) : 1 (YES), 0 (FALSE)")]
            public String samecptcred { get; set; } = "1";
        }

        /// <summary>
        /// Holds only the Erreur from RisktransUpdate.
        /// </summary>
        public class RisktransUpdateRep
        {
            public Erreur error;
        }

        /// <summary>
        /// Both lists are null when the request list is empty. risktransinerror names the id that
        /// stopped the loop.
        /// </summary>
        public class RisktransDeleteRep
        {
            public Erreur error;
            public List<String> risktransdeletedlist;
            public List<String> risktransnotdeletedlist;
            public String risktransinerror;
        }

        /// <summary>
        /// Ids for RisktransDelete, processed in request order.
        /// </summary>
        public class RisktransDeleteReq
        {
            /// <summary>
            /// Each entry must be 1 to 16 digits, and the list may hold at most 1000 items.
            /// </summary>
            [DataMember]
            [Required, EnsureElementRegularExpression(@"[\d]{1,16}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Pattern = @"[\d]{1,16}", Example = new string[] { "1", "2" }, Required = true, Description = "Risk transaction id list")]
            public String[] risktranslist { get; set; }
        }

        public class AfCopyrightsGetRep
        {
            public Erreur error;
            public bool copyrights = true;
        }

        /// <summary>
        /// Request for AfCopyrightsGet; only the widget code is sent.
        /// </summary>
        public class AfCopyrightsGetReq
        {
            /// <summary>
            /// The allowed codes match m_arrListWidget, so any value that passes validation has an
            /// entry in the tenant's widget table.
            /// </summary>
            [Required, DataMember]
            [Sage.SCDTSCommonLib.EnsureElementInList(new string[] { "AFDEMATFILE", "AFTHDPARTAUTORIS", "AFTHDPARTEXLOCAL", "AFTHDPARTEXOFFI", "AFTHDPARTVALID", "AFRISKTRANS", "AFAUDIT", "AFMANDATEAUTORIS" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "AFTHDPARTEXOFFI", Required = true, Description = "Antifraud widget : AFDEMATFILE, AFTHDPARTAUTORIS, AFTHDPARTEXLOCAL, AFTHDPARTEXOFFI, AFTHDPARTVALID, AFRISKTRANS, AFAUDIT, AFMANDATEAUTORIS")]
            public String widget { get; set; }
        }
        #endregion

        #endregion

    }
}

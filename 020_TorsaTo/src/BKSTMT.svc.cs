/*
 * Exposes the bank statement web operations: import setup, job submission, job follow-up, and four
 * account balance queries. The constructor runs on every request except OPTIONS. It reads three
 * identity headers and rebuilds the logged user, rejecting the call with HTTP 403 if the headers
 * or session are invalid. If missing, it fills the shared per-workgroup widget profile dictionary
 * and the widget XML navigator. Each operation then checks a right on the logged user and reads
 * its profile and catalog for the BKIMPORT or BKACCOUNT widget from that dictionary. It hands the
 * work to IMPSTMT or ACCTSTMT and reports failures in the reply's error object instead of
 * throwing.
 */
using DevTrends.WCFDataAnnotations;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Text;
using System.Xml.XPath;
using DTSBANKSTATEMENT;
using remoteclient;
using TorsaTo;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel.DataAnnotations;
using System.Web.Script.Serialization;
using Microsoft.Win32;
using SwaggerWcf.Attributes;


namespace TorsaTo
{
    [ValidateDataAnnotationsBehavior]
    [SwaggerWcf("/DTSBKSTMT")]
    public partial class BKSTMT : IBKSTMT
    {
        #region fields
        /// <summary>
        /// Stays null for OPTIONS requests, because the constructor skips all setup then; every web
        /// method dereferences it without a null check.
        /// </summary>
        private UMAPILib.UMAPIUser m_oLoggedUser = null;
        /// <summary>
        /// Filled from the user header and then URL-decoded before it is used as the user code.
        /// </summary>
        private string m_strWebUser = "";
        /// <summary>
        /// Workgroup header value; it is the key into the widget profile dictionary and the tenant
        /// searched for in the default widget model JSON.
        /// </summary>
        private string m_strWebWorkgroup = "";
        /// <summary>
        /// Session token header, only passed to VerifyWebSessionConn.
        /// </summary>
        private string m_strWebsession = "";
        /// <summary>
        /// Culture for audit resource strings; it keeps the server culture until the user's audit
        /// language is loaded.
        /// </summary>
        private System.Globalization.CultureInfo m_iAuditLang = System.Globalization.CultureInfo.CurrentCulture;               // CN001
        #endregion

        /***********************FONCTIONS DE BASE*******************/
        #region Fonctions de base

        public BKSTMT()
        {
            //Verif true if OPTIONS!!!
            if (String.Compare(WebOperationContext.Current.IncomingRequest.Method, "OPTIONS", true) != 0)
            {
                // A missing header makes Get return null, which the check below turns into a 403.
                m_strWebUser = WebOperationContext.Current.IncomingRequest.Headers.Get("SageUser");
                m_strWebWorkgroup = WebOperationContext.Current.IncomingRequest.Headers.Get("SageWkGrp");
                m_strWebsession = WebOperationContext.Current.IncomingRequest.Headers.Get("SageAuth");

                // All three headers must be present; an empty value still passes here and is left
                // to the user lookup and session check.
                if (m_strWebUser == null || m_strWebWorkgroup == null || m_strWebsession == null)
                {
                    if (Debug)
                    {
                        Console.WriteLine("Http header is wrong.");
                    }
                    // The status is set before the throw so the client sees 403 rather than a
                    // generic fault.
                    WebOperationContext.Current.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.Forbidden; ;
                    throw new System.ApplicationException("Forbidden access is denied");//Just to Stop in XRT!!!
                }

                try
                {
                    // Only the user header is decoded; workgroup and session are used as received.
                    m_strWebUser = System.Net.WebUtility.UrlDecode(m_strWebUser);

                    // This temporary user only carries code and workgroup so the users collection
                    // can locate the workgroup database.
                    m_oLoggedUser = new UMAPILib.UMAPIUser();
                    m_oLoggedUser.Code = m_strWebUser;
                    m_oLoggedUser.Workgroup = m_strWebWorkgroup;

                    UMAPILib.UMAPIUsers umapiusers = new UMAPILib.UMAPIUsers();
                    // Workgroup details must be copied into the collection before OpenSingleUser,
                    // which reads m_oLoggedUser.Database.
                    umapiusers.CopyWorkgroupInfos(m_oLoggedUser);
                    umapiusers.OpenSingleUser(m_oLoggedUser.Database, m_oLoggedUser, m_strWebUser);
                    // The loaded entry replaces the temporary object, so the workgroup infos are
                    // copied back onto it.
                    m_oLoggedUser = umapiusers[0];
                    m_oLoggedUser.CopyWorkgroupInfos(umapiusers);

                    // Loaded before the session check so audit messages use the user's language.
                    m_iAuditLang = m_oLoggedUser.GetAuditLanguageCulture();                                                   // CN001

                    //double conn if we want after...
                    m_oLoggedUser.VerifyWebSessionConn(m_strWebUser, m_strWebWorkgroup, m_strWebsession, "CS", "FCS Web");

                }
                catch (System.Exception e)
                {
                    // Any failure in the lookup or session check, including a missing user, ends
                    // in the same 403 response.
                    if (Debug)
                    {
                        Console.WriteLine("Session Error");
                        Console.WriteLine("HResult : " + e.HResult);
                        Console.WriteLine("Message :" + e.Message);
                        Console.WriteLine("Stack Trace :" + e.StackTrace);
                    }
                    WebOperationContext.Current.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.Forbidden;
                    // The exception HResult goes back in a response header so the client can tell
                    // the cause apart.
                    WebOperationContext.Current.OutgoingResponse.Headers.Add("HResult", e.HResult + "");
                    throw new System.ApplicationException("Forbidden access is denied");//Just to Stop in XRT!!!
                }

                //Load Profile Widget...Only one time
                if (!m_dicWidgetInfo.ContainsKey(m_strWebWorkgroup))
                {
                    // Defaults used when no rule below applies: profile SELFWORKING with an empty
                    // catalog, for example when the workgroup has no data links.
                    String strInitCatalogWidget = "";
                    String strModelWidget = "SELFWORKING";//by default
                    remoteclient.CDComXDLO xdlo = new remoteclient.CDComXDLO();
                    remoteclient.IXDLOCOM remoteXDLO = xdlo.GetRemoteXDLO();
                    remoteclient.IDataLink dataLink;

                    // The number of data links in the workgroup picks the rule: one or more than
                    // two uses only the configured JSON, exactly two also allows the fixed search
                    // below.
                    remoteclient.IDataLinks dataLinks = remoteXDLO.GetDLGroups().Find(m_strWebWorkgroup).GetDataLinks();

                    // With one link, or with three or more, a profile comes only from
                    // DefaultWidgetModel; if that setting is blank or lacks this tenant, the
                    // SELFWORKING defaults stay.
                    if (dataLinks.Count > 2 || dataLinks.Count == 1)
                    {
                        //solution temporaire : catalogue et model configurables dans le workgroup
                        if (!String.IsNullOrWhiteSpace(DefaultWidgetModel))
                        {
                            JavaScriptSerializer js = new JavaScriptSerializer();

                            // The JSON holds a list of entries, each with tenant, initcatalog and
                            // model; the first entry whose tenant equals the workgroup wins.
                            WidgetDefaultModelList objWidgetDefaultModelList = js.Deserialize<WidgetDefaultModelList>(DefaultWidgetModel);
                            defaultwidgetmodel objDefaultModel = objWidgetDefaultModelList.defaultwidgetmodel.Find(s => s.tenant == m_strWebWorkgroup);
                            if (objDefaultModel != null)
                            {
                                strInitCatalogWidget = objDefaultModel.initcatalog;
                                strModelWidget = objDefaultModel.model;
                            }

                        }
                    }
                    else if (dataLinks.Count == 2)
                    {
                        //solution temporaire : catalogue configurable par défaut
                        bool bDefaultCatalog = true;
                        // A matching tenant entry in DefaultWidgetModel takes priority over the
                        // data link search.
                        if (!String.IsNullOrWhiteSpace(DefaultWidgetModel))
                        {
                            JavaScriptSerializer js = new JavaScriptSerializer();
                            WidgetDefaultModelList objWidgetDefaultModelList = js.Deserialize<WidgetDefaultModelList>(DefaultWidgetModel);
                            defaultwidgetmodel objDefaultModel = objWidgetDefaultModelList.defaultwidgetmodel.Find(s => s.tenant == m_strWebWorkgroup);
                            if (objDefaultModel != null)
                            {
                                bDefaultCatalog = false;
                                strInitCatalogWidget = objDefaultModel.initcatalog;
                                strModelWidget = objDefaultModel.model;
                            }                                                      
                        }

                        // Only reached when no configured entry matched the workgroup.
                        if (bDefaultCatalog)
                        {
                            // Maps each data link name searched below to the widget model name
                            // used for it.
                            Dictionary<string, string> myDico = new Dictionary<string, string>();
                            //solution temporaire : seul le catalogue du segment est chargé
                            myDico.Add("P5", "SXBE");
                            myDico.Add("NEXT", "SXA");
                            myDico.Add("BCP", "FRPCOM");
                            myDico.Add("PDS", "FRPSIGN");
                            myDico.Add("U2", "FRPTREASURY");
                            myDico.Add("NFS", "NFS");
                            myDico.Add("DWH", "DWH");

                            // The array fixes the search order, so the first name found with a
                            // non-empty Guid wins even if later names also exist.
                            String[] arrListAccounting = { "P5", "NEXT", "BCP", "PDS", "U2", "NFS", "DWH" };
                            for (int i = 0; i < arrListAccounting.Length; i++)
                            {
                                dataLink = dataLinks.Find(arrListAccounting[i]);

                                // A link that exists but has an empty Guid is skipped.
                                if (dataLink != null && dataLink.Guid != "")
                                {
                                    // Oracle-style providers get a double-quoted catalog name, for
                                    // example "FIN" becomes "\"FIN\""; other providers get a
                                    // bracketed schema prefix, so FIN becomes [FIN].dbo.
                                    if (dataLink.Provider.IndexOf("ORA", StringComparison.InvariantCultureIgnoreCase) != -1)
                                    {
                                        strInitCatalogWidget = "\"" + dataLink.InitCatalog + "\"";
                                    }
                                    else
                                    {
                                        strInitCatalogWidget = "[" + dataLink.InitCatalog + "].dbo";
                                    }
                                    // The model comes from the same dictionary key as the link
                                    // that matched.
                                    strModelWidget = (myDico[arrListAccounting[i]]).ToString();
                                    break;
                                }
                            }
                        }
                    }

                    // Every widget name in m_arrListWidget receives the same profile and catalog;
                    // a name repeated in that array would make Add throw.
                    Dictionary<string, WidgetInfos> dicoWidgetInfos = new Dictionary<string, WidgetInfos>();
                    for (int j = 0; j < m_arrListWidget.Length; j++)
                    {
                        WidgetInfos objWidgetInfos = new WidgetInfos();
                        objWidgetInfos.Profile = strModelWidget;
                        objWidgetInfos.InitCatalog = strInitCatalogWidget;
                        dicoWidgetInfos.Add(m_arrListWidget[j], objWidgetInfos);
                    }
                    WidgetInfo objWidgetInfo = new WidgetInfo();
                    objWidgetInfo.DicoWidgetInfos = dicoWidgetInfos;
                    // Once stored, later requests for this workgroup skip the whole block above.
                    m_dicWidgetInfo.Add(m_strWebWorkgroup, objWidgetInfo);

                    //fin
                    remoteXDLO.CloseSession();
                }


                //traitement widget
                if (m_objNavXmlWidget == null)
                {
                    // The widget profile XML is located from the INSTALLPATH value under the
                    // LocalMachine key opened below.
                    string strXMLWidgetDir = "";
                    RegistryKey _commonRegKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\XRT\Common");
                    if (_commonRegKey != null)
                    {
                        strXMLWidgetDir = _commonRegKey.GetValue("INSTALLPATH").ToString();
                        _commonRegKey.Close();
                    }
                    // The trailing backslash test reads the last character, so it needs a
                    // non-empty path.
                    if (String.Compare(strXMLWidgetDir.Substring(strXMLWidgetDir.Length - 1, 1), @"\") != 0)
                        strXMLWidgetDir += @"\";

                    XPathDocument objXmlDocument = new XPathDocument(strXMLWidgetDir + @"\dts_profilswidget.xml");
                    // The navigator is kept so later requests skip the registry read and the file
                    // load.
                    m_objNavXmlWidget = objXmlDocument.CreateNavigator();
                }
            }
        }

        /// <summary>
        /// Flushes trace output when the instance is finalized.
        /// </summary>
        ~BKSTMT()
        {
            System.Diagnostics.Trace.Flush();
        }

        #endregion Fonctions de base

        #region webmethod BKSTMT
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public WidgetImportParamRep WidgetImportParam()
        {
            if (Debug)
            {
                Console.WriteLine("WidgetImportParam method has been called");
            }

            WidgetImportParamRep objOdataRep = new WidgetImportParamRep();
            objOdataRep.error = new Erreur();

            try
            {
                // Either the create right or the follow right is enough; when both are missing,
                // the error number is the create right.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_STMT_IMPORT_CREATE_JOB_) && !m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_STMT_IMPORT_FOLLOW_JOB_))
                {
                    objOdataRep.error.number = _STMT_IMPORT_CREATE_JOB_;
                    objOdataRep.error.description = _PERMISSION_ERROR_MSG_;
                    return objOdataRep;
                }

                // Throws if the workgroup or the BKIMPORT widget has no entry; the catch turns
                // that into an error reply.
                string strProfil = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKIMPORT"].Profile;

                if (strProfil != "SELFWORKING")
                {
                    // Selects the model node for this profile under the BKIMPORT widget; if none
                    // exists, nav is null and the next line throws into the catch.
                    XPathNavigator nav = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKIMPORT']/model[@m = '" + strProfil + "']");

                    if (nav.SelectSingleNode("display/copyrights").ToString() == "false")
                    {
                        objOdataRep.copyrights = false;
                    }
                    objOdataRep.widgetprofile = strProfil;
                }

                return objOdataRep;
            }
            catch (System.Exception e)
            {
                // Failures are written to the statement import audit log as well as returned to
                // the client.
                m_oLoggedUser.StmtImpAudit.AddStmtimpErrorLog(e.Message);
                objOdataRep.error.number = e.HResult;
                objOdataRep.error.description = e.Message;
                if (Debug)
                {
                    Console.WriteLine("WidgetImportParam error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                }
                return objOdataRep;
            }
        }

        /// <summary>
        /// Records a new import job and returns its id, then audits the creation.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public BsPostImportRep BsPostImport(BsPostImportReq p_oDataReq)
        {
            if (Debug)
            {
                Console.WriteLine("BsPostImport method has been called");
            }

            BsPostImportRep objOdataRep = new BsPostImportRep();
            objOdataRep.error = new Erreur();

            try
            {
                // Creating a job needs the create right alone, unlike WidgetImportParam which also
                // accepts the follow right.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_STMT_IMPORT_CREATE_JOB_))
                {
                    objOdataRep.error.number = _STMT_IMPORT_CREATE_JOB_;
                    objOdataRep.error.description = _PERMISSION_ERROR_MSG_;
                    return objOdataRep;
                }

                string strProfil = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKIMPORT"].Profile;

                // Outside SELFWORKING the request origin must equal the workgroup profile; for
                // example, profile SXBE with origin SXA is rejected through the catch.
                if (strProfil != "SELFWORKING" && strProfil != p_oDataReq.origin)
                {
                    throw new System.Exception("Security error : profile is different from the origin.");
                }

                // Job parameters are keyed by name for RecordJob; each request field is stored as
                // received, next to the workgroup, creator, profile and catalog taken from the
                // session.
                Hashtable hParams = new Hashtable(10);
                hParams.Add("REQUEST", p_oDataReq.file);
                hParams.Add("WORKGROUP", m_oLoggedUser.Workgroup);
                hParams.Add("VPNAME", p_oDataReq.origin);
                hParams.Add("STMTMODE", p_oDataReq.mode);
                hParams.Add("STMTTYPE", p_oDataReq.type);
                hParams.Add("STMTFORMAT", p_oDataReq.format);
                hParams.Add("STMTINTEGRITY", p_oDataReq.ctrlinte);
                hParams.Add("STMTCONYINUITY", p_oDataReq.ctrlconti);
                hParams.Add("STMTANTILAUNDERING", p_oDataReq.ctrlantilaundering);
                hParams.Add("STMTMANDATE", p_oDataReq.ctrlmandate);
                hParams.Add("JOBPROFILE", strProfil);
                hParams.Add("JOBCREATOR", m_oLoggedUser.Code);
                hParams.Add("JOBCATALOG", m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKIMPORT"].InitCatalog);

                // The job is built from the same profile and catalog that passed the origin check.
                IMPSTMT impstmt = new IMPSTMT(m_objNavXmlWidget, strProfil, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKIMPORT"].InitCatalog, m_oLoggedUser.Code);
                // The job is stored through the logged user's active connection.
                impstmt.DsnFi = m_oLoggedUser.ActiveConnection;

                // From here on the reply carries the job id, even if the signalling or audit steps
                // below throw and fill the error.
                objOdataRep.idjob = impstmt.RecordJob(hParams);

                // Set is called only when the dictionary exists and has an entry for this
                // workgroup; otherwise the job stays recorded without any signal.
                if(ShutdownStmtEventTask1!=null && ShutdownStmtEventTask1.ContainsKey(m_oLoggedUser.Workgroup))
                {
                    ShutdownStmtEventTask1[m_oLoggedUser.Workgroup].Set();
                }

                //traitement audit                                                                                     // CN001                        
                string strTablelabel = UMAPILib.UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtimp.type" + p_oDataReq.type, m_iAuditLang);
                // The type label comes from the resource key built from the request type, for
                // example type 1 uses Audit.Bkstmt.Stmtimp.type1, and the message argument reads
                // like 42 - label - format.
                string strAuditMessage = string.Format(UMAPILib.UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtimp.AddJob", m_iAuditLang), objOdataRep.idjob + " - " + strTablelabel + " - " + p_oDataReq.format);
                m_oLoggedUser.StmtImpAudit.AddStmtimpInfoLog(strAuditMessage);


            }
            catch (System.Exception e)
            {
                // Errors go to the console in debug mode, to the trace log, and to the import
                // audit log before the reply is filled.
                if (Debug)
                {
                    Console.WriteLine("BsPostImport error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                }
                System.Diagnostics.Trace.TraceError("BsPostImport error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                m_oLoggedUser.StmtImpAudit.AddStmtimpErrorLog(e.Message);
                objOdataRep.error.number = e.HResult;
                objOdataRep.error.description = e.Message;
            }
            return objOdataRep;
        }

        /// <summary>
        /// Returns the state of an import job as a file, an information message, or an error.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public BsFollowImportRep BsFollowImport(BsFollowImportReq p_oDataReq)
        {
            if (Debug)
            {
                Console.WriteLine("BsFollowImport method has been called");
            }

            BsFollowImportRep objOdataRep = new BsFollowImportRep();
            objOdataRep.error = new Erreur();

            try
            {
                // Following a job needs the follow right only.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_STMT_IMPORT_FOLLOW_JOB_))
                {
                    objOdataRep.error.number = _STMT_IMPORT_FOLLOW_JOB_;
                    objOdataRep.error.description = _PERMISSION_ERROR_MSG_;
                    return objOdataRep;
                }

                string strProfil = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKIMPORT"].Profile;

                // Same profile-versus-origin rule as BsPostImport.
                if (strProfil != "SELFWORKING" && strProfil != p_oDataReq.origin)
                {
                    throw new System.Exception("Security error : profile is different from the origin.");
                }

                string strFile = "";
                string strInfo = "";
                string strError = "";

                // No widget navigator or profile is passed here; only the connection is set before
                // FollowJob.
                IMPSTMT impstmt = new IMPSTMT();
                impstmt.DsnFi = m_oLoggedUser.ActiveConnection;

                // FollowJob reports through the three ref strings, which start empty so an
                // untouched value means nothing to report.
                impstmt.FollowJob(p_oDataReq.idjob, p_oDataReq.origin, ref strFile, ref strInfo, ref strError);

                // An error text takes priority and is reported with number 1, leaving file and
                // message unset.
                if (!String.IsNullOrEmpty(strError))
                {
                    objOdataRep.error.number = 1;
                    objOdataRep.error.description = strError;
                }
                else
                {
                    // A non-empty info text is returned as the message instead of the file; with
                    // no info, the file value is returned even if it is empty.
                    if (string.IsNullOrEmpty(strInfo))
                    {
                        objOdataRep.file = strFile;
                    }
                    else
                    {
                        objOdataRep.message = strInfo;
                    }
                }
            }
            catch (System.Exception e)
            {
                // Exceptions are logged the same way as in BsPostImport and returned with their
                // HResult.
                if (Debug)
                {
                    Console.WriteLine("BsFollowImport error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                }
                System.Diagnostics.Trace.TraceError("BsFollowImport error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                m_oLoggedUser.StmtImpAudit.AddStmtimpErrorLog(e.Message);
                objOdataRep.error.number = e.HResult;
                objOdataRep.error.description = e.Message;
            }
            return objOdataRep;
        }

        /// <summary>
        /// Lists consolidated balances per page and can also return the filter choice lists.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public AccountConsolidatedBalancesListRep AccountConsolidatedBalancesList(AccountConsolidatedBalancesListReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("AccountConsolidatedBalancesList method has been called");
            }

            AccountConsolidatedBalancesListRep objOdataRep = new AccountConsolidatedBalancesListRep();
            objOdataRep.error = new Erreur();

            try
            {
                // balancetype "0" needs the plain consolidated balances right, and any other value
                // needs the _VAL_ right; the same test is passed to ACCTSTMT as a boolean.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)(p_oReq.filter.balancetype == "0" ? _RIGHT_ACCOUNT_CONSOLIDATED_BALANCES_ : _RIGHT_ACCOUNT_CONSOLIDATED_BALANCES_VAL_)))
                {
                    objOdataRep.error.number = (p_oReq.filter.balancetype == "0" ? _RIGHT_ACCOUNT_CONSOLIDATED_BALANCES_ : _RIGHT_ACCOUNT_CONSOLIDATED_BALANCES_VAL_);
                    objOdataRep.error.description = _PERMISSION_ERROR_MSG_;
                    return objOdataRep;
                }

                string strProfil = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKACCOUNT"].Profile;

                // ACCTSTMT receives the BKACCOUNT profile and catalog together with the logged
                // user.
                ACCTSTMT acctstmt = new ACCTSTMT(m_objNavXmlWidget, strProfil, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKACCOUNT"].InitCatalog, m_oLoggedUser);

                acctstmt.Debug = Debug;

                ACCTSTMT.sqlparamsbal parms = new ACCTSTMT.sqlparamsbal();
                parms.sortedColumn = p_oReq.sortedColumn;
                parms.sortOrder = p_oReq.sortOrder;
                parms.pageSize = p_oReq.pageSize;
                parms.currentPage = p_oReq.currentPage;
                parms.filter = new ACCTSTMT.sqlfilterbal();
                // Without a filter object, the SQL filter keeps its defaults apart from its
                // creation here.
                if (p_oReq.filter != null)
                {

                    parms.filter.origin = p_oReq.filter.origin;
                    parms.filter.banks = p_oReq.filter.banks;
                    parms.filter.groups = p_oReq.filter.groups;
                    parms.filter.creditindicator = p_oReq.filter.creditindicator;
                    parms.filter.account = p_oReq.filter.account;
                    parms.filter.accountcurr = p_oReq.filter.accountcurr;
                    // Account search is always partial matching in this listing.
                    parms.filter.bMatchExactAccount = false;
                    // The bank label filter from the request becomes the description filter.
                    parms.filter.description = p_oReq.filter.libbank;
                    parms.filter.searchdateto = p_oReq.filter.searchdateto;
                }

                parms.bGetCount = p_oReq.bGetCount;

                // totalRecords is filled through ref by ACCTSTMT; bGetCount is passed in parms for
                // it.
                objOdataRep.accountbalancelist = acctstmt.AccountConsolidatedBalancesList(m_oLoggedUser, parms, ref objOdataRep.totalRecords, p_oReq.filter.balancetype == "0", p_oReq.filter.useintradays);

                // The model node is read here so the origin list can be hidden per profile.
                XPathNavigator nav = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKACCOUNT']/model[@m = '" + strProfil + "']");

                if (p_oReq.bGetFiltersList)
                {

                    // SELFWORKING always gets the origin list.
                    if (strProfil == "SELFWORKING")
                    {
                        objOdataRep.originlist = acctstmt.AdditionalList(m_oLoggedUser, 1000);//Origin
                    }
                    else
                    {

                        // For other profiles the origin list is filled only when the model node
                        // exists and its display/origin text is not false; with no node, the list
                        // is left unset.
                        if (nav != null)
                        {
                            if (nav.SelectSingleNode("display/origin").ToString() == "false")
                            {
                                objOdataRep.originlist = null;
                            }
                            else
                            {
                                objOdataRep.originlist = acctstmt.AdditionalList(m_oLoggedUser, 1000);//Origin
                            }
                        }
                    }


                    // The entity, bank and group lists are returned whenever filter lists are
                    // requested, whatever the profile.
                    objOdataRep.entitylist = acctstmt.AdditionalList(m_oLoggedUser, 2);//Segment

                    objOdataRep.banklist = acctstmt.AdditionalList(m_oLoggedUser, 1);//Banks

                    objOdataRep.grouplist = acctstmt.GroupList(m_oLoggedUser);
                }
            }
            catch (System.Exception e)
            {
                // Errors here are returned in the reply without writing to the audit log.
                objOdataRep.error.number = e.HResult;
                objOdataRep.error.description = e.Message;
                if (Debug)
                {
                    Console.WriteLine("AccountConsolidatedBalancesList error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                }
                return objOdataRep;
            }

            return objOdataRep;
        }

        /// <summary>
        /// Returns the consolidated balance history for one group over a date and closing balance
        /// range.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public AccountConsolidatedBalancesHistoRep AccountConsolidatedBalancesHisto(AccountConsolidatedBalancesHistoReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("AccountConsolidatedBalancesHisto method has been called");
            }

            AccountConsolidatedBalancesHistoRep objOdataRep = new AccountConsolidatedBalancesHistoRep();
            objOdataRep.error = new Erreur();

            try
            {
                // The right depends on balancetype, as in the list call, but uses the history
                // rights.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)(p_oReq.filter.balancetype == "0" ? _RIGHT_ACCOUNT_CONSOLIDATED_HISTO_ : _RIGHT_ACCOUNT_CONSOLIDATED_HISTO_VAL_)))
                {
                    objOdataRep.error.number = (p_oReq.filter.balancetype == "0" ? _RIGHT_ACCOUNT_CONSOLIDATED_HISTO_ : _RIGHT_ACCOUNT_CONSOLIDATED_HISTO_VAL_);
                    objOdataRep.error.description = _PERMISSION_ERROR_MSG_;
                    return objOdataRep;
                }

                string strProfil = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKACCOUNT"].Profile;

                ACCTSTMT acctstmt = new ACCTSTMT(m_objNavXmlWidget, strProfil, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKACCOUNT"].InitCatalog, m_oLoggedUser);

                acctstmt.Debug = Debug;
                // No sorting is passed; only paging and the filter reach ACCTSTMT.
                ACCTSTMT.sqlparamsbal parms = new ACCTSTMT.sqlparamsbal();
                parms.pageSize = p_oReq.pageSize;
                parms.currentPage = p_oReq.currentPage;
                parms.filter = new ACCTSTMT.sqlfilterbal();
                if (p_oReq.filter != null)
                {
                    parms.filter.origin = p_oReq.filter.origin;
                    // History narrows to a single group, where the list call takes several groups.
                    parms.filter.group = p_oReq.filter.group;
                    parms.filter.searchdatefrom = p_oReq.filter.searchdatefrom;
                    parms.filter.searchdateto = p_oReq.filter.searchdateto;
                    // Closing balance bounds and the date range come straight from the request.
                    parms.filter.searchclosbalto = p_oReq.filter.searchclosbalto;
                    parms.filter.searchclosbalfrom = p_oReq.filter.searchclosbalfrom;
                }

                parms.bGetCount = p_oReq.bGetCount;

                // totalRecords is filled through ref, and the balance type and intraday flag are
                // passed as in the list call.
                objOdataRep.accountbalancelist = acctstmt.AccountConsolidatedBalancesHisto(m_oLoggedUser, parms, ref objOdataRep.totalRecords, p_oReq.filter.balancetype == "0", p_oReq.filter.useintradays);

                XPathNavigator nav = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKACCOUNT']/model[@m = '" + strProfil + "']");
            }
            catch (System.Exception e)
            {
                // The exception is reported in the reply without any audit log entry.
                objOdataRep.error.number = e.HResult;
                objOdataRep.error.description = e.Message;
                if (Debug)
                {
                    Console.WriteLine("AccountConsolidatedBalancesHisto error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                }
                return objOdataRep;
            }

            return objOdataRep;
        }

        /// <summary>
        /// Lists balances per bank account per page and can also return the origin, entity and bank
        /// choice lists.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public AccountBankBalancesListRep AccountBankBalancesList(AccountBankBalancesListReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("AccountBankBalancesList method has been called");
            }

            AccountBankBalancesListRep objOdataRep = new AccountBankBalancesListRep();
            objOdataRep.error = new Erreur();

            try
            {
                // balancetype "0" needs the plain account balances right, and any other value
                // needs the _VAL_ right.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)(p_oReq.filter.balancetype == "0" ? _RIGHT_ACCOUNT_BALANCES_ : _RIGHT_ACCOUNT_BALANCES_VAL_)))
                {
                    objOdataRep.error.number = (p_oReq.filter.balancetype == "0" ? _RIGHT_ACCOUNT_BALANCES_ : _RIGHT_ACCOUNT_BALANCES_VAL_);
                    objOdataRep.error.description = _PERMISSION_ERROR_MSG_;
                    return objOdataRep;
                }

                string strProfil = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKACCOUNT"].Profile;

                ACCTSTMT acctstmt = new ACCTSTMT(m_objNavXmlWidget, strProfil, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKACCOUNT"].InitCatalog, m_oLoggedUser);

                acctstmt.Debug = Debug;

                ACCTSTMT.sqlparamsbal parms = new ACCTSTMT.sqlparamsbal();
                parms.sortedColumn = p_oReq.sortedColumn;
                parms.sortOrder = p_oReq.sortOrder;
                parms.pageSize = p_oReq.pageSize;
                parms.currentPage = p_oReq.currentPage;
                // Same filter mapping as the consolidated list, without the group filter.
                parms.filter = new ACCTSTMT.sqlfilterbal();
                if (p_oReq.filter != null)
                {

                    parms.filter.origin = p_oReq.filter.origin;
                    parms.filter.banks = p_oReq.filter.banks;
                    parms.filter.creditindicator = p_oReq.filter.creditindicator;
                    parms.filter.account = p_oReq.filter.account;
                    parms.filter.accountcurr = p_oReq.filter.accountcurr;
                    // Account search is partial matching here too.
                    parms.filter.bMatchExactAccount = false;
                    parms.filter.description = p_oReq.filter.libbank;
                    parms.filter.searchdateto = p_oReq.filter.searchdateto;

                }

                parms.bGetCount = p_oReq.bGetCount;

                // The ACCTSTMT call mirrors the consolidated list call, with the same ref total
                // and flags.
                objOdataRep.accountbalancelist = acctstmt.AccountBankBalancesList(m_oLoggedUser, parms, ref objOdataRep.totalRecords, p_oReq.filter.balancetype == "0", p_oReq.filter.useintradays);

                XPathNavigator nav = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKACCOUNT']/model[@m = '" + strProfil + "']");

                // Unlike the consolidated list, no group list is returned.
                if (p_oReq.bGetFiltersList)
                {

                    // The origin list rule matches the consolidated list: always for SELFWORKING,
                    // otherwise only when the model node exists and does not hide the origin.
                    if (strProfil == "SELFWORKING")
                    {
                        objOdataRep.originlist = acctstmt.AdditionalList(m_oLoggedUser, 1000);//Origin
                    }
                    else
                    {

                        if (nav != null)
                        {
                            if (nav.SelectSingleNode("display/origin").ToString() == "false")
                            {
                                objOdataRep.originlist = null;
                            }
                            else
                            {
                                objOdataRep.originlist = acctstmt.AdditionalList(m_oLoggedUser, 1000);//Origin
                            }
                        }
                    }


                    objOdataRep.entitylist = acctstmt.AdditionalList(m_oLoggedUser, 2);//Segment

                    objOdataRep.banklist = acctstmt.AdditionalList(m_oLoggedUser, 1);//Banks


                }
            }
            catch (System.Exception e)
            {
                // Errors are returned in the reply only.
                objOdataRep.error.number = e.HResult;
                objOdataRep.error.description = e.Message;
                if (Debug)
                {
                    Console.WriteLine("AccountBankBalancesList error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                }
                return objOdataRep;
            }

            return objOdataRep;
        }

        /// <summary>
        /// Returns the balance history for one bank and account currency over a date and closing
        /// balance range.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public AccountBankBalancesHistoRep AccountBankBalancesHisto(AccountBankBalancesHistoReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("AccountBankBalancesHisto method has been called");
            }

            AccountBankBalancesHistoRep objOdataRep = new AccountBankBalancesHistoRep();
            objOdataRep.error = new Erreur();

            try
            {
                // The right depends on balancetype and uses the account history rights.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)(p_oReq.filter.balancetype == "0" ? _RIGHT_ACCOUNT_HISTO_ : _RIGHT_ACCOUNT_HISTO_VAL_)))
                {
                    objOdataRep.error.number = (p_oReq.filter.balancetype == "0" ? _RIGHT_ACCOUNT_HISTO_ : _RIGHT_ACCOUNT_HISTO_VAL_);
                    objOdataRep.error.description = _PERMISSION_ERROR_MSG_;
                    return objOdataRep;
                }

                string strProfil = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKACCOUNT"].Profile;

                ACCTSTMT acctstmt = new ACCTSTMT(m_objNavXmlWidget, strProfil, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKACCOUNT"].InitCatalog, m_oLoggedUser);

                acctstmt.Debug = Debug;
                // Paging only; no sorting is passed.
                ACCTSTMT.sqlparamsbal parms = new ACCTSTMT.sqlparamsbal();
                parms.pageSize = p_oReq.pageSize;
                parms.currentPage = p_oReq.currentPage;
                parms.filter = new ACCTSTMT.sqlfilterbal();
                if (p_oReq.filter != null)
                {
                    parms.filter.origin = p_oReq.filter.origin;
                    // History takes a single bank and currency, where the list takes several
                    // banks.
                    parms.filter.bank = p_oReq.filter.bank;
                    parms.filter.accountcurr = p_oReq.filter.accountcurr;
                    parms.filter.searchdatefrom = p_oReq.filter.searchdatefrom;
                    parms.filter.searchdateto = p_oReq.filter.searchdateto;
                    parms.filter.searchclosbalto = p_oReq.filter.searchclosbalto;
                    parms.filter.searchclosbalfrom = p_oReq.filter.searchclosbalfrom;
                }

                parms.bGetCount = p_oReq.bGetCount;

                // totalRecords is filled through ref, as in the other balance calls.
                objOdataRep.accountbalancelist = acctstmt.AccountBankBalancesHisto(m_oLoggedUser, parms, ref objOdataRep.totalRecords, p_oReq.filter.balancetype == "0", p_oReq.filter.useintradays);

                XPathNavigator nav = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKACCOUNT']/model[@m = '" + strProfil + "']");
            }
            catch (System.Exception e)
            {
                // The exception is reported in the reply without any audit log entry.
                objOdataRep.error.number = e.HResult;
                objOdataRep.error.description = e.Message;
                if (Debug)
                {
                    Console.WriteLine("AccountBankBalancesHisto error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                }
                return objOdataRep;
            }

            return objOdataRep;
        }

        #endregion webmethod BKSTMT

    }
}

using DTSPAYMENT;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Text;
using DevTrends.WCFDataAnnotations;
using Sage.SCDTSCommonLib;
using System.Diagnostics;
using System.ComponentModel.DataAnnotations;
using UMAPILib;
using System.Xml.XPath;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Web;
using Newtonsoft.Json;
using SwaggerWcf.Attributes;
using DTSBANKSTATEMENT;

namespace TorsaTo
{
    public partial class BKSTMT : IBKSTMT
    {
        // widget default model list
        private class defaultwidgetmodel
        {
            /// <summary>
            /// One entry of a default widget model list: the tenant it applies to, the model name
            /// and the initial catalog for that model.
            /// </summary>
            public string tenant { get; set; }
            public string model  { get; set; }
            public string initcatalog { get; set; }
        }
        /// <summary>
        /// Holds the entries under a property that shares the entry class's name.
        /// </summary>
        private class WidgetDefaultModelList
        {
            public List<defaultwidgetmodel> defaultwidgetmodel { get; set; }
        }

        private class WidgetInfos
        {
            public string Profile { get; set; }
            public string InitCatalog { get; set; }
        }
        /// <summary>
        /// Maps a widget key such as BKDELETE, BKACCOUNT or BKMON to its settings. A key missing
        /// from it makes the indexer throw KeyNotFoundException, which the calling operation's
        /// catch turns into an error response.
        /// </summary>
        private class WidgetInfo
        {
            public Dictionary<string, WidgetInfos> DicoWidgetInfos { get; set; }
        }

        /// <summary>
        /// Error block carried by every response. A fresh instance has number 0 and an empty
        /// description, which is what the caller receives when no failure was recorded. Otherwise
        /// number holds a right constant, one of the two codes below, or an exception HResult.
        /// </summary>
        public class Erreur
        {
            public int number;
            public string description = "";
        }

        /// <summary>
        /// Texts placed in error.description and appended to audit lines in the form "audit text :
        /// message".
        /// </summary>
        private static string _PERMISSION_ERROR_MSG_ = "Permission error";
        private static string _4EYES_ERROR_MSG_      = "4 eyes error";
        private static string _ACTIVATED_ERROR_MSG_  = "Activation error";
        private static string _DATA_PERMISSION_ERROR_MSG_ = "Data permission error";
        /// <summary>
        /// Codes for a four-eyes refusal and an activation failure. Permission refusals instead
        /// report the right number itself, which lies in the 6000 range, so these two codes stay
        /// distinct from them.
        /// </summary>
        private static int _4EYES_ERROR_ = 100;
        private static int _ACTIVATED_ERROR_ = 101;

        /// <summary>
        /// Right numbers for creating and following statement import jobs.
        /// </summary>
        private static int _STMT_IMPORT_CREATE_JOB_ = 6441;
        private static int _STMT_IMPORT_FOLLOW_JOB_ = 6442;

        /// <summary>
        /// Right numbers are cast to UmapiEnums.UmapiFunctionsEnum and passed to IsAllowedTo. When
        /// a check fails, the same number is returned in error.number so the caller learns which
        /// right was missing. From this group, the shown operations check only
        /// _RIGHT_ACCOUNT_TRANSACTIONS_, which gates PDF publishing for the account types.
        /// </summary>
        private static int _RIGHT_ACCOUNT_BALANCES_                 = 6450;
        private static int _RIGHT_ACCOUNT_BALANCES_VAL_             = 6451;
        private static int _RIGHT_ACCOUNT_CONSOLIDATED_BALANCES_    = 6406;
        private static int _RIGHT_ACCOUNT_CONSOLIDATED_BALANCES_VAL_ = 6407;
        private static int _RIGHT_ACCOUNT_HISTO_                     = 6452;
        private static int _RIGHT_ACCOUNT_HISTO_VAL_                 = 6453;
        private static int _RIGHT_ACCOUNT_CONSOLIDATED_HISTO_        = 6408;
        private static int _RIGHT_ACCOUNT_CONSOLIDATED_HISTO_VAL_    = 6409;
        private static int _RIGHT_ACCOUNT_BALANCE_CORRECT_           = 6454;
        private static int _RIGHT_ACCOUNT_BALANCE_CORRECT_VAL_       = 6455;
        private static int _RIGHT_ACCOUNT_TRANSACTIONS_              = 6460;
        private static int _RIGHT_ACCOUNT_DETAILS_                  = 6461;
        private static int _RIGHT_ACCOUNT_OPTIONS_                           = 6405;

        /// <summary>
        /// Intraday rights. PublishingPdf checks _RIGHT_INTRADAY_TRANSACTIONS_ for the TRNINTRADAY
        /// type.
        /// </summary>
        private static int _RIGHT_INTRADAY_BALANCES_                         = 6412;
        private static int _RIGHT_INTRADAY_CONSOLIDATED_BALANCES_            = 6414;
        private static int _RIGHT_INTRADAY_TRANSACTIONS_                     = 6417;
        private static int _RIGHT_INTRADAY_DETAILS_                          = 6418;
        private static int _RIGHT_INTRADAY_OPTIONS_                          = 6415;

        /// <summary>
        /// Operation rights. _RIGHT_OPERATION_TRANSACTIONS_ gates PDF publishing for the TRNOPE and
        /// STMTOPE types.
        /// </summary>
        private static int _RIGHT_OPERATION_NOTIFICATIONS_                   = 6422;
        private static int _RIGHT_OPERATION_HISTO_                           = 6423;
        private static int _RIGHT_OPERATION_CONSOLIDATED_NOTIFICATIONS_      = 6428;
        private static int _RIGHT_OPERATION_CONSOLIDATED_HISTO_              = 6429;
        private static int _RIGHT_OPERATION_TRANSACTIONS_                    = 6425;
        private static int _RIGHT_OPERATION_DETAILS_                         = 6426;
        private static int _RIGHT_OPERATION_OPTIONS_                         = 6497;

        private static int _RIGHT_STATUS_FILES_                              = 6542;
        private static int _RIGHT_STATUS_REMITTANCES_                        = 6544;
        private static int _RIGHT_STATUS_TRANSACTIONS_                       = 6546;
        private static int _RIGHT_STATUS_OPTIONS_                            = 6547;

        private static int _RIGHT_EXPORT_SETUP_ACCESS_     = 6472;
        private static int _RIGHT_EXPORT_SETUP_CREATE_     = 6473;
        private static int _RIGHT_EXPORT_SETUP_EDIT_       = 6474;
        private static int _RIGHT_EXPORT_SETUP_UPDATE_     = 6475;
        private static int _RIGHT_EXPORT_SETUP_DELETE_     = 6476;
        private static int _RIGHT_EXPORT_SETUP_ACTIVATE_   = 6477;
        private static int _RIGHT_EXPORT_SETUP_DEACTIVATE_ = 6478;

        private static int _RIGHT_EXPORT_DOC_LIST_ = 6466;
        private static int _RIGHT_EXPORT_DOC_MANAGE_ = 6467;

        private static int _RIGHT_REPORT_SETUP_ACCESS_     = 6482;
        private static int _RIGHT_REPORT_SETUP_CREATE_     = 6483;
        private static int _RIGHT_REPORT_SETUP_EDIT_       = 6484;
        private static int _RIGHT_REPORT_SETUP_UPDATE_     = 6485;
        private static int _RIGHT_REPORT_SETUP_DELETE_     = 6486;
        private static int _RIGHT_REPORT_SETUP_ACTIVATE_   = 6487;
        private static int _RIGHT_REPORT_SETUP_DEACTIVATE_ = 6488;

        private static int _RIGHT_REPORT_DOC_LIST_ = 6491;
        private static int _RIGHT_REPORT_DOC_MANAGE_ = 6492;

        private static int _RIGHT_GROUP_LIST_    = 6501;
        private static int _RIGHT_GROUP_CREATE_  = 6503;
        private static int _RIGHT_GROUP_UPDATE_  = 6504;
        private static int _RIGHT_GROUP_DELETE_  = 6505;
        private static int _RIGHT_GROUP_DETAILS_ = 6502;

        /// <summary>
        /// Delete setup rights. DeleteDeactivate checks _RIGHT_DELETE_SETUP_DEACTIVATE_ (6537)
        /// before changing any item, and 6537 is what a refusal returns.
        /// </summary>
        private static int _RIGHT_DELETE_SETUP_ACCESS_     = 6531;
        private static int _RIGHT_DELETE_SETUP_CREATE_     = 6533;
        private static int _RIGHT_DELETE_SETUP_EDIT_       = 6532;
        private static int _RIGHT_DELETE_SETUP_UPDATE_     = 6534;
        private static int _RIGHT_DELETE_SETUP_DELETE_     = 6535;
        private static int _RIGHT_DELETE_SETUP_ACTIVATE_   = 6536;
        private static int _RIGHT_DELETE_SETUP_DEACTIVATE_ = 6537;

        /// <summary>
        /// All three monitoring rights share the value 6000. One grant therefore passes the access
        /// checks of MonitorBankList and MonitorJobList as well as the purge and relaunch checks,
        /// and every refusal reports 6000.
        /// </summary>
        private static int _RIGHT_MONITORING_ACCESS_   = 6000;
        private static int _RIGHT_MONITORING_PURGE_    = 6000;
        private static int _RIGHT_MONITORING_RELAUNCH_ = 6000;

        /// <summary>
        /// Filter and view rights are not checked in this file; they are handed to ListCustom,
        /// which receives a view constant and a filter constant for each action.
        /// </summary>
        private static int _RIGHT_FILTER_ACCESS_ = 6552;
        private static int _RIGHT_FILTER_CREATE_ = 6553;
        private static int _RIGHT_FILTER_UPDATE_ = 6554;
        private static int _RIGHT_FILTER_DELETE_ = 6555;

        private static int _RIGHT_VIEW_ACCESS_   = 6557;
        private static int _RIGHT_VIEW_CREATE_   = 6558;
        private static int _RIGHT_VIEW_UPDATE_   = 6559;
        private static int _RIGHT_VIEW_DELETE_   = 6560;

        /// <summary>
        /// Shared by all instances and requests. When true, each operation writes call and error
        /// traces to the console, each helper receives the same flag, and PublishingPdf leaves its
        /// temporary PDF on disk.
        /// </summary>
        public static bool Debug = false;
        static XPathNavigator m_objNavXmlWidget = null;
        /// <summary>
        /// Two-level lookup: workgroup name, then widget key, giving Profile and InitCatalog. Every
        /// operation indexes it inside its try block, so a missing workgroup or widget becomes an
        /// error response rather than escaping the service.
        /// </summary>
        private static Dictionary<string, WidgetInfo> m_dicWidgetInfo = new Dictionary<string, WidgetInfo>();
        private static string[] m_arrListWidget = { "BKACCOUNT", "BKIMPORT", "BKINTRADAY", "BKOPERATION", "BKSTATUS", "BKEXPORT", "BKREPORT", "BKGROUP", "BKDELETE", "BKAUDIT", "BKMON" };
        public static string DefaultWidgetModel = "";
        /// <summary>
        /// Maps of named AutoResetEvent objects, null until assigned. Being public static, they are
        /// the same maps for every instance.
        /// </summary>
        public static Dictionary<string, System.Threading.AutoResetEvent> ShutdownStmtEventTask1 = null;
        public static Dictionary<string, System.Threading.AutoResetEvent> ShutdownStmtEventTask3 = null;
        public static Dictionary<string, System.Threading.AutoResetEvent> ShutdownStmtEventTaskIntraday = null;

        #region DeleteDeactivate
        /// <summary>
        /// DeleteDeactivate
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT", false)]
        public DeleteDeactivateRep DeleteDeactivate(DeleteDeactivateReq p_oReq)
        {
            // Deactivates each delete setup whose element id is in deleteslist. A null or empty
            // list returns at once with no error and a null successlist. Otherwise the first id is
            // loaded to build the audit text, the deactivate right is checked once for the whole
            // batch, and then each id is loaded and deactivated in order unless the four-eyes rule
            // blocks it.
            if (Debug == true)
            {
                Console.WriteLine("DeleteDeactivate method has been called");
            }
            DeleteDeactivateRep p_oRep = new DeleteDeactivateRep();
            p_oRep.error = new Erreur();

            if(p_oReq.deleteslist == null || p_oReq.deleteslist.Length == 0)
            {
                return p_oRep;
            }

            // Provisional audit text built from the raw first id. A failure before that element
            // loads, such as a parse error or a missing widget entry, is still logged with
            // something that identifies the request.
            string strAudit = String.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtdel.Deactivate.Id", m_iAuditLang), p_oReq.deleteslist[0]);
            // Created only after the empty-list check. Ids deactivated before a later failure stay
            // in it, so the caller can see partial progress.
            p_oRep.successlist = new List<string>();
            string strItemInError = null;
            try
            {
                string strDefaultWidgetModel = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKDELETE"].Profile;
                // Helper built from the BKDELETE profile and init catalog of the current
                // workgroup.
                DTSBANKSTATEMENT.DELETESTMT oDELETESTMT = new DTSBANKSTATEMENT.DELETESTMT(m_objNavXmlWidget, strDefaultWidgetModel, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKDELETE"].InitCatalog, m_oLoggedUser, null);
                oDELETESTMT.Debug = Debug;
                DTSBANKSTATEMENT.DELETESTMT.Delete delete = new DTSBANKSTATEMENT.DELETESTMT.Delete();
                // Loads the first element only to replace the audit text with its name and origin
                // before the right check, so a refusal is logged against a readable name.
                // Int64.Parse throws FormatException or OverflowException on a non-numeric or
                // out-of-range id, and the catch reports it.
                oDELETESTMT.GetDeleteFromElmntid(m_oLoggedUser, Int64.Parse(p_oReq.deleteslist[0]), ref delete);
                strAudit = String.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtdel.Deactivate", m_iAuditLang), delete.name, delete.origin);
                    
                // Checked once for the batch. On refusal nothing is deactivated, successlist stays
                // empty, and error.number is 6537.
                if(m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_DELETE_SETUP_DEACTIVATE_) == false)
                {
                    m_oLoggedUser.StmtDelAudit.AddStmtdelErrorLog(String.Format("{0} : {1}", strAudit, _PERMISSION_ERROR_MSG_));
                    p_oRep.error.number = _RIGHT_DELETE_SETUP_DEACTIVATE_;
                    p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return p_oRep;
                }

                // Four-eyes setting from the password policy. When it is on, an item whose
                // lastactionuser equals the current web user is refused.
                Boolean b4EyesConfig = new PasswordPolicyWeb(m_oLoggedUser).FourEyesBankdelete;
                Boolean b4EyesError = false;

                // The same delete object is refilled for each id, and the loop does not stop at a
                // four-eyes refusal. Example: for ids A, B, C where only B was last touched by
                // this user, A and C are deactivated and listed, B is logged as an error, and the
                // response ends with error 100.
                for (int i = 0; i < p_oReq.deleteslist.Length; i++)
                {                        
                    oDELETESTMT.GetDeleteFromElmntid(m_oLoggedUser, Int64.Parse(p_oReq.deleteslist[i]), ref delete);

                    strAudit = String.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtdel.Deactivate", m_iAuditLang), delete.name, delete.origin);

                    // Set only after the element has loaded. The catch copies whatever value this
                    // holds at the moment of failure into itemerror, and leaves itemerror unset
                    // when no iteration reached this line.
                    strItemInError = p_oReq.deleteslist[i];
                    if (b4EyesConfig && delete.lastactionuser == m_strWebUser)
                    {
                        m_oLoggedUser.StmtDelAudit.AddStmtdelErrorLog(String.Format("{0} : {1}", strAudit, _4EYES_ERROR_MSG_));
                        b4EyesError = true;
                    }
                    else
                    {
                        // Deactivation, the success entry and the info audit run in this order, so
                        // an exception from DeleteDeactivate keeps that id out of successlist.
                        oDELETESTMT.DeleteDeactivate(m_oLoggedUser, delete);
                        p_oRep.successlist.Add(strItemInError);
                        m_oLoggedUser.StmtDelAudit.AddStmtdelInfoLog(strAudit);
                    }
                }

                // The four-eyes error is reported only after the whole list has been processed;
                // successlist still carries the items that went through.
                if (b4EyesError == true)
                {
                    p_oRep.error.number = _4EYES_ERROR_;
                    p_oRep.error.description = _4EYES_ERROR_MSG_;
                    return p_oRep;
                }
            }
            catch (Exception eException)
            {
                // Any failure, including lookup or right-check exceptions, is audited with the
                // latest audit text plus the exception message.
                m_oLoggedUser.StmtDelAudit.AddStmtdelErrorLog(String.Format("{0} : {1}", strAudit, eException.Message));

                if(strItemInError != null)
                {
                    p_oRep.itemerror = strItemInError;
                }
                // In this path error.number is the exception's HResult, not one of the class's
                // constants.
                p_oRep.error.number = eException.HResult;
                p_oRep.error.description = eException.Message;
                if (Debug == true)
                {
                    Console.WriteLine("DeleteDeactivate error : HResult = [" + eException.HResult.ToString() + "] ,Message = [" + eException.Message + "], StackTrace = [" + eException.StackTrace + "]");
                }
                return p_oRep;
            }

            return p_oRep;
        }
        #endregion

        #region PublishingPdf
        /// <summary>
        /// PublishingPdf
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT", false)]
        public PublishingPdfRep PublishingPdf(PublishingPdfReq p_oReq)
        {
            // Renders the listed elements to a PDF for one of three families chosen by type.
            // TRNACCOUNT or STMTACCOUNT go through ACCTSTMT, TRNINTRADAY through INTRASTMT, and
            // TRNOPE or STMTOPE through OPESTMT. Each branch checks its transactions right, writes
            // the PDF to a temporary file, zips it, and returns the zip as base64 in pdffile with
            // a GUID in pdfref.
            if (Debug == true)
            {
                Console.WriteLine("PublishingPdf method has been called");
            }
            PublishingPdfRep p_oRep = new PublishingPdfRep();
            p_oRep.error = new Erreur();

            // Declared outside the try so the cleanup after it can remove the file whichever way
            // the try ended.
            string strTempFile = "";
            try
            {
                if (p_oReq.type == "TRNACCOUNT" || p_oReq.type == "STMTACCOUNT")
                {
                    if (m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_ACCOUNT_TRANSACTIONS_) == false)
                    {
                        p_oRep.error.number = _RIGHT_ACCOUNT_TRANSACTIONS_;
                        p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                        return p_oRep;
                    }

                    string strDefaultWidgetModel = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKACCOUNT"].Profile;
                    DTSBANKSTATEMENT.ACCTSTMT oACCTSTMT = new DTSBANKSTATEMENT.ACCTSTMT(m_objNavXmlWidget, strDefaultWidgetModel, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKACCOUNT"].InitCatalog, m_oLoggedUser);
                    oACCTSTMT.Debug = Debug;

                    // The GUID makes the temporary name unique per call, giving a path like <temp
                    // dir><guid>_publishing.pdf. The same GUID is returned to the caller as
                    // pdfref.
                    p_oRep.pdfref = System.Guid.NewGuid().ToString();
                    strTempFile = Path.GetTempPath() + p_oRep.pdfref + "_publishing.pdf";
                    // The helper is given the user's active connection before PublishingPdf runs.
                    oACCTSTMT.DsnFi = m_oLoggedUser.ActiveConnection;
                    oACCTSTMT.PublishingPdf(p_oReq.type, p_oReq.listelement, strTempFile);

                    // If the helper produced no file, pdffile stays unset and no error is
                    // reported.
                    if (File.Exists(strTempFile) == true)
                    {
                        List<String> list = new List<string> { strTempFile };
                        // ZipInFile takes a list of paths and returns the path of the zip it
                        // wrote. The zip bytes, not the raw PDF, are what get base64-encoded.
                        String strZipFile = JsonHelpers.ZipInFile(list);

                        byte[] b = File.ReadAllBytes(strZipFile);
                        p_oRep.pdffile = Convert.ToBase64String(b);
                    }
                }
                else if (p_oReq.type == "TRNINTRADAY")
                {
                    if (m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_INTRADAY_TRANSACTIONS_) == false)
                    {
                        p_oRep.error.number = _RIGHT_INTRADAY_TRANSACTIONS_;
                        p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                        return p_oRep;
                    }

                    // Same steps as the account branch, using the BKINTRADAY widget settings and
                    // the INTRASTMT helper.
                    string strDefaultWidgetModel = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKINTRADAY"].Profile;
                    DTSBANKSTATEMENT.INTRASTMT oINTRASTMT = new DTSBANKSTATEMENT.INTRASTMT(m_objNavXmlWidget, strDefaultWidgetModel, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKINTRADAY"].InitCatalog, m_oLoggedUser);
                    oINTRASTMT.Debug = Debug;

                    p_oRep.pdfref = System.Guid.NewGuid().ToString();
                    strTempFile = Path.GetTempPath() + p_oRep.pdfref + "_publishing.pdf";
                    oINTRASTMT.DsnFi = m_oLoggedUser.ActiveConnection;
                    oINTRASTMT.PublishingPdf(p_oReq.type, p_oReq.listelement, strTempFile);

                    if (File.Exists(strTempFile) == true)
                    {
                        List<String> list = new List<string> { strTempFile };
                        String strZipFile = JsonHelpers.ZipInFile(list);

                        byte[] b = File.ReadAllBytes(strZipFile);
                        p_oRep.pdffile = Convert.ToBase64String(b);
                    }

                }
                else if (p_oReq.type == "TRNOPE" || p_oReq.type == "STMTOPE")
                {
                    if (m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_OPERATION_TRANSACTIONS_) == false)
                    {
                        p_oRep.error.number = _RIGHT_OPERATION_TRANSACTIONS_;
                        p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                        return p_oRep;
                    }

                    // Same steps again, using the BKOPERATION widget settings and the OPESTMT
                    // helper.
                    string strDefaultWidgetModel = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKOPERATION"].Profile;
                    DTSBANKSTATEMENT.OPESTMT oOPESTMT = new DTSBANKSTATEMENT.OPESTMT(m_objNavXmlWidget, strDefaultWidgetModel, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKOPERATION"].InitCatalog, m_oLoggedUser);
                    oOPESTMT.Debug = Debug;

                    p_oRep.pdfref = System.Guid.NewGuid().ToString();
                    strTempFile = Path.GetTempPath() + p_oRep.pdfref + "_publishing.pdf";
                    oOPESTMT.DsnFi = m_oLoggedUser.ActiveConnection;
                    oOPESTMT.PublishingPdf(p_oReq.type, p_oReq.listelement, strTempFile);

                    if (File.Exists(strTempFile) == true)
                    {
                        List<String> list = new List<string> { strTempFile };
                        String strZipFile = JsonHelpers.ZipInFile(list);

                        byte[] b = File.ReadAllBytes(strZipFile);
                        p_oRep.pdffile = Convert.ToBase64String(b);
                    }

                }
                else
                {
                    // Any other type lands in the catch below, so the caller gets the plain
                    // Exception's HResult and the text "unknown type.".
                    throw new Exception("unknown type.");
                }
            }
            catch (Exception eException)
            {
                p_oRep.error.number = eException.HResult;
                p_oRep.error.description = eException.Message;

                if (Debug == true)
                {
                    Console.WriteLine("PublishingPdf error : HResult = [" + eException.HResult.ToString() + "] ,Message = [" + eException.Message + "], StackTrace = [" + eException.StackTrace + "]");
                }
            }

            // The temporary PDF is removed after both success and failure unless Debug is on.
            if (Debug == false && File.Exists(strTempFile))
            {
                File.Delete(strTempFile);
            }

            return p_oRep;
        }
        #endregion

        #region AuditOptionsGet
        /// <summary>
        /// AuditOptionsGet
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT", false)]
        public AuditOptionsGetRep AuditOptionsGet()
        {
            //     1. get 'copyrights' the model
            //     2. if different then def (SELFWORKING), get it from xml model
            if (Debug == true)
            {
                Console.WriteLine("AuditOptionsGet method has been called");
            }
            AuditOptionsGetRep p_oRep = new AuditOptionsGetRep();
            p_oRep.error = new Erreur();

            try
            {
                string        strModel = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKAUDIT"].Profile;

                if (strModel != "SELFWORKING")
                {
                    XPathNavigator  modelNode = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKAUDIT']/model[@m = '" + strModel + "']");
                    if (modelNode != null)
                    { 
                        if(modelNode.SelectSingleNode("display/copyrights")?.ToString() == "false")
                        {
                            p_oRep.copyrights = false;
                        }
                    }
                }
            }
            catch (Exception eException)
            {
                p_oRep.error.number = eException.HResult;
                p_oRep.error.description = eException.Message;

                if (Debug == true)
                {
                    Console.WriteLine("AuditOptionsGet error : HResult = [" + eException.HResult.ToString() + "] ,Message = [" + eException.Message + "], StackTrace = [" + eException.StackTrace + "]");
                }
                return p_oRep;
            }
            return p_oRep;
        }
        #endregion

        #region MonitorBankList
        /// <summary>
        /// MonitorBankList
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT", false)]
        public MonitorBankListRep MonitorBankList()
        {
            if (Debug == true)
            {
                Console.WriteLine("MonitorBankList method has been called");
            }
            MonitorBankListRep p_oRep = new MonitorBankListRep();
            p_oRep.error = new Erreur();

            try
            {
                // Checked before the helper is built, so a refused user causes no widget lookup
                // and receives 6000.
                if (m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_MONITORING_ACCESS_) == false)
                {
                    p_oRep.error.number = _RIGHT_MONITORING_ACCESS_;
                    p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return p_oRep;
                }

                string strDefaultWidgetModel = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKMON"].Profile;
                DTSBANKSTATEMENT.MONITORSTMT oMONITORSTMT = new DTSBANKSTATEMENT.MONITORSTMT(m_objNavXmlWidget, strDefaultWidgetModel, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKMON"].InitCatalog, m_oLoggedUser);
                oMONITORSTMT.Debug = Debug;

                p_oRep.list = oMONITORSTMT.BankList(m_oLoggedUser);
            }
            catch (Exception eException)
            {
                p_oRep.error.number = eException.HResult;
                p_oRep.error.description = eException.Message;

                if (Debug == true)
                {
                    Console.WriteLine("MonitorBankList error : HResult = [" + eException.HResult.ToString() + "] ,Message = [" + eException.Message + "], StackTrace = [" + eException.StackTrace + "]");
                }
                return p_oRep;
            }
            return p_oRep;
        }
        #endregion

        #region MonitorJobList
        /// <summary>
        /// MonitorJobList
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT", false)]
        public MonitorJobListRep MonitorJobList(MonitorJobListReq p_oReq)
        {
            if (Debug == true)
            {
                Console.WriteLine("MonitorJobList method has been called");
            }
            MonitorJobListRep p_oRep = new MonitorJobListRep();
            p_oRep.error = new Erreur();

            try
            {
                if (m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_MONITORING_ACCESS_) == false)
                {
                    p_oRep.error.number = _RIGHT_MONITORING_ACCESS_;
                    p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return p_oRep;
                }

                string strDefaultWidgetModel = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKMON"].Profile;
                DTSBANKSTATEMENT.MONITORSTMT oMONITORSTMT = new DTSBANKSTATEMENT.MONITORSTMT(m_objNavXmlWidget, strDefaultWidgetModel, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKMON"].InitCatalog, m_oLoggedUser);
                oMONITORSTMT.Debug = Debug;

                // Copies sort column, sort order, page size and current page from the request into
                // the helper's parameter object.
                DTSBANKSTATEMENT.MONITORSTMT.sqlparamsjob oSQLParams = new DTSBANKSTATEMENT.MONITORSTMT.sqlparamsjob();
                oSQLParams.sortedColumn = p_oReq.sortedColumn;
                oSQLParams.sortOrder = p_oReq.sortOrder;
                oSQLParams.pageSize = p_oReq.pageSize;
                oSQLParams.currentPage = p_oReq.currentPage;
                // The filter is always a fresh object, so JobList receives an empty filter rather
                // than null when the request has none.
                oSQLParams.filter = new MONITORSTMT.sqlfilterjob();
                if (p_oReq.filter != null)
                {
                    oSQLParams.filter.idjob = p_oReq.filter.searchidjob;
                    oSQLParams.filter.creadatefrom = p_oReq.filter.searchcreatedatefrom;
                    oSQLParams.filter.creadateto = p_oReq.filter.searchcreatedateto;
                    oSQLParams.filter.bank = p_oReq.filter.searchbank;
                    oSQLParams.filter.type = p_oReq.filter.searchtype;
                    oSQLParams.filter.status = p_oReq.filter.searchstatus;
                    oSQLParams.filter.format = p_oReq.filter.searchformat;
                }
                // bGetCount is passed through unchanged, and JobList fills totalRecords in the
                // response by reference.
                oSQLParams.bGetCount = p_oReq.bGetCount;
                p_oRep.list = oMONITORSTMT.JobList(m_oLoggedUser, oSQLParams, ref p_oRep.totalRecords);
            }
            catch (Exception eException)
            {
                p_oRep.error.number = eException.HResult;
                p_oRep.error.description = eException.Message;

                if (Debug == true)
                {
                    Console.WriteLine("MonitorJobList error : HResult = [" + eException.HResult.ToString() + "] ,Message = [" + eException.Message + "], StackTrace = [" + eException.StackTrace + "]");
                }
                return p_oRep;
            }
            return p_oRep;
        }
        #endregion

        #region MonitorJobPurge
        /// <summary>
        /// MonitorJobPurge
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT", false)]
        public MonitorJobPurgeRep MonitorJobPurge(MonitorJobPurgeReq p_oReq)
        {
            if (Debug == true)
            {
                Console.WriteLine("MonitorJobPurge method has been called");
            }
            MonitorJobPurgeRep p_oRep = new MonitorJobPurgeRep();
            p_oRep.error = new Erreur();

            // A null or empty id list returns a blank response and writes no audit entry.
            if(p_oReq.idjoblist == null || p_oReq.idjoblist.Length == 0)
            {
                return p_oRep;
            }

            // The audit text lists all ids joined by commas, so ids 12 and 15 give "12,15". It is
            // built before the try so both the refusal log and the exception log can use it.
            string strAudit = String.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtmon.Purge", m_iAuditLang), string.Join(",", p_oReq.idjoblist) );
            
            try
            {
                // Unlike the list operations, the helper is built before the right check. A
                // missing BKMON entry is therefore reported even to a user without the right.
                string strDefaultWidgetModel = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKMON"].Profile;
                DTSBANKSTATEMENT.MONITORSTMT oMONITORSTMT = new DTSBANKSTATEMENT.MONITORSTMT(m_objNavXmlWidget, strDefaultWidgetModel, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKMON"].InitCatalog, m_oLoggedUser);
                oMONITORSTMT.Debug = Debug;

                if (m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_MONITORING_PURGE_) == false)
                {
                    m_oLoggedUser.StmtMonAudit.AddStmtmonErrorLog(String.Format("{0} : {1}", strAudit, _PERMISSION_ERROR_MSG_));
                    p_oRep.error.number = _RIGHT_MONITORING_PURGE_;
                    p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return p_oRep;
                }

                // Purge receives the whole id list in one call. The info audit below is written
                // only if it returns without throwing.
                oMONITORSTMT.Purge(m_oLoggedUser, p_oReq.idjoblist);

                m_oLoggedUser.StmtMonAudit.AddStmtmonInfoLog(strAudit);
            }
            catch (Exception eException)
            {
                m_oLoggedUser.StmtMonAudit.AddStmtmonErrorLog(String.Format("{0} : {1}", strAudit, eException.Message));
                p_oRep.error.number = eException.HResult;
                p_oRep.error.description = eException.Message;

                if (Debug == true)
                {
                    Console.WriteLine("MonitorJobPurge error : HResult = [" + eException.HResult.ToString() + "] ,Message = [" + eException.Message + "], StackTrace = [" + eException.StackTrace + "]");
                }
                return p_oRep;
            }

            return p_oRep;
        }
        #endregion

        #region MonitorJobRelaunch
        /// <summary>
        /// MonitorJobRelaunch
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT", false)]
        public MonitorJobRelaunchRep MonitorJobRelaunch(MonitorJobRelaunchReq p_oReq)
        {
            if (Debug == true)
            {
                Console.WriteLine("MonitorJobRelaunch method has been called");
            }
            MonitorJobRelaunchRep p_oRep = new MonitorJobRelaunchRep();
            p_oRep.error = new Erreur();
            if (p_oReq.idjoblist == null || p_oReq.idjoblist.Length == 0)
            {
                return p_oRep;
            }

            // Same comma-joined audit text as the purge, using the relaunch resource string.
            string strAudit = String.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtmon.Relaunch", m_iAuditLang), string.Join(",", p_oReq.idjoblist));

            try
            {
                string strDefaultWidgetModel = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKMON"].Profile;
                DTSBANKSTATEMENT.MONITORSTMT oMONITORSTMT = new DTSBANKSTATEMENT.MONITORSTMT(m_objNavXmlWidget, strDefaultWidgetModel, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKMON"].InitCatalog, m_oLoggedUser);
                oMONITORSTMT.Debug = Debug;

                if (m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_MONITORING_RELAUNCH_) == false)
                {
                    m_oLoggedUser.StmtMonAudit.AddStmtmonErrorLog(String.Format("{0} : {1}", strAudit, _PERMISSION_ERROR_MSG_));
                    p_oRep.error.number = _RIGHT_MONITORING_RELAUNCH_;
                    p_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return p_oRep;
                }
                
                // Relaunch receives all ids at once; the info audit follows only on a normal
                // return.
                oMONITORSTMT.Relaunch(m_oLoggedUser, p_oReq.idjoblist);

                m_oLoggedUser.StmtMonAudit.AddStmtmonInfoLog(strAudit);
            }
            catch (Exception eException)
            {
                m_oLoggedUser.StmtMonAudit.AddStmtmonErrorLog(String.Format("{0} : {1}", strAudit, eException.Message));
                p_oRep.error.number = eException.HResult;
                p_oRep.error.description = eException.Message;

                if (Debug == true)
                {
                    Console.WriteLine("MonitorJobRelaunch error : HResult = [" + eException.HResult.ToString() + "] ,Message = [" + eException.Message + "], StackTrace = [" + eException.StackTrace + "]");
                }
                return p_oRep;
            }
            return p_oRep;
        }
        #endregion

        #region User Custom list
        /// <summary>
        /// Get a user custom list
        /// </summary>
        /// <param name="p_oReq"></param>
        /// <returns></returns>
        public ListCustomListRep ListCustomList(ListCustomListReq p_oReq)
        {
            // Delegates to ListCustom over the DTS_LISTCUSTOM table, passing the view and filter
            // access rights, and returns ListCustom's response unchanged.
            ListCustom oListCustom = new ListCustom(m_oLoggedUser) { Debug = Debug, TableName = "DTS_LISTCUSTOM" };
            return oListCustom.ListCustomList(p_oReq, _RIGHT_VIEW_ACCESS_, _RIGHT_FILTER_ACCESS_);
        }

        /// <summary>
        /// create a user custom list
        /// </summary>
        /// <param name="p_oReq"></param>
        /// <returns></returns>
        public ListCustomSaveRep ListCustomSave(ListCustomSaveReq p_oReq)
        {
            ListCustom oListCustom = new ListCustom(m_oLoggedUser) { Debug = Debug, TableName = "DTS_LISTCUSTOM" };
            // Saving receives the create and update rights for views, then for filters.
            return oListCustom.ListCustomSave(p_oReq, _RIGHT_VIEW_CREATE_, _RIGHT_VIEW_UPDATE_,
                _RIGHT_FILTER_CREATE_, _RIGHT_FILTER_UPDATE_);
        }

        public ListCustomDeleteRep ListCustomDelete(ListCustomDeleteReq p_oReq)
        {
            ListCustom oListCustom = new ListCustom(m_oLoggedUser) { Debug = Debug, TableName = "DTS_LISTCUSTOM" };
            // Deletion receives only the view and filter delete rights.
            return oListCustom.ListCustomDelete(p_oReq, _RIGHT_VIEW_DELETE_, _RIGHT_FILTER_DELETE_);
        }

        public ListCustomSelSaveRep ListCustomSelSave(ListCustomSelSaveReq p_oReq)
        {
            ListCustom oListCustom = new ListCustom(m_oLoggedUser) { Debug = Debug, TableName = "DTS_LISTCUSTOM" };
            // Selection saving takes the same four rights, in the same order, as ListCustomSave.
            return oListCustom.ListCustomSelSave(p_oReq, _RIGHT_VIEW_CREATE_, _RIGHT_VIEW_UPDATE_,
                _RIGHT_FILTER_CREATE_, _RIGHT_FILTER_UPDATE_);
        }
        #endregion

        #region BkstmtCopyrightsGet
        /// <summary>
        /// BkstmtCopyrightsGet
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT", false)]
        public BkstmtCopyrightsGetRep BkstmtCopyrightsGet(BkstmtCopyrightsGetReq p_oReq)
        { 
            // get copyrights options
            //     1. get 'copyrights' the model
            //     2. if different then def (SELFWORKING), get it from xml model
            if (Debug == true)
            {
                Console.WriteLine("BkstmtCopyrightsGet method has been called");
            }
            BkstmtCopyrightsGetRep p_oRep = new BkstmtCopyrightsGetRep();
            p_oRep.error = new Erreur();

            try
            {
                // Same logic as AuditOptionsGet, but the widget key comes from the request. Any
                // key present in DicoWidgetInfos works, and an unknown key throws
                // KeyNotFoundException, which is returned as an error.
                string strModel = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[p_oReq.widget].Profile;
                if (strModel != "SELFWORKING")
                {
                    // Both the requested widget key and its profile are inserted into the XPath
                    // text.
                    XPathNavigator modelNode = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = '" + p_oReq.widget + "']/model[@m = '" + strModel + "']");
                    if (modelNode != null)
                    {
                        XPathNavigator optionNode = modelNode.SelectSingleNode("display/copyrights");
                        if (optionNode != null)
                        {
                            if (optionNode.Value.ToString() == "false")
                            {
                                p_oRep.copyrights = false;
                            }
                        }
                    }
                }
            }
            catch (Exception eException)
            {
                p_oRep.error.number = eException.HResult;
                p_oRep.error.description = eException.Message;

                if (Debug == true)
                {
                    Console.WriteLine("BkstmtCopyrightsGet error : HResult = [" + eException.HResult.ToString() + "] ,Message = [" + eException.Message + "], StackTrace = [" + eException.StackTrace + "]");
                }
                return p_oRep;
            }
            return p_oRep;
        }
        #endregion
    }
}

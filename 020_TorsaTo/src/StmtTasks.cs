/*
 * Runs the per-workgroup background steps of a bank statement service: importing queued statement
 * jobs, creating and running report jobs, recording import reports, importing intraday files,
 * purging old rows, copying finished report output to folders and mailing notifications.
 * GetListOfWorkGroup must run first, because it fills the static tables of named mutexes, claim
 * lists and widget profile/catalog settings that the other public methods look up by workgroup
 * name. Each task method holds its own mutex for the workgroup, opens an ADODB connection for the
 * service user, and moves job rows through JOBSTATUS 0, 1, 2 or 3. Errors are caught and written
 * to BkStmtLog rather than thrown to the caller.
 */
using ADODB;
using DTSBANKSTATEMENT;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Web.Script.Serialization;
using System.Xml.XPath;
using UMAPILib;
using static TorsaTo.XRTSolutionServicesEventLogger;

namespace TorsaTo
{
    public class StmtTasks
    {
        /// <summary>
        /// When true, progress and error text is also printed to the console, temporary files are
        /// kept instead of deleted in the finally blocks, and the flag is copied onto the statement
        /// and provider objects these tasks create.
        /// </summary>
        public static bool Debug = false;

        /// <summary>
        /// Assigned as Code on every UMAPIUser these tasks build, together with the workgroup,
        /// before its ActiveConnection is read; ImpIntradayStmt also stores it as JOBCREATOR on the
        /// jobs it records.
        /// </summary>
        public static string StmtAsyncUser = "";

        /// <summary>
        /// JSON text that GetListOfWorkGroup deserializes into WidgetDefaultModelList, shaped like
        /// {"defaultwidgetmodel":[{"tenant":"G1","model":"M","initcatalog":"C"}]}; a blank or
        /// whitespace value skips the lookup and leaves the computed defaults in place.
        /// </summary>
        public static string DefaultWidgetModel = "";
        /// <summary>
        /// Keyed by workgroup name and filled once per workgroup by GetListOfWorkGroup;
        /// ImpIntradayStmt reads its BKIMPORT entry and ExecRptJobStmt its BKEXPORT entry, so a
        /// workgroup missing here makes those lookups throw KeyNotFoundException inside the task's
        /// catch.
        /// </summary>
        private static Dictionary<string, WidgetInfo> m_dicWidgetInfo = new Dictionary<string, WidgetInfo>();
        /// <summary>
        /// Widget keys stored for each workgroup; ExecRptJobStmt reads index 1 directly, so the
        /// order of this array matters.
        /// </summary>
        private static string[] m_arrListWidget = new string[] { "BKIMPORT", "BKEXPORT" };

        /// <summary>
        /// JavaScriptSerializer matches JSON keys to property names, so this class and
        /// defaultwidgetmodel keep the exact lowercase names used in the DefaultWidgetModel text.
        /// </summary>
        private class WidgetDefaultModelList
        {
            public List<defaultwidgetmodel> defaultwidgetmodel { get; set; }
        }
        private class defaultwidgetmodel
        {
            public string tenant { get; set; }
            public string model { get; set; }
            public string initcatalog { get; set; }
        }
        /// <summary>
        /// Profile and catalog pair used when building statement objects; GetListOfWorkGroup gives
        /// both widget keys of a workgroup the same pair.
        /// </summary>
        private class WidgetInfos
        {
            public string Profile { get; set; }
            public string InitCatalog { get; set; }
        }

        /// <summary>
        /// Holds the map from widget key (BKIMPORT, BKEXPORT) to its WidgetInfos for one workgroup.
        /// </summary>
        private class WidgetInfo
        {
            public Dictionary<string, WidgetInfos> DicoWidgetInfos { get; set; }
        }

        /// <summary>
        /// Workgroup name to AutoResetEvent; ImpIntradayStmt calls Set after recording each
        /// intraday job, which releases one waiting thread and resets the event. A null dictionary
        /// or a missing workgroup just skips the signal.
        /// </summary>
        public static Dictionary<string, AutoResetEvent> ShutdownStmtEventTask1 = null;

        /// <summary>
        /// One table per task kind, keyed by workgroup and filled in GetListOfWorkGroup: I
        /// ImportStmt, II ExecRptJobStmt, III CreateRptJobStmt, IV DematImpReportStmt, V
        /// DeleteStmtAndRpt, VI ExecNotificationStmt, VII ExecAvailableFileStmt, Intraday
        /// ImpIntradayStmt. An unknown workgroup gives a null lookup, and WaitOne on it throws
        /// NullReferenceException inside the task's catch. The capacity 50 is only a sizing hint.
        /// </summary>
        private static System.Collections.Hashtable m_mutexHndTaskI = new System.Collections.Hashtable(50);
        private static System.Collections.Hashtable m_mutexHndTaskII = new System.Collections.Hashtable(50);
        private static System.Collections.Hashtable m_mutexHndTaskIII = new System.Collections.Hashtable(50);
        private static System.Collections.Hashtable m_mutexHndTaskIV = new System.Collections.Hashtable(50);
        private static System.Collections.Hashtable m_mutexHndTaskV = new System.Collections.Hashtable(50);
        private static System.Collections.Hashtable m_mutexHndTaskVI = new System.Collections.Hashtable(50);
        private static System.Collections.Hashtable m_mutexHndTaskVII = new System.Collections.Hashtable(50);
        private static System.Collections.Hashtable m_mutexHndTaskIntraday = new System.Collections.Hashtable(50);

        /// <summary>
        /// Claim record for DematImpReportStmt: the job id being handled and the managed thread id
        /// of the thread that picked it.
        /// </summary>
        private class DematImpRpt
        {
            public string idjob { get; set; }
            public int owner { get; set; }
        }

        /// <summary>
        /// Per-workgroup claim lists, created empty in GetListOfWorkGroup and read and changed only
        /// inside DematImpReportStmt while that workgroup's mutex IV is held.
        /// </summary>
        private static Dictionary<string, List<DematImpRpt>> m_dicoDematImpRpt = new Dictionary<string, List<DematImpRpt>>();
        /// <summary>
        /// Static widget profile document shared by all instances; loaded by the first constructor
        /// call and passed to IMPSTMT by ImportStmt and ExecRptJobStmt.
        /// </summary>
        private static System.Xml.XPath.XPathNavigator m_objNavXmlWidget = null;

        /// <summary>
        /// Loads the widget XML only while the static navigator is still null, so later instances
        /// reuse the first load.
        /// </summary>
        public StmtTasks()
        {
            if (m_objNavXmlWidget == null)
            {
                string l_strRootFolder = "";
                // Reads INSTALLPATH from the common key under HKEY_LOCAL_MACHINE; OpenSubKey
                // returns null when the key is absent, which leaves the root folder empty.
                Microsoft.Win32.RegistryKey l_rkParam = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\RALDEVIO\Common");
                if (l_rkParam != null)
                {
                    l_strRootFolder = l_rkParam.GetValue("INSTALLPATH").ToString();
                    l_rkParam.Close();
                }
                // Appends a trailing backslash when the last character is not one, e.g. "D:\Prog"
                // becomes "D:\Prog\", before the widget file name is added.
                if (string.Compare(l_strRootFolder.Substring(l_strRootFolder.Length - 1, 1), @"\") != 0)
                {
                    l_strRootFolder += @"\";
                }
                System.Xml.XPath.XPathDocument l_objCpm = new System.Xml.XPath.XPathDocument(l_strRootFolder + @"\dts_profilswidget.xml");
                m_objNavXmlWidget = l_objCpm.CreateNavigator();
            }
        }

        /// <summary>
        /// Writes an error text and status onto a DTSSTMTJOB row through a fresh connection built
        /// from the given connection string, because it is called from ImportStmt's catch where the
        /// task's own connection may already be broken. The error is bound as a long-varchar
        /// parameter of size int.MaxValue so any length or quote characters pass; the job id is
        /// quoted by doubling apostrophes and the status is concatenated as a number.
        /// </summary>
        private void m_LogError(string p_strIdJob, string p_strError, string p_strConn, int p_iJobStatus)
        {
            ADODB.Connection l_objCnx = new ADODB.Connection();
            ADODB.Command l_objCmd = new ADODB.Command();
            object l_objInd = System.Type.Missing;
            l_objCnx.Open(p_strConn, "", "", -1);
            l_objCmd.ActiveConnection = l_objCnx;
            l_objCmd.CommandText = "UPDATE DTSSTMTJOB SET JOBERROR = ?, JOBSTATUS = " + p_iJobStatus.ToString() + " WHERE IDJOB = '" + p_strIdJob.Replace("'", "''") + "'";
            l_objCmd.Parameters.Append(l_objCmd.CreateParameter("JOBERROR", DataTypeEnum.adLongVarChar, ParameterDirectionEnum.adParamInput, int.MaxValue, p_strError));
            l_objCmd.Execute(out l_objInd, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            l_objCmd.Parameters.Delete("JOBERROR");
            l_objCmd = null;
            l_objCnx.Close();
            l_objCnx = null;
        }

        /// <summary>
        /// Same as m_LogError for DTSSTMTRPTJOB, and also stamps ENDJOB with the ODBC {fn now()}
        /// escape, so the end time comes from the database clock; ExecRptJobStmt calls it with
        /// status 3.
        /// </summary>
        private void m_LogErrorRpt(string p_strIdJob, string p_strError, string p_strConn, int p_iJobStatus)
        {
            ADODB.Connection l_objCnx = new ADODB.Connection();
            ADODB.Command l_objCmd = new ADODB.Command();
            object l_objInd = System.Type.Missing;
            l_objCnx.Open(p_strConn, "", "", -1);
            l_objCmd.ActiveConnection = l_objCnx;
            l_objCmd.CommandText = "UPDATE DTSSTMTRPTJOB SET JOBERROR = ?, ENDJOB = {fn now()}, JOBSTATUS = " + p_iJobStatus.ToString() + " WHERE IDJOB = '" + p_strIdJob.Replace("'", "''") + "'";
            l_objCmd.Parameters.Append(l_objCmd.CreateParameter("JOBERROR", DataTypeEnum.adLongVarChar, ParameterDirectionEnum.adParamInput, int.MaxValue, p_strError));
            l_objCmd.Execute(out l_objInd, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            l_objCmd.Parameters.Delete("JOBERROR");
            l_objCmd = null;
            l_objCnx.Close();
            l_objCnx = null;
        }

        /// <summary>
        /// Sends one mail to one recipient using SMTP settings read from the notification XML on
        /// every call; ExecNotificationStmt calls it once per recipient. Settings missing from the
        /// file fall back to port 25, host localhost, no SSL, plain-text body and default
        /// credentials.
        /// </summary>
        private void m_SendEmail(string p_strTo, string p_strSubject, string p_strBody,
                         string p_strFrom, string p_strPathFile, string p_strFileName)
        {
            System.Xml.XPath.XPathDocument l_objCpm = new System.Xml.XPath.XPathDocument(Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\RALDEVIO\xrtnotif.xml");
            System.Xml.XPath.XPathNavigator l_objNav = l_objCpm.CreateNavigator();
            bool blnIsHtmlMessage = false;
            System.Xml.XPath.XPathNavigator l_objNavIsBodyHtml = l_objNav.SelectSingleNode("/xrtnotif/config/message/isbodyhtml");
            if (l_objNavIsBodyHtml != null)
            {
                // Only the exact uppercase text "FALSE" gives false; any other value, including
                // "false", turns the option on. The same rule applies to the SSL and credential
                // flags below.
                blnIsHtmlMessage = (l_objNavIsBodyHtml.Value == "FALSE" ? false : true);
            }
            int l_intSmtpPort = 25;
            System.Xml.XPath.XPathNavigator l_objPath = l_objNav.SelectSingleNode("/xrtnotif/config/smtp/port");
            if (l_objPath != null)
            {
                // A non-numeric port makes Convert.ToInt32 throw FormatException, which leaves
                // this method and is caught by the caller's per-row handler.
                l_intSmtpPort = Convert.ToInt32(l_objPath.Value);
            }
            string l_strSmtpHost = "localhost";
            l_objPath = l_objNav.SelectSingleNode("/xrtnotif/config/smtp/host");
            if (l_objPath != null)
            {
                l_strSmtpHost = Convert.ToString(l_objPath.Value);
            }
            bool l_blnEnableSsl = false;
            l_objPath = l_objNav.SelectSingleNode("/xrtnotif/config/smtp/enablessl");
            if (l_objPath != null)
            {
                l_blnEnableSsl = (l_objPath.Value == "FALSE" ? false : true);
            }
            bool l_blnUseDefaultCredentials = true;
            // The credential switch is the u attribute of usedefaultcredentials, while the user
            // and pwd child elements give the explicit account used when it is "FALSE".
            l_objPath = l_objNav.SelectSingleNode("/xrtnotif/config/smtp/usedefaultcredentials/@u");
            if (l_objPath != null)
            {
                l_blnUseDefaultCredentials = (l_objPath.Value == "FALSE" ? false : true);
            }
            string l_strSmtpUser = "";
            l_objPath = l_objNav.SelectSingleNode("/xrtnotif/config/smtp/usedefaultcredentials/user");
            if (l_objPath != null)
            {
                l_strSmtpUser = l_objPath.Value;
            }
            string l_strSmtpPassword = "";
            l_objPath = l_objNav.SelectSingleNode("/xrtnotif/config/smtp/usedefaultcredentials/pwd");
            if (l_objPath != null)
            {
                l_strSmtpPassword = l_objPath.Value;
            }
            // Attaches the file only when a path is given and exists; otherwise the second branch
            // sends the same message without an attachment and ignores p_strFileName.
            // ExecNotificationStmt passes empty strings for status mails.
            if ((p_strPathFile != "") && (File.Exists(p_strPathFile)))
            {
                // Attachment opens a stream on the file, and the using blocks dispose it once the
                // mail is sent, so the caller can delete the temporary file in its finally block
                // after this method returns.
                using (System.Net.Mail.Attachment l_objAttachment = new System.Net.Mail.Attachment(p_strPathFile))
                {
                    using (System.Net.Mail.MailMessage l_objMsg = new System.Net.Mail.MailMessage())
                    {
                        using (System.Net.Mail.SmtpClient l_objSmtpCli = new System.Net.Mail.SmtpClient())
                        {
                            // A null or empty sender falls back to a fixed notification sender
                            // address.
                            l_objMsg.From = new System.Net.Mail.MailAddress(string.IsNullOrEmpty(p_strFrom) ? "notifications@mailer.example" : p_strFrom);
                            // MailAddress parses the recipient text; a malformed entry throws
                            // FormatException, which stops the caller's recipient loop for that
                            // row and is logged there.
                            l_objMsg.To.Add(new System.Net.Mail.MailAddress(p_strTo));
                            l_objMsg.Subject = p_strSubject;
                            l_objMsg.IsBodyHtml = blnIsHtmlMessage;
                            l_objMsg.Body = p_strBody;
                            // Sets the file name recipients see, which differs from the temporary
                            // file name on disk.
                            l_objAttachment.Name = p_strFileName;
                            l_objMsg.Attachments.Add(l_objAttachment);
                            l_objSmtpCli.Port = l_intSmtpPort;
                            l_objSmtpCli.Host = l_strSmtpHost;
                            l_objSmtpCli.EnableSsl = l_blnEnableSsl;
                            l_objSmtpCli.UseDefaultCredentials = l_blnUseDefaultCredentials;
                            // Explicit NetworkCredential is set only when default credentials are
                            // switched off in the config.
                            if (!l_blnUseDefaultCredentials)
                            {
                                l_objSmtpCli.Credentials = new System.Net.NetworkCredential(l_strSmtpUser, l_strSmtpPassword);
                            }
                            l_objSmtpCli.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;
                            // Send runs synchronously; SMTP failures throw SmtpException to the
                            // caller.
                            l_objSmtpCli.Send(l_objMsg);
                        }
                    }
                }
            }
            else
            {
                using (System.Net.Mail.MailMessage l_objMsg = new System.Net.Mail.MailMessage())
                {
                    using (System.Net.Mail.SmtpClient l_objSmtpCli = new System.Net.Mail.SmtpClient())
                    {
                        l_objMsg.From = new System.Net.Mail.MailAddress(string.IsNullOrEmpty(p_strFrom) ? "notifications@mailer.example" : p_strFrom);
                        l_objMsg.To.Add(new System.Net.Mail.MailAddress(p_strTo));
                        l_objMsg.Subject = p_strSubject;
                        l_objMsg.IsBodyHtml = blnIsHtmlMessage;
                        l_objMsg.Body = p_strBody;
                        l_objSmtpCli.Port = l_intSmtpPort;
                        l_objSmtpCli.Host = l_strSmtpHost;
                        l_objSmtpCli.EnableSsl = l_blnEnableSsl;
                        l_objSmtpCli.UseDefaultCredentials = l_blnUseDefaultCredentials;
                        if (!l_blnUseDefaultCredentials)
                        {
                            l_objSmtpCli.Credentials = new System.Net.NetworkCredential(l_strSmtpUser, l_strSmtpPassword);
                        }
                        l_objSmtpCli.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;
                        l_objSmtpCli.Send(l_objMsg);
                    }
                }
            }
        }

        /// <summary>
        /// Fills p_oWkGrp with the data-link group names that are not listed in
        /// p_strStmtWorkGrpException, and for each one creates the eight task mutexes, an empty
        /// claim list and, once per name, the widget profile/catalog entry. Exclusion is a
        /// case-sensitive substring test on the bracketed name, e.g. "[TEST][DEMO]" skips groups
        /// TEST and DEMO. Errors are only printed in Debug mode, so a failure part-way leaves the
        /// groups handled so far in place.
        /// </summary>
        public static void GetListOfWorkGroup(ref List<string> p_oWkGrp, string p_strStmtWorkGrpException)
        {
            remoteclient.IDataLinks l_objDataLinks;
            Dictionary<string, WidgetInfos> l_dicoWidgetInfos;

            try
            {
                if (Debug)
                {
                    Console.WriteLine("Start GetListOfWorkGroup For Statement.");
                }
                // Opens a remote session to read the data-link groups; CloseSession is reached
                // only when the whole loop succeeds.
                remoteclient.CDComXDLO l_objDTSCOMXDLO = new remoteclient.CDComXDLO();
                remoteclient.IXDLOCOM l_objRemoteXDLOCOM = l_objDTSCOMXDLO.GetRemoteXDLO();
                remoteclient.IDataLinksGroups l_DataLinksGroups = l_objRemoteXDLOCOM.GetDLGroups();
                int l_iCnt = l_DataLinksGroups.Count;
                // The groups collection is indexed from 1, hence i + 1, while the zero-based i is
                // used as the mutex name suffix.
                for (int i = 0; i < l_iCnt; i++)
                {
                    if (!p_strStmtWorkGrpException.Contains("[" + l_DataLinksGroups[i + 1].Name + "]"))
                    {
                        if (Debug)
                        {
                            Console.WriteLine("-->" + l_DataLinksGroups[i + 1].Name);
                        }
                        p_oWkGrp.Add(l_DataLinksGroups[i + 1].Name);
                        // Named mutexes created without initial ownership; a named mutex is shared
                        // by any process that opens the same name. The suffix is the group's
                        // position among all groups, excluded ones included, so the third group
                        // gets suffix 2 whatever its name. Hashtable.Add throws ArgumentException
                        // for a name already present, so a second call stops at its first group in
                        // the catch below.
                        m_mutexHndTaskI.Add(l_DataLinksGroups[i + 1].Name, new System.Threading.Mutex(false, "DTSSTMT_MUTEX_T1_" + i.ToString()));
                        m_mutexHndTaskII.Add(l_DataLinksGroups[i + 1].Name, new System.Threading.Mutex(false, "DTSSTMT_MUTEX_T2_" + i.ToString()));
                        m_mutexHndTaskIII.Add(l_DataLinksGroups[i + 1].Name, new System.Threading.Mutex(false, "DTSSTMT_MUTEX_T3_" + i.ToString()));
                        m_mutexHndTaskIV.Add(l_DataLinksGroups[i + 1].Name, new System.Threading.Mutex(false, "DTSSTMT_MUTEX_T4_" + i.ToString()));
                        m_mutexHndTaskV.Add(l_DataLinksGroups[i + 1].Name, new System.Threading.Mutex(false, "DTSSTMT_MUTEX_T5_" + i.ToString()));
                        m_mutexHndTaskVI.Add(l_DataLinksGroups[i + 1].Name, new System.Threading.Mutex(false, "DTSSTMT_MUTEX_T6_" + i.ToString()));
                        m_mutexHndTaskVII.Add(l_DataLinksGroups[i + 1].Name, new System.Threading.Mutex(false, "DTSSTMT_MUTEX_T7_" + i.ToString()));
                        m_mutexHndTaskIntraday.Add(l_DataLinksGroups[i + 1].Name, new System.Threading.Mutex(false, "DTSSTMT_MUTEX_TINTRA_" + i.ToString()));
                        m_dicoDematImpRpt.Add(l_DataLinksGroups[i + 1].Name, new List<DematImpRpt>());
                        // The widget entry is built only the first time a workgroup is seen.
                        if (!m_dicWidgetInfo.ContainsKey(l_DataLinksGroups[i + 1].Name))
                        {
                            string l_strInitCatalog = "";
                            // Defaults kept when no rule below applies, which includes a group
                            // with zero data links, since 0 matches neither the 1-or-more-than-2
                            // branch nor the exactly-2 branch.
                            string l_strProfile = "SELFWORKING";
                            // Looks the group up again by name to get its data links, whose count
                            // chooses how profile and catalog are found.
                            l_objDataLinks = l_objRemoteXDLOCOM.GetDLGroups().Find(l_DataLinksGroups[i + 1].Name).GetDataLinks();
                            // With one data link or more than two, only an entry in
                            // DefaultWidgetModel can replace the defaults.
                            if (l_objDataLinks.Count > 2 || l_objDataLinks.Count == 1)
                            {
                                if (!string.IsNullOrWhiteSpace(DefaultWidgetModel))
                                {
                                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                                    // Deserialized anew for each group; malformed JSON throws and
                                    // ends the loop in the outer catch, so later groups get no
                                    // mutexes or entries. A JSON object without the
                                    // defaultwidgetmodel key leaves the list null and Find throws
                                    // the same way.
                                    WidgetDefaultModelList l_objOWOptionModule = serializer.Deserialize<WidgetDefaultModelList>(DefaultWidgetModel);
                                    // Find returns the first entry whose tenant equals the group
                                    // name exactly (case-sensitive), or null when none does.
                                    defaultwidgetmodel l_objdefault = l_objOWOptionModule.defaultwidgetmodel.Find(s => s.tenant == l_DataLinksGroups[i + 1].Name);
                                    if (l_objdefault != null)
                                    {
                                        l_strInitCatalog = l_objdefault.initcatalog;
                                        l_strProfile = l_objdefault.model;
                                    }
                                }
                            }
                            else if (l_objDataLinks.Count == 2)
                            {
                                // With exactly two data links, a DefaultWidgetModel entry wins;
                                // only when none matches does the fixed catalog probing below run.
                                bool l_blnFind = true;
                                if (!string.IsNullOrWhiteSpace(DefaultWidgetModel))
                                {
                                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                                    WidgetDefaultModelList l_objOWOptionModule = serializer.Deserialize<WidgetDefaultModelList>(DefaultWidgetModel);
                                    defaultwidgetmodel l_objdefault = l_objOWOptionModule.defaultwidgetmodel.Find(s => s.tenant == l_DataLinksGroups[i + 1].Name);
                                    if (l_objdefault != null)
                                    {
                                        l_blnFind = false;
                                        l_strInitCatalog = l_objdefault.initcatalog;
                                        l_strProfile = l_objdefault.model;
                                    }
                                }
                                if (l_blnFind)
                                {
                                    // Fixed map from data-link name to profile name; arrCatalog
                                    // gives the order of precedence, and the first link found with
                                    // a non-empty Guid decides both profile and catalog before the
                                    // loop breaks.
                                    Dictionary<string, string> l_oCatalog = new Dictionary<string, string>();
                                    l_oCatalog.Add("P5", "SXBE");
                                    l_oCatalog.Add("NEXT", "SXA");
                                    l_oCatalog.Add("BCP", "FRPCOM");
                                    l_oCatalog.Add("PDS", "FRPSIGN");
                                    l_oCatalog.Add("U2", "FRPTREASURY");
                                    l_oCatalog.Add("NFS", "NFS");
                                    l_oCatalog.Add("DWH", "DWH");

                                    string[] arrCatalog = new string[] { "P5", "NEXT", "BCP", "PDS", "U2", "NFS", "DWH" };
                                    for (int k = 0; k < arrCatalog.Length; k++)
                                    {
                                        remoteclient.IDataLink l_objDataLink = l_objDataLinks.Find(arrCatalog[k]);
                                        if (l_objDataLink != null && l_objDataLink.Guid != "")
                                        {
                                            // A provider text containing "ORA" in any case gives a
                                            // double-quoted catalog, otherwise bracketed with
                                            // .dbo: catalog STMT becomes "STMT" in quotes for the
                                            // first kind and [STMT].dbo for the second.
                                            if (l_objDataLink.Provider.IndexOf("ORA", StringComparison.InvariantCultureIgnoreCase) != -1)
                                            {
                                                l_strInitCatalog = "\"" + l_objDataLink.InitCatalog + "\"";
                                            }
                                            else
                                            {
                                                l_strInitCatalog = "[" + l_objDataLink.InitCatalog + "].dbo";
                                            }
                                            l_strProfile = l_oCatalog[arrCatalog[k]].ToString();
                                            break;
                                        }
                                    }
                                }
                            }
                            // Both widget keys receive the same profile and catalog, so BKIMPORT
                            // and BKEXPORT differ only by key.
                            l_dicoWidgetInfos = new Dictionary<string, WidgetInfos>();
                            for (int k = 0; k < m_arrListWidget.Length; k++)
                            {
                                WidgetInfos l_objWid = new WidgetInfos();
                                l_objWid.Profile = l_strProfile;
                                l_objWid.InitCatalog = l_strInitCatalog;
                                l_dicoWidgetInfos.Add(m_arrListWidget[k], l_objWid);
                            }
                            WidgetInfo l_objInfo = new WidgetInfo();
                            l_objInfo.DicoWidgetInfos = l_dicoWidgetInfos;
                            m_dicWidgetInfo.Add(l_DataLinksGroups[i + 1].Name, l_objInfo);
                        }
                    }
                }
                l_objRemoteXDLOCOM.CloseSession();
                if (Debug)
                {
                    Console.WriteLine("End GetListOfWorkGroup For Statement.");
                }
            }
            catch (Exception ex)
            {
                if (Debug)
                {
                    // Errors here are only printed in Debug mode and not passed on, so the caller
                    // sees whatever the list held when the exception occurred.
                    Console.WriteLine("GetListOfWorkGroup error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
        }

        // Get last data avalaiblefile
        public void ExecAvailableFileStmt(string p_strWorkGroup)
        {
            // Copies finished report output for this workgroup into folders named in the
            // available-file XML. For each export node it reads the done report jobs whose ENDJOB
            // is at or after the last-run stamp, decodes each RESPONSE into a temporary file,
            // copies it to the folder, then advances the stamp file. Mutex VII keeps two runs for
            // the same workgroup from overlapping.
            ADODB.Connection l_objSQLCnx = new ADODB.Connection();
            ADODB.Command l_objSQLCmd = new ADODB.Command();
            ADODB.Recordset l_objSQLRs = null;
            object l_objInd = System.Type.Missing;
            UMAPIUser l_objUMAPIUser = null;
            bool l_blnFlag = false;
            try
            {
                if (Debug)
                {
                    Console.WriteLine(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecAvailableFileStmt(1) Workgroup {" + p_strWorkGroup + "} Start Stmt Available File.");
                }
                l_objUMAPIUser = new UMAPILib.UMAPIUser();
                l_objUMAPIUser.Workgroup = p_strWorkGroup;
                l_objUMAPIUser.Code = StmtAsyncUser;
                // WaitOne blocks until the workgroup's mutex is free and returns true once it is
                // held; the flag tells the catch whether a release is owed.
                l_blnFlag = ((Mutex)m_mutexHndTaskVII[p_strWorkGroup]).WaitOne();
                l_objSQLCnx.Open(l_objUMAPIUser.ActiveConnection, "", "", -1);
                l_objSQLCmd.ActiveConnection = l_objSQLCnx;
                // One stamp file per workgroup holds the lowest ENDJOB still to be exported, in
                // "yyyy-MM-dd HH:mm:ss" form.
                string l_strFileLastRun = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\XRT\stmtavailablefile_" + p_strWorkGroup + ".lastrun";
                DateTime l_dttLastRun;
                DateTime l_dttMaxLastRun = DateTime.MinValue;
                if (File.Exists(l_strFileLastRun))
                {
                    string l_strLastRun = File.ReadAllText(l_strFileLastRun);
                    // Text that does not match the exact format throws, ending the whole run in
                    // the outer catch; a missing file falls back to 2000-01-01 00:00:00, so a
                    // first run takes every finished job.
                    if (!DateTime.TryParseExact(l_strLastRun, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out l_dttLastRun))
                    {
                        throw new System.Exception("Get last run date error parsing [" + l_strLastRun + "]");
                    }
                }
                else
                {
                    l_dttLastRun = DateTime.ParseExact("2000-01-01 00:00:00", "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                }
                string l_strAvailableFileXMLPath = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\" + "RALDEVIO" + @"\" + "xrtavailablefile.xml";

                if (!File.Exists(l_strAvailableFileXMLPath))
                {
                    if (Debug)
                    {
                        Console.WriteLine(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecAvailableFileStmt(1) Workgroup {" + p_strWorkGroup + "} File " + l_strAvailableFileXMLPath + " not found.");
                    }
                }
                else
                {
                    System.Xml.XPath.XPathDocument l_objCpm = new System.Xml.XPath.XPathDocument(l_strAvailableFileXMLPath);
                    // Picks the single type node for statements of this workgroup; with no such
                    // node, nothing is exported and the run ends normally.
                    System.Xml.XPath.XPathNavigator l_objNav = l_objCpm.CreateNavigator().SelectSingleNode("/xrtavailablefile/types/type[@t = 'STATEMENT' and @w = '" + p_strWorkGroup + "']");
                    if (l_objNav != null)
                    {
                        System.Xml.XPath.XPathNodeIterator l_objIt = l_objNav.Select("export");
                        if (l_objIt != null)
                        {
                            while (l_objIt.MoveNext())
                            {
                                // The id attribute is inserted as-is into the IN (...) list of the
                                // query, so it holds comma-separated report ids such as 5,7.
                                string l_strIdRpt = l_objIt.Current.GetAttribute("id", "");
                                string l_strNewFileName = "";
                                System.Xml.XPath.XPathNavigator l_objTmpNav = l_objIt.Current.SelectSingleNode("prefixfilename");
                                if (l_objTmpNav != null)
                                {
                                    l_strNewFileName = l_objTmpNav.Value;
                                }
                                // Prefix plus "_" plus the current time in yyyyMMddHHmmss; an
                                // empty prefix leaves only the time stamp.
                                l_strNewFileName = l_strNewFileName + ((string.IsNullOrEmpty(l_strNewFileName)) ? "" : "_") + DateTime.Now.ToString("yyyyMMddHHmmss");
                                string l_strRepertoire = "";
                                System.Xml.XPath.XPathNavigator l_objTmpNav2 = l_objIt.Current.SelectSingleNode("folderpath");
                                if (l_objTmpNav2 != null)
                                {
                                    l_strRepertoire = l_objTmpNav2.Value;
                                }
                                // Selects done jobs (status 2) of the listed reports with types
                                // 101 to 104 and ENDJOB at or after the stamp, oldest first, so
                                // the maximum is seen last.
                                l_objSQLCmd.CommandText = @"SELECT DTSSTMTRPTJOB.RESPONSE,DTSSTMTRPTJOB.IDJOB,DTSREPORT.RPTFORMAT,DTSSTMTRPTJOB.ENDJOB FROM DTSSTMTRPTJOB, DTSREPORT WHERE DTSSTMTRPTJOB.RPTID = DTSREPORT.RPTID  
                                                    AND DTSREPORT.RPTID IN (" + l_strIdRpt + @")
                                                    AND DTSREPORT.RPTTYPE in (101,102,103,104) 
                                                    AND DTSSTMTRPTJOB.JOBSTATUS = 2
                                                    AND DTSSTMTRPTJOB.ENDJOB >= ? ORDER BY DTSSTMTRPTJOB.ENDJOB ASC";


                                l_objSQLCmd.Parameters.Append(l_objSQLCmd.CreateParameter("ENDJOB", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, (DateTime)l_dttLastRun));
                                l_objSQLRs = l_objSQLCmd.Execute(out l_objInd, Type.Missing, -1);
                                #region "Clear params"
                                // remove the parameters from the command object, since they are
                                // no longer required (we could have also used the Parameters.Clear
                                // method to do this, but this shows how each individual parameter
                                // can be deleted
                                for (int iParam = l_objSQLCmd.Parameters.Count - 1; iParam >= 0; iParam--)
                                {
                                    object objIndex = iParam;
                                    l_objSQLCmd.Parameters.Delete(objIndex);
                                }
                                #endregion
                                // Each row has its own try, so a failing row is logged and the
                                // loop moves on to the next one.
                                while (!l_objSQLRs.EOF)
                                {
                                    string l_strFileName = "";
                                    try
                                    {
                                        string l_strResponse = l_objSQLRs["RESPONSE"];
                                        string l_strIdJob = l_objSQLRs["IDJOB"].TrimEnd();
                                        int l_iFormat = (int)l_objSQLRs["RPTFORMAT"];
                                        // The maximum ENDJOB is tracked before the file is
                                        // written, so rows whose copy fails still advance the
                                        // stamp and are not read again.
                                        DateTime l_dttLocalLastRun = (DateTime)l_objSQLRs["ENDJOB"];
                                        if (l_dttLocalLastRun > l_dttMaxLastRun)
                                        {
                                            l_dttMaxLastRun = l_dttLocalLastRun;
                                        }
                                        // Format 24 RESPONSE holds raw base64 bytes, as
                                        // ExecRptJobStmt stores it, and is written straight to a
                                        // temp file; other formats hold zipped text that
                                        // UnzipInFile restores into a temp file.
                                        if (l_iFormat == 24)
                                        {
                                            l_strFileName = System.IO.Path.GetTempPath() + l_strIdJob + "_file.availablefile";
                                            File.WriteAllBytes(l_strFileName, Convert.FromBase64String(l_strResponse));
                                        }
                                        else
                                        {
                                            l_strFileName = JsonHelpers.UnzipInFile(Convert.FromBase64String(l_strResponse), l_strIdJob, "availablefile", true);
                                        }
                                        if (System.IO.Directory.Exists(l_strRepertoire))
                                        {
                                            // Destination name is prefix_time(job id) plus .pdf
                                            // for format 24, .csv for format 12 and no extension
                                            // otherwise, e.g. EXP_<time>(A1).csv. File.Copy does
                                            // not overwrite, so an existing target throws and is
                                            // logged for that row.
                                            System.IO.File.Copy(l_strFileName, l_strRepertoire + @"\" + (string.IsNullOrEmpty(l_strNewFileName) ? l_strIdJob : l_strNewFileName + "(" + l_strIdJob + ")") + (l_iFormat == 24 ? ".pdf" : (l_iFormat == 12 ? ".csv" : "")));
                                        }
                                        else
                                        {
                                            throw new Exception("Folder [" + l_strRepertoire + "] not found.");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        string l_strError = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecAvailableFileStmt(4) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + " " + ((ex.InnerException != null) ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                                        if (Debug)
                                        {
                                            Console.WriteLine(l_strError);
                                        }
                                        BkStmtLog.WriteLogError(l_strError);
                                    }
                                    finally
                                    {
                                        // The temporary file is removed whether or not the copy
                                        // succeeded.
                                        if (!string.IsNullOrEmpty(l_strFileName) && File.Exists(l_strFileName))
                                        {
                                            File.Delete(l_strFileName);
                                        }
                                    }

                                    l_objSQLRs.MoveNext();
                                }
                                l_objSQLRs.Close();
                                l_objSQLRs = null;
                                // Stores the latest ENDJOB plus one second, truncated to whole
                                // seconds: 10:15:30.4 becomes 10:15:31, so the >= filter skips
                                // that row next time. It is written after each export node, while
                                // l_dttLastRun stays at the value read at the start.
                                if (l_dttMaxLastRun != DateTime.MinValue)
                                {
                                    File.WriteAllText(l_strFileLastRun, l_dttMaxLastRun.AddSeconds(1).ToString("yyyy-MM-dd HH:mm:ss"));
                                }
                            }
                        }
                    }
                }


                // Released on the normal path and the flag cleared, so the catch below cannot
                // release the same mutex twice.
                if (l_blnFlag)
                {
                    ((Mutex)m_mutexHndTaskVII[p_strWorkGroup]).ReleaseMutex();
                }
                l_blnFlag = false;
                if (Debug)
                {
                    Console.WriteLine(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecAvailableFileStmt(2) Workgroup {" + p_strWorkGroup + "} End Start Stmt Available File.");
                }
            }
            catch (Exception ex)
            {
                // Releases only if WaitOne had succeeded before the failure.
                if (l_blnFlag)
                {
                    ((Mutex)m_mutexHndTaskVII[p_strWorkGroup]).ReleaseMutex();
                }
                string l_strError = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecAvailableFileStmt(3) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + " " + ((ex.InnerException != null) ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                if (Debug)
                {
                    Console.WriteLine(l_strError);
                }
                BkStmtLog.WriteLogError(l_strError);
            }
            finally
            {
                // State 1 is adStateOpen; only an open connection is closed.
                if (l_objSQLCnx != null && l_objSQLCnx.State == 1)
                {
                    l_objSQLCnx.Close();
                }
            }
        }

        // Get last data notification
        public void ExecNotificationStmt(string p_strWorkGroup)
        {
            // Sends mail notifications for this workgroup in two independent parts driven by the
            // notification XML: export nodes mail finished report files as attachments, and status
            // nodes mail a count of status rows created since the last run. Each part keeps its
            // own last-run stamp file, and mutex VI serializes runs for the workgroup.
            ADODB.Connection l_objSQLCnx = new ADODB.Connection();
            ADODB.Command l_objSQLCmd = new ADODB.Command();
            ADODB.Recordset l_objSQLRs = null;
            object l_objInd = System.Type.Missing;
            UMAPIUser l_objUMAPIUser = null;
            bool l_blnFlag = false;
            try
            {
                if (Debug)
                {
                    Console.WriteLine(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecNotificationStmt(1) Workgroup {" + p_strWorkGroup + "} Start Stmt Notification.");
                }
                l_objUMAPIUser = new UMAPILib.UMAPIUser();
                l_objUMAPIUser.Workgroup = p_strWorkGroup;
                l_objUMAPIUser.Code = StmtAsyncUser;
                l_blnFlag = ((Mutex)m_mutexHndTaskVI[p_strWorkGroup]).WaitOne();
                l_objSQLCnx.Open(l_objUMAPIUser.ActiveConnection, "", "", -1);
                l_objSQLCmd.ActiveConnection = l_objSQLCnx;
                // Despite its name, this path points to the notification file, the same file
                // m_SendEmail reads its SMTP settings from.
                string l_strAvailableFileXMLPath = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\" + "RALDEVIO" + @"\" + "xrtnotif.xml";

                if (!File.Exists(l_strAvailableFileXMLPath))
                {
                    if (Debug)
                    {
                        Console.WriteLine(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecNotificationStmt(1) Workgroup {" + p_strWorkGroup + "} File " + l_strAvailableFileXMLPath + " not found.");
                    }
                }
                else
                {
                    System.Xml.XPath.XPathDocument l_objCpm = new System.Xml.XPath.XPathDocument(l_strAvailableFileXMLPath);
                    System.Xml.XPath.XPathNavigator l_objNav = l_objCpm.CreateNavigator().SelectSingleNode("/xrtnotif/types/type[@t = 'STATEMENT' and @w = '" + p_strWorkGroup + "']");
                    if (l_objNav != null)
                    {
                        // The from attribute of the type node is the sender for every mail of this
                        // workgroup; an empty value makes m_SendEmail use its fixed sender.
                        string l_strFrom = l_objNav.GetAttribute("from", "");
                        System.Xml.XPath.XPathNodeIterator l_objIt = l_objNav.Select("export");
                        // The export part runs only when at least one export node exists, and its
                        // stamp file is stmtnotif_<workgroup>.lastrun.
                        if (l_objIt != null && l_objIt.Count > 0)
                        {
                            string l_strFileLastRun = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\XRT\stmtnotif_" + p_strWorkGroup + ".lastrun";
                            DateTime l_dttLastRun;
                            DateTime l_dttMaxLastRun = DateTime.MinValue;
                            if (File.Exists(l_strFileLastRun))
                            {
                                string l_strLastRun = File.ReadAllText(l_strFileLastRun);
                                if (!DateTime.TryParseExact(l_strLastRun, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out l_dttLastRun))
                                {
                                    throw new System.Exception("Get last run date error parsing [" + l_strLastRun + "]");
                                }
                            }
                            else
                            {
                                l_dttLastRun = DateTime.ParseExact("2000-01-01 00:00:00", "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                            }
                            while (l_objIt.MoveNext())
                            {
                                string l_strIdRpt = l_objIt.Current.GetAttribute("id", "");
                                // Here the prefix comes from an attribute, not a child element as
                                // in ExecAvailableFileStmt.
                                string l_strNewFileName = l_objIt.Current.GetAttribute("prefixfilename", "");
                                l_strNewFileName = l_strNewFileName + ((string.IsNullOrEmpty(l_strNewFileName)) ? "" : "_") + DateTime.Now.ToString("yyyyMMddHHmmss");
                                // Same job query as ExecAvailableFileStmt: done jobs of the listed
                                // reports, ENDJOB at or after the stamp, oldest first.
                                l_objSQLCmd.CommandText = @"SELECT DTSSTMTRPTJOB.RESPONSE,DTSSTMTRPTJOB.IDJOB,DTSREPORT.RPTFORMAT,DTSSTMTRPTJOB.ENDJOB FROM DTSSTMTRPTJOB, DTSREPORT WHERE DTSSTMTRPTJOB.RPTID = DTSREPORT.RPTID  
                                                    AND DTSREPORT.RPTID IN (" + l_strIdRpt + @")
                                                    AND DTSREPORT.RPTTYPE in (101,102,103,104) 
                                                    AND DTSSTMTRPTJOB.JOBSTATUS = 2
                                                    AND DTSSTMTRPTJOB.ENDJOB >= ? ORDER BY DTSSTMTRPTJOB.ENDJOB ASC";
                                l_objSQLCmd.Parameters.Append(l_objSQLCmd.CreateParameter("ENDJOB", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, (DateTime)l_dttLastRun));
                                l_objSQLRs = l_objSQLCmd.Execute(out l_objInd, Type.Missing, -1);
                                #region "Clear params"
                                for (int iParam = l_objSQLCmd.Parameters.Count - 1; iParam >= 0; iParam--)
                                {
                                    object objIndex = iParam;
                                    l_objSQLCmd.Parameters.Delete(objIndex);
                                }
                                #endregion
                                while (!l_objSQLRs.EOF)
                                {
                                    string l_strFileName = "";
                                    try
                                    {
                                        string l_strResponse = l_objSQLRs["RESPONSE"];
                                        string l_strIdJob = l_objSQLRs["IDJOB"].TrimEnd();
                                        int l_iFormat = (int)l_objSQLRs["RPTFORMAT"];
                                        DateTime l_dttLocalLastRun = (DateTime)l_objSQLRs["ENDJOB"];
                                        // The stamp advances even for rows whose mails fail, so
                                        // those rows are not mailed again.
                                        if (l_dttLocalLastRun > l_dttMaxLastRun)
                                        {
                                            l_dttMaxLastRun = l_dttLocalLastRun;
                                        }
                                        // For each row, every to node of the export sends one mail
                                        // per address it lists, using the subject and body in that
                                        // node's language.
                                        System.Xml.XPath.XPathNodeIterator l_objSubIt = l_objIt.Current.Select("to");
                                        if (l_objSubIt != null)
                                        {
                                            while (l_objSubIt.MoveNext())
                                            {
                                                // The l attribute names the child element under
                                                // subject and body, e.g. l="EN" reads subject/EN and
                                                // body/EN; when absent, the fallback texts naming
                                                // the report ids are used.
                                                string l_strSubOption = l_objSubIt.Current.GetAttribute("l", "");

                                                string l_strSubject = "No subject found for status (" + l_strIdRpt + ")";
                                                System.Xml.XPath.XPathNavigator l_objChildSubNav = l_objIt.Current.SelectSingleNode("subject/" + l_strSubOption);
                                                if (l_objChildSubNav != null)
                                                {
                                                    l_strSubject = l_objChildSubNav.Value;
                                                }

                                                string l_strBody = "No body found for status (" + l_strIdRpt + ")";
                                                System.Xml.XPath.XPathNavigator l_objChildBodyNav = l_objIt.Current.SelectSingleNode("body/" + l_strSubOption);
                                                if (l_objChildBodyNav != null)
                                                {
                                                    l_strBody = l_objChildBodyNav.Value;
                                                }

                                                // The attachment is rebuilt for each to node at the
                                                // same temp path, overwriting the previous copy, and
                                                // is deleted once in the row's finally block.
                                                if (l_iFormat == 24)
                                                {
                                                    l_strFileName = System.IO.Path.GetTempPath() + l_strIdJob + "_file.mailfileattach";
                                                    File.WriteAllBytes(l_strFileName, Convert.FromBase64String(l_strResponse));
                                                }
                                                else
                                                {
                                                    l_strFileName = JsonHelpers.UnzipInFile(Convert.FromBase64String(l_strResponse), l_strIdJob, "mailfileattach", true);
                                                }

                                                // Addresses are split on ';' with empty entries
                                                // dropped, so a list "A;;B" gives two recipients.
                                                string[] l_arrTo = l_objSubIt.Current.Value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                                for (int j = 0; j < l_arrTo.Length; j++)
                                                {
                                                    // The attachment name follows the same
                                                    // prefix_time(job id) plus extension rule as
                                                    // ExecAvailableFileStmt.
                                                    m_SendEmail(l_arrTo[j], l_strSubject
                                                    , l_strBody, l_strFrom, l_strFileName,
                                                    (string.IsNullOrEmpty(l_strNewFileName) ? l_strIdJob : l_strNewFileName + "(" + l_strIdJob + ")") + (l_iFormat == 24 ? ".pdf" : (l_iFormat == 12 ? ".csv" : "")));
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        string l_strError = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecNotificationStmt(4) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + " " + ((ex.InnerException != null) ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                                        if (Debug)
                                        {
                                            Console.WriteLine(l_strError);
                                        }
                                        BkStmtLog.WriteLogError(l_strError);
                                    }
                                    finally
                                    {
                                        if (!string.IsNullOrEmpty(l_strFileName) && File.Exists(l_strFileName))
                                        {
                                            File.Delete(l_strFileName);
                                        }
                                    }

                                    l_objSQLRs.MoveNext();
                                }
                                l_objSQLRs.Close();
                                l_objSQLRs = null;
                                if (l_dttMaxLastRun != DateTime.MinValue)
                                {
                                    // Stores the latest ENDJOB plus one second so the >= filter
                                    // skips rows already mailed.
                                    File.WriteAllText(l_strFileLastRun, l_dttMaxLastRun.AddSeconds(1).ToString("yyyy-MM-dd HH:mm:ss"));
                                }
                            }
                        }
                        // The status part runs only when status nodes exist, with its own stamp
                        // file stmtstatusnotif_<workgroup>.lastrun.
                        System.Xml.XPath.XPathNodeIterator l_objStsIt = l_objNav.Select("status");
                        if (l_objStsIt != null && l_objStsIt.Count > 0)
                        {
                            string l_strFileLastRun = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\XRT\stmtstatusnotif_" + p_strWorkGroup + ".lastrun";
                            DateTime l_dttLastRun;
                            DateTime l_dttMaxLastRun = DateTime.MinValue;
                            if (File.Exists(l_strFileLastRun))
                            {
                                string l_strLastRun = File.ReadAllText(l_strFileLastRun);
                                if (!DateTime.TryParseExact(l_strLastRun, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out l_dttLastRun))
                                {
                                    throw new System.Exception("Get last run date error parsing [" + l_strLastRun + "]");
                                }
                            }
                            else
                            {
                                l_dttLastRun = DateTime.ParseExact("2000-01-01 00:00:00", "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                            }
                            while (l_objStsIt.MoveNext())
                            {
                                // The s attribute is the status value searched for and the level
                                // attribute picks which table holds it; apostrophes in the status
                                // are doubled before it is placed in the SQL text.
                                string l_strStatus = l_objStsIt.Current.GetAttribute("s", "");
                                string l_strLevel = l_objStsIt.Current.GetAttribute("level", "");
                                string l_strSqlStatus = l_strStatus.Replace("'", "''");

                                // MESS matches the message group status, RM the remittance payment
                                // information status, TRN the transaction status. Each query
                                // returns one row per matching creation time plus CNT, the total
                                // number of matches since the stamp.
                                if (l_strLevel == "MESS")
                                {
                                    l_objSQLCmd.CommandText = @"SELECT DTSACCTSTATUS_MESSAGE.CREATIONDATETIME,
                                                            (SELECT COUNT(*) FROM DTSACCTSTATUS_MESSAGE WHERE DTSACCTSTATUS_MESSAGE.GROUPSTATUS = '" + l_strSqlStatus + @"' AND DTSACCTSTATUS_MESSAGE.CREATIONDATETIME >= ?) AS CNT 
                                                            FROM DTSACCTSTATUS_MESSAGE WHERE
                                                            DTSACCTSTATUS_MESSAGE.GROUPSTATUS = '" + l_strSqlStatus + @"'
                                                            AND DTSACCTSTATUS_MESSAGE.CREATIONDATETIME >= ? ORDER BY DTSACCTSTATUS_MESSAGE.CREATIONDATETIME ASC";
                                }
                                else if (l_strLevel == "RM")
                                {
                                    l_objSQLCmd.CommandText = @"SELECT DISTINCT DTSACCTSTATUS_MESSAGE.CREATIONDATETIME,
                                                            (SELECT COUNT(*) FROM DTSACCTSTATUS_MESSAGE,DTSACCTSTATUS_REMITTANCE WHERE DTSACCTSTATUS_MESSAGE.IDMES = DTSACCTSTATUS_REMITTANCE.IDMES AND DTSACCTSTATUS_REMITTANCE.PAYMENTINFORMATIONSTATUS = '" + l_strSqlStatus + @"' AND DTSACCTSTATUS_MESSAGE.CREATIONDATETIME >= ?) AS CNT 
                                                            FROM DTSACCTSTATUS_MESSAGE,DTSACCTSTATUS_REMITTANCE WHERE
                                                            DTSACCTSTATUS_MESSAGE.IDMES = DTSACCTSTATUS_REMITTANCE.IDMES AND DTSACCTSTATUS_REMITTANCE.PAYMENTINFORMATIONSTATUS = '" + l_strSqlStatus + @"'
                                                            AND DTSACCTSTATUS_MESSAGE.CREATIONDATETIME >= ? ORDER BY DTSACCTSTATUS_MESSAGE.CREATIONDATETIME ASC";
                                }
                                else if (l_strLevel == "TRN")
                                {
                                    l_objSQLCmd.CommandText = @"SELECT DISTINCT DTSACCTSTATUS_MESSAGE.CREATIONDATETIME,
                                                            (SELECT COUNT(*) FROM DTSACCTSTATUS_MESSAGE,DTSACCTSTATUS_REMITTANCE,DTSACCTSTATUS_TRANSACTIONS WHERE DTSACCTSTATUS_TRANSACTIONS.IDRM = DTSACCTSTATUS_REMITTANCE.IDRM AND DTSACCTSTATUS_MESSAGE.IDMES = DTSACCTSTATUS_REMITTANCE.IDMES AND DTSACCTSTATUS_TRANSACTIONS.TRANSACTIONSTATUS = '" + l_strSqlStatus + @"' AND DTSACCTSTATUS_MESSAGE.CREATIONDATETIME >= ?) AS CNT 
                                                            FROM DTSACCTSTATUS_MESSAGE,DTSACCTSTATUS_REMITTANCE,DTSACCTSTATUS_TRANSACTIONS WHERE
                                                            DTSACCTSTATUS_TRANSACTIONS.IDRM = DTSACCTSTATUS_REMITTANCE.IDRM AND DTSACCTSTATUS_MESSAGE.IDMES = DTSACCTSTATUS_REMITTANCE.IDMES AND DTSACCTSTATUS_TRANSACTIONS.TRANSACTIONSTATUS = '" + l_strSqlStatus + @"'
                                                            AND DTSACCTSTATUS_MESSAGE.CREATIONDATETIME >= ? ORDER BY DTSACCTSTATUS_MESSAGE.CREATIONDATETIME ASC";
                                }
                                // Two identical date parameters are appended because each query
                                // text has two ? markers, the COUNT subquery first and the outer
                                // filter second, and ADODB binds them by position.
                                l_objSQLCmd.Parameters.Append(l_objSQLCmd.CreateParameter("CREATIONDATETIME", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, (DateTime)l_dttLastRun));
                                l_objSQLCmd.Parameters.Append(l_objSQLCmd.CreateParameter("CREATIONDATETIME", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, (DateTime)l_dttLastRun));
                                l_objSQLRs = l_objSQLCmd.Execute(out l_objInd, Type.Missing, -1);
                                #region "Clear params"
                                for (int iParam = l_objSQLCmd.Parameters.Count - 1; iParam >= 0; iParam--)
                                {
                                    object objIndex = iParam;
                                    l_objSQLCmd.Parameters.Delete(objIndex);
                                }
                                #endregion
                                // Each result row sends one mail per recipient, so two distinct
                                // creation times and two addresses give four mails, each carrying
                                // the same total.
                                while (!l_objSQLRs.EOF)
                                {
                                    try
                                    {
                                        // CNT holds the total since the stamp, so every row of the
                                        // result carries the same number.
                                        int l_iNbr = Convert.ToInt32(l_objSQLRs["CNT"]);
                                        DateTime l_dttLocalLastRun = (DateTime)l_objSQLRs["CREATIONDATETIME"];
                                        if (l_dttLocalLastRun > l_dttMaxLastRun)
                                        {
                                            l_dttMaxLastRun = l_dttLocalLastRun;
                                        }
                                        System.Xml.XPath.XPathNodeIterator l_objSubStsIt = l_objStsIt.Current.Select("to");
                                        if (l_objSubStsIt != null)
                                        {
                                            while (l_objSubStsIt.MoveNext())
                                            {
                                                string l_strSubOption = l_objSubStsIt.Current.GetAttribute("l", "");

                                                string l_strSubject = "No subject found for status (" + l_strStatus + ")";
                                                System.Xml.XPath.XPathNavigator l_objChildSubNav = l_objStsIt.Current.SelectSingleNode("subject/" + l_strSubOption);
                                                if (l_objChildSubNav != null)
                                                {
                                                    l_strSubject = l_objChildSubNav.Value;
                                                }

                                                string l_strBody = "No body found for status (" + l_strStatus + ")";
                                                System.Xml.XPath.XPathNavigator l_objChildBodyNav = l_objStsIt.Current.SelectSingleNode("body/" + l_strSubOption);
                                                if (l_objChildBodyNav != null)
                                                {
                                                    l_strBody = l_objChildBodyNav.Value;
                                                    // All three placeholders take the same count, e.g. a
                                                    // body "%NBRMESS% new messages" with CNT 3 becomes
                                                    // "3 new messages". The replacement happens only
                                                    // when a body element was found.
                                                    l_strBody = l_strBody.Replace("%NBRMESS%", l_iNbr.ToString());
                                                    l_strBody = l_strBody.Replace("%NBRRM%", l_iNbr.ToString());
                                                    l_strBody = l_strBody.Replace("%NBRTRN%", l_iNbr.ToString());
                                                }

                                                string[] l_arrTo = l_objSubStsIt.Current.Value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                                for (int j = 0; j < l_arrTo.Length; j++)
                                                {
                                                    // Empty path and name make m_SendEmail send without
                                                    // an attachment.
                                                    m_SendEmail(l_arrTo[j], l_strSubject
                                                    , l_strBody, l_strFrom, "", "");
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        string l_strError = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecNotificationStmt(5) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + " " + ((ex.InnerException != null) ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                                        if (Debug)
                                        {
                                            Console.WriteLine(l_strError);
                                        }
                                        BkStmtLog.WriteLogError(l_strError);
                                    }
                                    l_objSQLRs.MoveNext();
                                }
                                l_objSQLRs.Close();
                                l_objSQLRs = null;
                                if (l_dttMaxLastRun != DateTime.MinValue)
                                {
                                    // Same stamp rule as the export part: latest creation time
                                    // plus one second.
                                    File.WriteAllText(l_strFileLastRun, l_dttMaxLastRun.AddSeconds(1).ToString("yyyy-MM-dd HH:mm:ss"));
                                }
                            }
                        }
                    }
                }
                if (l_blnFlag)
                {
                    ((Mutex)m_mutexHndTaskVI[p_strWorkGroup]).ReleaseMutex();
                }
                l_blnFlag = false;
                if (Debug)
                {
                    Console.WriteLine(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecNotificationStmt(2) Workgroup {" + p_strWorkGroup + "} End Start Stmt Notification.");
                }
            }
            catch (Exception ex)
            {
                if (l_blnFlag)
                {
                    ((Mutex)m_mutexHndTaskVI[p_strWorkGroup]).ReleaseMutex();
                }
                string l_strError = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecNotificationStmt(3) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + " " + ((ex.InnerException != null) ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                if (Debug)
                {
                    Console.WriteLine(l_strError);
                }
                BkStmtLog.WriteLogError(l_strError);
            }
            finally
            {
                if (l_objSQLCnx != null && l_objSQLCnx.State == 1)
                {
                    l_objSQLCnx.Close();
                }
            }
        }

        // Get last data intraday
        public void ImpIntradayStmt(string p_strWorkGroup)
        {
            // Imports intraday statement files for this workgroup from the providers named in the
            // intraday XML, but only between its start and end hours. Each downloaded file becomes
            // a recorded statement job and wakes the workgroup's waiting import thread through
            // ShutdownStmtEventTask1. Connection type stays 2 for Oracle and becomes 1 otherwise.
            short l_iCnxType = 2;
            UMAPIUser l_objUMAPIUser = null;
            bool l_blnFlag = false;
            // Declared outside the try so the finally block can delete the downloaded files even
            // after an error.
            Tuple<string, string>[] l_arrFile = new Tuple<string, string>[0];
            try
            {
                if (Debug)
                {
                    Console.WriteLine(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] ImpIntradayStmt(1) Workgroup {" + p_strWorkGroup + "} Try to handle a job.");
                }
                l_blnFlag = ((Mutex)m_mutexHndTaskIntraday[p_strWorkGroup]).WaitOne();
                // Get information
                XPathNavigator l_objXPathNavIntraday = null;

                string l_strIntradayXMLPath = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\" + "RALDEVIO" + @"\" + "xrtintraday.xml";
                // When the XML is missing, a template is written with a placeholder tenant, so no
                // workgroup matches until the file is edited and this method only reports that in
                // Debug mode.
                if (!File.Exists(l_strIntradayXMLPath))
                {
                    string l_strPathFileXML = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\r\n";
                    l_strPathFileXML += "<xrtintraday>\r\n";
                    l_strPathFileXML += "\t<intraday tenant=\"YOUR_WORKGROUP\" provider=\"AFTERBANKS,SGMARKETS\" manually=\"YES\">\r\n";
                    l_strPathFileXML += "\t\t<!--startdate : jj-mm-yyyy or DEFAULT -->\r\n";
                    l_strPathFileXML += "\t\t<startdate>DEFAULT</startdate>\r\n";
                    l_strPathFileXML += "\t\t<starthour>07h00</starthour>\r\n";
                    l_strPathFileXML += "\t\t<endhour>19h00</endhour>\r\n";
                    l_strPathFileXML += "\t</intraday>\r\n";
                    l_strPathFileXML += "</xrtintraday>\r\n";
                    File.WriteAllText(l_strIntradayXMLPath, l_strPathFileXML);
                }

                if (l_objXPathNavIntraday == null)
                {
                    XPathDocument l_objCpm = new XPathDocument(l_strIntradayXMLPath);
                    l_objXPathNavIntraday = l_objCpm.CreateNavigator();
                }
                // Finds the intraday node whose tenant attribute equals the workgroup name.
                System.Xml.XPath.XPathNavigator l_objIntraday = l_objXPathNavIntraday.SelectSingleNode("/xrtintraday/intraday[@tenant = '" + p_strWorkGroup + "']");

                if (l_objIntraday != null)
                {
                    string p_strProvider = l_objIntraday.GetAttribute("provider", "");
                    if (string.IsNullOrEmpty(p_strProvider))
                    {
                        // An empty provider attribute falls back to a single default provider.
                        p_strProvider = "AFTERBANKS";
                    }
                    string p_strDate = "";
                    string p_strStartHour = "";
                    string p_strEndHour = "";


                    DateTime l_dtNow = DateTime.Now;


                    System.Xml.XPath.XPathNavigator l_objTmpNav = l_objIntraday.SelectSingleNode("startdate");
                    if (l_objTmpNav != null)
                    {
                        if (l_objTmpNav.Value == "DEFAULT")
                        {
                            // DEFAULT means today in dd-MM-yyyy invariant format; any other value
                            // is passed to the providers as written.
                            p_strDate = l_dtNow.ToString("dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            p_strDate = l_objTmpNav.Value;
                        }
                    }
                    l_objTmpNav = l_objIntraday.SelectSingleNode("starthour");
                    if (l_objTmpNav != null)
                    {
                        p_strStartHour = l_objTmpNav.Value;
                    }
                    l_objTmpNav = l_objIntraday.SelectSingleNode("endhour");
                    if (l_objTmpNav != null)
                    {
                        p_strEndHour = l_objTmpNav.Value;
                    }

                    // The import runs only when date, start hour and end hour are all present.
                    if (p_strDate != "" && p_strStartHour != "" && p_strEndHour != "")
                    {
                        l_objUMAPIUser = new UMAPILib.UMAPIUser();
                        l_objUMAPIUser.Workgroup = p_strWorkGroup;
                        l_objUMAPIUser.Code = StmtAsyncUser;
                        if (!l_objUMAPIUser.IsOracleConnection())
                        {
                            l_iCnxType = 1;
                        }

                        // Hours are read as two-digit hour, one separator character and two-digit
                        // minutes: "07h00" gives 420 and "19h00" gives 1140 minutes, so a current
                        // time of 12:30 (750) falls inside and the window includes both ends.
                        if (l_dtNow.Hour * 60 + l_dtNow.Minute >= (Convert.ToInt32(p_strStartHour.Substring(0, 2)) * 60 + Convert.ToInt32(p_strStartHour.Substring(3, 2))) &&
                            l_dtNow.Hour * 60 + l_dtNow.Minute <= (Convert.ToInt32(p_strEndHour.Substring(0, 2)) * 60 + Convert.ToInt32(p_strEndHour.Substring(3, 2))))
                        {
                            Tuple<string, string>[] l_arrSGM = new Tuple<string, string>[0];
                            Tuple<string, string>[] l_arrABK = new Tuple<string, string>[0];

                            // Providers are tested with Contains, so listing both names queries
                            // both; each returns tuples of file path and product name.
                            if (p_strProvider.Contains("SGMARKETS"))
                            {
                                CYVOVO.SGMARKETS l_objWrmSgm = new CYVOVO.SGMARKETS();
                                l_objUMAPIUser.Workgroup = p_strWorkGroup;
                                l_objUMAPIUser.Code = StmtAsyncUser;
                                l_objWrmSgm.Debug = Debug;
                                l_objWrmSgm.DsnFi = l_objUMAPIUser.ActiveConnection;
                                l_objWrmSgm.DsnFiType = l_iCnxType;
                                l_arrSGM = l_objWrmSgm.GetFileToIntrdayImp(p_strDate);
                            }
                            if (p_strProvider.Contains("AFTERBANKS"))
                            {
                                CYVOVO.AFTERBANK l_objAbk = new CYVOVO.AFTERBANK();
                                l_objAbk.Debug = Debug;
                                l_objAbk.DsnFi = l_objUMAPIUser.ActiveConnection;
                                l_objAbk.DsnFiType = l_iCnxType;

                                l_arrABK = l_objAbk.GetFileToIntrdayImp(p_strDate);
                            }
                            // Joins the two results in one array, first provider's files first, so
                            // a single loop records them all.
                            Array.Resize(ref l_arrFile, l_arrSGM.Length + l_arrABK.Length);
                            Array.Copy(l_arrSGM, l_arrFile, l_arrSGM.Length);
                            Array.Copy(l_arrABK, 0, l_arrFile, l_arrSGM.Length, l_arrABK.Length);
                            for (int i = 0; i < l_arrFile.Length; i++)
                            {
                                try
                                {
                                    Hashtable l_htTMP = new Hashtable(10);
                                    // File text is zipped and base64-encoded, the form in which
                                    // ImportStmt reads REQUEST back through UnzipInFile; Item2
                                    // becomes VPNAME.
                                    l_htTMP.Add("REQUEST", Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllText(l_arrFile[i].Item1))));
                                    l_htTMP.Add("WORKGROUP", l_objUMAPIUser.Workgroup);
                                    l_htTMP.Add("VPNAME", l_arrFile[i].Item2);
                                    l_htTMP.Add("STMTMODE", "0");
                                    l_htTMP.Add("STMTTYPE", "2");
                                    l_htTMP.Add("STMTFORMAT", "JSON");
                                    l_htTMP.Add("STMTINTEGRITY", "0");
                                    l_htTMP.Add("STMTCONYINUITY", "0");
                                    l_htTMP.Add("STMTANTILAUNDERING", "0");
                                    l_htTMP.Add("STMTMANDATE", "0");
                                    // Profile and catalog come from the workgroup's BKIMPORT
                                    // widget entry set up in GetListOfWorkGroup.
                                    l_htTMP.Add("JOBPROFILE", m_dicWidgetInfo[l_objUMAPIUser.Workgroup].DicoWidgetInfos["BKIMPORT"].Profile);
                                    l_htTMP.Add("JOBCREATOR", l_objUMAPIUser.Code);
                                    l_htTMP.Add("JOBCATALOG", m_dicWidgetInfo[l_objUMAPIUser.Workgroup].DicoWidgetInfos["BKIMPORT"].InitCatalog);
                                    IMPSTMT l_objStmt = new IMPSTMT();
                                    l_objStmt.DsnFi = l_objUMAPIUser.ActiveConnection;
                                    l_objStmt.DsnFiType = l_iCnxType;
                                    // The job is recorded first and the event set afterwards, so a
                                    // woken thread can find the new job; each file has its own
                                    // try, so one failure does not stop the rest.
                                    l_objStmt.RecordJob(l_htTMP);
                                    if (ShutdownStmtEventTask1 != null)
                                    {
                                        if (ShutdownStmtEventTask1.ContainsKey(l_objUMAPIUser.Workgroup))
                                        {
                                            ShutdownStmtEventTask1[l_objUMAPIUser.Workgroup].Set();
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    string l_strError = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] ImpIntradayStmt(3) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + " " + ((ex.InnerException != null) ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                                    if (Debug)
                                    {
                                        Console.WriteLine(l_strError);
                                    }
                                    BkStmtLog.WriteLogError(l_strError);
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (Debug)
                    {
                        Console.WriteLine("Tenant [" + p_strWorkGroup + "] not found in [" + l_strIntradayXMLPath + "] file.");
                    }
                }
                if (l_blnFlag)
                {
                    ((Mutex)m_mutexHndTaskIntraday[p_strWorkGroup]).ReleaseMutex();
                }
                l_blnFlag = false;
            }
            catch (Exception ex)
            {
                if (l_blnFlag)
                {
                    ((Mutex)m_mutexHndTaskIntraday[p_strWorkGroup]).ReleaseMutex();
                }
                string l_strError = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] ImpIntradayStmt(2) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + " " + ((ex.InnerException != null) ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                if (Debug)
                {
                    Console.WriteLine(l_strError);
                }
                BkStmtLog.WriteLogError(l_strError);
            }
            finally
            {
                if (!Debug)
                {
                    // Downloaded provider files are removed unless Debug is on, whether or not
                    // recording succeeded.
                    for (int i = 0; i < l_arrFile.Length; i++)
                    {
                        if (File.Exists(l_arrFile[i].Item1))
                        {
                            File.Delete(l_arrFile[i].Item1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes the oldest queued statement job (status 0) of the workgroup, marks it claimed
        /// under mutex I, releases the mutex, then converts and loads it and stores status 2 with
        /// the zipped report or status 3 with the error. p_blnContinue comes back true whenever a
        /// job was found, so the caller can call again for the next one.
        /// </summary>
        public void ImportStmt(string p_strWorkGroup, ref bool p_blnContinue)
        {
            // Stays false unless a queued job row is read below.
            p_blnContinue = false;
            ADODB.Connection l_objSQLCnx = new ADODB.Connection();
            ADODB.Command l_objSQLCmd = new ADODB.Command();
            object l_objInd = System.Type.Missing;
            ADODB.Recordset l_objSQLRs = null;
            short l_iCnxType = 2;
            string l_strIdJob = "";
            string l_strRequest = "";
            string l_strStmtFormat = "";
            string l_strVpName = "";
            string l_strCreator = "";
            string l_strProfile = "";
            string l_strCatalog = "";
            int l_iStmtBankRp = 0;
            int l_iStmtIntrDay = 0;
            int l_iStmtAntiMM = 0;
            int l_iStmtMandate = 0;
            int l_iStmtType = 0;
            int l_iStmtMode = 0;
            UMAPIUser l_objUMAPIUser = null;
            bool l_blnFlag = false;
            try
            {
                if (Debug)
                {
                    Console.WriteLine(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] ImportStmt(1) Workgroup {" + p_strWorkGroup + "} Try to handle a job.");
                }
                l_objUMAPIUser = new UMAPILib.UMAPIUser();
                l_objUMAPIUser.Workgroup = p_strWorkGroup;
                l_objUMAPIUser.Code = StmtAsyncUser;
                l_blnFlag = ((Mutex)m_mutexHndTaskI[p_strWorkGroup]).WaitOne();
                l_objSQLCnx.Open(l_objUMAPIUser.ActiveConnection, "", "", -1);
                // A DBMS name starting with "Microsoft" in any case gives connection type 1; every
                // other database keeps 2.
                if (((string)l_objSQLCnx.Properties["DBMS Name"].Value).StartsWith("Microsoft", true, null))
                {
                    l_iCnxType = 1;
                }
                l_objSQLCmd.ActiveConnection = l_objSQLCnx;
                // Only the first row, the oldest queued job of this workgroup, is read; the
                // apostrophe doubling keeps the name inside its SQL quotes.
                l_objSQLCmd.CommandText = @"SELECT IDJOB,REQUEST,STMTMODE,STMTTYPE,STMTFORMAT,STMTINTEGRITY,STMTCONYINUITY,STMTANTILAUNDERING,STMTMANDATE,JOBCREATOR,JOBPROFILE,VPNAME,JOBCATALOG FROM DTSSTMTJOB WHERE JOBSTATUS = 0 AND WORKGROUP = '" + p_strWorkGroup.Replace("'", "''") + "' ORDER BY DATECREA ASC";
                l_objSQLRs = l_objSQLCmd.Execute(out l_objInd, Type.Missing, -1);
                if (!l_objSQLRs.EOF)
                {
                    l_strRequest = l_objSQLRs["REQUEST"];
                    l_strIdJob = ((string)l_objSQLRs["IDJOB"]).TrimEnd();
                    l_iStmtMode = (int)l_objSQLRs["STMTMODE"];
                    l_iStmtType = (int)l_objSQLRs["STMTTYPE"];
                    l_strCreator = ((string)l_objSQLRs["JOBCREATOR"]).TrimEnd();
                    l_strProfile = ((string)l_objSQLRs["JOBPROFILE"]).TrimEnd();
                    l_iStmtIntrDay = (int)l_objSQLRs["STMTCONYINUITY"];
                    l_iStmtBankRp = (int)l_objSQLRs["STMTINTEGRITY"];
                    l_iStmtAntiMM = (int)l_objSQLRs["STMTANTILAUNDERING"];
                    l_iStmtMandate = (int)l_objSQLRs["STMTMANDATE"];
                    l_strStmtFormat = ((string)l_objSQLRs["STMTFORMAT"]).TrimEnd();
                    l_strVpName = ((string)l_objSQLRs["VPNAME"]).TrimEnd();
                    l_strCatalog = ((string)l_objSQLRs["JOBCATALOG"]).TrimEnd();
                    p_blnContinue = true;
                }
                l_objSQLRs.Close();
                l_objSQLRs = null;

                // Status 1 is written while the mutex is still held, so no other thread or process
                // can read the same job as queued. A failure is rethrown wrapped, and because the
                // job id is already set, the outer catch records status 3 on it.
                try
                {
                    if (!string.IsNullOrWhiteSpace(l_strIdJob))
                    {
                        l_objSQLCmd.CommandText = @"UPDATE DTSSTMTJOB SET JOBSTATUS = 1 WHERE IDJOB = '" + l_strIdJob.Replace("'", "''") + @"'";
                        l_objSQLCmd.Execute(out l_objInd, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                    }
                }
                catch (Exception ex)
                {
                    string l_strError = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] ImportStmt(3) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + " " + ((ex.InnerException != null) ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                    if (Debug)
                    {
                        Console.WriteLine(l_strError);
                    }
                    throw new Exception(l_strError);
                }

                // The mutex is released before the long processing step so other workers can claim
                // the next queued job meanwhile; the cleared flag stops the outer catch from
                // releasing again.
                if (l_blnFlag)
                {
                    ((Mutex)m_mutexHndTaskI[p_strWorkGroup]).ReleaseMutex();
                }
                l_blnFlag = false;

                if (!string.IsNullOrEmpty(l_strIdJob) && l_objUMAPIUser != null)
                {
                    if (Debug)
                    {
                        Console.WriteLine(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] ImportStmt(5) Workgroup {" + p_strWorkGroup + "} Job {" + l_strIdJob + "} was handled.");
                    }

                    string l_strTrace = "";
                    string l_strError = "";
                    string l_strInputStmtFile = "";
                    string l_strOutputStmtFile = "";
                    string l_strRPTStmtFile = "";

                    try
                    {
                        Hashtable l_objHT = new Hashtable(10);
                        // The base64 REQUEST is decoded and unzipped into a temporary input file
                        // named after the job; the output file lives in the temp folder under the
                        // job id.
                        l_strInputStmtFile = JsonHelpers.UnzipInFile(Convert.FromBase64String(l_strRequest), l_strIdJob, "in", true);
                        l_strOutputStmtFile = System.IO.Path.GetTempPath() + l_strIdJob + "_file.out";
                        l_objHT.Add("IDJOB", l_strIdJob);
                        l_objHT.Add("STMTINFILE", l_strInputStmtFile);
                        l_objHT.Add("STMTOUTFILE", l_strOutputStmtFile);
                        l_objHT.Add("STMTMODE", l_iStmtMode);
                        l_objHT.Add("STMTTYPE", l_iStmtType);
                        l_objHT.Add("STMTCONTINUITY", l_iStmtIntrDay);
                        l_objHT.Add("STMTINTEGRITY", l_iStmtBankRp);
                        l_objHT.Add("STMTANTILAUNDERING", l_iStmtAntiMM);
                        l_objHT.Add("STMTMANDATE", l_iStmtMandate);
                        l_objHT.Add("STMTFORMAT", l_strStmtFormat);
                        // Localized label for the statement type, used only in the audit lines
                        // below.
                        string l_strTmp = UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtimp.type" + l_iStmtType.ToString(), l_objUMAPIUser.GetAuditLanguageCulture());
                        // The statement object gets the shared widget navigator plus the profile,
                        // catalog and creator stored on the job row itself, not the workgroup
                        // defaults.
                        IMPSTMT l_objStmt = new IMPSTMT(m_objNavXmlWidget, l_strProfile, l_strCatalog, l_strCreator);
                        l_objStmt.Debug = Debug;
                        l_objStmt.DsnFiType = l_iCnxType;
                        l_objStmt.DsnFi = l_objUMAPIUser.ActiveConnection;
                        l_objStmt.Product = l_strVpName;
                        // Conversion fills trace and error by reference; an empty error string
                        // means success and leads to the database load.
                        l_objStmt.RunStmtFileToJson(l_objHT, ref l_strTrace, ref l_strError);
                        if (string.IsNullOrEmpty(l_strError))
                        {
                            l_strRPTStmtFile = System.IO.Path.GetTempPath() + l_strIdJob + "_file.rpt";
                            // Loading writes a report file whose text is zipped and base64-encoded
                            // into RESPONSE, the form DematImpReportStmt later unzips.
                            l_objStmt.RunJsonToDatabase(l_objHT, l_strRPTStmtFile);

                            string l_strResponse = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllText(l_strRPTStmtFile)));

                            // Trace and response are bound as long-varchar parameters and deleted
                            // by name afterwards, leaving the command free of parameters for any
                            // later use.
                            l_objSQLCmd.CommandText = @"UPDATE DTSSTMTJOB SET JOBSTATUS = 2, JOBTRACE = ?, RESPONSE = ? WHERE IDJOB = '" + l_strIdJob.Replace("'", "''") + @"'";
                            l_objSQLCmd.Parameters.Append(l_objSQLCmd.CreateParameter("JOBTRACE", DataTypeEnum.adLongVarChar, ParameterDirectionEnum.adParamInput, int.MaxValue, l_strTrace));
                            l_objSQLCmd.Parameters.Append(l_objSQLCmd.CreateParameter("RESPONSE", DataTypeEnum.adLongVarChar, ParameterDirectionEnum.adParamInput, int.MaxValue, l_strResponse));
                            l_objSQLCmd.Execute(out l_objInd, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                            l_objSQLCmd.Parameters.Delete("JOBTRACE");
                            l_objSQLCmd.Parameters.Delete("RESPONSE");
                            string l_strAuditWell = string.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtimp.EndTrtJob", l_objUMAPIUser.GetAuditLanguageCulture()), l_strIdJob + " - " + l_strTmp + " - " + l_strStmtFormat);
                            l_objUMAPIUser.StmtImpAudit.AddStmtimpInfoLog(l_strAuditWell);
                        }
                        else
                        {
                            // On a conversion error the job gets status 3 with trace and error
                            // text, and an error audit line is written.
                            l_objSQLCmd.CommandText = @"UPDATE DTSSTMTJOB SET JOBSTATUS = 3, JOBTRACE = ?, JOBERROR = ? WHERE IDJOB = '" + l_strIdJob.Replace("'", "''") + @"'";
                            l_objSQLCmd.Parameters.Append(l_objSQLCmd.CreateParameter("JOBTRACE", DataTypeEnum.adLongVarChar, ParameterDirectionEnum.adParamInput, int.MaxValue, l_strTrace));
                            l_objSQLCmd.Parameters.Append(l_objSQLCmd.CreateParameter("JOBERROR", DataTypeEnum.adLongVarChar, ParameterDirectionEnum.adParamInput, int.MaxValue, l_strError));
                            l_objSQLCmd.Execute(out l_objInd, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                            l_objSQLCmd.Parameters.Delete("JOBTRACE");
                            l_objSQLCmd.Parameters.Delete("JOBERROR");
                            string l_strAuditWell = string.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtimp.EndTrtJobWithError", l_objUMAPIUser.GetAuditLanguageCulture()), l_strIdJob + " - " + l_strTmp + " - " + l_strStmtFormat);
                            l_objUMAPIUser.StmtImpAudit.AddStmtimpErrorLog(l_strAuditWell);
                        }
                    }
                    catch (Exception ex)
                    {
                        string l_strError1 = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] ImportStmt(4) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + " " + ((ex.InnerException != null) ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                        if (Debug)
                        {
                            Console.WriteLine(l_strError1);
                        }
                        // The wrapped exception reaches the outer catch, which logs it and calls
                        // m_LogError with status 3; the finally below still removes the temp
                        // files.
                        throw new Exception(l_strError1);
                    }
                    finally
                    {
                        if (!Debug)
                        {
                            // Unless Debug is on, input, output, the output's .log file and the
                            // report file are removed; File.Exists makes each step skip files
                            // never created.
                            if (File.Exists(l_strInputStmtFile))
                            {
                                File.Delete(l_strInputStmtFile);
                            }
                            if (File.Exists(l_strOutputStmtFile))
                            {
                                File.Delete(l_strOutputStmtFile);
                            }
                            if (File.Exists(l_strOutputStmtFile + ".log"))
                            {
                                File.Delete(l_strOutputStmtFile + ".log");
                            }
                            if (File.Exists(l_strRPTStmtFile))
                            {
                                File.Delete(l_strRPTStmtFile);
                            }
                        }
                    }
                }
                else
                {
                    if (Debug)
                    {
                        Console.WriteLine(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] ImportStmt(6) Workgroup {" + p_strWorkGroup + "} There is no job available.");
                    }
                }
            }
            catch (Exception ex)
            {
                // Releases only while the flag is still set, which is the case when the failure
                // happened before the release above.
                if (l_blnFlag)
                {
                    ((Mutex)m_mutexHndTaskI[p_strWorkGroup]).ReleaseMutex();
                }
                string l_strError = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] ImportStmt(2) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + " " + ((ex.InnerException != null) ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                if (Debug)
                {
                    Console.WriteLine(l_strError);
                }
                BkStmtLog.WriteLogError(l_strError);
                if (!string.IsNullOrEmpty(l_strIdJob))
                {
                    // Records the failure on the claimed job through m_LogError, which opens its
                    // own connection.
                    m_LogError(l_strIdJob, l_strError, l_objUMAPIUser.ActiveConnection, 3);
                }
                if (l_objSQLCnx != null)
                {
                    if (l_objSQLCnx.State == 1)
                    {
                        l_objSQLCnx.Close();
                    }
                }
            }
            finally
            {
                if (l_objSQLCnx != null)
                {
                    if (l_objSQLCnx.State == 1)
                    {
                        l_objSQLCnx.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Purges old statement, report, notification and status rows of the workgroup inside one
        /// transaction, under mutex V. Each day count enables its table only when above zero, and
        /// the cutoff is now minus that many days. A table is purged only while no DTSREPORT row of
        /// its matching type (201 to 204) exists.
        /// </summary>
        public void DeleteStmtAndRpt(string p_strWorkGroup, int p_iStmtDeleteDays, int p_iRptDeleteDays, int p_iNtfDeleteDays, int p_iStsDeleteDays)
        {
            ADODB.Connection l_objSQLCnx = new ADODB.Connection();
            ADODB.Command l_objSQLCmd = new ADODB.Command();
            object l_objInd = System.Type.Missing;
            UMAPIUser l_objUMAPIUser = null;
            bool l_blnFlag = false;
            int l_iLevelTransection = 0;
            try
            {
                if (Debug)
                {
                    Console.WriteLine(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] DeleteStmtAndRpt(1) Workgroup {" + p_strWorkGroup + "} Start delete database.");
                }
                l_objUMAPIUser = new UMAPILib.UMAPIUser();
                l_objUMAPIUser.Workgroup = p_strWorkGroup;
                l_objUMAPIUser.Code = StmtAsyncUser;
                l_blnFlag = ((Mutex)m_mutexHndTaskV[p_strWorkGroup]).WaitOne();
                l_objSQLCnx.Open(l_objUMAPIUser.ActiveConnection, "", "", -1);
                // BeginTrans returns the nesting level; the value is kept so the catch rolls back
                // only when a transaction was opened.
                l_iLevelTransection = l_objSQLCnx.BeginTrans();

                l_objSQLCmd.ActiveConnection = l_objSQLCnx;
                if (p_iStmtDeleteDays > 0)
                {
                    // The COUNT subquery makes the DELETE match nothing while a type 201 report
                    // exists. With 30 days, rows whose OPENINGBALANCEDATETIME is at or before now
                    // minus 30 days are removed.
                    l_objSQLCmd.CommandText = @"DELETE FROM DTSACCTSTMT_STATEMENT WHERE OPENINGBALANCEDATETIME <= ? AND (SELECT COUNT(*) FROM DTSREPORT WHERE RPTTYPE = 201) = 0";
                    l_objSQLCmd.Parameters.Append(l_objSQLCmd.CreateParameter("OPENINGBALANCEDATETIME", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, (DateTime)DateTime.Now.AddDays(-p_iStmtDeleteDays)));
                    l_objSQLCmd.Execute(out l_objInd, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                    #region "Clear params"
                    for (int l_iParam = l_objSQLCmd.Parameters.Count - 1; l_iParam >= 0; l_iParam--)
                    {
                        object l_objIndex = l_iParam;
                        l_objSQLCmd.Parameters.Delete(l_objIndex);
                    }
                    #endregion
                }

                if (p_iRptDeleteDays > 0)
                {
                    // Same rule for report rows by CREATIONDATETIME, gated by type 202.
                    l_objSQLCmd.CommandText = @"DELETE FROM DTSACCTRPT_REPORT WHERE CREATIONDATETIME <= ? AND (SELECT COUNT(*) FROM DTSREPORT WHERE RPTTYPE = 202) = 0";
                    l_objSQLCmd.Parameters.Append(l_objSQLCmd.CreateParameter("CREATIONDATETIME", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, (DateTime)DateTime.Now.AddDays(-p_iRptDeleteDays)));
                    l_objSQLCmd.Execute(out l_objInd, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                    #region "Clear params"
                    for (int l_iParam = l_objSQLCmd.Parameters.Count - 1; l_iParam >= 0; l_iParam--)
                    {
                        object l_objIndex = l_iParam;
                        l_objSQLCmd.Parameters.Delete(l_objIndex);
                    }
                    #endregion
                }

                if (p_iNtfDeleteDays > 0)
                {
                    // Same rule for notification rows, gated by type 203.
                    l_objSQLCmd.CommandText = @"DELETE FROM DTSACCTNTF_NOTIFICATION WHERE CREATIONDATETIME <= ? AND (SELECT COUNT(*) FROM DTSREPORT WHERE RPTTYPE = 203) = 0";
                    l_objSQLCmd.Parameters.Append(l_objSQLCmd.CreateParameter("CREATIONDATETIME", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, (DateTime)DateTime.Now.AddDays(-p_iNtfDeleteDays)));
                    l_objSQLCmd.Execute(out l_objInd, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                    #region "Clear params"
                    for (int l_iParam = l_objSQLCmd.Parameters.Count - 1; l_iParam >= 0; l_iParam--)
                    {
                        object l_objIndex = l_iParam;
                        l_objSQLCmd.Parameters.Delete(l_objIndex);
                    }
                    #endregion
                }

                if (p_iStsDeleteDays > 0)
                {
                    // Same rule for status message rows, gated by type 204.
                    l_objSQLCmd.CommandText = @"DELETE FROM DTSACCTSTATUS_MESSAGE WHERE CREATIONDATETIME <= ? AND (SELECT COUNT(*) FROM DTSREPORT WHERE RPTTYPE = 204) = 0";
                    l_objSQLCmd.Parameters.Append(l_objSQLCmd.CreateParameter("CREATIONDATETIME", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, (DateTime)DateTime.Now.AddDays(-p_iStsDeleteDays)));
                    l_objSQLCmd.Execute(out l_objInd, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                    #region "Clear params"
                    for (int l_iParam = l_objSQLCmd.Parameters.Count - 1; l_iParam >= 0; l_iParam--)
                    {
                        object l_objIndex = l_iParam;
                        l_objSQLCmd.Parameters.Delete(l_objIndex);
                    }
                    #endregion
                }

                // All four deletes become visible together; the level is cleared so the catch
                // cannot roll back a committed transaction.
                l_objSQLCnx.CommitTrans();
                l_iLevelTransection = 0;
                if (l_blnFlag)
                {
                    ((Mutex)m_mutexHndTaskV[p_strWorkGroup]).ReleaseMutex();
                }
                l_blnFlag = false;
                if (Debug)
                {
                    Console.WriteLine(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] DeleteStmtAndRpt(2) Workgroup {" + p_strWorkGroup + "} End delete database.");
                }
            }
            catch (Exception ex)
            {
                if (l_blnFlag)
                {
                    ((Mutex)m_mutexHndTaskV[p_strWorkGroup]).ReleaseMutex();
                }
                string l_strError = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] DeleteStmtAndRpt(3) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + " " + ((ex.InnerException != null) ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                if (Debug)
                {
                    Console.WriteLine(l_strError);
                }
                if (l_objSQLCnx != null)
                {
                    if (l_objSQLCnx.State == 1)
                    {
                        // Rolls back only when BeginTrans had returned a level, so nothing from a
                        // failed run is kept.
                        if (l_iLevelTransection > 0)
                        {
                            l_objSQLCnx.RollbackTrans();
                        }
                        l_objSQLCnx.Close();
                    }
                }
                BkStmtLog.WriteLogError(l_strError);
            }
            finally
            {
                if (l_objSQLCnx != null)
                {
                    if (l_objSQLCnx.State == 1)
                    {
                        l_objSQLCnx.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Picks one finished statement job (status 2) of the workgroup that has no DTSSTMTIMPRPT
        /// row yet and has IMPSTMT build its import report from the stored RESPONSE.
        /// m_dicoDematImpRpt records which thread took which job, and mutex IV is held through the
        /// whole run, report building included.
        /// </summary>
        public void DematImpReportStmt(string p_strWorkGroup, ref bool p_blnContinue)
        {
            p_blnContinue = false;
            ADODB.Connection l_objSQLCnx = new ADODB.Connection();
            ADODB.Command l_objSQLCmd = new ADODB.Command();
            object l_objInd = System.Type.Missing;
            ADODB.Recordset l_objSQLRs = null;
            short l_iCnxType = 2;
            UMAPIUser l_objUMAPIUser = null;
            string l_strResponse = "";
            string l_strStmt = "";
            string l_strIdJob = "";
            int l_iStmtInt = 0;
            int l_iStmtCont = 0;
            bool l_blnFlag = false;
            try
            {
                if (Debug)
                {
                    Console.WriteLine(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] DematImpReportStmt(1) Workgroup {" + p_strWorkGroup + "} Try to handle a job.");
                }
                l_objUMAPIUser = new UMAPILib.UMAPIUser();
                l_objUMAPIUser.Workgroup = p_strWorkGroup;
                l_objUMAPIUser.Code = StmtAsyncUser;
                l_blnFlag = ((Mutex)m_mutexHndTaskIV[p_strWorkGroup]).WaitOne();
                l_objSQLCnx.Open(l_objUMAPIUser.ActiveConnection, "", "", -1);
                if (((string)l_objSQLCnx.Properties["DBMS Name"].Value).StartsWith("Microsoft", true, null))
                {
                    l_iCnxType = 1;
                }
                l_objSQLCmd.ActiveConnection = l_objSQLCnx;
                // Oldest finished jobs first, excluding those already reported for the workgroup;
                // the loop below picks one of them.
                l_objSQLCmd.CommandText = @"SELECT RESPONSE,IDJOB,STMTINTEGRITY,STMTCONYINUITY FROM DTSSTMTJOB WHERE IDJOB NOT IN (SELECT IDJOB FROM DTSSTMTIMPRPT WHERE WORKGROUP = '" + p_strWorkGroup.Replace("'", "''") + @"') AND JOBSTATUS = 2 AND WORKGROUP = '" + p_strWorkGroup.Replace("'", "''") + "' ORDER BY DATECREA ASC";

                l_objSQLRs = l_objSQLCmd.Execute(out l_objInd, Type.Missing, -1);
                while (!l_objSQLRs.EOF)
                {
                    l_strResponse = l_objSQLRs["RESPONSE"];
                    l_strIdJob = l_objSQLRs["IDJOB"];
                    l_strIdJob = l_strIdJob.TrimEnd();
                    l_iStmtInt = (int)l_objSQLRs["STMTINTEGRITY"];
                    l_iStmtCont = (int)l_objSQLRs["STMTCONYINUITY"];
                    p_blnContinue = true;
                    // Looks for an existing claim on this job in the workgroup's claim list.
                    DematImpRpt l_objRslt = m_dicoDematImpRpt[p_strWorkGroup].Find(o => o.idjob == l_strIdJob);
                    if (l_objRslt == null)
                    {
                        // For a job not yet claimed, the thread's previous claim is dropped, a new
                        // one recorded and the loop stopped, so this job's response is processed.
                        l_objRslt = m_dicoDematImpRpt[p_strWorkGroup].Find(o => o.owner == Thread.CurrentThread.ManagedThreadId);
                        if (l_objRslt != null)
                        {
                            m_dicoDematImpRpt[p_strWorkGroup].Remove(l_objRslt);
                        }
                        DematImpRpt l_objNew = new DematImpRpt();
                        l_objNew.idjob = l_strIdJob;
                        l_objNew.owner = Thread.CurrentThread.ManagedThreadId;
                        m_dicoDematImpRpt[p_strWorkGroup].Add(l_objNew);
                        break;
                    }
                    else
                    {
                        // For a job already claimed, this thread's own claim is removed and the
                        // job skipped on this call. Example: a job that thread T took earlier and
                        // that still has no report row is skipped on T's next call, then becomes
                        // claimable again on the call after that.
                        if (l_objRslt.owner == Thread.CurrentThread.ManagedThreadId)
                        {
                            m_dicoDematImpRpt[p_strWorkGroup].Remove(l_objRslt);
                        }
                        l_strResponse = "";
                        // Clearing the response and the flag means a result set whose every row is
                        // skipped ends with nothing processed and p_blnContinue false.
                        p_blnContinue = false;
                    }
                    l_objSQLRs.MoveNext();
                }
                l_objSQLRs.Close();
                l_objSQLRs = null;

                if (!string.IsNullOrWhiteSpace(l_strResponse))
                {
                    IMPSTMT l_objImpStmt = new DTSBANKSTATEMENT.IMPSTMT();
                    l_objImpStmt.Debug = Debug;
                    l_objImpStmt.DsnFiType = l_iCnxType;
                    l_objImpStmt.DsnFi = l_objUMAPIUser.ActiveConnection;
                    // The RESPONSE written by ImportStmt is decoded and unzipped into a temp file
                    // passed to IMPSTMT along with the integrity and continuity flags read from
                    // the job row.
                    l_strStmt = JsonHelpers.UnzipInFile(Convert.FromBase64String(l_strResponse), l_strIdJob, "impresp", true);
                    l_objImpStmt.DematImpReportStmt(l_strStmt, l_strIdJob, p_strWorkGroup, l_iStmtInt, l_iStmtCont);
                }
                else
                {
                    if (Debug)
                    {
                        Console.WriteLine(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] DematImpReportStmt(3) Workgroup {" + p_strWorkGroup + "} There is no job available.");
                    }
                }
                if (l_blnFlag)
                {
                    ((Mutex)m_mutexHndTaskIV[p_strWorkGroup]).ReleaseMutex();
                }
                l_blnFlag = false;
            }
            catch (Exception ex)
            {
                if (l_blnFlag)
                {
                    ((Mutex)m_mutexHndTaskIV[p_strWorkGroup]).ReleaseMutex();
                }
                string l_strError = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] DematImpReportStmt(2) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + " " + ((ex.InnerException != null) ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                if (Debug)
                {
                    Console.WriteLine(l_strError);
                }
                BkStmtLog.WriteLogError(l_strError);
            }
            finally
            {
                if (l_objSQLCnx != null)
                {
                    if (l_objSQLCnx.State == 1)
                    {
                        l_objSQLCnx.Close();
                    }
                }
            }
        }

        // Add job export
        public void CreateRptJobStmt(string p_strWorkGroup, ref bool p_blnContinue)
        {
            // Queues one new report job for the workgroup: the first report that may run and has
            // no queued or running job (status 0 or 1) gets a DTSSTMTRPTJOB row with status 0 for
            // ExecRptJobStmt to pick up. p_blnContinue is true when a report was found, so the
            // caller can call again and queue the next one, since the new row now excludes this
            // report.
            p_blnContinue = false;
            ADODB.Connection l_objSQLCnx = new ADODB.Connection();
            ADODB.Command l_objSQLCmd = new ADODB.Command();
            object l_objInd = System.Type.Missing;
            ADODB.Recordset l_objSQLRs = null;
            UMAPIUser l_objUMAPIUser = null;
            int l_iRptID = 0;
            short l_iCnxType = 2;
            string l_strVpName = "";
            bool l_blnFlag = false;
            try
            {
                if (Debug)
                {
                    Console.WriteLine(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] CreateRptJobStmt(1) Workgroup {" + p_strWorkGroup + "} Try to handle a job.");
                }
                l_objUMAPIUser = new UMAPILib.UMAPIUser();
                l_objUMAPIUser.Workgroup = p_strWorkGroup;
                l_objUMAPIUser.Code = StmtAsyncUser;
                l_blnFlag = ((Mutex)m_mutexHndTaskIII[p_strWorkGroup]).WaitOne();
                l_objSQLCnx.Open(l_objUMAPIUser.ActiveConnection, "", "", -1);
                if (((string)l_objSQLCnx.Properties["DBMS Name"].Value).StartsWith("Microsoft", true, null))
                {
                    l_iCnxType = 1;
                }
                l_objSQLCmd.ActiveConnection = l_objSQLCnx;
                // Activate report with status report button
                string l_strActivate = "";
                // When the password policy flag ActivateBankreport is on, only reports with
                // RPTSTATUS 1 are considered.
                PasswordPolicyWeb l_objPPW = new PasswordPolicyWeb(l_objUMAPIUser);
                if (l_objPPW.ActivateBankreport)
                {
                    l_strActivate = " AND DTSREPORT.RPTSTATUS = 1";
                }

                // For type 1 connections the query adds TOP 1 and the dbo-qualified DTSCANRUNRPT
                // call; for type 2 it has neither, and only the first row is read in both cases.
                l_objSQLCmd.CommandText = @"SELECT " + ((l_iCnxType == 2) ? "" : "TOP 1") + @" DTSREPORT.RPTID, DTSREPORT.RPTVPNAME FROM DTSREPORT WHERE DTSREPORT.RPTID NOT IN (SELECT DTSSTMTRPTJOB.RPTID FROM DTSSTMTRPTJOB WHERE DTSSTMTRPTJOB.JOBSTATUS IN (0,1) AND DTSSTMTRPTJOB.WORKGROUP = '" + p_strWorkGroup.Replace("'", "''") + @"') " + ((l_iCnxType == 2) ? "AND DTSCANRUNRPT(DTSREPORT.RPTID) = 1" : "AND dbo.DTSCANRUNRPT(DTSREPORT.RPTID) = 1") + l_strActivate;
                l_objSQLRs = l_objSQLCmd.Execute(out l_objInd, Type.Missing, -1);
                if (!l_objSQLRs.EOF)
                {
                    l_iRptID = (int)l_objSQLRs["RPTID"];
                    l_strVpName = (string)l_objSQLRs["RPTVPNAME"];
                    p_blnContinue = true;
                }
                l_objSQLRs.Close();
                l_objSQLRs = null;

                if (l_iRptID > 0)
                {
                    // The new job id is a fresh upper-case GUID, the creation date comes from the
                    // database clock, and the report's product name is copied as VPNAME.
                    l_objSQLCmd.CommandText = @"INSERT INTO DTSSTMTRPTJOB (IDJOB,RPTID,JOBSTATUS,DATECREA,WORKGROUP,VPNAME) VALUES ('" + Guid.NewGuid().ToString().ToUpper() + @"'," + l_iRptID.ToString() + @",0,{fn now()},'" + p_strWorkGroup.Replace("'", "''") + @"','" + l_strVpName.Replace("'", "''") + @"')";
                    l_objSQLCmd.Execute(out l_objInd, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                }

                if (l_blnFlag)
                {
                    ((Mutex)m_mutexHndTaskIII[p_strWorkGroup]).ReleaseMutex();
                }
                l_blnFlag = false;
            }
            catch (Exception ex)
            {
                if (l_blnFlag)
                {
                    ((Mutex)m_mutexHndTaskIII[p_strWorkGroup]).ReleaseMutex();
                }
                string l_strError = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] CreateRptJobStmt(2) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + " " + ((ex.InnerException != null) ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                if (Debug)
                {
                    Console.WriteLine(l_strError);
                }
                BkStmtLog.WriteLogError(l_strError);
            }
            finally
            {
                if (l_objSQLCnx != null)
                {
                    if (l_objSQLCnx.State == 1)
                    {
                        l_objSQLCnx.Close();
                    }
                }
            }
        }

        // Get last job report
        public void ExecRptJobStmt(string p_strWorkGroup, ref bool p_blnContinue)
        {
            // Takes the oldest queued report job (status 0) of the workgroup, marks it running
            // with STARTJOB under mutex II, releases the mutex and runs the export with the
            // workgroup's BKEXPORT profile and catalog. The output file is stored base64-encoded
            // in RESPONSE with status 2, format and LCID, where ExecAvailableFileStmt and
            // ExecNotificationStmt later read it; failures store status 3.
            p_blnContinue = false;
            ADODB.Connection l_objSQLCnx = new ADODB.Connection();
            ADODB.Command l_objSQLCmd = new ADODB.Command();
            object l_objInd = System.Type.Missing;
            ADODB.Recordset l_objSQLRs = null;
            short l_iCnxType = 2;
            string l_strIdJob = "";
            string l_strRequest = "";
            int l_iRptID = 0;
            string l_strVpName = "";
            UMAPIUser l_objUMAPIUser = null;
            bool l_blnFlag = false;
            try
            {
                if (Debug)
                {
                    Console.WriteLine(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecRptJobStmt(1) Workgroup {" + p_strWorkGroup + "} Try to handle a job.");
                }
                l_objUMAPIUser = new UMAPILib.UMAPIUser();
                l_objUMAPIUser.Workgroup = p_strWorkGroup;
                l_objUMAPIUser.Code = StmtAsyncUser;
                l_blnFlag = ((Mutex)m_mutexHndTaskII[p_strWorkGroup]).WaitOne();
                l_objSQLCnx.Open(l_objUMAPIUser.ActiveConnection, "", "", -1);
                if (((string)l_objSQLCnx.Properties["DBMS Name"].Value).StartsWith("Microsoft", true, null))
                {
                    l_iCnxType = 1;
                }
                l_objSQLCmd.ActiveConnection = l_objSQLCnx;
                l_objSQLCmd.CommandText = @"SELECT IDJOB,REQUEST,RPTID,VPNAME FROM DTSSTMTRPTJOB WHERE JOBSTATUS = 0 AND WORKGROUP = '" + p_strWorkGroup.Replace("'", "''") + "' ORDER BY DATECREA ASC";
                l_objSQLRs = l_objSQLCmd.Execute(out l_objInd, Type.Missing, -1);
                if (!l_objSQLRs.EOF)
                {
                    // REQUEST and RPTID may be NULL; RPTID NULL becomes 0.
                    if (!System.Convert.IsDBNull(l_objSQLRs["REQUEST"]))
                    {
                        l_strRequest = (string)l_objSQLRs["REQUEST"];
                    }
                    l_strIdJob = ((string)l_objSQLRs["IDJOB"]).TrimEnd();
                    l_iRptID = (System.Convert.IsDBNull(l_objSQLRs["RPTID"])) ? 0 : (int)l_objSQLRs["RPTID"];
                    l_strVpName = ((string)l_objSQLRs["VPNAME"]).TrimEnd();
                    p_blnContinue = true;
                }
                l_objSQLRs.Close();
                l_objSQLRs = null;

                try
                {
                    if (!string.IsNullOrWhiteSpace(l_strIdJob))
                    {
                        // Status 1 and STARTJOB are set while the mutex is held, so the job cannot
                        // be taken twice; a failure is rethrown and handled by the outer catch.
                        l_objSQLCmd.CommandText = @"UPDATE DTSSTMTRPTJOB SET JOBSTATUS = 1 , STARTJOB = {fn now()} WHERE IDJOB = '" + l_strIdJob.Replace("'", "''") + @"'";
                        l_objSQLCmd.Execute(out l_objInd, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                    }
                }
                catch (Exception ex)
                {
                    string l_strError = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecRptJobStmt(3) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + " " + ((ex.InnerException != null) ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                    if (Debug)
                    {
                        Console.WriteLine(l_strError);
                    }
                    throw new Exception(l_strError);
                }

                // Released before the export runs so other workers can claim the next job
                // meanwhile.
                if (l_blnFlag)
                {
                    ((Mutex)m_mutexHndTaskII[p_strWorkGroup]).ReleaseMutex();
                }
                l_blnFlag = false;

                if (!string.IsNullOrEmpty(l_strIdJob) && l_objUMAPIUser != null)
                {
                    if (Debug)
                    {
                        Console.WriteLine(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecRptJobStmt(5) Workgroup {" + p_strWorkGroup + "} Job {" + l_strIdJob + "} was handled.");
                    }

                    string l_strTrace = "";
                    string l_strError = "";
                    string l_strRPTStmtFile = "";
                    int l_iFormat = 0;
                    int l_iLCID = 0;
                    int l_iLevelReportStatus = 0;
                    int l_iNbrDel = 0;
                    int l_iFormatTransport = 0;

                    try
                    {
                        //l_strRequest is mot use.
                        Hashtable l_objHT = new Hashtable(10);
                        // Base output path; the export appends an extension for some formats,
                        // handled below.
                        l_strRPTStmtFile = System.IO.Path.GetTempPath() + l_strIdJob + "_file.out";
                        l_objHT.Add("IDJOB", l_strIdJob);
                        l_objHT.Add("STMTOUTFILE", l_strRPTStmtFile);
                        l_objHT.Add("RPTID", l_iRptID);

                        IMPSTMT l_objStmt = new IMPSTMT();
                        l_objStmt.Debug = Debug;
                        l_objStmt.DsnFiType = l_iCnxType;
                        l_objStmt.DsnFi = l_objUMAPIUser.ActiveConnection;
                        l_objStmt.Product = l_strVpName;
                        // BKEXPORT (index 1 of m_arrListWidget) supplies profile and catalog. The
                        // export returns by reference the format, LCID, a report level, a
                        // deleted-row count and a transport value used to build the update.
                        l_objStmt.RunRptExpStmt(m_objNavXmlWidget, l_objUMAPIUser.IsOracleConnection(), m_dicWidgetInfo[p_strWorkGroup].DicoWidgetInfos[m_arrListWidget[1]].Profile, m_dicWidgetInfo[p_strWorkGroup].DicoWidgetInfos[m_arrListWidget[1]].InitCatalog, l_objHT, ref l_strTrace, ref l_strError, ref l_iFormat, ref l_iLCID, ref l_iLevelReportStatus, ref l_iNbrDel, ref l_iFormatTransport);
                        if (string.IsNullOrEmpty(l_strError))
                        {
                            string l_strResponse = "";
                            // Format 1 reads base.pdf, packs it into an archive with ZipInFile and
                            // stores that archive's bytes; when the file is missing, RESPONSE
                            // stays empty.
                            if (l_iFormat == 1)
                            {
                                l_strRPTStmtFile = l_strRPTStmtFile + ".pdf";
                                if (File.Exists(l_strRPTStmtFile))
                                {
                                    l_strResponse = Convert.ToBase64String(System.IO.File.ReadAllBytes(JsonHelpers.ZipInFile(new List<string> { l_strRPTStmtFile })));
                                }
                            }
                            else
                            {
                                // Format 11 reads base.xml and 12 base.csv; other formats read the
                                // base path itself.
                                if (l_iFormat == 11)
                                {
                                    l_strRPTStmtFile = l_strRPTStmtFile + ".xml";
                                }
                                if (l_iFormat == 12)
                                {
                                    l_strRPTStmtFile = l_strRPTStmtFile + ".csv";
                                }
                                if (File.Exists(l_strRPTStmtFile))
                                {
                                    // Format 24 stores the raw file bytes, which
                                    // ExecAvailableFileStmt and ExecNotificationStmt write back
                                    // without unzipping; other formats store zipped text.
                                    if (l_iFormat == 24)
                                    {
                                        l_strResponse = Convert.ToBase64String(System.IO.File.ReadAllBytes(l_strRPTStmtFile));
                                    }
                                    else
                                    {
                                        l_strResponse = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllText(l_strRPTStmtFile)));
                                    }
                                }
                                // Levels 201 to 204 write the deleted-row count to the account,
                                // intraday, operation and status audit logs respectively; other
                                // levels write nothing here.
                                if (l_iLevelReportStatus == 201)
                                {
                                    string l_strAuditWell = string.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtdel.NbrDelAcct", l_objUMAPIUser.GetAuditLanguageCulture()), l_iNbrDel);
                                    l_objUMAPIUser.StmtAccAudit.AddStmtaccInfoLog(l_strAuditWell);
                                }
                                else if (l_iLevelReportStatus == 202)
                                {
                                    string l_strAuditWell = string.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtdel.NbrDelRpt", l_objUMAPIUser.GetAuditLanguageCulture()), l_iNbrDel);
                                    l_objUMAPIUser.StmtIntraAudit.AddStmtintraInfoLog(l_strAuditWell);
                                }
                                else if (l_iLevelReportStatus == 203)
                                {
                                    string l_strAuditWell = string.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtdel.NbrDelNtf", l_objUMAPIUser.GetAuditLanguageCulture()), l_iNbrDel);
                                    l_objUMAPIUser.StmtOpeAudit.AddStmtopeInfoLog(l_strAuditWell);
                                }
                                else if (l_iLevelReportStatus == 204)
                                {
                                    string l_strAuditWell = string.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtdel.NbrDelSts", l_objUMAPIUser.GetAuditLanguageCulture()), l_iNbrDel);
                                    l_objUMAPIUser.StmtStatusAudit.AddStmtstatusInfoLog(l_strAuditWell);
                                }
                            }
                            l_objSQLCmd.CommandText = @"UPDATE DTSSTMTRPTJOB SET JOBSTATUS = 2, ENDJOB = {fn now()}, JOBTRACE = ?, RESPONSE = ?, RPTFORMAT = ?, RPTLCID = ? WHERE IDJOB = '" + l_strIdJob.Replace("'", "''") + @"'";
                            l_objSQLCmd.Parameters.Append(l_objSQLCmd.CreateParameter("JOBTRACE", DataTypeEnum.adLongVarChar, ParameterDirectionEnum.adParamInput, int.MaxValue, l_strTrace));
                            l_objSQLCmd.Parameters.Append(l_objSQLCmd.CreateParameter("RESPONSE", DataTypeEnum.adLongVarChar, ParameterDirectionEnum.adParamInput, int.MaxValue, l_strResponse));
                            // RPTFORMAT and RPTLCID are numeric parameters at positions 2 and 3 in
                            // append order, so their precision 5 and scale 0 are set by index
                            // before execution, allowing whole numbers up to 99999.
                            l_objSQLCmd.Parameters.Append(l_objSQLCmd.CreateParameter("RPTFORMAT", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, l_iFormat));
                            l_objSQLCmd.Parameters[2].NumericScale = 0;
                            l_objSQLCmd.Parameters[2].Precision = 5;
                            l_objSQLCmd.Parameters.Append(l_objSQLCmd.CreateParameter("RPTLCID", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, l_iLCID));
                            l_objSQLCmd.Parameters[3].NumericScale = 0;
                            l_objSQLCmd.Parameters[3].Precision = 5;
                            l_objSQLCmd.Execute(out l_objInd, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                            l_objSQLCmd.Parameters.Delete("JOBTRACE");
                            l_objSQLCmd.Parameters.Delete("RESPONSE");
                            l_objSQLCmd.Parameters.Delete("RPTFORMAT");
                            l_objSQLCmd.Parameters.Delete("RPTLCID");
                            string l_strAuditEnd = string.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtimp.EndTrtJob", l_objUMAPIUser.GetAuditLanguageCulture()), l_strIdJob + " - RptId(" + l_iRptID.ToString() + ")");
                            l_objUMAPIUser.StmtImpAudit.AddStmtimpInfoLog(l_strAuditEnd);
                        }
                        else
                        {
                            // On an export error the job still gets ENDJOB, trace, format and
                            // LCID, plus status 3 with the error text.
                            l_objSQLCmd.CommandText = @"UPDATE DTSSTMTRPTJOB SET JOBSTATUS = 3, ENDJOB = {fn now()}, JOBTRACE = ?, JOBERROR = ?, RPTFORMAT = ?, RPTLCID = ? WHERE IDJOB = '" + l_strIdJob.Replace("'", "''") + @"'";
                            l_objSQLCmd.Parameters.Append(l_objSQLCmd.CreateParameter("JOBTRACE", DataTypeEnum.adLongVarChar, ParameterDirectionEnum.adParamInput, int.MaxValue, l_strTrace));
                            l_objSQLCmd.Parameters.Append(l_objSQLCmd.CreateParameter("JOBERROR", DataTypeEnum.adLongVarChar, ParameterDirectionEnum.adParamInput, int.MaxValue, l_strError));
                            l_objSQLCmd.Parameters.Append(l_objSQLCmd.CreateParameter("RPTFORMAT", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, l_iFormat));
                            l_objSQLCmd.Parameters[2].NumericScale = 0;
                            l_objSQLCmd.Parameters[2].Precision = 5;
                            l_objSQLCmd.Parameters.Append(l_objSQLCmd.CreateParameter("RPTLCID", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, l_iLCID));
                            l_objSQLCmd.Parameters[3].NumericScale = 0;
                            l_objSQLCmd.Parameters[3].Precision = 5;
                            l_objSQLCmd.Execute(out l_objInd, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                            l_objSQLCmd.Parameters.Delete("JOBTRACE");
                            l_objSQLCmd.Parameters.Delete("JOBERROR");
                            l_objSQLCmd.Parameters.Delete("RPTFORMAT");
                            l_objSQLCmd.Parameters.Delete("RPTLCID");
                            string l_strAuditWell = string.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtimp.EndTrtJobWithError", l_objUMAPIUser.GetAuditLanguageCulture()), l_strIdJob + " - RptId(" + l_iRptID.ToString() + ")");
                            l_objUMAPIUser.StmtImpAudit.AddStmtimpErrorLog(l_strAuditWell);
                        }
                    }
                    catch (Exception ex)
                    {
                        string l_strError1 = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecRptJobStmt(4) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + " " + ((ex.InnerException != null) ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                        if (Debug)
                        {
                            Console.WriteLine(l_strError1);
                        }
                        throw new Exception(l_strError1);
                    }
                    finally
                    {
                        if (!Debug)
                        {
                            // Removes the output file at its final path, extension included,
                            // unless Debug is on.
                            if (File.Exists(l_strRPTStmtFile))
                            {
                                File.Delete(l_strRPTStmtFile);
                            }
                        }
                    }
                }
                else
                {
                    if (Debug)
                    {
                        Console.WriteLine(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecRptJobStmt(6) Workgroup {" + p_strWorkGroup + "} There is no job available.");
                    }
                }
            }
            catch (Exception ex)
            {
                if (l_blnFlag)
                {
                    ((Mutex)m_mutexHndTaskII[p_strWorkGroup]).ReleaseMutex();
                }
                string l_strError = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecRptJobStmt(2) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + " " + ((ex.InnerException != null) ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                if (Debug)
                {
                    Console.WriteLine(l_strError);
                }
                BkStmtLog.WriteLogError(l_strError);
                if (!string.IsNullOrEmpty(l_strIdJob))
                {
                    // Records the failure on the claimed job, with ENDJOB, through m_LogErrorRpt's
                    // own connection.
                    m_LogErrorRpt(l_strIdJob, l_strError, l_objUMAPIUser.ActiveConnection, 3);
                }
            }
            finally
            {
                if (l_objSQLCnx != null)
                {
                    if (l_objSQLCnx.State == 1)
                    {
                        l_objSQLCnx.Close();
                    }
                }
            }
        }
    }
}

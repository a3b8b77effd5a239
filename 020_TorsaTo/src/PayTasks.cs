/*
 * Runs background payment work per workgroup through ADODB: importing transaction files, building
 * remittances and pay files, sending files to external control providers, forwarding transaction
 * status changes and purging old rows. GetListOfWorkGroup must run first: it fills the
 * per-workgroup named mutexes and widget settings that task methods look up by workgroup name. Job
 * tasks claim one row per call by changing its status under the workgroup's mutex for that task,
 * then do the slow work and store a final or error status. Followed push events persist between
 * calls in a static per-thread dictionary guarded by m_objPushEventLock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.Web.Script.Serialization;
using System.Threading;
using System.Collections;
using ADODB;
using UMAPILib;
using Microsoft.Win32;
using System.Configuration;
using DTSPAYMENT;
using System.ComponentModel.DataAnnotations;
using System.IO;
using static TorsaTo.PAY;
using static TorsaTo.XRTSolutionServicesEventLogger;
using DORTAREN.PAYSECURITY;

namespace TorsaTo
{
    /// <summary>
    /// Configuration and per-workgroup state are static, so every instance shares them. An instance
    /// is needed only for the constructor's one-time registry read and for calling the instance
    /// task methods. The static configuration fields (widget model JSON, Debug, async user,
    /// send-file commands, flow mode and the provider mode and token tables) are read at each use,
    /// so changing them affects the next task call.
    /// </summary>
    public class PayTasks
    {
        /// <summary>
        /// default WidgetModel
        /// </summary>
        public static string DefaultWidgetModel = "";
        /// <summary>
        /// Mode debug
        ///     false : Normal (Default)
        ///     true : Debug
        /// </summary>
        public static bool Debug = false;
        /// <summary>
        /// Async user code for Create/Execute Pay batch
        /// </summary>
        public static string PayAsyncUser = "";
        /// <summary>
        /// mapping between the bank file formats and the task to be executed
        /// </summary>
        public static Hashtable HashSendFileCmd = new Hashtable(2);
        /// <summary>
        /// Payment flow mode (tow mode NONE or CLOUDPARTNER)
        /// </summary>
        public static string PayFlowMode = "NONE";
        /// <summary>
        /// Hash associe au Mode pour les transactions trustpair Valide par contrepartie
        /// </summary>
        public static Hashtable HashTrustpairMode = new Hashtable(2);
        /// <summary>
        /// Hash associe au Bearer Token pour les transactions trustpair Valide par contrepartie
        /// </summary>
        public static Hashtable HashTrustpairBearerToken = new Hashtable(2);
        /// <summary>
        /// Hash associe au Mode pour les transactions sisid
        /// </summary>
        public static Hashtable HashSisIdMode = new Hashtable(2);
        /// <summary>
        /// Hash associe au Bearer Token pour les transactions sisid
        /// </summary>
        public static Hashtable HashSisIdBearerToken = new Hashtable(2);
        /// <summary>
        /// Mutex Hdle for execute Create Pay Request
        /// </summary>
        private static Hashtable m_mutexHndTaskI = new Hashtable(50);
        /// <summary>
        /// Mutex Hdle for execute Execute Pay Request
        /// </summary>
        private static Hashtable m_mutexHndTaskII = new Hashtable(50);
        /// <summary>
        /// Mutex Hdle for execute Execute Valid
        /// </summary>
        private static Hashtable m_mutexHndTaskIII = new Hashtable(50);
        /// <summary>
        /// Mutex Hdle for execute Delete Pay Request
        /// </summary>
        private static Hashtable m_mutexHndTaskIV = new Hashtable(50);
        /// <summary>
        /// Mutex Hdle for execute Push Pay Request
        /// </summary>
        private static Hashtable m_mutexHndTaskVII = new Hashtable(50);
        /// <summary>
        /// Maps a workgroup name to the DBA connection string of that workgroup's data link named
        /// CS. It is filled only when PayFlowMode is CLOUDPARTNER, and CreatePayBatch reads it only
        /// in that mode, appending it after a colon to the flow mode it hands to IMP.
        /// </summary>
        private static Hashtable m_hashDbaString = new Hashtable(50);
        /// <summary>
        /// Set by the first constructor call and ending with a backslash, so file names such as
        /// impfield.xml and dtspay_exitspostgen.xml can be appended to it directly. It stays null
        /// until an instance has been created.
        /// </summary>
        private static string m_strInstallPath = null;
        /// <summary>
        /// Workgroup value read from the registry by the constructor. It is an empty string when
        /// the key or the value is missing, never null after construction, and ExecuteValidPay
        /// hands it to MANAGEFILE as TransportWorkgroup.
        /// </summary>
        private static string m_strTransportWorkgroup = null;
        /// <summary>
        /// Maps a managed thread id to the push events that thread follows across calls of
        /// PushPayEventStatus. An event stays in its thread's list until it ends or fails. The ids
        /// in every list are excluded from the next event query, so two threads do not adopt the
        /// same event.
        /// </summary>
        private static Dictionary<int, List<StatusPayPushEvent0>> m_dicPushEvent = new Dictionary<int, List<StatusPayPushEvent0>>();
        /// <summary>
        /// Lock shared by all threads that read or change m_dicPushEvent.
        /// </summary>
        private static readonly object m_objPushEventLock = new object();
        /// <summary>
        /// Passed unchanged to HISTORY.RelaunchPayJob for each job that RestartJob relaunches.
        /// Nothing in this class assigns it, so it holds whatever the caller set, or DateTime's
        /// default value if nothing did.
        /// </summary>
        public static DateTime DatetimeServiceStarted;
        /// <summary>
        /// Maps a workgroup name to the widget settings that GetListOfWorkGroup computes once for
        /// it. PushPayEventStatus reads the PAYSTATUS entry of this map to decide whether status
        /// changes are sent to the database procedure.
        /// </summary>
        private static Dictionary<string, WidgetInfo> m_dicWidgetInfo = new Dictionary<string, WidgetInfo>();
        /// <summary>
        /// Widget keys created for every workgroup in m_dicWidgetInfo. With a single entry here,
        /// each WidgetInfo holds only PAYSTATUS, each with the same profile and catalog.
        /// </summary>
        private static string[] m_arrListWidget = new string[] { "PAYSTATUS"  };
        /// <summary>
        /// Root folder handed to MANAGEFILE when ExecuteValidPay ends a workflow or cleans and ends
        /// it.
        /// </summary>
        public static string AfBkfileRoot = "";
        /// <summary>
        /// One element of the DefaultWidgetModel JSON array. JavaScriptSerializer fills these
        /// properties by matching names with the JSON keys, so renaming a property breaks the
        /// mapping.
        /// </summary>
        private class defaultwidgetmodel
        {
            /// <summary>
            /// Compared with the workgroup name by plain == equality, so it must match exactly,
            /// case included.
            /// </summary>
            public string tenant { get; set; }
            /// <summary>
            /// Becomes the widget Profile. SXA is the only value PushPayEventStatus acts on.
            /// </summary>
            public string model { get; set; }
            /// <summary>
            /// Used verbatim as the prefix of the procedure name in PushPayEventStatus. It must
            /// therefore already carry any quoting, for example [FIN].dbo.
            /// </summary>
            public string initcatalog { get; set; }
        }
        /// <summary>
        /// Root object of the DefaultWidgetModel JSON, holding the array under the key
        /// defaultwidgetmodel. If that key is absent the list stays null, the Find call on it
        /// throws, and GetListOfWorkGroup stops through its catch.
        /// </summary>
        private class WidgetDefaultModelList{
            public List<defaultwidgetmodel> defaultwidgetmodel { get; set; }
        }
        /// <summary>
        /// Settings of one widget: the profile code and the catalog prefix that GetListOfWorkGroup
        /// computed for the workgroup.
        /// </summary>
        private class WidgetInfos
        {
            public string Profile { get; set; }
            public string InitCatalog { get; set; }
        }
        /// <summary>
        /// Wraps the dictionary from widget name to WidgetInfos for one workgroup.
        /// </summary>
        private class WidgetInfo
        {
            public Dictionary<string, WidgetInfos> DicoWidgetInfos { get; set; }
        }

        /// <summary>
        /// Resolves the install path and the transport workgroup from HKLM the first time an
        /// instance is built. Later instances find both static fields already set and skip the
        /// registry entirely.
        /// </summary>
        public PayTasks()
        {
            if (m_strInstallPath == null)
            {
                String l_strInstallPath = "";
                // When the key is missing, the path stays an empty string and nothing is read from
                // the registry.
                RegistryKey l_localKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\XRT\Common");
                if (l_localKey != null)
                {
                    l_strInstallPath = (string)l_localKey.GetValue("INSTALLPATH");
                    l_localKey.Close();
                }

                // Adds a trailing backslash when the last character is not one. For example C:\App
                // becomes C:\App\, while C:\App\ is left as it is.
                if (String.Compare(l_strInstallPath.Substring(l_strInstallPath.Length - 1, 1), @"\") != 0)
                {
                    l_strInstallPath = l_strInstallPath + @"\";
                }

                m_strInstallPath = l_strInstallPath;

            }

            if (m_strTransportWorkgroup == null)
            {
                string l_strRegBCP_Setting = @"SOFTWARE\XRT\BCP\Setting";
                string l_strValueWorkgroup = "";

                // The key is opened read-only. A missing key or a missing Workgroup value leaves
                // an empty string rather than null, so this block runs only once per process.
                RegistryKey l_rkSetting = Registry.LocalMachine.OpenSubKey(l_strRegBCP_Setting, false);
                if (l_rkSetting != null)
                {
                    object l_strWorkgroup = l_rkSetting.GetValue("Workgroup");
                    if (l_strWorkgroup != null)
                    {
                        l_strValueWorkgroup = l_strWorkgroup.ToString();
                    }

                    l_rkSetting.Close(); l_rkSetting.Dispose();
                }
                m_strTransportWorkgroup = l_strValueWorkgroup;
            }



        }
        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal, for example it's
        /// becomes it''s. Null gives an empty string, so callers can pass fields that may be
        /// missing.
        /// </summary>
        private static string m_EscapeSql(string p_strValue)
        {
            return p_strValue == null ? "" : p_strValue.Replace("'", "''");
        }
        /// <summary>
        /// Marks one push event finished with status 2 and the database's current time. It opens
        /// its own short-lived connection, so it is independent of the caller's command and of any
        /// transaction open there.
        /// </summary>
        private void m_EndPushEvent(long p_lngIdEvt,string p_strConn)
        {
            ADODB.Connection l_Conn = new Connection();
            ADODB.Command l_cmdActiveCmd = new ADODB.Command();
            object l_RecordsAffected = Type.Missing;
            l_Conn.Open(p_strConn, "", "", -1);
            l_cmdActiveCmd.ActiveConnection = l_Conn;
            l_cmdActiveCmd.CommandText = "UPDATE DTSPUSHEVT SET STATUSEVT = 2, ENDDATEEVT = {fn now()} WHERE IDEVT = " + p_lngIdEvt.ToString();
            object Options = Type.Missing;
            l_cmdActiveCmd.Execute(out l_RecordsAffected,ref Options, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            l_Conn.Close();
            l_Conn = null;
        }
        /// <summary>
        /// Writes an error text and the given status on a push event through its own connection.
        /// The text goes in as a long-text parameter sized Int32.MaxValue, so stack traces and
        /// quotes need no escaping. Every call in PushPayEventStatus passes status 3.
        /// </summary>
        private void m_LogErrorPushEvent(long p_lngIdEvt, string p_strError, string p_strConn,int p_iJobStatus)
        {
            ADODB.Connection l_Conn = new Connection();
            ADODB.Command l_cmdActiveCmd = new ADODB.Command();
            object l_RecordsAffected = Type.Missing;
            l_Conn.Open(p_strConn, "", "", -1);
            l_cmdActiveCmd.ActiveConnection = l_Conn;
            l_cmdActiveCmd.CommandText = "UPDATE DTSPUSHEVT SET ERROREVT = ?, STATUSEVT = " + p_iJobStatus.ToString() + ", ENDDATEEVT = {fn now()} WHERE IDEVT = " + p_lngIdEvt.ToString();
            l_cmdActiveCmd.Parameters.Append(l_cmdActiveCmd.CreateParameter("ERROREVT", DataTypeEnum.adLongVarChar, ParameterDirectionEnum.adParamInput, Int32.MaxValue, p_strError));
            l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            l_cmdActiveCmd.Parameters.Delete("ERROREVT");
            l_cmdActiveCmd = null;
            l_Conn.Close();
            l_Conn = null;
        }
        /// <summary>
        /// Same pattern for payment jobs: the message goes to JOBERROR as a parameter and JOBSTATUS
        /// takes the given value. CreatePayBatch passes 3 and ExecutePayBatch passes 13. A database
        /// error here is not caught, so it leaves the calling task's catch block and propagates to
        /// that task's caller.
        /// </summary>
        private void m_LogError(string p_strIdJob, string p_strError, string p_strConn,int p_iJobStatus)
        {
            ADODB.Connection l_Conn = new Connection();
            ADODB.Command l_cmdActiveCmd = new ADODB.Command();

            object l_RecordsAffected = Type.Missing;

            l_Conn.Open(p_strConn, "", "", -1);

            l_cmdActiveCmd.ActiveConnection = l_Conn;
            l_cmdActiveCmd.CommandText = "UPDATE DTSPAYJOB SET JOBERROR = ?, JOBSTATUS = " + p_iJobStatus.ToString() + " WHERE IDJOB = '" + p_strIdJob + "'";
            l_cmdActiveCmd.Parameters.Append(l_cmdActiveCmd.CreateParameter("JOBERROR", DataTypeEnum.adLongVarChar, ParameterDirectionEnum.adParamInput, Int32.MaxValue, p_strError));
            l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            l_cmdActiveCmd.Parameters.Delete("JOBERROR");
            l_cmdActiveCmd = null;
            l_Conn.Close();
            l_Conn = null;

        }

        /// <summary>
        /// Records a failed control job in one transaction: the job error and status, status 3 on
        /// the execution row of the job's file and on the job's history row, then status 19 on the
        /// bank file once every task of the file's procedure has a finished history row. Errors
        /// here are rolled back and only logged, never rethrown.
        /// </summary>
        private void m_LogErrorAf(string p_strIdJob, string p_strError, string p_strConn,int p_iJobStatus)
        {
            ADODB.Connection l_Conn = new Connection();
            int l_iTransaction = 0;

            ADODB.Command l_cmdActiveCmd = new ADODB.Command();
            ADODB.Recordset l_rstDtsAfBanksListCtrl = null;
            object l_RecordsAffected = Type.Missing;

            l_Conn.Open(p_strConn, "", "", -1);
            l_cmdActiveCmd.ActiveConnection = l_Conn;

            try
            {

                // BeginTrans returns the nesting level, which is non-zero once a transaction is
                // open. The catch block relies on this value to decide whether a rollback is
                // needed.
                l_iTransaction = l_Conn.BeginTrans();

                l_cmdActiveCmd.CommandText = "UPDATE DTSAFJOB SET JOBERROR = ?, JOBSTATUS = " + p_iJobStatus.ToString() + " WHERE IDJOB = '" + p_strIdJob + "'";
                l_cmdActiveCmd.Parameters.Append(l_cmdActiveCmd.CreateParameter("JOBERROR", DataTypeEnum.adLongVarChar, ParameterDirectionEnum.adParamInput, Int32.MaxValue, p_strError));
                l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                l_cmdActiveCmd.Parameters.Delete("JOBERROR");

                // The job's FILE_ID is found through its history row, so the execution row, the
                // history rows and the bank file all refer to the same file.
                l_cmdActiveCmd.CommandText = "UPDATE DTSAFPROC_EXEC SET STATUS = 3 WHERE FILE_ID = (SELECT FILE_ID FROM DTSAFPROC_EXEC_HST WHERE IDJOB = '" + p_strIdJob + "')";
                l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                l_cmdActiveCmd.CommandText = "UPDATE DTSAFPROC_EXEC_HST SET DATE_END = {fn now()}, STATUS = 3 WHERE IDJOB = '" + p_strIdJob + "'";
                l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                // CNT is 1 when the procedure's task count equals the number of this file's
                // history rows in status 2 or 3, and 0 otherwise. For example, a procedure with 3
                // tasks whose history rows are 2, 2 and the 3 just written gives 3 = 3, so CNT is
                // 1.
                l_cmdActiveCmd.CommandText = @"SELECT COUNT(*) AS CNT FROM
                                        (SELECT COUNT(*) AS NBTASK FROM DTSPAYPROC_TASK WHERE DTSPAYPROC_TASK.IDPROC = (SELECT IDPROC FROM DTSAFPROC_EXEC WHERE FILE_ID = (SELECT FILE_ID FROM DTSAFPROC_EXEC_HST WHERE IDJOB = '" + p_strIdJob + @"'))) T1
                                        ,(SELECT COUNT(*) AS NBREXECTASK FROM DTSAFPROC_EXEC_HST WHERE STATUS IN (2,3) AND FILE_ID = (SELECT FILE_ID FROM DTSAFPROC_EXEC_HST WHERE IDJOB = '" + p_strIdJob + @"')) T2 WHERE T1.NBTASK = T2.NBREXECTASK";
                l_rstDtsAfBanksListCtrl = l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdText);
                int l_iCheckNBTACheckEndPlannedTap = (int)l_rstDtsAfBanksListCtrl["CNT"];
                l_rstDtsAfBanksListCtrl.Close();
                l_rstDtsAfBanksListCtrl = null;

                // Only a file with every task finished moves to status 19. Otherwise the bank file
                // keeps its current status.
                if (l_iCheckNBTACheckEndPlannedTap == 1)
                {
                    l_cmdActiveCmd.CommandText = "UPDATE DTSAFBANKFILE SET STATUS = 19, STATUS_DATE = {fn now()}  WHERE FILE_ID = (SELECT FILE_ID FROM DTSAFPROC_EXEC_HST WHERE IDJOB = '" + p_strIdJob + "')";
                    l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                }
                l_cmdActiveCmd = null;

                l_Conn.CommitTrans();

                // Cleared right after the commit, so the catch block does not try to roll back a
                // transaction that is already committed.
                l_iTransaction = 0;

                l_Conn.Close();
                l_Conn = null;

            }
            catch (Exception ex)
            {
                // Rolls back only while a transaction is still open, then closes the connection,
                // so the finally block finds it already closed.
                if (l_Conn != null && l_Conn.State == (int)ObjectStateEnum.adStateOpen)
                {
                    if (l_iTransaction != 0) l_Conn.RollbackTrans();
                    l_Conn.Close();
                }
                string l_strErrMsg = "[LogErrorAf: HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]";
                PayLog.WriteLogError(l_strErrMsg);
            }
            finally
            {
                if (l_Conn != null && l_Conn.State == (int)ObjectStateEnum.adStateOpen)
                {
                    l_Conn.Close();
                }

            }
        }
        /// <summary>
        /// Builds the workgroup list from the remote data-link service and prepares the state each
        /// workgroup needs: five named mutexes, the CLOUDPARTNER DBA connection string and the
        /// widget profile. A workgroup whose bracketed name appears in p_strPayWorkGrpException is
        /// skipped entirely; for example [WG2][WG3] excludes WG2 and WG3. Errors are only printed
        /// in Debug mode, so a failure part-way leaves earlier workgroups registered and the rest
        /// missing.
        /// </summary>
        public static void GetListOfWorkGroup(ref List<string> p_oWkGrp, string p_strPayWorkGrpException)
        {
            remoteclient.IXDLOCOM l_RemoteXDLO;
            // Liste des Workgroups
			remoteclient.IDataLinksGroups l_DataLinksGroups;
			// Nombre de Workgroups dans la liste
			int l_iCount;
            int l_i;
            string l_strDBA;
            string l_strInitCatalog;
            string l_strProfile;

            try
            {
                if (Debug) Console.WriteLine("Start GetListOfWorkGroup For Payment.");

                l_RemoteXDLO = new remoteclient.CDComXDLO().GetRemoteXDLO();
				l_DataLinksGroups = l_RemoteXDLO.GetDLGroups();
				l_iCount = l_DataLinksGroups.Count;

                // The groups collection is 1-based, hence the l_i + 1 index. l_i itself is
                // zero-based and numbers the mutexes.
                for (l_i = 0; l_i < l_iCount; l_i++)
                {
                    // Contains is a case-sensitive substring test on the name wrapped in brackets,
                    // so the brackets keep WG1 from also matching WG10.
                    if (!p_strPayWorkGrpException.Contains("[" + l_DataLinksGroups[l_i + 1].Name + "]"))
                    {
                        if (Debug) Console.WriteLine("-->" + l_DataLinksGroups[l_i + 1].Name);
                        p_oWkGrp.Add(l_DataLinksGroups[l_i + 1].Name);

                        // Mutex names use the loop position, not the workgroup name; for example,
                        // the third group gets DTSPAY_MUTEX_T1_2. Hashtable.Add throws when the
                        // name is already a key, so a second call for the same workgroups stops at
                        // the first Add and the catch ends the scan.
                        m_mutexHndTaskI.Add(l_DataLinksGroups[l_i + 1].Name, new Mutex(false, "DTSPAY_MUTEX_T1_" + l_i));
                        m_mutexHndTaskII.Add(l_DataLinksGroups[l_i + 1].Name, new Mutex(false, "DTSPAY_MUTEX_T2_" + l_i));
                        m_mutexHndTaskIII.Add(l_DataLinksGroups[l_i + 1].Name, new Mutex(false, "DTSPAY_MUTEX_T3_" + l_i));
                        m_mutexHndTaskIV.Add(l_DataLinksGroups[l_i + 1].Name, new Mutex(false, "DTSPAY_MUTEX_T4_" + l_i));
                        m_mutexHndTaskVII.Add(l_DataLinksGroups[l_i + 1].Name, new Mutex(false, "DTSPAY_MUTEX_T7_" + l_i));
                        if (PayFlowMode == "CLOUDPARTNER")
                        {
                            // Stores the DBA connection string of the data link named CS, and only
                            // in CLOUDPARTNER mode. CreatePayBatch later appends it to the flow
                            // mode handed to IMP.
                            m_hashDbaString.Add(l_DataLinksGroups[l_i + 1].Name, l_DataLinksGroups[l_i + 1].GetDataLinks().Find("CS").GetConnStrDBA());
                        }
                        // get informations for widget
                        if (!(m_dicWidgetInfo.ContainsKey(l_DataLinksGroups[l_i + 1].Name)))
                        {
                            // Starting values are an empty catalog and the profile SELFWORKING.
                            // They stay when no rule below replaces them, including when the
                            // workgroup has no data links at all.
                            l_strInitCatalog = "";
                            // Default value for Spendview Sme
                            l_strProfile = "SELFWORKING";
                            // get data link for workgroup
                            remoteclient.IDataLinks l_dataLinks = l_RemoteXDLO.GetDLGroups().Find(l_DataLinksGroups[l_i + 1].Name).GetDataLinks();
                            // Spendview sme or only one datalink can not be changed
                            if (l_dataLinks.Count > 2 || l_dataLinks.Count == 1)
                            {
                                // get application type
                                if (!String.IsNullOrWhiteSpace(DefaultWidgetModel))
                                {
                                    // With exactly one data link or more than two, only a tenant
                                    // entry in DefaultWidgetModel can change the profile. The JSON
                                    // is parsed again for every workgroup, and a tenant with no
                                    // entry keeps the starting values.
                                    JavaScriptSerializer l_jseScriptSearch = new JavaScriptSerializer();
                                    defaultwidgetmodel l_defaultwidgetmodel = l_jseScriptSearch.Deserialize<WidgetDefaultModelList>(DefaultWidgetModel).defaultwidgetmodel.Find(s => s.tenant == l_DataLinksGroups[l_i + 1].Name);
                                    if (l_defaultwidgetmodel != null)
                                    {
                                        l_strInitCatalog = l_defaultwidgetmodel.initcatalog;
                                        l_strProfile = l_defaultwidgetmodel.model;
                                    }
                                }
                            }
                            // spendview controles only 
                            else if (l_dataLinks.Count == 2)
                            {
                                // l_isFind stays true when no tenant entry matched. That sends the
                                // two-link case on to the data-link probe below.
                                bool l_isFind = true;
                                if (!String.IsNullOrWhiteSpace(DefaultWidgetModel))
                                {
                                    JavaScriptSerializer l_jseScriptSearch = new JavaScriptSerializer();
                                    defaultwidgetmodel l_defaultwidgetmodel = l_jseScriptSearch.Deserialize<WidgetDefaultModelList>(DefaultWidgetModel).defaultwidgetmodel.Find(s => s.tenant == l_DataLinksGroups[l_i + 1].Name);
                                    if (l_defaultwidgetmodel != null)
                                    {
                                        l_isFind = false;
                                        l_strInitCatalog = l_defaultwidgetmodel.initcatalog;
                                        l_strProfile = l_defaultwidgetmodel.model;
                                    }
                                }
                                if (l_isFind == true)
                                {
                                    // Maps a data-link name to the widget profile it implies.
                                    // l_arrClientProfile sets the probing order and the first link
                                    // found wins, so a workgroup with both NEXT and BCP links gets
                                    // SXA.
                                    Dictionary<string, string> l_HashProfileControle = new Dictionary<string, string>();
                                    l_HashProfileControle.Add("P5", "SXBE");
                                    l_HashProfileControle.Add("NEXT", "SXA");
                                    l_HashProfileControle.Add("BCP", "FRPCOM");
                                    l_HashProfileControle.Add("PDS", "FRPSIGN");
                                    l_HashProfileControle.Add("U2", "FRPTREASURY");
                                    l_HashProfileControle.Add("NFS", "NFS");
                                    l_HashProfileControle.Add("DWH", "DWH");
                                    string[] l_arrClientProfile = new string[] { "P5", "NEXT", "BCP", "PDS", "U2" , "NFS", "DWH"};
                                    for (int l_iprofileIndex = 0; l_iprofileIndex < l_arrClientProfile.Length; l_iprofileIndex++)
                                    {
                                        remoteclient.IDataLink l_datalink = l_dataLinks.Find(l_arrClientProfile[l_iprofileIndex]);
                                        // A link counts only if it exists and its Guid is not an
                                        // empty string.
                                        if (l_datalink != null && l_datalink.Guid != "")
                                        {
                                            // A provider name containing ORA, in any case, gets
                                            // the catalog in double quotes, for example "FIN". Any
                                            // other provider gets [FIN].dbo. The result is later
                                            // put in front of the procedure name unchanged.
                                            if (l_datalink.Provider.IndexOf("ORA", StringComparison.InvariantCultureIgnoreCase) != -1)
                                            {
                                                l_strInitCatalog = "\"" + l_datalink.InitCatalog + "\"";
                                            }
                                            else
                                            {
                                                l_strInitCatalog = "[" + l_datalink.InitCatalog + "].dbo";
                                            }
                                            l_strProfile = l_HashProfileControle[l_arrClientProfile[l_iprofileIndex]].ToString();
                                            break;
                                        }
                                    }
                                }
                            }
                            // Every widget listed in m_arrListWidget receives the same profile and
                            // catalog.
                            Dictionary<string, WidgetInfos> l_dic = new Dictionary<string, WidgetInfos>();
                            for (int l_iWidget = 0; l_iWidget < m_arrListWidget.Length; l_iWidget++)
                            {
                                WidgetInfos l_oWidgetInfos = new WidgetInfos();
                                l_oWidgetInfos.Profile = l_strProfile;
                                l_oWidgetInfos.InitCatalog = l_strInitCatalog;
                                l_dic.Add(m_arrListWidget[l_iWidget], l_oWidgetInfos);
                            }

                            WidgetInfo l_oWidgetInfo = new WidgetInfo();
                            l_oWidgetInfo.DicoWidgetInfos = l_dic;
                            // Stored under the workgroup name. PushPayEventStatus later indexes
                            // this map by the same name.
                            m_dicWidgetInfo.Add(l_DataLinksGroups[l_i + 1].Name, l_oWidgetInfo);
                        }
                    }
                }
				l_RemoteXDLO.CloseSession();
                if (Debug) Console.WriteLine("End GetListOfWorkGroup For Payment.");
            }
            catch (Exception ex)
            {
                if (Debug) Console.WriteLine("GetListOfWorkGroup error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }
        }

        /// <summary>
        /// Resets payment jobs that an earlier run left in progress. Status 1 becomes the error
        /// status 3 and status 11 becomes 13, both with a restart message in JOBERROR. The updates
        /// have no workgroup filter, so they cover every matching row reachable through this
        /// workgroup's connection. Failures are logged and not rethrown.
        /// </summary>
        public static void InitializePayJob(string p_strWorkGroup)
        {
            ADODB.Connection l_Conn = new Connection();
            ADODB.Command l_cmdActiveCmd = new ADODB.Command();
            object l_RecordsAffected = Type.Missing;
            
            UMAPIUser l_oConnection = null;

            try
            {
                if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] InitializePayJob(1) Workgroup {" + p_strWorkGroup + "} Try to handle a job.");
                l_oConnection = new UMAPIUser();
                l_oConnection.Workgroup = p_strWorkGroup;
                l_oConnection.Code = PayAsyncUser;

                // Like every task here, the connection is opened from UMAPIUser.ActiveConnection
                // only after Workgroup and Code are set.
                l_Conn.Open(l_oConnection.ActiveConnection, "", "", -1);

                l_cmdActiveCmd.ActiveConnection = l_Conn;
                
                // les JobsStatus 1 et 11 sont pour jettés
                l_cmdActiveCmd.CommandText = "UPDATE DTSPAYJOB SET JOBSTATUS = 3, JOBERROR = 'Error because Sage XRT Solutions Common Functional Service was restarted' WHERE JOBSTATUS = 1";
                l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                // JobsStatus 13 pour relance
                l_cmdActiveCmd.CommandText = "UPDATE DTSPAYJOB SET JOBSTATUS = 13, JOBERROR = 'Error because Sage XRT Solutions Common Functional Service was restarted' WHERE JOBSTATUS = 11";
                l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                return;
            }
            catch (Exception ex)
            {
                string l_strMsgToLog = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] InitializePayJob(2) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                if (Debug) Console.WriteLine(l_strMsgToLog);
                PayLog.WriteLogError(l_strMsgToLog);
            }
            finally
            {

                if (l_Conn != null && l_Conn.State == (int)ObjectStateEnum.adStateOpen)
                {
                    l_Conn.Close();
                }
            }

        }
        /// <summary>
        /// Imports the oldest pending payment job (status 0) of the workgroup. It marks the job 1,
        /// unpacks its file, converts it to XML if needed, splits it by payment type, stores each
        /// part through IMP, and compares the stored count with NBRTRN before setting status 10.
        /// The workgroup's first mutex is held for the whole run, so one import runs at a time per
        /// workgroup. A failure after the job is picked leaves status 3 with the message in
        /// JOBERROR.
        /// </summary>
        public void CreatePayBatch(string p_strWorkGroup, ref bool p_blnContinue)
        {
            // p_blnContinue becomes true only when a job row was found, whether or not its import
            // then succeeds.
            p_blnContinue = false;
            ADODB.Connection l_Conn = new Connection();

			ADODB.Command l_cmdActiveCmd = new ADODB.Command();
			object l_RecordsAffected = Type.Missing;
            ADODB.Recordset l_rstDtsPayJob = null;
            // Defaults to Oracle and switches to SQL Server when the connection's DBMS Name starts
            // with Microsoft, ignoring case. The value is passed to APRUN and to each IMP.
            short l_iDsnFiType = (short)DATA_BASE_TYPE.ORACLE;
			string l_strIdJob = "";
			string l_strRequest = "";
			string l_strVpName = "";
            UMAPIUser l_oConnection = null;
            Boolean l_bLocked = false;
            int l_iNbTrn = 0;

            try
            {
                if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] CreatePayBatch(1) Workgroup {" + p_strWorkGroup + "} Try to handle a job.");
                l_oConnection = new UMAPIUser();

                l_oConnection.Workgroup = p_strWorkGroup;
                l_oConnection.Code = PayAsyncUser;

                // WaitOne without a timeout blocks until this process, or another process holding
                // a mutex of the same name, releases it. Indexing a workgroup that
                // GetListOfWorkGroup did not register yields null, and the call throws into the
                // outer catch.
                l_bLocked = ((Mutex)m_mutexHndTaskI[p_strWorkGroup]).WaitOne();

                l_Conn.Open(l_oConnection.ActiveConnection, "", "", -1);

                if (l_Conn.Properties["DBMS Name"].Value.StartsWith("Microsoft", true, null))
                {
                    l_iDsnFiType = (short)DATA_BASE_TYPE.SQLSERVER;
                }

                l_cmdActiveCmd.ActiveConnection = l_Conn;
                // Only the first row is used, so jobs are taken oldest DATECREA first.
                l_cmdActiveCmd.CommandText = "SELECT IDJOB,REQUEST,NBRTRN,VPNAME FROM DTSPAYJOB WHERE JOBSTATUS = 0 AND WORKGROUP = '" + p_strWorkGroup + "' ORDER BY DATECREA ASC";
                object Options = Type.Missing;
                l_rstDtsPayJob = l_cmdActiveCmd.Execute(out l_RecordsAffected, Options);
                if (!l_rstDtsPayJob.EOF)
                {
                    l_strRequest = (string)l_rstDtsPayJob["REQUEST"];
                    // Trailing spaces are trimmed from IDJOB and VPNAME because both are reused
                    // inside SQL literals and as hashtable keys.
                    l_strIdJob = ((string)l_rstDtsPayJob["IDJOB"]).TrimEnd();
                    l_iNbTrn = (int)l_rstDtsPayJob["NBRTRN"];
                    l_strVpName = ((string)l_rstDtsPayJob["VPNAME"]).TrimEnd();
                    p_blnContinue = true;
                }
                l_rstDtsPayJob.Close();
                l_rstDtsPayJob = null;
                
                try
                {

                    if (!string.IsNullOrWhiteSpace(l_strIdJob))
                    {
                        // Moving the job to status 1 before the slow import stops the next call,
                        // which looks only at status 0, from taking the same job. InitializePayJob
                        // turns a leftover status 1 into 3.
                        l_cmdActiveCmd.CommandText = "UPDATE DTSPAYJOB SET JOBSTATUS = 1 WHERE IDJOB = '" + l_strIdJob + "'";
                        l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                    }
                }
                catch (Exception ex)
                {
                    string l_strErrMsg = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] CreatePayBatch(3) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                    if (Debug) Console.WriteLine(l_strErrMsg);
                    throw new Exception(l_strErrMsg);
                }

                // Without a job id nothing else runs; the mutex is released and the method returns
                // with p_blnContinue false.
                if (!String.IsNullOrEmpty(l_strIdJob) && l_oConnection != null)
                {
                    if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] CreatePayBatch(5) Workgroup {" + p_strWorkGroup + "} Job {" + l_strIdJob + "} was handled.");


                    string l_strPath = "";
                    string l_strFileName = "";
                    try
                    {
                        APRUN l_APRUN = new APRUN();
                        PayPostTrnReq l_PayPostTrnReq = new JavaScriptSerializer() { MaxJsonLength = Int32.MaxValue }.Deserialize<PayPostTrnReq>(l_strRequest);
                        // The request's file field is decoded from Base64 and passed to
                        // JsonHelpers.UnzipInFile with the job id and the in tag. The path it
                        // returns is the input for both branches below and is deleted at the end
                        // unless Debug is set.
                        string l_strFilePath = JsonHelpers.UnzipInFile(System.Convert.FromBase64String(l_PayPostTrnReq.file), l_strIdJob, "in", true);
                        l_APRUN.EntityName = l_PayPostTrnReq.origin;
                        l_APRUN.DsnFiType = l_iDsnFiType;
                        l_APRUN.DsnFi = l_oConnection.ActiveConnection;
                        l_APRUN.UserName = l_oConnection.Code;
                        // XML input is copied to <temp folder><idjob>_file.xml. Any other format
                        // goes through RunJsonToXml, which fills both the folder and the file name
                        // through its ref arguments. Either way, l_strPath and l_strFileName feed
                        // SplitXmlFile. File.Copy does not overwrite, so a copy left by an earlier
                        // run of the same job id makes it throw.
                        if (l_PayPostTrnReq.fileformat== "XML")
                        {   //XML
                            l_strPath = Path.GetTempPath();
                            l_strFileName = Path.GetTempPath() + l_strIdJob +"_file.xml";
                            File.Copy(l_strFilePath, l_strFileName);
                        }
                        else
                        {
                            l_APRUN.RunJsonToXml(l_strIdJob, l_strFilePath, ref l_strPath, ref l_strFileName);
                        }
                        // SplitXmlFile returns the paths of the split files joined by '?'. Each
                        // path carries its payment type code in square brackets, which the loop
                        // below reads.
                        string l_strFileNames = l_APRUN.SplitXmlFile(l_strPath, l_strFileName, l_strIdJob,"NNNN", "");
                        l_APRUN = null;

                        string[] l_arrstrFileNames = l_strFileNames.Split(new char[] { '?' });
                        int l_iTotalInsertTrn = 0;
                        for ( int k = 0; k < l_arrstrFileNames.Length;k++)
                        {
                            int l_iNbInsertTrn = 0;
                            // The two-letter code between the first '[' and the first ']' selects
                            // the import type; for example, a path containing [DO] gives vdom. A
                            // path with no brackets makes Substring throw, and an unknown code
                            // throws PAYMENT TYPE UNKNOWN. Either way the whole job fails with
                            // status 3.
                            int l_iPos = l_arrstrFileNames[k].IndexOf('[');
                            string l_strImpType= l_arrstrFileNames[k].Substring(l_iPos + 1, l_arrstrFileNames[k].IndexOf(']') - l_iPos - 1);
                            if (String.Compare(l_strImpType, "FT")==0)
                            {
                                l_strImpType = "vts";
                            }
                            else if (String.Compare(l_strImpType, "DO") ==0)
                            {
                                l_strImpType = "vdom";
                            }
                            else if (String.Compare(l_strImpType, "IN") == 0)
                            {
                                l_strImpType = "vint";
                            }
                            else if (String.Compare(l_strImpType, "CO") == 0)
                            {
                                l_strImpType = "vcom";
                            }
                            else if (String.Compare(l_strImpType, "CH") == 0)
                            {
                                l_strImpType = "chq";
                            }
                            else if (String.Compare(l_strImpType, "PR") == 0)
                            {
                                l_strImpType = "prelev";
                            }
                            else if (String.Compare(l_strImpType, "OP") == 0)
                            {
                                l_strImpType = "op";
                            }
                            else
                            {
                                throw new Exception("PAYMENT TYPE UNKNOWN.");
                            }

                            // A new IMP is built for each split file with the same connection
                            // settings, so nothing carries over between payment types.
                            IMP l_imp = new IMP();
                            l_imp.EntityName = l_PayPostTrnReq.origin;
                            l_imp.DsnFiType = l_iDsnFiType;
                            l_imp.DsnFi = l_oConnection.ActiveConnection;
                            // IMP runs under the user name $SYSTEM$, while FullUser_Name keeps the
                            // async user's code.
                            l_imp.UserName = "$SYSTEM$";
                            l_imp.FullUser_Name = l_oConnection.Code;
                            l_imp.TypeImp = "A";
                            // Both configuration files are expected in the install folder resolved
                            // by the constructor.
                            l_imp.ImpConfigFile = m_strInstallPath + "impfield.xml";
                            l_imp.ModeConfigFile = m_strInstallPath + "dtspay_exitspostgen.xml";
                            l_imp.IdJob = l_strIdJob;
                            l_imp.FileOriFormat = l_PayPostTrnReq.fileformat;
                            // Gives NONE, or for example CLOUDPARTNER:<DBA connection string of
                            // this workgroup>.
                            l_imp.PayFlowMode = PayFlowMode + (PayFlowMode == "CLOUDPARTNER" ? (":" + m_hashDbaString[p_strWorkGroup]) : "");
                            // Looks up the post-generation send command under
                            // <VPNAME>_<workgroup>, then under <VPNAME>_DEFAULT. For example,
                            // VPNAME V1 in WG1 tries V1_WG1 and then V1_DEFAULT. If both are
                            // absent, the Hashtable indexer yields null and ToString throws,
                            // failing the job.
                            if (HashSendFileCmd.ContainsKey(l_strVpName + "_" + p_strWorkGroup))
                            {
                                l_imp.PaySendFilePostGeneration = HashSendFileCmd[l_strVpName + "_" + p_strWorkGroup].ToString();
                            }
                            else
                            {
                                l_imp.PaySendFilePostGeneration = HashSendFileCmd[l_strVpName + "_" + "DEFAULT"].ToString();
                            }                            
                            l_imp.DebugMode = Debug;
                            // RecordFromXmlFile reports the number of transactions it stored
                            // through the ref argument. That number is added to the total checked
                            // after the loop.
                            l_imp.RecordFromXmlFile(l_strImpType, "TRN", l_arrstrFileNames[k], ref l_iNbInsertTrn);
                            l_imp = null;
                            // Each split file is removed once it has been imported, unless Debug
                            // is set.
                            if (!Debug && File.Exists(l_arrstrFileNames[k]))
                            {
                                File.Delete(l_arrstrFileNames[k]);
                            }
                            l_iTotalInsertTrn += l_iNbInsertTrn;
                        }
                        // For example, NBRTRN 5 with parts storing 3 and 1 gives a total of 4, so
                        // the job fails with 5 <> 4 even though those rows were written.
                        if (l_iNbTrn != l_iTotalInsertTrn)
                        {
                            throw new Exception("A DIFFERENCE WAS FOUND BETWEEN THE DECLARED TRANSACTION NUMBER AND THE NUMBER OF STORED TRANSACTIONS [" + l_iNbTrn + " <> " + l_iTotalInsertTrn + " ]");
                        }

                        // Status 10 is the state ExecutePayBatch selects jobs by.
                        l_cmdActiveCmd.CommandText = "UPDATE DTSPAYJOB SET JOBSTATUS = 10 WHERE IDJOB = '" + l_strIdJob + "'";
                        l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                        // The unpacked input and the XML file are deleted only on success and
                        // outside Debug mode. On failure they stay on disk.
                        if (!Debug)
                        {
                            if (File.Exists(l_strFilePath))
                            {
                                File.Delete(l_strFilePath);
                            }
                            if (File.Exists(l_strFileName))
                            {
                                File.Delete(l_strFileName);
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        string l_strErrMsg = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] CreatePayBatch(4) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                        if (Debug) Console.WriteLine(l_strErrMsg);
                        // The error is rethrown with the full text, so the outer catch logs it and
                        // stores it in JOBERROR. The stored message therefore nests this text
                        // inside the outer one.
                        throw new Exception(l_strErrMsg);
                    }
                }
                else
                {
                    if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] CreatePayBatch(6) Workgroup {" + p_strWorkGroup + "} There is no job available.");
                }

                // Released here on the success path and in the catch on failure. The finally block
                // only closes the connection.
                if (l_bLocked)
                {
                    ((Mutex)m_mutexHndTaskI[p_strWorkGroup]).ReleaseMutex();
                }

                return;
            }
            catch (Exception ex)
            {
                // l_bLocked is true only once WaitOne returned, so a failure before the mutex was
                // taken does not release it.
                if (l_bLocked)
                {
                    ((Mutex)m_mutexHndTaskI[p_strWorkGroup]).ReleaseMutex();
                }

                string l_strMsgToLog = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] CreatePayBatch(2) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                if (Debug) Console.WriteLine(l_strMsgToLog);
                // log windows
                PayLog.WriteLogError(l_strMsgToLog);
                // Log l'erreur dans DTSPAYJOB
                if (!string.IsNullOrEmpty(l_strIdJob))
                {
                    // Status 3 is written through a new connection. l_strIdJob is set only after a
                    // job row was read, so failures before that point are written through PayLog
                    // and nowhere else.
                    m_LogError(l_strIdJob, l_strMsgToLog, l_oConnection.ActiveConnection, 3);
                }
            }
            finally
            {
                if (l_Conn != null && l_Conn.State == (int)ObjectStateEnum.adStateOpen)
                {
                    l_Conn.Close();
                }
            }
        }
        /// <summary>
        /// Turns a push request of the form &lt;idjob&gt;$&lt;Base64 payload&gt; into a
        /// FollowTrnInXrtSolutionsReq. The text before the first $ becomes idjob, the rest is
        /// decoded and unpacked to a file, and the JSON array at path Transaction is streamed one
        /// object at a time. A request without a $ makes Substring throw, which PushPayEventStatus
        /// records as an event error.
        /// </summary>
        private PAY.FollowTrnInXrtSolutionsReq m_GetListTrn(string p_strReq, string p_strVpName)
        {
            List<PayTasks.Transaction> l_lstTrn = new List<PayTasks.Transaction>();
            int l_nPos = p_strReq.IndexOf("$");
            string l_strIdjobRes = p_strReq.Substring(0, l_nPos);
            string l_strFile = JsonHelpers.UnzipInFile(System.Convert.FromBase64String(p_strReq.Substring(l_nPos + 1)), l_strIdjobRes, "trnstatus", true);
            PAY.FollowTrnInXrtSolutionsReq l_oFollowTrn = new PAY.FollowTrnInXrtSolutionsReq();
            l_oFollowTrn.idjob = l_strIdjobRes;
            l_oFollowTrn.origin = p_strVpName;
            l_oFollowTrn.transactions = new List<PAY.TransactionReq>();
            // The file is read with a streaming JsonTextReader, so only one Transaction object is
            // in memory at a time rather than the whole document.
            JsonSerializer l_serializer = new JsonSerializer();
            using (FileStream l_fs = System.IO.File.Open(l_strFile, FileMode.Open))
            using (StreamReader l_sr = new StreamReader(l_fs))
            using (JsonReader reader = new JsonTextReader(l_sr))
            {
                while (reader.Read())
                {
                    // Only an array whose JSON path is exactly Transaction, a top-level property,
                    // is read. The inner loop stops at its EndArray, and Deserialize reads each
                    // object whole, moving the reader past it.
                    if (reader.TokenType == JsonToken.StartArray && reader.Path == "Transaction")
                    {
                        while (reader.Read())
                        {
                            if (reader.TokenType == JsonToken.EndArray)
                            {
                                break;
                            }
                            if (reader.TokenType == JsonToken.StartObject)
                            {
                                PayTasks.Transaction l_trn = l_serializer.Deserialize<PayTasks.Transaction>(reader);
                                l_lstTrn.Add(l_trn);
                            }
                        }
                    }
                }
            }
            for (int i = 0; i < l_lstTrn.Count; i++)
            {
                PAY.TransactionReq l_oTrn = new PAY.TransactionReq();
                // TREA and SUPP become PAYMENT and report the debtor account. Every other type,
                // including null, becomes COLLECTION and reports the creditor account.
                if (l_lstTrn[i].TransactionType == "TREA" || l_lstTrn[i].TransactionType == "SUPP")
                {
                    l_oTrn.reftrn = l_lstTrn[i].TransactionReference;
                    l_oTrn.amounttrn = l_lstTrn[i].TransactionAmount;
                    // Account type 1 keeps the id as it is. Any other type gets an XXXX prefix;
                    // for example, type 2 with id 123456 gives XXXX123456.
                    if (l_lstTrn[i].DebtorAcctType == "1")
                    {
                        l_oTrn.cptetrn = l_lstTrn[i].DebtorAcctId;
                    }
                    else
                    {
                        l_oTrn.cptetrn = "XXXX" + l_lstTrn[i].DebtorAcctId ;
                    }
                    l_oTrn.typetrn = "PAYMENT";
                }
                else
                {
                    l_oTrn.reftrn = l_lstTrn[i].TransactionReference;
                    l_oTrn.amounttrn = l_lstTrn[i].TransactionAmount;
                    if (l_lstTrn[i].CreditorAcctType == "1")
                    {
                        l_oTrn.cptetrn = l_lstTrn[i].CreditorAcctId;
                    }
                    else
                    {
                        l_oTrn.cptetrn = "XXXX" + l_lstTrn[i].CreditorAcctId;
                    }
                    l_oTrn.typetrn = "COLLECTION";
                }
                // The output list keeps the order of the Transaction array, one request entry per
                // transaction read.
                l_oFollowTrn.transactions.Add(l_oTrn);

            }
            // The unpacked status file is kept only in Debug mode.
            if (File.Exists(l_strFile) && !Debug)
            {
                File.Delete(l_strFile);
            }
            return l_oFollowTrn;
        }
        /// <summary>
        /// Public fields filled by Json.NET from each object of the Transaction array. The field
        /// names have to match the JSON property names for the values to bind.
        /// </summary>
        public class Transaction
        {
            public string TransactionType;
            public string DebtorAcctId;
            public string DebtorAcctType;
            public string CreditorAcctId;
            public string CreditorAcctType;
            public decimal TransactionAmount;
            public string TransactionReference;
        }
        /// <summary>
        /// Takes the workgroup's push mutex, which PushPayEventStatus also uses, so the two push
        /// tasks of a workgroup never run at the same time. It reads type 1 events that no thread
        /// is following, newest first, and adds nothing to m_dicPushEvent.
        /// </summary>
        public void PushPayEventForecast(string p_strWorkGroup, ref bool p_blnContinue)
        {
            p_blnContinue = false;
            ADODB.Connection l_Conn = new Connection();
            
            ADODB.Command l_cmdActiveCmd = new ADODB.Command();
            object l_RecordsAffected = Type.Missing;
            ADODB.Recordset l_rstDtsPayJob = null;
            long l_lngIdEvt = 0;
            UMAPIUser l_oConnection = null;
            Boolean l_bLocked = false;

            try
            {
                if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] PushPayEventForecast(1) Workgroup {" + p_strWorkGroup + "} Try to handle a job.");
                l_oConnection = new UMAPIUser();

                l_oConnection.Workgroup = p_strWorkGroup;
                l_oConnection.Code = PayAsyncUser;

                l_bLocked = ((Mutex)m_mutexHndTaskVII[p_strWorkGroup]).WaitOne();

                l_Conn.Open(l_oConnection.ActiveConnection, "", "", -1);

                if (l_Conn.Properties["DBMS Name"].Value.StartsWith("Microsoft", true, null))
                {
                
                }

                l_cmdActiveCmd.ActiveConnection = l_Conn;
                // Collects the idevt of every event any thread is following into a comma-separated
                // list, for example 12,15,40, so the query can skip them. An empty list drops the
                // NOT IN clause altogether.
                string l_strListIdEvtToDelete = "";
                lock (m_objPushEventLock)
                {
                    for(int i = 0; i<  m_dicPushEvent.Count; i++)
                    {
                        for (int j = 0; j < m_dicPushEvent.ElementAt(i).Value.Count; j++)
                        {
                            if (l_strListIdEvtToDelete == "")
                            {
                                l_strListIdEvtToDelete = m_dicPushEvent.ElementAt(i).Value[j].idevt.ToString();
                            }
                            else
                            {
                                l_strListIdEvtToDelete = l_strListIdEvtToDelete + "," + m_dicPushEvent.ElementAt(i).Value[j].idevt.ToString();
                            }
                        }
                    }
                }
                l_cmdActiveCmd.CommandText = "SELECT IDEVT,REQUESTEVT,VPNAME FROM DTSPUSHEVT WHERE TYPEEVT = 1 AND STATUSEVT in (1,0) AND WORKGROUPEVT = '" + p_strWorkGroup + "' "+(l_strListIdEvtToDelete == "" ?"": "AND IDEVT NOT IN ("+ l_strListIdEvtToDelete + ")") +" AND RECDATEEVT > {fn now()} - 2 ORDER BY RECDATEEVT DESC";
                object Options = Type.Missing;
                l_rstDtsPayJob = l_cmdActiveCmd.Execute(out l_RecordsAffected, Options);
                Int32 l_iNbrEvtForToday = 0;
                while (!l_rstDtsPayJob.EOF && l_iNbrEvtForToday < 1)
                {
                    l_iNbrEvtForToday++;
                    l_rstDtsPayJob.MoveNext();
                }

                l_rstDtsPayJob.Close();
                l_rstDtsPayJob = null;

                try
                {

                    if (l_lngIdEvt!=0)
                    {
                        l_cmdActiveCmd.CommandText = "UPDATE DTSPUSHEVT SET STATUSEVT = 1, STARTDATEEVT = {fn now()} WHERE STATUSEVT = 0 AND IDEVT = " + l_lngIdEvt.ToString();
                        l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                    }
                }
                catch (Exception ex)
                {
                    string l_strErrMsg = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] PushPayEventForecast(4) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                    if (Debug) Console.WriteLine(l_strErrMsg);
                    throw new Exception(l_strErrMsg);
                }

                if (l_bLocked)
                {
                    ((Mutex)m_mutexHndTaskVII[p_strWorkGroup]).ReleaseMutex();
                }


                return;
            }
            catch (Exception ex)
            {
                if (l_bLocked)
                {
                    ((Mutex)m_mutexHndTaskVII[p_strWorkGroup]).ReleaseMutex();
                }

                string l_strMsgToLog = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] PushPayEventForecast(2) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                if (Debug) Console.WriteLine(l_strMsgToLog);
                // log windows
                PayLog.WriteLogError(l_strMsgToLog);
            }
            finally
            {
                if (l_Conn != null && l_Conn.State == (int)ObjectStateEnum.adStateOpen)
                {
                    l_Conn.Close();
                }
            }
        }
        /// <summary>
        /// State of one followed push event: its id, the request built by m_GetListTrn, and
        /// laststatus. laststatus maps &lt;idevt&gt;-&lt;reftrn&gt; to the last status id seen, so
        /// only changes are pushed.
        /// </summary>
        private class StatusPayPushEvent0
        {
            public long idevt;
            public Dictionary<string, string> laststatus;
            public PAY.FollowTrnInXrtSolutionsReq req;
        }
        /// <summary>
        /// Under the workgroup's push mutex, adopts at most one new type 0 event per call into the
        /// current thread's list, then polls PAY.FollowTrnInXrtSolutions for that thread's events.
        /// Status changes are passed to a database procedure when the workgroup's PAYSTATUS profile
        /// is SXA. An event ends (status 2) once every transaction is final, and fails (status 3)
        /// on a follow or procedure error. State is keyed by managed thread id, so only the thread
        /// that adopted an event polls it again.
        /// </summary>
        public void PushPayEventStatus(string p_strWorkGroup, ref bool p_blnContinue)
        {
            p_blnContinue = false;
            
            ADODB.Connection l_Conn = new Connection();

            ADODB.Command l_cmdActiveCmd = new ADODB.Command();
            object l_RecordsAffected = Type.Missing;
            ADODB.Recordset l_rstDtsPayJob = null;
            string l_strRequest = "";
            string l_strVpName = "";
            long l_lngIdEvt = 0;
            UMAPIUser l_oConnection = null;
            Boolean l_bLocked = false;
            
            try
            {
                if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] PushPayEventStatus(1) Workgroup {" + p_strWorkGroup + "} Try to handle a job.");
                l_oConnection = new UMAPIUser();

                l_oConnection.Workgroup = p_strWorkGroup;
                l_oConnection.Code = PayAsyncUser;

                // The same named mutex as PushPayEventForecast, so the two push tasks of one
                // workgroup run one after the other.
                l_bLocked = ((Mutex)m_mutexHndTaskVII[p_strWorkGroup]).WaitOne();

                l_Conn.Open(l_oConnection.ActiveConnection, "", "", -1);

                if (l_Conn.Properties["DBMS Name"].Value.StartsWith("Microsoft", true, null))
                {
                }

                l_cmdActiveCmd.ActiveConnection = l_Conn;
                // Builds the same exclusion list as in PushPayEventForecast, covering events
                // followed by any thread, so an event is never adopted twice.
                string l_strListIdEvtToDelete = "";
                lock (m_objPushEventLock)
                {
                    for (int i = 0; i < m_dicPushEvent.Count; i++)
                    {
                        for (int j = 0; j < m_dicPushEvent.ElementAt(i).Value.Count; j++)
                        {
                            if (l_strListIdEvtToDelete == "")
                            {
                                l_strListIdEvtToDelete = m_dicPushEvent.ElementAt(i).Value[j].idevt.ToString();
                            }
                            else
                            {
                                l_strListIdEvtToDelete = l_strListIdEvtToDelete + "," + m_dicPushEvent.ElementAt(i).Value[j].idevt.ToString();
                            }
                        }
                    }
                }
                // Takes type 0 events in status 0 or 1 whose RECDATEEVT is later than {fn now()} -
                // 2, newest first, leaving out those already followed.
                l_cmdActiveCmd.CommandText = "SELECT IDEVT,REQUESTEVT,VPNAME FROM DTSPUSHEVT WHERE TYPEEVT = 0 AND STATUSEVT in (1,0) AND WORKGROUPEVT = '" + p_strWorkGroup + "' " + (l_strListIdEvtToDelete == "" ? "" : "AND IDEVT NOT IN (" + l_strListIdEvtToDelete + ")") + " AND RECDATEEVT > {fn now()} - 2 ORDER BY RECDATEEVT DESC";
                object Options = Type.Missing;
                l_rstDtsPayJob = l_cmdActiveCmd.Execute(out l_RecordsAffected, Options);
                Int32 l_iNbrEvtForToday = 0;
                // The counter caps the loop at one event per call. A newly adopted event sets
                // p_blnContinue.
                while (!l_rstDtsPayJob.EOF && l_iNbrEvtForToday < 1)
                {
                    PayTasks.StatusPayPushEvent0 l_oStatusPayPushEvent0 = new StatusPayPushEvent0();
                    
                    l_strRequest = (string)l_rstDtsPayJob["REQUESTEVT"];
                    l_lngIdEvt = (long)l_rstDtsPayJob["IDEVT"];
                    l_strVpName = (string)l_rstDtsPayJob["VPNAME"];

                    l_oStatusPayPushEvent0.idevt = l_lngIdEvt;
                    l_oStatusPayPushEvent0.laststatus = new Dictionary<string, string>();
                    // A request that cannot be parsed gets status 3 straight away and is not
                    // adopted.
                    try
                    {
                        l_oStatusPayPushEvent0.req = m_GetListTrn(l_strRequest, l_strVpName);
                    }
                    catch (Exception ex)
                    {
                        string l_strErrMsg = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] PushPayEventStatus(5) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                        if (Debug) Console.WriteLine(l_strErrMsg);
                        PayLog.WriteLogError(l_strErrMsg);
                        m_LogErrorPushEvent(l_lngIdEvt, l_strErrMsg, l_oConnection.ActiveConnection, 3);
                        l_oStatusPayPushEvent0 = null;
                    }
                    lock (m_objPushEventLock)
                    {
                        // A thread's first event creates its list. Later events are appended only
                        // if their id is not already in it, and only then is p_blnContinue set.
                        if (l_oStatusPayPushEvent0 != null && !(m_dicPushEvent.ContainsKey(Thread.CurrentThread.ManagedThreadId)))
                        {
                            List<StatusPayPushEvent0> ltmp = new List<StatusPayPushEvent0>();
                            ltmp.Add(l_oStatusPayPushEvent0);
                            m_dicPushEvent.Add(Thread.CurrentThread.ManagedThreadId, ltmp);
                            p_blnContinue = true;
                        }
                        else if (l_oStatusPayPushEvent0 != null)
                        {
                            int l_ificheckidevt = m_dicPushEvent[Thread.CurrentThread.ManagedThreadId].FindIndex(x => x.idevt == l_lngIdEvt);
                            if (l_ificheckidevt == -1)
                            {
                                m_dicPushEvent[Thread.CurrentThread.ManagedThreadId].Add(l_oStatusPayPushEvent0);
                                p_blnContinue = true;
                            }

                        }
                    }
                    
                    l_iNbrEvtForToday++;
                    l_rstDtsPayJob.MoveNext();
                }

                l_rstDtsPayJob.Close();
                l_rstDtsPayJob = null;

                try
                {

                    // l_lngIdEvt is the id just read, or 0 when no row came back. The STATUSEVT =
                    // 0 condition leaves an event already in status 1 alone, keeping its first
                    // start date.
                    if (l_lngIdEvt != 0)
                    {
                        l_cmdActiveCmd.CommandText = "UPDATE DTSPUSHEVT SET STATUSEVT = 1, STARTDATEEVT = {fn now()} WHERE STATUSEVT = 0 AND IDEVT = " + l_lngIdEvt.ToString();
                        l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                    }
                }
                catch (Exception ex)
                {
                    string l_strErrMsg = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] PushPayEventStatus(4) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                    if (Debug) Console.WriteLine(l_strErrMsg);
                    throw new Exception(l_strErrMsg);
                }

                // Only this thread's events are polled. Each FollowTrnInXrtSolutions call returns
                // the current status of every transaction in the event's request.
                if (m_dicPushEvent.ContainsKey(Thread.CurrentThread.ManagedThreadId) && l_oConnection != null && m_dicPushEvent[Thread.CurrentThread.ManagedThreadId].Count > 0)
                {
                    PAY l_PAY = new PAY(l_oConnection);
                    PAY.FollowTrnInXrtSolutionsRep l_okFollowTrn = null;

                    for (int j = 0; j < m_dicPushEvent[Thread.CurrentThread.ManagedThreadId].Count; j++)
                    {
                        try
                        {
                            if (Debug) Console.WriteLine("[Thread:" + Thread.CurrentThread.ManagedThreadId + "] for workgroup {" + p_strWorkGroup + "} IdEvt  [" + m_dicPushEvent[Thread.CurrentThread.ManagedThreadId][j].idevt + "]");

                            l_okFollowTrn = l_PAY.FollowTrnInXrtSolutions(m_dicPushEvent[Thread.CurrentThread.ManagedThreadId][j].req);
                            // An error number of 0 means the follow call succeeded. Any other
                            // number stores its description on the event with status 3 and drops
                            // the event from the list.
                            if (l_okFollowTrn.error.number == 0)
                            {
                                Int32 l_iCheckNbrState = 0;
                                Boolean l_blnCheck = false;
                                Boolean l_blnCheckContinue = false;
                                for (int i = 0; i < l_okFollowTrn.transactions.Count; i++)
                                {
                                    // These six status ids count as final. When their count equals
                                    // the number of transactions the event ends. For example,
                                    // three transactions with COMOK, COMOK and another id give 2,
                                    // so the event stays followed; an empty list gives 0 = 0 and
                                    // ends it at once.
                                    if (l_okFollowTrn.transactions[i].statustrn.id == "TKERROR"
                                        || l_okFollowTrn.transactions[i].statustrn.id == "COMOK"
                                        || l_okFollowTrn.transactions[i].statustrn.id == "PDSSTOP"
                                        || l_okFollowTrn.transactions[i].statustrn.id == "PARAPHAUTOCANCEL"
                                        || l_okFollowTrn.transactions[i].statustrn.id == "PARAPHMANUABORT"
                                        || l_okFollowTrn.transactions[i].statustrn.id == "PAYCTRLERROR")
                                    {
                                        l_iCheckNbrState++;
                                    }
                                    // The key joins the event id and the transaction reference,
                                    // for example 42-REF001. A first sighting or a changed status
                                    // sets l_blnCheck and stores the new id.
                                    string l_strLastStatusidkey = m_dicPushEvent[Thread.CurrentThread.ManagedThreadId][j].idevt.ToString() + "-" + l_okFollowTrn.transactions[i].reftrn;
                                    if (!(m_dicPushEvent[Thread.CurrentThread.ManagedThreadId][j].laststatus.ContainsKey(l_strLastStatusidkey)))
                                    {
                                        if (Debug) Console.WriteLine("[Thread:" + Thread.CurrentThread.ManagedThreadId + "] for workgroup {" + p_strWorkGroup + "} Status (idevt,key,laststatus) (1) ["+ "(" + m_dicPushEvent[Thread.CurrentThread.ManagedThreadId][j].idevt + "," + l_strLastStatusidkey + "," + l_okFollowTrn.transactions[i].statustrn.id + ")]");
                                        l_blnCheck = true;
                                        m_dicPushEvent[Thread.CurrentThread.ManagedThreadId][j].laststatus.Add(l_strLastStatusidkey, l_okFollowTrn.transactions[i].statustrn.id);
                                    }
                                    else
                                    {
                                        if (m_dicPushEvent[Thread.CurrentThread.ManagedThreadId][j].laststatus[l_strLastStatusidkey] != l_okFollowTrn.transactions[i].statustrn.id)
                                        {
                                            if (Debug) Console.WriteLine("[Thread:" + Thread.CurrentThread.ManagedThreadId + "] for workgroup {" + p_strWorkGroup + "} Status (idevt,key,laststatus) (2) ["+ "(" + m_dicPushEvent[Thread.CurrentThread.ManagedThreadId][j].idevt + "," + l_strLastStatusidkey + "," + l_okFollowTrn.transactions[i].statustrn.id + ")]");
                                            l_blnCheck = true;
                                            m_dicPushEvent[Thread.CurrentThread.ManagedThreadId][j].laststatus[l_strLastStatusidkey] = l_okFollowTrn.transactions[i].statustrn.id;
                                        }
                                    }
                                    if (l_blnCheck)
                                    {
                                        try
                                        {
                                            // Only workgroups whose PAYSTATUS profile is SXA send
                                            // changes to the procedure. Other workgroups only
                                            // track them in laststatus.
                                            if (m_dicWidgetInfo[p_strWorkGroup].DicoWidgetInfos.ContainsKey("PAYSTATUS") && m_dicWidgetInfo[p_strWorkGroup].DicoWidgetInfos["PAYSTATUS"].Profile == "SXA")
                                            {
                                                // Builds a call to <InitCatalog>.VDTS_UPDATE_STATUS
                                                // with the reference, the status id, a control flag,
                                                // extra text, the date, the status id again and the
                                                // French, Spanish and English labels. The flag is 0
                                                // when afstate is null or its English text is
                                                // exactly No Anti-fraud control., otherwise 1. The
                                                // extra text is addinfo.en, else afstate.en, else
                                                // empty.
                                                string l_strReqSql = "execute " + m_dicWidgetInfo[p_strWorkGroup].DicoWidgetInfos["PAYSTATUS"].InitCatalog + ".VDTS_UPDATE_STATUS N'" + m_EscapeSql(l_okFollowTrn.transactions[i].reftrn) + "',N'" + m_EscapeSql(l_okFollowTrn.transactions[i].statustrn.id) + "'," + (l_okFollowTrn.transactions[i].afstate != null ? (l_okFollowTrn.transactions[i].afstate.en == "No Anti-fraud control." ? "0":"1") : "0") + ",'" + m_EscapeSql(l_okFollowTrn.transactions[i].statustrn.addinfo == null ? (l_okFollowTrn.transactions[i].afstate != null ? l_okFollowTrn.transactions[i].afstate.en : "") : l_okFollowTrn.transactions[i].statustrn.addinfo.en) + "','" + l_okFollowTrn.transactions[i].statustrn.date + "','" + l_okFollowTrn.transactions[i].statustrn.id.Replace("'", "''") + "','" + l_okFollowTrn.transactions[i].statustrn.label.fr.Replace("'", "''") + "','" + l_okFollowTrn.transactions[i].statustrn.label.es.Replace("'", "''") + "','" + l_okFollowTrn.transactions[i].statustrn.label.en.Replace("'", "''") + "'";
                                                if (Debug) Console.WriteLine("[Thread:" + Thread.CurrentThread.ManagedThreadId + "] for workgroup {" + p_strWorkGroup + "} sql [" + l_strReqSql + "]");
                                                l_cmdActiveCmd.CommandText = l_strReqSql;
                                                l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            string l_strErrMsg = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] PushPayEventStatus(7) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                                            // A failed procedure call gives the event status 3,
                                            // removes it from this thread's list and breaks out of
                                            // both loops. The remaining events wait for the next
                                            // call.
                                            m_LogErrorPushEvent(m_dicPushEvent[Thread.CurrentThread.ManagedThreadId][j].idevt, l_strErrMsg, l_oConnection.ActiveConnection, 3);
                                            lock (m_objPushEventLock) { m_dicPushEvent[Thread.CurrentThread.ManagedThreadId].RemoveAt(j); }
                                            l_blnCheckContinue = true;
                                            break;
                                        }
                                    }
                                }
                                if(l_blnCheckContinue == true)
                                {
                                    break;
                                }
                                // When all transactions are final, the event gets status 2 and is
                                // removed. The break after RemoveAt stops the loop over events,
                                // since index j now points at the next one, so at most one event
                                // is ended or dropped per call.
                                if (l_iCheckNbrState == l_okFollowTrn.transactions.Count)
                                {
                                    m_EndPushEvent(m_dicPushEvent[Thread.CurrentThread.ManagedThreadId][j].idevt, l_oConnection.ActiveConnection);
                                    lock (m_objPushEventLock) { m_dicPushEvent[Thread.CurrentThread.ManagedThreadId].RemoveAt(j); }
                                    break;
                                }
                            }
                            else
                            {
                                m_LogErrorPushEvent(m_dicPushEvent[Thread.CurrentThread.ManagedThreadId][j].idevt, l_okFollowTrn.error.description, l_oConnection.ActiveConnection, 3);
                                lock (m_objPushEventLock) { m_dicPushEvent[Thread.CurrentThread.ManagedThreadId].RemoveAt(j); }
                                break;
                            }

                        }
                        catch (Exception ex)
                        {
                            // Other errors, such as a failing follow call, are only logged. The
                            // event stays in the list and is polled again on the next call.
                            string l_strErrMsg = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] PushPayEventStatus(3) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                            if (Debug) Console.WriteLine(l_strErrMsg);
                            PayLog.WriteLogError(l_strErrMsg);
                        }
                        finally
                        {
                            l_okFollowTrn = null;
                        }

                    }
                    l_PAY = null;
                }

                // The mutex is released only after polling, so adopting and polling a workgroup's
                // events form one exclusive step.
                if (l_bLocked)
                {
                    ((Mutex)m_mutexHndTaskVII[p_strWorkGroup]).ReleaseMutex();
                }
                return;
            }
            catch (Exception ex)
            {
                if (l_bLocked)
                {
                    ((Mutex)m_mutexHndTaskVII[p_strWorkGroup]).ReleaseMutex();
                }
                string l_strMsgToLog = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] PushPayEventStatus(2) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                if (Debug) Console.WriteLine(l_strMsgToLog);
                // log windows
                PayLog.WriteLogError(l_strMsgToLog);
            }
            finally
            {
                if (l_Conn != null && l_Conn.State == (int)ObjectStateEnum.adStateOpen)
                {
                    l_Conn.Close();
                }
            }
        }
        /// <summary>
        /// Relaunches through HISTORY.RelaunchPayJob every payment job created within the last
        /// l_strPayRestartJob hours, whatever its status, passing each generated file id, or 0 when
        /// the job has none. A job with several generated files is relaunched once per file row. A
        /// failure on one job is logged and the loop goes on, and no mutex is taken.
        /// </summary>
        public void RestartJob(string p_strWorkGroup,string l_strPayRestartJob)
        {
            ADODB.Connection l_Conn = new Connection();
            ADODB.Command l_cmdActiveCmd = new ADODB.Command();
            ADODB.Recordset l_rstDtsPayJob = null;
            object l_RecordsAffected = Type.Missing;
            UMAPIUser l_oConnection = null;

            try
            {
                if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] RestartJob(1) Workgroup {" + p_strWorkGroup + "} Start Relaunch.");
                
                l_oConnection = new UMAPIUser();
                
                l_oConnection.Workgroup = p_strWorkGroup;
                l_oConnection.Code = PayAsyncUser;

                l_Conn.Open(l_oConnection.ActiveConnection, "", "", -1);

                l_cmdActiveCmd.ActiveConnection = l_Conn;

                // The hour count goes through int.Parse, so a non-numeric value throws and the
                // outer catch logs it. For example, 24 selects jobs created since this time
                // yesterday.
                DateTime l_dtLimite = DateTime.Now.AddHours(-int.Parse(l_strPayRestartJob));

                // The LEFT OUTER JOIN keeps jobs that have no generated file, and the CASE reports
                // them with IDFIC 0.
                l_cmdActiveCmd.CommandText = " SELECT DTSPAYJOB.IDJOB,CASE WHEN DTSPAYGENFILE.IDFIC IS NULL THEN 0 ELSE DTSPAYGENFILE.IDFIC END AS IDFIC FROM DTSPAYJOB LEFT OUTER JOIN DTSPAYGENFILE ON DTSPAYJOB.IDJOB = DTSPAYGENFILE.IDJOB WHERE DTSPAYJOB.DATECREA >= ? ";
                l_cmdActiveCmd.Parameters.Append(l_cmdActiveCmd.CreateParameter("DATECREA", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, l_dtLimite));
                object Options = Type.Missing;
                l_rstDtsPayJob = l_cmdActiveCmd.Execute(out l_RecordsAffected, Options);
                // Parameters are deleted from last to first after the query, so the remaining
                // indexes stay valid while deleting.
                for (int i = l_cmdActiveCmd.Parameters.Count - 1; i >= 0; i--)
                {
                    l_cmdActiveCmd.Parameters.Delete(i);
                }
                // One HISTORY object serves every row, and its properties are set again before
                // each relaunch.
                HISTORY l_history = new HISTORY();
                while (!l_rstDtsPayJob.EOF)
                {
                    try
                    {
                        // The database type comes from UMAPIUser here, while the other tasks read
                        // the connection's DBMS Name.
                        if (l_oConnection.IsOracleConnection())
                        {
                            l_history.DsnFiType = (short)DATA_BASE_TYPE.ORACLE;
                        }
                        else
                        {
                            l_history.DsnFiType = (short)DATA_BASE_TYPE.SQLSERVER;
                        }
                        l_history.DsnFi = l_oConnection.ActiveConnection;
                        //Identifiant de l'utilisateur (Mnémonique)
                        l_history.UserName = l_oConnection.Code;
                        l_history.Debug = Debug;
                        l_history.WriteStackTrace = !(Debug);
                        l_history.Workgroup = l_oConnection.Workgroup;
                        if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + " RestartJob(4) Workgroup { " + p_strWorkGroup + "} IdJob {" + (string)l_rstDtsPayJob["IDJOB"] + "} IdFic {" + ((int)l_rstDtsPayJob["IDFIC"]).ToString() + "}");
                    
                        l_history.RelaunchPayJob((string)l_rstDtsPayJob["IDJOB"], ((int)l_rstDtsPayJob["IDFIC"]).ToString(), DatetimeServiceStarted);
                    }
                    catch (Exception ex)
                    {
                        string l_strMsgToLog = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] RestartJob(4) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                        if (Debug) Console.WriteLine(l_strMsgToLog);
                        PayLog.WriteLogError(l_strMsgToLog);
                    }
                    l_rstDtsPayJob.MoveNext();
                }

                l_rstDtsPayJob.Close();
                l_rstDtsPayJob = null;

                l_history = null;
                l_cmdActiveCmd = null;
                l_Conn.Close();
                l_Conn = null;
                
                if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] RestartJob(2) Workgroup {" + p_strWorkGroup + "} End Relaunch.");

                return;
            }
            catch (Exception ex)
            {
                string l_strMsgToLog = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] RestartJob(3) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                if (Debug) Console.WriteLine(l_strMsgToLog);
                // log windows
                PayLog.WriteLogError(l_strMsgToLog);
            }
            finally
            {
                if ( l_Conn != null && l_Conn.State == (int)ObjectStateEnum.adStateOpen)
                {
                    l_Conn.Close();
                }
            }
        }
        /// <summary>
        /// Purges payment data older than p_iPayDeleteDays days under the workgroup's fourth mutex.
        /// It removes temporary transfers first, then each transfer or remittance tied to old jobs,
        /// then batches, original files and jobs, each child before its parent. A count of zero or
        /// below deletes nothing. On error the open transaction is rolled back and the message only
        /// logged, while steps already committed stay done.
        /// </summary>
        public void DeletePay(string p_strWorkGroup, int p_iPayDeleteDays)
        {
            ADODB.Connection l_Conn = new Connection();
            ADODB.Command l_cmdActiveCmd = new ADODB.Command();
            ADODB.Recordset l_rstDtsPayVir = null;
            object l_RecordsAffected = Type.Missing;
            UMAPIUser l_oConnection = null;
            Boolean l_bLocked = false;
            int l_iTransaction = 0;



            try
            {
                if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] DeletePay(1) Workgroup {" + p_strWorkGroup + "} Start delete database.");
                l_oConnection = new UMAPIUser();

                l_oConnection.Workgroup = p_strWorkGroup;
                l_oConnection.Code = PayAsyncUser;

                // Held for the whole purge, so two purges of one workgroup do not interleave their
                // delete steps.
                l_bLocked = ((Mutex)m_mutexHndTaskIV[p_strWorkGroup]).WaitOne();
                
                l_Conn.Open(l_oConnection.ActiveConnection, "", "", -1);

                l_cmdActiveCmd.ActiveConnection = l_Conn;
                if (p_iPayDeleteDays > 0)
                {
                    // For example, 30 sets the cut-off 30 days before now, and rows stamped at or
                    // before it are deleted.
                    DateTime l_dtLimite = DateTime.Now.AddDays(-p_iPayDeleteDays);

                    l_iTransaction = l_Conn.BeginTrans();

                    // Beneficiary rows go first because they are found through the temporary
                    // transfers deleted next. Both deletes share one transaction.
                    l_cmdActiveCmd.CommandText = "DELETE FROM DTSPAYBENEF_TMP WHERE IDTRSVIR IN (SELECT IDTRSVIR FROM DTSPAYVIR_TMP WHERE REC_DATE <= ?)";
                    l_cmdActiveCmd.Parameters.Append(l_cmdActiveCmd.CreateParameter("REC_DATE", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, l_dtLimite));
                    l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                    for (int i = l_cmdActiveCmd.Parameters.Count - 1; i >= 0; i--)
                    {
                        l_cmdActiveCmd.Parameters.Delete(i);
                    }

                    l_cmdActiveCmd.CommandText = "DELETE FROM DTSPAYVIR_TMP WHERE REC_DATE <= ?";
                    l_cmdActiveCmd.Parameters.Append(l_cmdActiveCmd.CreateParameter("REC_DATE", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, l_dtLimite));
                    l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                    for (int i = l_cmdActiveCmd.Parameters.Count - 1; i >= 0; i--)
                    {
                        l_cmdActiveCmd.Parameters.Delete(i);
                    }

                    l_Conn.CommitTrans();
                    l_iTransaction = 0;

                    // Lists the remittance and transfer ids reachable from jobs older than the
                    // cut-off. The left joins also return jobs without transfers as rows with both
                    // ids null.
                    l_cmdActiveCmd.CommandText = "SELECT DTSPAYVIR.IDREMISE,DTSPAYVIR.IDTRSVIR FROM DTSPAYJOB LEFT OUTER JOIN DTSPAYORIFILE ON DTSPAYORIFILE.IDJOB = DTSPAYJOB.IDJOB LEFT OUTER JOIN DTSPAYBATCH ON DTSPAYBATCH.IDFILE = DTSPAYORIFILE.IDFILE LEFT OUTER JOIN DTSPAYVIR ON DTSPAYVIR.IDBATCH = DTSPAYBATCH.IDBATCH WHERE DTSPAYJOB.DATECREA < ? ORDER BY DTSPAYJOB.IDJOB DESC";
                    l_cmdActiveCmd.Parameters.Append(l_cmdActiveCmd.CreateParameter("DATECREA", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, l_dtLimite));
                    object Options = Type.Missing;
                    l_rstDtsPayVir = l_cmdActiveCmd.Execute(out l_RecordsAffected, Options);
                    for (int i = l_cmdActiveCmd.Parameters.Count - 1; i >= 0; i--)
                    {
                        l_cmdActiveCmd.Parameters.Delete(i);
                    }
                    if (!l_rstDtsPayVir.EOF)
                    {
                        // GetRows(-1) reads every row into an array indexed [field, row], so [0,
                        // i] is IDREMISE and [1, i] is IDTRSVIR. The recordset is closed straight
                        // away because the command is reused below.
                        object[,] l_arrResult = l_rstDtsPayVir.GetRows(-1, Type.Missing, Type.Missing);
                        l_rstDtsPayVir.Close();
                        l_rstDtsPayVir = null;

                        for (int i = 0; i < l_arrResult.GetLength(1); i++)
                        {
                            // Each row has its own transaction, so a failure keeps the rows
                            // already committed.
                            l_iTransaction = l_Conn.BeginTrans();

                            string l_strIdRemise = l_arrResult[0, i] == null ? "" : l_arrResult[0, i].ToString();
                            string l_strIdTrsVir = l_arrResult[1, i] == null ? "" : l_arrResult[1, i].ToString();
                            // With a remittance id, all its transfers and then the remittance are
                            // deleted. Without one, only the single transfer is deleted. With
                            // neither id nothing runs, but the empty transaction still commits.
                            if (l_strIdRemise == "")
                            {
                                if (l_strIdTrsVir != "")
                                {
                                    l_cmdActiveCmd.CommandText = "DELETE FROM DTSPAYVIR WHERE IDTRSVIR =" + l_strIdTrsVir;
                                    l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                                }
                            }
                            else
                            {
                                l_cmdActiveCmd.CommandText = "DELETE FROM DTSPAYVIR WHERE IDREMISE =" + l_strIdRemise;
                                l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                                l_cmdActiveCmd.CommandText = "DELETE FROM DTSPAYREMISE WHERE IDREMISE =" + l_strIdRemise;
                                l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                            }
                            l_Conn.CommitTrans();
                            l_iTransaction = 0;
                        }
                    }

                    l_iTransaction = l_Conn.BeginTrans();

                    // Batches, original files and jobs are deleted in one transaction, each found
                    // through the job's DATECREA against the same cut-off. The order matters
                    // because batches are found through original files and those through jobs.
                    l_cmdActiveCmd.CommandText = "DELETE FROM DTSPAYBATCH WHERE IDFILE IN (SELECT IDFILE FROM DTSPAYORIFILE WHERE IDJOB IN (SELECT IDJOB FROM DTSPAYJOB WHERE DATECREA <= ?))";
                    l_cmdActiveCmd.Parameters.Append(l_cmdActiveCmd.CreateParameter("DATECREA", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, l_dtLimite));
                    l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                    for (int i = l_cmdActiveCmd.Parameters.Count - 1; i >= 0; i--)
                    {
                        l_cmdActiveCmd.Parameters.Delete(i);
                    }

                    l_cmdActiveCmd.CommandText = "DELETE FROM DTSPAYORIFILE WHERE IDJOB IN (SELECT IDJOB FROM DTSPAYJOB WHERE DATECREA <= ?)";
                    l_cmdActiveCmd.Parameters.Append(l_cmdActiveCmd.CreateParameter("DATECREA", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, l_dtLimite));
                    l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                    for (int i = l_cmdActiveCmd.Parameters.Count - 1; i >= 0; i--)
                    {
                        l_cmdActiveCmd.Parameters.Delete(i);
                    }

                    l_cmdActiveCmd.CommandText = "DELETE FROM DTSPAYJOB WHERE DATECREA <= ?";
                    l_cmdActiveCmd.Parameters.Append(l_cmdActiveCmd.CreateParameter("DATECREA", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, l_dtLimite));
                    l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                    for (int i = l_cmdActiveCmd.Parameters.Count - 1; i >= 0; i--)
                    {
                        l_cmdActiveCmd.Parameters.Delete(i);
                    }

                    l_Conn.CommitTrans();
                    l_iTransaction = 0;

                }

                if (l_bLocked)
                {
                    ((Mutex)m_mutexHndTaskIV[p_strWorkGroup]).ReleaseMutex();
                }

                // Cleared after the release, so a later exception does not release the mutex a
                // second time in the catch.
                l_bLocked = false;

                if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] DeletePay(2) Workgroup {" + p_strWorkGroup + "} End delete database.");

                return;
            }
            catch (Exception ex)
            {
                if (l_bLocked)
                {
                    ((Mutex)m_mutexHndTaskIV[p_strWorkGroup]).ReleaseMutex();
                }

                string l_strMsgToLog = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] DeletePay(3) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                if (Debug) Console.WriteLine(l_strMsgToLog);

                if (l_Conn != null && l_Conn.State == (int)ObjectStateEnum.adStateOpen)
                {
                    if (l_iTransaction != 0) l_Conn.RollbackTrans();
                    l_Conn.Close();
                }

                // log windows
                PayLog.WriteLogError(l_strMsgToLog);
            }
            finally
            {
                if (l_Conn != null && l_Conn.State == (int)ObjectStateEnum.adStateOpen)
                {
                    l_Conn.Close();
                }

            }
        }

        /// <summary>
        /// Processes one imported payment job (status 10). It marks the job 11, runs enrichment
        /// when requested, then check, remittance creation and availability for every batch, sets
        /// status 20, and then generates pay files once per payment type. Jobs of the workgroup
        /// still in status 0 or 1 block the selection, and the job with the smallest NBRTRN goes
        /// first. Failures store status 13.
        /// </summary>
        public void ExecutePayBatch(string p_strWorkGroup, ref bool p_blnContinue)
        {
            p_blnContinue = false;
            ADODB.Connection l_Conn = new Connection();

			ADODB.Command l_cmdActiveCmd = new ADODB.Command();
			object l_RecordsAffected = Type.Missing;
            ADODB.Recordset l_rstDtsPayJob = null;
            short l_iDsnFiType = (short)DATA_BASE_TYPE.ORACLE;
			string l_strIdJob = "";
            string l_strVpName = "";
            Hashtable hashIdBatch = new Hashtable(10);
            UMAPIUser l_oConnection = null;
            Boolean l_bLocked = false;
            short l_iUseEnrichment = 0;
            try
            {
                if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] ExecutePayBatch(1) Workgroup {" + p_strWorkGroup + "} Try to handle a job.");
                l_oConnection = new UMAPIUser();

                l_oConnection.Workgroup = p_strWorkGroup;
                l_oConnection.Code = PayAsyncUser;

                // The mutex covers only picking the job and marking it 11, so other threads can
                // process different jobs of the same workgroup at the same time.
                l_bLocked = ((Mutex)m_mutexHndTaskII[p_strWorkGroup]).WaitOne();

                l_Conn.Open(l_oConnection.ActiveConnection, "", "", -1);

                if (l_Conn.Properties["DBMS Name"].Value.StartsWith("Microsoft", true, null))
                {
                    l_iDsnFiType = (short)DATA_BASE_TYPE.SQLSERVER;
                }

                l_cmdActiveCmd.ActiveConnection = l_Conn;
                // NOT EXISTS returns no row at all while any job of the workgroup is waiting for
                // import or being imported.
                l_cmdActiveCmd.CommandText = "SELECT IDJOB,VPNAME,USEENRICHMENT FROM DTSPAYJOB WHERE JOBSTATUS = 10 AND WORKGROUP = '" + p_strWorkGroup + "' AND NOT EXISTS (SELECT IDJOB FROM DTSPAYJOB WHERE JOBSTATUS IN (0,1) AND WORKGROUP = '" + p_strWorkGroup + "') ORDER BY NBRTRN ASC";
                object Options = Type.Missing;
                l_rstDtsPayJob = l_cmdActiveCmd.Execute(out l_RecordsAffected, Options);
                if (!l_rstDtsPayJob.EOF)
                {
                    l_strIdJob = ((string)l_rstDtsPayJob["IDJOB"]).TrimEnd();
                    l_strVpName = ((string)l_rstDtsPayJob["VPNAME"]).TrimEnd();
                    l_iUseEnrichment = (short)l_rstDtsPayJob["USEENRICHMENT"];
                    p_blnContinue = true;
                }
                l_rstDtsPayJob.Close();
                l_rstDtsPayJob = null;
                if (!string.IsNullOrEmpty(l_strIdJob))
                {
                    // Collects the batches of every original file of the job, each with its import
                    // type.
                    l_cmdActiveCmd.CommandText = "SELECT IDBATCH,IMPTYPE FROM DTSPAYORIFILE,DTSPAYBATCH WHERE DTSPAYORIFILE.IDFILE = DTSPAYBATCH.IDFILE AND DTSPAYORIFILE.IDJOB = '" + l_strIdJob + "'";
                    l_rstDtsPayJob = l_cmdActiveCmd.Execute(out l_RecordsAffected, Options);
                    while (!l_rstDtsPayJob.EOF)
                    {
                        // IDBATCH is read as decimal and kept as text, mapped to its IMPTYPE.
                        // Int64.Parse turns it back into a number for each call below.
                        hashIdBatch.Add(((decimal)l_rstDtsPayJob["IDBATCH"]).ToString(), (string)l_rstDtsPayJob["IMPTYPE"]);
                        l_rstDtsPayJob.MoveNext();
                    }
                    l_rstDtsPayJob.Close();
                    l_rstDtsPayJob = null;

                    try
                    {
                        l_cmdActiveCmd.CommandText = "UPDATE DTSPAYJOB SET JOBSTATUS = 11 WHERE IDJOB = '" + l_strIdJob + "'";
                        l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                    }
                    catch (Exception ex)
                    {
                        // A failed status 11 update is printed in Debug mode only, and processing
                        // continues.
                        if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] ExecutePayBatch(3) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                    }
                }

                // Released before the batch work. l_bLocked is cleared so the catch does not
                // release the mutex again.
                if (l_bLocked)
                {
                    ((Mutex)m_mutexHndTaskII[p_strWorkGroup]).ReleaseMutex();
                    l_bLocked = false;
                }

                if (!String.IsNullOrEmpty(l_strIdJob) && l_oConnection != null)
                {
                    if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] ExecutePayBatch(5) Workgroup {" + p_strWorkGroup + "} Job {" + l_strIdJob + "} was handled.");

                    try
                    {
                        foreach (DictionaryEntry de in hashIdBatch)
                        {
                            if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] ExecutePayBatch(7) Workgroup {" + p_strWorkGroup + "} Job {" + l_strIdJob + "} Idbatch {" + de.Key.ToString() + "} VirType {" + de.Value.ToString() + "} was handled to Check.");

                            // A new IMP per batch, running as $SYSTEM$ with the job's VPNAME as
                            // entity.
                            IMP l_imp = new IMP();
                            l_imp.EntityName = l_strVpName;
                            l_imp.DsnFiType = l_iDsnFiType;
                            l_imp.DsnFi = l_oConnection.ActiveConnection;
                            l_imp.UserName = "$SYSTEM$";
                            l_imp.FullUser_Name = l_oConnection.Code;
                            l_imp.TypeImp = "A";
                            l_imp.ImpConfigFile = m_strInstallPath + "impfield.xml";
                            l_imp.IdJob = l_strIdJob;
                            l_imp.GenRpt = false;
                            l_imp.DebugMode = Debug;

                            // USEENRICHMENT 1 adds an Enrichment call before Check for each batch.
                            if (l_iUseEnrichment == 1)
                            {
                                string l_strOut="";
                                l_imp.Enrichment(de.Value.ToString(), Int64.Parse(de.Key.ToString()), "0", "0", "0", "1", ref l_strOut);
                            }
                            // Check runs for every batch before CreateRemise and AvailableRmForGen
                            // are called for it.
                            l_imp.Check(de.Value.ToString(), Int64.Parse(de.Key.ToString()), null, null, "TRN", null);
                            l_imp = null;
                            if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] ExecutePayBatch(8) Workgroup {" + p_strWorkGroup + "} Job {" + l_strIdJob + "} Idbatch {" + de.Key.ToString() + "} VirType {" + de.Value.ToString() + "} was handled to CreateRemise and AvailableRmForGen.");

                            int l_iOutput = 0;
                            DTSPAYMENT.REQUESTDATA l_requestData = new DTSPAYMENT.REQUESTDATA();
                            l_requestData.Add("CORRECT_DATE_OF_REM", "0");
                            l_requestData.Add("ANNULBATCH", "0");
                            // The request data is passed through an object variable because
                            // AvailableRmForGen takes it by ref as an object.
                            Object l_vData = l_requestData;
                            DTSPAYMENT.CONSTITUTE l_oConstitute = new DTSPAYMENT.CONSTITUTE();
                            l_oConstitute.EntityName = l_strVpName;
                            l_oConstitute.DsnFiType = l_iDsnFiType;
                            l_oConstitute.DsnFi = l_oConnection.ActiveConnection;
                            l_oConstitute.UserName = "$SYSTEM$";
                            l_oConstitute.FullUser_Name = l_oConnection.Code;
                            l_oConstitute.GenRpt = false;
                            l_oConstitute.CreateRemise(de.Value.ToString(), Int64.Parse(de.Key.ToString()), null, ref l_iOutput);
                            l_oConstitute.AvailableRmForGen(de.Value.ToString(), Int64.Parse(de.Key.ToString()), null, ref l_vData);
                            l_vData = null;
                        }

                        // Status 20 is written only when every batch got through the loop. A
                        // failure in the loop skips this and records 13 instead.
                        try
                        {
                            l_cmdActiveCmd.CommandText = "UPDATE DTSPAYJOB SET JOBSTATUS = 20 WHERE IDJOB = '" + l_strIdJob + "'";
                            l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                        }
                        catch (Exception ex)
                        {
                            string l_strErrMsg = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] ExecutePayBatch(9) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                            if (Debug) Console.WriteLine(l_strErrMsg);
                            PayLog.WriteLogError(l_strErrMsg);

                            m_LogError(l_strIdJob, l_strErrMsg, l_oConnection.ActiveConnection, 13);
                        }
                    }
                    catch (Exception ex)
                    {
                        string l_strErrMsg = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] ExecutePayBatch(6) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                        if (Debug) Console.WriteLine(l_strErrMsg);
                        PayLog.WriteLogError(l_strErrMsg);

                        m_LogError(l_strIdJob, l_strErrMsg, l_oConnection.ActiveConnection, 13);
                    }

                    // Generation has its own try, so it is still attempted after a batch failure
                    // has recorded 13. GeneratePayFile runs once per distinct IMPTYPE; for
                    // example, batches of types vts, vts and vdom give two calls.
                    try
                    {
                        if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] ExecutePayBatch(9) Workgroup {" + p_strWorkGroup + "} Job {" + l_strIdJob + "} was handled to CreateRemise and AvailableRmForGen.");
                        List<string> l_strGenerateTypeList = new List<string>();
                        foreach (DictionaryEntry de in hashIdBatch)
                        {
                            if (!l_strGenerateTypeList.Contains(de.Value.ToString()))
                            {
                                l_strGenerateTypeList.Add(de.Value.ToString());
                                DTSPAYMENT.CONSTITUTE l_oConstitute = new DTSPAYMENT.CONSTITUTE();
                                l_oConstitute.EntityName = l_strVpName;
                                l_oConstitute.DsnFiType = l_iDsnFiType;
                                l_oConstitute.DsnFi = l_oConnection.ActiveConnection;
                                l_oConstitute.UserName = "$SYSTEM$";
                                l_oConstitute.FullUser_Name = l_oConnection.Code;
                                l_oConstitute.DebugMode = Debug;
                                l_oConstitute.GenRpt = false;
                                l_oConstitute.Workgroup = p_strWorkGroup;
                                l_oConstitute.GeneratePayFile(de.Value.ToString(), true, l_strIdJob);
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        string l_strErrMsg = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] ExecutePayBatch(6) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                        if (Debug) Console.WriteLine(l_strErrMsg);
                        PayLog.WriteLogError(l_strErrMsg);

                        m_LogError(l_strIdJob, l_strErrMsg, l_oConnection.ActiveConnection, 13);
                    }
                }
                else
                {
                    if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] ExecutePayBatch(4) Workgroup {" + p_strWorkGroup + "} There is no job available.");
                }

                return;
            }
            catch (Exception ex)
            {
                if (l_bLocked)
                {
                    ((Mutex)m_mutexHndTaskII[p_strWorkGroup]).ReleaseMutex();
                }

                string l_strMsgToLog = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] ExecutePayBatch(2) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                if (Debug) Console.WriteLine(l_strMsgToLog);
                // log windows
                PayLog.WriteLogError(l_strMsgToLog);
                // Log l'erreur dans DTSPAYJOB
                if (!string.IsNullOrEmpty(l_strIdJob))
                {
                    // Reached only for errors outside the inner blocks, such as the first queries.
                    // After the mutex is released l_bLocked is false, so it is never released
                    // twice.
                    m_LogError(l_strIdJob, l_strMsgToLog, l_oConnection.ActiveConnection, 13);
                }
            }
            finally
            {
                if (l_Conn != null && l_Conn.State == (int)ObjectStateEnum.adStateOpen)
                {
                    l_Conn.Close();
                }
            }
        }

            /// <summary>
            /// Runs one pending TRANSACTION control job from DTSAFJOB. It marks the job and its
            /// history row 1, passes the file to the provider named in PROVIDER through CTRLPAY,
            /// polls for results where that provider needs it, then writes status 2 and moves the
            /// file's execution and bank-file statuses forward. Any error reaches the outer catch,
            /// which stores status 3 through m_LogErrorAf. The third mutex is taken for each
            /// database or provider step, never across the polling waits.
            /// </summary>
            public void ExecuteValidPay(string p_strWorkGroup, ref bool p_blnContinue)
        {
            p_blnContinue = false;
            ADODB.Connection l_Conn = new Connection();
            int l_iTransaction = 0;

            ADODB.Command l_cmdActiveCmd = new ADODB.Command();
            object l_RecordsAffected = Type.Missing;
            ADODB.Recordset l_rstDtsAfJob = null;
            short l_iDsnFiType = (short)DATA_BASE_TYPE.ORACLE;
            string l_strIdJob = "";
            string l_strRequest = "";
            string l_strVpName = "";
            string l_strProvider = "";
            UMAPIUser l_oConnection = null;
            Boolean l_bLocked = false;

            try
            {
                if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] ExecuteValidPay(1) Workgroup {" + p_strWorkGroup + "} Try to handle a job.");
                l_oConnection = new UMAPIUser();

                l_oConnection.Workgroup = p_strWorkGroup;
                l_oConnection.Code = PayAsyncUser;

                l_bLocked = ((Mutex)m_mutexHndTaskIII[p_strWorkGroup]).WaitOne();

                l_Conn.Open(l_oConnection.ActiveConnection, "", "", -1);

                if (l_Conn.Properties["DBMS Name"].Value.StartsWith("Microsoft", true, null))
                {
                    l_iDsnFiType = (short)DATA_BASE_TYPE.SQLSERVER;
                }

                l_cmdActiveCmd.ActiveConnection = l_Conn;
                // Oldest first, and only jobs with CTRLTYPE TRANSACTION are handled here.
                l_cmdActiveCmd.CommandText = "SELECT IDJOB,REQUEST,VPNAME,PROVIDER FROM DTSAFJOB WHERE JOBSTATUS = 0 AND WORKGROUP = '" + p_strWorkGroup + "' AND CTRLTYPE = 'TRANSACTION' ORDER BY DATECREA ASC";
                object Options = Type.Missing;
                l_rstDtsAfJob = l_cmdActiveCmd.Execute(out l_RecordsAffected, Options);
                if (!l_rstDtsAfJob.EOF)
                {
                    l_strRequest = (string)l_rstDtsAfJob["REQUEST"];
                    l_strIdJob = ((string)l_rstDtsAfJob["IDJOB"]).TrimEnd();
                    l_strProvider = ((string)l_rstDtsAfJob["PROVIDER"]).TrimEnd();
                    l_strVpName = ((string)l_rstDtsAfJob["VPNAME"]).TrimEnd();
                    p_blnContinue = true;
                }
                l_rstDtsAfJob.Close();
                l_rstDtsAfJob = null;
                
                try
                {
                    if (!string.IsNullOrWhiteSpace(l_strIdJob))
                    {
                        // The job and its history row move to status 1 together in one
                        // transaction, and the start date is set at the same time.
                        l_iTransaction = l_Conn.BeginTrans();

                        l_cmdActiveCmd.CommandText = "UPDATE DTSAFJOB SET JOBSTATUS = 1 WHERE IDJOB = '" + l_strIdJob + "'";
                        l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                        l_cmdActiveCmd.CommandText = "UPDATE DTSAFPROC_EXEC_HST SET DATE_BEGIN = {fn now()}, STATUS = 1 WHERE IDJOB = '" + l_strIdJob + "'";
                        l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                        l_Conn.CommitTrans();
                    }
                }
                catch (Exception ex)
                {
                    if (l_iTransaction != 0) l_Conn.RollbackTrans();
                    string l_strErrMsg = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] ExecuteValidPay(3) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                    if (Debug) Console.WriteLine(l_strErrMsg);
                    throw new Exception(l_strErrMsg);
                }

                // Released before the provider work, so claiming the next job of the workgroup is
                // not blocked for the whole control.
                if (l_bLocked)
                {
                    l_bLocked = false;
                    ((Mutex)m_mutexHndTaskIII[p_strWorkGroup]).ReleaseMutex();
                }


                if ( !string.IsNullOrEmpty(l_strIdJob) && l_oConnection != null)
                {
                    if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] ExecuteValidPay(5) Workgroup {" + p_strWorkGroup + "} Job {" + l_strIdJob + "} was handled.");

                    try
                    {
                        CTRLPAY l_ctrlPay = new CTRLPAY();
                        PayPostTrnToCtrl l_reqPayPostTrn = new JavaScriptSerializer() { MaxJsonLength = Int32.MaxValue }.Deserialize<PayPostTrnToCtrl>(l_strRequest);
                        string l_strResultFile = "";
                        // The file is optional. Without it l_strResultFile stays empty and the
                        // later File.Exists check is false.
                        if (!string.IsNullOrWhiteSpace(l_reqPayPostTrn.file))
                        {
                            l_strResultFile = JsonHelpers.UnzipInFile(System.Convert.FromBase64String(l_reqPayPostTrn.file), l_strIdJob, "in", true);
                        }
                        l_ctrlPay.EntityName = l_reqPayPostTrn.origin;
                        l_ctrlPay.DsnFiType = l_iDsnFiType;
                        l_ctrlPay.DsnFi = l_oConnection.ActiveConnection;
                        l_ctrlPay.UserName = l_oConnection.Code;
                        l_ctrlPay.DebugMode = Debug;
                        // PROVIDER must be one of three exact, case-sensitive values. Anything
                        // else fails the job with status 3.
                        if (l_strProvider != "TRUSTPAIR" && l_strProvider != "SAGE" && l_strProvider != "SisId") {
                            throw new Exception("Unknown provider [" + l_strProvider + "]");
                        }
                        // A JSON request for the provider configured through HashTrustpairMode is
                        // only posted. The job goes to status 2, and this call does no polling and
                        // no bank-file update.
                        if (l_reqPayPostTrn.format == "JSON" && l_strProvider == "TRUSTPAIR")
                        {
                            string l_strMode = "";
                            string l_strBearerToken = "";
                            // Mode lookup tries <origin>_<workgroup> first, then <origin>_DEFAULT.
                            // For example, origin V1 in WG1 tries V1_WG1 and then V1_DEFAULT, and
                            // throws if neither exists. The bearer token follows the same rule.
                            if (HashTrustpairMode.ContainsKey(l_reqPayPostTrn.origin + "_" + p_strWorkGroup))
                            {
                                l_strMode = HashTrustpairMode[l_reqPayPostTrn.origin + "_" + p_strWorkGroup].ToString();
                            }
                            else if (HashTrustpairMode.ContainsKey(l_reqPayPostTrn.origin + "_" + "DEFAULT"))
                            {
                                l_strMode = HashTrustpairMode[l_reqPayPostTrn.origin + "_" + "DEFAULT"].ToString();
                            }
                            else
                            {
                                throw new Exception("Mode not found [" + l_reqPayPostTrn.origin + "_DEFAULT] or [" + l_reqPayPostTrn.origin + "_" + p_strWorkGroup + "]");
                            }
                            if (HashTrustpairBearerToken.ContainsKey(l_reqPayPostTrn.origin + "_" + p_strWorkGroup))
                            {
                                l_strBearerToken = HashTrustpairBearerToken[l_reqPayPostTrn.origin + "_" + p_strWorkGroup].ToString();
                            }
                            else if (HashTrustpairBearerToken.ContainsKey(l_reqPayPostTrn.origin + "_" + "DEFAULT"))
                            {
                                l_strBearerToken = HashTrustpairBearerToken[l_reqPayPostTrn.origin + "_" + "DEFAULT"].ToString();
                            }
                            else
                            {
                                throw new Exception("Bearer Token not found [" + l_reqPayPostTrn.origin + "_DEFAULT] or [" + l_reqPayPostTrn.origin + "_" + p_strWorkGroup + "]");
                            }

                            l_ctrlPay.PostValidPayByTrustpair(l_strMode, l_strBearerToken, l_strResultFile, l_strIdJob);

                            try
                            {
                                // Status 2 is committed in its own transaction. A failure here
                                // rolls back and rethrows, so the outer catch records status 3.
                                l_iTransaction = l_Conn.BeginTrans();

                                // en attente de resultat
                                l_cmdActiveCmd.CommandText = "UPDATE DTSAFJOB SET JOBSTATUS = 2 WHERE IDJOB = '" + l_strIdJob + "'";
                                l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                                l_Conn.CommitTrans();
                            }
                            catch (Exception ex)
                            {
                                if (l_iTransaction != 0) l_Conn.RollbackTrans();
                                string l_strErrMsg = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] ExecuteValidPay(7) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                                if (Debug) Console.WriteLine(l_strErrMsg);
                                throw new Exception(l_strErrMsg);
                            }

                        }
                        else
                        {
                            bool l_bCanceling = false;
                            // Every path that is not a plain post needs fileid. It identifies the
                            // file in the provider calls and in the status updates below.
                            if (string.IsNullOrWhiteSpace(l_reqPayPostTrn.fileid))
                            {
                                throw new Exception("File id empty.");
                            }
                            if (l_strProvider == "TRUSTPAIR")
                            {
                                string l_strMode = "";
                                string l_strBearerToken = "";
                                if (HashTrustpairMode.ContainsKey(l_reqPayPostTrn.origin + "_" + p_strWorkGroup))
                                {
                                    l_strMode = HashTrustpairMode[l_reqPayPostTrn.origin + "_" + p_strWorkGroup].ToString();
                                }
                                else if (HashTrustpairMode.ContainsKey(l_reqPayPostTrn.origin + "_" + "DEFAULT"))
                                {
                                    l_strMode = HashTrustpairMode[l_reqPayPostTrn.origin + "_" + "DEFAULT"].ToString();
                                }
                                else
                                {
                                    throw new Exception("Mode not found [" + l_reqPayPostTrn.origin + "_DEFAULT] or [" + l_reqPayPostTrn.origin + "_" + p_strWorkGroup + "]");
                                }
                                if (HashTrustpairBearerToken.ContainsKey(l_reqPayPostTrn.origin + "_" + p_strWorkGroup))
                                {
                                    l_strBearerToken = HashTrustpairBearerToken[l_reqPayPostTrn.origin + "_" + p_strWorkGroup].ToString();
                                }
                                else if (HashTrustpairBearerToken.ContainsKey(l_reqPayPostTrn.origin + "_" + "DEFAULT"))
                                {
                                    l_strBearerToken = HashTrustpairBearerToken[l_reqPayPostTrn.origin + "_" + "DEFAULT"].ToString();
                                }
                                else
                                {
                                    throw new Exception("Bearer Token not found [" + l_reqPayPostTrn.origin + "_DEFAULT] or [" + l_reqPayPostTrn.origin + "_" + p_strWorkGroup + "]");
                                }
                                // The mutex is held only around the provider call, not during the
                                // waits below.
                                l_bLocked = ((Mutex)m_mutexHndTaskIII[p_strWorkGroup]).WaitOne();
                                l_ctrlPay.CtrlTrnByTrustpair(l_strMode, l_strBearerToken, l_reqPayPostTrn.fileid, ref l_bCanceling, l_strIdJob);
                                if (l_bLocked)
                                {
                                    l_bLocked = false;
                                    ((Mutex)m_mutexHndTaskIII[p_strWorkGroup]).ReleaseMutex();
                                }
                                // poll the control results, waiting longer (in seconds) between each attempt
                                int[] l_ArrInterval = new int[] { 1, 10, 60, 120, 240, 480 }; ;
                                // l_iCptIntervalIndex counts follow calls: there are at most six,
                                // and the sixth learns it is the last through the final argument.
                                // After call n the wait is l_ArrInterval[n-1] seconds, so a run
                                // that asks to retry every time waits 1+10+60+120+240+480 = 911
                                // seconds in total.
                                int l_iCptIntervalIndex = 0;
                                bool l_bTryAgain = true;
                                while ( l_bTryAgain == true && l_iCptIntervalIndex <= 5)
                                {
                                    l_bLocked = ((Mutex)m_mutexHndTaskIII[p_strWorkGroup]).WaitOne();
                                    // The follow call returns true to ask for another attempt, and
                                    // through the ref argument it can set the cancel flag read
                                    // later.
                                    l_bTryAgain = l_ctrlPay.FollowCtrlPayByTrustpair(l_strMode, l_strBearerToken, l_reqPayPostTrn.fileid, l_strIdJob, ref l_bCanceling, l_iCptIntervalIndex == 5);
                                    l_iCptIntervalIndex = l_iCptIntervalIndex + 1;
                                    if (l_bLocked)
                                    {
                                        l_bLocked = false;
                                        ((Mutex)m_mutexHndTaskIII[p_strWorkGroup]).ReleaseMutex();
                                    }
                                    if (l_bTryAgain == true) {Thread.Sleep(1000 * l_ArrInterval[l_iCptIntervalIndex - 1]);}
                                }
                            }
                            else if (l_strProvider == "SisId")
                            {
                                string l_strMode = "";
                                string l_strBearerToken = "";
                                if (HashSisIdMode.ContainsKey(l_reqPayPostTrn.origin + "_" + p_strWorkGroup))
                                {
                                    l_strMode = HashSisIdMode[l_reqPayPostTrn.origin + "_" + p_strWorkGroup].ToString();
                                }
                                else if (HashSisIdMode.ContainsKey(l_reqPayPostTrn.origin + "_" + "DEFAULT"))
                                {
                                    l_strMode = HashSisIdMode[l_reqPayPostTrn.origin + "_" + "DEFAULT"].ToString();
                                }
                                else
                                {
                                    throw new Exception("Mode not found [" + l_reqPayPostTrn.origin + "_DEFAULT] or [" + l_reqPayPostTrn.origin + "_" + p_strWorkGroup + "]");
                                }
                                if (HashSisIdBearerToken.ContainsKey(l_reqPayPostTrn.origin + "_" + p_strWorkGroup))
                                {
                                    l_strBearerToken = HashSisIdBearerToken[l_reqPayPostTrn.origin + "_" + p_strWorkGroup].ToString();
                                }
                                else if (HashSisIdBearerToken.ContainsKey(l_reqPayPostTrn.origin + "_" + "DEFAULT"))
                                {
                                    l_strBearerToken = HashSisIdBearerToken[l_reqPayPostTrn.origin + "_" + "DEFAULT"].ToString();
                                }
                                else
                                {
                                    throw new Exception("Bearer Token not found [" + l_reqPayPostTrn.origin + "_DEFAULT] or [" + l_reqPayPostTrn.origin + "_" + p_strWorkGroup + "]");
                                }
                                // Same handling as the branch above, with the mode and token
                                // tables of this provider.
                                l_bLocked = ((Mutex)m_mutexHndTaskIII[p_strWorkGroup]).WaitOne();
                                l_ctrlPay.CtrlTrnBySisId(l_strMode, l_strBearerToken, l_reqPayPostTrn.fileid, ref l_bCanceling, l_strIdJob);
                                if (l_bLocked)
                                {
                                    l_bLocked = false;
                                    ((Mutex)m_mutexHndTaskIII[p_strWorkGroup]).ReleaseMutex();
                                }
                                // poll the control results, waiting longer (in seconds) between each attempt
                                int[] l_ArrInterval = new int[] { 1, 10, 60, 90,120,150,180,240,320,480 };
                                // At most ten follow calls, the tenth flagged as last. The waits
                                // add up to 1+10+60+90+120+150+180+240+320+480 = 1651 seconds when
                                // every call asks to retry.
                                int l_iCptIntervalIndex = 0;
                                bool l_bTryAgain = true;
                                while (l_bTryAgain == true && l_iCptIntervalIndex <= 9)
                                {
                                    l_bLocked = ((Mutex)m_mutexHndTaskIII[p_strWorkGroup]).WaitOne();
                                    l_bTryAgain = l_ctrlPay.FollowCtrlPayBySisId(l_strMode, l_strBearerToken, l_reqPayPostTrn.fileid, l_strIdJob, ref l_bCanceling, l_iCptIntervalIndex == 9);
                                    l_iCptIntervalIndex = l_iCptIntervalIndex + 1;
                                    if (l_bLocked)
                                    {
                                        l_bLocked = false;
                                        ((Mutex)m_mutexHndTaskIII[p_strWorkGroup]).ReleaseMutex();
                                    }
                                    if (l_bTryAgain == true) { Thread.Sleep(1000 * l_ArrInterval[l_iCptIntervalIndex - 1]); }
                                }
                            }
                            else if (l_strProvider == "SAGE")
                            {
                                if (string.IsNullOrWhiteSpace(l_reqPayPostTrn.fileid))
                                {
                                    throw new Exception("Rule id empty.");
                                }
                                l_bLocked = ((Mutex)m_mutexHndTaskIII[p_strWorkGroup]).WaitOne();
                                // One control call with the file id and the rule, with no polling
                                // after it.
                                l_ctrlPay.CtrlTrn(l_reqPayPostTrn.fileid, l_reqPayPostTrn.rule, ref l_bCanceling);
                                if (l_bLocked)
                                {
                                    l_bLocked = false;
                                    ((Mutex)m_mutexHndTaskIII[p_strWorkGroup]).ReleaseMutex();
                                }
                            }


                            try
                            {
                                // fileid is escaped once and reused in every literal below.
                                string l_strFileIdSql = m_EscapeSql(l_reqPayPostTrn.fileid);
                                // All the closing updates run in one transaction while the mutex
                                // is held, so two jobs of the same file cannot both compute the
                                // final counts at once.
                                l_bLocked = ((Mutex)m_mutexHndTaskIII[p_strWorkGroup]).WaitOne();
                                l_iTransaction = l_Conn.BeginTrans();

                                l_cmdActiveCmd.CommandText = "UPDATE DTSAFJOB SET JOBSTATUS = 2 WHERE IDJOB = '" + l_strIdJob + "'";
                                l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                                l_cmdActiveCmd.CommandText = "UPDATE DTSAFPROC_EXEC_HST SET DATE_END = {fn now()}, STATUS = 2 WHERE IDJOB = '" + l_strIdJob + "'";
                                l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                                // The execution row moves to 2 only if it is not already 3 and no
                                // history row of the file is still in status 0 or 1, which means
                                // this was the last running task.
                                l_cmdActiveCmd.CommandText = "UPDATE DTSAFPROC_EXEC SET DTSAFPROC_EXEC.STATUS = 2 WHERE DTSAFPROC_EXEC.STATUS <> 3 AND DTSAFPROC_EXEC.FILE_ID = '" + l_strFileIdSql + "' AND (SELECT COUNT(*) FROM  DTSAFPROC_EXEC_HST WHERE DTSAFPROC_EXEC_HST.STATUS IN (0,1) AND DTSAFPROC_EXEC_HST.FILE_ID = DTSAFPROC_EXEC.FILE_ID) = 0";
                                l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                                // Counts for the file: tasks in the procedure, history rows
                                // finished OK (2) and in error (3), and bank-file lines with a
                                // non-zero AFANOID.
                                l_cmdActiveCmd.CommandText = @"SELECT T1.NBTASKALL,T2.NBREXECTASKOK,T3.NBREXECTASKNOK,T4.NBRANO  FROM
                                                              (SELECT COUNT(*) AS NBTASKALL FROM DTSPAYPROC_TASK WHERE DTSPAYPROC_TASK.IDPROC = (SELECT IDPROC FROM DTSAFPROC_EXEC WHERE FILE_ID = '" + l_strFileIdSql + @"')) T1
                                                             ,(SELECT COUNT(*) AS NBREXECTASKOK FROM DTSAFPROC_EXEC_HST WHERE STATUS = 2 AND FILE_ID = '" + l_strFileIdSql + @"') T2
                                                             ,(SELECT COUNT(*) AS NBREXECTASKNOK FROM DTSAFPROC_EXEC_HST WHERE STATUS = 3 AND FILE_ID = '" + l_strFileIdSql + @"') T3 
                                                             ,(SELECT COUNT(*) AS NBRANO FROM DTSAFBANKFILECP WHERE AFANOID <> 0 AND FILE_ID = '" + l_strFileIdSql + @"') T4";
                                l_rstDtsAfJob = l_cmdActiveCmd.Execute(out l_RecordsAffected, Options);
                                int l_iCheckNBTACheckEndPlannedTap = (int)l_rstDtsAfJob["NBTASKALL"];
                                int l_iCheckNBTACheckEndPlannedTapOK = (int)l_rstDtsAfJob["NBREXECTASKOK"];
                                int l_iCheckNBTACheckEndPlannedTapNOK = (int)l_rstDtsAfJob["NBREXECTASKNOK"];
                                int l_iCheckNBTACheckEndPlannedTapANO = (int)l_rstDtsAfJob["NBRANO"];
                                l_rstDtsAfJob.Close();
                                l_rstDtsAfJob = null;

                                // With ctrlano 1, the bank file changes status only once every
                                // task has finished. Otherwise it gets 19 or 20 straight away.
                                if (l_reqPayPostTrn.ctrlano != null && l_reqPayPostTrn.ctrlano == "1")
                                {

                                    // A cancel request together with the cancel flag set by a
                                    // provider call puts the bank file in status 21. The &
                                    // operator evaluates both operands but gives the same result
                                    // as && here.
                                    if (l_reqPayPostTrn.cancelfileafteraf == "1" & l_bCanceling)
                                    {
                                        l_cmdActiveCmd.CommandText = "UPDATE DTSAFBANKFILE SET STATUS = 21, STATUS_DATE = {fn now()}  WHERE STATUS NOT IN (21) AND FILE_ID = '" + l_strFileIdSql + "'";
                                        l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                                    }
                                    else if (l_iCheckNBTACheckEndPlannedTap == l_iCheckNBTACheckEndPlannedTapOK + l_iCheckNBTACheckEndPlannedTapNOK)
                                    {
                                        // When all tasks are finished, the bank file gets 19 if
                                        // any task failed and 20 otherwise, unless it is already
                                        // 19, 20 or 21. For example, 4 tasks with 3 OK and 1 in
                                        // error gives 4 = 3 + 1 and status 19; 3 OK and 0 in error
                                        // leaves the file unchanged.
                                        l_cmdActiveCmd.CommandText = "UPDATE DTSAFBANKFILE SET STATUS = " + (l_iCheckNBTACheckEndPlannedTapNOK > 0 ? "19" : "20") + ", STATUS_DATE = {fn now()}  WHERE STATUS NOT IN (19,20,21) AND FILE_ID = '" + l_strFileIdSql + "'";
                                        l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                                        if (l_reqPayPostTrn.cleanfileafteraf == "1")
                                        {
                                            // Committed first and l_iTransaction cleared, so the
                                            // final commit below is skipped. MANAGEFILE then gets
                                            // its own connection string, transport settings and
                                            // send commands.
                                            l_Conn.CommitTrans();
                                            l_iTransaction = 0;
                                            MANAGEFILE l_manageFile = new MANAGEFILE();
                                            l_manageFile.DebugMode = Debug;
                                            l_manageFile.DsnFiType = l_iDsnFiType;
                                            l_manageFile.DsnFi = l_oConnection.ActiveConnection;
                                            l_manageFile.HashSendFileCmd = HashSendFileCmd;
                                            l_manageFile.TransportWorkgroup = m_strTransportWorkgroup;
                                            l_manageFile.TransportUser = PayAsyncUser;
                                            // Lines with a non-zero AFANOID lead to
                                            // CleanAndEndWorkflow, otherwise EndWorkFlow is
                                            // called.
                                            if (l_iCheckNBTACheckEndPlannedTapANO > 0)
                                            {
                                                l_manageFile.CleanAndEndWorkflow(l_reqPayPostTrn.fileid, p_strWorkGroup, AfBkfileRoot);
                                            }
                                            else
                                            {
                                                l_manageFile.EndWorkFlow(l_reqPayPostTrn.fileid, p_strWorkGroup, AfBkfileRoot);
                                            }
                                        }
                                        else
                                        {
                                            // Without cleaning, the workflow is ended only when
                                            // sending is requested and no line has a non-zero
                                            // AFANOID.
                                            if (l_reqPayPostTrn.sendfileafteraf == "1" && l_iCheckNBTACheckEndPlannedTapANO == 0)
                                            {
                                                l_Conn.CommitTrans();
                                                l_iTransaction = 0;
                                                MANAGEFILE l_manageFile = new MANAGEFILE();
                                                l_manageFile.DebugMode = Debug;
                                                l_manageFile.DsnFiType = l_iDsnFiType;
                                                l_manageFile.DsnFi = l_oConnection.ActiveConnection;
                                                l_manageFile.HashSendFileCmd = HashSendFileCmd;
                                                l_manageFile.TransportWorkgroup = m_strTransportWorkgroup;
                                                l_manageFile.TransportUser = PayAsyncUser;
                                                l_manageFile.EndWorkFlow(l_reqPayPostTrn.fileid, p_strWorkGroup, AfBkfileRoot);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    l_cmdActiveCmd.CommandText = "UPDATE DTSAFBANKFILE SET STATUS = " + (l_iCheckNBTACheckEndPlannedTapNOK > 0 ? "19" : "20") + ", STATUS_DATE = {fn now()}  WHERE STATUS NOT IN (19,20,21) AND FILE_ID = '" + l_strFileIdSql + "'";
                                    l_cmdActiveCmd.Execute(out l_RecordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                                }

                                // Commits unless a branch above has already committed and cleared
                                // l_iTransaction.
                                if (l_iTransaction != 0) l_Conn.CommitTrans();
                                if (l_bLocked)
                                {
                                    l_bLocked = false;
                                    ((Mutex)m_mutexHndTaskIII[p_strWorkGroup]).ReleaseMutex();
                                }
                            }
                            catch (Exception ex)
                            {
                                if (l_iTransaction != 0) l_Conn.RollbackTrans();
                                string l_strErrMsg = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] ExecuteValidPay(7) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                                if (Debug) Console.WriteLine(l_strErrMsg);
                                throw new Exception(l_strErrMsg);
                            }
                        }
                        // The unpacked control file is removed unless Debug is set. File.Exists is
                        // false for the empty path left when the request had no file.
                        if (!Debug)
                        {
                            if (File.Exists(l_strResultFile))
                            {
                                File.Delete(l_strResultFile);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        string l_strErrMsg = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] ExecuteValidPay(4) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                        if (Debug) Console.WriteLine(l_strErrMsg);
                        throw new Exception(l_strErrMsg);
                    }
                }
                else
                {
                    if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] ExecuteValidPay(6) Workgroup {" + p_strWorkGroup + "} There is no job available.");
                }

                return;
            }
            catch (Exception ex)
            {
                // l_bLocked is true only while one of the mutex sections is open, so the catch
                // releases only a mutex this call still holds.
                if (l_bLocked)
                {
                    ((Mutex)m_mutexHndTaskIII[p_strWorkGroup]).ReleaseMutex();
                }

                string l_strMsgToLog = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId + "] ExecuteValidPay(2) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                if (Debug) Console.WriteLine(l_strMsgToLog);
                // log windows
                PayLog.WriteLogError(l_strMsgToLog);
                if (!string.IsNullOrEmpty(l_strIdJob))
                {
                    // m_LogErrorAf sets the job, its history row and the file's execution row to
                    // 3, and may close the bank file with 19.
                    m_LogErrorAf(l_strIdJob, l_strMsgToLog, l_oConnection.ActiveConnection, 3);
                }
            }
            finally
            {
                if (l_Conn != null && l_Conn.State == (int)ObjectStateEnum.adStateOpen)
                {
                    l_Conn.Close();
                }
            }
        }
    }

}

/*
 * Runs the per-workgroup stages of a bank-file pipeline kept in database tables reached through
 * ADODB, plus folder watchers that turn dropped files into jobs and archive them.
 * ExecDematBankFile takes a file row from status 0 through 1 to 2 or 3. AssosBankFileAndProc links
 * a status-2 file to a workflow procedure and sets it to 10. ExecAutomate claims that link and
 * moves the file to 18 or 11. ExecNotificationAf emails counts of recent status changes, and
 * DeleteBankFile purges old rows. GetListOfWorkGroup must run first, because it fills the static
 * per-group mutex and widget tables that every other stage indexes.
 */
using ADODB;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Threading;
using System.Web.Script.Serialization;
using System.Xml.XPath;

namespace TorsaTo
{
    /// <summary>
    /// Holds no instance state of its own: the mutex tables, widget profiles, watchers and signal
    /// dictionaries are static, so every instance and thread shares them. ExecNotificationAf,
    /// ExecAutomate, AssosBankFileAndProc, ExecDematBankFile, ExecPostBankFile and DeleteBankFile
    /// each take one workgroup. Each opens its own connection as that group's AfAsyncUser and waits
    /// on the group's named mutex for its stage. Each logs failures to the event logger instead of
    /// rethrowing and closes its connection in finally.
    /// </summary>
    public class AfTasks
    {

        /// <summary>
        /// Loads the widget profile document from the install folder named in the registry, but
        /// only while the shared navigator is still null.
        /// </summary>
        public AfTasks()
        {

            // The navigator is static, so the first instance in the process parses the XML and
            // later instances reuse it; ExecDematBankFile passes it into every BankFile it builds.
            if (m_objNavXmlWidget == null)
            {
                string strPathInstall = "";
                // OpenSubKey with only a name opens the key read-only under HKEY_LOCAL_MACHINE;
                // when the key is absent the path stays empty.
                Microsoft.Win32.RegistryKey subKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\RALDEVIO\\Common");
                if(subKey != null)
                {
                    strPathInstall = subKey.GetValue("INSTALLPATH").ToString();
                    subKey.Close();
                }
                // Adds a trailing backslash when the last character is not one, so C:\App becomes
                // C:\App\ and the file name can be appended.
                if (String.Compare(strPathInstall.Substring(strPathInstall.Length - 1, 1), "\\") != 0)
                {
                    strPathInstall = strPathInstall + "\\";
                }
                // XPathDocument loads the whole file into a read-only in-memory tree; a missing or
                // malformed file throws out of the constructor.
                XPathDocument objXmlWidget = new XPathDocument(strPathInstall + "\\dts_profilswidget.xml");
                m_objNavXmlWidget = objXmlWidget.CreateNavigator();

            }

        }

        #region Variables && Methods

        /// <summary>
        /// Shape of one entry in the DefaultWidgetModel JSON: the workgroup it applies to, the
        /// profile name to use and the catalog text to use.
        /// </summary>
        class defaultwidgetmodel
        {
            public string tenant { get; set; }
            public string model { get; set; }
            public string initcatalog { get; set; }
        }

        /// <summary>
        /// Root object of the DefaultWidgetModel JSON; the property name matches the top-level
        /// array key, so the serializer can fill the list.
        /// </summary>
        class WidgetDefaultModelList
        {
            public List<defaultwidgetmodel> defaultwidgetmodel { get; set; }
        }

        /// <summary>
        /// Profile name and catalog text for one widget of a workgroup; ExecPostBankFile passes
        /// both to the folder watchers as job profile and job catalog.
        /// </summary>
        class WidgetInfos
        {
            public string Profile { get; set; }
            public string InitCatalog { get; set; }
        }

        /// <summary>
        /// Maps each widget name from m_arrListWidget to its WidgetInfos; m_dicWidgetInfo stores
        /// one instance per workgroup.
        /// </summary>
        class WidgetInfo
        {
            public Dictionary<string, WidgetInfos> DicoWidgetInfos { get; set; }
        }

        /// <summary>
        /// When true, the stages write trace lines to the console, and the BankFile objects created
        /// here get the same flag.
        /// </summary>
        public static Boolean Debug = false;

        /// <summary>
        /// Used as the Code of every UMAPIUser built here, whose ActiveConnection supplies the
        /// connection string, and passed to the watchers as job creator.
        /// </summary>
        public static string AfAsyncUser = "";
        /// <summary>
        /// Root of the watched folders, which are built as root\workgroup followed by BASEFOLDER
        /// and then \format.
        /// </summary>
        public static string AfBkfileRoot = "";
        /// <summary>
        /// JSON text that GetListOfWorkGroup reads to override the widget profile per tenant; null,
        /// empty or whitespace means no override.
        /// </summary>
        public static string DefaultWidgetModel = "";

        /// <summary>
        /// Workgroup name mapped to its widget table. GetListOfWorkGroup fills it once per group
        /// and ExecPostBankFile reads it; the indexer throws KeyNotFoundException for a group that
        /// was never registered.
        /// </summary>
        private static Dictionary<string, WidgetInfo> m_dicWidgetInfo = new Dictionary<string, WidgetInfo> { };
        /// <summary>
        /// Widget names that each workgroup gets an entry for; with a single name here, each
        /// group's table holds only the AFDEMATFILE entry.
        /// </summary>
        private static string[] m_arrListWidget = new string[] { "AFDEMATFILE" };

        /// <summary>
        /// Per-workgroup AutoResetEvents that release a waiter elsewhere. Task1 is set after a
        /// dropped file becomes a job, Task2 after a successful demat, Task4 after a file is linked
        /// to a procedure, and PayEventTask3 after control jobs are created. Nothing in this class
        /// assigns them.
        /// </summary>
        public static Dictionary<String, AutoResetEvent> ShutdownAfEventTask1 = null;
        public static Dictionary<String, AutoResetEvent> ShutdownAfEventTask2 = null;
        public static Dictionary<String, AutoResetEvent> ShutdownAfEventTask4 = null;
        public static Dictionary<String, AutoResetEvent> ShutdownPayEventTask3 = null;

        private static Hashtable m_mutexHndTaskI = new Hashtable(50);
        private static Hashtable m_mutexHndTaskII = new Hashtable(50);
        private static Hashtable m_mutexHndTaskIII = new Hashtable(50);
        private static Hashtable m_mutexHndTaskIV = new Hashtable(50);
        private static Hashtable m_mutexHndTaskV = new Hashtable(50);

        /// <summary>
        /// Watched folder path mapped to its FileSystemWatcher. The entry keeps the watcher
        /// referenced and marks the folder, so later passes sweep it instead of adding a second
        /// watcher.
        /// </summary>
        private static Dictionary<string, FileSystemWatcher> m_listFsWartchers = new Dictionary<string, FileSystemWatcher>();
        /// <summary>
        /// Parsed widget profile document shared by all instances; the first constructor call sets
        /// it.
        /// </summary>
        private static XPathNavigator m_objNavXmlWidget = null;
        /// <summary>
        /// Keeps one watcher per workflow folder. On the first call for a folder it creates the
        /// folder and its ARCHIVE subfolder and starts watching for new entries. On every later
        /// call it sweeps the folder for files the watcher may have missed and handles each one the
        /// same way the event handler does.
        /// </summary>
        private void m_AddWatcher(string p_strPathBase, string p_strWorkGroup, string p_strOrigin, Int32 p_iFmtType, string p_strFmtName, Int64 p_lngIdWf, string p_strJobProfile, string p_strJobCreator, string p_strJobCatalog)
        {

            // Nothing is inserted between the workgroup and the base, so the stored base needs its
            // own leading separator. Root D:\bk, group G1, base \IN and format F give
            // D:\bk\G1\IN\F.
            string strfolderpath = AfBkfileRoot + "\\" + p_strWorkGroup + p_strPathBase + "\\" + p_strFmtName;

            // The key is the exact built string, and the Dictionary compares it case-sensitively.
            if (!m_listFsWartchers.ContainsKey(strfolderpath))
            {

                if (Debug) Console.WriteLine("Add Watcher for [" + strfolderpath + "] directory");

                // CreateDirectory also creates any missing parent folders, so a fresh root works.
                if (!Directory.Exists(strfolderpath))
                {
                    Directory.CreateDirectory(strfolderpath);
                }

                // ARCHIVE must exist next to the files, because processed files are moved into
                // dated subfolders of it.
                if (!Directory.Exists(strfolderpath + "\\ARCHIVE"))
                {
                    Directory.CreateDirectory(strfolderpath + "\\ARCHIVE");
                }

                // Watch for the creation
                FileSystemWatcher oWtch = new FileSystemWatcher();
                // Only the folder itself is watched. IncludeSubdirectories keeps its default of
                // false, so moves into ARCHIVE raise no event.
                oWtch.Path = strfolderpath;
                // These filters also cover renames and deletes, but only the Created event is
                // subscribed below.
                oWtch.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes;
                // The anonymous handler captures this call's workflow arguments, so a folder's
                // events always carry the settings of the workflow that first registered it.
                oWtch.Created += delegate (object s, FileSystemEventArgs e)
                {
                    m_OnPostBankfileToDemat(s, e, p_strWorkGroup, p_strOrigin, p_iFmtType, p_strFmtName, p_lngIdWf, p_strJobProfile, p_strJobCreator, p_strJobCatalog);
                };
                // Events are raised only once this is true, which happens after the handler is
                // attached.
                oWtch.EnableRaisingEvents = true;

                // Registered after setup, so the ContainsKey test above routes every later call
                // for this folder to the sweep branch.
                m_listFsWartchers.Add(strfolderpath, oWtch);

            }
            else
            {

                // The whole sweep shares one try, so an error on one file stops the sweep and the
                // remaining files wait for the next call.
                try
                {
                    // check files in case we miss event created due to slow or burst
                    DirectoryInfo oDi = new DirectoryInfo(strfolderpath);
                    // GetFiles returns only files, so the ARCHIVE subfolder is never picked up.
                    FileInfo[] ListFi = oDi.GetFiles();
                    for (int i = 0; i < ListFi.Length; i++)
                    {
                        // Only files older than five minutes by creation time are swept, which
                        // leaves newer ones to the watcher event. A file created 6 minutes ago is
                        // taken; one created 4 minutes ago waits for a later sweep.
                        if ((DateTime.Now - ListFi[i].CreationTime).TotalMinutes > 5)
                        {

                            // A user is built for each swept file; its ActiveConnection is the
                            // connection string BankFile works with.
                            UMAPILib.UMAPIUser oUD = new UMAPILib.UMAPIUser();
                            oUD.Workgroup = p_strWorkGroup;
                            oUD.Code = AfAsyncUser;

                            if (Debug) Console.WriteLine("File [" + ListFi[i].FullName.ToString() + "] has been found.");

                            string strCompletePath = ListFi[i].FullName.ToString();
                            // The upper-case GUID is both the job id and the archive name prefix,
                            // which ties the archived file to its job.
                            string strUID = Guid.NewGuid().ToString().ToUpper();

                            SELLATOR.BankFile oBf = new SELLATOR.BankFile();
                            oBf.Debug = Debug;
                            oBf.DsnFi = oUD.ActiveConnection;
                            // CreateJob runs before the move. If it throws, the file stays in
                            // place and the next sweep tries it again.
                            oBf.CreateJob(strCompletePath, p_strOrigin, p_iFmtType, p_strFmtName, strUID, p_strJobProfile, p_strJobCreator, p_strJobCatalog, p_lngIdWf, "FOLDER", "");

                            string strPathOfParent = Path.GetDirectoryName(strCompletePath);
                            // The archive subfolder is named by the current date in invariant
                            // yyyy-MM-dd form, giving one subfolder per day.
                            string strPathOfArchive = strPathOfParent + "\\ARCHIVE\\" + DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

                            if (!Directory.Exists(strPathOfArchive))
                            {
                                Directory.CreateDirectory(strPathOfArchive);
                            }

                            // Moving the file out of the watched folder stops a later sweep from
                            // making a second job. The new name is the bracketed GUID followed by
                            // the original name, so pay.txt becomes [GUID]pay.txt.
                            File.Move(strCompletePath, strPathOfArchive + "\\[" + strUID + "]" + Path.GetFileName(strCompletePath));

                            // Releases the group's Task1 waiter only when the dictionary is
                            // assigned and holds the workgroup.
                            if (ShutdownAfEventTask1 != null)
                            {
                                if (ShutdownAfEventTask1.ContainsKey(oUD.Workgroup))
                                {
                                    ShutdownAfEventTask1[oUD.Workgroup].Set();
                                }
                            }

                        }
                    }

                }
                catch (Exception ex)
                {
                    // Errors reach the console only in debug mode but always go to the event log,
                    // without the stack trace.
                    if (Debug) Console.WriteLine("m_AddWatcher error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message
                        + "], StackTrace = [" + ex.StackTrace + "]");
                    XRTSolutionServicesEventLogger.AfLog.WriteLogError("m_AddWatcher Error [" + ex.Message + "]");
                }

            }

        }

        /// <summary>
        /// Handler for the Created event, raised on a thread-pool thread. It makes a job for the
        /// new file, archives the file and signals Task1, using the same steps as the sweep. It
        /// catches every exception, so none escapes into the watcher's thread.
        /// </summary>
        private void m_OnPostBankfileToDemat(object p_oSource, FileSystemEventArgs p_oEvent, string p_strWorkGroup, string p_strOrigin, Int32 p_iFmtType, string p_strFmtName, Int64 p_lngIdWf, string p_strJobProfile, string p_strJobCreator, string p_strJobCatalog)
        {

            try
            {

                if (Debug) Console.WriteLine("Start m_OnPostBankfileToDemat For Antifraude.");

                // Only Created is subscribed for this handler, so the test holds for every event
                // delivered here.
                if (p_oEvent.ChangeType == WatcherChangeTypes.Created)
                {

                    if (Debug) Console.WriteLine("File [" + p_oEvent.FullPath.ToString() + "] has been created");

                    UMAPILib.UMAPIUser oUD = new UMAPILib.UMAPIUser();
                    oUD.Workgroup = p_strWorkGroup;
                    oUD.Code = AfAsyncUser;

                    // FullPath is the watched folder combined with the new entry's name.
                    string strCompletePath = p_oEvent.FullPath.ToString();
                    string strUID = Guid.NewGuid().ToString().ToUpper();

                    SELLATOR.BankFile oBf = new SELLATOR.BankFile();
                    oBf.Debug = Debug;
                    oBf.DsnFi = oUD.ActiveConnection;
                    oBf.CreateJob(strCompletePath, p_strOrigin, p_iFmtType, p_strFmtName, strUID, p_strJobProfile, p_strJobCreator, p_strJobCatalog, p_lngIdWf, "FOLDER", "");

                    string strPathOfParent = Path.GetDirectoryName(strCompletePath);
                    string strPathOfArchive = strPathOfParent + "\\ARCHIVE\\" + DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

                    if (!Directory.Exists(strPathOfArchive))
                    {
                        Directory.CreateDirectory(strPathOfArchive);
                    }

                    // Same archive naming as the sweep. Once the file is moved, the sweep in
                    // m_AddWatcher no longer sees it.
                    File.Move(strCompletePath, strPathOfArchive + "\\[" + strUID + "]" + Path.GetFileName(strCompletePath));
                    // The dictionary is indexed directly here, so it must be assigned and hold the
                    // workgroup; otherwise the exception lands in the catch below after the file
                    // has already been archived.
                    ShutdownAfEventTask1[oUD.Workgroup].Set();

                }

                if (Debug) Console.WriteLine("End m_OnPostBankfileToDemat For Antifraude.");

            }
            catch (Exception ex)
            {

                if (Debug)
                    Console.WriteLine("m_OnPostBankfileToDemat error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message
                        + "], StackTrace = [" + ex.StackTrace + "]");

                XRTSolutionServicesEventLogger.AfLog.WriteLogError("m_OnPostBankfileToDemat Error [" + ex.Message + "]");

            }

        }

        /// <summary>
        /// This registers each workgroup that is not excluded, creating its five named mutexes and
        /// its widget profile. Calling it twice for the same group throws on Hashtable.Add. An error
        /// is thrown on (and written to the console in debug mode), so the service start fails.
        /// </summary>
        public static void GetListOfWorkGroup(ref List<string> p_oWkGrp, string p_strAfWorkGrpException)
        {

            try
            {

                if (Debug) Console.WriteLine("Start GetListOfWorkGroup For Antifraude.");

                // A remote session supplies the data-link groups; it is closed after the loop
                // finishes.
                remoteclient.IXDLOCOM oIXRT = new remoteclient.CDComXDLO().GetRemoteXDLO();
                remoteclient.IDataLinksGroups l_DataLinksGroups = oIXRT.GetDLGroups();

                // The groups collection is indexed from 1, hence i + 1 below while i runs from 0
                // to Count - 1.
                int upperBound = l_DataLinksGroups.Count;
                int i = 0;
                while (i < upperBound)
                {

                    // Exclusion test on bracketed names: with [G1][G2], both G1 and G2 are
                    // skipped, and the brackets keep [G1] from also excluding G10.
                    if (!p_strAfWorkGrpException.Contains("[" + l_DataLinksGroups[i + 1].Name + "]"))
                    {
                        if (Debug) Console.WriteLine("-->" + l_DataLinksGroups[i + 1].Name);

                        p_oWkGrp.Add(l_DataLinksGroups[i + 1].Name);
                        // Each mutex name ends with i, the group's zero-based position in the full
                        // list, excluded groups included: if A is excluded and B follows, B's
                        // names end in _1. Named mutexes are system-wide, so another process that
                        // opens the same names shares the locks.
                        m_mutexHndTaskI.Add(l_DataLinksGroups[i + 1].Name, new Mutex(false, "DTSAF_MUTEX_T1" + "_" + i.ToString()));
                        m_mutexHndTaskII.Add(l_DataLinksGroups[i + 1].Name, new Mutex(false, "DTSAF_MUTEX_T2" + "_" + i.ToString()));
                        m_mutexHndTaskIII.Add(l_DataLinksGroups[i + 1].Name, new Mutex(false, "DTSAF_MUTEX_T3" + "_" + i.ToString()));
                        m_mutexHndTaskIV.Add(l_DataLinksGroups[i + 1].Name, new Mutex(false, "DTSAF_MUTEX_T4" + "_" + i.ToString()));
                        m_mutexHndTaskV.Add(l_DataLinksGroups[i + 1].Name, new Mutex(false, "DTSAF_MUTEX_T5" + "_" + i.ToString()));

                        // The profile starts as an empty catalog with SELFWORKING and is then
                        // overridden from the JSON or from the group's data links.
                        if (!m_dicWidgetInfo.ContainsKey(l_DataLinksGroups[i + 1].Name))
                        {
                            var strInitialCatalog = "";
                            var strModelSpace = "SELFWORKING";
                            // The group is looked up again by name to get its data links; how many
                            // there are decides the branch below.
                            remoteclient.IDataLinks oDL = oIXRT.GetDLGroups().Find(l_DataLinksGroups[i + 1].Name).GetDataLinks();
                            // With one link or more than two, only the JSON can change the
                            // defaults. With no links at all neither branch runs and the defaults
                            // stand.
                            if (oDL.Count > 2 || oDL.Count == 1) // MultiDossier
                            {
                                if (!string.IsNullOrWhiteSpace(DefaultWidgetModel))
                                {
                                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                                    // The JSON is expected as
                                    // {"defaultwidgetmodel":[{"tenant":..,"model":..,"initcatalog":..}]}.
                                    // It is deserialised again for every tenant. A payload without
                                    // the defaultwidgetmodel array throws, and the start fails.
                                    var defaultwidgetmodel = serializer.Deserialize<WidgetDefaultModelList>(DefaultWidgetModel).defaultwidgetmodel.Find(s => s.tenant == l_DataLinksGroups[i + 1].Name);
                                    // A tenant with no JSON entry keeps the defaults.
                                    if(defaultwidgetmodel != null)
                                    {
                                        strInitialCatalog = defaultwidgetmodel.initcatalog;
                                        strModelSpace = defaultwidgetmodel.model;
                                    }

                                }

                            }
                            else if (oDL.Count == 2)
                            {
                                // With exactly two links, a matching JSON entry wins. Without one,
                                // blneSuiteLite stays true and the profile is derived from the
                                // links.
                                var blneSuiteLite = true;
                                if (!string.IsNullOrWhiteSpace(DefaultWidgetModel))
                                {
                                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                                    var defaultwidgetmodel = serializer.Deserialize<WidgetDefaultModelList>(DefaultWidgetModel).defaultwidgetmodel.Find(s => s.tenant == l_DataLinksGroups[i + 1].Name);
                                    if (defaultwidgetmodel != null)
                                    {
                                        blneSuiteLite = false;
                                        strInitialCatalog = defaultwidgetmodel.initcatalog;
                                        strModelSpace = defaultwidgetmodel.model;
                                    }

                                }
                                if (blneSuiteLite)
                                {
                                    // Maps a data-link name to the profile name used when that
                                    // link is found.
                                    var dicoModelSpace = new Dictionary<string, string>();
                                    dicoModelSpace.Add("P5", "SXBE");
                                    dicoModelSpace.Add("NEXT", "SXA");
                                    dicoModelSpace.Add("BCP", "FRPCOM");
                                    dicoModelSpace.Add("PDS", "FRPSIGN");
                                    dicoModelSpace.Add("U2", "FRPTREASURY");
                                    dicoModelSpace.Add("NFS", "NFS");
                                    dicoModelSpace.Add("DWH", "DWH");

                                    // Fixed search order. The first name whose link has a
                                    // non-empty Guid decides catalog and profile, and the loop
                                    // stops; if only NEXT and BCP exist, NEXT wins. If none
                                    // matches, the catalog stays empty and the profile stays
                                    // SELFWORKING.
                                    var arrTrigrammeIndex = new string[] { "P5", "NEXT", "BCP", "PDS", "U2", "NFS", "DWH" };
                                    for (Int32 j = 0; j < arrTrigrammeIndex.Length; j++)
                                    {
                                        var Link = oDL.Find(arrTrigrammeIndex[j]);
                                        if (Link != null && Link.Guid != "")
                                        {
                                            // A provider containing ORA in any letter case gets
                                            // the catalog in double quotes; any other gets it
                                            // bracketed with .dbo, so catalog DB1 becomes "DB1" or
                                            // [DB1].dbo.
                                            if (Link.Provider.IndexOf("ORA", StringComparison.InvariantCultureIgnoreCase) != -1)
                                                strInitialCatalog = "\"" + Link.InitCatalog + "\"";
                                            else
                                                strInitialCatalog = "[" + Link.InitCatalog + "].dbo";
                                            strModelSpace = dicoModelSpace[arrTrigrammeIndex[j]].ToString();
                                            break;
                                        }
                                    }

                                }

                            }

                            // Every widget name gets the same profile and catalog resolved above.
                            var dicoWidget = new Dictionary<string, WidgetInfos> { };
                            for (int k = 0; k < m_arrListWidget.Length; k++)
                            {
                                var oDicoProper = new WidgetInfos();
                                oDicoProper.Profile = strModelSpace;
                                oDicoProper.InitCatalog = strInitialCatalog;
                                dicoWidget.Add(m_arrListWidget[k], oDicoProper);
                            }
                            WidgetInfo oProper = new WidgetInfo();
                            oProper.DicoWidgetInfos = dicoWidget;
                            // Keyed by group name; ExecPostBankFile reads the AFDEMATFILE entry
                            // from here.
                            m_dicWidgetInfo.Add(l_DataLinksGroups[i + 1].Name, oProper);
                        }

                    }

                    int num = i;
                    i = num + 1;
                }

                oIXRT.CloseSession();

                if(Debug) Console.WriteLine("End GetListOfWorkGroup For Antifraude.");

            }
            catch (Exception ex)
            {
                if (Debug) Console.WriteLine("GetListOfWorkGroup error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                // throw; keeps the original stack trace. Groups handled before the failure stay in
                // the list and in the static tables.
                throw;
            }

        }

        /// <summary>
        /// Records the outcome of one file by setting ERROR, TRACE, end time, status and status
        /// time on its DTSAFBANKFILE row. It uses a connection of its own, opened and closed within
        /// the call. ExecDematBankFile calls it with status 2 or 3.
        /// </summary>
        private void m_LogBankFile(string p_strIdFile, string p_strError, string p_strConn, Int32 p_iStatus, string p_strTrace = "")
        {

            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command oCmd = new ADODB.Command();
            Object RowsAffected = new Object();

            oConn.Open(p_strConn, "", "", -1);
            oCmd.ActiveConnection = oConn;

            // Placeholders are positional, so the parameters must be appended in the order ERROR,
            // TRACE, FILE_ID; the status is an int and is written into the text. {fn now()} is an
            // ODBC escape evaluated by the database, so the times come from the server clock.
            oCmd.CommandText = "UPDATE DTSAFBANKFILE SET ERROR = ?, TRACE = ?, DATEEND = {fn now()}, STATUS = " + p_iStatus.ToString() + ", STATUS_DATE = {fn now()} WHERE FILE_ID = ?";
            oCmd.Parameters.Append(oCmd.CreateParameter("ERROR", DataTypeEnum.adLongVarChar, ParameterDirectionEnum.adParamInput, Int32.MaxValue, p_strError));
            oCmd.Parameters.Append(oCmd.CreateParameter("TRACE", DataTypeEnum.adLongVarChar, ParameterDirectionEnum.adParamInput, Int32.MaxValue, p_strTrace));
            // FILE_ID is bound as fixed-width char of length 37, the binding used for FILE_ID
            // everywhere in this class.
            oCmd.Parameters.Append(oCmd.CreateParameter("FILE_ID", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 37, p_strIdFile));

            oCmd.Execute(out RowsAffected, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

            oCmd.Parameters.Delete("ERROR");
            oCmd.Parameters.Delete("TRACE");
            oCmd.Parameters.Delete("FILE_ID");

            oCmd = null;

            oConn.Close();
            oConn = null;

        }

        /// <summary>
        /// Sends one message to one recipient, with SMTP settings re-read from the notification XML
        /// on every call. Missing nodes fall back to a plain-text body, port 25, host localhost, no
        /// SSL and default credentials.
        /// </summary>
        private void m_SendEmail(string p_strTo, string p_strSubject, string p_strBody, string p_strFrom)
        {

            XPathDocument objXmlFile = new XPathDocument(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\RALDEVIO\\xrtnotif.xml");
            XPathNavigator objXmlNav = objXmlFile.CreateNavigator();

            var blnIsBodyHtml = false;
            // For isbodyhtml, enablessl and the u attribute, only the exact text FALSE gives
            // false; any other text, including false or 0, gives true.
            XPathNavigator objNode = objXmlNav.SelectSingleNode("/xrtnotif/config/message/isbodyhtml");
            if (objNode != null)
                blnIsBodyHtml = objNode.Value == "FALSE" ? false : true;

            var intPort = 25;
            objNode = objXmlNav.SelectSingleNode("/xrtnotif/config/smtp/port");
            // int.Parse throws on a non-numeric port, which ends the caller's notification pass.
            if (objNode != null)
                intPort = int.Parse(objNode.Value);

            var strHost = @"localhost";
            objNode = objXmlNav.SelectSingleNode("/xrtnotif/config/smtp/host");
            if (objNode != null)
                strHost = objNode.Value;

            var blnEnableSSL = false;
            objNode = objXmlNav.SelectSingleNode("/xrtnotif/config/smtp/enablessl");
            if (objNode != null)
                blnEnableSSL = objNode.Value == "FALSE" ? false : true;

            var blnUseDefaultCredentials = true;
            // The flag is the u attribute of usedefaultcredentials, while user and pwd are its
            // child elements.
            objNode = objXmlNav.SelectSingleNode("/xrtnotif/config/smtp/usedefaultcredentials/@u");
            if (objNode != null)
                blnUseDefaultCredentials = objNode.Value == "FALSE" ? false : true;

            var strUser = "";
            objNode = objXmlNav.SelectSingleNode("/xrtnotif/config/smtp/usedefaultcredentials/user");
            if (objNode != null)
                strUser = objNode.Value;

            var strPass = "";
            objNode = objXmlNav.SelectSingleNode("/xrtnotif/config/smtp/usedefaultcredentials/pwd");
            if (objNode != null)
                strPass = objNode.Value;

            using (var message = new MailMessage())
            {
                using (var smtpClient = new SmtpClient())
                {
                    // A null or empty sender is replaced by a fixed no-reply address.
                    message.From = new MailAddress(String.IsNullOrEmpty(p_strFrom) ? "noreply@mail.example" : p_strFrom);
                    // MailAddress throws FormatException for a malformed recipient.
                    message.To.Add(new MailAddress(p_strTo));
                    message.Subject = p_strSubject;
                    message.IsBodyHtml = blnIsBodyHtml;
                    message.Body = p_strBody;

                    smtpClient.Port = intPort;
                    smtpClient.Host = strHost;
                    smtpClient.EnableSsl = blnEnableSSL;
                    smtpClient.UseDefaultCredentials = blnUseDefaultCredentials;
                    // Explicit credentials are set only when default credentials are turned off.
                    if (!blnUseDefaultCredentials) smtpClient.Credentials = new NetworkCredential(strUser, strPass);
                    smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;

                    // Send blocks until the server accepts the message or an SmtpException is
                    // thrown.
                    smtpClient.Send(message);
                }
            }

        }

        /// <summary>
        /// Emails counts of files that reached configured statuses since the group's previous run,
        /// and counts of anomaly files, using the group's ANTIFRAUDE entry in xrtnotif.xml. A
        /// per-group text file keeps the last-run time and is rewritten at the end of a pass that
        /// finishes without error.
        /// </summary>
        public void ExecNotificationAf(string p_strWorkGroup)
        {
            Connection oConn = new ADODB.Connection();
            Command oCmd = new Command();
            Recordset oRs = null;
            Object RowsAffected = new Object();

            UMAPILib.UMAPIUser oUmapiUser = null;
            Boolean bWaitHandle = false;

            try
            {
                if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecNotificationAf(1) Workgroup {" + p_strWorkGroup + "} Start AF Notification.");

                oUmapiUser = new UMAPILib.UMAPIUser();
                oUmapiUser.Workgroup = p_strWorkGroup;
                oUmapiUser.Code = AfAsyncUser;

                // Shares mutex V with DeleteBankFile, so notification and purge for a group do not
                // overlap; WaitOne blocks with no timeout.
                bWaitHandle = ((Mutex)m_mutexHndTaskV[p_strWorkGroup]).WaitOne();

                oConn.Open(oUmapiUser.ActiveConnection, "", "", -1);
                oCmd.ActiveConnection = oConn;

                // Per-group file in the common application data folder that holds the start time
                // of the last finished pass.
                string strLastRunAf = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\RALDEVIO\\afnotif_" + p_strWorkGroup + ".lastrun";
                DateTime dtLastNotif;
                // dtNow is taken before any query and stored at the end, so rows changed while the
                // pass runs fall into the next window.
                DateTime dtNow = DateTime.Now;

                if (File.Exists(strLastRunAf))
                {
                    // The text must match the written format exactly; text with fractional
                    // seconds, for example, fails to parse.
                    if (!DateTime.TryParseExact(File.ReadAllText(strLastRunAf), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dtLastNotif))
                    {
                        // An unreadable timestamp falls back to two hours ago, which bounds the
                        // window.
                        dtLastNotif = DateTime.Now.AddHours(-2);
                    }
                }
                else
                {
                    // With no file yet, a fixed early baseline makes the first pass count every
                    // matching row.
                    dtLastNotif = DateTime.ParseExact("2000-01-01 00:00:00", "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                }

                string strXmlNotification = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\RALDEVIO\\xrtnotif.xml";
                // Without the XML there is nothing to send. The mutex is released and the method
                // returns without writing the last-run file, so the window keeps its old start.
                if (!File.Exists(strXmlNotification))
                {
                    if(Debug)Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecNotificationAf(5) Workgroup {" + p_strWorkGroup + "} File " + strXmlNotification + " not found.");
                    if (bWaitHandle) ((Mutex)m_mutexHndTaskV[p_strWorkGroup]).ReleaseMutex();
                    bWaitHandle = false;
                    return;
                }
                XPathDocument objXmlFile = new XPathDocument(strXmlNotification);
                XPathNavigator objXmlNav = objXmlFile.CreateNavigator();

                // Picks the type node whose t is ANTIFRAUDE and whose w equals the workgroup,
                // inserted as a quoted XPath literal. With no match nothing is sent, but the
                // last-run file is still rewritten.
                XPathNavigator objXmlNavAntiFraude = objXmlNav.SelectSingleNode("/xrtnotif/types/type[@t = 'ANTIFRAUDE' and @w = '" + p_strWorkGroup + "']");
                if (objXmlNavAntiFraude != null)
                {
                    // GetAttribute returns an empty string when from is absent, and m_SendEmail
                    // then uses its fallback sender.
                    string strFrom = objXmlNavAntiFraude.GetAttribute("from", "");

                    // Each status child defines one count: its s attribute, an optional
                    // filter/workflow list, and its to, subject and body children.
                    XPathNodeIterator stIter = objXmlNavAntiFraude.Select("status");
                    if (stIter != null)
                    {
                        while (stIter.MoveNext())
                        {

                            string strStatus = stIter.Current.GetAttribute("s", "");
                            string strStatusFilter = "";
                            XPathNavigator objNode = stIter.Current.SelectSingleNode("filter/workflow");
                            if (objNode != null)
                            {
                                // The workflow text goes into an IN list as written, so 3,7 gives
                                // AND DTSAFBANKFILE.IDWF IN (3,7).
                                strStatusFilter = " AND DTSAFBANKFILE.IDWF IN (" + objNode.Value + ")";
                            }

                            // s is written into the query as the status value, so s="2" counts
                            // rows WHERE STATUS = 2 whose STATUS_DATE is at or after the window
                            // start.
                            oCmd.CommandText = "SELECT COUNT(*) AS CNT FROM DTSAFBANKFILE WHERE STATUS = " + strStatus + " AND STATUS_DATE >= ? " + strStatusFilter;
                            oCmd.Parameters.Append(oCmd.CreateParameter("STATUS_DATE", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, dtLastNotif));
                            oRs = oCmd.Execute(out RowsAffected, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified);

                            // Deleting from the highest index down keeps the remaining indexes
                            // valid; the same command object is reused for every status and ano
                            // query.
                            for (int i = oCmd.Parameters.Count - 1; i >= 0; i--)
                            {
                                oCmd.Parameters.Delete(i);
                            }

                            // COUNT(*) is converted to int, whatever numeric type the provider
                            // returns.
                            int nbr = Convert.ToInt32(oRs["CNT"]);
                            oRs.Close();
                            oRs = null;
                            if (nbr > 0)
                            {

                                // One batch of mails per to element when the count is positive; a
                                // zero count sends nothing.
                                XPathNodeIterator toIter = stIter.Current.Select("to");
                                if (toIter != null)
                                {
                                    while (toIter.MoveNext())
                                    {
                                        // The l attribute names the child element read under
                                        // subject and under body, so l="x" reads subject/x and
                                        // body/x.
                                        string strTo = toIter.Current.GetAttribute("l", "");
                                        string strSub = "No subject found for status (" + strStatus + ")";
                                        XPathNavigator objNodeSub = stIter.Current.SelectSingleNode("subject/" + strTo);
                                        if (objNodeSub != null)
                                        {
                                            strSub = objNodeSub.Value;
                                        }
                                        string strBody = "No body found for status (" + strStatus + ")";
                                        XPathNavigator objNodeBody = stIter.Current.SelectSingleNode("body/" + strTo);
                                        if (objNodeBody != null)
                                        {
                                            strBody = objNodeBody.Value;
                                            // Only a configured body gets %NBRFILE% replaced with
                                            // the count; the fallback texts have no placeholder.
                                            strBody = strBody.Replace("%NBRFILE%", nbr.ToString());
                                        }
                                        // Recipients are split on ';'. An empty entry, such as one
                                        // from a trailing ';', is skipped.
                                        string[] strDest = toIter.Current.Value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                        for (int i = 0; i < strDest.Length; i++)
                                        {
                                            // One message per address. A failure throws out of
                                            // both loops and ends the pass before the last-run
                                            // file is written, so the next pass counts the same
                                            // window again plus any newer rows.
                                            m_SendEmail(strDest[i], strSub, strBody, strFrom);
                                        }
                                    }
                                }

                            }

                        }
                    }

                    // ano children count anomaly files instead of one status, with the same
                    // filter, to, subject and body handling.
                    XPathNodeIterator anoIter = objXmlNavAntiFraude.Select("ano");
                    if (anoIter != null)
                    {
                        while (anoIter.MoveNext())
                        {

                            string strStatusFilter = "";
                            XPathNavigator objNode = anoIter.Current.SelectSingleNode("filter/workflow");
                            if (objNode != null)
                            {
                                strStatusFilter = " AND DTSAFBANKFILE.IDWF IN (" + objNode.Value + ")";
                            }

                            // The first branch takes files whose current status is 19, 20 or 21
                            // since the window start. The second takes files with such a status in
                            // DTSAFBANKFILE_STATUS since then. Both need a DTSAFBANKFILECP row
                            // with a non-zero AFANOID, and both get the workflow filter. UNION
                            // removes duplicate FILE_IDs, so a file matching both branches counts
                            // once.
                            oCmd.CommandText = @"SELECT COUNT(*) AS CNT FROM 
                                                (
                                                    SELECT DTSAFBANKFILE.FILE_ID FROM DTSAFBANKFILE,DTSAFBANKFILECP WHERE DTSAFBANKFILECP.AFANOID <> 0 AND DTSAFBANKFILE.STATUS IN (19,20,21) AND DTSAFBANKFILE.FILE_ID = DTSAFBANKFILECP.FILE_ID AND DTSAFBANKFILE.STATUS_DATE >= ? " + strStatusFilter + @"
                                                    UNION
                                                    SELECT DTSAFBANKFILE.FILE_ID FROM DTSAFBANKFILE,DTSAFBANKFILE_STATUS,DTSAFBANKFILECP WHERE DTSAFBANKFILE.FILE_ID = DTSAFBANKFILE_STATUS.FILE_ID AND DTSAFBANKFILECP.AFANOID <> 0 AND DTSAFBANKFILE_STATUS.STATUS IN (19,20,21) AND DTSAFBANKFILE.FILE_ID = DTSAFBANKFILECP.FILE_ID AND DTSAFBANKFILE_STATUS.STATUS_DATE >= ? " + strStatusFilter + @"
                                                ) T";
                            // Both ? marks are positional and need the same window start, hence
                            // two appends with the same value.
                            oCmd.Parameters.Append(oCmd.CreateParameter("STATUS_DATE", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, dtLastNotif));
                            oCmd.Parameters.Append(oCmd.CreateParameter("STATUS_DATE", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, dtLastNotif));
                            oRs = oCmd.Execute(out RowsAffected, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified);

                            for (int i = oCmd.Parameters.Count - 1; i >= 0; i--)
                            {
                                oCmd.Parameters.Delete(i);
                            }

                            int nbr = Convert.ToInt32(oRs["CNT"]);
                            oRs.Close();
                            oRs = null;
                            if (nbr > 0)
                            {

                                XPathNodeIterator toIter = anoIter.Current.Select("to");
                                if (toIter != null)
                                {
                                    while (toIter.MoveNext())
                                    {
                                        string strTo = toIter.Current.GetAttribute("l", "");
                                        string strSub = "No subject found for anomaly";
                                        XPathNavigator objNodeSub = anoIter.Current.SelectSingleNode("subject/" + strTo);
                                        if (objNodeSub != null)
                                        {
                                            strSub = objNodeSub.Value;
                                        }
                                        string strBody = "No body found for anomaly";
                                        XPathNavigator objNodeBody = anoIter.Current.SelectSingleNode("body/" + strTo);
                                        if (objNodeBody != null)
                                        {
                                            strBody = objNodeBody.Value;
                                            strBody = strBody.Replace("%NBRFILE%", nbr.ToString());
                                        }
                                        string[] strDest = toIter.Current.Value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                        for (int i = 0; i < strDest.Length; i++)
                                        {
                                            m_SendEmail(strDest[i], strSub, strBody, strFrom);
                                        }
                                    }
                                }

                            }

                        }
                    }

                }

                // Stored to whole seconds, so the next window can start up to a second before
                // dtNow. A pass that started at 10:00:00.700 stores 10:00:00, and a row stamped
                // 10:00:00.300 is counted again next time.
                File.WriteAllText(strLastRunAf, dtNow.ToString("yyyy-MM-dd HH:mm:ss"));

                // bWaitHandle is cleared after the release, so the catch does not release a second
                // time.
                if (bWaitHandle) ((Mutex)m_mutexHndTaskV[p_strWorkGroup]).ReleaseMutex();

                bWaitHandle = false;

                if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecNotificationAf(2) Workgroup {" + p_strWorkGroup + "} End AF Notification.");

            }
            catch (Exception ex)
            {

                // ReleaseMutex must run on the thread that acquired the mutex, which holds here
                // because the catch runs on the same thread.
                if (bWaitHandle) ((Mutex)m_mutexHndTaskV[p_strWorkGroup]).ReleaseMutex();

                string strMsg = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecNotificationAf(3) error for workgroup {" + p_strWorkGroup + "}: HResult = ["
                                + ex.HResult.ToString() + "] ,Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "")
                                + "], StackTrace = [" + ex.StackTrace + "]";

                if (Debug) Console.WriteLine(strMsg);

                XRTSolutionServicesEventLogger.AfLog.WriteLogError(strMsg);

            }
            finally
            {

                // No transaction is opened in this method, so closing an open connection is all
                // the cleanup needed.
                if (oConn != null)
                {
                    if (oConn.State == (Int32)ObjectStateEnum.adStateOpen)
                    {
                        oConn.Close();
                    }
                }

            }

        }

        /// <summary>
        /// Takes one pending procedure link (a DTSAFPROC_EXEC row at status 0) and claims it. With
        /// CTRLAF 1 it creates one DTSAFJOB row and one history row per control task and moves the
        /// file from 10 to 18. Otherwise it moves the link to 2 and the file from 10 to 11. All
        /// writes share one transaction.
        /// </summary>
        public void ExecAutomate(string p_strWorkGroup, ref Boolean p_blnContinue)
        {

            // Stays false only when no pending row exists; a handled row or any error sets it to
            // true.
            p_blnContinue = false;

            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command oCmd = new ADODB.Command();
            Object RowsAffected = new Object();
            ADODB.Recordset oRs = null;
            // 2 selects the ROWNUM and LISTAGG form of the query. 1 is chosen when the DBMS Name
            // starts with Microsoft and selects TOP 1 with FOR XML PATH.
            Int16 iDbEngine = 2;

            UMAPILib.UMAPIUser oUmapiUser = null;
            Boolean bWaitHandle = false;

            Int32 iIniMode = 0;

            try
            {

                if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecAutomate(1) Workgroup {" + p_strWorkGroup + "} Try to handle a file.");

                oUmapiUser = new UMAPILib.UMAPIUser();
                oUmapiUser.Workgroup = p_strWorkGroup;
                oUmapiUser.Code = AfAsyncUser;

                // Mutex IV serialises this stage per workgroup across threads and, because it is
                // named, across processes that open the same name.
                bWaitHandle = ((Mutex)m_mutexHndTaskIV[p_strWorkGroup]).WaitOne();

                oConn.Open(oUmapiUser.ActiveConnection, "", "", -1);

                if (oConn.Properties["DBMS Name"].Value.ToString().StartsWith("Microsoft", StringComparison.OrdinalIgnoreCase) == true)
                {
                    iDbEngine = 1;
                }

                oCmd.ActiveConnection = oConn;

                // 1) GET FILE READY TO HANDLE
                string strIdFile = "";
                Int64 lngIdProc = 0;
                Int32 iMoveBkFile = 0, iCtrlAno = 0, iCancelFileAfterAf = 0, iCleanFileAfterAf = 0, iSendFileAfterAf = 0;
                Boolean blnMustExecuteProc = false;
                String strListTask = "";
                String strOrigin = "";
                String strJobFormat = "";

                if (iDbEngine == 1)
                {
                    // TASKLST joins the procedure's tasks as id;type;label pieces separated by
                    // $sep$, and STUFF removes the first five characters, which are the leading
                    // $sep$. Tasks (5,1001,A) and (6,1002,B) give 5;1001;A$sep$6;1002;B.
                    oCmd.CommandText = "SELECT TOP 1 DTSAFPROC_EXEC.FILE_ID,DTSAFPROC_EXEC.IDPROC,DTSAFPROC_EXEC.MODDATAFILE,DTSAFPROC_EXEC.CTRLAF," +
                                 "DTSAFPROC_EXEC.CANCELFILEAFTERAF,DTSAFPROC_EXEC.CLEANFILEAFTERAF,DTSAFPROC_EXEC.SENDFILEAFTERAF," +
                                 "(STUFF((SELECT N'$sep$' + CAST(DTSPAYPROC_TASK.IDTASK AS NVARCHAR) + ';' + CAST(DTSPAYPROC_TASK.TASKTYPE AS NVARCHAR) + ';' + DTSPAYPROC_TASK.LABEL FROM DTSPAYPROC_TASK WHERE DTSPAYPROC_TASK.IDPROC = DTSAFPROC_EXEC.IDPROC FOR XML PATH('')), 1, 5, '')) AS TASKLST" +
                                 ", DTSAFBANKFILE.VPNAME, DTSAFBANKFILE.FMTFORMAT" +
                                 " FROM DTSAFPROC_EXEC,DTSAFBANKFILE" +
                                 " WHERE DTSAFBANKFILE.FILE_ID = DTSAFPROC_EXEC.FILE_ID" +
                                 " AND DTSAFPROC_EXEC.STATUS = 0";
                }
                else
                {
                    // Same columns. LISTAGG builds the same TASKLST text, and ROWNUM = 1 limits
                    // the result to one row.
                    oCmd.CommandText = "SELECT DTSAFPROC_EXEC.FILE_ID,DTSAFPROC_EXEC.IDPROC,DTSAFPROC_EXEC.MODDATAFILE,DTSAFPROC_EXEC.CTRLAF," +
                                 "DTSAFPROC_EXEC.CANCELFILEAFTERAF,DTSAFPROC_EXEC.CLEANFILEAFTERAF,DTSAFPROC_EXEC.SENDFILEAFTERAF," +
                                 "(SELECT LISTAGG(TAB1.TASKLIST,N'$sep$') FROM (SELECT CAST(DTSPAYPROC_TASK.IDTASK AS NVARCHAR2(10)) || ';' || CAST(DTSPAYPROC_TASK.TASKTYPE AS NVARCHAR2(20)) || ';' || DTSPAYPROC_TASK.LABEL AS TASKLIST FROM DTSPAYPROC_TASK WHERE DTSPAYPROC_TASK.IDPROC = DTSAFPROC_EXEC.IDPROC) TAB1) AS TASKLST" +
                                 ", DTSAFBANKFILE.VPNAME, DTSAFBANKFILE.FMTFORMAT" +
                                 " FROM DTSAFPROC_EXEC,DTSAFBANKFILE" +
                                 " WHERE DTSAFBANKFILE.FILE_ID = DTSAFPROC_EXEC.FILE_ID AND " +
                                 "DTSAFPROC_EXEC.STATUS = 0 AND ROWNUM = 1";
                }
                oRs = oCmd.Execute(out RowsAffected, Type.Missing, (Int32)ADODB.CommandTypeEnum.adCmdUnspecified);

                // EOF means nothing is pending: no transaction starts, the mutex is released, and
                // p_blnContinue stays false.
                if (!oRs.EOF)
                {

                    // Fixed-width CHAR columns come back padded with spaces, hence TrimEnd.
                    strIdFile = ((String)oRs["FILE_ID"]).TrimEnd();
                    lngIdProc = Convert.ToInt64(oRs["IDPROC"]);
                    iMoveBkFile = Convert.ToInt32(oRs["MODDATAFILE"]);
                    iCtrlAno = Convert.ToInt32(oRs["CTRLAF"]);
                    iCancelFileAfterAf = Convert.ToInt32(oRs["CANCELFILEAFTERAF"]);
                    iCleanFileAfterAf = Convert.ToInt32(oRs["CLEANFILEAFTERAF"]);
                    iSendFileAfterAf = Convert.ToInt32(oRs["SENDFILEAFTERAF"]);
                    strListTask = Convert.ToString(oRs["TASKLST"]) == "" ? Convert.ToString(oRs["TASKLST"]) : System.Convert.ToString(oRs["TASKLST"]);
                    strOrigin = Convert.ToString(oRs["VPNAME"]).Trim();
                    strJobFormat = Convert.ToString(oRs["FMTFORMAT"]) == "" ? Convert.ToString(oRs["FMTFORMAT"]) : System.Convert.ToString(oRs["FMTFORMAT"]);
                    blnMustExecuteProc = true;

                }
                oRs.Close();
                oRs = null;

                if (blnMustExecuteProc)
                {

                    // The WHERE STATUS = 0 guard makes the claim conditional, so a row already
                    // moved to 1 by another pass is not claimed twice. This claim runs inside
                    // the transaction, so it is undone when the transaction rolls back.
                    iIniMode = oConn.BeginTrans();

                    oCmd.CommandText = "UPDATE DTSAFPROC_EXEC SET STATUS = 1 WHERE STATUS = 0 AND FILE_ID = ? AND IDPROC = " + lngIdProc.ToString();
                    oCmd.Parameters.Append(oCmd.CreateParameter("FILE_ID", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 37, strIdFile));
                    oCmd.Execute(out RowsAffected, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                    oCmd.Parameters.Delete("FILE_ID");

                    // The jobs, history rows and status change below commit together with the
                    // earlier claim.

                    if (iCtrlAno == 1)
                    {

                        // Control mode needs tasks, an origin and a format. Throwing rolls back
                        // the claim in finally, so the link returns to status 0 and can be
                        // selected again on the next call.
                        if (strListTask == "")
                        {
                            throw new Exception("File [" + strIdFile + "] Proc [" + lngIdProc.ToString() + "] no control task found.");
                        }
                        if (strOrigin == "")
                        {
                            throw new Exception("File [" + strIdFile + "] Proc [" + lngIdProc.ToString() + "] no origin found.");
                        }
                        if (strJobFormat == "")
                        {
                            throw new Exception("File [" + strIdFile + "] Proc [" + lngIdProc.ToString() + "] no format found.");
                        }

                        // Each piece is id;type;label, read below as arrTaskData[0], [1] and [2].
                        String[] arrTmp = strListTask.Split(new string[] { "$sep$" }, StringSplitOptions.None);
                        for (int i = 0; i < arrTmp.Length; i++)
                        {

                            String[] arrTaskData = arrTmp[i].Split(';');

                            // Request JSON for the job. Task type 1001 gives mode "1" and provider
                            // "0"; any other type gives mode "0" and provider "100". The piece
                            // 5;1001;A gives taskid "5", rule "1001" and mode "1".
                            string strJobData = "{" +
                                "\"file\":null," +
                                "\"fileid\":\"" + strIdFile + "\"," +
                                "\"origin\":\"" + strOrigin + "\"," +
                                "\"mode\":" + (arrTaskData[1] == "1001" ? "\"1\"" : "\"0\"" ) + "," +
                                "\"format\":\"" + strJobFormat + "\"," +
                                "\"provider\":" + (arrTaskData[1] == "1001" ? "\"0\"" : "\"100\"") + "," +
                                "\"ctrlano\":\"" + iCtrlAno.ToString() + "\"," +
                                "\"cancelfileafteraf\":\"" + iCancelFileAfterAf.ToString() + "\"," +
                                "\"cleanfileafteraf\":\"" + iCleanFileAfterAf.ToString() + "\"," +
                                "\"sendfileafteraf\":\"" + iSendFileAfterAf.ToString() + "\"," +
                                "\"procid\":\"" + lngIdProc.ToString() + "\"," +
                                "\"taskid\":\"" + arrTaskData[0] + "\"," +
                                "\"rule\":\"" + arrTaskData[1] + "\"" +
                                "}";

                            // A new upper-case GUID per task, shared by the job row and its
                            // history row.
                            var strIdJob = Guid.NewGuid().ToString().ToUpper();

                            // 3) CREATE JOB

                            oCmd.CommandText = "INSERT INTO DTSAFJOB (" +
                                    "IDJOB," +
                                    "JOBSTATUS," +
                                    "DATECREA," +
                                    "REQUEST," +
                                    "WORKGROUP," +
                                    "VPNAME," +
                                    "PROVIDER," +
                                    "CTRLTYPE" +
                                    ") " +
                                    "VALUES (" +
                                    "?," +
                                    "0," +
                                    "{fn now()}," +
                                    "?," +
                                    "?," +
                                    "?," +
                                    "?," +
                                    "?" +
                                    ")";
                            // The six ? marks bind IDJOB, REQUEST, WORKGROUP, VPNAME, PROVIDER and
                            // CTRLTYPE in that order; JOBSTATUS 0 and DATECREA are written into
                            // the text.
                            oCmd.Parameters.Append(oCmd.CreateParameter("IDJOB", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 50, strIdJob));
                            oCmd.Parameters.Append(oCmd.CreateParameter("REQUEST", DataTypeEnum.adLongVarChar, ParameterDirectionEnum.adParamInput, Int32.MaxValue, strJobData));
                            oCmd.Parameters.Append(oCmd.CreateParameter("WORKGROUP", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, p_strWorkGroup));
                            oCmd.Parameters.Append(oCmd.CreateParameter("VPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, strOrigin));
                            // Task types 1001 and 1002 each have their own provider label, and
                            // every other type gets the third one.
                            oCmd.Parameters.Append(oCmd.CreateParameter("PROVIDER", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, arrTaskData[1] == "1001" ? "TRUSTPAIR" : arrTaskData[1] == "1002" ? "SisId" : "SAGE"));
                            oCmd.Parameters.Append(oCmd.CreateParameter("CTRLTYPE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, "TRANSACTION"));
                            oCmd.Execute(out RowsAffected, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                            // Cleared so the history INSERT starts with an empty parameter list.
                            for (int j = oCmd.Parameters.Count - 1; j >= 0; j--)
                            {
                                oCmd.Parameters.Delete(j);
                            }

                            // The history row ties procedure, file, job and task together at
                            // status 0.
                            oCmd.CommandText = "INSERT INTO DTSAFPROC_EXEC_HST (IDPROC,FILE_ID,IDJOB,IDTASK,TASKTYPE,STATUS,LABEL) VALUES (?,?,?,?,?,0,?)";
                            oCmd.Parameters.Append(oCmd.CreateParameter("IDPROC", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 0, lngIdProc));
                            // Scale 0 with precision 16 declares a whole number of up to 16
                            // digits.
                            oCmd.Parameters[oCmd.Parameters.Count - 1].NumericScale = 0;
                            oCmd.Parameters[oCmd.Parameters.Count - 1].Precision = 16;
                            
                            oCmd.Parameters.Append(oCmd.CreateParameter("FILE_ID", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 37, strIdFile));

                            oCmd.Parameters.Append(oCmd.CreateParameter("IDJOB", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 50, strIdJob));
                            // The task id is bound from the split text; TASKTYPE below uses
                            // precision 5, so up to 5 digits.
                            oCmd.Parameters.Append(oCmd.CreateParameter("IDTASK", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 0, arrTaskData[0]));
                            oCmd.Parameters[oCmd.Parameters.Count - 1].NumericScale = 0;
                            oCmd.Parameters[oCmd.Parameters.Count - 1].Precision = 16;

                            oCmd.Parameters.Append(oCmd.CreateParameter("TASKTYPE", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 0, arrTaskData[1]));
                            oCmd.Parameters[oCmd.Parameters.Count - 1].NumericScale = 0;
                            oCmd.Parameters[oCmd.Parameters.Count - 1].Precision = 5;


                            oCmd.Parameters.Append(oCmd.CreateParameter("LABEL", DataTypeEnum.adVarChar, ParameterDirectionEnum.adParamInput, 70, arrTaskData[2]));


                            oCmd.Execute(out RowsAffected, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                            for (int j = oCmd.Parameters.Count - 1; j >= 0; j--)
                            {
                                oCmd.Parameters.Delete(j);
                            }

                        }

                        // Moves the file from 10 to 18 only while it is still at 10.
                        oCmd.CommandText = "UPDATE DTSAFBANKFILE SET STATUS = 18, STATUS_DATE = {fn now()}  WHERE STATUS = 10 AND FILE_ID = ?";
                        oCmd.Parameters.Append(oCmd.CreateParameter("FILE_ID", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 37, strIdFile));
                        oCmd.Execute(out RowsAffected, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                        oCmd.Parameters.Delete("FILE_ID");
                        // Zero rows means the file was not at 10. Throwing rolls back the jobs,
                        // the history rows and the claim together.
                        if (Int64.Parse(RowsAffected.ToString()) == 0)
                        {
                            throw new Exception("File [" + strIdFile + "] cannot set to status 18");
                        }

                    }
                    else
                    {

                        // Without control tasks the link goes from 1 to 2 and no jobs are created.
                        oCmd.CommandText = "UPDATE DTSAFPROC_EXEC SET STATUS = 2 WHERE STATUS = 1 AND FILE_ID = ? AND IDPROC = " + lngIdProc.ToString();
                        oCmd.Parameters.Append(oCmd.CreateParameter("FILE_ID", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 37, strIdFile));
                        oCmd.Execute(out RowsAffected, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                        oCmd.Parameters.Delete("FILE_ID");

                        // The file moves from 10 to 11; zero rows aborts the run and rolls back,
                        // as in the branch above.
                        oCmd.CommandText = "UPDATE DTSAFBANKFILE SET STATUS = 11, STATUS_DATE = {fn now()}  WHERE STATUS = 10 AND FILE_ID = ?";
                        oCmd.Parameters.Append(oCmd.CreateParameter("FILE_ID", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 37, strIdFile));
                        oCmd.Execute(out RowsAffected, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                        oCmd.Parameters.Delete("FILE_ID");
                        if (Int64.Parse(RowsAffected.ToString()) == 0)
                        {
                            throw new Exception("File [" + strIdFile + "] cannot set to status 11");
                        }

                    }

                    // Set before the commit; if CommitTrans throws, the catch sets it to true as
                    // well.
                    p_blnContinue = true;

                    // iIniMode is reset after the commit, so finally does not roll back a finished
                    // transaction.
                    oConn.CommitTrans();
                    iIniMode = 0;

                }

                if (bWaitHandle) ((Mutex)m_mutexHndTaskIV[p_strWorkGroup]).ReleaseMutex();

                bWaitHandle = false;

                // The Task3 waiter is released only after the commit and the mutex release, and
                // only when control jobs were made; with no pending row iCtrlAno is still 0.
                if (iCtrlAno == 1 && ShutdownPayEventTask3 != null)
                {
                    if (ShutdownPayEventTask3.ContainsKey(p_strWorkGroup))
                    {
                        ShutdownPayEventTask3[p_strWorkGroup].Set();
                    }
                }

            }
            catch (Exception ex)
            {

                // Any error sets p_blnContinue to true; the rollback happens in finally through
                // iIniMode.
                p_blnContinue = true;

                // ReleaseMutex throws when the thread does not own the mutex, so the call is
                // wrapped to keep the main error from being lost.
                try
                {
                    if (bWaitHandle) ((Mutex)m_mutexHndTaskIV[p_strWorkGroup]).ReleaseMutex();
                }
                catch (Exception exMutex)
                {
                    XRTSolutionServicesEventLogger.AfLog.WriteLogError(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecAutomate(3) error for workgroup {" + p_strWorkGroup + "}: HResult = ["
                                + exMutex.HResult.ToString() + "] ,Message = [" + exMutex.Message + "], StackTrace = [" + exMutex.StackTrace + "]");
                }

                string strMsg = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecAutomate(2) error for workgroup {" + p_strWorkGroup + "}: HResult = ["
                                + ex.HResult.ToString() + "] ,Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "")
                                + "], StackTrace = [" + ex.StackTrace + "]";

                if (Debug) Console.WriteLine(strMsg);

                XRTSolutionServicesEventLogger.AfLog.WriteLogError(strMsg);
            }
            finally
            {
                // BeginTrans returns the nesting level, so a non-zero iIniMode means a transaction
                // is still pending and must be rolled back before closing.
                if (oConn != null)
                {
                    if (oConn.State == (Int32)ObjectStateEnum.adStateOpen)
                    {
                        if (iIniMode != 0)
                            oConn.RollbackTrans();

                        oConn.Close();
                    }
                }
            }

        }

        /// <summary>
        /// Links one file to a procedure of its workflow. The file must be at status 2, have a
        /// workflow and have no DTSAFPROC_EXEC row yet. The method inserts the link at status 0
        /// with the workflow's flags copied and moves the file to status 10, all in one
        /// transaction, then releases the group's Task4 waiter.
        /// </summary>
        public void AssosBankFileAndProc(string p_strWorkGroup, ref Boolean p_blnContinue)
        {

            p_blnContinue = false;

            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command oCmd = new ADODB.Command();
            Object RowsAffected = new Object();
            ADODB.Recordset oRs = null;
            Int16 iDbEngine = 2;

            UMAPILib.UMAPIUser oUmapiUser = null;
            Boolean bWaitHandle = false;

            Int32 iIniMode = 0;

            try
            {

                if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId.ToString() + "] AssosBankFileAndProc(1) Workgroup {" + p_strWorkGroup + "} Try to handle a file.");

                oUmapiUser = new UMAPILib.UMAPIUser();
                oUmapiUser.Workgroup = p_strWorkGroup;
                oUmapiUser.Code = AfAsyncUser;

                // Mutex II serialises this stage for the workgroup.
                bWaitHandle = ((Mutex)m_mutexHndTaskII[p_strWorkGroup]).WaitOne();

                oConn.Open(oUmapiUser.ActiveConnection, "", "", -1);

                if (oConn.Properties["DBMS Name"].Value.ToString().StartsWith("Microsoft", StringComparison.OrdinalIgnoreCase) == true)
                {
                    iDbEngine = 1;
                }

                // The transaction opens before the select, so the read and both writes commit or
                // roll back together.
                iIniMode = oConn.BeginTrans();

                oCmd.ActiveConnection = oConn;

                // 1) GET FILE READY TO HANDLE
                string strIdFile = "";
                Int64 lngIdProc = 0;
                Int32 iMoveBkFile = 0, iCtrlAno = 0, iCancelFileAfterAf = 0, iCleanFileAfterAf = 0, iSendFileAfterAf = 0;
                Boolean blnFoundWf = false;

                if (iDbEngine == 1)
                {
                    // A workflow with several procedures yields several rows, and only the first
                    // is read. Once its link is inserted, the NOT IN excludes the file, so each
                    // file is linked to one procedure only.
                    oCmd.CommandText = "SELECT TOP 1 " +
                                 "DTSAFBANKFILE.FILE_ID," +
                                 "DTSPAYWORKFLOWPROC.IDPROC," +
                                 "DTSPAYWORKFLOW.MODDATAFILE," +
                                 "DTSPAYWORKFLOW.CTRLAF," +
                                 "DTSPAYWORKFLOW.CANCELFILEAFTERAF," +
                                 "DTSPAYWORKFLOW.SENDFILEAFTERAF," +
                                 "DTSPAYWORKFLOW.CLEANFILEAFTERAF" +
                                 " from DTSAFBANKFILE,DTSPAYWORKFLOW,DTSPAYWORKFLOWPROC" +
                                 " where DTSPAYWORKFLOW.IDWF = DTSAFBANKFILE.IDWF" +
                                 " AND DTSAFBANKFILE.STATUS = 2" +
                                 " AND DTSAFBANKFILE.IDWF IS NOT NULL" +
                                 " AND DTSPAYWORKFLOW.IDWF = DTSPAYWORKFLOWPROC.IDWF" +
                                 " AND DTSAFBANKFILE.FILE_ID NOT IN (SELECT FILE_ID FROM DTSAFPROC_EXEC)";
                }
                else
                {
                    // No row limit here; the recordset may hold several rows, but only the first
                    // is used.
                    oCmd.CommandText = "SELECT " +
                                 "DTSAFBANKFILE.FILE_ID," +
                                 "DTSPAYWORKFLOWPROC.IDPROC," +
                                 "DTSPAYWORKFLOW.MODDATAFILE," +
                                 "DTSPAYWORKFLOW.CTRLAF," +
                                 "DTSPAYWORKFLOW.CANCELFILEAFTERAF," +
                                 "DTSPAYWORKFLOW.SENDFILEAFTERAF," +
                                 "DTSPAYWORKFLOW.CLEANFILEAFTERAF" +
                                 " from DTSAFBANKFILE,DTSPAYWORKFLOW,DTSPAYWORKFLOWPROC" +
                                 " where DTSPAYWORKFLOW.IDWF = DTSAFBANKFILE.IDWF" +
                                 " AND DTSAFBANKFILE.STATUS = 2" +
                                 " AND DTSAFBANKFILE.IDWF IS NOT NULL" +
                                 " AND DTSPAYWORKFLOW.IDWF = DTSPAYWORKFLOWPROC.IDWF" +
                                 " AND DTSAFBANKFILE.FILE_ID NOT IN (SELECT FILE_ID FROM DTSAFPROC_EXEC)";
                }
                oRs = oCmd.Execute(out RowsAffected, Type.Missing, (Int32)ADODB.CommandTypeEnum.adCmdUnspecified);

                if (!oRs.EOF)
                {

                    strIdFile = ((String)oRs["FILE_ID"]).TrimEnd();
                    lngIdProc = Convert.ToInt64(oRs["IDPROC"]);
                    iMoveBkFile = Convert.ToInt32(oRs["MODDATAFILE"]);
                    iCtrlAno = Convert.ToInt32(oRs["CTRLAF"]);
                    iCancelFileAfterAf = Convert.ToInt32(oRs["CANCELFILEAFTERAF"]);
                    iSendFileAfterAf = Convert.ToInt32(oRs["SENDFILEAFTERAF"]);
                    iCleanFileAfterAf = Convert.ToInt32(oRs["CLEANFILEAFTERAF"]);
                    blnFoundWf = true;

                }
                oRs.Close();
                oRs = null;

                if (blnFoundWf)
                {

                    // Numbers are written into the text and only FILE_ID is bound. The flags are
                    // copied because ExecAutomate reads them from this row, not from the workflow.
                    oCmd.CommandText = "INSERT INTO DTSAFPROC_EXEC (IDPROC,FILE_ID,STATUS,MODDATAFILE,CTRLAF,CANCELFILEAFTERAF,CLEANFILEAFTERAF,SENDFILEAFTERAF) VALUES (" +
                                 Convert.ToString(lngIdProc) + "," +
                                 "?," +
                                 "0," +
                                 iMoveBkFile.ToString() + "," +
                                 iCtrlAno.ToString() + "," +
                                 iCancelFileAfterAf.ToString() + "," +
                                 iCleanFileAfterAf.ToString() + "," +
                                 iSendFileAfterAf.ToString() + ")";
                    oCmd.Parameters.Append(oCmd.CreateParameter("FILE_ID", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 37, strIdFile));
                    oCmd.Execute(out RowsAffected, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                    oCmd.Parameters.Delete("FILE_ID");

                    // Guarded on STATUS = 2. Zero rows means the file has already moved on, and
                    // the exception rolls back the inserted link.
                    oCmd.CommandText = "UPDATE DTSAFBANKFILE SET STATUS = 10, STATUS_DATE = {fn now()}  WHERE FILE_ID = ? AND STATUS = 2";
                    oCmd.Parameters.Append(oCmd.CreateParameter("FILE_ID", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 37, strIdFile));
                    oCmd.Execute(out RowsAffected, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                    oCmd.Parameters.Delete("FILE_ID");
                    if (Int64.Parse(RowsAffected.ToString()) == 0)
                    {
                        throw new Exception("File [" + strIdFile + "] cannot set to status 10");
                    }

                    p_blnContinue = true;

                    // Released only when a file was linked, and only if the dictionary is assigned
                    // and holds the workgroup.
                    if (ShutdownAfEventTask4 != null)
                    {
                        if (ShutdownAfEventTask4.ContainsKey(p_strWorkGroup))
                        {
                            ShutdownAfEventTask4[p_strWorkGroup].Set();
                        }
                    }

                }

                // Commits even when nothing was found, which ends the empty transaction.
                oConn.CommitTrans();
                iIniMode = 0;

                if (bWaitHandle) ((Mutex)m_mutexHndTaskII[p_strWorkGroup]).ReleaseMutex();

                bWaitHandle = false;

            }
            catch (Exception ex)
            {

                // Any error sets p_blnContinue to true; finally rolls back when iIniMode shows an
                // open transaction.
                p_blnContinue = true;

                try
                {
                    if (bWaitHandle) ((Mutex)m_mutexHndTaskII[p_strWorkGroup]).ReleaseMutex();
                }
                catch (Exception exMutex)
                {
                    XRTSolutionServicesEventLogger.AfLog.WriteLogError(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecAutomate(3) error for workgroup {" + p_strWorkGroup + "}: HResult = ["
                                + exMutex.HResult.ToString() + "] ,Message = [" + exMutex.Message + "], StackTrace = [" + exMutex.StackTrace + "]");
                }

                string strMsg = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId.ToString() + "] AssosBankFileAndProc(2) error for workgroup {" + p_strWorkGroup + "}: HResult = ["
                                + ex.HResult.ToString() + "] ,Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "")
                                + "], StackTrace = [" + ex.StackTrace + "]";

                if (Debug) Console.WriteLine(strMsg);

                XRTSolutionServicesEventLogger.AfLog.WriteLogError(strMsg);
            }
            finally
            {
                if (oConn != null)
                {
                    if (oConn.State == (Int32)ObjectStateEnum.adStateOpen)
                    {
                        if (iIniMode != 0)
                            oConn.RollbackTrans();

                        oConn.Close();
                    }
                }
            }

        }

        /// <summary>
        /// Takes the oldest file at status 0 and, while holding mutex I, marks it 1 with a start
        /// time. It then releases the mutex and runs the demat step outside it. m_LogBankFile
        /// records the result as status 2 when no error trace comes back, otherwise as 3.
        /// </summary>
        public void ExecDematBankFile(string p_strWorkGroup, ref Boolean p_blnContinue)
        {

            // Set to true as soon as a row is read; an error before that leaves it false.
            p_blnContinue = false;

            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command oCmd = new ADODB.Command();
            Object RowsAffected = new Object();
            ADODB.Recordset oRs = null;
            Int16 iDbEngine = 2;

            string strIdFile = "";
            string strJobProfile = "";
            byte[] aBytesJob = new byte[0];
            string strJobCreator = "";
            string strJobCatalog = "";
            string p_strEncodeFormat = "";
            string p_strProduct = "";

            UMAPILib.UMAPIUser oUmapiUser = null;
            Boolean bWaitHandle = false;

            try
            {

                if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecDematBankFile(1) Workgroup {" + p_strWorkGroup + "} Try to handle a file.");

                oUmapiUser = new UMAPILib.UMAPIUser();
                oUmapiUser.Workgroup = p_strWorkGroup;
                oUmapiUser.Code = AfAsyncUser;

                bWaitHandle = ((Mutex)m_mutexHndTaskI[p_strWorkGroup]).WaitOne();

                oConn.Open(oUmapiUser.ActiveConnection, "", "", -1);

                if (oConn.Properties["DBMS Name"].Value.ToString().StartsWith("Microsoft", StringComparison.OrdinalIgnoreCase) == true)
                {
                    iDbEngine = 1;
                }

                oCmd.ActiveConnection = oConn;

                // Oldest first by DATECREA.
                if (iDbEngine == 1)
                {
                    oCmd.CommandText = "SELECT TOP 1 " +
                                 "FILE_ID," +
                                 "FILECONTENT," +
                                 "FMTFORMAT," +
                                 "JOBPROFILE," +
                                 "JOBCREATOR," +
                                 "JOBCATALOG," +
                                 "VPNAME" +
                                 " FROM DTSAFBANKFILE" +
                                 " WHERE STATUS = 0" +
                                 " ORDER BY DATECREA ASC";
                }
                else
                {
                    // ORDER BY is in the inner query and ROWNUM outside, because ROWNUM is
                    // assigned before sorting; filtering inside would take any row rather than the
                    // oldest.
                    oCmd.CommandText = "SELECT * FROM (SELECT " +
                                 "FILE_ID," +
                                 "FILECONTENT," +
                                 "FMTFORMAT," +
                                 "JOBPROFILE," +
                                 "JOBCREATOR," +
                                 "JOBCATALOG," +
                                 "VPNAME" +
                                 " FROM DTSAFBANKFILE" +
                                 " WHERE STATUS = 0" +
                                 " ORDER BY DATECREA ASC) WHERE ROWNUM = 1";
                }
                oRs = oCmd.Execute(out RowsAffected, Type.Missing, (Int32)ADODB.CommandTypeEnum.adCmdUnspecified);

                if (!oRs.EOF)
                {

                    strIdFile = ((String)oRs["FILE_ID"]).TrimEnd();
                    // A NULL FILECONTENT makes this cast throw after strIdFile is set, so the
                    // catch records the file with status 3.
                    aBytesJob = (byte[])oRs["FILECONTENT"];
                    p_strEncodeFormat = System.Convert.ToString(oRs["FMTFORMAT"]).TrimEnd();
                    strJobProfile = System.Convert.ToString(oRs["JOBPROFILE"]);
                    strJobCreator = System.Convert.ToString(oRs["JOBCREATOR"]);
                    strJobCatalog = System.Convert.ToString(oRs["JOBCATALOG"]);
                    p_strProduct = System.Convert.ToString(oRs["VPNAME"]);
                    p_blnContinue = true;

                }
                oRs.Close();
                oRs = null;

                try
                {
                    if (!string.IsNullOrWhiteSpace(strIdFile))
                    {
                        oCmd.CommandText = "UPDATE DTSAFBANKFILE SET STATUS = 1, STATUS_DATE = {fn now()}, DATESTART = {fn now()} WHERE FILE_ID = ?";
                        oCmd.Parameters.Append(oCmd.CreateParameter("FILE_ID", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 37, strIdFile));
                        oCmd.Execute(out RowsAffected, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                        oCmd.Parameters.Delete("FILE_ID");
                    }
                }
                catch (Exception exx)
                {
                    string strMsgx = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecDematBankFile(3) error for workgroup {" + p_strWorkGroup + "}: HResult = ["
                                + exx.HResult.ToString() + "] ,Message = [" + exx.Message + " " + (exx.InnerException != null ? exx.InnerException.Message : "")
                                + "], StackTrace = [" + exx.StackTrace + "]";
                    if (Debug) Console.WriteLine(strMsgx);
                    // Rethrown as a new Exception whose message already holds the formatted
                    // detail; the outer catch logs it again and marks the file with status 3.
                    throw new Exception(strMsgx);
                }

                // Released before the long demat call. Clearing bWaitHandle keeps the catch from
                // releasing a mutex this thread no longer holds.
                if (bWaitHandle) ((Mutex)m_mutexHndTaskI[p_strWorkGroup]).ReleaseMutex();

                bWaitHandle = false;

                // strIdFile is empty when no row was found, which leads to the no-job branch
                // below.
                if (!String.IsNullOrEmpty(strIdFile) && oUmapiUser != null)
                {

                    if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecDematBankFile(5) Workgroup {" + p_strWorkGroup + "} IdFile {" + strIdFile + "} was handled.");

                    string strErrorDesc = "";
                    string strErrorTrace = "";
                    // BankFile gets the shared widget navigator together with the profile, catalog
                    // and creator stored on the row.
                    SELLATOR.BankFile oBf = new SELLATOR.BankFile(m_objNavXmlWidget, strJobProfile, strJobCatalog, strJobCreator);
                    oBf.Debug = Debug;
                    oBf.DsnFi = oUmapiUser.ActiveConnection;
                    oBf.Product = p_strProduct;
                    // Results come back through the two ref strings; an exception thrown here goes
                    // to the catch below.
                    oBf.DematBankFile(strIdFile, aBytesJob, p_strEncodeFormat, ref strErrorDesc, ref strErrorTrace);

                    // Only an empty trace counts as success. Status 2 stores the description as
                    // TRACE with an empty ERROR. Otherwise status 3 stores the trace as ERROR and
                    // the description as TRACE.
                    if (String.IsNullOrEmpty(strErrorTrace))
                    {
                        m_LogBankFile(strIdFile, "", oUmapiUser.ActiveConnection, 2, strErrorDesc);
                        if (ShutdownAfEventTask2 != null)
                        {
                            if (ShutdownAfEventTask2.ContainsKey(p_strWorkGroup))
                            {
                                ShutdownAfEventTask2[p_strWorkGroup].Set();
                            }
                        }
                    }
                    else
                    {
                        m_LogBankFile(strIdFile, strErrorTrace, oUmapiUser.ActiveConnection, 3, strErrorDesc);
                    }

                }
                else
                {
                    if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecDematBankFile(6) Workgroup {" + p_strWorkGroup + "} There is no job available.");
                }

            }
            catch (Exception ex)
            {

                if (bWaitHandle) ((Mutex)m_mutexHndTaskI[p_strWorkGroup]).ReleaseMutex();

                string strMsg = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecDematBankFile(2) error for workgroup {" + p_strWorkGroup + "}: HResult = ["
                                + ex.HResult.ToString() + "] ,Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "")
                                + "], StackTrace = [" + ex.StackTrace + "]";

                if (Debug) Console.WriteLine(strMsg);

                XRTSolutionServicesEventLogger.AfLog.WriteLogError(strMsg);

                // Marks the file with status 3 and the formatted message as ERROR whenever a row
                // had been taken before the failure.
                if (!String.IsNullOrEmpty(strIdFile)) m_LogBankFile(strIdFile, strMsg, oUmapiUser.ActiveConnection, 3, "");

            }
            finally
            {
                if (oConn != null)
                {
                    if (oConn.State == (Int32)ObjectStateEnum.adStateOpen)
                    {
                        oConn.Close();
                    }
                }
            }

        }

        /// <summary>
        /// Registers or sweeps a folder watcher for each active workflow of the group that has an
        /// active procedure, oldest RECDATE first. Profile and catalog come from the group's
        /// AFDEMATFILE entry, so GetListOfWorkGroup must have registered the group.
        /// </summary>
        public void ExecPostBankFile(string p_strWorkGroup)
        {

            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command oCmd = new ADODB.Command();
            Object RowsAffected = new Object();
            ADODB.Recordset oRs = null;

            UMAPILib.UMAPIUser oUmapiUser = null;
            Boolean bWaitHandle = false;

            try
            {

                if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecPostBankFile(1) Workgroup {" + p_strWorkGroup + "} Try to handle a file.");

                oUmapiUser = new UMAPILib.UMAPIUser();
                oUmapiUser.Workgroup = p_strWorkGroup;
                oUmapiUser.Code = AfAsyncUser;

                // Mutex III serialises watcher registration for the workgroup.
                bWaitHandle = ((Mutex)m_mutexHndTaskIII[p_strWorkGroup]).WaitOne();

                oConn.Open(oUmapiUser.ActiveConnection, "", "", -1);

                oCmd.ActiveConnection = oConn;

                // A workflow qualifies when its own STATUS is 1 and at least one of its procedures
                // has DTSPAYPROC.STATUS 1; only the workgroup is bound.
                oCmd.CommandText = "SELECT BASEFOLDER,VPNAME,FMTFAMTYPE,FMTFORMAT,IDWF" +
                                    " FROM DTSPAYWORKFLOW" +
                                    " WHERE WORKGROUP = ?" +
                                    " AND IDWF IN (" +
                                          "SELECT DTSPAYWORKFLOWPROC.IDWF" +
                                          " FROM DTSPAYWORKFLOWPROC,DTSPAYPROC" +
                                    " WHERE DTSPAYPROC.IDPROC = DTSPAYWORKFLOWPROC.IDPROC" +
                                    " AND DTSPAYPROC.STATUS = 1" +
                                          ")" +
                                    " AND DTSPAYWORKFLOW.STATUS = 1" +
                                    " ORDER BY DTSPAYWORKFLOW.RECDATE ASC";
                oCmd.Parameters.Append(oCmd.CreateParameter("WORKGROUP", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, p_strWorkGroup));
                oRs = oCmd.Execute(out RowsAffected, Type.Missing, (Int32)ADODB.CommandTypeEnum.adCmdUnspecified);

                while (!oRs.EOF)
                {

                    // Casting a database NULL to String throws, so a NULL BASEFOLDER, VPNAME or
                    // FMTFORMAT ends the loop and is logged in the catch.
                    String strFolderPath = (String)oRs["BASEFOLDER"];
                    String strWgp = p_strWorkGroup;
                    String strOrigin = (String)oRs["VPNAME"];
                    Int32 iFmtType = Convert.ToInt32(oRs["FMTFAMTYPE"]);
                    String strFmtName = (String)oRs["FMTFORMAT"];
                    Int64 lngIdWf = Convert.ToInt64(oRs["IDWF"]);

                    // The first call for a folder adds a watcher and later calls sweep it for
                    // stale files; this loop does not stop watchers of workflows that no longer
                    // qualify.
                    m_AddWatcher(strFolderPath, strWgp, strOrigin, iFmtType, strFmtName, lngIdWf, m_dicWidgetInfo[p_strWorkGroup].DicoWidgetInfos["AFDEMATFILE"].Profile, oUmapiUser.Code, m_dicWidgetInfo[p_strWorkGroup].DicoWidgetInfos["AFDEMATFILE"].InitCatalog);

                    oRs.MoveNext();

                }
                oRs.Close();
                oRs = null;

                // bWaitHandle is cleared after the release so the catch cannot release a second
                // time.
                if (bWaitHandle) ((Mutex)m_mutexHndTaskIII[p_strWorkGroup]).ReleaseMutex();

                bWaitHandle = false;

            }
            catch (Exception ex)
            {

                if (bWaitHandle) ((Mutex)m_mutexHndTaskIII[p_strWorkGroup]).ReleaseMutex();

                string strMsg = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId.ToString() + "] ExecPostBankFile(2) error for workgroup {" + p_strWorkGroup + "}: HResult = ["
                                + ex.HResult.ToString() + "] ,Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "")
                                + "], StackTrace = [" + ex.StackTrace + "]";

                if (Debug) Console.WriteLine(strMsg);

                XRTSolutionServicesEventLogger.AfLog.WriteLogError(strMsg);
            }
            finally
            {
                if (oConn != null)
                {
                    if (oConn.State == (Int32)ObjectStateEnum.adStateOpen)
                    {
                        oConn.Close();
                    }
                }
            }

        }

        /// <summary>
        /// Purges rows created on or before the cutoff from DTSAFPROC_EXEC and DTSAFBANKFILE in one
        /// transaction, under mutex V, which it shares with ExecNotificationAf. A value of 0 or
        /// less deletes nothing but still opens and commits an empty transaction.
        /// </summary>
        public void DeleteBankFile(string p_strWorkGroup, int p_iAfBkFileDeleteDays)
        {

            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command oCmd = new ADODB.Command();
            Object RowsAffected = new Object();

            UMAPILib.UMAPIUser oUmapiUser = null;
            Boolean bWaitHandle = false;

            int iIniMode = 0;

            try
            {

                if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId.ToString() + "] DeleteBankFile(1) Workgroup {" + p_strWorkGroup + "} Start delete database.");

                oUmapiUser = new UMAPILib.UMAPIUser();
                oUmapiUser.Workgroup = p_strWorkGroup;
                oUmapiUser.Code = AfAsyncUser;

                bWaitHandle = ((Mutex)m_mutexHndTaskV[p_strWorkGroup]).WaitOne();

                oConn.Open(oUmapiUser.ActiveConnection, "", "", -1);
                iIniMode = oConn.BeginTrans();

                oCmd.ActiveConnection = oConn;

                if (p_iAfBkFileDeleteDays > 0)
                {

                    // The cutoff is local time minus the given days, so 30 removes rows whose
                    // DATECREA is at or before now minus 30 days.
                    DateTime dtBeforeWhen = DateTime.Now.AddDays(-p_iAfBkFileDeleteDays);

                    // Link rows go first, because their subquery finds files through
                    // DTSAFBANKFILE; deleting the files first would leave those links behind.
                    oCmd.CommandText = "DELETE FROM DTSAFPROC_EXEC" +
                        " WHERE FILE_ID IN (SELECT FILE_ID FROM DTSAFBANKFILE WHERE DATECREA <= ?" + ")";
                    oCmd.Parameters.Append(oCmd.CreateParameter("DATECREA", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, dtBeforeWhen));
                    oCmd.Execute(out RowsAffected, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                    for (int i = oCmd.Parameters.Count - 1; i >= 0; i--)
                    {
                        oCmd.Parameters.Delete(i);
                    }

                    oCmd.CommandText = "DELETE FROM DTSAFBANKFILE" +
                        " WHERE DATECREA <= ?";
                    oCmd.Parameters.Append(oCmd.CreateParameter("DATECREA", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, dtBeforeWhen));
                    oCmd.Execute(out RowsAffected, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                    for (int i = oCmd.Parameters.Count - 1; i >= 0; i--)
                    {
                        oCmd.Parameters.Delete(i);
                    }

                }

                // Commit, then reset iIniMode so no later step treats the transaction as open.
                oConn.CommitTrans();
                iIniMode = 0;

                if (bWaitHandle) ((Mutex)m_mutexHndTaskV[p_strWorkGroup]).ReleaseMutex();

                bWaitHandle = false;

                if (Debug) Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId.ToString() + "] DeleteBankFile(2) Workgroup {" + p_strWorkGroup + "} End delete database.");

            }
            catch (Exception ex)
            {

                if (bWaitHandle) ((Mutex)m_mutexHndTaskV[p_strWorkGroup]).ReleaseMutex();

                string strMsg = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + "[Thread:" + Thread.CurrentThread.ManagedThreadId.ToString() + "] DeleteBankFile(3) error for workgroup {" + p_strWorkGroup + "}: HResult = ["
                                + ex.HResult.ToString() + "] ,Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "")
                                + "], StackTrace = [" + ex.StackTrace + "]";

                if (Debug) Console.WriteLine(strMsg);

                // The catch rolls back and closes the connection itself; finally then finds it
                // closed and does nothing.
                if (oConn != null)
                {
                    if (oConn.State == (Int32)ObjectStateEnum.adStateOpen)
                    {
                        if (iIniMode != 0)
                            oConn.RollbackTrans();

                        oConn.Close();
                    }
                }

                XRTSolutionServicesEventLogger.AfLog.WriteLogError(strMsg);
            }
            finally
            {
                // Closes the connection when the try finished normally.
                if (oConn != null)
                {
                    if (oConn.State == (Int32)ObjectStateEnum.adStateOpen)
                    {
                        oConn.Close();
                    }
                }
            }

        }

        #endregion
    }
}

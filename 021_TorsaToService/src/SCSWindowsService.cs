/*
 * Runs either as an operating-system service or, with the noservice argument, as a console
 * program, and does the same work in both modes. OnStart reads the ApplicationSettings section and
 * copies values into static members of the service and task classes. It writes two template XML
 * files if they are missing. For each workgroup it then starts background worker loops for the
 * Pay, ApiFmt, Stmt and Af groups, and finally opens eleven endpoint hosts plus an optional API
 * description host. Each worker runs an endless loop around one task method; the loops are paced
 * by static TimeSpan fields and AutoResetEvent dictionaries keyed by workgroup, which some loops
 * set for one another and which are also assigned to static properties of other classes. OnStop
 * closes the hosts and aborts the worker threads whose references it holds.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.ServiceProcess;
using System.Threading;
using TorsaTo;
using CorsEnabledService;
using SwaggerWcf;

namespace TorsaTo.Service
{
    /// <summary>
    /// Service entry point and coordinator. The instance fields hold the hosts and thread
    /// references that OnStop releases. The worker loop methods are static, so the wait periods,
    /// retention days and event dictionaries they read are static too, and each must be assigned
    /// before the threads that read it start.
    /// </summary>
    public class SCSWindowsService : ServiceBase
    {
        /// <summary>
        /// Definition of different service hosts
        /// </summary>
        public ServiceHost serviceHostDTS = null;
        /// <summary>
        /// Each host field is null until OnStart builds it. OnStart closes any non-null host before
        /// replacing it, and OnStop closes it and sets it back to null, so the next start sees no
        /// stale host.
        /// </summary>
        public ServiceHost serviceHostPAY = null;
        public ServiceHost serviceHostAF = null;
        public ServiceHost serviceHostTHDPART = null;
        public ServiceHost serviceHostBKSTMT = null;
        public ServiceHost serviceHostTRANSPORT = null;
        public ServiceHost serviceHostSIGN = null;
        public ServiceHost serviceHostAPIBANK = null;
        public ServiceHost serviceHostGED = null;
        public ServiceHost serviceHostREF = null;
        public ServiceHost serviceHostHome = null;

        /// <summary>
        /// Built only when the swaggerhost setting is non-empty; otherwise it stays null and both
        /// OnStart and OnStop skip it.
        /// </summary>
        public ServiceHost serviceHostSwagger = null;

        /// <summary>
        /// Setting for asynchronous tasks of API Format
        /// </summary>
        private static DateTime DatetimeServiceStarted;
       
        /// <summary>
        /// Assigned in CreateApifmtTasks's workgroup loop; OnStop aborts whatever thread each field
        /// references and then clears it.
        /// </summary>
        private Thread ApiFmtWorkerThreadI;
        private Thread ApiFmtWorkerThreadII;

        /// <summary>
        /// Setting for asynchronous tasks of Anti Fraulde
        /// </summary>
        private int m_iAfAsyncThreadTasksI;
        /// <summary>
        /// Per-workgroup thread counts read in CreateAfTasks. III and V are fixed at 1, VI comes
        /// from afnotification and is clamped to at most 1, and OnStop uses these counts as the
        /// bounds of its abort loops.
        /// </summary>
        private int m_iAfAsyncThreadTasksII;
        private int m_iAfAsyncThreadTasksIII;
        private int m_iAfAsyncThreadTasksIV;
        private int m_iAfAsyncThreadTasksV;
        private int m_iAfAsyncThreadTasksVI;

        /// <summary>
        /// Retention in days, passed to DeleteBankFile by the static AfAsyncTasksV on every pass;
        /// at 0 or below CreateAfTasks starts no deletion loop.
        /// </summary>
        private static int m_iAfBkFileDeleteDays;

        /// <summary>
        /// Slot i holds the thread started in pass i of a start loop. The size of 100 is why most
        /// counts are clamped to 99 before those loops run.
        /// </summary>
        private Thread[] AfJobThreadI = new Thread[100];
        private Thread[] AfJobThreadII = new Thread[100];
        private Thread[] AfJobThreadIII = new Thread[100];
        private Thread[] AfJobThreadIV = new Thread[100];
        private Thread[] AfJobThreadV = new Thread[100];
        private Thread[] AfJobThreadVI = new Thread[100];

        /// <summary>
        /// Setting for asynchronous tasks of Statment
        /// </summary>
        private int m_iStmtAsyncThreadTasksI;
        private int m_iStmtAsyncThreadTasksII;
        private int m_iStmtAsyncThreadTasksIII;
        private int m_iStmtAsyncThreadTasksIV;
        private int m_iStmtAsyncThreadTasksV;
        private int m_iStmtAsyncThreadTasksVI;
        private int m_iStmtAsyncThreadTasksVII;
        /// <summary>
        /// Thread count for the intraday loop; CreateStmtTasks fixes it at 1, so one intraday
        /// thread runs per workgroup.
        /// </summary>
        private int m_iStmtIntradayThread;
        /// <summary>
        /// Retention values in days, all four handed to DeleteStmtAndRpt; the statement delete loop
        /// is started when any one of them is above 0.
        /// </summary>
        private static int m_iStmtDeleteDays;
        private static int m_iRptDeleteDays;
        private static int m_iNtfDeleteDays;
        private static int m_iStsDeleteDays;

        private Thread[] StmtJobThreadI = new Thread[100];
        private Thread[] StmtJobThreadII = new Thread[100];
        private Thread[] StmtJobThreadIII = new Thread[100];
        private Thread[] StmtJobThreadIV = new Thread[100];
        private Thread[] StmtJobThreadV = new Thread[100];
        private Thread[] StmtJobThreadVI = new Thread[100];
        private Thread[] StmtJobThreadVII = new Thread[100];
        private Thread[] StmtIntradayThread = new Thread[100];

        /// <summary>
        /// Setting for asynchronous tasks of Payment
        /// </summary>
        private int m_iPayAsyncThreadTasksI;
        private int m_iPayAsyncThreadTasksII;
        private int m_iPayAsyncThreadTasksIII;
        private int m_iPayAsyncThreadTasksIV;
        private int m_iPayAsyncThreadTasksVII;
        private int m_iPayAsyncThreadTasksVIII;
        /// <summary>
        /// Retention in days for DeletePay; at 0 or below no Pay deletion loop is started.
        /// </summary>
        private static int m_iPayDeleteDays;

        private Thread[] PayJobThreadI = new Thread[100];
        private Thread[] PayJobThreadII = new Thread[100];
        private Thread[] PayJobThreadIII = new Thread[100];
        private Thread[] PayJobThreadIV = new Thread[100];
        private Thread[] PayJobThreadVII = new Thread[100];
        private Thread[] PayJobThreadVIII = new Thread[100];

        /// <summary>
        /// Wait periods read by the static worker loops and built in the Create*Tasks methods
        /// before the threads start. Most are the configured frequency in seconds, so "3600" gives
        /// one hour; Pay task II doubles it, ApiFmt work II halves it, and the intraday period is
        /// in hours.
        /// </summary>
        private static TimeSpan waitApiFmtForWorkI;
        private static TimeSpan waitApiFmtForWorkII;

        private static TimeSpan waitPayForJobTaskI;
        private static TimeSpan waitPayForJobTaskII;
        private static TimeSpan waitPayForJobTaskIII;
        private static TimeSpan waitPayForJobTaskIV;
        private static TimeSpan waitPayForJobTaskVII;
        private static TimeSpan waitPayForJobTaskVIII;

        private static TimeSpan waitStmtForJobTaskI;
        private static TimeSpan waitStmtForJobTaskII;
        private static TimeSpan waitStmtForJobTaskIII;
        private static TimeSpan waitStmtForJobTaskIV;
        private static TimeSpan waitStmtForJobTaskV;
        private static TimeSpan waitStmtForJobTaskVI;
        private static TimeSpan waitStmtForJobTaskVII;
        private static TimeSpan waitStmtForIntraday;

        private static TimeSpan waitAfForJobTaskI;
        private static TimeSpan waitAfForJobTaskII;
        private static TimeSpan waitAfForJobTaskIII;
        private static TimeSpan waitAfForJobTaskIV;
        private static TimeSpan waitAfForJobTaskV;
        private static TimeSpan waitAfForJobTaskVI;

        /// <summary>
        /// Definition for event
        /// </summary>
        private static Dictionary<string, AutoResetEvent> shutdownAfEventTask1 = new Dictionary<string, AutoResetEvent>();
        /// <summary>
        /// One AutoResetEvent per workgroup, shared by every thread started for that workgroup and
        /// task. A Set releases a single waiting thread, and several Set calls made before anyone
        /// waits count as one signal.
        /// </summary>
        private static Dictionary<string, AutoResetEvent> shutdownAfEventTask2 = new Dictionary<string, AutoResetEvent>();
        private static Dictionary<string, AutoResetEvent> shutdownAfEventTask3 = new Dictionary<string, AutoResetEvent>();
        private static Dictionary<string, AutoResetEvent> shutdownAfEventTask4 = new Dictionary<string, AutoResetEvent>();
        private static Dictionary<string, AutoResetEvent> shutdownAfEventTask5 = new Dictionary<string, AutoResetEvent>();
        private static Dictionary<string, AutoResetEvent> shutdownAfEventTask6 = new Dictionary<string, AutoResetEvent>();

        /// <summary>
        /// Work1 wakes the executor loop ApiFmtAsyncTasksI and is set only by the filler loop
        /// ApiFmtAsyncTasksII. Work2 is what the filler waits on, and its dictionary is assigned to
        /// DTS.ShutdownApiFmtEventWork2.
        /// </summary>
        private static Dictionary<string, AutoResetEvent> shutdownApiFmtEventWork1 = new Dictionary<string, AutoResetEvent>();
        private static Dictionary<string, AutoResetEvent> shutdownApiFmtEventWork2 = new Dictionary<string, AutoResetEvent>();

        /// <summary>
        /// Task2 is set by PayAsyncTasksI after each preparation pass, so preparing batches drives
        /// receiving them. The Task1, Task3 and Task7 dictionaries are assigned to PAY properties,
        /// and Task3 is also assigned to AfTasks in OnStart.
        /// </summary>
        private static Dictionary<string, AutoResetEvent> shutdownPayEventTask1 = new Dictionary<string, AutoResetEvent>(); // Thread for prepare batch 
        private static Dictionary<string, AutoResetEvent> shutdownPayEventTask2 = new Dictionary<string, AutoResetEvent>(); // THread for batch recceive
        private static Dictionary<string, AutoResetEvent> shutdownPayEventTask3 = new Dictionary<string, AutoResetEvent>(); // scheeler
        private static Dictionary<string, AutoResetEvent> shutdownPayEventTask4 = new Dictionary<string, AutoResetEvent>(); // delete task
        private static Dictionary<string, AutoResetEvent> shutdownPayEventTask7 = new Dictionary<string, AutoResetEvent>(); // Thread for pushing event status
        private static Dictionary<string, AutoResetEvent> shutdownPayEventTask8 = new Dictionary<string, AutoResetEvent>(); // Thread for pushing event forecast

        /// <summary>
        /// Task4 is set by the import loop StmtAsyncTasksI and Task2 by the report-job loop
        /// StmtAsyncTasksIII. The Task1 and Task3 dictionaries are assigned to BKSTMT properties,
        /// and Task1 is also assigned to StmtTasks.
        /// </summary>
        private static Dictionary<string, AutoResetEvent> shutdownStmtEventTask1 = new Dictionary<string, AutoResetEvent>(); // Import Stmt
        private static Dictionary<string, AutoResetEvent> shutdownStmtEventTask2 = new Dictionary<string, AutoResetEvent>(); // Execution Rpt Stmt
        private static Dictionary<string, AutoResetEvent> shutdownStmtEventTask3 = new Dictionary<string, AutoResetEvent>(); // Automates to Execute Rpt Stmt
        private static Dictionary<string, AutoResetEvent> shutdownStmtEventTask4 = new Dictionary<string, AutoResetEvent>(); // Demat Imp Stmt
        private static Dictionary<string, AutoResetEvent> shutdownStmtEventTask5 = new Dictionary<string, AutoResetEvent>(); // Delete Stmt and Rpt
        private static Dictionary<string, AutoResetEvent> shutdownStmtEventTask6 = new Dictionary<string, AutoResetEvent>(); // notification
        private static Dictionary<string, AutoResetEvent> shutdownStmtEventTask7 = new Dictionary<string, AutoResetEvent>(); // available file

        /// <summary>
        /// Assigned to BKSTMT.ShutdownStmtEventTaskIntraday; a Set on a workgroup's entry cuts that
        /// workgroup's intraday wait short.
        /// </summary>
        private static Dictionary<string, AutoResetEvent> shutdownStmtEventTaskIntraday = new Dictionary<string, AutoResetEvent>(); // Intraday


        /// <summary>
        /// ServiceBase uses ServiceName to identify the service to the service control manager and
        /// as the source of the EventLog that OnStart writes its errors to.
        /// </summary>
        public SCSWindowsService()
        {
            this.ServiceName = "Sage XRT Solutions Common Functional Service (SCDTSServer)";

        }

        /// <summary>
        /// Start this service from the command line.
        /// </summary>
        /// <param name="args">args[0] : noservice ; args[1] : /debug </param>
        public static void Main(string[] args)
        {
            // Before anything reads the settings: Mono's System.Web must not replace the program's
            // configuration system later (see KeepConfigurationSystem).
            CorsEnabledService.CorsEnabledServiceHost.KeepConfigurationSystem();
            // The same instance serves both modes. In console mode its OnStart and OnStop are
            // called directly, so Main's arguments reach OnStart unchanged.
            SCSWindowsService service1 = new SCSWindowsService();

            // The first argument selects console mode; with no arguments or any other first value,
            // Main takes the service path.
            string l_validate_mode = "";

            if (args.Length >= 1)
            {
                l_validate_mode = args[0];
            }

            // Console mode needs both an interactive session and "noservice" in any letter case. A
            // non-interactive start with "noservice" still goes through ServiceBase.Run.
            if (Environment.UserInteractive &&
                string.Compare(l_validate_mode, "noservice", true) == 0)
            {
                // We are in interactive mode, just simulate the service
                service1.OnStart(args);
                Console.WriteLine("Your are starting SCDTS Service ...");
                Console.WriteLine("Press any key to stop program");
                // Console.Read blocks until a character can be read from standard input, which
                // keeps the endpoints and worker loops running until then.
                Console.Read();
                // The worker threads are background threads, so any still running do not keep the
                // process alive after Main returns.
                service1.OnStop();
            }
            else
            {
                // We are not in interactive mode, start the service
                Trace.TraceInformation("Your are starting SCDTS Service.");

                // ServiceBase.Run blocks while the service control manager runs the service,
                // calling OnStart and OnStop on this instance; the trace lines after it run only
                // once it returns.
                Run(service1);

                Trace.TraceInformation("SCDTS service started.");
                Trace.Flush();
            }
        }

        /// <summary>
        /// Writes a template xrtavailablefile.xml under CommonApplicationData\RALDEVIO (where the
        /// statement worker reads it) only if the file
        /// does not exist yet. An existing file, even an edited one, is never overwritten.
        /// CreateText does not create the RALDEVIO folder, so a missing folder throws here, and the
        /// error lands in OnStart's general catch before any worker is started.
        /// </summary>
        private void CheckXrtAvailableFile()
        {
            // The path is the machine-wide common application data folder plus RALDEVIO, joined
            // with a backslash.
            var commonFilePath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\RALDEVIO\";
            var availableFile = commonFilePath + "xrtavailablefile.xml";
            if (!File.Exists(availableFile))
            {
                // File.CreateText writes UTF-8 without a byte order mark, which matches the
                // encoding named in the template's XML declaration.
                using (var fileStream = File.CreateText(availableFile))
                {
                    // The template has one STATEMENT type with a placeholder workgroup, and its
                    // export example sits inside an XML comment, so the file defines no export
                    // until it is edited.
                    fileStream.Write(@"<?xml version=""1.0"" encoding=""UTF-8"" standalone=""yes""?> 
                                    <xrtavailablefile> 
                                        <types>
											<type t=""STATEMENT"" w=""YOUR_WORKGROUP"">
                                            <!--
                                              Example :
                                              <export id=""2"">
                                                <prefixfilename></prefixfilename>
                                                <folderpath></folderpath>
                                              </export>
                                            -->
                                            </type>
                                        </types>
                                    </xrtavailablefile>");
                }
            }
            
        }

        /// <summary>
        /// Writes a template xrtnotif.xml in the same RALDEVIO folder only when it does not exist,
        /// and never overwrites an existing file. OnStart calls it before CheckXrtAvailableFile. As
        /// with that method, a missing folder makes CreateText throw, and the error goes to
        /// OnStart's general catch before any worker starts.
        /// </summary>
        private void CheckXrtMailFile()
        {
           
            var commonFilePath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\RALDEVIO\";
            var xrtFileMail = commonFilePath + "xrtnotif.xml";
            if (!File.Exists(xrtFileMail))
            {
                using (var fileStream = File.CreateText(xrtFileMail))
                {
                    // The template sets SMTP defaults (port 25 on localhost, no SSL) and declares
                    // two types, ANTIFRAUDE and STATEMENT. Their status, anomaly and export rules
                    // appear only inside XML comments, so nothing is configured to send until the
                    // file is edited.
                    fileStream.Write(@"<?xml version=""1.0"" encoding=""UTF-8"" standalone=""yes""?> 
                                    <xrtnotif> 
                                        <config>
                                            <message>
                                                <isbodyhtml>FALSE</isbodyhtml>
                                            </message>
                                            <smtp>
                                                <port>25</port>
                                                <host>localhost</host>
                                                <enablessl>FALSE</enablessl>
                                                <usedefaultcredentials u=""FALSE"">
                                                    <user>your_user</user>
                                                    <pwd>your_password</pwd>
                                                </usedefaultcredentials>
                                            </smtp>
                                            </config>
                                        <types>
                                            <type t=""ANTIFRAUDE"" w=""YOUR_WORKGROUP"" from=""notifications@mail.example"">
                                            <!-- 
                                                Variable :
                                                    %NBRFILE% : number of file
                                                Example of ome status :              
                                                    15 Deposited in directory
	                                                16 Sent to Signature
                                                    24 Sent to Communication
	                                                17 Available File
	                                                19 Anti-fraud process completed with errors
                                                    21 Canceled by Anti-fraud
                                                    22 Fully processed 
                                                Example :
                                                <status s=""19"">
                                                    <to l=""fr"">email1;email2</to>
                                                    <to l=""en"">email3</to>
                                                    <to l=""es"">email4;email5</to>
													<filter>
														<workflow>8</workflow>
													</filter>
				                                    <subject>
					                                    <fr>test subject af status Contrôle par l'antifraude terminé avec erreur (fr)</fr>
					                                    <en>test subject af status Anti-fraud process completed with errors (en)</en>
					                                    <es>test subject af status Antifraude finalizado con errores (es)</es>
				                                    </subject>
				                                    <body>
					                                    <fr>Vous avez %NBRFILE% nouveau(x) fichier(s) en statut : Contrôle par l'antifraude terminé avec erreur</fr>
					                                    <en>test body en</en>
					                                    <es>test body es</es>
				                                    </body>				
                                                </status>
			                                    <ano>
				                                    <to l=""fr"">email1;email2</to>
                                                    <to l=""en"">email3</to>
                                                    <to l=""es"">email4;email5</to>
				                                    <subject>
					                                    <fr>Fichiers en anomalies</fr>
					                                    <en>Fichiers en anomalies (en)</en>
					                                    <es>Fichiers en anomalies (es)</es>
				                                    </subject>
				                                    <body>
					                                    <fr>Vous avez %NBRFILE% nouveau(x) fichier(s) en anomalie(s) par rapport à l'antifraude</fr>
					                                    <en>Vous avez %NBRFILE% nouveau(x) fichier(s) en anomalie(s) par rapport à l'antifraude (en)</en>
					                                    <es>Vous avez %NBRFILE% nouveau(x) fichier(s) en anomalie(s) par rapport à l'antifraude (es)</es>
				                                    </body>								
			                                    </ano>
                                            -->
                                            </type>
											<type t=""STATEMENT"" w=""YOUR_WORKGROUP"" from=""notifications@mail.example"">
                                            <!-- 
                                                Example for export:
                                                <export id=""2"" prefixfilename=""AFB120"">
                                                    <to l=""fr"">email1;email2</to>
                                                    <to l=""en"">email3</to>
                                                    <to l=""es"">email4;email5</to>
				                                    <subject>
					                                    <fr>Exportation du fichier</fr>
					                                    <en>Exportation du fichier (en)</en>
					                                    <es>Exportation du fichier (es)</es>
				                                    </subject>
				                                    <body>
					                                    <fr>Ci-joint vous trouverez le fichier exporté.</fr>
					                                    <en>Ci-joint vous trouverez le fichier exporté (en).</en>
					                                    <es>Ci-joint vous trouverez le fichier exporté (es).</es>
				                                    </body>								
												</export>
												Example for status:
												Variable :
                                                    %NBRMESS% : number of message with the status
													%NBRRM% : number of remittance with the status
													%NBRTRN% : number of transaction with the status
												Posible status for message and remittance :
												      ACCP : Executable
													  ACSC : Accepted settlement completed
													  ACSP : Execution in progress
													  ACTC : Technical validation accepted
													  ACWC : Accepted with modifications
													  PART : Partially accepted
													  PDNG : Pending
													  RCVD : Received
													  RJCT : Refused
													  RCVC : Received verification compeleted (full match VoP) 
													  RVCM : Received verification compeleted with mismatches (VoP)
												Posible status for transaction :	  
												      ACCP : Executable
													  ACSC : Accepted settlement completed
													  ACSP : Execution in progress
													  ACTC : Technical validation accepted
													  ACWC : Accepted with modifications
													  PDNG : Pending
													  RJCT : Refused		
													  RCVC : Received verification completed (VoP)
													  RVNM : Received verification completed (no match VoP)
													  RVMC : Received verification completed (match closely VoP)
													  RVNA : Received verification completed (not applicable VoP)
													  
												<status s=""ACCP"" level=""RM"">
                                                    <to l=""fr"">email1;email2</to>
                                                    <to l=""en"">email3</to>
				                                    <subject>
					                                    <en>subject for remittance level</en>
				                                    </subject>
				                                    <body>
					                                    <en>text for remittance level</en>
				                                    </body>				
                                                </status>	
												<status s=""ACCP"" level=""MESS"">
                                                    <to l=""fr"">email1;email2</to>
                                                    <to l=""en"">email3</to>
				                                    <subject>
					                                    <en>subject for message level</en>
				                                    </subject>
				                                    <body>
					                                    <en>text for message level</en>
				                                    </body>				
                                                </status>				
												<status s=""ACCP"" level=""TRN"">
                                                    <to l=""fr"">email1;email2</to>
                                                    <to l=""en"">email3</to>
				                                    <subject>
					                                    <en>subject for transaction level</en>
				                                    </subject>
				                                    <body>
					                                    <en>text for transaction level</en>
				                                    </body>				
                                                </status>								
                                            -->    
											</type>
                                        </types>
                                    </xrtnotif>");
                }
            }
        }

        /// <summary>
        /// Reads the af* settings, publishes shared values to AfTasks, PAY and PayTasks, then
        /// starts up to six loop kinds per workgroup in a fixed order. A missing key makes ToString
        /// throw NullReferenceException and a non-numeric count makes int.Parse throw
        /// FormatException. Either exception propagates to OnStart's catch, and any loops already
        /// started keep running.
        /// </summary>
        private void CreateAfTasks(NameValueCollection p_oAppSet)
        {
            string l_afasyncuser = p_oAppSet["afasyncuser"].ToString();
            string l_afasyncfrequency = p_oAppSet["afasyncfrequency"].ToString();
            string l_afasyncexception = p_oAppSet["afasyncexception"].ToString();
            // The retention count has no default, so an empty afbkfiledeletedays value throws
            // FormatException here, before any Af loop starts.
            m_iAfBkFileDeleteDays = int.Parse(p_oAppSet["afbkfiledeletedays"].ToString());
            string l_afdeletefrequency = p_oAppSet["afdeletefrequency"].ToString();
            string l_afbkfileroot = p_oAppSet["afbkfileroot"].ToString();
            m_iAfAsyncThreadTasksI = int.Parse(p_oAppSet["afasyncthreadtaskI"]);
            m_iAfAsyncThreadTasksII = int.Parse(p_oAppSet["afasyncthreadtaskII"]);
            // Bank file generation and deletion run with exactly one thread per workgroup,
            // whatever the settings say.
            m_iAfAsyncThreadTasksIII = 1;
            m_iAfAsyncThreadTasksIV = int.Parse(p_oAppSet["afasyncthreadtaskIV"]);
            m_iAfAsyncThreadTasksV = 1;
            // afnotification acts as a switch: 0 or below starts no notification loop, and the
            // clamp below turns any value above 1 into 1.
            m_iAfAsyncThreadTasksVI = int.Parse(p_oAppSet["afnotification"]);
            if (m_iAfAsyncThreadTasksVI > 1)
            {
                m_iAfAsyncThreadTasksVI = 1; // notification is just one thread 
            }

            //=====================
            if (String.IsNullOrWhiteSpace(l_afasyncuser))
            {
                // Empty or whitespace values fall back to defaults: user "XRT", frequency 3600
                // seconds, and the bank file root below. Only these three get defaults;
                // afdeletefrequency has none.
                l_afasyncuser = "XRT";
            }
            if (String.IsNullOrWhiteSpace(l_afasyncfrequency))
            {
                l_afasyncfrequency = "3600";
            }
            if (String.IsNullOrWhiteSpace(l_afbkfileroot))
            {
                l_afbkfileroot = @"C:\ProgramData\XRT";
            }

            // The same root is pushed to AfTasks, PAY and PayTasks, so the Af and Pay sides work
            // under one bank file folder.
            AfTasks.AfAsyncUser = l_afasyncuser;

            AfTasks.AfBkfileRoot = l_afbkfileroot;
            PAY.AfBkfileRoot = l_afbkfileroot;
            PayTasks.AfBkfileRoot = l_afbkfileroot;

          

            // get workgroup 
            List<string> l_afWkGrpList = new List<string>();
            // Fills the list with workgroup names and passes the afasyncexception value through.
            // Every start loop below iterates this list, so an empty list starts no Af loops.
            AfTasks.GetListOfWorkGroup(ref l_afWkGrpList, l_afasyncexception);

            // task import file 
            //----------------------------------------
            waitAfForJobTaskI = new TimeSpan(0, 0, 0, int.Parse(l_afasyncfrequency), 0);
            // Clamped to 99 so that index i stays inside the 100-slot array; for example, a
            // setting of 150 becomes 99 threads in slots 0 to 98.
            if (m_iAfAsyncThreadTasksI > 99)
            {
                m_iAfAsyncThreadTasksI = 99; // all available port 
            }
            // A workgroup's event is added before its first thread starts, so the loop never waits
            // on a key that is not yet present.
            foreach (var l_strWkGrp in l_afWkGrpList)
            {

                for (int i = 0; i < m_iAfAsyncThreadTasksI; i++)
                {
                    // ContainsKey keeps a single event per workgroup across its N threads; without
                    // the check, Add would throw ArgumentException when the second thread of the
                    // same workgroup is set up.
                    if (!shutdownAfEventTask1.ContainsKey(l_strWkGrp))
                    {
                        shutdownAfEventTask1.Add(l_strWkGrp, new AutoResetEvent(false));
                    }

                    // The lambda captures the foreach variable, which C# creates anew on each
                    // iteration, so each thread keeps the workgroup of its own pass.
                    AfJobThreadI[i] = new Thread(() => AfAsyncTasksI(l_strWkGrp));
                    // Background threads do not keep the process alive, so the process can end
                    // while a loop is still blocked in WaitOne.
                    AfJobThreadI[i].IsBackground = true;
                    AfJobThreadI[i].Start();
                }
            }

            // Assigns the same dictionary reference to AF and AfTasks; PAY is given this reference
            // later in OnStart.
            AF.ShutdownAfEventTask1 = shutdownAfEventTask1;
            AfTasks.ShutdownAfEventTask1 = shutdownAfEventTask1;

            //----------------------------------------
            // task validation file 
            //----------------------------------------
            waitAfForJobTaskII = new TimeSpan(0, 0, 0, int.Parse(l_afasyncfrequency), 0);
            // The same clamp to 99 applies to the validation threads.
            if (m_iAfAsyncThreadTasksII > 99)
            {
                m_iAfAsyncThreadTasksII = 99; // all available port 
            }
            foreach (var l_strWkGrp in l_afWkGrpList)
            {

                for (int i = 0; i < m_iAfAsyncThreadTasksII; i++)
                {
                    if (!shutdownAfEventTask2.ContainsKey(l_strWkGrp))
                    {
                        shutdownAfEventTask2.Add(l_strWkGrp, new AutoResetEvent(false));
                    }

                    // One validation loop AfAsyncTasksII per slot and workgroup, all sharing the
                    // workgroup's Task2 event.
                    AfJobThreadII[i] = new Thread(() => AfAsyncTasksII(l_strWkGrp));
                    AfJobThreadII[i].IsBackground = true;
                    AfJobThreadII[i].Start();
                }
            }

            // Only AfTasks receives the Task2 dictionary.
            AfTasks.ShutdownAfEventTask2 = shutdownAfEventTask2;

            //----------------------------------------
            // Task to generate bank file
            //----------------------------------------
            waitAfForJobTaskIII = new TimeSpan(0, 0, 0, int.Parse(l_afasyncfrequency), 0);
           
            // m_iAfAsyncThreadTasksIII is fixed at 1, so there is one generation loop per
            // workgroup. Its Task3 dictionary is not assigned to any other class here, so the loop
            // advances on its timed wait.
            foreach (var l_strWkGrp in l_afWkGrpList)
            {

                for (int i = 0; i < m_iAfAsyncThreadTasksIII; i++)
                {
                    if (!shutdownAfEventTask3.ContainsKey(l_strWkGrp))
                    {
                        shutdownAfEventTask3.Add(l_strWkGrp, new AutoResetEvent(false));
                    }
                    AfJobThreadIII[i] = new Thread(() => AfAsyncTasksIII(l_strWkGrp));
                    AfJobThreadIII[i].IsBackground = true;
                    AfJobThreadIII[i].Start();
                }
            }

            //----------------------------------------
            // Task to automate process
            //----------------------------------------
            waitAfForJobTaskIV = new TimeSpan(0, 0, 0, int.Parse(l_afasyncfrequency), 0);
            // The automation loop count is taken from afasyncthreadtaskIV; the Task4 dictionary is
            // assigned to AfTasks after the loop.
            foreach (var l_strWkGrp in l_afWkGrpList)
            {

                for (int i = 0; i < m_iAfAsyncThreadTasksIV; i++)
                {
                    if (!shutdownAfEventTask4.ContainsKey(l_strWkGrp))
                    {
                        shutdownAfEventTask4.Add(l_strWkGrp, new AutoResetEvent(false));
                    }
                    AfJobThreadIV[i] = new Thread(() => AfAsyncTasksIV(l_strWkGrp));
                    AfJobThreadIV[i].IsBackground = true;
                    AfJobThreadIV[i].Start();
                }
            }

            AfTasks.ShutdownAfEventTask4 = shutdownAfEventTask4;


            //----------------------------------------
            // Task to delete bank file
            //----------------------------------------
            if (m_iAfBkFileDeleteDays > 0)
            {
                // The delete frequency is parsed only inside this branch. afdeletefrequency may
                // therefore be empty while deletion is off, but it must be a number of seconds
                // when afbkfiledeletedays is above 0.
                waitAfForJobTaskV = new TimeSpan(0, 0, 0, int.Parse(l_afdeletefrequency), 0);

                foreach (var l_strWkGrp in l_afWkGrpList)
                {
                    // One deletion loop per workgroup, since m_iAfAsyncThreadTasksV is fixed at 1.
                    for (int i = 0; i < m_iAfAsyncThreadTasksV; i++)
                    {
                        if (!shutdownAfEventTask5.ContainsKey(l_strWkGrp))
                        {
                            shutdownAfEventTask5.Add(l_strWkGrp, new AutoResetEvent(false));
                        }
                        AfJobThreadV[i] = new Thread(() => AfAsyncTasksV(l_strWkGrp));
                        AfJobThreadV[i].IsBackground = true;
                        AfJobThreadV[i].Start();
                    }
                }

            }

            //----------------------------------------
            // Task to notification
            //----------------------------------------

            waitAfForJobTaskVI = new TimeSpan(0, 0, 0, int.Parse(l_afasyncfrequency), 0);

            // Notification loops use the base frequency; when afnotification is 0 the inner loop
            // does not run and no Task6 event is created.
            foreach (var l_strWkGrp in l_afWkGrpList)
            {
                for (int i = 0; i < m_iAfAsyncThreadTasksVI; i++)
                {
                    if (!shutdownAfEventTask6.ContainsKey(l_strWkGrp))
                    {
                        shutdownAfEventTask6.Add(l_strWkGrp, new AutoResetEvent(false));
                    }
                    AfJobThreadVI[i] = new Thread(() => AfAsyncTasksVI(l_strWkGrp));
                    AfJobThreadVI[i].IsBackground = true;
                    AfJobThreadVI[i].Start();
                }
            }
        }


        /// <summary>
        /// Reads the pay* settings and four key/value list settings, fills static tables on PAY and
        /// PayTasks, and initialises each workgroup's job. It then starts six loop kinds per
        /// workgroup and finally, if configured, restarts jobs. All thread counts are parsed up
        /// front, so a missing or non-numeric count throws before any Pay loop starts.
        /// </summary>
        private void CreatePayTasks(NameValueCollection p_oAppSet)
        {
            string l_asyncuser = p_oAppSet["payasyncuser"].ToString();
         
            string l_payflowmode = p_oAppSet["payflowmode"].ToString();
            string l_payfindingmode = p_oAppSet["payfindingmode"].ToString();
            string l_payasyncfrequency = p_oAppSet["payasyncfrequency"].ToString();
            string l_paydeletefrequency = p_oAppSet["paydeletefrequency"].ToString();
            string l_payrestartjob = p_oAppSet["payrestartjob"].ToString();

            m_iPayDeleteDays = int.Parse(p_oAppSet["paydeletedays"]);
            m_iPayAsyncThreadTasksI = int.Parse(p_oAppSet["payasyncthreadtaskI"]);
            m_iPayAsyncThreadTasksII = int.Parse(p_oAppSet["payasyncthreadtaskII"]);
            m_iPayAsyncThreadTasksIII = int.Parse(p_oAppSet["payasyncthreadtaskIII"]);
            m_iPayAsyncThreadTasksIV = int.Parse(p_oAppSet["payasyncthreadtaskIV"]);
            m_iPayAsyncThreadTasksVII = int.Parse(p_oAppSet["payasyncthreadtaskVII"]);
            m_iPayAsyncThreadTasksVIII = int.Parse(p_oAppSet["payasyncthreadtaskVIII"]);

            string l_payasyncexception = p_oAppSet["payasyncexception"].ToString();
            string l_payfindvalidfilepostgen = p_oAppSet["payfollowfilepostgen"].ToString();
            string l_paysendvalidfilepostgen = p_oAppSet["paysendfilepostgen"].ToString();

            // These four settings, and the two postgen settings further down, are comma-separated
            // lists that the same loop shape turns into per-key tables.
            string l_trustpairmode = p_oAppSet["trustpairmode"].ToString();
            string l_trustpairbearertoken = p_oAppSet["trustpairbearertoken"].ToString();
            string l_sisidmode = p_oAppSet["sisidmode"].ToString();
            string l_sisidbearertoken = p_oAppSet["sisidbearertoken"].ToString();

            //=====================
            if (String.IsNullOrWhiteSpace(l_asyncuser))
            {
                l_asyncuser = "XRT";
            }
            if (String.IsNullOrWhiteSpace(l_payasyncfrequency))
            {
                l_payasyncfrequency = "3600";
            }
            // Defaults are user XRT, frequency 3600 seconds, flow mode NONE and finding mode
            // AUTOMATIC; the delete frequency and the restart setting get none.
            if (String.IsNullOrWhiteSpace(l_payflowmode))
            {
                l_payflowmode = "NONE"; // No postgen 
            }

            if (String.IsNullOrWhiteSpace(l_payfindingmode))
            {
                l_payfindingmode = "AUTOMATIC";
            }

            // trustpairmode
            if (!String.IsNullOrWhiteSpace(l_trustpairmode))
            {
                // Entries are split on commas, and the first and last characters of each entry are
                // dropped as delimiters. Trace for "[WG1:ON],[WG2:OFF]": in "[WG1:ON]" the colon
                // is at 4, so key = Substring(1,3) = "WG1" and value = Substring(5, 8-4-2) = "ON";
                // "[WG2:OFF]" gives "WG2" and "OFF".
                string[] param = l_trustpairmode.Split(new char[] { ',' });

                string key = "";
                string value = "";
                for (int i = 0; i < param.Length; i++)
                {
                    // IndexOf finds the first colon, so a second colon stays in the value, and
                    // entries without a colon are skipped. Spaces are not trimmed: " [WG2:ON]"
                    // yields key "[WG2". A colon at index 0 gives the key a length of -1, and
                    // Substring throws ArgumentOutOfRangeException into OnStart's general catch.
                    int l_indx = param[i].IndexOf(':');
                    if (l_indx != -1)
                    {
                        key = param[i].Substring(1, l_indx - 1);
                        value = param[i].Substring(l_indx + 1, param[i].Length - l_indx - 2);
                        // PAY and PayTasks are checked separately, so a key already present in one
                        // table still reaches the other, and a duplicate key keeps its first
                        // value.
                        if (!PAY.HashTrustpairMode.ContainsKey(key))
                        {
                            PAY.HashTrustpairMode.Add(key, value);
                        }
                        if (!PayTasks.HashTrustpairMode.ContainsKey(key))
                        {
                            PayTasks.HashTrustpairMode.Add(key, value);
                        }
                    }

                }
            }

            // l_trustpairbearertoken
            if (!String.IsNullOrWhiteSpace(l_trustpairbearertoken))
            {
                // Same format and rules as trustpairmode; fills the bearer token tables of both
                // classes.
                string[] param = l_trustpairbearertoken.Split(new char[] { ',' });

                string key = "";
                string value = "";
                for (int i = 0; i < param.Length; i++)
                {
                    int l_indx = param[i].IndexOf(':');
                    if (l_indx != -1)
                    {
                        key = param[i].Substring(1, l_indx - 1);
                        value = param[i].Substring(l_indx + 1, param[i].Length - l_indx - 2);
                        if (!PAY.HashTrustpairBearerToken.ContainsKey(key))
                        {
                            PAY.HashTrustpairBearerToken.Add(key, value);
                        }
                        if (!PayTasks.HashTrustpairBearerToken.ContainsKey(key))
                        {
                            PayTasks.HashTrustpairBearerToken.Add(key, value);
                        }
                    }

                }
            }

            // l_sisidmode
            if (!String.IsNullOrWhiteSpace(l_sisidmode))
            {
                // Same parsing for sisidmode into both classes.
                string[] param = l_sisidmode.Split(new char[] { ',' });

                string key = "";
                string value = "";
                for (int i = 0; i < param.Length; i++)
                {
                    int l_indx = param[i].IndexOf(':');
                    if (l_indx != -1)
                    {
                        key = param[i].Substring(1, l_indx - 1);
                        value = param[i].Substring(l_indx + 1, param[i].Length - l_indx - 2);
                        if (!PAY.HashSisIdMode.ContainsKey(key))
                        {
                            PAY.HashSisIdMode.Add(key, value);
                        }
                        if (!PayTasks.HashSisIdMode.ContainsKey(key))
                        {
                            PayTasks.HashSisIdMode.Add(key, value);
                        }
                    }

                }
            }

            // l_sisidbearertoken
            if (!String.IsNullOrWhiteSpace(l_sisidbearertoken))
            {
                // Same parsing for sisidbearertoken into both classes.
                string[] param = l_sisidbearertoken.Split(new char[] { ',' });

                string key = "";
                string value = "";
                for (int i = 0; i < param.Length; i++)
                {
                    int l_indx = param[i].IndexOf(':');
                    if (l_indx != -1)
                    {
                        key = param[i].Substring(1, l_indx - 1);
                        value = param[i].Substring(l_indx + 1, param[i].Length - l_indx - 2);
                        if (!PAY.HashSisIdBearerToken.ContainsKey(key))
                        {
                            PAY.HashSisIdBearerToken.Add(key, value);
                        }
                        if (!PayTasks.HashSisIdBearerToken.ContainsKey(key))
                        {
                            PayTasks.HashSisIdBearerToken.Add(key, value);
                        }
                    }

                }
            }


            // These values are pushed into static members before the workgroups are listed and
            // threads start, so every loop sees them from its first pass.
            PayTasks.PayAsyncUser = l_asyncuser;
            PayTasks.PayFlowMode = l_payflowmode;
            PAY.PayFlowMode = l_payflowmode;
            PAY.PayFindingMode = l_payfindingmode;
            PAY.PayAsyncUser = l_asyncuser;

            // get workgroup pay
            List<string> l_payWkGrpList = new List<string>();
            // Pay workgroup list, filtered through payasyncexception; every later loop, including
            // the job restart, iterates this list.
            PayTasks.GetListOfWorkGroup(ref l_payWkGrpList, l_payasyncexception);

            // init Jobpay

            for (int i = 0; i < l_payWkGrpList.Count; i++)
            {
                // Each workgroup's job is initialised synchronously here, before any Pay loop for
                // that workgroup starts.
                PayTasks.InitializePayJob(l_payWkGrpList[i]);
            }

            //----------------------------------------
            // task create Pay
            //----------------------------------------
            waitPayForJobTaskII = new TimeSpan(0, 0, 0, int.Parse(l_payasyncfrequency) * 2, 0); // we need double time 
            // The receiving period is twice the base frequency, so "3600" gives 7200 seconds
            // between passes that found work. The clamp to 99 keeps indices inside the array.
            if (m_iPayAsyncThreadTasksII > 99)
            {
                m_iPayAsyncThreadTasksII = 99; // all available port 
            }
            // This block runs before the preparation block because PayAsyncTasksI looks up
            // shutdownPayEventTask2 by workgroup, and those entries are added here.
            foreach (var l_strWkGrp in l_payWkGrpList)
            {

                for (int i = 0; i < m_iPayAsyncThreadTasksII; i++)
                {
                    if (!shutdownPayEventTask2.ContainsKey(l_strWkGrp))
                    {
                        shutdownPayEventTask2.Add(l_strWkGrp, new AutoResetEvent(false));
                    }

                    PayJobThreadII[i] = new Thread(() => PayAsyncTasksII(l_strWkGrp));
                    PayJobThreadII[i].IsBackground = true;
                    PayJobThreadII[i].Start();
                }
            }

            //----------------------------------------
            // Task to prepare Pay
            //----------------------------------------

            waitPayForJobTaskI = new TimeSpan(0, 0, 0, int.Parse(l_payasyncfrequency), 0);

            // Preparation threads use the base frequency and the same clamp and event setup as the
            // other start loops.
            if (m_iPayAsyncThreadTasksI > 99)
            {
                m_iPayAsyncThreadTasksI = 99; // all available port 
            }
            foreach (var l_strWkGrp in l_payWkGrpList)
            {

                for (int i = 0; i < m_iPayAsyncThreadTasksI; i++)
                {
                    if (!shutdownPayEventTask1.ContainsKey(l_strWkGrp))
                    {
                        shutdownPayEventTask1.Add(l_strWkGrp, new AutoResetEvent(false));
                    }

                    PayJobThreadI[i] = new Thread(() => PayAsyncTasksI(l_strWkGrp));
                    PayJobThreadI[i].IsBackground = true;
                    PayJobThreadI[i].Start();
                }
            }

            // Assigns the Task1 dictionary to PAY.ShutdownPayEventTask1.
            PAY.ShutdownPayEventTask1 = shutdownPayEventTask1;

            //----------------------------------------
            // task validate Pay
            //----------------------------------------
            waitPayForJobTaskIII = new TimeSpan(0, 0, 0, int.Parse(l_payasyncfrequency), 0);

            // PayAsyncTasksIII waits before its first pass, so nothing is validated until
            // something sets the workgroup's Task3 event.
            if (m_iPayAsyncThreadTasksIII > 99)
            {
                m_iPayAsyncThreadTasksIII = 99; // all available port 
            }
            foreach (var l_strWkGrp in l_payWkGrpList)
            {

                for (int i = 0; i < m_iPayAsyncThreadTasksIII; i++)
                {
                    if (!shutdownPayEventTask3.ContainsKey(l_strWkGrp))
                    {
                        shutdownPayEventTask3.Add(l_strWkGrp, new AutoResetEvent(false));
                    }

                    PayJobThreadIII[i] = new Thread(() => PayAsyncTasksIII(l_strWkGrp));
                    PayJobThreadIII[i].IsBackground = true;
                    PayJobThreadIII[i].Start();
                }
            }
            // The Task3 dictionary goes to PAY here and to AfTasks later in OnStart.
            PAY.ShutdownPayEventTask3 = shutdownPayEventTask3;

            //----------------------------------------
            // Task to delete pay
            //----------------------------------------
            if (m_iPayDeleteDays > 0)
            {
                // The delete frequency, in seconds and with no default, is parsed only when
                // paydeletedays is above 0.
                waitPayForJobTaskIV = new TimeSpan(0, 0, 0, int.Parse(l_paydeletefrequency), 0);

                foreach (var l_strWkGrp in l_payWkGrpList)
                {
                    for (int i = 0; i < m_iPayAsyncThreadTasksIV; i++)
                    {
                        if (!shutdownPayEventTask4.ContainsKey(l_strWkGrp))
                        {
                            shutdownPayEventTask4.Add(l_strWkGrp, new AutoResetEvent(false));
                        }
                        PayJobThreadIV[i] = new Thread(() => PayAsyncTasksIV(l_strWkGrp));
                        PayJobThreadIV[i].IsBackground = true;
                        PayJobThreadIV[i].Start();
                    }
                }

            }

            //----------------------------------------
            // Task to push event file
            //----------------------------------------
            waitPayForJobTaskVII = new TimeSpan(0, 0, 0, int.Parse(l_payasyncfrequency), 0);
            // Status push loops; their Task7 dictionary is assigned to PAY after the loop.
            if (m_iPayAsyncThreadTasksVII > 99)
            {
                m_iPayAsyncThreadTasksVII = 99; // all available port 
            }
            foreach (var l_strWkGrp in l_payWkGrpList)
            {

                for (int i = 0; i < m_iPayAsyncThreadTasksVII; i++)
                {
                    if (!shutdownPayEventTask7.ContainsKey(l_strWkGrp))
                    {
                        shutdownPayEventTask7.Add(l_strWkGrp, new AutoResetEvent(false));
                    }

                    PayJobThreadVII[i] = new Thread(() => PayAsyncTasksVII(l_strWkGrp));
                    PayJobThreadVII[i].IsBackground = true;
                    PayJobThreadVII[i].Start();
                }
            }

            PAY.ShutdownPayEventTask7 = shutdownPayEventTask7;

            //----------------------------------------
            // Task to push event forecast
            //----------------------------------------
            waitPayForJobTaskVIII = new TimeSpan(0, 0, 0, int.Parse(l_payasyncfrequency), 0);
            // Forecast push loops on the base frequency; they run after their timed wait ends or
            // after their own Set.
            if (m_iPayAsyncThreadTasksVIII > 99)
            {
                m_iPayAsyncThreadTasksVIII = 99; // all available port 
            }
            foreach (var l_strWkGrp in l_payWkGrpList)
            {

                for (int i = 0; i < m_iPayAsyncThreadTasksVIII; i++)
                {
                    if (!shutdownPayEventTask8.ContainsKey(l_strWkGrp))
                    {
                        shutdownPayEventTask8.Add(l_strWkGrp, new AutoResetEvent(false));
                    }

                    PayJobThreadVIII[i] = new Thread(() => PayAsyncTasksVIII(l_strWkGrp));
                    PayJobThreadVIII[i].IsBackground = true;
                    PayJobThreadVIII[i].Start();
                }
            }


            // payfollowfilepostgen uses the same key/value format but fills only
            // PAY.HashFollowFileCmd. Because this runs after the threads have started, the table
            // is filled while those loops may already be running.
            if (!String.IsNullOrWhiteSpace(l_payfindvalidfilepostgen))
            {
                string[] param = l_payfindvalidfilepostgen.Split(new char[] { ',' });

                string key = "";
                string value = "";
                for (int i = 0; i < param.Length; i++)
                {
                    int l_indx = param[i].IndexOf(':');
                    if (l_indx != -1)
                    {
                        key = param[i].Substring(1, l_indx - 1);
                        value = param[i].Substring(l_indx + 1, param[i].Length - l_indx - 2);
                        if (!PAY.HashFollowFileCmd.ContainsKey(key))
                        {
                            PAY.HashFollowFileCmd.Add(key, value);
                        }
                    }

                }
            }

            // paysendfilepostgen fills PayTasks and PAY, each checked separately, with the first
            // value kept for a duplicate key.
            if (!String.IsNullOrWhiteSpace(l_paysendvalidfilepostgen))
            {
                string[] param = l_paysendvalidfilepostgen.Split(new char[] { ',' });

                string key = "";
                string value = "";
                for (int i = 0; i < param.Length; i++)
                {
                    int l_indx = param[i].IndexOf(':');
                    if (l_indx != -1)
                    {
                        key = param[i].Substring(1, l_indx - 1);
                        value = param[i].Substring(l_indx + 1, param[i].Length - l_indx - 2);
                        if (!PayTasks.HashSendFileCmd.ContainsKey(key))
                        {
                            PayTasks.HashSendFileCmd.Add(key, value);
                        }

                        if (!PAY.HashSendFileCmd.ContainsKey(key))
                        {
                            PAY.HashSendFileCmd.Add(key, value);
                        }
                    }

                }
            }

            // Passes on the start time recorded at the top of OnStart, so CreatePayTasks must run
            // after that assignment.
            PayTasks.DatetimeServiceStarted = DatetimeServiceStarted;
            // The restart runs only when payrestartjob is non-empty and not "0", and the setting's
            // text is passed on to RestartJob for each workgroup.
            if (!String.IsNullOrEmpty(l_payrestartjob) && l_payrestartjob != "0")
            {
                // One PayTasks instance handles every workgroup in turn on the starting thread, so
                // a slow restart delays the rest of OnStart.
                PayTasks pay = new PayTasks();
                foreach (var wkgrp in l_payWkGrpList)
                {
                    // Each workgroup has its own try block: a failure is logged, the next
                    // workgroup is still restarted, and OnStart is not interrupted.
                    try
                    {
                        pay.RestartJob(wkgrp, l_payrestartjob);

                    }
                    catch (Exception ex)
                    {
                        // The log line holds the local time with seven fractional-second digits,
                        // the workgroup in braces, the message joined with any inner exception's
                        // message, and the stack trace.
                        string l_strMsg = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff") + " RestartJob error for workgroup {" + wkgrp + "}: Message = [" + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : "") + "], StackTrace = [" + ex.StackTrace + "]";
                        // In debug mode the message also goes to the console; in either mode it is
                        // written to the Pay log.
                        if (PAY.Debug)
                        {
                            Console.WriteLine(l_strMsg);
                        }
                        XRTSolutionServicesEventLogger.PayLog.WriteLogInfo(l_strMsg);
                    }

                   
                }
            }

        }

        /// <summary>
        /// Starts two cooperating loops per workgroup, a filler ApiFmtAsyncTasksII and an executor
        /// ApiFmtAsyncTasksI. No thread count is read, so each workgroup gets exactly one of each.
        /// </summary>
        private void CreateApifmtTasks(NameValueCollection p_oAppSet)
        {
            string l_asyncuser = p_oAppSet["apifmtasyncuser"].ToString();
            string l_apifmtasyncfrequency = p_oAppSet["apifmtasyncfrequency"].ToString();
            string l_apifmtasyncexception = p_oAppSet["apifmtasyncexception"].ToString();

            //=====================
            if (String.IsNullOrWhiteSpace(l_asyncuser))
            {
                l_asyncuser = "XRT";
            } 
            if (String.IsNullOrWhiteSpace(l_apifmtasyncfrequency))
            {
                l_apifmtasyncfrequency = "3600";
            }
            ApiFmtTasks.ApifmtAsyncUser = l_asyncuser;
           
            // get workgroup
            List<string> l_apifmtWkGrpList = new List<string>();
            // ApiFmt workgroup list, filtered through apifmtasyncexception.
            ApiFmtTasks.GetListOfWorkGroup(ref l_apifmtWkGrpList, l_apifmtasyncexception);

            //----------------------------------------
            // task create Apifmt
            //----------------------------------------
            foreach (var l_strWkGrp in l_apifmtWkGrpList)
            {
                // The Work2 entry must exist before the filler starts, because the filler waits on
                // it from its second pass onward.
                if (!shutdownApiFmtEventWork2.ContainsKey(l_strWkGrp))
                {
                    shutdownApiFmtEventWork2.Add(l_strWkGrp, new AutoResetEvent(false));
                }
                // The filler period is half the frequency, using integer division: "3600" gives
                // 1800 seconds, "7" gives 3, and "1" gives 0, which means the filler does not
                // sleep between passes that find work.
                waitApiFmtForWorkII = new TimeSpan(0, 0, 0, int.Parse(l_apifmtasyncfrequency) / 2, 0);


                ApiFmtWorkerThreadII = new Thread(() => ApiFmtAsyncTasksII(l_strWkGrp));
                ApiFmtWorkerThreadII.IsBackground = true;
                ApiFmtWorkerThreadII.Start();

                // Work1 is the event the filler sets to hand work to the executor.
                if (!shutdownApiFmtEventWork1.ContainsKey(l_strWkGrp))
                {
                    shutdownApiFmtEventWork1.Add(l_strWkGrp, new AutoResetEvent(false));
                }

                waitApiFmtForWorkI = new TimeSpan(0, 0, 0, int.Parse(l_apifmtasyncfrequency), 0);

                ApiFmtWorkerThreadI = new Thread(() => ApiFmtAsyncTasksI(l_strWkGrp));
                ApiFmtWorkerThreadI.IsBackground = true;
                ApiFmtWorkerThreadI.Start();
            }
            // Assigns the Work2 dictionary to DTS.ShutdownApiFmtEventWork2.
            DTS.ShutdownApiFmtEventWork2 = shutdownApiFmtEventWork2;

        }

        /// <summary>
        /// Reads the stmt* settings and starts, per workgroup, an optional delete loop followed by
        /// demat, intraday, import, report-job creation, report execution, notification and
        /// available-file loops. Most counts are clamped to 99. Notification and available file are
        /// clamped to one thread, and deletion is fixed at one.
        /// </summary>
        private void CreateStmtTasks(NameValueCollection p_oAppSet)
        {
            string l_asyncuser = p_oAppSet["stmtasyncuser"].ToString();
            string l_stmtasyncfrequency = p_oAppSet["stmtasyncfrequency"].ToString();
            // The intraday frequency is in hours (see the TimeSpan further down) and has no
            // default, so an empty value throws FormatException when it is parsed.
            string l_stmtintradayfrequency = p_oAppSet["stmtintradayfrequency"].ToString();
            m_iStmtAsyncThreadTasksI = int.Parse(p_oAppSet["stmtasyncthreadtaskI"]);
            m_iStmtAsyncThreadTasksII = int.Parse(p_oAppSet["stmtasyncthreadtaskII"]);
            m_iStmtAsyncThreadTasksIII = int.Parse(p_oAppSet["stmtasyncthreadtaskIII"]);
            m_iStmtAsyncThreadTasksIV = int.Parse(p_oAppSet["stmtasyncthreadtaskIV"]);
            // The intraday loop count is fixed at one.
            m_iStmtIntradayThread = 1;
            string l_stmtasyncexception = p_oAppSet["stmtasyncexception"].ToString();
            // The four retention settings, each in days, are parsed without defaults, so each must
            // be present and numeric.
            m_iStmtDeleteDays = int.Parse(p_oAppSet["stmtdeletedays"].ToString());
            m_iRptDeleteDays = int.Parse(p_oAppSet["rptdeletedays"].ToString());
            m_iNtfDeleteDays = int.Parse(p_oAppSet["ntfdeletedays"].ToString());
            m_iStsDeleteDays = int.Parse(p_oAppSet["stsdeletedays"].ToString());
            string l_stmtdeletefrequency = p_oAppSet["stmtdeletefrequency"].ToString();
            m_iStmtAsyncThreadTasksV = 1; // delete file 
            // stmtnotification acts as a switch: 0 or below starts no loop, and the clamp below
            // turns any higher count into 1.
            m_iStmtAsyncThreadTasksVI = int.Parse(p_oAppSet["stmtnotification"]);
            if (m_iStmtAsyncThreadTasksVI > 1)
            {
                m_iStmtAsyncThreadTasksVI = 1; // notification is just one thread 
            }

            //==========================
            m_iStmtAsyncThreadTasksVII = int.Parse(p_oAppSet["stmtavailablefile"]);
            // stmtavailablefile follows the same rule: 0 or below starts no loop, and anything
            // above 1 becomes 1.
            if (m_iStmtAsyncThreadTasksVII > 1)
            {
                m_iStmtAsyncThreadTasksVII = 1; // available file is just one thread 
            }
            //=========================
            if (String.IsNullOrWhiteSpace(l_asyncuser))
            {
                l_asyncuser = "XRT";
            }
            if (String.IsNullOrWhiteSpace(l_stmtasyncfrequency))
            {
                l_stmtasyncfrequency = "3600";
            }
            //=========================


            
            //get workgroup
            List<string> l_WkGrpList = new List<string>();
            // Statement workgroup list, filtered through stmtasyncexception.
            StmtTasks.GetListOfWorkGroup(ref l_WkGrpList, l_stmtasyncexception);

            // The user is set before any statement loop starts.
            StmtTasks.StmtAsyncUser = l_asyncuser;

            //----------------------------------------
            // Delete Statement and report(s)
            //----------------------------------------
            if (m_iStmtDeleteDays > 0 || m_iRptDeleteDays > 0 || m_iNtfDeleteDays > 0 || m_iStsDeleteDays > 0) 
            {
                //----------------------------------------
                waitStmtForJobTaskV = new TimeSpan(0, 0, 0, int.Parse(l_stmtdeletefrequency), 0);

                // One delete loop per workgroup. It receives all four retention values, so the
                // loop starts even when only one kind has a retention above 0.
                foreach (var l_strWkGrp in l_WkGrpList)
                {
                    for (int i = 0; i < m_iStmtAsyncThreadTasksV; i++)
                    {
                        if (!shutdownStmtEventTask5.ContainsKey(l_strWkGrp))
                        {
                            shutdownStmtEventTask5.Add(l_strWkGrp, new AutoResetEvent(false));
                        }
                        StmtJobThreadV[i] = new Thread(() => StmtAsyncTasksV(l_strWkGrp));
                        StmtJobThreadV[i].IsBackground = true;
                        StmtJobThreadV[i].Start();
                    }
                }

            }
            
            //----------------------------------------
            // task demat import report
            //----------------------------------------
            waitStmtForJobTaskIV = new TimeSpan(0, 0, 0, int.Parse(l_stmtasyncfrequency), 0);
            // Demat loops start before import loops, so each workgroup's Task4 entry already
            // exists when StmtAsyncTasksI sets it from its second pass.
            if (m_iStmtAsyncThreadTasksIV > 99)
            {
                m_iStmtAsyncThreadTasksIV = 99; // all available port 
            }
            foreach (var l_strWkGrp in l_WkGrpList)
            {

                for (int i = 0; i < m_iStmtAsyncThreadTasksIV; i++)
                {
                    if (!shutdownStmtEventTask4.ContainsKey(l_strWkGrp))
                    {
                        shutdownStmtEventTask4.Add(l_strWkGrp, new AutoResetEvent(false));
                    }

                    StmtJobThreadIV[i] = new Thread(() => StmtAsyncTasksIV(l_strWkGrp));
                    StmtJobThreadIV[i].IsBackground = true;
                    StmtJobThreadIV[i].Start();
                }
            }

            //----------------------------------------
            // TASK FOR INTRADAY 
            //----------------------------------------

            waitStmtForIntraday = new TimeSpan(0, int.Parse(l_stmtintradayfrequency), 0, 0, 0);
            // The intraday period is built as TimeSpan(0, h, 0, 0, 0), so "2" means a pass every
            // two hours unless the event is set. The clamp leaves the fixed count of 1 unchanged.
            if (m_iStmtIntradayThread > 99)
            {
                m_iStmtIntradayThread = 99; // all available port 
            }
            foreach (var l_strWkGrp in l_WkGrpList)
            {

                for (int i = 0; i < m_iStmtIntradayThread; i++)
                {
                    if (!shutdownStmtEventTaskIntraday.ContainsKey(l_strWkGrp))
                    {
                        shutdownStmtEventTaskIntraday.Add(l_strWkGrp, new AutoResetEvent(false));
                    }

                    StmtIntradayThread[i] = new Thread(() => StmtIntradayTasks(l_strWkGrp));
                    StmtIntradayThread[i].IsBackground = true;
                    StmtIntradayThread[i].Start();
                }
            }

            // Assigns the intraday dictionary to BKSTMT.
            BKSTMT.ShutdownStmtEventTaskIntraday = shutdownStmtEventTaskIntraday;


            //----------------------------------------
            // task import Statment
            //----------------------------------------
            waitStmtForJobTaskI = new TimeSpan(0, 0, 0, int.Parse(l_stmtasyncfrequency), 0);
            // Import loops, clamped to 99 like the others.
            if (m_iStmtAsyncThreadTasksI > 99)
            {
                m_iStmtAsyncThreadTasksI = 99; // all available port 
            }
            foreach (var l_strWkGrp in l_WkGrpList)
            {

                for (int i = 0; i < m_iStmtAsyncThreadTasksI; i++)
                {
                   
                    if (!shutdownStmtEventTask1.ContainsKey(l_strWkGrp))
                    {
                        shutdownStmtEventTask1.Add(l_strWkGrp, new AutoResetEvent(false));
                    }

                    StmtJobThreadI[i] = new Thread(() => StmtAsyncTasksI(l_strWkGrp));
                    StmtJobThreadI[i].IsBackground = true;
                    StmtJobThreadI[i].Start();
                }
            }
			
			// The Task1 dictionary is assigned to both BKSTMT and StmtTasks.
			BKSTMT.ShutdownStmtEventTask1 = shutdownStmtEventTask1;
			StmtTasks.ShutdownStmtEventTask1 = shutdownStmtEventTask1;

            //----------------------------------------
            // task create report statement 
            //----------------------------------------
            waitStmtForJobTaskIII = new TimeSpan(0, 0, 0, int.Parse(l_stmtasyncfrequency), 0);
            // Report-job creation loops run on timed waits; their Task3 dictionary is assigned to
            // BKSTMT below.
            if (m_iStmtAsyncThreadTasksIII > 99)
            {
                m_iStmtAsyncThreadTasksIII = 99; // all available port 
            }
            foreach (var l_strWkGrp in l_WkGrpList)
            {

                for (int i = 0; i < m_iStmtAsyncThreadTasksIII; i++)
                {
                    if (!shutdownStmtEventTask3.ContainsKey(l_strWkGrp))
                    {
                        shutdownStmtEventTask3.Add(l_strWkGrp, new AutoResetEvent(false));
                    }
                    StmtJobThreadIII[i] = new Thread(() => StmtAsyncTasksIII(l_strWkGrp));
                    StmtJobThreadIII[i].IsBackground = true;
                    StmtJobThreadIII[i].Start();
                }
            }

            BKSTMT.ShutdownStmtEventTask3 = shutdownStmtEventTask3;

            //----------------------------------------
            // Execute report from statment to csv
            //----------------------------------------
            waitStmtForJobTaskII = new TimeSpan(0, 0, 0, int.Parse(l_stmtasyncfrequency), 0);
            // Report execution loops; StmtAsyncTasksIII sets their Task2 event whenever it has
            // created report jobs.
            if (m_iStmtAsyncThreadTasksII > 99)
            {
                m_iStmtAsyncThreadTasksII = 99; // all available port 
            }
            foreach (var l_strWkGrp in l_WkGrpList)
            {

                for (int i = 0; i < m_iStmtAsyncThreadTasksII; i++)
                {
                    if (!shutdownStmtEventTask2.ContainsKey(l_strWkGrp))
                    {
                        shutdownStmtEventTask2.Add(l_strWkGrp, new AutoResetEvent(false));
                    }
                    StmtJobThreadII[i] = new Thread(() => StmtAsyncTasksII(l_strWkGrp));
                    StmtJobThreadII[i].IsBackground = true;
                    StmtJobThreadII[i].Start();
                }
            }


            //----------------------------------------
            // Notification
            //----------------------------------------
            waitStmtForJobTaskVI= new TimeSpan(0, 0, 0, int.Parse(l_stmtasyncfrequency), 0);

            // Notification loop, zero or one per workgroup depending on stmtnotification.
            foreach (var l_strWkGrp in l_WkGrpList)
            {

                for (int i = 0; i < m_iStmtAsyncThreadTasksVI; i++)
                {
                    if (!shutdownStmtEventTask6.ContainsKey(l_strWkGrp))
                    {
                        shutdownStmtEventTask6.Add(l_strWkGrp, new AutoResetEvent(false));
                    }
                    StmtJobThreadVI[i] = new Thread(() =>StmtAsyncTasksVI (l_strWkGrp));
                    StmtJobThreadVI[i].IsBackground = true;
                    StmtJobThreadVI[i].Start();
                }
            }

            //----------------------------------------
            // Available file
            //----------------------------------------
            waitStmtForJobTaskVII = new TimeSpan(0, 0, 0, int.Parse(l_stmtasyncfrequency), 0);

            // Available-file loop, zero or one per workgroup, on the base frequency.
            foreach (var l_strWkGrp in l_WkGrpList)
            {

                for (int i = 0; i < m_iStmtAsyncThreadTasksVII; i++)
                {
                    if (!shutdownStmtEventTask7.ContainsKey(l_strWkGrp))
                    {
                        shutdownStmtEventTask7.Add(l_strWkGrp, new AutoResetEvent(false));
                    }
                    StmtJobThreadVII[i] = new Thread(() => StmtAsyncTasksVII(l_strWkGrp));
                    StmtJobThreadVII[i].IsBackground = true;
                    StmtJobThreadVII[i].Start();
                }
            }

           
        }
        /// <summary>
        /// Starts the service.
        /// </summary>
        /// <param name="args"></param>
         protected override void OnStart(string[] args)
        {
             
            // Any exception is caught and written to the console. When running as a service it is
            // also written to the event log and rethrown, so the start fails. The remaining steps
            // after the failing one, including opening endpoints, are skipped.
            try
            {

                

                // Recorded first, so that PayTasks and PAY later receive the same start time.
                DatetimeServiceStarted = DateTime.Now;

                // The two DTS setup calls run before any setting is read; an exception from either
                // reaches the general catch, and nothing else starts.
                DTS.SetForceFormatACE();

                DTS.CheckXDLO();

                string l_mode = "";

                // Only a two-element argument array is examined, with the second element as the
                // mode, so "noservice /debug" from Main turns debug on. In service mode these are
                // the start parameters passed by the service control manager.
                if (args.Length == 2)
                {
                    l_mode = args[1];
                }

                if (string.Compare(l_mode, "/debug", true) == 0)
                {
                    // Debug is a static switch on each service and task class, set before any loop
                    // starts or host opens.
                    DTS.Debug = true;
                    GED.Debug = true;
                    PAY.Debug = true;
                    ApiFmtTasks.Debug = true;
                    PayTasks.Debug = true;
                    StmtTasks.Debug = true;
                    AfTasks.Debug = true;
                    AF.Debug = true;
                    BKSTMT.Debug = true;
                    TRANSPORT.Debug = true;
                    SIGN.Debug = true;
                    APIBANK.Debug = true;
                }

                //--------------------------------------

                if (serviceHostDTS != null)
                {
                    // Closing hosts left from an earlier start lets OnStart run again in the same
                    // process without two hosts on one address; the fields are overwritten further
                    // down.
                    serviceHostDTS.Close();
                }
                if (serviceHostPAY != null)
                {
                    serviceHostPAY.Close();
                }
                if (serviceHostAF != null)
                {
                    serviceHostAF.Close();
                }
                if (serviceHostTHDPART != null)
                {
                    serviceHostTHDPART.Close();
                }
                if (serviceHostBKSTMT != null)
                {
                    serviceHostBKSTMT.Close();
                }
                if (serviceHostTRANSPORT != null)
                {
                    serviceHostTRANSPORT.Close();
                }
                if (serviceHostSIGN != null)
                {
                    serviceHostSIGN.Close();
                }
                if (serviceHostAPIBANK != null)
                {
                    serviceHostAPIBANK.Close();
                }

                if (serviceHostGED != null)
                {
                    serviceHostGED.Close();
                }

                if (serviceHostREF != null)
                {
                    serviceHostREF.Close();
                }
                if (serviceHostHome != null)
                {
                    serviceHostHome.Close();
                }

                //--------------------------------------

                // Get service settings
                NameValueCollection l_oAppSet = (NameValueCollection)ConfigurationManager.GetSection("ApplicationSettings");

                // helpEnabled must be exactly "YES", because == is case-sensitive; any other value
                // turns help off, and a missing key throws NullReferenceException.
                CorsEnabledServiceHost.HelpEnabled = l_oAppSet["helpEnabled"].ToString() == "YES";

                // check whether we want to create widget model attribut by default
                string l_defaultwidgetmodel = l_oAppSet["defaultwidgetmodel"].ToString();
                string l_defaultwidgetmodelcomsign = l_oAppSet["defaultwidgetmodelcomsign"].ToString();
                string l_defaultwidgetmodelaf = l_oAppSet["defaultwidgetmodelaf"].ToString();
                string l_defaultwidgetmodelapibank = l_oAppSet["defaultwidgetmodelapibank"].ToString();
                string l_defaultwidgetmodelbkstmt = l_oAppSet["defaultwidgetmodelbkstmt"].ToString();
                string l_defaultwidgetmodelGed = l_oAppSet["defaultwidgetmodelGed"].ToString();
                string l_defaultwidgetmodelRef = l_oAppSet["defaultwidgetmodelRef"].ToString();
                string l_defaultwidgetmodelbkpayparaph = l_oAppSet["defaultwidgetmodelbkpayparaph"].ToString();
                string l_defaultwidgetmodelthdpart = l_oAppSet["defaultwidgetmodelthdpart"].ToString();

                /*
                 * double '&' for xml files
                 * format like [{"tableOID":"TABLExxx","labels":[["LIBELLE"]]}]}
                 * <add key="defaultwidgetmodel" value="[{&quot;tableOID&quot;:&quot;TABLExxx&quot;,&quot;labels&quot;:[[&quot;LIBELLE&quot;]]}]" />
                 * <add key="defaultwidgetmodel" value="[{'tableOID':'TABLExxx','labels':[['LIBELLE']]}]" />
                 */

                if (!String.IsNullOrWhiteSpace(l_defaultwidgetmodel))
                {
                    // A non-empty generic defaultwidgetmodel fills each specific key that was left
                    // empty, and a specific key that is set wins. Example: generic X,
                    // defaultwidgetmodelaf empty and defaultwidgetmodelGed Y give AF the value X
                    // and GED the value Y.
                    if (String.IsNullOrWhiteSpace(l_defaultwidgetmodelcomsign))
                    {
                        l_defaultwidgetmodelcomsign = l_defaultwidgetmodel;
                    }
                    if (String.IsNullOrWhiteSpace(l_defaultwidgetmodelaf))
                    {
                        l_defaultwidgetmodelaf = l_defaultwidgetmodel;
                    }
                    if (String.IsNullOrWhiteSpace(l_defaultwidgetmodelapibank))
                    {
                        l_defaultwidgetmodelapibank = l_defaultwidgetmodel;
                    }
                    if (String.IsNullOrWhiteSpace(l_defaultwidgetmodelbkstmt))
                    {
                        l_defaultwidgetmodelbkstmt = l_defaultwidgetmodel;
                    }
                    if (String.IsNullOrWhiteSpace(l_defaultwidgetmodelGed))
                    {
                        l_defaultwidgetmodelGed = l_defaultwidgetmodel;
                    }
                    if (String.IsNullOrWhiteSpace(l_defaultwidgetmodelRef))
                    {
                        l_defaultwidgetmodelRef = l_defaultwidgetmodel;
                    }
                    if (String.IsNullOrWhiteSpace(l_defaultwidgetmodelbkpayparaph))
                    {
                        l_defaultwidgetmodelbkpayparaph = l_defaultwidgetmodel;
                    }
                    if (String.IsNullOrWhiteSpace(l_defaultwidgetmodelthdpart))
                    {
                        l_defaultwidgetmodelthdpart = l_defaultwidgetmodel;
                    }
                }

                // The comsign model serves TRANSPORT and SIGN together.
                if (String.IsNullOrWhiteSpace(l_defaultwidgetmodelcomsign))
                {
                    TRANSPORT.DefaultWidgetModel = "";
                    SIGN.DefaultWidgetModel = "";
                }
                else
                {
                    // The value is wrapped in a JSON object, so [{'tableOID':'TABLExxx'}] becomes
                    // {"defaultwidgetmodel":[{'tableOID':'TABLExxx'}]}. An empty value yields ""
                    // rather than an empty wrapper.
                    TRANSPORT.DefaultWidgetModel = "{\"defaultwidgetmodel\":" + l_defaultwidgetmodelcomsign + "}";
                    SIGN.DefaultWidgetModel = "{\"defaultwidgetmodel\":" + l_defaultwidgetmodelcomsign + "}";
                }

                // The statement model is shared by BKSTMT and StmtTasks, and the af model below by
                // AF and AfTasks.
                if (String.IsNullOrWhiteSpace(l_defaultwidgetmodelbkstmt))
                {
                    BKSTMT.DefaultWidgetModel = "";
                    StmtTasks.DefaultWidgetModel = "";
                }
                else
                {
                    BKSTMT.DefaultWidgetModel = "{\"defaultwidgetmodel\":" + l_defaultwidgetmodelbkstmt + "}";
                    StmtTasks.DefaultWidgetModel = "{\"defaultwidgetmodel\":" + l_defaultwidgetmodelbkstmt + "}";
                 }

                if (String.IsNullOrWhiteSpace(l_defaultwidgetmodelaf))
                {
                    AF.DefaultWidgetModel = "";
                    AfTasks.DefaultWidgetModel = "";

                }
                else
                {
                    AF.DefaultWidgetModel = "{\"defaultwidgetmodel\":" + l_defaultwidgetmodelaf + "}";
                    AfTasks.DefaultWidgetModel = "{\"defaultwidgetmodel\":" + l_defaultwidgetmodelaf + "}";
                }

                // PAY takes its model from the bkpayparaph key.
                if (String.IsNullOrWhiteSpace(l_defaultwidgetmodelbkpayparaph))
                {
                    PAY.DefaultWidgetModel = "";
                }
                else
                {
                    PAY.DefaultWidgetModel = "{\"defaultwidgetmodel\":" + l_defaultwidgetmodelbkpayparaph + "}";
                }

                if (String.IsNullOrWhiteSpace(l_defaultwidgetmodelthdpart))
                {
                    THDPART.DefaultWidgetModel = "";
                }
                else
                {
                    THDPART.DefaultWidgetModel = "{\"defaultwidgetmodel\":" + l_defaultwidgetmodelthdpart + "}";
                }

                if (String.IsNullOrWhiteSpace(l_defaultwidgetmodelapibank))
                {
                    APIBANK.DefaultWidgetModel = "";
                }
                else
                {
                    APIBANK.DefaultWidgetModel = "{\"defaultwidgetmodel\":" + l_defaultwidgetmodelapibank + "}";
                }
                if (String.IsNullOrWhiteSpace(l_defaultwidgetmodelGed))
                {
                    GED.DefaultWidgetModel = "";
                }
                else
                {
                    GED.DefaultWidgetModel = "{\"defaultwidgetmodel\":" + l_defaultwidgetmodelGed + "}";
                }
                if (String.IsNullOrWhiteSpace(l_defaultwidgetmodelRef))
                {
                    REF.DefaultWidgetModel = "";
                }
                else
                {
                    REF.DefaultWidgetModel = "{\"defaultwidgetmodel\":" + l_defaultwidgetmodelRef + "}";
                }

                //--------------------------------------

                CheckXrtMailFile();

                // Both template files are checked before any loop starts.
                CheckXrtAvailableFile();

                // Mono's file registry loses values when keys are closed on several threads at
                // once: the workers read their install path here, before their threads start.
                new PayTasks(); new StmtTasks(); new AfTasks();
                

                // The four Create*Tasks calls run in sequence on the starting thread. An exception
                // in one skips the later calls and the endpoint setup, while the loops already
                // started keep running.
                CreatePayTasks(l_oAppSet);
                
                CreateApifmtTasks(l_oAppSet);
                
                CreateStmtTasks(l_oAppSet);

                CreateAfTasks(l_oAppSet);
                
                // These assignments link the groups, so they must come after both CreatePayTasks
                // and CreateAfTasks: PAY receives the Af Task1 dictionary and AfTasks receives the
                // Pay Task3 dictionary.
                PAY.DatetimeServiceStarted = DatetimeServiceStarted;

                PAY.ShutdownAfEventTask1 = shutdownAfEventTask1;

                AfTasks.ShutdownPayEventTask3 = shutdownPayEventTask3;

                //-------------------
                // Transport Charge 
                //-------------------
                string l_trsprtsrvcuser = l_oAppSet["trsprtsrvcuser"].ToString();
                // The TRANSPORT and SIGN service users each default to XRT when empty.
                if (String.IsNullOrWhiteSpace(l_trsprtsrvcuser))
                {
                    l_trsprtsrvcuser = "XRT";
                }
                TRANSPORT.TrsPrtSrvcUser = l_trsprtsrvcuser;

                //-------------------
                // Signature
                //-------------------
                string l_signsrvcuser = l_oAppSet["signsrvcuser"].ToString();
                if (String.IsNullOrWhiteSpace(l_signsrvcuser))
                {
                    l_signsrvcuser = "XRT";
                }
                SIGN.SignSrvcUser = l_signsrvcuser;

                //-------------------
                // Keep tmpfile
                //-------------------
                string l_keeptmpfile = l_oAppSet["keeptmpfile"].ToString();
                // "YES" in any letter case sets KeepTmpFile to true, any other non-empty value
                // sets false, and an empty value leaves PAY.KeepTmpFile as it was.
                if (!String.IsNullOrWhiteSpace(l_keeptmpfile))
                {
                    if (String.Compare(l_keeptmpfile, "YES", true) == 0)
                    {
                        PAY.KeepTmpFile = true;
                    }
                    else
                    {
                        PAY.KeepTmpFile = false;
                    }
                }

                //-------------------
                // Setup EndPoint
                //-------------------
                string l_httpServiceHost = l_oAppSet["httpservicehost"].ToString();
                // httpsservicehost always fills address slot 0, while httpservicehost is optional
                // and fills slot 1.
                string l_httpsServiceHost = l_oAppSet["httpsservicehost"].ToString();

                // base on two different ports ; we just allow one protocol https and/or http
                Uri[] baseDTSAddresses = new Uri[(String.IsNullOrWhiteSpace(l_httpServiceHost) ? 1 : 2)];
                // Each array has length 1 (HTTPS only) or 2 (HTTPS then HTTP), depending on
                // whether an HTTP base is configured.
                Uri[] baseDTSPAYAddresses = new Uri[(String.IsNullOrWhiteSpace(l_httpServiceHost) ? 1 : 2)];
                Uri[] baseDTSAFAddresses = new Uri[(String.IsNullOrWhiteSpace(l_httpServiceHost) ? 1 : 2)];
                Uri[] baseTHDPARTAddresses = new Uri[(String.IsNullOrWhiteSpace(l_httpServiceHost) ? 1 : 2)];
                Uri[] baseDTSBKSTMTAddresses = new Uri[(String.IsNullOrWhiteSpace(l_httpServiceHost) ? 1 : 2)];
                Uri[] baseTRANSPORTAddresses = new Uri[(String.IsNullOrWhiteSpace(l_httpServiceHost) ? 1 : 2)];
                Uri[] baseDTSSIGNAddresses = new Uri[(String.IsNullOrWhiteSpace(l_httpServiceHost) ? 1 : 2)];
                Uri[] baseCYVOVOAddresses = new Uri[(String.IsNullOrWhiteSpace(l_httpServiceHost) ? 1 : 2)];
                Uri[] baseDTSGEDAddresses = new Uri[(String.IsNullOrWhiteSpace(l_httpServiceHost) ? 1 : 2)];
                Uri[] baseREFAddresses = new Uri[(String.IsNullOrWhiteSpace(l_httpServiceHost) ? 1 : 2)];
                Uri[] baseDTSHomeAddresses = new Uri[(String.IsNullOrWhiteSpace(l_httpServiceHost) ? 1 : 2)];
              

                //---------
                string l_hostName = Dns.GetHostName();

                if (l_httpsServiceHost.Contains("*"))
                {
                    // HTTPS
                    baseDTSAddresses[0] = new Uri(l_httpsServiceHost.Replace("*", l_hostName) + "/" + "DTS");
                    baseDTSPAYAddresses[0] = new Uri(l_httpsServiceHost.Replace("*", l_hostName) + "/" + "DTSPAY");
                    baseDTSAFAddresses[0] = new Uri(l_httpsServiceHost.Replace("*", l_hostName) + "/" + "DTSAF");
                    baseTHDPARTAddresses[0] = new Uri(l_httpsServiceHost.Replace("*", l_hostName) + "/" + "DTSTHDPART");
                    baseDTSBKSTMTAddresses[0] = new Uri(l_httpsServiceHost.Replace("*", l_hostName) + "/" + "DTSBKSTMT");
                    baseTRANSPORTAddresses[0] = new Uri(l_httpsServiceHost.Replace("*", l_hostName) + "/" + "LORDENEX");
                    baseDTSSIGNAddresses[0] = new Uri(l_httpsServiceHost.Replace("*", l_hostName) + "/" + "DTSSIGN");
                    baseCYVOVOAddresses[0] = new Uri(l_httpsServiceHost.Replace("*", l_hostName) + "/" + "CYVOVO");
                    baseDTSGEDAddresses[0] = new Uri(l_httpsServiceHost.Replace("*", l_hostName) + "/" + "DTSGED");
                    baseREFAddresses[0] = new Uri(l_httpsServiceHost.Replace("*", l_hostName) + "/" + "DTSREF");
                    baseDTSHomeAddresses[0] = new Uri(l_httpsServiceHost.Replace("*", l_hostName) + "/" + "DTSHome");
                }
                else
                {
                    // HTTPS
                    baseDTSAddresses[0] = new Uri(l_httpsServiceHost + "/" + "DTS");
                    // Without "*", the configured base is used as written, followed by "/" and the
                    // host's path segment.
                    baseDTSPAYAddresses[0] = new Uri(l_httpsServiceHost + "/" + "DTSPAY");
                    baseDTSAFAddresses[0] = new Uri(l_httpsServiceHost + "/" + "DTSAF");
                    baseTHDPARTAddresses[0] = new Uri(l_httpsServiceHost + "/" + "DTSTHDPART");
                    baseDTSBKSTMTAddresses[0] = new Uri(l_httpsServiceHost + "/" + "DTSBKSTMT");
                    baseTRANSPORTAddresses[0] = new Uri(l_httpsServiceHost + "/" + "LORDENEX");
                    baseDTSSIGNAddresses[0] = new Uri(l_httpsServiceHost + "/" + "DTSSIGN");
                    baseCYVOVOAddresses[0] = new Uri(l_httpsServiceHost + "/" + "CYVOVO");
                    baseDTSGEDAddresses[0] = new Uri(l_httpsServiceHost + "/" + "DTSGED");
                    baseREFAddresses[0] = new Uri(l_httpsServiceHost + "/" + "DTSREF");
                    baseDTSHomeAddresses[0] = new Uri(l_httpsServiceHost + "/" + "DTSHome");
                }

                // The ?. operator only guards the log text against an empty slot.
                Console.WriteLine("SCDTS End Point :" + baseDTSAddresses[0]?.ToString());
                Trace.TraceInformation("SCDTS End Point :" + baseDTSAddresses[0]?.ToString());
                Console.WriteLine("SCDTS End Point :" + baseDTSPAYAddresses[0]?.ToString());
                Trace.TraceInformation("SCDTS End Point :" + baseDTSPAYAddresses[0]?.ToString());
                Console.WriteLine("SCDTS End Point :" + baseDTSAFAddresses[0]?.ToString());
                Trace.TraceInformation("SCDTS End Point :" + baseDTSAFAddresses[0]?.ToString());
                Console.WriteLine("SCDTS End Point :" + baseDTSBKSTMTAddresses[0]?.ToString());
                Trace.TraceInformation("SCDTS End Point :" + baseDTSBKSTMTAddresses[0]?.ToString());
                Console.WriteLine("SCDTS End Point :" + baseTRANSPORTAddresses[0]?.ToString());
                Trace.TraceInformation("SCDTS End Point :" + baseTRANSPORTAddresses[0]?.ToString());
                Console.WriteLine("SCDTS End Point :" + baseDTSSIGNAddresses[0]?.ToString());
                Trace.TraceInformation("SCDTS End Point :" + baseDTSSIGNAddresses[0]?.ToString());
                Console.WriteLine("SCDTS End Point :" + baseCYVOVOAddresses[0]?.ToString());
                Trace.TraceInformation("SCDTS End Point :" + baseCYVOVOAddresses[0]?.ToString());
                Console.WriteLine("SCDTS End Point :" + baseDTSGEDAddresses[0]?.ToString());
                Trace.TraceInformation("SCDTS End Point :" + baseDTSGEDAddresses[0]?.ToString());
                Console.WriteLine("SCDTS End Point :" + baseREFAddresses[0]?.ToString());
                Trace.TraceInformation("SCDTS End Point :" + baseREFAddresses[0]?.ToString());
                Console.WriteLine("SCDTS End Point :" + baseDTSHomeAddresses[0]?.ToString());
                Trace.TraceInformation("SCDTS End Point :" + baseDTSHomeAddresses[0]?.ToString());
                Trace.Flush();

                // Without an HTTP base only the HTTPS addresses exist, and this is logged.
                if (String.IsNullOrWhiteSpace(l_httpServiceHost))
                {
                    Console.WriteLine("SCDTS End Point : no http binding");
                    Trace.TraceInformation("SCDTS End Point : no http binding");
                    Trace.Flush();
                }
                else
                {
                    // The same wildcard rule applies to the HTTP base, whose addresses go into
                    // slot 1.
                    if (l_httpServiceHost.Contains("*"))
                    {
                        // HTTP
                        baseDTSAddresses[1] = new Uri(l_httpServiceHost.Replace("*", l_hostName) + "/" + "DTS");
                        baseDTSPAYAddresses[1] = new Uri(l_httpServiceHost.Replace("*", l_hostName) + "/" + "DTSPAY");
                        baseDTSAFAddresses[1] = new Uri(l_httpServiceHost.Replace("*", l_hostName) + "/" + "DTSAF");
                        baseTHDPARTAddresses[1] = new Uri(l_httpServiceHost.Replace("*", l_hostName) + "/" + "DTSTHDPART");
                        baseDTSBKSTMTAddresses[1] = new Uri(l_httpServiceHost.Replace("*", l_hostName) + "/" + "DTSBKSTMT");
                        baseTRANSPORTAddresses[1] = new Uri(l_httpServiceHost.Replace("*", l_hostName) + "/" + "LORDENEX");
                        baseDTSSIGNAddresses[1] = new Uri(l_httpServiceHost.Replace("*", l_hostName) + "/" + "DTSSIGN");
                        baseCYVOVOAddresses[1] = new Uri(l_httpServiceHost.Replace("*", l_hostName) + "/" + "CYVOVO");
                        baseDTSGEDAddresses[1] = new Uri(l_httpServiceHost.Replace("*", l_hostName) + "/" + "DTSGED");
                        baseREFAddresses[1] = new Uri(l_httpServiceHost.Replace("*", l_hostName) + "/" + "DTSREF");
                        baseDTSHomeAddresses[1] = new Uri(l_httpServiceHost.Replace("*", l_hostName) + "/" + "DTSHome");
                    }
                    else
                    {
                        // HTTP
                        baseDTSAddresses[1] = new Uri(l_httpServiceHost + "/" + "DTS");
                        baseDTSPAYAddresses[1] = new Uri(l_httpServiceHost + "/" + "DTSPAY");
                        baseDTSAFAddresses[1] = new Uri(l_httpServiceHost + "/" + "DTSAF");
                        baseTHDPARTAddresses[1] = new Uri(l_httpServiceHost + "/" + "DTSTHDPART");
                        baseDTSBKSTMTAddresses[1] = new Uri(l_httpServiceHost + "/" + "DTSBKSTMT");
                        baseTRANSPORTAddresses[1] = new Uri(l_httpServiceHost + "/" + "LORDENEX");
                        baseDTSSIGNAddresses[1] = new Uri(l_httpServiceHost + "/" + "DTSSIGN");
                        baseCYVOVOAddresses[1] = new Uri(l_httpServiceHost + "/" + "CYVOVO");
                        baseDTSGEDAddresses[1] = new Uri(l_httpServiceHost + "/" + "DTSGED");
                        baseREFAddresses[1] = new Uri(l_httpServiceHost + "/" + "DTSREF");
                        baseDTSHomeAddresses[1] = new Uri(l_httpServiceHost + "/" + "DTSHome");

                    }
                    Console.WriteLine("SCDTS End Point :" + baseDTSAddresses[1]?.ToString());
                    Trace.TraceInformation("SCDTS End Point :" + baseDTSAddresses[1]?.ToString());
                    Console.WriteLine("SCDTS End Point :" + baseDTSPAYAddresses[1]?.ToString());
                    Trace.TraceInformation("SCDTS End Point :" + baseDTSPAYAddresses[1]?.ToString());
                    Console.WriteLine("SCDTS End Point :" + baseDTSAFAddresses[1]?.ToString());
                    Trace.TraceInformation("SCDTS End Point :" + baseDTSAFAddresses[1]?.ToString());
                    Console.WriteLine("SCDTS End Point :" + baseTHDPARTAddresses[1]?.ToString());
                    Trace.TraceInformation("SCDTS End Point :" + baseTHDPARTAddresses[1]?.ToString());
                    Console.WriteLine("SCDTS End Point :" + baseDTSBKSTMTAddresses[1]?.ToString());
                    Trace.TraceInformation("SCDTS End Point :" + baseDTSBKSTMTAddresses[1]?.ToString());
                    Console.WriteLine("SCDTS End Point :" + baseTRANSPORTAddresses[1]?.ToString());
                    Trace.TraceInformation("SCDTS End Point :" + baseTRANSPORTAddresses[1]?.ToString());
                    Console.WriteLine("SCDTS End Point :" + baseDTSSIGNAddresses[1]?.ToString());
                    Trace.TraceInformation("SCDTS End Point :" + baseDTSSIGNAddresses[1]?.ToString());
                    Console.WriteLine("SCDTS End Point :" + baseCYVOVOAddresses[1]?.ToString());
                    Trace.TraceInformation("SCDTS End Point :" + baseCYVOVOAddresses[1]?.ToString());
                    Console.WriteLine("SCDTS End Point :" + baseDTSGEDAddresses[1]?.ToString());
                    Trace.TraceInformation("SCDTS End Point :" + baseDTSGEDAddresses[1]?.ToString());
                    Console.WriteLine("SCDTS End Point :" + baseREFAddresses[1]?.ToString());
                    Trace.TraceInformation("SCDTS End Point :" + baseREFAddresses[1]?.ToString());
                    Console.WriteLine("SCDTS End Point :" + baseDTSHomeAddresses[1]?.ToString());
                    Trace.TraceInformation("SCDTS End Point :" + baseDTSHomeAddresses[1]?.ToString());
                    Trace.Flush();
                }

                // Each service type gets its own host and set of addresses; TRANSPORT is published
                // under LORDENEX and APIBANK under CYVOVO.
                serviceHostDTS = new CorsEnabledServiceHost(typeof(DTS), baseDTSAddresses);
                serviceHostPAY = new CorsEnabledServiceHost(typeof(PAY), baseDTSPAYAddresses);
                serviceHostAF = new CorsEnabledServiceHost(typeof(AF), baseDTSAFAddresses);
                serviceHostTHDPART = new CorsEnabledServiceHost(typeof(THDPART), baseTHDPARTAddresses);
                serviceHostBKSTMT = new CorsEnabledServiceHost(typeof(BKSTMT), baseDTSBKSTMTAddresses);
                serviceHostTRANSPORT= new CorsEnabledServiceHost(typeof(TRANSPORT), baseTRANSPORTAddresses);
                serviceHostSIGN= new CorsEnabledServiceHost(typeof(SIGN), baseDTSSIGNAddresses);
                serviceHostAPIBANK = new CorsEnabledServiceHost(typeof(APIBANK), baseCYVOVOAddresses);
                serviceHostGED = new CorsEnabledServiceHost(typeof(GED), baseDTSGEDAddresses);
                serviceHostREF = new CorsEnabledServiceHost(typeof(REF), baseREFAddresses);
                serviceHostHome = new CorsEnabledServiceHost(typeof(Home), baseDTSHomeAddresses);


                // Hosts open one after another. If one fails, for example with a
                // CommunicationException because the address is in use, the hosts after it stay
                // unopened and the catch below takes over.
                serviceHostDTS.Open();
                serviceHostPAY.Open();
                serviceHostAF.Open();
                serviceHostTHDPART.Open();
                serviceHostBKSTMT.Open();
                serviceHostTRANSPORT.Open();
                serviceHostSIGN.Open();
                serviceHostAPIBANK.Open();
                serviceHostGED.Open();
                serviceHostREF.Open();
                serviceHostHome.Open();

                //---------------------
                // For swagger
                //---------------------
                if (serviceHostSwagger != null)
                {
                    // A Swagger host from an earlier start is closed before the setting is read,
                    // so a restart without swaggerhost leaves no description host open.
                    serviceHostSwagger.Close();

                }

                string l_swaggerhost = l_oAppSet["swaggerhost"].ToString();
                // The check uses IsNullOrEmpty, so a whitespace-only value still tries to build a
                // host.
                if (!String.IsNullOrEmpty(l_swaggerhost)) // start swagger if exists
                {
                    Uri[] baseSwaggerAddresses =
                    {
                       new Uri($"{l_swaggerhost}/api-docs"),
                    };

                    serviceHostSwagger = new CorsEnabledServiceHost(typeof(SwaggerWcfEndpoint), baseSwaggerAddresses);

                    serviceHostSwagger.Open();

                }





            }
            catch (System.TimeoutException timeoutException)
            {
                // Console.ReadLine keeps the message visible when running with "noservice". When
                // running as a service, the error is logged and rethrown before that call.
                Console.WriteLine(timeoutException.Message);
                if (!Environment.UserInteractive)
                {
                    this.EventLog.WriteEntry(timeoutException.ToString(), EventLogEntryType.Error);
                    // throw; rethrows the same exception with its original stack trace.
                    throw;
                }
                Console.ReadLine();
            }
            catch (CommunicationException communicationException)
            {
                // CommunicationException covers host failures such as an address already in use;
                // it is handled the same way as a timeout.
                Console.WriteLine(communicationException.Message);
                if (!Environment.UserInteractive)
                {
                    this.EventLog.WriteEntry(communicationException.ToString(), EventLogEntryType.Error);
                    throw;
                }
                Console.ReadLine();
            }
            catch (Exception ex)
            {
                // The general handler logs HResult, message and stack trace; in service mode the
                // same text goes to the event log with the Error type.
                Console.WriteLine("OnStart error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                if (!Environment.UserInteractive)
                {
                    this.EventLog.WriteEntry("OnStart error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]", EventLogEntryType.Error);
                    throw;
                }
                Console.ReadLine();

            }
        }

        /// <summary>
        /// Stops the service.
        /// </summary>
        protected override void OnStop()
        {
            // The DTS exit call is isolated so that any exception it throws does not stop the
            // hosts and threads from being released.
            try
            {
                DTS.ExitXDLO();
            }
            catch (Exception)
            {

            }

            // Hosts are closed in the order they were opened, then set to null so that the null
            // checks here and in OnStart skip them next time.
            if (serviceHostDTS != null)
            {
                serviceHostDTS.Close();
                serviceHostDTS = null;
            }
            if (serviceHostPAY != null)
            {
                serviceHostPAY.Close();
                serviceHostPAY = null;
            }
            if (serviceHostAF != null)
            {
                serviceHostAF.Close();
                serviceHostAF = null;
            }
            if (serviceHostTHDPART != null)
            {
                serviceHostTHDPART.Close();
                serviceHostTHDPART = null;
            }
            if (serviceHostBKSTMT != null)
            {
                serviceHostBKSTMT.Close();
                serviceHostBKSTMT = null;
            }
            if (serviceHostTRANSPORT != null)
            {
                serviceHostTRANSPORT.Close();
                serviceHostTRANSPORT= null;
            }
            if (serviceHostSIGN != null)
            {
                serviceHostSIGN.Close();
                serviceHostSIGN = null;
            }
            if (serviceHostAPIBANK != null)
            {
                serviceHostAPIBANK.Close();
                serviceHostAPIBANK = null;
            }
            if (serviceHostGED != null)
            {
                serviceHostGED.Close();
                serviceHostGED = null;
            }
            if (serviceHostREF != null)
            {
                serviceHostREF.Close();
                serviceHostREF = null;
            }
            if (serviceHostHome != null)
            {
                serviceHostHome.Close();
                serviceHostHome = null;

            }
            if (serviceHostSwagger != null)
            {
                serviceHostSwagger.Close();
                serviceHostSwagger = null;
            }
            // Thread.Abort raises ThreadAbortException in the target thread, which ends its
            // endless loop even while it is blocked in WaitOne or Sleep.
            if (ApiFmtWorkerThreadI != null)
            {
                ApiFmtWorkerThreadI.Abort();
                ApiFmtWorkerThreadI = null;
            }
            if (ApiFmtWorkerThreadII != null)
            {
                ApiFmtWorkerThreadII.Abort();
                ApiFmtWorkerThreadII = null;
            }

            // Each abort loop is bounded by the clamped count used at start, so it covers slots 0
            // to count-1.
            for (int i = 0; i < m_iAfAsyncThreadTasksI; i++)
            {
                if (AfJobThreadI[i] != null)
                {
                    AfJobThreadI[i].Abort();
                    AfJobThreadI[i] = null;
                }
            }

            for (int i = 0; i < m_iAfAsyncThreadTasksII; i++)
            {
                if (AfJobThreadII[i] != null)
                {
                    AfJobThreadII[i].Abort();
                    AfJobThreadII[i] = null;
                }
            }

            for (int i = 0; i < m_iAfAsyncThreadTasksV; i++)
            {
                if (AfJobThreadV[i] != null)
                {
                    AfJobThreadV[i].Abort();
                    AfJobThreadV[i] = null;
                }
            }

            // pay
            for (int i = 0; i < m_iPayAsyncThreadTasksI; i++)
            {
                if (PayJobThreadI[i] != null)
                {
                    PayJobThreadI[i].Abort();
                    PayJobThreadI[i] = null;
                }
            }

            for (int i = 0; i < m_iPayAsyncThreadTasksII; i++)
            {
                if (PayJobThreadII[i] != null)
                {
                    PayJobThreadII[i].Abort();
                    PayJobThreadII[i] = null;
                }
            }

            for (int i = 0; i < m_iPayAsyncThreadTasksIII; i++)
            {
                if (PayJobThreadIII[i] != null)
                {
                    PayJobThreadIII[i].Abort();
                    PayJobThreadIII[i] = null;
                }
            }

            for (int i = 0; i < m_iPayAsyncThreadTasksIV; i++)
            {
                if (PayJobThreadIV[i] != null)
                {
                    PayJobThreadIV[i].Abort();
                    PayJobThreadIV[i] = null;
                }
            }

            for (int i = 0; i < m_iPayAsyncThreadTasksVII; i++)
            {
                if (PayJobThreadVII[i] != null)
                {
                    PayJobThreadVII[i].Abort();
                    PayJobThreadVII[i] = null;
                }
            }

            // stmt

            for (int i = 0; i < m_iStmtAsyncThreadTasksI; i++)
            {
                if (StmtJobThreadI[i] != null)
                {
                    StmtJobThreadI[i].Abort();
                    StmtJobThreadI[i] = null;
                }
            }

            for (int i = 0; i < m_iStmtAsyncThreadTasksII; i++)
            {
                if (StmtJobThreadII[i] != null)
                {
                    StmtJobThreadII[i].Abort();
                    StmtJobThreadII[i] = null;
                }
            }

            for (int i = 0; i < m_iStmtAsyncThreadTasksIII; i++)
            {
                if (StmtJobThreadIII[i] != null)
                {
                    StmtJobThreadIII[i].Abort();
                    StmtJobThreadIII[i] = null;
                }
            }

            for (int i = 0; i < m_iStmtAsyncThreadTasksIV; i++)
            {
                if (StmtJobThreadIV[i] != null)
                {
                    StmtJobThreadIV[i].Abort();
                    StmtJobThreadIV[i] = null;
                }
            }

            // The statement delete threads are aborted when statement or report retention is above
            // 0.
            if (m_iStmtDeleteDays > 0 || m_iRptDeleteDays > 0)
            {
                for (int i = 0; i < m_iStmtAsyncThreadTasksV; i++)
                {
                    if (StmtJobThreadV[i] != null)
                    {
                        StmtJobThreadV[i].Abort();
                        StmtJobThreadV[i] = null;
                    }
                }
            }

        }

        // 8= === ApiFmt =================

        public static void ApiFmtAsyncTasksI(string p_strWorkGroup)
        {
            // Executor: runs ExecuteWorkAsync once at start, then blocks on Work1 with no timeout,
            // so later passes run only when the filler sets Work1. Each thread uses its own
            // ApiFmtTasks instance.
            ApiFmtTasks l_apiFmtTasks = new ApiFmtTasks();
            bool l_aff = true;

            while (true)
            {
                if (!l_aff)
                {
                    // Without a timeout, if Work1 is never set this thread stays blocked until it
                    // is aborted or the process ends.
                    shutdownApiFmtEventWork1[p_strWorkGroup].WaitOne();
                }
                else
                {
                    l_aff = false;
                }

                l_apiFmtTasks.ExecuteWorkAsync(p_strWorkGroup);
            }
        }

        /// <summary>
        /// Filler: the first pass runs at once; after that the loop waits on Work2 unless the
        /// previous pass found work.
        /// </summary>
        public static void ApiFmtAsyncTasksII(string p_strWorkGroup)
        {   ApiFmtTasks l_apiFmtTasks = new ApiFmtTasks();
            bool l_aff = true;
            bool l_hazworkavailable = false;

            while (true)
            {

                if(!l_aff && !l_hazworkavailable)
                {
                    shutdownApiFmtEventWork2[p_strWorkGroup].WaitOne();
                }

                // FillWorkAsync reports through the ref flag whether more work is waiting, and the
                // flag decides both the wait and the sleep.
                l_apiFmtTasks.FillWorkAsync(p_strWorkGroup, ref l_hazworkavailable);

                // From the second pass on, every fill sets Work1, so the executor runs after each
                // fill; on the first pass only the work check below does that.
                if (!l_aff)
                {
                    shutdownApiFmtEventWork1[p_strWorkGroup].Set();
                }
                else
                {
                    l_aff = false;
                }

                // With work pending, Work1 is set (repeated Sets collapse into one signal) and the
                // loop sleeps half the frequency before filling again without waiting on Work2.
                // With "3600", a productive fill wakes the executor and the next fill follows 1800
                // seconds later.
                if (l_hazworkavailable)
                {
                    shutdownApiFmtEventWork1[p_strWorkGroup].Set();
                    Thread.Sleep(waitApiFmtForWorkII);
                }
            }
        }


        // 1 ============ Af =================================
        
            /// <summary>
            /// Task to hook file in xrtavail
            /// </summary>
            /// <param name="p_strWorkGroup">workgroup</param>
            public static void AfAsyncTasksI(string p_strWorkGroup)
            {
                // Shared pattern of AfAsyncTasksI, II and IV: the first pass runs at once, and
                // later passes wait on the workgroup's event unless the last pass found work.
                // Example: pass 1 finds work, so the loop sets the event and sleeps 3600 s. Pass 2
                // finds none, but the pending signal lets pass 3 run at once. If pass 3 also finds
                // none, the thread blocks until the event is set again.
                AfTasks l_afTasks = new AfTasks();
                bool l_aff = true;
                bool l_hazworkavailable = false;

                while (true)
                {
                    if (!l_aff && !l_hazworkavailable)
                    {
                        shutdownAfEventTask1[p_strWorkGroup].WaitOne();
                    }

                    // ExecDematBankFile sets the work flag through ref.
                    l_afTasks.ExecDematBankFile(p_strWorkGroup, ref l_hazworkavailable);

                    if (l_aff)
                    {
                        l_aff = false;
                    }

                    if (l_hazworkavailable)
                    {
                        // Setting the event before sleeping leaves one signal pending, which
                        // causes the extra pass after the last productive one; with several
                        // threads on the same workgroup, that signal may release another waiting
                        // thread instead.
                        shutdownAfEventTask1[p_strWorkGroup].Set();
                        Thread.Sleep(waitAfForJobTaskI);
                    }
                }


            }

            /// <summary>
            ///  method for validating file in util
            /// </summary>
            /// <param name="p_strWorkGroup">workgroup</param>
            public static void AfAsyncTasksII(string p_strWorkGroup)
            {
                // Validation loop with the same pattern as AfAsyncTasksI, paced by the workgroup's
                // Task2 event.
                AfTasks l_afTasks = new AfTasks();
                bool l_aff = true;
                bool l_hazworkavailable = false;

                while (true)
                {
                    if (!l_aff && !l_hazworkavailable)
                    {
                        shutdownAfEventTask2[p_strWorkGroup].WaitOne();
                    }

                    l_afTasks.AssosBankFileAndProc(p_strWorkGroup, ref l_hazworkavailable);

                    if (l_aff)
                    {
                        l_aff = false;
                    }

                    if (l_hazworkavailable)
                    {
                        shutdownAfEventTask2[p_strWorkGroup].Set();
                        Thread.Sleep(waitAfForJobTaskII);
                    }
                }


            }

            /// <summary>
            ///  method for generating bank file
            /// </summary>
            /// <param name="p_strWorkGroup">workgroup</param>
            public static void AfAsyncTasksIII(string p_strWorkGroup)
            {
                // Bank file generation runs on a timer: it waits up to the frequency or until
                // Task3 is set, then runs. The first pass therefore comes one full period after
                // start unless the event is signalled.
                AfTasks l_afTasks = new AfTasks();


                while (true)
                {
                    // WaitOne's return value is ignored, so a timeout and a signal lead to the
                    // same pass.
                    shutdownAfEventTask3[p_strWorkGroup].WaitOne(waitAfForJobTaskIII);
                    l_afTasks.ExecPostBankFile(p_strWorkGroup);

                }


            }

            /// <summary>
            ///  method for self processing end user
            /// </summary>
            /// <param name="p_strWorkGroup">workgroup</param>
            public static void AfAsyncTasksIV(string p_strWorkGroup)
            {
                // Automation loop with the same pattern as AfAsyncTasksI, on the Task4 events also
                // assigned to AfTasks.
                AfTasks l_afTasks = new AfTasks();
                bool l_aff = true;
                bool l_hazworkavailable = false;

                while (true)
                {
                    if (!l_aff && !l_hazworkavailable)
                    {
                        shutdownAfEventTask4[p_strWorkGroup].WaitOne();
                    }

                    l_afTasks.ExecAutomate(p_strWorkGroup, ref l_hazworkavailable);

                    if (l_aff)
                    {
                        l_aff = false;
                    }

                    if (l_hazworkavailable)
                    {
                        shutdownAfEventTask4[p_strWorkGroup].Set();
                        Thread.Sleep(waitAfForJobTaskIV);
                    }
                }


            }

            /// <summary>
            ///  method for delete file in bankfile /completion /error
            /// </summary>
            /// <param name="p_strWorkGroup">workgroup</param>
            public static void AfAsyncTasksV(string p_strWorkGroup)
            {
                // Deletion loop: waits up to afdeletefrequency seconds or a Task5 signal, then
                // deletes using the retention days read at start.
                AfTasks l_afTasks = new AfTasks();

                while (true)
                {
                    shutdownAfEventTask5[p_strWorkGroup].WaitOne(waitAfForJobTaskV);
                    // m_iAfBkFileDeleteDays is static and is read afresh on every pass.
                    l_afTasks.DeleteBankFile(p_strWorkGroup, m_iAfBkFileDeleteDays); // nb day to retains  

                }
            }

            /// <summary>
            ///  method for notification
            /// </summary>
            /// <param name="p_strWorkGroup">workgroup</param>
            public static void AfAsyncTasksVI(string p_strWorkGroup)
            {
                // Notification loop: waits up to the base frequency or a Task6 signal, then runs
                // ExecNotificationAf.
                AfTasks l_afTasks = new AfTasks();

                while (true)
                {
                    shutdownAfEventTask6[p_strWorkGroup].WaitOne(waitAfForJobTaskVI);
                    l_afTasks.ExecNotificationAf(p_strWorkGroup);

                }

            }


            // 1 ==== method for validating file from vol to issue ==========

            public static void PayAsyncTasksI(string p_strWorkGroup)
        {
            // Batch preparation: the first pass runs at once, and later passes wait on Task1
            // unless work remains.
            PayTasks l_payTasks = new PayTasks();
            bool l_aff = true;
            bool l_hazworkavailable = false;

            while (true)
            {
                if (!l_aff && !l_hazworkavailable)
                {
                    shutdownPayEventTask1[p_strWorkGroup].WaitOne();
                }

                l_payTasks.CreatePayBatch(p_strWorkGroup, ref l_hazworkavailable);

                // From the second pass on, each preparation pass wakes the receiving loop
                // PayAsyncTasksII through Task2, even when no batch was created.
                if (!l_aff)
                {
                    shutdownPayEventTask2[p_strWorkGroup].Set();
                }
                else
                {
                    l_aff = false;
                }

                // With work pending, the loop sets its own event and sleeps the base frequency;
                // the pending signal gives one more pass after the last productive one.
                if (l_hazworkavailable)
                {
                    shutdownPayEventTask1[p_strWorkGroup].Set();
                    Thread.Sleep(waitPayForJobTaskI);
                }
            }


        }

        // 4 ==== method to delete file in issue batch ==========
        public static void PayAsyncTasksIV(string p_strWorkGroup)
        {
            // Pay deletion: waits up to paydeletefrequency seconds or a Task4 signal, then calls
            // DeletePay with the retention days.
            PayTasks l_payTasks = new PayTasks();

            while (true)
            {
                shutdownPayEventTask4[p_strWorkGroup].WaitOne(waitPayForJobTaskIV);
                l_payTasks.DeletePay(p_strWorkGroup, m_iPayDeleteDays); // nb day to retains 

            }


        }
        // 3 ==== method for validating file in issue ==========
        public static void PayAsyncTasksIII(string p_strWorkGroup)
        {
            // Validation has no initial pass: hazworkavailable starts false, so the thread waits
            // on Task3 before its first ExecuteValidPay.
            PayTasks l_payTasks = new PayTasks();
            bool hazworkavailable = false ;

            while (true)
            {
                if (!hazworkavailable)
                {
                    shutdownPayEventTask3[p_strWorkGroup].WaitOne();
                }

                l_payTasks.ExecuteValidPay(p_strWorkGroup, ref hazworkavailable);

                // After a productive pass, the loop sets its own event and sleeps the base
                // frequency, then runs again without waiting; the pending signal gives one more
                // pass after the last productive one.
                if (hazworkavailable)
                {
                    shutdownPayEventTask3[p_strWorkGroup].Set();
                    Thread.Sleep(waitPayForJobTaskIII);
                }
            }


        }

        // 7 ==== method for push pay event status ======================
        public static void PayAsyncTasksVII(string p_strWorkGroup)
        {
            // Status push: when idle it waits up to the base frequency or a Task7 signal, and it
            // skips the wait after a pass that found work.
            PayTasks l_payTasks = new PayTasks();
            bool hazworkavailable = false;

            while (true)
            {
                if (!hazworkavailable)
                {
                    shutdownPayEventTask7[p_strWorkGroup].WaitOne(waitPayForJobTaskVII);
                }

                l_payTasks.PushPayEventStatus(p_strWorkGroup, ref hazworkavailable);

                // The Set before the sleep makes the next idle wait return at once, so an extra
                // pass follows a productive one.
                if (hazworkavailable)
                {
                    shutdownPayEventTask7[p_strWorkGroup].Set();
                    Thread.Sleep(waitPayForJobTaskVII);
                }
            }
        }

        // 8 ==== method for push pay event forecast ======================
        public static void PayAsyncTasksVIII(string p_strWorkGroup)
        {
            // Forecast push, using the same scheme as status push on Task8 and the base frequency.
            PayTasks l_payTasks = new PayTasks();
            bool hazworkavailable = false;

            while (true)
            {
                if (!hazworkavailable)
                {
                    shutdownPayEventTask8[p_strWorkGroup].WaitOne(waitPayForJobTaskVIII);
                }

                l_payTasks.PushPayEventForecast(p_strWorkGroup, ref hazworkavailable);

                if (hazworkavailable)
                {
                    shutdownPayEventTask8[p_strWorkGroup].Set();
                    Thread.Sleep(waitPayForJobTaskVIII);
                }
            }
        }

        // 2 ==== method for receiving batch ==========
        public static void PayAsyncTasksII(string p_strWorkGroup)
        {
            // Batch receiving: runs once at start, then waits on Task2, which PayAsyncTasksI sets
            // after each preparation pass from its second one on.
            PayTasks l_payTasks = new PayTasks();
            bool l_aff = true;
            bool hazworkavailable = false;

            while (true)
            {
                if (!l_aff && !hazworkavailable)
                {
                    shutdownPayEventTask2[p_strWorkGroup].WaitOne();
                }
                else if (l_aff)
                {
                    l_aff = false;
                }

                l_payTasks.ExecutePayBatch(p_strWorkGroup, ref hazworkavailable);

                // With work pending, the loop sleeps twice the base frequency (7200 s for "3600")
                // before receiving again.
                if (hazworkavailable)
                {
                    shutdownPayEventTask2[p_strWorkGroup].Set();
                    Thread.Sleep(waitPayForJobTaskII);
                }
            }


        }

        // 1 ==== method for import stmt ======================
        public static void StmtAsyncTasksI(string p_strWorkGroup)
        {
            // Statement import: the first pass runs at once, and later passes wait on Task1 unless
            // work remains.
            StmtTasks l_stmtTasks = new StmtTasks();
            bool l_aff = true;
            bool l_hazworkavailable = false;

            while (true)
            {
                if (!l_aff && !l_hazworkavailable)
                {
                    shutdownStmtEventTask1[p_strWorkGroup].WaitOne();
                }

                l_stmtTasks.ImportStmt(p_strWorkGroup, ref l_hazworkavailable);

                // From the second pass on, each import pass wakes the demat loop StmtAsyncTasksIV
                // through Task4.
                if (!l_aff)
                {
                    shutdownStmtEventTask4[p_strWorkGroup].Set();
                }
                else
                {
                    l_aff = false;
                }

                if (l_hazworkavailable)
                {
                    shutdownStmtEventTask1[p_strWorkGroup].Set();
                    Thread.Sleep(waitStmtForJobTaskI);
                }
            }


        }

        // 2 ==== method for run report from csv to xml ======================
        public static void StmtAsyncTasksII(string p_strWorkGroup)
        {
            // Report execution: the first pass runs at once, then the loop waits on Task2, which
            // StmtAsyncTasksIII sets when it has created report jobs.
            StmtTasks l_stmtTasks = new StmtTasks();
            bool l_aff = true;
            bool hazworkavailable = false;

            while (true)
            {
                if (!l_aff && !hazworkavailable)
                {
                    shutdownStmtEventTask2[p_strWorkGroup].WaitOne();
                }
                else
                {
                    l_aff = false;
                }

                l_stmtTasks.ExecRptJobStmt(p_strWorkGroup, ref hazworkavailable);

                if (hazworkavailable)
                {
                    shutdownStmtEventTask2[p_strWorkGroup].Set();
                    Thread.Sleep(waitStmtForJobTaskII);
                }
            }


        }

        // 3== method for generate rpt job ==================
        public static void StmtAsyncTasksIII(string p_strWorkGroup)
        {
            // Report-job creation on a timer: waits up to the base frequency or a Task3 signal,
            // creates jobs, and if any exist wakes report execution.
            StmtTasks l_stmtTasks = new StmtTasks();
            bool hazworkavailable = false;

            while (true)
            {
                shutdownStmtEventTask3[p_strWorkGroup].WaitOne(waitStmtForJobTaskIII);
                l_stmtTasks.CreateRptJobStmt(p_strWorkGroup, ref hazworkavailable);

                // hazworkavailable is changed only by CreateRptJobStmt through ref, and the loop
                // does not sleep here; its pace comes from the timed wait.
                if (hazworkavailable)
                {
                    shutdownStmtEventTask2[p_strWorkGroup].Set();
                }
            }


        }

        // 4 == method for demat imp report ================
        public static void StmtAsyncTasksIV(string p_strWorkGroup)
        {
            // Demat import report: the first pass runs at once, and later passes wait on Task4,
            // which the import loop sets, unless work remains.
            StmtTasks l_stmtTasks = new StmtTasks();
            bool l_aff = true;
            bool hazworkavailable = false;

            while (true)
            {
                if (!l_aff && !hazworkavailable)
                {
                    shutdownStmtEventTask4[p_strWorkGroup].WaitOne();
                }
                else
                {
                    l_aff = false;
                }

                l_stmtTasks.DematImpReportStmt(p_strWorkGroup, ref hazworkavailable);

                if (hazworkavailable)
                {
                    shutdownStmtEventTask4[p_strWorkGroup].Set();
                    Thread.Sleep(waitStmtForJobTaskIV);
                }
            }


        }

        //===

        // 0 ==== method for import intraday ======================
        public static void StmtIntradayTasks(string p_strWorkGroup)
        {
           
            // Intraday loop: runs ImpIntradayStmt immediately at start, then every
            // stmtintradayfrequency hours, or sooner when the workgroup's intraday event is set.
            StmtTasks stmtTask = new StmtTasks();
            
            while (true)
            {
                stmtTask.ImpIntradayStmt(p_strWorkGroup);

                
                    shutdownStmtEventTaskIntraday[p_strWorkGroup].WaitOne(waitStmtForIntraday);
                
            }
        }

        // 5 ==== method for delete stmt and report ======================
        public static void StmtAsyncTasksV(string p_strWorkGroup)
        {
            // Statement deletion: waits up to stmtdeletefrequency seconds or a Task5 signal,
            // passing all four static retention values on each pass.
            StmtTasks l_stmtTasks = new StmtTasks();
           
            while (true)
            {
               
                shutdownStmtEventTask5[p_strWorkGroup].WaitOne(waitStmtForJobTaskV);
                l_stmtTasks.DeleteStmtAndRpt(p_strWorkGroup, m_iStmtDeleteDays, m_iRptDeleteDays, m_iNtfDeleteDays, m_iStsDeleteDays);
                
                
            }
        }

        // 6 ==== method for notification ======================
        public static void StmtAsyncTasksVI(string p_strWorkGroup)
        {
            // Notification loop: waits up to the base frequency or a Task6 signal, then runs
            // ExecNotificationStmt.
            StmtTasks l_stmtTasks = new StmtTasks();

            while (true)
            {

                shutdownStmtEventTask6[p_strWorkGroup].WaitOne(waitStmtForJobTaskVI);
                l_stmtTasks.ExecNotificationStmt(p_strWorkGroup);


            }
        }

        // 7 ==== method for available file ======================
        public static void StmtAsyncTasksVII(string p_strWorkGroup)
        {
            // Available-file loop: waits up to the base frequency or a Task7 signal, then runs
            // ExecAvailableFileStmt.
            StmtTasks l_stmtTasks = new StmtTasks();

            while (true)
            {

                shutdownStmtEventTask7[p_strWorkGroup].WaitOne(waitStmtForJobTaskVII);
                l_stmtTasks.ExecAvailableFileStmt(p_strWorkGroup);
            }
        }


    }
}

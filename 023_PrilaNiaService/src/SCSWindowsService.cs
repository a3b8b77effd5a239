/*
 * Runs the common administration service either under the Windows service control manager or, when
 * started interactively with "noservice", as a console program. OnStart runs a security-header
 * script for each of five IIS sites and opens the data-link COM server, handing it to the static
 * XDLO class. It then reads the ApplicationSettings section, builds an https and an optional http
 * base address for seven WCF services, and opens a CORS-enabled host for each. After that it
 * starts the background loops, the optional Swagger host and the workgroup check. OnStop winds
 * this down: it exits XDLO, stops the authentication service, closes the COM server and the hosts,
 * and signals the loops. The loops are static methods that sleep on ManualResetEventSlim events,
 * using static intervals that OnStart assigns before it starts each thread.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceProcess;
using System.Configuration;
using System.Threading;
using System.IO;
using Microsoft.Win32;

namespace PrilaNia.Service
{
    /// <summary>
    /// The Windows service class; Main also constructs it directly for console mode.
    /// </summary>
    public class SCSWindowsService : ServiceBase
    {
        #region Constructor
        /// <summary>
        /// One WCF host per service class; index 0 of each host's base addresses is https and index
        /// 1, when present, is http. OnStart replaces them and OnStop closes them and sets them to
        /// null.
        /// </summary>
        public ServiceHost serviceHostRights = null;
        public ServiceHost serviceHostTransco = null;
        public ServiceHost serviceHostEnvironment = null;
        public ServiceHost serviceHostTraces = null;
        public ServiceHost serviceHostHome = null;
        public ServiceHost serviceHostSecurity = null;
        public ServiceHost serviceHostXDLO = null;
        /// <summary>
        /// Optional host for the Swagger description, created only when "swaggerhost" is
        /// configured.
        /// </summary>
        public ServiceHost serviceHostSwagger = null;

        /// <summary>
        /// Holds the background thread that OnStop signals and aborts.
        /// </summary>
        private Thread SyncProfileSiteWorkerThread;
        private Thread XDLORemoveClientSessionThread;
        /// <summary>
        /// Intervals are static because the static loop methods read them; OnStart must assign each
        /// one before it starts the thread that uses it.
        /// </summary>
        private static System.TimeSpan waitForWork;
        private static System.TimeSpan waitForXDLO;
        private static System.TimeSpan waitForWorkUmAudit;
        /// <summary>
        /// Retention passed to Tasks.UmAuditDelete; a value of zero or less disables the
        /// audit-delete loop.
        /// </summary>
        private static int m_iUmAuditDeleteDays;
        /// <summary>
        /// Shared by SyncProfileAndSite and XDLORemoveClientSession, so setting it ends both loops
        /// at their next wait.
        /// </summary>
        private static System.Threading.ManualResetEventSlim shutdownEvent = new System.Threading.ManualResetEventSlim(initialState: false);
        /// <summary>
        /// Separate event waited on by the UmAuditDelete loop.
        /// </summary>
        private static System.Threading.ManualResetEventSlim shutdownEventUmAudit = new System.Threading.ManualResetEventSlim(initialState: false);

        /// <summary>
        /// Created in OnStart and also stored in PrilaNia.XDLO.m_oComServer, so the WCF XDLO
        /// service works on this same instance.
        /// </summary>
        public XDLO_COM_SERVER.CXDLOCOMSERVER m_oComServer;

        /// <summary>
        /// ServiceBase takes this as the service name, and it must be set before ServiceBase.Run.
        /// </summary>
        public SCSWindowsService()
        {
            ServiceName = "Sage RALDEVIO Solutions Common Administration Service (SCPSServer)";
        }
        #endregion Constructor

        #region IsService
        /// <summary>
        /// This function checks if a service, given its name, exists on the local machine. 
        /// </summary>
        /// <param name="p_strServiceName">name of the service.</param>
        /// <returns>True if service exists, false otherwise.</returns>
        private static Boolean IsService(string p_strServiceName)
        {
            // Ordinal, case-sensitive match on the short service name; a differently cased name
            // reports false and the caller does nothing.
            // No service control manager to list (Mono): no such service.
            try { return System.ServiceProcess.ServiceController.GetServices().Any(serviceController => serviceController.ServiceName.Equals(p_strServiceName)); }
            catch (NotImplementedException) { return false; }
        }
        #endregion IsService

        #region StartService
        /// <summary>
        /// Starts the service passed in parameter if it is not already running.
        /// </summary>
        /// <param name="p_strServiceName">The name of the service to start.</param>
        private static void StartService(string p_strServiceName)
        {
            /// Start the service if it does not already start.
            try
            {
                // An unknown service name is ignored without a log entry.
                if (SCSWindowsService.IsService(p_strServiceName))
                {
                    ServiceController lServiceController = new ServiceController(p_strServiceName);

                    // Only a Stopped service is started; a service that is pending, paused or
                    // running is left alone.
                    if (lServiceController.Status == ServiceControllerStatus.Stopped)
                    {
                        lServiceController.Start();

                        // Waits up to three minutes; on timeout WaitForStatus throws, the general
                        // catch logs it, and Close/Dispose are skipped.
                        lServiceController.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 3, 0));
                    }

                    lServiceController.Close();
                    lServiceController.Dispose();
                }
            }
            catch (System.InvalidOperationException e)
            {
                // Failures go to the Application event log and are not rethrown, so the caller
                // carries on.
                using (EventLog myLog = new EventLog("Application"))
                {
                    myLog.Source = "Application";
                    myLog.WriteEntry("Error Starting Service [" + p_strServiceName + "] : [" + e.Message + "]", EventLogEntryType.Error);
                }
            }
            catch (System.Exception e)
            {
                // Same entry as above for any other exception, such as the wait timeout.
                using (EventLog myLog = new EventLog("Application"))
                {
                    myLog.Source = "Application";
                    myLog.WriteEntry("Error Starting Service [" + p_strServiceName + "] : [" + e.Message + "]", EventLogEntryType.Error);
                }
            }
        }
        #endregion StartService

        #region Main

        /// <summary>
        /// メインメソッド
        /// </summary>
        /// <param name="args">引数</param>
        public static void Main(string[] args)
        {
            // Before anything reads the settings: Mono's System.Web must not replace the program's
            // configuration system later (see KeepConfigurationSystem).
            CorsEnabledService.CorsEnabledServiceHost.KeepConfigurationSystem();
            // A single instance serves both modes.
            SCSWindowsService SCSService = new SCSWindowsService();
            string strNoService = "";

            // Only the first argument selects console mode.
            if (args.Length >= 1)
            {
                strNoService = args[0];
            }

            // Console mode needs both an interactive session and "noservice" (case-insensitive);
            // otherwise control passes to the service control manager.
            if (System.Environment.UserInteractive && String.Compare(strNoService, "noservice", true) == 0)
            {
                // Main's arguments, "noservice" included, go to OnStart, so args.Length is at
                // least 1 there and the authentication service is not started; "/debug" may follow
                // as a later argument.
                SCSService.OnStart(args);
                Console.WriteLine("Your are starting SCPS Service ...");
                Console.WriteLine("Press any key to stop program");
                // Blocks until console input arrives, then stops the service in the same process.
                Console.Read();
                SCSService.OnStop();
            }
            else
            {
                // Blocks while the service runs; the control manager calls OnStart with its own
                // start parameters and OnStop on stop.
                ServiceBase.Run(SCSService);
            }
        }
        #endregion 

        #region OnStart
        /// <summary>
        /// Runs SetupSecurityHeaders.vbs through cscript for one IIS application path, from the
        /// Tasks folder under the install path read from the registry. Any failure, including a
        /// missing key or value, is logged and OnStart continues.
        /// </summary>
        private void m_SecutityHeader(string p_strSite)
        {
            try
            {
                string m_strDirectory = "";

                // Read-only open under HKLM; when the key or value is missing, the path stays
                // empty or becomes null.
                RegistryKey m_oRegistryRoot = Registry.LocalMachine.OpenSubKey("SOFTWARE\\RALDEVIO\\Common");
                if (m_oRegistryRoot != null)
                {
                    m_strDirectory = (string)m_oRegistryRoot.GetValue("INSTALLPATH");
                    m_oRegistryRoot.Close();
                }

                // Adds a trailing backslash when needed; an empty or null path throws here, and
                // the catch logs it, so no script runs.
                if (String.Compare(m_strDirectory.Substring(m_strDirectory.Length - 1, 1), @"\") != 0)
                {
                    m_strDirectory = m_strDirectory + "\\";
                }
                m_strDirectory = m_strDirectory + "\\Tasks";

                // When the script is missing, the method does nothing.
                if (System.IO.File.Exists(m_strDirectory + "\\SetupSecurityHeaders.vbs"))
                {
                    System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();
                    psi.WorkingDirectory = m_strDirectory;
                    // The site path is quoted because names such as "Default Web Site/SCAS"
                    // contain spaces.
                    psi.Arguments = "SetupSecurityHeaders.vbs /SITE:\"" + p_strSite + "\"";
                    psi.FileName = "cscript.exe";

                    // Waits for the script to finish, so OnStart is held up for each of the five
                    // sites in turn.
                    System.Diagnostics.Process.Start(psi).WaitForExit();
                }
            }
            catch (System.Exception e)
            {
                // Logged under the "ERROR OnStart SCPS" prefix although the method runs only for
                // one site.
                using (EventLog myLog = new EventLog("Application"))
                {
                    myLog.Source = "Application";
                    myLog.WriteEntry("ERROR OnStart SCPS : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + " " + (e.InnerException != null ? e.InnerException.Message : "") + "], StackTrace = [" + e.StackTrace + "]", EventLogEntryType.Error);
                }
            }
        }

        /// <summary>
        /// Stores the workgroup under HKLM\SOFTWARE\RALDEVIO\BCP\Setting. A blank config value falls
        /// back to the value already in the registry, then to the one the XDLO component reports.
        /// </summary>
        private void checkComSignWorkgroup(string ComSignWorkgroup)
        {
            try
            {
                string strWorkGroup = ComSignWorkgroup;

                // Only a blank or whitespace config value triggers the fallbacks.
                if (String.IsNullOrWhiteSpace(strWorkGroup))
                {
                    // Registry.GetValue yields null when the key or value is absent, and "as
                    // string" yields null for a non-string value; either way the XDLO component is
                    // asked.
                    strWorkGroup = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\RALDEVIO\\BCP\\Setting", "Workgroup", null) as string ?? PrilaNia.XDLO.GetFrpcomsignWorkgroup();
                }

                // When every source is blank, nothing is written.
                if (!String.IsNullOrWhiteSpace(strWorkGroup))
                {
                    if (PrilaNia.XDLO.Debug)
                    {
                        Console.WriteLine("FRPCOMSIN WorkGroup found [" + strWorkGroup + "]");
                    }

                    string strKey = @"SOFTWARE\RALDEVIO\BCP\Setting";
                    // Opened for writing; if the key does not exist, nothing is created and the
                    // value is not stored.
                    RegistryKey regKey = Registry.LocalMachine.OpenSubKey(strKey, true);
                    if (regKey != null)
                    {
                        regKey.SetValue("Workgroup", strWorkGroup);
                        regKey.Close();
                        regKey.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                using (EventLog myLog = new EventLog("Application"))
                {
                    myLog.Source = "Application";
                    myLog.WriteEntry("ERROR checkComSignWorkgroup SCPS : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + " " + (e.InnerException != null ? e.InnerException.Message : "") + "], StackTrace = [" + e.StackTrace + "]", EventLogEntryType.Error);
                }
            }
        }

        /// <summary>
        /// サービス開始時に発生するイベント
        /// </summary>
        /// <param name="args">引数リスト</param>
        protected override void OnStart(string[] args)
        {
            #region Security Header
            // Runs before the COM server or any host opens, once per IIS application path.
            m_SecutityHeader("Default Web Site/SCAS");
            m_SecutityHeader("Default Web Site/SCPS");
            m_SecutityHeader("Default Web Site/WIDGETS");
            m_SecutityHeader("Default Web Site/RALDEVIOEbanking");
            m_SecutityHeader("Default Web Site/RALDEVIOSolutionServices");
            #endregion
            #region OpenXDLO
            // The data-link server object (a COM class created by CLSID on Windows); a failure here,
            // outside the try, aborts OnStart.
            m_oComServer = new XDLO_COM_SERVER.CXDLOCOMSERVER();
            try
            {
                m_oComServer.Open();
            }
            catch (System.Exception e)
            {
                using (EventLog myLog = new EventLog("Application"))
                {
                    myLog.Source = "Application";
                    myLog.WriteEntry("ERROR OnStart SCPS : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + " " + (e.InnerException != null ? e.InnerException.Message : "") + "], StackTrace = [" + e.StackTrace + "]", EventLogEntryType.Error);
                }
            }
            // From here on, XDLO calls go through this instance.
            PrilaNia.XDLO.m_oComServer = m_oComServer;
            #endregion OpenXDLO
            #region Commande line
            // Options may appear in any position and are compared case-insensitively.
            for (int i = 0; i < args.Length; i++)
            {
                if (String.Compare(args[i], "/debug", true) == 0)
                {
                    // "/debug" switches on console diagnostics in each service class and in Tasks.
                    Rights.Debug = true;
                    Transco.Debug = true;
                    Environment.Debug = true;
                    Traces.Debug = true;
                    Home.Debug = true;
                    Security.Debug = true;
                    PrilaNia.XDLO.Debug = true;
                    Tasks.Debug = true;
                }

                if (String.Compare(args[i], "/verbose", true) == 0)
                {
                    PrilaNia.XDLO.Verbose = true;
                }
            }
            #endregion Commande line

            #region ServiceHost
            // Closes hosts left by an earlier OnStart on this instance before new ones replace
            // them.
            if (serviceHostRights != null) { serviceHostRights.Close(); }
            if (serviceHostTransco != null) { serviceHostTransco.Close(); }
            if (serviceHostEnvironment != null) { serviceHostEnvironment.Close(); }
            if (serviceHostTraces != null) { serviceHostTraces.Close(); }
            if (serviceHostHome != null) { serviceHostHome.Close(); }
            if (serviceHostSecurity != null) { serviceHostSecurity.Close(); }
            if (serviceHostXDLO != null) { serviceHostXDLO.Close(); }
            #endregion

            /// 
            /// https : serviceHost[0]
            /// http : serviceHost[1]
            /// 
            System.Collections.Specialized.NameValueCollection appSetting = (System.Collections.Specialized.NameValueCollection)ConfigurationManager.GetSection("ApplicationSettings");
            // Every key read with ToString must be present in ApplicationSettings; a missing one
            // throws and aborts OnStart. Flags are enabled only by the exact string "YES".
            CorsEnabledService.CorsEnabledServiceHost.HelpEnabled = appSetting["helpEnabled"].ToString() == "YES";

            Home.ShowFriendlyMessage = appSetting["showfriendlymessage"].ToString() == "YES";
            string m_strHttpServiceHost = appSetting["httpservicehost"].ToString();
            string m_strHttpsServiceHost = appSetting["httpsservicehost"].ToString();

            // The https address is always built (index 0); a blank "httpservicehost" leaves one
            // slot per array.
            int iNumberServiceHostToCreate = String.IsNullOrWhiteSpace(m_strHttpServiceHost) ? 1 : 2;
            Uri[] m_uRightBaseAddress = new Uri[iNumberServiceHostToCreate];
            Uri[] m_uTranscoBaseAddress = new Uri[iNumberServiceHostToCreate];
            Uri[] m_uEnvironmentBaseAddress = new Uri[iNumberServiceHostToCreate];
            Uri[] m_uTraceBaseAddress = new Uri[iNumberServiceHostToCreate];
            Uri[] m_uProfileBaseAddress = new Uri[iNumberServiceHostToCreate];
            Uri[] m_uSecurityBaseAddress = new Uri[iNumberServiceHostToCreate];
            Uri[] m_uXDLOBaseAddress = new Uri[iNumberServiceHostToCreate];

            // Substituted for "*" so a single config value fits any machine.
            string strHostName = Dns.GetHostName();
            /// Service over https URL
            if (m_strHttpsServiceHost.Contains("*"))
            {
                m_uRightBaseAddress[0] = new Uri(m_strHttpsServiceHost.Replace("*", strHostName) + "/Rights");
                m_uTranscoBaseAddress[0] = new Uri(m_strHttpsServiceHost.Replace("*", strHostName) + "/Transco");
                m_uEnvironmentBaseAddress[0] = new Uri(m_strHttpsServiceHost.Replace("*", strHostName) + "/Environment");
                m_uTraceBaseAddress[0] = new Uri(m_strHttpsServiceHost.Replace("*", strHostName) + "/Traces");
                m_uProfileBaseAddress[0] = new Uri(m_strHttpsServiceHost.Replace("*", strHostName) + "/SCPSHome");
                m_uSecurityBaseAddress[0] = new Uri(m_strHttpsServiceHost.Replace("*", strHostName) + "/Security");
                m_uXDLOBaseAddress[0] = new Uri(m_strHttpsServiceHost.Replace("*", strHostName) + "/XDLO");
            }
            else
            {
                m_uRightBaseAddress[0] = new Uri(m_strHttpsServiceHost + "/Rights");
                m_uTranscoBaseAddress[0] = new Uri(m_strHttpsServiceHost + "/Transco");
                m_uEnvironmentBaseAddress[0] = new Uri(m_strHttpsServiceHost + "/Environment");
                m_uTraceBaseAddress[0] = new Uri(m_strHttpsServiceHost + "/Traces");
                m_uProfileBaseAddress[0] = new Uri(m_strHttpsServiceHost + "/SCPSHome");
                m_uSecurityBaseAddress[0] = new Uri(m_strHttpsServiceHost + "/Security");
                m_uXDLOBaseAddress[0] = new Uri(m_strHttpsServiceHost + "/XDLO");
            }
            // Writes each https endpoint to the console and to trace listeners.
            Console.WriteLine("SCPS End Point :" + m_uRightBaseAddress[0]);
            System.Diagnostics.Trace.TraceInformation("SCPS End Point :" + m_uRightBaseAddress[0]);
            Console.WriteLine("SCPS End Point :" + m_uTranscoBaseAddress[0]);
            System.Diagnostics.Trace.TraceInformation("SCPS End Point :" + m_uTranscoBaseAddress[0]);
            Console.WriteLine("SCPS End Point :" + m_uEnvironmentBaseAddress[0]);
            System.Diagnostics.Trace.TraceInformation("SCPS End Point :" + m_uEnvironmentBaseAddress[0]);
            Console.WriteLine("SCPS End Point :" + m_uTraceBaseAddress[0]);
            System.Diagnostics.Trace.TraceInformation("SCPS End Point :" + m_uTraceBaseAddress[0]);
            Console.WriteLine("SCPS End Point :" + m_uProfileBaseAddress[0]);
            System.Diagnostics.Trace.TraceInformation("SCPS End Point :" + m_uProfileBaseAddress[0]);
            Console.WriteLine("SCPS End Point :" + m_uSecurityBaseAddress[0]);
            System.Diagnostics.Trace.TraceInformation("SCPS End Point :" + m_uSecurityBaseAddress[0]);
            Console.WriteLine("SCPS End Point :" + m_uXDLOBaseAddress[0]);
            System.Diagnostics.Trace.TraceInformation("SCPS End Point :" + m_uXDLOBaseAddress[0]);
            System.Diagnostics.Trace.Flush();

            /// Service over http URL
            if (String.IsNullOrWhiteSpace(m_strHttpServiceHost))
            {
                // With no http binding, the arrays hold only the https address.
                Console.WriteLine("SCPS End Point : no http binding");
                System.Diagnostics.Trace.TraceInformation("SCPS End Point : no http binding");
                System.Diagnostics.Trace.Flush();
            }
            else
            {
                // Same host substitution as for https, stored in index 1.
                if (m_strHttpServiceHost.Contains("*"))
                {
                    m_uRightBaseAddress[1] = new Uri(m_strHttpServiceHost.Replace("*", strHostName) + "/Rights");
                    m_uTranscoBaseAddress[1] = new Uri(m_strHttpServiceHost.Replace("*", strHostName) + "/Transco");
                    m_uEnvironmentBaseAddress[1] = new Uri(m_strHttpServiceHost.Replace("*", strHostName) + "/Environment");
                    m_uTraceBaseAddress[1] = new Uri(m_strHttpServiceHost.Replace("*", strHostName) + "/Traces");
                    m_uProfileBaseAddress[1] = new Uri(m_strHttpServiceHost.Replace("*", strHostName) + "/SCPSHome");
                    m_uSecurityBaseAddress[1] = new Uri(m_strHttpServiceHost.Replace("*", strHostName) + "/Security");
                    m_uXDLOBaseAddress[1] = new Uri(m_strHttpServiceHost.Replace("*", strHostName) + "/XDLO");
                }
                else
                {
                    m_uRightBaseAddress[1] = new Uri(m_strHttpServiceHost + "/Rights");
                    m_uTranscoBaseAddress[1] = new Uri(m_strHttpServiceHost + "/Transco");
                    m_uEnvironmentBaseAddress[1] = new Uri(m_strHttpServiceHost + "/Environment");
                    m_uTraceBaseAddress[1] = new Uri(m_strHttpServiceHost + "/Traces");
                    m_uProfileBaseAddress[1] = new Uri(m_strHttpServiceHost + "/SCPSHome");
                    m_uSecurityBaseAddress[1] = new Uri(m_strHttpServiceHost + "/Security");
                    m_uXDLOBaseAddress[1] = new Uri(m_strHttpServiceHost + "/XDLO");
                }
                Console.WriteLine("SCPS End Point :" + m_uRightBaseAddress[1]);
                System.Diagnostics.Trace.TraceInformation("SCPS End Point :" + m_uRightBaseAddress[1]);
                Console.WriteLine("SCPS End Point :" + m_uTranscoBaseAddress[1]);
                System.Diagnostics.Trace.TraceInformation("SCPS End Point :" + m_uTranscoBaseAddress[1]);
                Console.WriteLine("SCPS End Point :" + m_uEnvironmentBaseAddress[1]);
                System.Diagnostics.Trace.TraceInformation("SCPS End Point :" + m_uEnvironmentBaseAddress[1]);
                Console.WriteLine("SCPS End Point :" + m_uTraceBaseAddress[1]);
                System.Diagnostics.Trace.TraceInformation("SCPS End Point :" + m_uTraceBaseAddress[1]);
                Console.WriteLine("SCPS End Point :" + m_uProfileBaseAddress[1]);
                System.Diagnostics.Trace.TraceInformation("SCPS End Point :" + m_uProfileBaseAddress[1]);
                Console.WriteLine("SCPS End Point :" + m_uSecurityBaseAddress[1]);
                System.Diagnostics.Trace.TraceInformation("SCPS End Point :" + m_uSecurityBaseAddress[1]);
                Console.WriteLine("SCPS End Point :" + m_uXDLOBaseAddress[1]);
                System.Diagnostics.Trace.TraceInformation("SCPS End Point :" + m_uXDLOBaseAddress[1]);
                System.Diagnostics.Trace.Flush();
            }

            // The exception setting has no default and is passed to Tasks as read.
            string m_strSyncProfileSiteUser = appSetting["syncprofilesiteuser"].ToString();
            string m_strSyncProfileSiteFrequency = appSetting["syncprofilesitefrequency"].ToString();
            string m_strSyncProfileSiteException = appSetting["syncprofilesiteexception"].ToString();

            if (String.IsNullOrWhiteSpace(m_strSyncProfileSiteUser))
            {
                // Default account name used for the profile/site synchronisation.
                m_strSyncProfileSiteUser = "RALDEVIO";
            }
            if (String.IsNullOrWhiteSpace(m_strSyncProfileSiteFrequency))
            {
                // Seconds; 0 or less disables the sync loop.
                m_strSyncProfileSiteFrequency = "3600"; /// 1 hour by default
            }

            string m_strUmAuditUser = appSetting["umaudituser"].ToString();
            string m_strUmAuditException = appSetting["umauditexception"].ToString();
            // Must be an integer string; int.Parse throws on blank or non-numeric text.
            m_iUmAuditDeleteDays = int.Parse(appSetting["umauditdeletedays"].ToString());
            string m_strUmAuditFrequency = appSetting["umauditfrequency"].ToString();

            if (String.IsNullOrWhiteSpace(m_strUmAuditUser))
            {
                m_strUmAuditUser = "RALDEVIO";
            }
            if (String.IsNullOrWhiteSpace(m_strUmAuditFrequency))
            {
                m_strUmAuditFrequency = "3600"; /// 1 hour by default
            }

            // Seconds, used both as the client-session timeout and as the cleanup interval.
            string m_strXDLOClientSessionTimeOut = appSetting["xdloclientsessiontimeout"].ToString();
            if (String.IsNullOrWhiteSpace(m_strXDLOClientSessionTimeOut))
            {
                m_strXDLOClientSessionTimeOut = "60";
            }
            // Must parse as an integer; the same text is parsed again at 461.
            PrilaNia.XDLO.ClientSessionTimeout = int.Parse(m_strXDLOClientSessionTimeOut);

            // Each service class gets its own host over the same one or two addresses built above.
            serviceHostRights = new CorsEnabledService.CorsEnabledServiceHost(typeof(Rights), m_uRightBaseAddress);
            serviceHostTransco = new CorsEnabledService.CorsEnabledServiceHost(typeof(Transco), m_uTranscoBaseAddress);
            serviceHostEnvironment = new CorsEnabledService.CorsEnabledServiceHost(typeof(Environment), m_uEnvironmentBaseAddress);
            serviceHostTraces = new CorsEnabledService.CorsEnabledServiceHost(typeof(Traces), m_uTraceBaseAddress);
            serviceHostHome = new CorsEnabledService.CorsEnabledServiceHost(typeof(Home), m_uProfileBaseAddress);
            serviceHostSecurity = new CorsEnabledService.CorsEnabledServiceHost(typeof(Security), m_uSecurityBaseAddress);
            serviceHostXDLO = new CorsEnabledService.CorsEnabledServiceHost(typeof(PrilaNia.XDLO), m_uXDLOBaseAddress);

            // Opened one by one; an exception from Open leaves OnStart, so the threads below do
            // not start.
            serviceHostRights.Open();
            serviceHostTransco.Open();
            serviceHostEnvironment.Open();
            serviceHostTraces.Open();
            serviceHostHome.Open();
            serviceHostSecurity.Open();
            serviceHostXDLO.Open();

            // Frequency must be an integer string.
            if (int.Parse(m_strSyncProfileSiteFrequency) > 0)
            {
                // Days, hours, minutes, seconds, ms; 3600 seconds normalises to one hour.
                waitForWork = new System.TimeSpan(0, 0, 0, int.Parse(m_strSyncProfileSiteFrequency), 0);
                /// global to SCPSServer/Tasks
                Tasks.SyncProfileSiteUser = m_strSyncProfileSiteUser;
                // Static Tasks settings read by the sync task on the worker thread.
                Tasks.SyncProfileSiteException = m_strSyncProfileSiteException;

                // Background threads do not keep the process alive after the foreground work ends.
                SyncProfileSiteWorkerThread = new System.Threading.Thread(() => SyncProfileAndSite());
                SyncProfileSiteWorkerThread.IsBackground = true;
                SyncProfileSiteWorkerThread.Start();
            }

            // Gated by the retention days, not by the frequency.
            if (m_iUmAuditDeleteDays > 0)
            {
                // Interval in seconds, as for the sync loop; 3600 gives one hour.
                waitForWorkUmAudit = new System.TimeSpan(0, 0, 0, int.Parse(m_strUmAuditFrequency), 0);
                /// global to SCPSServer/Tasks
                Tasks.UmAuditAsyncUser = m_strUmAuditUser;
                Tasks.UmAuditAsyncException = m_strUmAuditException;

                // Runs UmAuditDelete, which waits on shutdownEventUmAudit.
                SyncProfileSiteWorkerThread = new System.Threading.Thread(() => UmAuditDelete());
                SyncProfileSiteWorkerThread.IsBackground = true;
                SyncProfileSiteWorkerThread.Start();
            }

            // Example: the default "60" wakes the cleanup loop once a minute.
            waitForXDLO = new System.TimeSpan(0, 0, 0, int.Parse(m_strXDLOClientSessionTimeOut), 0);
            // Always started, whatever the other settings.
            XDLORemoveClientSessionThread = new System.Threading.Thread(() => XDLORemoveClientSession());
            XDLORemoveClientSessionThread.IsBackground = true;
            XDLORemoveClientSessionThread.Start();

            #region Swagger
            // Closes a Swagger host left by an earlier OnStart.
            if (serviceHostSwagger != null) { serviceHostSwagger.Close(); }
            string m_strSwaggerHost = appSetting["swaggerhost"].ToString();
            if (!string.IsNullOrEmpty(m_strSwaggerHost))
            {
                // The description is served under "/api-docs" of the configured host.
                Uri[] swvcAddress = { new Uri(m_strSwaggerHost + "/api-docs") };
                serviceHostSwagger = new CorsEnabledService.CorsEnabledServiceHost(typeof(SwaggerWcf.SwaggerWcfEndpoint), swvcAddress);
                serviceHostSwagger.Open();
            }
            #endregion Swagger
            // Runs after the COM server is shared and all hosts are open.
            PrilaNia.XDLO.CheckXDLO();

            #region FRPCOMSIN WorkGroup
            string m_strFrpcomsignWorkGroup = appSetting["frpcomsignworkgroup"].ToString();
            // A blank value uses the registry or XDLO fallbacks inside the method.
            checkComSignWorkgroup(m_strFrpcomsignWorkGroup);
            #endregion

            /// Skip starting Auth service is started from IIS
            if (args.Length == 0)
            {
                // Only when no start parameters were given; console mode always passes at least
                // "noservice".
                StartService("Sage RALDEVIO Solutions Common Authentication Service (SCASServer)");
            }
        }
        #endregion

        #region OnStop
        /// <summary>
        /// SCS Service stop
        /// </summary>
        protected override void OnStop()
        {
            try
            {
                // Any error while exiting XDLO is ignored so the rest of the shutdown still runs.
                PrilaNia.XDLO.ExitXDLO();
            }
            catch (System.Exception)
            {
            }

            // The authentication service is stopped only if it exists and is running.
            if (IsService("Sage RALDEVIO Solutions Common Authentication Service (SCASServer)"))
            {
                using (ServiceController service = new ServiceController("Sage RALDEVIO Solutions Common Authentication Service (SCASServer)"))
                {
                    if (service.Status == ServiceControllerStatus.Running)
                    {
                        // Asks the control manager to stop it, then waits below.
                        service.Stop();
                        try
                        {
                            // Waits five seconds. A timeout from WaitForStatus is caught, so the
                            // status check and the kill below still run.
                            try { service.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 5)); } catch (System.ServiceProcess.TimeoutException) { }
                            /// Check if service is effectively stopped and kill process if needed
                            if (service.Status != ServiceControllerStatus.Stopped)
                            {
                                // WMI lookup of the service's process by name through
                                // Win32_Service.
                                System.Management.ManagementObject mo = new System.Management.ManagementObject("Win32_service.Name='" + service.ServiceName + "'");
                                // WMI returns ProcessId as a boxed uint, so it is unboxed as uint
                                // before conversion to int.
                                Process pr = Process.GetProcessById((int)(uint)mo.GetPropertyValue("ProcessId"));
                                pr.Kill();
                            }
                        }
                        catch (System.Exception)
                        {
                        }
                        // Reached only on the Running path; the using block disposes the
                        // controller in every case.
                        service.Close();
                    }
                }
            }

            // Closes the COM server last, after XDLO and the authentication service.
            if (m_oComServer != null)
            {
                m_oComServer.Close();
            }

            // Each host is closed and cleared so a later OnStart starts from null.
            if (serviceHostRights != null) { serviceHostRights.Close(); serviceHostRights = null; }
            if (serviceHostTransco != null) { serviceHostTransco.Close(); serviceHostTransco = null; }
            if (serviceHostEnvironment != null) { serviceHostEnvironment.Close(); serviceHostEnvironment = null; }
            if (serviceHostTraces != null) { serviceHostTraces.Close(); serviceHostTraces = null; }
            if (serviceHostHome != null) { serviceHostHome.Close(); serviceHostHome = null; }
            if (serviceHostSecurity != null) { serviceHostSecurity.Close(); serviceHostSecurity = null; }
            if (serviceHostXDLO != null) { serviceHostXDLO.Close(); serviceHostXDLO = null; }
            if (serviceHostSwagger != null) { serviceHostSwagger.Close(); serviceHostSwagger = null; }

            if (SyncProfileSiteWorkerThread != null)
            {
                // Wakes every waiter on the shared event at once, ending both the sync and the
                // XDLO cleanup loops.
                shutdownEvent.Set();
                // Abort ends the thread stored in the field if it is still inside a task call.
                SyncProfileSiteWorkerThread.Abort();
                SyncProfileSiteWorkerThread = null;
            }
        }
        #endregion

        /// <summary>
        /// Body of the sync thread; it runs on the interval until shutdownEvent is set.
        /// </summary>
        public static void SyncProfileAndSite()
        {
            Tasks oTasks = new Tasks();

            while (true)
            {
                // Waits first, so the first sync happens one interval after start; Wait returns
                // early once the event is set.
                shutdownEvent.Wait(waitForWork);
                if (shutdownEvent.IsSet)
                {
                    return;
                }
                // One Tasks instance is reused for every run of the loop.
                oTasks.SyncProfileAndSite();
            }
        }

        /// <summary>
        /// Body of the audit-delete thread; same pattern, on its own event and interval.
        /// </summary>
        public static void UmAuditDelete()
        {
            Tasks oTasks = new Tasks();

            while (true)
            {
                // Returns on timeout or when shutdownEventUmAudit is set.
                shutdownEventUmAudit.Wait(waitForWorkUmAudit);
                if (shutdownEventUmAudit.IsSet)
                {
                    return;
                }
                // An exception from the task is logged and the loop waits for the next run.
                try
                {
                    // The retention in days read in OnStart is passed on each run.
                    oTasks.UmAuditDelete(m_iUmAuditDeleteDays);
                }
                catch (System.Exception e)
                {
                    using (EventLog myLog = new EventLog("Application"))
                    {
                        myLog.Source = "Application";
                        myLog.WriteEntry("ERROR UmAuditDelete SCPS : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + " " + (e.InnerException != null ? e.InnerException.Message : "") + "], StackTrace = [" + e.StackTrace + "]", EventLogEntryType.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Body of the XDLO cleanup thread; it shares shutdownEvent with the sync loop.
        /// </summary>
        public static void XDLORemoveClientSession()
        {
            while (true)
            {
                // Interval equals the client-session timeout, so 60 seconds gives one pass a
                // minute.
                shutdownEvent.Wait(waitForXDLO);
                if (shutdownEvent.IsSet)
                {
                    return;
                }
                // Removal of client sessions is handled by XDLO.
                PrilaNia.XDLO.RemoveClientSession();
            }
        }
    }
}

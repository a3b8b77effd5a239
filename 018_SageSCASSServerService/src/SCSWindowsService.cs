/*
 * Hosts the authentication web endpoints either as a Windows service or, on request, as a console
 * program. Main picks the mode. OnStart reads the ApplicationSettings section into static members
 * of Auth, builds one HTTPS base address and an optional HTTP one, derives a matching AuthNT
 * address from each, and opens two WCF hosts plus an optional Swagger host. When OnStart gets no
 * arguments, it then starts a fixed list of companion services and any service whose name has a
 * given prefix. OnStop closes the hosts, then stops those companion services and kills any whose
 * process has not stopped within five seconds.
 */
using System;
using System.Collections;
using System.Configuration;
using System.ServiceModel;
using System.Diagnostics;
using System.ServiceProcess;
using System.Net;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;


using Sage.SCASServer;
using System.Management;


namespace Sage.SCASSServer.Service
{
    /// <summary>
    /// The three host fields are the only instance state. OnStart closes and replaces them, and
    /// OnStop closes them and sets them to null, so the two methods can alternate.
    /// </summary>
    public class SCSWindowsService : ServiceBase
    {
        /// <summary>
        /// Host for Auth on the HTTPS address and, if configured, the HTTP address; it stays null
        /// until the first OnStart.
        /// </summary>
        public ServiceHost serviceHostAuth;
        public ServiceHost serviceHostAuthNT;
        public ServiceHost serviceHostSwagger;

        /// <summary>
        /// ServiceBase uses ServiceName to identify the service to the service control manager, so
        /// it has to match the installed name.
        /// </summary>
        public SCSWindowsService()
        {
            this.ServiceName = "Sage XRT Solutions Common Authentication Service (SCASServer)";
        }
        /// <summary>
        /// Uses an exact, case-sensitive match against every installed service name. Callers check
        /// this before building a ServiceController, because reading Status for an unknown name
        /// throws InvalidOperationException.
        /// </summary>
        private static bool IsService(string p_strServiceName)
        {
            // No service control manager to list (Mono): no such service.
            try { return ServiceController.GetServices().Any(serviceController => serviceController.ServiceName.Equals(p_strServiceName)); }
            catch (NotImplementedException) { return false; }
        }

        /// <summary>
        /// Returns every installed service whose name starts with the given text, using a
        /// case-sensitive prefix test, in the order the system lists them. It returns an empty
        /// array when nothing matches.
        /// </summary>
        private static string[] ContainService(string p_strServiceName)
        {

            ServiceController[] scServices;
            // No service control manager to list (Mono): no such service.
            try { scServices = ServiceController.GetServices(); }
            catch (NotImplementedException) { scServices = new ServiceController[0]; }
            List<String> lstsc = new List<string>();
            for (int i = 0; i < scServices.Length; i++)
            {
                if (scServices[i].ServiceName.StartsWith(p_strServiceName))
                {
                    lstsc.Add(scServices[i].ServiceName);
                }
            }
            return lstsc.ToArray();
        }
        /// <summary>
        /// Starts one service by name and never throws. Any failure is written to the Application
        /// event log, so a caller that loops over several services goes on to the next one.
        /// </summary>
        private static void StartService(string p_strServiceName)
        {
            try
            {
                // A name that is not installed is skipped without logging anything.
                if (IsService(p_strServiceName))
                {
                    using (ServiceController sc = new ServiceController(p_strServiceName))
                    {
                        // Only a Stopped service is started; a service that is already running or
                        // in a pending state is left alone.
                        if (sc.Status == ServiceControllerStatus.Stopped)
                        {
                            sc.Start();
                            // Blocks for up to three minutes, so starting the services one after
                            // another can delay the end of OnStart by that much per service.
                            sc.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 3, 0));
                        }
                        sc.Close();
                        sc.Dispose();
                    }
                }
            }
            catch (System.InvalidOperationException ioex)
            {
                // An InvalidOperationException, or a timeout from WaitForStatus, ends up here and
                // is logged with the service name and message.
                using (EventLog eventLog = new EventLog("Application"))
                {
                    eventLog.Source = "Application";
                    eventLog.WriteEntry("Error Starting Service [" + p_strServiceName + "] : [" + ioex.Message + "]", EventLogEntryType.Error);
                }
            }
            catch (System.Exception ex)
            {
                using (EventLog eventLog = new EventLog("Application"))
                {
                    eventLog.Source = "Application";
                    eventLog.WriteEntry("Error Starting Service [" + p_strServiceName + "] : [" + ex.Message + "]", EventLogEntryType.Error);
                }
            }
        }

        // The main entry point for the process
        public static void Main(string[] args)
        {
            // Before anything reads the settings: Mono's System.Web must not replace the program's
            // configuration system later (see KeepConfigurationSystem).
            CorsEnabledService.CorsEnabledServiceHost.KeepConfigurationSystem();
            // The same instance serves both modes; in console mode, OnStart and OnStop are called
            // directly instead of through the service control manager.
            SCSWindowsService service = new SCSWindowsService();

            //Debug mode for VS by using argument  
            string consoleMode = "";
            // The whole argument array is passed on to OnStart. Because console mode always has at
            // least one argument, OnStart never starts the companion services in that mode.
            if (args.Length >= 1)
            {
                consoleMode = args[0];
            }

            // Check run as Console or Windows Service
            // By using "UserInteractive" this can determine whether it runs as a Console application 
            if (Environment.UserInteractive && string.Compare(consoleMode, "noservice", true) == 0)
            {
                //Start 
                service.OnStart(args);
                // Wait for stop signal  
                Console.WriteLine("Your are starting SCAS Service ...");
                // Typing a line of input in the console is what stops the program, through the
                // OnStop call below.
                Console.WriteLine("Press any key to stop program");
                Console.Read();
                service.OnStop();
            }
            else
            {
                // Launch it as service  
                Trace.TraceInformation("Your are starting SCAS Service.");
                // ServiceBase.Run blocks while the process serves as a service, so the following
                // trace is written only after Run returns.
                Run(service);

                Trace.TraceInformation("SCAS service started.");
                Trace.Flush();
            }
        }

        /// <summary>
        /// Every setting read here comes from the ApplicationSettings section. A value that does
        /// not parse as a number, or a malformed urlsamltoken entry, throws and ends the start
        /// before the hosts are opened.
        /// </summary>
        protected override void OnStart(string[] args)
        {

            // Debug mode by using /debug to open debug level
            String debug = ""; 
            // Debug is turned on only with exactly two arguments, the second being /debug in any
            // letter case; for example, "noservice /debug" in console mode.
            if (args.Length == 2)
            {
                debug = args[1];
            }

            if (string.Compare(debug, "/debug", true) == 0)
            {
                Auth.Debug = true;
            }
            // Load configuration from file http://msdn.microsoft.com/en-us/library/sf7819h5(v=vs.80).aspx
            // Reload : restartservices
            if (serviceHostAuth != null)
            {
                // OnStart can run again on an instance that already has hosts, so old hosts are
                // closed before new ones are built on the same addresses.
                serviceHostAuth.Close();
            }

            if (serviceHostAuthNT != null)
            {
                serviceHostAuthNT.Close();
            }
            // The section is read as name/value pairs; the keys below are looked up by exact name.
            var appSettings = (NameValueCollection)ConfigurationManager.GetSection("ApplicationSettings");

            // Help is on only for the exact upper-case value YES; any other text turns it off. It
            // is set before the hosts are constructed.
            CorsEnabledService.CorsEnabledServiceHost.HelpEnabled = appSettings["helpEnabled"].ToString() == "YES";

            if (!string.IsNullOrWhiteSpace(appSettings["websitehostdefault"]))
            {
                String[] arrWebsitehostdefaults = appSettings["websitehostdefault"].Split(',');
                String strTitle = "";
                String strHost = "";
                for (int i = 0; i < arrWebsitehostdefaults.Length; i++)
                {
                    int idx = arrWebsitehostdefaults[i].IndexOf(':');
                    if (idx != -1)
                    {
                        strTitle = arrWebsitehostdefaults[i].Substring(0, idx);
                        strHost = arrWebsitehostdefaults[i].Substring(idx + 1, arrWebsitehostdefaults[i].Length - idx - 1);
                        // Existing entries are kept and duplicates are skipped, so a second
                        // OnStart adds only titles not already present.
                        if (!Auth.HashWebsitehostdefault.ContainsKey(strTitle.ToUpper()))
                        {
                            Auth.HashWebsitehostdefault.Add(strTitle, strHost);
                        }
                    }
                }
            }


            if (!string.IsNullOrWhiteSpace(appSettings["apikey"]))
            {
                String[] arrApiKeys = appSettings["apikey"].Split(',');
                String strTitle = "";
                String strKey = "";
                for (int i = 0; i < arrApiKeys.Length; i++)
                {
                    // Same title:value format as above; the key is everything after the first
                    // colon, so it may itself contain colons.
                    int idx = arrApiKeys[i].IndexOf(':');
                    if (idx != -1)
                    {
                        strTitle = arrApiKeys[i].Substring(0, idx);
                        strKey = arrApiKeys[i].Substring(idx + 1, arrApiKeys[i].Length - idx - 1);
                        if (!Auth.HashApiKey.ContainsKey(strTitle.ToUpper()))
                        {
                            Auth.HashApiKey.Add(strTitle, strKey);
                        }
                    }
                }
            }
            Auth.SerialNumber = appSettings["serialnumberforpwdcrypt"].ToString();

            // YES gives friendly messages. The whitelist is split on commas, so an empty setting
            // yields one empty entry. The token cache duration that follows must parse as an
            // integer.
            Auth.ShowFriendlyMessage = appSettings["showfriendlymessage"].ToString() == "YES";
            Auth.RedirectWhitelistHost = appSettings["redirectwhitelisthost"].ToString().Split(new char[] { ',' }); 
            //2015-07-03 parametrize the duration of cache for generated tokens
            Auth.CacheGenerateTokenDuration = Int32.Parse(appSettings["generatetokencache"].ToString());
            // A value with commas becomes several names, a single value becomes a one-element
            // array, and an empty value becomes an empty array.
            String friendlyscasserver = appSettings["friendlyscasserver"].ToString();
            if (friendlyscasserver.Contains(","))
            {
                Auth.FriendlySCASServer = friendlyscasserver.Split(new char[] { ',' });
            }
            else if (!string.IsNullOrEmpty(friendlyscasserver))
            {
                Auth.FriendlySCASServer = new string[] { friendlyscasserver };
            }
            else
            {
                Auth.FriendlySCASServer = new string[] { };
            }

            // The session duration is clamped to 0 through 10: -3 becomes 0, 25 becomes 10, and 7
            // stays 7.
            int sessionDuration = Int32.Parse(appSettings["sessionduration"].ToString());
            if (sessionDuration < 0)
            {
                sessionDuration = 0;
            }
            else if (sessionDuration > 10)
            {
                sessionDuration = 10;
            }
            Auth.SessionDuration = sessionDuration;

            string httpservicehost = appSettings["httpservicehost"].ToString();
            string httpsservicehost = appSettings["httpsservicehost"].ToString();

            // Index 0 always holds the HTTPS address. Index 1 exists only when an HTTP host is
            // configured, and both arrays share that layout.
            Uri[] httpsbaseAddress = new Uri[string.IsNullOrWhiteSpace(httpservicehost) ? 1 : 2];
            Uri[] httpsbaseAddressNT = new Uri[string.IsNullOrWhiteSpace(httpservicehost) ? 1 : 2];

            string hostname = Dns.GetHostName();
            if (httpsservicehost.Contains("*"))
            {
                httpsbaseAddress[0] = new Uri(httpsservicehost.Replace("*", hostname));
            }
            else
            {
                httpsbaseAddress[0] = new Uri(httpsservicehost);
            }

            Console.WriteLine("SCAS End Point :" + httpsbaseAddress[0]);
            Trace.TraceInformation("SCAS End Point :" + httpsbaseAddress[0]);
            httpsbaseAddressNT[0] = new Uri(httpsbaseAddress[0].AbsoluteUri.Replace("Auth", "AuthNT"));

            Console.WriteLine("SCAS End Point :" + httpsbaseAddressNT[0]);
            Trace.TraceInformation("SCAS End Point :" + httpsbaseAddressNT[0]);
            Trace.Flush();



            // A blank HTTP setting leaves both arrays at one element, so the hosts listen on HTTPS
            // only.
            if (string.IsNullOrWhiteSpace(httpservicehost))
            {
                Console.WriteLine("SCAS End Point : no http binding");
                Trace.TraceInformation("SCAS End Point : no http binding");
                Trace.Flush();

            }
            else
            {
                // Same * substitution and AuthNT derivation as for the HTTPS address, stored at
                // index 1.
                if (httpservicehost.Contains("*"))
                {
                    httpsbaseAddress[1] = new Uri(httpservicehost.Replace("*", hostname));
                }
                else
                {
                    httpsbaseAddress[1] = new Uri(httpservicehost);
                }
                Console.WriteLine("SCAS End Point :" + httpsbaseAddress[1]);
                Trace.TraceInformation("SCAS End Point :" + httpsbaseAddress[1]);
                httpsbaseAddressNT[1] = new Uri(httpsbaseAddress[1].AbsoluteUri.Replace("Auth", "AuthNT"));

                Console.WriteLine("SCAS End Point :" + httpsbaseAddressNT[1]);
                Trace.TraceInformation("SCAS End Point :" + httpsbaseAddressNT[1]);

                Trace.Flush();

            }

            // A blank service user falls back to XRT; it is stored before the hosts are created.
            String srvcUser = appSettings["srvcuser"].ToString();
            if (string.IsNullOrWhiteSpace(srvcUser))
            {
                srvcUser = "XRT";
            }
            Auth.SrvcUser = srvcUser;
            // Both hosts are created here but opened only after the SAML token table is filled, so
            // requests cannot arrive before that table is ready.
            serviceHostAuth = new CorsEnabledService.CorsEnabledServiceHost(typeof(Auth), httpsbaseAddress);
            serviceHostAuthNT = new CorsEnabledService.CorsEnabledServiceHost(typeof(AuthNT), httpsbaseAddressNT);

            // When the setting is blank, the table is replaced by a new empty one; otherwise
            // entries are added to the existing table.
            String urlsamltokens = appSettings["urlsamltoken"].ToString();
            if (string.IsNullOrWhiteSpace(urlsamltokens))
            {
                Auth.UrlSamlToken = new Hashtable(10);
            }
            else
            {
                String[] arrUrlsamltokens = urlsamltokens.Split(',');
                for (int iUrlsamltokens = 0; iUrlsamltokens < arrUrlsamltokens.Length; iUrlsamltokens++)
                {
                    // Entries are split on commas. The first and last character of each entry are
                    // dropped, and the rest is split on semicolons. For example, (a;b;c) gives a,
                    // b and c.
                    String[] arrUrlsamltoken = ((String)arrUrlsamltokens[iUrlsamltokens]).Substring(1, ((String)arrUrlsamltokens[iUrlsamltokens]).Length - 2).Split(';');
                    if (arrUrlsamltoken.Length == 3)
                    {
                        // The key joins the first two parts and the value is the third, so (a;b;c)
                        // is stored as key ab with value c.
                        Auth.UrlSamlToken.Add(arrUrlsamltoken[0] + arrUrlsamltoken[1], arrUrlsamltoken[2]);
                    }
                    else
                    {
                        // Any part count other than three stops OnStart here, with the two hosts
                        // built but not open.
                        throw new Exception("urlsamltoken not well formatted");
                    }
                }
            }
            // Opening the hosts makes the endpoints listen; a failure here throws out of OnStart.
            serviceHostAuth.Open();
            serviceHostAuthNT.Open();
            //2015-06-30 support swagger url adaptation
            if (serviceHostSwagger != null)
            {
                serviceHostSwagger.Close();
            }
            // The Swagger host is created only when swaggerhost is non-empty, with its base
            // address formed by appending /api-docs to that value.
            String swaggerhost = appSettings["swaggerhost"].ToString();
            if (!string.IsNullOrEmpty(swaggerhost))
            {
                Uri[] baseAddressSwagger = { new Uri(swaggerhost + "/api-docs") };
                serviceHostSwagger = new CorsEnabledService.CorsEnabledServiceHost(typeof(SwaggerWcf.SwaggerWcfEndpoint), baseAddressSwagger);
                serviceHostSwagger.Open();
            }
            // 2016-11-01 check xdlo
            Auth.CheckXDLO();

            // Companion services are started only when OnStart gets no arguments, as when the
            // service control manager starts it with no start parameters. The starts run in the
            // order listed, each waiting up to three minutes.
            if (args.Length == 0)
            {
                StartService("Sage XRT Solutions Common Functional Service (SCDTSServer)");
                StartService("Sage XRT Solutions Advanced LAD Server");
                StartService("Sage XRT Solutions Advanced Signature Monitor");
                StartService("Sage XRT Solutions Advanced Communication Monitor");
                StartService("Sage XRT Solutions Advanced\u00A0Signature (SXSAPDSServer)");
                StartService("Sage XRT Solutions Advanced\u00A0Communication (SXSABCPServer)");
                StartService("Redis");
                StartService("Sage XRT Solutions Advanced Batch Service (Sage.XRT.Advanced)");
                // Matches by prefix, so several numbered or suffixed instances are all started,
                // one after another.
                string[] scServices = ContainService("Sage.Next.BatchTasks");
                if (scServices.Length > 0)
                {
                    for (int i = 0; i < scServices.Length; i++)
                    {
                        StartService(scServices[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the reverse of OnStart: Auth.ExitXDLO first, then the three hosts, then each
        /// companion service in turn.
        /// </summary>
        protected override void OnStop()
        {
            Auth.ExitXDLO();
            // Fields are reset to null so that a later OnStart does not close a host that is
            // already closed.
            if (serviceHostAuth != null)
            {
                serviceHostAuth.Close();
                serviceHostAuth = null;
            }
            if (serviceHostAuthNT != null)
            {
                serviceHostAuthNT.Close();
                serviceHostAuthNT = null;
            }
            if (serviceHostSwagger != null)
            {
                serviceHostSwagger.Close();
                serviceHostSwagger = null;
            }
            // To lighten the service by implementing the procedure to stop the service 
            if (IsService("Sage XRT Solutions Common Functional Service (SCDTSServer)"))
            {
                using (ServiceController sc = new ServiceController("Sage XRT Solutions Common Functional Service (SCDTSServer)"))
                {
                    // Only a Running service is stopped; a stopped or pending one is left as it
                    // is, and the same pattern repeats for each service below.
                    if (sc.Status == ServiceControllerStatus.Running)
                    {
                        sc.Stop();
                        // Each dependent service gets five seconds to stop. A timeout from
                        // WaitForStatus is caught, so the status check and the kill below still
                        // run.
                        try { sc.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 5)); } catch (System.ServiceProcess.TimeoutException) { }
                        // If the service is still not Stopped after the wait, its process is ended
                        // directly.
                        if (sc.Status != ServiceControllerStatus.Stopped)
                        {
                            // Looks up the service through WMI's Win32_Service class by its
                            // service name to find the process ID it runs in.
                            ManagementObject managementObject = new ManagementObject("Win32_service.Name='" + sc.ServiceName + "'");
                            // WMI returns ProcessId as an unsigned 32-bit value, so it is unboxed
                            // as UInt32 before conversion to int.
                            var processId = Convert.ToInt32((UInt32)(managementObject.GetPropertyValue("ProcessId")));
                            Process processs = Process.GetProcessById(processId);
                            // Killing the process also ends any other service that shares the same
                            // process ID.
                            processs.Kill();
                        }
                        sc.Close();
                    }
                }
            }
            // To lighten the service by implementing the procedure to stop the service 
            if (IsService("Sage XRT Solutions Advanced\u00A0Signature (SXSAPDSServer)"))
            {
                using (ServiceController sc = new ServiceController("Sage XRT Solutions Advanced\u00A0Signature (SXSAPDSServer)"))
                {
                    if (sc.Status == ServiceControllerStatus.Running)
                    {
                        sc.Stop();
                        try { sc.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 5)); } catch (System.ServiceProcess.TimeoutException) { }
                        if (sc.Status != ServiceControllerStatus.Stopped)
                        {
                            ManagementObject managementObject = new ManagementObject("Win32_service.Name='" + sc.ServiceName + "'");
                            var processId = Convert.ToInt32((UInt32)(managementObject.GetPropertyValue("ProcessId")));
                            Process processs = Process.GetProcessById(processId);
                            processs.Kill();
                        }
                        sc.Close();
                    }
                }
            }

            // To lighten the service by implementing the procedure to stop the service 
            if (IsService("Sage XRT Solutions Advanced\u00A0Communication (SXSABCPServer)"))
            {
                using (ServiceController sc = new ServiceController("Sage XRT Solutions Advanced\u00A0Communication (SXSABCPServer)"))
                {
                    if (sc.Status == ServiceControllerStatus.Running)
                    {
                        sc.Stop();
                        try { sc.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 5)); } catch (System.ServiceProcess.TimeoutException) { }
                        if (sc.Status != ServiceControllerStatus.Stopped)
                        {
                            ManagementObject managementObject = new ManagementObject("Win32_service.Name='" + sc.ServiceName + "'");
                            var processId = Convert.ToInt32((UInt32)(managementObject.GetPropertyValue("ProcessId")));
                            Process processs = Process.GetProcessById(processId);
                            processs.Kill();
                        }
                        sc.Close();
                    }
                }
            }

            // To lighten the service by implementing the procedure to stop the service 
            if (IsService("Sage XRT Solutions Advanced Communication Monitor"))
            {
                using (ServiceController sc = new ServiceController("Sage XRT Solutions Advanced Communication Monitor"))
                {
                    if (sc.Status == ServiceControllerStatus.Running)
                    {
                        sc.Stop();
                        try { sc.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 5)); } catch (System.ServiceProcess.TimeoutException) { }
                        if (sc.Status != ServiceControllerStatus.Stopped)
                        {
                            ManagementObject managementObject = new ManagementObject("Win32_service.Name='" + sc.ServiceName + "'");
                            var processId = Convert.ToInt32((UInt32)(managementObject.GetPropertyValue("ProcessId")));
                            Process processs = Process.GetProcessById(processId);
                            processs.Kill();
                        }
                        sc.Close();
                    }
                }
            }

            // To lighten the service by implementing the procedure to stop the service 
            if (IsService("Sage XRT Solutions Advanced Signature Monitor"))
            {
                using (ServiceController sc = new ServiceController("Sage XRT Solutions Advanced Signature Monitor"))
                {
                    if (sc.Status == ServiceControllerStatus.Running)
                    {
                        sc.Stop();
                        try { sc.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 5)); } catch (System.ServiceProcess.TimeoutException) { }
                        if (sc.Status != ServiceControllerStatus.Stopped)
                        {
                            ManagementObject managementObject = new ManagementObject("Win32_service.Name='" + sc.ServiceName + "'");
                            var processId = Convert.ToInt32((UInt32)(managementObject.GetPropertyValue("ProcessId")));
                            Process processs = Process.GetProcessById(processId);
                            processs.Kill();
                        }
                        sc.Close();
                    }
                }
            }

            // To lighten the service by implementing the procedure to stop the service 
            if (IsService("Sage XRT Solutions Advanced LAD Server"))
            {
                using (ServiceController sc = new ServiceController("Sage XRT Solutions Advanced LAD Server"))
                {
                    if (sc.Status == ServiceControllerStatus.Running)
                    {
                        sc.Stop();
                        try { sc.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 5)); } catch (System.ServiceProcess.TimeoutException) { }
                        if (sc.Status != ServiceControllerStatus.Stopped)
                        {
                            ManagementObject managementObject = new ManagementObject("Win32_service.Name='" + sc.ServiceName + "'");
                            var processId = Convert.ToInt32((UInt32)(managementObject.GetPropertyValue("ProcessId")));
                            Process processs = Process.GetProcessById(processId);
                            processs.Kill();
                        }
                        sc.Close();
                    }
                }
            }

            // To lighten the service by implementing the procedure to stop the service 
            if (IsService("Sage XRT Solutions Advanced Batch Service (Sage.XRT.Advanced)"))
            {
                using (ServiceController sc = new ServiceController("Sage XRT Solutions Advanced Batch Service (Sage.XRT.Advanced)"))
                {
                    if (sc.Status == ServiceControllerStatus.Running)
                    {
                        sc.Stop();
                        try { sc.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 5)); } catch (System.ServiceProcess.TimeoutException) { }
                        if (sc.Status != ServiceControllerStatus.Stopped)
                        {
                            ManagementObject managementObject = new ManagementObject("Win32_service.Name='" + sc.ServiceName + "'");
                            var processId = Convert.ToInt32((UInt32)(managementObject.GetPropertyValue("ProcessId")));
                            Process processs = Process.GetProcessById(processId);
                            processs.Kill();
                        }
                        sc.Close();
                    }
                }
            }

            // To lighten the service by implementing the procedure to stop the service 
            string[] scBatchServices = ContainService("Sage.Next.BatchTasks");
            // Every installed service with this prefix gets the same stop, wait, and kill
            // treatment, one at a time.
            if (scBatchServices.Length > 0)
            {
                for (int i = 0; i < scBatchServices.Length; i++)
                {
                    // No IsService check is needed here, because ContainService returns only names
                    // that are installed.
                    using (ServiceController sc = new ServiceController(scBatchServices[i]))
                    {
                        if (sc.Status == ServiceControllerStatus.Running)
                        {
                            sc.Stop();
                            try { sc.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 5)); } catch (System.ServiceProcess.TimeoutException) { }
                            if (sc.Status != ServiceControllerStatus.Stopped)
                            {
                                ManagementObject managementObject = new ManagementObject("Win32_service.Name='" + sc.ServiceName + "'");
                                var processId = Convert.ToInt32((UInt32)(managementObject.GetPropertyValue("ProcessId")));
                                Process processs = Process.GetProcessById(processId);
                                processs.Kill();
                            }
                            sc.Close();
                        }
                    }
                }
            }
            // To lighten the service by implementing the procedure to stop the service 
            if (IsService("Redis"))
            {
                // Stopped last of all, after the services started before it in OnStart.
                using (ServiceController sc = new ServiceController("Redis"))
                {
                    if (sc.Status == ServiceControllerStatus.Running)
                    {
                        sc.Stop();
                        try { sc.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 5)); } catch (System.ServiceProcess.TimeoutException) { }
                        if (sc.Status != ServiceControllerStatus.Stopped)
                        {
                            ManagementObject managementObject = new ManagementObject("Win32_service.Name='" + sc.ServiceName + "'");
                            var processId = Convert.ToInt32((UInt32)(managementObject.GetPropertyValue("ProcessId")));
                            Process processs = Process.GetProcessById(processId);
                            processs.Kill();
                        }
                        sc.Close();
                    }
                }
            }
        }
    }

}

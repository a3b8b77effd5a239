/*
 * Registers the service with the Windows installer tools and chooses the account it runs under.
 * The constructor sets up one process installer and one service installer. OnBeforeInstall then
 * reads the /user and /password arguments given to installutil and copies them onto the process
 * installer. When no user is given, the account is switched to LocalSystem.
 */
using System;
using System.Collections;
using System.ServiceProcess;
using System.Configuration.Install;
using System.ComponentModel;

namespace Sage.SCASSServer.Service
{
    [RunInstaller(true)]
    public class FcsInstaller : Installer
    {
        private ServiceProcessInstaller process;
        private ServiceInstaller service;

        public FcsInstaller()
        {
            process = new ServiceProcessInstaller();
            // User is only the starting value; OnBeforeInstall switches it to LocalSystem when no
            // user name was passed.
            process.Account = ServiceAccount.User;

            service = new ServiceInstaller();
            service.ServiceName = "Sage XRT Solutions Common Authentication Service (SCASServer)";
            service.Description = "Sage XRT Solutions Common Authentication Service";
            Installers.Add(process);
            Installers.Add(service);
        }

        /// <summary>
        /// Returns the trimmed-ready value of an installer argument, or "" when the key is absent,
        /// because reading a missing key makes ToString throw and the catch turns that into "".
        /// </summary>
        public String GetContextParameter(String key)
        {
            String sRet = "";
            try
            {
                sRet = Context.Parameters[key].ToString();
            }
            catch
            {
                sRet = "";
            }
            return sRet;
        }
        protected override void OnBeforeInstall(IDictionary savedState)
        {
            base.OnBeforeInstall(savedState);

            //The credentials of process
            //   * Add Parameters with "installutil.exe /user=.... "
            String pUserName = GetContextParameter("user").Trim();
            String pPasswordName = GetContextParameter("password").Trim();

            if (pUserName != "")
            {
                // Specify to run with the credentials which is set by System.ServiceProcess.
                process.Username = pUserName;
            }


            if (pPasswordName != "")
            {
                process.Password = pPasswordName;
            }

            // Without this fallback the installer would keep ServiceAccount.User with no user
            // name.
            if (pUserName == "")
            {
                process.Account = ServiceAccount.LocalSystem;
            }
        }
    }
}

/*
 * Registers the program at install time as an automatically started Windows service and chooses
 * the account it runs under from installer parameters. The constructor adds a process installer
 * and a service installer to Installers. OnBeforeInstall then reads the "user" and "password"
 * context parameters through GetContextParameter and sets them on the process installer. When no
 * user is given, it falls back to LocalSystem.
 */
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace PrilaNia.Service
{
    [RunInstaller(true)]
    public class FcsInstaller : Installer
    {
        private ServiceProcessInstaller process;
        private ServiceInstaller service;

        public FcsInstaller()
        {
            process = new ServiceProcessInstaller();
            process.Account = ServiceAccount.User;

            service = new ServiceInstaller();
            // Same string that SCSWindowsService assigns to ServiceName, so the registered entry
            // and the running ServiceBase share one name.
            service.ServiceName = "Sage RALDEVIO Solutions Common Administration Service (SCPSServer)";
            service.StartType = ServiceStartMode.Automatic;
            service.Description = "Sage RALDEVIO Solutions Common Administration Service";

            Installers.Add(process);
            Installers.Add(service);
        }

        public string GetContextParameter(string key)
        {
            string sValue = "";
            try
            {
                // A missing key makes the indexer yield null, so ToString throws and the catch
                // turns it into an empty string, which callers can Trim without a null check.
                sValue = Context.Parameters[key].ToString();
            }
            catch
            {
                sValue = "";
            }
            return sValue;
        }

        protected override void OnBeforeInstall(IDictionary savedState)
        {
            base.OnBeforeInstall(savedState);

            string username = GetContextParameter("user").Trim();
            string password = GetContextParameter("password").Trim();

            if (username != "")
                process.Username = username;

            if (password != "")
                process.Password = password;

            // This replaces the User account chosen in the constructor whenever the user parameter
            // is blank or only spaces.
            if (username == "")
                process.Account = ServiceAccount.LocalSystem;
        }
    }
}

using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace TorsaTo.Service
{
    /// <summary>
    /// Provides a component to install Windows service application.
    /// </summary>
    [RunInstaller(true)]
    public class DtsInstaller : Installer
    {
        #region Fields

        private ServiceProcessInstaller process;
        private ServiceInstaller service;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="DtsInstaller"/> class.
        /// </summary>
        public DtsInstaller()
        {
            // Defaults to User so a name from the parameters is used; OnBeforeInstall replaces it
            // when none is given.
            process = new ServiceProcessInstaller
            {
                Account = ServiceAccount.User
            };

            service = new ServiceInstaller
            {
                ServiceName = "Sage XRT Solutions Common Functional Service (SCDTSServer)",
                Description = "Sage XRT Solutions Common Functional Service"
            };

            // The process installer is added before the service installer, which relies on it for
            // the account settings.
            Installers.Add (process);
            Installers.Add (service);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the context parameter.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>string</returns>
        public string GetContextParameter(string key)
        {
            // Never returns null, so callers can call Trim without a check.
            var sValue = "";
            try
            {
                // Context.Parameters returns null for a missing key, so ToString throws; the catch
                // turns that into "".
                sValue = Context.Parameters[key].ToString();
            }
            catch
            {
                sValue = "";
            }
            return sValue;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Override when you need to change some setting just before the installation
        /// </summary>
        /// <param name="savedState"></param>
        protected override void OnBeforeInstall(System.Collections.IDictionary savedState)
        {
            base.OnBeforeInstall (savedState);
            
            // Runs at install time, before the process installer uses Account/Username/Password,
            // so values set here decide the service account.
            var user = GetContextParameter ("user").Trim ();
            var password = GetContextParameter ("password").Trim ();

            if (user != "")
            {
                process.Username = user;             
            }
            if (password != "")
            {
                process.Password = password;
            }            
            if (user == "")
            {
                // With no user name the account falls back to LocalSystem; any password given is
                // then not used.
                process.Account = ServiceAccount.LocalSystem;
            }
        }

        #endregion
    }
}

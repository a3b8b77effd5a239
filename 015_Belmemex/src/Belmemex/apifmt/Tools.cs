/*
 * Reads the server URLs from the appSettings of the configuration file that belongs to this
 * assembly. Each getter picks the http_ or https_ entry by securitylevel: exactly "http",
 * case-sensitive, selects http, and any other value selects https.
 */
using System.Configuration;

namespace Belmemex.apifmt
{
    class Tools
    {
        private AppSettingsSection m_oDllConfigAppSettings;
        public Tools() {
            // Opening by assembly location means the keys must live in the assembly's own config
            // file.
            System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(GetType().Assembly.Location);
            m_oDllConfigAppSettings = (AppSettingsSection)config.GetSection("appSettings");
        }

        public string getSCASServer_URL() {
            if (string.Compare("http", m_oDllConfigAppSettings.Settings["securitylevel"].Value) == 0) {
                return m_oDllConfigAppSettings.Settings["http_servicehost_SCASServer"].Value;
            } else {
                return m_oDllConfigAppSettings.Settings["https_servicehost_SCASServer"].Value;
            }
        }

        public string getSCDTSServer_URL() {
            if (string.Compare("http", m_oDllConfigAppSettings.Settings["securitylevel"].Value) == 0) {
                return m_oDllConfigAppSettings.Settings["http_servicehost_SCDTSServer"].Value;
            } else {
                return m_oDllConfigAppSettings.Settings["https_servicehost_SCDTSServer"].Value;
            }
        }
    }
}

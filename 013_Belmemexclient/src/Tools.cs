/*
 * Reads client settings from the appSettings section of the configuration file beside this
 * assembly, and offers helpers for message boxes and for turning product codes into enum values.
 * The constructor loads that section once into a field that the configuration getters read. It
 * also copies the "log" setting into the static LogFile. Most getters turn missing, blank or
 * invalid values into defaults. Each one wraps any failure in a ConfigurationErrorsException that
 * names the setting, and the URL getters build their key names from the securitylevel setting.
 */
using System;
using System.Configuration;
using System.Reflection;
using System.Windows.Forms;

namespace Belmemex.client
{
    /// <summary>
    /// SCS software development kit, management tools
    /// </summary>
    public class Tools
    {
        /// <summary>
        /// Loaded once by the constructor and read by every configuration getter; if it is null,
        /// each getter's lookup throws inside its try and surfaces as ConfigurationErrorsException.
        /// </summary>
        private AppSettingsSection m_oDllConfigAppSettings;

        /// <summary>
        /// Create new instance
        /// </summary>
        public Tools()
        {
            //Open this DLL config file
            Configuration config = ConfigurationManager.OpenExeConfiguration(this.GetType().Assembly.Location);
            // OpenExeConfiguration is given this assembly's path, so the file read is that path
            // with .config appended, not the host application's own config file.
            m_oDllConfigAppSettings = (AppSettingsSection)config.GetSection("appSettings");

            // Defined attribute value
            if (m_oDllConfigAppSettings != null && m_oDllConfigAppSettings.Settings["log"] != null)
            {
                // LogFile is static, so each new Tools instance overwrites it; when the key is
                // absent the previous value, initially empty, is kept.
                LogFile = m_oDllConfigAppSettings.Settings["log"].Value;
            }
        }

        #region Manage configuration CLIENT attribute

        // ===============================================
        // XCS Server client config
        // ===============================================

        internal string getSerialNumber()
        {
            // A missing key yields an empty string; a present value has its spaces removed and is
            // upper-cased, so " ab 12 cd" becomes "AB12CD".
            try
            {
                var value = m_oDllConfigAppSettings.Settings["SerialNumber"];
                return value == null ? string.Empty : value.Value.Replace(" ", "").ToUpper();
            }
            catch (Exception e)
            {
                throw new ConfigurationErrorsException("Invalid SCS client configuration : SerialNumber");
            }
        }

        // ===============================================
        // Manage generate PDF viewer and printer
        // ===============================================
        internal int getApifmtResponseTimeout()
        {
            // Unlike the string getters, this indexes .Value directly, so a missing key throws and
            // is reported as a configuration error rather than defaulting.
            try
            {
                string timeout = m_oDllConfigAppSettings.Settings["ApifmtResponseTimeout"].Value;
                int itimeout = 0;

                // Blank, non-numeric or out-of-range text falls back to 900, because int.TryParse
                // fails on all of them; "abc" gives 900 and "30" gives 30.
                if (string.IsNullOrWhiteSpace(timeout) || !int.TryParse(timeout, out itimeout))
                {
                    itimeout = 900;
                }
                else if (itimeout <= 0)
                {
                    // Zero or negative numbers also become 900, so the returned timeout is always
                    // positive.
                    itimeout = 900;
                }

                return itimeout;
            }
            catch (Exception e)
            {
                throw new ConfigurationErrorsException("Invalid SCS client configuration : ApifmtResponseTimeout");
            }
        }

        /// <summary>
        /// Uses the same parsing rules as the response timeout with 2 as the fallback: blank,
        /// unparsable, zero or negative text such as "-1" gives 2, while a missing key throws.
        /// </summary>
        internal int getApifmtBaseTimeTry()
        {
            try
            {
                string devlay = m_oDllConfigAppSettings.Settings["ApifmtBaseTimeTry"].Value;
                int idevlay = 0;

                if (string.IsNullOrWhiteSpace(devlay) || !int.TryParse(devlay, out idevlay))
                {
                    idevlay = 2;
                }
                else if (idevlay <= 0)
                {
                    idevlay = 2;
                }

                return idevlay;
            }
            catch (Exception e)
            {
                throw new ConfigurationErrorsException("Invalid SCS client configuration : ApifmtBaseTimeTry");
            }
        }

        // ===============================================
        // Manage treatment paysheet computing
        // ===============================================

        internal int getStmtResponseTimeout()
        {
            // Blank or unparsable text gives 180, and "60" gives 60; a missing key throws and is
            // reported as a configuration error.
            try
            {
                string timeout = m_oDllConfigAppSettings.Settings["StmtResponseTimeout"].Value;
                int itimeout = 0;

                if (string.IsNullOrWhiteSpace(timeout) || !int.TryParse(timeout, out itimeout))
                {
                    itimeout = 180;
                }
                else if (itimeout <= 0)
                {
                    itimeout = 900;
                }

                return itimeout;
            }
            catch (Exception e)
            {
                throw new ConfigurationErrorsException("Invalid SCS client configuration : StmtResponseTimeout");
            }
        }

        /// <summary>
        /// Blank, unparsable, zero or negative text gives 5, so "0" gives 5 and "12" gives 12; a
        /// missing key throws as in the other numeric getters.
        /// </summary>
        internal int getStmtBaseTimeTry()
        {
            try
            {
                string devlay = m_oDllConfigAppSettings.Settings["StmtBaseTimeTry"].Value;
                int idevlay = 0;

                if (string.IsNullOrWhiteSpace(devlay) || !int.TryParse(devlay, out idevlay))
                {
                    idevlay = 5;
                }
                else if (idevlay <= 0)
                {
                    idevlay = 5;
                }

                return idevlay;
            }
            catch (Exception e)
            {
                throw new ConfigurationErrorsException("Invalid SCS client configuration : StmtBaseTimeTry");
            }
        }

        /// <summary>
        /// The value is returned exactly as stored, without trimming; a missing key gives an empty
        /// string rather than an exception.
        /// </summary>
        internal string getApifmtPdfViewer()
        {
            try
            {
                var value = m_oDllConfigAppSettings.Settings["ApifmtPdfViewer"];
                return value == null ? string.Empty : value.Value;
            }
            catch (Exception e)
            {
                throw new ConfigurationErrorsException("Invalid SCS client configuration : ApifmtPdfViewer");
            }
        }

        /// <summary>
        /// Same rule as the PDF viewer setting: the raw value, or an empty string when the key is
        /// absent.
        /// </summary>
        internal string getApifmtPrinter()
        {
            try
            {
                var value = m_oDllConfigAppSettings.Settings["ApifmtPrinter"];
                return value == null ? string.Empty : value.Value;
            }
            catch (Exception e)
            {
                throw new ConfigurationErrorsException("Invalid SCS client configuration : ApifmtPrinter");
            }
        }

        // ===============================================
        // Manage generate certificate
        // ===============================================
        internal bool getAutoGenerateCertificate()
        {
            try
            {
                var value = m_oDllConfigAppSettings.Settings["AutoGenerateCertificate"];

                // Only the text "true" in any letter case gives true; a missing key, "yes", "1" or
                // " true" with surrounding spaces all give false.
                return (value == null ? "false" : value.Value).Equals("true", StringComparison.InvariantCultureIgnoreCase);
            }
            catch (Exception e)
            {
                throw new ConfigurationErrorsException("Invalid SCS client configuration : AutoGenerateCertificate");
            }
        }

        // ===============================================
        // Server url
        // ===============================================
        internal string getPdsUrlPub()
        {
            // A missing securitylevel key counts as http here, whereas getSecurityLevel throws for
            // it; any level other than exactly "http" or "https", including "HTTPS", yields an
            // empty URL.
            try
            {
                var value = m_oDllConfigAppSettings.Settings["securitylevel"];
                string level = value == null ? "http" : value.Value;

                if (level == "http" || level == "https")
                {
                    // The key name is built from the level, so securitylevel "https" reads
                    // https_servicehost_SXSAPDSServer_pub, and a missing key gives an empty
                    // string.
                    value = m_oDllConfigAppSettings.Settings[level + "_servicehost_SXSAPDSServer_pub"];
                    level = value == null ? "" : value.Value;
                }
                else
                {
                    level = "";
                }

                return level;
            }
            catch (Exception e)
            {
                throw new ConfigurationErrorsException("Invalid SCS client configuration : http_servicehost_SXSAPDSServer_pub or https_servicehost_SXSAPDSServer_pub");
            }
        }

        /// <summary>
        /// Same level handling as getPdsUrlPub, but reads the _priv variant of the PDS server key.
        /// </summary>
        internal string getPdsUrlPriv()
        {
            try
            {
                var value = m_oDllConfigAppSettings.Settings["securitylevel"];
                string level = value == null ? "http" : value.Value;

                if (level == "http" || level == "https")
                {
                    value = m_oDllConfigAppSettings.Settings[level + "_servicehost_SXSAPDSServer_priv"];
                    level = value == null ? "" : value.Value;
                }
                else
                {
                    level = "";
                }

                return level;
            }
            catch (Exception e)
            {
                throw new ConfigurationErrorsException("Invalid SCS client configuration : http_servicehost_SXSAPDSServer_priv or http_servicehost_SXSAPDSServer_priv");
            }
        }

        /// <summary>
        /// Same level handling as getPdsUrlPub, applied to the SXSABCPServer_pub key.
        /// </summary>
        internal string getBcpUrlPub()
        {
            try
            {
                var value = m_oDllConfigAppSettings.Settings["securitylevel"];
                string level = value == null ? "http" : value.Value;

                if (level == "http" || level == "https")
                {
                    value = m_oDllConfigAppSettings.Settings[level + "_servicehost_SXSABCPServer_pub"];
                    level = value == null ? "" : value.Value;
                }
                else
                {
                    level = "";
                }

                return level;
            }
            catch (Exception e)
            {
                throw new ConfigurationErrorsException("Invalid SCS client configuration : http_servicehost_SXSABCPServer_pub or https_servicehost_SXSABCPServer_pub");
            }
        }

        /// <summary>
        /// Same level handling as getPdsUrlPub, applied to the SXSABCPServer_priv key.
        /// </summary>
        internal string getBcpUrlPriv()
        {
            try
            {
                var value = m_oDllConfigAppSettings.Settings["securitylevel"];
                string level = value == null ? "http" : value.Value;

                if (level == "http" || level == "https")
                {
                    value = m_oDllConfigAppSettings.Settings[level + "_servicehost_SXSABCPServer_priv"];
                    level = value == null ? "" : value.Value;
                }
                else
                {
                    level = "";
                }

                return level;
            }
            catch (Exception e)
            {
                throw new ConfigurationErrorsException("Invalid SCS client configuration : http_servicehost_SXSABCPServer_priv or https_servicehost_SXSABCPServer_priv");
            }
        }

        internal bool getWorkgrouplistfilter()
        {
            try
            {
                var value = m_oDllConfigAppSettings.Settings["workgrouplistfilter"];
                // Same boolean rule as AutoGenerateCertificate: only a case-insensitive "true"
                // enables the filter.
                return (value == null ? "false" : value.Value).Equals("true", StringComparison.InvariantCultureIgnoreCase);
            }
            catch (Exception e)
            {
                throw new ConfigurationErrorsException("Invalid SCS client configuration : workgrouplistfilter");
            }
        }

        // ===============================================
        // Server url
        // ===============================================

        /// <summary>
        /// Application security level configured
        /// </summary>
        /// <returns>security level</returns>
        internal string getSecurityLevel()
        {
            try
            {
                // Indexing .Value directly means a missing securitylevel key throws and is
                // reported as a configuration error. An empty value defaults to http, and any
                // other text, such as "ftp", is returned unchanged.
                string level = m_oDllConfigAppSettings.Settings["securitylevel"].Value;

                if (string.IsNullOrEmpty(level))
                {
                    level = "http";
                }

                return level;
            }
            catch (Exception e)
            {
                throw new ConfigurationErrorsException("Invalid SCS client configuration : securitylevel");
            }
        }

        internal string getSCASServer_URL()
        {
            try
            {
                // A failure inside getSecurityLevel is caught by this method's handler too, so it
                // is reported under SCAS rather than securitylevel.
                string level = getSecurityLevel();
                // The key is the level plus a suffix, so "https" reads
                // https_servicehost_SCASServer; a missing key throws.
                string url = m_oDllConfigAppSettings.Settings[level + "_servicehost_SCASServer"].Value;

                if (string.IsNullOrEmpty(url))
                {
                    url = level + "://localhost";
                }

                return url;
            }
            catch (Exception e)
            {
                throw new ConfigurationErrorsException("Invalid SCS client configuration : SCAS");
            }
        }

        internal string getSCPSServer_URL()
        {
            try
            {
                // Follows the same steps as getSCASServer_URL, but reads the SCPSServer key and
                // reports failures under SCPS.
                string level = getSecurityLevel();
                string url = m_oDllConfigAppSettings.Settings[level + "_servicehost_SCPSServer"].Value;

                if (string.IsNullOrEmpty(url))
                {
                    url = level + "://localhost";
                }

                return url;
            }
            catch (Exception e)
            {
                throw new ConfigurationErrorsException("Invalid SCS client configuration : SCPS");
            }
        }

        internal string getSCDTSServer_URL()
        {
            try
            {
                // Follows the same steps as getSCASServer_URL, but reads the SCDTSServer key and
                // reports failures under SCDTS.
                string level = getSecurityLevel();
                string url = m_oDllConfigAppSettings.Settings[level + "_servicehost_SCDTSServer"].Value;

                if (string.IsNullOrEmpty(url))
                {
                    url = level + "://localhost";
                }

                return url;
            }
            catch (Exception e)
            {
                throw new ConfigurationErrorsException("Invalid SCS client configuration : SCDTS");
            }
        }
        #endregion

        #region Management API
        /// <summary>
        /// Log file full path
        /// </summary>
        internal static string LogFile = "";

        /// <summary>
        /// Message Box Type
        /// </summary>
        internal enum MsgBoxType
        {
            ERROR,
            WARNING,
            INFO
        }

        /// <summary>
        /// Show message boxe
        /// </summary>
        /// <param name="p_oWindow">Window component to show the message</param>
        /// <param name="p_oMsgType">Message type</param>
        /// <param name="p_strText">Text to show</param>
        /// <param name="p_strCaption">Caption to show</param>
        /// <returns>DialogResult</returns>
        internal DialogResult ShowMessagebox(IWin32Window p_oWindow, Tools.MsgBoxType p_oMsgType, string p_strText, string p_strCaption)
        {
            MessageBoxIcon oMsgIcon;
            MessageBoxButtons oMsgBtn;

            // Only WARNING offers OK and Cancel; every other type, including an undefined value
            // cast to MsgBoxType, shows a single OK button.
            switch (p_oMsgType)
            {
                case MsgBoxType.INFO:
                    oMsgIcon = MessageBoxIcon.Information;
                    oMsgBtn = MessageBoxButtons.OK;
                    break;

                case MsgBoxType.ERROR:
                    oMsgIcon = MessageBoxIcon.Error;
                    oMsgBtn = MessageBoxButtons.OK;
                    break;

                case MsgBoxType.WARNING:
                    oMsgIcon = MessageBoxIcon.Warning;
                    oMsgBtn = MessageBoxButtons.OKCancel;
                    break;

                default:
                    oMsgIcon = MessageBoxIcon.Information;
                    oMsgBtn = MessageBoxButtons.OK;
                    break;
            }

            // In the WARNING dialog, Button2 makes Cancel the preselected button, so pressing
            // Enter there returns DialogResult.Cancel.
            MessageBoxDefaultButton oDefBtn = MessageBoxDefaultButton.Button2;
            // Blocks until the box is closed and returns the result of the button chosen.
            return MessageBox.Show(p_oWindow, p_strText, p_strCaption, oMsgBtn, oMsgIcon, oDefBtn);
        }

        /// <summary>
        /// Converts a string to enum ProductID
        /// </summary>
        /// <param name="p">Parameter</param>
        /// <returns>LoginProductID</returns>
        public LoginProductID getLoginProductID(string p)
        {
            // Matching is exact and case-sensitive, so any other string, including null or "xbe",
            // maps to XCS.
            switch (p)
            {
                case "XBE":

                    return LoginProductID.XBE;

                case "XBESign":

                    return LoginProductID.XBESign;

                case "U2":

                    return LoginProductID.U2;

                case "U2Sign":

                    return LoginProductID.U2Sign;

                case "U2Com":

                    return LoginProductID.U2Com;

                default:

                    return LoginProductID.XCS;
            }
        }


        /// <summary>
        /// Converts a string to enum ProductID
        /// </summary>
        /// <param name="p">Parameter</param>
        /// <returns>LicenseProductID</returns>
        public LicenseProductID getLicenseProductID(string p)
        {
            // Matching is exact and case-sensitive, so any other string, including null or "pds",
            // maps to FORMATS.
            switch (p)
            {
                case "SXA":

                    return LicenseProductID.SXA;

                case "U2":

                    return LicenseProductID.U2;

                case "PDS":

                    return LicenseProductID.PDS;

                case "BCP":

                    return LicenseProductID.BCP;

                case "CONVERTERS":

                    return LicenseProductID.CONVERTERS;

                default:

                    return LicenseProductID.FORMATS;
            }
        }

        /// <summary>
        /// Converts a string to enum
        /// </summary>
        /// <param name="p">Parameter</param>
        /// <returns>DatabaseProductID</returns>
        public DatabaseProductID getDbProductID(string p)
        {
            // Matching is exact and case-sensitive, so any other string, including null or "u2",
            // maps to CS.
            switch (p)
            {
                case "U2":
                    return DatabaseProductID.U2;

                case "DWH":
                    return DatabaseProductID.DWH;

                case "BCP":
                    return DatabaseProductID.BCP;

                case "PDS":
                    return DatabaseProductID.PDS;

                case "P5":
                    return DatabaseProductID.P5;

                case "NEXT":
                    return DatabaseProductID.NEXT;

                case "NFS":
                    return DatabaseProductID.NFS;

                default:
                    return DatabaseProductID.CS;
            }
        }

        #endregion
    }
}

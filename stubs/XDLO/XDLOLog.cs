// Stand-in for the debug log of the XDLO data-link server: while the registry value
// HKLM\Software\XRT\Common\XDLO "Debug" is "Y" (PrilaNia /Traces/paramsupdate sets it), each
// session opened and connection string handed out is appended, one log4net XML event a line, to
// <ApplicationData>\XRT\XCS\xdlo.log, the file PrilaNia /Traces/loglist reads.
using System;
using System.Globalization;
using System.IO;
using Microsoft.Win32;

namespace XDLO_COM_SERVER
{
    internal static class XdloLog
    {
        private static readonly object s_oLock = new object();

        internal static void Write(string p_strFormat, params object[] p_arrArgs)
        {
            try
            {
                using (RegistryKey l_oKey = Registry.LocalMachine.OpenSubKey(@"Software\XRT\Common\XDLO", false))
                {
                    string l_strOn = l_oKey == null ? null : Convert.ToString(l_oKey.GetValue("Debug"));
                    if (string.IsNullOrEmpty(l_strOn) || char.ToUpperInvariant(l_strOn[0]) != 'Y') return;
                }
                string l_strDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "XRT", "XCS");
                Directory.CreateDirectory(l_strDir);
                string l_strLine = "<log4net:event logger=\"XDLO\" timestamp=\"" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz", CultureInfo.InvariantCulture)
                    + "\" level=\"INFO\" thread=\"" + System.Threading.Thread.CurrentThread.ManagedThreadId + "\"><log4net:message>"
                    + System.Security.SecurityElement.Escape(string.Format(p_strFormat, p_arrArgs)) + "</log4net:message></log4net:event>" + Environment.NewLine;
                lock (s_oLock)
                    using (FileStream l_oFile = new FileStream(Path.Combine(l_strDir, "xdlo.log"), FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                    using (StreamWriter l_oWriter = new StreamWriter(l_oFile))
                        l_oWriter.Write(l_strLine);
            }
            catch (Exception)
            {
                // A log that cannot be written never stops the server.
            }
        }
    }
}

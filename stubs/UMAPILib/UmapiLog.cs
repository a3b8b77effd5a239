// Stand-in for the debug log of the UMAPILib COM library: while the registry value
// HKLM\Software\XRT\Common\UMAPI "Debug" is "Y" (PrilaNia /Traces/paramsupdate sets it), each
// sign-in event is appended, one log4net XML event a line, to <ApplicationData>\XRT\XCS\umapilib.log,
// the file PrilaNia /Traces/loglist reads.
using System;
using System.Globalization;
using System.IO;
using Microsoft.Win32;

namespace UMAPILib
{
    internal static class UmapiLog
    {
        private static readonly object s_oLock = new object();

        internal static void Write(string p_strLevel, string p_strFormat, params object[] p_arrArgs)
        {
            try
            {
                using (RegistryKey l_oKey = Registry.LocalMachine.OpenSubKey(@"Software\XRT\Common\UMAPI", false))
                {
                    string l_strOn = l_oKey == null ? null : Convert.ToString(l_oKey.GetValue("Debug"));
                    if (string.IsNullOrEmpty(l_strOn) || char.ToUpperInvariant(l_strOn[0]) != 'Y') return;
                }
                string l_strDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "XRT", "XCS");
                Directory.CreateDirectory(l_strDir);
                string l_strLine = "<log4net:event logger=\"UMAPILib\" timestamp=\"" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz", CultureInfo.InvariantCulture)
                    + "\" level=\"" + p_strLevel + "\" thread=\"" + System.Threading.Thread.CurrentThread.ManagedThreadId + "\"><log4net:message>"
                    + System.Security.SecurityElement.Escape(string.Format(p_strFormat, p_arrArgs)) + "</log4net:message></log4net:event>" + Environment.NewLine;
                lock (s_oLock)
                    using (FileStream l_oFile = new FileStream(Path.Combine(l_strDir, "umapilib.log"), FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                    using (StreamWriter l_oWriter = new StreamWriter(l_oFile))
                        l_oWriter.Write(l_strLine);
            }
            catch (Exception)
            {
                // A log that cannot be written never stops a sign-in.
            }
        }
    }
}

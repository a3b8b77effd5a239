using Microsoft.Win32;
using System;
using System.Text.RegularExpressions;
using System.Web;


namespace TorsaTo
{
    public class OdbcSeparator
    {
      

        public OdbcSeparator()
        {
            
        }

        public string Value
        {
            get
            {
                // Semicolon is returned whenever no recognised format is found.
                string retour = ";";
                // HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Office\xx.0\Access Connectivity Engine\Engines\Text
                string format = (string)Registry.LocalMachine
                .OpenSubKey(@"SOFTWARE\Microsoft\Office\16.0\Access Connectivity Engine\Engines\Text", false)
                ?.GetValue("Format");

                // A missing key or missing "Format" value both arrive here as null.
                if (format == null)
                {
                    return retour;
                }

                // The two named formats are matched ignoring case.
                switch (format.ToLower())
                {
                    case "tabdelimited":
                        retour = "\t";
                        break;
                    case "csvdelimited":
                        retour = ",";
                        break;
                    default:
                        // The pattern is case-sensitive and takes exactly one character, so
                        // "Delimited(;)" yields ";", while "delimited(;)" or a multi-character
                        // separator falls back to semicolon.
                        Regex regex = new Regex("Delimited\\((?<separator>.)\\)");
                        Match match = regex.Match(format);
                        if (match.Success)
                        {
                            retour = match.Groups["separator"].Value;
                        }
                        break;
                }

                return retour;
            }
        }
    }
}

// Stand-in for the resource strings of the xcsmcnet component (outside this repository): the
// display names of the licensed products that the licence lists show.
using System.Collections.Generic;
using System.Globalization;

namespace xcsmcnet
{
    public class ResourceManager
    {
        private static readonly Dictionary<string, string> s_oStrings = new Dictionary<string, string>
        {
            { "License.FORMATS", "Formats" },
            { "License.U2", "U2" },
            { "License.PDS", "PDS" },
            { "License.BCP", "BCP" },
            { "License.CONVERTERS", "Converters" },
            { "License.SXA", "SXA" },
            { "License.SXSS", "SXSS" },
        };

        public string GetString(string p_strName, CultureInfo p_oCulture)
        {
            string l_strValue;
            return s_oStrings.TryGetValue(p_strName, out l_strValue) ? l_strValue : null;
        }
    }
}

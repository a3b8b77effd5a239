// Stand-in for the resources of the MibeVio Environment module (outside this repository): the
// licence feature descriptions ("features": the list of feature ids; per id the strings Product,
// Text, Type, Register and Bit). No feature description ships here, so the list is empty.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace MibeVio.Environment
{
    public class ResourceManager
    {
        private static readonly Dictionary<string, string> s_oStrings = new Dictionary<string, string>();

        public string GetString(string p_strName)
        {
            string l_strValue;
            return s_oStrings.TryGetValue(p_strName, out l_strValue) ? l_strValue : null;
        }

        public string GetString(string p_strName, CultureInfo p_oCulture)
        {
            return GetString(p_strName);
        }

        public object GetObject(string p_strName)
        {
            return p_strName == "features" ? new ArrayList() : null;
        }
    }
}

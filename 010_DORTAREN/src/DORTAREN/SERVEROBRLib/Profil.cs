/*
 * Reads details of named format profiles from a profile XML file in the install folder. The
 * constructor loads that file once, from the install path in the local machine registry, and
 * GetValue queries it.
 */
using System;
using System.Text;
using System.Xml.XPath;
using Microsoft.Win32;

namespace DORTAREN.SERVEROBRLib
{
    public class Profil
    {
        private XPathNavigator m_objNavXml;

        public Profil()
        {
            this.m_objNavXml = null;
            if (this.m_objNavXml == null)
            {
                string strDLLPath = "";
                RegistryKey strKeyInstall;
                strKeyInstall = global::Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\RALDEVIO\Common");
                if (strKeyInstall != null)
                {
                    strDLLPath = strKeyInstall.GetValue("INSTALLPATH").ToString();
                    strKeyInstall.Close();
                }
                if (string.Compare(strDLLPath.Substring(strDLLPath.Length - 1, 1), @"\", false) != 0)
                {
                    strDLLPath = strDLLPath + @"\";
                }
                XPathDocument objXPath;
                objXPath = new XPathDocument(strDLLPath + @"\dtspay_profilspay.xml");
                this.m_objNavXml = objXPath.CreateNavigator();
            }
        }
        /// <summary>
        /// Lower-cases only the detail name, so detail elements in the file must be lower-case
        /// while the profile name must match exactly. For example, ("P1", "Separator") reads
        /// //format_list/format[name='P1']/details/separator. Returns the node's string value, or
        /// null when the profile or detail is absent.
        /// </summary>
        public object GetValue(string p_strProfilName, string p_strValueToFind)
        {
            string strValueToFind;
            strValueToFind = p_strValueToFind.ToLower();
            object retobjReturn = null;
            StringBuilder strBXpath;
            XPathNavigator objXpathNavigatorTemp;
            strBXpath = new StringBuilder(256);
            objXpathNavigatorTemp = null;
            strBXpath.AppendFormat("//format_list/format[name='{0}']/details/{1}",
            p_strProfilName, strValueToFind);
            objXpathNavigatorTemp = this.m_objNavXml.SelectSingleNode(strBXpath.ToString());
            if (objXpathNavigatorTemp != null)
            {
                retobjReturn = objXpathNavigatorTemp.Value;
            }
            return retobjReturn;
        }
    }
}

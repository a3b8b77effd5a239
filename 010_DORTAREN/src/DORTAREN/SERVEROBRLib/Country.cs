/*
 * Answers country questions from an ISO code XML file in the program's install folder: whether a
 * code is listed, whether it is in the SEPA zone, and the full list of countries with labels in
 * one language. The constructor loads the file once, from the install path stored in the local
 * machine registry. Every lookup then queries that in-memory navigator.
 */
using Microsoft.Win32;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.XPath;

namespace DORTAREN.SERVEROBRLib
{
    /// <summary>
    /// Holds one country: its code and its label in the requested language.
    /// </summary>
    public class Cntry
    {
        public string Code;

        public string Desc;
    }

    public class Country
    {
        private XPathNavigator m_objNavXml;

        public Country()
        {
            this.m_objNavXml = null;
            if (this.m_objNavXml == null)
            {
                string strDLLPath = "";
                RegistryKey strKeyInstall;
                // Reads the INSTALLPATH value. A trailing backslash is added when missing, before
                // the file name is appended.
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
                objXPath = new XPathDocument(strDLLPath + @"\dtspay_isocodes.xml");
                this.m_objNavXml = objXPath.CreateNavigator();
            }
        }

        /// <summary>
        /// Looks for a countrycode child element of a sepazoneisocountrylist node, whereas
        /// ExistIsoCode matches the code attribute of a country element. Both comparisons are
        /// case-sensitive.
        /// </summary>
        public bool IsInSEPAZone(string p_strCountryCode)
        {
            bool bInSEPAZOne;
            bInSEPAZOne = false;
            StringBuilder strBXpath;
            strBXpath = new StringBuilder(256);
            strBXpath.AppendFormat("//parameters/sepazoneisocountrylist[countrycode='{0}']",
                                        p_strCountryCode);
            if (this.m_objNavXml.SelectSingleNode(strBXpath.ToString()) != null)
            {
                bInSEPAZOne = true;
            }
            return bInSEPAZOne;
        }

        public bool ExistIsoCode(string p_strCountryCode)
        {
            bool bReturn;
            bReturn = false;
            StringBuilder strBXpath;
            strBXpath = new StringBuilder(256);
            strBXpath.AppendFormat("//parameters/isocountrylist/country[@code='{0}']",
                                        p_strCountryCode);
            if (this.m_objNavXml.SelectSingleNode(strBXpath.ToString()) != null)
            {
                bReturn = true;
            }
            return bReturn;
        }

        public List<Cntry> GetCntryList(int p_iLcid)
        {
            List<Cntry> CntryList = new List<Cntry>();
            
            // Every country must carry a label child with the requested lcid. If one is missing,
            // SelectSingleNode returns null and reading its Value throws.
            XPathNodeIterator objXpathNodeIterator = this.m_objNavXml.Select("//parameters/isocountrylist/country");
            while (objXpathNodeIterator.MoveNext())
            {
                Cntry cntry;
                cntry = new Cntry();
                cntry.Code = objXpathNodeIterator.Current.GetAttribute("code", "");
                cntry.Desc = objXpathNodeIterator.Current.SelectSingleNode("label[@lcid = '" + p_iLcid.ToString() + "']").Value;
                CntryList.Add(cntry);
            }
            return CntryList;
        }
    }
}

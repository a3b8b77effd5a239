/*
 * Looks up currencies in the same ISO code XML file that Country reads. The file is loaded once by
 * the constructor, from the registry install path. ExistIsoCode tests whether a code is listed.
 * GetCcyList returns every currency with its label for one language and its number of decimals.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.XPath;

namespace DORTAREN.SERVEROBRLib
{
    /// <summary>
    /// Holds one currency's code, its label, and its count of decimal places.
    /// </summary>
    public class Ccy
    {

        public string Code;

        public string Desc;

        public short NbDec;
    }

    public class Currency
    {
        private XPathNavigator m_objNavXml;
        public Currency()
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
                objXPath = new XPathDocument(strDLLPath + @"\dtspay_isocodes.xml");
                this.m_objNavXml = objXPath.CreateNavigator();
            }
        }
        public string FormatIsoAmount(string p_strCurrency, double p_dblAMOUN)
        {
            return "";
        }
        public string GetIsoSmallHtmlList(uint p_iLocal)
        {
            return "";
        }
        /// <summary>
        /// Matches the code attribute of a currency element exactly, so "EUR" can match while "eur"
        /// does not.
        /// </summary>
        public bool ExistIsoCode(string p_strCurrencyCode)
        {
            bool bReturn;
            bReturn = false;
            StringBuilder strBXpath;
            strBXpath = new StringBuilder(256);
            strBXpath.AppendFormat("//parameters/isocurrencylist/currency[@code='{0}']",
                                    p_strCurrencyCode);
            if (m_objNavXml.SelectSingleNode(strBXpath.ToString()) != null)
            {
                bReturn = true;
            }
            return bReturn;
        }

        public List<Ccy> GetCcyList(int p_iLcid)
        {
            List<Ccy> CcyList = new List<Ccy>();

            // Each currency needs a label for the given lcid and a numeric decimal attribute. A
            // missing label makes reading Value throw, and an empty decimal makes Convert.ToInt16
            // throw FormatException.
            XPathNodeIterator objXpathNodeIterator = m_objNavXml.Select("//parameters/isocurrencylist/currency");
            while (objXpathNodeIterator.MoveNext())
            {
                Ccy ccy;
                ccy = new Ccy();
                ccy.Code = objXpathNodeIterator.Current.GetAttribute("code", "");
                ccy.Desc = objXpathNodeIterator.Current.SelectSingleNode("label[@lcid = '" +
                                        p_iLcid.ToString() + "']").Value;
                ccy.NbDec = Convert.ToInt16(objXpathNodeIterator.Current.GetAttribute("decimal", ""));
                CcyList.Add(ccy);
            }
            return CcyList;
        }
    }
}

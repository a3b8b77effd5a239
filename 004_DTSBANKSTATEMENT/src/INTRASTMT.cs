/*
 * Builds SQL filter fragments that limit which accounts, bank BICs, companies and origins a user
 * may see, then uses them to fetch name lists over ADODB. The constructor picks one of two modes.
 * For the SELFWORKING profile it builds NOT IN subqueries over the user's profile codes. For any
 * other profile it reads the BKINTRADAY model for that profile from the widget XML, decodes base64
 * SQL for the active database dialect, and fills in placeholders. The fragments are kept in fields
 * that AdditionalList reads through m_GetConstraintType, while GroupList only needs the user code.
 */
using System;
using System.Collections.Generic;

namespace DTSBANKSTATEMENT
{
#pragma warning disable CS1591
    public partial class INTRASTMT
    {
        #region members
        public string DsnFi;
        public bool Debug = false;
        /// <summary>
        /// Stays true only when the constructor returns through the SELFWORKING branch;
        /// AdditionalList uses it to choose between running the model's own subquery and querying
        /// DTSPAYPARTIES.
        /// </summary>
        private bool m_bSelfWorking = true;
        /// <summary>
        /// The rights fields hold predicate fragments that start with IN or NOT IN and are meant to
        /// follow a column name in a WHERE clause.
        /// </summary>
        private string m_strCpteRights = "";
        /// <summary>
        /// Both description queries end on a column expression with no comparison, so the caller
        /// must append the comparison and value.
        /// </summary>
        private string m_strCpteDesc = "";
        private string m_strBankDesc = "";
        private string m_strBankBicRights = "";
        private string m_strCompanyRights = "";
        private string m_strOriginRights = "";



        #endregion

        public INTRASTMT(
            System.Xml.XPath.XPathNavigator p_objNavXmlWidget,
            string p_strWidgetProfile,
            string p_strWidgetInitCatalog,
            UMAPILib.UMAPIUser p_oLoggedUser)
        {
            if (Debug)
                System.Console.WriteLine("Widgets BKINTRADAY is working with " + p_strWidgetProfile + " profile.");

            // self
            if (p_strWidgetProfile == "SELFWORKING")
            {
                // With no profiles the list is N'', so each NOT IN (...) subquery stays valid SQL.
                string strPrfls = m_getProfilesList(p_oLoggedUser);

                m_strCpteRights = string.Format(" NOT IN (SELECT COMPTE FROM UM_PROFILES_ACCOUNT WHERE PROFILE_CODE IN ({0})) ", strPrfls);
                m_strCpteDesc = "SELECT XC_TRANSCO.OUTPUT FROM XC_TRANSCO, XC_TABLES WHERE XC_TABLES.NOM = 'RIBs' AND XC_TABLES.ID_TABLE = XC_TRANSCO.ID_TABLE AND CAST(XC_TRANSCO.INPUT AS NCHAR(50))";
                m_strBankDesc = "SELECT XC_TRANSCO.OUTPUT FROM XC_TRANSCO, XC_TABLES WHERE XC_TABLES.NOM = 'BIC_DESC' AND XC_TABLES.ID_TABLE = XC_TRANSCO.ID_TABLE AND XC_TRANSCO.INPUT";
                m_strBankBicRights = string.Format(" NOT IN (SELECT RTRIM(VPNAME) FROM UM_PROFILES_BANK WHERE PROFILE_CODE IN ({0})) ", strPrfls);
                m_strCompanyRights = string.Format(" NOT IN (SELECT VPNAME FROM UM_PROFILES_ENTITY WHERE PROFILE_CODE IN ({0})) ", strPrfls);
                m_strOriginRights = string.Format(" NOT IN (SELECT VPNAME FROM UM_PROFILES_ORIGIN WHERE PROFILE_CODE IN ({0})) ", strPrfls);

                return;
            }

            // The profile name is placed inside the XPath literal, so it selects the model whose m
            // attribute equals it.
            System.Xml.XPath.XPathNavigator objModel = p_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKINTRADAY']/model[@m = '" + p_strWidgetProfile + "']");

            m_bSelfWorking = false;

            if (objModel != null)
            {
                // base64
                string strAD = p_oLoggedUser.IsOracleConnection() ? "ora" : "sql";

                // Each value is base64 of UTF-8 SQL text, decoded and wrapped as " IN (...) ".
                // $UMUSER$ is replaced by the user code with single quotes doubled, so AB'C
                // becomes AB''C inside a SQL string literal.
                m_strCpteRights = string.Format(" IN ({0}) ", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(objModel.SelectSingleNode("security/account/" + strAD).Value.ToString())));
                m_strCpteRights = m_strCpteRights.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                m_strCpteRights = m_strCpteRights.Replace("$UMUSER$", (p_oLoggedUser.Code ?? "").Replace("'", "''"));
                m_strCpteDesc = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(objModel.SelectSingleNode("security/accountdescription/" + strAD).Value.ToString()));
                m_strCpteDesc = m_strCpteDesc.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                m_strBankDesc = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(objModel.SelectSingleNode("security/bankdescription").Value.ToString()));
                m_strBankDesc = m_strBankDesc.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                m_strBankBicRights = string.Format(" IN ({0}) ", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(objModel.SelectSingleNode("security/bankbic/" + strAD).Value.ToString())));
                m_strBankBicRights = m_strBankBicRights.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                m_strBankBicRights = m_strBankBicRights.Replace("$UMUSER$", (p_oLoggedUser.Code ?? "").Replace("'", "''"));
                m_strCompanyRights = string.Format(" IN ({0}) ", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(objModel.SelectSingleNode("security/company/" + strAD).Value.ToString())));
                m_strCompanyRights = m_strCompanyRights.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                m_strCompanyRights = m_strCompanyRights.Replace("$UMUSER$", (p_oLoggedUser.Code ?? "").Replace("'", "''"));
                // In model mode the origin rule is just the profile name as one literal.
                m_strOriginRights = " IN ('" + p_strWidgetProfile + "') ";
            }
            else { throw new Exception("unknown widget model."); }
        }

        // ------------------------------------------------------------------------------------------------------
        #region private members

        private string m_CastTimeStampFieldToSQLDate(string p_field, bool p_bOracle)
        {
            // Example: field F gives TRUNC(F) on Oracle and CAST(F AS DATE) otherwise; both drop
            // the time part.
            return string.Format(p_bOracle ? "TRUNC({0})" : "CAST({0} AS DATE)", p_field);
        }

        private string m_GetConstraintType(int p_iType)
        {
            // Type 1 maps to bank BIC rights, 2 to company rights, and any other value to origin
            // rights.
            return p_iType == 1 ? m_strBankBicRights : p_iType == 2 ? m_strCompanyRights : m_strOriginRights;
        }

        private string m_getProfilesList(UMAPILib.UMAPIUser p_oLoggedUser)
        {
            string strPrfls = "";
            int l_iCount = p_oLoggedUser.Profiles.Count;

            for (int i = 0; i < l_iCount; i++)
            {
                if (i != 0)
                    strPrfls += ",";
                // Produces a comma-separated list of N'...' literals with quotes doubled; profiles
                // A and B give N'A',N'B'.
                strPrfls += "N'" + (((UMAPILib.UMAPIProfile)p_oLoggedUser.Profiles[i]).Code ?? "").Replace("'", "''") + "'";
            }

            return l_iCount == 0 ? "N''" : strPrfls;
        }

        #endregion

        // ------------------------------------------------------------------------------------------------------
        #region public members

        public List<string> AdditionalList(UMAPILib.UMAPIUser p_oLoggedUser, int p_iType)
        {
            List<string> l_lstRet = new List<string>();

            // Each call opens its own connection from the user's connection string and closes it
            // before returning.
            ADODB.Connection l_oCon = new ADODB.Connection();
            ADODB.Command l_oCmd = new ADODB.Command();
            ADODB.Recordset l_oRs = new ADODB.Recordset();
            try
            {
                l_oCon.Open(p_oLoggedUser.ActiveConnection);
                l_oCmd.ActiveConnection = l_oCon;

                    // In model mode the fragment is " IN (subquery) ", and the text between the
                    // first '(' and the last ')' is run as its own query. For example, " IN
                    // (SELECT X FROM T) " becomes "SELECT X FROM T".
                    if (!m_bSelfWorking && (p_iType == 1 || p_iType == 2))
                    {
                        string strPFCons = m_GetConstraintType(p_iType);
                        int iPos0 = strPFCons.IndexOf('(');
                        int iPos1 = strPFCons.LastIndexOf(')');
                        if (iPos0 != -1 || iPos1 != -1)
                            l_oCmd.CommandText = " " + strPFCons.Substring(iPos0 + 1, iPos1 - iPos0 - 1) + " ";
                    }
                    else
                    {
                        // Otherwise DTSPAYPARTIES is filtered by partner type: type 1 checks
                        // IDBIC, and every other type checks VPNAME against the chosen fragment.
                        if (p_iType == 1)
                            l_oCmd.CommandText = string.Format("SELECT VPNAME FROM DTSPAYPARTIES WHERE TYPE_PARTENAIRE = {0} AND IDBIC {1} ORDER BY VPNAME ASC", p_iType, this.m_GetConstraintType(p_iType));
                        else
                            l_oCmd.CommandText = string.Format("SELECT VPNAME FROM DTSPAYPARTIES WHERE TYPE_PARTENAIRE = {0} AND VPNAME {1} ORDER BY VPNAME ASC", p_iType, this.m_GetConstraintType(p_iType));
                    }
                    object RecordsAffected;
                    object l_oParameters = Type.Missing;
                    // The options value -1 is ADO's unspecified option, so ADO works out the
                    // command type from the text.
                    l_oRs = l_oCmd.Execute(out RecordsAffected, ref l_oParameters, -1);
                    while (!l_oRs.EOF)
                        {
                            // Null first-column values are skipped, and every other value is
                            // trimmed before it is added.
                            if (!DBNull.Value.Equals(l_oRs[0]))
                                l_lstRet.Add(l_oRs[0].Trim());
                            l_oRs.MoveNext();
                        }

                l_oCmd = null;
                l_oCon.Close();
                l_oCon = null;
            }
            catch (Exception l_oException)
            {
                // State 1 is ADO's open state; the connection is closed only if it opened, then
                // the error is passed on.
                if (l_oCon != null && l_oCon.State == 1)
                    l_oCon.Close();
                throw l_oException;
            }

            return l_lstRet;
        }

        /// <summary>
        /// Returns the user's own groups and all public groups, limited to group type 0 and
        /// subtypes 0 to 2. Groups come sorted by GRPPUBLIC ascending and then by name.
        /// </summary>
        public List<string> GroupList(UMAPILib.UMAPIUser p_oLoggedUser)
        {
            List<string> l_lstRet = new List<string>();

            ADODB.Connection l_oCon = new ADODB.Connection();
            ADODB.Command l_oCmd = new ADODB.Command();
            ADODB.Recordset l_oRs = new ADODB.Recordset();
            try
            {
                l_oCon.Open(p_oLoggedUser.ActiveConnection);
                l_oCmd.ActiveConnection = l_oCon;

                    l_oCmd.CommandText = string.Format("SELECT GRPNAME, GRPSUBTYPE, GRPPUBLIC FROM DTSGROUP WHERE GRPTYPE = 0 AND GRPSUBTYPE IN (0,1,2) AND (GRPPUBLIC <> 0 OR GRPOWNER = N'{0}') ORDER BY GRPPUBLIC ASC, GRPNAME ASC", (p_oLoggedUser.Code ?? "").Replace("'", "''"));
                    object RecordsAffected;
                    object l_oParameters = Type.Missing;
                    l_oRs = l_oCmd.Execute(out RecordsAffected, ref l_oParameters, -1);
                    while (!l_oRs.EOF)
                    {
                            // Each row is encoded as name;subtype;public, for example
                            // "Treasury;1;0", so callers must split on ';'.
                            l_lstRet.Add(string.Format("{0};{1};{2}", l_oRs["GRPNAME"].Trim(), (int)l_oRs["GRPSUBTYPE"], (int)l_oRs["GRPPUBLIC"]));
                            l_oRs.MoveNext();
                    }

                l_oCmd = null;
                l_oCon.Close();
                l_oCon = null;
            }
            catch (Exception l_oException)
            {
                if (l_oCon != null && l_oCon.State == 1)
                    l_oCon.Close();
                throw l_oException;
            }

            return l_lstRet;
        }

        private static short m_GetCurrencynbDec(List<DORTAREN.SERVEROBRLib.Ccy> l_lstCcy, string p_curr)
        {
           var exCurrency = l_lstCcy.Find((DORTAREN.SERVEROBRLib.Ccy c) => c.Code == p_curr);
           // A currency code not found in the list falls back to 2 decimals, so an unknown code
           // gives 2.
           return (exCurrency != null) ? exCurrency.NbDec : (short)2;
        }

        #endregion
    }
}

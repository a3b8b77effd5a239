/*
 * Builds SQL rights fragments that limit which accounts, banks, companies and origins a logged-in
 * user may see, then uses them to list counterparties and visible groups from the database. The
 * constructor picks one of two modes. For the SELFWORKING profile, it builds NOT IN exclusions
 * from the user's own profiles. For any other profile, it reads base64-encoded SQL for the
 * matching model from the widget XML and wraps it in IN clauses. These fragments live in instance
 * fields that AdditionalList reads through m_GetConstraintType, so the constructor must have
 * completed first. Each query method opens its own ADODB connection from the user's connection
 * string and closes it before returning or rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.XPath;

using UMAPILib;
using DORTAREN;
using DORTAREN.SERVEROBRLib;
using ADODB;

namespace DTSBANKSTATEMENT
{
    public partial class OPESTMT
    {
        public string DsnFi;

        public bool Debug = false;

        //paramétrage relatif au droits
        bool m_bSelfWorking = true;
        /// <summary>
        /// Each rights field holds a fragment such as " IN (...) " or " NOT IN (...) " that is
        /// meant to follow a column name in a WHERE clause. The description fields hold a query
        /// that ends just before a comparison on the input value. m_bSelfWorking stays true only
        /// for the SELFWORKING profile.
        /// </summary>
        string m_strCpteRights = "";
        string m_strCpteDesc = "";
        string m_strBankDesc = "";
        string m_strBankBicRights = "";
        string m_strCompanyRights = "";
        string m_strOriginRights = "";

        public OPESTMT(XPathNavigator p_objNavXmlWidget, string p_strWidgetProfile, string p_strWidgetInitCatalog, UMAPILib.UMAPIUser p_oLoggedUser)
        {

            if (Debug)
                System.Console.WriteLine("Widgets BKOPERATION is working with " + p_strWidgetProfile + " profile.");
           
            //ici il faut déterminer la portée du widget
            if (p_strWidgetProfile == "SELFWORKING")
            {
                // Each profile code becomes an N'...' literal, so the subqueries below exclude
                // anything listed for any of the user's profiles.
                string strProfiles = m_getProfilesList(p_oLoggedUser);
                m_strCpteRights = string.Format(" NOT IN (SELECT COMPTE FROM UM_PROFILES_ACCOUNT WHERE PROFILE_CODE IN ({0})) ", strProfiles);
                m_strCpteDesc = "SELECT XC_TRANSCO.OUTPUT FROM XC_TRANSCO, XC_TABLES WHERE XC_TABLES.NOM = 'RIBs' AND XC_TABLES.ID_TABLE = XC_TRANSCO.ID_TABLE AND CAST(XC_TRANSCO.INPUT AS NCHAR(50))";
                m_strBankDesc = "SELECT XC_TRANSCO.OUTPUT FROM XC_TRANSCO, XC_TABLES WHERE XC_TABLES.NOM = 'BIC_DESC' AND XC_TABLES.ID_TABLE = XC_TRANSCO.ID_TABLE AND XC_TRANSCO.INPUT";
                m_strBankBicRights = string.Format(" NOT IN (SELECT RTRIM(VPNAME) FROM UM_PROFILES_BANK WHERE PROFILE_CODE IN ({0})) ", strProfiles);
                m_strCompanyRights = string.Format(" NOT IN (SELECT VPNAME FROM UM_PROFILES_ENTITY WHERE PROFILE_CODE IN ({0})) ", strProfiles);
                m_strOriginRights = string.Format(" NOT IN (SELECT VPNAME FROM UM_PROFILES_ORIGIN WHERE PROFILE_CODE IN ({0})) ", strProfiles);

            }
            else
            {
                m_bSelfWorking = false;

                // The profile name is matched against the m attribute of a model under the
                // BKOPERATION widget; if no model matches, the exception below is thrown.
                XPathNavigator objNavModel = p_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKOPERATION']/model[@m = '" + p_strWidgetProfile + "']");
                if (objNavModel != null)
                {
                    // The ora or sql child node is chosen by connection type, except for
                    // bankdescription, which has a single node.
                    string strDBOrigin = p_oLoggedUser.IsOracleConnection() ? "ora" : "sql";

                    // Each security node holds base64 UTF-8 SQL. After decoding, $INITCATALOG$
                    // becomes the catalog and $UMUSER$ becomes the user code with quotes doubled.
                    // The result is wrapped in IN ( ) so that AdditionalList can later extract the
                    // inner query.
                    m_strCpteRights = string.Format(" IN ({0}) ", Encoding.UTF8.GetString(Convert.FromBase64String(objNavModel.SelectSingleNode("security/account/" + strDBOrigin).Value.ToString())));
                    m_strCpteRights = m_strCpteRights.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                    m_strCpteRights = m_strCpteRights.Replace("$UMUSER$", (p_oLoggedUser.Code ?? "").Replace("'", "''"));
                    m_strCpteDesc = Encoding.UTF8.GetString(Convert.FromBase64String(objNavModel.SelectSingleNode("security/accountdescription/" + strDBOrigin).Value.ToString()));
                    m_strCpteDesc = m_strCpteDesc.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                    m_strBankDesc = Encoding.UTF8.GetString(Convert.FromBase64String(objNavModel.SelectSingleNode("security/bankdescription").Value.ToString()));
                    m_strBankDesc = m_strBankDesc.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                    m_strBankBicRights = string.Format(" IN ({0}) ", Encoding.UTF8.GetString(Convert.FromBase64String(objNavModel.SelectSingleNode("security/bankbic/" + strDBOrigin).Value.ToString())));
                    m_strBankBicRights = m_strBankBicRights.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                    m_strBankBicRights = m_strBankBicRights.Replace("$UMUSER$", (p_oLoggedUser.Code ?? "").Replace("'", "''"));

                    m_strCompanyRights = string.Format(" IN ({0}) ", Encoding.UTF8.GetString(Convert.FromBase64String(objNavModel.SelectSingleNode("security/company/" + strDBOrigin).Value.ToString())));
                    m_strCompanyRights = m_strCompanyRights.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                    m_strCompanyRights = m_strCompanyRights.Replace("$UMUSER$", (p_oLoggedUser.Code ?? "").Replace("'", "''"));
                    // Origin rights do not come from the XML: the profile name itself is the only
                    // allowed origin.
                    m_strOriginRights = " IN ('" + m_EscapeSqlLiteral(p_strWidgetProfile) + "') ";
                }
                else
                {
                    throw new System.Exception("unknown widget model.");
                }
            }
            
        }


        /// <summary>
        /// Reduces a timestamp column to a date: TRUNC(col) on Oracle, CAST(col AS DATE) otherwise.
        /// </summary>
        private string m_CastTimeStampFieldToSQLDate(string p_field, bool p_bOracle)
        {
            return string.Format(p_bOracle ? "TRUNC({0})" : "CAST({0} AS DATE)", p_field);
        }

        //p_iType=1: bank counterparty / p_iType=2: company counterparty / p_iType=3: origin counterparty
        private string m_GetConstraintType(int p_iType)
        {
            // Any type other than 1 or 2 falls back to the origin rights.
            switch (p_iType)
            {
                case 1: 
                    return m_strBankBicRights;
                case 2: 
                    return m_strCompanyRights;
                default:
                    return m_strOriginRights;
            }
        }

        /// <summary>
        /// Joins the user's profile codes as quoted N-literals, e.g. A and B'C give N'A',N'B''C'.
        /// With no profiles it returns N'', which keeps the IN (...) list valid.
        /// </summary>
        private string m_getProfilesList(UMAPILib.UMAPIUser p_oLoggedUser)
        {
            string strProfiles = "";
            int nCount = p_oLoggedUser.Profiles.Count;
            for (int i = 0; i < nCount; i++)
            {
                if (i != 0)
                    strProfiles += ",";
                strProfiles += "N'" + m_EscapeSqlLiteral(p_oLoggedUser.Profiles[i].Code) + "'";
            }
            return nCount == 0 ? "N''" : strProfiles;
        }

        private static string m_EscapeSqlLiteral(string p_value)
        {
            // Doubles single quotes so the value can sit inside a SQL string literal; null is
            // returned as null.
            return p_value == null ? p_value : p_value.Replace("'", "''");
        }

        /****************************/
        /* méthodes de reconstruction des listes sans topdown */
        /***************************/
        public List<string> AdditionalList(UMAPILib.UMAPIUser p_oLoggedUser, int p_iType) //p_iType=1: bank counterparty
                                                                                          //p_iType=2: company counterparty
                                                                              //p_iType=3: origin counterparty
        {
            // Returns the trimmed, non-null names of the counterparties the user may see for the
            // given type (1 bank, 2 company, 3 origin).
            List<string> fullList = new List<string>();

            ADODB.Connection objConn = new ADODB.Connection();
            ADODB.Command objComm = new ADODB.Command();
            ADODB.Recordset objRs = new ADODB.Recordset();

            try
            {
                object qResult;
                objConn.Open((string)p_oLoggedUser.ActiveConnection, "", "", -1);
                objComm.ActiveConnection = objConn;
                // Outside SELFWORKING, the bank and company fragments have the form " IN
                // (subquery) ". The text between the first '(' and the last ')' is run as a query
                // on its own, e.g. " IN (SELECT A FROM B) " gives " SELECT A FROM B ".
                if (!m_bSelfWorking && (p_iType == 1 || p_iType == 2))
                {
                    string strConstraint = m_GetConstraintType(p_iType);
                    int nValuesStartIndex = strConstraint.IndexOf('(');
                    int nValuesEndIndex = strConstraint.LastIndexOf(')');
                    if ((nValuesStartIndex != -1) || (nValuesEndIndex != -1))
                        objComm.CommandText = string.Concat(' ', strConstraint.Substring(nValuesStartIndex + 1, nValuesEndIndex - nValuesStartIndex - 1), ' ');
                }
                else
                {
                    // Origin lists, and every list in SELFWORKING mode, filter DTSPAYPARTIES by
                    // the stored fragment. Bank counterparties are matched on IDBIC, the others on
                    // VPNAME, and TYPE_PARTENAIRE equals the type number.
                    if (p_iType == 1)
                        objComm.CommandText = string.Format(@"SELECT VPNAME FROM DTSPAYPARTIES WHERE TYPE_PARTENAIRE = {0} AND IDBIC {1} ORDER BY VPNAME ASC"
                  , p_iType, m_GetConstraintType(p_iType));
                    else
                        objComm.CommandText = string.Format(@"SELECT VPNAME FROM DTSPAYPARTIES WHERE TYPE_PARTENAIRE = {0} AND VPNAME {1} ORDER BY VPNAME ASC"
                  , p_iType, m_GetConstraintType(p_iType));
                }

                objRs = (ADODB.Recordset)objComm.Execute(out qResult, Type.Missing, -1);

                while (!objRs.EOF)
                {
                    // Only the first column is read; NULL values are skipped.
                    if (!System.DBNull.Value.Equals(objRs[0]))
                        fullList.Add(objRs[0].Trim());

                    objRs.MoveNext();
                }

                objComm = null;
                objConn.Close();
                objConn = null;
            }
            catch (Exception ex)
            {
                // Closes the connection only if it is still open, then rethrows to the caller.
                if (objConn != null)
                    if (objConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                        objConn.Close();
                throw ex;
            }
            return fullList;
        }

        /*
         * This function returns the list of groups (name;subtype;public) that can be seen by "p_oLoggedUser"
         * 
         * The param p_oLoggedUser : the loged in user.
         */
        public List<string> GroupList(UMAPILib.UMAPIUser p_oLoggedUser)
        {
            List<string> l_lstGroupInfo = new List<string>();

            ADODB.Connection objConn = new ADODB.Connection();
            ADODB.Command objComm = new ADODB.Command();
            ADODB.Recordset objRs = new ADODB.Recordset();

            try
            {
                object qResult;
                objConn.Open((string)p_oLoggedUser.ActiveConnection, "", "", -1);
                objComm.ActiveConnection = objConn;

                // Keeps groups of type 0 with subtype 0 to 2 that are either public or owned by
                // this user, with the user code escaped. Private groups (GRPPUBLIC 0) sort first,
                // and each block is ordered by name.
                objComm.CommandText = string.Format("SELECT GRPNAME, GRPSUBTYPE, GRPPUBLIC FROM DTSGROUP WHERE GRPTYPE = 0 AND GRPSUBTYPE IN (0,1,2) AND (GRPPUBLIC <> 0 OR GRPOWNER = N'{0}') ORDER BY GRPPUBLIC ASC, GRPNAME ASC", m_EscapeSqlLiteral(p_oLoggedUser.Code));

                objRs = (ADODB.Recordset)objComm.Execute(out qResult, Type.Missing, -1);

                while (!objRs.EOF)
                {
                    // Each row becomes "name;subtype;public", e.g. group Ops, subtype 1, private
                    // gives "Ops;1;0".
                    l_lstGroupInfo.Add(string.Format("{0};{1};{2}", objRs["GRPNAME"].Trim(), (int)objRs["GRPSUBTYPE"], (int)objRs["GRPPUBLIC"]));
                    objRs.MoveNext();
                }

                objComm = null;
                objConn.Close();
                objConn = null;
            }
            catch (Exception ex)
            {
                if (objConn != null)
                    if (objConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                        objConn.Close();
                throw ex;
            }
            return l_lstGroupInfo;
        }

        //récupération du nombre de décimal associé à une devise donnée
        private static short m_GetCurrencynbDec(List<Ccy> l_lstCcy, string p_curr)
        {
            // Currency codes are compared exactly; an unknown code defaults to 2 decimals.
            Ccy objCcy = l_lstCcy.Find(c => ((Ccy)c).Code == p_curr);
            return objCcy != null ? objCcy.NbDec : (short)2;
        }


        /// <summary>
        /// Builds AND clauses that drop PDNG or INFO rows when the matching flag is "0", while
        /// still keeping rows with a NULL status. For example, ("T","0","1") gives " AND (T.STATUS
        /// &lt;&gt; N'PDNG' OR T.STATUS IS NULL)", and any value other than "0" adds nothing.
        /// </summary>
        public string m_GetStatusSQL(string p_sTableName, string p_sWithPendingStatus, string p_sWithInfoStatus)
        {
            string l_sSQL = "";

            if (p_sWithPendingStatus == "0")
                l_sSQL += string.Format(" AND ({0}.STATUS <> N'PDNG' OR {0}.STATUS IS NULL)", p_sTableName);
            if (p_sWithInfoStatus == "0")
                l_sSQL += string.Format(" AND ({0}.STATUS <> N'INFO' OR {0}.STATUS IS NULL)", p_sTableName);

            return l_sSQL;
        }//fin fonction
    }//fin class
}

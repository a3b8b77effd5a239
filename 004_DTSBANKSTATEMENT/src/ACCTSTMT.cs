/*
 * Builds SQL predicate fragments that limit which accounts, bank BICs, companies and origins a
 * logged-in user can see, and uses them to read value lists from the database. The constructor
 * picks one of two modes: the "SELFWORKING" profile gives NOT IN exclusions against the profile
 * tables for all of the user's profiles, and any other profile decodes Base64 SQL from its widget
 * XML model and wraps it in IN lists. AdditionalList and GroupList each open their own ADODB
 * connection from the user's connection string, copy a recordset into strings and close the
 * connection, also before rethrowing a failure. Small helpers produce Oracle or SQL Server date
 * expressions.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using ADODB;
using UMAPILib;
using DORTAREN.SERVEROBRLib;

namespace DTSBANKSTATEMENT
{
    public partial class ACCTSTMT
    {
        public string DsnFi;
        public bool   Debug = false;

        /// <summary>
        /// Stays true only in the SELFWORKING branch; AdditionalList reads it to decide whether the
        /// decoded fragment is run as a query on its own.
        /// </summary>
        private bool  m_bSelfWorking = true;

        /// <summary>
        /// The rights fields hold predicates starting with " IN (" or " NOT IN (" that callers
        /// append after a column name; the description fields hold SELECT text that stops just
        /// before a comparison.
        /// </summary>
        private string m_strCpteRights = "";
        private string m_strCpteDesc = "";
        private string m_strBankDesc = "";
        private string m_strBankBicRights = "";
        private string m_strCompanyRights = "";
        private string m_strOriginRights = "";
        
        public ACCTSTMT(XPathNavigator p_objNavXmlWidget, string p_strWidgetProfile, string p_strWidgetInitCatalog, UMAPIUser p_oLoggedUser)
        {
            if (Debug)
                System.Console.WriteLine("Widgets BKACCOUNT is working with " + p_strWidgetProfile + " profile.");

            if (p_strWidgetProfile == "SELFWORKING")
            {
                // Returns a comma-separated list of N'...' literals, one per profile, which fills
                // every IN clause below.
                string oProfileListItem = m_getProfilesList((p_oLoggedUser));
                
                this.m_strCpteRights      = String.Format(" NOT IN (SELECT COMPTE FROM UM_PROFILES_ACCOUNT WHERE PROFILE_CODE IN ({0})) ",
                                            oProfileListItem);
                // Ends on the CAST of INPUT, so the caller must append the comparison and value
                // that select the row.
                this.m_strCpteDesc        = "SELECT XC_TRANSCO.OUTPUT FROM XC_TRANSCO, XC_TABLES WHERE XC_TABLES.NOM = 'RIBs' AND XC_TABLES.ID_TABLE = XC_TRANSCO.ID_TABLE AND CAST(XC_TRANSCO.INPUT AS NCHAR(50))";
                this.m_strBankDesc        = "SELECT XC_TRANSCO.OUTPUT FROM XC_TRANSCO, XC_TABLES WHERE XC_TABLES.NOM = 'BIC_DESC' AND XC_TABLES.ID_TABLE = XC_TRANSCO.ID_TABLE AND XC_TRANSCO.INPUT";
                this.m_strBankBicRights   = String.Format(" NOT IN (SELECT RTRIM(VPNAME) FROM UM_PROFILES_BANK WHERE PROFILE_CODE IN ({0})) ",
                                            oProfileListItem);
                this.m_strCompanyRights   = String.Format(" NOT IN (SELECT VPNAME FROM UM_PROFILES_ENTITY WHERE PROFILE_CODE IN ({0})) ",
                                            oProfileListItem);
                this.m_strOriginRights    = String.Format(" NOT IN (SELECT VPNAME FROM UM_PROFILES_ORIGIN WHERE PROFILE_CODE IN ({0})) ",
                                            oProfileListItem);
            }
            else
            {
                m_bSelfWorking = false;
                // The profile name is spliced into the XPath literal as given, so it must not
                // contain a single quote.
                XPathNavigator oModelNode  = p_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKACCOUNT']/model[@m = '" + p_strWidgetProfile + "']");
                if (oModelNode != null)
                {
                    // Picks the "ora" or "sql" child node of each security entry; bankdescription
                    // is read without this suffix.
                    string strDBMS = p_oLoggedUser.IsOracleConnection() ? "ora" : "sql";
                    
                    this.m_strCpteRights = String.Format(" IN ({0}) ", 
                        System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(oModelNode.SelectSingleNode("security/account/" + strDBMS).Value.ToString())));
                    // $INITCATALOG$ and $UMUSER$ are placeholders in the decoded fragment,
                    // replaced with the catalog as given and the user code with single quotes
                    // doubled.
                    this.m_strCpteRights = this.m_strCpteRights.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                    this.m_strCpteRights = this.m_strCpteRights.Replace("$UMUSER$", (p_oLoggedUser.Code ?? "").Replace("'", "''"));

                    // Unlike the rights fragments, the description is not wrapped in IN ( ) and
                    // gets no $UMUSER$ replacement.
                    this.m_strCpteDesc = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(oModelNode.SelectSingleNode("security/accountdescription/" + strDBMS).Value.ToString()));
                    this.m_strCpteDesc = this.m_strCpteDesc.Replace("$INITCATALOG$", p_strWidgetInitCatalog);

                    this.m_strBankDesc = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(oModelNode.SelectSingleNode("security/bankdescription").Value.ToString()));
                    this.m_strBankDesc = this.m_strBankDesc.Replace("$INITCATALOG$", p_strWidgetInitCatalog);

                    this.m_strBankBicRights = String.Format(" IN ({0}) ", 
                        System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(oModelNode.SelectSingleNode("security/bankbic/" + strDBMS).Value.ToString())));
                    this.m_strBankBicRights = this.m_strBankBicRights.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                    this.m_strBankBicRights = this.m_strBankBicRights.Replace("$UMUSER$", (p_oLoggedUser.Code ?? "").Replace("'", "''"));

                    this.m_strCompanyRights = String.Format(" IN ({0}) ", 
                        System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(oModelNode.SelectSingleNode("security/company/" + strDBMS).Value.ToString())));
                    this.m_strCompanyRights = this.m_strCompanyRights.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                    this.m_strCompanyRights = this.m_strCompanyRights.Replace("$UMUSER$", (p_oLoggedUser.Code ?? "").Replace("'", "''"));

                    // In model mode the only allowed origin is the profile name itself, with
                    // quotes doubled.
                    this.m_strOriginRights = " IN ('" + p_strWidgetProfile.Replace("'", "''") + "') ";
                                        
                }
                else
                {
                    throw new Exception("unknown widget model.");
                }
            }
        }

        #region global

        /// <summary>
        /// Formats only the date part as yyyy-MM-dd, so any time of day is dropped before
        /// conversion.
        /// </summary>
        private string m_CastDateTimeToSQLDate(DateTime dt, bool p_bOracle)
        {
            return m_CastStringToSQLDate(dt.ToString("yyyy-MM-dd"), p_bOracle);
        }

        private string m_CastStringToSQLDate(string p_date, bool p_bOracle)
        {
            // Oracle needs TO_DATE with an explicit pattern; SQL Server casts the ISO string
            // directly.
            return (p_bOracle) ? String.Format("CAST(TO_DATE('{0}','YYYY-MM-DD') AS DATE)", p_date) : String.Format("CAST('{0}' AS DATE)", p_date);
        }
        
        private string m_CastTimeStampFieldToSQLDate(string p_field, bool p_bOracle)
        {
            // TRUNC on Oracle and CAST AS DATE on SQL Server both strip the time from a timestamp
            // column so it compares with the date literals above.
            return String.Format((p_bOracle) ? "TRUNC({0})" : "CAST({0} AS DATE)", p_field);
        }

        /// <summary>
        /// Opens the connection and, for Oracle only, runs an ALTER SESSION that turns off the
        /// cost-based predicate push setting for that session before any query.
        /// </summary>
        private void m_OpenConnection(ADODB.Connection p_oConn, UMAPIUser p_oLoggedUser)
        {
            p_oConn.Open(p_oLoggedUser.ActiveConnection, "", "");

            if (p_oLoggedUser.IsOracleConnection())
            {
                object oParam;
                string sSQLQuery = "alter session set \"_optimizer_push_pred_cost_based\" = false";
                ADODB.Command oSQLComm = new ADODB.Command();
                oSQLComm.ActiveConnection = p_oConn;
                oSQLComm.CommandText = sSQLQuery;
                oSQLComm.Execute(out oParam, System.Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
        }

        /// <summary>
        /// Type 1 maps to the bank BIC constraint, 2 to the company constraint and every other
        /// value to the origin constraint.
        /// </summary>
        private string m_GetConstraintType(int p_iType)
        {
            if (p_iType == 1)            
            {
                return m_strBankBicRights;
            }
            else
            {
                return ((p_iType == 2) ? m_strCompanyRights : m_strOriginRights);
            }
        }

        private string m_getProfilesList(UMAPILib.UMAPIUser p_oLoggedUser)
        {
            
                
            string oProfileListItems = "";
            // The profile count is read once; each profile code has its quotes doubled before
            // being wrapped in N'...'.
            int oProfileCount = ((UMAPILib.UMAPIProfiles)p_oLoggedUser.Profiles).Count;
            for (int i = 0; i < oProfileCount; i++)
            {

                if (i != 0)
                    oProfileListItems += ",";

                oProfileListItems += "N'" + ((UMAPILib.UMAPIProfile)((UMAPILib.UMAPIProfiles)p_oLoggedUser.Profiles)[i]).Code.Replace("'", "''") + "'";
                
            }
            // With no profiles the result is N'' so that IN (...) never becomes an empty list.
            return (oProfileCount == 0) ? "N''" : oProfileListItems;
        }
        
        #endregion

        public List<string> AdditionalList(UMAPIUser p_oLoggedUser, int p_iType)
        {
            List<string>    items = new List<string>();
            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command   oSQLComm = new ADODB.Command();
            ADODB.Recordset oRs = new ADODB.Recordset();

            try
            {
                oConn.Open(p_oLoggedUser.ActiveConnection, "", "");
                
                oSQLComm.ActiveConnection = oConn;

                // In model mode for types 1 and 2 the decoded query itself is executed; for " IN
                // (SELECT X FROM T) " start is 4, end is the final parenthesis, and the substring
                // gives "SELECT X FROM T".
                if (!m_bSelfWorking && (p_iType == 1 || p_iType == 2)) // bank-bic or beneficiary/issuer name
                {
                    string strRights = m_GetConstraintType(p_iType);
                    int start = strRights.IndexOf('(');
                    int end = strRights.LastIndexOf(')');
                    if (start != -1 || end != -1) // all items from the list, based on security constraints
                       oSQLComm.CommandText = " " + strRights.Substring(start + 1, (end - start) - 1) + " ";

                }
                else
                {
                    // Otherwise partners of the given type are read from DTSPAYPARTIES, with type
                    // 1 filtered on IDBIC and other types on VPNAME against the matching
                    // constraint.
                    if(p_iType == 1)
                    {
                        oSQLComm.CommandText = String.Format("SELECT VPNAME FROM DTSPAYPARTIES WHERE TYPE_PARTENAIRE = {0} AND IDBIC {1} ORDER BY VPNAME ASC", p_iType, m_GetConstraintType(p_iType));
                    }
                    else
                    {
                        oSQLComm.CommandText = String.Format("SELECT VPNAME FROM DTSPAYPARTIES WHERE TYPE_PARTENAIRE = {0} AND VPNAME {1} ORDER BY VPNAME ASC", p_iType, m_GetConstraintType(p_iType));
                    }
                }

                object oParam;
                // Every query here returns its values in the first column, which the loop below
                // reads.
                oRs = oSQLComm.Execute(out oParam, System.Type.Missing, (int)ADODB.ExecuteOptionEnum.adOptionUnspecified);

                while (!oRs.EOF)
                {
                    // Null values are skipped and the rest are trimmed before being added.
                    if (!System.DBNull.Value.Equals(oRs[0]))
                        items.Add(oRs[0].Trim());

                    oRs.MoveNext();
                }
                oSQLComm = null;
                oConn.Close();
                oConn = null;
            }
            catch (Exception ex)
            {
                // Closes the connection only if it is still open, then passes the error on to the
                // caller.
                if (oConn != null && oConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    oConn.Close();

                throw ex;
            }
            return items;
        }
        
        public List<string> GroupList(UMAPIUser p_oLoggedUser)
        {
            List<string>    items = new List<string>();
            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command   oSQLComm = new ADODB.Command();
            ADODB.Recordset oRs = new ADODB.Recordset();
            try
            {
                oConn.Open(p_oLoggedUser.ActiveConnection, "", "");

                oSQLComm.ActiveConnection = oConn;
                // Groups of type 0 and subtypes 0 to 2 are returned when public or owned by the
                // user.
                oSQLComm.CommandText = String.Format("SELECT GRPNAME, GRPSUBTYPE, GRPPUBLIC FROM DTSGROUP WHERE GRPTYPE = 0 AND GRPSUBTYPE IN (0,1,2) AND (GRPPUBLIC <> 0 OR GRPOWNER = N'{0}') ORDER BY GRPPUBLIC ASC, GRPNAME ASC", (p_oLoggedUser.Code ?? "").Replace("'", "''"));

                object oParam;
                oRs = oSQLComm.Execute(out oParam, System.Type.Missing, (int)ADODB.ExecuteOptionEnum.adOptionUnspecified);

                while (!oRs.EOF)
                {
                    // Each item is "name;subtype;public", for example a public subtype 1 group
                    // gives "Sales;1;1"; callers must split on ';'.
                    items.Add(String.Format("{0};{1};{2}", oRs["GRPNAME"].Trim(), (int)oRs["GRPSUBTYPE"], (int)oRs["GRPPUBLIC"]));
                    oRs.MoveNext();
                }
                oSQLComm = null;
                oConn.Close();
                oConn = null;
            }
            catch (Exception ex)
            {
                // Same cleanup as in AdditionalList: an open connection is closed before the
                // exception is rethrown.
                if (oConn != null && oConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    oConn.Close();

                throw ex;
            }
            return items;
        }
        
        /// <summary>
        /// Looks up the currency by exact code match; a code missing from the list gets the default
        /// of 2 decimals, while a listed code with NbDec 0 returns 0.
        /// </summary>
        private static short m_GetCurrencynbDec(List<Ccy> l_lstCcy, string p_curr)
        {
            Ccy foundCcy = l_lstCcy.Find(c => c.Code == p_curr);
            return (foundCcy != null) ? foundCcy.NbDec : (short)2;
        }        
    }
}

/*
 * Builds SQL conditions that limit the bank and origin lists a logged-in user may see, then runs
 * the matching query over ADODB and returns the names it finds. The constructor picks one of two
 * modes. With the SELFWORKING profile it excludes names listed for the user's profiles. With any
 * other profile it reads Base64-encoded SQL for that model from the widget XML and includes only
 * those names. The constructor stores the conditions in fields that m_GetConstraintType passes to
 * AdditionalList. m_GetCurrencynbDec is a separate lookup of a currency's decimal count.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Text;

using DORTAREN;
using DORTAREN.SERVEROBRLib;
using UMAPILib;


namespace DTSBANKSTATEMENT
{
    public partial class STATUSSTMT
    {
        public Boolean Debug = false;

        /// <summary>
        /// Set to false only when a named model is used; AdditionalList reads it to decide whether
        /// the type 1 list comes straight from the configured bank query.
        /// </summary>
        private Boolean m_bSelfWorking = true;

        // managing rights
        private string m_strBankDesc = "";
        /// <summary>
        /// Each rights field holds a condition tail such as " IN (...) " or " NOT IN (...) ", meant
        /// to follow a column name in a WHERE clause.
        /// </summary>
        private string m_strBankBicRights = "";
        private string m_strOriginRights = "";

        public STATUSSTMT(XPathNavigator p_objNavXmlWidget, string p_strWidgetProfile, string p_strWidgetInitCatalog, UMAPIUser p_oLoggedUser)
        {
            if (Debug) Console.WriteLine("Widgets BKSTATUS is working with " + p_strWidgetProfile + " profile.");

            // get the list of user profiles for rights managing
            if (p_strWidgetProfile == "SELFWORKING")
            {
                // Profile codes come back already quoted, e.g. N'A',N'B', ready to drop into the
                // IN lists below.
                string ProfilesList = m_getProfilesList(p_oLoggedUser);

                // managing rights

                // Selfworking Origin/Bank lists Full Database
                m_strBankDesc = "SELECT XC_TRANSCO.OUTPUT FROM XC_TRANSCO, XC_TABLES WHERE XC_TABLES.NOM = 'BIC_DESC' AND XC_TABLES.ID_TABLE = XC_TRANSCO.ID_TABLE AND XC_TRANSCO.INPUT";
                // In this mode rights work by exclusion: a BIC or origin listed for any of the
                // user's profiles is filtered out.
                m_strBankBicRights = string.Format(" NOT IN (SELECT RTRIM(VPNAME) FROM UM_PROFILES_BANK WHERE PROFILE_CODE IN ({0})) ", ProfilesList);
                m_strOriginRights = string.Format(" NOT IN (SELECT VPNAME FROM UM_PROFILES_ORIGIN WHERE PROFILE_CODE IN ({0})) ", ProfilesList);

            }
            else
            {
                // Directly specified bank model
                m_bSelfWorking = false;

                // The model is matched by profile name inside the BKSTATUS widget node of the XML.
                XPathNavigator l_oBankConnectionNode = p_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKSTATUS']/model[@m = '" + p_strWidgetProfile + "']");

                if (l_oBankConnectionNode != null)
                {
                    // Picks the Oracle or SQL Server variant of the bank BIC query from the
                    // model's security node.
                    string l_strSQLorORAsection = p_oLoggedUser.IsOracleConnection() ? "ora" : "sql"; // mandatory Encoding because unicode chars => BIC desc coming from the where clause

                    // Managing BIC access rights
                    m_strBankDesc = Encoding.UTF8.GetString(Convert.FromBase64String(l_oBankConnectionNode.SelectSingleNode("security/bankdescription").Value.ToString()));
                    // Placeholders are replaced only after Base64 decoding, so $INITCATALOG$ in
                    // the decoded SQL becomes the widget's catalog name.
                    m_strBankDesc = m_strBankDesc.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                   
                    // Wrapping the decoded query as IN (...) lets AdditionalList later cut it back
                    // out between the first '(' and the last ')'.
                    m_strBankBicRights = string.Format(" IN ({0}) ", Encoding.UTF8.GetString(Convert.FromBase64String(l_oBankConnectionNode.SelectSingleNode("security/bankbic/" + l_strSQLorORAsection).Value.ToString())));
                    m_strBankBicRights = m_strBankBicRights.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                    // The user code is quote-escaped before it replaces $UMUSER$ inside the SQL.
                    m_strBankBicRights = m_strBankBicRights.Replace("$UMUSER$", m_EscapeSQLString(p_oLoggedUser.Code));

                    // Managing origin access rights
                    m_strOriginRights = " IN ('" + m_EscapeSQLString(p_strWidgetProfile) + "') ";

                }
                else
                {
                    // Thrown when no model element matches the profile, so no rights fields are
                    // left half set.
                    throw new Exception("unknown widget model.");
                }
            }

        }

        private static string m_EscapeSQLString(string p_value)
        {
            // Doubles single quotes so the value can sit inside a '...' literal, e.g. O'Neil
            // becomes O''Neil; null becomes an empty string.
            return p_value == null ? "" : p_value.Replace("'", "''");
        }

        private string m_CastTimeStampFieldToSQLDate(string p_field, Boolean p_bOracle)
        {
            // Oracle truncates to the day with TRUNC, others cast to DATE; field D gives TRUNC(D)
            // or CAST(D AS DATE).
            return string.Format((p_bOracle ? "TRUNC({0})" : "CAST({0} AS DATE)"), p_field);
        }

        private string m_GetConstraintType(int p_iType)
        {
            string l_strSQLORARights;

            // Type 1 selects bank BIC rights; every other type, including 0 or negative values,
            // falls back to origin rights.
            switch (p_iType)
            {
                case 1:
                    l_strSQLORARights = m_strBankBicRights;
                    break;
                default:
                    l_strSQLORARights = m_strOriginRights;
                    break;
            }

            return l_strSQLORARights;
        }

        private string m_getProfilesList(UMAPIUser p_oLoggedUser)
        {
            string l_sProfilesList = "";

            int l_iProfilesCount = p_oLoggedUser.Profiles.Count;
            for (int i = 0; i < l_iProfilesCount; i++)
            {
                if (i != 0) l_sProfilesList += ",";
                l_sProfilesList += "N'" + m_EscapeSQLString(p_oLoggedUser.Profiles[i].Code) + "'";
            }

            // With no profiles the list becomes N'' so the IN clause is never an empty IN ().
            if (l_iProfilesCount == 0) l_sProfilesList = "N''";

            return l_sProfilesList;
        }

        public List<String> AdditionalList(UMAPIUser p_oLoggedUser, int p_iType)
        {
            List<String> l_arrAdditionalList = new List<String>();

            ADODB.Connection l_oADOCnx = new ADODB.Connection();
            ADODB.Command oCmdGet = new ADODB.Command();

            ADODB.Recordset oRS = new ADODB.Recordset();

            try
            {
                l_oADOCnx.Open(p_oLoggedUser.ActiveConnection, "", "", -1);

                oCmdGet.ActiveConnection = l_oADOCnx;

                object recAffected;

                // For type 1 outside self-working mode, the configured select is run
                // directly rather than filtering DTSPAYPARTIES.
                if (!m_bSelfWorking && p_iType == 1) // Check the "all" original list
                {
                    string l_strSQLORARights = m_GetConstraintType(p_iType);

                    // For " IN (SELECT ...) " the first '(' and last ')' enclose the whole
                    // configured query, so the text between them is run on its own.
                    int l_sStart = l_strSQLORARights.IndexOf('(');
                    int l_sEnd = l_strSQLORARights.LastIndexOf(')');

                    // When neither bracket is found, the command text is left unset.
                    if (!(l_sStart == -1 && l_sEnd == -1))
                        oCmdGet.CommandText = string.Concat(" ", l_strSQLORARights.Substring(l_sStart + 1, l_sEnd - l_sStart - 1), " ");
                }
                else
                {
                    // Type 1 rows are filtered on IDBIC, other types on VPNAME, each with the
                    // stored rights condition.
                    if (p_iType == 1)
                        oCmdGet.CommandText = string.Format("SELECT VPNAME FROM DTSPAYPARTIES WHERE TYPE_PARTENAIRE = {0} AND IDBIC {1} ORDER BY VPNAME ASC", p_iType, m_GetConstraintType(p_iType));
                    else
                        oCmdGet.CommandText = string.Format("SELECT VPNAME FROM DTSPAYPARTIES WHERE TYPE_PARTENAIRE = {0} AND VPNAME {1} ORDER BY VPNAME ASC", p_iType, m_GetConstraintType(p_iType));

                }
                // The command runs synchronously, so the recordset is open when the loop below
                // reads it.
                oRS = oCmdGet.Execute(out recAffected, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdText);
                while (!oRS.EOF)
                {
                    // Null values are skipped and the rest are trimmed before being added.
                    if (oRS.Fields[0].Value.Equals(DBNull.Value) == false) l_arrAdditionalList.Add(oRS.Fields[0].Value.Trim());
                    oRS.MoveNext();
                }

                oCmdGet = null;

                l_oADOCnx.Close();
                l_oADOCnx = null;
            }
            catch (Exception exp)
            {
                // Closes the connection only if it is open, then passes the error on to the
                // caller.
                if (l_oADOCnx != null && l_oADOCnx.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    l_oADOCnx.Close();

                throw exp;
            }

            return l_arrAdditionalList;
        }

        private static short m_GetCurrencynbDec(List<Ccy> l_lstCcy, string p_curr)
        {
            Ccy l_oCcy = l_lstCcy.Find(c => c.Code == p_curr);

            // A currency code not found in the list defaults to 2 decimals.
            return l_oCcy != null ? l_oCcy.NbDec : (short)2;
        }
    }
}

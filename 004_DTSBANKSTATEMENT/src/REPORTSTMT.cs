/*
 * Builds the SQL fragments that limit which origins, accounts and banks a user may see for bank
 * statement reports, then runs them over ADODB to fill lists and check requests. The constructor
 * sets the shared fields m_strOriginRights, m_strAccountList and m_strBankList. In SELFWORKING
 * mode they come from profile codes; otherwise they come from base64 SQL templates in the widget
 * XML. The origin, account and bank methods and the checks read those fields, so they rely on the
 * constructor having finished. The list and count methods each open their own connection from the
 * user's ActiveConnection and close it before returning or rethrowing.
 */
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.XPath;

namespace DTSBANKSTATEMENT
{
    public partial class REPORTSTMT
    {
        public const String _NO_ACTIVATION_MSG_ = "Activation is disabled";
        /// <summary>
        /// Message thrown by m_Check4eyes when the same user would act twice on a report.
        /// </summary>
        public const String _4EYES_ERROR_MSG_ = "4 eyes error";

        /// <summary>
        /// Status value bound as the query parameter in CountInactive.
        /// </summary>
        public const Int32 _STATUS_INACTIF_ = 0;
        public const Int32 _STATUS_ACTIF_ = 1;

        public string DsnFi { get; set; }

        /// <summary>
        /// Returns the profile codes as a comma-separated SQL list of N'…' literals, with quotes
        /// doubled. For profiles A and O'B it gives N'A',N'O''B'. With no profiles it returns N''
        /// so that an IN (…) clause built on it stays valid SQL.
        /// </summary>
        private string m_getProfilesList(UMAPILib.UMAPIUser p_oLoggedUser, string p_ForUser)
        {
            string strProfiles = "";
            int nbProfile = 0;

            // Without an on-behalf user, the logged user's own profiles are used.
            if (p_ForUser == null)
            {
                nbProfile = p_oLoggedUser.Profiles.Count;
                for (int i = 0; i < nbProfile; i++)
                {
                    if (i != 0)
                        strProfiles += ",";
                    strProfiles += "N'" + (p_oLoggedUser.Profiles[i].Code ?? "").Replace("'", "''") + "'";
                }
            }
            else
            {
                // For an on-behalf user, that single user is opened with the logged user's
                // database and workgroup info, and its profiles are read instead.
                UMAPILib.UMAPIUser onBehalfUser = new UMAPILib.UMAPIUser();
                UMAPILib.UMAPIUsers oUsers = new UMAPILib.UMAPIUsers();

                oUsers.CopyWorkgroupInfos(p_oLoggedUser);
                oUsers.OpenSingleUser(p_oLoggedUser.Database, p_oLoggedUser, p_ForUser);

                // The first user of the opened set is taken as the on-behalf user. Workgroup info
                // is then copied onto it from the set.
                onBehalfUser = oUsers[0];
                onBehalfUser.CopyWorkgroupInfos(oUsers);

                nbProfile = onBehalfUser.Profiles.Count;
                for (int i = 0; i < nbProfile; i++)
                {
                    if (strProfiles != "")
                        strProfiles += ",";
                    strProfiles += "N'" + (onBehalfUser.Profiles[i].Code ?? "").Replace("'", "''") + "'";
                }
            }

            return nbProfile == 0 ? "N''" : strProfiles;
        }

        public Boolean Debug = false;
        String m_strOriginRights = "";
        String m_strAccountList = "";
        String m_strBankList = "";

        /// <summary>
        /// Fills the three rights fields from one of two sources, chosen by p_strWidgetProfile. Any
        /// profile other than SELFWORKING must match a model in the widget XML, or the constructor
        /// throws.
        /// </summary>
        public REPORTSTMT(XPathNavigator p_objNavXmlWidget, String p_strWidgetProfile, String p_strWidgetInitCatalog, UMAPILib.UMAPIUser p_oLoggedUser, String p_foruser = null)
        {
            if (Debug)
                Console.WriteLine("Widgets BKREPORT is working with " + p_strWidgetProfile + " profile.");

            // SELFWORKING builds every fragment from profile-table lookups over the profile list.
            // The origin fragment is a NOT IN, so the listed origins are excluded.
            if (p_strWidgetProfile == "SELFWORKING")
            {
                String strProfiles = m_getProfilesList(p_oLoggedUser, p_foruser);

                m_strOriginRights = String.Format(" NOT IN (SELECT VPNAME FROM UM_PROFILES_ORIGIN WHERE PROFILE_CODE IN ({0})) ", strProfiles);
                m_strAccountList = String.Format("SELECT COMPTE AS UCMPT FROM UM_PROFILES_ACCOUNT WHERE PROFILE_CODE IN ({0})", strProfiles);
                m_strBankList = String.Format("SELECT VPNAME AS BIC FROM UM_PROFILES_BANK WHERE PROFILE_CODE IN ({0})", strProfiles);
            }
            else
            {
                // Looks for the model under the BKREPORT widget whose m attribute equals the
                // profile name.
                XPathNavigator model = p_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKREPORT']/model[@m = '" + p_strWidgetProfile + "']");

                if (model != null)
                {
                    // Here the origin fragment admits only an origin named exactly like the
                    // profile, with quotes doubled.
                    m_strOriginRights = " IN ('" + (p_strWidgetProfile ?? "").Replace("'", "''") + "') ";
                    // The account query is stored base64-encoded. Its variant is picked by
                    // connection type (ora or sql), and then $INITCATALOG$ and $UMUSER$ are
                    // substituted.
                    m_strAccountList = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(model.SelectSingleNode("security/account/" + (p_oLoggedUser.IsOracleConnection() ? "ora" : "sql")).Value.ToString()));
                    m_strAccountList = m_strAccountList.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                    // $UMUSER$ takes the on-behalf user's code when one is given, else the logged
                    // user's code, with single quotes doubled.
                    m_strAccountList = m_strAccountList.Replace("$UMUSER$", ((p_foruser != null ? p_foruser : p_oLoggedUser.Code) ?? "").Replace("'", "''"));
                    // The bank template variant is chosen by whether the catalog name starts with
                    // a double quote, not by connection type. Its $UMUSER$ always takes the logged
                    // user's code.
                    if (p_strWidgetInitCatalog.StartsWith("\""))
                    {
                        m_strBankList = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(model.SelectSingleNode("data/bank/ora").Value.ToString()));
                        m_strBankList = m_strBankList.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                        m_strBankList = m_strBankList.Replace("$UMUSER$", (p_oLoggedUser.Code ?? "").Replace("'", "''"));
                    }
                    else
                    {
                        m_strBankList = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(model.SelectSingleNode("data/bank/sql").Value.ToString()));
                        m_strBankList = m_strBankList.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                        m_strBankList = m_strBankList.Replace("$UMUSER$", (p_oLoggedUser.Code ?? "").Replace("'", "''"));
                    }
                }
                else
                {
                    throw (new Exception("unknown widget model."));
                }
            }
        }

        /// <summary>
        /// Lists partner names of type 1000 that the origin fragment admits, sorted and trimmed.
        /// </summary>
        public List<String> OriginList(UMAPILib.UMAPIUser p_oLoggedUser)
        {
            List<String> lstOrigin = new List<String>();
            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command oCmd = new ADODB.Command();
            ADODB.Recordset oRds = new ADODB.Recordset();

            try
            {
                oConn.Open(p_oLoggedUser.ActiveConnection);
                oCmd.ActiveConnection = oConn;
                // The rights fragment is appended right after VPNAME, so it must begin with an IN
                // or NOT IN operator.
                oCmd.CommandText = String.Format("SELECT VPNAME FROM DTSPAYPARTIES WHERE TYPE_PARTENAIRE = 1000 AND VPNAME {0} ORDER BY VPNAME ASC", m_strOriginRights);
                oRds = oCmd.Execute();
                while (!oRds.EOF)
                {
                    lstOrigin.Add(oRds.Fields["VPNAME"].Value.ToString().Trim());
                    oRds.MoveNext();
                }

                oCmd = null;
                oConn.Close();
                oConn = null;
            }
            catch (Exception e)
            {
                // Closes the connection only if it is still open, then rethrows, so a failed query
                // does not leave the connection open.
                if (oConn != null && oConn.State == (Int32)ADODB.ObjectStateEnum.adStateOpen)
                    oConn.Close();
                throw (e);
            }

            return lstOrigin;
        }

        /// <summary>
        /// Lists all user codes, sorted, apart from those the LIKE pattern excludes. That pattern
        /// is not filtered by the rights fields.
        /// </summary>
        public List<String> UserList(UMAPILib.UMAPIUser p_oLoggedUser)
        {
            List<String> lstUser = new List<String>();
            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command oCmd = new ADODB.Command();
            ADODB.Recordset oRds = new ADODB.Recordset();

            try
            {
                oConn.Open(p_oLoggedUser.ActiveConnection);
                oCmd.ActiveConnection = oConn;
                // In LIKE, the underscore matches any single character, so the pattern drops codes
                // of SRVC followed by at least one more character.
                oCmd.CommandText = String.Format("SELECT USER_CODE FROM UM_USERS WHERE USER_CODE NOT LIKE 'SRVC_%' ORDER BY USER_CODE ASC");
                oRds = oCmd.Execute();
                while (!oRds.EOF)
                {
                    lstUser.Add(oRds.Fields["USER_CODE"].Value.ToString());
                    oRds.MoveNext();
                }

                oCmd = null;
                oConn.Close();
                oConn = null;
            }
            catch (Exception e)
            {
                if (oConn != null && oConn.State == (Int32)ADODB.ObjectStateEnum.adStateOpen)
                    oConn.Close();
                throw (e);
            }

            return lstUser;
        }

        /// <summary>
        /// Runs the stored account query and returns the trimmed account numbers.
        /// </summary>
        public List<String> AccountList(UMAPILib.UMAPIUser p_oLoggedUser)
        {
            List<String> lstAccount = new List<String>();
            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command oCmd = new ADODB.Command();
            ADODB.Recordset oRds = new ADODB.Recordset();

            try
            {
                oConn.Open(p_oLoggedUser.ActiveConnection);
                oCmd.ActiveConnection = oConn;
                oCmd.CommandText = String.Format(m_strAccountList);
                oRds = oCmd.Execute();
                while (!oRds.EOF)
                {
                    // Reads the UCMPT column, so every account template must alias its account
                    // column as UCMPT.
                    lstAccount.Add(oRds.Fields["UCMPT"].Value.ToString().Trim());
                    oRds.MoveNext();
                }

                oCmd = null;
                oConn.Close();
                oConn = null;
            }
            catch (Exception e)
            {
                if (oConn != null && oConn.State == (Int32)ADODB.ObjectStateEnum.adStateOpen)
                    oConn.Close();
                throw (e);
            }

            return lstAccount;
        }

        /// <summary>
        /// Runs the stored bank query and returns the trimmed bank codes.
        /// </summary>
        public List<String> BankList(UMAPILib.UMAPIUser p_oLoggedUser)
        {
            List<String> lstBank = new List<String>();
            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command oCmd = new ADODB.Command();
            ADODB.Recordset oRds = new ADODB.Recordset();

            try
            {
                oConn.Open(p_oLoggedUser.ActiveConnection);
                oCmd.ActiveConnection = oConn;
                oCmd.CommandText = String.Format(m_strBankList);
                oRds = oCmd.Execute();
                while (!oRds.EOF)
                {
                    // Reads the BIC column, so bank templates must alias their column as BIC.
                    lstBank.Add(oRds.Fields["BIC"].Value.ToString().Trim());
                    oRds.MoveNext();
                }

                oCmd = null;
                oConn.Close();
                oConn = null;
            }
            catch (Exception e)
            {
                if (oConn != null && oConn.State == (Int32)ADODB.ObjectStateEnum.adStateOpen)
                    oConn.Close();
                throw (e);
            }

            return lstBank;
        }

        /// <summary>
        /// Counts reports of types 1 to 4 with the inactive status. It returns 0 when the query
        /// yields no row.
        /// </summary>
        public static Int32 CountInactive(UMAPILib.UMAPIUser p_oLoggedUser)
        {
            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command oCmd = new ADODB.Command();
            ADODB.Recordset oRds = new ADODB.Recordset();
            Int32 nbReport = 0;

            try
            {
                oConn.Open(p_oLoggedUser.ActiveConnection);
                oCmd.ActiveConnection = oConn;
                oCmd.CommandText = "SELECT COUNT(*) FROM DTSREPORT WHERE RPTTYPE IN (1,2,3,4) AND RPTSTATUS=?";
                Int32 pi = 0;
                // The status is bound to the positional ? placeholder as a numeric input with
                // scale 0 and precision 1.
                oCmd.Parameters.Append(oCmd.CreateParameter("STATUS", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 50, _STATUS_INACTIF_));
                oCmd.Parameters[pi].NumericScale = 0;
                oCmd.Parameters[pi].Precision = 1;
                pi++;
                oRds = oCmd.Execute();
                if (!oRds.EOF)
                    nbReport = (Int32)oRds.Fields[0].Value;
                oCmd = null;
                oConn.Close();
                oConn = null;
                return nbReport;
            }
            catch (Exception e)
            {
                if (oConn != null && oConn.State == (Int32)ADODB.ObjectStateEnum.adStateOpen)
                    oConn.Close();
                throw (e);
            }
        }

        /// <summary>
        /// Throws when the four-eyes policy is on and the logged user is the report's last acting
        /// user.
        /// </summary>
        private static void m_Check4eyes(UMAPILib.UMAPIUser p_oLoggedUser, Report p_oReport, UMAPILib.PasswordPolicyWeb p_pp)
        {
            if (p_pp.FourEyesBankreport && p_oLoggedUser.Code == p_oReport.lastactionuser)
                throw (new Exception(_4EYES_ERROR_MSG_));
        }

        /// <summary>
        /// Returns a filter that starts with AND, for appending to a WHERE clause. It excludes
        /// reports whose RPTUSERCODE is the logged user, or is empty when four-eyes is off.
        /// </summary>
        private static String m_Add4eyesSQL(UMAPILib.UMAPIUser p_oLoggedUser, UMAPILib.PasswordPolicyWeb p_pp)
        {
            return p_pp.FourEyesBankreport ? String.Format(" AND RPTUSERCODE <> N'{0}'", (p_oLoggedUser.Code ?? "").Replace("'", "''")) : "";
        }

        /// <summary>
        /// Uses the caller's already open connection. It throws unless the origin exists as a
        /// type-1000 partner and the rights fragment admits it.
        /// </summary>
        private void m_CheckOrigin(ADODB.Connection p_oConn, String p_origin)
        {
            ADODB.Command oCmd = new ADODB.Command();
            ADODB.Recordset oRds = new ADODB.Recordset();
            oCmd.ActiveConnection = p_oConn;
            oCmd.CommandText = String.Format("SELECT VPNAME FROM DTSPAYPARTIES WHERE TYPE_PARTENAIRE = 1000 AND VPNAME = N'{0}' AND VPNAME {1} ", p_origin.Replace("'", "''"), m_strOriginRights);
            oRds = oCmd.Execute();
            if (oRds.EOF) throw (new Exception("Data permission error"));
        }

        /// <summary>
        /// Compares the requested accounts with the account query's result. When that query reads
        /// UM_PROFILES_ACCOUNT, the check passes only if no requested account is in the list;
        /// otherwise it passes only if every requested account is. For a list {A,B}, a request of
        /// [A] passes the template case and fails the profile case.
        /// </summary>
        private void m_CheckAccounts(UMAPILib.UMAPIUser p_oLoggedUser, List<String> p_accounts)
        {
            List<String> lstAccount = AccountList(p_oLoggedUser);
            Boolean ok = (m_strAccountList.Contains("UM_PROFILES_ACCOUNT")) ?
                p_accounts.FindIndex(acc => lstAccount.FindIndex(elt => elt == acc) != -1) == -1 :
               p_accounts.FindIndex(acc => (lstAccount.FindIndex(elt => elt == acc) == -1)) == -1;
            if (ok == false)
                throw (new Exception("Data permission error"));
        }
    }
}

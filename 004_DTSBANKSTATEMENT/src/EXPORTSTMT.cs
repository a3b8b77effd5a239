/*
 * Builds per-user SQL filters for a bank-statement export widget, then runs them over ADODB to
 * list origins, users and accounts. The constructor picks how the filters are formed. For the
 * SELFWORKING profile it derives them from the profile codes of the logged user or of a named
 * user. For any other profile it reads Base64-encoded SQL for the matching model from the widget
 * XML, choosing the Oracle or SQL Server variant, and fills in the catalog and user placeholders.
 * The list methods read these stored fragments, so they reflect the user context given at
 * construction. Each list method opens its own connection from the user's ActiveConnection string,
 * reads rows until EOF, and closes the connection before returning or rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UMAPILib;
using ADODB;
using System.Data.SqlClient;
using System.Xml.XPath;

namespace DTSBANKSTATEMENT
{
    public partial class EXPORTSTMT
    {
        public const string _NO_ACTIVATION_MSG_ = "Activation is disabled";
        public const string _4EYES_ERROR_MSG_ = "4 eyes error";
        public const int _STATUS_INACTIF_ = 0;
        public const int _STATUS_ACTIF_ = 1;

        public string DsnFi { get; set; }
        public bool Debug = false;

        /// <summary>
        /// Predicate fragment placed right after "VPNAME" in OriginList. It is either a NOT IN
        /// subquery over the profiles' origins or an IN list holding the widget profile name
        /// itself.
        /// </summary>
        private string m_strOriginRights = "";
        /// <summary>
        /// Complete SELECT run unchanged by AccountList. Its first column is the account,
        /// optionally followed by company and bank columns. It stays empty when the XML has no
        /// matching node.
        /// </summary>
        private string m_strAccountList = "";
        private string m_strBankList = "";
        private string m_strCompanyList = "";

        public EXPORTSTMT(XPathNavigator p_objNavXmlWidget, string p_strWidgetProfile, string p_strWidgetInitCatalog, UMAPIUser p_oLoggedUser, string p_foruser = null)
        {
            if (Debug == true) {Console.WriteLine("Widgets BKEXPORT is working with " + p_strWidgetProfile + " profile.");}

            // In this branch m_strCompanyList is never set and stays empty.
            if (p_strWidgetProfile == "SELFWORKING") {
                string strForUserProfiles = m_getProfilesList(p_oLoggedUser, p_foruser);

                // Example: profiles A and B give N'A',N'B', so OriginList excludes every origin
                // mapped to either profile in UM_PROFILES_ORIGIN.
                m_strOriginRights = String.Format(" NOT IN (SELECT VPNAME FROM UM_PROFILES_ORIGIN WHERE PROFILE_CODE IN ({0})) ", strForUserProfiles);
                m_strAccountList = String.Format("SELECT COMPTE AS UCMPT FROM UM_PROFILES_ACCOUNT WHERE PROFILE_CODE IN ({0})", strForUserProfiles);
                m_strBankList = String.Format("SELECT VPNAME AS BIC FROM UM_PROFILES_BANK WHERE PROFILE_CODE IN ({0})", strForUserProfiles);
            }
            else {
                // Looks for the model element of the BKEXPORT widget whose m attribute equals the
                // profile. If none exists, the else branch throws.
                XPathNavigator modelNode = p_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKEXPORT']/model[@m = '" + p_strWidgetProfile + "']");
                if (modelNode != null) {
                    // In model mode the profile name itself is the only allowed origin, with its
                    // quotes doubled.
                    m_strOriginRights = " IN ('" + m_escapeSql(p_strWidgetProfile) + "') ";

                    // The ora or sql child is chosen by the logged user's connection type, so each
                    // model can carry dialect-specific SQL.
                    XPathNavigator fNode = modelNode.SelectSingleNode("security/account/" + (p_oLoggedUser.IsOracleConnection() == true ? "ora" : "sql"));
                    if (fNode != null) {
                        // The node text is UTF-8 SQL in Base64. $INITCATALOG$ is replaced
                        // verbatim, while $UMUSER$ gets the escaped code of p_foruser, or of the
                        // logged user when p_foruser is null.
                        m_strAccountList = Encoding.UTF8.GetString(System.Convert.FromBase64String(fNode.Value.ToString()));
                        m_strAccountList = m_strAccountList.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                        m_strAccountList = m_strAccountList.Replace("$UMUSER$", m_escapeSql(p_foruser == null ? p_oLoggedUser.Code : p_foruser));
                    }

                    fNode = modelNode.SelectSingleNode("data/bank/" + (p_oLoggedUser.IsOracleConnection() == true ? "ora" : "sql"));
                    if (fNode != null) {
                        m_strBankList = Encoding.UTF8.GetString(System.Convert.FromBase64String(fNode.Value.ToString()));
                        m_strBankList = m_strBankList.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                        m_strBankList = m_strBankList.Replace("$UMUSER$", m_escapeSql(p_foruser == null ? p_oLoggedUser.Code : p_foruser));
                    }

                    fNode = modelNode.SelectSingleNode("data/company/" + (p_oLoggedUser.IsOracleConnection() == true ? "ora" : "sql"));
                    if (fNode != null) {
                        m_strCompanyList = Encoding.UTF8.GetString(System.Convert.FromBase64String(fNode.Value.ToString()));
                        m_strCompanyList = m_strCompanyList.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                        m_strCompanyList = m_strCompanyList.Replace("$UMUSER$", m_escapeSql(p_foruser == null ? p_oLoggedUser.Code : p_foruser));
                    }
                }
                else {
                    throw new Exception("unknown widget model.");
                }
            }
        }

        private static string m_escapeSql(string p_value)
        {
            // Doubles single quotes so the value can sit inside a SQL literal, e.g. O'Neil becomes
            // O''Neil. Null is returned as null.
            return p_value == null ? null : p_value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the profile codes as comma-separated N'...' literals, ready to sit inside IN
        /// (...).
        /// </summary>
        private string m_getProfilesList(UMAPIUser p_oLoggedUser, string p_ForUser)
        {
            string list = "";
            int c = 0;

            if (p_ForUser == null) {
                c = p_oLoggedUser.Profiles.Count;
                for (int i = 0; i < c; i++) {
                    if (i != 0) { list += ","; }
                    list += "N'" + m_escapeSql(p_oLoggedUser.Profiles[i].Code) + "'";
                }
            } else {
                // Loads the named user through UMAPIUsers, using the logged user's database and
                // workgroup settings, and takes the first loaded entry.
                UMAPIUser foruser = new UMAPIUser();
                UMAPIUsers foruserlist = new UMAPIUsers();
                foruserlist.CopyWorkgroupInfos(p_oLoggedUser);
                foruserlist.OpenSingleUser(p_oLoggedUser.Database, p_oLoggedUser, p_ForUser);
                foruser = (UMAPIUser)foruserlist[0];
                foruser.CopyWorkgroupInfos(foruserlist);

                c = foruser.Profiles.Count;
                for (int i = 0; i < c; i++) {
                    // Separates by checking for a non-empty list rather than the index. The result
                    // has the same shape as the first branch.
                    if (list != "") { list += ","; }
                    list += "N'" + m_escapeSql(foruser.Profiles[i].Code) + "'";
                }
            }

            // With zero profiles this returns N'', so the surrounding IN (...) stays valid SQL and
            // matches only an empty profile code.
            return c == 0 ? "N''" : list;
        }

        public List<string> OriginList(UMAPIUser p_oLoggedUser)
        {
            List<string> list = new List<string>();
            ADODB.Connection cnx = new ADODB.Connection();
            Command cmd = new Command();
            ADODB.Recordset rs = new ADODB.Recordset();

            try {
                cnx.Open(p_oLoggedUser.ActiveConnection);
                cmd.ActiveConnection = cnx;
                // The constructor's fragment completes the predicate, giving e.g. VPNAME IN ('X')
                // or VPNAME NOT IN (SELECT ...). Names are trimmed before they are returned.
                cmd.CommandText = String.Format("SELECT VPNAME FROM DTSPAYPARTIES WHERE TYPE_PARTENAIRE = 1000 AND VPNAME {0} ORDER BY VPNAME ASC", m_strOriginRights);
                rs = cmd.Execute();
                while (!rs.EOF) {
                    list.Add(rs["VPNAME"].Trim());
                    rs.MoveNext();
                }
                cmd = null;
                cnx.Close();
                cnx = null;
            }
            catch (Exception e) {
                // On failure the connection is closed if it is still open, and then the exception
                // is rethrown.
                if (cnx != null) {
                    if (cnx.State == (int)ObjectStateEnum.adStateOpen) {
                        cnx.Close();
                    }
                }

                throw e;
            }          

            return list;
        }

        public List<string> UserList(UMAPIUser p_oLoggedUser)
        {
            List<string> list = new List<string>();
            ADODB.Connection cnx = new ADODB.Connection();
            Command cmd = new Command();
            ADODB.Recordset rs = new ADODB.Recordset();

            try {
                cnx.Open(p_oLoggedUser.ActiveConnection);
                cmd.ActiveConnection = cnx;
                // In LIKE, '_' matches any single character, so this excludes every code that
                // starts with SRVC followed by at least one more character. No profile filter
                // applies here, and the codes are not trimmed.
                cmd.CommandText = String.Format("SELECT USER_CODE FROM UM_USERS WHERE USER_CODE NOT LIKE 'SRVC_%' ORDER BY USER_CODE ASC");
                rs = cmd.Execute();
                while (!rs.EOF) {
                    list.Add(rs["USER_CODE"]);
                    rs.MoveNext();
                }
                cmd = null;
                cnx.Close();
                cnx = null;
            }
            catch (Exception e) {
                if (cnx != null) {
                    if (cnx.State == (int)ObjectStateEnum.adStateOpen) {
                        cnx.Close();
                    }
                }

                throw e;
            }

            return list;
        }

        public List<Account> AccountList(UMAPIUser p_oLoggedUser)
        {
            List<Account> accounts = new List<Account>();
            ADODB.Connection cnx = new ADODB.Connection();
            Command cmd = new Command();
            ADODB.Recordset rs = new ADODB.Recordset();

            try {
                cnx.Open(p_oLoggedUser.ActiveConnection);
                cmd.ActiveConnection = cnx;
                // Columns are read by position, not by name, so the configured query must put the
                // account first, then company, then bank.
                cmd.CommandText = String.Format(m_strAccountList);
                rs = cmd.Execute();

                while (!rs.EOF) {
                    // Rows with a null first column are skipped. Company and bank are set only
                    // when the query returns those columns with non-null values; otherwise they
                    // keep the Account defaults.
                    if ((object)rs[0] != DBNull.Value) {
                        Account account = new Account();
                        account.rib = ((string)rs[0]).Trim();
                        if (rs.Fields.Count > 1) {
                            if ((object)rs[1] != DBNull.Value) {
                                account.company = ((string)rs[1]).Trim();
                            }
                        }
                        if (rs.Fields.Count > 2) {
                            if ((object)rs[2] != DBNull.Value) {
                                account.bank = ((string)rs[2]).Trim();
                            }
                        }
                        accounts.Add(account);
                    }

                    rs.MoveNext();
                }
                cmd = null;
                cnx.Close();
                cnx = null;
            }
            catch (Exception e) {
                if (cnx != null) {
                    if (cnx.State == (int)ObjectStateEnum.adStateOpen) {
                        cnx.Close();
                    }
                }

                throw e;
            }

            return accounts;
        }
    }
}

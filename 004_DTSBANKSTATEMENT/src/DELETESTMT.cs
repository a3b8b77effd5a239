/*
 * Manages bank-statement deletion definitions, each stored as a DTSREPORT header row with RPTTYPE
 * 201 to 204 plus name/value rows in DTSREPORTDATA, with listing, reading, create, update, delete
 * and activation operations. The constructor turns the widget profile into two SQL pieces kept in
 * fields for the object's life: an origin filter appended after a VPNAME or RPTVPNAME column, and
 * a query returning account numbers. Every origin and account check reads these fields. Reads go
 * through m_FillDelete and m_FillDeleteData, which turn rows into the Delete and DeleteData
 * classes, and writes go back through m_InsertDeleteData. Create and update run on one
 * transaction, so the origin check, the header change and the data rows commit or roll back
 * together. The four-eyes policy is applied twice, in memory on the Delete passed in and in the
 * SQL WHERE clause, and status changes are refused unless the password policy enables activation.
 */
using System;
using System.Collections.Generic;
using ADODB;
using System.Xml.XPath;
using System.Xml.Xsl;
using UMAPILib;
using Newtonsoft.Json;
using System.Linq;
using System.Globalization;
using DORTAREN;
using System.Web;

namespace DTSBANKSTATEMENT
{
    /// <summary>
    /// An instance is bound to one widget profile and one user context by its constructor;
    /// CountInactive is the only public static entry point and uses none of that context.
    /// </summary>
    public class DELETESTMT
    {
        /// <summary>
        /// Message of the exception thrown by DeleteActivate and DeleteDeactivate when the password
        /// policy has ActivateBankdelete off.
        /// </summary>
        public const string _NO_ACTIVATION_MSG_ = "Activation is disabled";
        /// <summary>
        /// Message thrown by m_Check4eyes when the four-eyes policy is on and the caller is the
        /// user recorded as last acting on the definition.
        /// </summary>
        public const string _4EYES_ERROR_MSG_ = "4 eyes error";
        /// <summary>
        /// RPTSTATUS values: DeleteCreate stores 0 when the policy requires activation and 1
        /// otherwise; m_FillDelete treats only 1 as active, so any other stored value reads as
        /// inactive.
        /// </summary>
        public const int _STATUS_INACTIF_ = 0;
        public const int _STATUS_ACTIF_ = 1;

        public string DsnFi { get; set; }

        /// <summary>
        /// Header of one definition as read from DTSREPORT: elmntid is RPTID, lastactionuser
        /// RPTUSERCODE, origin the trimmed RPTVPNAME, foruser RPTRUNUSERCODE, type RPTTYPE as text,
        /// name RPTNAME and title RPTTITLE.
        /// </summary>
        public class Delete
        {
            public Int64 elmntid;
            /// <summary>
            /// User who last created, updated, activated or deactivated the row; the four-eyes
            /// checks compare it with the caller.
            /// </summary>
            public string lastactionuser;
            public string origin;
            public string foruser;
            /// <summary>
            /// Parsed with int.Parse on create, so it must hold a whole number; DeleteList only
            /// returns rows whose type is 201 to 204.
            /// </summary>
            public string type;
            public string name;
            public string title;
            /// <summary>
            /// True only when RPTSTATUS equals _STATUS_ACTIF_.
            /// </summary>
            public bool active;
            /// <summary>
            /// Latest DATECREA in DTSSTMTRPTJOB for this RPTID, as yyyy-MM-dd; filled only by
            /// DeleteList and null when no job row exists.
            /// </summary>
            public string lastdeldate;
        }

        /// <summary>
        /// Settings of a definition, one DTSREPORTDATA row per non-null field, with RPTDATANAME
        /// equal to the field name in upper case, except accounts whose rows are named ACCOUNT.
        /// Numeric settings are decimal text of a 16-bit value kept in TSHORT, dates are yyyy-MM-dd
        /// text kept in TDATETIME, and exectime and account numbers are text in TVARCHAR. A null
        /// field means no row is written, and after a read it means no row was found.
        /// </summary>
        public class DeleteData
        {
            public string imppertyp;
            public string curimpperval;
            public string fiximpdatefrom;
            public string fiximpdateto;
            public string curimppervalope;
            public string fiximpdatefromope;
            public string fiximpdatetoope;
            /// <summary>
            /// Lead field of the account group in DeleteUpdate: when set, the old ALLACCOUNTS and
            /// ACCOUNT rows are removed before the new ones are inserted.
            /// </summary>
            public string allaccounts;
            /// <summary>
            /// One ACCOUNT row per entry. m_FillDeleteData appends to this list, so it must exist
            /// before DeleteGetData when the definition has accounts; null skips the account check
            /// on create and update.
            /// </summary>
            public List<string> accounts;
            public string execdatefrom;
            /// <summary>
            /// EXECDATETO is a TSHORT value, while EXECDATETODATE is a date; DeleteUpdate clears
            /// all three EXECDATETO rows together when execdateto is set.
            /// </summary>
            public string execdateto;
            public string execdatetodate;
            public string execdatetonb;
            public string exectime;
            /// <summary>
            /// Lead field of the period group: DeleteUpdate clears every PERIOD row only when
            /// periodtype is non-null.
            /// </summary>
            public string periodtype;
            public string periodday;
            public string perioddaynb;
            public string periodweeknb;
            public string periodweekmonday;
            public string periodweektuesday;
            public string periodweekwednesday;
            public string periodweekthursday;
            public string periodweekfriday;
            public string periodweeksaturday;
            public string periodweeksunday;
            public string periodmonth;
            public string periodmonthnumday;
            public string periodmonthnumnb;
            public string periodmonthrankpos;
            public string periodmonthrankday;
            public string periodmonthranknb;
        }

        public bool Debug = false;

        /// <summary>
        /// SQL fragment placed right after a VPNAME or RPTVPNAME column, either IN with the profile
        /// name or NOT IN with a subquery; it limits which origins this instance can list, check,
        /// delete or switch.
        /// </summary>
        private string m_strOriginRights = "";
        /// <summary>
        /// Full SELECT returning account numbers in a UCMPT column. In self-working mode it lists
        /// the profiles' accounts and m_CheckAccounts treats them as excluded; otherwise it comes
        /// from the widget XML and lists allowed accounts.
        /// </summary>
        private string m_strAccountList = "";

        /// <summary>
        /// Sets both SQL fields from the profile. 'SELFWORKING' derives them from the UM profiles
        /// of the logged user, or of p_foruser when given. Any other profile must have a matching
        /// BKDELETE model in the widget XML, or construction fails with an exception.
        /// </summary>
        public DELETESTMT(XPathNavigator
                         p_objNavXmlWidget,
                         string p_strWidgetProfile,
                         string p_strWidgetInitCatalog,
                         UMAPIUser p_oLoggedUser,
                         string p_foruser = null)
        {
            if (Debug) Console.WriteLine("Widgets BKDELETE is working with " + p_strWidgetProfile + " profile.");

            if (p_strWidgetProfile == "SELFWORKING")
            {
                // Example: profiles P1 and P2 give N'P1',N'P2', so origins linked to either
                // profile are excluded and the account query returns the accounts of both
                // profiles.
                string profilesList = m_getProfilesList(p_oLoggedUser, p_foruser);

                m_strOriginRights = string.Format(" NOT IN (SELECT VPNAME FROM UM_PROFILES_ORIGIN WHERE PROFILE_CODE IN ({0})) ", profilesList);
                m_strAccountList = string.Format("SELECT COMPTE AS UCMPT FROM UM_PROFILES_ACCOUNT WHERE PROFILE_CODE IN ({0})", profilesList);
            }
            else
            {
                // Looks up the model whose m attribute equals the profile under the BKDELETE
                // widget; a null result means the profile has no model and leads to the exception
                // below.
                XPathNavigator node = p_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKDELETE']/model[@m = '" + p_strWidgetProfile + "']");
                if (node != null)
                {
                    // The profile name itself becomes the only allowed origin, with quotes doubled
                    // so the literal stays well formed, e.g. O'X becomes 'O''X'.
                    m_strOriginRights = " IN ('" + (p_strWidgetProfile ?? "").Replace("'", "''") + "') ";
                    // The model keeps one Base64-encoded account query per database kind; the ora
                    // or sql child is picked from the logged user's connection and decoded as
                    // UTF-8 text.
                    m_strAccountList = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String((string)node.SelectSingleNode("security/account/" + (p_oLoggedUser.IsOracleConnection() ? "ora" : "sql")).Value));
                    // Placeholders are replaced by plain text substitution: $INITCATALOG$ by the
                    // catalog given, and $UMUSER$ by p_foruser when set, otherwise by the logged
                    // user's code, with quotes doubled.
                    m_strAccountList = m_strAccountList.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                    m_strAccountList = m_strAccountList.Replace("$UMUSER$", (p_foruser == null ? p_oLoggedUser.Code : p_foruser).Replace("'", "''"));
        }
                else
                {
                    // A profile other than SELFWORKING with no model would leave both SQL fields
                    // empty, so construction stops here instead.
                    throw new Exception("unknown widget model.");
            }
        }
        }

        /// <summary>
        /// Builds the comma-separated N'code' list used inside IN (...) from the profiles of the
        /// logged user, or from those of p_ForUser loaded through UMAPIUsers. With no profile it
        /// returns N'', so the IN clause keeps one item instead of becoming IN ().
        /// </summary>
        private string m_getProfilesList(UMAPIUser p_oLoggedUser, string p_ForUser)
        {
            string strProfilesCodeToString = "";
            int nNbProf = 0;

            if (p_ForUser == null)
            {
                nNbProf = p_oLoggedUser.Profiles.Count;
                for (int i = 0; i < nNbProf; i++)
                {
                    if (i != 0)
                        strProfilesCodeToString += ",";
                    strProfilesCodeToString += "N'" + ((UMAPIProfile)p_oLoggedUser.Profiles[i]).Code + "'";
                }
            }
            else
            {
                UMAPIUser oForUser = new UMAPIUser();
                UMAPIUsers lUsers = new UMAPIUsers();

                // The user list takes the logged user's workgroup information before the lookup,
                // and the loaded user takes it from the list afterwards, before its profiles are
                // read.
                lUsers.CopyWorkgroupInfos(p_oLoggedUser);

                lUsers.OpenSingleUser(p_oLoggedUser.Database, p_oLoggedUser, p_ForUser);

                // lUsers[0] is the user loaded by OpenSingleUser; the profile loop below reads its
                // Profiles.
                oForUser = (UMAPIUser)lUsers[0];
                oForUser.CopyWorkgroupInfos(lUsers);

                nNbProf = oForUser.Profiles.Count;
                for (int i = 0; i < nNbProf; i++)
                {
                    // Tests the text built so far instead of the index; this gives the same
                    // separators as the loop above.
                    if (strProfilesCodeToString != "")
                        strProfilesCodeToString += ",";
                    strProfilesCodeToString += "N'" + ((UMAPIProfile)oForUser.Profiles[i]).Code + "'";
                }
            }

            return nNbProf == 0 ? "N''" : strProfilesCodeToString;
        }
        
        /// <summary>
        /// Returns the trimmed VPNAME of every DTSPAYPARTIES row with TYPE_PARTENAIRE 1000 that
        /// passes m_strOriginRights, sorted ascending; m_CheckOrigin applies the same type and
        /// filter to a single origin.
        /// </summary>
        public List<string> OriginList(UMAPIUser p_oLoggedUser)
        {
            List<string> lstOrigin = new List<string>();

            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command oComm = new ADODB.Command();
            ADODB.Recordset oRs = new ADODB.Recordset();
            try
            {
                // The connection string comes from the logged user; every public method opens and
                // closes its own connection.
                oConn.Open(p_oLoggedUser.ActiveConnection);
                oComm.ActiveConnection = oConn;

                // In self-working mode the WHERE clause reads VPNAME NOT IN (SELECT VPNAME FROM
                // UM_PROFILES_ORIGIN WHERE PROFILE_CODE IN (N'P1')).
                oComm.CommandText = string.Format("SELECT VPNAME FROM DTSPAYPARTIES WHERE TYPE_PARTENAIRE = 1000 AND VPNAME {0} ORDER BY VPNAME ASC", m_strOriginRights);

                oRs = oComm.Execute();
                while (!oRs.EOF)
                {
                    // Values are trimmed, as RPTVPNAME is in m_FillDelete, so trailing padding
                    // does not reach callers.
                    lstOrigin.Add(((string)oRs["VPNAME"]).Trim());
                    oRs.MoveNext();
                }
                oComm = null;
                oConn.Close();
                oConn = null;
            }
            catch (Exception ex)
            {
                // On any failure the connection is closed only if it is still open, and the
                // exception then goes back to the caller.
                if (oConn != null && oConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    oConn.Close();
                throw ex;
            }

            return lstOrigin;
        }

        /// <summary>
        /// Loads user code
        /// </summary>
        /// <param name="p_oLoggedUser"></param>
        /// <returns></returns>
        public List<string> UserList(UMAPIUser p_oLoggedUser)
        {
            List<string> lstUsers = new List<string>();

            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command oComm = new ADODB.Command();
            ADODB.Recordset oRs = new ADODB.Recordset();
            try
            {
                oConn.Open(p_oLoggedUser.ActiveConnection);
                oComm.ActiveConnection = oConn;

                // Lists every user code except those matching 'SRVC_%'; in LIKE the underscore
                // matches any single character, so any code of at least five characters starting
                // with SRVC is left out.
                oComm.CommandText = string.Format(@"SELECT USER_CODE FROM UM_USERS WHERE USER_CODE NOT LIKE 'SRVC_%' ORDER BY USER_CODE ASC");

                oRs = oComm.Execute();
                while (!oRs.EOF)
                {
                    // Added without trimming, unlike origins and accounts.
                    lstUsers.Add(oRs["USER_CODE"]);
                    oRs.MoveNext();
                }
                oRs.Close();
                oComm = null;
                oConn.Close();
                oConn = null;
            }
            catch (Exception ex)
            {
                if (oConn != null && oConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    oConn.Close();
                throw ex;
            }

            return lstUsers;
        }

        /// <summary>
        /// Loads accounts with allowed origins
        /// </summary>
        /// <param name="p_oLoggedUser"></param>
        /// <returns></returns>
        public List<string> AccountList(UMAPIUser p_oLoggedUser)
        {
            List<string> lstAccounts = new List<string>();

            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command oComm = new ADODB.Command();
            ADODB.Recordset oRs = new ADODB.Recordset();
            try
            {
                oConn.Open(p_oLoggedUser.ActiveConnection);
                oComm.ActiveConnection = oConn;

                // Runs the account query built by the constructor. string.Format with no arguments
                // still parses braces, so the query text must not contain { or }.
                oComm.CommandText = string.Format(m_strAccountList);

                oRs = oComm.Execute();
                while (!oRs.EOF)
                {
                    // Trimmed so that m_CheckAccounts compares bare account numbers.
                    lstAccounts.Add(((string)oRs["UCMPT"]).Trim());
                    oRs.MoveNext();
                }
                oRs.Close();
                oComm = null;
                oConn.Close();
                oConn = null;
            }
            catch (Exception ex)
            {
                if (oConn != null && oConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    oConn.Close();
                throw ex;
            }

            return lstAccounts;
        }

        /// <summary>
        /// Count inactive delete statements
        /// </summary>
        /// <param name="p_oLoggedUser"></param>
        /// <returns></returns>
        public static int CountInactive(UMAPIUser p_oLoggedUser)
        {
            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command oComm = new ADODB.Command();
            ADODB.Recordset oRs = new ADODB.Recordset();
            int nb = 0;

            try
            {
                oConn.Open(p_oLoggedUser.ActiveConnection);
                oComm.ActiveConnection = oConn;

                // Counts definitions of types 201 to 204 whose status equals the single positional
                // parameter. Being static, it applies no m_strOriginRights filter and counts
                // across all origins.
                oComm.CommandText = @"SELECT COUNT(*) FROM DTSREPORT WHERE RPTTYPE IN (201,202,203,204) AND RPTSTATUS=?";

                int nNbParams = 0;
                // Numeric input parameter with scale 0 and precision 1, enough for status 0 or 1;
                // nNbParams indexes the parameter just appended so its scale and precision can be
                // set.
                oComm.Parameters.Append(oComm.CreateParameter("STATUS", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, _STATUS_INACTIF_));
                oComm.Parameters[nNbParams].NumericScale = 0;
                oComm.Parameters[nNbParams].Precision = 1;
                nNbParams++;

                oRs = oComm.Execute();

                // nb stays 0 if no row is returned.
                if (!oRs.EOF)
                    nb = (int)oRs[0];

                oComm = null;
                oConn.Close();
                oConn = null;

                return nb;
            }
            catch (Exception ex)
            {
                if (oConn != null && oConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    oConn.Close();
                throw ex;
            }
        }

        #region Fonction interne(privées)

        // verif for 4 eyes rule
        private static void m_Check4eyes(UMAPIUser p_oLoggedUser, Delete p_oDelete, PasswordPolicyWeb p_pp)
        {
            // Compares the caller with lastactionuser of the Delete supplied by the caller, not
            // with the stored row; m_Add4eyesSQL repeats the rule in SQL against the stored
            // RPTUSERCODE.
            if (p_pp.FourEyesBankdelete && p_oLoggedUser.Code == p_oDelete.lastactionuser)
                throw new Exception(_4EYES_ERROR_MSG_);
        }

        // return the SQL line for 4 eyes rule
        private static string m_Add4eyesSQL(UMAPIUser p_oLoggedUser, PasswordPolicyWeb p_pp)
        {
            // With the rule on and caller code AB'C this gives AND RPTUSERCODE <> N'AB''C',
            // appended to a WHERE clause so that a row last touched by the caller matches nothing;
            // with the rule off it is empty.
            return p_pp.FourEyesBankdelete ? string.Format(" AND RPTUSERCODE <> N'{0}'", p_oLoggedUser.Code.Replace("'", "''")) : "";
        }

        // format a short value for a TSHORT column
        private static string m_SqlShort(string p_value)
        {
            // Parses with NumberStyles.Integer and the invariant culture, which allow surrounding
            // white space and a leading sign, then prints the value back, so ' +7 ' becomes 7.
            // Empty, non-integer or out-of-range text (outside -32768 to 32767) throws before
            // anything reaches SQL.
            return short.Parse(p_value, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        // verify if a delete statement can be associated to the specified origin
        private void m_CheckOrigin(ADODB.Connection p_oConn, string p_origin)
        {
            ADODB.Command oComm = new ADODB.Command();
            ADODB.Recordset oRs = new ADODB.Recordset();

            oComm.ActiveConnection = p_oConn;
            // Runs on the caller's connection, so inside DeleteCreate and DeleteUpdate it shares
            // their transaction; the origin must match exactly and must also pass
            // m_strOriginRights.
            oComm.CommandText = string.Format("SELECT VPNAME FROM DTSPAYPARTIES WHERE TYPE_PARTENAIRE = 1000 AND VPNAME = N'{0}' AND VPNAME {1} ", p_origin.Replace("'", "''"), m_strOriginRights);

            oRs = oComm.Execute();
            // No row means the origin is unknown, not of type 1000 or outside the allowed set; all
            // three cases give the same message.
            if (oRs.EOF)
                throw new Exception("Data permission error");
        }

        // verify if a delete statement can be associated to the specified account list
        private void m_CheckAccounts(UMAPIUser p_oLoggedUser, List<string> p_accounts)
        {
            // AccountList opens its own connection, so this read happens outside the caller's
            // transaction.
            List<string> lstAccount = AccountList(p_oLoggedUser);

            // Query text containing UM_PROFILES_ACCOUNT selects self-working mode. There the list
            // holds excluded accounts, and any requested account found in it fails. Otherwise the
            // list holds allowed accounts, and any requested account missing from it fails.
            // Example with list {A, B}: request {C} passes in self-working mode but fails in
            // widget mode, and request {A} does the opposite. An empty request passes in both
            // modes; comparison is exact and case-sensitive.
            bool test = m_strAccountList.Contains("UM_PROFILES_ACCOUNT") ? p_accounts.FindIndex(acc => lstAccount.FindIndex(elt => elt == acc) != -1) != -1 :
                                                                           p_accounts.FindIndex(acc => lstAccount.FindIndex(elt => elt == acc) == -1) != -1;

            if (test)
                throw new Exception("Data permission error");
        }

        // fill delete table
        private static void m_FillDelete(Delete p_oDelete, ADODB.Recordset p_oRs, bool bGetLastGenDate = false)
        {
            p_oDelete.elmntid = (Int64)p_oRs["RPTID"];
            p_oDelete.lastactionuser = p_oRs["RPTUSERCODE"];
            // Origin is trimmed so it matches OriginList values; user codes, name and title are
            // taken as returned.
            p_oDelete.origin = ((string)p_oRs["RPTVPNAME"]).Trim();
            p_oDelete.foruser = p_oRs["RPTRUNUSERCODE"];
            p_oDelete.type = ((int)p_oRs["RPTTYPE"]).ToString();
            p_oDelete.name = p_oRs["RPTNAME"];
            p_oDelete.title = p_oRs["RPTTITLE"];
            // Stored status 1 reads as active, and any other value as inactive.
            p_oDelete.active = ((int)p_oRs["RPTSTATUS"] == _STATUS_ACTIF_);
            
            // RPTLASTDELDATE exists only in DeleteList's query, so only that caller passes true. A
            // NULL maximum leaves lastdeldate null; otherwise the value's text is parsed in the
            // current culture and rewritten as yyyy-MM-dd.
            if (bGetLastGenDate)
                p_oDelete.lastdeldate = !DBNull.Value.Equals(p_oRs["RPTLASTDELDATE"]) ? DateTime.Parse(p_oRs["RPTLASTDELDATE"].ToString()).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) : null;
        }

        // fill delete data table
        private static void m_FillDeleteData(DeleteData p_oDeleteData, ADODB.Recordset p_oRs)
        {
            // Each DTSREPORTDATA row carries one setting: RPTDATANAME selects the target field and
            // which typed column to read, TSHORT, TDATETIME or TVARCHAR, and names not listed are
            // ignored. Dates are written as yyyy-MM-dd in the invariant culture, the exact format
            // m_InsertDeleteData parses back, so a value read here can be saved again unchanged.
            switch ((String)p_oRs["RPTDATANAME"])
            {
                case "IMPPERTYP":
                    p_oDeleteData.imppertyp = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "CURIMPPERVAL":
                    p_oDeleteData.curimpperval = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "FIXIMPDATEFROM":
                    p_oDeleteData.fiximpdatefrom = ((DateTime)p_oRs["TDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "FIXIMPDATETO":
                    p_oDeleteData.fiximpdateto = ((DateTime)p_oRs["TDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "CURIMPPERVALOPE":
                    p_oDeleteData.curimppervalope = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "FIXIMPDATEFROMOPE":
                    p_oDeleteData.fiximpdatefromope = ((DateTime)p_oRs["TDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "FIXIMPDATETOOPE":
                    p_oDeleteData.fiximpdatetoope = ((DateTime)p_oRs["TDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "ALLACCOUNTS":
                    p_oDeleteData.allaccounts = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                // ACCOUNT may occur many times and is the only case that appends; a null accounts
                // list throws here.
                case "ACCOUNT":
                    p_oDeleteData.accounts.Add(p_oRs["TVARCHAR"]);
                    break;
                case "EXECDATEFROM":
                    p_oDeleteData.execdatefrom = ((DateTime)p_oRs["TDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "EXECDATETO":
                    // EXECDATETO is read from TSHORT, unlike EXECDATEFROM and EXECDATETODATE,
                    // which are dates.
                    p_oDeleteData.execdateto = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "EXECDATETODATE":
                    p_oDeleteData.execdatetodate = ((DateTime)p_oRs["TDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "EXECDATETONB":
                    p_oDeleteData.execdatetonb = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "EXECTIME":
                    // EXECTIME is taken as stored text, with no conversion.
                    p_oDeleteData.exectime = p_oRs["TVARCHAR"];
                    break;
                case "PERIODTYPE":
                    p_oDeleteData.periodtype = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODDAY":
                    p_oDeleteData.periodday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODDAYNB":
                    p_oDeleteData.perioddaynb = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODWEEKNB":
                    p_oDeleteData.periodweeknb = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODWEEKMONDAY":
                    p_oDeleteData.periodweekmonday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODWEEKTUESDAY":
                    p_oDeleteData.periodweektuesday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODWEEKWEDNESDAY":
                    p_oDeleteData.periodweekwednesday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODWEEKTHURSDAY":
                    p_oDeleteData.periodweekthursday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODWEEKFRIDAY":
                    p_oDeleteData.periodweekfriday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODWEEKSATURDAY":
                    p_oDeleteData.periodweeksaturday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODWEEKSUNDAY":
                    p_oDeleteData.periodweeksunday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODMONTH":
                    p_oDeleteData.periodmonth = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODMONTHNUMDAY":
                    p_oDeleteData.periodmonthnumday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODMONTHNUMNB":
                    p_oDeleteData.periodmonthnumnb = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODMONTHRANKPOS":
                    p_oDeleteData.periodmonthrankpos = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODMONTHRANKDAY":
                    p_oDeleteData.periodmonthrankday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODMONTHRANKNB":
                    p_oDeleteData.periodmonthranknb = ((short)p_oRs["TSHORT"]).ToString();
                    break;
            }
        }

        #endregion

        #region Webservices

        /// <summary>
        /// Get delete list
        /// </summary>
        /// <param name="p_oLoggedUser"></param>
        /// <param name="p_accountnumber"></param>
        /// <returns></returns>
        public List<Delete> DeleteList(UMAPIUser p_oLoggedUser, string p_accountnumber)
        {
            List<Delete> lstDelete = new List<Delete>();

            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command oComm = new ADODB.Command();
            ADODB.Recordset oRs = new ADODB.Recordset();
            try
            {
                oConn.Open(p_oLoggedUser.ActiveConnection);
                oComm.ActiveConnection = oConn;
                // Each row of types 201 to 204 that passes m_strOriginRights comes with a
                // correlated subquery giving its latest DTSSTMTRPTJOB.DATECREA as RPTLASTDELDATE.
                // There is no ORDER BY, so the database decides the row order.
                oComm.CommandText = String.Format(@"SELECT DTSREPORT.*, (SELECT MAX(DATECREA) FROM DTSSTMTRPTJOB WHERE DTSSTMTRPTJOB.RPTID = DTSREPORT.RPTID) AS RPTLASTDELDATE FROM DTSREPORT WHERE RPTTYPE IN (201,202,203,204) AND RPTVPNAME {0}", m_strOriginRights);

                // A null or empty account number means no account filter.
                if (!string.IsNullOrEmpty(p_accountnumber))
                {
                    // Keeps definitions having at least one ACCOUNT row that contains the text
                    // anywhere, e.g. 1234 matches FR0012345. Quotes are doubled, but % and _ in
                    // the text still act as LIKE wildcards.
                    oComm.CommandText += string.Format(@" AND EXISTS(SELECT 1 FROM DTSREPORTDATA WHERE DTSREPORTDATA.RPTID = DTSREPORT.RPTID AND RPTDATANAME = N'ACCOUNT' AND TVARCHAR LIKE N'%{0}%')", p_accountnumber.Replace("'", "''"));
                }

                oRs = oComm.Execute();
                while (!oRs.EOF)
                {
                    Delete oDelete = new Delete();
                    // true asks for lastdeldate, which only this query provides.
                    m_FillDelete(oDelete, oRs, true);
                    lstDelete.Add(oDelete);
                    oRs.MoveNext();
                }
                oRs.Close();
                oRs = null;

                oComm = null;
                oConn.Close();
                oConn = null;
            }
            catch (Exception ex)
            {
                if (oConn != null && oConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    oConn.Close();
                throw ex;
            }

            return lstDelete;
        }

        // fill delete table with specified id
        public void GetDeleteFromElmntid(UMAPIUser p_oLoggedUser, Int64 p_elmntid, ref Delete p_oDelete)
        {
            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command oComm = new ADODB.Command();
            ADODB.Recordset oRs = new ADODB.Recordset();
            try
            {
                oConn.Open(p_oLoggedUser.ActiveConnection);
                oComm.ActiveConnection = oConn;

                // Reads by RPTID alone, with no origin or type filter, and does not fill
                // lastdeldate.
                oComm.CommandText = String.Format("SELECT * FROM DTSREPORT WHERE RPTID = {0}", p_elmntid);
                oRs = oComm.Execute();
                // When no row exists, p_oDelete keeps the values it came with, so a miss shows
                // only through those fields.
                if (!oRs.EOF)
                {
                    m_FillDelete(p_oDelete, oRs);
                }
                oRs.Close();

                oConn.Close();
                oConn = null;
                return;
            }
            catch (Exception ex)
            {
                if (oConn != null && oConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    oConn.Close();
                throw ex;
            }
        }

        // fill delete table with previously used item name and origin (to get deleteid not known after insert)
        private void m_DeleteFindWithName(ADODB.Connection p_oConn, ref Delete p_oDelete)
        {
            ADODB.Command oComm = new ADODB.Command();
            ADODB.Recordset oRs = new ADODB.Recordset();

            oComm.ActiveConnection = p_oConn;
            // Runs on the caller's connection, so it sees the row inserted earlier in the same
            // open transaction; the lookup uses RPTNAME and RPTVPNAME among types 201 to 204.
            oComm.CommandText = String.Format(@"SELECT * FROM DTSREPORT WHERE RPTTYPE IN (201,202,203,204) AND RPTNAME = N'{0}' AND RPTVPNAME = N'{1}'", p_oDelete.name.Replace("'", "''"), p_oDelete.origin.Replace("'", "''"));

            oRs = oComm.Execute();
            // If several rows share that name and origin, the first one returned fills p_oDelete;
            // besides elmntid, the stored values overwrite every other header field, including
            // active and a trimmed origin.
            if (!oRs.EOF)
            {
                m_FillDelete(p_oDelete, oRs);
            }
            oRs.Close();

            oComm = null;
        }

        // fill delete data table with specified delete id
        public void DeleteGetData(UMAPIUser p_oLoggedUser, Delete p_oDelete, ref DeleteData p_oDeleteData)
        {
            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command oComm = new ADODB.Command();
            ADODB.Recordset oRs = new ADODB.Recordset();

            try
            {
                oConn.Open(p_oLoggedUser.ActiveConnection);
                oComm.ActiveConnection = oConn;

                // Only p_oDelete.elmntid is used. Fields already set in p_oDeleteData stay unless
                // a row overwrites them, and ACCOUNT rows are appended to any accounts already
                // present.
                oComm.CommandText = String.Format(@"SELECT * FROM DTSREPORTDATA WHERE RPTID = {0}", p_oDelete.elmntid);
                oRs = oComm.Execute();
                while (!oRs.EOF)
                {
                    m_FillDeleteData(p_oDeleteData, oRs);
                    oRs.MoveNext();
                }
                oRs.Close();

                oComm = null;
                oConn.Close();
                oConn = null;
                return;
            }
            catch (Exception ex)
            {
                if (oConn != null && oConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    oConn.Close();
                throw ex;
            }
        }

        // insert delete data
        private void m_InsertDeleteData(UMAPIUser p_oLoggedUser, ADODB.Connection p_oConn, Int64 p_elmntid, DeleteData p_oDeleteData)
        {
            ADODB.Command oComm = new ADODB.Command();
            Object numrow = System.Type.Missing;
            // One command object is reused: each non-null field sets CommandText and runs one
            // INSERT without returning records, in the field order of DeleteData.
            oComm.ActiveConnection = p_oConn;
            
            // Only null is tested, so an empty string still goes through m_SqlShort or
            // DateTime.ParseExact and throws. An exception stops the remaining inserts, and both
            // callers then roll back the rows already inserted.
            if (p_oDeleteData.imppertyp != null)
            {
                // RPTID is formatted as a plain integer, and TSHORT values are normalized by
                // m_SqlShort, e.g. '03' is written as 3.
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'IMPPERTYP', {1})", p_elmntid, m_SqlShort(p_oDeleteData.imppertyp));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
            if (p_oDeleteData.curimpperval != null)
            {
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'CURIMPPERVAL', {1})", p_elmntid, m_SqlShort(p_oDeleteData.curimpperval));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
            if (p_oDeleteData.fiximpdatefrom != null)
            {
                // Dates must be exactly yyyy-MM-dd, so a month or day without a leading zero is
                // rejected; the parsed date goes through UMAPILib.Schema.SQLDate with the user's
                // workgroup to produce the literal placed in the statement.
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TDATETIME) VALUES ({0}, N'FIXIMPDATEFROM', {1})", p_elmntid, UMAPILib.Schema.SQLDate(DateTime.ParseExact(p_oDeleteData.fiximpdatefrom, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
            if (p_oDeleteData.fiximpdateto != null)
            {
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TDATETIME) VALUES ({0}, N'FIXIMPDATETO', {1})", p_elmntid, UMAPILib.Schema.SQLDate(DateTime.ParseExact(p_oDeleteData.fiximpdateto, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
            if (p_oDeleteData.curimppervalope != null)
            {
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'CURIMPPERVALOPE', {1})", p_elmntid, m_SqlShort(p_oDeleteData.curimppervalope));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
            if (p_oDeleteData.fiximpdatefromope != null)
            {
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TDATETIME) VALUES ({0}, N'FIXIMPDATEFROMOPE', {1})", p_elmntid, UMAPILib.Schema.SQLDate(DateTime.ParseExact(p_oDeleteData.fiximpdatefromope, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
            if (p_oDeleteData.fiximpdatetoope != null)
            {
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TDATETIME) VALUES ({0}, N'FIXIMPDATETOOPE', {1})", p_elmntid, UMAPILib.Schema.SQLDate(DateTime.ParseExact(p_oDeleteData.fiximpdatetoope, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
            if (p_oDeleteData.allaccounts != null)
            {
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'ALLACCOUNTS', {1})", p_elmntid, m_SqlShort(p_oDeleteData.allaccounts));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
            if (p_oDeleteData.accounts != null)
            {
                for (int i = 0; i < p_oDeleteData.accounts.Count; i++)
                {
                    // Each account becomes its own ACCOUNT row with quotes doubled; an empty list
                    // writes nothing.
                    oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TVARCHAR) VALUES ({0}, N'ACCOUNT', N'{1}')", p_elmntid, p_oDeleteData.accounts[i].Replace("'", "''"));
                    oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                }
            }
            if (p_oDeleteData.execdatefrom != null)
            {
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TDATETIME) VALUES ({0}, N'EXECDATEFROM', {1})", p_elmntid, UMAPILib.Schema.SQLDate(DateTime.ParseExact(p_oDeleteData.execdatefrom, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
            if (p_oDeleteData.execdateto != null)
            {
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'EXECDATETO', {1})", p_elmntid, m_SqlShort(p_oDeleteData.execdateto));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
            if (p_oDeleteData.execdatetodate != null)
            {
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TDATETIME) VALUES ({0}, N'EXECDATETODATE', {1})", p_elmntid, UMAPILib.Schema.SQLDate(DateTime.ParseExact(p_oDeleteData.execdatetodate, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
            if (p_oDeleteData.execdatetonb != null)
            {
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'EXECDATETONB', {1})", p_elmntid, m_SqlShort(p_oDeleteData.execdatetonb));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
            if (p_oDeleteData.exectime != null)
            {
                // EXECTIME is written to TVARCHAR as given, with no format check.
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TVARCHAR) VALUES ({0}, N'EXECTIME', N'{1}')", p_elmntid, p_oDeleteData.exectime.Replace("'", "''"));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
            if (p_oDeleteData.periodtype != null)
            {
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODTYPE', {1})", p_elmntid, m_SqlShort(p_oDeleteData.periodtype));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
            if (p_oDeleteData.periodday != null)
            {
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODDAY', {1})", p_elmntid, m_SqlShort(p_oDeleteData.periodday));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
            if (p_oDeleteData.perioddaynb != null)
            {
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODDAYNB', {1})", p_elmntid, m_SqlShort(p_oDeleteData.perioddaynb));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
            if (p_oDeleteData.periodweeknb != null)
            {
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODWEEKNB', {1})", p_elmntid, m_SqlShort(p_oDeleteData.periodweeknb));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
            if (p_oDeleteData.periodweekmonday != null)
            {
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODWEEKMONDAY', {1})", p_elmntid, m_SqlShort(p_oDeleteData.periodweekmonday));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
            if (p_oDeleteData.periodweektuesday != null)
            {
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODWEEKTUESDAY', {1})", p_elmntid, m_SqlShort(p_oDeleteData.periodweektuesday));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
            if (p_oDeleteData.periodweekwednesday != null)
            {
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODWEEKWEDNESDAY', {1})", p_elmntid, m_SqlShort(p_oDeleteData.periodweekwednesday));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
            if (p_oDeleteData.periodweekthursday != null)
            {
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODWEEKTHURSDAY', {1})", p_elmntid, m_SqlShort(p_oDeleteData.periodweekthursday));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
            if (p_oDeleteData.periodweekfriday != null)
            {
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODWEEKFRIDAY', {1})", p_elmntid, m_SqlShort(p_oDeleteData.periodweekfriday));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
            if (p_oDeleteData.periodweeksaturday != null)
            {
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODWEEKSATURDAY', {1})", p_elmntid, m_SqlShort(p_oDeleteData.periodweeksaturday));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
            if (p_oDeleteData.periodweeksunday != null)
            {
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODWEEKSUNDAY', {1})", p_elmntid, m_SqlShort(p_oDeleteData.periodweeksunday));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
            if (p_oDeleteData.periodmonth != null)
            {
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODMONTH', {1})", p_elmntid, m_SqlShort(p_oDeleteData.periodmonth));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
            if (p_oDeleteData.periodmonthnumday != null)
            {
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODMONTHNUMDAY', {1})", p_elmntid, m_SqlShort(p_oDeleteData.periodmonthnumday));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
            if (p_oDeleteData.periodmonthnumnb != null)
            {
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODMONTHNUMNB', {1})", p_elmntid, m_SqlShort(p_oDeleteData.periodmonthnumnb));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
            if (p_oDeleteData.periodmonthrankpos != null)
            {
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODMONTHRANKPOS', {1})", p_elmntid, m_SqlShort(p_oDeleteData.periodmonthrankpos));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
            if (p_oDeleteData.periodmonthrankday != null)
            {
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODMONTHRANKDAY', {1})", p_elmntid, m_SqlShort(p_oDeleteData.periodmonthrankday));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
            if (p_oDeleteData.periodmonthranknb != null)
            {
                oComm.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODMONTHRANKNB', {1})", p_elmntid, m_SqlShort(p_oDeleteData.periodmonthranknb));
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            }
        }

        // create delete statement
        public void DeleteCreate(UMAPIUser p_oLoggedUser, ref Delete p_oDelete, DeleteData p_oDeleteData)
        {
            ADODB.Connection oConn = new ADODB.Connection();
            Object numrow = System.Type.Missing;
            try
            {
                oConn.Open(p_oLoggedUser.ActiveConnection);
                // Every step below runs on this transaction, so a failure anywhere undoes the
                // header insert and all data rows.
                oConn.BeginTrans();

                m_CheckOrigin(oConn, p_oDelete.origin);
                // The account rule is checked only when accounts are supplied; allaccounts alone
                // triggers no check.
                if (p_oDeleteData.accounts != null)
                    m_CheckAccounts(p_oLoggedUser, p_oDeleteData.accounts);

                // Read before the insert because ActivateBankdelete decides the initial status.
                PasswordPolicyWeb pp = new PasswordPolicyWeb(p_oLoggedUser);

                ADODB.Command oComm = new ADODB.Command();
                oComm.ActiveConnection = oConn;
                // Ten positional placeholders; parameters must be appended in the same order as
                // the column list.
                oComm.CommandText = @"INSERT INTO DTSREPORT(RPTUSERCODE,RPTRUNUSERCODE,RPTLCID,RPTVPNAME,RPTTYPE,RPTSUBTYPE,RPTNAME,RPTTITLE,RPTFORMAT,RPTSTATUS) VALUES (?,?,?,?,?,?,?,?,?,?)";

                int nNbParams = 0;
                // The creator is recorded as last acting user, so under the four-eyes rule another
                // user must activate, update or delete the definition.
                oComm.Parameters.Append(oComm.CreateParameter("RPTUSERCODE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, p_oLoggedUser.Code));
                nNbParams++;
                oComm.Parameters.Append(oComm.CreateParameter("RPTRUNUSERCODE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, p_oDelete.foruser));
                nNbParams++;
                // RPTLCID is fixed to 1033, and RPTSUBTYPE and RPTFORMAT are fixed to 0 for every
                // definition.
                oComm.Parameters.Append(oComm.CreateParameter("RPTLCID", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, 1033));
                oComm.Parameters[nNbParams].NumericScale = 0;
                oComm.Parameters[nNbParams].Precision = 5;
                nNbParams++;
                // The origin goes as fixed-length adWChar of size 128, while name and title are
                // variable length with sizes 16 and 80.
                oComm.Parameters.Append(oComm.CreateParameter("RPTVPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, p_oDelete.origin));
                nNbParams++;
                // type must parse as an int; non-numeric text throws FormatException and the
                // transaction is rolled back.
                oComm.Parameters.Append(oComm.CreateParameter("RPTTYPE", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, int.Parse(p_oDelete.type)));
                oComm.Parameters[nNbParams].NumericScale = 0;
                oComm.Parameters[nNbParams].Precision = 5;
                nNbParams++;
                oComm.Parameters.Append(oComm.CreateParameter("RPTSUBTYPE", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, 0));
                oComm.Parameters[nNbParams].NumericScale = 0;
                oComm.Parameters[nNbParams].Precision = 5;
                nNbParams++;
                oComm.Parameters.Append(oComm.CreateParameter("RPTNAME", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 16, p_oDelete.name));
                nNbParams++;
                oComm.Parameters.Append(oComm.CreateParameter("RPTTITLE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 80, p_oDelete.title));
                nNbParams++;
                oComm.Parameters.Append(oComm.CreateParameter("RPTFORMAT", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, 0));
                oComm.Parameters[nNbParams].NumericScale = 0;
                oComm.Parameters[nNbParams].Precision = 5;
                nNbParams++;
                // With activation required the definition starts inactive (0) and needs
                // DeleteActivate; otherwise it is active (1) at once.
                oComm.Parameters.Append(oComm.CreateParameter("STATUS", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, pp.ActivateBankdelete ? _STATUS_INACTIF_ : _STATUS_ACTIF_));
                oComm.Parameters[nNbParams].NumericScale = 0;
                oComm.Parameters[nNbParams].Precision = 1;
                nNbParams++;
                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                // Refills p_oDelete from the stored row, giving the caller and the next step the
                // new elmntid.
                m_DeleteFindWithName(oConn, ref p_oDelete);
                // Data rows need that id, so they are inserted only after the lookup.
                m_InsertDeleteData(p_oLoggedUser, oConn, p_oDelete.elmntid, p_oDeleteData);

                oConn.CommitTrans();
                oComm = null;
                oConn.Close();
                oConn = null;
                return;
            }
            catch (Exception ex)
            {
                // Rollback is attempted only while the connection is open; if Open itself failed,
                // no transaction was started.
                if (oConn != null && oConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    oConn.RollbackTrans();
                    oConn.Close();
                }
                throw ex;
            }
        }

        // update delete statement
        public void DeleteUpdate(UMAPIUser p_oLoggedUser, Delete p_oOldDelete, Delete p_oNewDelete, DeleteData p_oNewDeleteData)
        {
            ADODB.Connection oConn = new ADODB.Connection();
            Object numrow = System.Type.Missing;
            try
            {
                oConn.Open(p_oLoggedUser.ActiveConnection);
                // Checks, header update, group clearing and inserts all share this transaction.
                oConn.BeginTrans();

                // Permission is checked on the origin of p_oOldDelete; this method never changes
                // RPTVPNAME.
                m_CheckOrigin(oConn, p_oOldDelete.origin);
                if (p_oNewDeleteData.accounts != null)
                    m_CheckAccounts(p_oLoggedUser, p_oNewDeleteData.accounts);

                PasswordPolicyWeb pp = new PasswordPolicyWeb(p_oLoggedUser);
                // Four-eyes check against p_oOldDelete.lastactionuser; the SQL clause added below
                // also checks the stored RPTUSERCODE.
                m_Check4eyes(p_oLoggedUser, p_oOldDelete, pp);

                ADODB.Command oComm = new ADODB.Command();
                oComm.ActiveConnection = oConn;
                // RPTUSERCODE is always set to the caller; RPTRUNUSERCODE and RPTTITLE change only
                // when the new values are non-null, so null means keep.
                oComm.CommandText = "UPDATE DTSREPORT SET RPTUSERCODE=?";
                if (p_oNewDelete.foruser != null)
                    oComm.CommandText += ",RPTRUNUSERCODE=?";
                if (p_oNewDelete.title != null)
                    oComm.CommandText += ",RPTTITLE=?";
                // The placeholder order (caller, optional run user, optional title, then id) must
                // match the order in which parameters are appended below.
                oComm.CommandText += " WHERE RPTID=?";

                int nNbParams = 0;
                oComm.Parameters.Append(oComm.CreateParameter("RPTUSERCODE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, p_oLoggedUser.Code));
                nNbParams++;
                if (p_oNewDelete.foruser != null) // ! May not be possible to "remove" filterruncmpt for specific user
                {
                    oComm.Parameters.Append(oComm.CreateParameter("RPTRUNUSERCODE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, p_oNewDelete.foruser));
                    nNbParams++;
                }
                if (p_oNewDelete.title != null)
                {
                    oComm.Parameters.Append(oComm.CreateParameter("RPTTITLE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 80, p_oNewDelete.title));
                    nNbParams++;
                }
                // RPTID goes as a numeric with scale 0 and precision 16; nNbParams points to it
                // because it is the last parameter appended.
                oComm.Parameters.Append(oComm.CreateParameter("RPTID", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, p_oOldDelete.elmntid));
                oComm.Parameters[nNbParams].NumericScale = 0;
                oComm.Parameters[nNbParams].Precision = 16;
                nNbParams++;

                // The four-eyes condition is appended after WHERE RPTID=? as a literal and adds no
                // parameter.
                oComm.CommandText += m_Add4eyesSQL(p_oLoggedUser, pp);

                oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                // recreate some parameters only if needed
                if (p_oNewDeleteData.imppertyp != null)
                {
                    // Each group of settings is cleared only when its lead field is set: imppertyp
                    // for the import-period rows, allaccounts for ALLACCOUNTS and ACCOUNT,
                    // execdatefrom, execdateto for its three rows, exectime, and periodtype for
                    // all PERIOD rows. A group whose lead field is null keeps its old rows, and
                    // any new non-null fields in it are added beside them.
                    oComm.CommandText = string.Format("DELETE FROM DTSREPORTDATA WHERE RPTID = {0} AND RPTDATANAME IN (N'IMPPERTYP', N'CURIMPPERVAL', N'FIXIMPDATEFROM', N'FIXIMPDATETO', N'CURIMPPERVALOPE', N'FIXIMPDATEFROMOPE', N'FIXIMPDATETOOPE')", p_oOldDelete.elmntid);
                    oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                }

                if (p_oNewDeleteData.allaccounts != null)
                {
                    oComm.CommandText = string.Format("DELETE FROM DTSREPORTDATA WHERE RPTID = {0} AND RPTDATANAME IN (N'ALLACCOUNTS', N'ACCOUNT')", p_oOldDelete.elmntid);
                    oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                }

                if (p_oNewDeleteData.execdatefrom != null)
                {
                    oComm.CommandText = string.Format("DELETE FROM DTSREPORTDATA WHERE RPTID = {0} AND RPTDATANAME = N'EXECDATEFROM'", p_oOldDelete.elmntid);
                    oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                }
                if (p_oNewDeleteData.execdateto != null) // ! May not be possible to remove row type 1 without other row type 1
                {
                    oComm.CommandText = string.Format("DELETE FROM DTSREPORTDATA WHERE RPTID = {0} AND RPTDATANAME IN (N'EXECDATETO', N'EXECDATETODATE', N'EXECDATETONB')", p_oOldDelete.elmntid);
                    oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                }
                if (p_oNewDeleteData.exectime != null)
                {
                    oComm.CommandText = string.Format("DELETE FROM DTSREPORTDATA WHERE RPTID = {0} AND RPTDATANAME = N'EXECTIME'", p_oOldDelete.elmntid);
                    oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                }

                if (p_oNewDeleteData.periodtype != null)
                {
                    oComm.CommandText = string.Format("DELETE FROM DTSREPORTDATA WHERE RPTID = {0} AND RPTDATANAME IN (N'PERIODTYPE', N'PERIODDAY', N'PERIODDAYNB', N'PERIODWEEKNB', N'PERIODWEEKMONDAY', N'PERIODWEEKTUESDAY', N'PERIODWEEKWEDNESDAY', N'PERIODWEEKTHURSDAY', N'PERIODWEEKFRIDAY', N'PERIODWEEKSATURDAY', N'PERIODWEEKSUNDAY', N'PERIODMONTH', N'PERIODMONTHNUMDAY', N'PERIODMONTHNUMNB', N'PERIODMONTHRANKPOS', N'PERIODMONTHRANKDAY', N'PERIODMONTHRANKNB')", p_oOldDelete.elmntid);
                    oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                }

                // Inserts every non-null field of the new data under the old id, after the
                // clearing above.
                m_InsertDeleteData(p_oLoggedUser, oConn, p_oOldDelete.elmntid, p_oNewDeleteData);

                // Committed only after every data row is written, so readers never see a
                // half-replaced group.
                oConn.CommitTrans();
                oComm = null;
                oConn.Close();
                oConn = null;
                return;
            }
            catch (Exception ex)
            {
                if (oConn != null && oConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    oConn.RollbackTrans();
                    oConn.Close();
                }
                throw ex;
            }
        }

        // delete delete statement
        public void DeleteDel(UMAPIUser p_oLoggedUser, Delete p_oDelete)
        {
            ADODB.Connection oConn = new ADODB.Connection();
            Object numrow = System.Type.Missing;
            try
            {
                // No transaction here: the only write is a single DELETE aimed at the DTSREPORT
                // header row.
                oConn.Open(p_oLoggedUser.ActiveConnection);

                {
                    PasswordPolicyWeb pp = new PasswordPolicyWeb(p_oLoggedUser);
                    // In-memory four-eyes check on the passed Delete, before any command is built.
                    m_Check4eyes(p_oLoggedUser, p_oDelete, pp);

                    ADODB.Command oComm = new ADODB.Command();
                    oComm.ActiveConnection = oConn;
                    // The row is removed only if its origin passes m_strOriginRights and, with the
                    // rule on, someone else acted on it last; if no row matches, nothing is
                    // deleted and no error is raised.
                    oComm.CommandText = String.Format("DELETE FROM DTSREPORT WHERE RPTID = {0} AND RPTVPNAME {1}", p_oDelete.elmntid, m_strOriginRights);
                    oComm.CommandText += m_Add4eyesSQL(p_oLoggedUser, pp);
                    oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                    oComm = null;

                    oConn.Close();
                    oConn = null;
                    return;
                }
            }
            catch (Exception ex)
            {
                if (oConn != null && oConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    oConn.Close();
                throw ex;
            }
        }
        
        // active a delete statement
        public void DeleteActivate(UMAPIUser p_oLoggedUser, Delete p_oDelete)
            {
                ADODB.Connection oConn = new ADODB.Connection();
            Object numrow = System.Type.Missing;
            try
                {
                {
                    PasswordPolicyWeb pp = new PasswordPolicyWeb(p_oLoggedUser);
                    // Policy and four-eyes checks run before the connection is opened, so a
                    // refusal never opens it.
                    if (!pp.ActivateBankdelete)
                        throw new Exception(_NO_ACTIVATION_MSG_);
                    m_Check4eyes(p_oLoggedUser, p_oDelete, pp);

                    oConn.Open(p_oLoggedUser.ActiveConnection);

                    ADODB.Command oComm = new ADODB.Command();
                    oComm.ActiveConnection = oConn;

                    // Sets status 1 and records the caller as last acting user, so with the
                    // four-eyes rule the same user cannot deactivate it next. The origin filter
                    // and four-eyes clause turn a non-matching row into a silent no-op.
                    oComm.CommandText = String.Format("UPDATE DTSREPORT SET RPTSTATUS = {0}, RPTUSERCODE = N'{1}' WHERE RPTID = {2} AND RPTVPNAME {3}", _STATUS_ACTIF_, p_oLoggedUser.Code.Replace("'", "''"), p_oDelete.elmntid, m_strOriginRights);
                    oComm.CommandText += m_Add4eyesSQL(p_oLoggedUser, pp);
                    oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                    oComm = null;

                    oConn.Close();
                    oConn = null;
                    return;
                }
                }
                catch (Exception ex)
                {
                    if (oConn != null && oConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                        oConn.Close();
                    throw ex;
                }
            }

        // deactive a delete statement
        public void DeleteDeactivate(UMAPIUser p_oLoggedUser, Delete p_oDelete)
            {
                ADODB.Connection oConn = new ADODB.Connection();
            Object numrow = System.Type.Missing;
            try
                {
                {
                    PasswordPolicyWeb pp = new PasswordPolicyWeb(p_oLoggedUser);
                    // Same policy gate as DeleteActivate: the status can only be switched when
                    // activation is enabled.
                    if (!pp.ActivateBankdelete)
                        throw new Exception(_NO_ACTIVATION_MSG_);
                    m_Check4eyes(p_oLoggedUser, p_oDelete, pp);

                    oConn.Open(p_oLoggedUser.ActiveConnection);

                    ADODB.Command oComm = new ADODB.Command();
                    oComm.ActiveConnection = oConn;

                    // Mirror of DeleteActivate with status 0; the caller becomes the last acting
                    // user.
                    oComm.CommandText = String.Format("UPDATE DTSREPORT SET RPTSTATUS = {0}, RPTUSERCODE = N'{1}' WHERE RPTID = {2} AND RPTVPNAME {3}", _STATUS_INACTIF_, p_oLoggedUser.Code.Replace("'", "''"), p_oDelete.elmntid, m_strOriginRights);
                    oComm.CommandText += m_Add4eyesSQL(p_oLoggedUser, pp);
                    oComm.Execute(out numrow, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                    oComm = null;

                    oConn.Close();
                    oConn = null;
                    return;
                }
                }
                catch (Exception ex)
                {
                    if (oConn != null && oConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                        oConn.Close();
                    throw ex;
                }
            }

            #endregion

        }
    }

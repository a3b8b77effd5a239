/*
 * Reads and maintains bank-statement import jobs for the logged-in user, using ADO connections
 * opened from that user's connection string. The constructor builds a SQL fragment once per
 * instance that limits which bank BICs the user can see. It is either a NOT IN subquery over the
 * user's profiles or an IN list decoded from the widget XML model, and BankList consumes it.
 * JobList builds a workgroup-scoped filtered query, pages it with ROW_NUMBER and can also count
 * all matching rows. Purge and Relaunch each run their statements inside one transaction and
 * delete report rows before touching the job rows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using ADODB;
using UMAPILib;
using System.Net.Mail;

using System.Linq;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace DTSBANKSTATEMENT
{
    public class MONITORSTMT
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the trace in the constructor sees
        /// this value, false.
        /// </summary>
        public bool Debug = false;
        /// <summary>
        /// Set by the constructor and read by BankList to choose between filtering partners with
        /// the fragment and running the fragment's inner text as a query.
        /// </summary>
        private bool m_bSelfWorking = true;
        /// <summary>
        /// Holds a SQL fragment that begins with " NOT IN (" or " IN (" and ends with ") ", so it
        /// can follow a column name; it stays empty only with the parameterless constructor.
        /// </summary>
        private String m_strBankBicRights = "";
        public MONITORSTMT()
        {
        }
        /// <summary>
        /// The profile picks the access rule: "SELFWORKING" excludes the banks attached to any of
        /// the user's profiles, and any other value must name a BKMON model in the widget XML or
        /// construction fails.
        /// </summary>
        public MONITORSTMT(System.Xml.XPath.XPathNavigator p_objNavXmlWidget, String p_strWidgetProfile, String p_strWidgetInitCatalog, UMAPIUser p_oLoggedUser)
        {
            if(Debug)System.Console.WriteLine("Widgets MONITORSTMT is working with " + p_strWidgetProfile + " profile.");

            // Pour une question de sécurité, on définit les BIC autorisés pour l'utilisateur. La notion de widget regroupe l'ensemble des règles d'accès
            // disponible; La condition BIC certifie visibilité sur un BIC par rapport au profil sélectionné du Widget.
            if (p_strWidgetProfile == "SELFWORKING")
            {
                // dans le cas ou 1 widget n'est pas considéré en SELF, on applique les consignes définies dans la section databases !... 
                m_strBankBicRights = string.Format(" NOT IN (SELECT RTRIM(VPNAME) FROM UM_PROFILES_BANK WHERE PROFILE_CODE IN ({0})) ", m_getProfilesList(p_oLoggedUser));
            }
            else
            {
                m_bSelfWorking = false;
                // The profile is placed straight inside the XPath string literal, so it must match
                // the model's m attribute exactly.
                System.Xml.XPath.XPathNavigator objItem = p_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKMON']/model[@m = '" + p_strWidgetProfile + "']");
                if (objItem != null)
                {
                    // Picks the ora or sql child of security/bankbic so that the stored fragment
                    // matches the dialect of the user's connection.
                    String strDatabase = (p_oLoggedUser.IsOracleConnection() ? "ora" : "sql");
                    // The node holds Base64 of UTF-8 SQL text, which is decoded and wrapped in "
                    // IN (...) ". If the chosen ora/sql node is absent, SelectSingleNode returns
                    // null and reading Value throws.
                    m_strBankBicRights = String.Format(" IN ({0}) ", Encoding.UTF8.GetString(Convert.FromBase64String(objItem.SelectSingleNode("security/bankbic/" + strDatabase).Value.ToString())));
                    // Placeholders in the decoded text are filled here. The user code has its
                    // quotes doubled so it can sit inside a SQL string literal, and a null code
                    // becomes empty.
                    m_strBankBicRights = m_strBankBicRights.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                    m_strBankBicRights = m_strBankBicRights.Replace("$UMUSER$", (p_oLoggedUser.Code ?? "").Replace("'", "''"));
                }
                else
                {
                    // Thrown when no model matches the profile, so every instance built through
                    // this constructor carries a rights fragment.
                    throw (new Exception("unknown widget model."));
                }
            }
        }

        /// <summary>
        /// Joins the user's profile codes as N'..' literals, e.g. codes A and B give N'A',N'B'.
        /// With no profiles it returns N'', so the IN list in the constructor stays syntactically
        /// valid.
        /// </summary>
        private String m_getProfilesList(UMAPIUser p_oLoggedUser)
        {
            string sProfiles = "";
            int iProfilesCount = p_oLoggedUser.Profiles.Count;
            for (int iCptUMProF = 0; iCptUMProF < iProfilesCount; iCptUMProF++)
            {
                if (iCptUMProF != 0) sProfiles += ",";
                sProfiles += "N'" + p_oLoggedUser.Profiles[iCptUMProF].Code + "'";
            }
            return (iProfilesCount == 0) ? "N''" : sProfiles;
        }

        /// <summary>
        /// Returns the trimmed, non-null first-column values of the rights query. The connection is
        /// closed before returning or on error.
        /// </summary>
        public List<String> BankList(UMAPIUser p_oLoggedUser)
        {
            List<String> iBank = new List<String>();
            Connection oConnection = new Connection();
            Command oCommand = new Command();
            Recordset oRecordset = new Recordset();
            try
            {
                oConnection.Open(p_oLoggedUser.ActiveConnection, "", "", -1);

                oCommand.ActiveConnection = oConnection;
                if (m_bSelfWorking)
                {
                    // Lists partners of type 1 whose IDBIC is not among the banks of the user's
                    // profiles, sorted by name.
                    oCommand.CommandText = String.Format("SELECT VPNAME FROM DTSPAYPARTIES WHERE TYPE_PARTENAIRE = 1 AND IDBIC {0} ORDER BY VPNAME ASC", m_strBankBicRights);
                }
                else
                {// In case BIC couldn't be visible...
                    // The constructor always wraps this fragment in " IN (" and ") ", so both
                    // brackets are found. The text between the first '(' and the last ')' becomes
                    // the whole command, e.g. " IN (SELECT X FROM T) " runs " SELECT X FROM T ".
                    Int32 iLeft = m_strBankBicRights.IndexOf('('), iRight = m_strBankBicRights.LastIndexOf(')');
                    if (iLeft != -1 || iRight != -1)
                    {
                        oCommand.CommandText = " " + m_strBankBicRights.Substring(iLeft + 1, iRight - iLeft - 1) + " ";
                    }
                }
                oRecordset = oCommand.Execute(out _, Type.Missing, -1);
                while (!oRecordset.EOF)
                {
                    // Null values are skipped, so the list can be shorter than the row count.
                    if (oRecordset.Fields[0].Value.Equals(DBNull.Value) == false) iBank.Add(oRecordset.Fields[0].Value.Trim());
                    oRecordset.MoveNext();
                }
                oCommand = null;

                oConnection.Close();
                oConnection = null;
            }
            catch (Exception e)
            {
                // Closes the connection only if it was opened before the failure, then rethrows to
                // the caller.
                if (oConnection != null && oConnection.State == (int)ObjectStateEnum.adStateOpen) oConnection.Close();
                throw e;
            }
            return iBank;
        }

        /// <summary>
        /// Maps the UI sort keys to SQL columns. Any direction other than DESC (trimmed,
        /// case-insensitive) becomes ASC. Unknown keys keep only letters, digits and underscores,
        /// e.g. "idjob; x" gives "idjobx ASC". A null column throws at ToUpper.
        /// </summary>
        private static string m_GetSortedOrder(string p_sSortedColumn, string p_sSortedOrder)
        {
            p_sSortedOrder = (p_sSortedOrder != null && p_sSortedOrder.Trim().Equals("DESC", StringComparison.OrdinalIgnoreCase)) ? "DESC" : "ASC";
            switch (p_sSortedColumn.ToUpper())
            {
                case "CREADATE": return "DATECREA " + p_sSortedOrder;
                case "TYPE": return "STMTTYPE " + p_sSortedOrder;
                case "BANK": return "BICBANK " + p_sSortedOrder;
                case "STATUS": return "JOBSTATUS " + p_sSortedOrder;
                case "FORMAT": return "STMTFORMAT " + p_sSortedOrder;
                case "MODE": return "STMTMODE " + p_sSortedOrder;
                default: return String.Format("{1} {0}", p_sSortedOrder, new string(p_sSortedColumn.Where(c => char.IsLetterOrDigit(c) || c == '_').ToArray()));
            }
        }

        /// <summary>
        /// Each null field adds no condition in JobList; non-null fields are combined with AND.
        /// </summary>
        public class sqlfilterjob
        {
            public string idjob = null;
            public string creadatefrom = null;
            public string creadateto = null;
            public string bank = null;
            public string type = null;
            public string status = null;
            public string format = null;
        }

        /// <summary>
        /// currentPage is 1-based. bGetCount asks JobList for the total number of matching rows as
        /// well as the page.
        /// </summary>
        public class sqlparamsjob
        {
            public string sortedColumn;
            public string sortOrder;
            public int pageSize;
            public int currentPage;
            public sqlfilterjob filter;
            public bool bGetCount;
        }

        /// <summary>
        /// One job row as returned by JobList, with creadate already formatted as yyyy/MM/dd
        /// HH:mm:ss.
        /// </summary>
        public class Job
        {
            public string idjob;
            public string creadate;
            public string bank;
            public int nbacc;
            public int nbstmt;
            public string type;
            public string status;
            public string error;
            public string format;
            public string mode;
            public string continuity;
            public string integrity;
            public string antilaundring;
            public string mandate;
            public string response;
        }

        /// <summary>
        /// Builds the WHERE clause from the filter and wraps the job query in a ROW_NUMBER window
        /// to fetch one page. If requested, it counts the unpaged query into p_iCount, which
        /// otherwise keeps the caller's value.
        /// </summary>
        public List<Job> JobList(UMAPIUser p_oLoggedUser, sqlparamsjob p_oParams, ref int p_iCount)
        {
            List<Job> lstJob = new List<Job>();
            Connection oConnection = new Connection();
            Command oCommand = new Command();
            Recordset oRecordset = new Recordset();
            try
            {
                // Every condition is added after this one, so results never leave the user's
                // workgroup.
                string sWhere = string.Format("WHERE J.WORKGROUP = N'{0}'", p_oLoggedUser.Workgroup);
                // The job id filter is a substring match; the date filters below require exactly
                // yyyy-MM-dd and otherwise throw FormatException.
                if (p_oParams.filter.idjob != null)
                    sWhere += string.Format(" AND J.IDJOB LIKE '%{0}%'", p_oParams.filter.idjob.Replace("'", "''"));
                if (p_oParams.filter.creadatefrom != null)
                    sWhere += string.Format(" AND J.DATECREA >= {0}", Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.creadatefrom, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                if (p_oParams.filter.creadateto != null)
                    sWhere += string.Format(" AND J.DATECREA < {0}", Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.creadateto, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture).AddDays(1), p_oLoggedUser.Workgroup)); // On ajoute un jour à la date maximale pour gérer la total des jours. Exemple : on veut filtrer du 01/03/2013 à 15:48 au 02/03/2013 , le undefinedsql filter est entre. mais la date s'arrête à la minuit !
                // A job matches on bank when any of its report rows has a BIC starting with the
                // given text.
                if (p_oParams.filter.bank != null)
                    sWhere += string.Format(" AND J.IDJOB IN (SELECT I.IDJOB FROM DTSSTMTIMPRPT I WHERE I.BICBANK LIKE N'{0}%' AND I.WORKGROUP = J.WORKGROUP)", p_oParams.filter.bank.Replace("'", "''"));
                if (p_oParams.filter.type != null)
                    sWhere += string.Format(" AND J.STMTTYPE = '{0}'", p_oParams.filter.type.Replace("'", "''"));
                if (p_oParams.filter.status != null)
                    sWhere += string.Format(" AND J.JOBSTATUS = '{0}'", p_oParams.filter.status.Replace("'", "''"));
                if (p_oParams.filter.format != null)
                    sWhere += string.Format(" AND J.STMTFORMAT = N'{0}'", p_oParams.filter.format.Replace("'", "''"));

                // LST computes per job the BIC from report rows with STATUS 1, plus the number of
                // distinct accounts and of distinct statements among those rows; the GROUP BY
                // subqueries act as distinct counts.
                String queryLST = String.Format(
@"(SELECT J.IDJOB, J.JOBSTATUS, J.JOBERROR, J.DATECREA, J.STMTTYPE, J.STMTFORMAT, J.STMTINTEGRITY, J.STMTCONYINUITY, J.STMTMODE, J.STMTANTILAUNDERING, J.STMTMANDATE, J.RESPONSE, (SELECT BICBANK FROM DTSSTMTIMPRPT I WHERE I.IDJOB = J.IDJOB AND I.WORKGROUP = J.WORKGROUP AND STATUS = 1 GROUP BY BICBANK) AS BICBANK, (SELECT COUNT(*) FROM (SELECT LOCALACCOUNTID FROM DTSSTMTIMPRPT I WHERE I.IDJOB = J.IDJOB AND I.WORKGROUP = J.WORKGROUP AND STATUS = 1 GROUP BY LOCALACCOUNTID) TACC) AS NBACC ,(SELECT COUNT(*) FROM (SELECT STATEMENTID FROM DTSSTMTIMPRPT I WHERE I.IDJOB = J.IDJOB AND I.WORKGROUP = J.WORKGROUP AND STATUS = 1 GROUP BY STATEMENTID) TACC) AS NBSTMT FROM DTSSTMTJOB J {0}) LST"
, sWhere);

                oConnection.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
                oCommand.ActiveConnection = oConnection;
                // Row bounds are inclusive, e.g. page 3 with size 20 gives rows 41 to 60.
                oCommand.CommandText = string.Format("SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY {0}) SQLROWNUM, LST.* FROM {1}) TAB WHERE TAB.SQLROWNUM BETWEEN {2} AND {3}",
                    m_GetSortedOrder(p_oParams.sortedColumn, p_oParams.sortOrder),
                    queryLST,
                    ((p_oParams.currentPage - 1) * p_oParams.pageSize) + 1,
                    (p_oParams.currentPage * p_oParams.pageSize));
                oRecordset = oCommand.Execute(out _, Type.Missing, -1);
                while (!oRecordset.EOF)
                {
                    // NULL bank and error become "", NULL counts become 0 and a NULL response
                    // stays null.
                    lstJob.Add(
                    new Job
                    {
                        idjob = oRecordset.Fields["IDJOB"].Value.Trim(),
                        creadate = ((System.DateTime)oRecordset.Fields["DATECREA"].Value).ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture),
                        bank = (oRecordset.Fields["BICBANK"].Value.Equals(DBNull.Value)) ? "" : oRecordset.Fields["BICBANK"].Value.ToString(),
                        nbacc = (oRecordset.Fields["NBACC"].Value.Equals(DBNull.Value)) ? 0 : (int)oRecordset.Fields["NBACC"].Value,
                        nbstmt = (oRecordset.Fields["NBSTMT"].Value.Equals(DBNull.Value)) ? 0 : (int)oRecordset.Fields["NBSTMT"].Value,
                        type = oRecordset.Fields["STMTTYPE"].Value.ToString(),
                        status = oRecordset.Fields["JOBSTATUS"].Value.ToString(),
                        error = (oRecordset.Fields["JOBERROR"].Value.Equals(DBNull.Value)) ? "" : oRecordset.Fields["JOBERROR"].Value.Trim(),
                        format = oRecordset.Fields["STMTFORMAT"].Value.Trim(),
                        mode = oRecordset.Fields["STMTMODE"].Value.ToString(),
                        continuity = oRecordset.Fields["STMTCONYINUITY"].Value.ToString(),
                        integrity = oRecordset.Fields["STMTINTEGRITY"].Value.ToString(),
                        antilaundring = oRecordset.Fields["STMTANTILAUNDERING"].Value.ToString(),
                        mandate = oRecordset.Fields["STMTMANDATE"].Value.ToString(),
                        response = (oRecordset.Fields["RESPONSE"].Value.Equals(DBNull.Value)) ? null : oRecordset.Fields["RESPONSE"].Value.ToString()
                    });
                    oRecordset.MoveNext();
                }
                oRecordset.Close();

                oCommand = null;

                // This reuses LST without the ROW_NUMBER window, so the count covers every
                // matching job rather than the page. It runs on the still-open connection.
                if (p_oParams.bGetCount)
                {
                    oCommand = new Command();
                    oCommand.ActiveConnection = oConnection;
                    oCommand.CommandText = string.Format("SELECT COUNT(*) FROM {0}", queryLST);
                    oRecordset = oCommand.Execute(out _, Type.Missing, -1);
                    if (!oRecordset.EOF)
                        p_iCount = (int)oRecordset.Fields[0].Value;
                }

                oConnection.Close();
                oConnection = null;
            }
            catch (Exception e)
            {
                // Same cleanup as in BankList: close if open, then rethrow.
                if (oConnection != null && oConnection.State == (int)ObjectStateEnum.adStateOpen) oConnection.Close();
                throw e;
            }
            return lstJob;
        }

        /// <summary>
        /// Deletes the listed jobs of the user's workgroup together with their report rows, as one
        /// transaction. Ids are quoted, with their quotes doubled, and a null id becomes ''.
        /// </summary>
        public void Purge(UMAPIUser p_oLoggedUser, String[] idjoblist)
        {
            Connection oConnection = new Connection();
            Command oCommand = new Command();
            object sqlNbRec = Type.Missing;
            try
            {
                oConnection.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
                oCommand.ActiveConnection = oConnection;
                oConnection.BeginTrans();
                string sListeJob = string.Join(",", idjoblist.Select(idjob => string.Format("'{0}'", (idjob ?? "").Replace("'", "''"))));
                // Report rows are deleted before the job rows that they refer to by IDJOB.
                oCommand.CommandText = string.Format("DELETE FROM DTSSTMTIMPRPT WHERE WORKGROUP = N'{0}' AND IDJOB IN ({1})", p_oLoggedUser.Workgroup, sListeJob);
                oCommand.Execute(out sqlNbRec, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                oCommand.CommandText = string.Format("DELETE FROM DTSSTMTJOB WHERE WORKGROUP = N'{0}' AND IDJOB IN ({1})", p_oLoggedUser.Workgroup, sListeJob);
                oCommand.Execute(out sqlNbRec, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                oConnection.CommitTrans();
                oConnection.Close();
                // Clearing the reference after the commit keeps the finally block from rolling
                // back a completed transaction.
                oConnection = null;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // A connection that is still referenced and open here means a step failed before
                // the commit, so the partial deletes are rolled back.
                if (oConnection != null && oConnection.State == (int)ObjectStateEnum.adStateOpen)
                {
                    oConnection.RollbackTrans();
                    oConnection.Close();
                }
            }
        }

        /// <summary>
        /// Archives each listed job to the history table with the next relaunch number, drops its
        /// report rows and resets it to status 0, all in one transaction.
        /// </summary>
        public void Relaunch(UMAPIUser p_oLoggedUser, String[] idjoblist)
        {
            Connection oConnection = new Connection();
            Command oCommand = new Command();
            object sqlNbRec = Type.Missing;
            try
            {
                oConnection.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
                oCommand.ActiveConnection = oConnection;
                oConnection.BeginTrans();

                string sListeJob = string.Join(",", idjoblist.Select(idjob => string.Format("'{0}'", (idjob ?? "").Replace("'", "''"))));

                // The left join yields one row per existing history row of a job, each proposing
                // that row's RELANCE + 1 (or 1 when none exists). The filter keeps only proposals
                // above the current maximum. E.g. history 1 and 2 propose 2 and 3 against max 2,
                // so only 3 is inserted.
                oCommand.CommandText =  
                     "INSERT INTO DTSSTMTJOBHST " +
                     "(IDJOB,RELANCE,REQUEST,RESPONSE,JOBSTATUS,JOBERROR,JOBTRACE,DATECREA,WORKGROUP,STMTTYPE,STMTFORMAT,STMTINTEGRITY,STMTCONYINUITY,VPNAME,STMTMODE,JOBCREATOR,JOBPROFILE,JOBCATALOG,STMTANTILAUNDERING,STMTMANDATE,USER_CODE_RELANCE,DATE_RELANCE) " +
                     "SELECT DTSSTMTJOB.IDJOB,CASE WHEN DTSSTMTJOBHST.RELANCE IS NULL THEN 1 ELSE DTSSTMTJOBHST.RELANCE + 1 END,DTSSTMTJOB.REQUEST,DTSSTMTJOB.RESPONSE,DTSSTMTJOB.JOBSTATUS,DTSSTMTJOB.JOBERROR,DTSSTMTJOB.JOBTRACE,DTSSTMTJOB.DATECREA,DTSSTMTJOB.WORKGROUP,DTSSTMTJOB.STMTTYPE,DTSSTMTJOB.STMTFORMAT,DTSSTMTJOB.STMTINTEGRITY,DTSSTMTJOB.STMTCONYINUITY,DTSSTMTJOB.VPNAME,DTSSTMTJOB.STMTMODE,DTSSTMTJOB.JOBCREATOR,DTSSTMTJOB.JOBPROFILE,DTSSTMTJOB.JOBCATALOG,DTSSTMTJOB.STMTANTILAUNDERING,DTSSTMTJOB.STMTMANDATE,DTSSTMTJOB.USER_CODE_RELANCE,DTSSTMTJOB.DATE_RELANCE "+
                     "FROM DTSSTMTJOB LEFT OUTER JOIN DTSSTMTJOBHST ON DTSSTMTJOB.IDJOB = DTSSTMTJOBHST.IDJOB WHERE DTSSTMTJOB.WORKGROUP = '{0}' AND DTSSTMTJOB.IDJOB IN ({1}) AND CASE WHEN DTSSTMTJOBHST.RELANCE IS NULL THEN 1 ELSE DTSSTMTJOBHST.RELANCE + 1 END > (SELECT CASE WHEN\u00A0 MAX(DTSSTMTJOBHST.RELANCE) IS NULL THEN 0 ELSE MAX(DTSSTMTJOBHST.RELANCE) END FROM DTSSTMTJOBHST WHERE DTSSTMTJOBHST.IDJOB = DTSSTMTJOB.IDJOB) ORDER BY DTSSTMTJOBHST.RELANCE DESC";
                     // This fills {0} and {1} in the insert text above.
                     oCommand.CommandText = string.Format(oCommand.CommandText, p_oLoggedUser.Workgroup, sListeJob);
                
                oCommand.Execute(out sqlNbRec, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);


                // Report rows are removed so that the relaunched job starts without earlier
                // results.
                oCommand.CommandText = string.Format("DELETE FROM DTSSTMTIMPRPT WHERE WORKGROUP = N'{0}' AND IDJOB IN ({1})", p_oLoggedUser.Workgroup, sListeJob);
                oCommand.Execute(out sqlNbRec, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                // This text is concatenated rather than passed through string.Format, so the ODBC
                // escape {fn now()} reaches the driver intact and stamps the relaunch time.
                oCommand.CommandText =
                     "UPDATE DTSSTMTJOB SET JOBERROR = NULL, JOBSTATUS = 0,USER_CODE_RELANCE = '" +
                     p_oLoggedUser.Code + "', DATE_RELANCE = {fn now()}  WHERE WORKGROUP = N'" +
                     p_oLoggedUser.Workgroup + "' AND IDJOB IN (" + sListeJob + ")";

                oCommand.Execute(out sqlNbRec, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                

                // The commit is reached only after all three statements succeed; any earlier
                // failure leads to the rollback in finally.
                oConnection.CommitTrans();
                oConnection.Close();
                oConnection = null;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // Rolls back the insert, delete and update together when any of them failed before
                // the connection reference was cleared.
                if (oConnection != null && oConnection.State == (int)ObjectStateEnum.adStateOpen)
                {
                    oConnection.RollbackTrans();
                    oConnection.Close();
                }
            }
        }
    }
}

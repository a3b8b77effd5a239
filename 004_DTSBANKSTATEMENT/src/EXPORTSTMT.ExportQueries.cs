/*
 * Reads and writes export definitions, which are DTSREPORT rows with RPTTYPE 101 to 104, and their
 * settings, which are name/value rows in DTSREPORTDATA keyed by RPTID, by running SQL text through
 * ADO commands. Each public reader opens a connection from the logged user's ActiveConnection
 * string, runs one query, passes each row to m_FillExport, m_FillExportDuplicate or
 * m_FillExportData, and closes the connection; on failure it closes the connection before
 * rethrowing. The private helpers m_ExportFindWithName and m_InsertExportData run on a connection
 * the caller has already opened and leave it open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ADODB;
using UMAPILib;
using System.Globalization;

namespace DTSBANKSTATEMENT
{
    public partial class EXPORTSTMT
    {
        /// <summary>
        /// Get export list of user workgroup
        /// </summary>
        public List<Export> ExportList(UMAPIUser p_oLoggedUser, string p_accountnumber, List<string> p_accounts)
        {
            // The list stays empty when no report matches, and it is returned that way rather than
            // as null.
            List<Export> oList = new List<Export>();
            Connection oConn = new Connection();
            Command oCmd = new Command();
            Recordset oRS = new Recordset();
            try
            {
                // The user and password arguments are empty, so the connection relies entirely on
                // the user's ActiveConnection string.
                oConn.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
                oCmd.ActiveConnection = oConn;
                // Managers and admins see every export, while other users only see reports whose
                // RPTRUNUSERCODE equals their code with apostrophes doubled. A null code becomes
                // the empty literal ''. m_strOriginRights is formatted straight after "RPTVPNAME
                // ", so it has to supply both the operator and the operand of that condition.
                // RPTLASTGENDATE is the latest DATECREA among the report's DTSSTMTRPTJOB rows, and
                // it is NULL when the report has no job.
                oCmd.CommandText = string.Format ("SELECT DTSREPORT.*, (SELECT MAX(DATECREA) FROM DTSSTMTRPTJOB WHERE DTSSTMTRPTJOB.RPTID = DTSREPORT.RPTID) AS RPTLASTGENDATE FROM DTSREPORT WHERE RPTTYPE IN (101,102,103,104) " + ((p_oLoggedUser.SecurityLevel == UmapiEnums.UmapiSecurityLevelEnum.umapiSecurityLevelManager || p_oLoggedUser.SecurityLevel == UmapiEnums.UmapiSecurityLevelEnum.umapiSecurityLevelAdmin) ? string.Empty : " AND RPTRUNUSERCODE = '" + (p_oLoggedUser.Code == null ? null : p_oLoggedUser.Code.Replace("'", "''")) + "'") + " AND RPTVPNAME {0}", m_strOriginRights);

                // The account filter is added when an account number is given or when p_accounts
                // is non-null. A non-null empty list still adds the filter.
                if (!String.IsNullOrEmpty(p_accountnumber) || p_accounts != null)
                {
                    // This opens an EXISTS subquery that is closed below. A report qualifies only
                    // if one single ACCOUNT row satisfies every condition appended inside the
                    // subquery.
                    oCmd.CommandText += string.Format(" AND EXISTS(SELECT 1 FROM DTSREPORTDATA WHERE DTSREPORTDATA.RPTID = DTSREPORT.RPTID AND RPTDATANAME = N'ACCOUNT'");
                    // This is a substring match. For example, "12" produces TVARCHAR LIKE N'%12%',
                    // which matches an account stored as "A1234".
                    if (!String.IsNullOrEmpty(p_accountnumber))
                        oCmd.CommandText += string.Format(" AND TVARCHAR LIKE N'%{0}%'", p_accountnumber.Replace("'", "''"));
                    // Together with the LIKE condition, p_accountnumber "12" and p_accounts
                    // ["A12","B"] produce: AND EXISTS(... RPTDATANAME = N'ACCOUNT' AND TVARCHAR
                    // LIKE N'%12%' AND TVARCHAR IN (N'A12',N'B')).
                    if (p_accounts != null)
                    {
                        oCmd.CommandText += string.Format(" AND TVARCHAR IN (");
                        for (int i = 0; i < p_accounts.Count; i++)
                        {
                            // A comma is written before every item except the first, so the list
                            // has no trailing separator.
                            if (i != 0) oCmd.CommandText += string.Format(",");
                            oCmd.CommandText += string.Format("N'{0}'", p_accounts[i].Replace("'", "''"));
                        }
                        // An empty list yields IN (NULL), which is never true in SQL. In that case
                        // the method returns no exports at all, instead of dropping the account
                        // restriction.
                        if (p_accounts.Count == 0) oCmd.CommandText += "NULL";
                        oCmd.CommandText += string.Format(")");
                    }
                    // Closes the EXISTS parenthesis opened above. This is needed whichever of the
                    // two inner conditions were added.
                    oCmd.CommandText += string.Format(")");
                }

                object o;
                // Only the first EOF check and MoveNext are used on the result, so it is read
                // strictly forward, one row at a time.
                oRS = oCmd.Execute(out o, Type.Missing, -1);
                while (!oRS.EOF)
                {
                    Export oExport = new Export();
                    // true is passed here, and this query is the only one in this file that
                    // returns the extra RPTLASTGENDATE column. GetExportFromElmntid and
                    // m_ExportFindWithName pass false and use SELECT * without it.
                    m_FillExport(oExport, oRS, true);
                    oList.Add(oExport);
                    // Without MoveNext the loop would never reach EOF.
                    oRS.MoveNext();
                }
                oCmd = null;
                oConn.Close();
                // Clearing oConn after a successful close makes the catch block's null check skip
                // a second Close.
                oConn = null;
            }
            catch (Exception ex)
            {
                // The state check avoids calling Close on a connection that never opened, for
                // example when Open itself threw.
                if (oConn != null && oConn.State == (int)ObjectStateEnum.adStateOpen) oConn.Close();
                throw ex;
            }
            return oList;
        }

        /// <summary>
        /// Get export duplicate list of user workgroup
        /// </summary>
        public List<ExportDuplicate> ExportDuplicateList(UMAPIUser p_oLoggedUser)
        {
            // Empty when no report passes the origin-rights condition.
            List<ExportDuplicate> oList = new List<ExportDuplicate>();
            Connection oConn = new Connection();
            Command oCmd = new Command();
            Recordset oRS = new Recordset();
            try
            {
                oConn.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
                oCmd.ActiveConnection = oConn;
                // Unlike ExportList, this query has no run-user condition, so any user gets the
                // name and origin of every export inside m_strOriginRights. Only RPTNAME and
                // RPTVPNAME are selected, so m_FillExportDuplicate receives just those two
                // columns.
                oCmd.CommandText = string.Format("SELECT DTSREPORT.RPTNAME, DTSREPORT.RPTVPNAME FROM DTSREPORT WHERE RPTTYPE IN (101,102,103,104) " + " AND RPTVPNAME {0}", m_strOriginRights);
                object o;
                oRS = oCmd.Execute(out o, Type.Missing, -1);
                while (!oRS.EOF)
                {
                    ExportDuplicate oExportDuplicate = new ExportDuplicate();
                    m_FillExportDuplicate(oExportDuplicate, oRS, true);
                    oList.Add(oExportDuplicate);
                    // Each row becomes one ExportDuplicate in query order.
                    oRS.MoveNext();
                }
                oCmd = null;
                oConn.Close();
                oConn = null;
            }
            catch (Exception ex)
            {
                // Same cleanup as in ExportList: close only if open, then rethrow.
                if (oConn != null && oConn.State == (int)ObjectStateEnum.adStateOpen) oConn.Close();
                throw ex;
            }
            return oList;
        }

        /// <summary>
        /// Get export of user workgroup from elmntid
        /// </summary>
        public void GetExportFromElmntid(UMAPIUser p_oLoggedUser, long p_elmntid, ref Export p_oExport)
        {
            Connection oConn = new Connection();
            Command oCmd = new Command();
            Recordset oRS = new Recordset();
            try
            {
                // Runs on its own connection, unlike m_ExportFindWithName, which borrows the
                // caller's.
                oConn.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
                oCmd.ActiveConnection = oConn;
                // The lookup uses RPTID alone and has no RPTTYPE or origin-rights condition.
                // p_elmntid is a long, so it is written as a plain number with no quoting.
                oCmd.CommandText = string.Format("SELECT * FROM DTSREPORT WHERE RPTID = {0}", p_elmntid);
                object o;
                oRS = oCmd.Execute(out o, Type.Missing, -1);
                // Only the first row is read. When nothing matches, p_oExport is left exactly as
                // the caller passed it.
                if (!oRS.EOF)
                {
                    // The fill targets the caller's object in place, through the ref parameter.
                    m_FillExport(p_oExport, oRS, false);
                }
                oConn.Close();
                oConn = null;
            }
            catch (Exception ex)
            {
                if (oConn != null && oConn.State == (int)ObjectStateEnum.adStateOpen) oConn.Close();
                throw ex;
            }
        }

        /// <summary>
        /// Get export connected from export name and origin
        /// </summary>
        private void m_ExportFindWithName(Connection p_oConn, ref Export p_oExport)
        {
            // The command runs on p_oConn, which is owned by the caller; this method never opens
            // or closes it.
            Command oCmd = new Command();
            Recordset oRS = new Recordset();
            oCmd.ActiveConnection = p_oConn;
            // p_oExport.name and p_oExport.origin must both be non-null, or Replace throws before
            // any query runs. Both are matched exactly as Unicode literals with apostrophes
            // doubled; origin is compared with RPTVPNAME.
            oCmd.CommandText = string.Format("SELECT * FROM DTSREPORT WHERE RPTTYPE IN (101,102,103,104) AND RPTNAME = N'{0}' AND RPTVPNAME = N'{1}'", p_oExport.name.Replace("'", "''"), p_oExport.origin.Replace("'", "''"));
            object o;
            oRS = oCmd.Execute(out o, Type.Missing, -1);
            // With no match, p_oExport keeps the values it came in with.
            if (!oRS.EOF)
            {
                m_FillExport(p_oExport, oRS, false);
            }
            // Only the command is released; the connection stays open for the caller.
            oCmd = null;
        }

        /// <summary>
        /// Get export data connected from export id
        /// </summary>
        public void ExportGetData(UMAPIUser p_oLoggedUser, Export p_oExport, ref ExportData p_oExportData)
        {
            Connection oConn = new Connection();
            Command oCmd = new Command();
            Recordset oRS = new Recordset();
            // oMissing is assigned but not referenced by the calls below.
            object oMissing = Type.Missing;
            try
            {
                oConn.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
                oCmd.ActiveConnection = oConn;
                // A report has one DTSREPORTDATA row per scalar setting and one row per entry for
                // ACCOUNT, BANK and FIELD. These are the rows m_InsertExportData writes.
                oCmd.CommandText = string.Format("SELECT * FROM DTSREPORTDATA WHERE RPTID = {0}", p_oExport.elmntid);
                object o;
                oRS = oCmd.Execute(out o, Type.Missing, -1);
                // Every row is folded into the same p_oExportData. Because the query has no ORDER
                // BY, the order in which repeated ACCOUNT, BANK or FIELD rows arrive is whatever
                // the database returns.
                while (!oRS.EOF)
                {
                    m_FillExportData(p_oExportData, oRS);
                    oRS.MoveNext();
                }
                // The recordset is closed before its connection.
                oRS.Close();
                oCmd = null;
                oConn.Close();
                oConn = null;
            }
            catch (Exception ex)
            {
                if (oConn != null && oConn.State == (int)ObjectStateEnum.adStateOpen) oConn.Close();
                throw ex;
            }
        }

        /// <summary>
        /// Insert export data
        /// </summary>
        private void m_InsertExportData(UMAPIUser p_oLoggedUser, Connection p_oConn, long p_elmntid, ExportData p_oExportData)
        {
            // A single command is reused for every insert below. Each step replaces CommandText
            // and runs it with adExecuteNoRecords, because inserts return no rows.
            Command oCmd = new Command();
            object o = Type.Missing;
            oCmd.ActiveConnection = p_oConn;

            // Each setting is written only when it is non-null, so an unset value leaves no row
            // for ExportGetData to read back.
            if (p_oExportData.imppertyp != null)
            {
                // IMPPERTYP is the only TSHORT value written inside quotes. Apostrophes are
                // removed rather than doubled, so "a'b" is stored as "ab".
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'IMPPERTYP', '{1}')", p_elmntid, p_oExportData.imppertyp.Replace("'", ""));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.curimpperval != null)
            {
                // This value goes into the SQL unquoted after apostrophes are removed. It must
                // therefore already be a literal the database accepts for TSHORT, such as 3.
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'CURIMPPERVAL', {1})", p_elmntid, p_oExportData.curimpperval.Replace("'", ""));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.fiximpdatefrom != null)
            {
                // ParseExact accepts only yyyy-MM-dd text and throws FormatException otherwise.
                // The exception leaves this method, so later settings are not written and rows
                // already inserted are not removed here. The parsed date is turned into SQL text
                // by Schema.SQLDate using the user's workgroup.
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TDATETIME) VALUES ({0}, N'FIXIMPDATEFROM', {1})", p_elmntid, Schema.SQLDate(DateTime.ParseExact(p_oExportData.fiximpdatefrom, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.fiximpdateto != null)
            {
                // Same parsing and Schema.SQLDate formatting as FIXIMPDATEFROM.
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TDATETIME) VALUES ({0}, N'FIXIMPDATETO', {1})", p_elmntid, Schema.SQLDate(DateTime.ParseExact(p_oExportData.fiximpdateto, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.curopedateperval != null)
            {
                // Unquoted TSHORT value, with the same handling as CURIMPPERVAL.
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'CUROPEDATEPERVAL', {1})", p_elmntid, p_oExportData.curopedateperval.Replace("'", ""));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.fixopedatedatefrom != null)
            {
                // Date setting parsed from yyyy-MM-dd, with the same failure behaviour as
                // FIXIMPDATEFROM.
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TDATETIME) VALUES ({0}, N'FIXOPEDATEDATEFROM', {1})", p_elmntid, Schema.SQLDate(DateTime.ParseExact(p_oExportData.fixopedatedatefrom, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.fixopedatedateto != null)
            {
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TDATETIME) VALUES ({0}, N'FIXOPEDATEDATETO', {1})", p_elmntid, Schema.SQLDate(DateTime.ParseExact(p_oExportData.fixopedatedateto, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.onlynotexported != null)
            {
                // Unquoted TSHORT value with apostrophes removed.
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'ONLYNOTEXPORTED', {1})", p_elmntid, p_oExportData.onlynotexported.Replace("'", ""));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.exppubpriv != null)
            {
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'EXPPUBPRIV', {1})", p_elmntid, p_oExportData.exppubpriv.Replace("'", ""));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.allaccounts != null)
            {
                // Unquoted TSHORT value with apostrophes removed.
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'ALLACCOUNTS', {1})", p_elmntid, p_oExportData.allaccounts.Replace("'", ""));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.accounts != null)
            {
                // Writes one ACCOUNT row per list entry in list order, and none for an empty list.
                // TVARCHAR values are Unicode-quoted with apostrophes doubled, so they are stored
                // unchanged. ExportList's account filter searches these rows.
                for (int i = 0; i < p_oExportData.accounts.Count; i++)
                {
                    oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TVARCHAR) VALUES ({0}, N'ACCOUNT', N'{1}')", p_elmntid, p_oExportData.accounts[i].Replace("'", "''"));
                    oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                }
            }

            if (p_oExportData.allbanks != null)
            {
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'ALLBANKS', {1})", p_elmntid, p_oExportData.allbanks.Replace("'", ""));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.banks != null)
            {
                // One BANK row per entry, quoted and escaped the same way as accounts.
                for (int i = 0; i < p_oExportData.banks.Count; i++)
                {
                    oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TVARCHAR) VALUES ({0}, N'BANK', N'{1}')", p_elmntid, p_oExportData.banks[i].Replace("'", "''"));
                    oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                }
            }

            if (p_oExportData.fields != null)
            {
                // One FIELD row per entry, written in list order. Reading them back does not
                // guarantee that order, because ExportGetData's query has no ORDER BY.
                for (int i = 0; i < p_oExportData.fields.Count; i++)
                {
                    oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TVARCHAR) VALUES ({0}, N'FIELD', N'{1}')", p_elmntid, p_oExportData.fields[i].Replace("'", "''"));
                    oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                }
            }

            if (p_oExportData.execdatefrom != null)
            {
                // Date setting parsed from yyyy-MM-dd and formatted by Schema.SQLDate.
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TDATETIME) VALUES ({0}, N'EXECDATEFROM', {1})", p_elmntid, Schema.SQLDate(DateTime.ParseExact(p_oExportData.execdatefrom, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.execdateto != null)
            {
                // EXECDATETO is stored as an unquoted TSHORT value, not as a date. By contrast,
                // EXECDATETODATE below is parsed and stored in TDATETIME.
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'EXECDATETO', {1})", p_elmntid, p_oExportData.execdateto.Replace("'", ""));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.execdatetodate != null)
            {
                // A value in any format other than yyyy-MM-dd throws here, after the earlier rows
                // have already been inserted.
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TDATETIME) VALUES ({0}, N'EXECDATETODATE', {1})", p_elmntid, Schema.SQLDate(DateTime.ParseExact(p_oExportData.execdatetodate, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.execdatetonb != null)
            {
                // Unquoted TSHORT value with apostrophes removed.
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'EXECDATETONB', {1})", p_elmntid, p_oExportData.execdatetonb.Replace("'", ""));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.exectime != null)
            {
                // EXECTIME is stored as quoted Unicode TVARCHAR text with apostrophes doubled, so
                // its text is kept as given.
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TVARCHAR) VALUES ({0}, N'EXECTIME', N'{1}')", p_elmntid, p_oExportData.exectime.Replace("'", "''"));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.periodtype != null)
            {
                // PERIODTYPE and every period setting after it follow the same unquoted TSHORT
                // pattern: apostrophes are removed and the value must already be a valid literal.
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODTYPE', {1})", p_elmntid, p_oExportData.periodtype.Replace("'", ""));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.periodday != null)
            {
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODDAY', {1})", p_elmntid, p_oExportData.periodday.Replace("'", ""));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.perioddaynb != null)
            {
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODDAYNB', {1})", p_elmntid, p_oExportData.perioddaynb.Replace("'", ""));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.periodweeknb != null)
            {
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODWEEKNB', {1})", p_elmntid, p_oExportData.periodweeknb.Replace("'", ""));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.periodweekmonday != null)
            {
                // Each weekday is stored as its own row, and only the weekdays that are non-null
                // are written.
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODWEEKMONDAY', {1})", p_elmntid, p_oExportData.periodweekmonday.Replace("'", ""));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.periodweektuesday != null)
            {
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODWEEKTUESDAY', {1})", p_elmntid, p_oExportData.periodweektuesday.Replace("'", ""));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.periodweekwednesday != null)
            {
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODWEEKWEDNESDAY', {1})", p_elmntid, p_oExportData.periodweekwednesday.Replace("'", ""));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.periodweekthursday != null)
            {
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODWEEKTHURSDAY', {1})", p_elmntid, p_oExportData.periodweekthursday.Replace("'", ""));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.periodweekfriday != null)
            {
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODWEEKFRIDAY', {1})", p_elmntid, p_oExportData.periodweekfriday.Replace("'", ""));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.periodweeksaturday != null)
            {
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODWEEKSATURDAY', {1})", p_elmntid, p_oExportData.periodweeksaturday.Replace("'", ""));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.periodweeksunday != null)
            {
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODWEEKSUNDAY', {1})", p_elmntid, p_oExportData.periodweeksunday.Replace("'", ""));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.periodmonth != null)
            {
                // The month settings below each write at most one row, skipped when null.
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODMONTH', {1})", p_elmntid, p_oExportData.periodmonth.Replace("'", ""));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.periodmonthnumday != null)
            {
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODMONTHNUMDAY', {1})", p_elmntid, p_oExportData.periodmonthnumday.Replace("'", ""));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.periodmonthnumnb != null)
            {
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODMONTHNUMNB', {1})", p_elmntid, p_oExportData.periodmonthnumnb.Replace("'", ""));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.periodmonthrankpos != null)
            {
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODMONTHRANKPOS', {1})", p_elmntid, p_oExportData.periodmonthrankpos.Replace("'", ""));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.periodmonthrankday != null)
            {
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODMONTHRANKDAY', {1})", p_elmntid, p_oExportData.periodmonthrankday.Replace("'", ""));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }

            if (p_oExportData.periodmonthranknb != null)
            {
                // After this last insert the method returns without closing anything, leaving
                // p_oConn to the caller.
                oCmd.CommandText = string.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODMONTHRANKNB', {1})", p_elmntid, p_oExportData.periodmonthranknb.Replace("'", ""));
                oCmd.Execute(out o, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
            }
        }

    }
}

/*
 * Loads the statement report definitions that the current user may see, together with the date
 * each report was last generated, and can narrow them to reports that name a given account.
 * ReportList runs one ADODB query and turns each returned row into a Report through m_FillReport.
 * m_FillReportData handles the name/value rows of a report's settings, copying one row into the
 * matching ReportData field per call. That lets a caller walk a settings recordset row by row and
 * build up one ReportData.
 */
using System;
using System.Collections.Generic;
using ADODB;
using UMAPILib;

namespace DTSBANKSTATEMENT
{
    public partial class REPORTSTMT
    {

        /// <summary>
        /// Copies one settings row into p_oReportData, choosing the target field by RPTDATANAME and
        /// the source column by the expected type: TSHORT, TDATETIME or TVARCHAR. Each call sets or
        /// adds one value, so filling a whole report takes one call per row.
        /// </summary>
        static void m_FillReportData(ReportData p_oReportData, Recordset p_oRs)
        {
            // A name that matches no case is skipped without error, and p_oReportData is left
            // unchanged.
            switch ((string)p_oRs["RPTDATANAME"])
            {
                case "IMPPERTYP":
                    // Short flags and counts are kept as strings, so a stored 3 becomes "3". The
                    // cast only succeeds if the TSHORT column holds a short for this row.
                    p_oReportData.imppertyp = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "CURIMPPERVAL":
                    p_oReportData.curimpperval = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "FIXIMPDATEFROM":
                    // The invariant culture and a fixed pattern give the same yyyy-MM-dd text
                    // whatever the thread culture is.
                    p_oReportData.fiximpdatefrom = ((DateTime)p_oRs["TDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "FIXIMPDATETO":
                    p_oReportData.fiximpdateto = ((DateTime)p_oRs["TDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "ALLACCOUNTS":
                    p_oReportData.allaccounts = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "ACCOUNT":
                    // ACCOUNT and BANK may appear on several rows, and each row appends one entry.
                    // Two ACCOUNT rows therefore give two items in accounts.
                    p_oReportData.accounts.Add(p_oRs["TVARCHAR"]);
                    break;
                case "ALLBANKS":
                    p_oReportData.allbanks = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "BANK":
                    p_oReportData.banks.Add(p_oRs["TVARCHAR"]);
                    break;
                case "GROUP":
                    p_oReportData.group = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "SUBGROUP":
                    p_oReportData.subgroup = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "SORT1":
                    p_oReportData.sort1 = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "SORT2":
                    p_oReportData.sort2 = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "SORT3":
                    p_oReportData.sort3 = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "EXECDATEFROM":
                    p_oReportData.execdatefrom = ((DateTime)p_oRs["TDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "EXECDATETO":
                    // EXECDATETO is read from the short column, while the date form of the same
                    // setting comes from EXECDATETODATE.
                    p_oReportData.execdateto = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "EXECDATETODATE":
                    p_oReportData.execdatetodate = ((DateTime)p_oRs["TDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "EXECDATETONB":
                    p_oReportData.execdatetonb = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "EXECTIME":
                    // The raw TVARCHAR column value is assigned here without any conversion.
                    p_oReportData.exectime = p_oRs["TVARCHAR"];
                    break;
                case "PERIODTYPE":
                    p_oReportData.periodtype = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODDAY":
                    p_oReportData.periodday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODDAYNB":
                    p_oReportData.perioddaynb = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODWEEKNB":
                    p_oReportData.periodweeknb = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODWEEKMONDAY":
                    p_oReportData.periodweekmonday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODWEEKTUESDAY":
                    p_oReportData.periodweektuesday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODWEEKWEDNESDAY":
                    p_oReportData.periodweekwednesday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODWEEKTHURSDAY":
                    p_oReportData.periodweekthursday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODWEEKFRIDAY":
                    p_oReportData.periodweekfriday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODWEEKSATURDAY":
                    p_oReportData.periodweeksaturday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODWEEKSUNDAY":
                    p_oReportData.periodweeksunday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODMONTH":
                    p_oReportData.periodmonth = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODMONTHNUMDAY":
                    p_oReportData.periodmonthnumday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODMONTHNUMNB":
                    p_oReportData.periodmonthnumnb = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODMONTHRANKPOS":
                    p_oReportData.periodmonthrankpos = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODMONTHRANKDAY":
                    p_oReportData.periodmonthrankday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODMONTHRANKNB":
                    p_oReportData.periodmonthranknb = ((short)p_oRs["TSHORT"]).ToString();
                    break;
            }
        }

        /// <summary>
        /// Returns one Report per DTSREPORT row of types 1 to 4 that passes the origin-rights
        /// filter. The list is empty when no row matches.
        /// </summary>
        public List<Report> ReportList(UMAPIUser p_oLoggedUser, string p_accountnumber)
        {
            List<Report> p_oReports = new List<Report>();

            // These are declared before the try block so the catch block can still reach the
            // connection and close it.
            Connection l_oCon = new Connection();
            Command l_oCmd = new Command();
            Recordset l_oRs = new Recordset();

            try
            {
                // The user name and password are empty, so all connection details come from the
                // user's connection string.
                l_oCon.Open(p_oLoggedUser.ActiveConnection, "", "");
                l_oCmd.ActiveConnection = l_oCon;
                // RPTLASTGENDATE is the newest DATECREA among the report's jobs, or NULL if it has
                // none. m_strOriginRights is appended straight after RPTVPNAME, so it must hold
                // the rest of that condition.
                l_oCmd.CommandText = string.Format("SELECT DTSREPORT.*, (SELECT MAX(DATECREA) FROM DTSSTMTRPTJOB WHERE DTSSTMTRPTJOB.RPTID = DTSREPORT.RPTID) AS RPTLASTGENDATE FROM DTSREPORT WHERE RPTTYPE IN (1,2,3,4) AND RPTVPNAME {0}", m_strOriginRights);
                // A null or empty account number adds no filter, so every visible report is
                // returned.
                if (!string.IsNullOrEmpty(p_accountnumber))
                {
                    // The wildcards are joined to the parameter inside SQL. For example, "123"
                    // matches any ACCOUNT value that contains 123 anywhere, such as "FR00123999".
                    l_oCmd.CommandText += " AND EXISTS(SELECT 1 FROM DTSREPORTDATA WHERE DTSREPORTDATA.RPTID = DTSREPORT.RPTID AND RPTDATANAME = N'ACCOUNT' AND TVARCHAR LIKE N'%' + ? + N'%')";
                    // The parameter size is set to the exact length of the account number so the
                    // whole value is sent.
                    l_oCmd.Parameters.Append(l_oCmd.CreateParameter("ACCOUNTNUMBER", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, p_accountnumber.Length, p_accountnumber));
                }

                // The out argument would receive the affected-record count, which is not needed
                // here.
                l_oRs = (Recordset)l_oCmd.Execute(out _);
                while(!l_oRs.EOF)
                {
                    Report l_oReport = new Report();
                    // Each Report is filled from the current row before the cursor moves on.
                    m_FillReport(l_oReport, l_oRs, true);
                    p_oReports.Add(l_oReport);
                    l_oRs.MoveNext();
                }

                l_oCmd = null;
                l_oCon.Close();
                l_oCon = null;
            }
            catch (Exception e)
            {
                // Close is only called on an open connection, so a failure in Open does not lead
                // to a second error here.
                if (l_oCon != null && l_oCon.State == (int)ObjectStateEnum.adStateOpen) l_oCon.Close();
                throw e;
            }

            return p_oReports;
        }
    }
}

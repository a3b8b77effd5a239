/*
 * Lists bank statement export jobs one page at a time by joining DTSSTMTRPTJOB with its DTSREPORT
 * row, and the DTSREPORTDATA row named EXPPUBPRIV if there is one. A single WHERE clause is built
 * from the optional filters and the caller's security level, then used twice on one connection:
 * first in a COUNT query that fills the by-ref total, then in a ROW_NUMBER query that returns only
 * the requested page. Each row becomes an ExpGenList with trimmed text and dates in invariant
 * "yyyy-MM-dd HH:mm:ss" form.
 */
using ADODB;
using DORTAREN;
using Newtonsoft.Json;
using Sage.SCDTSCommonLib;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;

namespace DTSBANKSTATEMENT
{
    public partial class EXPORTSTMT
    {
        /// <summary>
        /// Returns only the rows of the requested page, while p_itotalRecords receives the count of
        /// all rows that match the filters, so the caller can compute the number of pages; if the
        /// count query returns no row, the incoming value is left unchanged.
        /// </summary>
        public List<ExpGenList> ExpGeneratedList(ExpGenListParams p_oExpGenListParams, ref int p_itotalRecords)
        {
            List<ExpGenList> oExpGenList = new List<ExpGenList>();

            ADODB.Connection oConnExpGen = new ADODB.Connection();
            ADODB.Command oCommandExpGen = new ADODB.Command();
            ADODB.Recordset oRecordSetExpGen = null;
            object nbrecords = System.Type.Missing;
            // Every later condition is appended with AND, so this base restriction to report types
            // 101 to 104 always applies.
            string whereClause = " WHERE DTSREPORT.RPTTYPE in (101,102,103,104) "; //RPTTYPE FOR BANK REPORT

            try
            {
                oConnExpGen.Open(DsnFi, "", "", -1);
                oCommandExpGen.ActiveConnection = oConnExpGen;

                // Each filter is applied only when it is non-empty; with a null filter object,
                // only the report type and security conditions remain.
                if (p_oExpGenListParams.filter != null)
                {
                    if (!string.IsNullOrEmpty(p_oExpGenListParams.filter.expori))
                    {
                        whereClause += " AND DTSSTMTRPTJOB.VPNAME = '" + p_oExpGenListParams.filter.expori.Replace("'", "''") + "'";
                    }
                    // The numeric filters go through int.Parse, so a value such as "103" becomes "
                    // AND DTSREPORT.RPTTYPE = 103", and non-numeric text throws a FormatException
                    // that the catch block rethrows.
                    if (!string.IsNullOrEmpty(p_oExpGenListParams.filter.exptype))
                    {
                        whereClause += " AND DTSREPORT.RPTTYPE = " + int.Parse(p_oExpGenListParams.filter.exptype, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                    }
                    if (!string.IsNullOrEmpty(p_oExpGenListParams.filter.expsubtype))
                    {
                        whereClause += " AND DTSREPORT.RPTSUBTYPE = " + int.Parse(p_oExpGenListParams.filter.expsubtype, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                    }
                    if (!string.IsNullOrEmpty(p_oExpGenListParams.filter.explabel))
                    {
                        whereClause += " AND (DTSREPORT.RPTNAME LIKE '%" + p_oExpGenListParams.filter.explabel.Replace("'", "''") + "%' OR DTSREPORT.RPTTITLE LIKE '%" + p_oExpGenListParams.filter.explabel.Replace("'", "''") + "%')";
                    }
                    if (!string.IsNullOrEmpty(p_oExpGenListParams.filter.expstatus))
                    {
                        whereClause += " AND DTSSTMTRPTJOB.JOBSTATUS = " + int.Parse(p_oExpGenListParams.filter.expstatus, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                    }
                    // Date filters take a date-only string and add a time of day inside an ODBC
                    // {ts} literal; a begin value gets 00:00:00 and an end value gets 23:59:59.
                    if (!string.IsNullOrEmpty(p_oExpGenListParams.filter.expdatecreabegin))
                    {
                        whereClause += " AND DTSSTMTRPTJOB.DATECREA >= {ts '" + p_oExpGenListParams.filter.expdatecreabegin.Replace("'", "''") + " 00:00:00'}";
                    }
                    if (!string.IsNullOrEmpty(p_oExpGenListParams.filter.expdatecreaend))
                    {
                        whereClause += " AND DTSSTMTRPTJOB.DATECREA < {ts '" + p_oExpGenListParams.filter.expdatecreaend.Replace("'", "''") + " 23:59:59'}";
                    }
                    if (!string.IsNullOrEmpty(p_oExpGenListParams.filter.expstartjobbegin))
                    {
                        whereClause += " AND DTSSTMTRPTJOB.STARTJOB >= {ts '" + p_oExpGenListParams.filter.expstartjobbegin.Replace("'", "''") + " 00:00:00'}";
                    }
                    if (!string.IsNullOrEmpty(p_oExpGenListParams.filter.expstartjobend))
                    {
                        whereClause += " AND DTSSTMTRPTJOB.STARTJOB < {ts '" + p_oExpGenListParams.filter.expstartjobend.Replace("'", "''") + " 23:59:59'}";
                    }
                    if (!string.IsNullOrEmpty(p_oExpGenListParams.filter.expendjobbegin))
                    {
                        whereClause += " AND DTSSTMTRPTJOB.ENDJOB >= {ts '" + p_oExpGenListParams.filter.expendjobbegin.Replace("'", "''") + " 00:00:00'}";
                    }
                    if (!string.IsNullOrEmpty(p_oExpGenListParams.filter.expendjobend))
                    {
                        whereClause += " AND DTSSTMTRPTJOB.ENDJOB < {ts '" + p_oExpGenListParams.filter.expendjobend.Replace("'", "''") + " 23:59:59'}";
                    }
                }

                // Callers below the two admin levels see only jobs whose RPTRUNUSERCODE equals
                // their user code, or whose TSHORT column is null or 1; a null user code is
                // compared as an empty string.
                if (p_oExpGenListParams.securitylevel != "umapiUserAdminLevel1" && p_oExpGenListParams.securitylevel != "umapiUserAdminLevel2")
                {
                    whereClause += " AND (RPTRUNUSERCODE = '" + (p_oExpGenListParams.usercode ?? "").Replace("'", "''") + "' OR TSHORT IS NULL OR TSHORT = 1)";
                }

                // The count uses the same joins and WHERE clause as the page query so that the
                // total agrees with the rows that can be paged through.
                oCommandExpGen.CommandText = "SELECT COUNT(*) AS RPTGENCOUNT FROM DTSSTMTRPTJOB LEFT OUTER JOIN DTSREPORT ON DTSSTMTRPTJOB.RPTID = DTSREPORT.RPTID LEFT OUTER JOIN DTSREPORTDATA ON DTSREPORTDATA.RPTID = DTSREPORT.RPTID AND DTSREPORTDATA.RPTDATANAME = 'EXPPUBPRIV' " + whereClause;

                oRecordSetExpGen = oCommandExpGen.Execute(out nbrecords, Type.Missing, -1);
                if (!oRecordSetExpGen.EOF)
                {
                    p_itotalRecords = (int)oRecordSetExpGen.Fields["RPTGENCOUNT"].Value;
                }
                oRecordSetExpGen.Close();
                oRecordSetExpGen = null;

                // The sort column is spliced into ORDER BY, so it must be one of the listed result
                // columns, and anything else falls back to IDJOB. The sort order is DESC only for
                // "desc" in any case and ASC otherwise. A null sortedcolumn or sortorder throws
                // here.
                string sortColumn = p_oExpGenListParams.sortedcolumn.ToUpper();
                if (!new[] { "IDJOB", "VPNAME", "RPTNAME", "RPTTITLE", "RPTTYPE", "RPTSUBTYPE", "RPTFORMAT", "JOBSTATUS", "DATECREA", "STARTJOB", "ENDJOB", "JOBERROR" }.Contains(sortColumn)) sortColumn = "IDJOB";
                string sortOrder = p_oExpGenListParams.sortorder.ToUpper() == "DESC" ? "DESC" : "ASC";

                // Rows are numbered in the chosen order and then cut to a page window. For
                // example, currentpage 3 and pagesize 20 give BETWEEN 41 AND 60, and page 1 gives
                // 1 to 20.
                oCommandExpGen.CommandText = @"SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY T." + sortColumn + " " + sortOrder + ") SQLROWNUM, T.IDJOB, T.VPNAME, T.RPTNAME, T.RPTTITLE, T.RPTTYPE, T.RPTSUBTYPE, T.RPTFORMAT, T.JOBSTATUS, T.DATECREA, T.STARTJOB, T.ENDJOB, T.JOBERROR  from (SELECT DTSSTMTRPTJOB.IDJOB, DTSSTMTRPTJOB.VPNAME, DTSREPORT.RPTNAME, DTSREPORT.RPTTITLE, DTSREPORT.RPTTYPE, DTSREPORT.RPTSUBTYPE, DTSSTMTRPTJOB.RPTFORMAT, DTSSTMTRPTJOB.JOBSTATUS, DTSSTMTRPTJOB.DATECREA, DTSSTMTRPTJOB.STARTJOB, DTSSTMTRPTJOB.ENDJOB, DTSSTMTRPTJOB.JOBERROR FROM DTSSTMTRPTJOB LEFT OUTER JOIN DTSREPORT ON DTSSTMTRPTJOB.RPTID = DTSREPORT.RPTID LEFT OUTER JOIN DTSREPORTDATA ON DTSREPORTDATA.RPTID = DTSREPORT.RPTID AND DTSREPORTDATA.RPTDATANAME = 'EXPPUBPRIV' " + whereClause + ") T ) TAB  WHERE TAB.SQLROWNUM BETWEEN " + ((p_oExpGenListParams.currentpage - 1) * p_oExpGenListParams.pagesize + 1).ToString() + " AND " + (p_oExpGenListParams.currentpage * p_oExpGenListParams.pagesize).ToString();

                oRecordSetExpGen = oCommandExpGen.Execute(out nbrecords, Type.Missing, -1);
                while (!oRecordSetExpGen.EOF)
                {
                    // Nullable report columns map to "". Date columns are read back through their
                    // string form and reformatted invariantly, and JOBERROR is
                    // JavaScript-string-encoded for embedding in script output.
                    ExpGenList oExpGen = new ExpGenList() { expidjob = ((object)oRecordSetExpGen.Fields["IDJOB"].Value).ToString().Trim(), expori = ((object)oRecordSetExpGen.Fields["VPNAME"].Value).ToString().Trim(), explabel = ((object)oRecordSetExpGen.Fields["RPTNAME"].Value != DBNull.Value ? oRecordSetExpGen.Fields["RPTNAME"].Value.ToString().Trim() : ""), exptype = ((object)oRecordSetExpGen.Fields["RPTTYPE"].Value != DBNull.Value ? oRecordSetExpGen.Fields["RPTTYPE"].Value.ToString() : ""), expsubtype = ((object)oRecordSetExpGen.Fields["RPTSUBTYPE"].Value != DBNull.Value ? oRecordSetExpGen.Fields["RPTSUBTYPE"].Value.ToString() : ""), expformat = ((object)oRecordSetExpGen.Fields["RPTFORMAT"].Value).ToString(), expstatus = ((object)oRecordSetExpGen.Fields["JOBSTATUS"].Value).ToString(), expdatecrea = ((object)oRecordSetExpGen.Fields["DATECREA"].Value != DBNull.Value ? DateTime.Parse(oRecordSetExpGen.Fields["DATECREA"].Value.ToString()).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) : ""), expstartjob = ((object)oRecordSetExpGen.Fields["STARTJOB"].Value != DBNull.Value ? DateTime.Parse(oRecordSetExpGen.Fields["STARTJOB"].Value.ToString()).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) : ""), expendjob = ((object)oRecordSetExpGen.Fields["ENDJOB"].Value != DBNull.Value ? DateTime.Parse(oRecordSetExpGen.Fields["ENDJOB"].Value.ToString()).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) : ""), expjoberror = ((object)oRecordSetExpGen.Fields["JOBERROR"].Value != DBNull.Value ? HttpUtility.JavaScriptStringEncode(oRecordSetExpGen.Fields["JOBERROR"].Value.ToString()) : "") };
                    // The label shows "name / title" when the report has a non-empty title, and
                    // only the name otherwise.
                    if ((object)oRecordSetExpGen.Fields["RPTTITLE"].Value != DBNull.Value && oRecordSetExpGen.Fields["RPTTITLE"].Value.ToString() != "")
                    {
                        oExpGen.explabel = oExpGen.explabel + " / " + oRecordSetExpGen.Fields["RPTTITLE"].Value.ToString().Trim();
                    }
                    oExpGenList.Add(oExpGen);
                    oRecordSetExpGen.MoveNext();
                }

                // The connection is closed only on this success path. Failures go to the catch
                // block, which does its own cleanup.
                oRecordSetExpGen.Close();
                oRecordSetExpGen = null;

                oCommandExpGen = null;
                oConnExpGen.Close();
                oConnExpGen = null;
            }
            catch (Exception e)
            {
                // When Debug is set, the full error details are written to the console, because
                // the exception rethrown below carries only the message.
                if (Debug) Console.WriteLine("ExpGenList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                // State 1 means open. Only open objects are closed, because an error can occur
                // before the connection opens or between the two queries.
                if (oRecordSetExpGen != null && oRecordSetExpGen.State == 1) { oRecordSetExpGen.Close(); oRecordSetExpGen = null; }
                if (oConnExpGen != null && oConnExpGen.State == 1) oConnExpGen.Close();
                // The original exception type and stack trace are not passed on, so callers
                // receive a plain Exception with the same message.
                throw new Exception(e.Message);
            }
            return oExpGenList;
        }
    }
}

/*
 * Reads a page of generated report jobs from the DTSSTMTRPTJOB table, left-joined to DTSREPORT,
 * through ADO over the DsnFi connection string. RptGeneratedList builds one WHERE clause from the
 * optional filter. It uses that clause first for a COUNT query, which fills the caller's total,
 * and then for a ROW_NUMBER query that returns only the requested page. Each row becomes a
 * RptGenList with trimmed strings, dates in a fixed format and empty strings for nulls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using ADODB;

using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Script.Serialization;

using Newtonsoft.Json;


namespace DTSBANKSTATEMENT
{          
    public partial class REPORTSTMT
    {        
        /// <summary>
        /// Returns the rows of the page and writes the unpaged total to p_itotalRecords; if the
        /// count query returns no row, the caller's value is left unchanged.
        /// </summary>
        public List<RptGenList> RptGeneratedList(RptGenListParams p_oRptGenListParams, ref int p_itotalRecords)
        {
            // Variables
            List<RptGenList> rptgenlists = new List<RptGenList>();
            ADODB.Connection oADOConnection = new ADODB.Connection();
            ADODB.Command oADOCommand = new ADODB.Command();
            ADODB.Recordset oADORecordset = null;
            object oMissing = Type.Missing;
            // The base filter keeps report types 1 to 4, and each filter value that is not empty
            // adds one AND condition to it.
            String sfilter = " WHERE DTSREPORT.RPTTYPE IN (1,2,3,4) ";

            try
            {
                // Connection
                oADOConnection.Open(DsnFi, "", "", (int)ADODB.ConnectOptionEnum.adConnectUnspecified);
                oADOCommand.ActiveConnection = oADOConnection;

                // Filter
                if (p_oRptGenListParams.filter != null)
                {
                    if (!String.IsNullOrEmpty(p_oRptGenListParams.filter.rptori))
                    {
                        // Single quotes are doubled so the value stays inside its SQL string
                        // literal.
                        sfilter += " AND DTSSTMTRPTJOB.VPNAME = '" + p_oRptGenListParams.filter.rptori.Replace("'", "''") + "'";
                    }
                    
                    if (!String.IsNullOrEmpty(p_oRptGenListParams.filter.rpttype))
                    {
                        // int.Parse throws on text that is not numeric; the catch block turns that
                        // into a plain Exception.
                        sfilter += " AND DTSREPORT.RPTTYPE = " + int.Parse(p_oRptGenListParams.filter.rpttype);
                    }

                    if (!String.IsNullOrEmpty(p_oRptGenListParams.filter.rptsubtype))
                    {
                        sfilter += " AND DTSREPORT.RPTSUBTYPE = " + int.Parse(p_oRptGenListParams.filter.rptsubtype);
                    }
                    
                    if (!String.IsNullOrEmpty(p_oRptGenListParams.filter.rptlabel))
                    {
                        sfilter += " AND DTSREPORT.RPTNAME LIKE '%" + p_oRptGenListParams.filter.rptlabel.Replace("'", "''") + "%'";
                    }
                    
                    if (!String.IsNullOrEmpty(p_oRptGenListParams.filter.rptendjobbegin))
                    {
                        // The begin date gets a midnight time in an ODBC timestamp literal, so the
                        // caller must pass only the date part, for example yyyy-MM-dd.
                        sfilter += " AND DTSSTMTRPTJOB.ENDJOB >= {ts '" + p_oRptGenListParams.filter.rptendjobbegin.Replace("'", "''") + " 00:00:00'}";
                    }
                    
                    if (!String.IsNullOrEmpty(p_oRptGenListParams.filter.rptendjobend))
                    {
                        // The end bound is strictly less than 23:59:59 of the given day.
                        sfilter += " AND DTSSTMTRPTJOB.ENDJOB < {ts '" + p_oRptGenListParams.filter.rptendjobend.Replace("'", "''") + " 23:59:59'}";
                    }
                }

                // Select
                oADOCommand.CommandText = "SELECT COUNT(*) AS RPTGENCOUNT FROM DTSSTMTRPTJOB LEFT OUTER JOIN DTSREPORT ON DTSSTMTRPTJOB.RPTID = DTSREPORT.RPTID " + sfilter;
                oADORecordset = oADOCommand.Execute(out oMissing, Type.Missing, -1);
                if (!oADORecordset.EOF)
                {
                    // COUNT(*) comes back as an int, so the direct cast holds.
                    p_itotalRecords = (int)oADORecordset.Fields["RPTGENCOUNT"].Value;
                }
                oADORecordset.Close();
                oADORecordset = null;

                // Sort
                String ssortedcolumn = p_oRptGenListParams.sortedcolumn.Trim().ToUpper();
                // The column name goes straight into ORDER BY, so only letters, digits and
                // underscores are kept. For example, " idjob " becomes IDJOB, while "T.ENDJOB"
                // fails the check and falls back to IDJOB.
                if (!System.Text.RegularExpressions.Regex.IsMatch(ssortedcolumn, "^[A-Z0-9_]+$")) ssortedcolumn = "IDJOB";
                String ssortorder = p_oRptGenListParams.sortorder.Trim().ToUpper();
                // Any other order becomes an empty string, which leaves SQL's default ascending
                // order.
                if (ssortorder != "ASC" && ssortorder != "DESC") ssortorder = "";

                // Select
                oADOCommand.CommandText = "SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY T." + 
                    ssortedcolumn + " " + ssortorder + ") SQLROWNUM, " +
                    "T.IDJOB, T.VPNAME, T.RPTNAME, T.RPTTYPE, T.RPTSUBTYPE, T.RPTFORMAT, T.JOBSTATUS, T.DATECREA, T.STARTJOB, T.ENDJOB, T.JOBERROR " +
                    " from (SELECT DTSSTMTRPTJOB.IDJOB, DTSSTMTRPTJOB.VPNAME, DTSREPORT.RPTNAME, DTSREPORT.RPTTYPE, DTSREPORT.RPTSUBTYPE, " +
                    "DTSSTMTRPTJOB.RPTFORMAT, DTSSTMTRPTJOB.JOBSTATUS, DTSSTMTRPTJOB.DATECREA, " +
                    "DTSSTMTRPTJOB.STARTJOB, DTSSTMTRPTJOB.ENDJOB, DTSSTMTRPTJOB.JOBERROR " +
                    "FROM DTSSTMTRPTJOB LEFT OUTER JOIN DTSREPORT ON DTSSTMTRPTJOB.RPTID = DTSREPORT.RPTID " + sfilter + ") T ) TAB " +
                    " WHERE TAB.SQLROWNUM BETWEEN " + (((p_oRptGenListParams.currentpage - 1) * p_oRptGenListParams.pagesize) + 1) +
                    " AND " + (p_oRptGenListParams.currentpage * p_oRptGenListParams.pagesize);

                // The page bounds are 1-based and inclusive. With currentpage 3 and pagesize 20,
                // rows 41 to 60 are returned, numbered by the chosen sort over the same filter
                // that was counted.
                oADORecordset = oADOCommand.Execute(out oMissing, Type.Missing, -1);
                while (!oADORecordset.EOF)
                {
                    RptGenList oNew = new RptGenList();
                    oNew.rptidjob = oADORecordset.Fields["IDJOB"].Value.ToString().Trim(); 
                    oNew.rptori = oADORecordset.Fields["VPNAME"].Value.ToString().Trim();
                    // The DTSREPORT columns come from the outer join and can be null, so each null
                    // is mapped to an empty string instead of being cast.
                    oNew.rptlabel = !DBNull.Value.Equals(oADORecordset.Fields["RPTNAME"].Value) ?
                        ((string)oADORecordset.Fields["RPTNAME"].Value).Trim() : "";
                    oNew.rpttype = !DBNull.Value.Equals(oADORecordset.Fields["RPTTYPE"].Value) ?
                        oADORecordset.Fields["RPTTYPE"].Value.ToString() : "";
                    oNew.rptsubtype = !DBNull.Value.Equals(oADORecordset.Fields["RPTSUBTYPE"].Value) ?
                        oADORecordset.Fields["RPTSUBTYPE"].Value.ToString() : "";
                    oNew.rptformat = oADORecordset.Fields["RPTFORMAT"].Value.ToString();
                    oNew.rptstatus = oADORecordset.Fields["JOBSTATUS"].Value.ToString();
                    // Dates are converted to text, parsed back and written as yyyy-MM-dd HH:mm:ss
                    // with the invariant culture, so the output does not depend on server locale.
                    oNew.rptdatecrea = !DBNull.Value.Equals(oADORecordset.Fields["DATECREA"].Value) ?
                        DateTime.Parse(oADORecordset.Fields["DATECREA"].Value.ToString()).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) : "";
                    oNew.rptstartjob = !DBNull.Value.Equals(oADORecordset.Fields["STARTJOB"].Value) ?
                        DateTime.Parse(oADORecordset.Fields["STARTJOB"].Value.ToString()).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) : "";
                    oNew.rptendjob = !DBNull.Value.Equals(oADORecordset.Fields["ENDJOB"].Value) ?
                        DateTime.Parse(oADORecordset.Fields["ENDJOB"].Value.ToString()).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) : "";
                    // The error text is encoded for use inside a JavaScript string literal.
                    oNew.rptjoberror = !DBNull.Value.Equals(oADORecordset.Fields["JOBERROR"].Value) ?
                        HttpUtility.JavaScriptStringEncode(oADORecordset.Fields["JOBERROR"].Value.ToString()) : "";

                    rptgenlists.Add(oNew);
                    oADORecordset.MoveNext();
                }
                oADORecordset.Close();
                oADORecordset = null;

                // The recordset is closed before the connection, and the same order is kept in the
                // catch block.
                oADOCommand = null;
                oADOConnection.Close();
                oADOConnection = null;

            }
            catch (Exception er)
            {
                // Any failure, including a null sortedcolumn or sortorder hitting Trim, lands
                // here; details go to the console only when Debug is set.
                if (Debug) { Console.WriteLine("RptGenList error : HResult = [" + er.HResult + "] ,Message = [" + er.Message + "], StackTrace = [" + er.StackTrace + "]"); }
                if (oADORecordset != null && oADORecordset.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    oADORecordset.Close();
                    oADORecordset = null;
                }
                if (oADOConnection != null && oADOConnection.State == (int)ADODB.ObjectStateEnum.adStateOpen) oADOConnection.Close();
                // Only the message is passed on, so the caller sees neither the original exception
                // type nor its stack trace.
                throw new Exception(er.Message);
            }
            // This is reached only after both queries succeed, so a returned list is always a
            // complete page.
            return rptgenlists;
        }

    }  
}

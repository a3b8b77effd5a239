/*
 * Reads and creates bank-statement report definitions stored in two tables: one row per report in
 * DTSREPORT and a set of name/value rows per report in DTSREPORTDATA. The two public readers each
 * open a connection from the logged user's ActiveConnection, run one SELECT, and hand each
 * matching row to m_FillReport or m_FillReportData to populate the caller's object. ReportCreate
 * wraps the whole creation in a single transaction on one connection. It inserts the header row,
 * reads that row back by name and origin through m_ReportFindWithName to obtain its elmntid, and
 * then writes the data rows with m_InsertReportData. The private helpers take the caller's open
 * connection and do not close it, so they only work inside the transaction that ReportCreate
 * opens.
 */
using System;
using UMAPILib;

namespace DTSBANKSTATEMENT
{
public partial class REPORTSTMT
{
  
	 /// <summary>
	 /// Loads one report header by its RPTID into p_oReport. If no row matches, p_oReport is left
	 /// exactly as the caller passed it. Only the first returned row is used, and m_FillReport is
	 /// called with false.
	 /// </summary>
	 public void GetReportFromElmntid (UMAPIUser p_oLoggedUser, long p_elmntid, ref Report p_oReport)
	 {
	    ADODB.Connection	oConn = new ADODB.Connection();
	    ADODB.Command		oCmd = new ADODB.Command();
	    ADODB.Recordset		oRs = new ADODB.Recordset();
        
	    try
	    {
		    // The connection string comes from the logged user, so every query runs with that
		    // user's database settings. The two empty strings leave user id and password to the
		    // connection string.
		    oConn.Open(p_oLoggedUser.ActiveConnection, "", "", (int)ADODB.ConnectOptionEnum.adConnectUnspecified);
		    oCmd.ActiveConnection = oConn;
        
		    // The id is a long formatted straight into the SQL text, so the statement for id 42
		    // reads "... WHERE RPTID = 42".
		    oCmd.CommandText = String.Format("SELECT * FROM DTSREPORT WHERE RPTID = {0}", p_elmntid);  		
		    object oRecordsAffected;
		    object oParameters = Type.Missing;
		    oRs = oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.CommandTypeEnum.adCmdUnspecified);
		    // An EOF recordset means no report has that id, and the method then returns normally
		    // without any error.
		    if (!oRs.EOF) 
		    {
			    m_FillReport(p_oReport, oRs, false);
		    }

		    oConn.Close();
		    oConn = null;
	    }
	    catch(Exception exc)
	    {
		    // The connection is closed only if it actually reached the open state. A failure
		    // inside Open itself therefore skips Close, and the exception is rethrown to the
		    // caller.
		    if (oConn != null && oConn.State == (int) ADODB.ObjectStateEnum.adStateOpen)
			    oConn.Close();
		    throw exc;
	    }
	}

	 /// <summary>
	 /// Reads back a report row by the pair RPTNAME and RPTVPNAME, limited to RPTTYPE values 1 to
	 /// 4, and fills p_oReport from the first match. It uses the caller's connection, so inside
	 /// ReportCreate it sees the row inserted earlier in the same uncommitted transaction. If
	 /// nothing matches, p_oReport is unchanged.
	 /// </summary>
	 private void m_ReportFindWithName(ADODB.Connection p_oConn, ref Report p_oReport)
	 {
		ADODB.Command		oCmd = new ADODB.Command();
		ADODB.Recordset		oRs = new ADODB.Recordset();
    

		oCmd.ActiveConnection = p_oConn;
    
		// A null name or origin is searched as an empty string. Each single quote is doubled so
		// the value stays inside its N'...' literal. For example, ab'c becomes N'ab''c'.
		oCmd.CommandText = String.Format("SELECT * FROM DTSREPORT WHERE RPTTYPE IN (1,2,3,4) AND RPTNAME = N'{0}' AND RPTVPNAME = N'{1}'", (p_oReport.name ?? "").Replace("'", "''"), (p_oReport.origin ?? "").Replace("'", "''"));  		
		object oRecordsAffected;
		object oParameters = Type.Missing;
		oRs = oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.CommandTypeEnum.adCmdUnspecified);
		// When several rows share the name and origin, only the first one the database returns
		// fills the report.
		if (!oRs.EOF) 
		{
			m_FillReport(p_oReport, oRs, false);
		}
		// The recordset is closed, but the connection is left open because it belongs to the
		// caller.
		oRs.Close();

		oCmd = null;
	}
    
	 /// <summary>
	 /// Collects every DTSREPORTDATA row for p_oReport.elmntid into p_oReportData. Each row goes
	 /// through m_FillReportData in turn, so a report with one ACCOUNT row per account produces one
	 /// call per account. A report with no data rows leaves p_oReportData untouched.
	 /// </summary>
	 public void ReportGetData (UMAPIUser p_oLoggedUser, Report p_oReport, ref ReportData p_oReportData)
	 {
	    ADODB.Connection	oConn = new ADODB.Connection();
	    ADODB.Command		oCmd = new ADODB.Command();
	    ADODB.Recordset		oRs = new ADODB.Recordset();
        
	    try
	    {
		    oConn.Open(p_oLoggedUser.ActiveConnection, "", "", (int)ADODB.ConnectOptionEnum.adConnectUnspecified);
		    oCmd.ActiveConnection = oConn;
        
		    // Only p_oReport.elmntid is read from the report, so the caller must already have
		    // filled it, for example through GetReportFromElmntid.
		    oCmd.CommandText = String.Format("SELECT * FROM DTSREPORTDATA WHERE RPTID = {0}", p_oReport.elmntid);  		
		    object oRecordsAffected;
		    object oParameters = Type.Missing;
		    oRs = oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.CommandTypeEnum.adCmdUnspecified);
		    // MoveNext after each fill advances the recordset. Without it the loop would never
		    // reach EOF.
		    while (!oRs.EOF) 
		    {
			    m_FillReportData(p_oReportData, oRs);
			    oRs.MoveNext();
		    }
		    oRs.Close();
		    oCmd = null;

		    oConn.Close();
		    oConn = null;
	    }
	    catch(Exception exc)
	    {
		    if (oConn != null && oConn.State == (int) ADODB.ObjectStateEnum.adStateOpen)
			    oConn.Close();
		    throw exc;
	    }
	}

	 /// <summary>
	 /// Writes one DTSREPORTDATA row for each field of p_oReportData that is not null, with
	 /// RPTDATANAME set to the upper-case field name. Null fields produce no row, so reading the
	 /// rows back through ReportGetData can only restore fields that were set. The caller owns
	 /// p_oConn and any transaction on it. If one insert throws, the inserts after it are not run
	 /// and the exception propagates.
	 /// </summary>
	 private void m_InsertReportData (UMAPIUser p_oLoggedUser, ADODB.Connection p_oConn, long p_elmntid, ReportData p_oReportData)
	 {
		ADODB.Command	oCmd = new ADODB.Command();
		object oRecordsAffected;
		object oParameters = Type.Missing;

		// A single command object is reused: each block replaces CommandText and executes with
		// adExecuteNoRecords, because an INSERT returns no rows to read.
		oCmd.ActiveConnection = p_oConn;

		// Plain text options go into the TSHORT column as quoted N'...' literals with single
		// quotes doubled.
		if (p_oReportData.imppertyp != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'IMPPERTYP', N'{1}')", p_elmntid, p_oReportData.imppertyp.Replace("'", "''"));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}

		if (p_oReportData.curimpperval != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'CURIMPPERVAL', N'{1}')", p_elmntid, p_oReportData.curimpperval.Replace("'", "''"));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}

		if (p_oReportData.fiximpdatefrom != null)
		{
			// Date fields must be in yyyy-MM-dd form; any other text makes ParseExact throw a
			// FormatException before the insert runs. The parsed date is turned into SQL by
			// Schema.SQLDate for the user's Workgroup, and the result is placed into the statement
			// without quotes. It is stored in TDATETIME.
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TDATETIME) VALUES ({0}, N'FIXIMPDATEFROM', {1})", p_elmntid, Schema.SQLDate(DateTime.ParseExact(p_oReportData.fiximpdatefrom, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}

		if (p_oReportData.fiximpdateto != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TDATETIME) VALUES ({0}, N'FIXIMPDATETO', {1})", p_elmntid, Schema.SQLDate(DateTime.ParseExact(p_oReportData.fiximpdateto, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}

		if (p_oReportData.allaccounts != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'ALLACCOUNTS', N'{1}')", p_elmntid, p_oReportData.allaccounts.Replace("'", "''"));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}

		// The account list is stored as one ACCOUNT row per element, written to TVARCHAR. Three
		// accounts give three rows with the same RPTDATANAME. An empty list writes nothing. The
		// banks list below follows the same pattern with BANK rows.
		if (p_oReportData.accounts != null)
		{
			for (int i = 0; i < p_oReportData.accounts.Count; ++i)
			{
				oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TVARCHAR) VALUES ({0}, N'ACCOUNT', N'{1}')", p_elmntid, p_oReportData.accounts[i].Replace("'", "''"));
				oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
			}
		} 

		if (p_oReportData.allbanks != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'ALLBANKS', N'{1}')", p_elmntid, p_oReportData.allbanks.Replace("'", "''"));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}

		if (p_oReportData.banks != null)
		{
			for (int i = 0; i < p_oReportData.banks.Count; ++i)
			{
				oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TVARCHAR) VALUES ({0}, N'BANK', N'{1}')", p_elmntid, p_oReportData.banks[i].Replace("'", "''"));
				oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
			}
		} 

		if (p_oReportData.group != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'GROUP', N'{1}')", p_elmntid, p_oReportData.group.Replace("'", "''"));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}

		if (p_oReportData.subgroup != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'SUBGROUP', N'{1}')", p_elmntid, p_oReportData.subgroup.Replace("'", "''"));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}

		if (p_oReportData.sort1 != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'SORT1', N'{1}')", p_elmntid, p_oReportData.sort1.Replace("'", "''"));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}

		if (p_oReportData.sort2 != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'SORT2', N'{1}')", p_elmntid, p_oReportData.sort2.Replace("'", "''"));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}

		if (p_oReportData.sort3 != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'SORT3', N'{1}')", p_elmntid, p_oReportData.sort3.Replace("'", "''"));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}

		if (p_oReportData.execdatefrom != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TDATETIME) VALUES ({0}, N'EXECDATEFROM', {1})", p_elmntid, Schema.SQLDate(DateTime.ParseExact(p_oReportData.execdatefrom, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}

		if (p_oReportData.execdateto != null)
		{
			// EXECDATETO is stored as quoted text in TSHORT and is not parsed as a date, unlike
			// EXECDATEFROM and EXECDATETODATE, which are both parsed and stored in TDATETIME.
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'EXECDATETO', N'{1}')", p_elmntid, p_oReportData.execdateto.Replace("'", "''"));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}
	
		if (p_oReportData.execdatetodate != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TDATETIME) VALUES ({0}, N'EXECDATETODATE', {1})", p_elmntid, Schema.SQLDate(DateTime.ParseExact(p_oReportData.execdatetodate, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}
	
		if (p_oReportData.execdatetonb != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'EXECDATETONB', N'{1}')", p_elmntid, p_oReportData.execdatetonb.Replace("'", "''"));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}
	
		// EXECTIME is stored in TVARCHAR, not in TSHORT.
		if (p_oReportData.exectime != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TVARCHAR) VALUES ({0}, N'EXECTIME', N'{1}')", p_elmntid, p_oReportData.exectime.Replace("'", "''"));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}
	
		// Each period scheduling field, from the type through the weekday flags and the month rank
		// values, becomes its own TSHORT row with quotes doubled.
		if (p_oReportData.periodtype != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODTYPE', N'{1}')", p_elmntid, p_oReportData.periodtype.Replace("'", "''"));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}
	
		if (p_oReportData.periodday != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODDAY', N'{1}')", p_elmntid, p_oReportData.periodday.Replace("'", "''"));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}

		if (p_oReportData.perioddaynb != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODDAYNB', N'{1}')", p_elmntid, p_oReportData.perioddaynb.Replace("'", "''"));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}

		if (p_oReportData.periodweeknb != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODWEEKNB', N'{1}')", p_elmntid, p_oReportData.periodweeknb.Replace("'", "''"));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}
	
		if (p_oReportData.periodweekmonday != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODWEEKMONDAY', N'{1}')", p_elmntid, p_oReportData.periodweekmonday.Replace("'", "''"));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}
	
		if (p_oReportData.periodweektuesday != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODWEEKTUESDAY', N'{1}')", p_elmntid, p_oReportData.periodweektuesday.Replace("'", "''"));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}
	
		if (p_oReportData.periodweekwednesday != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODWEEKWEDNESDAY', N'{1}')", p_elmntid, p_oReportData.periodweekwednesday.Replace("'", "''"));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}
	
		if (p_oReportData.periodweekthursday != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODWEEKTHURSDAY', N'{1}')", p_elmntid, p_oReportData.periodweekthursday.Replace("'", "''"));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}
	
		if (p_oReportData.periodweekfriday != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODWEEKFRIDAY', N'{1}')", p_elmntid, p_oReportData.periodweekfriday.Replace("'", "''"));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}
	
		if (p_oReportData.periodweeksaturday != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODWEEKSATURDAY', N'{1}')", p_elmntid, p_oReportData.periodweeksaturday.Replace("'", "''"));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}
	
		if (p_oReportData.periodweeksunday != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODWEEKSUNDAY', N'{1}')", p_elmntid, p_oReportData.periodweeksunday.Replace("'", "''"));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}
	
		if (p_oReportData.periodmonth != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODMONTH', N'{1}')", p_elmntid, p_oReportData.periodmonth.Replace("'", "''"));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}
	
		if (p_oReportData.periodmonthnumday != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODMONTHNUMDAY', N'{1}')", p_elmntid, p_oReportData.periodmonthnumday.Replace("'", "''"));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}

		if (p_oReportData.periodmonthnumnb != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODMONTHNUMNB', N'{1}')", p_elmntid, p_oReportData.periodmonthnumnb.Replace("'", "''"));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}

		if (p_oReportData.periodmonthrankpos != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODMONTHRANKPOS', N'{1}')", p_elmntid, p_oReportData.periodmonthrankpos.Replace("'", "''"));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}

		if (p_oReportData.periodmonthrankday != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODMONTHRANKDAY', N'{1}')", p_elmntid, p_oReportData.periodmonthrankday.Replace("'", "''"));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}

		if (p_oReportData.periodmonthranknb != null)
		{
			oCmd.CommandText = String.Format("INSERT INTO DTSREPORTDATA(RPTID,RPTDATANAME,TSHORT) VALUES ({0}, N'PERIODMONTHRANKNB', N'{1}')", p_elmntid, p_oReportData.periodmonthranknb.Replace("'", "''"));
			oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
		}
	}

	 /// <summary>
	 /// Creates a report header and its data rows as a single unit. On success p_oReport has been
	 /// refreshed from the inserted row. On any exception the open transaction is rolled back and
	 /// the exception is rethrown.
	 /// </summary>
	 public void ReportCreate (UMAPIUser p_oLoggedUser, ref Report p_oReport, ReportData p_oReportData)
	 {
	    ADODB.Connection	oConn = new ADODB.Connection();
	    object oRecordsAffected;

	    try
	    {
		    oConn.Open(p_oLoggedUser.ActiveConnection, "", "", (int)ADODB.ConnectOptionEnum.adConnectUnspecified);
		    // The transaction starts before any check or insert. Anything that throws after this
		    // point is therefore undone by the RollbackTrans in the catch.
		    oConn.BeginTrans();

			// The origin check runs inside the transaction, before any insert. If it throws,
			// nothing has been written yet.
			m_CheckOrigin(oConn, p_oReport.origin);

			// The accounts are only checked when a list is present, and the check receives the
			// user rather than the connection.
			if (p_oReportData.accounts != null) m_CheckAccounts(p_oLoggedUser, p_oReportData.accounts);

			// The object named max supplies ActivateBankreport, which decides the initial status
			// value written below.
			PasswordPolicyWeb max = new PasswordPolicyWeb(p_oLoggedUser);

		    ADODB.Command	oCmd = new ADODB.Command();
			oCmd.ActiveConnection = oConn;
			// The ? placeholders are filled by position, in the order the parameters are appended.
			// The ten appends below must therefore stay in the same order as this column list.
			oCmd.CommandText = "INSERT INTO DTSREPORT(RPTUSERCODE,RPTRUNUSERCODE,RPTLCID,RPTVPNAME,RPTTYPE,RPTSUBTYPE,RPTNAME,RPTTITLE,RPTFORMAT,RPTSTATUS) VALUES (?,?,?,?,?,?,?,?,?,?)";

		    // paramNb always equals the number of parameters appended so far. Right after an
		    // append it is the index of that new parameter, which is how NumericScale and
		    // Precision are set on the correct one.
		    int	paramNb = 0;
  
		    oCmd.Parameters.Append(oCmd.CreateParameter("RPTUSERCODE", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p_oLoggedUser.Code));
		    paramNb ++;
		    oCmd.Parameters.Append(oCmd.CreateParameter("RPTRUNUSERCODE", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p_oReport.foruser));
		    paramNb ++;
		    // The language text is parsed with int.Parse, so a non-numeric or null value throws
		    // here and the transaction rolls back. Precision 5 with scale 0 allows values with up
		    // to five digits.
		    oCmd.Parameters.Append(oCmd.CreateParameter("RPTLCID", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 50, int.Parse(p_oReport.language)));
		    oCmd.Parameters[paramNb].NumericScale = 0;
		    oCmd.Parameters[paramNb].Precision = 5;
		    paramNb ++;
		    oCmd.Parameters.Append(oCmd.CreateParameter("RPTVPNAME", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_oReport.origin));
		    paramNb ++;
		    // Type, subtype and format are each parsed with int.Parse and sent with precision 1,
		    // so each one is meant to be a single digit from 0 to 9.
		    oCmd.Parameters.Append(oCmd.CreateParameter("RPTTYPE", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 50, int.Parse(p_oReport.type)));
		    oCmd.Parameters[paramNb].NumericScale = 0;
		    oCmd.Parameters[paramNb].Precision = 1;
		    paramNb ++;
		    oCmd.Parameters.Append(oCmd.CreateParameter("RPTSUBTYPE", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 50, int.Parse(p_oReport.subtype)));
		    oCmd.Parameters[paramNb].NumericScale = 0;
		    oCmd.Parameters[paramNb].Precision = 1;
		    paramNb ++;
		    oCmd.Parameters.Append(oCmd.CreateParameter("RPTNAME", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 16, p_oReport.name));
		    paramNb ++;
		    oCmd.Parameters.Append(oCmd.CreateParameter("RPTTITLE", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 80, p_oReport.title));
		    paramNb ++;
		    oCmd.Parameters.Append(oCmd.CreateParameter("RPTFORMAT", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 50, int.Parse(p_oReport.format)));
		    oCmd.Parameters[paramNb].NumericScale = 0;
		    oCmd.Parameters[paramNb].Precision = 1;
		    paramNb ++;
		    // The status is 0 when ActivateBankreport is true and 1 otherwise. It binds to
		    // RPTSTATUS by position even though the parameter is named STATUS.
		    oCmd.Parameters.Append(oCmd.CreateParameter("STATUS", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 50, max.ActivateBankreport? 0 : 1 ));
		    oCmd.Parameters[paramNb].NumericScale = 0;
		    oCmd.Parameters[paramNb].Precision = 1;
		    paramNb ++;

		    object oParameters = Type.Missing;
		    // The insert does not return the new row's id, which is why the row is looked up again
		    // next.
		    oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

			// The new row is found again by name and origin. If another row with the same name and
			// origin already exists, the first match may not be the row just inserted.
			m_ReportFindWithName(oConn, ref p_oReport);
			// p_oReport.elmntid is read only after the lookup has refilled p_oReport, so the data
			// rows are keyed to the id the lookup found.
			m_InsertReportData(p_oLoggedUser, oConn, p_oReport.elmntid, p_oReportData);

		    // The commit runs only after the header and every data row have been written, so all
		    // of them become visible together.
		    oConn.CommitTrans();
		    oCmd = null;

		    oConn.Close();
		    oConn = null;
		}
	    catch(Exception exc)
	    {
		    // The rollback only happens when the connection is open. If Open itself failed, no
		    // transaction was ever started, so there is nothing to undo.
		    if (oConn != null && oConn.State == (int) ADODB.ObjectStateEnum.adStateOpen)
		    {
				oConn.RollbackTrans();
			    oConn.Close();
		    }
		    throw exc;
	    }
	}
}
}

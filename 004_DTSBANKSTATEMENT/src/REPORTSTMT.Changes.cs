/*
 * Maintains bank-statement report definitions and their generated outputs through ADODB. It
 * updates a report's header row and its keyed DTSREPORTDATA settings, deletes, activates and
 * deactivates a report, and reads or deletes generated job responses. The report-editing methods
 * open a connection from the logged user's ActiveConnection and run m_Check4eyes before building
 * SQL. They append the text returned by m_Add4eyesSQL after the WHERE clause. The generated-job
 * methods open DsnFi instead and restrict rows to reports whose RPTTYPE is 1 to 4. ReportUpdate
 * and RptGeneratedDelete run inside a transaction that the catch block rolls back; every method
 * closes a still-open connection and throws again on error.
 */
using System;
using System.Web;
using System.Xml.Serialization;
using System.Collections.Generic;

using System.Web.Script.Serialization;
using Newtonsoft.Json;

using ADODB;
using UMAPILib;
using DORTAREN;

using System.ComponentModel.DataAnnotations;

namespace DTSBANKSTATEMENT
{
	public partial class REPORTSTMT
    {
        /// <summary>
        /// Partial update: RPTUSERCODE is always set to the logged user's Code, and other header
        /// columns are written only when the matching field of p_oNewReport is non-null. Each
        /// non-null settings group in p_oNewReportData first has its existing DTSREPORTDATA rows
        /// removed, then m_InsertReportData writes the new data. All of this happens in one
        /// transaction.
        /// </summary>
        public void ReportUpdate(UMAPILib.UMAPIUser p_oLoggedUser, Report p_oOldReport,
                                Report p_oNewReport, ReportData p_oNewReportData)
        {

            ADODB.Connection oConnection = new ADODB.Connection();
            object nbAffectedRows = System.Type.Missing;

            try
            {
                oConnection.Open(p_oLoggedUser.ActiveConnection, "", "", -1);

                // The transaction covers the header UPDATE, every DELETE and m_InsertReportData,
                // so an exception in any of them, including the checks below that share this
                // connection, rolls all of them back in the catch block.
                oConnection.BeginTrans();

                // The origin check uses the old report's origin, not the new one. Accounts are
                // checked only when the caller supplies a new account list.
                m_CheckOrigin(oConnection, p_oOldReport.origin);

                if (p_oNewReportData.accounts != null)
                    m_CheckAccounts(p_oLoggedUser, p_oNewReportData.accounts);

                UMAPILib.PasswordPolicyWeb passwordPolicy = new UMAPILib.PasswordPolicyWeb(p_oLoggedUser);

                // The 4-eyes check runs against the old report before any SQL is built, so a
                // refusal throws before the database is changed.
                m_Check4eyes(p_oLoggedUser, p_oOldReport, passwordPolicy);

                ADODB.Command oCommand = new ADODB.Command();
                oCommand.ActiveConnection = oConnection;


                // The SQL text and the parameter list must be built in the same order, because
                // ADODB binds '?' placeholders by position. For example, with only title and
                // format non-null the text becomes "UPDATE DTSREPORT SET
                // RPTUSERCODE=?,RPTTITLE=?,RPTFORMAT=? WHERE RPTID=?" and the parameters are
                // RPTUSERCODE, RPTTITLE, RPTFORMAT, RPTID.
                oCommand.CommandText = "UPDATE DTSREPORT SET RPTUSERCODE=?";

                    if (p_oNewReport.foruser != null)
                        oCommand.CommandText += ",RPTRUNUSERCODE=?";

                    if (p_oNewReport.language != null)
                        oCommand.CommandText += ",RPTLCID=?";

                    if (p_oNewReport.title != null)
                        oCommand.CommandText += ",RPTTITLE=?";

                    if (p_oNewReport.format != null)
                        oCommand.CommandText += ",RPTFORMAT=?";

                oCommand.CommandText += " WHERE RPTID=?";

                    // i is the index the next appended parameter will take, so Parameters[i]
                    // reaches the numeric parameter just appended to set its scale and precision.
                    // With foruser and language non-null, RPTUSERCODE is 0, RPTRUNUSERCODE is 1,
                    // and RPTLCID lands at index 2 while i is 2.
                    int i = 0;
                    oCommand.Parameters.Append(oCommand.CreateParameter("RPTUSERCODE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, p_oLoggedUser.Code));
                    i++;

                    if (p_oNewReport.foruser != null)
                    {
                        oCommand.Parameters.Append(oCommand.CreateParameter("RPTRUNUSERCODE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, p_oNewReport.foruser));
                        i++;
                    }
                    if (p_oNewReport.language != null)
                    {
                        // language arrives as a string and is parsed here. A non-numeric value
                        // throws FormatException, and the catch block rolls the transaction back.
                        // Precision 5 with scale 0 allows whole numbers of up to five digits.
                        oCommand.Parameters.Append(oCommand.CreateParameter("RPTLCID", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, Int32.Parse(p_oNewReport.language)));
                        oCommand.Parameters[i].NumericScale = 0;
                        oCommand.Parameters[i].Precision = 5;
                        i++;
                    }
                    if (p_oNewReport.title != null)
                    {
                        oCommand.Parameters.Append(oCommand.CreateParameter("RPTTITLE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 80, p_oNewReport.title));
                        i++;
                    }
                    if (p_oNewReport.format != null)
                    {
                        // format is parsed the same way. Precision 1 limits it to a single-digit
                        // whole number.
                        oCommand.Parameters.Append(oCommand.CreateParameter("RPTFORMAT", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, Int32.Parse(p_oNewReport.format)));
                        oCommand.Parameters[i].NumericScale = 0;
                        oCommand.Parameters[i].Precision = 1;
                        i++;
                    }

                    // The row to update is identified by the old report's elmntid, so the update
                    // cannot move a report to a different id.
                    oCommand.Parameters.Append(oCommand.CreateParameter("RPTID", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, p_oOldReport.elmntid));
                    oCommand.Parameters[i].NumericScale = 0;
                    oCommand.Parameters[i].Precision = 16;
                    i++;
                    
                // The 4-eyes fragment is appended only after all parameters were added. This keeps
                // the positions of the SET and RPTID placeholders unchanged.
                oCommand.CommandText += m_Add4eyesSQL(p_oLoggedUser, passwordPolicy);

                oCommand.Execute(out nbAffectedRows, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

              
                // A non-null group deletes the whole family of rows for that setting, so companion
                // values such as FIXIMPDATEFROM cannot survive when the period type changes. A
                // null group leaves its existing rows untouched. The report id is formatted into
                // the text rather than bound.
                if (p_oNewReportData.imppertyp != null)
                {
                    oCommand.CommandText = string.Format("DELETE FROM DTSREPORTDATA WHERE RPTID = {0} AND RPTDATANAME IN (N'IMPPERTYP', N'CURIMPPERVAL', N'FIXIMPDATEFROM', N'FIXIMPDATETO')", 
                        p_oOldReport.elmntid);
                    oCommand.Execute(out nbAffectedRows, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                }

                // Clearing ALLACCOUNTS together with ACCOUNT lets the new data switch between "all
                // accounts" and an explicit list without leftovers.
                if (p_oNewReportData.allaccounts != null)
                {
                    oCommand.CommandText = string.Format("DELETE FROM DTSREPORTDATA WHERE RPTID = {0} AND RPTDATANAME IN (N'ALLACCOUNTS', N'ACCOUNT')",
                        p_oOldReport.elmntid);
                    oCommand.Execute(out nbAffectedRows, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                }

                if (p_oNewReportData.allbanks != null)
                {
                    oCommand.CommandText = string.Format("DELETE FROM DTSREPORTDATA WHERE RPTID = {0} AND RPTDATANAME IN (N'ALLBANKS', N'BANK')",
                        p_oOldReport.elmntid);
                    oCommand.Execute(out nbAffectedRows, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                }

                if (p_oNewReportData.group != null)
                {
                    oCommand.CommandText = string.Format("DELETE FROM DTSREPORTDATA WHERE RPTID = {0} AND RPTDATANAME IN (N'GROUP', N'SUBGROUP')",
                        p_oOldReport.elmntid);
                    oCommand.Execute(out nbAffectedRows, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                }

                if (p_oNewReportData.sort1 != null)
                {
                    oCommand.CommandText = string.Format("DELETE FROM DTSREPORTDATA WHERE RPTID = {0} AND RPTDATANAME IN (N'SORT1', N'SORT2', N'SORT3')",
                        p_oOldReport.elmntid);
                    oCommand.Execute(out nbAffectedRows, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                }

                if (p_oNewReportData.execdatefrom != null)
                {
                    oCommand.CommandText = string.Format("DELETE FROM DTSREPORTDATA WHERE RPTID = {0} AND RPTDATANAME = N'EXECDATEFROM'",
                        p_oOldReport.elmntid);
                    oCommand.Execute(out nbAffectedRows, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                }

                if (p_oNewReportData.execdateto != null)
                {
                    oCommand.CommandText = string.Format("DELETE FROM DTSREPORTDATA WHERE RPTID = {0} AND RPTDATANAME IN (N'EXECDATETO', N'EXECDATETODATE', N'EXECDATETONB')",
                        p_oOldReport.elmntid);
                    oCommand.Execute(out nbAffectedRows, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                }

                if (p_oNewReportData.exectime != null)
                {
                    oCommand.CommandText = string.Format("DELETE FROM DTSREPORTDATA WHERE RPTID = {0} AND RPTDATANAME = N'EXECTIME'",
                        p_oOldReport.elmntid);
                    oCommand.Execute(out nbAffectedRows, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                }

                // PERIODTYPE owns every day, week, month-number and month-rank field, so changing
                // the period kind removes all earlier scheduling details at once.
                if (p_oNewReportData.periodtype != null)
                {
                    oCommand.CommandText = string.Format("DELETE FROM DTSREPORTDATA WHERE RPTID = {0} AND RPTDATANAME IN (N'PERIODTYPE', " +
                                                            "N'PERIODDAY', N'PERIODDAYNB', " +
                                                            "N'PERIODWEEKNB', N'PERIODWEEKMONDAY', N'PERIODWEEKTUESDAY', N'PERIODWEEKWEDNESDAY', N'PERIODWEEKTHURSDAY', N'PERIODWEEKFRIDAY', N'PERIODWEEKSATURDAY', N'PERIODWEEKSUNDAY', " +
                                                            "N'PERIODMONTH', N'PERIODMONTHNUMDAY', N'PERIODMONTHNUMNB', " +
                                                            "N'PERIODMONTHRANKPOS', N'PERIODMONTHRANKDAY', N'PERIODMONTHRANKNB')",
                        p_oOldReport.elmntid);
                    oCommand.Execute(out nbAffectedRows, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                }

                // Inserts run after the deletes so the freshly written rows are not removed by
                // them. Because they share the connection, they join the same transaction.
                m_InsertReportData(p_oLoggedUser, oConnection, p_oOldReport.elmntid, p_oNewReportData);

                // The commit happens only after every step succeeded.
                oConnection.CommitTrans();

                oCommand = null;
                oConnection.Close();
                oConnection = null;
            }
            catch (Exception ex)
            {
                // Rollback is attempted only on an open connection. If Open itself failed there is
                // no transaction to undo.
                if (oConnection != null && oConnection.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    oConnection.RollbackTrans();
                    oConnection.Close();
                }

                throw ex;
            }
        }


        /// <summary>
        /// Deletes one DTSREPORT row without a transaction: a single DELETE restricted by the
        /// report id and the 4-eyes fragment.
        /// </summary>
        public void ReportDelete(UMAPILib.UMAPIUser p_oLoggedUser, Report p_oReport)
        {
            ADODB.Connection oConnection = new ADODB.Connection();
            ADODB.Command oCommand = new ADODB.Command();

            try
            {
                object nbAffectedRows = System.Type.Missing;

                oConnection.Open(p_oLoggedUser.ActiveConnection, "", "", -1);

                UMAPILib.PasswordPolicyWeb passwordPolicy = new UMAPILib.PasswordPolicyWeb(p_oLoggedUser);

                m_Check4eyes(p_oLoggedUser, p_oReport, passwordPolicy);

                oCommand.ActiveConnection = oConnection;


                // Only the DTSREPORT row is targeted here. The elmntid is formatted directly into
                // the statement text.
                oCommand.CommandText = string.Format("DELETE FROM DTSREPORT WHERE RPTID = {0}", p_oReport.elmntid);

                oCommand.CommandText += m_Add4eyesSQL(p_oLoggedUser, passwordPolicy);

                oCommand.Execute(out nbAffectedRows, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);


                oCommand = null;
                oConnection.Close();
                oConnection = null;
            }
            catch (Exception ex)
            {
                if (oConnection != null && oConnection.State == (int)ADODB.ObjectStateEnum.adStateOpen) oConnection.Close();

                throw ex;
            }
        }

        /// <summary>
        /// Sets RPTSTATUS to 1 and records the logged user as RPTUSERCODE. It requires
        /// passwordPolicy.ActivateBankreport and the 4-eyes check to pass first, and opens the
        /// connection only afterwards, so a refused activation never touches the database.
        /// </summary>
        public void ReportActivate(UMAPILib.UMAPIUser p_oLoggedUser, Report p_oReport)
        {
            ADODB.Connection oConnection = new ADODB.Connection();
            ADODB.Command oCommand = new ADODB.Command();

            try
            {
                object nbAffectedRows = System.Type.Missing;


                UMAPILib.PasswordPolicyWeb passwordPolicy = new UMAPILib.PasswordPolicyWeb(p_oLoggedUser);

                if (!passwordPolicy.ActivateBankreport)
                    throw new Exception(_NO_ACTIVATION_MSG_);

                m_Check4eyes(p_oLoggedUser, p_oReport, passwordPolicy);

                oConnection.Open(p_oLoggedUser.ActiveConnection, "", "", -1);

                oCommand.ActiveConnection = oConnection;

                // The status and id are formatted into the text, while the user code is bound to
                // the single '?' placeholder before the 4-eyes fragment is appended.
                oCommand.CommandText = string.Format("UPDATE DTSREPORT SET RPTSTATUS = {0}, RPTUSERCODE = ? WHERE RPTID = {1}", 
                    1, p_oReport.elmntid);
                oCommand.Parameters.Append(oCommand.CreateParameter("RPTUSERCODE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, p_oLoggedUser.Code));
                oCommand.CommandText += m_Add4eyesSQL(p_oLoggedUser, passwordPolicy);

                oCommand.Execute(out nbAffectedRows, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);


                oCommand = null;
                oConnection.Close();
                oConnection = null;
            }
            catch (Exception ex)
            {
                if (oConnection != null && oConnection.State == (int)ADODB.ObjectStateEnum.adStateOpen) oConnection.Close();

                throw ex;
            }
        }

        /// <summary>
        /// Mirrors ReportActivate but writes RPTSTATUS 0. The same ActivateBankreport flag governs
        /// both directions.
        /// </summary>
        public void ReportDeactivate(UMAPILib.UMAPIUser p_oLoggedUser, Report p_oReport)
        {
            ADODB.Connection oConnection = new ADODB.Connection();
            ADODB.Command oCommand = new ADODB.Command();

            try
            {
                object nbAffectedRows = System.Type.Missing;

                UMAPILib.PasswordPolicyWeb passwordPolicy = new UMAPILib.PasswordPolicyWeb(p_oLoggedUser);

                if (!passwordPolicy.ActivateBankreport)
                    throw new Exception(_NO_ACTIVATION_MSG_);

                m_Check4eyes(p_oLoggedUser, p_oReport, passwordPolicy);

                oConnection.Open(p_oLoggedUser.ActiveConnection, "", "", -1);

                oCommand.ActiveConnection = oConnection;


                oCommand.CommandText = string.Format("UPDATE DTSREPORT SET RPTSTATUS = {0}, RPTUSERCODE = ? WHERE RPTID = {1}",
                    0, p_oReport.elmntid);
                oCommand.Parameters.Append(oCommand.CreateParameter("RPTUSERCODE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, p_oLoggedUser.Code));
                oCommand.CommandText += m_Add4eyesSQL(p_oLoggedUser, passwordPolicy);

                oCommand.Execute(out nbAffectedRows, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);


                oCommand = null;
                oConnection.Close();
                oConnection = null;
            }
            catch (Exception ex)
            {
                if (oConnection != null && oConnection.State == (int)ADODB.ObjectStateEnum.adStateOpen) oConnection.Close();

                throw ex;
            }
        }


        /// <summary>
        /// Returns the RESPONSE text stored for one generated job, or an empty string when no
        /// matching row exists or the column is NULL. It uses the DsnFi connection rather than a
        /// user connection and performs no 4-eyes check.
        /// </summary>
        public string RptGeneratedGetFile(string p_strRptJob)
        {
            ADODB.Connection oConnection = new ADODB.Connection();
            ADODB.Command oCommand = new ADODB.Command();
            ADODB.Recordset oRset = null;

            try
            {
                object nbAffectedRows = System.Type.Missing;
                string strRtn = "";

                oConnection.Open(DsnFi);

                oCommand.ActiveConnection = oConnection;

                // The subquery limits jobs to reports whose RPTTYPE is 1, 2, 3 or 4. A job of any
                // other report type yields an empty string, as if it did not exist.
                oCommand.CommandText = "SELECT RESPONSE FROM DTSSTMTRPTJOB WHERE IDJOB = ? AND RPTID in (SELECT DTSREPORT.RPTID FROM DTSREPORT WHERE DTSREPORT.RPTTYPE IN (1,2,3,4)) ";

                oCommand.Parameters.Append(oCommand.CreateParameter("IDJOB", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 50, p_strRptJob));

                oRset = (ADODB.Recordset)oCommand.Execute(out nbAffectedRows);

                // Parameters are removed from the last index down, so each Delete leaves the
                // remaining lower indices valid.
                for (int i = oCommand.Parameters.Count - 1; i >= 0; i--) oCommand.Parameters.Delete(i);

                if (!oRset.EOF)
                {
                    // Only the first returned row is read. The DBNull test avoids an invalid cast
                    // on a NULL column.
                    strRtn = oRset["RESPONSE"] is DBNull ? "" : (string)oRset["RESPONSE"];
                }

                oRset.Close();
                oRset = null;
                oCommand = null;

                oConnection.Close();
                oConnection = null;

                return strRtn;
            }
            catch (Exception ex)
            {
                // Logging happens only when Debug is set. The new exception carries just the
                // original message, so the caller does not receive the original type or stack
                // trace.
                if (Debug) Console.WriteLine("RptGeneratedGetFile error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");

                if (oRset != null && oRset.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    oRset.Close();
                    oRset = null;
                }
                if (oConnection != null && oConnection.State == (int)ADODB.ObjectStateEnum.adStateOpen) oConnection.Close();

                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Deletes every listed job id inside one transaction, restricted to report types 1 to 4 as
        /// in RptGeneratedGetFile. An empty list opens and commits an empty transaction.
        /// </summary>
        public void RptGeneratedDelete(List<string> p_listRptGen)
        {
            ADODB.Connection oConnection = new ADODB.Connection();
            ADODB.Command oCommand = new ADODB.Command();

            object nbAffectedRows = System.Type.Missing;
            int nbTransaction = 0;

            try
            {
                oConnection.Open(DsnFi);

                oCommand.ActiveConnection = oConnection;

                // BeginTrans returns the nesting level, so a non-zero nbTransaction means a
                // transaction is open and may need rolling back.
                nbTransaction = oConnection.BeginTrans(); // DEBUT Transaction

                for (int i = 0; i < p_listRptGen.Count; i++)
                {
                    oCommand.CommandText = "DELETE FROM DTSSTMTRPTJOB WHERE IDJOB = ? AND RPTID in (SELECT DTSREPORT.RPTID FROM DTSREPORT WHERE DTSREPORT.RPTTYPE IN (1,2,3,4)) ";

                    oCommand.Parameters.Append(oCommand.CreateParameter("IDJOB", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput , 50, p_listRptGen[i]));

                    oCommand.Execute(out nbAffectedRows, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                    // Clearing the parameters each pass keeps exactly one parameter bound to the
                    // single '?'. Without this, the second id would be appended as a second
                    // parameter while the first id stayed bound.
                    for (int j = oCommand.Parameters.Count - 1; j >= 0; j--) oCommand.Parameters.Delete(j);
                }

                oConnection.CommitTrans(); //FIN Transaction
                // Resetting to zero after the commit stops the catch block from calling
                // RollbackTrans on a transaction that is already committed, for example if Close
                // then fails.
                nbTransaction = 0;

                oCommand = null;
                oConnection.Close();
                oConnection = null;
            }
            catch (Exception ex)
            {
                if (Debug) Console.WriteLine("RptGeneratedDelete error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");

                if (oConnection != null && oConnection.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    // A failure on any id rolls back the deletes already made for earlier ids in
                    // the list, so either all listed jobs are removed or none are.
                    if (nbTransaction != 0) oConnection.RollbackTrans();
                    oConnection.Close();
                }

                throw new Exception(ex.Message);
            }
        }



    }

    // END REPORTSTMT Class
}

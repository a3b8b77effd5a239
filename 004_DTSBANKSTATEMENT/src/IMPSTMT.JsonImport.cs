/*
 * Guards against re-importing bank data and routes an import to the handler for its statement
 * type. The two guard methods run a parameterised ADODB query on a command the caller passes in,
 * matching on account, date, currency and the class's Product. They throw a coded exception when a
 * matching row already exists and return quietly when none does. Both clear the command's
 * parameters after running, so the same command can be reused. RunJsonToDatabase chooses the
 * import routine from the STMTTYPE entry of the parameter table.
 */
using System;
using System.Linq;
using System.Data.Sql;
using System.Data.SqlClient;
using Newtonsoft.Json.Linq;
using System.Web.Script.Serialization;
using System.Collections;

using System.Xml.Serialization;

namespace DTSBANKSTATEMENT
{
    public partial class IMPSTMT
    {
        #region  Error management

        /// <summary>
        /// Throws IMPORT_ERROR_4 when DTSACCTRPT_REPORT already holds a report with the same IBAN,
        /// exact creation date-time, currency and Product. It returns normally only when the query
        /// finds no row.
        /// </summary>
        private void m_ErrorRpt(ref ADODB.Command p_oCmd, Report p_oRpt)
        {
            if (Debug) Console.WriteLine(string.Format("Mode error For (IBANACCOUNTID, CREATIONDATETIME, ACCOUNTCURRENCY, PRODUCT) ({0},{1},{2},{3})", p_oRpt.IBANAccountId, p_oRpt.CreationDateTime, p_oRpt.AccountCurrency, Product));
            ADODB.Recordset rs = null;
            object o1=Type.Missing;
            int idRpt = 0;
            
            // ADODB binds the ? placeholders by position, so the Append calls below must stay in
            // the same order as the placeholders.
            p_oCmd.CommandText = "SELECT IDRPT FROM DTSACCTRPT_REPORT WHERE IBANACCOUNTID = ? AND CREATIONDATETIME = ? AND ACCOUNTCURRENCY = ? AND VPNAME = ?";

            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("IBANACCOUNTID", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 34, p_oRpt.IBANAccountId));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("CREATIONDATETIME", ADODB.DataTypeEnum.adDate, ADODB.ParameterDirectionEnum.adParamInput, 0, p_oRpt.CreationDateTime));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("ACCOUNTCURRENCY", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 3, p_oRpt.AccountCurrency));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, Product));

            // The record count returned through o1 is not used; only the recordset matters.
            rs = p_oCmd.Execute(out o1, Type.Missing, -1);
            
            // Parameters are deleted from the last index down so the remaining indexes stay valid.
            // This empties the shared command, so the next query's Append calls do not follow
            // these four stale parameters.
            for (int i = p_oCmd.Parameters.Count - 1; i >= 0; i--) p_oCmd.Parameters.Delete(i);

            // A single row is enough to count as a duplicate; its IDRPT is read only for the debug
            // message.
            if (!rs.EOF) {
                idRpt = (int)rs["IDRPT"];
                if (Debug) Console.WriteLine(string.Format("Import Error 4 (The following IdRpt was found [{0}]", idRpt));
                throw new Exception("IMPORT_ERROR_4");
            }

            rs.Close();
            rs = null;
        }

        /// <summary>
        /// Throws IMPORT_ERROR_1 when a statement already exists for the same IBAN, currency and
        /// Product, with an opening balance on the same calendar day.
        /// </summary>
        private void m_ErrorRdc(ref ADODB.Command p_oCmd, Statement p_oStmt)
        {
            if (Debug) Console.WriteLine(string.Format("Mode error For (IBANACCOUNTID, OPENINGBALANCEDATETIME, ACCOUNTCURRENCY, PRODUCT) ({0},{1},{2},{3})", p_oStmt.IBANAccountId, p_oStmt.OpeningBalanceDateTime, p_oStmt.AccountCurrency, Product));
            ADODB.Recordset rs = null;
            object o1 = Type.Missing;
            int idStmt = 0;

            // Both queries drop the time part before comparing, so an incoming statement opening
            // at 08:30 matches a stored one opening at 17:00 on the same day. Only the SQL used to
            // truncate the date differs by DsnFiType.
            if (DsnFiType == 1)
                p_oCmd.CommandText = "SELECT IDSTMT FROM DTSACCTSTMT_STATEMENT WHERE IBANACCOUNTID = ? AND CAST(OPENINGBALANCEDATETIME AS DATE) = CAST(? AS DATE) AND ACCOUNTCURRENCY = ? AND VPNAME = ?";
            else  
              p_oCmd.CommandText = "SELECT IDSTMT FROM DTSACCTSTMT_STATEMENT WHERE IBANACCOUNTID = ? AND  TRUNC(OPENINGBALANCEDATETIME) = TRUNC(?) AND ACCOUNTCURRENCY = ? AND VPNAME = ?";
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("IBANACCOUNTID", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 34, p_oStmt.IBANAccountId));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("OPENINGBALANCEDATETIME", ADODB.DataTypeEnum.adDate, ADODB.ParameterDirectionEnum.adParamInput, 0, p_oStmt.OpeningBalanceDateTime));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("ACCOUNTCURRENCY", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 3, p_oStmt.AccountCurrency));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, Product));

            rs = p_oCmd.Execute(out o1, Type.Missing, -1);

            // The command is emptied again so the caller can reuse it, as in m_ErrorRpt.
            for (int i = p_oCmd.Parameters.Count - 1; i >= 0; i--) p_oCmd.Parameters.Delete(i);

            if (!rs.EOF) {
                idStmt = (int)rs["IDSTMT"];
                if (Debug) Console.WriteLine(string.Format("Import Error 1 (The following IdStmt was found [{0}]", idStmt));
                throw new Exception("IMPORT_ERROR_1");
            }

            rs.Close();
            rs = null;
        }

        #endregion
            
        
        /// <summary>
        /// Accepts STMTTYPE values "1", "2", "3" and "5"; any other value, including "4", throws. A
        /// missing key makes the Hashtable return null, so ToString fails before any comparison is
        /// made.
        /// </summary>
        public void RunJsonToDatabase(Hashtable p_hashParams, string p_strReportFile)
        {

            if (string.Compare(p_hashParams["STMTTYPE"].ToString(), "1") == 0)
            {
                m_RunJsonToDatabaseRdc(p_hashParams, p_strReportFile);                
            }
            else if (string.Compare(p_hashParams["STMTTYPE"].ToString(), "2") == 0)
            {
                m_RunJsonToDatabaseIntraday(p_hashParams, p_strReportFile);
            }
            else if (string.Compare(p_hashParams["STMTTYPE"].ToString(), "3") == 0)
            {
                m_RunJsonToDatabaseNtf(p_hashParams, p_strReportFile);
            }  
            else if (string.Compare(p_hashParams["STMTTYPE"].ToString(), "5") == 0)
            {
                m_RunJsonToDatabaseSts(p_hashParams, p_strReportFile);
            }  
            else
                throw new Exception("RunJsonToDatabase error : Type [" + p_hashParams["STMTTYPE"].ToString() + "] not implemented");

        }
    }
}

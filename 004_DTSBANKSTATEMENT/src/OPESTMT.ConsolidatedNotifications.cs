/*
 * Returns one page of consolidated notifications and, on request, their total count, from an ADODB
 * connection opened with the logged user's connection string. The caller's filter values are built
 * straight into the SQL text, with single quotes doubled. The query covers only groups that are
 * public or owned by the user. It keeps the latest creation date for each group and origin and
 * sums the figures of the accounts in that group. Each row is turned into an object by
 * m_FillOperationConsolidatedNotification, with currency names in the user's language.
 */
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using UMAPILib;
namespace DTSBANKSTATEMENT
{
    public partial class OPESTMT
    {
        public List<OperationConsolidatedNotification> OperationConsolidatedNotificationsList(
          UMAPIUser p_oLoggedUser,
          OPESTMT.sqlparamsnotif p_oParams,
          ref int p_iCount)
        {
            List<OperationConsolidatedNotification> consolidatedNotificationList = new List<OperationConsolidatedNotification>();
            ADODB.Connection connection1 = new ADODB.Connection();
            ADODB.Command command1 = new ADODB.Command();
            ADODB.Recordset recordset1 = new ADODB.Recordset();
            try
            {
                DORTAREN.SERVEROBRLib.Currency currency = new DORTAREN.SERVEROBRLib.Currency();
                // Maps user language "0C" to LCID 1036 and "0A" to 1034; any other value, null
                // included, gets 1033. The list is handed to every row fill so the currency lookup
                // runs once per call.
                List<DORTAREN.SERVEROBRLib.Ccy> ccyList = currency.GetCcyList(p_oLoggedUser.Lang == "0C" ? 1036 : (p_oLoggedUser.Lang == "0A" ? 1034 : 1033));
                string str1 = "";
                // The group and origin conditions use the LST alias, so str1 is applied only where
                // the outer query names the grouped result LST.
                if (p_oParams.filter.groups != null)
                {
                    str1 += string.Format(" AND LST.GRPNAME IN ({0})", (object)string.Join(",", ((IEnumerable<string>)((IEnumerable<string>)p_oParams.filter.groups).Select<string, string>((Func<string, string>)(g => string.Format("N'{0}'", (object)g.Replace("'", "''")))))));
                }
                if (p_oParams.filter.origin != null)
                {
                    str1 += string.Format(" AND LST.ORIGIN = N'{0}'", (object)p_oParams.filter.origin.Replace("'", "''"));
                }
                connection1.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
                command1.ActiveConnection = connection1;
                bool oracleConnection = p_oLoggedUser.IsOracleConnection();
                string strUserCode = Convert.ToString((object)p_oLoggedUser.Code).Replace("'", "''");
                // Builds notification rows (m_GetNotificationSQL) joined to the visible groups. An
                // account belongs to a group by payment point name (subtype 0), by bank label via
                // its agency (subtype 1) or by account number (subtype 2). Rows are grouped by
                // group, origin and creation date. ACCOUNTCURRENCY comes out NULL when the grouped
                // accounts have different currencies. Account, bank and description filters are
                // appended only when they are non-null.
                string str3 = string.Format("SELECT GRPNAME, ORIGIN, CASE WHEN MIN(ACCOUNTCURRENCY) <> MAX(ACCOUNTCURRENCY) THEN NULL ELSE MIN(ACCOUNTCURRENCY) END AS ACCOUNTCURRENCY, COUNT(*) AS NBACCOUNTS, CREATIONDATE, SUM(SUMOFDEBITENTRIES) AS SUMOFDEBITENTRIES, SUM(SUMOFCREDITENTRIES) AS SUMOFCREDITENTRIES, SUM(NBOPE) AS NBOPE, SUM(CORRDOM) AS CORRDOM FROM ({0} " + string.Format(") T, DTSGROUP WHERE (DTSGROUP.GRPPUBLIC <> 0 OR DTSGROUP.GRPOWNER = N'{0}') AND T.LOCALACCOUNTID IN (SELECT COMPTE FROM DTSPAYCPTE WHERE VPNAME IN (SELECT CAST(TVARCHAR AS NCHAR(128)) FROM DTSGROUP_ELEMT WHERE DTSGROUP_ELEMT.GRPNAME = DTSGROUP.GRPNAME AND DTSGROUP.GRPTYPE = 0 AND DTSGROUP.GRPSUBTYPE = 0) UNION ALL SELECT COMPTE FROM DTSPAYCPTE, DTSPAYAGENCE WHERE DTSPAYCPTE.CODEAGENCE = DTSPAYAGENCE.CODEAGENCE AND LIBBANK IN (SELECT TVARCHAR FROM DTSGROUP_ELEMT WHERE DTSGROUP_ELEMT.GRPNAME = DTSGROUP.GRPNAME AND DTSGROUP.GRPTYPE = 0 AND DTSGROUP.GRPSUBTYPE = 1) UNION ALL SELECT COMPTE FROM DTSPAYCPTE WHERE COMPTE IN (SELECT CAST(TVARCHAR AS NCHAR(50)) FROM DTSGROUP_ELEMT WHERE DTSGROUP_ELEMT.GRPNAME = DTSGROUP.GRPNAME AND DTSGROUP.GRPTYPE = 0 AND DTSGROUP.GRPSUBTYPE = 2))", (object)strUserCode) + (p_oParams.filter.account == null ? "" : string.Format(" AND LOCALACCOUNTID LIKE N'%{0}%'", (object)p_oParams.filter.account.Replace("'", "''"))) + (p_oParams.filter.banks == null ? "" : string.Format(" AND LIBBANK IN ({0})", (object)string.Join(",", ((IEnumerable<string>)((IEnumerable<string>)p_oParams.filter.banks).Select<string, string>((Func<string, string>)(b => string.Format("N'{0}'", (object)b.Replace("'", "''")))))))) + (p_oParams.filter.description == null ? "" : string.Format(" AND LIBBANK IN (SELECT LIBBANK FROM DTSPAYAGENCE WHERE ({0} = LIBBANK) LIKE N'%{1}%')", (object)this.m_strBankDesc, (object)p_oParams.filter.description.Replace("'", "''"))) + " GROUP BY GRPNAME, ORIGIN, CREATIONDATE", (object)m_GetNotificationSQL(true, p_oParams.filter.type, p_oParams.filter.withpendingstatus, p_oParams.filter.withinfostatus, oracleConnection), (object)str1);
                // Keeps, for each group and origin, only the rows at the latest CREATIONDATE.
                // NBTYPE counts distinct BTCINTERNE values other than '_NO_MVT_SAGE_' in entries
                // of notifications with that date and origin on visible accounts, filtered by
                // status. The result is aliased LST, rows with a null group are dropped, and str1
                // is added.
                string p_strLastNotificationSql = string.Format("(SELECT LST2.*, " + string.Format("(SELECT COUNT(*) FROM (SELECT BTCINTERNE FROM DTSACCTNTF_ENTRY E2, DTSACCTNTF_NOTIFICATION T2, DTSGROUP WHERE E2.IDNTF = T2.IDNTF AND " + m_CastTimeStampFieldToSQLDate("T2.CREATIONDATETIME", oracleConnection) + " = LST2.CREATIONDATE AND T2.VPNAME = LST2.ORIGIN AND (DTSGROUP.GRPPUBLIC <> 0 OR DTSGROUP.GRPOWNER = N'{0}') AND T2.LOCALACCOUNTID IN (SELECT COMPTE FROM DTSPAYCPTE WHERE VPNAME IN (SELECT CAST(TVARCHAR AS NCHAR(128)) FROM DTSGROUP_ELEMT WHERE DTSGROUP_ELEMT.GRPNAME = DTSGROUP.GRPNAME AND DTSGROUP.GRPTYPE = 0 AND DTSGROUP.GRPSUBTYPE = 0) UNION ALL SELECT COMPTE FROM DTSPAYCPTE, DTSPAYAGENCE WHERE DTSPAYCPTE.CODEAGENCE = DTSPAYAGENCE.CODEAGENCE AND LIBBANK IN (SELECT TVARCHAR FROM DTSGROUP_ELEMT WHERE DTSGROUP_ELEMT.GRPNAME = DTSGROUP.GRPNAME AND DTSGROUP.GRPTYPE = 0 AND DTSGROUP.GRPSUBTYPE = 1) UNION ALL SELECT COMPTE FROM DTSPAYCPTE WHERE COMPTE IN (SELECT CAST(TVARCHAR AS NCHAR(50)) FROM DTSGROUP_ELEMT WHERE DTSGROUP_ELEMT.GRPNAME = DTSGROUP.GRPNAME AND DTSGROUP.GRPTYPE = 0 AND DTSGROUP.GRPSUBTYPE = 2)) AND E2.BTCINTERNE <> N'_NO_MVT_SAGE_' {1} GROUP BY BTCINTERNE) NBTYPE) AS NBTYPE ", (object)strUserCode, (object)m_GetStatusSQL("E2", p_oParams.filter.withpendingstatus, p_oParams.filter.withinfostatus)) + " FROM ({0}) LST2 WHERE LST2.CREATIONDATE = (SELECT MAX(CREATIONDATE) FROM ({0}) LST3 WHERE LST3.GRPNAME = LST2.GRPNAME AND LST3.ORIGIN = LST2.ORIGIN)) LST WHERE GRPNAME IS NOT NULL {1}", new object[2]
                {
            (object) str3,
            (object) str1
                });
                // Pages through a ROW_NUMBER ordering, with bounds counted from 1. For example
                // currentPage 3 and pageSize 20 give rows 41 to 60. A currentPage of 0 or less
                // gives bounds that match no row.
                command1.CommandText = string.Format("SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY {0}) SQLROWNUM, LST.* FROM {1}) TAB WHERE TAB.SQLROWNUM BETWEEN {2} AND {3}", new object[4]
                {
            (object) m_GetConsolidatedNotificationSortedOrder(p_oParams.sortedColumn, p_oParams.sortOrder),
            (object) p_strLastNotificationSql,
            (object) ((p_oParams.currentPage - 1) * p_oParams.pageSize + 1),
            (object) (p_oParams.currentPage * p_oParams.pageSize)
                });
                object RecordsAffected1;
                // Type.Missing fills the optional Parameters argument, so the command runs without
                // parameters.
                object parameters = Type.Missing;
                for (recordset1 = command1.Execute(out RecordsAffected1, ref parameters, -1); !recordset1.EOF; recordset1.MoveNext())
                {
                    OperationConsolidatedNotification consolidatedNotification = new OperationConsolidatedNotification();
                    m_FillOperationConsolidatedNotification(consolidatedNotification, recordset1, p_oLoggedUser.GetUserLanguageCulture(), ccyList);
                    consolidatedNotificationList.Add(consolidatedNotification);
                }
                recordset1.Close();
                command1 = (ADODB.Command)null;
                // The count runs on the same unpaged source, so it gives the total across all
                // pages. If bGetCount is false or no row comes back, p_iCount keeps the caller's
                // value.
                if (p_oParams.bGetCount)
                {
                    ADODB.Command command2 = new ADODB.Command();
                    command2.ActiveConnection = connection1;
                    command2.CommandText = string.Format("SELECT COUNT(*) FROM {0}", (object)p_strLastNotificationSql);
                    parameters = Type.Missing;
                    recordset1 = command2.Execute(out RecordsAffected1, ref parameters, -1);
                    if (!recordset1.EOF)
                        p_iCount = Convert.ToInt32(recordset1.Fields[(object)0].Value);
                }
                connection1.Close();
                // Clearing the reference after closing stops the catch block from closing the
                // connection a second time.
                connection1 = (ADODB.Connection)null;
            }
            catch (Exception ex)
            {
                // Closes the connection only when it is still open, then rethrows so the caller
                // sees the failure. The list is never returned on error.
                if (connection1 != null && connection1.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    connection1.Close();
                throw ex;
            }
            return consolidatedNotificationList;
        }
    }
}

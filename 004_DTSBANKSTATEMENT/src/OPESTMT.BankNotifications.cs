using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ADODB;
using DORTAREN.SERVEROBRLib;
using UMAPILib;

namespace DTSBANKSTATEMENT
{
    public partial class OPESTMT
    {
        /// <summary>
        /// Notification totals per bank, origin and account currency on the last day each of them
        /// received notifications; same filters and rights as the consolidated list.
        /// </summary>
        public List<OperationBankNotification> OperationBankNotificationsList(UMAPIUser p_oLoggedUser, sqlparamsnotif p_oParams, ref int p_iCount)
        {
            List<OperationBankNotification> l_lstNotifications = new List<OperationBankNotification>();
            bool l_bOracle = p_oLoggedUser.IsOracleConnection();
            string l_strFilter = "";
            if (p_oParams.filter.origin != null)
                l_strFilter += string.Format(" AND LST.ORIGIN = N'{0}'", p_oParams.filter.origin.Replace("'", "''"));
            string l_strBanks = "SELECT LIBBANK, ORIGIN, ACCOUNTCURRENCY, COUNT(*) AS NBACCOUNTS, CREATIONDATE, SUM(SUMOFDEBITENTRIES) AS SUMOFDEBITENTRIES, SUM(SUMOFCREDITENTRIES) AS SUMOFCREDITENTRIES, SUM(NBOPE) AS NBOPE, SUM(CORRDOM) AS CORRDOM " +
                "FROM (" + m_GetNotificationSQL(true, p_oParams.filter.type, p_oParams.filter.withpendingstatus, p_oParams.filter.withinfostatus, l_bOracle) + ") T WHERE LOCALACCOUNTID IS NOT NULL" +
                (p_oParams.filter.account == null ? "" : string.Format(p_oParams.filter.bMatchExactAccount ? " AND LOCALACCOUNTID = N'{0}'" : " AND LOCALACCOUNTID LIKE N'%{0}%'", p_oParams.filter.account.Replace("'", "''"))) +
                (p_oParams.filter.accountcurr == null ? "" : string.Format(" AND ACCOUNTCURRENCY = N'{0}'", p_oParams.filter.accountcurr.Replace("'", "''"))) +
                (p_oParams.filter.banks == null ? "" : string.Format(" AND LIBBANK IN ({0})", string.Join(",", p_oParams.filter.banks.Select(b => string.Format("N'{0}'", b.Replace("'", "''")))))) +
                (p_oParams.filter.description == null ? "" : string.Format(" AND LIBBANK IN (SELECT LIBBANK FROM DTSPAYAGENCE WHERE ({0} = LIBBANK) LIKE N'%{1}%')", m_strBankDesc, p_oParams.filter.description.Replace("'", "''"))) +
                " GROUP BY LIBBANK, ORIGIN, ACCOUNTCURRENCY, CREATIONDATE";
            // NBTYPE counts the distinct entry types of the bank's accounts that day.
            string l_strTable = string.Format("(SELECT LST2.*, ({0} = LST2.LIBBANK) AS BANKDESC, (SELECT COUNT(*) FROM (SELECT BTCINTERNE FROM DTSACCTNTF_ENTRY E2, DTSACCTNTF_NOTIFICATION T2, DTSPAYCPTE C2, DTSPAYAGENCE A2 " +
                "WHERE E2.IDNTF = T2.IDNTF AND {1} = LST2.CREATIONDATE AND T2.VPNAME = LST2.ORIGIN AND T2.LOCALACCOUNTID = C2.COMPTE AND C2.CODEAGENCE = A2.CODEAGENCE AND A2.LIBBANK = LST2.LIBBANK " +
                "AND T2.ACCOUNTCURRENCY = LST2.ACCOUNTCURRENCY AND E2.BTCINTERNE <> N'_NO_MVT_SAGE_' {2} GROUP BY BTCINTERNE) NBTYPE) AS NBTYPE " +
                "FROM ({3}) LST2 WHERE LST2.CREATIONDATE = (SELECT MAX(CREATIONDATE) FROM ({3}) LST3 WHERE LST3.LIBBANK = LST2.LIBBANK AND LST3.ORIGIN = LST2.ORIGIN AND LST3.ACCOUNTCURRENCY = LST2.ACCOUNTCURRENCY)) LST WHERE LIBBANK IS NOT NULL {4}",
                m_strBankDesc, m_CastTimeStampFieldToSQLDate("T2.CREATIONDATETIME", l_bOracle), m_GetStatusSQL("E2", p_oParams.filter.withpendingstatus, p_oParams.filter.withinfostatus), l_strBanks, l_strFilter);
            string l_strSql = string.Format("SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY {0}) SQLROWNUM, LST.* FROM {1}) TAB WHERE TAB.SQLROWNUM BETWEEN {2} AND {3}",
                m_GetBankNotificationSortedOrder(p_oParams.sortedColumn ?? "", p_oParams.sortOrder), l_strTable, (p_oParams.currentPage - 1) * p_oParams.pageSize + 1, p_oParams.currentPage * p_oParams.pageSize);
            m_RunNotificationQuery(p_oLoggedUser, l_strSql, p_oParams.bGetCount ? l_strTable : null, ref p_iCount,
                (l_oRs, l_lstCcy) => { OperationBankNotification l_oNtf = new OperationBankNotification(); m_FillOperationBankNotification(l_oNtf, l_oRs, p_oLoggedUser.GetUserLanguageCulture(), l_lstCcy); l_lstNotifications.Add(l_oNtf); });
            return l_lstNotifications;
        }

        /// <summary>
        /// Day-by-day totals of one bank's notifications for one origin and account currency,
        /// newest first; searchdatefrom is inclusive and searchdateto exclusive.
        /// </summary>
        public List<OperationBankNotificationHisto> OperationBankNotificationsHisto(UMAPIUser p_oLoggedUser, sqlparamsnotif p_oParams, ref int p_iCount)
        {
            List<OperationBankNotificationHisto> l_lstHisto = new List<OperationBankNotificationHisto>();
            string l_strAccounts = string.Format("LOCALACCOUNTID IN (SELECT COMPTE FROM DTSPAYCPTE, DTSPAYAGENCE WHERE DTSPAYCPTE.CODEAGENCE = DTSPAYAGENCE.CODEAGENCE AND LIBBANK = N'{0}')", (p_oParams.filter.bank ?? "").Replace("'", "''"));
            string l_strTable = m_GetHistoByDateSQL(p_oLoggedUser, p_oParams, l_strAccounts, string.Format(" AND ACCOUNTCURRENCY = N'{0}'", (p_oParams.filter.accountcurr ?? "").Replace("'", "''")));
            m_RunNotificationQuery(p_oLoggedUser, m_GetHistoPageSQL(l_strTable, p_oParams), p_oParams.bGetCount ? l_strTable : null, ref p_iCount,
                (l_oRs, l_lstCcy) =>
                {
                    OperationConsolidatedNotificationHisto l_oLine = new OperationConsolidatedNotificationHisto();
                    m_FillOperationConsolidatedNotificationHisto(l_oLine, l_oRs, p_oLoggedUser.GetUserLanguageCulture(), l_lstCcy);
                    l_lstHisto.Add(new OperationBankNotificationHisto { creationdate = l_oLine.creationdate, nbaccounts = l_oLine.nbaccounts, nbtype = l_oLine.nbtype, totdebit = l_oLine.totdebit, totcredit = l_oLine.totcredit, nbope = l_oLine.nbope, corrdom = l_oLine.corrdom });
                });
            return l_lstHisto;
        }

        /// <summary>
        /// Day-by-day totals of the accounts of one group for one origin, newest first. Totals are
        /// formatted only when every account of the day shares one currency.
        /// </summary>
        public List<OperationConsolidatedNotificationHisto> OperationConsolidatedNotificationsHisto(UMAPIUser p_oLoggedUser, sqlparamsnotif p_oParams, ref int p_iCount)
        {
            List<OperationConsolidatedNotificationHisto> l_lstHisto = new List<OperationConsolidatedNotificationHisto>();
            string l_strGroup = string.Format("N'{0}'", (p_oParams.filter.group ?? "").Replace("'", "''"));
            string l_strAccounts = string.Format("LOCALACCOUNTID IN (SELECT COMPTE FROM DTSPAYCPTE WHERE VPNAME IN (SELECT CAST(TVARCHAR AS NCHAR(128)) FROM DTSGROUP_ELEMT E, DTSGROUP G WHERE E.GRPNAME = G.GRPNAME AND G.GRPTYPE = 0 AND G.GRPSUBTYPE = 0 AND E.GRPNAME = {0}) " +
                "UNION ALL SELECT COMPTE FROM DTSPAYCPTE, DTSPAYAGENCE WHERE DTSPAYCPTE.CODEAGENCE = DTSPAYAGENCE.CODEAGENCE AND LIBBANK IN (SELECT TVARCHAR FROM DTSGROUP_ELEMT E, DTSGROUP G WHERE E.GRPNAME = G.GRPNAME AND G.GRPTYPE = 0 AND G.GRPSUBTYPE = 1 AND E.GRPNAME = {0}) " +
                "UNION ALL SELECT COMPTE FROM DTSPAYCPTE WHERE COMPTE IN (SELECT CAST(TVARCHAR AS NCHAR(50)) FROM DTSGROUP_ELEMT E, DTSGROUP G WHERE E.GRPNAME = G.GRPNAME AND G.GRPTYPE = 0 AND G.GRPSUBTYPE = 2 AND E.GRPNAME = {0}))", l_strGroup);
            string l_strTable = m_GetHistoByDateSQL(p_oLoggedUser, p_oParams, l_strAccounts, "");
            m_RunNotificationQuery(p_oLoggedUser, m_GetHistoPageSQL(l_strTable, p_oParams), p_oParams.bGetCount ? l_strTable : null, ref p_iCount,
                (l_oRs, l_lstCcy) => { OperationConsolidatedNotificationHisto l_oLine = new OperationConsolidatedNotificationHisto(); m_FillOperationConsolidatedNotificationHisto(l_oLine, l_oRs, p_oLoggedUser.GetUserLanguageCulture(), l_lstCcy); l_lstHisto.Add(l_oLine); });
            return l_lstHisto;
        }

        // Groups the per-notification history of the selected accounts by creation day.
        private string m_GetHistoByDateSQL(UMAPIUser p_oLoggedUser, sqlparamsnotif p_oParams, string p_strAccounts, string p_strWhere)
        {
            bool l_bOracle = p_oLoggedUser.IsOracleConnection();
            string l_strWhere = string.Format(" AND ORIGIN = N'{0}' AND {1}{2}", (p_oParams.filter.origin ?? "").Replace("'", "''"), p_strAccounts, p_strWhere);
            if (p_oParams.filter.searchdatefrom != null)
                l_strWhere += " AND CREATIONDATE >= " + Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.searchdatefrom, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup);
            if (p_oParams.filter.searchdateto != null)
                l_strWhere += " AND CREATIONDATE < " + Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.searchdateto, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup);
            return string.Format("(SELECT CREATIONDATE, CASE WHEN MIN(ACCOUNTCURRENCY) <> MAX(ACCOUNTCURRENCY) THEN NULL ELSE MIN(ACCOUNTCURRENCY) END AS ACCOUNTCURRENCY, COUNT(*) AS NBACCOUNTS, " +
                "SUM(NBTYPE) AS NBTYPE, SUM(TOTDEB) AS TOTDEB, SUM(TOTCRED) AS TOTCRED, SUM(NBOPE) AS NBOPE, SUM(CORRDOM) AS CORRDOM FROM ({0}) H WHERE LOCALACCOUNTID IS NOT NULL {1} GROUP BY CREATIONDATE) T",
                m_GetHistoSQL(false, p_oParams.filter.withpendingstatus, p_oParams.filter.withinfostatus, l_bOracle), l_strWhere);
        }

        private static string m_GetHistoPageSQL(string p_strTable, sqlparamsnotif p_oParams)
        {
            return string.Format("SELECT * FROM (SELECT ROW_NUMBER() OVER (ORDER BY CREATIONDATE DESC) SQLROWNUM, T.* FROM {0}) TAB WHERE TAB.SQLROWNUM BETWEEN {1} AND {2}",
                p_strTable, (p_oParams.currentPage - 1) * p_oParams.pageSize + 1, p_oParams.currentPage * p_oParams.pageSize);
        }

        // Runs one page query, hands each row to p_oFill and, when p_strCountTable is given, sets
        // p_iCount from a count over it. The connection is closed on every path.
        private static void m_RunNotificationQuery(UMAPIUser p_oLoggedUser, string p_strSql, string p_strCountTable, ref int p_iCount, Action<Recordset, List<Ccy>> p_oFill)
        {
            Connection l_oConn = new Connection();
            try
            {
                List<Ccy> l_lstCcy = new Currency().GetCcyList(p_oLoggedUser.Lang == "0C" ? 1036 : p_oLoggedUser.Lang == "0A" ? 1034 : 1033);
                l_oConn.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
                Command l_oCmd = new Command();
                l_oCmd.ActiveConnection = l_oConn;
                l_oCmd.CommandText = p_strSql;
                object l_oRecordsAffected;
                Recordset l_oRs = l_oCmd.Execute(out l_oRecordsAffected, Type.Missing, -1);
                for (; !l_oRs.EOF; l_oRs.MoveNext())
                    p_oFill(l_oRs, l_lstCcy);
                l_oRs.Close();
                if (p_strCountTable != null)
                {
                    l_oCmd = new Command();
                    l_oCmd.ActiveConnection = l_oConn;
                    l_oCmd.CommandText = "SELECT COUNT(*) FROM " + p_strCountTable;
                    l_oRs = l_oCmd.Execute(out l_oRecordsAffected, Type.Missing, -1);
                    if (!l_oRs.EOF)
                        p_iCount = Convert.ToInt32(l_oRs.Fields[0].Value);
                }
                l_oConn.Close();
                l_oConn = null;
            }
            catch (Exception e)
            {
                if (l_oConn != null && l_oConn.State == (int)ObjectStateEnum.adStateOpen)
                    l_oConn.Close();
                throw e;
            }
        }
    }
}

/*
 * Reads one page of account balances through ADODB and turns each row into an AccountBalance, and
 * can also count every matching row. Non-null filter values become extra WHERE conditions on a
 * balance subquery built for the selected date and the day before it. ROW_NUMBER over the
 * requested sort cuts out the page, and the count query reuses the same filtered subquery. One
 * connection serves both queries and is closed at the end, or on failure before the exception is
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using ADODB;
using UMAPILib;
using System.Security.Cryptography;
using System.Globalization;
using System.Web.Configuration;

namespace DTSBANKSTATEMENT
{
    public partial class ACCTSTMT
    {
        #region "Misc"
        
        public List<AccountBalance> AccountBalancesList(UMAPILib.UMAPIUser p_oLoggedUser, sqlparamsbal p_oParams, ref int p_iCount, bool p_bOpeDate, bool p_bUseIntradays)
        {
            List<AccountBalance> accountsBalance = new List<AccountBalance>();
            ADODB.Connection oConn = new Connection();
            ADODB.Command oCmd = new Command();
            ADODB.Recordset oRs = new Recordset();
            DORTAREN.SERVEROBRLib.Currency oCcy = new DORTAREN.SERVEROBRLib.Currency();
            // The user's language code picks the locale for the currency list: "0C" gives 1036,
            // "0A" gives 1034, and anything else gives 1033. The list is then passed to the fill
            // of every row.
            var ccyList = oCcy.GetCcyList(p_oLoggedUser.Lang == "0C" ? 1036 : p_oLoggedUser.Lang == "0A" ? 1034: 1033);
            bool bIsOracle = p_oLoggedUser.IsOracleConnection();

            try
            {
                // szWhere starts empty, and each non-null filter adds a clause that begins with
                // AND. These clauses follow the fixed LOCALACCOUNTID IS NOT NULL condition built
                // later. Single quotes in the values are doubled so each value stays inside its
                // N'' literal.
                string szWhere = ""; string szDateopePrec = ""; string szDateOpeSel = ""; DateTime dDateOpeSel;
                object oMissing;

                if (p_oParams.filter.origin != null)
                    szWhere += string.Format(" AND ORIGIN = N'{0}'", p_oParams.filter.origin.Replace("'", "''"));
                if (p_oParams.filter.entities != null)
                    szWhere += string.Format(" AND ENTITY IN ({0})", string.Join(",", p_oParams.filter.entities.Select(e => string.Format("N'{0}'", e.Replace("'", "''"))).ToArray()));
                if (p_oParams.filter.banks != null)
                    szWhere += string.Format(" AND LIBBANK IN ({0})", string.Join(",", p_oParams.filter.banks.Select(b => string.Format("N'{0}'", b.Replace("'", "''"))).ToArray()));
                // Group members match accounts in three ways, by group subtype. Subtype 0 matches
                // by VPNAME, subtype 1 matches by bank label through the agency join, and subtype
                // 2 matches the account number directly. The same quoted group list fills all
                // three IN lists.
                if (p_oParams.filter.groups != null)
                    szWhere += string.Format(" AND LOCALACCOUNTID IN (SELECT COMPTE FROM DTSPAYCPTE WHERE VPNAME IN " +
                        "(SELECT CAST(TVARCHAR AS NCHAR(128)) FROM DTSGROUP_ELEMT E, DTSGROUP G WHERE E.GRPNAME = G.GRPNAME AND G.GRPTYPE = 0 AND G.GRPSUBTYPE = 0 AND E.GRPNAME IN ({0}))" +
                        " UNION ALL SELECT COMPTE FROM DTSPAYCPTE, DTSPAYAGENCE WHERE DTSPAYCPTE.CODEAGENCE = DTSPAYAGENCE.CODEAGENCE AND LIBBANK IN " +
                        "(SELECT TVARCHAR FROM DTSGROUP_ELEMT E, DTSGROUP G WHERE E.GRPNAME = G.GRPNAME AND G.GRPTYPE = 0 AND G.GRPSUBTYPE = 1 AND E.GRPNAME IN ({0}))" +
                        " UNION ALL SELECT COMPTE FROM DTSPAYCPTE WHERE COMPTE IN " +
                        "(SELECT CAST(TVARCHAR AS NCHAR(50)) FROM DTSGROUP_ELEMT E, DTSGROUP G WHERE E.GRPNAME = G.GRPNAME AND G.GRPTYPE = 0 AND G.GRPSUBTYPE = 2 AND E.GRPNAME IN ({0})))",
                        string.Join(",", p_oParams.filter.groups.Select(g => string.Format("N'{0}'", g.Replace("'", "''"))).ToArray()));
                // bMatchExactAccount chooses between an equality test and a contains match with
                // wildcards on both sides.
                if (p_oParams.filter.account != null)
                    szWhere += string.Format(p_oParams.filter.bMatchExactAccount ? " AND LOCALACCOUNTID = N'{0}'" : " AND LOCALACCOUNTID LIKE N'%{0}%'", p_oParams.filter.account.Replace("'", "''"));
                if (p_oParams.filter.accountcurr != null)
                    szWhere += string.Format(" AND ACCOUNTCURRENCY = N'{0}'", p_oParams.filter.accountcurr.Replace("'", "''"));
                if (p_oParams.filter.description != null)
                    szWhere += string.Format(" AND ACCOUNTDESC LIKE N'%{0}%'", p_oParams.filter.description.Replace("'", "''"));
                // With no end date, the selected date is yesterday relative to now. Otherwise the
                // text must be exactly yyyy-MM-dd, or ParseExact throws and the catch below
                // rethrows it.
                dDateOpeSel = p_oParams.filter.searchdateto == null ? DateTime.Now.AddDays(-1) : DateTime.ParseExact(p_oParams.filter.searchdateto, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                szDateOpeSel = m_CastDateTimeToSQLDate(dDateOpeSel, bIsOracle);
                // The balance queries also receive the day before the selected date as a second
                // bound.
                szDateopePrec = m_CastDateTimeToSQLDate(dDateOpeSel.AddDays(-1), bIsOracle);
                // "0" keeps only negative closing balances, and any other value keeps zero or
                // positive ones.
                if (p_oParams.filter.creditindicator != null)
                    szWhere += string.Format(" AND CALC_CLOSINGBALANCEAMOUNT {0} 0", p_oParams.filter.creditindicator == "0" ? "<" : ">=");

                oConn.Open(p_oLoggedUser.ActiveConnection, "", "", (int)ConnectOptionEnum.adConnectUnspecified);
                oCmd.ActiveConnection = oConn;
                // p_bOpeDate chooses between the operation-date and value-date query builders.
                // Their result is wrapped as derived table T so the filter clauses can apply to
                // it.
                string szSqlBalances = string.Format("({0}) T WHERE LOCALACCOUNTID IS NOT NULL {1}", p_bOpeDate ? m_GetBalanceSQL(szDateopePrec, szDateOpeSel, false, bIsOracle, p_bUseIntradays) : m_GetBalanceValueSQL(szDateopePrec, szDateOpeSel, false, bIsOracle, p_bUseIntradays), szWhere);
                // Rows are numbered from 1, so the page bounds assume currentPage starts at 1. For
                // example, page 3 with size 20 selects rows 41 to 60.
                oCmd.CommandText = string.Format("SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY {0}) SQLROWNUM, T.* FROM {1}) TAB WHERE TAB.SQLROWNUM BETWEEN {2} AND {3}", m_GetBalanceSortedOrder(p_oParams.sortedColumn, p_oParams.sortOrder), szSqlBalances, (p_oParams.currentPage - 1) * p_oParams.pageSize + 1, p_oParams.currentPage * p_oParams.pageSize);
                oMissing = Type.Missing;
                oRs = oCmd.Execute(out _, ref oMissing, (int)CommandTypeEnum.adCmdUnspecified);
                while (!oRs.EOF)
                {
                    AccountBalance accountBalance = new AccountBalance();
                    m_FillAccountBalance(accountBalance, oRs, p_oLoggedUser.GetUserLanguageCulture(), ccyList, DateTime.MinValue, p_bOpeDate);
                    accountsBalance.Add(accountBalance);
                    oRs.MoveNext();
                }
                oRs.Close();
                oCmd = null;
                // When no count is requested, p_iCount keeps the value the caller passed in.
                if (p_oParams.bGetCount)
                {
                    oCmd = new Command();
                    oCmd.ActiveConnection = oConn;
                    oCmd.CommandText = string.Format("SELECT COUNT(*) FROM {0}", szSqlBalances);
                    oMissing = Type.Missing;
                    oRs = oCmd.Execute(out _, ref oMissing, (int)CommandTypeEnum.adCmdUnspecified);
                    if (!oRs.EOF)
                        p_iCount = (int)oRs.Fields[0].Value;
                }
                oConn.Close();
                oConn = null;
            }
            catch (Exception ex)
            {
                // Only an open connection is closed here, because the failure may have happened
                // before Open succeeded.
                if (oConn != null && oConn.State == (int)ObjectStateEnum.adStateOpen)
                    oConn.Close();
                throw ex;
            }
            // If no row matched or the page is past the end, the list is returned empty.
            return accountsBalance;
        }
        #endregion
    }
}

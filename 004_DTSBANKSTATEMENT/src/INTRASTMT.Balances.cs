/*
 * Lists intraday bank account balances for a logged-in user. m_GetBalanceSQL builds a query that
 * takes each account's latest statement closing balance and adds the intraday report entries
 * created after it. IntradayBalancesList wraps that query with the caller's filters, sort order
 * and page window, runs it over ADODB and turns each row into an IntradayBalance. Sorting goes
 * through m_GetBalanceSortedOrder, which maps screen column names to query columns and lets
 * through only identifier-shaped names and ASC or DESC. A second query counts all matching rows
 * when asked, and m_FillIntradayReport formats a report row's amounts with the currency's decimals
 * and the user's culture.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using ADODB;
using DORTAREN.SERVEROBRLib;
using UMAPILib;

namespace DTSBANKSTATEMENT
{
    public partial class INTRASTMT
    {
        #region internal variables
        #endregion

        #region private utility methods
        /// <summary>
        /// Returns the direction in upper case only when it is ASC or DESC in any letter case;
        /// anything else, null included, gives an empty string, so the ORDER BY falls back to the
        /// database's default direction.
        /// </summary>
        private static string m_GetSafeSortDirection(string p_sSortedOrder)
        {
            if (string.Equals(p_sSortedOrder, "DESC", StringComparison.OrdinalIgnoreCase))
                return "DESC";
            if (string.Equals(p_sSortedOrder, "ASC", StringComparison.OrdinalIgnoreCase))
                return "ASC";
            return "";
        }

        /// <summary>
        /// Turns a screen column name and a direction into an ORDER BY fragment, for example
        /// ("closingdate", "desc") gives "CLOSINGBALANCEDATETIME DESC". The column must not be
        /// null, since ToUpper is called on it.
        /// </summary>
        private static string m_GetBalanceSortedOrder(string p_sSortedColumn, string p_sSortedOrder)
        {
            p_sSortedOrder = m_GetSafeSortDirection(p_sSortedOrder);
            switch(p_sSortedColumn.ToUpper())
            {
                case "ACCOUNT":
                    return string.Format("LOCALACCOUNTID {0}", p_sSortedOrder);
                case "DESCRIPTION":
                    return string.Format("ACCOUNTDESC {0}", p_sSortedOrder);
                case "BANK":
                    return string.Format("LIBBANK {0}", p_sSortedOrder);
                case "ENTITY":
                    return string.Format("ENTITY {0}", p_sSortedOrder);
                case "CLOSINGAMOUNT":
                    return string.Format("CLOSINGBALANCEAMOUNT {0}", p_sSortedOrder);
                case "CLOSINGDATE":
                    return string.Format("CLOSINGBALANCEDATETIME {0}", p_sSortedOrder);
                case "NEXTCLOSINGAMOUNT":
                    return string.Format("NEXTCLOSINGBALANCEAMOUNT {0}", p_sSortedOrder);
                case "NEXTCLOSINGDATE":
                    return string.Format("NEXTCLOSINGBALANCEDATETIME {0}", p_sSortedOrder);
                default:
                    // An unknown name passes through only if it looks like a plain identifier, so
                    // ("Foo Bar", "x") becomes "LOCALACCOUNTID " with no direction.
                    if (!Regex.IsMatch(p_sSortedColumn, "^[A-Za-z_][A-Za-z0-9_]*$"))
                        p_sSortedColumn = "LOCALACCOUNTID";
                    return string.Format("{1} {0}", p_sSortedOrder, p_sSortedColumn);
            }
        }
        #endregion

        #region private SQL methods

        // Build SQL for Intraday Balances
        public string m_GetBalanceSQL(bool bForBank, bool p_bOracle)
        {
            // The inner query keeps, per account, currency and origin, only the latest statement
            // and joins report entries whose creation date is later; the join is inner, so
            // accounts without such entries return no row. A reversal flips an entry's credit
            // indicator before summing, and closing indicator 0 makes the balance negative.
            // Example: closing 1000 with indicator 0 gives -1000; a 200 credit and a reversed 50
            // credit give TOTALCREDIT 200, TOTALDEBIT 50 and NEXTCLOSINGBALANCEAMOUNT -850.
            // Placeholders {1} to {4} follow a column name, so each rights field must hold a whole
            // condition.
            return string.Format("SELECT LOCALACCOUNTID, ACCOUNTCURRENCY, "
                + (bForBank ? "N''" : "({0} = LOCALACCOUNTID) ")
                + "AS ACCOUNTDESC, ORIGIN, DTSPAYCPTE.VPNAME AS ENTITY, LIBBANK, "
                + "CLOSINGBALANCEDATETIME, CLOSINGBALANCEAMOUNT, "
                + "NEXTCLOSINGBALANCEDATETIME, CLOSINGBALANCEAMOUNT + TOTALCREDIT - TOTALDEBIT AS NEXTCLOSINGBALANCEAMOUNT, "
                + "TOTALDEBIT, TOTALCREDIT, NBDEBIT, NBCREDIT "
                + "FROM (SELECT S.LOCALACCOUNTID, S.ACCOUNTCURRENCY, S.VPNAME AS ORIGIN, S.CLOSINGBALANCEDATETIME, "
                + "S.CLOSINGBALANCEAMOUNT * CASE WHEN S.CLOSINGBALANCECREDITINDICATOR = 0 THEN -1 ELSE 1 END AS CLOSINGBALANCEAMOUNT, "
                + "MAX(R.CREATIONDATETIME) AS NEXTCLOSINGBALANCEDATETIME, "
                + "SUM(CASE WHEN CASE WHEN REVERSALINDICATOR = 1 THEN CASE WHEN CREDITINDICATOR = 1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END = 1 THEN AMOUNT ELSE 0 END) AS TOTALCREDIT, "
                + "SUM(CASE WHEN CASE WHEN REVERSALINDICATOR = 1 THEN CASE WHEN CREDITINDICATOR = 1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END = 0 THEN AMOUNT ELSE 0 END) AS TOTALDEBIT, "
                + "SUM(CASE WHEN CASE WHEN REVERSALINDICATOR = 1 THEN CASE WHEN CREDITINDICATOR = 1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END = 1 THEN 1 ELSE 0 END) AS NBCREDIT, "
                + "SUM(CASE WHEN CASE WHEN REVERSALINDICATOR = 1 THEN CASE WHEN CREDITINDICATOR = 1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END = 0 THEN 1 ELSE 0 END) AS NBDEBIT "
                // add intraday entries not reported in a statement
                + "FROM DTSACCTRPT_ENTRY E, DTSACCTRPT_REPORT R, DTSACCTSTMT_STATEMENT S "
                + "WHERE E.IDRPT = R.IDRPT AND R.LOCALACCOUNTID = S.LOCALACCOUNTID AND R.ACCOUNTCURRENCY = S.ACCOUNTCURRENCY AND R.VPNAME = S.VPNAME "
                + "AND " + m_CastTimeStampFieldToSQLDate("R.CREATIONDATETIME", p_bOracle) + " > " + m_CastTimeStampFieldToSQLDate("S.CLOSINGBALANCEDATETIME", p_bOracle) + " "
                + "AND S.CLOSINGBALANCEDATETIME = (SELECT MAX(CLOSINGBALANCEDATETIME) FROM DTSACCTSTMT_STATEMENT STMT2 WHERE STMT2.LOCALACCOUNTID = S.LOCALACCOUNTID AND STMT2.ACCOUNTCURRENCY = S.ACCOUNTCURRENCY AND STMT2.VPNAME = S.VPNAME) "
                + "GROUP BY S.LOCALACCOUNTID, S.ACCOUNTCURRENCY, S.VPNAME, S.CLOSINGBALANCEDATETIME, S.CLOSINGBALANCEAMOUNT * CASE WHEN S.CLOSINGBALANCECREDITINDICATOR = 0 THEN -1 ELSE 1 END"
                + ") INTRADAYS, DTSPAYCPTE, DTSPAYAGENCE "
                + "WHERE DTSPAYAGENCE.CODEAGENCE = DTSPAYCPTE.CODEAGENCE "
                + "AND DTSPAYCPTE.COMPTE = INTRADAYS.LOCALACCOUNTID "
                + "AND INTRADAYS.ORIGIN {1} "
                + "AND DTSPAYCPTE.VPNAME {2} "
                + "AND DTSPAYAGENCE.LIBBANK {3} "
                + "AND DTSPAYCPTE.COMPTE {4} ", m_strCpteDesc, m_strOriginRights, m_strCompanyRights, m_strBankBicRights, m_strCpteRights);
        }

        #endregion

        #region IntradayBalances methods

        // Get Intraday Balances List
        public List<IntradayBalance> IntradayBalancesList(UMAPIUser p_oLoggedUser, sqlparamsbal p_oParams, ref int p_iCount)
        {
            List<IntradayBalance> l_lstIntradayBalances = new List<IntradayBalance>();
            ADODB.Connection l_oConn = new ADODB.Connection();
            ADODB.Command l_oCmd = new ADODB.Command();
            ADODB.Recordset l_oRs = new ADODB.Recordset();

            try
            {
                Currency oDevise = new Currency();
                // The currency list is loaded for a locale id picked from the user's Lang code:
                // "0C" gives 1036, "0A" gives 1034 and any other code 1033.
                List<Ccy> l_lstCcy = oDevise.GetCcyList(p_oLoggedUser.Lang == "0C" ? 1036 : (p_oLoggedUser.Lang == "0A" ? 1034 : 1033));

                bool bOracle = p_oLoggedUser.IsOracleConnection();
                // Filter part of the query
                string l_sFilter = "";
                // Each non-null filter adds one AND clause, with single quotes doubled. The
                // clauses use the outer column names such as ORIGIN, ENTITY and ACCOUNTDESC, which
                // is possible because the balance query is wrapped as the derived table T.
                if (p_oParams.filter.origin != null)
                    l_sFilter += string.Format(" AND ORIGIN = N'{0}'", p_oParams.filter.origin.Replace("'", "''"));
                if (p_oParams.filter.entities != null)
                    l_sFilter += string.Format(" AND ENTITY IN ({0})", string.Join(",", p_oParams.filter.entities.Select(e => string.Format("N'{0}'", e.Replace("'", "''"))).ToArray()));
                if (p_oParams.filter.banks != null)
                    l_sFilter += string.Format(" AND LIBBANK IN ({0})", string.Join(",", p_oParams.filter.banks.Select(b => string.Format("N'{0}'", b.Replace("'", "''"))).ToArray()));
                // A group matches accounts three ways, by the GRPSUBTYPE of type 0 groups: subtype
                // 0 holds names checked against VPNAME, 1 holds bank labels checked against
                // LIBBANK, and 2 holds account numbers; the three results are unioned.
                if (p_oParams.filter.groups != null)
                    l_sFilter += string.Format(" AND LOCALACCOUNTID IN (SELECT COMPTE FROM DTSPAYCPTE WHERE VPNAME IN (SELECT CAST(TVARCHAR AS NCHAR(128)) FROM DTSGROUP_ELEMT E, DTSGROUP G WHERE E.GRPNAME = G.GRPNAME AND G.GRPTYPE = 0 AND G.GRPSUBTYPE = 0 AND E.GRPNAME IN ({0})) UNION ALL SELECT COMPTE FROM DTSPAYCPTE, DTSPAYAGENCE WHERE DTSPAYCPTE.CODEAGENCE = DTSPAYAGENCE.CODEAGENCE AND LIBBANK IN (SELECT TVARCHAR FROM DTSGROUP_ELEMT E, DTSGROUP G WHERE E.GRPNAME = G.GRPNAME AND G.GRPTYPE = 0 AND G.GRPSUBTYPE = 1 AND E.GRPNAME IN ({0})) UNION ALL SELECT COMPTE FROM DTSPAYCPTE WHERE COMPTE IN (SELECT CAST(TVARCHAR AS NCHAR(50)) FROM DTSGROUP_ELEMT E, DTSGROUP G WHERE E.GRPNAME = G.GRPNAME AND G.GRPTYPE = 0 AND G.GRPSUBTYPE = 2 AND E.GRPNAME IN ({0})))", string.Join(",", p_oParams.filter.groups.Select(g => string.Format("N'{0}'", g.Replace("'", "''"))).ToArray()) );
                // bMatchExactAccount selects equality; otherwise the text may appear anywhere in
                // the account id.
                if (p_oParams.filter.account != null)
                    l_sFilter += string.Format((p_oParams.filter.bMatchExactAccount) ? " AND LOCALACCOUNTID = N'{0}'" : " AND LOCALACCOUNTID LIKE N'%{0}%'", p_oParams.filter.account.Replace("'", "''"));
                if (p_oParams.filter.accountcurr != null)
                    l_sFilter += string.Format(" AND ACCOUNTCURRENCY = N'{0}'", p_oParams.filter.accountcurr.Replace("'", "''"));
                if (p_oParams.filter.description != null)
                    l_sFilter += string.Format(" AND ACCOUNTDESC LIKE N'%{0}%'", p_oParams.filter.description.Replace("'", "''"));
                // The value "0" keeps negative closing balances, and any other non-null value
                // keeps zero or positive ones.
                if (p_oParams.filter.creditindicator != null)
                    l_sFilter += string.Format(" AND CLOSINGBALANCEAMOUNT {0} 0", (p_oParams.filter.creditindicator == "0") ? "<" : ">=");

                l_oConn.Open(p_oLoggedUser.ActiveConnection);
                l_oCmd.ActiveConnection = l_oConn;

                string l_sBaseQry = string.Format(
                //SELECT INTRADAYS
                "({0}) T WHERE LOCALACCOUNTID IS NOT NULL {1}", m_GetBalanceSQL(false, bOracle), l_sFilter);

                // ROW_NUMBER numbers the rows in sort order and BETWEEN keeps one page, so page 3
                // of size 20 keeps rows 41 to 60. Pages start at 1; page 0 selects no row.
                l_oCmd.CommandText = string.Format(
                    "SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY {0}) SQLROWNUM, T.* FROM {1}) TAB WHERE TAB.SQLROWNUM BETWEEN {2} AND {3}",
                    m_GetBalanceSortedOrder(p_oParams.sortedColumn, p_oParams.sortOrder),
                    l_sBaseQry, (p_oParams.currentPage - 1) * p_oParams.pageSize + 1, p_oParams.currentPage * p_oParams.pageSize);
                l_oRs = l_oCmd.Execute(out object recordAffected);

                // Each row is mapped by m_FillIntradayBalance with the user's culture and the
                // currency list, so amounts can be formatted per currency.
                while (!l_oRs.EOF)
                {
                    IntradayBalance l_oIntradayBalance = new IntradayBalance();
                    m_FillIntradayBalance(l_oIntradayBalance, l_oRs,p_oLoggedUser.GetUserLanguageCulture(), l_lstCcy);
                    l_lstIntradayBalances.Add(l_oIntradayBalance);
                    l_oRs.MoveNext();
                }
                l_oRs.Close();
                l_oCmd = null;

                // The count reuses the same filtered base query without paging, so it gives the
                // total across all pages; p_iCount keeps its incoming value when bGetCount is
                // false or no row comes back.
                if (p_oParams.bGetCount)
                {
                    ADODB.Command l_oCountCmd = new ADODB.Command();
                    l_oCountCmd.ActiveConnection = l_oConn;
                    l_oCountCmd.CommandText = string.Format("SELECT COUNT(*) FROM {0}", l_sBaseQry);
                    l_oRs = l_oCountCmd.Execute(out recordAffected);

                    // Get query count result
                    if (!l_oRs.EOF) p_iCount = (int)l_oRs.Fields[0].Value;
                }
                l_oConn.Close();
                l_oConn = null;
            }
            catch (Exception e)
            {
                // State 1 is the ADO open state; the connection is closed before the exception is
                // rethrown.
                if (l_oConn != null && l_oConn.State == 1) l_oConn.Close();
                throw e;
            }

            return l_lstIntradayBalances;
        }
        #endregion

        #region private fill methods

        // Fill Intraday Report
        private static void m_FillIntradayReport(IntradayReport p_oIntradayReport, Recordset p_oRs, System.Globalization.CultureInfo culture, List<Ccy> l_lstCcy)
        {
            p_oIntradayReport.idrpt = (int)p_oRs["IDRPT"];
            // The "G" format gives the short date with long time in the user's culture.
            p_oIntradayReport.creadate = ((DateTime)p_oRs["CREATIONDATETIME"]).ToString("G", culture);
            // Some DBs return accountcurr as null instead of EUR
            p_oIntradayReport.accountcurr = (DBNull.Value.Equals(p_oRs["ACCOUNTCURRENCY"])) ? "EUR" : p_oRs["ACCOUNTCURRENCY"];
            // The decimal count from m_GetCurrencynbDec drives the N format, so with 2 decimals
            // 1234.5 becomes 1,234.50 in a culture using comma grouping.
            short l_iNbDec = m_GetCurrencynbDec(l_lstCcy, p_oIntradayReport.accountcurr);
            // TOTALAMOUNT is cast with no null check, so it must not be null; the debit and credit
            // totals become null when their column is null.
            p_oIntradayReport.totamount = ((decimal)p_oRs["TOTALAMOUNT"]).ToString(string.Format("N{0}", l_iNbDec), culture);
            p_oIntradayReport.totaldebit = (p_oRs["TOTALDEBIT"].Equals(DBNull.Value)) ? null : ((decimal)p_oRs["TOTALDEBIT"]).ToString(string.Format("N{0}", l_iNbDec), culture);
            p_oIntradayReport.totalcredit = (p_oRs["TOTALCREDIT"].Equals(DBNull.Value)) ? null : ((decimal)p_oRs["TOTALCREDIT"]).ToString(string.Format("N{0}", l_iNbDec), culture);
        }

        #endregion
    }
}

/*
 * Builds a paged list of intraday bank balances, one row per bank, account currency and origin,
 * from a grouped SQL query run through ADODB. IntradayBankBalancesList turns the request's filters
 * into a SQL WHERE fragment and wraps the grouped subquery in a ROW_NUMBER window for paging. It
 * maps each returned row through m_FillIntradayBankBalance and, on request, runs a second COUNT
 * query over the same subquery. m_GetBankBalanceSortedOrder turns the requested sort column and
 * order into the ORDER BY text.
 */
using ADODB;
using DORTAREN.SERVEROBRLib;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UMAPILib;

namespace DTSBANKSTATEMENT
{
    public partial class INTRASTMT
    {
        private static void m_FillIntradayBankBalance(IntradayBankBalance p_oIntradayBankBalance, ADODB.Recordset p_oRs, CultureInfo culture, List<Ccy> l_lstCcy)
        {
            // The currency is read first because its decimal count, found in the currency list,
            // sets the precision of all three amount strings.
            p_oIntradayBankBalance.accountcurr = p_oRs["ACCOUNTCURRENCY"];
            p_oIntradayBankBalance.accountcurrnbdec = m_GetCurrencynbDec(l_lstCcy, p_oIntradayBankBalance.accountcurr);
            p_oIntradayBankBalance.nbaccounts = Convert.ToInt32(p_oRs["NBACCOUNTS"]);
            p_oIntradayBankBalance.description = !((object)p_oRs["BANKDESC"] == DBNull.Value) ? ((string)p_oRs["BANKDESC"]).Trim() : "";
            p_oIntradayBankBalance.origin = ((string)p_oRs["ORIGIN"]).Trim();
            p_oIntradayBankBalance.bank = p_oRs["LIBBANK"];
            // A NULL amount shows as zero. The format is "N" plus the decimal count: with 2
            // decimals and an en-US culture, 1234.5 becomes "1,234.50".
            p_oIntradayBankBalance.closingamount = ((object)p_oRs["CLOSINGBALANCEAMOUNT"] != DBNull.Value ? (decimal)p_oRs["CLOSINGBALANCEAMOUNT"] : 0.0m).ToString(string.Format("N{0}", (object)p_oIntradayBankBalance.accountcurrnbdec), (IFormatProvider)culture);
            p_oIntradayBankBalance.nextclosingamount = ((object)p_oRs["NEXTCLOSINGBALANCEAMOUNT"] != DBNull.Value ? (decimal)p_oRs["NEXTCLOSINGBALANCEAMOUNT"] : 0.0m).ToString(string.Format("N{0}", (object)p_oIntradayBankBalance.accountcurrnbdec), (IFormatProvider)culture);
            p_oIntradayBankBalance.nextvariation = ((object)p_oRs["NEXTVARIATION"] != DBNull.Value ? (decimal)p_oRs["NEXTVARIATION"] : 0.0m).ToString(string.Format("N{0}", (object)p_oIntradayBankBalance.accountcurrnbdec), (IFormatProvider)culture);
        }

        private static string m_GetBankBalanceSortedOrder(string p_sSortedColumn, string p_sSortedOrder)
        {
            // Only "DESC", trimmed and in any case, gives DESC; null, empty or any other value
            // falls back to ASC.
            p_sSortedOrder = string.Equals((p_sSortedOrder ?? "").Trim(), "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
            // No column (null) sorts by bank, the request's default.
            switch ((p_sSortedColumn ?? "BANK").ToUpper())
            {
                case "BANK":
                    return string.Format("LST.LIBBANK {0}, LST.ACCOUNTCURRENCY {0}", (object)p_sSortedOrder);
                case "LIBBANK":
                    return string.Format("LST.BANKDESC {0}", (object)p_sSortedOrder);
                case "NBACCOUNTS":
                    return string.Format("LST.NBACCOUNTS {0}", (object)p_sSortedOrder);
                case "CLOSINGAMOUNT":
                    return string.Format("LST.CLOSINGBALANCEAMOUNT {0}", (object)p_sSortedOrder);
                case "NEXTCLOSINGAMOUNT":
                    return string.Format("LST.NEXTCLOSINGBALANCEAMOUNT {0}", (object)p_sSortedOrder);
                // Unknown names pass through as raw column text, but only if they are letters,
                // digits, underscores or dots; anything else becomes LST.LIBBANK. The original
                // casing is kept, since the upper-casing applies only to the switch.
                default:
                    if (!Regex.IsMatch(p_sSortedColumn, "^[A-Za-z0-9_.]+$"))
                        p_sSortedColumn = "LST.LIBBANK";
                    return string.Format("{1} {0}", (object)p_sSortedOrder, (object)p_sSortedColumn);
            }
        }

        public List<INTRASTMT.IntradayBankBalance> IntradayBankBalancesList(UMAPIUser p_oLoggedUser, INTRASTMT.sqlparamsbal p_oParams, ref int p_iCount)
        {
            List<INTRASTMT.IntradayBankBalance> intradayBankBalanceList = new List<INTRASTMT.IntradayBankBalance>();
            ADODB.Connection connection = new ADODB.Connection();
            ADODB.Command command = new ADODB.Command();
            ADODB.Recordset recordset = new ADODB.Recordset();
            DORTAREN.SERVEROBRLib.Currency currency = new DORTAREN.SERVEROBRLib.Currency();
            // The user's Lang code picks the locale ID for the currency list: "0C" gives 1036,
            // "0A" gives 1034, and anything else gives 1033.
            List<Ccy> ccyList = currency.GetCcyList(p_oLoggedUser.Lang == "0C" ? 1036 : (p_oLoggedUser.Lang == "0A" ? 1034 : 1033));
            // Each filter adds an " AND ..." clause with apostrophes doubled. The clauses apply in
            // the outer WHERE, after grouping, so they test per-bank aggregates rather than single
            // accounts.
            string filter = "";
            if (p_oParams.filter.origin != null)
                filter += string.Format(" AND LST.ORIGIN = N'{0}'", (object)p_oParams.filter.origin.Replace("'", "''"));
            if (p_oParams.filter.banks != null)
                filter += string.Format(" AND LST.LIBBANK IN ({0})", (object)string.Join(",", ((IEnumerable<string>)((IEnumerable<string>)p_oParams.filter.banks).Select<string, string>((Func<string, string>)(b => string.Format("N'{0}'", (object)b.Replace("'", "''"))))).ToArray<string>()));
            if (p_oParams.filter.creditindicator != null)
            {
                // A creditindicator of "0" keeps groups whose summed closing balance is negative;
                // any other non-null value keeps zero or positive totals.
                if (p_oParams.filter.creditindicator == "0")
                    filter += string.Format(" AND LST.CLOSINGBALANCEAMOUNT < 0");
                else
                    filter += string.Format(" AND LST.CLOSINGBALANCEAMOUNT >= 0");
            }
            if (p_oParams.filter.accountcurr != null)
                filter += string.Format(" AND LST.ACCOUNTCURRENCY = N'{0}'", (object)p_oParams.filter.accountcurr.Replace("'", "''"));
            if (p_oParams.filter.description != null)
                filter += string.Format(" AND LST.BANKDESC LIKE N'%{0}%'", (object)p_oParams.filter.description.Replace("'", "''"));
            try
            {
                connection.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
                command.ActiveConnection = connection;
                // The account filter is the only one placed inside the grouping, on T's rows. It
                // therefore narrows which accounts are counted and summed, not which groups are
                // shown.
                string subQuery = string.Format("(SELECT LIBBANK, ({0} = LIBBANK) AS BANKDESC, ACCOUNTCURRENCY, ORIGIN, COUNT(*) AS NBACCOUNTS, SUM(CLOSINGBALANCEAMOUNT) AS CLOSINGBALANCEAMOUNT, SUM(NEXTCLOSINGBALANCEAMOUNT) AS NEXTCLOSINGBALANCEAMOUNT, SUM(TOTALCREDIT-TOTALDEBIT) AS NEXTVARIATION FROM ({1}) T" + (p_oParams.filter.account == null ? "" : string.Format(" WHERE T.LOCALACCOUNTID LIKE N'%{0}%'", (object)p_oParams.filter.account.Replace("'", "''"))) + " GROUP BY LIBBANK, ACCOUNTCURRENCY, ORIGIN) LST WHERE LIBBANK IS NOT NULL {2}", (object)this.m_strBankDesc, (object)m_GetBalanceSQL(true, p_oLoggedUser.IsOracleConnection()), (object)filter);
                // Rows are numbered in sort order and cut to one page: with currentPage 3 and
                // pageSize 20, rows 41 to 60 are returned.
                command.CommandText = string.Format("SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY {0}) SQLROWNUM, LST.* FROM {1}) TAB WHERE TAB.SQLROWNUM BETWEEN {2} AND {3}", (object)INTRASTMT.m_GetBankBalanceSortedOrder(p_oParams.sortedColumn, p_oParams.sortOrder), (object)subQuery, (object)((p_oParams.currentPage - 1) * p_oParams.pageSize + 1), (object)(p_oParams.currentPage * p_oParams.pageSize));
                object Parameters = Type.Missing;
                object RecordsAffected;
                for (recordset = command.Execute(out RecordsAffected, ref Parameters, -1); !recordset.EOF; recordset.MoveNext())
                {
                    IntradayBankBalance p_oIntradayBankBalance = new IntradayBankBalance();
                    // The user's culture is fetched again for every row.
                    INTRASTMT.m_FillIntradayBankBalance(p_oIntradayBankBalance, recordset, p_oLoggedUser.GetUserLanguageCulture(), ccyList);
                    intradayBankBalanceList.Add(p_oIntradayBankBalance);
                }
                recordset.Close();
                command = (ADODB.Command)null;
                // The count runs over the unpaged subquery with the same filters, so it gives the
                // total number of groups across all pages. p_iCount is left unchanged when
                // bGetCount is false or no row comes back.
                if (p_oParams.bGetCount)
                {
                    ADODB.Command countCommand = new ADODB.Command();
                    countCommand.ActiveConnection = connection;
                    countCommand.CommandText = string.Format("SELECT COUNT(*) FROM {0}", (object)subQuery);
                    Parameters = Type.Missing;
                    recordset = countCommand.Execute(out RecordsAffected, ref Parameters, -1);
                    if (!recordset.EOF)
                        p_iCount = Convert.ToInt32(recordset.Fields[(object)0].Value);
                }
                connection.Close();
                connection = (ADODB.Connection)null;
            }
            catch (Exception ex)
            {
                // State 1 is the ADO open state; an open connection is closed before the exception
                // is rethrown.
                if (connection != null && connection.State == 1)
                    connection.Close();
                throw ex;
            }
            return intradayBankBalanceList;
        }
    }
}

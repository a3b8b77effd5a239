/*
 * Builds one page of intraday balances consolidated per group and origin, read from the database
 * over ADODB. IntradayConsolidatedBalancesList assembles a grouped SQL subquery from the user's
 * visible groups and the filter parameters. It wraps that subquery in ROW_NUMBER paging ordered by
 * the clause from m_GetConsolidatedBalanceSortedOrder, then maps each row through
 * m_FillIntradayConsolidatedBalance. When a count is requested, the same FROM text is reused for a
 * COUNT(*) query on the same open connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UMAPILib;

namespace DTSBANKSTATEMENT
{
    public partial class INTRASTMT
    {
        /// <summary>
        /// Copies the current recordset row into the target object and formats every amount with
        /// the "N" format and the account currency's decimal count. A NULL amount is shown as zero,
        /// so with 2 decimals and a NULL closing balance the text is the culture's form of 0.00.
        /// </summary>
        private static void m_FillIntradayConsolidatedBalance(IntradayConsolidatedBalance p_oIntradayConsolidatedBalance, ADODB.Recordset p_oRs, System.Globalization.CultureInfo culture, System.Collections.Generic.List<DORTAREN.SERVEROBRLib.Ccy> l_lstCcy)
        {
            p_oIntradayConsolidatedBalance.group = p_oRs["GRPNAME"].Trim();
            // The grouped query returns NULL here when a group mixes currencies, so a null
            // currency means "mixed", not "unknown".
            p_oIntradayConsolidatedBalance.accountcurr = (object)p_oRs["ACCOUNTCURRENCY"] == System.DBNull.Value ? null : p_oRs["ACCOUNTCURRENCY"];
            // Without a single currency the decimal count is 0, so amounts are formatted with
            // "N0".
            p_oIntradayConsolidatedBalance.accountcurrnbdec = p_oIntradayConsolidatedBalance.accountcurr != null ? m_GetCurrencynbDec(l_lstCcy, p_oIntradayConsolidatedBalance.accountcurr) : 0;
            p_oIntradayConsolidatedBalance.nbaccounts = (int)p_oRs["NBACCOUNTS"];
            p_oIntradayConsolidatedBalance.origin = p_oRs["ORIGIN"].Trim();
            p_oIntradayConsolidatedBalance.closingamount = (!((object)p_oRs["CLOSINGBALANCEAMOUNT"] == System.DBNull.Value) ? ((decimal)p_oRs["CLOSINGBALANCEAMOUNT"]) : new decimal()).ToString($"N{p_oIntradayConsolidatedBalance.accountcurrnbdec}", culture);
            p_oIntradayConsolidatedBalance.nextclosingamount = (!((object)p_oRs["NEXTCLOSINGBALANCEAMOUNT"] == System.DBNull.Value) ? ((decimal)p_oRs["NEXTCLOSINGBALANCEAMOUNT"]) : new decimal()).ToString($"N{p_oIntradayConsolidatedBalance.accountcurrnbdec}", culture);
            p_oIntradayConsolidatedBalance.nextvariation = (!((object)p_oRs["NEXTVARIATION"] == System.DBNull.Value) ? ((decimal)p_oRs["NEXTVARIATION"]) : new decimal()).ToString($"N{p_oIntradayConsolidatedBalance.accountcurrnbdec}", culture);
        }

        /// <summary>
        /// Turns a public column name into an ORDER BY clause. The order is DESC only for a
        /// case-insensitive "DESC", otherwise ASC, so ("nbaccounts", "desc") gives "LST.NBACCOUNTS
        /// DESC". The column must not be null, since ToUpper is called on it.
        /// </summary>
        private static string m_GetConsolidatedBalanceSortedOrder(string p_sSortedColumn, string p_sSortedOrder)
        {
            p_sSortedOrder = string.Equals(p_sSortedOrder?.Trim(), "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
            switch (p_sSortedColumn.ToUpper())
            {
                case "GROUP":
                    return $"LST.GRPNAME {p_sSortedOrder}";
                case "NBACCOUNTS":
                    return $"LST.NBACCOUNTS {p_sSortedOrder}";
                case "CLOSINGAMOUNT":
                    return $"LST.CLOSINGBALANCEAMOUNT {p_sSortedOrder}";
                case "NEXTCLOSINGAMOUNT":
                    return $"LST.NEXTCLOSINGBALANCEAMOUNT {p_sSortedOrder}";
                default:
                    // Unknown names are kept only if they contain nothing but word characters,
                    // dots and brackets. "LST.ORIGIN" passes, while "ORIGIN DESC", which has a
                    // space, falls back to LST.GRPNAME.
                    if (!System.Text.RegularExpressions.Regex.IsMatch(p_sSortedColumn, @"^[\w.\[\]]+$"))
                        p_sSortedColumn = "LST.GRPNAME";
                    return $"{p_sSortedColumn} {p_sSortedOrder}";
            }
        }

        /// <summary>
        /// p_iCount is written only when bGetCount is set and the count query returns a row;
        /// otherwise it keeps its incoming value.
        /// </summary>
        public System.Collections.Generic.List<IntradayConsolidatedBalance> IntradayConsolidatedBalancesList(UMAPIUser p_oLoggedUser, sqlparamsbal p_oParams, ref int p_iCount)
        {
            System.Collections.Generic.List<IntradayConsolidatedBalance> results = new System.Collections.Generic.List<IntradayConsolidatedBalance>();
            ADODB.Connection oCon = new ADODB.Connection();
            ADODB.Command oCmd = new ADODB.Command();
            ADODB.Recordset oRs = new ADODB.Recordset();
            try
            {
                // The currency list is loaded once per call. Its locale identifier is chosen from
                // the user's language code, and any code other than the two tested uses the last
                // value.
                System.Collections.Generic.List<DORTAREN.SERVEROBRLib.Ccy> l_lstCcy = (new DORTAREN.SERVEROBRLib.Currency()).GetCcyList(p_oLoggedUser.Lang == "0C" ? 1036 : p_oLoggedUser.Lang == "0A" ? 1034 : 1033);
                // These conditions filter the aggregated LST rows, so the credit test applies to
                // the group total rather than to single accounts.
                string l_sExtraSQL = "";
                if (p_oParams.filter.groups != null)
                    l_sExtraSQL += $" AND LST.GRPNAME IN ({string.Join(",", p_oParams.filter.groups.Select(g => $"N'{g.Replace("'", "''")}'").ToArray())})";
                if(p_oParams.filter.origin != null)
                    l_sExtraSQL += $" AND LST.ORIGIN = N'{p_oParams.filter.origin.Replace("'", "''")}'";
                if(p_oParams.filter.creditindicator != null)
                {
                    // "0" keeps negative totals; any other non-null value keeps totals of zero or
                    // more.
                    if(p_oParams.filter.creditindicator == "0")
                        l_sExtraSQL += $" AND LST.CLOSINGBALANCEAMOUNT < 0";
                    else
                        l_sExtraSQL += $" AND LST.CLOSINGBALANCEAMOUNT >= 0";
                }
                oCon.Open(p_oLoggedUser.ActiveConnection);
                oCmd.ActiveConnection = oCon;
                // Groups rows by group and origin. A group with more than one currency gets a NULL
                // currency and zero amounts rather than a sum across currencies. Only public
                // groups or groups owned by the user are used. Accounts join a group by the
                // group's element subtype: 0 matches VPNAME, 1 matches the bank name and 2 matches
                // the account number. The account, bank and description filters act on the inner
                // rows before grouping.
                string l_sFrom = $"(SELECT GRPNAME, ORIGIN, CASE WHEN MIN(ACCOUNTCURRENCY) <> MAX(ACCOUNTCURRENCY) THEN NULL ELSE MIN(ACCOUNTCURRENCY) END AS ACCOUNTCURRENCY, COUNT(*) AS NBACCOUNTS, CASE WHEN MIN(ACCOUNTCURRENCY) <> MAX(ACCOUNTCURRENCY) THEN 0 ELSE SUM(CLOSINGBALANCEAMOUNT) END AS CLOSINGBALANCEAMOUNT, CASE WHEN MIN(ACCOUNTCURRENCY) <> MAX(ACCOUNTCURRENCY) THEN 0 ELSE SUM(NEXTCLOSINGBALANCEAMOUNT) END AS NEXTCLOSINGBALANCEAMOUNT, CASE WHEN MIN(ACCOUNTCURRENCY) <> MAX(ACCOUNTCURRENCY) THEN 0 ELSE SUM(TOTALCREDIT-TOTALDEBIT) END AS NEXTVARIATION FROM ({m_GetBalanceSQL(true, ((UMAPILib.BaseObject)p_oLoggedUser).IsOracleConnection())} ) T, DTSGROUP WHERE (DTSGROUP.GRPPUBLIC <> 0 OR DTSGROUP.GRPOWNER = N'{p_oLoggedUser.Code?.Replace("'", "''")}') AND T.LOCALACCOUNTID IN (SELECT COMPTE FROM DTSPAYCPTE WHERE VPNAME IN (SELECT CAST(TVARCHAR AS NCHAR(128)) FROM DTSGROUP_ELEMT WHERE DTSGROUP_ELEMT.GRPNAME = DTSGROUP.GRPNAME AND DTSGROUP.GRPTYPE = 0 AND DTSGROUP.GRPSUBTYPE = 0) UNION ALL SELECT COMPTE FROM DTSPAYCPTE, DTSPAYAGENCE WHERE DTSPAYCPTE.CODEAGENCE = DTSPAYAGENCE.CODEAGENCE AND LIBBANK IN (SELECT TVARCHAR FROM DTSGROUP_ELEMT WHERE DTSGROUP_ELEMT.GRPNAME = DTSGROUP.GRPNAME AND DTSGROUP.GRPTYPE = 0 AND DTSGROUP.GRPSUBTYPE = 1) UNION ALL SELECT COMPTE FROM DTSPAYCPTE WHERE COMPTE IN (SELECT CAST(TVARCHAR AS NCHAR(50)) FROM DTSGROUP_ELEMT WHERE DTSGROUP_ELEMT.GRPNAME = DTSGROUP.GRPNAME AND DTSGROUP.GRPTYPE = 0 AND DTSGROUP.GRPSUBTYPE = 2))" + (p_oParams.filter.account == null ? "" : $" AND LOCALACCOUNTID LIKE N'%{p_oParams.filter.account.Replace("'", "''")}%'") + (p_oParams.filter.banks == null ? "" : $" AND LIBBANK IN ({string.Join(",", p_oParams.filter.banks.Select(b => $"N'{b.Replace("'", "''")}'").ToArray())})") + (p_oParams.filter.description == null ? "" : $" AND LIBBANK IN (SELECT LIBBANK FROM DTSPAYAGENCE WHERE ({this.m_strBankDesc} = LIBBANK) LIKE N'%{p_oParams.filter.description.Replace("'", "''")}%')") + $" GROUP BY GRPNAME, ORIGIN) LST WHERE GRPNAME IS NOT NULL {l_sExtraSQL}";
                // Pages are 1-based: page 3 with size 20 selects row numbers 41 to 60.
                oCmd.CommandText = $"SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY {INTRASTMT.m_GetConsolidatedBalanceSortedOrder(p_oParams.sortedColumn, p_oParams.sortOrder)}) SQLROWNUM, LST.* FROM {l_sFrom}) TAB WHERE TAB.SQLROWNUM BETWEEN {(p_oParams.currentPage - 1) * p_oParams.pageSize + 1} AND {p_oParams.currentPage * p_oParams.pageSize}";
                oRs = oCmd.Execute(out dynamic l_iRecordsAffected);
                while (!oRs.EOF)
                {
                    IntradayConsolidatedBalance l_oIntradayConsolidatedBalance = new IntradayConsolidatedBalance();
                    // Ordinal column access is not used, so field names must match the aliases
                    // given in the subquery.
                    m_FillIntradayConsolidatedBalance(l_oIntradayConsolidatedBalance, oRs, p_oLoggedUser.GetUserLanguageCulture(), l_lstCcy);
                    results.Add(l_oIntradayConsolidatedBalance);
                    oRs.MoveNext();
                }
                // The recordset is closed before the optional count query, which reuses the same
                // open connection.
                oRs.Close();
                oCmd = null;
                if (p_oParams.bGetCount)
                {
                    oCmd = new ADODB.Command();
                    oCmd.ActiveConnection = oCon;
                    // The count is taken on the unpaged FROM text, so it covers all filtered rows
                    // rather than only the current page.
                    oCmd.CommandText = $"SELECT COUNT(*) FROM {l_sFrom}";
                    oRs = oCmd.Execute(out l_iRecordsAffected);
                    if (!oRs.EOF)
                        p_iCount = (int)oRs.Fields[0].Value;
                }
                oCon.Close();
                oCon = null;
            }
            catch (Exception ex)
            {
                // On failure the connection is closed only if it is still open, then the exception
                // is rethrown to the caller.
                if (oCon != null && oCon.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    oCon.Close();
                throw ex;
            }
            return results;
        }
    }
}

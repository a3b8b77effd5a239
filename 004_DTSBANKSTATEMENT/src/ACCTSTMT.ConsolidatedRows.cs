/*
 * Fills a consolidated-balance object from the current row of an ADODB recordset, and builds the
 * ORDER BY fragment for the consolidated list query. Amounts are stored as culture-formatted
 * strings, and the number of decimals comes from m_GetCurrencynbDec for the row's account
 * currency. The two static helpers share no state.
 */
using ADODB;
using Microsoft.SqlServer.Server;
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using UMAPILib;
using DataColumn = System.Data.DataColumn;
using DataSet = System.Data.DataSet;
using StringBuilder = System.Text.StringBuilder;
using System.Globalization;
using DORTAREN.SERVEROBRLib;

namespace DTSBANKSTATEMENT
{
    public partial class ACCTSTMT
    {


        private static void m_FillAccountConsolidatedBalance(AccountConsolidatedBalance p_oAccountConsolidatedBalance, Recordset p_oRs, CultureInfo culture, List<Ccy> l_lstCcy)
        {
            p_oAccountConsolidatedBalance.group = p_oRs["GRPNAME"].Trim();
            // A database null currency becomes null. That leaves the decimal count at 0 and skips
            // the whole amount block below, so those fields keep whatever they held before.
            p_oAccountConsolidatedBalance.accountcurr = (string)(DBNull.Value.Equals(p_oRs["ACCOUNTCURRENCY"]) ? null : p_oRs["ACCOUNTCURRENCY"]);
            p_oAccountConsolidatedBalance.accountcurrnbdec = p_oAccountConsolidatedBalance.accountcurr != null ? m_GetCurrencynbDec(l_lstCcy, p_oAccountConsolidatedBalance.accountcurr) : 0;
            p_oAccountConsolidatedBalance.nbaccounts = (int)p_oRs["NBACCOUNTS"];
            p_oAccountConsolidatedBalance.origin = p_oRs["ORIGIN"].Trim();
            //Sum
            if (p_oAccountConsolidatedBalance.accountcurr != null)
            {
                // A null amount is shown as zero. With 2 decimals and an en-US culture, 1234.5
                // becomes "1,234.50"; with 0 decimals it becomes "1,235".
                p_oAccountConsolidatedBalance.calcclosingamount = ((p_oRs["CALC_CLOSINGBALANCEAMOUNT"]).Equals(DBNull.Value) ? decimal.Zero : (decimal)p_oRs["CALC_CLOSINGBALANCEAMOUNT"]).ToString(string.Format("N{0}", p_oAccountConsolidatedBalance.accountcurrnbdec), culture);
                p_oAccountConsolidatedBalance.nextcalcclosingamount = ((p_oRs["NEXT_CALC_CLOSINGBALANCEAMOUNT"]).Equals(DBNull.Value) ? decimal.Zero : (decimal)p_oRs["NEXT_CALC_CLOSINGBALANCEAMOUNT"]).ToString(string.Format("N{0}", p_oAccountConsolidatedBalance.accountcurrnbdec), culture);
                // Unlike the amount columns, the type columns are cast straight to int with no
                // null check.
                p_oAccountConsolidatedBalance.typeclosingamount = (int)p_oRs["TYPE_CLOSINGBALANCEAMOUNT"];
                p_oAccountConsolidatedBalance.nexttypeclosingamount = (int)p_oRs["NEXT_TYPE_CLOSINGBALANCEAMOUNT"];
                p_oAccountConsolidatedBalance.calcvariation = ((p_oRs["CALC_VARIATION"]).Equals(DBNull.Value) ? decimal.Zero : (decimal)p_oRs["CALC_VARIATION"]).ToString(string.Format("N{0}", p_oAccountConsolidatedBalance.accountcurrnbdec), culture);
                p_oAccountConsolidatedBalance.nextcalcvariation = ((p_oRs["NEXT_CALC_VARIATION"]).Equals(DBNull.Value) ? decimal.Zero : (decimal)p_oRs["NEXT_CALC_VARIATION"]).ToString(string.Format("N{0}", p_oAccountConsolidatedBalance.accountcurrnbdec), culture);
                p_oAccountConsolidatedBalance.typevariation = (int)p_oRs["TYPE_VARIATION"];
                p_oAccountConsolidatedBalance.nexttypevariation = (int)p_oRs["NEXT_TYPE_VARIATION"];
            }
        }

        private static string m_GetConsolidatedBalanceSortedOrder(string p_sSortedColumn, string p_sSortedOrder)
        {
            // Only "DESC", compared ignoring case and surrounding spaces, stays descending.
            // Anything else, including null, becomes "ASC", so just these two keywords reach the
            // SQL.
            p_sSortedOrder = string.Equals((p_sSortedOrder ?? string.Empty).Trim(), "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
            // p_sSortedColumn must not be null, because ToUpper is called on it. The four known
            // names map to columns of LST.
            switch (p_sSortedColumn.ToUpper())
            {
                case "GROUP":
                    return string.Format("LST.GRPNAME {0}", p_sSortedOrder);
                case "NBACCOUNTS":
                    return string.Format("LST.NBACCOUNTS {0}", p_sSortedOrder);
                case "CLOSINGAMOUNT":
                    return string.Format("LST.CALC_CLOSINGBALANCEAMOUNT {0}", p_sSortedOrder);
                case "NEXTCLOSINGAMOUNT":
                    return string.Format("LST.NEXT_CALC_CLOSINGBALANCEAMOUNT {0}", p_sSortedOrder);
                default:
                    // An unknown name passes through only if it starts with a letter or underscore
                    // and holds only letters, digits, underscores and dots. For example,
                    // "LST.ORIGIN" passes, while "GRP NAME" falls back to ordering by group.
                    if (!Regex.IsMatch(p_sSortedColumn, @"^[A-Za-z_][A-Za-z0-9_\.]*$"))
                        return string.Format("LST.GRPNAME {0}", p_sSortedOrder);
                    // The placeholders are swapped so the column name comes before the direction.
                    return string.Format("{1} {0}", p_sSortedOrder, p_sSortedColumn);
            }
        }
    }
}

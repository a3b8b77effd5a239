/*
 * Copies one bank-balance row from an ADODB recordset into an AccountBankBalance, and builds the
 * sort expression for the bank balance list. Amounts are turned into strings here, formatted in
 * the given culture with the account currency's decimal count, so the object carries text ready
 * for display. The sort helper maps a requested column and direction onto LST-prefixed columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DTSBANKSTATEMENT
{
	public partial class ACCTSTMT
	{
    #region "m_FillAccountBankBalance"

    /// <summary>
    /// this method fills  AccountBankBalance object.
    /// </summary>
    private static void m_FillAccountBankBalance(ACCTSTMT.AccountBankBalance p_oAccountBankBalance, ADODB.Recordset p_oRs, System.Globalization.CultureInfo culture, List<DORTAREN.SERVEROBRLib.Ccy> l_lstCcy)
    {
      p_oAccountBankBalance.accountcurr = p_oRs["ACCOUNTCURRENCY"];
      // The decimal count must be set before the four amount strings below, because each one
      // builds its "N" format from it.
      p_oAccountBankBalance.accountcurrnbdec = m_GetCurrencynbDec(l_lstCcy,p_oAccountBankBalance.accountcurr);
      p_oAccountBankBalance.nbaccounts = (int)p_oRs["NBACCOUNTS"];
      // A null bank description becomes an empty string. Otherwise the value is trimmed.
      p_oAccountBankBalance.description = DBNull.Value.Equals(p_oRs["BANKDESC"]) ? "" : p_oRs["BANKDESC"].Trim();
      p_oAccountBankBalance.origin = p_oRs["ORIGIN"].Trim();
      p_oAccountBankBalance.bank = p_oRs["LIBBANK"];
      // A null amount is shown as zero. For example, with 2 decimals and an en-US culture, 1234.5
      // gives the format "N2" and the text "1,234.50".
      p_oAccountBankBalance.calcclosingamount = ((DBNull.Value.Equals(p_oRs["CALC_CLOSINGBALANCEAMOUNT"]) ? decimal.Zero : (decimal)p_oRs["CALC_CLOSINGBALANCEAMOUNT"])).ToString(string.Format("N{0}", p_oAccountBankBalance.accountcurrnbdec), culture);
      p_oAccountBankBalance.nextcalcclosingamount = ((DBNull.Value.Equals(p_oRs["NEXT_CALC_CLOSINGBALANCEAMOUNT"]) ? decimal.Zero : (decimal)p_oRs["NEXT_CALC_CLOSINGBALANCEAMOUNT"])).ToString(string.Format("N{0}", p_oAccountBankBalance.accountcurrnbdec), culture);
      p_oAccountBankBalance.typeclosingamount = (int)p_oRs["TYPE_CLOSINGBALANCEAMOUNT"];
      p_oAccountBankBalance.nexttypeclosingamount = (int)p_oRs["NEXT_TYPE_CLOSINGBALANCEAMOUNT"];
      p_oAccountBankBalance.calcvariation = ((DBNull.Value.Equals(p_oRs["CALC_VARIATION"]) ? decimal.Zero : (decimal)p_oRs["CALC_VARIATION"])).ToString(string.Format("N{0}", p_oAccountBankBalance.accountcurrnbdec), culture);
      p_oAccountBankBalance.nextcalcvariation = ((DBNull.Value.Equals(p_oRs["NEXT_CALC_VARIATION"]) ? decimal.Zero : (decimal)p_oRs["NEXT_CALC_VARIATION"])).ToString(string.Format("N{0}", p_oAccountBankBalance.accountcurrnbdec), culture);
      p_oAccountBankBalance.typevariation = (int)p_oRs["TYPE_VARIATION"];
      p_oAccountBankBalance.nexttypevariation = (int)p_oRs["NEXT_TYPE_VARIATION"];
    }

    #endregion
    #region "m_GetBankBalanceSortedOrder"

    /// <summary>
    /// this method return sorted column for the bank balance list.
    /// </summary>
    private static string m_GetBankBalanceSortedOrder(string p_sSortedColumn, string p_sSortedOrder)
    {
      // Only "desc", after trimming and in any case, gives DESC. Null, empty or any other text
      // gives ASC.
      p_sSortedOrder = string.Equals((p_sSortedOrder ?? "").Trim(), "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";

      switch (p_sSortedColumn.ToUpper())
      {
        // Both columns take the same direction, so rows are grouped by bank and then by currency.
        case "BANK":
          return string.Format(@"LST.LIBBANK {0}, LST.ACCOUNTCURRENCY {0}", p_sSortedOrder);
        case "LIBBANK":
          return string.Format(@"LST.BANKDESC {0}", p_sSortedOrder);
        case "NBACCOUNTS":
          return string.Format(@"LST.NBACCOUNTS {0}", p_sSortedOrder);
        case "CLOSINGAMOUNT":
          return string.Format(@"LST.CALC_CLOSINGBALANCEAMOUNT {0}", p_sSortedOrder);
        case "NEXTCLOSINGAMOUNT":
          return string.Format(@"LST.NEXT_CALC_CLOSINGBALANCEAMOUNT {0}", p_sSortedOrder);
        default:
          // An unlisted column keeps only letters, digits, underscores and dots. For example,
          // "LST.ORIGIN )" becomes "LST.ORIGIN".
          p_sSortedColumn = new string(p_sSortedColumn.Where(c => char.IsLetterOrDigit(c) || c == '_' || c == '.').ToArray());
          return string.Format(@"{1} {0}", p_sSortedOrder, p_sSortedColumn);
      }
    }
    #endregion
  }
}

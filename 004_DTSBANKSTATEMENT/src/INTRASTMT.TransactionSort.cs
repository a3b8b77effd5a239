/*
 * Turns a sort column name and direction into an ORDER BY-style fragment for transaction listings,
 * mapping known names to fixed column lists.
 */
using System;
using System.Linq;

namespace DTSBANKSTATEMENT
{
    public partial class INTRASTMT
    {
        #region Get Transaction
        private static string m_GetTransactionSortedOrder(string p_sSortedColumn, string p_sSortedOrder)
        {
            // Any direction other than DESC, including null or blank, becomes ASC.
            p_sSortedOrder = string.Equals(p_sSortedOrder?.Trim(), "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
            switch (p_sSortedColumn.ToUpper())
            {
                case "ACCOUNT":
                    // Account sorting adds statement and entry tiebreakers, so rows within one
                    // account keep a stable order.
                    return string.Format("LOCALACCOUNTID {0}, IDSTMT DESC, STATEMENTENTRYID ASC", p_sSortedOrder);
                case "BANK":
                    return string.Format("LIBBANK {0}", p_sSortedOrder);
                case "BOOKINGDATE":
                    return string.Format("BOOKINGDATETIME {0}", p_sSortedOrder);
                case "VALUEDATE":
                    return string.Format("VALUEDATETIME {0}", p_sSortedOrder);
                default:
                    // Unknown names keep only letters, digits and underscores, so "Amount; x"
                    // becomes "Amountx".
                    p_sSortedColumn = new string(p_sSortedColumn.Where(c => char.IsLetterOrDigit(c) || c == '_').ToArray());
                    return string.Format("{1} {0}", p_sSortedOrder, p_sSortedColumn);
            }
        }
        #endregion
    }
}

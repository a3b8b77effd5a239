using ADODB;
using DORTAREN.SERVEROBRLib;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace DTSBANKSTATEMENT
{
    public partial class OPESTMT
    {
        /// <summary>
		/// Fill the operation notification entity with recordset data.
		/// </summary>
		/// <param name="p_oOperationConsolidatedNotification">The consolidated operation notification to fill.</param>
		/// <param name="p_oRs">The recordset.</param>
		/// <param name="culture">The culture.</param>
		/// <param name="l_lstCcy">The list of currencies.</param>
		private static void m_FillOperationConsolidatedNotification(OperationConsolidatedNotification p_oOperationConsolidatedNotification, Recordset p_oRs, CultureInfo culture, List<Ccy> l_lstCcy)
        {
            p_oOperationConsolidatedNotification.group = p_oRs["GRPNAME"].Trim();
            // A null currency is kept as null rather than cast, so later steps can test for it.
            p_oOperationConsolidatedNotification.accountcurr = ((DBNull.Value.Equals(p_oRs["ACCOUNTCURRENCY"])) ? null : p_oRs["ACCOUNTCURRENCY"]);
            // Without a currency the decimal count stays 0 and no lookup is made.
            p_oOperationConsolidatedNotification.accountcurrnbdec = ((p_oOperationConsolidatedNotification.accountcurr != null) ? m_GetCurrencynbDec(l_lstCcy, p_oOperationConsolidatedNotification.accountcurr) : 0);
            p_oOperationConsolidatedNotification.nbaccounts = (int)p_oRs["NBACCOUNTS"];
            p_oOperationConsolidatedNotification.origin = p_oRs["ORIGIN"].Trim();
            // The "d" pattern gives the short date of the given culture.
            p_oOperationConsolidatedNotification.creationdate = ((DateTime)p_oRs["CREATIONDATE"]).ToString("d", culture);
            // Null counts read as 0 here and for NBOPE and CORRDOM.
            p_oOperationConsolidatedNotification.nbtype = ((DBNull.Value.Equals(p_oRs["NBTYPE"])) ? 0 : ((int)p_oRs["NBTYPE"]));
            // Totals are only formatted when the account currency is known; otherwise totdebit and
            // totcredit are left untouched.
            if (p_oOperationConsolidatedNotification.accountcurr != null)
            {
                // The decimal count of the currency sets the format, e.g. 2 gives "N2" and 1234.5
                // shows as "1,234.50" in en-US; a null sum shows as zero.
                p_oOperationConsolidatedNotification.totdebit = (DBNull.Value.Equals(p_oRs["SUMOFDEBITENTRIES"]) ? decimal.Zero : ((decimal)p_oRs["SUMOFDEBITENTRIES"])).ToString(string.Format("N{0}", p_oOperationConsolidatedNotification.accountcurrnbdec), culture);
                p_oOperationConsolidatedNotification.totcredit = (DBNull.Value.Equals(p_oRs["SUMOFCREDITENTRIES"]) ? decimal.Zero : ((decimal)p_oRs["SUMOFCREDITENTRIES"])).ToString(string.Format("N{0}", p_oOperationConsolidatedNotification.accountcurrnbdec), culture);
            }
            p_oOperationConsolidatedNotification.nbope = ((DBNull.Value.Equals(p_oRs["NBOPE"])) ? 0 : ((int)p_oRs["NBOPE"]));
            p_oOperationConsolidatedNotification.corrdom = ((DBNull.Value.Equals(p_oRs["CORRDOM"])) ? 0 : ((int)p_oRs["CORRDOM"]));
        }

        /// <summary>
        /// Returns the Consolidated operation notification sort order for the specified column.
        /// </summary>
        /// <param name="p_sSortedColumn">The name of the sorted column.</param>
        /// <param name="p_sSortedOrder">The sort order.</param>
        /// <returns>
        /// The Consolidated operation notification sort order for the specified column.
        /// </returns>
        private static string m_GetConsolidatedNotificationSortedOrder(string p_sSortedColumn, string p_sSortedOrder)
        {
            // The direction is normalised before any branch, so every returned clause ends in ASC,
            // DESC or nothing; with nothing the database applies its default order.
            p_sSortedOrder = m_GetSafeSortDirection(p_sSortedOrder);
            // ToUpper makes the known column names match in any case, e.g. "TotDebit" maps to
            // SUMOFDEBITENTRIES.
            switch ((p_sSortedColumn ?? string.Empty).ToUpper())
            {
                // Replace column name by the SQL corresponding name.
                case "GROUP":
                    return string.Format("LST.GRPNAME {0}", p_sSortedOrder);
                case "NBACCOUNTS":
                    return string.Format("LST.NBACCOUNTS {0}", p_sSortedOrder);
                case "CREATIONDATE":
                    return string.Format("LST.CREATIONDATE {0}", p_sSortedOrder);
                case "TOTDEBIT":
                    return string.Format("LST.SUMOFDEBITENTRIES {0}", p_sSortedOrder);
                case "TOTCREDIT":
                    return string.Format("LST.SUMOFCREDITENTRIES {0}", p_sSortedOrder);
                default:
                    // Any name holding a space, quote, comma or other character falls back to the
                    // group-name sort instead of reaching the SQL text.
                    if (!m_IsSafeSqlIdentifier(p_sSortedColumn))
                    {
                        return string.Format("LST.GRPNAME {0}", p_sSortedOrder);
                    }
                    // Reached only for names that passed the identifier check, so the raw column
                    // can be inserted as is: letters, digits, '_' and '.' only, e.g. "LST.NBOPE".
                    return string.Format("{1} {0}", p_sSortedOrder, p_sSortedColumn);
            }
        }

        /// <summary>
        /// Keeps only a valid SQL sort direction.
        /// </summary>
        /// <param name="p_sSortedOrder">The requested sort order.</param>
        /// <returns>ASC, DESC or an empty string.</returns>
        private static string m_GetSafeSortDirection(string p_sSortedOrder)
        {
            // Null becomes empty and padding is trimmed, so " desc " is kept as "DESC".
            string l_sOrder = (p_sSortedOrder ?? string.Empty).Trim().ToUpperInvariant();
            if (l_sOrder == "ASC" || l_sOrder == "DESC")
            {
                return l_sOrder;
            }
            return string.Empty;
        }

        /// <summary>
        /// Checks that a column name only holds identifier characters.
        /// </summary>
        /// <param name="p_sColumn">The column name.</param>
        /// <returns>True when the column name is a plain identifier.</returns>
        private static bool m_IsSafeSqlIdentifier(string p_sColumn)
        {
            // Null or empty names are rejected here, so the caller falls back to the group-name
            // sort.
            if (string.IsNullOrEmpty(p_sColumn))
            {
                return false;
            }
            foreach (char l_cChar in p_sColumn)
            {
                if (!char.IsLetterOrDigit(l_cChar) && l_cChar != '_' && l_cChar != '.')
                {
                    return false;
                }
            }
            return true;
        }
    }
}

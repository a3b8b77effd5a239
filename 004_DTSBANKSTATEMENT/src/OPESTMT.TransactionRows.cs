/*
 * Turns one recordset row into an OperationTransaction and builds the ORDER BY text for sorting
 * transaction rows. The fill method reads the row's columns, formats dates and the amount with the
 * supplied culture and currency precision, then passes the same row to m_FillOtherInfos. The sort
 * method maps known sort keys to column expressions and otherwise uses a filtered form of the
 * requested column name.
 */
using System;
using System.Linq;

namespace DTSBANKSTATEMENT
{
    public partial class OPESTMT
    {
        private static void m_FillOperationTransaction(OperationTransaction p_oOperationTransaction, ADODB.Recordset p_oRs, System.Globalization.CultureInfo culture, System.Collections.Generic.List<DORTAREN.SERVEROBRLib.Ccy> l_lstCcy)
        {
            p_oOperationTransaction.account = ((string)p_oRs["LOCALACCOUNTID"]).Trim();
            object l_oAccountCurrency = p_oRs["ACCOUNTCURRENCY"];
            // A NULL account currency defaults to "EUR"; the other nullable text columns become
            // null instead.
            p_oOperationTransaction.accountcurr = DBNull.Value.Equals(l_oAccountCurrency) ? "EUR" : (string)l_oAccountCurrency;
            p_oOperationTransaction.origin = (string)p_oRs["ORIGIN"];
            p_oOperationTransaction.entity = (string)p_oRs["ENTITY"];
            p_oOperationTransaction.bank = (string)p_oRs["LIBBANK"];
            // "d" is the culture's short date pattern.
            p_oOperationTransaction.creationdate = ((DateTime)p_oRs["CREATIONDATETIME"]).ToString("d", culture);
            p_oOperationTransaction.identry = (int)p_oRs["IDENTRY"];
            object l_oType = p_oRs["TYPE"];
            p_oOperationTransaction.type = DBNull.Value.Equals(l_oType) ? null : (string)l_oType;
            object l_oStatus = p_oRs["STATUS"];
            p_oOperationTransaction.status = DBNull.Value.Equals(l_oStatus) ? null : (string)l_oStatus;
            object l_oReference = p_oRs["REFERENCE"];
            p_oOperationTransaction.reference = DBNull.Value.Equals(l_oReference) ? null : (string)l_oReference;
            object l_oDescription = p_oRs["DESCRIPTION"];
            p_oOperationTransaction.description = DBNull.Value.Equals(l_oDescription) ? null : (string)l_oDescription;
            p_oOperationTransaction.currency = (string)p_oRs["CURRENCY"];
            short l_nbDec = m_GetCurrencynbDec(l_lstCcy, p_oOperationTransaction.currency);
            // The number of decimals comes from this currency's entry in l_lstCcy via
            // m_GetCurrencynbDec, e.g. 2 gives "N2", so 1234.5 formats as "1,234.50" under an
            // en-US culture.
            p_oOperationTransaction.amount = ((decimal)p_oRs["AMOUNT"]).ToString(string.Format("N{0}", l_nbDec), culture);
            object l_oBookingDate = p_oRs["BOOKINGDATETIME"];
            // A NULL booking date stays null rather than being formatted.
            p_oOperationTransaction.bookingdate = DBNull.Value.Equals(l_oBookingDate) ? null : ((DateTime)l_oBookingDate).ToString("d", culture);
            p_oOperationTransaction.nbdetails = (int)p_oRs["NBDETAILS"];
            m_FillOtherInfos(ref p_oOperationTransaction.otherinfos, p_oRs, culture, l_lstCcy, true);
        }

        private static string m_GetTransactionSortedOrder(string p_sSortedColumn, string p_sSortedOrder)
        {
            string str;
            // Only "DESC" (trimmed, any case) sorts descending; null or any other value gives
            // ascending.
            string l_sOrder = p_sSortedOrder != null && string.Equals(p_sSortedOrder.Trim(), "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
            // Upper-casing makes the known-key matches below case-insensitive.
            string str1 = p_sSortedColumn.ToUpper();
            if (str1 != null)
            {
                if (str1 == "ACCOUNT")
                {
                    // Account sorting adds fixed tie-breakers: newest statement first, then entry
                    // order within it, whichever direction was requested.
                    str = string.Format("LOCALACCOUNTID {0}, IDSTMT DESC, STATEMENTENTRYID ASC", l_sOrder);
                    return str;
                }
                else if (str1 == "BANK")
                {
                    str = string.Format("LIBBANK {0}", l_sOrder);
                    return str;
                }
                else if (str1 == "BOOKINGDATE")
                {
                    str = string.Format("BOOKINGDATETIME {0}", l_sOrder);
                    return str;
                }
                else if (str1 == "CREATIONDATE")
                {
                    str = string.Format("CREATIONDATETIME {0}", l_sOrder);
                    return str;
                }
                else if (str1 == "DESCRIPTION")
                {
                    // Rows whose local code is 33 sort as if their description were NULL.
                    str = string.Format("CASE WHEN BANKTRANSACTIONLOCALCODE = N'33' THEN NULL ELSE DESCRIPTION END {0}", l_sOrder);
                    return str;
                }
            }
            // Unknown keys keep only letters, digits and underscores before being used as a column
            // name, e.g. "AMOUNT;--" becomes "AMOUNT".
            string l_sColumn = new string(p_sSortedColumn.Where(c => char.IsLetterOrDigit(c) || c == '_').ToArray());
            str = string.Format("{0} {1}", l_sColumn, l_sOrder);
            return str;
        }
    }
}

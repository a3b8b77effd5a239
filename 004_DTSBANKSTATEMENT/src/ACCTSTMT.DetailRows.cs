/*
 * Copies one statement detail row from an ADODB recordset into an AccountDetail and builds the
 * ORDER BY text for detail rows. Database nulls become null. The amount is formatted only when a
 * currency is present, and the remaining fields go to m_FillAccountOtherInfos. Sort columns map to
 * DETAILS-qualified names, pass a name pattern, or fall back to IDENTRYDETAILS ASC.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;

namespace DTSBANKSTATEMENT
{
    public partial class ACCTSTMT
    {
        private static void m_FillAccountDetail(AccountDetail p_oAccountDetail,ADODB.Recordset p_oRs, System.Globalization.CultureInfo culture, List<DORTAREN.SERVEROBRLib.Ccy> l_lstCcy) 
        {
            p_oAccountDetail.identrydetails = p_oRs["IDENTRYDETAILS"].ToString();
            p_oAccountDetail.type = !Convert.IsDBNull(p_oRs["TYPE"]) ?  p_oRs["TYPE"]:null;
            p_oAccountDetail.reference = !Convert.IsDBNull(p_oRs["REFERENCE"]) ?  p_oRs["REFERENCE"]:null;
            p_oAccountDetail.description = !Convert.IsDBNull(p_oRs["DESCRIPTION"]) ? p_oRs["DESCRIPTION"]:null;
            p_oAccountDetail.currency = !Convert.IsDBNull(p_oRs["CURRENCY"]) ?  p_oRs["CURRENCY"]:null;

            if (p_oAccountDetail.currency != null)
            {
                // With two decimals and en-US culture, an AMOUNT of 1234.5 is formatted with "N2"
                // to "1,234.50".
                short l_CcyDecimal = m_GetCurrencynbDec(l_lstCcy, p_oAccountDetail.currency);
                p_oAccountDetail.amount = !Convert.IsDBNull(p_oRs["AMOUNT"]) ? ((decimal)p_oRs["AMOUNT"]).ToString("N" + l_CcyDecimal, culture) : null;
            }
            else
                p_oAccountDetail.amount = null;
            // Passes false as the last argument, unlike callers that may pass true.
            m_FillAccountOtherInfos(ref p_oAccountDetail.otherinfos,p_oRs, culture, l_lstCcy, false);
        }
        private static string m_GetDetailSortedOrder(string p_sSortedColumn, string p_sSortedOrder)
        {
            // An invalid direction becomes empty, so the clause ends in a space and the database's
            // default order applies.
            p_sSortedOrder = m_GetSafeSortDirection(p_sSortedOrder);
            switch (p_sSortedColumn.ToUpper())
            {
                // An empty column ignores the requested direction.
                case "":
                    return "IDENTRYDETAILS ASC";
                case "REFERENCE":
                    return string.Format("DETAILS.REFERENCE {0}", p_sSortedOrder);
                case "AMOUNT":
                    return string.Format("DETAILS.AMOUNT {0}", p_sSortedOrder);
                case "TYPE":
                    return string.Format("DETAILS.TYPE {0}", p_sSortedOrder);
                case "DESCRIPTION":
                    return string.Format("DETAILS.DESCRIPTION {0}", p_sSortedOrder);
                default:
                    // The name must start with a letter or underscore and then hold only letters,
                    // digits, underscores or dots.
                    if (!Regex.IsMatch(p_sSortedColumn, @"^[A-Za-z_][A-Za-z0-9_\.]*$"))
                        return "IDENTRYDETAILS ASC";
                    // Argument order puts the column before the direction.
                    return string.Format("{1} {0}", p_sSortedOrder,p_sSortedColumn);
            }
        }
        private static string m_GetSafeSortDirection(string p_sSortedOrder)
        {
            string l_sOrder = (p_sSortedOrder ?? string.Empty).Trim().ToUpper();
            if (l_sOrder == "ASC" || l_sOrder == "DESC")
                return l_sOrder;
            return string.Empty;
        }
    }
}

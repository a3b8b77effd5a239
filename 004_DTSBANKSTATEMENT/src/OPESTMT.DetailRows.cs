/*
 * Copies one recordset row into an OperationDetail, turning DBNull columns into null and
 * formatting the amount with the decimal count looked up for its currency. It also builds the
 * ORDER BY fragment for detail queries from a requested column and direction. Known columns map to
 * DETAILS-qualified names, and other names pass through only if made of letters, digits,
 * underscores or dots.
 */
using DORTAREN.SERVEROBRLib;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;

namespace DTSBANKSTATEMENT
{
    public partial class OPESTMT
    {
        #region Private Methods
        private static void m_FillOperationDetail(OperationDetail p_oOperationDetail, ADODB.Recordset p_oRs, CultureInfo culture, List<Ccy> l_lstCcy)
        {
            p_oOperationDetail.identrydetails = p_oRs["IDENTRYDETAILS"].ToString();
            // DBNull is turned into null so the JSON-bound fields hold null rather than a DBNull
            // object.
            p_oOperationDetail.type = p_oRs["TYPE"].Equals(DBNull.Value) ? null : p_oRs["TYPE"];
            p_oOperationDetail.reference = p_oRs["REFERENCE"].Equals(DBNull.Value) ? null : p_oRs["REFERENCE"];
            p_oOperationDetail.description = p_oRs["DESCRIPTION"].Equals(DBNull.Value) ? null : p_oRs["DESCRIPTION"];
            p_oOperationDetail.currency = p_oRs["CURRENCY"].Equals(DBNull.Value) ? null : p_oRs["CURRENCY"];
            // With no currency, amount stays null even when AMOUNT has a value.
            if (p_oOperationDetail.currency != null)
            {
                var l_nbDec = m_GetCurrencynbDec(l_lstCcy, p_oOperationDetail.currency);
                // A decimal count of 2 builds format "N2", so 1234.5 gives "1,234.50" under en-US
                // culture.
                p_oOperationDetail.amount = p_oRs["AMOUNT"].Equals(DBNull.Value) ? null : ((decimal)p_oRs["AMOUNT"]).ToString("N" + string.Format("{0}", l_nbDec), culture);
            } 
            else p_oOperationDetail.amount = null;
            m_FillOtherInfos(ref p_oOperationDetail.otherinfos, p_oRs, culture, l_lstCcy);
        }
        private static string m_GetDetailSortedOrder(string p_sSortedColumn, string p_sSortedOrder)
        {
            // Any value other than a trimmed, case-insensitive "DESC", null included, becomes ASC.
            p_sSortedOrder = string.Equals(p_sSortedOrder?.Trim(), "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
            // p_sSortedColumn must not be null, since ToUpper is called on it.
            switch (p_sSortedColumn.ToUpper())
            {
                // An empty column ignores the requested direction.
                case "":
                    return "IDENTRYDETAILS ASC";
                case "REFERENCE":
                    return $"DETAILS.REFERENCE {p_sSortedOrder}";                
                case "AMOUNT":
                    return $"DETAILS.AMOUNT {p_sSortedOrder}";
                case "TYPE":
                    return $"DETAILS.TYPE {p_sSortedOrder}";
                case "DESCRIPTION":
                    return $"DETAILS.DESCRIPTION {p_sSortedOrder}";
                default:
                    // A name such as "a;b" fails this check and falls back to the default order.
                    if (!p_sSortedColumn.All(ch => char.IsLetterOrDigit(ch) || ch == '_' || ch == '.'))
                        return "IDENTRYDETAILS ASC";
                    return $"{p_sSortedColumn} {p_sSortedOrder}";
            }
        }
        #endregion
    }
}

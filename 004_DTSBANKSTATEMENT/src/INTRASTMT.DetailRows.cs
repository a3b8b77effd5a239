/*
 * Maps one ADODB recordset row into an intraday statement detail and builds the ORDER BY fragment
 * used when listing details. The row's nullable columns are copied, the amount is formatted with
 * its currency's decimal count, and the same row then goes to the other-infos filler.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows;
using DORTAREN.SERVEROBRLib;
using System.Runtime.Serialization.Json;
using ADODB;
using Sage.SCDTSCommonLib;
using System.Globalization;
using System.Text.RegularExpressions;



namespace DTSBANKSTATEMENT
{
    public partial class INTRASTMT
    {
        #region Variables Privées
        private static void m_FillIntradayDetail(IntradayDetail p_oIntradayDetail, ADODB.Recordset p_oRs, CultureInfo culture,List<Ccy> l_lstCcy)
        {
            p_oIntradayDetail.identrydetails = p_oRs["IDENTRYDETAILS"].ToString();
            // DBNull columns become null, so a missing value and an absent column look the same to
            // callers.
            p_oIntradayDetail.type = (object)p_oRs["TYPE"] != DBNull.Value ? p_oRs["TYPE"] : null;
            p_oIntradayDetail.reference = (object)p_oRs["REFERENCE"] != DBNull.Value ? p_oRs["REFERENCE"] : null;
            p_oIntradayDetail.description = (object)p_oRs["DESCRIPTION"] != DBNull.Value ? p_oRs["DESCRIPTION"] : null;
            p_oIntradayDetail.currency = (object)p_oRs["CURRENCY"] != DBNull.Value ? p_oRs["CURRENCY"] : null;
            // Without a currency the decimal count can't be looked up, so the amount stays null
            // even when the AMOUNT column holds a value.
            if (p_oIntradayDetail.currency != null)
            {
                short l_iNbDec = m_GetCurrencynbDec(l_lstCcy,p_oIntradayDetail.currency);
                // With 2 decimals the format is "N2", so 1234.5 under en-US becomes "1,234.50".
                p_oIntradayDetail.amount = (object)p_oRs["AMOUNT"] != DBNull.Value ? ((decimal)p_oRs["AMOUNT"]).ToString($"N{l_iNbDec}", culture) : null;
            }
            else
                p_oIntradayDetail.amount = null;
                
            m_FillAccountOtherInfos(ref p_oIntradayDetail.otherinfos, p_oRs, culture,l_lstCcy,false);
        }

        private static string m_GetDetailSortedOrder(string p_sSortedColumn, string p_sSortedOrder)
        {
            // Anything other than DESC, including null or blank, sorts ascending.
            string l_sSortedOrder = string.Equals(p_sSortedOrder?.Trim(), "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
            switch (p_sSortedColumn.ToUpper())
            {
                // An empty column ignores the requested direction and orders by detail id.
                case "":
                    return "IDENTRYDETAILS ASC";
                case "REFERENCE":
                    return $"DETAILS.REFERENCE {l_sSortedOrder}";
                case "AMOUNT":
                    return $"DETAILS.AMOUNT {l_sSortedOrder}";
                case "TYPE":
                    return $"DETAILS.TYPE {l_sSortedOrder}";
                case "DESCRIPTION":
                    return $"DETAILS.DESCRIPTION {l_sSortedOrder}";
                default:
                    // Unknown names pass through only if they look like identifiers, optionally
                    // dotted: "DETAILS.VALUEDATE" passes, "AMOUNT;X" falls back to the default
                    // order.
                    if (!Regex.IsMatch(p_sSortedColumn, @"^[A-Za-z_][A-Za-z0-9_.]*$"))
                        return "IDENTRYDETAILS ASC";
                    return $"{p_sSortedColumn} {l_sSortedOrder}";
            }
        }
        #endregion
    }
}

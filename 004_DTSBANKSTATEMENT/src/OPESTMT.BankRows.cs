/*
 * Copies one recordset row of bank notification data into an OperationBankNotification, and builds
 * the ORDER BY fragment used to sort those rows. The fill method formats dates, amounts and counts
 * as display strings using the supplied culture and the account currency's number of decimals. The
 * sort method maps requested column names onto columns of the LST source.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using DORTAREN.SERVEROBRLib;
using DORTAREN;
using System.Globalization;
using UMAPILib;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.RegularExpressions;
using System.Web;
using System.Linq.Expressions;
using System.Collections.Concurrent;
using Microsoft.CSharp.RuntimeBinder;
using System.Transactions;

namespace DTSBANKSTATEMENT
{
    public partial class OPESTMT
    {
        // ECR TP-6155 - SMARTAPP BANK STATEMENTS ENTRIES - BEIGN - 24/03/2021
        private static void m_FillOperationBankNotification(OperationBankNotification p_oOperationBankNotification, ADODB.Recordset p_oRs, CultureInfo culture, List<Ccy> l_lstCcy)
        {
            // The currency must be set first, because the decimal lookup and both total formats
            // below depend on it.
            p_oOperationBankNotification.accountcurr = p_oRs["ACCOUNTCURRENCY"];
            p_oOperationBankNotification.accountcurrnbdec = m_GetCurrencynbDec(l_lstCcy, p_oOperationBankNotification.accountcurr);
            p_oOperationBankNotification.nbaccounts = (int)p_oRs["NBACCOUNTS"];
            // A null description becomes an empty string, while ORIGIN is trimmed with no null
            // check.
            p_oOperationBankNotification.description = (System.DBNull.Value.Equals(p_oRs["BANKDESC"]) ? "" : p_oRs["BANKDESC"].Trim());
            p_oOperationBankNotification.origin = p_oRs["ORIGIN"].Trim();
            p_oOperationBankNotification.bank = p_oRs["LIBBANK"];
            p_oOperationBankNotification.creationdate = ((DateTime)p_oRs["CREATIONDATE"]).ToString("d", culture);
            p_oOperationBankNotification.nbtype = (System.DBNull.Value.Equals(p_oRs["NBTYPE"]) ? 0 : (int)p_oRs["NBTYPE"]);
            // A null sum counts as zero; with 2 decimals the format is "N2", so 1234.5 shows as
            // "1,234.50" under en-US.
            decimal c = (System.DBNull.Value.Equals(p_oRs["SUMOFDEBITENTRIES"]) ? 0 : (decimal)p_oRs["SUMOFDEBITENTRIES"]);
            p_oOperationBankNotification.totdebit = c.ToString(string.Format("N{0}", p_oOperationBankNotification.accountcurrnbdec), culture);
            c = (System.DBNull.Value.Equals(p_oRs["SUMOFCREDITENTRIES"]) ? 0 : (decimal)p_oRs["SUMOFCREDITENTRIES"]);
            p_oOperationBankNotification.totcredit = c.ToString(string.Format("N{0}", p_oOperationBankNotification.accountcurrnbdec), culture);
            p_oOperationBankNotification.nbope = (System.DBNull.Value.Equals(p_oRs["NBOPE"]) ? 0 : (int)p_oRs["NBOPE"]);
            p_oOperationBankNotification.corrdom = (System.DBNull.Value.Equals(p_oRs["CORRDOM"]) ? 0 : (int)p_oRs["CORRDOM"]);
        }

        /// <summary>
        /// Returns a clause such as "LST.CREATIONDATE DESC"; p_sSortedColumn must not be null,
        /// since it is upper-cased.
        /// </summary>
        private static string m_GetBankNotificationSortedOrder(string p_sSortedColumn, string p_sSortedOrder)
        {
            // Any value other than "DESC", ignoring case and spaces, including null, falls back to
            // ASC.
            p_sSortedOrder = string.Equals((p_sSortedOrder ?? "").Trim(), "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
            switch (p_sSortedColumn.ToUpper())
            {
                // BANK sorts by two columns, both in the same direction.
                case "BANK":
                    return string.Format("LST.LIBBANK {0}, LST.ACCOUNTCURRENCY {0}", p_sSortedOrder);
                case "LIBBANK":
                    return string.Format("LST.BANKDESC {0}", p_sSortedOrder);
                case "CREATIONDATE":
                    return string.Format("LST.CREATIONDATE {0}", p_sSortedOrder);
                case "TOTDEBIT":
                    return string.Format("LST.SUMOFDEBITENTRIES {0}", p_sSortedOrder);
                case "TOTCREDIT":
                    return string.Format("LST.SUMOFCREDITENTRIES {0}", p_sSortedOrder);
                default:
                    // Other names keep only letters, digits and underscores, so "nb-ope" with ASC
                    // gives "LST.NBOPE ASC".
                    return string.Format("LST.{0} {1}", Regex.Replace(p_sSortedColumn.ToUpper(), "[^A-Z0-9_]", ""), p_sSortedOrder);
            }
        }
        // ECR TP-6155 - SMARTAPP BANK STATEMENTS ENTRIES - END - 24/03/2021
    }
}

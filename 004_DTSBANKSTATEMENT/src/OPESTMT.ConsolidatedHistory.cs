/*
 * Copies one ADODB recordset row into an OperationConsolidatedNotificationHisto, turning the
 * creation date into a culture short-date string and the debit and credit totals into
 * culture-formatted numbers whose decimal count depends on the row's account currency.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.SessionState;
using System.Web.Script.Serialization;

// Bibliothèques perso

using DORTAREN.SERVEROBRLib;

namespace DTSBANKSTATEMENT
{
    public partial class OPESTMT
    {
        #region méthodes
        private static void m_FillOperationConsolidatedNotificationHisto(OperationConsolidatedNotificationHisto p_oOperationConsolidatedNotificationHisto, ADODB.Recordset p_oRs, CultureInfo culture, List<Ccy> l_lstCcy)
        {
            // CREATIONDATE and NBACCOUNTS are cast directly, so a DBNull in either throws
            // InvalidCastException.
            p_oOperationConsolidatedNotificationHisto.creationdate = ((DateTime)p_oRs["CREATIONDATE"]).ToString("d", culture);
            p_oOperationConsolidatedNotificationHisto.nbaccounts = (int)p_oRs["NBACCOUNTS"];

            // Without an account currency, totdebit and totcredit stay unset, since no decimal
            // count can be looked up.
            if (!DBNull.Value.Equals(p_oRs["ACCOUNTCURRENCY"]))
            {
                short nbDecimal = m_GetCurrencynbDec(l_lstCcy, p_oRs["ACCOUNTCURRENCY"]);

                decimal TOTDEBIT = 0.0m;
                if (!DBNull.Value.Equals(p_oRs["TOTDEB"]))
                {
                    TOTDEBIT = (decimal)p_oRs["TOTDEB"];
                }
                // A null total becomes zero; with 2 decimals and invariant culture, 1234.5 is
                // written as "1,234.50".
                p_oOperationConsolidatedNotificationHisto.totdebit = TOTDEBIT.ToString(string.Format("N{0}", nbDecimal), culture);

                decimal TOTCREDIT = 0.0m;
                if (!DBNull.Value.Equals(p_oRs["TOTCRED"]))
                {
                    TOTCREDIT = (decimal)p_oRs["TOTCRED"];
                }
                p_oOperationConsolidatedNotificationHisto.totcredit = TOTCREDIT.ToString(string.Format("N{0}", nbDecimal), culture);
            }
            // A null count becomes 0 instead of staying unset.
            p_oOperationConsolidatedNotificationHisto.nbtype = !DBNull.Value.Equals(p_oRs["NBTYPE"]) ? (int)p_oRs["NBTYPE"] : 0;
            p_oOperationConsolidatedNotificationHisto.nbope = !DBNull.Value.Equals(p_oRs["NBOPE"]) ? (int)p_oRs["NBOPE"] : 0;
            p_oOperationConsolidatedNotificationHisto.corrdom = !DBNull.Value.Equals(p_oRs["CORRDOM"]) ? (int)p_oRs["CORRDOM"] : 0;
        }
        #endregion
    }
}

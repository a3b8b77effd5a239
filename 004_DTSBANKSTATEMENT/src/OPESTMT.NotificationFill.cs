/*
 * Copies one account row of an ADODB recordset into an OperationNotification, turning database
 * nulls into defaults and rendering the date and amounts as culture-specific strings. The account
 * currency is resolved first, because its decimal count, looked up in the currency list, sets the
 * precision of both totals.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DORTAREN.SERVEROBRLib;

namespace DTSBANKSTATEMENT
{
    public partial class OPESTMT
    {
        private static void m_FillOperationNotification(OperationNotification p_oOperationNotification, ADODB.Recordset p_oRs, CultureInfo culture, List<Ccy> l_lstCcy)
        {
            // A null currency falls back to "EUR", so the decimal lookup always receives a code.
            p_oOperationNotification.accountcurr = (System.DBNull.Value.Equals(p_oRs["ACCOUNTCURRENCY"]) ? "EUR" : p_oRs["ACCOUNTCURRENCY"]);
            // Must be set before the totals are formatted, since both format strings read it.
            p_oOperationNotification.accountcurrnbdec = m_GetCurrencynbDec(l_lstCcy, p_oOperationNotification.accountcurr);
            p_oOperationNotification.account = (p_oRs["LOCALACCOUNTID"]).Trim();
            p_oOperationNotification.description = System.DBNull.Value.Equals(p_oRs["ACCOUNTDESC"]) ? "" : (p_oRs["ACCOUNTDESC"]).Trim();
            p_oOperationNotification.origin = (p_oRs["ORIGIN"]).Trim();
            p_oOperationNotification.entity = (p_oRs["ENTITY"]).Trim();
            p_oOperationNotification.bank = p_oRs["LIBBANK"];
            // The "d" format gives the culture's short date pattern.
            p_oOperationNotification.creationdate = ((DateTime)p_oRs["CREATIONDATE"]).ToString("d", culture);
            // Null counts here and below become 0.
            p_oOperationNotification.nbtype = System.DBNull.Value.Equals(p_oRs["NBTYPE"]) ? 0 : (int)p_oRs["NBTYPE"];
            // With 2 decimals the format is "N2", so 1234.5 renders as "1,234.50" under en-US, and
            // a null sum renders as zero.
            p_oOperationNotification.totdebit = (System.DBNull.Value.Equals(p_oRs["SUMOFDEBITENTRIES"]) ? 0 : (Decimal)p_oRs["SUMOFDEBITENTRIES"]).ToString(String.Format("N{0}", p_oOperationNotification.accountcurrnbdec), culture);
            p_oOperationNotification.totcredit = (System.DBNull.Value.Equals(p_oRs["SUMOFCREDITENTRIES"]) ? 0 : (Decimal)p_oRs["SUMOFCREDITENTRIES"]).ToString(String.Format("N{0}", p_oOperationNotification.accountcurrnbdec), culture);
            p_oOperationNotification.nbope = System.DBNull.Value.Equals(p_oRs["NBOPE"]) ? 0 : (int)p_oRs["NBOPE"];
            p_oOperationNotification.corrdom = System.DBNull.Value.Equals(p_oRs["CORRDOM"]) ? 0 : (int)p_oRs["CORRDOM"];
        }
    }
}

/*
 * Copies one recordset row into an IntradayBalance object. Amounts become culture-formatted
 * strings whose precision is the account currency's decimal count. That count comes from the
 * currency list for the account currency, which falls back to "EUR" when the column is DBNull, so
 * the currency must be set before any amount is formatted. DBNull totals and counts become zero.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data.OleDb;
using System.Xml.Serialization;
using ADODB;
using System.Globalization;
using DORTAREN.SERVEROBRLib;

namespace DTSBANKSTATEMENT
{
    public partial class INTRASTMT
    {

        #region Private routines   

        #region m_FillIntradayBalance
        /// <summary>
        /// Method to fill Intraday Balances
        /// </summary>
        /// <param name="p_oIntradayBalance">Intraday Balance object to fill</param>
        /// <param name="p_oRs">Intraday Balance Recordset to get</param>
        /// <param name="culture">Culture used for decimal and dates with right format</param>
        /// <param name="l_lstCcy">Currency list used to get the number of decimals</param>
        /// <returns>None</returns>
        private static void m_FillIntradayBalance(IntradayBalance p_oIntradayBalance, Recordset p_oRs, CultureInfo culture, List<Ccy> l_lstCcy)
        {

            //--- Intraday Balance current
            p_oIntradayBalance.accountcurr = DBNull.Value.Equals(p_oRs["ACCOUNTCURRENCY"]) ? "EUR" : p_oRs["ACCOUNTCURRENCY"];
            // The looked-up count is appended to "N" for every amount below; with 2 decimals, "N2"
            // turns 1234.5 into "1,234.50" under en-US.
            p_oIntradayBalance.accountcurrnbdec = m_GetCurrencynbDec(l_lstCcy, p_oIntradayBalance.accountcurr);

            p_oIntradayBalance.account = p_oRs["LOCALACCOUNTID"].Trim();
            // Only the description falls back to an empty string on DBNull; the account, origin
            // and entity columns are trimmed as read.
            p_oIntradayBalance.description = (!DBNull.Value.Equals(p_oRs["ACCOUNTDESC"])) ? p_oRs["ACCOUNTDESC"].Trim() : "";
            p_oIntradayBalance.origin = p_oRs["ORIGIN"].Trim();
            p_oIntradayBalance.entity = p_oRs["ENTITY"].Trim();
            p_oIntradayBalance.bank = p_oRs["LIBBANK"];

            //--- Intraday current balances
            p_oIntradayBalance.closingamount = ((decimal)p_oRs["CLOSINGBALANCEAMOUNT"]).ToString("N" + p_oIntradayBalance.accountcurrnbdec, culture);
            // "d" writes the closing date as a short date only, whereas the next closing date at
            // "G" also carries the time.
            p_oIntradayBalance.closingdate = ((DateTime)p_oRs["CLOSINGBALANCEDATETIME"]).ToString("d", culture);
            p_oIntradayBalance.nextclosingamount = ((decimal)p_oRs["NEXTCLOSINGBALANCEAMOUNT"]).ToString("N" + p_oIntradayBalance.accountcurrnbdec, culture);
            p_oIntradayBalance.nextclosingdate = ((DateTime)p_oRs["NEXTCLOSINGBALANCEDATETIME"]).ToString("G", culture);

            //--- Total debits
            p_oIntradayBalance.totaldebit = ((!DBNull.Value.Equals(p_oRs["TOTALDEBIT"])) ? ((decimal)p_oRs["TOTALDEBIT"]) : 0).ToString("N" + p_oIntradayBalance.accountcurrnbdec, culture);
            // A DBNull debit count becomes 0, matching the zero total above, so accounts without
            // debits still show numbers.
            p_oIntradayBalance.nbdebit = (!DBNull.Value.Equals(p_oRs["NBDEBIT"])) ? (int)p_oRs["NBDEBIT"] : 0;

            //--- Total credits
            p_oIntradayBalance.totalcredit = ((!DBNull.Value.Equals(p_oRs["TOTALCREDIT"])) ? ((decimal)p_oRs["TOTALCREDIT"]) : 0).ToString("N" + p_oIntradayBalance.accountcurrnbdec, culture);
            // Credits follow the same zero fallback as debits for both total and count.
            p_oIntradayBalance.nbcredit = (!DBNull.Value.Equals(p_oRs["NBCREDIT"])) ? (int)p_oRs["NBCREDIT"] : 0;

        }
        #endregion
        #endregion
    }
}

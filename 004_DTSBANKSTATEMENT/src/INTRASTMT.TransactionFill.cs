/*
 * Copies one row of an ADODB recordset into an IntradayTransaction, turning dates and amounts into
 * strings formatted for the given culture. Amount and balance use the decimal count that
 * m_GetCurrencynbDec returns for the row's currency from the supplied currency list. The remaining
 * fields are then filled by m_FillAccountOtherInfos.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Schema;

namespace DTSBANKSTATEMENT
{
    public partial class INTRASTMT
    {
        /// <summary>
        /// Fill an IntradayTransaction with an ADODB Recordset
        /// </summary>
        private static void m_FillIntradayTransaction(IntradayTransaction p_oIntradayTransaction, ADODB.Recordset p_oRs, CultureInfo culture, List<DORTAREN.SERVEROBRLib.Ccy> l_lstCcy)
        {
            p_oIntradayTransaction.account = p_oRs["LOCALACCOUNTID"].Trim();
            p_oIntradayTransaction.accountcurr = DBNull.Value.Equals(p_oRs["ACCOUNTCURRENCY"]) ? "EUR" : p_oRs["ACCOUNTCURRENCY"]; //Default EUR
            p_oIntradayTransaction.origin = p_oRs["ORIGIN"];
            p_oIntradayTransaction.entity = p_oRs["ENTITY"];
            p_oIntradayTransaction.bank = p_oRs["LIBBANK"];
            // CLOSINGDATE, IDENTRY and NBDETAILS are cast without a DBNull check, so these columns
            // must hold values or the cast throws.
            p_oIntradayTransaction.closingdate = ((DateTime)p_oRs["CLOSINGDATE"]).ToString("d", culture);
            p_oIntradayTransaction.identry = (int)p_oRs["IDENTRY"];
            // DBNull becomes null here, so empty optional columns leave the property unset instead
            // of holding DBNull.
            p_oIntradayTransaction.type = DBNull.Value.Equals(p_oRs["TYPE"]) ? null : p_oRs["TYPE"];
            p_oIntradayTransaction.reference = DBNull.Value.Equals(p_oRs["REFERENCE"]) ? null : p_oRs["REFERENCE"];
            p_oIntradayTransaction.description = DBNull.Value.Equals(p_oRs["DESCRIPTION"]) ? null : p_oRs["DESCRIPTION"];
            p_oIntradayTransaction.currency = p_oRs["CURRENCY"];

            //Convert amount according to currency number of decimals
            short dec = m_GetCurrencynbDec(l_lstCcy, p_oIntradayTransaction.currency);
            // With 2 decimals the format is "N2", so 1234.5 becomes "1,234.50" under en-US.
            p_oIntradayTransaction.amount = ((decimal)p_oRs["AMOUNT"]).ToString(String.Format("N{0}", dec), culture);
            p_oIntradayTransaction.bookingdate = DBNull.Value.Equals(p_oRs["BOOKINGDATETIME"]) ? null : ((DateTime)p_oRs["BOOKINGDATETIME"]).ToString("d", culture);
            p_oIntradayTransaction.valuedate = DBNull.Value.Equals(p_oRs["VALUEDATETIME"]) ? null : ((DateTime)p_oRs["VALUEDATETIME"]).ToString("d", culture);
            p_oIntradayTransaction.nbdetails = (int)p_oRs["NBDETAILS"];
            // The balance is rounded with the transaction currency's decimals, not the account
            // currency's.
            p_oIntradayTransaction.signedbalance = DBNull.Value.Equals(p_oRs["SIGNEDBALANCE"]) ? null : ((decimal)p_oRs["SIGNEDBALANCE"]).ToString(String.Format("N{0}", dec), culture);
            // The otherinfos field is passed by ref, so the called method can replace the object
            // itself.
            m_FillAccountOtherInfos(ref p_oIntradayTransaction.otherinfos, p_oRs, culture, l_lstCcy, true);
        }
    }
}

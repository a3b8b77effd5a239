/*
 * Copies one recordset row into an AccountBalance and turns every amount into text, using the
 * account currency's decimal count and the given culture. The currency is resolved first, because
 * its decimal count drives the "N" format of each amount after it. Most optional amount columns
 * become zero and optional counts become 0 when DBNull, so they display as a formatted zero. The
 * p_bOpeDate flag chooses the closing figures: stored balance columns when set, or the calculated
 * closing amount dated with p_searchdate when not.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Web;
using ADODB;
using DTSBANKSTATEMENT;
using DORTAREN;

namespace DTSBANKSTATEMENT {
    /// <summary>
    /// Gère les statements de type ACCTSTMT (Account Statement)
    /// </summary>
    public partial class ACCTSTMT {

        /// <summary>
        /// Remplit un objet AccountBalance à partir d'un recordset
        /// </summary>
        private static void m_FillAccountBalance(ACCTSTMT.AccountBalance p_oAccountBalance, 
            Recordset p_oRs, 
            CultureInfo culture, 
            List<DORTAREN.SERVEROBRLib.Ccy> l_lstCcy, 
            DateTime p_searchdate, 
            bool p_bOpeDate) {

            // A DBNull currency falls back to "EUR". This must be set before the next line, since
            // accountcurrnbdec is looked up from it and every amount below is formatted with it.
            p_oAccountBalance.accountcurr = (p_oRs["ACCOUNTCURRENCY"] is DBNull ? "EUR" : p_oRs["ACCOUNTCURRENCY"]);
            // The decimal count comes from l_lstCcy via m_GetCurrencynbDec and builds the format
            // "N{n}". For example, n = 2 turns 1234.5 into "1,234.50" under en-US, while n = 0
            // would give "1,235".
            p_oAccountBalance.accountcurrnbdec = m_GetCurrencynbDec(l_lstCcy, p_oAccountBalance.accountcurr);
            // The account ID is trimmed with no DBNull test, so the row must carry it. The
            // description, by contrast, falls back to an empty string when DBNull.
            p_oAccountBalance.account = p_oRs["LOCALACCOUNTID"].Trim();
            p_oAccountBalance.description = (!(p_oRs["ACCOUNTDESC"] is DBNull) ? p_oRs["ACCOUNTDESC"].Trim() : "");
            p_oAccountBalance.origin = p_oRs["ORIGIN"].Trim();
            p_oAccountBalance.entity = p_oRs["ENTITY"].Trim();
            p_oAccountBalance.bank = p_oRs["LIBBANK"];
            // The last closing amount and date are cast straight from the row. A DBNull here makes
            // the cast throw, so these columns must be present. The date uses the culture's short
            // date pattern "d".
            p_oAccountBalance.lastclosingamount = ((decimal)p_oRs["LASTCLOSINGBALANCEAMOUNT"]).ToString($"N{p_oAccountBalance.accountcurrnbdec}", culture);
            p_oAccountBalance.lastclosingdate = ((DateTime)p_oRs["LASTCLOSINGBALANCEDATETIME"]).ToString("d", culture);
            // Each optional amount follows the same pattern: DBNull becomes decimal.Zero, is cast
            // to decimal, then formatted with the currency's decimals. The day totals come from
            // the _J columns.
            p_oAccountBalance.othertotal = ((decimal)(!(p_oRs["TOTAL_OTHER"] is DBNull) ? p_oRs["TOTAL_OTHER"] : decimal.Zero)).ToString($"N{p_oAccountBalance.accountcurrnbdec}", culture);
            p_oAccountBalance.totaldebit = ((decimal)(!(p_oRs["TOTALDEBIT_J"] is DBNull) ? p_oRs["TOTALDEBIT_J"] : decimal.Zero)).ToString($"N{p_oAccountBalance.accountcurrnbdec}", culture);
            // Counts stay numeric. A DBNull count becomes 0 rather than text.
            p_oAccountBalance.nbdebit = (int)(!(p_oRs["NBDEBIT_J"] is DBNull) ? p_oRs["NBDEBIT_J"] : 0);
            p_oAccountBalance.totalcredit = ((decimal)(!(p_oRs["TOTALCREDIT_J"] is DBNull) ? p_oRs["TOTALCREDIT_J"] : decimal.Zero)).ToString($"N{p_oAccountBalance.accountcurrnbdec}", culture);
            p_oAccountBalance.nbcredit = (int)(!(p_oRs["NBCREDIT_J"] is DBNull) ? p_oRs["NBCREDIT_J"] : 0);
            // The JPLUS1 columns feed the "next" totals and counts with the same null rules.
            p_oAccountBalance.nexttotaldebit = ((decimal)(!(p_oRs["TOTALDEBIT_JPLUS1"] is DBNull) ? p_oRs["TOTALDEBIT_JPLUS1"] : decimal.Zero)).ToString($"N{p_oAccountBalance.accountcurrnbdec}", culture);
            p_oAccountBalance.nextnbdebit = (int)(!(p_oRs["NBDEBIT_JPLUS1"] is DBNull) ? p_oRs["NBDEBIT_JPLUS1"] : 0);
            p_oAccountBalance.nexttotalcredit = ((decimal)(!(p_oRs["TOTALCREDIT_JPLUS1"] is DBNull) ? p_oRs["TOTALCREDIT_JPLUS1"] : decimal.Zero)).ToString($"N{p_oAccountBalance.accountcurrnbdec}", culture);
            p_oAccountBalance.nextnbcredit = (int)(!(p_oRs["NBCREDIT_JPLUS1"] is DBNull) ? p_oRs["NBCREDIT_JPLUS1"] : 0);
            // The INTRA_ columns repeat the same set of total, day and next-day figures. They fill
            // the intra fields under identical defaults.
            p_oAccountBalance.intraothertotal = ((decimal)(!(p_oRs["INTRA_TOTAL_OTHER"] is DBNull) ? p_oRs["INTRA_TOTAL_OTHER"] : decimal.Zero)).ToString($"N{p_oAccountBalance.accountcurrnbdec}", culture);
            p_oAccountBalance.intratotaldebit = ((decimal)(!(p_oRs["INTRA_TOTALDEBIT_J"] is DBNull) ? p_oRs["INTRA_TOTALDEBIT_J"] : decimal.Zero)).ToString($"N{p_oAccountBalance.accountcurrnbdec}", culture);
            p_oAccountBalance.intranbdebit = (int)(!(p_oRs["INTRA_NBDEBIT_J"] is DBNull) ? p_oRs["INTRA_NBDEBIT_J"] : 0);
            p_oAccountBalance.intratotalcredit = ((decimal)(!(p_oRs["INTRA_TOTALCREDIT_J"] is DBNull) ? p_oRs["INTRA_TOTALCREDIT_J"] : decimal.Zero)).ToString($"N{p_oAccountBalance.accountcurrnbdec}", culture);
            p_oAccountBalance.intranbcredit = (int)(!(p_oRs["INTRA_NBCREDIT_J"] is DBNull) ? p_oRs["INTRA_NBCREDIT_J"] : 0);
            p_oAccountBalance.intranexttotaldebit = ((decimal)(!(p_oRs["INTRA_TOTALDEBIT_JPLUS1"] is DBNull) ? p_oRs["INTRA_TOTALDEBIT_JPLUS1"] : decimal.Zero)).ToString($"N{p_oAccountBalance.accountcurrnbdec}", culture);
            p_oAccountBalance.intranextnbdebit = (int)(!(p_oRs["INTRA_NBDEBIT_JPLUS1"] is DBNull) ? p_oRs["INTRA_NBDEBIT_JPLUS1"] : 0);
            p_oAccountBalance.intranexttotalcredit = ((decimal)(!(p_oRs["INTRA_TOTALCREDIT_JPLUS1"] is DBNull) ? p_oRs["INTRA_TOTALCREDIT_JPLUS1"] : decimal.Zero)).ToString($"N{p_oAccountBalance.accountcurrnbdec}", culture);
            p_oAccountBalance.intranextnbcredit = (int)(!(p_oRs["INTRA_NBCREDIT_JPLUS1"] is DBNull) ? p_oRs["INTRA_NBCREDIT_JPLUS1"] : 0);
            // The calculated closing amount and variation, for both the current and next figures,
            // default to zero when DBNull. A missing value therefore shows as, say, "0.00" rather
            // than being left empty.
            p_oAccountBalance.calcclosingamount = ((decimal)(!(p_oRs["CALC_CLOSINGBALANCEAMOUNT"] is DBNull) ? p_oRs["CALC_CLOSINGBALANCEAMOUNT"] : decimal.Zero)).ToString($"N{p_oAccountBalance.accountcurrnbdec}", culture);
            p_oAccountBalance.nextcalcclosingamount = ((decimal)(!(p_oRs["NEXT_CALC_CLOSINGBALANCEAMOUNT"] is DBNull) ? p_oRs["NEXT_CALC_CLOSINGBALANCEAMOUNT"] : decimal.Zero)).ToString($"N{p_oAccountBalance.accountcurrnbdec}", culture);
            p_oAccountBalance.calcvariation = ((decimal)(!(p_oRs["CALC_VARIATION"] is DBNull) ? p_oRs["CALC_VARIATION"] : decimal.Zero)).ToString($"N{p_oAccountBalance.accountcurrnbdec}", culture);
            p_oAccountBalance.nextcalcvariation = ((decimal)(!(p_oRs["NEXT_CALC_VARIATION"] is DBNull) ? p_oRs["NEXT_CALC_VARIATION"] : decimal.Zero)).ToString($"N{p_oAccountBalance.accountcurrnbdec}", culture);

            // With p_bOpeDate set, the stored opening and closing balances are used. The opening,
            // closing and closing-date columns must be non-null, since they are cast directly.
            if (p_bOpeDate) {
                p_oAccountBalance.openingamount = ((decimal)p_oRs["OPENINGBALANCEAMOUNT"]).ToString($"N{p_oAccountBalance.accountcurrnbdec}", culture);
                p_oAccountBalance.closingamount = ((decimal)p_oRs["CLOSINGBALANCEAMOUNT"]).ToString($"N{p_oAccountBalance.accountcurrnbdec}", culture);
                p_oAccountBalance.closingdate = ((DateTime)p_oRs["CLOSINGBALANCEDATETIME"]).ToString("d", culture);
                // Unlike amounts, the next opening and closing dates stay null when DBNull. This
                // lets a caller tell a missing date from a real one.
                p_oAccountBalance.nextopeningdate = (!(p_oRs["NEXTOPENINGBALANCEDATETIME"] is DBNull) ? ((DateTime)p_oRs["NEXTOPENINGBALANCEDATETIME"]).ToString("d", culture) : null);
                p_oAccountBalance.nextclosingdate = (!(p_oRs["NEXTCLOSINGBALANCEDATETIME"] is DBNull) ? ((DateTime)p_oRs["NEXTCLOSINGBALANCEDATETIME"]).ToString("d", culture) : null);
                p_oAccountBalance.nextopeningamount = ((decimal)(!(p_oRs["NEXTOPENINGBALANCEAMOUNT"] is DBNull) ? p_oRs["NEXTOPENINGBALANCEAMOUNT"] : decimal.Zero)).ToString($"N{p_oAccountBalance.accountcurrnbdec}", culture);
                p_oAccountBalance.nextclosingamount = ((decimal)(!(p_oRs["NEXTCLOSINGBALANCEAMOUNT"] is DBNull) ? p_oRs["NEXTCLOSINGBALANCEAMOUNT"] : decimal.Zero)).ToString($"N{p_oAccountBalance.accountcurrnbdec}", culture);
                // The four type fields are cast directly to int with no DBNull fallback. Their
                // columns must be filled whenever p_bOpeDate is true.
                p_oAccountBalance.typeclosingamount = (int)p_oRs["TYPE_CLOSINGBALANCEAMOUNT"];
                p_oAccountBalance.nexttypeclosingamount = (int)p_oRs["NEXT_TYPE_CLOSINGBALANCEAMOUNT"];
                p_oAccountBalance.typevariation = (int)p_oRs["TYPE_VARIATION"];
                p_oAccountBalance.nexttypevariation = (int)p_oRs["NEXT_TYPE_VARIATION"];
            } else {
                // Without p_bOpeDate, the closing amount is taken from the calculated column and
                // cast directly, so a DBNull here throws. This differs from calcclosingamount
                // above, which defaults to zero. Opening amount, next dates, next balances and
                // type fields are not assigned on this path.
                p_oAccountBalance.closingamount = ((decimal)p_oRs["CALC_CLOSINGBALANCEAMOUNT"]).ToString($"N{p_oAccountBalance.accountcurrnbdec}", culture);
                // The closing date is the search date itself, formatted with the culture's short
                // date pattern, rather than a date read from the row.
                p_oAccountBalance.closingdate = p_searchdate.ToString("d", culture);
            }
        }
    }

}

/*
 * Copies one row of an ADODB recordset into a StatusTransaction. Database nulls become empty
 * strings and text is trimmed. Dates and amounts are formatted with the given culture, and some
 * pairs of columns are joined into one display string. Amount precision comes from
 * m_GetCurrencynbDec, which looks up the row's currency in the supplied list. The remaining
 * details are filled by m_FillOtherInfos. Every read uses the recordset's current row, so the
 * caller must position it first.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using DORTAREN;
using ADODB;
namespace DTSBANKSTATEMENT
{
    public partial class STATUSSTMT
    {
        /// <summary>
        /// Columns read without a DBNull check (IDTRS, VPNAME, MESSAGEBIC,
        /// ORIGINALPAYMENTINFORMATIONIDEN, CREATIONDATETIME) are cast directly, so a null in any of
        /// them makes the cast throw.
        /// </summary>
        private static void m_FillStatusTransaction(StatusTransaction p_oStatusTransaction, ADODB.Recordset p_oRs, System.Globalization.CultureInfo culture, List<DORTAREN.SERVEROBRLib.Ccy> l_lstCcy)
        {
            p_oStatusTransaction.idtrn = ((int)p_oRs["IDTRS"]).ToString();
            p_oStatusTransaction.origin = ((string)p_oRs["VPNAME"]).Trim();
            p_oStatusTransaction.bank = (string)p_oRs["MESSAGEBIC"];
            p_oStatusTransaction.libbank = (object)p_oRs["BANKDESC"] == DBNull.Value ? "" : ((string)p_oRs["BANKDESC"]).Trim();
            p_oStatusTransaction.trnid = (object)p_oRs["TRNID"] == DBNull.Value ? "" : (string)p_oRs["TRNID"];
            p_oStatusTransaction.remid = ((string)p_oRs["ORIGINALPAYMENTINFORMATIONIDEN"]).Trim();
            string REMITTANCEINFORMATIONUNSTRUCTURED = (object)p_oRs["REMITTANCEINFORMATIONUNSTRUCTU"] == DBNull.Value ? "" : ((string)p_oRs["REMITTANCEINFORMATIONUNSTRUCTU"]).Trim();
            string REMITTANCEINFORMATIONSTRUCTURED = (object)p_oRs["REMITTANCEINFORMATIONSTRUCTURE"] == DBNull.Value ? "" : ((string)p_oRs["REMITTANCEINFORMATIONSTRUCTURE"]).Trim();
            // The two remittance texts are joined with " / " only when both are non-empty, so "INV
            // 12" and "REF9" give "INV 12 / REF9". If only one is non-empty it is used alone, and
            // if both are empty the result is "".
            p_oStatusTransaction.description = REMITTANCEINFORMATIONUNSTRUCTURED != "" && REMITTANCEINFORMATIONSTRUCTURED != "" ? REMITTANCEINFORMATIONUNSTRUCTURED + " / " + REMITTANCEINFORMATIONSTRUCTURED : REMITTANCEINFORMATIONUNSTRUCTURED + REMITTANCEINFORMATIONSTRUCTURED;
            string ACCOUNT = (object)p_oRs["ACCOUNT"] == DBNull.Value ? "" : ((string)p_oRs["ACCOUNT"]).Trim();
            // When ACCOUNT is empty, account is not assigned and keeps whatever value the object
            // already had. Otherwise the currency is appended as " - " plus its code, but only if
            // that column is present.
            if (ACCOUNT != "")
                p_oStatusTransaction.account = ACCOUNT + ((object)p_oRs["ACCOUNTCURRENCY"] == DBNull.Value ? "" : (" - " + ((string)p_oRs["ACCOUNTCURRENCY"]).Trim()));
            p_oStatusTransaction.accountowner = (object)p_oRs["ACCOUNTOWNER"] == DBNull.Value ? "" : ((string)p_oRs["ACCOUNTOWNER"]).Trim();
            p_oStatusTransaction.status = (object)p_oRs["TRANSACTIONSTATUS"] == DBNull.Value ? "" : ((string)p_oRs["TRANSACTIONSTATUS"]).Trim();
            // "d" is the culture's short date pattern, so the same date prints differently under
            // different cultures.
            p_oStatusTransaction.statusdate = ((DateTime)p_oRs["CREATIONDATETIME"]).ToString("d", culture);
            p_oStatusTransaction.execdate = (object)p_oRs["EXECDATE"] == DBNull.Value ? "" : ((DateTime)p_oRs["EXECDATE"]).ToString("d", culture);
            string l_strCurrSource = (object)p_oRs["ORIGINALTRNINSTRUCTEDAMOUNTCUR"] == DBNull.Value ? null : ((string)p_oRs["ORIGINALTRNINSTRUCTEDAMOUNTCUR"]).Trim();
            // -1 means no currency precision is known, which selects default decimal formatting
            // below.
            short knb_dec = -1;
            if (l_strCurrSource != null)
                knb_dec = m_GetCurrencynbDec(l_lstCcy, l_strCurrSource);
            string l_str1;
            if ((object)p_oRs["ORIGINALTRNINSTRUCTEDAMOUNT"] == DBNull.Value)
                l_str1 = "";
            else
            {
                decimal l_deTrnAmount = (decimal)p_oRs["ORIGINALTRNINSTRUCTEDAMOUNT"];
                // With knb_dec 2 under an English culture, 1234.5 prints as "1,234.50". With -1
                // the null format applies default formatting, which has no group separators.
                l_str1 = l_deTrnAmount.ToString(knb_dec == -1 ? null : string.Format("N{0}", knb_dec), culture);
            }

            // A missing amount leaves amount empty even when a currency is present. Otherwise the
            // currency code follows the amount after one space.
            p_oStatusTransaction.amount = l_str1 == "" ? "" : l_str1 + (l_strCurrSource == null ? "" : " " + l_strCurrSource);
            p_oStatusTransaction.idendid = (object)p_oRs["ORIGINALENDTOENDID"] == DBNull.Value ? "" : ((string)p_oRs["ORIGINALENDTOENDID"]).Trim();
            p_oStatusTransaction.idinstrid = (object)p_oRs["ORIGINALINSTRUCTIONID"] == DBNull.Value ? "" : ((string)p_oRs["ORIGINALINSTRUCTIONID"]).Trim();
            p_oStatusTransaction.iduetr = (object)p_oRs["ORIGINALUETR"] == DBNull.Value ? "" : ((string)p_oRs["ORIGINALUETR"]).Trim();
            p_oStatusTransaction.statusreasoncode = (object)p_oRs["REASONCODE"] == DBNull.Value ? "" : ((string)p_oRs["REASONCODE"]).Trim();
            string l_strOriginatorName = (object)p_oRs["ORIGINATORNAME"] == DBNull.Value ? "" : ((string)p_oRs["ORIGINATORNAME"]).Trim();
            string l_strOriginatorID = (object)p_oRs["ORIGINATORID"] == DBNull.Value ? "" : ((string)p_oRs["ORIGINATORID"]).Trim();
            // Originator name and ID use the same join rule as the description: " / " between them
            // only when both are non-empty.
            p_oStatusTransaction.statusorigin = l_strOriginatorName != "" && l_strOriginatorID != "" ? l_strOriginatorName + " / " + l_strOriginatorID : l_strOriginatorName + l_strOriginatorID;
            p_oStatusTransaction.statusinfos = (object)p_oRs["ADDITIONALINFORMATION"] == DBNull.Value ? "" : ((string)p_oRs["ADDITIONALINFORMATION"]).Trim();
            p_oStatusTransaction.statusid = (object)p_oRs["STATUSIDENTIFICATION"] == DBNull.Value ? "" : ((string)p_oRs["STATUSIDENTIFICATION"]).Trim();
            // The currency variable is reused for the equivalent amount. knb_dec is reset just
            // after so the instructed currency's precision does not carry over.
            l_strCurrSource = (object)p_oRs["ORIGINALTRNEQUIVALENTAMOUNTCUR"] == DBNull.Value ? null : ((string)p_oRs["ORIGINALTRNEQUIVALENTAMOUNTCUR"]).Trim();
            knb_dec = -1;
            if (l_strCurrSource != null)
                knb_dec = m_GetCurrencynbDec(l_lstCcy, l_strCurrSource);
            string l_str2;
            // A zero equivalent amount is blanked only while knb_dec is still -1. With a known
            // precision, zero is shown, for example "0.00" followed by the currency code.
            if ((object)p_oRs["ORIGINALTRNEQUIVALENTAMOUNT"] == DBNull.Value || ((decimal)p_oRs["ORIGINALTRNEQUIVALENTAMOUNT"] == decimal.Zero && knb_dec == -1))
                l_str2 = "";
            else
            {
                decimal l_deTrnEqAmount = (decimal)p_oRs["ORIGINALTRNEQUIVALENTAMOUNT"];
                l_str2 = l_deTrnEqAmount.ToString(knb_dec == -1 ? null : string.Format("N{0}", knb_dec), culture);
            }

            p_oStatusTransaction.amountequiv = l_str2 == "" ? "" : l_str2 + (l_strCurrSource == null ? "" : " " + l_strCurrSource);
            p_oStatusTransaction.amountcurrtrn = (object)p_oRs["ORIGINALTRNCURRENCYOFTRANSFER"] == DBNull.Value ? "" : ((string)p_oRs["ORIGINALTRNCURRENCYOFTRANSFER"]).Trim();
            // otherinfos is passed by ref, so m_FillOtherInfos can assign a new value into the
            // field itself.
            m_FillOtherInfos(ref p_oStatusTransaction.otherinfos, p_oRs, culture, l_lstCcy);
        }
    }
}

/*
 * Turns one ADODB recordset row of remittance status data into a StatusRemittance object for
 * display. The single static method reads named columns, trims text, maps database nulls to empty
 * strings or sentinel numbers, and formats dates and amounts with the caller's culture. Amount
 * decimals come from the currency list passed in, looked up by the row's payment currency. The
 * same precision is reused for the per-status breakdown packed into the IDSTATUS column.
 */
using ADODB;
using System;
using System.Globalization;
using System.Collections.Generic;
using DORTAREN.SERVEROBRLib;

namespace DTSBANKSTATEMENT
{
    public partial class STATUSSTMT
    {
        #region LINKEDVOUCHER

        private static void m_FillStatusRemittance(StatusRemittance p_oStatusRemittance, Recordset p_oRs, CultureInfo culture, List<Ccy> l_lstCcy)
        {
            // IDRM, VPNAME and CREATIONDATETIME are cast without a DBNull check, so the row must
            // carry values in these columns.
            p_oStatusRemittance.idrem = ((int)p_oRs["IDRM"]).ToString();
            p_oStatusRemittance.origin = ((string)p_oRs["VPNAME"]).Trim();
            p_oStatusRemittance.bank = p_oRs["MESSAGEBIC"];
            p_oStatusRemittance.libbank = (!p_oRs["BANKDESC"].Equals(System.DBNull.Value) ? ((string)p_oRs["BANKDESC"]).Trim() : "");

            p_oStatusRemittance.remid = p_oRs["ORIGINALPAYMENTINFORMATIONIDEN"];

            string l_sidacc = (!p_oRs["ACCOUNT"].Equals(System.DBNull.Value) ? ((string)p_oRs["ACCOUNT"]).Trim() : "");
            if (l_sidacc != "")
            {
                // The currency suffix is only added when an account exists, giving for example
                // "ACC1 - EUR", or just "ACC1" when the account currency is null.
                p_oStatusRemittance.account = l_sidacc + (!p_oRs["ACCOUNTCURRENCY"].Equals(System.DBNull.Value) ? " - " + ((string)p_oRs["ACCOUNTCURRENCY"]).Trim() : "");
            }

            p_oStatusRemittance.accountowner = (!p_oRs["ACCOUNTOWNER"].Equals(System.DBNull.Value) ? ((string)p_oRs["ACCOUNTOWNER"]).Trim() : "");
            p_oStatusRemittance.status = (!p_oRs["PAYMENTINFORMATIONSTATUS"].Equals(System.DBNull.Value) ? ((string)p_oRs["PAYMENTINFORMATIONSTATUS"]).Trim() : "");
            p_oStatusRemittance.statusdate = ((DateTime)p_oRs["CREATIONDATETIME"]).ToString("d", culture);
            p_oStatusRemittance.execdate = (!p_oRs["EXECUTIONDATE"].Equals(System.DBNull.Value) ? ((DateTime)p_oRs["EXECUTIONDATE"]).ToString("d", culture) : "");

            string l_samount = "";
            string l_scy = (!p_oRs["PAYMENTCURRENCY"].Equals(System.DBNull.Value) ? ((string)p_oRs["PAYMENTCURRENCY"]).Trim() : null);

            // -1 marks that no payment currency was given, so no lookup is done.
            short l_snbdec = -1;
            if (l_scy != null)
                l_snbdec = m_GetCurrencynbDec(l_lstCcy, l_scy);

            if (!p_oRs["ORIGINALCONTROLSUM"].Equals(System.DBNull.Value))
            {
                decimal l_dbamt = (decimal)p_oRs["ORIGINALCONTROLSUM"];
                // Without a known precision, two decimals are used; for example, 1234.5 with N2
                // under en-US gives "1,234.50".
                l_samount = l_dbamt.ToString(l_snbdec == -1 ? string.Format("N{0}", 2) : string.Format("N{0}", l_snbdec), culture);
            }

            if (l_samount != "")
                p_oStatusRemittance.amount = l_samount + (l_scy != null ? " " + l_scy : "");

            p_oStatusRemittance.idnbtrn = !p_oRs["ORIGINALNUMBEROFTRANSACTIONS"].Equals(System.DBNull.Value) ? (int)p_oRs["ORIGINALNUMBEROFTRANSACTIONS"] : -1;
            if (p_oRs["IDSTATUS"].Equals(System.DBNull.Value))
                p_oStatusRemittance.idstatus = null;
            else
            {
                // Each 'µ'-separated entry holds '~'-separated fields: status, transaction count
                // and amount, so every entry needs at least three fields.
                string[] l_tab = ((string)p_oRs["IDSTATUS"]).Split('µ');
                p_oStatusRemittance.idstatus = new List<RemStatus>();
                for (int i = 0; i < l_tab.Length; i++)
                {
                    string[] l_details = l_tab[i].Split('~');
                    p_oStatusRemittance.idstatus.Add(new RemStatus()
                    {
                        status = l_details[0],
                        nbtrn = l_details[1],
                        amount = (l_details[2] != _NULL_ && (Convert.ToDecimal(l_details[2], CultureInfo.InvariantCulture) != 0 || l_snbdec != -1)) ? Convert.ToDecimal(l_details[2], CultureInfo.InvariantCulture).ToString(l_snbdec == -1 ? null : string.Format("N{0}", l_snbdec), culture) + " " + l_scy : null,
                    });
                }
            }
            p_oStatusRemittance.idultimate = !p_oRs["ULTIMATE"].Equals(System.DBNull.Value) ? ((string)p_oRs["ULTIMATE"]).Trim() : "";
            p_oStatusRemittance.statusreasoncode = !p_oRs["REASONCODE"].Equals(System.DBNull.Value) ? ((string)p_oRs["REASONCODE"]).Trim() : "";


            string l_sname, l_sid;
            l_sname = !p_oRs["ORIGINATORNAME"].Equals(System.DBNull.Value) ? ((string)p_oRs["ORIGINATORNAME"]).Trim() : "";
            l_sid = !p_oRs["ORIGINATORID"].Equals(System.DBNull.Value) ? ((string)p_oRs["ORIGINATORID"]).Trim() : "";
            // " / " joins name and id only when both are present; otherwise whichever one is
            // non-empty is used alone.
            p_oStatusRemittance.statusorigin = (l_sname != "" && l_sid != "") ? l_sname + " / " + l_sid : l_sname + l_sid;
            p_oStatusRemittance.statusinfos = !p_oRs["ADDITIONALINFORMATION"].Equals(System.DBNull.Value) ? ((string)p_oRs["ADDITIONALINFORMATION"]).Trim() : "";

            // A null NBTRN becomes 0, whereas a null original count above becomes -1.
            p_oStatusRemittance.nbtrn = !p_oRs["NBTRN"].Equals(System.DBNull.Value) ? (int)p_oRs["NBTRN"] : 0;
        }
        #endregion
    }
}

/*
 * Copies the current row of an ADODB recordset into a new OtherInfos object, one column per field.
 * Database nulls become null fields, text columns are trimmed, date columns are rendered as
 * culture-specific short dates, and the amendment indicator becomes a numeric string defaulting to
 * "0". The method is static and keeps no state between calls, so the caller must position the
 * recordset on the wanted row first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlClient;
using System.Web;
using DORTAREN;

namespace DTSBANKSTATEMENT
{
    public partial class STATUSSTMT
    {
        /// <summary>
        /// Fills the caller's OtherInfos variable through ref; the culture argument decides how
        /// every date column is written as text.
        /// </summary>
        private static void m_FillOtherInfos(ref OtherInfos p_otherinfos, ADODB.Recordset p_oRs, System.Globalization.CultureInfo culture, List<DORTAREN.SERVEROBRLib.Ccy> l_lstCcy)
        {
            // Any object the caller passed in is dropped; afterwards the caller's variable refers
            // to this new instance, with every field assigned below.
            p_otherinfos = new OtherInfos();
            // Each text column is tested against DBNull first, so a database null becomes a null
            // field instead of reaching Trim.
            p_otherinfos.accsrvref = DBNull.Value.Equals(p_oRs["ACCOUNTSERVICERREFERENCE"]) ? null : p_oRs["ACCOUNTSERVICERREFERENCE"].Trim();
            p_otherinfos.credschid = DBNull.Value.Equals(p_oRs["CREDITORSCHEMEIDENTIFICATION"]) ? null : p_oRs["CREDITORSCHEMEIDENTIFICATION"].Trim();
            p_otherinfos.instrprio = DBNull.Value.Equals(p_oRs["INSTRUCTIONPRIORITY"]) ? null : p_oRs["INSTRUCTIONPRIORITY"].Trim();
            p_otherinfos.seqtyp = DBNull.Value.Equals(p_oRs["SEQUENCETYPE"]) ? null : p_oRs["SEQUENCETYPE"].Trim();
            p_otherinfos.catpurp = DBNull.Value.Equals(p_oRs["CATEGORYPURPOSE"]) ? null : p_oRs["CATEGORYPURPOSE"].Trim();
            p_otherinfos.paymeth = DBNull.Value.Equals(p_oRs["PAYMENTMETHOD"]) ? null : p_oRs["PAYMENTMETHOD"].Trim();
            p_otherinfos.mdteid = DBNull.Value.Equals(p_oRs["MANDATEIDENTIFICATION"]) ? null : p_oRs["MANDATEIDENTIFICATION"].Trim();
            // The "d" format is the culture's short date pattern: en-US gives month/day/year,
            // de-DE gives day.month.year. The cast throws if the column holds something other than
            // a DateTime.
            p_otherinfos.mdtedatsign = DBNull.Value.Equals(p_oRs["MANDATEDATEOFSIGNATURE"]) ? null : ((DateTime)p_oRs["MANDATEDATEOFSIGNATURE"]).ToString("d", culture);
            p_otherinfos.mdtefircolldat = DBNull.Value.Equals(p_oRs["MANDATEFIRSTCOLLECTIONDATE"]) ? null : ((DateTime)p_oRs["MANDATEFIRSTCOLLECTIONDATE"]).ToString("d", culture);
            p_otherinfos.mdtefincolldat = DBNull.Value.Equals(p_oRs["MANDATEFINALCOLLECTIONDATE"]) ? null : ((DateTime)p_oRs["MANDATEFINALCOLLECTIONDATE"]).ToString("d", culture);
            p_otherinfos.mdtefreq = DBNull.Value.Equals(p_oRs["MANDATEFREQUENCY"]) ? null : p_oRs["MANDATEFREQUENCY"].Trim();
            // Unlike the other columns, a null here yields "0" rather than null. Otherwise the
            // value must unbox as an int, so a stored 1 becomes "1"; any other numeric type makes
            // the cast throw.
            p_otherinfos.mdteamendind = DBNull.Value.Equals(p_oRs["MANDATEAMENDMENTINDICATOR"]) ? "0" : ((int)p_oRs["MANDATEAMENDMENTINDICATOR"]).ToString();
            p_otherinfos.origmdteid = DBNull.Value.Equals(p_oRs["ORIGINALMANDATEIDENTIFICATION"]) ? null : p_oRs["ORIGINALMANDATEIDENTIFICATION"].Trim();
            p_otherinfos.origcredschid = DBNull.Value.Equals(p_oRs["ORIGINALCREDITORSCHEMEIDENTIFI"]) ? null : p_oRs["ORIGINALCREDITORSCHEMEIDENTIFI"].Trim();
            p_otherinfos.origcredagid = DBNull.Value.Equals(p_oRs["ORIGINALCREDITORAGENTBIC"]) ? null : p_oRs["ORIGINALCREDITORAGENTBIC"].Trim();
            p_otherinfos.origdebname = DBNull.Value.Equals(p_oRs["ORIGINALDEBTORNAME"]) ? null : p_oRs["ORIGINALDEBTORNAME"].Trim();
            p_otherinfos.origdebiban = DBNull.Value.Equals(p_oRs["ORIGINALDEBTORIBAN"]) ? null : p_oRs["ORIGINALDEBTORIBAN"].Trim();
            p_otherinfos.origdebagid = DBNull.Value.Equals(p_oRs["ORIGINALDEBTORAGENTBIC"]) ? null : p_oRs["ORIGINALDEBTORAGENTBIC"].Trim();
            // Formatted the same way as the mandate dates, so all date fields share one culture's
            // pattern.
            p_otherinfos.origfincolldat = DBNull.Value.Equals(p_oRs["ORIGINALFINALCOLLECTIONDATE"]) ? null : ((DateTime)p_oRs["ORIGINALFINALCOLLECTIONDATE"]).ToString("d", culture);
            p_otherinfos.origfreq = DBNull.Value.Equals(p_oRs["ORIGINALFREQUENCY"]) ? null : p_oRs["ORIGINALFREQUENCY"].Trim();
            // The debtor block (ultimate name, name, IBAN, agent BIC) uses the same null-or-trim
            // rule as the creditor block that follows.
            p_otherinfos.ultdebname = DBNull.Value.Equals(p_oRs["ULTIMATEDEBTORNAME"]) ? null : p_oRs["ULTIMATEDEBTORNAME"].Trim();
            p_otherinfos.debname = DBNull.Value.Equals(p_oRs["DEBTORNAME"]) ? null : p_oRs["DEBTORNAME"].Trim();
            p_otherinfos.debiban = DBNull.Value.Equals(p_oRs["DEBTORIBAN"]) ? null : p_oRs["DEBTORIBAN"].Trim();
            p_otherinfos.debagid = DBNull.Value.Equals(p_oRs["DEBTORAGENTBIC"]) ? null : p_oRs["DEBTORAGENTBIC"].Trim();
            p_otherinfos.ultcredname = DBNull.Value.Equals(p_oRs["ULTIMATECREDITORNAME"]) ? null : p_oRs["ULTIMATECREDITORNAME"].Trim();
            p_otherinfos.credname = DBNull.Value.Equals(p_oRs["CREDITORNAME"]) ? null : p_oRs["CREDITORNAME"].Trim();
            p_otherinfos.crediban = DBNull.Value.Equals(p_oRs["CREDITORIBAN"]) ? null : p_oRs["CREDITORIBAN"].Trim();
            // After this last assignment the object is complete; nothing else is read from the
            // recordset.
            p_otherinfos.credagid = DBNull.Value.Equals(p_oRs["CREDITORAGENTBIC"]) ? null : p_oRs["CREDITORAGENTBIC"].Trim();
        }
    }
}

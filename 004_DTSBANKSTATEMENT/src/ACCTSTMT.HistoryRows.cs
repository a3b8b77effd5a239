/*
 * Turns one balance-history row of an ADODB recordset into an AccountBalanceHisto whose amounts
 * and dates are already display strings. The caller supplies the recordset, positioned on the row
 * to read, along with the culture and the currency list. Dates are written with the culture's
 * short-date pattern. Each amount uses the same decimal count, taken from the row's account
 * currency, so every money field on one object is formatted alike. Counts and type codes stay
 * integers.
 */
#pragma warning disable CA1416 // 'DirectoryInfo.GetAccessControl()' is unsupported on: 'ios', 'maccatalyst', 'tvos'
namespace DTSBANKSTATEMENT
{
    using System;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.IO;
    using System.Web;
    using Newtonsoft.Json;

#pragma warning disable CS8981 // Le nom de type contient uniquement des caractères ASCII de petite casse. De tels noms peuvent devenir réservés pour la langue.
#pragma warning disable CS0105 // L'espace de noms using a déjà été inclus

    using DORTAREN;
    using DORTAREN.SERVEROBRLib;

    using ADODB;

    using System.Threading;

    using System.Net.Http;

    // Les exégètes et implémentations liés à l'enregistrement de traces
    // Les exégètes et implémentations liés à l'enregistrement de traces

    // Les exégètes et implémentations liés à accès aux bases de données
    //pour SqlConnection 
    using System.Data.SqlClient;
    // pour EntityFramework
    //pour Linq*

    using ADODB;

    using System.Net.Http;
    using System.Net.Http.Headers;

    using System.Security.Cryptography;
    using System.Globalization;

#pragma warning restore CS0105 // L'espace de noms using a déjà été inclus
#pragma warning restore CS8981 // Le nom de type contient uniquement des caractères ASCII de petite casse. De tels noms peuvent devenir réservés pour la langue.


    /// <summary>
    /// Class ACCTSTMT
    /// </summary>


    #region Class ACCTSTMT
    public partial class ACCTSTMT
    {
        #region private static void m_FillAccountBalanceHisto(AccountBalanceHisto p_oAccountBalanceHisto, Recordset p_oRs,CultureInfo culture,  List<Ccy> l_lstCcy)
        /// <summary>
        /// private static void m_FillAccountBalanceHisto(AccountBalanceHisto p_oAccountBalanceHisto, Recordset p_oRs,CultureInfo culture,  List<Ccy> l_lstCcy)
        /// </summary>
        /// <param name="p_oAccountBalanceHisto"></param>
        /// <param name="p_oRs"></param>
        /// <param name="culture"></param>
        /// <param name="l_lstCcy"></param>
        private static void m_FillAccountBalanceHisto(AccountBalanceHisto p_oAccountBalanceHisto, Recordset p_oRs,CultureInfo culture,  List<Ccy> l_lstCcy) {
            // EVTDATE must hold a date, because the cast has no DBNull check. The "d" pattern
            // gives the culture's short date with no time part.
            p_oAccountBalanceHisto.evtdate = ((DateTime)p_oRs["EVTDATE"]).ToString("d", culture);

            // Worked out once per row and reused in every N format below, so that balance, totals
            // and variation all show the same precision.
            short l_nbDec = m_GetCurrencynbDec(l_lstCcy, p_oRs["ACCOUNTCURRENCY"]);

            // With a decimal count of 2 and an en-US culture, 1234.5 becomes "1,234.50". A culture
            // that uses a comma as the decimal mark changes the separators in the same way.
            p_oAccountBalanceHisto.balance = ((decimal)p_oRs["BALANCE"]).ToString(String.Format("N{0}", l_nbDec), culture);
            p_oAccountBalanceHisto.balanceinitdate = ((DateTime)p_oRs["BALANCEINITDATETIME"]).ToString("d", culture);
            p_oAccountBalanceHisto.balanceinitamount = ((decimal)p_oRs["BALANCEINITAMOUNT"]).ToString(String.Format("N{0}", l_nbDec), culture);

            // TYPE_BALANCE, like BALANCE, VARIATION and TYPE_VARIATION, is cast without a DBNull
            // check, so the row must always carry a value for it.
            p_oAccountBalanceHisto.typebalance = (int)(p_oRs["TYPE_BALANCE"]);
            // A DBNull total is replaced by 0 before formatting, so it shows as "0.00" for two
            // decimals and never as an empty string.
            p_oAccountBalanceHisto.othertotal = (System.DBNull.Value.Equals(p_oRs["TOTAL_OTHER"]) ? 0M : (decimal)p_oRs["TOTAL_OTHER"]).ToString(String.Format("N{0}", l_nbDec), culture);

            p_oAccountBalanceHisto.intraothertotal = (System.DBNull.Value.Equals(p_oRs["INTRA_TOTAL_OTHER"]) ? 0M : (decimal)p_oRs["INTRA_TOTAL_OTHER"]).ToString(String.Format("N{0}", l_nbDec), culture);
            
            p_oAccountBalanceHisto.totalcredit = (System.DBNull.Value.Equals(p_oRs["TOTALCREDIT"]) ? 0M : (decimal)p_oRs["TOTALCREDIT"]).ToString(String.Format("N{0}", l_nbDec), culture);
            p_oAccountBalanceHisto.totaldebit = (System.DBNull.Value.Equals(p_oRs["TOTALDEBIT"]) ? 0M : (decimal)p_oRs["TOTALDEBIT"]).ToString(String.Format("N{0}", l_nbDec), culture);

            // A missing count becomes 0, so the number of credits and debits is always a plain
            // integer.
            p_oAccountBalanceHisto.nbcredit = System.DBNull.Value.Equals(p_oRs["NBCREDIT"]) ? 0 : (int)p_oRs["NBCREDIT"];
            p_oAccountBalanceHisto.nbdebit = System.DBNull.Value.Equals(p_oRs["NBDEBIT"]) ? 0 : (int)p_oRs["NBDEBIT"];

            // The INTRA_ columns follow the same rule as the plain totals: a DBNull becomes zero,
            // then the value is formatted with the currency's decimal count.
            p_oAccountBalanceHisto.intratotalcredit = (System.DBNull.Value.Equals(p_oRs["INTRA_TOTALCREDIT"]) ? 0M : (decimal)p_oRs["INTRA_TOTALCREDIT"]).ToString(String.Format("N{0}", l_nbDec), culture);
            p_oAccountBalanceHisto.intratotaldebit = (System.DBNull.Value.Equals(p_oRs["INTRA_TOTALDEBIT"]) ? 0M : (decimal)p_oRs["INTRA_TOTALDEBIT"]).ToString(String.Format("N{0}", l_nbDec), culture);

            p_oAccountBalanceHisto.intranbcredit = System.DBNull.Value.Equals(p_oRs["INTRA_NBCREDIT"]) ? 0 : (int)p_oRs["INTRA_NBCREDIT"];
            p_oAccountBalanceHisto.intranbdebit = System.DBNull.Value.Equals(p_oRs["INTRA_NBDEBIT"]) ? 0 : (int)p_oRs["INTRA_NBDEBIT"];

            // VARIATION is formatted like the balance, and its type code is copied as a separate
            // integer.
            p_oAccountBalanceHisto.variation = ((decimal)p_oRs["VARIATION"]).ToString(String.Format("N{0}", l_nbDec), culture);
            p_oAccountBalanceHisto.typevariation = (int)(p_oRs["TYPE_VARIATION"]);



        }
        #endregion

    }
    #endregion
}
#pragma warning restore CA1416 // 'DirectoryInfo.GetAccessControl()' is unsupported on: 'ios', 'maccatalyst', 'tvos'

/*
 * Builds the SQL text for an account balance query and the sort term used with it. m_GetBalanceSQL
 * assembles a single SELECT over all statements. For each account, currency and VPNAME it takes
 * the last statement closing before day J+1, the statement after it and their aggregated entries.
 * From these it derives balances and variations for day J and J+1, each paired with a type code
 * telling which rule produced the figure. The rights filters and account description come from
 * instance fields, while the two days are inserted as given. m_GetBalanceSortedOrder turns a
 * user-facing sort key and direction into a term naming that query's columns, using two static
 * helpers to normalise the direction and vet free-form column names.
 */
#define SYBASE
#region

using System;
using System.Security.Principal;
using Sage.SCDTSCommonLib;
#endregion

namespace DTSBANKSTATEMENT
{
    public partial class ACCTSTMT
    {

        #region Based queries

        /// <summary>
        /// Maps a sort key, matched case-insensitively through ToUpper, to a column of the balance
        /// query followed by the normalised direction. For example ("nextclosingamount", " desc")
        /// yields "NEXT_CALC_CLOSINGBALANCEAMOUNT DESC", and ("bank", "up") yields "LIBBANK " with
        /// a trailing space and no direction. The two amount keys name computed aliases of
        /// m_GetBalanceSQL, so renaming those aliases there needs the same change here. A null key
        /// throws from ToUpper before any check.
        /// </summary>
        private static string m_GetBalanceSortedOrder(string p_sSortedColumn, string p_sSortedOrder)
        {
            string l_sSortedString;

            // Overwrites the parameter so that only ASC, DESC or an empty string ever reaches the
            // formatted result; any other text is dropped.
            p_sSortedOrder = m_NormalizeSortDirection(p_sSortedOrder);

            switch (p_sSortedColumn.ToUpper())
            {
                case "ACCOUNT":
                    l_sSortedString = string.Format("LOCALACCOUNTID {0}", p_sSortedOrder);
                    break;
                case "DESCRIPTION":
                    l_sSortedString = string.Format("ACCOUNTDESC {0}", p_sSortedOrder);
                    break;
                case "BANK":
                    l_sSortedString = string.Format("LIBBANK {0}", p_sSortedOrder);
                    break;
                case "ENTITY":
                    l_sSortedString = string.Format("ENTITY {0}", p_sSortedOrder);
                    break;
                case "CLOSINGAMOUNT":
                    l_sSortedString = string.Format("CALC_CLOSINGBALANCEAMOUNT {0}", p_sSortedOrder);
                    break;
                case "NEXTCLOSINGAMOUNT":
                    l_sSortedString = string.Format("NEXT_CALC_CLOSINGBALANCEAMOUNT {0}", p_sSortedOrder);
                    break;
                default:
                    // Keys outside the list are used as a raw column name, so they are first
                    // limited to letters, digits, underscores and dots; anything else, including
                    // spaces, quotes or an empty string, raises ArgumentException instead of
                    // reaching the SQL text.
                    if (!m_IsSortColumnIdentifier(p_sSortedColumn))
                    {
                        throw new ArgumentException("Invalid sort column.", "p_sSortedColumn");
                    }
                    // Arguments are indexed out of order: {1} is the column and {0} the direction,
                    // so ("STMT.IDSTMT", "ASC") gives "STMT.IDSTMT ASC".
                    l_sSortedString = string.Format("{1} {0}", p_sSortedOrder, p_sSortedColumn);
                    break;
            }

            return l_sSortedString;
        }

        /// <summary>
        /// Trims and compares case-insensitively, returning the upper-case keyword; null, empty or
        /// unrecognised text becomes an empty string, leaving the direction to the database
        /// default.
        /// </summary>
        private static string m_NormalizeSortDirection(string p_sSortedOrder)
        {
            string l_sOrder = (p_sSortedOrder ?? string.Empty).Trim();
            if (string.Equals(l_sOrder, "DESC", StringComparison.OrdinalIgnoreCase))
                return "DESC";
            if (string.Equals(l_sOrder, "ASC", StringComparison.OrdinalIgnoreCase))
                return "ASC";
            return string.Empty;
        }

        /// <summary>
        /// Accepts only non-empty text in which every character is a letter, digit, '_' or '.', so
        /// qualified names like STMT.IDSTMT pass; char.IsLetterOrDigit also accepts non-ASCII
        /// letters and digits.
        /// </summary>
        private static bool m_IsSortColumnIdentifier(string p_sColumn)
        {
            if (string.IsNullOrEmpty(p_sColumn))
                return false;
            foreach (char c in p_sColumn)
            {
                if (!char.IsLetterOrDigit(c) && c != '_' && c != '.')
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns SQL text only; nothing is executed here. p_dayJ and p_dayJPlus1 are inserted
        /// verbatim as placeholders {5} and {6}, so they must already be date expressions
        /// comparable with the cast timestamp columns. Placeholders {1} to {4} follow a column name
        /// directly (STMT.VPNAME, DTSPAYCPTE.VPNAME, LIBBANK, COMPTE), so each rights field must
        /// hold a predicate tail such as an IN list or comparison. When bForBank is false,
        /// m_strCpteDesc is followed by "= STMT.LOCALACCOUNTID" inside parentheses and must
        /// complete a scalar subquery. b_pUseIntradays adds report entries to the fallback figures;
        /// p_bOracle picks the date casting for every timestamp.
        /// </summary>
        public string m_GetBalanceSQL(string p_dayJ, string p_dayJPlus1, bool bForBank,
                                      bool p_bOracle, bool b_pUseIntradays)
        {
            //Traitement de toutes les dates de la table et non pas seulement 2 dates, car on travaille avec des ANSI SQL Joins.
            //On prend J-1 et J, et on ajoute j+1 pour determiner le bilan actuel
            string l_dateToConsiderKey = m_CastTimeStampFieldToSQLDate("STMT.CLOSINGBALANCEDATETIME", p_bOracle);                             // date du statement
            // NEXT_STMT is joined as the statement of the same account, currency and VPNAME with
            // the earliest closing date on or after J+1. Being the raw table rather than the
            // signed STMT subquery, its amounts are multiplied by -1 wherever its credit indicator
            // is 0. Because the join is outer, a missing next statement makes every comparison on
            // these dates unknown, so the CASE chains fall through to their last branch and the
            // NEXT* date and amount columns are NULL.
            string l_dateToConsiderNextOperation = m_CastTimeStampFieldToSQLDate("NEXT_STMT.OPENINGBALANCEDATETIME", p_bOracle);             // date du statement suivant (ouverture)
            // The next statement's closing date drives NEXT_CALC_CLOSINGBALANCEAMOUNT: type 1 when
            // it closes exactly on J+1, using its closing; type 2 when it opened before J+1,
            // adding TOTAL_OTHER, the J+1 totals and, unless STMT itself closed on J, the J totals
            // to its opening; type 3 when it opens on J+1, using its opening; otherwise type 4,
            // STMT closing plus intraday J and J+1 totals when enabled.
            string l_dateToConsiderNextOperation2 = m_CastTimeStampFieldToSQLDate("NEXT_STMT.CLOSINGBALANCEDATETIME", p_bOracle);             // date du statement suivant (cloture)
            // Entry totals treat an entry as credit when CREDITINDICATOR is 1, flipped when the
            // reversal indicator is 1, and statement totals skip entries whose REFERENCE is
            // _NO_MVT_SAGE_. NEXT_ENTRIES sums statement entries per next statement from its
            // earliest own date up to J+1, splitting J+1 from dates that are neither J nor J+1
            // (TOTAL_OTHER). INTRADAY_ENTRIES sums DTSACCTRPT report entries booked after STMT's
            // closing date up to J+1. ENTRIES_J sums statement entries booked on J per account.
            string l_dateToConsiderMvt = m_CastTimeStampFieldToSQLDate("BOOKINGDATETIME", p_bOracle);                                         // date de publication des opérations

            // CALC_CLOSINGBALANCEAMOUNT takes the first matching rule, recorded in
            // TYPE_CLOSINGBALANCEAMOUNT: 1 if STMT closed on J, use its closing; 2 if the next
            // statement opened before J, use its opening plus TOTAL_OTHER and J credits minus
            // debits; 3 if it opens on J, use its opening; else 4, STMT closing plus intraday
            // totals when enabled. Example of 4: closing 1000, intraday other 0, J credits 200,
            // debits 50 gives 1150. CALC_VARIATION uses ENTRIES_J for rules 1 and 2
            // (TYPE_VARIATION 2) and intraday J or 0 otherwise; with no entries on J that
            // subtraction yields NULL.
            string QueryParts = string.Format(@"SELECT STMT.IDSTMT, STMT.LOCALACCOUNTID, STMT.ACCOUNTCURRENCY, " +
                (bForBank ? "N''" : "({0} = STMT.LOCALACCOUNTID) ") + @"AS ACCOUNTDESC, STMT.VPNAME AS ORIGIN, DTSPAYCPTE.VPNAME AS ENTITY, LIBBANK, STMT.OPENINGBALANCEAMOUNT, STMT.CLOSINGBALANCEAMOUNT, " +
                                                            l_dateToConsiderKey + @" AS CLOSINGBALANCEDATETIME, TOTALDEBIT_J, TOTALCREDIT_J, NBDEBIT_J, NBCREDIT_J, " +
                //cacluler les balances : a TODAY = CLOSING BALANCE ; en fonction date prochaine balance finale= OPENING BALANCE J + j
                "(CASE WHEN "+l_dateToConsiderKey + @" = {5} THEN STMT.CLOSINGBALANCEAMOUNT ELSE CASE WHEN " + l_dateToConsiderNextOperation + @" < {5} THEN NEXT_STMT.OPENINGBALANCEAMOUNT * CASE WHEN NEXT_STMT.OPENINGBALANCECREDITINDICATOR = 0 THEN -1 ELSE 1 END + CASE WHEN TOTAL_OTHER IS NULL THEN 0 ELSE TOTAL_OTHER END + CASE WHEN TOTALCREDIT_J IS NULL THEN 0 ELSE TOTALCREDIT_J END - CASE WHEN TOTALDEBIT_J IS NULL THEN 0 ELSE TOTALDEBIT_J END ELSE " +
                    "CASE WHEN " + l_dateToConsiderNextOperation + @" = {5} THEN NEXT_STMT.OPENINGBALANCEAMOUNT * CASE WHEN NEXT_STMT.OPENINGBALANCECREDITINDICATOR = 0 THEN -1 ELSE 1 END ELSE STMT.CLOSINGBALANCEAMOUNT" + (b_pUseIntradays ? @" + CASE WHEN INTRA_TOTAL_OTHER IS NULL THEN 0 ELSE INTRA_TOTAL_OTHER END + CASE WHEN INTRA_TOTALCREDIT_J IS NULL THEN 0 ELSE INTRA_TOTALCREDIT_J END - CASE WHEN INTRA_TOTALDEBIT_J IS NULL THEN 0 ELSE INTRA_TOTALDEBIT_J END " : " ") + @"END END END) AS CALC_CLOSINGBALANCEAMOUNT, (CASE WHEN " + l_dateToConsiderKey + @" = {5} THEN 1 ELSE CASE WHEN " + l_dateToConsiderNextOperation + @" < {5} THEN 2 ELSE CASE WHEN " + l_dateToConsiderNextOperation + @" = {5} THEN 3 ELSE 4 END END END) AS TYPE_CLOSINGBALANCEAMOUNT, (CASE WHEN " + l_dateToConsiderNextOperation2 + @" = {6} THEN NEXT_STMT.CLOSINGBALANCEAMOUNT * CASE WHEN NEXT_STMT.CLOSINGBALANCECREDITINDICATOR = 0 THEN -1 ELSE 1 END ELSE CASE WHEN " + l_dateToConsiderNextOperation + @" < {6} THEN NEXT_STMT.OPENINGBALANCEAMOUNT * CASE WHEN NEXT_STMT.OPENINGBALANCECREDITINDICATOR = 0 THEN -1 ELSE 1 END + CASE WHEN TOTAL_OTHER IS NULL THEN 0 ELSE TOTAL_OTHER END + CASE WHEN " + l_dateToConsiderKey + " <> {5} THEN CASE WHEN TOTALCREDIT_J IS NULL THEN 0 ELSE TOTALCREDIT_J END - CASE WHEN TOTALDEBIT_J IS NULL THEN 0 ELSE TOTALDEBIT_J END ELSE 0 END + CASE WHEN TOTALCREDIT_JPLUS1 IS NULL THEN 0 ELSE TOTALCREDIT_JPLUS1 END - CASE WHEN TOTALDEBIT_JPLUS1 IS NULL THEN 0 ELSE TOTALDEBIT_JPLUS1 END ELSE CASE WHEN " + l_dateToConsiderNextOperation + @" = {6} THEN NEXT_STMT.OPENINGBALANCEAMOUNT * CASE WHEN NEXT_STMT.OPENINGBALANCECREDITINDICATOR = 0 THEN -1 ELSE 1 END  ELSE STMT.CLOSINGBALANCEAMOUNT" + (b_pUseIntradays ? @" + CASE WHEN INTRA_TOTAL_OTHER IS NULL THEN 0 ELSE INTRA_TOTAL_OTHER END + CASE WHEN INTRA_TOTALCREDIT_J IS NULL THEN 0 ELSE INTRA_TOTALCREDIT_J END - CASE WHEN INTRA_TOTALDEBIT_J IS NULL THEN 0 ELSE INTRA_TOTALDEBIT_J END + CASE WHEN INTRA_TOTALCREDIT_JPLUS1 IS NULL THEN 0 ELSE INTRA_TOTALCREDIT_JPLUS1 END - CASE WHEN INTRA_TOTALDEBIT_JPLUS1 IS NULL THEN 0 ELSE INTRA_TOTALDEBIT_JPLUS1 END " : " ") + "END END END) AS NEXT_CALC_CLOSINGBALANCEAMOUNT, (CASE WHEN " + l_dateToConsiderNextOperation2 + @" = {6} THEN 1 ELSE CASE WHEN " + l_dateToConsiderNextOperation + @" < {6} THEN 2 ELSE CASE WHEN " + l_dateToConsiderNextOperation + @" = {6} THEN 3 ELSE 4 END END END) AS NEXT_TYPE_CLOSINGBALANCEAMOUNT, " +
                    "(CASE WHEN " + l_dateToConsiderKey + @" = {5} OR " + l_dateToConsiderNextOperation + " < {5} THEN TOTALCREDIT_J - TOTALDEBIT_J ELSE " + (b_pUseIntradays ? "INTRA_TOTALCREDIT_J - INTRA_TOTALDEBIT_J" : "0") + " END ) AS CALC_VARIATION, (CASE WHEN " + l_dateToConsiderKey + @" = {5} OR " + l_dateToConsiderNextOperation + " < {5} THEN 2 ELSE 3 END) AS TYPE_VARIATION, (CASE WHEN " + l_dateToConsiderNextOperation + @" <= {6} THEN TOTALCREDIT_JPLUS1 - TOTALDEBIT_JPLUS1 ELSE " + (b_pUseIntradays ? "INTRA_TOTALCREDIT_JPLUS1 - INTRA_TOTALDEBIT_JPLUS1" : "0") + " END ) AS NEXT_CALC_VARIATION, (CASE WHEN " + l_dateToConsiderNextOperation + @" <= {6} THEN 2 ELSE 3 END) AS NEXT_TYPE_VARIATION, NEXT_ENTRIES.*, INTRADAY_ENTRIES.* " +
                    ", CASE WHEN NEXT_STMT.IDSTMT IS NULL THEN NULL ELSE " + l_dateToConsiderNextOperation + @" END AS NEXTOPENINGBALANCEDATETIME, CASE WHEN NEXT_STMT.IDSTMT IS NULL THEN NULL ELSE " + l_dateToConsiderNextOperation2 + @" END AS NEXTCLOSINGBALANCEDATETIME" +
                    ", CASE WHEN NEXT_STMT.IDSTMT IS NULL THEN NULL ELSE NEXT_STMT.OPENINGBALANCEAMOUNT * CASE WHEN NEXT_STMT.OPENINGBALANCECREDITINDICATOR = 0 THEN -1 ELSE 1 END END AS NEXTOPENINGBALANCEAMOUNT, CASE WHEN NEXT_STMT.IDSTMT IS NULL THEN NULL ELSE NEXT_STMT.CLOSINGBALANCEAMOUNT * " +
                    "CASE WHEN NEXT_STMT.CLOSINGBALANCECREDITINDICATOR = 0 THEN -1 ELSE 1 END END AS NEXTCLOSINGBALANCEAMOUNT" +

                    ", " + m_CastTimeStampFieldToSQLDate("LAST_STMT.CLOSINGBALANCEDATETIME", p_bOracle) + " AS LASTCLOSINGBALANCEDATETIME, " +
                    "(LAST_STMT.CLOSINGBALANCEAMOUNT * " +
                    "CASE WHEN LAST_STMT.CLOSINGBALANCECREDITINDICATOR = 0 THEN -1 ELSE 1 END) AS LASTCLOSINGBALANCEAMOUNT " +
                    "FROM " +
                                            "(SELECT IDSTMT, LOCALACCOUNTID, OPENINGBALANCEAMOUNT * " +
                    "CASE WHEN OPENINGBALANCECREDITINDICATOR = 0 THEN -1 ELSE 1 END as OPENINGBALANCEAMOUNT, " +
                    "CLOSINGBALANCEAMOUNT * CASE WHEN CLOSINGBALANCECREDITINDICATOR = 0 THEN -1 ELSE 1 END as CLOSINGBALANCEAMOUNT, ACCOUNTCURRENCY, " + m_CastTimeStampFieldToSQLDate("CLOSINGBALANCEDATETIME", p_bOracle) + @" AS CLOSINGBALANCEDATETIME, VPNAME, CLOSINGBALANCECREDITINDICATOR FROM DTSACCTSTMT_STATEMENT) STMT " +
                                            "LEFT OUTER JOIN DTSACCTSTMT_STATEMENT NEXT_STMT ON NEXT_STMT.LOCALACCOUNTID = STMT.LOCALACCOUNTID AND NEXT_STMT.ACCOUNTCURRENCY = STMT.ACCOUNTCURRENCY AND NEXT_STMT.VPNAME = STMT.VPNAME " +
                    "AND " + l_dateToConsiderNextOperation2 + @" = (SELECT MIN(" + m_CastTimeStampFieldToSQLDate("CLOSINGBALANCEDATETIME", p_bOracle) + @") FROM DTSACCTSTMT_STATEMENT WHERE LOCALACCOUNTID = NEXT_STMT.LOCALACCOUNTID AND ACCOUNTCURRENCY = NEXT_STMT.ACCOUNTCURRENCY AND VPNAME = NEXT_STMT.VPNAME " +
                    "AND " + m_CastTimeStampFieldToSQLDate("CLOSINGBALANCEDATETIME", p_bOracle) + " >= {6}) " +
                    "LEFT OUTER JOIN (SELECT IDSTMT AS NEXT_IDSTMT, SUM(CASE WHEN " + l_dateToConsiderMvt + " <> {5} AND " + l_dateToConsiderMvt + " <> {6} THEN TOTALCREDIT - TOTALDEBIT ELSE 0 END) AS TOTAL_OTHER, " +
                    "SUM(CASE WHEN " + l_dateToConsiderMvt + " = {6} THEN TOTALDEBIT ELSE 0 END) AS TOTALDEBIT_JPLUS1, " +
                                            @"SUM(CASE WHEN " + l_dateToConsiderMvt + " = {6} THEN TOTALCREDIT ELSE 0 END) AS TOTALCREDIT_JPLUS1, SUM(CASE WHEN " + l_dateToConsiderMvt + @" = {6} THEN NBDEBIT ELSE 0 END) AS NBDEBIT_JPLUS1, " +
                    "SUM(CASE WHEN " + l_dateToConsiderMvt + " = {6} THEN NBCREDIT ELSE 0 END) AS NBCREDIT_JPLUS1 FROM (SELECT IDSTMT, NTRIES2.* FROM " +
                                            @"DTSACCTSTMT_STATEMENT STMT " +
                                            @"LEFT OUTER JOIN (SELECT LOCALACCOUNTID, ACCOUNTCURRENCY, VPNAME, " + l_dateToConsiderMvt + " AS BOOKINGDATETIME, SUM(CASE WHEN CASE WHEN RESERVALINDICATOR = 1 THEN CASE WHEN CREDITINDICATOR = 1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END = 0 AND (REFERENCE IS NULL OR REFERENCE <> N'_NO_MVT_SAGE_') THEN AMOUNT ELSE 0 END) AS TOTALDEBIT, " +
                                            @"SUM(CASE WHEN CASE WHEN RESERVALINDICATOR = 1 THEN CASE WHEN CREDITINDICATOR = 1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END = 1 AND (REFERENCE IS NULL OR REFERENCE <> N'_NO_MVT_SAGE_') THEN AMOUNT ELSE 0 END) AS TOTALCREDIT, COUNT(CASE WHEN CASE WHEN RESERVALINDICATOR = 1 THEN CASE WHEN CREDITINDICATOR = 1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END = 0 AND (REFERENCE IS NULL OR REFERENCE <> N'_NO_MVT_SAGE_') THEN 1 ELSE NULL END) AS NBDEBIT, " +
                                            @"COUNT(CASE WHEN CASE WHEN RESERVALINDICATOR = 1 THEN CASE WHEN CREDITINDICATOR = 1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END = 1 AND (REFERENCE IS NULL OR REFERENCE <> N'_NO_MVT_SAGE_') THEN 1 ELSE NULL END) AS NBCREDIT FROM DTSACCTSTMT_ENTRY, DTSACCTSTMT_STATEMENT WHERE DTSACCTSTMT_STATEMENT.IDSTMT = DTSACCTSTMT_ENTRY.IDSTMT GROUP BY LOCALACCOUNTID, ACCOUNTCURRENCY, VPNAME, " + l_dateToConsiderMvt + @") NTRIES2 on NTRIES2.LOCALACCOUNTID = STMT.LOCALACCOUNTID AND NTRIES2.ACCOUNTCURRENCY = STMT.ACCOUNTCURRENCY AND NTRIES2.VPNAME = STMT.VPNAME AND " + m_CastTimeStampFieldToSQLDate("NTRIES2.BOOKINGDATETIME", p_bOracle) + " >= " +
                    "(SELECT MIN(" + l_dateToConsiderMvt + ") FROM (SELECT " + m_CastTimeStampFieldToSQLDate("CLOSINGBALANCEDATETIME", p_bOracle) + " AS BOOKINGDATETIME FROM DTSACCTSTMT_STATEMENT WHERE IDSTMT = STMT.IDSTMT UNION ALL SELECT " + l_dateToConsiderMvt + " AS BOOKINGDATETIME FROM DTSACCTSTMT_ENTRY WHERE IDSTMT = STMT.IDSTMT) T1) AND " + m_CastTimeStampFieldToSQLDate("NTRIES2.BOOKINGDATETIME", p_bOracle) + " <= {6}) NTRIES1 GROUP BY IDSTMT) NEXT_ENTRIES ON NEXT_ENTRIES.NEXT_IDSTMT = NEXT_STMT.IDSTMT " +
                                            @" LEFT OUTER JOIN (SELECT IDSTMT AS INTRA_IDSTMT, SUM(CASE WHEN " + l_dateToConsiderMvt + " <> {5} AND " + l_dateToConsiderMvt + " <> {6} THEN TOTALCREDIT - TOTALDEBIT ELSE 0 END) AS INTRA_TOTAL_OTHER, " +
                                            @"SUM(CASE WHEN " + l_dateToConsiderMvt + " = {5} THEN TOTALDEBIT ELSE 0 END) AS INTRA_TOTALDEBIT_J, SUM(CASE WHEN " + l_dateToConsiderMvt + " = {6} THEN TOTALDEBIT ELSE 0 END) AS INTRA_TOTALDEBIT_JPLUS1, SUM(CASE WHEN " + l_dateToConsiderMvt + " = {5} THEN TOTALCREDIT ELSE 0 END) AS INTRA_TOTALCREDIT_J, SUM(CASE WHEN " + l_dateToConsiderMvt + " = {6} THEN TOTALCREDIT ELSE 0 END) AS INTRA_TOTALCREDIT_JPLUS1, SUM(CASE WHEN " + l_dateToConsiderMvt + " = {5} THEN NBDEBIT ELSE 0 END) AS INTRA_NBDEBIT_J, SUM(CASE WHEN " + l_dateToConsiderMvt + " = {6} THEN NBDEBIT ELSE 0 END) AS INTRA_NBDEBIT_JPLUS1, SUM(CASE WHEN " + l_dateToConsiderMvt + " = {5} THEN NBCREDIT ELSE 0 END) AS INTRA_NBCREDIT_J, SUM(CASE WHEN " + l_dateToConsiderMvt + " = {6} THEN NBCREDIT ELSE 0 END) AS INTRA_NBCREDIT_JPLUS1 " +
                                            @" FROM (SELECT IDSTMT, NTRIES2.* FROM DTSACCTSTMT_STATEMENT STMT " +
                                            @"LEFT OUTER JOIN (select LOCALACCOUNTID, ACCOUNTCURRENCY, VPNAME, " + l_dateToConsiderMvt + " AS BOOKINGDATETIME, SUM(CASE WHEN CASE WHEN REVERSALINDICATOR = 1 THEN CASE WHEN CREDITINDICATOR = 1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END = 0 THEN AMOUNT ELSE 0 END) AS TOTALDEBIT, SUM(CASE WHEN CASE WHEN REVERSALINDICATOR = 1 THEN CASE WHEN CREDITINDICATOR = 1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END = 1 THEN AMOUNT ELSE 0 END) AS TOTALCREDIT, COUNT(CASE WHEN CASE WHEN REVERSALINDICATOR = 1 THEN CASE WHEN CREDITINDICATOR = 1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END = 0 THEN 1 ELSE NULL END) AS NBDEBIT, " +
                                            @"COUNT(CASE WHEN CASE WHEN REVERSALINDICATOR = 1 THEN CASE WHEN CREDITINDICATOR = 1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END = 1 THEN 1 ELSE NULL END) AS NBCREDIT FROM DTSACCTRPT_ENTRY, DTSACCTRPT_REPORT WHERE DTSACCTRPT_REPORT.IDRPT = DTSACCTRPT_ENTRY.IDRPT GROUP BY LOCALACCOUNTID, ACCOUNTCURRENCY, VPNAME, " + l_dateToConsiderMvt + @") NTRIES2 on NTRIES2.LOCALACCOUNTID = STMT.LOCALACCOUNTID AND NTRIES2.ACCOUNTCURRENCY = STMT.ACCOUNTCURRENCY AND NTRIES2.VPNAME = STMT.VPNAME AND " + m_CastTimeStampFieldToSQLDate("NTRIES2.BOOKINGDATETIME", p_bOracle) + " > " + l_dateToConsiderKey + " AND " + m_CastTimeStampFieldToSQLDate("NTRIES2.BOOKINGDATETIME", p_bOracle) + @" <= {6} ) NTRIES1 GROUP BY IDSTMT) INTRADAY_ENTRIES ON INTRADAY_ENTRIES.INTRA_IDSTMT = STMT.IDSTMT " +
                                            @" LEFT OUTER JOIN (SELECT LOCALACCOUNTID, ACCOUNTCURRENCY, VPNAME, SUM(CASE WHEN CASE WHEN RESERVALINDICATOR = 1 THEN CASE WHEN CREDITINDICATOR = 1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END = 0 AND (REFERENCE IS NULL OR REFERENCE <> N'_NO_MVT_SAGE_') THEN AMOUNT ELSE 0 END) AS TOTALDEBIT_J, SUM(CASE WHEN CASE WHEN RESERVALINDICATOR = 1 THEN CASE WHEN CREDITINDICATOR = 1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END = 1 AND (REFERENCE IS NULL OR REFERENCE <> N'_NO_MVT_SAGE_') THEN AMOUNT ELSE 0 END) AS TOTALCREDIT_J, COUNT(CASE WHEN CASE WHEN RESERVALINDICATOR = 1 THEN CASE WHEN CREDITINDICATOR = 1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END = 0 AND (REFERENCE IS NULL OR REFERENCE <> N'_NO_MVT_SAGE_') THEN 1 ELSE NULL END) AS NBDEBIT_J, COUNT(CASE WHEN CASE WHEN RESERVALINDICATOR = 1 THEN CASE WHEN CREDITINDICATOR = 1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END = 1 AND (REFERENCE IS NULL OR REFERENCE <> N'_NO_MVT_SAGE_') THEN 1 ELSE NULL END) AS NBCREDIT_J FROM DTSACCTSTMT_ENTRY, DTSACCTSTMT_STATEMENT WHERE DTSACCTSTMT_STATEMENT.IDSTMT = DTSACCTSTMT_ENTRY.IDSTMT " +
                    "AND " + l_dateToConsiderMvt + @" = {5} GROUP BY DTSACCTSTMT_STATEMENT.LOCALACCOUNTID, DTSACCTSTMT_STATEMENT.ACCOUNTCURRENCY, DTSACCTSTMT_STATEMENT.VPNAME) ENTRIES_J ON ENTRIES_J.LOCALACCOUNTID = STMT.LOCALACCOUNTID AND ENTRIES_J.ACCOUNTCURRENCY = STMT.ACCOUNTCURRENCY AND ENTRIES_J.VPNAME = STMT.VPNAME, " +
                                              "DTSACCTSTMT_STATEMENT LAST_STMT, DTSPAYCPTE, DTSPAYAGENCE WHERE DTSPAYAGENCE.CODEAGENCE = DTSPAYCPTE.CODEAGENCE AND DTSPAYCPTE.COMPTE = STMT.LOCALACCOUNTID AND STMT.VPNAME {1} AND " +
                    "DTSPAYCPTE.VPNAME {2} AND DTSPAYAGENCE.LIBBANK {3} AND DTSPAYCPTE.COMPTE {4} AND LAST_STMT.LOCALACCOUNTID = STMT.LOCALACCOUNTID " +
                    "AND LAST_STMT.ACCOUNTCURRENCY = STMT.ACCOUNTCURRENCY AND LAST_STMT.VPNAME = STMT.VPNAME AND " + m_CastTimeStampFieldToSQLDate("LAST_STMT.CLOSINGBALANCEDATETIME", p_bOracle) + " = (SELECT MAX(" + m_CastTimeStampFieldToSQLDate("CLOSINGBALANCEDATETIME", p_bOracle) + ") FROM DTSACCTSTMT_STATEMENT WHERE LOCALACCOUNTID = LAST_STMT.LOCALACCOUNTID AND ACCOUNTCURRENCY = LAST_STMT.ACCOUNTCURRENCY AND VPNAME = LAST_STMT.VPNAME) AND " + l_dateToConsiderKey + " = (SELECT MAX(" + m_CastTimeStampFieldToSQLDate("CLOSINGBALANCEDATETIME", p_bOracle) + ") FROM DTSACCTSTMT_STATEMENT WHERE LOCALACCOUNTID = STMT.LOCALACCOUNTID AND ACCOUNTCURRENCY = STMT.ACCOUNTCURRENCY AND VPNAME = STMT.VPNAME AND " + m_CastTimeStampFieldToSQLDate("CLOSINGBALANCEDATETIME", p_bOracle) + " < {6})", m_strCpteDesc, m_strOriginRights, m_strCompanyRights, m_strBankBicRights, m_strCpteRights, p_dayJ, p_dayJPlus1);


            // Rows come from the comma joins at the end: STMT is restricted to the latest
            // statement closing before J+1 per account, currency and VPNAME, LAST_STMT to the
            // latest statement overall, and each account must match DTSPAYCPTE and its
            // DTSPAYAGENCE bank, so accounts without a statement before J+1 produce no row.
            return QueryParts;
        }

        #endregion

    }

}

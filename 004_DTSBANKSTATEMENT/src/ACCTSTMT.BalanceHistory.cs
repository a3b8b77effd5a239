/*
 * Builds and runs the SQL behind an account's day-by-day balance history, and applies manual
 * balance corrections. AccountBalancesHisto builds a derived table of the account's entry dates.
 * It wraps that table in the query from m_GetBalanceHistoSQL (booking dates) or
 * m_GetBalanceValueHistoSQL (value dates), adds search filters and a ROW_NUMBER page window, and
 * maps each row through m_FillAccountBalanceHisto. When a total is requested, a COUNT query reuses
 * the same FROM text. AccountBalancesCorrect writes a correction entry into the account's latest
 * statement and, for booking-date corrections, shifts that statement's closing balance and the
 * account's current balances, all inside one transaction. The SQL is built by string formatting,
 * with single quotes in text values doubled first.
 */
using DORTAREN;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.ExceptionServices;
using UMAPILib;
using System.Web;



namespace DTSBANKSTATEMENT
{
    public partial class ACCTSTMT
    {
        /// <summary>
        /// Returns a query yielding one row per account and date from p_select, which must be a
        /// derived table aliased T1 exposing LOCALACCOUNTID, ACCOUNTCURRENCY, VPNAME and
        /// BOOKINGDATETIME. PREV_STMT attaches one statement of the same account with its amounts
        /// signed (credit indicator 0 negates them). That statement is the one closing on the date
        /// if it exists, otherwise the latest-closing statement opened on or before it. T2 holds
        /// daily credit and debit totals. Dates with no matching statement are dropped by the
        /// OPENINGBALANCEDATETIME IS NOT NULL filter.
        /// </summary>
        public string m_GetBalanceHistoSQL(string p_select, bool p_bUseIntradays, bool p_bOracle)
        {
            // These casts are positional format arguments: {0} is the requested date, {1} and {2}
            // the statement closing and opening dates, {3} the date of each joined daily total.
            // {8} and {10} to {13} are further casts used inside subqueries. The rights strings
            // fill {4} to {7} and are pasted right after a column name, so each must supply the
            // rest of its condition, operator included.
            string dateFieldValueOnly = m_CastTimeStampFieldToSQLDate("T1.BOOKINGDATETIME", p_bOracle);
            string dateFieldValueOnly2 = m_CastTimeStampFieldToSQLDate("T2.BOOKINGDATETIME", p_bOracle);
            string dateFieldValueOnly3 = m_CastTimeStampFieldToSQLDate("CLOSINGBALANCEDATETIME", p_bOracle);
            string dateFieldValueOnly4 = m_CastTimeStampFieldToSQLDate("OPENINGBALANCEDATETIME", p_bOracle);

            // In T2, a reversal flag of 1 inverts an entry's credit indicator before it is summed,
            // and statement entries whose REFERENCE equals the marker literal are left out. With
            // p_bUseIntradays, intraday report entries are added only for days with no statement
            // entry. T2 rows are joined from the earliest of the statement's closing date and its
            // entries' booking dates, up to the requested date. TYPE_BALANCE tells which rule
            // built BALANCE: 1 closing date, 3 opening date, 2 before closing (opening 1000 +
            // credit 200 - debit 50 = 1150), 4 after closing (closing plus intraday totals).
            // Totals, counts and VARIATION keep only rows booked on the date itself.
            return string.Format(@"SELECT T1.LOCALACCOUNTID, T1.ACCOUNTCURRENCY, T1.VPNAME AS ORIGIN, DTSPAYAGENCE.LIBBANK, {0} AS EVTDATE,
            CASE WHEN {0}={1} THEN CLOSINGBALANCEAMOUNT ELSE CASE WHEN {0}={2} THEN OPENINGBALANCEAMOUNT ELSE CASE WHEN {0}<{1} THEN OPENINGBALANCEAMOUNT ELSE CLOSINGBALANCEAMOUNT END END END AS BALANCEINITAMOUNT,
            {1} AS BALANCEINITDATETIME,
            CASE WHEN {0}={1} THEN CLOSINGBALANCEAMOUNT ELSE
	            CASE WHEN {0}={2} THEN OPENINGBALANCEAMOUNT ELSE
		            CASE WHEN {0}<{1} THEN OPENINGBALANCEAMOUNT+SUM(CASE WHEN T2.TOTALCREDIT IS NULL THEN 0 ELSE T2.TOTALCREDIT END)-SUM(CASE WHEN T2.TOTALDEBIT IS NULL THEN 0 ELSE T2.TOTALDEBIT END)
		            ELSE CLOSINGBALANCEAMOUNT+SUM(CASE WHEN T2.INTRA_TOTALCREDIT IS NULL THEN 0 ELSE T2.INTRA_TOTALCREDIT END)-SUM(CASE WHEN T2.INTRA_TOTALDEBIT IS NULL THEN 0 ELSE T2.INTRA_TOTALDEBIT END) END
	            END
            END AS BALANCE,
            CASE WHEN {0}<{1} THEN SUM(CASE WHEN T2.TOTALCREDIT IS NULL THEN 0 ELSE T2.TOTALCREDIT END)-SUM(CASE WHEN T2.TOTALDEBIT IS NULL THEN 0 ELSE T2.TOTALDEBIT END) ELSE 0 END AS TOTAL_OTHER, CASE WHEN {0}>{1} THEN SUM(CASE WHEN T2.INTRA_TOTALCREDIT IS NULL THEN 0 ELSE T2.INTRA_TOTALCREDIT END)-SUM(CASE WHEN T2.INTRA_TOTALDEBIT IS NULL THEN 0 ELSE T2.INTRA_TOTALDEBIT END) ELSE 0 END AS INTRA_TOTAL_OTHER,
            CASE WHEN {0}={1} THEN 1 ELSE CASE WHEN {0}={2} THEN 3 ELSE CASE WHEN {0}<{1} THEN 2 ELSE 4 END END END AS TYPE_BALANCE,
            SUM(CASE WHEN T2.TOTALCREDIT IS NULL OR {3}<>{0} THEN 0 ELSE T2.TOTALCREDIT END) AS TOTALCREDIT,
            SUM(CASE WHEN T2.TOTALDEBIT IS NULL OR {3}<>{0} THEN 0 ELSE T2.TOTALDEBIT END) AS TOTALDEBIT,
            SUM(CASE WHEN T2.INTRA_TOTALCREDIT IS NULL OR {3}<>{0} THEN 0 ELSE T2.INTRA_TOTALCREDIT END) AS INTRA_TOTALCREDIT,
            SUM(CASE WHEN T2.INTRA_TOTALDEBIT IS NULL OR {3}<>{0} THEN 0 ELSE T2.INTRA_TOTALDEBIT END) AS INTRA_TOTALDEBIT,            
            SUM(CASE WHEN T2.TOTALCREDIT IS NULL OR {3}<>{0} THEN 0 ELSE T2.NBCREDIT END) AS NBCREDIT,
            SUM(CASE WHEN T2.TOTALDEBIT IS NULL OR {3}<>{0} THEN 0 ELSE T2.NBDEBIT END) AS NBDEBIT,
            SUM(CASE WHEN T2.INTRA_TOTALCREDIT IS NULL OR {3}<>{0} THEN 0 ELSE INTRAS_NBCREDIT END) AS INTRA_NBCREDIT,
            SUM(CASE WHEN T2.INTRA_TOTALDEBIT IS NULL OR {3}<>{0} THEN 0 ELSE INTRAS_NBDEBIT END) AS INTRA_NBDEBIT,
            CASE WHEN {0}<={1} THEN SUM(CASE WHEN T2.TOTALCREDIT IS NULL OR {3}<>{0} THEN 0 ELSE T2.TOTALCREDIT END)-SUM(CASE WHEN T2.TOTALDEBIT IS NULL OR {3}<>{0} THEN 0 ELSE T2.TOTALDEBIT END) ELSE SUM(CASE WHEN T2.INTRA_TOTALCREDIT IS NULL OR {3}<>{0} THEN 0 ELSE T2.INTRA_TOTALCREDIT END)-SUM(CASE WHEN T2.INTRA_TOTALDEBIT IS NULL OR {3}<>{0} THEN 0 ELSE T2.INTRA_TOTALDEBIT END) END AS VARIATION,
            CASE WHEN {0}<={1} THEN 2 ELSE 3 END AS TYPE_VARIATION
            FROM {9}
            LEFT OUTER JOIN (SELECT IDSTMT, LOCALACCOUNTID, ACCOUNTCURRENCY, VPNAME, {2} AS OPENINGBALANCEDATETIME, OPENINGBALANCEAMOUNT*CASE WHEN OPENINGBALANCECREDITINDICATOR=0 THEN -1 ELSE 1 END OPENINGBALANCEAMOUNT, {1} AS CLOSINGBALANCEDATETIME, CLOSINGBALANCEAMOUNT*CASE WHEN CLOSINGBALANCECREDITINDICATOR=0 THEN -1 ELSE 1 END CLOSINGBALANCEAMOUNT
                FROM DTSACCTSTMT_STATEMENT) PREV_STMT ON PREV_STMT.LOCALACCOUNTID=T1.LOCALACCOUNTID AND PREV_STMT.ACCOUNTCURRENCY=T1.ACCOUNTCURRENCY AND PREV_STMT.VPNAME=T1.VPNAME AND {10}=(SELECT MIN({1}) FROM (SELECT MAX({1}) AS CLOSINGBALANCEDATETIME FROM DTSACCTSTMT_STATEMENT STMT WHERE STMT.LOCALACCOUNTID=T1.LOCALACCOUNTID AND STMT.ACCOUNTCURRENCY=T1.ACCOUNTCURRENCY AND STMT.VPNAME=T1.VPNAME AND {11}<={0}
                        UNION ALL SELECT {1} FROM DTSACCTSTMT_STATEMENT STMT WHERE STMT.LOCALACCOUNTID=T1.LOCALACCOUNTID AND STMT.ACCOUNTCURRENCY=T1.ACCOUNTCURRENCY AND STMT.VPNAME=T1.VPNAME AND {12}={0}) PREV_STMT_2)
            LEFT OUTER JOIN (SELECT LOCALACCOUNTID, ACCOUNTCURRENCY, VPNAME, {8} AS BOOKINGDATETIME, SUM(CASE WHEN CASE WHEN RESERVALINDICATOR=1 THEN CASE WHEN CREDITINDICATOR=1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END=1 AND (REFERENCE IS NULL OR REFERENCE<>N'_NO_MVT_SAGE_') THEN AMOUNT ELSE 0 END) AS TOTALCREDIT, SUM(CASE WHEN CASE WHEN RESERVALINDICATOR=1 THEN CASE WHEN CREDITINDICATOR=1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END=0 AND (REFERENCE IS NULL OR REFERENCE<>N'_NO_MVT_SAGE_') THEN AMOUNT ELSE 0 END) AS TOTALDEBIT, SUM(CASE WHEN CASE WHEN RESERVALINDICATOR=1 THEN CASE WHEN CREDITINDICATOR=1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END=1 AND (REFERENCE IS NULL OR REFERENCE<>N'_NO_MVT_SAGE_') THEN 1 ELSE 0 END) AS NBCREDIT, SUM(CASE WHEN CASE WHEN RESERVALINDICATOR=1 THEN CASE WHEN CREDITINDICATOR=1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END=0 AND (REFERENCE IS NULL OR REFERENCE<>N'_NO_MVT_SAGE_') THEN 1 ELSE 0 END) AS NBDEBIT, 0 AS INTRA_TOTALCREDIT, 0 AS INTRA_TOTALDEBIT, 0 AS INTRAS_NBCREDIT, 0 AS INTRAS_NBDEBIT FROM DTSACCTSTMT_ENTRY E, DTSACCTSTMT_STATEMENT S WHERE S.IDSTMT=E.IDSTMT AND E.BOOKINGDATETIME IS NOT NULL GROUP BY LOCALACCOUNTID, ACCOUNTCURRENCY, VPNAME, {8}" + (p_bUseIntradays ? @"
                UNION ALL SELECT LOCALACCOUNTID, ACCOUNTCURRENCY, VPNAME, {8} AS BOOKINGDATETIME, 0 AS TOTALCREDIT, 0 AS TOTALDEBIT, 0 AS NBCREDIT, 0 AS NBDEBIT, SUM(CASE WHEN CASE WHEN REVERSALINDICATOR=1 THEN CASE WHEN CREDITINDICATOR=1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END=1 THEN AMOUNT ELSE 0 END) AS INTRA_TOTALCREDIT, SUM(CASE WHEN CASE WHEN REVERSALINDICATOR=1 THEN CASE WHEN CREDITINDICATOR=1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END=0 THEN AMOUNT ELSE 0 END) AS INTRA_TOTALDEBIT, SUM(CASE WHEN CASE WHEN REVERSALINDICATOR=1 THEN CASE WHEN CREDITINDICATOR=1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END=1 THEN 1 ELSE 0 END) AS INTRAS_NBCREDIT, SUM(CASE WHEN CASE WHEN REVERSALINDICATOR=1 THEN CASE WHEN CREDITINDICATOR=1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END=0 THEN 1 ELSE 0 END) AS INTRAS_NBDEBIT
		        FROM DTSACCTRPT_ENTRY E, DTSACCTRPT_REPORT R WHERE R.IDRPT=E.IDRPT AND E.BOOKINGDATETIME IS NOT NULL AND {13} NOT IN (SELECT {8} AS BOOKINGDATETIME FROM DTSACCTSTMT_ENTRY T1, DTSACCTSTMT_STATEMENT T2 where T1.IDSTMT=T2.IDSTMT AND T2.LOCALACCOUNTID=R.LOCALACCOUNTID AND T2.ACCOUNTCURRENCY=R.ACCOUNTCURRENCY AND T2.VPNAME=R.VPNAME AND BOOKINGDATETIME IS NOT NULL) GROUP BY R.LOCALACCOUNTID, R.ACCOUNTCURRENCY, R.VPNAME, {13}" : " ") + @") T2 ON T2.LOCALACCOUNTID=T1.LOCALACCOUNTID AND T2.ACCOUNTCURRENCY=T1.ACCOUNTCURRENCY AND T2.VPNAME=T1.VPNAME AND {3}<={0} AND {3}>=(SELECT MIN({8}) FROM (SELECT {1} AS BOOKINGDATETIME FROM DTSACCTSTMT_STATEMENT WHERE IDSTMT=PREV_STMT.IDSTMT UNION ALL SELECT {8} FROM DTSACCTSTMT_ENTRY WHERE IDSTMT=PREV_STMT.IDSTMT) PREV_STMT3),
            DTSPAYCPTE,
            DTSPAYAGENCE WHERE DTSPAYAGENCE.CODEAGENCE=DTSPAYCPTE.CODEAGENCE AND T1.VPNAME {4} AND DTSPAYCPTE.VPNAME {5} AND DTSPAYAGENCE.LIBBANK {6} AND DTSPAYCPTE.COMPTE {7} AND OPENINGBALANCEDATETIME IS NOT NULL AND DTSPAYCPTE.COMPTE=T1.LOCALACCOUNTID
            GROUP BY T1.LOCALACCOUNTID, T1.ACCOUNTCURRENCY, T1.VPNAME, DTSPAYAGENCE.LIBBANK, {0}, {2}, OPENINGBALANCEAMOUNT, {1}, CLOSINGBALANCEAMOUNT",
            dateFieldValueOnly, dateFieldValueOnly3, dateFieldValueOnly4, dateFieldValueOnly2, m_strOriginRights, m_strCompanyRights, m_strBankBicRights, m_strCpteRights, m_CastTimeStampFieldToSQLDate("BOOKINGDATETIME", p_bOracle), p_select,
            m_CastTimeStampFieldToSQLDate("PREV_STMT.CLOSINGBALANCEDATETIME", p_bOracle), m_CastTimeStampFieldToSQLDate("STMT.OPENINGBALANCEDATETIME", p_bOracle), m_CastTimeStampFieldToSQLDate("STMT.CLOSINGBALANCEDATETIME", p_bOracle), m_CastTimeStampFieldToSQLDate("E.BOOKINGDATETIME", p_bOracle));
        }

        /// <summary>
        /// Returns one page of the account's balance history, with p_bOpeDate choosing booking
        /// dates over value dates. When p_oParams.bGetCount is set it also writes the total number
        /// of matching rows to p_iCount; otherwise p_iCount is left unchanged. The filter's origin,
        /// account and currency must be non-null because Replace is called on them. On any failure
        /// an open connection is closed and the exception is rethrown.
        /// </summary>
        public List<AccountBalanceHisto> AccountBalancesHisto(UMAPIUser p_oLoggedUser,
            sqlparamsbal p_oParams, ref int p_iCount, bool p_bOpeDate, bool p_bUseIntradays)
        {
            List<AccountBalanceHisto> oRetVal = new List<AccountBalanceHisto>();
            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command oCmd = new ADODB.Command();
            ADODB.Recordset oRs = new ADODB.Recordset();
            object oRecordsAffected;
            object oParameters;

            try
            {
                DORTAREN.SERVEROBRLib.Currency oCurrency = new DORTAREN.SERVEROBRLib.Currency();
                // The user's Lang code selects the value passed to GetCcyList, with 1033 for any
                // code other than 0C or 0A. The resulting list is handed to
                // m_FillAccountBalanceHisto for each row.
                List<DORTAREN.SERVEROBRLib.Ccy> oLstCcy = oCurrency.GetCcyList(p_oLoggedUser.Lang == "0C" ? 1036 : p_oLoggedUser.Lang == "0A" ? 1034 : 1033);

                m_OpenConnection(oConn, p_oLoggedUser);
                oCmd.ActiveConnection = oConn;

                // The connection type decides the date-cast syntax used in every query built
                // below.
                bool bOracle = ((BaseObject)p_oLoggedUser).IsOracleConnection();
                string strValueDate = m_CastTimeStampFieldToSQLDate("VALUEDATETIME", bOracle);
                string strBookingDate = m_CastTimeStampFieldToSQLDate("BOOKINGDATETIME", bOracle);

                // Doubling single quotes keeps each value inside the N'...' literal it is pasted
                // into.
                string strOrigin = p_oParams.filter.origin.Replace("'", "''");
                string strAccount = p_oParams.filter.account.Replace("'", "''");
                string strAccountCurr = p_oParams.filter.accountcurr.Replace("'", "''");

                // Without intradays, DISTINCT removes repeated dates; with intradays, the UNION
                // already removes duplicates, so no DISTINCT is added.
                string strDistinct = p_bUseIntradays ? "" : "DISTINCT ";
                string strDates;
                if (p_bOpeDate)
                {
                    // Lists every booking date of the account's statement entries, plus intraday
                    // report entries when requested. Each row is labelled with the account keys,
                    // so the result can serve as T1 in m_GetBalanceHistoSQL. Placeholders {0} to
                    // {2} are filled at the Format call below.
                    strDates = "(SELECT " + strDistinct + "N'{1}' AS LOCALACCOUNTID, N'{2}' AS ACCOUNTCURRENCY, N'{0}' AS VPNAME, " + strBookingDate + " AS BOOKINGDATETIME"
                        + " FROM DTSACCTSTMT_ENTRY E, DTSACCTSTMT_STATEMENT S WHERE S.IDSTMT = E.IDSTMT AND E.BOOKINGDATETIME IS NOT NULL AND VPNAME = N'{0}' AND LOCALACCOUNTID = N'{1}' AND ACCOUNTCURRENCY = N'{2}' "
                        + (p_bUseIntradays
                            ? " UNION SELECT N'{1}' AS LOCALACCOUNTID, N'{2}' AS ACCOUNTCURRENCY, N'{0}' AS VPNAME, " + strBookingDate + " AS BOOKINGDATETIME"
                              + " FROM DTSACCTRPT_ENTRY E, DTSACCTRPT_REPORT R WHERE R.IDRPT = E.IDRPT AND E.BOOKINGDATETIME IS NOT NULL AND VPNAME = N'{0}' AND LOCALACCOUNTID = N'{1}' AND ACCOUNTCURRENCY = N'{2}' "
                            : " ")
                        + ") T1 ";
                }
                else
                {
                    // Same date list, built from value dates, for m_GetBalanceValueHistoSQL.
                    strDates = "(SELECT " + strDistinct + "N'{1}' AS LOCALACCOUNTID, N'{2}' AS ACCOUNTCURRENCY, N'{0}' AS VPNAME, " + strValueDate + " AS VALUEDATETIME"
                        + " FROM DTSACCTSTMT_ENTRY E, DTSACCTSTMT_STATEMENT S WHERE S.IDSTMT = E.IDSTMT AND E.VALUEDATETIME IS NOT NULL AND VPNAME = N'{0}' AND LOCALACCOUNTID = N'{1}' AND ACCOUNTCURRENCY = N'{2}' "
                        + (p_bUseIntradays
                            ? " UNION SELECT N'{1}' AS LOCALACCOUNTID, N'{2}' AS ACCOUNTCURRENCY, N'{0}' AS VPNAME, " + strValueDate + " AS VALUEDATETIME"
                              + " FROM DTSACCTRPT_ENTRY E, DTSACCTRPT_REPORT R WHERE R.IDRPT = E.IDRPT AND E.VALUEDATETIME IS NOT NULL AND VPNAME = N'{0}' AND LOCALACCOUNTID = N'{1}' AND ACCOUNTCURRENCY = N'{2}' "
                            : " ")
                        + ") T1 ";
                }
                // Fills origin ({0}), account ({1}) and currency ({2}) into the date-list text.
                string strSelect = string.Format(strDates, strOrigin, strAccount, strAccountCurr);

                // strFrom is shared by the page query and the count query, so every filter
                // appended to it applies to both.
                string strFrom = string.Format("({0}) T WHERE ORIGIN = N'{1}' AND LOCALACCOUNTID = N'{2}' AND ACCOUNTCURRENCY = N'{3}'",
                    p_bOpeDate ? m_GetBalanceHistoSQL(strSelect, p_bUseIntradays, bOracle) : m_GetBalanceValueHistoSQL(strSelect, p_bUseIntradays, bOracle),
                    strOrigin, strAccount, strAccountCurr);

                // Search dates must be yyyy-MM-dd or ParseExact throws. The lower bound is
                // inclusive and the upper one exclusive, so the to-date's own day is not returned.
                if (p_oParams.filter.searchdatefrom != null)
                    strFrom += string.Format(" AND EVTDATE >= {0}", Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.searchdatefrom, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                if (p_oParams.filter.searchdateto != null)
                    strFrom += string.Format(" AND EVTDATE < {0}", Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.searchdateto, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                // Balance bounds are parsed as invariant-culture decimals after quotes are
                // stripped, then written back in invariant form so the SQL always gets a dot
                // separator. An unparsable value throws, and both bounds are inclusive.
                if (p_oParams.filter.searchclosbalfrom != null)
                    strFrom += string.Format(" AND BALANCE >= {0}", decimal.Parse(p_oParams.filter.searchclosbalfrom.Replace("'", ""), NumberStyles.Float, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
                if (p_oParams.filter.searchclosbalto != null)
                    strFrom += string.Format(" AND BALANCE <= {0}", decimal.Parse(p_oParams.filter.searchclosbalto.Replace("'", ""), NumberStyles.Float, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));

                // ROW_NUMBER over EVTDATE descending numbers rows newest first, and BETWEEN keeps
                // one 1-based page: currentPage 3 with pageSize 20 gives rows 41 to 60.
                oCmd.CommandText = string.Format("SELECT * FROM (SELECT ROW_NUMBER() OVER (ORDER BY EVTDATE DESC) SQLROWNUM, T.* FROM {0}) TAB WHERE TAB.SQLROWNUM BETWEEN {1} AND {2}",
                    strFrom, (p_oParams.currentPage - 1) * p_oParams.pageSize + 1, p_oParams.currentPage * p_oParams.pageSize);
                // Type.Missing passes no parameter values to Execute.
                oParameters = Type.Missing;
                oRs = oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adOptionUnspecified);

                // Each record becomes one AccountBalanceHisto, filled using the user's culture and
                // the currency list.
                while (!oRs.EOF)
                {
                    AccountBalanceHisto oBalance = new AccountBalanceHisto();
                    m_FillAccountBalanceHisto(oBalance, oRs, p_oLoggedUser.GetUserLanguageCulture(), oLstCcy);
                    oRetVal.Add(oBalance);
                    oRs.MoveNext();
                }
                oRs.Close();
                oCmd = null;

                // The count reruns the same FROM text without the row window, so it counts all
                // matching rows rather than one page.
                if (p_oParams.bGetCount)
                {
                    ADODB.Command oCountCmd = new ADODB.Command();
                    oCountCmd.ActiveConnection = oConn;
                    oCountCmd.CommandText = string.Format("SELECT COUNT(*) FROM {0}", strFrom);
                    oParameters = Type.Missing;
                    oRs = oCountCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adOptionUnspecified);
                    // p_iCount is only written when the count query returns a row.
                    if (!oRs.EOF)
                        p_iCount = (int)oRs.Fields[0].Value;
                }

                oConn.Close();
                oConn = null;
            }
            catch (Exception ex)
            {
                // Only an open connection is closed before the exception is rethrown.
                if (oConn != null && oConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    oConn.Close();
                throw ex;
            }

            return oRetVal;
        }

        /// <summary>
        /// Records a manual correction of p_trnamount (negative for a debit) on the account's
        /// latest statement, dated p_trndate in the booking or value date column chosen by
        /// p_bOpeDate, with p_description as additional information. Booking-date corrections also
        /// adjust that statement's closing balance and the account's current balances. All
        /// statements run in one transaction, which is rolled back on any failure.
        /// </summary>
        public void AccountBalancesCorrect(UMAPIUser p_oLoggedUser, bool p_bOpeDate, string p_origin, string p_account, string p_accountcurr, string p_trndate, decimal p_trnamount, string p_description)
        {
            ADODB.Connection oConn = new ADODB.Connection();
            object oRecordsAffected;
            object oParameters;

            try
            {
                // Opens from the user's connection string directly and starts the transaction that
                // the insert and all updates share.
                oConn.Open(p_oLoggedUser.ActiveConnection, "", "", (int)ADODB.ConnectOptionEnum.adConnectUnspecified);
                oConn.BeginTrans();

                // Null text arguments become empty strings so Replace cannot throw; quotes are
                // doubled for the N'...' literals.
                string strOrigin = (p_origin ?? string.Empty).Replace("'", "''");
                string strAccount = (p_account ?? string.Empty).Replace("'", "''");
                string strAccountCurr = (p_accountcurr ?? string.Empty).Replace("'", "''");
                // Invariant formatting keeps a dot decimal separator in the SQL text.
                string strAmount = p_trnamount.ToString(CultureInfo.InvariantCulture);
                string strTrnDate = p_trndate == null ? null : p_trndate.Replace("'", "''");

                ADODB.Command oCmd = new ADODB.Command();
                oCmd.ActiveConnection = oConn;
                // Inserts one entry for each statement of the account whose closing date equals
                // the account's latest closing date. The amount is stored unsigned, with its sign
                // in CREDITINDICATOR: -150.25 becomes AMOUNT 150.25 with indicator 0, and 0 counts
                // as a credit. STATEMENTENTRYID is one below the smallest id the subquery finds,
                // or -1 when it finds none; a smallest id of -3 gives -4. The description travels
                // as the ? parameter, and PAYMENTINFORMATIONID tags the row as a correction.
                oCmd.CommandText = string.Format("INSERT INTO DTSACCTSTMT_ENTRY(IDSTMT, STATEMENTENTRYID, AMOUNT, CREDITINDICATOR, CURRENCY, " + (p_bOpeDate ? "BOOKINGDATETIME" : "VALUEDATETIME") + ", ADDITIONALINFORMATION, PAYMENTINFORMATIONID)"
                    + " SELECT IDSTMT, (SELECT CASE WHEN MIN(STATEMENTENTRYID) IS NULL THEN 0 ELSE MIN(STATEMENTENTRYID) END - 1 FROM DTSACCTSTMT_ENTRY E WHERE E.IDSTMT = IDSTMT) AS STATEMENTENTRYID, {3}, {4}, N'{2}', {5}, ?, N'#CORRECTION#'"
                    + " FROM DTSACCTSTMT_STATEMENT WHERE CLOSINGBALANCEDATETIME = (SELECT MAX(CLOSINGBALANCEDATETIME) FROM DTSACCTSTMT_STATEMENT WHERE VPNAME = N'{0}' AND LOCALACCOUNTID = N'{1}' AND ACCOUNTCURRENCY = N'{2}')"
                    + " AND VPNAME = N'{0}' AND LOCALACCOUNTID = N'{1}' AND ACCOUNTCURRENCY = N'{2}'",
                    strOrigin, strAccount, strAccountCurr,
                    Math.Abs(p_trnamount).ToString(CultureInfo.InvariantCulture),
                    p_trnamount < 0 ? "0" : "1",
                    m_CastStringToSQLDate(strTrnDate, ((BaseObject)p_oLoggedUser).IsOracleConnection()));
                // Declares a wide-string parameter of size 500 bound to the single ? placeholder.
                oCmd.Parameters.Append(oCmd.CreateParameter("ADDITIONALINFORMATION", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 500, p_description));
                oParameters = Type.Missing;
                oCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                oCmd = null;

                // Value-date corrections stop after the insert; booking-date corrections also move
                // the stored balances.
                if (p_bOpeDate)
                {
                    ADODB.Command oStmtCmd = new ADODB.Command();
                    oStmtCmd.ActiveConnection = oConn;
                    // Turns the latest closing balance into a signed value, adds the amount, then
                    // stores the magnitude and sign again. A closing 100 with indicator 0 (-100)
                    // plus 30 gives -70, stored as 70 with indicator 0; plus 150 gives 50 with
                    // indicator 1.
                    oStmtCmd.CommandText = string.Format("UPDATE DTSACCTSTMT_STATEMENT SET CLOSINGBALANCEAMOUNT = (CLOSINGBALANCEAMOUNT * CASE WHEN CLOSINGBALANCECREDITINDICATOR = 0 THEN -1 ELSE 1 END + {3}) * CASE WHEN CLOSINGBALANCEAMOUNT * CASE WHEN CLOSINGBALANCECREDITINDICATOR = 0 THEN -1 ELSE 1 END + {3} < 0 THEN -1 ELSE 1 END,"
                        + " CLOSINGBALANCECREDITINDICATOR = CASE WHEN CLOSINGBALANCEAMOUNT * CASE WHEN CLOSINGBALANCECREDITINDICATOR = 0 THEN -1 ELSE 1 END + {3} < 0 THEN 0 ELSE 1 END"
                        + " WHERE CLOSINGBALANCEDATETIME = (SELECT MAX(CLOSINGBALANCEDATETIME) FROM DTSACCTSTMT_STATEMENT WHERE VPNAME = N'{0}' AND LOCALACCOUNTID = N'{1}' AND ACCOUNTCURRENCY = N'{2}')"
                        + " AND VPNAME = N'{0}' AND LOCALACCOUNTID = N'{1}' AND ACCOUNTCURRENCY = N'{2}'",
                        strOrigin, strAccount, strAccountCurr, strAmount);
                    oParameters = Type.Missing;
                    oStmtCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                    oStmtCmd = null;

                    ADODB.Command oCpteCmd = new ADODB.Command();
                    oCpteCmd.ActiveConnection = oConn;
                    // Adds the signed amount to SOLDE_COURANT for the account and currency; the
                    // next command applies the same amount to DTSPAYCPTE_CURRENCY.
                    oCpteCmd.CommandText = string.Format("UPDATE DTSPAYCPTE SET SOLDE_COURANT = SOLDE_COURANT + {2} WHERE COMPTE = N'{0}' AND DEVISE = N'{1}'", strAccount, strAccountCurr, strAmount);
                    oParameters = Type.Missing;
                    oCpteCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                    oCpteCmd = null;

                    ADODB.Command oCpteCurrCmd = new ADODB.Command();
                    oCpteCurrCmd.ActiveConnection = oConn;
                    oCpteCurrCmd.CommandText = string.Format("UPDATE DTSPAYCPTE_CURRENCY SET SOLDE_COURANT = SOLDE_COURANT + {2} WHERE COMPTE = N'{0}' AND DEVISE = N'{1}'", strAccount, strAccountCurr, strAmount);
                    oParameters = Type.Missing;
                    oCpteCurrCmd.Execute(out oRecordsAffected, ref oParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                    oCpteCurrCmd = null;
                }

                // The commit comes after every statement has run, so a failure in any update also
                // undoes the inserted entry.
                oConn.CommitTrans();
                oConn.Close();
                oConn = null;
            }
            catch (Exception ex)
            {
                // Rollback is attempted only on an open connection; if Open itself failed, no
                // transaction was started.
                if (oConn != null && oConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    oConn.RollbackTrans();
                    oConn.Close();
                }
                throw ex;
            }
        }
    }
}

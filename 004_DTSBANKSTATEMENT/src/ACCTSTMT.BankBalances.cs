/*
 * Reads bank-balance summaries for the logged-in user from the database through ADODB and returns
 * them as formatted, paged rows. AccountBankBalancesList groups one day's account balances by
 * bank, account currency and origin. AccountBankBalancesHisto returns one row per event date for a
 * single bank, currency and origin. Both build a filtered inner query, wrap it in ROW_NUMBER
 * paging, and map each record with a fill helper that formats amounts with the currency's decimal
 * count in the user's culture; when asked, they rerun the same inner query under COUNT(*) to fill
 * the ref count. The operation-date flag picks between booking-date and value-date SQL, and the
 * intraday flag is passed on to that SQL.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.Web.Script.Serialization;
using UMAPILib;
using ADODB;
using Newtonsoft.Json;
using Sage.SCDTSCommonLib;



namespace DTSBANKSTATEMENT
{
    public partial class ACCTSTMT
    {         
        /// <summary>
        /// Returns one page of balances for the day given by filter.searchdateto, aggregated per
        /// bank, account currency and origin. p_iCount is written only when bGetCount is true and
        /// otherwise keeps the caller's value. searchdateto is required: a null or non yyyy-MM-dd
        /// value makes ParseExact throw, and the catch closes the connection and rethrows.
        /// </summary>
        public List<AccountBankBalance> AccountBankBalancesList(UMAPILib.UMAPIUser p_oLoggedUser, sqlparamsbal p_oParams, ref int p_iCount, bool p_bOpeDate, bool p_bUseIntradays)
        {           
            List<AccountBankBalance> l_lstAccountBankBalances = new List<AccountBankBalance>();
            ADODB.Connection l_oCnx = new ADODB.Connection();
            ADODB.Command l_oCmd = new ADODB.Command();
            ADODB.Recordset l_oRs = new ADODB.Recordset();

            try
            {
                DORTAREN.SERVEROBRLib.Currency l_currency = new DORTAREN.SERVEROBRLib.Currency();
                // The user's Lang code picks the language identifier passed to GetCcyList ("0C"
                // gives 1036, "0A" gives 1034, anything else 1033); the list supplies each
                // currency's decimal count when rows are formatted.
                List<DORTAREN.SERVEROBRLib.Ccy> l_lstCcy = l_currency.GetCcyList((p_oLoggedUser.Lang == "0C" ? (1036) : p_oLoggedUser.Lang == "0A" ? (1034) : (1033)));

                // Filter clauses reference the LST alias because they are appended after the
                // grouped derived table, so they test per-group sums rather than single accounts;
                // single quotes are doubled before each text value is embedded.
                string l_sFilter = "";
                if (p_oParams.filter.origin != null)
                    l_sFilter += string.Format(" AND LST.ORIGIN = N'{0}'", p_oParams.filter.origin.Replace("'", "''"));
                if (p_oParams.filter.banks != null)
                    l_sFilter += string.Format(" AND LST.LIBBANK IN ({0})", string.Join(",", p_oParams.filter.banks.Select(b => string.Format("N'{0}'", b.Replace("'", "''"))).ToArray()));

                if (p_oParams.filter.creditindicator != null)
                {
                    // "0" keeps groups whose summed closing balance is negative; any other
                    // non-null value keeps groups at zero or above.
                    if (p_oParams.filter.creditindicator == "0")
                        l_sFilter += string.Format(" AND LST.CALC_CLOSINGBALANCEAMOUNT < 0");
                    else
                        l_sFilter += string.Format(" AND LST.CALC_CLOSINGBALANCEAMOUNT >= 0");
                }
                if (p_oParams.filter.accountcurr != null)
                    l_sFilter += string.Format(" AND LST.ACCOUNTCURRENCY = N'{0}'", p_oParams.filter.accountcurr.Replace("'", "''"));
                // Description is matched as a substring, so "abc" becomes LIKE N'%abc%'.
                if (p_oParams.filter.description != null)
                    l_sFilter += string.Format(" AND LST.BANKDESC LIKE N'%{0}%'", p_oParams.filter.description.Replace("'", "''"));

                DateTime l_dSearchDateTo = DateTime.ParseExact(p_oParams.filter.searchdateto, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                bool l_bIsOracleSGBD = p_oLoggedUser.IsOracleConnection();
                string l_sSQLDateTo = m_CastDateTimeToSQLDate(l_dSearchDateTo, l_bIsOracleSGBD);
                // The balance SQL receives both the search day and the day before it, each cast to
                // a date literal for the Oracle or other database in use.
                string l_sSQLDateFrom = m_CastDateTimeToSQLDate(l_dSearchDateTo.AddDays(-1), l_bIsOracleSGBD);

                l_oCnx.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
                l_oCmd.ActiveConnection = l_oCnx;

                // The inner query has no paging and carries its own LST alias and WHERE, so it can
                // follow FROM both in the paged query and in the count query. The account filter
                // is applied inside, before GROUP BY, so it narrows which accounts are summed.
                // When p_bOpeDate is false, the four type columns are the constant 0 and the
                // value-date balance SQL is used instead.
                string l_sInnerQuery = string.Format(
                    "(SELECT LIBBANK, ({0} = LIBBANK) AS BANKDESC, ACCOUNTCURRENCY, ORIGIN, COUNT(*) AS NBACCOUNTS, " + (p_bOpeDate ? "SUM(CASE WHEN TYPE_CLOSINGBALANCEAMOUNT = 4 THEN 1 ELSE 0 END)" : "0") + " AS TYPE_CLOSINGBALANCEAMOUNT, " + (p_bOpeDate ? "SUM(CASE WHEN NEXT_TYPE_CLOSINGBALANCEAMOUNT = 4 THEN 1 ELSE 0 END)" : "0") + " AS NEXT_TYPE_CLOSINGBALANCEAMOUNT, " + (p_bOpeDate ? "SUM(CASE WHEN TYPE_VARIATION = 3 THEN 1 ELSE 0 END)" : "0") + " AS TYPE_VARIATION, " + (p_bOpeDate ? "SUM(CASE WHEN NEXT_TYPE_VARIATION = 3 THEN 1 ELSE 0 END)" : "0") + " AS NEXT_TYPE_VARIATION, SUM(CALC_CLOSINGBALANCEAMOUNT) AS CALC_CLOSINGBALANCEAMOUNT, SUM(NEXT_CALC_CLOSINGBALANCEAMOUNT) AS NEXT_CALC_CLOSINGBALANCEAMOUNT, SUM(CALC_VARIATION) AS CALC_VARIATION, SUM(NEXT_CALC_VARIATION) AS NEXT_CALC_VARIATION FROM ({1}) T" + (p_oParams.filter.account == null ? "" : string.Format(" WHERE T.LOCALACCOUNTID LIKE N'%{0}%'", p_oParams.filter.account.Replace("'", "''"))) + " GROUP BY LIBBANK, ACCOUNTCURRENCY, ORIGIN) LST WHERE LIBBANK IS NOT NULL {2}",
                    m_strBankDesc,
                    (p_bOpeDate ? m_GetBalanceSQL(l_sSQLDateFrom, l_sSQLDateTo, true, l_bIsOracleSGBD, p_bUseIntradays) : m_GetBalanceValueSQL(l_sSQLDateFrom, l_sSQLDateTo, true, l_bIsOracleSGBD, p_bUseIntradays)),
                    l_sFilter);

                // Rows are numbered in the requested sort order and only one page is kept:
                // currentPage 3 with pageSize 20 gives rows 41 to 60.
                l_oCmd.CommandText = string.Format(
                    "SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY {0}) SQLROWNUM, LST.* FROM {1}) TAB WHERE TAB.SQLROWNUM BETWEEN {2} AND {3}",
                    m_GetBankBalanceSortedOrder(p_oParams.sortedColumn, p_oParams.sortOrder),
                    l_sInnerQuery,
                    ((p_oParams.currentPage - 1) * p_oParams.pageSize) + 1,
                    (p_oParams.currentPage * p_oParams.pageSize));
                l_oRs = l_oCmd.Execute(out _);

                while (!l_oRs.EOF)
                {
                    AccountBankBalance l_oAccountBankBalance = new AccountBankBalance();
                    // Each record is mapped with the user's culture and the currency list loaded
                    // above.
                    m_FillAccountBankBalance(l_oAccountBankBalance, l_oRs, p_oLoggedUser.GetUserLanguageCulture(), l_lstCcy);

                    l_lstAccountBankBalances.Add(l_oAccountBankBalance);
                    l_oRs.MoveNext();
                }
                l_oRs.Close();
                l_oCmd = null;
                // The count reuses the same inner query on the still-open connection, so it counts
                // grouped rows that pass every filter, not individual accounts.
                if (p_oParams.bGetCount == true)
                {
                    ADODB.Command l_oCommandCount = new ADODB.Command();
                    l_oCommandCount.ActiveConnection = l_oCnx;
                    l_oCommandCount.CommandText = string.Format(
                        "SELECT COUNT(*) FROM {0}",
                        l_sInnerQuery);
                    l_oRs = l_oCommandCount.Execute(out _);
                    if (!l_oRs.EOF)
                    {
                        p_iCount = (int)l_oRs.Fields[0].Value;
                    }
                }
                
                l_oCnx.Close();
                l_oCnx = null;
            }
            catch (Exception ex)
            {
                // Closes the connection only if it was opened, then rethrows to the caller.
                if (l_oCnx != null && l_oCnx.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    l_oCnx.Close();
                }
                throw ex;
            }
            return l_lstAccountBankBalances;
        }

        /// <summary>
        /// Copies one grouped history record into the DTO and turns dates and amounts into display
        /// strings. EVTDATE uses the culture's short date pattern. BALANCE and VARIATION use the N
        /// format with the decimal count of p_oCurr, so with 2 decimals and en-US culture 1234.5
        /// becomes "1,234.50". The type and account-count columns are copied as integers.
        /// </summary>
        private static void m_FillAccountBankBalanceHisto(AccountBankBalanceHisto p_oAccountBankBalanceHisto, ADODB.Recordset p_oRs, System.Globalization.CultureInfo culture, List<DORTAREN.SERVEROBRLib.Ccy> l_lstCcy, string p_oCurr)
        {
            p_oAccountBankBalanceHisto.evtdate = Convert.ToDateTime(p_oRs["EVTDATE"]).ToString("d", culture);

            short numberOfDec = m_GetCurrencynbDec(l_lstCcy, p_oCurr);

            p_oAccountBankBalanceHisto.balance = string.Format("{0}", Convert.ToDecimal(p_oRs["BALANCE"]).ToString($"N{numberOfDec}", culture));
            p_oAccountBankBalanceHisto.typebalance = Convert.ToInt32(p_oRs["TYPE_BALANCE"]);
            p_oAccountBankBalanceHisto.variation = string.Format("{0}", Convert.ToDecimal(p_oRs["VARIATION"]).ToString($"N{numberOfDec}", culture));
            p_oAccountBankBalanceHisto.typevariation = Convert.ToInt32(p_oRs["TYPE_VARIATION"]);
            p_oAccountBankBalanceHisto.nbaccounts = Convert.ToInt32(p_oRs["NBACCOUNTS"]);
        }

        /// <summary>
        /// Returns one page of daily totals, newest first, for the single bank, account currency
        /// and origin named in the filter. filter.origin must be non-null because it is escaped
        /// without a null check, while a null bank or currency becomes an empty string inside the
        /// SQL quotes.
        /// </summary>
        public List<AccountBankBalanceHisto> AccountBankBalancesHisto(UMAPILib.UMAPIUser p_oLoggedUser, sqlparamsbal p_oParams, ref int p_iCount, bool p_bOpeDate, bool p_bUseIntradays)
        {
            
            List<AccountBankBalanceHisto> l_lstAccountBankBalances = new List<AccountBankBalanceHisto>();
            ADODB.Connection l_oCnx = new ADODB.Connection();
            ADODB.Command l_oCmd = new ADODB.Command();
            ADODB.Recordset l_oRs = new ADODB.Recordset();

            try
            {
                DORTAREN.SERVEROBRLib.Currency l_currency = new DORTAREN.SERVEROBRLib.Currency();
                List<DORTAREN.SERVEROBRLib.Ccy> l_lstCcy = l_currency.GetCcyList((p_oLoggedUser.Lang == "0C" ? (1036) : p_oLoggedUser.Lang == "0A" ? (1034) : (1033)));

                // The connection opened here serves both the page query and the count query.
                m_OpenConnection(l_oCnx, p_oLoggedUser);
                l_oCmd.ActiveConnection = l_oCnx;

                bool l_bIsOracleSGBD = p_oLoggedUser.IsOracleConnection();
                string l_sValuedatetime = m_CastTimeStampFieldToSQLDate("VALUEDATETIME", l_bIsOracleSGBD);
                string l_sBookingdatetime = m_CastTimeStampFieldToSQLDate("BOOKINGDATETIME", l_bIsOracleSGBD);
                // Null-conditional escaping leaves these null when the filter is absent, and
                // string.Format then inserts nothing between the quotes.
                string l_sBank = p_oParams.filter.bank?.Replace("'", "''");
                string l_sAccountCurr = p_oParams.filter.accountcurr?.Replace("'", "''");
                // Builds T1 as the cross join of T10 with T11: T10 holds the accounts of the bank,
                // currency and origin (matched against VPNAME), and T11 holds the dates seen on
                // their entries, so every account gets a row for every date. In operation-date
                // mode the dates are booking dates from statement entries. In value-date mode they
                // are value dates later than the account's DATE_SVALEUR, with accounts drawn from
                // DTSPAYCPTE plus DTSPAYCPTE_CURRENCY. With p_bUseIntradays the report tables are
                // added by UNION, which removes duplicates itself, so GROUP BY and DISTINCT are
                // left out.
                string l_sInnerQueryFirstDate = p_bOpeDate ? string.Format("(SELECT T10.LOCALACCOUNTID, T10.ACCOUNTCURRENCY, T10.VPNAME, " + m_CastTimeStampFieldToSQLDate("T11.BOOKINGDATETIME", l_bIsOracleSGBD) + " AS BOOKINGDATETIME FROM (SELECT LOCALACCOUNTID, ACCOUNTCURRENCY, S.VPNAME FROM DTSACCTSTMT_STATEMENT S, DTSPAYCPTE C, DTSPAYAGENCE A WHERE LOCALACCOUNTID = C.COMPTE AND C.CODEAGENCE = A.CODEAGENCE AND LIBBANK = N'{0}' AND ACCOUNTCURRENCY = N'{1}' AND S.VPNAME = N'{2}' " + (p_bUseIntradays ? "" : "GROUP BY LOCALACCOUNTID, ACCOUNTCURRENCY, S.VPNAME") + (p_bUseIntradays ? " UNION SELECT LOCALACCOUNTID, ACCOUNTCURRENCY, R.VPNAME FROM DTSACCTRPT_REPORT R, DTSPAYCPTE C, DTSPAYAGENCE A WHERE LOCALACCOUNTID = C.COMPTE AND C.CODEAGENCE = A.CODEAGENCE AND LIBBANK = N'{0}' AND ACCOUNTCURRENCY = N'{1}' AND R.VPNAME = N'{2}'" : " ") + ") T10, (SELECT " + (p_bUseIntradays ? "" : "DISTINCT ") + l_sBookingdatetime + " AS BOOKINGDATETIME FROM DTSACCTSTMT_ENTRY E, DTSACCTSTMT_STATEMENT S, DTSPAYCPTE C, DTSPAYAGENCE A WHERE S.IDSTMT = E.IDSTMT AND LOCALACCOUNTID = C.COMPTE AND C.CODEAGENCE = A.CODEAGENCE AND E.BOOKINGDATETIME IS NOT NULL AND LIBBANK = N'{0}' AND ACCOUNTCURRENCY = N'{1}' AND S.VPNAME = N'{2}' " + (p_bUseIntradays ? " UNION SELECT " + l_sBookingdatetime + " AS BOOKINGDATETIME FROM DTSACCTRPT_ENTRY E, DTSACCTRPT_REPORT R, DTSPAYCPTE C, DTSPAYAGENCE A WHERE R.IDRPT = E.IDRPT AND LOCALACCOUNTID = C.COMPTE AND C.CODEAGENCE = A.CODEAGENCE AND E.BOOKINGDATETIME IS NOT NULL AND LIBBANK = N'{0}' AND ACCOUNTCURRENCY = N'{1}' AND R.VPNAME = N'{2}' " : " ") + ") T11) T1 ", l_sBank, l_sAccountCurr, p_oParams.filter.origin.Replace("'", "''")) :
                    string.Format("(SELECT T10.LOCALACCOUNTID, T10.ACCOUNTCURRENCY, T10.VPNAME, " + m_CastTimeStampFieldToSQLDate("T11.VALUEDATETIME", l_bIsOracleSGBD) + " AS VALUEDATETIME  FROM (SELECT LOCALACCOUNTID, ACCOUNTCURRENCY, S.VPNAME FROM DTSACCTSTMT_STATEMENT S, (SELECT COMPTE, DEVISE, DATE_SVALEUR, SOLDE_VALEUR, CODEAGENCE FROM DTSPAYCPTE UNION ALL SELECT COMPTE, DEVISE, DATE_SVALEUR, SOLDE_VALEUR, (SELECT CODEAGENCE FROM DTSPAYCPTE WHERE DTSPAYCPTE.COMPTE = DTSPAYCPTE_CURRENCY.COMPTE) AS CODEAGENCE FROM DTSPAYCPTE_CURRENCY) C, DTSPAYAGENCE A WHERE S.LOCALACCOUNTID = C.COMPTE AND S.ACCOUNTCURRENCY = C.DEVISE AND C.DATE_SVALEUR IS NOT NULL AND C.CODEAGENCE = A.CODEAGENCE AND LIBBANK = N'{0}' AND ACCOUNTCURRENCY = N'{1}' AND S.VPNAME = N'{2}' " + (p_bUseIntradays ? "" : "GROUP BY LOCALACCOUNTID, ACCOUNTCURRENCY, S.VPNAME") + (p_bUseIntradays ? " UNION SELECT LOCALACCOUNTID, ACCOUNTCURRENCY, R.VPNAME FROM DTSACCTRPT_REPORT R, (SELECT COMPTE, DEVISE, DATE_SVALEUR, SOLDE_VALEUR, CODEAGENCE FROM DTSPAYCPTE UNION ALL SELECT COMPTE, DEVISE, DATE_SVALEUR, SOLDE_VALEUR, (SELECT CODEAGENCE FROM DTSPAYCPTE WHERE DTSPAYCPTE.COMPTE = DTSPAYCPTE_CURRENCY.COMPTE) AS CODEAGENCE FROM DTSPAYCPTE_CURRENCY) C, DTSPAYAGENCE A WHERE R.LOCALACCOUNTID = C.COMPTE AND R.ACCOUNTCURRENCY = C.DEVISE AND C.DATE_SVALEUR IS NOT NULL AND C.CODEAGENCE = A.CODEAGENCE AND LIBBANK = N'{0}' AND ACCOUNTCURRENCY = N'{1}' AND R.VPNAME = N'{2}' " : " ") + ") T10, (SELECT " + (p_bUseIntradays ? "" : "DISTINCT ") + l_sValuedatetime + " AS VALUEDATETIME FROM DTSACCTSTMT_ENTRY E, DTSACCTSTMT_STATEMENT S, (SELECT COMPTE, DEVISE, DATE_SVALEUR, SOLDE_VALEUR, CODEAGENCE FROM DTSPAYCPTE UNION ALL SELECT COMPTE, DEVISE, DATE_SVALEUR, SOLDE_VALEUR, (SELECT CODEAGENCE FROM DTSPAYCPTE WHERE DTSPAYCPTE.COMPTE = DTSPAYCPTE_CURRENCY.COMPTE) AS CODEAGENCE FROM DTSPAYCPTE_CURRENCY) C, DTSPAYAGENCE A WHERE S.IDSTMT = E.IDSTMT AND S.LOCALACCOUNTID = C.COMPTE AND S.ACCOUNTCURRENCY = C.DEVISE AND C.DATE_SVALEUR IS NOT NULL AND C.CODEAGENCE = A.CODEAGENCE AND E.VALUEDATETIME IS NOT NULL AND " + m_CastTimeStampFieldToSQLDate("E.VALUEDATETIME", l_bIsOracleSGBD) + " > C.DATE_SVALEUR AND LIBBANK = N'{0}' AND ACCOUNTCURRENCY = N'{1}' AND S.VPNAME = N'{2}' " + (p_bUseIntradays ? " UNION SELECT " + l_sValuedatetime + " AS VALUEDATETIME FROM DTSACCTRPT_ENTRY E, DTSACCTRPT_REPORT R, (SELECT COMPTE, DEVISE, DATE_SVALEUR, SOLDE_VALEUR, CODEAGENCE FROM DTSPAYCPTE UNION ALL SELECT COMPTE, DEVISE, DATE_SVALEUR, SOLDE_VALEUR, (SELECT CODEAGENCE FROM DTSPAYCPTE WHERE DTSPAYCPTE.COMPTE = DTSPAYCPTE_CURRENCY.COMPTE) AS CODEAGENCE FROM DTSPAYCPTE_CURRENCY) C, DTSPAYAGENCE A WHERE R.IDRPT = E.IDRPT AND R.LOCALACCOUNTID = C.COMPTE AND R.ACCOUNTCURRENCY = C.DEVISE AND C.DATE_SVALEUR IS NOT NULL AND C.CODEAGENCE = A.CODEAGENCE AND E.VALUEDATETIME IS NOT NULL AND " + m_CastTimeStampFieldToSQLDate("E.VALUEDATETIME", l_bIsOracleSGBD) + " > C.DATE_SVALEUR AND LIBBANK = N'{0}' AND ACCOUNTCURRENCY = N'{1}' AND R.VPNAME = N'{2}' " : " ") + ") T11) T1 ", l_sBank, l_sAccountCurr, p_oParams.filter.origin.Replace("'", "''"));

                // The chosen history SQL is wrapped in a SELECT so the filters below can be
                // appended as AND clauses; rows without LOCALACCOUNTID are dropped.
                string l_sSQLInnerQuery = String.Format("SELECT * FROM ({0}) T WHERE LOCALACCOUNTID IS NOT NULL", (p_bOpeDate ? m_GetBalanceHistoSQL(l_sInnerQueryFirstDate, p_bUseIntradays, l_bIsOracleSGBD) : m_GetBalanceValueHistoSQL(l_sInnerQueryFirstDate, p_bUseIntradays, l_bIsOracleSGBD)));
                // The date range is half-open: EVTDATE runs from searchdatefrom inclusive up to
                // searchdateto exclusive. Either bound is optional, and dates are formatted by
                // UMAPILib.Schema.SQLDate for the user's workgroup.
                if (p_oParams.filter.searchdatefrom != null)
                {
                    DateTime l_dSearchDateFrom = DateTime.ParseExact(p_oParams.filter.searchdatefrom, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    l_sSQLInnerQuery += String.Format(" AND EVTDATE >= {0}", UMAPILib.Schema.SQLDate(l_dSearchDateFrom, p_oLoggedUser.Workgroup));
                }
                if (p_oParams.filter.searchdateto != null)
                {
                    DateTime l_dSearchDateTo = DateTime.ParseExact(p_oParams.filter.searchdateto, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    l_sSQLInnerQuery += String.Format(" AND EVTDATE < {0}", UMAPILib.Schema.SQLDate(l_dSearchDateTo, p_oLoggedUser.Workgroup));
                }
                decimal l_dBalance;
                // Balance bounds filter each account row before the daily sum. Quotes are stripped
                // and the text is parsed with invariant culture, so "-250.5" adds BALANCE >=
                // -250.5; text that does not parse, such as "1,000.50", silently drops the bound.
                if (p_oParams.filter.searchclosbalfrom != null && decimal.TryParse(p_oParams.filter.searchclosbalfrom.Replace("'", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out l_dBalance))
                {
                    l_sSQLInnerQuery += String.Format(" AND BALANCE >= {0}", l_dBalance.ToString(CultureInfo.InvariantCulture));
                }
                if (p_oParams.filter.searchclosbalto != null && decimal.TryParse(p_oParams.filter.searchclosbalto.Replace("'", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out l_dBalance))
                {
                    l_sSQLInnerQuery += String.Format(" AND BALANCE <= {0}", l_dBalance.ToString(CultureInfo.InvariantCulture));
                }

                // Sums the filtered rows per EVTDATE, counts the rows whose type columns equal 4
                // or 3, and counts the accounts contributing to each date.
                string l_sInnerQuery = String.Format("(SELECT EVTDATE, SUM(CASE WHEN TYPE_BALANCE = 4 THEN 1 ELSE 0 END) AS TYPE_BALANCE, SUM(CASE WHEN TYPE_VARIATION = 3 THEN 1 ELSE 0 END) AS TYPE_VARIATION, SUM(BALANCE) AS BALANCE, SUM(VARIATION) AS VARIATION, COUNT(LOCALACCOUNTID) AS NBACCOUNTS FROM ({0}) T GROUP BY EVTDATE) T", l_sSQLInnerQuery);
                // Uses the same page arithmetic as the list, ordered by EVTDATE descending so that
                // page 1 holds the most recent dates.
                l_oCmd.CommandText = string.Format("SELECT * FROM (SELECT ROW_NUMBER() OVER (ORDER BY EVTDATE DESC) SQLROWNUM, T.* FROM {0}) TAB WHERE TAB.SQLROWNUM BETWEEN {1} AND {2}", l_sInnerQuery, ((p_oParams.currentPage - 1) * p_oParams.pageSize) + 1, (p_oParams.currentPage * p_oParams.pageSize));

                l_oRs = l_oCmd.Execute(out _);
                while (!l_oRs.EOF)
                {

                    AccountBankBalanceHisto l_oAccountBankBalanceHisto = new AccountBankBalanceHisto();
                    // Amounts are formatted with the decimals of filter.accountcurr, since every
                    // row belongs to that one currency.
                    m_FillAccountBankBalanceHisto(l_oAccountBankBalanceHisto, l_oRs, p_oLoggedUser.GetUserLanguageCulture(), l_lstCcy, p_oParams.filter.accountcurr);

                    l_lstAccountBankBalances.Add(l_oAccountBankBalanceHisto);
                    l_oRs.MoveNext();
                }
                l_oRs.Close();
                l_oCmd = null;
                // The count is of dates, that is grouped rows, after every filter.
                if (p_oParams.bGetCount == true)
                {
                    ADODB.Command l_oCommandCount = new ADODB.Command();
                    l_oCommandCount.ActiveConnection = l_oCnx;
                    l_oCommandCount.CommandText = string.Format(
                        "SELECT COUNT(*) FROM {0}",
                        l_sInnerQuery);
                    l_oRs = l_oCommandCount.Execute(out _);
                    if (!l_oRs.EOF)
                    {
                        p_iCount = (int)l_oRs.Fields[0].Value;
                    }
                }
                l_oCnx.Close();
                l_oCnx = null;
            }
            catch (Exception ex)
            {
                // Closes the connection only if it was opened, then rethrows to the caller.
                if (l_oCnx != null && l_oCnx.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    l_oCnx.Close();
                }
                throw ex;
            }
            return l_lstAccountBankBalances;
        }
    }
}

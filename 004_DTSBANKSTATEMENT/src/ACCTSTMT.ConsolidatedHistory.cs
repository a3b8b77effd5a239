/*
 * Builds one page of a day-by-day consolidated balance history for a single origin (VPNAME) and a
 * single account group, read through ADODB. The method assembles nested SQL in layers: a skeleton
 * pairing accounts with dates, a per-account history query from m_GetBalanceHistoSQL or
 * m_GetBalanceValueHistoSQL, date and balance filters, a GROUP BY on EVTDATE, and ROW_NUMBER
 * paging. m_FillAccountConsolidatedBalanceHisto maps each row, using a currency list fetched for
 * the user's language. When requested, a second query over the same grouped SQL reports the total
 * row count through the ref parameter.
 */
using System;
using System.Collections.Generic;
using ADODB;
using UMAPILib;
using System.Globalization;
using Ccy = DORTAREN.SERVEROBRLib.Ccy;

namespace DTSBANKSTATEMENT
{
    public partial class ACCTSTMT
    {
        public List<AccountConsolidatedBalanceHisto> AccountConsolidatedBalancesHisto(UMAPIUser p_oLoggedUser,
                                                                                      sqlparamsbal p_oParams,
                                                                                      ref int p_iCount, bool p_bOpeDate, bool p_bUseIntradays)
        {
            List<AccountConsolidatedBalanceHisto> listAccountBalanceHisto = new List<AccountConsolidatedBalanceHisto>();

            Connection oConnection = new Connection();
            Command oCommand = new Command();
            Recordset oRecordset = new Recordset();

            try
            {
                DORTAREN.SERVEROBRLib.Currency currency = new DORTAREN.SERVEROBRLib.Currency();
                // Maps the user's language code to a Windows LCID: "0C" gives 1036, "0A" gives
                // 1034, and any other code falls back to 1033.
                List<Ccy> CurrencyList = currency.GetCcyList(p_oLoggedUser.Lang == "0C" ? 1036 : p_oLoggedUser.Lang == "0A" ? 1034 : 1033);

                m_OpenConnection(oConnection, p_oLoggedUser);

                oCommand.ActiveConnection = oConnection;
                bool bIsOracle = p_oLoggedUser.IsOracleConnection();
                // The date-cast expressions depend on whether the connection is Oracle, so they
                // are built once here and reused in every subquery below.
                string sCastValueDateExpr = m_CastTimeStampFieldToSQLDate("VALUEDATETIME", bIsOracle);
                string sCastBookingDateExpr = m_CastTimeStampFieldToSQLDate("BOOKINGDATETIME", bIsOracle);
                // Limits LOCALACCOUNTID to accounts in the chosen group, matched three ways by
                // GRPSUBTYPE: 0 by VPNAME, 1 by bank label through the agency table, and 2 by
                // account number. Single quotes in the group name are doubled so it stays inside
                // its literal. This fragment is appended to each statement and report subquery.
                string sGrpFilter = String.Format(@" AND LOCALACCOUNTID IN (SELECT COMPTE FROM DTSPAYCPTE WHERE VPNAME IN (SELECT CAST(TVARCHAR AS NCHAR(128)) FROM DTSGROUP_ELEMT E, DTSGROUP G WHERE E.GRPNAME = G.GRPNAME AND G.GRPTYPE = 0 AND G.GRPSUBTYPE = 0 AND E.GRPNAME = N'{0}') UNION ALL SELECT COMPTE FROM DTSPAYCPTE, DTSPAYAGENCE WHERE DTSPAYCPTE.CODEAGENCE = DTSPAYAGENCE.CODEAGENCE AND LIBBANK IN (SELECT TVARCHAR FROM DTSGROUP_ELEMT E, DTSGROUP G WHERE E.GRPNAME = G.GRPNAME AND G.GRPTYPE = 0 AND G.GRPSUBTYPE = 1 AND E.GRPNAME = N'{0}') UNION ALL SELECT COMPTE FROM DTSPAYCPTE WHERE COMPTE IN (SELECT CAST(TVARCHAR AS NCHAR(50)) FROM DTSGROUP_ELEMT E, DTSGROUP G WHERE E.GRPNAME = G.GRPNAME AND G.GRPTYPE = 0 AND G.GRPSUBTYPE = 2 AND E.GRPNAME = N'{0}')) ", p_oParams.filter.group.Replace("'", "''"));
                // T10 (accounts) and T11 (dates) are joined with no condition, which pairs every
                // account with every date, so 3 accounts and 5 dates yield 15 rows. In
                // booking-date mode any non-null entry booking date counts. In value-date mode an
                // account qualifies only if it has a value-date balance (DATE_SVALEUR and
                // SOLDE_VALEUR set) in DTSPAYCPTE or DTSPAYCPTE_CURRENCY, and only entry value
                // dates later than DATE_SVALEUR are used. With intradays, report tables are added
                // through UNION, which removes duplicates itself, so GROUP BY and DISTINCT are
                // dropped.
                string sDatesFilter = p_bOpeDate ?
                    String.Format("(SELECT T10.LOCALACCOUNTID, T10.ACCOUNTCURRENCY, T10.VPNAME, " + m_CastTimeStampFieldToSQLDate("T11.BOOKINGDATETIME", bIsOracle) + " AS BOOKINGDATETIME FROM " +
                          "(SELECT LOCALACCOUNTID, ACCOUNTCURRENCY, S.VPNAME FROM DTSACCTSTMT_STATEMENT S WHERE S.VPNAME = N'{0}' " + sGrpFilter + (p_bUseIntradays ? "" : " GROUP BY LOCALACCOUNTID, ACCOUNTCURRENCY, S.VPNAME") +
                           (p_bUseIntradays ? " UNION SELECT LOCALACCOUNTID, ACCOUNTCURRENCY, R.VPNAME FROM DTSACCTRPT_REPORT R WHERE R.VPNAME = N'{0}' " + sGrpFilter : " ") + ") T10, " +
                          "(SELECT " + (p_bUseIntradays ? "" : "DISTINCT ") + sCastBookingDateExpr + " AS BOOKINGDATETIME FROM DTSACCTSTMT_ENTRY E, DTSACCTSTMT_STATEMENT S WHERE S.IDSTMT = E.IDSTMT AND E.BOOKINGDATETIME IS NOT NULL AND S.VPNAME = N'{0}' " + sGrpFilter + (p_bUseIntradays ? " UNION SELECT " + sCastBookingDateExpr + " AS BOOKINGDATETIME FROM DTSACCTRPT_ENTRY E, DTSACCTRPT_REPORT R WHERE R.IDRPT = E.IDRPT AND E.BOOKINGDATETIME IS NOT NULL AND R.VPNAME = N'{0}' " + sGrpFilter : " ") + ") T11) T1 ", p_oParams.filter.origin.Replace("'", "''")) :
                    String.Format("(SELECT T10.LOCALACCOUNTID, T10.ACCOUNTCURRENCY, T10.VPNAME, " + m_CastTimeStampFieldToSQLDate("T11.VALUEDATETIME", bIsOracle) + " AS VALUEDATETIME  FROM " +
                          "(SELECT LOCALACCOUNTID, ACCOUNTCURRENCY, S.VPNAME FROM DTSACCTSTMT_STATEMENT S, (SELECT COMPTE, DEVISE, DATE_SVALEUR, SOLDE_VALEUR FROM DTSPAYCPTE UNION ALL SELECT COMPTE, DEVISE, DATE_SVALEUR, SOLDE_VALEUR FROM DTSPAYCPTE_CURRENCY) C WHERE S.LOCALACCOUNTID = C.COMPTE AND S.ACCOUNTCURRENCY = C.DEVISE AND C.DATE_SVALEUR IS NOT NULL AND C.SOLDE_VALEUR IS NOT NULL AND S.VPNAME = N'{0}' " + sGrpFilter + (p_bUseIntradays ? "" : " GROUP BY LOCALACCOUNTID, ACCOUNTCURRENCY, S.VPNAME") +
                           (p_bUseIntradays ? " UNION SELECT LOCALACCOUNTID, ACCOUNTCURRENCY, R.VPNAME FROM DTSACCTRPT_REPORT R, (SELECT COMPTE, DEVISE, DATE_SVALEUR, SOLDE_VALEUR FROM DTSPAYCPTE UNION ALL SELECT COMPTE, DEVISE, DATE_SVALEUR, SOLDE_VALEUR FROM DTSPAYCPTE_CURRENCY) C WHERE R.LOCALACCOUNTID = C.COMPTE AND R.ACCOUNTCURRENCY = C.DEVISE AND C.DATE_SVALEUR IS NOT NULL AND C.SOLDE_VALEUR IS NOT NULL AND R.VPNAME = N'{0}' " + sGrpFilter : " ") + ") T10, " +
                          "(SELECT " + (p_bUseIntradays ? "" : "DISTINCT ") + sCastValueDateExpr + " AS VALUEDATETIME FROM DTSACCTSTMT_ENTRY E, DTSACCTSTMT_STATEMENT S, (SELECT COMPTE, DEVISE, DATE_SVALEUR, SOLDE_VALEUR FROM DTSPAYCPTE UNION ALL SELECT COMPTE, DEVISE, DATE_SVALEUR, SOLDE_VALEUR FROM DTSPAYCPTE_CURRENCY) C WHERE S.IDSTMT = E.IDSTMT AND S.LOCALACCOUNTID = C.COMPTE AND S.ACCOUNTCURRENCY = C.DEVISE AND C.DATE_SVALEUR IS NOT NULL AND C.SOLDE_VALEUR IS NOT NULL AND E.VALUEDATETIME IS NOT NULL AND " + m_CastTimeStampFieldToSQLDate("E.VALUEDATETIME", bIsOracle) + " > C.DATE_SVALEUR AND S.VPNAME = N'{0}' " + sGrpFilter + (p_bUseIntradays ? " UNION SELECT " + sCastValueDateExpr + " AS VALUEDATETIME FROM DTSACCTRPT_ENTRY E, DTSACCTRPT_REPORT R, (SELECT COMPTE, DEVISE, DATE_SVALEUR, SOLDE_VALEUR FROM DTSPAYCPTE UNION ALL SELECT COMPTE, DEVISE, DATE_SVALEUR, SOLDE_VALEUR FROM DTSPAYCPTE_CURRENCY) C WHERE R.IDRPT = E.IDRPT AND R.LOCALACCOUNTID = C.COMPTE AND R.ACCOUNTCURRENCY = C.DEVISE AND C.DATE_SVALEUR IS NOT NULL AND C.SOLDE_VALEUR IS NOT NULL AND E.VALUEDATETIME IS NOT NULL AND " + m_CastTimeStampFieldToSQLDate("E.VALUEDATETIME", bIsOracle) + " > C.DATE_SVALEUR AND R.VPNAME = N'{0}' " + sGrpFilter : " ") + ") T11) T1 ", p_oParams.filter.origin.Replace("'", "''"));
                // Discards history rows with no account id before any user filter is applied.
                string sFilter = String.Format(@"SELECT * FROM ({0}) T WHERE LOCALACCOUNTID IS NOT NULL", p_bOpeDate ? m_GetBalanceHistoSQL(sDatesFilter, p_bUseIntradays, bIsOracle) : m_GetBalanceValueHistoSQL(sDatesFilter, p_bUseIntradays, bIsOracle));

                // Dates must be exactly yyyy-MM-dd. Any other format makes ParseExact throw, and
                // that exception leaves through the catch block below. The lower bound is
                // inclusive.
                if (p_oParams.filter.searchdatefrom != null)
                    sFilter += string.Format(@" AND EVTDATE >= {0}", Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.searchdatefrom, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));

                // The upper bound is exclusive, so a searchdateto of 2020-01-31 keeps dates up to
                // 2020-01-30.
                if (p_oParams.filter.searchdateto != null)
                    sFilter += string.Format(@" AND EVTDATE < {0}", Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.searchdateto, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                decimal dBalanceFrom;
                // Quotes are stripped and the text is parsed with the invariant culture, so
                // "1234.50" is accepted. A value that fails to parse adds no bound at all rather
                // than raising an error.
                if (p_oParams.filter.searchclosbalfrom != null && decimal.TryParse(p_oParams.filter.searchclosbalfrom.Replace("'", ""), NumberStyles.Number, CultureInfo.InvariantCulture, out dBalanceFrom))
                    sFilter += string.Format(@" AND BALANCE >= {0}", dBalanceFrom.ToString(CultureInfo.InvariantCulture));

                decimal dBalanceTo;
                if (p_oParams.filter.searchclosbalto != null && decimal.TryParse(p_oParams.filter.searchclosbalto.Replace("'", ""), NumberStyles.Number, CultureInfo.InvariantCulture, out dBalanceTo))
                    sFilter += string.Format(@" AND BALANCE <= {0}", dBalanceTo.ToString(CultureInfo.InvariantCulture));

                // Collapses all accounts into one row per EVTDATE. If the accounts on a date use
                // different currencies, the currency becomes NULL and the balance and variation
                // become 0, because amounts in different currencies are not summed. In
                // booking-date mode, TYPE_BALANCE and TYPE_VARIATION count the accounts whose flag
                // is 4 or 3; in value-date mode both are 0.
                string sSummaryAccounts = String.Format("(SELECT CASE WHEN MIN(ACCOUNTCURRENCY) <> MAX(ACCOUNTCURRENCY) THEN NULL ELSE MIN(ACCOUNTCURRENCY) END AS ACCOUNTCURRENCY, EVTDATE, " + (p_bOpeDate ? "SUM(CASE WHEN TYPE_BALANCE = 4 THEN 1 ELSE 0 END)" : "0") + " AS TYPE_BALANCE, " + (p_bOpeDate ? "SUM(CASE WHEN TYPE_VARIATION = 3 THEN 1 ELSE 0 END)" : "0") + " AS TYPE_VARIATION, CASE WHEN MIN(ACCOUNTCURRENCY) <> MAX(ACCOUNTCURRENCY) THEN 0 ELSE SUM(BALANCE) END AS BALANCE, CASE WHEN MIN(ACCOUNTCURRENCY) <> MAX(ACCOUNTCURRENCY) THEN 0 ELSE SUM(VARIATION) END AS VARIATION, COUNT(LOCALACCOUNTID) AS NBACCOUNTS FROM ({0}) T GROUP BY EVTDATE) T", sFilter);

                // Pages are 1-based and numbered over EVTDATE descending, so currentPage 3 with
                // pageSize 20 selects rows 41 to 60, the newest dates first.
                oCommand.CommandText = String.Format(@"SELECT * FROM (SELECT ROW_NUMBER() OVER (ORDER BY EVTDATE DESC) SQLROWNUM, T.* FROM {0}) TAB WHERE TAB.SQLROWNUM BETWEEN {1} AND {2}", sSummaryAccounts, ((p_oParams.currentPage - 1) * p_oParams.pageSize + 1), (p_oParams.currentPage * p_oParams.pageSize));

                object oRecordsAffected;
                object oParameters = Type.Missing;
                // Options -1 leaves the command type unspecified, so the provider treats
                // CommandText as given.
                oRecordset = oCommand.Execute(out oRecordsAffected, ref oParameters, -1);

                while (!oRecordset.EOF)
                {
                    AccountConsolidatedBalanceHisto account = new AccountConsolidatedBalanceHisto();
                    // The user's culture and the localized currency list are passed for each row
                    // so values are formatted consistently.
                    m_FillAccountConsolidatedBalanceHisto(account, oRecordset, p_oLoggedUser.GetUserLanguageCulture(), CurrencyList);
                    listAccountBalanceHisto.Add(account);
                    oRecordset.MoveNext();
                }

                oRecordset.Close();
                oCommand = null;

                // The count runs over the same grouped SQL without paging, so it gives the number
                // of distinct dates that pass the filters. When bGetCount is false, p_iCount keeps
                // the caller's value.
                if (p_oParams.bGetCount)
                {
                    Command oCommand1 = new Command();

                    oCommand1.ActiveConnection = oConnection;
                    oCommand1.CommandText = String.Format(@"SELECT COUNT(*) FROM {0}", sSummaryAccounts);
                    oParameters = Type.Missing;
                    oRecordset = oCommand1.Execute(out oRecordsAffected, ref oParameters, -1);
                    if (!oRecordset.EOF)
                        p_iCount = (int)oRecordset.Fields[0].Value;
                }

                oConnection.Close();
                oConnection = null;
            }
            catch (Exception ex)
            {
                // Closes the connection only if it is still open, then rethrows so the caller sees
                // the failure.
                if (oConnection != null && oConnection.State == (int)ObjectStateEnum.adStateOpen)
                    oConnection.Close();

                throw ex;
            }
            // A page past the last date returns an empty list, not null.
            return listAccountBalanceHisto;
        }
    }
}

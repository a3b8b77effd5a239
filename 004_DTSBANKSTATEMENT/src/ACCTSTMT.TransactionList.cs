using UMAPILib;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.Web;
using DORTAREN;
using DORTAREN.SERVEROBRLib;
using Sage.SCDTSCommonLib;

namespace DTSBANKSTATEMENT
{
    public partial class ACCTSTMT
    {

        /// <summary>
        /// Returns one page of transactions for the logged user. p_oParams supplies the filter, the
        /// sort column and order, the page number and size, and the bGetCount flag; p_bUseIntradays
        /// adds the report branch to the union. p_iCount is written only when bGetCount is set and
        /// the count query yields a row, so otherwise the caller's value is kept. Any exception
        /// inside the try closes an open connection and is rethrown; the currency list lookup runs
        /// before the try block, so its failures bypass that handler.
        /// </summary>
        public List<AccountTransaction> AccountTransactionList(UMAPIUser p_oLoggedUser, sqlparamstrn p_oParams, ref int p_iCount, bool p_bUseIntradays)
        {
            // Filled in recordset order, one element per row; a page with no matching rows returns
            // this list empty rather than null.
            List<AccountTransaction> m_oEnumerableResult = new List<AccountTransaction>();

            // Declared outside the try so the catch block can see the connection and close it;
            // both commands created later run on this single connection.
            ADODB.Connection l_oAdodbConnection = null;
            ADODB.Command l_oAccountTransactionListCmd = null;
            ADODB.Command l_oCountCmd = null;
            ADODB.Recordset l_orsTransactionList;
            Currency oCcyObj = new Currency();
            // Loaded once and passed to m_FillAccountTransaction for every row. The user's
            // language code picks the number given to GetCcyList: "0C" gives 1036, "0A" gives
            // 1034, and any other code, including null, gives 1033.
            List<Ccy> lstOfCcy = oCcyObj.GetCcyList((p_oLoggedUser.Lang == "0C") ? 1036 : ((p_oLoggedUser.Lang == "0A") ? 1034 : 1033));

            // Collects the optional filter predicates. Every fragment appended directly below
            // begins with " AND ", because the finished text is placed after "WHERE IDSTMT IS NOT
            // NULL" in both the page query and the count query; the same string goes to both so
            // the total matches the pages. The column names refer to the outer projection built in
            // l_strActualTransactionList (ORIGIN, ENTITY, LIBBANK, BANKDESC, DESCRIPTION, TYPE and
            // so on), not to the base tables.
            String extraWhereClauseSQL = "";

            // Only created and run on Oracle connections, for the session setting issued before
            // the main query.
            ADODB.Command l_oCmdSetDotCharacter;
            // Reused as the out and ref arguments of each Execute call below.
            object l_oRecordsAffected, l_oOptional;

            // Assigned once the connection is open; from then on it decides, for every
            // dialect-specific piece of SQL, whether Oracle or SQL Server syntax is produced.
            bool bDBIsOracle;

            try
            {

                // The object is created here but opened only after all filter text is built, so a
                // date that fails ParseExact or a malformed type code throws while the connection
                // is still closed; the catch block checks the open state for that reason.
                l_oAdodbConnection = new ADODB.Connection();

                // APS Filters
                if (p_oParams.filter.value != null)
                {
                    // Configured for DbFilterClause.ToString below; its dialect comes from the
                    // same IsOracleConnection test that later chooses the SQL syntax.
                    var trxListFilterTranslator = new TransactionList_Filter();

                    trxListFilterTranslator.withWhere = false;
                    trxListFilterTranslator.dsnType = (p_oLoggedUser.IsOracleConnection()) ? DsnType.Dst_Oracle : DsnType.Dst_SqlServer;

                    // Only conditions on these fields reach the SQL; a condition on any other
                    // field is dropped without error. The HashSet uses the default ordinal string
                    // comparer, so names must match this casing exactly: "Amount" is ignored while
                    // "amount" is kept.
                    HashSet<string> whereFilterFields = new HashSet<string> {"origin", "entity", "bank", "libbank", "account", "showcorrect", "amount", "bookingdate", "valuedate",
                        "creditindicator", "type", "anomaly", "currency", "reference", "description" };

                    // Conditions whose values array is empty are skipped too, so an empty
                    // selection on the caller's side adds no predicate.
                    var whereFilterConditions = p_oParams.filter.value
                        .Where(fc => whereFilterFields.Contains(fc.field) && fc.values.Length > 0)
                        .ToList();

                    // Converted in one call; an empty result, when no condition survived, leaves
                    // the filter string unchanged.
                    var whereClause = DbFilterClause.ToString(whereFilterConditions, trxListFilterTranslator);
                    if (whereClause.Length > 0)
                    {
                        extraWhereClauseSQL += whereClause;
                    }
                }

                // Each filter property below is checked for null on its own, so any combination
                // may apply and all applied predicates are ANDed. Text values are embedded as
                // N'...' literals after each single quote is doubled, so ab'c becomes N'ab''c'.
                if (p_oParams.filter.origin != null)
                    extraWhereClauseSQL += String.Format(" AND ORIGIN = N'{0}'", p_oParams.filter.origin.Replace("'", "''"));

                // ENTITY is the account's VPNAME in the projection, while ORIGIN above is the
                // VPNAME of the statement or report header.
                if (p_oParams.filter.entity != null)
                    extraWhereClauseSQL += String.Format(" AND ENTITY = N'{0}'", p_oParams.filter.entity.Replace("'", "''"));
                // bank is an exact match on LIBBANK, whereas libbank further down is a substring
                // match on the computed BANKDESC column.
                if (p_oParams.filter.bank != null)
                    extraWhereClauseSQL += String.Format(" AND LIBBANK = N'{0}'", p_oParams.filter.bank.Replace("'", "''"));
                // bMatchExactAccount chooses between equality and a substring match: account 123
                // yields LOCALACCOUNTID = N'123' when set and LOCALACCOUNTID LIKE N'%123%'
                // otherwise, which also matches 91234.
                if (p_oParams.filter.account != null)
                    extraWhereClauseSQL += String.Format(p_oParams.filter.bMatchExactAccount ? " AND LOCALACCOUNTID = N'{0}'" : " AND LOCALACCOUNTID LIKE N'%{0}%'", p_oParams.filter.account.Replace("'", "''"));
                // Compared with ACCOUNTCURRENCY as stored on the statement or report header, so
                // under SQL comparison rules a header whose currency is null is excluded by this
                // filter.
                if (p_oParams.filter.accountcurr != null)
                    extraWhereClauseSQL += String.Format(" AND ACCOUNTCURRENCY = N'{0}'", p_oParams.filter.accountcurr.Replace("'", "''"));
                // BANKDESC is produced in l_strActualTransactionList by placing m_strBankDesc
                // before "= LIBBANK", so this searches that computed value rather than a table
                // column.
                if (p_oParams.filter.libbank != null)
                    extraWhereClauseSQL += String.Format(" AND BANKDESC LIKE N'%{0}%'", p_oParams.filter.libbank.Replace("'", "''"));
                // AMOUNT arrives signed from the inner branches: CREDITINDICATOR, inverted when
                // the reversal indicator is 1, sets the sign, so 50 with credit 1 and no reversal
                // stays 50, credit 1 with reversal 1 gives -50, and credit 0 with reversal 1 gives
                // 50. creditindicator "0" keeps rows with AMOUNT < 0; any other non-null value
                // keeps AMOUNT >= 0, so a zero amount counts as credit.
                if (p_oParams.filter.creditindicator != null)
                    extraWhereClauseSQL += String.Format(" AND AMOUNT {0} 0", p_oParams.filter.creditindicator == "0" ? "<" : ">=");
                // Matches the entry's TYPE prefix or the BTCINTERNE of any detail row of the
                // entry; statement details are tagged INTRA 0 and report details INTRA 1, so
                // IDENTRY together with INTRA identifies the owning entry across both tables. The
                // prefix comes from the code: if everything after the fourth character is
                // "00000000", only the first four are used, so ABCD00000000 gives LIKE N'ABCD%';
                // otherwise the first eight, so ABCDEFGH0000 gives N'ABCDEFGH%'. A code shorter
                // than eight characters that fails the first test makes Substring throw.
                if (p_oParams.filter.type != null)
                    extraWhereClauseSQL += String.Format(" AND (TYPE LIKE N'{0}%' OR EXISTS (SELECT 1 FROM " +
                        "(SELECT IDENTRY, 0 AS INTRA, BTCINTERNE AS TYPE FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL " +
                        "SELECT IDENTRY, 1 AS INTRA, BTCINTERNE AS TYPE FROM DTSACCTRPT_ENTRYDETAILS) D " +
                        "WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA AND D.TYPE LIKE N'{0}%'))", p_oParams.filter.type.Substring(4) == "00000000" ? p_oParams.filter.type.Substring(0, 4).Replace("'", "''") : p_oParams.filter.type.Substring(0, 8).Replace("'", "''"));
                // Each date bound is parsed strictly as yyyy-MM-dd with the invariant culture and
                // turned into a SQL literal by Schema.SQLDate for the user's workgroup; the lower
                // bound is inclusive.
                if (p_oParams.filter.searchbookingdatefrom != null)
                    extraWhereClauseSQL +=
                        String.Format(" AND BOOKINGDATETIME >= {0}",
                            Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.searchbookingdatefrom, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture),
                                p_oLoggedUser.Workgroup));
                // The upper bound is exclusive, so to include a whole final day the caller passes
                // the following day as the "to" value.
                if (p_oParams.filter.searchbookingdateto != null)
                    extraWhereClauseSQL +=
                        String.Format(" AND BOOKINGDATETIME < {0}",
                            Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.searchbookingdateto, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture),
                                p_oLoggedUser.Workgroup));
                // Value-date bounds follow the same rules as the booking-date pair: strict format,
                // inclusive lower bound, exclusive upper bound.
                if (p_oParams.filter.searchvaluedatefrom != null)
                    extraWhereClauseSQL +=
                        String.Format(" AND VALUEDATETIME >= {0}",
                            Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.searchvaluedatefrom, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture),
                                p_oLoggedUser.Workgroup));
                if (p_oParams.filter.searchvaluedateto != null)
                    extraWhereClauseSQL +=
                        String.Format(" AND VALUEDATETIME < {0}",
                            Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.searchvaluedateto, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture),
                                p_oLoggedUser.Workgroup));
                // Both the operator and the amount must pass their checks, otherwise the condition
                // is skipped silently rather than rejected. The format puts the operator in {1}
                // and the amount in {0}. With searchamount1type ">=" and searchamount1 100, plus
                // searchamount2type "<" and searchamount2 500, the two blocks add " AND AMOUNT >=
                // 100 AND AMOUNT < 500", a half-open range on the signed amount.
                if (m_GetSafeSqlOperator(p_oParams.filter.searchamount1type) != null && m_GetSafeSqlAmount(p_oParams.filter.searchamount1) != null)
                    extraWhereClauseSQL += String.Format(" AND AMOUNT {1} {0}", m_GetSafeSqlAmount(p_oParams.filter.searchamount1), m_GetSafeSqlOperator(p_oParams.filter.searchamount1type));
                // The second operator and amount pair is independent of the first; it can be used
                // alone or to close a range the first one opens.
                if (m_GetSafeSqlOperator(p_oParams.filter.searchamount2type) != null && m_GetSafeSqlAmount(p_oParams.filter.searchamount2) != null)
                    extraWhereClauseSQL += String.Format(" AND AMOUNT {1} {0}", m_GetSafeSqlAmount(p_oParams.filter.searchamount2), m_GetSafeSqlOperator(p_oParams.filter.searchamount2type));
                // Searches three entry-level reference columns as substrings (%value%) and four
                // reference columns of any detail row, but the detail columns only as prefixes
                // (value%). For value 45, an entry REFERENCE of 12345 matches while a detail
                // ENDTOENDID of 12345 does not. The detail tables spell the servicer column
                // ACCOUNTSERVICEREFERENCE, unlike the entry's ACCOUNTSERVICERREFERENCE.
                if (p_oParams.filter.searchreference != null)
                    extraWhereClauseSQL += String.Format(" AND (REFERENCE LIKE N'%{0}%' OR " +
                        "PAYMENTINFORMATIONID LIKE N'%{0}%' OR " +
                        "ACCOUNTSERVICERREFERENCE LIKE N'%{0}%' OR " +
                        "EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, ENDTOENDID, INSTRUCTIONID, TRANSACTIONID, ACCOUNTSERVICEREFERENCE FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL " +
                        "SELECT IDENTRY, 1 AS INTRA, ENDTOENDID, INSTRUCTIONID, TRANSACTIONID, ACCOUNTSERVICEREFERENCE FROM DTSACCTRPT_ENTRYDETAILS) D " +
                        "WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA " +
                        "AND (D.ENDTOENDID LIKE N'{0}%' OR D.INSTRUCTIONID LIKE N'{0}%' OR D.TRANSACTIONID LIKE N'{0}%' OR D.ACCOUNTSERVICEREFERENCE LIKE N'{0}%')))", p_oParams.filter.searchreference.Replace("'", "''"));
                // showcorrect is compared case-insensitively: null or SHOW adds nothing, HIDE
                // keeps rows with STATEMENTENTRYID > 0, and any other value keeps rows with
                // STATEMENTENTRYID <= 0. For intraday rows this column carries REPORTENTRYID.
                if (p_oParams.filter.showcorrect != null && p_oParams.filter.showcorrect.ToUpper() != "SHOW")
                    extraWhereClauseSQL += String.Format(" AND STATEMENTENTRYID {0} 0", p_oParams.filter.showcorrect.ToUpper() == "HIDE" ? ">" : "<=");
                // anomaly "0" keeps rows with AFANOID = 0 and any other value keeps AFANOID <> 0.
                // The intraday branch sets AFANOID to 0 for every row, so a non-zero anomaly
                // filter leaves only statement rows.
                if (p_oParams.filter.anomaly != null)
                    extraWhereClauseSQL += String.Format(" AND AFANOID {0} 0", p_oParams.filter.anomaly == "0" ? "=" : "<>");
                // DESCRIPTION is the computed column: the entry's additional information, or the
                // first detail's remittance text when the entry has at most one detail and no text
                // of its own. Entry columns match as substrings and detail remittance columns as
                // prefixes. Statement details have no remittance id, so the union supplies NULL
                // there and only report details can match on REMITTANCEID;
                // ADDITIONALTRANSACTIONINFORMAT is NULL for intraday rows.
                if (p_oParams.filter.searchdescription != null)
                    extraWhereClauseSQL += String.Format(" AND (DESCRIPTION LIKE N'%{0}%' OR " +
                        "ADDITIONALTRANSACTIONINFORMAT LIKE N'%{0}%' OR " +
                        "EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, REMITTANCEINFORMATION, REMITTANCEINFORMATIONREF, NULL AS REMITTANCEID FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL " +
                        "SELECT IDENTRY, 1 AS INTRA, UNSTRUCTUREDREMITTANCEINFORMAT AS REMITTANCEINFORMATION, STRUCTUREDREMITTANCEINFOREF AS REMITTANCEINFORMATIONREF, REMITTANCEID FROM DTSACCTRPT_ENTRYDETAILS) D " +
                        "WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA " +
                        "AND (D.REMITTANCEINFORMATION LIKE N'{0}%' OR D.REMITTANCEINFORMATIONREF LIKE N'{0}%' OR D.REMITTANCEID LIKE N'{0}%')))", p_oParams.filter.searchdescription.Replace("'", "''"));
                // The detail-only searches from here down share one shape: an EXISTS over the
                // union of statement details (INTRA 0) and report details (INTRA 1), joined on
                // IDENTRY and INTRA, with a substring match. They test every detail row of the
                // entry, not just the first one shown in the flattened row, so an entry can match
                // on a value it does not display.
                if (p_oParams.filter.searchchecknum != null)
                {
                    extraWhereClauseSQL += String.Format(" AND EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, CHECKNUMBER FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL " +
                         "SELECT IDENTRY, 1 AS INTRA, CHECKNUMBER FROM DTSACCTRPT_ENTRYDETAILS) D " +
                         "WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA AND D.CHECKNUMBER LIKE N'%{0}%')", p_oParams.filter.searchchecknum.Replace("'", "''"));
                }
                // Instruction id is searched only in detail rows here; searchreference also
                // reaches INSTRUCTIONID, but only as a prefix.
                if (p_oParams.filter.searchinstrid != null)
                {
                    extraWhereClauseSQL += String.Format(" AND EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, INSTRUCTIONID FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL " +
                         "SELECT IDENTRY, 1 AS INTRA, INSTRUCTIONID FROM DTSACCTRPT_ENTRYDETAILS) D " +
                         "WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA AND D.INSTRUCTIONID LIKE N'%{0}%')", p_oParams.filter.searchinstrid.Replace("'", "''"));
                }
                // The displayed ENDTOENDID is the first detail's and is NULL when the entry has
                // several details, yet this search still finds such entries through any detail.
                if (p_oParams.filter.searchendid != null)
                {
                    extraWhereClauseSQL += String.Format(" AND EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, ENDTOENDID FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL " +
                         "SELECT IDENTRY, 1 AS INTRA, ENDTOENDID FROM DTSACCTRPT_ENTRYDETAILS) D " +
                         "WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA AND D.ENDTOENDID LIKE N'%{0}%')", p_oParams.filter.searchendid.Replace("'", "''"));
                }
                // TRANSACTIONID is displayed only for entries with at most one detail but is
                // matched here against all detail rows.
                if (p_oParams.filter.searchtrnid != null)
                {
                    extraWhereClauseSQL += String.Format(" AND EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, TRANSACTIONID FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL " +
                         "SELECT IDENTRY, 1 AS INTRA, TRANSACTIONID FROM DTSACCTRPT_ENTRYDETAILS) D " +
                         "WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA AND D.TRANSACTIONID LIKE N'%{0}%')", p_oParams.filter.searchtrnid.Replace("'", "''"));
                }
                // Unlike the detail-only searches, this one also matches the entry-level
                // PAYMENTINFORMATIONID. The report detail column is spelled
                // PAYMENTINFORMATIONIDENTIFICATI; its alias does not affect the union, since UNION
                // ALL takes column names from the first SELECT, where the name is
                // PAYMENTINFORMATIONIDENTIFICAT.
                if (p_oParams.filter.searchpayinfoid != null)
                {
                    extraWhereClauseSQL += String.Format(" AND (PAYMENTINFORMATIONID LIKE N'%{0}%' OR " +
                        "EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, PAYMENTINFORMATIONIDENTIFICAT FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL " +
                        "SELECT IDENTRY, 1 AS INTRA, PAYMENTINFORMATIONIDENTIFICATI AS PAYMENTINFORMATIONIDENTIFICAT FROM DTSACCTRPT_ENTRYDETAILS) D " +
                        "WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA AND D.PAYMENTINFORMATIONIDENTIFICAT LIKE N'%{0}%'))", p_oParams.filter.searchpayinfoid.Replace("'", "''"));
                }
                // Checks the outer ACCOUNTSERVICERREFERENCE, which for entries with at most one
                // detail may already hold the first detail's value, and also every detail's
                // ACCOUNTSERVICEREFERENCE.
                if (p_oParams.filter.searchaccsrvref != null)
                {
                    extraWhereClauseSQL += String.Format(" AND (ACCOUNTSERVICERREFERENCE LIKE N'%{0}%' OR " +
                        "EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, ACCOUNTSERVICEREFERENCE FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL " +
                        "SELECT IDENTRY, 1 AS INTRA, ACCOUNTSERVICEREFERENCE FROM DTSACCTRPT_ENTRYDETAILS) D " +
                        "WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA AND D.ACCOUNTSERVICEREFERENCE LIKE N'%{0}%'))", p_oParams.filter.searchaccsrvref.Replace("'", "''"));
                }
                // Mandate ids exist only on detail rows; the outer MANDATEID column is NULL for
                // entries with several details, but this search still reaches their details.
                if (p_oParams.filter.searchmdteid != null)
                {
                    extraWhereClauseSQL += String.Format(" AND EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, MANDATEID FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL " +
                         "SELECT IDENTRY, 1 AS INTRA, MANDATEID FROM DTSACCTRPT_ENTRYDETAILS) D " +
                         "WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA AND D.MANDATEID LIKE N'%{0}%')", p_oParams.filter.searchmdteid.Replace("'", "''"));
                }
                // Debtor name is matched in any detail row; the creditor-name search below applies
                // the same pattern to CREDITORNAME.
                if (p_oParams.filter.searchdebname != null)
                {
                    extraWhereClauseSQL += String.Format(" AND EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, DEBTORNAME FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL " +
                         "SELECT IDENTRY, 1 AS INTRA, DEBTORNAME FROM DTSACCTRPT_ENTRYDETAILS) D " +
                         "WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA AND D.DEBTORNAME LIKE N'%{0}%')", p_oParams.filter.searchdebname.Replace("'", "''"));
                }
                if (p_oParams.filter.searchcredname != null)
                {
                    extraWhereClauseSQL += String.Format(" AND EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, CREDITORNAME FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL " +
                         "SELECT IDENTRY, 1 AS INTRA, CREDITORNAME FROM DTSACCTRPT_ENTRYDETAILS) D " +
                         "WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA AND D.CREDITORNAME LIKE N'%{0}%')", p_oParams.filter.searchcredname.Replace("'", "''"));
                }
                // Tests the outer TRANSACTIONAMOUNT, which for entries with at most one detail
                // falls back to the first detail's amount when the entry's own is null or 0, or
                // the same column on any detail. Unlike AMOUNT, these values carry no sign from
                // the credit indicator. With searchtrnamount1type ">" and searchtrnamount1 1000,
                // an entry passes when it or any of its details has TRANSACTIONAMOUNT > 1000.
                if (m_GetSafeSqlOperator(p_oParams.filter.searchtrnamount1type) != null && m_GetSafeSqlAmount(p_oParams.filter.searchtrnamount1) != null)
                    extraWhereClauseSQL += String.Format(" AND (TRANSACTIONAMOUNT {1} {0} OR " +
                        "EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, TRANSACTIONAMOUNT FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL " +
                        "SELECT IDENTRY, 1 AS INTRA, TRANSACTIONAMOUNT FROM DTSACCTRPT_ENTRYDETAILS) D " +
                        "WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA " +
                        "AND D.TRANSACTIONAMOUNT {1} {0}))", m_GetSafeSqlAmount(p_oParams.filter.searchtrnamount1), m_GetSafeSqlOperator(p_oParams.filter.searchtrnamount1type));
                // Each bound has its own OR across entry and details, so a range built from two
                // bounds can be met by different rows: the entry may satisfy the lower bound and
                // one detail the upper bound.
                if (m_GetSafeSqlOperator(p_oParams.filter.searchtrnamount2type) != null && m_GetSafeSqlAmount(p_oParams.filter.searchtrnamount2) != null)
                    extraWhereClauseSQL += String.Format(" AND (TRANSACTIONAMOUNT {1} {0} OR " +
                        "EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, TRANSACTIONAMOUNT FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL " +
                        "SELECT IDENTRY, 1 AS INTRA, TRANSACTIONAMOUNT FROM DTSACCTRPT_ENTRYDETAILS) D " +
                        "WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA " +
                        "AND D.TRANSACTIONAMOUNT {1} {0}))", m_GetSafeSqlAmount(p_oParams.filter.searchtrnamount2), m_GetSafeSqlOperator(p_oParams.filter.searchtrnamount2type));

                // Instructed-amount bounds use the same entry-or-any-detail test on
                // INSTRUCTEDAMOUNT, with operator and amount inserted the same way.
                if (m_GetSafeSqlOperator(p_oParams.filter.searchinstramount1type) != null && m_GetSafeSqlAmount(p_oParams.filter.searchinstramount1) != null)
                    extraWhereClauseSQL += String.Format(" AND (INSTRUCTEDAMOUNT {1} {0} OR " +
                        "EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, INSTRUCTEDAMOUNT FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL " +
                        "SELECT IDENTRY, 1 AS INTRA, INSTRUCTEDAMOUNT FROM DTSACCTRPT_ENTRYDETAILS) D " +
                        "WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA " +
                        "AND D.INSTRUCTEDAMOUNT {1} {0}))", m_GetSafeSqlAmount(p_oParams.filter.searchinstramount1), m_GetSafeSqlOperator(p_oParams.filter.searchinstramount1type));
                if (m_GetSafeSqlOperator(p_oParams.filter.searchinstramount2type) != null && m_GetSafeSqlAmount(p_oParams.filter.searchinstramount2) != null)
                    extraWhereClauseSQL += String.Format(" AND (INSTRUCTEDAMOUNT {1} {0} OR " +
                        "EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, INSTRUCTEDAMOUNT FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL " +
                        "SELECT IDENTRY, 1 AS INTRA, INSTRUCTEDAMOUNT FROM DTSACCTRPT_ENTRYDETAILS) D " +
                        "WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA " +
                        "AND D.INSTRUCTEDAMOUNT {1} {0}))", m_GetSafeSqlAmount(p_oParams.filter.searchinstramount2), m_GetSafeSqlOperator(p_oParams.filter.searchinstramount2type));
                // Counter-value bounds follow the same pattern on COUNTERVALUEAMOUNT; the amount
                // is inserted as invariant decimal text such as 1500.25.
                if (m_GetSafeSqlOperator(p_oParams.filter.searchcontramount1type) != null && m_GetSafeSqlAmount(p_oParams.filter.searchcontramount1) != null)
                    extraWhereClauseSQL += String.Format(" AND (COUNTERVALUEAMOUNT {1} {0} OR " +
                        "EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, COUNTERVALUEAMOUNT FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL " +
                        "SELECT IDENTRY, 1 AS INTRA, COUNTERVALUEAMOUNT FROM DTSACCTRPT_ENTRYDETAILS) D " +
                        "WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA " +
                        "AND D.COUNTERVALUEAMOUNT {1} {0}))", m_GetSafeSqlAmount(p_oParams.filter.searchcontramount1), m_GetSafeSqlOperator(p_oParams.filter.searchcontramount1type));
                if (m_GetSafeSqlOperator(p_oParams.filter.searchcontramount2type) != null && m_GetSafeSqlAmount(p_oParams.filter.searchcontramount2) != null)
                    extraWhereClauseSQL += String.Format(" AND (COUNTERVALUEAMOUNT {1} {0} OR " +
                        "EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, COUNTERVALUEAMOUNT FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL " +
                        "SELECT IDENTRY, 1 AS INTRA, COUNTERVALUEAMOUNT FROM DTSACCTRPT_ENTRYDETAILS) D " +
                        "WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA " +
                        "AND D.COUNTERVALUEAMOUNT {1} {0}))", m_GetSafeSqlAmount(p_oParams.filter.searchcontramount2), m_GetSafeSqlOperator(p_oParams.filter.searchcontramount2type));

                // Currency filters are exact matches, not LIKE, against the outer column or the
                // same column on any detail row of the entry.
                if (p_oParams.filter.searchtrnamountcurr != null)
                    extraWhereClauseSQL += String.Format(" AND (TRANSACTIONAMOUNTCURRENCY = N'{0}' OR " +
                        "EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, TRANSACTIONAMOUNTCURRENCY FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL " +
                        "SELECT IDENTRY, 1 AS INTRA, TRANSACTIONAMOUNTCURRENCY FROM DTSACCTRPT_ENTRYDETAILS) D " +
                        "WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA " +
                        "AND D.TRANSACTIONAMOUNTCURRENCY = N'{0}'))", p_oParams.filter.searchtrnamountcurr.Replace("'", "''"));

                if (p_oParams.filter.searchinstramountcurr != null)
                    extraWhereClauseSQL += String.Format(" AND (INSTRUCTEDAMOUNTCURRENCY = N'{0}' OR " +
                        "EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, INSTRUCTEDAMOUNTCURRENCY FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL " +
                        "SELECT IDENTRY, 1 AS INTRA, INSTRUCTEDAMOUNTCURRENCY FROM DTSACCTRPT_ENTRYDETAILS) D " +
                        "WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA " +
                        "AND D.INSTRUCTEDAMOUNTCURRENCY = N'{0}'))", p_oParams.filter.searchinstramountcurr.Replace("'", "''"));

                if (p_oParams.filter.searchcontramountcurr != null)
                    extraWhereClauseSQL += String.Format(" AND (COUNTERVALUEAMOUNTCURRENCY = N'{0}' OR " +
                        "EXISTS (SELECT 1 FROM (SELECT IDENTRY, 0 AS INTRA, COUNTERVALUEAMOUNTCURRENCY FROM DTSACCTSTMT_ENTRYDETAILS UNION ALL " +
                        "SELECT IDENTRY, 1 AS INTRA, COUNTERVALUEAMOUNTCURRENCY FROM DTSACCTRPT_ENTRYDETAILS) D " +
                        "WHERE D.IDENTRY = ENTRY.IDENTRY AND D.INTRA = ENTRY.INTRA " +
                        "AND D.COUNTERVALUEAMOUNTCURRENCY = N'{0}'))", p_oParams.filter.searchcontramountcurr.Replace("'", "''"));

                // Opened with the user's connection string and empty credentials; -1 leaves the
                // connect options unspecified.
                l_oAdodbConnection.Open(p_oLoggedUser.ActiveConnection, "", "", -1);

                // The main page command; bound to the same connection so it runs under the Oracle
                // session setting applied below.
                l_oAccountTransactionListCmd = new ADODB.Command();
                l_oAccountTransactionListCmd.ActiveConnection = l_oAdodbConnection;

                // Tested again from the user; the filter translator above used the same check.
                bDBIsOracle = p_oLoggedUser.IsOracleConnection();
                if (bDBIsOracle)
                {
                    // Type.Missing is passed as the parameters argument of Execute, meaning no
                    // parameters are supplied.
                    l_oOptional = System.Type.Missing;
                    l_oCmdSetDotCharacter = new ADODB.Command();
                    l_oCmdSetDotCharacter.ActiveConnection = l_oAdodbConnection;
                    // Sets the session's decimal separator to a dot and its group separator to a
                    // space. Amounts spliced into the filters are invariant text like 12.5, and
                    // TO_NCHAR(..., 'TM') in the interest and charge lists writes numbers with a
                    // dot too. The setting lasts only for this session, so it must run on this
                    // connection before the main query.
                    l_oCmdSetDotCharacter.CommandText = @"alter session set NLS_NUMERIC_CHARACTERS = '. '";
                    // adExecuteNoRecords tells ADODB not to build a recordset for this statement.
                    l_oCmdSetDotCharacter.Execute(out l_oRecordsAffected, ref l_oOptional, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                }

                //Execute the query and get the data.

                String strStatedValueDateTime = m_CastTimeStampFieldToSQLDate("VALUEDATETIME", bDBIsOracle);
                // m_CastTimeStampFieldToSQLDate yields dialect-specific SQL for each column; the
                // text is reused in both branches and in the intraday exclusion, so all compare
                // the same form. In the statement branch that follows, interest and charge rows
                // are packed into one string per entry or detail: fields joined by ~, records by
                // µ, null fields written as the _NULL_ text, amounts negated when CREDITINDICATOR
                // is 0, with no reversal flip. Oracle uses LISTAGG; SQL Server uses FOR XML PATH
                // with STUFF(...,1,1,'') to drop the leading µ. An entry without such rows gets
                // NULL.
                String strStatedBookingDateTime = m_CastTimeStampFieldToSQLDate("BOOKINGDATETIME", bDBIsOracle);


                //Only visible entries (not "_SAGE_")

                String l_strCommonStatementEntriesQuery = String.Format(

                    "(SELECT AFANOID,AFANODESC,IDSTMT, STATEMENTENTRYID, IDENTRY, 0 AS INTRA, " +
                    "(CASE WHEN REFERENCE IS NULL OR REFERENCE = N'' THEN CASE WHEN PAYMENTINFORMATIONID IS NULL OR PAYMENTINFORMATIONID = N'' THEN ACCOUNTSERVICERREFERENCE ELSE PAYMENTINFORMATIONID END ELSE REFERENCE END) AS REFERENCE, " +
                    "AMOUNT * CASE WHEN CASE WHEN RESERVALINDICATOR = 1 THEN CASE WHEN CREDITINDICATOR = 1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END = 0 THEN -1 ELSE 1 END AS AMOUNT, " +
                    "CURRENCY, " + strStatedBookingDateTime + " AS BOOKINGDATETIME, " + strStatedValueDateTime + " AS VALUEDATETIME, BTCINTERNE, " +
                    "(SELECT COUNT(*) FROM DTSACCTSTMT_ENTRYDETAILS D WHERE D.IDENTRY = DTSACCTSTMT_ENTRY.IDENTRY) AS NBDETAILS, " +
                    "(CASE WHEN ADDITIONALINFORMATION IS NULL OR ADDITIONALINFORMATION = N'' THEN ADDITIONALTRANSACTIONINFORMAT ELSE ADDITIONALINFORMATION END) AS ADDITIONALINFORMATION, " +
                    "ADDITIONALTRANSACTIONINFORMAT, " +
                    "RESERVALINDICATOR, BANKTRANSACTIONCODE, BANKTRANSACTIONFAMILYCODE, BANKTRANSACTIONSUBFAMILYCODE, BANKTRANSACTIONLOCALCODE, BANKTRANSACTIONLOCALCODEISSUER, " +
                    "PAYMENTINFORMATIONID, ACCOUNTSERVICERREFERENCE, SUBJECTTOFEES, INSTRUCTEDAMOUNT, INSTRUCTEDAMOUNTCURRENCY, INSTRUCTEDAMOUNTSOURCECURRENCY, " +
                    "INSTRUCTEDAMOUNTTARGETCURRENCY, INSTRUCTEDAMOUNTUNITCURRENCY, INSTRUCTEDAMOUNTEXCHANGERATE, INSTRUCTEDAMOUNTEXCHANGECONTRA, INSTRUCTEDAMOUNTQUOTATIONDATE, " +
                    "TRANSACTIONAMOUNT, TRANSACTIONAMOUNTCURRENCY, TRANSACTIONAMOUNTSOURCECURRENC, TRANSACTIONAMOUNTTARGETCURRENC, TRANSACTIONAMOUNTEXCHANGERATE, " +
                    "TRANSACTIONAMOUNTQUOTATIONDATE, COUNTERVALUEAMOUNT , COUNTERVALUEAMOUNTCURRENCY, COUNTERVALUEAMOUNTSOURCECURREN, COUNTERVALUEAMOUNTTARGETCURREN, " +
                    "COUNTERVALUEAMOUNTEXCHANGERATE, COUNTERVALUEAMOUNTQUOTATIONDAT, NETOFCHARGES, " +
                    // On concatene les INTEREST ds une sorte de liste
                    (bDBIsOracle ?
                        "(SELECT LISTAGG(CASE WHEN TYPE IS NULL THEN N'" + _NULL_ + "' ELSE TYPE END || N'~' || CASE WHEN AMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(AMOUNT * CASE WHEN CREDITINDICATOR = 0 THEN -1 ELSE 1 END, 'TM') END || N'~' || CASE WHEN CURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE CURRENCY END, N'µ') " +
                        "FROM DTSACCTSTMT_E_INTEREST C WHERE C.IDENTRY = DTSACCTSTMT_ENTRY.IDENTRY) AS INTEREST, " +
                        // On concatene le CHRGS ds une sorte de liste
                        "(SELECT LISTAGG(CASE WHEN TYPE IS NULL THEN N'" + _NULL_ + "' ELSE TYPE END || N'~' || CASE WHEN AMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(AMOUNT * CASE WHEN CREDITINDICATOR = 0 THEN -1 ELSE 1 END, 'TM') END || N'~' || " +
                        "CASE WHEN CURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE CURRENCY END || N'~' || CASE WHEN TAXRATE IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(TAXRATE, 'TM') END || N'~' || " +
                        "CASE WHEN TAXAMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(TAXAMOUNT, 'TM') END || N'~' || CASE WHEN TAXCURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE TAXCURRENCY END || N'~' || " +
                        "CASE WHEN TOTALCHGANDTAXAMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(TOTALCHGANDTAXAMOUNT, 'TM') END || N'~' || CASE WHEN TOTALCHGANDTAXCURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE TOTALCHGANDTAXCURRENCY END || N'~' || " +
                        "CASE WHEN RATE IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(RATE, 'TM') END || N'~' || CASE WHEN BEARER IS NULL THEN N'" + _NULL_ + "' ELSE BEARER END || N'~' || CASE WHEN TAXID IS NULL THEN N'" + _NULL_ + "' ELSE TAXID END, N'µ') " +
                        "FROM DTSACCTSTMT_E_CHRGS C WHERE C.IDENTRY = DTSACCTSTMT_ENTRY.IDENTRY) AS CHRGS " :
                        // On concatene les INTEREST ds une sorte de liste
                        "(SELECT STUFF((SELECT N'µ' + CASE WHEN TYPE IS NULL THEN N'" + _NULL_ + "' ELSE TYPE END + N'~' + " +
                        "CASE WHEN AMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE CAST(AMOUNT * CASE WHEN CREDITINDICATOR = 0 THEN -1 ELSE 1 END AS NVARCHAR(30)) END + N'~' + " +
                        "CASE WHEN CURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE CURRENCY END FROM DTSACCTSTMT_E_INTEREST C WHERE C.IDENTRY = DTSACCTSTMT_ENTRY.IDENTRY FOR XML PATH('')), 1, 1, '')) AS INTEREST, " +
                        // On concatene le CHRGS ds une sorte de liste
                        "(SELECT STUFF((SELECT N'µ' + CASE WHEN TYPE IS NULL THEN N'" + _NULL_ + "' ELSE TYPE END + N'~' + CASE WHEN AMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE CAST(AMOUNT * CASE WHEN CREDITINDICATOR = 0 THEN -1 ELSE 1 END AS NVARCHAR(30)) END + N'~' + " +
                        "CASE WHEN CURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE CURRENCY END + N'~' + CASE WHEN TAXRATE IS NULL THEN N'" + _NULL_ + "' ELSE CAST(TAXRATE AS NVARCHAR(30)) END + N'~' + " +
                        "CASE WHEN TAXAMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE CAST(TAXAMOUNT AS NVARCHAR(30)) END + N'~' + CASE WHEN TAXCURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE TAXCURRENCY END + N'~' + " +
                        "CASE WHEN TOTALCHGANDTAXAMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE CAST(TOTALCHGANDTAXAMOUNT AS NVARCHAR(30)) END + N'~' + " +
                        "CASE WHEN TOTALCHGANDTAXCURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE TOTALCHGANDTAXCURRENCY END + N'~' + CASE WHEN RATE IS NULL THEN N'" + _NULL_ + "' ELSE CAST(RATE AS NVARCHAR(30)) END + N'~' + " +
                        "CASE WHEN BEARER IS NULL THEN N'" + _NULL_ + "' ELSE BEARER END + N'~' + CASE WHEN TAXID IS NULL THEN N'" + _NULL_ + "' ELSE TAXID END " +
                        "FROM DTSACCTSTMT_E_CHRGS C WHERE C.IDENTRY = DTSACCTSTMT_ENTRY.IDENTRY FOR XML PATH('')), 1, 1, '')) AS CHRGS ") +
                    "FROM DTSACCTSTMT_ENTRY) ENTRY " +
                    "LEFT OUTER JOIN " +
                    "(SELECT IDENTRY AS IDENTRY_DET, IDENTRYDETAILS, " +
                    "(CASE WHEN ENDTOENDID IS NULL OR ENDTOENDID = N'' THEN CASE WHEN INSTRUCTIONID IS NULL OR INSTRUCTIONID = N'' THEN CASE WHEN TRANSACTIONID IS NULL OR TRANSACTIONID = N'' THEN ACCOUNTSERVICEREFERENCE ELSE TRANSACTIONID END ELSE INSTRUCTIONID END ELSE ENDTOENDID END) AS REF_DET, " +
                    "(CASE WHEN REMITTANCEINFORMATION IS NULL OR REMITTANCEINFORMATION = N'' THEN REMITTANCEINFORMATIONREF ELSE REMITTANCEINFORMATION END) AS DESC_DET, " +
                    "ENDTOENDID AS ETEI_DET, INSTRUCTIONID AS II_DET, TRANSACTIONID AS TI_DET, ACCOUNTSERVICEREFERENCE AS ASR_DET, TRANSACTIONAMOUNT AS TA_DET, " +
                    "TRANSACTIONAMOUNTCURRENCY AS TAC_DET, INSTRUCTEDAMOUNT AS IA_DET, INSTRUCTEDAMOUNTCURRENCY AS IAC_DET, COUNTERVALUEAMOUNT AS CVA_DET, " +
                    "COUNTERVALUEAMOUNTCURRENCY AS CVAC_DET, TAXTOTALAMOUNT AS TTA_DET, TAXTOTALCURRENCY AS TTC_DET, BTCINTERNE AS BTCI_DET, REMITTANCEINFORMATION AS RI_DET, " +
                    "REMITTANCEINFORMATIONREF AS RIR_DET, NULL AS RID_DET, MESSAGEIDENTIFICATION AS MI_DET, CHECKNUMBER AS CN_DET, MANDATEID AS MAI_DET, BANKTRANSACTIONCODE AS BTC_DET, " +
                    "BANKTRANSACTIONFAMILYCODE AS BTFC_DET, BANKTRANSACTIONSUBFAMILYCODE AS BTSFC_DET, BANKTRANSACTIONLOCALCODE AS BTLC_DET, " +
                    "BANKTRANSACTIONLOCALCODEISSUER AS BTLCI_DET, PAYMENTINFORMATIONIDENTIFICAT AS PII_DET, INSTRUCTEDAMOUNTSOURCECURRENC AS IASC_DET," +
                    "INSTRUCTEDAMOUNTTARGETCURRENC AS IATC_DET, INSTRUCTEDAMOUNTUNITCURRENCY AS IAUC_DET, INSTRUCTEDAMOUNTEXCHANGERATE AS IAER_DET," +
                    "INSTRUCTEDAMOUNTEXCHANGECONTR AS IAEC_DET, INSTRUCTEDAMOUNTQUOTATIONDATE AS IAQD_DET, TRANSACTIONAMOUNTSOURCECURREN AS TASC_DET," +
                    "TRANSACTIONAMOUNTTARGETCURREN AS TATC_DET, TRANSACTIONAMOUNTUNITCURRENCY AS TAUC_DET, TRANSACTIONAMOUNTEXCHANGERATE AS TAER_DET," +
                    "TRANSACTIONAMOUNTEXCHANGECONT AS TAEC_DET, TRANSACTIONAMOUNTQUOTATIONDAT AS TAQD_DET, COUNTERVALUEAMOUNTSOURCECURRE AS CVASC_DET," +
                    "COUNTERVALUEAMOUNTTARGETCURRE AS CVATC_DET, COUNTERVALUEAMOUNTUNITCURRENC AS CVAUC_DET, COUNTERVALUEAMOUNTEXCHANGERAT AS CVAER_DET," +
                    "COUNTERVALUEAMOUNTQUOTATIONDA AS CVAQD_DET, COUNTERVALUEAMOUNTEXCHANGECON AS CVAEC_DET, NETOFCHARGES AS NOC_DET, AVAILABILITYDATE AS AD_DET, " +
                    "AVAILABILITYNBOFDAYS AS ANOD_DET, DEBTORNAME AS DN_DET, DEBTORADDRESS AS DA_DET, DEBTORID AS DI_DET, DEBTORCODE AS DC_DET, DEBTORACCOUNT AS DAC_DET, " +
                    "DEBTORACCOUNTID AS DACI_DET, ULTIMATEDEBTORNAME AS UDN_DET, " + (bDBIsOracle ? "TO_NCHAR(ULTIMATEDEBTORADDRESS)" : "ULTIMATEDEBTORADDRESS") + " AS UDA_DET, ULTIMATEDEBTORID AS UDI_DET, ULTIMATEDEBTORCODE AS UDC_DET, CREDITORNAME AS CRN_DET, " +
                    "CREDITORADDRESS AS CA_DET, CREDITORID AS CI_DET, CREDITORCODE AS CC_DET, CREDITORACCOUNT AS CAC_DET, CREDITORACCOUNTID AS CACI_DET, ULTIMATECREDITORNAME AS UCN_DET, " +
                    "ULTIMATECREDITORADDRESS AS UCA_DET, ULTIMATECREDITORANYBIC AS UCAB_DET, ULTIMATECREDITORID AS UCI_DET, ULTIMATECREDITORCODE AS UCC_DET, PURPOSECODE AS PC_DET, " +
                    "INTERBANKSETTLEMENTDATE AS IBSD_DET, TAXBASEAMOUNT AS TBA_DET, TAXBASECURRENCY AS TBC_DET, RETURNINFORMATIONCODE AS RIC_DET, RETURNINFORMATIONANYBIC AS RIAB_DET, " +
                    "RETURNINFORMATIONREASONCODE AS RIRC_DET, NATUREOFTHEPAYMENT AS NOTP_DET, DECIMALEXCHANGERATE AS DER_DET, EXCHANGERATE AS ER_DET, SEQUENCEOFPRESENTATION AS SOP_DET, " +
                    // On concatene les INTEREST ds une sorte de liste
                    (bDBIsOracle ?
                        "(SELECT LISTAGG(CASE WHEN TYPE IS NULL THEN N'" + _NULL_ + "' ELSE TYPE END || N'~' || CASE WHEN AMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(AMOUNT * CASE WHEN CREDITINDICATOR = 0 THEN -1 ELSE 1 END, 'TM') END || N'~' || CASE WHEN CURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE CURRENCY END, N'µ') " +
                        "FROM DTSACCTSTMT_ED_INTEREST C WHERE C.IDENTRYDETAILS = DTSACCTSTMT_ENTRYDETAILS.IDENTRYDETAILS) AS INTEREST_DET, " +
                        // On concatene le CHRGS ds une sorte de liste
                        "(SELECT LISTAGG(CASE WHEN TYPE IS NULL THEN N'" + _NULL_ + "' ELSE TYPE END || N'~' || CASE WHEN AMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(AMOUNT * CASE WHEN CREDITINDICATOR = 0 THEN -1 ELSE 1 END, 'TM') END || N'~' || " +
                        "CASE WHEN CURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE CURRENCY END || N'~' || CASE WHEN TAXRATE IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(TAXRATE, 'TM') END || N'~' || " +
                        "CASE WHEN TAXAMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(TAXAMOUNT, 'TM') END || N'~' || CASE WHEN TAXCURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE TAXCURRENCY END || N'~' || " +
                        "CASE WHEN TOTALCHGANDTAXAMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(TOTALCHGANDTAXAMOUNT, 'TM') END || N'~' || CASE WHEN TOTALCHGANDTAXCURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE TOTALCHGANDTAXCURRENCY END || N'~' || " +
                        "CASE WHEN RATE IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(RATE, 'TM') END || N'~' || CASE WHEN BEARER IS NULL THEN N'" + _NULL_ + "' ELSE BEARER END || N'~' || CASE WHEN TAXID IS NULL THEN N'" + _NULL_ + "' ELSE TAXID END, N'µ') " +
                        "FROM DTSACCTSTMT_ED_CHRGS C WHERE C.IDENTRYDETAILS = DTSACCTSTMT_ENTRYDETAILS.IDENTRYDETAILS) AS CHRGS_DET " :
                        // On concatene les INTEREST ds une sorte de liste
                        "(SELECT STUFF((SELECT N'µ' + CASE WHEN TYPE IS NULL THEN N'" + _NULL_ + "' ELSE TYPE END + N'~' + CASE WHEN AMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE CAST(AMOUNT * CASE WHEN CREDITINDICATOR = 0 THEN -1 ELSE 1 END AS NVARCHAR(30)) END + N'~' + " +
                        "CASE WHEN CURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE CURRENCY END FROM DTSACCTSTMT_ED_INTEREST C WHERE C.IDENTRYDETAILS = DTSACCTSTMT_ENTRYDETAILS.IDENTRYDETAILS FOR XML PATH('')), 1, 1, '')) AS INTEREST_DET, " +
                        // On concatene le CHRGS ds une sorte de liste
                        "(SELECT STUFF((SELECT N'µ' + CASE WHEN TYPE IS NULL THEN N'" + _NULL_ + "' ELSE TYPE END + N'~' + CASE WHEN AMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE CAST(AMOUNT * CASE WHEN CREDITINDICATOR = 0 THEN -1 ELSE 1 END AS NVARCHAR(30)) END + N'~' + " +
                        "CASE WHEN CURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE CURRENCY END + N'~' + CASE WHEN TAXRATE IS NULL THEN N'" + _NULL_ + "' ELSE CAST(TAXRATE AS NVARCHAR(30)) END + N'~' + " +
                        "CASE WHEN TAXAMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE CAST(TAXAMOUNT AS NVARCHAR(30)) END + N'~' + CASE WHEN TAXCURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE TAXCURRENCY END + N'~' + " +
                        "CASE WHEN TOTALCHGANDTAXAMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE CAST(TOTALCHGANDTAXAMOUNT AS NVARCHAR(30)) END + N'~' + " +
                        "CASE WHEN TOTALCHGANDTAXCURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE TOTALCHGANDTAXCURRENCY END + N'~' + CASE WHEN RATE IS NULL THEN N'" + _NULL_ + "' ELSE CAST(RATE AS NVARCHAR(30)) END + N'~' + " +
                        "CASE WHEN BEARER IS NULL THEN N'" + _NULL_ + "' ELSE BEARER END + N'~' + CASE WHEN TAXID IS NULL THEN N'" + _NULL_ + "' ELSE TAXID END " +
                        "FROM DTSACCTSTMT_ED_CHRGS C WHERE C.IDENTRYDETAILS = DTSACCTSTMT_ENTRYDETAILS.IDENTRYDETAILS FOR XML PATH('')), 1, 1, '')) AS CHRGS_DET ") +
                    " FROM DTSACCTSTMT_ENTRYDETAILS) D ON " +
                    "D.IDENTRY_DET = ENTRY.IDENTRY AND " +
                    "D.IDENTRYDETAILS = (SELECT MIN(D2.IDENTRYDETAILS) FROM DTSACCTSTMT_ENTRYDETAILS D2 WHERE D2.IDENTRY = D.IDENTRY_DET), " +
                    "DTSACCTSTMT_STATEMENT STMT, DTSPAYCPTE, DTSPAYAGENCE " +
                    "WHERE (ENTRY.REFERENCE IS NULL OR ENTRY.REFERENCE <> N'_NO_MVT_SAGE_') " +
                    "AND ENTRY.IDSTMT = STMT.IDSTMT " +
                    "AND DTSPAYAGENCE.CODEAGENCE = DTSPAYCPTE.CODEAGENCE AND DTSPAYCPTE.COMPTE = STMT.LOCALACCOUNTID " +
                    "AND STMT.VPNAME {0} AND DTSPAYCPTE.VPNAME {1} AND DTSPAYAGENCE.LIBBANK {2} AND DTSPAYCPTE.COMPTE {3} ",
                    m_strOriginRights, m_strCompanyRights, m_strBankBicRights, m_strCpteRights);


                // Built only when p_bUseIntradays is set, otherwise a single space that the union
                // below does not reference. Because UNION ALL pairs columns by position, this
                // branch lists the statement branch's columns in the same order: columns reports
                // lack become NULL, AFANOID is 0, IDRPT is projected as IDSTMT and REPORTENTRYID
                // as STATEMENTENTRYID, and INTRA is 1. The closing NOT IN drops a report entry
                // whenever a statement entry with the same account, currency (null read as EUR)
                // and origin shares its booking date, so booked data replaces intraday data day by
                // day.
                String l_strSQLUseIntradays = p_bUseIntradays ?
                    String.Format(

                    "(SELECT 0 AS AFANOID,N'' AS AFANODESC,IDRPT AS IDSTMT, REPORTENTRYID AS STATEMENTENTRYID, IDENTRY, 1 AS INTRA, " +
                    "(CASE WHEN REFERENCE IS NULL OR REFERENCE = N'' THEN CASE WHEN PAYMENTINFORMATIONID IS NULL OR PAYMENTINFORMATIONID = N'' THEN ACCOUNTSERVICERREFERENCE ELSE PAYMENTINFORMATIONID END ELSE REFERENCE END) AS REFERENCE, " +
                    "AMOUNT * CASE WHEN CASE WHEN REVERSALINDICATOR = 1 THEN CASE WHEN CREDITINDICATOR = 1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END = 0 THEN -1 ELSE 1 END AS AMOUNT, " +
                    "CURRENCY, " + strStatedBookingDateTime + " AS BOOKINGDATETIME, " + strStatedValueDateTime + " AS VALUEDATETIME, BTCINTERNE, " +
                    "(SELECT COUNT(*) FROM DTSACCTRPT_ENTRYDETAILS D WHERE D.IDENTRY = DTSACCTRPT_ENTRY.IDENTRY) AS NBDETAILS, " +
                    "ADDITIONNALENTRYINFORMATION AS ADDITIONALINFORMATION, NULL AS ADDITIONALTRANSACTIONINFORMAT, " +
                    "REVERSALINDICATOR AS RESERVALINDICATOR, BTCDOMAINCODE AS BANKTRANSACTIONCODE, BTCFAMILYCODE AS BANKTRANSACTIONFAMILYCODE, " +
                    "BTCSUBFAMILYCODE AS BANKTRANSACTIONSUBFAMILYCODE, BTCLOCALCODE AS BANKTRANSACTIONLOCALCODE, NULL AS BANKTRANSACTIONLOCALCODEISSUER, " +
                    "PAYMENTINFORMATIONID, ACCOUNTSERVICERREFERENCE, NULL AS SUBJECTTOFEES, INSTRUCTEDAMOUNT, INSTRUCTEDAMOUNTCURRENCY, INSTRUCTEDAMOUNTSOURCECURRENCY, " +
                    "INSTRUCTEDAMOUNTTARGETCURRENCY, INSTRUCTEDAMOUNTUNITCURRENCY, INSTRUCTEDAMOUNTEXCHANGERATE, INSTRUCTEDAMOUNTEXCHANGECONTRA, INSTRUCTEDAMOUNTQUOTATIONDATE, " +
                    "TRANSACTIONAMOUNT, TRANSACTIONAMOUNTCURRENCY, TRANSACTIONAMOUNTSOURCECURRENC, TRANSACTIONAMOUNTTARGETCURRENC, TRANSACTIONAMOUNTEXCHANGERATE, " +
                    "TRANSACTIONAMOUNTQUOTATIONDATE, COUNTERVALUEAMOUNT , COUNTERVALUEAMOUNTCURRENCY, COUNTERVALUEAMOUNTSOURCECURREN, COUNTERVALUEAMOUNTTARGETCURREN, " +
                    "COUNTERVALUEAMOUNTEXCHANGERATE, COUNTERVALUEAMOUNTQUOTATIONDAT, NULL AS NETOFCHARGES, " +
                    // On concatene les INTEREST ds une sorte de liste
                    (bDBIsOracle ?
                        "(SELECT LISTAGG(CASE WHEN TYPE IS NULL THEN N'" + _NULL_ + "' ELSE TYPE END || N'~' || CASE WHEN AMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(AMOUNT * CASE WHEN CREDITINDICATOR = 0 THEN -1 ELSE 1 END, 'TM') END || N'~' || CASE WHEN CURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE CURRENCY END, N'µ') " +
                        "FROM DTSACCTRPT_E_INTEREST C WHERE C.IDENTRY = DTSACCTRPT_ENTRY.IDENTRY) AS INTEREST, " +
                        // On concatene le CHRGS ds une sorte de liste
                        "(SELECT LISTAGG(CASE WHEN TYPE IS NULL THEN N'" + _NULL_ + "' ELSE TYPE END || N'~' || CASE WHEN AMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(AMOUNT * CASE WHEN CREDITINDICATOR = 0 THEN -1 ELSE 1 END, 'TM') END || N'~' || CASE WHEN CURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE CURRENCY END || N'~' || " +
                        "CASE WHEN TAXRATE IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(TAXRATE, 'TM') END || N'~' || CASE WHEN TAXAMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(TAXAMOUNT, 'TM') END || N'~' || CASE WHEN TAXCURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE TAXCURRENCY END || N'~' || " +
                        "CASE WHEN TOTALCHGANDTAXAMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(TOTALCHGANDTAXAMOUNT, 'TM') END || N'~' || CASE WHEN TOTALCHGANDTAXCURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE TOTALCHGANDTAXCURRENCY END || N'~' || CASE WHEN RATE IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(RATE, 'TM') END || N'~' || " +
                        "CASE WHEN BEARER IS NULL THEN N'" + _NULL_ + "' ELSE BEARER END || N'~' || CASE WHEN TAXID IS NULL THEN N'" + _NULL_ + "' ELSE TAXID END, N'µ') " +
                        "FROM DTSACCTRPT_E_CHRGS C WHERE C.IDENTRY = DTSACCTRPT_ENTRY.IDENTRY) AS CHRGS " :
                        // On concatene les INTEREST ds une sorte de liste
                        "(SELECT STUFF((SELECT N'µ' + CASE WHEN TYPE IS NULL THEN N'" + _NULL_ + "' ELSE TYPE END + N'~' + CASE WHEN AMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE CAST(AMOUNT * CASE WHEN CREDITINDICATOR = 0 THEN -1 ELSE 1 END AS NVARCHAR(30)) END + N'~' + " +
                        "CASE WHEN CURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE CURRENCY END FROM DTSACCTRPT_E_INTEREST C WHERE C.IDENTRY = DTSACCTRPT_ENTRY.IDENTRY FOR XML PATH('')), 1, 1, '')) AS INTEREST, " +
                        // On concatene le CHRGS ds une sorte de liste
                        "(SELECT STUFF((SELECT N'µ' + CASE WHEN TYPE IS NULL THEN N'" + _NULL_ + "' ELSE TYPE END + N'~' + CASE WHEN AMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE CAST(AMOUNT * CASE WHEN CREDITINDICATOR = 0 THEN -1 ELSE 1 END AS NVARCHAR(30)) END + N'~' + " +
                        "CASE WHEN CURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE CURRENCY END + N'~' + CASE WHEN TAXRATE IS NULL THEN N'" + _NULL_ + "' ELSE CAST(TAXRATE AS NVARCHAR(30)) END + N'~' + " +
                        "CASE WHEN TAXAMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE CAST(TAXAMOUNT AS NVARCHAR(30)) END + N'~' + CASE WHEN TAXCURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE TAXCURRENCY END + N'~' + " +
                        "CASE WHEN TOTALCHGANDTAXAMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE CAST(TOTALCHGANDTAXAMOUNT AS NVARCHAR(30)) END + N'~' + " +
                        "CASE WHEN TOTALCHGANDTAXCURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE TOTALCHGANDTAXCURRENCY END + N'~' + CASE WHEN RATE IS NULL THEN N'" + _NULL_ + "' ELSE CAST(RATE AS NVARCHAR(30)) END + N'~' + " +
                        "CASE WHEN BEARER IS NULL THEN N'" + _NULL_ + "' ELSE BEARER END + N'~' + CASE WHEN TAXID IS NULL THEN N'" + _NULL_ + "' ELSE TAXID END " +
                        "FROM DTSACCTRPT_E_CHRGS C WHERE C.IDENTRY = DTSACCTRPT_ENTRY.IDENTRY FOR XML PATH('')), 1, 1, '')) AS CHRGS ") +
                    "FROM DTSACCTRPT_ENTRY) ENTRY " +
                    "LEFT OUTER JOIN " +
                    "(SELECT IDENTRY AS IDENTRY_DET, IDENTRYDETAILS, " +
                    "(CASE WHEN ENDTOENDID IS NULL OR ENDTOENDID = N'' THEN CASE WHEN INSTRUCTIONID IS NULL OR INSTRUCTIONID = N'' THEN CASE WHEN TRANSACTIONID IS NULL OR TRANSACTIONID = N'' THEN ACCOUNTSERVICEREFERENCE ELSE TRANSACTIONID END ELSE INSTRUCTIONID END ELSE ENDTOENDID END) AS REF_DET, " +
                    "(CASE WHEN UNSTRUCTUREDREMITTANCEINFORMAT IS NULL OR UNSTRUCTUREDREMITTANCEINFORMAT = N'' THEN CASE WHEN STRUCTUREDREMITTANCEINFOREF IS NULL OR STRUCTUREDREMITTANCEINFOREF = N'' THEN REMITTANCEID ELSE STRUCTUREDREMITTANCEINFOREF END ELSE UNSTRUCTUREDREMITTANCEINFORMAT END) AS DESC_DET, " +
                    "ENDTOENDID AS ETEI_DET, INSTRUCTIONID AS II_DET, TRANSACTIONID AS TI_DET, ACCOUNTSERVICEREFERENCE AS ASR_DET, TRANSACTIONAMOUNT AS TA_DET, " +
                    "TRANSACTIONAMOUNTCURRENCY AS TAC_DET, INSTRUCTEDAMOUNT AS IA_DET, INSTRUCTEDAMOUNTCURRENCY AS IAC_DET, COUNTERVALUEAMOUNT AS CVA_DET, " +
                    "COUNTERVALUEAMOUNTCURRENCY AS CVAC_DET, TAXTOTALAMOUNT AS TTA_DET, TAXTOTALCURRENCY AS TTC_DET, BTCINTERNE AS BTCI_DET, UNSTRUCTUREDREMITTANCEINFORMAT AS RI_DET, " +
                    "STRUCTUREDREMITTANCEINFOREF AS RIR_DET, REMITTANCEID AS RID_DET, MESSAGEIDENTIFICATION AS MI_DET, CHECKNUMBER AS CN_DET, MANDATEID AS MAI_DET, BTCDOMAINCODE AS BTC_DET, " +
                    "BTCFAMILYCODE AS BTFC_DET, BTCSUBFAMILYCODE AS BTSFC_DET, BTCLOCALCODE AS BTLC_DET, NULL AS BTLCI_DET, PAYMENTINFORMATIONIDENTIFICATI AS PII_DET, " +
                    "INSTRUCTEDAMOUNTSOURCECURRENCY AS IASC_DET, INSTRUCTEDAMOUNTTARGETCURRENCY AS IATC_DET, INSTRUCTEDAMOUNTUNITCURRENCY AS IAUC_DET, " +
                    "INSTRUCTEDAMOUNTEXCHANGERATE AS IAER_DET, INSTRUCTEDAMOUNTEXCHANGECONTRA AS IAEC_DET, INSTRUCTEDAMOUNTQUOTATIONDATE AS IAQD_DET, " +
                    "TRANSACTIONAMOUNTSOURCECURRENC AS TASC_DET, TRANSACTIONAMOUNTTARGETCURRENC AS TATC_DET, TRANSACTIONAMOUNTUNITCURRENCY AS TAUC_DET, " +
                    "TRANSACTIONAMOUNTEXCHANGERATE AS TAER_DET, TRANSACTIONAMOUNTEXCHANGECONTR AS TAEC_DET, TRANSACTIONAMOUNTQUOTATIONDATE AS TAQD_DET, " +
                    "COUNTERVALUEAMOUNTSOURCECURREN AS CVASC_DET, COUNTERVALUEAMOUNTTARGETCURREN AS CVATC_DET, COUNTERVALUEAMOUNTUNITCURRENCY AS CVAUC_DET, " +
                    "COUNTERVALUEAMOUNTEXCHANGERATE AS CVAER_DET, COUNTERVALUEAMOUNTQUOTATIONDAT AS CVAQD_DET, COUNTERVALUEAMOUNTEXCHANGECONT AS CVAEC_DET, " +
                    "NULL AS NOC_DET, AVAILABILITYDATE AS AD_DET, AVAILABILITYNBOFDAYS AS ANOD_DET, DEBTORNAME AS DN_DET, DEBTORADDRESS AS DA_DET, " +
                    "DEBTORID AS DI_DET, NULL AS DC_DET, DEBTORACCOUNT AS DAC_DET, NULL AS DACI_DET, ULTIMATEDEBTORNAME AS UDN_DET, ULTIMATEDEBTORADDRESS AS UDA_DET, ULTIMATEDEBTORID AS UDI_DET, " +
                    "NULL AS UDC_DET, CREDITORNAME AS CRN_DET, CREDITORADDRESS AS CA_DET, CREDITORID AS CI_DET, NULL AS CC_DET, CREDITORACCOUNT AS CAC_DET, " +
                    "NULL AS CACI_DET, ULTIMATECREDITORNAME AS UCN_DET, ULTIMATECREDITORADDRESS AS UCA_DET, NULL AS UCAB_DET, ULTIMATECREDITORID AS UCI_DET, " +
                    "NULL AS UCC_DET, PURPOSECODE AS PC_DET, INTERBANKSETTLEMENTDATE AS IBSD_DET, TAXBASEAMOUNT AS TBA_DET, TAXBASECURRENCY AS TBC_DET, NULL AS RIC_DET, " +
                    "NULL AS RIAB_DET, RETURNINFORMATIONREASONCODE AS RIRC_DET, NULL AS NOTP_DET, NULL AS DER_DET, NULL AS ER_DET, NULL AS SOP_DET, " +
                    // On concatene les INTEREST ds une sorte de liste
                    (bDBIsOracle ?
                        "(SELECT LISTAGG(CASE WHEN TYPE IS NULL THEN N'" + _NULL_ + "' ELSE TYPE END || N'~' || CASE WHEN AMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(AMOUNT * CASE WHEN CREDITINDICATOR = 0 THEN -1 ELSE 1 END, 'TM') END || N'~' || CASE WHEN CURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE CURRENCY END, N'µ') " +
                        "FROM DTSACCTRPT_ED_INTEREST C WHERE C.IDENTRYDETAILS = DTSACCTRPT_ENTRYDETAILS.IDENTRYDETAILS) AS INTEREST_DET, " +
                        // On concatene le CHRGS ds une sorte de liste
                        "(SELECT LISTAGG(CASE WHEN TYPE IS NULL THEN N'" + _NULL_ + "' ELSE TYPE END || N'~' || CASE WHEN AMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(AMOUNT * CASE WHEN CREDITINDICATOR = 0 THEN -1 ELSE 1 END, 'TM') END || N'~' || " +
                        "CASE WHEN CURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE CURRENCY END || N'~' || CASE WHEN TAXRATE IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(TAXRATE, 'TM') END || N'~' || " +
                        "CASE WHEN TAXAMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(TAXAMOUNT, 'TM') END || N'~' || CASE WHEN TAXCURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE TAXCURRENCY END || N'~' || " +
                        "CASE WHEN TOTALCHGANDTAXAMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(TOTALCHGANDTAXAMOUNT, 'TM') END || N'~' || CASE WHEN TOTALCHGANDTAXCURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE TOTALCHGANDTAXCURRENCY END || N'~' || CASE WHEN RATE IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(RATE, 'TM') END || N'~' || " +
                        "CASE WHEN BEARER IS NULL THEN N'" + _NULL_ + "' ELSE BEARER END || N'~' || CASE WHEN TAXID IS NULL THEN N'" + _NULL_ + "' ELSE TAXID END, N'µ') " +
                        "FROM DTSACCTRPT_ED_CHRGS C WHERE C.IDENTRYDETAILS = DTSACCTRPT_ENTRYDETAILS.IDENTRYDETAILS) AS CHRGS_DET " :
                        // On concatene les INTEREST ds une sorte de liste
                        "(SELECT STUFF((SELECT N'µ' + CASE WHEN TYPE IS NULL THEN N'" + _NULL_ + "' ELSE TYPE END + N'~' + CASE WHEN AMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE CAST(AMOUNT * CASE WHEN CREDITINDICATOR = 0 THEN -1 ELSE 1 END AS NVARCHAR(30)) END + N'~' + " +
                        "CASE WHEN CURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE CURRENCY END FROM DTSACCTRPT_ED_INTEREST C WHERE C.IDENTRYDETAILS = DTSACCTRPT_ENTRYDETAILS.IDENTRYDETAILS FOR XML PATH('')), 1, 1, '')) AS INTEREST_DET, " +
                        // On concatene le CHRGS ds une sorte de liste
                        "(SELECT STUFF((SELECT N'µ' + CASE WHEN TYPE IS NULL THEN N'" + _NULL_ + "' ELSE TYPE END + N'~' + CASE WHEN AMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE CAST(AMOUNT * CASE WHEN CREDITINDICATOR = 0 THEN -1 ELSE 1 END AS NVARCHAR(30)) END + N'~' + " +
                        "CASE WHEN CURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE CURRENCY END + N'~' + CASE WHEN TAXRATE IS NULL THEN N'" + _NULL_ + "' ELSE CAST(TAXRATE AS NVARCHAR(30)) END + N'~' + " +
                        "CASE WHEN TAXAMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE CAST(TAXAMOUNT AS NVARCHAR(30)) END + N'~' + CASE WHEN TAXCURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE TAXCURRENCY END + N'~' + " +
                        "CASE WHEN TOTALCHGANDTAXAMOUNT IS NULL THEN N'" + _NULL_ + "' ELSE CAST(TOTALCHGANDTAXAMOUNT AS NVARCHAR(30)) END + N'~' + " +
                        "CASE WHEN TOTALCHGANDTAXCURRENCY IS NULL THEN N'" + _NULL_ + "' ELSE TOTALCHGANDTAXCURRENCY END + N'~' + CASE WHEN RATE IS NULL THEN N'" + _NULL_ + "' ELSE CAST(RATE AS NVARCHAR(30)) END + N'~' + " +
                        "CASE WHEN BEARER IS NULL THEN N'" + _NULL_ + "' ELSE BEARER END + N'~' + CASE WHEN TAXID IS NULL THEN N'" + _NULL_ + "' ELSE TAXID END " +
                        "FROM DTSACCTRPT_ED_CHRGS C WHERE C.IDENTRYDETAILS = DTSACCTRPT_ENTRYDETAILS.IDENTRYDETAILS FOR XML PATH('')), 1, 1, '')) AS CHRGS_DET ") +
                    " FROM DTSACCTRPT_ENTRYDETAILS) D ON " +
                    "D.IDENTRY_DET = ENTRY.IDENTRY AND " +
                    "D.IDENTRYDETAILS = (SELECT MIN(D2.IDENTRYDETAILS) FROM DTSACCTRPT_ENTRYDETAILS D2 WHERE D2.IDENTRY = D.IDENTRY_DET), " +
                    "DTSACCTRPT_REPORT STMT, DTSPAYCPTE, DTSPAYAGENCE " +
                    "WHERE ENTRY.IDSTMT = STMT.IDRPT " +
                    "AND DTSPAYAGENCE.CODEAGENCE = DTSPAYCPTE.CODEAGENCE AND DTSPAYCPTE.COMPTE = STMT.LOCALACCOUNTID " +
                    "AND STMT.VPNAME {0} AND DTSPAYCPTE.VPNAME {1} AND DTSPAYAGENCE.LIBBANK {2} AND DTSPAYCPTE.COMPTE {3} AND " + m_CastTimeStampFieldToSQLDate("ENTRY.BOOKINGDATETIME", bDBIsOracle) + " " +
                    "NOT IN (SELECT " + strStatedBookingDateTime + " FROM DTSACCTSTMT_ENTRY, DTSACCTSTMT_STATEMENT " +
                    "WHERE BOOKINGDATETIME IS NOT NULL " +
                    "AND DTSACCTSTMT_ENTRY.IDSTMT = DTSACCTSTMT_STATEMENT.IDSTMT " +
                    "AND LOCALACCOUNTID = STMT.LOCALACCOUNTID AND CASE WHEN ACCOUNTCURRENCY IS NULL THEN N'EUR' ELSE ACCOUNTCURRENCY END = CASE WHEN STMT.ACCOUNTCURRENCY IS NULL THEN N'EUR' ELSE STMT.ACCOUNTCURRENCY END " +
                    "AND VPNAME = STMT.VPNAME) ",
                    m_strOriginRights, m_strCompanyRights, m_strBankBicRights, m_strCpteRights) : " ";

                // {0} receives a whole branch body, starting at its derived ENTRY table, and {1}
                // the header column shown as CLOSINGDATE: CLOSINGBALANCEDATETIME for statements,
                // CREATIONDATETIME for reports. ENTRY.* and D.* expand to the branch columns in
                // order, which is why the two branches must align column for column. Each branch's
                // detail join keeps only the detail with the lowest IDENTRYDETAILS, so each entry
                // yields one row.
                String l_strFormattedCommonStatementEntriesPreQuery = @"SELECT STMT.LOCALACCOUNTID, STMT.ACCOUNTCURRENCY, STMT.VPNAME AS ORIGIN, DTSPAYCPTE.VPNAME AS ENTITY, DTSPAYAGENCE.LIBBANK, " +
                    "STMT.{1} AS CLOSINGDATE, ENTRY.*, D.* FROM {0}";

                // With intradays the two formatted branches are joined by UNION ALL, so no
                // duplicates are removed; without them the second argument is still formatted but
                // the format string has no {1}, so it is ignored. In each branch
                // m_strOriginRights, m_strCompanyRights, m_strBankBicRights and m_strCpteRights
                // follow a column name directly, so each must hold text completing a condition on
                // that column.
                String l_strStatementEntriesQuery =

                    String.Format("{0}" + (p_bUseIntradays ? " UNION ALL {1}" : ""),
                        String.Format(l_strFormattedCommonStatementEntriesPreQuery, l_strCommonStatementEntriesQuery, "CLOSINGBALANCEDATETIME"),
                        String.Format(l_strFormattedCommonStatementEntriesPreQuery, l_strSQLUseIntradays, "CREATIONDATETIME"));

                // Flattens each union row into the outer columns that filters, sorting and
                // m_FillAccountTransaction read. When NBDETAILS > 1 the entry-level value is kept
                // and detail-only columns become NULL, since no single detail represents the
                // entry. With 0 or 1 detail, columns take the entry value and fall back to the
                // first detail when it is null, empty, or 0 for amounts and rates. REFERENCE is
                // the exception: it prefers REF_DET when that is non-empty, so entry ABC with
                // detail XYZ shows XYZ. With 0 details the LEFT JOIN leaves every _DET column
                // NULL.
                String l_strActualTransactionList =
                        String.Format("SELECT AFANOID,AFANODESC,LOCALACCOUNTID, ACCOUNTCURRENCY, ORIGIN, ENTITY, LIBBANK, ({0} = LIBBANK) AS BANKDESC, CLOSINGDATE, IDSTMT, STATEMENTENTRYID, IDENTRY, INTRA, " +
                        "(CASE WHEN NBDETAILS > 1 THEN REFERENCE ELSE CASE WHEN REF_DET IS NULL OR REF_DET = N'' THEN REFERENCE ELSE REF_DET END END) AS REFERENCE, " +
                        "(CASE WHEN NBDETAILS > 1 THEN ADDITIONALINFORMATION ELSE CASE WHEN ADDITIONALINFORMATION IS NULL OR ADDITIONALINFORMATION = N'' THEN DESC_DET ELSE ADDITIONALINFORMATION END END) AS DESCRIPTION, " +
                        "ADDITIONALTRANSACTIONINFORMAT, AMOUNT, CURRENCY, BOOKINGDATETIME, VALUEDATETIME, "+
                        "(CASE WHEN NBDETAILS > 1 THEN BTCINTERNE ELSE CASE WHEN BTCINTERNE IS NULL OR BTCINTERNE = N'' THEN BTCI_DET ELSE BTCINTERNE END END) AS TYPE, NBDETAILS, " +
                        "(CASE WHEN NBDETAILS > 1 THEN NULL ELSE MI_DET END) AS MESSAGEIDENTIFICATION, " +
                        "(CASE WHEN NBDETAILS > 1 THEN NULL ELSE ETEI_DET END) AS ENDTOENDID, " +
                        "(CASE WHEN NBDETAILS > 1 THEN NULL ELSE II_DET END) AS INSTRUCTIONID, " +
                        "(CASE WHEN NBDETAILS > 1 THEN NULL ELSE TI_DET END) AS TRANSACTIONID, " +
                        "(CASE WHEN NBDETAILS > 1 THEN NULL ELSE CN_DET END) AS CHECKNUMBER, " +
                        "(CASE WHEN NBDETAILS > 1 THEN NULL ELSE MAI_DET END) AS MANDATEID, RESERVALINDICATOR, " +
                        "(CASE WHEN NBDETAILS > 1 THEN BANKTRANSACTIONCODE ELSE CASE WHEN BANKTRANSACTIONCODE IS NULL OR BANKTRANSACTIONCODE = N'' THEN BTC_DET ELSE BANKTRANSACTIONCODE END END) AS BANKTRANSACTIONCODE, " +
                        "(CASE WHEN NBDETAILS > 1 THEN BANKTRANSACTIONFAMILYCODE ELSE CASE WHEN BANKTRANSACTIONFAMILYCODE IS NULL OR BANKTRANSACTIONFAMILYCODE = N'' THEN BTFC_DET ELSE BANKTRANSACTIONFAMILYCODE END END) AS BANKTRANSACTIONFAMILYCODE, " +
                        "(CASE WHEN NBDETAILS > 1 THEN BANKTRANSACTIONSUBFAMILYCODE ELSE CASE WHEN BANKTRANSACTIONSUBFAMILYCODE IS NULL OR BANKTRANSACTIONSUBFAMILYCODE = N'' THEN BTSFC_DET ELSE BANKTRANSACTIONSUBFAMILYCODE END END) AS BANKTRANSACTIONSUBFAMILYCODE, " +
                        "(CASE WHEN NBDETAILS > 1 THEN BANKTRANSACTIONLOCALCODE ELSE CASE WHEN BANKTRANSACTIONLOCALCODE IS NULL OR BANKTRANSACTIONLOCALCODE = N'' THEN BTLC_DET ELSE BANKTRANSACTIONLOCALCODE END END) AS BANKTRANSACTIONLOCALCODE, " +
                        "(CASE WHEN NBDETAILS > 1 THEN BANKTRANSACTIONLOCALCODEISSUER ELSE CASE WHEN BANKTRANSACTIONLOCALCODEISSUER IS NULL OR BANKTRANSACTIONLOCALCODEISSUER = N'' THEN BTLCI_DET ELSE BANKTRANSACTIONLOCALCODEISSUER END END) AS BANKTRANSACTIONLOCALCODEISSUER, " +
                        "(CASE WHEN NBDETAILS > 1 THEN PAYMENTINFORMATIONID ELSE CASE WHEN PAYMENTINFORMATIONID IS NULL OR PAYMENTINFORMATIONID = N'' THEN PII_DET ELSE PAYMENTINFORMATIONID END END) AS PAYMENTINFORMATIONID, " +
                        "(CASE WHEN NBDETAILS > 1 THEN ACCOUNTSERVICERREFERENCE ELSE CASE WHEN ACCOUNTSERVICERREFERENCE IS NULL OR ACCOUNTSERVICERREFERENCE = N'' THEN ASR_DET ELSE ACCOUNTSERVICERREFERENCE END END) AS ACCOUNTSERVICERREFERENCE, SUBJECTTOFEES, " +
                        "(CASE WHEN NBDETAILS > 1 THEN INSTRUCTEDAMOUNT ELSE CASE WHEN INSTRUCTEDAMOUNT IS NULL OR INSTRUCTEDAMOUNT = 0 THEN IA_DET ELSE INSTRUCTEDAMOUNT END END) AS INSTRUCTEDAMOUNT, " +
                        "(CASE WHEN NBDETAILS > 1 THEN INSTRUCTEDAMOUNTCURRENCY ELSE CASE WHEN INSTRUCTEDAMOUNTCURRENCY IS NULL OR INSTRUCTEDAMOUNTCURRENCY = N'' THEN IAC_DET ELSE INSTRUCTEDAMOUNTCURRENCY END END) AS INSTRUCTEDAMOUNTCURRENCY, " +
                        "(CASE WHEN NBDETAILS > 1 THEN INSTRUCTEDAMOUNTSOURCECURRENCY ELSE CASE WHEN INSTRUCTEDAMOUNTSOURCECURRENCY IS NULL OR INSTRUCTEDAMOUNTSOURCECURRENCY = N'' THEN IASC_DET ELSE INSTRUCTEDAMOUNTSOURCECURRENCY END END) AS INSTRUCTEDAMOUNTSOURCECURRENCY, " +
                        "(CASE WHEN NBDETAILS > 1 THEN INSTRUCTEDAMOUNTTARGETCURRENCY ELSE CASE WHEN INSTRUCTEDAMOUNTTARGETCURRENCY IS NULL OR INSTRUCTEDAMOUNTTARGETCURRENCY = N'' THEN IATC_DET ELSE INSTRUCTEDAMOUNTTARGETCURRENCY END END) AS INSTRUCTEDAMOUNTTARGETCURRENCY, " +
                        "(CASE WHEN NBDETAILS > 1 THEN INSTRUCTEDAMOUNTUNITCURRENCY ELSE CASE WHEN INSTRUCTEDAMOUNTUNITCURRENCY IS NULL OR INSTRUCTEDAMOUNTUNITCURRENCY = N'' THEN IAUC_DET ELSE INSTRUCTEDAMOUNTUNITCURRENCY END END) AS INSTRUCTEDAMOUNTUNITCURRENCY, " +
                        "(CASE WHEN NBDETAILS > 1 THEN INSTRUCTEDAMOUNTEXCHANGERATE ELSE CASE WHEN INSTRUCTEDAMOUNTEXCHANGERATE IS NULL OR INSTRUCTEDAMOUNTEXCHANGERATE = 0 THEN IAER_DET ELSE INSTRUCTEDAMOUNTEXCHANGERATE END END) AS INSTRUCTEDAMOUNTEXCHANGERATE, " +
                        "(CASE WHEN NBDETAILS > 1 THEN INSTRUCTEDAMOUNTEXCHANGECONTRA ELSE CASE WHEN INSTRUCTEDAMOUNTEXCHANGECONTRA IS NULL OR INSTRUCTEDAMOUNTEXCHANGECONTRA = N'' THEN IAEC_DET ELSE INSTRUCTEDAMOUNTEXCHANGECONTRA END END) AS INSTRUCTEDAMOUNTEXCHANGECONTRA, " +
                        "(CASE WHEN NBDETAILS > 1 THEN INSTRUCTEDAMOUNTQUOTATIONDATE ELSE CASE WHEN INSTRUCTEDAMOUNTQUOTATIONDATE IS NULL THEN IAQD_DET ELSE INSTRUCTEDAMOUNTQUOTATIONDATE END END) AS INSTRUCTEDAMOUNTQUOTATIONDATE, " +
                        "(CASE WHEN NBDETAILS > 1 THEN TRANSACTIONAMOUNT ELSE CASE WHEN TRANSACTIONAMOUNT IS NULL OR TRANSACTIONAMOUNT = 0 THEN TA_DET ELSE TRANSACTIONAMOUNT END END) AS TRANSACTIONAMOUNT, " +
                        "(CASE WHEN NBDETAILS > 1 THEN TRANSACTIONAMOUNTCURRENCY ELSE CASE WHEN TRANSACTIONAMOUNTCURRENCY IS NULL OR TRANSACTIONAMOUNTCURRENCY = N'' THEN TAC_DET ELSE TRANSACTIONAMOUNTCURRENCY END END) AS TRANSACTIONAMOUNTCURRENCY, " +
                        "(CASE WHEN NBDETAILS > 1 THEN TRANSACTIONAMOUNTSOURCECURRENC ELSE CASE WHEN TRANSACTIONAMOUNTSOURCECURRENC IS NULL OR TRANSACTIONAMOUNTSOURCECURRENC = N'' THEN TASC_DET ELSE TRANSACTIONAMOUNTSOURCECURRENC END END) AS TRANSACTIONAMOUNTSOURCECURRENC, " +
                        "(CASE WHEN NBDETAILS > 1 THEN TRANSACTIONAMOUNTTARGETCURRENC ELSE CASE WHEN TRANSACTIONAMOUNTTARGETCURRENC IS NULL OR TRANSACTIONAMOUNTTARGETCURRENC = N'' THEN TATC_DET ELSE TRANSACTIONAMOUNTTARGETCURRENC END END) AS TRANSACTIONAMOUNTTARGETCURRENC, " +
                        "(CASE WHEN NBDETAILS > 1 THEN NULL ELSE TAUC_DET END) AS TRANSACTIONAMOUNTUNITCURRENCY, (CASE WHEN NBDETAILS > 1 THEN TRANSACTIONAMOUNTEXCHANGERATE ELSE CASE WHEN TRANSACTIONAMOUNTEXCHANGERATE IS NULL OR TRANSACTIONAMOUNTEXCHANGERATE = 0 THEN TAER_DET ELSE TRANSACTIONAMOUNTEXCHANGERATE END END) AS TRANSACTIONAMOUNTEXCHANGERATE, " +
                        "(CASE WHEN NBDETAILS > 1 THEN NULL ELSE TAEC_DET END) AS TRANSACTIONAMOUNTEXCHANGECONT, (CASE WHEN NBDETAILS > 1 THEN TRANSACTIONAMOUNTQUOTATIONDATE ELSE CASE WHEN TRANSACTIONAMOUNTQUOTATIONDATE IS NULL THEN TAQD_DET ELSE TRANSACTIONAMOUNTQUOTATIONDATE END END) AS TRANSACTIONAMOUNTQUOTATIONDATE, " +
                        "(CASE WHEN NBDETAILS > 1 THEN COUNTERVALUEAMOUNT ELSE CASE WHEN COUNTERVALUEAMOUNT IS NULL OR COUNTERVALUEAMOUNT = 0 THEN CVA_DET ELSE COUNTERVALUEAMOUNT END END) AS COUNTERVALUEAMOUNT, " +
                        "(CASE WHEN NBDETAILS > 1 THEN COUNTERVALUEAMOUNTCURRENCY ELSE CASE WHEN COUNTERVALUEAMOUNTCURRENCY IS NULL OR COUNTERVALUEAMOUNTCURRENCY = N'' THEN CVAC_DET ELSE COUNTERVALUEAMOUNTCURRENCY END END) AS COUNTERVALUEAMOUNTCURRENCY, " +
                        "(CASE WHEN NBDETAILS > 1 THEN COUNTERVALUEAMOUNTSOURCECURREN ELSE CASE WHEN COUNTERVALUEAMOUNTSOURCECURREN IS NULL OR COUNTERVALUEAMOUNTSOURCECURREN = N'' THEN CVASC_DET ELSE COUNTERVALUEAMOUNTSOURCECURREN END END) AS COUNTERVALUEAMOUNTSOURCECURREN, " +
                        "(CASE WHEN NBDETAILS > 1 THEN COUNTERVALUEAMOUNTTARGETCURREN ELSE CASE WHEN COUNTERVALUEAMOUNTTARGETCURREN IS NULL OR COUNTERVALUEAMOUNTTARGETCURREN = N'' THEN CVATC_DET ELSE COUNTERVALUEAMOUNTTARGETCURREN END END) AS COUNTERVALUEAMOUNTTARGETCURREN, " +
                        "(CASE WHEN NBDETAILS > 1 THEN NULL ELSE CVAUC_DET END) " +
                        "AS COUNTERVALUEAMOUNTUNITCURRENC, " +
                        "(CASE WHEN NBDETAILS > 1 THEN COUNTERVALUEAMOUNTEXCHANGERATE ELSE CASE WHEN COUNTERVALUEAMOUNTEXCHANGERATE IS NULL OR COUNTERVALUEAMOUNTEXCHANGERATE = 0 THEN CVAER_DET ELSE COUNTERVALUEAMOUNTEXCHANGERATE END END) AS COUNTERVALUEAMOUNTEXCHANGERATE, " +
                        "(CASE WHEN NBDETAILS > 1 THEN NULL ELSE CVAEC_DET END) " +
                        "AS COUNTERVALUEAMOUNTEXCHANGECON, " +
                        "(CASE WHEN NBDETAILS > 1 THEN COUNTERVALUEAMOUNTQUOTATIONDAT ELSE CASE WHEN COUNTERVALUEAMOUNTQUOTATIONDAT IS NULL THEN CVAQD_DET ELSE COUNTERVALUEAMOUNTQUOTATIONDAT END END) AS COUNTERVALUEAMOUNTQUOTATIONDAT, " +
                        "(CASE WHEN NBDETAILS > 1 THEN NETOFCHARGES ELSE CASE WHEN NETOFCHARGES IS NULL OR NETOFCHARGES = N'' THEN NOC_DET ELSE NETOFCHARGES END END) AS NETOFCHARGES, " +
                        "(CASE WHEN NBDETAILS > 1 THEN NULL ELSE AD_DET END) AS AVAILABILITYDATE, " +
                        "(CASE WHEN NBDETAILS > 1 THEN NULL ELSE ANOD_DET END) AS AVAILABILITYNBOFDAYS, " +
                        "(CASE WHEN NBDETAILS > 1 THEN NULL ELSE DN_DET END) AS DEBTORNAME, (CASE WHEN NBDETAILS > 1 THEN NULL ELSE DA_DET END) AS DEBTORADDRESS, (CASE WHEN NBDETAILS > 1 THEN NULL ELSE DI_DET END) AS DEBTORID, " +
                        "(CASE WHEN NBDETAILS > 1 THEN NULL ELSE DC_DET END) AS DEBTORCODE, (CASE WHEN NBDETAILS > 1 THEN NULL ELSE DAC_DET END) AS DEBTORACCOUNT, (CASE WHEN NBDETAILS > 1 THEN NULL ELSE DACI_DET END) AS DEBTORACCOUNTID, " +
                        "(CASE WHEN NBDETAILS > 1 THEN NULL ELSE UDN_DET END) AS ULTIMATEDEBTORNAME, (CASE WHEN NBDETAILS > 1 THEN NULL ELSE UDA_DET END) AS ULTIMATEDEBTORADDRESS, (CASE WHEN NBDETAILS > 1 THEN NULL ELSE UDI_DET END) AS ULTIMATEDEBTORID, " +
                        "(CASE WHEN NBDETAILS > 1 THEN NULL ELSE UDC_DET END) AS ULTIMATEDEBTORCODE, " +
                        "(CASE WHEN NBDETAILS > 1 THEN NULL ELSE CRN_DET END) AS CREDITORNAME, (CASE WHEN NBDETAILS > 1 THEN NULL ELSE CA_DET END) AS CREDITORADDRESS, (CASE WHEN NBDETAILS > 1 THEN NULL ELSE CI_DET END) AS CREDITORID, " +
                        "(CASE WHEN NBDETAILS > 1 THEN NULL ELSE CC_DET END) AS CREDITORCODE, (CASE WHEN NBDETAILS > 1 THEN NULL ELSE CAC_DET END) AS CREDITORACCOUNT, (CASE WHEN NBDETAILS > 1 THEN NULL ELSE CACI_DET END) AS CREDITORACCOUNTID, " +
                        "(CASE WHEN NBDETAILS > 1 THEN NULL ELSE UCN_DET END) AS ULTIMATECREDITORNAME, (CASE WHEN NBDETAILS > 1 THEN NULL ELSE UCA_DET END) AS ULTIMATECREDITORADDRESS, (CASE WHEN NBDETAILS > 1 THEN NULL ELSE UCAB_DET END) AS ULTIMATECREDITORANYBIC, " +
                        "(CASE WHEN NBDETAILS > 1 THEN NULL ELSE UCI_DET END) AS ULTIMATECREDITORID, (CASE WHEN NBDETAILS > 1 THEN NULL ELSE UCC_DET END) AS ULTIMATECREDITORCODE, " +
                        "(CASE WHEN NBDETAILS > 1 THEN NULL ELSE PC_DET END) AS PURPOSECODE, " +
                        "(CASE WHEN NBDETAILS > 1 THEN NULL ELSE RI_DET END) AS REMITTANCEINFORMATION, (CASE WHEN NBDETAILS > 1 THEN NULL ELSE RIR_DET END) AS REMITTANCEINFORMATIONREF, (CASE WHEN NBDETAILS > 1 THEN NULL ELSE RID_DET END) AS REMITTANCEID, " +
                        "(CASE WHEN NBDETAILS > 1 THEN NULL ELSE IBSD_DET END) AS INTERBANKSETTLEMENTDATE, (CASE WHEN NBDETAILS > 1 THEN NULL ELSE TBA_DET END) AS TAXBASEAMOUNT, (CASE WHEN NBDETAILS > 1 THEN NULL ELSE TBC_DET END) AS TAXBASECURRENCY, " +
                        "(CASE WHEN NBDETAILS > 1 THEN NULL ELSE TTA_DET END) AS TAXTOTALAMOUNT, (CASE WHEN NBDETAILS > 1 THEN NULL ELSE TTC_DET END) AS TAXTOTALCURRENCY, " +
                        "(CASE WHEN NBDETAILS > 1 THEN NULL ELSE RIC_DET END) AS RETURNINFORMATIONCODE, (CASE WHEN NBDETAILS > 1 THEN NULL ELSE RIAB_DET END) AS RETURNINFORMATIONANYBIC, " +
                        "(CASE WHEN NBDETAILS > 1 THEN NULL ELSE RIRC_DET END) AS RETURNINFORMATIONREASONCODE, (CASE WHEN NBDETAILS > 1 THEN NULL ELSE NOTP_DET END) AS NATUREOFTHEPAYMENT, (CASE WHEN NBDETAILS > 1 THEN NULL ELSE DER_DET END) AS DECIMALEXCHANGERATE, " +
                        "(CASE WHEN NBDETAILS > 1 THEN NULL ELSE ER_DET END) AS EXCHANGERATE, (CASE WHEN NBDETAILS > 1 THEN NULL ELSE SOP_DET END) AS SEQUENCEOFPRESENTATION, " +
                        "(CASE WHEN NBDETAILS > 1 THEN INTEREST ELSE CASE WHEN INTEREST IS NULL THEN INTEREST_DET ELSE INTEREST END END) AS INTEREST, (CASE WHEN NBDETAILS > 1 THEN CHRGS ELSE CASE WHEN CHRGS IS NULL THEN CHRGS_DET ELSE CHRGS END END) AS CHRGS " +
                        " FROM ({1}) ENTRY", m_strBankDesc, l_strStatementEntriesQuery);

                // ROW_NUMBER is computed after the filter predicates, so numbering counts only
                // matching rows. Bounds are 1-based and inclusive: currentPage 3 with pageSize 20
                // gives BETWEEN 41 AND 60, currentPage 0 gives -19 to 0, and pageSize 0 gives 1 to
                // 0, both returning no rows. The fixed IDSTMT IS NOT NULL condition is what lets
                // every filter fragment begin with AND. The ordering from
                // m_GetTransactionSortedOrder decides which rows fall on each page, and SQLROWNUM
                // is returned as an extra column.
                l_oAccountTransactionListCmd.CommandText =
                    String.Format("SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY {0}) SQLROWNUM, ENTRY.* FROM ({1}) ENTRY WHERE IDSTMT IS NOT NULL {4}) TAB WHERE TAB.SQLROWNUM BETWEEN {2} AND {3}",
                        m_GetTransactionSortedOrder(p_oParams.sortedColumn, p_oParams.sortOrder), 
                        l_strActualTransactionList,
                        (p_oParams.currentPage - 1) * p_oParams.pageSize + 1,
                        p_oParams.currentPage * p_oParams.pageSize,
                        extraWhereClauseSQL
                    );

                l_oOptional = System.Type.Missing;
                // Runs the page query with command options left unspecified; the returned
                // recordset is read below with EOF and MoveNext.
                l_orsTransactionList = l_oAccountTransactionListCmd.Execute(out l_oRecordsAffected, ref l_oOptional, -1);

                // Each row becomes one AccountTransaction, filled by m_FillAccountTransaction from
                // the current row with the user's culture, fetched again for every row, and the
                // currency list loaded at the start.
                while (!l_orsTransactionList.EOF)
                {
                    AccountTransaction l_oAccountTransaction = new AccountTransaction();
                    m_FillAccountTransaction(l_oAccountTransaction, l_orsTransactionList, p_oLoggedUser.GetUserLanguageCulture(), lstOfCcy);
                    m_oEnumerableResult.Add(l_oAccountTransaction);
                    // Advances the cursor; the loop ends only when EOF becomes true.
                    l_orsTransactionList.MoveNext();
                }

                // Closed before the variable is reused for the count result.
                l_orsTransactionList.Close();

                l_oAccountTransactionListCmd = null;

                // The count wraps the same flattened query and the same filter string but drops
                // ROW_NUMBER and the page bounds, so it reports the number of matching rows across
                // all pages; with bGetCount false p_iCount is left as the caller passed it.
                if (p_oParams.bGetCount)
                {
                    // Runs on the still-open connection, so on Oracle the numeric session setting
                    // applies here as well.
                    l_oCountCmd = new ADODB.Command();
                    l_oCountCmd.ActiveConnection = l_oAdodbConnection;
                    l_oCountCmd.CommandText =
                        String.Format("SELECT COUNT(*) FROM ({0}) ENTRY WHERE IDSTMT IS NOT NULL {1}",
                        l_strActualTransactionList, extraWhereClauseSQL
                    );

                    l_oOptional = System.Type.Missing;
                    l_orsTransactionList = l_oCountCmd.Execute(out l_oRecordsAffected, ref l_oOptional, -1);

                    // p_iCount is assigned from the first column of the first row; if no row came
                    // back it keeps its incoming value.
                    if (!l_orsTransactionList.EOF)
                        p_iCount = (int)l_orsTransactionList.Fields[0].Value;
                }

                // Success path: the connection is closed here, and the catch block covers the
                // failure path.
                l_oAdodbConnection.Close();
                l_oAdodbConnection = null;
            }
            catch (System.Exception excep)
            {
                // Closes the connection only if it reached the open state, since a failure while
                // building the filters happens before Open; the exception then propagates to the
                // caller.
                if (l_oAdodbConnection != null && l_oAdodbConnection.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    l_oAdodbConnection.Close();
                throw excep;
            }
            // Reached only on success; for a positive page size the list holds at most pageSize
            // entries.
            return m_oEnumerableResult;
        }

        /// <summary>
        /// Checks the comparison operator that the amount filters splice into SQL. Returns the
        /// trimmed operator when it is one of &lt;, &lt;=, =, &gt;=, &gt;, &lt;&gt; or !=, and null
        /// for null or anything else: " &gt;= " gives "&gt;=", while "LIKE" or "=&gt;" gives null.
        /// Every caller treats null as "skip this filter", so an unknown operator drops the
        /// condition instead of raising an error.
        /// </summary>
        private static string m_GetSafeSqlOperator(string p_strOperator)
        {
            if (p_strOperator == null)
                return null;
            // Trimming first lets padded input such as " < " match; after that the comparison is
            // exact and case-sensitive, so a reordered form like "=<" is not recognised.
            string l_strOperator = p_strOperator.Trim();
            switch (l_strOperator)
            {
                case "<":
                case "<=":
                case "=":
                case ">=":
                case ">":
                case "<>":
                case "!=":
                    return l_strOperator;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Normalises an amount filter value before it is spliced into SQL. The value becomes
        /// invariant-culture text and is parsed as a decimal allowing a leading sign, a decimal
        /// point and an exponent, but no thousands separator or currency symbol. It returns the
        /// decimal rendered again with the invariant culture, or null when the input is null or
        /// does not parse: "-12.50" returns "-12.50", "1.5E3" parses as 1500, and "1,500" or "12,5"
        /// returns null, making the caller skip that condition.
        /// </summary>
        private static string m_GetSafeSqlAmount(object p_oAmount)
        {
            if (p_oAmount == null)
                return null;
            decimal l_dAmount;
            // Convert.ToString with the invariant culture renders a boxed number with a dot, so
            // the double 12.5 becomes "12.5" whatever the server culture; a string input is
            // returned unchanged.
            string l_strAmount = Convert.ToString(p_oAmount, System.Globalization.CultureInfo.InvariantCulture);
            // The NumberStyles given omit leading and trailing white space, so the Trim is what
            // lets a padded value like " 100 " parse. Values outside decimal range, such as 1E40,
            // make TryParse fail and yield null.
            if (l_strAmount == null || !Decimal.TryParse(l_strAmount.Trim(),
                    System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowExponent,
                    System.Globalization.CultureInfo.InvariantCulture, out l_dAmount))
                return null;
            // Invariant output uses a dot as the decimal separator, matching the Oracle session
            // setting made in AccountTransactionList and SQL Server literal syntax; decimal keeps
            // the parsed scale, so 100.00 stays 100.00.
            return l_dAmount.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}

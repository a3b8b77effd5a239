/*
 * Reads intraday bank statement transaction details, stores per-user display options, and
 * publishes selected transactions to PDF through a format runner. IntradayDetailList builds WHERE
 * fragments from the filter, wraps a detail subquery in joins limited by the class's rights
 * fragments, pages it with ROW_NUMBER and can count the same filtered set. Each public method
 * opens its own ADODB connection and closes it before returning. If a query fails, the connection
 * is closed when it is still open and the exception is thrown again. IntradayOptionsSave replaces
 * all of a user's options in one transaction. PublishingPdf encodes its work-type flags with
 * m_UpdateWorkType before starting the format job.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Collections;

using Sage.SCDTSCommonLib;

using ADODB;
using UMAPILib;
using DORTAREN;

using DORTAREN.SERVEROBRLib;
using CFFMTMODLib;

namespace DTSBANKSTATEMENT
{
    public partial class INTRASTMT
    {
        /// <summary>
        /// Marker text written in place of a null part inside the interest and charge strings the
        /// detail query aggregates, so a missing part stays distinguishable from an empty one.
        /// </summary>
        private static string _NULL_ = "#NULL#";

        /// <summary>
        /// Filter criteria for a balance query; every field starts as null or false.
        /// </summary>
        public class sqlfilterbal
        {
            public string origin = null;
            public List<string> entities = null;
            public List<string> banks = null;
            public List<string> groups = null;
            public string creditindicator = null;
            public string account = null;
            public string accountcurr = null;
            public bool bMatchExactAccount = false;
            public string description = null;
            public string searchdatefrom = null;
            public string searchdateto = null;
            public string searchclosbalfrom = null;
            public string searchclosbalto = null;
        }
        /// <summary>
        /// Sort, paging and filter settings for a balance query, with the same shape as the detail
        /// parameters read by IntradayDetailList.
        /// </summary>
        public class sqlparamsbal
        {
            public string sortedColumn;
            public string sortOrder;
            public int pageSize;
            public int currentPage;
            public sqlfilterbal filter;
            public bool bGetCount;
        }

        /// <summary>
        /// Accepts an amount filter only when the amount parses as an invariant-culture decimal and
        /// the trimmed operator is non-empty and made only of '&lt;', '&gt;', '=' and '!'. For
        /// example "&gt;=" with "12.50" passes, while "LIKE" or "12,50" fails. Callers then put the
        /// strings as given into the SQL text, so both checks must pass first.
        /// </summary>
        private static bool m_IsSafeAmountFilter(string p_strOperator, string p_strAmount)
        {
            decimal l_dAmount;
            if (!decimal.TryParse(p_strAmount, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out l_dAmount)) return false;
            string l_strOperator = p_strOperator.Trim();
            return l_strOperator.Length > 0 && l_strOperator.Trim('<', '>', '=', '!').Length == 0;
        }

        /// <summary>
        /// Returns one page of intraday details for the filter. When bGetCount is set, it also
        /// writes the total number of matching rows to p_iCount; otherwise p_iCount is left as the
        /// caller passed it.
        /// </summary>
        public List<IntradayDetail> IntradayDetailList(UMAPIUser p_oLoggedUser, sqlparamsdet p_oParams, ref int p_iCount)
        {
            Connection oConn = new Connection();
            Command oCmd = new Command();
            Recordset oReco = new Recordset();
            List<IntradayDetail> _list = new List<IntradayDetail>();
            try
            {
                Currency oCurr = new Currency();
                // Maps the user's Lang code to a numeric locale id for the currency list; any code
                // other than "0C" or "0A" falls back to 1033.
                List<Ccy> listCurr = oCurr.GetCcyList(p_oLoggedUser.Lang == "0C" ? 1036 : (p_oLoggedUser.Lang == "0A" ? 1034 : 1033));
 
                // Each non-null filter field appends an " AND ..." condition, so swhere is either
                // empty or starts with AND and can follow the fixed join conditions directly.
                string swhere = "";
                long l_lIdEntry;
                // Quotes are stripped and the id must parse as a long; otherwise the condition
                // becomes "= NULL", which matches no row.
                if (p_oParams.filter.identry != null) swhere += string.Format(" AND DETAILS.IDENTRY = {0}", long.TryParse(p_oParams.filter.identry.Replace("'", ""), out l_lIdEntry) ? l_lIdEntry.ToString() : "NULL");
                // The type needs at least eight characters. When everything from position 4 on is
                // "00000000", only the first 4 characters are used as the prefix, so
                // "ABCD00000000" gives LIKE 'ABCD%'. Otherwise 8 characters are used, so
                // "ABCDEFGH0000" gives LIKE 'ABCDEFGH%'.
                if (p_oParams.filter.type != null) swhere += string.Format(" AND DETAILS.TYPE LIKE N'{0}%'", p_oParams.filter.type.Substring(4) == "00000000" ? p_oParams.filter.type.Substring(0, 4).Replace("'", "''") : p_oParams.filter.type.Substring(0, 8).Replace("'", "''"));
                // A reference matches when it appears anywhere in any of the four reference
                // columns. Doubling single quotes keeps the text inside the N'...' literal.
                if (p_oParams.filter.searchreference != null) swhere += string.Format(" AND (DETAILS.ENDTOENDID LIKE N'%{0}%' OR DETAILS.INSTRUCTIONID LIKE N'%{0}%' OR DETAILS.TRANSACTIONID LIKE N'%{0}%' OR DETAILS.ACCOUNTSERVICERREFERENCE LIKE N'%{0}%')", p_oParams.filter.searchreference.Replace("'", "''"));
                if (p_oParams.filter.searchdescription != null) swhere += string.Format(" AND (DETAILS.REMITTANCEINFORMATION LIKE N'%{0}%' OR DETAILS.REMITTANCEINFORMATIONREF LIKE N'%{0}%' OR DETAILS.REMITTANCEID LIKE N'%{0}%')", p_oParams.filter.searchdescription.Replace("'", "''"));
                if (p_oParams.filter.searchchecknum != null) swhere += string.Format(" AND DETAILS.CHECKNUMBER LIKE N'%{0}%'", p_oParams.filter.searchchecknum.Replace("'", "''"));
                if (p_oParams.filter.searchinstrid != null) swhere += string.Format(" AND DETAILS.INSTRUCTIONID LIKE N'%{0}%'", p_oParams.filter.searchinstrid.Replace("'", "''"));
                if (p_oParams.filter.searchendid != null) swhere += string.Format(" AND DETAILS.ENDTOENDID LIKE N'%{0}%'", p_oParams.filter.searchendid.Replace("'", "''"));
                if (p_oParams.filter.searchtrnid != null) swhere += string.Format(" AND DETAILS.TRANSACTIONID LIKE N'%{0}%'", p_oParams.filter.searchtrnid.Replace("'", "''"));
                if (p_oParams.filter.searchpayinfoid != null) swhere += string.Format(" AND DETAILS.PAYMENTINFORMATIONID LIKE N'%{0}%'", p_oParams.filter.searchpayinfoid.Replace("'", "''"));
                if (p_oParams.filter.searchaccsrvref != null) swhere += string.Format(" AND DETAILS.ACCOUNTSERVICERREFERENCE LIKE N'%{0}%'", p_oParams.filter.searchaccsrvref.Replace("'", "''"));
                if (p_oParams.filter.searchmdteid != null) swhere += string.Format(" AND DETAILS.MANDATEID LIKE N'%{0}%'", p_oParams.filter.searchmdteid.Replace("'", "''"));
                if (p_oParams.filter.searchdebname != null) swhere += string.Format(" AND DETAILS.DEBTORNAME LIKE N'%{0}%'", p_oParams.filter.searchdebname.Replace("'", "''"));
                if (p_oParams.filter.searchcredname != null) swhere += string.Format(" AND DETAILS.CREDITORNAME LIKE N'%{0}%'", p_oParams.filter.searchcredname.Replace("'", "''"));
                // The two bounds per amount allow a range, for example ">" 10 and "<=" 100. Each
                // bound is added only if m_IsSafeAmountFilter accepts its operator and value.
                if (p_oParams.filter.searchtrnamount1type != null && p_oParams.filter.searchtrnamount1 != null && m_IsSafeAmountFilter(p_oParams.filter.searchtrnamount1type, p_oParams.filter.searchtrnamount1)) swhere += string.Format(" AND DETAILS.TRANSACTIONAMOUNT {1} {0}", p_oParams.filter.searchtrnamount1, p_oParams.filter.searchtrnamount1type);
                if (p_oParams.filter.searchtrnamount2type != null && p_oParams.filter.searchtrnamount2 != null && m_IsSafeAmountFilter(p_oParams.filter.searchtrnamount2type, p_oParams.filter.searchtrnamount2)) swhere += string.Format(" AND DETAILS.TRANSACTIONAMOUNT {1} {0}", p_oParams.filter.searchtrnamount2, p_oParams.filter.searchtrnamount2type);
                if (p_oParams.filter.searchinstramount1type != null && p_oParams.filter.searchinstramount1 != null && m_IsSafeAmountFilter(p_oParams.filter.searchinstramount1type, p_oParams.filter.searchinstramount1)) swhere += string.Format(" AND DETAILS.INSTRUCTEDAMOUNT {1} {0}", p_oParams.filter.searchinstramount1, p_oParams.filter.searchinstramount1type);
                if (p_oParams.filter.searchinstramount2type != null && p_oParams.filter.searchinstramount2 != null && m_IsSafeAmountFilter(p_oParams.filter.searchinstramount2type, p_oParams.filter.searchinstramount2)) swhere += string.Format(" AND DETAILS.INSTRUCTEDAMOUNT {1} {0}", p_oParams.filter.searchinstramount2, p_oParams.filter.searchinstramount2type);
                if (p_oParams.filter.searchcontramount1type != null && p_oParams.filter.searchcontramount1 != null && m_IsSafeAmountFilter(p_oParams.filter.searchcontramount1type, p_oParams.filter.searchcontramount1)) swhere += string.Format(" AND DETAILS.COUNTERVALUEAMOUNT {1} {0}", p_oParams.filter.searchcontramount1, p_oParams.filter.searchcontramount1type);
                if (p_oParams.filter.searchcontramount2type != null && p_oParams.filter.searchcontramount2 != null && m_IsSafeAmountFilter(p_oParams.filter.searchcontramount2type, p_oParams.filter.searchcontramount2)) swhere += string.Format(" AND DETAILS.COUNTERVALUEAMOUNT {1} {0}", p_oParams.filter.searchcontramount2, p_oParams.filter.searchcontramount2type);
                // Currency filters need an exact match, unlike the substring matches used for the
                // text fields above.
                if (p_oParams.filter.searchtrnamountcurr != null) swhere += string.Format(" AND DETAILS.TRANSACTIONAMOUNTCURRENCY = N'{0}'", p_oParams.filter.searchtrnamountcurr.Replace("'", "''"));
                if (p_oParams.filter.searchinstramountcurr != null) swhere += string.Format(" AND DETAILS.INSTRUCTEDAMOUNTCURRENCY = N'{0}'", p_oParams.filter.searchinstramountcurr.Replace("'", "''"));
                if (p_oParams.filter.searchcontramountcurr != null) swhere += string.Format(" AND DETAILS.COUNTERVALUEAMOUNTCURRENCY = N'{0}'", p_oParams.filter.searchcontramountcurr.Replace("'", "''"));

                oConn.Open(p_oLoggedUser.ActiveConnection);
                oCmd.ActiveConnection = oConn;
                // On Oracle, this session setting makes number-to-text conversions such as
                // TO_NCHAR in the interest and charge strings use '.' as the decimal separator.
                // The later queries run on the same connection, so they keep it.
                if (p_oLoggedUser.IsOracleConnection())
                {
                    object _noParam = Type.Missing;
                    string cmdtxt = @"alter session set NLS_NUMERIC_CHARACTERS = '. '";
                    Command cmd = new Command();
                    cmd.ActiveConnection = oConn;
                    cmd.CommandText = cmdtxt;
                    cmd.Execute(out _noParam, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                } 
                // The subquery renames columns to the names the filters use, such as
                // ACCOUNTSERVICERREFERENCE, and selects NULL for the columns the table lacks.
                // REFERENCE is the first non-empty of end-to-end id, instruction id and
                // transaction id, else the servicer reference. AMOUNT is the first non-null
                // non-zero of instructed and transaction amount, else the countervalue. CURRENCY
                // follows the same order. INTEREST and CHRGS join the child rows into one string:
                // fields are separated by '~', rows by 'µ', and the amount is negated when
                // CREDITINDICATOR is 0. For example, two interest rows give
                // "X~-1.5~EURµ#NULL#~2~USD".
                string strSubSelect = string.Format(@"SELECT IDENTRY, IDENTRYDETAILS, {0} AS REFERENCE, {1} AS AMOUNT, {2} AS CURRENCY, BTCINTERNE AS TYPE, {3} AS DESCRIPTION, ENDTOENDID, INSTRUCTIONID, TRANSACTIONID, ACCOUNTSERVICEREFERENCE AS ACCOUNTSERVICERREFERENCE, TRANSACTIONAMOUNT, TRANSACTIONAMOUNTCURRENCY, INSTRUCTEDAMOUNT, INSTRUCTEDAMOUNTCURRENCY, COUNTERVALUEAMOUNT, COUNTERVALUEAMOUNTCURRENCY, TAXTOTALAMOUNT, TAXTOTALCURRENCY, UNSTRUCTUREDREMITTANCEINFORMAT AS REMITTANCEINFORMATION, STRUCTUREDREMITTANCEINFOREF AS REMITTANCEINFORMATIONREF, REMITTANCEID, MESSAGEIDENTIFICATION, CHECKNUMBER, MANDATEID, BTCDOMAINCODE AS BANKTRANSACTIONCODE, BTCFAMILYCODE AS BANKTRANSACTIONFAMILYCODE, BTCSUBFAMILYCODE AS BANKTRANSACTIONSUBFAMILYCODE, BTCLOCALCODE AS BANKTRANSACTIONLOCALCODE, NULL AS BANKTRANSACTIONLOCALCODEISSUER, PAYMENTINFORMATIONIDENTIFICATI AS PAYMENTINFORMATIONID, INSTRUCTEDAMOUNTSOURCECURRENCY, INSTRUCTEDAMOUNTTARGETCURRENCY, INSTRUCTEDAMOUNTUNITCURRENCY, INSTRUCTEDAMOUNTEXCHANGERATE, INSTRUCTEDAMOUNTEXCHANGECONTRA, INSTRUCTEDAMOUNTQUOTATIONDATE, TRANSACTIONAMOUNTSOURCECURRENC, TRANSACTIONAMOUNTTARGETCURRENC, TRANSACTIONAMOUNTUNITCURRENCY, TRANSACTIONAMOUNTEXCHANGERATE, TRANSACTIONAMOUNTEXCHANGECONTR AS TRANSACTIONAMOUNTEXCHANGECONT, TRANSACTIONAMOUNTQUOTATIONDATE, COUNTERVALUEAMOUNTSOURCECURREN, COUNTERVALUEAMOUNTTARGETCURREN, COUNTERVALUEAMOUNTUNITCURRENCY AS COUNTERVALUEAMOUNTUNITCURRENC, COUNTERVALUEAMOUNTEXCHANGERATE, COUNTERVALUEAMOUNTQUOTATIONDAT, COUNTERVALUEAMOUNTEXCHANGECONT AS COUNTERVALUEAMOUNTEXCHANGECON, NULL AS NETOFCHARGES, AVAILABILITYDATE, AVAILABILITYNBOFDAYS, DEBTORNAME, DEBTORADDRESS, DEBTORID, NULL AS DEBTORCODE, DEBTORACCOUNT, NULL AS DEBTORACCOUNTID, ULTIMATEDEBTORNAME, ULTIMATEDEBTORADDRESS, ULTIMATEDEBTORID, NULL AS ULTIMATEDEBTORCODE, CREDITORNAME, CREDITORADDRESS, CREDITORID, NULL AS CREDITORCODE, CREDITORACCOUNT, NULL AS CREDITORACCOUNTID, ULTIMATECREDITORNAME, ULTIMATECREDITORADDRESS, NULL AS ULTIMATECREDITORANYBIC, ULTIMATECREDITORID, NULL AS ULTIMATECREDITORCODE, PURPOSECODE, INTERBANKSETTLEMENTDATE, TAXBASEAMOUNT, TAXBASECURRENCY, NULL AS RETURNINFORMATIONCODE, NULL AS RETURNINFORMATIONANYBIC, RETURNINFORMATIONREASONCODE, NULL AS NATUREOFTHEPAYMENT, NULL AS DECIMALEXCHANGERATE, NULL AS EXCHANGERATE, NULL AS SEQUENCEOFPRESENTATION, {4} AS INTEREST, {5} AS CHRGS FROM DTSACCTRPT_ENTRYDETAILS"
                    , p_oLoggedUser.IsOracleConnection() ? 
                       @"(CASE WHEN ENDTOENDID IS NULL OR ENDTOENDID = N'' THEN CASE WHEN INSTRUCTIONID IS NULL OR INSTRUCTIONID = N'' THEN CASE WHEN TRANSACTIONID IS NULL OR TRANSACTIONID = N'' THEN ACCOUNTSERVICEREFERENCE ELSE TRANSACTIONID END ELSE INSTRUCTIONID END ELSE ENDTOENDID END)"
                       : @"(CASE WHEN ENDTOENDID IS NULL OR ENDTOENDID = N'' THEN CASE WHEN INSTRUCTIONID IS NULL OR INSTRUCTIONID = N'' THEN CASE WHEN TRANSACTIONID IS NULL OR TRANSACTIONID = N'' THEN ACCOUNTSERVICEREFERENCE ELSE TRANSACTIONID END ELSE INSTRUCTIONID END ELSE ENDTOENDID END)"
                    , p_oLoggedUser.IsOracleConnection() ? 
                       @"(CASE WHEN INSTRUCTEDAMOUNT IS NULL OR INSTRUCTEDAMOUNT = 0 THEN CASE WHEN TRANSACTIONAMOUNT IS NULL OR TRANSACTIONAMOUNT = 0 THEN COUNTERVALUEAMOUNT ELSE TRANSACTIONAMOUNT END ELSE INSTRUCTEDAMOUNT END)"
                       : @"(CASE WHEN INSTRUCTEDAMOUNT IS NULL OR INSTRUCTEDAMOUNT = 0 THEN CASE WHEN TRANSACTIONAMOUNT IS NULL OR TRANSACTIONAMOUNT = 0 THEN COUNTERVALUEAMOUNT ELSE TRANSACTIONAMOUNT END ELSE INSTRUCTEDAMOUNT END)"
                     , p_oLoggedUser.IsOracleConnection() ? 
                       @"(CASE WHEN INSTRUCTEDAMOUNTCURRENCY IS NULL OR INSTRUCTEDAMOUNTCURRENCY = N'' THEN CASE WHEN TRANSACTIONAMOUNTCURRENCY IS NULL OR TRANSACTIONAMOUNTCURRENCY = N'' THEN COUNTERVALUEAMOUNTCURRENCY ELSE TRANSACTIONAMOUNTCURRENCY END ELSE INSTRUCTEDAMOUNTCURRENCY END)"
                       : @"(CASE WHEN INSTRUCTEDAMOUNTCURRENCY IS NULL OR INSTRUCTEDAMOUNTCURRENCY = N'' THEN CASE WHEN TRANSACTIONAMOUNTCURRENCY IS NULL OR TRANSACTIONAMOUNTCURRENCY = N'' THEN COUNTERVALUEAMOUNTCURRENCY ELSE TRANSACTIONAMOUNTCURRENCY END ELSE INSTRUCTEDAMOUNTCURRENCY END)"
                     , p_oLoggedUser.IsOracleConnection() ? 
                       @"(CASE WHEN UNSTRUCTUREDREMITTANCEINFORMAT IS NULL OR UNSTRUCTUREDREMITTANCEINFORMAT = N'' THEN STRUCTUREDREMITTANCEINFOREF ELSE UNSTRUCTUREDREMITTANCEINFORMAT END)"
                       : @"(CASE WHEN UNSTRUCTUREDREMITTANCEINFORMAT IS NULL OR UNSTRUCTUREDREMITTANCEINFORMAT = N'' THEN STRUCTUREDREMITTANCEINFOREF ELSE UNSTRUCTUREDREMITTANCEINFORMAT END)"
                    , p_oLoggedUser.IsOracleConnection() ? 
                      @"(SELECT LISTAGG(CASE WHEN TYPE IS NULL THEN N'" + _NULL_ + @"' ELSE TYPE END || N'~' || CASE WHEN AMOUNT IS NULL THEN N'" + _NULL_ + @"' ELSE TO_NCHAR(AMOUNT * CASE WHEN CREDITINDICATOR = 0 THEN -1 ELSE 1 END, 'TM') END || N'~' || CASE WHEN CURRENCY IS NULL THEN N'" + _NULL_ + @"' ELSE CURRENCY END, N'µ') FROM DTSACCTRPT_ED_INTEREST C WHERE C.IDENTRYDETAILS = DTSACCTRPT_ENTRYDETAILS.IDENTRYDETAILS)"
                      : @"(SELECT STUFF((SELECT N'µ' + CASE WHEN TYPE IS NULL THEN N'" + _NULL_ + @"' ELSE TYPE END + N'~' + CASE WHEN AMOUNT IS NULL THEN N'" + _NULL_ + @"' ELSE CAST(AMOUNT * CASE WHEN CREDITINDICATOR = 0 THEN -1 ELSE 1 END AS NVARCHAR(30)) END + N'~' + CASE WHEN CURRENCY IS NULL THEN N'" + _NULL_ + @"' ELSE CURRENCY END FROM DTSACCTRPT_ED_INTEREST C WHERE C.IDENTRYDETAILS = DTSACCTRPT_ENTRYDETAILS.IDENTRYDETAILS FOR XML PATH('')), 1, 1, ''))"
                    , p_oLoggedUser.IsOracleConnection() ? 
                      @"(SELECT LISTAGG(CASE WHEN TYPE IS NULL THEN N'" + _NULL_ + @"' ELSE TYPE END || N'~' || CASE WHEN AMOUNT IS NULL THEN N'" + _NULL_ + @"' ELSE TO_NCHAR(AMOUNT * CASE WHEN CREDITINDICATOR = 0 THEN -1 ELSE 1 END, 'TM') END || N'~' || CASE WHEN CURRENCY IS NULL THEN N'" + _NULL_ + @"' ELSE CURRENCY END || N'~' || CASE WHEN TAXRATE IS NULL THEN N'" + _NULL_ + @"' ELSE TO_NCHAR(TAXRATE, 'TM') END || N'~' || CASE WHEN TAXAMOUNT IS NULL THEN N'" + _NULL_ + @"' ELSE TO_NCHAR(TAXAMOUNT, 'TM') END || N'~' || CASE WHEN TAXCURRENCY IS NULL THEN N'" + _NULL_ + @"' ELSE TAXCURRENCY END || N'~' || CASE WHEN TOTALCHGANDTAXAMOUNT IS NULL THEN N'" + _NULL_ + @"' ELSE TO_NCHAR(TOTALCHGANDTAXAMOUNT, 'TM') END || N'~' || CASE WHEN TOTALCHGANDTAXCURRENCY IS NULL THEN N'" + _NULL_ + @"' ELSE TOTALCHGANDTAXCURRENCY END || N'~' || CASE WHEN RATE IS NULL THEN N'" + _NULL_ + @"' ELSE TO_NCHAR(RATE, 'TM') END || N'~' || CASE WHEN BEARER IS NULL THEN N'" + _NULL_ + @"' ELSE BEARER END || N'~' || CASE WHEN TAXID IS NULL THEN N'" + _NULL_ + @"' ELSE TAXID END, N'µ') FROM DTSACCTRPT_ED_CHRGS C WHERE C.IDENTRYDETAILS = DTSACCTRPT_ENTRYDETAILS.IDENTRYDETAILS)"
                    : @"(SELECT STUFF((SELECT N'µ' + CASE WHEN TYPE IS NULL THEN N'" + _NULL_ + @"' ELSE TYPE END + N'~' + CASE WHEN AMOUNT IS NULL THEN N'" + _NULL_ + @"' ELSE CAST(AMOUNT * CASE WHEN CREDITINDICATOR = 0 THEN -1 ELSE 1 END AS NVARCHAR(30)) END + N'~' + CASE WHEN CURRENCY IS NULL THEN N'" + _NULL_ + @"' ELSE CURRENCY END + N'~' + CASE WHEN TAXRATE IS NULL THEN N'" + _NULL_ + @"' ELSE CAST(TAXRATE AS NVARCHAR(30)) END + N'~' + CASE WHEN TAXAMOUNT IS NULL THEN N'" + _NULL_ + @"' ELSE CAST(TAXAMOUNT AS NVARCHAR(30)) END + N'~' + CASE WHEN TAXCURRENCY IS NULL THEN N'" + _NULL_ + @"' ELSE TAXCURRENCY END + N'~' + CASE WHEN TOTALCHGANDTAXAMOUNT IS NULL THEN N'" + _NULL_ + @"' ELSE CAST(TOTALCHGANDTAXAMOUNT AS NVARCHAR(30)) END + N'~' + CASE WHEN TOTALCHGANDTAXCURRENCY IS NULL THEN N'" + _NULL_ + @"' ELSE TOTALCHGANDTAXCURRENCY END + N'~' + CASE WHEN RATE IS NULL THEN N'" + _NULL_ + @"' ELSE CAST(RATE AS NVARCHAR(30)) END + N'~' + CASE WHEN BEARER IS NULL THEN N'" + _NULL_ + @"' ELSE BEARER END + N'~' + CASE WHEN TAXID IS NULL THEN N'" + _NULL_ + @"' ELSE TAXID END FROM DTSACCTRPT_ED_CHRGS C WHERE C.IDENTRYDETAILS = DTSACCTRPT_ENTRYDETAILS.IDENTRYDETAILS FOR XML PATH('')), 1, 1, ''))"
                    );
                // Details join to entries by IDENTRY, entries to reports by IDRPT, and the
                // report's local account to the account and agency tables. Each rights field is
                // placed right after a column name, so it must hold the rest of a predicate, an
                // operator and its operand. The user filters come last.
                string strSqlFrom = string.Format("({0}) DETAILS, {1} ENTRY, {2} STMT, DTSPAYCPTE, DTSPAYAGENCE WHERE DETAILS.IDENTRY = ENTRY.IDENTRY AND ENTRY.{7} = STMT.{7} AND DTSPAYAGENCE.CODEAGENCE = DTSPAYCPTE.CODEAGENCE AND DTSPAYCPTE.COMPTE = STMT.LOCALACCOUNTID AND STMT.VPNAME {3} AND DTSPAYCPTE.VPNAME {4} AND DTSPAYAGENCE.LIBBANK {5} AND DTSPAYCPTE.COMPTE {6} {8}"
                    , strSubSelect, "DTSACCTRPT_ENTRY", "DTSACCTRPT_REPORT"
                    , m_strOriginRights, m_strCompanyRights, m_strBankBicRights, m_strCpteRights, "IDRPT", swhere);
                // Rows are numbered in the requested sort order and one window is kept. For
                // example, page 3 with size 20 keeps rows 41 to 60. A page of 0 or less gives a
                // range that ends below 1, so no rows are returned.
                oCmd.CommandText = string.Format("SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY {0}) SQLROWNUM, DETAILS.* FROM {1}) TAB WHERE TAB.SQLROWNUM BETWEEN {2} AND {3}"
                      , m_GetDetailSortedOrder(p_oParams.sortedColumn, p_oParams.sortOrder)
                      , strSqlFrom
                      , (p_oParams.currentPage - 1) * p_oParams.pageSize + 1
                      , p_oParams.currentPage * p_oParams.pageSize
                    );
                object _NoParam = Type.Missing;
                object recordsAffected = null;
                // adCmdUnspecified lets the provider work out the command type from the SQL text.
                oReco = oCmd.Execute(out recordsAffected, _NoParam, (int)ADODB.CommandTypeEnum.adCmdUnspecified);
                while (!oReco.EOF)
                {
                    IntradayDetail item = new IntradayDetail();
                    // Each row is converted using the user's culture and the currency list loaded
                    // at the start.
                    m_FillIntradayDetail(item, oReco, p_oLoggedUser.GetUserLanguageCulture(), listCurr);
                    _list.Add(item); oReco.MoveNext();
                }
                oReco.Close();

                oCmd = null;
                if (p_oParams.bGetCount)
                {
                    oCmd = new Command();
                    oCmd.ActiveConnection = oConn;
                    // The count reuses strSqlFrom without the paging, so it counts exactly the
                    // rows that the filters and rights allow across all pages.
                    oCmd.CommandText = string.Format("SELECT COUNT(*) FROM {0}", strSqlFrom);

                    oReco = oCmd.Execute(out recordsAffected, _NoParam, (int)ADODB.CommandTypeEnum.adCmdUnspecified);
                    // p_iCount changes only if the count query returns a row.
                    if (!oReco.EOF) p_iCount = Convert.ToInt32(oReco.Fields[0].Value);
                }

                oConn.Close(); oConn = null;
            }
            catch (Exception e)
            {
                // The connection is closed only if it is still open, for example when the failure
                // came after Open, and the original exception is then passed on.
                if (oConn != null && oConn.State == (int)ObjectStateEnum.adStateOpen) oConn.Close();
                throw e;
            }
            return _list;
        }

        /// <summary>
        /// Loads every stored option name and value for the logged user into a new list. The
        /// caller's list is replaced before the query runs, so after a failure it is left empty.
        /// </summary>
        public void IntradayOptionsGet(UMAPIUser p_oLoggedUser, ref List<IntradayOption> options)
        {
            Connection oConn = new Connection();
            Command oCmd = new Command();
            Recordset oReco = new Recordset();
            options = new List<IntradayOption>();
            try
            {
                oConn.Open(p_oLoggedUser.ActiveConnection);
                oCmd.ActiveConnection = oConn;
                // A null user code is treated as an empty string.
                oCmd.CommandText = string.Format(@"SELECT OPTNAME, OPTVALUE FROM DTSACCTRPT_USERPREF WHERE USER_CODE  = N'{0}'", (p_oLoggedUser.Code ?? "").Replace("'", "''"));
                object recordsAffected = null;
                oReco = oCmd.Execute(out recordsAffected, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified);
                while (!oReco.EOF)
                {
                    // The first selected column becomes the name and the second the value.
                    options.Add(new IntradayOption
                    {
                        name = oReco[0],
                        value = oReco[1],
                    });
                    oReco.MoveNext();
                }
                oCmd = null;
                oConn.Close(); oConn = null;
            }
            catch (Exception e)
            {
                if (oConn != null && oConn.State == (int)ObjectStateEnum.adStateOpen) oConn.Close();
                throw e;
            }
        }
        /// <summary>
        /// Replaces the user's stored options with the given list. An empty list deletes them all,
        /// and duplicate names are inserted as separate rows.
        /// </summary>
        public void IntradayOptionsSave(UMAPIUser p_oLoggedUser, List<IntradayOption> options)
        {
            Connection oConn = new Connection();
            Command oCmd = new Command();
            Recordset oReco = new Recordset();
            object recordsAffected = Type.Missing;
            try
            {
                oConn.Open(p_oLoggedUser.ActiveConnection);
                // The delete and all inserts share one transaction, so a failure keeps the earlier
                // options.
                oConn.BeginTrans();
                oCmd.ActiveConnection = oConn;
                oCmd.CommandText = string.Format(@"DELETE FROM DTSACCTRPT_USERPREF WHERE USER_CODE  = N'{0}'", (p_oLoggedUser.Code ?? "").Replace("'", "''"));
                oCmd.Execute(out recordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                for (int i = 0; i < options.Count; i++) {
                    // A null name or value throws at Replace, which rolls back the whole save.
                    oCmd.CommandText = string.Format(@"INSERT INTO DTSACCTRPT_USERPREF(USER_CODE, OPTNAME, OPTVALUE) VALUES (N'{0}', N'{1}', N'{2}')", (p_oLoggedUser.Code ?? "").Replace("'", "''"), options[i].name.Replace("'", "''"), options[i].value.Replace("'", "''"));
                    oCmd.Execute(out recordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                }
                oCmd = null;
                oConn.CommitTrans();
                oConn.Close(); oConn = null;
            }
            catch (Exception e)
            {
                // Rollback runs only when the connection was opened; if Open itself failed there
                // is no transaction to undo.
                if (oConn != null && oConn.State == (int)ObjectStateEnum.adStateOpen)
                {
                    oConn.RollbackTrans();
                    oConn.Close();
                }
                throw e;
            }
        }

        /// <summary>
        /// Sets bit index (0 is the least significant) of the low eight bits of workType to Value
        /// and writes the result back. Bits above the eighth are dropped. For example, 10 (binary
        /// 1010) with index 1 and false becomes 8, and with index 3 and false becomes 2. An index
        /// outside 0–7 throws.
        /// </summary>
        private void m_UpdateWorkType(ref int workType, int index, bool Value)
        {
            BitArray bitArray = new BitArray(8);
            // Splits the value into bits, lowest bit first.
            for (int iPos = 0; iPos < 8; iPos++) {
                bitArray[iPos] = (workType % 2 == 0 ? false : true);
                workType = workType / 2;
            }
            bitArray[index] = Value;
            workType = 0;
            // Rebuilds the value from the highest bit down, doubling each time.
            for (int iPos = 0; iPos < 8; iPos++) {
                workType = (2 * workType);
                workType = workType + (bitArray[7 - iPos] ? 1 : 0);
            }
            return;
        }

        /// <summary>
        /// Runs the format template that writes a PDF of the given intraday entries to
        /// l_strFilePath. An empty element list or any type other than "TRNINTRADAY" throws before
        /// any connection is opened.
        /// </summary>
        public void PublishingPdf(string p_strType, string[] p_listElmnt, string l_strFilePath)
        {
            Connection oConn = new Connection();
            long lFmtWorkNum = 0;
            int lFmtConnect = 0;
            CFFmtRun l_oFmtRun;
            string lTemplateName = "RDC_EDITION";
            string lTemplateWork = "";
            string lFmtWorkError = "";
            string lParams = "";
            string lWhere = "";
            string lFmtWorkTrace = "";
            int lAbort;
            int lWorkType;

            if (p_listElmnt.Length == 0) throw new Exception("Please select at least one element.");
            if (p_strType == "TRNINTRADAY")
            {
                lWhere = " WHERE DTSACCTRPT_ENTRY.IDENTRY IN (";
                for (int i = 0; i < p_listElmnt.Length; i++)
                {
                    long l_lId;
                    // An element that does not parse as a long becomes NULL in the IN list, so it
                    // selects nothing while the other ids still apply.
                    string l_strId = long.TryParse(p_listElmnt[i], out l_lId) ? l_lId.ToString() : "NULL";
                    if (i == 0) lWhere += l_strId; else lWhere = lWhere + "," + l_strId;
                }
                lWhere += ")";
                lTemplateWork = "INT_MOVEMENT_EDITION";
            }
            else throw new Exception("unknown type.");
            
            // Builds the quoted argument line for the template: an empty first argument, "P", the
            // output path, the connection string with its double quotes backslash-escaped, and the
            // WHERE clause.
            lParams = " \"\" \"P\" \"" + l_strFilePath + "\" \"" + DsnFi.Replace("\"", "\\\"") + "\" \"" + lWhere + "\"";

            l_oFmtRun = new CFFmtRun();
            oConn.Open(DsnFi);
            l_oFmtRun.ActiveConnection = oConn;
            // The handle returned here is passed back to FMTDisconnect below.
            lFmtConnect = l_oFmtRun.FMTConnect("DTS");

            lAbort = 10;
            // Starting from 0 and clearing bits 1 and 3 leaves lWorkType at 0.
            lWorkType = 0;
            m_UpdateWorkType(ref lWorkType, 1, false);
            m_UpdateWorkType(ref lWorkType, 3, false);
            // A non-zero return means the job failed.
            lFmtWorkNum = l_oFmtRun.FMTWorkExecute("DTS", lTemplateName, lTemplateWork, lParams, "", false, lAbort, lWorkType);
            if (lFmtWorkNum != 0)
            {
                int lErrorCode;
                l_oFmtRun.FMTGetErrorString(out lFmtWorkError, out lErrorCode);
                if(Debug) Console.WriteLine("PublishingPdf Error [" + lFmtWorkError + "]");
            }
            // The trace is read whether or not the job failed, so it can be included in the error.
            lFmtWorkTrace = l_oFmtRun.FMTReadTraceEx();
            if(Debug) Console.WriteLine("PublishingPdf Trace [" + lFmtWorkTrace + "]");
            // The runner is disconnected and the connection closed before the error is thrown.
            l_oFmtRun.FMTDisconnect(lFmtConnect);
            oConn.Close();
            if (lFmtWorkNum != 0) throw new Exception("PublishingPdf Error[" + lFmtWorkError + "] Trace [" + lFmtWorkTrace + "]");
        }
    }
}

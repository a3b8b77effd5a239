/*
 * Returns one page of history rows, either payments or statements, as Hst objects formatted for
 * the logged-in user. HstList picks a base query by type, turns the optional filter into a WHERE
 * clause, and can first count the matches. It then wraps the query in a ROW_NUMBER window to cut
 * out the requested page, and maps each record into an Hst. Multi-value columns arrive as
 * µ-separated lists and are split into lists, with dates and amounts reformatted in the user's
 * culture. The four static helpers accept only known operators, numbers, sort directions and plain
 * column names before anything from the caller is put into SQL text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using DORTAREN.SERVEROBRLib;
using UMAPILib;
using UmapiEnums = UMAPILib.UmapiEnums;
using ADODB;
using System.Reflection;

namespace LORDENEX
{
    public partial class HST
    {
        /// <summary>
        /// p_itotalRecords is written only when p_oParams.bGetCount is set and the count query
        /// returns a row; otherwise the caller's value is left as it was. Any failure is rethrown
        /// as a plain Exception.
        /// </summary>
        public List<Hst> HstList(string p_sType, UMAPIUser p_oLoggedUser, sqlparamshst p_oParams, ref int p_itotalRecords)
        {
            List<Hst> lstHst = new List<Hst>();
            ADODB.Connection oConex = new ADODB.Connection();
            ADODB.Command oComand = new ADODB.Command();
            ADODB.Recordset oRecordSet = null;
            object oEmpty = Type.Missing;

            // This condition is always present, so every filter below can simply append " AND ..."
            // whatever the order of the filters.
            string sFilter = "SERVICE IS NOT NULL";
            // Only the exact string "PAY" selects the payment query; any other value, null
            // included, uses the statement query.
            string sSQL = (p_sType == "PAY" ? m_strListPay : m_strListStmt);
            try
            {
                CultureInfo cmptLoggedUser = p_oLoggedUser.GetUserLanguageCulture();

                Currency oCurrency = new Currency();
                // Picks one of three numeric codes from the user's Lang, with 1033 for any value
                // other than "0C" or "0A". The currency list it returns later supplies each
                // currency's number of decimals.
                List<Ccy> lstCcy = oCurrency.GetCcyList(p_oLoggedUser.Lang == "0C" ? 1036 : p_oLoggedUser.Lang == "0A" ? 1034 : 1033);

                oConex.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
                // The isolation level is set before Open and BeginTrans so that it governs the
                // transaction the queries run in; Oracle connections keep the provider default.
                if (!p_oLoggedUser.IsOracleConnection())
                    oConex.IsolationLevel = ADODB.IsolationLevelEnum.adXactReadUncommitted;
                oConex.Open(DsnFi, "", "", -1);
                oComand.ActiveConnection = oConex;

                // The transaction is never committed: it is rolled back once reading ends, both on
                // success and in the catch block.
                oConex.BeginTrans();

                //filters
                if (p_oParams.filter != null)
                {
                    // Text filters are embedded as literals, with each single quote doubled so the
                    // value stays inside its quotes.
                    if (p_oParams.filter.searchservice != null)
                        sFilter += string.Format(" AND SERVICE = '{0}'", p_oParams.filter.searchservice.Replace("'", "''"));
                    if (p_oParams.filter.searchentity != null)
                        sFilter += string.Format(" AND CLIENT = '{0}'", p_oParams.filter.searchentity.Replace("'", "''"));
                    if (p_oParams.filter.searchbankname != null)
                        sFilter += string.Format(" AND PARTNERNAME LIKE '%{0}%'", p_oParams.filter.searchbankname.Replace("'", "''"));
                    if (p_oParams.filter.searchaccount != null)
                        sFilter += string.Format(" AND ACCOUNTLIST LIKE '%{0}%'", p_oParams.filter.searchaccount.Replace("'", "''"));
                    if (p_oParams.filter.searchstatus != null)
                        sFilter += string.Format(" AND STATUS_CODE = '{0}'", p_oParams.filter.searchstatus.Replace("'", "''"));
                    // Status dates are converted to UTC before comparison, while the
                    // execution-date filters below use the parsed date as is. Any string not in
                    // yyyy-MM-dd form throws and ends up in the catch block.
                    if (p_oParams.filter.searchdatestatusfrom != null)
                        sFilter += string.Format(" AND STATUS_DATE >= {0}", Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.searchdatestatusfrom, "yyyy-MM-dd", CultureInfo.InvariantCulture).ToUniversalTime(), p_oLoggedUser.Workgroup));
                    // The upper bound is exclusive: a status stamped at or after midnight of the
                    // given day does not match.
                    if (p_oParams.filter.searchdatestatusto != null)
                        sFilter += string.Format(" AND STATUS_DATE < {0}", Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.searchdatestatusto, "yyyy-MM-dd", CultureInfo.InvariantCulture).ToUniversalTime(), p_oLoggedUser.Workgroup));
                    if (p_oParams.filter.searchdateexecfrom != null)
                        sFilter += string.Format(" AND DATEEXEC >= {0}", Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.searchdateexecfrom, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                    if (p_oParams.filter.searchdateexecto != null)
                        sFilter += string.Format(" AND DATEEXEC < {0}", Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.searchdateexecto, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                    // Both the operator and the value must pass their checks; if either is
                    // rejected the condition is dropped silently rather than failing. For example
                    // "1,000" fails, because NumberStyles.Float does not allow group separators,
                    // while "1e3" becomes 1000.
                    if (p_oParams.filter.searchamount1type != null && p_oParams.filter.searchamount1 != null)
                    {
                        string sOperator1 = m_SqlSafeOperator(Convert.ToString(p_oParams.filter.searchamount1type));
                        string sAmount1 = m_SqlSafeNumber(p_oParams.filter.searchamount1);
                        if (sOperator1 != null && sAmount1 != null)
                            sFilter += string.Format(" AND AMOUNT {1} {0}", sAmount1, sOperator1);
                    }
                    // A second amount condition lets two bounds be combined, for example ">= 100"
                    // and "< 500" to form a range.
                    if (p_oParams.filter.searchamount2type != null && p_oParams.filter.searchamount2 != null)
                    {
                        string sOperator2 = m_SqlSafeOperator(Convert.ToString(p_oParams.filter.searchamount2type));
                        string sAmount2 = m_SqlSafeNumber(p_oParams.filter.searchamount2);
                        if (sOperator2 != null && sAmount2 != null)
                            sFilter += string.Format(" AND AMOUNT {1} {0}", sAmount2, sOperator2);
                    }
                    if (p_oParams.filter.searchrefext != null)
                        sFilter += string.Format(" AND REFEXT LIKE '%{0}%'", p_oParams.filter.searchrefext.Replace("'", "''"));
                }

                //get count of results
                if (p_oParams.bGetCount)
                {
                    // Counts over the same base query and filter as the page query, so the total
                    // agrees with the rows being paged.
                    oComand.CommandText = string.Format("SELECT COUNT(*) AS NB FROM ({0}) T WHERE {1}", sSQL, sFilter);
                    oRecordSet = oComand.Execute(out oEmpty, Type.Missing, -1);
                    if (!oRecordSet.EOF)
                        p_itotalRecords = (int)oRecordSet["NB"];
                    oRecordSet.Close();
                    oRecordSet = null;
                }

                //results paged and filtered
                string sOrderBy = "";
                // Any value other than ASC or DESC gives an empty direction, leaving the
                // database's default order.
                string sSortOrder = m_SqlSafeSortOrder(Convert.ToString(p_oParams.sortOrder));
                // Three display names map to stored columns. Any other name is used as the column
                // itself once it passes the character check, and an empty or rejected name sorts
                // by SERVICE, as does a null one.
                switch ((p_oParams.sortedColumn ?? "").ToUpper())
                {
                    case "ACCOUNT":
                        sOrderBy = string.Format("ACCOUNTLIST {0}", sSortOrder);
                        break;
                    case "STATUS":
                        sOrderBy = string.Format("STATUS_CODE {0}", sSortOrder);
                        break;
                    case "DATESTATUS":
                        sOrderBy = string.Format("STATUS_DATE {0}", sSortOrder);
                        break;
                    default:
                        sOrderBy = string.Format("{0} {1}", m_SqlSafeSortColumn(p_oParams.sortedColumn), sSortOrder);
                        break;
                }
                // currentPage is 1-based. With currentPage 3 and pageSize 20, rows 41 to 60 are
                // kept, while page 1 gives rows 1 to pageSize.
                oComand.CommandText = string.Format("SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY {0}) SQLROWNUM, T.* from ({1}) T WHERE {2}) TAB " +
                                                    " WHERE TAB.SQLROWNUM BETWEEN {3} AND {4}",
                                                    sOrderBy,
                                                    sSQL, sFilter,
                                                    (((p_oParams.currentPage - 1) * p_oParams.pageSize) + 1).ToString(),
                                                    (p_oParams.currentPage * p_oParams.pageSize).ToString());

                oRecordSet = oComand.Execute(out oEmpty, Type.Missing, -1);

                while (!oRecordSet.EOF)
                {
                    Hst oHst = new Hst
                    {
                        service = Convert.ToString((object)oRecordSet["SERVICE"] == DBNull.Value ? "" : oRecordSet["SERVICE"].Trim(), CultureInfo.InvariantCulture),
                        partner = Convert.ToString((object)oRecordSet["PARTNER"] == DBNull.Value ? "" : oRecordSet["PARTNER"].Trim(), CultureInfo.InvariantCulture),
                        client = Convert.ToString((object)oRecordSet["CLIENT"] == DBNull.Value ? "" : oRecordSet["CLIENT"].Trim(), CultureInfo.InvariantCulture)
                    };

                    // Missing multi-value columns become null lists, whereas the single-value text
                    // fields below become empty strings.
                    if ((object)oRecordSet["ACCOUNTLIST"] == DBNull.Value)
                        oHst.accountlist = null;
                    else
                    {
                        // Each µ-separated piece becomes one entry as is, with no trimming, so an
                        // empty piece yields an empty string.
                        string[] lstAccount = Convert.ToString(oRecordSet["ACCOUNTLIST"]).Split('µ');
                        oHst.accountlist = new List<string>();
                        for (int i = 0; i < lstAccount.Length; i++)
                        {
                            oHst.accountlist.Add(lstAccount[i]);
                        }
                    }
                    if ((object)oRecordSet["DATEEXECLIST"] == DBNull.Value)
                        oHst.dateexeclist = null;
                    else
                    {
                        string[] lstDateExec = Convert.ToString(oRecordSet["DATEEXECLIST"]).Split('µ');
                        oHst.dateexeclist = new List<string>();
                        for (int i = 0; i < lstDateExec.Length; i++)
                        {
                            // Stored yyyy-MM-dd dates are re-emitted in the user's short-date
                            // pattern; any other stored format throws.
                            oHst.dateexeclist.Add(DateTime.ParseExact(lstDateExec[i], "yyyy-MM-dd", CultureInfo.InvariantCulture).ToString("d", cmptLoggedUser));
                        }
                    }
                    if ((object)oRecordSet["STATUSLIST"] == DBNull.Value)
                        oHst.statuslist = null;
                    else
                    {
                        string[] lstStatus = Convert.ToString(oRecordSet["STATUSLIST"]).Split('µ');
                        oHst.statuslist = new List<Status>();
                        for (int i = 0; i < lstStatus.Length; i++)
                        {
                            // Each status entry is "date~code"; the date is read as yyyy-MM-dd
                            // HH:mm:ss, shifted to the server's local time and shown in the user's
                            // general date-time pattern.
                            string[] specStatus = lstStatus[i].Split('~');
                            Status oStatus = new Status();
                            oStatus.date = DateTime.ParseExact(specStatus[0], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture).ToLocalTime().ToString("G", cmptLoggedUser);
                            oStatus.code = specStatus[1];
                            oHst.statuslist.Add(oStatus);
                        }
                    }
                    if ((object)oRecordSet["AMOUNTLIST"] == DBNull.Value)
                        oHst.amountlist = null;
                    else
                    {
                        string[] lstAmount = Convert.ToString(oRecordSet["AMOUNTLIST"]).Split('µ');
                        oHst.amountlist = new List<Amount>();
                        for (int i = 0; i < lstAmount.Length; i++)
                        {
                            // Each amount entry is "value~currency", value first. For "1234.5"
                            // with a currency that has 2 decimals, the format is N2, giving
                            // "1,234.50" under en-US.
                            string[] specAmounty = lstAmount[i].Split('~');
                            Amount oAmount = new Amount();
                            oAmount.currency = specAmounty[1];
                            oAmount.amount = Convert.ToDecimal(specAmounty[0], CultureInfo.InvariantCulture).ToString(string.Format("N{0}", m_GetCurrencynbDec(lstCcy, oAmount.currency)), cmptLoggedUser);
                            oHst.amountlist.Add(oAmount);
                        }
                    }

                    oHst.nbrem = Convert.ToString((object)oRecordSet["NBREM"] == DBNull.Value ? "" : oRecordSet["NBREM"].ToString());
                    oHst.nbtrn = Convert.ToString((object)oRecordSet["NBTRN"] == DBNull.Value ? "" : oRecordSet["NBTRN"].ToString());
                    // Master users see the full transaction count; everyone else gets the
                    // NBTRNVISIBLE column, or an empty string when it is null.
                    oHst.nbtrnvisible = Convert.ToString(p_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.MASTERUSER ? ((object)oRecordSet["NBTRNVISIBLE"] == DBNull.Value ? "" : oRecordSet["NBTRNVISIBLE"].ToString()) : oHst.nbtrn);
                    oHst.fileid = Convert.ToString((object)oRecordSet["FILE_ID"] == DBNull.Value ? "" : oRecordSet["FILE_ID"].Trim());
                    oHst.reference = Convert.ToString((object)oRecordSet["REFERENCE"] == DBNull.Value ? "" : oRecordSet["REFERENCE"].Trim());
                    oHst.protocol = Convert.ToString((object)oRecordSet["PROTOCOL"] == DBNull.Value ? "" : TRSPRTCOMMON.GetProtocolLib((long)oRecordSet["PROTOCOL"]));
                    oHst.refext = Convert.ToString((object)oRecordSet["REFEXT"] == DBNull.Value ? "" : oRecordSet["REFEXT"].Trim());
                    oHst.bfstatus = Convert.ToString((object)oRecordSet["BFSTATUS"] == DBNull.Value ? "" : oRecordSet["BFSTATUS"].ToString());
                    oHst.bfcontent = oRecordSet["BFCONTENT"];
                    // Only payment rows read BFFMTFAMTYPE; every other type reports "2" without
                    // touching the column.
                    oHst.bffmtfamtype = Convert.ToString(p_sType != "PAY" ? "2" : ((object)oRecordSet["BFFMTFAMTYPE"] == DBNull.Value ? "" : oRecordSet["BFFMTFAMTYPE"].ToString()));
                    oHst.statuserror = Convert.ToString((object)oRecordSet["STATUS_ERROR"] == DBNull.Value ? "" : oRecordSet["STATUS_ERROR"]);

                    lstHst.Add(oHst);
                    oRecordSet.MoveNext();
                }
                oRecordSet.Close();
                oRecordSet = null;
                oComand = null;
                // Rolling back ends the read-only transaction opened above before the connection
                // closes.
                oConex.RollbackTrans();
                oConex.Close();
                oConex = null;
            }
            catch (Exception Ex)
            {
                if (Debug)
                    Console.WriteLine("HstList error : HResult = [" + Ex.HResult + "] ,Message = [" + Ex.Message + "], StackTrace = [" + Ex.StackTrace + "]");
                // The connection is rolled back and closed only if it is still open, so a failure
                // inside Open itself skips cleanup.
                if (oConex != null)
                {
                    if (oConex.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    {
                        oConex.RollbackTrans();
                        oConex.Close();
                    }
                }
                // The new exception carries only the message text, not the original type or stack
                // trace.
                throw new Exception(Ex.Message);
            }
            return lstHst;
        }

        /// <summary>
        /// Trims the input and returns it unchanged only if it is one of the seven comparison
        /// operators listed; anything else, null included, gives null, which drops the amount
        /// condition.
        /// </summary>
        private static string m_SqlSafeOperator(string p_sOperator)
        {
            string sOperator = (p_sOperator ?? "").Trim();
            switch (sOperator)
            {
                case "=":
                case "<>":
                case "!=":
                case "<":
                case "<=":
                case ">":
                case ">=":
                    return sOperator;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Parses with the invariant culture and writes the number back out the same way, so only a
        /// normalised decimal literal reaches the SQL; unparsable input gives null.
        /// </summary>
        private static string m_SqlSafeNumber(object p_oValue)
        {
            decimal dValue;
            if (decimal.TryParse(Convert.ToString(p_oValue, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out dValue))
                return dValue.ToString(CultureInfo.InvariantCulture);
            return null;
        }

        /// <summary>
        /// Comparison is case-insensitive after trimming, so " desc " yields "DESC".
        /// </summary>
        private static string m_SqlSafeSortOrder(string p_sSortOrder)
        {
            string sOrder = (p_sSortOrder ?? "").Trim().ToUpperInvariant();
            return (sOrder == "ASC" || sOrder == "DESC") ? sOrder : "";
        }

        /// <summary>
        /// Accepts only ASCII letters, digits and underscores; "NAME DESC" contains a space and
        /// falls back to SERVICE.
        /// </summary>
        private static string m_SqlSafeSortColumn(string p_sColumn)
        {
            if (string.IsNullOrEmpty(p_sColumn) || !p_sColumn.All(c => (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || c == '_'))
                return "SERVICE";
            return p_sColumn;
        }
    }
}

/*
 * Reads one page of payment or statement history transactions from the database and returns them
 * as display-ready HstTrn objects, optionally also reporting the total matching row count.
 * HstTrnList builds a WHERE clause from the filter, passing amount operators through
 * IsSafeAmountFilter and the sort column through SafeSortColumn. It then runs an optional COUNT
 * query and a ROW_NUMBER paging query over the same inner SQL. Each row is formatted with the
 * user's culture and the currency's decimal count. The connection's transaction is rolled back on
 * success and, if the connection is open, on error.
 */
using ADODB;
using DORTAREN.SERVEROBRLib;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UMAPILib;
using Microsoft.CSharp.RuntimeBinder;
using Binder = Microsoft.CSharp.RuntimeBinder.Binder;

namespace LORDENEX
{
    public partial class HST
    {
        /// <summary>
        /// Get HST Trn List
        /// </summary>
        /// <param name="p_sType">Transaction type, PAY or STMT</param>
        /// <param name="p_oLoggedUser">A logged user instance</param>
        /// <param name="p_oParams">Sorting, paging and filter parameters</param>
        /// <param name="p_itotalRecords">Receives the total number of records when a count is requested</param>
        /// <returns>A list of HSTTrn</returns>
		public List<HstTrn> HstTrnList(string p_sType, UMAPIUser p_oLoggedUser, sqlparamshsttrn p_oParams, ref int p_itotalRecords)
        {
            List<HstTrn> lstHstTrn = new List<HstTrn>();
            ADODB.Connection dbc = new ADODB.Connection();
            ADODB.Command dbcmd = new ADODB.Command();
            ADODB.Recordset rstRecords = null;
            try
            {
                string strWhere = "FILE_ID IS NOT NULL";
                // Any type other than "PAY" selects the statement query.
                string strInnerSQL = p_sType == "PAY" ? m_strListPayTrn : m_strListStmtTrn;

                CultureInfo userCIF = p_oLoggedUser.GetUserLanguageCulture();

                Currency CCY = new Currency();
                // Maps the user's Lang code to a locale identifier for the currency list, either
                // 1036 or 1034, with 1033 as the fallback.
                List<Ccy> ListCcy = CCY.GetCcyList(p_oLoggedUser.Lang == "0C" ? 1036 : (p_oLoggedUser.Lang == "0A" ? 1034 : 1033));
 
                dbc.CursorLocation = CursorLocationEnum.adUseClient;
                // Non-Oracle connections read uncommitted data, so this listing does not wait on
                // rows that other transactions have locked.
                if (!p_oLoggedUser.IsOracleConnection()) dbc.IsolationLevel = IsolationLevelEnum.adXactReadUncommitted;
                dbc.Open(DsnFi);
                dbcmd.ActiveConnection = dbc;
                // Nothing in this method writes, so this transaction is ended by RollbackTrans.
                dbc.BeginTrans();

                // Each condition is appended with AND, which works because strWhere starts with a
                // non-empty base condition.
                if (p_oParams.filter != null)
                {
                    if (p_oParams.filter.searchfileid != null) strWhere += String.Format(" AND FILE_ID = '{0}'", p_oParams.filter.searchfileid.Replace("'", "''"));
                    if (p_oParams.filter.searchhpnum != null) strWhere += String.Format(" AND HPNUM = '{0}'", p_oParams.filter.searchhpnum.Replace("'", "''"));
                    if (p_oParams.filter.searchreference != null) strWhere += String.Format(" AND REFERENCE LIKE '%{0}%'", p_oParams.filter.searchreference.Replace("'", "''"));
                    // ParseExact throws on any text that is not yyyy-MM-dd, and the catch block
                    // turns that into an exception.
                    if (p_oParams.filter.searchdateexecfrom != null) strWhere += String.Format(" AND DATEEXEC >= {0}", Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.searchdateexecfrom, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                    // The upper date bound is exclusive, so "2020-01-31" as the to date excludes
                    // that day.
                    if (p_oParams.filter.searchdateexecto != null) strWhere += String.Format(" AND DATEEXEC < {0}", Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.searchdateexecto, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                    // The original amount text is inserted after IsSafeAmountFilter has checked
                    // that it parses; the operator is inserted untrimmed.
                    if (p_oParams.filter.searchamount1type != null && p_oParams.filter.searchamount1 != null && IsSafeAmountFilter(p_oParams.filter.searchamount1type, p_oParams.filter.searchamount1)) strWhere += String.Format(" AND AMOUNT {1} {0}", p_oParams.filter.searchamount1, p_oParams.filter.searchamount1type);
                    if (p_oParams.filter.searchamount2type != null && p_oParams.filter.searchamount2 != null && IsSafeAmountFilter(p_oParams.filter.searchamount2type, p_oParams.filter.searchamount2)) strWhere += String.Format(" AND AMOUNT {1} {0}", p_oParams.filter.searchamount2, p_oParams.filter.searchamount2type);
                }

                // p_itotalRecords keeps its incoming value when no count is requested or the count
                // query returns no row.
                if (p_oParams.bGetCount)
                {
                    // The count wraps the same inner SQL and WHERE clause as the page query, so
                    // the total matches the rows being paged.
                    dbcmd.CommandText = String.Format("SELECT COUNT(*) AS NB FROM ({0}) T WHERE {1}", strInnerSQL, strWhere);

                    rstRecords = dbcmd.Execute();
                    if (!rstRecords.EOF)
                    {
                        p_itotalRecords = (int)(rstRecords["NB"]);
                    }
                    rstRecords.Close();
                    rstRecords = null;
                }

                string strSortCol = "";
                switch ((p_oParams.sortedColumn ?? "").ToUpper())
                {
                    default:
                        strSortCol = p_oParams.sortedColumn;
                        break;
                }
                // Any sortOrder other than "DESC" (case-insensitive), including null, sorts
                // ascending.
                strSortCol = String.Format("{0} {1}", SafeSortColumn(p_oParams.sortedColumn), String.Equals(Convert.ToString(p_oParams.sortOrder), "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC");

                // ROW_NUMBER is computed after filtering, so the row numbers index only matching
                // rows.
                dbcmd.CommandText = "SELECT * FROM " +
                                        "(SELECT ROW_NUMBER() OVER(ORDER BY " + strSortCol + ") SQLROWNUM, T.* " +
                                            "from (" + strInnerSQL + ") T " +
                                            "WHERE " + strWhere +
                                            ") TAB  WHERE " +
                                            "TAB.SQLROWNUM BETWEEN " + ((p_oParams.currentPage - 1) * p_oParams.pageSize + 1).ToString() + " " +
                                            "AND " + (p_oParams.currentPage * p_oParams.pageSize).ToString();

                rstRecords = dbcmd.Execute();
                while (!rstRecords.EOF)
                {
                    HstTrn _HstTrn = new HstTrn();
                    _HstTrn.fileid = rstRecords["FILE_ID"];
                    _HstTrn.hpnum = rstRecords["HPNUM"];
                    _HstTrn.hpref = DBNull.Value.Equals(rstRecords["HPREF"]) ? "" : rstRecords["HPREF"];
                    _HstTrn.position = rstRecords["POSITION"].ToString();
                    _HstTrn.account = DBNull.Value.Equals(rstRecords["ACCOUNT"]) ? "" : rstRecords["ACCOUNT"];
                    _HstTrn.otheraccount = DBNull.Value.Equals(rstRecords["OTHERACCOUNT"]) ? "" : rstRecords["OTHERACCOUNT"];
                    _HstTrn.currency = DBNull.Value.Equals(rstRecords["CURRENCY"]) ? "" : rstRecords["CURRENCY"];
                    // The format string takes its decimal count from the row's currency; with 2
                    // decimals "N2" renders 1234.5 as "1,234.50" under an en-US culture.
                    _HstTrn.amount = DBNull.Value.Equals(rstRecords["AMOUNT"]) ? "" : ((decimal)rstRecords["AMOUNT"]).ToString(string.Format("N{0}", m_GetCurrencynbDec(ListCcy,_HstTrn.currency)), userCIF);
                    _HstTrn.reference = DBNull.Value.Equals(rstRecords["REFERENCE"]) ? "" : rstRecords["REFERENCE"];
                    _HstTrn.urgent = DBNull.Value.Equals(rstRecords["URGENT"]) ? "" : rstRecords["URGENT"];
                    // "d" gives the culture's short date pattern.
                    _HstTrn.dateexec = DBNull.Value.Equals(rstRecords["DATEEXEC"]) ? "" : ((DateTime)rstRecords["DATEEXEC"]).ToString("d", userCIF);

                    lstHstTrn.Add(_HstTrn);
                    rstRecords.MoveNext();
                }
                rstRecords.Close();
                rstRecords = null;
                dbcmd = null;
                dbc.RollbackTrans();
                dbc.Close();
                dbc = null;
            }
            catch (Exception e)
            {
                if (Debug) Console.WriteLine("HstTrnList error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                if (dbc != null)
                {
                    if (dbc.State == (int)ObjectStateEnum.adStateOpen)
                    {
                        dbc.RollbackTrans();
                        dbc.Close();
                    }
                }
                // Only the message is carried into the new exception.
                throw new Exception(e.Message);
            }
            return lstHstTrn;
        }

        /// <summary>
        /// Returns true only when the trimmed operator is one of the listed comparison operators
        /// and the amount text parses as a decimal with invariant-culture number rules.
        /// </summary>
        private static bool IsSafeAmountFilter(object p_oType, object p_oAmount)
        {
            string[] allowedOperators = { "=", "<", ">", "<=", ">=", "<>", "!=" };
            decimal amount;
            string strType = Convert.ToString(p_oType, CultureInfo.InvariantCulture) ?? "";
            return allowedOperators.Contains(strType.Trim())
                && decimal.TryParse(Convert.ToString(p_oAmount, CultureInfo.InvariantCulture), NumberStyles.Number, CultureInfo.InvariantCulture, out amount);
        }

        private static string SafeSortColumn(string p_sColumn)
        {
            // The pattern accepts a plain or dotted identifier such as "T.AMOUNT"; anything with
            // spaces or other symbols, or null, falls back to FILE_ID.
            if (p_sColumn != null && Regex.IsMatch(p_sColumn, @"^[A-Za-z_][A-Za-z0-9_\.]*$")) return p_sColumn;
            return "FILE_ID";
        }
    }
}

/*
 * Returns one page of remittance history rows, plus an optional total count, from one of two
 * stored SQL queries. The query is picked by type. Optional filters are added to a WHERE clause,
 * and the query is wrapped in ROW_NUMBER paging with a validated sort. Each row's µ-separated list
 * columns become lists, and dates and amounts are formatted in the user's culture, with decimals
 * looked up per currency. The work runs in an ADO transaction that is rolled back, not committed,
 * and any error is rethrown with only its message.
 */
using System;
using System.Data;
using UMAPILib;
using System.Collections.Generic;
using ADODB;
using DORTAREN.SERVEROBRLib;
using System.Globalization;
using System.Text.RegularExpressions;

namespace LORDENEX
{
    public partial class HST
    {
        /// <summary>
        /// p_sType "PAY" selects the payment query and any other value selects the statement query;
        /// p_itotalRecords is written only when a count is requested and a count row comes back,
        /// and an empty list is returned when no row falls in the page.
        /// </summary>
        public List<HstRem> HstRemList(string p_sType, UMAPIUser p_oLoggedUser, sqlparamshstrem p_oParams, ref int p_itotalRecords)
        {
            List<HstRem> liste = new List<HstRem>();

            Connection cAlDbCon = new Connection();
            Command cAlCmd = new Command();
            Recordset rs = null;
            object RecordsAffected = Type.Missing;

            // Starting from a condition on FILE_ID means each optional filter can be appended with
            // a leading AND.
            string searchClause = "FILE_ID IS NOT NULL";
            string rawQuery = p_sType == "PAY" ? m_strListPayRem : m_strListStmtRem;

            try
            {
                CultureInfo userCulture = p_oLoggedUser.GetUserLanguageCulture();

                Currency _oCurrency = new Currency();
                // The currency list is loaded for the locale code picked from the user's language
                // code, and is later used to get each currency's number of decimals.
                List<Ccy> _oCcy = _oCurrency.GetCcyList((p_oLoggedUser.Lang == "0C" ? 1036 : p_oLoggedUser.Lang == "0A" ? 1034 : 1033));
                
                cAlDbCon.CursorLocation = CursorLocationEnum.adUseClient;

                // Dirty reads are allowed only on non-Oracle connections; Oracle keeps its default
                // isolation.
                if (!p_oLoggedUser.IsOracleConnection())
                    cAlDbCon.IsolationLevel = IsolationLevelEnum.adXactReadUncommitted;


				cAlDbCon.Open(DsnFi, "", "", -1);

                cAlCmd.ActiveConnection = cAlDbCon;
                // Nothing is written here, so the transaction is rolled back at the end instead of
                // committed.
                cAlDbCon.BeginTrans();

                if (p_oParams.filter != null)
                {
                    // Single quotes are doubled so the values stay inside their SQL literals;
                    // account and reference match as substrings, the from-date is inclusive and
                    // the to-date exclusive, and a date not in yyyy-MM-dd format throws, which the
                    // catch below rethrows.
                    if (p_oParams.filter.searchfileid != null)
                        searchClause += string.Format(" AND FILE_ID = '{0}'", p_oParams.filter.searchfileid.Replace("'", "''"));
                    if (p_oParams.filter.searchaccount != null)
                        searchClause += string.Format(" AND ACCOUNTLIST LIKE '%{0}%'", p_oParams.filter.searchaccount.Replace("'", "''"));
                    if (p_oParams.filter.searchreference != null)
                        searchClause += string.Format(" AND REFERENCE LIKE '%{0}%'", p_oParams.filter.searchreference.Replace("'", "''"));
                    if (p_oParams.filter.searchdateexecfrom != null)
                        searchClause += string.Format(" AND DATEEXEC >= {0}", Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.searchdateexecfrom, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                    if (p_oParams.filter.searchdateexecto != null)
                        searchClause += string.Format(" AND DATEEXEC < {0}", Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.searchdateexecto, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));

                }

                if (p_oParams.bGetCount)
                {
                    // The count uses the same filter but no paging, so it gives the size of the
                    // whole filtered set.
                    cAlCmd.CommandText = string.Format("SELECT COUNT(*) AS NB FROM ({0}) T WHERE {1}", rawQuery, searchClause);
                    rs = cAlCmd.Execute(out RecordsAffected);
                    if (!rs.EOF)
                        p_itotalRecords = (int)rs["NB"];
                    rs.Close();
                    rs = null;
                }

                // A sort on "ACCOUNT" (any case) maps to ACCOUNTLIST, and any order other than
                // "DESC" becomes ASC.
                string sortColumn = (p_oParams.sortedColumn ?? "").ToUpper();
                string sortOrder = string.Equals(p_oParams.sortOrder, "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
                string sortClause = "";
                switch (sortColumn)
                {
                    case "ACCOUNT":
                        sortClause = string.Format("ACCOUNTLIST {0}", sortOrder);
                        break;
                    default:
                        // Other column names are put into the SQL unchanged only if they contain
                        // nothing but letters, digits, underscores and dots; anything else,
                        // including an empty name, falls back to FILE_ID.
                        if (!Regex.IsMatch(p_oParams.sortedColumn ?? "", @"^[A-Za-z0-9_.]+$"))
                            sortClause = string.Format("FILE_ID {0}", sortOrder);
                        else
                            sortClause = string.Format("{0} {1}", p_oParams.sortedColumn, sortOrder);
                        break;
                }

                // Row numbers are 1-based, so page 3 with pageSize 20 selects rows 41 through 60,
                // and page 1 selects rows 1 through 20.
                cAlCmd.CommandText = string.Format("SELECT * FROM (" +
              "SELECT ROW_NUMBER() OVER(ORDER BY {0}) SQLROWNUM, T.* from (" + rawQuery + ") T WHERE " + searchClause + ") TAB " +
              " WHERE TAB.SQLROWNUM BETWEEN {1} AND {2}",
               sortClause,
               ((p_oParams.currentPage - 1) * p_oParams.pageSize + 1).ToString(),
               (p_oParams.currentPage * p_oParams.pageSize).ToString()
               );

                rs = cAlCmd.Execute(out RecordsAffected);
                while (!rs.EOF)
                {
                    HstRem currentRemDetail = new HstRem()
                    {
                        fileid = rs["FILE_ID"],
                        hpnum = rs["HPNUM"],
                        reference = DBNull.Value.Equals(rs["REFERENCE"]) ? "" : rs["REFERENCE"].Trim()
                    };

                    if (DBNull.Value.Equals(rs["ACCOUNTLIST"]))
                        currentRemDetail.accountlist = null;
                    else
                    {
                        // Each µ-separated part becomes one list entry, unchanged; a null column
                        // leaves the list null, not empty.
                        string[] arAccount = ((string)rs["ACCOUNTLIST"]).Split('µ');
                        currentRemDetail.accountlist = new List<string>();
                        for (int i = 0; i < arAccount.Length; i++)
                        {
                            currentRemDetail.accountlist.Add(arAccount[i]);
                        }
                    }

                    if (DBNull.Value.Equals(rs["DATEEXECLIST"]))
                        currentRemDetail.dateexeclist = null;
                    else
                    {
                        string[] arDateExec = ((string)rs["DATEEXECLIST"]).Split('µ');
                        currentRemDetail.dateexeclist = new List<string>();
                        for (int i = 0; i < arDateExec.Length; i++)
                        {
                            // Stored dates are parsed as yyyy-MM-dd and shown as the user
                            // culture's short date.
                            currentRemDetail.dateexeclist.Add(DateTime.ParseExact(arDateExec[i], "yyyy-MM-dd", CultureInfo.InvariantCulture).ToString("d", userCulture));
                        }
                    }


                    if (DBNull.Value.Equals(rs["AMOUNTLIST"]))
                        currentRemDetail.amountlist = null;
                    else
                    {
                        string[] arAmount = ((string)rs["AMOUNTLIST"]).Split('µ');
                        currentRemDetail.amountlist = new List<Amount>();
                        for (int i = 0; i < arAmount.Length; i++)
                        {
                            // Each entry has the form "value~currency"; for example, "1234.5~USD"
                            // with two decimals for USD becomes "1,234.50" under an en-US culture.
                            string[] arAmountCurrency = arAmount[i].Split('~');
                            Amount tmpAmount = new Amount();
                            tmpAmount.currency = arAmountCurrency[1];
                            tmpAmount.amount = Convert.ToDecimal(arAmountCurrency[0], System.Globalization.CultureInfo.InvariantCulture).ToString($"N{m_GetCurrencynbDec(_oCcy, tmpAmount.currency)}", userCulture);
                            currentRemDetail.amountlist.Add(tmpAmount);
                        }
                    }

                    // A null transaction count becomes an empty string.
                    currentRemDetail.nbtrn = DBNull.Value.Equals(rs["NBTRN"]) ? "" : rs["NBTRN"].ToString();
                    liste.Add(currentRemDetail);

                    rs.MoveNext();
                }

                rs.Close();
                rs = null;

                cAlCmd = null;

                cAlDbCon.RollbackTrans();
                cAlDbCon.Close();
                cAlDbCon = null;
            }
            catch (Exception ex)
            {
                if (Debug) Console.WriteLine("HstRemList error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");

                // Rollback and close happen only when the connection is still open.
                if ((cAlDbCon != null) && (cAlDbCon.State == (int)ObjectStateEnum.adStateOpen))
                {
                    cAlDbCon.RollbackTrans();
                    cAlDbCon.Close();
                }
                // Callers get only the original message; the original exception type and stack
                // trace are lost unless Debug printed them above.
                throw new Exception((ex.Message));
            }

            return liste;
        }
    }
}

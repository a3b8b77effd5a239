/*
 * Builds SQL and XML fragments for paged searches through ADODB commands: it tests codes against
 * fixed lists, rewrites a query into a ROW_NUMBER page window, turns a count query into a
 * pagination XML block, and appends lookup rows to a caller's StringBuilder as XML. The
 * FormatRequest methods read the stored selection clauses of a filter and append each one as an
 * AND condition, running them through m_FormatQuote to double single quotes inside quoted
 * literals. Methods that take a Command overwrite its CommandText and use its existing connection.
 * GetPagination opens its own client-side connection from the DSN only when no command is passed,
 * and closes it afterwards.
 */
using System;
using System.Text;
using ADODB;

namespace DORTAREN
{
    public partial class TOOLS
    {
        /// <summary>
        /// Returns true only for the exact, case-sensitive codes "U", "V" and "W"; lowercase,
        /// padded or null input matches no case and falls through to false.
        /// </summary>
        public bool IsEcomotifDE(string p_strEcoMotif)
        {
            bool b = true;

            switch (p_strEcoMotif)
            {
                case "U":
                case "V":
                case "W":
                    break;
                default:
                    b = false;
                    break;
            }
            return b;
        }

        /// <summary>
        /// Same exact-match test against six two-letter codes; for example "go" or "GO " returns
        /// false.
        /// </summary>
        public bool IsEcomotifNL(string p_strEcoMotif)
        {
            bool b = true;

            switch (p_strEcoMotif)
            {
                case "GO":
                case "TR":
                case "DK":
                case "ER":
                case "OV":
                case "SE":
                    break;
                default:
                    b = false;
                    break;
            }
            return b;
        }

        /// <summary>
        /// Returns true only for the listed two-character strings, so "01" is true while "1" is
        /// false and "10" is false because it is not listed.
        /// </summary>
        public bool IsProductCode(string p_strProductCode)
        {
            bool b = true;

            switch (p_strProductCode)
            {
                case "00":
                case "01":
                case "02":
                case "03":
                case "04":
                case "05":
                case "06":
                case "07":
                case "08":
                case "09":
                case "11":
                case "12":
                case "21":
                case "22":
                case "24":
                case "25":
                case "26":
                case "27":
                case "28":
                case "29":
                case "32":
                case "33":
                case "34":
                case "35":
                case "41":
                case "42":
                case "43":
                case "51":
                case "61":
                case "62":
                case "63":
                case "64":
                case "65":
                case "66":
                case "67":
                case "68":
                case "69":
                case "71":
                case "75":
                case "78":
                case "79":
                case "89":
                case "95":
                case "97":
                    break;
                default:
                    b = false;
                    break;
            }
            return b;
        }

        public string GetSEPAZoneSQLList()
        {
            return "";
        }

        public string GetCountryNameFromCountryCode(string p_strCountryCode)
        {
            return "";
        }

        public string GetNameFromIsoCurrencyCode(string p_strCurrencyCode)
        {
            return "";
        }

        public string GetDeviseCodeFromCountryCode(string p_strCountryCode)
        {
            return "";
        }

        public string FormatISOAmount(string p_strCurrency, double p_dblAmount)
        {
            return "";
        }

        /// <summary>
        /// The country object is created on the first call and kept in m_objCountry for later
        /// calls; the answer comes entirely from its IsInSEPAZone.
        /// </summary>
        public bool IsCountryInSEPAZone(string p_strCountry)
        {
            if (m_objCountry == null)
                m_objCountry = new SERVEROBRLib.Country();
            return m_objCountry.IsInSEPAZone(p_strCountry);
        }

        /// <summary>
        /// Splits the query at its last " ORDER BY " (case-insensitive) so that an earlier ORDER BY
        /// is skipped; the text after it becomes the ROW_NUMBER ordering. Example: "SELECT A FROM T
        /// ORDER BY A" with size "10" and page "2" becomes "SELECT * FROM (SELECT A, ROW_NUMBER()
        /// OVER(order by A) AS ROW_NUM  FROM T) TABPAGE WHERE ROW_NUM &gt;= 11 AND ROW_NUM &lt;= 20
        /// ORDER BY ROW_NUM".
        /// </summary>
        public string LimitSql(string p_strSQL, string p_strPageSize, string p_strPageNum, short p_iTypeDb)
        {
            // The page is cut with LimiteRow; the query's own ORDER BY numbers the rows.
            int l_intOrderBy = p_strSQL.LastIndexOf(" ORDER BY ", StringComparison.OrdinalIgnoreCase);
            // Without a page size or an ORDER BY there is nothing to number rows by, so the query
            // is returned untouched.
            if (string.IsNullOrEmpty(p_strPageSize) || l_intOrderBy < 0)
                return p_strSQL;
            // The offset of 10 skips the " ORDER BY " token itself. The outer ORDER BY ROW_NUM
            // restores the original order, which the derived table does not keep.
            return LimiteRow(p_strSQL.Substring(0, l_intOrderBy), p_strPageSize, p_strPageNum, p_strSQL.Substring(l_intOrderBy + 10), p_iTypeDb) + " ORDER BY ROW_NUM";
        }

        /// <summary>
        /// Ceiling division of the element count by the page size, with a minimum of one page: 25
        /// and 10 give 3, 20 and 10 give 2, and 0 gives 1.
        /// </summary>
        private long m_GetMaxPage(long p_intNumElmt, long p_intPageSize)
        {
            long l;

            if (p_intNumElmt > 0L)
            {
                if ((p_intNumElmt % p_intPageSize) == 0L)
                    l = p_intNumElmt / p_intPageSize;
                else
                    l = checked(p_intNumElmt / p_intPageSize + 1L);
            }
            else
                l = 1L;
            return l;
        }

        /// <summary>
        /// p_strSQL must return one or more rows with a NUMELMNT column. The values are summed, so
        /// a grouped count query still yields a single total. When p_oCmd is supplied, its
        /// CommandText is replaced by the count query.
        /// </summary>
        public string GetPagination(string p_strCurrentPage, string p_strPageSize, string p_strSQL, ref Command p_oCmd, string p_strDsnFi = "")
        {
            StringBuilder l_sbPagination = new StringBuilder("", 4096);

            Recordset l_rstCount;
            long l_intCount, l_intMaxPages;

            Connection l_oObjConnFi = null;
            Command l_oCmd = null;
            Object l_oRecordsAffected, l_oParameters = System.Reflection.Missing.Value;

            if (p_oCmd == null)
            {
                l_oObjConnFi = new Connection();
                l_oCmd = new Command();

                // The cursor location is set before Open so that the connection uses client-side
                // cursors.
                l_oObjConnFi.CursorLocation = CursorLocationEnum.adUseClient;
                l_oObjConnFi.Open(p_strDsnFi, "", "", -1);

                l_oCmd.ActiveConnection = l_oObjConnFi;
                l_oCmd.CommandText = p_strSQL;

                // Missing.Value stands for the optional parameters argument, and -1 leaves the
                // command options unspecified.
                l_rstCount = l_oCmd.Execute(out l_oRecordsAffected, ref l_oParameters, -1);
            }
            else
            {
                p_oCmd.CommandText = p_strSQL;

                l_rstCount = p_oCmd.Execute(out l_oRecordsAffected, ref l_oParameters, -1);
            }

            l_intCount = 0L;
            // The sum is checked, so an overflowing total throws OverflowException instead of
            // wrapping.
            while (!l_rstCount.EOF)
            {
                l_intCount = checked(l_intCount + Microsoft.VisualBasic.CompilerServices.Conversions.ToLong(l_rstCount.Fields["NUMELMNT"].Value));
                l_rstCount.MoveNext();
            }

            l_rstCount.Close();
            l_rstCount = null;

            // Only the connection this method opened is closed here; a caller's command and its
            // connection are left as they were.
            if (p_oCmd == null)
            {
                if (l_oCmd != null)
                    l_oCmd = null;

                if (l_oObjConnFi != null)
                {
                    if (l_oObjConnFi.State == 1)
                        l_oObjConnFi.Close();

                    l_oObjConnFi = null;
                }
            }

            l_sbPagination.Append("<pagination>");
            l_sbPagination.Append("<pagesize>");
            l_sbPagination.Append(p_strPageSize);
            l_sbPagination.Append("</pagesize>");
            l_sbPagination.Append("<numelmt>");
            l_sbPagination.Append(l_intCount.ToString());
            l_sbPagination.Append("</numelmt>");

            // The page size string is converted with the VB conversion rules; for example, a count
            // of 25 with "10" gives maxpages 3.
            l_intMaxPages = m_GetMaxPage(l_intCount, Microsoft.VisualBasic.CompilerServices.Conversions.ToLong(p_strPageSize));
            if (l_intMaxPages == 1L)
            {
                l_sbPagination.Append("<maxpages>1</maxpages>");
            }
            else
            {
                l_sbPagination.Append("<maxpages>");
                l_sbPagination.Append(l_intMaxPages.ToString());
                l_sbPagination.Append("</maxpages>");
            }

            // An empty current page is treated as page 1, and a nextpage of 2 is only emitted when
            // there is more than one page.
            if (string.IsNullOrEmpty(p_strCurrentPage))
            {
                l_sbPagination.Append("<currentpage>1</currentpage>");

                if (l_intMaxPages > 1L)
                    l_sbPagination.Append("<nextpage>2</nextpage>");
            }
            else
            {
                l_sbPagination.Append("<currentpage>");
                l_sbPagination.Append(p_strCurrentPage);
                l_sbPagination.Append("</currentpage>");

                // The previous and next links depend on where the page sits. With 3 pages, page
                // "2" gives prepage 1 and nextpage 3, page "3" gives only prepage 2, and page "1"
                // gives only nextpage 2. The page is not bounded by maxpages, so "5" gives prepage
                // 4 and no nextpage.
                if (l_intMaxPages > 1L)
                {
                    if (Microsoft.VisualBasic.CompilerServices.Conversions.ToLong(p_strCurrentPage) > 1L)
                    {
                        l_sbPagination.Append("<prepage>");
                        l_sbPagination.Append(checked(Microsoft.VisualBasic.CompilerServices.Conversions.ToLong(p_strCurrentPage) - 1L).ToString());
                        l_sbPagination.Append("</prepage>");

                        if (Microsoft.VisualBasic.CompilerServices.Conversions.ToLong(p_strCurrentPage) < l_intMaxPages)
                        {
                            l_sbPagination.Append("<nextpage>");
                            l_sbPagination.Append(checked(Microsoft.VisualBasic.CompilerServices.Conversions.ToLong(p_strCurrentPage) + 1L).ToString());
                            l_sbPagination.Append("</nextpage>");
                        }
                    }
                    else
                        l_sbPagination.Append("<nextpage>2</nextpage>");
                }
            }

            l_sbPagination.Append("</pagination>");

            return l_sbPagination.ToString();
        }

        /// <summary>
        /// To get the sql query with sql server limitation.
        /// </summary>
        /// <returns>Returns the sql query with sql server limitation</returns>
        public string LimiteRow(string p_strSQL, string p_strPageSize, string p_strPageNum, string p_strOrderBy, short p_iTypeDb)
        {
            StringBuilder l_strReqSql = new StringBuilder("", 2048);

            int l_intBegin = 0; int l_intEnd = 0;

            // With a page number the window covers (n-1)*size+1 to n*size, so page 3 of size 20
            // gives rows 41 to 60. Without one, begin stays 0, and since ROW_NUM starts at 1 this
            // returns the first size rows.
            if (!string.IsNullOrEmpty(p_strPageNum))
            {
                l_intBegin = checked((Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(p_strPageNum) - 1) * Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(p_strPageSize) + 1);
                l_intEnd = checked(Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(p_strPageNum) * Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(p_strPageSize));
            }
            else
            {
                l_intEnd = Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(p_strPageSize);
            }

            l_strReqSql.Append("SELECT * FROM (");
            // The ROW_NUM column is inserted just before the first " FROM " (case-insensitive),
            // and p_strOrderBy is placed there verbatim. If there is no " FROM " with surrounding
            // spaces, IndexOf returns -1 and Insert throws ArgumentOutOfRangeException.
            l_strReqSql.Append(p_strSQL.Insert(p_strSQL.IndexOf(" FROM ", StringComparison.OrdinalIgnoreCase), ", ROW_NUMBER() OVER(order by " + p_strOrderBy + ") AS ROW_NUM "));
            // The alias TABPAGE is required because SQL Server needs a name for a derived table.
            l_strReqSql.Append(") TABPAGE WHERE ROW_NUM >= ");
            l_strReqSql.Append(l_intBegin);
            l_strReqSql.Append(" AND ROW_NUM <= ");
            l_strReqSql.Append(l_intEnd);

            return l_strReqSql.ToString();
        }

        /// <summary>
        /// To get the notification list for external search
        /// </summary>
        public void GetLstNotif(ref Command p_oCmd, ref StringBuilder p_strXml, string p_strVpName)
        {
            StringBuilder l_strReq = new StringBuilder("", 512);
            Recordset l_rstNotif;
            Object l_oRecordsAffected, l_oParameters = System.Reflection.Missing.Value;
            // Single quotes in the name are doubled to keep it inside the string literal. A null
            // name appends nothing and gives VPNAME = ''. Only rows with AUTMODW = 1 and
            // OPPOSITION = 0 are listed.
            l_strReq.Append("SELECT ALIASNTF,ALIASLIBELLE FROM LIEN_NTF WHERE VPNAME = '");
            l_strReq.Append(p_strVpName == null ? null : p_strVpName.Replace("'", "''"));
            l_strReq.Append("' AND AUTMODW = 1 AND OPPOSITION = 0");

            p_oCmd.CommandText = l_strReq.ToString();
            l_rstNotif = p_oCmd.Execute(out l_oRecordsAffected, ref l_oParameters, -1);

            // Each row adds a row element with its alias and label wrapped in CDATA to the
            // caller's builder. The recordset is closed after the loop.
            p_strXml.Append("<lstnotif>");
            while (!l_rstNotif.EOF)
            {
                p_strXml.Append("<row><alias><![CDATA[");
                p_strXml.Append(l_rstNotif.Fields["ALIASNTF"].Value.ToString());
                p_strXml.Append("]]></alias><label><![CDATA[");
                p_strXml.Append(l_rstNotif.Fields["ALIASLIBELLE"].Value.ToString());
                p_strXml.Append("]]></label></row>");
                l_rstNotif.MoveNext();
            }
            p_strXml.Append("</lstnotif>");
            l_rstNotif.Close();
            l_rstNotif = null;
        }

        /// <summary>
        /// To get the import template list
        /// </summary>
        public void GetModelImp(ref Command p_oCmd, ref StringBuilder p_strXml, string p_strVpName, string p_strTypeData)
        {
            StringBuilder l_strReq = new StringBuilder("", 512);
            Recordset l_rstImp;
            Object l_oRecordsAffected, l_oParameters = System.Reflection.Missing.Value;
            long l_lTypeData;

            l_strReq.Append("SELECT TEMPLATE_NAME FROM VIR_TEMPLATE WHERE VPNAME='");
            l_strReq.Append(p_strVpName == null ? null : p_strVpName.Replace("'", "''"));
            l_strReq.Append("'");
            l_strReq.Append(" AND AS_IMPORT=1 AND VIR_TYPE=");
            // The type is only embedded once it parses as a long. Any other input writes
            // VIR_TYPE=NULL, an equality that is never true under standard SQL null rules, so no
            // templates are returned.
            l_strReq.Append(long.TryParse(p_strTypeData, out l_lTypeData) ? l_lTypeData.ToString() : "NULL");
            l_strReq.Append(" ORDER BY TEMPLATE_NAME ASC");

            p_oCmd.CommandText = l_strReq.ToString();
            l_rstImp = p_oCmd.Execute(out l_oRecordsAffected, ref l_oParameters, -1);

            // Template names are emitted in ascending order, each wrapped in CDATA inside a row
            // element.
            p_strXml.Append("<lstmodimp>");
            while (!l_rstImp.EOF)
            {
                p_strXml.Append("<row><name><![CDATA[");
                p_strXml.Append(l_rstImp.Fields["TEMPLATE_NAME"].Value.ToString());
                p_strXml.Append("]]></name></row>");
                l_rstImp.MoveNext();
            }
            p_strXml.Append("</lstmodimp>");
            l_rstImp.Close();
            l_rstImp = null;
        }

        /// <summary>
        /// To format the selection.
        /// </summary>
        private void m_FormatQuote(ref string p_strSelection)
        {
            string[] l_strSelSplit = null;
            int l_iSelector;
            bool l_bTreated = true;

            // On suppose qu'il ne peut y avoir que 3 types de clause :
            // 1/ xxxx in ('ABCD','XXXX');
            // 2/ xxxx in (ABCD,XXXX);
            // 3/ xxxx like 'com%';
            p_strSelection = p_strSelection.Trim();
            // For a quoted list the text between the first "(" and the last character is taken,
            // "','" separators are collapsed to commas and the list is split, and then the outer
            // quotes are stripped. Example: "col in ('O'BRIEN','X')" yields O'BRIEN and X, and the
            // loop below turns the clause into "col in ('O''BRIEN','X')".
            if (p_strSelection.Contains("in ('"))
            {
                l_strSelSplit = p_strSelection.Substring(p_strSelection.IndexOf('(') + 1, p_strSelection.Length - p_strSelection.IndexOf('(') - 2).Replace("','", ",").Split(',');
                if (l_strSelSplit.Length >= 1)
                {
                    l_strSelSplit[0] = l_strSelSplit[0].Remove(0, 1);
                    l_strSelSplit[l_strSelSplit.Length - 1] = l_strSelSplit[l_strSelSplit.Length - 1].Remove(l_strSelSplit[l_strSelSplit.Length - 1].Length - 1, 1);
                }
            }
            else if (p_strSelection.Contains("in ("))
                l_strSelSplit = p_strSelection.Substring(p_strSelection.IndexOf('(') + 1, p_strSelection.Length - p_strSelection.IndexOf('(') - 2).Split(',');
            else if (p_strSelection.Contains("like '"))
            {
                // A like clause is split on a marker character; the column part is blanked and the
                // closing quote is removed. Example: "name like 'd'eau%'" gives d'eau%, which
                // becomes 'd''eau%'.
                l_strSelSplit = p_strSelection.Replace("like '", "µ").Split('µ');
                l_strSelSplit[0] = "";
                l_strSelSplit[1] = l_strSelSplit[1].Remove(l_strSelSplit[1].Length - 1, 1);
            }
            else
                l_bTreated = false;

            // Each value is replaced only where it appears wrapped in quotes, and Replace rewrites
            // every such occurrence. Clauses of any other form are left as trimmed.
            if (l_bTreated)
            {
                for (l_iSelector = 0; l_iSelector <= (l_strSelSplit.Length - 1); l_iSelector++)
                {
                    p_strSelection = p_strSelection.Replace("'" + l_strSelSplit[l_iSelector] + "'", "'" + l_strSelSplit[l_iSelector].Replace("'", "''") + "'");
                }
            }
        }

        /// <summary>
        /// To format the request with the selection.
        /// </summary>
        public void FormatRequest(ref Command p_oCmd, int p_iFilterId, ref StringBuilder p_strSqlWhere)
        {
            Recordset l_rstSel = null;
            StringBuilder l_strSqlBody = new StringBuilder("", 256);
            string l_strSelection;
            Object l_oRecordsAffected, l_oParameters = System.Reflection.Missing.Value;

            // A. On extrait les clauses de liste valeurs.
            l_strSqlBody.Append("SELECT SELECTION FROM ELEMENTPAY WHERE IDFILTER = ");
            // The filter id is an int, so it is written straight into the SQL text.
            l_strSqlBody.Append(p_iFilterId);
            p_oCmd.CommandText = l_strSqlBody.ToString();
            l_strSqlBody = null;
            l_rstSel = p_oCmd.Execute(out l_oRecordsAffected, ref l_oParameters, -1);

            // Each stored SELECTION is appended as " AND <clause>", so the caller's builder should
            // already end with a condition.
            while (!l_rstSel.EOF)
            {
                l_strSelection = l_rstSel.Fields["SELECTION"].Value.ToString();
                m_FormatQuote(ref l_strSelection);
                p_strSqlWhere.Append(" AND ");
                p_strSqlWhere.Append(l_strSelection);
                l_rstSel.MoveNext();
            }

            l_rstSel.Close();
            l_rstSel = null;
            l_strSelection = null;
        }

        /// <summary>
        /// To format the request with the selection.
        /// </summary>
        public void FormatRequestWithException(ref Command p_oCmd, int p_iFilterId, ref StringBuilder p_strSqlWhere, ref System.Collections.Hashtable p_oHashExcept)
        {
            Recordset l_rstSel = null;
            StringBuilder l_strSqlBody = new StringBuilder("", 256);
            string l_strSelection;
            string l_strNature;
            Object l_oRecordsAffected, l_oParameters = System.Reflection.Missing.Value;

            // A. On extrait les clauses de liste valeurs.
            l_strSqlBody.Append("SELECT SELECTION,NATURE FROM ELEMENTPAY WHERE IDFILTER = ");
            l_strSqlBody.Append(p_iFilterId);
            p_oCmd.CommandText = l_strSqlBody.ToString();
            l_strSqlBody = null;
            l_rstSel = p_oCmd.Execute(out l_oRecordsAffected, ref l_oParameters, -1);

            while (!l_rstSel.EOF)
            {
                // NATURE chooses how the clause is built for this row.
                l_strNature = l_rstSel.Fields["NATURE"].Value.ToString();
                l_strSelection = l_rstSel.Fields["SELECTION"].Value.ToString();
                // When the hashtable has a template for this NATURE, its "*$*EXCEPT*$*"
                // placeholder is replaced by the raw SELECTION, and m_FormatQuote is not applied.
                // Any other nature is handled exactly as in FormatRequest.
                if (p_oHashExcept.ContainsKey(l_strNature))
                {
                    p_strSqlWhere.Append(" AND ");
                    p_strSqlWhere.Append(p_oHashExcept[l_strNature].ToString().Replace("*$*EXCEPT*$*", l_strSelection));
                }
                else
                {
                    m_FormatQuote(ref l_strSelection);
                    p_strSqlWhere.Append(" AND ");
                    p_strSqlWhere.Append(l_strSelection);
                }
                l_rstSel.MoveNext();
            }

            // The recordset is closed once every row has been appended, which leaves p_oCmd free
            // for the caller to reuse.
            l_rstSel.Close();
            l_rstSel = null;
            l_strSelection = null;
            l_strNature = null;
        }
    }
}

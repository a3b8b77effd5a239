/*
 * Builds and runs a filtered, sorted and paged query over bank statement status messages through
 * ADODB, turning each row into a StatusFile. m_GetFileSQL gives the base select with per-message
 * remittance and transaction counts, restricted by the m_strOriginRights and m_strBankBicRights
 * fragments. StatusFilesList wraps that select as derived table T, appends the request filters,
 * and numbers the rows with ROW_NUMBER over the order from m_GetFileSortedOrder to keep one page.
 * When a total is requested, the same derived table is counted on the same connection before it is
 * closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ADODB;
using UMAPILib;

namespace DTSBANKSTATEMENT
{
    /// <summary>
    /// Provides functions to search the bank statement status messages
    /// </summary>
    public partial class STATUSSTMT
    {
        #region FUNCTIONS
        /// <summary>
        /// Construction function of the sorted order of the search request of the messages of a bank statement
        /// </summary>
        /// <param name="p_sSortedColumn">Sorted column</param>
        /// <param name="p_sSortedOrder">Sorted order</param>
        /// <returns>String of sorted order</returns>
        private static String m_GetFileSortedOrder(String p_sSortedColumn, String p_sSortedOrder)
        {
            // Only ASC or DESC reach the SQL, matched without regard to case: "desc" becomes
            // "DESC", and any other value becomes empty, which leaves the database's default
            // ascending order.
            p_sSortedOrder = String.Equals(p_sSortedOrder, "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" :
                (String.Equals(p_sSortedOrder, "ASC", StringComparison.OrdinalIgnoreCase) ? "ASC" : "");
            // Known grid column keys are compared upper-cased and mapped to query columns, so
            // "bank" and "BANK" give the same order.
            switch (p_sSortedColumn.ToUpper())
            {
                // Within each BIC, messages stay newest first whatever direction was asked for the
                // bank column.
                case "BANK": return String.Format("MESSAGEBIC {0}, CREATIONDATETIME DESC", p_sSortedOrder);
                case "LIBBANK": return String.Format("BANKDESC {0}", p_sSortedOrder);
                case "ORIGIN": return String.Format("VPNAME {0}", p_sSortedOrder);
                case "MSGID": return String.Format("MESSAGEIDENTIFICATION {0}", p_sSortedOrder);
                case "REFERENCE": return String.Format("ORIGINALMESSAGEIDENTIFICATION {0}", p_sSortedOrder);
                case "STATUS": return String.Format("GROUPSTATUS {0}", p_sSortedOrder);
                case "STATUSDATE": return String.Format("CREATIONDATETIME {0}", p_sSortedOrder);
            }
            // An unknown column name is used as given only if it holds just letters, digits and
            // underscores; "IDMES;X" falls back to IDMES.
            if (!Regex.IsMatch(p_sSortedColumn, "^[A-Za-z0-9_]+$")) p_sSortedColumn = "IDMES";
            // The placeholders are swapped on purpose here, so the column comes before the
            // direction.
            return String.Format("{1} {0}", p_sSortedOrder, p_sSortedColumn);
        }

        /// <summary>
        /// Construction function of the search request string of the messages of a bank statement
        /// </summary>
        /// <returns>String of the search request</returns>
        public String m_GetFileSQL()
        {
            // NBREM counts the message's remittances and NBTRN counts transactions reached through
            // those remittances. The rights fragments follow VPNAME and MESSAGEBIC directly, so
            // each must be a complete predicate tail.
            string l_sRequest = String.Format(
                "SELECT IDMES, VPNAME, MESSAGEBIC, ({0} = MESSAGEBIC) AS BANKDESC, " +
                       "MESSAGEIDENTIFICATION, GROUPSTATUS, " +
                       "ORIGINALMESSAGEIDENTIFICATION, CREATIONDATETIME, ORIGINALMESSAGENAMEIDENTIFICAT, " +
                       "ORIGINALNUMBEROFTRANSACTIONS, REASONCODE, " +
                       "ORIGINATORNAME, ORIGINATORID, ADDITIONALINFORMATION, " +
                       "(SELECT COUNT(*) FROM DTSACCTSTATUS_REMITTANCE REM WHERE REM.IDMES = MSG.IDMES) AS NBREM, " +
                       "(SELECT COUNT(*) FROM DTSACCTSTATUS_TRANSACTIONS TRN, DTSACCTSTATUS_REMITTANCE REM WHERE " +
                        "TRN.IDRM = REM.IDRM AND REM.IDMES = MSG.IDMES " +
                       ") AS NBTRN " +
                "FROM DTSACCTSTATUS_MESSAGE MSG " +
                "WHERE VPNAME {1} AND MESSAGEBIC {2}",
                m_strBankDesc, m_strOriginRights, m_strBankBicRights);
            return l_sRequest;
        }

        /// <summary>
        /// Execution request on the files of the bank statements
        /// </summary>
        /// <param name="p_oLoggedUser">Logged User</param>
        /// <param name="p_oParams">Parameters</param>
        /// <param name="p_iCount">Number of files</param>
        /// <returns>List of bank statement messages</returns>
        public List<StatusFile> StatusFilesList(UMAPIUser p_oLoggedUser, sqlparamsfile p_oParams, ref int p_iCount)
        {
            List<StatusFile> l_oFiles = new List<StatusFile>();
            ADODB.Connection l_oConnection = new ADODB.Connection();
            ADODB.Command l_oCommand = new ADODB.Command();
            ADODB.Recordset l_oRecordset = new ADODB.Recordset();
            //Request's parameters
            try
            {
                //Filters
                string l_sRequestFilters = "";
                // Each non-null filter appends its own AND clause, with single quotes doubled so
                // the value stays inside the N'' literal; an empty string still adds the clause.
                if (p_oParams.filter.origin != null) l_sRequestFilters += String.Format(" AND VPNAME = N'{0}'", p_oParams.filter.origin.Replace("'", "''"));
                if (p_oParams.filter.banks != null) l_sRequestFilters += String.Format(" AND MESSAGEBIC IN ({0})",
                    String.Join(",", p_oParams.filter.banks.Select(b => String.Format("N'{0}'", b.Replace("'", "''"))).ToArray()));
                if (p_oParams.filter.libbank != null) l_sRequestFilters += String.Format(" AND BANKDESC LIKE N'%{0}%'", p_oParams.filter.libbank.Replace("'", "''"));
                if (p_oParams.filter.status != null) l_sRequestFilters += String.Format(" AND GROUPSTATUS = N'{0}'", p_oParams.filter.status.Replace("'", "''"));
                if (p_oParams.filter.reference != null) l_sRequestFilters += String.Format(" AND ORIGINALMESSAGEIDENTIFICATION LIKE N'%{0}%'", p_oParams.filter.reference.Replace("'", "''"));
                if (p_oParams.filter.statusorigin != null) l_sRequestFilters += String.Format(" AND (ORIGINATORNAME LIKE N'%{0}%' OR ORIGINATORID LIKE N'%{0}%')", p_oParams.filter.statusorigin.Replace("'", "''"));
                // With laststatus "1", only messages whose creation date equals the latest date
                // for their BIC are kept; several messages sharing that latest date are all kept.
                if (p_oParams.filter.laststatus == "1")
                {
                    l_sRequestFilters += String.Format(
                        " AND EXISTS (" +
                           "SELECT 1 FROM (" +
                               "SELECT MESSAGEBIC AS LAST_BIC, MAX(CREATIONDATETIME) AS LAST_DATE FROM DTSACCTSTATUS_MESSAGE GROUP BY MESSAGEBIC" +
                           ") MSG2 WHERE MESSAGEBIC = LAST_BIC AND CREATIONDATETIME = LAST_DATE" +
                        ")");
                }
                // Dates must be in yyyy-MM-dd form, or ParseExact throws and the catch below
                // rethrows it. The lower bound is inclusive and the upper bound exclusive, so a
                // single day needs the next day as "to".
                if (p_oParams.filter.statusdatefrom != null) l_sRequestFilters += String.Format(" AND CREATIONDATETIME >= {0}",
                    Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.statusdatefrom, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                if (p_oParams.filter.statusdateto != null) l_sRequestFilters += String.Format(" AND CREATIONDATETIME < {0}",
                    Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.statusdateto, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                // The connection is opened only once every filter has been built, so a bad date
                // never opens it.
                l_oConnection.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
                l_oCommand.ActiveConnection = l_oConnection;
                // Wrapping the base select as T lets the filters and the ordering use its computed
                // columns such as BANKDESC, and the IDMES IS NOT NULL condition lets every filter
                // start with AND.
                string l_sRequestContent = String.Format("({0}) T WHERE IDMES IS NOT NULL {1}", m_GetFileSQL(), l_sRequestFilters);
                // Pages count from 1: page 3 with a size of 20 keeps row numbers 41 to 60.
                l_oCommand.CommandText = String.Format(
                    "SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY {0}) SQLROWNUM, T.* FROM {1}) TAB WHERE TAB.SQLROWNUM BETWEEN {2} AND {3}",
                    m_GetFileSortedOrder(p_oParams.sortedColumn, p_oParams.sortOrder),
                    l_sRequestContent,
                    (p_oParams.currentPage - 1) * p_oParams.pageSize + 1, p_oParams.currentPage * p_oParams.pageSize);
                l_oRecordset = l_oCommand.Execute(out object l_oReturn, Type.Missing, (Int32)ExecuteOptionEnum.adOptionUnspecified);
                while (!l_oRecordset.EOF)
                {
                    StatusFile l_oFile = new StatusFile();
                    // Each row is filled using the logged user's language culture.
                    m_FillStatusFile(l_oFile, l_oRecordset, p_oLoggedUser.GetUserLanguageCulture());
                    l_oFiles.Add(l_oFile);
                    l_oRecordset.MoveNext();
                }
                l_oRecordset.Close();
                l_oCommand = null;
                // The count runs on the unpaged filtered table, giving the total across all pages;
                // p_iCount keeps its incoming value when no count is requested.
                if (p_oParams.bGetCount)
                {
                    ADODB.Command l_oCountCommand = new ADODB.Command();
                    l_oCountCommand.ActiveConnection = l_oConnection;
                    l_oCountCommand.CommandText = String.Format("SELECT COUNT(*) FROM {0}", l_sRequestContent);
                    l_oRecordset = l_oCountCommand.Execute(out l_oReturn, Type.Missing, (Int32)ExecuteOptionEnum.adOptionUnspecified);
                    if (!l_oRecordset.EOF) p_iCount = (int)l_oRecordset.Fields[0].Value;
                }
                l_oConnection.Close();
                l_oConnection = null;
            }
            catch (Exception e)
            {
                // A failure closes the connection only if it is still open, then passes the
                // exception on to the caller.
                if (l_oConnection != null && l_oConnection.State == Convert.ToInt32(ObjectStateEnum.adStateOpen)) l_oConnection.Close();
                throw e;
            }
            return l_oFiles;
        }
        #endregion
    }
}

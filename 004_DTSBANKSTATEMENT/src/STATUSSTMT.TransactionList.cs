/*
 * Builds paged, filtered SQL over joined transaction, remittance and message tables through ADO,
 * and stores and loads per-user option rows. StatusTransactionsList turns each non-null field of a
 * sqlfiltertransaction into an AND clause. It appends those clauses to the base join from
 * m_GetTransactionSQL, numbers the rows with ROW_NUMBER ordered by m_GetTransactionSortedOrder,
 * and maps each row of the requested page through m_FillStatusTransaction. Numbers and comparison
 * operators pass through m_GetSqlNumber and m_GetSqlOperator before being written into SQL text.
 * The base query splices in the instance fields m_strBankDesc, m_strOriginRights and
 * m_strBankBicRights, so they must already hold SQL fragments when a list is requested.
 * StatusOptionsSave replaces all of a user's option rows inside one transaction, and
 * StatusOptionsGet reads them back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ADODB;
using UMAPILib;
using System.Web.Hosting;
using System.Globalization;

namespace DTSBANKSTATEMENT
{
    public partial class STATUSSTMT
    {
        #region Private data members
        /// <summary>
        /// Maps a UI column key (case-insensitive) to an ORDER BY clause for the ROW_NUMBER window.
        /// p_sSortedColumn must not be null, because ToUpper is called on it. For example ("bank",
        /// "desc") gives "MESSAGEBIC DESC, CREATIONDATETIME DESC".
        /// </summary>
        private static string m_GetTransactionSortedOrder(string p_sSortedColumn, string p_sSortedOrder)
        {
            // Any order other than DESC, after trimming and ignoring case, becomes ASC, including
            // null and empty input.
            p_sSortedOrder = p_sSortedOrder != null && p_sSortedOrder.Trim().ToUpper() == "DESC" ? "DESC" : "ASC";
            switch (p_sSortedColumn.ToUpper())
            {
                // Bank sorting adds a second key, newest first, which does not follow the
                // requested direction, so rows from the same bank stay in date order.
                case "BANK":
                    return string.Format("MESSAGEBIC {0}, CREATIONDATETIME DESC", p_sSortedOrder);
                case "LIBBANK":
                    return string.Format("BANKDESC {0}", p_sSortedOrder);
                case "ORIGIN":
                    return string.Format("VPNAME {0}", p_sSortedOrder);
                case "TRNID":
                    return string.Format("TRNID {0}", p_sSortedOrder);
                case "ACCOUNT":
                    return string.Format("ACCOUNT {0}", p_sSortedOrder);
                case "ACCOUNTOWNER":
                    return string.Format("ACCOUNTOWNER {0}", p_sSortedOrder);
                case "STATUS":
                    return string.Format("TRANSACTIONSTATUS {0}", p_sSortedOrder);
                case "STATUSDATE":
                    return string.Format("CREATIONDATETIME {0}", p_sSortedOrder);
                case "EXECDATE":
                    return string.Format("EXECDATE {0}", p_sSortedOrder);
                case "AMOUNT":
                    return string.Format("ORIGINALTRNINSTRUCTEDAMOUNT {0}", p_sSortedOrder);
                default:
                    // An unknown key is used as a column name after removing every character that
                    // is not a letter, digit, underscore or dot. For example "T.EXECDATE; --"
                    // becomes "T.EXECDATE", which is then followed by the order.
                    return string.Format("{1} {0}", p_sSortedOrder, new string(p_sSortedColumn.Where(ch => char.IsLetterOrDigit(ch) || ch == '_' || ch == '.').ToArray()));
            }
        }
        /// <summary>
        /// Turns user text into a SQL numeric literal using invariant culture. A leading sign, one
        /// decimal point and surrounding spaces are accepted, so " -3.50 " gives "-3.50". Thousands
        /// separators, exponents or null make parsing fail, and the method returns "NULL". In
        /// standard SQL a comparison against NULL is not true for any row.
        /// </summary>
        private static string m_GetSqlNumber(string p_sValue)
        {
            decimal dValue;
            if (decimal.TryParse(p_sValue, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture, out dValue))
                return dValue.ToString(CultureInfo.InvariantCulture);
            return "NULL";
        }
        /// <summary>
        /// Allows only the listed comparison operators, after trimming. For example "&lt;= " gives
        /// "&lt;=", while "LIKE" or any other text falls back to "=". A null operator would throw
        /// on Trim, so callers check for null first.
        /// </summary>
        private static string m_GetSqlOperator(string p_sOperator)
        {
            switch (p_sOperator.Trim())
            {
                case "=":
                case "<":
                case ">":
                case "<=":
                case ">=":
                case "<>":
                case "!=":
                    return p_sOperator.Trim();
                default:
                    return "=";
            }
        }
        /// <summary>
        /// Returns the unpaged, unfiltered base SELECT. Callers wrap it as derived table T so that
        /// its computed aliases can be used in WHERE and ORDER BY.
        /// </summary>
        public string m_GetTransactionSQL(bool p_bOracle)
        {
            // Drops the first four characters of the IBAN, using the dialect's substring and
            // length functions. For example "FR76ABC" (length 7) gives SUBSTR from position 5 for
            // 3 characters, which is "ABC".
            string strIBAN = p_bOracle ? "SUBSTR(REM.IBAN, 5, LENGTH(REM.IBAN) - 4)" : "SUBSTRING(REM.IBAN, 5, LEN(REM.IBAN) - 4)";
            // Inner-joins transactions to remittances to messages. TRNID uses the end-to-end id
            // unless it is null or empty, and otherwise uses the instruction id. EXECDATE prefers
            // the execution date and falls back to the collection date. The three instance fields
            // complete the BANKDESC expression and the VPNAME and MESSAGEBIC conditions.
            string sql = string.Format("SELECT TRN.*, MSG.IDMES, MSG.VPNAME, MSG.MESSAGEBIC, ({0} = MESSAGEBIC) AS BANKDESC, CASE WHEN ORIGINALENDTOENDID IS NULL OR ORIGINALENDTOENDID = '' THEN ORIGINALINSTRUCTIONID ELSE ORIGINALENDTOENDID END AS TRNID, REM.ORIGINALPAYMENTINFORMATIONIDEN, " + strIBAN + " AS ACCOUNT, REM.ACCOUNTCURRENCY, REM.ACCOUNTOWNER, MSG.CREATIONDATETIME, CASE WHEN ORIGINALTRNREQEXECUTIONDATE IS NULL THEN ORIGINALTRNREQCOLLECTIONDATE ELSE ORIGINALTRNREQEXECUTIONDATE END AS EXECDATE, REM.PAYMENTCURRENCY, REM.ORIGINALCONTROLSUM, REM.ORIGINALNUMBEROFTRANSACTIONS, REM.ULTIMATE FROM DTSACCTSTATUS_TRANSACTIONS TRN, DTSACCTSTATUS_REMITTANCE REM, DTSACCTSTATUS_MESSAGE MSG WHERE TRN.IDRM = REM.IDRM AND REM.IDMES = MSG.IDMES AND VPNAME {1} AND MESSAGEBIC {2}", m_strBankDesc, m_strOriginRights, m_strBankBicRights);
            return sql;
        }
        #endregion
        #region Public methods
        #region Transactions
        private static string _NULL_ = "#NULL#";
        public class sqlfilterfile
        {
            public string origin = null;
            public List<string> banks = null;
            public string libbank = null;
            public string status = null;
            public string reference = null;
            public string statusdatefrom = null;
            public string statusdateto = null;
            public string statusorigin = null;
            public string laststatus = null;
       }
        public class sqlparamsfile
        {
            public string sortedColumn;
            public string sortOrder;
            public int pageSize;
            public int currentPage;
            public sqlfilterfile filter;
            public bool bGetCount;
        }
        public class StatusFile
        {
            public string idmes;
            public string origin;
            public string bank;
            public string libbank;
            public string msgid;
            public string status;
            public string reference;
            public string statusdate;
            public string reffile;
            public int refnbtrn;
            public string statusreasoncode;
            public string statusorigin;
            public string statusinfos;
            public int nbrem;
            public int nbtrn;
        }

        public class sqlfilterremittance
        {
            public string idmes = null;
            public string origin = null;
            public List<string> banks = null;
            public string libbank = null;
            public string account = null;
            public string status = null;
            public string remid = null;
            public string amount1type = null;
            public string amount1 = null;
            public string amount2type = null;
            public string amount2 = null;
            public string statusdatefrom = null;
            public string statusdateto = null;
            public string execdatefrom = null;
            public string execdateto = null;
            public string idultimate = null;
            public string accountowner = null;
            public string statusorigin = null;
            public string statusinfos = null;
            public string laststatus = null;
        }
        public class sqlparamsremittance
        {
            public string sortedColumn;
            public string sortOrder;
            public int pageSize;
            public int currentPage;
            public sqlfilterremittance filter;
            public bool bGetCount;
        }
        public class RemStatus
        {
            public string status;
            public string nbtrn;
            public string amount;
        }
        public class StatusRemittance
        {
            public string idrem;
            public string origin;
            public string bank;
            public string libbank;
            public string remid;
            public string account;
            public string accountowner;
            public string status;
            public string statusdate;
            public string execdate;
            public string amount;
            public int idnbtrn;
            public List<RemStatus> idstatus;
            public string idultimate;
            public string statusreasoncode;
            public string statusorigin;
            public string statusinfos;
            public int nbtrn;
        }

        /// <summary>
        /// Criteria for StatusTransactionsList, where each non-null field adds one AND condition
        /// and null leaves it out. Origin, bank and status match exactly. idmes and idrem must be
        /// numeric. Date fields use yyyy-MM-dd. Each amount condition needs both its type and its
        /// value. All other text fields are contains-matches.
        /// </summary>
        public class sqlfiltertransaction
        {
            public string idmes = null;
            public string idrem = null;
            public string origin = null;
            public string bank = null;
            public string libbank = null;
            public string account = null;
            public string status = null;
            public string remid = null;
            public string trnid = null;
            public string description = null;
            public string amount1type = null;
            public string amount1 = null;
            public string amount2type = null;
            public string amount2 = null;
            public string statusdatefrom = null;
            public string statusdateto = null;
            public string execdatefrom = null;
            public string execdateto = null;
            public string accsrvref = null;
            public string credschid = null;
            public string mdteid = null;
            public string statusid = null;
            public string origcredschid = null;
            public string origmdteid = null;
            public string ultdebname = null;
            public string debname = null;
            public string debiban = null;
            public string debagid = null;
            public string ultcredname = null;
            public string credname = null;
            public string crediban = null;
            public string credagid = null;
            public string statusorigin = null;
        }
        /// <summary>
        /// currentPage is 1-based and pageSize is the number of rows per page. bGetCount asks for a
        /// second query that returns the total filtered row count.
        /// </summary>
        public class sqlparamstransaction
        {
            public string sortedColumn;
            public string sortOrder;
            public int pageSize;
            public int currentPage;
            public sqlfiltertransaction filter;
            public bool bGetCount;
        }
        public class OtherInfos
        {
            public string accsrvref;
            public string credschid;
            public string instrprio;
            public string seqtyp;
            public string catpurp;
            public string paymeth;
            public string mdteid;
            public string mdtedatsign;
            public string mdtefircolldat;
            public string mdtefincolldat;
            public string mdtefreq;
            public string mdteamendind;
            public string origmdteid;
            public string origcredschid;
            public string origcredagid;
            public string origdebname;
            public string origdebiban;
            public string origdebagid;
            public string origfincolldat;
            public string origfreq;
            public string ultdebname;
            public string debname;
            public string debiban;
            public string debagid;
            public string ultcredname;
            public string credname;
            public string crediban;
            public string credagid;
        }
        /// <summary>
        /// One row of the transaction list, filled from the current recordset row by
        /// m_FillStatusTransaction in StatusTransactionsList.
        /// </summary>
        public class StatusTransaction
        {
            public string idtrn;
            public string origin;
            public string bank;
            public string libbank;
            public string trnid;
            public string remid;
            public string description;
            public string account;
            public string accountowner;
            public string status;
            public string statusdate;
            public string execdate;
            public string amount;
            public string idendid;
            public string idinstrid;
            public string iduetr;
            public string statusreasoncode;
            public string statusorigin;
            public string statusinfos;
            public string statusid;
            public string amountequiv;
            public string amountcurrtrn;
            public OtherInfos otherinfos;
        }
        /// <summary>
        /// Returns one sorted page of transactions matching p_oParams.filter. p_oParams.filter must
        /// not be null, because every field is read from it. p_iCount is written only when
        /// bGetCount is set and the count query returns a row; otherwise it keeps the caller's
        /// value.
        /// </summary>
        public List<StatusTransaction> StatusTransactionsList(UMAPIUser p_oLoggedUser, sqlparamstransaction p_oParams, ref int p_iCount)
        {
            List<StatusTransaction> transactionsList = new List<StatusTransaction>();
            var cReaderConnection = (Connection)new Connection();
            var cReaderCommand = (Command)new Command();
            var cRecordSet = (Recordset)new Recordset();
            try
            {
                DORTAREN.SERVEROBRLib.Currency oCurrency = new DORTAREN.SERVEROBRLib.Currency();
                // Chooses the currency-list language from the user's language code: "0C" gives
                // 1036, "0A" gives 1034, and any other code gives 1033.
                List<DORTAREN.SERVEROBRLib.Ccy> ccysList = oCurrency.GetCcyList(p_oLoggedUser.Lang == "0C" ? 1036: p_oLoggedUser.Lang == "0A" ? 1034: 1033);
                string extensions = "";
                // Quotes are removed before numeric parsing. Text that is still not a number
                // becomes NULL, and the page comes back empty instead of failing.
                if (p_oParams.filter.idmes != null)
                    extensions += string.Format(" AND IDMES = {0}", m_GetSqlNumber(p_oParams.filter.idmes.Replace("'", "")));
                if (p_oParams.filter.idrem != null)
                    extensions += string.Format(" AND IDRM = {0}", m_GetSqlNumber(p_oParams.filter.idrem.Replace("'", "")));
                // Exact match. Single quotes are doubled so the value stays inside the N'...'
                // Unicode literal.
                if (p_oParams.filter.origin != null)
                    extensions += string.Format(" AND VPNAME = N'{0}'", p_oParams.filter.origin.Replace("'", "''"));
                if (p_oParams.filter.bank != null)
                    extensions += string.Format(" AND MESSAGEBIC = N'{0}'", p_oParams.filter.bank.Replace("'", "''"));
                // Percent signs on both sides make this a contains-match, not an exact match.
                if (p_oParams.filter.libbank != null)
                    extensions += string.Format(" AND BANKDESC LIKE N'%{0}%'", p_oParams.filter.libbank.Replace("'", "''"));
                if (p_oParams.filter.account != null)
                    extensions += string.Format(" AND ACCOUNT LIKE N'%{0}%'", p_oParams.filter.account.Replace("'", "''"));
                if (p_oParams.filter.remid != null)
                    extensions += string.Format(" AND ORIGINALPAYMENTINFORMATIONIDEN LIKE N'%{0}%'", p_oParams.filter.remid.Replace("'", "''"));
                if (p_oParams.filter.trnid != null)
                    extensions += string.Format(" AND TRNID LIKE N'%{0}%'", p_oParams.filter.trnid.Replace("'", "''"));
                // The description matches when either the unstructured or the structured
                // remittance information contains the text.
                if (p_oParams.filter.description != null)
                    extensions += string.Format(" AND (REMITTANCEINFORMATIONUNSTRUCTU LIKE N'%{0}%' OR REMITTANCEINFORMATIONSTRUCTURE LIKE N'%{0}%')", p_oParams.filter.description.Replace("'", "''"));
                if (p_oParams.filter.status != null)
                    extensions += string.Format(" AND TRANSACTIONSTATUS = N'{0}'", p_oParams.filter.status.Replace("'", "''"));
                // The two amount conditions combine with AND, so they can express a range. For
                // example ">=" with 100 and "<" with 500 give "ORIGINALTRNINSTRUCTEDAMOUNT >= 100
                // AND ORIGINALTRNINSTRUCTEDAMOUNT < 500".
                if (p_oParams.filter.amount1type != null && p_oParams.filter.amount1 != null)
                    extensions += string.Format(" AND ORIGINALTRNINSTRUCTEDAMOUNT {1} {0}", m_GetSqlNumber(p_oParams.filter.amount1), m_GetSqlOperator(p_oParams.filter.amount1type));
                if (p_oParams.filter.amount2type != null && p_oParams.filter.amount2 != null)
                    extensions += string.Format(" AND ORIGINALTRNINSTRUCTEDAMOUNT {1} {0}", m_GetSqlNumber(p_oParams.filter.amount2), m_GetSqlOperator(p_oParams.filter.amount2type));
                // Dates must be exactly yyyy-MM-dd, or ParseExact throws FormatException before
                // any connection opens. The from-bound is inclusive.
                if (p_oParams.filter.statusdatefrom != null)
                    extensions += string.Format(" AND CREATIONDATETIME >= {0}", Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.statusdatefrom, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                // The to-bound is exclusive, using < against the converted date.
                if (p_oParams.filter.statusdateto != null)
                    extensions += string.Format(" AND CREATIONDATETIME < {0}", Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.statusdateto, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                if (p_oParams.filter.execdatefrom != null)
                    extensions += string.Format(" AND EXECDATE >= {0}", Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.execdatefrom, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                if (p_oParams.filter.execdateto != null)
                    extensions += string.Format(" AND EXECDATE < {0}", Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.execdateto, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                if (p_oParams.filter.accsrvref != null)
                    extensions += string.Format(" AND ACCOUNTSERVICERREFERENCE LIKE N'%{0}%'", p_oParams.filter.accsrvref.Replace("'", "''"));
                if (p_oParams.filter.credschid != null)
                    extensions += string.Format(" AND CREDITORSCHEMEIDENTIFICATION LIKE N'%{0}%'", p_oParams.filter.credschid.Replace("'", "''"));
                if (p_oParams.filter.mdteid != null)
                    extensions += string.Format(" AND MANDATEIDENTIFICATION LIKE N'%{0}%'", p_oParams.filter.mdteid.Replace("'", "''"));
                if (p_oParams.filter.statusid != null)
                    extensions += string.Format(" AND STATUSIDENTIFICATION LIKE N'%{0}%'", p_oParams.filter.statusid.Replace("'", "''"));
                if (p_oParams.filter.origcredschid != null)
                    extensions += string.Format(" AND ORIGINALCREDITORSCHEMEIDENTIFI LIKE N'%{0}%'", p_oParams.filter.origcredschid.Replace("'", "''"));
                if (p_oParams.filter.origmdteid != null)
                    extensions += string.Format(" AND ORIGINALMANDATEIDENTIFICATION LIKE N'%{0}%'", p_oParams.filter.origmdteid.Replace("'", "''"));
                if (p_oParams.filter.ultdebname != null)
                    extensions += string.Format(" AND ULTIMATEDEBTORNAME LIKE N'%{0}%'", p_oParams.filter.ultdebname.Replace("'", "''"));
                if (p_oParams.filter.debname != null)
                    extensions += string.Format(" AND DEBTORNAME LIKE N'%{0}%'", p_oParams.filter.debname.Replace("'", "''"));
                if (p_oParams.filter.debiban != null)
                    extensions += string.Format(" AND DEBTORIBAN LIKE N'%{0}%'", p_oParams.filter.debiban.Replace("'", "''"));
                if (p_oParams.filter.debagid != null)
                    extensions += string.Format(" AND DEBTORAGENTBIC LIKE N'%{0}%'", p_oParams.filter.debagid.Replace("'", "''"));
                if (p_oParams.filter.ultcredname != null)
                    extensions += string.Format(" AND ULTIMATECREDITORNAME LIKE N'%{0}%'", p_oParams.filter.ultcredname.Replace("'", "''"));
                if (p_oParams.filter.credname != null)
                    extensions += string.Format(" AND CREDITORNAME LIKE N'%{0}%'", p_oParams.filter.credname.Replace("'", "''"));
                if (p_oParams.filter.crediban != null)
                    extensions += string.Format(" AND CREDITORIBAN LIKE N'%{0}%'", p_oParams.filter.crediban.Replace("'", "''"));
                if (p_oParams.filter.credagid != null)
                    extensions += string.Format(" AND CREDITORAGENTBIC LIKE N'%{0}%'", p_oParams.filter.credagid.Replace("'", "''"));
                // The status origin matches when either the originator name or the originator id
                // contains the text.
                if (p_oParams.filter.statusorigin != null)
                    extensions += string.Format(" AND (ORIGINATORNAME LIKE N'%{0}%' OR ORIGINATORID LIKE N'%{0}%')", p_oParams.filter.statusorigin.Replace("'", "''"));
                // The connection opens only after every filter clause has been built, so bad
                // filter input fails before any database work starts.
                cReaderConnection.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
                cReaderCommand.ActiveConnection = cReaderConnection;
                // The constant condition IDRM IS NOT NULL lets every extension begin with " AND".
                // Wrapping the base query as T lets the filters refer to computed aliases such as
                // ACCOUNT, TRNID and EXECDATE.
                string fromasquery = string.Format("({0}) T WHERE IDRM IS NOT NULL {1}", m_GetTransactionSQL(((BaseObject)p_oLoggedUser).IsOracleConnection()), extensions);
                // Rows are numbered in sort order and one window is kept. For example page 3 with
                // size 20 keeps SQLROWNUM 41 to 60. If currentPage is below 1, the range ends at
                // zero or below and no rows are returned.
                cReaderCommand.CommandText = string.Format("SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY {0}) SQLROWNUM, T.* FROM {1}) TAB WHERE TAB.SQLROWNUM BETWEEN {2} AND {3}", m_GetTransactionSortedOrder(p_oParams.sortedColumn, p_oParams.sortOrder), fromasquery, (p_oParams.currentPage - 1) * p_oParams.pageSize + 1, p_oParams.currentPage * p_oParams.pageSize);
                cRecordSet = cReaderCommand.Execute(out _, Type.Missing, -1);
                while (!cRecordSet.EOF)
                {
                    StatusTransaction oTransaction = new StatusTransaction();
                    // Each row is mapped with the user's culture and the currency list loaded
                    // above.
                    m_FillStatusTransaction(oTransaction, cRecordSet, p_oLoggedUser.GetUserLanguageCulture(), ccysList);
                    transactionsList.Add(oTransaction);
                    cRecordSet.MoveNext();
                }
                cRecordSet.Close();
                cReaderCommand = null;
                // The count reuses the same filtered source without ROW_NUMBER, so the total
                // reflects the filters and ignores paging.
                if (p_oParams.bGetCount)
                {
                    {
                        var withBlock = (Command)new Command();
                        withBlock.ActiveConnection = cReaderConnection;
                        withBlock.CommandText = string.Format("SELECT COUNT(*) FROM {0}", fromasquery);
                        cRecordSet = withBlock.Execute(out _, Type.Missing, -1);
                        if (!cRecordSet.EOF)
                            p_iCount = (int)cRecordSet.Fields[0].Value;
                    }
                }
                cReaderConnection.Close();
                cReaderConnection = null;
            }
            catch (Exception ex)
            {
                // State 1 is ADO's open state. The connection is closed only if it is still open,
                // and then the exception is thrown again to the caller.
                if (cReaderConnection != null && cReaderConnection.State == 1)
                    cReaderConnection.Close();
                throw ex;
            }
            return transactionsList;
        }
        #endregion
        #region Settings
        /// <summary>
        /// One user preference, stored as a name/value row in DTSACCTSTATUS_USERPREF.
        /// </summary>
        public class StatusOption
        {
            public string name;
            public string value;
        }
        /// <summary>
        /// Loads every stored option row for the logged-in user in database order. The options
        /// argument is replaced with a new list before the query runs, so the caller holds an empty
        /// list if the query throws.
        /// </summary>
        public void StatusOptionsGet(UMAPIUser p_oLoggedUser, ref List<StatusOption> options)
        {
            var cUpdateConnection = (Connection)new Connection();
            var cUpdateCommand = (Command)new Command();
            var cRecordSet = (Recordset)new Recordset();
            options = new List<StatusOption>();
            try
            {
                cUpdateConnection.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
                cUpdateCommand.ActiveConnection = cUpdateConnection;
                cUpdateCommand.CommandText = string.Format("SELECT OPTNAME, OPTVALUE FROM DTSACCTSTATUS_USERPREF WHERE USER_CODE  = N'{0}'", p_oLoggedUser.Code);
                cRecordSet = cUpdateCommand.Execute(out _, Type.Missing, -1);
                while (!cRecordSet.EOF)
                {
                    // Index 0 is OPTNAME and index 1 is OPTVALUE, following the column order of
                    // the SELECT.
                    options.Add(new StatusOption { name = cRecordSet[0], value = cRecordSet[1] });
                    cRecordSet.MoveNext();
                }
                cUpdateCommand = null;
                cUpdateConnection.Close();
                cUpdateConnection = null;
            }
            catch (Exception ex)
            {
                if (cUpdateConnection != null && cUpdateConnection.State == 1)
                    cUpdateConnection.Close();
                throw ex;
            }
        }
        /// <summary>
        /// Replaces the user's whole option set. All existing rows are deleted, then one row is
        /// inserted per list entry, all in a single transaction. An empty list leaves the user with
        /// no rows. Duplicate names are inserted as separate rows, because the code does not merge
        /// them.
        /// </summary>
        public void StatusOptionsSave(UMAPIUser p_oLoggedUser, List<StatusOption> options)
        {
            var cUpdateConnection = (Connection)new Connection();
            var cUpdateCommand = (Command)new Command();
            var cRecordSet = (Recordset)new Recordset();
            object nRecordAffected = Type.Missing;
            try
            {
                cUpdateConnection.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
                // The transaction covers both the delete and the inserts, so a failure part-way
                // cannot leave the user with half a set.
                cUpdateConnection.BeginTrans();
                cUpdateCommand.ActiveConnection = cUpdateConnection;
                cUpdateCommand.CommandText = string.Format("DELETE FROM DTSACCTSTATUS_USERPREF WHERE USER_CODE  = N'{0}'", p_oLoggedUser.Code);
                cUpdateCommand.Execute(out _, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                for (int i = 0; i < options.Count; i++)
                {
                    // Quotes in name and value are doubled. A null name or value is formatted as
                    // an empty string, so it is stored as N'' and not as SQL NULL.
                    cUpdateCommand.CommandText = string.Format("INSERT INTO DTSACCTSTATUS_USERPREF(USER_CODE, OPTNAME, OPTVALUE) VALUES (N'{0}', N'{1}', N'{2}')", p_oLoggedUser.Code, options[i].name == null ? null : options[i].name.Replace("'", "''"), options[i].value == null ? null : options[i].value.Replace("'", "''"));
                    cUpdateCommand.Execute(out _, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                }
                cUpdateCommand = null;
                // Commits only after every insert has succeeded.
                cUpdateConnection.CommitTrans();
                cUpdateConnection.Close();
                cUpdateConnection = null;
            }
            catch (Exception ex)
            {
                if (cUpdateConnection != null && cUpdateConnection.State == 1)
                {
                    // Rolling back restores the rows deleted at the start, so a failed save leaves
                    // the previous options in place.
                    cUpdateConnection.RollbackTrans();
                    cUpdateConnection.Close();
                }
                throw ex;
            }
        }
        #endregion
        #endregion
    }
}

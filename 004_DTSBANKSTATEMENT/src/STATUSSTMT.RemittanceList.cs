/*
 * Builds and runs a paged, filtered and sorted query over remittance status rows joined to their
 * messages, and turns each returned row into a StatusRemittance. StatusRemittancesList turns the
 * request filter into WHERE fragments and wraps the SELECT from m_GetRemittanceSQL as a derived
 * table. It numbers that table's rows with ROW_NUMBER, ordered by the clause from
 * m_GetRemittanceSortedOrder, and keeps only the current page. A second COUNT query over the same
 * derived table can report the unpaged total. The SELECT text reads the instance fields
 * m_strBankDesc, m_strOriginRights and m_strBankBicRights, which must hold SQL fragments before it
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UMAPILib;

namespace DTSBANKSTATEMENT
{
    public partial class STATUSSTMT
    {
        /// <summary>
        /// Maps a column key from the request to an ORDER BY clause, comparing keys
        /// case-insensitively. Any order text other than DESC, in any casing, becomes ASC.
        /// </summary>
        private static string m_GetRemittanceSortedOrder(string p_sSortedColumn, string p_sSortedOrder)
        {
            p_sSortedOrder = string.Equals(p_sSortedOrder, "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";

            switch (p_sSortedColumn.ToUpper())
            {
                case "BANK":
                    // Sorting by bank adds CREATIONDATETIME DESC as a tie-breaker, so rows for the
                    // same bank list newest first whichever direction is chosen.
                    return string.Format("MESSAGEBIC {0}, CREATIONDATETIME DESC", p_sSortedOrder);
                case "LIBBANK":
                    return string.Format("BANKDESC {0}", p_sSortedOrder);
                case "ORIGIN":
                    return string.Format("VPNAME {0}", p_sSortedOrder);
                case "REMID":
                    return string.Format("ORIGINALPAYMENTINFORMATIONIDEN {0}", p_sSortedOrder);
                case "ACCOUNT":
                    return string.Format("ACCOUNT {0}", p_sSortedOrder);
                case "ACCOUNTOWNER":
                    return string.Format("ACCOUNTOWNER {0}", p_sSortedOrder);
                case "STATUS":
                    return string.Format("PAYMENTINFORMATIONSTATUS {0}", p_sSortedOrder);
                case "STATUSDATE":
                    return string.Format("CREATIONDATETIME {0}", p_sSortedOrder);
                case "EXECDATE":
                    return string.Format("EXECUTIONDATE {0}", p_sSortedOrder);
                case "AMOUNT":
                    return string.Format("ORIGINALCONTROLSUM {0}", p_sSortedOrder);
                default:
                    // An unknown key is used as a column name only if it matches the identifier
                    // pattern. For example, "IDRM" gives "IDRM ASC", while "IDRM;" falls back to
                    // "CREATIONDATETIME ASC".
                    return string.Format("{1} {0}", p_sSortedOrder, Regex.IsMatch(p_sSortedColumn, "^[A-Za-z_][A-Za-z0-9_]*$") ? p_sSortedColumn : "CREATIONDATETIME");
            }
        }

        /// <summary>
        /// The operator is trimmed and must be one of the seven listed. The amount goes through an
        /// invariant-culture string and is parsed as a decimal. If either step fails, " AND 1 = 0"
        /// is returned, so the query yields no rows instead of dropping the filter. For example, "
        /// &gt;= " with 1500.5 gives " AND ORIGINALCONTROLSUM &gt;= 1500.5".
        /// </summary>
        private static string m_GetAmountCondition(string p_sAmountType, object p_oAmount)
        {
            string[] tOperators = { "=", "<>", "!=", "<", "<=", ">", ">=" };
            string sOperator = p_sAmountType.Trim();
            decimal dAmount;
            if (!tOperators.Contains(sOperator) || !decimal.TryParse(Convert.ToString(p_oAmount, CultureInfo.InvariantCulture), NumberStyles.Number, CultureInfo.InvariantCulture, out dAmount))
                return " AND 1 = 0";
            // Invariant formatting keeps a period as the decimal separator whatever the thread
            // culture is.
            return string.Format(" AND ORIGINALCONTROLSUM {1} {0}", dAmount.ToString(CultureInfo.InvariantCulture), sOperator);
        }

        public string m_GetRemittanceSQL(bool p_bOracle)
        {
            // Drops the first four IBAN characters, the country code and check digits, to expose
            // the account part. For example, FR7630001007941234567890185 becomes
            // 30001007941234567890185.
            string accnoex = p_bOracle ? "SUBSTR(REM.IBAN, 5, LENGTH(REM.IBAN) - 4)" : "SUBSTRING(REM.IBAN, 5, LEN(REM.IBAN) - 4)";

            // IDSTATUS joins the detailed status rows of each remittance as status~count~sum,
            // separated by µ, with _NULL_ standing for a missing sum. Oracle uses LISTAGG; SQL
            // Server uses FOR XML PATH, and STUFF removes the leading µ. The two rights fields
            // follow VPNAME and MESSAGEBIC directly, so each must complete a predicate.
            string strSelect = string.Format(
                    "SELECT REM.IDRM, MSG.IDMES, MSG.VPNAME, MSG.MESSAGEBIC, ({0} = MESSAGEBIC) AS BANKDESC, REM.ORIGINALPAYMENTINFORMATIONIDEN, " +
                    accnoex + " AS ACCOUNT, REM.ACCOUNTCURRENCY, REM.ACCOUNTOWNER, REM.PAYMENTINFORMATIONSTATUS, MSG.CREATIONDATETIME, REM.EXECUTIONDATE, " +
                    "REM.PAYMENTCURRENCY, REM.ORIGINALCONTROLSUM, REM.ORIGINALNUMBEROFTRANSACTIONS, REM.ULTIMATE, REM.REASONCODE, REM.ORIGINATORNAME, REM.ORIGINATORID, " + "REM.ADDITIONALINFORMATION, " + (p_bOracle ? "(SELECT LISTAGG(DETAILEDSTATUS || N'~' || CAST(DETAILEDNUMBEROFTRANSACTIONS AS NVARCHAR2(16)) || N'~' || CASE WHEN DETAILEDCONTROLSUM IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(DETAILEDCONTROLSUM, 'TM') " + "END, N'µ') FROM DTSACCTSTATUS_REM_NBSTATUS REMSTAT WHERE REMSTAT.IDRM = REM.IDRM) AS IDSTATUS, " : "(SELECT STUFF((SELECT N'µ' + DETAILEDSTATUS + N'~' + CAST(DETAILEDNUMBEROFTRANSACTIONS AS NVARCHAR(16)) + N'~' + CASE WHEN DETAILEDCONTROLSUM IS NULL THEN N'" + _NULL_ + "' " + "ELSE CAST(DETAILEDCONTROLSUM AS NVARCHAR(30)) END FROM DTSACCTSTATUS_REM_NBSTATUS REMSTAT WHERE REMSTAT.IDRM = REM.IDRM FOR XML PATH('')), 1, 1, '')) AS IDSTATUS, ") +
                    "(SELECT COUNT(*) FROM DTSACCTSTATUS_TRANSACTIONS TRN WHERE TRN.IDRM = REM.IDRM) AS NBTRN " +
                    "FROM DTSACCTSTATUS_REMITTANCE REM, DTSACCTSTATUS_MESSAGE MSG WHERE REM.IDMES = MSG.IDMES AND VPNAME {1} AND MESSAGEBIC {2}", m_strBankDesc, m_strOriginRights, m_strBankBicRights);

            return strSelect;
        }

        /// <summary>
        /// Returns one page of remittances. p_iCount is set only when bGetCount is true and the
        /// count query returns a row; otherwise it keeps its incoming value.
        /// </summary>
        public List<StatusRemittance> StatusRemittancesList(UMAPIUser p_oLoggedUser, sqlparamsremittance p_oParams, ref int p_iCount)
        {
            List<StatusRemittance> ltStatusRemittances = new List<StatusRemittance>();
            ADODB.Connection objConn = new ADODB.Connection();
            ADODB.Command objCmd = new ADODB.Command();
            ADODB.Recordset objRst = new ADODB.Recordset();

            try
            {
                DORTAREN.SERVEROBRLib.Currency objCurrency = new DORTAREN.SERVEROBRLib.Currency();
                // The currency list is requested with a locale ID chosen from the user's language
                // code. Codes other than 0C and 0A fall back to 1033.
                List<DORTAREN.SERVEROBRLib.Ccy> ltCurrencies = objCurrency.GetCcyList(p_oLoggedUser.Lang == "0C" ? 1036 : (p_oLoggedUser.Lang == "0A" ? 1034 : 1033));

                string strWhere = "";
                long lIdmes;
                // An idmes that is not a whole number adds " AND 1 = 0", so the result is empty.
                if (p_oParams.filter.idmes != null) strWhere += long.TryParse(p_oParams.filter.idmes.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out lIdmes) ? string.Format(" AND IDMES = {0}", lIdmes) : " AND 1 = 0";
                // Single quotes are doubled so each value sits inside an N'' literal. The filters
                // refer to columns of the derived table T, which is why aliases such as ACCOUNT
                // and BANKDESC can be filtered.
                if (p_oParams.filter.origin != null) strWhere += string.Format(" AND VPNAME = N'{0}'", p_oParams.filter.origin.Replace("'", "''"));
                if (p_oParams.filter.banks != null) strWhere += string.Format(" AND MESSAGEBIC IN ({0})", string.Join(",", p_oParams.filter.banks.Select(b => string.Format("N'{0}'", b.Replace("'", "''"))).ToArray()));
                if (p_oParams.filter.libbank != null) strWhere += string.Format(" AND BANKDESC LIKE N'%{0}%'", p_oParams.filter.libbank.Replace("'", "''"));
                if (p_oParams.filter.account != null) strWhere += string.Format(" AND ACCOUNT LIKE N'%{0}%'", p_oParams.filter.account.Replace("'", "''"));
                if (p_oParams.filter.remid != null) strWhere += string.Format(" AND ORIGINALPAYMENTINFORMATIONIDEN LIKE N'%{0}%'", p_oParams.filter.remid.Replace("'", "''"));
                if (p_oParams.filter.status != null) strWhere += string.Format(" AND PAYMENTINFORMATIONSTATUS = N'{0}'", p_oParams.filter.status.Replace("'", "''"));
                if (p_oParams.filter.amount1type != null && p_oParams.filter.amount1 != null) strWhere += m_GetAmountCondition(p_oParams.filter.amount1type, p_oParams.filter.amount1);
                if (p_oParams.filter.amount2type != null && p_oParams.filter.amount2 != null) strWhere += m_GetAmountCondition(p_oParams.filter.amount2type, p_oParams.filter.amount2);
                if (p_oParams.filter.laststatus == "1")
                {
                    // Keeps only rows whose message has the latest CREATIONDATETIME among all
                    // messages for the same bank.
                    strWhere += string.Format(" AND EXISTS (SELECT 1 FROM (SELECT MESSAGEBIC AS LAST_BIC, MAX(CREATIONDATETIME) AS LAST_DATE FROM DTSACCTSTATUS_MESSAGE GROUP BY MESSAGEBIC) MSG2 WHERE MESSAGEBIC = LAST_BIC AND CREATIONDATETIME = LAST_DATE)");
                }
                // Dates must be in yyyy-MM-dd format; ParseExact throws otherwise, and the catch
                // rethrows the exception. The upper bounds use a strict "<", so anything from
                // midnight of the "to" date onward is excluded.
                if (p_oParams.filter.statusdatefrom != null) strWhere += string.Format(" AND CREATIONDATETIME >= {0}", Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.statusdatefrom, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                if (p_oParams.filter.statusdateto != null) strWhere += string.Format(" AND CREATIONDATETIME < {0}", Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.statusdateto, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                if (p_oParams.filter.execdatefrom != null) strWhere += string.Format(" AND EXECUTIONDATE >= {0}", Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.execdatefrom, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                if (p_oParams.filter.execdateto != null) strWhere += string.Format(" AND EXECUTIONDATE < {0}", Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.execdateto, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                if (p_oParams.filter.idultimate != null) strWhere += string.Format(" AND ULTIMATE LIKE N'%{0}%'", p_oParams.filter.idultimate.Replace("'", "''"));
                if (p_oParams.filter.accountowner != null) strWhere += string.Format(" AND ACCOUNTOWNER LIKE N'%{0}%'", p_oParams.filter.accountowner.Replace("'", "''"));
                if (p_oParams.filter.statusorigin != null) strWhere += string.Format(" AND (ORIGINATORNAME LIKE N'%{0}%' OR ORIGINATORID LIKE N'%{0}%')", p_oParams.filter.statusorigin.Replace("'", "''"));
                if (p_oParams.filter.statusinfos != null) strWhere += string.Format(" AND ADDITIONALINFORMATION LIKE N'%{0}%'", p_oParams.filter.statusinfos.Replace("'", "''"));

                // The connection is opened only after the WHERE text has been built, so a date
                // parsing failure above happens before any connection exists.
                objConn.Open(p_oLoggedUser.ActiveConnection, "", "", -1);

                objCmd.ActiveConnection = objConn;
                // IDRM IS NOT NULL is always true here, so the filter fragments, each starting
                // with " AND", can simply be appended.
                string strFrom = string.Format("({0}) T WHERE IDRM IS NOT NULL {1}", m_GetRemittanceSQL(p_oLoggedUser.IsOracleConnection()), strWhere);
                // Page bounds are inclusive. For example, page 3 with a page size of 20 keeps rows
                // 41 to 60.
                objCmd.CommandText = string.Format("SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY {0}) SQLROWNUM, T.* FROM {1}) TAB WHERE TAB.SQLROWNUM BETWEEN {2} AND {3}",
                    m_GetRemittanceSortedOrder(p_oParams.sortedColumn, p_oParams.sortOrder), strFrom, (p_oParams.currentPage - 1) * p_oParams.pageSize + 1, p_oParams.currentPage * p_oParams.pageSize);

                objRst = objCmd.Execute(out _, Type.Missing, -1);
                while (!objRst.EOF)
                {
                    StatusRemittance oStatusRemittance = new StatusRemittance();
                    // m_FillStatusRemittance maps the current row using the user's culture and the
                    // currency list loaded above.
                    m_FillStatusRemittance(oStatusRemittance, objRst, p_oLoggedUser.GetUserLanguageCulture(), ltCurrencies);
                    ltStatusRemittances.Add(oStatusRemittance);

                    objRst.MoveNext();
                }
                objRst.Close();
                objCmd = null;

                if (p_oParams.bGetCount)
                {
                    ADODB.Command objCmd2 = new ADODB.Command();
                    objCmd2.ActiveConnection = objConn;
                    // Reuses strFrom without row numbering, so the total reflects every filter but
                    // ignores paging.
                    objCmd2.CommandText = string.Format("SELECT COUNT(*) FROM {0}", strFrom);
                    objRst = objCmd2.Execute(out _, Type.Missing, -1);
                    if (!objRst.EOF)
                    {
                        p_iCount = (int)objRst.Fields[0].Value;
                    }
                }
                objConn.Close();
                objConn = null;
            }

            catch (Exception ex)
            {
                // On any failure the connection is closed only if it is still open, and the
                // exception is then rethrown to the caller.
                if (objConn != null && objConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    objConn.Close();
                throw ex;
            }

            return ltStatusRemittances;
        }
    }
}

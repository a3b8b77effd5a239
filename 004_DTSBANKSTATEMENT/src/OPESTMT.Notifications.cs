/*
 * Builds and runs paged SQL queries over account notifications and their entries, and turns the
 * rows into OperationNotification and OperationNotificationType lists. The m_Get…SQL methods
 * return SELECT text limited by the instance's rights fragments and a status fragment from
 * m_GetStatusSQL. OperationNotificationsList and OperationNotificationsTypes wrap that text as a
 * derived table T and add filters from sqlparamsnotif. They number the rows with ROW_NUMBER and
 * read one page through an ADODB connection opened from the user's ActiveConnection. When
 * bGetCount is set, a COUNT(*) over the same unpaged T request runs on the same open connection
 * and is written to p_iCount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using UMAPILib;
using ADODB;
using System.Data;
using DORTAREN.SERVEROBRLib;
using System.Data.Common;

namespace DTSBANKSTATEMENT
{
    public partial class OPESTMT
    {
        /// <summary>
        /// Turns a UI sort column and direction into an ORDER BY term. Any direction other than a
        /// case-insensitive "DESC" becomes ASC, so ("TotDebit", "desc") gives "SUMOFDEBITENTRIES
        /// DESC" and ("Bank", null) gives "LIBBANK ASC". p_sSortedColumn must not be null, because
        /// ToUpper is called on it.
        /// </summary>
        private static string m_GetNotificationSortedOrder(string p_sSortedColumn, string p_sSortedOrder)
        { 
            string l_sSortedOrder = string.Equals(p_sSortedOrder, "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
            switch(p_sSortedColumn.ToUpper())
            {
                case "ACCOUNT":
                    return string.Format("LOCALACCOUNTID {0}", l_sSortedOrder);
                case "DESCRIPTION":
                    return string.Format("ACCOUNTDESC {0}", l_sSortedOrder);
                case "BANK":
                    return string.Format("LIBBANK {0}", l_sSortedOrder);
                case "CREATIONDATE":
                    return string.Format("CREATIONDATE {0}", l_sSortedOrder);
                case "TOTDEBIT":
                    return string.Format("SUMOFDEBITENTRIES {0}", l_sSortedOrder);
                case "TOTCREDIT":
                    return string.Format("SUMOFCREDITENTRIES {0}", l_sSortedOrder);
                default:
                    // Unknown names pass through only if they are made of letters, digits and
                    // underscores, so "NBOPE" gives "NBOPE ASC". An empty name or one like "a b"
                    // falls back to LOCALACCOUNTID.
                    if (p_sSortedColumn.Length == 0 || !p_sSortedColumn.All(c => char.IsLetterOrDigit(c) || c == '_'))
                        p_sSortedColumn = "LOCALACCOUNTID";
                    // The arguments are swapped in the format string: the column comes first and
                    // the direction second.
                    return string.Format("{1} {0}", l_sSortedOrder, p_sSortedColumn);
            }
        }

        /// <summary>
        /// Limits a user-supplied operator to these six, compared after trimming. The date filters
        /// splice the operator into SQL text only when this returns true.
        /// </summary>
        private static bool m_IsComparisonOperator(string p_sOperator)
        {
            return new[] { "=", "<", ">", "<=", ">=", "<>" }.Contains(p_sOperator.Trim());
        }
		
		/// <summary>
		/// Returns one row per latest notification for each account, currency and origin, joined to
		/// its per-notification entry aggregates. With bForBank, ACCOUNTDESC is an empty string and
		/// the NBTYPE column is left out.
		/// </summary>
		public string m_GetNotificationSQL(bool bForBank, string p_sType, string p_sWithPendingStatus, string p_sWithInfoStatus, bool p_bOracle)
        {
            // The placeholders are filled as follows. {0} holds m_strCpteDesc, set in front of "=
            // LOCALACCOUNTID". {1} to {4} are rights fragments that must finish the condition
            // begun by the column before them. {5} and {6} are status fragments for aliases E2 and
            // E. Because of the LEFT OUTER JOIN and the CASE … IS NULL wrappers, a notification
            // with no qualifying entries still shows with zero totals. A reversed entry flips
            // CREDITINDICATOR, so a reversed credit of 100 adds -100 to SUMOFDEBITENTRIES.
            string l_sRequest = string.Format("SELECT NOTIF.IDNTF, LOCALACCOUNTID, ACCOUNTCURRENCY, " + 
                (bForBank ? "N''" : "({0} = LOCALACCOUNTID) ") + "AS ACCOUNTDESC, " + 
                "ORIGIN, DTSPAYCPTE.VPNAME AS ENTITY, LIBBANK, " + m_CastTimeStampFieldToSQLDate("CREATIONDATETIME", p_bOracle) + " AS CREATIONDATE, " +
                (bForBank ? "" : "(SELECT COUNT(*) FROM (SELECT BTCINTERNE FROM DTSACCTNTF_ENTRY E2 WHERE E2.IDNTF = NOTIF.IDNTF AND E2.BTCINTERNE <> N'_NO_MVT_SAGE_' {5} GROUP BY BTCINTERNE) NBTYPE) AS NBTYPE, ") +
                "CASE WHEN SUMOFDEBITENTRIES IS NULL THEN 0 ELSE SUMOFDEBITENTRIES END AS SUMOFDEBITENTRIES, CASE WHEN SUMOFCREDITENTRIES IS NULL THEN 0 ELSE SUMOFCREDITENTRIES END AS SUMOFCREDITENTRIES, " +
                "CASE WHEN NBOPE IS NULL THEN 0 ELSE NBOPE END AS NBOPE, CASE WHEN CORRDOM IS NULL THEN 0 ELSE CORRDOM END AS CORRDOM " +
                "FROM " +
                "(SELECT IDNTF, LOCALACCOUNTID, ACCOUNTCURRENCY, VPNAME AS ORIGIN, CREATIONDATETIME FROM DTSACCTNTF_NOTIFICATION N3 WHERE N3.CREATIONDATETIME = (SELECT MAX(CREATIONDATETIME) FROM DTSACCTNTF_NOTIFICATION N2 WHERE N2.LOCALACCOUNTID = N3.LOCALACCOUNTID AND N2.ACCOUNTCURRENCY = N3.ACCOUNTCURRENCY AND N2.VPNAME = N3.VPNAME)) NOTIF " +
                "LEFT OUTER JOIN " +
                "(SELECT IDNTF, " +
                "SUM(CASE WHEN CASE WHEN REVERSALINDICATOR = 1 THEN CASE WHEN CREDITINDICATOR = 1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END = 0 THEN -AMOUNT ELSE 0 END) AS SUMOFDEBITENTRIES, " +
                "SUM(CASE WHEN CASE WHEN REVERSALINDICATOR = 1 THEN CASE WHEN CREDITINDICATOR = 1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END = 1 THEN AMOUNT ELSE 0 END) AS SUMOFCREDITENTRIES, " +
                "COUNT(IDENTRY) AS NBOPE, " +
                "SUM(CASE WHEN AMOUNT = 0 AND BTCLOCALCODE IN (N'23', N'63', N'83') THEN 1 ELSE 0 END) AS CORRDOM " +
                "FROM DTSACCTNTF_ENTRY E " + 
                "WHERE E.BTCINTERNE <> N'_NO_MVT_SAGE_' AND (E.REFERENCE IS NULL OR E.REFERENCE <> N'_NO_MVT_SAGE_') {6} GROUP BY IDNTF) NTRY " +
                "ON NOTIF.IDNTF = NTRY.IDNTF, DTSPAYCPTE, DTSPAYAGENCE " +
                "WHERE DTSPAYAGENCE.CODEAGENCE = DTSPAYCPTE.CODEAGENCE AND DTSPAYCPTE.COMPTE = NOTIF.LOCALACCOUNTID AND NOTIF.ORIGIN {1} AND DTSPAYCPTE.VPNAME {2} AND DTSPAYAGENCE.LIBBANK {3} AND DTSPAYCPTE.COMPTE {4} ",
                m_strCpteDesc, m_strOriginRights, m_strCompanyRights, m_strBankBicRights, m_strCpteRights, m_GetStatusSQL("E2", p_sWithPendingStatus, p_sWithInfoStatus), m_GetStatusSQL("E", p_sWithPendingStatus, p_sWithInfoStatus)
            );
            // The type code keeps its first 4 characters as a LIKE prefix when the characters from
            // index 4 on are "00000000", and its first 8 otherwise. For example, "ABCD00000000"
            // matches 'ABCD%' and "ABCDEFGH0000" matches 'ABCDEFGH%'. The code must be at least 8
            // characters long. A notification matches if any entry, or any detail of a
            // status-filtered entry, has that prefix.
            if (p_sType != null)
                l_sRequest += string.Format(@" AND (EXISTS (SELECT 1 FROM DTSACCTNTF_ENTRY E WHERE E.IDNTF = NOTIF.IDNTF AND E.BTCINTERNE LIKE N'{0}%' {1}) OR EXISTS (SELECT 1 FROM (SELECT IDENTRY, BTCINTERNE FROM DTSACCTNTF_ENTRYDETAILS) D WHERE D.IDENTRY IN (SELECT IDENTRY FROM DTSACCTNTF_ENTRY WHERE IDNTF = NOTIF.IDNTF {2}) AND D.BTCINTERNE LIKE N'{0}%'))",
                    p_sType.Substring(4) == "00000000" ? p_sType.Substring(0, 4).Replace("'", "''") : p_sType.Substring(0, 8).Replace("'", "''"), m_GetStatusSQL("E", p_sWithPendingStatus, p_sWithInfoStatus), m_GetStatusSQL("DTSACCTNTF_ENTRY", p_sWithPendingStatus, p_sWithInfoStatus));

            return l_sRequest;
        }


        /// <summary>
        /// Returns one page of notifications. p_iCount changes only when bGetCount is set and the
        /// count query returns a row.
        /// </summary>
        public List<OperationNotification> OperationNotificationsList(UMAPIUser p_oLoggedUser, sqlparamsnotif p_oParams, ref int p_iCount)
        {
            List<OperationNotification> l_lstOperationNotifications = new List<OperationNotification>();

            Connection l_oConn = new Connection();
            Command l_oCmd = new Command();
            Recordset l_oRs = new Recordset();
            try
            {
                // Get currencies definitions if necessary
                Currency l_oCurrency = new Currency();
                // Picks the currency list's locale from the user's Lang code: "0C" gives frFR,
                // "0A" gives esES, and any other value gives enUS.
                List<Ccy> l_lstCcy = l_oCurrency.GetCcyList(p_oLoggedUser.Lang == "0C" ? (int)enumDTSLCID.enumDTSLCID_frFR : p_oLoggedUser.Lang == "0A" ? (int)enumDTSLCID.enumDTSLCID_esES : (int)enumDTSLCID.enumDTSLCID_enUS);

                bool l_bOracle = p_oLoggedUser.IsOracleConnection();
                // Apply search filter
                string l_sSqlFilter = "";
                // The filters test the output columns of m_GetNotificationSQL (ORIGIN, ENTITY,
                // LIBBANK and so on) through alias T. Single quotes are doubled so that each value
                // stays inside its N'…' literal. A null field adds no condition.
                if (p_oParams.filter.origin != null)
                    l_sSqlFilter += string.Format(" AND ORIGIN = N'{0}'", p_oParams.filter.origin.Replace("'", "''"));
                if (p_oParams.filter.entities != null)
                    l_sSqlFilter += string.Format(" AND ENTITY IN ({0})", string.Join(",", p_oParams.filter.entities.Select(e => string.Format("N'{0}'", e.Replace("'", "''"))).ToArray()));
                if (p_oParams.filter.banks != null)
                    l_sSqlFilter += string.Format(" AND LIBBANK IN ({0})", string.Join(",", p_oParams.filter.banks.Select(b => string.Format("N'{0}'", b.Replace("'", "''"))).ToArray()));
                // Keeps accounts that belong to any named group of type 0. Subtype 0 lists company
                // names (VPNAME), subtype 1 lists bank labels (LIBBANK), and subtype 2 lists
                // account numbers. TVARCHAR is cast to NCHAR before it is compared with VPNAME and
                // COMPTE.
                if (p_oParams.filter.groups != null)
                    l_sSqlFilter += string.Format(" AND LOCALACCOUNTID IN (" +
                        "SELECT COMPTE FROM DTSPAYCPTE WHERE VPNAME IN " +
                        "(SELECT CAST(TVARCHAR AS NCHAR(128)) FROM DTSGROUP_ELEMT E, DTSGROUP G WHERE E.GRPNAME = G.GRPNAME AND G.GRPTYPE = 0 AND G.GRPSUBTYPE = 0 AND E.GRPNAME IN ({0})) " +
                        "UNION ALL " +
                        "SELECT COMPTE FROM DTSPAYCPTE, DTSPAYAGENCE WHERE DTSPAYCPTE.CODEAGENCE = DTSPAYAGENCE.CODEAGENCE AND LIBBANK IN " +
                        "(SELECT TVARCHAR FROM DTSGROUP_ELEMT E, DTSGROUP G WHERE E.GRPNAME = G.GRPNAME AND G.GRPTYPE = 0 AND G.GRPSUBTYPE = 1 AND E.GRPNAME IN ({0})) " +
                        "UNION ALL " +
                        "SELECT COMPTE FROM DTSPAYCPTE WHERE COMPTE IN " +
                        "(SELECT CAST(TVARCHAR AS NCHAR(50)) FROM DTSGROUP_ELEMT E, DTSGROUP G WHERE E.GRPNAME = G.GRPNAME AND G.GRPTYPE = 0 AND G.GRPSUBTYPE = 2 AND E.GRPNAME IN ({0})))",
                        string.Join (",", p_oParams.filter.groups.Select(g => string.Format("N'{0}'", g.Replace("'", "''"))).ToArray()));
                // bMatchExactAccount chooses between an exact match and a substring LIKE on the
                // account number.
                if (p_oParams.filter.account != null)
                    l_sSqlFilter += string.Format(p_oParams.filter.bMatchExactAccount ? " AND LOCALACCOUNTID = N'{0}'" : " AND LOCALACCOUNTID LIKE N'%{0}%'", p_oParams.filter.account.Replace("'", "''"));
                if (p_oParams.filter.accountcurr != null)
                    l_sSqlFilter += string.Format(" AND ACCOUNTCURRENCY = N'{0}'", p_oParams.filter.accountcurr.Replace("'", "''"));
                if (p_oParams.filter.description != null)
                    l_sSqlFilter += string.Format(" AND ACCOUNTDESC LIKE N'%{0}%'", p_oParams.filter.description.Replace("'", "''"));
                if (p_oParams.filter.type != null)
                    l_sSqlFilter += string.Format(@" AND (EXISTS (SELECT 1 FROM DTSACCTNTF_ENTRY E WHERE E.IDNTF = T.IDNTF AND E.BTCINTERNE LIKE N'{0}%' {1}) OR EXISTS (SELECT 1 FROM (SELECT IDENTRY, BTCINTERNE FROM DTSACCTNTF_ENTRYDETAILS) D WHERE D.IDENTRY IN (SELECT IDENTRY FROM DTSACCTNTF_ENTRY WHERE IDNTF = T.IDNTF {2}) AND D.BTCINTERNE LIKE N'{0}%'))",
                        p_oParams.filter.type.Substring(4) == "00000000" ? p_oParams.filter.type.Substring(0, 4).Replace("'", "''") : p_oParams.filter.type.Substring(0, 8).Replace("'", "''"), m_GetStatusSQL("E", p_oParams.filter.withpendingstatus, p_oParams.filter.withinfostatus), m_GetStatusSQL("DTSACCTNTF_ENTRY", p_oParams.filter.withpendingstatus, p_oParams.filter.withinfostatus));
                // A date bound is added only when both the operator and the date are present and
                // the operator passes m_IsComparisonOperator. The date must be in yyyy-MM-dd form,
                // or ParseExact throws and the catch block rethrows. Pairing ">=" in slot 1 with
                // "<=" in slot 2 gives a range.
                if (p_oParams.filter.searchdate1type != null && p_oParams.filter.searchdate1 != null && m_IsComparisonOperator(p_oParams.filter.searchdate1type))
                    l_sSqlFilter += string.Format(" AND CREATIONDATE {0} {1}", p_oParams.filter.searchdate1type, UMAPILib.Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.searchdate1, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                if (p_oParams.filter.searchdate2type != null && p_oParams.filter.searchdate2 != null && m_IsComparisonOperator(p_oParams.filter.searchdate2type))
                    l_sSqlFilter += string.Format(" AND CREATIONDATE {0} {1}", p_oParams.filter.searchdate2type, UMAPILib.Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.searchdate2, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));

                // The connection string comes from the user. The user and password arguments are
                // empty and the options value is -1.
                l_oConn.Open(p_oLoggedUser.ActiveConnection, "", "", -1);

                l_oCmd.ActiveConnection = l_oConn;
                // The fixed "LOCALACCOUNTID IS NOT NULL" gives a WHERE clause, so each filter
                // fragment can begin with AND.
                string l_sRequest = string.Format("({0}) T WHERE LOCALACCOUNTID IS NOT NULL {1}", m_GetNotificationSQL(false, null, p_oParams.filter.withpendingstatus, p_oParams.filter.withinfostatus, l_bOracle), l_sSqlFilter);
                // Paging is 1-based. With currentPage 3 and pageSize 20, rows 41 to 60 are read.
                // With currentPage 0, the bounds become -19 to 0 and no row matches.
                l_oCmd.CommandText = string.Format("SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY {0}) SQLROWNUM, T.* FROM {1}) TAB WHERE TAB.SQLROWNUM BETWEEN {2} AND {3}", m_GetNotificationSortedOrder(p_oParams.sortedColumn, p_oParams.sortOrder), l_sRequest, (p_oParams.currentPage - 1) * p_oParams.pageSize + 1, p_oParams.currentPage * p_oParams.pageSize);

                object l_oRecs;
                // The records-affected output is not read afterwards.
                l_oRs = l_oCmd.Execute (out l_oRecs, Type.Missing, -1);
                while (!l_oRs.EOF)
                {
                    OperationNotification l_oOperationNotification = new OperationNotification();
                    m_FillOperationNotification (l_oOperationNotification, l_oRs, p_oLoggedUser.GetUserLanguageCulture(), l_lstCcy);
                    l_lstOperationNotifications.Add(l_oOperationNotification);

                    l_oRs.MoveNext();
                }
                l_oRs.Close();
                l_oCmd = null;

                // Count
                if (p_oParams.bGetCount)
                {
                    Command l_oCmdCount = new Command();
                    l_oCmdCount.ActiveConnection = l_oConn;
                    // The count reuses the unpaged request, so it counts across all pages rather
                    // than just the current one.
                    l_oCmdCount.CommandText = string.Format("SELECT COUNT(*) FROM {0}", l_sRequest);

                    l_oRs = l_oCmdCount.Execute(out l_oRecs, Type.Missing, -1);
                    if (!l_oRs.EOF)
                        p_iCount = Convert.ToInt32(l_oRs.Fields[0].Value);
                }

                l_oConn.Close();
                l_oConn = null;
            }
            catch (Exception e)
            {
                // Close is called only if the connection reached the open state, since Open itself
                // may be what failed.
                if (l_oConn != null && l_oConn.State == (int) ObjectStateEnum.adStateOpen)
                    l_oConn.Close();
                throw e;
            }
            return l_lstOperationNotifications;
        }

        /// <summary>
        /// Groups each notification's entries by BTCINTERNE. TOTAL nets credits minus debits, with
        /// the flag flipped for reversals, so a credit of 150 and a debit of 40 give 110. Entries
        /// whose REFERENCE is '_NO_MVT_SAGE_' add 0 to TOTAL and are not counted in NBOPE, since
        /// COUNT skips NULL. All notifications are included, not just the latest, and one without
        /// qualifying entries yields a row with a null TYPE.
        /// </summary>
        public string m_GetTypesSQL(string p_sWithPendingStatus, string p_sWithInfoStatus, bool p_bOracle)
        {
            return string.Format("SELECT LOCALACCOUNTID, ACCOUNTCURRENCY, NOTIF.VPNAME AS ORIGIN, " + m_CastTimeStampFieldToSQLDate("CREATIONDATETIME", p_bOracle) + " AS CREATIONDATE, BTCINTERNE AS TYPE, TOTAL, NBOPE " +
                "FROM DTSACCTNTF_NOTIFICATION NOTIF " +
                "LEFT OUTER JOIN (SELECT IDNTF, BTCINTERNE, SUM(CASE WHEN REFERENCE = N'_NO_MVT_SAGE_' THEN 0 ELSE CASE WHEN CASE WHEN REVERSALINDICATOR = 1 THEN CASE WHEN CREDITINDICATOR = 1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END = 0 THEN -AMOUNT ELSE AMOUNT END END) AS TOTAL, COUNT(CASE WHEN REFERENCE = N'_NO_MVT_SAGE_' THEN NULL ELSE IDENTRY END) AS NBOPE FROM DTSACCTNTF_ENTRY E WHERE E.BTCINTERNE <> N'_NO_MVT_SAGE_' {4} GROUP BY IDNTF, BTCINTERNE) NTRY ON NOTIF.IDNTF = NTRY.IDNTF, DTSPAYCPTE, DTSPAYAGENCE " +
                "WHERE DTSPAYAGENCE.CODEAGENCE = DTSPAYCPTE.CODEAGENCE AND DTSPAYCPTE.COMPTE = NOTIF.LOCALACCOUNTID AND NOTIF.VPNAME {0} AND DTSPAYCPTE.VPNAME {1} AND DTSPAYAGENCE.LIBBANK {2} AND DTSPAYCPTE.COMPTE {3} ",
                m_strOriginRights, m_strCompanyRights, m_strBankBicRights, m_strCpteRights, m_GetStatusSQL("E", p_sWithPendingStatus, p_sWithInfoStatus)
            );
        }

        /// <summary>
        /// A null TOTAL becomes 0. The total is formatted with the account currency's decimal count
        /// in the user's culture, so 1234.5 with 2 decimals in en-US gives "1,234.50". A null TYPE
        /// stays null, and a null NBOPE becomes 0.
        /// </summary>
        private static void m_FillOperationNotificationType(OperationNotificationType p_oOperationNotificationType, Recordset p_oRs, System.Globalization.CultureInfo culture, List<Ccy> l_lstCcy)
        {
            p_oOperationNotificationType.accountcurr = p_oRs["ACCOUNTCURRENCY"];
            // Get number of decimals for account currency 
            short l_iNbDec = m_GetCurrencynbDec(l_lstCcy, p_oOperationNotificationType.accountcurr);
            p_oOperationNotificationType.type = Convert.IsDBNull(p_oRs["TYPE"]) ? null : p_oRs["TYPE"];
			p_oOperationNotificationType.total = (Convert.IsDBNull(p_oRs["TOTAL"]) ? 0m : (decimal) p_oRs["TOTAL"]).ToString(string.Format("N{0}", l_iNbDec), culture);
			p_oOperationNotificationType.nbope = Convert.IsDBNull(p_oRs["NBOPE"]) ? 0 : p_oRs["NBOPE"];
        }

        /// <summary>
        /// Lists one page of entry types for a single notification, identified by origin, account,
        /// currency and creation date. These four filter fields must not be null, because Replace
        /// or ParseExact is called on them.
        /// </summary>
        public List<OperationNotificationType> OperationNotificationsTypes(UMAPIUser p_oLoggedUser, sqlparamsnotif p_oParams, ref int p_iCount)
        {
            List<OperationNotificationType> l_lstOperationNotificationsTypes = new List<OperationNotificationType>();

            Connection l_oConn = new Connection();
            Command l_oCmd = new Command();
            Recordset l_oRs = new Recordset();
            try
            {
                // Get currencies definitions if necessary
                Currency l_oCurrency = new Currency();
                List<Ccy> l_lstCcy = l_oCurrency.GetCcyList(p_oLoggedUser.Lang == "0C" ? (int)enumDTSLCID.enumDTSLCID_frFR : p_oLoggedUser.Lang == "0A" ? (int)enumDTSLCID.enumDTSLCID_esES : (int)enumDTSLCID.enumDTSLCID_enUS);

                l_oConn.Open(p_oLoggedUser.ActiveConnection, "", "", -1);

                l_oCmd.ActiveConnection = l_oConn;
                bool l_bOracle = p_oLoggedUser.IsOracleConnection();
                // CREATIONDATE is compared with the date-only value from searchdatefrom. Every
                // notification for that account, currency and origin created on that day therefore
                // matches.
                string l_sRequest = string.Format("({0}) T WHERE ORIGIN = N'{1}' AND LOCALACCOUNTID = N'{2}' AND ACCOUNTCURRENCY = N'{3}' AND CREATIONDATE = {4}", m_GetTypesSQL(p_oParams.filter.withpendingstatus, p_oParams.filter.withinfostatus, l_bOracle), p_oParams.filter.origin.Replace("'", "''"), p_oParams.filter.account.Replace("'", "''"), p_oParams.filter.accountcurr.Replace("'", "''"), UMAPILib.Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.searchdatefrom, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
                if (p_oParams.filter.type != null)
                {
                    // The same prefix rule applies here, but it is tested directly on the grouped
                    // TYPE column rather than on entries or entry details.
                    l_sRequest += string.Format(" AND TYPE LIKE N'{0}%'", p_oParams.filter.type.Substring(4) == "00000000" ? p_oParams.filter.type.Substring(0, 4).Replace("'", "''") : p_oParams.filter.type.Substring(0, 8).Replace("'", "''"));
                }

                // The row order for paging is fixed to TYPE ascending. The page bounds follow the
                // same arithmetic as OperationNotificationsList.
                l_oCmd.CommandText = string.Format("SELECT * FROM (SELECT ROW_NUMBER() OVER (ORDER BY TYPE ASC) SQLROWNUM, T.* FROM {0}) TAB WHERE TAB.SQLROWNUM BETWEEN {1} AND {2}",
                        l_sRequest, (p_oParams.currentPage - 1) * p_oParams.pageSize + 1, p_oParams.currentPage * p_oParams.pageSize);

                object l_oRecs;
                l_oRs = l_oCmd.Execute(out l_oRecs, Type.Missing, -1);
                while (!l_oRs.EOF)
                {
                    OperationNotificationType l_oOperationNotificationType = new OperationNotificationType();
                    m_FillOperationNotificationType(l_oOperationNotificationType, l_oRs, p_oLoggedUser.GetUserLanguageCulture(), l_lstCcy);
                    l_lstOperationNotificationsTypes.Add(l_oOperationNotificationType);

                    l_oRs.MoveNext();
                }
                l_oRs.Close();
                l_oCmd = null;

                // Count
                if (p_oParams.bGetCount)
                {
                    Command l_oCmdCount = new Command();
                    l_oCmdCount.ActiveConnection = l_oConn;
                    // Counts the type rows of the unpaged request for p_iCount.
                    l_oCmdCount.CommandText = string.Format("SELECT COUNT(*) FROM {0}", l_sRequest);

                    l_oRs = l_oCmdCount.Execute(out l_oRecs, Type.Missing, -1);
                    if (!l_oRs.EOF)
                        p_iCount = Convert.ToInt32(l_oRs.Fields[0].Value);
                }

                l_oConn.Close();
                l_oConn = null;
            }
            catch (Exception e)
            {
                // The connection is closed only if it is open; the original exception is then
                // rethrown.
                if (l_oConn != null && l_oConn.State == (int) ObjectStateEnum.adStateOpen)
                    l_oConn.Close();
                throw e;
            }

            return l_lstOperationNotificationsTypes;
        }
        /// <summary>
        /// Builds the same per-notification aggregates as m_GetNotificationSQL, but over every
        /// notification rather than only the latest per account, currency and origin. ORIGIN comes
        /// from NOTIF.VPNAME. TOTDEB, TOTCRED, NBOPE and CORRDOM stay null when a notification has
        /// no qualifying entries. With bForBank, NBTYPE is left out. {4} and {5} are the status
        /// fragments for aliases E2 and E.
        /// </summary>
        public string m_GetHistoSQL(bool bForBank, string p_sWithPendingStatus, string p_sWithInfoStatus, bool p_bOracle)
        {
            return string.Format("SELECT LOCALACCOUNTID, ACCOUNTCURRENCY, NOTIF.VPNAME AS ORIGIN, " + m_CastTimeStampFieldToSQLDate("CREATIONDATETIME", p_bOracle) + " AS CREATIONDATE, " +
                (bForBank ? "" : "(SELECT COUNT(*) FROM (SELECT BTCINTERNE FROM DTSACCTNTF_ENTRY E2 WHERE E2.IDNTF = NOTIF.IDNTF AND E2.BTCINTERNE <> N'_NO_MVT_SAGE_' {4} GROUP BY BTCINTERNE) NBTYPE) AS NBTYPE, ") +
                "TOTDEB, TOTCRED, NBOPE, CORRDOM " +
                "FROM DTSACCTNTF_NOTIFICATION NOTIF " +
                "LEFT OUTER JOIN (SELECT IDNTF, " +
                "SUM(CASE WHEN CASE WHEN REVERSALINDICATOR = 1 THEN CASE WHEN CREDITINDICATOR = 1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END = 0 THEN -AMOUNT ELSE 0 END) AS TOTDEB, " +
                "SUM(CASE WHEN CASE WHEN REVERSALINDICATOR = 1 THEN CASE WHEN CREDITINDICATOR = 1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END = 1 THEN AMOUNT ELSE 0 END) AS TOTCRED, " +
                "COUNT(IDENTRY) AS NBOPE, " +
                "SUM(CASE WHEN AMOUNT = 0 AND BTCLOCALCODE IN (N'23', N'63', N'83') THEN 1 ELSE 0 END) AS CORRDOM " +
                "FROM DTSACCTNTF_ENTRY E WHERE E.BTCINTERNE <> N'_NO_MVT_SAGE_' AND (E.REFERENCE IS NULL OR E.REFERENCE <> N'_NO_MVT_SAGE_') {5} GROUP BY IDNTF) NTRY " +
                "ON NOTIF.IDNTF = NTRY.IDNTF, DTSPAYCPTE, DTSPAYAGENCE " +
                "WHERE DTSPAYAGENCE.CODEAGENCE = DTSPAYCPTE.CODEAGENCE AND DTSPAYCPTE.COMPTE = NOTIF.LOCALACCOUNTID AND NOTIF.VPNAME {0} AND DTSPAYCPTE.VPNAME {1} AND DTSPAYAGENCE.LIBBANK {2} AND DTSPAYCPTE.COMPTE {3} ",
                m_strOriginRights, m_strCompanyRights, m_strBankBicRights, m_strCpteRights, m_GetStatusSQL("E2", p_sWithPendingStatus, p_sWithInfoStatus), m_GetStatusSQL("E", p_sWithPendingStatus, p_sWithInfoStatus)
            );
        }
    }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using ADODB;
using DORTAREN.SERVEROBRLib;
using UMAPILib;

namespace DTSBANKSTATEMENT
{
    public partial class INTRASTMT
    {
        /// <summary>
        /// One page of intraday report entries the user may see, newest rules as in the statement
        /// transaction list: amounts are signed (a reversal flips the credit indicator), the
        /// report creation day is the closing date and SIGNEDBALANCE is the entry's running
        /// balance signed by its balance indicator. The rights fragments follow VPNAME, LIBBANK
        /// and COMPTE. p_iCount is set only when bGetCount is asked and keeps its value otherwise.
        /// </summary>
        public List<IntradayTransaction> IntradayTransactionList(UMAPIUser p_oLoggedUser, sqlparamstrn p_oParams, ref int p_iCount)
        {
            List<IntradayTransaction> l_lstTransactions = new List<IntradayTransaction>();
            Connection l_oConn = new Connection();
            Command l_oCmd = new Command();
            Recordset l_oRs = null;
            try
            {
                List<Ccy> l_lstCcy = new Currency().GetCcyList(p_oLoggedUser.Lang == "0C" ? 1036 : (p_oLoggedUser.Lang == "0A" ? 1034 : 1033));
                bool l_bOracle = p_oLoggedUser.IsOracleConnection();
                sqlfiltertrn l_oFilter = p_oParams.filter ?? new sqlfiltertrn();

                string l_strWhere = "";
                if (l_oFilter.idstmt != null) l_strWhere += string.Format(" AND IDSTMT = {0}", int.TryParse(l_oFilter.idstmt, out int l_iIdRpt) ? l_iIdRpt.ToString() : "NULL");
                if (l_oFilter.origin != null) l_strWhere += string.Format(" AND ORIGIN = N'{0}'", l_oFilter.origin.Replace("'", "''"));
                if (l_oFilter.entity != null) l_strWhere += string.Format(" AND ENTITY = N'{0}'", l_oFilter.entity.Replace("'", "''"));
                if (l_oFilter.bank != null) l_strWhere += string.Format(" AND LIBBANK = N'{0}'", l_oFilter.bank.Replace("'", "''"));
                if (l_oFilter.libbank != null) l_strWhere += string.Format(" AND LIBBANK IN (SELECT LIBBANK FROM DTSPAYAGENCE WHERE ({0} = LIBBANK) LIKE N'%{1}%')", m_strBankDesc, l_oFilter.libbank.Replace("'", "''"));
                if (l_oFilter.account != null) l_strWhere += string.Format(l_oFilter.bMatchExactAccount ? " AND LOCALACCOUNTID = N'{0}'" : " AND LOCALACCOUNTID LIKE N'%{0}%'", l_oFilter.account.Replace("'", "''"));
                if (l_oFilter.accountcurr != null) l_strWhere += string.Format(" AND ACCOUNTCURRENCY = N'{0}'", l_oFilter.accountcurr.Replace("'", "''"));
                // creditindicator "0" keeps debits, which are negative once signed.
                if (l_oFilter.creditindicator != null) l_strWhere += l_oFilter.creditindicator == "0" ? " AND AMOUNT < 0" : " AND AMOUNT >= 0";
                // Same type prefix rule as the detail list: 4 characters when the last 8 are zeros.
                if (l_oFilter.type != null) l_strWhere += string.Format(" AND TYPE LIKE N'{0}%'", l_oFilter.type.Substring(4) == "00000000" ? l_oFilter.type.Substring(0, 4).Replace("'", "''") : l_oFilter.type.Substring(0, 8).Replace("'", "''"));
                l_strWhere += m_DateFilter("BOOKINGDATETIME", l_oFilter.searchbookingdatefrom, l_oFilter.searchbookingdateto, p_oLoggedUser);
                l_strWhere += m_DateFilter("VALUEDATETIME", l_oFilter.searchvaluedatefrom, l_oFilter.searchvaluedateto, p_oLoggedUser);
                if (l_oFilter.searchamount1type != null && l_oFilter.searchamount1 != null && m_IsSafeAmountFilter(l_oFilter.searchamount1type, l_oFilter.searchamount1)) l_strWhere += string.Format(" AND ABS(AMOUNT) {1} {0}", l_oFilter.searchamount1, l_oFilter.searchamount1type);
                if (l_oFilter.searchamount2type != null && l_oFilter.searchamount2 != null && m_IsSafeAmountFilter(l_oFilter.searchamount2type, l_oFilter.searchamount2)) l_strWhere += string.Format(" AND ABS(AMOUNT) {1} {0}", l_oFilter.searchamount2, l_oFilter.searchamount2type);
                if (l_oFilter.searchdescription != null) l_strWhere += string.Format(" AND DESCRIPTION LIKE N'%{0}%'", l_oFilter.searchdescription.Replace("'", "''"));
                if (l_oFilter.searchreference != null) l_strWhere += string.Format(" AND REFERENCE LIKE N'%{0}%'", l_oFilter.searchreference.Replace("'", "''"));
                if (l_oFilter.searchpayinfoid != null) l_strWhere += string.Format(" AND PAYMENTINFORMATIONID LIKE N'%{0}%'", l_oFilter.searchpayinfoid.Replace("'", "''"));
                if (l_oFilter.searchaccsrvref != null) l_strWhere += string.Format(" AND ACCOUNTSERVICERREFERENCE LIKE N'%{0}%'", l_oFilter.searchaccsrvref.Replace("'", "''"));
                // Detail-level criteria match when one detail of the entry carries the value.
                foreach (KeyValuePair<string, string> l_oDet in new Dictionary<string, string> { { "CHECKNUMBER", l_oFilter.searchchecknum }, { "INSTRUCTIONID", l_oFilter.searchinstrid }, { "ENDTOENDID", l_oFilter.searchendid }, { "TRANSACTIONID", l_oFilter.searchtrnid }, { "MANDATEID", l_oFilter.searchmdteid }, { "DEBTORNAME", l_oFilter.searchdebname }, { "CREDITORNAME", l_oFilter.searchcredname } })
                    if (l_oDet.Value != null) l_strWhere += string.Format(" AND EXISTS (SELECT 1 FROM DTSACCTRPT_ENTRYDETAILS D WHERE D.IDENTRY = T.IDENTRY AND D.{0} LIKE N'%{1}%')", l_oDet.Key, l_oDet.Value.Replace("'", "''"));

                string l_strSelect = string.Format("SELECT RPT.LOCALACCOUNTID, RPT.ACCOUNTCURRENCY, RPT.VPNAME AS ORIGIN, DTSPAYCPTE.VPNAME AS ENTITY, DTSPAYAGENCE.LIBBANK, {0} AS CLOSINGDATE, " +
                    "E.IDRPT AS IDSTMT, E.REPORTENTRYID AS STATEMENTENTRYID, E.IDENTRY, E.BTCINTERNE AS TYPE, " +
                    "(CASE WHEN E.REFERENCE IS NULL OR E.REFERENCE = N'' THEN CASE WHEN E.PAYMENTINFORMATIONID IS NULL OR E.PAYMENTINFORMATIONID = N'' THEN E.ACCOUNTSERVICERREFERENCE ELSE E.PAYMENTINFORMATIONID END ELSE E.REFERENCE END) AS REFERENCE, " +
                    "E.ADDITIONNALENTRYINFORMATION AS DESCRIPTION, E.CURRENCY, " +
                    "E.AMOUNT * CASE WHEN CASE WHEN E.REVERSALINDICATOR = 1 THEN CASE WHEN E.CREDITINDICATOR = 1 THEN 0 ELSE 1 END ELSE E.CREDITINDICATOR END = 0 THEN -1 ELSE 1 END AS AMOUNT, " +
                    "{1} AS BOOKINGDATETIME, {2} AS VALUEDATETIME, (SELECT COUNT(*) FROM DTSACCTRPT_ENTRYDETAILS D WHERE D.IDENTRY = E.IDENTRY) AS NBDETAILS, " +
                    "E.BALANCE * CASE WHEN E.BALANCEINDICATOR = 0 THEN -1 ELSE 1 END AS SIGNEDBALANCE, " +
                    "E.REVERSALINDICATOR AS RESERVALINDICATOR, E.BTCDOMAINCODE AS BANKTRANSACTIONCODE, E.BTCFAMILYCODE AS BANKTRANSACTIONFAMILYCODE, E.BTCSUBFAMILYCODE AS BANKTRANSACTIONSUBFAMILYCODE, " +
                    "E.BTCLOCALCODE AS BANKTRANSACTIONLOCALCODE, E.PAYMENTINFORMATIONID, E.ACCOUNTSERVICERREFERENCE, " +
                    "E.INSTRUCTEDAMOUNT, E.INSTRUCTEDAMOUNTCURRENCY, E.INSTRUCTEDAMOUNTSOURCECURRENCY, E.INSTRUCTEDAMOUNTTARGETCURRENCY, E.INSTRUCTEDAMOUNTUNITCURRENCY, E.INSTRUCTEDAMOUNTEXCHANGERATE, E.INSTRUCTEDAMOUNTEXCHANGECONTRA, E.INSTRUCTEDAMOUNTQUOTATIONDATE, " +
                    "E.TRANSACTIONAMOUNT, E.TRANSACTIONAMOUNTCURRENCY, E.TRANSACTIONAMOUNTSOURCECURRENC, E.TRANSACTIONAMOUNTTARGETCURRENC, E.TRANSACTIONAMOUNTEXCHANGERATE, E.TRANSACTIONAMOUNTQUOTATIONDATE, " +
                    "E.COUNTERVALUEAMOUNT, E.COUNTERVALUEAMOUNTCURRENCY, E.COUNTERVALUEAMOUNTSOURCECURREN, E.COUNTERVALUEAMOUNTTARGETCURREN, E.COUNTERVALUEAMOUNTEXCHANGERATE, E.COUNTERVALUEAMOUNTQUOTATIONDAT " +
                    "FROM DTSACCTRPT_ENTRY E, DTSACCTRPT_REPORT RPT, DTSPAYCPTE, DTSPAYAGENCE " +
                    "WHERE E.IDRPT = RPT.IDRPT AND DTSPAYCPTE.COMPTE = RPT.LOCALACCOUNTID AND DTSPAYAGENCE.CODEAGENCE = DTSPAYCPTE.CODEAGENCE " +
                    "AND RPT.VPNAME {3} AND DTSPAYCPTE.VPNAME {4} AND DTSPAYAGENCE.LIBBANK {5} AND DTSPAYCPTE.COMPTE {6}",
                    m_CastTimeStampFieldToSQLDate("RPT.CREATIONDATETIME", l_bOracle), m_CastTimeStampFieldToSQLDate("E.BOOKINGDATETIME", l_bOracle), m_CastTimeStampFieldToSQLDate("E.VALUEDATETIME", l_bOracle),
                    m_strOriginRights, m_strCompanyRights, m_strBankBicRights, m_strCpteRights);
                string l_strFrom = string.Format("({0}) T WHERE LOCALACCOUNTID IS NOT NULL {1}", l_strSelect, l_strWhere);

                l_oConn.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
                l_oCmd.ActiveConnection = l_oConn;
                l_oCmd.CommandText = string.Format("SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY {0}) SQLROWNUM, T.* FROM {1}) TAB WHERE TAB.SQLROWNUM BETWEEN {2} AND {3}",
                    m_GetTransactionSortedOrder(p_oParams.sortedColumn ?? "", p_oParams.sortOrder), l_strFrom,
                    (p_oParams.currentPage - 1) * p_oParams.pageSize + 1, p_oParams.currentPage * p_oParams.pageSize);
                object l_oRecordsAffected;
                l_oRs = l_oCmd.Execute(out l_oRecordsAffected, Type.Missing, -1);
                while (!l_oRs.EOF)
                {
                    IntradayTransaction l_oTransaction = new IntradayTransaction();
                    m_FillIntradayTransaction(l_oTransaction, l_oRs, p_oLoggedUser.GetUserLanguageCulture(), l_lstCcy);
                    l_lstTransactions.Add(l_oTransaction);
                    l_oRs.MoveNext();
                }
                l_oRs.Close();

                if (p_oParams.bGetCount)
                {
                    Command l_oCmdCount = new Command();
                    l_oCmdCount.ActiveConnection = l_oConn;
                    l_oCmdCount.CommandText = string.Format("SELECT COUNT(*) FROM {0}", l_strFrom);
                    l_oRs = l_oCmdCount.Execute(out l_oRecordsAffected, Type.Missing, -1);
                    if (!l_oRs.EOF)
                        p_iCount = Convert.ToInt32(l_oRs.Fields[0].Value);
                }
                l_oConn.Close();
                l_oConn = null;
            }
            catch (Exception e)
            {
                if (l_oConn != null && l_oConn.State == (int)ObjectStateEnum.adStateOpen)
                    l_oConn.Close();
                throw e;
            }
            return l_lstTransactions;
        }

        // yyyy-MM-dd bounds, the lower one inclusive and the upper one exclusive.
        private static string m_DateFilter(string p_strColumn, string p_strFrom, string p_strTo, UMAPIUser p_oLoggedUser)
        {
            string l_strWhere = "";
            if (p_strFrom != null) l_strWhere += string.Format(" AND {0} >= {1}", p_strColumn, Schema.SQLDate(DateTime.ParseExact(p_strFrom, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
            if (p_strTo != null) l_strWhere += string.Format(" AND {0} < {1}", p_strColumn, Schema.SQLDate(DateTime.ParseExact(p_strTo, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup));
            return l_strWhere;
        }
    }
}

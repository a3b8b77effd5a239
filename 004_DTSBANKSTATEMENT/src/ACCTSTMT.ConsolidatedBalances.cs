/*
 * Builds a paged SQL query that totals per-account balances and variations into one row per
 * account group and origin, and reads each row into an AccountConsolidatedBalance. Request filters
 * are appended as string literals with single quotes doubled. The same grouped table text is
 * reused for an unpaged row count when asked. The histo filler formats historical consolidated
 * rows with the group currency's decimal count, and leaves amounts unset when the group mixes
 * currencies.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ADODB;
using DORTAREN.SERVEROBRLib;
using UMAPILib;

namespace DTSBANKSTATEMENT
{
    public partial class ACCTSTMT
    {
		#region Consilidated Balances 

		public List<AccountConsolidatedBalance> AccountConsolidatedBalancesList(UMAPIUser p_oLoggedUser, sqlparamsbal p_oParams, ref int p_iCount, bool p_bOpeDate, bool p_bUseIntradays)
		{
			List<AccountConsolidatedBalance> returnlist = new List<AccountConsolidatedBalance>();

			Connection cnx = null;


			try
			{
				Currency currency = new Currency();
				// The user's language code picks the locale ID for currency lookup: "0C" gives
				// 1036, "0A" gives 1034, and any other value gives 1033.
				List<Ccy> l_lstCcy = currency.GetCcyList((p_oLoggedUser.Lang == "0C") ? 1036 : ((!(p_oLoggedUser.Lang == "0A")) ? 1033 : 1034));

				string sqlrequestwhere = "";
				string l_strDate = "";
				string l_d_minus_1 = "";

				// Each group name is wrapped as N'...' with quotes doubled, so O'Brien becomes
				// N'O''Brien'; these conditions apply to the outer LST alias, after grouping.
				if (p_oParams.filter.groups != null)
					sqlrequestwhere += string.Format(" AND LST.GRPNAME IN ({0})", string.Join(",", p_oParams.filter.groups.Select(g => string.Format("N'{0}'", g.Replace("'", "''"))).ToArray()));
				if (p_oParams.filter.origin != null)
					sqlrequestwhere += string.Format(" AND LST.ORIGIN = N'{0}'", p_oParams.filter.origin.Replace("'", "''"));
				if (p_oParams.filter.creditindicator != null)
				{
					// Only "0" selects groups with a negative closing total; any other non-null
					// value selects zero or positive totals.
					if (p_oParams.filter.creditindicator == "0")
						sqlrequestwhere += string.Format(" AND LST.CALC_CLOSINGBALANCEAMOUNT < 0");
					else
						sqlrequestwhere += string.Format(" AND LST.CALC_CLOSINGBALANCEAMOUNT >= 0");
				}

				// The search date must match yyyy-MM-dd exactly, or ParseExact throws and the
				// catch below rethrows. The day before it is passed with it to the balance SQL.
				DateTime searchdateto = DateTime.ParseExact(p_oParams.filter.searchdateto, "yyyy-MM-dd", CultureInfo.InvariantCulture);
				bool l_bIsOracle = p_oLoggedUser.IsOracleConnection();

				l_strDate = m_CastDateTimeToSQLDate(searchdateto, l_bIsOracle);
				l_d_minus_1 = m_CastDateTimeToSQLDate(searchdateto.AddDays(-1d), l_bIsOracle);

				cnx = new Connection() as Connection;
				cnx.Open(p_oLoggedUser.ActiveConnection, "", "", -1);

				Command cmd = new Command() as Command;
				cmd.ActiveConnection = cnx;

				// When a group holds accounts in several currencies, MIN and MAX differ, so the
				// currency becomes NULL and every summed amount becomes 0 rather than adding
				// different currencies. Type columns count accounts whose type is 4 or 3 only in
				// operation-date mode and are 0 otherwise. A group is used only if it is public or
				// owned by the user code. Its accounts come from three member kinds in
				// DTSGROUP_ELEMT: subtype 0 by VPNAME, 1 by bank label, and 2 by account number.
				string withtable = string.Format(@"(SELECT GRPNAME,ORIGIN,CASE WHEN MIN(ACCOUNTCURRENCY) <> MAX(ACCOUNTCURRENCY) THEN NULL ELSE MIN(ACCOUNTCURRENCY) END AS ACCOUNTCURRENCY, COUNT(*) AS NBACCOUNTS, " + (p_bOpeDate ? @"SUM(CASE WHEN TYPE_CLOSINGBALANCEAMOUNT = 4 THEN 1 ELSE 0 END)" : @"0") + " AS TYPE_CLOSINGBALANCEAMOUNT" +
				", " + (p_bOpeDate ? @"SUM(CASE WHEN NEXT_TYPE_CLOSINGBALANCEAMOUNT = 4 THEN 1 ELSE 0 END)" : @"0") + " AS NEXT_TYPE_CLOSINGBALANCEAMOUNT" +
				", " + (p_bOpeDate ? @"SUM(CASE WHEN TYPE_VARIATION = 3 THEN 1 ELSE 0 END)" : @"0") + " AS TYPE_VARIATION" +
				", " + (p_bOpeDate ? @"SUM(CASE WHEN NEXT_TYPE_VARIATION = 3 THEN 1 ELSE 0 END)" : @"0") + " AS NEXT_TYPE_VARIATION" +
				@", CASE WHEN MIN(ACCOUNTCURRENCY) <> MAX(ACCOUNTCURRENCY) THEN 0 ELSE SUM(CALC_CLOSINGBALANCEAMOUNT) END AS CALC_CLOSINGBALANCEAMOUNT,CASE WHEN MIN(ACCOUNTCURRENCY) <> MAX(ACCOUNTCURRENCY) THEN 0 ELSE SUM(NEXT_CALC_CLOSINGBALANCEAMOUNT) END AS NEXT_CALC_CLOSINGBALANCEAMOUNT,CASE WHEN MIN(ACCOUNTCURRENCY) <> MAX(ACCOUNTCURRENCY) THEN 0 ELSE SUM(CALC_VARIATION) END AS CALC_VARIATION,CASE WHEN MIN(ACCOUNTCURRENCY) <> MAX(ACCOUNTCURRENCY) THEN 0 ELSE SUM(NEXT_CALC_VARIATION) END AS NEXT_CALC_VARIATION FROM ({0} ", p_bOpeDate ? m_GetBalanceSQL(l_d_minus_1, l_strDate, true, l_bIsOracle, p_bUseIntradays) : m_GetBalanceValueSQL(l_d_minus_1, l_strDate, true, l_bIsOracle, p_bUseIntradays)) +
				string.Format(@") T, DTSGROUP WHERE (DTSGROUP.GRPPUBLIC <> 0 OR DTSGROUP.GRPOWNER = N'{0}') AND T.LOCALACCOUNTID IN (SELECT COMPTE FROM DTSPAYCPTE
					 WHERE VPNAME IN (SELECT CAST(TVARCHAR AS NCHAR(128)) FROM DTSGROUP_ELEMT WHERE DTSGROUP_ELEMT.GRPNAME = DTSGROUP.GRPNAME AND DTSGROUP.GRPTYPE = 0 AND DTSGROUP.GRPSUBTYPE = 0)
					 UNION all
					 SELECT COMPTE FROM DTSPAYCPTE,DTSPAYAGENCE
                     WHERE DTSPAYCPTE.CODEAGENCE = DTSPAYAGENCE.CODEAGENCE AND LIBBANK IN (SELECT TVARCHAR FROM DTSGROUP_ELEMT WHERE DTSGROUP_ELEMT.GRPNAME = DTSGROUP.GRPNAME AND DTSGROUP.GRPTYPE = 0 AND DTSGROUP.GRPSUBTYPE = 1)
					 union all
					 SELECT COMPTE FROM DTSPAYCPTE WHERE COMPTE IN (SELECT CAST(TVARCHAR AS NCHAR(50)) FROM DTSGROUP_ELEMT WHERE DTSGROUP_ELEMT.GRPNAME = DTSGROUP.GRPNAME AND DTSGROUP.GRPTYPE = 0 AND DTSGROUP.GRPSUBTYPE = 2)) ", (p_oLoggedUser.Code ?? "").Replace("'", "''")) +
				(p_oParams.filter.account == null ? "" : string.Format(" AND LOCALACCOUNTID LIKE N'%{0}%'", p_oParams.filter.account.Replace("'", "''"))) +
				(p_oParams.filter.banks == null ? "" : string.Format(" AND LIBBANK IN ({0})", string.Join(",", p_oParams.filter.banks.Select(b => string.Format("N'{0}'", b.Replace("'", "''"))).ToArray()))) +
				(p_oParams.filter.description == null ? "" : string.Format(" AND LIBBANK IN (SELECT LIBBANK FROM DTSPAYAGENCE WHERE ({0} = LIBBANK) LIKE N'%{1}%')", this.m_strBankDesc, p_oParams.filter.description.Replace("'", "''"))) +
				string.Format(@" GROUP BY GRPNAME,ORIGIN) LST WHERE GRPNAME IS NOT NULL {0}", sqlrequestwhere);


				// currentPage is 1-based. For example, page 3 with pageSize 20 keeps row numbers
				// 41 to 60 in the chosen sort order.
				cmd.CommandText = string.Format("SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY {0}) SQLROWNUM, LST.* FROM {3}) TAB" +
                    " WHERE TAB.SQLROWNUM BETWEEN {1} AND {2}",
					m_GetConsolidatedBalanceSortedOrder(p_oParams.sortedColumn, p_oParams.sortOrder),
					(p_oParams.currentPage - 1) * p_oParams.pageSize + 1,
					p_oParams.currentPage * p_oParams.pageSize,
					withtable);


				Recordset rsResult = new Recordset() as Recordset;
				object objRecordsAffected;
				rsResult = (Recordset)cmd.Execute(out objRecordsAffected, Type.Missing, -1);
				while (!rsResult.EOF)
				{
					AccountConsolidatedBalance account = new AccountConsolidatedBalance();
					m_FillAccountConsolidatedBalance(account, rsResult, p_oLoggedUser.GetUserLanguageCulture(), l_lstCcy);
					returnlist.Add(account);
					rsResult.MoveNext();
				}

				rsResult.Close();
				cmd = null;

				// The count query runs over the same grouped table without paging, so it totals
				// every matching group. When bGetCount is false, p_iCount keeps the caller's
				// value.
				if (p_oParams.bGetCount)
				{
					// count all the rows
					Command cmdCount = new Command() as Command;
					cmdCount.ActiveConnection = cnx;
					cmdCount.CommandText = string.Format("SELECT COUNT(*) FROM {0}", withtable);

					rsResult = (Recordset)cmdCount.Execute(out objRecordsAffected, Type.Missing, -1);

					if (!rsResult.EOF)
						p_iCount = (int)rsResult.Fields[0].Value;
				}

				cnx.Close();
				cnx = null;
			}
			catch (Exception ex)
			{
				// The connection is closed only when it is still open, because the failure may
				// have happened before or during Open.
				if ((cnx != null) && (cnx.State == (int)ADODB.ObjectStateEnum.adStateOpen))
					cnx.Close();

				throw ex;
			}

			return returnlist;
		}

		#endregion


		#region Account Consilidated Balance

		/// <summary>
		/// Fills one historical row. evtdate uses the culture's short date pattern and nbaccounts
		/// is always set. A NULL currency marks a mixed-currency group, and in that case balance,
		/// variation and their types stay at their defaults. Otherwise the currency's decimal count
		/// builds the format, so 2 gives "N2" and 1234.5 prints as 1,234.50 in en-US.
		/// </summary>
		private static void m_FillAccountConsolidatedBalanceHisto(AccountConsolidatedBalanceHisto p_oAccountConsolidatedBalanceHisto, Recordset p_oRs, CultureInfo culture, List<Ccy> l_lstCcy)
		{
			p_oAccountConsolidatedBalanceHisto.evtdate = ((DateTime)p_oRs["EVTDATE"]).ToString("d", culture);
			p_oAccountConsolidatedBalanceHisto.nbaccounts = (int)p_oRs["NBACCOUNTS"];
			if ((DBNull.Value != (object)p_oRs["ACCOUNTCURRENCY"]))
			{
				short l_iDecimal = m_GetCurrencynbDec(l_lstCcy, p_oRs["ACCOUNTCURRENCY"]);
				p_oAccountConsolidatedBalanceHisto.balance = ((decimal)p_oRs["BALANCE"]).ToString(string.Format("N{0}", l_iDecimal), culture);
				p_oAccountConsolidatedBalanceHisto.typebalance = (int)p_oRs["TYPE_BALANCE"];
				p_oAccountConsolidatedBalanceHisto.variation = ((decimal)p_oRs["VARIATION"]).ToString(String.Format("N{0}", l_iDecimal), culture);
				p_oAccountConsolidatedBalanceHisto.typevariation = (int)p_oRs["TYPE_VARIATION"];
			}
		}
		#endregion
	}
}

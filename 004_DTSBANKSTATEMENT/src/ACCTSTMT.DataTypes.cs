/*
 * Holds the data types for the statement module, plus a few helpers that work with them. The
 * filter and paging classes carry search criteria into balance and transaction queries. The result
 * classes carry balance, balance-history and transaction rows, with amounts and dates held as
 * strings. TransactionList_Filter checks each transaction filter condition against per-field
 * rules. The per-user options are read from and written to DTSACCTSTMT_USERPREF through ADODB.
 * PublishingPdf turns numeric ids into a WHERE clause and runs an edition through CFFmtRun. It
 * uses m_UpdateWorkType to build the flag word it passes, and the class's DsnFi and Debug members.
 */
using ADODB;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UMAPILib;

using CFFMTMODLib;

using System.ComponentModel.DataAnnotations;


using Sage.SCDTSCommonLib;

namespace DTSBANKSTATEMENT
{
    public partial class ACCTSTMT
	{
        private static string _NULL_ = "#NULL#";

        /// <summary>
        /// Pairs an integer type code with a string value. Both fields start at their defaults (0
        /// and null) until set.
        /// </summary>
        public class AdditionalElement
        {
			public Int32 type;
			public String value;
        }

        //
        // consolidated account balance and balance history
        #region Balance

        public class sqlfilterbal
        {
			/// <summary>
			/// Every criterion starts null (or false for bMatchExactAccount), so a caller fills in
			/// only the ones it wants. Multi-valued criteria (entities, banks, groups) sit beside
			/// their single-valued counterparts.
			/// </summary>
			public String origin = null;
			public List<String> entities = null;
			public String bank = null;
			public List<String> banks = null;
			public String group = null;
			public List<String> groups = null;
			public String creditindicator = null;

			public String account = null;
			public String accountcurr = null;
			public Boolean bMatchExactAccount = false;

			public String description = null;
			/// <summary>
			/// Date and closing-balance ranges are from/to pairs held as strings, not parsed
			/// values.
			/// </summary>
			public String searchdatefrom = null;
			public String searchdateto = null;

			public String searchclosbalfrom = null;
			public String searchclosbalto = null;
		}

		/// <summary>
		/// Sorting and paging settings for a balance query, wrapping a sqlfilterbal. The filter is
		/// null until assigned, and the integer fields default to 0.
		/// </summary>
		public class sqlparamsbal
		{
			public String sortedColumn;
			public String sortOrder;
			public Int32 pageSize;
			public Int32 currentPage;
			public sqlfilterbal filter = null;
			public Boolean bGetCount;
		}

		// object to handle consolidated account balance
		public class AccountConsolidatedBalance
		{
            /// <summary>
            /// Each calculated amount and variation has a "next" twin, and each amount has an
            /// integer type field alongside it. The amounts are strings, so accountcurrnbdec is
            /// carried separately as a decimal count.
            /// </summary>
            public string group;
            public string accountcurr;
            public int accountcurrnbdec;

            public int nbaccounts;

            public string origin;
            public string calcclosingamount;
            public string nextcalcclosingamount;
            public int typeclosingamount;
            public int nexttypeclosingamount;
            public string calcvariation;
            public string nextcalcvariation;
            public int typevariation;
            public int nexttypevariation;
        }

        // object to handle consolidated account balance history
        public class AccountConsolidatedBalanceHisto
        {
            /// <summary>
            /// One history point: a date, the balance and variation as strings, each with its
            /// integer type, and the number of accounts counted.
            /// </summary>
            public string evtdate;
            public string balance;
            public int typebalance;
            public string variation;
            public int typevariation;
            public int nbaccounts;
        }

		// object to handle bank account balance
		public class AccountBankBalance
		{
            /// <summary>
            /// Same current/next pairing as AccountConsolidatedBalance, but keyed by bank and
            /// description instead of group.
            /// </summary>
            public string accountcurr;
            public int accountcurrnbdec;

            public int nbaccounts;

            public string description;
            public string origin;
			public string bank;
			public string calcclosingamount;
			public string nextcalcclosingamount;
			public int typeclosingamount;
			public int nexttypeclosingamount;
			public string calcvariation;
			public string nextcalcvariation;
			public int typevariation;
			public int nexttypevariation;
		}

		// object to handle bank account balance history
		public class AccountBankBalanceHisto
		{
            public string evtdate;

            public string balance;

            public int typebalance;

            public string variation;

            public int typevariation;

            public int nbaccounts;
        }

        // object to handle account balance
        public class AccountBalance
		{
			/// <summary>
			/// Per-account figures in parallel sets: current period, "next" period, and "intra"
			/// counterparts. Each set has debit/credit totals (strings) and debit/credit counts
			/// (Int32).
			/// </summary>
			public String account;

			public String accountcurr;

			public Int32 accountcurrnbdec;

			public String description;

			public String origin;

			public String entity;

			public String bank;

			public String openingamount;

			public String closingamount;

			public String closingdate;

			public String totaldebit;

			public String totalcredit;

			public Int32 nbdebit;

			public Int32 nbcredit;

			public String lastclosingamount;

			public String lastclosingdate;

			public String nextopeningdate;

			public String nextclosingdate;

			public String nextopeningamount;

			public String nextclosingamount;

			public String nexttotaldebit;

			public String nexttotalcredit;

			public Int32 nextnbdebit;

			public Int32 nextnbcredit;

			public String othertotal;

			public String intratotaldebit;

			public String intratotalcredit;

			public Int32 intranbdebit;

			public Int32 intranbcredit;

			public String intranexttotaldebit;

			public String intranexttotalcredit;

			public Int32 intranextnbdebit;

			public Int32 intranextnbcredit;

			public String intraothertotal;

			public String calcclosingamount;

			public String nextcalcclosingamount;

			public Int32 typeclosingamount;

			public Int32 nexttypeclosingamount;

			public String calcvariation;

			public String nextcalcvariation;

			public Int32 typevariation;

			public Int32 nexttypevariation;
		}

        // object to handle account balance history
        public class AccountBalanceHisto
        {
            /// <summary>
            /// History row for one account, with balanceinitdate and balanceinitamount beside the
            /// running balance. It also has totals and counts split into ordinary and intra
            /// figures.
            /// </summary>
            public String evtdate;

            public String balance;

            public String balanceinitdate;

            public String balanceinitamount;

            public Int32 typebalance;

            public String othertotal;

            public String intraothertotal;

            public String variation;

            public Int32 typevariation;

            public String totaldebit;

            public String totalcredit;

            public Int32 nbdebit;

            public Int32 nbcredit;

            public String intratotaldebit;

            public String intratotalcredit;

            public Int32 intranbdebit;

            public Int32 intranbcredit;
        }

        #endregion

        //
        // transaction
        #region Transaction

        public class sqlfiltertrn
        {
			/// <summary>
			/// Every criterion defaults to null, or false for bMatchExactAccount. Each
			/// searchXamountN field has a matching searchXamountNtype string next to it, so amount
			/// ranges come in pairs of operator and value.
			/// </summary>
			public String origin = null;
			public String entity = null;
			public String bank = null;
			public String creditindicator = null;
			public String type = null;
			public String account = null;
			public String accountcurr = null;
			public Boolean bMatchExactAccount = false;
			public String libbank = null;
			public String showcorrect = null;
			public String anomaly = null;

			public String searchbookingdatefrom = null;
			public String searchbookingdateto = null;
			public String searchvaluedatefrom = null;
			public String searchvaluedateto = null;
			public String searchamount1type = null;
			public String searchamount1 = null;
			public String searchamount2type = null;
			public String searchamount2 = null;
			public String searchdescription = null;
			public String searchreference = null;
			public String searchchecknum = null;
			public String searchinstrid = null;
			public String searchendid = null;
			public String searchtrnid = null;
			public String searchpayinfoid = null;
			public String searchaccsrvref = null;
			public String searchmdteid = null;
			public String searchdebname = null;
			public String searchcredname = null;
			public String searchtrnamount1type = null;
			public String searchtrnamount1 = null;
			public String searchtrnamount2type = null;
			public String searchtrnamount2 = null;
			public String searchinstramount1type = null;
			public String searchinstramount1 = null;
			public String searchinstramount2type = null;
			public String searchinstramount2 = null;
			public String searchcontramount1type = null;
			public String searchcontramount1 = null;
			public String searchcontramount2type = null;
			public String searchcontramount2 = null;
			public String searchtrnamountcurr = null;
			public String searchinstramountcurr = null;
			public String searchcontramountcurr = null;
			/// <summary>
			/// Generic conditions of the FilterCondition type, the same type
			/// TransactionList_Filter.Validate checks one at a time.
			/// </summary>
			public List<FilterCondition> value = null;
		}

		/// <summary>
		/// Sorting and paging settings for a transaction query, wrapping a sqlfiltertrn that is
		/// null until assigned.
		/// </summary>
		public class sqlparamstrn
		{
			public String sortedColumn;
			public String sortOrder;
			public Int32 pageSize;
			public Int32 currentPage;
			public sqlfiltertrn filter = null;
			public Boolean bGetCount;
		}

		public class Charge
		{
			/// <summary>
			/// One charge line, with every amount, currency and rate held as a string.
			/// </summary>
			public String chgtype;

			public String chgamnt;

			public String chgcurr;

			public String chgtrat;

			public String chgtamnt;

			public String chgtcurr;

			public String chgtotchamnt;

			public String chgtotchcurr;

			public String chgrat;

			public String chgbear;

			public String chgtid;
		}

		public class Interest
		{
			public String inttype;

			public String intamnt;

			public String intcurr;
		}

		public class OtherInfos
		{
			/// <summary>
			/// Extended details of a transaction, all held as strings. The amounts come in three
			/// groups (instr, trn, cont), each with currency, exchange rate and quote date.
			/// </summary>
			public String otherdesc;

			public String msgident;

			public String etoeid;

			public String instrid;

			public String trnid;

			public String chknum;

			public String mdtid;

			public String revindic;

			public String btcode;

			public String btfamcod;

			public String btsubfamcod;

			public String btloccod;

			public String btloccodiss;

			public String payinfoid;

			public String accsrvref;

			public String subtofee;

			public String instramount;

			public String instramountcurr;

			public String instramountsrccurr;

			public String instramounttgtcurr;

			public String instramountunicurr;

			public String instramountexchrate;

			public String instramountexchcont;

			public String instramountquotdate;

			public String trnamount;

			public String trnamountcurr;

			public String trnamountsrccurr;

			public String trnamounttgtcurr;

			public String trnamountunicurr;

			public String trnamountexchrate;

			public String trnamountexchcont;

			public String trnamountquotdate;

			public String contamount;

			public String contamountcurr;

			public String contamountsrccurr;

			public String contamounttgtcurr;

			public String contamountunicurr;

			public String contamountexchrate;

			public String contamountexchcont;

			public String contamountquotdate;

			public String netofch;

			public String availdate;

			public String availnbdays;

			public String debname;

			public String debaddr;

			public String debid;

			public String debcode;

			public String debacc;

			public String debaccid;

			public String ultdebname;

			public String ultdebaddr;

			public String ultdebid;

			public String ultdebcode;

			public String credname;

			public String credaddr;

			public String credid;

			public String credcode;

			public String credacc;

			public String credaccid;

			public String ultcredname;

			public String ultcredaddr;

			public String ultcredbic;

			public String ultcredid;

			public String ultcredcode;

			public String purpcode;

			public String reminfo;

			public String reminforef;

			public String remid;

			public String intbksettdate;

			public String xamount;

			public String xtype;

			public String xrate;

			public String xbamountcurr;

			public String xbamount;

			public String xtamountcurr;

			public String xtamount;

			public String rinfocode;

			public String rinfobic;

			public String rinforcode;

			public String nature;

			public String decimxchgrate;

			public String xchgrate;

			public String seqrep;

			/// <summary>
			/// Both lists have no initializer, so they stay null until a caller creates them.
			/// </summary>
			public List<Charge> charges;

			public List<Interest> inters;
		}

		public class AccountTransaction
		{
			public String account;

			public String accountcurr;

			public String origin;

			public String entity;

			public String bank;

			public String closingdate;

			/// <summary>
			/// identry is the key that PublishingPdf's TRNACCOUNT filter matches against
			/// dtsacctstmt_entry.IDENTRY.
			/// </summary>
			public Int32 identry;

			public Int32 intra;

			public String type;

			public String reference;

			public String description;

			public String amount;

			public String currency;

			public String bookingdate;

			public String valuedate;

			public Int32 nbdetails;

			/// <summary>
			/// Stays null until set, so readers must check it before using the detail fields.
			/// </summary>
			public OtherInfos otherinfos;

			public Int32 afanoid;

			public String afanodesc;
		}


		public partial class TransactionList_Filter : ISXSAFilter
		{
			/// <summary>
			/// Applies one rule per field name, and lets any other field through unchecked. Length
			/// limits are inclusive. An account of 34 characters passes and 35 fails, while type
			/// must be exactly 12 characters. Any exception inside, including one thrown by the
			/// attribute validators, is replaced by the generic "Incorrect filter value." message,
			/// so the caller never learns which field failed.
			/// </summary>
			public override void Validate(FilterCondition condition)
			{
				try
				{
					switch (condition.field)
					{
						case "origin":
						case "entity":
						case "bank":
							foreach (String f in condition.values)
							{
								if (f.Length > 128)
									throw new Exception(condition.field);
							}
							break;

						case "libbank":
							foreach (String f in condition.values)
							{
								if (f.Length > 255)
									throw new Exception(condition.field);
							}
							break;

						case "account":
							foreach (String f in condition.values)
							{
								if (f.Length > 34)
									throw new Exception(condition.field);
							}
							break;

						case "showcorrect":
							// showcorrect values must each be one of HIDE, SHOW or ONLY, checked
							// value by value.
							EnsureElementInListAttribute att1 = new EnsureElementInListAttribute(new String[] { "HIDE", "SHOW", "ONLY" });
							foreach (String f in condition.values)
							{
								att1.Validate(f, condition.field);
							}
							break;

						case "amount":
							// For amount and the two date fields, the whole values collection goes
							// to a single DataTypeAttribute.Validate call instead of a per-item
							// loop.
							DataTypeAttribute att2 = new DataTypeAttribute(DataType.Currency);
							att2.Validate(condition.values, condition.field);
							break;

						case "bookingdate":
						case "valuedate":
							DataTypeAttribute att3 = new DataTypeAttribute(DataType.DateTime);
							att3.Validate(condition.values, condition.field);
							break;

						case "creditindicator":
							// creditindicator accepts only the strings "0" and "1".
							EnsureElementInListAttribute att5 = new EnsureElementInListAttribute(new String[] { "0", "1"});
							foreach (String f in condition.values)
							{
								att5.Validate(f, condition.field);
							}
							break;

						case "type":
							foreach (String f in condition.values)
							{
								if (f.Length != 12)
									throw new Exception(condition.field);
							}
							break;

						case "anomaly":
							// Only the operator is checked here, never the values. The condition
							// passes when condition.op contains at least one of the opEqual
							// strings.
							if (!opEqual.Any(condition.op.Contains))
							{
								throw new Exception(condition.field);
							}

							break;

						case "currency":
							foreach (String f in condition.values)
							{
								if (f.Length > 3)
									throw new Exception(condition.field);
							}
							break;

						case "reference":
						case "description":
							foreach (String f in condition.values)
							{
								if (f.Length > 35)
									throw new Exception(condition.field);
							}
							break;

						default:
							break;
					}
				}
				catch (Exception)
				{
					// The original exception, including the field name it carried as its message,
					// is discarded here.
					throw new Exception("Incorrect filter value.");
				}
			}
			/// <summary>
			/// Returns true for six field names. Fields such as account, amount or currency are
			/// still validated above but return false here.
			/// </summary>
			public override bool isCustomCondition(String field)
			{
				return (field == "showcorrect" || field == "creditindicator" || field == "type" || field == "anomaly" || field == "reference" || field == "description");
			}
		}


		#endregion

		#region AccountOptions

		/// <summary>
		/// Doubles each single quote so the value can sit inside an N'...' literal; for example,
		/// O'Neil becomes O''Neil. A null input returns null, which String.Format renders as an
		/// empty string.
		/// </summary>
		private static String m_SqlEscape(String value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// The caller's list is replaced before the connection opens, so after a failure it is left
		/// as a new, empty or partly filled list. Rows are appended in recordset order. On error
		/// the connection is closed if it is open, and the exception is rethrown.
		/// </summary>
		public void AccountOptionsGet(UMAPIUser p_oLoggedUser, ref List<AccountOption> options)
		{
			ADODB.Connection oConnection;
			ADODB.Command oCommand;
			ADODB.Recordset oRecordset;

			oConnection = new ADODB.Connection();
			oCommand = new ADODB.Command();
			oRecordset = new ADODB.Recordset();

			options = new List<AccountOption>();

			try
			{
				oConnection.Open(p_oLoggedUser.ActiveConnection, "", "");

				oCommand.ActiveConnection = oConnection;
				oCommand.CommandText = String.Format("SELECT OPTNAME, OPTVALUE FROM DTSACCTSTMT_USERPREF WHERE USER_CODE  = N'{0}'", m_SqlEscape(p_oLoggedUser.Code));

				object recordsAffected;
				object missing = Type.Missing;
				oRecordset = (ADODB.Recordset) oCommand.Execute(out recordsAffected, ref missing, (Int32) ExecuteOptionEnum.adOptionUnspecified);
				while (!oRecordset.EOF)
				{
					// The indices 0 and 1 match the column order OPTNAME, OPTVALUE in the SELECT
					// above.
					AccountOption opt = new AccountOption
					{
						name = oRecordset[(object)0],
						value = oRecordset[(object)1],
					};
					options.Add(opt);
					oRecordset.MoveNext();
				}

				oCommand = null;
				oConnection.Close();
				oConnection = null;
			}
			catch (Exception ex)
			{
				if (oConnection != null)
					if (oConnection.State == (int) ObjectStateEnum.adStateOpen)
						oConnection.Close();
				throw ex;
			}
		}

		/// <summary>
		/// Replaces the user's whole option set: it deletes every row for the user code, then
		/// inserts one row per option, all inside a single transaction. The commit happens only
		/// after the last insert, so a failure midway rolls back and leaves the previous options in
		/// place. An empty list leaves the user with no stored options.
		/// </summary>
		public void AccountOptionsSave(UMAPIUser p_oLoggedUser, List<AccountOption> options)
		{
			ADODB.Connection oConnection;
			ADODB.Command oCommand;
			ADODB.Recordset oRecordset;

			oConnection = new ADODB.Connection();
			oCommand = new ADODB.Command();
			oRecordset = new ADODB.Recordset();

			object recordsAffected = Type.Missing;
			object missing;

			try
			{
				oConnection.Open(p_oLoggedUser.ActiveConnection, "", "");
				oConnection.BeginTrans();

				oCommand.ActiveConnection = oConnection;
				oCommand.CommandText = String.Format("DELETE FROM DTSACCTSTMT_USERPREF WHERE USER_CODE  = N'{0}'", m_SqlEscape(p_oLoggedUser.Code));
				missing = Type.Missing;
				oCommand.Execute(out recordsAffected, ref missing, (Int32) ExecuteOptionEnum.adExecuteNoRecords);

				for (Int32 i = 0; i < options.Count; i++)
				{
					// Each value goes through m_SqlEscape before being embedded in its literal,
					// because these statements are plain text with no parameters.
					oCommand.CommandText =
						String.Format("INSERT INTO DTSACCTSTMT_USERPREF(USER_CODE, OPTNAME, OPTVALUE) " +
									  "VALUES (N'{0}', N'{1}', N'{2}')",
									  m_SqlEscape(p_oLoggedUser.Code),
									  m_SqlEscape(options[i].name),
									  m_SqlEscape(options[i].value));
					missing = Type.Missing;
					oCommand.Execute(out recordsAffected, ref missing, (Int32) ExecuteOptionEnum.adExecuteNoRecords);
				}

				oCommand = null;
				oConnection.CommitTrans();
				oConnection.Close();
				oConnection = null;
			}
			catch (Exception ex)
			{
				if (oConnection != null)
				{
					// Rollback is attempted only when Open succeeded. If the connection never
					// opened, nothing is rolled back or closed.
					if (oConnection.State == (int) ObjectStateEnum.adStateOpen)
					{
						oConnection.RollbackTrans();
						oConnection.Close();
					}
				}
				throw ex;
			}
		}

		#endregion

		#region WorkType managment
		/// <summary>
		/// Rewrites bit index of workType and keeps only the low 8 bits. For example, 10 (00001010)
		/// with index 1 and false becomes 8, and 300 with any unchanged bit comes back as 44. The
		/// index must be 0 to 7, or the BitArray indexer throws.
		/// </summary>
		private void m_UpdateWorkType(ref Int32 workType, Int32 index, Boolean Value)
		{
			BitArray ws = new BitArray(8);

			for (Int32 i = 0; i < 8; i++)
			{
				// Splits out bits from least significant upward, so ws[0] is bit 0. Dividing
				// workType each time destroys it, which is why it is rebuilt below.
				ws[i] = ((workType % 2) == 0 ? false : true);
				workType = workType / 2;
			}
			ws[index] = Value;

			workType = 0;
			for (Int32 i = 0; i < 8; i++)
			{
				workType = 2 * workType;
				// Rebuilds from ws[7] down to ws[0], so each doubling shifts earlier bits left and
				// ws[0] lands in the lowest position.
				workType = workType + (ws[7 - i] ? 1 : 0);
			}

		}

		#endregion

        #region Pdf

		/// <summary>
		/// Checks every element before building anything, so an empty array or a non-integer id
		/// throws before a connection is opened. Elements are joined into an IN list on entry or
		/// statement ids, depending on p_strType. The edition is then run, and any non-zero result
		/// is turned into an exception carrying the error and trace text.
		/// </summary>
		public void PublishingPdf(String p_strType, String[] p_listElmnt, String l_strFilePath)
		{
			ADODB.Connection oConnection;

			String nomEdition = "RDC_EDITION";
			String nomFeuille = "";
			String l_strParam = "";

			String l_strErrorString = "";
			String l_strTrace = "";

			String filter = "";
			Int64 hr = 0;

			if (p_listElmnt.Length == 0)
				throw new Exception("Please select at least one element.");

			// Only strings that parse as Int64 are allowed, because they are concatenated directly
			// into the WHERE clause below.
			foreach (String elmnt in p_listElmnt)
			{
				Int64 id;
				if (!Int64.TryParse(elmnt, out id))
					throw new Exception("Invalid element.");
			}

			if (p_strType == "TRNACCOUNT")
			{
                // For example, TRNACCOUNT with ids "12" and "40" yields " WHERE
                // dtsacctstmt_entry.IDENTRY IN (12,40)".
                filter = " WHERE dtsacctstmt_entry.IDENTRY IN (";
                for (Int32 i = 0; i < p_listElmnt.Length; i++)
				{
					if (i == 0)
						filter += p_listElmnt[i];
					else
						filter += "," + p_listElmnt[i];
				}
                filter += ")";

                nomFeuille = "RDC_MOVEMENT_EDITION";
            }
            else if (p_strType == "STMTACCOUNT")
			{
                filter = " WHERE dtsacctstmt_statement.IDSTMT IN (";
                for (Int32 i = 0; i < p_listElmnt.Length; i++)
				{
					if (i == 0)
						filter += p_listElmnt[i];
					else
						filter += "," + p_listElmnt[i];
				}
                filter += ")";

                nomFeuille = "RDC_STATEMENT_EDITION";
            }
			else
			{
				throw new Exception("unknown type.");
			}

			// Builds five quoted arguments: an empty one, "P", the output path, the connection
			// string with its double quotes escaped as \", and the filter.
			l_strParam = " \"\" \"P\" \"" + l_strFilePath + "\" \"" + DsnFi.Replace("\"", "\\\"") + "\" \"" + filter + "\"";

			CFFmtRun oFmtRun = new CFFmtRun();
			/* Crée une connexion avec le serveur SQL */
			oConnection = new ADODB.Connection();
			// The connection is opened after the checks above, so invalid input never opens a
			// connection. It is closed once the run ends, whether or not it succeeds.
			oConnection.Open(DsnFi, "", "", (Int32) ADODB.ConnectOptionEnum.adConnectUnspecified);
			try
			{

			/* Binding connexion with CFForm */
			oFmtRun.ActiveConnection = oConnection;

			/* Ouverture de l'interpréteur */
			Int32 lId = oFmtRun.FMTConnect("DTS");
			// This inner try makes sure FMTDisconnect runs even if execution or trace reading
			// throws. The outer try then closes the connection.
			try
			{

			/* Création du Worktype */
			Int32 type = 10;

			// wt starts at 0, and clearing bits 1 and 3 leaves it at 0. The two calls only matter
			// if the starting value changes.
			Int32 wt = 0;
			/* réinitialise le résultat de la formule (ecran) */
			m_UpdateWorkType(ref wt, 1, false);
			/* réinitialise le résultat de la formule (enregistrement) */
			m_UpdateWorkType(ref wt, 3, false); 

			// The edition name is fixed; the sheet name chosen above decides between the movement
			// and statement layouts.
			hr = oFmtRun.FMTWorkExecute("DTS", nomEdition, nomFeuille, l_strParam, "", false, type, wt, Type.Missing);

			// The error text is fetched here, but the exception waits until after the trace is
			// read and the interpreter is disconnected, so both can go into the message.
			if (hr != 0)
			{
				Int32 l_Error;
				oFmtRun.FMTGetErrorString(out l_strErrorString, out l_Error);
				if (Debug) Console.WriteLine("PublishingPdf Error [" + l_strErrorString + "]");
			}
			/* Affiche la pile d'éxécution des opérations */
			l_strTrace = oFmtRun.FMTReadTraceEx();
			if (Debug) Console.WriteLine("PublishingPdf Trace [" + l_strTrace + "]");

			}
			finally
			{
			/* Disconnect */
			oFmtRun.FMTDisconnect(lId);
			}

			// hr keeps the execution result through the finally block, so the error surfaces only
			// after cleanup.
			if (hr != 0)
			{
				throw new Exception("PublishingPdf Error[" + l_strErrorString + "] Trace [" + l_strTrace + "]");
			}
			}
			finally
			{
				oConnection.Close();
			}
		}
        #endregion

    }
}

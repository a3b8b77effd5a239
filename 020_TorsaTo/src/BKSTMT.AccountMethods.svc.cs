using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Xml.Serialization;
using UMAPILib;
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;
using System.Xml.XPath;
using System.Data;
using System.Globalization;
using System.Text;
using Newtonsoft.Json;
using DORTAREN.SERVEROBRLib;
using System.IO;

namespace TorsaTo
{
	/// <summary>
	/// Description résumée de BKSTMT
	/// </summary>
	public partial class BKSTMT : IBKSTMT
	{
		#region Exposed Services

		/// <summary>
		/// AccountBalancesList est une fonction qui permet de retourner la liste des soldes des comptes bancaires
		///
		/// Pour cela, vous devez fournir les informations suivantes :
		///   – p_oReq (BKSTMT.AccountBalancesListReq) : BKSTMT.AccountBalancesListReq : la requête de demande de liste des soldes de compte.
		///     Cette requête sert principalement de filtre pour la sélection des soldes.
		///     Son contenu est décrit dans le document d'interface DTSBKSTMT.
		///
		/// La valeur de retour est le résultat de la fonction qui permet de retourner la liste des soldes des comptes correspondants au filtre
		///     BKSTMT.AccountBalancesListRep : la réponse de demande de liste des soldes de comptes correspondant à la requête
		///     Son contenu est décrit dans le document d'interface DTSBKSTMT
		///
		/// </summary>
		[SwaggerWcfTag("DTS - BANK STATEMENT")]
		public BKSTMT.AccountBalancesListRep AccountBalancesList(BKSTMT.AccountBalancesListReq p_oReq)
		{
			if (Debug)
			{
				System.Console.WriteLine("AccountBalancesList method has been called");
			}
			BKSTMT.AccountBalancesListRep oResult = new BKSTMT.AccountBalancesListRep();
			oResult.error = new BKSTMT.Erreur();
			try
			{
				// The right checked depends on balancetype: "0" needs _RIGHT_ACCOUNT_BALANCES_,
				// and any other value, including an empty one, needs the _VAL_ right. The same
				// choice is repeated below for the error number, so both must change together.
				if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)(p_oReq.filter.balancetype == "0" ? _RIGHT_ACCOUNT_BALANCES_ : _RIGHT_ACCOUNT_BALANCES_VAL_)))
				{
					// On a permission failure the error number is the right code itself rather
					// than an HResult, so callers can tell a refused right from a thrown
					// exception.
					oResult.error.number = p_oReq.filter.balancetype == "0" ? _RIGHT_ACCOUNT_BALANCES_ : _RIGHT_ACCOUNT_BALANCES_VAL_;
					oResult.error.description = _PERMISSION_ERROR_MSG_;
					return oResult;
				}

				string strAccountProfile = (string)m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKACCOUNT"].Profile;

				DTSBANKSTATEMENT.ACCTSTMT oAccount = new DTSBANKSTATEMENT.ACCTSTMT(m_objNavXmlWidget, strAccountProfile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKACCOUNT"].InitCatalog, m_oLoggedUser);
				oAccount.Debug = Debug;

				DTSBANKSTATEMENT.ACCTSTMT.sqlparamsbal oSqlParamsBal = new DTSBANKSTATEMENT.ACCTSTMT.sqlparamsbal();
				oSqlParamsBal.sortedColumn = p_oReq.sortedColumn;
				oSqlParamsBal.sortOrder = p_oReq.sortOrder;
				oSqlParamsBal.pageSize = p_oReq.pageSize;
				oSqlParamsBal.currentPage = p_oReq.currentPage;
				oSqlParamsBal.filter = new DTSBANKSTATEMENT.ACCTSTMT.sqlfilterbal();
				if (p_oReq.filter != null)
				{
					oSqlParamsBal.filter.origin = p_oReq.filter.origin;
					oSqlParamsBal.filter.entities = p_oReq.filter.entities;
					oSqlParamsBal.filter.banks = p_oReq.filter.banks;
					oSqlParamsBal.filter.groups = p_oReq.filter.groups;
					oSqlParamsBal.filter.creditindicator = p_oReq.filter.creditindicator;
					oSqlParamsBal.filter.account = p_oReq.filter.account;
					oSqlParamsBal.filter.accountcurr = p_oReq.filter.accountcurr;
					// Account matching is loose here for browsing; AccountBalancesCorrect sets it
					// to true for its ownership check, so the two must not be merged.
					oSqlParamsBal.filter.bMatchExactAccount = false;
					oSqlParamsBal.filter.description = p_oReq.filter.libaccount;
					oSqlParamsBal.filter.searchdateto = p_oReq.filter.searchdateto;
				}
				oSqlParamsBal.bGetCount = p_oReq.bGetCount;

				// The balance-type flag and the intraday option come straight from the request
				// filter. totalRecords is filled through the ref parameter, and bGetCount decides
				// whether a count is asked for.
				oResult.accountbalancelist = oAccount.AccountBalancesList(m_oLoggedUser, oSqlParamsBal, ref oResult.totalRecords, p_oReq.filter.balancetype == "0", p_oReq.filter.useintradays);

				XPathNavigator objNavXmlWidgetAccountProfile = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKACCOUNT']/model[@m = '" + strAccountProfile + "']");
				if (p_oReq.bGetFiltersList)
				{
					// A SELFWORKING profile always gets every origin, whatever its display
					// configuration says.
					if (strAccountProfile == "SELFWORKING")
					{
						// perso : on retourne toutes les origines
						oResult.originlist = oAccount.AdditionalList(m_oLoggedUser, 1000);
					}
					else if (objNavXmlWidgetAccountProfile != null)
					{
						// Other profiles hide the origin list only when display/origin is exactly
						// "false". Any other value shows it. If the profile node is absent,
						// originlist is left untouched.
						if (objNavXmlWidgetAccountProfile.SelectSingleNode("display/origin").ToString() == "false")
						{
							oResult.originlist = null;
						}
						else
						{
							oResult.originlist = oAccount.AdditionalList(m_oLoggedUser, 1000);
						}
					}
					// Entity and bank lists are returned for every profile once filter lists are
					// requested.
					oResult.entitylist = oAccount.AdditionalList(m_oLoggedUser, 2);
					oResult.banklist = oAccount.AdditionalList(m_oLoggedUser, 1);
				}
			}
			catch (Exception ex)
			{
				// Exceptions are not rethrown. The HResult and message go back in the response's
				// error object, so a WCF fault never reaches the client from here.
				oResult.error.number = ex.HResult;
				oResult.error.description = ex.Message;
				if (Debug)
				{
					System.Console.WriteLine("AccountBalancesList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
				}
				return oResult;
			}
			return oResult;
		}

		/// <summary>
		/// AccountBalancesHisto est une fonction qui permet de retourner l'historique des soldes des comptes bancaires
		///
		/// Pour cela, vous devez fournir les informations suivantes :
		///   – p_oReq (BKSTMT.AccountBalancesHistoReq) : BKSTMT.AccountBalancesHistoReq : la requête de demande de liste des soldes de compte.
		///     Cette requête sert principalement de filtre pour la sélection des soldes.
		///     Son contenu est décrit dans le document d'interface DTSBKSTMT.
		///
		/// La valeur de retour est le résultat de la fonction qui permet de retourner la liste des soldes des comptes correspondants au filtre
		///     BKSTMT.AccountBalancesHistoRep : la réponse de demande de liste des soldes de comptes correspondant à la requête
		///     Son contenu est décrit dans le document d'interface DTSBKSTMT
		///
		/// </summary>
		[SwaggerWcfTag("DTS - BANK STATEMENT")]
		public BKSTMT.AccountBalancesHistoRep AccountBalancesHisto(BKSTMT.AccountBalancesHistoReq p_oReq)
		{
			if (Debug)
			{
				System.Console.WriteLine("AccountBalancesHisto method has been called");
			}
			BKSTMT.AccountBalancesHistoRep oResult = new BKSTMT.AccountBalancesHistoRep();
			oResult.error = new BKSTMT.Erreur();
			try
			{
				// Same rule as the balance list: balancetype "0" needs the plain histo right, and
				// any other value needs the _VAL_ variant.
				if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)(p_oReq.filter.balancetype == "0" ? _RIGHT_ACCOUNT_HISTO_ : _RIGHT_ACCOUNT_HISTO_VAL_)))
				{
					oResult.error.number = p_oReq.filter.balancetype == "0" ? _RIGHT_ACCOUNT_HISTO_ : _RIGHT_ACCOUNT_HISTO_VAL_;
					oResult.error.description = _PERMISSION_ERROR_MSG_;
					return oResult;
				}
				String strProfile = (String)m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKACCOUNT"].Profile;

				DTSBANKSTATEMENT.ACCTSTMT oAccount = new DTSBANKSTATEMENT.ACCTSTMT(m_objNavXmlWidget, strProfile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKACCOUNT"].InitCatalog, m_oLoggedUser);
				oAccount.Debug = Debug;

				DTSBANKSTATEMENT.ACCTSTMT.sqlparamsbal oSqlParamsBal = new DTSBANKSTATEMENT.ACCTSTMT.sqlparamsbal();
				// Sorting is not passed on for the history, unlike the current balance list.
				oSqlParamsBal.pageSize = p_oReq.pageSize;
				oSqlParamsBal.currentPage = p_oReq.currentPage;
				oSqlParamsBal.filter = new DTSBANKSTATEMENT.ACCTSTMT.sqlfilterbal();
				if (p_oReq.filter != null)
				{
					oSqlParamsBal.filter.origin = p_oReq.filter.origin;
					oSqlParamsBal.filter.account = p_oReq.filter.account;
					oSqlParamsBal.filter.accountcurr = p_oReq.filter.accountcurr;
					oSqlParamsBal.filter.searchdatefrom = p_oReq.filter.searchdatefrom;
					oSqlParamsBal.filter.searchdateto = p_oReq.filter.searchdateto;
					oSqlParamsBal.filter.searchclosbalto = p_oReq.filter.searchclosbalto;
					oSqlParamsBal.filter.searchclosbalfrom = p_oReq.filter.searchclosbalfrom;
				}
				oSqlParamsBal.bGetCount = p_oReq.bGetCount;
				oResult.accountbalancelist = oAccount.AccountBalancesHisto(m_oLoggedUser, oSqlParamsBal, ref oResult.totalRecords, p_oReq.filter.balancetype == "0", p_oReq.filter.useintradays);

				m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKACCOUNT']/model[@m = '" + strProfile + "']");

			}
			catch (Exception ex)
			{
				oResult.error.number = ex.HResult;
				oResult.error.description = ex.Message;
				if (Debug)
				{
					System.Console.WriteLine("AccountBalancesHisto error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
				}
				return oResult;
			}
			return oResult;
		}

		/// <summary>
		/// AccountBalancesCorrect est une fonction qui permet de corriger le solde des comptes bancaires
		///
		/// Pour cela, vous devez fournir les informations suivantes :
		///   – p_oReq (BKSTMT.AccountBalancesCorrectReq) : BKSTMT.AccountBalancesCorrectReq : la requête de demande de correction d'un solde.
		///     Cette requête sert principalement de filtre pour la sélection des soldes.
		///     Son contenu est décrit dans le document d'interface DTSBKSTMT.
		///
		/// La valeur de retour est le résultat de la fonction qui permet de retourner la liste des soldes des comptes correspondants au filtre
		///     BKSTMT.AccountBalancesCorrectRep : la réponse de demande de liste des soldes de comptes correspondant à la requête
		///     Son contenu est décrit dans le document d'interface DTSBKSTMT
		///
		/// </summary>
		[SwaggerWcfTag("DTS - BANK STATEMENT")]
		public BKSTMT.AccountBalancesCorrectRep AccountBalancesCorrect(BKSTMT.AccountBalancesCorrectReq p_oReq)
		{
			if (Debug)
			{
				System.Console.WriteLine("AccountBalancesCorrect method has been called");
			}
			BKSTMT.AccountBalancesCorrectRep oResult = new BKSTMT.AccountBalancesCorrectRep();
			oResult.error = new BKSTMT.Erreur();

			// The user's language code maps to an LCID: "0C" gives 1036, "0A" gives 1034, and
			// anything else falls back to 1033. The same mapping is used for the currency list in
			// AccountTransactionsList.
			int locale_lang = m_oLoggedUser.Lang == "0C" ? 1036 : m_oLoggedUser.Lang == "0A" ? 1034 : 1033;
			Currency objCurrency = new Currency();
			// The currency is looked up only to get its number of decimals. When the code is not
			// in the list, ccyObj is null and two decimals are used.
			DORTAREN.SERVEROBRLib.Ccy ccyObj = objCurrency.GetCcyList(locale_lang).Find(c => c.Code == p_oReq.accountcurr);

			// The audit text is built before the permission check so that refusals, missing
			// accounts and successes are all logged with the same wording. trndate must be in
			// yyyy-MM-dd form. The amount format follows the currency's decimals: with NbDec 3,
			// the format is "N3", and 1234.5 prints as 1,234.500 under an English audit culture.
			string strAuditText = String.Format(UMAPILib.UMAPIException.resourceManager.GetString(p_oReq.balancetype == "0" ? "Audit.Bkstmt.Stmtacc.BalanceCorrect" : "Audit.Bkstmt.Stmtacc.AvailableBalanceCorrect", m_iAuditLang)
												, DateTime.ParseExact(p_oReq.trndate, "yyyy-MM-dd", CultureInfo.InvariantCulture).ToString("d", m_iAuditLang)
												, p_oReq.trnamount.ToString($"N{(ccyObj != null ? ccyObj.NbDec : 2)}", m_iAuditLang)
												, p_oReq.accountcurr);

			try
			{
				// Corrections use their own rights, again split by balancetype "0" versus any
				// other value. Each refusal is written to the statement audit before returning.
				if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)(p_oReq.balancetype == "0" ? _RIGHT_ACCOUNT_BALANCE_CORRECT_ : _RIGHT_ACCOUNT_BALANCE_CORRECT_VAL_)))
				{
					m_oLoggedUser.StmtAccAudit.AddStmtaccErrorLog($"{strAuditText} : {_PERMISSION_ERROR_MSG_}");
					oResult.error.number = p_oReq.balancetype == "0" ? _RIGHT_ACCOUNT_BALANCE_CORRECT_ : _RIGHT_ACCOUNT_BALANCE_CORRECT_VAL_;
					oResult.error.description = _PERMISSION_ERROR_MSG_;
					return oResult;
				}

				// On vérifie si le compte sur lequel on veut apporter l'ajustement appartient bien à l'utilisateur.
				DTSBANKSTATEMENT.ACCTSTMT.sqlparamsbal oSqlParamsBal = new DTSBANKSTATEMENT.ACCTSTMT.sqlparamsbal();
				// This query exists only to prove that the user can see the exact account, origin
				// and currency being corrected. One page of one row is enough, and no count is
				// needed.
				oSqlParamsBal.sortedColumn = "ACCOUNT";
				oSqlParamsBal.sortOrder = "ASC";
				oSqlParamsBal.pageSize = 1;
				oSqlParamsBal.currentPage = 1;
				oSqlParamsBal.filter = new DTSBANKSTATEMENT.ACCTSTMT.sqlfilterbal();
				oSqlParamsBal.filter.origin = p_oReq.origin;
				oSqlParamsBal.filter.account = p_oReq.account;
				oSqlParamsBal.filter.accountcurr = p_oReq.accountcurr;
				// Exact matching stops a partial account number from matching another account that
				// the user can see.
				oSqlParamsBal.filter.bMatchExactAccount = true;
				int totalRecords = 0;
				oSqlParamsBal.bGetCount = false;

				DTSBANKSTATEMENT.ACCTSTMT oAccountTest = new DTSBANKSTATEMENT.ACCTSTMT(m_objNavXmlWidget, (String)m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKACCOUNT"].Profile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKACCOUNT"].InitCatalog, m_oLoggedUser);
				oAccountTest.Debug = Debug;
				// Intraday balances are excluded from the ownership check regardless of the
				// request.
				List<DTSBANKSTATEMENT.ACCTSTMT.AccountBalance> oAccountBalance = oAccountTest.AccountBalancesList(m_oLoggedUser, oSqlParamsBal, ref totalRecords, p_oReq.balancetype == "0", false);
				// Exactly one row must come back. An empty or null result means the account is not
				// visible to this user, and the correction is refused.
				DTSBANKSTATEMENT.ACCTSTMT.AccountBalance oBalanceTest = oAccountBalance != null && oAccountBalance.Count == 1 ? oAccountBalance[0] : null;
				if (oBalanceTest == null)
				{
					// A data-visibility refusal reuses the correction right code as its number but
					// carries a different message from a missing right.
					m_oLoggedUser.StmtAccAudit.AddStmtaccErrorLog($"{strAuditText} : {_DATA_PERMISSION_ERROR_MSG_}");
					oResult.error.number = p_oReq.balancetype == "0" ? _RIGHT_ACCOUNT_BALANCE_CORRECT_ : _RIGHT_ACCOUNT_BALANCE_CORRECT_VAL_;
					oResult.error.description = _DATA_PERMISSION_ERROR_MSG_;
					return oResult;
				}

				// The correction runs only after both the right check and the ownership check have
				// passed.
				oAccountTest.AccountBalancesCorrect(m_oLoggedUser, p_oReq.balancetype == "0", p_oReq.origin, p_oReq.account, p_oReq.accountcurr, p_oReq.trndate, p_oReq.trnamount, p_oReq.description);

				// The success audit entry is written only when the correction call returned
				// without throwing. On an exception, only the exception message is logged, without
				// strAuditText.
				m_oLoggedUser.StmtAccAudit.AddStmtaccInfoLog(strAuditText);
			}
			catch (Exception ex)
			{
				m_oLoggedUser.StmtAccAudit.AddStmtaccErrorLog(ex.Message);
				oResult.error.number = ex.HResult;
				oResult.error.description = ex.Message;
				if (Debug)
				{
					System.Console.WriteLine("AccountBalancesCorrect error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
				}
				return oResult;
			}
			return oResult;
		}

		/// <summary>
		/// AccountTransactionsList est une fonction qui permet de retourner la liste des transactions des comptes bancaires
		///
		/// Pour cela, vous devez fournir les informations suivantes :
		///   – p_oReq (BKSTMT.AccountTransactionsListReq) : BKSTMT.AccountTransactionsListReq : la requête de demande de liste des soldes de compte.
		///     Cette requête sert principalement de filtre pour la sélection des soldes.
		///     Son contenu est décrit dans le document d'interface DTSBKSTMT.
		///
		/// La valeur de retour est le résultat de la fonction qui permet de retourner la liste des transactions des comptes correspondants au filtre
		///     BKSTMT.AccountTransactionsListRep : la réponse de demande de liste des soldes de comptes correspondant à la requête
		///     Son contenu est décrit dans le document d'interface DTSBKSTMT
		///
		/// </summary>
		[SwaggerWcfTag("DTS - BANK STATEMENT")]
		public BKSTMT.AccountTransactionsListRep AccountTransactionsList(BKSTMT.AccountTransactionsListReq p_oReq)
		{
			if (Debug)
			{
				System.Console.WriteLine("AccountTransactionsList method has been called");
			}
			BKSTMT.AccountTransactionsListRep oResult = new BKSTMT.AccountTransactionsListRep();
			oResult.error = new BKSTMT.Erreur();
			try
			{
				// Transactions need a single right, with no split by balance type.
				if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_ACCOUNT_TRANSACTIONS_))
				{
					oResult.error.number = _RIGHT_ACCOUNT_TRANSACTIONS_;
					oResult.error.description = _PERMISSION_ERROR_MSG_;
					return oResult;
				}

				string strAccountProfile = (string)m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKACCOUNT"].Profile;

				DTSBANKSTATEMENT.ACCTSTMT oAccount = new DTSBANKSTATEMENT.ACCTSTMT(m_objNavXmlWidget, (String)m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKACCOUNT"].Profile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKACCOUNT"].InitCatalog, m_oLoggedUser);
				oAccount.Debug = Debug;

				DTSBANKSTATEMENT.ACCTSTMT.sqlparamstrn oSqlParamsTrn = new DTSBANKSTATEMENT.ACCTSTMT.sqlparamstrn();
				oSqlParamsTrn.sortedColumn = p_oReq.sortedColumn;
				oSqlParamsTrn.sortOrder = p_oReq.sortOrder;
				oSqlParamsTrn.pageSize = p_oReq.pageSize;
				oSqlParamsTrn.currentPage = p_oReq.currentPage;
				oSqlParamsTrn.filter = new DTSBANKSTATEMENT.ACCTSTMT.sqlfiltertrn();
				if (p_oReq.filter != null)
				{
					oSqlParamsTrn.filter.origin = p_oReq.filter.origin;
					oSqlParamsTrn.filter.entity = p_oReq.filter.entity;
					oSqlParamsTrn.filter.bank = p_oReq.filter.bank;
					oSqlParamsTrn.filter.creditindicator = p_oReq.filter.creditindicator;
					oSqlParamsTrn.filter.type = p_oReq.filter.type;
					oSqlParamsTrn.filter.account = p_oReq.filter.account;
					oSqlParamsTrn.filter.accountcurr = p_oReq.filter.accountcurr;
					// Unlike the balance list, exact account matching here is left to the caller's
					// filter.
					oSqlParamsTrn.filter.bMatchExactAccount = p_oReq.filter.bMatchExactAccount;
					oSqlParamsTrn.filter.libbank = p_oReq.filter.libbank;
					oSqlParamsTrn.filter.showcorrect = p_oReq.filter.showcorrect;
					oSqlParamsTrn.filter.anomaly = p_oReq.filter.anomaly;
					oSqlParamsTrn.filter.searchbookingdatefrom = p_oReq.filter.searchbookingdatefrom;
					oSqlParamsTrn.filter.searchbookingdateto = p_oReq.filter.searchbookingdateto;
					oSqlParamsTrn.filter.searchvaluedatefrom = p_oReq.filter.searchvaluedatefrom;
					oSqlParamsTrn.filter.searchvaluedateto = p_oReq.filter.searchvaluedateto;
					oSqlParamsTrn.filter.searchamount1type = p_oReq.filter.searchamount1type;
					oSqlParamsTrn.filter.searchamount1 = p_oReq.filter.searchamount1;
					oSqlParamsTrn.filter.searchamount2type = p_oReq.filter.searchamount2type;
					oSqlParamsTrn.filter.searchamount2 = p_oReq.filter.searchamount2;
					oSqlParamsTrn.filter.searchdescription = p_oReq.filter.searchdescription;
					oSqlParamsTrn.filter.searchreference = p_oReq.filter.searchreference;
					oSqlParamsTrn.filter.searchchecknum = p_oReq.filter.searchchecknum;
					oSqlParamsTrn.filter.searchinstrid = p_oReq.filter.searchinstrid;
					oSqlParamsTrn.filter.searchendid = p_oReq.filter.searchendid;
					oSqlParamsTrn.filter.searchtrnid = p_oReq.filter.searchtrnid;
					oSqlParamsTrn.filter.searchpayinfoid = p_oReq.filter.searchpayinfoid;
					oSqlParamsTrn.filter.searchaccsrvref = p_oReq.filter.searchaccsrvref;
					oSqlParamsTrn.filter.searchmdteid = p_oReq.filter.searchmdteid;
					oSqlParamsTrn.filter.searchdebname = p_oReq.filter.searchdebname;
					oSqlParamsTrn.filter.searchcredname = p_oReq.filter.searchcredname;
					oSqlParamsTrn.filter.searchtrnamount1type = p_oReq.filter.searchtrnamount1type;
					oSqlParamsTrn.filter.searchtrnamount1 = p_oReq.filter.searchtrnamount1;
					oSqlParamsTrn.filter.searchtrnamount2type = p_oReq.filter.searchtrnamount2type;
					oSqlParamsTrn.filter.searchtrnamount2 = p_oReq.filter.searchtrnamount2;
					oSqlParamsTrn.filter.searchinstramount1type = p_oReq.filter.searchinstramount1type;
					oSqlParamsTrn.filter.searchinstramount1 = p_oReq.filter.searchinstramount1;
					oSqlParamsTrn.filter.searchinstramount2type = p_oReq.filter.searchinstramount2type;
					oSqlParamsTrn.filter.searchinstramount2 = p_oReq.filter.searchinstramount2;
					oSqlParamsTrn.filter.searchcontramount1type = p_oReq.filter.searchcontramount1type;
					oSqlParamsTrn.filter.searchcontramount1 = p_oReq.filter.searchcontramount1;
					oSqlParamsTrn.filter.searchcontramount2type = p_oReq.filter.searchcontramount2type;
					oSqlParamsTrn.filter.searchcontramount2 = p_oReq.filter.searchcontramount2;
					oSqlParamsTrn.filter.searchtrnamountcurr = p_oReq.filter.searchtrnamountcurr;
					oSqlParamsTrn.filter.value = p_oReq.filter.value;
				}
				oSqlParamsTrn.bGetCount = p_oReq.bGetCount;
				// Intraday use comes from the request filter, and totalRecords is filled through
				// the ref parameter.
				oResult.accounttransactionlist = oAccount.AccountTransactionList(m_oLoggedUser, oSqlParamsTrn, ref oResult.totalRecords, p_oReq.filter.useintradays);

				XPathNavigator objNavXmlWidgetAccountProfile = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKACCOUNT']/model[@m = '" + strAccountProfile + "']");
				if (p_oReq.bGetFiltersList)
				{
					// Same origin-list rule as AccountBalancesList: SELFWORKING always gets all
					// origins, and other profiles follow display/origin.
					if (strAccountProfile == "SELFWORKING")
					{
						// perso : on retourne toutes les origines
						oResult.originlist = oAccount.AdditionalList(m_oLoggedUser, 1000);
					}
					else if (objNavXmlWidgetAccountProfile != null)
					{
						if (objNavXmlWidgetAccountProfile.SelectSingleNode("display/origin").ToString() == "false")
						{
							oResult.originlist = null;
						}
						else
						{
							oResult.originlist = oAccount.AdditionalList(m_oLoggedUser, 1000);
						}
					}
					oResult.entitylist = oAccount.AdditionalList(m_oLoggedUser, 2);
					oResult.banklist = oAccount.AdditionalList(m_oLoggedUser, 1);
					// Les currencies sont stockees en DOL. AdditionalList ne renvoie donc pas les currencies enregistrees dans les SWIFT IN et OUT
					Currency objCurrency = new Currency();
					oResult.currencylist = objCurrency.GetCcyList(m_oLoggedUser.Lang == "0C" ? 1036 : m_oLoggedUser.Lang == "0A" ? 1034 : 1033);

					// The descriptions file lives under the install path read from the local
					// machine registry. When the key is absent, strFolder stays empty.
					string strFolder = "";
					Microsoft.Win32.RegistryKey machine = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\XRT\\Common");
					if (machine != null)
					{
						strFolder = machine.GetValue("INSTALLPATH").ToString();

						machine.Close();
					}
					// A backslash is appended when the path does not already end with one.
					if (string.Compare(strFolder.Substring(strFolder.Length - 1, 1), "\\") != 0)
					{
						strFolder += "\\";
					}
					// The file content is returned as raw JSON text in types, not parsed here.
					oResult.types = File.ReadAllText(strFolder + "\\dts_cibdesc.json");
				}

			}
			catch (Exception ex)
			{
				oResult.error.number = ex.HResult;
				oResult.error.description = ex.Message;
				if (Debug)
				{
					System.Console.WriteLine("AccountTransactionsList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
				}
				return oResult;
			}
			return oResult;
		}

		/// <summary>
		/// AccountDetailsList est une fonction qui permet de retourner la liste des écritures comptables des comptes bancaires
		///
		/// Pour cela, vous devez fournir les informations suivantes :
		///   – p_oReq (BKSTMT.AccountDetailsListReq) : BKSTMT.AccountDetailsListReq : la requête de demande de liste des soldes de compte.
		///     Cette requête sert principalement de filtre pour la sélection des soldes.
		///     Son contenu est décrit dans le document d'interface DTSBKSTMT.
		///
		/// La valeur de retour est le résultat de la fonction qui permet de retourner la liste des écritures comptables des comptes correspondants au filtre
		///     BKSTMT.AccountDetailsListRep : la réponse de demande de liste des soldes de comptes correspondant à la requête
		///     Son contenu est décrit dans le document d'interface DTSBKSTMT
		///
		/// </summary>
		[SwaggerWcfTag("DTS - BANK STATEMENT")]
		public BKSTMT.AccountDetailsListRep AccountDetailsList(BKSTMT.AccountDetailsListReq p_oReq)
		{
			if (Debug)
			{
				System.Console.WriteLine("AccountDetailsList method has been called");
			}
			BKSTMT.AccountDetailsListRep oResult = new BKSTMT.AccountDetailsListRep();
			oResult.error = new BKSTMT.Erreur();
			try
			{
				// Accounting entries need their own right, checked before anything is built.
				if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_ACCOUNT_DETAILS_))
				{
					oResult.error.number = _RIGHT_ACCOUNT_DETAILS_;
					oResult.error.description = _PERMISSION_ERROR_MSG_;
					return oResult;
				}
				DTSBANKSTATEMENT.ACCTSTMT oAccount = new DTSBANKSTATEMENT.ACCTSTMT(m_objNavXmlWidget, (String)m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKACCOUNT"].Profile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKACCOUNT"].InitCatalog, m_oLoggedUser);
				oAccount.Debug = Debug;

				DTSBANKSTATEMENT.ACCTSTMT.sqlparamsdet oSqlParamsDet = new DTSBANKSTATEMENT.ACCTSTMT.sqlparamsdet();
				oSqlParamsDet.sortedColumn = p_oReq.sortedColumn;
				oSqlParamsDet.sortOrder = p_oReq.sortOrder;
				oSqlParamsDet.pageSize = p_oReq.pageSize;
				oSqlParamsDet.currentPage = p_oReq.currentPage;
				oSqlParamsDet.filter = new DTSBANKSTATEMENT.ACCTSTMT.sqlfilterdet();
				if (p_oReq.filter != null)
				{
					oSqlParamsDet.filter.intra = p_oReq.filter.intra;
					oSqlParamsDet.filter.identry = p_oReq.filter.identry;
					oSqlParamsDet.filter.type = p_oReq.filter.type;
					oSqlParamsDet.filter.searchdescription = p_oReq.filter.searchdescription;
					oSqlParamsDet.filter.searchreference = p_oReq.filter.searchreference;
					oSqlParamsDet.filter.searchchecknum = p_oReq.filter.searchchecknum;
					oSqlParamsDet.filter.searchinstrid = p_oReq.filter.searchinstrid;
					oSqlParamsDet.filter.searchendid = p_oReq.filter.searchendid;
					oSqlParamsDet.filter.searchtrnid = p_oReq.filter.searchtrnid;
					oSqlParamsDet.filter.searchpayinfoid = p_oReq.filter.searchpayinfoid;
					oSqlParamsDet.filter.searchaccsrvref = p_oReq.filter.searchaccsrvref;
					oSqlParamsDet.filter.searchmdteid = p_oReq.filter.searchmdteid;
					oSqlParamsDet.filter.searchdebname = p_oReq.filter.searchdebname;
					oSqlParamsDet.filter.searchcredname = p_oReq.filter.searchcredname;
					oSqlParamsDet.filter.searchtrnamount1type = p_oReq.filter.searchtrnamount1type;
					oSqlParamsDet.filter.searchtrnamount1 = p_oReq.filter.searchtrnamount1;
					oSqlParamsDet.filter.searchtrnamount2type = p_oReq.filter.searchtrnamount2type;
					oSqlParamsDet.filter.searchtrnamount2 = p_oReq.filter.searchtrnamount2;
					oSqlParamsDet.filter.searchinstramount1type = p_oReq.filter.searchinstramount1type;
					oSqlParamsDet.filter.searchinstramount1 = p_oReq.filter.searchinstramount1;
					oSqlParamsDet.filter.searchinstramount2type = p_oReq.filter.searchinstramount2type;
					oSqlParamsDet.filter.searchinstramount2 = p_oReq.filter.searchinstramount2;
					oSqlParamsDet.filter.searchcontramount1type = p_oReq.filter.searchcontramount1type;
					oSqlParamsDet.filter.searchcontramount1 = p_oReq.filter.searchcontramount1;
					oSqlParamsDet.filter.searchcontramount2type = p_oReq.filter.searchcontramount2type;
					oSqlParamsDet.filter.searchcontramount2 = p_oReq.filter.searchcontramount2;
					oSqlParamsDet.filter.searchtrnamountcurr = p_oReq.filter.searchtrnamountcurr;
					oSqlParamsDet.filter.searchinstramountcurr = p_oReq.filter.searchinstramountcurr;
					oSqlParamsDet.filter.searchcontramountcurr = p_oReq.filter.searchcontramountcurr;
				}
				oSqlParamsDet.bGetCount = p_oReq.bGetCount;
				// totalRecords is filled through the ref parameter, and bGetCount decides whether
				// a count is asked for.
				oResult.accountdetaillist = oAccount.AccountDetailList(m_oLoggedUser, oSqlParamsDet, ref oResult.totalRecords);

			}
			catch (Exception ex)
			{
				oResult.error.number = ex.HResult;
				oResult.error.description = ex.Message;
				if (Debug)
				{
					System.Console.WriteLine("AccountDetailsList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
				}
				return oResult;
			}
			return oResult;
		}

		/// <summary>
		/// AccountOptionsGet est une fonction qui permet de récupérer les options du widget
		///
		/// Pour cela, vous devez fournir les informations suivantes :
		///   – Aucune
		///
		/// La valeur de retour est le résultat de la fonction qui permet de retourner la liste des options du widget
		///     BKSTMT.AccountOptionsGetRep : la réponse de demande de liste des options du widget
		///     Son contenu est décrit dans le document d'interface DTSBKSTMT
		///
		/// </summary>
		[SwaggerWcfTag("DTS - BANK STATEMENT")]
		public BKSTMT.AccountOptionsGetRep AccountOptionsGet()
		{
			if (Debug)
			{
				System.Console.WriteLine("AccountOptionsGet method has been called");
			}
			BKSTMT.AccountOptionsGetRep oResult = new BKSTMT.AccountOptionsGetRep();
			oResult.error = new BKSTMT.Erreur();
			try
			{
				// Options are read without any right check, unlike AccountOptionsSave.
				string strProfile = (String)m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKACCOUNT"].Profile;
				DTSBANKSTATEMENT.ACCTSTMT oAccount = new DTSBANKSTATEMENT.ACCTSTMT(m_objNavXmlWidget, strProfile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKACCOUNT"].InitCatalog, m_oLoggedUser);
				oAccount.Debug = Debug;
				// The stored options are returned through the ref parameter straight into the
				// response.
				oAccount.AccountOptionsGet(m_oLoggedUser, ref oResult.options);

				if (strProfile == "SELFWORKING")
				{
					// perso : on retourne toutes les origines
					oResult.originlist = oAccount.AdditionalList(m_oLoggedUser, 1000);
				}
				else
				{
					XPathNavigator objNavXmlWidgetAccountProfile = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKACCOUNT']/model[@m = '" + strProfile + "']");
					if (objNavXmlWidgetAccountProfile != null)
					{
						if (objNavXmlWidgetAccountProfile.SelectSingleNode("display/copyrights").ToString() == "false")
						{
							oResult.copyrights = false;
						}
						// display/origin "false" hides the origin list. Any other value returns
						// it.
						if (objNavXmlWidgetAccountProfile.SelectSingleNode("display/origin").ToString() == "false")
						{
							oResult.originlist = null;
						}
						else
						{
							oResult.originlist = oAccount.AdditionalList(m_oLoggedUser, 1000);
						}
					}
				}
				// Entity and bank lists are always returned with the options, unlike the list
				// methods, where they depend on bGetFiltersList.
				oResult.entitylist = oAccount.AdditionalList(m_oLoggedUser, 2);
				oResult.banklist = oAccount.AdditionalList(m_oLoggedUser, 1);

				// The same install-path lookup as in AccountTransactionsList supplies the
				// descriptions JSON returned as types.
				string strFolder = "";
				Microsoft.Win32.RegistryKey machine = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\XRT\\Common");
				if (machine != null)
				{
					strFolder = machine.GetValue("INSTALLPATH").ToString();

					machine.Close();
				}
				if (string.Compare(strFolder.Substring(strFolder.Length - 1, 1), "\\") != 0)
				{
					strFolder += "\\";
				}
				oResult.types = File.ReadAllText(strFolder + "\\dts_cibdesc.json");

			}
			catch (Exception ex)
			{
				oResult.error.number = ex.HResult;
				oResult.error.description = ex.Message;
				if (Debug)
				{
					System.Console.WriteLine("AccountOptionsGet error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
				}
				return oResult;
			}
			return oResult;
		}

		/// <summary>
		/// AccountOptionsSave est une fonction qui permet de mettre à jour la liste des options
		///
		/// Pour cela, vous devez fournir les informations suivantes :
		///   – p_oReq (BKSTMT.AccountOptionsSaveReq) : BKSTMT.AccountOptionsSaveReq : la requête de demande de mise à jour des options du widget
		///     Cette requête contient les nouvelles options du widget.
		///     Son contenu est décrit dans le document d'interface DTSBKSTMT.
		///
		/// La valeur de retour est le résultat de la fonction qui permet de retourner la liste des options du widget
		///     BKSTMT.AccountOptionsSaveRep : la réponse de demande de mise à jour des options du widget
		///     Son contenu est décrit dans le document d'interface DTSBKSTMT
		///
		/// </summary>
		[SwaggerWcfTag("DTS - BANK STATEMENT")]
		public BKSTMT.AccountOptionsSaveRep AccountOptionsSave(BKSTMT.AccountOptionsSaveReq p_oReq)
		{
			if (Debug)
			{
				System.Console.WriteLine("AccountOptionsSave method has been called");
			}
			BKSTMT.AccountOptionsSaveRep oResult = new BKSTMT.AccountOptionsSaveRep();
			oResult.error = new BKSTMT.Erreur();
			// The audit text is read before the try so that both the permission refusal and the
			// success can log it.
			string strAuditText = UMAPILib.UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtacc.OptionsSave", m_iAuditLang);
			try
			{
				// Saving options needs _RIGHT_ACCOUNT_OPTIONS_. A refusal is audited and returns
				// the right code as the error number.
				if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_ACCOUNT_OPTIONS_))
				{
					m_oLoggedUser.StmtAccAudit.AddStmtaccErrorLog($"{strAuditText} : {_PERMISSION_ERROR_MSG_}");
					oResult.error.number = _RIGHT_ACCOUNT_OPTIONS_;
					oResult.error.description = _PERMISSION_ERROR_MSG_;
					return oResult;
				}

				string strAccountProfile = (string)m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKACCOUNT"].Profile;
				DTSBANKSTATEMENT.ACCTSTMT oAccount = new DTSBANKSTATEMENT.ACCTSTMT(m_objNavXmlWidget, strAccountProfile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKACCOUNT"].InitCatalog, m_oLoggedUser);
				oAccount.Debug = Debug;
				List<DTSBANKSTATEMENT.ACCTSTMT.AccountOption> options = new List<DTSBANKSTATEMENT.ACCTSTMT.AccountOption>();
				// Each request option is copied by name and value into the business type, in the
				// same order. Duplicates are passed on as they come.
				p_oReq.options.ForEach(delegate (BKSTMT.AccountOption opt) {
					DTSBANKSTATEMENT.ACCTSTMT.AccountOption option = new DTSBANKSTATEMENT.ACCTSTMT.AccountOption();
					option.name = opt.name;
					option.value = opt.value;
					options.Add(option);
				});
				// The info audit entry follows the save, so it is written only when
				// AccountOptionsSave did not throw.
				oAccount.AccountOptionsSave(m_oLoggedUser, options);

				// Audit
				m_oLoggedUser.StmtAccAudit.AddStmtaccInfoLog(strAuditText);
			}
			catch (Exception ex)
			{
				// On failure, only the exception message is audited, without strAuditText.
				m_oLoggedUser.StmtAccAudit.AddStmtaccErrorLog(ex.Message);
				oResult.error.number = ex.HResult;
				oResult.error.description = ex.Message;
				if (Debug)
				{
					System.Console.WriteLine("AccountOptionsSave error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
				}
				return oResult;
			}
			return oResult;
		}

		#endregion
	}
}

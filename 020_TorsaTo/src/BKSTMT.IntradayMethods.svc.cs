/*
 * Serves the intraday bank statement endpoints of the BKSTMT service: consolidated, bank and
 * account balances, transactions, transaction details, user options, and a manual trigger for the
 * bank API. Most endpoints follow one path. They create a response with an error object, check one
 * right of the logged user, build an INTRASTMT from the BKINTRADAY widget's profile and init
 * catalog for the current web workgroup, and copy paging, sorting and filter fields into an
 * INTRASTMT parameter struct. They then call the matching INTRASTMT method, which fills the list
 * and, through a ref argument, the total record count. The list endpoints can also return filter
 * lists, whose origin list depends on the widget model node in m_objNavXmlWidget. Exceptions are
 * caught and reported as an error number and message in the response, never rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.XPath;
using System.Data;

using UMAPILib;

using Belmemex.client;
using Microsoft.Win32;

namespace TorsaTo
{
	public partial class BKSTMT : IBKSTMT
	{
		#region ConsolidatedBalancesList(IntradayConsolidatedBalancesListReq p_oReq)
		/// <summary>
		/// Get Account balance list
		/// </summary>
		[SwaggerWcf.Attributes.SwaggerWcfTagAttribute("DTS - BANK STATEMENT", false)]
		public IntradayConsolidatedBalancesListRep IntradayConsolidatedBalancesList(IntradayConsolidatedBalancesListReq p_oReq)
		{
			// Tracing goes to the console only when the Debug flag is on; the same flag is copied
			// onto each INTRASTMT built below, so one switch controls both layers.
			if (Debug)
				Console.WriteLine("IntradayConsolidatedBalancesList method has been called");

			//create response
			IntradayConsolidatedBalancesListRep p_oRes = new IntradayConsolidatedBalancesListRep();
			// The error object is created before the try block, so every return path carries a
			// non-null error: a permission denial, a caught exception, or a success that leaves it
			// as constructed.
			p_oRes.error = new Erreur();

			try
			{
				//check permission
				if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_INTRADAY_CONSOLIDATED_BALANCES_))
				{
					// The numeric value of the missing right doubles as the error number, so a
					// client can tell which right was refused; exceptions use their HResult
					// instead.
					p_oRes.error.number = _RIGHT_INTRADAY_CONSOLIDATED_BALANCES_;
					p_oRes.error.description = _PERMISSION_ERROR_MSG_;
					return p_oRes;
				}

				// The BKINTRADAY profile for the current web workgroup is the widget model name.
				// It is used both to configure INTRASTMT and to locate the model node in the
				// widget XML further down.
				string m_strWidgetModel = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKINTRADAY"].Profile;
				DTSBANKSTATEMENT.INTRASTMT oIntraStmt = new DTSBANKSTATEMENT.INTRASTMT(m_objNavXmlWidget, m_strWidgetModel, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKINTRADAY"].InitCatalog, m_oLoggedUser);
				oIntraStmt.Debug = Debug;

				// Paging and sorting values are copied exactly as received from the request; this
				// method applies no range or default of its own.
				DTSBANKSTATEMENT.INTRASTMT.sqlparamsbal oSqlParam = new DTSBANKSTATEMENT.INTRASTMT.sqlparamsbal();
				oSqlParam.sortedColumn = p_oReq.sortedColumn;
				oSqlParam.sortOrder = p_oReq.sortOrder;
				oSqlParam.pageSize = p_oReq.pageSize;
				oSqlParam.currentPage = p_oReq.currentPage;
				// A filter is always allocated, so INTRASTMT gets a filter object even when the
				// request sends none; in that case every filter field keeps its default.
				oSqlParam.filter = new DTSBANKSTATEMENT.INTRASTMT.sqlfilterbal();

				if (p_oReq.filter != null)
				{
					// filter fields
					oSqlParam.filter.origin = p_oReq.filter.origin;
					oSqlParam.filter.banks = p_oReq.filter.banks;
					oSqlParam.filter.groups = p_oReq.filter.groups;
					oSqlParam.filter.creditindicator = p_oReq.filter.creditindicator;
					oSqlParam.filter.account = p_oReq.filter.account;
					oSqlParam.filter.accountcurr = p_oReq.filter.accountcurr;
					// NEVER exact match when in grid search
					oSqlParam.filter.bMatchExactAccount = false;
					// For this endpoint the request's libbank text is what goes into the
					// description filter, while IntradayBalancesList fills the same field from
					// libaccount.
					oSqlParam.filter.description = p_oReq.filter.libbank;
				}
				// The count flag is copied outside the filter block, so a count can be requested
				// without any filter.
				oSqlParam.bGetCount = p_oReq.bGetCount;

				// totalRecords is passed by ref so that INTRASTMT can fill the count in the same
				// call that returns the page of balances.
				p_oRes.accountbalancelist = oIntraStmt.IntradayConsolidatedBalancesList(m_oLoggedUser, oSqlParam, ref p_oRes.totalRecords);

				// The model node is looked up only once the data has been fetched. It can be null
				// when the XML has no model matching the profile, and that null is checked before
				// it is used.
				XPathNavigator oNode = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKINTRADAY']/model[@m = '" + m_strWidgetModel + "']");

				// Filter lists are built only on request, so paging calls can skip the extra
				// lookups.
				if (p_oReq.bGetFiltersList)
				{
					// The SELFWORKING model always gets the origin list, whatever its XML says.
					// For other models the list is filled only if the model node exists, and it is
					// nulled when display/origin reads "false". With no matching node, originlist
					// is left as the response constructed it.
					if (m_strWidgetModel == "SELFWORKING")
					{
						p_oRes.originlist = oIntraStmt.AdditionalList(m_oLoggedUser, 1000);
					}
					else if (oNode != null)
					{
						if (oNode.SelectSingleNode("display/origin").ToString() == "false")
						{
							p_oRes.originlist = null;
						}
						else
						{
							p_oRes.originlist = oIntraStmt.AdditionalList(m_oLoggedUser, 1000);
						}
					}

					// Entity and bank lists are filled for every model once filter lists are
					// requested; the second argument selects the list kind (2 entities, 1 banks,
					// 1000 origins, as used throughout this file).
					p_oRes.entitylist = oIntraStmt.AdditionalList(m_oLoggedUser, 2); // get entity list
					p_oRes.banklist = oIntraStmt.AdditionalList(m_oLoggedUser, 1); // get bank list
					// Group list is returned only by the consolidated endpoint, matching the
					// groups filter it accepts.
					p_oRes.grouplist = oIntraStmt.GroupList(m_oLoggedUser);
				}
			}
			catch (Exception e)
			{
				// The exception's HResult becomes the error number, so clients see either a right
				// number (permission) or an HResult (failure) in the same field.
				p_oRes.error.number = e.HResult;
				p_oRes.error.description = e.Message;

				if (Debug)
					Console.WriteLine("IntradayConsolidatedBalancesList error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

				// Both the catch and the normal exit return the same response object; the early
				// return only skips the final statement.
				return p_oRes;
			}

			return p_oRes;
		}
		#endregion

		#region BankBalancesList(IntradayBankBalancesListReq p_oReq)
		/// <summary>
		///Get Account balance list
		/// </summary>
		[SwaggerWcf.Attributes.SwaggerWcfTagAttribute("DTS - BANK STATEMENT", false)]
		public IntradayBankBalancesListRep IntradayBankBalancesList(IntradayBankBalancesListReq p_oReq)
		{
			// Follows the same flow as IntradayConsolidatedBalancesList but calls
			// IntradayBankBalancesList and returns no group list.
			if (Debug)
				Console.WriteLine("IntradayBankBalancesList method has been called");

			//create response
			IntradayBankBalancesListRep p_oRes = new IntradayBankBalancesListRep();
			p_oRes.error = new Erreur();

			try
			{
				//check permission and return any error messages if not allowed
				if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_INTRADAY_BALANCES_))
				{
					// The right number is reported as the error number, as in the other endpoints,
					// so the client learns which right was checked.
					p_oRes.error.number = _RIGHT_INTRADAY_BALANCES_;
					p_oRes.error.description = _PERMISSION_ERROR_MSG_;
					return p_oRes;
				}

				// Model name from the workgroup's BKINTRADAY profile; it drives both the INTRASTMT
				// setup and the XML model lookup below.
				string m_strWidgetModel = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKINTRADAY"].Profile;
				DTSBANKSTATEMENT.INTRASTMT oIntraStmt = new DTSBANKSTATEMENT.INTRASTMT(m_objNavXmlWidget, m_strWidgetModel, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKINTRADAY"].InitCatalog, m_oLoggedUser);
				oIntraStmt.Debug = Debug;

				DTSBANKSTATEMENT.INTRASTMT.sqlparamsbal oSqlParam = new DTSBANKSTATEMENT.INTRASTMT.sqlparamsbal();
				oSqlParam.sortedColumn = p_oReq.sortedColumn;
				oSqlParam.sortOrder = p_oReq.sortOrder;
				oSqlParam.pageSize = p_oReq.pageSize;
				oSqlParam.currentPage = p_oReq.currentPage;
				// The filter is always allocated so that INTRASTMT receives an object even without
				// a request filter.
				oSqlParam.filter = new DTSBANKSTATEMENT.INTRASTMT.sqlfilterbal();

				if (p_oReq.filter != null)
				{
					// filter fields
					oSqlParam.filter.origin = p_oReq.filter.origin;
					oSqlParam.filter.banks = p_oReq.filter.banks;
					// No groups or entities are copied here, so those filter fields keep their
					// defaults for bank balances.
					oSqlParam.filter.creditindicator = p_oReq.filter.creditindicator;
					oSqlParam.filter.account = p_oReq.filter.account;
					oSqlParam.filter.accountcurr = p_oReq.filter.accountcurr;
					// NEVER exact match when in grid search
					oSqlParam.filter.bMatchExactAccount = false;
					// As in the consolidated endpoint, the description filter comes from libbank.
					oSqlParam.filter.description = p_oReq.filter.libbank;
				}
				// Copied outside the filter block so a count can be asked for without any filter.
				oSqlParam.bGetCount = p_oReq.bGetCount;

				// totalRecords is filled through the ref argument in the same call that returns
				// the balances.
				p_oRes.accountbalancelist = oIntraStmt.IntradayBankBalancesList(m_oLoggedUser, oSqlParam, ref p_oRes.totalRecords);

				XPathNavigator oNode = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKINTRADAY']/model[@m = '" + m_strWidgetModel + "']");

				if (p_oReq.bGetFiltersList)
				{
					// The SELFWORKING model always returns origins. Otherwise the XML
					// display/origin flag decides, and a missing model node leaves originlist
					// untouched.
					if (m_strWidgetModel == "SELFWORKING")
					{
						p_oRes.originlist = oIntraStmt.AdditionalList(m_oLoggedUser, 1000);
					}
					else if (oNode != null)
					{
						if (oNode.SelectSingleNode("display/origin").ToString() == "false")
						{
							p_oRes.originlist = null;
						}
						else
						{
							p_oRes.originlist = oIntraStmt.AdditionalList(m_oLoggedUser, 1000);
						}
					}

					// Entity and bank lists are added whenever filter lists are requested; this
					// endpoint adds no group list.
					p_oRes.entitylist = oIntraStmt.AdditionalList(m_oLoggedUser, 2); // get entity list
					p_oRes.banklist = oIntraStmt.AdditionalList(m_oLoggedUser, 1); // get bank list
				}
			}
			catch (Exception e)
			{
				// Failures are reported in the response as HResult and message, never rethrown to
				// the caller.
				p_oRes.error.number = e.HResult;
				p_oRes.error.description = e.Message;

				if (Debug)
					Console.WriteLine("IntradayBankBalancesList error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

				return p_oRes;
			}

			return p_oRes;
		}
		#endregion

		#region BalancesList(IntradayBalancesListReq p_oReq)
		/// <summary>
		/// Get Account balance list
		/// </summary>
		[SwaggerWcf.Attributes.SwaggerWcfTagAttribute("DTS - BANK STATEMENT", false)]
		public IntradayBalancesListRep IntradayBalancesList(IntradayBalancesListReq p_oReq)
		{
			// Account-level balances, checked against the same right as IntradayBankBalancesList.
			if (Debug)
				Console.WriteLine("IntradayBalancesList method has been called");

			//create response
			IntradayBalancesListRep p_oRes = new IntradayBalancesListRep();
			p_oRes.error = new Erreur();

			try
			{
				//check permission
				if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_INTRADAY_BALANCES_))
				{
					p_oRes.error.number = _RIGHT_INTRADAY_BALANCES_;
					p_oRes.error.description = _PERMISSION_ERROR_MSG_;
					return p_oRes;
				}

				string m_strWidgetModel = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKINTRADAY"].Profile;
				DTSBANKSTATEMENT.INTRASTMT oIntraStmt = new DTSBANKSTATEMENT.INTRASTMT(m_objNavXmlWidget, m_strWidgetModel, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKINTRADAY"].InitCatalog, m_oLoggedUser);
				oIntraStmt.Debug = Debug;

				DTSBANKSTATEMENT.INTRASTMT.sqlparamsbal oSqlParam = new DTSBANKSTATEMENT.INTRASTMT.sqlparamsbal();
				oSqlParam.sortedColumn = p_oReq.sortedColumn;
				oSqlParam.sortOrder = p_oReq.sortOrder;
				oSqlParam.pageSize = p_oReq.pageSize;
				oSqlParam.currentPage = p_oReq.currentPage;
				// The filter is always present for INTRASTMT even when the request has none.
				oSqlParam.filter = new DTSBANKSTATEMENT.INTRASTMT.sqlfilterbal();

				if (p_oReq.filter != null)
				{
					// filter fields
					oSqlParam.filter.origin = p_oReq.filter.origin;
					// This is the only balance endpoint that passes an entities filter, along with
					// groups and banks.
					oSqlParam.filter.entities = p_oReq.filter.entities;
					oSqlParam.filter.banks = p_oReq.filter.banks;
					oSqlParam.filter.groups = p_oReq.filter.groups;
					oSqlParam.filter.creditindicator = p_oReq.filter.creditindicator;
					oSqlParam.filter.account = p_oReq.filter.account;
					oSqlParam.filter.accountcurr = p_oReq.filter.accountcurr;
					// NEVER exact match when in grid search
					oSqlParam.filter.bMatchExactAccount = false;
					// The description filter is taken from libaccount here, not from libbank as in
					// the consolidated and bank endpoints.
					oSqlParam.filter.description = p_oReq.filter.libaccount;
				}
				oSqlParam.bGetCount = p_oReq.bGetCount;

				// The count comes back through the ref argument when INTRASTMT sets it.
				p_oRes.accountbalancelist = oIntraStmt.IntradayBalancesList(m_oLoggedUser, oSqlParam, ref p_oRes.totalRecords);

				XPathNavigator oNode = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKINTRADAY']/model[@m = '" + m_strWidgetModel + "']");

				if (p_oReq.bGetFiltersList)
				{
					// Origin list rule shared with the other list endpoints: SELFWORKING always
					// gets it, other models follow display/origin, and a missing model node leaves
					// it unset.
					if (m_strWidgetModel == "SELFWORKING")
					{
						p_oRes.originlist = oIntraStmt.AdditionalList(m_oLoggedUser, 1000);
					}
					else if (oNode != null)
					{
						if (oNode.SelectSingleNode("display/origin").ToString() == "false")
						{
							p_oRes.originlist = null;
						}
						else
						{
							p_oRes.originlist = oIntraStmt.AdditionalList(m_oLoggedUser, 1000);
						}
					}

					p_oRes.entitylist = oIntraStmt.AdditionalList(m_oLoggedUser, 2); // get entity list
					p_oRes.banklist = oIntraStmt.AdditionalList(m_oLoggedUser, 1); // get bank list
				}
			}
			catch (Exception e)
			{
				// Exceptions are converted into the response error; the stack trace only appears
				// in debug console output.
				p_oRes.error.number = e.HResult;
				p_oRes.error.description = e.Message;

				if (Debug)
					Console.WriteLine("IntradayBalancesList error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

				return p_oRes;
			}
			return p_oRes;
		}
		#endregion

		#region CallBankApiManually()
		/// <summary>
		/// call bank api manually
		/// </summary>
		[SwaggerWcf.Attributes.SwaggerWcfTagAttribute("DTS - BANK STATEMENT", false)]
		public IntradayCallBankApiManuallyRep IntradayCallBankApiManually()
		{
			// Manual trigger for the bank API. It needs the transactions right, not a separate
			// right.
			if (Debug)
				Console.WriteLine("IntradayCallBankApiManually method has been called");
			// create response
			IntradayCallBankApiManuallyRep p_oRes = new IntradayCallBankApiManuallyRep();
			p_oRes.error = new Erreur();
			try
			{
				// check permission
				if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_INTRADAY_TRANSACTIONS_))
				{
					// A denied right returns before the configuration file is read.
					p_oRes.error.number = _RIGHT_INTRADAY_TRANSACTIONS_;
					p_oRes.error.description = _PERMISSION_ERROR_MSG_;
					return p_oRes;
				}

				//get raldevio intraday file path
				String strPathRaldevioIntradayFile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\RALDEVIO\\xrtintraday.xml";

				// A missing configuration file is turned into an exception so that it flows
				// through the catch and reaches the client as an error message.
				if (!File.Exists(strPathRaldevioIntradayFile))
				{
					throw new Exception("Raldevio intraday file not found.");
				}

				XPathDocument oDocumentRaldevioIntradayFile = new XPathDocument(strPathRaldevioIntradayFile);
				// Matches an intraday element whose tenant attribute equals the user's workgroup
				// and whose manually attribute is not 'NO'. Under XPath 1.0 a missing manually
				// attribute makes the comparison false, so such an entry does not match. For
				// example, tenant='W1' manually='YES' matches for workgroup W1, while tenant='W1'
				// with no manually attribute does not.
				if (oDocumentRaldevioIntradayFile.CreateNavigator().SelectSingleNode("/xrtintraday/intraday[@tenant = '" + this.m_oLoggedUser.Workgroup + "' and @manually != 'NO']") != null)
				{
					// The trigger is best effort: when the configuration allows it but no handle
					// is registered for the workgroup, the call returns success without signalling
					// anything.
					if (ShutdownStmtEventTaskIntraday != null && ShutdownStmtEventTaskIntraday.ContainsKey(this.m_oLoggedUser.Workgroup))
					{
						// Calls Set on the handle shared across requests and keyed by workgroup;
						// whatever waits on it lives outside this method.
						ShutdownStmtEventTaskIntraday[this.m_oLoggedUser.Workgroup].Set();
					}
				}
				else
				{
					// A workgroup without a matching entry, or with manually='NO', is reported as
					// an error rather than silently ignored.
					throw new Exception("In raldevio intraday file there is not setup for your workgroup.");
				}
			}
			catch (Exception e)
			{
				p_oRes.error.number = e.HResult;
				p_oRes.error.description = e.Message;

				if (Debug)
					Console.WriteLine("IntradayCallBankApiManually error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

				return p_oRes;
			}
			return p_oRes;
		}
		#endregion

		#region TransactionsList(IntradayTransactionsListReq p_oReq)
		/// <summary>
		/// Get Account transaction list
		/// </summary>
		[SwaggerWcf.Attributes.SwaggerWcfTagAttribute("DTS - BANK STATEMENT", false)]
		public IntradayTransactionsListRep IntradayTransactionsList(IntradayTransactionsListReq p_oReq)
		{
			// Returns transactions. It also tells the client, through callbankapimanually, whether
			// the manual bank API trigger is available for its workgroup.
			if (Debug)
				Console.WriteLine("IntradayTransactionsList method has been called");

			//create response
			IntradayTransactionsListRep p_oRes = new IntradayTransactionsListRep();
			p_oRes.error = new Erreur();

			try
			{
				//check permission
				if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_INTRADAY_TRANSACTIONS_))
				{
					p_oRes.error.number = _RIGHT_INTRADAY_TRANSACTIONS_;
					p_oRes.error.description = _PERMISSION_ERROR_MSG_;
					return p_oRes;
				}

				//get raldevio intraday file path
				String strPathRaldevioIntradayFile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\RALDEVIO\\xrtintraday.xml";

				// Unlike IntradayCallBankApiManually, a missing configuration file is not an error
				// here; the flag simply stays at its default.
				if (File.Exists(strPathRaldevioIntradayFile))
				{
					XPathDocument oDocumentRaldevioIntradayFile = new XPathDocument(strPathRaldevioIntradayFile);
					// Same XPath rule as the manual trigger: the tenant must match and a manually
					// attribute other than 'NO' must be present.
					if (oDocumentRaldevioIntradayFile.CreateNavigator().SelectSingleNode("/xrtintraday/intraday[@tenant = '" + m_oLoggedUser.Workgroup + "' and @manually != 'NO']") != null)
					{
						p_oRes.callbankapimanually = 1;
					}
				}

				string m_strWidgetModel = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKINTRADAY"].Profile;
				// The profile is read again from the dictionary here; it is the same value held in
				// m_strWidgetModel.
				DTSBANKSTATEMENT.INTRASTMT oIntraStmt = new DTSBANKSTATEMENT.INTRASTMT(m_objNavXmlWidget, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKINTRADAY"].Profile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKINTRADAY"].InitCatalog, m_oLoggedUser);
				oIntraStmt.Debug = Debug;

				DTSBANKSTATEMENT.INTRASTMT.sqlparamstrn oSqlParam = new DTSBANKSTATEMENT.INTRASTMT.sqlparamstrn();
				oSqlParam.sortedColumn = p_oReq.sortedColumn;
				oSqlParam.sortOrder = p_oReq.sortOrder;
				oSqlParam.pageSize = p_oReq.pageSize;
				oSqlParam.currentPage = p_oReq.currentPage;
				// The transaction filter is always allocated so INTRASTMT never gets a missing
				// filter object.
				oSqlParam.filter = new DTSBANKSTATEMENT.INTRASTMT.sqlfiltertrn();

				if (p_oReq.filter != null)
				{
					oSqlParam.filter.origin = p_oReq.filter.origin;
					oSqlParam.filter.entity = p_oReq.filter.entity;
					oSqlParam.filter.bank = p_oReq.filter.bank;
					oSqlParam.filter.creditindicator = p_oReq.filter.creditindicator;
					oSqlParam.filter.type = p_oReq.filter.type;
					oSqlParam.filter.account = p_oReq.filter.account;
					oSqlParam.filter.accountcurr = p_oReq.filter.accountcurr;
					// Unlike the balance endpoints, exact account matching is taken from the
					// request, so callers can ask for either mode.
					oSqlParam.filter.bMatchExactAccount = p_oReq.filter.bMatchExactAccount;
					oSqlParam.filter.libbank = p_oReq.filter.libbank;
					oSqlParam.filter.searchbookingdatefrom = p_oReq.filter.searchbookingdatefrom;
					oSqlParam.filter.searchbookingdateto = p_oReq.filter.searchbookingdateto;
					oSqlParam.filter.searchvaluedatefrom = p_oReq.filter.searchvaluedatefrom;
					oSqlParam.filter.searchvaluedateto = p_oReq.filter.searchvaluedateto;
					// Each amount criterion comes as a type and value pair, copied unchanged.
					// Their meaning is applied inside INTRASTMT, not here.
					oSqlParam.filter.searchamount1type = p_oReq.filter.searchamount1type;
					oSqlParam.filter.searchamount1 = p_oReq.filter.searchamount1;
					oSqlParam.filter.searchamount2type = p_oReq.filter.searchamount2type;
					oSqlParam.filter.searchamount2 = p_oReq.filter.searchamount2;
					oSqlParam.filter.searchdescription = p_oReq.filter.searchdescription;
					oSqlParam.filter.searchreference = p_oReq.filter.searchreference;
					oSqlParam.filter.searchchecknum = p_oReq.filter.searchchecknum;
					oSqlParam.filter.searchinstrid = p_oReq.filter.searchinstrid;
					oSqlParam.filter.searchendid = p_oReq.filter.searchendid;
					oSqlParam.filter.searchtrnid = p_oReq.filter.searchtrnid;
					oSqlParam.filter.searchpayinfoid = p_oReq.filter.searchpayinfoid;
					oSqlParam.filter.searchaccsrvref = p_oReq.filter.searchaccsrvref;
					oSqlParam.filter.searchmdteid = p_oReq.filter.searchmdteid;
					oSqlParam.filter.searchdebname = p_oReq.filter.searchdebname;
					oSqlParam.filter.searchcredname = p_oReq.filter.searchcredname;
					oSqlParam.filter.searchtrnamount1type = p_oReq.filter.searchtrnamount1type;
					oSqlParam.filter.searchtrnamount1 = p_oReq.filter.searchtrnamount1;
					oSqlParam.filter.searchtrnamount2type = p_oReq.filter.searchtrnamount2type;
					oSqlParam.filter.searchtrnamount2 = p_oReq.filter.searchtrnamount2;
					oSqlParam.filter.searchinstramount1type = p_oReq.filter.searchinstramount1type;
					oSqlParam.filter.searchinstramount1 = p_oReq.filter.searchinstramount1;
					oSqlParam.filter.searchinstramount2type = p_oReq.filter.searchinstramount2type;
					oSqlParam.filter.searchinstramount2 = p_oReq.filter.searchinstramount2;
					oSqlParam.filter.searchcontramount1type = p_oReq.filter.searchcontramount1type;
					oSqlParam.filter.searchcontramount1 = p_oReq.filter.searchcontramount1;
					oSqlParam.filter.searchcontramount2type = p_oReq.filter.searchcontramount2type;
					oSqlParam.filter.searchcontramount2 = p_oReq.filter.searchcontramount2;
					oSqlParam.filter.searchtrnamountcurr = p_oReq.filter.searchtrnamountcurr;
					oSqlParam.filter.searchinstramountcurr = p_oReq.filter.searchinstramountcurr;
					oSqlParam.filter.searchcontramountcurr = p_oReq.filter.searchcontramountcurr;
				}
				// The count flag is applied even when no filter was sent.
				oSqlParam.bGetCount = p_oReq.bGetCount;

				// Both the page of transactions and, through ref, the total count come from one
				// INTRASTMT call.
				p_oRes.accounttransactionlist = oIntraStmt.IntradayTransactionList(m_oLoggedUser, oSqlParam, ref p_oRes.totalRecords);

				XPathNavigator oNode = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKINTRADAY']/model[@m = '" + m_strWidgetModel + "']");

				if (p_oReq.bGetFiltersList)
				{
					// Same origin list rule as the balance endpoints.
					if (m_strWidgetModel == "SELFWORKING")
					{
						p_oRes.originlist = oIntraStmt.AdditionalList(m_oLoggedUser, 1000);
					}
					else if (oNode != null)
					{
						if (oNode.SelectSingleNode("display/origin").ToString() == "false")
						{
							p_oRes.originlist = null;
						}
						else
						{
							p_oRes.originlist = oIntraStmt.AdditionalList(m_oLoggedUser, 1000);
						}
					}

					p_oRes.entitylist = oIntraStmt.AdditionalList(m_oLoggedUser, 2); // get entity list
					p_oRes.banklist = oIntraStmt.AdditionalList(m_oLoggedUser, 1); // get bank list

					// The currency list is built only when filter lists are requested.
					DORTAREN.SERVEROBRLib.Currency oCurrency = new DORTAREN.SERVEROBRLib.Currency();
					// Maps the user's Lang code to the language number for GetCcyList: "0C" gives
					// 1036, "0A" gives 1034, and any other value falls back to 1033.
					int iLang = (m_oLoggedUser.Lang == "0C" ? 1036 : (m_oLoggedUser.Lang == "0A" ? 1034 : 1033));
					p_oRes.currencylist = oCurrency.GetCcyList(iLang);

					string regInstallpath = "";

					// The install path is read from the local machine registry. If the key is
					// absent, regInstallpath stays an empty string.
					RegistryKey raldevioKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\RALDEVIO\\Common");

					if (raldevioKey != null)
					{
						regInstallpath = raldevioKey.GetValue("INSTALLPATH").ToString();
						raldevioKey.Close();
					}

					// Makes sure the path ends with a backslash by comparing its last character;
					// for example "D:\Inst" becomes "D:\Inst\".
					if (String.Compare(regInstallpath.Substring(regInstallpath.Length - 1, 1), "\\") != 0)
					{
						regInstallpath = regInstallpath + "\\";
					}
					// The JSON file is returned as raw text in types, with no parsing. With the
					// example above the path read is "D:\Inst\\dts_cibdesc.json", since another
					// separator is added before the file name.
					p_oRes.types = File.ReadAllText(regInstallpath + "\\dts_cibdesc.json");
				}
			}
			catch (Exception e)
			{
				// Any failure, including registry or file reads, ends the call with the error
				// filled in; parts of the response set before the failure remain set.
				p_oRes.error.number = e.HResult;
				p_oRes.error.description = e.Message;

				if (Debug)
					Console.WriteLine("IntradayTransactionsList error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

				return p_oRes;
			}

			return p_oRes;
		}
		#endregion

		#region DetailsList(IntradayDetailsListReq p_oReq)
		/// <summary>
		/// Get Account detail list
		/// </summary>
		[SwaggerWcf.Attributes.SwaggerWcfTagAttribute("DTS - BANK STATEMENT", false)]
		public IntradayDetailsListRep IntradayDetailsList(IntradayDetailsListReq p_oReq)
		{
			// Returns the detail lines of one entry. It uses its own right and returns no filter
			// lists.
			if (Debug)
				Console.WriteLine("IntradayDetailsList method has been called");

			//create response
			IntradayDetailsListRep p_oRes = new IntradayDetailsListRep();
			p_oRes.error = new Erreur();

			try
			{
				//check permission
				if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_INTRADAY_DETAILS_))
				{
					// Denial reports the details right as the error number.
					p_oRes.error.number = _RIGHT_INTRADAY_DETAILS_;
					p_oRes.error.description = _PERMISSION_ERROR_MSG_;
					return p_oRes;
				}

				// The model name is used only to build INTRASTMT; no XML model node is read in
				// this endpoint.
				DTSBANKSTATEMENT.INTRASTMT oIntraStmt = new DTSBANKSTATEMENT.INTRASTMT(m_objNavXmlWidget, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKINTRADAY"].Profile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKINTRADAY"].InitCatalog, m_oLoggedUser);
				oIntraStmt.Debug = Debug;

				DTSBANKSTATEMENT.INTRASTMT.sqlparamsdet oSqlParam = new DTSBANKSTATEMENT.INTRASTMT.sqlparamsdet();
				oSqlParam.sortedColumn = p_oReq.sortedColumn;
				oSqlParam.sortOrder = p_oReq.sortOrder;
				oSqlParam.pageSize = p_oReq.pageSize;
				oSqlParam.currentPage = p_oReq.currentPage;
				// The detail filter is always allocated; with a null request filter the entry id
				// and search fields stay at their defaults.
				oSqlParam.filter = new DTSBANKSTATEMENT.INTRASTMT.sqlfilterdet();

				if (p_oReq.filter != null)
				{
					// identry picks the entry whose details are listed; the remaining fields
					// narrow those details with the same search criteria as the transaction
					// filter.
					oSqlParam.filter.identry = p_oReq.filter.identry;
					oSqlParam.filter.type = p_oReq.filter.type;
					oSqlParam.filter.searchdescription = p_oReq.filter.searchdescription;
					oSqlParam.filter.searchreference = p_oReq.filter.searchreference;
					oSqlParam.filter.searchchecknum = p_oReq.filter.searchchecknum;
					oSqlParam.filter.searchinstrid = p_oReq.filter.searchinstrid;
					oSqlParam.filter.searchendid = p_oReq.filter.searchendid;
					oSqlParam.filter.searchtrnid = p_oReq.filter.searchtrnid;
					oSqlParam.filter.searchpayinfoid = p_oReq.filter.searchpayinfoid;
					oSqlParam.filter.searchaccsrvref = p_oReq.filter.searchaccsrvref;
					oSqlParam.filter.searchmdteid = p_oReq.filter.searchmdteid;
					oSqlParam.filter.searchdebname = p_oReq.filter.searchdebname;
					oSqlParam.filter.searchcredname = p_oReq.filter.searchcredname;
					oSqlParam.filter.searchtrnamount1type = p_oReq.filter.searchtrnamount1type;
					oSqlParam.filter.searchtrnamount1 = p_oReq.filter.searchtrnamount1;
					oSqlParam.filter.searchtrnamount2type = p_oReq.filter.searchtrnamount2type;
					oSqlParam.filter.searchtrnamount2 = p_oReq.filter.searchtrnamount2;
					oSqlParam.filter.searchinstramount1type = p_oReq.filter.searchinstramount1type;
					oSqlParam.filter.searchinstramount1 = p_oReq.filter.searchinstramount1;
					oSqlParam.filter.searchinstramount2type = p_oReq.filter.searchinstramount2type;
					oSqlParam.filter.searchinstramount2 = p_oReq.filter.searchinstramount2;
					oSqlParam.filter.searchcontramount1type = p_oReq.filter.searchcontramount1type;
					oSqlParam.filter.searchcontramount1 = p_oReq.filter.searchcontramount1;
					oSqlParam.filter.searchcontramount2type = p_oReq.filter.searchcontramount2type;
					oSqlParam.filter.searchcontramount2 = p_oReq.filter.searchcontramount2;
					oSqlParam.filter.searchtrnamountcurr = p_oReq.filter.searchtrnamountcurr;
					oSqlParam.filter.searchinstramountcurr = p_oReq.filter.searchinstramountcurr;
					oSqlParam.filter.searchcontramountcurr = p_oReq.filter.searchcontramountcurr;
				}
				// The count flag is copied regardless of whether a filter was sent.
				oSqlParam.bGetCount = p_oReq.bGetCount;

				// Details and the total count come back from a single INTRASTMT call, the count
				// through the ref argument.
				p_oRes.accountdetaillist = oIntraStmt.IntradayDetailList(m_oLoggedUser, oSqlParam, ref p_oRes.totalRecords);
			}
			catch (Exception e)
			{
				p_oRes.error.number = e.HResult;
				p_oRes.error.description = e.Message;

				if (Debug)
					Console.WriteLine("IntradayDetailsList error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

				return p_oRes;
			}

			return p_oRes;
		}
		#endregion

		#region OptionsGet()
		[SwaggerWcf.Attributes.SwaggerWcfTagAttribute("DTS - BANK STATEMENT", false)]
		public IntradayOptionsGetRep IntradayOptionsGet()
		{
			if (Debug)
				Console.WriteLine("IntradayOptionsGet method has been called");

			//create response
			IntradayOptionsGetRep p_oRes = new IntradayOptionsGetRep();
			p_oRes.error = new Erreur();

			try
			{
				string m_strWidgetModel = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKINTRADAY"].Profile;
				DTSBANKSTATEMENT.INTRASTMT oIntraStmt = new DTSBANKSTATEMENT.INTRASTMT(m_objNavXmlWidget, m_strWidgetModel, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKINTRADAY"].InitCatalog, m_oLoggedUser);
				oIntraStmt.Debug = Debug;

				// INTRASTMT fills the options through the ref argument, writing into the response
				// directly.
				oIntraStmt.IntradayOptionsGet(m_oLoggedUser, ref p_oRes.options);

				if (m_strWidgetModel == "SELFWORKING")
				{
					p_oRes.originlist = oIntraStmt.AdditionalList(m_oLoggedUser, 1000);
				}
				else
				{
					XPathNavigator oNode = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKINTRADAY']/model[@m = '" + m_strWidgetModel + "']");

					if (oNode != null)
					{
						if (oNode.SelectSingleNode("display/copyrights").ToString() == "false")
						{
							p_oRes.copyrights = false;
						}

						// Same origin rule as the list endpoints: "false" hides the list, anything
						// else loads it.
						if (oNode.SelectSingleNode("display/origin").ToString() == "false")
						{
							p_oRes.originlist = null;
						}
						else
						{
							p_oRes.originlist = oIntraStmt.AdditionalList(m_oLoggedUser, 1000);
						}
					}
				}

				// Entity and bank lists are always returned by this endpoint, unlike the list
				// endpoints, where they depend on bGetFiltersList.
				p_oRes.entitylist = oIntraStmt.AdditionalList(m_oLoggedUser, 2); // get entity list
				p_oRes.banklist = oIntraStmt.AdditionalList(m_oLoggedUser, 1); // get bank list

				string regInstallpath = "";

				// If the registry key is absent the path stays empty, as in
				// IntradayTransactionsList.
				RegistryKey raldevioKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\RALDEVIO\\Common");

				if (raldevioKey != null)
				{
					regInstallpath = raldevioKey.GetValue("INSTALLPATH").ToString();
					raldevioKey.Close();
				}

				// A trailing backslash is added only when missing, then the file name is appended
				// with its own leading separator.
				if (String.Compare(regInstallpath.Substring(regInstallpath.Length - 1, 1), "\\") != 0)
				{
					regInstallpath = regInstallpath + "\\";
				}
				// The description file is read on every call and sent back as text.
				p_oRes.types = File.ReadAllText(regInstallpath + "\\dts_cibdesc.json");
			}
			catch (Exception e)
			{
				p_oRes.error.number = e.HResult;
				p_oRes.error.description = e.Message;

				if (Debug)
					Console.WriteLine("IntradayOptionsGet error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

				return p_oRes;
			}

			return p_oRes;
		}
		#endregion

		#region OptionsSave(IntradayOptionsSaveReq p_oReq)
		/// <summary>
		/// Saves the user's intraday options and records the outcome in the statement intraday
		/// audit.
		/// </summary>
		[SwaggerWcf.Attributes.SwaggerWcfTagAttribute("DTS - BANK STATEMENT", false)]
		public IntradayOptionsSaveRep IntradayOptionsSave(IntradayOptionsSaveReq p_oReq)
		{
			if (Debug)
				Console.WriteLine("IntradayOptionsSave method has been called");

			//create response
			IntradayOptionsSaveRep p_oRes = new IntradayOptionsSaveRep();
			p_oRes.error = new Erreur();

			// The audit label is fetched before the try block in the audit language, so it is
			// available both for the denial log and for the success log.
			String strSave = UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtacc.OptionsSave", m_iAuditLang);

			try
			{
				//check permission
				if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_INTRADAY_OPTIONS_))
				{
					// Unlike the read endpoints, a denied save is written to the audit error log,
					// prefixed by the audit label, before returning.
					m_oLoggedUser.StmtIntraAudit.AddStmtintraErrorLog(String.Format("{0} : {1}", strSave, _PERMISSION_ERROR_MSG_));
					p_oRes.error.number = _RIGHT_INTRADAY_OPTIONS_;
					p_oRes.error.description = _PERMISSION_ERROR_MSG_;
					return p_oRes;
				}
				string m_strWidgetModel = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKINTRADAY"].Profile;
				DTSBANKSTATEMENT.INTRASTMT oIntraStmt = new DTSBANKSTATEMENT.INTRASTMT(m_objNavXmlWidget, m_strWidgetModel, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKINTRADAY"].InitCatalog, m_oLoggedUser);
				oIntraStmt.Debug = Debug;

				List<DTSBANKSTATEMENT.INTRASTMT.IntradayOption> options = new List<DTSBANKSTATEMENT.INTRASTMT.IntradayOption>();
				// Each incoming option is copied into an INTRASTMT option with only its name and
				// value, keeping the request order.
				p_oReq.options.ForEach(delegate(IntradayOption opt)
				{
					DTSBANKSTATEMENT.INTRASTMT.IntradayOption option = new DTSBANKSTATEMENT.INTRASTMT.IntradayOption();
					option.name = opt.name;
					option.value = opt.value;
					options.Add(option);
				});

				// All options are passed to INTRASTMT in one call once the whole list is built.
				oIntraStmt.IntradayOptionsSave(m_oLoggedUser, options);

				// The success entry is logged only after IntradayOptionsSave returns without
				// throwing.
				m_oLoggedUser.StmtIntraAudit.AddStmtintraInfoLog(strSave);
			}
			catch (Exception e)
			{
				// Failures are audited with the bare exception message, without the audit label
				// used for a denial.
				m_oLoggedUser.StmtIntraAudit.AddStmtintraErrorLog(e.Message);

				p_oRes.error.number = e.HResult;
				p_oRes.error.description = e.Message;

				if (Debug)
					Console.WriteLine("IntradayOptionsSave error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

				return p_oRes;
			}

			return p_oRes;
		}
		#endregion
	}
}

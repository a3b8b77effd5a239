/*
 * Part of the CNTR class: it holds two batch methods that run one SQL statement per bank contract
 * (opposition, deletion), plus the data classes that describe contracts, filters and paging. Each
 * batch method opens an ADODB connection to DsnFi and starts a transaction. For each item it takes
 * a fresh copy of a template string and replaces its $placeholders$ with that item's values, then
 * runs the result. It commits only after every item has run; on any exception it rolls back if the
 * connection is still open and rethrows.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Reflection;

#region CONTRACTS

namespace LORDENEX
{
	#region bank contracts
	public partial class CNTR
	{
		#region methods

		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. O'Hara
		/// becomes O''Hara; null stays null, and string.Replace with a null new value removes the
		/// placeholder.
		/// </summary>
		private static string SqlEscape(string p_strValue)
		{
			return p_strValue == null ? null : p_strValue.Replace("'", "''");
		}

		/// <summary>
		/// Applies each item's opposition value to its partner/protocol/client contract through the
		/// m_strBnkCntrValidate template, all in one transaction.
		/// </summary>
		public void BankCntrOpposition(List<CNTR.BankCntrValidate> p_oListCntrObj)
		{
			ADODB.Connection l_oCon = new ADODB.Connection();
			ADODB.Command l_oCmd = new ADODB.Command();
			try
			{
				// Empty user and password arguments, so any credentials must come from the DsnFi
				// connection string.
				l_oCon.Open(this.DsnFi, "", "", (int)ADODB.ConnectOptionEnum.adConnectUnspecified);
				// A single transaction for the whole list, so either every contract is updated or
				// none is.
				l_oCon.BeginTrans();
				l_oCmd.ActiveConnection = l_oCon;

				object o;
				string l_strReq = "";
				for (int i = 0; i < p_oListCntrObj.Count; i++)
				{
					// Restarts from the raw template on each pass; reusing l_strReq would leave no
					// placeholders to replace for the second item.
					l_strReq = m_strBnkCntrValidate;
					l_strReq = l_strReq.Replace("$partnercode$", SqlEscape(p_oListCntrObj[i].partner));
					// The protocol value is mapped through TRSPRTCOMMON.GetProtocolLib, and its
					// ToString result is inserted rather than the raw field.
					l_strReq = l_strReq.Replace("$protocol$", TRSPRTCOMMON.GetProtocolLib(p_oListCntrObj[i].protocol).ToString());
					l_strReq = l_strReq.Replace("$clientcode$", SqlEscape(p_oListCntrObj[i].client));
					l_strReq = l_strReq.Replace("$opposition$", SqlEscape(p_oListCntrObj[i].opposition));

					l_oCmd.CommandText = l_strReq;
					// Type.Missing stands for the optional Parameters argument, because the
					// statement text is fully built and takes no ADO parameters.
					object l_oParams = System.Type.Missing;
					// adExecuteNoRecords tells ADO the statement returns no rowset, so none is
					// built.
					l_oCmd.Execute(out o, ref l_oParams, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
				}
				// Reached only after every statement succeeded; an empty list opens and commits an
				// empty transaction.
				l_oCon.CommitTrans();
				l_oCmd = null;
				l_oCon.Close();
				l_oCon = null;
			}
			catch (Exception ex)
			{
				// State 1 is adStateOpen, so the rollback is only attempted on a connection that
				// actually opened.
				if (l_oCon != null && l_oCon.State == 1)
				{
					l_oCon.RollbackTrans();
					l_oCon.Close();
				}
				throw ex;
			}
		}
		#endregion

		#region business objects
		/// <summary>
		/// Search criteria for the contract list; every field starts as null.
		/// </summary>
		public class BankCntrFilter
		{
			public string searchclient = null;
			public string searchpartner = null;
			public string searchlabel = null;
			public string searchprotocol = null;
			public string searchstatus = null;
			public string searchref = null;
		}

		/// <summary>
		/// Sort column and direction, page size and page number, plus the filter applied to the
		/// list.
		/// </summary>
		public class BankCntrParams
		{
			public string sortedColumn;
			public string sortOrder;
			public int pageSize;
			public int currentPage;
			public BankCntrFilter filter;
		}

		/// <summary>
		/// One contract row, with lists of statuses, services and signatures.
		/// </summary>
		public class BankCntr
		{
			public List<string> liststatus;
			public string partner;
			public string protocol;
			public string service;
			public string client;
			public string cntlabel;
			public string cntref;
			public List<string> listsrvc;
			public List<string> listsign;
		}

		public class BankCntrValidate
		{
			public string partner;
			public string protocol;
			public string client;
			public string opposition;
		}
		#endregion

		/// <summary>
		/// Same flow as BankCntrOpposition, but it runs the m_strBnkCntrDelete template for each
		/// partner/protocol/client key and has no opposition value.
		/// </summary>
		public void BankCntrDelete(List<CNTR.BankCntrDel> p_oListCntrObj)
		{
			ADODB.Connection l_oCon = new ADODB.Connection();
			ADODB.Command l_oCmd = new ADODB.Command();
			try
			{
				l_oCon.Open(DsnFi, "", "", (int)ADODB.ConnectOptionEnum.adConnectUnspecified);
				l_oCon.BeginTrans();
				l_oCmd.ActiveConnection = l_oCon;

				object o;
				string l_strReq = "";
				for (int i = 0; i < p_oListCntrObj.Count; i++)
				{
					l_strReq = m_strBnkCntrDelete;
					l_strReq = l_strReq.Replace("$partnercode$", SqlEscape(p_oListCntrObj[i].partner));
					// Protocol goes through GetProtocolLib here too, so both templates receive the
					// same protocol form.
					l_strReq = l_strReq.Replace("$protocol$", TRSPRTCOMMON.GetProtocolLib(p_oListCntrObj[i].protocol).ToString());
					l_strReq = l_strReq.Replace("$clientcode$", SqlEscape(p_oListCntrObj[i].client));

					l_oCmd.CommandText = l_strReq;
					object l_oParams = System.Type.Missing;
					l_oCmd.Execute(out o, ref l_oParams, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
				}
				l_oCon.CommitTrans();
				l_oCmd = null;
				l_oCon.Close();
				l_oCon = null;
			}
			catch (Exception ex)
			{
				if (l_oCon != null && l_oCon.State == 1)
				{
					l_oCon.RollbackTrans();
					l_oCon.Close();
				}
				throw ex;
			}
		}



		#region business objects
		public class BankCntrDel
		{
			public string partner;
			public string protocol;
			public string client;
		}
		#endregion

		#region business objects

		public class Client
        {
			public string name;
			public string description;
		}

		public class Partner
		{
			public string name;
			public string description;
		}

		public class Service
		{
			public string name;
			public string description;
			public string type;
		}

		public class FileFormat
		{
			public string name;
			public string description;
		}

		/// <summary>
		/// User account fields; lock expiry is kept as separate date and time strings.
		/// </summary>
		public class User
		{
			public string name;
			public string description;
			public int securitylevel;
			public string lang;
			public string email;
			public int authenticationtype;
			public bool authenticatex509;
			public string validtilldate;
			public bool active;
			public string lastactionuser;
			public bool isvirtual;
			public bool issecurityleveldefined;
			public bool islanguagedefined;
			public bool twofactorauthlevel;
			public string tfasecretcodevalid;
			public string lockedtilldate;
			public string lockedtilltime;
		}

		#endregion
		#region business objects
		/// <summary>
		/// Nested shape of a full contract: CntrObj combines a common header with one section per
		/// protocol.
		/// </summary>
		public class BNKCNTR
		{
			#region signuser
			/// <summary>
			/// One criterion of a banking power: a debit account, credit account, currency and
			/// amount.
			/// </summary>
			public class BkPwCriteriaObj
			{
				public string debacct;
				public string credacct;
				public string currency;
				public decimal amount;
			}

			public class BankPowerObj
			{
				public string srvccode;
				public long rank;
				public List<BkPwCriteriaObj> criteria;
			}

			/// <summary>
			/// Signing user, whose banking powers each hold a service code, a rank and a list of
			/// criteria.
			/// </summary>
			public class SignUsrObj
			{
				public string code;
				public string description;
				public string userid;
				public List<BankPowerObj> bankingpowers;
			}
			#endregion

			#region service
			public class SrvcObj
			{
				public string code;
				public string description;
				public string type;
				public string format;
				public long signmode;
				public List<string> lstsigncode;
			}
			#endregion

			#region common

			public class contact
			{
				public string name;
				public string phone;
				public string mail;
			}
			public class client
			{
				public string code;
				public string name;
				public contact contact;
			}
			public class partner
			{
				public string code;
				public string name;
				public contact contact;
			}

			public class common
			{
				public string label;
				public string reference;
				public client client;
				public partner partner;
				public string protocol;
				public string protversion;
				public string signdate;
			}
			#endregion

			#region CNTR
			#region ebics
			public class ids
			{
				public string hostid;
				public string url;
				public string partnerid;
				public string userid;
			}

			/// <summary>
			/// EBICS section, holding host and user ids, services and signing users; the swiftnet
			/// and sftp sections carry only services.
			/// </summary>
			public class ebics
			{
				public ids ids;
				public List<SrvcObj> services;
				public List<SignUsrObj> signusers;
			}
			#endregion

			#region swiftnet

			public class swiftnet
			{
				public List<SrvcObj> services;
			}
			#endregion

			#region sftp
			public class sftp
			{
				public List<SrvcObj> services;
			}
			#endregion

			public class CntrObj
			{
				public common common;
				public ebics ebics;
				public swiftnet swiftnet;
				public sftp sftp;
			}
			#endregion
		}
		#endregion
	}
	#endregion
}
#endregion

/*
 * Builds the list of transport dashboard boards for the logged-in user from a database reached
 * through ADODB, as one method of the partial TRANSPORT service class. The method first checks the
 * user's transport board rights. Only when the TRSPRTBOARD widget profile is "FRPCOM" does it
 * query that widget's catalog for the user's own boards and the shared $SYSTEM$ boards. Rows come
 * back sorted, so consecutive rows with the same board id are folded into one TrsprtBoard, with
 * fields filled according to each row's data name. Failures are reported through the reply's error
 * object instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Belmemex.client;

namespace TorsaTo
{
	#region Tranport

	public partial class TRANSPORT : ITRANSPORT
	{

		#region Widgets : Board

		#region Board list

		[SwaggerWcf.Attributes.SwaggerWcfTag("DTS - TRANSPORT")]
		public TrsprtBoardListRep TrsprtBoardList()
		{
			if (Debug) Console.WriteLine("TrsprtBoardList method has been called");
			TrsprtBoardListRep oRep = new TrsprtBoardListRep();
			oRep.error = new Erreur();
			oRep.boards = new List<TrsprtBoard>();

			ADODB.Connection oAdoCnx = null;
			ADODB.Command oAdoCmd = null;
			ADODB.Recordset oAdoRst = null;
			Object oMissingParam = System.Type.Missing;
			try
			{
				// Either right is enough. Lacking both returns at once with no boards and the
				// setup-access right number as the error code.
				if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_BOARD_SETUP_ACCESS_) && !m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_BOARD_DISPLAY_))
				{
					oRep.error.number = _RIGHT_TRANSPORT_BOARD_SETUP_ACCESS_;
					oRep.error.description = _PERMISSION_ERROR_MSG_;
					return oRep;
				}
				else
				{
					// Any other profile skips the query entirely, so the reply holds no boards and
					// no error.
					if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTBOARD"].Profile == "FRPCOM")
					{
						oAdoCnx = new ADODB.Connection();
						oAdoCnx.Open(m_oLoggedUser.ActiveConnection);

						oAdoCmd = new ADODB.Command();
						oAdoCmd.ActiveConnection = oAdoCnx;

						// The catalog name is placed directly in the SQL text, while the user code
						// is bound to the single ? parameter. The ORDER BY keeps all rows of one
						// board adjacent, which the grouping loop below depends on.
						oAdoCmd.CommandText = $@"SELECT D.ID_DASHB, D.LABEL_DASHB, D.DEFAULT_DASHB, DATANAME_DASHBDATA, DATANAME_DASHBDATA, TSHORT, TVARCHAR FROM {m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTBOARD"].InitCatalog}.BCPDASHBOARDDATA DATA, {m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTBOARD"].InitCatalog}.BCPDASHBOARDELMNT ELMNT, {m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTBOARD"].InitCatalog}.BCPDASHBOARD D WHERE DATA.ID_DASHBELMNT = ELMNT.ID_DASHBELMNT AND ELMNT.ID_DASHB = D.ID_DASHB AND D.USER_CODE_DASHB IN (?, N'$SYSTEM$') ORDER BY D.USER_CODE_DASHB ASC, D.ID_DASHB ASC";
						string strUserCode = Convert.ToString(m_oLoggedUser.Code) ?? string.Empty;
						// The size is at least 1, so an empty user code still gets a valid
						// parameter length.
						oAdoCmd.Parameters.Append(oAdoCmd.CreateParameter("USER_CODE", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, Math.Max(1, strUserCode.Length), strUserCode));

						oAdoRst = oAdoCmd.Execute(out oMissingParam, ref oMissingParam, -1);
						TrsprtBoard oBoard = null;
						while (!oAdoRst.EOF)
						{
							// A board ends when the id changes; the finished board is then added
							// and a new one started. For example, rows with ids 3, 3, 5 give board
							// 3 built from two rows, followed by board 5.
							if (oBoard == null)
								oBoard = new TrsprtBoard();
							else if (oAdoRst["ID_DASHB"].ToString() != oBoard.id)
							{
								oRep.boards.Add(oBoard);
								oBoard = new TrsprtBoard();
							}
							// The id is null only on a freshly started board, so the header fields
							// are taken from that board's first row.
							if (oBoard.id == null)
							{
								oBoard.id = oAdoRst["ID_DASHB"].ToString();
								oBoard.description = oAdoRst["LABEL_DASHB"].ToString().Trim();
								oBoard.isdefault = oAdoRst["DEFAULT_DASHB"].ToString();
							}
							string strWidgetValue;
							// The short value is used when it is present; otherwise the varchar
							// column supplies the value.
							if (!DBNull.Value.Equals(oAdoRst["TSHORT"]))
								strWidgetValue = oAdoRst["TSHORT"].ToString();
							else
								strWidgetValue = oAdoRst["TVARCHAR"].ToString();
							string strDataName = oAdoRst["DATANAME_DASHBDATA"].ToString().Trim();
							#region switch (strDataName)
							// Data names not listed here are ignored. If a name repeats within a
							// board, the later row overwrites the earlier value.
							switch (strDataName)
							{
								#region "EVTPERIOD"
								case "EVTPERIOD":
									oBoard.evtperiod = strWidgetValue;
									break;
								#endregion
								#region "EVTNBPAYSUCCESS"
								case "EVTNBPAYSUCCESS":
									oBoard.evtnbpaysuccess = strWidgetValue;
									break;
								#endregion
								#region "EVTNBPAYFAILED"
								case "EVTNBPAYFAILED":
									oBoard.evtnbpayfailed = strWidgetValue;
									break;
								#endregion
								#region "EVTNBSTMTSUCCESS"
								case "EVTNBSTMTSUCCESS":
									oBoard.evtnbstmtsuccess = strWidgetValue;
									break;
								#endregion
								#region "EVTNBSTMTFAILED"
								case "EVTNBSTMTFAILED":
									oBoard.evtnbstmtfailed = strWidgetValue;
									break;
								#endregion
								#region "STATEVOLNBPAYBANK"
								case "STATEVOLNBPAYBANK":
									oBoard.statevolnbpaybank = strWidgetValue;
									break;
								#endregion
								#region "STATEVOLNBPAYBANKPERIOD"
								case "STATEVOLNBPAYBANKPERIOD":
									oBoard.statevolnbpaybankperiod = strWidgetValue;
									break;
								#endregion
								#region "STATEVOLNBSTMTBANK"
								case "STATEVOLNBSTMTBANK":
									oBoard.statevolnbstmtbank = strWidgetValue;
									break;
								#endregion
								#region "STATEVOLNBSTMTBANKPERIOD"
								case "STATEVOLNBSTMTBANKPERIOD":
									oBoard.statevolnbstmtbankperiod = strWidgetValue;
									break;
								#endregion
								#region "STATEREPPAYBANK"
								case "STATEREPPAYBANK":
									oBoard.statereppaybank = strWidgetValue;
									break;
								#endregion
								#region "STATEREPSTMTBANK"
								case "STATEREPSTMTBANK":
									oBoard.staterepstmtbank = strWidgetValue;
									break;
								#endregion
								#region "STATEREPPAYBANKPERIOD"
								case "STATEREPPAYBANKPERIOD":
									oBoard.statereppaybankperiod = strWidgetValue;
									break;
								#endregion
								#region "STATEREPSTMTBANKPERIOD"
								case "STATEREPSTMTBANKPERIOD":
									oBoard.staterepstmtbankperiod = strWidgetValue;
									break;
								#endregion
								#region "STATEREPFILESSERVBANK"
								case "STATEREPFILESSERVBANK":
									oBoard.staterepfilesservbank = strWidgetValue;
									break;
								#endregion
								#region "STATEREPFILESSERVBANKPERIOD"
								case "STATEREPFILESSERVBANKPERIOD":
									oBoard.staterepfilesservbankperiod = strWidgetValue;
									break;
								#endregion
								#region "LAYOUT"
								case "LAYOUT":
									// The stored value is JSON text. If it cannot be parsed, the
									// exception ends in the catch, and boards already added stay
									// in the reply alongside the error.
									oBoard.layout = m_oJsonSerializer.Deserialize<List<TrsprtBoardLayoutData>>(strWidgetValue);
									break;
									#endregion
							}
							#endregion

							oAdoRst.MoveNext();
						}
						// The last board is never followed by an id change, so it is added here.
						// With no rows at all, the list stays empty.
						if (oBoard != null)
						{
							oRep.boards.Add(oBoard);
							oBoard = null;
						}

						// On ferme la connexion
						oAdoCmd = null;
						oAdoCnx.Close();
						oAdoCnx = null;
					}
					return oRep;
				}
			}
			catch (Exception ex)
			{
				// The exception's HResult and message become the reply's error, and the method
				// still returns normally.
				oRep.error.number = ex.HResult;
				oRep.error.description = ex.Message;
				if (Debug)
					Console.WriteLine("TrsprtBoardList error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
			}
			finally
			{
				// 1 is the ADODB open state. This closes a connection left open when an exception
				// skipped the normal close.
				if (oAdoCnx != null && oAdoCnx.State == 1)
					oAdoCnx.Close();
			}
			return oRep;
		}

		#endregion

		#endregion

	}

	#endregion
}

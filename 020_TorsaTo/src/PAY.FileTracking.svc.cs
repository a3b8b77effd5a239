/*
 * Builds the tracking history of one payment file as a single list of status entries, newest
 * first. After a rights check and an origin check, it reads the file's current status and its
 * status history. At the first status "18" entry it slots in the process-execution rows as "ANO"
 * entries, with per-anomaly transaction counts. It then weaves in "1000" entries for
 * transaction-code changes by comparing dates. Every query goes through m_CreateTextParamCommand
 * on one ADODB connection, which the finally block closes, and failures are reported in the
 * returned error object rather than thrown.
 */
using System;
using System.Collections.Generic;

using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.ServiceModel.Configuration;

using ADODB;

using UMAPILib;
using DTSPAYMENT;
using Sage.SCDTSCommonLib;
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;
using System.Reflection;
using System.Globalization;



namespace TorsaTo
{
    public partial class PAY : IPAY
    {
        // Suivi dossier de paiement
        [SwaggerWcfTag("DTS - PAYMENT")]
        public PAY.PayFileTrackingRep PayFileTracking(PAY.PayFileTrackingReq p_oDataReq)
        {
			if (Debug)
				Console.WriteLine("PayFileTracking method has been called");

			Connection oSqlConn = new Connection();
			Command oCommand = new Command();
			Recordset loRs = new Recordset();
			object loRecordAffected = Type.Missing;

			// The list and error object are created up front so every return path, including the
			// permission failure and the catch block, hands back a non-null list and error.
			PAY.PayFileTrackingRep loReturn = new PAY.PayFileTrackingRep();
			loReturn.statuslist = new List<PAY.PayFileTrackingStatus>();
			loReturn.error = new PAY.Erreur();

			try
			{
				//Check rights
				if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_MON_FILETRACKING_LIST_))
				{
					// On refusal the error number is the right's own code and the connection is
					// never opened, so the finally block's state check skips the close.
					loReturn.error.number = _RIGHT_MON_FILETRACKING_LIST_;
					loReturn.error.description = _PERMISSION_ERROR_MSG_;
					return loReturn;
				}

				// This culture formats every statusdate with "G" and is used again later to parse
				// those strings back, so both steps must use the same culture.
				CultureInfo loCulture = m_oLoggedUser.GetUserLanguageCulture();

				// Database processes
				oSqlConn.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
				oCommand.ActiveConnection = oSqlConn;

				m_CheckOrigin(m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["PAYMON"].Profile, oSqlConn, p_oDataReq.origin);

				// Concatenating with "" turns a null request field into an empty string, which
				// keeps the helper's Length call from failing.
				string lsFileId = "" + p_oDataReq.fileid;
				string lsOrigin = "" + p_oDataReq.origin;

				// Fichier de paiement
				oCommand = m_CreateTextParamCommand(oSqlConn, "SELECT STATUS, STATUS_DATE, STATUS_USER_CODE FROM DTSAFBANKFILE WHERE FILE_ID = ? AND VPNAME = ?", lsFileId, lsOrigin);
				// Only the first matching row is read. When none matches, the list stays empty,
				// the "18" loop finds nothing and the "1000" loop has no entry to insert before,
				// so the reply carries no statuses.
				loRs = oCommand.Execute(out loRecordAffected);
				if (!loRs.EOF)
				{
					// Inscription du status + user associé
					PAY.PayFileTrackingStatus loFirstStatus = new PAY.PayFileTrackingStatus();
					loFirstStatus.status = loRs["STATUS"].ToString();
					loFirstStatus.statusdate = ((DateTime)loRs["STATUS_DATE"]).ToString("G", loCulture);
					loFirstStatus.statususer = loRs["STATUS_USER_CODE"].ToString();
					loReturn.statuslist.Add(loFirstStatus);

					// History rows come newest first and are appended after the current status;
					// the later inserts rely on this descending date order.
					Command oProcessesCommand = m_CreateTextParamCommand(oSqlConn, "SELECT STATUS, STATUS_DATE, STATUS_USER_CODE FROM DTSAFBANKFILE_STATUS WHERE FILE_ID = ? ORDER BY STATUS_DATE DESC", lsFileId);
					Recordset loProcessesRecordAffected = new Recordset();
					loProcessesRecordAffected = oProcessesCommand.Execute(out loRecordAffected);
					while (!loProcessesRecordAffected.EOF)
					{
						PAY.PayFileTrackingStatus loStatusGroup = new PAY.PayFileTrackingStatus();
						loStatusGroup.status = loProcessesRecordAffected["STATUS"].ToString();
						loStatusGroup.statusdate = ((DateTime)loProcessesRecordAffected["STATUS_DATE"]).ToString("G", loCulture);
						loStatusGroup.statususer = loProcessesRecordAffected["STATUS_USER_CODE"].ToString();

						loReturn.statuslist.Add(loStatusGroup);

						loProcessesRecordAffected.MoveNext();
					}
					loProcessesRecordAffected.Close();
					loProcessesRecordAffected = null;
				}
				loRs.Close();
				loRs = null;

				// Passage en Anomaly si pas de date de fin et ANO en cours ou fini
				for (int i = 0; i < loReturn.statuslist.Count; i++)
				{
					// Only the first "18" entry is expanded. The break at the end stops the loop,
					// which would otherwise meet the same entry again after the inserts push it
					// down, and repeat them.
					if (loReturn.statuslist[i].status == "18")
					{
						// Rows come oldest first, by end date or by begin date while unfinished.
						// Inserting each at index i pushes the earlier ones down, so they end up
						// newest first just above the "18" entry.
						oCommand = m_CreateTextParamCommand(oSqlConn, "SELECT IDTASK, TASKTYPE, STATUS, DATE_BEGIN, DATE_END FROM DTSAFPROC_EXEC_HST WHERE FILE_ID = ? ORDER BY CASE WHEN DATE_END IS NULL THEN DATE_BEGIN ELSE DATE_END END ASC", lsFileId);
						loRs = oCommand.Execute(out loRecordAffected);
						
						while (!loRs.EOF)
						{
							PAY.PayFileTrackingStatus loProcess = new PAY.PayFileTrackingStatus();
							loProcess.status = "ANO" + loRs["STATUS"];
							loProcess.statususer = "$SYSTEM$";
							// The date falls back from end to begin to the "18" entry's own date,
							// so every entry keeps a parsable date for the later comparisons.
							if (!DBNull.Value.Equals(loRs["DATE_END"]))
							{
								loProcess.statusdate = ((DateTime)loRs["DATE_END"]).ToString("G", loCulture);
							}
							else
							{
								if (!DBNull.Value.Equals(loRs["DATE_BEGIN"]))
								{
									loProcess.statusdate = ((DateTime)loRs["DATE_BEGIN"]).ToString("G", loCulture);
								}
								else
								{
									loProcess.statusdate = loReturn.statuslist[i].statusdate;
								}
							}

							loProcess.infos = loRs["TASKTYPE"].ToString();

							// Recherche des anomalies
							loProcess.anolist = new List<PAY.PayFileTrackingStatusTaskAno>();
							if (loProcess.status == "ANO2")
							{
								// Liste des tâches d'anomalies enregistrées
								List<string> loAnosList = new List<string>();
								if (loProcess.infos != null)
								{
									// The task type picks which anomaly codes count. One digit
									// from 1 to 6 maps to a fixed code set, and "1001" and "1002"
									// map to themselves. Any other value leaves the set empty, so
									// no anomalies are listed.
									switch (loProcess.infos.Length)
									{
										case 1:
											switch (loProcess.infos[0])
											{
												case '1':
													loAnosList.Add("100");
													loAnosList.Add("101");
													loAnosList.Add("102");
													loAnosList.Add("103");
													break;
												case '2':
													loAnosList.Add("200");
													loAnosList.Add("201");
													loAnosList.Add("202");
													break;
												case '3':
													loAnosList.Add("300");
													break;
												case '4':
													loAnosList.Add("400");
													break;
												case '5':
													loAnosList.Add("500");
													break;
												case '6':
													loAnosList.Add("600");
													loAnosList.Add("601");
													loAnosList.Add("602");
													loAnosList.Add("603");
													loAnosList.Add("604");
													break;
											}
											break;
										case 4:
											switch (loProcess.infos)
                                            {
												case "1001":
													loAnosList.Add("1001");
													break;
												case "1002":
													loAnosList.Add("1002");
													break;
											}
											break;
									}
								}

								// Consultation des anomalies existantes
								Command oAnosCommand = m_CreateTextParamCommand(oSqlConn, "SELECT AFANODESC FROM DTSAFBANKFILECP WHERE FILE_ID = ? AND AFANOID = 1 ORDER BY AFANODESC ASC", lsFileId);
								Recordset loAnoRs = new Recordset();
								loAnoRs = oAnosCommand.Execute(out loRecordAffected);

								while (!loAnoRs.EOF)
								{
									if (!DBNull.Value.Equals(loAnoRs["AFANODESC"]))
									{
										// Only the whole description is trimmed, so a code with
										// spaces around it inside the list does not match.
										string[] loAny = ((string)loAnoRs["AFANODESC"]).Trim().Split(';');
										for (int j = 0; j < loAny.Length; j++)
										{
											// Counting example: with task type "2" and
											// descriptions "200;201" and "200;999", the list
											// becomes 200 with nbtrans 2 and 201 with nbtrans 1,
											// while 999 is outside the set and skipped.
											if (loAnosList.IndexOf(loAny[j]) != -1)
											{
												bool loIsNew = true;
                                                for (int k = 0; k < loProcess.anolist.Count; k++)
                                                {
													if (loProcess.anolist[k].anomaly == loAny[j])
                                                    {
														loProcess.anolist[k].nbtrans++;
														loIsNew = false;
														break;
													}
												}

												if (loIsNew)
                                                {
													PAY.PayFileTrackingStatusTaskAno loAno = new PAY.PayFileTrackingStatusTaskAno();
													loAno.anomaly = loAny[j];
													loAno.nbtrans = 1;
													loProcess.anolist.Add(loAno);
												}
											}
										}
									}
									loAnoRs.MoveNext();
								}
								loAnoRs.Close();
								loAnoRs = null;
							}

							// Ajout de l'enregistrement d'avancement dans la bonne place
							loReturn.statuslist.Insert(i, loProcess);
							loRs.MoveNext();
						}
						loRs.Close();
						loRs = null;

						break;
					}
				}

				// Changement de code transaction sur les commandes de paiement
				oCommand = m_CreateTextParamCommand(oSqlConn, "SELECT C.CTL_REF_TRANS, M.MODIFDATE FROM DTSAFBANKFILECP_MODIF M, DTSAFBANKFILECP C WHERE C.FILE_ID = M.FILE_ID AND C.POSITION = M.POSITION AND C.HPNUM = M.HPNUM AND C.FILE_ID = ? ORDER BY M.MODIFDATE DESC", lsFileId);
				// Modification rows come newest first. Each becomes a "1000" entry carrying the
				// transaction reference, or an empty string when the reference is null.
				loRs = oCommand.Execute(out loRecordAffected);
				while (!loRs.EOF)
				{
					PAY.PayFileTrackingStatus loFirstStatus = new PAY.PayFileTrackingStatus();
					loFirstStatus.status = "1000";
					loFirstStatus.statusdate = ((DateTime)loRs["MODIFDATE"]).ToString("G", loCulture);
					loFirstStatus.infos = DBNull.Value.Equals(loRs["CTL_REF_TRANS"]) ? "" : loRs["CTL_REF_TRANS"];

					for (int i = 0; i < loReturn.statuslist.Count; i++)
					{
						// Each entry's date string is parsed back with the same culture, and the
						// change goes in front of the first older entry. Example: entries 10:00
						// and 08:00 with changes 09:30 then 09:00 give 10:00, 09:30, 09:00, 08:00.
						// A change no newer than every entry finds no place and is left out.
						if ((DateTime)loRs["MODIFDATE"] > DateTime.ParseExact(loReturn.statuslist[i].statusdate, "G", loCulture))
						{
							loReturn.statuslist.Insert(i, loFirstStatus);
							break;
						}
					}

					loRs.MoveNext();
				}
			}
			catch (Exception ex)
			{
				// Statuses gathered before the failure stay in the returned list alongside the
				// error.
				loReturn.error.number = ex.HResult;
				loReturn.error.description = ex.Message;
				if (Debug)
					Console.WriteLine("PayFileTracking error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
			}
			finally
			{
				// State 1 is the open state; the check also covers the permission return, where
				// Open was never called.
				if ((oSqlConn != null) && (oSqlConn.State == 1))
				{
					oSqlConn.Close();
				}
			}
			return loReturn;
		}

		/// <summary>
		/// Builds a text command whose values bind in order to the "?" placeholders, each as a
		/// varchar input parameter.
		/// </summary>
		private static Command m_CreateTextParamCommand(Connection p_oConn, string p_strSql, params string[] p_aValues)
		{
			Command loCommand = new Command();
			loCommand.ActiveConnection = p_oConn;
			loCommand.CommandText = p_strSql;
			foreach (string lsValue in p_aValues)
			{
				// Size is at least 1 so an empty value still gets a valid size for a
				// variable-length ADO parameter; a null value would fail on Length.
				loCommand.Parameters.Append(loCommand.CreateParameter("", DataTypeEnum.adVarChar, ParameterDirectionEnum.adParamInput, Math.Max(1, lsValue.Length), lsValue));
			}
			return loCommand;
		}
	}
}

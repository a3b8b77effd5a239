/*
 * Resolves an FRP session code and connection code for a payment request, picking one of four
 * lookups from the request fields. It either parses them out of a bracketed parties string, maps a
 * transaction category and issuing agent BIC (read from the database) through a per-tenant XML
 * file, does a manual XML lookup by transaction code, or looks up the client code in the database
 * and falls back to XML when several rows match. When send is "AF" or "PARAPH" and both codes are
 * non-blank, it then finds an active approval workflow for them, unpacks the base64 zipped file
 * data to a temporary file, creates a bank-file job, archives a copy and signals the tenant's
 * event. Failures are reported through the reply's error number and description, not thrown to the
 * caller, and the finally block closes the connection and removes the temporary file.
 */
using ADODB;
using SELLATOR;
using remoteclient;
using SwaggerWcf.Attributes;
using System;
using System.Globalization;
using System.IO;
using System.Xml.XPath;
using UMAPILib;

namespace TorsaTo
{
	public partial class PAY : IPAY
	{		
		/// <summary>
		/// Builds an XPath string literal that survives any quote mix. null becomes ''. "O'Brien"
		/// has a single quote but no double quote, so it is wrapped in double quotes. a'b"c has
		/// both, so it becomes concat('a',"'",'b"c'), with each single quote spliced in as a
		/// double-quoted piece.
		/// </summary>
		private static string ToXPathLiteral(string p_sValue)
		{
			if (p_sValue == null) p_sValue = "";
			if (p_sValue.IndexOf('\'') < 0) return "'" + p_sValue + "'";
			if (p_sValue.IndexOf('"') < 0) return "\"" + p_sValue + "\"";
			return "concat('" + p_sValue.Replace("'", "',\"'\",'") + "')";
		}

		/// <summary>
		/// Checks the follow-job right first and, when it is missing, returns at once with the
		/// right's constant as the error number. Otherwise it fills the session and connection
		/// codes, and possibly paraphfileid, in the same reply object.
		/// </summary>
		[SwaggerWcfTag("DTS - PAYMENT", false)]
		public FrpSessionConnInfoRep FrpSessionConnInfo(FrpSessionConnInfoReq p_oDataReq)
		{
			if (Debug) Console.WriteLine("FrpSessionConnInfo method has been called");

			XPathNavigator oXpathSesConn = null;
			string sContentFilePath = "";

			string sSQL;
			ADODB.Connection oADOCon = new ADODB.Connection();

			FrpSessionConnInfoRep oRetVal = new FrpSessionConnInfoRep();
			oRetVal.error = new Erreur();

			ADODB.Command oADOMagCmd = new ADODB.Command();
			ADODB.Recordset oADOMagrstType = new ADODB.Recordset();

			// Placeholders passed to ADO Command.Execute for its out records-affected argument and
			// its ref parameters argument.
			object aRecordsAffected = System.Type.Missing;
			object aParameters = System.Type.Missing;

			try
			{
				if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_MASS_FOLLOWJOB_))
				{
					oRetVal.error.number = _RIGHT_MASS_FOLLOWJOB_;
					oRetVal.error.description = _PERMISSION_ERROR_MSG_;
					return oRetVal;
				}

				// In this branch the request carries the codes itself. For parties "[S1][C9]",
				// IndexOf("]") is 3, so Substring(1,2) gives "S1". LastIndexOf("[") is 4, so
				// Substring(5, 8-4-2) gives "C9". Input without this bracket shape makes Substring
				// throw, which ends in error 43.
				if (p_oDataReq.codetrn == "NOT_USED" && p_oDataReq.issuingagentbic == "NOT_USED" && (p_oDataReq.send == "AF" || p_oDataReq.send == "PARAPH"))
				{
					oRetVal.sessioncode = p_oDataReq.parties.Substring(1, p_oDataReq.parties.IndexOf("]") - 1);
					int ixt = p_oDataReq.parties.LastIndexOf("[");
					oRetVal.connectioncode = p_oDataReq.parties.Substring(ixt + 1, p_oDataReq.parties.Length - ixt - 2);
				}
				else if (p_oDataReq.codetrn == "USE_TRN_CAT" && p_oDataReq.issuingagentbic == "USE_TRN_CAT" && !string.IsNullOrWhiteSpace(p_oDataReq.payidfile))
				{
					// Error 53 skips all lookups, so the codes stay empty and the AF/PARAPH step
					// further down does nothing.
					if (string.IsNullOrEmpty(p_oDataReq.federatewkgrp))
					{
						oRetVal.error.number = 53;
						oRetVal.error.description = "federatewkgrp empty in request object (SendToFrpSignUsingTrnCat.ps1)";
					}
					else
					{
						string sTrnCat = "";
						string sIssuingAgentBIC = "";
						IXDLOCOM oDlo = new CDComXDLO().GetRemoteXDLO();
						String oADOMagdtOpen = oDlo.GetDLGroups().Find(p_oDataReq.federatewkgrp).GetDataLinks().Find("CS").GetConnStrDBO();
						oDlo.CloseSession();
						// The client-side cursor and, for non-Oracle databases only,
						// read-uncommitted isolation are set before Open so that they apply to
						// this connection.
						oADOCon.CursorLocation = ADODB.CursorLocationEnum.adUseClient;

						if (m_oLoggedUser.IsOracleConnection() == false)
							oADOCon.IsolationLevel = ADODB.IsolationLevelEnum.adXactReadUncommitted;

						oADOCon.Open(oADOMagdtOpen, "", "", -1);

						oADOMagCmd.ActiveConnection = oADOCon;

						// Reads the category label shared by the transfers of the given job whose
						// references are tied to the given file id. Only the first row is used.
						sSQL = "SELECT LIBELLE FROM DTSPAYCAT_TRANS_PAY WHERE IDCAT = (select IDCAT from DTSPAYBATCH,DTSPAYORIFILE,DTSPAYVIR WHERE DTSPAYVIR.IDBATCH = DTSPAYBATCH.IDBATCH AND DTSPAYORIFILE.IDFILE = DTSPAYBATCH.IDFILE AND DTSPAYORIFILE.IDJOB = ? AND DTSPAYVIR.REFERENCE IN(SELECT REFERENCE FROM DTSPAYCORRID WHERE DTSPAYCORRID.IDFIC = ?) GROUP BY IDCAT)";
						
						oADOMagCmd.CommandText = sSQL;
						oADOMagCmd.Parameters.Append(oADOMagCmd.CreateParameter("IDJOB", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 50, p_oDataReq.payidjob));
						// The file id is bound as a numeric with precision 16 and scale 0. The '?'
						// placeholders are bound by position, in the order the parameters are
						// appended.
						oADOMagCmd.Parameters.Append(oADOMagCmd.CreateParameter("IDFIC", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, p_oDataReq.payidfile));
						oADOMagCmd.Parameters["IDFIC"].NumericScale = 0;
						oADOMagCmd.Parameters["IDFIC"].Precision = 16;
						aParameters = System.Type.Missing;
						oADOMagrstType = oADOMagCmd.Execute(out aRecordsAffected, ref aParameters, -1);
						// Removing both parameters leaves the collection empty, so the next query
						// on this same command can append its own parameters under the same names.
						oADOMagCmd.Parameters.Delete("IDJOB");
						oADOMagCmd.Parameters.Delete("IDFIC");

						if (!oADOMagrstType.EOF)
						{
							sTrnCat = oADOMagrstType["LIBELLE"];
						}
						else
						{
							// The method does not stop here. The agency query still runs, and if
							// it also finds nothing, error 51 overwrites this error 50.
							oRetVal.error.number = 50;
							oRetVal.error.description = "NO CATEGORY TRANSACTION CODE WAS FOUND FOR IDJOB : [" + p_oDataReq.payidjob + "] AND FILE [" + p_oDataReq.payidfile + "]";
						}
						oADOMagrstType.Close();
						oADOMagrstType = null;

						// Finds the agency code of the account linked to each transfer. VIR_TYPE 6
						// uses the destination account and every other type uses the source
						// account. Results are sorted ascending and only the first row is read, so
						// the lowest code wins when several match.
						sSQL = "SELECT DTSPAYCPTE.CODEAGENCE FROM DTSPAYBATCH,DTSPAYORIFILE,DTSPAYVIR,DTSPAYCPTE WHERE DTSPAYCPTE.COMPTE = CASE WHEN DTSPAYVIR.VIR_TYPE = 6 THEN DTSPAYVIR.ACCT_TO ELSE DTSPAYVIR.ACCT_FROM END AND DTSPAYVIR.IDBATCH = DTSPAYBATCH.IDBATCH AND DTSPAYORIFILE.IDFILE = DTSPAYBATCH.IDFILE AND DTSPAYORIFILE.IDJOB = ? AND DTSPAYVIR.REFERENCE IN(SELECT REFERENCE FROM DTSPAYCORRID WHERE DTSPAYCORRID.IDFIC = ?) GROUP BY DTSPAYCPTE.CODEAGENCE ORDER BY CODEAGENCE ASC";
						oADOMagCmd.CommandText = sSQL;
						oADOMagCmd.Parameters.Append(oADOMagCmd.CreateParameter("IDJOB", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 50, p_oDataReq.payidjob));
						oADOMagCmd.Parameters.Append(oADOMagCmd.CreateParameter("IDFIC", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, p_oDataReq.payidfile));
						oADOMagCmd.Parameters["IDFIC"].NumericScale = 0;
						oADOMagCmd.Parameters["IDFIC"].Precision = 16;
						aParameters = System.Type.Missing;
						oADOMagrstType = oADOMagCmd.Execute(out aRecordsAffected, ref aParameters, -1);
						oADOMagCmd.Parameters.Delete("IDJOB");
						oADOMagCmd.Parameters.Delete("IDFIC");

						if (!oADOMagrstType.EOF)
						{
							sIssuingAgentBIC = oADOMagrstType["CODEAGENCE"];
						}
						else
						{
							oRetVal.error.number = 51;
							oRetVal.error.description = "NO ISSUINGAGENTBIC CODE WAS FOUND FOR IDJOB : [" + p_oDataReq.payidjob + "] AND FILE [" + p_oDataReq.payidfile + "]";
						}
						oADOMagrstType.Close();
						oADOMagrstType = null;

						// The XML mapping is consulted only when both the category and the agency
						// code were found. Otherwise the error already set stands.
						if (!String.IsNullOrEmpty(sTrnCat) && !String.IsNullOrEmpty(sIssuingAgentBIC))
						{
							XPathNavigator oXpath = null;
							oXpathSesConn = new XPathDocument(m_strInstallPath + "\\Tasks\\SendToFrpSignUsingTrnCat.xml").CreateNavigator();
							// The item is matched under the tenant node named by federatewkgrp.
							// The agency code is trimmed because the char column may be padded.
							oXpath = oXpathSesConn.SelectSingleNode("/sesconn/tenant[@n=" + ToXPathLiteral(p_oDataReq.federatewkgrp) + "]/item[@category = " + ToXPathLiteral(sTrnCat) + " and @issuingagentbic = " + ToXPathLiteral(sIssuingAgentBIC.Trim()) + "]");
							if (oXpath != null)
							{
								oRetVal.sessioncode = oXpath.SelectSingleNode("codeses").Value;
								oRetVal.connectioncode = oXpath.SelectSingleNode("codeconn").Value;
							}
							else
							{
								oRetVal.error.number = 52;
								oRetVal.error.description = "NO CORRESPONDENCE (SESSION CODE,CONNEXION CODE) WAS FOUND IN SendToFrpSignUsingTrnCat.xml FILE FOR CLIENT (tenant,category,issuingagentbic): [" + p_oDataReq.federatewkgrp + "],[" + sTrnCat + "],[" + sIssuingAgentBIC.Trim() + "]. (In this please fill SendToFrpSignUsingTrnCat.xml file)";
							}
						}
					}
				}
				else if (string.Compare(PayFindingMode, "MANUAL") == 0)
				{
					// Manual mode never touches the database. A blank parties value selects the
					// file keyed by transaction code and BIC, and a non-blank one selects the file
					// that also matches on parties.
					XPathNavigator oXpath = null;
					if (string.IsNullOrWhiteSpace(p_oDataReq.parties))
					{
						oXpathSesConn = new XPathDocument(m_strInstallPath + "\\Tasks\\SendToFrpSignUsingTrnCode.xml").CreateNavigator();
					}
					else
					{
						oXpathSesConn = new XPathDocument(m_strInstallPath + "\\Tasks\\SendToFrpSignUsingTrnCodeAndParties.xml").CreateNavigator();
					}
					if (string.IsNullOrWhiteSpace(p_oDataReq.parties))
					{
						oXpath = oXpathSesConn.SelectSingleNode("/sesconn/item[@codetrn = " + ToXPathLiteral(p_oDataReq.codetrn) + " and @issuingagentbic = " + ToXPathLiteral(p_oDataReq.issuingagentbic) + "]");
					}
					else
					{
						oXpath = oXpathSesConn.SelectSingleNode("/sesconn/item[@codetrn = " + ToXPathLiteral(p_oDataReq.codetrn) + " and @parties = " + ToXPathLiteral(p_oDataReq.parties) + " and @issuingagentbic = " + ToXPathLiteral(p_oDataReq.issuingagentbic) + "]");
					}
					if (oXpath != null)
					{
						oRetVal.sessioncode = oXpath.SelectSingleNode("codeses").Value;
						oRetVal.connectioncode = oXpath.SelectSingleNode("codeconn").Value;
					}
					else
					{
						// Error 46 is shared by both manual files. Only the description differs,
						// naming the file that needs the missing entry.
						oRetVal.error.number = 46;
						if (string.IsNullOrWhiteSpace(p_oDataReq.parties))
						{
							oRetVal.error.description = "NO CORRESPONDENCE (SESSION CODE,CONNEXION CODE) WAS FOUND IN SendToFrpSignUsingTrnCode.xml FILE FOR CLIENT : [" + (string.IsNullOrEmpty(p_oDataReq.codetrn) ? "" : p_oDataReq.codetrn) + "][" + (string.IsNullOrEmpty(p_oDataReq.issuingagentbic) ? "" : p_oDataReq.issuingagentbic) + "].(In this please fill SendToFrpSignUsingTrnCode.xml file)";
						}
						else
						{
							oRetVal.error.description = "NO CORRESPONDENCE (SESSION CODE,CONNEXION CODE) WAS FOUND IN SendToFrpSignUsingTrnCodeAndParties.xml FILE FOR CLIENT : [" + (string.IsNullOrEmpty(p_oDataReq.codetrn) ? "" : p_oDataReq.codetrn) + "][" + (string.IsNullOrEmpty(p_oDataReq.parties) ? "" : p_oDataReq.parties) + "][" + (string.IsNullOrEmpty(p_oDataReq.issuingagentbic) ? "" : p_oDataReq.issuingagentbic) + "].(In this please fill SendToFrpSignUsingTrnCodeAndParties.xml file)";
						}
					}
				}
				else
				{
					// This default path uses the BCP data link of the logged user's own workgroup,
					// not the request's federatewkgrp.
					IXDLOCOM oDlo = new CDComXDLO().GetRemoteXDLO();
					String oADOMagdtOpen = oDlo.GetDLGroups().Find(m_oLoggedUser.Workgroup).GetDataLinks().Find("BCP").GetConnStrDBO();
					oDlo.CloseSession();
					oADOCon.Open(oADOMagdtOpen, "", "", -1);

					oADOMagCmd.ActiveConnection = oADOCon;

					// Counts the client's session rows by walking the recordset. More than one row
					// means the database alone is ambiguous, so the XML file keyed by transaction
					// code and BIC picks the pair, with error 45 when it has no entry.
					int iCount = 0;
					sSQL = "select CODSESSION, CODCONNEXION from SES_CONNEXION WHERE CODCLIENT = ?";
					oADOMagCmd.CommandText = sSQL;
					// The client code is bound as an 8-character char parameter.
					oADOMagCmd.Parameters.Append(oADOMagCmd.CreateParameter("CODCLIENT", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 8, p_oDataReq.codetrn));
					aParameters = System.Type.Missing;
					oADOMagrstType = oADOMagCmd.Execute(out aRecordsAffected, ref aParameters, -1);
					oADOMagCmd.Parameters.Delete("CODCLIENT");
					while (!oADOMagrstType.EOF)
					{
						++iCount;
						oADOMagrstType.MoveNext();
					}
					oADOMagrstType.Close();
					oADOMagrstType = null;

					if (iCount > 1)
					{
						oXpathSesConn = new XPathDocument(m_strInstallPath + "\\Tasks\\SendToFrpSignUsingTrnCode.xml").CreateNavigator();
						XPathNavigator oXpath = oXpathSesConn.SelectSingleNode("/sesconn/item[@codetrn = " + ToXPathLiteral(p_oDataReq.codetrn) + " and @issuingagentbic = " + ToXPathLiteral(p_oDataReq.issuingagentbic) + "]");
						if (oXpath != null)
						{
							oRetVal.sessioncode = oXpath.SelectSingleNode("codeses").Value;
							oRetVal.connectioncode = oXpath.SelectSingleNode("codeconn").Value;
						}
						else
						{
							oRetVal.error.number = 45;
							oRetVal.error.description = "MORE THAN ONE (SESSION CODE,CONNEXION CODE) WAS FOUND FOR CLIENT : [" + p_oDataReq.codetrn + "].(In this please fill SendToFrpSignUsingTrnCode.xml file)";
						}
					}
					else
					{
						// With zero or one row, the same query is run again and its first row is
						// read. Zero rows give error 44.
						sSQL = "select CODSESSION, CODCONNEXION from SES_CONNEXION WHERE CODCLIENT = ?";
						oADOMagCmd.CommandText = sSQL;
						oADOMagCmd.Parameters.Append(oADOMagCmd.CreateParameter("CODCLIENT", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 8, p_oDataReq.codetrn));
						aParameters = System.Type.Missing;
						oADOMagrstType = oADOMagCmd.Execute(out aRecordsAffected, ref aParameters, -1);
						oADOMagCmd.Parameters.Delete("CODCLIENT");

						if (!oADOMagrstType.EOF)
						{
							// Both values are trimmed because fixed-width char columns come back
							// padded.
							oRetVal.sessioncode = ((string)oADOMagrstType["CODSESSION"]).Trim();
							oRetVal.connectioncode = ((string)oADOMagrstType["CODCONNEXION"]).Trim();
						}
						else
						{
							oRetVal.error.number = 44;
							oRetVal.error.description = "NO FRP (SESSION CODE,CONNEXION CODE) WAS FOUND FOR CLIENT : [" + p_oDataReq.codetrn + "]";
						}
						oADOMagrstType.Close();
						oADOMagrstType = null;
					}
				}

				if (p_oDataReq.send == "AF" || p_oDataReq.send == "PARAPH")
				{
					// Post-processing runs only when one of the branches above produced both
					// codes.
					if (!string.IsNullOrWhiteSpace(oRetVal.sessioncode) && !string.IsNullOrWhiteSpace(oRetVal.connectioncode))
					{
						string sFileID = System.Guid.NewGuid().ToString().ToUpper();
						string sFormat = "";
						string sBaseFolder = "";
						string sWorkgroup = "";
						string sVpName = "";
						Int64 iSelectedPayApprovalWorkflowId = 0;
						int type = -1;

						// State 1 is adStateOpen. Any connection opened by an earlier branch is
						// closed before the connection is reopened on the tenant's CS data link.
						if (oADOCon != null && oADOCon.State == 1)
						{
							oADOCon.Close();
						}
						IXDLOCOM oDlo = new CDComXDLO().GetRemoteXDLO();
						String oADOMagdtOpen;
						// The try/finally closes the remote data-link session even if a Find call
						// throws.
						try
						{
							oADOMagdtOpen = oDlo.GetDLGroups().Find(p_oDataReq.federatewkgrp).GetDataLinks().Find("CS").GetConnStrDBO();
						}
						finally
						{
							oDlo.CloseSession();
						}
						oADOCon.Open(oADOMagdtOpen, "", "", -1);
						oADOMagCmd.ActiveConnection = oADOCon;
						// Picks an active workflow that has at least one active procedure and
						// matches the codes. The IDWF filter, and its parameter, are added only
						// when the request names a workflow, so the placeholders and the appended
						// parameters stay in step.
						sSQL = "SELECT VPNAME,FMTFAMTYPE,FMTFORMAT,BASEFOLDER,WORKGROUP,IDWF FROM DTSPAYWORKFLOW WHERE IDWF IN (SELECT DTSPAYWORKFLOWPROC.IDWF FROM DTSPAYWORKFLOWPROC,DTSPAYPROC WHERE DTSPAYPROC.IDPROC = DTSPAYWORKFLOWPROC.IDPROC AND DTSPAYPROC.STATUS = 1) AND DTSPAYWORKFLOW.STATUS = 1 AND CODSESSION = ? AND CODCONNEXION = ?" + (string.IsNullOrEmpty(p_oDataReq.workflow) ? "" : " AND IDWF = ?");
						oADOMagCmd.CommandText = sSQL;
						oADOMagCmd.Parameters.Append(oADOMagCmd.CreateParameter("CODSESSION", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, oRetVal.sessioncode.Length, oRetVal.sessioncode));
						oADOMagCmd.Parameters.Append(oADOMagCmd.CreateParameter("CODCONNEXION", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, oRetVal.connectioncode.Length, oRetVal.connectioncode));
						if (!string.IsNullOrEmpty(p_oDataReq.workflow))
						{
							oADOMagCmd.Parameters.Append(oADOMagCmd.CreateParameter("IDWF", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, p_oDataReq.workflow));
							oADOMagCmd.Parameters["IDWF"].NumericScale = 0;
							oADOMagCmd.Parameters["IDWF"].Precision = 16;
						}
						aParameters = System.Type.Missing;
						oADOMagrstType = oADOMagCmd.Execute(out aRecordsAffected, ref aParameters, -1);
						// Only the first matching workflow is read. When no row is found, the
						// workflow id stays 0, which leads to error 47 below.
						if (!oADOMagrstType.EOF)
						{
							sFormat = DBNull.Value.Equals(oADOMagrstType["FMTFORMAT"]) ? "" : (string)oADOMagrstType["FMTFORMAT"];
							sBaseFolder = DBNull.Value.Equals(oADOMagrstType["BASEFOLDER"]) ? "" : (string)oADOMagrstType["BASEFOLDER"];
							sWorkgroup = DBNull.Value.Equals(oADOMagrstType["WORKGROUP"]) ? "" : ((string)oADOMagrstType["WORKGROUP"]).Trim();
							// FMTFAMTYPE and IDWF are cast directly with no DBNull check, unlike
							// the string columns above.
							type = (int)oADOMagrstType["FMTFAMTYPE"];
							sVpName = DBNull.Value.Equals(oADOMagrstType["VPNAME"]) ? "" : (string)oADOMagrstType["VPNAME"];
							iSelectedPayApprovalWorkflowId = (Int64)oADOMagrstType["IDWF"];
						}
						oADOMagrstType.Close();
						oADOMagrstType = null;

						if (iSelectedPayApprovalWorkflowId == 0)
						{
							oRetVal.error.number = 47;
							oRetVal.error.description = "Workflow for session [" + oRetVal.sessioncode + "], connection [" + oRetVal.connectioncode + "] and workflow id [" + p_oDataReq.workflow + "] not found.";
						}
						else if (sWorkgroup != p_oDataReq.federatewkgrp)
						{
							// The workflow's trimmed workgroup must equal the request's
							// federatewkgrp exactly. Otherwise the request gets error 48 and no
							// job is created.
							oRetVal.error.number = 48;
							oRetVal.error.description = "Incorrect workgroup [" + sWorkgroup + "].";
						}
						else
						{
							// Decodes and unzips the payload into a temporary file named after
							// sFileID. The path is kept so the finally block can delete it.
							sContentFilePath = JsonHelpers.UnzipInFile(Convert.FromBase64String(p_oDataReq.filedata), sFileID, "paraph", false);

							// With workgroup "WG1", base folder "\PAY" and format "XML", this
							// gives root\WG1\PAY\XML\ARCHIVE\ followed by the local date as
							// yyyy-MM-dd. No separator is added before the base folder.
							string sArchiveFilePath = AfBkfileRoot + "\\" + sWorkgroup + sBaseFolder + "\\" + sFormat + "\\ARCHIVE\\" + DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
							if (!Directory.Exists(sArchiveFilePath))
							{
								Directory.CreateDirectory(sArchiveFilePath);
							}

							// Get unique number RCSDOC
							string sRCSDOC = System.Guid.NewGuid().ToString().ToUpper();

							// The job uses the tenant's PAYMANAGEFILE widget profile and catalog.
							// A tenant missing from m_dicWidgetInfo makes the indexer throw, which
							// ends in error 43.
							BankFile oAPIBnk = new BankFile();
							oAPIBnk.Debug = Debug;
							oAPIBnk.DsnFi = oADOMagdtOpen;
							oAPIBnk.CreateJob(sContentFilePath, sVpName, type, sFormat, sRCSDOC, m_dicWidgetInfo[p_oDataReq.federatewkgrp].DicoWidgetInfos["PAYMANAGEFILE"].Profile, PayAsyncUser, m_dicWidgetInfo[p_oDataReq.federatewkgrp].DicoWidgetInfos["PAYMANAGEFILE"].InitCatalog, iSelectedPayApprovalWorkflowId, "SXA", p_oDataReq.payidjob);

							try
							{
								// The archive copy is prefixed with [RCSDOC]. It is made after the
								// job is created, so a failed copy leaves the job in place.
								// Outside Debug the failure is only logged, and in Debug it is
								// rethrown and becomes error 43.
								File.Copy(sContentFilePath, sArchiveFilePath + "\\[" + sRCSDOC + "]" + Path.GetFileName(sContentFilePath));
							}
							catch (Exception Exc)
							{
								if (Debug) throw Exc;
								else XRTSolutionServicesEventLogger.PayLog.WriteLogError("FrpSessionConnInfo Error [" + Exc.Message + "]");
							}

							// The RCSDOC identifier given to CreateJob is returned to the caller
							// as the paraph file id.
							oRetVal.paraphfileid = sRCSDOC;

							if (ShutdownAfEventTask1 != null && ShutdownAfEventTask1.ContainsKey(p_oDataReq.federatewkgrp))
							{
								// Signals the tenant's wait handle, when one is registered, so the
								// task waiting on it can pick up the new job.
								ShutdownAfEventTask1[p_oDataReq.federatewkgrp].Set();
							}
						}
					}
				}
			}
			catch (Exception Ex)
			{
				// Any exception ends here as error 43 with its message, replacing whatever error
				// number an earlier step had set.
				oRetVal.error.number = 43;
				oRetVal.error.description = Ex.Message;

				if (Debug)
					Console.WriteLine("FrpSessionConnInfo error : HResult = [" + Ex.HResult.ToString() + "] ,Message = [" + Ex.Message + "], StackTrace = [" + Ex.StackTrace + "]");
			}
			finally
			{
				// Close ADODB Object
				if (oADOCon != null && oADOCon.State == 1)
				{
					oADOCon.Close();
				}

				// Delete temp Content file
				if (sContentFilePath != "" && File.Exists(sContentFilePath))
				{
					// The temporary file is kept when Debug or KeepTmpFile is set.
					if (!Debug && !KeepTmpFile)
						File.Delete(sContentFilePath);
				}
			}
			// The same reply object is returned on every path after the permission check, carrying
			// either the codes or an error.
			return oRetVal;
		}		
	}
}

/*
 * Accepts payment transaction files through two REST operations and queues each one as a job in
 * the database. Each operation checks the caller's job-creation right, then decodes the base64 ZIP
 * into a temporary payload file. It serializes the whole request and hands both to m_SendPay.
 * m_SendPay runs a light structural check on the file, inserts a DTSPAYJOB row and a DTSPUSHEVT
 * event row through one reused ADODB command, and then calls Set() on the per-workgroup entries in
 * ShutdownPayEventTask1 and ShutdownPayEventTask7. m_GetAppError turns error text shaped like
 * {key}{detail} into resource-based text with its quotes escaped.
 */
using System;
using System.Data.SqlClient;
using ADODB;
using TorsaTo;
using GardeDor;
using System.ServiceModel;
using UMAPILib;
using System.Text.RegularExpressions;
using DevTrends.WCFDataAnnotations;
using System.Security.Cryptography;
using System.Web.Script.Serialization;
using System.Resources;

namespace TorsaTo
{
    public partial class PAY : IPAY
    {
		#region SOAP or REST : Pay XML / JSON (Post transaction)
		/// <summary>
		/// Returns an empty string on success, or otherwise an error message; the callers rely on
		/// this. The file check runs before anything touches the database, so a rejected file
		/// leaves no job row behind.
		/// </summary>
		private string m_SendPay(string p_strOrigin, string p_strJson, string p_strNbroftrn, string p_strMode, string p_strEnrichment, string p_strFile, string p_strGuid, string p_strPayFile, string p_strFileFormat)
		{
			string strErr = "";
			Connection oConn = new Connection();
			Command oCommand = new Command();
			object objRowAffected = Type.Missing;
			// 0x200 is the StreamReader buffer size, which is 512 characters.
			int bufferSize = 0x200;
			int nbToken = 0;
			int nbClose = 0;
			int nbTransType = 0;
			int nbTransTypeFound = 0;
			int jsonDebtorAcctTypeFound = 0;
			int jsonDebtorAcctType = 0;
			int jsonCreditAcctType = 0;
			int jsonCreditAcctTypeFound = 0;

            try
            {
                using (var fileStream = System.IO.File.OpenRead(p_strPayFile))
				{
					using (var streamReader = new System.IO.StreamReader(fileStream, System.Text.Encoding.UTF8, true, bufferSize))
					{
						string line;
						if (p_strFileFormat == "JSON")
						{
							while ((line = streamReader.ReadLine()) != null)
							{
								// Each pattern has its own counter, passed by ref through every
								// line. The counters are read together only once the whole file
								// has been scanned.
								this.m_SearchPattern(ref nbToken, line, @"{");
								this.m_SearchPattern(ref nbClose, line, @"}");
								this.m_SearchPattern(ref nbTransType, line, @"""TransactionType""");
								this.m_SearchPattern(ref nbTransTypeFound, line, @"(""TransactionType"")(\s*:\s*)(""TREA""|""SUPP""|""DD"")");
								this.m_SearchPattern(ref jsonDebtorAcctType, line, @"""DebtorAcctType""");
								this.m_SearchPattern(ref jsonDebtorAcctTypeFound, line, @"(""DebtorAcctType"")(\s*:\s*)(""0""|""1""|""2"")");
								this.m_SearchPattern(ref jsonCreditAcctType, line, @"""CreditorAcctType""");
								this.m_SearchPattern(ref jsonCreditAcctTypeFound, line, @"(""CreditorAcctType"")(\s*:\s*)(""0""|""1""|""2"")");
							}

							// The JSON is accepted only when braces are present and their counts
							// are equal, and when each of TransactionType, DebtorAcctType and
							// CreditorAcctType is present with its general count equal to its
							// allowed-value count. For example, a TransactionType of "TREA",
							// "SUPP" or "DD" fits both TransactionType patterns, while "XYZ" fits
							// only the general one.
							if (!(nbToken != 0 && nbClose != 0 && nbToken == nbClose && nbTransTypeFound != 0 && nbTransType != 0 && nbTransTypeFound == nbTransType && jsonDebtorAcctTypeFound != 0 && jsonDebtorAcctType != 0 && jsonDebtorAcctTypeFound == jsonDebtorAcctType && jsonCreditAcctTypeFound != 0 && jsonCreditAcctType != 0 && jsonCreditAcctTypeFound == jsonCreditAcctType))
							{
								strErr = "One not validated JSON file was supplied.";
								return strErr;
							}
						}
						else
						{
							// For any format other than "JSON", only the first line is checked,
							// and it must begin with "<?xml" in any letter case. An empty file
							// gives a null line and fails the same way.
							line = streamReader.ReadLine();
							if (line == null)
							{
								strErr = "One not validated XML file was supplied (1).";
								return strErr;
							}
							else
							{
								if (!line.StartsWith("<?xml", StringComparison.InvariantCultureIgnoreCase))
								{
									strErr = "One not validated XML file was supplied (1).";
									return strErr;
								}
							}
						}
					}
				}

				// The origin is checked only after the file, so an empty origin is still reported
				// even when the file passed.
				if (string.IsNullOrWhiteSpace(p_strOrigin))
				{
					strErr = "Bad origin application was supplied.";
					return strErr;
				}

				//// File has been validated
				oConn.Open(this.m_oLoggedUser.ActiveConnection, String.Empty, String.Empty, -1);
                oCommand.ActiveConnection = oConn;
                // The job row starts with JOBSTATUS 0 and takes the database's current time. The ?
                // placeholders are positional and take the parameters in the order they are
                // appended below.
                oCommand.CommandText = "INSERT INTO DTSPAYJOB (IDJOB,JOBSTATUS,DATECREA,REQUEST,WORKGROUP,NBRTRN,VPNAME,PAYMODE,USEENRICHMENT) VALUES (?,0,{fn now()},?,?,?,?,?,?)";
                oCommand.Parameters.Append(oCommand.CreateParameter("IDJOB", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 50, p_strGuid));
                oCommand.Parameters.Append(oCommand.CreateParameter("REQUEST", DataTypeEnum.adLongVarChar, ParameterDirectionEnum.adParamInput, Int32.MaxValue, p_strJson));
                oCommand.Parameters.Append(oCommand.CreateParameter("WORKGROUP", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, m_strWebWorkgroup));
                // int.Parse throws on a non-numeric or empty transaction count. The outer catch
                // turns that into the returned error string, before the insert runs.
                oCommand.Parameters.Append(oCommand.CreateParameter("NBRTRN", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, int.Parse(p_strNbroftrn)));
				// Index 3 is NBRTRN, the fourth parameter appended. It is given scale 0 and
				// precision 16.
				oCommand.Parameters[3].NumericScale = 0;
				oCommand.Parameters[3].Precision = 16;
                oCommand.Parameters.Append(oCommand.CreateParameter("VPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, p_strOrigin));
                oCommand.Parameters.Append(oCommand.CreateParameter("PAYMODE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 20, p_strMode));
                // USEENRICHMENT is also parsed with int.Parse. Index 6 gets precision 1, so it
                // holds a single digit.
                oCommand.Parameters.Append(oCommand.CreateParameter("USEENRICHMENT", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, int.Parse(p_strEnrichment)));
				oCommand.Parameters[6].NumericScale = 0;
				oCommand.Parameters[6].Precision = 1;
                // Option 128 is ADO's adExecuteNoRecords, because the insert returns no rows.
                oCommand.Execute(out objRowAffected, Type.Missing, 128);
				// The parameters are deleted from the last index down so that the same command can
				// be reused for the next insert with its own placeholders. Deleting from the end
				// avoids shifting the indexes that are still waiting to be deleted.
				for (int j = oCommand.Parameters.Count - 1; j >= 0; j--)
				{
					oCommand.Parameters.Delete(j);
				}

				// A failure here is only logged. The job row is already inserted, so m_SendPay
				// still returns success.
				try
				{
					oCommand.CommandText = @"INSERT INTO DTSPUSHEVT (TYPEEVT,RECDATEEVT,WORKGROUPEVT,REQUESTEVT,STATUSEVT,VPNAME) VALUES (0,{fn now()},?,?,0,?)";
					oCommand.Parameters.Append(oCommand.CreateParameter("WORKGROUPEVT", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, m_strWebWorkgroup));
					// The event request is the job GUID and the raw base64 file joined with "$".
					oCommand.Parameters.Append(oCommand.CreateParameter("REQUESTEVT", DataTypeEnum.adLongVarChar, ParameterDirectionEnum.adParamInput, Int32.MaxValue, p_strGuid + "$" + p_strFile));
					oCommand.Parameters.Append(oCommand.CreateParameter("VPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, p_strOrigin));
					oCommand.Execute(out objRowAffected, Type.Missing, 128);
					for (int j = oCommand.Parameters.Count - 1; j >= 0; j--)
					{
						oCommand.Parameters.Delete(j);
					}
				}
				catch (Exception err)
				{
					if (Debug)
					{
						Console.WriteLine("m_SendPay error : HResult = [" + err.HResult.ToString() + "] ,Message = [" + err.Message + "], StackTrace = [" + err.StackTrace + "]");
					}

					XRTSolutionServicesEventLogger.PayLog.WriteLogError("m_SendPay error : HResult = [" + err.HResult.ToString() + "] ,Message = [" + err.Message + "]");
				}

				oCommand = null;
                oConn.Close();
                oConn = null;

				// Both dictionaries are keyed by the logged user's workgroup. Each is checked for
				// null and for the key before Set() is called, so a workgroup with no entry is
				// skipped.
				if (PAY.ShutdownPayEventTask1 != null && PAY.ShutdownPayEventTask1.ContainsKey((string)this.m_oLoggedUser.Workgroup))
				{
					PAY.ShutdownPayEventTask1[(string)this.m_oLoggedUser.Workgroup].Set();
				}

				if (PAY.ShutdownPayEventTask7 != null && PAY.ShutdownPayEventTask7.ContainsKey((string)this.m_oLoggedUser.Workgroup))
				{
					PAY.ShutdownPayEventTask7[(string)this.m_oLoggedUser.Workgroup].Set();
				}
			}
			catch (Exception err)
            {
	            // The message includes the stack trace and goes back to the caller as the error.
	            strErr = "m_SendPay error : HResult = [" + err.HResult.ToString() + "] ,Message = [" + err.Message + "], StackTrace = [" + err.StackTrace + "]";
	            if (Debug)
	            {
		            Console.WriteLine(strErr);
	            }

                // The null check is needed because oConn is set to null once the normal path
                // finishes. If Open itself failed, the state is not open and nothing is closed.
                if (oConn != null && oConn.State == (int)ObjectStateEnum.adStateOpen)
                {
                    oConn.Close();
                }
            }

            return strErr;
		}

		/// <summary>
		/// POST via REST
		/// </summary>
		/// <param name="p_oDataReq">Input from REST</param>
		/// <returns></returns>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - PAYMENT")]
		public PayPostTrnCentralRep PayPostTrnCentral(PayPostTrnCentralReq p_oDataReq)
		{
			if (PAY.Debug)
			{
				Console.WriteLine("PayPostTrnCentral method has been called");
			}

			string strPayFile = "";
			// One upper-case GUID serves as the job id, as part of the temporary file naming, and
			// as the returned idjob.
			string strGuid = Guid.NewGuid().ToString().ToUpper();
			PayPostTrnCentralRep oDataRep = new PayPostTrnCentralRep();
			oDataRep.error = new Erreur();

			try
			{
				// Check IsAllowedTo rights on function
				if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_MASS_CREATEJOB_))
				{
					// On a missing right the method returns early. The finally block still runs,
					// but strPayFile is still empty, so nothing is deleted.
					oDataRep.error.number = _RIGHT_MASS_CREATEJOB_;
					oDataRep.error.description = _PERMISSION_ERROR_MSG_;
					return oDataRep;
				}

				//// Decoding base64 and ZIP file and generating Payload file
				strPayFile = JsonHelpers.UnzipInFile(Convert.FromBase64String(p_oDataReq.file), strGuid, "post", false);

				//// Put datas in database as transaction
				JavaScriptSerializer serJson = new JavaScriptSerializer() { MaxJsonLength = int.MaxValue };
				// The serialized request still contains the base64 file. Raising MaxJsonLength
				// avoids the serializer's default length limit on large payloads.
				string strDataReq = serJson.Serialize(p_oDataReq);
				// "CENTRAL" is stored as PAYMODE, which is the only value that differs from
				// PayPostTrn's call.
				string strErr = m_SendPay(p_oDataReq.origin, strDataReq, p_oDataReq.nbroftrn, "CENTRAL", p_oDataReq.enrichment, p_oDataReq.file, strGuid, strPayFile, p_oDataReq.fileformat);

				if (!String.IsNullOrEmpty(strErr))
				{
					// Turning the returned error into an exception lets a single catch fill the
					// response.
					throw new Exception(strErr);
				}

				oDataRep.idjob = strGuid;
			}
			catch (Exception err)
			{
				oDataRep.idjob = "";
				oDataRep.error.number = 18;
				oDataRep.error.description = err.Message;

				if (PAY.Debug)
				{
					Console.WriteLine("PayPostTrnCentral error : HResult = [" + err.HResult.ToString() + "] ,Message = [" + err.Message + "], StackTrace = [" + err.StackTrace + "]");
				}
			}
			finally
			{
				//// Cleaning generated file
				if (strPayFile != "" && System.IO.File.Exists(strPayFile))
				{
					// The temporary payload is kept when Debug or KeepTmpFile is on.
					if (!PAY.Debug && !PAY.KeepTmpFile)
					{
						System.IO.File.Delete(strPayFile);
					}
				}
			}

			return oDataRep;
		}

		/// <summary>
		/// POST via REST
		/// </summary>
		/// <param name="p_oDataReq">Input from REST</param>
		/// <returns></returns>
		[SwaggerWcf.Attributes.SwaggerWcfTag("DTS - PAYMENT")]
		public PayPostTrnRep PayPostTrn(PayPostTrnReq p_oDataReq)
		{
			if (PAY.Debug)
			{
				Console.WriteLine("PayPostTrn method has been called");
			}

			string strPayFile = "";
			string strGuid = Guid.NewGuid().ToString().ToUpper();
			PayPostTrnRep oDataRep = new PayPostTrnRep();
			oDataRep.error = new Erreur();

			try
			{
				// Check IsAllowedTo rights on function
				if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_MASS_CREATEJOB_))
				{
					oDataRep.error.number = _RIGHT_MASS_CREATEJOB_;
					oDataRep.error.description = _PERMISSION_ERROR_MSG_;
					return oDataRep;
				}

				//// Decoding base64 and ZIP file and generating Payload file
				strPayFile = JsonHelpers.UnzipInFile(Convert.FromBase64String(p_oDataReq.file), strGuid, "post", false);

				//// Put datas in database as transaction
				JavaScriptSerializer serJson = new JavaScriptSerializer() { MaxJsonLength = int.MaxValue };
				string strDataReq = serJson.Serialize(p_oDataReq);
				// The same flow as PayPostTrnCentral, but with PAYMODE "APPLICANT" and error
				// number 11 on failure.
				string strErr = m_SendPay(p_oDataReq.origin, strDataReq, p_oDataReq.nbroftrn, "APPLICANT", p_oDataReq.enrichment, p_oDataReq.file, strGuid, strPayFile, p_oDataReq.fileformat);

				if (!String.IsNullOrEmpty(strErr))
				{
					throw new Exception(strErr);
				}

				oDataRep.idjob = strGuid;
			}
			catch (Exception err)
			{
				oDataRep.idjob = "";
				oDataRep.error.number = 11;
				oDataRep.error.description = err.Message;

				if (PAY.Debug)
				{
					Console.WriteLine("PayPostTrn error : HResult = [" + err.HResult.ToString() + "] ,Message = [" + err.Message + "], StackTrace = [" + err.StackTrace + "]");
				}
			}
			finally
			{
				//// Cleaning generated file
				if (strPayFile != "" && System.IO.File.Exists(strPayFile))
				{
					if (!PAY.Debug && !PAY.KeepTmpFile)
					{
						System.IO.File.Delete(strPayFile);
					}
				}
			}

			return oDataRep;
		}

		/// <summary>
		/// The three patterns are tried in order, and only the first match is used. Pattern 1 must
		/// be the whole string. Pattern 2 allows a prefix ending in "] " but must end right after
		/// the second braces. Pattern 3 allows trailing text as well.
		/// </summary>
		private string m_GetAppError(string p_strAppErr, string p_strLang = "en")
		{
			string strAppErr = "";
			// The groups are greedy, so "{a}{b}{c}" gives key "a}{b" and detail "c".
			string pattern1 = @"^{(.*)}{(.*)}$";
			string pattern2 = @"^.*] {(.*)}{(.*)}$";
			string pattern3 = @".*] {(.*)}{(.*)}";
			Regex wordBoundryRegex1 = new Regex(pattern1, RegexOptions.IgnoreCase);
			Regex wordBoundryRegex2 = new Regex(pattern2, RegexOptions.IgnoreCase);
			Regex wordBoundryRegex3 = new Regex(pattern3, RegexOptions.IgnoreCase);
			Match match1 = wordBoundryRegex1.Match(p_strAppErr);
			Match match2 = wordBoundryRegex2.Match(p_strAppErr);
			Match match3 = wordBoundryRegex3.Match(p_strAppErr);

			if (match1.Success)
			{
				// Only the whole-string pattern honours p_strLang. Any value other than es, fr, it
				// or pt falls back to the "en" culture.
				if (p_strLang == "es")
				{
					strAppErr = ResourcePAY.ResourceManager.GetString(match1.Groups[1].Value, PAY.m_dicCultureInfo["es"]);
				}
				else if (p_strLang == "fr")
				{
					strAppErr = ResourcePAY.ResourceManager.GetString(match1.Groups[1].Value, PAY.m_dicCultureInfo["fr"]);
				}
				else if (p_strLang == "it")
				{
					strAppErr = ResourcePAY.ResourceManager.GetString(match1.Groups[1].Value, PAY.m_dicCultureInfo["it"]);
				}
				else if (p_strLang == "pt")
				{
					strAppErr = ResourcePAY.ResourceManager.GetString(match1.Groups[1].Value, PAY.m_dicCultureInfo["pt"]);
				}
				else
				{
					strAppErr = ResourcePAY.ResourceManager.GetString(match1.Groups[1].Value, PAY.m_dicCultureInfo["en"]);
				}

				// When the key is not found, GetString returns null. The text then falls back to
				// the original message. Double quotes are escaped as \" in every branch.
				if (!String.IsNullOrWhiteSpace(strAppErr))
				{
					// For example, "{ERR_X}{42}" gives the resource text for ERR_X, then a space,
					// then "42".
					strAppErr = strAppErr + " " + match1.Groups[2].Value;
					strAppErr = strAppErr.Replace("\"", "\\\"");
				}
				else
				{
					strAppErr = p_strAppErr.Replace("\"", "\\\"");
				}
			}
			else if (match2.Success)
			{
				// With no culture passed, GetString uses the current UI culture.
				strAppErr = ResourcePAY.ResourceManager.GetString(match2.Groups[1].Value);

				if (!String.IsNullOrWhiteSpace(strAppErr))
				{
					strAppErr = strAppErr + " " + match2.Groups[2].Value;
					strAppErr = strAppErr.Replace("\"", "\\\"");
				}
				else
				{
					strAppErr = p_strAppErr.Replace("\"", "\\\"");
				}
			}
			else if (match3.Success)
			{
				strAppErr = ResourcePAY.ResourceManager.GetString(match3.Groups[1].Value);

				if (!String.IsNullOrWhiteSpace(strAppErr))
				{
					strAppErr = strAppErr + " " + match3.Groups[2].Value;
					strAppErr = strAppErr.Replace("\"", "\\\"");
				}
				else
				{
					strAppErr = p_strAppErr.Replace("\"", "\\\"");
				}
			}
			else
			{
				strAppErr = p_strAppErr.Replace("\"", "\\\"");
			}

			return strAppErr;
		}
		#endregion
	}

}

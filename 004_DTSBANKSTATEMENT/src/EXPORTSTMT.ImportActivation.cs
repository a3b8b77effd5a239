/*
 * Imports export setups from a JSON file into the DTSREPORT and DTSREPORTDATA tables, switches a
 * setup's RPTSTATUS on or off, and reads or deletes generated export job rows in DTSSTMTRPTJOB.
 * Each method opens its own ADODB connection and reuses one Command for several statements. The
 * Parameters collection is emptied after every execution because the ? placeholders bind by
 * position in the order parameters were appended. Import and activation connect with the logged
 * user's connection string, while the job methods use DsnFi. Activation and deactivation check the
 * user's ActivateBankexport right and run m_Check4eyes before touching the database.
 */
using System;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;
using ADODB;
using UMAPILib;

namespace DTSBANKSTATEMENT
{
	public partial class EXPORTSTMT
	{
		/// <summary>
		/// For each setup in the file it looks up DTSREPORT by the key RPTNAME, RPTVPNAME and
		/// RPTTYPE. If a row exists, it deletes that row's detail rows and updates the header; if
		/// not, it inserts a new header. It then inserts one DTSREPORTDATA row per detail. No
		/// transaction wraps this, so setups handled before a failure stay written.
		/// </summary>
		public void ExpParamImport(UMAPIUser p_oLoggedUser, string l_strExportSetupFile)
		{
			Connection oConn = new Connection();
			Command oCmd = new Command() as Command;
			Recordset oRs = null;
			object oAffectedRecords = Type.Missing;

			try
			{
				// Open Connection
				oConn.Open(p_oLoggedUser.ActiveConnection);

				// Out Command Parameters
				oCmd.ActiveConnection = oConn;

				// Read Export Setup parameter from file.
				string sExpReadFile = File.ReadAllText(l_strExportSetupFile);
				JavaScriptSerializer jSerializer = new JavaScriptSerializer();
				// The file is expected to hold a JSON array of company objects, each carrying an
				// Exports array whose entries carry a Details array.
				List<ExportJS> lstExp = jSerializer.Deserialize<List<ExportJS>>(sExpReadFile);

				foreach (ExportJS oCompany in lstExp)
				{
					foreach (ExportSetup ectxt in oCompany.Exports)
					{
						// Check minimal validation of JSON.
						if (ectxt.name == "" || ectxt.entity == "" || ectxt.type == 0)
						{
							// Check the input JSON file to determine why the original JSON (service) was not validated.
							throw new Exception("One not validated JSON file was supplied.");
						}

						// This statement only tests for existence: a non-empty recordset selects
						// the update branch below.
						oCmd.CommandText = "SELECT RPTNAME FROM DTSREPORT WHERE RPTNAME = ? AND RPTVPNAME = ? AND RPTTYPE = ?";
						oCmd.Parameters.Append(oCmd.CreateParameter("RPTNAME", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 16, ectxt.name));
						oCmd.Parameters.Append(oCmd.CreateParameter("RPTVPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, ectxt.entity ));
						oCmd.Parameters.Append(oCmd.CreateParameter("RPTTYPE", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, ectxt.type));
						// Index 2 is RPTTYPE; scale 0 and precision 5 bind it as a whole number of
						// up to five digits.
						oCmd.Parameters[2].NumericScale = 0;
						oCmd.Parameters[2].Precision = 5;
						oRs = oCmd.Execute(out oAffectedRecords, Type.Missing, -1) as Recordset;

						// Clean parameters to be reused by other SQL
						for (int p = (oCmd.Parameters.Count - 1); p >= 0; p--) oCmd.Parameters.Delete(p);

						// Check if the SETUP cited already exists in SAGE finance DB.
						if (!oRs.EOF)
						{
							// As already exists ==> first remove/clean its previous configuration details.
							oCmd.CommandText = "DELETE FROM DTSREPORTDATA WHERE RPTID = (SELECT RPTID FROM DTSREPORT WHERE RPTNAME = ? AND RPTVPNAME = ? AND RPTTYPE = ?)";
							oCmd.Parameters.Append(oCmd.CreateParameter("RPTNAME", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 16, ectxt.name));
							oCmd.Parameters.Append(oCmd.CreateParameter("RPTVPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, ectxt.entity));
							oCmd.Parameters.Append(oCmd.CreateParameter("RPTTYPE", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, ectxt.type));
							oCmd.Parameters[2].NumericScale = 0;
							oCmd.Parameters[2].Precision = 5;
							oCmd.Execute(out oAffectedRecords, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
							for (int p = (oCmd.Parameters.Count - 1); p >= 0; p--) oCmd.Parameters.Delete(p);

							// The update resets RPTSTATUS to 1 and records the importing user as
							// RPTUSERCODE. Parameters must be appended in the order of the ?
							// marks: the seven SET values first, then the three WHERE keys.
							oCmd.CommandText = "UPDATE DTSREPORT SET RPTUSERCODE = ?, RPTRUNUSERCODE = ?, RPTLCID = ?, RPTSUBTYPE = ?, RPTTITLE = ?, RPTFORMAT = ?, RPTSTATUS = ? ";
							oCmd.CommandText += "WHERE RPTNAME = ? AND RPTVPNAME = ? AND RPTTYPE = ?";

							// iCpt holds the index the next appended parameter will take, so the
							// precision and scale lines after a numeric append hit that parameter.
							// For example, after the two user codes iCpt is 2, which is where
							// RPTLCID lands.
							int iCpt = 0;
							oCmd.Parameters.Append(oCmd.CreateParameter("RPTUSERCODE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, p_oLoggedUser.Code)); iCpt++;
							oCmd.Parameters.Append(oCmd.CreateParameter("RPTRUNUSERCODE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, ectxt.runforuser)); iCpt++;
							oCmd.Parameters.Append(oCmd.CreateParameter("RPTLCID", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, ectxt.language));
							oCmd.Parameters[iCpt].NumericScale = 0;
							oCmd.Parameters[iCpt].Precision = 5;
							iCpt++;
							oCmd.Parameters.Append(oCmd.CreateParameter("RPTSUBTYPE", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, ectxt.subtype));
							oCmd.Parameters[iCpt].NumericScale = 0;
							oCmd.Parameters[iCpt].Precision = 5;
							iCpt++;
							oCmd.Parameters.Append(oCmd.CreateParameter("RPTTITLE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 80, ectxt.title)); iCpt++;
							oCmd.Parameters.Append(oCmd.CreateParameter("RPTFORMAT", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, ectxt.format));
							oCmd.Parameters[iCpt].NumericScale = 0;
							oCmd.Parameters[iCpt].Precision = 5;
							iCpt++;
							// Status is bound as a one-digit number with the value 1.
							oCmd.Parameters.Append(oCmd.CreateParameter("RPTSTATUS", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, 1));
							oCmd.Parameters[iCpt].NumericScale = 0;
							oCmd.Parameters[iCpt].Precision = 1;
							iCpt++;
							oCmd.Parameters.Append(oCmd.CreateParameter("RPTNAME", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 16, ectxt.name)); iCpt++;
							oCmd.Parameters.Append(oCmd.CreateParameter("RPTVPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, ectxt.entity)); iCpt++;
							oCmd.Parameters.Append(oCmd.CreateParameter("RPTTYPE", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, ectxt.type));
							oCmd.Parameters[iCpt].NumericScale = 0;
							oCmd.Parameters[iCpt].Precision = 5;
							iCpt++;
						}
						else
						{
							// As not, then SQL INSERT.
							oCmd.CommandText = "INSERT INTO DTSREPORT(RPTUSERCODE,RPTRUNUSERCODE,RPTLCID,RPTVPNAME,RPTTYPE,RPTSUBTYPE,RPTNAME,RPTTITLE,RPTFORMAT,RPTSTATUS) VALUES (?,?,?,?,?,?,?,?,?,?)";
							int j = 0;
							oCmd.Parameters.Append(oCmd.CreateParameter("RPTUSERCODE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, p_oLoggedUser.Code)); j++;
							oCmd.Parameters.Append(oCmd.CreateParameter("RPTRUNUSERCODE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, ectxt.runforuser)); j++;
							oCmd.Parameters.Append(oCmd.CreateParameter("RPTLCID", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, ectxt.language));
							oCmd.Parameters[j].NumericScale = 0;
							oCmd.Parameters[j].Precision = 5;
							j++;
							oCmd.Parameters.Append(oCmd.CreateParameter("RPTVPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, ectxt.entity)); j++;
							oCmd.Parameters.Append(oCmd.CreateParameter("RPTTYPE", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, ectxt.type));
							oCmd.Parameters[j].NumericScale = 0;
							oCmd.Parameters[j].Precision = 5;
							j++;
							oCmd.Parameters.Append(oCmd.CreateParameter("RPTSUBTYPE", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, ectxt.subtype));
							oCmd.Parameters[j].NumericScale = 0;
							oCmd.Parameters[j].Precision = 5;
							j++;
							oCmd.Parameters.Append(oCmd.CreateParameter("RPTNAME", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 16, ectxt.name)); j++;
							oCmd.Parameters.Append(oCmd.CreateParameter("RPTTITLE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 80, ectxt.title)); j++;
							oCmd.Parameters.Append(oCmd.CreateParameter("RPTFORMAT", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, ectxt.format));
							oCmd.Parameters[j].NumericScale = 0;
							oCmd.Parameters[j].Precision = 5;
							j++;
							oCmd.Parameters.Append(oCmd.CreateParameter("RPTSTATUS", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, 1));
							oCmd.Parameters[j].NumericScale = 0;
							oCmd.Parameters[j].Precision = 1;
							j++;
						}

						// Execute either SQL UPDATE or SQL INSERT.
						oCmd.Execute(out oAffectedRecords, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
						for (int p = (oCmd.Parameters.Count - 1); p >= 0; p--) oCmd.Parameters.Delete(p);

						// Detail rows are inserted after the header statement has run, because
						// each insert reads RPTID back from DTSREPORT.
						foreach (Detail oDetail in ectxt.Details)
						{
							// The trimmed detail type is pasted into the SQL text as a column
							// name, so only letters, digits and underscores are accepted. For
							// example, "TDATETIME" passes, while a value with an inner space or a
							// quote aborts the import.
							if (!oDetail.type.Trim().All(ch => char.IsLetterOrDigit(ch) || ch == '_'))
								throw new Exception("One not validated JSON file was supplied.");
							// The target column comes from the detail type, and RPTID comes from
							// the setup row matched by RPTNAME, RPTVPNAME and RPTTYPE.
							oCmd.CommandText = "INSERT INTO DTSREPORTDATA (RPTID,RPTDATANAME," + oDetail.type.Trim() + ") SELECT RPTID,?,? FROM DTSREPORT WHERE RPTNAME = ? AND RPTVPNAME = ? AND RPTTYPE = ?";
							oCmd.Parameters.Append(oCmd.CreateParameter("RPTDATANAME",	DataTypeEnum.adVarWChar,		ParameterDirectionEnum.adParamInput, 50,			oDetail.name));
							// Only the TDATETIME column gets a date parameter; any other type is
							// sent as a wide string of maximum size.
							if (oDetail.type.Trim() == "TDATETIME")
								oCmd.Parameters.Append(oCmd.CreateParameter(oDetail.type.Trim(),DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput,  20, oDetail.value));
							else
                                oCmd.Parameters.Append(oCmd.CreateParameter(oDetail.type.Trim(), DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, Int32.MaxValue, oDetail.value));
							oCmd.Parameters.Append(oCmd.CreateParameter("RPTNAME",		DataTypeEnum.adVarWChar,		ParameterDirectionEnum.adParamInput, 16,			ectxt.name));
							oCmd.Parameters.Append(oCmd.CreateParameter("RPTVPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, ectxt.entity));
							oCmd.Parameters.Append(oCmd.CreateParameter("RPTTYPE", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, ectxt.type));
							// Index 4 is RPTTYPE here, after RPTDATANAME, the value, RPTNAME and
							// RPTVPNAME.
							oCmd.Parameters[4].NumericScale = 0;
							oCmd.Parameters[4].Precision = 5;
							oCmd.Execute(out oAffectedRecords, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
							for (int p = (oCmd.Parameters.Count - 1); p >= 0; p--) oCmd.Parameters.Delete(p);
						}
					}
				}

				// release resources
				oCmd = null;
				oConn.Close(); // Close oConnection
				oConn = null;
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// This function ACTIVATES an export setup
		/// </summary>
		/// <param name="p_oLoggedUser">Logged User object</param>
		/// <param name="p_oExport">Export to activate</param>
		public void ExportActivate(UMAPIUser p_oLoggedUser, Export p_oExport)
		{
			Connection oConn = new Connection();
			Command oCmd = new Command() as Command;
			object oAffectedRecords = Type.Missing;

			try
			{
				// Check for activation role liability of actual logged user
				PasswordPolicyWeb ppw = new PasswordPolicyWeb(p_oLoggedUser);
				// Permission is checked before any connection is opened, so a user without the
				// right never reaches the database.
				if (!ppw.ActivateBankexport) throw new Exception(_NO_ACTIVATION_MSG_);

				// Check for 4-eyes regime
				m_Check4eyes(p_oLoggedUser, p_oExport, ppw);

				// Open Connection
				oConn.Open(p_oLoggedUser.ActiveConnection);

				// Out Command Parameters
				oCmd.ActiveConnection = oConn;

				// The status value 1 and the element id are formatted straight into the SQL text,
				// and only the user code is bound. The text returned by m_Add4eyesSQL is appended
				// after the WHERE clause.
				oCmd.CommandText = string.Format("UPDATE DTSREPORT SET RPTSTATUS = {0}, RPTUSERCODE = ? WHERE RPTID = {1}", 1, p_oExport.elmntid);
				oCmd.CommandText += m_Add4eyesSQL(p_oLoggedUser, ppw);
				// This is the only parameter, matching the single ? in the SET list.
				oCmd.Parameters.Append(oCmd.CreateParameter("RPTUSERCODE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, p_oLoggedUser.Code));

				// Execute
				oCmd.Execute(out oAffectedRecords, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);

				// release resources
				oCmd = null;
				oConn.Close(); // Close oConnection
				oConn = null;

			}
			catch (Exception)
			{
				// On failure the connection is closed if still open, and the original exception is
				// rethrown with its stack trace.
				if (oConn != null && oConn.State == (int)ObjectStateEnum.adStateOpen)
					oConn.Close(); // Close Connection
				throw;
			}
		}
		/// <summary>
		/// Mirrors ExportActivate, with the same permission and 4-eyes checks, but writes RPTSTATUS
		/// 0 and stamps the acting user as RPTUSERCODE.
		/// </summary>
		public void ExportDeactivate(UMAPIUser p_oLoggedUser, Export p_oExport)
		{
			Connection oConn = new Connection();
			Command oCmd = new Command() as Command;
			object oAffectedRecords = Type.Missing;

			try
			{
				// Check for activation role liability of actual logged user
				PasswordPolicyWeb ppw = new PasswordPolicyWeb(p_oLoggedUser);
				if (!ppw.ActivateBankexport) throw new Exception(_NO_ACTIVATION_MSG_);

				// Check for 4-eyes regime
				m_Check4eyes(p_oLoggedUser, p_oExport, ppw);

				// Open Connection
				oConn.Open(p_oLoggedUser.ActiveConnection);

				// Out Command Parameters
				oCmd.ActiveConnection = oConn;

				// Status 0 is the inactive value; the element id is formatted into the text as in
				// activation.
				oCmd.CommandText = string.Format("UPDATE DTSREPORT SET RPTSTATUS = {0}, RPTUSERCODE = ? WHERE RPTID = {1}", 0, p_oExport.elmntid);
				oCmd.CommandText += m_Add4eyesSQL(p_oLoggedUser, ppw);
				oCmd.Parameters.Append(oCmd.CreateParameter("RPTUSERCODE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, p_oLoggedUser.Code));

				// Execute
				oCmd.Execute(out oAffectedRecords, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);

				// release resources
				oCmd = null;
				oConn.Close(); // Close oConnection
				oConn = null;

			}
			catch (Exception)
			{
				// Closes an open connection before rethrowing, as in activation.
				if (oConn != null && oConn.State == (int)ObjectStateEnum.adStateOpen)
					oConn.Close(); // Close Connection
				throw;
			}
		}

		/// <summary>
		/// Returns the stored RESPONSE text of one job, but only if that job belongs to a report
		/// whose RPTTYPE is 101, 102, 103 or 104. It connects with DsnFi rather than a user's
		/// connection.
		/// </summary>
		public string ExpGeneratedGetFile(string p_strExpJob)
		{
			Connection oConn = new Connection();
			Command oCmd = new Command();
			Recordset oRs = null;
			string sResponse = "";
			object oAffectedRecords = Type.Missing;

			try
			{
				// Open Connection
				oConn.Open(DsnFi);

				// Out Command Parameters
				oCmd.ActiveConnection = oConn;

				// The RPTTYPE filter restricts both this read and ExpGeneratedDelete to the same
				// four report types.
				oCmd.CommandText = "SELECT RESPONSE FROM DTSSTMTRPTJOB WHERE IDJOB = ? AND RPTID in (SELECT DTSREPORT.RPTID FROM DTSREPORT WHERE DTSREPORT.RPTTYPE in (101,102,103,104)) ";
				
				// The job id is bound as a fixed-length char parameter of size 50.
				oCmd.Parameters.Append(oCmd.CreateParameter("IDJOB", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 50, p_strExpJob));

				oRs = oCmd.Execute(out oAffectedRecords, Type.Missing, -1) as Recordset;
				// Clean parameters
				for (int p = (oCmd.Parameters.Count - 1); p >= 0; p--) oCmd.Parameters.Delete(p);

				if (!oRs.EOF)
				{
					// Only the first matching row is read. A database null gives "", as does a
					// missing row, so callers cannot tell the two cases apart.
					sResponse = DBNull.Value.Equals(oRs["RESPONSE"]) ? "" : (string)oRs["RESPONSE"];
				}

				// release resources
				oRs.Close();
				oRs = null;
				oCmd = null;
				oConn.Close(); // Close Connection
				oConn = null;

				return sResponse;
			}
			catch (Exception eX)
			{
				// When Debug is set, the error is written to the console before cleanup.
				if (Debug) Console.WriteLine("ExpGeneratedGetFile error : HResult = [" + eX.HResult.ToString() + "] ,Message = [" + eX.Message + "], StackTrace = [" + eX.StackTrace + "]");

				if (oRs != null && oRs.State == (int)ObjectStateEnum.adStateOpen)
				{
					oRs.Close();
					oRs = null;
				}

				if (oConn != null && oConn.State == (int)ObjectStateEnum.adStateOpen)
					oConn.Close(); 
				// Only the message is carried over; the caller gets a plain Exception without the
				// original type or stack trace.
				throw new Exception(eX.Message);
			}
		}

		/// <summary>
		/// Deletes the job rows for every id in the list inside one transaction, so either all of
		/// them are removed or, on a failure, none are. An empty list begins and commits a
		/// transaction with no deletes.
		/// </summary>
		public void ExpGeneratedDelete(List<string> p_listExpGen)
		{
			Connection oConn = new Connection();
			Command oCmd = new Command();
			object oAffectedRecords = Type.Missing;
			int iTrans = 0;

			try
			{
				// Open Connection
				oConn.Open(DsnFi);

				// Out Command Parameters
				oCmd.ActiveConnection = oConn;

				// iTrans stays nonzero while the transaction is open, which tells the catch block
				// whether a rollback is needed.
				iTrans = oConn.BeginTrans();
				for (int i = 0; i < p_listExpGen.Count; i++)
				{
					// The same RPTTYPE filter as ExpGeneratedGetFile means ids belonging to other
					// report types are left untouched.
					oCmd.CommandText = "DELETE FROM DTSSTMTRPTJOB WHERE IDJOB = ? AND RPTID in (SELECT DTSREPORT.RPTID FROM DTSREPORT WHERE DTSREPORT.RPTTYPE in (101,102,103,104)) ";

					oCmd.Parameters.Append(oCmd.CreateParameter("IDJOB", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 50, p_listExpGen[i]));

					oCmd.Execute(out oAffectedRecords, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
					// Clean parameters
					for (int p = (oCmd.Parameters.Count - 1); p >= 0; p--) oCmd.Parameters.Delete(p);
				}
				oConn.CommitTrans();
				// Resetting iTrans after the commit stops the catch block from rolling back a
				// transaction that has already been committed.
				iTrans = 0;

				// release resources
				oCmd = null;
				oConn.Close(); // Close Connection
				oConn = null;
			}
			catch (Exception eX)
			{
				if (Debug) Console.WriteLine("ExpGeneratedDelete error : HResult = [" + eX.HResult.ToString() + "] ,Message = [" + eX.Message + "], StackTrace = [" + eX.StackTrace + "]");
				if (oConn != null && oConn.State == (int)ObjectStateEnum.adStateOpen)
				{
					// The rollback is only attempted while the connection is still open and a
					// transaction is pending; the connection is then closed.
					if (iTrans != 0) oConn.RollbackTrans();
					oConn.Close();
				}
				// As in ExpGeneratedGetFile, only the message of the original error is passed on.
				throw new Exception(eX.Message);
			}
		}

	}
}

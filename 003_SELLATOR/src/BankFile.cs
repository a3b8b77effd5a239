/*
 * Stores incoming bank files as compressed job rows, then turns them into payment rows in the
 * database through ADODB. CreateJob compresses a file with LZMA and inserts a job row, and
 * FollowJob reads back that row's status and error text. DematBankFile decompresses the bytes and
 * runs the CFFMTMODLib conversion work, which writes semicolon-separated output files. It then
 * loads the header and detail rows from those files in one transaction. While loading details it
 * builds referential rows for each local account through m_ManageReferential, which uses the SQL
 * templates the constructor decoded or, when none were loaded, a transcoding table. DsnFi must be
 * set before any database call, and the account cache is shared across DematBankFile calls on the
 * same instance.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using CFFMTMODLib;
using System.Xml.XPath;
using System.Globalization;
using SevenZip;

namespace SELLATOR
{
	/// <summary>
	/// Holds per-instance state: two decoded SQL templates, a helper used to test account prefixes,
	/// and a cache of local accounts already processed. Callers set DsnFi, Product and Debug before
	/// calling the database methods.
	/// </summary>
	public class BankFile
	{
		/// <summary>
		/// SQL template, decoded from the widget model, whose first row gives a BIC column for one
		/// account; $CPTELOCAL$ is replaced per account in m_GetAcctownerAndBicBank. It stays empty
		/// under the parameterless constructor or the SELFWORKING profile, which sends
		/// m_ManageReferential to the transcoding lookup instead.
		/// </summary>
		string m_strBicBank="";
		/// <summary>
		/// SQL template whose first row gives a KEY column holding the account owner; it has the
		/// same lifecycle and placeholder as m_strBicBank. Both templates must be non-empty for
		/// m_ManageReferential to use them.
		/// </summary>
		string m_strAcctOwner="";
		/// <summary>
		/// Only its IsCountryCode result is used, to decide whether an account's first four
		/// characters are dropped.
		/// </summary>
		DORTAREN.TOOLS l_oTools=new DORTAREN.TOOLS();
		/// <summary>
		/// Maps each raw account read from the detail file to its shortened form; the stored value
		/// goes into LOCALACCOUNTID and is the key of the DTSPAYCPTE rows.
		/// </summary>
		Hashtable l_hashLocalCpte=new Hashtable(50);

		/// <summary>
		/// Leaves both templates empty, so referential lookups go through the XC_TRANSCO table.
		/// </summary>
		public BankFile()
		{
		}

		/// <summary>
		/// Picks the AFDEMATFILE widget's model whose m attribute equals the profile and decodes
		/// its two Base64 SQL templates as UTF-8. An init catalog that begins with a double quote
		/// selects the ora variants and anything else the sql variants. In both branches
		/// $INITCATALOG$ and $UMUSER$ are substituted, and a missing model throws.
		/// </summary>
		public BankFile(XPathNavigator p_objNavXmlWidget, string p_strWidgetProfile, string p_strWidgetInitCatalog, string p_strJobCreator)
		{
			if (Debug) Console.WriteLine("Widgets IMPSTMT is working with "+p_strWidgetProfile+" profile.");
			// SELFWORKING skips the model check and all template loading, so both templates stay
			// empty.
			if (p_strWidgetProfile == "SELFWORKING") return;
			// Single quotes are doubled because the creator name is pasted into the template text
			// rather than bound as a parameter; a null creator becomes an empty string.
			p_strJobCreator = (p_strJobCreator ?? "").Replace("'", "''");
			// The profile is concatenated into the XPath expression, so it must not contain a
			// single quote or the expression cannot be parsed.
			XPathNavigator xpOracle = p_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'AFDEMATFILE']/model[@m = '" + p_strWidgetProfile + "']");
			if(xpOracle != null)
			{
				// A leading double quote in the catalog name is the only thing that chooses the
				// ora templates over the sql ones.
				if(p_strWidgetInitCatalog.StartsWith("\""))
				{
					m_strBicBank = Encoding.UTF8.GetString(Convert.FromBase64String(xpOracle.SelectSingleNode("data/bicbank/ora").Value.ToString()));
					m_strBicBank = m_strBicBank.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
					m_strBicBank = m_strBicBank.Replace("$UMUSER$", p_strJobCreator);

					// Same decode and substitution for the owner template; $CPTELOCAL$ is left in
					// place for per-account replacement later.
					m_strAcctOwner = Encoding.UTF8.GetString(Convert.FromBase64String(xpOracle.SelectSingleNode("data/acctowner/ora").Value.ToString()));
					m_strAcctOwner = m_strAcctOwner.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
					m_strAcctOwner = m_strAcctOwner.Replace("$UMUSER$", p_strJobCreator);
				}
				else
				{
					// Catalogs without a leading quote take the sql templates; the substitutions
					// are the same as in the branch above.
					m_strBicBank = Encoding.UTF8.GetString(Convert.FromBase64String(xpOracle.SelectSingleNode("data/bicbank/sql").Value.ToString()));
					m_strBicBank = m_strBicBank.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
					m_strBicBank = m_strBicBank.Replace("$UMUSER$", p_strJobCreator);

					m_strAcctOwner = Encoding.UTF8.GetString(Convert.FromBase64String(xpOracle.SelectSingleNode("data/acctowner/sql").Value.ToString()));
					m_strAcctOwner = m_strAcctOwner.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
					m_strAcctOwner = m_strAcctOwner.Replace("$UMUSER$", p_strJobCreator);
				}
			}
			else
				throw new Exception("unknown widget model.");
		}

		/// <summary>
		/// Queues one file as a job: reads it whole, compresses it and inserts one DTSAFBANKFILE
		/// row with STATUS 0 and the database's current time. A p_lngIdWf of 0 means no workflow,
		/// so the IDWF and FILEORINAME columns are left out. p_strGuid becomes FILE_ID, the key
		/// that FollowJob and DematBankFile later use.
		/// </summary>
		public void CreateJob(string p_strFilePath, string p_strOrigin, int p_iFmttype, string p_strfmtname, string p_strGuid, string p_strJobProfile, string p_strJobCreator, string p_strJobCatalog, long p_lngIdWf=0, string p_strOriExt="FOLDER", string p_stRefExt="")
		{
			ADODB.Connection l_oConn = new ADODB.Connection();
			ADODB.Command l_oCmd = new ADODB.Command(); 
			// Receives the affected-record count from Execute; the value is not read afterwards.
			object recordsAffected = Type.Missing;
			try
			{
				// User and password are passed empty, so any credentials must already be inside
				// DsnFi.
				l_oConn.Open(DsnFi, "", "", -1);
				l_oCmd.ActiveConnection = l_oConn;

				long lSourceSize;
				byte[] contentFile;
				int j;
				using (Stream source = File.OpenRead(p_strFilePath))
				{
					// The buffer is sized from the file's length on disk, and a single Read fills
					// it.
					lSourceSize = new FileInfo(p_strFilePath).Length;
					contentFile = new byte[lSourceSize];
					j = source.Read(contentFile, 0, contentFile.Length);
					// The buffer is compressed only when at least one byte was read; an empty file
					// is stored as a zero-length, uncompressed array.
					if(j > 0) contentFile = LZMA.Compress(contentFile);
				}

				// The two statements differ only by IDWF and FILEORINAME. ADO binds the ? markers
				// by position, so the Append order below must follow the column list.
				if(p_lngIdWf!=0)
					l_oCmd.CommandText="INSERT INTO DTSAFBANKFILE (FILE_ID,STATUS,DATECREA,VPNAME,FMTFAMTYPE,FMTFORMAT,FILECONTENT,JOBPROFILE,JOBCREATOR,JOBCATALOG,IDWF,FILEORINAME,ORIPOST,EXTREFPOST) VALUES (?,0,{fn now()},?,?,?,?,?,?,?,?,?,?,?)";
				else
					l_oCmd.CommandText="INSERT INTO DTSAFBANKFILE (FILE_ID,STATUS,DATECREA,VPNAME,FMTFAMTYPE,FMTFORMAT,FILECONTENT,JOBPROFILE,JOBCREATOR,JOBCATALOG,ORIPOST,EXTREFPOST) VALUES (?,0,{fn now()},?,?,?,?,?,?,?,?,?)";
				l_oCmd.Parameters.Append(l_oCmd.CreateParameter("FILE_ID", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 37, p_strGuid));
				l_oCmd.Parameters.Append(l_oCmd.CreateParameter("VPNAME", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_strOrigin));
				// Numeric parameters get Precision and NumericScale after creation; precision 1
				// with scale 0 allows a single digit, so format family types are expected from 0
				// to 9.
				l_oCmd.Parameters.Append(l_oCmd.CreateParameter("FMTFAMTYPE", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 50, p_iFmttype));
				l_oCmd.Parameters["FMTFAMTYPE"].NumericScale=0;
				l_oCmd.Parameters["FMTFAMTYPE"].Precision=1;
				l_oCmd.Parameters.Append(l_oCmd.CreateParameter("FMTFORMAT", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 25, p_strfmtname));
				// int.MaxValue as the size lets the long binary parameter carry the whole
				// compressed buffer.
				l_oCmd.Parameters.Append(l_oCmd.CreateParameter("FILECONTENT", ADODB.DataTypeEnum.adLongVarBinary, ADODB.ParameterDirectionEnum.adParamInput, int.MaxValue, contentFile));
				l_oCmd.Parameters.Append(l_oCmd.CreateParameter("JOBPROFILE", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p_strJobProfile));
				l_oCmd.Parameters.Append(l_oCmd.CreateParameter("JOBCREATOR", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p_strJobCreator));
				// A null or empty catalog is stored as UNDEFINED.
				l_oCmd.Parameters.Append(l_oCmd.CreateParameter("JOBCATALOG", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, string.IsNullOrEmpty(p_strJobCatalog) ? "UNDEFINED" : p_strJobCatalog));
				if(p_lngIdWf!=0)
				{
					// Precision 16 with scale 0 covers workflow ids of up to 16 digits.
					l_oCmd.Parameters.Append(l_oCmd.CreateParameter("IDWF", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 50, p_lngIdWf));
					l_oCmd.Parameters["IDWF"].NumericScale=0;
					l_oCmd.Parameters["IDWF"].Precision=16;
					// The full source path is stored as the original file name only for workflow
					// jobs.
					l_oCmd.Parameters.Append(l_oCmd.CreateParameter("FILEORINAME", ADODB.DataTypeEnum.adVarChar, ADODB.ParameterDirectionEnum.adParamInput, 2048, p_strFilePath));
				}
				// ORIPOST defaults to FOLDER and EXTREFPOST to an empty string when callers omit
				// them.
				l_oCmd.Parameters.Append(l_oCmd.CreateParameter("ORIPOST", ADODB.DataTypeEnum.adVarChar, ADODB.ParameterDirectionEnum.adParamInput, 25, p_strOriExt));
				l_oCmd.Parameters.Append(l_oCmd.CreateParameter("EXTREFPOST", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 255, p_stRefExt));
				// adExecuteNoRecords tells ADO the insert returns no rows, so no recordset is
				// built.
				l_oCmd.Execute(out recordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

				l_oCmd = null;
				l_oConn.Close();
				l_oConn = null;
			}
			catch (Exception e)
			{
				if (Debug) Console.WriteLine("CreateJob error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
				// State 1 is adStateOpen; only an open connection is closed before the exception
				// is rethrown.
				if (l_oConn != null && l_oConn.State == 1) l_oConn.Close();
				throw e;
			}
		}

		/// <summary>
		/// Reads the job row for a file id and origin and returns (error, status). With no matching
		/// row it returns an empty error and status 0, and a null ERROR column also becomes an
		/// empty string.
		/// </summary>
		public Tuple<string, int> FollowJob(string p_strIdFile, string p_strOrigin)
		{
			Tuple<string,int> l_oRet=new Tuple<string, int>("",0);
			ADODB.Connection l_oConn = new ADODB.Connection();
			ADODB.Command l_oCmd = new ADODB.Command(); 
			ADODB.Recordset l_oRs = new ADODB.Recordset();
			object recordsAffected = Type.Missing;
			try
			{
				l_oConn.Open(DsnFi, "", "", -1);
				l_oCmd.ActiveConnection = l_oConn;
				// Both VPNAME and FILE_ID must match, so a known id queried under another origin
				// finds nothing.
				l_oCmd.CommandText="SELECT FILE_ID,STATUS,ERROR FROM DTSAFBANKFILE WHERE VPNAME = ? AND FILE_ID = ?";
				l_oCmd.Parameters.Append(l_oCmd.CreateParameter("VPNAME", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_strOrigin));
				l_oCmd.Parameters.Append(l_oCmd.CreateParameter("FILE_ID", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 37, p_strIdFile));
				// adCmdUnspecified lets the provider infer the command type; only the first row of
				// the result is read.
				l_oRs = (ADODB.Recordset)l_oCmd.Execute(out recordsAffected, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified);
				l_oCmd.Parameters.Delete("VPNAME");
				l_oCmd.Parameters.Delete("FILE_ID");
				if(!l_oRs.EOF)
				{
					string l_strError = !System.DBNull.Value.Equals(l_oRs["ERROR"]) ? l_oRs["ERROR"] : "";
					// STATUS is unboxed straight to int, so the provider must return the column as
					// a 32-bit integer.
					l_oRet = new Tuple<string,int>(l_strError,(int)l_oRs["STATUS"]);
				}
				l_oRs.Close();
				l_oRs=null;
			}
			catch (Exception e)
			{
				if (Debug) Console.WriteLine("FollowJob error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
				if (l_oConn != null && l_oConn.State == 1) l_oConn.Close();
				throw e;
			}
			finally
			{
				// Runs on success and failure alike; the open-state check avoids a second Close
				// after the catch has already closed the connection.
				if (l_oConn != null && l_oConn.State == 1) l_oConn.Close();
			}
			return l_oRet;	// error,status
		}

		/// <summary>
		/// Converts a stored bank file into rows. It decompresses the bytes to a temp file and runs
		/// the engine's Prepa work with the format name as project. It then loads the header (HP)
		/// and detail (CP) files the engine produced into DTSAFBANKFILEHP and DTSAFBANKFILECP
		/// inside one transaction. A non-zero engine status does not throw: p_strError gets the
		/// error text, p_strTrace the trace, and no rows are written. A thrown error rolls back and
		/// clears the account cache, and temp files are removed afterwards unless Debug is set.
		/// </summary>
		public void DematBankFile(string p_strIdFile, byte[] p_byteBankfile, string p_strFmfFormat, ref string p_strTrace, ref string p_strError)
		{
			ADODB.Connection l_oConn = new ADODB.Connection();
			ADODB.Command l_oCmd = new ADODB.Command();
			ADODB.Recordset l_oRs=null;
			object recordsAffected = Type.Missing;
			// Engine return status; 0 means the work succeeded and the output files are read.
			long l_lStatus = 0;
			// Holds the BeginTrans nesting level while the transaction is open and is reset to 0
			// after commit; the catch rolls back only when it is non-zero.
			int l_iRet = 0;
			OdbcSeparator l_objOdbcComa = new OdbcSeparator();
			// The decompressed input goes into the temp folder under the file id, so id ABC gives
			// <temp>ABC_bankfile.in.
			string l_strTmpFile=Path.GetTempPath()+p_strIdFile+"_bankfile.in";
			// Chooses how the output files are decoded: UTF-8 when the input starts with a UTF-8
			// BOM, ISO-8859-1 otherwise.
			bool l_bUtf8 = true;
			try
			{
				// Current-culture separators are used later to normalise CTL_MONTANT before an
				// invariant parse; under fr-FR the group separator is a no-break space and the
				// decimal separator a comma.
				string l_strDecimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
				string l_strGroupSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator;
				if(l_strGroupSeparator.ToCharArray()[0] == 160)		// no-break space is replaced by a plain space
					l_strGroupSeparator = " ";

				// create input file from bytes
				LZMA.Decompress(p_byteBankfile, l_strTmpFile);
				// Name of the engine work to run; the project is the format name.
				string l_strWork = "Prepa";

				string l_strProject = p_strFmfFormat;
				// Engine arguments: quoted input path, quoted output base path under
				// m_FileLocation, a Y flag, the separator from OdbcSeparator, and PASDEVISU. For
				// id ABC the output base is <temp>fileABC, and the .BP, .CP2, .CP and .ERR files
				// share that base.
				string strParam = "\""+l_strTmpFile+"\"  \""+m_FileLocation+p_strIdFile+"\" Y "+l_objOdbcComa.Value+" PASDEVISU";
				// Double quotes inside the DSN are backslash-escaped so the connection string
				// stays one quoted argument.
				strParam += " -transcoconnection:\""+DsnFi.Replace("\"", "\\\"")+"\"";

				using (FileStream SourceFile = new FileStream(l_strTmpFile, FileMode.Open, FileAccess.Read))
				{
					byte[] bomBuff = new byte[4];
					// Only the first three of the four bytes read are tested against EF BB BF; a
					// file shorter than three bytes leaves zeros and counts as having no BOM.
					SourceFile.Read(bomBuff, 0, 4);

					if ((((bomBuff[0] == 0xEF) && (bomBuff[1] == 0xBB)) && (bomBuff[2] == 0xBF)))
					{
						//OK BOM is found
					}
					else
					{
						// Without a BOM the five output files are created empty before the engine
						// runs; each empty using block releases its handle at once so the engine
						// can open the file.
						using (File.Create(m_FileLocation+p_strIdFile)){}
						using (File.Create(m_FileLocation+p_strIdFile+".BP")){}
						using (File.Create(m_FileLocation+p_strIdFile+".CP2")){}
						using (File.Create(m_FileLocation+p_strIdFile+".CP")){}
						using (File.Create(m_FileLocation+p_strIdFile+".ERR")){}
						l_bUtf8 = false;
					}
				}

				// The connection opens only after the input is prepared and is shared by the
				// engine and every insert below.
				l_oConn.Open(DsnFi, "", "", -1);
				CFFMTMODLib.CFFmtRun l_oSql = (CFFMTMODLib.CFFmtRun)new CFFMTMODLib.CFFmtRun();
				l_oSql.ActiveConnection = l_oConn;
				// FMTConnect returns the handle that FMTDisconnect needs once the work has run.
				int l_iConnect = l_oSql.FMTConnect("DTS");
				int TPS_CODE=10;

				// Bits 1 and 3 are cleared in 0, so the work type passed to the engine stays 0.
				int l_iWorktype = 0;
				m_UpdateWorkType(ref l_iWorktype, 1, false);
				m_UpdateWorkType(ref l_iWorktype, 3, false);
				if (Debug) Console.WriteLine("For File id [{0}] you are using Project [{1}], Work [{2}] and Parameters [{3}] ", p_strIdFile, l_strProject, l_strWork, strParam);
				// The format name chooses the project within the DTS connection; status 0 is
				// success.
				l_lStatus = l_oSql.FMTWorkExecute("DTS", l_strProject, l_strWork, strParam, "", false, TPS_CODE, l_iWorktype);
				if(l_lStatus != 0)
				{
					int l_iErrCode;
					// p_strError is filled only on a non-zero status; the error code itself is not
					// used.
					l_oSql.FMTGetErrorString(out p_strError, out l_iErrCode);
				}

				// The trace is read whether or not the work succeeded, before disconnecting.
				p_strTrace = l_oSql.FMTReadTraceEx();
				l_oSql.FMTDisconnect(l_iConnect);

				// Rows are loaded only when the engine reported success.
				if(l_lStatus == 0)
				{
					// The ERR file may hold one line, treated as a header; any second line aborts
					// the import, with that line in the message, before a transaction starts.
					using (StreamReader sr = new StreamReader(m_FileLocation+p_strIdFile+".ERR"))
					{
						int l_iLine = 0;
						while (sr.Peek() >= 0)
						{
							l_iLine++;
							string errLine = sr.ReadLine();
							if (l_iLine > 1)
							{
								throw new Exception("Error found in ERR file ["+m_FileLocation+p_strIdFile+".ERR] : ["+errLine+"]");
							}
						}
					}

					// BeginTrans returns the nesting level, normally 1, which arms the rollback in
					// the catch.
					l_iRet = l_oConn.BeginTrans();
					l_oCmd.ActiveConnection = l_oConn;
					// The file at the output base path itself is the HP file; both HP and CP are
					// semicolon-separated and their values may be wrapped in double quotes.
					using (StreamReader srBnpHp = new StreamReader(m_FileLocation+p_strIdFile, l_bUtf8 ? System.Text.Encoding.UTF8 : System.Text.Encoding.GetEncoding("iso-8859-1"))) 
					{
						using (StreamReader srBnpCp = new StreamReader(m_FileLocation+p_strIdFile+".CP", l_bUtf8 ? System.Text.Encoding.UTF8 : System.Text.Encoding.GetEncoding("iso-8859-1")))
						{
							// CP line counter; it persists across HP records, so the CP header and
							// the three lines after it are consumed only once for the whole file.
							int l_iLine = 0;
							// Maps each CP header column name to its index; it is filled from the
							// first CP line while handling the first HP record only.
							Hashtable hashLast = new Hashtable(10);
							// A CP line already read that belongs to a later HP record, kept until
							// that record is handled.
							string l_strLineCp = "";
							bool l_bLineCpReadAgain = false;
							// Set when the held-back line was the last one in the CP file, so the
							// CP loop runs once more even though Peek reports end of file.
							bool l_bLastLine = false;

							int l_iLineHp = 0;
							// An empty HP file imports nothing and still commits an empty
							// transaction.
							if (srBnpHp.Peek() >= 0) l_iLineHp++;
							if (l_iLineHp > 0) 
							{
								// The first HP line is a header of column names.
								string[] l_arrColumnHp = srBnpHp.ReadLine().Split(';');

								int l_iPositionHp = -1;
								int l_iCorpsHp = -1;
								int l_iCtlRefRemiseHp = -1;
								Hashtable hashHpFileColumns = new Hashtable(20);
								// RECORD, CORPS and CTL_REF_REMISE are tracked by index; every
								// other header name goes into hashHpFileColumns so m_GetValueForDb
								// can fall back to HP values. A repeated name there makes
								// Hashtable.Add throw.
								for (int i=0;i<l_arrColumnHp.Length;i++)
								{
									if (l_arrColumnHp[i] == "RECORD")
										l_iPositionHp = i; 
									else if (l_arrColumnHp[i] == "CORPS")
										l_iCorpsHp = i;
									else if (l_arrColumnHp[i] == "CTL_REF_REMISE")
										l_iCtlRefRemiseHp = i;
									else
										hashHpFileColumns.Add(l_arrColumnHp[i],i);
								}

								// All three fixed columns are required; a missing one aborts the
								// import.
								if (l_iPositionHp == -1) throw new Exception("RECORD column not found in HP file ["+m_FileLocation+p_strIdFile+"]");
								if (l_iCorpsHp == -1) throw new Exception("CORPS column not found in HP file ["+m_FileLocation+p_strIdFile+"]");
								if (l_iCtlRefRemiseHp == -1) throw new Exception("CTL_REF_REMISE column not found in HP file ["+m_FileLocation+p_strIdFile+"]");

								while (srBnpHp.Peek() >= 0)
								{
									l_iLineHp++;
									// The second to fourth lines of the file are read and
									// discarded, so data starts at the fifth line: the header sets
									// the count to 1, counts 2 to 4 fall to the else branch, and
									// count 5 is the first record.
									if (l_iLineHp >= 5)
									{
										string[] l_arrValueHp = srBnpHp.ReadLine().Split(';');

										// CORPS with quotes removed is the HP number that CP lines
										// are matched against.
										string l_strValueCorpsHp = l_arrValueHp[l_iCorpsHp].Replace("\"", "");

										// One DTSAFBANKFILEHP row is written per HP record, keyed
										// by file id and RECORD position.
										l_oCmd.CommandText="INSERT INTO DTSAFBANKFILEHP (FILE_ID,POSITION,HPNUM,CTL_REF_REMISE) VALUES (?,?,?,?)";
										l_oCmd.Parameters.Append(l_oCmd.CreateParameter("FILE_ID", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 37, p_strIdFile));
										// POSITION is parsed with the invariant culture after
										// quotes are removed; non-integer text throws and rolls
										// back the whole file.
										l_oCmd.Parameters.Append(l_oCmd.CreateParameter("POSITION", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 0,
											int.Parse(l_arrValueHp[l_iPositionHp].Replace("\"", ""), CultureInfo.InvariantCulture)));
										l_oCmd.Parameters["POSITION"].NumericScale=0;
										l_oCmd.Parameters["POSITION"].Precision=16;
										l_oCmd.Parameters.Append(l_oCmd.CreateParameter("HPNUM", ADODB.DataTypeEnum.adVarChar, ADODB.ParameterDirectionEnum.adParamInput, 16, l_strValueCorpsHp));
										l_oCmd.Parameters.Append(l_oCmd.CreateParameter("CTL_REF_REMISE", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 255, l_arrValueHp[l_iCtlRefRemiseHp].Replace("\"", "")));
										l_oCmd.Execute(out recordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
										// The command object is reused for every statement, so all
										// its parameters are deleted after each execution;
										// deleting from the last index down keeps the remaining
										// indexes valid.
										for(int i=l_oCmd.Parameters.Count-1;i>=0;i--) 
										{
											l_oCmd.Parameters.Delete(i);
										}

										// The mapping location is read from the SCRIPT_PRODUCT
										// value under HKEY_LOCAL_MACHINE for every HP record; the
										// value must end with a path separator because the file
										// name is appended directly.
										Microsoft.Win32.RegistryKey remKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\RALDEVIO\Clint\Setting", false);
										string l_strScriptProduct = (string)remKey.GetValue("SCRIPT_PRODUCT");
										if(File.Exists(l_strScriptProduct+"Common\\Prepa_Mapping.xml"))
										{
											// Prepa_Mapping.xml is reloaded and its field list
											// rebuilt for each HP record.
											XPathDocument pathDoc = new XPathDocument(l_strScriptProduct+"Common\\Prepa_Mapping.xml");
											XPathNavigator oNav = pathDoc.CreateNavigator();

											// FIELD nodes of the FORMAT whose NAME equals the
											// format name give pairs of database column and file
											// column in their NAME and COL attributes.
											XPathNodeIterator oNodeIt = oNav.Select("/FORMATS/FORMAT[@NAME = '"+p_strFmfFormat+"']/FIELD");
											if(oNodeIt!=null)
											{
												// The format's TYPE attribute; PRELEVEMENT swaps
												// which account column holds the local account. A
												// missing attribute leaves it empty, which acts as
												// any other type.
												string l_strDirection="";
												XPathNavigator l_oXpathNav = oNav.SelectSingleNode("/FORMATS/FORMAT[@NAME = '"+p_strFmfFormat+"']/@TYPE");
												if(l_oXpathNav!=null)
												{
													l_strDirection=l_oXpathNav.Value;
												}

												// Built-in database-to-file column names. Mapping
												// entries are added only for keys not yet present,
												// so these nine defaults take precedence over the
												// XML for the same key.
												Hashtable hashDbColDispo = new Hashtable(5);
												hashDbColDispo.Add("POSITION", "RECORD");
												hashDbColDispo.Add("HPNUM", "CORPS");
												hashDbColDispo.Add("CTL_CPTDEBIT", "CTL_CPTDEBIT");
												hashDbColDispo.Add("CTL_CPTCREDIT", "CTL_CPTCREDIT");
												hashDbColDispo.Add("CTL_MONTANT", "CTL_MONTANT");
												hashDbColDispo.Add("CTL_DEVISE", "CTL_DEVISE");
												hashDbColDispo.Add("CTL_REF_TRANS", "CTL_REF_TRANS");
												hashDbColDispo.Add("CTL_URGENT", "CTL_URGENT");
												hashDbColDispo.Add("CTL_EXEC_DATE", "CTL_EXEC_DATE");
												while (oNodeIt.MoveNext())
												{
													string l_strDbCol = oNodeIt.Current.GetAttribute("NAME", "");
													string l_strFileCol = oNodeIt.Current.GetAttribute("COL", "");
													// Fields with a blank COL are skipped, and unmapped
													// database columns later read as empty strings.
													if (string.IsNullOrWhiteSpace(l_strFileCol))
														continue;
													if(!hashDbColDispo.ContainsKey(l_strDbCol)) hashDbColDispo.Add(l_strDbCol, l_strFileCol);
												}

												// The CP header is read while handling the first HP
												// record, and l_iLine becomes 1 to mark it. With an
												// empty CP file l_iLine stays 0 and no detail rows
												// are written for any record.
												if(hashLast.Count==0)
												{
													if (srBnpCp.Peek() >= 0) l_iLine++;
												}
												if(l_iLine>0)
												{
													if(hashLast.Count==0)
													{
														string[] l_arrFirstColCp = srBnpCp.ReadLine().Split(';');
														for (int i=0;i<l_arrFirstColCp.Length;i++)
														{
															// Duplicate header names in the CP file make Add
															// throw.
															hashLast.Add(l_arrFirstColCp[i],i);
														}
													}

													if (hashLast.Count>0)
													{
														// The non-short-circuit | evaluates both operands;
														// the loop continues while CP still has data or a
														// held-back last line is pending.
														while ((srBnpCp.Peek() >= 0) | (l_bLastLine))
														{
															l_iLine++;
															// As with HP, the second to fourth CP lines are
															// skipped.
															if (l_iLine >= 5)
															{
																string l_strLine;
																// A line held back while handling the previous HP
																// record is processed first instead of reading a new
																// one.
																if(l_bLineCpReadAgain)
																{
																	l_strLine=l_strLineCp;
																	l_bLineCpReadAgain=false;
																	l_bLastLine=false;
																}
																else
																{
																	l_strLine=srBnpCp.ReadLine();
																}

																string[] arrLine = l_strLine.Split(';');

																// HPNUM resolves through the CORPS mapping, so the
																// CP lines for each HP record must follow one
																// another in the same order as the HP records.
																string l_strValueHp = m_GetValueForDb("HPNUM", ref arrLine, ref hashDbColDispo, ref hashLast, p_strFmfFormat, ref hashHpFileColumns, ref l_arrValueHp);
																if (string.Compare(l_strValueHp, l_strValueCorpsHp) != 0)
																{
																	// save current line to treat it in next loop
																	l_bLineCpReadAgain=true;
																	l_strLineCp=l_strLine;

																	// srBnpCp.Peek() -1 we reached the end of buffer so after the loop we'll need to come back
																	l_bLastLine = srBnpCp.Peek() == -1;

																	l_iLine--;	// this line will be read again so it causes an increase of one more line after the loop
																	break;
																}

																// The local account is the credit account for
																// PRELEVEMENT formats and the debit account
																// otherwise.
																string l_strDebitDest = m_GetValueForDb(l_strDirection == "PRELEVEMENT" ? "CTL_CPTCREDIT" : "CTL_CPTDEBIT", ref arrLine, ref hashDbColDispo, ref hashLast, p_strFmfFormat, ref hashHpFileColumns, ref l_arrValueHp);
																// l_hashLocalCpte is an instance field, so it
																// outlives this call. Referential work for an
																// account runs once per BankFile instance until an
																// import rolls back, and later files reuse the
																// cached truncated account.
																if (!l_hashLocalCpte.ContainsKey(l_strDebitDest))
																{
																	string l_strCptTrunc = "";
																	// Accounts longer than four characters lose their
																	// first four when IsCountryCode accepts the
																	// upper-cased first two, so FR7630001 becomes 30001
																	// if FR is accepted. Otherwise they are only
																	// trimmed, and accounts of four characters or fewer
																	// are kept as read.
																	if(l_strDebitDest.Length > 4)
																	{
																		string l_strCountry = l_strDebitDest.Substring(0,2).ToUpper();
																		if (l_oTools.IsCountryCode(l_strCountry))
																			l_strCptTrunc = l_strDebitDest.Substring(4);
																		else
																			l_strCptTrunc = l_strDebitDest.Trim();
																	}
																	else
																		l_strCptTrunc = l_strDebitDest;
																	// The cache entry is added before the referential
																	// work, so if that work throws, the catch clears the
																	// cache along with the rollback.
																	l_hashLocalCpte.Add(l_strDebitDest, l_strCptTrunc);
																	string l_strAcctOwner="", l_strBkBic = "";
																	// Referential rows are created for EUR; the file's
																	// CTL_DEVISE is not consulted here.
																	string l_strAcctCurr = "EUR";
																	// Fills owner and BIC and makes sure the matching
																	// party and agency rows exist; it throws when either
																	// value cannot be found.
																	m_ManageReferential(ref l_strAcctOwner, ref l_strBkBic, l_strCptTrunc, l_strAcctCurr, ref l_oCmd);
																	// A BIC of eight characters or fewer gets XXX
																	// appended, so ABCDEFGH becomes ABCDEFGHXXX; an
																	// eleven-character BIC is kept as is.
																	l_strBkBic = l_strBkBic.Length > 8 ? l_strBkBic : l_strBkBic+"XXX";

																	bool bInsert=false;
																	string l_strAcctCurrOdbc="", l_strAcctOwnerOdbc="", l_strBkCodeOdbc="";
																	// Looks up the truncated account: no row means it is
																	// inserted, otherwise owner, agency and currency are
																	// compared with the resolved values.
																	l_oCmd.CommandText="SELECT DEVISE,VPNAME,CODEAGENCE FROM DTSPAYCPTE WHERE COMPTE = ?";
																	l_oCmd.Parameters.Append(l_oCmd.CreateParameter("COMPTE", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, l_strCptTrunc));
																	l_oRs = (ADODB.Recordset)l_oCmd.Execute(out recordsAffected, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified);
																	l_oCmd.Parameters.Delete("COMPTE");
																	if (!l_oRs.EOF)
																	{
																		l_strAcctCurrOdbc=l_oRs["DEVISE"];
																		l_strAcctOwnerOdbc = l_oRs["VPNAME"];
																		l_strBkCodeOdbc = l_oRs["CODEAGENCE"];
																	}
																	else
																		bInsert=true;
																	l_oRs.Close();
																	l_oRs=null;

																	if(bInsert)
																	{
																		// A new account is active, named after itself and
																		// tagged with $SYSTEM$ as the acting user.
																		l_oCmd.CommandText="INSERT INTO DTSPAYCPTE(COMPTE, NOM_COMPTE, CODEAGENCE, DEVISE, VPNAME, COMPTE_ACTIF, NON_CONTROLE, CPTEFILEECLATE, CPTECOPYBD, AS_TRANSITION_CPTE, ACTIONUSER) VALUES(?,?,?,?,?,1,0,0,0,0,'$SYSTEM$')";
																		l_oCmd.Parameters.Append(l_oCmd.CreateParameter("COMPTE", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, l_strCptTrunc));
																		l_oCmd.Parameters.Append(l_oCmd.CreateParameter("NOM_COMPTE", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 30, l_strCptTrunc));
																		l_oCmd.Parameters.Append(l_oCmd.CreateParameter("CODEAGENCE", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 20, l_strBkBic));
																		l_oCmd.Parameters.Append(l_oCmd.CreateParameter("DEVISE", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 3, l_strAcctCurr));
																		l_oCmd.Parameters.Append(l_oCmd.CreateParameter("VPNAME", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, l_strAcctOwner));
																		l_oCmd.Execute(out recordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
																		for (int i = l_oCmd.Parameters.Count-1; i >= 0; i--) 
																		{
																			l_oCmd.Parameters.Delete(i);
																		}
																	}
																	else
																	{
																		// Stored values come from fixed-width columns, so
																		// trailing pad spaces are trimmed before comparing;
																		// a difference in either owner or agency rewrites
																		// both.
																		if ((string.Compare(l_strAcctOwnerOdbc.TrimEnd(), l_strAcctOwner) != 0) || (string.Compare(l_strBkCodeOdbc.TrimEnd(), l_strBkBic) != 0))
																		{
																			l_oCmd.CommandText="UPDATE DTSPAYCPTE SET VPNAME = ?, CODEAGENCE = ? WHERE COMPTE = ?";
																			l_oCmd.Parameters.Append(l_oCmd.CreateParameter("VPNAME", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, l_strAcctOwner));
																			l_oCmd.Parameters.Append(l_oCmd.CreateParameter("CODEAGENCE", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 20, l_strBkBic));
																			l_oCmd.Parameters.Append(l_oCmd.CreateParameter("COMPTE", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, l_strCptTrunc));
																			l_oCmd.Execute(out recordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
																			for (int i = l_oCmd.Parameters.Count-1; i >= 0; i--) 
																			{
																				l_oCmd.Parameters.Delete(i);
																			}
																		}

																		// When the account's main currency is not EUR, EUR
																		// is recorded once as an extra currency; the count
																		// check prevents a second row.
																		if(string.Compare(l_strAcctCurrOdbc, l_strAcctCurr) != 0)
																		{
																			bInsert = false;
																			l_oCmd.CommandText="SELECT COUNT(*) AS CNT FROM DTSPAYCPTE_CURRENCY WHERE COMPTE = ? AND DEVISE = ?";
																			l_oCmd.Parameters.Append(l_oCmd.CreateParameter("COMPTE", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, l_strCptTrunc));
																			l_oCmd.Parameters.Append(l_oCmd.CreateParameter("DEVISE", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 3, l_strAcctCurr));
																			l_oRs = (ADODB.Recordset)l_oCmd.Execute(out recordsAffected, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified);
																			l_oCmd.Parameters.Delete("COMPTE");
																			l_oCmd.Parameters.Delete("DEVISE");
																			if (((int)l_oRs["CNT"]) == 0)
																				bInsert=true;
																			l_oRs.Close();
																			l_oRs=null;
																			if(bInsert)
																			{
																				l_oCmd.CommandText="INSERT INTO DTSPAYCPTE_CURRENCY(COMPTE, DEVISE) VALUES (?,?)";
																				l_oCmd.Parameters.Append(l_oCmd.CreateParameter("COMPTE", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, l_strCptTrunc));
																				l_oCmd.Parameters.Append(l_oCmd.CreateParameter("DEVISE", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 3, l_strAcctCurr));
																				l_oCmd.Execute(out recordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
																				for (int i = l_oCmd.Parameters.Count-1; i >= 0; i--) 
																				{
																					l_oCmd.Parameters.Delete(i);
																				}
																			}
																		}
																	}
																}

																// The statement has 29 columns and 29 markers; each
																// Append below supplies one value in that order.
																l_oCmd.CommandText="INSERT INTO DTSAFBANKFILECP (FILE_ID,POSITION,HPNUM,CTL_CPTDEBIT,CTL_CPTCREDIT,CTL_MONTANT,CTL_DEVISE,CTL_REF_TRANS,CTL_URGENT,CTL_EXEC_DATE,DEBTOR_NAME,ULTIMATEDEBTOR,DEBTOR_ACCOUNT,DEBTOR_MOTIF,CREDITOR_NAME,ULTIMATE_CREDITOR,CREDITOR_ACCOUNT,CREDITOR_MOTIF,CREDITOR_COUNTRY,CREDITOR_BANK_COUNTRY,CREDITOR_BANK_BIC,CREDITOR_BANK_NAME,DEBTOR_COUNTRY,DEBTOR_BANK_COUNTRY,DEBTOR_BANK_BIC,DEBTOR_BANK_NAME,MOTIF_ECO,FEES_IMPUTATION,LOCALACCOUNTID) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
																l_oCmd.Parameters.Append(l_oCmd.CreateParameter("FILE_ID", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 37, p_strIdFile));
																// POSITION comes from the CP line through the RECORD
																// mapping and must parse as an integer.
																l_oCmd.Parameters.Append(l_oCmd.CreateParameter("POSITION", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 0, 
														int.Parse(m_GetValueForDb("POSITION", ref arrLine, ref hashDbColDispo, ref hashLast, p_strFmfFormat, ref hashHpFileColumns, ref l_arrValueHp), CultureInfo.InvariantCulture)));
																l_oCmd.Parameters["POSITION"].NumericScale=0;
																l_oCmd.Parameters["POSITION"].Precision=16;
																l_oCmd.Parameters.Append(l_oCmd.CreateParameter("HPNUM", ADODB.DataTypeEnum.adVarChar, ADODB.ParameterDirectionEnum.adParamInput, 16, l_strValueHp));
																// The account that is not local comes straight from
																// the file; the local side keeps its raw form here,
																// while its truncated form goes to LOCALACCOUNTID.
																l_oCmd.Parameters.Append(l_oCmd.CreateParameter("CTL_CPTDEBIT", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 34, l_strDirection == "PRELEVEMENT" ? m_GetValueForDb("CTL_CPTDEBIT", ref arrLine, ref hashDbColDispo, ref hashLast, p_strFmfFormat, ref hashHpFileColumns, ref l_arrValueHp) : l_strDebitDest));
																l_oCmd.Parameters.Append(l_oCmd.CreateParameter("CTL_CPTCREDIT", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 34, l_strDirection == "PRELEVEMENT" ? l_strDebitDest : m_GetValueForDb("CTL_CPTCREDIT", ref arrLine, ref hashDbColDispo, ref hashLast, p_strFmfFormat, ref hashHpFileColumns, ref l_arrValueHp)));
																double l_dbMonant = 0;
																string l_strctlMontant = m_GetValueForDb("CTL_MONTANT", ref arrLine, ref hashDbColDispo, ref hashLast, p_strFmfFormat, ref hashHpFileColumns, ref l_arrValueHp);
																// Normalises the amount before parsing: group
																// separators are removed and the decimal separator
																// becomes a point. Under fr-FR, 1 234,56 becomes
																// 1234,56 and then 1234.56. A value that still fails
																// to parse throws and rolls back the whole file.
																l_strctlMontant = l_strctlMontant.Replace(l_strGroupSeparator, "");
																l_strctlMontant = l_strctlMontant.Replace(l_strDecimalSeparator, ".");
																if (!Double.TryParse(l_strctlMontant, System.Globalization.NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out l_dbMonant))
																	throw new Exception("Cannot convert string ["+l_strctlMontant+"] to amount [CTL_MONTANT].");
																l_oCmd.Parameters.Append(l_oCmd.CreateParameter("CTL_MONTANT", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 0, l_dbMonant));
																// Scale 5 and precision 19 allow up to 14 integer
																// digits and 5 decimals.
																l_oCmd.Parameters["CTL_MONTANT"].NumericScale=5;
																l_oCmd.Parameters["CTL_MONTANT"].Precision=19;
																l_oCmd.Parameters.Append(l_oCmd.CreateParameter("CTL_DEVISE", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 3, m_GetValueForDb("CTL_DEVISE", ref arrLine, ref hashDbColDispo, ref hashLast, p_strFmfFormat, ref hashHpFileColumns, ref l_arrValueHp)));
																l_oCmd.Parameters.Append(l_oCmd.CreateParameter("CTL_REF_TRANS", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 250, m_GetValueForDb("CTL_REF_TRANS", ref arrLine, ref hashDbColDispo, ref hashLast, p_strFmfFormat, ref hashHpFileColumns, ref l_arrValueHp)));
																string l_strCtlUrgent = m_GetValueForDb("CTL_URGENT", ref arrLine, ref hashDbColDispo, ref hashLast, p_strFmfFormat, ref hashHpFileColumns, ref l_arrValueHp);
																int l_iUrgent = 0;
																// Only the exact code URGP marks a line urgent; any
																// other value, including empty, stores 0.
																if(l_strCtlUrgent == "URGP")
																{
																	l_iUrgent = 1;
																}
																l_oCmd.Parameters.Append(l_oCmd.CreateParameter("CTL_URGENT", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 0, l_iUrgent));
																l_oCmd.Parameters["CTL_URGENT"].NumericScale=0;
																l_oCmd.Parameters["CTL_URGENT"].Precision=1;
																// The execution date must be eight digits ordered
																// day, month, four-digit year; ParseExact throws
																// otherwise.
																l_oCmd.Parameters.Append(l_oCmd.CreateParameter("CTL_EXEC_DATE", ADODB.DataTypeEnum.adDBDate, ADODB.ParameterDirectionEnum.adParamInput, 0, DateTime.ParseExact(m_GetValueForDb("CTL_EXEC_DATE", ref arrLine, ref hashDbColDispo, ref hashLast, p_strFmfFormat, ref hashHpFileColumns, ref l_arrValueHp), "ddMMyyyy", CultureInfo.InvariantCulture)));
																l_oCmd.Parameters.Append(l_oCmd.CreateParameter("DEBTOR_NAME", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 250, m_GetValueForDb("DEBTOR_NAME", ref arrLine, ref hashDbColDispo, ref hashLast, p_strFmfFormat, ref hashHpFileColumns, ref l_arrValueHp)));
																l_oCmd.Parameters.Append(l_oCmd.CreateParameter("ULTIMATEDEBTOR", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 250, m_GetValueForDb("ULTIMATEDEBTOR", ref arrLine, ref hashDbColDispo, ref hashLast, p_strFmfFormat, ref hashHpFileColumns, ref l_arrValueHp)));
																l_oCmd.Parameters.Append(l_oCmd.CreateParameter("DEBTOR_ACCOUNT", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 34, m_GetValueForDb("DEBTOR_ACCOUNT", ref arrLine, ref hashDbColDispo, ref hashLast, p_strFmfFormat, ref hashHpFileColumns, ref l_arrValueHp)));
																l_oCmd.Parameters.Append(l_oCmd.CreateParameter("DEBTOR_MOTIF", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 250, m_GetValueForDb("DEBTOR_MOTIF", ref arrLine, ref hashDbColDispo, ref hashLast, p_strFmfFormat, ref hashHpFileColumns, ref l_arrValueHp)));
																l_oCmd.Parameters.Append(l_oCmd.CreateParameter("CREDITOR_NAME", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 250, m_GetValueForDb("CREDITOR_NAME", ref arrLine, ref hashDbColDispo, ref hashLast, p_strFmfFormat, ref hashHpFileColumns, ref l_arrValueHp)));
																l_oCmd.Parameters.Append(l_oCmd.CreateParameter("ULTIMATE_CREDITOR", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 250, m_GetValueForDb("ULTIMATE_CREDITOR", ref arrLine, ref hashDbColDispo, ref hashLast, p_strFmfFormat, ref hashHpFileColumns, ref l_arrValueHp)));
																l_oCmd.Parameters.Append(l_oCmd.CreateParameter("CREDITOR_ACCOUNT", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 34, m_GetValueForDb("CREDITOR_ACCOUNT", ref arrLine, ref hashDbColDispo, ref hashLast, p_strFmfFormat, ref hashHpFileColumns, ref l_arrValueHp)));
																l_oCmd.Parameters.Append(l_oCmd.CreateParameter("CREDITOR_MOTIF", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 250, m_GetValueForDb("CREDITOR_MOTIF", ref arrLine, ref hashDbColDispo, ref hashLast, p_strFmfFormat, ref hashHpFileColumns, ref l_arrValueHp)));
																// Country columns hold two characters; for the
																// formats listed in m_GetValueForDb they are fixed
																// codes rather than file values.
																l_oCmd.Parameters.Append(l_oCmd.CreateParameter("CREDITOR_COUNTRY", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 2, m_GetValueForDb("CREDITOR_COUNTRY", ref arrLine, ref hashDbColDispo, ref hashLast, p_strFmfFormat, ref hashHpFileColumns, ref l_arrValueHp)));
																l_oCmd.Parameters.Append(l_oCmd.CreateParameter("CREDITOR_BANK_COUNTRY", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 2, m_GetValueForDb("CREDITOR_BANK_COUNTRY", ref arrLine, ref hashDbColDispo, ref hashLast, p_strFmfFormat, ref hashHpFileColumns, ref l_arrValueHp)));
																l_oCmd.Parameters.Append(l_oCmd.CreateParameter("CREDITOR_BANK_BIC", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 12, m_GetValueForDb("CREDITOR_BANK_BIC", ref arrLine, ref hashDbColDispo, ref hashLast, p_strFmfFormat, ref hashHpFileColumns, ref l_arrValueHp)));
																l_oCmd.Parameters.Append(l_oCmd.CreateParameter("CREDITOR_BANK_NAME", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 250, m_GetValueForDb("CREDITOR_BANK_NAME", ref arrLine, ref hashDbColDispo, ref hashLast, p_strFmfFormat, ref hashHpFileColumns, ref l_arrValueHp)));
																l_oCmd.Parameters.Append(l_oCmd.CreateParameter("DEBTOR_COUNTRY", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 2, m_GetValueForDb("DEBTOR_COUNTRY", ref arrLine, ref hashDbColDispo, ref hashLast, p_strFmfFormat, ref hashHpFileColumns, ref l_arrValueHp)));
																l_oCmd.Parameters.Append(l_oCmd.CreateParameter("DEBTOR_BANK_COUNTRY", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 2, m_GetValueForDb("DEBTOR_BANK_COUNTRY", ref arrLine, ref hashDbColDispo, ref hashLast, p_strFmfFormat, ref hashHpFileColumns, ref l_arrValueHp)));
																l_oCmd.Parameters.Append(l_oCmd.CreateParameter("DEBTOR_BANK_BIC", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 12, m_GetValueForDb("DEBTOR_BANK_BIC", ref arrLine, ref hashDbColDispo, ref hashLast, p_strFmfFormat, ref hashHpFileColumns, ref l_arrValueHp)));
																l_oCmd.Parameters.Append(l_oCmd.CreateParameter("DEBTOR_BANK_NAME", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 250, m_GetValueForDb("DEBTOR_BANK_NAME", ref arrLine, ref hashDbColDispo, ref hashLast, p_strFmfFormat, ref hashHpFileColumns, ref l_arrValueHp)));
																l_oCmd.Parameters.Append(l_oCmd.CreateParameter("MOTIF_ECO", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 16, m_GetValueForDb("MOTIF_ECO", ref arrLine, ref hashDbColDispo, ref hashLast, p_strFmfFormat, ref hashHpFileColumns, ref l_arrValueHp)));
																string l_strFeesValue = m_GetValueForDb("FEES_IMPUTATION", ref arrLine, ref hashDbColDispo, ref hashLast, p_strFmfFormat, ref hashHpFileColumns, ref l_arrValueHp);
																// Fee codes are normalised: 14, SHA and SHAR become
																// SHARED; 15, OUR and DEBT become PAYOR; 13, BEN and
																// CRED become PAYEE. Any other value is passed
																// through as read.
																if( (l_strFeesValue == "14") || (l_strFeesValue == "SHA") || (l_strFeesValue == "SHAR") ) l_strFeesValue="SHARED";
																if( (l_strFeesValue == "15") || (l_strFeesValue == "OUR") || (l_strFeesValue == "DEBT") ) l_strFeesValue="PAYOR";
																if( (l_strFeesValue == "13") || (l_strFeesValue == "BEN") || (l_strFeesValue == "CRED") ) l_strFeesValue="PAYEE";
																l_oCmd.Parameters.Append(l_oCmd.CreateParameter("FEES_IMPUTATION", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 8, l_strFeesValue));
																// The truncated account cached earlier for this raw
																// account.
																l_oCmd.Parameters.Append(l_oCmd.CreateParameter("LOCALACCOUNTID", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, l_hashLocalCpte[l_strDebitDest]));
																l_oCmd.Execute(out recordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
																for (int i = l_oCmd.Parameters.Count-1; i >= 0; i--) 
																{
																	l_oCmd.Parameters.Delete(i);
																}
															}
															else srBnpCp.ReadLine();
														}
													}
													else
														throw new Exception("Column not found in CP file ["+m_FileLocation+p_strIdFile+".CP]");
												}
											}
											else
												throw new Exception("Format ["+p_strFmfFormat+"] not found in prepamapping file.");
										}
										else
											throw new Exception("Prepamapping file not found ["+l_strScriptProduct+"Common\\Prepa_Mapping.xml].");
									}
									else
										srBnpHp.ReadLine();
								}
							}
						}
					}
					// HP, CP and referential rows commit together; l_iRet is then reset so the
					// catch never tries a rollback after the commit.
					l_oConn.CommitTrans();
					l_iRet=0;
				}
			}
			catch (Exception e)
			{
				if (Debug) Console.WriteLine("DematBankFile error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
				// The account cache is emptied only when a transaction was open, because the
				// DTSPAYCPTE rows it stands for are undone by the rollback.
				if(l_iRet!=0) l_hashLocalCpte.Clear();
				if (l_oConn != null && l_oConn.State == 1)
				{
					if(l_iRet!=0)
						l_oConn.RollbackTrans();
					l_oConn.Close();
				}
				throw e;
			}
			finally
			{
				if (l_oConn != null && l_oConn.State == 1) l_oConn.Close();
				// Debug keeps the decompressed input and every engine output file for inspection;
				// otherwise each one is deleted if present.
				if(!Debug)
				{
					if(File.Exists(l_strTmpFile)) File.Delete(l_strTmpFile);
					if(File.Exists(m_FileLocation+p_strIdFile)) File.Delete(m_FileLocation+p_strIdFile);
					if(File.Exists(m_FileLocation+p_strIdFile+".BP")) File.Delete(m_FileLocation+p_strIdFile+".BP");
					if(File.Exists(m_FileLocation+p_strIdFile+".CP2")) File.Delete(m_FileLocation+p_strIdFile+".CP2");
					if(File.Exists(m_FileLocation+p_strIdFile+".CP")) File.Delete(m_FileLocation+p_strIdFile+".CP");
					if(File.Exists(m_FileLocation+p_strIdFile+".ERR")) File.Delete(m_FileLocation+p_strIdFile+".ERR");
				}
			}
		}

		/// <summary>
		/// Connection string used for every ADODB connection here and passed to the engine as its
		/// transcoding connection.
		/// </summary>
		public string DsnFi { get; set; }

		/// <summary>
		/// Stored as VPNAME_ORIGIN on agency rows created by m_ManageReferential.
		/// </summary>
		public string Product { get; set; }

		/// <summary>
		/// Turns on console diagnostics and keeps the temp files after DematBankFile.
		/// </summary>
		public bool Debug=false;

		#region Helpers

		/// <summary>
		/// Returns the value for a database column from the current CP line, falling back to the
		/// current HP line. Some formats first answer the four country columns with fixed codes.
		/// Otherwise the database column maps to a file column through hashDbColDispo, and that
		/// name maps to an index through the CP header map, else the HP column map. If neither
		/// header has it the result is empty, and quotes wrapping a found value are removed.
		/// </summary>
		private string m_GetValueForDb(string p_strDbCol, ref string[] arrLine, ref Hashtable hashDbColDispo, ref Hashtable hashLast, string p_strFmfFormat, ref Hashtable hashHpFileColumns, ref string[] l_arrValueHp)
		{
			// Obtention de l'information depuis le fichiers CP :
			string strLine="";

			// Formats in this chain answer country columns with constants before any file lookup,
			// and other columns fall through; AEB34 with DEBTOR_COUNTRY returns ES, while VIR_320
			// fixes only the debtor side.
			if ((string.Compare("VIR_160",p_strFmfFormat) == 0) || 
				(string.Compare("LCR_160",p_strFmfFormat) == 0) || 
				(string.Compare("PRE_160",p_strFmfFormat) == 0))
			{
				if(string.Compare(p_strDbCol, "CREDITOR_COUNTRY") == 0) return "FR"; 
				if(string.Compare(p_strDbCol, "CREDITOR_BANK_COUNTRY") == 0) return "FR"; 
				if(string.Compare(p_strDbCol, "DEBTOR_COUNTRY") == 0) return "FR"; 
				if(string.Compare(p_strDbCol, "DEBTOR_BANK_COUNTRY") == 0) return "FR"; 
			}
			else if (string.Compare("VIR_320",p_strFmfFormat) == 0)
			{
				if(string.Compare(p_strDbCol, "DEBTOR_COUNTRY") == 0) return "FR"; 
				if(string.Compare(p_strDbCol, "DEBTOR_BANK_COUNTRY") == 0) return "FR"; 
			}
			else if (string.Compare("VIR_320VF",p_strFmfFormat) == 0)
			{
				if(string.Compare(p_strDbCol, "DEBTOR_COUNTRY") == 0) return "FR"; 
				if(string.Compare(p_strDbCol, "DEBTOR_BANK_COUNTRY") == 0) return "FR"; 
			}
			else if (string.Compare("AEB34",p_strFmfFormat) == 0)
			{
				if(string.Compare(p_strDbCol, "CREDITOR_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "CREDITOR_BANK_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "DEBTOR_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "DEBTOR_BANK_COUNTRY") == 0) return "ES"; 
			}
			else if (string.Compare("AEB34_1",p_strFmfFormat) == 0)
			{
				if(string.Compare(p_strDbCol, "CREDITOR_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "CREDITOR_BANK_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "DEBTOR_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "DEBTOR_BANK_COUNTRY") == 0) return "ES"; 
			}
			else if (string.Compare("AEB34_12",p_strFmfFormat) == 0)
			{
				if(string.Compare(p_strDbCol, "CREDITOR_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "CREDITOR_BANK_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "DEBTOR_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "DEBTOR_BANK_COUNTRY") == 0) return "ES"; 
			}
			else if (string.Compare("AEB67",p_strFmfFormat) == 0)
			{
				if(string.Compare(p_strDbCol, "CREDITOR_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "CREDITOR_BANK_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "DEBTOR_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "DEBTOR_BANK_COUNTRY") == 0) return "ES"; 
			}
			else if (string.Compare("AEB68",p_strFmfFormat) == 0)
			{
				if(string.Compare(p_strDbCol, "CREDITOR_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "CREDITOR_BANK_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "DEBTOR_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "DEBTOR_BANK_COUNTRY") == 0) return "ES"; 
			}
			else if (string.Compare("AEB100",p_strFmfFormat) == 0)
			{
				if(string.Compare(p_strDbCol, "CREDITOR_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "CREDITOR_BANK_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "DEBTOR_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "DEBTOR_BANK_COUNTRY") == 0) return "ES"; 
			}	
			else if (string.Compare("CBI_PC",p_strFmfFormat) == 0)
			{
				if(string.Compare(p_strDbCol, "CREDITOR_COUNTRY") == 0) return "IT"; 
				if(string.Compare(p_strDbCol, "CREDITOR_BANK_COUNTRY") == 0) return "IT"; 
				if(string.Compare(p_strDbCol, "DEBTOR_COUNTRY") == 0) return "IT"; 
				if(string.Compare(p_strDbCol, "DEBTOR_BANK_COUNTRY") == 0) return "IT"; 
			}
			else if (string.Compare("CBI_PE",p_strFmfFormat) == 0)
			{
				if(string.Compare(p_strDbCol, "CREDITOR_COUNTRY") == 0) return "IT"; 
				if(string.Compare(p_strDbCol, "CREDITOR_BANK_COUNTRY") == 0) return "IT"; 
				if(string.Compare(p_strDbCol, "DEBTOR_COUNTRY") == 0) return "IT"; 
				if(string.Compare(p_strDbCol, "DEBTOR_BANK_COUNTRY") == 0) return "IT"; 
			}
			else if (string.Compare("CIRI128",p_strFmfFormat) == 0)
			{
				if(string.Compare(p_strDbCol, "CREDITOR_COUNTRY") == 0) return "BE"; 
				if(string.Compare(p_strDbCol, "CREDITOR_BANK_COUNTRY") == 0) return "BE"; 
				if(string.Compare(p_strDbCol, "DEBTOR_COUNTRY") == 0) return "BE"; 
				if(string.Compare(p_strDbCol, "DEBTOR_BANK_COUNTRY") == 0) return "BE"; 
			}
			else if (string.Compare("CLIEOP3",p_strFmfFormat) == 0)
			{
				if(string.Compare(p_strDbCol, "CREDITOR_COUNTRY") == 0) return "NL"; 
				if(string.Compare(p_strDbCol, "CREDITOR_BANK_COUNTRY") == 0) return "NL"; 
				if(string.Compare(p_strDbCol, "DEBTOR_COUNTRY") == 0) return "NL"; 
				if(string.Compare(p_strDbCol, "DEBTOR_BANK_COUNTRY") == 0) return "NL"; 
			}
			else if (string.Compare("CONF_BAN",p_strFmfFormat) == 0)
			{
				if(string.Compare(p_strDbCol, "CREDITOR_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "CREDITOR_BANK_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "DEBTOR_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "DEBTOR_BANK_COUNTRY") == 0) return "ES"; 
			}
			else if (string.Compare("CONF_BBVA",p_strFmfFormat) == 0)
			{
				if(string.Compare(p_strDbCol, "CREDITOR_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "CREDITOR_BANK_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "DEBTOR_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "DEBTOR_BANK_COUNTRY") == 0) return "ES"; 
			}
			else if (string.Compare("CONF_BKT",p_strFmfFormat) == 0)
			{
				if(string.Compare(p_strDbCol, "CREDITOR_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "CREDITOR_BANK_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "DEBTOR_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "DEBTOR_BANK_COUNTRY") == 0) return "ES"; 
			}
			else if (string.Compare("CONF_CJM",p_strFmfFormat) == 0)
			{
				if(string.Compare(p_strDbCol, "CREDITOR_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "CREDITOR_BANK_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "DEBTOR_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "DEBTOR_BANK_COUNTRY") == 0) return "ES"; 
			}			
			else if (string.Compare("CONF_LCA",p_strFmfFormat) == 0)
			{
				if(string.Compare(p_strDbCol, "CREDITOR_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "CREDITOR_BANK_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "DEBTOR_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "DEBTOR_BANK_COUNTRY") == 0) return "ES"; 
			}
			else if (string.Compare("CONF_POP",p_strFmfFormat) == 0)
			{
				if(string.Compare(p_strDbCol, "CREDITOR_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "CREDITOR_BANK_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "DEBTOR_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "DEBTOR_BANK_COUNTRY") == 0) return "ES"; 
			}
			else if (string.Compare("CONF_SAN",p_strFmfFormat) == 0)
			{
				if(string.Compare(p_strDbCol, "CREDITOR_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "CREDITOR_BANK_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "DEBTOR_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "DEBTOR_BANK_COUNTRY") == 0) return "ES"; 
			}             
			else if (string.Compare("CONF_SBD",p_strFmfFormat) == 0)
			{
				if(string.Compare(p_strDbCol, "CREDITOR_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "CREDITOR_BANK_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "DEBTOR_COUNTRY") == 0) return "ES"; 
				if(string.Compare(p_strDbCol, "DEBTOR_BANK_COUNTRY") == 0) return "ES"; 
			}
			else if (string.Compare("DTA826",p_strFmfFormat) == 0)
			{
				if(string.Compare(p_strDbCol, "CREDITOR_COUNTRY") == 0) return "CH"; 
				if(string.Compare(p_strDbCol, "CREDITOR_BANK_COUNTRY") == 0) return "CH"; 
				if(string.Compare(p_strDbCol, "DEBTOR_COUNTRY") == 0) return "CH"; 
				if(string.Compare(p_strDbCol, "DEBTOR_BANK_COUNTRY") == 0) return "CH"; 
			}
			else if (string.Compare("DTA827",p_strFmfFormat) == 0)
			{
				if(string.Compare(p_strDbCol, "CREDITOR_COUNTRY") == 0) return "CH"; 
				if(string.Compare(p_strDbCol, "CREDITOR_BANK_COUNTRY") == 0) return "CH"; 
				if(string.Compare(p_strDbCol, "DEBTOR_COUNTRY") == 0) return "CH"; 
				if(string.Compare(p_strDbCol, "DEBTOR_BANK_COUNTRY") == 0) return "CH"; 
			}
			else if (string.Compare("DTA830",p_strFmfFormat) == 0)
			{
				if(string.Compare(p_strDbCol, "CREDITOR_COUNTRY") == 0) return "CH"; 
				if(string.Compare(p_strDbCol, "CREDITOR_BANK_COUNTRY") == 0) return "CH"; 
				if(string.Compare(p_strDbCol, "DEBTOR_COUNTRY") == 0) return "CH"; 
				if(string.Compare(p_strDbCol, "DEBTOR_BANK_COUNTRY") == 0) return "CH"; 
			}
			else if (string.Compare("DTA836",p_strFmfFormat) == 0)
			{
				if(string.Compare(p_strDbCol, "CREDITOR_COUNTRY") == 0) return "CH"; 
				if(string.Compare(p_strDbCol, "CREDITOR_BANK_COUNTRY") == 0) return "CH"; 
				if(string.Compare(p_strDbCol, "DEBTOR_COUNTRY") == 0) return "CH"; 
				if(string.Compare(p_strDbCol, "DEBTOR_BANK_COUNTRY") == 0) return "CH"; 
			}
			else if (string.Compare("DTAUS",p_strFmfFormat) == 0)
			{
				if(string.Compare(p_strDbCol, "CREDITOR_COUNTRY") == 0) return "DE"; 
				if(string.Compare(p_strDbCol, "CREDITOR_BANK_COUNTRY") == 0) return "DE"; 
				if(string.Compare(p_strDbCol, "DEBTOR_COUNTRY") == 0) return "DE"; 
				if(string.Compare(p_strDbCol, "DEBTOR_BANK_COUNTRY") == 0) return "DE"; 
			}
			else if (string.Compare("DTAZV",p_strFmfFormat) == 0)
			{
				if(string.Compare(p_strDbCol, "CREDITOR_COUNTRY") == 0) return "DE"; 
				if(string.Compare(p_strDbCol, "CREDITOR_BANK_COUNTRY") == 0) return "DE"; 
				if(string.Compare(p_strDbCol, "DEBTOR_COUNTRY") == 0) return "DE"; 
				if(string.Compare(p_strDbCol, "DEBTOR_BANK_COUNTRY") == 0) return "DE"; 
			}

			// A database column without a mapping, or whose file column is in neither header,
			// yields an empty string.
			if(hashDbColDispo.ContainsKey(p_strDbCol))
			{
				// CP columns take precedence over HP columns with the same name.
				if(hashLast.ContainsKey(hashDbColDispo[p_strDbCol]))
					strLine=arrLine[(int)hashLast[hashDbColDispo[p_strDbCol]]];
				else
				{
					if(hashHpFileColumns.ContainsKey(hashDbColDispo[p_strDbCol]))
					{
						strLine=l_arrValueHp[(int)hashHpFileColumns[hashDbColDispo[p_strDbCol]]];
					}
					else
					{
						if(Debug) Console.WriteLine("Column ["+hashDbColDispo[p_strDbCol]+"] in Prepa_Mapping was not in column name for CP file.");
					}
				}
			}
			// Non-blank values are unwrapped by dropping their first and last characters, so "ABC"
			// in quotes becomes ABC and a bare pair of quotes becomes empty; whitespace-only
			// values pass through unchanged.
			if(!string.IsNullOrWhiteSpace(strLine))
			{
				if(strLine == "\"\"")
					strLine="";
				else
					strLine = strLine.Substring(1, strLine.Length-2);
			}

			return strLine;
		}

		/// <summary>
		/// Sets bit index of the low eight bits of workType to Value. The number is split into a
		/// BitArray least significant bit first, the bit is replaced, and the array is rebuilt from
		/// the most significant end. So 10 (00001010) with index 1 and false becomes 8 (00001000).
		/// Bits above the eighth are dropped, so 256 comes back as 0, and index must lie from 0 to
		/// 7.
		/// </summary>
		void m_UpdateWorkType(ref int workType, int index, bool Value)
		{ 
			BitArray ar = new BitArray(8);

			for(int i=0;i<8;i++)
			{
				ar[i]=(workType%2) == 0 ? false : true;
				workType/=2;
			}
			ar[index] = Value;

			workType = 0;
			for(int i=0;i<8;i++)
			{
				workType = 2*workType;
				workType += ar[7-i] ? 1 : 0;
			}
		}
		#endregion
		/// <summary>
		/// Base path for engine outputs: the temp folder followed by file, so id ABC yields
		/// &lt;temp&gt;fileABC plus its extensions.
		/// </summary>
		string m_FileLocation
		{
			get
			{
				return Path.GetTempPath()+"file";
			}
		}
		/// <summary>
		/// Runs the two constructor-loaded templates for one account with $CPTELOCAL$ replaced,
		/// reading BIC from the first and KEY from the second. Each result is trimmed, and an
		/// empty, null or missing value throws. The BIC check comes first, so no owner query runs
		/// when it fails.
		/// </summary>
		private void m_GetAcctownerAndBicBank(ref string p_strAcctOwner, ref string p_strBkBic, string p_strLocalAcct, ref ADODB.Command p_oCmd)
		{
			StringBuilder l_oSb=new StringBuilder(256);
			ADODB.Recordset l_oRs=null;
			object recordsAffected = Type.Missing;
			p_strAcctOwner = "";
			p_strBkBic = "";
			// The account is pasted into SQL text, so its single quotes are doubled.
			string l_strSafeAcct = (p_strLocalAcct ?? "").Replace("'", "''");

			l_oSb.Append(m_strBicBank.Replace("$CPTELOCAL$", l_strSafeAcct));
			p_oCmd.CommandText=l_oSb.ToString();
			l_oRs = (ADODB.Recordset)p_oCmd.Execute(out recordsAffected, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified);
			// The builder is cleared so the owner query starts from an empty buffer.
			l_oSb.Clear();
			if (!l_oRs.EOF)
			{
				p_strBkBic = !System.DBNull.Value.Equals(l_oRs["BIC"]) ? ((string)l_oRs["BIC"]).Trim() : "";
			}
			l_oRs.Close();
			l_oRs=null;
			if(string.IsNullOrEmpty(p_strBkBic))
				throw new Exception(string.Format("Bic bank was empty or you do not have rights access to the account [{0}] ", p_strLocalAcct));

			l_oSb.Append(m_strAcctOwner.Replace("$CPTELOCAL$", l_strSafeAcct));
			p_oCmd.CommandText=l_oSb.ToString();
			l_oRs = (ADODB.Recordset)p_oCmd.Execute(out recordsAffected, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified);
			l_oSb.Clear();
			if (!l_oRs.EOF)
			{
				p_strAcctOwner = !System.DBNull.Value.Equals(l_oRs["KEY"]) ? ((string)l_oRs["KEY"]).Trim() : "";
			}
			l_oRs.Close();
			l_oRs=null;
			if(string.IsNullOrEmpty(p_strAcctOwner))
				throw new Exception(string.Format("Account owner was empty for [{0}] ", p_strLocalAcct));
		}

		/// <summary>
		/// Looks up the account and currency, joined by a pipe, in the RIB_BIC_OWNER_AVBAL
		/// transcoding table, whose OUTPUT holds BIC and owner joined by a pipe. An OUTPUT of
		/// BICCODE|OWNER gives BIC BICCODE and owner OWNER, and without a pipe only the BIC is set.
		/// No row leaves both empty, and the caller decides whether that is an error.
		/// </summary>
		private void m_GetBicAndAcctOwnerFromTranco(ref string p_strAcctOwner, ref string p_strBkBic, string p_strLocalAcct, string p_strAcctCurr, ref ADODB.Command p_oCmd)
		{
			ADODB.Recordset l_oRs=null;
			object recordsAffected = Type.Missing;
			p_strAcctOwner = "";
			p_strBkBic = "";

			// The input value is concatenated into the statement, so single quotes in account or
			// currency are doubled.
			p_oCmd.CommandText="SELECT OUTPUT from XC_TRANSCO WHERE ID_TABLE = (SELECT ID_TABLE FROM XC_TABLES WHERE NOM = 'RIB_BIC_OWNER_AVBAL') AND INPUT = '" + (p_strLocalAcct + "|" + p_strAcctCurr).Replace("'", "''") + "'";
			l_oRs = (ADODB.Recordset)p_oCmd.Execute(out recordsAffected, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified);
			if (!l_oRs.EOF)
			{
				string[] sBicOwner = (!System.DBNull.Value.Equals(l_oRs["OUTPUT"]) ? ((string)l_oRs["OUTPUT"]).Trim() : "").Split('|');
				p_strBkBic = sBicOwner[0];
				if(sBicOwner.Length>1)
					p_strAcctOwner = sBicOwner[1];
			}
			l_oRs.Close();
			l_oRs=null;
		}

		/// <summary>
		/// Resolves owner and BIC for a local account, then makes sure three referential rows
		/// exist. These are an owner party of type 2, a bank party of type 1 keyed by the
		/// eight-character BIC, and an agency keyed by the eleven-character BIC. Existing rows are
		/// left as they are, because the UPDATE marker only skips the insert. Every statement runs
		/// on the caller's command, and so inside the caller's transaction.
		/// </summary>
		private void m_ManageReferential(ref string p_strAcctOwner, ref string p_strBkBic, string p_strLocalAcct, string p_strAcctCurr, ref ADODB.Command p_oCmd)
		{
			StringBuilder l_oSb=new StringBuilder(256);
			ADODB.Recordset l_oRs=null;
			object recordsAffected = Type.Missing;
			string l_strSql = "";

			// Templates are used only when both are non-empty; otherwise the transcoding table
			// supplies the values, and empty results throw here.
			if(!string.IsNullOrEmpty(m_strAcctOwner) && !string.IsNullOrEmpty(m_strBicBank))
				m_GetAcctownerAndBicBank(ref p_strAcctOwner, ref p_strBkBic, p_strLocalAcct, ref p_oCmd);
			else
			{
				m_GetBicAndAcctOwnerFromTranco(ref p_strAcctOwner, ref p_strBkBic, p_strLocalAcct, p_strAcctCurr, ref p_oCmd);
				if(string.IsNullOrEmpty(p_strBkBic))
					throw new Exception(string.Format("Bic bank was empty or transco not found for [{0}] ", p_strLocalAcct));
				if(string.IsNullOrEmpty(p_strAcctOwner))
					throw new Exception(string.Format("Account owner was empty or transco not found for [{0}] ", p_strLocalAcct));
			}

			l_oSb.Append("SELECT COUNT(*) AS CNT FROM DTSPAYPARTIES WHERE VPNAME = ? AND TYPE_PARTENAIRE = 2");
			p_oCmd.CommandText=l_oSb.ToString();
			p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_strAcctOwner));
			l_oRs = (ADODB.Recordset)p_oCmd.Execute(out recordsAffected, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified);
			l_oSb.Clear();
			p_oCmd.Parameters.Delete("VPNAME");
			// A count above zero sets the marker that suppresses the insert below.
			if ((int)l_oRs["CNT"] > 0)
				l_strSql="UPDATE";
			l_oRs.Close();
			l_oRs=null;

			if(string.IsNullOrEmpty(l_strSql))
			{
				l_oSb.Append("INSERT INTO DTSPAYPARTIES(VPNAME,NOM,TYPE_PARTENAIRE,AS_TRANSITION,IS_CP,ACTIONUSER,NONRESIDENT,TYPE_AUTRE_IDENT,EMET_INTERCHANGE) VALUES (?,?,2,0,0,'$SYSTEM$',0,0,0)");
				p_oCmd.CommandText=l_oSb.ToString();
				p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_strAcctOwner));
				p_oCmd.Parameters.Append(p_oCmd.CreateParameter("NOM", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_strAcctOwner));
				p_oCmd.Execute(out recordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
				l_oSb.Remove(0,l_oSb.Length);
				p_oCmd.Parameters.Delete("VPNAME");
				p_oCmd.Parameters.Delete("NOM");
			}

			l_strSql="";
			// The bank party uses the first eight characters, so ABCDEFGHXXX gives ABCDEFGH.
			string bankShortBic=p_strBkBic.Length > 8 ? p_strBkBic.Substring(0, 8) : p_strBkBic;
			l_oSb.Append("SELECT COUNT(*) AS CNT FROM DTSPAYPARTIES WHERE VPNAME = ? AND TYPE_PARTENAIRE = 1");
			p_oCmd.CommandText=l_oSb.ToString();
			p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, bankShortBic));
			l_oRs = (ADODB.Recordset)p_oCmd.Execute(out recordsAffected, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified);
			l_oSb.Clear();
			p_oCmd.Parameters.Delete("VPNAME");
			if ((int)l_oRs["CNT"] > 0)
				l_strSql="UPDATE";
			l_oRs.Close();
			l_oRs=null;

			if(string.IsNullOrEmpty(l_strSql))
			{
				l_oSb.Append("INSERT INTO DTSPAYPARTIES(VPNAME,IDBIC,TYPE_PARTENAIRE,AS_TRANSITION,IS_CP,ACTIONUSER,NONRESIDENT,TYPE_AUTRE_IDENT,EMET_INTERCHANGE) VALUES (?,?,1,0,0,'$SYSTEM$',0,0,0)");
				p_oCmd.CommandText=l_oSb.ToString();
				p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, bankShortBic));
				p_oCmd.Parameters.Append(p_oCmd.CreateParameter("IDBIC", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 11, bankShortBic));
				p_oCmd.Execute(out recordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
				l_oSb.Remove(0,l_oSb.Length);
				p_oCmd.Parameters.Delete("VPNAME");
				p_oCmd.Parameters.Delete("IDBIC");
			}

			l_strSql="";
			// The agency code is the eleven-character form, the same CODEAGENCE the caller writes
			// to DTSPAYCPTE.
			string l_strBkBic = p_strBkBic.Length > 8 ? p_strBkBic : p_strBkBic+"XXX";
			l_oSb.Append("SELECT COUNT(*) AS CNT FROM DTSPAYAGENCE WHERE CODEAGENCE = ?");
			p_oCmd.CommandText=l_oSb.ToString();
			p_oCmd.Parameters.Append(p_oCmd.CreateParameter("CODEAGENCE", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 20, l_strBkBic));
			l_oRs = (ADODB.Recordset)p_oCmd.Execute(out recordsAffected, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified);
			l_oSb.Clear();
			p_oCmd.Parameters.Delete("CODEAGENCE");
			if ((int)l_oRs["CNT"] > 0)
				l_strSql="UPDATE";
			l_oRs.Close();
			l_oRs=null;

			if(string.IsNullOrEmpty(l_strSql))
			{
				l_oSb.Append(" INSERT INTO DTSPAYAGENCE (CODEAGENCE,LIBBANK,VPNAME_ORIGIN,VISIBILITY,IDBIC,CODEPAYS) VALUES (?,?,?,1,?,?)");
				p_oCmd.CommandText=l_oSb.ToString();
				p_oCmd.Parameters.Append(p_oCmd.CreateParameter("CODEAGENCE", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 20, l_strBkBic));
				p_oCmd.Parameters.Append(p_oCmd.CreateParameter("LIBBANK", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, bankShortBic));
				// Product must be set beforehand; it is recorded as the agency's origin.
				p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME_ORIGIN", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, Product));
				p_oCmd.Parameters.Append(p_oCmd.CreateParameter("IDBIC", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 14, l_strBkBic));
				// CODEPAYS takes the fifth and sixth characters of the BIC, its country part, so
				// ABCDFRPP gives FR; a BIC shorter than six characters gets an empty country.
				p_oCmd.Parameters.Append(p_oCmd.CreateParameter("CODEPAYS", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 3, p_strBkBic.Length >= 6 ? p_strBkBic.Substring(4,2): ""));
				p_oCmd.Execute(out recordsAffected, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
				l_oSb.Remove(0,l_oSb.Length);
				p_oCmd.Parameters.Delete("CODEAGENCE");
				p_oCmd.Parameters.Delete("LIBBANK");
				p_oCmd.Parameters.Delete("VPNAME_ORIGIN");
				p_oCmd.Parameters.Delete("IDBIC");
				p_oCmd.Parameters.Delete("CODEPAYS");
			}
		}
	}
}

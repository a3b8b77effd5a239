/*
 * Builds SQL text for ADO commands, runs XSLT transforms, reads RSA key material from the current
 * user's certificate store, and creates output files for the TOOLS class. Values are concatenated
 * into SQL strings: quoted text goes through m_EscapeSql, numbers through m_SqlNumber and table
 * names through m_SqlName, and the last two throw ArgumentException on input they reject. Methods
 * that take a Command by ref run on the caller's connection, while those that take a DSN open and
 * close their own. The RSA object m_oRsa and the key string m_strKeyInfo are filled on first use
 * and reused by later calls on the same instance. Compiled stylesheets are kept in m_xslCompil,
 * keyed by file path.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Xml;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Collections;
using System.Text;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using ADODB;

namespace DORTAREN
{
	public partial class TOOLS
	{
		/// <summary>
		/// Doubles every apostrophe so the value can sit between single quotes in SQL text, so
		/// l'est becomes l''est. Null is returned as null, which StringBuilder.Append then adds as
		/// nothing.
		/// </summary>
		private static string m_EscapeSql(string p_strVal)
		{
			return p_strVal == null ? null : p_strVal.Replace("'", "''");
		}

		/// <summary>
		/// Accepts a leading sign, one decimal point and surrounding whitespace, using the
		/// invariant culture. " -12.5 " passes, while "1,5", "1e3" and "1 000" throw. The string
		/// passed in is returned unchanged, whitespace included, not the parsed decimal.
		/// </summary>
		private static string m_SqlNumber(string p_strVal)
		{
			decimal l_dec;
			if (p_strVal == null || !decimal.TryParse(p_strVal, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite, System.Globalization.NumberFormatInfo.InvariantInfo, out l_dec))
			{
				throw new ArgumentException("Invalid numeric value : " + p_strVal);
			}
			return p_strVal;
		}

		/// <summary>
		/// Allows only letters, digits, '_' and '.', so "dbo.TABLE_1" passes and "T;X" throws. Null
		/// or empty input also throws.
		/// </summary>
		private static string m_SqlName(string p_strVal)
		{
			if (string.IsNullOrEmpty(p_strVal))
			{
				throw new ArgumentException("Invalid name : " + p_strVal);
			}
			foreach (char l_c in p_strVal)
			{
				if (!(char.IsLetterOrDigit(l_c) || l_c == '_' || l_c == '.'))
				{
					throw new ArgumentException("Invalid name : " + p_strVal);
				}
			}
			return p_strVal;
		}

		/// <summary>
		/// Reads column p_i of a 2-D array whose first index is the field (12..20). Fields 12 and
		/// 15 are country codes turned into names. Only the label is wrapped in CDATA, so other
		/// fields read from the array are escaped; the country names are appended as returned.
		/// </summary>
		public string GetXmlBenefInfo(ref System.Array p_arrResult, int p_i)
		{
			StringBuilder l_strbErrXml = new StringBuilder("", 512);
			l_strbErrXml.Append("<benef_country>");
			l_strbErrXml.Append(GetCountryNameFromCountryCode(p_arrResult.GetValue(12, p_i).ToString()));
			l_strbErrXml.Append("</benef_country>");
			l_strbErrXml.Append("<benef_town>");
			// SecurityElement.Escape replaces &, <, >, " and ' with XML entities so the cell text
			// cannot break the surrounding tags.
			l_strbErrXml.Append(System.Security.SecurityElement.Escape(p_arrResult.GetValue(13, p_i).ToString()));
			l_strbErrXml.Append("</benef_town>");
			l_strbErrXml.Append("<benef_bank_name>");
			l_strbErrXml.Append(System.Security.SecurityElement.Escape(p_arrResult.GetValue(14, p_i).ToString()));
			l_strbErrXml.Append("</benef_bank_name>");
			l_strbErrXml.Append("<benef_bank_country>");
			l_strbErrXml.Append(GetCountryNameFromCountryCode(p_arrResult.GetValue(15, p_i).ToString()));
			l_strbErrXml.Append("</benef_bank_country>");
			l_strbErrXml.Append("<benef_bank_town>");
			l_strbErrXml.Append(System.Security.SecurityElement.Escape(p_arrResult.GetValue(16, p_i).ToString()));
			l_strbErrXml.Append("</benef_bank_town>");
			l_strbErrXml.Append("<benef_bic_code>");
			l_strbErrXml.Append(System.Security.SecurityElement.Escape(p_arrResult.GetValue(17, p_i).ToString()));
			l_strbErrXml.Append("</benef_bic_code>");
			l_strbErrXml.Append("<benef_rib_type>");
			l_strbErrXml.Append(System.Security.SecurityElement.Escape(p_arrResult.GetValue(18, p_i).ToString()));
			l_strbErrXml.Append("</benef_rib_type>");

			l_strbErrXml.Append("<benef_label>");
			l_strbErrXml.Append("<![CDATA[");
			l_strbErrXml.Append(p_arrResult.GetValue(19, p_i).ToString());
			l_strbErrXml.Append("]]>");
			l_strbErrXml.Append("</benef_label>");

			l_strbErrXml.Append("<benef_rib>");
			l_strbErrXml.Append(System.Security.SecurityElement.Escape(p_arrResult.GetValue(20, p_i).ToString()));
			l_strbErrXml.Append("</benef_rib>");

			return l_strbErrXml.ToString();

		}
		/// <summary>
		/// Inserts one status row into p_strTableStatus, using the caller's command. Each optional
		/// argument left null or empty is written as SQL null. The id and status must parse as
		/// numbers; otherwise m_SqlNumber throws before anything is executed.
		/// </summary>
		public void UpdateTableStatus(ref Command p_oCmd, string p_strIdTrs, string p_strStatus, string p_strUserName, string p_strFullUserName, string p_strAccount = "", string p_strAmount = "", string p_strDevise = "", string p_strOpdate = "", string p_strMotif = "", string p_strTableStatus = "DTSPAYSTATUS_VIR", string p_strIdCause = "")
		{
			StringBuilder l_strbErrXml = new StringBuilder("", 1024);

			//iTransaction status
			l_strbErrXml.Append("insert into ");
			// The table name cannot be quoted, so it is limited to name characters instead.
			l_strbErrXml.Append(m_SqlName(p_strTableStatus));
			l_strbErrXml.Append(" (IDTRSVIR,STATUS,STATUS_DATE,STATUS_VUNAME,STATUS_FULLVUNAME,ACCT_FROM,AMOUNT,CURRENCY_AMOUNT,OP_DATE,IDCAUSE,CAUSE) values (");
			l_strbErrXml.Append(m_SqlNumber(p_strIdTrs));
			l_strbErrXml.Append(",");
			l_strbErrXml.Append(m_SqlNumber(p_strStatus));
			// {fn now()} is an ODBC escape, so the timestamp comes from the database side rather
			// than this machine's clock.
			l_strbErrXml.Append(",{fn now()},'");
			l_strbErrXml.Append(m_EscapeSql(p_strUserName));
			l_strbErrXml.Append("','");
			l_strbErrXml.Append(p_strFullUserName.Replace("'", "''"));
			l_strbErrXml.Append("'");

			if (string.IsNullOrEmpty(p_strAccount))
			{
				l_strbErrXml.Append(",null");
			}
			else
			{
				l_strbErrXml.Append(",'");
				l_strbErrXml.Append(m_EscapeSql(p_strAccount));
				l_strbErrXml.Append("'");
			}

			if (string.IsNullOrEmpty(p_strAmount))
			{
				l_strbErrXml.Append(",null");
			}
			else
			{
				l_strbErrXml.Append(",");
				l_strbErrXml.Append(m_SqlNumber(p_strAmount));
			}

			if (string.IsNullOrEmpty(p_strDevise))
			{
				l_strbErrXml.Append(",null");
			}
			else
			{
				l_strbErrXml.Append(",'");
				l_strbErrXml.Append(m_EscapeSql(p_strDevise));
				l_strbErrXml.Append("'");
			}

			if (string.IsNullOrEmpty(p_strOpdate))
			{
				l_strbErrXml.Append(",null");
			}
			else
			{
				l_strbErrXml.Append(",");
				// The date is parsed with '/' as separator and the thread locale. It is then
				// written as an ODBC timestamp literal of the form {ts 'yyyy-MM-dd 00:00:00'}, so
				// any time of day is dropped.
				l_strbErrXml.Append(CStrToDate(p_strOpdate, GetThreadLocale(), '/').ToString("{\\t\\s \\\'yyyy-MM-dd 00:00:00\\\'}", System.Globalization.DateTimeFormatInfo.InvariantInfo));
			}

			// IDCAUSE is appended before CAUSE (p_strMotif) to match the column list. The closing
			// parenthesis comes with the last value, so this order must be kept.
			if (string.IsNullOrEmpty(p_strIdCause))
			{
				l_strbErrXml.Append(",null");
			}
			else
			{
				l_strbErrXml.Append(",");
				l_strbErrXml.Append(m_SqlNumber(p_strIdCause));
			}
			if (string.IsNullOrEmpty(p_strMotif))
			{
				l_strbErrXml.Append(",null)");
			}
			else
			{
				l_strbErrXml.Append(",'");
				l_strbErrXml.Append(p_strMotif.Replace("'", "''"));
				l_strbErrXml.Append("')");
			}

			p_oCmd.CommandText = l_strbErrXml.ToString();
			var _with1 = p_oCmd;
			{
				object argRecordsAffected = RuntimeHelpers.GetObjectValue(Missing.Value);
				object argParameters = RuntimeHelpers.GetObjectValue(Missing.Value);
				// adExecuteNoRecords tells ADO that the INSERT returns no rowset, so no recordset
				// is built.
				_with1.Execute(out argRecordsAffected, ref argParameters, Convert.ToInt32(ADODB.ExecuteOptionEnum.adExecuteNoRecords));
				l_strbErrXml = null;
			}

		}
		/// <summary>
		/// Returns a WHERE fragment for table alias p_strTab. For transfer type "7" with p_iCpType
		/// 1, tab "T" and entity "E", the result is T.VPNAME='E' AND T.RESCP = 1. Any other
		/// counterparty type filters on the counterparty name with RESCP = 0 and restricts IDCAT to
		/// categories granted to the entity in ORDERPAYACCESS. Every other transfer type filters on
		/// VPNAME alone.
		/// </summary>
		public string GetCatTransPayClauseForOp(string p_strVirType, string p_strTab, short p_iCpType, string p_strCPEntityName, string p_strEntityName)
		{
			StringBuilder l_strbErrXml = new StringBuilder("", 256);
			p_strTab = m_SqlName(p_strTab);
			if (string.Compare(p_strVirType, "7") == 0)
			{
				if (p_iCpType == 1)
				{
					l_strbErrXml.Append(p_strTab);
					l_strbErrXml.Append(".VPNAME='");
					l_strbErrXml.Append(m_EscapeSql(p_strEntityName));
					l_strbErrXml.Append("' AND ");
					l_strbErrXml.Append(p_strTab);
					l_strbErrXml.Append(".RESCP = 1");
				}
				else
				{
					l_strbErrXml.Append(p_strTab);
					l_strbErrXml.Append(".VPNAME='");
					l_strbErrXml.Append(m_EscapeSql(p_strCPEntityName));
					l_strbErrXml.Append("' AND ");
					l_strbErrXml.Append(p_strTab);
					l_strbErrXml.Append(".RESCP = 0 AND ");
					l_strbErrXml.Append(p_strTab);
					l_strbErrXml.Append(".IDCAT IN (select IDCAT from ORDERPAYACCESS where VPNAME='");
					l_strbErrXml.Append(m_EscapeSql(p_strEntityName));
					l_strbErrXml.Append("')");
				}
			}
			else
			{
				l_strbErrXml.Append(p_strTab);
				l_strbErrXml.Append(".VPNAME='");
				l_strbErrXml.Append(m_EscapeSql(p_strEntityName));
				l_strbErrXml.Append("'");
			}

			return l_strbErrXml.ToString();
		}
		/// <summary>
		/// Opens its own client-side connection on p_strDsn and reads IS_CP and NAME_CP for the
		/// entity into the two ref arguments. When there is no row, the type is 0 and the name is
		/// empty. A NULL NAME_CP also becomes an empty string, and any other name is trimmed.
		/// </summary>
		public void GetCpTypeCpName(ref short p_iCpType, ref string p_strCpName, string p_strDsn, string p_strEntityName)
		{
			Connection l_oConn = new ADODB.Connection();
			ADODB._Command l_oCmd = new ADODB.Command();
			ADODB.Recordset l_oRs = null;
			StringBuilder l_strbErrXml = new StringBuilder("", 256);

			l_oConn.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
			l_oConn.Open(p_strDsn);
			// When the provider's DBMS Name starts with "M", the connection switches to
			// read-uncommitted isolation before the query runs.
			if (string.Compare(l_oConn.Properties["DBMS Name"].Value.ToString().Substring(0, 1), "M") == 0)
			{
				l_oConn.IsolationLevel = IsolationLevelEnum.adXactReadUncommitted;
			}
			l_oCmd.ActiveConnection = l_oConn;

			l_strbErrXml.Append("SELECT IS_CP,NAME_CP FROM ENTITE WHERE VPNAME='");
			l_strbErrXml.Append(m_EscapeSql(p_strEntityName));
			l_strbErrXml.Append("'");

			l_oCmd.CommandText = l_strbErrXml.ToString();
			object argRecordsAffected = RuntimeHelpers.GetObjectValue(Missing.Value);
			object argParameters = RuntimeHelpers.GetObjectValue(Missing.Value);
			// An option of -1 leaves the command type unspecified, so ADO works it out from the
			// text.
			l_oRs = l_oCmd.Execute(out argRecordsAffected, ref argParameters, -1);
			if (!l_oRs.EOF)
			{
				p_iCpType = Conversions.ToShort(l_oRs.Fields["IS_CP"].Value);
				if ((object)l_oRs.Fields["NAME_CP"].Value == DBNull.Value)
				{
					p_strCpName = "";
				}
				else
				{
					p_strCpName = Conversions.ToString(l_oRs.Fields["NAME_CP"].Value).Trim();
				}
			}
			else
			{
				p_iCpType = 0;
				p_strCpName = "";
			}

			l_oRs = null;
			l_oConn.Close();
			l_oConn = null;
		}
		/// <summary>
		/// Decodes base64 and writes each byte as two lowercase hex digits. The usual RSA exponent
		/// "AQAB" decodes to 01 00 01 and gives "010001".
		/// </summary>
		private string m_ConvertBase64ToHex(string p_strBase64Val)
		{
			byte[] l_arbyt = System.Convert.FromBase64String(p_strBase64Val);
			StringBuilder l_strbByte = new StringBuilder("", 1024);
			string l_strVal;
			int l_i;
			int loopTo = Information.UBound(l_arbyt);
			for (l_i = 0; l_i <= loopTo; l_i++)
			{
				l_strVal = System.Convert.ToString(l_arbyt[l_i], 16);
				// Convert.ToString(byte, 16) drops leading zeros, so 0x0A would come out as "a".
				// Padding keeps every byte two characters wide.
				if (l_strVal.Length == 1)
				{
					l_strbByte.Append("0");
				}
				l_strbByte.Append(l_strVal);
			}
			return l_strbByte.ToString();
		}

		//xconvert string to array of byte
		private byte[] m_ConvertStrToArrayByte(string p_strVal)
		{
			int l_i;
			int l_j;
			char[] l_arrChr = p_strVal.ToCharArray();

			byte[] l_arrByt = new byte[l_arrChr.Length / 2];
			l_j = 0;
			int loopTo = l_arrChr.Length - 2;
			// Reads the text two characters at a time as hex, so "0aff" gives { 0x0A, 0xFF }. The
			// array holds Length / 2 bytes, so an odd trailing character is ignored, and an empty
			// string gives an empty array.
			for (l_i = 0; l_i <= loopTo; l_i += 2)
			{
				l_arrByt[l_j] = System.Convert.ToByte(Conversions.ToString(l_arrChr[l_i]) + Conversions.ToString(l_arrChr[l_i + 1]), 16);
				l_j += 1;
			}
			return l_arrByt;

		}

		//xretrieve a certificate from the certificate store of the current user
		private X509Certificate2 m_GetCert(string p_strCn)
		{
			// Compares the full Subject string, not just CN, case-insensitively. If nothing
			// matches, or the store is empty, null is returned.
			var l_oMyStore = new X509Store(StoreName.My, StoreLocation.CurrentUser);
			X509Certificate2Collection l_oCertColl;
			X509Certificate2 l_oCert = null;
			l_oMyStore.Open(OpenFlags.ReadOnly);
			l_oCertColl = l_oMyStore.Certificates;
			int loopTo = l_oCertColl.Count - 1;
			int l_i;
			for (l_i = 0; l_i <= loopTo; l_i++)
			{
				// break keeps the first match in store order when several certificates have the
				// same subject.
				if (string.Compare(l_oCertColl[l_i].Subject.Trim().ToUpper(), p_strCn.Trim().ToUpper()) == 0)
				{
					l_oCert = l_oCertColl[l_i];
					break;
				}
			}
			return l_oCert;
		}
		/// <summary>
		/// Returns the public key as "modulusHex:exponentHex:keySizeInBits", for example
		/// "c3…:010001:2048". The string is built once and stored in m_strKeyInfo; later calls
		/// return it whatever p_strCn they pass. If ToXmlString gives an empty string, an empty
		/// string is stored and returned.
		/// </summary>
		public string GetPublicKeyInfos(string p_strCn)
		{
			if (m_strKeyInfo is null)
			{
				string l_strKeyInfo;
				string l_strModulus;
				string l_strExponent;
				XmlDocument l_oXmlDoc = new XmlDocument();
				X509Certificate2 l_oCert = null;
				var l_strbByte = new StringBuilder("", 1024);

				// m_oRsa is shared with GetRSADecrypt, so whichever method runs first loads the
				// certificate's private key for both.
				if (m_oRsa is null)
				{
					l_oCert = m_GetCert(p_strCn);
					if (l_oCert != null)
						m_oRsa = (RSACryptoServiceProvider)l_oCert.PrivateKey;
				}

				// Passing false exports only the public parameters, Modulus and Exponent, without
				// the private ones.
				l_strKeyInfo = m_oRsa.ToXmlString(false);
				if (!string.IsNullOrEmpty(l_strKeyInfo))
				{
					l_oXmlDoc.LoadXml(l_strKeyInfo);
					l_strModulus = l_oXmlDoc.SelectSingleNode("/RSAKeyValue/Modulus").InnerText;
					l_strExponent = l_oXmlDoc.SelectSingleNode("/RSAKeyValue/Exponent").InnerText;

					//convert modulus and exponent from base64 to 16 base format
					l_strbByte.Append(m_ConvertBase64ToHex(l_strModulus));
					l_strbByte.Append(":");
					l_strbByte.Append(m_ConvertBase64ToHex(l_strExponent));
					l_strbByte.Append(":");
					l_strbByte.Append(m_oRsa.KeySize);

				}

				m_strKeyInfo = l_strbByte.ToString();

				l_oCert = null;
				l_oXmlDoc = null;
				l_strbByte = null;
			}

			return m_strKeyInfo;
		}

		/// <summary>
		/// Expects the ciphertext as a hex string, as read by m_ConvertStrToArrayByte, and decrypts
		/// it with the private key held in m_oRsa.
		/// </summary>
		public string GetRSADecrypt(string p_strDataToDecrypt, string p_strCn)
		{
			X509Certificate2 l_oCert = null;
			byte[] l_arrData;
			var l_strbByte = new StringBuilder("", 1024);

			if (m_oRsa is null)
			{
				l_oCert = m_GetCert(p_strCn);
				if (l_oCert != null)
					m_oRsa = (RSACryptoServiceProvider)l_oCert.PrivateKey;
			}

			l_arrData = m_ConvertStrToArrayByte(p_strDataToDecrypt);
			// false selects PKCS#1 v1.5 padding instead of OAEP. The data must have been encrypted
			// the same way, with the public key from GetPublicKeyInfos.
			l_arrData = m_oRsa.Decrypt(l_arrData, false);

			int loopTo = l_arrData.Length - 1;
			int l_i;
			for (l_i = 0; l_i <= loopTo; l_i++)
				l_strbByte.Append(System.Convert.ToChar(l_arrData[l_i]));
			return l_strbByte.ToString();
		}

		public void WriteEventLog(string p_strSource, string p_strMess, int p_iType = 2)
		{
			//xp_strSource: source of the error
			//xp_strMess: description of the error
			//xp_i_Type: message type
			//x          0 : Information
			//x          1 : Warnning
			//x          2 : Error


			EventLog l_oEventLog = new EventLog();

			l_oEventLog.Source = p_strSource;
			// Only 0 and 1 are checked, so 2 and every other value, negative ones included, are
			// logged as Error.
			if (p_iType == 0)
			{
				l_oEventLog.WriteEntry(p_strMess, EventLogEntryType.Information);
			}
			else if (p_iType == 1)
			{
				l_oEventLog.WriteEntry(p_strMess, EventLogEntryType.Warning);
			}
			else
			{
				l_oEventLog.WriteEntry(p_strMess, EventLogEntryType.Error);
			}
			l_oEventLog.Dispose();
			l_oEventLog = null;

		}
		private void RaiseException(string p_strErrDesc)
		{
			throw new Exception(p_strErrDesc);
		}
		/// <summary>
		/// Returns the UTF-8 bytes of str compressed in gzip format.
		/// </summary>
		public byte[] Zip(string str)
		{
			byte[] zippedBuffer = null;
			var bytes = System.Text.Encoding.UTF8.GetBytes(str);

			using (MemoryStream mem = new MemoryStream(bytes))
			{
				using (System.IO.MemoryStream newstr = new System.IO.MemoryStream())
				{
					using (var gZipStream = new System.IO.Compression.GZipStream(newstr, System.IO.Compression.CompressionMode.Compress))
					{
						mem.CopyTo(gZipStream);
					}

					// The array is read only after the GZipStream has been disposed, because
					// disposing it writes the last compressed block and the gzip footer into
					// newstr.
					zippedBuffer = newstr.ToArray();
				}
			}

			return zippedBuffer;
		}

		//xp_strDirectory : directory where to create temp file
		//xp_strPrefix : file name prefix
		//xp_strExt : file extension
		//xreturn file full name
		public string Get_TempFileName(string p_strDirectory, string p_strPrefix, string p_strExt)
		{
			Guid l_guid = new Guid();
			string l_strFile;
			FileStream l_oFS = null;
			l_guid = System.Guid.NewGuid();

			// The file name is the directory, prefix, a new GUID and the extension, so "C:\tmp",
			// "EXP", "xml" gives C:\tmp\EXP_<36-character guid>.xml.
			l_strFile = p_strDirectory + "\\" + p_strPrefix + "_" + l_guid.ToString() + "." + p_strExt;

			l_guid = default;

			if (System.IO.File.Exists(l_strFile))
			{
				RaiseException(l_strFile + " : ALREADY EXIST.");
			}
			else
			{
				//xpreamble utf-8
				byte[] l_arrByt = new System.Text.UTF8Encoding(true).GetPreamble();

				// The new file holds only the three-byte UTF-8 preamble EF BB BF, so text written
				// to it later is read as UTF-8.
				l_oFS = System.IO.File.Create(l_strFile);
				if (l_oFS != null)
				{
					l_oFS.Write(l_arrByt, 0, l_arrByt.Length);
					l_oFS.Close();
					l_oFS.Dispose();
				}
				l_oFS = null;
			}

			return l_strFile;
		}

		public string GetFinalFileName_From_IntermediaryFileName(string p_strIntermediaryFileName, string p_strDSNFI)
		{
			//x p_strIntermediaryFileName = intermediary file path, finish with 3 characters extension

			string l_strFinalFile;
			FileStream l_oFS = null;

			// Replaces the last three characters with "fin", so "D:\out\EXP_ABC_1.tmp" becomes
			// "D:\out\EXP_ABC_1.fin". A path shorter than three characters makes Substring throw.
			l_strFinalFile = p_strIntermediaryFileName.Substring(0, p_strIntermediaryFileName.Length - 3) + "fin";

			// Without a DSN, the method only checks that the final file does not exist yet, and
			// creates nothing.
			if (string.IsNullOrEmpty(p_strDSNFI))
			{
				if (System.IO.File.Exists(l_strFinalFile))
				{
					RaiseException(l_strFinalFile + " : ALREADY EXIST.");
				}
			}
			else
			{
				string[] l_arrFic;
				// The whole path is split on '_' and the second piece is used as VXNAME.
				// "D:\out\EXP_ABC_1.tmp" gives "ABC". An underscore in a directory name would
				// shift this piece. When the path has no underscore, nothing is queried or
				// created.
				l_arrFic = p_strIntermediaryFileName.Split('_');
				if (l_arrFic.Length > 1)
				{
					Connection l_oConn = new ADODB.Connection();
					ADODB.Command l_oCmd = new ADODB.Command();
					ADODB.Recordset l_oRs = null;
					StringBuilder l_strbErrXml = new StringBuilder("", 256);


					l_oConn.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
					l_oConn.Open(p_strDSNFI);

					l_oCmd.ActiveConnection = l_oConn;

					l_strbErrXml.Append("SELECT CODAGE_DU_FICHIER FROM INFSFIC WHERE VXNAME ='");
					l_strbErrXml.Append(m_EscapeSql(l_arrFic[1]));
					l_strbErrXml.Append("'");

					l_oCmd.CommandText = l_strbErrXml.ToString();
					object argRecordsAffected = RuntimeHelpers.GetObjectValue(Missing.Value);
					object argParameters = RuntimeHelpers.GetObjectValue(Missing.Value);
					l_oRs = l_oCmd.Execute(out argRecordsAffected, ref argParameters, -1);
					if (!l_oRs.EOF)
					{
						// A file coding of 2 makes the final file exist at once, holding only the
						// UTF-8 preamble. File.Create truncates it if it is already there. Any
						// other coding, or no row, leaves it uncreated.
						if (Conversions.ToShort(l_oRs.Fields["CODAGE_DU_FICHIER"].Value) == 2)
						{
							byte[] l_arrByt = new System.Text.UTF8Encoding(true).GetPreamble();
							l_oFS = System.IO.File.Create(l_strFinalFile);
							if (l_oFS != null)
							{
								l_oFS.Write(l_arrByt, 0, l_arrByt.Length);
								l_oFS.Close();
								l_oFS.Dispose();
							}
							l_oFS = null;
						}
					}
					l_oRs.Close();
					l_oRs = null;
					l_strbErrXml = null;
					l_oConn.Close();
					l_oConn = null;
				}

			}

			return l_strFinalFile;
		}
		public string GetLinkFileName_From_IntermediaryFileName(string p_strIntermediaryFileName)
		{
			//x p_strIntermediaryFileName = intermediary file path, finish with 3 characters extension

			string l_strLinkFile;

			// Same three-character swap as for the final file, here to "lin". The method raises if
			// that file already exists and creates nothing itself.
			l_strLinkFile = p_strIntermediaryFileName.Substring(0, p_strIntermediaryFileName.Length - 3) + "lin";
			if (System.IO.File.Exists(l_strLinkFile))
			{
				RaiseException(l_strLinkFile + " : ALREADY EXIST.");
			}

			return l_strLinkFile;
		}
		/// <summary>
		/// Compiles the stylesheet from file on every call and writes the transform of
		/// p_xmlFileName to p_OutFileName. The output file is created, or truncated, before the
		/// stylesheet is loaded.
		/// </summary>
		public bool XslCompiledTransformProcess(string p_xsltFileName, string p_xmlFileName, string p_OutFileName)
		{
			bool l_blnCompile = true;
			System.Xml.Xsl.XslCompiledTransform l_xslt = new System.Xml.Xsl.XslCompiledTransform();
			FileStream l_oOutFile = new FileStream(p_OutFileName, FileMode.Create);
			XmlUrlResolver l_oXslResolver = new XmlUrlResolver();
			l_oXslResolver.Credentials = CredentialCache.DefaultCredentials;

			XmlReaderSettings l_oSetting = new XmlReaderSettings();

			// DTDs are refused in the stylesheet reader. The resolver sends the process's default
			// network credentials when includes, imports or document() fetch other resources.
			l_oSetting.DtdProcessing = DtdProcessing.Prohibit;
			XmlReader l_oReader = XmlReader.Create(p_xsltFileName, l_oSetting);
			// XsltSettings(true, false) turns on the document() function and keeps embedded script
			// blocks turned off.
			l_xslt.Load(l_oReader, new System.Xml.Xsl.XsltSettings(true, false), l_oXslResolver);

			l_xslt.Transform(p_xmlFileName, null, l_oOutFile);

			l_oOutFile.Close();
			l_oReader.Close();
			l_oOutFile.Dispose();
			l_oReader.Dispose();

			// The result is always true; load or transform failures reach the caller as
			// exceptions.
			return l_blnCompile;
		}
		/// <summary>
		/// Transforms p_xmlData and returns the output as a string. p_xmlData is XML text, or a
		/// file path or URL when p_IsXmlFile is true. Compiled stylesheets are reused across calls
		/// unless bDebug is set.
		/// </summary>
		public string XslCompiledTransformProcessMem(string p_xsltFileName, string p_xmlData, bool bDebug = false, bool p_IsXmlFile = false)
		{
			string l_xslt_result = "";

			System.Xml.Xsl.XslCompiledTransform l_xslt = null;
			// Both the lookup and the load happen under the cache lock. Two threads asking for the
			// same new stylesheet therefore cannot both compile it and then clash in Add.
			lock (m_xslCompil.SyncRoot)
			{
				// With bDebug true, the cache is skipped, and a debug-enabled transform is
				// compiled on every call.
				if (bDebug == false & m_xslCompil.ContainsKey(p_xsltFileName))
				{
					l_xslt = (System.Xml.Xsl.XslCompiledTransform)m_xslCompil[p_xsltFileName];
				}
				else
				{
					l_xslt = new System.Xml.Xsl.XslCompiledTransform(bDebug);
					XmlUrlResolver l_oXslResolver = new XmlUrlResolver();
					l_oXslResolver.Credentials = CredentialCache.DefaultCredentials;

					XmlReaderSettings l_oSetting = new XmlReaderSettings();

					l_oSetting.DtdProcessing = DtdProcessing.Prohibit;
					XmlReader l_oReader = XmlReader.Create(p_xsltFileName, l_oSetting);
					try
					{
						l_xslt.Load(l_oReader, new System.Xml.Xsl.XsltSettings(true, false), l_oXslResolver);
					}
					catch (System.Xml.Xsl.XsltException exp)
					{
						ProjectData.SetProjectError(exp);
						System.Xml.Xsl.XsltException exp1 = exp;
						// Load errors are rethrown as ApplicationException with the message, any
						// inner message, and the stylesheet file name from SourceUri in
						// parentheses.
						throw new ApplicationException(exp1.Message + (exp1.InnerException is null ? "" : " : " + exp1.InnerException.Message) + " (" + System.IO.Path.GetFileName(exp1.SourceUri) + ")");
					}
					finally
					{
						if (l_oReader != null)
						{
							l_oReader.Close();
							l_oReader.Dispose();
							l_oReader = null;
						}
						l_oXslResolver = null;
						l_oSetting = null;
					}

					// Debug-compiled transforms are not cached, so a later non-debug call does not
					// get one.
					if (bDebug == false)
					{
						m_xslCompil.Add(p_xsltFileName, l_xslt);
					}
				}
			}

			System.IO.StringReader l_oTxtRd = null;
			if (p_IsXmlFile == false)
			{
				l_oTxtRd = new System.IO.StringReader(p_xmlData);
			}

			XmlTextReader l_oXmlRd = null;
			// XmlTextReader(string) treats its argument as a URL or file path.
			// XmlTextReader(TextReader) parses the string content itself.
			if (p_IsXmlFile)
			{
				l_oXmlRd = new XmlTextReader(p_xmlData);
			}
			else
			{
				l_oXmlRd = new XmlTextReader(l_oTxtRd);
			}

			l_oXmlRd.DtdProcessing = DtdProcessing.Prohibit;

			// The initial capacity is 32768 * 4 - 1 = 131071 bytes. The stream still grows beyond
			// this when the output is larger.
			MemoryStream l_oMemRslt = new MemoryStream(32768 * 4 - 1);

			using (System.IO.StreamWriter l_oTextWriter = new StreamWriter(l_oMemRslt, l_xslt.OutputSettings.Encoding))
			{
				l_xslt.Transform(l_oXmlRd, null, l_oTextWriter);
				// The bytes are decoded with the same encoding the stylesheet's output settings
				// gave to the writer.
				l_xslt_result = l_xslt.OutputSettings.Encoding.GetString(l_oMemRslt.ToArray());
			}


			if (l_oXmlRd != null)
			{
				l_oXmlRd.Close();
				l_oXmlRd.Dispose();
				l_oXmlRd = null;
			}

			if (l_oTxtRd != null)
			{
				l_oMemRslt.Close();
				l_oMemRslt.Dispose();
				l_oMemRslt = null;
			}

			if (l_oTxtRd != null)
			{
				l_oTxtRd.Close();
				l_oTxtRd.Dispose();
				l_oTxtRd = null;
			}

			l_xslt_result = l_xslt_result;

			return l_xslt_result;
		}
		/// <summary>
		/// Returns TYPE_PARTENAIRE for the entity, using the caller's command. When no row exists,
		/// the result is 3.
		/// </summary>
		public short GetEntityType(ref Command p_oCmd, string p_strVpName)
		{
			short l_sTp;
			ADODB.Recordset l_oRs = null;
			var l_strbErrXml = new StringBuilder("", 256);

			l_sTp = 3;

			l_strbErrXml.Append("SELECT TYPE_PARTENAIRE FROM ENTITE WHERE VPNAME ='");
			l_strbErrXml.Append(m_EscapeSql(p_strVpName));
			l_strbErrXml.Append("'");

			p_oCmd.CommandText = l_strbErrXml.ToString();
			object argRecordsAffected = RuntimeHelpers.GetObjectValue(Missing.Value);
			object argParameters = RuntimeHelpers.GetObjectValue(Missing.Value);
			l_oRs = p_oCmd.Execute(out argRecordsAffected, ref argParameters, -1);
			if (!l_oRs.EOF)
			{
				l_sTp = Conversions.ToShort(l_oRs.Fields["TYPE_PARTENAIRE"].Value);
			}
			l_oRs.Close();
			l_oRs = null;
			l_strbErrXml = null;
			return l_sTp;
		}
		public void SendNotif(string p_strNotifFile, string p_strAttchFile)
		{
		}

		//xupdate worktype depending on the index
		//xindex : 0 to 7 
		public void UpdateWorkType(ref int workType, int index, bool Value)
		{
			// Splits workType into its low eight bits, sets or clears bit index, and rebuilds the
			// number. For workType 5 (binary 101), index 1 and true, the result is 7 (binary 111).
			// Bits above 7 are lost, so 300 with index 0 and false gives 44. An index outside 0–7
			// makes BitArray throw.
			var l_BitArray = new BitArray(8);
			int l_i;
			int loopTo = 7;
			for (l_i = 0; l_i <= loopTo; l_i++)
			{
				l_BitArray[l_i] = (workType % 2) != 0;
				workType = workType / 2;
			}
			l_BitArray[index] = Value;
			workType = 0;
			int loopTo1 = 7;
			for (l_i = 0; l_i <= loopTo1; l_i++)
			{
				// Bits are read from 7 down to 0, doubling each time, so bit 7 ends up with weight
				// 128.
				workType *= 2;
				workType += System.Convert.ToInt32(l_BitArray[7 - l_i]);
			}
		}

		//x check option view list catalog for some services
		public void OptionViewList(string p_strSvc, string p_strLst, string p_strVpName, ref Command p_oCmd, ref bool p_blnDirtyRead, ref bool p_blnOnlySearch)
		{
			ADODB.Recordset l_oRs = null;
			var l_strbErrXml = new StringBuilder("", 256);

			// Looks up the view options for this service, list and entity. p_strLst must be
			// numeric because it is inserted unquoted.
			l_strbErrXml.Append("SELECT DIRTYREAD, ONLYSEARCH FROM OPTVIEWLIST WHERE SERVICE = '");
			l_strbErrXml.Append(m_EscapeSql(p_strSvc));
			l_strbErrXml.Append("' AND LIST = ");
			l_strbErrXml.Append(m_SqlNumber(p_strLst));
			l_strbErrXml.Append(" AND VPNAME = '");
			l_strbErrXml.Append(m_EscapeSql(p_strVpName));
			l_strbErrXml.Append("'");

			p_oCmd.CommandText = l_strbErrXml.ToString();
			object argRecordsAffected = RuntimeHelpers.GetObjectValue(Missing.Value);
			object argParameters = RuntimeHelpers.GetObjectValue(Missing.Value);
			l_oRs = p_oCmd.Execute(out argRecordsAffected, ref argParameters, -1);
			if (!l_oRs.EOF)
			{
				// Any non-zero column value counts as true.
				if (Conversions.ToInteger(l_oRs.Fields["DIRTYREAD"].Value) == 0)
				{
					p_blnDirtyRead = false;
				}
				else
				{
					p_blnDirtyRead = true;
				}

				if (Conversions.ToInteger(l_oRs.Fields["ONLYSEARCH"].Value) == 0)
				{
					p_blnOnlySearch = false;
				}
				else
				{
					p_blnOnlySearch = true;
				}
			}
			else if (string.Compare(p_strSvc, "PAYEFR") == 0 && string.Compare(p_strLst, "3") == 0)
			{
				// When no row exists, service PAYEFR list 3 defaults to dirty reads. Every other
				// service and list defaults to both flags false.
				p_blnDirtyRead = true;
				p_blnOnlySearch = false;
			}
			else
			{
				p_blnDirtyRead = false;
				p_blnOnlySearch = false;
			}

			l_oRs.Close();
			l_oRs = null;
			l_strbErrXml = null;

		}
		/// <summary>
		/// Opens its own client-side connection on p_strDSNFI and runs the lookup through the other
		/// overload with a fresh command. Afterwards it closes the connection.
		/// </summary>
		public void OptionViewList(string p_strSvc, string p_strLst, string p_strVpName, string p_strDSNFI,
								   ref bool p_blnDirtyRead, ref bool p_blnOnlySearch)
		{
			Connection l_oConn = new ADODB.Connection();
			ADODB.Command l_oCmd = new ADODB.Command();

			l_oConn.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
			l_oConn.Open(p_strDSNFI);

			l_oCmd.ActiveConnection = l_oConn;

			OptionViewList(p_strSvc, p_strLst, p_strVpName, ref l_oCmd, ref p_blnDirtyRead, ref p_blnOnlySearch);

			l_oCmd = null;
			l_oConn.Close();
			l_oConn = null;
		}
	}
}

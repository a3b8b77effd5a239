/*
 * Part of the TOOLS class with helpers that build SQL text and run it through a caller-supplied
 * ADODB Command, whose CommandText each method overwrites. The helpers check whether an entity may
 * see mandates by counting rows, and list, insert and delete rows of LSTURLBASE. The list is
 * returned as paged XML, and deletes run in batches inside a transaction opened on the caller's
 * connection. Other helpers post to a session-check URL and read the answer from a response
 * header, map identifier type names to numeric codes, and turn Hashtable values into SQL column
 * and value lists through FormatValue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using ADODB;

namespace DORTAREN;

public partial class TOOLS
{
	// to retrieve thread context locale ID
	[DllImport("kernel32.dll", EntryPoint = "GetThreadLocale", CharSet = CharSet.Auto)]
	private static extern int GetThreadLocale();

	// To confirm buffer zero of an array
	[DllImport("kernel32.dll", EntryPoint = "ZeroMemory", SetLastError = true)]
	private static extern void ZeroMemory(IntPtr handle, uint length);

	/// <summary>
	/// Doubles each single quote so the value can sit inside a '...' SQL literal, e.g. O'Neil
	/// becomes O''Neil; null stays null, which string concatenation then renders as empty text.
	/// </summary>
	private static string EscapeSqlLiteral(string p_strValue)
	{
		return p_strValue == null ? null : p_strValue.Replace("'", "''");
	}

	//<------------------------------------------------------------------------------------------------------------------------->
	//Verify if correspondant has the right to see a mandate or not
	//<------------------------------------------------------------------------------------------------------------------------->
	public bool IsMdtAccess(string p_strVpName, ref Command p_objCmd, string p_strAccess)
	{
		// Stays false for any access code other than the two handled below, and no query runs in
		// that case.
		bool functionReturnValue = false;
		// Ordinal, case-sensitive match, so "paymdte" falls through to the false result.
		if (string.Compare(p_strAccess, "PAYMDTE") == 0)
		{
			p_objCmd.CommandText = "SELECT COUNT(*) FROM MDTMASTER WHERE MDTMASTER.VPNAME = '" + EscapeSqlLiteral(p_strVpName) + "'";
			object RecordsAffected = Missing.Value;
			object RetVal = Missing.Value;
			// Reads the single COUNT(*) column of the first row; the method returns true only when
			// the entity has no MDTMASTER rows.
			if (Conversions.ToLong(((_Command)p_objCmd).Execute(out RetVal, ref RecordsAffected, -1).Fields[0].Value)==0)
			{
				functionReturnValue = true; ;
			}
		}
		else if (string.Compare(p_strAccess, "MASTERMDTE") == 0)
		{
			// Counts MANDAT rows for the entity whose IDMANDATORI is null; as above, true results
			// only when that count is zero.
			p_objCmd.CommandText = "SELECT COUNT(*) FROM MANDAT WHERE MANDAT.IDMANDATORI IS NULL AND MANDAT.VPNAME = '" + EscapeSqlLiteral(p_strVpName) + "'";
			object RetVal = Missing.Value;
			object RecordsAffected = Missing.Value;
			if (Conversions.ToLong(((_Command)p_objCmd).Execute(out RetVal , ref RecordsAffected, -1).Fields[0].Value)==0)
			{
				functionReturnValue = true;
			}
		}

		return functionReturnValue;
	}


	//<------------------------------------------------------------------------------------------------------------------------->
	//Used by an other integration web services for verify if the session exist
	//<------------------------------------------------------------------------------------------------------------------------->
	public string VerifSession(string p_strUrl, string p_strSageAuth, string p_strSageUsr, string p_strSageWkGrp)
	{
		var objCliWeb = new WebClient();
		// Default result, kept when the server answers without an Hresult header.
		string strResult = "OK";
		try
		{
			// ServicePointManager.SecurityProtocol is process-wide, so enabling TLS here also
			// applies to every later connection made in the process.
			if (p_strUrl.StartsWith("https", StringComparison.OrdinalIgnoreCase))
			{
				//To authenticate with the website TLS protocole must be used.
				ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
			}
			// The three values travel as custom request headers, and the POST body is empty.
			objCliWeb.Headers.Add("SageAuth", p_strSageAuth);
			objCliWeb.Headers.Add("SageUser", p_strSageUsr);
			objCliWeb.Headers.Add("SageWkGrp", p_strSageWkGrp);
			objCliWeb.UploadString(p_strUrl, "POST", "");
			// The outcome is taken from the Hresult response header, not from the body; a missing
			// or empty header is reported as "OK".
			strResult = objCliWeb.ResponseHeaders.Get("Hresult");
			if (string.IsNullOrEmpty(strResult))
			{
				strResult = "OK";
			}
		}
		catch (Exception ex)
		{
			// Any exception, including a non-success HTTP status raised by WebClient, becomes the
			// returned text "Error :" plus its message instead of propagating. The ProjectData
			// calls keep the VB Err state in step.
			ProjectData.SetProjectError(ex);
			var ex2 = ex;
			strResult = "Error :" + ex2.Message;
			ProjectData.ClearProjectError();
		}

		return strResult;
	}


	//<------------------------------------------------------------------------------------------------------------------------->
	//List base urls 
	//<------------------------------------------------------------------------------------------------------------------------->
	public string ListBaseUrl(ref Command p_oCmd, string p_strModule, string p_strEntity, string p_strCurrentPage, string p_strPageSize, short p_iDsnFiType)
	{
		var strSQL = new StringBuilder("", 1024);
		Recordset RsUrl = null;
		var strResult = new StringBuilder("", 4096);
		var strSQLByPage = new StringBuilder("", 1024);
		// Calculate pagination
		strSQLByPage.Append("Select COUNT(*) As NUMELMNT FROM LSTURLBASE ");
		strSQLByPage.Append(" WHERE LSTURLBASE.VPNAME = '");
		strSQLByPage.Append(EscapeSqlLiteral(p_strEntity));
		strSQLByPage.Append("'");
		strSQLByPage.Append(" AND LSTURLBASE.SERVICE = '");
		strSQLByPage.Append(EscapeSqlLiteral(p_strModule));
		strSQLByPage.Append("'");
		strSQL.Append(" SELECT LSTURLBASE.BASEURL FROM LSTURLBASE");
		strSQL.Append(" WHERE LSTURLBASE.VPNAME = '");
		strSQL.Append(EscapeSqlLiteral(p_strEntity));
		strSQL.Append("'");
		strSQL.Append(" AND LSTURLBASE.SERVICE = '");
		strSQL.Append(EscapeSqlLiteral(p_strModule));
		strSQL.Append("'");
		strSQL.Append(" ORDER BY LSTURLBASE.BASEURL ASC ");
		// Whatever GetPagination returns is placed ahead of the <lsturl> element, so the result is
		// pagination text followed by the list.
		strResult.Append(GetPagination(p_strCurrentPage, p_strPageSize, strSQLByPage.ToString(), ref p_oCmd, ""));
		// LimitSql gets the page size, current page and DSN type so the executed query returns
		// only the requested page.
		p_oCmd.CommandText = LimitSql(strSQL.ToString(), p_strPageSize, p_strCurrentPage, p_iDsnFiType);
		strSQL.Remove(0, strSQL.Length);
		strResult.Append("<lsturl>");
		object RetVal = Missing.Value;
		object RecordsAffected = Missing.Value;
		// Produces <lsturl><row><id>..</id><url><![CDATA[..]]></url></row>...</lsturl>; a page
		// with no rows yields <lsturl></lsturl>.
		RsUrl = ((_Command)p_oCmd).Execute(out RecordsAffected, ref RetVal, -1);
		if (!RsUrl.EOF)
		{
			while (!RsUrl.EOF)
			{
				strResult.Append("<row>");
				strResult.Append("<id>");
				// DeleteBaseUrl passes ids through GetIdToStr before matching BASEURL, so this
				// conversion and that one must stay in step.
				strResult.Append(GetStrToId(RsUrl.Fields["BASEURL"].Value.ToString()));
				strResult.Append("</id>");
				strResult.Append("<url><![CDATA[");
				// Inside CDATA, characters such as & in a URL need no XML escaping.
				strResult.Append(RsUrl.Fields["BASEURL"].Value);
				strResult.Append("]]></url>");
				strResult.Append("</row>");
				RsUrl.MoveNext();
			}
		}

		RsUrl.Close();
		RsUrl = null;
		strResult.Append("</lsturl>");
		strSQL = null;
		strSQLByPage = null;
		return strResult.ToString();
	}


	//<------------------------------------------------------------------------------------------------------------------------->
	// Create url
	//<------------------------------------------------------------------------------------------------------------------------->
	public void CreateBaseUrl(ref Command p_oCmd, string p_strUrl, string p_strModule, string p_strEntity)
	{
		var strSQL = new StringBuilder("", 4096);
		// Builds a one-row INSERT in which all three values are quote-escaped.
		strSQL.Append("INSERT INTO LSTURLBASE (BASEURL,VPNAME,SERVICE) values ('");
		strSQL.Append(EscapeSqlLiteral(p_strUrl));
		strSQL.Append("','");
		strSQL.Append(EscapeSqlLiteral(p_strEntity));
		strSQL.Append("','");
		strSQL.Append(EscapeSqlLiteral(p_strModule));
		strSQL.Append("')");
		p_oCmd.CommandText = strSQL.ToString();
		// The Execute below uses option 128 (adExecuteNoRecords), so ADO builds no recordset for
		// the insert.
		object RecordsAffected = Missing.Value;
		object RetVal = Missing.Value;
		((_Command)p_oCmd).Execute(out RecordsAffected, ref RetVal, 128);
		strSQL.Remove(0, strSQL.Length);
		strSQL = null;
	}


	//<------------------------------------------------------------------------------------------------------------------------->
	// Delete url
	//<------------------------------------------------------------------------------------------------------------------------->
	public bool DeleteBaseUrl(ref Command p_oCmd, ref Connection p_objConn, ref int p_iTrans, string p_strNbRef, string p_strNbRefRmv, string p_strNbRefAll, string p_strNbRefRq, string p_strModule, string p_strEntity)
	{
		// Never reassigned, so every path that completes returns false; failures surface only as
		// exceptions from the ADO calls.
		bool strSQL = false;
		var strSQLUrl = new StringBuilder("", 1024);
		var strSQLWhere = new StringBuilder("", 512);
		int i;
		int j;
		var strURLList = new StringBuilder("", 2048);
		string[] lstId = null;
		//Create the where clause
		strSQLWhere.Append(" AND LSTURLBASE.VPNAME = '");
		strSQLWhere.Append(EscapeSqlLiteral(p_strEntity));
		strSQLWhere.Append("'");
		strSQLWhere.Append(" AND LSTURLBASE.SERVICE = '");
		strSQLWhere.Append(EscapeSqlLiteral(p_strModule));
		strSQLWhere.Append("'");
		//mode asynchrone
		goAsyncMode(p_strNbRefAll, p_strNbRefRq, p_strNbRefRmv, p_strNbRef, ref strURLList, ref lstId, ref p_oCmd, "LSTURLBASE", "LSTURLBASE.BASEURL", "", true);
		// The transaction starts after goAsyncMode, so only the DELETEs fall inside it. The
		// nesting level is handed back through p_iTrans, and there is no rollback in this method,
		// so a failing Execute leaves the transaction open for the caller.
		p_iTrans = p_objConn.BeginTrans();
		// In ALL mode, the rows matched by p_strNbRefRq are deleted minus those in strURLList; an
		// empty p_strNbRefRq deletes nothing.
		if (string.Compare(p_strNbRefAll, "ALL") == 0)
		{
			if (!string.IsNullOrEmpty(p_strNbRefRq))
			{
				strSQLUrl.Append("DELETE FROM LSTURLBASE ");
				strSQLUrl.Append(" WHERE LSTURLBASE.BASEURL in (");
				// p_strNbRefRq goes into IN (...) as given, so it must already be a
				// comma-separated list of quoted literals or a subquery.
				strSQLUrl.Append(p_strNbRefRq);
				strSQLUrl.Append(") ");
				strSQLUrl.Append(strSQLWhere.ToString());
				if (strURLList.Length != 0)
				{
					strSQLUrl.Append(" and LSTURLBASE.BASEURL not in (");
					strSQLUrl.Append(strURLList.ToString());
					strSQLUrl.Append(")");
				}
				p_oCmd.CommandText = strSQLUrl.ToString();
				object RetVal = Missing.Value;
				object RecordsAffected = Missing.Value;
				((_Command)p_oCmd).Execute(out RecordsAffected, ref RetVal, 128);
			}
		}
		else
		{
			// Getting ids from url
			int loopTo = lstId.GetLength(0) - 1;
			// Starts at index 1, so lstId[0] is never deleted. lstId must be non-null here, and
			// with zero or one entries the loop runs no deletes.
			for (i = 1; i <= loopTo; i++)
			{
				// The id is the text after the first '=': for "x=abc", j is 1 and Substring(2,
				// 5-1-1) gives "abc". An entry without '=' gives j = -1, so the whole entry is
				// taken.
				j = lstId[i].IndexOf('=');
				if (strURLList.Length == 0)
				{
					strURLList.Append("'");
					strURLList.Append(EscapeSqlLiteral(GetIdToStr(lstId[i].Substring(j + 1, lstId[i].Length - 1 - j))));
					strURLList.Append("'");
				}
				else
				{
					strURLList.Append(",'");
					strURLList.Append(EscapeSqlLiteral(GetIdToStr(lstId[i].Substring(j + 1, lstId[i].Length - 1 - j))));
					strURLList.Append("'");
				}
				// A DELETE is flushed once the IN list passes 2500 characters or at the last
				// entry. This bounds statement size; for example, 3000 characters of ids become
				// two statements.
				if (strURLList.Length > 2500 || i == lstId.GetLength(0) - 1)
				{
					strSQLUrl.Append("DELETE FROM LSTURLBASE ");
					strSQLUrl.Append(" WHERE LSTURLBASE.BASEURL in (");
					strSQLUrl.Append(strURLList.ToString());
					strSQLUrl.Append(") ");
					strSQLUrl.Append(strSQLWhere.ToString());
					p_oCmd.CommandText = strSQLUrl.ToString();
					// The builder is cleared right after CommandText is set, so the next batch
					// starts from an empty statement.
					strSQLUrl.Remove(0, strSQLUrl.Length);
					object RecordsAffected = Missing.Value;
					object RetVal = Missing.Value;
					((_Command)p_oCmd).Execute(out RecordsAffected, ref RetVal, 128);
					strURLList.Remove(0, strURLList.Length);
				}
			}
		}
		((_Connection)p_objConn).CommitTrans();
		strSQLWhere = null;
		strSQLUrl = null;
		strURLList = null;
		return strSQL;
	}
	//<----------------------------------------------------------------------------------------------------------------------->
	// Translate ENET Cause Code to WEB Cause Code
	//<----------------------------------------------------------------------------------------------------------------------->
	public string TranslateCause(string p_strCause)
	{
		return "";
	}


	//<--------------------------------------------------------------------------------------------------->
	//Create sql request with Hashtable 
	//<--------------------------------------------------------------------------------------------------->
	public void m_CreateSqlRequest(ref Hashtable p_oHashValue, ref Hashtable p_oHashType, ref StringBuilder p_strSqlCol, ref StringBuilder p_strSqlVal, string p_strTypeSql, string p_strException)
	{
		// In UPDATE mode p_strSqlCol receives col=value pairs; in any other mode p_strSqlCol gets
		// the column list and p_strSqlVal the matching values. Both builders are appended to, not
		// cleared, so existing content makes the first item get a leading comma.
		IDictionaryEnumerator oDictionnaryHEnumerator = null;
		string strValue = "";
		if (string.Compare(p_strTypeSql, "UPDATE") == 0)
		{
			oDictionnaryHEnumerator = p_oHashValue.GetEnumerator();
			while (oDictionnaryHEnumerator.MoveNext()) {
				// p_strException must be wrapped in commas, e.g. ",ID,CREATED,", or the first and
				// last names would not match and would not be skipped.
				if (!p_strException.Contains("," + oDictionnaryHEnumerator.Key + ","))
				{
					strValue = oDictionnaryHEnumerator.Value.ToString();
					// Empty values are left out of an UPDATE, so this path cannot set a column to
					// null through an empty string.
					if (!string.IsNullOrEmpty(strValue))
					{
						// p_oHashType needs an entry for every key; a missing key gives null from
						// the Hashtable indexer, and ToString then throws.
						FormatValue(ref strValue, p_oHashType[oDictionnaryHEnumerator.Key.ToString()].ToString());
						if (p_strSqlCol.Length == 0)
						{
							p_strSqlCol.Append(oDictionnaryHEnumerator.Key);
							p_strSqlCol.Append("=");
							p_strSqlCol.Append(strValue);
						}
						else
						{
							p_strSqlCol.Append(",");
							p_strSqlCol.Append(oDictionnaryHEnumerator.Key);
							p_strSqlCol.Append("=");
							p_strSqlCol.Append(strValue);
						}
					}
				}
			}
		}
		else
		{
			oDictionnaryHEnumerator = p_oHashValue.GetEnumerator();
			while (oDictionnaryHEnumerator.MoveNext()) {
				// In the insert branch the exception list is ignored and empty values are kept,
				// becoming null through FormatValue.
				strValue = oDictionnaryHEnumerator.Value.ToString();
				// Hashtable order is unspecified, but the column and its value are written in the
				// same pass, so the two lists line up.
				if (p_strSqlCol.Length == 0)
				{
					p_strSqlCol.Append(oDictionnaryHEnumerator.Key);
				}
				else
				{
					p_strSqlCol.Append(",");
					p_strSqlCol.Append(oDictionnaryHEnumerator.Key);
				}
				FormatValue(ref strValue, p_oHashType[oDictionnaryHEnumerator.Key.ToString()].ToString());
				if (p_strSqlVal.Length == 0)
				{
					p_strSqlVal.Append(strValue.ToString());
				}
				else
				{
					p_strSqlVal.Append(",");
					p_strSqlVal.Append(strValue.ToString());
				}
			}
		}
	}


	//<------------------------------------------------------------------------------------------------------------------------->
	// Convert SystemIdentifierType to ENET
	//<------------------------------------------------------------------------------------------------------------------------->
	public string TranslateOtherIdentifierType(string p_strValue)
	{
		// Exact, case-sensitive name match. Any unmatched name, null included, returns "6", and no
		// name yields "11".
		string strCode;
		if (string.Compare(p_strValue, "OTHER") == 0)
		{
			strCode = "0";
		}
		else if (string.Compare(p_strValue, "BE") == 0)
		{
			strCode = "1";
		}
		else if (string.Compare(p_strValue, "DUNS") == 0)
		{
			strCode = "2";
		}
		else if (string.Compare(p_strValue, "GB") == 0)
		{
			strCode = "3";
		}
		else if (string.Compare(p_strValue, "ISO") == 0)
		{
			strCode = "4";
		}
		else if (string.Compare(p_strValue, "SIREN") == 0)
		{
			strCode = "5";
		}
		else if (string.Compare(p_strValue, "NIF") == 0)
		{
			strCode = "7";
		}
		else if (string.Compare(p_strValue, "ABA") == 0)
		{
			strCode = "8";
		}
		else if (string.Compare(p_strValue, "CHIPS") == 0)
		{
			strCode = "9";
		}
		else if (string.Compare(p_strValue, "CHAPS") == 0)
		{
			strCode = "10";
		}
		else if (string.Compare(p_strValue, "BLZCODE") == 0)
		{
			strCode = "12";
		}
		else if (string.Compare(p_strValue, "SORTCODE") == 0)
		{
			strCode = "13";
		}
		else if (string.Compare(p_strValue, "NUMCLEARING") == 0)
		{
			strCode = "14";
		}
		else if (string.Compare(p_strValue, "SIA") == 0)
		{
			strCode = "15";
		}
		else if (string.Compare(p_strValue, "ABI") == 0)
		{
			strCode = "16";
		}
		else if (string.Compare(p_strValue, "MATRICOLA") == 0)
		{
			strCode = "17";
		}
		else if (string.Compare(p_strValue, "CODFISCALE") == 0)
		{
			strCode = "18";
		}
		else if (string.Compare(p_strValue, "CODCLIENTE") == 0)
		{
			strCode = "19";
		}
		else if (string.Compare(p_strValue, "CODFORNITORE") == 0)
		{
			strCode = "20";
		}
		else if (string.Compare(p_strValue, "NIE") == 0)
		{
			strCode = "21";
		}
		else if (string.Compare(p_strValue, "FEDWIRE") == 0)
		{
			strCode = "22";
		}
		else if (string.Compare(p_strValue, "CODBKFR") == 0)
		{
			strCode = "23";
		}
		else if (string.Compare(p_strValue, "NUMCLEARINGSE") == 0)
		{
			strCode = "24";
		}
		else if (string.Compare(p_strValue, "CODBKIT") == 0)
		{
			strCode = "25";
		}
		else if (string.Compare(p_strValue, "CODBKNO") == 0)
		{
			strCode = "26";
		}
		else if (string.Compare(p_strValue, "CODBKFI") == 0)
		{
			strCode = "27";
		}
		else if (string.Compare(p_strValue, "CODBKDK") == 0)
		{
			strCode = "28";
		}
		else if (string.Compare(p_strValue, "BLZCODEAT") == 0)
		{
			strCode = "29";
		}
		else if (string.Compare(p_strValue, "CODBKNL") == 0)
		{
			strCode = "30";
		}
		else if (string.Compare(p_strValue, "CODBKPT") == 0)
		{
			strCode = "31";
		}
		else if (string.Compare(p_strValue, "NUMCLEARINGPT") == 0)
		{
			strCode = "32";
		}
		else if (string.Compare(p_strValue, "CODBKES") == 0)
		{
			strCode = "33";
		}
		else if (string.Compare(p_strValue, "CODBKCN") == 0)
		{
			strCode = "34";
		}
		else if (string.Compare(p_strValue, "BEI") == 0)
		{
			strCode = "35";
		}
		else if (string.Compare(p_strValue, "IBEI") == 0)
		{
			strCode = "36";
		}
		else if (string.Compare(p_strValue, "BSB") == 0)
		{
			strCode = "37";
		}
		else if (string.Compare(p_strValue, "CANPAYRTG") == 0)
		{
			strCode = "38";
		}
		else if (string.Compare(p_strValue, "HEBIC") == 0)
		{
			strCode = "39";
		}
		else if (string.Compare(p_strValue, "BKCDHK") == 0)
		{
			strCode = "40";
		}
		else if (string.Compare(p_strValue, "NSC") == 0)
		{
			strCode = "41";
		}
		else if (string.Compare(p_strValue, "IFCS") == 0)
		{
			strCode = "42";
		}
		else if (string.Compare(p_strValue, "NZBKCD") == 0)
		{
			strCode = "43";
		}
		else if (string.Compare(p_strValue, "KNR") == 0)
		{
			strCode = "44";
		}
		else if (string.Compare(p_strValue, "RUBKCD") == 0)
		{
			strCode = "45";
		}
		else if (string.Compare(p_strValue, "CHIPSUNID") == 0)
		{
			strCode = "46";
		}
		else if (string.Compare(p_strValue, "CUC") == 0)
		{
			strCode = "47";
		}
		else if (string.Compare(p_strValue, "VATNUMBER") == 0)
		{
			strCode = "48";
		}
		else
		{
			if (string.Compare(p_strValue, "TAXCODE") == 0)
			{
				strCode = "49";
			}
			else
			{
				strCode = "6";
			}
		}

		return strCode;
	}


	//<---------------------------------------------------------------------------------------------------->
	//Get value from a recordset (isDBNull) to string
	//<---------------------------------------------------------------------------------------------------->
	public string GetValueFromDbToStr(ref Recordset p_oRs, string p_strField)
	{
		string strResult;
		// A DB null becomes empty text, otherwise the field's ToString is used; a field name the
		// recordset lacks makes the Fields lookup throw.
		if ((object)p_oRs.Fields[p_strField].Value == DBNull.Value)
		{
			strResult = "";
		}
		else
		{
			strResult = p_oRs.Fields[p_strField].Value.ToString();
		}

		return strResult;
	}


	//<----------------------------------------------------------------------------------------------->
	//Format value with value type in database
	//<----------------------------------------------------------------------------------------------->
	public void FormatValue(ref string p_strValue, string p_strType)
	{
		// An empty DBLSTRING becomes two nulls separated by a comma, filling a pair of columns; a
		// non-empty DBLSTRING is left unchanged.
		if (string.Compare(p_strType, "DBLSTRING") == 0)
		{
			if (string.IsNullOrEmpty(p_strValue))
			{
				p_strValue = "null,null";
			}
		}
		else if (string.IsNullOrEmpty(p_strValue))
		{
			// Any other type with an empty value becomes a bare SQL null.
			p_strValue = "null";
		}
		else if (string.Compare(p_strType, "STRING") == 0)
		{
			// Values starting with "{fn" are ODBC function escapes and pass through unchanged.
			// Others become a trimmed Unicode literal with doubled quotes, e.g. " O'Neil " becomes
			// N'O''Neil'.
			if (!p_strValue.StartsWith("{fn"))
			{
				p_strValue = "N'" + p_strValue.Trim().Replace("'", "''") + "'";
			}
		}
		else if (string.Compare(p_strType, "DATE") == 0)
		{
			if (!p_strValue.StartsWith("{fn"))
			{
				// Expects month at positions 0-1, day at 3-4 and year at 6-9, giving {ts
				// 'YYYY-MM-DD 00:00:00'}; an input shorter than ten characters throws.
				p_strValue = "{ts '" + p_strValue.Substring(6, 4) + "-" + p_strValue.Substring(0, 2) + "-" + p_strValue.Substring(3, 2) + " 00:00:00'}";
			}
		}
		else if (string.Compare(p_strType, "DATETIME") == 0)
		{
			if (!p_strValue.StartsWith("{fn"))
			{
				// Same date layout as above, with the time taken from position 11 to the end, so
				// "MM/DD/YYYY HH:MM:SS" gives {ts 'YYYY-MM-DD HH:MM:SS'}.
				p_strValue = "{ts '" + p_strValue.Substring(6, 4) + "-" + p_strValue.Substring(0, 2) + "-" + p_strValue.Substring(3, 2) + " " + p_strValue.Substring(11) + "'}";
			}
		}
		else
		{
			// Every other type name, unknown ones included, is formatted as an amount by
			// AmountToSql.
			p_strValue = AmountToSql(p_strValue);
		}
	}
	/// <summary>
	/// Static, so one value is shared by every TOOLS instance in the process, as is the RSA
	/// provider below.
	/// </summary>
	private static string m_strKeyInfo = null;
	private static RSACryptoServiceProvider m_oRsa = null;
	/// <summary>
	/// Per-instance SERVEROBRLib objects, which the constructor sets to null.
	/// </summary>
	private SERVEROBRLib.Profil m_objProfil ;
	private SERVEROBRLib.Country m_objCountry ;
	private SERVEROBRLib.Currency m_objCurrency ;
	private SERVEROBRLib.Account m_objAccount ;
	public TOOLS()
	{
		m_objProfil  = null;
		m_objCountry = null;
		m_objCurrency = null;
		m_objAccount = null;
	}

	// to retrieve an hashtable of compiled xslt
	private static Hashtable m_xslCompil = Hashtable.Synchronized(new Hashtable());
}

/*
 * Reads one page of entity rows from DTSAFEUENTITY through an ADODB connection and maps each row
 * to an EuIdentity. The SQL is built as text in two parts: a column list, which gains detail
 * columns when the filter asks for them, and a WHERE clause built from the filter fields. That
 * WHERE clause is applied to the whole select wrapped as a derived table, once for an optional
 * total count and once for the paged, sorted query. Detail sets from the child tables come back as
 * one delimited string per row, built in Oracle or SQL Server dialect, and are split back into
 * typed lists on the C# side.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using ADODB;
using UMAPILib;
using DORTAREN;

namespace SELLATOR
{
	public partial class OfficialExclude
	{
		/// <summary>
		/// Builds and runs the count and page queries on a connection opened from the user's
		/// ActiveConnection and returns the mapped items in page order. p_itotalRecords is written
		/// only when p_oParams.bGetCount is set and the count query returns a row. Otherwise the
		/// caller's value is left as it was.
		/// </summary>
		public static List<EuIdentity> EuIdentityList(UMAPIUser p_oLoggedUser, Eusqlparams p_oParams, ref int p_itotalRecords)
		{
			
			List<EuIdentity> lsItems = new List<EuIdentity>();
			
			#region BDD connexion

			Connection oConnection = new Connection();
			Command oCommand = new ADODB.Command();
			Recordset oResultSet = new Recordset();
			// Passed as the out argument of Command.Execute. Its value is never read afterwards.
			object RecordsAffected = System.Reflection.Missing.Value;
			// The base condition is always true for real rows, so the WHERE clause is never empty
			// and each later filter can simply append " AND ...".
			string sSQLPagination = "ID IS NOT NULL";
			#endregion
			try
			{
				CultureInfo oCultureServeur = p_oLoggedUser.GetUserLanguageCulture();
				
				// Passing -1 as the options argument uses the ADODB default open mode. The command
				// reuses this connection for both queries.
				oConnection.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
				oCommand.ActiveConnection = oConnection;

				// ID, NAME, TYPE and PROGRAM are aliases. The outer WHERE, the sort and the
				// correlated EXISTS filters refer to these aliases, not to the E columns.
				string sSQL = "SELECT E.EUID AS ID, E.FIRST_WHOLENAME AS NAME, E.EUTYPE AS TYPE, PROGRAMME AS PROGRAM";
				string sSQLSort;

				if (p_oParams.filter != null)
				{
					if (p_oParams.filter.searchinfos)
					{
						// Citizen countries are joined with 'µ' as the separator. LISTAGG does
						// this on Oracle. On SQL Server, FOR XML PATH concatenates "µ" + COUNTRY
						// for each row, and STUFF removes the first character, which is the
						// leading separator.
						string sSQLCountry = p_oLoggedUser.IsOracleConnection() ? "(SELECT LISTAGG(COUNTRY, N'µ') FROM DTSAFEUCITIZENLIST C WHERE C.EUID = E.EUID)" : "(SELECT STUFF((SELECT N'µ' + COUNTRY FROM DTSAFEUCITIZENLIST C WHERE C.EUID = E.EUID FOR XML PATH('')), 1, 1, ''))";
						// Each alias is packed as eight '~'-separated fields, and aliases are
						// separated by 'µ'. A null column becomes the _NULL_ marker rather than an
						// empty slot, so the field count stays fixed. The parser later turns that
						// marker back into null by position.
						string sSQLAlias = p_oLoggedUser.IsOracleConnection() ? ("(SELECT LISTAGG(CASE WHEN LASTNAME IS NULL THEN N'" + _NULL_ + "' ELSE LASTNAME END || N'~' || CASE WHEN FIRSTNAME IS NULL THEN N'" + _NULL_ + "' ELSE FIRSTNAME END || N'~' || CASE WHEN MIDDLENAME IS NULL THEN N'" + _NULL_ + "' ELSE MIDDLENAME END || N'~' || CASE WHEN WHOLENAME IS NULL THEN N'" + _NULL_ + "' ELSE WHOLENAME END || N'~' || CASE WHEN TITLE IS NULL THEN N'" + _NULL_ + "' ELSE TITLE END || N'~' || CASE WHEN NAMEFUNC IS NULL THEN N'" + _NULL_ + "' ELSE NAMEFUNC END || N'~' || CASE WHEN GENDER IS NULL THEN N'" + _NULL_ + "' ELSE GENDER END || N'~' || CASE WHEN LANGAGE IS NULL THEN N'" + _NULL_ + "' ELSE LANGAGE END, N'µ') FROM DTSAFEUNAMELIST N WHERE N.EUID = E.EUID)") : ("(SELECT STUFF((SELECT N'µ' + CASE WHEN LASTNAME IS NULL THEN N'" + _NULL_ + "' ELSE LASTNAME END + N'~' + CASE WHEN FIRSTNAME IS NULL THEN N'" + _NULL_ + "' ELSE FIRSTNAME END + N'~' + CASE WHEN MIDDLENAME IS NULL THEN N'" + _NULL_ + "' ELSE MIDDLENAME END + N'~' + CASE WHEN WHOLENAME IS NULL THEN N'" + _NULL_ + "' ELSE WHOLENAME END + N'~' + CASE WHEN TITLE IS NULL THEN N'" + _NULL_ + "' ELSE TITLE END + N'~' + CASE WHEN NAMEFUNC IS NULL THEN N'" + _NULL_ + "' ELSE NAMEFUNC END + N'~' + CASE WHEN GENDER IS NULL THEN N'" + _NULL_ + "' ELSE GENDER END  + N'~' + CASE WHEN LANGAGE IS NULL THEN N'" + _NULL_ + "' ELSE LANGAGE END FROM DTSAFEUNAMELIST N WHERE N.EUID = E.EUID FOR XML PATH('')), 1, 1, ''))");
						
						// Passport records have two fields: number~country. They are parsed by
						// position as num and country.
						string sSQLId = p_oLoggedUser.IsOracleConnection() ? ("(SELECT LISTAGG(CASE WHEN PASSPORTNUM IS NULL THEN N'" + _NULL_ + "' ELSE PASSPORTNUM END || N'~' || CASE WHEN COUNTRY IS NULL THEN N'" + _NULL_ + "' ELSE COUNTRY END, N'µ') FROM DTSAFEUPASSPORTLIST P WHERE P.EUID = E.EUID)") : ("(SELECT STUFF((SELECT N'µ' + CASE WHEN PASSPORTNUM IS NULL THEN N'" + _NULL_ + "' ELSE PASSPORTNUM END + N'~' + CASE WHEN COUNTRY IS NULL THEN N'" + _NULL_ + "' ELSE COUNTRY END FROM DTSAFEUPASSPORTLIST P WHERE P.EUID = E.EUID FOR XML PATH('')), 1, 1, ''))");
						string sSQLAddress = p_oLoggedUser.IsOracleConnection() ? ("(SELECT LISTAGG(CASE WHEN STREET IS NULL THEN N'" + _NULL_ + "' ELSE STREET END || N'~' || CASE WHEN ADDRESSNUM IS NULL THEN N'" + _NULL_ + "' ELSE ADDRESSNUM END || N'~' || CASE WHEN ZIPCODE IS NULL THEN N'" + _NULL_ + "' ELSE ZIPCODE END || N'~' || CASE WHEN CITY IS NULL THEN N'" + _NULL_ + "' ELSE CITY END || N'~' || CASE WHEN COUNTRY IS NULL THEN N'" + _NULL_ + "' ELSE COUNTRY END || N'~' || CASE WHEN OTHER IS NULL THEN N'" + _NULL_ + "' ELSE OTHER END, N'µ') FROM DTSAFEUADDRESSLIST A WHERE A.EUID = E.EUID)") : ("(SELECT STUFF((SELECT N'µ' + CASE WHEN STREET IS NULL THEN N'" + _NULL_ + "' ELSE STREET END + N'~' + CASE WHEN ADDRESSNUM IS NULL THEN N'" + _NULL_ + "' ELSE ADDRESSNUM END + N'~' + CASE WHEN ZIPCODE IS NULL THEN N'" + _NULL_ + "' ELSE ZIPCODE END + N'~' + CASE WHEN CITY IS NULL THEN N'" + _NULL_ + "' ELSE CITY END + N'~' + CASE WHEN COUNTRY IS NULL THEN N'" + _NULL_ + "' ELSE COUNTRY END + N'~' + CASE WHEN OTHER IS NULL THEN N'" + _NULL_ + "' ELSE OTHER END FROM DTSAFEUADDRESSLIST A WHERE A.EUID = E.EUID FOR XML PATH('')), 1, 1, ''))");
						// Both dialects render the birth date as YYYY-MM-DD. CONVERT style 20 is
						// truncated to ten characters by VARCHAR(10). This matches the ParseExact
						// format used when the BIRTHLIST column is read.
						string sSQLBirth = p_oLoggedUser.IsOracleConnection() ? ("(SELECT LISTAGG(CASE WHEN BIRTHDATE IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(BIRTHDATE, 'YYYY-MM-DD') END || N'~' || CASE WHEN PLACE IS NULL THEN N'" + _NULL_ + "' ELSE PLACE END || N'~' || CASE WHEN COUNTRY IS NULL THEN N'" + _NULL_ + "' ELSE COUNTRY END, N'µ') FROM DTSAFEUBIRTHLIST B WHERE B.EUID = E.EUID)") : ("(SELECT STUFF((SELECT N'µ' + CASE WHEN BIRTHDATE IS NULL THEN N'" + _NULL_ + "' ELSE CONVERT(VARCHAR(10), BIRTHDATE, 20) END + N'~' + CASE WHEN PLACE IS NULL THEN N'" + _NULL_ + "' ELSE PLACE END + N'~' + CASE WHEN COUNTRY IS NULL THEN N'" + _NULL_ + "' ELSE COUNTRY END FROM DTSAFEUBIRTHLIST B WHERE B.EUID = E.EUID FOR XML PATH('')), 1, 1, ''))");

						// These columns are added only when searchinfos is true. The reading loop
						// checks the same condition before reading them, so the two checks must
						// stay in step.
						sSQL += string.Format(", E.LEGAL_BASIS, E.REG_DATE, E.PDF_LINK, E.REMARK, E.PUBLISHDATE, {0} AS CITIZEN, {1} AS ALIASLIST, {2} AS IDLIST, {3} AS ADDRESSLIST, {4} AS BIRTHLIST", sSQLCountry, sSQLAlias, sSQLId, sSQLAddress, sSQLBirth);
					}

					// This assignment replaces the base condition instead of appending to it. It
					// must run before the other filters, or their " AND" clauses would be lost.
					// For example, searchid "A1" with searchtype "P" gives " ID = N'A1' AND TYPE =
					// N'P'".
					if (p_oParams.filter.searchid != null)
						sSQLPagination = string.Format(" ID = N'{0}'", p_oParams.filter.searchid.Replace("'", "''"));

					if (p_oParams.filter.searchtype != null)
						sSQLPagination += string.Format(" AND TYPE = N'{0}'", p_oParams.filter.searchtype.Replace("'", "''"));

					if (p_oParams.filter.searchprogram != null)
						sSQLPagination += string.Format(" AND PROGRAM = N'{0}'", p_oParams.filter.searchprogram.Replace("'", "''"));

					// The country filter matches only address countries in DTSAFEUADDRESSLIST. It
					// does not match the citizen list. ID here is the outer alias of E.EUID.
					if (p_oParams.filter.searchcountry != null)
						sSQLPagination += string.Format(" AND EXISTS (SELECT 1 FROM DTSAFEUADDRESSLIST A WHERE A.EUID = ID AND A.COUNTRY = N'{0}')", p_oParams.filter.searchcountry.Replace("'", "''"));

					// The name filter matches either the main whole name or any alias whole name,
					// as a substring on both sides of the search text.
					if (p_oParams.filter.searchname != null)
						sSQLPagination += string.Format(" AND (NAME LIKE N'%{0}%' OR EXISTS (SELECT 1 FROM DTSAFEUNAMELIST N WHERE N.EUID = ID AND N.WHOLENAME LIKE N'%{0}%'))", p_oParams.filter.searchname.Replace("'", "''"));

					if (p_oParams.filter.searchidnumber != null)
						sSQLPagination += string.Format(" AND EXISTS (SELECT 1 FROM DTSAFEUPASSPORTLIST P WHERE P.EUID = ID AND P.PASSPORTNUM LIKE N'%{0}%')", p_oParams.filter.searchidnumber.Replace("'", "''"));

					if (p_oParams.filter.searchaddress != null)
						sSQLPagination += string.Format(" AND EXISTS (SELECT 1 FROM DTSAFEUADDRESSLIST A WHERE A.EUID = ID AND A.STREET LIKE N'%{0}%')", p_oParams.filter.searchaddress.Replace("'", "''"));

					if (p_oParams.filter.searchpostalcode != null)
						sSQLPagination += string.Format(" AND EXISTS (SELECT 1 FROM DTSAFEUADDRESSLIST A WHERE A.EUID = ID AND A.ZIPCODE LIKE N'%{0}%')", p_oParams.filter.searchpostalcode.Replace("'", "''"));

					if (p_oParams.filter.searchcity != null)
						sSQLPagination += string.Format(" AND EXISTS (SELECT 1 FROM DTSAFEUADDRESSLIST A WHERE A.EUID = ID AND A.CITY LIKE N'%{0}%')", p_oParams.filter.searchcity.Replace("'", "''"));
				}

				sSQL += " FROM DTSAFEUENTITY E";

				// The count wraps the same select and WHERE as the page query, so the total
				// reflects the filters but ignores paging.
				if (p_oParams.bGetCount)
				{
					oCommand.CommandText = string.Format("SELECT COUNT(*) AS NB FROM ({0}) T WHERE {1}", sSQL, sSQLPagination);
					oResultSet = oCommand.Execute(out RecordsAffected, Type.Missing, -1);
					if (!oResultSet.EOF)
						p_itotalRecords = (int)oResultSet["NB"];
					oResultSet.Close();
					oResultSet = null;
				}

				// Only a name shaped like an identifier (a letter or underscore first, then
				// letters, digits or underscores) is used as the ORDER BY column. Any other value,
				// or null, falls back to ID.
				string sSortColumn = (p_oParams.sortedColumn != null && Regex.IsMatch(p_oParams.sortedColumn, "^[A-Za-z_][A-Za-z0-9_]*$")) ? p_oParams.sortedColumn : "ID";
				// Any value other than DESC, ignoring case and surrounding spaces, sorts
				// ascending.
				string sSortOrder = (p_oParams.sortOrder != null && p_oParams.sortOrder.Trim().Equals("DESC", StringComparison.OrdinalIgnoreCase)) ? "DESC" : "ASC";
				sSQLSort = sSortColumn + (" " + sSortOrder);
				// ROW_NUMBER is computed after filtering, so the BETWEEN bounds select a 1-based
				// row window. For currentPage 3 and pageSize 20, the bounds are (3-1)*20+1 = 41
				// and 3*20 = 60.
				oCommand.CommandText = string.Format("SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY {0}) SQLROWNUM, T.* from (" + sSQL + ") T WHERE " + sSQLPagination + ") TAB  WHERE TAB.SQLROWNUM BETWEEN " + ((p_oParams.currentPage - 1) * p_oParams.pageSize + 1).ToString() + " AND " + ((p_oParams.currentPage * p_oParams.pageSize)).ToString() + "", sSQLSort);

				oResultSet = oCommand.Execute(out RecordsAffected, Type.Missing, -1);
				while (!oResultSet.EOF)
				{
					EuIdentity lItem = new EuIdentity();
					
					// DBNull scalar columns become empty strings, unlike the detail lists below,
					// which become null.
					lItem.id = (object)oResultSet["ID"] != System.DBNull.Value ? oResultSet["ID"].ToString() : "";
					lItem.name = (object)oResultSet["NAME"] != System.DBNull.Value ? oResultSet["NAME"].Trim() : "";
					lItem.type = (object)oResultSet["TYPE"] != System.DBNull.Value ? oResultSet["TYPE"].ToString() : "";
					lItem.program = (object)oResultSet["PROGRAM"] != System.DBNull.Value ? oResultSet["PROGRAM"].ToString() : ""; 

					if (p_oParams.filter != null && p_oParams.filter.searchinfos)
					{
						lItem.legalbasis = (object)oResultSet["LEGAL_BASIS"] != System.DBNull.Value ? oResultSet["LEGAL_BASIS"].ToString() : "";
						// Dates are shown as short dates in the logged-in user's culture, taken
						// from GetUserLanguageCulture.
						lItem.regdate = ((object)oResultSet["REG_DATE"] != System.DBNull.Value) ? ((DateTime)oResultSet["REG_DATE"]).ToString("d", oCultureServeur) : "";
						lItem.pdflink = (object)oResultSet["PDF_LINK"] != System.DBNull.Value ? oResultSet["PDF_LINK"].ToString() : "";
						lItem.remarks = (object)oResultSet["REMARK"] != System.DBNull.Value ? oResultSet["REMARK"].ToString() : "";
						lItem.publishdate = ((object)oResultSet["PUBLISHDATE"] != System.DBNull.Value) ? ((DateTime)oResultSet["PUBLISHDATE"]).ToString("d", oCultureServeur) : "";
						// A DBNull column means the entity has no child rows, so the list stays
						// null rather than empty.
						if ((object)oResultSet["CITIZEN"] == System.DBNull.Value)
							lItem.citizen = null;
						else
						{
							string[] sCitizenList = ((string)oResultSet["CITIZEN"]).Split('µ');
							lItem.citizen = new List<string>();
							for (int i = 0; i <= sCitizenList.Length - 1; i++)
							{
								lItem.citizen.Add(sCitizenList[i].Trim());
							}
						}

						if ((object)oResultSet["ALIASLIST"] == System.DBNull.Value)
							lItem.aliaslist = null;
						else
						{
							string[] sAliasList = ((string)oResultSet["ALIASLIST"]).Split('µ');
							lItem.aliaslist = new List<EuIdentityAlias>();
							for (int i = 0; i <= sAliasList.Length - 1; i++)
							{
								// Fields are read by fixed position in the same order the SQL
								// packed them: lastname, firstname, middlename, wholename, title,
								// namefunc, gender, language. A field equal to _NULL_ becomes
								// null, and any other field is trimmed.
								string[] sAlias = sAliasList[i].Split('~');
								EuIdentityAlias lAlias = new EuIdentityAlias();
								lAlias.lastname = (sAlias[0] == _NULL_ ? null : sAlias[0].Trim());
								lAlias.firstname = (sAlias[1] == _NULL_ ? null : sAlias[1].Trim());
								lAlias.middlename = (sAlias[2] == _NULL_ ? null : sAlias[2].Trim());
								lAlias.wholename = (sAlias[3] == _NULL_ ? null : sAlias[3].Trim());
								lAlias.title = (sAlias[4] == _NULL_ ? null : sAlias[4].Trim());
								lAlias.namefunc = (sAlias[5] == _NULL_ ? null : sAlias[5].Trim());
								lAlias.gender = (sAlias[6] == _NULL_ ? null : sAlias[6].Trim());
								lAlias.language = (sAlias[7] == _NULL_ ? null : sAlias[7].Trim());
								lItem.aliaslist.Add(lAlias);
							}
						}

						if ((object)oResultSet["IDLIST"] == System.DBNull.Value)
							lItem.idlist = null;
						else
						{
							string[] sIdList = ((string)oResultSet["IDLIST"]).Split('µ');
							lItem.idlist = new List<EuIdentityId>();
							for (int i = 0; i <= sIdList.Length - 1; i++)
							{
								// Splits each number~country pair, in the order the SQL built it.
								string[] sId = sIdList[i].Split('~');
								EuIdentityId lId = new EuIdentityId();
								lId.num = (sId[0] == _NULL_ ? null : sId[0].Trim());
								lId.country = (sId[1] == _NULL_ ? null : sId[1].Trim());
								lItem.idlist.Add(lId);
							}
						}

						if ((object)oResultSet["ADDRESSLIST"] == System.DBNull.Value)
							lItem.addresslist = null;
						else
						{
							string[] sAddressList = ((string)oResultSet["ADDRESSLIST"]).Split('µ');
							lItem.addresslist = new List<EuIdentityAddress>();
							for (int i = 0; i <= sAddressList.Length - 1; i++)
							{
								// The six address fields map by position in SQL order: street,
								// addressnum, postalcode (from ZIPCODE), city, country, other.
								string[] sAddress = sAddressList[i].Split('~');
								EuIdentityAddress lAddress = new EuIdentityAddress();
								lAddress.street = (sAddress[0] == _NULL_ ? null : sAddress[0].Trim());
								lAddress.addressnum = (sAddress[1] == _NULL_ ? null : sAddress[1].Trim());
								lAddress.postalcode = (sAddress[2] == _NULL_ ? null : sAddress[2].Trim());
								lAddress.city = (sAddress[3] == _NULL_ ? null : sAddress[3].Trim());
								lAddress.country = (sAddress[4] == _NULL_ ? null : sAddress[4].Trim());
								lAddress.other = (sAddress[5] == _NULL_ ? null : sAddress[5].Trim());
								lItem.addresslist.Add(lAddress);
							}
						}

						if ((object)oResultSet["BIRTHLIST"] == System.DBNull.Value)
							lItem.birthlist = null;
						else
						{
							string[] sBirthList = ((string)oResultSet["BIRTHLIST"]).Split('µ');
							lItem.birthlist = new List<EuIdentityBirth>();
							for (int i = 0; i <= sBirthList.Length - 1; i++)
							{
								string[] sBirth = sBirthList[i].Split('~');
								EuIdentityBirth lBirth = new EuIdentityBirth();
								// The invariant yyyy-MM-dd text from SQL is parsed and then
								// reformatted as a short date in the user's culture. For example,
								// 1970-05-02 displays as 02/05/1970 under fr-FR.
								lBirth.birthdate = (sBirth[0] == _NULL_ ? null : DateTime.ParseExact(sBirth[0], "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture).ToString("d", oCultureServeur));
								lBirth.place = (sBirth[1] == _NULL_ ? null : sBirth[1].Trim());
								lBirth.country = (sBirth[2] == _NULL_ ? null : sBirth[2].Trim());
								lItem.birthlist.Add(lBirth);
							}
						}
					}
					lsItems.Add(lItem);
					oResultSet.MoveNext();
				}
				// The connection is closed here only on the success path. The catch block handles
				// closing on failure.
				oCommand = null;
				oConnection.Close();
				oConnection = null;
			}
			catch (Exception ex)
			{
				// Closes the connection only if it is still open, because the failure may have
				// happened before or after Open, and then rethrows the exception to the caller.
				if (oConnection != null && oConnection.State == (Int32)ObjectStateEnum.adStateOpen)
					oConnection.Close();
				throw ex;
			}
			
			return lsItems;
		}
	}
}

/*
 * Builds two kinds of text output: one-line JSON status records written to a report stream, and
 * SQL INSERT statements for child rows (entry charges, entry interest, entry-details charges and
 * remittance transaction status). The m_GenRpt overloads write a "created" record when no error
 * text is passed and a "rejected" record carrying the escaped error otherwise. Each m_GetSqlFor*
 * method reads the public properties of its object by reflection, turns each property name into a
 * column name through its matching m_FormatSql*ColName method, and renders each value as an SQL
 * literal by its CLR type. Column names are renamed or cut to at most 29 or 30 characters,
 * depending on the formatter. The parent key column always goes last, filled with a literal token
 * or, for entry-details charges, with an expression chosen by DsnFiType.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Transactions;
using System.Web;
using System.Xml.Serialization;
using System.Data;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Globalization;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace DTSBANKSTATEMENT {
	public partial class IMPSTMT {

		//** private methods
		private void m_GenRpt(StreamWriter p_streamReport, MessageSts p_oMsg, string p_strErrMess = null) {
			// Builds the status record for a whole message: message id, BIC, entry count and
			// creation time, followed by the status. Only the error text goes through JSON
			// escaping; the other values are copied in as they are.
			StringBuilder l_szOutput = new StringBuilder(256);
			l_szOutput.Append("{");
			l_szOutput.Append("\"messageid\":\"");
			l_szOutput.Append(p_oMsg.MessageIdentification);
			l_szOutput.Append("\", ");
			l_szOutput.Append("\"bicbank\":\"");
			l_szOutput.Append(p_oMsg.MessageBIC);
			l_szOutput.Append("\",");
			l_szOutput.Append("\"nbrentry\":\"");
			l_szOutput.Append(p_oMsg.MsgNbrEntry);
			l_szOutput.Append("\",");
			l_szOutput.Append("\"creadate\":\"");
			// The invariant culture and the fixed pattern keep the timestamp in the same 24-hour,
			// dash-separated shape whatever the culture of the machine running the import.
			l_szOutput.Append(p_oMsg.CreationDateTime.ToString("yyyy-MM-dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo));
			l_szOutput.Append("\",");
			// A null error text marks success; any other value, including an empty string,
			// produces a "rejected" record with an "error" field.
			if(p_strErrMess == null) {
				l_szOutput.Append("\"status\":\"created\"");
			} else {
				// The verbatim string puts a line break and indentation between "status" and
				// "error". JSON treats these as whitespace, so the record stays valid but spans
				// two lines. JavaScriptStringEncode escapes quotes, backslashes and control
				// characters in the message so it cannot close the string early.
				l_szOutput.AppendFormat(@"""status"":""rejected"",
                                      ""error"":""{0}""", HttpUtility.JavaScriptStringEncode(p_strErrMess));
			}
			l_szOutput.Append("}"); //----> end of json object
			// Only the object itself is written, with no comma or newline after it. Any separator
			// between records written to the same stream has to come from the caller.
			p_streamReport.Write(l_szOutput.ToString());

		} //--> end of m_GenRpt

		/// <summary>
		/// Report overload: same layout as the message record, with account fields (IBAN, report
		/// id, BIC, owner, currency) in place of the message fields. The key "bicbank" is filled
		/// from ReportBICAccount here.
		/// </summary>
		private void m_GenRpt(StreamWriter p_streamReport, Report p_oRpt, string p_strErrMess = null) {
			StringBuilder l_szOutput = new StringBuilder(256);
			l_szOutput.Append("{");
			l_szOutput.Append("\"ibanaccountid\":\"");
			// The IBAN and the other account fields are written unescaped, so a value containing a
			// double quote would end up inside the JSON text as it is.
			l_szOutput.Append(p_oRpt.IBANAccountId);
			l_szOutput.Append("\", ");
			l_szOutput.Append("\"reportid\":\"");
			l_szOutput.Append(p_oRpt.ReportId);
			l_szOutput.Append("\",");
			l_szOutput.Append("\"bicbank\":\"");
			l_szOutput.Append(p_oRpt.ReportBICAccount);
			l_szOutput.Append("\",");
			l_szOutput.Append("\"cptecompany\":\"");
			l_szOutput.Append(p_oRpt.ReportAccountOwner);
			l_szOutput.Append("\",");
			l_szOutput.Append("\"cptecurrency\":\"");
			l_szOutput.Append(p_oRpt.AccountCurrency);
			l_szOutput.Append("\",");
			l_szOutput.Append("\"nbrentry\":\"");
			// The entry count is written inside quotes, so readers of the report see it as a JSON
			// string, not a number.
			l_szOutput.Append(p_oRpt.ReportNbrEntry);
			l_szOutput.Append("\",");
			l_szOutput.Append("\"creadate\":\"");
			l_szOutput.Append(p_oRpt.CreationDateTime.ToString("yyyy-MM-dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo));
			l_szOutput.Append("\",");
			if(p_strErrMess == null) {
				l_szOutput.Append("\"status\":\"created\"");
			} else {
				l_szOutput.AppendFormat(@"""status"":""rejected"",
                                      ""error"":""{0}""", HttpUtility.JavaScriptStringEncode(p_strErrMess));
			}
			l_szOutput.Append("}"); //----> end of json object
			p_streamReport.Write(l_szOutput.ToString());

		} //--> end of m_GenRpt

		/// <summary>
		/// Notification overload: the same field order as the report record, except that the id key
		/// is "ntfid" instead of "reportid" and the values come from the Ntf-prefixed members.
		/// </summary>
		private void m_GenRpt(StreamWriter p_streamReport, Notification p_oNtf, string p_strErrMess = null) {
			StringBuilder l_szOutput = new StringBuilder(256);
			l_szOutput.Append("{");
			l_szOutput.Append("\"ibanaccountid\":\"");
			l_szOutput.Append(p_oNtf.IBANAccountId);
			l_szOutput.Append("\", ");
			l_szOutput.Append("\"ntfid\":\"");
			l_szOutput.Append(p_oNtf.NotificationId);
			l_szOutput.Append("\",");
			l_szOutput.Append("\"bicbank\":\"");
			l_szOutput.Append(p_oNtf.NtfBICAccount);
			l_szOutput.Append("\",");
			l_szOutput.Append("\"cptecompany\":\"");
			l_szOutput.Append(p_oNtf.NtfAccountOwner);
			l_szOutput.Append("\",");
			l_szOutput.Append("\"cptecurrency\":\"");
			l_szOutput.Append(p_oNtf.AccountCurrency);
			l_szOutput.Append("\",");
			l_szOutput.Append("\"nbrentry\":\"");
			// The count is quoted here as well, matching the other two overloads, so all record
			// kinds share one shape.
			l_szOutput.Append(p_oNtf.NtfNbrEntry);
			l_szOutput.Append("\",");
			l_szOutput.Append("\"creadate\":\"");
			l_szOutput.Append(p_oNtf.CreationDateTime.ToString("yyyy-MM-dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo));
			l_szOutput.Append("\",");
			if(p_strErrMess == null) {
				l_szOutput.Append("\"status\":\"created\"");
			} else {
				l_szOutput.AppendFormat(@"""status"":""rejected"",
                                      ""error"":""{0}""", HttpUtility.JavaScriptStringEncode(p_strErrMess));
			}
			l_szOutput.Append("}"); //----> end of json object
			p_streamReport.Write(l_szOutput.ToString());

		} //--> end of m_GenRpt

		//-> methods to format column names
		private string m_FormatSqlEntryDetailsRptColName(string p_strColName) {
			// Upper-cases the property name, replaces the few names listed below with fixed short
			// column names, and cuts any other name to its first 30 characters. A name of 30
			// characters or fewer passes through upper-cased and otherwise unchanged.
			string l_strFormatedColName = p_strColName.ToUpper();
			// Without this case the 35-character name would be cut to
			// "STRUCTUREDREMITTANCEINFORMATIO", which would also make the CODE and REF variants
			// collide. The explicit mapping keeps the two columns distinct.
			if(string.Compare(l_strFormatedColName, "STRUCTUREDREMITTANCEINFORMATIONCODE") == 0) {
				l_strFormatedColName = "STRUCTUREDREMITTANCEINFOCODE";
			} else if(string.Compare(l_strFormatedColName, "STRUCTUREDREMITTANCEINFORMATIONREF") == 0) {
				l_strFormatedColName = "STRUCTUREDREMITTANCEINFOREF";
			} else if(string.Compare(p_strColName, "BTCInternalCode") == 0) {
				l_strFormatedColName = "BTCINTERNE";
			} else {
				//--> standard col name formating
				if(l_strFormatedColName.Length > 30)
					l_strFormatedColName = l_strFormatedColName.Substring(0, 30);
			}
			// The result is always upper case and, outside the explicit mappings, never longer
			// than 30 characters.
			return l_strFormatedColName;
		} //<-- end of m_FormatSqlEntryDetailsRptColName

		/// <summary>
		/// Notification counterpart of the entry-details formatter. It applies the same rules and
		/// the same 30-character cut, plus one extra rename for the return-information date.
		/// </summary>
		private string m_FormatSqlEntryDetailsNtfColName(string p_strColName) {
			string l_strFormatedColName = p_strColName.ToUpper();
			if (string.Compare(l_strFormatedColName, "STRUCTUREDREMITTANCEINFORMATIONCODE") == 0) {
				l_strFormatedColName = "STRUCTUREDREMITTANCEINFOCODE";
			} else if (string.Compare(l_strFormatedColName, "STRUCTUREDREMITTANCEINFORMATIONREF") == 0) {
				l_strFormatedColName = "STRUCTUREDREMITTANCEINFOREF";
			} else if (string.Compare(l_strFormatedColName, "RETURNINFORMATIONTRANSACTIONINITIALDATE") == 0) {
				l_strFormatedColName = "RETURNINFORMATIONTRANSINITDATE";
			} else if (string.Compare(p_strColName, "BTCInternalCode") == 0) {
				l_strFormatedColName = "BTCINTERNE";
			} else {
				//--> standard col name formating
				if (l_strFormatedColName.Length > 30)
					l_strFormatedColName = l_strFormatedColName.Substring(0, 30);
			}
			return l_strFormatedColName;
		} //<-- end of m_FormatSqlEntryDetailsNtfColName

		/// <summary>
		/// Maps charge property names to column names for the report charges table. Names that
		/// carry a CHARGES prefix lose it, and names that match none of the cases are cut to 29
		/// characters, one fewer than the details formatters allow.
		/// </summary>
		private string m_FormatSqlEntryChargesRptColName(string p_strColName) {
			string l_strFormatedColName = p_strColName.ToUpper();
			// TOTALCHARGESANDTAXAMOUNT is 24 characters, already under the limit. The rename comes
			// from the explicit mapping, not from the length rule.
			if(string.Compare(l_strFormatedColName, "TOTALCHARGESANDTAXAMOUNT") == 0) {
				l_strFormatedColName = "TOTALCHGANDTAXAMOUNT";
			} else if(string.Compare(l_strFormatedColName, "TOTALCHARGESANDTAXCURRENCY") == 0) {
				l_strFormatedColName = "TOTALCHGANDTAXCURRENCY";
			} else if(string.Compare(l_strFormatedColName, "CHARGESTYPE") == 0) {
				l_strFormatedColName = "TYPE";
			} else if(string.Compare(l_strFormatedColName, "CHARGESAMOUNT") == 0) {
				l_strFormatedColName = "AMOUNT";
			} else if(string.Compare(l_strFormatedColName, "CHARGESCURRENCY") == 0) {
				l_strFormatedColName = "CURRENCY";
			} else if(string.Compare(l_strFormatedColName, "CREDITDEBITINDICATOR") == 0) {
				l_strFormatedColName = "CREDITINDICATOR";
			} else if(string.Compare(l_strFormatedColName, "CHARGESRATE") == 0) {
				l_strFormatedColName = "RATE";
			} else if(string.Compare(l_strFormatedColName, "CHARGESBEARER") == 0) {
				l_strFormatedColName = "BEARER";
			} else {
				//--> standard col name formating
				if(l_strFormatedColName.Length > 29)
					l_strFormatedColName = l_strFormatedColName.Substring(0, 29);
			}
			return l_strFormatedColName;
		} //<-- end of m_FormatSqlEntryChargesRptColName

		/// <summary>
		/// Notification charges formatter, with the same table of renames and the same 29-character
		/// cut as the report version. Changing one without the other makes the two charge tables
		/// receive different column names.
		/// </summary>
		private string m_FormatSqlEntryChargesNtfColName(string p_strColName) {
			string l_strFormatedColName = p_strColName.ToUpper();
			if (string.Compare(l_strFormatedColName, "TOTALCHARGESANDTAXAMOUNT") == 0) {
				l_strFormatedColName = "TOTALCHGANDTAXAMOUNT";
			} else if (string.Compare(l_strFormatedColName, "TOTALCHARGESANDTAXCURRENCY") == 0) {
				l_strFormatedColName = "TOTALCHGANDTAXCURRENCY";
			} else if (string.Compare(l_strFormatedColName, "CHARGESTYPE") == 0) {
				l_strFormatedColName = "TYPE";
			} else if (string.Compare(l_strFormatedColName, "CHARGESAMOUNT") == 0) {
				l_strFormatedColName = "AMOUNT";
			} else if (string.Compare(l_strFormatedColName, "CHARGESCURRENCY") == 0) {
				l_strFormatedColName = "CURRENCY";
			} else if (string.Compare(l_strFormatedColName, "CREDITDEBITINDICATOR") == 0) {
				l_strFormatedColName = "CREDITINDICATOR";
			} else if (string.Compare(l_strFormatedColName, "CHARGESRATE") == 0) {
				l_strFormatedColName = "RATE";
			} else if (string.Compare(l_strFormatedColName, "CHARGESBEARER") == 0) {
				l_strFormatedColName = "BEARER";
			} else {
				//--> standard col name formating
				if (l_strFormatedColName.Length > 29)
					l_strFormatedColName = l_strFormatedColName.Substring(0, 29);
			}
			return l_strFormatedColName;
		} //<-- end of m_FormatSqlEntryChargesNtfColName

		/// <summary>
		/// Maps interest property names: the INTEREST prefix is dropped for amount, currency and
		/// type, CREDITDEBITINDICATOR becomes CREDITINDICATOR, and any other name is cut to 29
		/// characters.
		/// </summary>
		private string m_FormatSqlEntryInterestRptColName(string p_strColName) {
			string l_strFormatedColName = p_strColName.ToUpper();
			if(string.Compare(l_strFormatedColName, "INTERESTAMOUNT") == 0) {
				l_strFormatedColName = "AMOUNT";
			} else if(string.Compare(l_strFormatedColName, "INTERESTCURRENCY") == 0) {
				l_strFormatedColName = "CURRENCY";
			} else if(string.Compare(l_strFormatedColName, "CREDITDEBITINDICATOR") == 0) {
				l_strFormatedColName = "CREDITINDICATOR";
			} else if(string.Compare(l_strFormatedColName, "INTERESTTYPE") == 0) {
				l_strFormatedColName = "TYPE";
			} else {
				//--> standard col name formating
				if(l_strFormatedColName.Length > 29)
					l_strFormatedColName = l_strFormatedColName.Substring(0, 29);
			}
			return l_strFormatedColName;
		} //<-- end of m_FormatSqlEntryInterestRptColName

		/// <summary>
		/// Formatter for remittance transaction status columns. Two long names are shortened by
		/// hand, and all others are cut to 30 characters.
		/// </summary>
		private string m_FormatSqlRemittanceTrnStsColName(string p_strColName) {
			string l_strFormatedColName = p_strColName.ToUpper();
			// ORIGINALTRANSACTIONREQEXECUTIONDATE has 35 characters; a plain cut would give
			// "ORIGINALTRANSACTIONREQEXECUTIO", so it is mapped to the 27-character
			// "ORIGINALTRNREQEXECUTIONDATE".
			if(string.Compare(l_strFormatedColName, "ORIGINALTRANSACTIONREQEXECUTIONDATE") == 0) {
				l_strFormatedColName = "ORIGINALTRNREQEXECUTIONDATE";
			} else if(string.Compare(l_strFormatedColName, "ORIGINALTRANSACTIONEQUIVALENTAMOUNTCURRENCY") == 0) {
				l_strFormatedColName = "ORIGINALTRNEQUIVALENTAMOUNTCUR";
			} else {
				//--> standard col name formating
				if(l_strFormatedColName.Length > 30)
					l_strFormatedColName = l_strFormatedColName.Substring(0, 30);
			}
			return l_strFormatedColName;
		} //<-- end of m_FormatSqlRemittanceTrnStsColName

		/// <summary>
		/// Notification interest formatter, identical in renames and 29-character cut to the report
		/// interest formatter.
		/// </summary>
		private string m_FormatSqlEntryInterestNtfColName(string p_strColName) {
			string l_strFormatedColName = p_strColName.ToUpper();
			if (string.Compare(l_strFormatedColName, "INTERESTAMOUNT") == 0) {
				l_strFormatedColName = "AMOUNT";
			} else if (string.Compare(l_strFormatedColName, "INTERESTCURRENCY") == 0) {
				l_strFormatedColName = "CURRENCY";
			} else if (string.Compare(l_strFormatedColName, "CREDITDEBITINDICATOR") == 0) {
				l_strFormatedColName = "CREDITINDICATOR";
			} else if (string.Compare(l_strFormatedColName, "INTERESTTYPE") == 0) {
				l_strFormatedColName = "TYPE";
			} else {
				//--> standard col name formating
				if (l_strFormatedColName.Length > 29)
					l_strFormatedColName = l_strFormatedColName.Substring(0, 29);
			}
			return l_strFormatedColName;
		} //<-- end of m_FormatSqlEntryInterestNtfColName

		/// <summary>
		/// Formatter for entry-details charges (report side). It has the same rename table and
		/// 29-character cut as the entry-level charges formatters.
		/// </summary>
		private string m_FormatSqlEntryDetailsChargesRptColName(string p_strColName) {
			string l_strFormatedColName = p_strColName.ToUpper();
			if(string.Compare(l_strFormatedColName, "TOTALCHARGESANDTAXAMOUNT") == 0) {
				l_strFormatedColName = "TOTALCHGANDTAXAMOUNT";
			} else if(string.Compare(l_strFormatedColName, "TOTALCHARGESANDTAXCURRENCY") == 0) {
				l_strFormatedColName = "TOTALCHGANDTAXCURRENCY";
			} else if(string.Compare(l_strFormatedColName, "CHARGESTYPE") == 0) {
				l_strFormatedColName = "TYPE";
			} else if(string.Compare(l_strFormatedColName, "CHARGESAMOUNT") == 0) {
				l_strFormatedColName = "AMOUNT";
			} else if(string.Compare(l_strFormatedColName, "CHARGESCURRENCY") == 0) {
				l_strFormatedColName = "CURRENCY";
			} else if(string.Compare(l_strFormatedColName, "CREDITDEBITINDICATOR") == 0) {
				l_strFormatedColName = "CREDITINDICATOR";
			} else if(string.Compare(l_strFormatedColName, "CHARGESRATE") == 0) {
				l_strFormatedColName = "RATE";
			} else if(string.Compare(l_strFormatedColName, "CHARGESBEARER") == 0) {
				l_strFormatedColName = "BEARER";
			} else {
				//--> standard col name formating
				if(l_strFormatedColName.Length > 29)
					l_strFormatedColName = l_strFormatedColName.Substring(0, 29);
			}
			return l_strFormatedColName;
		} //<-- end of m_FormatSqlEntryDetailsChargesRptColName

		/// <summary>
		/// Notification entry-details charges formatter. m_GetSqlForEntryDetailsCharges uses it to
		/// name the DTSACCTNTF_ED_CHRGS columns.
		/// </summary>
		private string m_FormatSqlEntryDetailsChargesNtfColName(string p_strColName) {
			string l_strFormatedColName = p_strColName.ToUpper();
			if (string.Compare(l_strFormatedColName, "TOTALCHARGESANDTAXAMOUNT") == 0) {
				l_strFormatedColName = "TOTALCHGANDTAXAMOUNT";
			} else if (string.Compare(l_strFormatedColName, "TOTALCHARGESANDTAXCURRENCY") == 0) {
				l_strFormatedColName = "TOTALCHGANDTAXCURRENCY";
			} else if (string.Compare(l_strFormatedColName, "CHARGESTYPE") == 0) {
				l_strFormatedColName = "TYPE";
			} else if (string.Compare(l_strFormatedColName, "CHARGESAMOUNT") == 0) {
				l_strFormatedColName = "AMOUNT";
			} else if (string.Compare(l_strFormatedColName, "CHARGESCURRENCY") == 0) {
				l_strFormatedColName = "CURRENCY";
			} else if (string.Compare(l_strFormatedColName, "CREDITDEBITINDICATOR") == 0) {
				l_strFormatedColName = "CREDITINDICATOR";
			} else if (string.Compare(l_strFormatedColName, "CHARGESRATE") == 0) {
				l_strFormatedColName = "RATE";
			} else if (string.Compare(l_strFormatedColName, "CHARGESBEARER") == 0) {
				l_strFormatedColName = "BEARER";
			} else {
				//--> standard col name formating
				if (l_strFormatedColName.Length > 29)
					l_strFormatedColName = l_strFormatedColName.Substring(0, 29);
			}
			return l_strFormatedColName;
		} //<-- end of m_FormatSqlEntryDetailsChargesNtfColName

		/// <summary>
		/// Entry-details interest formatter (report side), with the same rules as the entry-level
		/// interest formatters.
		/// </summary>
		private string m_FormatSqlEntryDetailsInterestRptColName(string p_strColName) {
			string l_strFormatedColName = p_strColName.ToUpper();
			if(string.Compare(l_strFormatedColName, "INTERESTAMOUNT") == 0) {
				l_strFormatedColName = "AMOUNT";
			} else if(string.Compare(l_strFormatedColName, "INTERESTCURRENCY") == 0) {
				l_strFormatedColName = "CURRENCY";
			} else if(string.Compare(l_strFormatedColName, "CREDITDEBITINDICATOR") == 0) {
				l_strFormatedColName = "CREDITINDICATOR";
			} else if(string.Compare(l_strFormatedColName, "INTERESTTYPE") == 0) {
				l_strFormatedColName = "TYPE";
			} else {
				//--> standard col name formating
				if(l_strFormatedColName.Length > 29)
					l_strFormatedColName = l_strFormatedColName.Substring(0, 29);
			}
			return l_strFormatedColName;
		} //<-- end of m_FormatSqlEntryDetailsInterestRptColName

		/// <summary>
		/// Notification entry-details interest formatter, with the same rules again.
		/// </summary>
		private string m_FormatSqlEntryDetailsInterestNtfColName(string p_strColName) {
			string l_strFormatedColName = p_strColName.ToUpper();
			if (string.Compare(l_strFormatedColName, "INTERESTAMOUNT") == 0) {
				l_strFormatedColName = "AMOUNT";
			} else if (string.Compare(l_strFormatedColName, "INTERESTCURRENCY") == 0) {
				l_strFormatedColName = "CURRENCY";
			} else if (string.Compare(l_strFormatedColName, "CREDITDEBITINDICATOR") == 0) {
				l_strFormatedColName = "CREDITINDICATOR";
			} else if (string.Compare(l_strFormatedColName, "INTERESTTYPE") == 0) {
				l_strFormatedColName = "TYPE";
			} else {
				//--> standard col name formating
				if (l_strFormatedColName.Length > 29)
					l_strFormatedColName = l_strFormatedColName.Substring(0, 29);
			}
			return l_strFormatedColName;
		} //<-- end of m_FormatSqlEntryDetailsInterestNtfColName

		//-> sql for arrays
		private string m_GetSqlForEntryCharges(EntryChargesNtf p_oEntryCharges) {
			// Builds one INSERT statement for a notification entry charge. The column list and the
			// value list are built side by side in two builders and joined at the end into the
			// output builder.
			StringBuilder l_szSqlOutput = new StringBuilder(256);
			StringBuilder l_szSqlColNames = new StringBuilder(256);
			StringBuilder l_szSqlValues = new StringBuilder(256);
			//-> basic using reflexion object
			PropertyInfo[] l_aPropObjs = p_oEntryCharges.GetType().GetProperties();
			// Each property adds to both builders at once, or to neither. So the columns and
			// values stay in matching positions whatever order GetProperties returns them in.
			foreach(PropertyInfo l_oPropObj in l_aPropObjs) {
				//--> translate tags for each class instances
				string l_strColName = m_FormatSqlEntryChargesNtfColName(l_oPropObj.Name);
				// The type check is an exact match. Nullable types or other types do not match
				// these branches and fall to the final int branch.
				if(l_oPropObj.PropertyType == typeof(string)) {
					//--> is a string type
					string l_szTmp = (string)l_oPropObj.GetValue(p_oEntryCharges);
					// A null or empty string leaves the column out of the statement altogether, so
					// the database default or NULL applies to it.
					if(string.IsNullOrEmpty(l_szTmp)) {
						//--> do not generate an empty value col
						continue;
					}
					//--> if not empty generate the insert part
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					l_szSqlValues.Append("'");
					// Single quotes are doubled so the value stays inside its SQL string literal.
					// Carriage returns and line feeds become the two-character text \r and \n, so
					// the stored value holds backslash sequences, not real line breaks. For
					// example, O'Neil becomes 'O''Neil'.
					l_szSqlValues.Append(l_szTmp.Replace("'", "''").Replace("\r", @"\r").Replace("\n", @"\n"));
					l_szSqlValues.Append("',");
				} else if(l_oPropObj.PropertyType == typeof(decimal)) {
					//--> is a decimal type
					decimal l_szTmp = (decimal)l_oPropObj.GetValue(p_oEntryCharges);
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					// The invariant culture always gives a dot as the decimal separator. For
					// example, 12.5 is written 12.5, never 12,5, which keeps the value from being
					// read as two list items.
					l_szSqlValues.Append(l_szTmp.ToString(CultureInfo.InvariantCulture));
					l_szSqlValues.Append(",");
				} else if(l_oPropObj.PropertyType == typeof(bool)) {
					//--> is a boolean type
					bool l_bTmp = (bool)l_oPropObj.GetValue(p_oEntryCharges);
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					// A bool becomes the number literal 1 or 0, not the words true or false.
					if(l_bTmp)
						l_szSqlValues.Append("1,");
					else
						l_szSqlValues.Append("0,");
				} else if(l_oPropObj.PropertyType == typeof(Int64)) {
					//--> is a long type
					Int64 l_i64Tmp = (Int64)l_oPropObj.GetValue(p_oEntryCharges);
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					// A long is appended as its plain decimal digits, without quotes.
					l_szSqlValues.Append(l_i64Tmp);
					l_szSqlValues.Append(",");
				} else if(l_oPropObj.PropertyType == typeof(DateTime)) {
					//--> is a date type
					DateTime l_ddTmp = (DateTime)l_oPropObj.GetValue(p_oEntryCharges);
					// default(DateTime) (DateTime.MinValue) counts as "not set", so the column is
					// left out just as it is for an empty string.
					if(l_ddTmp == default(DateTime)) {
						//--> don't add empty dates
						continue;
					}
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					// The backslash escapes make t, s and the quotes literal, producing the ODBC
					// timestamp escape {ts 'yyyy-MM-dd HH:mm:ss'}, which the driver reads
					// regardless of the server's date settings.
					l_szSqlValues.Append(l_ddTmp.ToString("{\\t\\s \\'yyyy-MM-dd HH:mm:ss\\'}", 
						DateTimeFormatInfo.InvariantInfo));
					l_szSqlValues.Append(",");
				} else {
					//--> is an int
					int l_iTmp = (int)l_oPropObj.GetValue(p_oEntryCharges);
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					l_szSqlValues.Append(l_iTmp);
					l_szSqlValues.Append(",");
				}
			} //--> end of foreach

			//--> generate insert
			if(l_szSqlValues.Length > 0) {
				// The statement is produced only when at least one value was added. That can fail
				// to happen only when every property is a string or DateTime that was skipped,
				// since the number and bool branches always add a value.
				l_szSqlOutput.Append("INSERT INTO DTSACCTNTF_E_CHRGS (");
				l_szSqlOutput.Append(l_szSqlColNames.ToString());
				// Every value above ends with a comma. Putting the key column IDENTRY last uses up
				// that trailing comma, so no trimming is needed.
				l_szSqlOutput.Append("IDENTRY) VALUES (");
				l_szSqlOutput.Append(l_szSqlValues.ToString());
				// The value for IDENTRY is the literal token $$IDENTRY$$, so this text has to have
				// the token replaced with a real id before it can run. The CRLF keeps each
				// statement on its own line when several are concatenated.
				l_szSqlOutput.Append("$$IDENTRY$$)\r\n");
			}

			// Returns an empty string when no column qualified, so callers can append the result
			// without checking.
			return l_szSqlOutput.ToString();
		} //<-- end of m_GetSqlForEntryCharges (Ntios)

		/// <summary>
		/// Report version of the charge INSERT. It differs from the notification version only in
		/// the column-name formatter and the target table DTSACCTRPT_E_CHRGS.
		/// </summary>
		private string m_GetSqlForEntryCharges(EntryChargesRpt p_oEntryCharges) {
			StringBuilder l_szSqlOutput = new StringBuilder(256);
			StringBuilder l_szSqlColNames = new StringBuilder(256);
			StringBuilder l_szSqlValues = new StringBuilder(256);
			//-> basic using reflexion object
			PropertyInfo[] l_aPropObjs = p_oEntryCharges.GetType().GetProperties();
			// As above, columns and values move in step, one property at a time.
			foreach(PropertyInfo l_oPropObj in l_aPropObjs) {
				//--> translate tags for each class instances
				string l_strColName = m_FormatSqlEntryChargesRptColName(l_oPropObj.Name);
				// The same type dispatch as the other builders: string, decimal, bool, long,
				// DateTime, and int for everything else.
				if(l_oPropObj.PropertyType == typeof(string)) {
					//--> is a string type
					string l_szTmp = (string)l_oPropObj.GetValue(p_oEntryCharges);
					if(string.IsNullOrEmpty(l_szTmp)) {
						//--> do not generate an empty value col
						continue;
					}
					//--> if not empty generate the insert part
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					l_szSqlValues.Append("'");
					// The same escaping as the notification builder: quotes doubled, CR and LF
					// turned into backslash text.
					l_szSqlValues.Append(l_szTmp.Replace("'", "''").Replace("\r", @"\r").Replace("\n", @"\n"));
					l_szSqlValues.Append("',");
				} else if(l_oPropObj.PropertyType == typeof(decimal)) {
					//--> is a decimal type
					decimal l_szTmp = (decimal)l_oPropObj.GetValue(p_oEntryCharges);
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					l_szSqlValues.Append(l_szTmp.ToString(CultureInfo.InvariantCulture));
					l_szSqlValues.Append(",");
				} else if(l_oPropObj.PropertyType == typeof(bool)) {
					//--> is a boolean type
					bool l_bTmp = (bool)l_oPropObj.GetValue(p_oEntryCharges);
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					if(l_bTmp)
						l_szSqlValues.Append("1,");
					else
						l_szSqlValues.Append("0,");
				} else if(l_oPropObj.PropertyType == typeof(Int64)) {
					//--> is a long type
					Int64 l_i64Tmp = (Int64)l_oPropObj.GetValue(p_oEntryCharges);
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					l_szSqlValues.Append(l_i64Tmp);
					l_szSqlValues.Append(",");
				} else if(l_oPropObj.PropertyType == typeof(DateTime)) {
					//--> is a date type
					DateTime l_ddTmp = (DateTime)l_oPropObj.GetValue(p_oEntryCharges);
					// An unset date is skipped, so it never appears as the year-1 minimum value.
					if(l_ddTmp == default(DateTime)) {
						//--> don't add empty dates
						continue;
					}
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					l_szSqlValues.Append(l_ddTmp.ToString("{\\t\\s \\'yyyy-MM-dd HH:mm:ss\\'}", 
						DateTimeFormatInfo.InvariantInfo));
					l_szSqlValues.Append(",");
				} else {
					//--> is an int
					int l_iTmp = (int)l_oPropObj.GetValue(p_oEntryCharges);
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					l_szSqlValues.Append(l_iTmp);
					l_szSqlValues.Append(",");
				}
			} //--> end of foreach

			//--> generate insert
			if(l_szSqlValues.Length > 0) {
				// Target table for report entry charges, keyed by IDENTRY like the notification
				// charges.
				l_szSqlOutput.Append("INSERT INTO DTSACCTRPT_E_CHRGS (");
				l_szSqlOutput.Append(l_szSqlColNames.ToString());
				l_szSqlOutput.Append("IDENTRY) VALUES (");
				l_szSqlOutput.Append(l_szSqlValues.ToString());
				l_szSqlOutput.Append("$$IDENTRY$$)\r\n");
			}

			return l_szSqlOutput.ToString();
		} //<-- end of m_GetSqlForEntryCharges (rpts)

		/// <summary>
		/// Builds the INSERT for one remittance transaction status object. Names are shortened by
		/// m_FormatSqlRemittanceTrnStsColName, and the parent key is IDRM instead of IDENTRY.
		/// </summary>
		private string m_GetSqlForRemittanceTrnSts(RemittanceTrnSts p_oRmTrnSts) {
			StringBuilder l_szSqlOutput = new StringBuilder(256);
			StringBuilder l_szSqlColNames = new StringBuilder(256);
			StringBuilder l_szSqlValues = new StringBuilder(256);
			//-> basic using reflexion object
			PropertyInfo[] l_aPropObjs = p_oRmTrnSts.GetType().GetProperties();
			// Reflection walks every public property of the runtime type. A property added to the
			// class becomes a column here automatically and must exist in
			// DTSACCTSTATUS_TRANSACTIONS.
			foreach(PropertyInfo l_oPropObj in l_aPropObjs) {
				//--> translate tags for each class instances
				string l_strColName = m_FormatSqlRemittanceTrnStsColName(l_oPropObj.Name);
				// The value rules are the same as in the charge builders: empty strings and unset
				// dates are left out, and the other types are always written.
				if(l_oPropObj.PropertyType == typeof(string)) {
					//--> is a string type
					string l_szTmp = (string)l_oPropObj.GetValue(p_oRmTrnSts);
					if(string.IsNullOrEmpty(l_szTmp)) {
						//--> do not generate an empty value col
						continue;
					}
					//--> if not empty generate the insert part
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					l_szSqlValues.Append("'");
					// Quote doubling is the only SQL escaping applied to text values.
					l_szSqlValues.Append(l_szTmp.Replace("'", "''").Replace("\r", @"\r").Replace("\n", @"\n"));
					l_szSqlValues.Append("',");
				} else if(l_oPropObj.PropertyType == typeof(decimal)) {
					//--> is a decimal type
					decimal l_szTmp = (decimal)l_oPropObj.GetValue(p_oRmTrnSts);
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					l_szSqlValues.Append(l_szTmp.ToString(CultureInfo.InvariantCulture));
					l_szSqlValues.Append(",");
				} else if(l_oPropObj.PropertyType == typeof(bool)) {
					//--> is a boolean type
					bool l_bTmp = (bool)l_oPropObj.GetValue(p_oRmTrnSts);
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					if(l_bTmp)
						l_szSqlValues.Append("1,");
					else
						l_szSqlValues.Append("0,");
				} else if(l_oPropObj.PropertyType == typeof(Int64)) {
					//--> is a long type
					Int64 l_i64Tmp = (Int64)l_oPropObj.GetValue(p_oRmTrnSts);
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					l_szSqlValues.Append(l_i64Tmp);
					l_szSqlValues.Append(",");
				} else if(l_oPropObj.PropertyType == typeof(DateTime)) {
					//--> is a date type
					DateTime l_ddTmp = (DateTime)l_oPropObj.GetValue(p_oRmTrnSts);
					// A status date left at its default is not sent, so the column keeps its
					// database default.
					if(l_ddTmp == default(DateTime)) {
						//--> don't add empty dates
						continue;
					}
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					l_szSqlValues.Append(l_ddTmp.ToString("{\\t\\s \\'yyyy-MM-dd HH:mm:ss\\'}", 
						DateTimeFormatInfo.InvariantInfo));
					l_szSqlValues.Append(",");
				} else {
					//--> is an int
					int l_iTmp = (int)l_oPropObj.GetValue(p_oRmTrnSts);
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					l_szSqlValues.Append(l_iTmp);
					l_szSqlValues.Append(",");
				}
			} //--> end of foreach

			//--> generate insert
			if(l_szSqlValues.Length > 0) {
				// Rows go to DTSACCTSTATUS_TRANSACTIONS; only the table, the key name and the
				// formatter differ from the entry builders.
				l_szSqlOutput.Append("INSERT INTO DTSACCTSTATUS_TRANSACTIONS (");
				l_szSqlOutput.Append(l_szSqlColNames.ToString());
				// IDRM closes the column list, using up the trailing comma left by the last value.
				l_szSqlOutput.Append("IDRM) VALUES (");
				l_szSqlOutput.Append(l_szSqlValues.ToString());
				// The matching token $$IDRM$$ fills the last value slot and must be replaced with
				// the parent id before the statement runs.
				l_szSqlOutput.Append("$$IDRM$$)\r\n");
			}

			return l_szSqlOutput.ToString();
		} //<-- end of m_GetSqlForRemittanceTrnSts

		/// <summary>
		/// Builds the INSERT for one notification entry interest object into DTSACCTNTF_E_INTEREST,
		/// using the notification interest formatter for column names.
		/// </summary>
		private string m_GetSqlForEntryInterest(EntryInterestNtf p_oEntryInterest) {
			StringBuilder l_szSqlOutput = new StringBuilder(256);
			StringBuilder l_szSqlColNames = new StringBuilder(256);
			StringBuilder l_szSqlValues = new StringBuilder(256);
			//-> basic using reflexion object
			PropertyInfo[] l_aPropObjs = p_oEntryInterest.GetType().GetProperties();
			// Columns and values are appended together, so they line up regardless of property
			// order.
			foreach(PropertyInfo l_oPropObj in l_aPropObjs) {
				//--> translate tags for each class instances
				string l_strColName = m_FormatSqlEntryInterestNtfColName(l_oPropObj.Name);
				if(l_oPropObj.PropertyType == typeof(string)) {
					//--> is a string type
					string l_szTmp = (string)l_oPropObj.GetValue(p_oEntryInterest);
					if(string.IsNullOrEmpty(l_szTmp)) {
						//--> do not generate an empty value col
						continue;
					}
					//--> if not empty generate the insert part
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					l_szSqlValues.Append("'");
					// The text escaping matches the other builders, so stored interest texts
					// follow the same \r and \n convention.
					l_szSqlValues.Append(l_szTmp.Replace("'", "''").Replace("\r", @"\r").Replace("\n", @"\n"));
					l_szSqlValues.Append("',");
				} else if(l_oPropObj.PropertyType == typeof(decimal)) {
					//--> is a decimal type
					decimal l_szTmp = (decimal)l_oPropObj.GetValue(p_oEntryInterest);
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					// A decimal interest amount such as 0.75 is written with a dot under every
					// culture.
					l_szSqlValues.Append(l_szTmp.ToString(CultureInfo.InvariantCulture));
					l_szSqlValues.Append(",");
				} else if(l_oPropObj.PropertyType == typeof(bool)) {
					//--> is a boolean type
					bool l_bTmp = (bool)l_oPropObj.GetValue(p_oEntryInterest);
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					if(l_bTmp)
						l_szSqlValues.Append("1,");
					else
						l_szSqlValues.Append("0,");
				} else if(l_oPropObj.PropertyType == typeof(Int64)) {
					//--> is a long type
					Int64 l_i64Tmp = (Int64)l_oPropObj.GetValue(p_oEntryInterest);
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					l_szSqlValues.Append(l_i64Tmp);
					l_szSqlValues.Append(",");
				} else if(l_oPropObj.PropertyType == typeof(DateTime)) {
					//--> is a date type
					DateTime l_ddTmp = (DateTime)l_oPropObj.GetValue(p_oEntryInterest);
					if(l_ddTmp == default(DateTime)) {
						//--> don't add empty dates
						continue;
					}
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					l_szSqlValues.Append(l_ddTmp.ToString("{\\t\\s \\'yyyy-MM-dd HH:mm:ss\\'}", 
						DateTimeFormatInfo.InvariantInfo));
					l_szSqlValues.Append(",");
				} else {
					//--> is an int
					int l_iTmp = (int)l_oPropObj.GetValue(p_oEntryInterest);
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					l_szSqlValues.Append(l_iTmp);
					l_szSqlValues.Append(",");
				}
			} //--> end of foreach

			//--> generate insert
			if(l_szSqlValues.Length > 0) {
				// The interest rows hang off the same IDENTRY key as the charges, so both take the
				// same $$IDENTRY$$ replacement.
				l_szSqlOutput.Append("INSERT INTO DTSACCTNTF_E_INTEREST (");
				l_szSqlOutput.Append(l_szSqlColNames.ToString());
				l_szSqlOutput.Append("IDENTRY) VALUES (");
				l_szSqlOutput.Append(l_szSqlValues.ToString());
				l_szSqlOutput.Append("$$IDENTRY$$)\r\n");
			}

			return l_szSqlOutput.ToString();
		} //<-- end of m_GetSqlForEntryInterest (ntios)

		/// <summary>
		/// Report counterpart of the interest INSERT, writing to DTSACCTRPT_E_INTEREST through the
		/// report interest formatter.
		/// </summary>
		private string m_GetSqlForEntryInterest(EntryInterestRpt p_oEntryInterest) {
			StringBuilder l_szSqlOutput = new StringBuilder(256);
			StringBuilder l_szSqlColNames = new StringBuilder(256);
			StringBuilder l_szSqlValues = new StringBuilder(256);
			//-> basic using reflexion object
			PropertyInfo[] l_aPropObjs = p_oEntryInterest.GetType().GetProperties();
			// The same lockstep building of column and value lists as the other builders.
			foreach(PropertyInfo l_oPropObj in l_aPropObjs) {
				//--> translate tags for each class instances
				string l_strColName = m_FormatSqlEntryInterestRptColName(l_oPropObj.Name);
				if(l_oPropObj.PropertyType == typeof(string)) {
					//--> is a string type
					string l_szTmp = (string)l_oPropObj.GetValue(p_oEntryInterest);
					if(string.IsNullOrEmpty(l_szTmp)) {
						//--> do not generate an empty value col
						continue;
					}
					//--> if not empty generate the insert part
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					l_szSqlValues.Append("'");
					l_szSqlValues.Append(l_szTmp.Replace("'", "''").Replace("\r", @"\r").Replace("\n", @"\n"));
					l_szSqlValues.Append("',");
				} else if(l_oPropObj.PropertyType == typeof(decimal)) {
					//--> is a decimal type
					decimal l_szTmp = (decimal)l_oPropObj.GetValue(p_oEntryInterest);
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					l_szSqlValues.Append(l_szTmp.ToString(CultureInfo.InvariantCulture));
					l_szSqlValues.Append(",");
				} else if(l_oPropObj.PropertyType == typeof(bool)) {
					//--> is a boolean type
					bool l_bTmp = (bool)l_oPropObj.GetValue(p_oEntryInterest);
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					if(l_bTmp)
						l_szSqlValues.Append("1,");
					else
						l_szSqlValues.Append("0,");
				} else if(l_oPropObj.PropertyType == typeof(Int64)) {
					//--> is a long type
					Int64 l_i64Tmp = (Int64)l_oPropObj.GetValue(p_oEntryInterest);
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					l_szSqlValues.Append(l_i64Tmp);
					l_szSqlValues.Append(",");
				} else if(l_oPropObj.PropertyType == typeof(DateTime)) {
					//--> is a date type
					DateTime l_ddTmp = (DateTime)l_oPropObj.GetValue(p_oEntryInterest);
					if(l_ddTmp == default(DateTime)) {
						//--> don't add empty dates
						continue;
					}
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					l_szSqlValues.Append(l_ddTmp.ToString("{\\t\\s \\'yyyy-MM-dd HH:mm:ss\\'}", 
						DateTimeFormatInfo.InvariantInfo));
					l_szSqlValues.Append(",");
				} else {
					//--> is an int
					int l_iTmp = (int)l_oPropObj.GetValue(p_oEntryInterest);
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					l_szSqlValues.Append(l_iTmp);
					l_szSqlValues.Append(",");
				}
			} //--> end of foreach

			//--> generate insert
			if(l_szSqlValues.Length > 0) {
				// Report interest table; the key and token handling match the notification
				// interest builder.
				l_szSqlOutput.Append("INSERT INTO DTSACCTRPT_E_INTEREST (");
				l_szSqlOutput.Append(l_szSqlColNames.ToString());
				l_szSqlOutput.Append("IDENTRY) VALUES (");
				l_szSqlOutput.Append(l_szSqlValues.ToString());
				l_szSqlOutput.Append("$$IDENTRY$$)\r\n");
			}

			return l_szSqlOutput.ToString();
		} //<-- end of m_GetSqlForEntryInterest (rpts)

		/// <summary>
		/// Builds the INSERT for one notification entry-details charge into DTSACCTNTF_ED_CHRGS. It
		/// is the only builder whose key value is an SQL expression chosen from DsnFiType instead
		/// of a $$...$$ token.
		/// </summary>
		private string m_GetSqlForEntryDetailsCharges(EntryDetailsChargesNtf p_oEntryDetailsCharges) {
			StringBuilder l_szSqlOutput = new StringBuilder(256);
			StringBuilder l_szSqlColNames = new StringBuilder(256);
			StringBuilder l_szSqlValues = new StringBuilder(256);
			//-> basic using reflexion object
			PropertyInfo[] l_aPropObjs = p_oEntryDetailsCharges.GetType().GetProperties();
			// The loop body follows the same rules as the other builders; only the formatter and
			// the key handling differ.
			foreach(PropertyInfo l_oPropObj in l_aPropObjs) {
				//--> translate tags for each class instances
				string l_strColName = m_FormatSqlEntryDetailsChargesNtfColName(l_oPropObj.Name);
				// String, decimal, bool, long and DateTime are handled by exact type match;
				// anything else is unboxed as int.
				if(l_oPropObj.PropertyType == typeof(string)) {
					//--> is a string type
					string l_szTmp = (string)l_oPropObj.GetValue(p_oEntryDetailsCharges);
					if(string.IsNullOrEmpty(l_szTmp)) {
						//--> do not generate an empty value col
						continue;
					}
					//--> if not empty generate the insert part
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					l_szSqlValues.Append("'");
					// The same quote doubling and CR/LF rewriting as the other builders.
					l_szSqlValues.Append(l_szTmp.Replace("'", "''").Replace("\r", @"\r").Replace("\n", @"\n"));
					l_szSqlValues.Append("',");
				} else if(l_oPropObj.PropertyType == typeof(decimal)) {
					//--> is a decimal type
					decimal l_szTmp = (decimal)l_oPropObj.GetValue(p_oEntryDetailsCharges);
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					l_szSqlValues.Append(l_szTmp.ToString(CultureInfo.InvariantCulture));
					l_szSqlValues.Append(",");
				} else if(l_oPropObj.PropertyType == typeof(bool)) {
					//--> is a boolean type
					bool l_bTmp = (bool)l_oPropObj.GetValue(p_oEntryDetailsCharges);
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					if(l_bTmp)
						l_szSqlValues.Append("1,");
					else
						l_szSqlValues.Append("0,");
				} else if(l_oPropObj.PropertyType == typeof(Int64)) {
					//--> is a long type
					Int64 l_i64Tmp = (Int64)l_oPropObj.GetValue(p_oEntryDetailsCharges);
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					l_szSqlValues.Append(l_i64Tmp);
					l_szSqlValues.Append(",");
				} else if(l_oPropObj.PropertyType == typeof(DateTime)) {
					//--> is a date type
					DateTime l_ddTmp = (DateTime)l_oPropObj.GetValue(p_oEntryDetailsCharges);
					// Unset dates are left out so that DateTime.MinValue never reaches the SQL
					// text.
					if(l_ddTmp == default(DateTime)) {
						//--> don't add empty dates
						continue;
					}
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					l_szSqlValues.Append(l_ddTmp.ToString("{\\t\\s \\'yyyy-MM-dd HH:mm:ss\\'}", 
						DateTimeFormatInfo.InvariantInfo));
					l_szSqlValues.Append(",");
				} else {
					//--> is an int
					int l_iTmp = (int)l_oPropObj.GetValue(p_oEntryDetailsCharges);
					l_szSqlColNames.Append(l_strColName);
					l_szSqlColNames.Append(",");
					l_szSqlValues.Append(l_iTmp);
					l_szSqlValues.Append(",");
				}
			} //--> end of foreach

			//--> generate insert
			if(l_szSqlValues.Length > 0) {
				// The key column is IDENTRYDETAILS, not IDENTRY, so these rows attach to entry
				// details instead of entries.
				l_szSqlOutput.Append("INSERT INTO DTSACCTNTF_ED_CHRGS (");
				l_szSqlOutput.Append(l_szSqlColNames.ToString());
				// IDENTRYDETAILS closes the column list and takes the place left by the last
				// value's trailing comma.
				l_szSqlOutput.Append("IDENTRYDETAILS) VALUES (");
				l_szSqlOutput.Append(l_szSqlValues.ToString());
				// When DsnFiType equals 1, the key is read as the largest IDENTRYDETAILS in the
				// table variable @InsertedEntryDetails, which must be declared and filled earlier
				// in the same batch. For any other value, the bare name l_iIdEntryDetails is
				// written and must be defined in the script that runs this text.
				l_szSqlOutput.Append((DsnFiType == 1?"(SELECT max(IDENTRYDETAILS) FROM @InsertedEntryDetails)":"l_iIdEntryDetails") + ")\r\n");
			}

			// Returns an empty string when no property produced a column, the same as the other
			// builders.
			return l_szSqlOutput.ToString();
		} //<-- end of m_GetSqlForEntryDetailsChargesNtf
		
	} //--> end of class IMPSTMT

} //--> end of namespace

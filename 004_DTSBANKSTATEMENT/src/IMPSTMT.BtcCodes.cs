/*
 * Assigns each entry of an imported statement an internal transaction code by scoring the entry
 * against rows of a lookup table. m_GetBtcInternalCode reads the entry's codes and takes a bank
 * identifier out of the account IBAN. It then builds a SQL expression that measures how much of
 * each candidate row the entry leaves unmatched, and writes the output of the closest row back to
 * the entry. m_SqlEscape prepares each value spliced into the SQL text. One ADODB command object
 * carries every query and update in turn.
 */
using System;

namespace DTSBANKSTATEMENT
{
	public partial class IMPSTMT
	{
		private void m_GetBtcInternalCode(int p_iIdStmt, Statement p_oStmt, ref ADODB.Command p_oCmd)
		{
			ADODB.Recordset rs = null;
			// Receives the affected-record count from each Execute call; the value is never read.
			object numRec = System.Type.Missing;

			// Without a statement format nothing is queried and no entry is updated.
			if (!string.IsNullOrEmpty(p_oStmt.Format))
			{
				p_oCmd.CommandText = "SELECT IDENTRY,CREDITINDICATOR,BANKTRANSACTIONLOCALCODE,BANKTRANSACTIONCODE,BANKTRANSACTIONFAMILYCODE,BANKTRANSACTIONSUBFAMILYCODE FROM DTSACCTSTMT_ENTRY WHERE IDSTMT = " + p_iIdStmt.ToString();
				// Option -1 is adOptionUnspecified, which lets ADO decide how to run the command
				// text.
				rs = p_oCmd.Execute(out numRec, Options: -1);
				while (!rs.EOF)
				{
					var iBankId = "*";
					// Fallback code that is written to the entry when no lookup row matches.
					var sSepaId = "000700000000";
					var sSql = "";
					var iEntry = (int)rs["IDENTRY"];

					var oFormat = m_SqlEscape(p_oStmt.Format);
					// Any value other than 1 counts as debit, so the indicator is never "*" and at
					// least one REPLACE is always built below.
					var oCreditInd = (int)rs["CREDITINDICATOR"] == 1 ? "C" : "D";
					// A null code becomes "*", which skips its REPLACE and turns its LIKE test
					// below into a match on literal "*" fields.
					var oBTL = ((object)rs["BANKTRANSACTIONLOCALCODE"] != System.DBNull.Value) ? m_SqlEscape(((string)rs["BANKTRANSACTIONLOCALCODE"]).Trim()) : "*";
					var oBT = ((object)rs["BANKTRANSACTIONCODE"] != System.DBNull.Value) ? m_SqlEscape(((string)rs["BANKTRANSACTIONCODE"]).Trim()) : "*";
					var oBTF = ((object)rs["BANKTRANSACTIONFAMILYCODE"] != System.DBNull.Value) ? m_SqlEscape(((string)rs["BANKTRANSACTIONFAMILYCODE"]).Trim()) : "*";
					var oBTSF = ((object)rs["BANKTRANSACTIONSUBFAMILYCODE"] != System.DBNull.Value) ? m_SqlEscape(((string)rs["BANKTRANSACTIONSUBFAMILYCODE"]).Trim()) : "*";
					ADODB.Recordset rsInter = null;
					// The first two IBAN characters key a row whose OUTPUT holds an offset and a
					// length separated by "|".
					p_oCmd.CommandText = "SELECT OUTPUT FROM XC_TRANSCO WHERE ID_TABLE = (SELECT ID_TABLE FROM XC_TABLES WHERE NOM = 'RIB_DESC') AND INPUT = '" + m_SqlEscape(p_oStmt.IBANAccountId.Substring(0, 2)) + "'";
					rsInter = p_oCmd.Execute(out numRec, Options: -1);
					if (!rsInter.EOF)
					{
						var InterParts = ((string)rsInter["OUTPUT"]).Split(new[] { '|' });
						// The offset counts from after the first four IBAN characters, so OUTPUT
						// "1|5" takes the five characters starting at index 5. With no matching
						// row the bank id stays "*".
						iBankId = m_SqlEscape(p_oStmt.IBANAccountId.Substring((4 + int.Parse(InterParts[0])), int.Parse(InterParts[1])));

					}
					rsInter.Close();
					rsInter = null;

					// Each known value is stripped from INPUT by a nested REPLACE, so the length
					// left over measures how much of a row the entry did not match. Values still
					// "*" are not stripped. The credit indicator is stripped only as a whole field,
					// between its separators, since its letter also appears inside codes.
					if (iBankId != "*")
					{
						if (string.IsNullOrEmpty(sSql))
							sSql = "REPLACE(INPUT, '" + iBankId + "', '')";
						else
							sSql = "REPLACE(" + sSql + ", '" + iBankId + "', '')";
					}
					if (oFormat != "*")
					{
						if (string.IsNullOrEmpty(sSql))
							sSql = "REPLACE(INPUT, '" + oFormat + "', '')";
						else
							sSql = "REPLACE(" + sSql + ", '" + oFormat + "', '')";
					}
					if (oCreditInd != "*")
					{
						if (string.IsNullOrEmpty(sSql))
							sSql = "REPLACE(INPUT, '|" + oCreditInd + "|', '||')";
						else
							sSql = "REPLACE(" + sSql + ", '|" + oCreditInd + "|', '||')";
					}
					if (oBTL != "*")
					{
						if (string.IsNullOrEmpty(sSql))
							sSql = "REPLACE(INPUT, '" + oBTL + "', '')";
						else
							sSql = "REPLACE(" + sSql + ", '" + oBTL + "', '')";
					}
					if (oBT != "*")
					{
						if (string.IsNullOrEmpty(sSql))
							sSql = "REPLACE(INPUT, '" + oBT + "', '')";
						else
							sSql = "REPLACE(" + sSql + ", '" + oBT + "', '')";
					}
					if (oBTF != "*")
					{
						if (string.IsNullOrEmpty(sSql))
							sSql = "REPLACE(INPUT, '" + oBTF + "', '')";
						else
							sSql = "REPLACE(" + sSql + ", '" + oBTF + "', '')";
					}
					if (oBTSF != "*")
					{
						if (string.IsNullOrEmpty(sSql))
							sSql = "REPLACE(INPUT, '" + oBTSF + "', '')";
						else
							sSql = "REPLACE(" + sSql + ", '" + oBTSF + "', '')";
					}

					ADODB.Recordset rsStmt = null;
					// A candidate row must share at least one field with the entry or carry a "*"
					// field. The bank id is tested as the first field, the sub-family code as the
					// last, and the others as inner fields. DsnFiType 1 selects LEN, otherwise
					// LENGTH. Grouping by OUTPUT keeps each code's shortest leftover, and
					// ascending order puts it first: rows left with 6 and 11 characters rank in
					// that order.
					p_oCmd.CommandText = "SELECT MIN(TAB.CNT), TAB.OUTPUT FROM( SELECT " + (DsnFiType == 1 ? "LEN" : "LENGTH") + "(" + sSql + ") AS CNT, OUTPUT FROM XC_TRANSCO WHERE ID_TABLE = (SELECT ID_TABLE FROM XC_TABLES WHERE NOM = 'BTC_DESCRIPTION') AND " + 
																"(INPUT like '" + iBankId + "|%'  OR INPUT like '%|" + oFormat + "|%'  OR INPUT like '%|" + oCreditInd + "|%'"     +
																"  OR INPUT like '%|" + oBTL + "|%'  OR INPUT like '%|" + oBT + "|%'  OR INPUT like '%|" + oBTF + "|%'"  +
																"  OR INPUT like '%|" + oBTSF + "' OR INPUT like '%|*|%' OR INPUT like '*|%' OR INPUT like '%|*' ) ) TAB GROUP BY TAB.OUTPUT ORDER BY MIN(TAB.CNT) ASC";
					rsStmt = p_oCmd.Execute(out numRec, Options: -1);
					if (!rsStmt.EOF)
					{
						// Only the first row is read, so among equal lengths the database's order
						// decides.
						sSepaId = m_SqlEscape((string)rsStmt["OUTPUT"]);						
					}
					rsStmt.Close();
					rsStmt = null;

					p_oCmd.CommandText = "UPDATE DTSACCTSTMT_ENTRY SET BTCINTERNE = '" + sSepaId + "' WHERE IDENTRY = " + iEntry.ToString();
					// Option 128 is adExecuteNoRecords, because the update returns no rows.
					p_oCmd.Execute(out numRec, Options: 128);

					rs.MoveNext();
				}

				rs.Close();
				rs = null;
			}
		}

		private static string m_SqlEscape(string p_sValue)
		{
			// Doubles single quotes so the value can sit inside a single-quoted SQL literal; null
			// is passed through as null.
			return p_sValue == null ? null : p_sValue.Replace("'", "''");
		}
	}
}

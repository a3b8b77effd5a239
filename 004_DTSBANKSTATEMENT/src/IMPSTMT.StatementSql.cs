/*
 * Builds parameterized ADODB INSERT statements for notification and statement objects by
 * reflecting over their public properties. It also writes a one-object JSON report line per
 * statement, sets one bit of an 8-bit work-type flag, and looks up a local account's bank BIC and
 * account owner, either through two SQL templates or through a transcoding table. In both SQL
 * builders each column name, "?" placeholder and ADODB parameter is appended in the same step, so
 * the three lists stay aligned. The generated text depends on DsnFiType, which chooses how the new
 * row's id is returned.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;
using System.Globalization;
using System.Web;

using ADODB;
using System.Xml.Schema;
using UMAPILib;

namespace DTSBANKSTATEMENT
{
    public partial class IMPSTMT
    {
        // p_strStmtFormatOri : original format of the statement (MT940 or CAMT53)
        private string m_GetSqlForNtf(Notification p_oNtf, ref Command p_oCmd, string p_strStmtFormatOri)
        {
            // Counts parameters appended by the loop, so Parameters[idx] is the one just appended
            // only when the Command has no parameters on entry.
            int idx = 0;
            StringBuilder strBuffer = new StringBuilder(256);
            StringBuilder strFieldName = new StringBuilder(256);
            StringBuilder strValue = new StringBuilder(256);

            foreach (var prop in p_oNtf.GetType().GetProperties())
            {
                // Owner, BIC, entry count and Format are not columns of the table; the local
                // account id is skipped here because it is always bound last under LOCALACCOUNTID.
                if (string.Compare(prop.Name, "NtfAccountOwner") == 0 || string.Compare(prop.Name, "NtfBICAccount") == 0 || string.Compare(prop.Name, "NtfNbrEntry") == 0 || string.Compare(prop.Name, "Format") == 0)
                    continue;
                else if (string.Compare(prop.Name, "NtfLocalAccountId") == 0)
                    continue;

                var strColName = m_FormatSqlNtfColName(prop.Name);
                if (prop.PropertyType == typeof(string))
                {
                    var valueofProp = (string)prop.GetValue(p_oNtf);
                    // Null or empty strings add no column at all, so the database default applies;
                    // otherwise the parameter size is exactly the string length.
                    if (string.IsNullOrEmpty(valueofProp)) continue;
                    strFieldName.Append(strColName);
                    strFieldName.Append(",");
                    p_oCmd.Parameters.Append(p_oCmd.CreateParameter(strColName, DataTypeEnum.adVarWChar,
                        ParameterDirectionEnum.adParamInput, valueofProp.Length, valueofProp));
                    idx++;
                    strValue.Append("?,");
                }
                else if (prop.PropertyType == typeof(decimal))
                {
                    var valueofProp = (decimal)prop.GetValue(p_oNtf);
                    strFieldName.Append(strColName);
                    strFieldName.Append(",");
                    p_oCmd.Parameters.Append(p_oCmd.CreateParameter(strColName, DataTypeEnum.adNumeric,
                        ParameterDirectionEnum.adParamInput, 50, valueofProp));
                    // Decimals are sent as NUMERIC(19,5); the scale and precision must be set
                    // after Append, through the same idx.
                    p_oCmd.Parameters[idx].NumericScale = 5;
                    p_oCmd.Parameters[idx].Precision = 19;
                    idx++;
                    strValue.Append("?,");
                }
                else if (prop.PropertyType == typeof(bool))
                {
                    int intVal = 0;
                    var valueofProp = (bool)prop.GetValue(p_oNtf);
                    strFieldName.Append(strColName);
                    strFieldName.Append(",");
                    // Booleans become NUMERIC(1,0): true gives 1, false gives 0.
                    if (valueofProp == true)
                        intVal = 1;
                    p_oCmd.Parameters.Append(p_oCmd.CreateParameter(strColName, DataTypeEnum.adNumeric,
                        ParameterDirectionEnum.adParamInput, 50, intVal));
                    p_oCmd.Parameters[idx].NumericScale = 0;
                    p_oCmd.Parameters[idx].Precision = 1;
                    idx++;
                    strValue.Append("?,");
                }
                else if (prop.PropertyType == typeof(long))
                {
                    var valueofProp = (long)prop.GetValue(p_oNtf);
                    strFieldName.Append(strColName);
                    strFieldName.Append(",");
                    p_oCmd.Parameters.Append(p_oCmd.CreateParameter(strColName, DataTypeEnum.adNumeric,
                        ParameterDirectionEnum.adParamInput, 50, valueofProp));
                    p_oCmd.Parameters[idx].NumericScale = 0;
                    p_oCmd.Parameters[idx].Precision = 16;
                    idx++;
                    strValue.Append("?,");
                }
                else if (prop.PropertyType == typeof(DateTime))
                {
                    var valueofProp = (DateTime)prop.GetValue(p_oNtf);
                    // DateTime.MinValue marks an unset date, and that column is left out like an
                    // empty string.
                    if (valueofProp == DateTime.MinValue) continue; //(System.DateTime.MinValue == new System.DateTime(0001, 1, 1, 0, 0, 0))
                    strFieldName.Append(strColName);
                    strFieldName.Append(",");
                    p_oCmd.Parameters.Append(p_oCmd.CreateParameter(strColName, DataTypeEnum.adDBTimeStamp, ParameterDirectionEnum.adParamInput, 10, valueofProp));
                    idx++;
                    strValue.Append("?,");
                }
                else
                {
                    // Any property type not matched above is unboxed as int, so it must hold a
                    // boxed int or the cast throws InvalidCastException.
                    var valueofProp = (int)prop.GetValue(p_oNtf);
                    strFieldName.Append(strColName);
                    strFieldName.Append(",");
                    p_oCmd.Parameters.Append(p_oCmd.CreateParameter(strColName, DataTypeEnum.adNumeric,
                        ParameterDirectionEnum.adParamInput, 50, valueofProp));
                    p_oCmd.Parameters[idx].NumericScale = 0;
                    p_oCmd.Parameters[idx].Precision = 16;
                    idx++;
                    strValue.Append("?,");
                }
            }

            // The last two columns always follow the reflected ones, matching the two placeholders
            // appended below.
            strFieldName.Append("VPNAME,LOCALACCOUNTID");

            // A blank or whitespace Product is stored as NULL rather than an empty string.
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME",
                DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 128, (!String.IsNullOrWhiteSpace(Product)) ? Product : (object)DBNull.Value));

            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("LOCALACCOUNTID",
                DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 34, p_oNtf.NtfLocalAccountId));

            strValue.Append("?,");

            // The last placeholder has no trailing comma, so the reflected entries' trailing
            // commas join cleanly; strValue is never empty here, so the check below always passes.
            strValue.Append("?");
            if (strValue.Length != 0)
            {
                strBuffer.Append("INSERT INTO DTSACCTNTF_NOTIFICATION (");
                strBuffer.Append(strFieldName.ToString());

                // With DsnFiType 1 the new IDNTF comes back as a result set from an OUTPUT clause
                // before VALUES. Otherwise a "returning IDNTF into ?" clause follows VALUES, and
                // this method appends no parameter for that placeholder. Example: one string
                // column C1 gives "INSERT INTO DTSACCTNTF_NOTIFICATION (C1,VPNAME,LOCALACCOUNTID)
                // VALUES (?,?,?) returning IDNTF into ?".
                strBuffer.Append(") " + ((DsnFiType == 1) ? "OUTPUT INSERTED.IDNTF" : "") + " VALUES (");
                strBuffer.Append(strValue.ToString());

                strBuffer.Append(") " + ((DsnFiType == 1) ? "" : "returning IDNTF into ?") + "\r\n");
            }

            return strBuffer.ToString();
        }

        // p_strStmtFormatOri : original format of the statement (MT940 or CAMT53)
        private string m_GetSqlForStmt(Statement p_oStmt, ref Command p_oCmd, string p_strStmtFormatOri)
        {
            // Same pattern as m_GetSqlForNtf: idx is only correct if the Command starts with no
            // parameters.
            int idx = 0;
            StringBuilder strBuffer = new StringBuilder(256);
            StringBuilder strFieldName = new StringBuilder(256);
            StringBuilder strValue = new StringBuilder(256);

            foreach (var prop in p_oStmt.GetType().GetProperties())
            {
                // Skips the statement's owner, BIC, entry count and Format, plus the local account
                // id, which is bound at the end.
                if (string.Compare(prop.Name, "StatementAccountOwner") == 0 || string.Compare(prop.Name, "StatementBICAccount") == 0 || string.Compare(prop.Name, "StatementNbrEntry") == 0 || string.Compare(prop.Name, "Format") == 0)
                    continue;
                else if (string.Compare(prop.Name, "StatementLocalAccountId") == 0)
                    continue;

                var strColName = m_FormatSqlStmtColName(prop.Name);
                if (prop.PropertyType == typeof(string))
                {
                    var valueofProp = (string)prop.GetValue(p_oStmt);
                    // An empty string is omitted rather than inserted as an empty value.
                    if (string.IsNullOrEmpty(valueofProp)) continue;
                    strFieldName.Append(strColName);
                    strFieldName.Append(",");
                    p_oCmd.Parameters.Append(p_oCmd.CreateParameter(strColName,
                        DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, valueofProp.Length, valueofProp));
                    idx++;
                    strValue.Append("?,");
                }
                else if (prop.PropertyType == typeof(decimal))
                {
                    var valueofProp = (decimal)prop.GetValue(p_oStmt);
                    strFieldName.Append(strColName);
                    strFieldName.Append(",");
                    p_oCmd.Parameters.Append(p_oCmd.CreateParameter(strColName, DataTypeEnum.adNumeric,
                        ParameterDirectionEnum.adParamInput, 50, valueofProp));
                    // Statement decimals use the same NUMERIC(19,5) mapping as notifications.
                    p_oCmd.Parameters[idx].NumericScale = 5;
                    p_oCmd.Parameters[idx].Precision = 19;
                    idx++;
                    strValue.Append("?,");
                }
                else if (prop.PropertyType == typeof(bool))
                {
                    int intVal = 0;
                    var valueofProp = (bool)prop.GetValue(p_oStmt);
                    strFieldName.Append(strColName);
                    strFieldName.Append(",");
                    if (valueofProp == true)
                        intVal = 1;
                    p_oCmd.Parameters.Append(p_oCmd.CreateParameter(strColName, DataTypeEnum.adNumeric,
                        ParameterDirectionEnum.adParamInput, 50, intVal));
                    p_oCmd.Parameters[idx].NumericScale = 0;
                    p_oCmd.Parameters[idx].Precision = 1;
                    idx++;
                    strValue.Append("?,");
                }
                else if (prop.PropertyType == typeof(long))
                {
                    var valueofProp = (long)prop.GetValue(p_oStmt);
                    strFieldName.Append(strColName);
                    strFieldName.Append(",");
                    p_oCmd.Parameters.Append(p_oCmd.CreateParameter(strColName, DataTypeEnum.adNumeric,
                        ParameterDirectionEnum.adParamInput, 50, valueofProp));
                    p_oCmd.Parameters[idx].NumericScale = 0;
                    p_oCmd.Parameters[idx].Precision = 16;
                    idx++;
                    strValue.Append("?,");
                }
                else if (prop.PropertyType == typeof(DateTime))
                {
                    var valueofProp = (DateTime)prop.GetValue(p_oStmt);
                    // Unset dates (DateTime.MinValue) are omitted from the insert.
                    if (valueofProp == DateTime.MinValue) continue; //(System.DateTime.MinValue == new System.DateTime(0001, 1, 1, 0, 0, 0))
                    strFieldName.Append(strColName);
                    strFieldName.Append(",");
                    p_oCmd.Parameters.Append(p_oCmd.CreateParameter(strColName, DataTypeEnum.adDBTimeStamp, ParameterDirectionEnum.adParamInput, 10, valueofProp));
                    idx++;
                    strValue.Append("?,");
                }
                else
                {
                    // Remaining property types must box an int; anything else fails on the
                    // unboxing cast.
                    var valueofProp = (int)prop.GetValue(p_oStmt);
                    strFieldName.Append(strColName);
                    strFieldName.Append(",");
                    p_oCmd.Parameters.Append(p_oCmd.CreateParameter(strColName, DataTypeEnum.adNumeric,
                        ParameterDirectionEnum.adParamInput, 50, valueofProp));
                    p_oCmd.Parameters[idx].NumericScale = 0;
                    p_oCmd.Parameters[idx].Precision = 16;
                    idx++;
                    strValue.Append("?,");
                }
            }

            // Unlike notifications, statements also record the original format passed by the
            // caller, in STMTFORMATORI.
            strFieldName.Append("VPNAME,LOCALACCOUNTID,STMTFORMATORI");

            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME",
                DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 128, (!String.IsNullOrWhiteSpace(Product)) ? Product : (object)DBNull.Value));

            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("LOCALACCOUNTID",
                DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 34, p_oStmt.StatementLocalAccountId));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("STMTFORMATORI",
                               DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, p_strStmtFormatOri));
            // Three fixed placeholders match VPNAME, LOCALACCOUNTID and STMTFORMATORI, in that
            // order.
            strValue.Append("?,?,?");
            if (strValue.Length != 0)
            {
                strBuffer.Append("INSERT INTO DTSACCTSTMT_STATEMENT (");
                strBuffer.Append(strFieldName.ToString());

                // DsnFiType 1 returns IDSTMT through OUTPUT INSERTED; any other value uses a
                // trailing "returning IDSTMT into ?" clause.
                strBuffer.Append(") " + ((DsnFiType == 1) ? "OUTPUT INSERTED.IDSTMT" : "") + " VALUES (");
                strBuffer.Append(strValue.ToString());

                strBuffer.Append(") " + ((DsnFiType == 1) ? "" : "returning IDSTMT into ?") + "\r\n");
            }

            return strBuffer.ToString();
        }

        /// <summary>
        /// Writes one JSON object for a statement with no newline or separator after it, so the
        /// caller decides how objects are joined. A null p_strErrMess marks success.
        /// </summary>
        private void m_GenRpt(StreamWriter p_streamReport, Statement p_oStmt, string p_strErrMess = null)
        {
            StringBuilder strBuff = new StringBuilder(256);
            strBuff.Append("{");

            // Each value's closing quote is written by the next field's "\"," prefix, so the
            // optional closing-balance block below still closes nbrentry correctly whether or not
            // it is written.
            strBuff.Append("\"ibanaccountid\":\"");
            strBuff.Append(p_oStmt.IBANAccountId);
            strBuff.Append("\", ");

            strBuff.Append("\"statementid\":\"");
            strBuff.Append(p_oStmt.StatementId);
            strBuff.Append("\",");

            strBuff.Append("\"bicbank\":\"");
            strBuff.Append(p_oStmt.StatementBICAccount);
            strBuff.Append("\",");
            strBuff.Append("\"cptecompany\":\"");
            strBuff.Append(p_oStmt.StatementAccountOwner);
            strBuff.Append("\",");
            strBuff.Append("\"cptecurrency\":\"");
            strBuff.Append(p_oStmt.AccountCurrency);

            strBuff.Append("\",");
            strBuff.Append("\"nbrentry\":\"");
            strBuff.Append(p_oStmt.StatementNbrEntry);

            // The closing balance date appears only when set; a default DateTime drops the whole
            // key.
            if (p_oStmt.ClosingBalanceDateTime != default(DateTime))
            {
                strBuff.Append("\",");
                strBuff.Append("\"closingbalancedatetime\":\"");
                strBuff.Append(p_oStmt.ClosingBalanceDateTime.ToString("yyyy-MM-dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo));
            }
            strBuff.Append("\",");
            strBuff.Append("\"creadate\":\"");
            // Dates use an invariant "yyyy-MM-dd HH:mm:ss" format, so the report does not vary
            // with the machine's culture.
            strBuff.Append(p_oStmt.CreationDateTime.ToString("yyyy-MM-dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo));

            strBuff.Append("\",");
            if (p_strErrMess == null)//NULL p_strErrMess for success
            {
                strBuff.Append("\"status\":\"created\"");
            }
            else//error
            {
                // The verbatim string puts a line break and spaces between "status" and "error",
                // which is valid JSON whitespace. Only the error text goes through
                // JavaScriptStringEncode.
                strBuff.AppendFormat(@"""status"":""rejected"",
                                      ""error"":""{0}""",
                                      HttpUtility.JavaScriptStringEncode(p_strErrMess));
            }
            strBuff.Append("}");

            p_streamReport.Write(strBuff.ToString());
        }

        /// <summary>
        /// Sets bit index (0 = lowest) of workType to Value, keeping only the low 8 bits. Example:
        /// workType 5 (binary 101), index 1, Value true gives 7; workType 300 keeps only 300 mod
        /// 256 = 44 before the bit is set. An index outside 0..7 makes BitArray throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void m_UpdateWorkType(ref int workType, int index, bool Value)
        {
            int i;
            System.Collections.BitArray BinValues;

            BinValues = new System.Collections.BitArray(8);

            // Splits workType into bits, least significant first, consuming workType as it goes.
            for (i = 0; i < 8; i++)
            {
                BinValues[i] = (workType % 2 == 0 ? false : true);
                workType = workType / 2;
            }

            BinValues[index] = Value;

            workType = 0;
            // Rebuilds the value from bit 7 down to bit 0, doubling before each addition.
            for (i = 0; i < 8; i++)
            {
                workType = 2 * workType;
                workType = workType + (BinValues[7 - i] == false ? 0 : 1);
            }

        }

        /// <summary>
        /// Fills the bank BIC and the account owner for a local account, running the BIC query
        /// first; an empty result from either query throws, so a failed BIC lookup means the owner
        /// query never runs. Both outputs are reset to empty on entry, so a caller never sees stale
        /// values.
        /// </summary>
        private void m_GetAcctownerAndBicBank(ref string p_strAcctOwner, ref string p_strBkBic, string p_strLocalAcct, ref Command p_oCmd)
        {
            StringBuilder strBuffer = new StringBuilder(256);
            Recordset rst = null;

            object oRecordsAffected = System.Type.Missing;
            object oParams = System.Type.Missing;

            p_strAcctOwner = "";
            p_strBkBic = "";

            // Single quotes are doubled because the account number is pasted into the SQL text as
            // a literal in place of $CPTELOCAL$.
            string strLocalAcctLiteral = (p_strLocalAcct ?? "").Replace("'", "''");

            strBuffer.Append(m_strBicBank.Replace("$CPTELOCAL$", strLocalAcctLiteral));
            p_oCmd.CommandText = strBuffer.ToString();

            rst = p_oCmd.Execute(out oRecordsAffected, ref oParams, (int)(ADODB.ExecuteOptionEnum.adOptionUnspecified));
            strBuffer.Clear();

            if (rst.EOF == false)
            {
                // Only the first row is read; a NULL BIC is treated like a missing row and ends in
                // the exception below.
                p_strBkBic = (!System.DBNull.Value.Equals(rst["BIC"])) ? ((string)rst["BIC"]).Trim() : "";
            }
            rst.Close();
            rst = null;

            if (String.IsNullOrEmpty(p_strBkBic))
                throw new Exception(string.Format("Bic bank was empty or you do not have rights access to the account [{0}] ", p_strLocalAcct));

            strBuffer.Append(m_strAcctOwner.Replace("$CPTELOCAL$", strLocalAcctLiteral));
            p_oCmd.CommandText = strBuffer.ToString();
            // oParams is passed by ref to Execute, so it is reset before the second query.
            oParams = System.Type.Missing;
            rst = p_oCmd.Execute(out oRecordsAffected, ref oParams, (int)(ADODB.ExecuteOptionEnum.adOptionUnspecified));
            strBuffer.Clear();
            if (rst.EOF == false)
            {
                // The owner comes from the KEY column of the first row, trimmed.
                p_strAcctOwner = (!System.DBNull.Value.Equals(rst["KEY"])) ? ((string)rst["KEY"]).Trim() : "";
            }
            rst.Close();
            rst = null;

            if (String.IsNullOrEmpty(p_strAcctOwner))
                throw new Exception(string.Format("Account owner was empty for [{0}] ", p_strLocalAcct));
        }

        /// <summary>
        /// Reads "BIC|owner" from the transcoding table named RIB_BIC_OWNER_AVBAL, keyed by
        /// "account|currency". Unlike m_GetAcctownerAndBicBank, a missing row or a NULL or empty
        /// output throws nothing and leaves both values empty.
        /// </summary>
        private void m_GetBicAndAcctOwnerFromTranco(ref string p_strAcctOwner, ref string p_strBkBic, string p_strLocalAcct, string p_strAcctCurr, ref Command p_oCmd)
        {
            Recordset rst = null;
            object oRecordsAffected = System.Type.Missing;
            object oParams = System.Type.Missing;

            p_strAcctOwner = "";
            p_strBkBic = "";

            // Both key parts have their single quotes doubled before being joined with "|" into
            // the SQL literal.
            p_oCmd.CommandText = "SELECT OUTPUT from XC_TRANSCO WHERE ID_TABLE = (" +
                "SELECT ID_TABLE FROM XC_TABLES WHERE NOM = 'RIB_BIC_OWNER_AVBAL') " +
                "AND INPUT = '" + (p_strLocalAcct ?? "").Replace("'", "''") + "|" + (p_strAcctCurr ?? "").Replace("'", "''") + "'";

            rst = p_oCmd.Execute(out oRecordsAffected, ref oParams, (int)(ADODB.ExecuteOptionEnum.adOptionUnspecified));

            if (rst.EOF == false)
            {
                string strOutput = (!System.DBNull.Value.Equals(rst["OUTPUT"])) ? ((string)rst["OUTPUT"]).Trim() : "";
                if (!String.IsNullOrEmpty(strOutput))
                {
                    // Example: OUTPUT "BICX|OWN1" gives BIC "BICX" and owner "OWN1"; extra
                    // segments are ignored. An output with no "|" makes index 1 throw
                    // IndexOutOfRangeException.
                    string[] strParsedOutput = strOutput.Split('|');
                    p_strBkBic = strParsedOutput[0];
                    p_strAcctOwner = strParsedOutput[1];
                }
            }

            rst.Close();
            rst = null;
        }
    }
}

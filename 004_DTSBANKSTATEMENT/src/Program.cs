/*
 * Builds SQL INSERT statements for bank-statement objects by reflecting over their public
 * properties. A per-table formatter turns each property name into a column name by uppercasing it,
 * applying explicit renames and cutting it to 29 or 30 characters. Each value is written according
 * to its CLR type. The entry, entry-details, charges and interest builders return literal SQL text
 * that links child rows to parents through $$IDENTRY$$ and $$IDSTMT$$ tokens or through a key
 * captured by an earlier statement in the same batch, so an entry-details insert has to come
 * before its charges and interest inserts. DsnFiType selects an OUTPUT INSERTED form when it is 1
 * and a RETURNING INTO form for any other value. The message builder instead binds values as ADODB
 * parameters on the caller's command, in the same order as its ? markers.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Globalization;
using System.Text;
using ADODB;
using System.Web.Script.Serialization;
using Newtonsoft.Json;

namespace DTSBANKSTATEMENT {
    public partial class IMPSTMT {
        #region === FORMAT SQL STMT OBJECT QUERY ===

        #region === COLONNE ===
        /// <summary>
        /// Maps an EntryDetails property name to a DTSACCTSTMT_ENTRYDETAILS column name. The two
        /// explicit renames are compared against the original mixed-case property name, and
        /// string.Compare is case-sensitive, so a property spelled with different casing falls
        /// through to the generic rule. BankTransactionLocalCodeIssuer is 30 characters long
        /// (4+11+5+4+6). It is listed explicitly so it keeps its full uppercase form instead of
        /// being cut to 29 characters and losing its final R.
        /// </summary>
        private string m_FormatSqlEntryDetailsColName(string p_strColName)
        {
            // The uppercase form is computed first so the fallback branch can cut it without
            // converting again.
            string l_strOut = p_strColName.ToUpper();
            if (string.Compare(p_strColName, "BankTransactionInternalCode") == 0)
                l_strOut = "BTCINTERNE";
            else if (string.Compare(p_strColName, "BankTransactionLocalCodeIssuer") == 0)
                l_strOut = "BANKTRANSACTIONLOCALCODEISSUER";
            else
            { if (l_strOut.Length > 29) l_strOut = l_strOut.Substring(0, 29); }
            return l_strOut;
        }
        /// <summary>
        /// Maps an EntryCharges property name to a DTSACCTSTMT_E_CHRGS column name. Unlike the
        /// details mapper, it compares the already uppercased name, so ChargesAmount and
        /// CHARGESAMOUNT both become AMOUNT. The renames drop the Charges prefix, shorten
        /// TotalCharges to TOTALCHG, and turn CreditDebitIndicator into CREDITINDICATOR.
        /// </summary>
        private string m_FormatSqlEntryChargesColName(string p_strColName)
        {
            string l_strOut = p_strColName.ToUpper();
            if (String.Compare(l_strOut, "TOTALCHARGESANDTAXAMOUNT") == 0)
            {
                l_strOut = "TOTALCHGANDTAXAMOUNT";
            }
            else if (String.Compare(l_strOut, "TOTALCHARGESANDTAXCURRENCY") == 0)
            {
                l_strOut = "TOTALCHGANDTAXCURRENCY";
            }
            else if (String.Compare(l_strOut, "CHARGESTYPE") == 0)
            {
                l_strOut = "TYPE";
            }
            else if (String.Compare(l_strOut, "CHARGESAMOUNT") == 0)
            {
                l_strOut = "AMOUNT";
            }
            else if (String.Compare(l_strOut, "CHARGESCURRENCY") == 0)
            {
                l_strOut = "CURRENCY";
            }
            else if (String.Compare(l_strOut, "CREDITDEBITINDICATOR") == 0)
            {
                l_strOut = "CREDITINDICATOR";
            }
            else if (String.Compare(l_strOut, "CHARGESRATE") == 0)
            {
                l_strOut = "RATE";
            }
            else if (String.Compare(l_strOut, "CHARGESBEARER") == 0)
            {
                l_strOut = "BEARER";
            }
            else
            {
                // Names without a rename keep at most their first 29 characters; a 35-character
                // uppercase name, for example, loses its last 6.
                if (l_strOut.Length > 29)
                    l_strOut = l_strOut.Substring(0, 29);
            }

            return l_strOut;
        }
        /// <summary>
        /// Maps an EntryInterest property name to a DTSACCTSTMT_E_INTEREST column name by comparing
        /// the uppercased name. The Interest prefix is dropped from amount, currency and type, and
        /// CreditDebitIndicator becomes CREDITINDICATOR.
        /// </summary>
        private string m_FormatSqlEntryInterestColName(string p_strColName)
        {
            string l_strOut = p_strColName.ToUpper();
            if (String.Compare(l_strOut, "INTERESTAMOUNT") == 0)
            {
                l_strOut = "AMOUNT";
            }
            else if (String.Compare(l_strOut, "INTERESTCURRENCY") == 0)
            {
                l_strOut = "CURRENCY";
            }
            else if (String.Compare(l_strOut, "CREDITDEBITINDICATOR") == 0)
            {
                l_strOut = "CREDITINDICATOR";
            }
            else if (String.Compare(l_strOut, "INTERESTTYPE") == 0)
            {
                l_strOut = "TYPE";
            }
            else
            {
                // Unrenamed names are cut to 29 characters, as in the other entry-level mappers.
                if (l_strOut.Length > 29)
                    l_strOut = l_strOut.Substring(0, 29);
            }

            return l_strOut;
        }
        /// <summary>
        /// Applies the same renames as m_FormatSqlEntryChargesColName, for the DTSACCTSTMT_ED_CHRGS
        /// table used by m_GetSqlForEntryDetailsCharges.
        /// </summary>
        private string m_FormatSqlEntryDetailsChargesColName(string p_strColName)
        {
            string l_strOut = p_strColName.ToUpper();
            if (String.Compare(l_strOut, "TOTALCHARGESANDTAXAMOUNT") == 0)
            {
                l_strOut = "TOTALCHGANDTAXAMOUNT";
            }
            else if (String.Compare(l_strOut, "TOTALCHARGESANDTAXCURRENCY") == 0)
            {
                l_strOut = "TOTALCHGANDTAXCURRENCY";
            }
            else if (String.Compare(l_strOut, "CHARGESTYPE") == 0)
            {
                l_strOut = "TYPE";
            }
            else if (String.Compare(l_strOut, "CHARGESAMOUNT") == 0)
            {
                l_strOut = "AMOUNT";
            }
            else if (String.Compare(l_strOut, "CHARGESCURRENCY") == 0)
            {
                l_strOut = "CURRENCY";
            }
            else if (String.Compare(l_strOut, "CREDITDEBITINDICATOR") == 0)
            {
                l_strOut = "CREDITINDICATOR";
            }
            else if (String.Compare(l_strOut, "CHARGESRATE") == 0)
            {
                l_strOut = "RATE";
            }
            else if (String.Compare(l_strOut, "CHARGESBEARER") == 0)
            {
                l_strOut = "BEARER";
            }
            else
            {
                // Fallback rule: uppercase name cut to 29 characters.
                if (l_strOut.Length > 29)
                    l_strOut = l_strOut.Substring(0, 29);
            }

            return l_strOut;
        }
        /// <summary>
        /// Applies the same renames as m_FormatSqlEntryInterestColName, for the
        /// DTSACCTSTMT_ED_INTEREST table used by m_GetSqlForEntryDetailsInterest.
        /// </summary>
        private string m_FormatSqlEntryDetailsInterestColName(string p_strColName)
        {
            string l_strOut = p_strColName.ToUpper();
            if (String.Compare(l_strOut, "INTERESTAMOUNT") == 0)
            {
                l_strOut = "AMOUNT";
            }
            else if (String.Compare(l_strOut, "INTERESTCURRENCY") == 0)
            {
                l_strOut = "CURRENCY";
            }
            else if (String.Compare(l_strOut, "CREDITDEBITINDICATOR") == 0)
            {
                l_strOut = "CREDITINDICATOR";
            }
            else if (String.Compare(l_strOut, "INTERESTTYPE") == 0)
            {
                l_strOut = "TYPE";
            }
            else
            {
                // Fallback rule: uppercase name cut to 29 characters.
                if (l_strOut.Length > 29)
                    l_strOut = l_strOut.Substring(0, 29);
            }

            return l_strOut;
        }

        /// <summary>
        /// Maps an Entry property name to a DTSACCTSTMT_ENTRY column name, matching the exact
        /// mixed-case property names. Most explicit targets are exactly 30 characters, which lets
        /// them exceed the 29-character fallback limit. For example, COUNTERVALUEAMOUNTEXCHANGERATE
        /// is 7+5+6+8+4 = 30 characters. CounterValueAmountSourceCurrency is 32 characters and
        /// becomes COUNTERVALUEAMOUNTSOURCECURREN, its first 30; the fallback would have given only
        /// its first 29.
        /// </summary>
        private string m_FormatSqlEntryColName(string p_strColName)
        {
            // Uppercased once here and used only when none of the explicit names match.
            string l_strOut = p_strColName.ToUpper();
            if (string.Compare(p_strColName, "BankTransactionInternalCode") == 0)
                l_strOut = "BTCINTERNE";
            else if (string.Compare(p_strColName, "ReversalIndicator") == 0)
                l_strOut = "RESERVALINDICATOR";
            else if (string.Compare(p_strColName, "CounterValueAmountExchangeRate") == 0)
                l_strOut = "COUNTERVALUEAMOUNTEXCHANGERATE";
            else if (string.Compare(p_strColName, "CounterValueAmountSourceCurrency") == 0)
                l_strOut = "COUNTERVALUEAMOUNTSOURCECURREN";
            else if (string.Compare(p_strColName, "CounterValueAmountTargetCurrency") == 0)
                l_strOut = "COUNTERVALUEAMOUNTTARGETCURREN";
            else if (string.Compare(p_strColName, "CounterValueAmountQuotationDate") == 0)
                l_strOut = "COUNTERVALUEAMOUNTQUOTATIONDAT";
            else if (string.Compare(p_strColName, "BankTransactionLocalCodeIssuer") == 0)
                l_strOut = "BANKTRANSACTIONLOCALCODEISSUER";
            else if (string.Compare(p_strColName, "InstructedAmountSourceCurrency") == 0)
                l_strOut = "INSTRUCTEDAMOUNTSOURCECURRENCY";
            else if (string.Compare(p_strColName, "TransactionAmountQuotationDate") == 0)
                l_strOut = "TRANSACTIONAMOUNTQUOTATIONDATE";
            else if (string.Compare(p_strColName, "TransactionAmountSourceCurrency") == 0)
                l_strOut = "TRANSACTIONAMOUNTSOURCECURRENC";
            else if (string.Compare(p_strColName, "TransactionAmountTargetCurrency") == 0)
                l_strOut = "TRANSACTIONAMOUNTTARGETCURRENC";
            else if (string.Compare(p_strColName, "InstructedAmountExchangeContractId") == 0)
                l_strOut = "INSTRUCTEDAMOUNTEXCHANGECONTRA";
            else if (string.Compare(p_strColName, "InstructedAmountTargetCurrency") == 0)
                l_strOut = "INSTRUCTEDAMOUNTTARGETCURRENCY";
            else
            { if (l_strOut.Length > 29) l_strOut = l_strOut.Substring(0, 29); }

            return l_strOut;
        }
        
        /// <summary>
        /// Maps a statement-level property name to a column name. The two 38-character
        /// credit-indicator names map to 29-character columns ending in CREDID (7+9+7+6 = 29), so
        /// they stay distinguishable; plain truncation would have cut both to names ending in CRED.
        /// </summary>
        private string m_FormatSqlStmtColName(string p_strColName)
        {
            string l_strOut = p_strColName.ToUpper();
            if (String.Compare(l_strOut, "CLOSINGAVAILABLEBALANCECREDITINDICATOR") == 0)
            {
                l_strOut = "CLOSINGAVAILABLEBALANCECREDID";
            }
            else if (String.Compare(l_strOut, "FORWARDAVAILABLEBALANCECREDITINDICATOR") == 0)
            {
                l_strOut = "FORWARDAVAILABLEBALANCECREDID";
            }
            else
            {
                // Any other name is uppercased and cut to its first 29 characters.
                if (l_strOut.Length > 29)
                    l_strOut = l_strOut.Substring(0, 29);
            }

            return l_strOut;
        }
        /// <summary>
        /// Uppercases the name and cuts it to 29 characters, with no renames.
        /// </summary>
        private string m_FormatSqlNtfColName(string p_strColName)
        {
            string l_strOut = p_strColName.ToUpper();
            if (l_strOut.Length > 29)
                l_strOut = l_strOut.Substring(0, 29);
            return l_strOut;
        }
        /// <summary>
        /// Column mapper for the message table. The limit here is 30 characters rather than 29, so
        /// a 31-character name keeps its first 30 characters.
        /// </summary>
        private string m_FormatSqlMsgColName(string p_strColName)
        {
            string l_strOut = p_strColName.ToUpper();
            if (l_strOut.Length > 30)
                l_strOut = l_strOut.Substring(0, 30);
            return l_strOut;
        }
        #endregion

        #region === OBJET ===
        /// <summary>
        /// Builds one INSERT for DTSACCTSTMT_E_CHRGS with every value written as a literal. Unset
        /// strings and dates are left out, while decimal, bool, long and int values are always
        /// written, zero included. The parent entry key is left as the token $$IDENTRY$$.
        /// </summary>
        private string m_GetSqlForEntryCharges(EntryCharges p_oEntryCharges)
        {
            StringBuilder l_strSql = new StringBuilder(256);
            StringBuilder l_strColumns = new StringBuilder(256);
            StringBuilder l_strValues = new StringBuilder(256);
            // Columns and values are appended in the same iteration, so each column stays paired
            // with its value whatever order GetProperties returns.
            PropertyInfo[] l_oEntryChargesProperties = p_oEntryCharges.GetType().GetProperties();
            foreach (var l_oEntryChargesProperty in l_oEntryChargesProperties)
            {
                // The column name is resolved before the type check so every branch uses the
                // mapped name.
                string l_strColName = m_FormatSqlEntryChargesColName(l_oEntryChargesProperty.Name);
                if (l_oEntryChargesProperty.PropertyType == typeof(string))
                {
                    string l_strValue = (string)l_oEntryChargesProperty.GetValue(p_oEntryCharges);
                    // A null or empty string omits the column entirely instead of writing ''.
                    if (string.IsNullOrEmpty(l_strValue))
                        continue;
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    l_strValues.Append("'");
                    // Single quotes are doubled so the value stays one SQL literal, for example
                    // L'ACHAT becomes 'L''ACHAT'. Carriage returns become the two characters
                    // backslash and r.
                    l_strValues.Append(l_strValue.Replace("'", "''").Replace("\r", "\\r").Replace("\\n", "\\n"));
                    l_strValues.Append("',");
                }
                else if (l_oEntryChargesProperty.PropertyType == typeof(decimal))
                {
                    decimal l_dValue = (decimal)l_oEntryChargesProperty.GetValue(p_oEntryCharges);
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    // Invariant culture keeps the point as the decimal separator, so 1234.5 is
                    // written as 1234.5 and never as 1234,5 on a machine whose culture uses a
                    // comma.
                    l_strValues.Append(l_dValue.ToString(CultureInfo.InvariantCulture));
                    l_strValues.Append(",");
                }
                else if (l_oEntryChargesProperty.PropertyType == typeof(bool))
                {
                    bool l_bValue = (bool)l_oEntryChargesProperty.GetValue(p_oEntryCharges);
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    // Booleans become the numeric literals 1 and 0.
                    if (l_bValue)
                        l_strValues.Append("1,");
                    else
                        l_strValues.Append("0,");
                }
                else if (l_oEntryChargesProperty.PropertyType == typeof(long))
                {
                    long l_lValue = (long)l_oEntryChargesProperty.GetValue(p_oEntryCharges);
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    l_strValues.Append(l_lValue);
                    l_strValues.Append(",");
                }
                else if (l_oEntryChargesProperty.PropertyType == typeof(DateTime))
                {
                    DateTime l_dDate = (DateTime)l_oEntryChargesProperty.GetValue(p_oEntryCharges);
                    // default(DateTime), that is DateTime.MinValue, is treated as unset and the
                    // column is omitted.
                    if (l_dDate == default)
                        continue;
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    // The backslash escapes make t, s and the quotes literal, so the output is an
                    // ODBC timestamp escape of the form {ts 'yyyy-MM-dd HH:mm:ss'}. Fractional
                    // seconds are not written.
                    l_strValues.Append(l_dDate.ToString("{\\t\\s \\'yyyy-MM-dd HH:mm:ss\\'}",
                        DateTimeFormatInfo.InvariantInfo));
                    l_strValues.Append(",");
                }
                else
                {
                    // Every property not matched by an earlier branch must hold a boxed int,
                    // otherwise this unboxing cast throws InvalidCastException.
                    int l_iValue = (int)l_oEntryChargesProperty.GetValue(p_oEntryCharges);
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    l_strValues.Append(l_iValue);
                    l_strValues.Append(",");
                }
            }
            // This is empty only when every property was a skipped string or date, and in that
            // case the method returns an empty string.
            if (l_strValues.Length > 0)
            {
                // INSERT
                l_strSql.Append("INSERT INTO DTSACCTSTMT_E_CHRGS (");
                l_strSql.Append(l_strColumns.ToString());
                // The loop leaves a trailing comma, which the foreign-key column completes:
                // TYPE,AMOUNT, becomes TYPE,AMOUNT,IDENTRY and 'X',12.5, becomes
                // 'X',12.5,$$IDENTRY$$.
                l_strSql.Append("IDENTRY) VALUES (");
                l_strSql.Append(l_strValues.ToString());
                // The statement cannot run until $$IDENTRY$$ is replaced by a real entry key. The
                // closing \r\n lets several generated statements be concatenated into one script.
                l_strSql.Append("$$IDENTRY$$)\r\n");
            }

            return l_strSql.ToString();
        }
        /// <summary>
        /// Builds one INSERT for DTSACCTSTMT_E_INTEREST using the same conversion rules as
        /// m_GetSqlForEntryCharges: strings are quoted with doubled single quotes, decimals use
        /// invariant formatting, booleans become 1 or 0, and unset strings and dates are omitted.
        /// The parent entry key is left as the token $$IDENTRY$$.
        /// </summary>
        private string m_GetSqlForEntryInterest(EntryInterest p_oEntryInterest)
        {
            StringBuilder l_strSql = new StringBuilder(256);
            StringBuilder l_strColumns = new StringBuilder(256);
            StringBuilder l_strValues = new StringBuilder(256);
            PropertyInfo[] l_oEntryInterestProperties = p_oEntryInterest.GetType().GetProperties();
            foreach (var l_oEntryInterestProperty in l_oEntryInterestProperties)
            {
                // Uses the interest mapper, so InterestAmount is written to column AMOUNT.
                string l_strColName = m_FormatSqlEntryInterestColName(l_oEntryInterestProperty.Name);
                if (l_oEntryInterestProperty.PropertyType == typeof(string))
                {
                    string l_strValue = (string)l_oEntryInterestProperty.GetValue(p_oEntryInterest);
                    if (string.IsNullOrEmpty(l_strValue))
                        continue;
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    l_strValues.Append("'");
                    l_strValues.Append(l_strValue.Replace("'", "''").Replace("\r", "\\r").Replace("\\n", "\\n"));
                    l_strValues.Append("',");
                }
                else if (l_oEntryInterestProperty.PropertyType == typeof(decimal))
                {
                    decimal l_dValue = (decimal)l_oEntryInterestProperty.GetValue(p_oEntryInterest);
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    l_strValues.Append(l_dValue.ToString(CultureInfo.InvariantCulture));
                    l_strValues.Append(",");
                }
                else if (l_oEntryInterestProperty.PropertyType == typeof(bool))
                {
                    bool l_bValue = (bool)l_oEntryInterestProperty.GetValue(p_oEntryInterest);
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    if (l_bValue)
                        l_strValues.Append("1,");
                    else
                        l_strValues.Append("0,");
                }
                else if (l_oEntryInterestProperty.PropertyType == typeof(long))
                {
                    long l_lValue = (long)l_oEntryInterestProperty.GetValue(p_oEntryInterest);
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    l_strValues.Append(l_lValue);
                    l_strValues.Append(",");
                }
                else if (l_oEntryInterestProperty.PropertyType == typeof(DateTime))
                {
                    DateTime l_dDate = (DateTime)l_oEntryInterestProperty.GetValue(p_oEntryInterest);
                    if (l_dDate == default)
                        continue;
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    // Produces the same {ts '...'} timestamp literal as the other builders.
                    l_strValues.Append(l_dDate.ToString("{\\t\\s \\'yyyy-MM-dd HH:mm:ss\\'}",
                        DateTimeFormatInfo.InvariantInfo));
                    l_strValues.Append(",");
                }
                else
                {
                    // Remaining property types must unbox as int, otherwise the cast throws.
                    int l_iValue = (int)l_oEntryInterestProperty.GetValue(p_oEntryInterest);
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    l_strValues.Append(l_iValue);
                    l_strValues.Append(",");
                }
            }
            // If nothing was written, an empty string is returned and no INSERT is produced.
            if (l_strValues.Length > 0)
            {
                // INSERT
                l_strSql.Append("INSERT INTO DTSACCTSTMT_E_INTEREST (");
                l_strSql.Append(l_strColumns.ToString());
                l_strSql.Append("IDENTRY) VALUES (");
                l_strSql.Append(l_strValues.ToString());
                l_strSql.Append("$$IDENTRY$$)\r\n");
            }

            return l_strSql.ToString();
        }
        /// <summary>
        /// Builds one INSERT for DTSACCTSTMT_ED_CHRGS with the same conversion rules as the
        /// entry-level charges builder. The parent is an entry-details row, and its key is resolved
        /// inside the same batch rather than through a token.
        /// </summary>
        private string m_GetSqlForEntryDetailsCharges(EntryDetailsCharges p_oEntryDetailsCharges)
        {
            StringBuilder l_strSql = new StringBuilder(256);
            StringBuilder l_strColumns = new StringBuilder(256);
            StringBuilder l_strValues = new StringBuilder(256);
            PropertyInfo[] l_oEntryDetailsChargesProperties = p_oEntryDetailsCharges.GetType().GetProperties();
            foreach (var l_oEntryDetailsChargesProperty in l_oEntryDetailsChargesProperties)
            {
                // Uses the details-charges mapper, which renames the same way as the entry-charges
                // mapper.
                string l_strColName = m_FormatSqlEntryDetailsChargesColName(l_oEntryDetailsChargesProperty.Name);
                if (l_oEntryDetailsChargesProperty.PropertyType == typeof(string))
                {
                    string l_strValue = (string)l_oEntryDetailsChargesProperty.GetValue(p_oEntryDetailsCharges);
                    if (string.IsNullOrEmpty(l_strValue))
                        continue;
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    l_strValues.Append("'");
                    l_strValues.Append(l_strValue.Replace("'", "''").Replace("\r", "\\r").Replace("\\n", "\\n"));
                    l_strValues.Append("',");
                }
                else if (l_oEntryDetailsChargesProperty.PropertyType == typeof(decimal))
                {
                    decimal l_dValue = (decimal)l_oEntryDetailsChargesProperty.GetValue(p_oEntryDetailsCharges);
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    l_strValues.Append(l_dValue.ToString(CultureInfo.InvariantCulture));
                    l_strValues.Append(",");
                }
                else if (l_oEntryDetailsChargesProperty.PropertyType == typeof(bool))
                {
                    bool l_bValue = (bool)l_oEntryDetailsChargesProperty.GetValue(p_oEntryDetailsCharges);
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    if (l_bValue)
                        l_strValues.Append("1,");
                    else
                        l_strValues.Append("0,");
                }
                else if (l_oEntryDetailsChargesProperty.PropertyType == typeof(long))
                {
                    long l_lValue = (long)l_oEntryDetailsChargesProperty.GetValue(p_oEntryDetailsCharges);
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    l_strValues.Append(l_lValue);
                    l_strValues.Append(",");
                }
                else if (l_oEntryDetailsChargesProperty.PropertyType == typeof(DateTime))
                {
                    DateTime l_dDate = (DateTime)l_oEntryDetailsChargesProperty.GetValue(p_oEntryDetailsCharges);
                    if (l_dDate == default)
                        continue;
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    l_strValues.Append(l_dDate.ToString("{\\t\\s \\'yyyy-MM-dd HH:mm:ss\\'}",
                        DateTimeFormatInfo.InvariantInfo));
                    l_strValues.Append(",");
                }
                else
                {
                    int l_iValue = (int)l_oEntryDetailsChargesProperty.GetValue(p_oEntryDetailsCharges);
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    l_strValues.Append(l_iValue);
                    l_strValues.Append(",");
                }
            }
            // The column list is completed with IDENTRYDETAILS, the key of the parent
            // entry-details row.
            if (l_strValues.Length > 0)
            {
                // INSERT
                l_strSql.Append("INSERT INTO DTSACCTSTMT_ED_CHRGS (");
                l_strSql.Append(l_strColumns.ToString());
                l_strSql.Append("IDENTRYDETAILS) VALUES (");
                l_strSql.Append(l_strValues.ToString());
                // When DsnFiType is 1, the key is the largest IDENTRYDETAILS in the table variable
                // @InsertedEntryDetails, which the OUTPUT clause of m_GetSqlForEntryDetails fills.
                // For other values it reads the variable l_iIdEntryDetails, which that statement's
                // RETURNING INTO sets. Either way the details insert must run earlier in the same
                // batch, where the variable must already be declared.
                l_strSql.Append((DsnFiType == 1 ? "(SELECT max(IDENTRYDETAILS) FROM @InsertedEntryDetails)" : "l_iIdEntryDetails") + ")\r\n");
            }

            return l_strSql.ToString();
        }
        /// <summary>
        /// Builds one INSERT for DTSACCTSTMT_ED_INTEREST with the same rules as
        /// m_GetSqlForEntryDetailsCharges, including how the parent IDENTRYDETAILS is resolved.
        /// </summary>
        private string m_GetSqlForEntryDetailsInterest(EntryDetailsInterest p_oEntryDetailsInterest)
        {
            StringBuilder l_strSql = new StringBuilder(256);
            StringBuilder l_strColumns = new StringBuilder(256);
            StringBuilder l_strValues = new StringBuilder(256);
            PropertyInfo[] l_oEntryDetailsInterestProperties = p_oEntryDetailsInterest.GetType().GetProperties();
            foreach (var l_oEntryDetailsInterestProperty in l_oEntryDetailsInterestProperties)
            {
                string l_strColName = m_FormatSqlEntryDetailsInterestColName(l_oEntryDetailsInterestProperty.Name);
                if (l_oEntryDetailsInterestProperty.PropertyType == typeof(string))
                {
                    string l_strValue = (string)l_oEntryDetailsInterestProperty.GetValue(p_oEntryDetailsInterest);
                    if (string.IsNullOrEmpty(l_strValue))
                        continue;
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    l_strValues.Append("'");
                    l_strValues.Append(l_strValue.Replace("'", "''").Replace("\r", "\\r").Replace("\\n", "\\n"));
                    l_strValues.Append("',");
                }
                else if (l_oEntryDetailsInterestProperty.PropertyType == typeof(decimal))
                {
                    decimal l_dValue = (decimal)l_oEntryDetailsInterestProperty.GetValue(p_oEntryDetailsInterest);
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    l_strValues.Append(l_dValue.ToString(CultureInfo.InvariantCulture));
                    l_strValues.Append(",");
                }
                else if (l_oEntryDetailsInterestProperty.PropertyType == typeof(bool))
                {
                    bool l_bValue = (bool)l_oEntryDetailsInterestProperty.GetValue(p_oEntryDetailsInterest);
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    if (l_bValue)
                        l_strValues.Append("1,");
                    else
                        l_strValues.Append("0,");
                }
                else if (l_oEntryDetailsInterestProperty.PropertyType == typeof(long))
                {
                    long l_lValue = (long)l_oEntryDetailsInterestProperty.GetValue(p_oEntryDetailsInterest);
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    l_strValues.Append(l_lValue);
                    l_strValues.Append(",");
                }
                else if (l_oEntryDetailsInterestProperty.PropertyType == typeof(DateTime))
                {
                    DateTime l_dDate = (DateTime)l_oEntryDetailsInterestProperty.GetValue(p_oEntryDetailsInterest);
                    if (l_dDate == default)
                        continue;
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    l_strValues.Append(l_dDate.ToString("{\\t\\s \\'yyyy-MM-dd HH:mm:ss\\'}",
                        DateTimeFormatInfo.InvariantInfo));
                    l_strValues.Append(",");
                }
                else
                {
                    int l_iValue = (int)l_oEntryDetailsInterestProperty.GetValue(p_oEntryDetailsInterest);
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    l_strValues.Append(l_iValue);
                    l_strValues.Append(",");
                }
            }
            if (l_strValues.Length > 0)
            {
                // INSERT
                l_strSql.Append("INSERT INTO DTSACCTSTMT_ED_INTEREST (");
                l_strSql.Append(l_strColumns.ToString());
                l_strSql.Append("IDENTRYDETAILS) VALUES (");
                l_strSql.Append(l_strValues.ToString());
                // Same parent-key reference as the details-charges insert, so this statement must
                // also follow its entry-details insert in the batch.
                l_strSql.Append((DsnFiType == 1 ? "(SELECT max(IDENTRYDETAILS) FROM @InsertedEntryDetails)" : "l_iIdEntryDetails") + ")\r\n");
            }

            return l_strSql.ToString();
        }
        /// <summary>
        /// Builds the DTSACCTSTMT_ENTRYDETAILS insert. It links to its parent entry through the
        /// $$IDENTRY$$ token and also captures the new IDENTRYDETAILS key that the details charges
        /// and interest inserts read afterwards.
        /// </summary>
        private string m_GetSqlForEntryDetails(EntryDetails p_oEntryDetails)
        {
            StringBuilder l_strSql = new StringBuilder(256);
            StringBuilder l_strColumns = new StringBuilder(256);
            StringBuilder l_strValues = new StringBuilder(256);
            PropertyInfo[] l_oEntryDetailsProperties = p_oEntryDetails.GetType().GetProperties();
            foreach (var l_oEntryDetailsProperty in l_oEntryDetailsProperties)
            {
                // Uses the entry-details mapper, which compares exact mixed-case property names.
                string l_strColName = m_FormatSqlEntryDetailsColName(l_oEntryDetailsProperty.Name);
                if (l_oEntryDetailsProperty.PropertyType == typeof(string))
                {
                    string l_strValue = (string)l_oEntryDetailsProperty.GetValue(p_oEntryDetails);
                    if (string.IsNullOrEmpty(l_strValue))
                        continue;
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    l_strValues.Append("'");
                    l_strValues.Append(l_strValue.Replace("'", "''").Replace("\r", "\\r").Replace("\\n", "\\n"));
                    l_strValues.Append("',");
                }
                else if (l_oEntryDetailsProperty.PropertyType == typeof(decimal))
                {
                    decimal l_dValue = (decimal)l_oEntryDetailsProperty.GetValue(p_oEntryDetails);
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    l_strValues.Append(l_dValue.ToString(CultureInfo.InvariantCulture));
                    l_strValues.Append(",");
                }
                else if (l_oEntryDetailsProperty.PropertyType == typeof(bool))
                {
                    bool l_bValue = (bool)l_oEntryDetailsProperty.GetValue(p_oEntryDetails);
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    if (l_bValue)
                        l_strValues.Append("1,");
                    else
                        l_strValues.Append("0,");
                }
                else if (l_oEntryDetailsProperty.PropertyType == typeof(long))
                {
                    long l_lValue = (long)l_oEntryDetailsProperty.GetValue(p_oEntryDetails);
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    l_strValues.Append(l_lValue);
                    l_strValues.Append(",");
                }
                else if (l_oEntryDetailsProperty.PropertyType == typeof(DateTime))
                {
                    DateTime l_dDate = (DateTime)l_oEntryDetailsProperty.GetValue(p_oEntryDetails);
                    if (l_dDate == default)
                        continue;
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    l_strValues.Append(l_dDate.ToString("{\\t\\s \\'yyyy-MM-dd HH:mm:ss\\'}",
                        DateTimeFormatInfo.InvariantInfo));
                    l_strValues.Append(",");
                }
                else
                {
                    int l_iValue = (int)l_oEntryDetailsProperty.GetValue(p_oEntryDetails);
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    l_strValues.Append(l_iValue);
                    l_strValues.Append(",");
                }
            }
            if (l_strValues.Length > 0)
            {
                // INSERT
                l_strSql.Append("INSERT INTO DTSACCTSTMT_ENTRYDETAILS (");
                l_strSql.Append(l_strColumns.ToString());
                // For DsnFiType 1, the T-SQL OUTPUT clause sits between the column list and
                // VALUES, as that syntax requires, and adds each new key to @InsertedEntryDetails.
                // For other values an empty string is inserted there.
                l_strSql.Append("IDENTRY) " + (DsnFiType == 1 ? "OUTPUT INSERTED.IDENTRYDETAILS INTO @InsertedEntryDetails " : "") + " VALUES (");
                l_strSql.Append(l_strValues.ToString());
                // For any DsnFiType other than 1, RETURNING INTO stores the new key in
                // l_iIdEntryDetails after VALUES. No statement terminator is appended, only \r\n.
                l_strSql.Append("$$IDENTRY$$) " + (DsnFiType == 1 ? "" : "returning IDENTRYDETAILS into l_iIdEntryDetails ") + "\r\n");
            }

            return l_strSql.ToString();
        }
        /// <summary>
        /// Builds the DTSACCTSTMT_ENTRY insert for one entry. The owning statement's key is left as
        /// the token $$IDSTMT$$, and the new IDENTRY is handed back either as a result set or
        /// through an output parameter marker.
        /// </summary>
        private string m_GetSqlForEntry(Entry p_oEntry)
        {
            StringBuilder l_strSql = new StringBuilder(256);
            StringBuilder l_strColumns = new StringBuilder(256);
            StringBuilder l_strValues = new StringBuilder(256);
            PropertyInfo[] l_oEntryProperties = p_oEntry.GetType().GetProperties();
            foreach (var l_oEntryProperty in l_oEntryProperties)
            {
                // Uses the entry mapper, whose explicit names may reach 30 characters.
                string l_strColName = m_FormatSqlEntryColName(l_oEntryProperty.Name);
                if (l_oEntryProperty.PropertyType == typeof(string))
                {
                    string l_strValue = (string)l_oEntryProperty.GetValue(p_oEntry);
                    if (string.IsNullOrEmpty(l_strValue))
                        continue;
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    l_strValues.Append("'");
                    l_strValues.Append(l_strValue.Replace("'", "''").Replace("\r", "\\r").Replace("\\n", "\\n"));
                    l_strValues.Append("',");
                }
                else if (l_oEntryProperty.PropertyType == typeof(decimal))
                {
                    decimal l_dValue = (decimal)l_oEntryProperty.GetValue(p_oEntry);
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    l_strValues.Append(l_dValue.ToString(CultureInfo.InvariantCulture));
                    l_strValues.Append(",");
                }
                else if (l_oEntryProperty.PropertyType == typeof(bool))
                {
                    bool l_bValue = (bool)l_oEntryProperty.GetValue(p_oEntry);
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    if (l_bValue)
                        l_strValues.Append("1,");
                    else
                        l_strValues.Append("0,");
                }
                else if (l_oEntryProperty.PropertyType == typeof(long))
                {
                    long l_lValue = (long)l_oEntryProperty.GetValue(p_oEntry);
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    l_strValues.Append(l_lValue);
                    l_strValues.Append(",");
                }
                else if (l_oEntryProperty.PropertyType == typeof(DateTime))
                {
                    DateTime l_dDate = (DateTime)l_oEntryProperty.GetValue(p_oEntry);
                    if (l_dDate == default)
                        continue;
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    l_strValues.Append(l_dDate.ToString("{\\t\\s \\'yyyy-MM-dd HH:mm:ss\\'}",
                        DateTimeFormatInfo.InvariantInfo));
                    l_strValues.Append(",");
                }
                else
                {
                    int l_iValue = (int)l_oEntryProperty.GetValue(p_oEntry);
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    l_strValues.Append(l_iValue);
                    l_strValues.Append(",");
                }
            }
            // Every decimal, bool, long or int property adds a value, so the list is empty only if
            // all properties are unset strings or dates.
            if (l_strValues.Length > 0)
            {
                // INSERT
                l_strSql.Append("INSERT INTO DTSACCTSTMT_ENTRY (");
                l_strSql.Append(l_strColumns.ToString());
                // For DsnFiType 1, OUTPUT INSERTED.IDENTRY without INTO returns the new key as a
                // one-row result set to whatever executes the statement.
                l_strSql.Append("IDSTMT) " + (DsnFiType == 1 ? "OUTPUT INSERTED.IDENTRY" : "") + " VALUES (");
                l_strSql.Append(l_strValues.ToString());
                // For other values, RETURNING IDENTRY INTO ? leaves an output parameter marker
                // that the executing command must bind.
                l_strSql.Append("$$IDSTMT$$) "+ (DsnFiType == 1 ? "" : "returning IDENTRY into ?") + "\r\n");
            }

            return l_strSql.ToString();
        }
        /// <summary>
        /// Builds the DTSACCTSTATUS_MESSAGE insert, but binds each value as an ADODB input
        /// parameter appended to p_oCmd instead of writing it into the SQL text. The ? markers are
        /// positional, so the order in which parameters are appended must match the column order;
        /// the single loop appends both together. p_strStmtFormatOri is not read.
        /// </summary>
        private string m_GetSqlForMsg(MessageSts p_oMsg, ref ADODB.Command p_oCmd, string p_strStmtFormatOri)
        {

            StringBuilder l_strSql = new StringBuilder(256);
            StringBuilder l_strColumns = new StringBuilder(256);
            StringBuilder l_strValues = new StringBuilder(256);
            // Counts the parameters appended in this call so that the one just added can be
            // adjusted by index. Because the index starts at 0, it points at the right parameter
            // only when p_oCmd.Parameters was empty on entry.
            int l_iParamNb = 0;
            PropertyInfo[] l_oMsgProperties = p_oMsg.GetType().GetProperties();
            foreach (var l_oMsgProperty in l_oMsgProperties)
            {
                // MsgNbrEntry is never written to the message table.
                if (string.Compare(l_oMsgProperty.Name, "MsgNbrEntry") == 0)
                    continue;
                string l_strColName = m_FormatSqlMsgColName(l_oMsgProperty.Name);
                if (l_oMsgProperty.PropertyType == typeof(string))
                {
                    string l_strValue = (string)l_oMsgProperty.GetValue(p_oMsg);
                    if (string.IsNullOrEmpty(l_strValue))
                        continue;
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    // Strings are bound as adVarWChar with a size equal to their length in
                    // characters. Empty strings were already skipped, so the size is at least 1.
                    p_oCmd.Parameters.Append(((_Command)p_oCmd).CreateParameter(l_strColName,
                        ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, l_strValue.Length, l_strValue));
                    l_iParamNb++;
                    l_strValues.Append("?,");
                }
                else if (l_oMsgProperty.PropertyType == typeof(decimal))
                {
                    decimal l_dValue = (decimal)l_oMsgProperty.GetValue(p_oMsg);
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    p_oCmd.Parameters.Append(((_Command)p_oCmd).CreateParameter(l_strColName,
                        ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 50, l_dValue));
                    // Precision 19 with scale 5 allows up to 14 integer digits and 5 decimal
                    // places.
                    p_oCmd.Parameters[l_iParamNb].NumericScale = 5;
                    p_oCmd.Parameters[l_iParamNb].Precision = 19;
                    l_iParamNb++;
                    l_strValues.Append("?,");
                }
                else if (l_oMsgProperty.PropertyType == typeof(bool))
                {
                    // The bool is converted to 0 or 1 and bound as a numeric with precision 1 and
                    // scale 0.
                    int l_iBool = 0;
                    bool l_bValue = (bool)l_oMsgProperty.GetValue(p_oMsg);
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    if (l_bValue)
                        l_iBool = 1;
                    p_oCmd.Parameters.Append(((_Command)p_oCmd).CreateParameter(l_strColName,
                        ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 50, l_iBool));
                    p_oCmd.Parameters[l_iParamNb].NumericScale = 0;
                    p_oCmd.Parameters[l_iParamNb].Precision = 1;
                    l_iParamNb++;
                    l_strValues.Append("?,");
                }
                else if (l_oMsgProperty.PropertyType == typeof(long))
                {
                    long l_lValue = (long)l_oMsgProperty.GetValue(p_oMsg);
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    p_oCmd.Parameters.Append(((_Command)p_oCmd).CreateParameter(l_strColName,
                        ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 50, l_lValue));
                    // Long values are bound with precision 16 and scale 0.
                    p_oCmd.Parameters[l_iParamNb].NumericScale = 0;
                    p_oCmd.Parameters[l_iParamNb].Precision = 16;
                    l_iParamNb++;
                    l_strValues.Append("?,");
                }
                else if (l_oMsgProperty.PropertyType == typeof(DateTime))
                {
                    DateTime l_dDate = (DateTime)l_oMsgProperty.GetValue(p_oMsg);
                    if (l_dDate == default)
                        continue;
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    // Unset dates are skipped as in the other builders. Set dates are bound as
                    // adDBTimeStamp, and the counter still advances so later index lookups stay in
                    // step.
                    p_oCmd.Parameters.Append(((_Command)p_oCmd).CreateParameter(l_strColName,
                        ADODB.DataTypeEnum.adDBTimeStamp, ADODB.ParameterDirectionEnum.adParamInput, 10, l_dDate));
                    l_iParamNb++;
                    l_strValues.Append("?,");
                }
                else
                {
                    // Any other property must unbox as int; it is bound like a long, with
                    // precision 16 and scale 0.
                    int l_iValue = (int)l_oMsgProperty.GetValue(p_oMsg);
                    l_strColumns.Append(l_strColName);
                    l_strColumns.Append(",");
                    p_oCmd.Parameters.Append(((_Command)p_oCmd).CreateParameter(l_strColName,
                        ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 50, l_iValue));
                    p_oCmd.Parameters[l_iParamNb].NumericScale = 0;
                    p_oCmd.Parameters[l_iParamNb].Precision = 16;
                    l_iParamNb++;
                    l_strValues.Append("?,");
                }
            }
			// VPNAME is always the last column and has no trailing comma, so it closes the
			// comma-terminated list the loop built. Its value is Product, or DBNull when Product
			// is null, empty or whitespace.
			l_strColumns.Append("VPNAME");
            p_oCmd.Parameters.Append(((_Command)p_oCmd).CreateParameter("VPNAME", 
                ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128,
               !String.IsNullOrWhiteSpace(Product) ? (object)Product : DBNull.Value));
            // Because of this marker the values list is never empty, so the check below always
            // passes.
            l_strValues.Append("?");
            

            if (l_strValues.Length > 0)
            {
                // INSERT
                l_strSql.Append("INSERT INTO DTSACCTSTATUS_MESSAGE (");
                l_strSql.Append(l_strColumns.ToString());
                // For DsnFiType 1, OUTPUT INSERTED.IDMES placed before VALUES returns the new
                // message key as a result set.
                l_strSql.Append(") " + (DsnFiType == 1 ? "OUTPUT INSERTED.IDMES" : "") + " VALUES (");
                l_strSql.Append(l_strValues.ToString());
                // For other values, the ? in RETURNING IDMES INTO ? is one marker more than the
                // parameters appended here. An IDMES output parameter therefore has to be appended
                // to p_oCmd after this call, in last position, so that markers and parameters line
                // up.
                l_strSql.Append(") " + (DsnFiType == 1 ? "" : "returning IDMES into ?") + "\r\n");
            }
            return l_strSql.ToString();
        }
        #endregion

        #endregion
    }
}

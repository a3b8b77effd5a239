/*
 * Builds INSERT statements for the bank-statement import by reflecting over an object's public
 * properties, turning each property that is not skipped into an upper-cased column name and a SQL
 * literal, then closing the statement with a fixed parent-key column. That parent key is either a
 * $$...$$ token left in the text or a key captured from an earlier insert. DsnFiType chooses how
 * generated keys flow: when it is 1 the entry and entry-details inserts use OUTPUT clauses, with
 * entry details written into the table variable @InsertedEntryDetails; otherwise they use
 * RETURNING ... INTO a ? marker or the variable l_iIdEntryDetails. The charges and interest
 * inserts read that captured entry-details key, so their SQL is only valid after the matching
 * entry-details insert in the same batch. Small helpers upper-case property names, cut them to 30
 * characters and rename BTCInternalCode.
 */
using System;

namespace DTSBANKSTATEMENT
{

    /// Classe d'import d'états de compte
    /// <summary>
    /// Class IMPSTMT.
    /// </summary>
    public partial class IMPSTMT //Importation des états de compte
    {
        /// <summary>
        /// Turns one EntryDetailsChargesRpt into a single INSERT for DTSACCTRPT_ED_CHRGS, or into
        /// an empty string when no property produced a value. Columns and literals are collected in
        /// two separate buffers, each entry followed by a comma. The child key IDENTRYDETAILS is
        /// appended last so that it absorbs the trailing comma of both lists.
        /// </summary>
        private string m_GetSqlForEntryDetailsCharges(EntryDetailsChargesRpt p_oEntryDetailsCharges)
        {
       	    // sbCols and sbData must stay in step: every branch below appends to both or to
       	    // neither, otherwise column N would receive the value meant for another column.
       	    System.Text.StringBuilder sbSql   =new System.Text.StringBuilder(256);
       	    System.Text.StringBuilder sbCols =new System.Text.StringBuilder(256);
       	    System.Text.StringBuilder sbData =new System.Text.StringBuilder(256);
            string strColName;
            string strValue;

            // GetType() gives the runtime type, so properties declared on a subclass become
            // columns too. Property order does not matter, because each column and its value are
            // appended in the same pass.
            foreach (System.Reflection.PropertyInfo info in p_oEntryDetailsCharges.GetType().GetProperties())
            {
        	    // The property name alone decides the column name, so renaming a property renames
        	    // the column the value is written to.
        	    strColName = m_FormatSqlEntryDetailsChargesRptColName(info.Name);//UPPER CASE !

                if (info.PropertyType == typeof(string))
                {
                    // A null or empty string is skipped entirely, so the column is left out of the
                    // INSERT and the table's default or NULL applies instead of an empty literal.
                    strValue =  (string)info.GetValue(p_oEntryDetailsCharges, null);
                    if (string.IsNullOrEmpty(strValue)) 
                        continue;
           	        sbCols.Append(strColName);
                    sbCols.Append(",");
                    sbData.Append("'");
                   	// Single quotes are doubled so an embedded quote stays inside one SQL literal,
                   	// e.g. it's is written 'it''s'. A carriage return is written as the two
                   	// characters backslash and r.
                   	sbData.Append(strValue.Replace("'", "''").Replace("\r", "\\r").Replace("\\n", "\\n"));
                    sbData.Append("',");
                }// if
         	    else if (info.PropertyType == typeof(decimal))
           	    {
           		    // Decimal, bool, Int64 and int properties are never skipped, so a zero amount
           		    // or count is inserted as 0 rather than left to the column default.
           		    decimal dValue = (decimal)info.GetValue(p_oEntryDetailsCharges, null);
            	    sbCols.Append(strColName);
                    sbCols.Append(",");
               	    // Invariant culture keeps the decimal point a dot: 1234.5 is written 1234.5,
               	    // whereas a culture with a decimal comma would produce 1234,5 and the comma
               	    // would split it into two values.
               	    sbData.Append(dValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    sbData.Append(",");
                }// if
                else if (info.PropertyType == typeof(bool))
                {
                    bool bValue = (bool)info.GetValue(p_oEntryDetailsCharges, null);
           	        sbCols.Append(strColName);
                    sbCols.Append(",");
                    // Booleans become the numeric literals 1 and 0, so the target column has to
                    // accept integers; false is still written, never skipped.
                    if (bValue)
                        sbData.Append("1,");
                    else
                        sbData.Append("0,");
                }// if
                else if (info.PropertyType == typeof(Int64))
                {
                    long lValue = (long)info.GetValue(p_oEntryDetailsCharges, null);
            	    sbCols.Append(strColName);
                    sbCols.Append(",");
               	    // Int64 values are appended as plain digits with no quotes.
               	    sbData.Append(lValue);
                    sbData.Append(",");
                }// if
                else if (info.PropertyType == typeof(DateTime))
                {
                    DateTime dtValue = (DateTime)info.GetValue(p_oEntryDetailsCharges, null);
                    // DateTime.MinValue serves as the "no date" marker, because a DateTime cannot
                    // be null; such properties are omitted just like empty strings.
                    if (dtValue == DateTime.MinValue) 
                        continue;
           	        sbCols.Append(strColName);
                    sbCols.Append(",");
                    // Each backslash in the format makes the next character literal, so the output
                    // has the shape {ts 'yyyy-MM-dd HH:mm:ss'}, the ODBC timestamp escape.
                    // InvariantInfo keeps the separators fixed whatever the current culture, and
                    // fractions of a second are dropped.
                    sbData.Append(dtValue.ToString("{\\t\\s \\'yyyy-MM-dd HH:mm:ss\\'}", System.Globalization.DateTimeFormatInfo.InvariantInfo));
                    sbData.Append(",");
                }// if
                else
                {
                    {
	                    // Every remaining property type is unboxed as int. A property whose value
	                    // does not box to an int makes this cast throw, and no statement is
	                    // returned.
	                    int iValue = (int)info.GetValue(p_oEntryDetailsCharges, null);
	            	    sbCols.Append(strColName);
	                    sbCols.Append(",");
	               	    sbData.Append(iValue);
	                    sbData.Append(",");
                    }
                }// else (info.PropertyType == typeof(string))
            }// foreach

            // Because numeric and bool properties always add a value, this test only fails when
            // every property is a skipped string or date, or when there are no properties; the
            // caller then gets an empty string.
            if (sbData.Length > 0)
            {
                sbSql.Append("INSERT INTO DTSACCTRPT_ED_CHRGS (");
                sbSql.Append(sbCols.ToString());
                // The key column closes the column list left open by the loop. For example, with
                // columns CODE and AMOUNT the result is (CODE,AMOUNT,IDENTRYDETAILS) and the
                // values are ('X',12.5,key).
                sbSql.Append("IDENTRYDETAILS) VALUES (");
                sbSql.Append(sbData.ToString());
                       // With DsnFiType 1 the key is read back as the largest IDENTRYDETAILS in
                       // @InsertedEntryDetails, which m_GetSqlForEntryDetails fills through its
                       // OUTPUT clause. Otherwise the variable l_iIdEntryDetails, set by that
                       // method's RETURNING INTO clause, is used. Each statement ends with CR LF.
                       sbSql.Append((this.DsnFiType == 1 ? "(SELECT max(IDENTRYDETAILS) FROM @InsertedEntryDetails)" : "l_iIdEntryDetails")+ ")\r\n");
            }// if

            return sbSql.ToString();
        }// m_GetSqlForEntryDetailsCharges method






        /// <summary>
        /// Applies the same reflection-driven conversion to an EntryDetailsInterestNtf and targets
        /// DTSACCTNTF_ED_INTEREST. This overload and the EntryDetailsInterestRpt one are chosen by
        /// the argument's compile-time type.
        /// </summary>
        private string m_GetSqlForEntryDetailsInterest(EntryDetailsInterestNtf p_oEntryDetailsInterest)
        {
        	System.Text.StringBuilder sbSql   =new System.Text.StringBuilder(256);
        	System.Text.StringBuilder sbCols =new System.Text.StringBuilder(256);
        	System.Text.StringBuilder sbData =new System.Text.StringBuilder(256);
            string strColName;
            string strValue;

            foreach (System.Reflection.PropertyInfo info in p_oEntryDetailsInterest.GetType().GetProperties())
            {
        	    // Names come from the formatter for the notification interest type, not from the
        	    // report formatter used by the other overload.
        	    strColName = m_FormatSqlEntryDetailsInterestNtfColName(info.Name);//UPPER CASE !

                if (info.PropertyType == typeof(string))
                {
                    strValue =  (string)info.GetValue(p_oEntryDetailsInterest, null);
                    // Empty or null text is left out, so the interest row carries no empty-string
                    // literal.
                    if (string.IsNullOrEmpty(strValue)) 
                        continue;
           	        sbCols.Append(strColName);
                    sbCols.Append(",");
                    sbData.Append("'");
                   	// Quotes are doubled and carriage returns written as backslash-r, as in the
                   	// other builders, so each value stays one quoted literal.
                   	sbData.Append(strValue.Replace("'", "''").Replace("\r", "\\r").Replace("\\n", "\\n"));
                    sbData.Append("',");
                }// if
         	    else if (info.PropertyType == typeof(decimal))
           	    {
           		    // Decimal amounts are always written, including 0, and invariant formatting
           		    // keeps the dot as decimal separator.
           		    decimal dValue = (decimal)info.GetValue(p_oEntryDetailsInterest, null);
            	    sbCols.Append(strColName);
                    sbCols.Append(",");
               	    sbData.Append(dValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    sbData.Append(",");
                }// if
                else if (info.PropertyType == typeof(bool))
                {
                    // A false flag is still written, as 0.
                    bool bValue =  (bool)info.GetValue(p_oEntryDetailsInterest, null);
           	        sbCols.Append(strColName);
                    sbCols.Append(",");
                    if (bValue)
                        sbData.Append("1,");
                    else
                        sbData.Append("0,");
                }// if
                else if (info.PropertyType == typeof(Int64))
                {
                    long lValue = (long)info.GetValue(p_oEntryDetailsInterest, null);
            	    sbCols.Append(strColName);
                    sbCols.Append(",");
               	    sbData.Append(lValue);
                    sbData.Append(",");
                }// if
                else if (info.PropertyType == typeof(System.DateTime))
                {
                    System.DateTime dtValue =  (System.DateTime)info.GetValue(p_oEntryDetailsInterest, null);
                    // A MinValue date means "not set", so the column is omitted and left to its
                    // default.
                    if (dtValue == System.DateTime.MinValue) 
                        continue;
           	        sbCols.Append(strColName);
                    sbCols.Append(",");
                    // Produces the {ts '...'} timestamp escape with invariant separators, as in
                    // the charges builder.
                    sbData.Append(dtValue.ToString("{\\t\\s \\'yyyy-MM-dd HH:mm:ss\\'}", System.Globalization.DateTimeFormatInfo.InvariantInfo));
                    sbData.Append(",");
                }// if
                else
                {
                    {
	                    // Any type not matched above must box to int, or this unboxing throws.
	                    int iValue =  (int)info.GetValue(p_oEntryDetailsInterest, null);
	            	    sbCols.Append(strColName);
	                    sbCols.Append(",");
	               	    sbData.Append(iValue);
	                    sbData.Append(",");
                    }
                }// else (info.PropertyType == typeof(string))
            }// foreach
            // Numeric and bool properties always fill sbData, so an empty result only happens when
            // every property is a skipped string or date.
            if (sbData.Length > 0)
            {
                sbSql.Append("INSERT INTO DTSACCTNTF_ED_INTEREST (");
                sbSql.Append(sbCols.ToString());
                sbSql.Append("IDENTRYDETAILS) VALUES (");
                sbSql.Append(sbData.ToString());
                       // The interest row reads the entry-details key in the same way as the
                       // charges insert. It therefore depends on the entry-details statement that
                       // comes before it in the batch.
                       sbSql.Append((this.DsnFiType == 1 ? "(SELECT max(IDENTRYDETAILS) FROM @InsertedEntryDetails)" : "l_iIdEntryDetails")+ ")\r\n");
            }// if

            return sbSql.ToString();
        }// m_GetSqlForEntryDetailsInterest method






        /// <summary>
        /// Report counterpart of the interest builder. It uses identical conversion rules, takes
        /// names from m_FormatSqlEntryDetailsInterestRptColName and inserts into
        /// DTSACCTRPT_ED_INTEREST.
        /// </summary>
        private string m_GetSqlForEntryDetailsInterest(EntryDetailsInterestRpt p_oEntryDetailsInterest)
        {
        	System.Text.StringBuilder sbSql   =new System.Text.StringBuilder(256);
        	System.Text.StringBuilder sbCols =new System.Text.StringBuilder(256);
        	System.Text.StringBuilder sbData =new System.Text.StringBuilder(256);
            string strColName;
            string strValue;

            foreach (System.Reflection.PropertyInfo info in p_oEntryDetailsInterest.GetType().GetProperties())
            {
        	    // The report formatter maps each property name to its column, upper-cased as in
        	    // the other builders.
        	    strColName = m_FormatSqlEntryDetailsInterestRptColName(info.Name);//UPPER CASE !

                if (info.PropertyType == typeof(string))
                {
                    strValue =  (string)info.GetValue(p_oEntryDetailsInterest, null);
                    // Empty or null strings add neither a column nor a value.
                    if (string.IsNullOrEmpty(strValue)) 
                        continue;
           	        sbCols.Append(strColName);
                    sbCols.Append(",");
                    sbData.Append("'");
                   	// Doubling quotes keeps, for example, it's as the single literal 'it''s'.
                   	sbData.Append(strValue.Replace("'", "''").Replace("\r", "\\r").Replace("\\n", "\\n"));
                    sbData.Append("',");
                }// if
         	    else if (info.PropertyType == typeof(decimal))
           	    {
           		    decimal dValue = (decimal)info.GetValue(p_oEntryDetailsInterest, null);
            	    sbCols.Append(strColName);
                    sbCols.Append(",");
               	    // Invariant formatting writes 0.75 as 0.75 rather than 0,75, which would read
               	    // as two values.
               	    sbData.Append(dValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    sbData.Append(",");
                }// if
                else if (info.PropertyType == typeof(bool))
                {
                    bool bValue =  (bool)info.GetValue(p_oEntryDetailsInterest, null);
           	        sbCols.Append(strColName);
                    sbCols.Append(",");
                    // Flags are stored as 1 or 0.
                    if (bValue)
                        sbData.Append("1,");
                    else
                        sbData.Append("0,");
                }// if
                else if (info.PropertyType == typeof(Int64))
                {
                    long lValue = (long)info.GetValue(p_oEntryDetailsInterest, null);
            	    sbCols.Append(strColName);
                    sbCols.Append(",");
               	    sbData.Append(lValue);
                    sbData.Append(",");
                }// if
                else if (info.PropertyType == typeof(System.DateTime))
                {
                    System.DateTime dtValue =  (System.DateTime)info.GetValue(p_oEntryDetailsInterest, null);
                    // MinValue is the unset-date marker and is skipped.
                    if (dtValue == System.DateTime.MinValue) 
                        continue;
           	        sbCols.Append(strColName);
                    sbCols.Append(",");
                    // The date is written in ODBC timestamp-escape form, independent of the
                    // current culture.
                    sbData.Append(dtValue.ToString("{\\t\\s \\'yyyy-MM-dd HH:mm:ss\\'}", System.Globalization.DateTimeFormatInfo.InvariantInfo));
                    sbData.Append(",");
                }// if
                else
                {
                    {
	                    // Other property types are unboxed as int, so a value that is not an int
	                    // makes this throw.
	                    int iValue =  (int)info.GetValue(p_oEntryDetailsInterest, null);
	            	    sbCols.Append(strColName);
	                    sbCols.Append(",");
	               	    sbData.Append(iValue);
	                    sbData.Append(",");
                    }
                }// else (info.PropertyType == typeof(string))
            }// foreach
            // When nothing was collected, an empty string is returned and no INSERT is emitted.
            if (sbData.Length > 0)
            {
                sbSql.Append("INSERT INTO DTSACCTRPT_ED_INTEREST (");
                sbSql.Append(sbCols.ToString());
                sbSql.Append("IDENTRYDETAILS) VALUES (");
                sbSql.Append(sbData.ToString());
                   // The key comes from @InsertedEntryDetails (largest value) in mode 1, or from
                   // l_iIdEntryDetails otherwise, so this must follow the entry-details insert.
                   sbSql.Append((this.DsnFiType == 1 ? "(SELECT max(IDENTRYDETAILS) FROM @InsertedEntryDetails)" : "l_iIdEntryDetails")+ ")\r\n");
            }// if

            return sbSql.ToString();
        }// m_GetSqlForEntryDetailsInterest method






        /// <summary>
        /// Builds the INSERT for one RemittanceNbrSts into DTSACCTSTATUS_REM_NBSTATUS, tied to its
        /// parent remittance through IDRM. Unlike the entry-details children it reads no captured
        /// variable: the parent key is left in the text as the $$IDRM$$ token.
        /// </summary>
        private string m_GetSqlForRemittanceNbrSts(RemittanceNbrSts p_oRmNbrSts)
        {
        	System.Text.StringBuilder sbSql   =new System.Text.StringBuilder(256);
        	System.Text.StringBuilder sbCols =new System.Text.StringBuilder(256);
        	System.Text.StringBuilder sbData =new System.Text.StringBuilder(256);
            string strColName;
            string strValue;

            foreach (System.Reflection.PropertyInfo info in p_oRmNbrSts.GetType().GetProperties())
            {
        	    strColName = m_FormatSqlEntryDetailsNtfColName(info.Name);//UPPER CASE !

                if (info.PropertyType == typeof(string))
                {
                    strValue =  (string)info.GetValue(p_oRmNbrSts, null);
                    // A null or empty status text leaves its column out of the row.
                    if (string.IsNullOrEmpty(strValue)) 
                        continue;
           	        sbCols.Append(strColName);
                    sbCols.Append(",");
                    sbData.Append("'");
                   	// Quote doubling keeps each text value one literal.
                   	sbData.Append(strValue.Replace("'", "''").Replace("\r", "\\r").Replace("\\n", "\\n"));
                    sbData.Append("',");
                }// if
         	    else if (info.PropertyType == typeof(decimal))
           	    {
           		    decimal dValue = (decimal)info.GetValue(p_oRmNbrSts, null);
            	    sbCols.Append(strColName);
                    sbCols.Append(",");
               	    // Decimal values are written with a dot separator whatever the current
               	    // culture.
               	    sbData.Append(dValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    sbData.Append(",");
                }// if
                else if (info.PropertyType == typeof(bool))
                {
                    bool bValue =  (bool)info.GetValue(p_oRmNbrSts, null);
           	        sbCols.Append(strColName);
                    sbCols.Append(",");
                    // true becomes 1 and false becomes 0, never skipped.
                    if (bValue)
                        sbData.Append("1,");
                    else
                        sbData.Append("0,");
                }// if
                else if (info.PropertyType == typeof(Int64))
                {
                    long lValue = (long)info.GetValue(p_oRmNbrSts, null);
            	    sbCols.Append(strColName);
                    sbCols.Append(",");
               	    sbData.Append(lValue);
                    sbData.Append(",");
                }// if
                else if (info.PropertyType == typeof(System.DateTime))
                {
                    System.DateTime dtValue =  (System.DateTime)info.GetValue(p_oRmNbrSts, null);
                    // Unset dates (MinValue) are skipped.
                    if (dtValue == System.DateTime.MinValue) 
                        continue;
           	        sbCols.Append(strColName);
                    sbCols.Append(",");
                    // Dates use the {ts 'yyyy-MM-dd HH:mm:ss'} escape.
                    sbData.Append(dtValue.ToString("{\\t\\s \\'yyyy-MM-dd HH:mm:ss\\'}", System.Globalization.DateTimeFormatInfo.InvariantInfo));
                    sbData.Append(",");
                }// if
                else
                {
                    {
                        // Any other property type is unboxed as int.
                        int iValue =  (int)info.GetValue(p_oRmNbrSts, null);
            	        sbCols.Append(strColName);
                        sbCols.Append(",");
               	        sbData.Append(iValue);
                        sbData.Append(",");
                    }
                }// else (info.PropertyType == typeof(string))
            }// foreach
            // When no value was collected, the method returns an empty string.
            if (sbData.Length > 0)
            {
                sbSql.Append("INSERT INTO DTSACCTSTATUS_REM_NBSTATUS (");
                sbSql.Append(sbCols.ToString());
                // IDRM closes the column list. It matches the key that m_GetSqlForRemittanceSts
                // asks the database to return for the parent remittance.
                sbSql.Append("IDRM) VALUES (");
                // $$IDRM$$ is plain text that must be replaced by the remittance key before the
                // statement can run; it also closes the value list after the trailing comma. For
                // example, 'OK',3, becomes 'OK',3,$$IDRM$$).
                sbSql.Append(sbData.ToString()+ "$$IDRM$$)\r\n");
            }// if

            return sbSql.ToString();
        }// m_GetSqlForRemittanceNbrSts method





        /// <summary>
        /// Builds the INSERT for one EntryDetailsNtf into DTSACCTNTF_ENTRYDETAILS. Unlike most
        /// builders here, it also captures the new IDENTRYDETAILS so that the charges and interest
        /// statements can reference it.
        /// </summary>
        private string m_GetSqlForEntryDetails(EntryDetailsNtf p_oEntryDetails)
        {
       	    System.Text.StringBuilder sbSql   =new System.Text.StringBuilder(256);
       	    System.Text.StringBuilder sbCols =new System.Text.StringBuilder(256);
       	    System.Text.StringBuilder sbData =new System.Text.StringBuilder(256);
            string strColName;
            string strValue;

            foreach (System.Reflection.PropertyInfo info in p_oEntryDetails.GetType().GetProperties())
            {
        	    // Names are produced by m_FormatSqlEntryDetailsNtfColName, which also supplies the
        	    // column names for the remittance number-status builder.
        	    strColName = m_FormatSqlEntryDetailsNtfColName(info.Name);//UPPER CASE !

                if (info.PropertyType == typeof(string))
                {
                    strValue =  (string)info.GetValue(p_oEntryDetails, null);
                    // A null or empty string is omitted from both lists.
                    if (string.IsNullOrEmpty(strValue)) 
                        continue;
           	        sbCols.Append(strColName);
                    sbCols.Append(",");
                    sbData.Append("'");
                   	// Quotes are doubled, and carriage returns are written as backslash-r.
                   	sbData.Append(strValue.Replace("'", "''").Replace("\r", "\\r").Replace("\\n", "\\n"));
                    sbData.Append("',");
                }// if
         	    else if (info.PropertyType == typeof(decimal))
           	    {
           		    decimal dValue = (decimal)info.GetValue(p_oEntryDetails, null);
            	    sbCols.Append(strColName);
                    sbCols.Append(",");
               	    // Invariant culture guarantees a dot as decimal separator in the literal.
               	    sbData.Append(dValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    sbData.Append(",");
                }// if
                else if (info.PropertyType == typeof(bool))
                {
                    bool bValue = (bool)info.GetValue(p_oEntryDetails, null);
           	        sbCols.Append(strColName);
                    sbCols.Append(",");
                    // Booleans map to 1 and 0.
                    if (bValue)
                        sbData.Append("1,");
                    else
                        sbData.Append("0,");
                }// if
                else if (info.PropertyType == typeof(Int64))
                {
                    long lValue = (long)info.GetValue(p_oEntryDetails, null);
            	    sbCols.Append(strColName);
                    sbCols.Append(",");
               	    sbData.Append(lValue);
                    sbData.Append(",");
                }// if
                else if (info.PropertyType == typeof(System.DateTime))
                {
                    System.DateTime dtValue = (System.DateTime)info.GetValue(p_oEntryDetails, null);
                    // MinValue means no date, so the column is skipped.
                    if (dtValue == System.DateTime.MinValue) 
                        continue;
           	        sbCols.Append(strColName);
                    sbCols.Append(",");
                    // Writes the culture-independent {ts '...'} timestamp escape.
                    sbData.Append(dtValue.ToString("{\\t\\s \\'yyyy-MM-dd HH:mm:ss\\'}", System.Globalization.DateTimeFormatInfo.InvariantInfo));
                    sbData.Append(",");
                }// if
                else
                {
	                // Remaining property types are unboxed as int, so a value of another type
	                // throws here.
	                int iValue = (int)info.GetValue(p_oEntryDetails, null);
	        	    sbCols.Append(strColName);
	                sbCols.Append(",");
	            	sbData.Append(iValue);
	                sbData.Append(",");
                }// else (info.PropertyType == typeof(string))
            }// foreach

            // An empty sbData means only skipped strings and dates were found, and the result is
            // an empty string.
            if (sbData.Length > 0)
            {
                sbSql.Append("INSERT INTO DTSACCTNTF_ENTRYDETAILS (");
                sbSql.Append(sbCols.ToString());
                // In mode 1 an OUTPUT clause between the column list and VALUES copies each
                // inserted IDENTRYDETAILS into @InsertedEntryDetails, which the surrounding batch
                // has to declare. In other modes the clause is empty, leaving only extra spaces
                // before VALUES.
                sbSql.Append("IDENTRY) " + (this.DsnFiType == 1 ? "OUTPUT INSERTED.IDENTRYDETAILS INTO @InsertedEntryDetails " : "") + " VALUES (");
                // $$IDENTRY$$ stands for the parent entry key and must be substituted before
                // execution. In modes other than 1, RETURNING stores the new key in
                // l_iIdEntryDetails, a variable that the enclosing block has to declare.
                sbSql.Append(sbData.ToString() + "$$IDENTRY$$) " + (this.DsnFiType==1 ? "" : "returning IDENTRYDETAILS into l_iIdEntryDetails "  ) + "\r\n");
            }// if

            return sbSql.ToString();
        }// m_GetSqlForEntryDetailsNtf method





        private string m_GetSqlForEntryDetails(EntryDetailsRpt p_oEntryDetails)
        {
       	    System.Text.StringBuilder sbSql   =new System.Text.StringBuilder(256);
       	    System.Text.StringBuilder sbCols =new System.Text.StringBuilder(256);
       	    System.Text.StringBuilder sbData =new System.Text.StringBuilder(256);
            string strColName;
            string strValue;

            foreach (System.Reflection.PropertyInfo info in p_oEntryDetails.GetType().GetProperties())
            {
        	    // Column names come from the report entry-details formatter.
        	    strColName = m_FormatSqlEntryDetailsRptColName(info.Name);//UPPER CASE !

                if (info.PropertyType == typeof(string))
                {
                    strValue =  (string)info.GetValue(p_oEntryDetails, null);
                    // Empty text is not inserted, so the column falls back to its default.
                    if (string.IsNullOrEmpty(strValue)) 
                        continue;
           	        sbCols.Append(strColName);
                    sbCols.Append(",");
                    sbData.Append("'");
                   	// Quote doubling keeps embedded apostrophes inside the literal.
                   	sbData.Append(strValue.Replace("'", "''").Replace("\r", "\\r").Replace("\\n", "\\n"));
                    sbData.Append("',");
                }// if
         	    else if (info.PropertyType == typeof(decimal))
           	    {
           		    decimal dValue = (decimal)info.GetValue(p_oEntryDetails, null);
            	    sbCols.Append(strColName);
                    sbCols.Append(",");
               	    // Invariant formatting, so 10.25 stays 10.25.
               	    sbData.Append(dValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    sbData.Append(",");
                }// if
                else if (info.PropertyType == typeof(bool))
                {
                    bool bValue = (bool)info.GetValue(p_oEntryDetails, null);
           	        sbCols.Append(strColName);
                    sbCols.Append(",");
                    // Flags are written as 1 or 0 and are never omitted.
                    if (bValue)
                        sbData.Append("1,");
                    else
                        sbData.Append("0,");
                }// if
                else if (info.PropertyType == typeof(Int64))
                {
                    long lValue = (long)info.GetValue(p_oEntryDetails, null);
            	    sbCols.Append(strColName);
                    sbCols.Append(",");
               	    sbData.Append(lValue);
                    sbData.Append(",");
                }// if
                else if (info.PropertyType == typeof(System.DateTime))
                {
                    System.DateTime dtValue = (System.DateTime)info.GetValue(p_oEntryDetails, null);
                    // An unset date equals MinValue and is left out.
                    if (dtValue == System.DateTime.MinValue) 
                        continue;
           	        sbCols.Append(strColName);
                    sbCols.Append(",");
                    // Timestamp escape with fixed separators and whole seconds.
                    sbData.Append(dtValue.ToString("{\\t\\s \\'yyyy-MM-dd HH:mm:ss\\'}", System.Globalization.DateTimeFormatInfo.InvariantInfo));
                    sbData.Append(",");
                }// if
                else
                {
	                // Types not matched above are read as int, and any other boxed type throws.
	                int iValue = (int)info.GetValue(p_oEntryDetails, null);
	        	    sbCols.Append(strColName);
	                sbCols.Append(",");
	            	sbData.Append(iValue);
	                sbData.Append(",");
                }// else (info.PropertyType == typeof(string))
            }// foreach

            // No collected values means no statement is returned.
            if (sbData.Length > 0)
            {
                sbSql.Append("INSERT INTO DTSACCTRPT_ENTRYDETAILS (");
                sbSql.Append(sbCols.ToString());
                // In mode 1, OUTPUT INSERTED.IDENTRYDETAILS feeds @InsertedEntryDetails, where the
                // charges and interest builders read the key with max().
                sbSql.Append("IDENTRY) " + (this.DsnFiType == 1 ? "OUTPUT INSERTED.IDENTRYDETAILS INTO @InsertedEntryDetails " : "") + " VALUES (");
                // RETURNING ... INTO l_iIdEntryDetails serves the other modes. $$IDENTRY$$ still
                // has to be replaced by the parent entry key.
                sbSql.Append(sbData.ToString() + "$$IDENTRY$$) " + (this.DsnFiType == 1 ? "" : "returning IDENTRYDETAILS into l_iIdEntryDetails "  ) + "\r\n");
            }// if

            return sbSql.ToString();
        }// m_GetSqlForEntryDetailsRpt method





        /// <summary>
        /// Upper-cases a Balance property name and keeps at most its first 30 characters; for
        /// example, a 34-character name loses its last four. Two names that agree in their first 30
        /// characters would map to the same column.
        /// </summary>
        private string m_FormatSqlBalanceColName(string p_strColName)
        {
            string str= p_strColName.ToUpper();
            if(str.Length>30)
                str = str.Substring(0, 30);
            return str;
        }






        /// <summary>
        /// Builds the INSERT for one Balance into DTSACCTRPT_BALANCE, tied to its report by the
        /// $$IDRPT$$ token. No generated key is requested for the balance row.
        /// </summary>
        private string m_GetSqlForBalance(Balance p_oBalance)
        {
                System.Text.StringBuilder sbSql   =new System.Text.StringBuilder(256);
       	        System.Text.StringBuilder sbCols =new System.Text.StringBuilder(256);
       	        System.Text.StringBuilder sbData =new System.Text.StringBuilder(256);
                string strColName;
                string strValue;
                foreach (System.Reflection.PropertyInfo info in p_oBalance.GetType().GetProperties())
                {
        	        // Balance columns use their own formatter, which upper-cases and truncates to
        	        // 30 characters.
        	        strColName = this.m_FormatSqlBalanceColName(info.Name);//UPPER CASE !

                    if (info.PropertyType == typeof(string))
                    {
                        strValue =  (string)info.GetValue(p_oBalance, null);
                        // A null or empty string contributes no column.
                        if (string.IsNullOrEmpty(strValue)) 
                            continue;
           	            sbCols.Append(strColName);
                       	sbCols.Append(",");
                        sbData.Append("'");
                       	// Quotes are doubled, and carriage returns become backslash-r.
                       	sbData.Append(strValue.Replace("'", "''").Replace("\r", "\\r").Replace("\\n", "\\n"));
                        sbData.Append("',");
                    }// if
         	        else if (info.PropertyType == typeof(decimal))
           	        {
           		        decimal dValue = (decimal)info.GetValue(p_oBalance, null);
                        sbCols.Append(strColName);
                        sbCols.Append(",");
               	        // An invariant-culture decimal keeps amounts such as -1500.75 as a single
               	        // literal.
               	        sbData.Append(dValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
                        sbData.Append(",");
                    }// if
                    else if (info.PropertyType == typeof(bool))
                    {
                        bool bValue = (bool)info.GetValue(p_oBalance, null);
           	            sbCols.Append(strColName);
                        sbCols.Append(",");
                        // true is written as 1 and false as 0.
                        if (bValue)
                            sbData.Append("1,");
                        else
                            sbData.Append("0,");
                    }// if
                    else if (info.PropertyType == typeof(Int64))
                    {
                        long lValue = (long)info.GetValue(p_oBalance, null);
                        sbCols.Append(strColName);
                        sbCols.Append(",");
               	        sbData.Append(lValue);
                        sbData.Append(",");
                    }// if
                    else if (info.PropertyType == typeof(DateTime))
                    {
                        DateTime dtValue = (DateTime)info.GetValue(p_oBalance, null);
                        // MinValue marks an absent date, and the column is skipped.
                        if (dtValue == DateTime.MinValue) 
                            continue;
           	            sbCols.Append(strColName);
                        sbCols.Append(",");
                        // The date is emitted as an ODBC {ts '...'} escape with invariant
                        // separators.
                        sbData.Append(dtValue.ToString("{\\t\\s \\'yyyy-MM-dd HH:mm:ss\\'}", System.Globalization.DateTimeFormatInfo.InvariantInfo));
                        sbData.Append(",");
                    }// if
                    else
                    {
                        // Every other type is unboxed as int.
                        int iValue = (int)info.GetValue(p_oBalance, null);
                        sbCols.Append(strColName);
                        sbCols.Append(",");
               	        sbData.Append(iValue);
                        sbData.Append(",");
                    }// else (info.PropertyType == typeof(string))
                }// foreach

                // The result is empty when every property was skipped.
                if (sbData.Length > 0)
                {
                    sbSql.Append("INSERT INTO DTSACCTRPT_BALANCE (");
                    sbSql.Append(sbCols.ToString());
                    // IDRPT is the last column and absorbs the loop's trailing comma.
                    sbSql.Append("IDRPT) VALUES (");
                    // $$IDRPT$$ remains literal text until it is replaced by the report key; only
                    // then can the statement execute.
                    sbSql.Append(sbData.ToString() + "$$IDRPT$$)\r\n");
                }// if

            return sbSql.ToString();
        }// m_GetSqlForBalance method






        /// <summary>
        /// Maps an EntryRpt property name to its column. BTCInternalCode, matched case-sensitively
        /// on the original name, becomes BTCINTERNE; any other name is upper-cased and cut to 30
        /// characters.
        /// </summary>
        private string m_FormatSqlEntryRptColName(string p_strColName)
        {
            string str= p_strColName.ToUpper();
            if(String.Compare(p_strColName, "BTCInternalCode")==0)
                str= "BTCINTERNE";
            else
            {
                if(str.Length>30)
                    str= str.Substring(0, 30);
            }
            return str;
        }
        /// <summary>
        /// Remittance-status column names are upper-cased and limited to 30 characters. For
        /// example, a 31-character name drops its final character.
        /// </summary>
        private string m_FormatSqlRemittanceStsColName(string p_strColName)
        {
            string str= p_strColName.ToUpper();
            if(str.Length>30)
                str = str.Substring(0, 30);
            return str;
        }
        private string m_FormatSqlEntryNtfColName(string p_strColName)
        {
            string str= p_strColName.ToUpper();
            if(String.Compare(p_strColName, "BTCInternalCode")==0)
                str= "BTCINTERNE";
            else
            {
                if(str.Length>30)
                    str= str.Substring(0, 30);
            }
            return str;
        }



        /// <summary>
        /// Builds the INSERT for one RemittanceSts into DTSACCTSTATUS_REMITTANCE under the message
        /// key token $$IDMES$$. It also asks the database for the new IDRM, the key that
        /// RemittanceNbrSts rows are tied to.
        /// </summary>
        private string m_GetSqlForRemittanceSts(RemittanceSts p_oRmSts)
        {
       	    System.Text.StringBuilder sbSql   =new System.Text.StringBuilder(256);
       	    System.Text.StringBuilder sbCols =new System.Text.StringBuilder(256);
       	    System.Text.StringBuilder sbData =new System.Text.StringBuilder(256);
            string strColName;
            string strValue;

            foreach (System.Reflection.PropertyInfo info in p_oRmSts.GetType().GetProperties())
            {
        	    // Column names come from m_FormatSqlRemittanceStsColName.
        	    strColName = m_FormatSqlRemittanceStsColName(info.Name);//UPPER CASE !

                if (info.PropertyType == typeof(string))
                {
                    strValue =  (string)info.GetValue(p_oRmSts, null);
                    // An empty or null string omits its column.
                    if (string.IsNullOrEmpty(strValue)) 
                        continue;
           	        sbCols.Append(strColName);
                    sbCols.Append(",");
                    sbData.Append("'");
                   	// Doubling quotes keeps the text a single literal.
                   	sbData.Append(strValue.Replace("'", "''").Replace("\r", "\\r").Replace("\\n", "\\n"));
                    sbData.Append("',");
                }// if
         	    else if (info.PropertyType == typeof(decimal))
           	    {
           		    decimal dValue = (decimal)info.GetValue(p_oRmSts, null);
            	    sbCols.Append(strColName);
                    sbCols.Append(",");
               	    // Invariant culture makes the decimal separator a dot.
               	    sbData.Append(dValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    sbData.Append(",");
                }// if
                else if (info.PropertyType == typeof(bool))
                {
                    bool bValue =  (bool)info.GetValue(p_oRmSts, null);
           	        sbCols.Append(strColName);
                    sbCols.Append(",");
                    // Booleans become 1 or 0.
                    if (bValue)
                        sbData.Append("1,");
                    else
                        sbData.Append("0,");
                }// if
                else if (info.PropertyType == typeof(Int64))
                {
                    long lValue = (long)info.GetValue(p_oRmSts, null);
            	    sbCols.Append(strColName);
                    sbCols.Append(",");
               	    sbData.Append(lValue);
                    sbData.Append(",");
                }// if
                else if (info.PropertyType == typeof(System.DateTime))
                {
                    System.DateTime dtValue =  (System.DateTime)info.GetValue(p_oRmSts, null);
                    // MinValue dates are skipped as unset.
                    if (dtValue == System.DateTime.MinValue) 
                        continue;
           	        sbCols.Append(strColName);
                    sbCols.Append(",");
                    // Writes the {ts 'yyyy-MM-dd HH:mm:ss'} timestamp escape.
                    sbData.Append(dtValue.ToString("{\\t\\s \\'yyyy-MM-dd HH:mm:ss\\'}", System.Globalization.DateTimeFormatInfo.InvariantInfo));
                    sbData.Append(",");
                }// if
                else
                {
	                // All other property types are unboxed as int.
	                int iValue =  (int)info.GetValue(p_oRmSts, null);
	        	    sbCols.Append(strColName);
	                sbCols.Append(",");
	            	sbData.Append(iValue);
	                sbData.Append(",");
                }// else (info.PropertyType == typeof(string))
            }// foreach

            // An empty value list yields an empty string.
            if (sbData.Length > 0)
            {
                sbSql.Append("INSERT INTO DTSACCTSTATUS_REMITTANCE (");
                sbSql.Append(sbCols.ToString());
                // In mode 1, OUTPUT INSERTED.IDRM returns the new key as a result set rather than
                // into a table variable; the following " VALUES" supplies the separating space.
                sbSql.Append("IDMES) " + (this.DsnFiType == 1 ? "OUTPUT INSERTED.IDRM" : "") + " VALUES (");
                // In other modes, RETURNING IDRM INTO ? leaves a parameter marker to receive the
                // key, so the statement has to run with an output parameter bound to it.
                sbSql.Append(sbData.ToString() + "$$IDMES$$) " + (this.DsnFiType==1 ? "" : "returning IDRM into ?"  ) + "\r\n");
            }// if

            return sbSql.ToString();
        }// m_GetSqlForRemittanceSts method



        /// <summary>
        /// Builds the INSERT for one EntryNtf into DTSACCTNTF_ENTRY under the notification token
        /// $$IDNTF$$ and requests the new IDENTRY. That key is the one the $$IDENTRY$$ token of the
        /// entry-details insert stands for.
        /// </summary>
        private string m_GetSqlForEntry(EntryNtf p_oEntry)
        {
       	    System.Text.StringBuilder sbSql   =new System.Text.StringBuilder(256);
       	    System.Text.StringBuilder sbCols =new System.Text.StringBuilder(256);
       	    System.Text.StringBuilder sbData =new System.Text.StringBuilder(256);
            string strColName;
            string strValue;

            foreach (System.Reflection.PropertyInfo info in p_oEntry.GetType().GetProperties())
            {
        	    // Uses the notification entry formatter, which renames BTCInternalCode to
        	    // BTCINTERNE.
        	    strColName = m_FormatSqlEntryNtfColName(info.Name);//UPPER CASE !

                if (info.PropertyType == typeof(string))
                {
                    strValue = (string)info.GetValue(p_oEntry, null);
                    // A null or empty string is not inserted.
                    if (string.IsNullOrEmpty(strValue)) 
                        continue;
           	        sbCols.Append(strColName);
                    sbCols.Append(",");
                    sbData.Append("'");
                   	// Quotes are doubled so the value stays one literal.
                   	sbData.Append(strValue.Replace("'", "''").Replace("\r", "\\r").Replace("\\n", "\\n"));
                    sbData.Append("',");
                }// if
         	    else if (info.PropertyType == typeof(decimal))
           	    {
           		    decimal dValue = (decimal)info.GetValue(p_oEntry, null);
            	    sbCols.Append(strColName);
                    sbCols.Append(",");
               	    // Amounts are written with an invariant dot separator.
               	    sbData.Append(dValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    sbData.Append(",");
                }// if
                else if (info.PropertyType == typeof(bool))
                {
                    bool bValue =  (bool)info.GetValue(p_oEntry, null);
           	        sbCols.Append(strColName);
                    sbCols.Append(",");
                   	// true is written as 1 and false as 0.
                   	if (bValue)
                        sbData.Append("1,");
                    else
                        sbData.Append("0,");
                }// if
                else if (info.PropertyType == typeof(Int64))
                {
                    long lValue = (long)info.GetValue(p_oEntry, null);
            	    sbCols.Append(strColName);
                    sbCols.Append(",");
               	    sbData.Append(lValue);
                    sbData.Append(",");
                }// if
                else if (info.PropertyType == typeof(System.DateTime))
                {
                    System.DateTime dtValue =  (System.DateTime)info.GetValue(p_oEntry, null);
                    // MinValue dates are left out.
                    if (dtValue == System.DateTime.MinValue) 
                        continue;
           	        sbCols.Append(strColName);
                    sbCols.Append(",");
                    // The date uses the timestamp escape form.
                    sbData.Append(dtValue.ToString("{\\t\\s \\'yyyy-MM-dd HH:mm:ss\\'}", System.Globalization.DateTimeFormatInfo.InvariantInfo));
                    sbData.Append(",");
                }// if
                else
                {
	                // Remaining properties are unboxed as int.
	                int iValue =  (int)info.GetValue(p_oEntry, null);
	        	    sbCols.Append(strColName);
	                sbCols.Append(",");
	            	sbData.Append(iValue);
	                sbData.Append(",");
                }// else (info.PropertyType == typeof(string))
            }// foreach

            // The method returns an empty string when no value was collected.
            if (sbData.Length > 0)
            {
                sbSql.Append("INSERT INTO DTSACCTNTF_ENTRY (");
                sbSql.Append(sbCols.ToString());
                // In mode 1, OUTPUT INSERTED.IDENTRY returns the new entry key as a result set.
                sbSql.Append("IDNTF) "+ (this.DsnFiType == 1 ? "OUTPUT INSERTED.IDENTRY" : "" ) +" VALUES (");
                // In other modes, RETURNING IDENTRY INTO ? hands the key to an output parameter,
                // and $$IDNTF$$ must first be replaced by the notification key.
                sbSql.Append(sbData.ToString() + "$$IDNTF$$) "+ (this.DsnFiType == 1 ? "" : "returning IDENTRY into ?" ) +"\r\n");
            }// if

            return sbSql.ToString();
        }// m_GetSqlForEntryNtf method










        /// <summary>
        /// Builds the INSERT for one EntryRpt into DTSACCTRPT_ENTRY under the report token
        /// $$IDRPT$$, the same parent token the balance rows use. It also requests the new IDENTRY.
        /// </summary>
        private string m_GetSqlForEntry(EntryRpt p_oEntry)
        {
       	    System.Text.StringBuilder sbSql   =new System.Text.StringBuilder(256);
       	    System.Text.StringBuilder sbCols =new System.Text.StringBuilder(256);
       	    System.Text.StringBuilder sbData =new System.Text.StringBuilder(256);
            string strColName;
            string strValue;

            foreach (System.Reflection.PropertyInfo info in p_oEntry.GetType().GetProperties())
            {
        	    // The report entry formatter applies the BTCInternalCode to BTCINTERNE rename.
        	    strColName = m_FormatSqlEntryRptColName(info.Name);//UPPER CASE !

                if (info.PropertyType == typeof(string))
                {
                    strValue =  (string)info.GetValue(p_oEntry, null);
                    // Empty strings add no column.
                    if (string.IsNullOrEmpty(strValue)) 
                        continue;
           	        sbCols.Append(strColName);
                    sbCols.Append(",");
                    sbData.Append("'");
                   	// Quote doubling keeps apostrophes inside the literal.
                   	sbData.Append(strValue.Replace("'", "''").Replace("\r", "\\r").Replace("\\n", "\\n"));
                    sbData.Append("',");
                }// if
         	    else if (info.PropertyType == typeof(decimal))
           	    {
           		    decimal dValue = (decimal)info.GetValue(p_oEntry,null);
            	    sbCols.Append(strColName);
                    sbCols.Append(",");
               	    // Invariant formatting writes 99.9 as 99.9.
               	    sbData.Append(dValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    sbData.Append(",");
                }// if
                else if (info.PropertyType == typeof(bool))
                {
                    bool bValue =  (bool)info.GetValue(p_oEntry, null);
           	        sbCols.Append(strColName);
                    sbCols.Append(",");
                    // Flags are stored as 1 or 0.
                    if (bValue)
                        sbData.Append("1,");
                    else
                        sbData.Append("0,");
                }// if
                else if (info.PropertyType == typeof(Int64))
                {
                    long lValue =  (long)info.GetValue(p_oEntry, null);
            	    sbCols.Append(strColName);
                    sbCols.Append(",");
               	    sbData.Append(lValue);
                    sbData.Append(",");
                }// if
                else if (info.PropertyType == typeof(DateTime))
                {
                    DateTime dtValue =  (DateTime)info.GetValue(p_oEntry, null);
                    // MinValue dates are treated as absent and skipped.
                    if (dtValue == DateTime.MinValue) 
                        continue;
           	        sbCols.Append(strColName);
                    sbCols.Append(",");
                    // Timestamp escape with fixed separators.
                    sbData.Append(dtValue.ToString("{\\t\\s \\'yyyy-MM-dd HH:mm:ss\\'}", System.Globalization.DateTimeFormatInfo.InvariantInfo));
                    sbData.Append(",");
                }// if
                else
                {
	                // Other types are unboxed as int, and a non-int value throws.
	                int iValue =  (int)info.GetValue(p_oEntry, null);
	        	    sbCols.Append(strColName);
	                sbCols.Append(",");
	            	sbData.Append(iValue);
	                sbData.Append(",");
                }// else (info.PropertyType == typeof(string))
            }// foreach

            // An empty value list produces an empty string.
            if (sbData.Length > 0)
            {
                sbSql.Append("INSERT INTO DTSACCTRPT_ENTRY (");
                sbSql.Append(sbCols.ToString());
                // In mode 1 the new IDENTRY comes back through OUTPUT INSERTED as a result set.
                sbSql.Append("IDRPT) " + (this.DsnFiType == 1 ? "OUTPUT INSERTED.IDENTRY" : "") + " VALUES (");
                // Otherwise RETURNING IDENTRY INTO ? supplies it through a parameter marker;
                // $$IDRPT$$ still needs the report key.
                sbSql.Append(sbData.ToString() + "$$IDRPT$$) " + (this.DsnFiType==1 ? "" : "returning IDENTRY into ?"  ) + "\r\n");
            }// if

            return sbSql.ToString();
        }// m_GetSqlForEntryRpt method







        /// <summary>
        /// Upper-cases a report property name and truncates it to 30 characters, with no special
        /// renames; a name of 30 characters or fewer is only upper-cased.
        /// </summary>
        private string m_FormatSqlRptColName(string p_strColName)
        {
            string str= p_strColName.ToUpper();
            if(str.Length>30)
                str = str.Substring(0, 30);
            return str;
        }





        }// class
}// namespace

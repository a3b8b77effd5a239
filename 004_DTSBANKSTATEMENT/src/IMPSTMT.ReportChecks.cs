using System;
using System.Text;
namespace DTSBANKSTATEMENT
{
    public partial class IMPSTMT
    {
        /// <summary>
        /// Builds a parameterised INSERT into DTSACCTRPT_REPORT from the public properties of
        /// p_oRpt. For each "?" placeholder it appends one ADO parameter to p_oCmd, in the same
        /// order, because ADO binds "?" by position. p_oCmd must arrive with an empty Parameters
        /// collection, since Parameters[iIdx] is used to reach the parameter that was just
        /// appended. It returns the SQL text and does not execute it.
        /// </summary>
        private string m_GetSqlForRpt(Report p_oRpt, ref ADODB.Command p_oCmd)
        {
            StringBuilder oSqlWhere = new StringBuilder(256);
            StringBuilder oSqlInsertFields = new StringBuilder(256);
            StringBuilder oSqlInsertValues = new StringBuilder(256);

			int iIdx=0;	// index of the parameter

			// The field list, the placeholders and the parameters are all appended in the same
			// pass of this loop. They therefore stay aligned whatever order reflection returns the
			// properties in.
			foreach (System.Reflection.PropertyInfo piRpt in p_oRpt.GetType().GetProperties())
			{
				// Skips ReportAccountOwner, ReportBICAccount, ReportNbrEntry and
				// ReportLocalAccountId. ReportLocalAccountId is bound explicitly after the loop as
				// LOCALACCOUNTID.
				if(!(string.Compare(piRpt.Name,"ReportAccountOwner")!=0
                    && string.Compare(piRpt.Name,"ReportBICAccount")!=0
                    && string.Compare(piRpt.Name, "ReportNbrEntry") != 0)
                    || string.Compare(piRpt.Name, "ReportLocalAccountId") == 0) 
					continue;

				string sSqlName = m_FormatSqlRptColName(piRpt.Name);

				if (piRpt.PropertyType == typeof(string))
				{
					string sValue = (string)piRpt.GetValue(p_oRpt);
					// A null or empty string gets no column at all, so the INSERT leaves that
					// column to the database. The parameter size is the exact string length; for
					// example, "ABC" gives size 3.
					if(String.IsNullOrEmpty(sValue))
						continue;

					oSqlInsertFields.Append(sSqlName);
					oSqlInsertFields.Append(",");

					p_oCmd.Parameters.Append(p_oCmd.CreateParameter(sSqlName,ADODB.DataTypeEnum.adVarWChar,
						ADODB.ParameterDirectionEnum.adParamInput,sValue.Length,sValue));
					iIdx++;
					oSqlInsertValues.Append("?,");
				}
				else if (piRpt.PropertyType == typeof(decimal))
				{
					decimal nValue = (decimal)piRpt.GetValue(p_oRpt);
					oSqlInsertFields.Append(sSqlName);
					oSqlInsertFields.Append(",");

					p_oCmd.Parameters.Append(p_oCmd.CreateParameter(sSqlName,ADODB.DataTypeEnum.adNumeric,
						ADODB.ParameterDirectionEnum.adParamInput,50,nValue));
					// Precision 19 with scale 5 allows up to 14 digits before the decimal point,
					// e.g. 12345.67891. Setting these through Parameters[iIdx] relies on iIdx
					// equalling the position of the new parameter.
					p_oCmd.Parameters[iIdx].NumericScale = 5;
					p_oCmd.Parameters[iIdx].Precision = 19;
					iIdx++;
					oSqlInsertValues.Append("?,");
				}
				else if (piRpt.PropertyType == typeof(bool))
				{
                    int nValue = 0;
					bool bValue = (bool)piRpt.GetValue(p_oRpt);
					oSqlInsertFields.Append(sSqlName);
					oSqlInsertFields.Append(",");
					// True is sent as 1 and false as 0, in a one-digit numeric with no decimals.
					if (bValue)
						nValue = 1;

					p_oCmd.Parameters.Append(p_oCmd.CreateParameter(sSqlName,ADODB.DataTypeEnum.adNumeric,
						ADODB.ParameterDirectionEnum.adParamInput,50,nValue));
					p_oCmd.Parameters[iIdx].NumericScale = 0;
					p_oCmd.Parameters[iIdx].Precision = 1;
					iIdx++;
					oSqlInsertValues.Append("?,");
				}
				else if (piRpt.PropertyType == typeof(System.Int64))
				{
					long nValue = (long)piRpt.GetValue(p_oRpt);
					oSqlInsertFields.Append(sSqlName);
					oSqlInsertFields.Append(",");

					p_oCmd.Parameters.Append(p_oCmd.CreateParameter(sSqlName,ADODB.DataTypeEnum.adNumeric,
						ADODB.ParameterDirectionEnum.adParamInput,50,nValue));
					p_oCmd.Parameters[iIdx].NumericScale = 0;
					// Int64 values are declared with 16 digits of precision and no decimals.
					p_oCmd.Parameters[iIdx].Precision = 16;
					iIdx++;
					oSqlInsertValues.Append("?,");
				}
                else if (piRpt.PropertyType == typeof(System.DateTime))
                {
                    DateTime cValue = (DateTime)piRpt.GetValue(p_oRpt);
                    // default(DateTime), which is DateTime.MinValue, is treated as "no value" and
                    // the column is left out, just like an empty string.
                    if (cValue == default(DateTime))
                        continue;

                    oSqlInsertFields.Append(sSqlName);
                    oSqlInsertFields.Append(",");

                    p_oCmd.Parameters.Append(p_oCmd.CreateParameter(sSqlName, ADODB.DataTypeEnum.adDBTimeStamp,
                        ADODB.ParameterDirectionEnum.adParamInput, 10, cValue));
                    iIdx++;
                    oSqlInsertValues.Append("?,");
                }
				else // Int32
				{
					// Any property type not matched above is unboxed as int, so every remaining
					// property must be an Int32. Unboxing any other type throws
					// InvalidCastException.
					int nValue = (int)piRpt.GetValue(p_oRpt);
					oSqlInsertFields.Append(sSqlName);
					oSqlInsertFields.Append(",");

					p_oCmd.Parameters.Append(p_oCmd.CreateParameter(sSqlName,ADODB.DataTypeEnum.adNumeric,
						ADODB.ParameterDirectionEnum.adParamInput,50,nValue));
                    p_oCmd.Parameters[iIdx].NumericScale = 0;
					p_oCmd.Parameters[iIdx].Precision = 16;
					iIdx++;
					oSqlInsertValues.Append("?,");
				}
			}

            //for the product
            oSqlInsertFields.Append("VPNAME,LOCALACCOUNTID");
            // The loop leaves a trailing comma in the field list, and VPNAME,LOCALACCOUNTID closes
            // it. VPNAME is bound as DBNull when Product is null, empty or whitespace.
            // LOCALACCOUNTID is always bound, with size 34.
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME", ADODB.DataTypeEnum.adVarWChar,
                ADODB.ParameterDirectionEnum.adParamInput, 128, !string.IsNullOrWhiteSpace(Product) ? (object)Product : DBNull.Value));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("LOCALACCOUNTID", ADODB.DataTypeEnum.adVarWChar,
                ADODB.ParameterDirectionEnum.adParamInput, 34, p_oRpt.ReportLocalAccountId));
            // These two placeholders match VPNAME and LOCALACCOUNTID and end the values list
            // without a trailing comma.
            oSqlInsertValues.Append("?,?");

            if (oSqlInsertValues.Length != 0)
            {
                oSqlWhere.Append("INSERT INTO DTSACCTRPT_REPORT (");
                oSqlWhere.Append(oSqlInsertFields.ToString());
                // When DsnFiType is 1, the SQL Server OUTPUT INSERTED.IDRPT clause sits between
                // the column list and VALUES and returns the new IDRPT as a result set. For any
                // other value, the statement instead ends with "returning IDRPT into ?", a
                // placeholder beyond the parameters appended here. Example: two bound properties
                // give "INSERT INTO DTSACCTRPT_REPORT (c1,c2,VPNAME,LOCALACCOUNTID) OUTPUT
                // INSERTED.IDRPT VALUES (?,?,?,?) " plus CR LF.
                oSqlWhere.Append(") " + (DsnFiType == 1 ? "OUTPUT INSERTED.IDRPT" : "") 
                    + " VALUES (");
                oSqlWhere.Append(oSqlInsertValues.ToString());
                oSqlWhere.Append(") " + (DsnFiType == 1 ? "" : "returning IDRPT into ?") + "\r\n");
            }

            return oSqlWhere.ToString();
        }

        /// <summary>
        /// Runs four UPDATEs on the entries of statement p_iIdStmt whose BTCINTERNE starts with
        /// '00060009'. Each compares the entry's details with mandates in DTSAFWHITEMANDAT, matched
        /// on MANDATEID = REFERENCE, CREDITORID = IDCREAN and VPNAME = Product. Every hit sets
        /// AFANOID to 1 and appends a code to AFANODESC, so one entry can collect several codes in
        /// step order. For example, an expired mandate with too high an amount yields "100;200",
        /// and any earlier codes stay in front.
        /// </summary>
        private void m_ctrlStmtMandate(int p_iIdStmt, ref ADODB.Command p_oCmd)
        {
            object recAffected = Type.Missing;

            // a) deadline in credit transaction (code 0009)
            p_oCmd.CommandText = @"UPDATE DTSACCTSTMT_ENTRY SET AFANOID = 1, AFANODESC = CASE WHEN AFANODESC IS NULL THEN N'100' 
                        ELSE CONCAT(AFANODESC,N';100') END WHERE EXISTS(SELECT DTSACCTSTMT_ENTRYDETAILS.IDENTRY FROM DTSACCTSTMT_ENTRYDETAILS,
                        DTSAFWHITEMANDAT WHERE DTSACCTSTMT_ENTRYDETAILS.IDENTRY = DTSACCTSTMT_ENTRY.IDENTRY AND 
                        DTSACCTSTMT_ENTRYDETAILS.MANDATEID = DTSAFWHITEMANDAT.REFERENCE 
                        AND DTSACCTSTMT_ENTRYDETAILS.CREDITORID = DTSAFWHITEMANDAT.IDCREAN 
                        AND DTSAFWHITEMANDAT.VPNAME = ? AND DTSACCTSTMT_ENTRY.BOOKINGDATETIME > DTSAFWHITEMANDAT.DATE_END) 
                        AND DTSACCTSTMT_ENTRY.BTCINTERNE LIKE '00060009%' AND DTSACCTSTMT_ENTRY.IDSTMT = ?";
            // VPNAME is appended before IDSTMT because its "?" comes first in the SQL text. A null
            // Product is bound as an empty string, not DBNull.
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME", ADODB.DataTypeEnum.adVarWChar,
                ADODB.ParameterDirectionEnum.adParamInput, 128, Product ?? string.Empty));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("IDSTMT", ADODB.DataTypeEnum.adNumeric,
                ADODB.ParameterDirectionEnum.adParamInput, 0, p_iIdStmt));
            // Index 1 is IDSTMT only because the collection was empty before these two appends.
            p_oCmd.Parameters[1].NumericScale = 0;
            p_oCmd.Parameters[1].Precision = 16;
            // adExecuteNoRecords tells ADO the statement returns no rows, so no recordset is
            // built.
            p_oCmd.Execute(out recAffected, System.Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            // Both parameters are removed so the next step can append fresh ones at indices 0 and
            // 1, and so p_oCmd ends with an empty collection.
            p_oCmd.Parameters.Delete(@"IDSTMT");
            p_oCmd.Parameters.Delete(@"VPNAME");

            // b) No matching mandate
            p_oCmd.CommandText = @"UPDATE DTSACCTSTMT_ENTRY SET AFANOID = 1, AFANODESC = CASE WHEN AFANODESC IS NULL THEN N'101' 
                        ELSE CONCAT(AFANODESC,N';101') END WHERE NOT EXISTS(SELECT DTSACCTSTMT_ENTRYDETAILS.IDENTRY FROM DTSACCTSTMT_ENTRYDETAILS,
                        DTSAFWHITEMANDAT WHERE DTSACCTSTMT_ENTRYDETAILS.IDENTRY = DTSACCTSTMT_ENTRY.IDENTRY AND 
						DTSACCTSTMT_ENTRYDETAILS.MANDATEID = DTSAFWHITEMANDAT.REFERENCE 
                        AND DTSACCTSTMT_ENTRYDETAILS.CREDITORID = DTSAFWHITEMANDAT.IDCREAN 
                        AND DTSAFWHITEMANDAT.VPNAME = ?) 
                        AND DTSACCTSTMT_ENTRY.BTCINTERNE LIKE '00060009%' AND DTSACCTSTMT_ENTRY.IDSTMT = ?";
            // Code 101 marks entries with no detail matching any mandate for this product. This
            // includes entries that have no details at all, because NOT EXISTS is true for an
            // empty join. Unlike step a, there is no date condition.
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME", ADODB.DataTypeEnum.adVarWChar,
                ADODB.ParameterDirectionEnum.adParamInput, 128, Product ?? string.Empty));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("IDSTMT", ADODB.DataTypeEnum.adNumeric,
                ADODB.ParameterDirectionEnum.adParamInput, 0, p_iIdStmt));
            p_oCmd.Parameters[1].NumericScale = 0;
            p_oCmd.Parameters[1].Precision = 16;
            p_oCmd.Execute(out recAffected, System.Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            p_oCmd.Parameters.Delete(@"IDSTMT");
            p_oCmd.Parameters.Delete(@"VPNAME");

            // c) Amount Exceeding Maximum
            p_oCmd.CommandText = @"UPDATE DTSACCTSTMT_ENTRY SET AFANOID = 1, AFANODESC = CASE WHEN AFANODESC IS NULL THEN N'200' 
                        ELSE CONCAT(AFANODESC,N';200') END WHERE EXISTS(SELECT DTSACCTSTMT_ENTRYDETAILS.IDENTRY FROM DTSACCTSTMT_ENTRYDETAILS,
                        DTSAFWHITEMANDAT WHERE DTSACCTSTMT_ENTRYDETAILS.IDENTRY = DTSACCTSTMT_ENTRY.IDENTRY AND 
						DTSACCTSTMT_ENTRYDETAILS.MANDATEID = DTSAFWHITEMANDAT.REFERENCE 
                        AND DTSACCTSTMT_ENTRYDETAILS.CREDITORID = DTSAFWHITEMANDAT.IDCREAN AND DTSAFWHITEMANDAT.VPNAME = ? 
                        AND DTSACCTSTMT_ENTRY.AMOUNT > DTSAFWHITEMANDAT.AMOUNT_MAX) AND DTSACCTSTMT_ENTRY.BTCINTERNE LIKE '00060009%' 
                        AND DTSACCTSTMT_ENTRY.IDSTMT = ?";
            // Code 200 flags amounts strictly greater than AMOUNT_MAX; an amount equal to the
            // maximum is not flagged.
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME", ADODB.DataTypeEnum.adVarWChar,
                ADODB.ParameterDirectionEnum.adParamInput, 128, Product ?? string.Empty));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("IDSTMT", ADODB.DataTypeEnum.adNumeric,
                ADODB.ParameterDirectionEnum.adParamInput, 0, p_iIdStmt));
            p_oCmd.Parameters[1].NumericScale = 0;
            p_oCmd.Parameters[1].Precision = 16;
            p_oCmd.Execute(out recAffected, System.Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            p_oCmd.Parameters.Delete(@"IDSTMT");
            p_oCmd.Parameters.Delete(@"VPNAME");

            // d) Amount Below Minimum	
            p_oCmd.CommandText = @"UPDATE DTSACCTSTMT_ENTRY SET AFANOID = 1, AFANODESC = CASE WHEN AFANODESC IS NULL THEN N'201' 
                        ELSE CONCAT(AFANODESC,N';201') END WHERE EXISTS(SELECT DTSACCTSTMT_ENTRYDETAILS.IDENTRY FROM DTSACCTSTMT_ENTRYDETAILS,
                        DTSAFWHITEMANDAT WHERE DTSACCTSTMT_ENTRYDETAILS.IDENTRY = DTSACCTSTMT_ENTRY.IDENTRY AND 
						DTSACCTSTMT_ENTRYDETAILS.MANDATEID = DTSAFWHITEMANDAT.REFERENCE AND 
						DTSACCTSTMT_ENTRYDETAILS.CREDITORID = DTSAFWHITEMANDAT.IDCREAN AND DTSAFWHITEMANDAT.VPNAME = ? 
                        AND DTSACCTSTMT_ENTRY.AMOUNT < DTSAFWHITEMANDAT.AMOUNT_MIN) AND DTSACCTSTMT_ENTRY.BTCINTERNE LIKE '00060009%' 
                        AND DTSACCTSTMT_ENTRY.IDSTMT = ?";
            // Code 201 flags amounts strictly below AMOUNT_MIN, so an amount equal to the minimum
            // is not flagged. After this step's deletes, the collection is empty again.
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME", ADODB.DataTypeEnum.adVarWChar,
                ADODB.ParameterDirectionEnum.adParamInput, 128, Product ?? string.Empty));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("IDSTMT", ADODB.DataTypeEnum.adNumeric,
                ADODB.ParameterDirectionEnum.adParamInput, 0, p_iIdStmt));
            p_oCmd.Parameters[1].NumericScale = 0;
            p_oCmd.Parameters[1].Precision = 16;
            p_oCmd.Execute(out recAffected, System.Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            p_oCmd.Parameters.Delete(@"IDSTMT");
            p_oCmd.Parameters.Delete(@"VPNAME");
        }

        /// <summary>
        /// Flags credit entries (CREDITINDICATOR = 1) of statement p_iIdStmt whose detail
        /// DEBTORNAME equals an RS value in DTSAFOFACSDNSEARCH, DTSAFEUSEARCH or DTSAFUNSEARCH. It
        /// appends codes 300, 400 and 500 respectively to AFANODESC and sets AFANOID to 1. The name
        /// test is whole-value equality, not a partial match. A name found in two lists collects
        /// both codes, e.g. "300;400".
        /// </summary>
        private void m_ctrlStmtAntiLaundering(int p_iIdStmt, ref ADODB.Command p_oCmd)
        {
            object recAffected = Type.Missing;

            // e) SEARCH OFAC
            p_oCmd.CommandText = @"UPDATE DTSACCTSTMT_ENTRY SET AFANOID = 1, AFANODESC = CASE WHEN AFANODESC IS NULL THEN N'300' 
                        ELSE CONCAT(AFANODESC,N';300') END WHERE EXISTS(SELECT DTSAFOFACSDNSEARCH.RS FROM DTSAFOFACSDNSEARCH,
                        DTSACCTSTMT_ENTRYDETAILS WHERE DTSACCTSTMT_ENTRYDETAILS.DEBTORNAME = DTSAFOFACSDNSEARCH.RS 
                        AND DTSACCTSTMT_ENTRYDETAILS.IDENTRY = DTSACCTSTMT_ENTRY.IDENTRY) AND DTSACCTSTMT_ENTRY.CREDITINDICATOR = 1 
                        AND DTSACCTSTMT_ENTRY.IDSTMT = ?";
            // Only IDSTMT is bound, at index 0, which requires p_oCmd to carry no parameters on
            // entry.
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("IDSTMT", ADODB.DataTypeEnum.adNumeric,
                ADODB.ParameterDirectionEnum.adParamInput, 0, p_iIdStmt));
            p_oCmd.Parameters[0].NumericScale = 0;
            p_oCmd.Parameters[0].Precision = 16;
            p_oCmd.Execute(out recAffected, System.Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            p_oCmd.Parameters.Delete(@"IDSTMT");

            // f) SEARCH EU
            p_oCmd.CommandText = @"UPDATE DTSACCTSTMT_ENTRY SET AFANOID = 1, AFANODESC = CASE WHEN AFANODESC IS NULL THEN N'400' 
                        ELSE CONCAT(AFANODESC,N';400') END WHERE EXISTS(SELECT DTSAFEUSEARCH.RS FROM DTSAFEUSEARCH,
                        DTSACCTSTMT_ENTRYDETAILS WHERE DTSACCTSTMT_ENTRYDETAILS.DEBTORNAME = DTSAFEUSEARCH.RS 
                        AND DTSACCTSTMT_ENTRYDETAILS.IDENTRY = DTSACCTSTMT_ENTRY.IDENTRY) AND DTSACCTSTMT_ENTRY.CREDITINDICATOR = 1 
                        AND DTSACCTSTMT_ENTRY.IDSTMT = ?";
            // Same pattern as the OFAC step, but against DTSAFEUSEARCH with code 400. The previous
            // delete left the collection empty, so index 0 is again IDSTMT.
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("IDSTMT", ADODB.DataTypeEnum.adNumeric,
                ADODB.ParameterDirectionEnum.adParamInput, 0, p_iIdStmt));
            p_oCmd.Parameters[0].NumericScale = 0;
            p_oCmd.Parameters[0].Precision = 16;
            p_oCmd.Execute(out recAffected, System.Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            p_oCmd.Parameters.Delete(@"IDSTMT");

            // g) SEARCH ONU
            p_oCmd.CommandText = @"UPDATE DTSACCTSTMT_ENTRY SET AFANOID = 1, AFANODESC = CASE WHEN AFANODESC IS NULL THEN N'500' 
                        ELSE CONCAT(AFANODESC,N';500') END WHERE EXISTS(SELECT DTSAFUNSEARCH.RS FROM DTSAFUNSEARCH,
                        DTSACCTSTMT_ENTRYDETAILS WHERE DTSACCTSTMT_ENTRYDETAILS.DEBTORNAME = DTSAFUNSEARCH.RS 
                        AND DTSACCTSTMT_ENTRYDETAILS.IDENTRY = DTSACCTSTMT_ENTRY.IDENTRY) AND DTSACCTSTMT_ENTRY.CREDITINDICATOR = 1 
                        AND DTSACCTSTMT_ENTRY.IDSTMT = ?";
            // Same pattern against DTSAFUNSEARCH with code 500.
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("IDSTMT", ADODB.DataTypeEnum.adNumeric,
                ADODB.ParameterDirectionEnum.adParamInput, 0, p_iIdStmt));
            p_oCmd.Parameters[0].NumericScale = 0;
            p_oCmd.Parameters[0].Precision = 16;
            p_oCmd.Execute(out recAffected, System.Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            // After this delete the command holds no parameters, as it did on entry.
            p_oCmd.Parameters.Delete(@"IDSTMT");
        }
    }
}

/*
 * Handles each import mode's duplicate check against the database for incoming notifications,
 * reports, statements and status messages, all through one ADO Command supplied by the caller. The
 * Replace methods delete stored rows that match the incoming record, the Add methods look up an
 * existing row id and return it through a ref parameter, and the Error methods throw
 * "IMPORT_ERROR_1" when a match already exists. Each query sets CommandText, appends positional
 * parameters in the order of its ? markers, executes, and then removes every parameter so the
 * shared Command is empty for the next query. DsnFiType picks the SQL dialect: 1 uses CAST(... AS
 * DATE) and any other value uses TRUNC, so most lookups compare dates by day only.
 */
using ADODB;
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using UMAPILib;

namespace DTSBANKSTATEMENT
{
    public partial class IMPSTMT
    {

        /// <summary>
        /// Finds the notification for the same IBAN, creation day, currency and Product and puts
        /// its IDNTF in p_iIdNtf. It then deletes only that notification's entries whose BTCINTERNE
        /// is in p_strOirList, and the notification row itself stays. If nothing matches, p_iIdNtf
        /// keeps its incoming value, so a caller passing 0 skips the delete. p_strOirList is pasted
        /// into IN (...) as-is, so it must already be a non-empty, comma-separated list of SQL
        /// values.
        /// </summary>
        private void m_ReplaceNtf(ref Command p_oCmd, Notification p_oNtf, string p_strOirList, ref int p_iIdNtf)
        {
            //MODE_REPLACE
            //REMOVE PREVIOUS NOTIFICATION
            if (Debug) Console.WriteLine(string.Format("Mode Replace For (IBANACCOUNTID,CREATIONDATETIME,ACCOUNTCURRENCY,PRODUCT) ({0},{1},{2},{3})", p_oNtf.IBANAccountId, p_oNtf.CreationDateTime, p_oNtf.AccountCurrency, Product));
            Recordset rst = null;
            // Execute takes these as out/ref objects, and passing Type.Missing for Parameters
            // makes ADO use the parameters appended to p_oCmd.
            object RecordsAffected = Type.Missing;
            object Parameters = Type.Missing;

            // Both dialects drop the time of day. For example, an incoming CreationDateTime of
            // 10:15 matches a stored notification created at 08:00 on the same day.
            if (DsnFiType == 1) p_oCmd.CommandText = "SELECT IDNTF FROM DTSACCTNTF_NOTIFICATION WHERE IBANACCOUNTID = ? AND CAST(CREATIONDATETIME AS DATE) = CAST(? AS DATE) AND ACCOUNTCURRENCY = ? AND VPNAME = ?";
            else p_oCmd.CommandText = "SELECT IDNTF FROM DTSACCTNTF_NOTIFICATION WHERE IBANACCOUNTID = ? AND  TRUNC(CREATIONDATETIME) = TRUNC(?) AND ACCOUNTCURRENCY = ? AND VPNAME = ?";
            
            // ADO binds ? markers by position, so these appends must stay in the same order as the
            // markers in the WHERE clause. The sizes 34 and 3 limit the bound IBAN and currency
            // lengths.
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("IBANACCOUNTID", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 34, p_oNtf.IBANAccountId));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("CREATIONDATETIME", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, p_oNtf.CreationDateTime));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("ACCOUNTCURRENCY", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 3, p_oNtf.AccountCurrency));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, Product));
            rst = p_oCmd.Execute(out RecordsAffected, ref Parameters, (int)ExecuteOptionEnum.adOptionUnspecified);
            // Parameters are removed from the last index down so that the remaining indexes stay
            // valid while the collection shrinks. The DELETE below has no ? markers, so any
            // parameters left over would not match its text.
            for (int i = (p_oCmd.Parameters.Count - 1); i >= 0; i--)
                p_oCmd.Parameters.Delete(i);

            // Only the first returned row is read, so if several notifications share the same day
            // the method uses whichever row comes first.
            if (!rst.EOF)
            {
                p_iIdNtf = (int)rst["IDNTF"];
            }

            rst.Close();
            rst = null;

            //REMOVE TRANSACTIONS
            if (p_iIdNtf != 0)
            {
                // This statement has no markers: the id and the caller's list are concatenated
                // into the SQL text, and Parameters is reset to Type.Missing for the new Execute.
                p_oCmd.CommandText = "DELETE FROM DTSACCTNTF_ENTRY WHERE BTCINTERNE in (" + p_strOirList + ") AND IDNTF = " + p_iIdNtf;
                Parameters = Type.Missing;
                p_oCmd.Execute(out RecordsAffected, ref Parameters, (int)ExecuteOptionEnum.adExecuteNoRecords);
                // Zero deleted rows means no entry of this notification had a BTCINTERNE in the
                // list. That case is only logged under Debug, and the method returns normally.
                if ((int)RecordsAffected == 0)
                {
                    if (Debug) Console.WriteLine(string.Format("Import warning 2 (No notification found for (IBANACCOUNTID,CREATIONDATETIME,ACCOUNTCURRENCY,PRODUCT) ({0},{1},{2},{3}). So you cannot replace it.", p_oNtf.IBANAccountId, p_oNtf.CreationDateTime, p_oNtf.AccountCurrency, Product));
                }
                for (int i = (p_oCmd.Parameters.Count - 1); i >= 0; i--)
                    p_oCmd.Parameters.Delete(i);
            }
            //END
        }

        /// <summary>
        /// Deletes, in one statement, every report row matching the IBAN, the creation day, the
        /// currency and Product. Several rows on the same day are all removed, and finding no row
        /// is only logged.
        /// </summary>
        private void m_ReplaceRpt(ref Command p_oCmd, Report p_oRpt)
        {
            //MODE_REPLACE
            if (Debug) Console.WriteLine(string.Format("Mode Replace For (IBANACCOUNTID, CREATIONDATETIME, ACCOUNTCURRENCY, PRODUCT) ({0},{1},{2},{3})", p_oRpt.IBANAccountId, p_oRpt.CreationDateTime, p_oRpt.AccountCurrency, Product));

            object RecordsAffected = Type.Missing;
            object Parameters = Type.Missing;

            if (DsnFiType == 1) p_oCmd.CommandText = "DELETE FROM DTSACCTRPT_REPORT WHERE IBANACCOUNTID = ? AND CAST(CREATIONDATETIME AS DATE) = CAST(? AS DATE) AND ACCOUNTCURRENCY = ? AND VPNAME = ?";
            else p_oCmd.CommandText = "DELETE FROM DTSACCTRPT_REPORT WHERE IBANACCOUNTID = ? AND TRUNC(CREATIONDATETIME) = TRUNC(?) AND  ACCOUNTCURRENCY = ? AND VPNAME = ?";
            
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("IBANACCOUNTID", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 34, p_oRpt.IBANAccountId));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("CREATIONDATETIME", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, p_oRpt.CreationDateTime));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("ACCOUNTCURRENCY", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 3, p_oRpt.AccountCurrency));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, Product));
            // adExecuteNoRecords tells ADO not to build a recordset, because a DELETE returns only
            // an affected-row count.
            p_oCmd.Execute(out RecordsAffected, ref Parameters, (int)ExecuteOptionEnum.adExecuteNoRecords);
            if ((int)RecordsAffected == 0)
            {
                if (Debug) Console.WriteLine(string.Format("Import warning 3 (No report found for (IBANACCOUNTID, CREATIONDATETIME, ACCOUNTCURRENCY, PRODUCT) ({0},{1},{2},{3}). So you cannot replace it.", p_oRpt.IBANAccountId, p_oRpt.CreationDateTime, p_oRpt.AccountCurrency, Product));
            }
            for (int i = (p_oCmd.Parameters.Count - 1); i >= 0; i--)
                p_oCmd.Parameters.Delete(i);

            //END
        }

        /// <summary>
        /// Deletes stored statements that match on IBAN, the signed opening and closing balances,
        /// the days of both balance dates, the currency and Product. A balance keeps its sign when
        /// its credit indicator is true and is negated when it is false. For example, an
        /// OpeningBalanceAmount of 250 with a false indicator binds -250, so the stored amounts
        /// must follow the same sign rule to match.
        /// </summary>
        private void m_ReplaceRdc (ref Command p_oCmd, Statement p_oStmt)
        {
            //MODE_REPLACE
            if (Debug) Console.WriteLine(string.Format("Mode Replace For (IBANACCOUNTID,OPENINGBALANCEAMOUNT,OPENINGBALANCEDATETIME,CLOSINGBALANCEAMOUNT,CLOSINGBALANCEDATETIME,ACCOUNTCURRENCY,PRODUCT) ({0},{1},{2},{3},{4},{5},{6})", p_oStmt.IBANAccountId, p_oStmt.OpeningBalanceAmount * (p_oStmt.OpeningBalanceCreditIndicator ? 1 : -1), p_oStmt.OpeningBalanceDateTime, p_oStmt.ClosingBalanceAmount * (p_oStmt.ClosingBalanceCreditIndicator ? 1 : -1), p_oStmt.ClosingBalanceDateTime, p_oStmt.AccountCurrency, Product));

            object RecordsAffected = Type.Missing;
            object Parameters = Type.Missing;

            if (DsnFiType == 1) p_oCmd.CommandText = "DELETE FROM DTSACCTSTMT_STATEMENT WHERE IBANACCOUNTID = ? AND  OPENINGBALANCEAMOUNT = ? AND CAST(OPENINGBALANCEDATETIME AS DATE) = CAST(? AS DATE) AND  CLOSINGBALANCEAMOUNT = ? AND CAST(CLOSINGBALANCEDATETIME AS DATE) = CAST(? AS DATE) AND ACCOUNTCURRENCY = ? AND VPNAME = ?";
            else p_oCmd.CommandText = "DELETE FROM DTSACCTSTMT_STATEMENT WHERE IBANACCOUNTID = ? AND  OPENINGBALANCEAMOUNT = ? AND  TRUNC(OPENINGBALANCEDATETIME) = TRUNC(?) AND  CLOSINGBALANCEAMOUNT = ? AND  TRUNC(CLOSINGBALANCEDATETIME) = TRUNC(?) AND ACCOUNTCURRENCY = ? AND VPNAME = ?";
            
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("IBANACCOUNTID", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 34, p_oStmt.IBANAccountId));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("OPENINGBALANCEAMOUNT", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 0, p_oStmt.OpeningBalanceAmount * (p_oStmt.OpeningBalanceCreditIndicator ? 1 : -1)));
            // An adNumeric parameter needs its precision and scale set before Execute. Index 1
            // refers to the opening amount only because it is the second parameter appended.
            p_oCmd.Parameters[1].NumericScale = 5;
            p_oCmd.Parameters[1].Precision = 19;
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("OPENINGBALANCEDATETIME", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, p_oStmt.OpeningBalanceDateTime));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("CLOSINGBALANCEAMOUNT", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 0, p_oStmt.ClosingBalanceAmount * (p_oStmt.ClosingBalanceCreditIndicator ? 1 : -1)));
            // Index 3 is the closing amount, the fourth parameter appended. Inserting or
            // reordering any append above would make these indexes point at the wrong parameter.
            p_oCmd.Parameters[3].NumericScale = 5;
            p_oCmd.Parameters[3].Precision = 19;
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("CLOSINGBALANCEDATETIME", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, p_oStmt.ClosingBalanceDateTime));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("ACCOUNTCURRENCY", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 3, p_oStmt.AccountCurrency));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, Product));
            p_oCmd.Execute(out RecordsAffected, ref Parameters, (int)ExecuteOptionEnum.adExecuteNoRecords);
            if ((int)RecordsAffected == 0)
            {
                if (Debug) Console.WriteLine(string.Format("Import warning 2 (No statement found for (IBANACCOUNTID,OPENINGBALANCEAMOUNT,OPENINGBALANCEDATETIME,CLOSINGBALANCEAMOUNT,CLOSINGBALANCEDATETIME,ACCOUNTCURRENCY,PRODUCT) ({0},{1},{2},{3},{4},{5},{6}). So you cannot replace it.", p_oStmt.IBANAccountId, p_oStmt.OpeningBalanceAmount * (p_oStmt.OpeningBalanceCreditIndicator ? 1 : -1), p_oStmt.OpeningBalanceDateTime, p_oStmt.ClosingBalanceAmount * (p_oStmt.ClosingBalanceCreditIndicator ? 1 : -1), p_oStmt.ClosingBalanceDateTime, p_oStmt.AccountCurrency, Product));
            }
            for (int i = (p_oCmd.Parameters.Count - 1); i >= 0; i--)
                p_oCmd.Parameters.Delete(i);

            //END
        }

        /// <summary>
        /// Looks up an existing report and returns its IDRPT through p_iIdRpt, leaving p_iIdRpt
        /// unchanged when there is no match. Unlike the other lookups, it compares CREATIONDATETIME
        /// exactly, time included, with no DsnFiType branch. The second parameter is named
        /// OPENINGBALANCEDATETIME, but it binds CreationDateTime to the second marker, because
        /// binding follows position.
        /// </summary>
        private void m_AddRpt(ref Command p_oCmd, Report p_oRpt, ref int p_iIdRpt)
        {
            //SEARCH FOR PREVIOUS REPORT
            if (Debug) Console.WriteLine(string.Format("Mode add For (IBANACCOUNTID, CREATIONDATETIME, ACCOUNTCURRENCY, PRODUCT) ({0},{1},{2},{3})", p_oRpt.IBANAccountId, p_oRpt.CreationDateTime, p_oRpt.AccountCurrency, Product));
            Recordset rst = null;
            object RecordsAffected = Type.Missing;
            object Parameters = Type.Missing;

            p_oCmd.CommandText = "SELECT IDRPT FROM DTSACCTRPT_REPORT WHERE IBANACCOUNTID = ? AND CREATIONDATETIME = ? AND ACCOUNTCURRENCY = ? AND VPNAME = ?";
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("IBANACCOUNTID", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 34, p_oRpt.IBANAccountId));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("OPENINGBALANCEDATETIME", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, p_oRpt.CreationDateTime));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("ACCOUNTCURRENCY", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 3, p_oRpt.AccountCurrency));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, Product));
            rst = p_oCmd.Execute(out RecordsAffected, ref Parameters, (int)ExecuteOptionEnum.adOptionUnspecified);
            for (int i = (p_oCmd.Parameters.Count - 1); i >= 0; i--)
                p_oCmd.Parameters.Delete(i);

            if (!rst.EOF)
            {
                p_iIdRpt = (int)rst["IDRPT"];
            }
            rst.Close();
            rst = null;
        }

        /// <summary>
        /// Runs the same day-level notification lookup as m_ReplaceNtf without deleting anything.
        /// It returns the first matching IDNTF through p_iIdNtf, or leaves p_iIdNtf untouched when
        /// no notification matches.
        /// </summary>
        private void m_AddNtf(ref Command p_oCmd, Notification p_oNtf, ref int p_iIdNtf)
        {
            //SEARCH FOR PREVIOUS NOTIFICATION
            if (Debug) Console.WriteLine(string.Format("Mode add For (IBANACCOUNTID, CREATIONDATETIME, ACCOUNTCURRENCY, PRODUCT) ({0},{1},{2},{3})", p_oNtf.IBANAccountId, p_oNtf.CreationDateTime, p_oNtf.AccountCurrency, Product));
            Recordset rst = null;
            object RecordsAffected = Type.Missing;
            object Parameters = Type.Missing;

            if (DsnFiType == 1) p_oCmd.CommandText = "SELECT IDNTF FROM DTSACCTNTF_NOTIFICATION WHERE IBANACCOUNTID = ? AND CAST(CREATIONDATETIME AS DATE) = CAST(? AS DATE) AND ACCOUNTCURRENCY = ? AND VPNAME = ?";
            else p_oCmd.CommandText = "SELECT IDNTF FROM DTSACCTNTF_NOTIFICATION WHERE IBANACCOUNTID = ? AND  TRUNC(CREATIONDATETIME) = TRUNC(?) AND ACCOUNTCURRENCY = ? AND VPNAME = ?";
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("IBANACCOUNTID", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 34, p_oNtf.IBANAccountId));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("CREATIONDATETIME", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, p_oNtf.CreationDateTime));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("ACCOUNTCURRENCY", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 3, p_oNtf.AccountCurrency));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, Product));
            rst = p_oCmd.Execute(out RecordsAffected, ref Parameters, (int)ExecuteOptionEnum.adOptionUnspecified);
            for (int i = (p_oCmd.Parameters.Count - 1); i >= 0; i--)
                p_oCmd.Parameters.Delete(i);
            if (!rst.EOF)
            {
                p_iIdNtf = (int)rst["IDNTF"];
            }
            rst.Close();
            rst = null;
            //END
        }

        /// <summary>
        /// Matches an existing statement only by IBAN, the day of the opening balance, the currency
        /// and Product. Balances and the closing date are ignored here, unlike the DELETE in
        /// m_ReplaceRdc, so two statements opening on the same day resolve to the same IDSTMT.
        /// </summary>
        private void m_AddRdc(ref Command p_oCmd, Statement p_oStmt, ref int p_iIdStmt)
        {
            //SEARCH FOR PREVIOUS STATEMENT
            if (Debug) Console.WriteLine(string.Format("Mode add For (IBANACCOUNTID, OPENINGBALANCEDATETIME, ACCOUNTCURRENCY, PRODUCT) ({0},{1},{2},{3})", p_oStmt.IBANAccountId, p_oStmt.OpeningBalanceDateTime, p_oStmt.AccountCurrency, Product));
            Recordset rst = null;
            object RecordsAffected = Type.Missing;
            object Parameters = Type.Missing;

            if (DsnFiType == 1) p_oCmd.CommandText = "SELECT IDSTMT FROM DTSACCTSTMT_STATEMENT WHERE IBANACCOUNTID = ? AND CAST(OPENINGBALANCEDATETIME AS DATE) = CAST(? AS DATE) AND ACCOUNTCURRENCY = ? AND VPNAME = ?";
            else p_oCmd.CommandText = "SELECT IDSTMT FROM DTSACCTSTMT_STATEMENT WHERE IBANACCOUNTID = ? AND  TRUNC(OPENINGBALANCEDATETIME) = TRUNC(?) AND ACCOUNTCURRENCY = ? AND VPNAME = ?";
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("IBANACCOUNTID", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 34, p_oStmt.IBANAccountId));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("OPENINGBALANCEDATETIME", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, p_oStmt.OpeningBalanceDateTime));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("ACCOUNTCURRENCY", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 3, p_oStmt.AccountCurrency));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, Product));
            rst = p_oCmd.Execute(out RecordsAffected, ref Parameters, (int)ExecuteOptionEnum.adOptionUnspecified);
            for (int i = (p_oCmd.Parameters.Count - 1); i >= 0; i--)
                p_oCmd.Parameters.Delete(i);
            if (!rst.EOF)
            {
                p_iIdStmt = (int)rst["IDSTMT"];
            }
            rst.Close();
            rst = null;
        }

        /// <summary>
        /// Throws Exception("IMPORT_ERROR_1") when a status message with the same identification,
        /// creation day and Product is already stored, and otherwise returns without changing
        /// anything. The 35 in the first parameter caps the length of the bound identification.
        /// </summary>
        private void m_ErrorMsg(ref Command p_oCmd, MessageSts p_oMsg)
        {
            //SEARCH FOR PREVIOUS MSG STATUS
            if (Debug) Console.WriteLine(string.Format("Mode error For (MESSAGEIDENTIFICATION, CREATIONDATETIME, PRODUCT) ({0},{1},{2})", p_oMsg.MessageIdentification, p_oMsg.CreationDateTime, Product));
            Recordset rst = null;
            object RecordsAffected = Type.Missing;
            object Parameters = Type.Missing;
            int lngIdMes = 0;

            if (DsnFiType == 1) p_oCmd.CommandText = "SELECT IDMES FROM DTSACCTSTATUS_MESSAGE WHERE MESSAGEIDENTIFICATION = ? AND CAST(CREATIONDATETIME AS DATE) = CAST(? AS DATE) AND VPNAME = ?";
            else p_oCmd.CommandText = "SELECT IDMES FROM DTSACCTSTATUS_MESSAGE WHERE MESSAGEIDENTIFICATION = ? AND  TRUNC(CREATIONDATETIME) = TRUNC(?) AND VPNAME = ?";
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("MESSAGEIDENTIFICATION", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 35, p_oMsg.MessageIdentification));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("CREATIONDATETIME", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, p_oMsg.CreationDateTime));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, Product));
            rst = p_oCmd.Execute(out RecordsAffected, ref Parameters, (int)ExecuteOptionEnum.adOptionUnspecified);
            for (int i = (p_oCmd.Parameters.Count - 1); i >= 0; i--)
                p_oCmd.Parameters.Delete(i);
            if (!rst.EOF)
            {
                // lngIdMes is read only so that the debug line can show which stored message
                // caused the rejection.
                lngIdMes = (int)rst["IDMES"];
                if (Debug) Console.WriteLine(string.Format("Import Error 1 (The following IdMes was found [{0}]", lngIdMes));
                // The parameters were already removed above, so the shared Command reaches the
                // caller's exception handling with an empty parameter collection.
                throw new Exception("IMPORT_ERROR_1");
            }
            rst.Close();
            rst = null;
            //END
        }

        /// <summary>
        /// Finds the notification for the same IBAN, creation day, currency and Product, then
        /// counts its entries whose BTCINTERNE is in p_strOirList. Any overlap throws
        /// "IMPORT_ERROR_1". A matching notification with no overlapping entries is not an error:
        /// p_iIdNtf is set, so the caller can attach new entries to the existing notification.
        /// </summary>
        private void m_ErrorNtf(ref Command p_oCmd, Notification p_oNtf, string p_strOirList, ref int p_iIdNtf)
        {
            //SEARCH FOR PREVIOUS NOTIFICATION
            if (Debug) Console.WriteLine(string.Format("Mode error For (IBANACCOUNTID, CREATIONDATETIME, ACCOUNTCURRENCY, PRODUCT) ({0},{1},{2},{3})", p_oNtf.IBANAccountId, p_oNtf.CreationDateTime, p_oNtf.AccountCurrency, Product));
            Recordset rst = null;
            object RecordsAffected = Type.Missing;
            object Parameters = Type.Missing;

            if (DsnFiType == 1) p_oCmd.CommandText = "SELECT IDNTF FROM DTSACCTNTF_NOTIFICATION WHERE IBANACCOUNTID = ? AND CAST(CREATIONDATETIME AS DATE) = CAST(? AS DATE) AND ACCOUNTCURRENCY = ? AND VPNAME = ?";
            else p_oCmd.CommandText = "SELECT IDNTF FROM DTSACCTNTF_NOTIFICATION WHERE IBANACCOUNTID = ? AND  TRUNC(CREATIONDATETIME) = TRUNC(?) AND ACCOUNTCURRENCY = ? AND VPNAME = ?";
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("IBANACCOUNTID", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 34, p_oNtf.IBANAccountId));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("CREATIONDATETIME", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, p_oNtf.CreationDateTime));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("ACCOUNTCURRENCY", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 3, p_oNtf.AccountCurrency));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, Product));
            rst = p_oCmd.Execute(out RecordsAffected, ref Parameters, (int)ExecuteOptionEnum.adOptionUnspecified);
            for (int i = (p_oCmd.Parameters.Count - 1); i >= 0; i--)
                p_oCmd.Parameters.Delete(i);
            if (!rst.EOF)
            {
                p_iIdNtf = (int)rst["IDNTF"];
            }
            rst.Close();
            rst = null;

            //SEARCH FOR ENTRIES
            if (p_iIdNtf != 0)
            {
                // The id and the list are concatenated into the SQL text, so p_strOirList must be
                // a non-empty, comma-separated list of SQL values, as in m_ReplaceNtf.
                p_oCmd.CommandText = "SELECT COUNT(*) AS CNT FROM DTSACCTNTF_ENTRY WHERE IDNTF = " + p_iIdNtf + " AND BTCINTERNE in (" + p_strOirList + ")";
                Parameters = Type.Missing;
                rst = p_oCmd.Execute(out RecordsAffected, ref Parameters, (int)ExecuteOptionEnum.adOptionUnspecified);
                for (int i = (p_oCmd.Parameters.Count - 1); i >= 0; i--)
                    p_oCmd.Parameters.Delete(i);
                // COUNT(*) returns one row even when no entries match, so CNT is read without an
                // EOF check. For example, a CNT of 0 lets the import continue, and a CNT of 2
                // throws.
                if ((int)rst["CNT"] != 0)
                {
                    if (Debug) Console.WriteLine(string.Format("Import Error 1 (The following IdNtf,Btc was found [{0},{1}]", p_iIdNtf, p_strOirList));
                    throw new Exception("IMPORT_ERROR_1");
                }
                rst.Close();
                rst = null;
            }
            //END
        }

    }
}

/*
 * Checks that an incoming bank statement carries on from the balances and entries already stored
 * for the same account, and throws an exception carrying a CONTINUITY_ERROR_n code at the first
 * break it finds. Every query runs on the one caller-supplied ADODB command, and each step follows
 * the same cycle: set CommandText, append positional parameters, execute a COUNT(*) query, then
 * delete those parameters by name so the next step can append again. The account first goes
 * through checks 1–3 if DTSPAYCPTE holds a row with a final balance date and a current balance for
 * it. Otherwise DTSPAYCPTE_CURRENCY is consulted, and checks 4–6 run only when a row qualifies
 * there. If neither table qualifies, the method returns without checking anything.
 */
using System;
using System.Linq;
using System.Text;
using DORTAREN;
using Sage.SCDTSCommonLib;
using Microsoft.Win32;
using System.ComponentModel.DataAnnotations;

namespace DTSBANKSTATEMENT
{
    public partial class IMPSTMT
    {
        /// <summary>
        /// The command must arrive with an empty parameter list, because the queries bind "?"
        /// placeholders by position and the numeric steps configure Parameters[0]. Success is
        /// silent; failure is a thrown exception.
        /// </summary>
        private void m_ctrlStmtContinuity(ref ADODB.Command p_oCmd, Statement p_oStmt)
        {
            StringBuilder sql = new StringBuilder(256);
            ADODB.Recordset oRS = null;
            // Receives the records-affected count from Execute; the value is never read.
            object ra = Type.Missing;
            string id_compte = p_oStmt.StatementLocalAccountId;
            // A blank or null currency becomes "EUR" and any other value is upper-cased, so "usd"
            // is bound as "USD" in the 3-character DEVISE parameter.
            string devise = (string.IsNullOrWhiteSpace(p_oStmt.AccountCurrency) ? "EUR" : p_oStmt.AccountCurrency.ToUpper());
            bool is_cat3 = false;
            // Each check sets this flag and throws immediately, so a later check never starts with
            // it already true.
            bool is_continuity_error = false;

            ///
            /// CATEGORY 3 VALIDATION
            ///
            sql.Append("SELECT COUNT(*) AS CNT FROM DTSPAYCPTE WHERE COMPTE = ? AND DEVISE = ? AND DATE_SOLDE_FINAL IS NOT NULL AND SOLDE_COURANT IS NOT NULL");
            p_oCmd.CommandText = sql.ToString();

            // Parameters are appended in the same order as the placeholders in the SQL, COMPTE
            // then DEVISE; swapping the two Append calls would bind the wrong values.
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("COMPTE", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, id_compte));
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("DEVISE", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 3, devise));

            oRS = p_oCmd.Execute(out ra, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified);

            sql.Clear();
            // Deleting by name leaves the parameter list empty again for the next query on the
            // shared command.
            p_oCmd.Parameters.Delete("COMPTE");
            p_oCmd.Parameters.Delete("DEVISE");

            // Any positive count puts the account in the DTSPAYCPTE branch; zero sends it to the
            // DTSPAYCPTE_CURRENCY lookup.
            if((int)oRS["CNT"] > 0)
                is_cat3 = true;

            oRS.Close();
            oRS = null;


            // Checks 1–3 compare against DTSPAYCPTE, and checks 1 and 3 filter by account only,
            // not by currency.
            if (is_cat3)
            {
                ///
                /// CONTINUITY ERROR 1 (Opening Balance Date < Final Balance Date)
                ///
                /// CAT3 CONTINUITY
                ///

                sql.Append("SELECT COUNT(*) AS CNT FROM DTSPAYCPTE WHERE DATE_SOLDE_FINAL <= ? AND COMPTE = ? ");
                p_oCmd.CommandText = sql.ToString();

                // Check 1 passes if at least one row has a final balance date on or before the new
                // opening date. A stored 31 March with an opening of 1 April gives count 1 and
                // passes; a stored 5 April gives 0 and raises CONTINUITY_ERROR_1.
                p_oCmd.Parameters.Append(p_oCmd.CreateParameter("DATE_SOLDE_FINAL", ADODB.DataTypeEnum.adDate, ADODB.ParameterDirectionEnum.adParamInput, 0, p_oStmt.OpeningBalanceDateTime));
                p_oCmd.Parameters.Append(p_oCmd.CreateParameter("COMPTE", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, id_compte));

                oRS = p_oCmd.Execute(out ra, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified);

                sql.Clear();
                p_oCmd.Parameters.Delete("COMPTE");
                p_oCmd.Parameters.Delete("DATE_SOLDE_FINAL");

                if ((int)oRS["CNT"] == 0)
                    is_continuity_error = true;

                oRS.Close();
                oRS = null;

                //
                // CONTINUITY ERROR 1 RESULT
                //
                if (is_continuity_error)
                {

                    // The console line appears only in debug mode; the exception is thrown either
                    // way.
                    if (this.Debug) Console.WriteLine("Continuity Error 1 (Final Balance Date > Opening Balance Date)");

                    if (is_continuity_error)
                        throw new Exception("CONTINUITY_ERROR_1");
                }


                ///
                /// CONTINUITY ERROR 2 (Booking Date >= Closing Balance Date)
                ///

                sql.Append("SELECT COUNT(*) AS CNT FROM DTSACCTSTMT_ENTRY WHERE BOOKINGDATETIME >= ? AND IDSTMT in (SELECT IDSTMT FROM DTSACCTSTMT_STATEMENT WHERE IBANACCOUNTID = ?) ");
                p_oCmd.CommandText = sql.ToString();

                // Check 2 looks at entries of every stored statement with the same IBAN, matched
                // on IBANAccountId rather than the local account id. An entry booked on or after
                // the new closing date means the periods overlap: closing 30 April plus an
                // existing entry on 30 April gives count 1 and CONTINUITY_ERROR_2.
                p_oCmd.Parameters.Append(p_oCmd.CreateParameter("BOOKINGDATETIME", ADODB.DataTypeEnum.adDate, ADODB.ParameterDirectionEnum.adParamInput, 0, p_oStmt.ClosingBalanceDateTime));
                p_oCmd.Parameters.Append(p_oCmd.CreateParameter("IBANACCOUNTID", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 34, p_oStmt.IBANAccountId));

                oRS = p_oCmd.Execute(out ra, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified);

                sql.Clear();
                p_oCmd.Parameters.Delete("BOOKINGDATETIME");
                p_oCmd.Parameters.Delete("IBANACCOUNTID");

                if ((int)oRS["CNT"] > 0)
                    is_continuity_error = true;

                oRS.Close();
                oRS = null;


                //
                // CONTINUITY ERROR 2 RESULT
                //
                if (is_continuity_error)
                {
                    // Reached only when an existing entry falls on or after the closing date.
                    if (this.Debug) Console.WriteLine("Continuity Error 2 (Booking Date >= Closing Balance Date)");

                    if (is_continuity_error)
                        throw new Exception("CONTINUITY_ERROR_2");
                }


                ///
                /// CONTINUITY ERROR 3 (Current Balance <> Opening Balance Amount)
                ///

                sql.Append("SELECT COUNT(*) AS CNT FROM DTSPAYCPTE WHERE SOLDE_COURANT = ? AND COMPTE = ? ");
                p_oCmd.CommandText = sql.ToString();

                // The opening amount is signed by its credit indicator: 1500 with a credit
                // indicator gives +1500, and without one gives -1500. Check 3 passes only when a
                // stored SOLDE_COURANT equals that signed value exactly.
                p_oCmd.Parameters.Append(p_oCmd.CreateParameter("SOLDE_COURANT", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 0, (p_oStmt.OpeningBalanceAmount * (p_oStmt.OpeningBalanceCreditIndicator ? 1 : -1))));
                // Parameters[0] is SOLDE_COURANT only because it was appended first to an empty
                // list; scale 5 and precision 19 are set after the append and before Execute.
                p_oCmd.Parameters[0].NumericScale = 5;
                p_oCmd.Parameters[0].Precision = 19;
                p_oCmd.Parameters.Append(p_oCmd.CreateParameter("COMPTE", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, id_compte));

                oRS = p_oCmd.Execute(out ra, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified);

                sql.Clear();
                p_oCmd.Parameters.Delete("COMPTE");
                p_oCmd.Parameters.Delete("SOLDE_COURANT");

                // A count of zero means no stored current balance matches the signed opening
                // amount.
                if ((int)oRS["CNT"] == 0)
                    is_continuity_error = true;

                oRS.Close();
                oRS = null;

                //
                // CONTINUITY ERROR 3 RESULT
                //
                if (is_continuity_error)
                {
                    if (this.Debug) Console.WriteLine("Continuity Error 3 (Current Balance <> Opening Balance Amount)");

                    if(is_continuity_error)
                    throw new Exception("CONTINUITY_ERROR_3");
                }

            }
            else
            {
                ///
                /// CAT2 CONTINUITY
                ///


                ///
                /// CONTINUITY ERROR 4 (Opening Balance Date <> Final Balance Date)
                ///

                sql.Append("SELECT COUNT(*) AS CNT FROM DTSPAYCPTE_CURRENCY WHERE COMPTE = ? AND DEVISE = ? AND DATE_SOLDE_FINAL IS NOT NULL AND SOLDE_COURANT IS NOT NULL");
                // This repeats the qualifying test against DTSPAYCPTE_CURRENCY, reusing is_cat3 as
                // that table's flag, which is still false when this branch starts.
                p_oCmd.CommandText = sql.ToString();

                p_oCmd.Parameters.Append(p_oCmd.CreateParameter("COMPTE", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, id_compte));
                p_oCmd.Parameters.Append(p_oCmd.CreateParameter("DEVISE", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 3, devise));

                oRS = p_oCmd.Execute(out ra, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified);

                sql.Clear();
                p_oCmd.Parameters.Delete("COMPTE");
                p_oCmd.Parameters.Delete("DEVISE");

                if ((int)oRS["CNT"] > 0)
                    is_cat3 = true;

                oRS.Close();
                oRS = null;


                // When no currency row qualifies either, nothing more is checked and the statement
                // is accepted.
                if (is_cat3)
                {
                    sql.Append("SELECT COUNT(*) AS CNT FROM DTSPAYCPTE_CURRENCY WHERE DATE_SOLDE_FINAL = ? AND COMPTE = ? AND DEVISE = ?");
                    p_oCmd.CommandText = sql.ToString();

                    // Check 4 is stricter than check 1: the stored final balance date must equal
                    // the opening date for this account and currency. A stored 31 March against an
                    // opening of 1 April gives count 0 and CONTINUITY_ERROR_4.
                    p_oCmd.Parameters.Append(p_oCmd.CreateParameter("DATE_SOLDE_FINAL", ADODB.DataTypeEnum.adDate, ADODB.ParameterDirectionEnum.adParamInput, 0, p_oStmt.OpeningBalanceDateTime));
                    p_oCmd.Parameters.Append(p_oCmd.CreateParameter("COMPTE", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, id_compte));
                    p_oCmd.Parameters.Append(p_oCmd.CreateParameter("DEVISE", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 3, devise));

                    oRS = p_oCmd.Execute(out ra, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified);

                    sql.Clear();
                    // Deletion is by name, so the order of these three calls does not matter.
                    p_oCmd.Parameters.Delete("COMPTE");
                    p_oCmd.Parameters.Delete("DATE_SOLDE_FINAL");
                    p_oCmd.Parameters.Delete("DEVISE");

                    if ((int)oRS["CNT"] == 0)
                        is_continuity_error = true;

                    oRS.Close();
                    oRS = null;


                    //
                    // CONTINUITY ERROR 4 RESULT
                    //
                    if (is_continuity_error)
                    {

                        if (this.Debug) Console.WriteLine("Continuity Error 4 (Final Balance Date <> Opening Balance Date)");

                        if (is_continuity_error)
                            throw new Exception("CONTINUITY_ERROR_4");
                    }


                    ///
                    /// CONTINUITY ERROR 5 (Booking Date >= Closing Balance Date)
                    ///

                    sql.Append("SELECT COUNT(*) AS CNT FROM DTSACCTSTMT_ENTRY WHERE BOOKINGDATETIME >= ? AND IDSTMT in (SELECT IDSTMT FROM DTSACCTSTMT_STATEMENT WHERE IBANACCOUNTID = ?) ");
                    p_oCmd.CommandText = sql.ToString();

                    // Same overlap test as check 2; entries are matched by IBAN only, with no
                    // currency filter.
                    p_oCmd.Parameters.Append(p_oCmd.CreateParameter("BOOKINGDATETIME", ADODB.DataTypeEnum.adDate, ADODB.ParameterDirectionEnum.adParamInput, 0, p_oStmt.ClosingBalanceDateTime));
                    p_oCmd.Parameters.Append(p_oCmd.CreateParameter("IBANACCOUNTID", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 34, p_oStmt.IBANAccountId));

                    oRS = p_oCmd.Execute(out ra, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified);

                    sql.Clear();
                    p_oCmd.Parameters.Delete("BOOKINGDATETIME");
                    p_oCmd.Parameters.Delete("IBANACCOUNTID");

                    if ((int)oRS["CNT"] > 0)
                        is_continuity_error = true;

                    oRS.Close();
                    oRS = null;


                    //
                    // CONTINUITY ERROR 5 RESULT
                    //
                    if (is_continuity_error)
                    {
                        if (this.Debug) Console.WriteLine("Continuity Error 5 (Booking Date >= Closing Balance Date)");

                        if (is_continuity_error)
                            throw new Exception("CONTINUITY_ERROR_5");
                    }


                    ///
                    /// CONTINUITY ERROR 6 (Current Balance <> Opening Balance Amount)
                    ///

                    sql.Append("SELECT COUNT(*) AS CNT FROM DTSPAYCPTE_CURRENCY WHERE SOLDE_COURANT = ? AND COMPTE = ? AND DEVISE = ?");
                    p_oCmd.CommandText = sql.ToString();

                    // Same signed opening amount as check 3, compared here against the balance
                    // stored for this account and currency.
                    p_oCmd.Parameters.Append(p_oCmd.CreateParameter("SOLDE_COURANT", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 0, (p_oStmt.OpeningBalanceAmount * (p_oStmt.OpeningBalanceCreditIndicator ? 1 : -1))));
                    // Again relies on SOLDE_COURANT being the first parameter appended after the
                    // previous step cleared the list.
                    p_oCmd.Parameters[0].NumericScale = 5;
                    p_oCmd.Parameters[0].Precision = 19;
                    p_oCmd.Parameters.Append(p_oCmd.CreateParameter("COMPTE", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, id_compte));
                    p_oCmd.Parameters.Append(p_oCmd.CreateParameter("DEVISE", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 3, devise));

                    oRS = p_oCmd.Execute(out ra, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified);

                    sql.Clear();
                    p_oCmd.Parameters.Delete("COMPTE");
                    p_oCmd.Parameters.Delete("SOLDE_COURANT");
                    p_oCmd.Parameters.Delete("DEVISE");

                    // Zero matching rows means the stored currency balance differs from the signed
                    // opening amount.
                    if ((int)oRS["CNT"] == 0)
                        is_continuity_error = true;

                    oRS.Close();
                    oRS = null;

                    //
                    // CONTINUITY ERROR 6 RESULT
                    //
                    if (is_continuity_error)
                    {
                        if (this.Debug) Console.WriteLine("Continuity Error 6 (Current Balance <> Opening Balance Amount)");

                        // This is the last check; if it passes, the method returns normally.
                        if (is_continuity_error)
                            throw new Exception("CONTINUITY_ERROR_6");
                    }

                }
            }
        }
    }
}

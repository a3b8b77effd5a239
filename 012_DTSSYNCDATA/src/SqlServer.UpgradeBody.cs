/*
 * Generates a T-SQL script body that copies the rows of a source table into one or more
 * destination tables, writing it line by line to the given StreamWriter. ProcBodyUpgrade reads a
 * mapping recordset twice: the first pass declares one variable per distinct source column, and an
 * outer cursor over the source table then fetches each row into those variables. The second pass
 * walks the same records, gathers destination column and value lists through the Rule* helpers,
 * and emits a TRY/CATCH-wrapped INSERT whenever the destination table changes and at the last
 * record, logging any error message to UP_MIGR_LOG. Records carrying a FORMULITE value also open
 * an inner cursor, and the inserts written after it opens run inside it until the last record
 * closes it.
 */
using System;
using System.Linq;
using ADODB;
using System.Data.SqlClient;
using System.IO;
using System.Collections;
using System.Runtime;
using System.Security.AccessControl;
using System.Security.Cryptography.X509Certificates;
using System.Reflection.Emit;
using System.Text.RegularExpressions;

namespace DTSSYNCDATA
{
    public partial class SqlServer
    {

        /// <summary>
        /// The first loop reads from the recordset's current position, so callers pass it on its
        /// first record; MoveLast and MoveFirst are called on it later. Nothing here flushes or
        /// closes the writer.
        /// </summary>
        public void ProcBodyUpgrade(string p_strTabName, ref ADODB.Recordset p_oRs, ref StreamWriter p_oStreamWriter, string p_strSchema, string p_strSchMigrLog)
        {
            // Maps each source column name (ELM_INSERTED) to the T-SQL variable declared for it,
            // e.g. column ID of table T gives "@T_ID". It drives the outer cursor's SELECT and
            // FETCH lists and is handed by ref to several rule helpers.
            Hashtable oHMTi = new Hashtable(50);
            while (!p_oRs.EOF)
            {
                // Records with a null ELM_INSERTED declare nothing but are still moved past.
                if (!System.DBNull.Value.Equals(p_oRs["ELM_INSERTED"]))
                {
                    // A column that appears on several records, e.g. once per destination table,
                    // is declared only once; keys are compared case-sensitively.
                    if (!oHMTi.ContainsKey((p_oRs["ELM_INSERTED"]).ToString()))
                    {
                        // A type that takes no length, such as datetime or int, is declared
                        // exactly as given.
                        if ("|datetime|smalldatetime|date|int|bigint|smallint|tinyint|bit|money|smallmoney|real|uniqueidentifier|text|ntext|image|".Contains("|" + (p_oRs["ELM_INSERTED_NAT"]).ToString().Trim().ToLowerInvariant() + "|"))
                        {
                            p_oStreamWriter.WriteLine("DECLARE @" + p_strTabName + "_" + p_oRs["ELM_INSERTED"] + " " + p_oRs["ELM_INSERTED_NAT"]);
                        }
                        else
                        {
                            // A type that already carries its size, such as "decimal(10,2)", is
                            // copied verbatim; otherwise the length column is appended, so
                            // nvarchar with ELM_INSERTED_LNG 50 gives "nvarchar(50)".
                            if ((p_oRs["ELM_INSERTED_NAT"]).ToString().Contains("(") && (p_oRs["ELM_INSERTED_NAT"]).ToString().Contains(")"))
                            {
                                p_oStreamWriter.WriteLine("DECLARE @" + p_strTabName + "_" + p_oRs["ELM_INSERTED"] + " " + p_oRs["ELM_INSERTED_NAT"]);
                            }
                            else
                            {
                                p_oStreamWriter.WriteLine("DECLARE @" + p_strTabName + "_" + p_oRs["ELM_INSERTED"] + " " + p_oRs["ELM_INSERTED_NAT"] + "(" + p_oRs["ELM_INSERTED_LNG"] + ")");
                            }
                        }
                        // Registered after the DECLARE so later records for the same column skip
                        // it; the stored value is the variable name later used in the FETCH list.
                        oHMTi.Add((p_oRs["ELM_INSERTED"]).ToString(), "@" + p_strTabName + "_" + p_oRs["ELM_INSERTED"]);
                    }
                }
                p_oRs.MoveNext();
            }

            p_oStreamWriter.WriteLine("DECLARE @UP_VAR_TRIGGER_TYPE VARCHAR(10)");
            p_oStreamWriter.WriteLine("SET @UP_VAR_TRIGGER_TYPE = 'INSERT'");


            IDictionaryEnumerator myEnumerator = null;
            String idxList = "";
            String strTiList = "";
            myEnumerator = oHMTi.GetEnumerator();
            // Both lists are built in the same enumeration step, so the n-th "New." column and the
            // n-th variable always refer to the same source column, whatever order the Hashtable
            // yields. Each key is prepended, so X then Y gives "New.Y,New.X" and "@T_Y,@T_X".
            while (myEnumerator.MoveNext())
            {
                if (string.IsNullOrEmpty(strTiList))
                    strTiList = "New." + myEnumerator.Key.ToString();
                else
                    strTiList = "New." + myEnumerator.Key.ToString() + "," + strTiList;
                if (string.IsNullOrEmpty(idxList))
                    idxList = myEnumerator.Value.ToString();
                else
                    idxList = myEnumerator.Value.ToString() + "," + idxList;
            }
            // The WHERE filter is taken from WINSERTED on the last record only; the other records'
            // filters are not read.
            p_oRs.MoveLast();
            // Replace swaps every whole-word "TableName." for the alias "New.", so "T.A > 0"
            // becomes "New.A > 0". A filter without "TableName." gives a cursor with no WHERE
            // clause.
            string strCursorOracle = "DECLARE curTi" + p_strTabName + " CURSOR LOCAL FOR SELECT " + strTiList + " FROM " + p_strTabName + " New" + ((!System.DBNull.Value.Equals(p_oRs["WINSERTED"]) && (p_oRs["WINSERTED"]).ToString().Contains(p_strTabName + ".")) ? " WHERE " + Regex.Replace((p_oRs["WINSERTED"]).ToString(), @"(?<![\w@#$])" + Regex.Escape(p_strTabName) + @"\.", "New.") : "");
            p_oStreamWriter.WriteLine(strCursorOracle);
            // Rewinds so the second pass sees every mapping record from the start.
            p_oRs.MoveFirst();
            p_oStreamWriter.WriteLine("OPEN curTi" + p_strTabName);
            // The WHILE body opened here receives every INSERT and inner cursor the second pass
            // writes; after the loop a second FETCH closes the body so each source row is
            // processed once.
            p_oStreamWriter.WriteLine("FETCH curTi" + p_strTabName + " INTO " + idxList);
            p_oStreamWriter.WriteLine("WHILE (@@FETCH_STATUS = 0)");
            p_oStreamWriter.WriteLine(" BEGIN");
            String strTablaDestino = "";
            String strCamposLista = "";
            String strValoresLista = "";
            // The last record is found by comparing iCount, counted from zero, with RecordCount -
            // 1; with 5 records the final INSERT fires when iCount is 4.
            Int32 iCountRecords = p_oRs.RecordCount;
            Int32 iCount = 0;
            String strFormuliteVariables = "";
            // True while no inner FORMULITE cursor is open; it turns false when one is declared
            // and back to true when the last record closes it.
            Boolean bDeclare = true;
            // Holds the numeric suffix of the open inner cursor's name; together with
            // strFormuliteVariables it must survive across records, because the cursor is opened
            // on one record and closed on a later one.
            String iRandom = "";
            while (!p_oRs.EOF)
            {
                // On the first record strTablaDestino is empty, so no INSERT is flushed before any
                // column has been gathered.
                if (!String.IsNullOrEmpty((strTablaDestino)))
                {
                    // Records are expected grouped by NAME: a destination's INSERT is flushed when
                    // NAME changes, so records in the order A, B, A give two separate INSERTs into
                    // A. The comparison is case-sensitive.
                    if (0 != string.Compare(strTablaDestino, (p_oRs["NAME"]).ToString()))
                    {
                        //CERRAMOS EL BLOQUE TRY/CATCH
                        p_oStreamWriter.WriteLine("BEGIN TRY");
                        // Each flush has its own TRY/CATCH, so a failing insert into one
                        // destination does not stop the inserts into the next; the error text is
                        // kept in @varError.
                        p_oStreamWriter.WriteLine(" INSERT INTO " + p_strSchema + "." + strTablaDestino + "(" + strCamposLista + ") VALUES (" + strValoresLista + ")");
                        p_oStreamWriter.WriteLine("END TRY");
                        p_oStreamWriter.WriteLine("BEGIN CATCH");
                        p_oStreamWriter.WriteLine("	SET @varError = ERROR_MESSAGE()");
                        // The log row is written in its own named transaction, committed at once.
                        p_oStreamWriter.WriteLine("BEGIN TRAN LOGERROR");
                        p_oStreamWriter.WriteLine(" INSERT INTO " + p_strSchMigrLog + ".UP_MIGR_LOG (DATELOG,TXTLOG) VALUES (GETDATE(),@varError)");
                        p_oStreamWriter.WriteLine("COMMIT TRAN LOGERROR");
                        p_oStreamWriter.WriteLine("END CATCH");
                        // Clearing the lists starts the next destination from empty; the current
                        // record's column is added below under the new NAME.
                        strCamposLista = "";
                        strValoresLista = "";
                    }
                }
                // Set after the flush so that the flush above still uses the previous table's
                // name.
                strTablaDestino = (p_oRs["NAME"]).ToString();

                // A null FORMULITE means the value comes from the outer cursor's variables or a
                // rule alone; any other value is handled by the formula branch below.
                if (System.DBNull.Value.Equals(p_oRs["FORMULITE"]))
                {
                    // Only records whose ELM_TO_INSERT_CANINSERT is exactly "1" add a column; the
                    // others still count for the NAME grouping and the last-record check.
                    if (0 == string.Compare((p_oRs["ELM_TO_INSERT_CANINSERT"]).ToString(), "1"))
                    {
                        if (0 == string.Compare((p_oRs["ELMRULES"]).ToString(), "NO"))
                        {
                            // The exact text "NO" means no rule; RuleNo gets the lists, the
                            // current record and the variable map by ref.
                            RuleNo(ref strCamposLista, ref strValoresLista, ref p_oRs, ref oHMTi);
                        }
                        else
                        {

                            // RULES treatement


                            if ((p_oRs["ELMRULES"]).ToString().StartsWith("@"))
                            {
                                // A rule starting with "@" is used as the value expression itself:
                                // rule "@T_ID" with ELM_TO_INSERT "ID" prepends "ID" to the
                                // columns and "@T_ID" to the values. Both are prepended together,
                                // so their positions stay matched.
                                if (string.IsNullOrEmpty(strCamposLista))
                                {
                                    strCamposLista = (p_oRs["ELM_TO_INSERT"]).ToString();
                                }
                                else
                                {
                                    strCamposLista = (p_oRs["ELM_TO_INSERT"]).ToString() + "," + strCamposLista;
                                }
                                if (string.IsNullOrEmpty(strValoresLista))
                                {
                                    strValoresLista = (p_oRs["ELMRULES"]).ToString();
                                }
                                else
                                {
                                    strValoresLista = (p_oRs["ELMRULES"]).ToString() + "," + strValoresLista;
                                }

                            }
                            else
                            {
                                // The other rules are recognised by prefix, except RESTRICT and
                                // TRUNC, which must match exactly; a rule text that matches none
                                // of them adds no column.
                                if ((p_oRs["ELMRULES"]).ToString().StartsWith("SPLIT("))
                                {
                                    RuleSplit(ref strCamposLista, ref strValoresLista, ref p_oRs, ref oHMTi);
                                }
                                else
                                {
                                    if (0 == string.Compare((p_oRs["ELMRULES"]).ToString(), "RESTRICT"))
                                    {
                                        // RuleRestrict is the only rule also handed the writer, so
                                        // it can write script lines of its own at this point.
                                        RuleRestrict(ref strCamposLista, ref strValoresLista, ref p_oRs, ref oHMTi, ref p_oStreamWriter);
                                    }
                                    else
                                    {
                                        if ((p_oRs["ELMRULES"]).ToString().StartsWith("SELECT"))
                                        {
                                            RuleSelect(ref strCamposLista, ref strValoresLista, ref p_oRs);
                                        }
                                        else
                                        {
                                            if ((p_oRs["ELMRULES"]).ToString().StartsWith("VALUESTR("))
                                            {
                                                RuleValueStr(ref strCamposLista, ref strValoresLista, ref p_oRs);
                                            }
                                            else
                                            {
                                                if ((p_oRs["ELMRULES"]).ToString().StartsWith("VALUENUM("))
                                                {
                                                    RuleValueNum(ref strCamposLista, ref strValoresLista, ref p_oRs);
                                                }
                                                else
                                                {
                                                    if ((p_oRs["ELMRULES"]).ToString().StartsWith("CASE"))
                                                    {
                                                        RuleCase(ref strCamposLista, ref strValoresLista, ref p_oRs);
                                                    }
                                                    else
                                                    {
                                                        if ((p_oRs["ELMRULES"]).ToString().StartsWith("CONCAT"))
                                                        {
                                                            RuleConcat(ref strCamposLista, ref strValoresLista, ref p_oRs);
                                                        }
                                                        else
                                                        {
                                                            if ((p_oRs["ELMRULES"]).ToString().StartsWith("LEFT"))
                                                            {
                                                                RuleLeft(ref strCamposLista, ref strValoresLista, ref p_oRs);
                                                            }
                                                            else
                                                            {
                                                                if (0 == string.Compare((p_oRs["ELMRULES"]).ToString(), "TRUNC"))
                                                                {
                                                                    RuleTrunc(ref strCamposLista, ref strValoresLista, ref p_oRs, ref oHMTi);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                   
                    // Checked whether or not the record added a column, so the pending INSERT is
                    // flushed on the last record even when that record is skipped.
                    if (iCount == iCountRecords - 1)
                    {
                        //CERRAMOS EL BLOQUE TRY/CATCH
                        p_oStreamWriter.WriteLine("BEGIN TRY");
                        p_oStreamWriter.WriteLine("INSERT INTO " + p_strSchema + "." + strTablaDestino + "(" + strCamposLista + ") VALUES (" + strValoresLista + ")");
                        p_oStreamWriter.WriteLine("END TRY");
                        p_oStreamWriter.WriteLine("BEGIN CATCH");
                        p_oStreamWriter.WriteLine("	SET @varError = ERROR_MESSAGE()");
                        p_oStreamWriter.WriteLine("BEGIN TRAN LOGERROR");
                        p_oStreamWriter.WriteLine(" INSERT INTO " + p_strSchMigrLog + ".UP_MIGR_LOG (DATELOG,TXTLOG) VALUES (GETDATE(),@varError)");
                        p_oStreamWriter.WriteLine("COMMIT TRAN LOGERROR");
                        p_oStreamWriter.WriteLine("END CATCH");
                        strCamposLista = "";
                        strValoresLista = "";
                        // An inner cursor opened by an earlier FORMULITE record is still open
                        // here; its loop ends with a FETCH of the next row, then it is closed and
                        // deallocated. Because it closes only at the last record, every INSERT
                        // flushed between its opening and here sits inside its WHILE loop.
                        if (!bDeclare)
                        {
                            p_oStreamWriter.WriteLine("FETCH curTi" + iRandom + " INTO " + strFormuliteVariables);
                            p_oStreamWriter.WriteLine("END");
                            p_oStreamWriter.WriteLine("CLOSE curTi" + iRandom);
                            p_oStreamWriter.WriteLine("DEALLOCATE curTi" + iRandom);
                            bDeclare = true;
                            strFormuliteVariables = "";
                        }

                    }
                }
                else
                {

                    //FORMULITE
                    //FORMULITE
                    //FORMULITE
                    if (bDeclare)
                    {
                        // Only a formula record met while no inner cursor is open declares one;
                        // later formula records add their columns to the body of the cursor
                        // already open.
                        bDeclare = false;
                        String[] aFMTST;
                        // The text before the first ";" lists the formula fields and the text
                        // after it is the inner cursor's query; a FORMULITE without ";" makes
                        // Substring throw ArgumentOutOfRangeException.
                        aFMTST = SplitFormulaFields((String)(p_oRs["FORMULITE"]).ToString().Substring(0, (p_oRs["FORMULITE"]).ToString().IndexOf(";")));
                        Random oRandom = new Random();
                        // The mask keeps the bound non-negative, since Random.Next throws on a
                        // negative bound; the number becomes the inner cursor's name suffix,
                        // keeping it apart from the outer cursor named after the table.
                        iRandom = (oRandom.Next(oRandom.GetHashCode() & int.MaxValue)).ToString();
                        for (int i1 = 0; i1 < aFMTST.Length; i1++)
                        {
                            // Each field entry reads "name type" and its dots become underscores,
                            // so "A.X int" declares "@A_X int" and adds "@A_X" to the FETCH list.
                            // An entry without a space makes Substring throw.
                            p_oStreamWriter.WriteLine("DECLARE @" + aFMTST[i1].Replace(".", "_"));
                            if (string.IsNullOrEmpty(strFormuliteVariables))
                            {
                                strFormuliteVariables = "@" + aFMTST[i1].Substring(0, aFMTST[i1].IndexOf(" ")).Replace(".", "_");
                            }
                            else
                            {
                                strFormuliteVariables = strFormuliteVariables + ",@" + aFMTST[i1].Substring(0, aFMTST[i1].IndexOf(" ")).Replace(".", "_");
                            }
                        }
                        //DECLARE CURSOR
                        p_oStreamWriter.WriteLine("DECLARE curTi" + iRandom + " CURSOR LOCAL FOR " + (p_oRs["FORMULITE"]).ToString().Substring((p_oRs["FORMULITE"]).ToString().IndexOf(";") + 1));
                        // The inner loop opened here is not closed at the next NAME change, only
                        // at the last record.
                        p_oStreamWriter.WriteLine("OPEN curTi" + iRandom) ;
                        p_oStreamWriter.WriteLine("FETCH curTi" + iRandom + " INTO " + strFormuliteVariables);
                        p_oStreamWriter.WriteLine("while (@@FETCH_STATUS = 0)");
                        p_oStreamWriter.WriteLine("BEGIN");

                    }
                    // Same gate as in the plain branch, but the dispatch below has no SPLIT( or
                    // RESTRICT case, so those rules add no column in a formula record.
                    if (0 == string.Compare((p_oRs["ELM_TO_INSERT_CANINSERT"]).ToString(), "1"))
                    {
                        if (0 == string.Compare((p_oRs["ELMRULES"]).ToString(), "NO"))
                        {
                            RuleNo(ref strCamposLista, ref strValoresLista, ref p_oRs, ref oHMTi);
                        }
                        else
                        {

                            // RULES treatement


                            if ((p_oRs["ELMRULES"]).ToString().StartsWith("@"))
                            {
                                if (string.IsNullOrEmpty(strCamposLista))
                                {
                                    strCamposLista = (p_oRs["ELM_TO_INSERT"]).ToString();
                                }
                                else
                                {
                                    strCamposLista = (p_oRs["ELM_TO_INSERT"]).ToString() + "," + strCamposLista;
                                }
                                if (string.IsNullOrEmpty(strValoresLista))
                                {
                                    strValoresLista = (p_oRs["ELMRULES"]).ToString();
                                }
                                else
                                {
                                    strValoresLista = (p_oRs["ELMRULES"]).ToString() + "," + strValoresLista;
                                }

                            }
                            else
                            {
                                if ((p_oRs["ELMRULES"]).ToString().StartsWith("CASE"))
                                {
                                    RuleCase(ref strCamposLista, ref strValoresLista, ref p_oRs);
                                }
                                else
                                {
                                    if ((p_oRs["ELMRULES"]).ToString().StartsWith("CONCAT"))
                                    {
                                        RuleConcat(ref strCamposLista, ref strValoresLista, ref p_oRs);
                                    }
                                    else
                                    {
                                        if ((p_oRs["ELMRULES"]).ToString().StartsWith("LEFT"))
                                        {
                                            RuleLeft(ref strCamposLista, ref strValoresLista, ref p_oRs);
                                        }
                                        else
                                        {
                                            if ((p_oRs["ELMRULES"]).ToString().StartsWith("SELECT"))
                                            {
                                                RuleSelect(ref strCamposLista, ref strValoresLista, ref p_oRs);
                                            }
                                            else
                                            {
                                                if ((p_oRs["ELMRULES"]).ToString().StartsWith("VALUESTR("))
                                                {
                                                    RuleValueStr(ref strCamposLista, ref strValoresLista, ref p_oRs);
                                                }
                                                else
                                                {
                                                    if ((p_oRs["ELMRULES"]).ToString().StartsWith("VALUENUM("))
                                                    {
                                                        RuleValueNum(ref strCamposLista, ref strValoresLista, ref p_oRs);
                                                    }
                                                    else
                                                    {
                                                        if (0 == string.Compare((p_oRs["ELMRULES"]).ToString(), "TRUNC"))
                                                        {
                                                            RuleTrunc(ref strCamposLista, ref strValoresLista, ref p_oRs, ref oHMTi);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    //WRITE INSERT
                    //WRITE INSERT
                    //WRITE INISERT
                    if (iCount == iCountRecords - 1)
                    {
                        //CERRAMOS EL BLOQUE TRY/CATCH
                        p_oStreamWriter.WriteLine("BEGIN TRY");
                        // In this branch the last record always has an inner cursor open, since
                        // the branch clears bDeclare on entry, so the FETCH, END, CLOSE and
                        // DEALLOCATE below are written without a check.
                        p_oStreamWriter.WriteLine("INSERT INTO " + p_strSchema + "." + strTablaDestino + "(" + strCamposLista + ") VALUES (" + strValoresLista + ")");
                        p_oStreamWriter.WriteLine("END TRY");
                        p_oStreamWriter.WriteLine("BEGIN CATCH");
                        p_oStreamWriter.WriteLine("	SET @varError = ERROR_MESSAGE()");
                        p_oStreamWriter.WriteLine("BEGIN TRAN LOGERROR");
                        p_oStreamWriter.WriteLine(" INSERT INTO " + p_strSchMigrLog + ".UP_MIGR_LOG (DATELOG,TXTLOG) VALUES (GETDATE(),@varError)");
                        p_oStreamWriter.WriteLine("COMMIT TRAN LOGERROR");
                        p_oStreamWriter.WriteLine("END CATCH");
                        strCamposLista = "";
                        strValoresLista = "";
                        p_oStreamWriter.WriteLine("FETCH curTi" + iRandom + " INTO " + strFormuliteVariables);
                        p_oStreamWriter.WriteLine("END");
                        p_oStreamWriter.WriteLine("CLOSE curTi" + iRandom);
                        p_oStreamWriter.WriteLine("DEALLOCATE curTi" + iRandom);
                        bDeclare = true;
                        strFormuliteVariables = "";

                    }
                }
                // Counted for every record, including those not flagged for insert, so it stays in
                // step with RecordCount.
                iCount = iCount + 1;
                p_oRs.MoveNext();
            }
            // Fetches the next source row before looping back, then closes and frees the outer
            // cursor once all rows are done.
            p_oStreamWriter.WriteLine("FETCH curTi" + p_strTabName + " INTO " + idxList);
            p_oStreamWriter.WriteLine(" END");
            p_oStreamWriter.WriteLine("CLOSE curTi" + p_strTabName);
            p_oStreamWriter.WriteLine("DEALLOCATE curTi" + p_strTabName);


        }

    }

}

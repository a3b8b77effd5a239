/*
 * Generates the T-SQL body of an insert-migration script for one source table from a metadata
 * recordset and writes it to a StreamWriter. ProcBodyMigr walks the recordset twice. The first
 * pass declares one variable per distinct source field and a cursor over the source table aliased
 * New. The second pass groups rows by target NAME and emits, for each group, an INSERT wrapped in
 * TRY/CATCH that logs failures to UP_MIGR_LOG. Rows carrying a FORMULITE open a nested cursor,
 * closed on the last row, and the Rule* helpers extend the shared column and value lists by
 * reference.
 */
using System;
using System.IO;
using ADODB;
using System.Collections;
using System.Text.RegularExpressions;

namespace DTSSYNCDATA
{
    public partial class SqlServer
    {
        /// <summary>
        /// Splits only at commas outside parentheses by tracking nesting depth, so "A.X int,A.Y
        /// decimal(9,2)" yields "A.X int" and "A.Y decimal(9,2)". Pieces are not trimmed. An empty
        /// input yields one empty piece, and a trailing comma yields an empty last piece.
        /// </summary>
        private static String[] SplitFormulaFields(String p_strList)
        {
            ArrayList al = new ArrayList();
            Int32 nDepth = 0, nStart = 0;
            for (Int32 i = 0; i < p_strList.Length; i++)
            {
                if (p_strList[i] == '(') nDepth++;
                else if (p_strList[i] == ')') nDepth--;
                else if (p_strList[i] == ',' && nDepth == 0)
                {
                    al.Add(p_strList.Substring(nStart, i - nStart));
                    nStart = i + 1;
                }
            }
            // The text after the last top-level comma is always added, so a list without one comes
            // back as a single piece.
            al.Add(p_strList.Substring(nStart));
            return (String[])al.ToArray(typeof(String));
        }

        /// <summary>
        /// The recordset must support MoveLast and MoveFirst, and its RecordCount must equal its
        /// row count, because the last-row test compares a running counter with it. Rows for the
        /// same target NAME must be adjacent, since an INSERT is flushed each time NAME changes.
        /// </summary>
        public void ProcBodyMigr(String p_strTabName, ref ADODB.Recordset p_oRs, ref StreamWriter p_oStreamWriter, String p_strSchema, String p_strSchMigrLog)
        {
            // Maps each distinct ELM_INSERTED field to its variable name "@Tab_Field". The key
            // check keeps a field listed on several rows from being declared twice, and the map is
            // handed to the rules that take ht.
            Hashtable ht = new Hashtable(50);
            while (!p_oRs.EOF)
            {
                // A row with a null ELM_INSERTED declares nothing here but is still visited and
                // counted in the second pass.
                if (!System.DBNull.Value.Equals(p_oRs["ELM_INSERTED"]))
                {
                    if (!ht.ContainsKey(p_oRs["ELM_INSERTED"].ToString()))
                    {
                        // A type that takes no length, such as datetime or int, and any type that
                        // already carries parentheses are declared as given. Any other type gets
                        // ELM_INSERTED_LNG appended, so varchar with length 50 becomes varchar(50).
                        if ("|datetime|smalldatetime|date|int|bigint|smallint|tinyint|bit|money|smallmoney|real|uniqueidentifier|text|ntext|image|".Contains("|" + p_oRs["ELM_INSERTED_NAT"].ToString().Trim().ToLowerInvariant() + "|"))
                        {
                            p_oStreamWriter.WriteLine("DECLARE @" + p_strTabName + "_" + p_oRs["ELM_INSERTED"] + " " + p_oRs["ELM_INSERTED_NAT"]);
                        }
                        else if (p_oRs["ELM_INSERTED_NAT"].ToString().Contains("(") && p_oRs["ELM_INSERTED_NAT"].ToString().Contains(")"))
                        {
                            p_oStreamWriter.WriteLine("DECLARE @" + p_strTabName + "_" + p_oRs["ELM_INSERTED"] + " " + p_oRs["ELM_INSERTED_NAT"]);
                        }
                        else
                        {
                            p_oStreamWriter.WriteLine("DECLARE @" + p_strTabName + "_" + p_oRs["ELM_INSERTED"] + " " + p_oRs["ELM_INSERTED_NAT"] + "(" + p_oRs["ELM_INSERTED_LNG"] + ")");
                        }
                        ht.Add(p_oRs["ELM_INSERTED"].ToString(), "@" + p_strTabName + "_" + p_oRs["ELM_INSERTED"]);
                    }
                }
                p_oRs.MoveNext();
            }

            // Declared before any rule output, so every expression emitted later in the batch can
            // read it.
            p_oStreamWriter.WriteLine("DECLARE @UP_VAR_TRIGGER_TYPE VARCHAR(10)");
            p_oStreamWriter.WriteLine("SET @UP_VAR_TRIGGER_TYPE = 'INSERT'");

            IDictionaryEnumerator myEnumerator = null;
            String strFieldsCursor = "";
            String strFieldsNewCursor = "";
            // Both lists are built in one pass over the map, each item prepended, so the i-th
            // SELECT column lines up with the i-th FETCH INTO variable even though Hashtable order
            // is unspecified. If keys enumerate as ID then CODE, the lists become
            // "New.CODE,New.ID" and "@T_CODE,@T_ID".
            myEnumerator = ht.GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                if (String.IsNullOrEmpty(strFieldsNewCursor))
                {
                    strFieldsNewCursor = "New." + myEnumerator.Key.ToString();
                }
                else
                {
                    strFieldsNewCursor = "New." + myEnumerator.Key.ToString() + "," + strFieldsNewCursor;
                }

                if (String.IsNullOrEmpty(strFieldsCursor))
                {
                    strFieldsCursor = myEnumerator.Value.ToString();
                }
                else
                {
                    strFieldsCursor = myEnumerator.Value.ToString() + "," + strFieldsCursor;
                }
            }

            p_oRs.MoveLast();
            // WINSERTED is read from the last row only, and used only when it mentions the table
            // as a qualifier. Every occurrence of the table name used as a qualifier is replaced by
            // the alias New, so "T.ID > 5" on table T becomes "WHERE New.ID > 5".
            p_oStreamWriter.WriteLine("DECLARE curTi" + p_strTabName + " CURSOR LOCAL FOR SELECT " + strFieldsNewCursor + " FROM " + p_strTabName + " New" + (!System.DBNull.Value.Equals(p_oRs["WINSERTED"]) && p_oRs["WINSERTED"].ToString().Contains(p_strTabName + ".") ? " WHERE " + Regex.Replace(p_oRs["WINSERTED"].ToString(), @"\b" + Regex.Escape(p_strTabName) + @"\.", "New.") : ""));

            // The first pass ended at EOF and MoveLast moved the position again, so the second
            // pass must restart from the first row.
            p_oRs.MoveFirst();

            // Every statement emitted by the second pass lands inside this outer WHILE body, which
            // is closed after that pass.
            p_oStreamWriter.WriteLine("OPEN curTi" + p_strTabName);
            p_oStreamWriter.WriteLine("FETCH curTi" + p_strTabName + " INTO " + strFieldsCursor);
            
            p_oStreamWriter.WriteLine("WHILE (@@FETCH_STATUS = 0)");
            p_oStreamWriter.WriteLine(" BEGIN");

            // strNTITI is the current target table, and the two lists gather its columns and
            // values. nCntr and nAdd detect the last row. strDeclare, blnDec and strRBT track the
            // nested formula cursor: its variables, whether none is open, and its name suffix.
            String strNTITI = "";
            String strFieldsColTi = "";
            String strFieldsValTi = "";
            Int32 nCntr = p_oRs.RecordCount, nAdd = 0;
            String strDeclare = "";
            bool blnDec = true;
            string strRBT = "";

            while (!p_oRs.EOF)
            {
                // A NAME change means the previous target's lists are complete, so its INSERT is
                // emitted and the lists are cleared before this row adds to them. The empty check
                // skips this on the first row. The CATCH stores ERROR_MESSAGE in UP_MIGR_LOG
                // inside a named transaction, and execution continues with the next statement.
                if (!String.IsNullOrEmpty(strNTITI) && String.Compare(strNTITI, p_oRs["NAME"].ToString()) != 0)
                {
                    p_oStreamWriter.WriteLine("BEGIN TRY");
                    p_oStreamWriter.WriteLine(" " + "INSERT INTO " + p_strSchema + "." + strNTITI + "(" + strFieldsColTi + ") VALUES (" + strFieldsValTi + ")");
                    p_oStreamWriter.WriteLine("END TRY");
                    p_oStreamWriter.WriteLine("BEGIN CATCH");
                    p_oStreamWriter.WriteLine("\tSET @varError = ERROR_MESSAGE()");
                    p_oStreamWriter.WriteLine("BEGIN TRAN LOGERROR");
                    p_oStreamWriter.WriteLine(" " + "INSERT INTO " + p_strSchMigrLog + ".UP_MIGR_LOG (DATELOG,TXTLOG) VALUES (GETDATE(),@varError)");
                    p_oStreamWriter.WriteLine("COMMIT TRAN LOGERROR");
                    p_oStreamWriter.WriteLine("END CATCH");
                    strFieldsColTi = "";
                    strFieldsValTi = "";
                }
                strNTITI = p_oRs["NAME"].ToString();

                // Only rows whose ELM_TO_INSERT_CANINSERT is exactly "1" contribute, and ELMRULES
                // chooses how the value is built.
                if (System.DBNull.Value.Equals(p_oRs["FORMULITE"]))
                {
                    if (String.Compare(p_oRs["ELM_TO_INSERT_CANINSERT"].ToString(), "1") == 0)
                    {
                        // The tests run in this order and the first match wins. A null ELMRULES,
                        // or one matching none of the tests, adds nothing for the row. Each helper
                        // gets both lists by reference so it can extend them together.
                        if ((object)p_oRs["ELMRULES"] != System.DBNull.Value && (p_oRs["ELMRULES"].ToString().Equals("NO")))
                        {
                            RuleNo(ref strFieldsColTi, ref strFieldsValTi, ref p_oRs, ref ht);
                        }
                        else if ((object)p_oRs["ELMRULES"] != System.DBNull.Value && (p_oRs["ELMRULES"].ToString().StartsWith("@")))
                        {
                            // A rule starting with '@' is used verbatim as the value. Column QTY
                            // with rule "@T_QTY" adds QTY to the columns and @T_QTY to the values.
                            // Both lists are prepended, so positions stay paired.
                            if (String.IsNullOrEmpty(strFieldsColTi))
                            {
                                strFieldsColTi = (string)p_oRs["ELM_TO_INSERT"].ToString();
                            }
                            else
                            {
                                strFieldsColTi = (string)(p_oRs["ELM_TO_INSERT"].ToString() + "," + strFieldsColTi);
                            }

                            if (String.IsNullOrEmpty(strFieldsValTi))
                            {
                                strFieldsValTi = (string)p_oRs["ELMRULES"];
                            }
                            else
                            {
                                strFieldsValTi = (string)p_oRs["ELMRULES"] + "," + strFieldsValTi;
                            }
                        }
                        else if ((object)p_oRs["ELMRULES"] != System.DBNull.Value && (p_oRs["ELMRULES"].ToString().StartsWith("SPLIT(")))
                        {
                            RuleSplit(ref strFieldsColTi, ref strFieldsValTi, ref p_oRs, ref ht);
                        }
                        else if ((object)p_oRs["ELMRULES"] != System.DBNull.Value && (p_oRs["ELMRULES"].ToString().Equals("RESTRICT")))
                        {
                            RuleRestrict(ref strFieldsColTi, ref strFieldsValTi, ref p_oRs, ref ht, ref p_oStreamWriter);
                        }
                        else if ((object)p_oRs["ELMRULES"] != System.DBNull.Value && (p_oRs["ELMRULES"].ToString().StartsWith("SELECT")))
                        {
                            RuleSelect(ref strFieldsColTi, ref strFieldsValTi, ref p_oRs);
                        }
                        else if ((object)p_oRs["ELMRULES"] != System.DBNull.Value && (p_oRs["ELMRULES"].ToString().StartsWith("VALUESTR(")))
                        {
                            RuleValueStr(ref strFieldsColTi, ref strFieldsValTi, ref p_oRs);
                        }
                        else if ((object)p_oRs["ELMRULES"] != System.DBNull.Value && (p_oRs["ELMRULES"].ToString().StartsWith("VALUENUM(")))
                        {
                            RuleValueNum(ref strFieldsColTi, ref strFieldsValTi, ref p_oRs);
                        }
                        else if ((object)p_oRs["ELMRULES"] != System.DBNull.Value && (p_oRs["ELMRULES"].ToString().StartsWith("CASE")))
                        {
                            RuleCase(ref strFieldsColTi, ref strFieldsValTi, ref p_oRs);
                        }
                        else if ((object)p_oRs["ELMRULES"] != System.DBNull.Value && (p_oRs["ELMRULES"].ToString().StartsWith("CONCAT")))
                        {
                            RuleConcat(ref strFieldsColTi, ref strFieldsValTi, ref p_oRs);
                        }
                        else if ((object)p_oRs["ELMRULES"] != System.DBNull.Value && (p_oRs["ELMRULES"].ToString().StartsWith("LEFT")))
                        {
                            RuleLeft(ref strFieldsColTi, ref strFieldsValTi, ref p_oRs);
                        }
                        else if ((object)p_oRs["ELMRULES"] != System.DBNull.Value && (p_oRs["ELMRULES"].ToString().Equals("TRUNC")))
                        {
                            RuleTrunc(ref strFieldsColTi, ref strFieldsValTi, ref p_oRs, ref ht);
                        }
                    }

                    // On the last row no later NAME change will flush the pending target, so it is
                    // flushed here. With RecordCount 5 this happens when nAdd is 4.
                    if (nAdd == (nCntr - 1))
                    {
                        p_oStreamWriter.WriteLine("BEGIN TRY");
                        p_oStreamWriter.WriteLine("" + "INSERT INTO " + p_strSchema + "." + strNTITI + "(" + strFieldsColTi + ") VALUES (" + strFieldsValTi + ")");
                        p_oStreamWriter.WriteLine("END TRY");
                        p_oStreamWriter.WriteLine("BEGIN CATCH");
                        p_oStreamWriter.WriteLine("\tSET @varError = ERROR_MESSAGE()");
                        p_oStreamWriter.WriteLine("BEGIN TRAN LOGERROR");
                        p_oStreamWriter.WriteLine(" " + "INSERT INTO " + p_strSchMigrLog + ".UP_MIGR_LOG (DATELOG,TXTLOG) VALUES (GETDATE(),@varError)");
                        p_oStreamWriter.WriteLine("COMMIT TRAN LOGERROR");
                        p_oStreamWriter.WriteLine("END CATCH");
                        strFieldsColTi = "";
                        strFieldsValTi = "";
                        // If a formula cursor is still open, its loop is finished and the cursor
                        // is closed and freed, and the state is reset so it is not closed twice.
                        if (!blnDec)
                        {
                            p_oStreamWriter.WriteLine("FETCH curTi" + strRBT + " INTO " + strDeclare);
                            p_oStreamWriter.WriteLine("END");
                            p_oStreamWriter.WriteLine("CLOSE curTi" + strRBT);
                            p_oStreamWriter.WriteLine("DEALLOCATE curTi" + strRBT);
                            blnDec = true;
                            strDeclare = "";
                        }
                    }
                }
                else
                {
                    // The first formula row opens the nested cursor, and blnDec stays false until
                    // the last row closes it, so later formula rows reuse that cursor.
                    if (blnDec)
                    {
                        blnDec = false;
                        // FORMULITE has the form "field list;SELECT query". Each field is
                        // "Alias.Col type", so "A.X int,A.Y varchar(5);SELECT ..." declares @A_X
                        // int and @A_Y varchar(5). A comma inside a type's parentheses does not split.
                        String[] arrFields = SplitFormulaFields((String)p_oRs["FORMULITE"].ToString().Substring(0, p_oRs["FORMULITE"].ToString().IndexOf(";")));
                        Random rd = new Random();
                        // The nested cursor is named curTi plus a random non-negative number,
                        // separate from the outer curTi<table>. Masking the hash code with
                        // int.MaxValue keeps the bound passed to Next non-negative.
                        strRBT = rd.Next(rd.GetHashCode() & int.MaxValue) + "";


                        for (Int32 c = 0; c < arrFields.Length; c++)
                        {
                            // Each field is declared with its type, so "A.X int" gives "DECLARE
                            // @A_X int". strDeclare keeps only the part before the first space,
                            // "@A_X", for FETCH INTO. A field with no space makes Substring throw.
                            p_oStreamWriter.WriteLine("DECLARE " + "@" + arrFields[c].Replace(".", "_") + "");
                            if (string.IsNullOrEmpty(strDeclare))
                            {
                                strDeclare = "@" + arrFields[c].Substring(0, arrFields[c].IndexOf(" ")).Replace(".", "_");
                            }
                            else
                            {
                                strDeclare = strDeclare + ",@" + arrFields[c].Substring(0, arrFields[c].IndexOf(" ")).Replace(".", "_");
                            }
                        }

                        // The text after the first ';' becomes the cursor query. Its columns must
                        // match the declared fields in count and order, because FETCH INTO fills
                        // strDeclare by position.
                        p_oStreamWriter.WriteLine("DECLARE curTi" + strRBT + " CURSOR LOCAL FOR " + p_oRs["FORMULITE"].ToString().Substring(p_oRs["FORMULITE"].ToString().IndexOf(";") + 1));
                        p_oStreamWriter.WriteLine("OPEN curTi" + strRBT);
                        p_oStreamWriter.WriteLine("FETCH curTi" + strRBT + " INTO " + strDeclare);
                        p_oStreamWriter.WriteLine("while (@@FETCH_STATUS = 0)");
                        p_oStreamWriter.WriteLine("BEGIN");

                    }

                    // The same dispatch is used as for plain rows, except that SPLIT( and RESTRICT
                    // are not tested, so on formula rows those rules add nothing.
                    if (String.Compare(p_oRs["ELM_TO_INSERT_CANINSERT"].ToString(), "1") == 0)
                    {
                        if ((object)p_oRs["ELMRULES"] != System.DBNull.Value && (p_oRs["ELMRULES"].ToString().Equals("NO")))
                        {
                            RuleNo(ref strFieldsColTi, ref strFieldsValTi, ref p_oRs, ref ht);
                        }
                        else if ((object)p_oRs["ELMRULES"] != System.DBNull.Value && (p_oRs["ELMRULES"].ToString().StartsWith("@")))
                        {
                            if (String.IsNullOrEmpty(strFieldsColTi))
                            {
                                strFieldsColTi = (string)p_oRs["ELM_TO_INSERT"].ToString();
                            }
                            else
                            {
                                strFieldsColTi = (string)(p_oRs["ELM_TO_INSERT"].ToString() + "," + strFieldsColTi);
                            }

                            if (String.IsNullOrEmpty(strFieldsValTi))
                            {
                                strFieldsValTi = (string)p_oRs["ELMRULES"];
                            }
                            else
                            {
                                strFieldsValTi = (string)p_oRs["ELMRULES"] + "," + strFieldsValTi;
                            }
                        }
                        else if ((object)p_oRs["ELMRULES"] != System.DBNull.Value && (p_oRs["ELMRULES"].ToString().StartsWith("SELECT")))
                        {
                            RuleSelect(ref strFieldsColTi, ref strFieldsValTi, ref p_oRs);
                        }
                        else if ((object)p_oRs["ELMRULES"] != System.DBNull.Value && (p_oRs["ELMRULES"].ToString().StartsWith("VALUESTR(")))
                        {
                            RuleValueStr(ref strFieldsColTi, ref strFieldsValTi, ref p_oRs);
                        }
                        else if ((object)p_oRs["ELMRULES"] != System.DBNull.Value && (p_oRs["ELMRULES"].ToString().StartsWith("VALUENUM(")))
                        {
                            RuleValueNum(ref strFieldsColTi, ref strFieldsValTi, ref p_oRs);
                        }
                        else if ((object)p_oRs["ELMRULES"] != System.DBNull.Value && (p_oRs["ELMRULES"].ToString().StartsWith("CASE")))
                        {
                            RuleCase(ref strFieldsColTi, ref strFieldsValTi, ref p_oRs);
                        }
                        else if ((object)p_oRs["ELMRULES"] != System.DBNull.Value && (p_oRs["ELMRULES"].ToString().StartsWith("CONCAT")))
                        {
                            RuleConcat(ref strFieldsColTi, ref strFieldsValTi, ref p_oRs);
                        }
                        else if ((object)p_oRs["ELMRULES"] != System.DBNull.Value && (p_oRs["ELMRULES"].ToString().StartsWith("LEFT")))
                        {
                            RuleLeft(ref strFieldsColTi, ref strFieldsValTi, ref p_oRs);
                        }
                        else if ((object)p_oRs["ELMRULES"] != System.DBNull.Value && (p_oRs["ELMRULES"].ToString().Equals("TRUNC")))
                        {
                            RuleTrunc(ref strFieldsColTi, ref strFieldsValTi, ref p_oRs, ref ht);
                        }
                    }

                    // The last INSERT is emitted inside the nested loop, followed by that loop's
                    // next FETCH, END, CLOSE and DEALLOCATE. This closes the nested cursor before
                    // the outer loop ends.
                    if (nAdd == (nCntr - 1))
                    {
                        p_oStreamWriter.WriteLine("BEGIN TRY");
                        p_oStreamWriter.WriteLine("" + "INSERT INTO " + p_strSchema + "." + strNTITI + "(" + strFieldsColTi + ") VALUES (" + strFieldsValTi + ")");
                        p_oStreamWriter.WriteLine("END TRY");
                        p_oStreamWriter.WriteLine("BEGIN CATCH");
                        p_oStreamWriter.WriteLine("\tSET @varError = ERROR_MESSAGE()");
                        p_oStreamWriter.WriteLine("BEGIN TRAN LOGERROR");
                        p_oStreamWriter.WriteLine(" " + "INSERT INTO " + p_strSchMigrLog + ".UP_MIGR_LOG (DATELOG,TXTLOG) VALUES (GETDATE(),@varError)");
                        p_oStreamWriter.WriteLine("COMMIT TRAN LOGERROR");
                        p_oStreamWriter.WriteLine("END CATCH");
                        strFieldsColTi = "";
                        strFieldsValTi = "";
                        p_oStreamWriter.WriteLine("FETCH curTi" + strRBT + " INTO " + strDeclare);
                        p_oStreamWriter.WriteLine("END");
                        p_oStreamWriter.WriteLine("CLOSE curTi" + strRBT);
                        p_oStreamWriter.WriteLine("DEALLOCATE curTi" + strRBT);
                        blnDec = true;
                        strDeclare = "";
                    }
                }



                // Every visited row is counted, including rows that added nothing, so the last-row
                // test lines up with RecordCount.
                nAdd++;
                p_oRs.MoveNext();
            }
            // Fetches the next source row into the same variables, ends the outer WHILE, then
            // closes and frees the outer cursor.
            p_oStreamWriter.WriteLine("FETCH curTi" + p_strTabName + " INTO " + strFieldsCursor);
            p_oStreamWriter.WriteLine(" END");
            p_oStreamWriter.WriteLine("CLOSE curTi" + p_strTabName);
            p_oStreamWriter.WriteLine("DEALLOCATE curTi" + p_strTabName);
        
        }
    }
}

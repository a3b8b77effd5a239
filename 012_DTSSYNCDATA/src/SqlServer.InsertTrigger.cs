/*
 * Generates the T-SQL body of an INSERT trigger by writing statements to a stream while walking an
 * ADO recordset of field mappings twice. The first pass declares one variable per distinct source
 * field. A LOCAL cursor over the inserted pseudo-table then fetches each new row into those
 * variables. The second pass groups mapping rows by target table and hands each row to a rule
 * handler that extends a column list and a value list; an INSERT is written whenever the target
 * table changes and at the last row. A row with a formula opens a nested cursor that stays open,
 * wrapping every later INSERT, until the last row closes it.
 */
using System;
using System.Collections;
using System.IO;

namespace DTSSYNCDATA
{
	public partial class SqlServer
	{
		/// <summary>
		/// The recordset must be on its first row when called, because the first loop reads from
		/// the current position. It must also support MoveLast and MoveFirst. Rows for one target
		/// table (NAME) must be contiguous for the grouping to produce one INSERT per table.
		/// Statements are written in the exact order the trigger will run them.
		/// </summary>
		public void TriggerBodyInsert(string p_strTabName, ref ADODB.Recordset p_oRs, ref StreamWriter p_oStreamWriter, string p_strSchema)
		{
            //para el caso de que existan dos campos que apunten al mismo campo destino se almacenan los campos
            //que se insertan en una tabla hash y si existen en esta tabla no se guardan
            Hashtable listaCampos = new Hashtable(50);
            while (!p_oRs.EOF)
            {
                if ((object)p_oRs["ELM_INSERTED"] != System.DBNull.Value)
                {
                    // Only the first row for a given source field declares its variable, so that
                    // row's type and length win.
                    if (!listaCampos.ContainsKey(p_oRs["ELM_INSERTED"].ToString()))
                    {
                        //inserta la declaración
                        if ("|datetime|smalldatetime|date|int|bigint|smallint|tinyint|bit|money|smallmoney|real|uniqueidentifier|text|ntext|image|".Contains("|" + p_oRs["ELM_INSERTED_NAT"].ToString().Trim().ToLowerInvariant() + "|"))
                        {//SE TRATA DE UNA FECHA NO SE REVISA
                            // A type that takes no length, such as datetime or int, is declared
                            // exactly as stored.
                            p_oStreamWriter.WriteLine("DECLARE @" + p_strTabName + "_" + p_oRs["ELM_INSERTED"] + " " + p_oRs["ELM_INSERTED_NAT"]);
                        }
                        else if (p_oRs["ELM_INSERTED_NAT"].ToString().Contains("(") && p_oRs["ELM_INSERTED_NAT"].ToString().Contains(")"))
                        {
                            // A type that already carries its size, such as decimal(10,2), is
                            // written unchanged to avoid a second size suffix.
                            p_oStreamWriter.WriteLine("DECLARE @" + p_strTabName + "_" + p_oRs["ELM_INSERTED"] + " " + p_oRs["ELM_INSERTED_NAT"]);
                        }
                        else
                        {//inserta el parámetro de longitud
                            // The length is appended here, e.g. table ORD, field QTY, type
                            // varchar, length 10 gives DECLARE @ORD_QTY varchar(10).
                            p_oStreamWriter.WriteLine("DECLARE @" + p_strTabName + "_" + p_oRs["ELM_INSERTED"] + " " + p_oRs["ELM_INSERTED_NAT"] + "(" + p_oRs["ELM_INSERTED_LNG"] + ")");
                        }

                        // Add would throw on a duplicate key, but the ContainsKey check above
                        // prevents that.
                        listaCampos.Add(p_oRs["ELM_INSERTED"].ToString(), "@" + p_strTabName + "_" + p_oRs["ELM_INSERTED"]);
                    }
                }
                p_oRs.MoveNext();
            }

            p_oStreamWriter.WriteLine("DECLARE @UP_VAR_TRIGGER_TYPE VARCHAR(10)");
            p_oStreamWriter.WriteLine("SET @UP_VAR_TRIGGER_TYPE = 'INSERT'");

            //declara el cursor
            //variable para almacenar los campos
            IDictionaryEnumerator enumerator = null;
            // Hashtable order is unspecified, but both strings are built in this one loop. So the
            // i-th New.column of the SELECT always lines up with the i-th variable of the FETCH
            // INTO.
            enumerator = listaCampos.GetEnumerator();
            string strFechasAnt0 = "", strFechasNew0 = "";
            while (enumerator.MoveNext())
            {
                if (strFechasNew0.Length == 0)
                {
                    strFechasNew0 = "New." + enumerator.Key.ToString();
                }
                else
                {
                    // Entries are prepended, e.g. keys A then B give "New.B,New.A" and
                    // "@T_B,@T_A"; the value string is reversed the same way.
                    strFechasNew0 = "New." + enumerator.Key.ToString() + "," + strFechasNew0;
                }

                if (strFechasAnt0.Length == 0)
                {
                    strFechasAnt0 = enumerator.Value.ToString();
                }
                else
                {
                    strFechasAnt0 = enumerator.Value.ToString() + "," + strFechasAnt0;
                }
            }

            // After the first loop the recordset sits at EOF, where fields cannot be read. Moving
            // to the last row makes that row's WINSERTED supply the cursor filter.
            p_oRs.MoveLast();
            // The filter applies only if it names p_strTabName followed by a dot. Every occurrence
            // of the table name followed by a dot is then replaced with the alias New, so a clause
            // on T.A becomes New.A.
            p_oStreamWriter.WriteLine("DECLARE curTi" + p_strTabName + " CURSOR LOCAL FOR SELECT " + strFechasNew0 + " FROM inserted New" + ((!System.DBNull.Value.Equals(p_oRs["WINSERTED"]) && p_oRs["WINSERTED"].ToString().Contains(p_strTabName + ".")) ? " WHERE " + p_oRs["WINSERTED"].ToString().Replace(p_strTabName + ".", "New.") : ""));
            // Rewinds so the second pass starts at the first mapping row.
            p_oRs.MoveFirst();

            p_oStreamWriter.WriteLine("OPEN curTi" + p_strTabName);
            // Priming fetch; the matching fetch that advances to the next inserted row is written
            // after all INSERTs, just before the loop's END.
            p_oStreamWriter.WriteLine("FETCH curTi" + p_strTabName + " INTO " + strFechasAnt0);


            p_oStreamWriter.WriteLine("WHILE (@@FETCH_STATUS = 0)");
            p_oStreamWriter.WriteLine(" BEGIN");

            string strTablaTmp0 = "", strValoresTmp0 = "", strVBuffer0 = "";
            // intTotal0 drives the last-row test intPos0 == intTotal0 - 1, so the final INSERT is
            // written only if RecordCount equals the number of rows the loop visits.
            int intPos0 = 0, intTotal0 = p_oRs.RecordCount;
            string[] strArrListaCampos = null;
            string strListaCampos = "";
            // True means no nested formula cursor is currently open; false means one was opened
            // and still needs its closing FETCH, END, CLOSE and DEALLOCATE.
            bool cursorCreado = true;
            string nombreCursor = "";


            while (!p_oRs.EOF)
            {
                //obtener el nombre de la tabla en la que se realiza la inserción
                if (strTablaTmp0.Length > 0 && String.Compare(strTablaTmp0, p_oRs["NAME"].ToString()) != 0)
                {
                    // A change of NAME flushes the previous table's columns and values. If rows
                    // for one table were not contiguous, that table would get two separate
                    // INSERTs.
                    p_oStreamWriter.WriteLine("INSERT INTO " + p_strSchema + "." + strTablaTmp0 + "(" + strVBuffer0 + ") VALUES (" + strValoresTmp0 + ")");

                    //reseteo las variables
                    strVBuffer0 = ""; strValoresTmp0 = "";
                }
                // Remembered after the check above so the next row can compare against it.
                strTablaTmp0 = p_oRs["NAME"].ToString();

                // Rows without a formula take this branch. The rule dispatch here covers more
                // rules than the formula branch below.
                if ((object)p_oRs["FORMULITE"] == System.DBNull.Value)
                {
                    // Only the value "1" enables insertion. A row with any other value adds no
                    // column but still reaches the last-row check.
                    if (String.Compare(p_oRs["ELM_TO_INSERT_CANINSERT"].ToString(), "1") == 0)
                    {
                        //está puesto el check para inserción
                        if (String.Compare(p_oRs["ELMRULES"].ToString(), "NO") == 0)
                        {//sin regla
                            RuleNo(ref strVBuffer0, ref strValoresTmp0, ref p_oRs, ref listaCampos);
                        }//fin si es regla NO
                        else if (p_oRs["ELMRULES"].ToString().StartsWith("@"))
                        {
                            // For a rule starting with "@", the rule text itself becomes the
                            // value. For example, column QTY with rule @ORD_QTY adds QTY to the
                            // column list and @ORD_QTY to the values.
                            if (string.IsNullOrEmpty(strVBuffer0))
                            {
                                strVBuffer0 = p_oRs["ELM_TO_INSERT"].ToString();
                            }
                            else
                            {
                                // Column and value are prepended together so their positions in
                                // the two lists stay paired.
                                strVBuffer0 = p_oRs["ELM_TO_INSERT"].ToString() + "," + strVBuffer0;
                            }

                            if (string.IsNullOrEmpty(strValoresTmp0))
                            {
                                strValoresTmp0 = p_oRs["ELMRULES"].ToString();
                            }
                            else
                            {
                                strValoresTmp0 = p_oRs["ELMRULES"].ToString() + "," + strValoresTmp0;
                            }
                        }
                        else if (p_oRs["ELMRULES"].ToString().StartsWith("SPLIT("))
                        {
                            RuleSplit(ref strVBuffer0, ref strValoresTmp0, ref p_oRs, ref listaCampos);
                        }
                        else if (String.Compare(p_oRs["ELMRULES"].ToString(), "RESTRICT") == 0)
                        {
                            // RuleRestrict is the only handler given the writer as well, so it can
                            // write statements of its own at this point.
                            RuleRestrict(ref strVBuffer0, ref strValoresTmp0, ref p_oRs, ref listaCampos, ref p_oStreamWriter);
                        }
                        else if (p_oRs["ELMRULES"].ToString().StartsWith("SELECT"))
                        {
                            RuleSelect(ref strVBuffer0, ref strValoresTmp0, ref p_oRs);
                        }
                        else if (p_oRs["ELMRULES"].ToString().StartsWith("VALUESTR("))
                        {
                            RuleValueStr(ref strVBuffer0, ref strValoresTmp0, ref p_oRs);
                        }
                        else if (p_oRs["ELMRULES"].ToString().StartsWith("VALUENUM("))
                        {
                            RuleValueNum(ref strVBuffer0, ref strValoresTmp0, ref p_oRs);
                        }
                        else if (p_oRs["ELMRULES"].ToString().StartsWith("CASE"))
                        {
                            RuleCase(ref strVBuffer0, ref strValoresTmp0, ref p_oRs);
                        }
                        else if (p_oRs["ELMRULES"].ToString().StartsWith("CONCAT"))
                        {
                            RuleConcat(ref strVBuffer0, ref strValoresTmp0, ref p_oRs);
                        }
                        else if (p_oRs["ELMRULES"].ToString().StartsWith("LEFT"))
                        {
                            RuleLeft(ref strVBuffer0, ref strValoresTmp0, ref p_oRs);
                        }
                        else if (String.Compare(p_oRs["ELMRULES"].ToString(), "TRUNC") == 0)
                        {
                            RuleTrunc(ref strVBuffer0, ref strValoresTmp0, ref p_oRs, ref listaCampos);
                        }
                    }
                    // The last row flushes whatever has accumulated for the current table, since
                    // no later NAME change will do it.
                    if (intPos0 == intTotal0 - 1)
                    {//inserta el registro
                        p_oStreamWriter.WriteLine("INSERT INTO " + p_strSchema + "." + strTablaTmp0 + "(" + strVBuffer0 + ") VALUES (" + strValoresTmp0 + ")");

                        //reseteo las variables
                        strVBuffer0 = ""; strValoresTmp0 = "";
                        // A formula cursor opened by an earlier row wraps this INSERT. Closing it
                        // here makes that INSERT run once per row the formula cursor fetches.
                        if (cursorCreado == false)
                        {
                            p_oStreamWriter.WriteLine("FETCH curTi" + nombreCursor + " INTO " + strListaCampos);
                            p_oStreamWriter.WriteLine("END");
                            p_oStreamWriter.WriteLine("CLOSE curTi" + nombreCursor);
                            p_oStreamWriter.WriteLine("DEALLOCATE curTi" + nombreCursor);
                            cursorCreado = true;
                            strListaCampos = "";
                        }
                        
                    }
                }
                else
                {
                    // The nested cursor is opened only once; later formula rows reuse it until the
                    // last row closes it.
                    if (cursorCreado == true)
                    {
                        cursorCreado = false;
                        // The text before the first ";" holds the field declarations. Each entry
                        // must contain a space, since its name is taken up to the first space. An
                        // entry "T.A int" yields DECLARE @T_A int and adds @T_A to the fetch list.
                        strArrListaCampos = SplitFormulaFields((string)p_oRs["FORMULITE"].ToString().Substring(0, p_oRs["FORMULITE"].ToString().IndexOf(";")));

                        Random random = new Random();
                        // Random.Next throws on a negative upper bound, so the hash code is masked
                        // to a non-negative value. The cursor is named curTi followed by the drawn
                        // number.
                        nombreCursor = random.Next(random.GetHashCode() & int.MaxValue).ToString();

                        for (int i = 0; i < strArrListaCampos.Length; i++)
                        {
                            p_oStreamWriter.WriteLine("DECLARE @" + strArrListaCampos[i].Replace(".", "_"));
                            if (string.IsNullOrEmpty(strListaCampos))
                            {
                                strListaCampos = "@" + strArrListaCampos[i].Substring(0, strArrListaCampos[i].IndexOf(" ")).Replace(".", "_");
                            }
                            else
                            {
                                strListaCampos = strListaCampos + ",@" + strArrListaCampos[i].Substring(0, strArrListaCampos[i].IndexOf(" ")).Replace(".", "_");
                            }
                        }

                        // Everything after the first ";" becomes the cursor's query; its columns
                        // must match the fetch list in count and order.
                        p_oStreamWriter.WriteLine("DECLARE curTi" + nombreCursor + " CURSOR LOCAL FOR " + p_oRs["FORMULITE"].ToString().Substring(p_oRs["FORMULITE"].ToString().IndexOf(";") + 1));
                        p_oStreamWriter.WriteLine("OPEN curTi" + nombreCursor);
                        p_oStreamWriter.WriteLine("FETCH curTi" + nombreCursor + " INTO " + strListaCampos);
                        p_oStreamWriter.WriteLine("while (@@FETCH_STATUS = 0)");
                        p_oStreamWriter.WriteLine("BEGIN");
                    }
                    // This dispatch lists fewer rules than the one above. A row whose rule is not
                    // listed here, such as SPLIT or RESTRICT, adds nothing.
                    if (String.Compare(p_oRs["ELM_TO_INSERT_CANINSERT"].ToString(), "1") == 0)
                    {
                    //está puesto el check para inserción
                        if (String.Compare(p_oRs["ELMRULES"].ToString(), "NO") == 0)
                        {
                            RuleNo(ref strVBuffer0, ref strValoresTmp0, ref p_oRs, ref listaCampos);
                        }
                        else if (p_oRs["ELMRULES"].ToString().StartsWith("@"))
                        {
                            if (string.IsNullOrEmpty(strVBuffer0))
                            {
                                strVBuffer0 = p_oRs["ELM_TO_INSERT"].ToString();
                            }
                            else
                            {
                                strVBuffer0 = p_oRs["ELM_TO_INSERT"].ToString() + "," + strVBuffer0;
                            }

                            if (string.IsNullOrEmpty(strValoresTmp0))
                            {
                                strValoresTmp0 = p_oRs["ELMRULES"].ToString();
                            }
                            else
                            {
                                strValoresTmp0 = p_oRs["ELMRULES"].ToString() + "," + strValoresTmp0;
                            }
                        }
                        else if (p_oRs["ELMRULES"].ToString().StartsWith("CASE"))
                        {//regla case
                            RuleCase(ref strVBuffer0, ref strValoresTmp0, ref p_oRs);
                        }
                        else if (p_oRs["ELMRULES"].ToString().StartsWith("CONCAT"))
                        {//regla CONCAT
                            RuleConcat(ref strVBuffer0, ref strValoresTmp0, ref p_oRs);
                        }
                        else if (p_oRs["ELMRULES"].ToString().StartsWith("LEFT"))
                        {//regla LEFT
                            RuleLeft(ref strVBuffer0, ref strValoresTmp0, ref p_oRs);
                        }
                        else if (p_oRs["ELMRULES"].ToString().StartsWith("SELECT"))
                        {
                            RuleSelect(ref strVBuffer0, ref strValoresTmp0, ref p_oRs);
                        }
                        else if (p_oRs["ELMRULES"].ToString().StartsWith("VALUESTR("))
                        {
                            RuleValueStr(ref strVBuffer0, ref strValoresTmp0, ref p_oRs);
                        }
                        else if (p_oRs["ELMRULES"].ToString().StartsWith("VALUENUM("))
                        {
                            RuleValueNum(ref strVBuffer0, ref strValoresTmp0, ref p_oRs);
                        }
                        else if (String.Compare(p_oRs["ELMRULES"].ToString(), "TRUNC") == 0)
                        {
                            RuleTrunc(ref strVBuffer0, ref strValoresTmp0, ref p_oRs, ref listaCampos);
                        }
                        
                    }

                    // In this branch a nested cursor is always open, so it is closed without
                    // testing cursorCreado.
                    if (intPos0 == intTotal0 - 1)
                    {//inserta el registro
                        //no se deberá insertar registros sin la regla "FORMULITE" y si se inserta que sea el último
                        p_oStreamWriter.WriteLine("INSERT INTO " + p_strSchema + "." + strTablaTmp0 + "(" + strVBuffer0 + ") VALUES (" + strValoresTmp0 + ")");
                        //reseteo las variables
                        strVBuffer0 = ""; strValoresTmp0 = "";

                        //cerramos el cursor anterior
                        p_oStreamWriter.WriteLine("FETCH curTi" + nombreCursor + " INTO " + strListaCampos);
                        // Ends the nested loop after its own FETCH so that loop advances; CLOSE
                        // and DEALLOCATE then free the cursor name.
                        p_oStreamWriter.WriteLine("END");
                        p_oStreamWriter.WriteLine("CLOSE curTi" + nombreCursor);
                        p_oStreamWriter.WriteLine("DEALLOCATE curTi" + nombreCursor);
                        cursorCreado = true;
                        strListaCampos = "";

                    }

                }
                // Every row advances the counter, including rows that add nothing, so the count
                // stays aligned with RecordCount.
                intPos0++;
                p_oRs.MoveNext();
            }
            // Advances the outer cursor over inserted and then closes the loop opened before the
            // second pass.
            p_oStreamWriter.WriteLine("FETCH curTi" + p_strTabName + " INTO " + strFechasAnt0);
            p_oStreamWriter.WriteLine(" END");
            // CLOSE and DEALLOCATE release the LOCAL cursor.
            p_oStreamWriter.WriteLine("CLOSE curTi" + p_strTabName);
            p_oStreamWriter.WriteLine("DEALLOCATE curTi" + p_strTabName);
        }
	}
}

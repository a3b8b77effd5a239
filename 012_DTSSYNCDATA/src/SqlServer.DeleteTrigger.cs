/*
 * Writes the T-SQL body of a delete trigger to the stream from a recordset of mapping rows. A
 * first pass declares one variable per distinct source column (ELM_INSERTED) of key rows. Those
 * variables feed a cursor over the deleted rows. A second pass turns consecutive rows sharing a
 * NAME into one DELETE per target table, joining its key conditions with AND. The statements are
 * written inside the cursor loop so they run once for each deleted row.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.IO;
using System.Runtime.InteropServices;
using System.Data.SqlClient;
using ADODB;
using System.Net.Mail;
using System.Timers;
using System.Collections;
using Microsoft.Win32;

namespace DTSSYNCDATA
{
    public partial class SqlServer
    {
        /// <summary>
        /// The recordset is read twice, so it must support MoveFirst. The rows must be grouped by
        /// NAME, because a DELETE is emitted each time NAME changes between neighbouring rows.
        /// </summary>
        public void TriggerBodyDelete(string p_strTabName, ref Recordset p_oRs, ref StreamWriter p_oStreamWriter, string p_strSchema)
        {            
            // Maps each source column name to its T-SQL variable name, e.g. column ID of table T
            // maps to @T_ID.
            Hashtable p_oCOLUMNS = new Hashtable(50);
            IDictionaryEnumerator myDictionaryEnumerator;
            
            string v_strBUFFID = "";
            string v_strORDER_COLUMN = "";
            int v_iCOUNT;
            int v_iCONT;
            string v_strRuleAtual;
            string v_strRuleAntiga;
            string v_strAUXSQL;

            // Only rows flagged as key (ELM_TO_INSERT_PK = "1") that name a source column produce
            // a DECLARE.
            while (!p_oRs.EOF)
            {
                if (string.Compare(p_oRs["ELM_TO_INSERT_PK"].ToString(), "1") == 0 && (object)p_oRs["ELM_INSERTED"] != System.DBNull.Value)
                {
                    // A column used by several rules is declared once; later duplicates are
                    // skipped.
                    if (p_oCOLUMNS.ContainsKey(p_oRs["ELM_INSERTED"].ToString()) == false)
                    {
                        // Types that take no length, such as datetime or int, or ones already
                        // carrying a length in parentheses are written as given; any other type
                        // gets its length appended, e.g. varchar with 20 becomes varchar(20).
                        if ("|datetime|smalldatetime|date|int|bigint|smallint|tinyint|bit|money|smallmoney|real|uniqueidentifier|text|ntext|image|".Contains("|" + p_oRs["ELM_INSERTED_NAT"].ToString().Trim().ToLowerInvariant() + "|"))
                            p_oStreamWriter.WriteLine("DECLARE @" + p_strTabName + "_" + p_oRs["ELM_INSERTED"] + " " + p_oRs["ELM_INSERTED_NAT"]);
                        else if (p_oRs["ELM_INSERTED_NAT"].ToString().Contains("(") && p_oRs["ELM_INSERTED_NAT"].ToString().Contains(")"))
                            p_oStreamWriter.WriteLine("DECLARE @" + p_strTabName + "_" + p_oRs["ELM_INSERTED"] + " " + p_oRs["ELM_INSERTED_NAT"]);
                        else
                            p_oStreamWriter.WriteLine("DECLARE @" + p_strTabName + "_" + p_oRs["ELM_INSERTED"] + " " + p_oRs["ELM_INSERTED_NAT"] + "(" + p_oRs["ELM_INSERTED_LNG"] + ")");

                        // Stored so the WHERE clauses below reference the same variable name that
                        // was declared.
                        p_oCOLUMNS.Add(p_oRs["ELM_INSERTED"].ToString(), "@" + p_strTabName + "_" + p_oRs["ELM_INSERTED"]);
                    }
                }


                p_oRs.MoveNext();
            }

            p_oStreamWriter.WriteLine("DECLARE @UP_VAR_TRIGGER_TYPE VARCHAR(10)");
            p_oStreamWriter.WriteLine("SET @UP_VAR_TRIGGER_TYPE = 'DELETE'");

            myDictionaryEnumerator = null;
            v_strBUFFID = "";
            v_strORDER_COLUMN = "";

            myDictionaryEnumerator = p_oCOLUMNS.GetEnumerator();

            // The column list and the variable list are built in the same enumeration and both
            // prepend, so their orders always match. Keys A then B give "Old.B,Old.A" and
            // "@T_B,@T_A", which keeps FETCH INTO aligned with the SELECT.
            while (myDictionaryEnumerator.MoveNext())
            {
                if (string.IsNullOrEmpty (v_strORDER_COLUMN))
                    v_strORDER_COLUMN = "Old." + myDictionaryEnumerator.Key.ToString();
                else
                    v_strORDER_COLUMN = "Old." + myDictionaryEnumerator.Key.ToString() + "," + v_strORDER_COLUMN;

                if (string.IsNullOrEmpty(v_strBUFFID))
                    v_strBUFFID = myDictionaryEnumerator.Value.ToString();
                else
                    v_strBUFFID = myDictionaryEnumerator.Value.ToString() + "," + v_strBUFFID;
            }

            p_oStreamWriter.WriteLine("DECLARE curTi" + p_strTabName + " CURSOR LOCAL FOR SELECT " + v_strORDER_COLUMN + " FROM deleted Old");
            p_oStreamWriter.WriteLine("OPEN curTi" + p_strTabName);
            p_oStreamWriter.WriteLine("FETCH curTi" + p_strTabName + " INTO " + v_strBUFFID);
            p_oStreamWriter.WriteLine("WHILE (@@FETCH_STATUS = 0)");
            p_oStreamWriter.WriteLine(" BEGIN");
            // The first pass left the recordset at EOF.
            p_oRs.MoveFirst();
            v_iCOUNT = p_oRs.RecordCount;
            v_iCONT = 0;
            v_strRuleAtual = "";
            v_strRuleAntiga = "";
            v_strAUXSQL = "";

            while (!p_oRs.EOF)
            {
                // NAME changed, so the conditions gathered for the previous table become a
                // complete DELETE, and the condition buffer is reset.
                if (string.IsNullOrEmpty(v_strRuleAtual) == false && string.Compare(v_strRuleAtual, p_oRs["NAME"].ToString()) != 0)
                {
                    // Each statement is prepended, so the DELETEs come out in the reverse order of
                    // the recordset's tables.
                    v_strAUXSQL = " DELETE FROM " + p_strSchema + "." + v_strRuleAtual + " WHERE " + v_strRuleAntiga + System.Environment.NewLine + v_strAUXSQL;
                    v_strRuleAntiga = "";
                }


                v_strRuleAtual = p_oRs["NAME"].ToString();
                if (string.Compare(p_oRs["ELM_TO_INSERT_PK"].ToString(), "1") == 0)
                {
                    // Rows without a source column take a constant from their rule text through
                    // the helper, which appends to the condition buffer.
                    if ((object)p_oRs["ELM_INSERTED"] == System.DBNull.Value)
                    {
                        if (p_oRs["ELMRULES"].ToString().StartsWith ("VALUESTR("))
                            RuleValueStr(ref v_strRuleAntiga, ref p_oRs);
                        else
                            if (p_oRs["ELMRULES"].ToString().StartsWith("VALUENUM("))
                                RuleValueNum(ref v_strRuleAntiga, ref p_oRs);                        
                    }
                    else if (p_oRs["ELMRULES"].ToString().StartsWith("SELECT") && p_oRs["ELM_INSERTED_LNG"].ToString() != p_oRs["ELM_TO_INSERT_LNG"].ToString())
                    {
                        // A SELECT rule is used only when the source and target lengths differ.
                        // Otherwise the row falls through to a plain equality.
                        RuleSelect(ref v_strRuleAntiga, ref p_oRs);
                    }
                    else
                    {
                        // Builds conditions such as "COD = @T_COD AND NUM = @T_NUM", with newer
                        // conditions placed first.
                        if (string.IsNullOrEmpty(v_strRuleAntiga))
                            v_strRuleAntiga = p_oRs["ELM_TO_INSERT"].ToString() + " = " + p_oCOLUMNS[p_oRs["ELM_INSERTED"].ToString()].ToString();
                        else
                            v_strRuleAntiga = p_oRs["ELM_TO_INSERT"].ToString() + " = " + p_oCOLUMNS[p_oRs["ELM_INSERTED"].ToString()].ToString() + " AND " + v_strRuleAntiga;
                    }
                }

                // The last row has no following row to signal a NAME change, so its table's DELETE
                // is emitted here. With 3 rows, this fires when v_iCONT is 2.
                if (v_iCONT == v_iCOUNT - 1)
                {
                    v_strAUXSQL = " DELETE FROM " + p_strSchema + "." + v_strRuleAtual + " WHERE " + v_strRuleAntiga + System.Environment.NewLine + v_strAUXSQL;
                    v_strRuleAntiga = "";
                }
                v_iCONT++;
                p_oRs.MoveNext();
            }

            // Written once, between FETCH and the closing FETCH, so the whole set of DELETEs
            // repeats for every deleted row. An empty recordset writes an empty line.
            p_oStreamWriter.WriteLine(v_strAUXSQL);
            p_oStreamWriter.WriteLine("FETCH curTi" + p_strTabName + " INTO " + v_strBUFFID);
            p_oStreamWriter.WriteLine(" END");
            p_oStreamWriter.WriteLine("CLOSE curTi" + p_strTabName);
            p_oStreamWriter.WriteLine("DEALLOCATE curTi" + p_strTabName);
        }
    }
}

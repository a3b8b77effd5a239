/*
 * Writes a T-SQL guard that raises an error when a mapped variable is longer than its target
 * column allows, then adds that column's assignment to the caller's comma-separated update list.
 */
using System;
using System.Collections;
using System.IO;

namespace DTSSYNCDATA
{
    public partial class SqlServer
    {
        private void RuleRestrict(ref string p_strSqlUpdate, ref ADODB.Recordset p_oRs, ref System.Collections.Hashtable p_hashVar, ref System.IO.StreamWriter p_oStreamWriter)
        {
            // Rows with an empty ELM_INSERTED write nothing and leave the update list unchanged.
            if (!String.IsNullOrEmpty(p_oRs["ELM_INSERTED"].ToString()))
            {
                // The hashtable turns the element name into the SQL variable whose LEN is tested
                // against ELM_TO_INSERT_LNG.
                p_oStreamWriter.WriteLine("IF LEN(" + p_hashVar[p_oRs["ELM_INSERTED"].ToString()].ToString() + ") > " + p_oRs["ELM_TO_INSERT_LNG"].ToString());
                p_oStreamWriter.WriteLine("BEGIN");
                p_oStreamWriter.WriteLine(" RAISERROR('" + p_oRs["ELM_INSERTED"].ToString() + " DATA IS TO LONG',16,1)");
                p_oStreamWriter.WriteLine("END");
                // New assignments go in front, so adding "A=@a" then "B=@b" yields "B=@b,A=@a".
                if (String.IsNullOrEmpty(p_strSqlUpdate))
                    p_strSqlUpdate = p_oRs["ELM_TO_INSERT"].ToString() + "=" + p_hashVar[p_oRs["ELM_INSERTED"].ToString()].ToString();
                else
                    p_strSqlUpdate = String.Format("{0},{1}", p_oRs["ELM_TO_INSERT"].ToString() + "=" + p_hashVar[p_oRs["ELM_INSERTED"].ToString()].ToString(), p_strSqlUpdate);
            }
        }
    }
}

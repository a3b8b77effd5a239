/*
 * Writes a T-SQL length guard for one mapped column, then prepends that column and its variable to
 * the comma-separated insert field and value lists passed by reference.
 */
using System.Collections;
using ADODB;
using System.IO;

namespace DTSSYNCDATA
{
    public partial class SqlServer
    {
        private void RuleRestrict(ref string p_strInsertField, ref string p_strInsertValue, ref ADODB.Recordset p_oRs, ref Hashtable p_hashVar, ref StreamWriter p_oStreamWriter)
        {
            // Rows with an empty ELM_INSERTED leave both lists and the stream unchanged.
            if (string.IsNullOrEmpty(p_oRs["ELM_INSERTED"].ToString()) == false)
            {
				// A key missing from p_hashVar yields null, so ToString throws; with length 50 the
				// line reads "IF LEN(<var>) > 50".
				p_oStreamWriter.WriteLine("IF LEN(" + p_hashVar[ p_oRs["ELM_INSERTED"].ToString()].ToString() + ") > " + p_oRs["ELM_TO_INSERT_LNG"].ToString() );
                p_oStreamWriter.WriteLine("BEGIN");
                p_oStreamWriter.WriteLine(" RAISERROR('"+p_oRs["ELM_INSERTED"].ToString() +" DATA IS TO LONG',16,1)");
                p_oStreamWriter.WriteLine("END");

                if (string.IsNullOrEmpty(p_strInsertField))
                {
                    p_strInsertField = p_oRs["ELM_TO_INSERT"].ToString();
                }
                else
                {
                    // Prepending both lists in step keeps fields and values aligned, in reverse
                    // call order.
                    p_strInsertField  = p_oRs["ELM_TO_INSERT"].ToString() + "," + p_strInsertField;
                }
                if (string.IsNullOrEmpty(p_strInsertValue))
                {
                    p_strInsertValue = p_hashVar[p_oRs["ELM_INSERTED"].ToString()].ToString();
                }
                else
                {
                    p_strInsertValue = p_hashVar[p_oRs["ELM_INSERTED"].ToString()].ToString() + "," + p_strInsertValue;
                }
            }
        }
    }
}

/*
 * Writes the closing T-SQL of a generated migration procedure and builds matching insert column
 * and value lists from recordset rows. ProcFooter closes the TRY/CATCH, then grants execute on
 * UP_<alias>_MIGR and runs it, with a GO after each step. RuleNo adds a column and its value only
 * when the row's ELM_INSERTED is non-empty.
 */
namespace DTSSYNCDATA
{
    using ADODB;
    using System.Runtime.CompilerServices;
    using System.Collections;
    using System.IO;

    public partial class SqlServer
    {
        public void ProcFooter(ref StreamWriter p_oStreamWriter, string p_strTabAlias, string p_strSysGrantUser)
        {
            // CONTEXT_INFO is reset on both the success and the error path.
            p_oStreamWriter.WriteLine(" SET CONTEXT_INFO 0x00000000");
            p_oStreamWriter.WriteLine("END TRY");
            p_oStreamWriter.WriteLine("BEGIN CATCH");
            p_oStreamWriter.WriteLine(" SET CONTEXT_INFO 0x00000000");
            p_oStreamWriter.WriteLine("	SET @varError = ERROR_MESSAGE()");
            // Severity 16 with the caught message passes the failure back to the caller.
            p_oStreamWriter.WriteLine("	RAISERROR(@varError,16,1)");
            p_oStreamWriter.WriteLine("END CATCH");
            p_oStreamWriter.WriteLine("GO");
            // For example, alias CUST and user APP give GRANT EXECUTE ON OBJECT::dbo.UP_CUST_MIGR
            // TO APP.
            p_oStreamWriter.WriteLine("GRANT EXECUTE ON OBJECT::dbo.UP_" + p_strTabAlias + "_MIGR TO " + p_strSysGrantUser);
            p_oStreamWriter.WriteLine("GO");
            p_oStreamWriter.WriteLine("EXECUTE UP_" + p_strTabAlias + "_MIGR");
            p_oStreamWriter.WriteLine("GO");
        }

        private void RuleNo(ref string p_strInsertField, ref string p_strInsertValue, ref Recordset p_oRs, ref Hashtable p_hashVar)
        {
            if (!string.IsNullOrEmpty(p_oRs.Fields["ELM_INSERTED"].Value.ToString()))
            {
                if (string.IsNullOrEmpty(p_strInsertField))
                {
                    p_strInsertField = p_oRs.Fields["ELM_TO_INSERT"].Value.ToString();
                }
                else
                {
                    // Prepending: rows A then B give "B,A", matching the value list.
                    p_strInsertField = p_oRs.Fields["ELM_TO_INSERT"].Value.ToString() + "," + p_strInsertField;
                }
                if (string.IsNullOrEmpty(p_strInsertValue))
                {
                    // The ELM_INSERTED text must be a key in p_hashVar.
                    p_strInsertValue = p_hashVar[p_oRs.Fields["ELM_INSERTED"].Value.ToString()].ToString();
                }
                else
                {
                    p_strInsertValue = p_hashVar[p_oRs.Fields["ELM_INSERTED"].Value.ToString()].ToString() + "," + p_strInsertValue;
                }
            }
        }
    }
}

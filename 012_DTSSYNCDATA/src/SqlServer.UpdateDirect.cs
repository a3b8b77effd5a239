/*
 * Adds one column assignment, built from the current recordset row and a variable table, to the
 * front of a comma-separated SQL update string.
 */
using System.Collections;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace DTSSYNCDATA
{
    public partial class SqlServer
    {
        private void RuleNo(ref string p_strSqlUpdate, ref ADODB.Recordset p_oRs, ref Hashtable p_hashVar)
        {
            // Rows with an empty ELM_INSERTED leave the string unchanged; otherwise that value
            // must be a key in p_hashVar.
            if (!string.IsNullOrEmpty(p_oRs["ELM_INSERTED"].ToString()))
            {
                // Each new assignment is put in front, so rows A then B give "B=..,A=..".
                if (string.IsNullOrEmpty(p_strSqlUpdate))
                    p_strSqlUpdate = p_oRs["ELM_TO_INSERT"].ToString() + "=" + p_hashVar[p_oRs["ELM_INSERTED"].ToString()].ToString();
                else
                    p_strSqlUpdate = p_oRs["ELM_TO_INSERT"].ToString() + "=" + p_hashVar[p_oRs["ELM_INSERTED"].ToString()].ToString() + "," + p_strSqlUpdate;
            }
        }
    }
}

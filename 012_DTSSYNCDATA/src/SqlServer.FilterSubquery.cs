/*
 * Prepends to a WHERE clause a condition from the current recordset row: the ELM_TO_INSERT value
 * equals the parenthesized ELMRULES expression.
 */
using ADODB;

namespace DTSSYNCDATA
{
    public partial class SqlServer
    {

        private void RuleSelect(ref string p_strWhere, ref Recordset p_oRs)
        {
            if (string.IsNullOrEmpty(p_strWhere))
            {
                p_strWhere = p_oRs["ELM_TO_INSERT"].ToString() + "=" + "(" + p_oRs["ELMRULES"].ToString() + ")";
            }
            else
            {
                // Existing conditions follow the new one, so repeated calls put the latest row's
                // condition first.
                p_strWhere = p_oRs["ELM_TO_INSERT"].ToString() + "=" + "(" + p_oRs["ELMRULES"].ToString() + ") AND " + p_strWhere;
            }
        }

    }
}

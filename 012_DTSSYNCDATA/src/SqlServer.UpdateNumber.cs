/*
 * Builds a SQL update assignment list from a recordset row by taking the argument inside
 * VALUENUM(...) in ELMRULES and prepending "column=value" to the accumulated string.
 */
using System;
using ADODB;
using System.Text.RegularExpressions;
using System.Net.NetworkInformation;



namespace DTSSYNCDATA
{
    public partial class SqlServer
    {   
        private void RuleValueNumU(ref string p_strSqlUpdate, ref ADODB.Recordset p_oRs)
        {
            // The greedy capture runs to the last closing parenthesis, so "VALUENUM(f(2))" yields
            // "f(2)".
            var rgx = new System.Text.RegularExpressions.Regex(@"VALUENUM\((.*)\)",RegexOptions.IgnoreCase);
            var m = rgx.Match(p_oRs["ELMRULES"].ToString());
            // New pairs go before earlier ones, separated by a comma.
            if (String.IsNullOrEmpty(p_strSqlUpdate))
                p_strSqlUpdate = p_oRs["ELM_TO_INSERT"].ToString() + "=" + m.Groups[1].Value.ToString();
            else
                p_strSqlUpdate = p_oRs["ELM_TO_INSERT"].ToString() + "=" + m.Groups[1].Value.ToString() + "," + p_strSqlUpdate;
        }
    }
}

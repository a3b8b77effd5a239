/*
 * Prepends to a SQL where clause an equality test of the record's ELM_TO_INSERT column against the
 * text inside VALUESTR(...) in ELMRULES.
 */
using System;
using System.Data.SqlClient;
using ADODB;

namespace DTSSYNCDATA
{
    public partial class SqlServer
    {
        private void RuleValueStr(ref string p_strWhere, ref Recordset p_oRs)
        {
            // The greedy capture runs to the last closing parenthesis, so "VALUESTR(a(b))" yields
            // "a(b)".
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"VALUESTR\((.*)\)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // With no match the group value is empty, producing a comparison with ''.
            System.Text.RegularExpressions.Match m = reg.Match(p_oRs["ELMRULES"].ToString());
            // Quotes are doubled, and the new test leads with AND when a clause exists.
            if (string.IsNullOrEmpty(p_strWhere))
                p_strWhere = p_oRs["ELM_TO_INSERT"].ToString() + " = '" + m.Groups[1].Value.ToString().Replace("'", "''") + "'";
            else
                p_strWhere = p_oRs["ELM_TO_INSERT"].ToString() + " = '" + m.Groups[1].Value.ToString().Replace("'", "''") + "' AND " + p_strWhere;
        }
    }
}

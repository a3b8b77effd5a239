/*
 * Builds an equality condition from a row's VALUENUM(...) rule and puts it in front of the
 * caller's WHERE text.
 */
using System;
using ADODB;
using System.Data.OleDb;
using System.Text.RegularExpressions;

namespace DTSSYNCDATA
{
    public partial class SqlServer
    {
        private void RuleValueNum( ref string p_strWhere, ref ADODB.Recordset p_oRs)
            {
                // The greedy capture runs to the last closing parenthesis.
                Regex regex = new Regex(@"VALUENUM\((.*)\)", RegexOptions.IgnoreCase);
                var match = regex.Match(p_oRs["ELMRULES"].ToString());

                // For example, ELM_TO_INSERT QTY with rule VALUENUM(42) and an existing A = 1
                // gives QTY = 42 AND A = 1.
                if (String.IsNullOrEmpty(p_strWhere))
                    p_strWhere = p_oRs["ELM_TO_INSERT"].ToString() + " = " + match.Groups[1].Value.ToString();
                else
                    p_strWhere = p_oRs["ELM_TO_INSERT"].ToString() + " = " + match.Groups[1].Value.ToString() + " AND " + p_strWhere;
            }
    }
}

/*
 * Builds the column list and value list of an INSERT from rule records, prepending each record's
 * target column and value so both comma-separated lists stay in matching order.
 */
using System;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using ADODB;

namespace DTSSYNCDATA
{
    public partial class SqlServer
    {
        /// <summary>
        /// Uses the rule text as a parenthesized SQL expression; e.g. field "B", value "2", column
        /// "A", rule "x" gives "A,B" and "(x),2".
        /// </summary>
        private void RuleSelect(ref string p_strInsertField, ref string p_strInsertValue, ref ADODB.Recordset p_oRs)
        {
            if (string.IsNullOrEmpty(p_strInsertField))
                p_strInsertField = p_oRs["ELM_TO_INSERT"].ToString();
            else
                p_strInsertField = p_oRs["ELM_TO_INSERT"].ToString() + "," + p_strInsertField;

            if (string.IsNullOrEmpty(p_strInsertValue))
                p_strInsertValue = "(" + p_oRs["ELMRULES"].ToString() + ")";
            else
                p_strInsertValue = "(" + p_oRs["ELMRULES"].ToString() + "),"
                    + p_strInsertValue;
        }

        private void RuleValueStr(ref string p_strInsertField, ref string p_strInsertValue, ref ADODB.Recordset p_oRs)
        {
            // The match is greedy, so "VALUESTR(a)b)" captures "a)b"; with no match the group is
            // empty and the value becomes ''.
            Regex oRegex = new Regex(@"VALUESTR\((.*)\)", RegexOptions.IgnoreCase);
            Match oMatch = oRegex.Match(p_oRs["ELMRULES"].ToString());

            if (string.IsNullOrEmpty(p_strInsertField))
                p_strInsertField = p_oRs["ELM_TO_INSERT"].ToString();
            else
                p_strInsertField = p_oRs["ELM_TO_INSERT"].ToString() + "," + p_strInsertField;

            // Doubling single quotes keeps the captured text inside one SQL string literal.
            if (string.IsNullOrEmpty(p_strInsertValue))
                p_strInsertValue = "'" + oMatch.Groups[1].Value.ToString().Replace("'", "''") + "'";
            else
                p_strInsertValue = "'" + oMatch.Groups[1].Value.ToString().Replace("'", "''") + "'," + p_strInsertValue;
        }
    }
}

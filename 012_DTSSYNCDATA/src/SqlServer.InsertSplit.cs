/*
 * Builds one column of a SQL INSERT from a split rule, putting the column name and a SUBSTRING
 * expression at the front of the comma-separated field and value lists.
 */
using System.Security.Cryptography;

using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Collections;
using ADODB;

namespace DTSSYNCDATA
{
    public partial class SqlServer
    {
        /// <summary>
        /// Does nothing when the row's ELM_INSERTED is empty; otherwise its value is the key into
        /// p_hashVar for the source expression.
        /// </summary>
        private void RuleSplit(ref string p_strInsertField, ref string p_strInsertValue, ref ADODB.Recordset p_oRs, ref Hashtable p_hashVar)
        {
            if (!string.IsNullOrEmpty(p_oRs["ELM_INSERTED"].ToString()))
            {
                // Reads the two numbers in SPLIT(n,m) in any letter case, e.g. "split(3,5)" gives
                // 3 and 5.
                Regex SplitExpr = new Regex(@"SPLIT\((\d+),(\d+)\)", RegexOptions.IgnoreCase);
                Match SplitMatch = SplitExpr.Match(p_oRs["ELMRULES"].ToString());
                if (string.IsNullOrEmpty(p_strInsertField))
                    p_strInsertField = p_oRs["ELM_TO_INSERT"].ToString();
                else
                    p_strInsertField = p_oRs["ELM_TO_INSERT"].ToString() + "," + p_strInsertField;
                // The value is prepended like the field, so both lists stay in the same column
                // order; e.g. source X with SPLIT(3,5) gives "SUBSTRING(X,3,5)".
                if (string.IsNullOrEmpty(p_strInsertValue))
                    p_strInsertValue = "SUBSTRING(" + p_hashVar[p_oRs["ELM_INSERTED"].ToString()].ToString() + "," + SplitMatch.Groups[1].Value.ToString() + "," + SplitMatch.Groups[2].Value.ToString() + ")";
                else
                    p_strInsertValue = "SUBSTRING(" + p_hashVar[p_oRs["ELM_INSERTED"].ToString()].ToString() + "," + SplitMatch.Groups[1].Value.ToString() + "," + SplitMatch.Groups[2].Value.ToString() + ")" + "," + p_strInsertValue;
            }
        }

    }
}

/*
 * Prepends the current recordset row's target column name and the literal from its VALUENUM(...)
 * rule to the comma-separated insert field and value lists.
 */
using System.Text.RegularExpressions;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace DTSSYNCDATA
{
    public partial class SqlServer
    {
        /// <summary>
        /// INSERT数のセットを制御
        /// </summary>
        /// <param name="p_strInsertField">insert field</param>
        /// <param name="p_strInsertValue">insert value</param>
        /// <param name="p_oRs">inset param data</param>
        private void RuleValueNum(ref string p_strInsertField, ref string p_strInsertValue, ref ADODB.Recordset p_oRs)
        {
            // The greedy capture runs to the last closing parenthesis, case-insensitively;
            // "valuenum(5)" yields "5". With no match, Groups[1].Value is empty, so an empty value
            // is still prepended.
            Regex regex = new Regex(@"VALUENUM\((.*)\)", RegexOptions.IgnoreCase);
            Match match = regex.Match(p_oRs["ELMRULES"].ToString());
            
            if (string.IsNullOrEmpty(p_strInsertField))
            {
                p_strInsertField = p_oRs["ELM_TO_INSERT"].ToString();
            }
            else
            {
                // Fields and values are both prepended, so their positions stay paired across
                // calls.
                p_strInsertField = p_oRs["ELM_TO_INSERT"].ToString() + "," + p_strInsertField;
            }
            if (string.IsNullOrEmpty(p_strInsertValue))
            {
                p_strInsertValue = match.Groups[1].Value.ToString();
            }
            else
            {
                p_strInsertValue = match.Groups[1].Value.ToString() + "," + p_strInsertValue;
            }
        }
    }
}

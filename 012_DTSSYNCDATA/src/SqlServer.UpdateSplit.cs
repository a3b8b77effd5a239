/*
 * Builds one SQL assignment of the form target=SUBSTRING(value,start,length) from a recordset row
 * whose rule text holds SPLIT(start,length), and adds it to a comma-separated update list passed
 * by reference.
 */
using System.Collections;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace DTSSYNCDATA
{
    public partial class SqlServer
    {
        private void RuleSplit(
            ref string p_strSqlUpdate,
            ref ADODB.Recordset p_oRs,
            ref Hashtable p_hashVar)
        {
            // Rows with an empty ELM_INSERTED leave the update list unchanged.
            if (!string.IsNullOrEmpty(p_oRs["ELM_INSERTED"].ToString()))
            {
                // Group 1 holds the start position and group 2 the length; IgnoreCase also accepts
                // split(2,5).
                Regex regex = new Regex(@"SPLIT\((\d+),(\d+)\)", RegexOptions.IgnoreCase);
                Match match = regex.Match(p_oRs["ELMRULES"].ToString());
                if (string.IsNullOrEmpty(p_strSqlUpdate))
                {
                    // An empty list takes the assignment alone, with no comma.
                    p_strSqlUpdate =
                        p_oRs["ELM_TO_INSERT"].ToString()
                            + "=SUBSTRING("
                            + p_hashVar[p_oRs["ELM_INSERTED"].ToString()].ToString()
                            + ","
                            + match.Groups[1].Value.ToString()
                            + ","
                            + match.Groups[2].Value.ToString()
                            + ")";
                }
                else
                {
                    // Later assignments go in front of the existing list, so the clause built last
                    // comes first.
                    p_strSqlUpdate =
                        p_oRs["ELM_TO_INSERT"].ToString()
                            + "=SUBSTRING("
                            + p_hashVar[p_oRs["ELM_INSERTED"].ToString()].ToString()
                            + ","
                            + match.Groups[1].Value.ToString()
                            + ","
                            + match.Groups[2].Value.ToString()
                            + "),"
                            + p_strSqlUpdate;
                }
            }
        }
    }
}

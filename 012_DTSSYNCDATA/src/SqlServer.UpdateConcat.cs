using System;
using System.Linq;
using ADODB;


namespace DTSSYNCDATA
{
    public partial class SqlServer
    {
        /// <summary>
        /// Adds the current record's column and expression to the assignment list, reading only the
        /// row p_oRs is positioned on.
        /// </summary>
        private void RuleConcat(ref string p_strSqlUpdate, ref Recordset p_oRs)
        {
            if (string.IsNullOrEmpty(p_strSqlUpdate))
            {
                p_strSqlUpdate = "" + p_oRs["ELM_TO_INSERT"].ToString() + "="
                                 + p_oRs["ELMRULES"].ToString();
            }
            else
            {
                if (!(p_strSqlUpdate + ",").Contains("" + p_oRs["ELM_TO_INSERT"].ToString() + "="
                                             + p_oRs["ELMRULES"].ToString() + ","))
                {
                    // New pairs go in front with a trailing comma, so the list never ends in a
                    // comma; "A=1" then becomes "B=2,A=1".
                    p_strSqlUpdate = "" + p_oRs["ELM_TO_INSERT"].ToString() + "="
                                     + p_oRs["ELMRULES"].ToString() + ","
                                     + p_strSqlUpdate;
                }
            }
        }
    }
}

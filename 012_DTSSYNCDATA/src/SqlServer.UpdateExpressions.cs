using System.Data.Odbc;
using System.Data.SqlClient;
using System.Web;
using ADODB;

namespace DTSSYNCDATA
{
    public partial class SqlServer
    {
        /// <summary>
        /// Each new fragment is prepended, so the column list ends up in reverse order of the rule
        /// calls. Empty or null input gets the fragment alone, with no trailing comma.
        /// </summary>
        private void RuleCase(ref string p_strSqlUpdate, ref ADODB.Recordset p_oRs)
        {
            if (string.IsNullOrEmpty(p_strSqlUpdate))
            {
                p_strSqlUpdate = p_oRs["ELM_TO_INSERT"].ToString() + "=" + p_oRs["ELMRULES"].ToString();
            }
            else
            {
                p_strSqlUpdate = p_oRs["ELM_TO_INSERT"].ToString() + "=" + p_oRs["ELMRULES"].ToString() + "," + p_strSqlUpdate;
            }
            
        }

        /// <summary>
        /// With ELM_TO_INSERT NAME, ELMRULES LEFT(@T_NAME,3) and an existing "COL2", the result is
        /// "NAME=LEFT(@T_NAME,3),COL2". The field values are inserted as SQL text without quoting.
        /// </summary>
        private void RuleLeft(ref string p_strSqlUpdate, ref ADODB.Recordset p_oRs)
        {
            //LEFT('STRING',3)
            if (string.IsNullOrEmpty(p_strSqlUpdate))
            {
                p_strSqlUpdate = p_oRs["ELM_TO_INSERT"].ToString() + "=" + p_oRs["ELMRULES"].ToString();
            }
            else
            {
                p_strSqlUpdate = p_oRs["ELM_TO_INSERT"].ToString() + "=" + p_oRs["ELMRULES"].ToString() + "," + p_strSqlUpdate;
            }
            
        }

      

    }
}

//P0072 - ini
//P0072 - fin


using ADODB;
namespace DTSSYNCDATA
{
    public partial class SqlServer
    {
        //N0048
        private void RuleSelectU(ref string p_strSqlUpdate, ref ADODB.Recordset p_oRs)
        {


            // Builds an assignment of the form "ELM_TO_INSERT=(ELMRULES)" and prepends it to any
            // existing text with a comma, so "B=(y)" followed by record A,x gives "A=(x),B=(y)".
            if (string.IsNullOrEmpty(p_strSqlUpdate))
                p_strSqlUpdate = (p_oRs["ELM_TO_INSERT"].ToString() + "=" + "(" + p_oRs["ELMRULES"].ToString() + ")");
            else
                p_strSqlUpdate = (p_oRs["ELM_TO_INSERT"].ToString() + "=" + "(" + p_oRs["ELMRULES"].ToString() + ")," + p_strSqlUpdate);

        }
    }
}

using System;
using System.Text.RegularExpressions;

namespace DTSSYNCDATA
{
    public partial class SqlServer
    {
        /// <summary>
        /// Lee todos los registros donde aplica la regla 
        /// de transformar los datos "VALUESTR(valor)", para insertar el "valor" en el campo destino
        /// Actualiza el valor a insertar y el string SQL para hacer la insercion o actualizacion en la tabla de destino
        /// </summary>
        private void RuleValueStrU(ref string p_strSqlUpdate, ref ADODB.Recordset p_oRs)
        {
            // The greedy group captures up to the last closing parenthesis, so VALUESTR(a(b))
            // gives a(b); without a match the group is empty and an empty string is written.
            Regex objRegx = new Regex(@"VALUESTR\((.*)\)", RegexOptions.IgnoreCase);
            Match match = objRegx.Match(p_oRs["ELMRULES"].ToString());

            if (string.IsNullOrEmpty(p_strSqlUpdate))
            {
                // Single quotes in the captured value are doubled so the text stays one SQL string
                // literal; for example VALUESTR(O'Neil) yields ='O''Neil'.
                p_strSqlUpdate = p_oRs["ELM_TO_INSERT"].ToString() + "='" + match.Groups[1].Value.ToString().Replace("'", "''") + "'";
            }
            else
            {
                // The new assignment goes in front, followed by a comma, so earlier assignments
                // stay in the list.
                p_strSqlUpdate = p_oRs["ELM_TO_INSERT"].ToString() + "='" + match.Groups[1].Value.ToString().Replace("'", "''") + "',"
                            + p_strSqlUpdate;
            }
        }
    }
}

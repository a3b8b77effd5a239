using ADODB;
using System.Collections;

namespace DTSSYNCDATA
{
    public partial class SqlServer
    {
        #region Metodos Privados

        #region Trunc Campo

        /// <summary>
        /// Agrega la instrucción de trunc a la sentencia según el tipo de cambio de campo de la base de datos.
        /// </summary>
        /// <param name="p_strSqlUpdate">Sentencia base, sin instrucción de trunc.</param>
        /// <param name="p_oRs">Objeto que obtiene el Tipo de cambio de campo de la base de datos.</param>
        /// <param name="p_hashVar">Objeto que obtiene el tamaño del Campo a truncar.</param>
        private void RuleTrunc(ref string p_strSqlUpdate, ref Recordset p_oRs, ref Hashtable p_hashVar)
        {
            if (!string.IsNullOrEmpty(p_oRs["ELM_INSERTED"].ToString()))
            {
                if (string.IsNullOrEmpty(p_strSqlUpdate))
                    p_strSqlUpdate = p_oRs["ELM_TO_INSERT"].ToString() + "=" + "LEFT(" + p_hashVar[p_oRs["ELM_INSERTED"].ToString()].ToString() + "," + p_oRs["ELM_TO_INSERT_LNG"].ToString() + ")";
                else
                    p_strSqlUpdate = p_oRs["ELM_TO_INSERT"].ToString() + "=" + "LEFT(" + p_hashVar[p_oRs["ELM_INSERTED"].ToString()].ToString() + "," + p_oRs["ELM_TO_INSERT_LNG"].ToString() + ")," + p_strSqlUpdate;
            }
        }

        #endregion

        #endregion
    }
}

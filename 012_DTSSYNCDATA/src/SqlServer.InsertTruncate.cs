/*
 * Builds part of an SQL insert for one recordset row by prepending a target column and a LEFT
 * expression that cuts a variable's value to the row's length.
 */
using ADODB;
using System;
using System.Collections;

namespace DTSSYNCDATA
{
    public partial class SqlServer
    {
        private void RuleTrunc(ref string p_strInsertField, ref string p_strInsertValue, ref Recordset p_oRs, ref Hashtable p_hashVar)
        {
            // Rows with an empty ELM_INSERTED leave both lists unchanged; otherwise its value must
            // be a key in p_hashVar.
            if (!String.IsNullOrEmpty(p_oRs["ELM_INSERTED"].ToString()))
            {
                if (string.IsNullOrEmpty(p_strInsertField))
                {
                    p_strInsertField = p_oRs["ELM_TO_INSERT"].ToString();
                }
                else
                {
                    // Both lists get prepended together, so the nth column stays paired with the
                    // nth value; for example, fields "B" become "A,B".
                    p_strInsertField = p_oRs["ELM_TO_INSERT"].ToString() + "," + p_strInsertField;
                }

                if (string.IsNullOrEmpty(p_strInsertValue))
                {
                    p_strInsertValue = "LEFT(" + p_hashVar[p_oRs["ELM_INSERTED"].ToString()].ToString() + "," + p_oRs["ELM_TO_INSERT_LNG"].ToString() + ")";
                }
                else
                {
                    p_strInsertValue = "LEFT(" + p_hashVar[p_oRs["ELM_INSERTED"].ToString()].ToString() + "," + p_oRs["ELM_TO_INSERT_LNG"].ToString() + ")" + "," + p_strInsertValue;
                }
            }
        }
    }
}

/*
 * Builds the column list and value list of an insert statement from rule records. Each call reads
 * the current Recordset row and prepends its ELM_TO_INSERT name and its ELMRULES text to two
 * comma-separated strings passed by reference. Both lists gain one item per call, so positions
 * stay paired.
 */
using System;
using ADODB;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Windows;

namespace DTSSYNCDATA
{
    public partial class SqlServer
    {
        #region SERVICES GENERALS
   
        #region TREAT RULES
 
        /// <summary>
        /// TREAT RULES 'C='
        /// </summary>
        private void RuleCase(ref String p_strInsertField, ref String p_strInsertValue, ref Recordset p_oRs)
        {
            // Prepending, not appending: after rows A then B the field list reads "B,A". A null or
            // empty list starts fresh, with no leading comma.
            if (String.IsNullOrEmpty(p_strInsertField))
                p_strInsertField = p_oRs["ELM_TO_INSERT"].ToString();
            else
                p_strInsertField = p_oRs["ELM_TO_INSERT"].ToString() + "," + p_strInsertField;

            // The rule text is copied as-is, with no quoting or escaping, so it must already be a
            // valid value expression.
            if (String.IsNullOrEmpty(p_strInsertValue))
                p_strInsertValue = p_oRs["ELMRULES"].ToString();
            else
                p_strInsertValue = p_oRs["ELMRULES"].ToString() + "," + p_strInsertValue;
        }
        
        /// <summary>
        /// Same steps as RuleCase, so a left rule's text is inserted the same way.
        /// </summary>
        private void RuleLeft(ref String p_strInsertField, ref String p_strInsertValue, ref Recordset p_oRs)
        {
            if (String.IsNullOrEmpty(p_strInsertField))
                p_strInsertField = p_oRs["ELM_TO_INSERT"].ToString();
            else
                p_strInsertField = p_oRs["ELM_TO_INSERT"].ToString() + "," + p_strInsertField;

            if (String.IsNullOrEmpty(p_strInsertValue))
                p_strInsertValue = p_oRs["ELMRULES"].ToString();
            else
                p_strInsertValue = p_oRs["ELMRULES"].ToString() + "," + p_strInsertValue;
        }

        #endregion

        #endregion
    }
}

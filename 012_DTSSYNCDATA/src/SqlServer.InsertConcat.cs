/*
 * Prepends the current row's ELM_TO_INSERT name and ELMRULES value to comma-separated insert field
 * and value lists, keeping both lists aligned by position.
 */
using System;



namespace DTSSYNCDATA
{
    public partial class SqlServer
    {

        private void RuleConcat(ref string p_strInsertField, ref string p_strInsertValue, ref ADODB.Recordset p_oRs)
        {
            // Insert the rule value for the destination database
            bool isInsertEleconceptionValue = true;

            if (string.IsNullOrEmpty(p_strInsertField))
            {
                p_strInsertField = p_oRs["ELM_TO_INSERT"].ToString();
            }
            else
            {
                // Only the leading entry is compared: with field list "A,B" and ELM_TO_INSERT "A"
                // nothing is added, while "B,C" becomes "A,B,C".
                if (!(string.Compare(p_strInsertField, p_oRs["ELM_TO_INSERT"].ToString()) == 0
                    || p_strInsertField.StartsWith(p_oRs["ELM_TO_INSERT"].ToString() + ",")))
                {
                    p_strInsertField = p_oRs["ELM_TO_INSERT"].ToString() + "," + p_strInsertField;
                }
                else
                {
                    // Skipping the value as well keeps the field and value counts equal.
                    isInsertEleconceptionValue = false;
                }
            }

            if (isInsertEleconceptionValue)
            {
                if (string.IsNullOrEmpty(p_strInsertValue))
                {
                    p_strInsertValue = p_oRs["ELMRULES"].ToString();
                }
                else
                {
                    // The value is prepended so it sits at the same position as the field added
                    // above.
                    p_strInsertValue = p_oRs["ELMRULES"].ToString() + "," + p_strInsertValue;
                }
            }
        }
    }
}

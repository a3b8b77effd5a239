/*
 * Validates a string array: null is valid; otherwise it may hold at most the given number of
 * elements, and each element must match the regular expression.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;

namespace Sage.SCDTSCommonLib
{
    public class EnsureElementRegularExpressionAttribute : ValidationAttribute
    {
        private readonly Regex m_oRegExp;
        private readonly int m_iMaxElmnt;

        public EnsureElementRegularExpressionAttribute(string p_strRegExp, int p_iMaxElmnt)
        {
            m_oRegExp = new Regex(p_strRegExp);
            m_iMaxElmnt = p_iMaxElmnt;
        }

        public override bool IsValid(object value)
        {
            if (value != null)
            {
                var strArray = value as string[];
                if (strArray.Length > m_iMaxElmnt)
                    return false;
                for (int i = 0; i < strArray.Length; i++)
                {
                    // IsMatch succeeds on a match anywhere in the element unless the pattern is
                    // anchored; for example, "\d+" accepts "ab12".
                    if (!m_oRegExp.IsMatch(strArray[i]))
                        return false;
                }
            }
            return true;
        }

    }

}

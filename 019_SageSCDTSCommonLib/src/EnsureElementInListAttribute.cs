/*
 * Valid when the value is null or its ToString() equals one of the allowed strings, compared
 * case-insensitively under the current culture; "ABC" matches "abc".
 */
using System.ComponentModel.DataAnnotations;

namespace Sage.SCDTSCommonLib
{
    public class EnsureElementInListAttribute : ValidationAttribute
    {
        private readonly string[] _list;
        public EnsureElementInListAttribute(params string[] list) { _list = list; }

        public override bool IsValid(object value)
        {
            return value == null ? true : (System.Array.Exists(_list, s => s.Equals(value.ToString(), System.StringComparison.CurrentCultureIgnoreCase)));
        }
    }
}

/*
 * Valid when the value is null or its ToString() equals one allowed string exactly, case included,
 * so "ABC" does not match "abc".
 */
using System.ComponentModel.DataAnnotations;

namespace Sage.SCDTSCommonLib
{
    public class EnsureElementInListCaseAttribute : ValidationAttribute
    {
        private readonly string[] _list;
        public EnsureElementInListCaseAttribute(string[] list) { _list = list; }

        public override bool IsValid(object value)
        {
            return value == null ? true : (System.Array.Exists(_list, s => s.Equals(value.ToString())));
        }
    }
}

/*
 * Valid when the value is null or is a List<string> whose every item equals an allowed string,
 * case included; an empty list passes because TrueForAll is true when there are no items.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Sage.SCDTSCommonLib
{
    public class EnsureElementsInListAttribute : ValidationAttribute
    {
        private readonly string[] _list;
        public EnsureElementsInListAttribute(string[] list) { _list = list; }

        public override bool IsValid(object values)
        {
            return values == null ? true : (((List<string>)values).TrueForAll(v => System.Array.Exists(_list, s => s.Equals(v))));
        }
    }
}

/*
 * Data-annotation rule for a collection: valid when the value is null, or when it has at least one
 * element and every element's ToString() is no longer than the given maximum.
 */
using System.ComponentModel.DataAnnotations;

namespace Sage.SCDTSCommonLib
{
    public class ArrayElementMaxLengthAttribute : ValidationAttribute
    {
        private readonly int _maxLength;
        public ArrayElementMaxLengthAttribute(int maxLength) { _maxLength = maxLength; }

        public override bool IsValid(object value)
        {
            if (value != null)
            {
                var isvalid = false; //false pour un tableau vide non valide
                foreach (var e in value as System.Collections.Generic.IEnumerable<object>)
                {
                    // The loop stops at the first element that is too long; with a maximum of 3,
                    // {"ab","abcd"} fails at "abcd".
                    isvalid = e.ToString().Length <= _maxLength;
                    if (!isvalid)
                        break;
                }
                return isvalid;
            }
            return true;
        }
    }
}

/*
 * Data-annotation rule for a collection: valid when the value is null or empty, or when every
 * element's ToString() matches an allowed string, ignoring case under the current culture.
 */
using System.ComponentModel.DataAnnotations;

namespace Sage.SCDTSCommonLib
{
    public class EnsureArrayElementInListAttribute : ValidationAttribute
    {
        private readonly string[] _list;
        public EnsureArrayElementInListAttribute(params string[] list) { _list = list; }

        public override bool IsValid(object value)
        {

            if (value != null)
            {
                var isvalid = true;
                foreach (var e in value as System.Collections.Generic.IEnumerable<object>)
                {
                    // The first element not found in the list ends the loop with false.
                    isvalid = System.Array.Exists(_list, s => s.Equals(e.ToString(), System.StringComparison.CurrentCultureIgnoreCase));
                    if (!isvalid)
                        break;
                }
                return isvalid;
            }
            return true;
        }
    }
}

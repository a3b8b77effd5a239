/*
 * Valid when the value is null or its ToString() matches one of four security protocol names,
 * ignoring case, so "pwdsec" passes like "PwdSec".
 */
using System.ComponentModel.DataAnnotations;

namespace Sage.SCDTSCommonLib
{
    public class EnsureElementInSecProtocolListAttribute : ValidationAttribute
    {
        public static string[] protocols = new string[] { "PwdSec", "EbicsSec", "Smime", "Pkcs7" };

        public EnsureElementInSecProtocolListAttribute() { }

        public override bool IsValid(object value)
        {
            return value == null ? true : (System.Array.Exists(protocols, s => s.Equals(value.ToString(), System.StringComparison.CurrentCultureIgnoreCase)));
        }
    }
}

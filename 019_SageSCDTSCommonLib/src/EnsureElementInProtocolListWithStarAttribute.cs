/*
 * Same check as the plain protocol rule except that "*" is also accepted; null is valid, otherwise
 * the value's ToString() must match an entry, ignoring case under the current culture.
 */
using System.ComponentModel.DataAnnotations;

namespace Sage.SCDTSCommonLib
{
    public class EnsureElementInProtocolListWithStarAttribute : ValidationAttribute
    {
        public static string[] protocols = new string[] { "*", "etebac3", "ftp", "sftp", "padef", "swiftpnp2", "alliancelite2", "swiftnet", "http", "ascii", "xyzmodem", "kermit", "ebics", "file", "ext", "fdw", "pesitd", "pesite", "x400", "mail", "ubs", "none" };

        public EnsureElementInProtocolListWithStarAttribute() { }

        public override bool IsValid(object value)
        {
            return value == null ? true : (System.Array.Exists(protocols, s => s.Equals(value.ToString(), System.StringComparison.CurrentCultureIgnoreCase)));
        }
    }
}

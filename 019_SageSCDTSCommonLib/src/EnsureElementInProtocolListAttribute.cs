/*
 * Valid when the value is null or its ToString() names a listed protocol, ignoring case under the
 * current culture.
 */
using System.ComponentModel.DataAnnotations;

namespace Sage.SCDTSCommonLib
{
    public class EnsureElementInProtocolListAttribute : ValidationAttribute
    {
        /// <summary>
        /// The array is public, static and writable, so a change made to it affects every instance.
        /// </summary>
        public static string[] protocols = new string[] { "etebac3", "ftp", "sftp", "padef", "swiftpnp2", "alliancelite2", "swiftnet", "http", "ascii", "xyzmodem", "kermit", "ebics", "file", "ext", "fdw", "pesitd", "pesite", "x400", "mail", "ubs", "none" };

        public EnsureElementInProtocolListAttribute() { }

        public override bool IsValid(object value)
        {
            return value == null ? true : (System.Array.Exists(protocols, s => s.Equals(value.ToString(), System.StringComparison.CurrentCultureIgnoreCase)));
        }
    }

}

using System.Linq;

namespace Sage.SCDTSCommonLib
{
    /// <summary>
    /// Pattern strings only. Callers compile them and choose the match options.
    /// </summary>
    public static class RegexPattern
    {
        /// <summary>
        /// Must not be null, and be contiguous and respect the form of bic 8 characters (or else the form of bic 11).
        /// </summary>
        public const string biccode = @"[a-zA-Z0-9]{8}([a-zA-Z0-9]{3})?";

        /// <summary>
        /// Must not be null, 11 chars max and allowed 0-9 A-Z.
        /// </summary>
        public const string bicotherop = @"^[a-zA-Z0-9]{1,11}$";

        /// <summary>
        /// From 1 to 8 characters from a-z, A-Z, 0-9 and _. An empty string fails.
        /// </summary>
        public const string partner = @"^[a-zA-Z0-9_]{1,8}$";

        /// <summary>
        /// * wildacard allowed
        /// </summary>
        public const string partnercodewithstar = @"^[a-zA-Z0-9_*]{1,8}$";

        /// <summary>
        /// Must not be null, allowed a-z A-Z 0-9 _ and 128 chars max.
        /// </summary>
        public const string service = @"^[a-zA-Z0-9_]{1,128}$";

        /// <summary>
        /// * wildacard allowed
        /// </summary>
        public const string servicecodewithstar = @"^[a-zA-Z0-9_*]{1,8}$";

        /// <summary>
        /// Must not be null, and 8 characters max.
        /// </summary>
        public const string client = @"^.{1,8}$";

        /// <summary>
        /// Must not be null an containt a-z A-Z / = base64 characters.
        /// </summary>
        public const string base64 = @"^[a-zA-Z0-9+/=]*$";

        /// <summary>
        /// Must not be null, contains from 1 to 35 characters a-z A-Z 0-9 , = or space.
        /// </summary>
        public const string ebicsuid = @"^[a-zA-Z0-9,= ]{1,35}$";

        /// <summary>
        /// UID with * included
        /// </summary>
        public const string ebicsuidwithstar = @"^[a-zA-Z0-9,=* ]{1,35}$";

        /// <summary>
        /// Must not be null, and 35 characters max.
        /// </summary>
        public const string ebicshostid = @"^.{1,35}$";

        /// <summary>
        /// 8 characters max and (* or a-z A-Z number or _)
        /// </summary>
        public const string application = @"^(\*|[a-zA-Z0-9_]{0,8})$";

        /// <summary>
        /// Must not be null and contains 8 characters hexa - 4 characters hexa - 4 characters hexa - 4 characters hexa - 12 characters hexa.
        /// </summary>
        public const string guid = @"^[{]?[0-9A-Fa-f]{8}[-]?(?:[0-9A-Fa-f]{4}[-]?){3}[0-9A-Fa-f]{12}[}]?$";

        /// <summary>
        /// Must not be null and contias 8 characters hexa - 4 characters hexa - 4 characters hexa - 4 characters hexa - 12 characters hexa - beginning with or without T or S.
        /// </summary>
        public const string guidwithbraces = @"^([TS]?){[0-9A-Fa-f]{8}[-]?(?:[0-9A-Fa-f]{4}[-]?){3}[0-9A-Fa-f]{12}}$";

        /// <summary>
        /// Optional http(s) scheme, a dotted host name and an optional path.
        /// </summary>
        public const string url = @"^(http(s)?://)?([\w-]+\.)+[\w-]+(/[\w- ;,./?%&=]*)?";

        /// <summary>
        /// Must not be null, from 0-9 A-F
        /// </summary>
        public const string hexa = @"^[0-9A-Fa-f]+$";

        /// <summary>
        /// Must not be null and contains from 1 to 15 characters.
        /// </summary>
        public const string netbiosname = @"^[A-Za-z\d_!@#$%^()\-'{}\.~]{1,15}$";

        /// <summary>
        /// Must not be null and composed between 1 and 35 A-z a-z 0-9 " _-"
        /// </summary>
        public const string identitycode = @"^[ a-zA-Z0-9_-]{1,35}$";

        /// <summary>
        /// Must not be null and up to 50 characters and any character.
        /// </summary>
        public const string workgroup = @"^.{1,50}$";

        /// <summary>
        /// Must not be null and up to 255 characters and any character.
        /// </summary>
        public const string signer = @"^.{1,255}$";

        /// <summary>
        /// Uppercase letters, digits, _ and space only, from 1 to 51 characters.
        /// </summary>
        public const string exitcode = @"^[A-Z0-9_ ]{1,51}$";

        /// <summary>
        /// Must not be null and contains "R" then 6 number - number 6 - 3 digits (R000000-000000-000).
        /// </summary>
        public const string request = @"^R[0-9]{6}-[0-9]{6}-[0-9]{3}$";
    }
}

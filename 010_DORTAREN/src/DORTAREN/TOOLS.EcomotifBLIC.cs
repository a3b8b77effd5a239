/*
 * Decides whether a code string belongs to a fixed, hard-coded set of three-character numeric
 * codes, and answers true for a member and false for anything else. The method keeps no state and
 * reads nothing but its argument, so callers can use it in any order and as often as they like. It
 * tests membership by exact string comparison against literal case labels. Nothing is parsed,
 * trimmed or normalised before that comparison.
 */
using Newtonsoft.Json;


namespace DORTAREN
{
    public partial class TOOLS
    {
        /// <summary>
        /// Returns true only when p_strEcoMotif equals one of the case labels character for
        /// character. For example, "090" gives true, but "90", " 090" and "090 " all give false,
        /// because leading zeros and surrounding whitespace are part of the comparison.
        /// </summary>
        public bool IsEcomotifBLIC(string p_strEcoMotif)
        {
            // Starts as true so that each matching case can simply break and leave it unchanged.
            // Only the default branch sets it to false.
            bool isValid = true;
            // A switch on a string uses ordinal, case-sensitive equality. A null argument matches
            // no case label and falls through to default, so null yields false instead of
            // throwing.
            switch (p_strEcoMotif)
            {
                // The labels are not in numeric order: 184 follows 188, 210 follows 270, and 019,
                // 029 and 059 come last. Order has no effect on the result, and the compiler
                // rejects duplicate labels, so a new code can go anywhere as another empty case
                // that just breaks.
                case "090": break;
                case "091": break;
                case "092": break;
                case "093": break;
                case "097": break;
                case "099": break;
                case "550": break;
                case "551": break;
                case "552": break;
                case "094": break;
                case "098": break;
                case "100": break;
                case "101": break;
                case "102": break;
                case "110": break;
                case "111": break;
                case "112": break;
                case "120": break;
                case "121": break;
                case "122": break;
                case "130": break;
                case "131": break;
                case "142": break;
                case "143": break;
                case "144": break;
                case "156": break;
                case "162": break;
                case "163": break;
                case "170": break;
                case "180": break;
                case "181": break;
                case "182": break;
                case "183": break;
                case "185": break;
                case "186": break;
                case "187": break;
                case "188": break;
                case "184": break;
                case "190": break;
                case "191": break;
                case "192": break;
                case "193": break;
                case "194": break;
                case "195": break;
                case "196": break;
                case "199": break;
                case "200": break;
                case "201": break;
                case "202": break;
                case "203": break;
                case "204": break;
                case "220": break;
                case "231": break;
                case "239": break;
                case "240": break;
                case "241": break;
                case "242": break;
                case "243": break;
                case "244": break;
                case "245": break;
                case "246": break;
                case "248": break;
                case "249": break;
                case "270": break;
                case "210": break;
                case "300": break;
                case "301": break;
                case "302": break;
                case "303": break;
                case "304": break;
                case "305": break;
                case "306": break;
                case "307": break;
                case "308": break;
                case "309": break;
                case "330": break;
                case "331": break;
                case "332": break;
                case "381": break;
                case "382": break;
                case "383": break;
                case "384": break;
                case "385": break;
                case "391": break;
                case "393": break;
                case "395": break;
                case "396": break;
                case "397": break;
                case "392": break;
                case "430": break;
                case "431": break;
                case "434": break;
                case "435": break;
                case "436": break;
                case "437": break;
                case "438": break;
                case "484": break;
                case "485": break;
                case "486": break;
                case "487": break;
                case "488": break;
                case "421": break;
                case "422": break;
                case "424": break;
                case "428": break;
                case "429": break;
                case "441": break;
                case "442": break;
                case "444": break;
                case "448": break;
                case "449": break;
                case "473": break;
                case "474": break;
                case "478": break;
                case "479": break;
                case "491": break;
                case "492": break;
                case "494": break;
                case "499": break;
                case "411": break;
                case "412": break;
                case "413": break;
                case "418": break;
                case "419": break;
                case "461": break;
                case "462": break;
                case "463": break;
                case "468": break;
                case "469": break;
                case "530": break;
                case "531": break;
                case "570": break;
                case "571": break;
                case "572": break;
                case "575": break;
                case "576": break;
                case "577": break;
                case "580": break;
                case "500": break;
                case "501": break;
                case "503": break;
                case "505": break;
                case "510": break;
                case "515": break;
                case "310": break;
                case "314": break;
                case "315": break;
                case "316": break;
                case "390": break;
                case "398": break;
                case "399": break;
                case "660": break;
                case "710": break;
                case "711": break;
                case "799": break;
                case "019": break;
                case "029": break;
                case "059": break;
                // Catches every value not listed above, including the empty string, null,
                // non-numeric text and numbers written with a different width. This is the only
                // path that produces false.
                default: isValid = false; break;
            };

            // The method has a single exit that returns the flag set above. No input throws, so
            // callers need no exception handling, only a check of the boolean.
            return isValid;

        }

    }
}

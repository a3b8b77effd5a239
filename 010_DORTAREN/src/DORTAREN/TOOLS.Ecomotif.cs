/*
 * Checks whether a code is acceptable, using one of two rules picked by a flag string. If the flag
 * is exactly "YES", any code of exactly three characters passes. Otherwise the code must match one
 * entry in a fixed list of allowed values. The method keeps no state and needs no call order, so
 * any other part of the partial TOOLS class can call it directly.
 */
using Microsoft.VisualBasic;
using System.Net.Sockets;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Web;

namespace DORTAREN
{
    public partial class TOOLS
    {
        /// <summary>
        /// Returns true when the code passes the rule chosen by the second argument. The result
        /// starts as true and is only ever set to false, so each branch only has to detect a
        /// rejection.
        /// </summary>
        public bool IsEcomotif(string p_strEcoMotif, string p_strOpenEcoReason)
        {
            bool functionReturnValue = true;
            // string.Compare with no options is culture-sensitive and case-sensitive, so only the
            // exact text "YES" selects the length-only rule. Inputs such as "yes" or " YES" fall
            // through to the list check. A null reason also falls through, because null compares
            // as less than any string and never gives 0.
            if (string.Compare(p_strOpenEcoReason, "YES") == 0)
            {
                // In this branch the characters are not inspected at all. "ZZZ" or "1 2" pass,
                // while "10" or "0100" fail on length alone.
                if (p_strEcoMotif.Length != 3)
                {
                    functionReturnValue = false;
                }
            }
            else
            {
                // A null code is replaced by the empty string here so the switch can compare it.
                // The empty string matches no case label, so a null code ends up false.
                switch (p_strEcoMotif ?? "")
                {
                    // Matching is exact and case-sensitive, so "E01" passes but "e01" or "E1" do
                    // not. Leading zeros matter too: "010" is listed, while "10" is not. To allow
                    // another code, add one more case label to this group.
                    case "010":
                    case "100":
                    case "103":
                    case "150":
                    case "151":
                    case "152":
                    case "200":
                    case "213":
                    case "214":
                    case "215":
                    case "217":
                    case "223":
                    case "224":
                    case "225":
                    case "226":
                    case "227":
                    case "233":
                    case "234":
                    case "235":
                    case "240":
                    case "250":
                    case "251":
                    case "252":
                    case "253":
                    case "254":
                    case "260":
                    case "261":
                    case "262":
                    case "263":
                    case "264":
                    case "270":
                    case "271":
                    case "272":
                    case "280":
                    case "281":
                    case "282":
                    case "283":
                    case "284":
                    case "285":
                    case "286":
                    case "287":
                    case "288":
                    case "289":
                    case "290":
                    case "291":
                    case "292":
                    case "293":
                    case "294":
                    case "295":
                    case "297":
                    case "301":
                    case "302":
                    case "303":
                    case "308":
                    case "310":
                    case "312":
                    case "313":
                    case "314":
                    case "330":
                    case "332":
                    case "335":
                    case "336":
                    case "342":
                    case "343":
                    case "350":
                    case "351":
                    case "352":
                    case "353":
                    case "354":
                    case "355":
                    case "356":
                    case "357":
                    case "359":
                    case "360":
                    case "361":
                    case "366":
                    case "367":
                    case "370":
                    case "377":
                    case "380":
                    case "381":
                    case "382":
                    case "383":
                    case "384":
                    case "388":
                    case "390":
                    case "391":
                    case "394":
                    case "395":
                    case "400":
                    case "402":
                    case "403":
                    case "405":
                    case "406":
                    case "410":
                    case "411":
                    case "420":
                    case "424":
                    case "428":
                    case "430":
                    case "434":
                    case "438":
                    case "445":
                    case "452":
                    case "453":
                    case "455":
                    case "456":
                    case "457":
                    case "460":
                    case "464":
                    case "468":
                    case "470":
                    case "474":
                    case "478":
                    case "480":
                    case "482":
                    case "484":
                    case "485":
                    case "486":
                    case "487":
                    case "488":
                    case "520":
                    case "524":
                    case "526":
                    case "527":
                    case "528":
                    case "535":
                    case "537":
                    case "839":
                    case "860":
                    case "864":
                    case "868":
                    case "870":
                    case "874":
                    case "878":
                    case "A42":
                    case "A43":
                    case "A46":
                    case "A47":
                    case "B42":
                    case "B43":
                    case "B46":
                    case "B47":
                    case "E01":
                    case "E02":
                    case "E03":
                    case "E04":
                    case "E05":
                    case "E06":
                    case "E07":
                    case "E08":
                    case "E09":
                    case "E10":
                    case "E11":
                    case "E12":
                    case "E13":
                    case "E14":
                    case "E15":
                    // Every listed label shares this one empty block, which breaks without
                    // changing the result, so the method returns true.
                    case "NNN":
                        {
                            break;
                        }

                    // Any code not listed is rejected here, including the empty string produced
                    // from a null input.
                    default:
                        {
                            functionReturnValue = false;
                            break;
                        }
                }
            }
            // This is the single exit point. The value is true unless one of the two branches
            // above cleared it.
            return functionReturnValue;
        }
    }
}

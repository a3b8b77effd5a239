/*
 * Decides whether a code string is accepted, in one of two modes chosen by a second flag string.
 * When the flag equals "YES", any code of exactly six characters passes, whatever those characters
 * are. Otherwise the code must exactly match one of the literals in a fixed switch list, and
 * anything else fails. The method keeps no state and calls only framework string routines, so it
 * needs no order of calls.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace DORTAREN
{
    public partial class TOOLS
    {
        /// <summary>
        /// Returns true when the code is acceptable under the mode chosen by p_strOpenEcoReason,
        /// false otherwise. In the "YES" mode, a null p_strEcoMotif throws a
        /// NullReferenceException, because its Length is read without a null check. In the other
        /// mode, a null code simply returns false.
        /// </summary>
        public bool IsEcomotifES(string p_strEcoMotif, string p_strOpenEcoReason)
        {
            // Starts as true, and each accepting path leaves it unchanged. Only the failing paths
            // overwrite it with false.
            bool functionReturnValue = true;
            // string.Compare(string, string) uses the current culture and is case-sensitive, and
            // it returns 0 only for equal strings. So "yes" or "Yes" fall through to the list
            // check below. A null flag compares as less than "YES", so it also takes the list
            // branch.
            if ((string.Compare(p_strOpenEcoReason, "YES") == 0))
            {
                // Only the length is checked here, not the content. "ABC123" and six spaces both
                // pass, while "01010" (five characters) and "0101010" (seven) fail.
                if (p_strEcoMotif.Length != 6)
                {
                    // The method does not return at this point. Control goes on to the shared
                    // return at the end, which then yields false.
                    functionReturnValue = false;
                }
            }
            else
            {
                // A C# switch on a string matches by exact, case-sensitive ordinal equality, with
                // no trimming. " 010101" or "10101" therefore match nothing. A null code matches
                // no case and goes to default.
                switch (p_strEcoMotif)
                {
                    // Every entry is a six-digit string, so any code accepted here would also pass
                    // the length-only rule of the "YES" mode, but not the reverse. Membership is
                    // exact and not ranged. For example, "010104" is listed and returns true,
                    // while "010103", which sits between listed neighbours, is absent and returns
                    // false.
                    case "000101":
                    case "000201":
                    case "000301":
                    case "000401":
                    case "000501":
                    case "000601":
                    case "000701":
                    case "010101":
                    case "010102":
                    case "010104":
                    case "010201":
                    case "010202":
                    case "010204":
                    case "010205":
                    case "010301":
                    case "010302":
                    case "010304":
                    case "010305":
                    case "010306":
                    case "020101":
                    case "030101":
                    case "030201":
                    case "040201":
                    case "040301":
                    case "050101":
                    case "050102":
                    case "050201":
                    case "050202":
                    case "050301":
                    case "050302":
                    case "050401":
                    case "050402":
                    case "050502":
                    case "050503":
                    case "050601":
                    case "060101":
                    case "060201":
                    case "070101":
                    case "070201":
                    case "070301":
                    case "080101":
                    case "080201":
                    case "080301":
                    case "090101":
                    case "090201":
                    case "090301":
                    case "090401":
                    case "090501":
                    case "090601":
                    case "090701":
                    case "090801":
                    case "090901":
                    case "091001":
                    case "100101":
                    case "100201":
                    case "110101":
                    case "110201":
                    case "120101":
                    case "130101":
                    case "130201":
                    case "130301":
                    case "130401":
                    case "130501":
                    case "130601":
                    case "130701":
                    case "130801":
                    case "130901":
                    case "200101":
                    case "200102":
                    case "200103":
                    case "200201":
                    case "200202":
                    case "200203":
                    case "200301":
                    case "200302":
                    case "200303":
                    case "210201":
                    case "210202":
                    case "210203":
                    case "210301":
                    case "210302":
                    case "210303":
                    case "220101":
                    case "220102":
                    case "220103":
                    case "230101":
                    case "230102":
                    case "230103":
                    case "230201":
                    case "230202":
                    case "230203":
                    case "230301":
                    case "230302":
                    case "230303":
                    case "240101":
                    case "240102":
                    case "240201":
                    case "240202":
                    case "240301":
                    case "240302":
                    case "240401":
                    case "240402":
                    case "240501":
                    case "240502":
                    case "250101":
                    case "250102":
                    case "250103":
                    case "250201":
                    case "250202":
                    case "250203":
                    case "250301":
                    case "250302":
                    case "250303":
                    case "250402":
                    case "250403":
                    case "250501":
                    case "250502":
                    case "250503":
                    case "300101":
                    case "300102":
                    case "300103":
                    case "300201":
                    case "300202":
                    case "300203":
                    case "300301":
                    case "300302":
                    case "300303":
                    case "310201":
                    case "310202":
                    case "310203":
                    case "310301":
                    case "310302":
                    case "310303":
                    case "320101":
                    case "320102":
                    case "320103":
                    case "330101":
                    case "330102":
                    case "330103":
                    case "330201":
                    case "330202":
                    case "330203":
                    case "330301":
                    case "330302":
                    case "330303":
                    case "340101":
                    case "340102":
                    case "340201":
                    case "340202":
                    case "340301":
                    case "340302":
                    case "340401":
                    case "340402":
                    case "340501":
                    case "340502":
                    case "350101":
                    case "350102":
                    case "350103":
                    case "350201":
                    case "350202":
                    case "350203":
                    case "350301":
                    case "350302":
                    case "350303":
                    case "350402":
                    case "350403":
                    case "350501":
                    case "350502":
                    case "350503":
                    case "350601":
                    case "350602":
                    case "350603":
                    case "350701":
                    case "350702":
                    case "360101":
                    case "360102":
                    case "360103":
                    case "410101":
                    case "410201":
                    case "410301":
                    case "410401":
                    case "410501":
                    case "420101":
                    case "420201":
                    case "420301":
                    case "420303":
                    case "420401":
                    case "420501":
                    case "430101":
                    case "430103":
                    case "430201":
                    case "430301":
                    case "430401":
                    case "430503":
                    case "430601":
                    case "430701":
                    case "430801":
                    case "440101":
                    case "440201":
                    case "440401":
                    case "440501":
                    case "450101":
                    case "450201":
                    case "450301":
                        {
                            // Returns the starting value of true, since nothing in this branch has
                            // changed it before a match. Returning here also skips the false
                            // assignment after the switch.
                            return functionReturnValue;
                        }

                    // Any unlisted code, null included, breaks out of the switch and reaches the
                    // false assignment that follows it.
                    default:
                        {
                            break;
                        }
                }
                // This line is reached only through the default case, because every listed case
                // returns first.
                functionReturnValue = false;
            }
            // This shared exit serves both modes. In the "YES" mode it returns true unless the
            // length check failed. In the list mode it is reached only after a failed match, so it
            // returns false.
            return functionReturnValue;
        }
    }
}

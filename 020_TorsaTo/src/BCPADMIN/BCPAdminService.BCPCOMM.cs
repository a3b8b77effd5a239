/*
 * Reply type that adds a single status string to the shared ErrorRep reply fields.
 */
using Sage.SCDTSCommonLib;

namespace TorsaTo.BCPADMIN
{
    public class BCPCommStateRep : ErrorRep
    {
        public string status { get; set; }
    }
}

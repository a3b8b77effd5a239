/*
 * Implicit values run from zero, FORMATS 0 to SXA 5; reordering changes them.
 */
namespace Belmemex.client
{
    public enum LicenseProductID
    {
        FORMATS,
        U2,
        PDS,
        BCP,
        CONVERTERS,
        SXA
    }
}

/*
 * Lists the product identifiers accepted as ApifmtProductID values, from BCP to U2.
 */
namespace Belmemex.client
{
    public enum ApifmtProductID
    {
        BCP,
        DTS,
        PDS,
        SMP_P5,
        SXA,
        U2
    }
}

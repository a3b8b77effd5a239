/*
 * BCP is 0 here but 3 in LicenseProductID, since each enum numbers its own members.
 */
namespace Belmemex.client
{
    public enum SchemaProductID
    {
        BCP,
        PDS,
        UN2,
        XBE,
        NEXT
    }
}

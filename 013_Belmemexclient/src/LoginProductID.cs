/*
 * XCS is 0 through U2Com 5, so any stored integer depends on this order.
 */
namespace Belmemex.client
{
    public enum LoginProductID
    {
        XCS,
        XBE,
        XBESign,
        U2,
        U2Sign,
        U2Com
    }
}

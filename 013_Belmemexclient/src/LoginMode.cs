/*
 * SAMLV2_AUTH is 0 through WINNT_AUTH 3; inserting members shifts later values.
 */
namespace Belmemex.client
{
    public enum LoginMode
    {
        SAMLV2_AUTH,
        STRONG_AUTH,
        STANDARD_AUTH,
        WINNT_AUTH
    }
}

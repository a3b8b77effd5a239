/*
 * CURRENTUSER is 0 and USER is 1, so CURRENTUSER is also the default value.
 */
namespace Belmemex.client
{
    public enum ProductRightsLevel
    {
        CURRENTUSER,
        USER
    }
}

/*
 * Declares an empty Main class in the client namespace.
 */
namespace Belmemex.client
{
    class Main
    {
    }
}

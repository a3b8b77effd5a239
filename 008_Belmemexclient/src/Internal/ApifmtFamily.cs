/*
 * Plain holder for a family's numeric id, name and description text.
 */
using Belmemex.client.Public;

namespace Belmemex.client.Internal
{
    internal class ApifmtFamily
    {
        public int id { get; set; }
        public string? name { get; set; }
        public string? desc { get; set; }
    }
}

/*
 * Wraps a formats collection in an object-typed property that accepts any value.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class ApifmtFormatListRep : IApifmtFormatListRep
    {
        public object formats { get; set; }
    }
}

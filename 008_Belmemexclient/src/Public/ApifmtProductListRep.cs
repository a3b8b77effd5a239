/*
 * Wraps a products collection in an object-typed property that takes any value.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class ApifmtProductListRep : IApifmtProductListRep
    {
        public object products { get; set; }
    }
}

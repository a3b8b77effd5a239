/*
 * Wraps a tables collection in an object-typed property that takes any value.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class TranscoTableListRep : ITranscoTableListRep
    {
        public object tables { get; set; }
    }
}

/*
 * Wraps a works collection in an object-typed property that accepts any value.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class WorkListRep : IWorkListRep
    {
        public object works { get; set; }
    }
}

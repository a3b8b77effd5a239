/*
 * Wraps a functions collection in an object-typed property, so any value fits.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class FunctionRightsRep : IFunctionRightsRep
    {
        public object functions { get; set; }
    }
}

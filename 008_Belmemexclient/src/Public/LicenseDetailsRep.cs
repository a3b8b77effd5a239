/*
 * Wraps license features in an object-typed property that accepts any value.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class LicenseDetailsRep : ILicenseDetailsRep
    {
        public object features { get; set; }
    }
}

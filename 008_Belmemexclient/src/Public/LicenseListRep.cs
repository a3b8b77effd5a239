/*
 * Pairs a licenses collection with a products collection, both typed as object.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class LicenseListRep : ILicenseListRep
    {
        public object licenses { get; set; }
        public object products { get; set; }
    }
}

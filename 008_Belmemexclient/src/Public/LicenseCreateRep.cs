/*
 * Holds the enddate of a created license as plain text, unparsed.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class LicenseCreateRep : ILicenseCreateRep
    {
        public string enddate { get; set; }
    }
}

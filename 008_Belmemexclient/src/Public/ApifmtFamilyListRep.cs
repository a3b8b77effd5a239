/*
 * Wraps a families collection in a property typed as object, so any value fits.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class ApifmtFamilyListRep : IApifmtFamilyListRep
    {
        public object families { get; set; }
    }
}

/*
 * Wraps one WorkList under the work property, typed strongly rather than as object.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class ApifmtWorkDataRep : IApifmtWorkDataRep
    {
        public WorkList work { get; set; }
    }
}

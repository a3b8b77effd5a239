/*
 * Carries four reply values for following a work: a file string, an integer status, a message and
 * a trace.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class ApifmtFollowWorkRep : IApifmtFollowWorkRep
    {
        public string file { get; set; }
        public int status { get; set; }
        public string message { get; set; }
        public string trace { get; set; }
    }
}

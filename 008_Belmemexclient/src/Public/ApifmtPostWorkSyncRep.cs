/*
 * Holds the file and trace strings that make up a synchronous work-posting reply.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class ApifmtPostWorkSyncRep : IApifmtPostWorkSyncRep
    {
        public string file { get; set; }
        public string trace { get; set; }
    }
}

/*
 * Holds a single idreq string as the reply to posting a work.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class ApifmtPostWorkRep : IApifmtPostWorkRep
    {
        public string idreq { get; set; }
    }
}

/*
 * Carries one connection string in a single settable string property.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class ConnectionStringRep : IConnectionStringRep
    {
        public string connectionstring { get; set; }
    }
}

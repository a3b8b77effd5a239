/*
 * Holds a valid result as a string rather than a bool.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class VerifCodeRep : IVerifCodeRep
    {
        public string valid { get; set; }
    }
}

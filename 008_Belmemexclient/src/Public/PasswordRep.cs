/*
 * Holds three strings for a password reply: authorization, description and twofactorauth, the last
 * kept as text rather than a flag.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class PasswordRep : IPasswordRep
    {
        public string authorization { get; set; }
        public string description { get; set; }
        public string twofactorauth { get; set; }
    }
}

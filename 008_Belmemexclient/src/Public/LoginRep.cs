/*
 * Filled by DoLogin from the server's JSON reply; properties with no matching key in the reply
 * stay null.
 */
#nullable enable

namespace Belmemex.client.Public
{
    public class LoginRep : ILoginRep {
        public string? authorization { get; set; }
        public string? description { get; set; }
        public string? twofactorauth { get; set; }
        public string? fcsuser { get; set; }
        public string? idpurl { get; set; }
    }
}

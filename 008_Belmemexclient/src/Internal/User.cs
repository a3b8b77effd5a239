/*
 * Describes one user account: name, description, language and email, security level and
 * authentication settings, validity and lock limits kept as strings, flags for active, virtual and
 * defined settings, and arrays of the public Profile and Site records.
 */
using Belmemex.client.Public;

namespace Belmemex.client.Internal
{
    internal class User
    {
        public string? name { get; set; }
        public string? description { get; set; }
        public int securitylevel { get; set; }
        public string? lang { get; set; }
        public string? email { get; set; }
        public int authenticationtype { get; set; }
        public bool authenticatex509{ get; set; }
        public string? validtilldate { get; set; }
        public bool active { get; set; }
        public string? lastactionuser { get; set; }
        public bool isvirtual { get; set; }
        public bool issecurityleveldefined { get; set; }
        public bool islanguagedefined { get; set; }
        public bool twofactorauthlevel { get; set; }
        public string? tfasecretcodevalid { get; set; }
        /// <summary>
        /// The lock limit comes as separate date and time strings; nothing here parses or joins
        /// them.
        /// </summary>
        public string? lockedtilldate { get; set; }
        public string? lockedtilltime { get; set; }
        public Profile[]? profiles { get; set; }
        public Site[]? sites { get; set; }
    }
}

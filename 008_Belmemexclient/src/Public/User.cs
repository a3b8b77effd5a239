/*
 * Holds one user account record as plain settable properties, filled either by a JSON deserializer
 * through the parameterless constructor or directly through the full constructor. No property is
 * validated, converted or checked against another, so any value, including null, is stored as
 * given.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class User : IUser
    {
        public string name { get; set; }
        public string description { get; set; }  
        public int securitylevel { get; set; }
        public string lang { get; set; }
        public string email { get; set; }
        public int authenticationtype { get; set; }
        public bool authenticatex509 { get; set; }
        /// <summary>
        /// Dates and times are kept as raw strings and never parsed here, so their format is
        /// whatever the source supplied.
        /// </summary>
        public string validtilldate { get; set; }
        public bool active { get; set; }
        public string lastactionuser { get; set; }
        public bool isvirtual { get; set; }
        public bool issecurityleveldefined { get; set; }
        public bool islanguagedefined { get; set; }
        public bool twofactorauthlevel { get; set; }        
        public string tfasecretcodevalid { get; set; }
        public string lockedtilldate { get; set; }
        public string lockedtilltime { get; set; }        
        /// <summary>
        /// Typed as object, so it can hold whatever is assigned; when System.Text.Json fills an
        /// object property it stores a JsonElement, not a string array, so readers must check the
        /// runtime type.
        /// </summary>
        public object profiles { get; set; }
        public object sites { get; set; }

        #region constructors

        /// <summary>
        /// Used by System.Text.Json, which then sets each property through its setter.
        /// </summary>
        public User()
        {
        }

        /// <summary>
        /// Copies each argument into the property of the same name, in declaration order.
        /// </summary>
        public User(string name, string description, int securitylevel, 
            string lang, string email, int authenticationtype, bool authenticatex509, 
            string validtilldate, bool active, string lastactionuser, bool isvirtual, bool issecurityleveldefined, bool islanguagedefined, bool twofactorauthlevel, 
            string tfasecretcodevalid, string lockedtilldate, string lockedtilltime, string[] profiles, string[] sites)
        {
            this.name = name;
            this.description = description;
            this.securitylevel = securitylevel;           
            this.lang = lang;
            this.email = email;
            this.authenticationtype = authenticationtype;
            this.authenticatex509 = authenticatex509;
            this.validtilldate = validtilldate;
            this.active = active;
            this.lastactionuser = lastactionuser;
            this.isvirtual = isvirtual;
            this.issecurityleveldefined = issecurityleveldefined;
            this.islanguagedefined = islanguagedefined;
            this.twofactorauthlevel = twofactorauthlevel;            
            this.tfasecretcodevalid = tfasecretcodevalid;
            this.lockedtilldate = lockedtilldate;
            this.lockedtilltime = lockedtilltime;
            // The string arrays are stored by reference as object; later changes to the caller's
            // array show through these properties.
            this.profiles = profiles;
            this.sites = sites;
        }

        #endregion
    }
}

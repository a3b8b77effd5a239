using System;

namespace Belmemex.client.Public
{
    #region User object, defines all attributs

    /// <summary>
    /// User object
    /// </summary>
    public class User : IUser
    {
        #region IUser

        public System.String name { get; set; }

        public System.String description { get; set; }

        /// <summary>
        /// security level 
        /// 1 - Authorized IP address
        /// 2 - Yubikey
        /// 4 - Sage certificate
        /// 8 - Authorized TCP/IP address
        /// 16 - CA certificate
        /// 32 - Login/password
        /// 64 - User two factor authentication
        /// 128 - Advanced personnel
        /// </summary>
        public int securitylevel { get; set; }

        /// <summary>
        /// XBS language
        /// </summary>
        public System.String lang { get; set; }

        public System.String email { get; set; }

        /// <summary>
        /// This is a plain integer code, separate from the securitylevel flags.
        /// </summary>
        public int authenticationtype { get; set; }

        public bool authenticatex509 { get; set; }

        /// <summary>
        /// The date stays a string, in whatever format the service sends.
        /// </summary>
        public System.String validtilldate { get; set; }

        public bool active { get; set; }

        public System.String lastactionuser { get; set; }

        public bool isvirtual { get; set; }

        /// <summary>
        /// True if securitylevel is defined
        /// </summary>
        public bool issecurityleveldefined { get; set; }

        /// <summary>
        /// True if language defined
        /// </summary>
        public bool islanguagedefined { get; set; }

        /// <summary>
        /// This is a boolean, although its name ends in "level".
        /// </summary>
        public bool twofactorauthlevel { get; set; }

        /// <summary>
        /// if != "" ,2FA secret code defined and to be changed in IdentEnlace api
        /// </summary>
        public System.String tfasecretcodevalid { get; set; }

        /// <summary>
        /// date if user temporarily locked 
        /// format YYYYMMDD
        /// </summary>
        public System.String lockedtilldate { get; set; }

        /// <summary>
        /// date if user temporarily locked 
        /// format YYMMSS
        /// </summary>
        public System.String lockedtilltime { get; set; }

        /// <summary>
        /// Profiles and sites stay raw JSON tokens until callers convert them.
        /// </summary>
        public System.Object profiles { get; set; }

        public System.Object sites { get; set; }
        #endregion IUser
    }
    #endregion User object, defines all attributs
}

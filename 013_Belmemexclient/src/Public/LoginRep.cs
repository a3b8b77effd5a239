using System.Linq;
using Microsoft.Win32;

namespace Belmemex.client.Public
{
    /// <summary>
    /// Login (when connected in user/password mode) or Get (when used from XBS desktop) response
    /// </summary>
    public class LoginRep : ILoginRep
    {
        #region ILoginRep

        /// <summary>
        /// Authentication level
        /// </summary>
        /// <returns>Integer, value:
        /// 1 - User/password
        /// 2 - CA certificate
        /// 3 - Sage Certificate
        /// 4 - YubiKey
        /// 5 - LDAP
        /// </returns>
        public string authorization { get; set; }

        /// <summary>
        /// authorization description
        /// </summary>
        /// <returns>Integer, value:
        /// 1 - User/password
        /// 2 - CA certificate
        /// 3 - Sage Certificate
        /// 4 - YubiKey
        /// 5 - LDAP
        /// </returns>
        public string description { get; set; }

        /// <summary>
        /// Property names are the JSON keys exchanged with the service, so renaming one changes
        /// what is serialized.
        /// </summary>
        public string twofactorauth { get; set; }

        /// <summary>
        /// user login
        /// </summary>
        public string fcsuser { get; set; }

        /// <summary>
        /// SSO third party URL
        /// </summary>
        public string idpurl { get; set; }

        #endregion ILoginRep

        #region Constructeur

        #endregion Constructeur

    }
}

using Microsoft.Win32;

namespace Belmemex.client.Public
{
    /// <summary>
    /// Password response
    /// </summary>
    public class PasswordRep : IPasswordRep
    {
        #region IPasswordRep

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
        /// Authentication level
        /// </summary>
        /// <returns>P:"OK"
        /// F:"Ko"
        /// </returns>
        public string description { get; set; }

        /// <summary>
        /// user mode
        /// </summary>
        public string twofactorauth { get; set; }

        #endregion IPasswordRep

        #region Constructeur

        #endregion Constructeur

    }
}

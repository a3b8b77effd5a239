/*
 * Describes a profile for IProfile: a name, a description, an integer type, an active flag and the
 * last acting user. Nothing keeps type within its two documented values.
 */
using System;

namespace Belmemex.client.Public
{
    #region Profile object, defines all attributs

    /// <summary>
    /// Profile object
    /// </summary>
    public class Profile : IProfile
    {
        #region IProfile

        public System.String name { get; set; }

        public System.String description { get; set; }


        /// <summary>
        /// 0-Administration, 1-Payroll operation
        /// </summary>
        public int type { get; set; }

        /// <summary>
        /// Defaults to false, so a profile built without setting it reads as inactive.
        /// </summary>
        public bool active { get; set; }

        public System.String lastactionuser { get; set; }

        #endregion IProfile
    }
    #endregion Profile object, defines all attributs
}

/*
 * Describes a site for ISite: a name, a description, an integer type, an active flag and the last
 * acting user. Nothing keeps type within 0 or 1.
 */
using System;

namespace Belmemex.client.Public
{
    #region Site object, defines all attributs

    /// <summary>
    /// Site object
    /// </summary>
    public class Site : ISite
    {
        #region ISite

        public System.String name { get; set; }

        public string description { get; set; }

        /// <summary>
        /// 0-All sites, 1-Selected sites
        /// </summary>
        public int type { get; set; }

        /// <summary>
        /// Defaults to false, so a site built without setting it reads as inactive.
        /// </summary>
        public bool active { get; set; }

        public System.String lastactionuser { get; set; }

        #endregion ISite
    }
    #endregion Site object, defines all attributs
}

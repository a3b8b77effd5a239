/*
 * Describes a license for ILicense with four strings: product, customer, enddate and key. The
 * enddate is kept as text, so any date comparison needs the caller to parse it; all four start
 * null.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Belmemex.client.Public
{
    #region License object, defines all attributs

    /// <summary>
    /// License object
    /// </summary>
    public class License : ILicense
    {
        #region ILicense

        public System.String product { get; set; }

        public System.String customer { get; set; }

        public System.String enddate { get; set; }

        public System.String key { get; set; }

        #endregion ILicense
    }
    #endregion License object, defines all attributs
}

/*
 * Describes a feature for IFeature with three strings: id, description and value. The value is
 * held as text, so a reader that needs any other type must parse it; all three start null.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Belmemex.client.Public
{
    #region Feature object, defines all attributs

    /// <summary>
    /// Feature object
    /// </summary>
    public class Feature : IFeature
    {
        #region IFeature

        public System.String id { get; set; }

        public System.String description { get; set; }

        public System.String value { get; set; }

        #endregion IFeature
    }
    #endregion Feature object, defines all attributs
}

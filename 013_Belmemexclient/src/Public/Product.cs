/*
 * Describes a product for IProduct with two strings, product and name; both are plain
 * auto-properties with no validation, and both start null.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Belmemex.client.Public
{
    #region Product object, defines all attributs

    /// <summary>
    /// Product object
    /// </summary>
    public class Product : IProduct
    {
        #region IProduct

        public System.String product { get; set; }

        public System.String name { get; set; }

        #endregion IProduct
    }
    #endregion Product object, defines all attributs
}

using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Belmemex.client.Public
{
    #region ProductList object, defines all attributs

    /// <summary>
    /// ProductList object
    /// </summary>
    public class ProductList : IProductList
    {
        #region IProductList

        /// <summary>
        /// Identifies the licence which activates the desired product
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// The code and name describe the product that the licence id activates.
        /// </summary>
        public System.String code { get; set; }

        public System.String name { get; set; }

        /// <summary>
        /// This is a count of projects under the product.
        /// </summary>
        public int nbrproject { get; set; }

        #endregion IProductList
    }
    #endregion ProductList object, defines all attributs
}

/*
 * Pairs a product string with a name; the constructor sets both in that order, so the product
 * value comes first and the name second.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class Product : IProduct
    {
        public string product { get; set; }
        public string name { get; set; }

        #region constructors

        public Product(string product, string name)
        {
            this.product = product;
            this.name = name;
        }

        #endregion
    }
}

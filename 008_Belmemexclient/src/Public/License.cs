/*
 * Holds one license as four strings: product, customer, enddate and key. The end date stays text,
 * so no date parsing or checking happens here, and the constructor assigns each argument as given.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class License : ILicense
    {
        public string product { get; set; }
        public string customer { get; set; }
        public string enddate { get; set; }
        public string key { get; set; }

        #region constructors

        public License(string product, string customer, string enddate, string key)
        {
            this.product = product;
            this.customer = customer; 
            this.enddate = enddate;
            this.key = key;
        }

        #endregion
    }
}

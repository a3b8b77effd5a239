/*
 * Holds one feature as three strings, id, description and value, so a value of any kind is kept as
 * text; the constructor sets all three.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class Feature : IFeature
    {
        public string id { get; set; }
        public string description { get; set; }
        public string value { get; set; }

        #region constructors

        public Feature(string id, string description, string value)
        {
            this.id = id;
            this.description = description;
            this.value = value;
        }

        #endregion
    }
}

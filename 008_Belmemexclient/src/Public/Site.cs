/*
 * Describes one site with a name, a description, an integer type, an active flag and the
 * lastactionuser string. The constructor assigns all five in that order without checks; Profile
 * has the same five properties and constructor shape.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class Site : ISite
    {
        public string name { get; set; }
        public string description { get; set; }
        public int type { get; set; }
        public bool active { get; set; }
        public string lastactionuser { get; set; }

        #region constructors

        public Site(string name, string description, int type,
            bool active, string lastactionuser)
        {
            this.name = name;
            this.description = description;
            this.type = type;
            this.active = active;
            this.lastactionuser = lastactionuser;

        }
        #endregion
    }
}

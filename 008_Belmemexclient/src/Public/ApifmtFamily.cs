/*
 * Holds one family record as an id, name, description and FamilyType; the constructor sets all
 * four together, and each stays writable afterwards through its public setter.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class ApifmtFamily : IApifmtFamily
    {
        public int id { get; set; }
        public string name { get; set; }
        public string desc { get; set; }
        public FamilyType type { get; set; }
        
        #region constructors

        public ApifmtFamily(int id, string name, string desc, FamilyType type)
        {
            this.id = id;
            this.name = name;
            this.desc = desc;
            this.type = type;
        }

        #endregion
    }
}

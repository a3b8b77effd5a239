/*
 * Holds one format record with an id, a name, a description and an integer licence; the
 * constructor fills all four in that order, and each setter leaves it open to later change.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class ApifmtFormat : IApifmtFormat
    {
        public int id { get; set; }
        public string name { get; set; }
        public string desc { get; set; }
        public int licence { get; set; }

        #region constructors

        public ApifmtFormat(int id, string name, string desc, int licence)
        {
            this.id = id;
            this.name = name;
            this.desc = desc;
            this.licence = licence;
        }
        #endregion
    }
}

/*
 * Describes a status with a LocData label, a date string, an id string and a LocData addinfo. The
 * date stays text, and either LocData may be null, since the constructor assigns arguments
 * unchecked.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class StatusTrnRep : IStatusTrnRep
    {
        public LocData label { get; set; }
        public string date { get; set; }
        public string id { get; set; }
        public LocData addinfo { get; set; }

        #region constructors

        public StatusTrnRep(LocData label, string date, string id, LocData addinfo)
        {
            this.label = label;
            this.date = date;
            this.id = id;
            this.addinfo = addinfo;
        }

        #endregion
    }
}

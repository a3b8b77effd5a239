/*
 * Holds five strings, fr, es, en, pt and it, taken by the constructor in that order, so swapped
 * arguments land in the wrong property; StatusTrnRep and TransactionRep use it for label, addinfo
 * and afstate.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class LocData : ILocData
    {
        public string fr { get; set; }
        public string es { get; set; }
        public string en { get; set; }
        public string pt { get; set; }
        public string it { get; set; }

        #region constructors

        public LocData(string fr, string es, string en, string pt, string it)
        {
            this.fr = fr;
            this.es = es;
            this.en = en;
            this.pt = pt;
            this.it = it;
        }

        #endregion
    }
}

/*
 * Describes one transaction by reftrn and cptetrn strings, a decimal amounttrn, a StatusTrnRep and
 * a LocData afstate. Decimal keeps base-ten amounts such as 10.10 exact where double would round;
 * the constructor assigns all five unchecked.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class TransactionRep : ITransactionRep
    {
        public string reftrn { get; set; }
        public string cptetrn { get; set; }
        public decimal amounttrn { get; set; }
        public StatusTrnRep statustrn { get; set; }
        public LocData afstate { get; set; }

        #region constructors

        public TransactionRep(string reftrn, string cptetrn, decimal amounttrn, StatusTrnRep statustrn, LocData afstate)
        {
            this.reftrn = reftrn;
            this.cptetrn = cptetrn;
            this.amounttrn = amounttrn;
            this.statustrn = statustrn;
            this.afstate = afstate;
        }

        #endregion
    }
}

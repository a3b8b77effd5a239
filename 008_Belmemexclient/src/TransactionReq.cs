/*
 * Three string fields and a decimal amounttrn, which is 0 until set.
 */
#nullable enable

namespace Belmemex.client
{
    public class TransactionReq : ITransactionReq {
        public string? reftrn { get; set; }
        public string? cptetrn { get; set; }
        public string? typetrn { get; set; }
        public decimal amounttrn { get; set; }
    }
}

/*
 * Describes one transaction with three strings plus amounttrn as a decimal, which keeps base-ten
 * amounts exact.
 */
namespace Belmemex.client
{
   public class TransactionReq : ITransactionReq
   {
      public string reftrn { get; set; }
      public string cptetrn { get; set; }
      public string typetrn { get; set; }
      public decimal amounttrn { get; set; }
   }
}

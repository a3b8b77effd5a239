/*
 * Holds the idjob and origin strings for a request implementing IPayFollowBatchReq.
 */
namespace Belmemex.client
{
   public class PayFollowBatchReq : IPayFollowBatchReq
   {

      public string idjob { get; set; }
      public string origin { get; set; }

   }
}

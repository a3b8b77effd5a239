/*
 * Carries one fileid string for a request implementing IPayManageFileCheckAfReq.
 */
namespace Belmemex.client
{
   public class PayManageFileCheckAfReq : IPayManageFileCheckAfReq
   {
      public string fileid { get; set; }

   }
}

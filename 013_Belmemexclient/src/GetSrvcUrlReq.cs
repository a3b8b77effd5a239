/*
 * Wraps one string, type, as a request implementing IGetSrvcUrlReq.
 */
namespace Belmemex.client
{
   public class GetSrvcUrlReq : IGetSrvcUrlReq
   {
      public string type { get; set; }

   }
}

/*
 * Carries one user string for a request implementing IWorkgroupListNtReq.
 */
namespace Belmemex.client
{
   public class WorkgroupListNtReq : IWorkgroupListNtReq
   {
      public string user { get; set; }

   }
}

/*
 * Holds four strings, file, idworkflow, oriext and refext, for a request implementing
 * IPayManageFileAddFileReq.
 */
using Belmemex;

namespace Belmemex.client
{
   public class PayManageFileAddFileReq:IPayManageFileAddFileReq
   {
      public string file { get; set; }

      public string idworkflow { get; set; }

      public string oriext { get; set; }

      public string refext { get; set; }
   }
}

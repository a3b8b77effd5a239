/*
 * Holds the tablename, input and output strings for a request implementing ITranscoAddReq.
 */
using System.Security.Policy;

namespace Belmemex.client
{
   public class TranscoAddReq : ITranscoAddReq
   {
      public string tablename { get; set; }

      public string input { get; set; }

      public string output { get; set; }
   }
}

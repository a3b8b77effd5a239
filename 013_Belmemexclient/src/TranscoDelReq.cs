/*
 * The public request names a single invalue per tablename. The internal class holds a list of
 * strings, correspondanceslist, instead, and that list starts null.
 */
using System.Collections.Generic;

namespace Belmemex.client
{
   public class TranscoDelReq : ITranscoDelReq
   {
      public string tablename { get; set; }

      public string invalue { get; set; }

   }

   internal class TranscoDelReqInt
   {
      public string tablename { get; set; }

      public List<string> correspondanceslist { get; set; }
   }
}

/*
 * Pairs a public request that keeps datelastrun as a DateTime with an internal class that keeps
 * lastrun as a string. Both classes share type, and the internal class has no filepath.
 */
using System;

namespace Belmemex.client
{
   public class OpeGetDataToCtrlReq : IOpeGetDataToCtrlReq
   {
      public DateTime datelastrun { get; set; }

      public string type { get; set; }

      public string filepath { get; set; }

   }

   internal class OpeGetDataToCtrlReqInt
   {
      public string lastrun { get; set; }

      public string type { get; set; }
   }
}

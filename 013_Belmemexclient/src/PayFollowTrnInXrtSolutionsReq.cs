/*
 * Carries the idjob and origin strings plus transactions, which is typed as object, so it accepts
 * any value.
 */
using Belmemex;

namespace Belmemex.client
{
   public class PayFollowTrnInXrtSolutionsReq : IPayFollowTrnInXrtSolutionsReq
   {

      public object transactions { get; set; }
      public string idjob { get; set; }
      public string origin { get; set; }

   }



}

/*
 * Internal holder of five strings. nbroftrn is kept as a string rather than a numeric type, so
 * nothing here checks that it holds a number.
 */
using System.Security.Cryptography.X509Certificates;

namespace Belmemex.client
{
   internal class PayPostTrnReqInt
   {
      public string file { get; set; }
      public string origin { get; set; }
      public string nbroftrn { get; set; }
      public string mode { get; set; }
      public string enrichment { get; set; }
   }
}

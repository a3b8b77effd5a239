/*
 * Bundles the payidjob, bicbank, profilpay and payidfile strings into a request implementing
 * ISxaCodetrnIssuingagentbicReq.
 */
namespace Belmemex.client
{
   public class SxaCodetrnIssuingagentbicReq : ISxaCodetrnIssuingagentbicReq
   {
      public string payidjob { get; set; }
      public string bicbank { get; set; }
      public string profilpay { get; set; }
      public string payidfile { get; set; }

   }
}

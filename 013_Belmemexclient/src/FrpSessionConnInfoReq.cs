/*
 * Groups nine string properties into one request object implementing IFrpSessionConnInfoReq. Each
 * property starts null, and nothing here checks or links their values.
 */
namespace Belmemex.client
{
   public class FrpSessionConnInfoReq:IFrpSessionConnInfoReq
   {

      public string codetrn { get; set; }
      public string issuingagentbic { get; set; }
      public string parties { get; set; }
      public string send { get; set; }
      public string filedata { get; set; }
      public string federatewkgrp { get; set; }
      public string payidjob { get; set; }
      public string workflow { get; set; }
      public string payidfile { get; set; }
   }
}

/*
 * Holds username alongside the signedusername, hashalgo and serialnumber strings. Unlike
 * GenerateTokenReq, it implements no interface.
 */
namespace Belmemex.client
{
   public class GenerateTokenReqInt
   {

      public string username { get; set; }

      public string signedusername { get; set; }

      public string hashalgo { get; set; }

      public string serialnumber { get; set; }
   }


}

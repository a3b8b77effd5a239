/*
 * Carries one settable string, cryptkey, as a request object implementing ICryptKeySetReq.
 */
namespace Belmemex.client
{
   public class CryptKeySetReq : ICryptKeySetReq
   {

      public string cryptkey { get; set; }

   }
}

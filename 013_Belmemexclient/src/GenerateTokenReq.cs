/*
 * Holds the single username string for a request implementing IGenerateTokenReq.
 */
namespace Belmemex.client
{
   public class GenerateTokenReq : IGenerateTokenReq
   {
      public string username { get; set; }

   }
}

/*
 * Carries a single filepath string for a request implementing IImportWhiteThdPartReq.
 */
namespace Belmemex.client
{
   public class ImportWhiteThdPartReq : IImportWhiteThdPartReq
   {
      public string filepath { get; set; }

   }
}

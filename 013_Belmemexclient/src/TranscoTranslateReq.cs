/*
 * Holds the tablename and invalue strings for a request implementing ITranscoTranslateReq.
 */
namespace Belmemex.client
{
   public class TranscoTranslateReq : ITranscoTranslateReq
   {
      public string tablename { get; set; }

      public string invalue { get; set; }
   }
}

/*
 * Holds a string id and a history flag that defaults to false.
 */
namespace Belmemex.client
{
   public class SignAddFollowFileReq : ISignAddFollowFileReq
   {

      public string id { get; set; }
      public bool history { get; set; }



   }
}

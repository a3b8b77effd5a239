/*
 * Pairs a public send request with an internal class that repeats its five fields and adds
 * useprepauto, authdupfile, filedata and filedatacompression. In both classes useinternalworkflow
 * starts true.
 */
namespace Belmemex.client
{
   public class SignAddSendFileReq : ISignAddSendFileReq
   {
      public string sessioncode { get; set; }

      public string connectioncode { get; set; }

      public string reference { get; set; }

      public string application { get; set; }

      /// <summary>
      /// The initializer makes this true for every new instance, so it is false only when set
      /// explicitly.
      /// </summary>
      public bool useinternalworkflow { get; set; } = true;

      public string filename { get; set; }

   }

   internal class SignAddSendFileReqInt
   {
      public string sessioncode { get; set; }

      public string connectioncode { get; set; }

      public string reference { get; set; }

      public string application { get; set; }

      public bool useinternalworkflow { get; set; } = true;

      public bool useprepauto { get; set; } = true;

      /// <summary>
      /// It has no initializer, so it starts false, unlike the two flags above it.
      /// </summary>
      public bool authdupfile { get; set; } 

      public string filename { get; set; }

      public string filedata { get; set; }
      /// <summary>
      /// New instances get the text Gzip here. Any other value comes only from a caller assigning
      /// it.
      /// </summary>
      public string filedatacompression { get; set; } = "Gzip";
   }
}

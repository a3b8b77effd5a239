using System.IO;
using System.IO.Compression;

namespace Belmemex.client
{
    internal static partial class JsonHelpers
    {
        /// <summary>
        /// gzip bytes  --->  decompressed bytes (the reverse of Zip)
        /// </summary>
        public static byte[] decompress(this byte[] bytes)
        {
            using (var msi = new MemoryStream(bytes))
            using (var mso = new MemoryStream())
            {
                using (var gs = new GZipStream(msi, CompressionMode.Decompress))
                {
                    CopyTo(gs, mso);
                }

                return mso.ToArray();
            }
        }
    }
}

/*
 * Byte-array extension helpers that write ZIP archives held in memory to disk and GZip-compress
 * data, plus a Token class holding three string properties. Both unzip helpers overwrite existing
 * files, and Zip returns a new compressed array.
 */
namespace Belmemex.apifmt
{
    using System;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Web.Script.Serialization;

    #region JsonHelpers
    static class JsonHelpers
    {
        public static void UnzipInFile(this byte[] bytes, string p_sFile)
        {
            using (var ms = new MemoryStream(bytes))
            {
                var archive = new ZipArchive(ms);
                // Only the first entry is written, to exactly p_sFile; an empty archive throws
                // here.
                archive.Entries[0].ExtractToFile(p_sFile, true);
            }
        }
        public static void UnzipInFiles(this byte[] bytes, string p_sFile)
        {
            string fileName = "";
            int index = p_sFile.LastIndexOf('.');
            int posB = p_sFile.LastIndexOf('\\');

            // The extension is stripped only when the last dot follows the last backslash:
            // C:\out\pay.txt gives C:\out\pay, while C:\v1.2\pay stays whole.
            if (index == -1)
                fileName = p_sFile;
            else if (index < posB)
                fileName = p_sFile;
            else
                fileName = p_sFile.Substring(0, index);

            string zipOutPutFile = "";
            using (var ms = new MemoryStream(bytes))
            {
                var archive = new ZipArchive(ms);
                for (int i = 0; i < archive.Entries.Count; i++)
                {
                    // A .ERR entry is named from the full p_sFile plus .ERR. Any other entry keeps
                    // its name from its first dot on, so a.out.pdf with base C:\x\pay becomes
                    // C:\x\pay.out.pdf, and a dotless name is appended directly.
                    if (archive.Entries[i].Name.EndsWith(".ERR"))
                        zipOutPutFile = p_sFile + ".ERR";
                    else
                    {
                        index = archive.Entries[i].Name.IndexOf(".");
                        zipOutPutFile = fileName + (index != -1 ? archive.Entries[i].Name.Substring(index) : archive.Entries[i].Name);
                    }
                    archive.Entries[i].ExtractToFile(zipOutPutFile, true);
                }
            }
        }

        public static byte[] Zip(this byte[] bytes)
        {
            using (var msi = new MemoryStream(bytes))
            using (var mso = new MemoryStream())
            {
                // The GZip stream is disposed before ToArray so that its final block reaches mso.
                using (var gs = new GZipStream(mso, CompressionMode.Compress))
                {
                    msi.CopyTo(gs);
                }
                return mso.ToArray();
            }
        }

    }
    #endregion

    public class Token
    {
        public string SageAuth { get; set; }
        public string SageUsr { get; set; }
        public string SageWkGrp { get; set; }
    }
}

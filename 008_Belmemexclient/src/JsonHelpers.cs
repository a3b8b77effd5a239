using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;


namespace Belmemex.client
{
    internal static partial class JsonHelpers
    {
        /// <summary>
        /// List<string>       --->       base64 string
        /// </summary>
        public static string ZipInFile(this List<string> p_listFilePathToCompress)
        {
            // Packs each existing file as a zip entry named after the file, and returns the
            // archive as base64. Paths that do not exist are skipped silently.
            Byte[] archiveFile;

            using (var memoryStream = new MemoryStream())
            {
                // leaveOpen is true because the archive must be disposed, which writes the central
                // directory, before the stream is read.
                using (var archive = new ZipArchive(memoryStream, ZipArchiveMode.Create, true))
                {
                    foreach (var filePath in p_listFilePathToCompress)
                    {
                        if (!System.IO.File.Exists(filePath))
                            continue;


                        String sFileName = new FileInfo(filePath).Name;
                        var readmeEntry2 = archive.CreateEntry(sFileName);
                        using (var writer = new StreamWriter(readmeEntry2.Open()))
                        {
                            String sContent = System.IO.File.ReadAllText(filePath);
                            // WriteLine appends a newline, so each entry is one line-ending longer
                            // than its source file. The content is re-encoded as text, not copied
                            // as bytes.
                            writer.WriteLine(sContent);
                        }
                    }
                }
                
                memoryStream.Position = 0;
                archiveFile = memoryStream.ToArray();
            }

            return System.Convert.ToBase64String(archiveFile);
        }


        /// <summary>
        /// zip bytes  --->  decompressed content
        /// </summary>
        public static string UnzipInFile(this byte[] bytes)
        {
            // Returns an empty string for an archive with no entries.
            String sDecompressedContent = String.Empty;

            using (var memoryStream = new MemoryStream())
            {
                memoryStream.Write(bytes, 0, bytes.Length);

                using (var archive = new ZipArchive(memoryStream, ZipArchiveMode.Read))
                    foreach (var readmeEntry1 in archive.Entries)
                        using (var readmeReader1 = new StreamReader(readmeEntry1.Open()))
                            sDecompressedContent =  readmeReader1.ReadToEnd();
            }

            return sDecompressedContent;
        }





        public static void UnGzipInFile(this byte[] bytes, string p_sFile)
        {
            // This relies on a decompress extension defined elsewhere, and the result is decoded
            // as UTF-8 text.
            Byte[] bytes2 = bytes.decompress();
            var str = System.Text.Encoding.UTF8.GetString(bytes2);
            System.IO.File.WriteAllText(p_sFile, str);
        }

        public static void UnzipInFile(this byte[] bytes, string p_sFile)
        {
            String sDecompressedContent = bytes.UnzipInFile();
            System.IO.File.WriteAllText(p_sFile, sDecompressedContent);
        }

        public static byte[] Zip(this string str)
        {
            var bytes = System.Text.Encoding.UTF8.GetBytes(str);
            return bytes.Zip();
        }




        /// <summary>
        /// Despite the name, this produces gzip data, not a zip archive.
        /// </summary>
        public static byte[] Zip(this byte[] bytes)
        {
            using (var msi = new MemoryStream(bytes))
            using (var mso = new MemoryStream())
            {
                // The gzip stream must be disposed before ToArray so its trailer is flushed into
                // the output stream.
                using (var gs = new GZipStream(mso, CompressionLevel.Fastest))
                {
                    CopyTo(msi, gs);
                }

                return mso.ToArray();
            }
        }

        public static void UnzipInFiles(this byte[] bytes, string p_sFile)
        {
            using (var memoryStream = new MemoryStream())
            {
                memoryStream.Write(bytes, 0, bytes.Length);

                using (var archive = new ZipArchive(memoryStream, ZipArchiveMode.Read))
                    foreach (var readmeEntry1 in archive.Entries)
                        using (var readmeReader1 = new StreamReader(readmeEntry1.Open()))
                        {
                            // GetFileName strips any folder part of the entry name, so entries
                            // land flat in the target folder. Entries with the same name overwrite
                            // each other.
                            if (String.IsNullOrEmpty(readmeEntry1.Name))
                                continue;
                            var sFullFilePath = Path.Combine(p_sFile, Path.GetFileName(readmeEntry1.Name));
                            System.IO.File.WriteAllText(sFullFilePath, readmeReader1.ReadToEnd());
                        } 
            }
        }

        /// <summary>
        /// write all decompressed files in the specified directory, create it if possible
        /// </summary>
        public static void UnzipInDirectory(this byte[] bytes, string p_sDirectory)
        {
            using (var memoryStream = new MemoryStream())
            {
                memoryStream.Write(bytes, 0, bytes.Length);
                // ExtractToDirectory throws if a target file already exists.
                using (var archive = new ZipArchive(memoryStream, ZipArchiveMode.Read))
                    archive.ExtractToDirectory(p_sDirectory);
            }
        }


        public static object ExtractValue(this System.Collections.Generic.Dictionary<string, object> jsonDic, string fieldName) =>
            jsonDic.ContainsKey(fieldName) ? jsonDic[fieldName] : null;

        /// <summary>
        /// Resolves only types in the System namespace, case-insensitively, and returns null
        /// instead of throwing. For example, "int32" gives System.Int32.
        /// </summary>
        public static Type Convert_ToType(String typeName)
        {
            return Type.GetType($"System.{typeName}", false, true);
        }



        #region internal

        /// <summary>
        /// Copies the contents of input to output. Doesn't close either stream.
        /// </summary>
        private static void CopyTo(Stream input, Stream output)
        {
            // Copies in 4 KB chunks until Read returns 0.
            const int m_iBufferSize = 4096;
            byte[] buffer = new byte[m_iBufferSize];
            int bytesRead;
            while ((bytesRead = input.Read(buffer, 0, buffer.Length)) != 0)
            {
                output.Write(buffer, 0, bytesRead);
            }
        }
        #endregion
    }
}

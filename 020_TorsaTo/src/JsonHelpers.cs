/*
 * Static extension helpers that pack data into ZIP archives or gzip byte arrays and unpack them
 * back to disk. ZipInFile builds one .zip next to the first listed file, and Zip and ZipFromFile
 * gzip text into UTF-8 byte arrays. The UnzipInFile overloads reverse the gzip step into a file
 * under the temp folder, and one of them can prepend a UTF-8 BOM when the content looks like
 * multi-byte UTF-8. UnzipInPath extracts a ZIP held in memory to a directory. None of the methods
 * share state, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

namespace TorsaTo
{
    /// <summary>
    /// Classe static d'aide à la compression et à la décompression de chaînes et de fichiers.
    /// </summary>
    internal static class JsonHelpers
    {
        /// <summary>
        /// Returns the archive path, or an empty string when the list is empty. Each entry is named
        /// with the file name only, so folder structure is not kept.
        /// </summary>
        public static string ZipInFile(this List<string> p_listFilePathToCompress)
        {
            string l_strZipFilePath = "";
            foreach (string l_strFilePath in p_listFilePathToCompress)
            {
                // The empty path marks the first iteration. That file fixes the archive name, for
                // example C:\data\a.json gives C:\data\a.json.zip, and FileMode.Create overwrites
                // any archive already there.
                if (string.IsNullOrEmpty(l_strZipFilePath))
                {
                    System.IO.FileInfo l_input = new System.IO.FileInfo(l_strFilePath);
                    l_strZipFilePath = l_input.FullName + ".zip";
                    using (System.IO.FileStream l_zipToOpen = new System.IO.FileStream(l_strZipFilePath, System.IO.FileMode.Create))
                    {
                        using (ZipArchive l_zipArchive = new ZipArchive(l_zipToOpen, ZipArchiveMode.Create))
                        {
                            System.IO.Compression.ZipFileExtensions.CreateEntryFromFile(l_zipArchive, l_input.FullName, l_input.Name);
                        }
                    }
                }
                else
                {
                    // Later files reopen the finished archive in Update mode. This adds entries
                    // without rewriting those already stored, so the whole list ends up in one
                    // archive.
                    using (ZipArchive l_zipArchive = System.IO.Compression.ZipFile.Open(l_strZipFilePath, ZipArchiveMode.Update))
                    {
                        System.IO.FileInfo l_input = new System.IO.FileInfo(l_strFilePath);
                        System.IO.Compression.ZipFileExtensions.CreateEntryFromFile(l_zipArchive, l_input.FullName, l_input.Name);
                    }

                }
            }
            return l_strZipFilePath;
        }

        /// <summary>
        ///  Compresses a string and returns the gzip compressed bytes
        /// </summary>
        /// <param name="str">String to compress, expected encoding is UTF-8</param>
        /// <returns>The compressed bytes.</returns>
        public static byte[] Zip(this string str)
        {
            // The string is encoded to UTF-8 bytes first, so UnzipInFile on the result gives back
            // UTF-8 text.
            using (MemoryStream l_stream = new MemoryStream(Encoding.UTF8.GetBytes(str)))
            {
                using (var _memoryStream = new MemoryStream())
                {
                    using (var _gZipStream = new GZipStream(_memoryStream, CompressionMode.Compress))
                    {
                        l_stream.CopyTo(_gZipStream);
                    }
                    // ToArray is called only after the GZipStream is disposed, because disposing
                    // flushes the final compressed block and gzip footer; reading earlier would
                    // give truncated data.
                    return _memoryStream.ToArray();
                }
            }
        }

        /// <summary>
        /// Reads the file as text and writes its characters encoded as UTF-8.
        /// </summary>
        public static byte[] ZipFromFile(this string p_strFilePath)
        {
            // StreamReader detects the file's encoding from its BOM, or otherwise uses UTF-8, so
            // the input is re-encoded as UTF-8 whatever it was stored in.
            using (var _streamReader = new StreamReader(p_strFilePath))
            {
                using (var _memoryStream = new MemoryStream())
                {
                    using (var _gZipStream = new GZipStream(_memoryStream, CompressionMode.Compress))
                    {
                        // The first read happens before Peek is checked; it takes the whole text,
                        // so an empty file writes no bytes.
                        do
                        {
                            byte[] l_bytes = Encoding.UTF8.GetBytes(_streamReader.ReadToEnd());
                            _gZipStream.Write(l_bytes, 0, l_bytes.Length);
                        } while (_streamReader.Peek() >= 0);
                    }
                    return _memoryStream.ToArray();
                }
            }
        }

        /// <summary>
        /// Decompresses gzip bytes such as those from Zip or ZipFromFile into a new uniquely named
        /// temp file and returns its path; the caller owns that file.
        /// </summary>
        public static string UnzipInFile(this byte[] bytes)
        {
            try
            {
                // GetTempFileName already creates an empty file, which File.Create then truncates
                // and fills.
                string strTempFile = System.IO.Path.GetTempFileName();

                using (MemoryStream memoryStream = new MemoryStream(bytes))
                {
                    using (FileStream fileStream = File.Create(strTempFile))
                    {
                        using (var gZipStream = new GZipStream(memoryStream, CompressionMode.Decompress))
                        {
                            gZipStream.CopyTo(fileStream);
                        }
                    }
                }
                return strTempFile;
            }
            catch (Exception ex)
            {
                // Tags the exception's Source with this method's name before throwing it again, so
                // callers can tell where it came from.
                ex.Source = "[JsonHelpers/UnzipInFile()]";
                throw ex;
            }
        }

        /// <summary>
        /// Unlike the overload above, the target name is fixed by prefix and extension, so a second
        /// call with the same values overwrites the earlier file.
        /// </summary>
        public static string UnzipInFile(this byte[] bytes, string p_strPrefix, string p_strExt, bool p_blnWithBOM = false)
        {
            try
            {
                string strTempFile = System.IO.Path.GetTempPath() + p_strPrefix + "_file." + p_strExt;

                using (MemoryStream memoryStream = new MemoryStream(bytes))
                {
                    using (FileStream fileStream = File.Create(strTempFile))
                    {
                        using (var gZipStream = new GZipStream(memoryStream, CompressionMode.Decompress))
                        {
                            gZipStream.CopyTo(fileStream);
                        }
                    }

                    // Optionally ensures the file starts with a UTF-8 BOM, but only when the
                    // content seems to need one.
                    if (p_blnWithBOM)
                    {
                        byte[] binaryPreambule = new byte[3];
                        int count;

                        using (FileStream file = new FileStream(strTempFile, FileMode.Open))
                        {
                            file.Position = 0;
                            count = 0;
                            do
                            {
                                // Loops until three bytes are read or the file ends. For files
                                // shorter than three bytes, the unread slots stay zero and
                                // therefore never match the BOM.
                                count += file.Read(binaryPreambule, count, 3 - count);
                            }
                            while (count != 3 && file.Position < file.Length);
                        }

                        // EF BB BF is the UTF-8 byte order mark; if it is already present the file
                        // is left as is.
                        if (binaryPreambule[0] != 0xef || binaryPreambule[1] != 0xbb || binaryPreambule[2] != 0xbf)
                        {
                            string strTempFile2 = System.IO.Path.GetTempPath() + p_strPrefix + "_file." + p_strExt + ".tmp";
                            int intCount = 0;

                            // Decoding as UTF-8 with BOM detection off counts characters the UTF-8
                            // way.
                            using (StreamReader _streamReader = new StreamReader(strTempFile, Encoding.UTF8, false))
                            {
                                int charsRead;
                                char[] buffer = new char[128 * 1024];
                                while ((charsRead = _streamReader.ReadBlock(buffer, 0, buffer.Length)) > 0)
                                {
                                    intCount += charsRead;
                                }
                            }

                            int intCount2 = 0;

                            // The same count using Encoding.Default decodes by the platform's
                            // default encoding.
                            using (StreamReader _streamReader = new StreamReader(strTempFile, Encoding.Default, false))
                            {
                                int charsRead;
                                char[] buffer = new char[128 * 1024];
                                while ((charsRead = _streamReader.ReadBlock(buffer, 0, buffer.Length)) > 0)
                                {
                                    intCount2 += charsRead;
                                }
                            }

                            // Differing counts mean multi-byte UTF-8 sequences are present. For
                            // example, "é" stored as C3 A9 counts 1 char as UTF-8 but 2 under a
                            // single-byte code page. Pure ASCII gives equal counts and gets no
                            // BOM.
                            if (intCount != intCount2)
                            {
                                // refaire avec UTF8
                                using (FileStream _outputStream = File.Create(strTempFile2))
                                {
                                    byte[] preamble = new UTF8Encoding(true).GetPreamble();
                                    _outputStream.Write(preamble, 0, preamble.Length);

                                    using (var inputStream = new FileStream(strTempFile, 
                                                                            FileMode.Open, 
                                                                            System.IO.FileAccess.Read, 
                                                                            FileShare.Read))
                                    {
                                        inputStream.CopyTo(_outputStream);
                                    }
                                }
                                // The .tmp copy, holding the BOM followed by the original bytes,
                                // takes the place of the extracted file, so the returned path is
                                // unchanged.
                                File.Replace(strTempFile2, strTempFile, null);
                            }
                        }
                    }
                }
                return strTempFile;
            }
            catch (Exception ex)
            {
                ex.Source = "[JsonHelpers/UnzipInFile()]";
                throw ex;
            }
        }

        public static void UnzipInPath(this byte[] bytes, string p_PathToExtract)
        {
            using (MemoryStream l_MemoryStreams = new MemoryStream(bytes))
            {
                // Extracts every entry under the target directory; ExtractToDirectory throws if an
                // entry's file already exists there.
                System.IO.Compression.ZipFileExtensions.ExtractToDirectory(new ZipArchive(l_MemoryStreams), p_PathToExtract);
            }
        }
    }
}

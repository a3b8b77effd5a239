using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Web.Script.Serialization;

namespace Belmemex.client
{
    /// <summary>
    /// Extension helpers for zip archives, gzip compression and reading JSON dictionaries.
    /// </summary>
    internal static class JsonHelpers
    {
        #region public method

        /// <summary>
        /// Compression d'un fichier dans une nouvelle entité Zip
        /// Retour du path du fichier Zip
        /// </summary>
        /// <param name="p_listFilePathToCompress">List file path to add in the file container</param>
        /// <returns>Path of the zip file</returns>
        public static string ZipInFile(this List<string> p_listFilePathToCompress)
        {
            // The zip is named after the first file plus ".zip" and placed beside it; an empty
            // list returns "".
            string sZipPath = "";

            foreach (string sFilePathToCompress in p_listFilePathToCompress)
            {
                if (String.IsNullOrEmpty(sZipPath))
                {
                    FileInfo fileToCompress = new FileInfo(sFilePathToCompress);

                    // Creation du container Zip à partir du premier path
                    sZipPath = fileToCompress.FullName + ".zip";
                    using (FileStream zipToOpen = new FileStream(sZipPath, FileMode.Create))
                    {
                        using (ZipArchive archive = new ZipArchive(zipToOpen, ZipArchiveMode.Create))
                        {
                            archive.CreateEntryFromFile(fileToCompress.FullName, fileToCompress.Name);
                        }
                    }
                }
                else
                {
                    // Later files reopen the archive in Update mode; a second file with the same
                    // name adds a duplicate entry.
                    using (ZipArchive archive = ZipFile.Open(sZipPath, ZipArchiveMode.Update))
                    {
                        FileInfo fileToCompress = new FileInfo(sFilePathToCompress);
                        archive.CreateEntryFromFile(fileToCompress.FullName, fileToCompress.Name);
                    }
                }
            }

            return sZipPath;
        }

        /// <summary>
        /// Decompression de la première entrée d'un fichier Zip dans un fichier unique
        /// </summary>
        /// <param name="bytes">array of byte of the file container</param>
        /// <param name="p_sFile">Local path where the zip file will be unzip</param>
        public static void UnzipInFile(this byte[] bytes, string p_sFile)
        {
            using (var stream = new MemoryStream(bytes))
            {
                var archive = new ZipArchive(stream);
                // Only the first entry is extracted; an empty archive throws. An existing target
                // file is overwritten.
                archive.Entries[0].ExtractToFile(p_sFile, true);
            }
        }


        /// <summary>
        /// Decompression d'un fichier Zip dans plusieurs fichiers
        /// Le nom des fichiers résultat est construit à partir de p_sFile sans son extension, suivi de l'extension de chaque entrée
        /// </summary>
        /// <param name="bytes">array of byte of the file container</param>
        /// <param name="p_sFile">Local path where the zip file will be unzip</param>
        public static void UnzipInFiles(this byte[] bytes, string p_sFile)
        {
            string sPath = "";
            int i = p_sFile.LastIndexOf('.');
            int iSlash = p_sFile.LastIndexOf('\\');
            // The extension of p_sFile is stripped only if its last dot is after the last
            // backslash; e.g. "C:\a.b\out" keeps "C:\a.b\out".
            if (i == -1)
            {
                sPath = p_sFile;
            }
            else
            {
                if (i < iSlash)
                    sPath = p_sFile;
                else
                    sPath = p_sFile.Substring(0, i);
            }
            string sFileName = "";

            using (var stream = new MemoryStream(bytes))
            {
                var archive = new ZipArchive(stream);
                for (int j = 0; j < archive.Entries.Count; j++)
                {
                    // The entry's extension starts at its first dot, so "data.tar.gz" gives
                    // ".tar.gz"; output for "x.txt" with p_sFile "C:\o\res.zip" is "C:\o\res.txt".
                    i = archive.Entries[j].Name.IndexOf(".");
                    if (i == -1)
                    {
                        // An entry without a dot is written to p_sFile itself, and entries sharing
                        // an extension overwrite each other.
                        sFileName = p_sFile;
                    }
                    else
                    {
                        string sExtension = archive.Entries[j].Name.Substring(i);
                        sFileName = sPath + sExtension;
                    }
                    archive.Entries[j].ExtractToFile(sFileName, true);
                }
            }

        }


        /// <summary>
        /// returns value from the sFieldName field include in the Json stream. returns null if this field doesn't exist
        /// </summary>
        /// <param name="jsonDic">List of key/value pairs describing the json stream</param>
        /// <param name="fieldName">key</param>
        /// <returns></returns>
        public static object ExtractValue(this Dictionary<string, object> jsonDic, string fieldName)
        {
            // Missing keys and null values both return null.
            if (jsonDic.ContainsKey(fieldName))
            {
                if (jsonDic[fieldName] == null) return null;
                else return jsonDic[fieldName];
            }
            else
                return null;

        }
        /// <summary>
        /// convert a string to the corresponding Type
        /// </summary>
        /// <param name="typeName"></param>
        /// <returns></returns>
        public static Type Convert_ToType(string typeName)
        {
            // Unknown names, including null, fall back to string.
            switch (typeName)
            {
                case "string":
                    return typeof(string);
                case "long":
                    return typeof(Int64);
                case "decimal":
                    return typeof(decimal);
                case "bool":
                    return typeof(bool);
                case "DateTime":
                    return typeof(DateTime);
            }
            return typeof(string);
        }




      
        #region "compress/uncompress de fichier"

        /// <summary>
        /// Compress a string with GZip algorithm
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] Zip(this string str)
        {
            using (var msi = new MemoryStream(Encoding.UTF8.GetBytes(str)))
            using (var mso = new MemoryStream())
            {
                // The GZip stream must be disposed before ToArray so its final block is flushed
                // into mso.
                using (var gs = new GZipStream(mso, CompressionMode.Compress))
                {
                    msi.CopyTo(gs);
                }
                return mso.ToArray();
            }
        }
        /// <summary>
        /// compress an array of byte with GZip algorithm
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static byte[] Zip(this byte[] bytes)
        {
            using (var msi = new MemoryStream(bytes))
            using (var mso = new MemoryStream())
            {
                using (var gs = new GZipStream(mso, CompressionMode.Compress))
                {
                    msi.CopyTo(gs);
                }
                return mso.ToArray();
            }
        }


        #endregion "compress/uncompress de fichier"

        #endregion public method
    }

      
}

/*
 * Supplies shared helpers for reading the text-driver field delimiter from the registry, for LZMA
 * compression to and from a self-describing byte layout, and for limiting which origin names
 * (VPNAME rows of DTSPAYPARTIES with TYPE_PARTENAIRE 1000) a user may see. m_OriginRights builds a
 * SQL fragment that m_CheckOrigin and m_OriginList both append right after "VPNAME". Compress
 * writes the same header that Decompress reads back: coder properties, then the 8-byte
 * uncompressed length, then the compressed data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Microsoft.Win32;
using System.Data;
using System.Text.RegularExpressions;
using SevenZip.Compression.LZMA;

using UMAPILib;
using ADODB;
using Microsoft.CSharp.RuntimeBinder;

namespace SELLATOR
{
    internal class OdbcSeparator
    {
        public OdbcSeparator()
        {
        }

        /// <summary>
        /// Reads the Format value under the Access text engine key of HKLM on every get, and falls
        /// back to ";" when the key or value is missing or the format is not recognised.
        /// </summary>
        public string Value
        {
            get
            {
                string l_separator = ";";
                RegistryKey l_key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office\16.0\Access Connectivity Engine\Engines\Text");
                
                string l_strFormat = l_key == null ? null : l_key.GetValue("Format") as string;
                if (l_strFormat == null) return l_separator;
                // Lowercasing makes the two named formats match in any letter case, while the
                // default branch still runs its regex on the original, case-sensitive string.
                switch (l_strFormat.ToLower())
                {
                    case "tabdelimited":
                        l_separator = "\t";
                        break;
                    case "csvdelimited":
                        l_separator = ",";
                        break;
                    default:
                        // The regex takes exactly one character between the parentheses, so
                        // "Delimited(|)" yields "|", while "Delimited(;;)" does not match and
                        // leaves ";".
                        var l_regex = new Regex(@"Delimited\((?<separator>.)\)");
                        Match l_match = l_regex.Match(l_strFormat);
                        if (l_match.Success)
                        {
                            l_separator = l_match.Groups["separator"].Value;
                        }
                        break;
                }

                return l_separator;
            }
        }
    }

    public class LZMA
    {
        public static byte[] Compress(byte[] toCompress)
        {
            Encoder coder = new Encoder();

            using (MemoryStream inStream = new MemoryStream(toCompress))
            using (var outStream = new MemoryStream())
            {

                // Writes the encoder properties first, because Decompress reads 5 property bytes
                // from the start before anything else.
                coder.WriteCoderProperties(outStream);
                // Stores the uncompressed length as 8 bytes in machine byte order, which
                // Decompress decodes with BitConverter.ToInt64 to know where output ends.
                outStream.Write(BitConverter.GetBytes(inStream.Length), 0, 8);

                coder.Code(inStream, outStream, inStream.Length, -1, null);

                return outStream.ToArray();
            }
        }

        public static void Decompress(byte[] toDecompress, string l_strPathFile)
        {
            Decoder coder = new Decoder();

            // File.Create truncates, so an existing file longer than the output keeps none of
            // its old trailing bytes.
            using (var inStream = new MemoryStream(toDecompress))
            using (Stream outStream = File.Create(l_strPathFile))
            {

                // These reads consume the header in the same order Compress wrote it, so the
                // stream is positioned at the compressed data when Code starts.
                byte[] properties = new byte[5];
                inStream.Read(properties, 0, 5);

                byte[] fileLengthBytes = new byte[8];
                inStream.Read(fileLengthBytes, 0, 8);
                long fileLength = BitConverter.ToInt64(fileLengthBytes, 0);

                coder.SetDecoderProperties(properties);
                // Passing the stored length as the output size makes the decoder stop after
                // exactly that many bytes.
                coder.Code(inStream, outStream, inStream.Length, fileLength, null);
            }
        }
    }

    public class Common
    {
        #region "Constantes"

        public const string _NO_ACTIVATION_MSG_ = "Activation is disabled";
        public const string _4EYES_ERROR_MSG_ = "4 eyes error";

        public const int _NO_VALUE_ = -1;

        public const int _TYPE_INDIV_ = 0;
        public const int _TYPE_COLLECT_ = 1;

        public const int _SOURCE_MANUAL_ = 0;
        public const int _SOURCE_IMPORT_ = 1;

        public const int _LASTACTION_MANUAL_CREATE_ = 1;
        public const int _LASTACTION_IMPORT_CREATE_ = 2;

        public const int _LASTACTION_MANUAL_UPDATE_ = 3;
        public const int _LASTACTION_IMPORT_UPDATE_ = 4;

        public const int _STATUS_INACTIF_ = 0;
        public const int _STATUS_ACTIF_ = 1;

        public const int _ACCOUNT_LOCAL_ = 0;
        public const int _ACCOUNT_IBAN_ = 1;

        public const string BENEF_RAISOC_OR_IDCOLLECTIVE_NULL_ = "NA"; //valeur mise dans raison sociale et idcollectif pour matching ensemble
        public const string _USER_SYSTEM_ = "$SYSTEM$";

        #endregion

        /// <summary>
        /// Retrieve right restriction
        /// </summary>
        public static string m_OriginRights(UMAPILib.UMAPIUser p_oLoggedUser, string p_sWidgetprofile)
        {
            string l_sRights = "";

            // In soft mode, every origin linked to any of the user's profiles is excluded, so the
            // user sees only origins outside them.
            if (p_sWidgetprofile == "SELFWORKING" ) // soft
            {
                string l_sProfileCodes = "";
                int l_Count = p_oLoggedUser.Profiles.Count;
                for (int i = 0; i < l_Count; i++)
                {
                    if (i != 0) l_sProfileCodes += ",";

                    // Each code is written as a Unicode literal with quotes doubled, so profiles A
                    // and O'B give N'A',N'O''B'; a null code becomes N''.
                    l_sProfileCodes += "N'" + (p_oLoggedUser.Profiles[i].Code ?? "").Replace("'", "''") + "'";
                }

                // With no profiles, N'' stands in for the list, because an empty IN () would not
                // be valid SQL.
                l_sRights = string.Format(" NOT IN (SELECT VPNAME FROM UM_PROFILES_ORIGIN WHERE PROFILE_CODE IN ({0})) ", l_Count == 0 ? "N''" : l_sProfileCodes);
            }
            else //hard
            {
                // In hard mode, only the origin named by the widget profile passes; a null profile
                // becomes '' and matches nothing.
                l_sRights = " IN ('" + (p_sWidgetprofile ?? "").Replace("'", "''") + "') ";
            }

            return l_sRights;
        }

        /// <summary>
        /// Check origin and right restriction
        /// </summary>
        public static void m_CheckOrigin(UMAPILib.UMAPIUser p_oLoggedUser, string p_sWidgetprofile, ADODB.Connection p_oConn, string p_origin)
        {
            //Controles
            ADODB.Command l_oCommand = new ADODB.Command();
            ADODB.Recordset l_oRsData = new ADODB.Recordset();

            l_oCommand.ActiveConnection = p_oConn;
            // Quotes in the origin are doubled before it is inlined, and the rights fragment is
            // appended after "VPNAME" to finish the condition.
            l_oCommand.CommandText = string.Format("SELECT VPNAME FROM DTSPAYPARTIES WHERE TYPE_PARTENAIRE = 1000 AND VPNAME = N'{0}' AND VPNAME {1} ",
                                                    p_origin.Replace("'", "''"),
                                                    Common.m_OriginRights(p_oLoggedUser, p_sWidgetprofile));

            l_oRsData = l_oCommand.Execute();

            // An empty result means the origin is not a type-1000 party or is outside the user's
            // rights; both cases raise the same error.
            if (l_oRsData.EOF) throw new Exception("Data permission error");
        }

        /// <summary>
        /// Load origin list
        /// </summary>
        public static void m_OriginList(UMAPILib.UMAPIUser p_oLoggedUser, string p_sWidgetprofile, ref List<string> products)
        {
            // The caller's list is replaced before the query runs, so if the query fails, the
            // caller is left holding an empty list.
            products = new List<string>();

            ADODB.Connection l_oConn = new ADODB.Connection();
            ADODB.Command l_oCommand = new ADODB.Command();
            ADODB.Recordset l_oRsData = new ADODB.Recordset();

            try
            {
                // Opens a dedicated connection from the user's connection string, with no separate
                // user name or password.
                l_oConn.Open(p_oLoggedUser.ActiveConnection, "", "");

                l_oCommand.ActiveConnection = l_oConn;
                l_oCommand.CommandText = string.Format("SELECT VPNAME FROM DTSPAYPARTIES WHERE TYPE_PARTENAIRE = 1000 AND VPNAME {0} ORDER BY VPNAME ASC",
                                                        m_OriginRights(p_oLoggedUser, p_sWidgetprofile));

                l_oRsData = l_oCommand.Execute();

                while (!l_oRsData.EOF)
                {
                    products.Add(l_oRsData.Fields["VPNAME"].Value.Trim());

                    l_oRsData.MoveNext();
                }

                l_oCommand = null; //: free object

                l_oConn.Close();
                l_oConn = null;

            }
            catch (Exception ex)
            {
                // State 1 is ADO's open state, so only a connection that actually opened is closed
                // before the error is rethrown.
                if (l_oConn != null && l_oConn.State == 1) l_oConn.Close();
                throw ex;
            }
        }
    }
}

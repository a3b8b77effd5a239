/*
 * Takes pending formatting jobs from the DTS_JOB table of each workgroup, runs each through the
 * CFFmtRun formatter and writes the result back to the job's row. FillWorkAsync copies up to
 * PILE_SIZE rows with WKSTATUS 0 into the static per-workgroup cache listWork, so it has to run
 * for a workgroup before ExecuteWorkAsync finds anything there. ExecuteWorkAsync starts one
 * m_ExecuteTask per cached job and tracks it in the static m_ApifmtJobInExecution list.
 * m_ExecuteTask calls ExecuteWork, which unpacks the inputs and gets its argument string from
 * m_GetParameters; it then zips the outputs and sets WKSTATUS to 2 with the response or to 3 with
 * the error.
 */
using System;
using System.Web.Script.Serialization;
using System.Reflection;
using ADODB;
using System.Runtime.InteropServices;
using remoteclient;
using Microsoft.Win32;
using System.IO;
using UMAPILib;
using CFFMTMODLib;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Runtime.Remoting.Messaging;

using DevTrends.WCFDataAnnotations;

namespace TorsaTo
{
    /// <summary>
    /// The job cache, the in-execution list, Debug and ApifmtAsyncUser are static, so every
    /// instance of this class shares them. The file-location helpers and the execution methods are
    /// instance members.
    /// </summary>
    public class ApiFmtTasks
    {
        /// <summary>
        /// When true, progress and errors are written to the console, and every "if (!Debug)"
        /// cleanup block is skipped, so temporary input, output and zip files stay on disk for
        /// inspection.
        /// </summary>
        public static bool Debug = false;
        /// <summary>
        /// User code given to UMAPIUser.Code by FillWorkAsync and ExecuteWorkAsync. The
        /// ActiveConnection of that user object is the connection string opened against DTS_JOB and
        /// handed on to the formatter.
        /// </summary>
        public static String ApifmtAsyncUser = "";
        /// <summary>
        /// Caps three things: the rows read per FillWorkAsync call, the number of job entries one
        /// workgroup cache accepts, and the size argument passed to FMTWorkExecute.
        /// </summary>
        const int PILE_SIZE = 10;

        /// <summary>
        /// ExecuteWorkAsync adds an entry when it launches a job and sets isfinished once the job's
        /// task completes or fails. A finished entry is removed, together with its cache slot, the
        /// next time FillWorkAsync or ExecuteWorkAsync meets that job id.
        /// </summary>
        static List<JobInExec> m_ApifmtJobInExecution = new List<JobInExec>();

        /// <summary>
        /// Holds at most one CacheWork per workgroup name. It is created by FillWorkAsync when the
        /// first pending job of that workgroup is read.
        /// </summary>
        static List<CacheWork> listWork = new List<CacheWork>();

        /// <summary>
        /// Marks a job id as launched, so a later ExecuteWorkAsync pass does not start the same job
        /// again. isfinished is the signal that lets the id be evicted; threadid records the
        /// managed thread that launched it.
        /// </summary>
        private class JobInExec
        {
            public String idjob
            {
                get;
                set;
            }

            public bool isfinished
            {
                get;
                set;
            }

            public int threadid
            {
                get;
                set;
            }
        };

        /// <summary>
        /// Pending jobs of one workgroup. dtsjob maps the trimmed IDJOB to the raw REQUEST JSON
        /// text, which ExecuteWorkAsync deserializes. The Hashtable grows past its initial capacity
        /// of 3, but FillWorkAsync stops adding at PILE_SIZE entries.
        /// </summary>
        private class CacheWork
        {
            public String workgroup = "";
            public Hashtable dtsjob = new Hashtable(3);
        };

        /// <summary>
        /// Appends names to the caller's list without clearing it first. Any exception is swallowed
        /// and logged only in Debug mode, so the caller can receive a partial list.
        /// </summary>
        public static void GetListOfWorkGroup(ref List<String> p_oWkGrp, String p_strApiFmtWorkGrpException)
        {
            try
            {
                if (Debug) Console.WriteLine("Start GetListOfWorkGroup For ApiFmt.");
                var remoteXDLO = new CDComXDLO().GetRemoteXDLO();
                var remoteDlGroups = remoteXDLO.GetDLGroups();
                // The count is captured once. The remote group collection is read from index 1
                // upward, so element i+1 is the group for loop step i.
                for (int i = 0, end = remoteDlGroups.Count; i < end; i++)
                {
                    // A group is skipped when its bracketed name appears in the exception string.
                    // For example, "[GRP1][GRP2]" excludes GRP1 and GRP2 but not GRP, because the
                    // search looks for "[GRP]" with both brackets.
                    if (!p_strApiFmtWorkGrpException.Contains("[" + remoteDlGroups[i + 1].Name + "]"))
                    {
                        if (Debug) Console.WriteLine("-->" + remoteDlGroups[i + 1].Name);
                        p_oWkGrp.Add(remoteDlGroups[i + 1].Name);
                    }
                }
                remoteXDLO.CloseSession();
                if (Debug) Console.WriteLine("End GetListOfWorkGroup For ApiFmt.");
            }
            catch (System.Exception e)
            {
                if (Debug) Console.WriteLine("GetListOfWorkGroup error : HResult = [" + e.HResult + "] ," +
                                              "Message = [" + e.Message + "], " +
                                              "StackTrace = [" + e.StackTrace + "]");
            }
        }

        /// <summary>
        /// Splits the low 8 bits of workType into a BitArray, least significant bit first. It
        /// overwrites the bit at index, then rebuilds the value from bit 7 down. Example: 10
        /// (binary 1010) with index 1 set to false gives 8. Bits above the eighth are dropped, so
        /// 300 is treated as 44.
        /// </summary>
        private void m_UpdateWorkType(ref int workType, int index, bool Value)
        {
            BitArray oBitArray = new BitArray(8);
            for (int i = 0; i < 8; i++)
            {
                // Each step stores the lowest remaining bit and then shifts right by halving.
                oBitArray[i] = ((workType % 2) != 0);
                workType = (workType / 2);
            }
            oBitArray[index] = Value;
            workType = 0;
            for (int i = 0; i < 8; i++)
            {
                // Rebuilds the value from the most significant bit: doubling shifts left, and the
                // current bit is then added.
                workType = 2 * workType;
                workType = workType + (oBitArray[7 - i] == true ? 1 : 0);
            }
        }

        /// <summary>
        /// The temp path followed by "file", with no separator after it. Callers append the job id
        /// directly, so a temp path of C:\Temp\ and job J1 give C:\Temp\fileJ1, plus extensions
        /// such as .BP.
        /// </summary>
        private string m_FileLocation
        {
            get
            {
                string l_strRsOneFmtala = System.IO.Path.GetTempPath() + "file";
                return l_strRsOneFmtala;
            }
        }

        public string FileLocation
        {
            get
            {
                return m_FileLocation;
            }
        }

        /// <summary>
        /// Maps a request product to the product key passed to GetConnString. SMP_P5 becomes P5;
        /// PDS, U2 and BCP pass through unchanged; anything else, including null, falls to the
        /// default CS.
        /// </summary>
        private string m_GetXdloProduct(string product)
        {
            string l_result = "";
            switch (product)
            {
                case "SMP_P5":
                    l_result = "P5";
                    break;
                case "PDS":
                case "U2":
                case "BCP":
                    l_result = product;
                    break;
                default:
                    l_result = "CS";
                    break;
            }
            return l_result;
        }

        /// <summary>
        /// Builds the command-line argument string for FMTWorkExecute. It also fills three ref
        /// outputs: the output path, a label naming the kind of work run (which m_ExecuteTask
        /// tests), and a flag for conversions with special output. The branch is chosen first by
        /// work-type bit 128 (conversion), then by bit 32 (visualization), and otherwise by the
        /// upper-cased work name. A remote XDLO session is opened here to read workgroup connection
        /// strings.
        /// </summary>
        private string m_GetParameters(DTS.ApifmtPostWorkReq p_oReq, string p_strFilePath, string p_strErrFilePath, string p_strUncompressedDirectory,
                                                int p_iWorkType, String p_strIdJob, String p_strWkGrp, ref string p_strOutputFile, ref string p_strWorkTypeExecuted, ref bool p_blnSpeOutput)
        {
            var remoteXDLO = new CDComXDLO().GetRemoteXDLO();
            var remoteDlGroups = remoteXDLO.GetDLGroups();
            string l_strParameters = "";
            OdbcSeparator osep = new OdbcSeparator();
            // Default output path, for example "<temp>J1_file.out" for job J1. Several branches
            // below replace it with a PDF path or a directory.
            p_strOutputFile = System.IO.Path.GetTempPath() + p_strIdJob + "_file.out";

            int wt = p_iWorkType;
            int wtVisu = p_iWorkType;

            String l_strWorkupper = p_oReq.work.ToUpper();
            // Conversion is tested before visualization, so a work type with both bits set, such
            // as 160 (128+32), takes the conversion path.
            int iConv = (wt & 128);
            wtVisu = wtVisu & 32;
            if (iConv == 128)
            {
                p_strWorkTypeExecuted = "IsAConversion";
                // Five quoted arguments: input, SBE service, finality, the P5 connection string
                // and output. Quotes inside the connection string are escaped as \" so it stays
                // one quoted argument.
                if (l_strWorkupper.EndsWith("_VIASBE"))
                {
                    var remoteDlGroup = remoteDlGroups.Find(p_strWkGrp);
                    l_strParameters = "\"" + p_strFilePath + "\" ";
                    l_strParameters = l_strParameters + "\"" + p_oReq.sbeservice + "\" ";
                    l_strParameters = l_strParameters + "\"" + p_oReq.finality + "\" ";
                    l_strParameters = l_strParameters + "\"" + remoteDlGroup.GetConnString(m_GetXdloProduct("SMP_P5")).Replace("\"", "\\\"") + "\" ";
                    l_strParameters = l_strParameters + "\"" + p_strOutputFile + "\"";
                }
                else if (l_strWorkupper.Equals("P160_2_SDD_VIA_FRPPAIEMENT"))
                {
                    var remoteDlGroup = remoteDlGroups.Find(p_strWkGrp);
                    l_strParameters = "\"" + p_strFilePath + "\" ";
                    l_strParameters = l_strParameters + "\"" + p_oReq.transactioncode + "\" ";
                    l_strParameters = l_strParameters + "\"" + p_oReq.rank + "\" ";
                    l_strParameters = l_strParameters + "\"" + remoteDlGroup.GetConnString("U2").Replace("\"", "\\\"") + "\" ";
                    l_strParameters = l_strParameters + "\"" + p_strOutputFile + "\"";
                }
                else if (l_strWorkupper.EndsWith("_RB7") || l_strWorkupper.EndsWith("_RB9"))
                {
                    p_blnSpeOutput = true;
                    l_strParameters = "\"" + p_strFilePath + "\" ";
                    l_strParameters = l_strParameters + "\"" + p_strOutputFile + "\"";
                    l_strParameters = l_strParameters + " /BIC=" + p_oReq.rulebook_bic;
                }
                else if (l_strWorkupper.Contains("_VIA_"))
                {
                    var remoteDlGroup = remoteDlGroups.Find(p_strWkGrp);
                    l_strParameters = "\"" + p_strFilePath + "\" \"\" \"\" ";
                    l_strParameters = l_strParameters + "\"" + remoteDlGroup.GetConnString(m_GetXdloProduct(l_strWorkupper.Contains("_VIA_FRP") ? "U2" : "SMP_P5")).Replace("\"", "\\\"") + "\" ";
                    l_strParameters = l_strParameters + "\"" + p_strOutputFile + "\"";
                }
                else if (l_strWorkupper.StartsWith("FLUX_5_") || l_strWorkupper.StartsWith("ACMT024_SEPAMAIL_"))
                {
                    p_blnSpeOutput = true;
                    p_strOutputFile = System.IO.Path.GetTempPath() + "\\" + p_strIdJob;
                    if (Directory.Exists(p_strOutputFile)) Directory.Delete(p_strOutputFile, true);
                    Directory.CreateDirectory(p_strOutputFile);
                    l_strParameters = "\"" + p_strFilePath + "\" ";
                    l_strParameters = l_strParameters + "\"" + p_strOutputFile + "\"";
                }
                else
                {
                    p_blnSpeOutput = true;
                    l_strParameters = "\"" + p_strFilePath + "\" ";
                    l_strParameters = l_strParameters + "\"" + p_strOutputFile + "\"";
                }
            }
            else if (wtVisu == 32)
            {
                // These three report-driven names produce a PDF and use the label
                // IsAVisualizationEditions. The first argument is the resolved report file path.
                if (l_strWorkupper == "ODBC_TXT_VISU" || l_strWorkupper == "SQL_TABLES_VISU" ||
                    l_strWorkupper == "SQL_FORMULA_VISU")
                {
                    // For ODBC types
                    p_strOutputFile = System.IO.Path.GetTempPath() + p_strIdJob + "_file.pdf";
                    p_strWorkTypeExecuted = "IsAVisualizationEditions";
                    string strParam2 = "";
                    // When a report file is named, its path is built from the registry
                    // SCRIPT_PRODUCT folder plus project\product\. If rptfile exists there it is
                    // used directly; otherwise it is looked up in a language subfolder, rptlang if
                    // given or else the current culture LCID (for example ...\1033\report). If
                    // rptfile is null or the key is absent, the report argument stays "".
                    if (p_oReq.rptfile != null)
                    {
                        RegistryKey regsetting = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\XRT\Clint\Setting");
                        if (regsetting != null)
                        {
                            strParam2 = (String)regsetting.GetValue("SCRIPT_PRODUCT");
                            // Adds the backslash separator when the registry value lacks one, so
                            // the project folder is not glued onto the last folder name.
                            if (strParam2[strParam2.Length - 1] != '\\')
                                strParam2 += "\\";
                            strParam2 += p_oReq.project + "\\" + p_oReq.product + "\\";

                            if (File.Exists(strParam2 + p_oReq.rptfile))
                                strParam2 += p_oReq.rptfile;
                            else
                            {
                                if (!string.IsNullOrEmpty(p_oReq.rptlang))
                                    strParam2 += p_oReq.rptlang + "\\" + p_oReq.rptfile;
                                else
                                    strParam2 += CultureInfo.CurrentCulture.LCID.ToString() + "\\" +
                                                 p_oReq.rptfile;
                            }
                            regsetting.Close();
                        }
                    }
                    // For the text variant the data file is the shortest path among the files
                    // extracted by ExecuteWork. For example, "a.txt" is chosen over "a.txt.idx".
                    // On equal lengths the earlier file in GetFiles order is kept.
                    if (l_strWorkupper == "ODBC_TXT_VISU")
                    {
                        string[] files = Directory.GetFiles(p_strUncompressedDirectory);
                        string l_strShorterFile = files[0];
                        for (int i = 1; i < files.Length; i++)
                        {
                            if (files[i].Length < l_strShorterFile.Length)
                            {
                                l_strShorterFile = files[i];
                            }
                        }
                        // Arguments: quoted report, quoted data file, the literal PL, and the
                        // quoted PDF output.
                        l_strParameters = string.Format("\"{0}\" \"{1}\" {2} \"{3}\"", strParam2, l_strShorterFile, "PL", p_strOutputFile);
                    }
                    else
                    {
                        // The SQL variants take a connection string instead of a data file. It is
                        // picked through m_GetXdloProduct from the request product.
                        var remoteDlGroup = remoteDlGroups.Find(p_strWkGrp);
                        l_strParameters = string.Format("\"{0}\" \"{1}\" {2} \"{3}\"", strParam2, remoteDlGroup.GetConnString(m_GetXdloProduct(p_oReq.product)).Replace("\"", "\\\""), "PL", p_strOutputFile);

                        // Only the formula variant adds the report parameter, quoted, and empty
                        // when null.
                        if (l_strWorkupper == "SQL_FORMULA_VISU")
                        {
                            l_strParameters += string.Format(" \"{0}\"", (p_oReq.rptparam != null ? p_oReq.rptparam : ""));
                        }
                        // The SQL request is appended as "" when absent and appended unchanged
                        // when it already starts and ends with a quote. Otherwise it is wrapped in
                        // quotes, so SELECT 1 becomes "SELECT 1".
                        if (p_oReq.rptsqlreq == null || p_oReq.rptsqlreq.Length == 0)
                        {
                            l_strParameters += string.Format(" \"\"");
                        }
                        else if (p_oReq.rptsqlreq.Substring(0, 1) == "\"" && p_oReq.rptsqlreq.Substring(p_oReq.rptsqlreq.Length - 1, 1) == "\"")
                        {
                            l_strParameters += string.Format(" {0}", p_oReq.rptsqlreq);
                        }
                        else
                        {
                            l_strParameters += string.Format(" \"{0}\"", p_oReq.rptsqlreq);
                        }
                    }
                }
                else
                {
                    // Generic visualization: input, Y, "P" followed by visuprepa (so "L" gives
                    // PL), the PDF output, then ref:"..." holding rptreference or, when that is
                    // empty, today's long date string.
                    p_strOutputFile = System.IO.Path.GetTempPath() + p_strIdJob + "_file.pdf";
                    p_strWorkTypeExecuted = "IsAVisualization";
                    string strParam5 = "Y";
                    string strParam4 = string.IsNullOrEmpty(p_oReq.rptreference) ? System.DateTime.Now.ToLongDateString() : p_oReq.rptreference;
                    l_strParameters = string.Format("\"{0}\" {1} {2} \"{3}\" ref:\"{4}\"", p_strFilePath, strParam5, "P" + p_oReq.visuprepa, p_strOutputFile, strParam4);

                    // These four names add the EBICS partner as a PARTNER:"..." argument.
                    if (l_strWorkupper == "HAA_VISU" || l_strWorkupper == "HKD_VISU" || l_strWorkupper == "HTD_VISU"
                        || l_strWorkupper == "HPD_VISU")
                    {
                        l_strParameters = string.Format("{0} PARTNER:\"{1}\"", l_strParameters, p_oReq.ebics_partner);
                    }
                }
            }
            else
            {
                if (string.Compare(l_strWorkupper, "REMITTANCESLIP") == 0 || string.Compare(l_strWorkupper, "BORDEREAU") == 0)
                {
                    if (string.Compare(l_strWorkupper, "REMITTANCESLIP") == 0)
                    {
                        p_strWorkTypeExecuted = "IsARemittanceSlip";
                    }
                    else
                    {
                        p_strWorkTypeExecuted = "IsARemittanceBordereau";
                    }
                    string strParam4 = "Y";

                    // When both companion payloads are supplied, each is base64-decoded, unzipped
                    // and moved beside the input under the input's name without its extension. For
                    // an input X.in they become X.B01 and X.H00, and X is passed as the second
                    // argument.
                    if (!string.IsNullOrEmpty(p_oReq.fileb01) && !string.IsNullOrEmpty(p_oReq.fileh00))
                    {
                        string l_realPath = p_strFilePath.Remove(p_strFilePath.LastIndexOf('.'));
                        string l_strB01FilePath = l_realPath + ".B01";
                        File.Move(TorsaTo.JsonHelpers.UnzipInFile(Convert.FromBase64String(p_oReq.fileb01), p_strIdJob, "B01", false), l_strB01FilePath);

                        string l_strH00FilePath = l_realPath + ".H00";
                        File.Move(TorsaTo.JsonHelpers.UnzipInFile(Convert.FromBase64String(p_oReq.fileh00), p_strIdJob, "H00", false), l_strH00FilePath);

                        l_strParameters = "\"" + p_strFilePath + "\" \"" + l_realPath + "\" " + strParam4 + " P \"" + p_strOutputFile + "\"";
                    }
                    else
                    {
                        // Without supplied companions, constructing RSComFiles writes placeholder
                        // H00 and B01 tables under a new temp base path. That base path, without
                        // extension, is passed in their place.
                        var oRS = new TorsaTo.ApiFmtTasks.RSComFiles();
                        l_strParameters = "\"" + p_strFilePath + "\" \"" + oRS.TableLocation + "\" " + strParam4 + " P \"" + p_strOutputFile + "\"";
                    }
                }
                else
                {
                    if (string.Compare(l_strWorkupper, "PREPA") == 0)
                    {
                        p_strWorkTypeExecuted = "IsAPrepa";
                        // The second argument is the output base m_FileLocation + id. The ODBC
                        // separator and PASDEVISU follow after Y.
                        l_strParameters = "\"" + p_strFilePath + "\"  \"" + m_FileLocation + p_strIdJob + "\" Y " + osep.Value + " PASDEVISU";
                        // On vérifie la présence du BOM en tout début de fichier
                        using (FileStream fs = new FileStream(p_strFilePath, FileMode.Open, FileAccess.Read))
                        {
                            // Up to 4 bytes are read, but only the first 3 are compared. A file
                            // shorter than 3 bytes leaves zeros in the buffer and so counts as
                            // having no UTF-8 BOM.
                            byte[] buffer = new byte[4];
                            fs.Read(buffer, 0, 4);

                            if (buffer[0] != 0xEF || buffer[1] != 0xBB || buffer[2] != 0xBF)
                            {
                                // m_ExecuteTask later zips the base file, .BP, .CP and .ERR
                                // without checking that they exist, and .CP2 only when present.
                                // Creating them empty here means they exist when a file without a
                                // BOM reaches that step.
                                using (File.Create(m_FileLocation + p_strIdJob)) { }
                                using (File.Create(m_FileLocation + p_strIdJob + ".BP")) { }
                                using (File.Create(m_FileLocation + p_strIdJob + ".CP2")) { }
                                using (File.Create(m_FileLocation + p_strIdJob + ".CP")) { }
                                using (File.Create(m_FileLocation + p_strIdJob + ".ERR")) { }
                            }
                        }
                    }
                    else
                    {
                        if (string.Compare(l_strWorkupper, "DELREJET") == 0 || string.Compare(l_strWorkupper, "DELSIGNE") == 0)
                        {
                            if (string.Compare(l_strWorkupper, "DELREJET") == 0)
                            {
                                p_strWorkTypeExecuted = "IsADelRejet";
                            }
                            else
                            {
                                p_strWorkTypeExecuted = "IsADelSigne";
                            }
                            // On vérifie la présence du BOM en tout début de fichier
                            using (FileStream fs = new FileStream(p_strFilePath, FileMode.Open, FileAccess.Read))
                            {
                                byte[] buffer = new byte[4];
                                fs.Read(buffer, 0, 4);

                                // Without a UTF-8 BOM an empty output file is created in advance.
                                // The err path passed below is "" when the request has no errfile.
                                if (buffer[0] != 0xEF || buffer[1] != 0xBB || buffer[2] != 0xBF)
                                {
                                    using (File.Create(p_strOutputFile)) { }
                                }
                            }

                            l_strParameters = "\"" + p_strFilePath + "\" ";
                            l_strParameters = l_strParameters + "\"" + p_strOutputFile + "\" ";
                            l_strParameters = l_strParameters + "\"" + p_strErrFilePath + "\" ";
                            l_strParameters += " Y ";
                            l_strParameters = l_strParameters + " " + osep.Value + " ";
                            l_strParameters += " PASDEVISU";
                        }
                        else
                        {
                            // BCP_GEN_CERG and CONV_FMT_CERG share the label IsABcpGenCerg.
                            // UPDATEFILE inserts four request fields and an empty quoted argument
                            // between the input and the output.
                            if (string.Compare(l_strWorkupper, "BCP_GEN_CERG") == 0 || string.Compare(l_strWorkupper, "CONV_FMT_CERG") == 0 || string.Compare(l_strWorkupper, "UPDATEFILE") == 0)
                            {
                                if (string.Compare(l_strWorkupper, "BCP_GEN_CERG") == 0 || string.Compare(l_strWorkupper, "CONV_FMT_CERG") == 0)
                                {
                                    p_strWorkTypeExecuted = "IsABcpGenCerg";
                                }
                                else
                                {
                                    p_strWorkTypeExecuted = "IsAUpdateFile";
                                }
                                l_strParameters = "\"" + p_strFilePath + "\" ";
                                if (string.Compare(l_strWorkupper, "UPDATEFILE") == 0)
                                {
                                    l_strParameters = l_strParameters + "\"" + p_oReq.updatefile_interlocutor + "\" ";
                                    l_strParameters = l_strParameters + "\"" + p_oReq.updatefile_protocolo + "\" ";
                                    l_strParameters = l_strParameters + "\"" + p_oReq.updatefile_servicio + "\" ";
                                    l_strParameters = l_strParameters + "\"" + p_oReq.updatefile_cliente + "\" ";
                                    l_strParameters += "\"\" ";
                                }
                                l_strParameters = l_strParameters + "\"" + p_strOutputFile + "\" ";
                            }
                            else
                            {
                                if (string.Compare(l_strWorkupper, "BFI_MQ") == 0)
                                {
                                    p_strWorkTypeExecuted = "IsABfiMq";
                                    // The queue name is quoted, but the bank value is appended
                                    // without quotes.
                                    l_strParameters = "\"" + p_strFilePath + "\" ";
                                    l_strParameters = l_strParameters + "\"" + p_oReq.bankimport_queue + "\" ";
                                    l_strParameters += p_oReq.bankimport_bank;
                                }
                                else
                                {
                                    // Fallback by product: U2 and XES get the input, the temp
                                    // directory with its trailing backslash removed, and
                                    // -outputfile:"...".
                                    if (string.Compare(p_oReq.product, "U2") == 0 ||
                                        string.Compare(p_oReq.product, "XES") == 0)
                                    {
                                        String l_strTemp = System.IO.Path.GetTempPath();
                                        int x = l_strTemp.Length;
                                        if (l_strTemp[x - 1] == '\\')
                                            l_strTemp = l_strTemp.Remove(x - 1);
                                        l_strParameters = "\"" + p_strFilePath + "\" ";
                                        l_strParameters = l_strParameters + "\"" + l_strTemp + "\" ";
                                        l_strParameters = l_strParameters + "-outputfile:\"" + p_strOutputFile + "\"";
                                    }
                                    else if (!string.IsNullOrWhiteSpace(p_oReq.args))
                                    {
                                        l_strParameters = p_oReq.args.Replace("$INPUTFILE$",p_strFilePath).Replace("$OUTPUTFILE$",p_strOutputFile);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (Debug) Console.WriteLine("Apifmt string parameters [ " + l_strParameters + " ]");
            // The XDLO session is closed only when the method returns normally; an exception
            // thrown above leaves before this call.
            remoteXDLO.CloseSession();
            return l_strParameters;
        }

        /// <summary>
        /// Runs one job synchronously. It writes the base64 zipped payloads to temp files, opens an
        /// ADO connection, connects the formatter for the product and reads the work description
        /// for its WorkType bits. It then builds the arguments, executes the work and returns the
        /// trace, error text, output path, work-type label and special-output flag through the ref
        /// parameters. A non-empty p_strError is how callers detect failure; no exception escapes.
        /// </summary>
        public void ExecuteWork(DTS.ApifmtPostWorkReq p_oReq, string p_strIdJob, string p_strConn, String p_strWkGrp,
                                            ref string p_strTrace, ref string p_strError, ref string p_strOutputFile, ref string p_strWorkTypeExecuted, ref bool p_blnSpeOutput)
        {
            var l_oConn = new Connection();
            string l_strFilePath = "";
            string l_strErrFilePath = "";
            string l_strC00FilePath = "";
            string l_strC01FilePath = "";
            string l_strB00FilePath = "";
            string l_strTotFilePath = "";
            string l_strUncompressedDirectory = "";

            long l_lReturn = 0;
            try
            {
                // Work with visuprepa "L" takes its main file with the H00 tag. The optional C00,
                // C01, B00 and TOT payloads are moved beside it under the same base name with
                // those extensions.
                if (p_oReq.visuprepa=="L")
                {
                    if (!string.IsNullOrEmpty(p_oReq.file))
                    {
                        l_strFilePath = TorsaTo.JsonHelpers.UnzipInFile(Convert.FromBase64String(p_oReq.file), p_strIdJob, "H00", false);
                    }
                    string realPath = l_strFilePath.Remove(l_strFilePath.LastIndexOf('.'));
                    if (!string.IsNullOrEmpty(p_oReq.filec00))
                    {
                        l_strC00FilePath = realPath + ".C00";
                        File.Move(TorsaTo.JsonHelpers.UnzipInFile(Convert.FromBase64String(p_oReq.filec00), p_strIdJob, "C00", false), l_strC00FilePath);
                    }
                    if (!string.IsNullOrEmpty(p_oReq.filec01))
                    {
                        l_strC01FilePath = realPath + ".C01";
                        File.Move(TorsaTo.JsonHelpers.UnzipInFile(Convert.FromBase64String(p_oReq.filec01), p_strIdJob, "C01", false), l_strC01FilePath);
                    }
                    if (!string.IsNullOrEmpty(p_oReq.fileb00))
                    {
                        l_strB00FilePath = realPath + ".B00";
                        File.Move(TorsaTo.JsonHelpers.UnzipInFile(Convert.FromBase64String(p_oReq.fileb00), p_strIdJob, "B00", false), l_strB00FilePath);
                    }
                    if (!string.IsNullOrEmpty(p_oReq.filetot))
                    {
                        l_strTotFilePath = realPath + ".TOT";
                        File.Move(TorsaTo.JsonHelpers.UnzipInFile(Convert.FromBase64String(p_oReq.filetot), p_strIdJob, "TOT", false), l_strTotFilePath);
                    }
                }
                else
                {
                    // Without a report file the payload is one input file, tagged "in". With a
                    // report file the whole zip is extracted into a new GUID-named temp directory,
                    // which the ODBC_TXT_VISU branch scans.
                    if (string.IsNullOrEmpty(p_oReq.rptfile))
                    {
                        if (!string.IsNullOrEmpty(p_oReq.file))
                        {
                            l_strFilePath = TorsaTo.JsonHelpers.UnzipInFile(Convert.FromBase64String(p_oReq.file), p_strIdJob, "in", true);
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(p_oReq.file))
                        {
                            l_strUncompressedDirectory = string.Format("{0}{1}", System.IO.Path.GetTempPath(), Guid.NewGuid().ToString());
                            TorsaTo.JsonHelpers.UnzipInPath(Convert.FromBase64String(p_oReq.file), l_strUncompressedDirectory);
                        }
                    }
                }
                // The error file is only used by the DELREJET and DELSIGNE parameter branches.
                if (!string.IsNullOrEmpty(p_oReq.errfile))
                {
                    l_strErrFilePath = TorsaTo.JsonHelpers.UnzipInFile(Convert.FromBase64String(p_oReq.errfile),p_strIdJob, "err", false);
                }
                var l_oE = new CFFmtRun();
                l_oConn.Open(p_strConn, "", "", -1);
                l_oE.ActiveConnection = l_oConn;
                // The handle returned here is reused for FMTGetWorkDescr and must be released with
                // FMTDisconnect after execution.
                int l_iHandle = l_oE.FMTConnect(p_oReq.product);
                var l_oWorkDescr = new WorkDescr();
                l_oE.FMTGetWorkDescr(l_iHandle, p_oReq.project, p_oReq.work, l_oWorkDescr);
                // The WorkType from the work description, not anything in the request, decides
                // between the conversion, visualization and name-based branches.
                String wParam = m_GetParameters(p_oReq, l_strFilePath, l_strErrFilePath, l_strUncompressedDirectory, l_oWorkDescr.WorkType, p_strIdJob,p_strWkGrp,
                                                        ref p_strOutputFile, ref p_strWorkTypeExecuted, ref p_blnSpeOutput);
                // The formatter's own connection string is appended last, with embedded quotes
                // escaped so it stays one quoted argument.
                wParam = wParam + " -transcoconnection:\"" + p_strConn.Replace("\"", "\\\"") + "\"";
                var size = PILE_SIZE;
                // Starting from 0 and clearing bits 1 and 3 leaves the value at 0. That 0 is the
                // final argument of FMTWorkExecute.
                int l_iWorkType = 0;
                m_UpdateWorkType(ref l_iWorkType, 1, false);
                m_UpdateWorkType(ref l_iWorkType, 3, false);
                l_lReturn = l_oE.FMTWorkExecute(p_oReq.product, p_oReq.project, p_oReq.work, wParam, "", false, size, l_iWorkType);
                // A non-zero return only fills p_strError; execution carries on, so the trace is
                // still read and the handle disconnected for a failed work.
                if (l_lReturn !=0)
                {
                    int errorValue;
                    l_oE.FMTGetErrorString(out p_strError, out errorValue);
                }
                p_strTrace = l_oE.FMTReadTraceEx();
                l_oE.FMTDisconnect(l_iHandle);
                // On success the extracted inputs, the C00/C01/B00/TOT companions and the
                // extraction directory are removed. Outputs are left for m_ExecuteTask to zip and
                // delete.
                if (!Debug)
                {
                    if (l_strFilePath != "" && File.Exists(l_strFilePath)) File.Delete(l_strFilePath);
                    if (l_strErrFilePath != "" && File.Exists(l_strErrFilePath)) File.Delete(l_strErrFilePath);
                    if (l_strUncompressedDirectory != "" && Directory.Exists(l_strUncompressedDirectory)) Directory.Delete(l_strUncompressedDirectory, true);
                    if (l_strC00FilePath != "" && File.Exists(l_strC00FilePath)) File.Delete(l_strC00FilePath);
                    if (l_strC01FilePath != "" && File.Exists(l_strC01FilePath)) File.Delete(l_strC01FilePath);
                    if (l_strB00FilePath != "" && File.Exists(l_strB00FilePath)) File.Delete(l_strB00FilePath);
                    if (l_strTotFilePath != "" && File.Exists(l_strTotFilePath)) File.Delete(l_strTotFilePath);
                }
                return;
            }
            catch (System.Exception e)
            {
                // If FMTWorkExecute had already returned non-zero, p_strError holds its error text
                // at this point. That text is kept by appending it after the exception details.
                if (l_lReturn == 0)
                    p_strError = "ExecuteWork error : HResult = [" + e.HResult + "] ," +
                                        "Message = [" + e.Message + "], " +
                                        "StackTrace = [" + e.StackTrace + "]";
                else
                    p_strError = "ExecuteWork error : HResult = [" + e.HResult + "] ," +
                                                        "Message = [" + e.Message + "], " +
                                                        "StackTrace = [" + e.StackTrace + "], " +
                                                        "FMTWorkExecute Error = [" + p_strError + "]";
                if (Debug) Console.WriteLine(p_strError);
                if (!Debug)
                {
                    if (l_strFilePath != "" && File.Exists(l_strFilePath)) File.Delete(l_strFilePath);
                    if (l_strErrFilePath != "" && File.Exists(l_strErrFilePath)) File.Delete(l_strErrFilePath);
                    // Removes the B01 and H00 companions that m_GetParameters moved beside the
                    // input. The dot check avoids Remove with -1 when the input path is empty or
                    // has no extension.
                    if (!string.IsNullOrEmpty(p_oReq.fileb01) && !string.IsNullOrEmpty(p_oReq.fileh00) && l_strFilePath.LastIndexOf('.') >= 0)
                    {
                        string l_realPath = l_strFilePath.Remove(l_strFilePath.LastIndexOf('.'));
                        if (File.Exists(l_realPath + ".B01"))
                        {
                            File.Delete(l_realPath + ".B01");
                        }
                        if (File.Exists(l_realPath + ".H00"))
                        {
                            File.Delete(l_realPath + ".H00");
                        }
                    }
                }
                return;
            }
            finally
            {
                // State 1 is the ADO open state; closing only then avoids calling Close on a
                // connection whose Open failed.
                if (l_oConn != null && l_oConn.State == 1) l_oConn.Close();
            }
        }

        /// <summary>
        /// Runs synchronously despite its name. It reads pending rows (WKSTATUS 0) oldest first and
        /// stops after PILE_SIZE rows or at end of data. p_strContinue is set true as soon as one
        /// row is read, which tells the caller there was work for this workgroup.
        /// </summary>
        public void FillWorkAsync(string p_strWorkGroup, ref bool p_strContinue)
        {
            p_strContinue = false;
            var l_oConn = new Connection();
            var l_oCmd = new Command();
            Recordset l_oRs = null;
            try
            {
                var l_oUserTask = new UMAPILib.UMAPIUser();
                l_oUserTask.Workgroup = p_strWorkGroup;
                l_oUserTask.Code = TorsaTo.ApiFmtTasks.ApifmtAsyncUser;
                l_oConn.Open(l_oUserTask.ActiveConnection, "", "", -1);
                l_oCmd.ActiveConnection = l_oConn;
                l_oCmd.CommandText = "SELECT IDJOB,REQUEST FROM DTS_JOB WHERE WKSTATUS = 0 ORDER BY DATECREA ASC";
                object l_iNb;
                l_oRs = l_oCmd.Execute(out l_iNb);
                String l_strIdJob;
                for (int i = 0; !l_oRs.EOF && i < PILE_SIZE; i++)
                {
                    p_strContinue = true;
                    try
                    {
                        // Each row has its own try so a bad row is logged and skipped. MoveNext
                        // below still runs, so the loop does not stall on it.
                        String l_strRequest = l_oRs["REQUEST"];
                        l_strIdJob = ((String)l_oRs["IDJOB"]).TrimEnd();
                        CacheWork l_oCache = listWork.Find(CacheWork => CacheWork.workgroup == p_strWorkGroup);
                        if (l_oCache != null)
                        {
                            // A new job is added only while the cache has fewer than PILE_SIZE
                            // entries. When the cache is full, or the job is already cached, a
                            // matching finished job is evicted from both the cache and the
                            // in-execution list instead. The job is then re-added on a later pass
                            // only if its row is still pending.
                            if (l_oCache.dtsjob.Count < PILE_SIZE && !l_oCache.dtsjob.ContainsKey(l_strIdJob))
                            {
                                l_oCache.dtsjob.Add(l_strIdJob, l_strRequest);
                            }
                            else
                            {
                                int l_indx = m_ApifmtJobInExecution.FindIndex(o => o.idjob == l_strIdJob && o.isfinished == true);
                                if (l_indx >= 0)
                                {
                                    l_oCache.dtsjob.Remove(l_strIdJob);
                                    m_ApifmtJobInExecution.RemoveAt(l_indx);
                                }
                            }
                        }
                        else
                        {
                            // First job seen for this workgroup: the cache is created holding it
                            // and registered in listWork.
                            l_oCache = new CacheWork();
                            l_oCache.workgroup = l_oUserTask.Workgroup;
                            l_oCache.dtsjob.Add(l_strIdJob, l_strRequest);
                            listWork.Add(l_oCache);
                        }
                    }
                    catch (System.Exception e)
                    {
                        if (Debug) Console.WriteLine("FillWorkAsync(3) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + e.HResult + "] ," +
                                                                    "Message = [" + e.Message + "], " +
                                                                    "StackTrace = [" + e.StackTrace + "]");
                    }
                    l_oRs.MoveNext();
                }
                // The recordset is closed only on the normal path; the finally block closes just
                // the connection.
                l_oRs.Close();
                l_oRs = null;
                return;
            }
            catch (System.Exception e)
            {
                if (Debug) Console.WriteLine("FillWorkAsync(1) error : HResult = [" + e.HResult + "] ," +
                                                            "Message = [" + e.Message + "], " +
                                                            "StackTrace = [" + e.StackTrace + "]");
                return;
            }
            finally
            {
                if (l_oConn != null && l_oConn.State == 1) l_oConn.Close();
            }
        }

        /// <summary>
        /// Task synchrone executant apifmt obligatoire pour RSOneTASKS en mode hors-ligne
        /// </summary>
        private async Task<Tuple<string, bool>> m_ExecuteTask(DTS.ApifmtPostWorkReq p_oReq, string p_strIdJob, Connection p_oConn, UMAPIUser um_user)
        {
            string l_strOutputFile = "";
            string l_strZipFile = "";
            string l_strOutputDirectory = "";
            string l_strTrace = "";
            string l_strError = "";
            string l_strWorkTypeExecuted = "";
            bool l_blnSpeOutput = false;
            object l_iNb = System.Type.Missing;
            // Awaiting an unfinished delay makes m_ExecuteTask return its task to ExecuteWorkAsync
            // at once. The rest runs as a continuation, so the caller can launch the next job
            // before this one's formatting work starts.
            await Task.Delay(1);
            List<String> l_listFile = null;
            var l_oCmd = new Command();
            l_oCmd.ActiveConnection = p_oConn;
            // ExecuteWork opens its own connection from the user's connection string. p_oConn,
            // shared by all tasks of one ExecuteWorkAsync call, is used only for the DTS_JOB
            // status update below.
            ExecuteWork(p_oReq, p_strIdJob, um_user.ActiveConnection, um_user.Workgroup, ref l_strTrace, ref l_strError, ref l_strOutputFile, ref l_strWorkTypeExecuted, ref l_blnSpeOutput);
            if (string.IsNullOrEmpty(l_strError))
            {
                l_listFile = new List<String>();
                // For PREPA the base file and the .BP, .CP and .ERR files are always zipped; .CP2
                // only when it exists.
                if (string.Compare(l_strWorkTypeExecuted, "IsAPrepa") == 0)
                {
                    l_listFile.Add(m_FileLocation + p_strIdJob);
                    l_listFile.Add(m_FileLocation + p_strIdJob + ".BP");
                    if (File.Exists(m_FileLocation + p_strIdJob + ".CP2")) l_listFile.Add(m_FileLocation + p_strIdJob + ".CP2");
                    l_listFile.Add(m_FileLocation + p_strIdJob + ".CP");
                    l_listFile.Add(m_FileLocation + p_strIdJob + ".ERR");
                }
                else
                {
                    if (string.Compare(l_strWorkTypeExecuted, "IsAConversion") == 0 && l_blnSpeOutput)
                    {
                        // A directory output comes from the FLUX_5_ and ACMT024_SEPAMAIL_
                        // branches; its "<id>_file.in.*" files are zipped.
                        if (Directory.Exists(l_strOutputFile))
                        {
                            String[] ls_files = Directory.GetFiles(l_strOutputFile, p_strIdJob + "_file.in.*", SearchOption.TopDirectoryOnly);
                            for (int i = 0; i < ls_files.Length; i++)
                            {
                                l_listFile.Add(ls_files[i]);
                            }
                        }
                        else
                        {
                            // Otherwise the output's folder is searched. For job J1,
                            // "J1_file.*.out" matches J1_file.1.out and "J1_file.out*" matches
                            // J1_file.out and J1_file.out2; J1_file.in.ERR is added when present.
                            String ls_rep = l_strOutputFile.Substring(0, l_strOutputFile.LastIndexOf(Path.DirectorySeparatorChar));
                            String[] l_ls_files  = Directory.GetFiles(ls_rep, p_strIdJob + "_file.*.out", SearchOption.TopDirectoryOnly);
                            for (int i = 0; i < l_ls_files.Length; i++)
                            {
                                l_listFile.Add(l_ls_files[i]);
                            }
                            l_ls_files = Directory.GetFiles(ls_rep, p_strIdJob + "_file.out*", SearchOption.TopDirectoryOnly);
                            for (int i = 0; i < l_ls_files.Length; i++)
                            {
                                l_listFile.Add(l_ls_files[i]);
                            }
                            if (File.Exists(ls_rep + "\\" + p_strIdJob + "_file.in.ERR")) l_listFile.Add(ls_rep + "\\" + p_strIdJob + "_file.in.ERR");
                        }
                    }
                    else
                    {
                        if (Directory.Exists(l_strOutputFile))
                        {
                            l_strOutputDirectory = l_strOutputFile; // for future cleanup
                            String[] files = Directory.GetFiles(l_strOutputFile); // only one file should be present in this directory otherwise we pick the first file
                            if (files.Length > 0) // protection against empty directory
                                l_strOutputFile = files[0];
                            else
                                l_strOutputFile = "";
                        }
                        else
                        {
                            // A missing output file is created empty so the zip still gets an
                            // entry and the job can be marked as done.
                            if (l_strOutputFile != "" && !File.Exists(l_strOutputFile))
                            {
                                using (StreamWriter l_oWriter = File.CreateText(l_strOutputFile)) { };
                            }
                        }
                        l_listFile.Add(l_strOutputFile);
                    }
                }
                // An empty path back from ZipInFile leaves the stored response empty.
                l_strZipFile = TorsaTo.JsonHelpers.ZipInFile(l_listFile);
                String l_strResponse = "";
                if (l_strZipFile != "")
                {
                    l_strResponse = Convert.ToBase64String(File.ReadAllBytes(l_strZipFile));
                }
                // The parameters are appended in the order of the ? placeholders, because ADO
                // binds these markers by position, not by name. The names only serve the Delete
                // calls below.
                l_oCmd.CommandText = "UPDATE DTS_JOB SET WKSTATUS = 2, DATERESP = {fn now()}, RESPONSE = ?, TRACE = ? WHERE IDJOB = ?";
                l_oCmd.Parameters.Append(l_oCmd.CreateParameter("RESPONSE", DataTypeEnum.adLongVarChar, ParameterDirectionEnum.adParamInput, Int32.MaxValue, l_strResponse));
                l_oCmd.Parameters.Append(l_oCmd.CreateParameter("TRACE", DataTypeEnum.adLongVarChar, ParameterDirectionEnum.adParamInput, Int32.MaxValue, l_strTrace));
                l_oCmd.Parameters.Append(l_oCmd.CreateParameter("IDJOB", DataTypeEnum.adVarChar, ParameterDirectionEnum.adParamInput, 255, p_strIdJob));
                l_oCmd.Execute(out l_iNb, System.Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                l_oCmd.Parameters.Delete("IDJOB");
                l_oCmd.Parameters.Delete("TRACE");
                l_oCmd.Parameters.Delete("RESPONSE");
            }
            else
            {
                // An error sets WKSTATUS 3 and stores the trace and error text; no response is
                // written.
                l_oCmd.CommandText = "UPDATE DTS_JOB SET WKSTATUS = 3, DATERESP = {fn now()}, TRACE = ?, ERROR = ? WHERE IDJOB = ?";
                l_oCmd.Parameters.Append(l_oCmd.CreateParameter("TRACE", DataTypeEnum.adLongVarChar, ParameterDirectionEnum.adParamInput, Int32.MaxValue, l_strTrace));
                l_oCmd.Parameters.Append(l_oCmd.CreateParameter("ERROR", DataTypeEnum.adLongVarChar, ParameterDirectionEnum.adParamInput, Int32.MaxValue, l_strError));
                l_oCmd.Parameters.Append(l_oCmd.CreateParameter("IDJOB", DataTypeEnum.adVarChar, ParameterDirectionEnum.adParamInput, 255, p_strIdJob));
                l_oCmd.Execute(out l_iNb, System.Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                l_oCmd.Parameters.Delete("IDJOB");
                l_oCmd.Parameters.Delete("TRACE");
                l_oCmd.Parameters.Delete("ERROR");
            }
            if (!Debug)
            {
                if (l_strZipFile != "" && File.Exists(l_strZipFile)) File.Delete(l_strZipFile);
                // The output path's folder is where the "<id>_file.*" files were written. When the
                // path is empty or has no separator, LastIndexOf returns -1 and this folder sweep
                // is skipped.
                int l_iLastSep = l_strOutputFile.LastIndexOf(Path.DirectorySeparatorChar);
                if (l_iLastSep >= 0)
                {
                    String[] ls_toDel = Directory.GetFiles(l_strOutputFile.Substring(0, l_iLastSep), p_strIdJob + "_file.*", SearchOption.TopDirectoryOnly);
                    for (int i = 0; i < ls_toDel.Length; i++)
                    {
                        if (File.Exists(ls_toDel[i])) File.Delete(ls_toDel[i]);
                    }
                }
                // PREPA files are named "file<id>…" rather than "<id>_file.*", so the sweep above
                // misses them and they are deleted from the list instead.
                if (string.Compare(l_strWorkTypeExecuted, "IsAPrepa") == 0 && l_listFile != null) l_listFile.ForEach(f => { if (File.Exists(f)) File.Delete(f); });
                if (l_strOutputDirectory != "" && Directory.Exists(l_strOutputDirectory)) Directory.Delete(l_strOutputDirectory, true);
            }
            // Returns true whether the job succeeded or failed; the outcome is in DTS_JOB. An
            // exception thrown here faults the task, and Task.WhenAll in ExecuteWorkAsync rethrows
            // it.
            return Tuple.Create(p_strIdJob, true);
        }

        /// <summary>
        /// async void: callers cannot await it or see its exceptions, so every exception is caught
        /// and only logged in Debug mode. It launches one m_ExecuteTask per cached job not already
        /// tracked, waits for all of them, then marks them finished so a later pass can evict them.
        /// </summary>
        public async void ExecuteWorkAsync(string p_strWorkGroup)
        {
            Connection l_oConn = new Connection();
            try
            {
                UMAPILib.UMAPIUser l_oTask = new UMAPILib.UMAPIUser();
                l_oTask.Workgroup = p_strWorkGroup;
                l_oTask.Code = ApifmtAsyncUser;
                l_oConn.Open(l_oTask.ActiveConnection, "", "", -1);
                CacheWork l_oCache = listWork.Find(CacheWork => CacheWork.workgroup == p_strWorkGroup);
                if (l_oCache != null)
                {
                    List<JobInExec> l_lstJobInExec = new List<JobInExec>();
                    try
                    {
                        // Removing a Hashtable entry while its keys are being enumerated makes the
                        // next MoveNext throw InvalidOperationException. Each MoveNext is
                        // therefore guarded, and the loop simply ends there; keys not yet reached
                        // are handled on a later call.
                        IEnumerator myEnum = (IEnumerator)l_oCache.dtsjob.Keys.GetEnumerator();
                        List<Task<Tuple<String, bool>>> myTask = new List<Task<Tuple<String, bool>>>();
                        if (myEnum != null)
                        {
                            bool succeed;
                            try
                            {
                                succeed = myEnum.MoveNext();
                            }
                            catch (System.InvalidOperationException)
                            {
                                succeed = false;
                            }
                            while (succeed)
                            {
                                string l_strIdJob = myEnum.Current.ToString();
                                int l_alreadyExec = m_ApifmtJobInExecution.FindIndex(o => o.idjob == l_strIdJob);
                                if (l_alreadyExec >= 0)
                                {
                                    // A finished job is dropped from both the cache and the
                                    // tracker. A job still running is only skipped.
                                    if (m_ApifmtJobInExecution[l_alreadyExec].isfinished == true)
                                    {
                                        l_oCache.dtsjob.Remove(l_strIdJob);
                                        m_ApifmtJobInExecution.RemoveAt(l_alreadyExec);
                                    }
                                    try
                                    {
                                        succeed = myEnum.MoveNext();
                                    }
                                    catch (System.InvalidOperationException)
                                    {
                                        succeed = false;
                                    }
                                    continue; // In the case the DTSJob is already in execution (as DataConnector is the first enrtypoint into this function aka ExecuteWorkAsync the case cannot happen but we keep the safe aspect)
                                }
                                // a task which has been forgotten because we skip the execution of apifmt will fire again another task at her next run (as a the
                                // dtsjob cache remains in place as long as apifmt returns), no worry about "forgotten" taks...
                                var l_oJob = new JobInExec();
                                l_oJob.idjob = l_strIdJob;
                                l_oJob.isfinished = false;
                                l_oJob.threadid = Thread.CurrentThread.ManagedThreadId;
                                m_ApifmtJobInExecution.Add(l_oJob);
                                l_lstJobInExec.Add(l_oJob);
                                JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
                                // Requests embed base64 file contents, so the serializer's length
                                // limit is raised to the maximum to let large requests
                                // deserialize.
                                jsonSerializer.MaxJsonLength = Int32.MaxValue;
                                DTS.ApifmtPostWorkReq l_oApiReq = jsonSerializer.Deserialize<DTS.ApifmtPostWorkReq>(l_oCache.dtsjob[l_strIdJob].ToString());
                                if (Debug) Console.WriteLine("ExecuteWork [" + Thread.CurrentThread.ManagedThreadId + "] (product:[" + l_oApiReq.product + "],project:[" + l_oApiReq.project + "],work:[" + l_oApiReq.work + "]) for workgroup:[" + l_oTask.Workgroup + "]");
                                // The task is started, not awaited, so all cached jobs of the
                                // workgroup run concurrently and share l_oConn for their status
                                // updates.
                                myTask.Add(m_ExecuteTask(l_oApiReq, l_strIdJob, l_oConn, l_oTask));
                                try
                                {
                                    succeed = myEnum.MoveNext();
                                }
                                catch (System.InvalidOperationException)
                                {
                                    succeed = false;
                                }
                            }
                            // If any task faults, this await rethrows, the marking loop below is
                            // skipped, and the catch marks every job of this call as finished
                            // instead.
                            Tuple<String, bool>[] l_myTaskResult = await Task.WhenAll(myTask);
                            for (int i = 0; i < l_myTaskResult.Length; i++)
                            {
                                Tuple<String, bool> l_oResult = l_myTaskResult[i];
                                if (l_oResult.Item2 == true && Debug) Console.WriteLine("Ending Processing Task {0}", l_oResult.Item1);
                                int l_indx = m_ApifmtJobInExecution.FindIndex(o => o.idjob == l_oResult.Item1);
                                if (l_indx >= 0) m_ApifmtJobInExecution[l_indx].isfinished = true;
                            }
                        }
                        return;
                    }
                    catch (System.Exception e)
                    {
                        // Marking this call's jobs as finished lets the next FillWorkAsync or
                        // ExecuteWorkAsync pass evict them from the cache rather than skip them
                        // for good.
                        l_lstJobInExec.ForEach(o => o.isfinished = true);
                        if (Debug) Console.WriteLine("ExecuteWorkAsync(3) error for workgroup {" + p_strWorkGroup + "}: HResult = [" + e.HResult + "] ," +
                                                                    "Message = [" + e.Message + "], " +
                                                                    "StackTrace = [" + e.StackTrace + "]");
                    }
                }
                return;
            }
            catch (System.Exception e)
            {
                if (Debug) Console.WriteLine("ExecuteWorkAsync(1) error : HResult = [" + e.HResult + "] ," +
                                                            "Message = [" + e.Message + "], " +
                                                            "StackTrace = [" + e.StackTrace + "]");
                return;
            }
            finally
            {
                // Because this runs after the awaited tasks complete, the shared connection stays
                // open for their status updates.
                if (l_oConn != null && l_oConn.State == 1) l_oConn.Close();
            }
        }

        /// <summary>
        /// Writes placeholder remittance tables H00 and B01, one row each, as delimited files on
        /// construction. Most cells hold their own column name as text; date fields get the current
        /// date and the H00 time field the current short time. Used when a remittance request
        /// brings no B01/H00 companions.
        /// </summary>
        public class RSComFiles
        {
            public const String REF_ENTETE = "REF_ENTETE";
            public const String TITRE = "TITRE";
            public const String NOM_FICHIER = "NOM_FICHIER";
            public const String REFERENCE = "REFERENCE";
            public const String SERVICE = "SERVICE";
            public const String TRANSMIS_PAR = "TRANSMIS_PAR";
            public const String DATE = "DATE";
            public const String HEURE = "HEURE";
            public const String AU_OU_DU = "AU_OU_DU";
            public const String PARTENAIRE = "PARTENAIRE";
            public const String PROTOCOLE = "PROTOCOLE";
            public const String NBRE_REPRISES = "NBRE_REPRISES";
            public const String LIB_APPLI = "LIB_APPLI";
            public const String APPLICATION = "APPLICATION";
            public const String LIB_NUM_ARCH = "LIB_NUM_ARCH";
            public const String NUM_ARCH = "NUM_ARCH";
            public const String LIB_NBRE_SIGN = "LIB_NBRE_SIGN";
            public const String NBRE_SIGN = "NBRE_SIGN";
            public const String LIB_NOM_PRE_SIGN = "LIB_NOM_PRE_SIGN";
            public const String NOM_PRE_SIGN = "NOM_PRE_SIGN";
            public const String LIB_DATE_PRE_SIGN = "LIB_DATE_PRE_SIGN";
            public const String DATE_PRE_SIGN = "DATE_PRE_SIGN";
            public const String LIB_HEURE_PRE_SIGN = "LIB_HEURE_PRE_SIGN";
            public const String HEURE_PRE_SIGN = "HEURE_PRE_SIGN";
            public const String LIB_NOM_SEC_SIGN = "LIB_NOM_SEC_SIGN";
            public const String NOM_SEC_SIGN = "NOM_SEC_SIGN";
            public const String LIB_DATE_SEC_SIGN = "LIB_DATE_SEC_SIGN";
            public const String DATE_SEC_SIGN = "DATE_SEC_SIGN";
            public const String LIB_HEURE_SEC_SIGN = "LIB_HEURE_SEC_SIGN";
            public const String HEURE_SEC_SIGN = "HEURE_SEC_SIGN";
            public const String LIB_NBRE_REMISE = "LIB_NBRE_REMISE";
            public const String NBRE_REMISE = "NBRE_REMISE";
            public const String LIB_NBRE_REM_REJETEES = "LIB_NBRE_REM_REJETEES";
            public const String NBRE_REM_REJETEES = "NBRE_REM_REJETEES";
            public const String LIB_NBRE_REM_REFUSEES = "LIB_NBRE_REM_REFUSEES";
            public const String NBRE_REM_REFUSEES = "NBRE_REM_REFUSEES";
            public const String LIB_NBRE_ENREG = "LIB_NBRE_ENREG";
            public const String NBRE_ENREG = "NBRE_ENREG";
            public const String LIB_NBRE_ENREG_REJETES = "LIB_NBRE_ENREG_REJETES";
            public const String NBRE_ENREG_REJETES = "NBRE_ENREG_REJETES";
            public const String LIB_NBRE_ENREG_REFUSES = "LIB_NBRE_ENREG_REFUSES";
            public const String NBRE_ENREG_REFUSES = "NBRE_ENREG_REFUSES";

            /// <summary>
            /// Writes each table to TableLocation plus "." and the table name, for example
            /// "&lt;temp&gt;&lt;guid&gt;_csv.H00", overwriting any existing file. The header line
            /// is unquoted and every value is wrapped in double quotes, joined with the ODBC
            /// separator.
            /// </summary>
            public void save(DataSet ds)
            {
                OdbcSeparator osep = new OdbcSeparator();
                string sep = osep.Value;
                foreach (DataTable dt in ds.Tables)
                {
                    //write column headers to file
                    StreamWriter wtr = new StreamWriter(this.TableLocation + "." + dt.TableName, false);
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        DataColumn column = dt.Columns[j];
                        // The last column ends the line instead of adding a separator, so no line
                        // carries a trailing separator.
                        if (j != dt.Columns.Count - 1)
                            wtr.Write("{0}{1}", column.ColumnName, sep);
                        else
                            wtr.WriteLine(column.ColumnName);
                    }
                    //write data to file
                    foreach (DataRow dataRow in dt.Rows)
                    {
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            DataColumn column = dt.Columns[j];
                            if (j != dt.Columns.Count - 1)
                                wtr.Write("\"{0}\"{1}", dataRow[column.ColumnName], sep);
                            else
                                wtr.WriteLine("\"{0}\"", dataRow[column.ColumnName]);
                        }
                    }
                    wtr.Flush();
                    wtr.Close();
                }
            }

            private string Date
            {
                get
                {
                    // Four-digit year, two-digit month and two-digit day separated by slashes,
                    // zero-padded.
                    return string.Format("{0:D4}/{1:D2}/{2:D2}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                }
            }

            /// <summary>
            /// A fresh GUID per instance gives every instance its own set of files under the temp
            /// path.
            /// </summary>
            private string m_guid = "";
            public RSComFiles()
            {
                m_guid = System.Guid.NewGuid().ToString();
                DataSet ds = new DataSet();
                DataTable dtH00 = ds.Tables.Add("H00");
                // REF_ENTETE is typed Int16 in H00; every B01 column is added without a type and
                // so defaults to string.
                dtH00.Columns.Add(REF_ENTETE, System.Type.GetType("System.Int16"));
                dtH00.Columns.Add(TITRE, System.Type.GetType("System.String"));
                dtH00.Columns.Add(NOM_FICHIER, System.Type.GetType("System.String"));
                dtH00.Columns.Add(REFERENCE, System.Type.GetType("System.String"));
                dtH00.Columns.Add(SERVICE, System.Type.GetType("System.String"));
                dtH00.Columns.Add(TRANSMIS_PAR, System.Type.GetType("System.String"));
                dtH00.Columns.Add(DATE, System.Type.GetType("System.String"));
                dtH00.Columns.Add(HEURE, System.Type.GetType("System.String"));
                dtH00.Columns.Add(AU_OU_DU, System.Type.GetType("System.String"));
                dtH00.Columns.Add(PARTENAIRE, System.Type.GetType("System.String"));
                dtH00.Columns.Add(PROTOCOLE, System.Type.GetType("System.String"));
                dtH00.Columns.Add(NBRE_REPRISES, System.Type.GetType("System.String"));
                // Row
                DataRow dtRowH00 = dtH00.NewRow();
                dtRowH00[REF_ENTETE] = 0;
                dtRowH00[TITRE] = "BORDEREAU DE REMISE";
                dtRowH00[NOM_FICHIER] = NOM_FICHIER;
                dtRowH00[REFERENCE] = REFERENCE;
                dtRowH00[SERVICE] = SERVICE;
                dtRowH00[TRANSMIS_PAR] = TRANSMIS_PAR;
                dtRowH00[DATE] = Date;
                dtRowH00[HEURE] = System.DateTime.Now.ToShortTimeString();
                dtRowH00[AU_OU_DU] = AU_OU_DU;
                dtRowH00[PARTENAIRE] = PARTENAIRE;
                dtRowH00[PROTOCOLE] = PROTOCOLE;
                dtRowH00[NBRE_REPRISES] = NBRE_REPRISES;
                dtH00.Rows.Add(dtRowH00);

                DataTable dtB01 = ds.Tables.Add("B01");
                dtB01.Columns.Add(REF_ENTETE);
                dtB01.Columns.Add(LIB_APPLI);
                dtB01.Columns.Add(APPLICATION);
                dtB01.Columns.Add(LIB_NUM_ARCH);
                dtB01.Columns.Add(NUM_ARCH);
                dtB01.Columns.Add(LIB_NBRE_SIGN);
                dtB01.Columns.Add(NBRE_SIGN);
                dtB01.Columns.Add(LIB_NOM_PRE_SIGN);
                dtB01.Columns.Add(NOM_PRE_SIGN);
                dtB01.Columns.Add(LIB_DATE_PRE_SIGN);
                dtB01.Columns.Add(DATE_PRE_SIGN);
                dtB01.Columns.Add(LIB_HEURE_PRE_SIGN);
                dtB01.Columns.Add(HEURE_PRE_SIGN);
                dtB01.Columns.Add(LIB_NOM_SEC_SIGN);
                dtB01.Columns.Add(NOM_SEC_SIGN);
                dtB01.Columns.Add(LIB_DATE_SEC_SIGN);
                dtB01.Columns.Add(DATE_SEC_SIGN);
                dtB01.Columns.Add(LIB_HEURE_SEC_SIGN);
                dtB01.Columns.Add(HEURE_SEC_SIGN);
                dtB01.Columns.Add(LIB_NBRE_REMISE);
                dtB01.Columns.Add(NBRE_REMISE);
                dtB01.Columns.Add(LIB_NBRE_REM_REJETEES);
                dtB01.Columns.Add(NBRE_REM_REJETEES);
                dtB01.Columns.Add(LIB_NBRE_REM_REFUSEES);
                dtB01.Columns.Add(NBRE_REM_REFUSEES);
                dtB01.Columns.Add(LIB_NBRE_ENREG);
                dtB01.Columns.Add(NBRE_ENREG);
                dtB01.Columns.Add(LIB_NBRE_ENREG_REJETES);
                dtB01.Columns.Add(NBRE_ENREG_REJETES);
                dtB01.Columns.Add(LIB_NBRE_ENREG_REFUSES);
                dtB01.Columns.Add(NBRE_ENREG_REFUSES);
                // Row
                DataRow dtRowB01 = dtB01.NewRow();
                dtRowB01[REF_ENTETE] = 0;
                dtRowB01[LIB_APPLI] = LIB_APPLI;
                dtRowB01[APPLICATION] = APPLICATION;
                dtRowB01[LIB_NUM_ARCH] = LIB_NUM_ARCH;
                dtRowB01[NUM_ARCH] = NUM_ARCH;
                dtRowB01[LIB_NBRE_SIGN] = LIB_NBRE_SIGN;
                dtRowB01[NBRE_SIGN] = NBRE_SIGN;
                dtRowB01[LIB_NOM_PRE_SIGN] = LIB_NOM_PRE_SIGN;
                dtRowB01[NOM_PRE_SIGN] = NOM_PRE_SIGN;
                dtRowB01[LIB_DATE_PRE_SIGN] = LIB_DATE_PRE_SIGN;
                dtRowB01[DATE_PRE_SIGN] = Date;
                dtRowB01[LIB_HEURE_PRE_SIGN] = LIB_HEURE_PRE_SIGN;
                dtRowB01[HEURE_PRE_SIGN] = HEURE_PRE_SIGN;
                dtRowB01[LIB_NOM_SEC_SIGN] = LIB_NOM_SEC_SIGN;
                dtRowB01[NOM_SEC_SIGN] = NOM_SEC_SIGN;
                dtRowB01[LIB_DATE_SEC_SIGN] = LIB_DATE_SEC_SIGN;
                dtRowB01[DATE_SEC_SIGN] = Date;
                dtRowB01[LIB_HEURE_SEC_SIGN] = LIB_HEURE_SEC_SIGN;
                dtRowB01[HEURE_SEC_SIGN] = HEURE_SEC_SIGN;
                dtRowB01[LIB_NBRE_REMISE] = LIB_NBRE_REMISE;
                dtRowB01[NBRE_REMISE] = NBRE_REMISE;
                dtRowB01[LIB_NBRE_REM_REJETEES] = LIB_NBRE_REM_REJETEES;
                dtRowB01[NBRE_REM_REJETEES] = NBRE_REM_REJETEES;
                dtRowB01[LIB_NBRE_REM_REFUSEES] = LIB_NBRE_REM_REFUSEES;
                dtRowB01[NBRE_REM_REFUSEES] = NBRE_REM_REFUSEES;
                dtRowB01[LIB_NBRE_ENREG] = LIB_NBRE_ENREG;
                dtRowB01[NBRE_ENREG] = NBRE_ENREG;
                dtRowB01[LIB_NBRE_ENREG_REJETES] = LIB_NBRE_ENREG_REJETES;
                dtRowB01[NBRE_ENREG_REJETES] = NBRE_ENREG_REJETES;
                dtRowB01[LIB_NBRE_ENREG_REFUSES] = LIB_NBRE_ENREG_REFUSES;
                dtRowB01[NBRE_ENREG_REFUSES] = NBRE_ENREG_REFUSES;
                dtB01.Rows.Add(dtRowB01);
                // Saving inside the constructor means the files exist as soon as the object is
                // created, before TableLocation is read.
                save(ds);
            }

            /// <summary>
            /// Base path without extension, as passed to the formatter; save adds ".H00" and ".B01"
            /// to it.
            /// </summary>
            public String TableLocation
            {
                get
                {
                    String l_strRsOneFmtala = System.IO.Path.GetTempPath() + m_guid + "_csv";
                    return l_strRsOneFmtala;
                }
            }
        }
    }
}

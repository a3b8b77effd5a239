/*
 * Handles web service calls that convert bank statement and ledger files through an external
 * script interpreter, and that export, import and edit format data and products through a COM
 * format API. The constructor first checks the user, workgroup and session headers of the request.
 * It loads and verifies that user, and on any failure it sets a 403 status and throws, so
 * m_oLoggedUser is set for every request except an OPTIONS preflight. A conversion goes from
 * PostImport through a temp file, ClintExecute and the quota check in Histo. The format operations
 * each check a user right, open an ADO connection, connect the API, act, then disconnect. Payloads
 * travel as Base64 of zipped text, and failures come back in an Erreur object rather than as
 * exceptions.
 */
using System;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Net;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Xml;
using System.Xml.Schema;
using System.Web.Script.Serialization;
using System.Globalization;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;

using System.Runtime.InteropServices;
using System.Reflection;
using Microsoft.Win32;
using DevTrends.WCFDataAnnotations;

using Sage.SCDTSCommonLib;

namespace TorsaTo
{
    [ValidateDataAnnotationsBehavior]
    [SwaggerWcf.Attributes.SwaggerWcf("/DTS")]

    public partial class DTS : IDTS
    {
        /// <summary>
        /// User loaded for this request by the constructor. The format operations use it for rights
        /// checks, for the connection string and for audit logging. It stays null on OPTIONS
        /// requests.
        /// </summary>
        UMAPILib.UMAPIUser m_oLoggedUser;

        /// <summary>
        /// Local machine registry key that ClintExecute reads for the interpreter folder and the
        /// script root.
        /// </summary>
        const string registryClintPath = @"Software\XRT\Clint\setting";
        const string registryFmtApiPath = @"Software\XRT\Common\apifmt";
        const string registryJet = @"SOFTWARE\Microsoft\Office\16.0\Access Connectivity Engine\Engines\Text";

        /// <summary>
        /// Registry value holding the script root. ClintExecute appends sub-paths and "Common" to
        /// it with no separator, so the stored value must end with a backslash.
        /// </summary>
        const string cszSCRIPT_PRODUCT = "SCRIPT_PRODUCT";
        const string cszSCRIPT_PATH = "SCRIPT_PATH";
        const string cszDisabledExtensions = "DisabledExtensions";
        const string cszDebug = "Debug";
        const string cszDebugClint = "DebugClint";
        const string cszFormat = "Format";
        const string cszCharacterSet = "CharacterSet";
        const string cszUpdateFormat = "UpdateFormat";

        /// <summary>
        /// Name passed to FMTConnect by every format and product operation to get the API handle
        /// they work with.
        /// </summary>
        string m_strFmtApiADMIN = "ADMIN";
        string m_strWebUser = "";
        string m_strWebWorkgroup = "";
        string m_strWebsession = "";
        /// <summary>
        /// Culture used to look up localized audit messages. It starts as the thread culture and is
        /// replaced by the user's audit language once the user has loaded.
        /// </summary>
        System.Globalization.CultureInfo m_iAuditLang = System.Globalization.CultureInfo.CurrentCulture;

        public DTS()
        {

            // The compare ignores case. A preflight skips all of the checks below and leaves the
            // header fields empty and the user null.
            if (string.Compare(System.ServiceModel.Web.WebOperationContext.Current.IncomingRequest.Method, "OPTIONS", true) != 0)
            // Not apply to CORS pre flight request that should always return 200 
            {
                // Headers.Get returns null for an absent header. That null is what the check below
                // detects.
                m_strWebUser = System.ServiceModel.Web.WebOperationContext.Current.IncomingRequest.Headers.Get("SageUser");
                m_strWebWorkgroup = System.ServiceModel.Web.WebOperationContext.Current.IncomingRequest.Headers.Get("SageWkGrp");
                m_strWebsession = System.ServiceModel.Web.WebOperationContext.Current.IncomingRequest.Headers.Get("SageAuth");

                // A missing header gives 403. A header that is present but empty passes here and
                // is left for the session verification to reject.
                if (m_strWebUser == null || m_strWebWorkgroup == null || m_strWebsession == null)
                {
                    if (Debug) Console.WriteLine("Http header is wrong.");
                    System.ServiceModel.Web.WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                    throw new ApplicationException("Forbidden access is denied");
                }

                try
                {
                    // Only the user code is URL-decoded. The workgroup and session values are used
                    // exactly as received.
                    m_strWebUser = WebUtility.UrlDecode(m_strWebUser);
                    m_oLoggedUser = new UMAPILib.UMAPIUser();
                    m_oLoggedUser.Code = m_strWebUser;
                    m_oLoggedUser.Workgroup = m_strWebWorkgroup;

                    UMAPILib.UMAPIUsers oHelpUsers = new UMAPILib.UMAPIUsers();
                    // The helper collection first takes workgroup settings from the partly built
                    // user, including the Database used on the next line. It then loads the single
                    // user with this code.
                    oHelpUsers.CopyWorkgroupInfos(m_oLoggedUser);
                    oHelpUsers.OpenSingleUser(m_oLoggedUser.Database, m_oLoggedUser, m_strWebUser);

                    // The loaded entry replaces the partial user object. Any exception from the
                    // lookup or this indexer falls into the catch and becomes a 403.
                    m_oLoggedUser = (UMAPILib.UMAPIUser)oHelpUsers[0];
                    // Copies the workgroup settings back onto the user taken from the collection,
                    // so later calls such as ActiveConnection and rights checks have them.
                    m_oLoggedUser.CopyWorkgroupInfos(oHelpUsers);
                    m_iAuditLang = m_oLoggedUser.GetAuditLanguageCulture();

                    // Checks that the session token belongs to this user and workgroup. A
                    // rejection surfaces as an exception and is handled below.
                    m_oLoggedUser.VerifyWebSessionConn(m_strWebUser, m_strWebWorkgroup, m_strWebsession, "CS", "FCS Web");

                }
                catch (Exception e)
                {
                    // Details are written to the console only when Debug is on. The client never
                    // sees the original message.
                    if (Debug)
                    {
                        Console.WriteLine("Session Error");
                        Console.WriteLine("HResult : " + e.HResult.ToString());
                        Console.WriteLine("Message :" + e.Message);
                        Console.WriteLine("Stack Trace :" + e.StackTrace);
                    }
                    // Every loading or verification failure ends as 403 with a generic message.
                    // The exception's HResult is added as a response header so the cause can still
                    // be told apart.
                    System.ServiceModel.Web.WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                    System.ServiceModel.Web.WebOperationContext.Current.OutgoingResponse.Headers.Add("HResult", e.HResult.ToString());
                    throw new ApplicationException("Forbidden access is denied");
                }
            }
        }
        /// <summary>
        /// Opens a remote session through the COM client, reads the service account status and
        /// closes the session before judging it. Only the not-found status throws; any other status
        /// returns normally.
        /// </summary>
        public static void CheckXDLO()
        {
            Guid oXDLOid = new Guid("68E7EE28-1376-45C0-B21C-F445D71ED685");

            remoteclient.CDComXDLO oXDLO = new remoteclient.CDComXDLO();
            remoteclient.IXDLOCOM oRemoteClient = oXDLO.GetRemoteXDLO();
            remoteclient.enNTAccountStatus status = oRemoteClient.ClientNTAccountStatus;

            oRemoteClient.CloseSession();

            if (status == remoteclient.enNTAccountStatus.enNTAccountNotFound)
                throw new Exception("Service account is not granted to XDLO access");
        }

        /// <summary>
        /// Opens a remote session, closes it, then asks the remote side to exit, in that order.
        /// </summary>
        public static void ExitXDLO()
        {
            Guid oXDLOid = new Guid("68E7EE28-1376-45C0-B21C-F445D71ED685");

            remoteclient.CDComXDLO oXDLO = new remoteclient.CDComXDLO();
            remoteclient.IXDLOCOM oRemoteClient = oXDLO.GetRemoteXDLO();

            oRemoteClient.CloseSession();
            oRemoteClient.Exit();
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - BANK STATEMENT / GENERAL LEDGER")]
        public RetourSourceFormat GetSourceFormat()
        {
            if (Debug) Console.WriteLine("GetSourceFormat method has been called");

            RetourSourceFormat ret = new RetourSourceFormat
            {
                error = new Erreur()
            };

            FormatsList formatsList = new FormatsList
            {
                formatlist = new List<Format>()
                    {
                        new Format(){ Name = "DTS_BS_CONVERT_AFB120", Description = "Conversion AFB120", Version = "1.0.0" },
                        new Format(){ Name = "DTS_BS_CONVERT_AEB43", Description = "Conversion AEB43", Version = "1.0.0" },
                        new Format(){ Name = "DTS_BS_CONVERT_MT940", Description = "Conversion MT940", Version = "1.0.0" },
                        new Format(){ Name = "DTS_BS_CONVERT_CAMT053", Description = "Conversion CAMT053", Version = "1.0.0" },
                        new Format(){ Name = "DTS_BS_CONVERT_XRTCERG", Description = "Conversion XRTCERG", Version = "1.0.0" },
                        new Format(){ Name = "DTS_GL_CONVERT", Description = "Conversion GL", Version = "1.0.0" }
                    }
            };

            // The list is serialized to JSON, zipped and Base64 encoded, the same packing
            // PostImport uses for its outputs.
            ret.formats = Convert.ToBase64String(JsonHelpers.Zip(new JavaScriptSerializer().Serialize(formatsList)));

            return ret;
        }

        /// <summary>
        /// Reads entries\{type}-entries.json from the web application folder. Outside ASP.NET
        /// hosting, where ApplicationPhysicalPath is null, it reads from the entry executable's
        /// folder instead. For example, "bs" reads entries\bs-entries.json. Any read failure, not
        /// only a missing file, is reported as FileNotFound.
        /// </summary>
        RetourEntryFields GetEntryFields(string strType)
        {
            RetourEntryFields ret = new RetourEntryFields
            {
                error = new Erreur()
            };

            try
            {
                string strPath = (HostingEnvironment.ApplicationPhysicalPath == null ? Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) : HostingEnvironment.ApplicationPhysicalPath) + string.Format(@"\entries\{0}-entries.json", strType);
                string strJSON = File.ReadAllText(strPath);

                // The file text is returned zipped and Base64 encoded, not parsed, so a malformed
                // JSON file passes through unchanged.
                ret.fields = Convert.ToBase64String(JsonHelpers.Zip(strJSON));
            }
            catch (Exception e)
            {
                ret.error.number = (int)Errors.FileNotFound;
                ret.error.description = "Entry fields file not found";

                if (Debug) Console.WriteLine("GetEntryFields error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }

            return ret;
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - BANK STATEMENT / GENERAL LEDGER")]
        public RetourEntryFields GetEntryFieldsBS()
        {
            if (Debug) Console.WriteLine("GetEntryFieldsBS method has been called");

            return GetEntryFields("bs");
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - BANK STATEMENT / GENERAL LEDGER")]
        public RetourEntryFields GetEntryFieldsGL()
        {
            if (Debug) Console.WriteLine("GetEntryFieldsGL method has been called");

            return GetEntryFields("gl");
        }

        /// <summary>
        /// Runs the interpreter on the input file to write the JSON output. The command line is
        /// -i"&lt;root&gt;Common" "&lt;script&gt;" "&lt;input&gt;" "&lt;output&gt;". For example,
        /// DTS_BS_CONVERT_MT940 with root C:\s\ uses C:\s\mt940\MT940_2_NEXTBKMVT_Main.cli. strHelp
        /// records the last step reached, so an error description tells where it stopped. A result
        /// with number 0 means only that the process started and ended; the caller then reads the
        /// output files.
        /// </summary>
        Erreur ClintExecute(string strTraitement, string strFileBANK, string strFileJSON)
        {
            Erreur res = new Erreur();
            string strHelp = "";

            try
            {
                strHelp += " OpenSubKey ";
                RegistryKey oClintHkey = Registry.LocalMachine.OpenSubKey(registryClintPath);
                strHelp += " GetValue: CLINT4_PATH ";
                // A missing registry key leaves oClintHkey null. The resulting exception is caught
                // and reported with the step name from strHelp.
                string strClintPath = (string)oClintHkey.GetValue("CLINT4_PATH");
                strHelp += " GetValue: SCRIPT_PRODUCT ";
                string strScript = (string)oClintHkey.GetValue(cszSCRIPT_PRODUCT);
                strHelp += " Format Path ";
                string strFormatPath = strScript;
                // A name that matches no case adds nothing here, so the script becomes the root
                // plus "_Main.cli".
                switch (strTraitement)
                {
                    case "DTS_BS_CONVERT_AFB120":
                        strFormatPath += @"e_rel120\AFB120E_2_NEXTBKMVT";
                        break;
                    case "DTS_BS_CONVERT_AEB43":
                        strFormatPath += @"aeb43\AEB43_2_NEXTBKMVT";
                        break;
                    case "DTS_BS_CONVERT_CAMT053":
                        strFormatPath += @"XML_CAMT053\CAMT053_2_NEXTBKMVT";
                        break;
                    case "DTS_BS_CONVERT_MT940":
                        strFormatPath += @"mt940\MT940_2_NEXTBKMVT";
                        break;
                    case "DTS_GL_CONVERT":
                        strFormatPath += @"GL\COMPTA_2_RAPPRO";
                        break;
                    case "DTS_BS_CONVERT_XRTCERG":
                        strFormatPath += @"XRTCERG\XRTCERG_2_NEXTBKMVT";
                        break;
                }
                strFormatPath += "_Main.cli";

                string strClintExe = strClintPath + "clint4.exe";
                string strClintArgs = "-i\"" + strScript + "Common\" \"" + strFormatPath + "\" \"" + strFileBANK + "\" \"" + strFileJSON + "\"";

                strHelp += " ProcessStartInfo ";
                ProcessStartInfo info = new ProcessStartInfo(strClintExe, strClintArgs) { CreateNoWindow = true, UseShellExecute = true };
                if (Debug) Console.WriteLine("ClintExe :[" + strClintExe + "] Args :[" + strClintArgs + "]");
                // The call blocks until the interpreter exits, with no time limit.
                Process process = Process.Start(info);
                process.WaitForExit();
            }
            catch (Exception e)
            {
                // Any failure to read the registry or start the process is reported as an Import
                // error, with the failing step appended in brackets.
                res.number = (int)Errors.Import;
                res.description = e.Message + "[" + strHelp + "]";
                if (Debug) Console.WriteLine("ClintExecute error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }

            return res;
        }

        /// <summary>
        /// Applies a per-user usage count and records each counted import. It looks up the
        /// DTS_ACCESS row for the request's sageid. With no row it returns 998; with a current
        /// count of zero or less it returns 999. Otherwise it inserts a history row holding the
        /// serialized request and lowers the count by one. For example, CPTCOUR 3 and CPTDEB 10
        /// leaves 2, and at 0 the message reads "Access expired for id : 0/10".
        /// </summary>
        Erreur Histo(DataImport di)
        {
            OleDbConnection oConn = null;
            OleDbDataReader dr = null;
            Erreur res = new Erreur();
            try
            {
                // An empty sageid is counted under the "default" row. A null sageid throws here
                // and is reported as a Histo error.
                string strId = (di.sageid.Length == 0 ? "default" : di.sageid);

                // The connection string comes from the workgroup named in the request header.
                oConn = new OleDbConnection(new XRTLogin.Login().getWorkgroupXCSConnString(m_strWebWorkgroup));
                oConn.Open();

                // OLE DB uses positional ? markers, so parameter names are ignored and the order
                // of the Add calls must match the order of the markers.
                OleDbCommand oComm = new OleDbCommand("SELECT CPTDEB, CPTCOUR FROM DTS_ACCESS WHERE USERID = ?", oConn);
                oComm.Parameters.Add("@p1", OleDbType.WChar).Value = strId;

                dr = oComm.ExecuteReader();

                if (dr.Read())
                {
                    decimal deb = dr.GetDecimal(0);
                    decimal cour = dr.GetDecimal(1);

                    if (cour > 0)
                    {
                        OleDbCommand oComm2 = new OleDbCommand("INSERT INTO DTS_HISTO(DATEHST,SESSIONID,WEBROUTE,DATA,USERID) VALUES (?,?,?,?,?)", oConn);
                        oComm2.Parameters.Add("@p1", OleDbType.Date).Value = DateTime.Now;
                        oComm2.Parameters.Add("@p2", OleDbType.WChar).Value = Guid.NewGuid().ToString();
                        oComm2.Parameters.Add("@p3", OleDbType.WChar).Value = "import";
                        oComm2.Parameters.Add("@p4", OleDbType.LongVarWChar).Value = new JavaScriptSerializer().Serialize(di);
                        oComm2.Parameters.Add("@p5", OleDbType.WChar).Value = strId;

                        // The open reader must be closed before another command runs on the same
                        // connection. ExecuteReader is used for the insert and update even though
                        // they return no rows.
                        dr.Close();
                        dr = oComm2.ExecuteReader();

                        OleDbCommand oComm3 = new OleDbCommand("UPDATE DTS_ACCESS SET CPTCOUR = ? WHERE USERID = ?", oConn);
                        // Pre-decrement, so the stored value is one less than the value read.
                        oComm3.Parameters.Add("@p1", OleDbType.Decimal).Value = --cour;
                        oComm3.Parameters.Add("@p2", OleDbType.WChar).Value = strId;

                        dr.Close();
                        dr = oComm3.ExecuteReader();
                    }
                    else
                    {
                        res.number = 999;
                        res.description = String.Format("Access expired for {0} : {1}/{2}", strId, cour, deb);
                    }
                }
                else
                {
                    res.number = 998;
                    res.description = String.Format("Access denied for {0}", strId);
                }
            }
            catch (Exception e)
            {
                res.number = (int)Errors.Histo;
                res.description = e.Message;
                if (Debug) Console.WriteLine("Histo error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            finally
            {
                // Runs on every path, including the 998 and 999 results, so the reader and
                // connection are closed each time.
                if (dr != null)
                    dr.Close();
                if (oConn != null)
                    oConn.Close();
            }

            return res;
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - BANK STATEMENT / GENERAL LEDGER")]
        public RetourImport PostImport(DataImport di)
        {
            if (Debug) Console.WriteLine("PostImport method has been called");

            RetourImport ret = new RetourImport
            {
                error = new Erreur()
            };

            try
            {
                string strFileBANK = JsonHelpers.UnzipInFile(Convert.FromBase64String(di.file));
                // Output names derive from the input path. For example, C:\tmp\x gives
                // C:\tmp\x.JSON and C:\tmp\x.JSON.LOG.
                string strFileJSON = strFileBANK + ".JSON";
                string strFileLog = strFileJSON + ".LOG";
                ret.error = ClintExecute(di.name, strFileBANK, strFileJSON);
                File.Delete(strFileBANK);
                if (ret.error.number == 0)
                {
                    ret.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllText(strFileJSON)));
                    ret.filelog = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllText(strFileLog)));
                    // Histo replaces the error object, so its result, success or refusal, becomes
                    // the returned error.
                    ret.error = Histo(di);
                    if (ret.error.number != 0)
                    {
                        ret.file = null;
                        ret.filelog = null;
                    }
                }
                File.Delete(strFileJSON);
                File.Delete(strFileLog);
            }
            catch (Exception e)
            {
                ret.error.number = (int)Errors.ParseJSON;
                ret.error.description = e.Message;
                if (Debug) Console.WriteLine("PostImport error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }

            return ret;
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - APIFMT")]
        public ApifmtExportRep ApifmtExport()
        {
            if (Debug) Console.WriteLine("ApifmtExport method has been called");

            ApifmtExportRep ret = new ApifmtExportRep { error = new Erreur() };

            ADODB.Connection oADOConn = new ADODB.Connection();
            string strXmlFile = "";
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_FORMATS_EXPORT_))
                {
                    ret.error.number = _RIGHT_FORMATS_EXPORT_;
                    ret.error.description = _PERMISSION_ERROR_MSG_;
                    return ret;
                }

                CFFMTMODLib.CFFmtRun m_objFmtApi = new CFFMTMODLib.CFFmtRun();
                oADOConn.Open(m_oLoggedUser.ActiveConnection, "", "", (int)ADODB.ConnectOptionEnum.adConnectUnspecified);
                m_objFmtApi.ActiveConnection = oADOConn;

                int hCnx = m_objFmtApi.FMTConnect(m_strFmtApiADMIN);

                // A fresh GUID in the name keeps concurrent exports from sharing one file.
                strXmlFile = Path.GetTempPath() + Guid.NewGuid().ToString() + "_apifmt.xml";
                m_objFmtApi.FMTExport(strXmlFile);

                // The API handle is released before the connection it uses is closed.
                m_objFmtApi.FMTDisconnect(hCnx);
                oADOConn.Close();

                ret.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllText(strXmlFile)));
            }
            catch (Exception e)
            {
                ret.error.number = e.HResult;
                ret.error.description = e.Message;
                if (Debug) Console.WriteLine("ApifmtExport error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

                if ((oADOConn != null) && (oADOConn.State == (int)ADODB.ObjectStateEnum.adStateOpen))
                    oADOConn.Close();
            }
            finally
            {
                // The temp file is kept when Debug is on and deleted otherwise. An empty path from
                // an early failure makes File.Exists return false.
                if (!Debug)
                {
                    if (File.Exists(strXmlFile))
                        File.Delete(strXmlFile);
                }
            }

            return ret;
        }




        /// <summary>
        /// Parses the XML file once with DTD processing prohibited and no resolver. A file with a
        /// DOCTYPE, or one that is not well-formed, throws an XmlException here. The parsed
        /// document is then discarded.
        /// </summary>
        void m_TestXXESecurity(string p_strXmlFile)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Prohibit;

            using (XmlReader reader = XmlReader.Create(p_strXmlFile, settings))
            {
                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                document.Load(reader);
            }
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - APIFMT")]
        public ApifmtImportRep ApifmtImport(ApifmtImportReq p_oReq)
        {
            if (Debug) Console.WriteLine("ApifmtImport method has been called");

            ApifmtImportRep ret = new ApifmtImportRep { error = new Erreur() };

            ADODB.Connection oADOConn = new ADODB.Connection();
            string strXmlFile = "";
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_FORMATS_IMPORT_))
                {
                    ret.error.number = _RIGHT_FORMATS_IMPORT_;
                    ret.error.description = _PERMISSION_ERROR_MSG_;
                    return ret;
                }

                // The format and family caches of this workgroup are dropped before importing so
                // later reads reload the imported data (keyed "[workgroup]" as m_GetApifmtFamily
                // and m_GetApifmtFormat store them).
                if (m_oHashCacheFamily.ContainsKey("[" + m_oLoggedUser.Workgroup + "]"))
                    m_oHashCacheFamily.Remove("[" + m_oLoggedUser.Workgroup + "]");
                if (m_oHashCacheFormat.ContainsKey("[" + m_oLoggedUser.Workgroup + "]"))
                    m_oHashCacheFormat.Remove("[" + m_oLoggedUser.Workgroup + "]");

                // Two more caches are freed by name before the import.
                m_FreeCacheForOneWkGrp("CacheWork");
                m_FreeCacheForOneWkGrp("CacheCountProject");

                CFFMTMODLib.CFFmtRun m_objFmtApi = new CFFMTMODLib.CFFmtRun();
                oADOConn.Open(m_oLoggedUser.ActiveConnection, "", "", (int)ADODB.ConnectOptionEnum.adConnectUnspecified);
                m_objFmtApi.ActiveConnection = oADOConn;

                int hCnx = m_objFmtApi.FMTConnect(m_strFmtApiADMIN);

                // The temp path stays empty until this line. A failure before it leaves nothing
                // for the finally block to delete.
                strXmlFile = JsonHelpers.UnzipInFile(Convert.FromBase64String(p_oReq.file));
                
                // A file rejected here throws into the catch, so FMTImport never runs on it. The
                // caches have already been cleared at this point.
                m_TestXXESecurity(strXmlFile);
                m_objFmtApi.FMTImport(strXmlFile, 0);
                
                m_objFmtApi.FMTDisconnect(hCnx);
                oADOConn.Close();
            }
            catch (Exception e)
            {
                ret.error.number = e.HResult;
                ret.error.description = e.Message;
                if (Debug) Console.WriteLine("ApifmtImport error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

                if ((oADOConn != null) && (oADOConn.State == (int)ADODB.ObjectStateEnum.adStateOpen))
                    oADOConn.Close();
            }
            finally
            {
                if (!Debug)
                {
                    if (File.Exists(strXmlFile))
                        File.Delete(strXmlFile);
                }
            }

            return ret;
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - APIFMT")]
        public ApifmtProductDelRep ApifmtProductDel(ApifmtProductDelReq p_oReq)
        {
            if (Debug) Console.WriteLine("ApifmtProductDel method has been called");

            ApifmtProductDelRep ret = new ApifmtProductDelRep { error = new Erreur() };


            // A null or empty list returns at once with no error and with both result lists left
            // null.
            if ((p_oReq.productlist == null) || (p_oReq.productlist.Length == 0))
                return ret;

            string logMessageKey = "Audit.Apifmt.DeleteProduct";
            // The audit text is built from the first id before the rights check, so a refusal is
            // logged against that id.
            string logMessage = string.Format(UMAPILib.UMAPIException.resourceManager.GetString(logMessageKey, m_iAuditLang), p_oReq.productlist[0]);

            if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_FORMATS_PRODUCTS_DELETE_))
            {
                m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", logMessage, _PERMISSION_ERROR_MSG_));
                ret.error.number = _RIGHT_FORMATS_PRODUCTS_DELETE_;
                ret.error.description = _PERMISSION_ERROR_MSG_;
                return ret;
            }


            ret.productnotdeletedlist = new List<string>(p_oReq.productlist);
            ret.productdeletedlist = new List<string>();


            ADODB.Connection oADOConn = new ADODB.Connection();

            string strProductId = "";
            try
            {
                CFFMTMODLib.CFFmtRun m_objFmtApi = new CFFMTMODLib.CFFmtRun();

                oADOConn.Open(m_oLoggedUser.ActiveConnection, "", "", (int)ADODB.ConnectOptionEnum.adConnectUnspecified);
                m_objFmtApi.ActiveConnection = oADOConn;
                int hCnx = m_objFmtApi.FMTConnect(m_strFmtApiADMIN);

                CFFMTMODLib.ProductDescr objProduct = new CFFMTMODLib.ProductDescr();

                for (int a = 0; a < p_oReq.productlist.Length; a++)
                {
                    logMessage = string.Format(UMAPILib.UMAPIException.resourceManager.GetString(logMessageKey, m_iAuditLang), p_oReq.productlist[a]);
                    strProductId = p_oReq.productlist[a];
                    // One ProductDescr object is reused for every id and handed to
                    // FMTGetProductDescr before each delete.
                    m_objFmtApi.FMTGetProductDescr(hCnx, strProductId, objProduct);
                    m_objFmtApi.FMTDelProduct(hCnx, objProduct);
                    ret.productdeletedlist.Add(strProductId);
                    // List.Remove drops only the first match, so a duplicated id loses one copy
                    // for each successful pass.
                    ret.productnotdeletedlist.Remove(strProductId);
                    // Cleared after each success so the catch does not blame a product that was
                    // deleted. If the audit call then throws, productinerror stays unset.
                    strProductId = "";
                    m_oLoggedUser.SystemAudit.AddSystemInfoLog(logMessage);
                }

                m_objFmtApi.FMTDisconnect(hCnx);
                oADOConn.Close();
            }
            catch (Exception e)
            {
                // logMessage refers to the product being processed when the failure happened,
                // because it is rebuilt at the start of each pass.
                m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", logMessage, e.Message));

                if (!string.IsNullOrWhiteSpace(strProductId))
                    ret.productinerror = strProductId;
                ret.error.number = e.HResult;
                ret.error.description = e.Message;
                if (Debug) Console.WriteLine("ApifmtProductDel error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

                if ((oADOConn != null) && (oADOConn.State == (int)ADODB.ObjectStateEnum.adStateOpen))
                    oADOConn.Close();
            }

            return ret;
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - APIFMT")]
        public ApifmtProductAddRep ApifmtProductAdd(ApifmtProductAddReq p_oReq)
        {
            if (Debug) Console.WriteLine("ApifmtProductAdd method has been called");

            string logMessageKey = "Audit.Apifmt.AddProduct";
            string logMessage = string.Format(UMAPILib.UMAPIException.resourceManager.GetString(logMessageKey, m_iAuditLang), p_oReq.code);

            ApifmtProductAddRep ret = new ApifmtProductAddRep { error = new Erreur() };

            ADODB.Connection oADOConn = new ADODB.Connection();
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_FORMATS_PRODUCTS_CREATE_))
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", logMessage, _PERMISSION_ERROR_MSG_));
                    ret.error.number = _RIGHT_FORMATS_PRODUCTS_CREATE_;
                    ret.error.description = _PERMISSION_ERROR_MSG_;
                    return ret;
                }


                CFFMTMODLib.CFFmtRun m_objFmtApi = new CFFMTMODLib.CFFmtRun();

                oADOConn.Open(m_oLoggedUser.ActiveConnection, "", "", (int)ADODB.ConnectOptionEnum.adConnectUnspecified);
                m_objFmtApi.ActiveConnection = oADOConn;
                int hCnx = m_objFmtApi.FMTConnect(m_strFmtApiADMIN);

                CFFMTMODLib.ProductDescr objProduct = new CFFMTMODLib.ProductDescr();
                objProduct.Name = p_oReq.code;
                objProduct.Comment = p_oReq.name;
                // The origin lookup gets the same API object, by ref, and the handle that is
                // already open.
                objProduct.OriginID = m_GetApifmtDefaultOrigin(hCnx, ref m_objFmtApi);

                m_objFmtApi.FMTAddProduct(hCnx, objProduct);
                m_objFmtApi.FMTDisconnect(hCnx);
                oADOConn.Close();

                m_oLoggedUser.SystemAudit.AddSystemInfoLog(logMessage);
            }
            catch (Exception e)
            {
                m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", logMessage, e.Message));
                ret.error.number = e.HResult;
                ret.error.description = e.Message;
                if (Debug) Console.WriteLine("ApifmtProductAdd error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

                if ((oADOConn != null) && (oADOConn.State == (int)ADODB.ObjectStateEnum.adStateOpen))
                    oADOConn.Close();
            }

            return ret;
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - APIFMT")]
        public ApifmtProductUpdateRep ApifmtProductUpdate(ApifmtProductUpdateReq p_oReq)
        {
            if (Debug) Console.WriteLine("ApifmtProductUpdate method has been called");

            string logMessageKey = "Audit.Apifmt.UpdateProduct";
            string logMessage = string.Format(UMAPILib.UMAPIException.resourceManager.GetString(logMessageKey, m_iAuditLang), p_oReq.code);


            ApifmtProductUpdateRep ret = new ApifmtProductUpdateRep() { error = new Erreur() };

            ADODB.Connection oADOConn = new ADODB.Connection();
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_FORMATS_PRODUCTS_UPDATE_))
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", logMessage, _PERMISSION_ERROR_MSG_));
                    ret.error.number = _RIGHT_FORMATS_PRODUCTS_UPDATE_;
                    ret.error.description = _PERMISSION_ERROR_MSG_;
                    return ret;
                }

                if (p_oReq.name != null)
                {
                    CFFMTMODLib.CFFmtRun m_objFmtApi = new CFFMTMODLib.CFFmtRun();

                    oADOConn.Open(m_oLoggedUser.ActiveConnection, "", "", (int)ADODB.ConnectOptionEnum.adConnectUnspecified);
                    m_objFmtApi.ActiveConnection = oADOConn;
                    int hCnx = m_objFmtApi.FMTConnect(m_strFmtApiADMIN);

                    CFFMTMODLib.ProductDescr objProduct = new CFFMTMODLib.ProductDescr();
                    objProduct.ID = p_oReq.id;
                    objProduct.Name = p_oReq.code;
                    objProduct.Comment = p_oReq.name;
                    // The origin is reset to the default on every update rather than kept from the
                    // stored product.
                    objProduct.OriginID = m_GetApifmtDefaultOrigin(hCnx, ref m_objFmtApi);

                    m_objFmtApi.FMTUpdateProduct(hCnx, objProduct);

                    m_objFmtApi.FMTDisconnect(hCnx);
                    oADOConn.Close();

                    m_oLoggedUser.SystemAudit.AddSystemInfoLog(logMessage);
                }
            }
            catch (Exception e)
            {
                // Failures are audited with the request code and the exception message. The
                // connection is closed only if it is still open.
                m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", logMessage, e.Message));
                ret.error.number = e.HResult;
                ret.error.description = e.Message;
                if (Debug) Console.WriteLine("ApifmtProductUpdate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

                if ((oADOConn != null) && (oADOConn.State == (int)ADODB.ObjectStateEnum.adStateOpen))
                    oADOConn.Close();
            }

            return ret;
        }


    }
    
}

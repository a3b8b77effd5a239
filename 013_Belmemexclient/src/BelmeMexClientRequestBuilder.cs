/*
 * Wraps a set of JSON-over-HTTP server calls behind one builder object. Most public methods first
 * check that a Token is set, serialize a request with the shared JavaScriptSerializer, post it
 * through SendRequest, and throw when the reply's error number is non-zero; the result is then
 * copied into a Public reply type. Logins either protect the password with an RSA key fetched from
 * the server, or sign a name with a local certificate's private key and decrypt the returned token
 * with that same key. Work execution turns a command-line-like parameter string into zipped file
 * uploads, chooses a synchronous call or a polled asynchronous one, and then saves, prints or
 * opens the returned file. Long-running calls poll with growing pauses and refresh the token as
 * the waiting time adds up.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Web.Script.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.IO.Compression;
using Newtonsoft.Json;
using System.Drawing.Printing;
using System.Net;
using System.Net.Security;

namespace Belmemex.client
{

    /// <summary>
    /// Holds per-instance session state: the Token, the API key and cached work metadata. Two
    /// static fields are shared by every instance in the process: the connection certificate and
    /// the count of synchronous work calls in flight. Instances therefore affect each other through
    /// those two fields.
    /// </summary>
    internal class BelmeMexClientRequestBuilder
    {

        /// <summary>
        /// Raised by SendRequest for HTTP 400, 403, 404 and 500. The status is kept in HResult, so
        /// callers can tell these cases apart without parsing the message; Source is fixed so log
        /// readers can see which component raised it.
        /// </summary>
        internal class BelmeMexClientException : Exception
        {
            public BelmeMexClientException(string p_strMess, uint p_uiHresult) : base(p_strMess)
            {
                this.Source = "BelmeMex.Client";
                // The uint is reinterpreted as a signed int, so 0xC0000404 becomes -1073740796.
                // Compare HResult against unchecked((int)0xC0000404), not against the positive
                // value.
                this.HResult = (int)p_uiHresult;
            }
        }

        /// <summary>
        /// WebClient subclass whose only job is to put a timeout on every request it creates, since
        /// WebClient itself offers no timeout property.
        /// </summary>
        internal class WebClientEx : WebClient
        {
            /// <summary>
            /// In milliseconds. SendRequest sets it from the configured seconds multiplied by 1000
            /// before any upload starts.
            /// </summary>
            public int Timeout { get; set; }

            protected override WebRequest GetWebRequest(Uri uri)
            {
                var l_oWebRequest = base.GetWebRequest(uri);
                {
                    // Timeout limits the wait for the response, while ReadWriteTimeout limits each
                    // read or write on the body stream. Both are set so that a stalled large
                    // upload or download is also cut off.
                    l_oWebRequest.Timeout = this.Timeout;
                    // The cast assumes an http or https address. For any other scheme the base
                    // class creates a different WebRequest type and this cast throws
                    // InvalidCastException.
                    var l_oHttpWebRequest = (HttpWebRequest)l_oWebRequest;
                    {
                        l_oHttpWebRequest.ReadWriteTimeout = this.Timeout;
                    }
                }
                return l_oWebRequest;
            }
        }

        /// <summary>
        /// One entry of the statement_list array in an import report. ImpStmt fills it by looking
        /// up properties by their JSON key names, so these lowercase names must match the keys
        /// exactly, including case.
        /// </summary>
        internal class ImpStatement
        {
            public string ibanaccountid { get; set; }
            public string statementid { get; set; }
            public string status { get; set; }
            public string error { get; set; }
        }

        /// <summary>
        /// Same shape as ImpStatement, for report_list entries; reportid takes the second column of
        /// the written line.
        /// </summary>
        internal class ImpReport
        {
            public string ibanaccountid { get; set; }
            public string reportid { get; set; }
            public string status { get; set; }
            public string error { get; set; }
        }

        /// <summary>
        /// Same shape again, for notification_list entries; notificationid takes the second column
        /// of the written line.
        /// </summary>
        internal class ImpNotification
        {
            public string ibanaccountid { get; set; }
            public string notificationid { get; set; }
            public string status { get; set; }
            public string error { get; set; }
        }

        /// <summary>
        /// Entry of message_list. Here bicbank and messageid are the first two columns, and each is
        /// replaced by N/A when missing, unlike the other lists where only the account column gets
        /// that default.
        /// </summary>
        internal class ImpStatus
        {
            public string bicbank { get; set; }
            public string messageid { get; set; }
            public string status { get; set; }
            public string error { get; set; }
        }

        /// <summary>
        /// Sends a file's bytes unchanged to a Windows printer through the spooler functions of
        /// winspool.Drv. Nothing is rendered, so the printer itself must accept the file format
        /// (here the PDF produced by a work) as raw input.
        /// </summary>
        internal class Printer
        {
            /// <summary>
            /// Managed mirror of the native DOC_INFO_1 layout. Field order and ANSI string
            /// marshalling must match it, because StartDocPrinter is called with level 1 and reads
            /// the structure by position.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
            private class DOCINFO
            {
                [MarshalAs(UnmanagedType.LPStr)]
    public string pDocName;
                /// <summary>
                /// Left null by SendBytesToPrinter, so the spooler sends the job to the printer's
                /// port instead of writing it to a file.
                /// </summary>
                [MarshalAs(UnmanagedType.LPStr)]
    public string pOutputFile;
                [MarshalAs(UnmanagedType.LPStr)]
    public string pDataType;
            }

            /// <summary>
            /// Yields the handle that every later spooler call needs; ClosePrinter must release it.
            /// The ANSI entry point matches the ANSI strings in DOCINFO and the LPStr printer name.
            /// </summary>
            [DllImport("winspool.Drv", EntryPoint = "OpenPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
            static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPStr)] string szPrinter, out IntPtr hPrinter, IntPtr pd);

            [DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
            static extern bool ClosePrinter(IntPtr hPrinter);

            /// <summary>
            /// The level argument tells the spooler which DOCINFO layout it receives; only level 1
            /// is used here.
            /// </summary>
            [DllImport("winspool.Drv", EntryPoint = "StartDocPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
            static extern bool StartDocPrinter(IntPtr hPrinter, Int32 level, [In, MarshalAs(UnmanagedType.LPStruct)] DOCINFO di);

            [DllImport("winspool.Drv", EntryPoint = "EndDocPrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
            static extern bool EndDocPrinter(IntPtr hPrinter);

            [DllImport("winspool.Drv", EntryPoint = "StartPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
            static extern bool StartPagePrinter(IntPtr hPrinter);

            [DllImport("winspool.Drv", EntryPoint = "EndPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
            static extern bool EndPagePrinter(IntPtr hPrinter);

            /// <summary>
            /// Copies dwCount bytes from unmanaged memory into the open page; dwWritten receives
            /// how many bytes the spooler accepted.
            /// </summary>
            [DllImport("winspool.Drv", EntryPoint = "WritePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
            static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, Int32 dwCount, out Int32 dwWritten);

            /// <summary>
            /// Reads the whole file into a managed buffer, copies it into a CoTaskMem block and
            /// hands that block to SendBytesToPrinter. It returns the spooler's write result, frees
            /// the block after the call, and rethrows any exception as a plain Exception prefixed
            /// "Printer Error 2".
            /// </summary>
            public Boolean SendFileToPrinter(string pdfFileName, string printerName)
            {
                FileStream l_oFS = null;
                BinaryReader l_oBR = null;

                try
                {
                    // Create a printer document and set the output printer.
                    PrintDocument l_oPrintDocument = new PrintDocument();

                    // The PrintDocument is used only to carry the printer name, which is read back
                    // below for the spooler call. Nothing is drawn through it.
                    l_oPrintDocument.PrinterSettings.PrinterName = printerName;

                    // Open the specified file.
                    l_oFS = new FileStream(pdfFileName, FileMode.Open);

                    // Convert the file contents to a Byte array 
                    // and pass that byte array to the print function for spooling.
                    l_oBR = new BinaryReader((Stream)l_oFS);
                    Byte[] l_abBuf = new Byte[l_oFS.Length];
                    IntPtr l_oUnmanagedBytes = new IntPtr(0);
                    // Convert.ToInt32 throws OverflowException for files longer than int.MaxValue
                    // bytes; the catch below turns that into a "Printer Error 2" message.
                    int l_iNbrOfByte = Convert.ToInt32(l_oFS.Length);

                    // Read the contents of the file into the array.
                    l_abBuf = l_oBR.ReadBytes(l_iNbrOfByte);

                    // Allocate some unmanaged memory for those bytes.
                    l_oUnmanagedBytes = Marshal.AllocCoTaskMem(l_iNbrOfByte);

                    // Copy the managed byte array into the unmanaged array.
                    Marshal.Copy(l_abBuf, 0, l_oUnmanagedBytes, l_iNbrOfByte);

                    // Send the unmanaged bytes to the printer.
                    Boolean l_blnRes = SendBytesToPrinter(l_oPrintDocument.PrinterSettings.PrinterName, l_oUnmanagedBytes, l_iNbrOfByte);

                    // Free the unmanaged memory that you allocated earlier.
                    Marshal.FreeCoTaskMem(l_oUnmanagedBytes);

                    // True only when WritePrinter succeeded. False means one of the open or start
                    // steps failed, or the write itself did, so the job may not have reached the
                    // printer.
                    return (l_blnRes);
                }
                catch (Exception l_oEx)
                {
                    // Only the message survives the rewrapping; the original exception type and
                    // inner details are not attached.
                    throw new Exception("Printer Error 2 : " + l_oEx.Message);
                }
                finally
                {
                    // The reader is closed before the stream it wraps. Both null checks cover a
                    // failure while opening the file, when neither object may exist yet.
                    if (l_oBR != null) { l_oBR.Close(); l_oBR.Dispose(); }
                    if (l_oFS != null) { l_oFS.Close(); l_oFS.Dispose(); }
                }
            }

            /// <summary>
            /// Runs the fixed spooler sequence: open, start document, start page, write, end page,
            /// end document, close. Each End or Close call runs only when its matching Start or
            /// Open returned true, so a failure at any step still releases whatever was opened
            /// before it.
            /// </summary>
            private Boolean SendBytesToPrinter(string szPrinterName, IntPtr pBytes, Int32 dwCount)
            {
                try
                {
                    Int32 l_dwError = 0, l_dwWritten = 0;
                    IntPtr l_hPrinter = new IntPtr(0);
                    DOCINFO l_oDocInfo = new DOCINFO();

                    Boolean l_blnSuccess = false; // Assume failure unless you specifically succeed.

                    // RAW: program sends a RAW-format print job. 
                    // When the RAW data type is specified, 
                    // EMF spooling is not supported.
                    l_oDocInfo.pDocName = "PDF Document";
                    // RAW makes the spooler pass the bytes through to the printer untouched.
                    // pDocName is only the label shown in the print queue.
                    l_oDocInfo.pDataType = "RAW";


                    // Open the printer.
                    if (OpenPrinter(szPrinterName.Normalize(), out l_hPrinter, IntPtr.Zero))
                    {

                        // Start a Document
                        if (StartDocPrinter(l_hPrinter, 1, l_oDocInfo))
                        {

                            // Start a Page.
                            if (StartPagePrinter(l_hPrinter))
                            {

                                // Write your bytes.
                                l_blnSuccess = WritePrinter(l_hPrinter, pBytes, dwCount, out l_dwWritten);

                                // Ends the page whether or not the write succeeded; the return
                                // values of the End and Close calls are not checked.
                                EndPagePrinter(l_hPrinter);

                            }
                            // Ends the document only because StartDocPrinter succeeded; a failed
                            // start page still reaches this line.
                            EndDocPrinter(l_hPrinter);
                        }
                        // The handle is closed on every path where OpenPrinter succeeded. A false
                        // OpenPrinter means there is no handle to close and the result stays
                        // false.
                        ClosePrinter(l_hPrinter);
                    }

                    // If you did not succeed, 
                    // GetLastError may give more information 
                    // about why not.
                    if (l_blnSuccess == false)
                    {
                        Int32 l_iLastWin32Error = Marshal.GetLastWin32Error();
                    }

                    return (l_blnSuccess);
                }
                catch (Exception l_oEx)
                {
                    // Exceptions from marshalling or the native calls are rethrown with the
                    // "Printer Error 1" prefix, which SendFileToPrinter wraps again with its own
                    // prefix.
                    throw new Exception("Printer Error 1 : " + l_oEx.Message);
                }
            }

        }

        /// <summary>
        /// Static, so one certificate lookup or generation serves every instance in the process.
        /// Once it is set, the serial-number search does not run again, because the search only
        /// happens while the field is still null.
        /// </summary>
        private static System.Security.Cryptography.X509Certificates.X509Certificate2 m_CertCryptConn = null;

        /// <summary>
        /// Process-wide count of synchronous work posts in flight, changed only through
        /// Interlocked. When it reaches 20, WorkExec and GenericWorkExec use the polled
        /// asynchronous endpoint instead.
        /// </summary>
        private static int m_iApifmtNbrSyncRun = 0;
        /// <summary>
        /// Twelve service account names that UserList removes from its result. The comparison is
        /// exact and case-sensitive; DoLoginService and DoLoginServiceExt build user names of the
        /// same SRVC_ form.
        /// </summary>
        private static readonly string[] m_SrvcUser = { "SRVC_XRTCOM", "SRVC_XRTSIGN", "SRVC_SRA", "SRVC_RAPI", "SRVC_P5CWEB", "SRVC_P5COM", "SRVC_P5CAUT", "SRVC_XSMONITOR", "SRVC_BCPCOMM", "SRVC_COMSIGNAPI", "SRVC_SXA", "SRVC_SXT" };
        /// <summary>
        /// Supplies configured server URLs, timeouts, poll intervals, printer, PDF viewer and
        /// certificate settings. Values are read each time a method needs them.
        /// </summary>
        private Tools m_oTools = new Tools();
        /// <summary>
        /// Shared by all calls of this instance. The constructor raises its MaxJsonLength so that
        /// large Base64 file payloads can be serialized and parsed.
        /// </summary>
        private JavaScriptSerializer m_oJsonSerializer = new JavaScriptSerializer();
        /// <summary>
        /// Last serial number read from configuration by a certificate-based call; it is read again
        /// on each such call in manual mode.
        /// </summary>
        private string m_strSerialNumber = "";
        /// <summary>
        /// Once DoLoginServiceExt sets it, the key is sent as an extra header on every later
        /// request of this instance. While it is empty, no key header is sent.
        /// </summary>
        private string m_strApiKey = "";
        /// <summary>
        /// Work metadata cache keyed "product-project-work". It is filled on first use by WorkExec
        /// or GenericWorkExec and never cleared for the life of the instance, so metadata changed
        /// on the server is not seen until a new instance is made.
        /// </summary>
        private Dictionary<String, Internal.ApifmtWorkDataRep> m_ApifmtWorkData = new Dictionary<String, Internal.ApifmtWorkDataRep>();
        /// <summary>
        /// Messages for the four HTTP statuses that SendRequest turns into BelmeMexClientException.
        /// Each key is also the HResult given to the exception; the last three hex digits repeat
        /// the status number.
        /// </summary>
        static readonly Dictionary<uint, string> m_BelmeMexClientError = new Dictionary<uint, string>()
        {
            { 0xC0000400, "400 Bad Request" },
            { 0xC0000403, "403 Forbidden" },
            { 0xC0000404, "404 Not Found" },
            { 0xC0000500, "500 Internal Server Error" }
        };


        public BelmeMexClientRequestBuilder()
        {
            // Requests and replies carry zipped files as Base64 strings, which can exceed the
            // serializer's default length limit. Raising it to int.MaxValue lets those payloads
            // pass through Serialize and Deserialize.
            this.m_oJsonSerializer.MaxJsonLength = int.MaxValue;
        }

        /// <summary>
        /// Session token used for the request headers. In this class it is set by DoLoginService,
        /// DoLoginServiceExt and GenerateToken, and its auth value is replaced in place by
        /// RefreshToken. TokenChecking requires it before most calls.
        /// </summary>
        public Token Token { get; set; }


        /// <summary>
        /// Searches the personal (My) store at the given location for a certificate whose serial
        /// number matches, ignoring case, and returns the first match or null. Any location string
        /// other than exactly "LocalMachine" selects CurrentUser.
        /// </summary>
        private X509Certificate2 m_GetCert(string p_strSerialNumber, string p_strStoreLocation)
        {
            X509Store l_oX509Store = new X509Store(StoreName.My, string.Compare(p_strStoreLocation, "LocalMachine") == 0 ? StoreLocation.LocalMachine : StoreLocation.CurrentUser);
            l_oX509Store.Open(OpenFlags.ReadOnly);

            X509Certificate2 l_oCert = null;
            for (int l_iIter = 0; l_iIter < l_oX509Store.Certificates.Count; l_iIter++)
            {
                // Case is ignored, so a serial number written in lower case in configuration still
                // matches the store's value.
                if (string.Compare(l_oX509Store.Certificates[l_iIter].SerialNumber, p_strSerialNumber, true) == 0)
                {
                    l_oCert = l_oX509Store.Certificates[l_iIter];
                    break;
                }
            }

            // The store is closed once the search ends; the certificate object already taken from
            // it stays usable by the caller.
            l_oX509Store.Close();

            return l_oCert;
        }


        /// <summary>
        /// Appends one timestamped line to the file named by Tools.LogFile, or does nothing when no
        /// log file is configured. FileShare.ReadWrite lets other writers and readers keep the same
        /// file open at the same time.
        /// </summary>
        private void m_WriteLog(string p_strText)
        {
            if (!string.IsNullOrEmpty(Tools.LogFile))
            {
                using (FileStream l_oFS = File.Open(Tools.LogFile, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                {
                    using (StreamWriter l_oSW = new StreamWriter(l_oFS))
                    {
                        l_oSW.AutoFlush = true;
                        // The timestamp carries seven fractional digits, the full tick precision
                        // of DateTime, which keeps entries written in quick succession
                        // distinguishable.
                        l_oSW.WriteLine(String.Format("{0:yyyy-MM-dd HH:mm:ss.fffffff} {1}", DateTime.Now, p_strText));
                        l_oSW.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Transport used by every server call in this class. It POSTs the JSON body as UTF-8 and
        /// returns the reply text. Token values and the API key become headers when present. HTTP
        /// 400, 403, 404 and 500 become BelmeMexClientException; every other failure becomes a
        /// plain Exception carrying the original message.
        /// </summary>
        public string SendRequest(string p_strUrl, string p_strJsonData = "", Token p_otoken = null)
        {
            using (WebClientEx l_oWebClientEx = new WebClientEx())
            {
                l_oWebClientEx.UseDefaultCredentials = true;
                // The configured timeout is in seconds. For example, 120 becomes 120000 ms and
                // applies to both the response wait and body reads through WebClientEx.
                l_oWebClientEx.Timeout = this.m_oTools.getApifmtResponseTimeout() * 1000;
                var l_oCachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.CacheIfAvailable);
                l_oWebClientEx.CachePolicy = l_oCachePolicy;

                try
                {
                    if (p_strUrl.StartsWith("https", StringComparison.OrdinalIgnoreCase))
                    {
                        // This assigns the static ServicePointManager callback, so it affects
                        // every HTTPS connection made by the process after this point, not only
                        // this request. It accepts a server certificate only when there are no SSL
                        // policy errors.
                        ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
                    }
                    
                    // Every body is labelled as JSON, including the empty body sent by
                    // parameterless calls.
                    l_oWebClientEx.Headers[HttpRequestHeader.ContentType] = "application/json";

                    // A null token is allowed; login and key-fetch calls pass none, so only the
                    // content type and, when set, the API key header go out.
                    if (p_otoken != null)
                    {
                        // Each of the three token values becomes its own header only when it is
                        // not blank, so a partly filled token sends only the values it has.
                        if (! string.IsNullOrWhiteSpace(p_otoken.SageAuth))
                        {
                            l_oWebClientEx.Headers.Add("SageAuth", p_otoken.SageAuth);
                        }

                        if (! string.IsNullOrWhiteSpace(p_otoken.SageUsr))
                        {
                            l_oWebClientEx.Headers.Add("SageUser", p_otoken.SageUsr);
                        }

                        if (! string.IsNullOrWhiteSpace(p_otoken.SageWkGrp))
                        {
                            l_oWebClientEx.Headers.Add("SageWkGrp", p_otoken.SageWkGrp);
                        }
                    }

                    // The API key header is independent of the token and is added whenever
                    // m_strApiKey is not blank.
                    if (! string.IsNullOrWhiteSpace(m_strApiKey))
                    {
                        l_oWebClientEx.Headers.Add("SageApiKey", this.m_strApiKey);
                    }

                    l_oWebClientEx.Encoding = System.Text.Encoding.UTF8;
                    // Only the URL and the body length are logged, never the body, so passwords,
                    // signatures and tokens in the payload stay out of the log file.
                    this.m_WriteLog(String.Format("SendRequest -> Url=[{0}], DataLength=[{1}]", p_strUrl, p_strJsonData == null ? 0 : p_strJsonData.Length));
                    // Blocks until the reply is read or the timeout expires. A non-success HTTP
                    // status raises WebException, handled below.
                    var l_strResult = l_oWebClientEx.UploadString(p_strUrl, "POST", p_strJsonData);
                    this.m_WriteLog(String.Format("GetResponse -> Url=[{0}], DataLength=[{1}]", p_strUrl, l_strResult == null ? 0 : l_strResult.Length));
                    return l_strResult;

                }
                catch (WebException l_oWebEx)
                {
                    this.m_WriteLog(String.Format("SendRequest -> WebException=[{0}]", l_oWebEx.Message));
                    // Response is null when no HTTP reply arrived, for example on a timeout or a
                    // name resolution failure; that case falls through to the plain Exception at
                    // the end.
                    if (l_oWebEx.Response != null)
                    {
                        var l_oErrorResponse = (HttpWebResponse)l_oWebEx.Response;
                        if (l_oErrorResponse.StatusCode == HttpStatusCode.BadRequest)
                        {
                            // Example: a 400 reply becomes BelmeMexClientException("400 Bad
                            // Request") with HResult taken from 0xC0000400. The 404, 403 and 500
                            // branches follow the same pattern with their own keys.
                            throw new BelmeMexClientException(m_BelmeMexClientError[unchecked((uint)0xC0000400)], unchecked((uint)0xC0000400));
                        }
                        else if (l_oErrorResponse.StatusCode == HttpStatusCode.NotFound)
                        {
                            throw new BelmeMexClientException(m_BelmeMexClientError[unchecked((uint)0xC0000404)], unchecked((uint)0xC0000404));
                        }
                        else if (l_oErrorResponse.StatusCode == HttpStatusCode.Forbidden)
                        {
                            throw new BelmeMexClientException(m_BelmeMexClientError[unchecked((uint)0xC0000403)], unchecked((uint)0xC0000403));
                        }
                        else if (l_oErrorResponse.StatusCode == HttpStatusCode.InternalServerError)
                        {
                            throw new BelmeMexClientException(m_BelmeMexClientError[unchecked((uint)0xC0000500)], unchecked((uint)0xC0000500));
                        }
                        else
                        {
                            // Any other status, such as 401 or 502, keeps only the WebException
                            // message; the status code is not carried in the thrown exception.
                            throw new Exception(l_oWebEx.Message);
                        }
                    }
                    else
                    {
                        throw new Exception(l_oWebEx.Message);
                    }
                }
                catch (Exception l_oEx)
                {
                    // This clause sees only exceptions from the try body that are not
                    // WebException. Exceptions thrown inside the WebException handler above leave
                    // the method directly, so they are logged once, not twice.
                    this.m_WriteLog(String.Format("SendRequest -> Exception=[{0}]", l_oEx.Message));
                    throw (l_oEx);
                }
            }
        }


        /// <summary>
        /// Called first by every method that needs a session. It throws before any request is built
        /// when Token has not been set.
        /// </summary>
        private void TokenChecking()
        {
            if (this.Token == null)
            {
                throw new Exception("Please first connect with the DoLogin or DoLoginForm function to initialize a token!");
            }
        }


        /// <summary>
        /// Turns a hex string into bytes, two characters at a time. For example, "010001" gives
        /// {0x01, 0x00, 0x01}. Convert.ToByte with base 16 accepts both letter cases; an odd length
        /// makes the final Substring throw.
        /// </summary>
        private byte[] HexStringToByteArray(string hex)
        {
            int l_iHexLen = hex.Length;
            // Integer division sizes the array, for example length 6 gives 3 bytes; every pair is
            // then parsed in order.
            byte[] l_abRawByteArray = new byte[l_iHexLen / 2];
            for (int l_iIter = 0; l_iIter < l_iHexLen; l_iIter += 2)
            {
                l_abRawByteArray[l_iIter / 2] = Convert.ToByte(hex.Substring(l_iIter, 2), 16);
            }
            return l_abRawByteArray;
        }


        /// <summary>
        /// Two login paths. WINNT_AUTH sends the current Windows identity to the NT variant of the
        /// server. Every other mode first fetches the server's RSA public key, protects the
        /// password with it (or Base64 when no key is offered), then posts to /login. Either path
        /// throws on a non-zero error number and returns selected fields in a Public.LoginRep;
        /// Token is not set here.
        /// </summary>
        public Public.LoginRep DoLogin(string serverUrl, LoginReq p_oReq)
        {
            Internal.LoginRep l_oDataRep = null;

            if (p_oReq.mode == LoginMode.WINNT_AUTH)
            {
                LoginTrustedReqInt l_oDataLoginTrustedReq = new LoginTrustedReqInt();
                l_oDataLoginTrustedReq.workgroup = p_oReq.workgroup;
                l_oDataLoginTrustedReq.user = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                // Passing false skips the workstation-user check in DoLoginTrustedForInternalUse,
                // because the name was just taken from the current identity.
                l_oDataRep = DoLoginTrustedForInternalUse(serverUrl, l_oDataLoginTrustedReq, false);

                if (l_oDataRep.error.number != 0)
                {
                    throw new Exception(l_oDataRep.error.description);
                }

                return new Public.LoginRep()
                {
                    authorization = l_oDataRep.authorization,
                    description = l_oDataRep.description,
                    twofactorauth = l_oDataRep.twofactorauth,
                    fcsuser = l_oDataRep.fcsuser,
                    idpurl = l_oDataRep.idpurl
                };
            }
            else
            {
                string l_strJsonData = "";
                LoginReqInt l_oDataLoginReq = new LoginReqInt();
                l_oDataLoginReq.mode = p_oReq.mode.ToString();
                l_oDataLoginReq.workgroup = p_oReq.workgroup;
                l_oDataLoginReq.user = p_oReq.user;
                l_oDataLoginReq.password = p_oReq.password;
                l_oDataLoginReq.certificatebase64 = p_oReq.certificatebase64;
                l_oDataLoginReq.challengerawbase64 = p_oReq.challengerawbase64;
                l_oDataLoginReq.challengesignedhex = p_oReq.challengesignedhex;

                // The key is fetched without a token because the caller is not logged in yet; the
                // reply also tells whether the server wants RSA at all.
                string l_strResponse = this.SendRequest(serverUrl + "/getrsapublickeyforpwdcrypt", "", null);
                Internal.PublicKeyRep l_oPublicKeyRep = this.m_oJsonSerializer.Deserialize<Internal.PublicKeyRep>(l_strResponse);

                if (l_oPublicKeyRep.error.number != 0)
                {
                    throw new Exception(l_oPublicKeyRep.error.description);
                }

                byte[] l_abDataToEncrypt = System.Text.Encoding.UTF8.GetBytes(l_oDataLoginReq.password);
                // A reply without a key means the server accepts Base64. pwdcryptype tells the
                // server which of the two encodings to reverse.
                if (l_oPublicKeyRep.rsapublickey == null)
                {
                    l_oDataLoginReq.password = Convert.ToBase64String(l_abDataToEncrypt);
                    l_oDataLoginReq.pwdcryptype = "B64";
                }
                else
                {
                    using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                    {
                        // The XML key format wants Base64 for modulus and exponent, so the
                        // server's hex goes hex to bytes to Base64. For example, an exponent of
                        // "010001" ends up as "AQAB".
                        rsa.FromXmlString(String.Format("<RSAKeyValue><Modulus>{0}</Modulus><Exponent>{1}</Exponent></RSAKeyValue>",
                                                        Convert.ToBase64String(HexStringToByteArray(l_oPublicKeyRep.rsapublickey.modulus)),
                                                        Convert.ToBase64String(HexStringToByteArray(l_oPublicKeyRep.rsapublickey.exponent))));

                        // cf : https://github.com/openssl/openssl/blob/master/crypto/rsa/rsa_pk1.c#L47-L67
                        // and  https://docs.microsoft.com/fr-fr/dotnet/api/system.security.cryptography.rsaencryptionpadding.pkcs1?view=netcore-2.1

                        var l_abCryptedBytes = rsa.Encrypt(l_abDataToEncrypt, RSAEncryptionPadding.Pkcs1);
                        // The ciphertext is sent as upper-case hex that is UTF-8 encoded and then
                        // Base64'd. For example, bytes {0xAB, 0x01} become "AB-01", then "AB01",
                        // then "QUIwMQ==".
                        l_oDataLoginReq.password = Convert.ToBase64String(Encoding.UTF8.GetBytes(BitConverter.ToString(l_abCryptedBytes).Replace("-", "")));
                    }
                    l_oDataLoginReq.pwdcryptype = "RSA";
                }

                l_strJsonData = this.m_oJsonSerializer.Serialize(l_oDataLoginReq);
                // The login post carries no token headers, only the API key header if one was set
                // earlier.
                l_strResponse = this.SendRequest(serverUrl + "/login", l_strJsonData);
                l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.LoginRep>(l_strResponse);

                if (l_oDataRep.error.number != 0)
                {
                    throw new Exception(l_oDataRep.error.description);
                }

                return new Public.LoginRep()
                {
                    authorization = l_oDataRep.authorization,
                    description = l_oDataRep.description,
                    twofactorauth = l_oDataRep.twofactorauth,
                    fcsuser = l_oDataRep.fcsuser,
                    idpurl = l_oDataRep.idpurl
                };
            }
        }


        /// <summary>
        /// Posts an NT login to the server URL with every "Auth" replaced by "AuthNT", for example
        /// ".../Auth" becomes ".../AuthNT". When p_blnIsLogged is true, the requested user must
        /// equal the current DOMAIN\USER or the method throws before any request. The raw reply is
        /// returned without checking its error number.
        /// </summary>
        internal Internal.LoginRep DoLoginTrustedForInternalUse(string serverUrl, LoginTrustedReqInt p_oReq, bool p_blnIsLogged = true)
        {
            // Both sides are upper-cased, so "dom\Bob" in the request matches DOM\BOB from the
            // environment.
            if (p_blnIsLogged && (string.Format("{0}\\{1}", Environment.UserDomainName.ToUpper(), Environment.UserName.ToUpper()) != p_oReq.user.ToUpper()))
            {
                throw new Exception("The nt user trying to log on is not logged on workstation");
            }
            string l_strJsonData = this.m_oJsonSerializer.Serialize(p_oReq);
            // Replace changes every occurrence of "Auth" in the URL, host and path included, and
            // is case-sensitive.
            string l_strResponse = this.SendRequest(serverUrl.Replace("Auth", "AuthNT") + "/login", l_strJsonData);
            return this.m_oJsonSerializer.Deserialize<Internal.LoginRep>(l_strResponse);
        }


        /// <summary>
        /// Same password handling as the non-NT branch of DoLogin, but it returns the raw internal
        /// reply and leaves the error check to the caller. Password and pwdcryptype are written
        /// back into p_oReq, so passing the same object again would encrypt an already encrypted
        /// value.
        /// </summary>
        internal Internal.LoginRep DoLoginForInternalUse(string serverUrl, LoginReqInt p_oReq)
        {
            string l_strResponse = this.SendRequest(serverUrl + "/getrsapublickeyforpwdcrypt", "");
            Internal.PublicKeyRep l_oPublicKeyRep = this.m_oJsonSerializer.Deserialize<Internal.PublicKeyRep>(l_strResponse);

            if (l_oPublicKeyRep.error.number != 0)
            {
                throw new Exception(l_oPublicKeyRep.error.description);
            }

            byte[] l_abDataToEncrypt = System.Text.Encoding.UTF8.GetBytes(p_oReq.password);
            if (l_oPublicKeyRep.rsapublickey == null)
            {
                p_oReq.password = Convert.ToBase64String(l_abDataToEncrypt);
                p_oReq.pwdcryptype = "B64";
            }
            else
            {
                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                {
                    rsa.FromXmlString(String.Format("<RSAKeyValue><Modulus>{0}</Modulus><Exponent>{1}</Exponent></RSAKeyValue>",
                                                    Convert.ToBase64String(HexStringToByteArray(l_oPublicKeyRep.rsapublickey.modulus)),
                                                    Convert.ToBase64String(HexStringToByteArray(l_oPublicKeyRep.rsapublickey.exponent))));

                    // cf : https://github.com/openssl/openssl/blob/master/crypto/rsa/rsa_pk1.c#L47-L67
                    // and  https://docs.microsoft.com/fr-fr/dotnet/api/system.security.cryptography.rsaencryptionpadding.pkcs1?view=netcore-2.1

                    var l_abCryptedBytes = rsa.Encrypt(l_abDataToEncrypt, RSAEncryptionPadding.Pkcs1);
                    p_oReq.password = Convert.ToBase64String(Encoding.UTF8.GetBytes(BitConverter.ToString(l_abCryptedBytes).Replace("-", "")));
                }
                p_oReq.pwdcryptype = "RSA";
            }

            string l_strJsonData = this.m_oJsonSerializer.Serialize(p_oReq);
            l_strResponse = this.SendRequest(serverUrl + "/login", l_strJsonData);
            return this.m_oJsonSerializer.Deserialize<Internal.LoginRep>(l_strResponse);
        }

        public Public.WorkgroupListRep WorkGroupList(string serverUrl)
        {
            try
            {
                // Runs without a token, so it can be used before any login to offer the
                // workgroups.
                string l_strResponse = this.SendRequest(serverUrl + "/workgroups", "");
                var l_oResp = this.m_oJsonSerializer.Deserialize<Internal.WorkgroupListRep>(l_strResponse);

                // The error check runs before any copying, so a failed reply never produces a
                // partly filled result.
                if (l_oResp.error.number != 0)
                {
                    throw new Exception(l_oResp.error.description);
                }

                var l_oDataRep = new Public.WorkgroupListRep();
                l_oDataRep.selectedworkgroup = l_oResp.selectedworkgroup;
                if (l_oResp.workgroups != null)
                {
                    // The reply's array is copied element by element into a plain object array for
                    // the Public reply type; a missing array stays null rather than becoming
                    // empty.
                    object[] l_oWorkgroups = new object[l_oResp.workgroups.Length];
                    l_oResp.workgroups.CopyTo(l_oWorkgroups, 0);
                    l_oDataRep.workgroups = l_oWorkgroups;
                }
                else
                {
                    l_oDataRep.workgroups = null;
                }
                return l_oDataRep;
            }
            catch (Exception l_oEx)
            {
                // Rewrapping drops the exception type, so a BelmeMexClientException from
                // SendRequest reaches the caller as a plain Exception with the same text and no
                // HResult.
                throw new Exception(l_oEx.Message);
            }
        }

        /// <summary>
        /// NT variant of WorkGroupList. It sends the request body to the AuthNT workgroups address,
        /// with the same copying, null handling and rewrapping.
        /// </summary>
        public Public.WorkgroupListNtRep WorkGroupListNt(string serverUrl, WorkgroupListNtReq p_oReq)
        {
            try
            {
                string l_strJsonData = this.m_oJsonSerializer.Serialize(p_oReq);
                // Same "Auth" to "AuthNT" rewrite as DoLoginTrustedForInternalUse, applied to
                // every occurrence in the URL.
                string l_strResponse = this.SendRequest(serverUrl.Replace("Auth", "AuthNT") + "/workgroups", l_strJsonData);
                var l_oResp = this.m_oJsonSerializer.Deserialize<Internal.WorkgroupListNtRep>(l_strResponse);

                if (l_oResp.error.number != 0)
                {
                    throw new Exception(l_oResp.error.description);
                }

                var l_oDataRep = new Public.WorkgroupListNtRep();
                l_oDataRep.selectedworkgroup = l_oResp.selectedworkgroup;
                if (l_oResp.workgroups != null)
                {
                    object[] l_oWorkgroups = new object[l_oResp.workgroups.Length];
                    l_oResp.workgroups.CopyTo(l_oWorkgroups, 0);
                    l_oDataRep.workgroups = l_oWorkgroups;
                }
                else
                {
                    l_oDataRep.workgroups = null;
                }
                return l_oDataRep;
            }
            catch (Exception l_oEx)
            {
                throw new Exception(l_oEx.Message);
            }  
        }


        /// <summary>
        /// Needs a token and posts an empty body. The internal reply is returned directly after the
        /// error check, without copying into a Public type.
        /// </summary>
        public Internal.SecretCodeRep InitSecretCode(string serverUrl)
        {
            this.TokenChecking();

            string l_strJsonData = "";
            string l_strResponse = this.SendRequest(serverUrl + "/initsecretcode", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.SecretCodeRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception(l_oDataRep.error.description);
            }

            return l_oDataRep;
        }


        /// <summary>
        /// Ignores any caller-supplied URL and always targets the configured SCAS server. Only the
        /// valid flag is passed back.
        /// </summary>
        public Public.VerifCodeRep VerifCode(VerifCodeReq p_oReq)
        {
            this.TokenChecking();

            string l_strJsonData = this.m_oJsonSerializer.Serialize(p_oReq);
            string l_strResponse = this.SendRequest(this.m_oTools.getSCASServer_URL() + "/verifycode", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.VerifCodeRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception(l_oDataRep.error.description);
            }

            return new Public.VerifCodeRep()
            {
                valid = l_oDataRep.valid
            };
        }


        /// <summary>
        /// Chooses endpoint and payload by level. CURRENTUSER sends only the function list, USER
        /// adds p_oReq.code as the user, and PROFILE adds it as the profile. An unknown level
        /// throws before any request is sent.
        /// </summary>
        public Public.FunctionRightsRep FunctionRights(string serverUrl, FunctionRightsReq p_oReq)
        {
            this.TokenChecking();

            string l_strJsonData = "";
            string l_strResponse = "";

            if (p_oReq.level == FunctionRightsLevel.CURRENTUSER)
            {
                FunctionRightsReqInt l_oDataFuncRightReq = new FunctionRightsReqInt();
                l_oDataFuncRightReq.functions = p_oReq.functions;

                l_strJsonData = this.m_oJsonSerializer.Serialize(l_oDataFuncRightReq);
                l_strResponse = this.SendRequest(serverUrl + "/functionrights", l_strJsonData, this.Token);
            }
            else if (p_oReq.level == FunctionRightsLevel.USER)
            {
                FunctionRightsByUserReqInt l_oDataFuncRightReq = new FunctionRightsByUserReqInt();
                l_oDataFuncRightReq.functions = p_oReq.functions;
                l_oDataFuncRightReq.user = p_oReq.code;

                l_strJsonData = this.m_oJsonSerializer.Serialize(l_oDataFuncRightReq);
                l_strResponse = this.SendRequest(serverUrl + "/functionrightsbyuser", l_strJsonData, this.Token);
            }
            else if (p_oReq.level == FunctionRightsLevel.PROFILE)
            {
                FunctionRightsByProfileReqInt l_oDataFuncRightReq = new FunctionRightsByProfileReqInt();
                l_oDataFuncRightReq.functions = p_oReq.functions;
                l_oDataFuncRightReq.profile = p_oReq.code;

                l_strJsonData = this.m_oJsonSerializer.Serialize(l_oDataFuncRightReq);
                l_strResponse = this.SendRequest(serverUrl + "/functionrightsbyprofile", l_strJsonData, this.Token);
            }
            else
            {
                throw new Exception("FunctionRightsLevel with value (" + p_oReq.level.ToString() + ") is unknown.");
            }

            // All three endpoints reply in the same shape, so one parse and one error check serve
            // every branch.
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.FunctionRightsRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception(l_oDataRep.error.description);
            }

            var l_oData = new Public.FunctionRightsRep();

            if (l_oDataRep.functions != null)
            {
                // The functions list is copied into an object array; a missing list stays null.
                object[] l_oFunctions = new object[l_oDataRep.functions.Count];
                l_oDataRep.functions.ToArray().CopyTo(l_oFunctions, 0);
                
                l_oData.functions = l_oFunctions;
            }
            else
            {
                l_oData.functions = null;
            }

            return l_oData;
        }


        /// <summary>
        /// Like FunctionRights with two levels, CURRENTUSER and USER; any other level throws before
        /// a request is sent.
        /// </summary>
        public Public.ProductRightsRep ProductRights(string serverUrl, ProductRightsReq p_oReq)
        {
            this.TokenChecking();

            string l_strJsonData = "";
            string l_strResponse = "";

            if (p_oReq.level == ProductRightsLevel.CURRENTUSER)
            {
                ProductRightsReqInt l_oDataFuncRightReq = new ProductRightsReqInt();
                // The enum is sent as its integer value in text form, for example a member with
                // value 3 is sent as "3", not as its name.
                l_oDataFuncRightReq.productrightsid = ((int)p_oReq.productrightsid).ToString();

                l_strJsonData = this.m_oJsonSerializer.Serialize(l_oDataFuncRightReq);
                l_strResponse = this.SendRequest(serverUrl + "/productrights", l_strJsonData, this.Token);
            }
            else if (p_oReq.level == ProductRightsLevel.USER)
            {
                ProductRightsByUserReqInt l_oDataFuncRightReq = new ProductRightsByUserReqInt();
                l_oDataFuncRightReq.user = p_oReq.code;
                l_oDataFuncRightReq.productrightsid = ((int)p_oReq.productrightsid).ToString();

                l_strJsonData = this.m_oJsonSerializer.Serialize(l_oDataFuncRightReq);
                l_strResponse = this.SendRequest(serverUrl + "/productrightsbyuser", l_strJsonData, this.Token);
            }
            else
            {
                throw new Exception("ProductRights with value (" + p_oReq.level.ToString() + ") is unknown.");
            }

            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.ProductRightsRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception(l_oDataRep.error.description);
            }

            var l_oData = new Public.ProductRightsRep();

            if (l_oDataRep.functions != null)
            {
                object[] l_oFunctions = new object[l_oDataRep.functions.Count];
                l_oDataRep.functions.ToArray().CopyTo(l_oFunctions, 0);

                l_oData.functions = l_oFunctions;
            }
            else
            {
                l_oData.functions = null;
            }

            return l_oData;
        }


        /// <summary>
        /// Fetches the full parameters reply, clears the ldap, saml and one further sub-object, and
        /// returns the rest re-serialized as a JSON string in infos.
        /// </summary>
        public Public.ParamsInfosForClintRep ParamsInfosForClint(string serverUrl)
        {
            this.TokenChecking();

            string l_strJsonData = "";
            string l_strResponse = this.SendRequest(serverUrl + "/Rights/paramsinfos", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.ParamsInfosRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception(l_oDataRep.error.description);
            }

            var l_oData = new Public.ParamsInfosForClintRep();

            // Nulling these before Serialize keeps their contents out of the returned string; they
            // appear only as null members.
            l_oDataRep.ldap = null;
            l_oDataRep.sageid = null;
            l_oDataRep.saml = null;
            l_oData.infos = this.m_oJsonSerializer.Serialize(l_oDataRep);

            return l_oData;
        }


        /// <summary>
        /// Base64-encodes (does not encrypt) the old and new passwords inside the caller's object
        /// and posts it. The reply is returned without checking its error number. Because p_oReq is
        /// changed in place, reusing it would encode the passwords twice.
        /// </summary>
        public Internal.PasswordRep PasswordUpdatingByRule(string serverUrl, PasswordReq p_oReq)
        {
            this.TokenChecking();

            byte[] l_DataToEncrypt = System.Text.Encoding.UTF8.GetBytes(p_oReq.old_password);
            p_oReq.old_password = Convert.ToBase64String(l_DataToEncrypt);

            l_DataToEncrypt = System.Text.Encoding.UTF8.GetBytes(p_oReq.new_password);
            p_oReq.new_password = Convert.ToBase64String(l_DataToEncrypt);

            string l_strJsonData = this.m_oJsonSerializer.Serialize(p_oReq);
            string l_strResponse = this.SendRequest(serverUrl + "/chgpwdexporbyrule", l_strJsonData, this.Token);
            return this.m_oJsonSerializer.Deserialize<Internal.PasswordRep>(l_strResponse);
        }


        public void PasswordUpdatingByActionForm()
        {
            this.TokenChecking();

            // The form gets the token's workgroup and user plus this builder, so its own requests
            // run with this instance's session.
            BelmeMexClientPasswordForm l_oBelmeMexClientPassForm = new BelmeMexClientPasswordForm(Token.SageWkGrp, Token.SageUsr, this, true);
            l_oBelmeMexClientPassForm.StartPosition = FormStartPosition.CenterParent;
            l_oBelmeMexClientPassForm.TopMost = true;
            // Modal and top-most; the call returns only after the user closes the form.
            l_oBelmeMexClientPassForm.ShowDialog();
        }


        /// <summary>
        /// Always posts to the configured SCPS server. On failure the message carries both the
        /// server's description and its error number.
        /// </summary>
        public Internal.PasswordByActionRep PasswordUpdatingByAction(PasswordReqByAction p_oReq)
        {
            this.TokenChecking();

            string l_strJsonData = this.m_oJsonSerializer.Serialize(p_oReq);
            string l_strResponse = this.SendRequest(this.m_oTools.getSCPSServer_URL() + "/Rights/userchangepassword", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.PasswordByActionRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception("Password module : " + l_oDataRep.error.description + " - N° " + l_oDataRep.error.number.ToString());
            }
            return l_oDataRep;
        }


        /// <summary>
        /// Copies products and licenses into object arrays. Each missing list stays null rather
        /// than becoming empty.
        /// </summary>
        public Public.LicenseListRep LicenseList(string serverUrl)
        {
            this.TokenChecking();

            string l_strJsonData = "";
            string l_strResponse = this.SendRequest(serverUrl + "/Environment/licenselist", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.LicenseListRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception("License module: " + l_oDataRep.error.description + " - N° " + l_oDataRep.error.number.ToString());
            }

            var l_oData = new Public.LicenseListRep();

            // Products and licenses are checked separately, so a reply may return one list and
            // null for the other.
            if (l_oDataRep.products != null)
            {
                object[] l_oProducts = new object[l_oDataRep.products.Count];
                l_oDataRep.products.ToArray().CopyTo(l_oProducts, 0);
                l_oData.products = l_oProducts;
            }
            else
            {
                l_oData.products = null;
            }

            if (l_oDataRep.licenses != null)
            {
                object[] l_oLicenses = new object[l_oDataRep.licenses.Count];
                l_oDataRep.licenses.ToArray().CopyTo(l_oLicenses, 0);
                l_oData.licenses = l_oLicenses;
            }
            else
            {
                l_oData.licenses = null;
            }

            return l_oData;
        }


        /// <summary>
        /// Same handling as LicenseList, against the default license endpoint, with its own error
        /// prefix.
        /// </summary>
        public Public.LicenseListRep DefaultLicenseList(string serverUrl)
        {
            this.TokenChecking();

            string l_strJsonData = "";
            string l_strResponse = this.SendRequest(serverUrl + "/Environment/defaultlicenselist", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.LicenseListRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception("Default License module: " + l_oDataRep.error.description + " - N° " + l_oDataRep.error.number.ToString());
            }

            var l_oData = new Public.LicenseListRep();

            if (l_oDataRep.products != null)
            {
                object[] l_oProducts = new object[l_oDataRep.products.Count];
                l_oDataRep.products.ToArray().CopyTo(l_oProducts, 0);
                l_oData.products = l_oProducts;
            }
            else
            {
                l_oData.products = null;
            }

            if (l_oDataRep.licenses != null)
            {
                object[] l_oLicenses = new object[l_oDataRep.licenses.Count];
                l_oDataRep.licenses.ToArray().CopyTo(l_oLicenses, 0);
                l_oData.licenses = l_oLicenses;
            }
            else
            {
                l_oData.licenses = null;
            }

            return l_oData;
        }


        /// <summary>
        /// Sends the request object as given and returns only the features list, copied into an
        /// object array or left null.
        /// </summary>
        public Public.LicenseDetailsRep LicenseDetails(string serverUrl, LicenseDetailsReq p_oReq)
        {
            this.TokenChecking();

            string l_strJsonData = this.m_oJsonSerializer.Serialize(p_oReq);
            string l_strResponse = this.SendRequest(serverUrl + "/Environment/licensedetails", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.LicenseDetailsRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception("License module : " + l_oDataRep.error.description + " - N° " + l_oDataRep.error.number.ToString());
            }

            var l_oData = new Public.LicenseDetailsRep();

            if (l_oDataRep.features != null)
            {
                object[] l_oFeature = new object[l_oDataRep.features.Count];
                l_oDataRep.features.ToArray().CopyTo(l_oFeature, 0);
                l_oData.features = l_oFeature;
            }
            else
            {
                l_oData.features = null;
            }

            return l_oData;
        }


        /// <summary>
        /// Default-license counterpart of LicenseDetails with the same copying and null handling.
        /// </summary>
        public Public.LicenseDetailsRep DefaultLicenseDetails(string serverUrl, LicenseDetailsReq p_oReq)
        {
            this.TokenChecking();

            string l_strJsonData = this.m_oJsonSerializer.Serialize(p_oReq);
            string l_strResponse = this.SendRequest(serverUrl + "/Environment/defaultlicensedetails", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.LicenseDetailsRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception("Default license module : " + l_oDataRep.error.description + " - N° " + l_oDataRep.error.number.ToString());
            }

            var l_oData = new Public.LicenseDetailsRep();

            if (l_oDataRep.features != null)
            {
                object[] l_oFeature = new object[l_oDataRep.features.Count];
                l_oDataRep.features.ToArray().CopyTo(l_oFeature, 0);
                l_oData.features = l_oFeature;
            }
            else
            {
                l_oData.features = null;
            }

            return l_oData;
        }


        /// <summary>
        /// Looks for the product in the tenant license list first, and in the default list only
        /// when the tenant list has no match; the first match decides. A match counts as valid
        /// unless its enddate is "", "BAD" or "EXPIRED". An expired tenant match returns false with
        /// p_blnFindTenantLic true, and the default list is never fetched.
        /// </summary>
        public bool LicenseProductChecking(LicenseProductID p_strProduct, ref bool p_blnFindTenantLic, ref bool p_blnFindDefaultLic)
        {
            bool l_blnLicenseProductValid = false;
            // The flags are reset first, so values passed in by the caller never survive into the
            // result.
            p_blnFindTenantLic = false;
            p_blnFindDefaultLic = false;

            // Both lists come from the configured SCPS server, not from a caller URL; each fetch
            // also requires a token through LicenseList.
            Public.License[] l_ayLicenses = ((System.Collections.IEnumerable)this.LicenseList(this.m_oTools.getSCPSServer_URL()).licenses).Cast<Public.License>().ToArray();

            foreach (System.Object l_oLicense in l_ayLicenses)
            {
                var l_oLic = (Public.License)l_oLicense;
                // Both sides go through ToString, so the match is on the product's name text.
                if ((l_oLic.product.ToString() == p_strProduct.ToString()))
                {

                    // Only these three marker values mean invalid; any other enddate text,
                    // including one with a past date, counts as valid here.
                    if ((l_oLic.enddate == "") || (l_oLic.enddate == "BAD") || (l_oLic.enddate == "EXPIRED"))
                    {
                        l_blnLicenseProductValid = false;
                    }
                    else
                    {
                        l_blnLicenseProductValid = true;
                    }

                    p_blnFindTenantLic = true;
                    // Stops at the first matching license, so a later entry for the same product
                    // is never considered.
                    break;
                }
            }

            // The default list is consulted only when the tenant list had no entry at all for the
            // product, not when its entry was invalid.
            if (p_blnFindTenantLic == false)
            {
                Public.License[] l_ayDefaultLicenses = ((System.Collections.IEnumerable)this.DefaultLicenseList(this.m_oTools.getSCPSServer_URL()).licenses).Cast<Public.License>().ToArray();

                foreach (System.Object l_oLicense in l_ayDefaultLicenses)
                {
                    var l_oLic = (Public.License)l_oLicense;
                    if ((l_oLic.product.ToString() == p_strProduct.ToString()))
                    {

                        if ((l_oLic.enddate == "") || (l_oLic.enddate == "BAD") || (l_oLic.enddate == "EXPIRED"))
                        {
                            l_blnLicenseProductValid = false;
                        }
                        else
                        {
                            l_blnLicenseProductValid = true;
                        }
                        p_blnFindDefaultLic = true;
                        break;
                    }
                }
            }

            return l_blnLicenseProductValid;
        }


        /// <summary>
        /// Creates a tenant license. Any failure, including a missing token, shows an error message
        /// box and then rethrows with the original text included.
        /// </summary>
        public Public.LicenseCreateRep LicenseCreate(string serverUrl, LicenseCreateReq p_oReq)
        {
            try
            {
                this.TokenChecking();

                string l_strJsonData = this.m_oJsonSerializer.Serialize(p_oReq);
                string l_strResponse = this.SendRequest(serverUrl + "/Environment/licensecreate", l_strJsonData, this.Token);
                var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.LicenseCreateRep>(l_strResponse);

                if (l_oDataRep.error.number != 0)
                {
                    throw new Exception("License creation : " + l_oDataRep.error.description + " - N° " + l_oDataRep.error.number.ToString());
                }

                return new Public.LicenseCreateRep()
                {
                    enddate = l_oDataRep.enddate
                };
            }
            catch (Exception l_oEx)
            {
                // A modal message box is shown before the exception leaves, so callers without a
                // user interface still block until it is dismissed.
                this.m_oTools.ShowMessagebox(null, Tools.MsgBoxType.ERROR, "The creation of the license failed !", "License creation");
                throw new Exception("License creation : " + l_oEx.Message + " - The creation of the license failed");
            }
        }


        /// <summary>
        /// Update counterpart of LicenseCreate; it posts to licenseupdate and returns only the new
        /// end date.
        /// </summary>
        public Public.LicenseCreateRep LicenseUpdate(string serverUrl, LicenseCreateReq p_oReq)
        {
            Internal.LicenseCreateRep l_oDataRep = null;

            try
            {
                this.TokenChecking();

                string l_strJsonData = this.m_oJsonSerializer.Serialize(p_oReq);
                string l_strResponse = this.SendRequest(serverUrl + "/Environment/licenseupdate", l_strJsonData, this.Token);
                l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.LicenseCreateRep>(l_strResponse);

                if (l_oDataRep.error.number != 0)
                {
                    // A server-reported error shows the message box here; the throw is then caught
                    // below and rewrapped with a second prefix.
                    this.m_oTools.ShowMessagebox(null, Tools.MsgBoxType.ERROR, "The license update failed !", "License update");
                    throw new Exception("License update module : " + l_oDataRep.error.description + " - N° " + l_oDataRep.error.number.ToString());
                }

                return new Public.LicenseCreateRep()
                {
                    enddate = l_oDataRep.enddate
                };
            }
            catch (Exception l_oEx)
            {
                this.m_oTools.ShowMessagebox(null, Tools.MsgBoxType.ERROR, "The license update failed !", "License update");
                throw new Exception("License update module : " + l_oEx.Message + " - The license update failed");
            }
        }


        /// <summary>
        /// Creates a default license, with the same message box and rewrap handling as
        /// LicenseCreate.
        /// </summary>
        public Public.LicenseCreateRep DefaultLicenseCreate(string serverUrl, LicenseCreateReq p_oReq)
        {
            try
            {
                this.TokenChecking();

                string l_strJsonData = this.m_oJsonSerializer.Serialize(p_oReq);
                string l_strResponse = this.SendRequest(serverUrl + "/Environment/defaultlicensecreate", l_strJsonData, this.Token);
                var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.LicenseCreateRep>(l_strResponse);

                if (l_oDataRep.error.number != 0)
                {
                    throw new Exception("Default license creation : " + l_oDataRep.error.description + " - N° " + l_oDataRep.error.number.ToString());
                }

                return new Public.LicenseCreateRep()
                {
                    enddate = l_oDataRep.enddate
                };
            }
            catch (Exception l_oEx)
            {
                this.m_oTools.ShowMessagebox(null, Tools.MsgBoxType.ERROR, "The creation of the default license failed !", "Default license creation");
                throw new Exception("Default license creation : " + l_oEx.Message + " - The creation of the default license failed");
            }
        }


        /// <summary>
        /// Default-license update, with the same message box and rewrap handling as LicenseUpdate.
        /// </summary>
        public Public.LicenseCreateRep DefaultLicenseUpdate(string serverUrl, LicenseCreateReq p_oReq)
        {
            Internal.LicenseCreateRep l_oDataRep = null;

            try
            {
                this.TokenChecking();

                string l_strJsonData = this.m_oJsonSerializer.Serialize(p_oReq);
                string l_strResponse = this.SendRequest(serverUrl + "/Environment/defaultlicenseupdate", l_strJsonData, this.Token);
                l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.LicenseCreateRep>(l_strResponse);

                if (l_oDataRep.error.number != 0)
                {
                    this.m_oTools.ShowMessagebox(null, Tools.MsgBoxType.ERROR, "The default license update failed !", "Default license update");
                    throw new Exception("Default license update module : " + l_oDataRep.error.description + " - N° " + l_oDataRep.error.number.ToString());
                }

                return new Public.LicenseCreateRep()
                {
                    enddate = l_oDataRep.enddate
                };
            }
            catch (Exception l_oEx)
            {
                this.m_oTools.ShowMessagebox(null, Tools.MsgBoxType.ERROR, "The default license update failed !", "Default license update");
                throw new Exception("Default license update module : " + l_oEx.Message + " - The default license update failed");
            }
        }

        /// <summary>
        /// Opens the license creation form modally with this builder. A Cancel result is turned
        /// into an "Invalid license." exception; any other dialog result returns normally.
        /// </summary>
        public void LicenseCreateForm()
        {
            this.TokenChecking();

            BelmeMexClientLicenseCreateForm l_oFcsClientLicCreateForm = new BelmeMexClientLicenseCreateForm(this, "");
            l_oFcsClientLicCreateForm.StartPosition = FormStartPosition.CenterParent;
            l_oFcsClientLicCreateForm.TopMost = true;
            DialogResult l_idrCreation = l_oFcsClientLicCreateForm.ShowDialog();

            if (l_idrCreation == DialogResult.Cancel)
            {
                throw new Exception("Invalid license.");
            }
        }

        /// <summary>
        /// Creates a default license only when LicenseProductChecking finds no valid license and no
        /// default entry. An expired tenant license with no default entry triggers creation, while
        /// an existing default entry, valid or not, prevents it. The request maps customername to
        /// customer and shortserialnumber to key.
        /// </summary>
        public void LicenseMigrate(string serverUrl, LisenceMigrateReq p_oReq)
        {
            this.TokenChecking();

            bool l_blnFindTenantLic = false;
            bool l_blnFindDefaultLic = false;

            bool l_blnLicenseProductValid = this.LicenseProductChecking(p_oReq.product, ref l_blnFindTenantLic, ref l_blnFindDefaultLic);
            if ((l_blnLicenseProductValid == false) && (l_blnFindDefaultLic == false))
            {
                LicenseCreateReq l_oReq = new LicenseCreateReq();
                l_oReq.product = p_oReq.product.ToString();
                l_oReq.customer = p_oReq.customername;
                l_oReq.key = p_oReq.shortserialnumber;

                string l_strJsonData = this.m_oJsonSerializer.Serialize(l_oReq);
                // Posts directly instead of calling DefaultLicenseCreate, so no message box
                // appears on failure, only an exception.
                string l_strResponse = this.SendRequest(serverUrl + "/Environment/defaultlicensecreate", l_strJsonData, this.Token);
                var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.LicenseCreateRep>(l_strResponse);

                if (l_oDataRep.error.number != 0)
                {
                    throw new Exception("License creation from license migration : " + l_oDataRep.error.description + " - N° " + l_oDataRep.error.number.ToString());
                }
            }
        }


        /// <summary>
        /// Returns the transcoding table list, copied into an object array or left null.
        /// </summary>
        public Public.TranscoTableListRep TranscoTableList(string serverUrl)
        {
            this.TokenChecking();

            string l_strJsonData = "";
            string l_strResponse = this.SendRequest(serverUrl + "/Transco/tablelist", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.TranscoTableListRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception(l_oDataRep.error.description);
            }

            var l_oData = new Public.TranscoTableListRep();
            if (l_oDataRep.tables != null)
            {
                object[] l_oTables = new object[l_oDataRep.tables.Count];
                l_oDataRep.tables.ToArray().CopyTo(l_oTables, 0);
                l_oData.tables = l_oTables;
            }
            else
            {
                l_oData.tables = null;
            }

            return l_oData;
        }


        /// <summary>
        /// Returns the profiles as an object array. The internal reply already holds Public.Profile
        /// items, so they are passed through unchanged.
        /// </summary>
        public Public.ProfileListRep ProfileList(string serverUrl)
        {
            this.TokenChecking();

            string l_strJsonData = "";
            string l_strResponse = this.SendRequest(serverUrl + "/Rights/profilelist", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.ProfileListRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception(l_oDataRep.error.description);
            }

            var l_oData = new Public.ProfileListRep();
            if (l_oDataRep.profiles != null)
            {
                if (l_oDataRep.profiles != null)
                {
                    object[] l_oProfiles = new object[l_oDataRep.profiles.Length];
                    l_oDataRep.profiles.ToArray<Public.Profile>().CopyTo(l_oProfiles, 0);
                    l_oData.profiles = l_oProfiles;
                }
                else
                {
                    l_oData.profiles = null;
                }
            }
            else
            {
                l_oData.profiles = null;
            }

            return l_oData;
        }

        /// <summary>
        /// Renews the token. It finds or generates the connection certificate, signs the current
        /// auth value with SHA-256 and RSA PKCS#1 v1.5, and posts the signature with the
        /// certificate serial. It then decrypts the returned token with the same private key and
        /// stores it as the new auth value; user and workgroup are unchanged.
        /// </summary>
        public void RefreshToken(string serverUrl)
        {
            this.TokenChecking();

            RefreshTokenReq l_oDataReq = new RefreshTokenReq();

            // In auto mode the factory is called on every renewal and may fill or replace the
            // static certificate through the ref argument.
            if (m_oTools.getAutoGenerateCertificate())
            {
                FcsEncryptionCertificateFactory l_oFcsEncryptionCertificateFactory = new FcsEncryptionCertificateFactory();
                if (l_oFcsEncryptionCertificateFactory.Create(ref m_CertCryptConn) == false)
                {
                    throw new Exception("The certificate automatic generation failed.");
                }

                if (m_CertCryptConn == null)
                {
                    throw new Exception("Certificate not genereted.");
                }
            }
            else
            {
                // In manual mode the serial is read on each call, but stores are searched only
                // while no certificate is cached, so once one is cached a different configured
                // serial is not looked up in this process.
                this.m_strSerialNumber = this.m_oTools.getSerialNumber();
                if (string.IsNullOrEmpty(this.m_strSerialNumber))
                {
                    throw new Exception("The SerialNumber entry in Belmemex.client.dll.config file is empty or absent");
                }

                if (! string.IsNullOrWhiteSpace(this.m_strSerialNumber))
                {
                    if (m_CertCryptConn == null)
                    {
                        // CurrentUser is searched first and LocalMachine second, so a user
                        // certificate wins when both stores hold the same serial.
                        m_CertCryptConn = m_GetCert(this.m_strSerialNumber, "CurrentUser");

                        if (m_CertCryptConn == null)
                        {
                            m_CertCryptConn = m_GetCert(this.m_strSerialNumber, "LocalMachine");
                        }
                    }
                }

                if (m_CertCryptConn == null)
                {
                    throw new Exception("Certificate not found.");
                }
            }

            // Final check shared by both branches before the private key is used.
            if (m_CertCryptConn == null)
            {
                throw new Exception("Certificate not found.");
            }

            // The certificate must carry an accessible RSA private key exposed as
            // RSACryptoServiceProvider, otherwise this cast or the later sign and decrypt calls
            // fail.
            System.Security.Cryptography.RSACryptoServiceProvider l_oRSA = (System.Security.Cryptography.RSACryptoServiceProvider)m_CertCryptConn.PrivateKey;
            // ASCII encoding turns any non-ASCII character into '?' before hashing, so the server
            // must hash the same ASCII form to verify.
            byte[] l_abDataToSign = new System.Text.ASCIIEncoding().GetBytes(this.Token.SageAuth);

            byte[] hash;
            using (var l_oSHA = new System.Security.Cryptography.SHA256Managed())
            {
                hash = l_oSHA.ComputeHash(l_abDataToSign);
            }
            // Signs the SHA-256 digest with PKCS#1 v1.5 padding. The server needs the certificate
            // serial and the "SHA256" label sent alongside to check it.
            byte[] l_sg = l_oRSA.SignHash(hash, System.Security.Cryptography.HashAlgorithmName.SHA256, System.Security.Cryptography.RSASignaturePadding.Pkcs1);

            l_oDataReq.serialnumber = m_CertCryptConn.SerialNumber;
            l_oDataReq.hashalgo = "SHA256";
            l_oDataReq.signedtoken = Convert.ToBase64String(l_sg);

            string l_strJsonData = this.m_oJsonSerializer.Serialize(l_oDataReq);

            string l_strResponse = this.SendRequest(serverUrl + "/refreshtoken", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.RefreshTokenRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception(l_oDataRep.error.description);
            }
 
            // The server encrypts the new token for this certificate, so only the matching private
            // key can recover it: Base64 decode, RSA decrypt, then UTF-8 text.
            byte[] l_abDataCryptedToken = Convert.FromBase64String(l_oDataRep.cryptednewtoken);
            byte[] l_abDataDecipheredToken = l_oRSA.Decrypt(l_abDataCryptedToken, System.Security.Cryptography.RSAEncryptionPadding.Pkcs1);

            // Only the auth value of the existing Token object changes; anything else holding this
            // Token sees the new value too.
            this.Token.SageAuth = System.Text.Encoding.UTF8.GetString(l_abDataDecipheredToken);
        }





        /// <summary>
        /// Issues a token for another user name. It repeats the certificate steps of RefreshToken
        /// but signs the user name; the decrypted result becomes a new Token for that user in the
        /// current workgroup, replaces this.Token, and is also returned. Any failure is rewrapped
        /// with the "Generate Token module" prefix.
        /// </summary>
        public Public.GenerateTokenRep GenerateToken(string serverUrl, GenerateTokenReq p_oReq)
        {
            try
            {
                this.TokenChecking();

                GenerateTokenReqInt l_oDataReq = new GenerateTokenReqInt();

                if (m_oTools.getAutoGenerateCertificate())
                {
                    FcsEncryptionCertificateFactory l_oFcsEncryptionCertificateFactory = new FcsEncryptionCertificateFactory();
                    if (l_oFcsEncryptionCertificateFactory.Create(ref m_CertCryptConn) == false)
                    {
                        throw new Exception("The certificate automatic generation failed.");
                    }

                    if (m_CertCryptConn == null)
                    {
                        throw new Exception("Certificate not genereted.");
                    }
                }
                else
                {
                    this.m_strSerialNumber = this.m_oTools.getSerialNumber();
                    if (string.IsNullOrEmpty(this.m_strSerialNumber))
                    {
                        throw new Exception("The SerialNumber entry in Belmemex.client.dll.config file is empty or absent");
                    }

                    if (!string.IsNullOrWhiteSpace(this.m_strSerialNumber))
                    {
                        if (m_CertCryptConn == null)
                        {
                            m_CertCryptConn = m_GetCert(this.m_strSerialNumber, "CurrentUser");

                            if (m_CertCryptConn == null)
                            {
                                m_CertCryptConn = m_GetCert(this.m_strSerialNumber, "LocalMachine");
                            }
                        }
                    }

                    if (m_CertCryptConn == null)
                    {
                        throw new Exception("Certificate not found.");
                    }
                }

                if (m_CertCryptConn == null)
                {
                    throw new Exception("Certificate not found.");
                }

                System.Security.Cryptography.RSACryptoServiceProvider l_oRSA = (System.Security.Cryptography.RSACryptoServiceProvider)m_CertCryptConn.PrivateKey;
                // The name is taken through ToString, the same text sent in clear below, so the
                // server can verify the signature against it.
                byte[] l_abDataToSign = new System.Text.ASCIIEncoding().GetBytes(p_oReq.username.ToString());

                byte[] hash;
                using (var l_oSHA = new System.Security.Cryptography.SHA256Managed())
                {
                    hash = l_oSHA.ComputeHash(l_abDataToSign);
                }
                byte[] l_sg = l_oRSA.SignHash(hash, System.Security.Cryptography.HashAlgorithmName.SHA256, System.Security.Cryptography.RSASignaturePadding.Pkcs1);

                l_oDataReq.serialnumber = m_CertCryptConn.SerialNumber;
                l_oDataReq.hashalgo = "SHA256";
                l_oDataReq.signedusername = Convert.ToBase64String(l_sg);
                l_oDataReq.username = p_oReq.username.ToString();

                string l_strJsonData = this.m_oJsonSerializer.Serialize(l_oDataReq);

                // Posted with the current session's token, so a valid session is needed to mint a
                // token for another user.
                string l_strResponse = this.SendRequest(serverUrl + "/generatetoken", l_strJsonData, this.Token); ;
                var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.GenerateTokenRep>(l_strResponse);

                if (l_oDataRep.error.number != 0)
                {
                    throw new Exception("Generate Token module : " + l_oDataRep.error.description + " - N° " + l_oDataRep.error.number.ToString());
                }

                var l_oDataRepPub = new Public.GenerateTokenRep();

                byte[] l_abDataCryptedToken = Convert.FromBase64String(l_oDataRep.cryptednewtoken);
                byte[] l_abDataDecipheredToken = l_oRSA.Decrypt(l_abDataCryptedToken, System.Security.Cryptography.RSAEncryptionPadding.Pkcs1);

                var l_oNewToken = new Token();
                l_oNewToken.SageAuth = System.Text.Encoding.UTF8.GetString(l_abDataDecipheredToken);
                l_oNewToken.SageUsr = p_oReq.username.ToString();
                // The workgroup is copied from the current session, so the new token stays in the
                // same workgroup.
                l_oNewToken.SageWkGrp = this.Token.SageWkGrp;
                // From here on, every call on this instance runs as the new user; the previous
                // Token is no longer referenced here.
                this.Token = l_oNewToken;

                l_oDataRepPub.usertoken = l_oNewToken;

                return l_oDataRepPub;
            }
            catch (Exception l_oEx)
            {
                throw new Exception("Generate Token module : " + l_oEx.Message + " - Generate Token failed");
            }
        }


        /// <summary>
        /// Maps four type strings (PDSPUB, PDSPRIV, BCPPUB, BCPPRIV) to configured URLs. It makes
        /// no server call and needs no token. Unknown types and empty configured URLs throw,
        /// prefixed "Get SrvcUrl module".
        /// </summary>
        public Public.GetSrvcUrlRep GetSrvcUrl(GetSrvcUrlReq p_oReq)
        {
            try
            {
                Public.GetSrvcUrlRep l_oGetSrvcUrlRep = new Public.GetSrvcUrlRep();

                // Matching is exact and case-sensitive, so "pdspub" counts as unknown.
                if (p_oReq.type == "PDSPUB")
                {
                    l_oGetSrvcUrlRep.url = this.m_oTools.getPdsUrlPub();
                }
                else if (p_oReq.type == "PDSPRIV")
                {
                    l_oGetSrvcUrlRep.url = this.m_oTools.getPdsUrlPriv();
                }
                else if (p_oReq.type == "BCPPUB")
                {
                    l_oGetSrvcUrlRep.url = this.m_oTools.getBcpUrlPub();
                }
                else if (p_oReq.type == "BCPPRIV")
                {
                    l_oGetSrvcUrlRep.url = this.m_oTools.getBcpUrlPriv();
                }
                else
                {
                    throw new Exception("Type [" + p_oReq.type + "] unknown.");
                }

                if (string.IsNullOrEmpty(l_oGetSrvcUrlRep.url))
                {
                    throw new Exception("Url was empty.");
                }

                return l_oGetSrvcUrlRep;
            }
            catch (Exception l_oEx)
            {
                throw new Exception("Get SrvcUrl module : " + l_oEx.Message);
            }
        }


        /// <summary>
        /// Posts to the session check and discards the reply body, so only an HTTP failure raised
        /// by SendRequest shows an invalid session.
        /// </summary>
        public void CheckSession(string serverUrl)
        {
            this.TokenChecking();

            string l_strJsonData = "";
            _ = this.SendRequest(serverUrl + "/verifywebsession", l_strJsonData, this.Token);
        }

        /// <summary>
        /// Checks a user. When ctrlpwd is true, the password is RSA-encrypted or Base64-encoded as
        /// in DoLogin before posting; otherwise it is sent as given and pwdcryptype stays unset.
        /// </summary>
        public void CheckUser(string serverUrl, CheckUserReq p_oDataReq)
        {
            string l_strJsonData = "";
            string l_strResponse = "";

            this.TokenChecking();

            CheckUserReqInt l_oDataCheckUserReq = new CheckUserReqInt();
            l_oDataCheckUserReq.user = p_oDataReq.user;
            l_oDataCheckUserReq.password = p_oDataReq.password;
            l_oDataCheckUserReq.ctrlpwd = p_oDataReq.ctrlpwd;

            if (p_oDataReq.ctrlpwd)
            {
                // The key is fetched without token headers, as in DoLogin; the later checkuser
                // post does carry the token.
                l_strResponse = this.SendRequest(serverUrl + "/getrsapublickeyforpwdcrypt", "");
                Internal.PublicKeyRep l_oPublicKeyRep = this.m_oJsonSerializer.Deserialize<Internal.PublicKeyRep>(l_strResponse);

                if (l_oPublicKeyRep.error.number != 0)
                {
                    throw new Exception(l_oPublicKeyRep.error.description);
                }

                byte[] l_abDataToEncrypt = System.Text.Encoding.UTF8.GetBytes(l_oDataCheckUserReq.password);
                if (l_oPublicKeyRep.rsapublickey == null)
                {
                    l_oDataCheckUserReq.password = Convert.ToBase64String(l_abDataToEncrypt);
                    l_oDataCheckUserReq.pwdcryptype = "B64";
                }
                else
                {
                    using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                    {
                        rsa.FromXmlString(String.Format("<RSAKeyValue><Modulus>{0}</Modulus><Exponent>{1}</Exponent></RSAKeyValue>",
                                                        Convert.ToBase64String(HexStringToByteArray(l_oPublicKeyRep.rsapublickey.modulus)),
                                                        Convert.ToBase64String(HexStringToByteArray(l_oPublicKeyRep.rsapublickey.exponent))));

                        // cf : https://github.com/openssl/openssl/blob/master/crypto/rsa/rsa_pk1.c#L47-L67
                        // and  https://docs.microsoft.com/fr-fr/dotnet/api/system.security.cryptography.rsaencryptionpadding.pkcs1?view=netcore-2.1
                        var l_abCryptedBytes = rsa.Encrypt(l_abDataToEncrypt, RSAEncryptionPadding.Pkcs1);
                        l_oDataCheckUserReq.password = Convert.ToBase64String(Encoding.UTF8.GetBytes(BitConverter.ToString(l_abCryptedBytes).Replace("-", "")));
                    }
                    l_oDataCheckUserReq.pwdcryptype = "RSA";
                }
            }

            l_strJsonData = this.m_oJsonSerializer.Serialize(l_oDataCheckUserReq);
            l_strResponse = this.SendRequest(serverUrl + "/checkuser", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.CheckUserRep>(l_strResponse);

            // Only the error number is checked; nothing else from the reply is returned.
            if (l_oDataRep.error.number != 0)
            {
                throw new Exception(l_oDataRep.error.description);
            }
        }

        /// <summary>
        /// The reply is discarded and Token stays set afterwards, so TokenChecking still passes on
        /// this instance after disconnecting.
        /// </summary>
        public void Disconnect(string serverUrl)
        {
            this.TokenChecking();

            string l_strJsonData = "";
            _ = this.SendRequest(serverUrl + "/disconnect", l_strJsonData, this.Token);
        }

        /// <summary>
        /// Service login with an API key. It stores the key first, so the key goes with this
        /// request and every later one, signs the service name with the connection certificate, and
        /// sets a new Token whose user is "SRVC_" plus the service name. The key stays set even
        /// when the login fails.
        /// </summary>
        public void DoLoginServiceExt(string serverUrl, DoLoginServiceExtReq p_oReq)
        {
            DoLoginServiceReqInt l_oDataReq = new DoLoginServiceReqInt();
            // Assigned before any check, so even a failed certificate lookup leaves the key in
            // place for later requests.
            m_strApiKey = p_oReq.apikey;

            if (m_oTools.getAutoGenerateCertificate())
            {
                FcsEncryptionCertificateFactory l_oFcsEncryptionCertificateFactory = new FcsEncryptionCertificateFactory();
                if (l_oFcsEncryptionCertificateFactory.Create(ref m_CertCryptConn) == false)
                {
                    throw new Exception("The certificate automatic generation failed.");
                }

                if (m_CertCryptConn == null)
                {
                    throw new Exception("Certificate not genereted.");
                }
            }
            else
            {
                this.m_strSerialNumber = this.m_oTools.getSerialNumber();
                if (string.IsNullOrEmpty(this.m_strSerialNumber))
                {
                    throw new Exception("The SerialNumber entry in Belmemex.client.dll.config file is empty or absent");
                }

                if (!string.IsNullOrWhiteSpace(this.m_strSerialNumber))
                {
                    if (m_CertCryptConn == null)
                    {
                        m_CertCryptConn = m_GetCert(this.m_strSerialNumber, "CurrentUser");

                        if (m_CertCryptConn == null)
                        {
                            m_CertCryptConn = m_GetCert(this.m_strSerialNumber, "LocalMachine");
                        }
                    }
                }

                if (m_CertCryptConn == null)
                {
                    throw new Exception("Certificate not found.");
                }
            }

            if (m_CertCryptConn == null)
            {
                throw new Exception("Certificate not found.");
            }

            System.Security.Cryptography.RSACryptoServiceProvider l_oRSA = (System.Security.Cryptography.RSACryptoServiceProvider)m_CertCryptConn.PrivateKey;
            System.Text.ASCIIEncoding l_oByteEncoding = new System.Text.ASCIIEncoding();
            // The signed text is the service name's ToString, which is also sent in clear so the
            // server can verify against it.
            byte[] l_abDataToSign = l_oByteEncoding.GetBytes(p_oReq.servicename.ToString());

            byte[] hash;
            using (var l_oSHA = new System.Security.Cryptography.SHA256Managed())
            {
                hash = l_oSHA.ComputeHash(l_abDataToSign);
            }
            byte[] l_sg = l_oRSA.SignHash(hash, System.Security.Cryptography.HashAlgorithmName.SHA256, System.Security.Cryptography.RSASignaturePadding.Pkcs1);

            l_oDataReq.serialnumber = m_CertCryptConn.SerialNumber;
            l_oDataReq.hashalgo = "SHA256";
            l_oDataReq.signedservicename = Convert.ToBase64String(l_sg);
            l_oDataReq.servicename = p_oReq.servicename.ToString();
            l_oDataReq.workgroup = p_oReq.workgroup;

            string l_strJsonData = this.m_oJsonSerializer.Serialize(l_oDataReq);

            // this.Token may still be null here; SendRequest then sends no token headers, only the
            // API key.
            string l_strResponse = this.SendRequest(serverUrl + "/loginsrvcext", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.DoLoginServiceRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception(l_oDataRep.error.description);
            }

            byte[] l_abDataCryptedToken = Convert.FromBase64String(l_oDataRep.cryptednewtoken);
            byte[] l_abDataDecipheredToken = l_oRSA.Decrypt(l_abDataCryptedToken, System.Security.Cryptography.RSAEncryptionPadding.Pkcs1);

            Token l_oNewToken = new Token();
            l_oNewToken.SageAuth = System.Text.Encoding.UTF8.GetString(l_abDataDecipheredToken);
            // This is the same SRVC_ form as the names UserList hides from its result.
            l_oNewToken.SageUsr = "SRVC_" + p_oReq.servicename.ToString();
            l_oNewToken.SageWkGrp = p_oReq.workgroup;
            this.Token = l_oNewToken;
        }


        /// <summary>
        /// Same flow as DoLoginServiceExt without an API key, posting to /loginsrvc. It needs no
        /// existing token.
        /// </summary>
        public void DoLoginService(string serverUrl, DoLoginServiceReq p_oReq)
        {
            DoLoginServiceReqInt l_oDataReq = new DoLoginServiceReqInt();

            if (m_oTools.getAutoGenerateCertificate())
            {
                FcsEncryptionCertificateFactory l_oFcsEncryptionCertificateFactory = new FcsEncryptionCertificateFactory();
                if (l_oFcsEncryptionCertificateFactory.Create(ref m_CertCryptConn) == false)
                {
                    throw new Exception("The certificate automatic generation failed.");
                }

                if (m_CertCryptConn == null)
                {
                    throw new Exception("Certificate not genereted.");
                }
            }
            else
            {
                this.m_strSerialNumber = this.m_oTools.getSerialNumber();
                if (string.IsNullOrEmpty(this.m_strSerialNumber))
                {
                    throw new Exception("The SerialNumber entry in Belmemex.client.dll.config file is empty or absent");
                }

                if (! string.IsNullOrWhiteSpace(this.m_strSerialNumber))
                {
                    if (m_CertCryptConn == null)
                    {
                        m_CertCryptConn = m_GetCert(this.m_strSerialNumber, "CurrentUser");

                        if (m_CertCryptConn == null)
                        {
                            m_CertCryptConn = m_GetCert(this.m_strSerialNumber, "LocalMachine");
                        }
                    }
                }

                if (m_CertCryptConn == null)
                {
                    throw new Exception("Certificate not found.");
                }
            }

            if (m_CertCryptConn == null)
            {
                throw new Exception("Certificate not found.");
            }

            System.Security.Cryptography.RSACryptoServiceProvider l_oRSA = (System.Security.Cryptography.RSACryptoServiceProvider)m_CertCryptConn.PrivateKey;
            System.Text.ASCIIEncoding l_oByteEncoding = new System.Text.ASCIIEncoding();
            byte[] l_abDataToSign = l_oByteEncoding.GetBytes(p_oReq.servicename.ToString());

            byte[] hash;
            using (var l_oSHA = new System.Security.Cryptography.SHA256Managed())
            {
                hash = l_oSHA.ComputeHash(l_abDataToSign);
            }
            byte[] l_sg = l_oRSA.SignHash(hash, System.Security.Cryptography.HashAlgorithmName.SHA256, System.Security.Cryptography.RSASignaturePadding.Pkcs1);

            l_oDataReq.serialnumber = m_CertCryptConn.SerialNumber;
            l_oDataReq.hashalgo = "SHA256";
            l_oDataReq.signedservicename = Convert.ToBase64String(l_sg);
            l_oDataReq.servicename = p_oReq.servicename.ToString();
            l_oDataReq.workgroup = p_oReq.workgroup;

            string l_strJsonData = this.m_oJsonSerializer.Serialize(l_oDataReq);

            string l_strResponse = this.SendRequest(serverUrl + "/loginsrvc", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.DoLoginServiceRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception(l_oDataRep.error.description);
            }

            byte[] l_abDataCryptedToken = Convert.FromBase64String(l_oDataRep.cryptednewtoken);
            byte[] l_abDataDecipheredToken = l_oRSA.Decrypt(l_abDataCryptedToken, System.Security.Cryptography.RSAEncryptionPadding.Pkcs1);

            Token l_oNewToken = new Token();
            l_oNewToken.SageAuth = System.Text.Encoding.UTF8.GetString(l_abDataDecipheredToken);
            l_oNewToken.SageUsr = "SRVC_" + p_oReq.servicename.ToString();
            l_oNewToken.SageWkGrp = p_oReq.workgroup;
            this.Token = l_oNewToken;
        }


        /// <summary>
        /// Copies the internal user field by field into a Public.User, turns profiles and sites
        /// into object arrays, and passes rules through as the internal object.
        /// </summary>
        public Public.UserInfosRep UserInfos(string serverUrl, DataUserInfosReq p_oReq)
        {
            this.TokenChecking();

            string l_strJsonData = this.m_oJsonSerializer.Serialize(p_oReq);
            var l_strResponse = this.SendRequest(serverUrl + "/Rights/userinfos", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.UserInfosRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception(l_oDataRep.error.description);
            }

            var l_oDataRepPub = new Public.UserInfosRep();

            if (l_oDataRep.user != null)
            {
                Public.User l_oUser = new Public.User();

                // Profiles and sites are handled separately, so either may be null while the other
                // is filled.
                if (l_oDataRep.user.profiles != null)
                {
                    object[] profiles = new object[l_oDataRep.user.profiles.Length];
                    l_oDataRep.user.profiles.ToArray<Public.Profile>().CopyTo(profiles, 0);
                    l_oUser.profiles = profiles;
                }
                else
                {
                    l_oUser.profiles = null;
                }

                if (l_oDataRep.user.sites != null)
                {
                    object[] sites = new object[l_oDataRep.user.sites.Length];
                    l_oDataRep.user.sites.ToArray<Public.Site>().CopyTo(sites, 0);
                    l_oUser.sites = sites;
                }
                else
                {
                    l_oUser.sites = null;
                }

                l_oUser.name = l_oDataRep.user.name;
                l_oUser.description = l_oDataRep.user.description;
                l_oUser.securitylevel = l_oDataRep.user.securitylevel;
                l_oUser.lang = l_oDataRep.user.lang;
                l_oUser.email = l_oDataRep.user.email;
                l_oUser.authenticationtype = l_oDataRep.user.authenticationtype;
                l_oUser.authenticatex509 = l_oDataRep.user.authenticatex509;
                l_oUser.validtilldate = l_oDataRep.user.validtilldate;
                l_oUser.active = l_oDataRep.user.active;
                l_oUser.lastactionuser = l_oDataRep.user.lastactionuser;
                l_oUser.isvirtual = l_oDataRep.user.isvirtual;
                l_oUser.issecurityleveldefined = l_oDataRep.user.issecurityleveldefined;
                l_oUser.islanguagedefined = l_oDataRep.user.islanguagedefined;
                l_oUser.twofactorauthlevel = l_oDataRep.user.twofactorauthlevel;
                l_oUser.tfasecretcodevalid = l_oDataRep.user.tfasecretcodevalid;
                l_oUser.lockedtilldate = l_oDataRep.user.lockedtilldate;
                l_oUser.lockedtilltime = l_oDataRep.user.lockedtilltime;

                // The user is stored through an object-typed member of the Public reply; callers
                // must cast it back to Public.User.
                object tmpuser = new object();
                tmpuser = l_oUser;
                l_oDataRepPub.user = tmpuser;
            }
            else
            {
                l_oDataRepPub.user = null;
            }

            // Rules are not converted to a Public type; the internal rules object is handed out as
            // it is.
            if (l_oDataRep.rules != null)
            {
                var l_oRules = new Public.UserInfosRules();

                var l_oSRules = l_oDataRep.rules;

                object tmpRules = new object();
                tmpRules = l_oSRules;
                l_oDataRepPub.rules = tmpRules;
            }
            else
            {
                l_oDataRepPub.rules = null;
            }

            return l_oDataRepPub;
        }

        /// <summary>
        /// Copies profiles, sites and users. Users named in m_SrvcUser are dropped, so the returned
        /// users array can be shorter than the server's, and is empty rather than null when every
        /// user is a service account.
        /// </summary>
        public Public.UserListRep UserList(string serverUrl, UserListReq p_oReq)
        {
            this.TokenChecking();

            string l_strJsonData = this.m_oJsonSerializer.Serialize(p_oReq);
            string l_strResponse = this.SendRequest(serverUrl + "/Rights/userlist", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.UserListRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception(l_oDataRep.error.description);
            }

            var l_oDataRepPub = new Public.UserListRep();

            if (l_oDataRep.profiles != null)
            {
                object[] profiles = new object[l_oDataRep.profiles.Length];
                l_oDataRep.profiles.ToArray<Public.Profile>().CopyTo(profiles, 0);
                l_oDataRepPub.profiles = profiles;
            }
            else
            {
                l_oDataRepPub.profiles = null;
            }

            if (l_oDataRep.sites != null)
            {
                object[] sites = new object[l_oDataRep.sites.Length];
                l_oDataRep.sites.ToArray<Public.Site>().CopyTo(sites, 0);
                l_oDataRepPub.sites = sites;
            }
            else
            {
                l_oDataRepPub.sites = null;
            }

            if (l_oDataRep.users != null)
            {
                List<Public.User> l_oUserList = new List<Public.User>();

                for (int l_iIter = 0; l_iIter < l_oDataRep.users.Length; l_iIter++)
                {
                    Public.User l_oTmpUser = new Public.User();
                    // Exact, case-sensitive match against the twelve service names; a service user
                    // with different casing stays in the list.
                    if (m_SrvcUser.Contains(l_oDataRep.users[l_iIter].name) == false)
                    {
                        if (l_oDataRep.users[l_iIter].profiles != null)
                        {
                            object[] profiles = new object[l_oDataRep.users[l_iIter].profiles.Length];
                            l_oDataRep.users[l_iIter].profiles.ToArray<Public.Profile>().CopyTo(profiles, 0);
                            l_oTmpUser.profiles = profiles;
                        }
                        else
                        {
                            l_oTmpUser.profiles = null;
                        }

                        if (l_oDataRep.users[l_iIter].sites != null)
                        {
                            object[] sites = new object[l_oDataRep.users[l_iIter].sites.Length];
                            l_oDataRep.users[l_iIter].sites.ToArray<Public.Site>().CopyTo(sites, 0);
                            l_oTmpUser.sites = sites;
                        }
                        else
                        {
                            l_oTmpUser.sites = null;
                        }

                        l_oTmpUser.name = l_oDataRep.users[l_iIter].name;
                        l_oTmpUser.description = l_oDataRep.users[l_iIter].description;
                        l_oTmpUser.securitylevel = l_oDataRep.users[l_iIter].securitylevel;
                        l_oTmpUser.lang = l_oDataRep.users[l_iIter].lang;
                        l_oTmpUser.email = l_oDataRep.users[l_iIter].email;
                        l_oTmpUser.authenticationtype = l_oDataRep.users[l_iIter].authenticationtype;
                        l_oTmpUser.authenticatex509 = l_oDataRep.users[l_iIter].authenticatex509;
                        l_oTmpUser.validtilldate = l_oDataRep.users[l_iIter].validtilldate;
                        l_oTmpUser.active = l_oDataRep.users[l_iIter].active;
                        l_oTmpUser.lastactionuser = l_oDataRep.users[l_iIter].lastactionuser;
                        l_oTmpUser.isvirtual = l_oDataRep.users[l_iIter].isvirtual;
                        l_oTmpUser.issecurityleveldefined = l_oDataRep.users[l_iIter].issecurityleveldefined;
                        l_oTmpUser.islanguagedefined = l_oDataRep.users[l_iIter].islanguagedefined;
                        l_oTmpUser.twofactorauthlevel = l_oDataRep.users[l_iIter].twofactorauthlevel;
                        l_oTmpUser.tfasecretcodevalid = l_oDataRep.users[l_iIter].tfasecretcodevalid;
                        l_oTmpUser.lockedtilldate = l_oDataRep.users[l_iIter].lockedtilldate;
                        l_oTmpUser.lockedtilltime = l_oDataRep.users[l_iIter].lockedtilltime;
                        l_oUserList.Add(l_oTmpUser);
                    }
                }

                // The array is sized from the filtered list, not from the reply, so no empty slots
                // are left.
                object[] l_oUsers = new object[l_oUserList.Count];
                l_oUserList.ToArray().CopyTo(l_oUsers, 0);
                l_oDataRepPub.users = l_oUsers;
            }
            else
            {
                l_oDataRepPub.users = null;
            }

            return l_oDataRepPub;
        }


        /// <summary>
        /// Same endpoint as ParamsInfosForClint, but returns only the pwd part of the reply.
        /// </summary>
        public Public.PwdInfosRep PwdInfos(string serverUrl)
        {
            this.TokenChecking();

            string l_strJsonData = "";
            string l_strResponse = this.SendRequest(serverUrl + "/Rights/paramsinfos", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.ParamsInfosRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception(l_oDataRep.error.description);
            }

            return new Public.PwdInfosRep()
            {
                pwd = l_oDataRep.pwd
            };
        }

        /// <summary>
        /// Same endpoint again, returning keycode and imprep from the elmntsec part.
        /// </summary>
        public Public.DataParamsUpdateElmntSec ParamInfosElmntSec(string serverUrl)
        {
            this.TokenChecking();

            string l_strJsonData = "";
            string l_strResponse = this.SendRequest(serverUrl + "/Rights/paramsinfos", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.ParamsInfosRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception(l_oDataRep.error.description);
            }

            return new Public.DataParamsUpdateElmntSec()
            {
                keycode = l_oDataRep.elmntsec.keycode,
                imprep = l_oDataRep.elmntsec.imprep
            };
        }


        /// <summary>
        /// Gets a connection string encrypted for this client. It sends the certificate's public
        /// key as XML, then decrypts the Base64 reply with the matching private key using PKCS#1
        /// padding.
        /// </summary>
        public Public.ConnectionStringRep ConnectionString(string serverUrl, ConnectionStringReqPub p_oReqPub)
        {
            this.TokenChecking();

            ConnectionStringReq l_oDataReq = new ConnectionStringReq();
            l_oDataReq.product = p_oReqPub.product.ToString();
            l_oDataReq.type = p_oReqPub.type.ToString();

            if (m_oTools.getAutoGenerateCertificate())
            {
                FcsEncryptionCertificateFactory l_oFcsEncryptionCertificateFactory = new FcsEncryptionCertificateFactory();
                if (l_oFcsEncryptionCertificateFactory.Create(ref m_CertCryptConn) == false)
                {
                    throw new Exception("The certificate automatic generation failed.");
                }

                if (m_CertCryptConn == null)
                {
                    throw new Exception("Certificate not genereted.");
                }
            }
            else
            {
                this.m_strSerialNumber = this.m_oTools.getSerialNumber();
                if (string.IsNullOrEmpty(this.m_strSerialNumber))
                {
                    throw new Exception("The SerialNumber entry in Belmemex.client.dll.config file is empty or absent");
                }

                if (!string.IsNullOrWhiteSpace(this.m_strSerialNumber))
                {
                    if (m_CertCryptConn == null)
                    {
                        m_CertCryptConn = m_GetCert(this.m_strSerialNumber, "CurrentUser");

                        if (m_CertCryptConn == null)
                        {
                            m_CertCryptConn = m_GetCert(this.m_strSerialNumber, "LocalMachine");
                        }
                    }
                }

                if (m_CertCryptConn == null)
                {
                    throw new Exception("Certificate not found.");
                }
            }

            // false exports only the public parameters (modulus and exponent), never private key
            // material.
            l_oDataReq.pubkey = m_CertCryptConn.PublicKey.Key.ToXmlString(false);

            string l_strJsonData = this.m_oJsonSerializer.Serialize(l_oDataReq);
            l_strJsonData = l_strJsonData.Replace("\\u003c", "<");
            l_strJsonData = l_strJsonData.Replace("\\u003e", ">");

            string l_strResponse = this.SendRequest(serverUrl + "/Security/getconnectionstring", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.ConnectionStringRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception("Connection string module : " + l_oDataRep.error.description + " - N° " + l_oDataRep.error.number.ToString());
            }

            // The reply's string is Base64 ciphertext until it is decrypted and replaced with
            // UTF-8 text a few steps below.
            byte[] l_abDataCryptedConnectionString = Convert.FromBase64String(l_oDataRep.sConnectionString);
            byte[] l_abDataDecipheredConnectionString = ((System.Security.Cryptography.RSACryptoServiceProvider)m_CertCryptConn.PrivateKey).Decrypt(l_abDataCryptedConnectionString, System.Security.Cryptography.RSAEncryptionPadding.Pkcs1);

            l_oDataRep.sConnectionString = System.Text.Encoding.UTF8.GetString(l_abDataDecipheredConnectionString);

            return new Public.ConnectionStringRep()
            {
                connectionstring = l_oDataRep.sConnectionString
            };
        }


        /// <summary>
        /// Returns only the data version number reported by the server.
        /// </summary>
        public Public.UmDataVersionRep UmDataVersion(string serverUrl)
        {
            this.TokenChecking();

            string l_strJsonData = "";
            string l_strResponse = this.SendRequest(serverUrl + "/Environment/umdataversion", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.UmDataVersionRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception("UmDataVersion string module : " + l_oDataRep.error.description + " - N° " + l_oDataRep.error.number.ToString());
            }

            return new Public.UmDataVersionRep()
            {
                dataversion = l_oDataRep.dataversion
            };
        }


        public Public.UmFeaturesProductKeyRep UmFeaturesProductKey(string serverUrl, UmFeaturesProductKeyReqPub p_oReq)
        {
            this.TokenChecking();
            var l_oDataReq = new UmFeaturesProductKeyReq();
            // The product key enum is sent by its name text.
            l_oDataReq.productkey = p_oReq.productkey.ToString();

            string l_strJsonData = this.m_oJsonSerializer.Serialize(l_oDataReq);
            string l_strResponse = this.SendRequest(serverUrl + "/Environment/umfeaturesproductkey", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.UmFeaturesProductKeyRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception("UmFeaturesProductKey string module : " + l_oDataRep.error.description + " - N° " + l_oDataRep.error.number.ToString());
            }

            return new Public.UmFeaturesProductKeyRep()
            {
                featuresproductkey = l_oDataRep.featuresproductkey
            };
        }


        /// <summary>
        /// Imports a statement file and waits for the result. It posts the zipped file, then polls
        /// bsfollowimport with growing pauses until a reply carries a file. If rptfilepath is set,
        /// the report is unpacked to a temporary file and each entry of four lists is written as
        /// one "id;id;status;error" line; the temporary file is always removed.
        /// </summary>
        public void ImpStmt(string serverUrl, ImportStmtReq p_oReq)
        {
            this.TokenChecking();

            PostImpStmtReq l_oImpStmtReq = new PostImpStmtReq();
            l_oImpStmtReq.origin = p_oReq.origin;
            l_oImpStmtReq.type = p_oReq.type;
            l_oImpStmtReq.mode = p_oReq.mode;
            l_oImpStmtReq.ctrlconti = p_oReq.ctrlconti;
            l_oImpStmtReq.ctrlinte = p_oReq.ctrlinte;
            l_oImpStmtReq.ctrlantilaundering = p_oReq.ctrlantilaundering;
            l_oImpStmtReq.ctrlmandate = p_oReq.ctrlmandate;
            l_oImpStmtReq.format = p_oReq.format;
            // The whole file is read into memory, zipped and Base64-encoded into a single JSON
            // string.
            l_oImpStmtReq.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_oReq.filepath)));

            string l_strJsonData = this.m_oJsonSerializer.Serialize(l_oImpStmtReq);
            string l_strResponse = this.SendRequest(serverUrl + "/DTSBKSTMT/bspostimport", l_strJsonData, this.Token);
            var l_oImpStmtRep = this.m_oJsonSerializer.Deserialize<Internal.ImportStmtRep>(l_strResponse);

            if (l_oImpStmtRep.error.number != 0)
            {
                throw new Exception(l_oImpStmtRep.error.description);
            }

            // The follow request carries the job id and origin; it is serialized once and reused
            // for every poll.
            FollowImpStmtReq l_oFollowImpStmtReq = new FollowImpStmtReq();
            l_oFollowImpStmtReq.idjob = l_oImpStmtRep.idjob;
            l_oFollowImpStmtReq.origin = p_oReq.origin;

            l_strJsonData = this.m_oJsonSerializer.Serialize(l_oFollowImpStmtReq);

            // The pause before poll n is n times the base in seconds, so cumulative waiting grows
            // as base times n(n+1)/2. With base 5 the totals are 5, 15, 30, 50 seconds.
            int l_iCoeffTime = 1;
            int l_iBaseTimeTry = m_oTools.getStmtBaseTimeTry();
            int l_iMaxTime = 0;
            int l_iTotalTime = 0;
            int l_iNbrExtendToken = 1;

            while (true)
            {
                // The sleep comes before the first poll as well, so even a job that is already
                // done waits one base interval.
                System.Threading.Thread.Sleep(l_iCoeffTime * l_iBaseTimeTry * 1000);

                l_strResponse = this.SendRequest(serverUrl + "/DTSBKSTMT/bsfollowimport", l_strJsonData, this.Token);
                var l_oFollowImpStmtRep = this.m_oJsonSerializer.Deserialize<Internal.BsFollowImportRep>(l_strResponse);

                // Error number 3 is tolerated and treated as still in progress; every other
                // non-zero number ends the import with an exception.
                if ((l_oFollowImpStmtRep.error.number != 0) && (l_oFollowImpStmtRep.error.number != 3))
                {
                    throw new Exception(l_oFollowImpStmtRep.error.description);
                }

                // Only a reply that carries a file ends the loop; any other reply falls through to
                // the timeout and refresh checks.
                if (!string.IsNullOrEmpty(l_oFollowImpStmtRep.file))
                {
                    string l_strFile = "";
                    StreamWriter l_oStreamWritter = null;

                    try
                    {
                        // Without rptfilepath no report is written, but the loop still ends at the
                        // break below.
                        if (!string.IsNullOrEmpty(p_oReq.rptfilepath))
                        {
                            ImpStatement l_oImpStatement = new ImpStatement();
                            ImpReport l_oImpReport = new ImpReport();
                            ImpNotification l_oImpNotification = new ImpNotification();
                            ImpStatus l_oImpStatus = new ImpStatus();
                            bool l_blnFindArray = false;

                            // UnzipInFile with one argument returns the path of the file it
                            // created, which the finally block deletes.
                            l_strFile = JsonHelpers.UnzipInFile(Convert.FromBase64String(l_oFollowImpStmtRep.file));

                            // false overwrites any existing report file instead of appending to
                            // it.
                            l_oStreamWritter = new StreamWriter(p_oReq.rptfilepath, false);
                            using (FileStream l_oFS = File.Open(l_strFile, FileMode.Open))
                            {
                                using (StreamReader l_oSR = new StreamReader(l_oFS))
                                {
                                    using (JsonReader l_oJsonReader = new JsonTextReader(l_oSR))
                                    {
                                        while (l_oJsonReader.Read())
                                        {
                                            // Reads the report as a token stream with
                                            // JsonTextReader instead of loading it whole,
                                            // recognising each list by its property name.
                                            if (((l_oJsonReader.TokenType.ToString() == "PropertyName") && (l_oJsonReader.Value.ToString() == "statement_list")) || l_blnFindArray)
                                            {
                                                l_blnFindArray = false;
                                                string l_strProp = "";
                                                // l_strProp holds the last property name seen. On
                                                // the next token its value is assigned to the
                                                // ImpStatement property of that name and the name is
                                                // cleared. Names with no matching property stay
                                                // until the next property name replaces them.
                                                while (l_oJsonReader.Read())
                                                {
                                                    if (! string.IsNullOrEmpty(l_strProp))
                                                    {
                                                        PropertyInfo l_oProp = l_oImpStatement.GetType().GetProperty(l_strProp);
                                                        if (l_oProp != null)
                                                        {
                                                            // Convert.ChangeType with the invariant culture
                                                            // turns numbers or booleans into strings for these
                                                            // string properties; a JSON null gives null.
                                                            l_oProp.SetValue(l_oImpStatement, Convert.ChangeType(l_oJsonReader.Value, l_oProp.PropertyType, CultureInfo.InvariantCulture));
                                                            l_strProp = "";
                                                        }
                                                    }

                                                    // Property names are recorded after the value step
                                                    // above, so a name is never assigned to itself.
                                                    if (l_oJsonReader.TokenType.ToString() == "PropertyName")
                                                    {
                                                        l_strProp = l_oJsonReader.Value.ToString();
                                                    }
                                                    // Path equals "statement_list" only at the array's
                                                    // own level, so this stops at the end of the
                                                    // top-level list and not at any nested array.
                                                    if ((l_oJsonReader.TokenType.ToString() == "EndArray") && (string.Compare(l_oJsonReader.Path, "statement_list") == 0))
                                                    {
                                                        break;
                                                    }
                                                    // An EndObject closes one entry, which is written
                                                    // out before a fresh object is started.
                                                    if (l_oJsonReader.TokenType.ToString() == "EndObject")
                                                    {
                                                        if (string.IsNullOrEmpty(l_oImpStatement.ibanaccountid))
                                                        {
                                                            l_oImpStatement.ibanaccountid = "N/A";
                                                        }

                                                        // For example,
                                                        // {"ibanaccountid":"","statementid":"S1","status":"KO","error":"bad;line\n"}
                                                        // is written as N/A;S1;KO;bad line. Semicolons
                                                        // become spaces and line breaks are removed, so
                                                        // every line keeps exactly four fields.
                                                        l_oStreamWritter.WriteLine(string.Format("{0};{1};{2};{3}", l_oImpStatement.ibanaccountid, l_oImpStatement.statementid, l_oImpStatement.status, string.IsNullOrEmpty(l_oImpStatement.error) ? "" : l_oImpStatement.error.Replace(";", " ").Replace("\n", "").Replace("\r", "")));
                                                        // Looks one token ahead: if it is the array's end,
                                                        // the list is done; otherwise it is the next entry's
                                                        // StartObject, consumed here so the next Read lands
                                                        // on its first property.
                                                        l_oJsonReader.Read();
                                                        if (string.Compare(l_oJsonReader.Path, "statement_list") == 0)
                                                        {
                                                            if (l_oJsonReader.TokenType.ToString() == "EndArray")
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        // A fresh object ensures no field from the previous
                                                        // entry carries over into the next line.
                                                        l_oImpStatement = null;
                                                        l_oImpStatement = new ImpStatement();
                                                    }
                                                }
                                            }
                                            else if (((l_oJsonReader.TokenType.ToString() == "PropertyName") && (l_oJsonReader.Value.ToString() == "report_list")) || l_blnFindArray)
                                            {
                                                // Same streaming pass for report_list, filling
                                                // ImpReport and stopping at the end of that
                                                // top-level array.
                                                l_blnFindArray = false;
                                                string l_strProp = "";
                                                while (l_oJsonReader.Read())
                                                {
                                                    if (!string.IsNullOrEmpty(l_strProp))
                                                    {
                                                        PropertyInfo l_oProp = l_oImpReport.GetType().GetProperty(l_strProp);
                                                        if (l_oProp != null)
                                                        {
                                                            l_oProp.SetValue(l_oImpReport, Convert.ChangeType(l_oJsonReader.Value, l_oProp.PropertyType, CultureInfo.InvariantCulture));
                                                            l_strProp = "";
                                                        }
                                                    }

                                                    if (l_oJsonReader.TokenType.ToString() == "PropertyName")
                                                    {
                                                        l_strProp = l_oJsonReader.Value.ToString();
                                                    }
                                                    if ((l_oJsonReader.TokenType.ToString() == "EndArray") && (string.Compare(l_oJsonReader.Path, "report_list") == 0))
                                                    {
                                                        break;
                                                    }
                                                    if (l_oJsonReader.TokenType.ToString() == "EndObject")
                                                    {
                                                        if (string.IsNullOrEmpty(l_oImpReport.ibanaccountid))
                                                        {
                                                            l_oImpReport.ibanaccountid = "N/A";
                                                        }

                                                        // Same four-field format as the statement lines,
                                                        // with reportid in the second column.
                                                        l_oStreamWritter.WriteLine(string.Format("{0};{1};{2};{3}", l_oImpReport.ibanaccountid, l_oImpReport.reportid, l_oImpReport.status, string.IsNullOrEmpty(l_oImpReport.error) ? "" : l_oImpReport.error.Replace(";", " ").Replace("\n", "").Replace("\r", "")));
                                                        l_oJsonReader.Read();
                                                        if (string.Compare(l_oJsonReader.Path, "report_list") == 0)
                                                        {
                                                            if (l_oJsonReader.TokenType.ToString() == "EndArray")
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        l_oImpReport = null;
                                                        l_oImpReport = new ImpReport();
                                                    }
                                                }
                                            }
                                            else if (((l_oJsonReader.TokenType.ToString() == "PropertyName") && (l_oJsonReader.Value.ToString() == "notification_list")) || l_blnFindArray)
                                            {
                                                l_blnFindArray = false;
                                                string l_strProp = "";
                                                while (l_oJsonReader.Read())
                                                {
                                                    if (!string.IsNullOrEmpty(l_strProp))
                                                    {
                                                        PropertyInfo l_oProp = l_oImpNotification.GetType().GetProperty(l_strProp);
                                                        if (l_oProp != null)
                                                        {
                                                            l_oProp.SetValue(l_oImpNotification, Convert.ChangeType(l_oJsonReader.Value, l_oProp.PropertyType, CultureInfo.InvariantCulture));
                                                            l_strProp = "";
                                                        }
                                                    }

                                                    if (l_oJsonReader.TokenType.ToString() == "PropertyName")
                                                    {
                                                        l_strProp = l_oJsonReader.Value.ToString();
                                                    }
                                                    if ((l_oJsonReader.TokenType.ToString() == "EndArray") && (string.Compare(l_oJsonReader.Path, "notification_list") == 0))
                                                    {
                                                        break;
                                                    }
                                                    if (l_oJsonReader.TokenType.ToString() == "EndObject")
                                                    {
                                                        if (string.IsNullOrEmpty(l_oImpNotification.ibanaccountid))
                                                        {
                                                            l_oImpNotification.ibanaccountid = "N/A";
                                                        }

                                                        // Notification lines use notificationid in the
                                                        // second column, with the same cleaning of the error
                                                        // text.
                                                        l_oStreamWritter.WriteLine(string.Format("{0};{1};{2};{3}", l_oImpNotification.ibanaccountid, l_oImpNotification.notificationid, l_oImpNotification.status, string.IsNullOrEmpty(l_oImpNotification.error) ? "" : l_oImpNotification.error.Replace(";", " ").Replace("\n", "").Replace("\r", "")));
                                                        l_oJsonReader.Read();
                                                        if (string.Compare(l_oJsonReader.Path, "notification_list") == 0)
                                                        {
                                                            if (l_oJsonReader.TokenType.ToString() == "EndArray")
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        l_oImpNotification = null;
                                                        l_oImpNotification = new ImpNotification();
                                                    }
                                                }
                                            }
                                            else if (((l_oJsonReader.TokenType.ToString() == "PropertyName") && (l_oJsonReader.Value.ToString() == "message_list")) || l_blnFindArray)
                                            {
                                                l_blnFindArray = false;
                                                string l_strProp = "";
                                                while (l_oJsonReader.Read())
                                                {
                                                    if (!string.IsNullOrEmpty(l_strProp))
                                                    {
                                                        PropertyInfo l_oProp = l_oImpStatus.GetType().GetProperty(l_strProp);
                                                        if (l_oProp != null)
                                                        {
                                                            l_oProp.SetValue(l_oImpStatus, Convert.ChangeType(l_oJsonReader.Value, l_oProp.PropertyType, CultureInfo.InvariantCulture));
                                                            l_strProp = "";
                                                        }
                                                    }

                                                    if (l_oJsonReader.TokenType.ToString() == "PropertyName")
                                                    {
                                                        l_strProp = l_oJsonReader.Value.ToString();
                                                    }
                                                    if ((l_oJsonReader.TokenType.ToString() == "EndArray") && (string.Compare(l_oJsonReader.Path, "message_list") == 0))
                                                    {
                                                        break;
                                                    }
                                                    if (l_oJsonReader.TokenType.ToString() == "EndObject")
                                                    {
                                                        // For message_list, both identifying columns fall
                                                        // back to N/A, so an entry without them still
                                                        // produces a readable line.
                                                        if (string.IsNullOrEmpty(l_oImpStatus.bicbank))
                                                        {
                                                            l_oImpStatus.bicbank = "N/A";
                                                        }
                                                        if (string.IsNullOrEmpty(l_oImpStatus.messageid))
                                                        {
                                                            l_oImpStatus.messageid = "N/A";
                                                        }

                                                        // Columns are bicbank, messageid, status and cleaned
                                                        // error.
                                                        l_oStreamWritter.WriteLine(string.Format("{0};{1};{2};{3}", l_oImpStatus.bicbank, l_oImpStatus.messageid, l_oImpStatus.status, string.IsNullOrEmpty(l_oImpStatus.error) ? "" : l_oImpStatus.error.Replace(";", " ").Replace("\n", "").Replace("\r", "")));
                                                        l_oJsonReader.Read();
                                                        if (string.Compare(l_oJsonReader.Path, "message_list") == 0)
                                                        {
                                                            if (l_oJsonReader.TokenType.ToString() == "EndArray")
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        l_oImpStatus = null;
                                                        l_oImpStatus = new ImpStatus();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Leaves the polling loop once a reply file has been handled; the finally
                        // block below runs first.
                        break;
                    }
                    catch (Exception l_oEx)
                    {
                        throw l_oEx;
                    }
                    finally
                    {
                        // The temporary report is removed whether parsing succeeded or threw.
                        if (!string.IsNullOrEmpty(l_strFile))
                        {
                            if (File.Exists(l_strFile))
                            {
                                File.Delete(l_strFile);
                            }
                        }
                        // The report writer is closed here rather than in a using block, because
                        // it is created only inside the rptfilepath branch.
                        if (l_oStreamWritter != null)
                        {
                            l_oStreamWritter.Close();
                            l_oStreamWritter.Dispose();
                            l_oStreamWritter = null;
                        }
                    }
                }

                // Cumulative waiting is checked against the configured statement timeout in
                // seconds after each poll. With base 5 and timeout 60, totals 5, 15, 30 and 50
                // pass and the fifth poll brings 75, so it throws.
                l_iMaxTime += l_iCoeffTime * l_iBaseTimeTry;
                if (l_iMaxTime > m_oTools.getStmtResponseTimeout())
                {
                    throw new Exception("Stmt timeout.");
                }

                // A separate total drives token renewal. Each time it passes another 2400 seconds
                // the token is refreshed on the SCAS server, and the next threshold becomes 4800,
                // then 7200, and so on.
                l_iTotalTime += l_iCoeffTime * l_iBaseTimeTry;
                if (l_iTotalTime > (2400 * l_iNbrExtendToken))
                {
                    this.RefreshToken(this.m_oTools.getSCASServer_URL());
                    l_iNbrExtendToken++;
                }

                // Lengthens the next pause by one base interval.
                l_iCoeffTime++;
            }
        }


        /// <summary>
        /// Posts a zipped batch file and writes the report returned in the reply, decompressed with
        /// UnGzipInFile, to rptfile.
        /// </summary>
        public void GrpImportBatchStmt(string serverUrl, GroupImportBatchReq p_oReq)
        {
            this.TokenChecking();

            GroupImportBatchReqInt l_oReqGetBatchInt = new GroupImportBatchReqInt();
            l_oReqGetBatchInt.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_oReq.impfile)));

            string l_strJsonData = this.m_oJsonSerializer.Serialize(l_oReqGetBatchInt);
            string l_strResponse = this.SendRequest(serverUrl + "/DTSBKSTMT/groupimportbatch", l_strJsonData, this.Token);
            var l_oGrpImportBatchRep = this.m_oJsonSerializer.Deserialize<Internal.GroupImportBatchRep>(l_strResponse);
            if (l_oGrpImportBatchRep.error.number != 0)
            {
                throw new Exception(l_oGrpImportBatchRep.error.description);
            }

            // Quotes are stripped from the report path, so a path passed with surrounding quotes
            // still works.
            JsonHelpers.UnGzipInFile(Convert.FromBase64String(l_oGrpImportBatchRep.rptfile), p_oReq.rptfile.Replace("\"", ""));
        }


        public void OpeGetDataToCtrl(string serverUrl, OpeGetDataToCtrlReq p_oReq)
        {
            this.TokenChecking();

            OpeGetDataToCtrlReqInt l_oReqOpeGetDataToCtrlInt = new OpeGetDataToCtrlReqInt();
            // Formatted with the invariant culture and a 24-hour clock, so the server gets the
            // same "yyyy-MM-dd HH:mm:ss" text on any machine culture.
            l_oReqOpeGetDataToCtrlInt.lastrun = p_oReq.datelastrun.ToString("yyyy-MM-dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo);
            l_oReqOpeGetDataToCtrlInt.type = p_oReq.type;


            string l_strJsonData = this.m_oJsonSerializer.Serialize(l_oReqOpeGetDataToCtrlInt);
            string l_strResponse = this.SendRequest(serverUrl + "/DTSBKSTMT/operationgetdatatoctrl", l_strJsonData, this.Token);
            var l_oOperationGetDataToCtrlRep = this.m_oJsonSerializer.Deserialize<Internal.OperationGetDataToCtrlRep>(l_strResponse);
            if (l_oOperationGetDataToCtrlRep.error.number != 0)
            {
                throw new Exception(l_oOperationGetDataToCtrlRep.error.description);
            }

            // The returned file is decompressed straight to filepath with quotes stripped; nothing
            // else from the reply is returned.
            JsonHelpers.UnGzipInFile(Convert.FromBase64String(l_oOperationGetDataToCtrlRep.file), p_oReq.filepath.Replace("\"", ""));
        }


        /// <summary>
        /// Builds one Public.ProjectList per project, sorts each family into DEBIT, CREDIT or
        /// STATEMENT_REPORT by its name, and includes works only when bGetWorkList is true.
        /// </summary>
        public Public.ProjectListRep ProjectList(string serverUrl, ProjectListReq p_oReq)
        {
            this.TokenChecking();

            string l_strJsonData = this.m_oJsonSerializer.Serialize(p_oReq);
            string l_strResponse = this.SendRequest(serverUrl + "/DTS/apifmtprojectlist", l_strJsonData, this.Token);
            var l_oResp = this.m_oJsonSerializer.Deserialize<Internal.ProjectListRep>(l_strResponse);

            if (l_oResp.error.number != 0)
            {
                throw new Exception(l_oResp.error.description);
            }

            var l_oDataRep = new Public.ProjectListRep();

            if (l_oResp.projects != null)
            {
                object[] projects = new object[l_oResp.projects.Count];
                for (int l_iIter = 0; l_iIter < l_oResp.projects.Count; l_iIter++)
                {
                    Public.ProjectList l_oProj = new Public.ProjectList();

                    if (l_oResp.projects[l_iIter].types != null)
                    {
                        object[] l_oProjectTypes = new object[l_oResp.projects[l_iIter].types.Count];
                        l_oResp.projects[l_iIter].types.ToArray().CopyTo(l_oProjectTypes, 0);
                        l_oProj.types = l_oProjectTypes;
                    }
                    else
                    {
                        l_oProj.types = null;
                    }

                    l_oProj.code = l_oResp.projects[l_iIter].code;
                    l_oProj.name = l_oResp.projects[l_iIter].name;
                    l_oProj.licence = l_oResp.projects[l_iIter].licence;

                    if (l_oResp.projects[l_iIter].family != null)
                    {
                        l_oProj.family = new Public.ApifmtFamily();
                        l_oProj.family.id = l_oResp.projects[l_iIter].family.id;
                        l_oProj.family.name = l_oResp.projects[l_iIter].family.name;
                        l_oProj.family.desc = l_oResp.projects[l_iIter].family.desc;

                        // Exact, case-sensitive names: seven map to DEBIT, and three in the next
                        // test map to CREDIT. Any other name, including different casing such as
                        // "domestic", falls to STATEMENT_REPORT.
                        if ((string.Compare(l_oResp.projects[l_iIter].family.name, "Domestic") == 0)
                            || (string.Compare(l_oResp.projects[l_iIter].family.name, "Treasury") == 0)
                            || (string.Compare(l_oResp.projects[l_iIter].family.name, "International") == 0)
                            || (string.Compare(l_oResp.projects[l_iIter].family.name, "Cheque") == 0)
                            || (string.Compare(l_oResp.projects[l_iIter].family.name, "Maturity") == 0)
                            || (string.Compare(l_oResp.projects[l_iIter].family.name, "Letter_of_credit") == 0)
                            || (string.Compare(l_oResp.projects[l_iIter].family.name, "Commercial_Transfers") == 0))
                        {
                            l_oProj.family.type = FamilyType.DEBIT;
                        }
                        else if ((string.Compare(l_oResp.projects[l_iIter].family.name, "Domestic_direct_debit") == 0)
                             || (string.Compare(l_oResp.projects[l_iIter].family.name, "Early_credits") == 0)
                             || (string.Compare(l_oResp.projects[l_iIter].family.name, "Client_draft") == 0))
                        {
                            l_oProj.family.type = FamilyType.CREDIT;
                        }
                        else
                        {
                            l_oProj.family.type = FamilyType.STATEMENT_REPORT;
                        }

                    }
                    else
                    {
                        l_oProj.family = null;
                    }

                    l_oProj.format = l_oResp.projects[l_iIter].format;
                    l_oProj.nbrwork = l_oResp.projects[l_iIter].nbrwork;
                    l_oProj.productid = l_oResp.projects[l_iIter].productid;
                    // Works are null by default and filled only when the caller asked for them and
                    // the project has a list.
                    l_oProj.works = null;
                    if ((p_oReq.bGetWorkList) && (l_oResp.projects[l_iIter].works != null))
                    {
                        object[] l_oWorks = new object[l_oResp.projects[l_iIter].works.Count];
                        l_oResp.projects[l_iIter].works.ToArray().CopyTo(l_oWorks, 0);
                        l_oProj.works = l_oWorks;
                    }

                    // Each project keeps its position from the reply.
                    projects[l_iIter] = l_oProj;
                }
                l_oDataRep.projects = projects;
            }
            else
            {
                l_oResp.projects = null;
            }

            return l_oDataRep;
        }


        /// <summary>
        /// For each work, copies types and tasks into object arrays along with code, name and
        /// version. Every work in the reply must carry both lists, because their Count is read
        /// directly.
        /// </summary>
        public Public.WorkListRep WorkList(string serverUrl, WorkListReq p_oReq)
        {
            this.TokenChecking();

            string l_strJsonData = this.m_oJsonSerializer.Serialize(p_oReq);
            string l_strResponse = this.SendRequest(serverUrl + "/DTS/apifmtworklist", l_strJsonData, this.Token);
            var l_oResp = this.m_oJsonSerializer.Deserialize<Internal.WorkListRep>(l_strResponse);

            if (l_oResp.error.number != 0)
            {
                throw new Exception(l_oResp.error.description);
            }

            var l_oDataRep = new Public.WorkListRep();

            if (l_oResp.works != null)
            {
                object[] works = new object[l_oResp.works.Count];
                for (int l_iIter = 0; l_iIter < l_oResp.works.Count; l_iIter++)
                {
                    object[] l_oWorkTypes = new object[l_oResp.works[l_iIter].types.Count];
                    l_oResp.works[l_iIter].types.ToArray().CopyTo(l_oWorkTypes, 0);
                    object[] l_oWorkTasks = new object[l_oResp.works[l_iIter].tasks.Count];
                    l_oResp.works[l_iIter].tasks.ToArray().CopyTo(l_oWorkTasks, 0);

                    Public.WorkList l_oPubWork = new Public.WorkList();
                    l_oPubWork.code = l_oResp.works[l_iIter].code;
                    l_oPubWork.name = l_oResp.works[l_iIter].name;
                    l_oPubWork.version = l_oResp.works[l_iIter].version;
                    l_oPubWork.types = l_oWorkTypes;
                    l_oPubWork.tasks = l_oWorkTasks;
                    works[l_iIter] = l_oPubWork;
                }
                l_oDataRep.works = works;
            }
            else
            {
                l_oDataRep.works = null;
            }

            return l_oDataRep;
        }

        /// <summary>
        /// Returns the formats as an object array; the reply must contain a formats list, since it
        /// is copied without a null test.
        /// </summary>
        public Public.ApifmtFormatListRep FormatList(string serverUrl)
        {
            this.TokenChecking();

            string l_strJsonData = "";
            string l_strResponse = this.SendRequest(serverUrl + "/DTS/apifmtformatlist", l_strJsonData, this.Token);
            var l_oResp = this.m_oJsonSerializer.Deserialize<Internal.ApifmtFormatListRep>(l_strResponse);

            if (l_oResp.error.number != 0)
            {
                throw new Exception(l_oResp.error.description);
            }

            var l_oDataRep = new Public.ApifmtFormatListRep();
            object[] formats = new object[l_oResp.formats.Count];
            l_oResp.formats.ToArray().CopyTo(formats, 0);
            l_oDataRep.formats = formats;

            return l_oDataRep;
        }

        /// <summary>
        /// Builds Public families with the same name-based DEBIT, CREDIT and STATEMENT_REPORT split
        /// as ProjectList.
        /// </summary>
        public Public.ApifmtFamilyListRep FamilyList(string serverUrl)
        {
            this.TokenChecking();

            string l_strJsonData = "";
            string l_strResponse = this.SendRequest(serverUrl + "/DTS/apifmtfamilylist", l_strJsonData, this.Token);
            var l_oResp = this.m_oJsonSerializer.Deserialize<Internal.ApifmtFamilyListRep>(l_strResponse);

            if (l_oResp.error.number != 0)
            {
                throw new Exception(l_oResp.error.description);
            }

            var l_oDataRep = new Public.ApifmtFamilyListRep();

            if (l_oResp.families != null)
            {
                List<Public.ApifmtFamily> l_oFamilyList = new List<Public.ApifmtFamily>();

                for (int l_iIter = 0; l_iIter < l_oResp.families.Count; l_iIter++)
                {
                    Public.ApifmtFamily l_oTmpFamily = new Public.ApifmtFamily();
                    l_oTmpFamily.id = l_oResp.families[l_iIter].id;
                    l_oTmpFamily.name = l_oResp.families[l_iIter].name;
                    l_oTmpFamily.desc = l_oResp.families[l_iIter].desc;

                    // Same exact, case-sensitive name lists as ProjectList; any other name becomes
                    // STATEMENT_REPORT.
                    if ((string.Compare(l_oResp.families[l_iIter].name, "Domestic") == 0)
                        || (string.Compare(l_oResp.families[l_iIter].name, "Treasury") == 0)
                        || (string.Compare(l_oResp.families[l_iIter].name, "International") == 0)
                        || (string.Compare(l_oResp.families[l_iIter].name, "Cheque") == 0)
                        || (string.Compare(l_oResp.families[l_iIter].name, "Maturity") == 0)
                        || (string.Compare(l_oResp.families[l_iIter].name, "Letter_of_credit") == 0)
                        || (string.Compare(l_oResp.families[l_iIter].name, "Commercial_Transfers") == 0))
                    {
                        l_oTmpFamily.type = FamilyType.DEBIT;
                    }
                    else if ((string.Compare(l_oResp.families[l_iIter].name, "Domestic_direct_debit") == 0)
                         || (string.Compare(l_oResp.families[l_iIter].name, "Early_credits") == 0)
                         || (string.Compare(l_oResp.families[l_iIter].name, "Client_draft") == 0))
                    {
                        l_oTmpFamily.type = FamilyType.CREDIT;
                    }
                    else
                    {
                        l_oTmpFamily.type = FamilyType.STATEMENT_REPORT;
                    }
                    l_oFamilyList.Add(l_oTmpFamily);
                }
                object[] l_oFamilies = new object[l_oFamilyList.Count];
                l_oFamilyList.ToArray().CopyTo(l_oFamilies, 0);
                l_oDataRep.families = l_oFamilies;
            }
            else
            {
                l_oDataRep.families = null;
            }

            return l_oDataRep;
        }


        /// <summary>
        /// Returns the products as an object array, or null when the reply has none.
        /// </summary>
        public Public.ApifmtProductListRep ProductList(string serverUrl)
        {
            this.TokenChecking();

            string l_strJsonData = "";
            string l_strResponse = this.SendRequest(serverUrl + "/DTS/apifmtproductlist", l_strJsonData, this.Token);
            var l_oResp = this.m_oJsonSerializer.Deserialize<Internal.ApifmtProductListRep>(l_strResponse);

            if (l_oResp.error.number != 0)
            {
                throw new Exception(l_oResp.error.description);
            }

            var l_oDataRep = new Public.ApifmtProductListRep();

            if (l_oResp.products != null)
            {
                object[] products = new object[l_oResp.products.Count];
                l_oResp.products.ToArray().CopyTo(products, 0);
                l_oDataRep.products = products;
            }
            else
            {
                l_oDataRep.products = null;
            }

            return l_oDataRep;
        }


        /// <summary>
        /// Splits a command line on spaces outside double quotes, by turning those spaces into
        /// newlines and splitting on them. Quotes stay in the pieces, which is why callers strip
        /// them. For example, "C:\a b.txt" out V gives ["\"C:\a b.txt\"", "out", "V"]; two spaces
        /// in a row give an empty entry.
        /// </summary>
        private string[] m_ParseArguments(string p_strCmdLine)
        {
            char[] l_acParmChars = p_strCmdLine.ToCharArray();
            bool l_blnInSingleQuote = false;
            for (int l_iIter = 0; l_iIter < l_acParmChars.Length; l_iIter++)
            {
                if (l_acParmChars[l_iIter] == '"')
                {
                    // Each double quote flips the state, so quoted text keeps its spaces; an
                    // unmatched quote keeps the rest of the line as one piece.
                    l_blnInSingleQuote = !l_blnInSingleQuote;
                }
                if (!l_blnInSingleQuote && l_acParmChars[l_iIter] == ' ')
                {
                    l_acParmChars[l_iIter] = '\n';
                }
            }
            return (new string(l_acParmChars)).Split('\n');
        }


        /// <summary>
        /// Fetches metadata for one work with a fresh serializer, so the raised MaxJsonLength of
        /// the shared one does not apply here. A non-zero error number throws, so failed replies
        /// are never cached.
        /// </summary>
        private Internal.ApifmtWorkDataRep m_GetWorkData(string serverUrl, ApifmtWorkDataReq p_oReq)
        {
            var l_oSerializer = new JavaScriptSerializer();

            string l_strJsonData = l_oSerializer.Serialize(p_oReq);
            string l_strResponse = this.SendRequest(serverUrl + "/DTS/apifmtworkdata", l_strJsonData, this.Token);
            var l_oResp = l_oSerializer.Deserialize<Internal.ApifmtWorkDataRep>(l_strResponse);

            if (l_oResp.error.number != 0)
            {
                throw new Exception(l_oResp.error.description);
            }

            return l_oResp;
        }


        /// <summary>
        /// Fills the post request for WorkExec from the work's metadata and the parsed parameter
        /// string; the work code and type list decide which arguments are files and which are
        /// fields. It also hands back the upper-cased code, the argument array and the types, so
        /// WorkExec can route the reply. Works not handled here throw, naming GenericWorkExec.
        /// </summary>
        private void m_WorkExecReqToApifmtPostWorkReq(string serverUrl, WorkExecReq p_oWorkExecReq, ref ApifmtPostWorkReq p_oApifmtPostWorkReq, ref string p_strCode, ref string[] p_arrArgs, ref List<Public.ApifmtWorkType> p_oWorkTypes)
        {
            if (p_oWorkExecReq.parameters == null)
            {
                // A null parameter string is rejected before any server call or file access.
                throw new Exception("No parameters have been passed.");
            }

            // Cache key made of product name, project and work, for example "ABC-P1-W2".
            string l_strKey = p_oWorkExecReq.product.ToString() + "-" + p_oWorkExecReq.project + "-" + p_oWorkExecReq.work;
            Internal.ApifmtWorkDataRep l_oWorkReq = null;
            if (m_ApifmtWorkData.ContainsKey(l_strKey) == false)
            {
                ApifmtWorkDataReq l_oWorkDataReq = new ApifmtWorkDataReq();
                l_oWorkDataReq.product = p_oWorkExecReq.product.ToString();
                l_oWorkDataReq.project = p_oWorkExecReq.project;
                l_oWorkDataReq.work = p_oWorkExecReq.work;
                // Only missing keys are fetched. A reply whose work is null is cached too, so the
                // "does not exist" error repeats without another request.
                m_ApifmtWorkData.Add(l_strKey, m_GetWorkData(serverUrl, l_oWorkDataReq));
            }

            l_oWorkReq = m_ApifmtWorkData[l_strKey];

            if (l_oWorkReq.work == null)
            {
                throw new Exception(String.Format("Work {0} does not exist for project {1} of product {2}.", p_oWorkExecReq.work, p_oWorkExecReq.project, p_oWorkExecReq.product.ToString()));
            }

            // Upper-casing makes every code check below case-insensitive.
            p_strCode = l_oWorkReq.work.code.ToUpper();
            p_oWorkTypes = l_oWorkReq.work.types;

            p_oApifmtPostWorkReq.product = p_oWorkExecReq.product.ToString();
            p_oApifmtPostWorkReq.project = p_oWorkExecReq.project;
            p_oApifmtPostWorkReq.work = p_oWorkExecReq.work;
            // Client and report version fields are always sent empty from this path.
            p_oApifmtPostWorkReq.cliversion = "";
            p_oApifmtPostWorkReq.rptversion = "";
            p_arrArgs = m_ParseArguments(p_oWorkExecReq.parameters);

            // Remittance slips use args[0] as the main file and args[1] as a base path; its .B01
            // and .H00 companions are sent when present and then deleted, with delete failures
            // ignored.
            if ((p_strCode == "REMITTANCESLIP") || (p_strCode == "BORDEREAU"))
            {
                p_oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_arrArgs[0].Replace("\"", ""))));
                string l_strFile = p_arrArgs[1].Replace("\"", "");

                if (File.Exists(l_strFile + ".B01"))
                {
                    p_oApifmtPostWorkReq.fileb01 = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(l_strFile + ".B01")));
                }
                if (File.Exists(l_strFile + ".H00"))
                {
                    p_oApifmtPostWorkReq.fileh00 = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(l_strFile + ".H00")));
                }
                try
                {
                    if (File.Exists(l_strFile + ".B01"))
                    {
                        File.Delete(l_strFile + ".B01");
                    }
                    if (File.Exists(l_strFile + ".H00"))
                    {
                        File.Delete(l_strFile + ".H00");
                    }
                }
                catch { }
            }
            else if (p_strCode == "PREPA")
            {
                // PREPA sends only args[0]; WorkExec later unpacks the reply into args[1].
                p_oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_arrArgs[0].Replace("\"", ""))));
            }
            else if ((p_strCode == "DELREJET") || (p_strCode == "DELSIGNE"))
            {
                p_oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_arrArgs[0].Replace("\"", ""))));
                // DELREJET and DELSIGNE send args[0] and the error file args[2]; args[1] is the
                // output path used later by WorkExec.
                p_oApifmtPostWorkReq.errfile = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_arrArgs[2].Replace("\"", ""))));
            }
            else if ((p_strCode == "BCP_GEN_CERG") || (p_strCode == "CONV_FMT_CERG"))
            {
                // The CERG works send args[0]; their output goes to args[1], optionally appended
                // by WorkExec.
                p_oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_arrArgs[0].Replace("\"", ""))));
            }
            else if (p_strCode == "BCP_SOLDE")
            {
                // BCP_SOLDE fixes the server-side argument template with input and output
                // placeholders instead of passing the caller's text.
                p_oApifmtPostWorkReq.args = "$INPUTFILE$ $OUTPUTFILE$";
                p_oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_arrArgs[0].Replace("\"", ""))));
            }
            else if (p_strCode == "UPDATEFILE")
            {
                p_oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_arrArgs[0].Replace("\"", ""))));
                // UPDATEFILE sends args[1] to args[4] as plain fields with quotes left in place;
                // WorkExec writes the output to args[6].
                p_oApifmtPostWorkReq.updatefile_interlocutor = p_arrArgs[1];
                p_oApifmtPostWorkReq.updatefile_protocolo = p_arrArgs[2];
                p_oApifmtPostWorkReq.updatefile_servicio = p_arrArgs[3];
                p_oApifmtPostWorkReq.updatefile_cliente = p_arrArgs[4];

            }
            else if (p_oWorkTypes.FindIndex(delegate (Public.ApifmtWorkType t) { return (t.code == 5); }) != -1)
            {
                // Reached for works whose types include code 5. The four *_VISU codes here send
                // args[0] as the file and args[1] as the partner field.
                if ((p_strCode == "HAA_VISU") || (p_strCode == "HKD_VISU") || (p_strCode == "HTD_VISU") || (p_strCode == "HPD_VISU"))
                {
                    p_oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_arrArgs[0].Replace("\"", ""))));
                    p_oApifmtPostWorkReq.ebics_partner = p_arrArgs[1];

                }
                else if ((p_strCode == "ODBC_TXT_VISU") || (p_strCode == "SQL_FORMULA_VISU") || (p_strCode == "SQL_TABLES_VISU"))
                {
                    // args[0] may be "lang\report", split at the first backslash. For example,
                    // "FR\stmt.rpt" gives rptlang "FR" and rptfile "stmt.rpt"; without a backslash
                    // only rptfile is set.
                    int l_iIdx = p_arrArgs[0].IndexOf("\\");
                    if (l_iIdx != -1)
                    {
                        p_oApifmtPostWorkReq.rptfile = p_arrArgs[0].Substring(l_iIdx + 1);
                        p_oApifmtPostWorkReq.rptlang = p_arrArgs[0].Substring(0, l_iIdx);
                    }
                    else
                    {
                        p_oApifmtPostWorkReq.rptfile = p_arrArgs[0];
                    }

                    switch (p_strCode)
                    {
                        case "SQL_FORMULA_VISU":
                            {
                                // SQL_FORMULA_VISU takes the report parameter from args[3] and the
                                // SQL text from args[4].
                                p_oApifmtPostWorkReq.rptparam = p_arrArgs[3];
                                p_oApifmtPostWorkReq.rptsqlreq = p_arrArgs[4];
                            }
                            break;
                        case "SQL_TABLES_VISU":
                            {
                                p_oApifmtPostWorkReq.rptsqlreq = ((p_arrArgs[2] == "V") || (p_arrArgs[2] == "VL") || (p_arrArgs[2] == "I") || (p_arrArgs[2] == "IL")) ? p_arrArgs[3] : p_arrArgs[4];
                            }
                            break;
                        case "ODBC_TXT_VISU":
                            {
                                List<string> l_filepaths = new List<string>();

                                // ODBC_TXT_VISU zips every file in args[1]'s folder sharing its
                                // base name with any extension, top level only. For example,
                                // data.txt also takes data.ini along.
                                string l_strFile = p_arrArgs[1].Replace("\"", "");
                                string l_strFileWithoutExt = System.IO.Path.GetFileNameWithoutExtension(l_strFile);
                                string[] l_astrAllFiles = Directory.GetFiles(Path.GetDirectoryName(l_strFile), l_strFileWithoutExt + ".*", SearchOption.TopDirectoryOnly);
                                for (int i = 0; i < l_astrAllFiles.Length; i++)
                                {
                                    l_filepaths.Add(l_astrAllFiles[i]);
                                }
                                string l_strZipName = JsonHelpers.ZipInFile(l_filepaths);
                                string l_strZipFile = "";
                                // An empty name from ZipInFile leaves the file field as an empty
                                // string; the temporary zip is deleted once read.
                                if (l_strZipName != "")
                                {
                                    l_strZipFile = Convert.ToBase64String(File.ReadAllBytes(l_strZipName));
                                    if (File.Exists(l_strZipName))
                                    {
                                        File.Delete(l_strZipName);
                                    }
                                }
                                p_oApifmtPostWorkReq.file = l_strZipFile;
                            }
                            break;
                    }
                }
                else
                {
                    // The L variants set visuprepa to "L" and send companion files sharing the
                    // input's base name with .B00, .C00, .C01 and .TOT extensions, each only when
                    // it exists.
                    if ((p_arrArgs[2] == "VL") || (p_arrArgs[2] == "IL") || (p_arrArgs[2] == "PL"))
                    {
                        p_oApifmtPostWorkReq.visuprepa = "L";
                        string l_strFile = p_arrArgs[0].Replace("\"", "");
                        p_oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(l_strFile)));
                        // Cuts at the last dot: "C:\d\in.txt" becomes "C:\d\in"; a path without a
                        // dot is used whole.
                        int l_iPos = l_strFile.LastIndexOf('.');
                        string l_strFileWithoutExt = "";
                        if (l_iPos == -1)
                        {
                            l_strFileWithoutExt = l_strFile;
                        }
                        else
                        {
                            l_strFileWithoutExt = l_strFile.Substring(0, l_iPos);
                        }
                        if (File.Exists(l_strFileWithoutExt + ".B00"))
                        {
                            p_oApifmtPostWorkReq.fileb00 = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(l_strFileWithoutExt + ".B00")));
                        }
                        if (File.Exists(l_strFileWithoutExt + ".C00"))
                        {
                            p_oApifmtPostWorkReq.filec00 = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(l_strFileWithoutExt + ".C00")));
                        }
                        if (File.Exists(l_strFileWithoutExt + ".C01"))
                        {
                            p_oApifmtPostWorkReq.filec01 = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(l_strFileWithoutExt + ".C01")));
                        }
                        if (File.Exists(l_strFileWithoutExt + ".TOT"))
                        {
                            p_oApifmtPostWorkReq.filetot = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(l_strFileWithoutExt + ".TOT")));
                        }
                    }
                    else
                    {
                        p_oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_arrArgs[0].Replace("\"", ""))));
                    }
                    // A last argument containing "ref:" supplies the report reference; for
                    // example, ref:INV42 gives "INV42" with quotes removed.
                    int l_iIdxPos = p_arrArgs[p_arrArgs.Length - 1].IndexOf("ref:");
                    if (l_iIdxPos != -1)
                    {
                        p_oApifmtPostWorkReq.rptreference = p_arrArgs[p_arrArgs.Length - 1].Substring(l_iIdxPos + 4).Replace("\"", "");
                    }
                }
            }
            else if (p_oWorkTypes.FindIndex(delegate (Public.ApifmtWorkType t) { return (t.code == 7); }) != -1)
            {

                // Works whose types include code 7 are handled here only for FLUX_5_ and
                // ACMT024_SEPAMAIL_ codes; their output path is args[1].
                if ((p_strCode.StartsWith("FLUX_5_")) || (p_strCode.StartsWith("ACMT024_SEPAMAIL_")))
                {
                    p_oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_arrArgs[0].Replace("\"", ""))));
                }
                else
                {
                    throw new Exception(String.Format("Work {0} for project {1} of product {2} must to be used by GenericWorkExec function.", p_oWorkExecReq.work, p_oWorkExecReq.project, p_oWorkExecReq.product.ToString()));
                }
            }
            else
            {
                throw new Exception(String.Format("Work {0} for project {1} of product {2} must to be used by GenericWorkExec function.", p_oWorkExecReq.work, p_oWorkExecReq.project, p_oWorkExecReq.product.ToString()));
            }
        }


        /// <summary>
        /// Checks that placeholders in cmdargs have matching files: $INPUTFILE$ needs infile and
        /// $OUTPUTFILE$ needs outfile. Blank cmdargs passes without any check.
        /// </summary>
        private void m_TestGenericCmdArgs(GenericWorkExecReq p_oWorkExecReq)
        {
            if (!string.IsNullOrWhiteSpace(p_oWorkExecReq.cmdargs))
            {
                if (p_oWorkExecReq.cmdargs.Contains("$INPUTFILE$") && string.IsNullOrWhiteSpace(p_oWorkExecReq.infile))
                {
                    throw new Exception(String.Format("Input file is missing for work {0} of project {1} of product {2}.", p_oWorkExecReq.work, p_oWorkExecReq.project, p_oWorkExecReq.product));
                }

                if (p_oWorkExecReq.cmdargs.Contains("$OUTPUTFILE$") && string.IsNullOrWhiteSpace(p_oWorkExecReq.outfile))
                {
                    throw new Exception(String.Format("Output file is missing for work {0} of project {1} of product {2}.", p_oWorkExecReq.work, p_oWorkExecReq.project, p_oWorkExecReq.product));
                }
            }
        }


        /// <summary>
        /// Runs works driven by cmdargs with one input and one output file. It rejects codes
        /// handled by WorkExec, sends infile zipped with cmdargs as the server arguments, runs
        /// synchronously or by polling, and writes the result to outfile, appending when concatdata
        /// is set and the file exists.
        /// </summary>
        public GenericWorkExecRep GenericWorkExec(string serverUrl, GenericWorkExecReq p_oWorkExecReq)
        {
            this.TokenChecking();

            GenericWorkExecRep l_oDataRep = new GenericWorkExecRep();

            string l_strKey = p_oWorkExecReq.product.ToString() + "-" + p_oWorkExecReq.project + "-" + p_oWorkExecReq.work;
            Internal.ApifmtWorkDataRep l_oWorkReq = null;
            if (m_ApifmtWorkData.ContainsKey(l_strKey) == false)
            {
                ApifmtWorkDataReq l_oWorkDataReq = new ApifmtWorkDataReq();
                l_oWorkDataReq.product = p_oWorkExecReq.product.ToString();
                l_oWorkDataReq.project = p_oWorkExecReq.project;
                l_oWorkDataReq.work = p_oWorkExecReq.work;
                // Same per-instance metadata cache and key as m_WorkExecReqToApifmtPostWorkReq, so
                // both entry points share fetched work data.
                m_ApifmtWorkData.Add(l_strKey, m_GetWorkData(serverUrl, l_oWorkDataReq));
            }

            l_oWorkReq = m_ApifmtWorkData[l_strKey];

            ApifmtPostWorkReq l_oApifmtPostWorkReq = new ApifmtPostWorkReq();
            l_oApifmtPostWorkReq.product = p_oWorkExecReq.product.ToString();
            l_oApifmtPostWorkReq.project = p_oWorkExecReq.project;
            l_oApifmtPostWorkReq.work = p_oWorkExecReq.work;
            l_oApifmtPostWorkReq.cliversion = "";
            l_oApifmtPostWorkReq.rptversion = "";
            l_oApifmtPostWorkReq.args = p_oWorkExecReq.cmdargs;

            string code = l_oWorkReq.work.code.ToUpper();

            // These codes are checked before the types, so they are rejected whatever their types
            // say.
            if ((code == "REMITTANCESLIP") || (code == "BORDEREAU") || (code == "PREPA") || (code == "DELREJET") || (code == "DELSIGNE") || (code == "BCP_GEN_CERG") || (code == "CONV_FMT_CERG") || (code == "UPDATEFILE") || (code == "BFI_MQ"))
            {
                throw new Exception(String.Format("Work {0} for project {1} of product {2} must to be used by WorkExec function.", p_oWorkExecReq.work, p_oWorkExecReq.project, p_oWorkExecReq.product.ToString()));
            }
            else if (l_oWorkReq.work.types.FindIndex(delegate (Public.ApifmtWorkType t) { return (t.code == 5); }) != -1)
            {

                // Code 5 visualisation works with dedicated argument layouts belong to WorkExec.
                if ((code == "HAA_VISU") || (code == "HKD_VISU") || (code == "HTD_VISU") || (code == "HPD_VISU") || (code == "ODBC_TXT_VISU") || (code == "SQL_FORMULA_VISU") || (code == "SQL_TABLES_VISU"))
                {
                    throw new Exception(String.Format("Work {0} for project {1} of product {2} must to be used by WorkExec function.", p_oWorkExecReq.work, p_oWorkExecReq.project, p_oWorkExecReq.product.ToString()));
                }
                else if (l_oWorkReq.work.types.FindIndex(delegate (Public.ApifmtWorkType t) { return (t.code == 6); }) != -1)
                {
                    // A work whose types include both code 5 and code 6 is also sent to WorkExec.
                    throw new Exception(String.Format("Work {0} for project {1} of product {2} must to be used by WorkExec function.", p_oWorkExecReq.work, p_oWorkExecReq.project, p_oWorkExecReq.product.ToString()));
                }
                else
                {
                    m_TestGenericCmdArgs(p_oWorkExecReq);
                    // infile is read in every accepted branch, so it must name a readable file
                    // even when cmdargs has no $INPUTFILE$.
                    l_oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_oWorkExecReq.infile.Replace("\"", ""))));
                }
            }
            else if (l_oWorkReq.work.types.FindIndex(delegate (Public.ApifmtWorkType t) { return (t.code == 7); }) != -1)
            {
                // Code 7 works ending in the listed suffixes, or named P160_2_SDD_VIA_FRPPAIEMENT,
                // are rejected and left to WorkExec.
                if (l_oWorkReq.work.code.EndsWith("_SCT_VIASBE"))
                {
                    throw new Exception(String.Format("Work {0} for project {1} of product {2} must to be used by WorkExec function.", p_oWorkExecReq.work, p_oWorkExecReq.project, p_oWorkExecReq.product.ToString()));
                }
                else if (code.EndsWith("_VIASBE") || (code == "P160_2_SDD_VIA_FRPPAIEMENT") || (code == "P160_2_SDD_VIA_FRPPAIEMENT") || code.EndsWith("_RB7") || code.EndsWith("_RB9"))
                {
                    throw new Exception(String.Format("Work {0} for project {1} of product {2} must to be used by WorkExec function.", p_oWorkExecReq.work, p_oWorkExecReq.project, p_oWorkExecReq.product.ToString()));
                }
                else
                {
                    m_TestGenericCmdArgs(p_oWorkExecReq);
                    l_oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_oWorkExecReq.infile.Replace("\"", ""))));
                }
            }
            else
            {
                m_TestGenericCmdArgs(p_oWorkExecReq);
                l_oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_oWorkExecReq.infile.Replace("\"", ""))));
            }

            Internal.ApifmtPostWorkSyncRep l_oApifmtPostWorkRep = null;
            string l_strResponse = "";
            string l_strJsonData = this.m_oJsonSerializer.Serialize(l_oApifmtPostWorkReq);

            // Small payloads go synchronously while fewer than 20 synchronous calls are in flight
            // in the process; otherwise the async post and poll below is used.
            if (((l_oApifmtPostWorkReq.file == null) && (m_iApifmtNbrSyncRun < 20)) || ((l_oApifmtPostWorkReq.file.Length < 102400) && (m_iApifmtNbrSyncRun < 20)))
            {
                // Incremented before the call and decremented in finally, so an exception never
                // leaves the shared count raised.
                Interlocked.Increment(ref m_iApifmtNbrSyncRun);
                try
                {
                    l_strResponse = this.SendRequest(serverUrl + "/DTS/apifmtpostworksync", l_strJsonData, this.Token);
                    l_oApifmtPostWorkRep = this.m_oJsonSerializer.Deserialize<Internal.ApifmtPostWorkSyncRep>(l_strResponse);
                }
                finally
                {
                    Interlocked.Decrement(ref m_iApifmtNbrSyncRun);
                }
            }
            else
            {
                // The async post returns an idreq that identifies the job in every follow-up poll.
                l_strResponse = this.SendRequest(serverUrl + "/DTS/apifmtpostwork", l_strJsonData, this.Token);
                var l_oApifmtPostWorkAsyncRep = this.m_oJsonSerializer.Deserialize<Internal.ApifmtPostWorkRep>(l_strResponse);

                if (l_oApifmtPostWorkAsyncRep.error.number != 0)
                {
                    throw new Exception(l_oApifmtPostWorkAsyncRep.error.description);
                }

                ApifmtFollowWorkReq l_oApifmtFollowWorkReq = new ApifmtFollowWorkReq();
                l_oApifmtFollowWorkReq.idreq = l_oApifmtPostWorkAsyncRep.idreq;
                // The follow body holds only idreq and is serialized once for all polls.
                l_strJsonData = this.m_oJsonSerializer.Serialize(l_oApifmtFollowWorkReq);

                int l_iCoeffTime = 1;
                int l_iBaseTimeTry = m_oTools.getApifmtBaseTimeTry();
                int l_iMaxTime = 0;
                int l_iTotalTime = 0;
                int l_iNbrExtendToken = 1;

                while (true)
                {
                    Thread.Sleep(l_iCoeffTime * l_iBaseTimeTry * 1000);

                    l_strResponse = this.SendRequest(serverUrl + "/DTS/apifmtfollowwork", l_strJsonData, this.Token);
                    var l_oApifmtFollowWorkRep = this.m_oJsonSerializer.Deserialize<Internal.ApifmtFollowWorkRep>(l_strResponse);
                    if ((l_oApifmtFollowWorkRep.error.number != 0) && (l_oApifmtFollowWorkRep.error.number != 3))
                    {
                        throw new Exception(l_oApifmtFollowWorkRep.error.description);
                    }

                    // Status 2 or 3 ends polling. The follow reply is copied into the sync reply
                    // shape, so both paths share the error check and output handling below.
                    if ((l_oApifmtFollowWorkRep.status == 2) || (l_oApifmtFollowWorkRep.status == 3))
                    {
                        l_oApifmtPostWorkRep = new Internal.ApifmtPostWorkSyncRep();
                        l_oApifmtPostWorkRep.file = l_oApifmtFollowWorkRep.file;
                        l_oApifmtPostWorkRep.error = new Internal.Erreur();
                        l_oApifmtPostWorkRep.error.number = l_oApifmtFollowWorkRep.error.number;
                        l_oApifmtPostWorkRep.error.description = l_oApifmtFollowWorkRep.error.description;
                        l_oApifmtPostWorkRep.trace = l_oApifmtFollowWorkRep.trace;
                        break;
                    }

                    // With base 10 and a timeout of 100, totals 10, 30, 60 and 100 pass (100 is
                    // not greater than 100) and the fifth poll reaches 150, so the method throws.
                    l_iMaxTime += l_iCoeffTime * l_iBaseTimeTry;
                    if (l_iMaxTime > m_oTools.getApifmtResponseTimeout())
                    {
                        throw new Exception("Apifmt timeout.");
                    }

                    // Each time total waiting passes another 2400 seconds, the token is refreshed
                    // on the SCAS server so a long job does not outlive the session.
                    l_iTotalTime += l_iCoeffTime * l_iBaseTimeTry;
                    if (l_iTotalTime > (2400 * l_iNbrExtendToken))
                    {
                        this.RefreshToken(this.m_oTools.getSCASServer_URL());
                        l_iNbrExtendToken++;
                    }

                    l_iCoeffTime++;
                }
            }


            // The trace is copied first and also included in the exception message below when it
            // is not empty.
            l_oDataRep.trace = l_oApifmtPostWorkRep.trace;
            if (l_oApifmtPostWorkRep.error.number != 0)
            {
                throw new Exception("Error : [" + l_oApifmtPostWorkRep.error.description + "]" + (string.IsNullOrEmpty(l_oApifmtPostWorkRep.trace) ? "" : " Trace : [" + l_oApifmtPostWorkRep.trace + "]"));
            }

            // With concatdata set and an existing output file, the result is appended; otherwise
            // the output file is written from the reply.
            if (p_oWorkExecReq.concatdata)
            {
                string l_strFile = p_oWorkExecReq.outfile.Replace("\"", "");
                if (File.Exists(l_strFile))
                {
                    // The temporary name is the output path plus the current tick count plus
                    // ".append", in the same folder as the output.
                    string l_strAppendFile = p_oWorkExecReq.outfile.Replace("\"", "") + DateTime.Now.Ticks.ToString() + ".append";
                    JsonHelpers.UnzipInFile(Convert.FromBase64String(l_oApifmtPostWorkRep.file), l_strAppendFile);

                    using (Stream destination = File.OpenWrite(l_strFile))
                    {
                        // Seeking to the end makes the copy append after the existing content
                        // instead of overwriting it.
                        destination.Seek(0, SeekOrigin.End);
                        using (Stream source = File.OpenRead(l_strAppendFile))
                        {
                            source.CopyTo(destination);
                        }
                    }
                    File.Delete(l_strAppendFile);
                }
                else
                {
                    JsonHelpers.UnzipInFile(Convert.FromBase64String(l_oApifmtPostWorkRep.file), p_oWorkExecReq.outfile.Replace("\"", ""));
                }
            }
            else
            {
                JsonHelpers.UnzipInFile(Convert.FromBase64String(l_oApifmtPostWorkRep.file), p_oWorkExecReq.outfile.Replace("\"", ""));
            }

            return l_oDataRep;
        }



        /// <summary>
        /// Unpacks the returned file to a temporary PDF, picks the configured printer (or the
        /// default one when the setting is "none"), sends the bytes raw and logs the result. The
        /// temporary file is deleted in finally; a false printer result is only logged, not thrown.
        /// </summary>
        private void m_printfile(string p_strDataFile)
        {
            String l_strPrinter = m_oTools.getApifmtPrinter();

            // A fresh GUID gives each print its own temporary file, so concurrent prints do not
            // collide.
            string l_strOutputFile = Path.GetTempPath() + Guid.NewGuid().ToString() + "_file.pdf";

            try
            {

                JsonHelpers.UnzipInFile(Convert.FromBase64String(p_strDataFile), l_strOutputFile);
                // The match on "none" is exact and case-sensitive; any other value is used as the
                // printer name.
                if (string.Compare(l_strPrinter, "none") == 0)
                {
                    PrinterSettings l_oSettings = new PrinterSettings();
                    l_strPrinter = l_oSettings.PrinterName;
                }

                var l_oPrinter = new Printer();
                this.m_WriteLog(String.Format("printfile -> PrinterName=[{0}]", l_strPrinter));
                var l_blnRes = l_oPrinter.SendFileToPrinter(l_strOutputFile, l_strPrinter);
                this.m_WriteLog(String.Format("printfile -> SendFileToPrinter=[{0}]", (l_blnRes ? "OK" : "NOT OK")));

            }
            catch (Exception l_oEx)
            {
                this.m_WriteLog(String.Format("printfile -> Exception=[{0}]", l_oEx.Message));
                throw new Exception(l_oEx.Message);
            }
            finally
            {
                if (File.Exists(l_strOutputFile))
                {
                    File.Delete(l_strOutputFile);
                }
            }
        }


        /// <summary>
        /// Runs on a background thread. It opens the PDF with the configured viewer, or with the
        /// shell's association when the setting is "none", waits for the viewer to exit, then
        /// deletes the file after a 60 second pause. Failures go to the Windows Application event
        /// log as Information entries and are not rethrown.
        /// </summary>
        static private void m_OpenPdfWork(string p_strExe, string p_strFile)
        {
            try
            {
                System.Diagnostics.Process l_oProc = null;
                if (string.Compare(p_strExe, "none") != 0)
                {
                    // The temporary file path is passed as the viewer's whole argument string.
                    l_oProc = System.Diagnostics.Process.Start(p_strExe, p_strFile);
                }
                else
                {
                    l_oProc = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo { UseShellExecute = true, Verb = "open", FileName = p_strFile });
                }

                // wait for reader exit
                l_oProc.WaitForExit();

                //if temp file exists after reader exit we have to remove it
                //reader may hold the file in use so we cant delete it
                //we will wait almost 60 seconds before try 
                if (System.IO.File.Exists(p_strFile))
                {
                    System.Threading.Thread.Sleep(60000);
                    System.IO.File.Delete(p_strFile);
                }
            }
            catch (Exception l_oEx)
            {
                // This is the only report of a viewer failure, since the caller has already
                // returned by this time.
                using (System.Diagnostics.EventLog l_oEvtMsg = new System.Diagnostics.EventLog("Application"))
                {
                    l_oEvtMsg.Source = "Application";
                    l_oEvtMsg.WriteEntry("OpenPdfWork Error [" + l_oEx.Message + "]", System.Diagnostics.EventLogEntryType.Information);
                }
            }
        }


        /// <summary>
        /// Unpacks the PDF on the calling thread, so decoding and write errors reach the caller,
        /// then hands viewing and cleanup to a background thread so the caller does not wait for
        /// the viewer to close.
        /// </summary>
        private void m_openpdf(string p_strDataFile)
        {
            try
            {
                string l_strExe = m_oTools.getApifmtPdfViewer();
                string l_strFile = Path.GetTempPath() + Guid.NewGuid().ToString() + "_file.pdf";
                JsonHelpers.UnzipInFile(Convert.FromBase64String(p_strDataFile), l_strFile);

                System.Threading.Thread l_oThread = new System.Threading.Thread(delegate ()
                {
                    m_OpenPdfWork(l_strExe, l_strFile);
                });

                // A background thread does not keep the process alive; if the process ends first,
                // the wait and deletion never run.
                l_oThread.IsBackground = true;
                l_oThread.Start();
            }
            catch (Exception l_oEx)
            {
                throw new Exception(l_oEx.Message);
            }
        }

        /// <summary>
        /// Returns a fixed semicolon without contacting the server; the only possible failure is
        /// the token check.
        /// </summary>
        public Public.OdbcTextSeparatorRep OdbcTextSeparator(string serverUrl)
        {
            try
            {
                this.TokenChecking();
                return new Public.OdbcTextSeparatorRep() { separator = ";" };

            }
            catch (Exception l_oEx)
            {
                throw new Exception(l_oEx.Message);
            }


        }

        public WorkExecRep WorkExec(string serverUrl, WorkExecReq p_oWorkExecReq)
        {
            this.TokenChecking();

            WorkExecRep l_oDataRep = new WorkExecRep();

            ApifmtPostWorkReq l_oApifmtPostWorkReq = new ApifmtPostWorkReq();
            string l_strWorkTypeCode = "";
            string[] l_arrParameters = null;
            List<Public.ApifmtWorkType> l_oWorkTypes = null;
            // Fills the request and, through the ref arguments, returns the code, arguments and
            // types used for routing below.
            m_WorkExecReqToApifmtPostWorkReq(serverUrl, p_oWorkExecReq, ref l_oApifmtPostWorkReq, ref l_strWorkTypeCode, ref l_arrParameters, ref l_oWorkTypes);


            string l_strResponse = "";
            string l_strJsonData = this.m_oJsonSerializer.Serialize(l_oApifmtPostWorkReq);
            Internal.ApifmtPostWorkSyncRep l_oApifmtPostWorkRep = null;
            // Same sync rule as GenericWorkExec: a missing file, or one shorter than 102400 Base64
            // characters, goes synchronously while fewer than 20 such calls are running.
            if (((l_oApifmtPostWorkReq.file == null) && (m_iApifmtNbrSyncRun < 20)) || ((l_oApifmtPostWorkReq.file != null) && (l_oApifmtPostWorkReq.file.Length < 102400) && (m_iApifmtNbrSyncRun < 20)))
            {
                // Shared static counter, kept balanced by the finally block even when the request
                // throws.
                Interlocked.Increment(ref m_iApifmtNbrSyncRun);
                try
                {
                    l_strResponse = this.SendRequest(serverUrl + "/DTS/apifmtpostworksync", l_strJsonData, this.Token);
                    l_oApifmtPostWorkRep = this.m_oJsonSerializer.Deserialize<Internal.ApifmtPostWorkSyncRep>(l_strResponse);
                }
                finally
                {
                    Interlocked.Decrement(ref m_iApifmtNbrSyncRun);
                }
            }
            else
            {
                l_strResponse = this.SendRequest(serverUrl + "/DTS/apifmtpostwork", l_strJsonData, this.Token);
                var l_oApifmtPostWorkAsyncRep = this.m_oJsonSerializer.Deserialize<Internal.ApifmtPostWorkRep>(l_strResponse);

                if (l_oApifmtPostWorkAsyncRep.error.number != 0)
                {
                    throw new Exception(l_oApifmtPostWorkAsyncRep.error.description);
                }

                ApifmtFollowWorkReq l_oApifmtFollowWorkReq = new ApifmtFollowWorkReq();
                l_oApifmtFollowWorkReq.idreq = l_oApifmtPostWorkAsyncRep.idreq;
                // The follow body holds only idreq and is reused for every poll.
                l_strJsonData = this.m_oJsonSerializer.Serialize(l_oApifmtFollowWorkReq);

                int l_iCoeffTime = 1;
                int l_iBaseTimeTry = m_oTools.getApifmtBaseTimeTry();
                int l_iMaxTime = 0;
                int l_iTotalTime = 0;
                int l_iNbrExtendToken = 1;

                while (true)
                {
                    Thread.Sleep(l_iCoeffTime * l_iBaseTimeTry * 1000);

                    l_strResponse = this.SendRequest(serverUrl + "/DTS/apifmtfollowwork", l_strJsonData, this.Token);
                    var l_oApifmtFollowWorkRep = this.m_oJsonSerializer.Deserialize<Internal.ApifmtFollowWorkRep>(l_strResponse);
                    if ((l_oApifmtFollowWorkRep.error.number != 0) && (l_oApifmtFollowWorkRep.error.number != 3))
                    {
                        throw new Exception(l_oApifmtFollowWorkRep.error.description);
                    }

                    // Status 2 or 3 ends polling, and the result is copied into the sync reply
                    // shape for the shared handling below.
                    if ((l_oApifmtFollowWorkRep.status == 2) || (l_oApifmtFollowWorkRep.status == 3))
                    {
                        l_oApifmtPostWorkRep = new Internal.ApifmtPostWorkSyncRep();
                        l_oApifmtPostWorkRep.file = l_oApifmtFollowWorkRep.file;
                        l_oApifmtPostWorkRep.error = new Internal.Erreur();
                        l_oApifmtPostWorkRep.error.number = l_oApifmtFollowWorkRep.error.number;
                        l_oApifmtPostWorkRep.error.description = l_oApifmtFollowWorkRep.error.description;
                        l_oApifmtPostWorkRep.trace = l_oApifmtFollowWorkRep.trace;
                        break;
                    }

                    // Same growing-pause timeout as GenericWorkExec, measured in seconds against
                    // the configured response timeout.
                    l_iMaxTime += l_iCoeffTime * l_iBaseTimeTry;
                    if (l_iMaxTime > m_oTools.getApifmtResponseTimeout())
                    {
                        throw new Exception("Apifmt timeout.");
                    }

                    // Refreshes the token after each further 2400 seconds of total waiting.
                    l_iTotalTime += l_iCoeffTime * l_iBaseTimeTry;
                    if (l_iTotalTime > (2400 * l_iNbrExtendToken))
                    {
                        this.RefreshToken(this.m_oTools.getSCASServer_URL());
                        l_iNbrExtendToken++;
                    }

                    l_iCoeffTime++;
                }
            }


            // The trace is returned on success and included in the exception message on failure.
            l_oDataRep.trace = l_oApifmtPostWorkRep.trace;
            if (l_oApifmtPostWorkRep.error.number != 0)
            {
                throw new Exception("Error : [" + l_oApifmtPostWorkRep.error.description + "]" + (string.IsNullOrEmpty(l_oApifmtPostWorkRep.trace) ? "" : " Trace : [" + l_oApifmtPostWorkRep.trace + "]"));
            }

            if (l_strWorkTypeCode == "REMITTANCESLIP" || l_strWorkTypeCode == "BORDEREAU")
            {
                // Remittance slips read the mode from args[3]; the save path is args[4].
                if ((l_arrParameters[3] == "V") || (l_arrParameters[3] == "VL"))
                {
                    this.m_openpdf(l_oApifmtPostWorkRep.file);
                }
                else if ((l_arrParameters[3] == "I") || (l_arrParameters[3] == "IL"))
                {
                    this.m_printfile(l_oApifmtPostWorkRep.file);
                }
                else
                {
                    JsonHelpers.UnzipInFile(Convert.FromBase64String(l_oApifmtPostWorkRep.file), l_arrParameters[4].Replace("\"", ""));
                }
            }
            else if (l_strWorkTypeCode == "PREPA")
            {
                // PREPA unpacks several files into args[1].
                JsonHelpers.UnzipInFiles(Convert.FromBase64String(l_oApifmtPostWorkRep.file), l_arrParameters[1].Replace("\"", ""));
            }
            else if (l_strWorkTypeCode == "DELREJET" || l_strWorkTypeCode == "DELSIGNE")
            {
                // DELREJET and DELSIGNE write the single result file to args[1].
                JsonHelpers.UnzipInFile(Convert.FromBase64String(l_oApifmtPostWorkRep.file), l_arrParameters[1].Replace("\"", ""));
            }
            else if (l_strWorkTypeCode == "BCP_GEN_CERG" || l_strWorkTypeCode == "CONV_FMT_CERG")
            {
                // The CERG works append to args[1] when concatdata is set and the file exists,
                // using the same temporary ".append" file technique as GenericWorkExec.
                if (p_oWorkExecReq.concatdata)
                {
                    string l_strFile = l_arrParameters[1].Replace("\"", "");
                    if (File.Exists(l_strFile))
                    {
                        string l_strAppendFile = l_arrParameters[1].Replace("\"", "") + DateTime.Now.Ticks.ToString() + ".append";
                        JsonHelpers.UnzipInFile(Convert.FromBase64String(l_oApifmtPostWorkRep.file), l_strAppendFile);

                        using (Stream destination = File.OpenWrite(l_strFile))
                        {
                            destination.Seek(0, SeekOrigin.End);
                            using (Stream source = File.OpenRead(l_strAppendFile))
                            {
                                source.CopyTo(destination);
                            }
                        }
                        File.Delete(l_strAppendFile);
                    }
                    else
                    {
                        JsonHelpers.UnzipInFile(Convert.FromBase64String(l_oApifmtPostWorkRep.file), l_arrParameters[1].Replace("\"", ""));
                    }
                }
                else
                {
                    JsonHelpers.UnzipInFile(Convert.FromBase64String(l_oApifmtPostWorkRep.file), l_arrParameters[1].Replace("\"", ""));
                }
            }
            else if (l_strWorkTypeCode == "BCP_SOLDE")
            {
                // BCP_SOLDE writes its result to args[1].
                JsonHelpers.UnzipInFile(Convert.FromBase64String(l_oApifmtPostWorkRep.file), l_arrParameters[1].Replace("\"", ""));
            }
            else if (l_strWorkTypeCode == "UPDATEFILE")
            {
                // UPDATEFILE writes to args[6], so its parameter string needs at least seven
                // parts.
                JsonHelpers.UnzipInFile(Convert.FromBase64String(l_oApifmtPostWorkRep.file), l_arrParameters[6].Replace("\"", ""));
            }
            else if (l_oWorkTypes.FindIndex(delegate (Public.ApifmtWorkType t) { return (t.code == 5); }) != -1)
            {
                if ((l_strWorkTypeCode == "HAA_VISU") || (l_strWorkTypeCode == "HKD_VISU") || (l_strWorkTypeCode == "HTD_VISU") || (l_strWorkTypeCode == "HPD_VISU"))
                {
                    // The four *_VISU partner works unpack several files into args[3].
                    JsonHelpers.UnzipInFiles(Convert.FromBase64String(l_oApifmtPostWorkRep.file), l_arrParameters[3].Replace("\"", ""));
                }
                else if ((l_strWorkTypeCode == "ODBC_TXT_VISU") || (l_strWorkTypeCode == "SQL_FORMULA_VISU") || (l_strWorkTypeCode == "SQL_TABLES_VISU"))
                {
                    switch (l_strWorkTypeCode)
                    {
                        case "SQL_FORMULA_VISU":
                            // SQL_FORMULA_VISU reads the mode from args[2] and saves to args[5].
                            if ((l_arrParameters[2] == "V") || (l_arrParameters[2] == "VL"))
                            {
                                this.m_openpdf(l_oApifmtPostWorkRep.file);
                            }
                            else if ((l_arrParameters[2] == "I") || (l_arrParameters[2] == "IL"))
                            {
                                this.m_printfile(l_oApifmtPostWorkRep.file);
                            }
                            else
                            {
                                JsonHelpers.UnzipInFile(Convert.FromBase64String(l_oApifmtPostWorkRep.file), l_arrParameters[5].Replace("\"", ""));
                            }
                            break;
                        // SQL_TABLES_VISU reads the mode from args[2] and saves to args[3].
                        case "SQL_TABLES_VISU":
                            if ((l_arrParameters[2] == "V") || (l_arrParameters[2] == "VL"))
                            {
                                this.m_openpdf(l_oApifmtPostWorkRep.file);
                            }
                            else if ((l_arrParameters[2] == "I") || (l_arrParameters[2] == "IL"))
                            {
                                this.m_printfile(l_oApifmtPostWorkRep.file);
                            }
                            else
                            {
                                JsonHelpers.UnzipInFile(Convert.FromBase64String(l_oApifmtPostWorkRep.file), l_arrParameters[3].Replace("\"", ""));
                            }
                            break;
                        // ODBC_TXT_VISU reads the mode from args[2] and saves to args[3].
                        case "ODBC_TXT_VISU":
                            if ((l_arrParameters[2] == "V") || (l_arrParameters[2] == "VL"))
                            {
                                this.m_openpdf(l_oApifmtPostWorkRep.file);
                            }
                            else if ((l_arrParameters[2] == "I") || (l_arrParameters[2] == "IL"))
                            {
                                this.m_printfile(l_oApifmtPostWorkRep.file);
                            }
                            else
                            {
                                JsonHelpers.UnzipInFile(Convert.FromBase64String(l_oApifmtPostWorkRep.file), l_arrParameters[3].Replace("\"", ""));
                            }
                            break;
                    }
                }
                else
                {
                    // Other code 5 works read the mode from args[2] and save to args[3]; PL,
                    // accepted when building the request, falls through to saving.
                    if ((l_arrParameters[2] == "V") || (l_arrParameters[2] == "VL"))
                    {
                        this.m_openpdf(l_oApifmtPostWorkRep.file);
                    }
                    else if ((l_arrParameters[2] == "I") || (l_arrParameters[2] == "IL"))
                    {
                        this.m_printfile(l_oApifmtPostWorkRep.file);
                    }
                    else
                    {
                        JsonHelpers.UnzipInFile(Convert.FromBase64String(l_oApifmtPostWorkRep.file), l_arrParameters[3].Replace("\"", ""));
                    }
                }
            }
            else if (l_oWorkTypes.FindIndex(delegate (Public.ApifmtWorkType t) { return (t.code == 7); }) != -1)
            {
                // FLUX_5_ and ACMT024_SEPAMAIL_ results go to args[1].
                if ((l_strWorkTypeCode.StartsWith("FLUX_5_")) || (l_strWorkTypeCode.StartsWith("ACMT024_SEPAMAIL_")))
                {
                    string l_strFile = l_arrParameters[1].Replace("\"", "");
                    // An existing file receives UnzipInFiles and an existing directory receives
                    // UnzipInDirectory; a path that is neither throws, so the target must exist
                    // before the call.
                    if (File.Exists(l_strFile))
                    {
                        JsonHelpers.UnzipInFiles(Convert.FromBase64String(l_oApifmtPostWorkRep.file), l_strFile);
                    }
                    else if (Directory.Exists(l_strFile))
                    {
                        JsonHelpers.UnzipInDirectory(Convert.FromBase64String(l_oApifmtPostWorkRep.file), l_strFile);
                    }
                    else
                    {
                        throw new Exception("[" + l_strFile + "] is not a file or directory.");
                    }
                }
                else
                {
                    throw new Exception(String.Format("Work {0} for project {1} of product {2} must to be used by GenericWorkExec function.", p_oWorkExecReq.work, p_oWorkExecReq.project, p_oWorkExecReq.product.ToString()));
                }
            }
            else
            {
                throw new Exception(String.Format("Work {0} for project {1} of product {2} must to be used by GenericWorkExec function.", p_oWorkExecReq.work, p_oWorkExecReq.project, p_oWorkExecReq.product.ToString()));
            }

            return l_oDataRep;
        }

        /// <summary>
        /// Writes thirteen appSettings values into the configuration file that belongs to this
        /// assembly and saves only the modified entries. Every key must already exist in the file,
        /// because each is reached through the Settings indexer and its Value set directly.
        /// </summary>
        public void SetConfigFile(ConfigFileReq p_oReq)
        {
            // Using the assembly location opens the configuration file that sits next to this
            // library.
            var l_oConfig = System.Configuration.ConfigurationManager.OpenExeConfiguration(this.GetType().Assembly.Location);
            var l_oAppSettings = (System.Configuration.AppSettingsSection)l_oConfig.GetSection("appSettings");
            l_oAppSettings.Settings["securitylevel"].Value = p_oReq.securitylevel;
            l_oAppSettings.Settings["http_servicehost_SCASServer"].Value = p_oReq.http_servicehost_SCASServer;
            l_oAppSettings.Settings["https_servicehost_SCASServer"].Value = p_oReq.https_servicehost_SCASServer;
            l_oAppSettings.Settings["http_servicehost_SCDTSServer"].Value = p_oReq.http_servicehost_SCDTSServer;
            l_oAppSettings.Settings["https_servicehost_SCDTSServer"].Value = p_oReq.https_servicehost_SCDTSServer;
            l_oAppSettings.Settings["http_servicehost_SCPSServer"].Value = p_oReq.http_servicehost_SCPSServer;
            l_oAppSettings.Settings["https_servicehost_SCPSServer"].Value = p_oReq.https_servicehost_SCPSServer;
            l_oAppSettings.Settings["AutoGenerateCertificate"].Value = p_oReq.autogeneratecertificate;
            l_oAppSettings.Settings["SerialNumber"].Value = p_oReq.serialnumber;
            l_oAppSettings.Settings["ApifmtResponseTimeout"].Value = p_oReq.apifmtresponsetimeout;
            l_oAppSettings.Settings["ApifmtBaseTimeTry"].Value = p_oReq.apifmtbasetimetry;
            l_oAppSettings.Settings["ApifmtPdfViewer"].Value = p_oReq.apifmtpdfviewer;
            l_oAppSettings.Settings["ApifmtPrinter"].Value = p_oReq.apifmtprinter;
            l_oConfig.Save(System.Configuration.ConfigurationSaveMode.Modified);
        }

        /// <summary>
        /// Posts a zipped transaction file with its origin, count, mode and enrichment, and returns
        /// the job id. Every failure is rethrown with the "Pay Post Trn" prefix.
        /// </summary>
        public Public.PayPostTrnRep PayPostTrn(string serverUrl, PayPostTrnReq p_oReq)
        {
            try
            {
                this.TokenChecking();

                PayPostTrnReqInt l_oPayPostTrnReq = new PayPostTrnReqInt();
                l_oPayPostTrnReq.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_oReq.filepath)));
                l_oPayPostTrnReq.origin = p_oReq.origin;
                l_oPayPostTrnReq.nbroftrn = p_oReq.nbroftrn;
                // An empty or missing mode is sent as "APPLICANT".
                l_oPayPostTrnReq.mode = string.IsNullOrEmpty(p_oReq.mode) ? "APPLICANT" : p_oReq.mode;
                l_oPayPostTrnReq.enrichment = p_oReq.enrichment;

                string l_strJsonData = this.m_oJsonSerializer.Serialize(l_oPayPostTrnReq);
                string l_strResponse = this.SendRequest(serverUrl + "/DTSPAY/payposttrn", l_strJsonData, this.Token);
                var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.PayPostTrnRep>(l_strResponse);

                if (l_oDataRep.error.number != 0)
                {
                    throw new Exception("Pay Post Trn : " + l_oDataRep.error.description);
                }

                return new Public.PayPostTrnRep()
                {
                    idjob = l_oDataRep.idjob
                };
            }
            catch (Exception l_oEx)
            {
                throw new Exception("Pay Post Trn : " + l_oEx.Message);
            }
        }


        /// <summary>
        /// Follows a payment batch. When the reply carries a file, it is decompressed to &lt;temp
        /// folder&gt;\&lt;idjob&gt;.json, overwriting any earlier copy, and that path is returned;
        /// otherwise filepath stays unset. The caller is responsible for the file afterwards.
        /// </summary>
        public Public.PayFollowBatchRep PayFollowBatch(string serverUrl, PayFollowBatchReq p_oReq)
        {
            try
            {
                this.TokenChecking();

                string l_strJsonData = this.m_oJsonSerializer.Serialize(p_oReq);
                string l_strResponse = this.SendRequest(serverUrl + "/DTSPAY/followbatch", l_strJsonData, this.Token);
                var l_oResp = this.m_oJsonSerializer.Deserialize<Internal.PayFollowBatchRep>(l_strResponse);

                if (l_oResp.error.number != 0)
                {
                    throw new Exception("Pay Follow Batch : " + l_oResp.error.description);
                }

                var l_oDataRep = new Public.PayFollowBatchRep();

                if (!string.IsNullOrEmpty(l_oResp.file))
                {
                    string l_strFile = Path.GetTempPath() + p_oReq.idjob + ".json";
                    JsonHelpers.UnGzipInFile(Convert.FromBase64String(l_oResp.file), l_strFile);
                    l_oDataRep.filepath = l_strFile;
                }

                l_oDataRep.idjob = l_oResp.idjob;
                l_oDataRep.message = l_oResp.message;

                return l_oDataRep;
            }
            catch (Exception l_oEx)
            {
                throw new Exception("Pay Follow Batch : " + l_oEx.Message);
            }
        }


        /// <summary>
        /// Returns the job id and transaction list from the reply, with every failure prefixed by
        /// the method's label.
        /// </summary>
        public Public.PayFollowTrnInXrtSolutionsRep PayFollowTrnInXrtSolutions(string serverUrl, PayFollowTrnInXrtSolutionsReq p_oReq)
        {
            try
            {
                this.TokenChecking();

                string l_strJsonData = this.m_oJsonSerializer.Serialize(p_oReq);
                string l_strResponse = this.SendRequest(serverUrl + "/DTSPAY/followtrninxrtsolutions", l_strJsonData, this.Token);
                var l_oResp = this.m_oJsonSerializer.Deserialize<Internal.PayFollowTrnInXrtSolutionsRep>(l_strResponse);

                if (l_oResp.error.number != 0)
                {
                    throw new Exception("Pay Follow Trn In Xrt Solutions : " + l_oResp.error.description);
                }

                return new Public.PayFollowTrnInXrtSolutionsRep()
                {
                    idjob = l_oResp.idjob,
                    transactions = l_oResp.transactions
                };

            }
            catch (Exception l_oEx)
            {
                throw new Exception("Pay Follow Trn In Xrt Solutions : " + l_oEx.Message);
            }
        }


        /// <summary>
        /// Returns the transaction code and issuing agent BIC for the request, with every failure
        /// rewrapped under one prefix.
        /// </summary>
        public Public.SxaCodetrnIssuingagentbicRep GetSxaCodetrnIssuingagentbic(string serverUrl, SxaCodetrnIssuingagentbicReq p_oReq)
        {
            try
            {
                this.TokenChecking();

                string l_strJsonData = this.m_oJsonSerializer.Serialize(p_oReq);
                string l_strResponse = this.SendRequest(serverUrl + "/DTSPAY/sxacodetrnissuingagentbic", l_strJsonData, this.Token);
                var l_oResp = this.m_oJsonSerializer.Deserialize<Internal.SxaCodetrnIssuingagentbicRep>(l_strResponse);

                if (l_oResp.error.number != 0)
                {
                    throw new Exception("Get Sxa Codetrn Issuingagentbic : " + l_oResp.error.description);
                }

                return new Public.SxaCodetrnIssuingagentbicRep()
                {
                    codetrn = l_oResp.codetrn,
                    issuingagentbic = l_oResp.issuingagentbic
                };
            }
            catch (Exception l_oEx)
            {
                throw new Exception("Get Sxa Codetrn Issuingagentbic : " + l_oEx.Message);
            }
        }


        /// <summary>
        /// Returns session code, connection code and paraph file id, with every failure rewrapped
        /// under one prefix.
        /// </summary>
        public Public.FrpSessionConnInfoRep GetFrpSessionConnInfo(string serverUrl, FrpSessionConnInfoReq p_oReq)
        {
            try
            {
                this.TokenChecking();

                string l_strJsonData = this.m_oJsonSerializer.Serialize(p_oReq);
                string l_strResponse = this.SendRequest(serverUrl + "/DTSPAY/frpsessionconninfo", l_strJsonData, this.Token);
                var l_oResp = this.m_oJsonSerializer.Deserialize<Internal.FrpSessionConnInfoRep>(l_strResponse);

                if (l_oResp.error.number != 0)
                {
                    throw new Exception("Get Frp Session Connexion Info : " + l_oResp.error.description);
                }

                return new Public.FrpSessionConnInfoRep()
                {
                    sessioncode = l_oResp.sessioncode,
                    connectioncode = l_oResp.connectioncode,
                    paraphfileid = l_oResp.paraphfileid
                };
            }
            catch (Exception l_oEx)
            {
                throw new Exception("Get Frp Session Connexion Info : " + l_oEx.Message);
            }
        }

        /// <summary>
        /// Translates one value through a transcoding table and returns only outvalue.
        /// </summary>
        public Public.TranscoTranslateRep TranscoTranslate(string serverUrl, TranscoTranslateReq p_oReq)
        {
            this.TokenChecking();

            string l_strJsonData = this.m_oJsonSerializer.Serialize(p_oReq);
            string l_strResponse = this.SendRequest(serverUrl + "/Transco/correspondancetranslate", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.CorrespondanceTranslateRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception("Transco Translate : " + l_oDataRep.error.description);
            }

            return new Public.TranscoTranslateRep()
            {
                outvalue = l_oDataRep.outvalue
            };
        }

        /// <summary>
        /// Deletes a single correspondence by wrapping invalue in a one-item list, the form the
        /// delete endpoint expects.
        /// </summary>
        public void TranscoDel(string serverUrl, TranscoDelReq p_oReq)
        {
            this.TokenChecking();

            TranscoDelReqInt l_oDataReq = new TranscoDelReqInt();
            l_oDataReq.tablename = p_oReq.tablename;
            l_oDataReq.correspondanceslist = new List<string>();
            l_oDataReq.correspondanceslist.Add(p_oReq.invalue);

            string l_strJsonData = this.m_oJsonSerializer.Serialize(l_oDataReq);
            string l_strResponse = this.SendRequest(serverUrl + "/Transco/correspondancedelete", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.CorrespondanceDeleteRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception("Transco Del : " + l_oDataRep.error.description);
            }
        }

        /// <summary>
        /// The error message adds a hint about duplicates because a create fails when the input
        /// value already exists.
        /// </summary>
        public void TranscoAdd(string serverUrl, TranscoAddReq p_oReq)
        {
            this.TokenChecking();

            string l_strJsonData = this.m_oJsonSerializer.Serialize(p_oReq);
            string l_strResponse = this.SendRequest(serverUrl + "/Transco/correspondancecreate", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.CorrespondanceCreateRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception("Transco Add : " + l_oDataRep.error.description + " . Please check if the input value does not already exist.");
            }
        }

        /// <summary>
        /// Returns currencies as an object array, or null when the reply has none.
        /// </summary>
        public Public.CurrencyListRep CurrencyList(string serverUrl)
        {
            this.TokenChecking();

            string l_strJsonData = "";
            string l_strResponse = this.SendRequest(serverUrl + "/DTSSIGN/currencylist", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.CurrencyListRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception(l_oDataRep.error.description);
            }

            var l_oData = new Public.CurrencyListRep();
            if (l_oDataRep.currencies != null)
            {
                object[] l_oCurrencies = new object[l_oDataRep.currencies.Count];
                l_oDataRep.currencies.ToArray().CopyTo(l_oCurrencies, 0);
                l_oData.currencies = l_oCurrencies;
            }
            else
            {
                l_oData.currencies = null;
            }

            return l_oData;
        }

        /// <summary>
        /// Sends the request object as given and returns only the new file id.
        /// </summary>
        public Public.PayManageFileAddFileRep PayManageFileAddFile(string serverUrl, PayManageFileAddFileReq p_oReq)
        {
            this.TokenChecking();

            string l_strJsonData = this.m_oJsonSerializer.Serialize(p_oReq);
            string l_strResponse = this.SendRequest(serverUrl + "/DTSPAY/paymanagefileaddfile", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.PayManageFileAddFileRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception("Pay Manage File AddFile : " + l_oDataRep.error.description);
            }

            return new Public.PayManageFileAddFileRep()
            {
                fileid = l_oDataRep.fileid
            };
        }

        /// <summary>
        /// Returns only the afresult field from the check.
        /// </summary>
        public Public.PayManageFileCheckAfRep PayManageFileCheckAf(string serverUrl, PayManageFileCheckAfReq p_oReq)
        {
            this.TokenChecking();

            string l_strJsonData = this.m_oJsonSerializer.Serialize(p_oReq);
            string l_strResponse = this.SendRequest(serverUrl + "/DTSPAY/paymanagefilecheckaf", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.PayManageFileCheckAfRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception("Pay Manage File Check Af : " + l_oDataRep.error.description);
            }

            return new Public.PayManageFileCheckAfRep()
            {
                afresult = l_oDataRep.afresult
            };
        }

        /// <summary>
        /// Sends "{}" rather than an empty body, then copies workflows into an object array or
        /// leaves them null.
        /// </summary>
        public Public.WorkflowListRep WorkflowList(string serverUrl)
        {
            this.TokenChecking();

            string l_strJsonData = "{}";
            string l_strResponse = this.SendRequest(serverUrl + "/DTSPAY/workflowlist", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.WorkflowListRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception(l_oDataRep.error.description);
            }

            var l_oData = new Public.WorkflowListRep();
            if (l_oDataRep.workflows != null)
            {
                object[] l_oWorkflow = new object[l_oDataRep.workflows.Count];
                l_oDataRep.workflows.ToArray().CopyTo(l_oWorkflow, 0);
                l_oData.workflows = l_oWorkflow;
            }
            else
            {
                l_oData.workflows = null;
            }

            return l_oData;
        }

        /// <summary>
        /// Also sends "{}", and copies flows and budgets separately, so either may be null.
        /// </summary>
        public Public.PrevisionFlowBudgetRep PrevisionFlowBudget(string serverUrl)
        {
            this.TokenChecking();

            string l_strJsonData = "{}";
            string l_strResponse = this.SendRequest(serverUrl + "/DTSPAY/previsionflowbudget", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.PrevisionFlowBudgetRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception(l_oDataRep.error.description);
            }

            var l_oData = new Public.PrevisionFlowBudgetRep();
            if (l_oDataRep.flows != null)
            {
                object[] l_oFlows = new object[l_oDataRep.flows.Count];
                l_oDataRep.flows.ToArray().CopyTo(l_oFlows, 0);
                l_oData.flows = l_oFlows;
            }
            else
            {
                l_oData.flows = null;
            }

            if (l_oDataRep.budgets != null)
            {
                object[] l_oBudgets = new object[l_oDataRep.budgets.Count];
                l_oDataRep.budgets.ToArray().CopyTo(l_oBudgets, 0);
                l_oData.budgets = l_oBudgets;
            }
            else
            {
                l_oData.budgets = null;
            }

            return l_oData;
        }

        /// <summary>
        /// Returns the stored key string exactly as the server sent it.
        /// </summary>
        public Public.CryptKeyGetRep CryptKeyGet(string serverUrl)
        {
            this.TokenChecking();

            string l_strJsonData = "";
            string l_strResponse = this.SendRequest(serverUrl + "/Environment/umdatacryptkeyget", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.CryptKeyGetRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception("Crypt Key Get : " + l_oDataRep.error.description);
            }

            return new Public.CryptKeyGetRep()
            {
                cryptkey = l_oDataRep.cryptkey
            };
        }

        /// <summary>
        /// Only the error number is checked; nothing from the reply is returned.
        /// </summary>
        public void CryptKeySet(string serverUrl, CryptKeySetReq p_oReq)
        {
            this.TokenChecking();

            string l_strJsonData = this.m_oJsonSerializer.Serialize(p_oReq);
            string l_strResponse = this.SendRequest(serverUrl + "/Environment/umdatacryptkeyset", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.CryptKeySetRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception("Crypt Key Set : " + l_oDataRep.error.description);
            }
        }

        /// <summary>
        /// The file's text is sent as the request body exactly as read, without parsing or
        /// re-serializing, so it must already be the JSON the endpoint expects.
        /// </summary>
        public Public.ImportWhiteThdPartRep ImportWhiteThdPart(string serverUrl, ImportWhiteThdPartReq p_oReq)
        {
            this.TokenChecking();

            string l_strJsonData = File.ReadAllText(p_oReq.filepath);
            string l_strResponse = this.SendRequest(serverUrl + "/DTSAF/whitethdpartimport", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.ThdPartImportRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception("Import White ThdPart : " + l_oDataRep.error.description);
            }

            // Counts of created and modified entries, read from the reply's iNbOfCrea and iNbOfMod
            // members.
            return new Public.ImportWhiteThdPartRep()
            {
                nbofcrea = l_oDataRep.iNbOfCrea,
                nbofmod = l_oDataRep.iNbOfMod
            };
        }

        /// <summary>
        /// Only the file name without its folder is sent, along with the zipped, Base64-encoded
        /// content and the signing options, and the server's id is returned.
        /// </summary>
        public Public.SignAddSendFileRep SignAddSendFile(string serverUrl, SignAddSendFileReq p_oReq)
        {
            this.TokenChecking();

            SignAddSendFileReqInt l_oDataReq = new SignAddSendFileReqInt();
            l_oDataReq.application = p_oReq.application;
            l_oDataReq.reference = p_oReq.reference;
            l_oDataReq.connectioncode = p_oReq.connectioncode;
            l_oDataReq.sessioncode = p_oReq.sessioncode;
            l_oDataReq.useinternalworkflow = p_oReq.useinternalworkflow;
            l_oDataReq.filename = Path.GetFileName(p_oReq.filename);
            l_oDataReq.filedata = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllBytes(p_oReq.filename)));

            string l_strJsonData = this.m_oJsonSerializer.Serialize(l_oDataReq);
            string l_strResponse = this.SendRequest(serverUrl + "/DTSSIGN/signaddsendfile", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.SignAddSendFileRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception("Import SignAdd SendFile : " + l_oDataRep.error.description);
            }

            return new Public.SignAddSendFileRep()
            {
                id = l_oDataRep.id
            };
        }

        /// <summary>
        /// Returns refusals, rejects, rid and state unchanged from the reply.
        /// </summary>
        public Public.SignAddFollowFileRep SignAddFollowFile(string serverUrl, SignAddFollowFileReq p_oReq)
        {
            this.TokenChecking();

            string l_strJsonData = this.m_oJsonSerializer.Serialize(p_oReq);
            string l_strResponse = this.SendRequest(serverUrl + "/DTSSIGN/signaddfollowfile", l_strJsonData, this.Token);
            var l_oDataRep = this.m_oJsonSerializer.Deserialize<Internal.SignAddFollowFileRep>(l_strResponse);

            if (l_oDataRep.error.number != 0)
            {
                throw new Exception("Import SignAdd FollowFile : " + l_oDataRep.error.description);
            }

            return new Public.SignAddFollowFileRep()
            {
                refusals = l_oDataRep.refusals,
                rejects = l_oDataRep.rejects,
                rid = l_oDataRep.rid,
                state = l_oDataRep.state
            };
        }

    }
}

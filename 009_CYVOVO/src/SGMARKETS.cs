/*
 * Pulls intraday MT942 account statements from the SGMARKETS reporting API, hands each one to the
 * statement importer for conversion to JSON, and reads or writes the API settings in the
 * CYVOVOCONFIG tables. GetFileToIntrdayImp drives a run: GetConfig loads the settings through the
 * ADODB connection string in DsnFi, m_GetGenerateToken trades the client id and secret for a
 * bearer token, m_GetAllReportId searches report ids for the configured accounts, and
 * m_GetReportIdData downloads each report. Both report calls sign a digest of the request with the
 * RSA key from a certificate file and send it as a detached JWS header. SetConfig rewrites, in one
 * transaction, the rows that GetConfig reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web.Script.Serialization;
namespace CYVOVO
{
    /// <summary>
    /// Keeps no state between calls beyond the three properties and Debug. Every public call opens
    /// its own database connection, and every HTTP call installs the server certificate callback on
    /// the static ServicePointManager, which affects the whole process.
    /// </summary>
    public class SGMARKETS
    {
        /// <summary>
        /// When true, each method writes its errors, and GetFileToIntrdayImp its importer failures,
        /// to the console before rethrowing. Nothing else changes.
        /// </summary>
        public bool Debug = false;
        /// <summary>
        /// ADODB connection string. GetConfig and SetConfig open it, and GetFileToIntrdayImp passes
        /// it on to the statement importer for each report.
        /// </summary>
        public string DsnFi
        {
            get;
            set;
        }
        /// <summary>
        /// Not read here. GetFileToIntrdayImp copies it unchanged into each importer instance.
        /// </summary>
        public Int16 DsnFiType
        {
            get;
            set;
        }
        public string Product
        {
            get;
            set;
        }
        /// <summary>
        /// Gets an OAuth2 client-credentials access token from the auth URL. Its only output is the
        /// access_token string, which the two report methods send as a Bearer header. Any HTTP or
        /// parse failure becomes an exception whose message is the server body or the original
        /// message.
        /// </summary>
        private string
        m_GetGenerateToken(string p_strBaseUrlAuth, string p_strClientId, string p_strClientSecret)
        {
            var strToken = "";
            try
            {
                // Sets a global, process-wide callback that accepts a server certificate only when
                // the TLS layer reports no policy errors. It replaces any callback set earlier,
                // including the one set by the other methods here.
                ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(
                        delegate (object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
                        {
                            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                        }
                    );

                // Form-encoded body with the grant type and the requested scopes. It is sent as
                // ASCII bytes, so its length in bytes equals its length in characters, and that
                // value is what ContentLength gets.
                var strData = "grant_type=client_credentials&scope=openid profile api.cash-intraday-statements-sandbox.v1";
                var http = (HttpWebRequest)WebRequest.Create(p_strBaseUrlAuth);
                // Basic authentication is the Base64 of the UTF-8 bytes of
                // "clientId:clientSecret". A colon inside the client id would shift where the
                // server splits the pair.
                http.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(p_strClientId + ":" + p_strClientSecret)));
                http.Method = "POST";
                var encoding = new ASCIIEncoding();
                byte[] postDataBytes = encoding.GetBytes(strData);
                http.ContentType = "application/x-www-form-urlencoded";
                http.ContentLength = postDataBytes.Length;
                // The body must be fully written before GetResponse is called. GetResponse sends
                // the request and throws a WebException for any non-success status.
                using (var st = http.GetRequestStream())
                {
                    st.Write(postDataBytes, 0, postDataBytes.Length);
                    st.Close();
                }
                var response = (HttpWebResponse)http.GetResponse();
                // Chooses the decoder from the response charset. "utf-8" starts with "utf" and has
                // '8' at index 4, so it gives UTF-8. "utf-16" has no '8', and "ISO-8859-1" does
                // not start with "utf", so both fall back to ASCII. A missing charset defaults to
                // UTF-8.
                var strCharacterSet = response.CharacterSet;
                Encoding encoder = null;
                if (!string.IsNullOrEmpty(strCharacterSet))
                {
                    encoder = strCharacterSet.StartsWith("utf", StringComparison.InvariantCultureIgnoreCase) && strCharacterSet.IndexOf("8") > 0 ? System.Text.Encoding.UTF8 : System.Text.Encoding.ASCII;
                }
                else
                {
                    encoder = System.Text.Encoding.UTF8;
                }
                using (var reader = new StreamReader(response.GetResponseStream(), encoder))
                {
                    var strResult = reader.ReadToEnd();
                    try
                    {
                        var serializer = new JavaScriptSerializer();
                        // JavaScriptSerializer maps the JSON fields onto SG_TOKEN by name. Only
                        // access_token is read.
                        var jsonToken = serializer.Deserialize<SG_TOKEN>(strResult);
                        strToken = jsonToken.access_token;
                    }
                    catch (Exception e)
                    {
                        if (Debug) Console.WriteLine(String.Format("SgMarketsGenerateToken -> DeserializeObject Json SG_TOKEN Exception=[{0}]", e.Message));
                        // If the body cannot be parsed as a token, the raw body text becomes the
                        // exception message, so the caller still sees the server's reply. An empty
                        // body rethrows the parse error instead.
                        if (strResult != "")
                            throw new Exception(strResult);
                        else
                            throw e;
                    }
                }
            }
            catch (WebException e)
            {
                // Transport failures and error statuses from the auth server arrive here. Only the
                // message is kept in the new exception. Because it is thrown from a catch clause,
                // it leaves the method directly and is not logged a second time by the catch
                // below.
                if (Debug) Console.WriteLine(String.Format("{1:HH:mm:ss.fffffff} SgMarketsGenerateToken -> WebException=[{0}]", e.Message, DateTime.Now));
                throw new Exception(e.Message);
            }
            catch (Exception e)
            {
                if (Debug) Console.WriteLine(String.Format("SgMarketsGenerateToken -> Exception=[{0}]", e.Message));
                // Catches everything else thrown in the try, including the exceptions rethrown by
                // the inner parse handler. "throw e" resets the stack trace to this line.
                throw e;
            }
            // Reached only when the request and the parse both succeeded.
            return strToken;
        }
        /// <summary>
        /// Looks up a certificate by serial number. It searches the AddressBook store first and the
        /// personal (My) store only if the first has no match. The first match wins, and null is
        /// returned when neither store has it.
        /// </summary>
        private X509Certificate2
        m_GetCert(string p_strSerialNumber, string p_strStoreLocation)
        {
            // Only the exact, case-sensitive text "LocalMachine" selects the machine stores. Any
            // other value, null included, selects the current user's stores.
            X509Store storeAddressBook = new X509Store(StoreName.AddressBook, string.Compare(p_strStoreLocation, "LocalMachine") == 0 ? StoreLocation.LocalMachine : StoreLocation.CurrentUser);
            X509Store storeOwnCertificate = new X509Store(StoreName.My, string.Compare(p_strStoreLocation, "LocalMachine") == 0 ? StoreLocation.LocalMachine : StoreLocation.CurrentUser);
            X509Certificate2 Cert = null;
            storeAddressBook.Open(OpenFlags.ReadOnly);
            for (var i = 0; i < storeAddressBook.Certificates.Count; i++)
            {
                // SerialNumber is the hex form of the certificate serial. The comparison ignores
                // case, so "0a1b" matches "0A1B", but separators or spaces in the input would
                // never match.
                if (string.Compare(storeAddressBook.Certificates[i].SerialNumber, p_strSerialNumber, true) == 0)
                {
                    Cert = storeAddressBook.Certificates[i];
                    break;
                }
            }
            storeAddressBook.Close();
            // The personal store is opened only when the AddressBook search found nothing, so a
            // certificate in both stores is taken from AddressBook.
            if (Cert == null)
            {
                storeOwnCertificate.Open(OpenFlags.ReadOnly);
                for (var i = 0; i < storeOwnCertificate.Certificates.Count; i++)
                {
                    if (string.Compare(storeOwnCertificate.Certificates[i].SerialNumber, p_strSerialNumber, true) == 0)
                    {
                        Cert = storeOwnCertificate.Certificates[i];
                        break;
                    }
                }
                storeOwnCertificate.Close();
            }
            return Cert;
        }
        /// <summary>
        /// Downloads the content of one report by id with a signed GET and returns the body as
        /// text. GetFileToIntrdayImp writes that text to an .mt942 file.
        /// </summary>
        private string
        m_GetReportIdData(string p_strBaseUrl, string p_strReportId, string p_strCertFile, string p_strPwd, string p_strKid, string p_strToken)
        {
            var strFile = "";
            try
            {
                ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(
                        delegate (object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
                        {
                            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                        }
                    );
                var strApiUrl = p_strBaseUrl + "/cash-management/reporting/intraday-statements/v1/reports/" + p_strReportId;
                var http = (HttpWebRequest)WebRequest.Create(strApiUrl);
                http.Headers.Add("Authorization", "Bearer " + p_strToken);
                // A fresh GUID per request. It is also part of the signed digest, so it has to be
                // added before the signature is computed.
                http.Headers.Add("X-Request-Id", Guid.NewGuid().ToString());
                // UTC time with milliseconds and a literal 'T' and 'Z'. The invariant culture
                // keeps the digits and separators the same on every machine locale. The digest
                // reads this value back from the header, so the two cannot differ.
                http.Headers.Add("X-Request-Timestamp", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture));

                /*********************************/
                /* To Easy to Run RALDEVIO on ControlM*/
                /* Copy Certification on ...     */
                /*********************************/
                var strDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\XRT\CERTIF";
                // Certificate files are always read from the common application data folder under
                // RALDEVIO\CERTIF; only the file name comes from configuration. The folder is
                // created if absent, and a missing file stops the request.
                if (!Directory.Exists(strDir))
                    Directory.CreateDirectory(strDir);
                // The full path is CommonApplicationData, then XRT\CERTIF, then the configured
                // file name. Only that file name comes from configuration.
                var strCertFile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\XRT\CERTIF\" + p_strCertFile;
                if (!File.Exists(strCertFile))
                    throw new Exception("File [" + strCertFile + "] does not exist.");
                var flags = X509KeyStorageFlags.Exportable;
                var cert = new X509Certificate2(strCertFile, p_strPwd, flags);
                // The private key must be held by RSACryptoServiceProvider, or the cast throws.
                // Its parameters, private part included, are copied into a new RSA instance that
                // Jose.JWT.Encode uses to sign.
                var rsaParameters = ((RSACryptoServiceProvider)cert.PrivateKey).ExportParameters(true);
                var rsa = RSA.Create();
                rsa.ImportParameters(rsaParameters);
                // The JWS header names the RS256 algorithm and the configured key id, so the
                // server can pick the matching public key to verify with.
                var headers = new Dictionary<string, object>()
                                {
                                    { "alg", "RS256" }, { "kid", p_strKid }
                                };
                var strSignatureJwt = Jose.JWT.Encode("GET" + strApiUrl + http.Headers["X-Request-Timestamp"] + "0" + http.Headers["X-Request-Id"], rsa, Jose.JwsAlgorithm.RS256, headers);
                // The compact JWS has the form header.payload.signature. Keeping everything up to
                // and including the first dot, plus everything from the last dot on, drops the
                // payload. For example, "aaa.bbb.ccc" becomes "aaa..ccc", a detached signature
                // that the server checks against its own rebuilt digest.
                var dotPosition = strSignatureJwt.IndexOf(".");
                var lastDotPosition = strSignatureJwt.LastIndexOf(".");
                http.Headers.Add("X-JWS-Signature", strSignatureJwt.Substring(0, dotPosition + 1) + strSignatureJwt.Substring(lastDotPosition));
                http.Method = "GET";
                // Must stay 0 to match the "0" in the signed digest.
                http.ContentLength = 0;
                var response = (HttpWebResponse)http.GetResponse();
                // Same charset rule as in the token request: UTF-8 when the charset starts with
                // "utf" and contains '8', ASCII for any other named charset, UTF-8 when none is
                // given.
                var strCharacterSet = response.CharacterSet;
                Encoding encoder = null;
                if (!string.IsNullOrEmpty(strCharacterSet))
                {
                    encoder = strCharacterSet.StartsWith("utf", StringComparison.InvariantCultureIgnoreCase) && strCharacterSet.IndexOf("8") > 0 ? System.Text.Encoding.UTF8 : System.Text.Encoding.ASCII;
                }
                else
                {
                    encoder = System.Text.Encoding.UTF8;
                }
                using (var reader = new StreamReader(response.GetResponseStream(), encoder))
                {
                    strFile = reader.ReadToEnd();
                }
            }
            catch (WebException e)
            {
                if (Debug) Console.WriteLine(String.Format("{1:HH:mm:ss.fffffff} SgMarketsGetAllReportId -> WebException=[{0}]", e.Message, DateTime.Now));
                // ProtocolError with a response means the server answered with an error status.
                // Its body is read so the server's error text reaches the caller. Timeouts, name
                // resolution and TLS failures go to the else branch.
                if (e.Status == WebExceptionStatus.ProtocolError && e.Response != null)
                {
                    var resp = (HttpWebResponse)e.Response;
                    // For 403, 401 and 400 the body is parsed as SG_ERROR (title, status, detail),
                    // and the text built from those fields or the raw body becomes the exception
                    // message.
                    if (resp.StatusCode == System.Net.HttpStatusCode.Forbidden || resp.StatusCode == System.Net.HttpStatusCode.Unauthorized || resp.StatusCode == System.Net.HttpStatusCode.BadRequest)
                    {
                        using (var stream = resp.GetResponseStream())
                        {
                            using (var sr = new StreamReader(stream))
                            {
                                var strResult = sr.ReadToEnd();
                                try
                                {
                                    var serializer = new JavaScriptSerializer();
                                    var jsonError = serializer.Deserialize<SG_ERROR>(strResult);
                                    throw new Exception(jsonError.title + " / " + jsonError.status.ToString() + " / " + jsonError.detail);
                                }
                                catch (Exception error)
                                {
                                    if (Debug) Console.WriteLine(String.Format("SgMarketsGetReportIdData -> DeserializeObject Json SG_ERROR Exception=[{0}]", error.Message));
                                    if (strResult != "")
                                        throw new Exception(strResult);
                                    else
                                        throw error;
                                }
                            }
                        }
                    }
                    else
                    {
                        // For any other error status, the raw body becomes the message when it is
                        // not empty, and otherwise the WebException message does.
                        using (var stream = resp.GetResponseStream())
                        {
                            using (var sr = new StreamReader(stream))
                            {
                                var strResult = sr.ReadToEnd();
                                if (strResult != "")
                                    throw new Exception(strResult);
                                else
                                    throw new Exception(e.Message);
                            }
                        }
                    }
                }
                else
                {
                    // Failures with no HTTP response keep only the WebException message.
                    throw new Exception(e.Message);
                }
            }
            catch (Exception e)
            {
                if (Debug) Console.WriteLine(String.Format("SgMarketsGetReportIdData -> Exception=[{0}]", e.Message));
                // Reached only for exceptions thrown in the try body, such as a missing
                // certificate file or a failed key cast. Exceptions rethrown from the WebException
                // handler above leave the method without passing here.
                throw e;
            }
            return strFile;
        }

        /// <summary>
        /// Builds the inside of a JSON string array from account numbers by wrapping each one in
        /// double quotes and joining them with commas. For example, ["111","222"] becomes
        /// "111","222" with the quotes. An empty list gives an empty string, which yields [] in the
        /// caller. Values are not escaped.
        /// </summary>
        private string
        m_FormatListAcct(List<string> p_listOfAcct)
        {
            var strListAcct = "";
            for (var i = 0; i < p_listOfAcct.Count; i++)
            {
                // The first element gets no leading comma, which is why index 0 is handled apart.
                if (i == 0)
                    strListAcct = '\"' + p_listOfAcct[i] + '\"';
                else
                    strListAcct = strListAcct + ",\"" + p_listOfAcct[i] + '\"';
            }
            return strListAcct;
        }

        /// <summary>
        /// Posts a signed search for the intraday reports of the configured accounts over a window
        /// of up to four hours on the given day, and returns the report ids in the order the server
        /// lists them. No match, or a missing reports array, gives an empty list.
        /// </summary>
        private List<string>
        m_GetAllReportId(string p_strBaseUrl, string p_strListAcct, string p_strStartDate, string p_strCertFile, string p_strPwd, string p_strKid, string p_strToken)
        {
            var listOfReports = new List<string>();
            try
            {
                ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(
                        delegate (object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
                        {
                            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                        }
                    );
                // The account setting is split on ';', for example "111;222" into two accounts.
                // Empty parts are kept, so an empty setting gives one empty account number, sent
                // as "".
                var listAcct = new List<string>(p_strListAcct.Split(';'));
                var arrayDate = p_strStartDate.Split('-');
                // The start date is split on '-' and its three parts read as day, month and
                // year. For example, "DD-MM-YYYY" gives that local date. The input needs at least
                // three dash-separated numbers, or this throws.
                var dtDate = new DateTime(int.Parse(arrayDate[2]), int.Parse(arrayDate[1]), int.Parse(arrayDate[0]));
                // The window ends at the current local hour, with minutes dropped, and starts four
                // hours earlier but never before midnight. At 13:25 it is 09:00–13:00 on the
                // requested date, and at 02:10 it is 00:00–02:00. Both ends are turned into UTC
                // from the machine's time zone.
                var iHourEnd = DateTime.Now.Hour; // NOW
                var iHourStart = Math.Max(iHourEnd - 4, 0);
                // Both ends are local times of that date, sent in UTC as "yyyy-MM-ddTHH:mm:ssZ". The
                // account list goes in as a JSON array built by m_FormatListAcct. The body is concatenated
                // by hand, so an account number containing a quote would break the JSON.
                var strContent = '{' + "\"startTime\":\"" + dtDate.AddHours(iHourStart).ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture) + "\"," + "\"endTime\":\"" + dtDate.AddHours(iHourEnd).ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture) + "\"," + "\"bankAccountNumbers\":[" + m_FormatListAcct(listAcct) + "]}";
                var strApiUrl = p_strBaseUrl + "/cash-management/reporting/intraday-statements/v1/reports/_search";
                var http = (HttpWebRequest)WebRequest.Create(strApiUrl);
                http.Headers.Add("Authorization", "Bearer " + p_strToken);
                http.Headers.Add("X-Request-Id", Guid.NewGuid().ToString());
                http.Headers.Add("X-Request-Timestamp", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture));

                /*********************************/
                /* To Easy to Run RALDEVIO on ControlM*/
                /* Copy Certification on ...     */
                /*********************************/
                var strDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\XRT\CERTIF";
                if (!Directory.Exists(strDir))
                    Directory.CreateDirectory(strDir);
                // Same certificate location as the report download: CommonApplicationData, then
                // XRT\CERTIF, then the configured file name. The folder is created if absent, but
                // a missing file stops the search before any request is sent.
                var strCertFile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\XRT\CERTIF\" + p_strCertFile;
                if (!File.Exists(strCertFile))
                    throw new Exception("File [" + strCertFile + "] does not exist.");
                var flags = X509KeyStorageFlags.Exportable;
                var cert = new X509Certificate2(strCertFile, p_strPwd, flags);
                // The certificate's private key must be an exportable RSACryptoServiceProvider
                // key, as in the report download. It is copied into the RSA instance used for
                // signing.
                var rsaParameters = ((RSACryptoServiceProvider)cert.PrivateKey).ExportParameters(true);
                var rsa = RSA.Create();
                rsa.ImportParameters(rsaParameters);
                var headers = new Dictionary<string, object>()
                                {
                                    { "alg", "RS256" }, { "kid", p_strKid }
                                };
                string strSignatureJwt;
                strSignatureJwt = Jose.JWT.Encode("POST" + strApiUrl + http.Headers["X-Request-Timestamp"] + "application/json" + strContent.Length.ToString() + http.Headers["X-Request-Id"] + strContent, rsa, Jose.JwsAlgorithm.RS256, headers);
                var dotPosition = strSignatureJwt.IndexOf(".");
                var lastDotPosition = strSignatureJwt.LastIndexOf(".");
                // Detached signature, made as in the report download: the header segment, two dots
                // and the signature segment, with the payload removed.
                http.Headers.Add("X-JWS-Signature", strSignatureJwt.Substring(0, dotPosition + 1) + strSignatureJwt.Substring(lastDotPosition));
                http.Method = "POST";
                var encoding = new ASCIIEncoding();
                // ASCII turns any non-ASCII character into one '?' byte. The length therefore
                // still matches the signed length, but the bytes would differ from the signed
                // text.
                byte[] postDataBytes = encoding.GetBytes(strContent);
                http.ContentType = "application/json";
                http.ContentLength = postDataBytes.Length;
                using (var st = http.GetRequestStream())
                {
                    st.Write(postDataBytes, 0, postDataBytes.Length);
                    st.Close();
                }
                var response = (HttpWebResponse)http.GetResponse();
                var strCharacterSet = response.CharacterSet;
                Encoding encoder = null;
                if (!string.IsNullOrEmpty(strCharacterSet))
                {
                    encoder = strCharacterSet.StartsWith("utf", StringComparison.InvariantCultureIgnoreCase) && strCharacterSet.IndexOf("8") > 0 ? System.Text.Encoding.UTF8 : System.Text.Encoding.ASCII;
                }
                else
                {
                    encoder = System.Text.Encoding.UTF8;
                }
                using (var reader = new StreamReader(response.GetResponseStream(), encoder))
                {
                    var strResult = reader.ReadToEnd();
                    try
                    {
                        var serializer = new JavaScriptSerializer();
                        // Only reports[i].reportId is read from SG_REPORTS. A missing or null
                        // reports array leaves the list empty, and the caller then imports
                        // nothing.
                        var jsonReports = serializer.Deserialize<SG_REPORTS>(strResult);
                        if (jsonReports.reports != null)
                        {
                            for (var i = 0; i < jsonReports.reports.Count; i++)
                            {
                                listOfReports.Add(jsonReports.reports[i].reportId);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        if (Debug) Console.WriteLine(String.Format("SgMarketsGetAllReportId -> DeserializeObject Json SG_REPORTS Exception=[{0}]", e.Message));
                        // If the reply cannot be parsed, the raw body is used as the error
                        // message. An empty body rethrows the parse error.
                        if (strResult != "")
                            throw new Exception(strResult);
                        else
                            throw e;
                    }
                }
            }
            catch (WebException e)
            {
                if (Debug) Console.WriteLine(String.Format("{1:HH:mm:ss.fffffff} SgMarketsGetAllReportId -> WebException=[{0}]", e.Message, DateTime.Now));
                // Error replies are handled as in the report download. The server's body, or the
                // WebException message, becomes the message of an exception that leaves the method
                // directly.
                if (e.Status == WebExceptionStatus.ProtocolError && e.Response != null)
                {
                    var resp = (HttpWebResponse)e.Response;
                    if (resp.StatusCode == System.Net.HttpStatusCode.Forbidden || resp.StatusCode == System.Net.HttpStatusCode.Unauthorized || resp.StatusCode == System.Net.HttpStatusCode.BadRequest)
                    {
                        using (var stream = resp.GetResponseStream())
                        {
                            using (var sr = new StreamReader(stream))
                            {
                                var strResult = sr.ReadToEnd();
                                try
                                {
                                    var serializer = new JavaScriptSerializer();
                                    var jsonError = serializer.Deserialize<SG_ERROR>(strResult);
                                    throw new Exception(jsonError.title + " / " + jsonError.status.ToString() + " / " + jsonError.detail);
                                }
                                catch (Exception error)
                                {
                                    if (Debug) Console.WriteLine(String.Format("SgMarketsGetAllReportId -> DeserializeObject Json SG_ERROR Exception=[{0}]", error.Message));
                                    if (strResult != "")
                                        throw new Exception(strResult);
                                    else
                                        throw error;
                                }
                            }
                        }
                    }
                    else
                    {
                        using (var stream = resp.GetResponseStream())
                        {
                            using (var sr = new StreamReader(stream))
                            {
                                var strResult = sr.ReadToEnd();
                                if (strResult != "")
                                    throw new Exception(strResult);
                                else
                                    throw new Exception(e.Message);
                            }
                        }
                    }
                }
                else
                {
                    throw new Exception(e.Message);
                }
            }
            catch (Exception e)
            {
                // Only exceptions from the try body reach this handler, and "throw e" resets their
                // stack trace.
                if (Debug) Console.WriteLine(String.Format("SgMarketsGetAllReportId -> Exception=[{0}]", e.Message));
                throw e;
            }
            return listOfReports;
        }
        /// <summary>
        /// Runs one whole import. It loads the configuration, gets a token, searches the report ids
        /// for the given start date, then downloads and converts each report in turn. It returns
        /// one (JSON output path, product) pair per converted report, in search order. The first
        /// failure stops the loop and throws, and the pairs already built are not returned.
        /// </summary>
        public Tuple<string, string>[]
        GetFileToIntrdayImp(string p_strStartDate)
        {
            // Starts empty and grows by one slot for each converted report. No reports gives an
            // empty array, not null.
            var arrayOfFiles = new Tuple<string, string>[] { };
            var strBaseUrlAuth = "";
            var strBaseUrl = "";
            var strClientId = "";
            var strClientSecret = "";
            var strCertFile = "";
            var strPwd = "";
            var strKid = "";
            var strListAcct = "";
            var strProduct = "";
            try
            {
                (strBaseUrlAuth, strBaseUrl, strClientId, strClientSecret, strCertFile, strPwd, strKid, (strListAcct, strProduct)) = GetConfig();
                // One token serves the search and every download of this run.
                var pToken = m_GetGenerateToken(strBaseUrlAuth, strClientId, strClientSecret);
                var listOfReportId = m_GetAllReportId(strBaseUrl, strListAcct, p_strStartDate, strCertFile, strPwd, strKid, pToken);
                // Reports are processed one after another with the same certificate settings and
                // token.
                for (var i = 0; i < listOfReportId.Count; i++)
                {
                    var strFile = m_GetReportIdData(strBaseUrl, listOfReportId[i], strCertFile, strPwd, strKid, pToken);
                    var strTrace = "";
                    var strErrorMsg = "";
                    var hashTable = new Hashtable(10);
                    // A new GUID per report prefixes both temp files, for example
                    // "<temp>\<guid>_intrdayfile.mt942" and the matching .json. Files from
                    // different reports or concurrent runs therefore never overwrite each other.
                    var strIdJob = Guid.NewGuid().ToString();
                    var strFileToImp = Path.GetTempPath() + strIdJob + '_' + "intrdayfile.mt942";
                    // WriteAllText uses UTF-8 without a byte order mark and replaces any file
                    // already at that path.
                    File.WriteAllText(strFileToImp, strFile);
                    var strFileJsonOut = Path.GetTempPath() + strIdJob + '_' + "intrdayfile.json";
                    // The importer is given the job id, the input and output paths, the statement
                    // type and the format in this Hashtable. The keys are matched by name in
                    // RunStmtFileToJson.
                    hashTable.Add("IDJOB", strIdJob);
                    hashTable.Add("STMTINFILE", strFileToImp);
                    hashTable.Add("STMTOUTFILE", strFileJsonOut);
                    hashTable.Add("STMTTYPE", 2);
                    hashTable.Add("STMTFORMAT", "MT942");
                    // A new importer per report. It inherits Debug and the database settings from
                    // this instance, and its Product comes from the configured VPNAME, not from
                    // this instance's Product property.
                    var impStmt = new DTSBANKSTATEMENT.IMPSTMT() { Debug = this.Debug, DsnFiType = this.DsnFiType, DsnFi = this.DsnFi, Product = strProduct };
                    impStmt.RunStmtFileToJson(hashTable, ref strTrace, ref strErrorMsg);
                    // The importer signals failure only through strErrorMsg. An empty message
                    // counts as success even when strTrace has content.
                    if (string.IsNullOrEmpty(strErrorMsg))
                    {
                        Array.Resize(ref arrayOfFiles, arrayOfFiles.Length + 1);
                        arrayOfFiles[arrayOfFiles.Length - 1] = new Tuple<string, string>(strFileJsonOut, strProduct);
                    }
                    else
                    {
                        var strMessage = "GetFileToIntrdayImp error : ClintTrace = [" + strTrace + "] ,ClintError = [" + strErrorMsg + "]";
                        if (Debug) Console.WriteLine(strMessage);
                        // This exception is caught just below and rethrown as a new exception
                        // carrying this same message.
                        throw new Exception(strMessage);
                    }
                }
            }
            catch (Exception e)
            {
                if (Debug) Console.WriteLine("GetFileToIntrdayImp error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                // Only the message is kept, so callers see a plain Exception whatever the original
                // type was.
                throw new Exception(e.Message);
            }
            return arrayOfFiles;
        }
        /// <summary>
        /// Reads the SGMARKETS API settings: the auth and base URLs, the client id and secret, the
        /// certificate file, its password, the key id, and, in the nested pair, the ';'-separated
        /// account list and VPNAME. The callers use VPNAME as the product. Missing settings come
        /// back as empty strings.
        /// </summary>
        public (string strBaseUrlAuth, string strBaseUrl, string strClientId, string strClientSecret, string strCertFile, string strPwd, string strKid, (string strListAcct, string strProduct)) GetConfig()
        {
            ADODB.Connection cnn = new ADODB.Connection();
            ADODB.Command cmd = new ADODB.Command();
            ADODB.Recordset rst = new ADODB.Recordset();
            object objRet = Type.Missing;
            var strBaseUrlAuth = "";
            var strBaseUrl = "";
            var strClientId = "";
            var strClientSecret = "";
            var strCertFile = "";
            var strPrivateKeyPwd = "";
            var strKid = "";
            var strListAcct = "";
            var strVPName = "";
            try
            {
                cnn.Open(DsnFi);
                cmd.ActiveConnection = cnn;
                // Each LEFT OUTER JOIN picks one named setting from CYVOVOCONFIGELMNTDATA for the
                // element at ELTPOS 1. A setting with no row yields NULL instead of dropping the
                // whole row.
                cmd.CommandText = "SELECT CYVOVOCONFIG.USERNAME,CYVOVOCONFIG.PASSWORD,CYVOVOCONFIG.VPNAME,D1.TVARCHAR AS BASEURL,D2.TVARCHAR AS CLIENTID,D3.TVARCHAR AS CLIENTSECRET,D4.TVARCHAR AS CERTFILE,D5.TVARCHAR AS LISTACCT,D6.TVARCHAR AS BASEURLAUTH,D7.TVARCHAR AS PRIVATEKEYPWD,D8.TVARCHAR AS KID FROM CYVOVOCONFIG,CYVOVOCONFIGELMNT " +
                                    " LEFT OUTER JOIN CYVOVOCONFIGELMNTDATA D1 ON CYVOVOCONFIGELMNT.CONFIGELMNTID = D1.CONFIGELMNTID AND D1.CONFIGDATANAME = 'BASEURL'" +
                                    " LEFT OUTER JOIN CYVOVOCONFIGELMNTDATA D2 ON CYVOVOCONFIGELMNT.CONFIGELMNTID = D2.CONFIGELMNTID AND D2.CONFIGDATANAME = 'CLIENTID'" +
                                    " LEFT OUTER JOIN CYVOVOCONFIGELMNTDATA D3 ON CYVOVOCONFIGELMNT.CONFIGELMNTID = D3.CONFIGELMNTID AND D3.CONFIGDATANAME = 'CLIENTSECRET'" +
                                    " LEFT OUTER JOIN CYVOVOCONFIGELMNTDATA D4 ON CYVOVOCONFIGELMNT.CONFIGELMNTID = D4.CONFIGELMNTID AND D4.CONFIGDATANAME = 'CERTFILE'" +
                                    " LEFT OUTER JOIN CYVOVOCONFIGELMNTDATA D5 ON CYVOVOCONFIGELMNT.CONFIGELMNTID = D5.CONFIGELMNTID AND D5.CONFIGDATANAME = 'LISTACCT'" +
                                    " LEFT OUTER JOIN CYVOVOCONFIGELMNTDATA D6 ON CYVOVOCONFIGELMNT.CONFIGELMNTID = D6.CONFIGELMNTID AND D6.CONFIGDATANAME = 'BASEURLAUTH'" +
                                    " LEFT OUTER JOIN CYVOVOCONFIGELMNTDATA D7 ON CYVOVOCONFIGELMNT.CONFIGELMNTID = D7.CONFIGELMNTID AND D7.CONFIGDATANAME = 'PRIVATEKEYPWD'" +
                                    " LEFT OUTER JOIN CYVOVOCONFIGELMNTDATA D8 ON CYVOVOCONFIGELMNT.CONFIGELMNTID = D8.CONFIGELMNTID AND D8.CONFIGDATANAME = 'KID'" +
                                    " WHERE CYVOVOCONFIG.PROVIDER = CYVOVOCONFIGELMNT.PROVIDER" +
                                    " AND CYVOVOCONFIG.PROVIDER = 'SGMARKETS' AND CYVOVOCONFIGELMNT.ELTPOS = 1";
                rst = cmd.Execute(out objRet);
                // If several rows match, the values of the last row read win. No rows leaves every
                // value as an empty string.
                while (!rst.EOF)
                {
                    // DBNull becomes "" and other values are trimmed. The cast to string requires
                    // each column to come back as text.
                    strVPName = (rst["VPNAME"] is DBNull) ? "" : ((string)rst["VPNAME"]).Trim();
                    strBaseUrlAuth = (rst["BASEURLAUTH"] is DBNull) ? "" : ((string)rst["BASEURLAUTH"]).Trim();
                    strBaseUrl = (rst["BASEURL"] is DBNull) ? "" : ((string)rst["BASEURL"]).Trim();
                    strClientId = (rst["CLIENTID"] is DBNull) ? "" : ((string)rst["CLIENTID"]).Trim();
                    strClientSecret = (rst["CLIENTSECRET"] is DBNull) ? "" : ((string)rst["CLIENTSECRET"]).Trim();
                    strCertFile = (rst["CERTFILE"] is DBNull) ? "" : ((string)rst["CERTFILE"]).Trim();
                    strPrivateKeyPwd = (rst["PRIVATEKEYPWD"] is DBNull) ? "" : ((string)rst["PRIVATEKEYPWD"]).Trim();
                    strKid = (rst["KID"] is DBNull) ? "" : ((string)rst["KID"]).Trim();
                    strListAcct = (rst["LISTACCT"] is DBNull) ? "" : ((string)rst["LISTACCT"]).Trim();
                    rst.MoveNext();
                }
                rst.Close();
                rst = null;
                cmd = null;
                cnn.Close();
                cnn = null;
                // On success the connection is already closed and cnn is null, so the finally
                // block does nothing. On failure, finally closes a connection that is still open.
                return (strBaseUrlAuth, strBaseUrl, strClientId, strClientSecret, strCertFile, strPrivateKeyPwd, strKid, (strListAcct, strVPName));
            }
            catch (Exception e)
            {
                if (Debug) Console.WriteLine("Sgmarkets GetConfig error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                throw new Exception(e.Message);
            }
            finally
            {
                if (cnn != null)
                {
                    if (cnn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    {
                        cnn.Close();
                    }
                }
            }
        }
        /// <summary>
        /// Replaces the SGMARKETS configuration in one transaction. It updates or creates the
        /// header row with p_strOrigin as VPNAME, deletes the ELTPOS 1 element row, inserts a new
        /// one, and adds one data row per setting that GetConfig reads.
        /// </summary>
        public void
        SetConfig(string p_strBaseUrlAuth, string p_strBaseUrl, string p_strClientId, string p_strClientSecret, string p_strCertFile, string p_strPrivateKeyPwd, string p_strKid, string p_strListAcct, string p_strOrigin)
        {
            ADODB.Connection cnn = new ADODB.Connection();
            ADODB.Command cmd = new ADODB.Command();
            ADODB.Recordset rst = new ADODB.Recordset();
            object objRet = Type.Missing;
            Int32 iTransaction = 0; // No Transaction
            DateTime dtWhen;
            dtWhen = DateTime.Now;
            Int32 iRandom;
            var bInsert = false;
            Random objRandom = new Random();
            try
            {
                cnn.Open(DsnFi);
                cmd.ActiveConnection = cnn;
                // BeginTrans returns the new transaction nesting level. A nonzero value means a
                // transaction was started, which the commit and rollback checks below rely on.
                iTransaction = cnn.BeginTrans();
                cmd.CommandText = "SELECT COUNT(*) AS CNT FROM CYVOVOCONFIG WHERE PROVIDER = 'SGMARKETS'";
                cmd.Execute(out objRet, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                // The count is read from this execution, which returns a recordset. The CNT value
                // must unbox as Int32, or the cast throws.
                rst = cmd.Execute(out objRet);
                if (!rst.EOF)
                {
                    if ((Int32)rst["CNT"] > 0)
                    {
                        bInsert = true;
                    }
                }
                rst.Close();
                rst = null;
                // When a header row already exists, only its VPNAME is updated. Otherwise a new
                // header row is inserted. Both use the same positional parameter.
                if (bInsert)
                {
                    cmd.CommandText = "UPDATE CYVOVOCONFIG SET VPNAME = ? WHERE PROVIDER = 'SGMARKETS'";
                    cmd.Parameters.Append(cmd.CreateParameter("VPNAME", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_strOrigin));
                    cmd.Execute(out objRet, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                    // Parameters are removed from the last to the first, so the next statement
                    // starts with an empty list. Its '?' placeholders would otherwise bind to
                    // leftover values.
                    for (Int32 iIndex = cmd.Parameters.Count - 1; iIndex >= 0; iIndex--) cmd.Parameters.Delete(iIndex);
                }
                else
                {
                    cmd.CommandText = "INSERT INTO CYVOVOCONFIG (PROVIDER,VPNAME) VALUES ('SGMARKETS',?)";
                    cmd.Parameters.Append(cmd.CreateParameter("VPNAME", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_strOrigin));
                    cmd.Execute(out objRet, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                    for (Int32 iIndex = cmd.Parameters.Count - 1; iIndex >= 0; iIndex--) cmd.Parameters.Delete(iIndex);
                }
                cmd.CommandText = "DELETE FROM CYVOVOCONFIGELMNT WHERE PROVIDER = 'SGMARKETS' AND ELTPOS = 1";
                cmd.Execute(out objRet, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                // Masking with int.MaxValue clears the sign bit, so the upper bound passed to Next
                // is never negative. A hash of 0x80000005 gives a bound of 5 and a value from 0 to
                // 4, and a bound of 0 gives 0.
                iRandom = objRandom.Next(objRandom.GetHashCode() & int.MaxValue);
                // RECDATE and RANDOM are stored on the new element row so that each insert below
                // can find its CONFIGELMNTID again through the subquery. The subqueries rely on
                // that pair matching only this row.
                cmd.CommandText = "INSERT INTO CYVOVOCONFIGELMNT (RECDATE,RANDOM,PROVIDER,ELTPOS) VALUES (?,?,'SGMARKETS',1)";
                cmd.Parameters.Append(cmd.CreateParameter("RECDATE", ADODB.DataTypeEnum.adDBTimeStamp, ADODB.ParameterDirectionEnum.adParamInput, 50, dtWhen));
                cmd.Parameters.Append(cmd.CreateParameter("RANDOM", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 50, iRandom));
                // Index 1 is the RANDOM parameter because RECDATE was appended first. Its
                // precision and scale are set after Append, and that order has to stay the same in
                // every block below.
                cmd.Parameters[1].NumericScale = 0;
                cmd.Parameters[1].Precision = 16;
                cmd.Execute(out objRet, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                for (Int32 iIndex = cmd.Parameters.Count - 1; iIndex >= 0; iIndex--) cmd.Parameters.Delete(iIndex);
                // Each block below inserts one named setting in the same way: timestamp, random
                // value, then the text bound to TVARCHAR with a size of up to 4000.
                cmd.CommandText = "INSERT INTO CYVOVOCONFIGELMNTDATA (CONFIGELMNTID,CONFIGDATANAME,TVARCHAR) VALUES ((SELECT CONFIGELMNTID FROM CYVOVOCONFIGELMNT WHERE RECDATE = ? AND RANDOM = ?),'BASEURL',?)";
                cmd.Parameters.Append(cmd.CreateParameter("RECDATE", ADODB.DataTypeEnum.adDBTimeStamp, ADODB.ParameterDirectionEnum.adParamInput, 50, dtWhen));
                cmd.Parameters.Append(cmd.CreateParameter("RANDOM", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 50, iRandom));
                cmd.Parameters[1].NumericScale = 0;
                cmd.Parameters[1].Precision = 16;
                cmd.Parameters.Append(cmd.CreateParameter("TVARCHAR", ADODB.DataTypeEnum.adVarChar, ADODB.ParameterDirectionEnum.adParamInput, 4000, p_strBaseUrl));
                cmd.Execute(out objRet, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                for (Int32 iIndex = cmd.Parameters.Count - 1; iIndex >= 0; iIndex--) cmd.Parameters.Delete(iIndex);
                cmd.CommandText = "INSERT INTO CYVOVOCONFIGELMNTDATA (CONFIGELMNTID,CONFIGDATANAME,TVARCHAR) VALUES ((SELECT CONFIGELMNTID FROM CYVOVOCONFIGELMNT WHERE RECDATE = ? AND RANDOM = ?),'BASEURLAUTH',?)";
                cmd.Parameters.Append(cmd.CreateParameter("RECDATE", ADODB.DataTypeEnum.adDBTimeStamp, ADODB.ParameterDirectionEnum.adParamInput, 50, dtWhen));
                cmd.Parameters.Append(cmd.CreateParameter("RANDOM", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 50, iRandom));
                cmd.Parameters[1].NumericScale = 0;
                cmd.Parameters[1].Precision = 16;
                cmd.Parameters.Append(cmd.CreateParameter("TVARCHAR", ADODB.DataTypeEnum.adVarChar, ADODB.ParameterDirectionEnum.adParamInput, 4000, p_strBaseUrlAuth));
                cmd.Execute(out objRet, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                for (Int32 iIndex = cmd.Parameters.Count - 1; iIndex >= 0; iIndex--) cmd.Parameters.Delete(iIndex);
                cmd.CommandText = "INSERT INTO CYVOVOCONFIGELMNTDATA (CONFIGELMNTID,CONFIGDATANAME,TVARCHAR) VALUES ((SELECT CONFIGELMNTID FROM CYVOVOCONFIGELMNT WHERE RECDATE = ? AND RANDOM = ?),'CLIENTID',?)";
                cmd.Parameters.Append(cmd.CreateParameter("RECDATE", ADODB.DataTypeEnum.adDBTimeStamp, ADODB.ParameterDirectionEnum.adParamInput, 50, dtWhen));
                cmd.Parameters.Append(cmd.CreateParameter("RANDOM", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 50, iRandom));
                cmd.Parameters[1].NumericScale = 0;
                cmd.Parameters[1].Precision = 16;
                cmd.Parameters.Append(cmd.CreateParameter("TVARCHAR", ADODB.DataTypeEnum.adVarChar, ADODB.ParameterDirectionEnum.adParamInput, 4000, p_strClientId));
                cmd.Execute(out objRet, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                for (Int32 iIndex = cmd.Parameters.Count - 1; iIndex >= 0; iIndex--) cmd.Parameters.Delete(iIndex);
                cmd.CommandText = "INSERT INTO CYVOVOCONFIGELMNTDATA (CONFIGELMNTID,CONFIGDATANAME,TVARCHAR) VALUES ((SELECT CONFIGELMNTID FROM CYVOVOCONFIGELMNT WHERE RECDATE = ? AND RANDOM = ?),'CLIENTSECRET',?)";
                cmd.Parameters.Append(cmd.CreateParameter("RECDATE", ADODB.DataTypeEnum.adDBTimeStamp, ADODB.ParameterDirectionEnum.adParamInput, 50, dtWhen));
                cmd.Parameters.Append(cmd.CreateParameter("RANDOM", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 50, iRandom));
                cmd.Parameters[1].NumericScale = 0;
                cmd.Parameters[1].Precision = 16;
                cmd.Parameters.Append(cmd.CreateParameter("TVARCHAR", ADODB.DataTypeEnum.adVarChar, ADODB.ParameterDirectionEnum.adParamInput, 4000, p_strClientSecret));
                cmd.Execute(out objRet, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                for (Int32 iIndex = cmd.Parameters.Count - 1; iIndex >= 0; iIndex--) cmd.Parameters.Delete(iIndex);
                cmd.CommandText = "INSERT INTO CYVOVOCONFIGELMNTDATA (CONFIGELMNTID,CONFIGDATANAME,TVARCHAR) VALUES ((SELECT CONFIGELMNTID FROM CYVOVOCONFIGELMNT WHERE RECDATE = ? AND RANDOM = ?),'CERTFILE',?)";
                cmd.Parameters.Append(cmd.CreateParameter("RECDATE", ADODB.DataTypeEnum.adDBTimeStamp, ADODB.ParameterDirectionEnum.adParamInput, 50, dtWhen));
                cmd.Parameters.Append(cmd.CreateParameter("RANDOM", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 50, iRandom));
                cmd.Parameters[1].NumericScale = 0;
                cmd.Parameters[1].Precision = 16;
                cmd.Parameters.Append(cmd.CreateParameter("TVARCHAR", ADODB.DataTypeEnum.adVarChar, ADODB.ParameterDirectionEnum.adParamInput, 4000, p_strCertFile));
                cmd.Execute(out objRet, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                for (Int32 iIndex = cmd.Parameters.Count - 1; iIndex >= 0; iIndex--) cmd.Parameters.Delete(iIndex);
                cmd.CommandText = "INSERT INTO CYVOVOCONFIGELMNTDATA (CONFIGELMNTID,CONFIGDATANAME,TVARCHAR) VALUES ((SELECT CONFIGELMNTID FROM CYVOVOCONFIGELMNT WHERE RECDATE = ? AND RANDOM = ?),'PRIVATEKEYPWD',?)";
                cmd.Parameters.Append(cmd.CreateParameter("RECDATE", ADODB.DataTypeEnum.adDBTimeStamp, ADODB.ParameterDirectionEnum.adParamInput, 50, dtWhen));
                cmd.Parameters.Append(cmd.CreateParameter("RANDOM", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 50, iRandom));
                cmd.Parameters[1].NumericScale = 0;
                cmd.Parameters[1].Precision = 16;
                cmd.Parameters.Append(cmd.CreateParameter("TVARCHAR", ADODB.DataTypeEnum.adVarChar, ADODB.ParameterDirectionEnum.adParamInput, 4000, p_strPrivateKeyPwd));
                cmd.Execute(out objRet, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                for (Int32 iIndex = cmd.Parameters.Count - 1; iIndex >= 0; iIndex--) cmd.Parameters.Delete(iIndex);
                cmd.CommandText = "INSERT INTO CYVOVOCONFIGELMNTDATA (CONFIGELMNTID,CONFIGDATANAME,TVARCHAR) VALUES ((SELECT CONFIGELMNTID FROM CYVOVOCONFIGELMNT WHERE RECDATE = ? AND RANDOM = ?),'KID',?)";
                cmd.Parameters.Append(cmd.CreateParameter("RECDATE", ADODB.DataTypeEnum.adDBTimeStamp, ADODB.ParameterDirectionEnum.adParamInput, 50, dtWhen));
                cmd.Parameters.Append(cmd.CreateParameter("RANDOM", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 50, iRandom));
                cmd.Parameters[1].NumericScale = 0;
                cmd.Parameters[1].Precision = 16;
                cmd.Parameters.Append(cmd.CreateParameter("TVARCHAR", ADODB.DataTypeEnum.adVarChar, ADODB.ParameterDirectionEnum.adParamInput, 4000, p_strKid));
                cmd.Execute(out objRet, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                for (Int32 iIndex = cmd.Parameters.Count - 1; iIndex >= 0; iIndex--) cmd.Parameters.Delete(iIndex);
                cmd.CommandText = "INSERT INTO CYVOVOCONFIGELMNTDATA (CONFIGELMNTID,CONFIGDATANAME,TVARCHAR) VALUES ((SELECT CONFIGELMNTID FROM CYVOVOCONFIGELMNT WHERE RECDATE = ? AND RANDOM = ?),'LISTACCT',?)";
                cmd.Parameters.Append(cmd.CreateParameter("RECDATE", ADODB.DataTypeEnum.adDBTimeStamp, ADODB.ParameterDirectionEnum.adParamInput, 50, dtWhen));
                cmd.Parameters.Append(cmd.CreateParameter("RANDOM", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 50, iRandom));
                cmd.Parameters[1].NumericScale = 0;
                cmd.Parameters[1].Precision = 16;
                cmd.Parameters.Append(cmd.CreateParameter("TVARCHAR", ADODB.DataTypeEnum.adVarChar, ADODB.ParameterDirectionEnum.adParamInput, 4000, p_strListAcct));
                cmd.Execute(out objRet, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                for (Int32 iIndex = cmd.Parameters.Count - 1; iIndex >= 0; iIndex--) cmd.Parameters.Delete(iIndex);
                // Commits only when BeginTrans reported a started transaction. Until then, none of
                // the update, delete and insert statements above are committed.
                if (iTransaction != 0)
                {
                    cnn.CommitTrans();
                }
                cmd = null;
                cnn.Close();
                cnn = null;
                return;
            }
            catch (Exception e)
            {
                if (Debug) Console.WriteLine("Sgmarkets SetConfig error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                // Any failure rolls back the whole set of changes, so the old configuration stays,
                // then closes the connection and rethrows with only the message. The finally block
                // then finds the connection closed.
                if (cnn != null)
                {
                    if (cnn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    {
                        if (iTransaction != 0)
                        {
                            cnn.RollbackTrans();
                        }
                        cnn.Close();
                    }
                }
                throw new Exception(e.Message);
            }
            finally
            {
                if (cnn != null)
                {
                    if (cnn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    {
                        cnn.Close();
                    }
                }
            }
        }
    }
}

/*
 * Serves the authentication and rights endpoints of a WCF REST service. Each instance reads the
 * caller's user, workgroup, session and API key from the request headers in its constructor, and
 * the endpoint methods then use those values. Most endpoints first verify the web session through
 * UMAPIUser.VerifyWebSessionConn; a failed check becomes an HTTP 403 and an ApplicationException.
 * Rights are then read from the UMAPI profile and permission objects and returned as FuncRight
 * lists, with error numbers placed in the response's Erreur. Workgroup names and product rights
 * are kept in static caches that every request shares, and FunctionRights can pass a rejected
 * session on to the friendly servers in turn.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Linq;
using System.IO;
using System.ServiceModel.Web;
using System.Threading;
using System.DirectoryServices;
using System.Xml.XPath;
using System.Diagnostics;
using System.DirectoryServices.AccountManagement;
using System.Net;
using System.Web.Script.Serialization;
using Microsoft.Win32;

using SwaggerWcf.Attributes;
using System.ServiceModel;
using System.ServiceModel.Activation;
using DevTrends.WCFDataAnnotations;

using remoteclient;
using UMAPILib;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using UmapiEnums = UMAPILib.UmapiEnums;

namespace Sage.SCASServer
{
    [ValidateDataAnnotationsBehavior]
    [SwaggerWcfAttribute("/Auth")]
    public partial class Auth : IAuth
    {
        public static string[] RedirectWhitelistHost;

        /// <summary>
        /// Base URLs used in array order by FunctionRights when the local session check fails;
        /// "/functionrights" is appended to each, and an entry starting with "https" in any letter
        /// case also changes the process-wide TLS setting.
        /// </summary>
        public static string[] FriendlySCASServer;
        /// <summary>
        /// Holds the federation XML file loaded by the constructor; the navigator below is created
        /// from it.
        /// </summary>
        private XPathDocument m_objDocXmlXrtFederationFile;
        private XPathNavigator m_objNavXmlXrtFederationFile;

        /// <summary>
        /// One serializer per instance, used to send FunctionRights requests to friendly servers
        /// and to read their replies.
        /// </summary>
        private JavaScriptSerializer m_oJsonSerializer = new JavaScriptSerializer();
        /// <summary>
        /// The four request values below come from headers in the constructor; each is null when
        /// its header is missing.
        /// </summary>
        private string m_user = "";
        private string m_workgroup = "";
        private string m_websession = "";
        private string m_sageapikey = "";

        /// <summary>
        /// Captured from the thread that builds the instance, so it reflects the UI culture at
        /// construction time.
        /// </summary>
        private System.Globalization.CultureInfo m_currentculture = Thread.CurrentThread.CurrentUICulture;

        /// <summary>
        /// Maps integer keys to a register number and bit number pair; several keys share a
        /// register and differ only by bit, for example three keys all use register 11.
        /// </summary>
        private Dictionary<Int32, SXSSREGBIT> m_dicSXSSLIC = new Dictionary<Int32, SXSSREGBIT>()
        {
            { 6219, new SXSSREGBIT{ reg_num = 10, bit_num = 1} },
            { 6230, new SXSSREGBIT{ reg_num = 10, bit_num = 2} },
            { 6238, new SXSSREGBIT{ reg_num = 10, bit_num = 3} },
            { 6249, new SXSSREGBIT{ reg_num = 10, bit_num = 4} },
            { 6370, new SXSSREGBIT{ reg_num = 11, bit_num = 1} },
            { 6320, new SXSSREGBIT{ reg_num = 11, bit_num = 2} },
            { 6301, new SXSSREGBIT{ reg_num = 11, bit_num = 3} },
            { 6350, new SXSSREGBIT{ reg_num = 11, bit_num = 4} },
            { 6361, new SXSSREGBIT{ reg_num = 11, bit_num = 5} },
            { 6340, new SXSSREGBIT{ reg_num = 11, bit_num = 6} },
            { 6381, new SXSSREGBIT{ reg_num = 12, bit_num = 1} },
            { 6701, new SXSSREGBIT{ reg_num = 13, bit_num = 1} },
            { 6801, new SXSSREGBIT{ reg_num = 16, bit_num = 3} },
            { 6802, new SXSSREGBIT{ reg_num = 16, bit_num = 2} },
            { 6820, new SXSSREGBIT{ reg_num = 16, bit_num = 1} },
            { 6839, new SXSSREGBIT{ reg_num = 16, bit_num = 5} },
            { 6890, new SXSSREGBIT{ reg_num = 16, bit_num = 6} },
            { 6870, new SXSSREGBIT{ reg_num = 16, bit_num = 4} },
            { 6630, new SXSSREGBIT{ reg_num = 17, bit_num = 1} }
        };

        /// <summary>
        /// Runs once per instance and must finish before any endpoint method, because every method
        /// relies on the header values read here.
        /// </summary>
        public Auth()
        {
            // The user name is upper-cased before URL decoding, so the cache keys and session
            // checks built from m_user use upper case.
            m_user = WebOperationContext.Current.IncomingRequest.Headers.Get("SageUser");

            if (m_user != null)
                m_user = WebUtility.UrlDecode(m_user.ToUpperInvariant());
            m_workgroup = WebOperationContext.Current.IncomingRequest.Headers.Get("SageWkGrp");
            m_websession = WebOperationContext.Current.IncomingRequest.Headers.Get("SageAuth");

            m_sageapikey = WebOperationContext.Current.IncomingRequest.Headers.Get("SageApiKey");

            // The certificate is looked up only while none is held yet: the LocalMachine store is
            // tried first and CurrentUser only when that lookup returns null.
            if (!string.IsNullOrWhiteSpace(SerialNumber))
            {
                if (m_CertCryptPwd == null)
                {
                    m_CertCryptPwd = m_GetCert(SerialNumber, "LocalMachine");
                    if (m_CertCryptPwd == null)
                        m_CertCryptPwd = m_GetCert(SerialNumber, "CurrentUser");
                }
            }

            // When the federation file is missing, a template with placeholder federator, domain
            // and workgroup values is written so that the XPathDocument load below has a file to
            // parse.
            if (!File.Exists(m_strXrtFederationFile))
            {
                string str = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\r\n";
                str += "<xrtfederation>\r\n";
                str += "\t<federation federator=\"FEDERATOR_WORKGROUP\">\r\n";
                str += "\t\t<federate domainname=\"DOMAIN_NAME\">FEDERATE_WORKGROUP</federate>\r\n";
                str += "\t</federation>\r\n";
                str += "</xrtfederation>\r\n";

                // Create xmlfile. 
                Directory.CreateDirectory(Path.GetDirectoryName(m_strXrtFederationFile));
                File.WriteAllText(m_strXrtFederationFile, str);
            }

            // Loads the federation file into memory and builds a navigator for XPath queries; a
            // malformed file makes the XPathDocument constructor throw, and then the instance is
            // never built.
            if (m_objNavXmlXrtFederationFile == null)
            {
                m_objDocXmlXrtFederationFile = new XPathDocument(m_strXrtFederationFile);
                m_objNavXmlXrtFederationFile = m_objDocXmlXrtFederationFile.CreateNavigator();
            }
        }

        /// <summary>
        /// Flushes buffered trace output when the garbage collector finalizes the instance, so
        /// messages written during the request reach their listeners.
        /// </summary>
        ~Auth()
        {
            Trace.Flush();
        }

        /// <summary>
        /// Opens a remote session only to read the service account's access status. The session is
        /// closed before the status is tested, so it is not left open when the exception is thrown.
        /// </summary>
        public static void CheckXDLO()
        {
            IXDLOCOM xdclo = new CDComXDLO().GetRemoteXDLO();
            enNTAccountStatus accountstatus = xdclo.ClientNTAccountStatus;
            xdclo.CloseSession();
            if (accountstatus == enNTAccountStatus.enumNTAccountNoAccess)
            {
                throw new Exception("Service account is not granted to XDLO access");
            }
        }

        /// <summary>
        /// Closes the session and asks the remote object to exit; any failure, including a failure
        /// to reach it, is ignored so that the caller continues.
        /// </summary>
        public static void ExitXDLO()
        {
            try
            {
                IXDLOCOM xdclo = new CDComXDLO().GetRemoteXDLO();
                xdclo.CloseSession();
                xdclo.Exit();
            }
            catch (Exception ex)
            {
                return;
            }
        }

        /// <summary>
        /// Returns the workgroup names and the selected workgroup, and refreshes the static cache
        /// only when the number of groups has changed. A rename that keeps the count the same
        /// therefore still returns the cached names.
        /// </summary>
        [SwaggerWcfTag("Auth")]
        public RetourWorkgroups Workgroups()
        {
            if (Debug)
                Console.WriteLine("Workgroups method has been called");
           
            RetourWorkgroups retour = new RetourWorkgroups();
            retour.error = new Erreur();

            try
            {
                IXDLOCOM xdclo = new CDComXDLO().GetRemoteXDLO();
                // The groups collection is indexed from 1, so the loop below reads groups[i + 1]
                // into slot i; with 3 groups, items 1..3 fill slots 0..2.
                IDataLinksGroups groups = xdclo.GetDLGroups();

                int iGroupCount = groups.Count;
                if (CacheInfos.workgroups == null || CacheInfos.workgroups.Length != iGroupCount)
                {
                    // With zero groups the response array stays null, the loop does not run, and
                    // the selected workgroup is cleared because nothing matched.
                    if (iGroupCount > 0)
                        retour.workgroups = new string[iGroupCount];
                    if(CacheInfos.workgroups != null)
                        Array.Clear(CacheInfos.workgroups, 0, CacheInfos.workgroups.Length);
                    CacheInfos.workgroups = new string[iGroupCount];
                    bool isselectedworkgroup = false;
                    for (int i = 0; i < iGroupCount; i++)
                    {
                        retour.workgroups[i] = groups[i + 1].Name;
                        CacheInfos.workgroups[i] = groups[i + 1].Name;
                        // An ordinal, case-sensitive match keeps the cached selected workgroup
                        // only if it still exists among the fresh names.
                        if (string.Compare(groups[i + 1].Name, CacheInfos.selectedworkgroup) == 0)
                        {
                            isselectedworkgroup = true;
                        }
                    }
                    if (!isselectedworkgroup)
                    {
                        CacheInfos.selectedworkgroup = "";
                        retour.selectedworkgroup = "";
                    }
                }
                else
                {
                    // Cache hit: the cached array itself is returned, not a copy.
                    retour.workgroups = CacheInfos.workgroups;
                    retour.selectedworkgroup = CacheInfos.selectedworkgroup;
                }

                xdclo.CloseSession();
            }
            catch (Exception ex)
            {
                // Any failure is reported through the error's HResult and message rather than
                // thrown, so the client always gets a RetourWorkgroups body.
                retour.error.number = ex.HResult;
                retour.error.description = ex.Message;
                return retour;
            }
            return retour;
        }

        /// <summary>
        /// A readiness probe that always answers with the UTF-8 bytes of "Ok" and touches no
        /// session or remote object.
        /// </summary>
        [SwaggerWcfTag("Auth")]
        public System.IO.Stream Areyouready()
        {
            string json = "Ok";
            return new MemoryStream(System.Text.Encoding.UTF8.GetBytes(json));
        }

        /// <summary>
        /// Walks a permission tree depth first in pre-order and appends one FuncRight per node,
        /// holding its function code and whether the user may use it. For a node A with children B
        /// and C the order added is A, B, C. p_oRep.functions must already be a list before the
        /// first call.
        /// </summary>
        private void m_RightsAllFunc(ref ProductRightsRep p_oRep, UMAPIPermissions p_oPermissions, UMAPIUser p_oUser)
        {
            for (int i = 0; i < p_oPermissions.Count; i++)
            {
                UMAPIPermission oPermission = (UMAPIPermission)p_oPermissions[i];
                UMAPIPermissions oSubPermissions = (UMAPIPermissions)oPermission.Permissions;

                FuncRight oRight = new FuncRight();
                oRight.function = ((UMAPIPermissionDesc)oPermission).m_FunctionCode.ToString();
                oRight.right = p_oUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)((UMAPIPermissionDesc)oPermission).m_FunctionCode);
                p_oRep.functions.Add(oRight);
                // Recursion stops at permissions with no children, so the depth equals the depth
                // of the tree.
                if (oSubPermissions.Count > 0)
                {
                    m_RightsAllFunc(ref p_oRep, oSubPermissions, p_oUser);
                }
            }
        }

        /// <summary>
        /// Returns the rights for every function under one product, identified by productrightsid,
        /// for the calling user. Results are cached across requests under a workgroup/user/product
        /// key and reused while the UMAPI data version is unchanged.
        /// </summary>
        [SwaggerWcfTag("Auth")]
        public ProductRightsRep ProductRights(ProductRightsReq p_oReq)
        {
            if (Debug)
                Console.WriteLine("ProductRights method has been called");

            ProductRightsRep retour = new ProductRightsRep();
            retour.error = new Erreur();

            UMAPIUser oUser = null;
            try
            {
                oUser = new UMAPIUser();
                oUser.Code = m_user;
                oUser.Workgroup = m_workgroup;

                // Validates the caller's session for the given application codes; any exception
                // here is turned into a 403 with the HResult in a response header instead of a
                // normal error body.
                oUser.VerifyWebSessionConn(m_user, m_workgroup, m_websession, "CS", "FCS Web");
            }
            catch (Exception ex)
            {
                if (Debug)
                {
                    Console.WriteLine("Session Error");
                    Console.WriteLine("HResult : " + ex.HResult.ToString());
                    Console.WriteLine("Message :" + ex.Message);
                    Console.WriteLine("Stack Trace :" + ex.StackTrace);
                }
                WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                WebOperationContext.Current.OutgoingResponse.Headers.Add("HResult", ex.HResult.ToString());
                throw new System.ApplicationException("Forbidden access is denied");
            }

            try
            {
                // Key example: workgroup "WG1", user "JDOE" and product "6000" give
                // "[WG1][JDOE][6000]".
                string sKey = "[" + m_workgroup + "][" + m_user + "][" + p_oReq.productrightsid + "]";
                UMAPIDatabase oDB = new UMAPIDatabase();
                oDB.Workgroup = m_workgroup;

                // A hit needs both the key and the version: one stored dataversion covers every
                // cached entry.
                if (CacheFuncRights.ProductRights.ContainsKey(sKey) && oDB.UMAPIDataVersion == CacheFuncRights.dataversion)
                {
                    retour.functions = CacheFuncRights.ProductRights[sKey];
                }
                else
                {
                    // A second user object is filled with the session user's workgroup details and
                    // is used only to evaluate IsAllowedTo for each function.
                    UMAPIUser oUser2 = new UMAPIUser();
                    oUser2.CopyWorkgroupInfos(oUser);
                    oUser2.Code = m_user;

                    retour.functions = new List<FuncRight>();

                    UMAPIProfiles oProfiles = new UMAPIProfiles();
                    oProfiles.CopyWorkgroupInfos(oUser);

                    // Only the first profile returned is used as the permission tree; its
                    // top-level entries are searched for the product code.
                    oProfiles.Open(oUser.Database, oUser);
                    UMAPIProfile oProfile = (UMAPIProfile)oProfiles[0];
                    oProfile.CopyWorkgroupInfos(oUser);
                    UMAPIPermissions oPermissions = (UMAPIPermissions)oProfile.Permissions;

                    for (int i = 0; i < oPermissions.Count; i++)
                    {
                        UMAPIPermission oPermission = (UMAPIPermission)oPermissions[i];
                        // The product entry itself is not added; m_RightsAllFunc adds only its
                        // descendants. A non-numeric productrightsid throws FormatException here,
                        // which ends up as error 5.
                        if (((UMAPIPermissionDesc)oPermission).m_FunctionCode == Int32.Parse(p_oReq.productrightsid))
                        {
                            m_RightsAllFunc(ref retour, (UMAPIPermissions)oPermission.Permissions, oUser2);
                        }
                    }

                    // The entry is written after the whole tree walk, and the stored version is
                    // then updated to the one read for this request.
                    if (CacheFuncRights.ProductRights.ContainsKey(sKey))
                    {
                        CacheFuncRights.ProductRights[sKey] = retour.functions;
                    }
                    else
                    {
                        CacheFuncRights.ProductRights.Add(sKey, retour.functions);
                    }
                    CacheFuncRights.dataversion = oDB.UMAPIDataVersion;
                }
            }
            catch (Exception ex)
            {
                // Error 5 covers every failure after the session check, including parse errors,
                // profile access and cache updates.
                retour.error.number = 5;
                retour.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("ProductRights error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }

            return retour;
        }

        /// <summary>
        /// Same as ProductRights, but the rights are evaluated for the user named in the request
        /// while the session checked is still the header user's.
        /// </summary>
        [SwaggerWcfTag("Auth")]
        public ProductRightsRep ProductRightsByUser(ProductRightsByUserReq p_oReq)
        {
            if (Debug)
                Console.WriteLine("ProductRightsByUser method has been called");

            ProductRightsRep retour = new ProductRightsRep();
            retour.error = new Erreur();

            UMAPIUser oUser = null;
            try
            {
                oUser = new UMAPIUser();
                oUser.Code = m_user;
                oUser.Workgroup = m_workgroup;

                oUser.VerifyWebSessionConn(m_user, m_workgroup, m_websession, "CS", "FCS Web");
            }
            catch (Exception ex)
            {
                if (Debug)
                {
                    Console.WriteLine("Session Error");
                    Console.WriteLine("HResult : " + ex.HResult.ToString());
                    Console.WriteLine("Message :" + ex.Message);
                    Console.WriteLine("Stack Trace :" + ex.StackTrace);
                }
                WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                WebOperationContext.Current.OutgoingResponse.Headers.Add("HResult", ex.HResult.ToString());
                throw new System.ApplicationException("Forbidden access is denied");

            }

            try
            {
                // The key uses p_oReq.user exactly as sent, without the upper-casing applied to
                // the header user, so the same name in different letter cases gives separate cache
                // entries.
                string sKey = "[" + m_workgroup + "][" + p_oReq.user + "][" + p_oReq.productrightsid + "]";
                UMAPIDatabase oDB = new UMAPIDatabase();
                oDB.Workgroup = m_workgroup;

                if (CacheFuncRights.ProductRights.ContainsKey(sKey) && oDB.UMAPIDataVersion == CacheFuncRights.dataversion)
                {
                    retour.functions = CacheFuncRights.ProductRights[sKey];
                }
                else
                {
                    UMAPIUser oUser2 = new UMAPIUser();
                    oUser2.CopyWorkgroupInfos(oUser);
                    // Rights are evaluated for the requested user code with the session user's
                    // workgroup details.
                    oUser2.Code = p_oReq.user;

                    retour.functions = new List<FuncRight>();

                    UMAPIProfiles oProfiles = new UMAPIProfiles();
                    oProfiles.CopyWorkgroupInfos(oUser);

                    oProfiles.Open(oUser.Database, oUser);
                    UMAPIProfile oProfile = (UMAPIProfile)oProfiles[0];
                    oProfile.CopyWorkgroupInfos(oUser);
                    UMAPIPermissions oPermissions = (UMAPIPermissions)oProfile.Permissions;

                    for (int i = 0; i < oPermissions.Count; i++)
                    {
                        UMAPIPermission oPermission = (UMAPIPermission)oPermissions[i];
                        if (((UMAPIPermissionDesc)oPermission).m_FunctionCode == Int32.Parse(p_oReq.productrightsid))
                        {
                            m_RightsAllFunc(ref retour, (UMAPIPermissions)oPermission.Permissions, oUser2);
                        }
                    }

                    if (CacheFuncRights.ProductRights.ContainsKey(sKey))
                    {
                        CacheFuncRights.ProductRights[sKey] = retour.functions;
                    }
                    else
                    {
                        CacheFuncRights.ProductRights.Add(sKey, retour.functions);
                    }
                    CacheFuncRights.dataversion = oDB.UMAPIDataVersion;
                }
            }
            catch (Exception ex)
            {
                retour.error.number = 5;
                retour.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("ProductRightsByUser error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }

            return retour;
        }

        /// <summary>
        /// Checks the license first, then the session, then returns one FuncRight for each
        /// requested function code. When the local session check fails for a listed service user,
        /// the whole request is sent on to the friendly servers instead.
        /// </summary>
        [SwaggerWcfTag("Auth")]
        public ResponseFunctionRights FunctionRights(RequestFunctionRights p_oReq)
        {
            if (Debug)
                Console.WriteLine("FunctionRights method has been called");

            ResponseFunctionRights retour = new ResponseFunctionRights();
            retour.error = new Erreur();

            string error = "";

            // m_IsLicOk returning 0 stops the request with error 13 before any session work, and
            // the message it writes to error is added in brackets.
            if (m_IsLicOk(p_oReq.functions, ref error) == 0)
            {
                retour.error.number = 13;
                retour.error.description = "You do not have a license to use this widget.[" + error + "]";
                return retour;

            }

            UMAPIUser oUser = null;
            try
            {
                oUser = new UMAPIUser();
                oUser.Code = m_user;
                oUser.Workgroup = m_workgroup;

                oUser.VerifyWebSessionConn(m_user, m_workgroup, m_websession, "CS", "FCS Web");
            }
            catch (Exception ex)
            {
                // The fallback is skipped, and the usual 403 is raised, when no friendly servers
                // are configured or the header user is not in ListSrvcUser.
                if (FriendlySCASServer.Length==0 || !ListSrvcUser.Contains(m_user))
                {
                    if (Debug)
                    {
                        Console.WriteLine("Session Error");
                        Console.WriteLine("HResult : " + ex.HResult.ToString());
                        Console.WriteLine("Message :" + ex.Message);
                        Console.WriteLine("Stack Trace :" + ex.StackTrace);
                    }
                    WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                    WebOperationContext.Current.OutgoingResponse.Headers.Add("HResult", ex.HResult.ToString());
                    throw new System.ApplicationException("Forbidden access is denied");
                }
                bool bIsOk = false;
                // Servers are tried in order and the first reply whose error number is 0 is
                // returned as is; a reply with an error, or a failed call, moves on to the next
                // server.
                for (int iNumServer = 0; iNumServer < FriendlySCASServer.Length; iNumServer++)
                {
                    try
                    {
                        if (Debug)
                        {
                            Console.WriteLine("Try functionrights with friendly SCASServer [" + FriendlySCASServer[iNumServer] + "]");
                        }
                        WebClient webClient = new WebClient();
                        if (FriendlySCASServer[iNumServer].StartsWith("https", StringComparison.OrdinalIgnoreCase))
                        {
                            // ServicePointManager.SecurityProtocol is process-wide, so this
                            // setting also applies to every later outbound connection, not just
                            // this WebClient.
                            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                        }
                        // The caller's session, user and workgroup headers are sent again so the
                        // friendly server can run its own session check on the same request body.
                        webClient.Headers.Add("SageAuth", m_websession);
                        webClient.Headers.Add("SageUser", m_user);
                        webClient.Headers.Add("SageWkGrp", m_workgroup);
                        string json = m_oJsonSerializer.Serialize(p_oReq);
                        webClient.Headers[HttpRequestHeader.ContentType] = "application/json";
                        string jsonRet = webClient.UploadString(FriendlySCASServer[iNumServer] + "/functionrights", "POST", json);
                        ResponseFunctionRights jsonRetour = m_oJsonSerializer.Deserialize<ResponseFunctionRights>(jsonRet);
                        if (jsonRetour.error.number == 0)
                        {
                            if (Debug)
                            {
                                Console.WriteLine("functionrights ok for friendly SCASServer [" + FriendlySCASServer[iNumServer] + "]");
                            }
                            return jsonRetour;
                        }
                    }
                    catch (Exception exFriend)
                    {
                        if (Debug)
                        {
                            Console.WriteLine("functionrights error for friendly SCASServer [" + FriendlySCASServer[iNumServer] + "] : [" + exFriend.Message.ToString() + "]");
                        }
                    }
                }
                // Reached only after every friendly server has failed or returned an error, and
                // the response then carries error 12 with no functions.
                if (!bIsOk)
                {
                    retour.error.number = 12;
                    retour.error.description = "functionrights not be retrieve for friendly SCASServer list";
                }
                return retour;
            }

            try
            {
                UMAPIUser oUser2 = new UMAPIUser();
                oUser2.CopyWorkgroupInfos(oUser);
                oUser2.Code = m_user;

                // A null functions array gives an empty list rather than null.
                retour.functions = new List<FuncRight>();
                if (p_oReq.functions != null)
                {
                    for (int l = 0; l < p_oReq.functions.Length; l++)
                    {
                        FuncRight oRight = new FuncRight();
                        oRight.function = p_oReq.functions[l];
                        // Each code string is parsed to an int and cast to the UMAPI function
                        // enum. A non-numeric code throws, and the response keeps the rights
                        // already added with error 5.
                        oRight.right = oUser2.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)Int32.Parse(p_oReq.functions[l]));
                        retour.functions.Add(oRight);
                    }
                }
            }
            catch (Exception ex)
            {
                retour.error.number = 5;
                retour.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("FunctionRights error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            return retour;
        }

        /// <summary>
        /// Returns a right for each requested function code for the user named in the request,
        /// after the header user's session has been verified; there is no license check and no
        /// friendly-server fallback.
        /// </summary>
        [SwaggerWcfTag("Auth")]
        public ResponseFunctionRights FunctionRightsByUser(RequestFunctionRightsByUser p_oReq)
        {
            if (Debug)
                Console.WriteLine("FunctionRightsByUser method has been called");

            ResponseFunctionRights retour = new ResponseFunctionRights();
            retour.error = new Erreur();

            UMAPIUser oUser = null;
            try
            {
                oUser = new UMAPIUser();
                oUser.Code = m_user;
                oUser.Workgroup = m_workgroup;

                oUser.VerifyWebSessionConn(m_user, m_workgroup, m_websession, "CS", "FCS Web");
            }
            catch (Exception ex)
            {
                if (Debug)
                {
                    Console.WriteLine("Session Error");
                    Console.WriteLine("HResult : " + ex.HResult.ToString());
                    Console.WriteLine("Message :" + ex.Message);
                    Console.WriteLine("Stack Trace :" + ex.StackTrace);
                }
                WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                WebOperationContext.Current.OutgoingResponse.Headers.Add("HResult", ex.HResult.ToString());
                throw new System.ApplicationException("Forbidden access is denied");
            }

            try
            {
                UMAPIUser oUser2 = new UMAPIUser();
                oUser2.CopyWorkgroupInfos(oUser);
                // Only the user code changes, and the workgroup details come from the session
                // user.
                oUser2.Code = p_oReq.user;

                retour.functions = new List<FuncRight>();
                if (p_oReq.functions != null)
                {
                    for (int l = 0; l < p_oReq.functions.Length; l++)
                    {
                        FuncRight oRight = new FuncRight();
                        oRight.function = p_oReq.functions[l];
                        oRight.right = oUser2.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)Int32.Parse(p_oReq.functions[l]));
                        retour.functions.Add(oRight);
                    }
                }
            }
            catch (Exception ex)
            {
                retour.error.number = 5;
                retour.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("FunctionRightsByUser error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }

            return retour;
        }

        /// <summary>
        /// Looks up a named profile and reports, for each requested function, whether that profile
        /// grants it. The profile is matched by code, ignoring letter case.
        /// </summary>
        [SwaggerWcfTag("Auth")]
        public ResponseFunctionRights FunctionRightsByProfile(RequestFunctionRightsByProfile p_oReq)
        {
            if (Debug)
                Console.WriteLine("FunctionRightsByProfile method has been called");

            ResponseFunctionRights retour = new ResponseFunctionRights();
            retour.error = new Erreur();

            UMAPIUser oUser = null;
            try
            {
                oUser = new UMAPIUser();
                oUser.Code = m_user;
                oUser.Workgroup = m_workgroup;
                oUser.VerifyWebSessionConn(m_user, m_workgroup, m_websession, "CS", "FCS Web");
            }
            catch (Exception ex)
            {
                if (Debug)
                {
                    Console.WriteLine("Session Error");
                    Console.WriteLine("HResult : " + ex.HResult.ToString());
                    Console.WriteLine("Message :" + ex.Message);
                    Console.WriteLine("Stack Trace :" + ex.StackTrace);
                }
                WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                WebOperationContext.Current.OutgoingResponse.Headers.Add("HResult", ex.HResult.ToString());
                throw new System.ApplicationException("Forbidden access is denied");
            }

            try
            {
                UMAPIProfiles oProfiles = new UMAPIProfiles();
                oProfiles.CopyWorkgroupInfos(oUser);
                // Every profile in the workgroup is opened and scanned, since the match is made on
                // the code in the loop below.
                oProfiles.Open(oUser.Database, oUser);

                for (int l = 0; l < oProfiles.Count; l++)
                {
                    UMAPIProfile oProfile = (UMAPIProfile)oProfiles[l];
                    oProfile.CopyWorkgroupInfos(oUser);
                    // Profiles that do not match are skipped. If none matches, retour.functions
                    // stays null, not an empty list.
                    if (String.Compare(oProfile.Code, p_oReq.profile, true) != 0)
                    {
                        continue;
                    }
                    // A new list is created for each matching profile, so if several codes match,
                    // the last match's list is the one returned.
                    retour.functions = new List<FuncRight>();
                    if (p_oReq.functions != null)
                    {
                        for (int k = 0; k < p_oReq.functions.Length; k++)
                        {
                            UMAPIFunction oFunction = new UMAPIFunction();
                            FuncRight oRight = new FuncRight();
                            oRight.function = p_oReq.functions[k];
                            // The requested code is parsed into a UMAPIFunction so that the
                            // profile can return its permission entry; non-numeric codes throw and
                            // give error 5.
                            oFunction.Code = Int32.Parse(p_oReq.functions[k]);
                            UMAPIPermission oPermission = (UMAPIPermission)oProfile.RigthGetItem(oFunction);
                            // Both the plain yes status and the disconnected yes status count as
                            // granted; every other status gives false.
                            oRight.right = (oPermission.Status == UmapiEnums.UmapiPermissionStatusEnum.enumUmapiPermissionYes)
                                        || (oPermission.Status == UmapiEnums.UmapiPermissionStatusEnum.enumUmapiPermissionYesDisconnected);
                            retour.functions.Add(oRight);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure after the session check is reported as error 5 with the exception
                // message, and the response is still returned.
                retour.error.number = 5;
                retour.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("FunctionRightsByProfile error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }

            return retour;
        }

    }
}

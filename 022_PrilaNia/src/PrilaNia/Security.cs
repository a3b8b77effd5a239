/*
 * Authenticates each non-OPTIONS request in the constructor and hands back database connection
 * strings encrypted for the caller. The constructor reads the SageUser, SageWkGrp and SageAuth
 * headers and loads the user through UMAPI. It then verifies the web session; on any failure it
 * sets 403 and throws, so no operation runs. GetConnectionString depends on the m_oLoggedUser and
 * m_strWebWorkgroup set there. It finds the workgroup's data link for the product, fetches the
 * requested connection string, and returns it RSA-encrypted with the client's public key as
 * Base64. Failures inside that method are reported through the reply's Erreur rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel.Web;
using System.Text;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Net;
using System.Security.Cryptography;
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;
using UMAPILib;
using System.Globalization;
using System.Runtime.InteropServices;

namespace PrilaNia
{
    [ValidateDataAnnotationsBehavior]
    [SwaggerWcf("/Security")]
    public class Security : ISecurity
    {
        /// <summary>
        /// A number of 0 with an empty description means the request succeeded.
        /// </summary>
        public class Erreur
        {
            public int number;
            public string description = "";
        }

        /// <summary>
        /// Checked by the data-annotation behaviour before the operation runs; RegularExpression
        /// must match the whole value, so "P5" passes and "P55" fails.
        /// </summary>
        public class ConnectionStringReq
        {
            [DataMember, Required]
            [RegularExpression("CS|U2|DWH|BCP|PDS|P5|NEXT|NFS", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = "CS|U2|DWH|BCP|PDS|P5|NEXT|NFS", Example = "P5", Required = true, Description = "Product code")]
            public string product { get; set; }

            [DataMember, Required]
            [RegularExpression("DBA|DBO|USR", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = "DBA|DBO|USR", Example = "DBA", Required = true, Description = "Connection type")]
            public string type { get; set; }

            [DataMember, Required, StringLength(4096, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "<RSAKeyValue><Modulus>4zng5Mk8PQbWXAEbnp27TFwQrcRjEmKjxj7dYwzb0VB5GdYFUlAUv2+vziIf9NAkCDUXHEqznE4lb58ceZBg38Fw5vG/7NTO45FUjFMXYSw0ibogPjC6xYD0y3c/HWs7iBSI2IulqRMt8S29bg+GVP2WFiD5VENJZXIYiLSZUAxNu5D5B9VnKnK42mkQL5vbCTaFNkEI01a6sSXatPPUzg5PfDnF1lg5gvxEnJv/8AZXzAP6YEfxRHcUoIcvI8uT812tSjsg9RReoGuI2siTY1EAfMs0zIkdfgzSG2GO7TNkrNeDw5bviJwDN0UYAPTfKRlxZP7oz1ihFjuph7IVUQ==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>", Required = true, Description = "Public key, obtained with RSA.ToXmlString(false) in C#")]
            public string pubkey { get; set; }
        }

        public class ConnectionStringRep
        {
            /// <summary>
            /// Always set by GetConnectionString; sConnectionString stays null whenever an error is
            /// filled in.
            /// </summary>
            public Erreur error;
            public string sConnectionString;
        }

        /// <summary>
        /// Error number returned when a non-administrator asks for a DBA or DBO connection.
        /// </summary>
        private static int _RIGHT_LEVEL_ = 600;
        private static string _LEVEL_ERROR_MSG_ = "Level error";

        public static bool Debug =  false;
        string m_strWebUser = "";
		string m_strWebWorkgroup = "";
		string m_strWebsession = "";
        UMAPIUser m_oLoggedUser;
        /// <summary>
        /// Replaced by the user's audit culture once the user has been loaded.
        /// </summary>
        System.Globalization.CultureInfo m_iAuditLang = System.Globalization.CultureInfo.CurrentCulture;
        public Security()
        {
            // OPTIONS requests skip every header check and leave m_oLoggedUser null.
            if (string.Compare(WebOperationContext.Current.IncomingRequest.Method, "OPTIONS", true) != 0)
            {
                m_strWebUser = WebOperationContext.Current.IncomingRequest.Headers.Get("SageUser");
                m_strWebWorkgroup = WebOperationContext.Current.IncomingRequest.Headers.Get("SageWkGrp");
                m_strWebsession = WebOperationContext.Current.IncomingRequest.Headers.Get("SageAuth");

                // Any one of the three headers missing is enough to refuse the request with 403.
                if (m_strWebUser == null || m_strWebWorkgroup == null || m_strWebsession == null)
                {
                    if (Debug)
                    {
                        Console.WriteLine("Http header is wrong.");
                    }
                    WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                    throw new ApplicationException("Forbidden access is denied");
                }

                try
                {
                    // Only the user code is URL-decoded; the workgroup and session values are used
                    // exactly as received.
                    m_strWebUser = WebUtility.UrlDecode(m_strWebUser);
                    m_oLoggedUser = new UMAPIUser();
                    m_oLoggedUser.Code = m_strWebUser;
                    m_oLoggedUser.Workgroup = m_strWebWorkgroup;

                    UMAPIUsers users = new UMAPIUsers();

                    // Runs before OpenSingleUser, which is passed m_oLoggedUser.Database.
                    users.CopyWorkgroupInfos(m_oLoggedUser);
                    users.OpenSingleUser(m_oLoggedUser.Database, m_oLoggedUser, m_strWebUser);
                    // The loaded user replaces the placeholder built from the headers, and
                    // workgroup data is copied onto it again.
                    m_oLoggedUser = users[0];

                    m_oLoggedUser.CopyWorkgroupInfos(users);
                    m_iAuditLang = m_oLoggedUser.GetAuditLanguageCulture();
                    // Verify identity
                    m_oLoggedUser.VerifyWebSessionConn(m_strWebUser, m_strWebWorkgroup, m_strWebsession, "CS", "FCS Web");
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
                    // The HResult header exposes the underlying error code alongside the 403.
                    WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                    WebOperationContext.Current.OutgoingResponse.Headers.Add("HResult", ex.HResult.ToString());
                    throw new ApplicationException("Forbidden access is denied");
                }
            }
        }

        /// <summary>
        /// Connection String request
        /// </summary>
        [SwaggerWcfTag(displayTag: "Security", allowDeprecated: false)]
        public ConnectionStringRep GetConnectionString(ConnectionStringReq p_oDataReq)
        {
            if (Debug)
            {
                Console.WriteLine("GetConnectionString method has been called");
            }
            ConnectionStringRep oRep = new ConnectionStringRep();
            oRep.error = new Erreur();
            try
            {
                // The administrator (DBA) and owner (DBO) connections go to an administrator only.
                if (p_oDataReq.type != "USR" && m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelAdministrator)
                {
                    // Returned as a normal reply, not an exception, so the HTTP status stays
                    // unchanged.
                    oRep.error.number = _RIGHT_LEVEL_;
                    oRep.error.description = _LEVEL_ERROR_MSG_;
                    return oRep;
                }

                // Data links are looked up first by the caller's workgroup, then by the product
                // code from the request.
                remoteclient.IXDLOCOM oXDLOCOM = new remoteclient.CDComXDLO().GetRemoteXDLO();
                remoteclient.IDataLink oDL = oXDLOCOM.GetDLGroups().Find(m_strWebWorkgroup).GetDataLinks().Find(p_oDataReq.product);

                string cnnstr = "";
                // Validation limits type to DBA, DBO or USR, so one case always matches.
                switch (p_oDataReq.type)
                {
                    case "DBA": cnnstr = oDL.GetConnStrDBA(); break;
                    case "DBO": cnnstr = oDL.GetConnStrDBO(); break;
                    case "USR": cnnstr = oDL.GetConnStr("users"); break;
                }

                // Encryption uses PKCS#1 v1.5 padding (false), which caps the plaintext at the key
                // size minus 11 bytes. With a 2048-bit key that is 245 bytes, and a longer
                // connection string throws into the catch below.
                using (RSACryptoServiceProvider rSA = new RSACryptoServiceProvider())
                {
                    // Client public key is in XML format
                    rSA.FromXmlString(p_oDataReq.pubkey);
                    // encrypted data is in base64
                    oRep.sConnectionString = Convert.ToBase64String(rSA.Encrypt(Encoding.UTF8.GetBytes(cnnstr), false));
                }
                oXDLOCOM.CloseSession();
            }
            catch (Exception ex)
            {
                // Any failure, including a missing workgroup or data link or a malformed key, ends
                // here with the exception's HResult and message.
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("GetConnectionString error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            return oRep;
        }
    }
}

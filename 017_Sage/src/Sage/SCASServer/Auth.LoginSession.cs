using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel.Web;
using System.Text;
using System.Xml.XPath;
using SwaggerWcf.Attributes;
using UMAPILib;
using UmapiEnums = UMAPILib.UmapiEnums;

namespace Sage.SCASServer
{
    public partial class Auth : IAuth
    {
        #region Public Methods

        /// <summary>
        /// Login (standard, certificate, SAML and Sage ID modes)
        /// </summary>
        [SwaggerWcfTag("Auth")]
        public RetourLogin Login(DataLogin dl)
        {
            if (Debug) { Console.WriteLine("Login method has been called"); }

            RetourLogin retour = new RetourLogin();
            retour.error = new Erreur();

            // for XRT Common User Profile federation
            String w_sOriginalWorkgroup = "";

            try
            {
                TestCSVersion(dl.workgroup);

                // Service accounts only connect through loginsrvc.
                if (dl.user != null && ListSrvcUser.Contains(dl.user.ToUpperInvariant()))
                {
                    if (Debug) { Console.WriteLine("You cannot connect with service user :[{0}]", dl.user); }
                    Trace.TraceInformation("You cannot connect with service user :[{0}]", dl.user);
                    throw new Exception("You cannot connect with service user");
                }

                if (String.Compare(dl.mode, "SAMLV2_AUTH", true) == 0)
                {
                    // The browser goes on to the identity provider, which posts back to spsamlsso.
                    retour.idpurl = m_SamlIdpUrl(dl.workgroup, dl.origin);
                    return retour;
                }

                // for XRT Common User Profile federation
                if (!string.IsNullOrEmpty(dl.usexrtfederation))
                {
                    Uri w_oCalledHost = new Uri(dl.usexrtfederation);
                    string w_sFederationPath = @"/xrtfederation/federation[@federator = " + m_XPathLiteral(dl.workgroup) + "]/federate[@domainname = " + m_XPathLiteral(w_oCalledHost.Host) + "]";
                    XPathNavigator w_oNavXmlXrtFederationFile = m_objNavXmlXrtFederationFile.SelectSingleNode(w_sFederationPath);
                    if (w_oNavXmlXrtFederationFile == null || String.IsNullOrEmpty(w_oNavXmlXrtFederationFile.Value))
                    {
                        if (Debug) { Console.WriteLine("You cannot use federation [{0}]", w_sFederationPath); }
                        throw new System.Exception("You cannot use federation.");
                    }
                    w_sOriginalWorkgroup = dl.workgroup;
                    dl.workgroup = w_oNavXmlXrtFederationFile.Value;
                }

                UMAPIUser oUser = new UMAPIUser();
                oUser.Workgroup = dl.workgroup;
                CacheInfos.selectedworkgroup = dl.workgroup;

                switch (dl.mode.ToUpperInvariant())
                {
                    case "STANDARD_AUTH":
                        {
                            string strUser = dl.user ?? "";
                            if (strUser.IndexOf("@") != -1)
                            {
                                string strNTUser = m_NTUserFromEmail(strUser);
                                if (!String.IsNullOrWhiteSpace(strNTUser))
                                {
                                    strUser = strNTUser;
                                }
                            }
                            oUser.LoginWeb(strUser.ToUpperInvariant(), m_DecodePassword(dl.password, dl.pwdcryptype), true, "CS", "FCS Web");
                            break;
                        }
                    case "STRONG_AUTH":
                        {
                            using (X509Certificate2 cert = new X509Certificate2(Convert.FromBase64String(dl.certificatebase64)))
                            {
                                m_CheckChallenge(dl.workgroup, dl.user, cert, dl.challengerawbase64, dl.challengesignedhex);
                            }
                            oUser.LoginWebTrusted(dl.user.ToUpperInvariant(), "CS", "FCS Web");
                            break;
                        }
                    case "SAGEID_AUTH":
                        {
                            oUser.LoginWebTrusted(m_SageIdUser(dl.workgroup, dl.sageiddata), "CS", "FCS Web");
                            break;
                        }
                }

                if (!string.IsNullOrEmpty(dl.usexrtfederation))
                {
                    // The federated user works in the original workgroup under a token of the XRTCOM service.
                    string w_sSrvc = "XRTCOM";
                    UMAPIUser w_oUser = new UMAPIUser();
                    w_oUser.Workgroup = w_sOriginalWorkgroup;
                    w_oUser.LoginWeb("SRVC_" + w_sSrvc, "SRVC_PASSWORD_PLACEHOLDER_" + w_sSrvc, true, "CS", "FCS Web");

                    retour.authorization = w_oUser.GenerateToken(dl.workgroup + "_" + oUser.Code);
                    retour.fcsuser = System.Net.WebUtility.UrlEncode(dl.workgroup + "_" + oUser.Code).Replace("+", "%20");
                }
                else
                {
                    retour.authorization = oUser.m_WebSession;
                    retour.fcsuser = System.Net.WebUtility.UrlEncode(oUser.Code).Replace("+", "%20");
                }
                retour.description = oUser.Description;
                retour.twofactorauth = oUser.m_TwoFactorAuth;

                m_SetUserSession(oUser.Code);
            }
            catch (Exception e)
            {
                if (Debug) { Console.WriteLine("Login error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
                Trace.TraceError("Login error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "]");

                retour.error.number = 3;
                retour.error.hresult = e.HResult;
                retour.error.description = ShowFriendlyMessage ? e.Message : UMAPIException.resourceManager.GetString("MSG_ACCESS_DENIED", m_currentculture);
            }
            return retour;
        }

        /// <summary>
        /// Check that the web session of the headers is alive: 403 when it is not
        /// </summary>
        [SwaggerWcfTag("Auth")]
        public void VerifyWebSession()
        {
            if (Debug) { Console.WriteLine("VerifyWebSession method has been called"); }

            m_VerifySession();
        }

        /// <summary>
        /// End the web session of the headers
        /// </summary>
        [SwaggerWcfTag("Auth")]
        public void Disconnect()
        {
            if (Debug) { Console.WriteLine("Disconnect method has been called"); }

            UMAPIUser user = m_VerifySession();
            try
            {
                user.Disconnect(m_user, m_workgroup, "CS", "FCS Web");
                lock (UserSession)
                {
                    UserSession.Remove(m_user);
                }
            }
            catch (Exception e)
            {
                if (Debug) { Console.WriteLine("Disconnect error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
                throw new ApplicationException(e.Message);
            }
        }

        /// <summary>
        /// Public key of the certificate (serialnumberforpwdcrypt) the clients encrypt passwords with;
        /// none when no certificate is set: passwords then travel Base64 encoded.
        /// </summary>
        [SwaggerWcfTag("Auth")]
        public PublicKeyRep GetRsaPublicKeyForPwdCrypt()
        {
            if (Debug) { Console.WriteLine("GetRsaPublicKeyForPwdCrypt method has been called"); }

            PublicKeyRep resultRequest = new PublicKeyRep();
            resultRequest.error = new Erreur();

            try
            {
                if (m_CertCryptPwd != null)
                {
                    RSA rsa = m_CertCryptPwd.GetRSAPublicKey();
                    RSAParameters l_oParams = rsa.ExportParameters(false);
                    resultRequest.rsapublickey = new RsaPublicKey();
                    resultRequest.rsapublickey.keysize = rsa.KeySize;
                    resultRequest.rsapublickey.modulus = BitConverter.ToString(l_oParams.Modulus).Replace("-", "");
                    resultRequest.rsapublickey.exponent = BitConverter.ToString(l_oParams.Exponent).Replace("-", "");
                }
            }
            catch (Exception e)
            {
                resultRequest.error.number = 1;
                resultRequest.error.description = e.Message;
                if (Debug) { Console.WriteLine("GetRsaPublicKeyForPwdCrypt error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
            }
            return resultRequest;
        }

        /// <summary>
        /// Generate a token for a user: asked by a service (super administrator) session, which
        /// proves with its certificate that it asks for this user; the token comes back encrypted
        /// with that certificate.
        /// </summary>
        [SwaggerWcfTag("Auth")]
        public GenerateTokenRep GenerateToken(GenerateTokenReq l_oReq)
        {
            if (Debug) { Console.WriteLine("GenerateToken method has been called"); }

            GenerateTokenRep resultRequest = new GenerateTokenRep();
            resultRequest.error = new Erreur();

            UMAPIUser sessionUser = m_VerifySession();
            UMAPIUser user = sessionUser;
            X509Certificate2 cert = null;

            try
            {
                // Update user's informations
                UMAPIUsers tmpUsers = new UMAPIUsers();
                tmpUsers.CopyWorkgroupInfos(user);
                tmpUsers.OpenSingleUser(user.Database, user, m_user);
                user = (UMAPIUser)tmpUsers[0];
                user.CopyWorkgroupInfos(tmpUsers);

                if (user.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.USER_SUPER_ADMINISTRATOR)
                { throw new Exception("You do not have enough permission."); }

                if (Debug) { Console.WriteLine("Retreave certificate : SerialNumber = [" + l_oReq.serialnumber + "]"); }

                cert = m_GetCert(l_oReq.serialnumber, "LocalMachine");
                if (cert == null)
                {
                    cert = m_GetCert(l_oReq.serialnumber, "CurrentUser");
                }
                if (cert == null)
                {
                    throw new Exception("Cannot retreave certificate.");
                }

                using (RSACryptoServiceProvider rsa = (RSACryptoServiceProvider)cert.PublicKey.Key)
                {
                    if (!m_VerifySigned(rsa, l_oReq.hashalgo, l_oReq.username, l_oReq.signedusername))
                    {
                        throw new Exception("invalid signing.");
                    }

                    string sKey = "[" + m_workgroup + "][" + m_user + "][" + l_oReq.username.ToUpperInvariant() + "]";
                    string l_newtoken = null;
                    lock (m_GenerateTokenCache)
                    {
                        if (m_GenerateTokenCache.ContainsKey(sKey) && m_GenerateTokenCache[sKey].expirydate > DateTime.Now)
                        {
                            l_newtoken = m_GenerateTokenCache[sKey].authorization;
                        }
                    }
                    if (l_newtoken == null)
                    {
                        l_newtoken = sessionUser.GenerateToken(l_oReq.username.ToUpperInvariant());
                        lock (m_GenerateTokenCache)
                        {
                            m_GenerateTokenCache[sKey] = (l_newtoken, DateTime.Now.AddMinutes(CacheGenerateTokenDuration));
                        }
                    }

                    // encrypt newtoken
                    resultRequest.cryptednewtoken = Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(l_newtoken), false));
                }
            }
            catch (Exception e)
            {
                resultRequest.error.number = 8;
                resultRequest.error.description = e.Message;
                if (Debug) { Console.WriteLine("GenerateToken error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
            }
            finally
            {
                if (cert != null)
                {
                    cert.Dispose();
                }
            }
            return resultRequest;
        }

        /// <summary>
        /// Pre-login with a X509 certificate: hands out the challenge the user signs for STRONG_AUTH
        /// </summary>
        [SwaggerWcfTag("Auth")]
        public ResponsePreLoginX509 PreloginX509(RequestPreLoginX509 p_oReq)
        {
            if (Debug) { Console.WriteLine("PreloginX509 method has been called"); }

            ResponsePreLoginX509 resultRequest = new ResponsePreLoginX509();
            resultRequest.error = new Erreur();

            try
            {
                TestCSVersion(p_oReq.workgroup);

                using (X509Certificate2 cert = new X509Certificate2(Convert.FromBase64String(p_oReq.certificatebase64)))
                {
                    if (DateTime.Now < cert.NotBefore || DateTime.Now > cert.NotAfter)
                    {
                        throw new Exception("The certificate is not valid at this date.");
                    }

                    byte[] l_abChallenge = new byte[32];
                    using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                    {
                        rng.GetBytes(l_abChallenge);
                    }
                    resultRequest.challengerawbase64 = Convert.ToBase64String(l_abChallenge);

                    lock (m_X509Challenges)
                    {
                        foreach (string sOld in m_X509Challenges.Where(c => c.Value.expirydate < DateTime.Now).Select(c => c.Key).ToList())
                        {
                            m_X509Challenges.Remove(sOld);
                        }
                        m_X509Challenges[resultRequest.challengerawbase64] = ("[" + p_oReq.workgroup + "][" + p_oReq.user.ToUpperInvariant() + "][" + cert.Thumbprint + "]", DateTime.Now.AddMinutes(5));
                    }
                }
            }
            catch (Exception e)
            {
                resultRequest.error.number = 3;
                resultRequest.error.hresult = e.HResult;
                resultRequest.error.description = ShowFriendlyMessage ? e.Message : UMAPIException.resourceManager.GetString("MSG_ACCESS_DENIED", m_currentculture);
                if (Debug) { Console.WriteLine("PreloginX509 error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
            }
            return resultRequest;
        }

        #endregion

        /// <summary>
        /// Challenges handed out by preloginx509: challenge -> ([workgroup][user][certificate thumbprint], expiry)
        /// </summary>
        private static Dictionary<string, (string owner, DateTime expirydate)> m_X509Challenges = new Dictionary<string, (string owner, DateTime expirydate)>();

        /// <summary>
        /// STRONG_AUTH: the challenge was handed out to this user and certificate, and is signed
        /// (SHA256, PKCS#1) by the certificate's key. A challenge serves once.
        /// </summary>
        private void m_CheckChallenge(string p_sWorkgroup, string p_sUser, X509Certificate2 p_oCert, string p_sChallengeB64, string p_sSignedHex)
        {
            (string owner, DateTime expirydate) l_oChallenge;
            lock (m_X509Challenges)
            {
                if (p_sChallengeB64 == null || !m_X509Challenges.TryGetValue(p_sChallengeB64, out l_oChallenge))
                {
                    throw new Exception("Unknown challenge.");
                }
                m_X509Challenges.Remove(p_sChallengeB64);
            }
            if (l_oChallenge.expirydate < DateTime.Now || l_oChallenge.owner != "[" + p_sWorkgroup + "][" + (p_sUser ?? "").ToUpperInvariant() + "][" + p_oCert.Thumbprint + "]")
            {
                throw new Exception("The challenge is not valid.");
            }
            RSA rsa = p_oCert.GetRSAPublicKey();
            if (rsa == null || !rsa.VerifyData(Convert.FromBase64String(p_sChallengeB64), m_HexStringToByteArray(p_sSignedHex ?? ""), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1))
            {
                throw new Exception("invalid signing.");
            }

            // The user must be allowed X509 sign-in (AUTHENTICATE_X509) and the certificate must be his:
            // its subject names him (common name = user code or account, or e-mail = his e-mail) and,
            // when the workgroup's settings ask it, its chain is trusted.
            UMAPIUser oUser = new UMAPIUser();
            oUser.Workgroup = p_sWorkgroup;
            UMAPIUsers oUsers = new UMAPIUsers();
            oUsers.CopyWorkgroupInfos(oUser);
            oUsers.OpenSingleUser(oUser.Database, oUser, (p_sUser ?? "").ToUpperInvariant());
            if (oUsers.Count == 0 || !((UMAPIUser)oUsers[0]).AuthenticateX509)
            {
                throw new Exception("X509 sign-in is not allowed for this user.");
            }
            oUser = (UMAPIUser)oUsers[0];
            string sName = p_oCert.GetNameInfo(X509NameType.SimpleName, false) ?? "";
            string sEmail = p_oCert.GetNameInfo(X509NameType.EmailName, false) ?? "";
            if (String.Compare(sName, oUser.Code, true) != 0 && String.Compare(sName, oUser.Code.Substring(oUser.Code.LastIndexOf('\\') + 1), true) != 0
                && (String.IsNullOrEmpty(oUser.EMail) || String.Compare(sEmail, oUser.EMail, true) != 0))
            {
                throw new Exception("The certificate is not the user's.");
            }
            PasswordPolicyWeb oPolicy = new PasswordPolicyWeb(oUser);
            if (oPolicy.SecureAuthenticationCheckCertificateSignature)
            {
                X509Chain oChain = new X509Chain();
                oChain.ChainPolicy.RevocationMode = oPolicy.SecureAuthenticationCheckCRLMode;
                oChain.ChainPolicy.RevocationFlag = oPolicy.SecureAuthenticationCheckCRLFlag;
                if (!oChain.Build(p_oCert))
                {
                    throw new Exception("The certificate is not trusted.");
                }
            }
        }

        /// <summary>
        /// Session of the headers (SageUser, SageWkGrp, SageAuth); answers 403 when it is not alive.
        /// </summary>
        private UMAPIUser m_VerifySession()
        {
            UMAPIUser user = null;
            try
            {
                user = new UMAPIUser();
                user.Code = m_user;
                user.Workgroup = m_workgroup;

                user.VerifyWebSessionConn(m_user, m_workgroup, m_websession, "CS", "FCS Web");
            }
            catch (Exception e)
            {
                if (Debug)
                {
                    Console.WriteLine("Session Error");
                    Console.WriteLine("HResult : " + e.HResult.ToString());
                    Console.WriteLine("Message :" + e.Message);
                    Console.WriteLine("Stack Trace :" + e.StackTrace);
                }

                // Add Error
                WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                WebOperationContext.Current.OutgoingResponse.Headers.Add("HResult", e.HResult.ToString());
                throw new ApplicationException($"Forbidden access is denied");
            }
            return user;
        }

        private static void m_SetUserSession(string p_sCode)
        {
            lock (UserSession)
            {
                UserSession[p_sCode] = DateTime.Now;
            }
        }

        /// <summary>
        /// Clear password from the request: B64, or RSA with the certificate of serialnumberforpwdcrypt
        /// (hexadecimal of the encrypted bytes, Base64 encoded)
        /// </summary>
        private string m_DecodePassword(string p_sPassword, string p_sCryptType)
        {
            if (String.IsNullOrEmpty(p_sPassword))
            {
                return "";
            }
            if (String.Compare(p_sCryptType, "RSA", true) == 0)
            {
                if (m_CertCryptPwd == null)
                {
                    throw new Exception("CERTIFICATE NOT DEFINED");
                }
                string l_sPwdHex = Encoding.UTF8.GetString(Convert.FromBase64String(p_sPassword));
                // The key belongs to the cached certificate: it is used, not disposed.
                RSACryptoServiceProvider rsa = (RSACryptoServiceProvider)m_CertCryptPwd.PrivateKey;
                return Encoding.UTF8.GetString(rsa.Decrypt(m_HexStringToByteArray(l_sPwdHex), false));
            }
            return Encoding.UTF8.GetString(Convert.FromBase64String(p_sPassword));
        }

        /// <summary>
        /// Signature of a text as loginsrvc checks it: SHA256 over ASCII, SHA1 over UTF-16.
        /// </summary>
        private static bool m_VerifySigned(RSACryptoServiceProvider rsa, string p_sHashAlgo, string p_sText, string p_sSignedB64)
        {
            if (p_sHashAlgo == "SHA256")
            {
                byte[] tabHash = new SHA256Managed().ComputeHash(new ASCIIEncoding().GetBytes(p_sText));
                return rsa.VerifyHash(tabHash, CryptoConfig.MapNameToOID("SHA256"), Convert.FromBase64String(p_sSignedB64));
            }
            else if (p_sHashAlgo == "SHA1")
            {
                byte[] tabHash = new SHA1Managed().ComputeHash(new UnicodeEncoding().GetBytes(p_sText));
                return rsa.VerifyHash(tabHash, CryptoConfig.MapNameToOID("SHA1"), Convert.FromBase64String(p_sSignedB64));
            }
            throw new Exception("Unknown hashing algorithm.");
        }

        /// <summary>
        /// Check that the workgroup's Common Services (CS) database answers; its product version is
        /// read once per workgroup.
        /// </summary>
        public static void TestCSVersion(string p_sWorkgroup)
        {
            lock (m_CsProductVersion)
            {
                if (m_CsProductVersion.ContainsKey(p_sWorkgroup ?? ""))
                {
                    return;
                }
            }
            UMAPIDatabase oDB = new UMAPIDatabase();
            oDB.Workgroup = p_sWorkgroup;
            string sVersion = oDB.UMAPIDataVersion.ToString();
            lock (m_CsProductVersion)
            {
                m_CsProductVersion[p_sWorkgroup] = sVersion;
            }
        }

        /// <summary>
        /// Certificate of the given serial number in the personal store of the given location
        /// </summary>
        private static X509Certificate2 m_GetCert(string p_sSerialNumber, string p_sStoreLocation)
        {
            if (string.IsNullOrWhiteSpace(p_sSerialNumber))
            {
                return null;
            }
            X509Store store = new X509Store(StoreName.My, (StoreLocation)Enum.Parse(typeof(StoreLocation), p_sStoreLocation));
            try
            {
                store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
                X509Certificate2Collection certs = store.Certificates.Find(X509FindType.FindBySerialNumber, p_sSerialNumber, false);
                return certs.Count > 0 ? certs[0] : null;
            }
            catch (CryptographicException)
            {
                return null;
            }
            finally
            {
                store.Close();
            }
        }

        private static byte[] m_HexStringToByteArray(string hex)
        {
            int l_iHexLen = hex.Length;
            byte[] l_abRawByteArray = new byte[l_iHexLen / 2];
            for (int l_iIter = 0; l_iIter < l_iHexLen; l_iIter += 2)
            {
                l_abRawByteArray[l_iIter / 2] = Convert.ToByte(hex.Substring(l_iIter, 2), 16);
            }
            return l_abRawByteArray;
        }

        /// <summary>
        /// DOMAIN\account of the domain user holding this e-mail address; empty when there is none
        /// (or no domain).
        /// </summary>
        private string m_NTUserFromEmail(string p_sEmail)
        {
            try
            {
                using (System.DirectoryServices.AccountManagement.PrincipalContext ctx = new System.DirectoryServices.AccountManagement.PrincipalContext(System.DirectoryServices.AccountManagement.ContextType.Domain))
                using (System.DirectoryServices.AccountManagement.UserPrincipal qbe = new System.DirectoryServices.AccountManagement.UserPrincipal(ctx) { EmailAddress = p_sEmail })
                using (System.DirectoryServices.AccountManagement.PrincipalSearcher searcher = new System.DirectoryServices.AccountManagement.PrincipalSearcher(qbe))
                {
                    System.DirectoryServices.AccountManagement.Principal found = searcher.FindOne();
                    if (found == null)
                    {
                        return "";
                    }
                    return Environment.UserDomainName + "\\" + found.SamAccountName;
                }
            }
            catch (Exception e)
            {
                if (Debug) { Console.WriteLine("m_NTUserFromEmail error : [" + e.Message + "]"); }
                return "";
            }
        }

        /// <summary>
        /// The SageApiKey header holds the api key set for the workgroup (setting apikey, title:key)
        /// </summary>
        private bool m_IsApiKeyOk(string p_sWorkgroup, string p_sSerialNumber)
        {
            if (string.IsNullOrEmpty(m_sageapikey) || string.IsNullOrEmpty(p_sWorkgroup))
            {
                return false;
            }
            foreach (DictionaryEntry entry in HashApiKey)
            {
                if (String.Compare((string)entry.Key, p_sWorkgroup, true) == 0)
                {
                    return String.Equals((string)entry.Value, m_sageapikey, StringComparison.Ordinal);
                }
            }
            return false;
        }
    }
}

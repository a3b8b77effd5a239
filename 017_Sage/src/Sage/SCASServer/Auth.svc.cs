/*
 * Handles authentication requests for a web service: changing a password that is expired or
 * blocked by a rule, renewing a session token, checking another user's credentials or details, and
 * logging in a named service user. Each public method builds a response holding an Erreur object
 * and reports most failures through error.number and error.description instead of throwing. The
 * one exception is a failed session check, which sets HTTP 403 and an HResult header, then throws.
 * Session-based methods first verify m_user, m_workgroup and m_websession, then reload the user
 * through UMAPIUsers.OpenSingleUser before checking rights. LoginSrvcExt checks an API key and
 * then delegates to LoginSrvc, and m_XPathLiteral quotes the values placed into the federation
 * XPath query.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Text;
using System.Xml.XPath;
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;
using UMAPILib;
using UmapiEnums = UMAPILib.UmapiEnums;

namespace Sage.SCASServer
{
    public partial class Auth : IAuth
    {
        #region Public Methods

        /// <summary>
        /// Change password of user if expired/time/rule not respected
        /// </summary>
        [SwaggerWcfTag("Auth")]
        public ResponseChgPwdExpOrByRule ChgPwdExpOrByRule(RequestChgPwdExpOrByRule l_oReq)
        {
            if (Debug) { Console.WriteLine($"ChgPwdExpOrByRule method has been called"); }

            // Initialize response variable
            ResponseChgPwdExpOrByRule resultRequest = new ResponseChgPwdExpOrByRule();
            // The error object is created before any check, so every early return carries a
            // non-null error; on success its fields are left unset.
            resultRequest.error = new Erreur();

            // for XRT Common User Profile federation
            String w_sOriginalWorkgroup = "";

            // Error codes used here: 2 for an empty old password, 3 for an empty new password, 4
            // when the old password still logs in, 5 for a user that is not FCS_AUTHTYPE, and 1
            // for anything the outer catch receives, including invalid Base64 and federation
            // refusals.
            try
            {
                // Check whether all information are provided
                if (!string.IsNullOrWhiteSpace(l_oReq.old_password))
                {
                    // Check whether new password is given
                    if (!string.IsNullOrWhiteSpace(l_oReq.new_password))
                    {
                        // for XRT Common User Profile federation
                        if (!string.IsNullOrEmpty(l_oReq.usexrtfederation))
                        {
                            // Only the host part of usexrtfederation is used; a string that is not
                            // an absolute URI makes the Uri constructor throw, which ends as error
                            // 1.
                            Uri w_oCalledHost = new Uri(l_oReq.usexrtfederation);
                            // For example, workgroup W1 and host h1 give
                            // /xrtfederation/federation[@federator = 'W1']/federate[@domainname =
                            // 'h1']. Both values pass through m_XPathLiteral, so a quote in either
                            // one cannot end the literal early.
                            string w_sFederationPath = @"/xrtfederation/federation[@federator = " + m_XPathLiteral(l_oReq.workgroup) + "]/federate[@domainname = " + m_XPathLiteral(w_oCalledHost.Host) + "]";
                            // SelectSingleNode returns null when nothing matches, which means this
                            // workgroup is not allowed to federate with the calling host.
                            XPathNavigator w_oNavXmlXrtFederationFile = m_objNavXmlXrtFederationFile.SelectSingleNode(w_sFederationPath);
                            if (w_oNavXmlXrtFederationFile == null)
                            {
                                if (Debug) { Console.WriteLine("You cannot use federation [{0}]", w_sFederationPath); }
                                throw new System.Exception("You cannot use federation (1).");
                            }

                            // The matched node's string value is the workgroup name to use instead
                            // of the requested one; an empty value is refused.
                            if (String.IsNullOrEmpty(w_oNavXmlXrtFederationFile.Value))
                            {
                                if (Debug) { Console.WriteLine("You cannot use federation [workgroup is empty]"); }
                                throw new System.Exception("You cannot use federation (2).");
                            }

                            // The request object itself is changed here, so every later use of
                            // l_oReq.workgroup means the federated workgroup. The original value
                            // is kept for the service login that issues the federated token.
                            w_sOriginalWorkgroup = l_oReq.workgroup;
                            l_oReq.workgroup = w_oNavXmlXrtFederationFile.Value;
                        }

                        // Initialize user variable
                        UMAPIUser l_oUser = new UMAPIUser();

                        // Set workgroup
                        l_oUser.Workgroup = l_oReq.workgroup;

                        // Decode old password from base64
                        byte[] toto3 = Convert.FromBase64String(l_oReq.old_password);
                        // An invalid Base64 string throws a FormatException here, which the outer
                        // catch reports as error 1.
                        string sPasswordEncode = Encoding.UTF8.GetString(toto3);

                        // A successful login with the old password means it is neither expired nor
                        // blocked by a rule, so the change is refused with error 4. The password
                        // is changed only when this login fails with one of the two expected
                        // HResults.
                        try
                        {
                            // Try to login
                            l_oUser.LoginWeb(l_oReq.user.ToUpperInvariant(), sPasswordEncode, true, "CS", "FCS Web");
                            resultRequest.error.number = 4;
                            resultRequest.error.description = "YOU CANNOT CHANGE YOUR PASSWORD";
                            return resultRequest;
                        }
                        catch (Exception e)
                        {
                            // These two exceptions are built only to read their HResult values for
                            // comparison with the caught one; they are never thrown. They use the
                            // audit culture of l_oUser, which has its workgroup set but is not
                            // logged in.
                            UMAPIException umapiPasswordExpiredOrMustBeChanged = new UMAPIException((UmapiEnums.ExceptionMessagesEnum)UmapiEnums.UMAPIExceptionResEnum.UMAPI_Auth_Invalid_Passwd, l_oUser.GetAuditLanguageCulture());
                            UMAPIException umapiAccessDeniedBecauseOfRulesOnUsername = new UMAPIException((UmapiEnums.ExceptionMessagesEnum)UmapiEnums.UMAPIExceptionResEnum.UMAPI_Auth_Invalid_UserName_Passwd, l_oUser.GetAuditLanguageCulture());

                            // Check the return value matches error : password expired or password change mandatory
                            if (e.HResult == umapiPasswordExpiredOrMustBeChanged.HResult || e.HResult == umapiAccessDeniedBecauseOfRulesOnUsername.HResult)
                            {
                                // Check whether user is a regular one
                                if (l_oUser.AuthenticationType == UmapiEnums.UmapiUserAuthenticationType.FCS_AUTHTYPE)
                                {
                                    // The new password is decoded only after the user type check,
                                    // so an invalid new Base64 value for a non-FCS user still
                                    // yields error 5.
                                    byte[] toto4 = Convert.FromBase64String(l_oReq.new_password);
                                    string sNewPasswordEncode = Encoding.UTF8.GetString(toto4);

                                    // Retrieve user data
                                    l_oUser.Code = l_oReq.user.ToUpperInvariant();
                                    // The audit text is built before the change but written only
                                    // after ChangeLoggedUsersPassword returns. If the change
                                    // throws, nothing is audited and the caller gets error 1.
                                    string w_sMessage = String.Format(UMAPIException.resourceManager.GetString("Audit.UMAPIUserChangedHisPassword", l_oUser.GetAuditLanguageCulture()), l_oUser.Code);

                                    // Set the new password
                                    l_oUser.ChangeLoggedUsersPassword(sPasswordEncode, sNewPasswordEncode);
                                    // Logoff runs after the audit entry is written, so the entry
                                    // is recorded through the session that made the change.
                                    l_oUser.SystemAudit.AddSystemInfoLog(w_sMessage);

                                    // Logoff the current user
                                    l_oUser.Logoff();

                                    // for XRT Common User Profile federation
                                    if (!string.IsNullOrEmpty(l_oReq.usexrtfederation))
                                    {
                                        // On the federation path, the service user SRVC_XRTCOM
                                        // logs in to the caller's original workgroup and issues a
                                        // token for a name built from the federated workgroup and
                                        // the user code.
                                        string w_sSrvc = "XRTCOM";
                                        UMAPIUser w_oUser = new UMAPIUser();
                                        w_oUser.Workgroup = w_sOriginalWorkgroup;
                                        w_oUser.LoginWeb("SRVC_" + w_sSrvc, "SRVC_PASSWORD_PLACEHOLDER_" + w_sSrvc, true, "CS", "FCS Web");

                                        // For example, federated workgroup FED and user code ABC
                                        // give the token subject and the returned username
                                        // FED_ABC. The username field is filled only on this path.
                                        string w_sTokenFederate = w_oUser.GenerateToken(l_oReq.workgroup + "_" + l_oUser.Code);
                                        resultRequest.username = l_oReq.workgroup + "_" + l_oUser.Code;
                                        resultRequest.description = l_oUser.Description;
                                        resultRequest.twofactorauth = l_oUser.m_TwoFactorAuth;
                                        resultRequest.authorization = w_sTokenFederate;
                                    }
                                    else
                                    {
                                        // Try to login with new password
                                        l_oUser.Workgroup = l_oReq.workgroup;
                                        // Without federation, the user logs in again with the new
                                        // password to get a fresh web session, which is returned
                                        // as authorization. This also confirms that the new
                                        // password is accepted.
                                        l_oUser.LoginWeb(l_oReq.user.ToUpperInvariant(), sNewPasswordEncode, true, "CS", "FCS Web");

                                        // Serialize the result
                                        resultRequest.description = l_oUser.Description;
                                        resultRequest.twofactorauth = l_oUser.m_TwoFactorAuth;
                                        resultRequest.authorization = l_oUser.m_WebSession;
                                    }
                                }
                                else
                                {
                                    // Only FCS_AUTHTYPE users may change their password here;
                                    // other authentication types get error 5.
                                    resultRequest.error.number = 5;
                                    resultRequest.error.description = "YOU CANNOT CHANGE THE PASSWORD OF THIS USER TYPE";
                                    return resultRequest;
                                }
                            }
                            else
                            {
                                // Any other login failure, such as an unknown user or a wrong old
                                // password, goes to the outer catch and becomes error 1 carrying
                                // its message.
                                throw e;
                            }
                        }
                    }
                    else
                    {
                        // Reached when old_password is present but new_password is null, empty or
                        // whitespace.
                        resultRequest.error.number = 3;
                        resultRequest.error.description = "WRONG NEW PASSWORD";
                        return resultRequest;
                    }
                }
                else
                {
                    // Reached when old_password is null, empty or whitespace, before new_password
                    // is looked at.
                    resultRequest.error.number = 2;
                    resultRequest.error.description = "WRONG OLD PASSWORD";
                    return resultRequest;
                }
            }
            catch (Exception e)
            {
                // Unlike a failed session check, this path leaves the HTTP status alone and
                // returns a normal response carrying the message.
                resultRequest.error.number = 1;
                resultRequest.error.description = e.Message;
                if (Debug) { Console.WriteLine("ChgPwdExpOrByRule error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
            }

            return resultRequest;
        }

        /// <summary>
        /// Refresh token using signed key and service name
        /// </summary>
        [SwaggerWcfTag("Auth")]
        public RefreshTokenRep RefreshToken(RefreshTokenReq p_oReq)
        {
            // Renews the session token of the current caller. The caller must prove it holds the
            // private key of a stored certificate by signing m_websession, and it gets the new
            // token back encrypted with that certificate's public key.
            if (Debug) { Console.WriteLine($"RefreshToken method has been called"); }

            RefreshTokenRep resultRequest = new RefreshTokenRep();
            resultRequest.error = new Erreur();

            // Create UMAPIUser and initialize
            UMAPIUser user = null;

            // If the session check fails, the response becomes 403 with the HResult in a header,
            // and the method throws, so no RefreshTokenRep is returned.
            try
            {
                // INIT first user's connexion
                user = new UMAPIUser();
                // m_user is used as received here, while RefreshTokenWeb and CheckUser URL-decode
                // it first.
                user.Code = m_user;
                user.Workgroup = m_workgroup;

                // Verify session of user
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

            // The certificate is declared outside the try so that the finally block can dispose of
            // it on every path.
            X509Certificate2 cert = null;

            try
            {
                // Update user's informations
                UMAPIUsers tmpUsers = new UMAPIUsers();
                // The verified session user lends its workgroup connection details to tmpUsers,
                // which loads the stored record for m_user. That record replaces user and receives
                // the connection details back, so that IsAllowedTo and RefreshToken act on the
                // full stored user.
                tmpUsers.CopyWorkgroupInfos(user);
                tmpUsers.OpenSingleUser(user.Database, user, m_user);
                user = (UMAPIUser)tmpUsers[0];
                user.CopyWorkgroupInfos(tmpUsers);

                // Check rights
                if (user.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_REFRESHTOKEN_) == false)
                    throw new Exception(_PERMISSION_ERROR_MSG_);

                // The serial number is written to both the console (only in Debug) and the trace
                // log before the lookup.
                if (Debug) { Console.WriteLine("Retreave certificate : SerialNumber = [" + p_oReq.serialnumber + "]"); }
                Trace.TraceInformation("Retreave certificate : SerialNumber = [" + p_oReq.serialnumber + "]");

                // get certificate from repository store with requested serial number
                if (!string.IsNullOrWhiteSpace(p_oReq.serialnumber))
                {
                    // The LocalMachine store is tried first and CurrentUser only when that returns
                    // null. A certificate found in neither store is reported as error 8.
                    cert = m_GetCert(p_oReq.serialnumber, "LocalMachine");
                    if (cert == null)
                    {
                        cert = m_GetCert(p_oReq.serialnumber, "CurrentUser");
                    }
                }
                else
                {
                    // A blank serial number is refused before any store is searched.
                    throw new Exception("Serialnumber was empty.");
                }

                if (cert == null)
                {
                    throw new Exception("Cannot retreave certificate.");
                }

                // Only the public key is used, first to verify the signature and then to encrypt
                // the new token. Casting a certificate key that is not RSA throws
                // InvalidCastException, which becomes error 8.
                using (RSACryptoServiceProvider rsa = (RSACryptoServiceProvider)cert.PublicKey.Key)
                {
                    // hashalgo is compared by exact, case-sensitive equality, so "sha256" falls
                    // through to the unknown-algorithm error.
                    if (p_oReq.hashalgo == "SHA256")
                    {
                        // Hash token Id
                        SHA256Managed sha = new SHA256Managed();
                        ASCIIEncoding asciiEnc = new ASCIIEncoding();
                        // The two branches hash different byte forms of the session: SHA256 uses
                        // ASCII bytes and SHA1 uses UTF-16LE bytes. For session "AB" that is 41 42
                        // versus 41 00 42 00, so the client must sign the same form.
                        byte[] tabToSign = asciiEnc.GetBytes(m_websession);
                        byte[] tabHash = sha.ComputeHash(tabToSign);
                        // signedtoken must be Base64; invalid text throws a FormatException,
                        // reported as error 8 like a failed verification.
                        if (!rsa.VerifyHash(tabHash, CryptoConfig.MapNameToOID("SHA256"), Convert.FromBase64String(p_oReq.signedtoken)))
                        {
                            throw new Exception("invalid signing.");
                        }
                    }
                    else if (p_oReq.hashalgo == "SHA1")
                    {
                        // Hash token Id
                        SHA1Managed sha = new SHA1Managed();
                        UnicodeEncoding unicodeEncoding = new UnicodeEncoding();
                        byte[] tabToSign = unicodeEncoding.GetBytes(m_websession);
                        byte[] tabHash = sha.ComputeHash(tabToSign);
                        if (!rsa.VerifyHash(tabHash, CryptoConfig.MapNameToOID("SHA1"), Convert.FromBase64String(p_oReq.signedtoken)))
                        {
                            throw new Exception("invalid signing.");
                        }
                    }
                    else
                    {
                        // Any other algorithm name is refused before the token is renewed, so no
                        // new token is issued without a verified signature.
                        throw new Exception("Unknown hashing algorithm.");
                    }

                    // renew token
                    String l_newtoken = user.RefreshToken(m_user, m_websession, m_workgroup);

                    // encrypt newtoken
                    resultRequest.cryptednewtoken = Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(l_newtoken), false));
                }
            }
            catch (Exception e)
            {
                // Error 8 covers every failure after the session check, from missing rights to a
                // failed signature check.
                resultRequest.error.number = 8;
                resultRequest.error.description = e.Message;
                if (Debug) { Console.WriteLine("RefreshToken error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
            }
            finally
            {
                // The certificate is disposed even on error, after the using block has already
                // released the RSA key.
                if (cert != null)
                {
                    cert.Dispose();
                }
            }
            return resultRequest;
        }

        /// <summary>
        /// Refresh token - from web client
        /// </summary>
        [SwaggerWcfTag("Auth")]
        public RefreshTokenWebRep RefreshTokenWeb()
        {
            // Renews the token for a browser client. There is no signature; it relies on the
            // session check, the refresh right and the start time stored in UserSession.
            if (Debug) { Console.WriteLine($"RefreshTokenWeb method has been called"); }

            RefreshTokenWebRep resultRequest = new RefreshTokenWebRep();
            resultRequest.error = new Erreur();

            string l_sUMAPICode = "";

            // Create UMAPIUser and initialize
            UMAPIUser user = null;

            // A missing user or workgroup gives error 12 without any session check or 403.
            if (!String.IsNullOrEmpty(m_user) && !String.IsNullOrEmpty(m_workgroup))
            {
                try
                {
                    // INIT first user's connexion
                    l_sUMAPICode = System.Net.WebUtility.UrlDecode(m_user);
                    user = new UMAPIUser();
                    user.Code = l_sUMAPICode;
                    user.Workgroup = m_workgroup;

                    // Verify session of user
                    user.VerifyWebSessionConn(l_sUMAPICode, m_workgroup, m_websession, "CS", "FCS Web");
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

                // This block runs only after the session check passed; failures here give error 9
                // or the session errors 10 and 11, never a 403.
                try
                {
                    // Update user's informations
                    UMAPIUsers tmpUsers = new UMAPIUsers();
                    tmpUsers.CopyWorkgroupInfos(user);
                    tmpUsers.OpenSingleUser(user.Database, user, l_sUMAPICode);
                    user = (UMAPIUser)tmpUsers[0];
                    user.CopyWorkgroupInfos(tmpUsers);

                    // Check rights
                    if (user.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_REFRESHTOKEN_) == false)
                        throw new Exception(_PERMISSION_ERROR_MSG_);

                    // Check session
                    if (!UserSession.ContainsKey(user.Code))
                    {
                        // UserSession is looked up by the reloaded user's code. If the code has no
                        // entry, the caller must reconnect.
                        resultRequest.error.number = 10;
                        resultRequest.error.description = "Please reconnect.";
                    }
                    else if ((DateTime.Now - UserSession[user.Code]).TotalHours > SessionDuration)
                    {
                        // The age is measured in hours against SessionDuration. If SessionDuration
                        // were 8 and the entry were 09:00, a call at 17:30 gives 8.5 and error 11,
                        // while a call at exactly 17:00 gives 8, which is not greater, and is
                        // refreshed.
                        resultRequest.error.number = 11;
                        resultRequest.error.description = "Please reconnect.";
                    }
                    else
                    {
                        // Only this branch fills newtoken; errors 10 and 11 leave it unset.
                        resultRequest.newtoken = user.RefreshToken(l_sUMAPICode, m_websession, m_workgroup);
                    }
                }
                catch (Exception e)
                {
                    // Error 9 covers a failed reload, missing rights or a failure inside
                    // RefreshToken.
                    resultRequest.error.number = 9;
                    resultRequest.error.description = e.Message;
                    if (Debug) { Console.WriteLine("RefreshTokenWeb error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
                }
            }
            else
            {
                // In Debug the empty values are printed as received.
                if (Debug) { Console.WriteLine("RefreshTokenWeb error : user = [" + m_user + "] , workgroup = [" + m_workgroup + "]"); }
                resultRequest.error.number = 12;
                resultRequest.error.description = "Please reconnect.";
            }

            return resultRequest;
        }


        /// <summary>
        /// Check User - called by webapp
        /// </summary>
        [SwaggerWcfTag("Auth")]
        public CheckUserRep CheckUser(CheckUserReq p_oDataReq)
        {
            // Lets a super administrator check another user, either by trying a login with a
            // supplied password or by loading that user's details.
            if (Debug) { Console.WriteLine($"CheckUser method has been called"); }

            CheckUserRep resultRequest = new CheckUserRep();
            resultRequest.error = new Erreur();

            string l_sUMAPICode = "";

            // Create UMAPIUser and initialize
            UMAPIUser user = null;

            // Session verification and reload share one try, so a failed reload also ends in a
            // 403, unlike in RefreshToken.
            try
            {
                // INIT first user's connexion
                l_sUMAPICode = System.Net.WebUtility.UrlDecode(m_user);
                user = new UMAPIUser();
                user.Code = l_sUMAPICode;
                user.Workgroup = m_workgroup;

                // Verify session of user
                user.VerifyWebSessionConn(l_sUMAPICode, m_workgroup, m_websession, "CS", "FCS Web");

                // Update user's informations
                UMAPIUsers tmpUsers = new UMAPIUsers();
                tmpUsers.CopyWorkgroupInfos(user);
                tmpUsers.OpenSingleUser(user.Database, user, l_sUMAPICode);
                user = (UMAPIUser)tmpUsers[0];
                user.CopyWorkgroupInfos(tmpUsers);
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

            try
            {
                // Only a super administrator gets past this point; any other level reaches the
                // catch below.
                if (user.SecurityLevel == UmapiEnums.UmapiSecurityLevelEnum.USER_SUPER_ADMINISTRATOR)
                {
                    // ctrlpwd selects the mode: true checks the password by logging in as the
                    // target user, and false only calls getUserXMLInfo for that user.
                    if (p_oDataReq.ctrlpwd)
                    {
                        string toto = p_oDataReq.user;

                        // A name containing @ is passed to m_NTUserFromEmail. If that returns a
                        // blank result, the name as given is used for the login.
                        if (p_oDataReq.user.IndexOf("@") != -1)
                        {
                            toto = m_NTUserFromEmail(p_oDataReq.user);
                            if (String.IsNullOrWhiteSpace(toto))
                            {
                                toto = p_oDataReq.user;
                            }
                        }

                        // Check password
                        if (!String.IsNullOrEmpty(p_oDataReq.password))
                        {
                            // pwdcryptype is compared with String.Compare, which is
                            // case-sensitive, so only "B64" and "RSA" are accepted; anything else
                            // gives error 6.
                            if (String.Compare(p_oDataReq.pwdcryptype, "B64") == 0)
                            {
                                // B64 mode expects the UTF-8 bytes of the password,
                                // Base64-encoded.
                                byte[] toto3 = Convert.FromBase64String(p_oDataReq.password);
                                string sPasswordEncode = Encoding.UTF8.GetString(toto3);
                                // Try to login
                                user.LoginWeb(toto.ToUpperInvariant(), sPasswordEncode, true, "CS", "FCS Web");
                            }
                            else if (String.Compare(p_oDataReq.pwdcryptype, "RSA") == 0)
                            {
                                // RSA mode needs m_CertCryptPwd; when it is null the request gets
                                // error 7 before any decoding.
                                if (m_CertCryptPwd == null)
                                {
                                    resultRequest.error.number = 7;
                                    resultRequest.error.description = "CERTIFICATE NOT DEFINED";
                                    return resultRequest;
                                }

                                // RSA mode unwraps in layers: Base64 gives a text string,
                                // m_HexStringToByteArray turns that text into the bytes that are
                                // decrypted, and the decrypted bytes are read as UTF-8.
                                string l_sPwdHex = Encoding.UTF8.GetString(Convert.FromBase64String(p_oDataReq.password));
                                byte[] l_aPwd = m_HexStringToByteArray(l_sPwdHex);

                                // The key belongs to the cached certificate: it is used, not disposed.
                                RSACryptoServiceProvider rsa = (RSACryptoServiceProvider)m_CertCryptPwd.PrivateKey;
                                // Passing false selects PKCS#1 v1.5 padding instead of OAEP, so
                                // the client must encrypt with the same padding. A decryption
                                // failure throws, and the catch reports it.
                                byte[] encryptedPassword = rsa.Decrypt(l_aPwd, false);
                                String l_sPwdHexClear = Encoding.UTF8.GetString(encryptedPassword);
                                user.LoginWeb(toto.ToUpperInvariant(), l_sPwdHexClear, true, "CS", "FCS Web");
                            }
                            else
                            {
                                resultRequest.error.number = 6;
                                resultRequest.error.description = "WRONG PASSWORD ENCRYPTING TYPE";
                                return resultRequest;
                            }
                        }
                        else
                        {
                            // An empty password gives error 5 without any login attempt.
                            resultRequest.error.number = 5;
                            resultRequest.error.description = "WRONG PASSWORD";
                            return resultRequest;
                        }
                    }
                    else
                    {
                        // get all user's informations
                        user.getUserXMLInfo(p_oDataReq.user);
                    }
                }
                else
                {
                    // This exception reaches the catch below, so the caller sees its HResult as
                    // the error number.
                    throw new Exception("You do not have enough permission.");
                }
            }
            catch (Exception e)
            {
                // Here error.number is the exception's HResult, not a fixed code as in the other
                // methods, so each failure type has its own number.
                resultRequest.error.number = e.HResult;
                resultRequest.error.description = e.Message;
                if (Debug) { Console.WriteLine("CheckUser error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
            }
            return resultRequest;
        }

        /// <summary>
        /// Login a Srvc
        /// </summary>
        [SwaggerWcfTag("Auth")]
        public LoginSrvcRep LoginSrvc(LoginSrvcReq p_oReq)
        {
            if (Debug) { Console.WriteLine($"LoginSrvc method has been called"); }

            // TestCSVersion runs outside the try, so an exception from it is not turned into error
            // 8; it leaves this method and, when called from LoginSrvcExt, becomes error 18 there.
            TestCSVersion(p_oReq.workgroup);

            LoginSrvcRep resultRequest = new LoginSrvcRep();
            resultRequest.error = new Erreur();

            // isFound becomes true only if the lookup of the service account returns without
            // throwing.
            bool isFound = false;
            X509Certificate2 cert = null;

            try
            {
                if (Debug) { Console.WriteLine("Retreave certificate : SerialNumber = [" + p_oReq.serialnumber + "]"); }
                Trace.TraceInformation("Retreave certificate : SerialNumber = [" + p_oReq.serialnumber + "]");

                // get certificate from repository store with requested serial number
                if (!string.IsNullOrWhiteSpace(p_oReq.serialnumber))
                {
                    cert = m_GetCert(p_oReq.serialnumber, "LocalMachine");
                    if (cert == null)
                    {
                        cert = m_GetCert(p_oReq.serialnumber, "CurrentUser");
                    }
                }
                else
                {
                    throw new Exception("Serialnumber was empty.");
                }

                if (cert == null)
                {
                    throw new Exception("Cannot retreave certificate.");
                }

                // The certificate check matches RefreshToken but covers servicename. The same
                // public key later encrypts the service session, so only the holder of the private
                // key can read it.
                using (RSACryptoServiceProvider rsa = (RSACryptoServiceProvider)cert.PublicKey.Key)
                {
                    if (p_oReq.hashalgo == "SHA256")
                    {
                        // Hash service name
                        SHA256Managed sha = new SHA256Managed();
                        ASCIIEncoding asciiEnc = new ASCIIEncoding();
                        // As in RefreshToken, SHA256 signs the ASCII bytes and SHA1 signs the
                        // UTF-16LE bytes of servicename.
                        byte[] tabToSign = asciiEnc.GetBytes(p_oReq.servicename);
                        byte[] tabHash = sha.ComputeHash(tabToSign);
                        if (!rsa.VerifyHash(tabHash, CryptoConfig.MapNameToOID("SHA256"), Convert.FromBase64String(p_oReq.signedservicename)))
                        {
                            throw new Exception("invalid signing.");
                        }
                    }
                    else if (p_oReq.hashalgo == "SHA1")
                    {
                        // Hash service name
                        SHA1Managed sha = new SHA1Managed();
                        UnicodeEncoding unicodeEncoding = new UnicodeEncoding();
                        byte[] tabToSign = unicodeEncoding.GetBytes(p_oReq.servicename);
                        byte[] tabHash = sha.ComputeHash(tabToSign);
                        if (!rsa.VerifyHash(tabHash, CryptoConfig.MapNameToOID("SHA1"), Convert.FromBase64String(p_oReq.signedservicename)))
                        {
                            throw new Exception("invalid signing.");
                        }
                    }
                    else
                    {
                        throw new Exception("Unknown hashing algorithm.");
                    }

                    // users informations
                    UMAPIUser user = new UMAPIUser();
                    // SrvcUser is loaded in the requested workgroup to act for the request. If it
                    // does not exist, the call fails with a message naming it.
                    user.Workgroup = p_oReq.workgroup;
                    user.Code = SrvcUser;

                    UMAPIUsers users = new UMAPIUsers();
                    users.CopyWorkgroupInfos(user);
                    users.OpenSingleUser(user.Database, user, SrvcUser);

                    if (users.Count == 0)
                    {
                        throw new Exception("The service user [" + SrvcUser + "] do not exist. Could you please create the user or modify your SCAS config file.");
                    }

                    // Update user's informations
                    user = (UMAPIUser)users[0];
                    user.CopyWorkgroupInfos(users);
                    // The loaded SrvcUser must be a super administrator; otherwise no service
                    // account is looked up or created.
                    if (user.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.USER_SUPER_ADMINISTRATOR)
                    { throw new Exception("You do not have enough permission."); }


                    // Any exception from getUserXMLInfo is taken to mean the SRVC_ account does
                    // not exist yet; the exception itself is discarded.
                    try
                    {
                        // srvc already connected ?
                        user.getUserXMLInfo("SRVC_" + p_oReq.servicename);
                        isFound = true;
                    }
                    catch (Exception) { }

                    // A missing account is created as a virtual, active super administrator with
                    // FCS authentication. Its password is built from a fixed prefix and the
                    // service name, the same value used for the login below.
                    if (!isFound)
                    {
                        // create user
                        UMAPIUsers tmpUsers = new UMAPIUsers();
                        tmpUsers.CopyWorkgroupInfos(user);

                        UMAPIUser srvcAS = new UMAPIUser();

                        // tmpUsers is opened on SrvcUser before srvcAS is added to it, so the add
                        // goes through a collection tied to the workgroup.
                        tmpUsers.OpenSingleUser(user.Database, user, SrvcUser);
                        srvcAS.CopyWorkgroupInfos(user);

                        srvcAS.User = user;
                        srvcAS.Code = "SRVC_" + p_oReq.servicename;
                        srvcAS.SecurityLevel = UmapiEnums.UmapiSecurityLevelEnum.USER_SUPER_ADMINISTRATOR;
                        srvcAS.AuthenticationType = UmapiEnums.UmapiUserAuthenticationType.FCS_AUTHTYPE;
                        srvcAS.Virtual = true;
                        srvcAS.Description = "";
                        srvcAS.Active = "1";
                        srvcAS.EMail = "";
                        srvcAS.m_Password = new CPassword(@"SRVC_PASSWORD_PLACEHOLDER_" + p_oReq.servicename, true);
                        tmpUsers.Add(srvcAS);

                        // recopy the profile from admin
                        UMAPIProfiles tmpProfile = new UMAPIProfiles();
                        tmpProfile.CopyWorkgroupInfos(user);

                        // tmpProfile holds every profile of the workgroup, and profiles holds
                        // those of SrvcUser. srvcAS joins each workgroup profile whose code
                        // SrvcUser also has: with workgroup profiles A, B, C and SrvcUser in A and
                        // C, it joins A and C. A code listed twice in profiles is added twice.
                        tmpProfile.Open(user.Database, user);
                        UMAPIProfiles profiles = (UMAPIProfiles)user.Profiles;
                        int localsize = profiles.Count;
                        int externalsize = tmpProfile.Count;
                        for (int i = 0; i < externalsize; i++)
                        {
                            UMAPIProfile profile = (UMAPIProfile)tmpProfile[i];

                            for (int j = 0; j < localsize; j++)
                            {
                                if (((UMAPIProfile)profiles[j]).Code == profile.Code)
                                {
                                    profile.CopyWorkgroupInfos(user);
                                    UMAPIUsers users_sub = (UMAPIUsers)profile.Users;
                                    users_sub.CopyWorkgroupInfos(user);
                                    users_sub.Add(srvcAS);
                                }
                            }
                        }
                    }

                    //Then call connect for the user
                    UMAPIUser user_srvc = new UMAPIUser();
                    user_srvc.Workgroup = p_oReq.workgroup;
                    // The service account logs in with its fixed password. Its m_WebSession is
                    // then encrypted with the certificate's public key using PKCS#1 v1.5 and
                    // returned in Base64 as cryptednewtoken.
                    user_srvc.LoginWeb(@"SRVC_" + p_oReq.servicename, @"SRVC_PASSWORD_PLACEHOLDER_" + p_oReq.servicename, true, "CS", "FCS Web");
                    
                    // encrypt newtoken
                    resultRequest.cryptednewtoken = Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(user_srvc.m_WebSession), false));
                }
            }
            catch (Exception e)
            {
                // Error 8 covers certificate, signature, permission, creation and login failures
                // alike, with the message as description.
                resultRequest.error.number = 8;
                resultRequest.error.description = e.Message;
                if (Debug) { Console.WriteLine("LoginSrvc error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
            }
            finally
            {
                // The certificate is disposed on every path once the RSA key's using block has
                // ended.
                if (cert != null)
                {
                    cert.Dispose();
                }
            }

            return resultRequest;
        }

        /// <summary>
        /// Login a Srvc
        /// </summary>
        [SwaggerWcfTag("Auth")]
        public LoginSrvcExtRep LoginSrvcExt(LoginSrvcExtReq p_oReq)
        {
            // Adds an API key check in front of LoginSrvc and copies LoginSrvc's result field by
            // field into its own response type.
            if (Debug) { Console.WriteLine($"LoginSrvcExt method has been called"); }

            LoginSrvcExtRep resultRequest = new LoginSrvcExtRep();

            resultRequest.error = new Erreur();

            try
            {
                // The key check uses the workgroup and the serial number; a failed check ends as
                // error 18 before any certificate work.
                if (!m_IsApiKeyOk(p_oReq.workgroup, p_oReq.serialnumber))
                {
                    throw new Exception("Api key check not ok.");
                }

                // Only the five fields LoginSrvc reads are copied into its request.
                LoginSrvcReq l_oReqLoginSrvc = new LoginSrvcReq();

                l_oReqLoginSrvc.hashalgo = p_oReq.hashalgo;
                l_oReqLoginSrvc.serialnumber = p_oReq.serialnumber;
                l_oReqLoginSrvc.servicename = p_oReq.servicename;
                l_oReqLoginSrvc.signedservicename = p_oReq.signedservicename;
                l_oReqLoginSrvc.workgroup = p_oReq.workgroup;

                // Failures inside LoginSrvc come back as its own error 8 and are copied unchanged.
                // Only exceptions that escape it, such as those from TestCSVersion, reach the
                // catch below.
                LoginSrvcRep l_oRepLoginSrvc = LoginSrvc(l_oReqLoginSrvc);

                resultRequest.cryptednewtoken = l_oRepLoginSrvc.cryptednewtoken;
                resultRequest.error.number = l_oRepLoginSrvc.error.number;
                resultRequest.error.hresult = l_oRepLoginSrvc.error.hresult;
                resultRequest.error.description = l_oRepLoginSrvc.error.description;

            }
            catch (Exception e)
            {
                resultRequest.error.number = 18;
                resultRequest.error.description = e.Message;
                if (Debug) { Console.WriteLine("LoginSrvcExt error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
            }

            // On success this holds LoginSrvc's encrypted token and its error fields as copied.
            return resultRequest;
        }

        #endregion

        /// <summary>
        /// Build an XPath 1.0 string literal holding the given value
        /// </summary>
        private static string m_XPathLiteral(string p_sValue)
        {
            // A null value is treated as empty and becomes the literal ''.
            if (p_sValue == null) { p_sValue = ""; }
            // XPath 1.0 literals have no escape character, so the code picks a quote type the
            // value lacks: a"b becomes 'a"b' and a'b becomes "a'b".
            if (!p_sValue.Contains("'")) { return "'" + p_sValue + "'"; }
            if (!p_sValue.Contains("\"")) { return "\"" + p_sValue + "\""; }
            // A value with both quote types is split at each single quote and joined with concat.
            // For example, a'b"c becomes concat('a', "'", 'b"c').
            return "concat('" + p_sValue.Replace("'", "', \"'\", '") + "')";
        }
    }
}

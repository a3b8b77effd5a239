using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web.Script.Serialization;
using Xunit;

namespace BackEnd.Tests
{
    // SCAS authentication service: Auth hosted as the service program hosts it, on a free port,
    // in the workgroup the database ships, for a user of its own (disconnect ends every session
    // of the user).
    public class ScasFixture : IDisposable
    {
        public readonly string Url;
        public readonly string User;
        public readonly string Password = "Scas-test-1";
        public readonly string Workgroup = "WKGRP";
        private readonly System.ServiceModel.ServiceHost m_oHost;
        private readonly System.ServiceModel.ServiceHost m_oHostNT;
        public readonly IdentityProvider.IdentityProviderServer Idp = new IdentityProvider.IdentityProviderServer("http://localhost:" + TestHost.FreePort() + "/idp/");

        public ScasFixture() : this("SCASTEST")
        {
        }

        internal ScasFixture(string p_strUser)
        {
            User = p_strUser;
            // As OnStart sets them from App.config
            Sage.SCASServer.Auth.FriendlySCASServer = new string[] { };
            Sage.SCASServer.Auth.RedirectWhitelistHost = new[] { "localhost" };
            Sage.SCASServer.Auth.SerialNumber = "";
            Sage.SCASServer.Auth.CacheGenerateTokenDuration = 5;
            Sage.SCASServer.Auth.SessionDuration = 8;
            RemoveUser();
            var oUsers = new UMAPILib.UMAPIUsers { Workgroup = Workgroup };
            oUsers.Add(new UMAPILib.UMAPIUser { Workgroup = Workgroup, Code = User, Description = "SCAS test", EMail = "scastest@localhost", m_Password = new UMAPILib.CPassword(Password, true) });
            // As OnStart reads urlsamltoken: the identity providers of the workgroup
            Sage.SCASServer.Auth.UrlSamlToken[Workgroup + "SCPS"] = Idp.Prefix + "saml";
            Sage.SCASServer.Auth.UrlSamlToken[Workgroup + "SAGEID"] = Idp.Prefix + "sageid/token";
            // As an administrator sets it (PrilaNia paramsupdatesaml): the provider's certificate for the product.
            new UMAPILib.SAMLSecurityWeb(new UMAPILib.UMAPIUser { Workgroup = Workgroup }).SetCertificate("SCPS", Idp.CertificateBase64);

            Url = "http://localhost:" + TestHost.FreePort() + "/SCASServer/Auth";
            m_oHost = new CorsEnabledService.CorsEnabledServiceHost(typeof(Sage.SCASServer.Auth), new Uri(Url));
            m_oHost.Open();
            // The Windows login is hosted where the service program puts it: "Auth" replaced by "AuthNT".
            m_oHostNT = new CorsEnabledService.CorsEnabledServiceHost(typeof(Sage.SCASServer.AuthNT), new Uri(Url.Replace("Auth", "AuthNT")));
            m_oHostNT.Open();
        }

        public HttpStatusCode Status(string p_strRoute, object p_oBody, string p_strToken, out string p_strBody)
        {
            using (var oClient = new WebClient())
            {
                oClient.Encoding = Encoding.UTF8;
                oClient.Headers[HttpRequestHeader.ContentType] = "application/json";
                if (p_strToken != null)
                {
                    oClient.Headers["SageUser"] = User;
                    oClient.Headers["SageWkGrp"] = Workgroup;
                    oClient.Headers["SageAuth"] = p_strToken;
                }
                try
                {
                    p_strBody = oClient.UploadString(Url + "/" + p_strRoute, p_oBody == null ? "" : new JavaScriptSerializer().Serialize(p_oBody));
                    return HttpStatusCode.OK;
                }
                catch (WebException ex) when (ex.Response is HttpWebResponse)
                {
                    p_strBody = "";
                    return ((HttpWebResponse)ex.Response).StatusCode;
                }
            }
        }

        public Dictionary<string, object> Post(string p_strRoute, object p_oBody, string p_strToken = null)
        {
            string strBody;
            Assert.Equal(HttpStatusCode.OK, Status(p_strRoute, p_oBody, p_strToken, out strBody));
            return new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(strBody);
        }

        public Dictionary<string, object> Login(string p_strPassword)
        {
            return Post("login", new { mode = "STANDARD_AUTH", workgroup = Workgroup, user = User, password = Convert.ToBase64String(Encoding.UTF8.GetBytes(p_strPassword)), pwdcryptype = "B64" });
        }

        public static int Error(Dictionary<string, object> p_oRep)
        {
            return (int)((Dictionary<string, object>)p_oRep["error"])["number"];
        }

        private void RemoveUser()
        {
            var oUsers = new UMAPILib.UMAPIUsers();
            oUsers.OpenSingleUser(null, new UMAPILib.UMAPIUser { Workgroup = Workgroup }, User);
            if (oUsers.Count > 0)
                oUsers.Remove(User);
        }

        public void Dispose()
        {
            m_oHost.Close();
            m_oHostNT.Close();
            Idp.Dispose();
            // On a thread of its own: the database driver finds a completed ambient transaction on
            // the thread xunit disposes fixtures on.
            var oThread = new System.Threading.Thread(RemoveUser);
            oThread.Start();
            oThread.Join();
        }
    }

    public class ScasTests : IClassFixture<ScasFixture>
    {
        private readonly ScasFixture m_oSrv;

        public ScasTests(ScasFixture p_oFixture)
        {
            m_oSrv = p_oFixture;
        }

        [Fact]
        public void LoginGivesASessionThatDisconnectEnds()
        {
            string strBody;
            Assert.Equal(HttpStatusCode.OK, m_oSrv.Status("areyouready", null, null, out strBody));
            Assert.Equal("Ok", strBody);

            // The workgroups are the data-link groups of the XDLO stand-in.
            var oGroups = m_oSrv.Post("workgroups", null);
            remoteclient.IXDLOCOM oXdlo = new remoteclient.CDComXDLO().GetRemoteXDLO();
            remoteclient.IDataLinksGroups oDLGroups = oXdlo.GetDLGroups();
            var lstExpected = Enumerable.Range(1, oDLGroups.Count).Select(i => oDLGroups[i].Name).ToList();
            oXdlo.CloseSession();
            Assert.Equal(lstExpected, ((System.Collections.ArrayList)oGroups["workgroups"]).Cast<string>().ToList());

            var oLogin = m_oSrv.Login(m_oSrv.Password);
            Assert.Equal(0, ScasFixture.Error(oLogin));
            Assert.Equal(m_oSrv.User, (string)oLogin["fcsuser"]);
            string strToken = (string)oLogin["authorization"];
            Assert.False(string.IsNullOrEmpty(strToken));

            Assert.Equal(HttpStatusCode.OK, m_oSrv.Status("verifywebsession", null, strToken, out strBody));
            Assert.Equal(HttpStatusCode.OK, m_oSrv.Status("disconnect", null, strToken, out strBody));
            Assert.Equal(HttpStatusCode.Forbidden, m_oSrv.Status("verifywebsession", null, strToken, out strBody));
        }

        [Fact]
        public void WindowsLoginOpensNoSessionWithoutTheCallersWindowsIdentity()
        {
            // The NT login trusts only the Windows identity the request was authenticated with;
            // a request that carries none (or a name without its domain) gets error 3 and no token.
            foreach (string strUser in new[] { "DOMAIN\\" + m_oSrv.User, m_oSrv.User })
            {
                using (var oClient = new WebClient())
                {
                    oClient.Headers[HttpRequestHeader.ContentType] = "application/json";
                    string strBody = oClient.UploadString(m_oSrv.Url.Replace("Auth", "AuthNT") + "/login",
                        new JavaScriptSerializer().Serialize(new { workgroup = m_oSrv.Workgroup, user = strUser }));
                    var oRep = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(strBody);
                    Assert.Equal(3, ScasFixture.Error(oRep));
                    Assert.True(string.IsNullOrEmpty((string)oRep["authorization"]));
                }
            }
        }

        [Fact]
        public void WrongPasswordAndUnknownTokenAreRefused()
        {
            var oLogin = m_oSrv.Login("not the password");
            Assert.Equal(3, ScasFixture.Error(oLogin));
            Assert.Null(oLogin["authorization"]);

            string strBody;
            Assert.Equal(HttpStatusCode.Forbidden, m_oSrv.Status("verifywebsession", null, "0123456789ABCDEF", out strBody));
            Assert.Equal(HttpStatusCode.Forbidden, m_oSrv.Status("disconnect", null, "0123456789ABCDEF", out strBody));
        }

        [Fact]
        public void ServiceUserCannotLogInAsAUser()
        {
            var oLogin = m_oSrv.Post("login", new { mode = "STANDARD_AUTH", workgroup = m_oSrv.Workgroup, user = "SRVC_XRTCOM", password = "eA==", pwdcryptype = "B64" });
            Assert.Equal(3, ScasFixture.Error(oLogin));
        }

        [Fact]
        public void FunctionRightsStayUnderLicence()
        {
            string strToken = (string)m_oSrv.Login(m_oSrv.Password)["authorization"];
            // Two functions of one licensed group: the licence engine is asked, and refuses.
            var oRights = m_oSrv.Post("functionrights", new { functions = new[] { "6231", "6232" } }, strToken);
            Assert.Equal(13, ScasFixture.Error(oRights));
        }

        // Self-signed certificate (CN=SCASTEST, RSA 1024, valid until 2126) with its key, password "scas".
        private const string CertificatePfx = "MIIGAQIBAzCCBccGCSqGSIb3DQEHAaCCBbgEggW0MIIFsDCCAq8GCSqGSIb3DQEHBqCCAqAwggKcAgEAMIIClQYJKoZIhvcNAQcBMBwGCiqGSIb3DQEMAQMwDgQIWAmLGMtvR9kCAggAgIICaEqsmAASaXl/EJ+Lt9+BsDS68gHG9/4IV1GD21RhSruHiSQG9liRGVMCXvD+EaEz8ElCuLIWxTEbTOT7WvZyJGKro3lfyO4fF3dwZ9QFz4tiPt0o7Vvmwy+9hSPZe5cdUwqmk3n0XfQFzD+pxWdARRRPwh1QvyFNCfSx3pmfdCWTqaU8WyUxFpJlaOfodp292bPQgthATP65PwnzkG+vW4n8Kn7Z5/czBLXWDnBnZR+Zpoe9BPqdfkR2aptN56XpteelernVULeo5lRStbFzUV3HHW1TRF5mq6QOfPOV5PBh3OQPHNJSVB8/nQcOoFexifqnc4zpn/zsQMwWWdmpdgSwWIP1VRM7ACJu+yYw8dGyNA6uwdrou5TcAKABiRApQIw3ZdnNAkLyZ2c5Z6Se4L9f2gE2+K83K6WI+szRLM+6TPPYY9Xn6hPB5H+uMvdQ7blD6bbVp/PzLHTb8DZ2b66FCUCK8KYJNwtJjN83mAMntQk7cz/FaNXdvh6Jwtbipb+4nifDMpP7nWR82inEtRRTYENlhCnsJD1Pz5HHYdR4X3zZvEq46b/wdgAqiRXL428dKkR6hfHn+rTMothg+bKWlUKl4enB2c3a3Hkz89eFgYeFN1+upmptm2OL7hjIMMDI4NQd1xmZDbe9C1EQ+sMnCGtdn09kYwQ4kiQGUOnTF/m2AsOhcndYKf3IJFtKEMT0VuAZu3Vns8F6a4MsGelYAwPbMdZOsFtZ4+lTdqUFlHAJpo6PZTf8iT0x2b+xBY7M/zCqx/uGD1IdSnxcoT2QSHWZloObK7in0NZipbfheYXz5ne8wVAwggL5BgkqhkiG9w0BBwGgggLqBIIC5jCCAuIwggLeBgsqhkiG9w0BDAoBAqCCAqYwggKiMBwGCiqGSIb3DQEMAQMwDgQII19HrQbqVmUCAggABIICgNc1cks5nOCCGbI0vZAbPw0xpRNwhnLcR59o/nA2KeKZdQvQIwD+Si7l1d+nwD37pdaoXdnSg5419WSIs60m6hZky1CPyjrwEgG4okB9ydIYkVgCWgarQZSJP9UIPCuaM5isfJBptRRsuOw1S4kadU2tFH7kbEFAtgK/lCjaAZm5CeKxEKrTK0Ut4nvTFYtEUdk6O9f+f8YROCmiUtg8+UM782nNJzZGXqmBdXHG7JcIRhxahqECRKogjc5FoCexxCzYka4qktP/IDUoYfQMDG+nSEsU7HGLMJlUCTafKp50fLdPThyuDRF3tymyQ8FwiGRmD2nJYUugmb9sy9T9tShNWpebsTyQOSBuOmxvWnctmWX3jS8zLvOrZYB3NiAEnDmWFqZv9oIyVzbSmWW9jIIj25v+5QB+9kCkZLrcM8aobZVZHVU+sTDSbmUtZ5pYWSWGiYGPMKPfxqWbgKNnmINnl9Z07Mcy7W2ljlnQuivutggcempZbGYswQIX2mhqLyOei3q5wrPNExWXFjKEDGHyAHvxA9HBTDxTVkGN+wq/dgsxPth4tiUoX0ECtQFm2F+9qonk1KSz9Nc5ppUN5Rq4nd7w2YYv2BusX4Rs4L7RPNVgike8uV7Gge+CZKXbRhXdHTMxFNM49DF/vRlO/0O45tV3TUV+FuEXZ2HXeyoqhFBeAEsuRSB5t0+q0Jb9eY+D0ptf5w7C+/MKg7xkvC45W6u/PKySHiyahkbPjGH5Nvm4ppH8NR5POIUWD9wj4U59cpGk6Mbubt1/OGvRvl0crislWiu1GsMmDy9+vG/0/TgJR8WO/Gr0yEz0ZP8stIQyvylYO8aIVlyR92qzVWcxJTAjBgkqhkiG9w0BCRUxFgQUw3SM9aNA5/HohvTs5zxA5k0sFFcwMTAhMAkGBSsOAwIaBQAEFKU2oEYcWFvQFEfpJgq/0wstvpYCBAgQDyDIIwucSwICCAA=";

        // STRONG_AUTH with the certificate's signature of the challenge preloginx509 handed out.
        private object X509Login(X509Certificate2 p_oCert)
        {
            string strCert = Convert.ToBase64String(p_oCert.RawData);
            var oPre = m_oSrv.Post("preloginx509", new { workgroup = m_oSrv.Workgroup, user = m_oSrv.User, certificatebase64 = strCert });
            Assert.Equal(0, ScasFixture.Error(oPre));
            string strChallenge = (string)oPre["challengerawbase64"];
            string strSigned = BitConverter.ToString(p_oCert.GetRSAPrivateKey().SignData(Convert.FromBase64String(strChallenge), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)).Replace("-", "");
            return new { mode = "STRONG_AUTH", workgroup = m_oSrv.Workgroup, user = m_oSrv.User, certificatebase64 = strCert, challengerawbase64 = strChallenge, challengesignedhex = strSigned };
        }

        [Fact]
        public void CertificateLoginNeedsTheUsersOwnCertificateAndX509SignIn()
        {
            using (X509Certificate2 cert = new X509Certificate2(Convert.FromBase64String(CertificatePfx), "scas", X509KeyStorageFlags.Exportable))
            using (X509Certificate2 other = new X509Certificate2(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "idp.pfx"), "idp", X509KeyStorageFlags.Exportable))
            {
                // Not allowed X509 sign-in: even his own certificate is refused.
                Assert.Equal(3, ScasFixture.Error(m_oSrv.Post("login", X509Login(cert))));
                UpdateUser(u => u.AuthenticateX509 = true);
                try
                {
                    var oReq = X509Login(cert);
                    var oLogin = m_oSrv.Post("login", oReq);
                    Assert.Equal(0, ScasFixture.Error(oLogin));
                    Assert.False(string.IsNullOrEmpty((string)oLogin["authorization"]));
                    // A challenge serves once.
                    Assert.Equal(3, ScasFixture.Error(m_oSrv.Post("login", oReq)));
                    // A certificate that is not his (a self-signed one of another subject) is refused.
                    Assert.Equal(3, ScasFixture.Error(m_oSrv.Post("login", X509Login(other))));
                }
                finally
                {
                    UpdateUser(u => u.AuthenticateX509 = false);
                }
            }
        }

        // The test certificate with its key in the current user's store, as SCAS's start puts its own there.
        private static X509Certificate2 StoreCertificate()
        {
            string strPfx = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pfx");
            System.IO.File.WriteAllBytes(strPfx, Convert.FromBase64String(CertificatePfx));
            foreach (string strArgs in new[] { "-add -c -p scas My ", "-importKey -c -p scas My " })
                using (var oProcess = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("certmgr", strArgs + "\"" + strPfx + "\"") { UseShellExecute = false, RedirectStandardOutput = true }))
                {
                    oProcess.StandardOutput.ReadToEnd();
                    oProcess.WaitForExit();
                }
            System.IO.File.Delete(strPfx);
            return new X509Certificate2(Convert.FromBase64String(CertificatePfx), "scas", X509KeyStorageFlags.Exportable);
        }

        private static void RemoveCertificate(X509Certificate2 p_oCert)
        {
            var oStore = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            oStore.Open(OpenFlags.ReadWrite);
            oStore.Remove(new X509Certificate2(p_oCert.RawData));
            oStore.Close();
        }

        [Fact]
        public void RsaEncryptedPasswordLogsInEachTime()
        {
            using (X509Certificate2 cert = StoreCertificate())
            {
                try
                {
                    // As OnStart sets serialnumberforpwdcrypt: the service finds the certificate and its key.
                    Sage.SCASServer.Auth.SerialNumber = cert.SerialNumber;
                    var oKey = (Dictionary<string, object>)m_oSrv.Post("getrsapublickeyforpwdcrypt", null)["rsapublickey"];
                    var rsa = new RSACryptoServiceProvider();
                    rsa.ImportParameters(new RSAParameters { Modulus = FromHex((string)oKey["modulus"]), Exponent = FromHex((string)oKey["exponent"]) });
                    Func<string, object> fLogin = p => new { mode = "STANDARD_AUTH", workgroup = m_oSrv.Workgroup, user = m_oSrv.User, pwdcryptype = "RSA",
                        password = Convert.ToBase64String(Encoding.UTF8.GetBytes(BitConverter.ToString(rsa.Encrypt(Encoding.UTF8.GetBytes(p), false)).Replace("-", ""))) };
                    // The key serves every login, a refused one too.
                    Assert.Equal(0, ScasFixture.Error(m_oSrv.Post("login", fLogin(m_oSrv.Password))));
                    Assert.Equal(0, ScasFixture.Error(m_oSrv.Post("login", fLogin(m_oSrv.Password))));
                    var oWrong = m_oSrv.Post("login", fLogin("not the password"));
                    Assert.Equal(3, ScasFixture.Error(oWrong));
                    Assert.Null(oWrong["authorization"]);
                    Assert.Equal(0, ScasFixture.Error(m_oSrv.Post("login", fLogin(m_oSrv.Password))));
                }
                finally
                {
                    Sage.SCASServer.Auth.SerialNumber = "";
                    RemoveCertificate(cert);
                }
            }
        }

        private static byte[] FromHex(string p_strHex)
        {
            return Enumerable.Range(0, p_strHex.Length / 2).Select(i => Convert.ToByte(p_strHex.Substring(2 * i, 2), 16)).ToArray();
        }

        [Fact]
        public void ServiceLoginGivesATokenThatGeneratesUserTokens()
        {
            string strToken = (string)m_oSrv.Login(m_oSrv.Password)["authorization"];
            using (X509Certificate2 cert = StoreCertificate())
            {
                try
                {
                    Func<string, string> fSign = t => Convert.ToBase64String(cert.GetRSAPrivateKey().SignHash(new SHA256Managed().ComputeHash(Encoding.ASCII.GetBytes(t)), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
                    Func<object, string> fDecrypt = r => Encoding.UTF8.GetString(cert.GetRSAPrivateKey().Decrypt(Convert.FromBase64String((string)((Dictionary<string, object>)r)["cryptednewtoken"]), RSAEncryptionPadding.Pkcs1));
                    var oReq = new { username = m_oSrv.User, signedusername = fSign(m_oSrv.User), hashalgo = "SHA256", serialnumber = cert.SerialNumber };
                    // Only a super administrator (a service) gets tokens for others.
                    Assert.Equal(8, ScasFixture.Error(m_oSrv.Post("generatetoken", oReq, strToken)));

                    // The service signs its name with its certificate; its session belongs to SRVC_<name>, under srvcuser XRT.
                    Sage.SCASServer.Auth.SrvcUser = "XRT";
                    var oSrvc = m_oSrv.Post("loginsrvc", new { workgroup = m_oSrv.Workgroup, servicename = "BFL", signedservicename = fSign("BFL"), hashalgo = "SHA256", serialnumber = cert.SerialNumber });
                    Assert.Equal(0, ScasFixture.Error(oSrvc));
                    string strSrvcToken = fDecrypt(oSrvc);
                    var oRep = Post("SRVC_BFL", "generatetoken", oReq, strSrvcToken);
                    Assert.Equal(0, ScasFixture.Error(oRep));
                    string strBody;
                    Assert.Equal(HttpStatusCode.OK, m_oSrv.Status("verifywebsession", null, fDecrypt(oRep), out strBody));
                }
                finally
                {
                    RemoveCertificate(cert);
                    var oUsers = new UMAPILib.UMAPIUsers();
                    oUsers.OpenSingleUser(null, new UMAPILib.UMAPIUser { Workgroup = m_oSrv.Workgroup }, "SRVC_BFL");
                    if (oUsers.Count > 0)
                        oUsers.Remove("SRVC_BFL");
                }
            }
        }

        // A call with the session headers of another user than the fixture's.
        private Dictionary<string, object> Post(string p_strUser, string p_strRoute, object p_oBody, string p_strToken)
        {
            using (var oClient = new WebClient())
            {
                oClient.Headers[HttpRequestHeader.ContentType] = "application/json";
                oClient.Headers["SageUser"] = p_strUser;
                oClient.Headers["SageWkGrp"] = m_oSrv.Workgroup;
                oClient.Headers["SageAuth"] = p_strToken;
                return new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(oClient.UploadString(m_oSrv.Url + "/" + p_strRoute, new JavaScriptSerializer().Serialize(p_oBody)));
            }
        }

        private void UpdateUser(Action<UMAPILib.UMAPIUser> p_fChange)
        {
            var oUsers = new UMAPILib.UMAPIUsers();
            oUsers.OpenSingleUser(null, new UMAPILib.UMAPIUser { Workgroup = m_oSrv.Workgroup }, m_oSrv.User);
            var oUser = (UMAPILib.UMAPIUser)oUsers[0];
            p_fChange(oUser);
            oUser.Update();
        }

        [Fact]
        public void ProductRightsListTheFunctionsOfTheProduct()
        {
            string strToken = (string)m_oSrv.Login(m_oSrv.Password)["authorization"];
            var oRights = m_oSrv.Post("productrights", new { productrightsid = "600" }, strToken);
            Assert.Equal(0, ScasFixture.Error(oRights));
            var lstFunctions = ((System.Collections.ArrayList)oRights["functions"]).Cast<Dictionary<string, object>>().ToList();
            // The common services' functions, each with the user's right (the test user has no profile).
            Assert.Contains(lstFunctions, f => (string)f["function"] == "619" && !(bool)f["right"]);
            Assert.DoesNotContain(lstFunctions, f => (string)f["function"] == "6000");
        }

        [Fact]
        public void PasswordToChangeIsChangedOnlyOutsideTheHistory()
        {
            var oPolicy = new UMAPILib.PasswordPolicyWeb(new UMAPILib.UMAPIUser { Workgroup = m_oSrv.Workgroup });
            int iHistory = oPolicy.AccountsCheckPasswordsHistoryLength;
            UpdateUser(u => u.IsDefaultPassword = true);
            try
            {
                oPolicy.AccountsCheckPasswordsHistoryLength = 2;
                // The password must be changed: the HResult the client library's login dialog compares.
                var oLogin = m_oSrv.Login(m_oSrv.Password);
                Assert.Equal(unchecked((int)0xC004002B), (int)((Dictionary<string, object>)oLogin["error"])["hresult"]);

                Func<string, object> fChange = p => new { workgroup = m_oSrv.Workgroup, user = m_oSrv.User,
                    old_password = Convert.ToBase64String(Encoding.UTF8.GetBytes(m_oSrv.Password)), new_password = Convert.ToBase64String(Encoding.UTF8.GetBytes(p)) };
                var oSame = m_oSrv.Post("chgpwdexporbyrule", fChange(m_oSrv.Password));
                Assert.Equal(1, ScasFixture.Error(oSame));
                Assert.Null(oSame["authorization"]);
                var oNew = m_oSrv.Post("chgpwdexporbyrule", fChange("Scas-test-2"));
                Assert.Equal(0, ScasFixture.Error(oNew));
                Assert.False(string.IsNullOrEmpty((string)oNew["authorization"]));
            }
            finally
            {
                oPolicy.AccountsCheckPasswordsHistoryLength = iHistory;
                UpdateUser(u => { u.IsDefaultPassword = false; u.m_Password = new UMAPILib.CPassword(m_oSrv.Password, true); });
            }
        }

        [Fact]
        public void TwoFactorSecretCodeIsCheckedAsTotp()
        {
            string strToken = (string)m_oSrv.Login(m_oSrv.Password)["authorization"];
            try
            {
                var oSecret = m_oSrv.Post("reinitsecretcode", null, strToken);
                Assert.Equal(0, ScasFixture.Error(oSecret));
                Assert.StartsWith("data:image/png;base64,", (string)oSecret["secretqrcode"]);
                var oTotp = new OtpNet.Totp(OtpNet.Base32Encoding.ToBytes((string)oSecret["secretcode"]));

                string strWrong = ((int.Parse(oTotp.ComputeTotp()) + 500000) % 1000000).ToString("D6");
                var oWrong = m_oSrv.Post("verifycode", new { twoauthcode = strWrong }, strToken);
                Assert.Equal("0", (string)oWrong["valid"]);

                var oGood = m_oSrv.Post("verifycode", new { twoauthcode = oTotp.ComputeTotp() }, strToken);
                Assert.Equal("1", (string)oGood["valid"]);

                // Once in use, the secret code is only replaced by reinitsecretcode.
                Assert.Equal(2, ScasFixture.Error(m_oSrv.Post("initsecretcode", null, strToken)));
            }
            finally
            {
                var oUsers = new UMAPILib.UMAPIUsers { Workgroup = m_oSrv.Workgroup };
                oUsers.ReinitTwofactorauth(m_oSrv.User);
            }
        }
    
        [Fact]
        public void SamlLoginGoesThroughTheIdentityProvider()
        {
            var oLogin = m_oSrv.Post("login", new { mode = "SAMLV2_AUTH", workgroup = m_oSrv.Workgroup, origin = "SCPS" });
            Assert.Equal(0, ScasFixture.Error(oLogin));
            string strIdpUrl = (string)oLogin["idpurl"];
            Assert.StartsWith(m_oSrv.Idp.Prefix + "saml?SAMLRequest=", strIdpUrl);

            // The provider's page posts the signed response to the assertion consumer.
            string strPage;
            using (var oClient = new WebClient())
                strPage = oClient.DownloadString(strIdpUrl + "&user=" + m_oSrv.User);
            string strAction = WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Match(strPage, "action=\"([^\"]*)\"").Groups[1].Value);
            string strSaml = System.Text.RegularExpressions.Regex.Match(strPage, "name=\"SAMLResponse\" value=\"([^\"]*)\"").Groups[1].Value;
            Assert.StartsWith(m_oSrv.Url + "/spsamlsso/", strAction);
            using (var oClient = new WebClient())
            {
                oClient.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                // The operation answers in XML (no response format is set).
                var oSso = System.Xml.Linq.XDocument.Parse(oClient.UploadString(strAction, "SAMLResponse=" + Uri.EscapeDataString(strSaml)));
                Assert.Equal("0", oSso.Descendants().First(e => e.Name.LocalName == "number").Value);
                Assert.Equal(m_oSrv.User, oSso.Descendants().First(e => e.Name.LocalName == "fcsuser").Value);

                // A response altered after signing is refused.
                string strForged = Convert.ToBase64String(Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(Convert.FromBase64String(strSaml)).Replace(">" + m_oSrv.User + "<", ">ADMIN<")));
                oClient.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                oSso = System.Xml.Linq.XDocument.Parse(oClient.UploadString(strAction, "SAMLResponse=" + Uri.EscapeDataString(strForged)));
                Assert.Equal("3", oSso.Descendants().First(e => e.Name.LocalName == "number").Value);

                // So is one for ADMIN signed by another key, even one it carries itself.
                var oDoc = new System.Xml.XmlDocument { PreserveWhitespace = true };
                oDoc.LoadXml(Encoding.UTF8.GetString(Convert.FromBase64String(strForged)));
                var oSignature = oDoc.GetElementsByTagName("Signature", System.Security.Cryptography.Xml.SignedXml.XmlDsigNamespaceUrl)[0];
                oSignature.ParentNode.RemoveChild(oSignature);
                RSA oOtherKey = RSA.Create();
                var oSigned = new System.Security.Cryptography.Xml.SignedXml(oDoc) { SigningKey = oOtherKey };
                var oReference = new System.Security.Cryptography.Xml.Reference("");
                oReference.AddTransform(new System.Security.Cryptography.Xml.XmlDsigEnvelopedSignatureTransform());
                oSigned.AddReference(oReference);
                oSigned.KeyInfo = new System.Security.Cryptography.Xml.KeyInfo();
                oSigned.KeyInfo.AddClause(new System.Security.Cryptography.Xml.RSAKeyValue(oOtherKey));
                oSigned.ComputeSignature();
                oDoc.DocumentElement.AppendChild(oDoc.ImportNode(oSigned.GetXml(), true));
                oClient.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                oSso = System.Xml.Linq.XDocument.Parse(oClient.UploadString(strAction, "SAMLResponse=" + Uri.EscapeDataString(Convert.ToBase64String(Encoding.UTF8.GetBytes(oDoc.OuterXml)))));
                Assert.Equal("3", oSso.Descendants().First(e => e.Name.LocalName == "number").Value);
            }
        }

        [Fact]
        public void SageIdCallbackLogsInTheUserOfTheEmail()
        {
            string strState = System.Web.HttpServerUtility.UrlTokenEncode(Encoding.UTF8.GetBytes("{\"workgroup\":\"" + m_oSrv.Workgroup + "\",\"url\":\"http://localhost/app\"}"));
            var oRequest = (HttpWebRequest)WebRequest.Create(m_oSrv.Idp.Prefix + "sageid/authorize?email=scastest@localhost&redirect_uri=" + Uri.EscapeDataString(m_oSrv.Url + "/cloudid") + "&state=" + strState);
            // The browser follows the provider's redirect to cloudid, which sends it on to the url with the session.
            oRequest.AllowAutoRedirect = false;
            string strCallback;
            using (var oResponse = (HttpWebResponse)oRequest.GetResponse())
                strCallback = oResponse.Headers["Location"];
            oRequest = (HttpWebRequest)WebRequest.Create(strCallback);
            oRequest.AllowAutoRedirect = false;
            using (var oResponse = (HttpWebResponse)oRequest.GetResponse())
            {
                Assert.Equal(HttpStatusCode.Found, oResponse.StatusCode);
                Assert.Equal("http://localhost/app", oResponse.Headers["Location"]);
                Assert.Equal(m_oSrv.User, oResponse.Headers["SageUser"]);
                string strBody;
                Assert.Equal(HttpStatusCode.OK, m_oSrv.Status("verifywebsession", null, oResponse.Headers["SageAuth"], out strBody));
            }

            // The code served once: the same callback is refused.
            oRequest = (HttpWebRequest)WebRequest.Create(strCallback);
            oRequest.AllowAutoRedirect = false;
            var oEx = Assert.Throws<WebException>(() => oRequest.GetResponse());
            Assert.Equal(HttpStatusCode.Forbidden, ((HttpWebResponse)oEx.Response).StatusCode);
        }
    }
}

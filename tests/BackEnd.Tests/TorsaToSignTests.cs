using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using Xunit;

namespace BackEnd.Tests
{
    // SIGN service (/DTSSIGN) hosted in-process as the service program hosts it: the workgroup's
    // catalogs come from the default widget model the service program sets from its settings, the
    // signature server is a local listener named in Belmemex.client.dll.config of the install path,
    // the filter lists come from the protocol tables of db/parts/020_SIGN.sql.
    public class TorsaToSignFixture : IDisposable
    {
        public readonly string Workgroup = "WKGRP";
        public readonly string User = "SIGNTEST";
        public readonly string Profile = "SIGNTEST";
        public readonly string Token;
        private readonly string m_strBase;
        private readonly ServiceHost m_oHost;
        private readonly string m_strDir;
        private readonly HttpListener m_oSignServer = new HttpListener();

        // Requests the signature server received (path, SageUser header, body) and the replies it
        // gives by path (status, status description, body).
        public readonly List<string[]> Received = new List<string[]>();
        public readonly Dictionary<string, object[]> Replies = new Dictionary<string, object[]>();

        public TorsaToSignFixture()
        {
            m_strDir = Path.Combine(Path.GetTempPath(), "torsato-sign-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_strDir);

            string strSignServer = "http://localhost:" + TestHost.FreePort();
            File.WriteAllText(Path.Combine(m_strDir, "Belmemex.client.dll.config"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>"
                + "<add key=\"securitylevel\" value=\"http\" /><add key=\"http_servicehost_SXSAPDSServer_priv\" value=\"" + strSignServer + "\" />"
                + "</appSettings></configuration>");
            File.WriteAllText(Path.Combine(m_strDir, "dts_profilswidget.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><widgets/>");
            File.WriteAllText(Path.Combine(m_strDir, "dtspay_isocodes.xml"),
                "<parameters><isocurrencylist><currency code=\"EUR\" decimal=\"2\"><label lcid=\"1033\">Euro</label></currency></isocurrencylist></parameters>");
            SetInstallPath();
            TorsaTo.SIGN.DefaultWidgetModel = "{\"defaultwidgetmodel\":[{\"tenant\":\"" + Workgroup + "\",\"model\":\"SELFWORKING\",\"initcatalog\":\"backend\",\"initcatalogpds\":\"backend\",\"family\":\"TRANSPORT\"}]}";

            m_oSignServer.Prefixes.Add(strSignServer + "/");
            m_oSignServer.Start();
            new Thread(Serve) { IsBackground = true }.Start();

            RemoveUser();
            var oUsers = new UMAPILib.UMAPIUsers { Workgroup = Workgroup };
            var oUser = new UMAPILib.UMAPIUser { Workgroup = Workgroup, Code = User, Description = "Sign test", m_Password = new UMAPILib.CPassword("Sign-test-1", true) };
            oUsers.Add(oUser);
            var oProfiles = new UMAPILib.UMAPIProfiles { Workgroup = Workgroup };
            var oProfile = new UMAPILib.UMAPIProfile { Workgroup = Workgroup, Code = Profile, Description = "Sign test" };
            oProfiles.Add(oProfile);
            oUser.Profiles.Add(oProfile);

            var oLogin = new UMAPILib.UMAPIUser { Workgroup = Workgroup };
            oLogin.LoginWeb(User, "Sign-test-1", true, "CS", "FCS Web");
            Token = oLogin.m_WebSession;

            m_strBase = "http://localhost:" + TestHost.FreePort() + "/DTSSIGN";
            m_oHost = new CorsEnabledService.CorsEnabledServiceHost(typeof(TorsaTo.SIGN), new Uri(m_strBase));
            // Opened on a thread of its own: Mono's host opening leaves an ambient transaction on the
            // opening thread, in which the database writes of this thread (rights granted) would stay.
            Thread oOpen = new Thread(() => m_oHost.Open());
            oOpen.Start();
            oOpen.Join();
        }

        private void Serve()
        {
            while (m_oSignServer.IsListening)
            {
                HttpListenerContext oCtx;
                try { oCtx = m_oSignServer.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                string strBody = new StreamReader(oCtx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                object[] oReply;
                lock (Received)
                {
                    Received.Add(new[] { oCtx.Request.Url.AbsolutePath, oCtx.Request.Headers["SageUser"], strBody });
                    if (!Replies.TryGetValue(oCtx.Request.Url.AbsolutePath, out oReply))
                        oReply = new object[] { 200, "OK", "{\"error\":{\"number\":0,\"description\":\"\"}}" };
                }
                oCtx.Response.StatusCode = (int)oReply[0];
                oCtx.Response.StatusDescription = (string)oReply[1];
                byte[] aBody = Encoding.UTF8.GetBytes((string)oReply[2]);
                oCtx.Response.ContentType = "application/json";
                oCtx.Response.OutputStream.Write(aBody, 0, aBody.Length);
                oCtx.Response.Close();
            }
        }

        public void Reply(string p_strPath, int p_iStatus, string p_strDescription, string p_strBody)
        {
            lock (Received)
                Replies[p_strPath] = new object[] { p_iStatus, p_strDescription, p_strBody };
        }

        public string[] LastReceived(string p_strPath)
        {
            lock (Received)
                return Received.FindLast(r => r[0] == p_strPath);
        }

        public void Grant(int p_iFunction, bool p_bGranted)
        {
            var oProfile = new UMAPILib.UMAPIProfile { Workgroup = Workgroup, Code = Profile };
            oProfile.Grant(p_iFunction, p_bGranted ? UMAPILib.UmapiEnums.UmapiPermissionStatusEnum.umapiPermissionGranted : UMAPILib.UmapiEnums.UmapiPermissionStatusEnum.umapiPermissionDenied);
        }

        // The install path is a machine-wide registry value other services' tests set too: it is
        // set again before each call, the service reading it on its first call.
        private void SetInstallPath()
        {
            using (var oKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\RALDEVIO\Common"))
                oKey.SetValue("INSTALLPATH", m_strDir);
        }

        public Dictionary<string, object> Post(string p_strRoute, object p_oBody)
        {
            SetInstallPath();
            using (var oClient = new WebClient())
            {
                oClient.Encoding = Encoding.UTF8;
                oClient.Headers[HttpRequestHeader.ContentType] = "application/json";
                oClient.Headers["SageUser"] = User;
                oClient.Headers["SageWkGrp"] = Workgroup;
                oClient.Headers["SageAuth"] = Token;
                string strBody = oClient.UploadString(m_strBase + "/" + p_strRoute, p_oBody == null ? "" : new JavaScriptSerializer().Serialize(p_oBody));
                return new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(strBody);
            }
        }

        public static Dictionary<string, object> Error(Dictionary<string, object> p_oRep)
        {
            return (Dictionary<string, object>)p_oRep["error"];
        }

        public static List<string> Names(object p_oList)
        {
            var lstNames = new List<string>();
            foreach (Dictionary<string, object> oItem in (ArrayList)p_oList)
                lstNames.Add((string)oItem["name"]);
            lstNames.Sort();
            return lstNames;
        }

        private void RemoveUser()
        {
            var oUsers = new UMAPILib.UMAPIUsers();
            oUsers.OpenSingleUser(null, new UMAPILib.UMAPIUser { Workgroup = Workgroup }, User);
            if (oUsers.Count > 0)
                oUsers.Remove(User);
            var oProfiles = new UMAPILib.UMAPIProfiles();
            oProfiles.Open(null, new UMAPILib.UMAPIUser { Workgroup = Workgroup });
            foreach (UMAPILib.UMAPIProfile oProfile in oProfiles)
            {
                if (oProfile.Code == Profile)
                {
                    oProfiles.Remove(Profile);
                    break;
                }
            }
        }

        public void Dispose()
        {
            m_oHost.Close();
            m_oSignServer.Close();
            RemoveUser();
            try { Directory.Delete(m_strDir, true); } catch (IOException) { }
        }
    }

    [Collection("InstallPath")]
    public class TorsaToSignTests : IClassFixture<TorsaToSignFixture>
    {
        private readonly TorsaToSignFixture m_oSrv;

        public TorsaToSignTests(TorsaToSignFixture p_oFixture)
        {
            m_oSrv = p_oFixture;
        }

        private static object Refs(int p_iReference)
        {
            return new[] { new { guid = "9ea9d1a5-3d51-444e-b540-b247ab595c59", reference = p_iReference } };
        }

        [Fact]
        public void FilesToSignComeFromTheSignatureServerWithTheFilterListsOfTheSecuredProtocols()
        {
            m_oSrv.Grant(6823, true);
            m_oSrv.Reply("/PDSPROD/filelist", 200, "OK", "{\"filelist\":[{\"guid\":\"g1\",\"reference\":\"12\",\"bank\":\"BNP\"}],\"totalRecords\":1,\"error\":{\"number\":0,\"description\":\"\"}}");

            var oRep = m_oSrv.Post("signfilelist", new { filter = new { typlist = "TOSIGN" }, bGetFiltersList = true });

            Assert.Equal(0, TorsaToSignFixture.Error(oRep)["number"]);
            Assert.Equal(1, oRep["totalRecords"]);
            Assert.Equal("12", ((Dictionary<string, object>)((ArrayList)oRep["filelist"])[0])["reference"]);
            // LCL only has a protocol without security (SEC_PROT = 0).
            Assert.Equal(new List<string> { "BNP", "SG" }, TorsaToSignFixture.Names(oRep["banks"]));
            Assert.Equal(new List<string> { "SCT", "SDD" }, TorsaToSignFixture.Names(oRep["services"]));

            string[] aSent = m_oSrv.LastReceived("/PDSPROD/filelist");
            Assert.Equal(m_oSrv.User, aSent[1]);
            var oSent = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(aSent[2]);
            Assert.Equal(false, ((Dictionary<string, object>)oSent["widgetparams"])["isuserferate"]);
        }

        [Fact]
        public void EachFileListNeedsItsOwnRightAndTheServerIsNotCalledWithoutIt()
        {
            m_oSrv.Grant(6823, true);
            m_oSrv.Grant(6831, false);
            int iCalls = m_oSrv.Received.Count;

            var oRep = m_oSrv.Post("signfilelist", new { filter = new { typlist = "SIGNED" } });

            Assert.Equal(6831, TorsaToSignFixture.Error(oRep)["number"]);
            Assert.Equal(iCalls, m_oSrv.Received.Count);
        }

        [Fact]
        public void SigningAFileSendsItsReferencesAndPasswordToTheSignatureServer()
        {
            m_oSrv.Grant(6826, true);
            m_oSrv.Reply("/PDSPROD/filesign", 200, "OK", "{\"error\":{\"number\":12,\"description\":\"Wrong password\"}}");

            var oRep = m_oSrv.Post("signfilesign", new { references = Refs(12), pwd = "cGFzcw==" });

            Assert.Equal(12, TorsaToSignFixture.Error(oRep)["number"]);
            Assert.Equal("Wrong password", TorsaToSignFixture.Error(oRep)["description"]);
            var oSent = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(m_oSrv.LastReceived("/PDSPROD/filesign")[2]);
            Assert.Equal("cGFzcw==", oSent["pwd"]);
            Assert.Equal(12, ((Dictionary<string, object>)((ArrayList)oSent["references"])[0])["reference"]);
        }

        [Fact]
        public void ArchivingAFileToSignNeedsTheRightOfTheListItComesFrom()
        {
            m_oSrv.Grant(6837, true);
            m_oSrv.Grant(6828, false);

            Assert.Equal(6828, TorsaToSignFixture.Error(m_oSrv.Post("signfilearchive", new { typlist = "TOSIGN", references = Refs(13), arcflag = "2" }))["number"]);
            Assert.Equal(0, TorsaToSignFixture.Error(m_oSrv.Post("signfilearchive", new { typlist = "SIGNED", references = Refs(13), arcflag = "2" }))["number"]);
        }

        [Fact]
        public void ASignatureServerFailureIsReturnedWithItsStatusDescription()
        {
            m_oSrv.Grant(6829, true);
            m_oSrv.Reply("/PDSPROD/fileunlock", 503, "Signature server stopped", "");

            var oRep = m_oSrv.Post("signfileunlock", new { typlist = "TOSIGN", references = Refs(14) });

            Assert.NotEqual(0, TorsaToSignFixture.Error(oRep)["number"]);
            Assert.EndsWith("[Signature server stopped]", (string)TorsaToSignFixture.Error(oRep)["description"]);
        }

        [Fact]
        public void FileHistoryOfTheMonitorListsTheEntitiesOfTheSecuredProtocols()
        {
            m_oSrv.Grant(6872, true);
            m_oSrv.Reply("/PDSPROD/hstfilelist", 200, "OK", "{\"hstfilelist\":[{\"reference\":\"15\",\"status\":\"SENT\"}],\"totalRecords\":1,\"error\":{\"number\":0,\"description\":\"\"}}");

            var oRep = m_oSrv.Post("signmonhstfile", new { filter = new { reference = "15" }, bGetFiltersList = true });

            Assert.Equal(0, TorsaToSignFixture.Error(oRep)["number"]);
            Assert.Equal("SENT", ((Dictionary<string, object>)((ArrayList)oRep["hstfilelist"])[0])["status"]);
            Assert.Equal(new List<string> { "SAGE" }, TorsaToSignFixture.Names(oRep["clients"]));
        }

        [Fact]
        public void AdministrationCurrencyListComesFromTheSignatureServerAdministration()
        {
            m_oSrv.Grant(6941, true);
            m_oSrv.Reply("/PDSADMIN/curlist", 200, "OK", "{\"currencies\":[{\"name\":\"EUR\",\"desc\":\"Euro\",\"nbdec\":2}],\"error\":{\"number\":0,\"description\":\"\"}}");

            var oRep = m_oSrv.Post("signadmcurlist", null);

            Assert.Equal(0, TorsaToSignFixture.Error(oRep)["number"]);
            Assert.Equal(new List<string> { "EUR" }, TorsaToSignFixture.Names(oRep["currencies"]));
        }
    }
}

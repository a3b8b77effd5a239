using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using Xunit;

namespace BackEnd.Tests
{
    // TRANSPORT service (/LORDENEX) hosted in-process as the service program hosts it: the
    // workgroup's BCP data link comes from a data-link store of the run, the communication server
    // is a local listener named in Belmemex.client.dll.config of the install path, and the
    // history widget's queries come from its model in dts_profilswidget.xml.
    public class TorsaToTransportFixture : IDisposable
    {
        public readonly string Workgroup = "WKGRP";
        public readonly string User = "TRSTEST";
        public readonly string Profile = "TRSTEST";
        public readonly string Token;
        public readonly string ComServer;
        private readonly string m_strBase;
        private readonly ServiceHost m_oHost;
        private readonly string m_strDir;
        private readonly string m_strPreviousStore = Environment.GetEnvironmentVariable("XDLO_STORE");

        private static string B64(string p_strSql)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(p_strSql));
        }

        public TorsaToTransportFixture()
        {
            m_strDir = Path.Combine(Path.GetTempPath(), "torsato-trs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_strDir);

            // Data link BCP of the workgroup (the store starts with the workgroup): the transport catalog.
            Environment.SetEnvironmentVariable("XDLO_STORE", Path.Combine(m_strDir, "xdlo.xml"));
            remoteclient.IXDLOCOM oXdlo = new remoteclient.CDComXDLO().GetRemoteXDLO();
            remoteclient.IDataLink oLink = oXdlo.GetDLGroups().Find(Workgroup).GetDataLinks().AddNew("BCP", "SQLOLEDB", "127.0.0.1", "backend");
            oLink.GetDBAccounts().AddNew("dbo", "backend", "backend", remoteclient.enAuthorizationType.enAuthtypeDBMS);
            oXdlo.CloseSession();

            // History model of the FRPCOM profile, SELFWORKING account restriction.
            string strSelect = B64("SELECT REFH FROM HST_HST WHERE 1 = 0");
            string strModel = "<widget n=\"TRSPRTHST\"><model m=\"FRPCOM\">"
                + "<security s=\"SELFWORKING\"><account><pay>" + B64("ACCOUNT") + "</pay><stmt>" + B64("ACCOUNT") + "</stmt></account></security>"
                + "<listsec><pay><sql>" + strSelect + "</sql></pay><payrem><sql>" + strSelect + "</sql></payrem><paytrn>" + strSelect + "</paytrn>"
                + "<stmt><sql>" + strSelect + "</sql></stmt><stmtrem><sql>" + strSelect + "</sql></stmtrem><stmttrn>" + strSelect + "</stmttrn></listsec>"
                + "<edition><pay>" + B64("SELECT CLINT_PROJET, CLINT_VISU, FILECONTENT FROM HST_HST WHERE SENS = 0 AND REFH = '$REF$'") + "</pay>"
                + "<stmt>" + B64("SELECT CLINT_PROJET, CLINT_VISU, FILECONTENT FROM HST_HST WHERE SENS = 1 AND REFH = '$REF$'") + "</stmt></edition>"
                + "<relaunch><pay>" + strSelect + "</pay><stmt>" + strSelect + "</stmt></relaunch>"
                + "<data><service>" + strSelect + "</service><entity>" + strSelect + "</entity></data>"
                + "</model></widget>";
            File.WriteAllText(Path.Combine(m_strDir, "dts_profilswidget.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><widgets>" + strModel + "</widgets>");

            ComServer = "http://localhost:" + TestHost.FreePort() + "/";
            File.WriteAllText(Path.Combine(m_strDir, "Belmemex.client.dll.config"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>"
                + "<add key=\"securitylevel\" value=\"http\" /><add key=\"http_servicehost_SXSABCPServer_priv\" value=\"" + ComServer.TrimEnd('/') + "\" />"
                + "</appSettings></configuration>");
            SetInstallPath();

            RemoveUser();
            var oUsers = new UMAPILib.UMAPIUsers { Workgroup = Workgroup };
            var oUser = new UMAPILib.UMAPIUser { Workgroup = Workgroup, Code = User, Description = "Transport test", m_Password = new UMAPILib.CPassword("Trs-test-1", true) };
            oUsers.Add(oUser);
            var oProfiles = new UMAPILib.UMAPIProfiles { Workgroup = Workgroup };
            var oProfile = new UMAPILib.UMAPIProfile { Workgroup = Workgroup, Code = Profile, Description = "Transport test" };
            oProfiles.Add(oProfile);
            oUser.Profiles.Add(oProfile);

            var oLogin = new UMAPILib.UMAPIUser { Workgroup = Workgroup };
            oLogin.LoginWeb(User, "Trs-test-1", true, "CS", "FCS Web");
            Token = oLogin.m_WebSession;

            m_strBase = "http://localhost:" + TestHost.FreePort() + "/LORDENEX";
            m_oHost = new CorsEnabledService.CorsEnabledServiceHost(typeof(TorsaTo.TRANSPORT), new Uri(m_strBase));
            m_oHost.Open();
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

        public static int Error(Dictionary<string, object> p_oRep)
        {
            return Convert.ToInt32(((Dictionary<string, object>)p_oRep["error"])["number"]);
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
            RemoveUser();
            Environment.SetEnvironmentVariable("XDLO_STORE", m_strPreviousStore);
            try { Directory.Delete(m_strDir, true); } catch (IOException) { }
        }
    }

    public class TorsaToTransportTests : IClassFixture<TorsaToTransportFixture>
    {
        private readonly TorsaToTransportFixture m_oSrv;

        public TorsaToTransportTests(TorsaToTransportFixture p_oFixture)
        {
            m_oSrv = p_oFixture;
        }

        private static readonly object s_oSendFile = new { sessioncode = "BNP", connectioncode = "SCT", reference = "ref 1", filename = "sct.xml", filedatacompression = "None", filedata = "QUJD" };

        // Communication server stand-in: answers one request with p_strReply and hands back what
        // it received (path, user header, body).
        private Task<string[]> ComServerAnswersOnce(string p_strReply)
        {
            var oListener = new HttpListener();
            oListener.Prefixes.Add(m_oSrv.ComServer);
            oListener.Start();
            return Task.Run(() =>
            {
                try
                {
                    HttpListenerContext oCtx = oListener.GetContext();
                    string strBody;
                    using (var oReader = new StreamReader(oCtx.Request.InputStream, Encoding.UTF8))
                        strBody = oReader.ReadToEnd();
                    byte[] baReply = Encoding.UTF8.GetBytes(p_strReply);
                    oCtx.Response.ContentType = "application/json";
                    oCtx.Response.OutputStream.Write(baReply, 0, baReply.Length);
                    oCtx.Response.Close();
                    return new[] { oCtx.Request.Url.AbsolutePath, oCtx.Request.Headers["SageUser"], strBody };
                }
                finally { oListener.Close(); }
            });
        }

        [Fact]
        public void SendFileGoesToTheCommunicationServerFrontOffice()
        {
            m_oSrv.Grant(6646, true);
            Task<string[]> oServer = ComServerAnswersOnce("{\"error\":{\"number\":0,\"description\":\"\"},\"id\":\"37166A42-B400-4672-9F4B-54065E3825DC\"}");

            var oRep = m_oSrv.Post("trsprtsendfile", s_oSendFile);

            Assert.Equal(0, TorsaToTransportFixture.Error(oRep));
            Assert.Equal("37166A42-B400-4672-9F4B-54065E3825DC", oRep["id"]);
            Assert.True(oServer.Wait(10000));
            Assert.Equal("/BCPPROD/sendfile", oServer.Result[0]);
            Assert.Equal(m_oSrv.User, oServer.Result[1]);
            var oSent = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(oServer.Result[2]);
            Assert.Equal("sct.xml", oSent["filename"]);
            // The widget parameters of the user travel with the request.
            Assert.False((bool)((Dictionary<string, object>)oSent["widgetparams"])["isuserferate"]);
        }

        [Fact]
        public void SendFileWithoutTheRightIsRefusedBeforeAnyServerCall()
        {
            m_oSrv.Grant(6646, false);
            var oRep = m_oSrv.Post("trsprtsendfile", s_oSendFile);
            Assert.Equal(6646, TorsaToTransportFixture.Error(oRep));
        }

        [Fact]
        public void CommunicationServerErrorComesBackInTheReply()
        {
            m_oSrv.Grant(6643, true);
            // No server listening: the transport error is reported, not thrown.
            var oRep = m_oSrv.Post("trsprtcomlist/PAY", new { });
            Assert.NotEqual(0, TorsaToTransportFixture.Error(oRep));
        }

        [Fact]
        public void HistoryEditionGivesThePaymentFileOfTheReference()
        {
            m_oSrv.Grant(6605, true);
            var oRep = m_oSrv.Post("hstedition", new { type = "PAY", reference = "R240101-100000-001" });
            Assert.Equal(0, TorsaToTransportFixture.Error(oRep));
            Assert.Equal("SCT file content", Encoding.UTF8.GetString(Convert.FromBase64String((string)oRep["file"])));

            // The reference is a payment: the statement edition finds no file.
            m_oSrv.Grant(6608, true);
            oRep = m_oSrv.Post("hstedition", new { type = "STMT", reference = "R240101-100000-001" });
            Assert.Equal("", oRep["file"]);
        }

        [Fact]
        public void HistoryEditionNeedsTheEditionRightOfItsSide()
        {
            m_oSrv.Grant(6605, false);
            Assert.Equal(6605, TorsaToTransportFixture.Error(m_oSrv.Post("hstedition", new { type = "PAY", reference = "R240101-100000-001" })));
        }
    }
}

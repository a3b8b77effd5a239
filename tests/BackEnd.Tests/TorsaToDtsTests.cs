using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Web.Script.Serialization;
using Xunit;

namespace BackEnd.Tests
{
    // DTS-common services of the main service program (DTS, Home, GED, REF, APIBANK), each hosted
    // in-process as the service program hosts it, on a free port, called with a session of a user
    // of their own in the workgroup the database ships.
    public class TorsaToDtsFixture : IDisposable
    {
        public readonly string Workgroup = "WKGRP";
        public readonly string User = "DTSTEST";
        public readonly string Profile = "DTSTEST";
        public readonly string Token;
        private readonly string m_strBase;
        private readonly List<ServiceHost> m_lstHosts = new List<ServiceHost>();
        private readonly string m_strInstallPath;

        public TorsaToDtsFixture()
        {
            // The install path the services read their widget profiles from.
            m_strInstallPath = Path.Combine(Path.GetTempPath(), "torsato-dts-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_strInstallPath);
            File.WriteAllText(Path.Combine(m_strInstallPath, "dts_profilswidget.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><profils/>");
            foreach (string strKey in new[] { @"SOFTWARE\RALDEVIO\Common", @"SOFTWARE\XRT\Common" })
                using (var oKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(strKey))
                    oKey.SetValue("INSTALLPATH", m_strInstallPath);
            // The format engine's catalogue for this run.
            Environment.SetEnvironmentVariable("FMTAPI_STORE", Path.Combine(m_strInstallPath, "catalog.xml"));

            RemoveUser();
            var oUsers = new UMAPILib.UMAPIUsers { Workgroup = Workgroup };
            var oUser = new UMAPILib.UMAPIUser { Workgroup = Workgroup, Code = User, Description = "DTS test", m_Password = new UMAPILib.CPassword("Dts-test-1", true) };
            oUsers.Add(oUser);
            var oProfiles = new UMAPILib.UMAPIProfiles { Workgroup = Workgroup };
            var oProfile = new UMAPILib.UMAPIProfile { Workgroup = Workgroup, Code = Profile, Description = "DTS test" };
            oProfiles.Add(oProfile);
            oUser.Profiles.Add(oProfile);

            var oLogin = new UMAPILib.UMAPIUser { Workgroup = Workgroup };
            oLogin.LoginWeb(User, "Dts-test-1", true, "CS", "FCS Web");
            Token = oLogin.m_WebSession;

            m_strBase = "http://localhost:" + TestHost.FreePort() + "/";
            Host(typeof(TorsaTo.DTS), "DTS");
            Host(typeof(TorsaTo.Home), "DTSHome");
            Host(typeof(TorsaTo.GED), "DTSGED");
            Host(typeof(TorsaTo.REF), "DTSREF");
            Host(typeof(TorsaTo.APIBANK), "CYVOVO");
        }

        private void Host(Type p_oType, string p_strPath)
        {
            var oHost = new CorsEnabledService.CorsEnabledServiceHost(p_oType, new Uri(m_strBase + p_strPath));
            oHost.Open();
            m_lstHosts.Add(oHost);
        }

        public void Grant(int p_iFunction, bool p_bGranted)
        {
            var oProfile = new UMAPILib.UMAPIProfile { Workgroup = Workgroup, Code = Profile };
            oProfile.Grant(p_iFunction, p_bGranted ? UMAPILib.UmapiEnums.UmapiPermissionStatusEnum.umapiPermissionGranted : UMAPILib.UmapiEnums.UmapiPermissionStatusEnum.umapiPermissionDenied);
        }

        public HttpStatusCode Status(string p_strRoute, object p_oBody, bool p_bSession, out string p_strBody)
        {
            using (var oClient = new WebClient())
            {
                oClient.Encoding = Encoding.UTF8;
                oClient.Headers[HttpRequestHeader.ContentType] = "application/json";
                if (p_bSession)
                {
                    oClient.Headers["SageUser"] = User;
                    oClient.Headers["SageWkGrp"] = Workgroup;
                    oClient.Headers["SageAuth"] = Token;
                }
                try
                {
                    p_strBody = oClient.UploadString(m_strBase + p_strRoute, p_oBody == null ? "" : new JavaScriptSerializer().Serialize(p_oBody));
                    return HttpStatusCode.OK;
                }
                catch (WebException ex) when (ex.Response is HttpWebResponse)
                {
                    p_strBody = "";
                    return ((HttpWebResponse)ex.Response).StatusCode;
                }
            }
        }

        public Dictionary<string, object> Post(string p_strRoute, object p_oBody = null)
        {
            string strBody;
            Assert.Equal(HttpStatusCode.OK, Status(p_strRoute, p_oBody, true, out strBody));
            return new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(strBody);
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
            foreach (var oHost in m_lstHosts)
                oHost.Close();
            RemoveUser();
            try { Directory.Delete(m_strInstallPath, true); } catch (IOException) { }
        }
    }

    public class TorsaToDtsTests : IClassFixture<TorsaToDtsFixture>
    {
        private readonly TorsaToDtsFixture m_oSrv;

        public TorsaToDtsTests(TorsaToDtsFixture p_oFixture)
        {
            m_oSrv = p_oFixture;
        }

        [Fact]
        public void HomeAnswersAreYouReadyWithoutSession()
        {
            string strBody;
            Assert.Equal(HttpStatusCode.OK, m_oSrv.Status("DTSHome/areyouready", null, false, out strBody));
            Assert.Equal("Ok", strBody);
        }

        [Fact]
        public void DtsRefusesACallWithoutTheSessionHeaders()
        {
            string strBody;
            Assert.Equal(HttpStatusCode.Forbidden, m_oSrv.Status("DTS/apifmtproductlist", null, false, out strBody));
        }

        [Fact]
        public void ApifmtProductListNeedsItsRightThenListsTheCatalogue()
        {
            m_oSrv.Grant(6103, false);
            Assert.Equal(6103, TorsaToDtsFixture.Error(m_oSrv.Post("DTS/apifmtproductlist")));

            m_oSrv.Grant(6103, true);
            var oRep = m_oSrv.Post("DTS/apifmtproductlist");
            Assert.Equal(0, TorsaToDtsFixture.Error(oRep));
            Assert.IsType<ArrayList>(oRep["products"]);
        }

        [Fact]
        public void GedYoudocConfigIsStoredAndReadBack()
        {
            m_oSrv.Grant(6981, true);
            var oSet = m_oSrv.Post("DTSGED/youdoc/setconfig", new { user = "u1", pwd = "MTIzNDU2Nzg=", baseurl = "https://youdoc.example", servicecontext = "eyJ9", tenantid = "01", departmentid = "02", pacid = "PAC", origin = "SXA" });
            Assert.Equal(0, TorsaToDtsFixture.Error(oSet));

            var oGet = m_oSrv.Post("DTSGED/youdoc/getconfig");
            Assert.Equal(0, TorsaToDtsFixture.Error(oGet));
            Assert.Equal("u1", oGet["user"]);
            Assert.Equal("https://youdoc.example", oGet["baseurl"]);
            Assert.Equal("PAC", oGet["pacid"]);
            // The password is never sent back.
            Assert.False(oGet.ContainsKey("pwd"));
        }

        [Fact]
        public void GedRefusesABaseUrlThatIsNotAnAbsoluteUrl()
        {
            m_oSrv.Grant(6982, true);
            var oSet = m_oSrv.Post("DTSGED/datalink/setconfig", new { baseurl = "not a url", origin = "SXA" });
            Assert.Equal("Invalid url.", ((Dictionary<string, object>)oSet["error"])["description"]);
        }

        [Fact]
        public void RefCompanyListReadsTheCompanies()
        {
            m_oSrv.Grant(6722, true);
            var oRep = m_oSrv.Post("DTSREF/refcompanylist");
            Assert.Equal(0, TorsaToDtsFixture.Error(oRep));
            Assert.IsType<ArrayList>(oRep["companies"]);
        }

        [Fact]
        public void ApiBankAfterBankConfigNeedsItsRight()
        {
            m_oSrv.Grant(6701, false);
            Assert.Equal(6701, TorsaToDtsFixture.Error(m_oSrv.Post("CYVOVO/afterbank/getconfig")));
            m_oSrv.Grant(6701, true);
            Assert.Equal(0, TorsaToDtsFixture.Error(m_oSrv.Post("CYVOVO/afterbank/getconfig")));
        }
    }
}

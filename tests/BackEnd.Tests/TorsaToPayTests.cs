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
    // Payment service (PAY, route DTSPAY) hosted in-process, called with a session of its own
    // user of the workgroup the database ships; the job data is in db/parts/020_PAY.sql.
    public class TorsaToPayFixture : IDisposable
    {
        public readonly string Workgroup = "WKGRP";
        public readonly string User = "PAYTEST";
        public readonly string Profile = "PAYTEST";
        public readonly string Token;
        private readonly string m_strBase;
        private readonly ServiceHost m_oHost;
        private readonly string m_strDir;
        private readonly string m_strPreviousStore = Environment.GetEnvironmentVariable("XDLO_STORE");

        public TorsaToPayFixture()
        {
            m_strDir = Path.Combine(Path.GetTempPath(), "torsato-pay-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_strDir);
            File.WriteAllText(Path.Combine(m_strDir, "dts_profilswidget.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><widgets/>");
            Environment.SetEnvironmentVariable("XDLO_STORE", Path.Combine(m_strDir, "xdlo.xml"));

            RemoveUser();
            var oUsers = new UMAPILib.UMAPIUsers { Workgroup = Workgroup };
            var oUser = new UMAPILib.UMAPIUser { Workgroup = Workgroup, Code = User, Description = "PAY test", m_Password = new UMAPILib.CPassword("Pay-test-1", true) };
            oUsers.Add(oUser);
            var oProfiles = new UMAPILib.UMAPIProfiles { Workgroup = Workgroup };
            var oProfile = new UMAPILib.UMAPIProfile { Workgroup = Workgroup, Code = Profile, Description = "PAY test" };
            oProfiles.Add(oProfile);
            oUser.Profiles.Add(oProfile);

            var oLogin = new UMAPILib.UMAPIUser { Workgroup = Workgroup };
            oLogin.LoginWeb(User, "Pay-test-1", true, "CS", "FCS Web");
            Token = oLogin.m_WebSession;

            m_strBase = "http://localhost:" + TestHost.FreePort() + "/";
            m_oHost = new CorsEnabledService.CorsEnabledServiceHost(typeof(TorsaTo.PAY), new Uri(m_strBase + "DTSPAY"));
            m_oHost.Open();
        }

        public void Grant(int p_iFunction, bool p_bGranted)
        {
            var oProfile = new UMAPILib.UMAPIProfile { Workgroup = Workgroup, Code = Profile };
            oProfile.Grant(p_iFunction, p_bGranted ? UMAPILib.UmapiEnums.UmapiPermissionStatusEnum.umapiPermissionGranted : UMAPILib.UmapiEnums.UmapiPermissionStatusEnum.umapiPermissionDenied);
        }

        public Dictionary<string, object> Post(string p_strRoute, object p_oBody)
        {
            // The install path is machine-wide and other services' tests set it too.
            using (var oKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\XRT\Common"))
                oKey.SetValue("INSTALLPATH", m_strDir);
            using (var oClient = new WebClient())
            {
                oClient.Encoding = Encoding.UTF8;
                oClient.Headers[HttpRequestHeader.ContentType] = "application/json";
                oClient.Headers["SageUser"] = User;
                oClient.Headers["SageWkGrp"] = Workgroup;
                oClient.Headers["SageAuth"] = Token;
                return new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(oClient.UploadString(m_strBase + "DTSPAY/" + p_strRoute, new JavaScriptSerializer().Serialize(p_oBody)));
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

    public class TorsaToPayTests : IClassFixture<TorsaToPayFixture>
    {
        private const string JobId = "0B1C2D3E-0000-4000-8000-0000000000A1";
        private readonly TorsaToPayFixture m_oSrv;

        public TorsaToPayTests(TorsaToPayFixture p_oFixture)
        {
            m_oSrv = p_oFixture;
        }

        [Fact]
        public void PayJobListNeedsItsRightThenFollowsTheJob()
        {
            m_oSrv.Grant(6217, false);
            Assert.Equal(6217, TorsaToPayFixture.Error(m_oSrv.Post("payjoblist", new { filter = new { idjob = JobId } })));

            m_oSrv.Grant(6217, true);
            var oRep = m_oSrv.Post("payjoblist", new { filter = new { idjob = JobId, statusjob = "3" } });
            Assert.Equal(0, TorsaToPayFixture.Error(oRep));
            Assert.Equal(1, Convert.ToInt32(oRep["totalRecords"]));
            var oJob = (Dictionary<string, object>)((ArrayList)oRep["payjoblist"])[0];
            Assert.Equal(JobId, oJob["idjob"]);
            Assert.Equal(20, Convert.ToInt32(oJob["jobstatus"]));
        }

        [Fact]
        public void PayJobListStatusFilterLeavesOutAJobOfAnotherStatus()
        {
            m_oSrv.Grant(6217, true);
            var oRep = m_oSrv.Post("payjoblist", new { filter = new { idjob = JobId, statusjob = "2" } });
            Assert.Equal(0, TorsaToPayFixture.Error(oRep));
            Assert.Equal(0, Convert.ToInt32(oRep["totalRecords"]));
        }

        [Fact]
        public void PayTrnListByJobListsTheTransactionsOfTheJob()
        {
            m_oSrv.Grant(6217, true);
            var oRep = m_oSrv.Post("paytrnlistbyjob/" + JobId, new { });
            Assert.Equal(0, TorsaToPayFixture.Error(oRep));
            var oTrn = (Dictionary<string, object>)((ArrayList)oRep["paytrnlist"])[0];
            Assert.Equal("TRN-0001", oTrn["reference"]);
            Assert.Equal("EUR", oTrn["currency"]);
        }
    }
}

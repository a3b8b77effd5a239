using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Web.Script.Serialization;
using Xunit;

namespace BackEnd.Tests
{
    // What the fixtures of the main service program's services (TorsaTo*Tests) share: an install
    // path and a data-link store of their own (seeded with the workgroup WKGRP the database ships),
    // a user of their own with a profile in that workgroup and its web session, the services hosted
    // in-process as the service program hosts them on a free port, and JSON calls with the three
    // session headers.
    public abstract class TorsaToFixture : IDisposable
    {
        private const string Password = "Torsato-test-1";
        public readonly string Workgroup = "WKGRP";
        public readonly string User;
        public readonly string Profile;
        public readonly string Token;
        public readonly string InstallPath;
        private readonly string m_strBase = "http://localhost:" + TestHost.FreePort() + "/";
        private readonly List<ServiceHost> m_lstHosts = new List<ServiceHost>();
        private readonly string m_strPreviousStore = Environment.GetEnvironmentVariable("XDLO_STORE");

        protected TorsaToFixture(string p_strUser)
        {
            User = Profile = p_strUser;
            InstallPath = Path.Combine(Path.GetTempPath(), "torsato-" + p_strUser.ToLowerInvariant() + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(InstallPath);
            File.WriteAllText(Path.Combine(InstallPath, "dts_profilswidget.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><widgets/>");
            // Machine-wide, read by each service on its first call (which comes from this
            // fixture's tests, the tests running one at a time): the install path (PAY, BKSTMT,
            // REF, THDPART read the XRT key, the others the RALDEVIO one) and the data-link store.
            foreach (string strKey in new[] { @"SOFTWARE\RALDEVIO\Common", @"SOFTWARE\XRT\Common" })
                using (var oKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(strKey))
                    oKey.SetValue("INSTALLPATH", InstallPath);
            Environment.SetEnvironmentVariable("XDLO_STORE", Path.Combine(InstallPath, "xdlo.xml"));

            RemoveUser();
            var oUser = new UMAPILib.UMAPIUser { Workgroup = Workgroup, Code = User, Description = User, m_Password = new UMAPILib.CPassword(Password, true) };
            new UMAPILib.UMAPIUsers { Workgroup = Workgroup }.Add(oUser);
            var oProfile = new UMAPILib.UMAPIProfile { Workgroup = Workgroup, Code = Profile, Description = Profile };
            new UMAPILib.UMAPIProfiles { Workgroup = Workgroup }.Add(oProfile);
            oUser.Profiles.Add(oProfile);

            var oLogin = new UMAPILib.UMAPIUser { Workgroup = Workgroup };
            oLogin.LoginWeb(User, Password, true, "CS", "FCS Web");
            Token = oLogin.m_WebSession;
        }

        protected void Host(Type p_oType, string p_strRoute)
        {
            var oHost = new CorsEnabledService.CorsEnabledServiceHost(p_oType, new Uri(m_strBase + p_strRoute));
            oHost.Open();
            m_lstHosts.Add(oHost);
        }

        // Belmemex.client.dll.config of the install path, where the services find the outside
        // server p_strKey (http_servicehost_<p_strKey>) they call.
        protected void ClientConfig(string p_strKey, string p_strUrl)
        {
            File.WriteAllText(Path.Combine(InstallPath, "Belmemex.client.dll.config"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>"
                + "<add key=\"securitylevel\" value=\"http\" /><add key=\"http_servicehost_" + p_strKey + "\" value=\"" + p_strUrl + "\" />"
                + "</appSettings></configuration>");
        }

        public void Grant(int p_iFunction, bool p_bGranted)
        {
            var oProfile = new UMAPILib.UMAPIProfile { Workgroup = Workgroup, Code = Profile };
            oProfile.Grant(p_iFunction, p_bGranted ? UMAPILib.UmapiEnums.UmapiPermissionStatusEnum.umapiPermissionGranted : UMAPILib.UmapiEnums.UmapiPermissionStatusEnum.umapiPermissionDenied);
        }

        // POST of p_oBody as JSON (no body for null), with the session headers or not: the status
        // and the body (the error text for a failure).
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
                    using (var oReader = new StreamReader(ex.Response.GetResponseStream()))
                        p_strBody = oReader.ReadToEnd();
                    return ((HttpWebResponse)ex.Response).StatusCode;
                }
            }
        }

        public Dictionary<string, object> Post(string p_strRoute, object p_oBody = null)
        {
            string strBody;
            HttpStatusCode eStatus = Status(p_strRoute, p_oBody, true, out strBody);
            Assert.True(eStatus == HttpStatusCode.OK, p_strRoute + ": " + eStatus + " " + strBody);
            return new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(strBody);
        }

        public static int Error(Dictionary<string, object> p_oRep)
        {
            return Convert.ToInt32(((Dictionary<string, object>)p_oRep["error"])["number"]);
        }

        public static string Description(Dictionary<string, object> p_oRep)
        {
            return (string)((Dictionary<string, object>)p_oRep["error"])["description"];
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

        public virtual void Dispose()
        {
            foreach (var oHost in m_lstHosts)
                oHost.Close();
            RemoveUser();
            Environment.SetEnvironmentVariable("XDLO_STORE", m_strPreviousStore);
            try { Directory.Delete(InstallPath, true); } catch (IOException) { }
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Web.Script.Serialization;
using Xunit;

namespace BackEnd.Tests
{
    // PrilaNia administration service: the seven hosts as the service program opens them, on a free
    // port, with a session made through the UMAPILib stand-in for the user the database ships.
    public class PrilaNiaFixture : IDisposable
    {
        public readonly string Url;
        public readonly string User = "ADMIN";
        public readonly string Workgroup = "WKGRP";
        public readonly string Token;
        private readonly List<ServiceHost> m_lstHosts = new List<ServiceHost>();

        public PrilaNiaFixture()
        {
            Url = "http://localhost:" + TestHost.FreePort();
            PrilaNia.XDLO.m_oComServer = new XDLO_COM_SERVER.CXDLOCOMSERVER();
            PrilaNia.XDLO.m_oComServer.Open();
            foreach (var oHost in new[] { Tuple.Create(typeof(PrilaNia.Rights), "Rights"), Tuple.Create(typeof(PrilaNia.Transco), "Transco"),
                Tuple.Create(typeof(PrilaNia.Environment), "Environment"), Tuple.Create(typeof(PrilaNia.Traces), "Traces"), Tuple.Create(typeof(PrilaNia.Home), "SCPSHome"),
                Tuple.Create(typeof(PrilaNia.Security), "Security"), Tuple.Create(typeof(PrilaNia.XDLO), "XDLO") })
            {
                var oServiceHost = new CorsEnabledService.CorsEnabledServiceHost(oHost.Item1, new Uri(Url + "/" + oHost.Item2));
                oServiceHost.Open();
                m_lstHosts.Add(oServiceHost);
            }

            var oUser = new UMAPILib.UMAPIUser { Workgroup = Workgroup };
            oUser.LoginWeb(User, "admin", true, "CS", "FCS Web");
            Token = oUser.m_WebSession;
        }

        public string Post(string p_strRoute, object p_oBody, bool p_bSession = true, string p_strToken = null)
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
                if (p_strToken != null)
                    oClient.Headers["Token"] = p_strToken;
                return oClient.UploadString(Url + "/" + p_strRoute, p_oBody == null ? "" : new JavaScriptSerializer().Serialize(p_oBody));
            }
        }

        public Dictionary<string, object> PostJson(string p_strRoute, object p_oBody, string p_strToken = null)
        {
            return new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(Post(p_strRoute, p_oBody, p_strToken == null, p_strToken));
        }

        public static int Error(Dictionary<string, object> p_oRep)
        {
            return (int)((Dictionary<string, object>)p_oRep["error"])["number"];
        }

        public static List<string> Column(string p_strSql)
        {
            var lst = new List<string>();
            var oConnection = new ADODB.Connection();
            oConnection.Open("Provider=SQLOLEDB;Data Source=127.0.0.1;Initial Catalog=backend;User ID=backend;Password=backend", "", "", -1);
            var oCommand = new ADODB.Command { ActiveConnection = oConnection, CommandText = p_strSql };
            object oAffected;
            var oRs = oCommand.Execute(out oAffected, Type.Missing, -1);
            for (; !oRs.EOF; oRs.MoveNext())
                lst.Add(Convert.ToString(oRs.Fields[0].Value));
            oConnection.Close();
            return lst;
        }

        public void Dispose()
        {
            foreach (var oHost in m_lstHosts)
                oHost.Close();
        }
    }

    public class PrilaNiaTests : IClassFixture<PrilaNiaFixture>
    {
        private readonly PrilaNiaFixture m_oSrv;

        public PrilaNiaTests(PrilaNiaFixture p_oFixture)
        {
            m_oSrv = p_oFixture;
        }

        [Fact]
        public void HomeAnswers()
        {
            Assert.Equal("Ok", m_oSrv.Post("SCPSHome/areyouready", null, false));
        }

        [Fact]
        public void UserAndProfileListsAreTheStoredOnes()
        {
            var oUsers = m_oSrv.PostJson("Rights/userlist", new { bGetProfileList = false, bGetSiteList = false });
            Assert.Equal(0, PrilaNiaFixture.Error(oUsers));
            var lstUsers = ((System.Collections.ArrayList)oUsers["users"]).Cast<Dictionary<string, object>>().Select(u => (string)u["name"]).OrderBy(s => s);
            Assert.Equal(PrilaNiaFixture.Column("SELECT USER_CODE FROM UM_USERS ORDER BY USER_CODE"), lstUsers);

            var oProfiles = m_oSrv.PostJson("Rights/profilelist", null);
            Assert.Equal(0, PrilaNiaFixture.Error(oProfiles));
            var lstProfiles = ((System.Collections.ArrayList)oProfiles["profiles"]).Cast<Dictionary<string, object>>().Select(p => (string)p["name"]).OrderBy(s => s);
            Assert.Equal(PrilaNiaFixture.Column("SELECT PROFILE_CODE FROM UM_PROFILES ORDER BY PROFILE_CODE"), lstProfiles);
        }

        [Fact]
        public void RequestWithoutSessionIsRefused()
        {
            var oEx = Assert.Throws<WebException>(() => m_oSrv.Post("Rights/profilelist", null, false));
            Assert.Equal(HttpStatusCode.Forbidden, ((HttpWebResponse)oEx.Response).StatusCode);
            Assert.DoesNotContain("profiles", new StreamReader(oEx.Response.GetResponseStream()).ReadToEnd());
        }

        [Fact]
        public void LicenceIsRefusedAndNotStored()
        {
            // The licence engine refuses every key: nothing reaches UM_LICENCE.
            var oRep = m_oSrv.PostJson("Environment/licensecreate", new { product = "sxss", customer = "C", key = "K" });
            Assert.Equal(6, PrilaNiaFixture.Error(oRep));
            Assert.Empty(PrilaNiaFixture.Column("SELECT PRODUCT FROM UM_LICENCE WHERE PRODUCT = 'SXSS'"));
        }

        [Fact]
        public void TranscoCorrespondenceIsTranslatedBack()
        {
            string strTable = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.Equal(0, PrilaNiaFixture.Error(m_oSrv.PostJson("Transco/tablecreate", new { name = strTable, description = "test", input = 0, output = 0 })));
            Assert.Equal(0, PrilaNiaFixture.Error(m_oSrv.PostJson("Transco/correspondancecreate", new { tablename = strTable, input = "FR76", output = "France" })));

            var oRep = m_oSrv.PostJson("Transco/correspondancetranslate", new { tablename = strTable, invalue = "FR76" });
            Assert.Equal(0, PrilaNiaFixture.Error(oRep));
            Assert.Equal("France", oRep["outvalue"]);

            // The same input twice is refused, an unknown input is not translated, a deleted one no longer is.
            Assert.NotEqual(0, PrilaNiaFixture.Error(m_oSrv.PostJson("Transco/correspondancecreate", new { tablename = strTable, input = "FR76", output = "Other" })));
            Assert.NotEqual(0, PrilaNiaFixture.Error(m_oSrv.PostJson("Transco/correspondancetranslate", new { tablename = strTable, invalue = "DE89" })));
            Assert.Equal(0, PrilaNiaFixture.Error(m_oSrv.PostJson("Transco/correspondancedelete", new { tablename = strTable, correspondanceslist = new[] { "FR76" } })));
            Assert.NotEqual(0, PrilaNiaFixture.Error(m_oSrv.PostJson("Transco/correspondancetranslate", new { tablename = strTable, invalue = "FR76" })));
            Assert.Equal(0, PrilaNiaFixture.Error(m_oSrv.PostJson("Transco/tabledelete", new { tableslist = new[] { strTable } })));
        }

        [Fact]
        public void XdloGroupCreatedIsFoundAgain()
        {
            string strGuid = (string)m_oSrv.PostJson("XDLO/xdlogetsession", null, "")["xdloguid"];
            string strToken = strGuid + ";" + Environment.UserName + ";" + Environment.MachineName + ";" + Environment.UserDomainName;
            var oGroups = m_oSrv.PostJson("XDLO/xdlogetdlgroups", new { xdloguid = strGuid, user = Environment.UserName }, strToken);
            Assert.Equal(0, PrilaNiaFixture.Error(oGroups));
            string strGroups = (string)oGroups["dlgroupsguid"];
            string strName = "G" + Guid.NewGuid().ToString("N").Substring(0, 8);

            var oAdded = m_oSrv.PostJson("XDLO/dlgroupsaddnew", new { dlgroupsguid = strGroups, name = strName }, strToken);
            Assert.Equal(0, PrilaNiaFixture.Error(oAdded));
            var oFound = m_oSrv.PostJson("XDLO/dlgroupsfind", new { dlgroupsguid = strGroups, name = strName }, strToken);
            Assert.Equal(0, PrilaNiaFixture.Error(oFound));
            var oName = m_oSrv.PostJson("XDLO/dlgroupgetname", new { dlgroupsguid = strGroups, dlgroupguid = oFound["dlgroupguid"] }, strToken);
            Assert.Equal(strName, oName["name"]);
        }
    }
}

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
        // The data links of the run: a fresh store (workgroup WKGRP, link CS), not the machine's.
        private readonly string m_strStore = Path.Combine(Path.GetTempPath(), "prilania" + Guid.NewGuid().ToString("N") + ".xml");
        private readonly string m_strPreviousStore = Environment.GetEnvironmentVariable("XDLO_STORE");

        public PrilaNiaFixture()
        {
            Environment.SetEnvironmentVariable("XDLO_STORE", m_strStore);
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
            // Dates come as WCF writes them, \/Date(ms+hhmm)\/: the offset is dropped for this reader.
            string strJson = System.Text.RegularExpressions.Regex.Replace(Post(p_strRoute, p_oBody, p_strToken == null, p_strToken), @"(\\/Date\(-?\d+)[+-]\d{4}\)", "$1)");
            return new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(strJson);
        }

        public static int Error(Dictionary<string, object> p_oRep)
        {
            return (int)((Dictionary<string, object>)p_oRep["error"])["number"];
        }

        public static List<string> Column(string p_strSql, params object[] p_arrArgs)
        {
            return Column("Provider=SQLOLEDB;Data Source=127.0.0.1;Initial Catalog=backend;User ID=backend;Password=backend", p_strSql, p_arrArgs);
        }

        public static List<string> Column(string p_strConnection, string p_strSql, object[] p_arrArgs)
        {
            var lst = new List<string>();
            var oConnection = new ADODB.Connection();
            oConnection.Open(p_strConnection, "", "", -1);
            var oCommand = new ADODB.Command { ActiveConnection = oConnection, CommandText = p_strSql };
            object oAffected;
            var oRs = oCommand.Execute(out oAffected, p_arrArgs.Length == 0 ? Type.Missing : p_arrArgs, -1);
            for (; oRs != null && oRs.State != 0 && !oRs.EOF; oRs.MoveNext())
                lst.Add(Convert.ToString(oRs.Fields[0].Value));
            oConnection.Close();
            return lst;
        }

        public void Dispose()
        {
            foreach (var oHost in m_lstHosts)
                oHost.Close();
            Environment.SetEnvironmentVariable("XDLO_STORE", m_strPreviousStore);
            File.Delete(m_strStore);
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
            var oRep = m_oSrv.PostJson("Environment/licensecreate", new { product = "sxss", customer = "C", key = "0123456789-ABCDEFGHIJ-0123456789-ABCDE" });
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

        private static string NewCode(string p_strPrefix)
        {
            return p_strPrefix + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
        }

        [Fact]
        public void SiteAndUserAreCreatedAndUpdatedThroughRights()
        {
            string strSite = NewCode("S"), strUser = NewCode("U");
            Assert.Equal(0, PrilaNiaFixture.Error(m_oSrv.PostJson("Rights/createsite", new { code = strSite, desc = "Test site", type = "0", users = new[] { new { name = "ADMIN" } } })));
            var oSites = m_oSrv.PostJson("Rights/sitelist", null);
            Assert.Contains(strSite, ((System.Collections.ArrayList)oSites["sites"]).Cast<Dictionary<string, object>>().Select(o => (string)o["name"]));
            Assert.Equal(new[] { "ADMIN" }, PrilaNiaFixture.Column("SELECT USER_CODE FROM UM_USER_SITES WHERE SITE_CODE = ?", strSite));

            Assert.Equal(0, PrilaNiaFixture.Error(m_oSrv.PostJson("Rights/usercreate", new { user_name = strUser, user_description = "Created", user_securitylevel = 0, user_lang = "09", user_email = "",
                user_authenticationtype = 0, user_validtilldate = "", user_isdefaultpassword = false, user_password = "Secret12", user_twofactorauthlevel = "0", user_sites = new[] { new { name = strSite } } })));
            Assert.Equal(new[] { "ADMIN", strUser }, PrilaNiaFixture.Column("SELECT USER_CODE FROM UM_USER_SITES WHERE SITE_CODE = ? ORDER BY USER_CODE", strSite));

            // The update writes the new values and drops the site the request no longer names.
            Assert.Equal(0, PrilaNiaFixture.Error(m_oSrv.PostJson("Rights/userupdate", new { user_name = strUser, user_description = "Updated", user_securitylevel = 10, user_issecurityleveldefined = true,
                user_lang = "0C", user_islanguagedefined = true, user_password = "", user_sites = new object[0] })));
            Assert.Equal(new[] { "Updated|0C" }, PrilaNiaFixture.Column("SELECT CONCAT(DESCRIPTION, '|', LANG) FROM UM_USERS WHERE USER_CODE = ?", strUser));
            Assert.Equal(new[] { "ADMIN" }, PrilaNiaFixture.Column("SELECT USER_CODE FROM UM_USER_SITES WHERE SITE_CODE = ?", strSite));

            Assert.Equal(0, PrilaNiaFixture.Error(m_oSrv.PostJson("Rights/userdelete", new { userslist = new[] { strUser } })));
            Assert.Contains(strSite, AdminSites());
            Assert.Equal(0, PrilaNiaFixture.Error(m_oSrv.PostJson("Rights/deletesite", new { siteslist = new[] { strSite } })));
            Assert.Empty(PrilaNiaFixture.Column("SELECT SITE_CODE FROM UM_SITES WHERE SITE_CODE = ?", strSite));
            // The user list (kept while the data version stays) no longer gives the deleted site.
            Assert.DoesNotContain(strSite, AdminSites());
        }

        private IEnumerable<string> AdminSites()
        {
            var oUsers = m_oSrv.PostJson("Rights/userlist", new { bGetProfileList = false, bGetSiteList = false });
            var oAdmin = ((System.Collections.ArrayList)oUsers["users"]).Cast<Dictionary<string, object>>().Single(u => (string)u["name"] == "ADMIN");
            return ((System.Collections.ArrayList)oAdmin["sites"]).Cast<Dictionary<string, object>>().Select(o => (string)o["name"]);
        }

        private static object PasswordPolicy(int p_iMinLength, int p_iLockoutCount, int p_iLockoutType, int p_iLockoutPeriod)
        {
            return new { bTrustedConnection = -1, iAccountsMinDigitsInPassword = -1, iAccountsMinCapLettersInPassword = -1, iAccountsMinPasswordLength = p_iMinLength,
                iAccountsCheckPasswordsHistoryLength = -1, bAccountsCheckPasswordsDifferFromUserName = -1, iAccountsDefaultPasswordValidityPeriodType = -1,
                iAccountsDefaultPasswordValidityPeriodCount = -1, iAccountsPasswordValidityPeriodType = -1, iAccountsPasswordValidityPeriodCount = -1,
                iAccountsLockoutAfterAttemtsCount = p_iLockoutCount, iAccountsLockoutPeriodType = p_iLockoutType, iAccountsLockoutPeriodCount = p_iLockoutPeriod };
        }

        [Fact]
        public void PasswordPolicyIsStoredReadBackAndApplied()
        {
            var oBefore = (Dictionary<string, object>)m_oSrv.PostJson("Rights/paramsinfos", null)["pwd"];
            try
            {
                Assert.Equal(0, PrilaNiaFixture.Error(m_oSrv.PostJson("Rights/paramsupdatepassword", PasswordPolicy(10, 3, 5, 90))));
                var oInfos = m_oSrv.PostJson("Rights/paramsinfos", null);
                Assert.Equal(0, PrilaNiaFixture.Error(oInfos));
                var oPwd = (Dictionary<string, object>)oInfos["pwd"];
                Assert.Equal(new object[] { 10, 3, 5, 90 }, new[] { oPwd["iAccountsMinPasswordLength"], oPwd["iAccountsLockoutAfterAttemtsCount"], oPwd["iAccountsLockoutPeriodType"], oPwd["iAccountsLockoutPeriodCount"] });
                Assert.Equal("ADMIN", oInfos["lastactionuser_pwd"]);

                // Applied: a password shorter than asked is refused (2); one wrong password locks for good (type 1000).
                Assert.Equal(0, PrilaNiaFixture.Error(m_oSrv.PostJson("Rights/paramsupdatepassword", PasswordPolicy(10, 1, 1000, 0))));
                Assert.Equal(1000, ((Dictionary<string, object>)m_oSrv.PostJson("Rights/paramsinfos", null)["pwd"])["iAccountsLockoutPeriodType"]);
                string strUser = NewCode("U");
                Func<string, object> fUser = p => new { user_name = strUser, user_securitylevel = 0, user_lang = "09", user_authenticationtype = 0, user_isdefaultpassword = false, user_password = p, user_twofactorauthlevel = "0" };
                Assert.Equal(2, PrilaNiaFixture.Error(m_oSrv.PostJson("Rights/usercreate", fUser("Short1"))));
                Assert.Empty(PrilaNiaFixture.Column("SELECT USER_CODE FROM UM_USERS WHERE USER_CODE = ?", strUser));
                Assert.Equal(0, PrilaNiaFixture.Error(m_oSrv.PostJson("Rights/usercreate", fUser("LongEnough1"))));
                Assert.Throws<UMAPILib.UMAPIException>(() => new UMAPILib.UMAPIUser { Workgroup = m_oSrv.Workgroup }.LoginWeb(strUser, "Wrong", true, "CS", "FCS Web"));
                Assert.Equal(new[] { "9999" }, PrilaNiaFixture.Column("SELECT YEAR(LOCKED_TILL_DATE) FROM UM_USERS WHERE USER_CODE = ?", strUser));
                Assert.Equal(0, PrilaNiaFixture.Error(m_oSrv.PostJson("Rights/userdelete", new { userslist = new[] { strUser } })));
            }
            finally
            {
                m_oSrv.PostJson("Rights/paramsupdatepassword", PasswordPolicy((int)oBefore["iAccountsMinPasswordLength"], (int)oBefore["iAccountsLockoutAfterAttemtsCount"], -1, -1));
            }
        }

        // Settings: the audit language is kept on the user, and with the sign-in library's log on, a login's
        // events are listed by loglist.
        [Fact]
        public void AuditLanguageIsKeptAndTheLoginLogIsListed()
        {
            string strLanguage = (string)((Dictionary<string, object>)m_oSrv.PostJson("Traces/paramsinfos", new { audittype = "ALL" })["audits"])["sLang"];
            Func<string, int, object> fParams = (l, b) => new { audits = new { iDefaultType = -1, sLang = l },
                logs = new { bUMAPI = b, bXRTLib = -1, bXDLO = -1, bXDLORC = -1, bXRTProt = -1, bApifmt = -1, iDefaultType = -1 } };
            try
            {
                Assert.Equal(0, PrilaNiaFixture.Error(m_oSrv.PostJson("Traces/paramsupdate", fParams("0C", 1))));
                var oInfos = m_oSrv.PostJson("Traces/paramsinfos", new { audittype = "ALL" });
                Assert.Equal("0C", ((Dictionary<string, object>)oInfos["audits"])["sLang"]);
                Assert.Equal(1, ((Dictionary<string, object>)oInfos["logs"])["bUMAPI"]);

                string strUser = NewCode("U");
                Assert.Throws<UMAPILib.UMAPIException>(() => new UMAPILib.UMAPIUser { Workgroup = m_oSrv.Workgroup }.LoginWeb(strUser, "x", true, "CS", "FCS Web"));
                var oLog = System.Xml.Linq.XDocument.Parse(m_oSrv.Post("Traces/loglist", new { iLogType = 1 }));
                Assert.Equal("events", oLog.Root.Name.LocalName);
                Assert.Contains(oLog.Root.Elements("event"), e => e.Element("message").Value == "Login of [" + strUser + "] in [" + m_oSrv.Workgroup + "] refused: unknown user");
            }
            finally
            {
                m_oSrv.PostJson("Traces/paramsupdate", fParams("", 0));
                PrilaNiaFixture.Column("UPDATE UM_USERS SET AUDIT_LANGUAGE = ? WHERE USER_CODE = ?", strLanguage ?? "", m_oSrv.User);
            }
        }

        [Fact]
        public void DataVersionAndCryptKeyAreTheWorkgroupOnes()
        {
            var oVersion = m_oSrv.PostJson("Environment/umdataversion", null);
            Assert.Equal(0, PrilaNiaFixture.Error(oVersion));
            Assert.Equal(PrilaNiaFixture.Column("SELECT PARAM_VALUE FROM UM_PARAMS WHERE PARAM_NAME = 'DATAVERSION'").Single(), oVersion["dataversion"].ToString());

            List<string> lstBefore = PrilaNiaFixture.Column("SELECT PARAM_VALUE FROM UM_PARAMS WHERE PARAM_NAME = 'DATACRYPTKEY'");
            string strKey = "K" + Guid.NewGuid().ToString("N");
            try
            {
                Assert.Equal(0, PrilaNiaFixture.Error(m_oSrv.PostJson("Environment/umdatacryptkeyset", new { cryptkey = strKey })));
                var oKey = m_oSrv.PostJson("Environment/umdatacryptkeyget", null);
                Assert.Equal(0, PrilaNiaFixture.Error(oKey));
                Assert.Equal(strKey, oKey["cryptkey"]);
            }
            finally
            {
                PrilaNiaFixture.Column("DELETE FROM UM_PARAMS WHERE PARAM_NAME = 'DATACRYPTKEY'");
                foreach (string strValue in lstBefore)
                    PrilaNiaFixture.Column("INSERT INTO UM_PARAMS (PARAM_NAME, PARAM_VALUE) VALUES ('DATACRYPTKEY', ?)", strValue);
            }
        }

        [Fact]
        public void AuditWrittenIsListedDetailedExportedAndPurged()
        {
            string strMessage = NewCode("Audit ");
            m_oSrv.Post("Traces/auditwrite", new { product = "XBE", component = "Tests", message = strMessage });
            var lstFilter = new[] { new { name = "DESCRIPTION", value = strMessage } };

            var oList = m_oSrv.PostJson("Traces/auditlist", new { iAuditType = 5, sSortedColumn = "DATETIME", sSortOrder = "DESC", iCurrentPage = 1, iPageSize = 10, filters = lstFilter });
            Assert.Equal(0, PrilaNiaFixture.Error(oList));
            Assert.Equal(1, oList["iCount"]);
            var lstColumns = ((System.Collections.ArrayList)oList["columns"]).Cast<string>().ToList();
            var oRow = (System.Collections.ArrayList)((System.Collections.ArrayList)oList["audits"])[0];
            Assert.Equal(new object[] { "XBE", "Tests", "ADMIN" }, new[] { oRow[lstColumns.IndexOf("SOURCE")], oRow[lstColumns.IndexOf("COMPONENT")], oRow[lstColumns.IndexOf("UMAPI_USER")] });
            Assert.Equal(0, PrilaNiaFixture.Error(m_oSrv.PostJson("Traces/auditdetails", new { iAuditId = Convert.ToInt64(oRow[lstColumns.IndexOf("ID")]) })));

            // Export and purge take the date as their first filter.
            var lstDated = new[] { new { name = "DATETO", value = DateTime.Now.ToString("yyyy-MM-dd") }, lstFilter[0] };
            string strCsv = m_oSrv.Post("Traces/auditexport", new { iAuditType = 5, filters = lstDated });
            Assert.Contains("\"" + strMessage + "\"", strCsv);
            Assert.Equal(0, PrilaNiaFixture.Error(m_oSrv.PostJson("Traces/auditdelete", new { iAuditType = 5, filters = lstDated })));
            Assert.Equal(0, m_oSrv.PostJson("Traces/auditcount", new { iAuditType = 5, filters = lstFilter })["iCount"]);
        }

        // A purge without its date filter answers an error.
        [Fact]
        public void AuditPurgeWithoutFiltersAnswersAnError()
        {
            Assert.NotEqual(0, PrilaNiaFixture.Error(m_oSrv.PostJson("Traces/auditdelete", new { iAuditType = 5 })));
        }

        [Fact]
        public void ConnectionStringComesEncryptedWithTheCallersKey()
        {
            using (var oRsa = new System.Security.Cryptography.RSACryptoServiceProvider(2048))
            {
                var oRep = m_oSrv.PostJson("Security/getconnectionstring", new { product = "CS", type = "DBO", pubkey = oRsa.ToXmlString(false) });
                Assert.Equal(0, PrilaNiaFixture.Error(oRep));
                string strConnection = Encoding.UTF8.GetString(oRsa.Decrypt(Convert.FromBase64String((string)oRep["sConnectionString"]), false));
                // The string handed out opens the workgroup's database.
                Assert.Contains("ADMIN", PrilaNiaFixture.Column(strConnection, "SELECT USER_CODE FROM UM_USERS", new object[0]));

                // A product the workgroup has no data link for gives an error, no string.
                var oNone = m_oSrv.PostJson("Security/getconnectionstring", new { product = "P5", type = "DBO", pubkey = oRsa.ToXmlString(false) });
                Assert.NotEqual(0, PrilaNiaFixture.Error(oNone));
                Assert.Null(oNone["sConnectionString"]);
            }
        }

        [Fact]
        public void WorkersSyncSitesAndProfilesPurgeAuditsAndExpireXdloSessions()
        {
            // Profile/site sync: an NT group site follows its group's members; an NT profile whose group is empty goes.
            string strGroup = NewCode("G"), strProfile = NewCode("P"), strOld = NewCode("DOM\\O"), strNew = NewCode("DOM\\N");
            PrilaNiaFixture.Column("INSERT INTO UM_DIRECTORY (DIRECTORY, OBJECT_NAME, OBJECT_CLASS, GROUP_NAME) VALUES ('NT', ?, 'user', ?)", strOld, strGroup);
            Assert.Equal(0, PrilaNiaFixture.Error(m_oSrv.PostJson("Rights/createsite", new { code = strGroup, desc = "NT site", type = "1" })));
            Assert.Equal(new[] { strOld }, PrilaNiaFixture.Column("SELECT USER_CODE FROM UM_USER_SITES WHERE SITE_CODE = ?", strGroup));
            PrilaNiaFixture.Column("UPDATE UM_DIRECTORY SET OBJECT_NAME = ? WHERE GROUP_NAME = ?", strNew, strGroup);
            PrilaNiaFixture.Column("INSERT INTO UM_PROFILES (PROFILE_CODE, DESCRIPTION, PROFILE_TYPE, ACTIVE, DEFAULT_LANG, DEFAULT_SECURITY_LEVEL, LAST_ACTION_USER, GRANT_STATUS) VALUES (?, 'NT profile', 1, '1', '09', 1, 'ADMIN', 1)", strProfile);
            PrilaNia.Tasks.SyncProfileSiteUser = "ADMIN";
            new PrilaNia.Tasks().SyncProfileAndSite();
            Assert.Equal(new[] { strNew }, PrilaNiaFixture.Column("SELECT USER_CODE FROM UM_USER_SITES WHERE SITE_CODE = ?", strGroup));
            Assert.Empty(PrilaNiaFixture.Column("SELECT USER_CODE FROM UM_USERS WHERE USER_CODE = ?", strOld));
            Assert.Empty(PrilaNiaFixture.Column("SELECT PROFILE_CODE FROM UM_PROFILES WHERE PROFILE_CODE = ?", strProfile));
            Assert.Equal(0, PrilaNiaFixture.Error(m_oSrv.PostJson("Rights/deletesite", new { siteslist = new[] { strGroup } })));
            PrilaNiaFixture.Column("DELETE FROM UM_DIRECTORY WHERE GROUP_NAME = ?", strGroup);

            // Audit purge: rows older than the days kept go, the others stay.
            string strAudit = NewCode("Purge ");
            PrilaNiaFixture.Column("INSERT INTO UM_AUDIT (DATETIME, AUDIT_TYPE, DESCRIPTION) VALUES (?, 0, ?), (?, 0, ?)", DateTime.Now.AddDays(-40), strAudit + " old", DateTime.Now, strAudit + " new");
            new PrilaNia.Tasks().UmAuditDelete(30);
            Assert.Equal(new[] { strAudit + " new" }, PrilaNiaFixture.Column("SELECT DESCRIPTION FROM UM_AUDIT WHERE DESCRIPTION LIKE ?", strAudit + "%"));
            PrilaNiaFixture.Column("DELETE FROM UM_AUDIT WHERE DESCRIPTION LIKE ?", strAudit + "%");

            // XDLO session expiry: a session idle longer than the timeout is refused afterwards.
            string strGuid = (string)m_oSrv.PostJson("XDLO/xdlogetsession", null, "")["xdloguid"];
            string strToken = strGuid + ";" + Environment.UserName + ";" + Environment.MachineName + ";" + Environment.UserDomainName;
            Assert.Equal(0, PrilaNiaFixture.Error(m_oSrv.PostJson("XDLO/xdlogetdlgroups", new { xdloguid = strGuid, user = Environment.UserName }, strToken)));
            int iTimeout = PrilaNia.XDLO.ClientSessionTimeout;
            try
            {
                PrilaNia.XDLO.ClientSessionTimeout = 1;
                System.Threading.Thread.Sleep(1500);
                PrilaNia.XDLO.RemoveClientSession();
            }
            finally
            {
                PrilaNia.XDLO.ClientSessionTimeout = iTimeout;
            }
            var oEx = Assert.Throws<WebException>(() => m_oSrv.PostJson("XDLO/xdlogetdlgroups", new { xdloguid = strGuid, user = Environment.UserName }, strToken));
            Assert.Equal(HttpStatusCode.Forbidden, ((HttpWebResponse)oEx.Response).StatusCode);
        }

        // A new user of the given level (0 user, 2 administrator) with no profile, so no right, logged in:
        // its requests answer as the JSON reader reads them. The user goes at the end.
        private void AsNewUser(int p_iLevel, Action<Func<string, object, Dictionary<string, object>>> p_fRun)
        {
            string strUser = NewCode("U");
            Assert.Equal(0, PrilaNiaFixture.Error(m_oSrv.PostJson("Rights/usercreate", new { user_name = strUser, user_securitylevel = p_iLevel, user_lang = "09",
                user_authenticationtype = 0, user_isdefaultpassword = false, user_password = "LongEnough1", user_twofactorauthlevel = "0" })));
            try
            {
                var oUser = new UMAPILib.UMAPIUser { Workgroup = m_oSrv.Workgroup };
                oUser.LoginWeb(strUser, "LongEnough1", true, "CS", "FCS Web");
                p_fRun((r, b) =>
                {
                    using (var oClient = new WebClient())
                    {
                        oClient.Headers[HttpRequestHeader.ContentType] = "application/json";
                        oClient.Headers["SageUser"] = strUser;
                        oClient.Headers["SageWkGrp"] = m_oSrv.Workgroup;
                        oClient.Headers["SageAuth"] = oUser.m_WebSession;
                        return new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(oClient.UploadString(m_oSrv.Url + "/" + r, b == null ? "" : new JavaScriptSerializer().Serialize(b)));
                    }
                });
            }
            finally
            {
                m_oSrv.PostJson("Rights/userdelete", new { userslist = new[] { strUser } });
            }
        }

        // The security settings (directory passwords, client secrets, keys) go only to an administrator
        // who holds a settings right.
        [Fact]
        public void SettingsNeedASettingsRight()
        {
            AsNewUser(2, fPost =>
            {
                var oRep = fPost("Rights/paramsinfos", null);
                Assert.NotEqual(0, PrilaNiaFixture.Error(oRep));
                Assert.Null(oRep["ldap"]);
                Assert.Null(oRep["pwd"]);
            });
        }

        // Four eyes: a directory settings change refused for a missing value does not make its sender
        // the last one who changed them, so the same administrator may send it again.
        [Fact]
        public void RefusedSettingsChangeDoesNotCountAsTheLastOneUnderFourEyes()
        {
            var oPolicy = new UMAPILib.PasswordPolicyWeb(new UMAPILib.UMAPIUser { Workgroup = m_oSrv.Workgroup });
            string strLast = oPolicy.FourEyesGetLastUser("LDAP");
            bool bFourEyes = oPolicy.FourEyesParams;
            oPolicy.FourEyesInsertLastUser("LDAP", "");
            oPolicy.FourEyesParams = true;
            try
            {
                var oRequest = new { bUseCustomLDAPServer = 1, sCustomLDAPServerHost = "" };
                Assert.Equal(5, PrilaNiaFixture.Error(m_oSrv.PostJson("Rights/paramsupdateldap", oRequest)));
                Assert.Equal(5, PrilaNiaFixture.Error(m_oSrv.PostJson("Rights/paramsupdateldap", oRequest)));
            }
            finally
            {
                oPolicy.FourEyesParams = bFourEyes;
                oPolicy.FourEyesInsertLastUser("LDAP", strLast);
            }
        }

        // An ordinary user gets no administrator or owner connection string.
        [Fact]
        public void OwnerConnectionStringIsRefusedToAnOrdinaryUser()
        {
            using (var oRsa = new System.Security.Cryptography.RSACryptoServiceProvider(2048))
            {
                AsNewUser(0, fPost =>
                {
                    foreach (string strType in new[] { "DBA", "DBO" })
                    {
                        var oRep = fPost("Security/getconnectionstring", new { product = "CS", type = strType, pubkey = oRsa.ToXmlString(false) });
                        Assert.NotEqual(0, PrilaNiaFixture.Error(oRep));
                        Assert.Null(oRep["sConnectionString"]);
                    }
                });
            }
        }

        // The details of an audit event go only to an administrator who may read the database audits.
        [Fact]
        public void AuditDetailsNeedTheDatabaseAuditRight()
        {
            string strMessage = NewCode("Audit ");
            m_oSrv.Post("Traces/auditwrite", new { product = "XBE", component = "Tests", message = strMessage });
            string strId = PrilaNiaFixture.Column("SELECT ID FROM UM_AUDIT WHERE DESCRIPTION = ?", strMessage).Single();
            try
            {
                AsNewUser(2, fPost => Assert.NotEqual(0, PrilaNiaFixture.Error(fPost("Traces/auditdetails", new { iAuditId = long.Parse(strId) }))));
            }
            finally
            {
                PrilaNiaFixture.Column("DELETE FROM UM_AUDIT WHERE ID = ?", long.Parse(strId));
            }
        }

        // With a '*' in websitehost (the tests' config: http://localhost:*), the home page sends the
        // browser back to the site it came from only when that site matches websitehost; any other goes
        // to websitehostdefault.
        [Fact]
        public void HomePageGoesBackOnlyToASiteThatWebsitehostNames()
        {
            Func<string, string> fLocation = r =>
            {
                var oReq = (HttpWebRequest)WebRequest.Create(m_oSrv.Url + "/SCPSHome/homepage");
                oReq.Method = "POST";
                oReq.ContentType = "application/x-www-form-urlencoded";
                oReq.AllowAutoRedirect = false;
                oReq.Referer = r;
                byte[] arrBody = Encoding.UTF8.GetBytes("redirectusr=ADMIN&redirectwkgrp=WKGRP&redirectauth=T");
                using (Stream oStream = oReq.GetRequestStream())
                    oStream.Write(arrBody, 0, arrBody.Length);
                using (var oRep = (HttpWebResponse)oReq.GetResponse())
                    return oRep.Headers["Location"];
            };
            Assert.Equal("http://localhost:9000/SCPS/index.html", fLocation("http://localhost:9000/SCPS/login.html"));
            Assert.Equal("http://localhost:8070/SCPS/index.html", fLocation("http://www.example.org/links.html"));
        }
    }

    // The service program (023) started as README says (023_PrilaNiaService/start.sh) from a copy of
    // its output whose settings name a free port: its product versions are those of its folder.
    public class PrilaNiaServiceTests
    {
        [Fact]
        public void StartedFromItsScriptItAnswersTheVersionsOfItsFolder()
        {
            string strRoot = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(strRoot, "023_PrilaNiaService")))
                strRoot = Path.GetDirectoryName(strRoot.TrimEnd(Path.DirectorySeparatorChar));
            string strDir = Path.Combine(Path.GetTempPath(), "prilaniasvc-" + Guid.NewGuid().ToString("N"));
            string strBin = Path.Combine(strDir, "023_PrilaNiaService", "bin", "Debug");
            Directory.CreateDirectory(strBin);
            foreach (string strFile in Directory.GetFiles(Path.Combine(strRoot, "023_PrilaNiaService", "bin", "Debug")))
                File.Copy(strFile, Path.Combine(strBin, Path.GetFileName(strFile)));
            File.Copy(Path.Combine(strRoot, "023_PrilaNiaService", "start.sh"), Path.Combine(strDir, "023_PrilaNiaService", "start.sh"));
            string strBase = "http://localhost:" + TestHost.FreePort();
            File.WriteAllText(Path.Combine(strBin, "PrilaNiaService.exe.config"), File.ReadAllText(Path.Combine(strRoot, "023_PrilaNiaService", "App.config")).Replace("http://localhost:8060", strBase));

            var oStart = new System.Diagnostics.ProcessStartInfo("bash", "023_PrilaNiaService/start.sh") { WorkingDirectory = strDir, UseShellExecute = false, RedirectStandardInput = true };
            oStart.EnvironmentVariables["XDLO_STORE"] = Path.Combine(strDir, "xdlo.xml");
            oStart.EnvironmentVariables.Remove("MONO_REGISTRY_PATH");
            var oService = System.Diagnostics.Process.Start(oStart);
            oService.StandardInput.Close();
            try
            {
                string strRep = null;
                for (int i = 0; i < 120 && strRep == null; i++)
                {
                    try { using (var oClient = new WebClient()) strRep = oClient.UploadString(strBase + "/SCPSHome/productversions", ""); }
                    catch (WebException) { System.Threading.Thread.Sleep(500); }
                }
                var oVersions = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(strRep);
                Assert.Equal(System.Diagnostics.FileVersionInfo.GetVersionInfo(Path.Combine(strBin, "PrilaNia.dll")).FileVersion, oVersions["xcs"]);
            }
            finally
            {
                string strLock = Path.Combine(strDir, "prilania.lock");
                if (File.Exists(strLock))
                    System.Diagnostics.Process.Start("kill", File.ReadAllText(strLock).Trim()).WaitForExit();
                if (!oService.WaitForExit(20000))
                    oService.Kill();
                try { Directory.Delete(strDir, true); } catch (IOException) { }
            }
        }
    }
}

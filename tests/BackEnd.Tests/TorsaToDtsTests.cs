using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using Xunit;

namespace BackEnd.Tests
{
    // DTS-common services of the main service program (DTS, Home, GED, REF, APIBANK), each hosted
    // in-process as the service program hosts it, called with a session of a user of their own.
    public class TorsaToDtsFixture : TorsaToFixture
    {
        public TorsaToDtsFixture() : base("DTSTEST")
        {
            Host(typeof(TorsaTo.DTS), "DTS");
            Host(typeof(TorsaTo.Home), "DTSHome");
            Host(typeof(TorsaTo.GED), "DTSGED");
            Host(typeof(TorsaTo.REF), "DTSREF");
            Host(typeof(TorsaTo.APIBANK), "CYVOVO");
            m_oGetHost = new CorsEnabledService.CorsEnabledServiceHost(typeof(TorsaTo.DTS), new Uri(GetBase + "DTS"));
            m_oGetHost.Open();
        }

        // DTS hosted once more at a base of this fixture, for the GET operations.
        public readonly string GetBase = "http://localhost:" + TestHost.FreePort() + "/";
        private readonly System.ServiceModel.ServiceHost m_oGetHost;

        public override void Dispose()
        {
            m_oGetHost.Close();
            base.Dispose();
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
            Assert.Equal(6103, TorsaToFixture.Error(m_oSrv.Post("DTS/apifmtproductlist")));

            m_oSrv.Grant(6103, true);
            var oRep = m_oSrv.Post("DTS/apifmtproductlist");
            Assert.Equal(0, TorsaToFixture.Error(oRep));
            Assert.IsType<ArrayList>(oRep["products"]);
        }

        [Fact]
        public void GedYoudocConfigIsStoredAndReadBack()
        {
            m_oSrv.Grant(6981, true);
            var oSet = m_oSrv.Post("DTSGED/youdoc/setconfig", new { user = "u1", pwd = "MTIzNDU2Nzg=", baseurl = "https://youdoc.example", servicecontext = "eyJ9", tenantid = "01", departmentid = "02", pacid = "PAC", origin = "SXA" });
            Assert.Equal(0, TorsaToFixture.Error(oSet));

            var oGet = m_oSrv.Post("DTSGED/youdoc/getconfig");
            Assert.Equal(0, TorsaToFixture.Error(oGet));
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
            Assert.Equal("Invalid url.", TorsaToFixture.Description(oSet));
        }

        [Fact]
        public void RefCompanyListReadsTheCompanies()
        {
            m_oSrv.Grant(6722, true);
            var oRep = m_oSrv.Post("DTSREF/refcompanylist");
            Assert.Equal(0, TorsaToFixture.Error(oRep));
            Assert.IsType<ArrayList>(oRep["companies"]);
        }

        [Fact]
        public void ApiBankAfterBankConfigNeedsItsRight()
        {
            m_oSrv.Grant(6701, false);
            Assert.Equal(6701, TorsaToFixture.Error(m_oSrv.Post("CYVOVO/afterbank/getconfig")));
            m_oSrv.Grant(6701, true);
            Assert.Equal(0, TorsaToFixture.Error(m_oSrv.Post("CYVOVO/afterbank/getconfig")));
        }

        // GET of a DTS route with the session headers (the bank statement / general ledger lists
        // are GET operations): the reply as JSON.
        private Dictionary<string, object> Get(string p_strRoute)
        {
            using (var oClient = new WebClient())
            {
                oClient.Encoding = Encoding.UTF8;
                oClient.Headers["SageUser"] = m_oSrv.User;
                oClient.Headers["SageWkGrp"] = m_oSrv.Workgroup;
                oClient.Headers["SageAuth"] = m_oSrv.Token;
                return new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(oClient.DownloadString(m_oSrv.GetBase + p_strRoute));
            }
        }

        private static string Gzip64(string p_strText)
        {
            using (var oOut = new MemoryStream())
            {
                using (var oZip = new GZipStream(oOut, CompressionMode.Compress))
                {
                    byte[] aText = Encoding.UTF8.GetBytes(p_strText);
                    oZip.Write(aText, 0, aText.Length);
                }
                return Convert.ToBase64String(oOut.ToArray());
            }
        }

        private static string Gunzip64(string p_strBase64)
        {
            using (var oZip = new GZipStream(new MemoryStream(Convert.FromBase64String(p_strBase64)), CompressionMode.Decompress))
            using (var oReader = new StreamReader(oZip, Encoding.UTF8))
                return oReader.ReadToEnd();
        }

        // A product, project and work of the format engine's catalogue, made through the
        // administration operations.
        private void Catalogue(string p_strProduct, string p_strProject, string p_strWork)
        {
            foreach (int iRight in new[] { 6104, 6109, 6114, 6115 })
                m_oSrv.Grant(iRight, true);
            Assert.Equal(0, TorsaToFixture.Error(m_oSrv.Post("DTS/apifmtproductadd", new { code = p_strProduct, name = "Product" })));
            Assert.Equal(0, TorsaToFixture.Error(m_oSrv.Post("DTS/apifmtprojectadd", new { product = p_strProduct, project = new { code = p_strProject, name = "Project", type = 1, familyid = 0, formatid = 0 } })));
            Assert.Equal(0, TorsaToFixture.Error(m_oSrv.Post("DTS/apifmtworkadd", new { product = p_strProduct, project = p_strProject, work = new { code = p_strWork, name = "Work", version = "1.0.0", worktype = 0, tasks = new[] { new { param = "convert.cli" } } } })));
        }

        // One round of the service program's API format workers for the workgroup (the fill
        // worker queues the waiting jobs, the execute worker runs them), then the job followed
        // until it has ended.
        private Dictionary<string, object> WorkerRound(string p_strIdReq)
        {
            string strPrevious = TorsaTo.ApiFmtTasks.ApifmtAsyncUser;
            TorsaTo.ApiFmtTasks.ApifmtAsyncUser = m_oSrv.User;
            try
            {
                var oTasks = new TorsaTo.ApiFmtTasks();
                bool bWaiting = false;
                oTasks.FillWorkAsync(m_oSrv.Workgroup, ref bWaiting);
                Assert.True(bWaiting);
                oTasks.ExecuteWorkAsync(m_oSrv.Workgroup);
                Dictionary<string, object> oRep = null;
                for (int i = 0; i < 150; i++)
                {
                    oRep = m_oSrv.Post("DTS/apifmtfollowwork", new { idreq = p_strIdReq });
                    if (Convert.ToInt32(oRep["status"]) != 0)
                        break;
                    Thread.Sleep(200);
                }
                return oRep;
            }
            finally
            {
                TorsaTo.ApiFmtTasks.ApifmtAsyncUser = strPrevious;
            }
        }

        // The zipped result the format operations hand back: the text of its one entry.
        private static string Unzip64(string p_strBase64)
        {
            using (var oZip = new ZipArchive(new MemoryStream(Convert.FromBase64String(p_strBase64))))
            using (var oReader = new StreamReader(oZip.Entries[0].Open()))
                return oReader.ReadToEnd();
        }

        [Fact]
        public void ApifmtPostedWorkIsRunByTheWorkersAndFollowReturnsItsResult()
        {
            Catalogue("J3PROD", "J3PROJ", "J3WORK");
            m_oSrv.Grant(6119, false);
            Assert.Equal(6119, TorsaToFixture.Error(m_oSrv.Post("DTS/apifmtpostwork", new { product = "J3PROD", project = "J3PROJ", work = "J3WORK" })));
            m_oSrv.Grant(6119, true);
            m_oSrv.Grant(6120, true);
            var oPost = m_oSrv.Post("DTS/apifmtpostwork", new { product = "J3PROD", project = "J3PROJ", work = "J3WORK", args = "$INPUTFILE$ $OUTPUTFILE$", file = Gzip64("line 1") });
            Assert.Equal(0, TorsaToFixture.Error(oPost));
            string strIdReq = (string)oPost["idreq"];
            Assert.Equal("In progress", m_oSrv.Post("DTS/apifmtfollowwork", new { idreq = strIdReq })["message"]);

            // The workers run the work (WKSTATUS 2) and the follow hands back the zipped output.
            var oEnded = WorkerRound(strIdReq);
            Assert.Equal(2, Convert.ToInt32(oEnded["status"]));
            Assert.Equal("Terminated with success", oEnded["message"]);
            Assert.Equal("line 1", Unzip64((string)oEnded["file"]));
            Assert.Contains("J3WORK", (string)oEnded["trace"]);
        }

        [Fact]
        public void ApifmtPostWorkSyncOfAWorkWithoutInputAnswersTheEngineError()
        {
            Catalogue("J3SYNC", "J3PROJ", "J3WORK");
            m_oSrv.Grant(6118, true);
            var oRep = m_oSrv.Post("DTS/apifmtpostworksync", new { product = "J3SYNC", project = "J3PROJ", work = "J3WORK", args = "$OUTPUTFILE$" });
            Assert.Contains("name no existing input file", TorsaToFixture.Description(oRep));
            Assert.Null(oRep["file"]);
        }

        [Fact]
        public void ApifmtWorkUpdateKeepsItsNewTasksAndAnImportedCatalogueIsListed()
        {
            Catalogue("J2PROD", "J2PROJ", "J2WORK");
            m_oSrv.Grant(6116, true);
            Assert.Equal(0, TorsaToFixture.Error(m_oSrv.Post("DTS/apifmtworkupdate", new { product = "J2PROD", project = "J2PROJ", work = new { code = "J2WORK", worktype = -1, tasks = new[] { new { param = "a.cli" }, new { param = "b.cli" } } } })));
            var oTasks = (ArrayList)((Dictionary<string, object>)m_oSrv.Post("DTS/apifmtworkdata", new { product = "J2PROD", project = "J2PROJ", work = "J2WORK" })["work"])["tasks"];
            Assert.Equal(new[] { "a.cli", "b.cli" }, oTasks.Cast<Dictionary<string, object>>().Select(t => (string)t["param"]));

            // Two imports, the lists read in between: the second import's family and format are listed.
            m_oSrv.Grant(6103, true);
            m_oSrv.Grant(6130, true);
            foreach (string strName in new[] { "J2A", "J2B" })
            {
                string strXml = "<APIFMT><Families><Family><ID>1</ID><Name>" + strName + "FAM</Name></Family></Families>"
                    + "<Formats><FormatDescr><ID>2</ID><Name>" + strName + "FMT</Name></FormatDescr></Formats></APIFMT>";
                Assert.Equal(0, TorsaToFixture.Error(m_oSrv.Post("DTS/apifmtimport", new { file = Gzip64(strXml) })));
                Assert.Contains(strName + "FAM", ((ArrayList)m_oSrv.Post("DTS/apifmtfamilylist")["families"]).Cast<Dictionary<string, object>>().Select(f => (string)f["name"]));
                Assert.Contains(strName + "FMT", ((ArrayList)m_oSrv.Post("DTS/apifmtformatlist")["formats"]).Cast<Dictionary<string, object>>().Select(f => (string)f["name"]));
            }
        }

        [Fact]
        public void ApifmtWorkAddWithoutTasksAddsTheWork()
        {
            Catalogue("J4PROD", "J4PROJ", "J4WORK");
            string strWork = "J4" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            Assert.Equal(0, TorsaToFixture.Error(m_oSrv.Post("DTS/apifmtworkadd", new { product = "J4PROD", project = "J4PROJ", work = new { code = strWork, name = "Work", version = "1.0.0", worktype = 0 } })));
            var oWork = (Dictionary<string, object>)m_oSrv.Post("DTS/apifmtworkdata", new { product = "J4PROD", project = "J4PROJ", work = strWork })["work"];
            Assert.Equal(strWork, (string)oWork["code"]);
        }

        [Fact]
        public void ApifmtFollowWorkOfAnUnknownRequestAnswersError1()
        {
            m_oSrv.Grant(6120, true);
            var oRep = m_oSrv.Post("DTS/apifmtfollowwork", new { idreq = "UNKNOWN-REQUEST" });
            Assert.Equal(1, TorsaToFixture.Error(oRep));
            Assert.Equal("The id request [UNKNOWN-REQUEST] is unknown.", TorsaToFixture.Description(oRep));
        }

        [Fact]
        public void SourceFormatListsTheConversionsTheImportRuns()
        {
            var oRep = Get("DTS/sourceformat");
            Assert.Equal(0, TorsaToFixture.Error(oRep));
            var oList = new JavaScriptSerializer().Deserialize<Dictionary<string, List<Dictionary<string, string>>>>(Gunzip64((string)oRep["formats"]));
            Assert.Equal(new[] { "DTS_BS_CONVERT_AFB120", "DTS_BS_CONVERT_AEB43", "DTS_BS_CONVERT_MT940", "DTS_BS_CONVERT_CAMT053", "DTS_BS_CONVERT_XRTCERG", "DTS_GL_CONVERT" },
                oList["formatlist"].ConvertAll(f => f["Name"]));
        }

        [Fact]
        public void ImportRequestAcceptsEveryNameSourceFormatLists()
        {
            var oList = new JavaScriptSerializer().Deserialize<Dictionary<string, List<Dictionary<string, string>>>>(Gunzip64((string)Get("DTS/sourceformat")["formats"]));
            foreach (var oFormat in oList["formatlist"])
            {
                var oReq = new TorsaTo.DTS.DataImport { sageid = "", name = oFormat["Name"], file = Gzip64("x") };
                var lstResults = new List<ValidationResult>();
                Assert.True(Validator.TryValidateObject(oReq, new ValidationContext(oReq, null, null), lstResults, true), oFormat["Name"] + ": " + string.Join(" ", lstResults.ConvertAll(r => r.ErrorMessage)));
            }
        }

        [Fact]
        public void ImportRunsTheConverterAndEndsAtTheUseQuotaCheck()
        {
            // The converter the Clint settings key names: the stand-in built beside the solution.
            string strRoot = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(strRoot, "stubs", "Clint4")))
                strRoot = Path.GetDirectoryName(strRoot.TrimEnd(Path.DirectorySeparatorChar));
            using (var oKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\XRT\Clint\setting"))
                oKey.SetValue("CLINT4_PATH", Path.Combine(strRoot, "stubs", "Clint4", "bin", "Debug") + Path.DirectorySeparatorChar);
            try
            {
                string strMt940 = ":20:STMT1\r\n:25:FR7630004000031234567890143\r\n:60F:C240101EUR100,00\r\n:61:2401020102D12,34NTRFREF1\r\n:62F:C240102EUR87,66\r\n";
                var oRep = m_oSrv.Post("DTS/import", new { sageid = "", name = "DTS_BS_CONVERT_MT940", file = Gzip64(strMt940) });
                // The converted statement is read, then the use is charged through DTS_ACCESS over
                // System.Data.OleDb, which Mono does not implement: the quota check ends the import
                // (Errors.Histo) and the result is withheld.
                Assert.Equal(4, TorsaToFixture.Error(oRep));
                Assert.Null(oRep["file"]);
            }
            finally
            {
                using (var oKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\XRT\Clint\setting"))
                    oKey.DeleteValue("CLINT4_PATH", false);
            }
        }

        [Fact]
        public void ImportOfAFileThatIsNotGzipAnswersTheParseError()
        {
            var oRep = m_oSrv.Post("DTS/import", new { sageid = "", name = "DTS_GL_CONVERT", file = Convert.ToBase64String(Encoding.UTF8.GetBytes("plain text")) });
            Assert.Equal(1, TorsaToFixture.Error(oRep));
        }

        [Fact]
        public void SgMarketsApiCredentialsAreStoredAndTheKeyPasswordIsNotSentBack()
        {
            var oConfig = new { clientid = "client-j10", clientsecret = "SECRETJ10", certfile = "cert.pfx", privatekeypwd = "KEYPWD", kid = "generic", listacct = "FR7630003015400001234567823", baseurl = "https://api.sgmarkets.example/sandbox", baseurlauth = "https://sso.sgmarkets.example/oauth2/access_token", origin = "SXA" };
            m_oSrv.Grant(6702, false);
            Assert.Equal(6702, TorsaToFixture.Error(m_oSrv.Post("CYVOVO/sgmarkets/setconfig", oConfig)));

            m_oSrv.Grant(6702, true);
            Assert.Equal(0, TorsaToFixture.Error(m_oSrv.Post("CYVOVO/sgmarkets/setconfig", oConfig)));
            var oGet = m_oSrv.Post("CYVOVO/sgmarkets/getconfig");
            Assert.Equal(0, TorsaToFixture.Error(oGet));
            Assert.Equal("client-j10", oGet["clientid"]);
            Assert.Equal("SECRETJ10", oGet["clientsecret"]);
            Assert.Equal("https://sso.sgmarkets.example/oauth2/access_token", oGet["baseurlauth"]);
            Assert.Equal("SXA", oGet["origin"]);
            Assert.Equal("", oGet["privatekeypwd"]);
        }
    }
}

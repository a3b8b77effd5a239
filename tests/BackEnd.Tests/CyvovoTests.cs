using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using CYVOVO;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BackEnd.Tests
{
    // 009 bank API connector: the provider configurations kept in the CYVOVOCONFIG tables
    // (db/parts/009_CYVOVO.sql) and the intraday fetch of the statement worker through the
    // Afterbanks and SG Markets connectors, against the bank API server stand-in.
    public class CyvovoTests
    {
        const string Dsn = "Provider=SQLOLEDB;Data Source=127.0.0.1;Initial Catalog=backend;User ID=backend;Password=backend";

        [Fact]
        public void ProviderConfigurationsAreWrittenAndReadBack()
        {
            var sg = new SGMARKETS { DsnFi = Dsn };
            sg.SetConfig("https://auth.example/token", "https://api.example", "client-1", "secret", "cert.pfx", "pwd", "kid1", "FR76001;FR76002", "SXA");
            // A second write replaces the first one.
            sg.SetConfig("https://auth.example/token2", "https://api.example/v2", "client-2", "secret2", "cert2.pfx", "pwd2", "kid2", "FR76003", "SXB");
            var config = sg.GetConfig();
            Assert.Equal(("https://auth.example/token2", "https://api.example/v2", "client-2", "secret2", "cert2.pfx", "pwd2", "kid2", ("FR76003", "SXB")), config);

            var ab = new AFTERBANK { DsnFi = Dsn };
            ab.SetConfig("https://afterbanks.example", "KEY123", new List<AFTERBANK.AfterBankId>
            {
                new AFTERBANK.AfterBankId { srvc = "bbva_emp", usr = "00000000T", pwd = "MTIz" },
                new AFTERBANK.AfterBankId { srvc = "sabadell", usr = "u2", pwd = "NDU2", pwd2 = "Nzg5" }
            }, "SXA");
            var abConfig = ab.GetConfig();
            Assert.Equal("https://afterbanks.example", abConfig.strBaseUrl);
            Assert.Equal("KEY123", abConfig.strServiceKey);
            Assert.Equal("SXA", abConfig.strOrigin);
            Assert.Equal(new[] { "bbva_emp:00000000T:MTIz::", "sabadell:u2:NDU2:Nzg5:" }, abConfig.listId.Select(i => i.srvc + ":" + i.usr + ":" + i.pwd + ":" + i.pwd2 + ":" + i.pwd3));
            Assert.Equal(new[] { "bbva_emp", "sabadell" }, ab.ConfiguretedBanks());
            // The SGMARKETS configuration is untouched by the Afterbanks one.
            Assert.Equal("client-2", sg.GetConfig().strClientId);
        }

        [Fact]
        public void ConnectorsFetchTheAccountsTheBankApiServerKeeps()
        {
            string strBase = "http://localhost:" + TestHost.FreePort() + "/";
            string strToday = DateTime.Today.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture);
            using (new BankApiServer.BankApiServer(strBase))
            using (var client = new WebClient())
            {
                // The bank's accounts and their transactions, as a user enters them in the stand-in.
                client.UploadString(strBase + "accounts", "{\"service\":\"bbva_emp\",\"user\":\"00000000T\",\"pass\":\"p@ss\",\"product\":\"ES9121000418450200051332\",\"iban\":\"ES9121000418450200051332\",\"currency\":\"EUR\",\"description\":\"Cuenta\",\"balance\":100}");
                client.UploadString(strBase + "accounts", "{\"service\":\"bbva_emp\",\"user\":\"00000000T\",\"pass\":\"p@ss\",\"product\":\"CARD1\",\"currency\":\"EUR\",\"description\":\"Card\"}");
                client.UploadString(strBase + "transactions", "{\"product\":\"ES9121000418450200051332\",\"amount\":5,\"description\":\"OLD\",\"date\":\"" + DateTime.Today.AddDays(-1).ToString("dd-MM-yyyy", CultureInfo.InvariantCulture) + "\"}");
                client.UploadString(strBase + "transactions", "{\"product\":\"ES9121000418450200051332\",\"amount\":-12.5,\"description\":\"FEE\"}");
                client.UploadString(strBase + "transactions", "{\"product\":\"ES9121000418450200051332\",\"amount\":100,\"description\":\"TRANSFER IN\",\"date2\":\"" + DateTime.Today.AddDays(1).ToString("dd-MM-yyyy", CultureInfo.InvariantCulture) + "\"}");

                var ab = new AFTERBANK { DsnFi = Dsn };
                ab.SetConfig(strBase + "afterbanks", "KEY123", new List<AFTERBANK.AfterBankId>
                {
                    new AFTERBANK.AfterBankId { srvc = "bbva_emp", usr = "00000000T", pwd = Convert.ToBase64String(Encoding.UTF8.GetBytes("p@ss")) }
                }, "SXA");
                ab.SrvcDelete(new[] { "bbva_emp" });
                Assert.Equal(new[] { "bbva_emp" }, ab.SupportedBanks());

                // The accounts of the service, as the administration screen reads them and keeps one.
                var products = ab.ProductsList("bbva_emp", null);
                Assert.Equal(new[] { "ES9121000418450200051332", "CARD1" }, products.Item1.productslist.Select(p => p.product));
                Assert.Null(products.Item2.additional_info);
                ab.ManageSrvcInfo(new AFTERBANK.AFTERBANKSPRODUCTSLIST { productslist = products.Item1.productslist.Take(1).ToList() }, "bbva_emp");
                Assert.Equal("bbva_emp", ab.SrvcList(new AFTERBANK.SrvcParams { sortedColumn = "SRVCNAME", sortOrder = "DESC", pageSize = 10, currentPage = 1 }, out int total).srvcs.Single().srvcname);
                Assert.Equal(1, total);

                // The day's transactions of the kept account.
                var file = Assert.Single(ab.GetFileToIntrdayImp(strToday));
                Assert.Equal("SXA", file.Item2);
                JObject intraday = JObject.Parse(File.ReadAllText(file.Item1));
                File.Delete(file.Item1);
                Assert.Equal(1, (int)intraday["NbofReports"]);
                Assert.Equal(2, (int)intraday["NbofEntries"]);
                JToken report = intraday["Report"][0];
                Assert.Equal("ES9121000418450200051332", (string)report["ReportLocalAccountId"]);
                // No BIC or owner from the API: the import reads them from the transcoding table.
                Assert.Equal("$TRANSCO$", (string)report["ReportBICAccount"]);
                Assert.Equal(new[] { "2:12.5:False:92.5", "3:100:True:192.5" }, report["Entry"].Select(e => (string)e["Reference"] + ":" + (decimal)e["Amount"] + ":" + (bool)e["CreditIndicator"] + ":" + (decimal)e["Balance"]));
                Assert.Equal(DateTime.Today.AddDays(1), (DateTime)report["Entry"][1]["ValueDateTime"]);

                // A wrong password is the bank's error.
                ab.SetConfig(strBase + "afterbanks", "KEY123", new List<AFTERBANK.AfterBankId> { new AFTERBANK.AfterBankId { srvc = "bbva_emp", usr = "00000000T", pwd = "MTIz" } }, "SXA");
                Assert.Contains("Wrong credentials", Assert.Throws<Exception>(() => ab.ProductsList("bbva_emp", null)).Message);

                // SG Markets: token, report search and report (signed with the client's key, read
                // from CommonApplicationData\XRT\CERTIF) come from the stand-in; the MT942 report
                // then goes through the format engine's conversion work (passed through by its stand-in).
                string strCertDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "XRT", "CERTIF");
                Directory.CreateDirectory(strCertDir);
                string strCert = "sgtest-" + Guid.NewGuid().ToString("N") + ".pfx";
                using (var makecert = Process.Start(new ProcessStartInfo("makecert", "-r -n CN=SGTEST -p12 \"" + Path.Combine(strCertDir, strCert) + "\" pwd \"" + Path.Combine(strCertDir, strCert) + ".cer\"") { UseShellExecute = false, RedirectStandardOutput = true }))
                {
                    makecert.StandardOutput.ReadToEnd();
                    makecert.WaitForExit();
                }
                try
                {
                    var sg = new SGMARKETS { DsnFi = Dsn };
                    sg.SetConfig(strBase + "token", strBase + "sg", "client-1", "secret", strCert, "pwd", "kid1", "ES9121000418450200051332", "SXA");
                    var sgFile = Assert.Single(sg.GetFileToIntrdayImp(strToday));
                    Assert.Contains(":25:ES9121000418450200051332", File.ReadAllText(sgFile.Item1));
                    File.Delete(sgFile.Item1);
                }
                finally
                {
                    File.Delete(Path.Combine(strCertDir, strCert));
                    File.Delete(Path.Combine(strCertDir, strCert) + ".cer");
                }
            }
        }
    }
}

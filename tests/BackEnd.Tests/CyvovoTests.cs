using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using CYVOVO;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BackEnd.Tests
{
    // 009 bank API connector: the provider configurations kept in the CYVOVOCONFIG tables (J13,
    // db/parts/009_CYVOVO.sql) and the Afterbanks intraday fetch of the statement worker (J25)
    // against a local listener standing in for the Afterbanks API.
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
        public void AfterbanksTransactionsOfTheKeptAccountsBecomeAnIntradayFile()
        {
            int port = TestHost.FreePort();
            var forms = new List<NameValueCollection>();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://localhost:" + port + "/");
                listener.Start();
                Task server = Task.Run(() =>
                {
                    while (true)
                    {
                        HttpListenerContext ctx;
                        try { ctx = listener.GetContext(); } catch { return; }
                        string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                        NameValueCollection form = HttpUtility.ParseQueryString(body);
                        lock (forms) forms.Add(form);
                        string reply = form["products"] == "GLOBAL"
                            ? "[{\"product\":\"ES9121000418450200051332\",\"description\":\"Cuenta\",\"currency\":\"EUR\"},{\"product\":\"CARD1\",\"iban\":\"\",\"description\":\"Card\"}]"
                            : "[{\"product\":\"ES9121000418450200051332\",\"iban\":\"ES9121000418450200051332\",\"currency\":\"EUR\",\"description\":\"Cuenta\",\"transactions\":["
                              + "{\"date\":\"" + form["startdate"] + "\",\"date2\":\"" + form["startdate"] + "\",\"amount\":-12.5,\"description\":\"FEE\",\"balance\":87.5,\"transactionId\":\"T1\"},"
                              + "{\"date\":\"" + form["startdate"] + "\",\"amount\":100,\"description\":\"TRANSFER IN\",\"balance\":187.5,\"transactionId\":\"T2\"}]}]";
                        byte[] bytes = Encoding.UTF8.GetBytes(reply);
                        ctx.Response.ContentType = "application/json";
                        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        ctx.Response.Close();
                    }
                });

                var ab = new AFTERBANK { DsnFi = Dsn };
                ab.SetConfig("http://localhost:" + port, "KEY123", new List<AFTERBANK.AfterBankId>
                {
                    new AFTERBANK.AfterBankId { srvc = "bbva_emp", usr = "00000000T", pwd = Convert.ToBase64String(Encoding.UTF8.GetBytes("p@ss")) }
                }, "SXA");
                ab.SrvcDelete(new[] { "bbva_emp" });

                // The accounts of the service, as the administration screen reads them and keeps one.
                var products = ab.ProductsList("bbva_emp", null);
                Assert.Equal(new[] { "ES9121000418450200051332", "CARD1" }, products.Item1.productslist.Select(p => p.product));
                Assert.Null(products.Item2.additional_info);
                ab.ManageSrvcInfo(new AFTERBANK.AFTERBANKSPRODUCTSLIST { productslist = products.Item1.productslist.Take(1).ToList() }, "bbva_emp");
                Assert.Equal("bbva_emp", ab.SrvcList(new AFTERBANK.SrvcParams { sortedColumn = "SRVCNAME", sortOrder = "DESC", pageSize = 10, currentPage = 1 }, out int total).srvcs.Single().srvcname);
                Assert.Equal(1, total);

                Tuple<string, string>[] files = ab.GetFileToIntrdayImp("18-11-2024");
                listener.Stop();
                server.Wait(5000);

                var file = Assert.Single(files);
                Assert.Equal("SXA", file.Item2);
                JObject intraday = JObject.Parse(File.ReadAllText(file.Item1));
                File.Delete(file.Item1);
                Assert.Equal(1, (int)intraday["NbofReports"]);
                Assert.Equal(2, (int)intraday["NbofEntries"]);
                JToken report = intraday["Report"][0];
                Assert.Equal("ES9121000418450200051332", (string)report["ReportLocalAccountId"]);
                // No BIC or owner from the API: the import reads them from the transcoding table.
                Assert.Equal("$TRANSCO$", (string)report["ReportBICAccount"]);
                Assert.Equal(new[] { "T1:12.5:False", "T2:100:True" }, report["Entry"].Select(e => (string)e["Reference"] + ":" + (decimal)e["Amount"] + ":" + (bool)e["CreditIndicator"]));
                Assert.Equal(new DateTime(2024, 11, 18), (DateTime)report["Entry"][1]["ValueDateTime"]);

                // Credentials go to the API decoded, with the kept account and the day asked.
                NameValueCollection fetch = forms.Last();
                Assert.Equal(new[] { "KEY123", "bbva_emp", "00000000T", "p@ss", "ES9121000418450200051332", "18-11-2024" },
                    new[] { fetch["servicekey"], fetch["service"], fetch["user"], fetch["pass"], fetch["products"], fetch["startdate"] });
            }
        }
    }
}

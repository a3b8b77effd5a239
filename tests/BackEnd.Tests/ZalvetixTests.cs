using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Xunit;
using ZALVETIX;

namespace BackEnd.Tests
{
    // J46: the OData status-string check, add and update against a local listener standing in for the OData server.
    public class ZalvetixTests
    {
        [Fact]
        public void StatusStringsAreCheckedAddedAndUpdatedOnTheODataServer()
        {
            int port = TestHost.FreePort();
            string root = Path.Combine(Path.GetTempPath(), "odata" + port);
            Directory.CreateDirectory(Path.Combine(root, "Odata"));
            File.WriteAllText(Path.Combine(root, "Odata", "_tenants.config"),
                "<ConnectCfg ODataUrlPath=\"http://localhost:" + port + "\"/>");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\XRT\SXA\INSTANCES\0"))
                key.SetValue("Path", root);

            var seen = new List<string>();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://localhost:" + port + "/odata/");
                listener.Start();
                var server = new Thread(() =>
                {
                    for (int i = 0; i < 3; i++)
                    {
                        var ctx = listener.GetContext();
                        string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                        lock (seen) seen.Add(ctx.Request.HttpMethod + " " + ctx.Request.RawUrl + " " + ctx.Request.Headers["SageAuth"] + " " + body);
                        byte[] answer = Encoding.UTF8.GetBytes("{\"odata.metadata\":\"x\",\"value\":[]}");
                        ctx.Response.OutputStream.Write(answer, 0, answer.Length);
                        ctx.Response.Close();
                    }
                }) { IsBackground = true };
                server.Start();

                ODataReq.BaseODataUrl = "";
                var req = new ODataReq { Token = new Token { SageAuth = "tok", SageUsr = "u", SageWkGrp = "w" } };
                Assert.True(req.IsStatusLoc("COMOK"));
                req.AddStatusLoc("COMOK", "1036", "Envoi OK");
                req.UpdateStatus("LocalizationDictionarySet(4)", "{\"LocString\":\"OK\"}");
                Assert.True(server.Join(10000));
            }
            Assert.StartsWith("GET /odata/LocalizationDictionarySet?$filter=LocCode%20eq%20%27COMOK%27 tok", seen[0]);
            Assert.Contains("\"ID\":4", seen[1]);
            Assert.StartsWith("POST /odata/LocalizationDictionarySet tok", seen[1]);
            Assert.StartsWith("PATCH /odata/LocalizationDictionarySet(4) tok {\"LocString\":\"OK\"}", seen[2]);
        }
    }
}

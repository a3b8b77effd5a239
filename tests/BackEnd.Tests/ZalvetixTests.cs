using System;
using System.IO;
using System.Net;
using Microsoft.Win32;
using Xunit;
using ZALVETIX;

namespace BackEnd.Tests
{
    // The OData status-string check, add, update and read back, against the OData server's stand-in.
    public class ZalvetixTests
    {
        [Fact]
        public void StatusStringsAreCheckedAddedUpdatedAndReadBack()
        {
            int port = TestHost.FreePort();
            string root = Path.Combine(Path.GetTempPath(), "odata" + port);
            Directory.CreateDirectory(Path.Combine(root, "Odata"));
            File.WriteAllText(Path.Combine(root, "Odata", "_tenants.config"),
                "<ConnectCfg ODataUrlPath=\"http://localhost:" + port + "\"/>");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\XRT\SXA\INSTANCES\0"))
                key.SetValue("Path", root);

            using (new ODataServer.ODataServer("http://localhost:" + port + "/"))
            {
                ODataReq.BaseODataUrl = "";
                var req = new ODataReq { Token = new Token { SageAuth = "tok", SageUsr = "u", SageWkGrp = "w" } };
                Assert.True(req.IsStatusLoc("COMOK"));
                req.AddStatusLoc("COMOK", "1036", "Envoi OK");
                Assert.False(req.IsStatusLoc("COMOK"));
                req.UpdateStatus("LocalizationDictionarySet(4)", "{\"LocString\":\"Sent\"}");

                using (var client = new WebClient())
                {
                    client.Headers["SageAuth"] = "tok";
                    string entity = client.DownloadString(ODataReq.BaseODataUrl + "LocalizationDictionarySet(4)");
                    Assert.Contains("\"LocCode\":\"COMOK\"", entity);
                    Assert.Contains("\"LocString\":\"Sent\"", entity);
                }
            }
        }
    }
}

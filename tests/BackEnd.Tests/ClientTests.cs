using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using System.Xml.Linq;
using Belmemex.client;
using Xunit;

namespace BackEnd.Tests
{
    // The client library reads its hosts from Belmemex.client.dll.config beside it: tests that rewrite it run one at a time.
    [CollectionDefinition("BelmemexClientConfig", DisableParallelization = true)]
    public class BelmemexClientConfigCollection { }

    // A local listener standing in for the servers (the library's config, or the given one, points at it): answers each path with a canned reply and keeps what it received.
    sealed class FakeScas : IDisposable
    {
        readonly HttpListener m_listener = new HttpListener();
        readonly Thread m_thread;
        readonly string m_config;
        readonly string m_savedConfig;
        public readonly List<KeyValuePair<HttpListenerRequest, string>> Received = new List<KeyValuePair<HttpListenerRequest, string>>();

        public FakeScas(Func<string, string, string> reply, string configFile = null)
        {
            int port = TestHost.FreePort();
            m_config = configFile ?? typeof(BelmeMexClient).Assembly.Location + ".config";
            m_savedConfig = File.ReadAllText(m_config);
            // The shipped config, pointed at this listener.
            var config = XDocument.Parse(m_savedConfig);
            foreach (var add in config.Descendants("add"))
                if (((string)add.Attribute("key")).StartsWith("http_servicehost_"))
                    add.SetAttributeValue("value", "http://localhost:" + port + "/" + ((string)add.Attribute("key")).Substring(17));
            config.Save(m_config);
            m_listener.Prefixes.Add("http://localhost:" + port + "/");
            m_listener.Start();
            m_thread = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var ctx = m_listener.GetContext();
                        string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                        lock (Received) Received.Add(new KeyValuePair<HttpListenerRequest, string>(ctx.Request, body));
                        byte[] answer = Encoding.UTF8.GetBytes(reply(ctx.Request.Url.AbsolutePath, body));
                        ctx.Response.ContentType = "application/json";
                        ctx.Response.OutputStream.Write(answer, 0, answer.Length);
                        ctx.Response.Close();
                    }
                }
                catch (HttpListenerException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true };
            m_thread.Start();
        }

        public void Dispose()
        {
            m_listener.Close();
            File.WriteAllText(m_config, m_savedConfig);
        }
    }

    // Client side: login and an authenticated call through the library's own request builder.
    [Collection("BelmemexClientConfig")]
    public class ClientTests
    {
        static string Hex(byte[] b) => BitConverter.ToString(b).Replace("-", "");

        [Fact]
        public void LoginSendsTheRsaCryptedPasswordThenCallsCarryTheTokenHeaders()
        {
            using (var rsa = new RSACryptoServiceProvider(1024))
            {
                var key = rsa.ExportParameters(false);
                string publicKey = "{\"error\":{\"number\":0},\"rsapublickey\":{\"keysize\":1024,\"modulus\":\"" + Hex(key.Modulus) + "\",\"exponent\":\"" + Hex(key.Exponent) + "\"}}";
                using (var scas = new FakeScas((path, body) =>
                    path == "/SCASServer/getrsapublickeyforpwdcrypt" ? publicKey
                    : path == "/SCASServer/login" ? "{\"error\":{\"number\":0},\"authorization\":\"TOKEN-1\",\"twofactorauth\":\"0\"}"
                    : path == "/SCASServer/functionrights" ? "{\"error\":{\"number\":0},\"functions\":[{\"function\":\"PAY_POST\",\"right\":true}]}"
                    : "{\"error\":{\"number\":404,\"description\":\"unknown " + path + "\"}}"))
                {
                    var client = new BelmeMexClient();
                    client.DoLogin(new LoginReq { mode = LoginMode.STANDARD_AUTH, workgroup = "WG1", user = "ADMIN", password = "s3cret" });
                    var rights = (Belmemex.client.Public.FunctionRightsRep)client.FunctionRights(
                        new FunctionRightsReq { level = FunctionRightsLevel.CURRENTUSER, functions = new[] { "PAY_POST" } });

                    Assert.Equal(new[] { "/SCASServer/getrsapublickeyforpwdcrypt", "/SCASServer/login", "/SCASServer/functionrights" },
                        scas.Received.ConvertAll(r => r.Key.Url.AbsolutePath).ToArray());

                    var login = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(scas.Received[1].Value);
                    Assert.Equal("application/json", scas.Received[1].Key.ContentType);
                    Assert.Equal("STANDARD_AUTH", login["mode"]);
                    Assert.Equal("WG1", login["workgroup"]);
                    Assert.Equal("ADMIN", login["user"]);
                    Assert.Equal("RSA", login["pwdcryptype"]);
                    string hex = Encoding.UTF8.GetString(Convert.FromBase64String((string)login["password"]));
                    byte[] crypted = new byte[hex.Length / 2];
                    for (int i = 0; i < crypted.Length; i++) crypted[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
                    Assert.Equal("s3cret", Encoding.UTF8.GetString(rsa.Decrypt(crypted, false)));
                    Assert.Null(scas.Received[1].Key.Headers["SageAuth"]);

                    var call = scas.Received[2].Key;
                    Assert.Equal("TOKEN-1", call.Headers["SageAuth"]);
                    Assert.Equal("ADMIN", call.Headers["SageUser"]);
                    Assert.Equal("WG1", call.Headers["SageWkGrp"]);
                    Assert.Equal("{\"functions\":[\"PAY_POST\"]}", scas.Received[2].Value);
                    var right = (Belmemex.client.Public.FuncRight)((object[])rights.functions)[0];
                    Assert.Equal("PAY_POST", right.function);
                    Assert.True(right.right);
                }
            }
        }

        [Fact]
        public void DirectLoginOfATwoFactorUserIsRefusedAndLeavesNoToken()
        {
            using (var scas = new FakeScas((path, body) =>
                path == "/SCASServer/getrsapublickeyforpwdcrypt" ? "{\"error\":{\"number\":0}}"
                : "{\"error\":{\"number\":0},\"authorization\":\"TOKEN-2\",\"twofactorauth\":\"1\"}"))
            {
                var client = new BelmeMexClient();
                var ex = Assert.Throws<Exception>(() => client.DoLogin(new LoginReq { mode = LoginMode.STANDARD_AUTH, workgroup = "WG1", user = "U2F", password = "pw" }));
                Assert.Contains("two factor", ex.Message);
                Assert.Null(client.Token);

                // Without an RSA key from the server the password goes base64-encoded.
                var login = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(scas.Received[1].Value);
                Assert.Equal("B64", login["pwdcryptype"]);
                Assert.Equal("pw", Encoding.UTF8.GetString(Convert.FromBase64String((string)login["password"])));
            }
        }

        // With SCAS: a user whose password is to be changed gets, from the login dialog, the warning
        // and then the change-password dialog (the HResult SCAS answers is the one the dialog compares).
        [Fact]
        public void APasswordToChangeOpensTheChangePasswordDialog()
        {
            string config = typeof(BelmeMexClient).Assembly.Location + ".config";
            string saved = File.ReadAllText(config);
            using (var scas = new ScasFixture("SCASDIALOG"))
            {
                try
                {
                    var xml = XDocument.Parse(saved);
                    foreach (var add in xml.Descendants("add"))
                        if ((string)add.Attribute("key") == "http_servicehost_SCASServer")
                            add.SetAttributeValue("value", scas.Url);
                    xml.Save(config);
                    var users = new UMAPILib.UMAPIUsers();
                    users.OpenSingleUser(null, new UMAPILib.UMAPIUser { Workgroup = scas.Workgroup }, scas.User);
                    ((UMAPILib.UMAPIUser)users[0]).IsDefaultPassword = true;
                    ((UMAPILib.UMAPIUser)users[0]).Update();

                    using (var driver = new DialogDriver(new Dictionary<string, Action<System.Windows.Forms.Form>>
                    {
                        ["BelmeMexClientLoginForm"] = f =>
                        {
                            ((System.Windows.Forms.ComboBox)DialogDriver.Find(f, "cbWorgroup")).SelectedItem = scas.Workgroup;
                            DialogDriver.Find(f, "txtUser").Text = scas.User;
                            DialogDriver.Find(f, "txtPassword").Text = scas.Password;
                            ((System.Windows.Forms.Button)DialogDriver.Find(f, "buttonOK")).PerformClick();
                            f.Close();
                        },
                        // The warning: go on to the change.
                        ["MessageBoxForm"] = f => f.Controls.OfType<System.Windows.Forms.Button>().First(b => b.Text == "OK").PerformClick(),
                        ["BelmeMexClientPasswordForm"] = f => f.Close(),
                    }))
                    {
                        new BelmeMexClient().DoLoginForm(LoginProductID.XCS, "2019", "Tests", LanguageID.English);
                        Assert.Equal(new[] { "BelmeMexClientLoginForm", "MessageBoxForm", "BelmeMexClientPasswordForm" }, driver.Seen);
                    }
                }
                finally
                {
                    File.WriteAllText(config, saved);
                }
            }
        }

        // The library's forward-only JSON reader (IDalroTorReader, ProgId FCSAPI.JSONREADER).
        [Fact]
        public void JsonReaderGivesAFilesTokensInOrder()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "{\"ref\":\"P1\",\"amounts\":[12.5,3]}");
            IDalroTorReader reader = new FcsJsonReader();
            reader.JsonFile(file);
            var tokens = new List<string>();
            while (reader.JsonRead())
                tokens.Add(reader.JsonTokenType() + ":" + reader.JsonValue());
            reader.JsonClose();
            File.Delete(file);
            Assert.Equal(new[] { "StartObject:", "PropertyName:ref", "String:P1", "PropertyName:amounts", "StartArray:", "Float:12.5", "Integer:3", "EndArray:", "EndObject:" }, tokens);
        }

        // A library config without the log entry (it is optional) still makes a client that logs in.
        [Fact]
        public void AConfigWithoutTheLogEntryStillLogsIn()
        {
            string config = typeof(BelmeMexClient).Assembly.Location + ".config";
            string saved = File.ReadAllText(config);
            try
            {
                var xml = XDocument.Parse(saved);
                xml.Descendants("add").Single(a => (string)a.Attribute("key") == "log").Remove();
                xml.Save(config);
                using (var scas = new FakeScas((path, body) =>
                    path == "/SCASServer/login" ? "{\"error\":{\"number\":0},\"authorization\":\"TOKEN-3\",\"twofactorauth\":\"0\"}"
                    : "{\"error\":{\"number\":0}}"))
                {
                    var client = new BelmeMexClient();
                    client.DoLogin(new LoginReq { mode = LoginMode.STANDARD_AUTH, workgroup = "WG1", user = "ADMIN", password = "pw" });
                    Assert.Equal("TOKEN-3", ((Token)client.Token).SageAuth);
                }
            }
            finally
            {
                File.WriteAllText(config, saved);
            }
        }

        [Fact]
        public void ACallBeforeLoginIsRefusedWithoutReachingTheServer()
        {
            using (var scas = new FakeScas((path, body) => "{\"error\":{\"number\":0}}"))
            {
                var client = new BelmeMexClient();
                var ex = Assert.Throws<Exception>(() => client.FunctionRights(new FunctionRightsReq { level = FunctionRightsLevel.USER, code = "X", functions = new string[0] }));
                Assert.Contains("DoLogin", ex.Message);
                Assert.Empty(scas.Received);
            }
        }
    }
}

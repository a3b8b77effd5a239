using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Belmemex.client;
using Xunit;

namespace BackEnd.Tests
{
    // Answers the modal dialogs the code under test opens: each new visible form is handed to the handler
    // named after its type (posted, so the timer is free for the dialogs it opens in turn); any other form
    // (a message box) is noted in Seen and closed.
    sealed class DialogDriver : IDisposable
    {
        readonly System.Windows.Forms.Timer m_timer = new System.Windows.Forms.Timer { Interval = 100 };
        readonly HashSet<Form> m_done = new HashSet<Form>(Application.OpenForms.Cast<Form>());
        public readonly List<string> Seen = new List<string>();

        public DialogDriver(Dictionary<string, Action<Form>> handlers)
        {
            m_timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (!form.Visible || !form.IsHandleCreated || !m_done.Add(form)) continue;
                    Seen.Add(form.GetType().Name);
                    Action<Form> handler;
                    if (!handlers.TryGetValue(form.GetType().Name, out handler))
                        handler = f => { Seen.Add(f.Text + ": " + string.Join(" ", Texts(f))); f.Close(); };
                    form.BeginInvoke((Action)(() =>
                    {
                        try { handler(form); }
                        catch (Exception ex) { Seen.Add(ex.Message); form.Close(); }
                    }));
                }
            };
            m_timer.Start();
        }

        static IEnumerable<string> Texts(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x.Text }.Concat(Texts(x)));

        public static Control Find(Form form, string name) => form.Controls.Find(name, true).Single();

        public void Dispose() => m_timer.Dispose();
    }

    [Collection("BelmemexClientConfig")]
    public class ClientProgramsTests
    {
        static readonly JavaScriptSerializer Json = new JavaScriptSerializer();

        // The signed console logs in on SCAS, runs the work on DTS and writes the result; an altered copy stops at the signature.
        [Fact]
        public void TheSignedConsoleRunsAFormatWorkAndAnAlteredCopyRefusesToRun()
        {
            string dir = Path.Combine(Path.GetTempPath(), "apifmt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string bin = AppDomain.CurrentDomain.BaseDirectory;
                string exe = Path.Combine(dir, "Belmemex.apifmt.exe");
                File.Copy(Path.Combine(bin, "Belmemex.apifmt.exe"), exe);
                File.Copy(Path.Combine(bin, "Belmemex.apifmt.exe.config"), exe + ".config");
                File.WriteAllText(Path.Combine(dir, "in.txt"), "RAW LINES");
                var result = new MemoryStream();
                using (var zip = new ZipArchive(result, ZipArchiveMode.Create, true))
                using (var w = new StreamWriter(zip.CreateEntry("in.out").Open()))
                    w.Write("CONVERTED");
                string args = "/WKG:WG1 /USR:ADMIN /PWD:cHc= /PRD:DTS /PRJ:BCP /WRK:BCP_GEN_CERG /NOW:Y /FIL:in.txt /OUT:out.txt";

                using (var server = new FakeScas((path, body) =>
                    path == "/SCASServer/login" ? "{\"error\":{\"number\":0},\"authorization\":\"TOKEN-9\",\"twofactorauth\":\"0\"}"
                    : path == "/SCDTSServer/DTS/apifmtworkdata" ? "{\"error\":{\"number\":0},\"work\":{\"code\":\"BCP_GEN_CERG\",\"types\":[]}}"
                    : path == "/SCDTSServer/DTS/apifmtpostworksync" ? "{\"error\":{\"number\":0},\"file\":\"" + Convert.ToBase64String(result.ToArray()) + "\",\"trace\":\"done\"}"
                    : "{\"error\":{\"number\":404,\"description\":\"unknown " + path + "\"}}", exe + ".config"))
                {
                    string output = Run(exe, args, dir);
                    Assert.Contains("Execution has succeeded", output);
                    Assert.Contains("Trace : done", output);
                    Assert.Equal("CONVERTED", File.ReadAllText(Path.Combine(dir, "out.txt")));
                    Assert.Equal(new[] { "/SCASServer/login", "/SCDTSServer/DTS/apifmtworkdata", "/SCDTSServer/DTS/apifmtpostworksync" },
                        server.Received.Select(r => r.Key.Url.AbsolutePath).ToArray());

                    var login = Json.Deserialize<Dictionary<string, object>>(server.Received[0].Value);
                    Assert.Equal("STANDARD_AUTH", login["mode"]);
                    Assert.Equal("WG1", login["workgroup"]);
                    Assert.Equal("cHc=", login["password"]);
                    Assert.Equal("B64", login["pwdcryptype"]);
                    Assert.Null(server.Received[0].Key.Headers["SageAuth"]);

                    var post = server.Received[2];
                    Assert.Equal("TOKEN-9", post.Key.Headers["SageAuth"]);
                    Assert.Equal("ADMIN", post.Key.Headers["SageUser"]);
                    Assert.Equal("WG1", post.Key.Headers["SageWkGrp"]);
                    var work = Json.Deserialize<Dictionary<string, object>>(post.Value);
                    Assert.Equal("BCP_GEN_CERG", work["work"]);
                    using (var gz = new GZipStream(new MemoryStream(Convert.FromBase64String((string)work["file"])), CompressionMode.Decompress))
                        Assert.Equal("RAW LINES", new StreamReader(gz).ReadToEnd());

                    // One changed character in the program's strings: the Authenticode hash no longer matches.
                    byte[] bytes = File.ReadAllBytes(exe);
                    byte[] text = Encoding.Unicode.GetBytes("Missing workgroup");
                    int at = Enumerable.Range(0, bytes.Length - text.Length).First(i => bytes.Skip(i).Take(text.Length).SequenceEqual(text));
                    bytes[at] = (byte)'m';
                    string altered = Path.Combine(dir, "Altered.exe");
                    File.WriteAllBytes(altered, bytes);
                    File.Copy(exe + ".config", altered + ".config");
                    output = Run(altered, args, dir);
                    Assert.Contains("is not valid: SignatureOrFileCorrupt", output);
                    Assert.DoesNotContain("Executing work", output);
                    Assert.Equal(3, server.Received.Count);
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        static string Run(string exe, string args, string dir)
        {
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + args)
            { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                Assert.True(process.WaitForExit(60000), output);
                return output;
            }
        }

        // The tester's login action opens the library's login dialog for the chosen product (U2Com: its title,
        // its BCP licence); once it is filled and confirmed, the tester shows the token, and its next action
        // goes out with the session headers.
        [Fact]
        public void TheTesterLogsInThroughTheLoginDialogThenShowsAFunctionRightsReply()
        {
            using (var server = new FakeScas((path, body) =>
                path == "/SCASServer/workgroups" ? "{\"error\":{\"number\":0},\"workgroups\":[\"WG1\",\"WG2\"],\"selectedworkgroup\":\"WG2\"}"
                : path == "/SCASServer/getrsapublickeyforpwdcrypt" ? "{\"error\":{\"number\":0}}"
                : path == "/SCASServer/login" ? "{\"error\":{\"number\":0},\"authorization\":\"TOKEN-4\",\"twofactorauth\":\"0\",\"fcsuser\":\"ADMIN\"}"
                : path == "/SCPSServer/Environment/licenselist" ? "{\"error\":{\"number\":0},\"licenses\":[{\"product\":\"BCP\",\"enddate\":\"2099-12-31\"}]}"
                : path == "/SCASServer/functionrights" ? "{\"error\":{\"number\":0},\"functions\":[{\"function\":\"601\",\"right\":true}]}"
                : "{\"error\":{\"number\":404,\"description\":\"unknown " + path + "\"}}"))
            using (var form = new TesterForm())
            {
                form.Show();
                string title = null, workgroup = null;
                var driver = new DialogDriver(new Dictionary<string, Action<Form>>
                {
                    ["BelmeMexClientLoginForm"] = f =>
                    {
                        title = f.Text;
                        workgroup = (string)((ComboBox)DialogDriver.Find(f, "cbWorgroup")).SelectedItem;
                        DialogDriver.Find(f, "txtUser").Text = "ADMIN";
                        DialogDriver.Find(f, "txtPassword").Text = "pw";
                        ((Button)DialogDriver.Find(f, "buttonOK")).PerformClick();
                    }
                });
                using (driver)
                {
                    var result = DialogDriver.Find(form, "resultDisplayTxtBox");
                    ((ComboBox)DialogDriver.Find(form, "cbLoginProductList")).SelectedItem = "U2Com";
                    ((ComboBox)DialogDriver.Find(form, "cbActionList")).SelectedItem = "Login form (get token)";
                    form.buttonOK_Click(null, EventArgs.Empty);
                    Assert.Equal(new[] { "BelmeMexClientLoginForm" }, driver.Seen);
                    Assert.Equal("U2 Communication", title);
                    Assert.Equal("WG2", workgroup);
                    Assert.Contains("TOKEN-4", result.Text);

                    ((ComboBox)DialogDriver.Find(form, "cbActionList")).SelectedItem = "Function rights";
                    form.buttonOK_Click(null, EventArgs.Empty);
                    Assert.Contains("601", result.Text);
                }

                Assert.Equal(new[] { "/SCASServer/workgroups", "/SCASServer/getrsapublickeyforpwdcrypt", "/SCASServer/login", "/SCPSServer/Environment/licenselist", "/SCASServer/functionrights" },
                    server.Received.Select(r => r.Key.Url.AbsolutePath).ToArray());
                var login = Json.Deserialize<Dictionary<string, object>>(server.Received[2].Value);
                Assert.Equal("WG2", login["workgroup"]);
                Assert.Equal("ADMIN", login["user"]);
                Assert.Equal("pw", Encoding.UTF8.GetString(Convert.FromBase64String((string)login["password"])));
                var rights = server.Received[4].Key;
                Assert.Equal("TOKEN-4", rights.Headers["SageAuth"]);
                Assert.Equal("ADMIN", rights.Headers["SageUser"]);
                Assert.Equal("WG2", rights.Headers["SageWkGrp"]);
                Assert.Equal("{\"functions\":[\"601\"]}", server.Received[4].Value);
            }
        }

        // The library's four dialogs open with the texts of their resources and close.
        [Fact]
        public void TheLibraryDialogsOpenWithTheirResourceTexts()
        {
            var png = new MemoryStream();
            using (var bitmap = new Bitmap(4, 4)) bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            using (var server = new FakeScas((path, body) =>
                path == "/SCASServer/workgroups" ? "{\"error\":{\"number\":0},\"workgroups\":[\"WG1\",\"WG2\"],\"selectedworkgroup\":\"WG1\"}"
                : path == "/SCASServer/getrsapublickeyforpwdcrypt" ? "{\"error\":{\"number\":0}}"
                : path == "/SCASServer/login" ? "{\"error\":{\"number\":0},\"authorization\":\"TOKEN-5\",\"twofactorauth\":\"0\"}"
                : path == "/SCASServer/initsecretcode" ? "{\"error\":{\"number\":0},\"secretcode\":\"JBSWY3DP\",\"secretqrcode\":\"data:image/png;base64," + Convert.ToBase64String(png.ToArray()) + "\"}"
                : "{\"error\":{\"number\":404,\"description\":\"unknown " + path + "\"}}"))
            {
                var texts = new Dictionary<string, string>();
                Action<Form, string[]> keep = (f, names) =>
                {
                    texts[f.GetType().Name] = f.Text;
                    foreach (var name in names) texts[name] = DialogDriver.Find(f, name).Text;
                    f.Close();
                };
                var client = new BelmeMexClient();
                using (var driver = new DialogDriver(new Dictionary<string, Action<Form>>
                {
                    ["BelmeMexClientLoginForm"] = f =>
                    {
                        texts["workgroups"] = string.Join(",", ((ComboBox)DialogDriver.Find(f, "cbWorgroup")).Items.Cast<string>());
                        keep(f, new[] { "labelWorkGroup", "labelVersion", "buttonOK" });
                    },
                    ["BelmeMexClientPasswordForm"] = f => keep(f, new[] { "lbFormerPw", "lbNewPwConfirmation" }),
                    ["BelmeMexClientLicenseCreateForm"] = f => keep(f, new[] { "lbLicenseKey", "btCancel" }),
                }))
                {
                    client.DoLoginForm(LoginProductID.XCS, "2019", "Tests", LanguageID.English);
                    Assert.Null(client.Token);

                    client.DoLogin(new LoginReq { mode = LoginMode.STANDARD_AUTH, workgroup = "WG1", user = "ADMIN", password = "pw" });
                    client.PasswordUpdatingByActionForm();
                    Assert.Equal("Invalid license.", Assert.Throws<Exception>(() => client.LicenseCreateForm()).Message);
                    Assert.Equal(new[] { "BelmeMexClientLoginForm", "BelmeMexClientPasswordForm", "BelmeMexClientLicenseCreateForm" }, driver.Seen);
                }
                Assert.Equal("WG1,WG2", texts["workgroups"]);
                Assert.Equal("Common Services", texts["BelmeMexClientLoginForm"]);
                Assert.Equal("Workgroup", texts["labelWorkGroup"]);
                Assert.Equal("Version 2019", texts["labelVersion"]);
                Assert.Equal("Sign in", texts["buttonOK"]);
                Assert.Equal("Change password", texts["BelmeMexClientPasswordForm"]);
                Assert.Equal("Former password:", texts["lbFormerPw"]);
                Assert.Equal("New password confirmation:", texts["lbNewPwConfirmation"]);
                Assert.Equal("Licence", texts["BelmeMexClientLicenseCreateForm"]);
                Assert.Equal("Licence key:", texts["lbLicenseKey"]);
                Assert.Equal("Cancel", texts["btCancel"]);
                var strings = new ResourceManager("Belmemex.client.LoginForm.Resource", typeof(BelmeMexClient).Assembly);
                Assert.Equal(16, strings.GetResourceSet(CultureInfo.InvariantCulture, true, false).Cast<DictionaryEntry>().Count());

                // The two-factor dialog for an enrolment (level 1) fetches the secret code and its QR image first.
                Assembly library = typeof(BelmeMexClient).Assembly;
                object builder = Activator.CreateInstance(library.GetType("Belmemex.client.BelmeMexClientRequestBuilder"));
                builder.GetType().GetProperty("Token").SetValue(builder, client.Token);
                using (var twoFactor = (Form)Activator.CreateInstance(library.GetType("Belmemex.client.FormTwoFactorAuth"),
                    "ADMIN", "WG1", "TOKEN-5", "1", "Product", "Tests", builder))
                {
                    twoFactor.Show();
                    Assert.Equal("JBSWY3DP", DialogDriver.Find(twoFactor, "labelTwoFactorSecretCode").Text);
                    Assert.Equal("Two-factor authentication", DialogDriver.Find(twoFactor, "labelTwoFactorTitle").Text);
                    Assert.NotNull(((PictureBox)twoFactor.Controls.Find("panelUI", false).Single().Controls.OfType<PictureBox>().Single()).Image);
                    twoFactor.Close();
                }
                Assert.Equal("TOKEN-5", server.Received.Last().Key.Headers["SageAuth"]);
                Assert.Equal("/SCASServer/initsecretcode", server.Received.Last().Key.Url.AbsolutePath);
            }
        }

        // A wrong two-factor code is told and the dialog stays open for another try; the right one confirms it.
        [Fact]
        public void AWrongTwoFactorCodeLeavesTheDialogOpenForAnotherTry()
        {
            using (var server = new FakeScas((path, body) =>
                path == "/SCASServer/verifycode" ? "{\"error\":{\"number\":0},\"valid\":\"" + (body.Contains("123456") ? "1" : "0") + "\"}"
                : "{\"error\":{\"number\":404,\"description\":\"unknown " + path + "\"}}"))
            {
                Assembly library = typeof(BelmeMexClient).Assembly;
                object builder = Activator.CreateInstance(library.GetType("Belmemex.client.BelmeMexClientRequestBuilder"));
                builder.GetType().GetProperty("Token").SetValue(builder, new Token { SageAuth = "TOKEN-6", SageUsr = "ADMIN", SageWkGrp = "WG1" });
                using (var twoFactor = (Form)Activator.CreateInstance(library.GetType("Belmemex.client.FormTwoFactorAuth"),
                    "ADMIN", "WG1", "TOKEN-6", "2", "Product", "Tests", builder))
                {
                    twoFactor.Show();
                    using (var driver = new DialogDriver(new Dictionary<string, Action<Form>>()))
                    {
                        DialogDriver.Find(twoFactor, "txtTwoFactorCode").Text = "654321";
                        ((Button)DialogDriver.Find(twoFactor, "buttonOK")).PerformClick();
                        Assert.Equal(DialogResult.None, twoFactor.DialogResult);
                        Assert.Equal(new[] { "MessageBoxForm", "Double factor authentication: OK" }, driver.Seen);

                        DialogDriver.Find(twoFactor, "txtTwoFactorCode").Text = "123456";
                        ((Button)DialogDriver.Find(twoFactor, "buttonOK")).PerformClick();
                        Assert.Equal(DialogResult.OK, twoFactor.DialogResult);
                    }
                }
                Assert.Equal(new[] { "/SCASServer/verifycode", "/SCASServer/verifycode" }, server.Received.Select(r => r.Key.Url.AbsolutePath).ToArray());
            }
        }
    }
}

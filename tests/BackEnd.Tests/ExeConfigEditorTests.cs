using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ExeConfigEditor;
using Xunit;

namespace BackEnd.Tests
{
    // The main window's add-property and replace paths, fed with the dialogs' results, saved to temporary .exe.config files.
    public class ExeConfigEditorTests
    {
        static string NewConfig(string dir, string name)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>"
                + "<add key=\"Server\" value=\"http://OldHost:8080\" /><add key=\"Timeout\" value=\"30\" />"
                + "</appSettings></configuration>");
            return path;
        }

        static string Setting(string path, string key)
        {
            return XDocument.Load(path).Descendants("add").Where(a => (string)a.Attribute("key") == key)
                .Select(a => (string)a.Attribute("value")).SingleOrDefault();
        }

        static string[] TwoFiles()
        {
            string dir = Path.Combine(Path.GetTempPath(), "execonfig" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return new[] { NewConfig(dir, "first.exe.config"), NewConfig(dir, "second.exe.config") };
        }

        [Fact]
        public void AddPropertyAddsOrSetsTheKeyInTheCurrentFileOnly()
        {
            string[] files = TwoFiles();
            using (var main = new MainForm(files))
            {
                // The last file opened is the current one.
                main.AddProperty(new AddPropertyForm { PropertyName = "Mode", PropertyValue = "Test" });
                main.AddProperty(new AddPropertyForm { PropertyName = "Timeout", PropertyValue = "60" });
            }
            Assert.Equal("Test", Setting(files[1], "Mode"));
            Assert.Equal("60", Setting(files[1], "Timeout"));
            Assert.Null(Setting(files[0], "Mode"));
            Assert.Equal("30", Setting(files[0], "Timeout"));
        }

        [Fact]
        public void ReplaceFollowsMatchCaseAndLookIn()
        {
            string[] files = TwoFiles();
            using (var main = new MainForm(files))
            {
                main.Replace(new ReplaceForm { SearchValue = "oldhost", ReplaceValue = "localhost", MatchCase = true, ApplyToAllFiles = true });
                Assert.Equal("http://OldHost:8080", Setting(files[0], "Server"));

                main.Replace(new ReplaceForm { SearchValue = "oldhost", ReplaceValue = "localhost", MatchCase = false, ApplyToAllFiles = false });
                Assert.Equal("http://OldHost:8080", Setting(files[0], "Server"));
                Assert.Equal("http://localhost:8080", Setting(files[1], "Server"));

                main.Replace(new ReplaceForm { SearchValue = "8080", ReplaceValue = "$1", MatchCase = true, ApplyToAllFiles = true });
            }
            Assert.Equal("http://OldHost:$1", Setting(files[0], "Server"));
            Assert.Equal("http://localhost:$1", Setting(files[1], "Server"));
            Assert.Equal("30", Setting(files[1], "Timeout"));
        }
    }
}

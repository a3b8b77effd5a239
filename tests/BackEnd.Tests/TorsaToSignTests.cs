using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;
using Xunit;

namespace BackEnd.Tests
{
    // SIGN service (/DTSSIGN) hosted in-process as the service program hosts it: the workgroup's
    // catalogs come from the default widget model the service program sets from its settings
    // (defaultwidgetmodelcomsign of its App.config), the signature server is the stand-in
    // (stubs/SignComServer) named in Belmemex.client.dll.config of the install path, the filter
    // lists come from the protocol tables of db/parts/020_SIGN.sql.
    public class TorsaToSignFixture : TorsaToFixture
    {
        public const string Model = "{\"defaultwidgetmodel\":[{\"tenant\":\"WKGRP\",\"model\":\"SELFWORKING\",\"initcatalog\":\"[backend].dbo\",\"initcatalogpds\":\"[backend].dbo\",\"family\":\"TRANSPORT\"}]}";
        public readonly SignComServer.SignComServer SignServer = new SignComServer.SignComServer("http://localhost:" + TestHost.FreePort() + "/");

        public TorsaToSignFixture() : base("SIGNTEST")
        {
            ClientConfig("SXSAPDSServer_priv", SignServer.Prefix.TrimEnd('/'));
            File.WriteAllText(Path.Combine(InstallPath, "dtspay_isocodes.xml"),
                "<parameters><isocurrencylist><currency code=\"EUR\" decimal=\"2\"><label lcid=\"1033\">Euro</label></currency></isocurrencylist></parameters>");
            TorsaTo.SIGN.DefaultWidgetModel = Model;
            Host(typeof(TorsaTo.SIGN), "DTSSIGN");
        }

        public static List<string> Names(object p_oList, string p_strField = "name")
        {
            var lstNames = new List<string>();
            foreach (Dictionary<string, object> oItem in (ArrayList)p_oList)
                lstNames.Add((string)oItem[p_strField]);
            lstNames.Sort();
            return lstNames;
        }

        public override void Dispose()
        {
            base.Dispose();
            SignServer.Dispose();
        }
    }

    public class TorsaToSignTests : IClassFixture<TorsaToSignFixture>
    {
        private readonly TorsaToSignFixture m_oSrv;

        public TorsaToSignTests(TorsaToSignFixture p_oFixture)
        {
            m_oSrv = p_oFixture;
        }

        private string AddFile(string p_strName)
        {
            m_oSrv.Grant(6891, true);
            var oRep = m_oSrv.Post("DTSSIGN/signaddsendfile", new { sessioncode = "BNP", connectioncode = "SCT", reference = p_strName, filename = p_strName + ".xml", filedatacompression = "None", filedata = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(p_strName + " " + Guid.NewGuid())) });
            Assert.Equal(0, TorsaToFixture.Error(oRep));
            return (string)oRep["id"];
        }

        private static object Refs(params string[] p_arrIds)
        {
            return Array.ConvertAll(p_arrIds, i => new { guid = i, reference = 0 });
        }

        private List<string> Listed(string p_strList)
        {
            var oRep = m_oSrv.Post("DTSSIGN/signfilelist", new { filter = new { typlist = p_strList } });
            Assert.Equal(0, TorsaToFixture.Error(oRep));
            return TorsaToSignFixture.Names(oRep["filelist"], "guid");
        }

        [Fact]
        public void FilesAddedAreListedToSignSignedSentFollowedAndMonitored()
        {
            foreach (int iRight in new[] { 6823, 6826, 6831, 6836, 6892, 6872 })
                m_oSrv.Grant(iRight, true);
            string strFirst = AddFile("first"), strSecond = AddFile("second");

            var oRep = m_oSrv.Post("DTSSIGN/signfilelist", new { filter = new { typlist = "TOSIGN" }, bGetFiltersList = true });
            Assert.Subset(new HashSet<string>(TorsaToSignFixture.Names(oRep["filelist"], "guid")), new HashSet<string> { strFirst, strSecond });
            // LCL only has a protocol without security (SEC_PROT = 0).
            Assert.Equal(new List<string> { "BNP", "SG" }, TorsaToSignFixture.Names(oRep["banks"]));

            Assert.Equal(0, TorsaToFixture.Error(m_oSrv.Post("DTSSIGN/signfilesign", new { references = Refs(strFirst, strSecond), pwd = "cGFzcw==" })));
            Assert.DoesNotContain(strFirst, Listed("TOSIGN"));
            Assert.Contains(strSecond, Listed("SIGNED"));
            Assert.Equal(0, TorsaToFixture.Error(m_oSrv.Post("DTSSIGN/signfilesend", new { references = Refs(strFirst, strSecond) })));

            oRep = m_oSrv.Post("DTSSIGN/signaddfollowfile", new { id = strFirst });
            Assert.Equal("SENT", oRep["state"]);
            oRep = m_oSrv.Post("DTSSIGN/signmonhstfile", new { filter = new { reference = (string)oRep["rid"] }, bGetFiltersList = true });
            Assert.Equal("SENT", ((Dictionary<string, object>)((ArrayList)oRep["hstfilelist"])[0])["status"]);
            Assert.Equal(new List<string> { "SAGE" }, TorsaToSignFixture.Names(oRep["clients"]));
        }

        [Fact]
        public void EbicsUserIdInitialisedIsListedWithItsCertificateAndContract()
        {
            m_oSrv.Grant(6808, true);
            m_oSrv.Grant(6809, true);
            string strCert = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
            Assert.Equal("INI", m_oSrv.Post("DTSSIGN/signcertificateebicssendh3k", new { partner = "BNP", service = "VIR160", client = "SAGE", userid = "IDEBICS1", cn = "SIGNCERT1", b64cert = strCert })["iniorh3k"]);

            var oRep = m_oSrv.Post("DTSSIGN/signcertificateebicslist");
            Assert.Equal(0, TorsaToFixture.Error(oRep));
            Assert.Contains("SIGNCERT1", ((ArrayList)oRep["certlist"]).Cast<Dictionary<string, object>>().Select(c => (string)((Dictionary<string, object>)c["cert"])["cn"]));
            Assert.Contains("\"vfs\":\"VIR160\",\"vc\":\"SAGE\"", (string)oRep["ebicscontractslist"]);
        }

        [Fact]
        public void BoardStatisticsCountTheFilesAddedInThePeriod()
        {
            m_oSrv.Grant(6840, true);
            Func<int> Volume = () => int.Parse((string)((Dictionary<string, object>)m_oSrv.Post("DTSSIGN/signboardstatvolume", new { type = "SIGN", period = "TODAY" })["data"])["nbfiles"]);
            Func<int> Graph = () => ((ArrayList)m_oSrv.Post("DTSSIGN/signboardstatgraph", new { type = "VOLNBFILESBANK", period = "THISMONTH" })["data"]).Cast<Dictionary<string, object>>()
                .Where(d => (string)d["group"] == "BNP" && (string)d["datecrea"] == DateTime.Today.ToString("yyyy-MM-dd")).Sum(d => int.Parse((string)d["nb"]));
            int iVolume = Volume(), iGraph = Graph();
            AddFile("stat1");
            AddFile("stat2");
            Assert.Equal(iVolume + 2, Volume());
            Assert.Equal(iGraph + 2, Graph());
        }

        [Fact]
        public void EachFileListNeedsItsOwnRight()
        {
            m_oSrv.Grant(6823, true);
            m_oSrv.Grant(6831, false);
            Assert.Equal(6831, TorsaToFixture.Error(m_oSrv.Post("DTSSIGN/signfilelist", new { filter = new { typlist = "SIGNED" } })));
        }

        [Fact]
        public void ArchivingAFileToSignNeedsTheRightOfTheListItComesFrom()
        {
            m_oSrv.Grant(6837, true);
            m_oSrv.Grant(6828, false);
            string strId = AddFile("archive");

            Assert.Equal(6828, TorsaToFixture.Error(m_oSrv.Post("DTSSIGN/signfilearchive", new { typlist = "TOSIGN", references = Refs(strId), arcflag = "2" })));
            Assert.Equal(0, TorsaToFixture.Error(m_oSrv.Post("DTSSIGN/signfilearchive", new { typlist = "SIGNED", references = Refs(strId), arcflag = "2" })));
        }

        [Fact]
        public void ASignatureServerRefusalIsReturnedWithItsDescription()
        {
            m_oSrv.Grant(6829, true);
            var oRep = m_oSrv.Post("DTSSIGN/signfileunlock", new { typlist = "TOSIGN", references = Refs(Guid.NewGuid().ToString()) });
            Assert.NotEqual(0, TorsaToFixture.Error(oRep));
            Assert.StartsWith("Unknown file", TorsaToFixture.Description(oRep));
        }

        [Fact]
        public void SignatoryAndGroupAreCreatedListedUpdatedAndDeleted()
        {
            for (int iRight = 6901; iRight <= 6910; iRight++)
                m_oSrv.Grant(iRight, true);
            Assert.Equal(0, TorsaToFixture.Error(m_oSrv.Post("DTSSIGN/signadmsignatorycreate", new { code = "SIGNER1", @params = new { expirdays = 10 } })));
            Assert.Equal(0, TorsaToFixture.Error(m_oSrv.Post("DTSSIGN/signadmsignatoryupdate", new { code = "SIGNER1", @params = new { expirdays = 20 } })));
            Assert.Equal(20, m_oSrv.Post("DTSSIGN/signadmsignatorygetdata", new { code = "SIGNER1" })["expirdays"]);
            Assert.Equal(0, TorsaToFixture.Error(m_oSrv.Post("DTSSIGN/signadmsignatorygrpcreate", new { groupcode = "GROUP1", signlist = new[] { new { signcode = "SIGNER1", security = "1", identification = "CN1" } } })));
            Assert.Equal(0, TorsaToFixture.Error(m_oSrv.Post("DTSSIGN/signadmsignatorygrpupdate", new { groupcode = "GROUP1", signlist = new[] { new { signcode = "SIGNER1", security = "2", identification = "CN1" } } })));
            var oGroups = m_oSrv.Post("DTSSIGN/signadmsignatorygrplist", new { filter = new { findgroupcode = "GROUP" } });
            var oGroup = (Dictionary<string, object>)((ArrayList)oGroups["signatorygrplist"])[0];
            Assert.Equal(2, ((Dictionary<string, object>)((ArrayList)oGroup["signers"])[0])["typesec"]);

            Assert.Equal(0, TorsaToFixture.Error(m_oSrv.Post("DTSSIGN/signadmsignatorygrpdelete", new { grouplist = new[] { "GROUP1" } })));
            Assert.Equal(0, TorsaToFixture.Error(m_oSrv.Post("DTSSIGN/signadmsignatorydelete", new { signlist = new[] { "SIGNER1" } })));
            Assert.Empty((ArrayList)m_oSrv.Post("DTSSIGN/signadmsignatorylist", new { filter = new { findsigncode = "SIGNER1" } })["signatorylist"]);
            Assert.Empty((ArrayList)m_oSrv.Post("DTSSIGN/signadmsignatorygrplist", new { filter = new { findgroupcode = "GROUP1" } })["signatorygrplist"]);
        }

        [Fact]
        public void AdministrationHistoryListsWhatWasDoneOnTheFiles()
        {
            m_oSrv.Grant(6971, true);
            AddFile("history");
            var oRep = m_oSrv.Post("DTSSIGN/signadmhstlist", new { sortedColumn = "ID", sortOrder = "DESC", pageSize = 10, currentPage = 1 });
            Assert.Equal(0, TorsaToFixture.Error(oRep));
            Assert.Contains("addfile", TorsaToSignFixture.Names(oRep["list"], "command"));
        }

        [Fact]
        public void AFailedWorkgroupLookupDoesNotBreakTheNextCall()
        {
            m_oSrv.Grant(6823, true);
            // A fresh start of the service program whose workgroup has no signature catalog: no
            // default model and no PDS data link.
            var oCache = (System.Collections.IDictionary)typeof(TorsaTo.SIGN).GetField("m_dicWidgetInfo", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            oCache.Remove(m_oSrv.Workgroup);
            TorsaTo.SIGN.DefaultWidgetModel = "";
            remoteclient.IXDLOCOM oXdlo = new remoteclient.CDComXDLO().GetRemoteXDLO();
            oXdlo.GetDLGroups().Find(m_oSrv.Workgroup).GetDataLinks().Remove("PDS");
            string strBody;
            try
            {
                Assert.NotEqual(System.Net.HttpStatusCode.OK, m_oSrv.Status("DTSSIGN/signfilelist", new { filter = new { typlist = "TOSIGN" } }, true, out strBody));
            }
            finally
            {
                oXdlo.GetDLGroups().Find(m_oSrv.Workgroup).GetDataLinks().AddNew("PDS", "SQLOLEDB", "127.0.0.1", "backend").GetDBAccounts().AddNew("dbo", "backend", "backend", remoteclient.enAuthorizationType.enAuthtypeDBMS);
                oXdlo.CloseSession();
                TorsaTo.SIGN.DefaultWidgetModel = TorsaToSignFixture.Model;
            }
            Assert.Equal(0, TorsaToFixture.Error(m_oSrv.Post("DTSSIGN/signfilelist", new { filter = new { typlist = "TOSIGN" } })));
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Web.Script.Serialization;
using Xunit;

namespace BackEnd.Tests
{
    // SIGN service (/DTSSIGN) hosted in-process as the service program hosts it: the workgroup's
    // catalogs come from the default widget model the service program sets from its settings, the
    // signature server is a local listener named in Belmemex.client.dll.config of the install path,
    // the filter lists come from the protocol tables of db/parts/020_SIGN.sql.
    public class TorsaToSignFixture : TorsaToFixture
    {
        public readonly StandInServer SignServer = new StandInServer();

        public TorsaToSignFixture() : base("SIGNTEST")
        {
            ClientConfig("SXSAPDSServer_priv", SignServer.Url);
            File.WriteAllText(Path.Combine(InstallPath, "dtspay_isocodes.xml"),
                "<parameters><isocurrencylist><currency code=\"EUR\" decimal=\"2\"><label lcid=\"1033\">Euro</label></currency></isocurrencylist></parameters>");
            TorsaTo.SIGN.DefaultWidgetModel = "{\"defaultwidgetmodel\":[{\"tenant\":\"" + Workgroup + "\",\"model\":\"SELFWORKING\",\"initcatalog\":\"backend\",\"initcatalogpds\":\"backend\",\"family\":\"TRANSPORT\"}]}";
            Host(typeof(TorsaTo.SIGN), "DTSSIGN");
        }

        public static List<string> Names(object p_oList)
        {
            var lstNames = new List<string>();
            foreach (Dictionary<string, object> oItem in (ArrayList)p_oList)
                lstNames.Add((string)oItem["name"]);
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

        private static object Refs(int p_iReference)
        {
            return new[] { new { guid = "9ea9d1a5-3d51-444e-b540-b247ab595c59", reference = p_iReference } };
        }

        [Fact]
        public void FilesToSignComeFromTheSignatureServerWithTheFilterListsOfTheSecuredProtocols()
        {
            m_oSrv.Grant(6823, true);
            m_oSrv.SignServer.Reply("/PDSPROD/filelist", 200, "OK", "{\"filelist\":[{\"guid\":\"g1\",\"reference\":\"12\",\"bank\":\"BNP\"}],\"totalRecords\":1,\"error\":{\"number\":0,\"description\":\"\"}}");

            var oRep = m_oSrv.Post("DTSSIGN/signfilelist", new { filter = new { typlist = "TOSIGN" }, bGetFiltersList = true });

            Assert.Equal(0, TorsaToFixture.Error(oRep));
            Assert.Equal(1, oRep["totalRecords"]);
            Assert.Equal("12", ((Dictionary<string, object>)((ArrayList)oRep["filelist"])[0])["reference"]);
            // LCL only has a protocol without security (SEC_PROT = 0).
            Assert.Equal(new List<string> { "BNP", "SG" }, TorsaToSignFixture.Names(oRep["banks"]));
            Assert.Equal(new List<string> { "SCT", "SDD" }, TorsaToSignFixture.Names(oRep["services"]));

            string[] aSent = m_oSrv.SignServer.LastReceived("/PDSPROD/filelist");
            Assert.Equal(m_oSrv.User, aSent[1]);
            var oSent = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(aSent[2]);
            Assert.Equal(false, ((Dictionary<string, object>)oSent["widgetparams"])["isuserferate"]);
        }

        [Fact]
        public void EachFileListNeedsItsOwnRightAndTheServerIsNotCalledWithoutIt()
        {
            m_oSrv.Grant(6823, true);
            m_oSrv.Grant(6831, false);
            int iCalls = m_oSrv.SignServer.Count;

            var oRep = m_oSrv.Post("DTSSIGN/signfilelist", new { filter = new { typlist = "SIGNED" } });

            Assert.Equal(6831, TorsaToFixture.Error(oRep));
            Assert.Equal(iCalls, m_oSrv.SignServer.Count);
        }

        [Fact]
        public void SigningAFileSendsItsReferencesAndPasswordToTheSignatureServer()
        {
            m_oSrv.Grant(6826, true);
            m_oSrv.SignServer.Reply("/PDSPROD/filesign", 200, "OK", "{\"error\":{\"number\":12,\"description\":\"Wrong password\"}}");

            var oRep = m_oSrv.Post("DTSSIGN/signfilesign", new { references = Refs(12), pwd = "cGFzcw==" });

            Assert.Equal(12, TorsaToFixture.Error(oRep));
            Assert.Equal("Wrong password", TorsaToFixture.Description(oRep));
            var oSent = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(m_oSrv.SignServer.LastReceived("/PDSPROD/filesign")[2]);
            Assert.Equal("cGFzcw==", oSent["pwd"]);
            Assert.Equal(12, ((Dictionary<string, object>)((ArrayList)oSent["references"])[0])["reference"]);
        }

        [Fact]
        public void ArchivingAFileToSignNeedsTheRightOfTheListItComesFrom()
        {
            m_oSrv.Grant(6837, true);
            m_oSrv.Grant(6828, false);

            Assert.Equal(6828, TorsaToFixture.Error(m_oSrv.Post("DTSSIGN/signfilearchive", new { typlist = "TOSIGN", references = Refs(13), arcflag = "2" })));
            Assert.Equal(0, TorsaToFixture.Error(m_oSrv.Post("DTSSIGN/signfilearchive", new { typlist = "SIGNED", references = Refs(13), arcflag = "2" })));
        }

        [Fact]
        public void ASignatureServerFailureIsReturnedWithItsStatusDescription()
        {
            m_oSrv.Grant(6829, true);
            m_oSrv.SignServer.Reply("/PDSPROD/fileunlock", 503, "Signature server stopped", "");

            var oRep = m_oSrv.Post("DTSSIGN/signfileunlock", new { typlist = "TOSIGN", references = Refs(14) });

            Assert.NotEqual(0, TorsaToFixture.Error(oRep));
            Assert.EndsWith("[Signature server stopped]", TorsaToFixture.Description(oRep));
        }

        [Fact]
        public void FileHistoryOfTheMonitorListsTheEntitiesOfTheSecuredProtocols()
        {
            m_oSrv.Grant(6872, true);
            m_oSrv.SignServer.Reply("/PDSPROD/hstfilelist", 200, "OK", "{\"hstfilelist\":[{\"reference\":\"15\",\"status\":\"SENT\"}],\"totalRecords\":1,\"error\":{\"number\":0,\"description\":\"\"}}");

            var oRep = m_oSrv.Post("DTSSIGN/signmonhstfile", new { filter = new { reference = "15" }, bGetFiltersList = true });

            Assert.Equal(0, TorsaToFixture.Error(oRep));
            Assert.Equal("SENT", ((Dictionary<string, object>)((ArrayList)oRep["hstfilelist"])[0])["status"]);
            Assert.Equal(new List<string> { "SAGE" }, TorsaToSignFixture.Names(oRep["clients"]));
        }

        [Fact]
        public void AdministrationCurrencyListComesFromTheSignatureServerAdministration()
        {
            m_oSrv.Grant(6941, true);
            m_oSrv.SignServer.Reply("/PDSADMIN/curlist", 200, "OK", "{\"currencies\":[{\"name\":\"EUR\",\"desc\":\"Euro\",\"nbdec\":2}],\"error\":{\"number\":0,\"description\":\"\"}}");

            var oRep = m_oSrv.Post("DTSSIGN/signadmcurlist", null);

            Assert.Equal(0, TorsaToFixture.Error(oRep));
            Assert.Equal(new List<string> { "EUR" }, TorsaToSignFixture.Names(oRep["currencies"]));
        }
    }
}

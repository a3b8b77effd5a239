using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using Xunit;

namespace BackEnd.Tests
{
    // TRANSPORT service (/LORDENEX) hosted in-process as the service program hosts it: the
    // workgroup's BCP data link comes from a data-link store of the run, the communication server
    // is a local listener named in Belmemex.client.dll.config of the install path, and the
    // history widget's queries come from its model in dts_profilswidget.xml.
    public class TorsaToTransportFixture : TorsaToFixture
    {
        public readonly StandInServer ComServer = new StandInServer();

        private static string B64(string p_strSql)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(p_strSql));
        }

        public TorsaToTransportFixture() : base("TRSTEST")
        {
            // Data link BCP of the workgroup (the store starts with the workgroup): the transport catalog.
            remoteclient.IXDLOCOM oXdlo = new remoteclient.CDComXDLO().GetRemoteXDLO();
            remoteclient.IDataLink oLink = oXdlo.GetDLGroups().Find(Workgroup).GetDataLinks().AddNew("BCP", "SQLOLEDB", "127.0.0.1", "backend");
            oLink.GetDBAccounts().AddNew("dbo", "backend", "backend", remoteclient.enAuthorizationType.enAuthtypeDBMS);
            oXdlo.CloseSession();

            // History model of the FRPCOM profile, SELFWORKING account restriction.
            string strSelect = B64("SELECT REFH FROM HST_HST WHERE 1 = 0");
            string strModel = "<widget n=\"TRSPRTHST\"><model m=\"FRPCOM\">"
                + "<security s=\"SELFWORKING\"><account><pay>" + B64("ACCOUNT") + "</pay><stmt>" + B64("ACCOUNT") + "</stmt></account></security>"
                + "<listsec><pay><sql>" + strSelect + "</sql></pay><payrem><sql>" + strSelect + "</sql></payrem><paytrn>" + strSelect + "</paytrn>"
                + "<stmt><sql>" + strSelect + "</sql></stmt><stmtrem><sql>" + strSelect + "</sql></stmtrem><stmttrn>" + strSelect + "</stmttrn></listsec>"
                + "<edition><pay>" + B64("SELECT CLINT_PROJET, CLINT_VISU, FILECONTENT FROM HST_HST WHERE SENS = 0 AND REFH = '$REF$'") + "</pay>"
                + "<stmt>" + B64("SELECT CLINT_PROJET, CLINT_VISU, FILECONTENT FROM HST_HST WHERE SENS = 1 AND REFH = '$REF$'") + "</stmt></edition>"
                + "<relaunch><pay>" + strSelect + "</pay><stmt>" + strSelect + "</stmt></relaunch>"
                + "<data><service>" + strSelect + "</service><entity>" + strSelect + "</entity></data>"
                + "</model></widget>";
            File.WriteAllText(Path.Combine(InstallPath, "dts_profilswidget.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><widgets>" + strModel + "</widgets>");

            ClientConfig("SXSABCPServer_priv", ComServer.Url);
            Host(typeof(TorsaTo.TRANSPORT), "LORDENEX");
        }

        public override void Dispose()
        {
            base.Dispose();
            ComServer.Dispose();
        }
    }

    public class TorsaToTransportTests : IClassFixture<TorsaToTransportFixture>
    {
        private readonly TorsaToTransportFixture m_oSrv;

        public TorsaToTransportTests(TorsaToTransportFixture p_oFixture)
        {
            m_oSrv = p_oFixture;
        }

        private static readonly object s_oSendFile = new { sessioncode = "BNP", connectioncode = "SCT", reference = "ref 1", filename = "sct.xml", filedatacompression = "None", filedata = "QUJD" };

        [Fact]
        public void SendFileGoesToTheCommunicationServerFrontOffice()
        {
            m_oSrv.Grant(6646, true);
            m_oSrv.ComServer.Reply("/BCPPROD/sendfile", 200, "OK", "{\"error\":{\"number\":0,\"description\":\"\"},\"id\":\"37166A42-B400-4672-9F4B-54065E3825DC\"}");

            var oRep = m_oSrv.Post("LORDENEX/trsprtsendfile", s_oSendFile);

            Assert.Equal(0, TorsaToFixture.Error(oRep));
            Assert.Equal("37166A42-B400-4672-9F4B-54065E3825DC", oRep["id"]);
            string[] aSent = m_oSrv.ComServer.LastReceived("/BCPPROD/sendfile");
            Assert.Equal(m_oSrv.User, aSent[1]);
            var oSent = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(aSent[2]);
            Assert.Equal("sct.xml", oSent["filename"]);
            // The widget parameters of the user travel with the request.
            Assert.False((bool)((Dictionary<string, object>)oSent["widgetparams"])["isuserferate"]);
        }

        [Fact]
        public void SendFileWithoutTheRightIsRefusedBeforeAnyServerCall()
        {
            m_oSrv.Grant(6646, false);
            int iCalls = m_oSrv.ComServer.Count;
            var oRep = m_oSrv.Post("LORDENEX/trsprtsendfile", s_oSendFile);
            Assert.Equal(6646, TorsaToFixture.Error(oRep));
            Assert.Equal(iCalls, m_oSrv.ComServer.Count);
        }

        [Fact]
        public void CommunicationServerErrorComesBackInTheReply()
        {
            m_oSrv.Grant(6643, true);
            // The server fails: the transport error is reported, not thrown.
            m_oSrv.ComServer.Reply("/BCPPROD/comlist", 503, "Communication server stopped", "");
            var oRep = m_oSrv.Post("LORDENEX/trsprtcomlist/PAY", new { });
            Assert.NotEqual(0, TorsaToFixture.Error(oRep));
        }

        [Fact]
        public void HistoryEditionGivesThePaymentFileOfTheReference()
        {
            m_oSrv.Grant(6605, true);
            var oRep = m_oSrv.Post("LORDENEX/hstedition", new { type = "PAY", reference = "R240101-100000-001" });
            Assert.Equal(0, TorsaToFixture.Error(oRep));
            Assert.Equal("SCT file content", Encoding.UTF8.GetString(Convert.FromBase64String((string)oRep["file"])));

            // The reference is a payment: the statement edition finds no file.
            m_oSrv.Grant(6608, true);
            oRep = m_oSrv.Post("LORDENEX/hstedition", new { type = "STMT", reference = "R240101-100000-001" });
            Assert.Equal("", oRep["file"]);
        }

        [Fact]
        public void HistoryEditionNeedsTheEditionRightOfItsSide()
        {
            m_oSrv.Grant(6605, false);
            Assert.Equal(6605, TorsaToFixture.Error(m_oSrv.Post("LORDENEX/hstedition", new { type = "PAY", reference = "R240101-100000-001" })));
        }

        // Runs one statement on the workgroup's database with ? parameters (test data of a test).
        private static void Sql(string p_strSql, params object[] p_arrParams)
        {
            var oCnx = new ADODB.Connection();
            oCnx.Open("Provider=SQLOLEDB;Data Source=127.0.0.1;Initial Catalog=backend;User ID=backend;Password=backend", "", "", -1);
            try
            {
                object oAffected;
                new ADODB.Command { ActiveConnection = oCnx, CommandText = p_strSql }.Execute(out oAffected, p_arrParams);
            }
            finally { oCnx.Close(); }
        }

        private static void Ok(Dictionary<string, object> p_oRep)
        {
            Assert.True(TorsaToFixture.Error(p_oRep) == 0, TorsaToFixture.Description(p_oRep));
        }

        private static List<Dictionary<string, object>> Items(Dictionary<string, object> p_oRep, string p_strList)
        {
            var lstItems = new List<Dictionary<string, object>>();
            foreach (object oItem in (ArrayList)p_oRep[p_strList])
                lstItems.Add((Dictionary<string, object>)oItem);
            return lstItems;
        }

        [Fact]
        public void BoardIsCreatedListedLaidOutAndDeleted()
        {
            foreach (int iRight in new[] { 6631, 6633, 6635, 6636, 6637 })
                m_oSrv.Grant(iRight, true);
            var oRep = m_oSrv.Post("LORDENEX/trsprtboardcreate", new { description = "Board 'one'", isdefault = "1", evtperiod = "THISMONTH", evtnbpaysuccess = "1" });
            Ok(oRep);
            string strId = (string)oRep["id"];

            oRep = m_oSrv.Post("LORDENEX/trsprtboardlayout", new { id = strId, layout = new[] { new { i = "EVTNBPAYSUCCESS", x = 0, y = 1, w = 2, h = 3 } } });
            Ok(oRep);
            oRep = m_oSrv.Post("LORDENEX/trsprtboardlist");
            Ok(oRep);
            var oBoard = Items(oRep, "boards").Find(b => (string)b["id"] == strId);
            Assert.Equal("Board 'one'", oBoard["description"]);
            Assert.Equal("1", oBoard["isdefault"]);
            Assert.Equal("THISMONTH", oBoard["evtperiod"]);
            Assert.Equal("1", oBoard["evtnbpaysuccess"]);
            Assert.Equal("LAST12MONTHS", oBoard["statevolnbpaybankperiod"]);
            Assert.Equal(3, Convert.ToInt32(((Dictionary<string, object>)((ArrayList)oBoard["layout"])[0])["h"]));

            oRep = m_oSrv.Post("LORDENEX/trsprtboardupdate", new { id = strId, isdefault = "0", evtperiod = "TODAY" });
            Ok(oRep);
            oBoard = Items(m_oSrv.Post("LORDENEX/trsprtboardlist"), "boards").Find(b => (string)b["id"] == strId);
            Assert.Equal("0", oBoard["isdefault"]);
            Assert.Equal("TODAY", oBoard["evtperiod"]);

            Assert.Equal(0, TorsaToFixture.Error(m_oSrv.Post("LORDENEX/trsprtboarddelete", new { idlist = new[] { strId } })));
            Assert.DoesNotContain(Items(m_oSrv.Post("LORDENEX/trsprtboardlist"), "boards"), b => (string)b["id"] == strId);
        }

        [Fact]
        public void BoardStatisticsCountTheTransfersOfThePeriod()
        {
            m_oSrv.Grant(6631, true);
            string strRef = "R" + DateTime.Now.ToString("yyMMdd-HHmmss") + "-9";
            Sql("INSERT INTO HST_HST (REFH, CNAME, PNAME, FNAME, DATEH, SENS, TYPEH) VALUES (?, 'SAGE', 'BNPSTAT', 'SCT', ?, 0, 0)", strRef, DateTime.Now);
            try
            {
                var oRep = m_oSrv.Post("LORDENEX/trsprtboardstatvolume", new { type = "PAYSUCCESS", period = "TODAY" });
                Ok(oRep);
                Assert.Equal("1", ((Dictionary<string, object>)oRep["data"])["nbfiles"]);
                oRep = m_oSrv.Post("LORDENEX/trsprtboardstatvolume", new { type = "STMTSUCCESS", period = "TODAY" });
                Assert.Equal("0", ((Dictionary<string, object>)oRep["data"])["nbfiles"]);

                oRep = m_oSrv.Post("LORDENEX/trsprtboardstatgraph", new { type = "REPPAYBANK", period = "THISMONTH" });
                Ok(oRep);
                var oPoint = Items(oRep, "data").Find(d => (string)d["group"] == "BNPSTAT");
                Assert.Equal("1", oPoint["nb"]);
                Assert.Equal(DateTime.Today.ToString("d", System.Globalization.CultureInfo.InvariantCulture), oPoint["dateorservice"]);
                oRep = m_oSrv.Post("LORDENEX/trsprtboardstatgraph", new { type = "REPFILESSERVBANK", period = "THISMONTH" });
                Assert.Equal("0SCT", Items(oRep, "data").Find(d => (string)d["group"] == "BNPSTAT")["dateorservice"]);
            }
            finally
            {
                Sql("DELETE FROM HST_HST WHERE REFH = ?", strRef);
            }
        }
        // The administration operations are for users of the administrator security level.
        private void Administrator(bool p_bAdmin)
        {
            Sql("UPDATE UM_USERS SET SECURITY_LEVEL = ? WHERE USER_CODE = ?", p_bAdmin ? 2 : 1, m_oSrv.User);
        }

        [Fact]
        public void AdministrationServiceFilesComeFromTheServerAndTheirFiltersFromTheCatalog()
        {
            m_oSrv.Grant(6672, true);
            m_oSrv.ComServer.Reply("/BCPADMIN/servicefiles", 200, "OK", "{\"error\":{\"number\":0,\"description\":\"\"},\"totalRecords\":1,\"filelist\":[{}]}");
            Administrator(true);
            try
            {
                var oRep = m_oSrv.Post("LORDENEX/trsprtadmrefservicefiles", new { filter = new { }, bGetCount = true, bGetFiltersList = true });
                Ok(oRep);
                Assert.Equal(1, Convert.ToInt32(oRep["totalRecords"]));
                string[] aSent = m_oSrv.ComServer.LastReceived("/BCPADMIN/servicefiles");
                Assert.Equal(m_oSrv.User, aSent[1]);
                Assert.Equal(true, new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(aSent[2])["bGetCount"]);
                // Partners and clients having a service, from the transport catalog.
                Assert.Equal(new[] { "BNP", "LCL", "SG" }, Items(oRep, "partners").ConvertAll(p => (string)p["name"]).OrderBy(n => n));
                Assert.Contains(Items(oRep, "clients"), c => (string)c["name"] == "SAGE" && (string)c["description"] == "Sage SAS");
            }
            finally
            {
                Administrator(false);
            }
        }

        [Fact]
        public void AdministrationIsRefusedToAStandardUserBeforeAnyServerCall()
        {
            m_oSrv.Grant(6672, true);
            int iCalls = m_oSrv.ComServer.Count;
            var oRep = m_oSrv.Post("LORDENEX/trsprtadmrefservicefiles", new { filter = new { } });
            Assert.Equal("Standard users are not allowed for Administration", TorsaToFixture.Description(oRep));
            Assert.Equal(iCalls, m_oSrv.ComServer.Count);
        }
    }
}

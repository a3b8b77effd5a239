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
    // workgroup's transport catalog comes from the default widget model the service program sets
    // from its settings, the communication server is the stand-in (stubs/SignComServer) named in
    // Belmemex.client.dll.config of the install path, and the history and contract widgets' queries
    // come from their models in the shipped dts_profilswidget.xml.
    public class TorsaToTransportFixture : TorsaToFixture
    {
        public readonly SignComServer.SignComServer ComServer = new SignComServer.SignComServer("http://localhost:" + TestHost.FreePort() + "/");

        public TorsaToTransportFixture() : base("TRSTEST")
        {
            // The widget models and the currency list (history amounts) shipped with the service
            // program (install/ of 021).
            foreach (string strFile in new[] { "dts_profilswidget.xml", "dtspay_isocodes.xml" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "install", strFile), Path.Combine(InstallPath, strFile), true);

            ClientConfig("SXSABCPServer_priv", ComServer.Prefix.TrimEnd('/'));
            TorsaTo.TRANSPORT.DefaultWidgetModel = TorsaToSignFixture.Model;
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

        private static object SendFile()
        {
            return new { sessioncode = "BNP", connectioncode = "SCT", reference = "ref 1", filename = "sct.xml", filedatacompression = "None", filedata = Convert.ToBase64String(Encoding.UTF8.GetBytes("SCT " + Guid.NewGuid())) };
        }

        [Fact]
        public void FileSentIsFollowedListedAndReceived()
        {
            foreach (int iRight in new[] { 6643, 6646, 6710 })
                m_oSrv.Grant(iRight, true);
            object oFile = SendFile();
            var oRep = m_oSrv.Post("LORDENEX/trsprtsendfile", oFile);
            Ok(oRep);
            string strId = (string)oRep["id"];

            Assert.Equal("SENT", m_oSrv.Post("LORDENEX/trsprtfollowfile", new { id = strId })["state"]);
            Assert.Contains(Items(m_oSrv.Post("LORDENEX/trsprtcomlist/PAY", new { filter = new { searchservice = "SCT" } }), "comlist"), c => (string)c["fileid"] == strId);
            oRep = m_oSrv.Post("LORDENEX/trsprtgetfilereceived", new { idjob = strId, fileformat = "STANDARD" });
            Assert.Equal(oFile.GetType().GetProperty("filedata").GetValue(oFile), oRep["file"]);
            Assert.Equal("RECEIVED", m_oSrv.Post("LORDENEX/trsprtfollowfile", new { id = strId })["state"]);
        }

        [Fact]
        public void SendFileWithoutTheRightIsRefused()
        {
            m_oSrv.Grant(6646, false);
            Assert.Equal(6646, TorsaToFixture.Error(m_oSrv.Post("LORDENEX/trsprtsendfile", SendFile())));
        }

        [Fact]
        public void CommunicationServerErrorComesBackInTheReply()
        {
            m_oSrv.Grant(6643, true);
            var oRep = m_oSrv.Post("LORDENEX/trsprtfollowfile", new { id = Guid.NewGuid().ToString() });
            Assert.StartsWith("Unknown file", TorsaToFixture.Description(oRep));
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

        private static long Count(string p_strSql, params object[] p_arrParams)
        {
            var oCnx = new ADODB.Connection();
            oCnx.Open("Provider=SQLOLEDB;Data Source=127.0.0.1;Initial Catalog=backend;User ID=backend;Password=backend", "", "", -1);
            try
            {
                object oAffected;
                return Convert.ToInt64(new ADODB.Command { ActiveConnection = oCnx, CommandText = p_strSql }.Execute(out oAffected, p_arrParams).Fields[0].Value);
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
            // Its elements and their settings go with it (foreign keys of the schema).
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM BCPDASHBOARDELMNT WHERE ID_DASHB = ?", long.Parse(strId)));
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
        [Fact]
        public void HistoryListsFilesRemittancesTransactionsAndRelaunches()
        {
            foreach (int iRight in new[] { 6604, 6606 })
                m_oSrv.Grant(iRight, true);
            string strFile = "F" + Guid.NewGuid().ToString("N"), strRef = "R" + DateTime.Now.ToString("yyMMdd-HHmmss") + "-8";
            Sql("INSERT INTO HST_FILE (FILE_ID, SENS, REFERENCE, SERVICE, PARTNER, CLIENT, PROTOCOL, STATUS_CODE, STATUSLIST, ACCOUNTLIST, DATEEXECLIST, AMOUNTLIST, NBREM, NBTRN) "
                + "VALUES (?, 0, ?, 'SCT', 'BNP', 'SAGE', 8192, 'SENT', '2026-12-19 09:00:00~SENT', 'FR76001', '2026-12-20', '1234.5~EUR', 1, 1)", strFile, strRef);
            Sql("INSERT INTO HST_REM (FILE_ID, HPNUM, REFERENCE, ACCOUNTLIST, NBTRN) VALUES (?, '1', 'REM 1', 'FR76001', 1)", strFile);
            Sql("INSERT INTO HST_TRN (FILE_ID, HPNUM, POSITION, ACCOUNT, AMOUNT, CURRENCY, REFERENCE, URGENT, DATEEXEC) VALUES (?, '1', 1, 'FR76001', 1234.5, 'EUR', 'TRN 1', '0', '2026-12-20')", strFile);
            try
            {
                var oRep = m_oSrv.Post("LORDENEX/hstpaylist", new { filter = new { searchservice = "SCT", searchstatus = "SENT" }, bGetCount = true });
                Ok(oRep);
                var oHst = Items(oRep, "hstlist").Find(h => (string)h["fileid"] == strFile);
                Assert.Equal("ebics", oHst["protocol"]);
                Assert.Equal("SENT", ((Dictionary<string, object>)((ArrayList)oHst["statuslist"])[0])["code"]);
                Assert.Equal("REM 1", Items(m_oSrv.Post("LORDENEX/hstpayremlist", new { filter = new { searchfileid = strFile } }), "hstremlist")[0]["reference"]);
                Assert.Equal("TRN 1", Items(m_oSrv.Post("LORDENEX/hstpaytrnlist", new { filter = new { searchfileid = strFile } }), "hsttrnlist")[0]["reference"]);

                Ok(m_oSrv.Post("LORDENEX/hstrelaunch", new { type = "PAY", listref = new[] { strRef } }));
                Assert.Equal(1L, Count("SELECT COUNT(*) FROM HST_FILE WHERE FILE_ID = ? AND STATUS_CODE = 'RELAUNCH'", strFile));
            }
            finally
            {
                Sql("DELETE FROM HST_TRN WHERE FILE_ID = ?", strFile);
                Sql("DELETE FROM HST_REM WHERE FILE_ID = ?", strFile);
                Sql("DELETE FROM HST_FILE WHERE FILE_ID = ?", strFile);
            }
        }

        [Fact]
        public void HistoryFilterListsGiveTheEntitiesAndTheServicesOfTheirSide()
        {
            foreach (int iRight in new[] { 6604, 6607 })
                m_oSrv.Grant(iRight, true);
            string strPay = "F" + Guid.NewGuid().ToString("N"), strStmt = "F" + Guid.NewGuid().ToString("N");
            Sql("INSERT INTO HST_FILE (FILE_ID, SENS, SERVICE, PARTNER, CLIENT) VALUES (?, 0, 'SCT', 'BNP', 'SAGE'), (?, 1, 'CAMT53', 'BNP', 'ACME')", strPay, strStmt);
            try
            {
                var oRep = m_oSrv.Post("LORDENEX/hstpaylist", new { bGetFiltersList = true });
                Ok(oRep);
                Assert.Equal("Sage SAS", Items(oRep, "entitylist").Find(e => (string)e["name"] == "SAGE")["description"]);
                Assert.Contains(Items(oRep, "entitylist"), e => (string)e["name"] == "ACME");
                Assert.Equal("SEPA credit transfer", Items(oRep, "servicelist").Find(e => (string)e["name"] == "SCT")["description"]);
                Assert.DoesNotContain(Items(oRep, "servicelist"), e => (string)e["name"] == "CAMT53");
                oRep = m_oSrv.Post("LORDENEX/hststmtlist", new { bGetFiltersList = true });
                Ok(oRep);
                var lstServices = Items(oRep, "servicelist").Select(e => (string)e["name"]).ToList();
                Assert.Contains("CAMT53", lstServices);
                Assert.DoesNotContain("SCT", lstServices);
            }
            finally
            {
                Sql("DELETE FROM HST_FILE WHERE FILE_ID IN (?, ?)", strPay, strStmt);
            }
        }

        private static string Gzip64(object p_oData)
        {
            var oOut = new MemoryStream();
            using (var oZip = new System.IO.Compression.GZipStream(oOut, System.IO.Compression.CompressionMode.Compress))
            {
                byte[] arrJson = Encoding.UTF8.GetBytes(new JavaScriptSerializer().Serialize(p_oData));
                oZip.Write(arrJson, 0, arrJson.Length);
            }
            return Convert.ToBase64String(oOut.ToArray());
        }

        [Fact]
        public void BankContractIsCreatedListedReadValidatedAndDeleted()
        {
            foreach (int iRight in new[] { 6623, 6624, 6625, 6626 })
                m_oSrv.Grant(iRight, true);
            string strClient = "C" + Guid.NewGuid().ToString("N").Substring(0, 7);
            var oKey = new { client = strClient, partner = "BNP", protocol = "ebics" };
            var oContact = new { name = "Ann", phone = "01", mail = "ann@example.com" };
            var oCntr = new
            {
                common = new { label = "Contract 'one'", reference = "REF1", client = new { code = strClient, contact = oContact }, partner = new { code = "BNP", contact = oContact }, protocol = "ebics", protversion = "H004", signdate = "2026-12-01" },
                ebics = new
                {
                    ids = new { hostid = "HOST", url = "https://ebics.example/", partnerid = "PART", userid = "USER" },
                    services = new[] { new { code = "SCT", type = "0", format = "pain.001.001.03", signmode = 1 } },
                    signusers = new[] { new { code = m_oSrv.User, userid = "SIG1,SIG2" } }
                }
            };
            Ok(m_oSrv.Post("LORDENEX/bankcntrcreate", new { cntrdata = Gzip64(oCntr), cntrprot = "ebics" }));
            try
            {
                var oItem = Items(m_oSrv.Post("LORDENEX/bankcntrlist", new { filter = new { filterclient = strClient } }), "bankcntrlist").Single();
                Assert.Equal("Contract 'one'", oItem["cntlabel"]);
                Assert.Equal(new object[] { "SCT" }, ((ArrayList)oItem["listsrvc"]).ToArray());
                Assert.Equal(new object[] { m_oSrv.User }, ((ArrayList)oItem["listsign"]).ToArray());

                var oRep = m_oSrv.Post("LORDENEX/bankcntrupdategetdata", oKey);
                Ok(oRep);
                string strData;
                using (var oZip = new System.IO.Compression.GZipStream(new MemoryStream(Convert.FromBase64String((string)oRep["cntrdata"])), System.IO.Compression.CompressionMode.Decompress))
                    strData = new StreamReader(oZip, Encoding.UTF8).ReadToEnd();
                Assert.Contains("\"hostid\":\"HOST\"", strData);
                Assert.Contains("\"userid\":\"SIG1,SIG2\"", strData);

                Ok(m_oSrv.Post("LORDENEX/bankcntrvalid", new { validcntr = new[] { new { client = strClient, partner = "BNP", protocol = "ebics", opposition = "1" } } }));
                oItem = Items(m_oSrv.Post("LORDENEX/bankcntrlist", new { filter = new { filterclient = strClient } }), "bankcntrlist").Single();
                Assert.Equal(new object[] { "OPPOSITION" }, ((ArrayList)oItem["liststatus"]).ToArray());
            }
            finally
            {
                Ok(m_oSrv.Post("LORDENEX/bankcntrdelete", new { deletecntr = new[] { oKey } }));
            }
            Assert.Empty(Items(m_oSrv.Post("LORDENEX/bankcntrlist", new { filter = new { filterclient = strClient } }), "bankcntrlist"));
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM BCPCNTRSIGN WHERE CODCLIENT = ?", strClient));
        }

        // The administration operations are for users of the administrator security level.
        private void Administrator(bool p_bAdmin)
        {
            Sql("UPDATE UM_USERS SET SECURITY_LEVEL = ? WHERE USER_CODE = ?", p_bAdmin ? 2 : 1, m_oSrv.User);
        }

        [Fact]
        public void AdministrationServiceFilesTakeTheirFiltersFromTheCatalog()
        {
            m_oSrv.Grant(6672, true);
            Administrator(true);
            try
            {
                var oRep = m_oSrv.Post("LORDENEX/trsprtadmrefservicefiles", new { filter = new { }, bGetCount = true, bGetFiltersList = true });
                Ok(oRep);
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
        public void SessionAndClientAreCreatedListedUpdatedAndDeleted()
        {
            foreach (int iRight in new[] { 6661, 6662, 6663, 6664, 6665, 7001, 7002, 7003, 7004 })
                m_oSrv.Grant(iRight, true);
            Administrator(true);
            try
            {
                Ok(m_oSrv.Post("LORDENEX/trsprtadmsessave", new { session = "SESS1", label = "Session one" }));
                Ok(m_oSrv.Post("LORDENEX/trsprtadmsessave", new { session = "SESS1", label = "Session 1" }));
                Assert.Equal("Session 1", Items(m_oSrv.Post("LORDENEX/trsprtadmseslist"), "list").Find(i => (string)i["alias"] == "SESS1")["label"]);
                Ok(m_oSrv.Post("LORDENEX/trsprtadmsesdel", new { sessions = new[] { "SESS1" } }));
                Assert.DoesNotContain(Items(m_oSrv.Post("LORDENEX/trsprtadmseslist"), "list"), i => (string)i["alias"] == "SESS1");

                Ok(m_oSrv.Post("LORDENEX/trsprtadmrefclientcreate", new { alias = "CLI1", description = "Client one" }));
                Ok(m_oSrv.Post("LORDENEX/trsprtadmrefclientupdate", new { alias = "CLI1", description = "Client 1" }));
                Assert.Equal("Client 1", Items(m_oSrv.Post("LORDENEX/trsprtadmrefclientlist", new { }), "listitem").Find(i => (string)i["alias"] == "CLI1")["description"]);
                Ok(m_oSrv.Post("LORDENEX/trsprtadmrefclientdelete", new { aliaslist = new[] { "CLI1" } }));
                Assert.Empty(Items(m_oSrv.Post("LORDENEX/trsprtadmrefclientlist", new { }), "listitem"));
            }
            finally
            {
                Administrator(false);
            }
        }

        [Fact]
        public void AdministrationIsRefusedToAStandardUser()
        {
            m_oSrv.Grant(6672, true);
            var oRep = m_oSrv.Post("LORDENEX/trsprtadmrefservicefiles", new { filter = new { } });
            Assert.Equal("Standard users are not allowed for Administration", TorsaToFixture.Description(oRep));
        }
    }
}

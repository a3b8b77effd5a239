using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using Xunit;

namespace BackEnd.Tests
{
    // Statement (BKSTMT), anti-fraud (AF) and third-party (THDPART) services of the main service
    // program, hosted in-process on a free port, called with a session of a user of their own in
    // the workgroup the database ships; data from db/parts/020_BKSTMT.sql.
    public class TorsaToStatementFixture : TorsaToFixture
    {
        public const string Dsn = "Provider=SQLOLEDB;Data Source=127.0.0.1;Initial Catalog=backend;User ID=backend;Password=backend";

        public TorsaToStatementFixture() : base("STMTTEST")
        {
            // The currency list the services read from the install path.
            File.WriteAllText(Path.Combine(InstallPath, "dtspay_isocodes.xml"),
                "<parameters><isocurrencylist><currency code=\"EUR\" decimal=\"2\"><label lcid=\"1033\">Euro</label></currency></isocurrencylist>" +
                "<isocountrylist><country code=\"FR\"><label lcid=\"1033\">France</label></country></isocountrylist></parameters>");
            Host(typeof(TorsaTo.BKSTMT), "DTSBKSTMT");
            Host(typeof(TorsaTo.AF), "DTSAF");
            Host(typeof(TorsaTo.THDPART), "DTSTHDPART");
            Host(typeof(TorsaTo.DTS), "DTS");
        }
    }

    [Collection("InstallPath")]
    public class TorsaToStatementTests : IClassFixture<TorsaToStatementFixture>
    {
        private readonly TorsaToStatementFixture m_oSrv;

        public TorsaToStatementTests(TorsaToStatementFixture p_oFixture)
        {
            m_oSrv = p_oFixture;
        }

        private static List<string> s_lstWorkgroups = new List<string>();

        private static TorsaTo.StmtTasks Worker()
        {
            lock (s_lstWorkgroups)
            {
                // The worker's workgroups (and their task mutexes) are listed once per process.
                if (s_lstWorkgroups.Count == 0)
                    TorsaTo.StmtTasks.GetListOfWorkGroup(ref s_lstWorkgroups, "");
            }
            return new TorsaTo.StmtTasks();
        }

        // Posts one statement of a new account (JSON format, gzip + base64) to bspostimport and runs
        // the statement worker's import task for the workgroup until no job is left.
        private string ImportStatement(out string p_strIdJob)
        {
            string strAccount = "3100" + Math.Abs(Guid.NewGuid().GetHashCode()).ToString("D10") + Math.Abs(Guid.NewGuid().GetHashCode() % 1000000).ToString("D6");
            string strJson = "{\"Statement\":[{\"StatementId\":1,\"IBANAccountId\":\"FR76" + strAccount + "\",\"StatementLocalAccountId\":\"" + strAccount + "\"," +
                "\"StatementAccountOwner\":\"ACME\",\"StatementBICAccount\":\"BNPAFRPP\",\"AccountCurrency\":\"EUR\"," +
                "\"OpeningBalanceAmount\":1000.00,\"OpeningBalanceCreditIndicator\":true,\"OpeningBalanceDateTime\":\"2024-03-04T00:00:00\"," +
                "\"ClosingBalanceAmount\":1150.50,\"ClosingBalanceCreditIndicator\":true,\"ClosingBalanceDateTime\":\"2024-03-05T00:00:00\"," +
                "\"ClosingAvailableBalanceAmount\":1150.50,\"ClosingAvailableBalanceCreditIndicator\":true,\"ClosingAvailableBalanceDateTime\":\"2024-03-05T00:00:00\"," +
                "\"CreationDateTime\":\"2024-03-05T08:00:00\",\"Entry\":[" +
                "{\"StatementEntryId\":1,\"Amount\":200.50,\"Currency\":\"EUR\",\"CreditIndicator\":true,\"Reference\":\"R1\",\"BookingDateTime\":\"2024-03-05T00:00:00\",\"ValueDateTime\":\"2024-03-05T00:00:00\"}," +
                "{\"StatementEntryId\":2,\"Amount\":50.00,\"Currency\":\"EUR\",\"CreditIndicator\":false,\"Reference\":\"R2\",\"BookingDateTime\":\"2024-03-05T00:00:00\",\"ValueDateTime\":\"2024-03-05T00:00:00\"}]}]}";
            p_strIdJob = Import(strJson, "1");
            return strAccount;
        }

        // Posts a file of the given import type (JSON format) and runs the worker's import task.
        private string Import(string p_strJson, string p_strType)
        {
            var oZipped = new MemoryStream();
            using (var oGzip = new GZipStream(oZipped, CompressionMode.Compress))
            {
                byte[] arrJson = Encoding.UTF8.GetBytes(p_strJson);
                oGzip.Write(arrJson, 0, arrJson.Length);
            }
            m_oSrv.Grant(6441, true);
            var oRep = m_oSrv.Post("DTSBKSTMT/bspostimport", new { file = Convert.ToBase64String(oZipped.ToArray()), origin = "STMTSTORE", mode = "1", format = "JSON", type = p_strType, ctrlconti = "0", ctrlinte = "1" });
            Assert.Equal(0, TorsaToFixture.Error(oRep));

            var oTasks = Worker();
            bool bContinue = true;
            while (bContinue)
                oTasks.ImportStmt(m_oSrv.Workgroup, ref bContinue);
            return (string)oRep["idjob"];
        }

        [Fact]
        public void PostedStatementIsImportedByTheWorkerAndFollowed()
        {
            string strIdJob;
            ImportStatement(out strIdJob);

            m_oSrv.Grant(6442, true);
            var oRep = m_oSrv.Post("DTSBKSTMT/bsfollowimport", new { idjob = strIdJob, origin = "STMTSTORE" });
            Assert.Equal(0, TorsaToFixture.Error(oRep));
            string strReport;
            using (var oGzip = new GZipStream(new MemoryStream(Convert.FromBase64String((string)oRep["file"])), CompressionMode.Decompress))
            using (var oReader = new StreamReader(oGzip))
                strReport = oReader.ReadToEnd();
            Assert.Contains("\"nbrstmtcreated\": \"1\"", strReport);
        }

        private static object BalancesReq(string p_strAccount, string p_strBalanceType, string p_strDate = "2024-03-05")
        {
            return new { bGetCount = true, filter = new { balancetype = p_strBalanceType, account = p_strAccount, searchdateto = p_strDate, useintradays = false } };
        }

        [Theory]
        [InlineData("1", "2024-03-05", "next")]   // by value date: the balance of the day asked
        [InlineData("0", "2024-03-06", "")]       // by operation date: the last statement before the day asked
        public void BalancesListGivesTheImportedStatementBalance(string p_strBalanceType, string p_strDate, string p_strDay)
        {
            m_oSrv.Grant(6450, true);
            m_oSrv.Grant(6451, true);
            string strIdJob;
            string strAccount = ImportStatement(out strIdJob);

            var oRep = m_oSrv.Post("DTSBKSTMT/accountbalanceslist", BalancesReq(strAccount, p_strBalanceType, p_strDate));
            Assert.Equal(0, TorsaToFixture.Error(oRep));
            Assert.Equal(1, Convert.ToInt32(oRep["totalRecords"]));
            var oBalance = (Dictionary<string, object>)((ArrayList)oRep["accountbalancelist"])[0];
            Assert.Equal("ACME", oBalance["entity"]);
            Assert.Equal("1,150.50", oBalance[p_strDay + "calcclosingamount"]);
            Assert.Equal("200.50", oBalance[p_strDay + "totalcredit"]);
        }

        [Fact]
        public void BalancesListChecksTheRightOfTheBalanceTypeAsked()
        {
            // Transaction-date balances (type 0) and value-date balances (any other type) are two rights.
            m_oSrv.Grant(6450, false);
            m_oSrv.Grant(6451, true);
            Assert.Equal(0, TorsaToFixture.Error(m_oSrv.Post("DTSBKSTMT/accountbalanceslist", BalancesReq("NONE", "1"))));
            Assert.Equal(6450, TorsaToFixture.Error(m_oSrv.Post("DTSBKSTMT/accountbalanceslist", BalancesReq("NONE", "0"))));

            m_oSrv.Grant(6450, true);
            m_oSrv.Grant(6451, false);
            Assert.Equal(6451, TorsaToFixture.Error(m_oSrv.Post("DTSBKSTMT/accountbalanceslist", BalancesReq("NONE", "1"))));
        }

        [Fact]
        public void IntradayBankBalancesListWithoutASortColumnIsListed()
        {
            m_oSrv.Grant(6412, true);
            Ok(m_oSrv.Post("DTSBKSTMT/intradaybankbalanceslist", new { sortedColumn = (string)null, sortOrder = (string)null, filter = new { } }));
        }

        // The consolidated history of a group gives the balance of its accounts per day.
        [Fact]
        public void ConsolidatedBalanceHistoryGivesTheBalanceOfTheGroupsAccounts()
        {
            string strIdJob;
            string strAccount = ImportStatement(out strIdJob);
            m_oSrv.Grant(6503, true);
            m_oSrv.Grant(6408, true);
            string strGroup = "GRP" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Ok(m_oSrv.Post("DTSBKSTMT/groupcreate", new { grpname = strGroup, grptype = "0", grpsubtype = "2", grpdesc = "Accounts", grppublic = "0", listgroupdata = new[] { new { typedata = "VARCHAR", valdata = strAccount } } }));

            var oRep = m_oSrv.Post("DTSBKSTMT/accountconsolidatedbalanceshisto", new { filter = new { balancetype = "0", origin = "STMTSTORE", group = strGroup, useintradays = false } });
            Ok(oRep);
            var oDay = (Dictionary<string, object>)((ArrayList)oRep["accountbalancelist"]).Cast<object>().Single();
            Assert.Equal(1, oDay["nbaccounts"]);
            Assert.Equal("1,150.50", oDay["balance"]);
        }

        // A status report (import type 5) keeps its counts per status and its transactions; the
        // status lists give them.
        [Fact]
        public void StatusReportImportListsItsTransactionStatuses()
        {
            string strRemId = "PMT-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Import("{\"Message\":[{\"MessageBIC\":\"BNPAFRPPXXX\",\"MessageIdentification\":\"" + strRemId + "\",\"CreationDateTime\":\"2024-03-05T08:00:00\",\"GroupStatus\":\"PART\"," +
                "\"OriginalMessageIdentification\":\"ORI-" + strRemId + "\",\"OriginalMessageNameIdentification\":\"pain.001.001.03\"," +
                "\"OriginalPaymentInformationAndStatus\":[{\"OriginalPaymentInformationIdentification\":\"" + strRemId + "\",\"PaymentInformationStatus\":\"PART\",\"IBAN\":\"FR7630001007941234567890185\"," +
                "\"NumberOfTransactionsPerStatus\":[{\"DetailedStatus\":\"ACSC\",\"DetailedNumberOfTransactions\":1},{\"DetailedStatus\":\"RJCT\",\"DetailedNumberOfTransactions\":1}]," +
                "\"TransactionInformationAndStatus\":[{\"OriginalEndToEndId\":\"E2E-1\",\"TransactionStatus\":\"ACSC\"},{\"OriginalEndToEndId\":\"E2E-2\",\"TransactionStatus\":\"RJCT\",\"ReasonCode\":\"AC01\"}]}]}]}", "5");

            m_oSrv.Grant(6546, true);
            var oRep = m_oSrv.Post("DTSBKSTMT/statustransactionslist", new { filter = new { remid = strRemId } });
            Ok(oRep);
            var lstTrn = ((ArrayList)oRep["statustransactionlist"]).Cast<Dictionary<string, object>>().ToList();
            Assert.Equal(new[] { "ACSC", "RJCT" }, lstTrn.Select(t => (string)t["status"]).OrderBy(t => t));
            Assert.Equal("AC01", lstTrn.Single(t => (string)t["idendid"] == "E2E-2")["statusreasoncode"]);
            m_oSrv.Grant(6544, true);
            oRep = m_oSrv.Post("DTSBKSTMT/statusremittanceslist", new { filter = new { remid = strRemId } });
            Ok(oRep);
            Assert.Equal(2, ((ArrayList)((Dictionary<string, object>)((ArrayList)oRep["statusremittancelist"])[0])["idstatus"]).Count);
        }

        // The status files of a bank list its messages; a message without its original ids
        // (mandatory in a payment status report) is not stored.
        [Fact]
        public void StatusFilesListGivesTheBanksMessagesAndAMessageWithoutOriginalIdsIsNotStored()
        {
            string strBic = "ST" + Guid.NewGuid().ToString("N").Substring(0, 9).ToUpperInvariant();
            Func<string, string, string> oMessage = (id, ori) => "{\"Message\":[{\"MessageBIC\":\"" + strBic + "\",\"MessageIdentification\":\"" + id + "\",\"CreationDateTime\":\"2024-03-06T08:00:00\",\"GroupStatus\":\"ACCP\"" + ori +
                ",\"OriginalPaymentInformationAndStatus\":[{\"OriginalPaymentInformationIdentification\":\"" + id + "\",\"PaymentInformationStatus\":\"ACCP\"}]}]}";
            Import(oMessage("MSG1-" + strBic, ",\"OriginalMessageIdentification\":\"ORI1\",\"OriginalMessageNameIdentification\":\"pain.001.001.03\""), "5");
            Import(oMessage("MSG2-" + strBic, ""), "5");

            m_oSrv.Grant(6542, true);
            var oRep = m_oSrv.Post("DTSBKSTMT/statusfileslist", new { filter = new { banks = new[] { strBic } } });
            Ok(oRep);
            var oFile = ((ArrayList)oRep["statusfilelist"]).Cast<Dictionary<string, object>>().Single();
            Assert.Equal("MSG1-" + strBic, oFile["msgid"]);
            Assert.Equal("ORI1", oFile["reference"]);
        }

        // The operations to control are the direct debits (PRELEV) and the received credits (CREDIT)
        // of the notifications imported since the last run.
        [Fact]
        public void OperationsToControlGiveTheNotifiedDirectDebitsAndCreditsSinceTheLastRun()
        {
            string strE2E = "E2E" + Guid.NewGuid().ToString("N").Substring(0, 12);
            string strLastRun = DateTime.Now.AddMinutes(-1).ToString("yyyy-MM-dd HH:mm:ss");
            string strAccount = "3100" + Math.Abs(Guid.NewGuid().GetHashCode()).ToString("D10") + Math.Abs(Guid.NewGuid().GetHashCode() % 1000000).ToString("D6");
            Import("{\"Notification\":[{\"NotificationId\":7,\"NtfLocalAccountId\":\"" + strAccount + "\",\"IBANAccountId\":\"FR76" + strAccount + "\",\"NtfBICAccount\":\"BNPAFRPP\",\"NtfAccountOwner\":\"ACME\",\"CreationDateTime\":\"2024-03-05T08:00:00\",\"Entry\":[" +
                "{\"NotificationEntryId\":1,\"Amount\":80.25,\"Currency\":\"EUR\",\"CreditIndicator\":false,\"BTCInternalCode\":\"0006000901\",\"BookingDateTime\":\"2024-03-05T00:00:00\",\"EntryDetails\":[{\"MandateId\":\"RUM1\",\"CreditorId\":\"FR12ZZZ123456\",\"EndToEndId\":\"" + strE2E + "\",\"InstructedAmount\":80.25}]}," +
                "{\"NotificationEntryId\":2,\"Amount\":300.5,\"Currency\":\"EUR\",\"CreditIndicator\":true,\"BTCInternalCode\":\"0006000601\",\"BookingDateTime\":\"2024-03-05T00:00:00\",\"EntryDetails\":[{\"DebtorName\":\"Payer " + strE2E + "\",\"EndToEndId\":\"" + strE2E + "C\"}]}]}]}", "3");

            m_oSrv.Grant(6422, true);
            Func<string, string, string> oData = (type, lastrun) =>
            {
                var oRep = m_oSrv.Post("DTSBKSTMT/operationgetdatatoctrl", new { type, lastrun });
                Ok(oRep);
                using (var oReader = new StreamReader(new GZipStream(new MemoryStream(Convert.FromBase64String((string)oRep["file"])), CompressionMode.Decompress)))
                    return oReader.ReadToEnd();
            };
            Assert.Contains("\"mandateid\":\"RUM1\",\"creditorid\":\"FR12ZZZ123456\",\"endtoendid\":\"" + strE2E + "\",\"amount\":\"80.25", oData("PRELEV", strLastRun));
            Assert.Contains("\"debtorname\":\"Payer " + strE2E + "\"", oData("CREDIT", strLastRun));
            Assert.DoesNotContain(strE2E, oData("CREDIT", DateTime.Now.AddMinutes(1).ToString("yyyy-MM-dd HH:mm:ss")));
        }

        // A notification without movement (its one entry the _NO_MVT_SAGE_ placeholder) is listed
        // among the types of its day with a zero total.
        [Fact]
        public void NotificationTypesListANotificationWithoutMovement()
        {
            string strAccount = "3100" + Math.Abs(Guid.NewGuid().GetHashCode()).ToString("D10") + Math.Abs(Guid.NewGuid().GetHashCode() % 1000000).ToString("D6");
            Import("{\"Notification\":[{\"NotificationId\":8,\"NtfLocalAccountId\":\"" + strAccount + "\",\"IBANAccountId\":\"FR76" + strAccount + "\",\"NtfBICAccount\":\"BNPAFRPP\",\"NtfAccountOwner\":\"ACME\",\"CreationDateTime\":\"2024-03-05T08:00:00\",\"Entry\":[" +
                "{\"NotificationEntryId\":1,\"Amount\":0,\"Currency\":\"EUR\",\"CreditIndicator\":true,\"BTCInternalCode\":\"_NO_MVT_SAGE_\",\"Reference\":\"_NO_MVT_SAGE_\",\"BookingDateTime\":\"2024-03-05T00:00:00\"}]}]}", "3");

            m_oSrv.Grant(6422, true);
            var oRep = m_oSrv.Post("DTSBKSTMT/operationnotificationstypes", new { bGetCount = true, filter = new { origin = "STMTSTORE", account = strAccount, accountcurr = "EUR", creationdate = "2024-03-05" } });
            Ok(oRep);
            var oType = ((ArrayList)oRep["operationnotificationlist"]).Cast<Dictionary<string, object>>().Single();
            Assert.Equal("0.00", oType["total"]);
            Assert.Equal(0, oType["nbope"]);
        }

        [Fact]
        public void AfUnListFindsASanctionedIdentityByName()
        {
            m_oSrv.Grant(6376, true);
            var oRep = m_oSrv.Post("DTSAF/officialexcludeunlist", new { bGetCount = true, filter = new { searchid = -1, searchname = "STMTAF" } });
            Assert.Equal(0, TorsaToFixture.Error(oRep));
            Assert.Equal(1, Convert.ToInt32(oRep["totalRecords"]));
            var oIdentity = (Dictionary<string, object>)((ArrayList)oRep["identities"])[0];
            Assert.Equal("920001", oIdentity["id"]);
            Assert.Equal("DPRK", oIdentity["program"]);
        }

        [Fact]
        public void AfRiskRuleIsCreatedForAStoreAndDeletedOnce()
        {
            m_oSrv.Grant(6352, true);
            m_oSrv.Grant(6355, true);
            var oRep = m_oSrv.Post("DTSAF/risktranscreate", new { product = "STMTSTORE", description = "Statement rule", type = "1", typdef = "0", elements = new object[0] });
            Assert.Equal(0, TorsaToFixture.Error(oRep));
            string strId = Convert.ToString(oRep["elmntid"]);

            oRep = m_oSrv.Post("DTSAF/risktransdelete", new { risktranslist = new[] { strId } });
            Assert.Equal(0, TorsaToFixture.Error(oRep));
            Assert.Equal(strId, ((ArrayList)oRep["risktransdeletedlist"])[0]);
            // Gone: a second delete finds no rule of the user's stores.
            oRep = m_oSrv.Post("DTSAF/risktransdelete", new { risktranslist = new[] { strId } });
            Assert.Equal("Data permission error", TorsaToFixture.Description(oRep));
            Assert.Equal(strId, oRep["risktransinerror"]);

            // A rule is only kept for a store (party of type 1000).
            oRep = m_oSrv.Post("DTSAF/risktranscreate", new { product = "NOSUCHSTORE", description = "Statement rule", type = "1", elements = new object[0] });
            Assert.NotEqual(0, TorsaToFixture.Error(oRep));
        }

        // A third party of the store STMTSTORE as THDPART and AF take it (beneficiary of the payment engine).
        private static object ThdPart(string p_strCode, string p_strName, string p_strAccount)
        {
            return new
            {
                product = "STMTSTORE",
                beneficiary = new
                {
                    identification = new { identification_code = p_strCode, beneficiary_name = p_strName, benef_bodytype = "2", country_code = "FR" },
                    beneficiary_account = new { identifier_type = "IBAN", local_account_identifier = p_strAccount },
                    beneficiary_otheraccount = new[] { new { type = "IBAN", country = "DE", account = "DE89370400440532013000" } }
                }
            };
        }

        private static object Identities(params string[] p_arrCodes)
        {
            return new { identitieslist = p_arrCodes.Select(c => new { product = "STMTSTORE", code = c }).ToArray() };
        }

        // The codes of a third-party list reply, in its order.
        private static string[] Codes(Dictionary<string, object> p_oRep)
        {
            Ok(p_oRep);
            return ((ArrayList)p_oRep["identities"]).Cast<Dictionary<string, object>>().Select(t => (string)t["benef_name"]).ToArray();
        }

        [Fact]
        public void ThirdPartiesAreCreatedListedMovedToTheAntifraudListsImportedAndDeleted()
        {
            foreach (int iRight in new[] { 6382, 6383, 6384, 6385, 6386, 6387, 6388, 6389, 6302, 6306, 6321, 6327 })
                m_oSrv.Grant(iRight, true);
            string strRun = "T" + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpperInvariant(), strA = strRun + "A", strB = strRun + "B", strC = strRun + "C";
            try
            {
                Ok(m_oSrv.Post("DTSTHDPART/thdpartcreate", ThdPart(strA, "Alpha Trading", "FR7630004000031234567890143")));
                Ok(m_oSrv.Post("DTSTHDPART/thdpartcreate", ThdPart(strB, "Bravo Services", "FR7612345000019876543210987")));
                Ok(m_oSrv.Post("DTSTHDPART/thdpartupdate", ThdPart(strB, "Bravo Services Ltd", "FR7612345000019876543210987")));
                var oList = m_oSrv.Post("DTSTHDPART/thdpartlist", new { filter = new { searchname = strRun }, sortedColumn = "LABEL", sortOrder = "DESC" });
                Assert.Equal(new[] { strB, strA }, Codes(oList));
                Assert.Equal(2, Convert.ToInt32(oList["totalRecords"]));
                Assert.Equal(new[] { strA }, Codes(m_oSrv.Post("DTSTHDPART/thdpartlist", new { filter = new { searchname = strRun }, sortedColumn = "LABEL", sortOrder = "DESC", pageSize = 1, currentPage = 2 })));
                Assert.Equal(new[] { strB }, Codes(m_oSrv.Post("DTSTHDPART/thdpartlist", new { filter = new { searchname = strRun, searchrib = "9876543210" } })));
                var oInfo = m_oSrv.Post("DTSTHDPART/thdpartallinfo", new { product = "STMTSTORE", code = strB });
                Ok(oInfo);
                Assert.Contains("<beneficiary_name>Bravo Services Ltd</beneficiary_name>", (string)oInfo["allinfo"]);

                // Authorised goes to the white list, revoked to the black list; AF moves them back and forth.
                Ok(m_oSrv.Post("DTSTHDPART/thdpartauthorize", Identities(strA)));
                Ok(m_oSrv.Post("DTSTHDPART/thdpartrevoke", Identities(strB)));
                Assert.Equal(new[] { strA }, Codes(m_oSrv.Post("DTSAF/whitethdpartlist", new { filter = new { searchname = strRun } })));
                Assert.Equal(new[] { strB }, Codes(m_oSrv.Post("DTSAF/blackthdpartlist", new { filter = new { searchname = strRun } })));
                Ok(m_oSrv.Post("DTSAF/whitethdpartrevoke", Identities(strA)));
                Assert.Equal(new[] { strA, strB }, Codes(m_oSrv.Post("DTSAF/blackthdpartlist", new { filter = new { searchname = strRun }, sortedColumn = "NAME" })));

                var oImport = m_oSrv.Post("DTSTHDPART/thdpartimport", new { product = "STMTSTORE", beneficiary_list = new[] {
                    new { identification = new { identification_code = strB, beneficiary_name = "Bravo", benef_bodytype = "2" } },
                    new { identification = new { identification_code = strC, beneficiary_name = "Charlie", benef_bodytype = "1" } } } });
                Ok(oImport);
                Assert.Equal(new[] { 1, 1 }, new[] { Convert.ToInt32(oImport["iNbOfCrea"]), Convert.ToInt32(oImport["iNbOfMod"]) });
                Assert.Equal(new[] { strA }, Codes(m_oSrv.Post("DTSAF/blackthdpartlist", new { filter = new { searchname = strRun } })));

                Ok(m_oSrv.Post("DTSAF/blackthdpartdelete", Identities(strA)));
                Ok(m_oSrv.Post("DTSTHDPART/thdpartdelete", Identities(strA, strB)));
                Assert.Equal(new[] { strC }, Codes(m_oSrv.Post("DTSTHDPART/thdpartlist", new { filter = new { searchname = strRun } })));
            }
            finally
            {
                Sql("DELETE FROM DTSPAYBENEFCPTE WHERE BENEF_NAME LIKE ?", strRun + "%");
                Sql("DELETE FROM DTSPAYBENEF WHERE BENEF_NAME LIKE ?", strRun + "%");
            }
        }

        // A list request without its optional filter lists the third parties unfiltered.
        [Fact]
        public void ThirdPartyListWithoutAFilterListsTheThirdParties()
        {
            foreach (int iRight in new[] { 6382, 6383 })
                m_oSrv.Grant(iRight, true);
            string strCode = "T" + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpperInvariant();
            try
            {
                Ok(m_oSrv.Post("DTSTHDPART/thdpartcreate", ThdPart(strCode, "Delta Supplies", "FR7630004000031234567890143")));
                Assert.Contains(strCode, Codes(m_oSrv.Post("DTSTHDPART/thdpartlist", new { })));
            }
            finally
            {
                Sql("DELETE FROM DTSPAYBENEFCPTE WHERE BENEF_NAME = ?", strCode);
                Sql("DELETE FROM DTSPAYBENEF WHERE BENEF_NAME = ?", strCode);
            }
        }

        [Fact]
        public void ThirdPartyChangesNeedTheirRightAStoreOfThePartiesAndUnderFourEyesAnotherUser()
        {
            string strCode = "T" + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpperInvariant();
            var oPolicy = new UMAPILib.PasswordPolicyWeb(new UMAPILib.UMAPIUser { Workgroup = m_oSrv.Workgroup });
            try
            {
                m_oSrv.Grant(6383, false);
                var oRep = m_oSrv.Post("DTSTHDPART/thdpartcreate", ThdPart(strCode, "Alpha", "FR7630004000031234567890143"));
                Assert.Equal(new object[] { 6383, "Permission error" }, new object[] { TorsaToFixture.Error(oRep), TorsaToFixture.Description(oRep) });
                m_oSrv.Grant(6383, true);
                m_oSrv.Grant(6386, true);
                oRep = m_oSrv.Post("DTSTHDPART/thdpartcreate", new { product = "NOSUCHSTORE", beneficiary = new { identification = new { identification_code = strCode, beneficiary_name = "Alpha", benef_bodytype = "2" } } });
                Assert.Equal("Data permission error", TorsaToFixture.Description(oRep));

                Ok(m_oSrv.Post("DTSTHDPART/thdpartcreate", ThdPart(strCode, "Alpha", "FR7630004000031234567890143")));
                Assert.Contains("already exists", TorsaToFixture.Description(m_oSrv.Post("DTSTHDPART/thdpartcreate", ThdPart(strCode, "Alpha", "FR7630004000031234567890143"))));

                // Four eyes: the user who made the last change may not authorise it.
                oPolicy.FourEyesThdpartlist = true;
                Assert.Equal("4 eyes error", TorsaToFixture.Description(m_oSrv.Post("DTSTHDPART/thdpartauthorize", Identities(strCode))));
                Assert.Equal(0, Convert.ToInt32(Sql("SELECT BENEF_TYPELIST FROM DTSPAYBENEF WHERE VPNAME = 'STMTSTORE' AND BENEF_NAME = ?", strCode)));
            }
            finally
            {
                oPolicy.FourEyesThdpartlist = false;
                Sql("DELETE FROM DTSPAYBENEFCPTE WHERE BENEF_NAME = ?", strCode);
                Sql("DELETE FROM DTSPAYBENEF WHERE BENEF_NAME = ?", strCode);
            }
        }

        [Fact]
        public void MandateIsCreatedListedUpdatedAndDeleted()
        {
            foreach (int iRight in new[] { 6341, 6342, 6345, 6346 })
                m_oSrv.Grant(iRight, true);
            string strRum = "RUM" + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpperInvariant();
            Func<string, object> oMandate = l => new { product = "STMTSTORE", reference = strRum, idcrean = "FR12ZZZ123456", label = l, payename = "Water Co", payeurname = "ACME",
                datesign = "01/15/2024", datebegin = "02/01/2024", dateend = "12/31/2026", recurrence = "1", amountmin = 10, amountmax = 200 };
            Func<string[]> oLabels = () => ((ArrayList)m_oSrv.Post("DTSAF/mandatelist", new { filter = new { searchRUM = strRum } })["mandatelist"])
                .Cast<Dictionary<string, object>>().Select(m => (string)m["label"] + "/" + m["status"]).ToArray();
            try
            {
                Ok(m_oSrv.Post("DTSAF/mandatecreate", oMandate("Water")));
                Assert.Equal(new[] { "Water/0" }, oLabels());
                Ok(m_oSrv.Post("DTSAF/mandateupdate", oMandate("Water bill")));
                Assert.Equal(new[] { "Water bill/0" }, oLabels());
                Ok(m_oSrv.Post("DTSAF/mandatedelete", new { identitieslist = new[] { new { product = "STMTSTORE", reference = strRum, idcrean = "FR12ZZZ123456" } } }));
                Assert.Empty(oLabels());
            }
            finally
            {
                Sql("DELETE FROM DTSAFWHITEMANDAT WHERE REFERENCE = ?", strRum);
            }
        }

        [Fact]
        public void MandateOfAnOriginOutOfReachIsNotUpdated()
        {
            m_oSrv.Grant(6345, true);
            string strRum = "RUM" + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpperInvariant();
            Sql("INSERT INTO DTSAFWHITEMANDAT (REFERENCE, IDCREAN, LABEL, VPNAME) VALUES (?, 'FR12ZZZ123456', 'Hidden', 'STMTHIDDEN')", strRum);
            Sql("INSERT INTO UM_PROFILES_ORIGIN (PROFILE_CODE, VPNAME) VALUES (?, 'STMTHIDDEN')", m_oSrv.Profile);
            try
            {
                m_oSrv.Post("DTSAF/mandateupdate", new { product = "STMTSTORE", reference = strRum, idcrean = "FR12ZZZ123456", label = "Moved", payename = "Water Co", payeurname = "ACME",
                    datesign = "01/15/2024", datebegin = "02/01/2024", dateend = "12/31/2026", recurrence = "1", amountmin = 10, amountmax = 200 });
                Assert.Equal("Hidden/STMTHIDDEN", Sql("SELECT CONCAT(LABEL, '/', VPNAME) FROM DTSAFWHITEMANDAT WHERE REFERENCE = ?", strRum));
            }
            finally
            {
                Sql("DELETE FROM UM_PROFILES_ORIGIN WHERE PROFILE_CODE = ?", m_oSrv.Profile);
                Sql("DELETE FROM DTSAFWHITEMANDAT WHERE REFERENCE = ?", strRum);
            }
        }

        // A mandate taken from an import is listed with the import source (1), not the manual one (0).
        [Fact]
        public void ImportedMandateIsListedWithTheImportSource()
        {
            foreach (int iRight in new[] { 6341, 6343 })
                m_oSrv.Grant(iRight, true);
            string strRum = "RUM" + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpperInvariant();
            try
            {
                Ok(m_oSrv.Post("DTSAF/mandateimport", new { product = "STMTSTORE", mandate = new[] { new { rum = strRum, label = "Gas", debtor_name = "ACME", creditor_name = "Gas Co",
                    ics = "FR12ZZZ123456", date_signature = "15/01/2024", type = "1", begin_date = "01/02/2024", end_date = "31/12/2026", min_amount = "10", max_amount = "200" } } }));
                var oRep = m_oSrv.Post("DTSAF/mandatelist", new { filter = new { searchRUM = strRum } });
                Assert.Equal(new[] { "1" }, ((ArrayList)oRep["mandatelist"]).Cast<Dictionary<string, object>>().Select(m => (string)m["source"]));
            }
            finally
            {
                Sql("DELETE FROM DTSAFWHITEMANDAT WHERE REFERENCE = ?", strRum);
            }
        }

        // The anti-fraud workers' workgroup listing fails on a default widget model it cannot read,
        // rather than leaving the workgroup half registered.
        [Fact]
        public void AntiFraudWorkgroupListingFailsOnAnUnreadableDefaultWidgetModel()
        {
            string strModel = TorsaTo.AfTasks.DefaultWidgetModel;
            TorsaTo.AfTasks.DefaultWidgetModel = "{\"defaultwidgetmodel\":[{\"tenant\":\"WKGRP\"}";
            try
            {
                var lstWorkgroups = new List<string>();
                Assert.ThrowsAny<Exception>(() => TorsaTo.AfTasks.GetListOfWorkGroup(ref lstWorkgroups, ""));
            }
            finally
            {
                TorsaTo.AfTasks.DefaultWidgetModel = strModel;
            }
        }

        [Fact]
        public void MandateListWithoutAFilterListsTheMandates()
        {
            foreach (int iRight in new[] { 6341, 6342 })
                m_oSrv.Grant(iRight, true);
            string strRum = "RUM" + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpperInvariant();
            try
            {
                Ok(m_oSrv.Post("DTSAF/mandatecreate", new { product = "STMTSTORE", reference = strRum, idcrean = "FR12ZZZ123456", label = "Gas", payename = "Gas Co", payeurname = "ACME",
                    datesign = "01/15/2024", datebegin = "02/01/2024", dateend = "12/31/2026", recurrence = "1", amountmin = 10, amountmax = 200 }));
                var oRep = m_oSrv.Post("DTSAF/mandatelist", new { });
                Ok(oRep);
                Assert.Contains(strRum, ((ArrayList)oRep["mandatelist"]).Cast<Dictionary<string, object>>().Select(m => ((string)m["reference"]).Trim()));
            }
            finally
            {
                Sql("DELETE FROM DTSAFWHITEMANDAT WHERE REFERENCE = ?", strRum);
            }
        }

        private static void Ok(Dictionary<string, object> p_oRep)
        {
            Assert.True(TorsaToFixture.Error(p_oRep) == 0, TorsaToFixture.Description(p_oRep));
        }

        // Runs one statement on the workgroup's database with ? parameters; the first value of a query.
        private static object Sql(string p_strSql, params object[] p_arrParams)
        {
            var oCnx = new ADODB.Connection();
            oCnx.Open(TorsaToStatementFixture.Dsn, "", "", -1);
            try
            {
                object oAffected;
                ADODB.Recordset oRs = new ADODB.Command { ActiveConnection = oCnx, CommandText = p_strSql }.Execute(out oAffected, p_arrParams);
                return oRs == null || oRs.State == 0 || oRs.EOF ? null : (object)oRs.Fields[0].Value;
            }
            finally { oCnx.Close(); }
        }

        private static object ExportReq(string p_strName)
        {
            return new
            {
                origin = "STMTSTORE", foruser = "STMTTEST", language = "1033", type = "101", subtype = "1", name = p_strName, title = "Statements of the day", format = "12",
                imppertyp = "0", curimpperval = "1", onlynotexported = "0", exppubpriv = "0", allaccounts = "1", fields = new[] { "ACCOUNT", "AMOUNT" },
                execdatefrom = "2024-01-01", execdateto = "0", exectime = "00:00", periodtype = "1", periodday = "1"
            };
        }

        [Fact]
        public void ScheduledReportExportAndDeletionRuleAreQueuedByTheWorkerWhenDueAndRun()
        {
            foreach (int iRight in new[] { 6472, 6473, 6474, 6476, 6466, 6467, 6531, 6533, 6535, 6482, 6483, 6486, 6491, 6492 })
                m_oSrv.Grant(iRight, true);
            string strIdJob;
            string strAccount = ImportStatement(out strIdJob);
            object oIdStmt = Sql("SELECT IDSTMT FROM DTSACCTSTMT_STATEMENT WHERE LOCALACCOUNTID = ?", strAccount);
            // Due: every day from 2024 at midnight, statements imported since 2024. Never due: weekly, on no day of the week.
            var oDue = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(new JavaScriptSerializer().Serialize(ExportReq("EXPDUE")));
            oDue["imppertyp"] = "1";
            oDue["curimpperval"] = null;
            oDue["fiximpdatefrom"] = "2024-01-01";
            oDue["fiximpdateto"] = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd");
            var oRep = m_oSrv.Post("DTSBKSTMT/exportingexportcreate", oDue);
            Ok(oRep);
            string strDue = Convert.ToString(oRep["elmntid"]);
            oRep = m_oSrv.Post("DTSBKSTMT/exportingexportlist", new { getlist = "1" });
            Ok(oRep);
            Assert.Contains(((ArrayList)oRep["exports"]).Cast<Dictionary<string, object>>(), e => Convert.ToString(e["elmntid"]) == strDue && (string)e["name"] == "EXPDUE");
            oRep = m_oSrv.Post("DTSBKSTMT/exportingexportdata", new { elmntid = strDue });
            Ok(oRep);
            Assert.Equal(new[] { "ACCOUNT", "AMOUNT" }, ((ArrayList)((Dictionary<string, object>)oRep["data"])["fields"]).Cast<string>());
            var oReq = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(new JavaScriptSerializer().Serialize(ExportReq("EXPNOTDUE")));
            oReq["periodtype"] = "2";
            oReq["periodweeknb"] = "1";
            oRep = m_oSrv.Post("DTSBKSTMT/exportingexportcreate", oReq);
            Ok(oRep);
            string strNotDue = Convert.ToString(oRep["elmntid"]);
            oRep = m_oSrv.Post("DTSBKSTMT/reportingreportcreate", new
            {
                origin = "STMTSTORE", foruser = "STMTTEST", language = "1033", type = "1", subtype = "5", name = "RPTDUE", title = "Imports", format = "1",
                imppertyp = "1", fiximpdatefrom = "2024-01-01", fiximpdateto = oDue["fiximpdateto"], group = "0", subgroup = "0", sort1 = "1", sort2 = "2", sort3 = "0", allaccounts = "0", accounts = new[] { strAccount },
                execdatefrom = "2024-01-01", execdateto = "0", exectime = "00:00", periodtype = "1", periodday = "1"
            });
            Ok(oRep);
            string strReport = Convert.ToString(oRep["elmntid"]);

            var oTasks = Worker();
            bool bContinue = true;
            while (bContinue)
                oTasks.DematImpReportStmt(m_oSrv.Workgroup, ref bContinue);
            void RunDueJobs()
            {
                for (bool bMore = true; bMore; )
                    oTasks.CreateRptJobStmt(m_oSrv.Workgroup, ref bMore);
                for (bool bMore = true; bMore; )
                    oTasks.ExecRptJobStmt(m_oSrv.Workgroup, ref bMore);
            }
            RunDueJobs();
            Assert.Null(Sql("SELECT IDJOB FROM DTSSTMTRPTJOB WHERE RPTID = ?", int.Parse(strNotDue)));

            string strExpJob = (string)Sql("SELECT IDJOB FROM DTSSTMTRPTJOB WHERE RPTID = ?", int.Parse(strDue));
            oRep = m_oSrv.Post("DTSBKSTMT/expgenlist", new { bGetCount = true, filter = new { } });
            Ok(oRep);
            var oJob = ((ArrayList)oRep["expgenlist"]).Cast<Dictionary<string, object>>().Single(j => (string)j["expidjob"] == strExpJob);
            Assert.Equal("2", oJob["expstatus"]);
            oRep = m_oSrv.Post("DTSBKSTMT/expgengetfile", new { expjob = strExpJob });
            Ok(oRep);
            using (var oGzip = new GZipStream(new MemoryStream(Convert.FromBase64String((string)oRep["expfile"])), CompressionMode.Decompress))
                Assert.Contains(strAccount, new StreamReader(oGzip).ReadToEnd());
            string strRptJob = (string)Sql("SELECT IDJOB FROM DTSSTMTRPTJOB WHERE RPTID = ? AND JOBSTATUS = 2", int.Parse(strReport));
            oRep = m_oSrv.Post("DTSBKSTMT/rptgenlist", new { bGetCount = true, filter = new { } });
            Ok(oRep);
            Assert.Contains(((ArrayList)oRep["rptgenlist"]).Cast<Dictionary<string, object>>(), j => (string)j["rptidjob"] == strRptJob);
            oRep = m_oSrv.Post("DTSBKSTMT/rptgengetfile", new { rptjob = strRptJob });
            Ok(oRep);
            using (var oZip = new ZipArchive(new MemoryStream(Convert.FromBase64String((string)oRep["rptfile"]))))
            using (var oReader = new StreamReader(oZip.Entries.Single().Open()))
                Assert.Contains(strAccount, oReader.ReadToEnd());
            // A deletion rule of the statements of the account closed before today.
            oRep = m_oSrv.Post("DTSBKSTMT/deletecreate", new
            {
                origin = "STMTSTORE", foruser = "STMTTEST", type = "201", name = "DELDUE", title = "Old statements", imppertyp = "2", curimppervalope = "1",
                allaccounts = "0", accounts = new[] { strAccount }, execdatefrom = "2024-01-01", execdateto = "0", exectime = "00:00", periodtype = "1", periodday = "1"
            });
            Ok(oRep);
            string strDelete = Convert.ToString(oRep["elmntid"]);
            RunDueJobs();
            // The deletion rule ran, the export was not queued again: the statement is gone with its entries.
            Assert.Equal(1, Convert.ToInt32(Sql("SELECT COUNT(*) FROM DTSSTMTRPTJOB WHERE RPTID = ?", int.Parse(strDue))));
            Assert.Equal(2, Convert.ToInt32(Sql("SELECT JOBSTATUS FROM DTSSTMTRPTJOB WHERE RPTID = ?", int.Parse(strDelete))));
            Assert.Null(Sql("SELECT IDSTMT FROM DTSACCTSTMT_STATEMENT WHERE LOCALACCOUNTID = ?", strAccount));
            Assert.Null(Sql("SELECT IDENTRY FROM DTSACCTSTMT_ENTRY WHERE IDSTMT = ?", oIdStmt));

            Ok(m_oSrv.Post("DTSBKSTMT/expgendelete", new { listexpjob = new[] { strExpJob } }));
            Assert.Null(Sql("SELECT IDJOB FROM DTSSTMTRPTJOB WHERE IDJOB = ?", strExpJob));
            Ok(m_oSrv.Post("DTSBKSTMT/exportingexportdelete", new { exportslist = new[] { strDue, strNotDue } }));
            Ok(m_oSrv.Post("DTSBKSTMT/deletedel", new { deleteslist = new[] { strDelete } }));
            Ok(m_oSrv.Post("DTSBKSTMT/reportingreportdelete", new { reportslist = new[] { strReport } }));
            Assert.Null(Sql("SELECT RPTID FROM DTSREPORT WHERE RPTID = ?", int.Parse(strDue)));
        }

        [Fact]
        public void ExportSetupNeedsASubtypeOfItsType()
        {
            m_oSrv.Grant(6473, true);
            var oReq = new Dictionary<string, object>(new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(new JavaScriptSerializer().Serialize(ExportReq("EXPBAD"))));
            oReq["type"] = "102";
            var oRep = m_oSrv.Post("DTSBKSTMT/exportingexportcreate", oReq);
            Assert.Equal(1, TorsaToFixture.Error(oRep));
            Assert.Null(Sql("SELECT RPTID FROM DTSREPORT WHERE RPTNAME = 'EXPBAD'"));
        }

        [Fact]
        public void IntradayReportExportOfOnlyTheItemsNotYetExportedRuns()
        {
            m_oSrv.Grant(6473, true);
            m_oSrv.Grant(6476, true);
            var oReq = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(new JavaScriptSerializer().Serialize(ExportReq("EXPRPTNEW")));
            oReq["type"] = "103";
            oReq["onlynotexported"] = "1";
            oReq["fields"] = new[] { "RPTENTRY.AMOUNT" };
            var oRep = m_oSrv.Post("DTSBKSTMT/exportingexportcreate", oReq);
            Ok(oRep);
            string strExport = Convert.ToString(oRep["elmntid"]);
            try
            {
                var oTasks = Worker();
                for (bool bMore = true; bMore; )
                    oTasks.CreateRptJobStmt(m_oSrv.Workgroup, ref bMore);
                for (bool bMore = true; bMore; )
                    oTasks.ExecRptJobStmt(m_oSrv.Workgroup, ref bMore);
                Assert.Equal(2, Convert.ToInt32(Sql("SELECT JOBSTATUS FROM DTSSTMTRPTJOB WHERE RPTID = ?", int.Parse(strExport))));
            }
            finally
            {
                Sql("DELETE FROM DTSSTMTRPTJOB WHERE RPTID = ?", int.Parse(strExport));
                Ok(m_oSrv.Post("DTSBKSTMT/exportingexportdelete", new { exportslist = new[] { strExport } }));
            }
        }

        [Fact]
        public void ReportAndDeletionRuleSetupsAreCreatedListedAndDeleted()
        {
            foreach (int iRight in new[] { 6482, 6483, 6486, 6531, 6533, 6535 })
                m_oSrv.Grant(iRight, true);
            var oRep = m_oSrv.Post("DTSBKSTMT/reportingreportcreate", new
            {
                origin = "STMTSTORE", foruser = "STMTTEST", language = "1033", type = "1", subtype = "5", name = "RPTSTMT", title = "General statement", format = "1",
                imppertyp = "0", curimpperval = "1", group = "0", subgroup = "0", sort1 = "0", sort2 = "0", sort3 = "0", allaccounts = "0", accounts = new[] { "31009912345" },
                execdatefrom = "2024-01-01", execdateto = "0", exectime = "08:00", periodtype = "1", periodday = "1"
            });
            Ok(oRep);
            string strReport = Convert.ToString(oRep["elmntid"]);
            oRep = m_oSrv.Post("DTSBKSTMT/deletecreate", new
            {
                origin = "STMTSTORE", foruser = "STMTTEST", type = "201", name = "DELSTMT", title = "Old statements", imppertyp = "0", curimpperval = "7",
                execdatefrom = "2024-01-01", execdateto = "0", exectime = "08:00", periodtype = "1", periodday = "1"
            });
            Ok(oRep);
            string strDelete = Convert.ToString(oRep["elmntid"]);

            // Listed for a part of one of its accounts.
            oRep = m_oSrv.Post("DTSBKSTMT/reportingreportlist", new { accountnumber = "0991234" });
            Ok(oRep);
            Assert.Equal("RPTSTMT", ((ArrayList)oRep["reports"]).Cast<Dictionary<string, object>>().Single(r => Convert.ToString(r["elmntid"]) == strReport)["name"]);
            oRep = m_oSrv.Post("DTSBKSTMT/reportingreportlist", new { });
            Ok(oRep);
            // Reports and deletion rules share the setup table; each list shows its own kind only.
            Assert.DoesNotContain(((ArrayList)oRep["reports"]).Cast<Dictionary<string, object>>(), r => Convert.ToString(r["elmntid"]) == strDelete);
            oRep = m_oSrv.Post("DTSBKSTMT/deletelist", new { });
            Ok(oRep);
            Assert.Equal("201", ((ArrayList)oRep["deletes"]).Cast<Dictionary<string, object>>().Single(r => Convert.ToString(r["elmntid"]) == strDelete)["type"]);

            Ok(m_oSrv.Post("DTSBKSTMT/reportingreportdelete", new { reportslist = new[] { strReport } }));
            Ok(m_oSrv.Post("DTSBKSTMT/deletedel", new { deleteslist = new[] { strDelete } }));
            Assert.Null(Sql("SELECT RPTID FROM DTSREPORT WHERE RPTID IN (?, ?)", int.Parse(strReport), int.Parse(strDelete)));
        }

        [Fact]
        public void AccountGroupIsCreatedReadAndDeleted()
        {
            foreach (int iRight in new[] { 6501, 6502, 6503, 6505 })
                m_oSrv.Grant(iRight, true);
            string strGroup = "GRP" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Ok(m_oSrv.Post("DTSBKSTMT/groupcreate", new { grpname = strGroup, grptype = "0", grpsubtype = "2", grpdesc = "Main accounts", grppublic = "0", listgroupdata = new[] { new { typedata = "VARCHAR", valdata = "31000001" } } }));

            var oRep = m_oSrv.Post("DTSBKSTMT/grouplist", new { bGetCount = true, filter = new { } });
            Ok(oRep);
            var oGroup = ((ArrayList)oRep["grouplist"]).Cast<Dictionary<string, object>>().Single(g => (string)g["grpname"] == strGroup);
            Assert.Equal("1", oGroup["grpnbrelmnt"]);
            oRep = m_oSrv.Post("DTSBKSTMT/groupgetdata", new { grpname = strGroup });
            Ok(oRep);
            Assert.Equal("31000001", ((Dictionary<string, object>)((ArrayList)oRep["listgroupdata"])[0])["cpte_key"]);

            Ok(m_oSrv.Post("DTSBKSTMT/groupdelete", new { listgrpname = new[] { strGroup } }));
            Assert.Null(Sql("SELECT GRPNAME FROM DTSGROUP WHERE GRPNAME = ?", strGroup));
        }

        [Fact]
        public void MonitorListsTheImportJobWithItsAccountOnceTheWorkerReadItsReport()
        {
            m_oSrv.Grant(6000, true);
            string strIdJob;
            string strAccount = ImportStatement(out strIdJob);
            // The worker's task that files each finished job's report (what the monitor counts).
            var oTasks = Worker();
            bool bContinue = true;
            while (bContinue)
                oTasks.DematImpReportStmt(m_oSrv.Workgroup, ref bContinue);

            var oRep = m_oSrv.Post("DTSBKSTMT/monitorjoblist", new { bGetCount = true, filter = new { searchidjob = strIdJob } });
            Ok(oRep);
            var oJob = (Dictionary<string, object>)Assert.Single((ArrayList)oRep["list"]);
            Assert.Equal("BNPAFRPPXXX", oJob["bank"]);
            Assert.Equal(1, oJob["nbacc"]);
            Assert.Equal(1, oJob["nbstmt"]);

            Ok(m_oSrv.Post("DTSBKSTMT/monitorjobpurge", new { idjoblist = new[] { strIdJob } }));
            Assert.Null(Sql("SELECT IDJOB FROM DTSSTMTJOB WHERE IDJOB = ?", strIdJob));
        }

        [Fact]
        public void AfRiskRuleListGivesTheDataOfItsElements()
        {
            m_oSrv.Grant(6351, true);
            m_oSrv.Grant(6352, true);
            m_oSrv.Grant(6355, true);
            var oRep = m_oSrv.Post("DTSAF/risktranscreate", new { product = "STMTSTORE", description = "Listed rule", type = "1", elements = new object[0] });
            Ok(oRep);
            string strId = (string)oRep["elmntid"];
            try
            {
                oRep = m_oSrv.Post("DTSAF/risktranslist", new { });
                Ok(oRep);
                var oRule = ((ArrayList)oRep["risktranslist"]).Cast<Dictionary<string, object>>().Single(r => (string)r["elmntid"] == strId);
                Assert.Equal("Listed rule", oRule["description"]);
                Assert.NotEmpty((ArrayList)oRule["eltdatalist"]);
            }
            finally
            {
                m_oSrv.Post("DTSAF/risktransdelete", new { risktranslist = new[] { strId } });
            }
        }
    }
}

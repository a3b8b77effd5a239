using System;
using System.Collections;
using System.IO;
using DTSBANKSTATEMENT;
using Microsoft.Win32;
using UMAPILib;
using Xunit;

namespace BackEnd.Tests
{
    // 004 statements: the engine's JSON statement file imported by IMPSTMT into MariaDB
    // (db/parts/004_DTSBANKSTATEMENT.sql), balances read back by ACCTSTMT.
    [Collection("InstallPath")]
    public class BankStatementTests
    {
        const string Dsn = "Provider=SQLOLEDB;Data Source=127.0.0.1;Initial Catalog=backend;User ID=backend;Password=backend";

        static string StatementJson(string account, decimal closing)
        {
            return "{\"Statement\":[{\"StatementId\":1,\"IBANAccountId\":\"FR76" + account + "\",\"StatementLocalAccountId\":\"" + account + "\"," +
                "\"StatementAccountOwner\":\"ACME\",\"StatementBICAccount\":\"BNPAFRPP\",\"AccountCurrency\":\"EUR\"," +
                "\"OpeningBalanceAmount\":1000.00,\"OpeningBalanceCreditIndicator\":true,\"OpeningBalanceDateTime\":\"2024-03-04T00:00:00\"," +
                "\"ClosingBalanceAmount\":" + closing.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",\"ClosingBalanceCreditIndicator\":true,\"ClosingBalanceDateTime\":\"2024-03-05T00:00:00\"," +
                "\"ClosingAvailableBalanceAmount\":1150.50,\"ClosingAvailableBalanceCreditIndicator\":true,\"ClosingAvailableBalanceDateTime\":\"2024-03-05T00:00:00\"," +
                "\"CreationDateTime\":\"2024-03-05T08:00:00\",\"Entry\":[" +
                "{\"StatementEntryId\":1,\"Amount\":200.50,\"Currency\":\"EUR\",\"CreditIndicator\":true,\"Reference\":\"R1\",\"BookingDateTime\":\"2024-03-05T00:00:00\",\"ValueDateTime\":\"2024-03-05T00:00:00\"," +
                "\"EntryDetails\":[{\"EndToEndId\":\"E2E-1\",\"DebtorName\":\"O'Brien\"}]}," +
                "{\"StatementEntryId\":2,\"Amount\":50.00,\"Currency\":\"EUR\",\"CreditIndicator\":false,\"Reference\":\"R2\",\"BookingDateTime\":\"2024-03-05T00:00:00\",\"ValueDateTime\":\"2024-03-05T00:00:00\"}]}]}";
        }

        // Runs IMPSTMT.RunJsonToDatabase as the statement worker does and returns the report file.
        static string Import(string account, decimal closing, int mode, string product, string json = null, int type = 1)
        {
            string dir = Path.Combine(Path.GetTempPath(), "bkstmt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "stmt.json"), json ?? StatementJson(account, closing));
            IMPSTMT imp = new IMPSTMT();
            imp.DsnFiType = 1;
            imp.DsnFi = Dsn;
            imp.Product = product;
            Hashtable job = new Hashtable { { "IDJOB", "T" + account }, { "STMTTYPE", type }, { "STMTMODE", mode }, { "STMTFORMAT", "MT940" },
                { "STMTOUTFILE", Path.Combine(dir, "stmt.json") }, { "STMTCONTINUITY", 0 }, { "STMTINTEGRITY", 1 }, { "STMTANTILAUNDERING", 0 }, { "STMTMANDATE", 0 } };
            imp.RunJsonToDatabase(job, Path.Combine(dir, "stmt.rpt"));
            return File.ReadAllText(Path.Combine(dir, "stmt.rpt"));
        }

        static string NewAccount()
        {
            return "3000" + Math.Abs(Guid.NewGuid().GetHashCode()).ToString("D10") + Math.Abs(Guid.NewGuid().GetHashCode() % 1000000).ToString("D6");
        }

        static ACCTSTMT.AccountBalance Balance(string account, ref int count)
        {
            // The currency list the balance formatting reads sits under the install path.
            string inst = Path.Combine(Path.GetTempPath(), "bkstmt-inst");
            Directory.CreateDirectory(inst);
            File.WriteAllText(Path.Combine(inst, "dtspay_isocodes.xml"),
                "<parameters><isocurrencylist><currency code=\"EUR\" decimal=\"2\"><label lcid=\"1033\">Euro</label></currency></isocurrencylist></parameters>");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\RALDEVIO\Common"))
                key.SetValue("INSTALLPATH", inst);

            UMAPIUser user = new UMAPIUser { Workgroup = "WKGRP", Code = "ADMIN", Lang = "09" };
            ACCTSTMT acct = new ACCTSTMT(null, "SELFWORKING", "backend", user);
            ACCTSTMT.sqlparamsbal query = new ACCTSTMT.sqlparamsbal { sortedColumn = "ACCOUNT", sortOrder = "ASC", pageSize = 10, currentPage = 1, bGetCount = true,
                filter = new ACCTSTMT.sqlfilterbal { account = account, bMatchExactAccount = true, searchdateto = "2024-03-05" } };
            var list = acct.AccountBalancesList(user, query, ref count, false, false);
            return list.Count == 1 ? list[0] : null;
        }

        [Fact]
        public void ImportedStatementGivesTheAccountBalance()
        {
            string account = NewAccount();
            string report = Import(account, 1150.50m, 1, "PRODUCT1");
            Assert.Contains("\"status\":\"created\"", report);
            Assert.Contains("\"nbrstmtcreated\": \"1\"", report);

            int count = 0;
            ACCTSTMT.AccountBalance balance = Balance(account, ref count);
            Assert.Equal(1, count);
            Assert.NotNull(balance);
            Assert.Equal("ACME", balance.entity);
            Assert.Equal("BNPAFRPP", balance.bank);
            Assert.Equal("1,000.00", balance.calcclosingamount);
            Assert.Equal("1,150.50", balance.nextcalcclosingamount);
            Assert.Equal("200.50", balance.nexttotalcredit);
            Assert.Equal("50.00", balance.nexttotaldebit);
        }

        [Fact]
        public void StatementFailingIntegrityIsRejectedAndNothingIsKept()
        {
            string account = NewAccount();
            // 1000 + 200.50 - 50 is not 1200.
            string report = Import(account, 1200m, 1, "PRODUCT1");
            Assert.Contains("\"status\":\"rejected\"", report);
            Assert.Contains("Integrity Error", report);
            int count = 0;
            Assert.Null(Balance(account, ref count));
            Assert.Equal(0, count);
        }

        [Fact]
        public void ErrorModeRejectsASecondStatementOfTheSameDay()
        {
            string account = NewAccount();
            Assert.Contains("\"nbrstmtcreated\": \"1\"", Import(account, 1150.50m, 2, "PRODUCT2"));
            string again = Import(account, 1150.50m, 2, "PRODUCT2");
            Assert.Contains("\"nbrstmtrejected\": \"1\"", again);
            Assert.Contains("IMPORT_ERROR_1", again);
        }

        [Fact]
        public void TransferCodeOfAnEntryIsTheClosestBtcDescriptionRow()
        {
            string account = NewAccount(), format = "F" + account;
            // Rows are bank|format|credit indicator|local|domain|family|sub-family: one matches the
            // entry's codes, the other only its format and indicator.
            PrilaNiaFixture.Column(Dsn, "INSERT INTO XC_TABLES (NOM) SELECT 'BTC_DESCRIPTION' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM XC_TABLES WHERE NOM = 'BTC_DESCRIPTION')", new object[0]);
            const string row = "INSERT INTO XC_TRANSCO (ID_TABLE, INPUT, OUTPUT) SELECT ID_TABLE, ?, ? FROM XC_TABLES WHERE NOM = 'BTC_DESCRIPTION'";
            PrilaNiaFixture.Column(Dsn, row, new object[] { "*|" + format + "|C|*|PMNT|RCDT|ESCT", "000100000001" });
            PrilaNiaFixture.Column(Dsn, row, new object[] { "*|" + format + "|C|*|*|*|*", "000900000009" });
            try
            {
                string json = StatementJson(account, 1150.50m).Replace("\"CreationDateTime\"", "\"Format\":\"" + format + "\",\"CreationDateTime\"")
                    .Replace("\"Reference\":\"R1\"", "\"Reference\":\"R1\",\"BankTransactionInternalCode\":\"$TRANSCO$\",\"BankTransactionCode\":\"PMNT\",\"BankTransactionFamilyCode\":\"RCDT\",\"BankTransactionSubFamilyCode\":\"ESCT\"");
                Assert.Contains("\"nbrstmtcreated\": \"1\"", Import(account, 1150.50m, 1, "PRODUCT1", json));
                Assert.Equal("000100000001", Assert.Single(PrilaNiaFixture.Column(Dsn, "SELECT E.BTCINTERNE FROM DTSACCTSTMT_ENTRY E, DTSACCTSTMT_STATEMENT S WHERE E.IDSTMT = S.IDSTMT AND S.LOCALACCOUNTID = ? AND E.REFERENCE = 'R1'", new object[] { account })));
            }
            finally
            {
                PrilaNiaFixture.Column(Dsn, "DELETE FROM XC_TRANSCO WHERE INPUT LIKE ?", new object[] { "*|" + format + "|%" });
            }
        }

        [Fact]
        public void StatementFileInAFolderWithASpaceIsConverted()
        {
            string dir = Path.Combine(Path.GetTempPath(), "bkstmt " + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "stmt.940"), ":20:STMT1\r\n:25:BNPAFRPP/30001\r\n");
            IMPSTMT imp = new IMPSTMT();
            imp.DsnFi = Dsn;
            Hashtable job = new Hashtable { { "STMTTYPE", 1 }, { "STMTFORMAT", "MT940" }, { "STMTINFILE", Path.Combine(dir, "stmt.940") }, { "STMTOUTFILE", Path.Combine(dir, "stmt.json") } };
            string trace = "", error = "";
            imp.RunStmtFileToJson(job, ref trace, ref error);
            Assert.True(string.IsNullOrEmpty(error), error);
            Assert.True(File.Exists(Path.Combine(dir, "stmt.json")));
        }

        [Fact]
        public void IntradayAvailableBalanceIsKeptToItsOwnReport()
        {
            string withBalance = NewAccount(), without = NewAccount();
            Func<string, string, string> report = (account, balance) => "{\"ReportLocalAccountId\":\"" + account + "\",\"ReportAccountOwner\":\"ACME\",\"ReportBICAccount\":\"BNPAFRPP\"," +
                "\"AccountCurrency\":\"EUR\",\"CreationDateTime\":\"2024-03-06T08:00:00\"," + balance + "\"Entry\":[{\"ReportEntryId\":1,\"Amount\":10.50,\"Currency\":\"EUR\"," +
                "\"CreditIndicator\":true,\"Reference\":\"R1\",\"BookingDateTime\":\"2024-03-06T00:00:00\",\"ValueDateTime\":\"2024-03-06T00:00:00\"}]}";
            // Only the first report carries a closing available (CLAV) balance.
            string json = "{\"Report\":[" + report(withBalance, "\"Balance\":[{\"BalanceType\":\"CLAV\",\"BalanceAmount\":500.00,\"BalanceCurrency\":\"EUR\"," +
                "\"BalanceCreditIndicator\":true,\"BalanceDatetime\":\"2024-03-06T00:00:00\"}],") + "," + report(without, "") + "]}";
            Assert.Contains("\"nbrstmtcreated\": \"2\"", Import(withBalance, 0, 1, "PRODUCT1", json, 2));
            const string sql = "SELECT SOLDE_VALEUR FROM DTSPAYCPTE WHERE COMPTE = ?";
            Assert.Equal(500m, decimal.Parse(Assert.Single(PrilaNiaFixture.Column(Dsn, sql, new object[] { withBalance }))));
            Assert.Equal("", Assert.Single(PrilaNiaFixture.Column(Dsn, sql, new object[] { without })));
        }

        [Theory]
        [InlineData("DebtorAccount", "DEBTORACCOUNT")]
        [InlineData("CreditorAccount", "CREDITORACCOUNT")]
        public void IntradayDetailKeepsItsAccountIdentifier(string property, string column)
        {
            string account = NewAccount();
            string json = "{\"Report\":[{\"ReportLocalAccountId\":\"" + account + "\",\"ReportAccountOwner\":\"ACME\",\"ReportBICAccount\":\"BNPAFRPP\",\"AccountCurrency\":\"EUR\"," +
                "\"CreationDateTime\":\"2024-03-06T08:00:00\",\"Entry\":[{\"ReportEntryId\":1,\"Amount\":10.50,\"Currency\":\"EUR\",\"CreditIndicator\":true,\"Reference\":\"R1\"," +
                "\"BookingDateTime\":\"2024-03-06T00:00:00\",\"ValueDateTime\":\"2024-03-06T00:00:00\",\"EntryDetails\":[{\"EndToEndId\":\"E2E-" + account + "\",\"" + property + "\":\"FR7630001007940001234567890\"}]}]}]}";
            Assert.Contains("\"nbrstmtcreated\": \"1\"", Import(account, 0, 1, "PRODUCT1", json, 2));
            Assert.Equal("FR7630001007940001234567890", Assert.Single(PrilaNiaFixture.Column(Dsn, "SELECT " + column + " FROM DTSACCTRPT_ENTRYDETAILS WHERE ENDTOENDID = ?", new object[] { "E2E-" + account })));
        }

        [Fact]
        public void GroupsAfterARejectedOneInTheSameFileAreImported()
        {
            string dir = Path.Combine(Path.GetTempPath(), "bkgrp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string name = "G" + Guid.NewGuid().ToString("N").Substring(0, 12);
            Func<string, string, string> group = (suffix, type) => "{\"name\":\"" + name + suffix + "\",\"type\":" + type + ",\"subtype\":2,\"owner\":\"ADMIN\",\"public\":1,\"element\":[\"31000001\"]}";
            // The first group's type cannot be read, so that group alone is rejected.
            File.WriteAllText(Path.Combine(dir, "grp.json"), "{\"group\":[" + group("A", "\"x\"") + "," + group("B", "0") + "," + group("C", "0") + "]}");
            GRPSTMT grp = new GRPSTMT(null, "SELFWORKING", "backend", new UMAPIUser { Workgroup = "WKGRP", Code = "ADMIN", Lang = "09" });
            grp.DsnFi = Dsn;
            try
            {
                grp.GroupImportBatch(Path.Combine(dir, "grp.json"), Path.Combine(dir, "grp.rpt"));
                Assert.Contains("\"nbrstmtcreated\": \"2\", \"nbrstmtrejected\": \"1\"", File.ReadAllText(Path.Combine(dir, "grp.rpt")));
            }
            finally
            {
                PrilaNiaFixture.Column(Dsn, "DELETE FROM DTSGROUP_ELEMT WHERE GRPNAME LIKE ?", new object[] { name + "%" });
                PrilaNiaFixture.Column(Dsn, "DELETE FROM DTSGROUP WHERE GRPNAME LIKE ?", new object[] { name + "%" });
            }
        }

        [Fact]
        public void StatementAfterARejectedOneInTheSameFileIsImported()
        {
            string account = NewAccount();
            // The first statement's amount cannot be read, so that statement alone is rejected.
            string first = StatementJson(NewAccount(), 1150.50m).Replace("\"Amount\":200.50", "\"Amount\":\"n/a\"");
            string json = first.Substring(0, first.Length - 2) + "," + StatementJson(account, 1150.50m).Substring("{\"Statement\":[".Length);
            Assert.Contains("\"nbrstmtcreated\": \"1\", \"nbrstmtrejected\": \"1\"", Import(account, 1150.50m, 1, "PRODUCT1", json));
            int count = 0;
            Assert.NotNull(Balance(account, ref count));
        }
    }
}

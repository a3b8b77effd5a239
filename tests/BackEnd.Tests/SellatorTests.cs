using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SELLATOR;
using Xunit;

namespace BackEnd.Tests
{
    // 003 anti-fraud lists: pages of the UN and OFAC sanctions lists, read as OfficialExclude builds
    // them, on entries put in their tables (db/parts/003_SELLATOR.sql), and the edition of an entry.
    public class SellatorTests
    {
        const string Dsn = "Provider=SQLOLEDB;Data Source=127.0.0.1;Initial Catalog=backend;User ID=backend;Password=backend";

        static void Exec(string sql, params object[] args)
        {
            var cnx = new ADODB.Connection();
            cnx.Open(Dsn, "", "", -1);
            try
            {
                var cmd = new ADODB.Command { ActiveConnection = cnx, CommandText = sql };
                object affected;
                cmd.Execute(out affected, args);
            }
            finally { cnx.Close(); }
        }

        [Fact]
        public void UnSanctionsListIsReadPageByPageWithItsFilters()
        {
            var user = new UMAPILib.UMAPIUser { Workgroup = CommonLibTests.Workgroup, Code = "ADMIN" };
            string type = "T" + Guid.NewGuid().ToString("N").Substring(0, 10);
            int id = new Random().Next(1000000, 2000000000);
            Exec("INSERT INTO DTSAFUNENTRY (UNID, NAME1, NAME2, NAME3, NAME4, UNTYPE, TYPELST) VALUES (?, 'ALPHA', 'ONE', '', '', ?, 'AL-QAIDA'), (?, 'BRAVO', 'TWO', '', '', ?, 'DPRK'), (?, 'CHARLIE', 'THREE', '', '', ?, 'DPRK')",
                id, type, id + 1, type, id + 2, type);
            Exec("INSERT INTO DTSAFUNALIASLST (UNID, ALIAS) VALUES (?, 'ZULU')", id + 2);

            int total = -1;
            var page = new OfficialExclude.Unsqlparams { sortedColumn = "NAME", sortOrder = "desc", pageSize = 2, currentPage = 1, bGetCount = true,
                filter = new OfficialExclude.Unsqlfilter { searchtype = type } };
            List<OfficialExclude.UnIdentity> first = OfficialExclude.UnIdentityList(user, page, ref total);
            Assert.Equal(3, total);
            Assert.Equal(new[] { "CHARLIE THREE", "BRAVO TWO" }, first.Select(e => e.name));
            Assert.Equal(new[] { (id + 2).ToString(), "DPRK" }, new[] { first[0].id, first[0].program });

            page.currentPage = 2;
            page.bGetCount = false;
            Assert.Equal("ALPHA ONE", OfficialExclude.UnIdentityList(user, page, ref total).Single().name);

            // A name search also finds an entry by one of its aliases; a programme search is exact.
            page.currentPage = 1;
            page.filter.searchname = "ZUL";
            Assert.Equal("CHARLIE THREE", OfficialExclude.UnIdentityList(user, page, ref total).Single().name);
            page.filter.searchname = null;
            page.filter.searchprogram = "AL-QAIDA";
            Assert.Equal("ALPHA ONE", OfficialExclude.UnIdentityList(user, page, ref total).Single().name);
            Assert.Contains("DPRK", OfficialExclude.ProgramList("UN", user));
        }

        [Fact]
        public void OfacEntryIsListedWithTheDetailsOfItsLists()
        {
            var user = new UMAPILib.UMAPIUser { Workgroup = CommonLibTests.Workgroup, Code = "ADMIN" };
            int id = new Random().Next(1000000, 2000000000);
            string name = "N" + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpperInvariant();
            Exec("INSERT INTO DTSAFOFACSDNENTRY (SDNUID, LIST, LASTNAME, FIRSTNAME, SDNTYPE, PUBLISHDATE) VALUES (?, 'SDN', ?, NULL, 'Entity', '2024-05-06')", id, name);
            Exec("INSERT INTO DTSAFOFACSDNPROGRAMLIST (SDNUID, LIST, PROGRAM) VALUES (?, 'SDN', 'IRAN'), (?, 'SDN', 'SDGT')", id, id);
            Exec("INSERT INTO DTSAFOFACSDNADDRESSLIST (SDNUID, LIST, ADDRESS1, CITY, COUNTRY) VALUES (?, 'SDN', '1 Main St', 'Tehran', 'Iran')", id);

            // The name and the address are put together as SQL Server does, a missing part read as empty.
            int total = -1;
            var page = new OfficialExclude.Ofacsqlparams { sortedColumn = "NAME", sortOrder = "asc", pageSize = 10, currentPage = 1, bGetCount = true,
                filter = new OfficialExclude.Ofacsqlfilter { searchname = name, searchinfos = true } };
            OfficialExclude.OfacIdentity entry = OfficialExclude.OfacIdentityList(user, page, ref total).Single();
            Assert.Equal(1, total);
            Assert.Equal(name, entry.name);
            Assert.Equal(new[] { "IRAN", "SDGT" }, entry.program.OrderBy(p => p));
            Assert.Equal("Tehran", entry.addresslist.Single().city);
            Assert.Equal("1 Main St", entry.addresslist.Single().address);
        }

        [Fact]
        public void OfacAddressFiltersFindTheEntryOfTheListHoldingTheAddress()
        {
            var user = new UMAPILib.UMAPIUser { Workgroup = CommonLibTests.Workgroup, Code = "ADMIN" };
            int id = new Random().Next(1000000, 2000000000);
            string name = "N" + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpperInvariant();
            Exec("INSERT INTO DTSAFOFACSDNENTRY (SDNUID, LIST, LASTNAME, FIRSTNAME, SDNTYPE) VALUES (?, 'SDN', ?, NULL, 'Entity'), (?, 'CONS', ?, NULL, 'Entity')", id, name, id, name);
            Exec("INSERT INTO DTSAFOFACSDNADDRESSLIST (SDNUID, LIST, ADDRESS1, CITY, COUNTRY) VALUES (?, 'SDN', '1 Main St', 'Tehran', 'Iran'), (?, 'CONS', '2 Side St', 'Damascus', 'Syria')", id, id);

            // The same number in two lists: each address belongs to the entry of its own list.
            int total = -1;
            var page = new OfficialExclude.Ofacsqlparams { sortedColumn = "LIST", sortOrder = "asc", pageSize = 10, currentPage = 1, bGetCount = true,
                filter = new OfficialExclude.Ofacsqlfilter { searchname = name, searchcountry = "Iran" } };
            Assert.Equal("SDN", OfficialExclude.OfacIdentityList(user, page, ref total).Single().list);
            Assert.Equal(1, total);
            page.filter.searchcountry = null;
            page.filter.searchcity = "Damascus";
            Assert.Equal("CONS", OfficialExclude.OfacIdentityList(user, page, ref total).Single().list);
        }

        [Fact]
        public void EditionGivesBackItsConnection()
        {
            // A workgroup of its own whose connection pool holds a single connection.
            string workgroup = "AF" + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpperInvariant();
            string cnx = Dsn + ";Max Pool Size=1;Connect Timeout=2";
            Exec("INSERT INTO UM_WORKGROUP (WORKGROUP, CONNECTION) VALUES (?, ?)", workgroup, cnx);
            try
            {
                File.Delete(OfficialExclude.Edition(new UMAPILib.UMAPIUser { Workgroup = workgroup, Code = "ADMIN" }, 1, "UN"));
                var after = new ADODB.Connection();
                after.Open(cnx, "", "", -1);
                after.Close();
            }
            finally { Exec("DELETE FROM UM_WORKGROUP WHERE WORKGROUP = ?", workgroup); }
        }
    }
}

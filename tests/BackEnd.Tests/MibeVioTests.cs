using System;
using System.IO;
using System.Linq;
using MibeVio.Database;
using MibeVio.FMTAPI;
using remoteclient;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// The XDLO store is chosen by the process-wide XDLO_STORE variable: tests of this collection
    /// run alone.
    /// </summary>
    [CollectionDefinition("XdloStore", DisableParallelization = true)]
    public class XdloStoreCollection
    {
    }

    /// <summary>
    /// The MibeVio console plug-ins: data links per workgroup through the XDLO server (001) and the
    /// FORMATS licence check of the format catalogue (002). The XDLO store is a file of this class.
    /// </summary>
    [Collection("XdloStore")]
    public class MibeVioTests : IDisposable
    {
        private static readonly string s_store = Path.Combine(Path.GetTempPath(), "mibevio-" + Guid.NewGuid().ToString("N"), "xdlo.xml");
        private readonly string m_previous = Environment.GetEnvironmentVariable("XDLO_STORE");

        public MibeVioTests()
        {
            Environment.SetEnvironmentVariable("XDLO_STORE", s_store);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDLO_STORE", m_previous);
        }

        private static IDataLinksGroup RemoteGroup(string name)
        {
            IXDLOCOM xdlo = new CDComXDLOClass().GetRemoteXDLO();
            IDataLinksGroup group = xdlo.GetDLGroups().Find(name);
            xdlo.CloseSession();
            return group;
        }

        [Fact]
        public void DataLinkListing_ShowsWorkgroupsAndLinksOfTheXdloServer()
        {
            BLEItemDataLinksGroup workgroup = BLEDatabase.GetInstance().DataLinksGroups.Find("WKGRP");

            Assert.NotNull(workgroup);
            BLEItemDataLink cs = workgroup.DataLinks.Find("CS");
            Assert.Equal("SQLOLEDB", cs.Provider.Name);
            Assert.Equal("127.0.0.1", cs.DataSource);
            Assert.Equal("backend", cs.InitialCatalog);
            Assert.Equal(new[] { "dba", "dbo", "users" }, cs.Cast<BLEItemDBAccount>().Select(a => (string)a.Name));
            Assert.DoesNotContain(workgroup.DataLinks.AvailableProducts, p => p.Name == "CS");
            Assert.Contains(BLEDatabase.GetInstance().GetProductDataLinksGroups("CS"), g => (string)g.Name == "WKGRP");
        }

        [Fact]
        public void AddWorkgroup_IsKeptByTheServer_RefusedTwice_AndRemoved()
        {
            BLEItemDataLinksGroups groups = BLEDatabase.GetInstance().DataLinksGroups;
            string name = "G" + Guid.NewGuid().ToString("N").Substring(0, 8);

            BLEItemDataLinksGroup group = groups.Add(name);

            Assert.NotNull(RemoteGroup(name));
            Assert.Same(group, groups.Find(name));
            BLEDatabaseException twice = Assert.Throws<BLEDatabaseException>(() => groups.Add(name));
            Assert.Equal(BLEDatabaseExceptions.DataLinksGroupAlreadyExists, twice.MessageId);

            group.Remove();

            Assert.Null(RemoteGroup(name));
            Assert.Null(groups.Find(name));
        }

        [Fact]
        public void AddDataLink_StoresProviderDsnAndOdbcSettings_AndRefusesTheSameProductTwice()
        {
            BLEItemDataLinksGroup group = BLEDatabase.GetInstance().DataLinksGroups.Add("L" + Guid.NewGuid().ToString("N").Substring(0, 8));
            DatabasePropertiesMSSQL properties = new DatabasePropertiesMSSQL { Datasource = "127.0.0.1", InitialCatalog = "u2", IsODBCConnection = true };

            BLEItemDataLink link = group.DataLinks.Add(new ProductU2(), new ProviderSQLServer2012Native(), properties);

            IDataLink remote = RemoteGroup((string)group.Name).GetDataLinks().Find("U2");
            Assert.Equal("SQLNCLI11", remote.Provider);
            Assert.Equal("u2", remote.DSN);
            Assert.Equal("SQL Server Native Client 11.0", remote.ODBCDriver);
            Assert.True(remote.IsODBC);
            Assert.Same(link, group.DataLinks.Find("U2"));
            BLEDatabaseException twice = Assert.Throws<BLEDatabaseException>(() => group.DataLinks.Add(new ProductU2(), new ProviderSQLServer2012Native(), properties));
            Assert.Equal(BLEDatabaseExceptions.DataLinkAlreadyExists, twice.MessageId);
        }

        [Fact]
        public void CheckDatabase_RefusesAModelNotInstalled_AndOneOfAnotherVersion()
        {
            BLEItemDataLinksGroup workgroup = BLEDatabase.GetInstance().DataLinksGroups.Find("WKGRP");
            string prefix = "T" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
            Product product = new Product("CS", "cs", prefix);

            BLEDatabaseException missing = Assert.Throws<BLEDatabaseException>(() => workgroup.CheckDatabase(product));
            Assert.Equal(BLEDatabaseExceptions.DatabaseNotValid, missing.MessageId);

            using (System.Data.Common.DbConnection conn = UMAPILib.UMAPIConnection.CreateAndOpenDbConnection(workgroup.XCSConnString, "", false))
            {
                System.Data.Common.DbCommand insert = conn.CreateCommand();
                insert.CommandText = "INSERT INTO XL_CONFIGURATION (APPLICATION, PROPERTIES) VALUES (@app, '0.9')";
                System.Data.Common.DbParameter app = insert.CreateParameter();
                app.ParameterName = "@app";
                app.Value = prefix + "_MODEL";
                insert.Parameters.Add(app);
                insert.ExecuteNonQuery();
            }

            BLEDatabaseException old = Assert.Throws<BLEDatabaseException>(() => workgroup.CheckDatabase(product));
            Assert.Equal(BLEDatabaseExceptions.DatabaseNotUpToDate, old.MessageId);
            Assert.Contains("0.9", old.Message);
        }

        [Fact]
        public void FormatCatalogue_IsRefusedWithoutFormatsLicence()
        {
            BLEFMTAPIException refused = Assert.Throws<BLEFMTAPIException>(() => BLEFMTAPI.GetInstance().CheckAvailability());

            Assert.Equal("The FORMATS licence is not registered on this machine.", refused.Message);
        }
    }
}

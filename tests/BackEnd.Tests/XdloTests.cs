using System;
using System.IO;
using Xunit;

namespace BackEnd.Tests
{
    // The XDLO data-link server stand-in, used the way the services use it.
    [Collection("XdloStore")]
    public class XdloTests : IDisposable
    {
        private readonly string m_store = Path.Combine(Path.GetTempPath(), "xdlo" + Guid.NewGuid().ToString("N") + ".xml");
        private readonly string m_previous = Environment.GetEnvironmentVariable("XDLO_STORE");

        public XdloTests()
        {
            Environment.SetEnvironmentVariable("XDLO_STORE", m_store);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDLO_STORE", m_previous);
            File.Delete(m_store);
        }

        [Fact]
        public void GroupAndLinkCreatedAreReadBackAsThePayConstructorReadsThem()
        {
            remoteclient.IXDLOCOM admin = new remoteclient.CDComXDLO().GetRemoteXDLO();
            remoteclient.IDataLinksGroup group = admin.GetDLGroups().AddNew("WKPAY");
            remoteclient.IDataLink created = group.GetDataLinks().AddNew("BCP", "SQLOLEDB", "127.0.0.1", "backend");
            created.GetDBAccounts().AddNew("dbo", "backend", "backend", remoteclient.enAuthorizationType.enAuthtypeDBMS);
            admin.CloseSession();

            // As in PAY's constructor: the workgroup's links, their count, the first known link with a guid.
            remoteclient.IXDLOCOM objXDLO = new remoteclient.CDComXDLO().GetRemoteXDLO();
            remoteclient.IDataLinks objXDLDataLinks = objXDLO.GetDLGroups().Find("WKPAY").GetDataLinks();
            Assert.Equal(1, objXDLDataLinks.Count);
            Assert.Null(objXDLDataLinks.Find("P5"));
            remoteclient.IDataLink objXDLDataLink = objXDLDataLinks.Find("BCP");
            Assert.NotEqual("", objXDLDataLink.Guid);
            Assert.Equal(-1, objXDLDataLink.Provider.IndexOf("ORA", StringComparison.InvariantCultureIgnoreCase));
            Assert.Equal("[backend].dbo", "[" + objXDLDataLink.InitCatalog + "].dbo");
            // As in PAY.TransactionPosting.cs/DTSPAY: the dbo connection string of the workgroup's link.
            Assert.Equal("Provider=SQLOLEDB;Data Source=127.0.0.1;Initial Catalog=backend;User ID=backend;Password=backend",
                objXDLO.GetDLGroups().Find("WKPAY").GetDataLinks().Find("BCP").GetConnStrDBO());
            // No dba account was given to this link.
            Assert.Throws<System.Runtime.InteropServices.COMException>(() => objXDLDataLink.GetConnStrDBA());
            objXDLO.CloseSession();
        }

        [Fact]
        public void ServerHandlesGiveTheSeededWorkgroupAndEndWithTheSession()
        {
            var server = new XDLO_COM_SERVER.CXDLOCOMSERVER();
            server.Open();
            string groups = server.GetUserDLGroups(@"DOM\admin", @"DOM\someone");
            string group = server.GetDLGroupsFind(@"DOM\admin", groups, "WKGRP");
            string links = server.GetDLGroupGetDataLinks(groups, group);
            string link = server.GetDLinksFind(groups, group, links, "CS");
            // Any NT user reaches the seeded link through its 'users' account (referencing Everyone).
            Assert.Equal("Provider=SQLOLEDB;Data Source=127.0.0.1;Initial Catalog=backend;User ID=backend;Password=backend",
                server.GetDLinkGetConnStr(@"DOM\admin", groups, group, links, link, @"DOM\someone"));
            Assert.Equal("WKGRP", server.GetEx(@"DOM\admin", @"DOM\someone", "CS", XDLO_COM_SERVER.enRetValueType.rvtUserWorkgroupName));
            Assert.Equal("", server.GetDLinksFind(groups, group, links, "P5"));

            server.CloseSession(groups);
            Assert.Throws<System.Runtime.InteropServices.COMException>(() => server.GetDLinksGetCount(groups, group, links));
        }
    }
}

// 014 builds its own copy of 013's settings reader and enums (public in both): referenced under an alias.
extern alias xdlo;
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using xdlo::Belmemex.client;
using Xunit;

namespace BackEnd.Tests
{
    // The XDLO client (014) against the /XDLO service hosted by the PrilaNia fixture; its config
    // (Belmemex.client.xdlo.dll.config beside it) is pointed at that host, the XDLO store is a fresh file.
    [Collection("XdloStore")]
    public class XdloClientTests : IClassFixture<PrilaNiaFixture>, IDisposable
    {
        private readonly string m_store = Path.Combine(Path.GetTempPath(), "xdloclient" + Guid.NewGuid().ToString("N") + ".xml");
        private readonly string m_previous = Environment.GetEnvironmentVariable("XDLO_STORE");
        private readonly string m_config = typeof(BelmeMexXdlo).Assembly.Location + ".config";
        private readonly string m_savedConfig;

        public XdloClientTests(PrilaNiaFixture p_oFixture)
        {
            Environment.SetEnvironmentVariable("XDLO_STORE", m_store);
            m_savedConfig = File.ReadAllText(m_config);
            var config = XDocument.Parse(m_savedConfig);
            config.Descendants("add").Single(a => (string)a.Attribute("key") == "http_servicehost_SCPSServer").SetAttributeValue("value", p_oFixture.Url);
            config.Save(m_config);
        }

        public void Dispose()
        {
            File.WriteAllText(m_config, m_savedConfig);
            Environment.SetEnvironmentVariable("XDLO_STORE", m_previous);
            File.Delete(m_store);
        }

        [Fact]
        public void XdloClientListsGroupsAndFindsTheOneItAdds()
        {
            var oXdlo = new BelmeMexXdlo();
            // The caller makes the token from the session and its own identity: session;user;host;domain.
            string strToken = oXdlo.XDLOGetSession() + ";" + Environment.UserName + ";" + Environment.MachineName + ";" + Environment.UserDomainName;
            string strGroups = oXdlo.XDLOGetDLGroups(strToken, Environment.UserName);

            var lstNames = Enumerable.Range(1, oXdlo.DLGroupsGetCount(strToken, strGroups))
                .Select(i => oXdlo.DLGroupGetName(strToken, strGroups, oXdlo.DLGroupsGetItem(strToken, strGroups, i))).ToList();
            Assert.Equal(new[] { "WKGRP" }, lstNames);

            oXdlo.DLGroupsAddNew(strToken, strGroups, "WKXDLO");
            Assert.Equal(2, oXdlo.DLGroupsGetCount(strToken, strGroups));
            Assert.Equal("WKXDLO", oXdlo.DLGroupGetName(strToken, strGroups, oXdlo.DLGroupsFind(strToken, strGroups, "WKXDLO")));
            oXdlo.XDLOCloseSession(strToken);
        }

        [Fact]
        public void XdloClientRaisesTheServerErrorsAndIsRefusedWithoutIdentity()
        {
            var oXdlo = new BelmeMexXdlo();
            string strSession = oXdlo.XDLOGetSession();
            // The bare session id is not a token: the service answers Forbidden.
            Assert.Throws<Exception>(() => oXdlo.XDLOGetDLGroups(strSession, Environment.UserName));

            string strToken = strSession + ";" + Environment.UserName + ";" + Environment.MachineName + ";" + Environment.UserDomainName;
            string strGroups = oXdlo.XDLOGetDLGroups(strToken, Environment.UserName);
            // A reply with error.number set becomes an exception carrying the server's description.
            var oEx = Assert.Throws<Exception>(() => oXdlo.DLGroupsAddNew(strToken, strGroups, "WKGRP"));
            Assert.Contains("already exists", oEx.Message);
            Assert.Equal(1, oXdlo.DLGroupsGetCount(strToken, strGroups));
            oXdlo.XDLOCloseSession(strToken);
        }
    }
}

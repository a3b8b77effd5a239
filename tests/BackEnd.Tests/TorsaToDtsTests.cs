using System.Collections;
using System.Net;
using Xunit;

namespace BackEnd.Tests
{
    // DTS-common services of the main service program (DTS, Home, GED, REF, APIBANK), each hosted
    // in-process as the service program hosts it, called with a session of a user of their own.
    public class TorsaToDtsFixture : TorsaToFixture
    {
        public TorsaToDtsFixture() : base("DTSTEST")
        {
            Host(typeof(TorsaTo.DTS), "DTS");
            Host(typeof(TorsaTo.Home), "DTSHome");
            Host(typeof(TorsaTo.GED), "DTSGED");
            Host(typeof(TorsaTo.REF), "DTSREF");
            Host(typeof(TorsaTo.APIBANK), "CYVOVO");
        }
    }

    public class TorsaToDtsTests : IClassFixture<TorsaToDtsFixture>
    {
        private readonly TorsaToDtsFixture m_oSrv;

        public TorsaToDtsTests(TorsaToDtsFixture p_oFixture)
        {
            m_oSrv = p_oFixture;
        }

        [Fact]
        public void HomeAnswersAreYouReadyWithoutSession()
        {
            string strBody;
            Assert.Equal(HttpStatusCode.OK, m_oSrv.Status("DTSHome/areyouready", null, false, out strBody));
            Assert.Equal("Ok", strBody);
        }

        [Fact]
        public void DtsRefusesACallWithoutTheSessionHeaders()
        {
            string strBody;
            Assert.Equal(HttpStatusCode.Forbidden, m_oSrv.Status("DTS/apifmtproductlist", null, false, out strBody));
        }

        [Fact]
        public void ApifmtProductListNeedsItsRightThenListsTheCatalogue()
        {
            m_oSrv.Grant(6103, false);
            Assert.Equal(6103, TorsaToFixture.Error(m_oSrv.Post("DTS/apifmtproductlist")));

            m_oSrv.Grant(6103, true);
            var oRep = m_oSrv.Post("DTS/apifmtproductlist");
            Assert.Equal(0, TorsaToFixture.Error(oRep));
            Assert.IsType<ArrayList>(oRep["products"]);
        }

        [Fact]
        public void GedYoudocConfigIsStoredAndReadBack()
        {
            m_oSrv.Grant(6981, true);
            var oSet = m_oSrv.Post("DTSGED/youdoc/setconfig", new { user = "u1", pwd = "MTIzNDU2Nzg=", baseurl = "https://youdoc.example", servicecontext = "eyJ9", tenantid = "01", departmentid = "02", pacid = "PAC", origin = "SXA" });
            Assert.Equal(0, TorsaToFixture.Error(oSet));

            var oGet = m_oSrv.Post("DTSGED/youdoc/getconfig");
            Assert.Equal(0, TorsaToFixture.Error(oGet));
            Assert.Equal("u1", oGet["user"]);
            Assert.Equal("https://youdoc.example", oGet["baseurl"]);
            Assert.Equal("PAC", oGet["pacid"]);
            // The password is never sent back.
            Assert.False(oGet.ContainsKey("pwd"));
        }

        [Fact]
        public void GedRefusesABaseUrlThatIsNotAnAbsoluteUrl()
        {
            m_oSrv.Grant(6982, true);
            var oSet = m_oSrv.Post("DTSGED/datalink/setconfig", new { baseurl = "not a url", origin = "SXA" });
            Assert.Equal("Invalid url.", TorsaToFixture.Description(oSet));
        }

        [Fact]
        public void RefCompanyListReadsTheCompanies()
        {
            m_oSrv.Grant(6722, true);
            var oRep = m_oSrv.Post("DTSREF/refcompanylist");
            Assert.Equal(0, TorsaToFixture.Error(oRep));
            Assert.IsType<ArrayList>(oRep["companies"]);
        }

        [Fact]
        public void ApiBankAfterBankConfigNeedsItsRight()
        {
            m_oSrv.Grant(6701, false);
            Assert.Equal(6701, TorsaToFixture.Error(m_oSrv.Post("CYVOVO/afterbank/getconfig")));
            m_oSrv.Grant(6701, true);
            Assert.Equal(0, TorsaToFixture.Error(m_oSrv.Post("CYVOVO/afterbank/getconfig")));
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using Xunit;

namespace BackEnd.Tests
{
    // Payment service (PAY, route DTSPAY) hosted in-process, called with a session of its own
    // user; the job data is in db/parts/020_PAY.sql.
    public class TorsaToPayFixture : TorsaToFixture
    {
        public TorsaToPayFixture() : base("PAYTEST")
        {
            Host(typeof(TorsaTo.PAY), "DTSPAY");
        }
    }

    public class TorsaToPayTests : IClassFixture<TorsaToPayFixture>
    {
        private const string JobId = "0B1C2D3E-0000-4000-8000-0000000000A1";
        private readonly TorsaToPayFixture m_oSrv;

        public TorsaToPayTests(TorsaToPayFixture p_oFixture)
        {
            m_oSrv = p_oFixture;
        }

        [Fact]
        public void PayJobListNeedsItsRightThenFollowsTheJob()
        {
            m_oSrv.Grant(6217, false);
            Assert.Equal(6217, TorsaToFixture.Error(m_oSrv.Post("DTSPAY/payjoblist", new { filter = new { idjob = JobId } })));

            m_oSrv.Grant(6217, true);
            var oRep = m_oSrv.Post("DTSPAY/payjoblist", new { filter = new { idjob = JobId, statusjob = "3" } });
            Assert.Equal(0, TorsaToFixture.Error(oRep));
            Assert.Equal(1, Convert.ToInt32(oRep["totalRecords"]));
            var oJob = (Dictionary<string, object>)((ArrayList)oRep["payjoblist"])[0];
            Assert.Equal(JobId, oJob["idjob"]);
            Assert.Equal(20, Convert.ToInt32(oJob["jobstatus"]));
        }

        [Fact]
        public void PayJobListStatusFilterLeavesOutAJobOfAnotherStatus()
        {
            m_oSrv.Grant(6217, true);
            var oRep = m_oSrv.Post("DTSPAY/payjoblist", new { filter = new { idjob = JobId, statusjob = "2" } });
            Assert.Equal(0, TorsaToFixture.Error(oRep));
            Assert.Equal(0, Convert.ToInt32(oRep["totalRecords"]));
        }

        [Fact]
        public void PayTrnListByJobListsTheTransactionsOfTheJob()
        {
            m_oSrv.Grant(6217, true);
            var oRep = m_oSrv.Post("DTSPAY/paytrnlistbyjob/" + JobId, new { });
            Assert.Equal(0, TorsaToFixture.Error(oRep));
            var oTrn = (Dictionary<string, object>)((ArrayList)oRep["paytrnlist"])[0];
            Assert.Equal("TRN-0001", oTrn["reference"]);
            Assert.Equal("EUR", oTrn["currency"]);
        }
    }
}

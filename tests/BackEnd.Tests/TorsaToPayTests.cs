using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using Xunit;

namespace BackEnd.Tests
{
    // Payment service (PAY, route DTSPAY) hosted in-process, called with a session of its own
    // user; the job, workflow and bank file data is in db/parts/020_PAY.sql.
    public class TorsaToPayFixture : TorsaToFixture
    {
        public TorsaToPayFixture() : base("PAYTEST")
        {
            File.WriteAllText(Path.Combine(InstallPath, "dtspay_isocodes.xml"),
                "<parameters><isocurrencylist><currency code=\"EUR\" decimal=\"2\"><label lcid=\"1033\">Euro</label></currency></isocurrencylist></parameters>");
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
        // A posted flow of two payments becomes a waiting job with its notification event;
        // the worker's import round records one batch per payment type, its execution round
        // checks them, makes a remittance of each and generates its payment file, and the job
        // ends well (20); following the job lists the remittances and the file is downloaded.
        [Fact]
        public void PayPostTrnThenTheWorkerRoundsEndTheJobWithItsRemittancesAndFiles()
        {
            foreach (int iRight in new[] { 6205, 6206, 6217 })
                m_oSrv.Grant(iRight, true);
            TorsaTo.PayTasks.HashSendFileCmd["PAYPOST_DEFAULT"] = "NO ACTION";
            string strFlow = "{ \"Transaction\": [ " + Trn("TREA", "PAYPOST-T1", "100.50") + ", " + Trn("SUPP", "PAYPOST-S1", "20.00") + " ] }";
            var oRep = m_oSrv.Post("DTSPAY/payposttrn", new { file = Gzip(strFlow), origin = "PAYPOST", nbroftrn = "2" });
            Assert.Equal(0, TorsaToFixture.Error(oRep));
            string strIdJob = (string)oRep["idjob"];
            try
            {
                Assert.Equal(0, Convert.ToInt32(Scalar("SELECT JOBSTATUS FROM DTSPAYJOB WHERE IDJOB = ? AND WORKGROUP = ? AND PAYMODE = 'APPLICANT'", strIdJob, m_oSrv.Workgroup)));
                Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM DTSPUSHEVT WHERE REQUESTEVT LIKE ? AND STATUSEVT = 0", strIdJob + "$%")));

                var lstWorkgroups = new List<string>();
                TorsaTo.PayTasks.GetListOfWorkGroup(ref lstWorkgroups, "");
                // The push worker takes the event (it leaves status 0, with its start and end dates),
                // as it takes every event of the last two days ({fn now()} - 2): this one is a minute old.
                Sql("UPDATE DTSPUSHEVT SET RECDATEEVT = RECDATEEVT - INTERVAL 1 MINUTE WHERE REQUESTEVT LIKE ?", strIdJob + "$%");
                bool bPush = false;
                new TorsaTo.PayTasks().PushPayEventStatus(m_oSrv.Workgroup, ref bPush);
                Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM DTSPUSHEVT WHERE REQUESTEVT LIKE ? AND STATUSEVT <> 0 AND STARTDATEEVT IS NOT NULL AND ENDDATEEVT IS NOT NULL", strIdJob + "$%")));
                bool bContinue = true;
                for (int i = 0; i < 20 && bContinue && Convert.ToInt32(Scalar("SELECT JOBSTATUS FROM DTSPAYJOB WHERE IDJOB = ?", strIdJob)) == 0; i++)
                    new TorsaTo.PayTasks().CreatePayBatch(m_oSrv.Workgroup, ref bContinue);
                Assert.Equal(10, Convert.ToInt32(Scalar("SELECT JOBSTATUS FROM DTSPAYJOB WHERE IDJOB = ?", strIdJob)));
                bContinue = true;
                for (int i = 0; i < 20 && bContinue && Convert.ToInt32(Scalar("SELECT JOBSTATUS FROM DTSPAYJOB WHERE IDJOB = ?", strIdJob)) == 10; i++)
                    new TorsaTo.PayTasks().ExecutePayBatch(m_oSrv.Workgroup, ref bContinue);
                Assert.True(20 == Convert.ToInt32(Scalar("SELECT JOBSTATUS FROM DTSPAYJOB WHERE IDJOB = ?", strIdJob)), Convert.ToString(Scalar("SELECT JOBERROR FROM DTSPAYJOB WHERE IDJOB = ?", strIdJob)));

                var oBatch = m_oSrv.Post("DTSPAY/followbatch", new { idjob = strIdJob, origin = "PAYPOST" });
                Assert.True(TorsaToFixture.Error(oBatch) == 0, TorsaToFixture.Description(oBatch));
                var oFile = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Dictionary<string, object>>(Gunzip((string)oBatch["file"]));
                var lstRemittances = (ArrayList)oFile["remittance_list"];
                Assert.Equal(2, lstRemittances.Count);
                var oRemittance = (Dictionary<string, object>)lstRemittances[0];
                Assert.Equal("RmGenerated", oRemittance["statusrm"]);

                var oGen = m_oSrv.Post("DTSPAY/payfilegen", new { payidfile = (string)oRemittance["idfic"] });
                Assert.True(TorsaToFixture.Error(oGen) == 0, TorsaToFixture.Description(oGen));
                string strPayFile = Encoding.UTF8.GetString(Convert.FromBase64String((string)oGen["paygenfile"]));
                Assert.Contains(oRemittance["refrm"] + ";", strPayFile);
                Assert.Contains(";FR7611111222223333333333344;ES8455552222776666666666", strPayFile);
            }
            finally
            {
                Sql("DELETE FROM DTSPAYCORRID WHERE IDFIC IN (SELECT IDFIC FROM DTSPAYGENFILE WHERE IDJOB = ?)", strIdJob);
                Sql("DELETE FROM DTSPAYGENFILE WHERE IDJOB = ?", strIdJob);
                Sql("DELETE FROM DTSPAYSTATUS_REMISE WHERE IDREMISE IN (SELECT IDREMISE FROM DTSPAYVIR WHERE VPNAME = 'PAYPOST')");
                Sql("DELETE FROM DTSPAYREMISE WHERE IDREMISE IN (SELECT IDREMISE FROM DTSPAYVIR WHERE VPNAME = 'PAYPOST')");
                Sql("DELETE FROM DTSPAYVIR WHERE VPNAME = 'PAYPOST'");
                Sql("DELETE FROM DTSPAYBATCH WHERE IDFILE IN (SELECT IDFILE FROM DTSPAYORIFILE WHERE IDJOB = ?)", strIdJob);
                Sql("DELETE FROM DTSPAYORIFILE WHERE IDJOB = ?", strIdJob);
                Sql("DELETE FROM DTSPUSHEVT WHERE REQUESTEVT LIKE ?", strIdJob + "$%");
                Sql("DELETE FROM DTSPAYJOB WHERE IDJOB = ?", strIdJob);
            }
        }

        // The seeded job has a remittance but no generated file: following it lists that remittance.
        [Fact]
        public void FollowBatchOfAJobWithoutGeneratedFilesListsItsRemittances()
        {
            m_oSrv.Grant(6205, true);
            var oBatch = m_oSrv.Post("DTSPAY/followbatch", new { idjob = JobId, origin = "SXA" });
            Assert.True(TorsaToFixture.Error(oBatch) == 0, TorsaToFixture.Description(oBatch));
            var oFile = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Dictionary<string, object>>(Gunzip((string)oBatch["file"]));
            var oRemittance = (Dictionary<string, object>)((ArrayList)oFile["remittance_list"])[0];
            Assert.Equal("RM-0001", oRemittance["refrm"]);
            Assert.Equal("RmPending", oRemittance["statusrm"]);
        }

        // The transaction-control worker runs the job of a control procedure's risk-rule task
        // (type 6, provider SAGE) to its end, as it does the black-list task.
        [Fact]
        public void ARiskRuleControlJobEnds()
        {
            string strIdJob = Guid.NewGuid().ToString().ToUpper();
            Sql("INSERT INTO DTSAFJOB (IDJOB,JOBSTATUS,DATECREA,REQUEST,WORKGROUP,VPNAME,PROVIDER,CTRLTYPE) VALUES (?,0,{fn now()},?,?,'RISKTEST','SAGE','TRANSACTION')",
                strIdJob, "{\"fileid\":\"" + Guid.NewGuid() + "\",\"origin\":\"RISKTEST\",\"mode\":\"0\",\"format\":\"XML\",\"ctrlano\":\"0\",\"rule\":\"6\"}", m_oSrv.Workgroup);
            try
            {
                RunControlJob(strIdJob);
                Assert.Equal(2, Convert.ToInt32(Scalar("SELECT JOBSTATUS FROM DTSAFJOB WHERE IDJOB = ?", strIdJob)));
            }
            finally
            {
                Sql("DELETE FROM DTSAFJOB WHERE IDJOB = ?", strIdJob);
            }
        }

        // When the control of a file whose workflow cleans after anti-fraud finds an anomaly,
        // the worker has the file cleaned before its workflow ends: it ends without that line.
        [Fact]
        public void AControlWithAnAnomalyEndsTheWorkflowOfTheCleanedFile()
        {
            string strIdJob = Guid.NewGuid().ToString().ToUpper(), strFile = "PAYCLN-" + strIdJob.Substring(0, 8);
            Sql("INSERT INTO DTSPAYWORKFLOW (STATUS, FMTFORMAT, LABEL, VPNAME, WORKGROUP, CTRLAF, CANCELFILEAFTERAF, CLEANFILEAFTERAF, POSTCTRL) VALUES (1, 'VIR_160', ?, 'PAYWF', ?, 1, 0, 1, 2)", strFile, m_oSrv.Workgroup);
            Sql("INSERT INTO DTSAFBANKFILE (FILE_ID, STATUS, VPNAME, IDWF) VALUES (?, 18, 'PAYWF', (SELECT MAX(IDWF) FROM DTSPAYWORKFLOW WHERE LABEL = ?))", strFile, strFile);
            Sql("INSERT INTO DTSAFBANKFILECP (FILE_ID, POSITION, HPNUM, AFANOID) VALUES (?, 1, '1', 0), (?, 2, '1', 5)", strFile, strFile);
            Sql("INSERT INTO DTSAFJOB (IDJOB,JOBSTATUS,DATECREA,REQUEST,WORKGROUP,VPNAME,PROVIDER,CTRLTYPE) VALUES (?,0,{fn now()},?,?,'PAYWF','SAGE','TRANSACTION')", strIdJob,
                "{\"fileid\":\"" + strFile + "\",\"origin\":\"PAYWF\",\"mode\":\"0\",\"format\":\"VIR_160\",\"ctrlano\":\"1\",\"cancelfileafteraf\":\"0\",\"cleanfileafteraf\":\"1\",\"sendfileafteraf\":\"0\",\"rule\":\"6\"}", m_oSrv.Workgroup);
            try
            {
                RunControlJob(strIdJob);
                Assert.Equal("15/1", Convert.ToString(Scalar("SELECT CONCAT(STATUS, '/', (SELECT GROUP_CONCAT(POSITION) FROM DTSAFBANKFILECP WHERE FILE_ID = ?)) FROM DTSAFBANKFILE WHERE FILE_ID = ?", strFile, strFile)));
            }
            finally
            {
                Sql("DELETE FROM DTSAFJOB WHERE IDJOB = ?", strIdJob);
                Sql("DELETE FROM DTSAFBANKFILECP WHERE FILE_ID = ?", strFile);
                Sql("DELETE FROM DTSAFBANKFILE WHERE FILE_ID = ?", strFile);
                Sql("DELETE FROM DTSPAYWORKFLOW WHERE LABEL = ?", strFile);
            }
        }

        // With the TRUSTPAIR settings of its origin, the worker runs the provider's control of a
        // managed file to its end, and the file is controlled (20).
        [Fact]
        public void ATrustpairControlJobEnds()
        {
            string strIdJob = Guid.NewGuid().ToString().ToUpper(), strFileId = Guid.NewGuid().ToString().ToUpper();
            TorsaTo.PayTasks.HashTrustpairMode["TPTEST_DEFAULT"] = "TEST";
            TorsaTo.PayTasks.HashTrustpairBearerToken["TPTEST_DEFAULT"] = "TOKEN";
            Sql("INSERT INTO DTSAFBANKFILE (FILE_ID, STATUS, DATECREA, VPNAME) VALUES (?, 11, {fn now()}, 'TPTEST')", strFileId);
            Sql("INSERT INTO DTSAFJOB (IDJOB,JOBSTATUS,DATECREA,REQUEST,WORKGROUP,VPNAME,PROVIDER,CTRLTYPE) VALUES (?,0,{fn now()},?,?,'TPTEST','TRUSTPAIR','TRANSACTION')",
                strIdJob, "{\"fileid\":\"" + strFileId + "\",\"origin\":\"TPTEST\",\"mode\":\"1\",\"format\":\"VIR_160\",\"provider\":\"0\"}", m_oSrv.Workgroup);
            try
            {
                RunControlJob(strIdJob);
                Assert.Equal(2, Convert.ToInt32(Scalar("SELECT JOBSTATUS FROM DTSAFJOB WHERE IDJOB = ?", strIdJob)));
                Assert.Equal(20, Convert.ToInt32(Scalar("SELECT STATUS FROM DTSAFBANKFILE WHERE FILE_ID = ?", strFileId)));
            }
            finally
            {
                Sql("DELETE FROM DTSAFJOB WHERE IDJOB = ?", strIdJob);
                Sql("DELETE FROM DTSAFBANKFILE WHERE FILE_ID = ?", strFileId);
                TorsaTo.PayTasks.HashTrustpairMode.Remove("TPTEST_DEFAULT");
                TorsaTo.PayTasks.HashTrustpairBearerToken.Remove("TPTEST_DEFAULT");
            }
        }

        // A workflow is created (inactive while activation is a right of its own), listed,
        // changed, activated, deactivated and deleted.
        [Fact]
        public void WorkflowIsCreatedListedUpdatedActivatedDeactivatedAndDeleted()
        {
            foreach (int iRight in new[] { 6231, 6232, 6234, 6235, 6236, 6237 })
                m_oSrv.Grant(iRight, true);
            string strPolicy = (string)Scalar("SELECT PARAM_VALUE FROM UM_PARAMS WHERE PARAM_NAME = 'ActivateWorkflow'");
            Sql("REPLACE INTO UM_PARAMS (PARAM_NAME, PARAM_VALUE) VALUES ('ActivateWorkflow', '1')");
            string strId = null;
            try
            {
                var oRep = m_oSrv.Post("DTSPAY/workflowcreate", Workflow("PAYWF-CREATE"));
                Assert.Equal(0, TorsaToFixture.Error(oRep));
                strId = (string)oRep["elmntid"];
                Assert.False(string.IsNullOrEmpty(strId));

                var oWf = FindWorkflow(strId);
                Assert.Equal("PAYWF-CREATE", oWf["description"]);
                Assert.Equal(@"\PAY\IN", oWf["folder"]);
                Assert.False((bool)oWf["active"]);

                Assert.Equal(0, TorsaToFixture.Error(m_oSrv.Post("DTSPAY/workflowupdate", new { elmntid = strId, description = "PAYWF-UPDATED", folder = "OUT" })));
                oWf = FindWorkflow(strId);
                Assert.Equal("PAYWF-UPDATED", oWf["description"]);
                Assert.Equal(@"\OUT", oWf["folder"]);

                oRep = m_oSrv.Post("DTSPAY/workflowactivate", new { workflowslist = new[] { strId } });
                Assert.Equal(0, TorsaToFixture.Error(oRep));
                Assert.True((bool)FindWorkflow(strId)["active"]);
                oRep = m_oSrv.Post("DTSPAY/workflowdeactivate", new { workflowslist = new[] { strId } });
                Assert.Equal(0, TorsaToFixture.Error(oRep));
                Assert.False((bool)FindWorkflow(strId)["active"]);

                oRep = m_oSrv.Post("DTSPAY/workflowdelete", new { workflowslist = new[] { strId } });
                Assert.Equal(0, TorsaToFixture.Error(oRep));
                Assert.Equal(strId, ((ArrayList)oRep["workflowdeletedlist"])[0]);
                Assert.Null(FindWorkflow(strId));
                strId = null;
            }
            finally
            {
                if (strId != null)
                    Sql("DELETE FROM DTSPAYWORKFLOW WHERE IDWF = ?", int.Parse(strId));
                Sql("DELETE FROM UM_PARAMS WHERE PARAM_NAME = 'ActivateWorkflow'");
                if (strPolicy != null)
                    Sql("INSERT INTO UM_PARAMS (PARAM_NAME, PARAM_VALUE) VALUES ('ActivateWorkflow', ?)", strPolicy);
            }
        }

        // A flow whose transaction type is not one of the known ones is refused before any job
        // is written.
        [Fact]
        public void PayPostTrnRefusesAFlowOfAnUnknownTransactionTypeWithoutWritingAJob()
        {
            m_oSrv.Grant(6206, true);
            int iJobs = Convert.ToInt32(Scalar("SELECT COUNT(*) FROM DTSPAYJOB"));
            var oRep = m_oSrv.Post("DTSPAY/payposttrn", new { file = Gzip(Flow("WIRE")), origin = "PAYPOST", nbroftrn = "1" });
            Assert.Equal(11, TorsaToFixture.Error(oRep));
            Assert.Equal("One not validated JSON file was supplied.", TorsaToFixture.Description(oRep));
            Assert.Equal("", oRep["idjob"]);
            Assert.Equal(iJobs, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM DTSPAYJOB")));
        }

        // A transaction list posted for control in JSON by the id of its file alone is queued as a
        // control job of its provider.
        [Fact]
        public void PayPostTrnToCtrlQueuesAJobForAFileIdAlone()
        {
            m_oSrv.Grant(6221, true);
            var oRep = m_oSrv.Post("DTSPAY/payposttrntoctrl", new { fileid = Guid.NewGuid().ToString().ToUpper(), origin = "TPTEST", mode = "1", format = "JSON", provider = "0" });
            string strIdJob = oRep["idjob"] as string;
            try
            {
                Assert.True(TorsaToFixture.Error(oRep) == 0, TorsaToFixture.Description(oRep));
                Assert.Equal("TRUSTPAIR", Convert.ToString(Scalar("SELECT PROVIDER FROM DTSAFJOB WHERE IDJOB = ? AND JOBSTATUS = 0", strIdJob)));
            }
            finally
            {
                if (!string.IsNullOrEmpty(strIdJob))
                    Sql("DELETE FROM DTSAFJOB WHERE IDJOB = ?", strIdJob);
            }
        }

        // Origins tied to one of the user's profiles are out of reach of the SELFWORKING widget:
        // no workflow is created for them (the transaction is rolled back) nor changed; and
        // without the activation policy no workflow is activated.
        [Fact]
        public void WorkflowOfAnOriginOutOfReachOrWithoutActivationPolicyIsRefused()
        {
            foreach (int iRight in new[] { 6232, 6234, 6236 })
                m_oSrv.Grant(iRight, true);
            string strPolicy = (string)Scalar("SELECT PARAM_VALUE FROM UM_PARAMS WHERE PARAM_NAME = 'ActivateWorkflow'");
            Sql("DELETE FROM UM_PARAMS WHERE PARAM_NAME = 'ActivateWorkflow'");
            Sql("INSERT INTO UM_PROFILES_ORIGIN (PROFILE_CODE, VPNAME) VALUES (?, 'PAYWF')", m_oSrv.Profile);
            try
            {
                var oRep = m_oSrv.Post("DTSPAY/workflowcreate", Workflow("PAYWF-REFUSED"));
                Assert.Equal(33, TorsaToFixture.Error(oRep));
                Assert.Equal("Data permission error", TorsaToFixture.Description(oRep));
                Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM DTSPAYWORKFLOW WHERE LABEL = 'PAYWF-REFUSED'")));

                oRep = m_oSrv.Post("DTSPAY/workflowupdate", new { elmntid = "9001", description = "PAYWF-CHANGED", folder = "PAYMF" });
                Assert.Equal(34, TorsaToFixture.Error(oRep));
                Assert.Equal("Data permission error", TorsaToFixture.Description(oRep));
                Assert.Equal("PAYMF-WF", Scalar("SELECT LABEL FROM DTSPAYWORKFLOW WHERE IDWF = 9001"));

                Sql("DELETE FROM UM_PROFILES_ORIGIN WHERE PROFILE_CODE = ?", m_oSrv.Profile);
                Sql("UPDATE DTSPAYWORKFLOW SET STATUS = 0 WHERE IDWF = 9001");
                oRep = m_oSrv.Post("DTSPAY/workflowactivate", new { workflowslist = new[] { "9001" } });
                Assert.Equal(36, TorsaToFixture.Error(oRep));
                Assert.Equal("Activation is disabled", TorsaToFixture.Description(oRep));
                Assert.Equal(0, Convert.ToInt32(Scalar("SELECT STATUS FROM DTSPAYWORKFLOW WHERE IDWF = 9001")));
            }
            finally
            {
                Sql("DELETE FROM UM_PROFILES_ORIGIN WHERE PROFILE_CODE = ?", m_oSrv.Profile);
                Sql("UPDATE DTSPAYWORKFLOW SET STATUS = 1 WHERE IDWF = 9001");
                Sql("DELETE FROM DTSPAYWORKFLOW WHERE LABEL = 'PAYWF-REFUSED'");
                if (strPolicy != null)
                    Sql("INSERT INTO UM_PARAMS (PARAM_NAME, PARAM_VALUE) VALUES ('ActivateWorkflow', ?)", strPolicy);
            }
        }

        // A control procedure on a workflow is created with its control points, listed,
        // changed, activated, deactivated and deleted.
        [Fact]
        public void CtrlprocIsCreatedListedUpdatedActivatedDeactivatedAndDeleted()
        {
            foreach (int iRight in new[] { 6231, 6241, 6242, 6244, 6245, 6246, 6247 })
                m_oSrv.Grant(iRight, true);
            string strPolicy = (string)Scalar("SELECT PARAM_VALUE FROM UM_PARAMS WHERE PARAM_NAME = 'ActivateCtrlproc'");
            Sql("REPLACE INTO UM_PARAMS (PARAM_NAME, PARAM_VALUE) VALUES ('ActivateCtrlproc', '1')");
            Sql("INSERT INTO DTSPAYWORKFLOW (STATUS, FMTFAMTYPE, FMTFORMAT, LABEL, VPNAME, WORKGROUP, BASEFOLDER, CTRLAF, CANCELFILEAFTERAF, CLEANFILEAFTERAF, MODDATAFILE, SENDFILEAFTERAF, POSTCTRL) VALUES (1, 0, 'VIR_160', 'PAYWF-PROC', 'PAYWF', ?, '\\PROC', 1, 0, 0, 0, 0, 2)", m_oSrv.Workgroup);
            string strWf = Convert.ToString(Scalar("SELECT MAX(IDWF) FROM DTSPAYWORKFLOW WHERE LABEL = 'PAYWF-PROC'"));
            string strId = null;
            try
            {
                var oRep = m_oSrv.Post("DTSPAY/ctrlproccreate", new
                {
                    product = "PAYWF", description = "PAYPROC-CREATE", continueafter = "1", workflow = strWf,
                    ctrlpoints = new[] { new { type = "1", data = new[] { new { name = "RULE", value = "R1" }, new { name = "LEVEL", value = "2" } } } }
                });
                Assert.True(TorsaToFixture.Error(oRep) == 0, TorsaToFixture.Description(oRep));
                strId = (string)oRep["elmntid"];

                int iId = int.Parse(strId);
                Assert.Equal("PAYPROC-CREATE/1/" + strWf, Convert.ToString(Scalar("SELECT CONCAT(P.LABEL, '/', P.CONTINUEAFTERTKERR, '/', W.IDWF) FROM DTSPAYPROC P, DTSPAYWORKFLOWPROC W WHERE W.IDPROC = P.IDPROC AND P.IDPROC = ?", iId)));
                Assert.Equal("1:LEVEL=2,RULE=R1", Points(iId));

                oRep = m_oSrv.Post("DTSPAY/ctrlprocupdate", new
                {
                    elmntid = strId,
                    ctrlpoints = new[] { new { type = "2", data = new[] { new { name = "RULE", value = "R2" } } }, new { type = "3", data = new[] { new { name = "RULE", value = "R3" } } } }
                });
                Assert.Equal(0, TorsaToFixture.Error(oRep));
                Assert.Equal("2:RULE=R2 3:RULE=R3", Points(iId));

                Assert.Equal(0, TorsaToFixture.Error(m_oSrv.Post("DTSPAY/ctrlprocactivate", new { ctrlprocslist = new[] { strId } })));
                Assert.Equal(1, Convert.ToInt32(Scalar("SELECT STATUS FROM DTSPAYPROC WHERE IDPROC = ?", iId)));
                Assert.Equal(0, TorsaToFixture.Error(m_oSrv.Post("DTSPAY/ctrlprocdeactivate", new { ctrlprocslist = new[] { strId } })));
                Assert.Equal(0, Convert.ToInt32(Scalar("SELECT STATUS FROM DTSPAYPROC WHERE IDPROC = ?", iId)));

                // The workflow counts the procedure until it is deleted, its tasks going with it.
                Assert.Equal("1", FindWorkflow(strWf)["nbprocs"]);
                oRep = m_oSrv.Post("DTSPAY/ctrlprocdelete", new { ctrlprocslist = new[] { strId } });
                Assert.Equal(0, TorsaToFixture.Error(oRep));
                Assert.Null(Scalar("SELECT IDPROC FROM DTSPAYPROC WHERE IDPROC = ?", iId));
                strId = null;
                Assert.Equal("0", FindWorkflow(strWf)["nbprocs"]);
                Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM DTSPAYPROC_TASK WHERE IDPROC = ?", iId)));
            }
            finally
            {
                if (strId != null)
                    Sql("DELETE FROM DTSPAYPROC WHERE IDPROC = ?", int.Parse(strId));
                Sql("DELETE FROM DTSPAYWORKFLOW WHERE IDWF = ?", int.Parse(strWf));
                Sql("DELETE FROM UM_PARAMS WHERE PARAM_NAME = 'ActivateCtrlproc'");
                if (strPolicy != null)
                    Sql("INSERT INTO UM_PARAMS (PARAM_NAME, PARAM_VALUE) VALUES ('ActivateCtrlproc', ?)", strPolicy);
            }
        }

        // The bank file is listed, one of its two transactions is set apart in a linked file
        // (listed as its child), the link is deleted and the file is dropped out of its workflow.
        [Fact]
        public void ManagedFileIsListedLinkedCheckedUnlinkedAndDroppedOut()
        {
            foreach (int iRight in new[] { 6252, 6256, 6258 })
                m_oSrv.Grant(iRight, true);
            ResetManagedFile();
            try
            {
                var oRep = m_oSrv.Post("DTSPAY/paymanagefileparentlist", new { filter = new { searchdescription = "PAYMF-FILE" } });
                Assert.True(TorsaToFixture.Error(oRep) == 0, TorsaToFixture.Description(oRep));
                Assert.Equal(1, Convert.ToInt32(oRep["totalRecords"]));
                var oFile = (Dictionary<string, object>)((ArrayList)oRep["parentlist"])[0];
                Assert.Equal(ManagedFile, oFile["fileid"]);
                Assert.Equal(2, Convert.ToInt32(oFile["nbrtrn"]));
                Assert.Equal(1, Convert.ToInt32(oFile["nbrano"]));

                oRep = m_oSrv.Post("DTSPAY/paymanagegenlinkfile", new { trnlist = new[] { new { fileid = ManagedFile, pos = "2", hpnum = "1" } } });
                Assert.True(TorsaToFixture.Error(oRep) == 0, TorsaToFixture.Description(oRep));
                string strLink = (string)oRep["linkfileid"];
                oRep = m_oSrv.Post("DTSPAY/paymanagefilechildlist/" + ManagedFile, new { });
                Assert.True(TorsaToFixture.Error(oRep) == 0, TorsaToFixture.Description(oRep));
                var oChild = (Dictionary<string, object>)((ArrayList)oRep["childlist"])[0];
                Assert.Equal(strLink, oChild["fileid"]);
                Assert.Equal(1, Convert.ToInt32(oChild["nbrtrn"]));

                Assert.Equal(0, TorsaToFixture.Error(m_oSrv.Post("DTSPAY/paymanagefiledellinkfile", new { fileid = strLink })));
                Assert.Equal(0, Convert.ToInt32(m_oSrv.Post("DTSPAY/paymanagefilechildlist/" + ManagedFile, new { })["totalRecords"]));

                Assert.Equal(0, TorsaToFixture.Error(m_oSrv.Post("DTSPAY/paymanagefiledropout", new { fileid = ManagedFile, cause = "Suspected fraud" })));
                Assert.Equal("24/Suspected fraud/" + m_oSrv.User, Convert.ToString(Scalar("SELECT CONCAT(STATUS, '/', ERROR, '/', STATUS_USER_CODE) FROM DTSAFBANKFILE WHERE FILE_ID = ?", ManagedFile)));
            }
            finally
            {
                ResetManagedFile();
            }
        }

        // A file is added to a workflow only once the workflow has an active control
        // procedure; it is then recorded for the workflow and archived under the bank file root,
        // and the end of its workflow deposits it in the workflow's folder.
        [Fact]
        public void FileIsAddedToAWorkflowOnlyWithAnActiveControlProcedureAndDepositedAtItsEnd()
        {
            m_oSrv.Grant(6259, true);
            m_oSrv.Grant(6255, true);
            string strRoot = TorsaTo.PAY.AfBkfileRoot;
            TorsaTo.PAY.AfBkfileRoot = Path.Combine(m_oSrv.InstallPath, "bkfiles");
            var oReq = new { file = Gzip("PAYMF BANK FILE"), idworkflow = "9001", oriext = "FOLDER", refext = "REF 1" };
            string strFileId = null;
            try
            {
                var oRep = m_oSrv.Post("DTSPAY/paymanagefileaddfile", oReq);
                Assert.Equal(1, TorsaToFixture.Error(oRep));

                Sql("INSERT INTO DTSPAYPROC (IDPROC, STATUS, LABEL, VPNAME, CONTINUEAFTERTKERR) VALUES (9001, 1, 'PAYMF-PROC', 'PAYWF', 0)");
                Sql("INSERT INTO DTSPAYWORKFLOWPROC (IDPROC, IDWF) VALUES (9001, 9001)");
                oRep = m_oSrv.Post("DTSPAY/paymanagefileaddfile", oReq);
                Assert.True(TorsaToFixture.Error(oRep) == 0, TorsaToFixture.Description(oRep));
                strFileId = (string)oRep["fileid"];
                Assert.Equal("0/9001/PAYWF/VIR_160/" + m_oSrv.User + "/FOLDER/REF 1", Convert.ToString(Scalar("SELECT CONCAT(STATUS, '/', IDWF, '/', VPNAME, '/', FMTFORMAT, '/', JOBCREATOR, '/', ORIPOST, '/', EXTREFPOST) FROM DTSAFBANKFILE WHERE FILE_ID = ?", strFileId)));
                string strArchive = Path.Combine(TorsaTo.PAY.AfBkfileRoot, m_oSrv.Workgroup, "PAYMF", "VIR_160", "ARCHIVE", DateTime.Now.ToString("yyyy-MM-dd"));
                Assert.Single(Directory.GetFiles(strArchive, "[" + strFileId + "]*"));

                oRep = m_oSrv.Post("DTSPAY/paymanagefileendworkflow", new { fileid = strFileId });
                Assert.True(TorsaToFixture.Error(oRep) == 0, TorsaToFixture.Description(oRep));
                Assert.Equal(15, Convert.ToInt32(Scalar("SELECT STATUS FROM DTSAFBANKFILE WHERE FILE_ID = ?", strFileId)));
                string strDeposit = Path.Combine(TorsaTo.PAY.AfBkfileRoot, m_oSrv.Workgroup, "PAYMF", "OUT");
                Assert.Equal("PAYMF BANK FILE", File.ReadAllText(Directory.GetFiles(strDeposit, "[" + strFileId + "]*")[0]));
            }
            finally
            {
                TorsaTo.PAY.AfBkfileRoot = strRoot;
                Sql("DELETE FROM DTSPAYWORKFLOWPROC WHERE IDPROC = 9001");
                Sql("DELETE FROM DTSPAYPROC WHERE IDPROC = 9001");
                if (strFileId != null)
                    Sql("DELETE FROM DTSAFBANKFILE WHERE FILE_ID = ?", strFileId);
            }
        }

        // A payment file's tracking gives its status, then its earlier statuses, newest first.
        [Fact]
        public void PayFileTrackingGivesTheStatusThenItsHistory()
        {
            m_oSrv.Grant(6271, true);
            Sql("INSERT INTO DTSAFBANKFILE (FILE_ID, STATUS, STATUS_DATE, STATUS_USER_CODE, VPNAME) VALUES ('PAYTRK-0001', 22, '2024-02-01 10:00:00', 'U3', 'PAYWF')");
            Sql("INSERT INTO DTSAFBANKFILE_STATUS (FILE_ID, STATUS, STATUS_DATE, STATUS_USER_CODE) VALUES ('PAYTRK-0001', 0, '2024-02-01 08:00:00', 'U1'), ('PAYTRK-0001', 15, '2024-02-01 09:00:00', 'U2')");
            try
            {
                var oRep = m_oSrv.Post("DTSPAY/payfiletracking", new { fileid = "PAYTRK-0001", origin = "PAYWF" });
                Assert.True(TorsaToFixture.Error(oRep) == 0, TorsaToFixture.Description(oRep));
                var lstStatus = new List<string>();
                foreach (Dictionary<string, object> oStatus in (ArrayList)oRep["statuslist"])
                    lstStatus.Add(oStatus["status"] + "/" + oStatus["statususer"]);
                Assert.Equal(new[] { "22/U3", "15/U2", "0/U1" }, lstStatus);
            }
            finally
            {
                Sql("DELETE FROM DTSAFBANKFILE_STATUS WHERE FILE_ID = 'PAYTRK-0001'");
                Sql("DELETE FROM DTSAFBANKFILE WHERE FILE_ID = 'PAYTRK-0001'");
            }
        }

        // The procedure list gives each procedure's control points in task order, with their data.
        [Fact]
        public void CtrlprocListGivesTheControlPointsInTaskOrder()
        {
            m_oSrv.Grant(6241, true);
            Sql("INSERT INTO DTSPAYPROC (IDPROC, STATUS, LABEL, VPNAME, CONTINUEAFTERTKERR) VALUES (9002, 1, 'PAYPROC-LIST', 'PAYWF', 0)");
            try
            {
                Sql("INSERT INTO DTSPAYWORKFLOWPROC (IDPROC, IDWF) VALUES (9002, 9001)");
                Sql("INSERT INTO DTSPAYPROC_TASK (IDTASK, IDPROC, TASKPOS, TASKTYPE) VALUES (9003, 9002, 2, 2), (9004, 9002, 1, 1)");
                Sql("INSERT INTO DTSPAYPROC_TASK_DATA (IDTASK, DATANAME, TVARCHAR) VALUES (9004, 'RULE', 'R1')");
                var oRep = m_oSrv.Post("DTSPAY/ctrlproclist", new { });
                Assert.True(TorsaToFixture.Error(oRep) == 0, TorsaToFixture.Description(oRep));
                Dictionary<string, object> oProc = null;
                foreach (Dictionary<string, object> oItem in (ArrayList)oRep["ctrlprocs"])
                    if ((string)oItem["elmntid"] == "9002")
                        oProc = oItem;
                Assert.Equal("PAYPROC-LIST/9001", oProc["description"] + "/" + oProc["workflow"]);
                var lstPoints = (ArrayList)oProc["ctrlpoints"];
                Assert.Equal(2, lstPoints.Count);
                var oFirst = (Dictionary<string, object>)lstPoints[0];
                var oData = (Dictionary<string, object>)((ArrayList)oFirst["data"])[0];
                Assert.Equal("1/9004/RULE=R1", oFirst["type"] + "/" + oFirst["idtask"] + "/" + oData["name"] + "=" + oData["value"]);
                var oSecond = (Dictionary<string, object>)lstPoints[1];
                Assert.Equal("2/9003/0", oSecond["type"] + "/" + oSecond["idtask"] + "/" + ((ArrayList)oSecond["data"]).Count);
            }
            finally
            {
                Sql("DELETE FROM DTSPAYPROC WHERE IDPROC = 9002");
            }
        }

        // The anti-fraud check of the bank file counts only anomalies of its rejected
        // transactions.
        [Fact]
        public void ManageFileCheckAfCountsTheAnomaliesOfRejectedTransactions()
        {
            m_oSrv.Grant(6252, true);
            ResetManagedFile();
            try
            {
                var oRep = m_oSrv.Post("DTSPAY/paymanagefilecheckaf", new { fileid = ManagedFile });
                Assert.True(TorsaToFixture.Error(oRep) == 0, TorsaToFixture.Description(oRep));
                Assert.Equal("NO_ANTIFRAUD_ANOMALY_DETECTED", oRep["afresult"]);
                Sql("INSERT INTO DTSAFBANKFILEREJ (REJ_FILE_ID, FILE_ID, POSITION, HPNUM) VALUES ('PAYMF-0001-REJ', ?, 2, '1')", ManagedFile);
                Assert.Equal("ANTIFRAUD_ANOMALY_DETECTED", m_oSrv.Post("DTSPAY/paymanagefilecheckaf", new { fileid = ManagedFile })["afresult"]);
            }
            finally
            {
                ResetManagedFile();
            }
        }

        // The bank's redirect back (a GET without session headers) initialises a bank API
        // token; for a bank with a one-time password, the data the bank sends back is exchanged
        // for its password page, whose end brings the user back to the payment widget.
        [Fact]
        public void BankApiTokenIsInitialisedAndTheOneTimePasswordStepRuns()
        {
            using (var oBank = new BankApiServer.BankApiServer("http://localhost:" + TestHost.FreePort() + "/"))
            {
                File.WriteAllText(Path.Combine(m_oSrv.InstallPath, "dtspay_bankapi.xml"), "<bankapis><bankapi code=\"NATIXIS\" secu=\"OAUTH2\" url=\"" + oBank.Prefix
                    + "\" clientid=\"TEST\" /><bankapi code=\"BBVAES\" secu=\"OTP\" url=\"" + oBank.Prefix + "\" clientid=\"TEST\" /></bankapis>");
                Assert.Matches("/WIDGETS/PAYINSTANT/#/.*&code=[^&]+&bank=NATIXIS$", Redirect(m_oSrv.Url("DTSPAY/initbankapitoken/natixis"))["Location"]);

                string strBack = Redirect(oBank.Prefix + "authorize?client_id=TEST&redirect_uri=" + Uri.EscapeDataString(m_oSrv.Url("DTSPAY/managebankapiotp/bbvaes")))["Location"];
                var oOtp = Redirect(strBack);
                Assert.StartsWith("jwt ", oOtp["Authorization"]);
                Assert.StartsWith(oBank.Prefix + "otp?session=", oOtp["Location"]);
                strBack = Redirect(oOtp["Location"])["Location"];
                Assert.EndsWith("result=OK&bank=BBVAES", Redirect(strBack)["Location"]);
            }
        }

        private static System.Net.WebHeaderCollection Redirect(string p_strUrl)
        {
            var oReq = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(p_strUrl);
            oReq.AllowAutoRedirect = false;
            using (var oRep = (System.Net.HttpWebResponse)oReq.GetResponse())
            {
                Assert.Equal(System.Net.HttpStatusCode.Found, oRep.StatusCode);
                return oRep.Headers;
            }
        }

        private const string ManagedFile = "PAYMF-0001";

        private static void ResetManagedFile()
        {
            Sql("DELETE FROM DTSAFBANKFILEREJ WHERE FILE_ID = ?", ManagedFile);
            Sql("DELETE FROM DTSAFBANKFILE WHERE FILE_ID_CHILDOF = ?", ManagedFile);
            Sql("UPDATE DTSAFBANKFILE SET STATUS = 10, ERROR = NULL, STATUS_DATE = NULL, STATUS_USER_CODE = NULL WHERE FILE_ID = ?", ManagedFile);
        }

        private static object Workflow(string p_strLabel)
        {
            return new
            {
                product = "PAYWF", description = p_strLabel, sens = "0", format = "VIR_160", folder = @" PAY\IN\\ ",
                ctrlaf = "1", cancelfileafteraf = "0", cleanfileafteraf = "0", donmod = "0", sendfileafteraf = "0", suite = "2"
            };
        }

        private Dictionary<string, object> FindWorkflow(string p_strId)
        {
            var oRep = m_oSrv.Post("DTSPAY/workflowlist", new { });
            Assert.Equal(0, TorsaToFixture.Error(oRep));
            foreach (Dictionary<string, object> oWf in (ArrayList)oRep["workflows"])
                if ((string)oWf["elmntid"] == p_strId)
                    return oWf;
            return null;
        }

        // The control points of a procedure as "type:name=value,..." in task order.
        private static string Points(int p_iProc)
        {
            return Convert.ToString(Scalar("SELECT GROUP_CONCAT(P ORDER BY TASKPOS SEPARATOR ' ') FROM (SELECT T.TASKPOS, CONCAT(T.TASKTYPE, ':', GROUP_CONCAT(CONCAT(D.DATANAME, '=', D.TVARCHAR) ORDER BY D.DATANAME)) AS P "
                + "FROM DTSPAYPROC_TASK T, DTSPAYPROC_TASK_DATA D WHERE D.IDTASK = T.IDTASK AND T.IDPROC = ? GROUP BY T.IDTASK, T.TASKPOS, T.TASKTYPE) X", p_iProc));
        }

        private static string Flow(string p_strType)
        {
            return "{ \"Transaction\": [ " + Trn(p_strType, "EQUILIBRAGE 01/06/18", "50000.00") + " ] }";
        }

        private static string Trn(string p_strType, string p_strReference, string p_strAmount)
        {
            return "{ \"TransactionType\": \"" + p_strType + "\", \"DebtorAcctId\": \"FR7611111222223333333333344\", \"DebtorAcctType\": \"1\", "
                + "\"CreditorAcctId\": \"ES8455552222776666666666\", \"CreditorAcctType\": \"1\", \"TransactionAmount\": \"" + p_strAmount + "\", \"TransactionReference\": \"" + p_strReference + "\" }";
        }

        private static string Gunzip(string p_strBase64)
        {
            using (var oZip = new GZipStream(new MemoryStream(Convert.FromBase64String(p_strBase64)), CompressionMode.Decompress))
            using (var oReader = new StreamReader(oZip, Encoding.UTF8))
                return oReader.ReadToEnd();
        }

        private static string Gzip(string p_strText)
        {
            using (var oOut = new MemoryStream())
            {
                using (var oZip = new GZipStream(oOut, CompressionMode.Compress))
                {
                    byte[] aBytes = Encoding.UTF8.GetBytes(p_strText);
                    oZip.Write(aBytes, 0, aBytes.Length);
                }
                return Convert.ToBase64String(oOut.ToArray());
            }
        }

        // Runs the transaction-control worker of the workgroup until the control job leaves status 0.
        private void RunControlJob(string p_strIdJob)
        {
            var lstWorkgroups = new List<string>();
            TorsaTo.PayTasks.GetListOfWorkGroup(ref lstWorkgroups, "");
            bool bContinue = true;
            for (int i = 0; i < 20 && bContinue && Convert.ToInt32(Scalar("SELECT JOBSTATUS FROM DTSAFJOB WHERE IDJOB = ?", p_strIdJob)) == 0; i++)
                new TorsaTo.PayTasks().ExecuteValidPay(m_oSrv.Workgroup, ref bContinue);
        }

        private static object Scalar(string p_strSql, params object[] p_arrParams)
        {
            var oCnx = new ADODB.Connection();
            oCnx.Open("Provider=SQLOLEDB;Data Source=127.0.0.1;Initial Catalog=backend;User ID=backend;Password=backend", "", "", -1);
            try
            {
                object oAffected;
                ADODB.Recordset oRs = new ADODB.Command { ActiveConnection = oCnx, CommandText = p_strSql }.Execute(out oAffected, p_arrParams);
                return oRs == null || oRs.State == 0 || oRs.EOF ? null : (object)oRs.Fields[0].Value;
            }
            finally { oCnx.Close(); }
        }

        private static void Sql(string p_strSql, params object[] p_arrParams)
        {
            Scalar(p_strSql, p_arrParams);
        }
    }
}

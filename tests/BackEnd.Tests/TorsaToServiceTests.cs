using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Xunit;

namespace BackEnd.Tests
{
    // Main service program (021): started as README says (021_TorsaToService/start.sh, mono-service)
    // from a copy of its output whose App.config names a free port, with a data-link store of the
    // run that holds only the seeded workgroup WKGRP.
    public sealed class TorsaToServiceRun : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "torsatosvc-" + Guid.NewGuid().ToString("N"));
        public readonly string Bin;
        public readonly string Base = "http://localhost:" + TestHost.FreePort();
        // A waiting payment job of the workgroup, there before the start: the payment worker's
        // first polling round takes it.
        public readonly string JobId = Guid.NewGuid().ToString().ToUpper();
        public readonly string Token;
        private Process m_oService;
        private readonly StringBuilder m_oOutput = new StringBuilder();

        public TorsaToServiceRun()
        {
            string strRoot = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(strRoot, "021_TorsaToService")))
                strRoot = Path.GetDirectoryName(strRoot.TrimEnd(Path.DirectorySeparatorChar));
            Bin = Path.Combine(Dir, "021_TorsaToService", "bin", "Debug");
            CopyDir(Path.Combine(strRoot, "021_TorsaToService", "bin", "Debug"), Bin);
            File.Copy(Path.Combine(strRoot, "021_TorsaToService", "start.sh"), Path.Combine(Dir, "021_TorsaToService", "start.sh"));
            // The shipped settings (the bin copy may have been changed by hand or by a start).
            File.WriteAllText(Path.Combine(Bin, "TorsaToService.exe.config"), File.ReadAllText(Path.Combine(strRoot, "021_TorsaToService", "App.config")).Replace("http://localhost:8070", Base));

            Scalar("INSERT INTO DTSPAYJOB (IDJOB, JOBSTATUS, DATECREA, REQUEST, WORKGROUP, NBRTRN, VPNAME) VALUES (?, 0, {fn now()}, '{}', 'WKGRP', 1, 'SXA')", JobId);
            Start();
            var oLogin = new UMAPILib.UMAPIUser { Workgroup = "WKGRP" };
            oLogin.LoginWeb("ADMIN", "admin", true, "CS", "FCS Web");
            Token = oLogin.m_WebSession;
        }

        private static void CopyDir(string p_strFrom, string p_strTo)
        {
            Directory.CreateDirectory(p_strTo);
            foreach (string strFile in Directory.GetFiles(p_strFrom))
                File.Copy(strFile, Path.Combine(p_strTo, Path.GetFileName(strFile)));
            foreach (string strSub in Directory.GetDirectories(p_strFrom))
                if (Path.GetFileName(strSub) != "registry" && Path.GetFileName(strSub) != "bkfiles")
                    CopyDir(strSub, Path.Combine(p_strTo, Path.GetFileName(strSub)));
        }

        // Runs start.sh and waits until the service answers areyouready.
        public void Start()
        {
            var oStart = new ProcessStartInfo("bash", "021_TorsaToService/start.sh")
            {
                WorkingDirectory = Dir,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            oStart.EnvironmentVariables["XDLO_STORE"] = Path.Combine(Dir, "xdlo.xml");
            // start.sh keeps the registry beside the copy when none is given.
            oStart.EnvironmentVariables.Remove("MONO_REGISTRY_PATH");
            m_oService = Process.Start(oStart);
            m_oService.OutputDataReceived += (s, e) => { lock (m_oOutput) m_oOutput.AppendLine(e.Data); };
            m_oService.ErrorDataReceived += (s, e) => { lock (m_oOutput) m_oOutput.AppendLine(e.Data); };
            m_oService.BeginOutputReadLine();
            m_oService.BeginErrorReadLine();
            m_oService.StandardInput.Close();
            string strReady = null;
            for (int i = 0; i < 120 && strReady == null; i++)
            {
                try { using (var oClient = new WebClient()) strReady = oClient.DownloadString(Base + "/DTSHome/areyouready"); }
                catch (WebException) { Thread.Sleep(500); }
            }
            Assert.True(strReady == "Ok", "areyouready: " + strReady + "\n" + m_oOutput);
        }

        public string Lock
        {
            get { return Path.Combine(Dir, "torsato.lock"); }
        }

        public void Kill(string p_strSignal)
        {
            if (File.Exists(Lock))
                Process.Start("kill", p_strSignal + " " + File.ReadAllText(Lock).Trim()).WaitForExit();
            if (!m_oService.WaitForExit(20000))
                m_oService.Kill();
        }

        // POST of p_strBody with the session headers or not: the body (the location of a redirect),
        // and the status.
        public string Post(string p_strRoute, string p_strBody, bool p_bSession, out HttpStatusCode p_eStatus)
        {
            var oReq = (HttpWebRequest)WebRequest.Create(Base + "/" + p_strRoute);
            oReq.Method = "POST";
            // JSON, or the form the home page receives.
            oReq.ContentType = p_strBody.StartsWith("{") ? "application/json" : "application/x-www-form-urlencoded";
            oReq.Timeout = 60000;
            oReq.AllowAutoRedirect = false;
            if (p_bSession)
            {
                oReq.Headers["SageUser"] = "ADMIN";
                oReq.Headers["SageWkGrp"] = "WKGRP";
                oReq.Headers["SageAuth"] = Token;
            }
            byte[] arrBody = Encoding.UTF8.GetBytes(p_strBody);
            using (Stream oStream = oReq.GetRequestStream())
                oStream.Write(arrBody, 0, arrBody.Length);
            HttpWebResponse oRep;
            try { oRep = (HttpWebResponse)oReq.GetResponse(); }
            catch (WebException e) when (e.Response != null) { oRep = (HttpWebResponse)e.Response; }
            using (oRep)
            using (var oReader = new StreamReader(oRep.GetResponseStream()))
            {
                p_eStatus = oRep.StatusCode;
                return oRep.StatusCode == HttpStatusCode.Found ? oRep.Headers["Location"] : oReader.ReadToEnd();
            }
        }

        public static object Scalar(string p_strSql, params object[] p_arrParams)
        {
            var oCnx = new ADODB.Connection();
            oCnx.Open("Provider=SQLOLEDB;Data Source=127.0.0.1;Initial Catalog=backend;User ID=backend;Password=backend", "", "", -1);
            try
            {
                var oCmd = new ADODB.Command { ActiveConnection = oCnx, CommandText = p_strSql };
                object oAffected;
                ADODB.Recordset oRs = oCmd.Execute(out oAffected, p_arrParams);
                return oRs == null || oRs.State == 0 || oRs.EOF ? null : (object)oRs.Fields[0].Value;
            }
            finally { oCnx.Close(); }
        }

        public void Dispose()
        {
            Kill("");
            Scalar("DELETE FROM DTSPAYJOB WHERE IDJOB = ?", JobId);
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }

    public class TorsaToServiceTests : IClassFixture<TorsaToServiceRun>
    {
        private readonly TorsaToServiceRun m_oRun;

        public TorsaToServiceTests(TorsaToServiceRun p_oRun)
        {
            m_oRun = p_oRun;
        }

        [Fact]
        public void ServiceStartsOpensItsEndpointsAndRunsTheWorkers()
        {
            // Without the three headers the request is refused.
            HttpStatusCode eStatus;
            string strRep = m_oRun.Post("DTSREF/refcompanylist", "{\"widget\":\"REFCOMPANIES\"}", false, out eStatus);
            Assert.Equal(HttpStatusCode.Forbidden, eStatus);
            Assert.Contains("Forbidden access is denied", strRep);

            // With a session of the workgroup, the operation answers.
            strRep = m_oRun.Post("DTSREF/refcompanylist", "{\"widget\":\"REFCOMPANIES\"}", true, out eStatus);
            Assert.Equal(HttpStatusCode.OK, eStatus);
            Assert.Contains("\"companies\":[", strRep);
            Assert.Contains("\"number\":0", strRep);

            object oStatus = null;
            for (int i = 0; i < 120; i++)
            {
                oStatus = TorsaToServiceRun.Scalar("SELECT JOBSTATUS FROM DTSPAYJOB WHERE IDJOB = ?", m_oRun.JobId);
                if (Convert.ToInt32(oStatus) != 0) break;
                Thread.Sleep(500);
            }
            Assert.NotEqual(0, Convert.ToInt32(oStatus));
        }

        // The lock file of a killed run names a dead process: the start script starts it again.
        [Fact]
        public void KilledServiceStartsAgainFromItsScript()
        {
            m_oRun.Kill("-9");
            Assert.True(File.Exists(m_oRun.Lock));
            m_oRun.Start();
        }

        // A file added to a workflow is archived under the bank file root the shipped settings
        // give (beside the program), and the anti-fraud worker that takes it logs its end on the
        // file while the service stays up. A file in the layout the format engine writes (a line of
        // column names, three description lines, then one line per remittance) is dematerialised
        // with its remittances, through the mapping and the preparation work the service ships.
        [Fact]
        public void AddedManagedFileIsArchivedAndTheAntiFraudWorkerTakesItsRemittances()
        {
            var oZipped = new MemoryStream();
            using (var oGzip = new System.IO.Compression.GZipStream(oZipped, System.IO.Compression.CompressionMode.Compress))
            {
                byte[] arrFile = Encoding.ASCII.GetBytes("RECORD;CORPS;CTL_REF_REMISE\nN;C;C\n8;16;255\n0;0;0\n\"1\";\"1\";\"REM-1\"\n");
                oGzip.Write(arrFile, 0, arrFile.Length);
            }
            TorsaToServiceRun.Scalar("INSERT INTO DTSPAYWORKFLOW (IDWF, STATUS, FMTFAMTYPE, FMTFORMAT, LABEL, VPNAME, WORKGROUP, BASEFOLDER, CTRLAF, CANCELFILEAFTERAF, CLEANFILEAFTERAF, MODDATAFILE, SENDFILEAFTERAF, POSTCTRL) VALUES (9017, 1, 0, 'VIR_160', 'SVCMF-WF', 'PAYWF', 'WKGRP', '\\\\SVCMF', 1, 0, 0, 0, 0, 2)");
            TorsaToServiceRun.Scalar("INSERT INTO DTSPAYPROC (IDPROC, STATUS, LABEL, VPNAME, CONTINUEAFTERTKERR) VALUES (9017, 1, 'SVCMF-PROC', 'PAYWF', 0)");
            TorsaToServiceRun.Scalar("INSERT INTO DTSPAYWORKFLOWPROC (IDPROC, IDWF) VALUES (9017, 9017)");
            string strFileId = null;
            try
            {
                HttpStatusCode eStatus;
                string strRep = m_oRun.Post("DTSPAY/paymanagefileaddfile", "{\"file\":\"" + Convert.ToBase64String(oZipped.ToArray()) + "\",\"idworkflow\":\"9017\",\"oriext\":\"FOLDER\",\"refext\":\"REF 1\"}", true, out eStatus);
                Assert.Contains("\"number\":0", strRep);
                strFileId = strRep.Substring(strRep.IndexOf("\"fileid\":\"") + 10, 36);
                string strArchive = Path.Combine(m_oRun.Bin, "bkfiles", "WKGRP", "SVCMF", "VIR_160", "ARCHIVE", DateTime.Now.ToString("yyyy-MM-dd"));
                Assert.Single(Directory.GetFiles(strArchive, "[" + strFileId + "]*"));

                object oEnd = null;
                for (int i = 0; i < 60 && oEnd == null; i++, Thread.Sleep(500))
                    oEnd = TorsaToServiceRun.Scalar("SELECT DATEEND FROM DTSAFBANKFILE WHERE FILE_ID = ?", strFileId);
                Assert.NotNull(oEnd);
                Assert.Equal("1/REM-1", TorsaToServiceRun.Scalar("SELECT CONCAT(HPNUM, '/', CTL_REF_REMISE) FROM DTSAFBANKFILEHP WHERE FILE_ID = ?", strFileId));
                Assert.Equal("Ok", new WebClient().DownloadString(m_oRun.Base + "/DTSHome/areyouready"));
            }
            finally
            {
                TorsaToServiceRun.Scalar("DELETE FROM DTSPAYWORKFLOWPROC WHERE IDPROC = 9017");
                TorsaToServiceRun.Scalar("DELETE FROM DTSPAYPROC WHERE IDPROC = 9017");
                TorsaToServiceRun.Scalar("DELETE FROM DTSPAYWORKFLOW WHERE IDWF = 9017");
                if (strFileId != null)
                {
                    TorsaToServiceRun.Scalar("DELETE FROM DTSAFBANKFILEHP WHERE FILE_ID = ?", strFileId);
                    TorsaToServiceRun.Scalar("DELETE FROM DTSAFBANKFILE WHERE FILE_ID = ?", strFileId);
                }
            }
        }

        // The format engine setup is written into the registry keys the start script creates
        // (Clint settings, apifmt) and read back.
        [Fact]
        public void ApifmtProductSetupIsSavedAndLoadedBack()
        {
            HttpStatusCode eStatus;
            m_oRun.Post("DTS/apifmtproductsetupsave", "{\"script_product\":\"scripts/\",\"extensions\":\"exe;dll\"}", true, out eStatus);
            string strRep = m_oRun.Post("DTS/apifmtproductsetupload", "{}", true, out eStatus);
            Assert.Contains("\"script_product\":\"scripts\\/\"", strRep);
            Assert.Contains("\"extensions\":\"exe;dll\"", strRep);
        }

        // The entry fields files ship beside the program (a GET answering the zipped fields).
        [Fact]
        public void EntryFieldsAreReadBesideTheProgram()
        {
            using (var oClient = new WebClient())
            {
                oClient.Headers["SageUser"] = "ADMIN";
                oClient.Headers["SageWkGrp"] = "WKGRP";
                oClient.Headers["SageAuth"] = m_oRun.Token;
                var oRep = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<System.Collections.Generic.Dictionary<string, object>>(oClient.DownloadString(m_oRun.Base + "/DTS/entryfields/bs"));
                Assert.Equal(0, TorsaToFixture.Error(oRep));
                using (var oZip = new System.IO.Compression.GZipStream(new MemoryStream(Convert.FromBase64String((string)oRep["fields"])), System.IO.Compression.CompressionMode.Decompress))
                    Assert.Contains("\"BookingDateTime\"", new StreamReader(oZip).ReadToEnd());
            }
        }

        // Reading the entry fields touches System.Web; the home page still reads the program's
        // settings and redirects.
        [Fact]
        public void HomePageStillRedirectsAfterTheEntryFields()
        {
            HttpStatusCode eStatus;
            m_oRun.Post("DTS/entryfields/bs", "{}", true, out eStatus);
            string strLocation = m_oRun.Post("DTSHome/homepage/dts--pay", "redirectusr=ADMIN", false, out eStatus);
            Assert.Equal(HttpStatusCode.Found, eStatus);
            Assert.Equal("http://localhost/dts/pay/index.html", strLocation);
        }
    }
}

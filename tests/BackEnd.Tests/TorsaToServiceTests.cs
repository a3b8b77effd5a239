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
    public class TorsaToServiceTests
    {
        private static string Root()
        {
            string strDir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(strDir, "021_TorsaToService")))
                strDir = Path.GetDirectoryName(strDir.TrimEnd(Path.DirectorySeparatorChar));
            return strDir;
        }

        private static void CopyDir(string p_strFrom, string p_strTo)
        {
            Directory.CreateDirectory(p_strTo);
            foreach (string strFile in Directory.GetFiles(p_strFrom))
                File.Copy(strFile, Path.Combine(p_strTo, Path.GetFileName(strFile)));
            foreach (string strSub in Directory.GetDirectories(p_strFrom))
                if (Path.GetFileName(strSub) != "registry")
                    CopyDir(strSub, Path.Combine(p_strTo, Path.GetFileName(strSub)));
        }

        private static string Post(string p_strUrl, string p_strBody, string p_strToken, out HttpStatusCode p_eStatus)
        {
            var oReq = (HttpWebRequest)WebRequest.Create(p_strUrl);
            oReq.Method = "POST";
            oReq.ContentType = "application/json";
            oReq.Timeout = 60000;
            if (p_strToken != null)
            {
                oReq.Headers["SageUser"] = "ADMIN";
                oReq.Headers["SageWkGrp"] = "WKGRP";
                oReq.Headers["SageAuth"] = p_strToken;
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
                return oReader.ReadToEnd();
            }
        }

        private static object Scalar(string p_strSql, params object[] p_arrParams)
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

        [Fact]
        public void ServiceStartsOpensItsEndpointsAndRunsTheWorkers()
        {
            string strRoot = Root();
            string strTmp = Path.Combine(Path.GetTempPath(), "torsatosvc-" + Guid.NewGuid().ToString("N"));
            string strBin = Path.Combine(strTmp, "021_TorsaToService", "bin", "Debug");
            CopyDir(Path.Combine(strRoot, "021_TorsaToService", "bin", "Debug"), strBin);
            File.Copy(Path.Combine(strRoot, "021_TorsaToService", "start.sh"), Path.Combine(strTmp, "021_TorsaToService", "start.sh"));
            string strBase = "http://localhost:" + TestHost.FreePort();
            string strConfig = Path.Combine(strBin, "TorsaToService.exe.config");
            File.WriteAllText(strConfig, File.ReadAllText(strConfig).Replace("http://localhost:8070", strBase));

            // A waiting payment job of the workgroup: the payment worker's first polling round takes it.
            string strIdJob = Guid.NewGuid().ToString().ToUpper();
            Scalar("INSERT INTO DTSPAYJOB (IDJOB, JOBSTATUS, DATECREA, REQUEST, WORKGROUP, NBRTRN, VPNAME) VALUES (?, 0, {fn now()}, '{}', 'WKGRP', 1, 'SXA')", strIdJob);

            var oStart = new ProcessStartInfo("bash", "021_TorsaToService/start.sh")
            {
                WorkingDirectory = strTmp,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            oStart.EnvironmentVariables["XDLO_STORE"] = Path.Combine(strTmp, "xdlo.xml");
            // start.sh keeps the registry beside the copy when none is given.
            oStart.EnvironmentVariables.Remove("MONO_REGISTRY_PATH");
            var oOutput = new StringBuilder();
            Process oService = Process.Start(oStart);
            oService.OutputDataReceived += (s, e) => { lock (oOutput) oOutput.AppendLine(e.Data); };
            oService.ErrorDataReceived += (s, e) => { lock (oOutput) oOutput.AppendLine(e.Data); };
            oService.BeginOutputReadLine();
            oService.BeginErrorReadLine();
            oService.StandardInput.Close();
            try
            {
                string strReady = null;
                for (int i = 0; i < 120 && strReady == null; i++)
                {
                    try { using (var oClient = new WebClient()) strReady = oClient.DownloadString(strBase + "/DTSHome/areyouready"); }
                    catch (WebException) { Thread.Sleep(500); }
                }
                Assert.True(strReady == "Ok", "areyouready: " + strReady + "\n" + oOutput);

                // Without the three headers the request is refused.
                HttpStatusCode eStatus;
                string strRep = Post(strBase + "/DTSREF/refcompanylist", "{\"widget\":\"REFCOMPANIES\"}", null, out eStatus);
                Assert.Equal(HttpStatusCode.Forbidden, eStatus);
                Assert.Contains("Forbidden access is denied", strRep);

                // With a session of the workgroup, the operation answers.
                var oLogin = new UMAPILib.UMAPIUser { Workgroup = "WKGRP" };
                oLogin.LoginWeb("ADMIN", "admin", true, "CS", "FCS Web");
                strRep = Post(strBase + "/DTSREF/refcompanylist", "{\"widget\":\"REFCOMPANIES\"}", oLogin.m_WebSession, out eStatus);
                Assert.Equal(HttpStatusCode.OK, eStatus);
                Assert.Contains("\"companies\":[", strRep);
                Assert.Contains("\"number\":0", strRep);

                // The entry fields files ship beside the program (GET, zipped fields).
                using (var oClient = new WebClient())
                {
                    oClient.Headers["SageUser"] = "ADMIN";
                    oClient.Headers["SageWkGrp"] = "WKGRP";
                    oClient.Headers["SageAuth"] = oLogin.m_WebSession;
                    var oFields = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<System.Collections.Generic.Dictionary<string, object>>(oClient.DownloadString(strBase + "/DTS/entryfields/bs"));
                    Assert.Equal(0, TorsaToFixture.Error(oFields));
                    using (var oZip = new System.IO.Compression.GZipStream(new MemoryStream(Convert.FromBase64String((string)oFields["fields"])), System.IO.Compression.CompressionMode.Decompress))
                        Assert.Contains("\"BookingDateTime\"", new StreamReader(oZip).ReadToEnd());
                }

                object oStatus = null;
                for (int i = 0; i < 120; i++)
                {
                    oStatus = Scalar("SELECT JOBSTATUS FROM DTSPAYJOB WHERE IDJOB = ?", strIdJob);
                    if (Convert.ToInt32(oStatus) != 0) break;
                    Thread.Sleep(500);
                }
                Assert.NotEqual(0, Convert.ToInt32(oStatus));
            }
            finally
            {
                string strLock = Path.Combine(strTmp, "torsato.lock");
                if (File.Exists(strLock))
                    Process.Start("kill", File.ReadAllText(strLock).Trim()).WaitForExit();
                if (!oService.WaitForExit(20000))
                    oService.Kill();
                Scalar("DELETE FROM DTSPAYJOB WHERE IDJOB = ?", strIdJob);
                try { Directory.Delete(strTmp, true); } catch (IOException) { }
            }
        }
    }
}

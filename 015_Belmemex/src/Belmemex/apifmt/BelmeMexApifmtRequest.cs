/*
 * Defines the JSON request and reply shapes used with the authentication and data-transfer
 * servers, and the builder that posts them. Each builder method serializes a request with
 * JavaScriptSerializer, posts it through SendRequest with any session headers, and deserializes
 * the reply. DoLogin and GetWorkData throw when the reply's error number is not 0. ExecuteWork
 * either waits for one synchronous reply or submits the work and polls a follow-up endpoint until
 * a final status arrives, returning the same reply type either way.
 */
using System;

namespace Belmemex.apifmt
{ 
    public class BelmeMexApifmtRequest 
    {}

    /// <summary>
    /// Property names become the JSON keys verbatim, so renaming one changes what the server
    /// receives.
    /// </summary>
    public class LoginReq
    {
        public string mode { get; set; }
        public string workgroup { get; set; }
        public string user { get; set; }
        public string password { get; set; }
        public string pwdcryptype { get; set; }
        public string certificatebase64 { get; set; }
        public string challengerawbase64 { get; set; }
        public string challengesignedhex { get; set; }
    }

    public class ApifmtWorkDataReq
    {
        public string product { get; set; }
        public string project { get; set; }
        public string work { get; set; }
    }

    /// <summary>
    /// Properties left unset are serialized as JSON null; only visuprepa defaults to an empty
    /// string.
    /// </summary>
    public class ApifmtPostWorkReq
    {
        public string product { get; set; }
        public string project { get; set; }
        public string work { get; set; }
        public string file { get; set; }
        public string errfile { get; set; }
        public string rptversion { get; set; }
        public string cliversion { get; set; }
        public string filec00 { get; set; }
        public string filec01 { get; set; }
        public string fileb00 { get; set; }
        public string filetot { get; set; }
        public string fileh00 { get; set; }
        public string fileb01 { get; set; }
        public string args { get; set; }
        public string bankimport_queue { get; set; }
        public string bankimport_bank { get; set; }
        public string ebics_partner { get; set; }
        public string rulebook_bic { get; set; }
        public string rptfile { get; set; }
        public string rptparam { get; set; }
        public string rptsqlreq { get; set; }
        public string rptlang { get; set; }
        public string sbeservice { get; set; }
        public string finality { get; set; }
        public string transactioncode { get; set; }
        public string rank { get; set; }
        public string updatefile_interlocutor { get; set; }
        public string updatefile_protocolo { get; set; }
        public string updatefile_servicio { get; set; }
        public string updatefile_cliente { get; set; }
        public string visuprepa { get; set; } = "";
    }

    /// <summary>
    /// Carries the idreq returned by apifmtpostwork on every poll.
    /// </summary>
    public class ApifmtFollowWorkReq
    {
        public string idreq { get; set; }
    }

    /// <summary>
    /// GetWorkData and ExecuteWork send Token as headers, so it must be set first; DoLogin sends no
    /// token.
    /// </summary>
    internal class BelmeMexApifmtRequestBuilder
    {
        private Tools m_oTools = new Tools();

        public BelmeMexApifmtRequestBuilder() { }

        public Token Token { get; set; }

        /// <summary>
        /// Posts the body as UTF-8 JSON and returns the reply body as a string. Each Sage header is
        /// added only when its token value is not null or whitespace, and a null token sends only
        /// the content type. HTTP and network failures from WebClient surface as exceptions.
        /// </summary>
        public string SendRequest(string p_strUrl, string p_strJsonData = "", Token p_otoken = null) {
            System.Net.WebClient client = new System.Net.WebClient();
            try {
                client.Headers[System.Net.HttpRequestHeader.ContentType] = "application/json";
                if (p_otoken != null) {
                    if (!string.IsNullOrWhiteSpace(p_otoken.SageAuth))
                        client.Headers.Add("SageAuth", p_otoken.SageAuth);
                    if (!string.IsNullOrWhiteSpace(p_otoken.SageUsr))
                        client.Headers.Add("SageUser", p_otoken.SageUsr);
                    if (!string.IsNullOrWhiteSpace(p_otoken.SageWkGrp))
                        client.Headers.Add("SageWkGrp", p_otoken.SageWkGrp);
                }
                client.Encoding = System.Text.Encoding.UTF8;
                return client.UploadString(p_strUrl, "POST", p_strJsonData);
            } catch (Exception e) {
                throw e;
            }
        }

        /// <summary>
        /// Posts to serverUrl + "/login" without session headers and turns a non-zero error number
        /// into an exception carrying the server's description.
        /// </summary>
        public LoginRep DoLogin(string serverUrl, LoginReq p_oReq)
        {
            System.Web.Script.Serialization.JavaScriptSerializer jsonSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            string strData = jsonSerializer.Serialize(p_oReq);
            string strResult = SendRequest(serverUrl + "/login", strData, null);
            LoginRep oRep = jsonSerializer.Deserialize<LoginRep>(strResult);

            if (oRep.error.number != 0)
                throw new Exception(oRep.error.description);

            return oRep;
        }

        /// <summary>
        /// Same pattern against /DTS/apifmtworkdata, but with the session headers.
        /// </summary>
        public ApifmtWorkDataRep GetWorkData(string serverUrl, ApifmtWorkDataReq p_oReq)
        {
            System.Web.Script.Serialization.JavaScriptSerializer jsonSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            string strData = jsonSerializer.Serialize(p_oReq);
            string strResult = SendRequest(serverUrl + "/DTS/apifmtworkdata", strData, this.Token);
            ApifmtWorkDataRep oRep = jsonSerializer.Deserialize<ApifmtWorkDataRep>(strResult);

            if (oRep.error.number != 0)
                throw new Exception(oRep.error.description);

            return oRep;
        }

        /// <summary>
        /// With "Y", posts once to apifmtpostworksync and returns the reply unchecked, leaving
        /// error handling to the caller. Any other value is an interval in seconds: the work is
        /// posted to apifmtpostwork, then apifmtfollowwork is polled with its idreq until status is
        /// 2 or 3.
        /// </summary>
        public ApifmtPostWorkSyncRep ExecuteWork(string serverUrl, ApifmtPostWorkReq p_oReq, string p_sNow) {
            System.Web.Script.Serialization.JavaScriptSerializer jsonSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            string strData = jsonSerializer.Serialize(p_oReq);
            ApifmtPostWorkSyncRep oRep = null;
            if (p_sNow == "Y") {
                string strResult = SendRequest(serverUrl + "/DTS/apifmtpostworksync", strData, this.Token);
                // The limit is raised to the reply's length because the reply carries a Base64
                // file that can exceed JavaScriptSerializer's default maximum.
                jsonSerializer.MaxJsonLength = strResult.Length;
                oRep = (ApifmtPostWorkSyncRep)jsonSerializer.Deserialize<ApifmtPostWorkSyncRep>(strResult);
            } else {
                string strResult = SendRequest(serverUrl + "/DTS/apifmtpostwork", strData, this.Token);
                ApifmtPostWorkRep oWorkRep = jsonSerializer.Deserialize<ApifmtPostWorkRep>(strResult);
                if (oWorkRep.error.number != 0) { throw new Exception(oWorkRep.error.description); }
                ApifmtFollowWorkReq oFollowReq = new ApifmtFollowWorkReq();
                oFollowReq.idreq = oWorkRep.idreq;
                strData = jsonSerializer.Serialize(oFollowReq);
                ApifmtFollowWorkRep oFollowRep;
                do {
                    Console.Write("...");
                    // Sleeps before every poll, including the first, so the shortest wait is one
                    // interval. A non-numeric p_sNow throws FormatException here, after the work
                    // has already been submitted.
                    System.Threading.Thread.Sleep(Int32.Parse(p_sNow) * 1000);
                    strResult = SendRequest(serverUrl + "/DTS/apifmtfollowwork", strData, this.Token);
                    jsonSerializer.MaxJsonLength = strResult.Length;
                    oFollowRep = (ApifmtFollowWorkRep)jsonSerializer.Deserialize<ApifmtFollowWorkRep>(strResult);
                    // Error number 3 is let through so polling continues, or ends on status; any
                    // other non-zero number throws.
                    if (oFollowRep.error.number != 0 && oFollowRep.error.number != 3) {
                        throw new Exception(oFollowRep.error.description);
                    }
                } while (oFollowRep.status != 2 && oFollowRep.status != 3);
                // Builds a synchronous-style reply so Execute treats both modes alike. The final
                // error number, possibly 3, is copied for Execute to report.
                oRep = new ApifmtPostWorkSyncRep();
                oRep.file = oFollowRep.file;
                oRep.error = new Erreur();
                oRep.error.number = oFollowRep.error.number;
                oRep.error.description = oFollowRep.error.description;
                oRep.trace = oFollowRep.trace;
            }
            return oRep;
        }
    }

    public class BelmeMexClientResponse { }

    /// <summary>
    /// Number 0 means success; every reply check in the builder and Execute tests only number.
    /// </summary>
    public class Erreur
    {
        public int number = 0;
        public int hresult = 0;
        public string description = "";
    }

    public class LoginRep
    {
        public Erreur error;
        public string authorization;
        public string description;
        public string twofactorauth;
        public string fcsuser;
        public string idpurl;

    }

    /// <summary>
    /// Execute looks for codes 5, 6 and 7 in a work's types list to choose how to build the
    /// request.
    /// </summary>
    public class ApifmtWorkType
    {
        public int code;
        public string desc;
    }
    public class Task
    {
        public string param;
    }
    /// <summary>
    /// code is the server's name for the work, which Execute upper-cases for branching.
    /// </summary>
    public class WorkList
    {
        public string code;
        public string name;
        public string version;
        public System.Collections.Generic.List<ApifmtWorkType> types;
        public System.Collections.Generic.List<Task> tasks;
    }

    public class ApifmtWorkDataRep
    {
        public Erreur error;
        public WorkList work;
    }

    /// <summary>
    /// One result shape for both execution modes; file holds the Base64 result that Execute
    /// unpacks.
    /// </summary>
    public class ApifmtPostWorkSyncRep
    {
        public Erreur error;
        public string file;
        public string trace;
    }

    public class ApifmtPostWorkRep
    {
        public Erreur error { get; set; }
        public string idreq { get; set; }
    }

    /// <summary>
    /// Status 2 or 3 ends the polling loop in ExecuteWork.
    /// </summary>
    public class ApifmtFollowWorkRep
    {
        public Erreur error { get; set; }
        public string file { get; set; }
        public int status { get; set; }
        public string message { get; set; }
        public string trace { get; set; }

    }
}

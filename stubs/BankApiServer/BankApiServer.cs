// Stand-in for the outside bank API servers the code reaches:
// - the banks' API servers (token and one-time-password exchanges) of the payment engine's bank
//   API members (DTSPAYMENT.BANKAPI, banks listed in dtspay_bankapi.xml). It does not check who the
//   user is: the bank's sign-in and one-time-password pages are replaced by redirects.
//   POST {prefix}token (grant_type=client_credentials, client_id or Basic credentials) -> {"access_token":"...","token_type":"Bearer"}
//   GET  {prefix}authorize?client_id=..&redirect_uri=..            -> 302 redirect_uri?data=..  (the bank's sign-in)
//   POST {prefix}otp (data, client_id, redirecturladdon)            -> {"otpurl":"{prefix}otp?session=..","authorization":".."}
//   GET  {prefix}otp?session=..                                     -> 302 redirect_uri?result=OK (the password page)
//   POST {prefix}payinit (code, trn, client_id, redirecturladdon)   -> {"authorization":".."} (the payment's, for payvalid)
//   POST {prefix}payvalid (auth, trn, client_id)                   -> {"created":true,"desc":"..","opeid":".."}
//   A data code, an OTP session and an otp authorization serve once. payinit takes as code an
//   authorization given by otp or an access token given by token; trn is the transaction as base64
//   JSON (one object, or a flow holding one in "Transaction"). payvalid takes the authorization
//   payinit gave, once, with the same transaction (another one: created false). An unknown code or
//   authorization is a 400 {"error":".."}.
// - the Afterbanks API and the SG Markets intraday statements API the bank API connector (009
//   AFTERBANK, SGMARKETS) calls, answered from the accounts and transactions this server keeps in
//   memory while it runs, entered through two calls of its own:
//   POST {prefix}accounts {"service","user","pass"[,"pass2","pass3"],"product","iban","currency","description","balance"[,"cntrid"]}
//        keeps the account (one per service and product; cntrid: the contract it belongs to)
//   POST {prefix}transactions {"product","amount","description"[,"service","date","date2"]} books a
//        transaction (dates dd-MM-yyyy, today by default): it gets an id and the account's new balance
//   Afterbanks (base url = any path under {prefix}):
//   GET  <base>/forms/    -> [{"service":..}] the services of the accounts kept
//   POST <base>/serviceV3/ (servicekey, service, user, pass[, pass2, pass3], products, [startdate], [account_id])
//        -> the accounts of that login named in products (GLOBAL: all), with their transactions from
//           startdate when given; a login holding accounts of several contracts and no account_id
//           gets {"additional_info":[{account_id, description}]}; a wrong login {"code","message"}
//   SG Markets (token: POST {prefix}token above, client id and secret as Basic credentials):
//   POST <base>/cash-management/reporting/intraday-statements/v1/reports/_search {startTime, endTime, bankAccountNumbers}
//        -> {"reports":[{"reportId"}]}: one report per account kept (IBAN or product) for the day of startTime
//   GET  <base>/cash-management/reporting/intraday-statements/v1/reports/<reportId> -> the report as MT942
//        text (the account's transactions of that day)
//   Both need a bearer token this server gave and the X-Request-Id and X-JWS-Signature headers (the
//   signature is not verified); otherwise 401 with {"title","status","detail"}.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;

namespace BankApiServer
{
    public class BankApiServer : IDisposable
    {
        private readonly HttpListener m_oListener = new HttpListener();
        // data code -> redirect_uri of its sign-in; OTP session -> redirect_uri (+ redirecturladdon)
        private readonly Dictionary<string, string> m_dicData = new Dictionary<string, string>();
        private readonly Dictionary<string, string> m_dicSessions = new Dictionary<string, string>();
        // Authorizations given by otp (not yet used); instant payments initiated: authorization -> transaction.
        private readonly HashSet<string> m_setAuthorizations = new HashSet<string>();
        private readonly Dictionary<string, string> m_dicPayments = new Dictionary<string, string>();
        private int m_iLastOperation;
        // Access tokens given; accounts kept; SG Markets report id -> account and day.
        private readonly HashSet<string> m_setTokens = new HashSet<string>();
        private readonly List<Account> m_lstAccounts = new List<Account>();
        private readonly Dictionary<string, Tuple<Account, DateTime>> m_dicReports = new Dictionary<string, Tuple<Account, DateTime>>();
        private int m_iLastTransaction;
        private static readonly JavaScriptSerializer s_oJson = new JavaScriptSerializer();
        private const string SgReports = "/cash-management/reporting/intraday-statements/v1/reports/";

        public class Account
        {
            public string service, user, pass, pass2, pass3, product, iban, currency, description, cntrid;
            public decimal balance;
            public List<Transaction> transactions = new List<Transaction>();
        }

        public class Transaction
        {
            public string product, service, date, date2, description, transactionId;
            public decimal amount, balance;
        }

        public readonly string Prefix;

        public static void Main(string[] args)
        {
            using (BankApiServer oServer = new BankApiServer(args.Length > 0 ? args[0] : "http://localhost:8097/"))
            {
                Console.WriteLine("Bank API server on " + oServer.Prefix);
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
        }

        public BankApiServer(string p_strPrefix)
        {
            Prefix = p_strPrefix.EndsWith("/") ? p_strPrefix : p_strPrefix + "/";
            m_oListener.Prefixes.Add(Prefix);
            m_oListener.Start();
            m_oListener.BeginGetContext(OnRequest, null);
        }

        private void OnRequest(IAsyncResult p_oResult)
        {
            HttpListenerContext oCtx;
            try { oCtx = m_oListener.EndGetContext(p_oResult); }
            catch (Exception) { return; }
            m_oListener.BeginGetContext(OnRequest, null);
            try
            {
                string strPath = oCtx.Request.Url.AbsolutePath.TrimEnd('/');
                bool bPost = oCtx.Request.HttpMethod == "POST";
                string strBody = bPost ? new StreamReader(oCtx.Request.InputStream).ReadToEnd() : "";
                var oForm = bPost ? HttpUtility.ParseQueryString(strBody) : oCtx.Request.QueryString;
                if (bPost && strPath.EndsWith("/token"))
                    Token(oCtx, oForm);
                else if (bPost && strPath.EndsWith("/accounts"))
                    AddAccount(oCtx, s_oJson.Deserialize<Account>(strBody));
                else if (bPost && strPath.EndsWith("/transactions"))
                    AddTransaction(oCtx, s_oJson.Deserialize<Transaction>(strBody));
                else if (!bPost && strPath.EndsWith("/forms"))
                    Forms(oCtx);
                else if (bPost && strPath.EndsWith("/serviceV3"))
                    ServiceV3(oCtx, oForm);
                else if (bPost && strPath.EndsWith(SgReports + "_search"))
                    SgSearch(oCtx, strBody);
                else if (!bPost && strPath.Contains(SgReports))
                    SgReport(oCtx, strPath.Substring(strPath.LastIndexOf('/') + 1));
                else if (!bPost && strPath.EndsWith("/authorize"))
                    Authorize(oCtx, oForm);
                else if (bPost && strPath.EndsWith("/otp"))
                    OtpInfo(oCtx, oForm);
                else if (!bPost && strPath.EndsWith("/otp"))
                    Otp(oCtx, oForm);
                else if (bPost && strPath.EndsWith("/payinit"))
                    PayInit(oCtx, oForm);
                else if (bPost && strPath.EndsWith("/payvalid"))
                    PayValid(oCtx, oForm);
                else
                    oCtx.Response.StatusCode = 404;
            }
            catch (Exception ex)
            {
                oCtx.Response.StatusCode = 400;
                Write(oCtx, "application/json", "{\"error\":\"" + HttpUtility.JavaScriptStringEncode(ex.Message) + "\"}");
            }
            oCtx.Response.Close();
        }

        private static void Write(HttpListenerContext p_oCtx, string p_strType, string p_strBody)
        {
            byte[] arrBody = Encoding.UTF8.GetBytes(p_strBody);
            p_oCtx.Response.ContentType = p_strType;
            p_oCtx.Response.OutputStream.Write(arrBody, 0, arrBody.Length);
        }

        private static string NewSecret()
        {
            byte[] arrBytes = new byte[24];
            using (RandomNumberGenerator oRng = RandomNumberGenerator.Create())
                oRng.GetBytes(arrBytes);
            return Convert.ToBase64String(arrBytes);
        }

        private static string Required(System.Collections.Specialized.NameValueCollection p_oForm, string p_strName)
        {
            string strValue = p_oForm[p_strName];
            if (string.IsNullOrWhiteSpace(strValue)) throw new ArgumentException(p_strName + " is missing");
            return strValue;
        }

        private static void Redirect(HttpListenerContext p_oCtx, string p_strUri, string p_strQuery)
        {
            p_oCtx.Response.StatusCode = 302;
            p_oCtx.Response.RedirectLocation = p_strUri + (p_strUri.Contains("?") ? "&" : "?") + p_strQuery;
        }

        private void Token(HttpListenerContext p_oCtx, System.Collections.Specialized.NameValueCollection p_oForm)
        {
            if (Required(p_oForm, "grant_type") != "client_credentials") throw new ArgumentException("unsupported_grant_type");
            string strAuth = p_oCtx.Request.Headers["Authorization"];
            if (strAuth == null || !strAuth.StartsWith("Basic ") || Encoding.UTF8.GetString(Convert.FromBase64String(strAuth.Substring(6))).Split(':')[0] == "")
                Required(p_oForm, "client_id");
            string strToken = NewSecret();
            lock (m_setTokens)
                m_setTokens.Add(strToken);
            Write(p_oCtx, "application/json", "{\"access_token\":\"" + strToken + "\",\"token_type\":\"Bearer\"}");
        }

        private void Authorize(HttpListenerContext p_oCtx, System.Collections.Specialized.NameValueCollection p_oForm)
        {
            string strRedirect = Required(p_oForm, "redirect_uri");
            string strData = Guid.NewGuid().ToString("N");
            lock (m_dicData)
                m_dicData[strData] = strRedirect;
            Redirect(p_oCtx, strRedirect, "data=" + strData);
        }

        private void OtpInfo(HttpListenerContext p_oCtx, System.Collections.Specialized.NameValueCollection p_oForm)
        {
            string strData = Required(p_oForm, "data"), strRedirect;
            lock (m_dicData)
            {
                if (!m_dicData.TryGetValue(strData, out strRedirect)) throw new ArgumentException("invalid data");
                m_dicData.Remove(strData);
            }
            string strSession = Guid.NewGuid().ToString("N");
            if (!string.IsNullOrEmpty(p_oForm["redirecturladdon"]))
                strRedirect += (strRedirect.Contains("?") ? "&" : "?") + "redirecturladdon=" + Uri.EscapeDataString(p_oForm["redirecturladdon"]);
            lock (m_dicSessions)
                m_dicSessions[strSession] = strRedirect;
            string strAuthorization = NewSecret();
            lock (m_setAuthorizations)
                m_setAuthorizations.Add(strAuthorization);
            Write(p_oCtx, "application/json", "{\"otpurl\":\"" + HttpUtility.JavaScriptStringEncode(Prefix + "otp?session=" + strSession) + "\",\"authorization\":\"" + strAuthorization + "\"}");
        }

        private void Otp(HttpListenerContext p_oCtx, System.Collections.Specialized.NameValueCollection p_oForm)
        {
            string strSession = Required(p_oForm, "session"), strRedirect;
            lock (m_dicSessions)
            {
                if (!m_dicSessions.TryGetValue(strSession, out strRedirect)) throw new ArgumentException("invalid session");
                m_dicSessions.Remove(strSession);
            }
            Redirect(p_oCtx, strRedirect, "result=OK");
        }

        // The transaction sent as base64 JSON: one object, or a flow holding one in "Transaction".
        private static Dictionary<string, object> InstantTransaction(string p_strTrn)
        {
            var dicTrn = s_oJson.Deserialize<Dictionary<string, object>>(Encoding.UTF8.GetString(Convert.FromBase64String(p_strTrn)));
            var lstFlow = dicTrn != null && dicTrn.ContainsKey("Transaction") ? dicTrn["Transaction"] as System.Collections.ArrayList : null;
            if (lstFlow != null)
                dicTrn = lstFlow.Count == 1 ? lstFlow[0] as Dictionary<string, object> : null;
            if (dicTrn == null || dicTrn.Count == 0) throw new ArgumentException("trn is not one transaction");
            return dicTrn;
        }

        private void PayInit(HttpListenerContext p_oCtx, System.Collections.Specialized.NameValueCollection p_oForm)
        {
            string strTrn = s_oJson.Serialize(InstantTransaction(Required(p_oForm, "trn"))), strCode = Required(p_oForm, "code");
            bool bKnown;
            lock (m_setAuthorizations)
                bKnown = m_setAuthorizations.Remove(strCode);
            lock (m_setTokens)
                bKnown = bKnown || m_setTokens.Contains(strCode);
            if (!bKnown) throw new ArgumentException("invalid code");
            string strAuthorization = NewSecret();
            lock (m_dicPayments)
                m_dicPayments[strAuthorization] = strTrn;
            Write(p_oCtx, "application/json", s_oJson.Serialize(new { authorization = strAuthorization }));
        }

        private void PayValid(HttpListenerContext p_oCtx, System.Collections.Specialized.NameValueCollection p_oForm)
        {
            Dictionary<string, object> dicTrn = InstantTransaction(Required(p_oForm, "trn"));
            string strAuth = Required(p_oForm, "auth"), strTrn;
            lock (m_dicPayments)
            {
                if (!m_dicPayments.TryGetValue(strAuth, out strTrn)) throw new ArgumentException("invalid authorization");
                if (strTrn != s_oJson.Serialize(dicTrn))
                {
                    Write(p_oCtx, "application/json", s_oJson.Serialize(new { created = false, desc = "The transaction is not the one initiated with this authorization.", opeid = "" }));
                    return;
                }
                m_dicPayments.Remove(strAuth);
            }
            string strDesc = string.Join(", ", new[] { "Instant payment created" }.Concat(new[] { "TransactionReference", "TransactionAmount", "CreditorAcctId" }.Where(dicTrn.ContainsKey).Select(k => k + " " + dicTrn[k])));
            string strOpeId = System.Threading.Interlocked.Increment(ref m_iLastOperation).ToString(CultureInfo.InvariantCulture);
            Write(p_oCtx, "application/json", s_oJson.Serialize(new { created = true, desc = strDesc, opeid = strOpeId }));
        }

        private static DateTime Day(string p_strDate)
        {
            return string.IsNullOrEmpty(p_strDate) ? DateTime.Today : DateTime.ParseExact(p_strDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
        }

        private void AddAccount(HttpListenerContext p_oCtx, Account p_oAccount)
        {
            foreach (string strValue in new[] { p_oAccount.service, p_oAccount.user, p_oAccount.pass, p_oAccount.product, p_oAccount.currency })
                if (string.IsNullOrWhiteSpace(strValue)) throw new ArgumentException("service, user, pass, product and currency are needed");
            lock (m_lstAccounts)
            {
                m_lstAccounts.RemoveAll(a => a.service == p_oAccount.service && a.product == p_oAccount.product);
                p_oAccount.transactions = new List<Transaction>();
                m_lstAccounts.Add(p_oAccount);
            }
            Write(p_oCtx, "application/json", s_oJson.Serialize(new { p_oAccount.service, p_oAccount.product, p_oAccount.iban, p_oAccount.currency, p_oAccount.balance }));
        }

        private void AddTransaction(HttpListenerContext p_oCtx, Transaction p_oTrn)
        {
            lock (m_lstAccounts)
            {
                Account oAccount = m_lstAccounts.FirstOrDefault(a => a.product == p_oTrn.product && (p_oTrn.service == null || a.service == p_oTrn.service));
                if (oAccount == null) throw new ArgumentException("no account " + p_oTrn.product);
                p_oTrn.date = Day(p_oTrn.date).ToString("dd-MM-yyyy", CultureInfo.InvariantCulture);
                p_oTrn.date2 = string.IsNullOrEmpty(p_oTrn.date2) ? p_oTrn.date : Day(p_oTrn.date2).ToString("dd-MM-yyyy", CultureInfo.InvariantCulture);
                p_oTrn.transactionId = (++m_iLastTransaction).ToString(CultureInfo.InvariantCulture);
                p_oTrn.balance = oAccount.balance += p_oTrn.amount;
                p_oTrn.service = oAccount.service;
                oAccount.transactions.Add(p_oTrn);
                Write(p_oCtx, "application/json", s_oJson.Serialize(p_oTrn));
            }
        }

        private void Forms(HttpListenerContext p_oCtx)
        {
            lock (m_lstAccounts)
                Write(p_oCtx, "application/json", s_oJson.Serialize(m_lstAccounts.Select(a => a.service).Distinct().OrderBy(s => s).Select(s => new { service = s })));
        }

        private void ServiceV3(HttpListenerContext p_oCtx, System.Collections.Specialized.NameValueCollection p_oForm)
        {
            object oReply;
            lock (m_lstAccounts)
            {
                List<Account> lstLogin = m_lstAccounts.Where(a => a.service == p_oForm["service"] && a.user == p_oForm["user"]).ToList();
                if (string.IsNullOrEmpty(p_oForm["servicekey"]))
                    oReply = new { code = 1, message = "servicekey is missing" };
                else if (lstLogin.Count == 0 || lstLogin.Any(a => a.pass != p_oForm["pass"] || (a.pass2 ?? "") != (p_oForm["pass2"] ?? "") || (a.pass3 ?? "") != (p_oForm["pass3"] ?? "")))
                    oReply = new { code = 50, message = "Wrong credentials for service " + p_oForm["service"] };
                else if (string.IsNullOrEmpty(p_oForm["account_id"]) && lstLogin.Select(a => a.cntrid ?? "").Distinct().Count() > 1)
                    oReply = new { additional_info = lstLogin.GroupBy(a => a.cntrid ?? "").Select(g => new { account_id = g.Key, description = string.Join(", ", g.Select(a => a.description)) }) };
                else
                {
                    string[] arrProducts = (p_oForm["products"] ?? "").Split(',');
                    DateTime? dtStart = string.IsNullOrEmpty(p_oForm["startdate"]) ? (DateTime?)null : Day(p_oForm["startdate"]);
                    oReply = lstLogin.Where(a => (string.IsNullOrEmpty(p_oForm["account_id"]) || a.cntrid == p_oForm["account_id"]) && (arrProducts.Contains("GLOBAL") || arrProducts.Contains(a.product)))
                        .Select(a => new { a.product, a.description, a.iban, a.currency, a.balance, transactions = dtStart == null ? null : a.transactions.Where(t => Day(t.date) >= dtStart).Select(t => new { t.date, t.date2, t.amount, t.description, t.balance, t.transactionId }) })
                        .ToList();
                }
                Write(p_oCtx, "application/json", s_oJson.Serialize(oReply));
            }
        }

        // A call of the SG Markets API with a token this server gave and the signed-request headers.
        private bool SgAuthorized(HttpListenerContext p_oCtx)
        {
            string strAuth = p_oCtx.Request.Headers["Authorization"] ?? "";
            bool bToken;
            lock (m_setTokens)
                bToken = strAuth.StartsWith("Bearer ") && m_setTokens.Contains(strAuth.Substring(7));
            if (bToken && !string.IsNullOrEmpty(p_oCtx.Request.Headers["X-Request-Id"]) && !string.IsNullOrEmpty(p_oCtx.Request.Headers["X-JWS-Signature"]))
                return true;
            p_oCtx.Response.StatusCode = 401;
            Write(p_oCtx, "application/json", s_oJson.Serialize(new { title = "Unauthorized", status = 401, detail = bToken ? "X-Request-Id and X-JWS-Signature are needed" : "invalid access token" }));
            return false;
        }

        private void SgSearch(HttpListenerContext p_oCtx, string p_strBody)
        {
            if (!SgAuthorized(p_oCtx)) return;
            var dicSearch = s_oJson.Deserialize<Dictionary<string, object>>(p_strBody);
            DateTime dtDay = DateTime.ParseExact(((string)dicSearch["startTime"]).Substring(0, 10), "yyyy-MM-dd", CultureInfo.InvariantCulture);
            var lstReports = new List<object>();
            lock (m_lstAccounts)
                foreach (string strNumber in ((System.Collections.ArrayList)dicSearch["bankAccountNumbers"]).Cast<string>())
                {
                    Account oAccount = m_lstAccounts.FirstOrDefault(a => a.iban == strNumber || a.product == strNumber);
                    if (oAccount == null) continue;
                    string strId = Guid.NewGuid().ToString("N").Substring(0, 16);
                    m_dicReports[strId] = Tuple.Create(oAccount, dtDay);
                    lstReports.Add(new { reportId = strId });
                }
            Write(p_oCtx, "application/json", s_oJson.Serialize(new { reports = lstReports }));
        }

        private static string SwiftAmount(decimal p_dAmount)
        {
            return Math.Abs(p_dAmount).ToString("0.00", CultureInfo.InvariantCulture).Replace('.', ',');
        }

        private void SgReport(HttpListenerContext p_oCtx, string p_strId)
        {
            if (!SgAuthorized(p_oCtx)) return;
            var oMt942 = new StringBuilder();
            lock (m_lstAccounts)
            {
                Tuple<Account, DateTime> oReport;
                if (!m_dicReports.TryGetValue(p_strId, out oReport))
                {
                    p_oCtx.Response.StatusCode = 404;
                    Write(p_oCtx, "application/json", s_oJson.Serialize(new { title = "Not Found", status = 404, detail = "no report " + p_strId }));
                    return;
                }
                Account a = oReport.Item1;
                List<Transaction> lstDay = a.transactions.Where(t => Day(t.date) == oReport.Item2).ToList();
                oMt942.Append(":20:" + p_strId + "\r\n:25:" + (a.iban ?? a.product) + "\r\n:28C:1\r\n:34F:" + a.currency + "0,\r\n:13D:" + DateTime.Now.ToString("yyMMddHHmm", CultureInfo.InvariantCulture) + "+0000\r\n");
                foreach (Transaction t in lstDay)
                    oMt942.Append(":61:" + Day(t.date2).ToString("yyMMdd", CultureInfo.InvariantCulture) + Day(t.date).ToString("MMdd", CultureInfo.InvariantCulture) + (t.amount < 0 ? "D" : "C") + SwiftAmount(t.amount) + "NTRFNONREF//" + t.transactionId + "\r\n:86:" + t.description + "\r\n");
                foreach (bool bDebit in new[] { true, false })
                {
                    List<Transaction> lstSide = lstDay.Where(t => (t.amount < 0) == bDebit).ToList();
                    oMt942.Append((bDebit ? ":90D:" : ":90C:") + lstSide.Count + a.currency + SwiftAmount(lstSide.Sum(t => t.amount)) + "\r\n");
                }
            }
            Write(p_oCtx, "text/plain; charset=utf-8", oMt942.ToString());
        }

        public void Dispose()
        {
            m_oListener.Close();
        }
    }
}

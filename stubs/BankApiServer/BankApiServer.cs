// Stand-in for the bank API servers (token and one-time-password exchanges) the payment engine's
// bank API members reach (DTSPAYMENT.BANKAPI, banks listed in dtspay_bankapi.xml). It does not
// check who the user is: the bank's sign-in and one-time-password pages are replaced by redirects.
//   POST {prefix}token (grant_type=client_credentials, client_id)  -> {"access_token":"...","token_type":"Bearer"}
//   GET  {prefix}authorize?client_id=..&redirect_uri=..            -> 302 redirect_uri?data=..  (the bank's sign-in)
//   POST {prefix}otp (data, client_id, redirecturladdon)            -> {"otpurl":"{prefix}otp?session=..","authorization":".."}
//   GET  {prefix}otp?session=..                                     -> 302 redirect_uri?result=OK (the password page)
// A data code and an OTP session serve once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace BankApiServer
{
    public class BankApiServer : IDisposable
    {
        private readonly HttpListener m_oListener = new HttpListener();
        // data code -> redirect_uri of its sign-in; OTP session -> redirect_uri (+ redirecturladdon)
        private readonly Dictionary<string, string> m_dicData = new Dictionary<string, string>();
        private readonly Dictionary<string, string> m_dicSessions = new Dictionary<string, string>();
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
                var oForm = bPost ? HttpUtility.ParseQueryString(new StreamReader(oCtx.Request.InputStream).ReadToEnd()) : oCtx.Request.QueryString;
                if (bPost && strPath.EndsWith("/token"))
                    Token(oCtx, oForm);
                else if (!bPost && strPath.EndsWith("/authorize"))
                    Authorize(oCtx, oForm);
                else if (bPost && strPath.EndsWith("/otp"))
                    OtpInfo(oCtx, oForm);
                else if (!bPost && strPath.EndsWith("/otp"))
                    Otp(oCtx, oForm);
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
            Required(p_oForm, "client_id");
            Write(p_oCtx, "application/json", "{\"access_token\":\"" + NewSecret() + "\",\"token_type\":\"Bearer\"}");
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
            Write(p_oCtx, "application/json", "{\"otpurl\":\"" + HttpUtility.JavaScriptStringEncode(Prefix + "otp?session=" + strSession) + "\",\"authorization\":\"" + NewSecret() + "\"}");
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

        public void Dispose()
        {
            m_oListener.Close();
        }
    }
}

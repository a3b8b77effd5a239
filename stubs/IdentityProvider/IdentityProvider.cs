// Stand-in for the outside identity providers SCAS (017 Auth) signs users in with: a SAML V2 identity
// provider (Web SSO: AuthnRequest by HTTP-Redirect, signed Response by HTTP-POST) and the Sage ID
// authorization server (authorize gives a code, token exchanges it for the identity). It does not
// check who the user is: the sign-in page of a real provider is replaced by the user (SAML) or the
// e-mail (Sage ID) given in the query. The SAML responses are signed with the provider's certificate,
// made once (makecert, from mono-complete) as idp.pfx beside the program; SCAS checks them against the
// certificate set for the workgroup's SAML service (PrilaNia /Rights/paramsupdatesaml, sCertificate).
//   GET  {prefix}saml/certificate                        -> the provider's certificate, Base64 (DER)
//   GET  {prefix}saml?SAMLRequest=...&user=CODE          -> page posting the signed SAMLResponse to the consumer
//   GET  {prefix}sageid/authorize?email=..&redirect_uri=..&state=..  -> 302 redirect_uri?code=..&state=..
//   POST {prefix}sageid/token (code=...)                 -> {"email":"..."} (a code serves once)
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Web;
using System.Xml;

namespace IdentityProvider
{
    public class IdentityProviderServer : IDisposable
    {
        private readonly HttpListener m_oListener = new HttpListener();
        private readonly X509Certificate2 m_oCertificate = LoadCertificate();
        private readonly Dictionary<string, string> m_dicCodes = new Dictionary<string, string>();
        public readonly string Prefix;

        public static void Main(string[] args)
        {
            using (IdentityProviderServer oServer = new IdentityProviderServer(args.Length > 0 ? args[0] : "http://localhost:8095/"))
            {
                Console.WriteLine("Identity provider on " + oServer.Prefix);
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
        }

        public IdentityProviderServer(string p_strPrefix)
        {
            Prefix = p_strPrefix.EndsWith("/") ? p_strPrefix : p_strPrefix + "/";
            m_oListener.Prefixes.Add(Prefix);
            m_oListener.Start();
            m_oListener.BeginGetContext(OnRequest, null);
        }

        /// <summary>The provider's certificate, Base64 (DER), as an administrator sets it in SCAS's SAML settings.</summary>
        public string CertificateBase64
        {
            get { return Convert.ToBase64String(m_oCertificate.RawData); }
        }

        /// <summary>idp.pfx beside the program, made on first use.</summary>
        private static X509Certificate2 LoadCertificate()
        {
            string strPfx = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "idp.pfx");
            if (!File.Exists(strPfx))
            {
                string strDir = Path.Combine(Path.GetTempPath(), "idp-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(strDir);
                ProcessStartInfo oStart = new ProcessStartInfo("makecert", "-r -n \"CN=Identity provider stand-in\" -sv idp.pvk -p12 idp.pfx idp idp.cer");
                oStart.WorkingDirectory = strDir;
                oStart.UseShellExecute = false;
                oStart.RedirectStandardOutput = true;
                using (Process oProcess = Process.Start(oStart))
                {
                    oProcess.StandardOutput.ReadToEnd();
                    oProcess.WaitForExit();
                }
                File.Copy(Path.Combine(strDir, "idp.pfx"), strPfx, true);
                Directory.Delete(strDir, true);
            }
            return new X509Certificate2(strPfx, "idp", X509KeyStorageFlags.Exportable);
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
                if (strPath.EndsWith("/saml/certificate"))
                    Write(oCtx, "text/plain", CertificateBase64);
                else if (strPath.EndsWith("/saml"))
                    Saml(oCtx);
                else if (strPath.EndsWith("/sageid/authorize"))
                    Authorize(oCtx);
                else if (strPath.EndsWith("/sageid/token"))
                    Token(oCtx);
                else
                    oCtx.Response.StatusCode = 404;
            }
            catch (Exception ex)
            {
                oCtx.Response.StatusCode = 400;
                Write(oCtx, "text/plain", ex.Message);
            }
            oCtx.Response.Close();
        }

        private static void Write(HttpListenerContext p_oCtx, string p_strType, string p_strBody)
        {
            byte[] arrBody = Encoding.UTF8.GetBytes(p_strBody);
            p_oCtx.Response.ContentType = p_strType;
            p_oCtx.Response.OutputStream.Write(arrBody, 0, arrBody.Length);
        }

        private void Saml(HttpListenerContext p_oCtx)
        {
            string strUser = p_oCtx.Request.QueryString["user"];
            XmlDocument oRequest = new XmlDocument();
            using (DeflateStream oInflate = new DeflateStream(new MemoryStream(Convert.FromBase64String(p_oCtx.Request.QueryString["SAMLRequest"])), CompressionMode.Decompress))
                oRequest.Load(oInflate);
            string strAcs = oRequest.DocumentElement.GetAttribute("AssertionConsumerServiceURL");
            string strNow = XmlConvert.ToString(DateTime.UtcNow, XmlDateTimeSerializationMode.Utc);
            string strEnd = XmlConvert.ToString(DateTime.UtcNow.AddMinutes(5), XmlDateTimeSerializationMode.Utc);

            XmlDocument oResponse = new XmlDocument();
            oResponse.PreserveWhitespace = true;
            oResponse.LoadXml("<samlp:Response xmlns:samlp=\"urn:oasis:names:tc:SAML:2.0:protocol\" xmlns:saml=\"urn:oasis:names:tc:SAML:2.0:assertion\" ID=\"_" + Guid.NewGuid().ToString("N")
                + "\" Version=\"2.0\" IssueInstant=\"" + strNow + "\" InResponseTo=\"" + oRequest.DocumentElement.GetAttribute("ID") + "\">"
                + "<saml:Issuer>" + System.Security.SecurityElement.Escape(Prefix + "saml") + "</saml:Issuer>"
                + "<samlp:Status><samlp:StatusCode Value=\"urn:oasis:names:tc:SAML:2.0:status:Success\"/></samlp:Status>"
                + "<saml:Assertion ID=\"_" + Guid.NewGuid().ToString("N") + "\" Version=\"2.0\" IssueInstant=\"" + strNow + "\">"
                + "<saml:Issuer>" + System.Security.SecurityElement.Escape(Prefix + "saml") + "</saml:Issuer>"
                + "<saml:Subject><saml:NameID>" + System.Security.SecurityElement.Escape(strUser) + "</saml:NameID></saml:Subject>"
                + "<saml:Conditions NotBefore=\"" + strNow + "\" NotOnOrAfter=\"" + strEnd + "\"/>"
                + "</saml:Assertion></samlp:Response>");

            SignedXml oSigned = new SignedXml(oResponse);
            oSigned.SigningKey = m_oCertificate.GetRSAPrivateKey();
            Reference oReference = new Reference("");
            oReference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            oSigned.AddReference(oReference);
            oSigned.KeyInfo = new KeyInfo();
            oSigned.KeyInfo.AddClause(new KeyInfoX509Data(m_oCertificate));
            oSigned.ComputeSignature();
            oResponse.DocumentElement.AppendChild(oResponse.ImportNode(oSigned.GetXml(), true));

            string strSaml = Convert.ToBase64String(Encoding.UTF8.GetBytes(oResponse.OuterXml));
            Write(p_oCtx, "text/html", "<html><body onload=\"document.forms[0].submit()\"><form method=\"post\" action=\"" + HttpUtility.HtmlAttributeEncode(strAcs)
                + "\"><input type=\"hidden\" name=\"SAMLResponse\" value=\"" + strSaml + "\"/></form></body></html>");
        }

        private void Authorize(HttpListenerContext p_oCtx)
        {
            string strCode = Guid.NewGuid().ToString("N");
            lock (m_dicCodes)
                m_dicCodes[strCode] = p_oCtx.Request.QueryString["email"];
            string strRedirect = p_oCtx.Request.QueryString["redirect_uri"];
            p_oCtx.Response.StatusCode = 302;
            p_oCtx.Response.RedirectLocation = strRedirect + (strRedirect.Contains("?") ? "&" : "?") + "code=" + strCode + "&state=" + Uri.EscapeDataString(p_oCtx.Request.QueryString["state"] ?? "");
        }

        private void Token(HttpListenerContext p_oCtx)
        {
            string strCode = HttpUtility.ParseQueryString(new StreamReader(p_oCtx.Request.InputStream).ReadToEnd())["code"] ?? "";
            string strEmail;
            lock (m_dicCodes)
            {
                if (!m_dicCodes.TryGetValue(strCode, out strEmail))
                {
                    p_oCtx.Response.StatusCode = 400;
                    Write(p_oCtx, "application/json", "{\"error\":\"invalid_grant\"}");
                    return;
                }
                m_dicCodes.Remove(strCode);
            }
            Write(p_oCtx, "application/json", "{\"email\":\"" + HttpUtility.JavaScriptStringEncode(strEmail) + "\"}");
        }

        public void Dispose()
        {
            m_oListener.Close();
        }
    }
}

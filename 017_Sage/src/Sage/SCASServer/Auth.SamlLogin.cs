using System;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.ServiceModel.Web;
using System.Text;
using System.Web;
using System.Xml;
using SwaggerWcf.Attributes;
using UMAPILib;

namespace Sage.SCASServer
{
    /// <summary>
    /// Sign-in through a web page or an outside identity provider (SAML V2 Web SSO, Sage ID).
    /// The provider of a workgroup and product is set in urlsamltoken ([workgroup;product;url]):
    /// product SAGEID names the Sage ID token endpoint.
    /// </summary>
    public partial class Auth : IAuth
    {
        #region Public Methods

        /// <summary>
        /// Login form of a web page (workgroup, user, password, product, url): the browser is sent
        /// on to url (or the product's default site) with the session headers.
        /// </summary>
        [SwaggerWcfTag("Auth")]
        public void LoginPage(Stream data)
        {
            if (Debug) { Console.WriteLine("LoginPage method has been called"); }

            NameValueCollection pairs = HttpUtility.ParseQueryString(new StreamReader(data).ReadToEnd());

            DataLogin dl = new DataLogin();
            dl.mode = "STANDARD_AUTH";
            dl.workgroup = pairs["workgroup"];
            dl.user = pairs["user"];
            dl.password = Convert.ToBase64String(Encoding.UTF8.GetBytes(pairs["password"] ?? ""));
            dl.pwdcryptype = "B64";
            RetourLogin retour = Login(dl);

            m_RedirectWithSession(pairs["url"], pairs["product"], retour, dl.workgroup);
        }

        /// <summary>
        /// Assertion consumer of SAML V2 Web SSO (HTTP-POST binding): the identity provider posts the
        /// signed SAMLResponse; its subject is the user who logs in.
        /// </summary>
        [SwaggerWcfTag("Auth")]
        public RetourLogin SpSamlSso(string infos, Stream data)
        {
            if (Debug) { Console.WriteLine("SpSamlSso method has been called"); }

            RetourLogin retour = new RetourLogin();
            retour.error = new Erreur();
            SamlInfos oInfos = null;

            try
            {
                oInfos = m_oJsonSerializer.Deserialize<SamlInfos>(Encoding.UTF8.GetString(HttpServerUtility.UrlTokenDecode(infos)));
                if (!UrlSamlToken.ContainsKey(oInfos.workgroup + oInfos.product))
                {
                    throw new Exception("No identity provider for this workgroup.");
                }

                NameValueCollection pairs = HttpUtility.ParseQueryString(new StreamReader(data).ReadToEnd());
                XmlDocument doc = new XmlDocument();
                doc.PreserveWhitespace = true;
                doc.XmlResolver = null;
                doc.LoadXml(Encoding.UTF8.GetString(Convert.FromBase64String(pairs["SAMLResponse"] ?? "")));

                XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
                ns.AddNamespace("samlp", "urn:oasis:names:tc:SAML:2.0:protocol");
                ns.AddNamespace("saml", "urn:oasis:names:tc:SAML:2.0:assertion");
                ns.AddNamespace("ds", SignedXml.XmlDsigNamespaceUrl);

                XmlElement status = (XmlElement)doc.SelectSingleNode("/samlp:Response/samlp:Status/samlp:StatusCode", ns);
                if (status == null || status.GetAttribute("Value") != "urn:oasis:names:tc:SAML:2.0:status:Success")
                {
                    throw new Exception("The identity provider refused the authentication.");
                }

                XmlElement signature = (XmlElement)doc.SelectSingleNode("//ds:Signature", ns);
                SignedXml signedXml = new SignedXml(doc);
                if (signature == null)
                {
                    throw new Exception("The SAML response is not signed.");
                }
                signedXml.LoadXml(signature);
                // Signed by the identity provider: the certificate the workgroup's SAML settings hold
                // for the product, not a key the response carries.
                string sIdpCertificate = new SAMLSecurityWeb(new UMAPIUser { Workgroup = oInfos.workgroup }).GetCertificate(oInfos.product);
                if (String.IsNullOrEmpty(sIdpCertificate))
                {
                    throw new Exception("No identity provider certificate for this workgroup.");
                }
                if (!signedXml.CheckSignature(new X509Certificate2(Convert.FromBase64String(sIdpCertificate), ""), true))
                {
                    throw new Exception("invalid signing.");
                }

                XmlElement conditions = (XmlElement)doc.SelectSingleNode("//saml:Assertion/saml:Conditions", ns);
                if (conditions != null && conditions.HasAttribute("NotOnOrAfter") && XmlConvert.ToDateTime(conditions.GetAttribute("NotOnOrAfter"), XmlDateTimeSerializationMode.Utc) < DateTime.UtcNow)
                {
                    throw new Exception("The SAML assertion has expired.");
                }

                XmlNode nameId = doc.SelectSingleNode("//saml:Assertion/saml:Subject/saml:NameID", ns);
                if (nameId == null || String.IsNullOrWhiteSpace(nameId.InnerText))
                {
                    throw new Exception("The SAML assertion has no subject.");
                }

                UMAPIUser oUser = new UMAPIUser();
                oUser.Workgroup = oInfos.workgroup;
                oUser.LoginWebTrusted(nameId.InnerText.Trim().ToUpperInvariant(), "CS", "FCS Web");

                retour.authorization = oUser.m_WebSession;
                retour.description = oUser.Description;
                retour.twofactorauth = oUser.m_TwoFactorAuth;
                retour.fcsuser = System.Net.WebUtility.UrlEncode(oUser.Code).Replace("+", "%20");
                m_SetUserSession(oUser.Code);
            }
            catch (Exception e)
            {
                if (Debug) { Console.WriteLine("SpSamlSso error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
                retour.error.number = 3;
                retour.error.hresult = e.HResult;
                retour.error.description = ShowFriendlyMessage ? e.Message : UMAPIException.resourceManager.GetString("MSG_ACCESS_DENIED", m_currentculture);
                return retour;
            }

            m_RedirectWithSession(oInfos.url, oInfos.product, retour, oInfos.workgroup);
            return retour;
        }

        /// <summary>
        /// Callback of Sage ID V2 (?code=...&amp;state=...): the code is exchanged at the Sage ID
        /// token endpoint for the user's identity; state carries the workgroup and the url to go on to.
        /// </summary>
        [SwaggerWcfTag("Auth")]
        public void CloudId()
        {
            if (Debug) { Console.WriteLine("CloudId method has been called"); }

            System.Collections.Specialized.NameValueCollection query = WebOperationContext.Current.IncomingRequest.UriTemplateMatch.QueryParameters;
            RetourLogin retour = new RetourLogin();
            retour.error = new Erreur();
            SamlInfos oInfos = new SamlInfos();

            try
            {
                oInfos = m_oJsonSerializer.Deserialize<SamlInfos>(Encoding.UTF8.GetString(HttpServerUtility.UrlTokenDecode(query["state"] ?? "")));

                DataLogin dl = new DataLogin();
                dl.mode = "SAGEID_AUTH";
                dl.workgroup = oInfos.workgroup;
                dl.sageiddata = query["code"];
                retour = Login(dl);
            }
            catch (Exception e)
            {
                if (Debug) { Console.WriteLine("CloudId error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
                retour.error.number = 3;
                retour.error.description = e.Message;
            }

            m_RedirectWithSession(oInfos.url, oInfos.product, retour, oInfos.workgroup);
        }

        #endregion

        /// <summary>
        /// Sends the browser on (302) to url when its host is in redirectwhitelisthost, else to the
        /// product's default site (websitehostdefault), with the session headers; 403 when the login failed.
        /// </summary>
        private void m_RedirectWithSession(string p_sUrl, string p_sProduct, RetourLogin p_oRetour, string p_sWorkgroup)
        {
            OutgoingWebResponseContext response = WebOperationContext.Current.OutgoingResponse;
            if (p_oRetour.error.number != 0)
            {
                response.StatusCode = HttpStatusCode.Forbidden;
                response.StatusDescription = p_oRetour.error.description;
                return;
            }

            string sLocation = null;
            Uri oUrl;
            if (!String.IsNullOrEmpty(p_sUrl) && Uri.TryCreate(p_sUrl, UriKind.Absolute, out oUrl)
                && Array.Exists(RedirectWhitelistHost ?? new string[0], h => String.Compare(h.Trim(), oUrl.Host, true) == 0))
            {
                sLocation = p_sUrl;
            }
            else if (!String.IsNullOrEmpty(p_sProduct) && HashWebsitehostdefault.ContainsKey(p_sProduct))
            {
                sLocation = (string)HashWebsitehostdefault[p_sProduct];
            }
            if (sLocation == null)
            {
                return;
            }

            response.StatusCode = HttpStatusCode.Found;
            response.Headers.Add("SageUser", p_oRetour.fcsuser);
            response.Headers.Add("SageWkGrp", p_sWorkgroup);
            response.Headers.Add("SageAuth", p_oRetour.authorization);
            response.Headers.Add("Location", sLocation);
        }

        /// <summary>
        /// SAMLV2_AUTH: address of the workgroup's identity provider with the AuthnRequest
        /// (HTTP-Redirect binding) whose assertion consumer is spsamlsso/{infos}.
        /// </summary>
        private string m_SamlIdpUrl(string p_sWorkgroup, string p_sProduct)
        {
            string sIdp = (string)UrlSamlToken[p_sWorkgroup + p_sProduct];
            if (String.IsNullOrEmpty(sIdp))
            {
                throw new Exception("No identity provider for this workgroup.");
            }

            SamlInfos oInfos = new SamlInfos();
            oInfos.workgroup = p_sWorkgroup;
            oInfos.product = p_sProduct;
            oInfos.url = WebOperationContext.Current.IncomingRequest.Headers["Referer"];
            oInfos.xrtloginweborigin = WebOperationContext.Current.IncomingRequest.Headers["Origin"];
            string sInfos = HttpServerUtility.UrlTokenEncode(Encoding.UTF8.GetBytes(m_oJsonSerializer.Serialize(oInfos)));

            string sAcs = WebOperationContext.Current.IncomingRequest.UriTemplateMatch.BaseUri.AbsoluteUri.TrimEnd('/') + "/spsamlsso/" + sInfos;
            string sRequest = "<samlp:AuthnRequest xmlns:samlp=\"urn:oasis:names:tc:SAML:2.0:protocol\" xmlns:saml=\"urn:oasis:names:tc:SAML:2.0:assertion\""
                + " ID=\"_" + Guid.NewGuid().ToString("N") + "\" Version=\"2.0\" IssueInstant=\"" + XmlConvert.ToString(DateTime.UtcNow, XmlDateTimeSerializationMode.Utc) + "\""
                + " ProtocolBinding=\"urn:oasis:names:tc:SAML:2.0:bindings:HTTP-POST\" AssertionConsumerServiceURL=\"" + SecurityElementEscape(sAcs) + "\">"
                + "<saml:Issuer>" + SecurityElementEscape(sAcs.Substring(0, sAcs.IndexOf("/spsamlsso/"))) + "</saml:Issuer></samlp:AuthnRequest>";

            using (MemoryStream ms = new MemoryStream())
            {
                using (DeflateStream deflate = new DeflateStream(ms, CompressionMode.Compress))
                {
                    byte[] b = Encoding.UTF8.GetBytes(sRequest);
                    deflate.Write(b, 0, b.Length);
                }
                return sIdp + (sIdp.Contains("?") ? "&" : "?") + "SAMLRequest=" + Uri.EscapeDataString(Convert.ToBase64String(ms.ToArray()));
            }
        }

        private static string SecurityElementEscape(string p_s)
        {
            return System.Security.SecurityElement.Escape(p_s);
        }

        /// <summary>
        /// SAGEID_AUTH: the Sage ID token endpoint of the workgroup (urlsamltoken, product SAGEID)
        /// exchanges the code for the identity ({"email": ...}); the user is the one of that e-mail.
        /// </summary>
        private string m_SageIdUser(string p_sWorkgroup, string p_sCode)
        {
            string sEndpoint = (string)UrlSamlToken[p_sWorkgroup + "SAGEID"];
            if (String.IsNullOrEmpty(sEndpoint))
            {
                throw new Exception("No Sage ID for this workgroup.");
            }
            if (String.IsNullOrEmpty(p_sCode))
            {
                throw new Exception("No Sage ID code.");
            }

            string sJson;
            using (WebClient webClient = new WebClient())
            {
                webClient.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                sJson = webClient.UploadString(sEndpoint, "POST", "grant_type=authorization_code&code=" + Uri.EscapeDataString(p_sCode));
            }
            System.Collections.Generic.Dictionary<string, object> identity = m_oJsonSerializer.Deserialize<System.Collections.Generic.Dictionary<string, object>>(sJson);
            object email;
            if (identity == null || !identity.TryGetValue("email", out email) || String.IsNullOrWhiteSpace(email as string))
            {
                throw new Exception("Sage ID gave no identity.");
            }

            // The UMAPI user holding this e-mail address
            UMAPIUser oUser = new UMAPIUser();
            oUser.Workgroup = p_sWorkgroup;
            UMAPIUsers oUsers = new UMAPIUsers();
            oUsers.Open(oUser.Database, oUser, null);
            for (int i = 0; i < oUsers.Count; i++)
            {
                if (String.Compare(((UMAPIUser)oUsers[i]).EMail, (string)email, true) == 0)
                {
                    return ((UMAPIUser)oUsers[i]).Code;
                }
            }
            throw new Exception("No user for this Sage ID.");
        }
    }
}

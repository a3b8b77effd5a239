// Stand-in for SageIDSecurityWeb, SageIDV2SecurityWeb and SAMLSecurityWeb of the UMAPILib COM
// library: the settings of the external identity providers of a workgroup, kept in UM_PARAMS.
// No identity provider is reached.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UMAPILib
{
    internal static class IdentityNames
    {
        private static readonly Regex s_rgxEmail = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        internal static bool IsEmail(string p_strName)
        {
            return p_strName != null && s_rgxEmail.IsMatch(p_strName);
        }
    }

    public class SageIDSecurityWeb : BaseObject
    {
        public SageIDSecurityWeb(UMAPIUser p_oUser)
        {
            CopyWorkgroupInfos(p_oUser);
        }

        public string SageIDCertificate { get { return UmDb.GetParam(ActiveConnection, "SageIDCertificate") ?? ""; } set { UmDb.SetParam(ActiveConnection, "SageIDCertificate", value ?? ""); } }
        public string SageIDCertificateName { get { return UmDb.GetParam(ActiveConnection, "SageIDCertificateName") ?? ""; } set { UmDb.SetParam(ActiveConnection, "SageIDCertificateName", value ?? ""); } }
        public string SageIDCertificatePassword { get { return UmDb.GetParam(ActiveConnection, "SageIDCertificatePassword") ?? ""; } set { UmDb.SetParam(ActiveConnection, "SageIDCertificatePassword", value ?? ""); } }
        public string SageIDEncryptionKey { get { return UmDb.GetParam(ActiveConnection, "SageIDEncryptionKey") ?? ""; } set { UmDb.SetParam(ActiveConnection, "SageIDEncryptionKey", value ?? ""); } }
        public string SageIDFCSClientID { get { return UmDb.GetParam(ActiveConnection, "SageIDFCSClientID") ?? ""; } set { UmDb.SetParam(ActiveConnection, "SageIDFCSClientID", value ?? ""); } }
        public string SageIDFCSScope { get { return UmDb.GetParam(ActiveConnection, "SageIDFCSScope") ?? ""; } set { UmDb.SetParam(ActiveConnection, "SageIDFCSScope", value ?? ""); } }
        public string SageIDIV { get { return UmDb.GetParam(ActiveConnection, "SageIDIV") ?? ""; } set { UmDb.SetParam(ActiveConnection, "SageIDIV", value ?? ""); } }
        public bool SageIDEnabled { get { return UmDb.GetParam(ActiveConnection, "SageIDEnabled") == "1"; } set { UmDb.SetParam(ActiveConnection, "SageIDEnabled", value ? "1" : "0"); } }
        public bool SageIDUseProductionEnvironment { get { return UmDb.GetParam(ActiveConnection, "SageIDUseProductionEnvironment") == "1"; } set { UmDb.SetParam(ActiveConnection, "SageIDUseProductionEnvironment", value ? "1" : "0"); } }

        /// <summary>SageID accounts are e-mail addresses.</summary>
        public bool IsValidEmailAddress(string p_strName)
        {
            return IdentityNames.IsEmail(p_strName);
        }
    }

    public class SageIDV2SecurityWeb : BaseObject
    {
        public SageIDV2SecurityWeb(UMAPIUser p_oUser)
        {
            CopyWorkgroupInfos(p_oUser);
        }

        public string SageIDV2FCSClientID { get { return UmDb.GetParam(ActiveConnection, "SageIDV2FCSClientID") ?? ""; } set { UmDb.SetParam(ActiveConnection, "SageIDV2FCSClientID", value ?? ""); } }
        public string SageIDV2FCSClientSecret { get { return UmDb.GetParam(ActiveConnection, "SageIDV2FCSClientSecret") ?? ""; } set { UmDb.SetParam(ActiveConnection, "SageIDV2FCSClientSecret", value ?? ""); } }
        public string SageIDV2FCSProfile { get { return UmDb.GetParam(ActiveConnection, "SageIDV2FCSProfile") ?? ""; } set { UmDb.SetParam(ActiveConnection, "SageIDV2FCSProfile", value ?? ""); } }
        public bool SageIDV2Enabled { get { return UmDb.GetParam(ActiveConnection, "SageIDV2Enabled") == "1"; } set { UmDb.SetParam(ActiveConnection, "SageIDV2Enabled", value ? "1" : "0"); } }
        public bool SageIDV2UseProductionEnvironment { get { return UmDb.GetParam(ActiveConnection, "SageIDV2UseProductionEnvironment") == "1"; } set { UmDb.SetParam(ActiveConnection, "SageIDV2UseProductionEnvironment", value ? "1" : "0"); } }

        /// <summary>SageID V2 accounts are e-mail addresses.</summary>
        public bool IsValidateEntryName(string p_strName)
        {
            return IdentityNames.IsEmail(p_strName);
        }

        /// <summary>Applies the identity provider settings; they must name the client and its secret.</summary>
        public void SetIdpConfig()
        {
            if (string.IsNullOrEmpty(SageIDV2FCSClientID) || string.IsNullOrEmpty(SageIDV2FCSClientSecret))
                throw new UMAPIException("The SageID V2 client identifier and secret must be set.");
            UmDb.SetParam(ActiveConnection, "SageIDV2IdpConfigDate", DateTime.Now.ToString("s"));
        }
    }

    public class SAMLSecurityWeb : BaseObject
    {
        public SAMLSecurityWeb(UMAPIUser p_oUser)
        {
            CopyWorkgroupInfos(p_oUser);
        }

        public bool Enabled { get { return UmDb.GetParam(ActiveConnection, "SAMLEnabled") == "1"; } set { UmDb.SetParam(ActiveConnection, "SAMLEnabled", value ? "1" : "0"); } }

        /// <summary>The SAML services of the workgroup by number (UM_PARAMS SAML_SERVICE_0 to SAML_SERVICE_7).</summary>
        public Dictionary<int, string> ListService
        {
            get
            {
                Dictionary<int, string> l_dic = new Dictionary<int, string>();
                for (int i = 0; i < 8; i++)
                {
                    string l_strService = UmDb.GetParam(ActiveConnection, "SAML_SERVICE_" + i);
                    if (!string.IsNullOrEmpty(l_strService)) l_dic[i] = l_strService;
                }
                return l_dic;
            }
        }

        public string GetCertificate(string p_strService)
        {
            return UmDb.GetParam(ActiveConnection, "SAML_CERTIFICATE_" + p_strService) ?? "";
        }

        public void SetCertificate(string p_strService, string p_strValue)
        {
            UmDb.SetParam(ActiveConnection, "SAML_CERTIFICATE_" + p_strService, p_strValue ?? "");
        }

        public void SetCertificateName(string p_strService, string p_strValue)
        {
            UmDb.SetParam(ActiveConnection, "SAML_CERTIFICATENAME_" + p_strService, p_strValue ?? "");
        }

        public string GetCookie(string p_strService)
        {
            return UmDb.GetParam(ActiveConnection, "SAML_COOKIE_" + p_strService) ?? "";
        }

        public void SetCookie(string p_strService, string p_strValue)
        {
            UmDb.SetParam(ActiveConnection, "SAML_COOKIE_" + p_strService, p_strValue ?? "");
        }

        public string GetIdProvIdent(string p_strService)
        {
            return UmDb.GetParam(ActiveConnection, "SAML_IDPROVIDENT_" + p_strService) ?? "";
        }

        public void SetIdProvIdent(string p_strService, string p_strValue)
        {
            UmDb.SetParam(ActiveConnection, "SAML_IDPROVIDENT_" + p_strService, p_strValue ?? "");
        }

        public string GetIdProvSsoUrl(string p_strService)
        {
            return UmDb.GetParam(ActiveConnection, "SAML_IDPROVSSOURL_" + p_strService) ?? "";
        }

        public void SetIdProvSsoUrl(string p_strService, string p_strValue)
        {
            UmDb.SetParam(ActiveConnection, "SAML_IDPROVSSOURL_" + p_strService, p_strValue ?? "");
        }

        public string GetMetaData(string p_strService)
        {
            return UmDb.GetParam(ActiveConnection, "SAML_METADATA_" + p_strService) ?? "";
        }

        public void SetMetaData(string p_strService, string p_strValue)
        {
            UmDb.SetParam(ActiveConnection, "SAML_METADATA_" + p_strService, p_strValue ?? "");
        }

        public string GetSrvProvIdent(string p_strService)
        {
            return UmDb.GetParam(ActiveConnection, "SAML_SRVPROVIDENT_" + p_strService) ?? "";
        }

        public void SetSrvProvIdent(string p_strService, string p_strValue)
        {
            UmDb.SetParam(ActiveConnection, "SAML_SRVPROVIDENT_" + p_strService, p_strValue ?? "");
        }

        public bool IsValidEmailAddress(string p_strName)
        {
            return IdentityNames.IsEmail(p_strName);
        }
    }
}

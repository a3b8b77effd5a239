// Stand-in for CNTSecurityWeb of the UMAPILib COM library: the NT / LDAP directory settings of the
// workgroup (kept in UM_PARAMS) and the directory look-ups. No directory server is reached: the
// directory's users and groups are the rows of UM_DIRECTORY (DIRECTORY 'NT' or 'LDAP'); the
// connection test opens a TCP connection to the server named.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;

namespace UMAPILib
{
    public class CNTSecurityWeb : BaseObject
    {
        public CNTSecurityWeb()
        {
        }

        public CNTSecurityWeb(UMAPIUser p_oUser)
        {
            CopyWorkgroupInfos(p_oUser);
        }

        public string CustomLDAPServerBaseDN { get { return Get("CustomLDAPServerBaseDN"); } set { Set("CustomLDAPServerBaseDN", value); } }
        public string CustomLDAPServerBindDN { get { return Get("CustomLDAPServerBindDN"); } set { Set("CustomLDAPServerBindDN", value); } }
        public string CustomLDAPServerBindPassword { get { return Get("CustomLDAPServerBindPassword"); } set { Set("CustomLDAPServerBindPassword", value); } }
        public string CustomLDAPServerGroupMemberAttribute { get { return Get("CustomLDAPServerGroupMemberAttribute"); } set { Set("CustomLDAPServerGroupMemberAttribute", value); } }
        public string CustomLDAPServerGroupObjectClass { get { return Get("CustomLDAPServerGroupObjectClass"); } set { Set("CustomLDAPServerGroupObjectClass", value); } }
        public string CustomLDAPServerHost { get { return Get("CustomLDAPServerHost"); } set { Set("CustomLDAPServerHost", value); } }
        public string CustomLDAPServerUserIDName { get { return Get("CustomLDAPServerUserIDName"); } set { Set("CustomLDAPServerUserIDName", value); } }
        public string CustomLDAPServerUserObjectClass { get { return Get("CustomLDAPServerUserObjectClass"); } set { Set("CustomLDAPServerUserObjectClass", value); } }
        public string SecondaryLDAPServerBindDN { get { return Get("SecondaryLDAPServerBindDN"); } set { Set("SecondaryLDAPServerBindDN", value); } }
        public string SecondaryLDAPServerBindPassword { get { return Get("SecondaryLDAPServerBindPassword"); } set { Set("SecondaryLDAPServerBindPassword", value); } }
        public string SecondaryLDAPServerHost { get { return Get("SecondaryLDAPServerHost"); } set { Set("SecondaryLDAPServerHost", value); } }
        public int CustomLDAPServerPort { get { int l_i; int.TryParse(Get("CustomLDAPServerPort"), out l_i); return l_i; } set { Set("CustomLDAPServerPort", value.ToString()); } }
        public int SecondaryLDAPServerPort { get { int l_i; int.TryParse(Get("SecondaryLDAPServerPort"), out l_i); return l_i; } set { Set("SecondaryLDAPServerPort", value.ToString()); } }
        public bool CustomLDAPServerUseSSL { get { return Get("CustomLDAPServerUseSSL") == "1"; } set { Set("CustomLDAPServerUseSSL", value ? "1" : "0"); } }
        public bool SecondaryLDAPServerUseSSL { get { return Get("SecondaryLDAPServerUseSSL") == "1"; } set { Set("SecondaryLDAPServerUseSSL", value ? "1" : "0"); } }
        public bool UseCustomLDAPServer { get { return Get("UseCustomLDAPServer") == "1"; } set { Set("UseCustomLDAPServer", value ? "1" : "0"); } }
        public bool UseSecondaryLDAPServer { get { return Get("UseSecondaryLDAPServer") == "1"; } set { Set("UseSecondaryLDAPServer", value ? "1" : "0"); } }
        public UmapiEnums.CustomLDAPServerCredentialsTypeEnum CustomLDAPServerCredentialsType { get { int l_i; int.TryParse(Get("CustomLDAPServerCredentialsType"), out l_i); return (UmapiEnums.CustomLDAPServerCredentialsTypeEnum)l_i; } set { Set("CustomLDAPServerCredentialsType", ((int)value).ToString()); } }
        public UmapiEnums.CustomLDAPServerCredentialsTypeEnum SecondaryLDAPServerCredentialsType { get { int l_i; int.TryParse(Get("SecondaryLDAPServerCredentialsType"), out l_i); return (UmapiEnums.CustomLDAPServerCredentialsTypeEnum)l_i; } set { Set("SecondaryLDAPServerCredentialsType", ((int)value).ToString()); } }

        /// <summary>Sets the custom LDAP server from "host:port/USERID=[USER_ID], base DN".</summary>
        public string NewCustomLDAPServer
        {
            set
            {
                string l_strValue = value ?? "";
                int l_iSlash = l_strValue.IndexOf('/');
                SetServer(l_iSlash < 0 ? l_strValue : l_strValue.Substring(0, l_iSlash), "CustomLDAPServerHost", "CustomLDAPServerPort");
                if (l_iSlash < 0) return;
                string l_strRest = l_strValue.Substring(l_iSlash + 1);
                int l_iEq = l_strRest.IndexOf("=[USER_ID]", StringComparison.Ordinal);
                if (l_iEq > 0) CustomLDAPServerUserIDName = l_strRest.Substring(0, l_iEq);
                int l_iComma = l_strRest.IndexOf(',');
                if (l_iComma >= 0) CustomLDAPServerBaseDN = l_strRest.Substring(l_iComma + 1).Trim();
            }
        }

        /// <summary>Sets the secondary LDAP server from "host:port".</summary>
        public string NewSecondaryLDAPServer
        {
            set { SetServer(value ?? "", "SecondaryLDAPServerHost", "SecondaryLDAPServerPort"); }
        }

        private void SetServer(string p_strServer, string p_strHostKey, string p_strPortKey)
        {
            int l_iColon = p_strServer.LastIndexOf(':');
            Set(p_strHostKey, l_iColon < 0 ? p_strServer : p_strServer.Substring(0, l_iColon));
            if (l_iColon >= 0) Set(p_strPortKey, p_strServer.Substring(l_iColon + 1));
        }

        private string Get(string p_strName)
        {
            return UmDb.GetParam(ActiveConnection, "LDAP_" + p_strName) ?? "";
        }

        private void Set(string p_strName, string p_strValue)
        {
            UmDb.SetParam(ActiveConnection, "LDAP_" + p_strName, p_strValue ?? "");
        }

        private List<string> Names(string p_strSql, params object[] p_arrArgs)
        {
            return UmDb.Query(ActiveConnection, p_strSql, p_arrArgs).Select(r => UmDb.Str(r, "OBJECT_NAME")).ToList();
        }

        /// <summary>LDAP objects of the class whose name matches the filter ('*' any characters).</summary>
        public List<string> FindLDAPObjects(string p_strFilter, string p_strObjectClass)
        {
            return Names("SELECT DISTINCT OBJECT_NAME FROM UM_DIRECTORY WHERE DIRECTORY = 'LDAP' AND OBJECT_CLASS = ? AND OBJECT_NAME LIKE ? ORDER BY OBJECT_NAME",
                p_strObjectClass ?? "", (p_strFilter ?? "*").Replace('*', '%'));
        }

        /// <summary>Members of an NT group, or of an LDAP group when p_bLdap.</summary>
        public List<string> GroupUsers(string p_strGroup, bool p_bLdap)
        {
            return Names("SELECT OBJECT_NAME FROM UM_DIRECTORY WHERE DIRECTORY = ? AND GROUP_NAME = ? ORDER BY OBJECT_NAME", p_bLdap ? "LDAP" : "NT", p_strGroup ?? "");
        }

        /// <summary>True when the name is an entry of the NT (or LDAP) directory; the name is given back as the directory writes it.</summary>
        public bool ValidateEntryName(ref string p_strName, bool p_bLdap, bool p_bUser, string p_strDomain = null)
        {
            List<string> l_lst = Names("SELECT OBJECT_NAME FROM UM_DIRECTORY WHERE DIRECTORY = ? AND OBJECT_NAME = ?", p_bLdap ? "LDAP" : "NT", p_strName ?? "");
            if (l_lst.Count == 0) return false;
            p_strName = l_lst[0];
            return true;
        }

        /// <summary>Opens (and closes) a TCP connection to the LDAP server; p_strError tells why it failed.</summary>
        public bool TestLDAPConnection(string p_strHost, int p_iPort, bool p_bUseSSL, UmapiEnums.CustomLDAPServerCredentialsTypeEnum p_eCredentials, string p_strBindDN, string p_strBindPassword, ref string p_strError)
        {
            try
            {
                using (TcpClient l_oClient = new TcpClient())
                {
                    if (!l_oClient.ConnectAsync(p_strHost, p_iPort).Wait(5000))
                    {
                        p_strError = string.Format("The LDAP server {0}:{1} does not answer.", p_strHost, p_iPort);
                        return false;
                    }
                }
                return true;
            }
            catch (Exception l_oEx)
            {
                p_strError = (l_oEx.InnerException ?? l_oEx).Message;
                return false;
            }
        }

        /// <summary>Tests the server, then counts the directory's users and groups of the classes given and tells whether groups have members.</summary>
        public void CheckLDAPObjects(string p_strHost, int p_iPort, bool p_bUseSSL, UmapiEnums.CustomLDAPServerCredentialsTypeEnum p_eCredentials, string p_strBindDN, string p_strBindPassword,
            string p_strBaseDN, string p_strUserIDName, string p_strUserObjectClass, string p_strGroupObjectClass, string p_strGroupMemberAttribute,
            ref string p_strError, ref int p_iNbUsers, ref int p_iNbGroups, ref bool p_bGroupMemberOk)
        {
            if (!TestLDAPConnection(p_strHost, p_iPort, p_bUseSSL, p_eCredentials, p_strBindDN, p_strBindPassword, ref p_strError))
                return;
            p_iNbUsers = FindLDAPObjects("*", p_strUserObjectClass).Count;
            p_iNbGroups = FindLDAPObjects("*", p_strGroupObjectClass).Count;
            p_bGroupMemberOk = Convert.ToInt32(UmDb.Scalar(ActiveConnection, "SELECT COUNT(*) FROM UM_DIRECTORY WHERE DIRECTORY = 'LDAP' AND GROUP_NAME IS NOT NULL AND GROUP_NAME <> ''")) > 0;
        }
    }
}

// Stand-in for BaseObject of the UMAPILib COM library: what every UMAPI object carries, the
// workgroup, the workgroup's connection string (from UM_WORKGROUP) and the user acting on it.
using System;

namespace UMAPILib
{
    public class BaseObject
    {
        private string m_strWorkgroup = "";
        private string m_strConnection;
        internal UMAPIUser m_oActingUser;

        public string Workgroup
        {
            get { return m_strWorkgroup; }
            set
            {
                if (!string.Equals(m_strWorkgroup, value, StringComparison.OrdinalIgnoreCase))
                    m_strConnection = null;
                m_strWorkgroup = value;
            }
        }

        /// <summary>OLE DB connection string of the workgroup's database.</summary>
        public string ActiveConnection
        {
            get
            {
                if (m_strConnection == null)
                    m_strConnection = UmDb.WorkgroupConnection(m_strWorkgroup);
                return m_strConnection;
            }
        }

        public string Provider
        {
            get { return ConnectionPart(ActiveConnection, "Provider"); }
        }

        public string InitialCatalog
        {
            get { return ConnectionPart(ActiveConnection, "Initial Catalog"); }
        }

        /// <summary>The workgroup's database, handed to the Open methods of the collections.</summary>
        public UMAPIDatabase Database
        {
            get
            {
                UMAPIDatabase l_oDb = new UMAPIDatabase();
                l_oDb.CopyWorkgroupInfos(this);
                return l_oDb;
            }
        }

        public bool IsOracleConnection()
        {
            return IsOracle(ActiveConnection);
        }

        public void CopyWorkgroupInfos(BaseObject p_oSource)
        {
            Workgroup = p_oSource.Workgroup;
            m_strConnection = p_oSource.m_strConnection;
            if (p_oSource.m_oActingUser != null)
                m_oActingUser = p_oSource.m_oActingUser;
            else if (p_oSource is UMAPIUser)
                m_oActingUser = (UMAPIUser)p_oSource;
        }

        /// <summary>Code of the user acting on the object, written as the last action user and in audits.</summary>
        internal string ActingUserCode
        {
            get { return m_oActingUser == null ? "" : m_oActingUser.Code; }
        }

        internal static bool IsOracle(string p_strConnection)
        {
            string l_strProvider = ConnectionPart(p_strConnection, "Provider");
            return l_strProvider.IndexOf("ORA", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        internal static string ConnectionPart(string p_strConnection, string p_strKey)
        {
            foreach (string l_strPart in (p_strConnection ?? "").Split(';'))
            {
                int l_iEq = l_strPart.IndexOf('=');
                if (l_iEq > 0 && string.Equals(l_strPart.Substring(0, l_iEq).Trim(), p_strKey, StringComparison.OrdinalIgnoreCase))
                    return l_strPart.Substring(l_iEq + 1).Trim();
            }
            return "";
        }
    }
}

// Stand-in for ADODB.Connection (ADO 2.x over an OLE DB provider): opens MySqlConnector on the local
// MariaDB from an OLE DB style connection string; transactions and provider properties as ADO gives them.
using System;
using System.Data;
using MySqlConnector;

namespace ADODB
{
    public class Connection : _Connection
    {
        private MySqlConnection m_oCnx;
        private MySqlTransaction m_oTrans;

        public string ConnectionString { get; set; } = "";
        public int CommandTimeout { get; set; } = 30;
        public int ConnectionTimeout { get; set; } = 15;
        public CursorLocationEnum CursorLocation { get; set; } = CursorLocationEnum.adUseServer;
        public IsolationLevelEnum IsolationLevel { get; set; } = IsolationLevelEnum.adXactReadCommitted;

        public int State
        {
            get { return m_oCnx != null && m_oCnx.State == System.Data.ConnectionState.Open ? (int)ObjectStateEnum.adStateOpen : (int)ObjectStateEnum.adStateClosed; }
        }

        internal MySqlConnection DbConnection { get { return m_oCnx; } }
        internal MySqlTransaction DbTransaction { get { return m_oTrans; } }

        public void Open(object ConnectionString = null, string UserID = "", string Password = "", int Options = -1)
        {
            if (State == (int)ObjectStateEnum.adStateOpen)
                throw new InvalidOperationException("Operation is not allowed when the object is open.");
            if (ConnectionString != null && ConnectionString != Type.Missing && ConnectionString.ToString().Length > 0)
                this.ConnectionString = ConnectionString.ToString();
            m_oCnx = new MySqlConnection(ToProviderString(this.ConnectionString, UserID, Password, ConnectionTimeout));
            m_oCnx.Open();
        }

        /// <summary>
        /// Keeps the keys of an OLE DB connection string that MySqlConnector knows (Data Source,
        /// Initial Catalog, User ID, Password, ...) and drops the others (Provider, ...).
        /// </summary>
        internal static string ToProviderString(string p_strOleDb, string p_strUser, string p_strPassword, int p_iTimeout)
        {
            MySqlConnectionStringBuilder l_oBuilder = new MySqlConnectionStringBuilder();
            l_oBuilder.ConnectionTimeout = (uint)p_iTimeout;
            foreach (string l_strPart in (p_strOleDb ?? "").Split(';'))
            {
                int l_iEq = l_strPart.IndexOf('=');
                if (l_iEq <= 0) continue;
                string l_strKey = l_strPart.Substring(0, l_iEq).Trim();
                string l_strValue = l_strPart.Substring(l_iEq + 1).Trim().Trim('"');
                if (l_strKey.Equals("Provider", StringComparison.OrdinalIgnoreCase)) continue;
                try { l_oBuilder[l_strKey] = l_strValue; }
                catch (ArgumentException) { }
                catch (FormatException) { }
            }
            if (!string.IsNullOrEmpty(p_strUser)) l_oBuilder.UserID = p_strUser;
            if (!string.IsNullOrEmpty(p_strPassword)) l_oBuilder.Password = p_strPassword;
            l_oBuilder.AllowUserVariables = true;
            // An ADO connection does not enlist in an ambient System.Transactions transaction (Mono
            // leaves one on the thread that opens a WCF ServiceHost): its statements commit on their own.
            l_oBuilder.AutoEnlist = false;
            l_oBuilder.ConvertZeroDateTime = true;
            l_oBuilder.GuidFormat = MySqlGuidFormat.None;
            return l_oBuilder.ConnectionString;
        }

        public void Close()
        {
            if (m_oCnx == null) return;
            if (m_oTrans != null) { m_oTrans.Dispose(); m_oTrans = null; }
            m_oCnx.Dispose();
            m_oCnx = null;
        }

        public int BeginTrans()
        {
            CheckOpen();
            if (m_oTrans != null) throw new InvalidOperationException("A transaction is already started on this connection.");
            m_oTrans = m_oCnx.BeginTransaction(ToIsolation(IsolationLevel));
            return 1;
        }

        public void CommitTrans()
        {
            CheckOpen();
            if (m_oTrans == null) throw new InvalidOperationException("No transaction is active.");
            m_oTrans.Commit();
            m_oTrans.Dispose();
            m_oTrans = null;
        }

        public void RollbackTrans()
        {
            CheckOpen();
            if (m_oTrans == null) throw new InvalidOperationException("No transaction is active.");
            m_oTrans.Rollback();
            m_oTrans.Dispose();
            m_oTrans = null;
        }

        public Recordset Execute(string CommandText, out object RecordsAffected, int Options = -1)
        {
            Command l_oCmd = new Command();
            l_oCmd.ActiveConnection = this;
            l_oCmd.CommandText = CommandText;
            return l_oCmd.Execute(out RecordsAffected, null, Options);
        }

        /// <summary>
        /// The dynamic properties ADO callers read: "DBMS Name", "DBMS Version", "Initial Catalog",
        /// "Current Catalog", "Data Source", "User ID".
        /// </summary>
        public Properties Properties
        {
            get
            {
                MySqlConnectionStringBuilder l_oBuilder = new MySqlConnectionStringBuilder(ToProviderString(ConnectionString, null, null, ConnectionTimeout));
                Properties l_oProps = new Properties();
                string l_strCatalog = m_oCnx != null && m_oCnx.State == System.Data.ConnectionState.Open ? m_oCnx.Database : l_oBuilder.Database;
                if (m_oCnx != null && m_oCnx.State == System.Data.ConnectionState.Open)
                {
                    // MariaDB stands in for SQL Server: the name is the one SQLOLEDB gives, so callers take
                    // their SQL Server dialect (TSqlDialect writes it for MariaDB).
                    l_oProps.Add("DBMS Name", "Microsoft SQL Server");
                    l_oProps.Add("DBMS Version", m_oCnx.ServerVersion);
                }
                l_oProps.Add("Initial Catalog", l_strCatalog);
                l_oProps.Add("Current Catalog", l_strCatalog);
                l_oProps.Add("Data Source", l_oBuilder.Server);
                l_oProps.Add("User ID", l_oBuilder.UserID);
                return l_oProps;
            }
        }

        internal void CheckOpen()
        {
            if (State != (int)ObjectStateEnum.adStateOpen)
                throw new InvalidOperationException("Operation is not allowed when the object is closed.");
        }

        private static System.Data.IsolationLevel ToIsolation(IsolationLevelEnum p_eLevel)
        {
            switch (p_eLevel)
            {
                case IsolationLevelEnum.adXactReadUncommitted: return System.Data.IsolationLevel.ReadUncommitted;
                case IsolationLevelEnum.adXactRepeatableRead: return System.Data.IsolationLevel.RepeatableRead;
                case IsolationLevelEnum.adXactSerializable: return System.Data.IsolationLevel.Serializable;
                default: return System.Data.IsolationLevel.ReadCommitted;
            }
        }
    }
}

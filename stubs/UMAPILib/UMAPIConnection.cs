// Stand-in for UMAPIConnection of the UMAPILib COM library: opens an ADO.NET connection from an
// OLE DB style connection string (here to the local MariaDB through MySqlConnector).
using System;
using System.Data.Common;
using MySqlConnector;

namespace UMAPILib
{
    public static class UMAPIConnection
    {
        /// <summary>Opens the connection; with p_bUseCatalog the given catalog replaces the string's own.</summary>
        public static DbConnection CreateAndOpenDbConnection(string p_strConnection, string p_strCatalog, bool p_bUseCatalog)
        {
            MySqlConnectionStringBuilder l_oBuilder = new MySqlConnectionStringBuilder();
            foreach (string l_strPart in (p_strConnection ?? "").Split(';'))
            {
                int l_iEq = l_strPart.IndexOf('=');
                if (l_iEq <= 0) continue;
                string l_strKey = l_strPart.Substring(0, l_iEq).Trim();
                if (l_strKey.Equals("Provider", StringComparison.OrdinalIgnoreCase)) continue;
                try { l_oBuilder[l_strKey] = l_strPart.Substring(l_iEq + 1).Trim().Trim('"'); }
                catch (ArgumentException) { }
                catch (FormatException) { }
            }
            if (p_bUseCatalog) l_oBuilder.Database = p_strCatalog;
            MySqlConnection l_oCnx = new MySqlConnection(l_oBuilder.ConnectionString);
            l_oCnx.Open();
            return l_oCnx;
        }

        /// <summary>A command with the text on the connection.</summary>
        public static DbCommand CreateCommand(this DbConnection p_oConnection, string p_strCommand)
        {
            DbCommand l_oCmd = p_oConnection.CreateCommand();
            l_oCmd.CommandText = p_strCommand;
            return l_oCmd;
        }

        /// <summary>A data adapter filling from the command text on the connection.</summary>
        public static DbDataAdapter CreateDataAdapter(this DbConnection p_oConnection, string p_strCommand)
        {
            return new MySqlDataAdapter((MySqlCommand)p_oConnection.CreateCommand(p_strCommand));
        }
    }
}

namespace Sage.SCDTSCommonLib
{
    /// <summary>
    /// Database back-end kinds a DSN may point to.
    /// </summary>
    public enum DsnType
    {
        /// <summary>
        /// SQL Server
        /// </summary>
        SqlServer,

        /// <summary>
        /// Oracle
        /// </summary>
        Oracle,

        // The same two kinds under the names the other parts use (MySql shares the SQL Server kind).
        SQLSERVER = SqlServer,
        Dst_SqlServer = SqlServer,
        MYSQL = SqlServer,
        ORACLE = Oracle,
        Dst_Oracle = Oracle
    }
}

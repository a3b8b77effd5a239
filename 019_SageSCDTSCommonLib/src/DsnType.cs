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
        Oracle
    }
}

namespace DTSBANKSTATEMENT
{
    /// <summary>
    /// Database kind held in DsnFiType (1: SQL Server, also used for MySql).
    /// </summary>
    public enum SqlSgbdType
    {
        SQLServer = 1
    }

    /// <summary>
    /// Database kind held in DsnFiType, as compared by the data-link code.
    /// </summary>
    public enum dlFIBASEICompare
    {
        DB_MSSQL = 1
    }

    /// <summary>
    /// STMTMODE of a statement import job: what to do with a statement already imported.
    /// </summary>
    public enum ImportMode
    {
        IMPORTMODE_REPLACE = 0,
        IMPORTMODE_APPEND = 1,
        IMPORTMODE_ABORT = 2
    }

    /// <summary>
    /// JOBSTATUS of DTSSTMTJOB (0 waiting, 1 running, 2 completed, 3 error).
    /// </summary>
    public enum JobStatus
    {
        COMPLETED = 2,
        ERROR = 3
    }

    /// <summary>
    /// Windows locale ids of the languages the labels exist in.
    /// </summary>
    public enum enumDTSLCID
    {
        enumDTSLCID_enUS = 1033,
        enumDTSLCID_esES = 1034,
        enumDTSLCID_frFR = 1036
    }
}

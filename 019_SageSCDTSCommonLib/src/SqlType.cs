namespace Sage.SCDTSCommonLib
{
    /// <summary>
    /// Value kinds used when formatting SQL literals.
    /// </summary>
    public enum SqlType
    {
        SQLString,
        SQLNumber,
        SQLDate,
        SQLDateTime,
        SQLBoolean,

        // The same kinds under the names the other parts use.
        SQLSTR = SQLString,
        TEXT = SQLString,
        Default = SQLString,
        Number = SQLNumber,
        SQLMONEY = SQLNumber,
        DateTime = SQLDate,
        DATETIME = SQLDate,
        SQLDATETIME = SQLDate
    }
}

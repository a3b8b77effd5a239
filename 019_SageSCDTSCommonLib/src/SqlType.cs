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
        SQLBoolean
    }
}

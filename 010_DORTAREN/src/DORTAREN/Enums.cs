namespace DORTAREN
{
    /// <summary>
    /// Locale identifiers (Windows LCID) passed as int to the report helpers; the code elsewhere compares
    /// the thread locale with 1033 for US English.
    /// </summary>
    public enum LOCALES
    {
        DTS_en_US = 1033
    }

    /// <summary>
    /// BIC control setting read by IsBicMandatory: no BIC required, BIC always required, or BIC
    /// required by the debtor and/or creditor agent (before the 2014 / 2016 cut-off dates, or always
    /// for the EEA variants).
    /// </summary>
    public enum VALBICCTRL
    {
        NON_REQUIRED_BIC_VAL = 0,
        MANDATORY_BIC_VAL = 1,
        VAL_BIC_BY_DB_CR_AGT = 2,
        VAL_BIC_BY_DB_AGT = 3,
        VAL_BIC_BY_CR_AGT = 4,
        VAL_BIC_BY_DB_CR_AGT_2017 = 5,
        VAL_BIC_BY_DB_AGT_2017 = 6,
        VAL_BIC_BY_CR_AGT_2017 = 7,
        VAL_BIC_BY_DB_AGT_EEA = 8,
        VAL_BIC_BY_CR_AGT_EEA = 9
    }
}

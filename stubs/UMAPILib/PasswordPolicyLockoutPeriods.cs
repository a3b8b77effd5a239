// Stand-in for the PasswordPolicyLockoutPeriods enumeration of the UMAPILib COM library: the unit of
// the account lockout period, as the REST settings carry it (2 days, 3 hours, 4 minutes, 5 seconds).
namespace UMAPILib
{
    public enum PasswordPolicyLockoutPeriods
    {
        PPLP_Days = 2,
        PPLP_Hours = 3,
        PPLP_Minutes = 4,
        PPLP_Seconds = 5,
    }
}

// Stand-in for the PasswordPolicyPasswordValidityPeriods enumeration of the UMAPILib COM library: the
// unit of a password validity period, as the REST settings carry it (0 never, 1 weeks, 2 days).
namespace UMAPILib
{
    public enum PasswordPolicyPasswordValidityPeriods
    {
        PPPV_Never = 0,
        PPPV_Weeks = 1,
        PPPV_Days = 2,
    }
}

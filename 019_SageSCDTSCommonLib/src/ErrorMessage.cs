/*
 * Holds a shared permission-error message as a compile-time constant string.
 */
namespace Sage.SCDTSCommonLib
{
    public class ErrorMessage
    {
        public const string _PERMISSION_ERROR_MSG_ = "Permission error";
    }
}

/*
 * Carries just dlgroupsguid and dlgroupguid as public strings, nothing more.
 */
namespace Belmemex.client
{
    public class DLGroupGetNTAccountsReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
    }
}

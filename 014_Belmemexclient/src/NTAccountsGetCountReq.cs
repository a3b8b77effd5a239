/*
 * Three string identifiers, dlgroupsguid, dlgroupguid and ntaccountsguid, nothing more.
 */
namespace Belmemex.client
{
    public class NTAccountsGetCountReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string ntaccountsguid { get; set; }
    }
}

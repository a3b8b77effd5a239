/*
 * Three string identifiers ending at ntaccountsguid, plus a name string, none validated.
 */
namespace Belmemex.client
{
    public class NTAccountsRemoveReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string ntaccountsguid { get; set; }
        public string name { get; set; }
    }
}

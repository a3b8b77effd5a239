/*
 * Three string identifiers up to ntaccountsguid, a name string, and a bool access defaulting to
 * false.
 */
namespace Belmemex.client
{
    public class NTAccountsAddNewReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string ntaccountsguid { get; set; }
        public string name { get; set; }
        public bool access { get; set; }
    }
}

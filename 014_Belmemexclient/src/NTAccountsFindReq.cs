/*
 * Three string identifiers ending at ntaccountsguid, plus a name string, all unchecked.
 */
namespace Belmemex.client
{
    public class NTAccountsFindReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string ntaccountsguid { get; set; }
        public string name { get; set; }
    }
}

/*
 * Three identifiers through ntaccountsguid plus an int index, 0 unless assigned.
 */
namespace Belmemex.client
{
    public class NTAccountsGetItemReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string ntaccountsguid { get; set; }
        public int index { get; set; }
    }
}

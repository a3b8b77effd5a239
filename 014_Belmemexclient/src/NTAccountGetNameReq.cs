/*
 * Nine string identifiers: the group pair, the ntaccount pair, the link pair, the dbaccount pair
 * and referencesguid, each defaulting to null with no checks.
 */
namespace Belmemex.client
{
    public class NTAccountGetNameReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string ntaccountsguid { get; set; }
        public string ntaccountguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
        public string dbaccountsguid { get; set; }
        public string dbaccountguid { get; set; }
        public string referencesguid { get; set; }
    }
}

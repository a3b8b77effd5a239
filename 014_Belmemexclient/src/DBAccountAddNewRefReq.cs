/*
 * Plain data holder with ten public string properties: the group, link and database-account
 * identifier pairs, then a second ntdlgroup pair and ntaccount pair, each null until assigned.
 */
namespace Belmemex.client
{
    public class DBAccountAddNewRefReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
        public string dbaccountsguid { get; set; }
        public string dbaccountguid { get; set; }
        public string ntdlgroupsguid { get; set; }
        public string ntdlgroupguid { get; set; }
        public string ntaccountsguid { get; set; }
        public string ntaccountguid { get; set; }
    }
}

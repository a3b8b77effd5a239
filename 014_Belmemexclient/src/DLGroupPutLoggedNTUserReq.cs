/*
 * Holds dlgroupsguid, dlgroupguid and a user string, all plain public properties.
 */
namespace Belmemex.client
{
    public class DLGroupPutLoggedNTUserReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string user { get; set; }
    }
}

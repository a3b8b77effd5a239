/*
 * Holds dlgroupsguid and a user string, each defaulting to null.
 */
namespace Belmemex.client
{
    public class DLGroupsIsPresentLoggedInReq
    {
        public string dlgroupsguid { get; set; }
        public string user { get; set; }
    }
}

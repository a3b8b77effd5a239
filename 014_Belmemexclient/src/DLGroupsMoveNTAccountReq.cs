/*
 * Holds dlgroupsguid with user and group strings, all defaulting to null.
 */
namespace Belmemex.client
{
    public class DLGroupsMoveNTAccountReq
    {
        public string dlgroupsguid { get; set; }
        public string user { get; set; }
        public string group { get; set; }
    }
}

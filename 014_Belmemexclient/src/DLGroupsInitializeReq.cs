/*
 * Pairs dlgroupsguid with a user string, both plain public properties.
 */
namespace Belmemex.client
{
    public class DLGroupsInitializeReq
    {
        public string dlgroupsguid { get; set; }
        public string user { get; set; }
    }
}

/*
 * Pairs dlgroupsguid with a name string, both public and unchecked.
 */
namespace Belmemex.client
{
    public class DLGroupsFindReq
    {
        public string dlgroupsguid { get; set; }
        public string name { get; set; }
    }
}

/*
 * Three identifiers through dlinksguid plus an int index, 0 when unset.
 */
namespace Belmemex.client
{
    public class DLinksGetItemReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public int index { get; set; }
    }
}

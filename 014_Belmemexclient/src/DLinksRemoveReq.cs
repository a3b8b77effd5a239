/*
 * Three string identifiers ending at dlinksguid, plus a name string, none validated.
 */
namespace Belmemex.client
{
    public class DLinksRemoveReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string name { get; set; }
    }
}

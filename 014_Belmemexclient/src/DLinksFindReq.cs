/*
 * Three string identifiers ending at dlinksguid, plus a name string, all unchecked.
 */
namespace Belmemex.client
{
    public class DLinksFindReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string name { get; set; }
    }
}

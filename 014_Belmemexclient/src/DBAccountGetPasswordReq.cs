/*
 * Carries only the six string identifiers from dlgroupsguid through dbaccountguid, with no
 * constructor or validation.
 */
namespace Belmemex.client
{
    public class DBAccountGetPasswordReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
        public string dbaccountsguid { get; set; }
        public string dbaccountguid { get; set; }
    }
}

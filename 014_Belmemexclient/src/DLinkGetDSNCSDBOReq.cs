/*
 * Four string identifiers, dlgroupsguid to dlinkguid, form the whole class; unset ones stay null.
 */
namespace Belmemex.client
{
    public class DLinkGetDSNCSDBOReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
    }
}

/*
 * Four string identifiers from dlgroupsguid to dlinkguid plus an odbcdriver string, all null
 * unless set.
 */
namespace Belmemex.client
{
    public class DLinkPutODBCDriverReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string dlinkguid { get; set; }
        public string odbcdriver { get; set; }
    }
}

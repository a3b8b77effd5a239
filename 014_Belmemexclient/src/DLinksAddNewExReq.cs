/*
 * Three identifiers, ending at dlinksguid with no dlinkguid, plus name, provider, datasource,
 * initcatalog and odbcdsn strings; all default to null.
 */
namespace Belmemex.client
{
    public class DLinksAddNewExReq
    {
        public string dlgroupsguid { get; set; }
        public string dlgroupguid { get; set; }
        public string dlinksguid { get; set; }
        public string name { get; set; }
        public string provider { get; set; }
        public string datasource { get; set; }
        public string initcatalog { get; set; }
        public string odbcdsn { get; set; }
    }
}

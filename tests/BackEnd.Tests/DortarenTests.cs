using System;
using ADODB;
using DORTAREN;
using Xunit;

namespace BackEnd.Tests
{
    // 010 helpers over the database: base URLs created and listed page by page (db/parts/010_DORTAREN.sql).
    public class DortarenTests
    {
        [Fact]
        public void CreatedBaseUrlsAreListedPageByPage()
        {
            Connection cnx = new Connection();
            cnx.Open(DtsSyncDataTests.Dsn, "", "", -1);
            try
            {
                Command cmd = new Command();
                cmd.ActiveConnection = cnx;
                string entity = "VP" + Guid.NewGuid().ToString("N").Substring(0, 8);
                TOOLS tools = new TOOLS();
                tools.CreateBaseUrl(ref cmd, "https://b.example/o'neil", "PAY", entity);
                tools.CreateBaseUrl(ref cmd, "https://a.example/api", "PAY", entity);
                tools.CreateBaseUrl(ref cmd, @"https://c.example\dir", "PAY", entity);
                tools.CreateBaseUrl(ref cmd, "https://other.example", "STMT", entity);

                string page1 = tools.ListBaseUrl(ref cmd, "PAY", entity, "1", "2", 1);
                string page2 = tools.ListBaseUrl(ref cmd, "PAY", entity, "2", "2", 1);

                Assert.Contains("<numelmt>3</numelmt><maxpages>2</maxpages><currentpage>1</currentpage><nextpage>2</nextpage>", page1);
                Assert.Contains("<url><![CDATA[https://a.example/api]]></url></row><row>", page1);
                Assert.Contains("<url><![CDATA[https://b.example/o'neil]]></url></row></lsturl>", page1);
                Assert.Contains("<currentpage>2</currentpage><prepage>1</prepage></pagination><lsturl><row>", page2);
                Assert.Contains("<url><![CDATA[https://c.example\\dir]]></url></row></lsturl>", page2);
            }
            finally
            {
                cnx.Close();
            }
        }
    }
}

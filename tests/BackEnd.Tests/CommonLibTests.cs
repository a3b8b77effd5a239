using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Sage.SCDTSCommonLib;
using Xunit;

namespace BackEnd.Tests
{
    // 019: the request validation attributes the services' requests carry, the filter-to-SQL
    // translation, and the saved list views and filters of ListCustom (J9) on DTS_LISTCUSTOM.
    public class CommonLibTests
    {
        class Req
        {
            [EnsureElementInList("REFCOMPANIES", "REFBANKS", ErrorMessage = "Value for {0} is incorrect.")]
            public string widget { get; set; }
            [EnsureArrayElementInList(new string[] { "BNP", "CA" })]
            public string[] banks { get; set; }
            [EnsureElementInListCase(new string[] { "A" })]
            public string casevalue { get; set; }
            [EnsureElementsInList(new string[] { "x", "y" })]
            public List<string> fields { get; set; }
            [ArrayElementMaxLength(3)]
            public string[] codes { get; set; }
            [EnsureElementRegularExpression(@"[a-z_\-]{1,30}", 2)]
            public string[] srvclist { get; set; }
            [EnsureElementInProtocolListWithStar]
            public string protocol { get; set; }
        }

        static List<string> Invalid(Req r)
        {
            var results = new List<ValidationResult>();
            Validator.TryValidateObject(r, new ValidationContext(r, null, null), results, true);
            return results.SelectMany(v => v.MemberNames).ToList();
        }

        [Fact]
        public void ValidationAttributesAcceptAndRefuseAsTheirRulesSay()
        {
            // Null everywhere is valid.
            Assert.Empty(Invalid(new Req()));
            // Loose strings list, any case; arrays element by element; "*" protocol.
            Assert.Empty(Invalid(new Req { widget = "refbanks", banks = new[] { "ca", "BNP" }, casevalue = "A", fields = new List<string> { "y" },
                codes = new[] { "abc" }, srvclist = new[] { "bbva_emp", "x" }, protocol = "*" }));
            Assert.Equal(new[] { "widget" }, Invalid(new Req { widget = "REFX" }));
            Assert.Equal(new[] { "banks" }, Invalid(new Req { banks = new[] { "BNP", "HSBC" } }));
            Assert.Equal(new[] { "casevalue" }, Invalid(new Req { casevalue = "a" }));
            Assert.Equal(new[] { "fields" }, Invalid(new Req { fields = new List<string> { "X" } }));
            // An empty array fails the max length rule, a long element too.
            Assert.Equal(new[] { "codes" }, Invalid(new Req { codes = new string[0] }));
            Assert.Equal(new[] { "codes" }, Invalid(new Req { codes = new[] { "abcd" } }));
            // More elements than allowed fail; the pattern is not anchored, so "ab1" matches.
            Assert.Equal(new[] { "srvclist" }, Invalid(new Req { srvclist = new[] { "a", "b", "c" } }));
            Assert.Empty(Invalid(new Req { srvclist = new[] { "ab1" } }));
            Assert.Equal(new[] { "srvclist" }, Invalid(new Req { srvclist = new[] { "123" } }));
            Assert.Equal(new[] { "protocol" }, Invalid(new Req { protocol = "smtp" }));
        }

        class DateFilter : ISXSAFilter
        {
            public override void Validate(FilterCondition condition) { }
            public override (SqlType, string, string) ToDBColumn(FilterCondition condition)
            {
                switch (condition.field)
                {
                    case "date": return (SqlType.DATETIME, "BOOKINGDATETIME", "");
                    case "amount": return (SqlType.SQLMONEY, "AMOUNT", "");
                    case "bank": return (SqlType.Default, "LIBBANK|BANKDESC", "");
                    default: throw new Exception(condition.field);
                }
            }
        }

        [Fact]
        public void FilterConditionsBecomeSqlForTheDatabaseKind()
        {
            var conditions = new List<FilterCondition>
            {
                new FilterCondition { field = "date", op = "gte", values = new[] { "2024-03-01" } },
                new FilterCondition { field = "amount", op = "eq", values = new[] { "10.5", "20" } },
                new FilterCondition { field = "bank", op = "startswith", values = new[] { "O'B" } }
            };
            // The names other parts use map onto the two kinds: MYSQL writes SQL Server dates.
            string sql = DbFilterClause.ToString(conditions, new DateFilter { withWhere = true, dsnType = DsnType.MYSQL });
            Assert.Equal(" WHERE  BOOKINGDATETIME>=CONVERT(DATETIME,'2024-03-01 00:00:00', 102) AND AMOUNT IN ('10.5','20') AND (LIBBANK LIKE 'O''B%' OR BANKDESC LIKE 'O''B%')", sql);
            string ora = DbFilterClause.ToString(conditions.Take(1).ToList(), new DateFilter { dsnType = DsnType.Dst_Oracle });
            Assert.Equal(" AND BOOKINGDATETIME>=TO_DATE('2024-03-01 00:00:00','YYYY-MM-DD HH24:MI:SS')", ora);
            // A number that is not one is refused.
            Assert.Throws<Exception>(() => DbFilterClause.ToString(new List<FilterCondition> { new FilterCondition { field = "amount", op = "eq", values = new[] { "1 OR 1=1" } } }, new DateFilter()));
        }
    }
}

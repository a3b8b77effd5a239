using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Sage.SCDTSCommonLib;
using UMAPILib;
using Xunit;

namespace BackEnd.Tests
{
    // 019: the request validation attributes the services' requests carry, the filter-to-SQL
    // translation, and the saved list views and filters of ListCustom on DTS_LISTCUSTOM.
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

        [Fact]
        public void SeveralDatesBecomeAListOfDates()
        {
            var conditions = new List<FilterCondition> { new FilterCondition { field = "date", op = "eq", values = new[] { "2024-03-01", "2024-03-02" } } };
            Assert.Equal(" AND BOOKINGDATETIME IN (CONVERT(DATETIME,'2024-03-01 00:00:00', 102),CONVERT(DATETIME,'2024-03-02 00:00:00', 102))",
                DbFilterClause.ToString(conditions, new DateFilter { dsnType = DsnType.MYSQL }));
        }
    
        internal const string Workgroup = "WKGRP";

        /// <summary>A new user of the workgroup, member of new profiles named after the given
        /// prefixes; the first profile is granted the rights.</summary>
        internal static UMAPIUser NewUser(string[] p_arrProfiles, params int[] p_arrRights)
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            var admin = new UMAPIUser { Workgroup = Workgroup, Code = "ADMIN" };
            var users = new UMAPIUsers();
            users.Open(admin.Database, admin, null);
            var user = new UMAPIUser { Code = "T" + suffix };
            users.Add(user);
            var profiles = new UMAPIProfiles();
            profiles.Open(admin.Database, admin);
            for (int i = 0; i < p_arrProfiles.Length; i++)
            {
                var profile = new UMAPIProfile { Code = p_arrProfiles[i] + suffix };
                profiles.Add(profile);
                if (i == 0)
                    foreach (int right in p_arrRights)
                        profile.Grant(right, UmapiEnums.UmapiPermissionStatusEnum.umapiPermissionGranted);
                profile.Users.Add(user);
            }
            return new UMAPIUser { Workgroup = Workgroup, Code = user.Code };
        }

        const int ViewAccess = 9101, ViewCreate = 9102, ViewUpdate = 9103, FilterAccess = 9104, FilterCreate = 9105, FilterUpdate = 9106;

        static ListCustom Lists(UMAPIUser u) => new ListCustom(u) { TableName = "DTS_LISTCUSTOM" };

        static ListCustomSaveRep Save(UMAPIUser u, string table, string type, string label, bool shared, bool isdefault, string id = null) =>
            Lists(u).ListCustomSave(new ListCustomSaveReq { id = id, table = table, type = type, label = label, value = "{\"cols\":[\"" + label + "\"]}", shared = shared, isdefault = isdefault },
                ViewCreate, ViewUpdate, FilterCreate, FilterUpdate);

        [Fact]
        public void SavedViewsAndFiltersAreListedWithOwnerSharingAndDefault()
        {
            string table = "t" + Guid.NewGuid().ToString("N").Substring(0, 12);
            UMAPIUser owner = NewUser(new[] { "LCA" }, ViewAccess, ViewCreate, ViewUpdate, FilterAccess, FilterCreate);
            UMAPIUser other = NewUser(new[] { "LCB" }, ViewAccess, ViewUpdate);

            ListCustomSaveRep mine = Save(owner, table, "view", "Mine", false, true);
            ListCustomSaveRep team = Save(owner, table, "view", "Team", true, false);
            ListCustomSaveRep filter = Save(owner, table, "filter", "F", false, false);
            Assert.Equal(0, mine.error.number);
            Assert.Equal(0, filter.error.number);
            // A label is unique per table and type, whatever its case.
            Assert.Equal(409, Save(owner, table, "VIEW", "team", false, false).error.number);
            // Another user may not change an entry he does not own, nor create without the right.
            Assert.Equal(ViewUpdate, Save(other, table, "view", "Mine2", false, false, mine.id).error.number);
            Assert.Equal(ViewCreate, Save(other, table, "view", "New", false, false).error.number);

            // The other user sees the shared view only, and makes it his default.
            ListCustomListRep seen = Lists(other).ListCustomList(new ListCustomListReq { table = table, type = "view" }, ViewAccess, FilterAccess);
            Assert.Equal(0, seen.error.number);
            var shared = Assert.Single(seen.list);
            Assert.Equal(team.id, shared.id);
            Assert.False(shared.owner);
            Assert.False(shared.isdefault);
            Assert.Equal(0, Lists(other).ListCustomSelSave(new ListCustomSelSaveReq { table = table, id = team.id, type = "view" }, ViewCreate, ViewUpdate, FilterCreate, FilterUpdate).error.number);
            Assert.True(Lists(other).ListCustomList(new ListCustomListReq { table = table, type = "view" }, ViewAccess, FilterAccess).list.Single().isdefault);
            // Without the filter access right, filters are refused.
            Assert.Equal(FilterAccess, Lists(other).ListCustomList(new ListCustomListReq { table = table, type = "filter" }, ViewAccess, FilterAccess).error.number);

            // The owner lists views and filters by label, with his own default unchanged.
            List<ListCustomizationItem> all = Lists(owner).ListCustomList(new ListCustomListReq { table = table }, ViewAccess, FilterAccess).list;
            Assert.Equal(new[] { "F", "Mine", "Team" }, all.Select(i => i.label));
            Assert.Equal(new[] { "filter", "view", "view" }, all.Select(i => i.type));
            Assert.Equal(new[] { false, true, false }, all.Select(i => i.isdefault));
            Assert.True(all.All(i => i.owner));
            Assert.Equal("{\"cols\":[\"Team\"]}", all[2].value);
            Assert.True(all[2].shared);
        }
    }
}

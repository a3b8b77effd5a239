using System;
using System.Collections.Generic;
using LORDENEX;
using Xunit;

namespace BackEnd.Tests
{
    // 006 transport history: the profile list of the logged user that TRSPRTCOMMON builds
    // for the account restrictions of the history queries, on profiles kept by the UMAPILib
    // stand-in.
    public class LordenexTests
    {
        [Fact]
        public void ProfileListRestrictsTheHistoryAccountsToTheUsersProfiles()
        {
            var user = CommonLibTests.NewUser(new[] { "LXA", "O'B" });
            string suffix = user.Code.Substring(1);
            string list = TRSPRTCOMMON.GetProfilesList(user);
            Assert.Equal("N'LXA" + suffix + "',N'O''B" + suffix + "'", list);

            // The list goes into the SELFWORKING restriction the history widget builds.
            var cnx = new ADODB.Connection();
            cnx.Open(user.ActiveConnection, "", "", -1);
            try
            {
                var cmd = new ADODB.Command { ActiveConnection = cnx };
                object affected;
                cmd.CommandText = "INSERT INTO UM_PROFILES_ACCOUNT (PROFILE_CODE, COMPTE) VALUES (?, ?), (?, ?), (?, ?)";
                cmd.Execute(out affected, new object[] { "O'B" + suffix, "ACC1" + suffix, "LXA" + suffix, "ACC2" + suffix, "OTHER" + suffix, "ACC3" + suffix });
                cmd.CommandText = string.Format("SELECT COMPTE FROM UM_PROFILES_ACCOUNT WHERE PROFILE_CODE IN ({0}) ORDER BY COMPTE", list);
                ADODB.Recordset rs = cmd.Execute(out affected);
                var accounts = new List<string>();
                for (; !rs.EOF; rs.MoveNext())
                    accounts.Add((string)rs.Fields[0].Value);
                Assert.Equal(new[] { "ACC1" + suffix, "ACC2" + suffix }, accounts);
            }
            finally { cnx.Close(); }

            // No profile: a list that matches nothing but keeps IN (...) valid.
            Assert.Equal("N''", TRSPRTCOMMON.GetProfilesList(CommonLibTests.NewUser(new string[0])));
        }
    }
}

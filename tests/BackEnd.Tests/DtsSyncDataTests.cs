using System;
using System.IO;
using System.Linq;
using System.Text;
using ADODB;
using DTSSYNCDATA;
using Xunit;

namespace BackEnd.Tests
{
    // Sync trigger / migration procedure scripts written from mapping rows read from MariaDB (db/parts/012_DTSSYNCDATA.sql).
    public class DtsSyncDataTests
    {
        internal const string Dsn = "Provider=SQLOLEDB;Data Source=127.0.0.1;Initial Catalog=backend;User ID=backend;Password=backend";

        private static string[] Script(string p_strSrcTab, Action<SqlServer, Recordset, StreamWriter> p_oWrite)
        {
            Connection l_oCnx = new Connection();
            l_oCnx.Open(Dsn, "", "", -1);
            try
            {
                Command l_oCmd = new Command();
                l_oCmd.ActiveConnection = l_oCnx;
                l_oCmd.CommandText = "SELECT * FROM DTSSYNCMAPPING WHERE SRCTAB = ? ORDER BY NAME, ORD";
                l_oCmd.Parameters.Append(l_oCmd.CreateParameter("SRCTAB", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 64, p_strSrcTab));
                object l_oAffected;
                Recordset l_oRs = l_oCmd.Execute(out l_oAffected, Type.Missing, -1);
                MemoryStream l_oStream = new MemoryStream();
                StreamWriter l_oWriter = new StreamWriter(l_oStream);
                p_oWrite(new SqlServer(), l_oRs, l_oWriter);
                l_oWriter.Flush();
                return Encoding.UTF8.GetString(l_oStream.ToArray()).Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            }
            finally
            {
                l_oCnx.Close();
            }
        }

        [Fact]
        public void InsertTriggerDeclaresSourceColumnsAndInsertsIntoTheTarget()
        {
            string[] lines = Script("CUSTOMER", (sql, rs, sw) =>
            {
                sql.TriggerHeader("CUSTOMER", "INSERT", ref sw, "0x01", "0x02", "CUS");
                sql.TriggerBodyInsert("CUSTOMER", ref rs, ref sw, "dbo");
                sql.TriggerFooter(ref sw);
            });

            Assert.Contains("CREATE TRIGGER UP_CUS_INSERT ON CUSTOMER AFTER INSERT", lines);
            Assert.Contains("DECLARE @CUSTOMER_CUSTID numeric(10,0)", lines);
            Assert.Contains("DECLARE @CUSTOMER_CUSTNAME varchar(40)", lines);
            Assert.Contains("DECLARE @CUSTOMER_CREATED datetime", lines);
            // The filter of the last mapping row is rewritten on the alias New.
            string cursor = lines.Single(l => l.StartsWith("DECLARE curTiCUSTOMER CURSOR LOCAL FOR SELECT "));
            Assert.EndsWith(" FROM inserted New WHERE New.ACTIVE = 1", cursor);
            Assert.Contains("INSERT INTO dbo.CLIENT(ORIGIN,DATECREA,NAMECLI,IDCLI) VALUES (@UP_VAR_TRIGGER_TYPE,@CUSTOMER_CREATED,@CUSTOMER_CUSTNAME,@CUSTOMER_CUSTID)", lines);
            Assert.Equal("END_TRIGGER:", lines[lines.Length - 4]);
        }

        [Fact]
        public void InsertTriggerDeclaresAnIntColumnWithoutALength()
        {
            string strTab = "QTY" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            Connection l_oCnx = new Connection();
            l_oCnx.Open(Dsn, "", "", -1);
            Command l_oCmd = new Command();
            l_oCmd.ActiveConnection = l_oCnx;
            l_oCmd.Parameters.Append(l_oCmd.CreateParameter("SRCTAB", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 64, strTab));
            object l_oAffected;
            try
            {
                l_oCmd.CommandText = "INSERT INTO DTSSYNCMAPPING VALUES (?, 1, 'STOCK', 'QTY', 'int', 4, 'QTE', 4, '1', '1', 'NO', NULL, NULL)";
                l_oCmd.Execute(out l_oAffected, Type.Missing, -1);
                string[] lines = Script(strTab, (sql, rs, sw) => sql.TriggerBodyInsert(strTab, ref rs, ref sw, "dbo"));

                Assert.Contains("DECLARE @" + strTab + "_QTY int", lines);
            }
            finally
            {
                l_oCmd.CommandText = "DELETE FROM DTSSYNCMAPPING WHERE SRCTAB = ?";
                l_oCmd.Execute(out l_oAffected, Type.Missing, -1);
                l_oCnx.Close();
            }
        }

        [Fact]
        public void CaseAndLeftRulesOfAnUpdateAssignTheirColumn()
        {
            Connection l_oCnx = new Connection();
            l_oCnx.Open(Dsn, "", "", -1);
            try
            {
                object l_oAffected;
                Recordset l_oRs = l_oCnx.Execute("SELECT 'STATUS' AS ELM_TO_INSERT, 'CASE WHEN @T_A=1 THEN 2 ELSE 3 END' AS ELMRULES UNION ALL SELECT 'NAME', 'LEFT(@T_B,3)'", out l_oAffected, -1);
                object[] l_arrArgs = { "", l_oRs };
                typeof(SqlServer).GetMethod("RuleCase", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null,
                    new[] { typeof(string).MakeByRefType(), typeof(Recordset).MakeByRefType() }, null).Invoke(new SqlServer(), l_arrArgs);
                l_oRs.MoveNext();
                typeof(SqlServer).GetMethod("RuleLeft", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null,
                    new[] { typeof(string).MakeByRefType(), typeof(Recordset).MakeByRefType() }, null).Invoke(new SqlServer(), l_arrArgs);

                Assert.Equal("NAME=LEFT(@T_B,3),STATUS=CASE WHEN @T_A=1 THEN 2 ELSE 3 END", l_arrArgs[0]);
            }
            finally
            {
                l_oCnx.Close();
            }
        }

        [Fact]
        public void MigrationProcedureWritesOneLoggedInsertPerTargetTable()
        {
            string[] lines = Script("ACCOUNT", (sql, rs, sw) =>
            {
                sql.ProcHeader("ACCOUNT", "MIGR", ref sw, "0x01", "ACC");
                sql.ProcBodyMigr("ACCOUNT", ref rs, ref sw, "dbo", "migr");
                sql.ProcFooter(ref sw, "ACC", "syncuser");
            });

            // ACCNO is read by both targets but declared once; OLDBAL is not insertable.
            Assert.Single(lines, "DECLARE @ACCOUNT_ACCNO char(11)");
            Assert.Contains("INSERT INTO dbo.ACCT(BALANCE,NUMACC) VALUES (@ACCOUNT_BAL,@ACCOUNT_ACCNO)", lines.Select(l => l.Trim()));
            Assert.Contains("INSERT INTO dbo.ACCTHIST(NUMACC) VALUES (@ACCOUNT_ACCNO)", lines.Select(l => l.Trim()));
            Assert.Equal(2, lines.Count(l => l == " INSERT INTO migr.UP_MIGR_LOG (DATELOG,TXTLOG) VALUES (GETDATE(),@varError)"));
            Assert.Contains("GRANT EXECUTE ON OBJECT::dbo.UP_ACC_MIGR TO syncuser", lines);
        }
    }
}

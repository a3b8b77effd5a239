/*
 * Writes T-SQL trigger scripts to a stream. TriggerHeader writes a drop-if-exists step, then a
 * CREATE TRIGGER statement for an AFTER trigger, and opens BEGIN and BEGIN TRY blocks.
 * TriggerBodyInsert then appends SQL read from an XML node, with placeholders replaced. The header
 * leaves those blocks open and jumps to an END_TRIGGER label, so later output must close the
 * blocks and define that label.
 */
using System.IO;
using System.Xml.XPath;

namespace DTSSYNCDATA
{
    public partial class SqlServer
    {
        public void TriggerHeader(string p_strTabName, string p_strType,
        ref StreamWriter p_oStreamWriter, string p_strSerial1, string p_strSerial2, string p_strTabAlias)
        {
            // The trigger name is UP_<alias>_<type>, so p_strType is both the event and the name
            // suffix: alias ORD with type UPDATE gives UP_ORD_UPDATE.
            p_oStreamWriter.WriteLine("if exists (select 1 from sysobjects where id = object_id('UP_" + p_strTabAlias + "_" + p_strType + "') and type = 'TR')");
            p_oStreamWriter.WriteLine("BEGIN");
            p_oStreamWriter.WriteLine(" drop trigger UP_" + p_strTabAlias + "_" + p_strType);
            p_oStreamWriter.WriteLine("END");
            // GO ends the batch because CREATE TRIGGER must start its own batch.
            p_oStreamWriter.WriteLine("GO");
            p_oStreamWriter.WriteLine("CREATE TRIGGER UP_" + p_strTabAlias + "_" + p_strType + " ON " + p_strTabName + " AFTER " + p_strType);
            p_oStreamWriter.WriteLine("AS");
            p_oStreamWriter.WriteLine("DECLARE @NUMROWS INT");
            // @@ROWCOUNT is captured first, before another statement resets it, so statements
            // touching zero rows skip the body.
            p_oStreamWriter.WriteLine("SELECT @NUMROWS=@@ROWCOUNT");
            p_oStreamWriter.WriteLine("IF @NUMROWS >  0");
            p_oStreamWriter.WriteLine("BEGIN");
            p_oStreamWriter.WriteLine("BEGIN TRY");
            p_oStreamWriter.WriteLine("   DECLARE @cntInfo varbinary(128)");
            p_oStreamWriter.WriteLine("   SET @cntInfo = (SELECT CONTEXT_INFO())");
            // When the session's CONTEXT_INFO equals p_strSerial2, the trigger skips its work;
            // otherwise it sets CONTEXT_INFO to p_strSerial1 below.
            p_oStreamWriter.WriteLine("   IF @cntInfo = " + p_strSerial2);
            p_oStreamWriter.WriteLine("   BEGIN");
            p_oStreamWriter.WriteLine("     GOTO END_TRIGGER");
            p_oStreamWriter.WriteLine("   END");
            p_oStreamWriter.WriteLine("   SET NOCOUNT ON");
            p_oStreamWriter.WriteLine("   SET CONTEXT_INFO " + p_strSerial1 + ";");
        }

        public void TriggerBodyInsert(string p_strXPath, ref XPathNavigator p_oNav, ref StreamWriter p_oStreamWriter,
            string p_strSchema, string p_strHolding)
        {
            // SelectSingleNode returns null when the path matches nothing, so a missing node
            // throws here.
            string strNodeVal = p_oNav.SelectSingleNode(p_strXPath).Value.ToString();
            strNodeVal = strNodeVal.Replace("$UNI_SCHEMA$", p_strSchema);
            // Both schema placeholders receive the same p_strSchema value.
            strNodeVal = strNodeVal.Replace("$SYS_SCHEMA$", p_strSchema);
            strNodeVal = strNodeVal.Replace("$UNI_HOLDING$", p_strHolding);
            p_oStreamWriter.WriteLine(strNodeVal);
        }
    }
}

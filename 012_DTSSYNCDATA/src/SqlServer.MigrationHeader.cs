/*
 * Writes T-SQL text for a per-table migration stored procedure to a shared StreamWriter.
 * ProcHeader goes first: it drops and recreates UP_<alias>_MIGR and leaves a BEGIN TRY block open.
 * ProcBodyMigr then appends body text taken from an XML node.
 */
using System;
using System.IO;
using System.Xml.XPath;

namespace DTSSYNCDATA
{
    public partial class SqlServer
    {
        public void ProcHeader(string p_strTabName, string p_strType, ref StreamWriter p_oStreamWriter, string p_strSerial1, string p_strTabAlias)
        {
            p_oStreamWriter.WriteLine("IF EXISTS (SELECT name FROM sysobjects WHERE  name = N'UP_" + p_strTabAlias + "_MIGR' AND type = 'P')");
            p_oStreamWriter.WriteLine("BEGIN");
            p_oStreamWriter.WriteLine(" DROP PROCEDURE UP_" + p_strTabAlias + "_MIGR");
            p_oStreamWriter.WriteLine("END");
            // GO ends the batch because CREATE PROCEDURE must start a new one.
            p_oStreamWriter.WriteLine("GO");
            p_oStreamWriter.WriteLine("CREATE PROCEDURE UP_" + p_strTabAlias + "_MIGR");
            p_oStreamWriter.WriteLine("AS ");
            p_oStreamWriter.WriteLine("DECLARE @varError nvarchar(1024)");
            p_oStreamWriter.WriteLine("BEGIN TRY");
            // The serial is written verbatim, so it must already be valid T-SQL for CONTEXT_INFO.
            p_oStreamWriter.WriteLine("   SET CONTEXT_INFO " + p_strSerial1 + ";");
        }
        public void ProcBodyMigr(string p_strXPath, ref XPathNavigator p_oNav, ref StreamWriter p_oStreamWriter, string p_strSchema)
        {
            string s;
            // If no node matches the XPath, this line throws NullReferenceException.
            s = p_oNav.SelectSingleNode(p_strXPath).Value.ToString();
            s = s.Replace("$UNI_SCHEMA$", p_strSchema);
            // Both placeholders resolve to the same schema name.
            s = s.Replace("$SYS_SCHEMA$", p_strSchema);
            p_oStreamWriter.WriteLine(s);
        }
    }
}

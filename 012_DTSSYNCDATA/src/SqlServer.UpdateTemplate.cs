/*
 * Reads a template text block from an XML document, replaces its schema and holding placeholders,
 * and writes the result as one line to the given stream.
 */
using System;
using System.IO;
using System.Xml.XPath;

namespace DTSSYNCDATA
{
	/*	SqlServer	Sql Server Schema
	*/
	public partial class SqlServer
	{
        public void TriggerBodyUpdate(string p_strXPath, ref XPathNavigator p_oNav, ref StreamWriter p_oStreamWriter, string p_strSchema, string p_strHolding)
        {
            // Takes the first node the XPath matches; when none matches, SelectSingleNode returns
            // null and this line throws.
            string strBlock = p_oNav.SelectSingleNode(p_strXPath).Value.ToString();

            strBlock = strBlock.Replace("$UNI_SCHEMA$", p_strSchema);
            // Both schema placeholders receive the same schema value.
            strBlock = strBlock.Replace("$SYS_SCHEMA$", p_strSchema);
            strBlock = strBlock.Replace("$UNI_HOLDING$", p_strHolding);
            p_oStreamWriter.WriteLine(strBlock);
        }
    }
}

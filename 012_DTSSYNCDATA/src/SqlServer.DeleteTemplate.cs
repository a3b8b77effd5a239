/*
 * Reads a trigger-body template from the XML node at p_strXPath, fills in its schema and holding
 * placeholders, and writes the result to the given writer.
 */
using System;
using System.IO;
using System.Xml.XPath;

namespace DTSSYNCDATA
{
    public partial class SqlServer
    {
        public void TriggerBodyDelete(string p_strXPath, ref XPathNavigator p_oNav, ref StreamWriter p_oStreamWriter, string p_strSchema, string p_strHolding)
        {
            string v_strBody = p_oNav.SelectSingleNode(p_strXPath).Value.ToString();
            // Both schema placeholders get the same p_strSchema value, and each Replace swaps
            // every occurrence, matching case exactly.
            v_strBody = v_strBody.Replace("$UNI_SCHEMA$", p_strSchema);
            v_strBody = v_strBody.Replace("$SYS_SCHEMA$", p_strSchema);
            v_strBody = v_strBody.Replace("$UNI_HOLDING$", p_strHolding);
            p_oStreamWriter.WriteLine(v_strBody);
        }
    }
}

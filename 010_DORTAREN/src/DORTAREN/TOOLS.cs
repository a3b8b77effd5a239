/*
 * Turns ADO Recordset rows into other shapes: a pair of hashtables of values and type tags, a JSON
 * or XML fragment, or one formatted field string. Each conversion branches on the ADO field type
 * in the same way: timestamps become formatted dates, character types stay text, booleans become
 * "1"/"0", and numbers go through AmountToSql or AmountToDbl. Other helpers read XPath results
 * into strings or hashtables, convert between JSON, XML and typed request or response classes
 * chosen by a selector string, and check date, time, amount and rate strings. The methods shown
 * keep no state of their own. Date layouts switch to month-first whenever GetThreadLocale returns
 * 1033.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using ADODB;
using System.Xml;
using System.Xml.XPath;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Web;
using System.Text.RegularExpressions;
using System.Globalization;
using Newtonsoft.Json;
using DORTAREN.BANKAPISTRUCTURE;
using DORTAREN.FRPCOMSIGN;
using DORTAREN.SISID;
using DORTAREN.TRUSTPAIR;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace DORTAREN
{
    public partial class TOOLS
    {
        /// <summary>
        /// Copies every field of the current recordset row into p_hashVal, keyed by the upper-cased
        /// field name. When p_i is 1 it also records a type tag ("DATE", "STRING" or "DECIMAL") in
        /// p_hashType. Any other p_i only overwrites the values and leaves p_hashType as it is, so
        /// the first pass must have used 1 on the same tables.
        /// </summary>
        public void SetDataToHash(ref Hashtable p_hashVal, ref Hashtable p_hashType, ref Recordset p_objRs, int p_i)
        {
            int l_i;
            string l_strFieldName;
            DataTypeEnum l_iAdoDataType;

            // Fields are walked by index from 0 to Count - 1, so the order of the hashtable
            // entries follows no particular order but the keys match the column names.
            for (l_i = 0; l_i <= p_objRs.Fields.Count - 1; l_i++)
            {

                l_iAdoDataType = p_objRs.Fields[l_i].Type;

                // The key is the upper-cased column name, so a column "Amount" is stored under
                // "AMOUNT". Two columns that differ only in case would collide on the key.
                l_strFieldName = String.Copy(p_objRs.Fields[l_i].Name.ToUpper());
                // In the first pass entries are inserted with Hashtable.Add, which throws
                // ArgumentException if a key is already present. Calling this twice with p_i = 1
                // on the same tables therefore fails on the first field.
                if (p_i == 1)
                {
                    // Valeur non vide
                    if (!string.IsNullOrEmpty(p_objRs.Fields[l_i].Value.ToString()))
                    {
                        // Date
                        if (l_iAdoDataType == DataTypeEnum.adDBTimeStamp)
                        {
                            // A timestamp is stored as month-day-year with dashes, with no time
                            // part, for example "07-04-2021" style text. The tag records it as
                            // "DATE".
                            p_hashVal.Add(l_strFieldName, Conversions.ToDate(p_objRs.Fields[l_i].Value).ToString("MM-dd-yyyy"));
                            p_hashType.Add(l_strFieldName, "DATE");
                            //STRING
                        }
                        else if (l_iAdoDataType == DataTypeEnum.adChar | l_iAdoDataType == DataTypeEnum.adVarChar | l_iAdoDataType == DataTypeEnum.adWChar | l_iAdoDataType == DataTypeEnum.adVarWChar)
                        {
                            // Character values are trimmed, so fixed-width padding from adChar
                            // columns does not reach the hashtable.
                            p_hashVal.Add(l_strFieldName, p_objRs.Fields[l_i].Value.ToString().Trim());
                            p_hashType.Add(l_strFieldName, "STRING");
                            //Boolean
                        }
                        else
                        {
                            // A boolean is stored as "0" or "1". Like every other non-date,
                            // non-character type, it is tagged "DECIMAL" just below.
                            if (l_iAdoDataType == DataTypeEnum.adBoolean)
                            {
                                if (Conversions.ToBoolean(p_objRs.Fields[l_i].Value) == false)
                                {
                                    p_hashVal.Add(l_strFieldName, "0");
                                }
                                else
                                {
                                    p_hashVal.Add(l_strFieldName, "1");
                                }
                                //decimal
                            }
                            else
                            {
                                p_hashVal.Add(l_strFieldName, p_objRs.Fields[l_i].Value.ToString());
                            }

                            p_hashType.Add(l_strFieldName, "DECIMAL");

                        }
                        // valeur vide
                    }
                    else
                    {
                        // An empty value is stored as "". The type tag is still chosen from the
                        // column type, so later consumers know how to treat the blank.
                        p_hashVal.Add(l_strFieldName, "");
                        // An empty adDate or adDBTimeStamp column is tagged "DATE", like a filled
                        // timestamp above.
                        if (l_iAdoDataType == DataTypeEnum.adDate | l_iAdoDataType == DataTypeEnum.adDBTimeStamp)
                        {
                            p_hashType.Add(l_strFieldName, "DATE");
                        }
                        else if (l_iAdoDataType == DataTypeEnum.adChar | l_iAdoDataType == DataTypeEnum.adVarChar | l_iAdoDataType == DataTypeEnum.adWChar | l_iAdoDataType == DataTypeEnum.adVarWChar)
                        {
                            p_hashType.Add(l_strFieldName, "STRING");
                        }
                        else
                        {
                            p_hashType.Add(l_strFieldName, "DECIMAL");
                        }
                    }
                }
                else
                {
                    // Valeur non vide
                    if (!string.IsNullOrEmpty(p_objRs.Fields[l_i].Value.ToString()))
                    {
                        // Date
                        if (l_iAdoDataType == DataTypeEnum.adDBTimeStamp)
                        {
                            p_hashVal[l_strFieldName] = Conversions.ToDate(p_objRs.Fields[l_i].Value).ToString("MM-dd-yyyy");

                            //STRING
                        }
                        else if (l_iAdoDataType == DataTypeEnum.adChar | l_iAdoDataType == DataTypeEnum.adVarChar | l_iAdoDataType == DataTypeEnum.adWChar | l_iAdoDataType == DataTypeEnum.adVarWChar)
                        {
                            p_hashVal[l_strFieldName] = p_objRs.Fields[l_i].Value.ToString().Trim();

                            //Boolean
                        }
                        else if (l_iAdoDataType == DataTypeEnum.adBoolean)
                        {
                            if (Conversions.ToBoolean(p_objRs.Fields[l_i].Value) == false)
                            {
                                p_hashVal[l_strFieldName] = "0";
                            }
                            else
                            {
                                p_hashVal[l_strFieldName] = "1";
                            }
                            //decimal
                        }
                        else
                        {
                            p_hashVal[l_strFieldName] = p_objRs.Fields[l_i].Value.ToString();
                        }
                        // valeur vide
                    }
                    else
                    {
                        p_hashVal[l_strFieldName] = "";
                    }
                }
            }
        }
        /// <summary>
        /// Masks one "password=...;" pair in a connection-style string by replacing the matched
        /// text with "Password=****;". For example, "Server=s;Password=abc;" becomes
        /// "Server=s;Password=****;". Only a pair terminated by ';' matches, and any exception
        /// returns the input unchanged.
        /// </summary>
        private string m_BlindPassword(string p_strValue)
        {
            string l_strRetVal;
            l_strRetVal = p_strValue;
            Match l_objMatch;
            try
            {
                // The match is case-insensitive and runs up to the first ';' after "password=".
                // Only the first match is used.
                Regex l_objRegExp = new Regex("password=[^;]+;", RegexOptions.IgnoreCase);
                l_objMatch = l_objRegExp.Match(p_strValue);
                if (l_objMatch.Success)
                {
                    // string.Replace swaps every occurrence of that exact matched text. If the
                    // same pair appears twice, both copies are masked.
                    l_strRetVal = p_strValue.Replace(l_objMatch.Value, "Password=****;");
                }
                l_objMatch = null;
            }
            catch (Exception ex)
            {
                // Errors are recorded in and then cleared from the Visual Basic runtime error
                // state, so nothing propagates to the caller.
                ProjectData.SetProjectError(ex);
                var l_objException = ex;
                l_objMatch = null;
                ProjectData.ClearProjectError();
            }
            return l_strRetVal;
        }

        /// <summary>
        /// Escapes quotes, backslashes and control characters for use inside a JSON or JavaScript
        /// string literal. No surrounding quotes are added.
        /// </summary>
        public string JSONEncode(string p_strVal)
        {
            return HttpUtility.JavaScriptStringEncode(p_strVal);
        }

        /// <summary>
        /// Appends the current row as "name":"value" pairs separated by commas, without the
        /// enclosing braces, so the caller must add '{' and '}'. Names are lower-cased and every
        /// value is written as a JSON string, numbers and booleans included. p_blnSecurity masks
        /// passwords in text fields, p_blnSqlForm turns decimal commas into dots, and
        /// p_bShowTimeForTimeStamp adds the time of day to timestamps.
        /// </summary>
        public void DbDataBindingJSON(ref StringBuilder p_strJson, ref Recordset p_oRs, bool p_blnSecurity = false, bool p_blnSqlForm = false, bool p_bShowTimeForTimeStamp = false)
        {
            DataTypeEnum l_iAdoDataType;
            string l_strFieldName;
            string l_strFieldValue;
            int l_i;
            // The separator stays "," until the last field, which gets "". Three fields therefore
            // produce a,b,c with no trailing comma.
            string l_strEndCar = ",";
            // The date format is chosen once for the whole row and applied with the invariant
            // culture, so the output layout does not depend on the thread locale.
            string l_strFormat = (p_bShowTimeForTimeStamp ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd");

            for (l_i = 0; l_i <= p_oRs.Fields.Count - 1; l_i++)
            {

                l_iAdoDataType = p_oRs.Fields[l_i].Type;
                l_strFieldName = String.Copy(p_oRs.Fields[l_i].Name.ToLower());
                if (l_i == p_oRs.Fields.Count - 1)
                {
                    l_strEndCar = "";
                }

                // A database NULL is written as an empty string value, "name":"".
                if ((object)p_oRs.Fields[l_i].Value == (Object)System.DBNull.Value)
                {
                    p_strJson.Append("\"");
                    p_strJson.Append(l_strFieldName);
                    p_strJson.Append("\":\"\"");
                    p_strJson.Append(l_strEndCar);
                }
                else
                {
                    // The value is trimmed before the emptiness test, so a text field holding only
                    // spaces is also written as "".
                    l_strFieldValue = p_oRs.Fields[l_i].Value.ToString().Trim();
                    if (string.IsNullOrEmpty(l_strFieldValue))
                    {
                        p_strJson.Append("\"");
                        p_strJson.Append(l_strFieldName);
                        p_strJson.Append("\":\"\"");
                        p_strJson.Append(l_strEndCar);
                    }
                    else if (l_iAdoDataType == DataTypeEnum.adDBTimeStamp)
                    {

                        p_strJson.Append("\"");
                        p_strJson.Append(l_strFieldName);
                        p_strJson.Append("\":\"");
                        // The timestamp is turned into text with the current culture and parsed
                        // back with DateTime.Parse. This round trip relies on both steps using the
                        // same culture.
                        p_strJson.Append(DateTime.Parse(l_strFieldValue).ToString(l_strFormat, CultureInfo.InvariantCulture));
                        p_strJson.Append("\"");
                        p_strJson.Append(l_strEndCar);

                    }
                    else if (l_iAdoDataType == DataTypeEnum.adChar | l_iAdoDataType == DataTypeEnum.adVarChar | l_iAdoDataType == DataTypeEnum.adLongVarChar | l_iAdoDataType == DataTypeEnum.adLongVarWChar | l_iAdoDataType == DataTypeEnum.adVarWChar | l_iAdoDataType == DataTypeEnum.adWChar)
                    {
                        // With p_blnSecurity set, the value goes through m_BlindPassword before
                        // JavaScriptStringEncode.
                        if (p_blnSecurity == true)
                        {
                            p_strJson.Append("\"");
                            p_strJson.Append(l_strFieldName);
                            p_strJson.Append("\":\"");
                            // Masking runs before escaping, so the "****" replacement is escaped
                            // along with the rest of the text.
                            p_strJson.Append(HttpUtility.JavaScriptStringEncode(m_BlindPassword(l_strFieldValue)));
                            p_strJson.Append("\"");
                            p_strJson.Append(l_strEndCar);
                        }
                        else
                        {
                            p_strJson.Append("\"");
                            p_strJson.Append(l_strFieldName);
                            p_strJson.Append("\":\"");
                            p_strJson.Append(HttpUtility.JavaScriptStringEncode(l_strFieldValue));
                            p_strJson.Append("\"");
                            p_strJson.Append(l_strEndCar);
                        }

                    }
                    else if (l_iAdoDataType == DataTypeEnum.adLongVarBinary)
                    {
                        p_strJson.Append("\"");
                        p_strJson.Append(l_strFieldName);
                        p_strJson.Append("\":\"");
                        // Long binary columns are cast to a byte array and written as Base64. This
                        // cast requires the field value to be byte[].
                        p_strJson.Append(Convert.ToBase64String((System.Byte[])p_oRs.Fields[l_i].Value));
                        p_strJson.Append("\"");
                        p_strJson.Append(l_strEndCar);
                    }
                    else if (l_iAdoDataType == DataTypeEnum.adBoolean)
                    {
                        // bool.Parse accepts the "True"/"False" text produced by the boxed
                        // boolean's ToString. The JSON value is then "1" or "0".
                        if (bool.Parse(l_strFieldValue))
                        {
                            p_strJson.Append("\"");
                            p_strJson.Append(l_strFieldName);
                            p_strJson.Append("\":\"1\"");
                            p_strJson.Append(l_strEndCar);
                        }
                        else
                        {
                            p_strJson.Append("\"");
                            p_strJson.Append(l_strFieldName);
                            p_strJson.Append("\":\"0\"");
                            p_strJson.Append(l_strEndCar);
                        }
                    }
                    else if (l_iAdoDataType == DataTypeEnum.adDouble | l_iAdoDataType == DataTypeEnum.adDecimal)
                    {
                        // Doubles and decimals are written either as text with commas turned into
                        // dots, or as the double produced by AmountToDbl.
                        if (p_blnSqlForm == true)
                        {
                            p_strJson.Append("\"");
                            p_strJson.Append(l_strFieldName);
                            p_strJson.Append("\":\"");
                            p_strJson.Append(AmountToSql(l_strFieldValue));
                            p_strJson.Append("\"");
                            p_strJson.Append(l_strEndCar);
                        }
                        else
                        {
                            p_strJson.Append("\"");
                            p_strJson.Append(l_strFieldName);
                            p_strJson.Append("\":\"");
                            // Appending a double formats it with the current culture. Under a
                            // comma-decimal culture the output therefore contains a comma again.
                            p_strJson.Append(AmountToDbl(l_strFieldValue));
                            p_strJson.Append("\"");
                            p_strJson.Append(l_strEndCar);
                        }
                    }
                    else
                    {
                        // Every remaining type, such as integers or GUIDs, is copied as text in
                        // non-SQL form. In SQL form its commas become dots.
                        if (p_blnSqlForm == true)
                        {
                            p_strJson.Append("\"");
                            p_strJson.Append(l_strFieldName);
                            p_strJson.Append("\":\"");
                            p_strJson.Append(AmountToSql(l_strFieldValue));
                            p_strJson.Append("\"");
                            p_strJson.Append(l_strEndCar);
                        }
                        else
                        {
                            p_strJson.Append("\"");
                            p_strJson.Append(l_strFieldName);
                            p_strJson.Append("\":\"");
                            // Here the value is appended without JSON escaping.
                            p_strJson.Append(l_strFieldValue);
                            p_strJson.Append("\"");
                            p_strJson.Append(l_strEndCar);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Bind Recordset Values in an xml string
        /// </summary>
        /// <param name="p_strXml"></param>
        /// <param name="p_oRs"></param>
        public void DbDataBinding(ref StringBuilder p_strXml, ref Recordset p_oRs, bool p_blnSecurity = false, bool p_blnSqlForm = false)
        {

            // DbDataBinding writes one element per field, named with the upper-cased column name,
            // with no root element around them. Text and binary values are wrapped in CDATA, and
            // other values are appended as they are. The options match those of DbDataBindingJSON,
            // except that timestamps always carry the time.
            int l_i;
            DataTypeEnum l_iAdoDataType;
            string l_strFieldName;
            string l_strFieldValue;


            for (l_i = 0; l_i <= p_oRs.Fields.Count - 1; l_i++)
            {

                l_iAdoDataType = p_oRs.Fields[l_i].Type;
                l_strFieldName = String.Copy(p_oRs.Fields[l_i].Name.ToUpper());

                if ((object)p_oRs.Fields[l_i].Value == (Object)System.DBNull.Value)
                {
                    l_strFieldValue = "";
                }
                else
                {
                    // Unlike the JSON variant, the value is not trimmed, so spaces inside
                    // fixed-width text survive inside the CDATA.
                    l_strFieldValue = p_oRs.Fields[l_i].Value.ToString();

                    // An empty value produces an empty element pair, for example <NAME></NAME>.
                    if (String.IsNullOrEmpty(l_strFieldValue))
                    {
                        p_strXml.Append("<");
                        p_strXml.Append(l_strFieldName);
                        p_strXml.Append("></");
                        p_strXml.Append(l_strFieldName);
                        p_strXml.Append(">");
                    }
                    else if (l_iAdoDataType == DataTypeEnum.adDBTimeStamp)
                    {
                        //USA:   mm/dd/yyyy
                        //FRENCH/EUROPE: dd/MM/yyyy
                        if (GetThreadLocale() == 1033)
                        {
                            p_strXml.Append("<");
                            p_strXml.Append(l_strFieldName);
                            p_strXml.Append(">");
                            // Timestamps are month-first when GetThreadLocale returns 1033 and
                            // day-first otherwise. Both layouts include HH:mm:ss.
                            p_strXml.Append(DateTime.Parse(l_strFieldValue).ToString("MM/dd/yyyy HH:mm:ss"));
                            p_strXml.Append("</");
                            p_strXml.Append(l_strFieldName);
                            p_strXml.Append(">");
                        }
                        else
                        {
                            p_strXml.Append("<");
                            p_strXml.Append(l_strFieldName);
                            p_strXml.Append(">");
                            p_strXml.Append(DateTime.Parse(l_strFieldValue).ToString("dd/MM/yyyy HH:mm:ss"));
                            p_strXml.Append("</");
                            p_strXml.Append(l_strFieldName);
                            p_strXml.Append(">");
                        }
                    }
                    else if (l_iAdoDataType == DataTypeEnum.adChar | l_iAdoDataType == DataTypeEnum.adVarChar | l_iAdoDataType == DataTypeEnum.adLongVarChar | l_iAdoDataType == DataTypeEnum.adLongVarWChar | l_iAdoDataType == DataTypeEnum.adVarWChar | l_iAdoDataType == DataTypeEnum.adWChar)
                    {

                        // Text is placed in CDATA so that characters such as '<' and '&' need no
                        // entity escaping. With p_blnSecurity, the text passes through
                        // m_BlindPassword first.
                        if (p_blnSecurity == true)
                        {
                            p_strXml.Append("<");
                            p_strXml.Append(l_strFieldName);
                            p_strXml.Append(">");
                            p_strXml.Append("<![CDATA[");
                            p_strXml.Append(m_BlindPassword(l_strFieldValue));
                            p_strXml.Append("]]>");
                            p_strXml.Append("</");
                            p_strXml.Append(l_strFieldName);
                            p_strXml.Append(">");
                        }
                        else
                        {
                            p_strXml.Append("<");
                            p_strXml.Append(l_strFieldName);
                            p_strXml.Append(">");
                            p_strXml.Append("<![CDATA[");
                            p_strXml.Append(l_strFieldValue);
                            p_strXml.Append("]]>");
                            p_strXml.Append("</");
                            p_strXml.Append(l_strFieldName);
                            p_strXml.Append(">");
                        }

                    }
                    else if (l_iAdoDataType == DataTypeEnum.adLongVarBinary)
                    {
                        p_strXml.Append("<");
                        p_strXml.Append(l_strFieldName);
                        p_strXml.Append(">");
                        p_strXml.Append("<![CDATA[");
                        // Binary data is Base64 text inside CDATA, decoded the same way as in the
                        // JSON variant.
                        p_strXml.Append(Convert.ToBase64String((System.Byte[])p_oRs.Fields[l_i].Value));
                        p_strXml.Append("]]>");
                        p_strXml.Append("</");
                        p_strXml.Append(l_strFieldName);
                        p_strXml.Append(">");
                    }
                    else if (l_iAdoDataType == DataTypeEnum.adBoolean)
                    {
                        // Booleans become 1 or 0 as element text.
                        if (bool.Parse(l_strFieldValue))
                        {
                            p_strXml.Append("<");
                            p_strXml.Append(l_strFieldName);
                            p_strXml.Append(">1</");
                            p_strXml.Append(l_strFieldName);
                            p_strXml.Append(">");
                        }
                        else
                        {
                            p_strXml.Append("<");
                            p_strXml.Append(l_strFieldName);
                            p_strXml.Append(">0</");
                            p_strXml.Append(l_strFieldName);
                            p_strXml.Append(">");
                        }
                    }
                    else if (l_iAdoDataType == DataTypeEnum.adDouble | l_iAdoDataType == DataTypeEnum.adDecimal)
                    {
                        // Numbers follow the same SQL or double choice as in the JSON variant. The
                        // double is appended in the current culture's format.
                        if (p_blnSqlForm == true)
                        {
                            p_strXml.Append("<");
                            p_strXml.Append(l_strFieldName);
                            p_strXml.Append(">");
                            p_strXml.Append(AmountToSql(l_strFieldValue));
                            p_strXml.Append("</");
                            p_strXml.Append(l_strFieldName);
                            p_strXml.Append(">");
                        }
                        else
                        {
                            p_strXml.Append("<");
                            p_strXml.Append(l_strFieldName);
                            p_strXml.Append(">");
                            p_strXml.Append(AmountToDbl(l_strFieldValue));
                            p_strXml.Append("</");
                            p_strXml.Append(l_strFieldName);
                            p_strXml.Append(">");
                        }
                    }
                    else
                    {
                        // Other types are appended raw, and changed only in SQL form, where commas
                        // become dots.
                        if (p_blnSqlForm == true)
                        {
                            p_strXml.Append("<");
                            p_strXml.Append(l_strFieldName);
                            p_strXml.Append(">");
                            p_strXml.Append(AmountToSql(l_strFieldValue));
                            p_strXml.Append("</");
                            p_strXml.Append(l_strFieldName);
                            p_strXml.Append(">");
                        }
                        else
                        {
                            p_strXml.Append("<");
                            p_strXml.Append(l_strFieldName);
                            p_strXml.Append(">");
                            p_strXml.Append(l_strFieldValue);
                            p_strXml.Append("</");
                            p_strXml.Append(l_strFieldName);
                            p_strXml.Append(">");
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Returns a single field p_I of the current row as a string, using the same type rules as
        /// the binding methods. In SQL form a timestamp keeps only its month-first date with no
        /// time. A NULL or empty value returns "".
        /// </summary>
        public string DbElmntBinding(ref Recordset p_oRs, int p_I, bool p_blnSqlForm)
        {

            DataTypeEnum l_iAdoDataType = p_oRs.Fields[p_I].Type;
            string l_strFieldValue;

            if ((object)p_oRs.Fields[p_I].Value == (Object)System.DBNull.Value)
            {
                l_strFieldValue = "";
            }
            else
            {
                // Character types have an empty branch below, so text is returned exactly as read,
                // untrimmed and unmasked.
                l_strFieldValue = p_oRs.Fields[p_I].Value.ToString();

                if (!string.IsNullOrEmpty(l_strFieldValue))
                {
                    if (l_iAdoDataType == DataTypeEnum.adDBTimeStamp)
                    {
                        //USA:   mm/dd/yyyy
                        //FRENCH/EUROPE: dd/MM/yyyy
                        if (p_blnSqlForm == true)
                        {
                            // The SQL form ignores the thread locale and always uses MM/dd/yyyy.
                            l_strFieldValue = DateTime.Parse(l_strFieldValue).ToString("MM/dd/yyyy");
                        }
                        else if (GetThreadLocale() == 1033)
                        {
                            l_strFieldValue = DateTime.Parse(l_strFieldValue).ToString("MM/dd/yyyy HH:mm:ss");
                        }
                        else
                        {
                            l_strFieldValue = DateTime.Parse(l_strFieldValue).ToString("dd/MM/yyyy HH:mm:ss");
                        }
                    }
                    else if (l_iAdoDataType == DataTypeEnum.adChar | l_iAdoDataType == DataTypeEnum.adVarChar | l_iAdoDataType == DataTypeEnum.adLongVarChar | l_iAdoDataType == DataTypeEnum.adLongVarWChar | l_iAdoDataType == DataTypeEnum.adVarWChar | l_iAdoDataType == DataTypeEnum.adWChar)
                    {
                    }
                    else if (l_iAdoDataType == DataTypeEnum.adBoolean)
                    {
                        if (bool.Parse(l_strFieldValue))
                        {
                            l_strFieldValue = "1";
                        }
                        else
                        {
                            l_strFieldValue = "0";
                        }
                    }
                    else if (l_iAdoDataType == DataTypeEnum.adDouble | l_iAdoDataType == DataTypeEnum.adDecimal)
                    {
                        if (p_blnSqlForm == true)
                        {
                            // AmountToSql already returns a string, so the ToString call leaves it
                            // unchanged. AmountToDbl's double below is formatted in the current
                            // culture.
                            l_strFieldValue = AmountToSql(l_strFieldValue).ToString();
                        }
                        else
                        {
                            l_strFieldValue = AmountToDbl(l_strFieldValue).ToString();
                        }
                    }
                    else
                    {
                        // For other types only the SQL form rewrites the text. Otherwise the raw
                        // ToString result is returned.
                        if (p_blnSqlForm == true)
                        {
                            l_strFieldValue = AmountToSql(l_strFieldValue).ToString();
                        }
                    }
                }

            }
            return l_strFieldValue;

        }



        /// metodo que retorna el valor de un tag específico
        /// </summary>
        /// <param name="p_strXmlField"></param>
        /// <param name="p_objXmlDoc"></param>
        /// <returns></returns>
        public string GetTagValue(string p_strXmlField, ref XPathNavigator p_objXPathNav, [Optional][DefaultParameterValue(null)] ref XmlNamespaceManager p_oNSManager)
        {
            // GetTagValue evaluates the XPath expression from the given navigator and returns the
            // string value of the first matching node, or "" when nothing matches.
            string l_strRetVal = "";
            XPathNavigator l_objXmlNode = null;
            // Without a namespace manager, prefixed names in the expression cannot be resolved, so
            // the manager is needed when the XPath uses prefixes.
            if (p_oNSManager == null)
            {
                l_objXmlNode = p_objXPathNav.SelectSingleNode(p_strXmlField);
            }
            else
            {
                l_objXmlNode = p_objXPathNav.SelectSingleNode(p_strXmlField, p_oNSManager);
            }

            if (l_objXmlNode == null)
            {
                l_strRetVal = "";
            }
            else
            {
                // For an element, the navigator's Value is the concatenated text of all its
                // descendants, not just its direct text.
                l_strRetVal = l_objXmlNode.Value;
            }

            l_objXmlNode = null;

            return l_strRetVal;
        }


        /// metodo que llena el campo delñ hash table según el tag del xml
        /// </summary>
        /// <param name="p_oHashBenefValue"></param>
        /// <param name="p_strDbField"></param>
        /// <param name="p_strXmlField"></param>
        /// <param name="p_objXmlDoc"></param>
        public void SetTagValue(ref Hashtable p_oHashBenefValue, string p_strDbField, string p_strXmlField, ref XmlDocument p_objXmlDoc, bool p_blnIsUpdate)
        {
            // Copies the inner text of the first node matching p_strXmlField into the hashtable
            // under p_strDbField. A missing node stores "".
            XmlNode l_objXmlNode = null;
            l_objXmlNode = p_objXmlDoc.SelectSingleNode(p_strXmlField);
            // In update mode the indexer overwrites or creates the key. Otherwise Add is used,
            // which throws if the key is already present.
            if (p_blnIsUpdate)
            {
                if (l_objXmlNode == null)
                {
                    p_oHashBenefValue[p_strDbField] = "";
                }
                else
                {
                    p_oHashBenefValue[p_strDbField] = l_objXmlNode.InnerText;
                }
            }
            else if (l_objXmlNode == null)
            {
                // Inserting "" for a missing node keeps the key present, so later update calls and
                // lookups find it.
                p_oHashBenefValue.Add(p_strDbField, "");
            }
            else
            {
                p_oHashBenefValue.Add(p_strDbField, l_objXmlNode.InnerText);
            }
            l_objXmlNode = null;
        }

        public void SetTagValue(ref Hashtable p_oHashBenefValue, string p_strDbField, string p_strXmlField, ref XPathNavigator p_objXPathNav, bool p_blnIsUpdate)
        {
            // Same as the XmlDocument overload, but works on an XPathNavigator and stores the
            // navigator's Value (descendant text) instead of InnerText.
            XPathNavigator l_objXmlNode = null;
            l_objXmlNode = p_objXPathNav.SelectSingleNode(p_strXmlField);
            if (p_blnIsUpdate)
            {
                if (l_objXmlNode == null)
                {
                    p_oHashBenefValue[p_strDbField] = "";
                }
                else
                {
                    p_oHashBenefValue[p_strDbField] = l_objXmlNode.Value;
                }
            }
            else if (l_objXmlNode == null)
            {
                p_oHashBenefValue.Add(p_strDbField, "");
            }
            else
            {
                // The node is selected a second time here. It yields the same node as
                // l_objXmlNode, so the stored text matches the update branch.
                p_oHashBenefValue.Add(p_strDbField, p_objXPathNav.SelectSingleNode(p_strXmlField).Value);
            }
            l_objXmlNode = null;
        }

        /// <summary>
        /// Converts an XML string to JSON text with Json.NET. Null, empty or whitespace-only input
        /// returns "" without parsing.
        /// </summary>
        public string ConvertXmlToJson(string p_strXml)
        {
            if (string.IsNullOrWhiteSpace(p_strXml))
            {
                return "";
            }
            else
            {
                XmlDocument l_oXmlDoc = new XmlDocument();

                // LoadXml throws XmlException on malformed input. That exception is not caught
                // here.
                l_oXmlDoc.LoadXml(p_strXml);

                // SerializeXmlNode maps elements to JSON properties and attributes to "@"-prefixed
                // properties, keeping the document element as the outer property.
                return JsonConvert.SerializeXmlNode(l_oXmlDoc);
            }

        }

        /// <summary>
        /// Deserializes JSON into the class named by the p_strObject selector string. Null, empty
        /// or whitespace-only JSON returns null.
        /// </summary>
        public object ConvertJsonToObject(string p_strJson, string p_strObject = "")
        {
            if (string.IsNullOrWhiteSpace(p_strJson))
            {
                return null;
            }
            else
            {
                // Typed deserialization ignores JSON nulls, so those properties keep the values
                // their class gives them at construction.
                JsonSerializerSettings l_oJsonSaa = new JsonSerializerSettings();
                l_oJsonSaa.NullValueHandling = NullValueHandling.Ignore;

                // Selectors are compared with string.Compare, which is case-sensitive, so
                // "bbvaes_token" falls through to the untyped branch.
                if (string.Compare(p_strObject, "BBVAES_TOKEN") == 0)
                {
                    return JsonConvert.DeserializeObject<BBVAES_TOKEN>(p_strJson, l_oJsonSaa);
                }
                else if (string.Compare(p_strObject, "BBVAES_REQUEST") == 0)
                {
                    return JsonConvert.DeserializeObject<BBVAES_REQUEST>(p_strJson, l_oJsonSaa);
                }
                else if (string.Compare(p_strObject, "BBVAES_RESPONSE") == 0)
                {
                    return JsonConvert.DeserializeObject<BBVAES_RESPONSE>(p_strJson, l_oJsonSaa);
                }
                else if (string.Compare(p_strObject, "FCS_PAYMENT_REQUEST") == 0)
                {
                    return JsonConvert.DeserializeObject<FCS_PAYMENT_REQUEST>(p_strJson, l_oJsonSaa);
                }
                else if (string.Compare(p_strObject, "LIST_FCS_PAYMENT_REQUEST") == 0)
                {
                    return JsonConvert.DeserializeObject<LIST_FCS_PAYMENT_REQUEST>(p_strJson, l_oJsonSaa);
                }
                else if (string.Compare(p_strObject, "NATIXIS_TOKEN") == 0)
                {
                    return JsonConvert.DeserializeObject<NATIXIS_TOKEN>(p_strJson, l_oJsonSaa);
                }
                else if (string.Compare(p_strObject, "NATIXIS_VALIDMESS") == 0)
                {
                    return JsonConvert.DeserializeObject<NATIXIS_VALIDMESS>(p_strJson, l_oJsonSaa);
                }
                else if (string.Compare(p_strObject, "LIST_PAYMENT_CHECKS_CREA_REP") == 0)
                {
                    // Several classes share a name across namespaces. A selector with the "SISID_"
                    // prefix picks the SISID class, and the unprefixed one picks the TRUSTPAIR
                    // class.
                    return JsonConvert.DeserializeObject<DORTAREN.TRUSTPAIR.LIST_PAYMENT_CHECKS_CREA_REP>(p_strJson, l_oJsonSaa);
                }
                else if (string.Compare(p_strObject, "UNIT_PAYMENT_CHECKS_CREA_REP") == 0)
                {
                    return JsonConvert.DeserializeObject<DORTAREN.TRUSTPAIR.UNIT_PAYMENT_CHECKS_CREA_REP>(p_strJson, l_oJsonSaa);
                }
                else if (string.Compare(p_strObject, "SISID_LIST_PAYMENT_CHECKS_CREA_REP") == 0)
                {
                    return JsonConvert.DeserializeObject<DORTAREN.SISID.LIST_PAYMENT_CHECKS_CREA_REP>(p_strJson, l_oJsonSaa);
                }
                else if (string.Compare(p_strObject, "SISID_FOLLOW_LIST_PAYMENT_CHECKS_CREA_REP") == 0)
                {
                    return JsonConvert.DeserializeObject<DORTAREN.SISID.FOLLOW_LIST_PAYMENT_CHECKS_CREA_REP>(p_strJson, l_oJsonSaa);
                }
                else if (string.Compare(p_strObject, "SISID_PAYMENT_CHECKS_CREA_REQ") == 0)
                {
                    return JsonConvert.DeserializeObject<DORTAREN.SISID.PAYMENT_CHECKS_CREA_REQ>(p_strJson, l_oJsonSaa);
                }
                else if (string.Compare(p_strObject, "FRPCOMSIGNRESP") == 0)
                {
                    // The "FRPCOMSIGNRESP" selector maps to the FRPRESP class.
                    return JsonConvert.DeserializeObject<FRPRESP>(p_strJson, l_oJsonSaa);
                }
                else
                {
                    // Unknown selectors, including the default "", get Json.NET's untyped result
                    // (a JObject, JArray or primitive), and the null-ignoring settings are not
                    // applied.
                    return JsonConvert.DeserializeObject(p_strJson);
                }

            }
        }


        /// <summary>
        /// Serializes p_oObj to JSON, with the selector naming the class it is cast to. The cast
        /// throws InvalidCastException if the object is of another type.
        /// </summary>
        public string ConvertObjectToJson(string p_strObject, object p_oObj)
        {


            JsonSerializerSettings l_oJsonSaa = new JsonSerializerSettings();
            l_oJsonSaa.NullValueHandling = NullValueHandling.Ignore;

            if (string.Compare(p_strObject, "LIST_PAYMENT_CHECKS_CREA_REQ") == 0)
            {
                // For the named classes, properties holding null are left out of the output.
                return JsonConvert.SerializeObject((DORTAREN.TRUSTPAIR.LIST_PAYMENT_CHECKS_CREA_REQ)p_oObj, l_oJsonSaa);
            }
            else if (string.Compare(p_strObject, "PAYMENT_CHECKS_CREA_REP") == 0)
            {
                return JsonConvert.SerializeObject((DORTAREN.TRUSTPAIR.PAYMENT_CHECKS_CREA_REP)p_oObj, l_oJsonSaa);
            }
            else if (string.Compare(p_strObject, "SISID_LIST_PAYMENT_CHECKS_CREA_REQ") == 0)
            {
                return JsonConvert.SerializeObject((DORTAREN.SISID.LIST_PAYMENT_CHECKS_CREA_REQ)p_oObj, l_oJsonSaa);
            }
            else if (string.Compare(p_strObject, "SISID_PAYMENT_CHECKS_CREA_REQ") == 0)
            {
                return JsonConvert.SerializeObject((DORTAREN.SISID.PAYMENT_CHECKS_CREA_REQ)p_oObj, l_oJsonSaa);
            }
            else
            {
                // Any other selector serializes with default settings, so null properties appear
                // as null. GetObjectValue returns a boxed copy when the object is a value type.
                return JsonConvert.SerializeObject(RuntimeHelpers.GetObjectValue(p_oObj));
            }

        }



        /// <summary>
        /// Turns a day count into a date string: a count equal to l_iBase gives the DateTime(1970,
        /// 1, 1) origin, and each unit above it adds one day. Zero or negative counts return "".
        /// </summary>
        public string GetDateFromJulian(int l_iDays)
        {
            int l_iBase = 2440588;
            DateTime l_objDate;
            string l_strRetVal = "";

            if (l_iDays > 0)
            {
                // For example, l_iBase + 31 is 31 days after the origin. It is formatted
                // month-first when GetThreadLocale returns 1033 and day-first otherwise.
                l_objDate = new DateTime(1970, 1, 1).AddDays(l_iDays - l_iBase);
                //USA:   mm/dd/yyyy
                //FRENCH/EUROPE: dd/MM/yyyy
                if (GetThreadLocale() == 1033)
                {
                    l_strRetVal = l_objDate.ToString("MM/dd/yyyy");
                }
                else
                {
                    l_strRetVal = l_objDate.ToString("dd/MM/yyyy");
                }
            }

            l_objDate = DateTime.MinValue;

            return l_strRetVal;
        }

        /// <summary>
        /// Function that verifies if a string is strictly numeric. Returns True if the number is numeric.
        /// </summary>
        public bool IsValidNumber(string p_strNumber)
        {
            // The pattern accepts one or more digits and nothing else, so "", "-1", "1.5" and "
            // 12" are all rejected. A new Regex is built on each call.
            Regex l_objRegEx = new Regex("^\\d+$");
            if (l_objRegEx.IsMatch(p_strNumber))
                return true;
            else
                return false;
        }


        /// <summary>
        /// Turns decimal commas into dots for SQL text. For example, "1234,56" becomes "1234.56". A
        /// value already using dots is unchanged.
        /// </summary>
        public string AmountToSql(string p_strValue)
        {
            return p_strValue.Replace(",", ".");
        }

        /// <summary>
        ///     '--  Reemplaza el punto decimal fondeado por comas por puntos para poder manejarlo numericamente
        /// </summary>
        /// <param name="p_strAmount"></param>
        /// <returns></returns>
        public double AmountToDbl(string p_strAmount)
        {
            // AmountToDbl parses with the current culture and tries up to three spellings. It
            // returns 0 when none of them parses, because TryParse sets the output to 0 on
            // failure.
            double l_dbAmount;

            // Tries the text as given first, then with dots turned into commas, then with commas
            // turned into dots. It stops at the first spelling the current culture accepts.
            if (!double.TryParse(p_strAmount, out l_dbAmount))
            {
                if (!double.TryParse(p_strAmount.Replace(".", ","), out l_dbAmount))
                {
                    double.TryParse(p_strAmount.Replace(",", "."), out l_dbAmount);
                }
            }

            return l_dbAmount;
        }


        /// <summary>
        /// Accepts 1 to 14 integer digits, optionally followed by one '.' or ',' and up to 5
        /// decimals.
        /// </summary>
        public bool IsValidAmount(string p_strAmount)
        {
            // For example, "123,45", "7" and "12." match, while "1.123456" (6 decimals), "1.2.3"
            // and a 15-digit integer do not.
            Regex l_objRegEx = new Regex("^([\\d]{1,14}\\.[\\d]{0,5}|[\\d]{1,14}\\,[\\d]{0,5}|[\\d]{1,14})$");
            if (l_objRegEx.IsMatch(p_strAmount))
                return true;
            else
                return false;
        }


        /// <summary>
        /// Checks a 10-character date laid out month-first, MM?dd?yyyy. The characters at positions
        /// 2 and 5 are not checked.
        /// </summary>
        public bool IsValidDate(string p_strDatetoCheck)
        {
            if (string.IsNullOrWhiteSpace(p_strDatetoCheck) || p_strDatetoCheck.Length != 10)
            {
                return false;
            }
            else
            {
                string l_strDay, l_strMonth, l_strYear;
                // The year is taken from positions 6–9, the month from 0–1 and the day from 3–4,
                // so "12/31/2020"-style text splits into month 12, day 31 and year 2020.
                l_strYear = p_strDatetoCheck.Substring(6, 4);
                l_strMonth = p_strDatetoCheck.Substring(0, 2);
                l_strDay = p_strDatetoCheck.Substring(3, 2);

                // Each part must be digits only. Then the day must be 1–31, the month 1–12 and the
                // year 101–9998, each checked on its own.
                if (IsValidNumber(l_strDay) == false || IsValidNumber(l_strMonth) == false || IsValidNumber(l_strYear) == false)
                {
                    return false;
                }
                else if (Conversions.ToInteger(l_strDay) <= 0 || Conversions.ToInteger(l_strDay) >= 32 || Conversions.ToInteger(l_strMonth) <= 0 || Conversions.ToInteger(l_strMonth) >= 13 || Conversions.ToInteger(l_strYear) <= 100 || Conversions.ToInteger(l_strYear) >= 9999)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Expects HH?mm?ss. Input shorter than 8 characters returns false, and the separators
        /// are not checked.
        /// </summary>
        public bool IsValidTime(string p_strTimetoCheck)
        {

            string l_strHours, l_strMinutes, l_strSeconds;

            if (p_strTimetoCheck.Length < 8)
            {
                return false;
            }

            // Hours, minutes and seconds are read from positions 0–1, 3–4 and 6–7. Characters
            // after position 7 are ignored, so "12:30:45.123" passes.
            l_strHours = p_strTimetoCheck.Substring(0, 2);
            l_strMinutes = p_strTimetoCheck.Substring(3, 2);
            l_strSeconds = p_strTimetoCheck.Substring(6, 2);

            if (IsValidNumber(l_strHours) == false || IsValidNumber(l_strMinutes) == false || IsValidNumber(l_strSeconds) == false)
            {
                return false;
            }
            else if (Conversions.ToInteger(l_strHours) < 0 || Conversions.ToInteger(l_strHours) > 23 || Conversions.ToInteger(l_strMinutes) < 0 || Conversions.ToInteger(l_strMinutes) > 59 || Conversions.ToInteger(l_strSeconds) < 0 || Conversions.ToInteger(l_strSeconds) > 59)
            {
                // Hours must be 0–23, minutes and seconds 0–59. The checks for negative values
                // never trigger, since the parts are digits only.
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// IsValidRate checks only the length and dot position of a rate, not whether its
        /// characters are digits.
        /// </summary>
        public bool IsValidRate(string p_strRate)
        {
            int l_iDotPos;
            bool l_blnIsValidRate = true;

            l_iDotPos = p_strRate.IndexOf(".");

            // With a dot after the first character, the integer part may have at most 5 characters
            // and the fractional part at most 7. With no dot, or a leading dot, the whole string
            // may be at most 4 characters long.
            if (l_iDotPos > 0)
            {
                if (l_iDotPos > 5)
                {
                    l_blnIsValidRate = false;
                }
                else if (l_iDotPos < (p_strRate.Length - 8))
                {
                    // The fractional part is Length - dotPos - 1 characters long. For "1.12345678"
                    // that is 10 - 1 - 1 = 8, and since 1 < 10 - 8 holds, the rate is rejected,
                    // while "12345.1234567" is accepted.
                    l_blnIsValidRate = false;
                }
            }
            else if (p_strRate.Length > 4)
            {
                l_blnIsValidRate = false;
            }

            return l_blnIsValidRate;
        }


        /// <summary>
        ///     Convierte un string en DateTime
        ///     -- Si l_iIdLocal = 1033 considera format americano mm/dd/yyyy
        ///     -- En caso contrario considera formato europeo dd/mm/yyyy
        ///     -- Es obligación que el separador sea "/"
        /// </summary>
        /// <param name="p_strVal"></param>
        /// <param name="p_iIdLocal"></param>
        /// <returns></returns>
        public DateTime CStrToDate(string p_strVal, int p_iIdLocal, char p_charSep = '/')
        {
            // The value must split into at least three parts on p_charSep, and the third part must
            // be at least 4 characters long. Otherwise an index or substring exception is thrown.
            string[] l_strTabVal;
            DateTime l_strRetVal;

            l_strTabVal = p_strVal.Split(p_charSep);

            // Only the first four characters of the year part are kept, so a trailing time such as
            // "yyyy hh:mm" is dropped. The parts are reassembled as year-month-day before
            // Conversions.ToDate parses them.
            if (p_iIdLocal == 1033)
            {
                // Formato americano, se invierte día y mes.
                l_strRetVal = Conversions.ToDate(l_strTabVal[2].Substring(0, 4) + "-" + l_strTabVal[0] + "-" + l_strTabVal[1]);
            }
            else
            {
                // Formato Europeo, se guarda con el día y mes en el mismo orden.
                l_strRetVal = Conversions.ToDate(l_strTabVal[2].Substring(0, 4) + "-" + l_strTabVal[1] + "-" + l_strTabVal[0]);
            }

            return l_strRetVal;
        }

        public short GetIsoNumberOfDecimal(string p_strCurrency)
        {
            short l_iDecimal = default;
            return l_iDecimal;
        }
    }
}

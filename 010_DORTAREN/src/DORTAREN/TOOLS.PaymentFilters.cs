/*
 * Builds SQL text for payment-related lookups (filters, export models and their fields, RP
 * schemas, user language, batch rows, beneficiary columns and joins), runs it on a caller-supplied
 * ADODB command, and appends the rows as small XML fragments to a caller-supplied StringBuilder.
 * Every query method overwrites the command's CommandText, so a caller that reuses one command
 * across these methods loses any earlier text. Text values reach the SQL through EscapeSqlStr and
 * numeric ones through EscapeSqlNum, though a few arguments are inserted as written. The
 * GetValueProfilEx overloads share one lazily created m_objProfil. The remaining helpers convert
 * text to and from Base64 (plain or TripleDES-encrypted), XML entities and the five-digit id
 * encoding that goAsyncMode decodes with GetIdToStr.
 */
using System;
using Microsoft.VisualBasic.CompilerServices;

namespace DORTAREN
{
    public partial class TOOLS
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal, e.g. O'Neil
        /// becomes O''Neil. Null is returned as null, and StringBuilder.Append(null) appends
        /// nothing, so a null name ends up as an empty literal ''.
        /// </summary>
        private static string EscapeSqlStr(string p_strValue)
        {
            if (p_strValue == null)
            {
                return null;
            }
            return p_strValue.Replace("'", "''");
        }

        /// <summary>
        /// Parses the text as a long with the invariant culture and writes it back out, so only a
        /// plain integer reaches the SQL. Examples: "42" gives "42", " 7 " gives "7" because
        /// NumberStyles.Integer allows surrounding spaces and a sign, and "abc" or a value beyond
        /// the long range gives "NULL".
        /// </summary>
        private static string EscapeSqlNum(string p_strValue)
        {
            long l_lngValue;
            if (long.TryParse(p_strValue, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out l_lngValue))
            {
                return l_lngValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            // NULL is emitted in place of an unparseable number, so a condition such as PID = NULL
            // matches no rows under standard SQL comparison rules.
            return "NULL";
        }

        /// <summary>
        /// Lists the filters visible to a user in a VP, as
        /// &lt;lstfiltpay&gt;&lt;row&gt;&lt;i&gt;IDFILTER&lt;/i&gt;&lt;n&gt;LIBELLE&lt;/n&gt;&lt;/row&gt;...&lt;/lstfiltpay&gt;.
        /// A filter is visible when the user owns it (VUNAME equal) or another user of the same VP
        /// shares it (UTILISATION = 1). Filter type "2" matches the data type and category list
        /// against the selections of element natures 41 and 42. Type "3" matches the data type
        /// against nature 51. Both branches build a UNION of SELECTs ordered by label. UNION also
        /// removes duplicates, so a filter matched by several members appears once.
        /// </summary>
        public void GetFilterPay(ref ADODB.Command p_oCmd, ref System.Text.StringBuilder p_strXml, string p_strVpName, string p_strVuName, string p_strDataType, string p_strIdCatLst, string p_strFilterType)
        {
            System.Text.StringBuilder l_strSql = new System.Text.StringBuilder("", 2048);
            ADODB.Recordset l_objRsPattern = default;
            string[] l_arrCatSel= new string[] { };
            object TempVar = System.Reflection.Missing.Value;
            int i = 0;
            object TempVar2 = System.Reflection.Missing.Value;

            // All four text inputs are escaped before any use. p_strIdCatLst is escaped before it
            // is split, so each category piece already has its quotes doubled.
            p_strVpName = EscapeSqlStr(p_strVpName);
            p_strVuName = EscapeSqlStr(p_strVuName);
            p_strDataType = EscapeSqlStr(p_strDataType);
            p_strIdCatLst = EscapeSqlStr(p_strIdCatLst);

            // *****************************
            // familles de type Import/Export
            // *****************************
            if (string.Compare(p_strFilterType, "2") == 0)
            {

                // 1) recup les familles ALL
                l_strSql.Append("select FILTERPAY.IDFILTER,FILTERPAY.LIBELLE from FILTERPAY,ELEMENTPAY WHERE FILTERPAY.VUNAME = '");
                // First two UNION members: type-2 filters whose nature-41 element selection
                // contains the text (0), owned by this user or shared by another user of the same
                // VP.
                l_strSql.Append(p_strVuName);
                l_strSql.Append("' AND FILTERPAY.VPNAME = '");
                l_strSql.Append(p_strVpName);
                l_strSql.Append("' AND FILTERPAY.IDFILTER = ELEMENTPAY.IDFILTER AND ELEMENTPAY.NATURE = 41 ");
                l_strSql.Append(" AND ELEMENTPAY.SELECTION like '%(0)%'");
                l_strSql.Append(" AND FILTERPAY.TYPE = 2 ");
                l_strSql.Append(" ");
                l_strSql.Append(" UNION ");
                l_strSql.Append(" ");
                l_strSql.Append("select FILTERPAY.IDFILTER,FILTERPAY.LIBELLE from FILTERPAY,ELEMENTPAY WHERE FILTERPAY.VUNAME <> '");
                l_strSql.Append(p_strVuName);
                l_strSql.Append("' AND FILTERPAY.VPNAME = '");
                l_strSql.Append(p_strVpName);
                l_strSql.Append("' AND FILTERPAY.UTILISATION = 1 AND FILTERPAY.IDFILTER = ELEMENTPAY.IDFILTER ");
                l_strSql.Append(" AND ELEMENTPAY.NATURE = 41 AND ELEMENTPAY.SELECTION like '%(0)%'");
                l_strSql.Append(" AND FILTERPAY.TYPE = 2 ");

                // 2) recup les familles dont la selection != ALL
                if (!string.IsNullOrEmpty(p_strIdCatLst))
                {

                    l_strSql.Append(" UNION ");
                    // The category list is comma-separated, e.g. "5,7" gives two pieces. Empty
                    // pieces from ",," still add conditions with an empty category.
                    l_arrCatSel = p_strIdCatLst.Split(',');

                    l_strSql.Append("select FILTERPAY.IDFILTER,FILTERPAY.LIBELLE from ");
                    l_strSql.Append(" FILTERPAY LEFT OUTER JOIN ELEMENTPAY E1 ON E1.NATURE = 41 AND FILTERPAY.IDFILTER = E1.IDFILTER ");
                    l_strSql.Append(" LEFT OUTER JOIN ELEMENTPAY E2 ON E2.NATURE = 42 AND FILTERPAY.IDFILTER = E2.IDFILTER ");
                    // E1 must contain "(" + data type + ")". E2, the nature-42 element, must match
                    // one of the listed categories.
                    l_strSql.Append(" WHERE E1.SELECTION like '%("); l_strSql.Append(p_strDataType); l_strSql.Append(")%' AND (");

                    var loopTo = l_arrCatSel.GetLength(0) - 1;
                    for (i = 0; i <= loopTo; i++)
                    {
                        // The first category is written without a leading OR so the parenthesized
                        // group opens correctly. For "5,7" the group reads ( E2 like '%,5%' OR E2
                        // like '%(5%' OR E2 like '%,7%' OR E2 like '%(7%' ). The patterns have no
                        // closing delimiter, so they match any selection in which the category
                        // text starts right after a comma or an opening parenthesis.
                        if (i == 0)
                        {
                            l_strSql.Append(" E2.SELECTION like '%,"); l_strSql.Append(l_arrCatSel[i].ToString());
                            l_strSql.Append("%' ");
                            l_strSql.Append(" OR E2.SELECTION like '%("); l_strSql.Append(l_arrCatSel[i].ToString());
                            l_strSql.Append("%' ");

                        }
                        else
                        {
                            l_strSql.Append(" OR E2.SELECTION like '%,"); l_strSql.Append(l_arrCatSel[i].ToString());
                            l_strSql.Append("%' ");
                            l_strSql.Append(" OR E2.SELECTION like '%("); l_strSql.Append(l_arrCatSel[i].ToString());
                            l_strSql.Append("%' ");
                        }
                    }

                    // Same visibility rule as the first two members: owned by this user, or shared
                    // by another user of the same VP.
                    l_strSql.Append(") AND ( ( FILTERPAY.VUNAME = '");
                    l_strSql.Append(p_strVuName);
                    l_strSql.Append("' AND FILTERPAY.VPNAME = '");
                    l_strSql.Append(p_strVpName); l_strSql.Append("')");
                    l_strSql.Append(" OR (FILTERPAY.VUNAME <> '");
                    l_strSql.Append(p_strVuName);
                    l_strSql.Append("' AND FILTERPAY.VPNAME = '");
                    l_strSql.Append(p_strVpName);
                    l_strSql.Append("' AND FILTERPAY.UTILISATION = 1) )");
                    l_strSql.Append(" AND FILTERPAY.TYPE = 2 ");
                }
                // Always added, whether or not a category list was given: filters whose nature-41
                // selection matches the data type and that have no nature-42 element at all, so
                // they are not restricted by category.
                l_strSql.Append(" UNION ");
                l_strSql.Append("select FILTERPAY.IDFILTER,FILTERPAY.LIBELLE from ");
                l_strSql.Append(" FILTERPAY LEFT OUTER JOIN ELEMENTPAY E1 ON E1.NATURE = 41 AND FILTERPAY.IDFILTER = E1.IDFILTER ");
                l_strSql.Append(" LEFT OUTER JOIN ELEMENTPAY E2 ON E2.NATURE = 42 AND FILTERPAY.IDFILTER = E2.IDFILTER ");
                l_strSql.Append(" WHERE E1.SELECTION like '%("); l_strSql.Append(p_strDataType); l_strSql.Append(")%' AND E2.SELECTION is null");

                l_strSql.Append(" AND ( ( FILTERPAY.VUNAME = '");
                l_strSql.Append(p_strVuName);
                l_strSql.Append("' AND FILTERPAY.VPNAME = '");
                l_strSql.Append(p_strVpName); l_strSql.Append("')");
                l_strSql.Append(" OR (FILTERPAY.VUNAME <> '");
                l_strSql.Append(p_strVuName);
                l_strSql.Append("' AND FILTERPAY.VPNAME = '");
                l_strSql.Append(p_strVpName);
                l_strSql.Append("' AND FILTERPAY.UTILISATION = 1) )");
                l_strSql.Append(" AND FILTERPAY.TYPE = 2 ");



                // The ORDER BY applies to the whole UNION. LIBELLE is unqualified because only the
                // result column name is valid at that level.
                l_strSql.Append(" ORDER BY LIBELLE ASC");

            }
            // *****************************
            // familles de Type Transcodage
            // *****************************
            else if (string.Compare(p_strFilterType, "3") == 0)
            {


                // 1) recup les familles ALL
                l_strSql.Append("select FILTERPAY.IDFILTER,FILTERPAY.LIBELLE from FILTERPAY,ELEMENTPAY WHERE FILTERPAY.VUNAME = '");
                // Transcodage branch: type-3 filters whose nature-51 selection contains the data
                // type right after a comma or an opening parenthesis, first those owned by the
                // user, then those shared by others in the VP.
                l_strSql.Append(p_strVuName);
                l_strSql.Append("' AND FILTERPAY.VPNAME = '");
                l_strSql.Append(p_strVpName);
                l_strSql.Append("' AND FILTERPAY.TYPE = 3 AND FILTERPAY.IDFILTER = ELEMENTPAY.IDFILTER  AND ELEMENTPAY.NATURE = 51 ");
                l_strSql.Append("AND (");
                l_strSql.Append(" ELEMENTPAY.SELECTION like '%,"); l_strSql.Append(p_strDataType);
                l_strSql.Append("%' ");
                l_strSql.Append(" OR ELEMENTPAY.SELECTION like '%("); l_strSql.Append(p_strDataType);
                l_strSql.Append("%' )");

                l_strSql.Append(" UNION ");

                l_strSql.Append("select FILTERPAY.IDFILTER,FILTERPAY.LIBELLE from FILTERPAY,ELEMENTPAY WHERE FILTERPAY.VUNAME <> '");
                l_strSql.Append(p_strVuName);
                l_strSql.Append("' AND FILTERPAY.VPNAME = '");
                l_strSql.Append(p_strVpName);
                l_strSql.Append("' AND FILTERPAY.UTILISATION = 1 AND FILTERPAY.TYPE = 3 AND FILTERPAY.IDFILTER = ELEMENTPAY.IDFILTER  AND ELEMENTPAY.NATURE = 51 ");
                l_strSql.Append("AND (");
                l_strSql.Append(" ELEMENTPAY.SELECTION like '%,"); l_strSql.Append(p_strDataType);
                l_strSql.Append("%' ");
                l_strSql.Append(" OR ELEMENTPAY.SELECTION like '%("); l_strSql.Append(p_strDataType);
                l_strSql.Append("%' )");


                // Then type-3 filters with no nature-51 element at all. The LEFT OUTER JOIN plus
                // SELECTION is null keeps exactly those filters.
                l_strSql.Append(" UNION ");



                // 2) recup les familles ALL
                l_strSql.Append("select FILTERPAY.IDFILTER,FILTERPAY.LIBELLE from FILTERPAY LEFT OUTER JOIN ELEMENTPAY ON FILTERPAY.IDFILTER = ELEMENTPAY.IDFILTER  AND ELEMENTPAY.NATURE = 51 WHERE FILTERPAY.VUNAME = '");
                l_strSql.Append(p_strVuName);
                l_strSql.Append("' AND FILTERPAY.VPNAME = '");
                l_strSql.Append(p_strVpName);
                l_strSql.Append("' AND FILTERPAY.TYPE = 3 AND ELEMENTPAY.SELECTION is null");
                l_strSql.Append(" ");
                l_strSql.Append(" UNION ");
                l_strSql.Append(" ");
                l_strSql.Append("select FILTERPAY.IDFILTER,FILTERPAY.LIBELLE from FILTERPAY LEFT OUTER JOIN ELEMENTPAY ON FILTERPAY.IDFILTER = ELEMENTPAY.IDFILTER  AND ELEMENTPAY.NATURE = 51 WHERE FILTERPAY.VUNAME <> '");
                l_strSql.Append(p_strVuName);
                l_strSql.Append("' AND FILTERPAY.VPNAME = '");
                l_strSql.Append(p_strVpName);
                l_strSql.Append("' AND FILTERPAY.UTILISATION = 1 AND FILTERPAY.TYPE = 3 AND ELEMENTPAY.SELECTION is null");

                l_strSql.Append(" ORDER BY LIBELLE ASC");
            }

            // When p_strFilterType is neither "2" nor "3", l_strSql is still empty at this point.
            p_oCmd.CommandText = l_strSql.ToString();
            // Missing.Value is passed for the records-affected and parameters arguments. -1 leaves
            // the command type unspecified, so ADO works out how to interpret the text.
            l_objRsPattern = p_oCmd.Execute(out TempVar, ref TempVar2, -1);

            p_strXml.Append("<lstfiltpay>");
            while (!l_objRsPattern.EOF)
            {
                p_strXml.Append("<row><i>");
                p_strXml.Append(l_objRsPattern.Fields["IDFILTER"].Value.ToString());
                p_strXml.Append("</i><n><![CDATA[");
                // Labels go into CDATA sections so that &, < and > in a label need no entity
                // escaping, whereas the numeric id is written as plain text.
                p_strXml.Append(l_objRsPattern.Fields["LIBELLE"].Value.ToString());
                p_strXml.Append("]]></n></row>");
                l_objRsPattern.MoveNext();
            }
            p_strXml.Append("</lstfiltpay>");


            // The recordset is closed here on the normal path. An exception thrown earlier leaves
            // it open.
            l_objRsPattern.Close();
            l_objRsPattern = null;

        }



        /// <summary>
        /// Reads the fields of export model p_strModelId in IDELEMNT order and feeds three outputs.
        /// p_strXml gets one &lt;item i="XMLID"/&gt; per field. p_objField maps each field's output
        /// column name to its XMLID. p_strField gets the comma-separated FIELDNAME list, which is
        /// usable as a select list. The three outputs stay in the same order.
        /// </summary>
        public void FormatField(ref ADODB.Command p_oCmd, string p_strModelId, ref System.Collections.Hashtable p_objField, ref System.Text.StringBuilder p_strField, ref System.Text.StringBuilder p_strXml)
        {
            ADODB.Recordset l_objRsModel = null;
            System.Text.StringBuilder l_strSql = new System.Text.StringBuilder("", 512);
            object TempVar = System.Reflection.Missing.Value;
            int l_iCnt = 1;
            string l_strField = null;
            int l_iPos = 0;
            object TempVar2 = System.Reflection.Missing.Value;

            // The model id goes through EscapeSqlNum, so a non-numeric id yields PID =NULL and no
            // fields.
            l_strSql.Append("select XMLID,FIELDNAME from PATTERNEXPELMNT where PID =");
            l_strSql.Append(EscapeSqlNum(p_strModelId));
            l_strSql.Append(" ORDER BY IDELEMNT ASC");
            p_oCmd.CommandText = l_strSql.ToString();
            l_strSql = null;
            l_objRsModel = p_oCmd.Execute(out TempVar, ref TempVar2, -1);
            while (!l_objRsModel.EOF)
            {
                p_strXml.Append("<item i=\"");
                p_strXml.Append(l_objRsModel.Fields["XMLID"].Value);
                p_strXml.Append("\"/>");
                l_strField = l_objRsModel.Fields["FIELDNAME"].Value.ToString();
                // The hashtable key is the name the column will have in a result set. For "T.NAME
                // AS N" the key is "N". For "T.CODE" it is "CODE", taken from after the first dot.
                // For "CODE" it is "CODE" itself. The search is case-sensitive, so a lower-case "
                // as " falls through to the dot rule. A match at position 0 is also ignored.
                l_iPos = l_strField.IndexOf(" AS ");
                if (l_iPos > 0)
                {
                    // Hashtable.Add throws ArgumentException when two fields resolve to the same
                    // key, e.g. "A.CODE" and "B.CODE". The hashtable may already hold entries from
                    // the caller.
                    p_objField.Add(l_strField.Substring(l_iPos + 4), l_objRsModel.Fields["XMLID"].Value.ToString());
                }
                else
                {
                    l_iPos = l_strField.IndexOf('.');
                    if (l_iPos > 0)
                    {
                        p_objField.Add(l_strField.Substring(l_iPos + 1), l_objRsModel.Fields["XMLID"].Value.ToString());
                    }
                    else
                    {
                        p_objField.Add(l_strField, l_objRsModel.Fields["XMLID"].Value.ToString());
                    }
                }

                // The last field gets no trailing comma only when RecordCount gives the actual row
                // count. l_iCnt starts at 1, so with 3 rows the third one skips the comma.
                if (l_iCnt == l_objRsModel.RecordCount)
                {
                    p_strField.Append(l_strField);
                }
                else
                {
                    p_strField.Append(l_strField);
                    p_strField.Append(",");
                }
                l_iCnt = l_iCnt + 1;
                l_objRsModel.MoveNext();
            }

            l_objRsModel.Close();
            l_objRsModel = null;

        }

        /// <summary>
        /// Lists export models (PATTERNEXP) for a data type, user, VP and transfer type as
        /// &lt;lstmodpay&gt;&lt;row&gt;&lt;i&gt;PID&lt;/i&gt;&lt;n&gt;LABEL&lt;/n&gt;&lt;/row&gt;...&lt;/lstmodpay&gt;.
        /// The numeric arguments pass through EscapeSqlNum and the names through EscapeSqlStr.
        /// </summary>
        public void GetModelPay(ref ADODB.Command p_oCmd, ref System.Text.StringBuilder p_strXml, string p_strVpName, string p_strVuName, string p_strTypeData, string p_strTransType)
        {
            System.Text.StringBuilder l_strSql = new System.Text.StringBuilder("", 512);
            ADODB.Recordset l_objRsPattern = default;
            object TempVar = System.Reflection.Missing.Value;

            // Unlike GetFilterPay, this query has no shared-by-other-users branch: only the user's
            // own models (VUNAME equal) are returned, and the query has no ORDER BY.
            l_strSql.Append("SELECT PID,LABEL FROM PATTERNEXP WHERE TYPEDATA = ");
            l_strSql.Append(EscapeSqlNum(p_strTypeData));
            l_strSql.Append(" AND VUNAME = '");
            l_strSql.Append(EscapeSqlStr(p_strVuName));
            l_strSql.Append("'");
            l_strSql.Append(" AND VPNAME = '");
            l_strSql.Append(EscapeSqlStr(p_strVpName));
            l_strSql.Append("'");
            l_strSql.Append(" AND TYPETRANS = ");
            l_strSql.Append(EscapeSqlNum(p_strTransType));
            object TempVar2 = System.Reflection.Missing.Value;
            p_oCmd.CommandText = l_strSql.ToString();
            l_objRsPattern = p_oCmd.Execute(out TempVar, ref TempVar2, -1);

            p_strXml.Append("<lstmodpay>");
            while (!l_objRsPattern.EOF)
            {

                p_strXml.Append("<row><i>");
                p_strXml.Append(l_objRsPattern.Fields["PID"].Value.ToString());
                p_strXml.Append("</i><n><![CDATA[");
                p_strXml.Append(l_objRsPattern.Fields["LABEL"].Value.ToString());
                p_strXml.Append("]]></n></row>");
                l_objRsPattern.MoveNext();
            }
            p_strXml.Append("</lstmodpay>");

            l_objRsPattern.Close();
            l_objRsPattern = null;
        }
        /// <summary>
        /// Lists active RP_SCHEMA rows (ACTIF=1) for a transfer type and VP as
        /// &lt;lstschema&gt;&lt;row&gt;&lt;id&gt;IDSCH&lt;/id&gt;&lt;desc&gt;LIBELLE&lt;/desc&gt;&lt;/row&gt;...&lt;/lstschema&gt;.
        /// Its element names differ from those of the other list builders.
        /// </summary>
        public void GetLstSchemaRp(ref ADODB.Command p_oCmd, ref System.Text.StringBuilder p_strXml, string p_strVpName, string p_strVirType)
        {
            System.Text.StringBuilder l_strSql = new System.Text.StringBuilder("", 512);
            ADODB.Recordset l_objRsPattern = default;
            object TempVar = System.Reflection.Missing.Value;

            l_strSql.Append("select IDSCH,LIBELLE from RP_SCHEMA where ACTIF=1 and VIR_TYPE=");
            l_strSql.Append(EscapeSqlNum(p_strVirType));
            l_strSql.Append(" AND VPNAME = '");
            l_strSql.Append(EscapeSqlStr(p_strVpName));
            l_strSql.Append("'");
            object TempVar2 = System.Reflection.Missing.Value;
            p_oCmd.CommandText = l_strSql.ToString();
            l_objRsPattern = p_oCmd.Execute(out TempVar, ref TempVar2, -1);

            p_strXml.Append("<lstschema>");
            while (!l_objRsPattern.EOF)
            {

                p_strXml.Append("<row><id>");
                p_strXml.Append(l_objRsPattern.Fields["IDSCH"].Value.ToString());
                p_strXml.Append("</id><desc><![CDATA[");
                p_strXml.Append(l_objRsPattern.Fields["LIBELLE"].Value.ToString());
                p_strXml.Append("]]></desc></row>");
                l_objRsPattern.MoveNext();
            }
            p_strXml.Append("</lstschema>");

            l_objRsPattern.Close();
            l_objRsPattern = null;

        }

        /// <summary>
        /// Decides whether a selection is large enough, more than 50 references, for asynchronous
        /// processing. With p_strNbRefAll = "ALL" it also builds p_strIdListSql, the list of
        /// removed ids, and counts the selected rows in the database. Otherwise it only counts the
        /// 'µ'-separated pieces of p_strNbRef. In both cases p_arrNbRef receives the split array
        /// for the caller.
        /// </summary>
        public bool goAsyncMode(string p_strNbRefAll, string p_strNbRefRq, string p_strNbRefRmv, string p_strNbRef, ref System.Text.StringBuilder p_strIdListSql, ref string[] p_arrNbRef, ref ADODB.Command p_oCmd, string p_strTabName, string p_strIdName, string p_strSep = "", bool p_blnIsString = false)
        {

            bool goAsyncMode = false;
            object TempVar = System.Reflection.Missing.Value;
            object TempVar2 = System.Reflection.Missing.Value;
            // "ALL" mode: the selection is "everything returned by p_strNbRefRq" minus the entries
            // listed in p_strNbRefRmv.
            if (string.Compare(p_strNbRefAll, "ALL") == 0)
            {

                p_arrNbRef = p_strNbRefRmv.Split('µ');
                int i, j;
                var loopTo = p_arrNbRef.GetLength(0) - 1;
                // The loop starts at 1, so the text before the first 'µ' is never read. For
                // "xµid=12µid=15" only "id=12" and "id=15" are used.
                for (i = 1; i <= loopTo; i++)
                {
                    // The id is the text after the first '='. With no '=' IndexOf returns -1 and
                    // the Substring call takes the whole piece.
                    j = p_arrNbRef[i].IndexOf('=');
                    if (!p_blnIsString)
                    {
                        string l_strIdValue = p_arrNbRef[i].Substring(j + 1, p_arrNbRef[i].Length - 1 - j);
                        // Without a separator, ids are forced through EscapeSqlNum. With one, e.g.
                        // "'", they are quote-doubled and wrapped. For the example above this
                        // gives 12,15 or '12','15'. New ids are appended to whatever
                        // p_strIdListSql already holds.
                        l_strIdValue = string.IsNullOrEmpty(p_strSep) ? EscapeSqlNum(l_strIdValue) : EscapeSqlStr(l_strIdValue);
                        if (p_strIdListSql.Length == 0)
                        {
                            p_strIdListSql.Append(p_strSep);
                            p_strIdListSql.Append(l_strIdValue);
                            p_strIdListSql.Append(p_strSep);
                        }
                        else
                        {
                            p_strIdListSql.Append(",");
                            p_strIdListSql.Append(p_strSep);
                            p_strIdListSql.Append(l_strIdValue);
                            p_strIdListSql.Append(p_strSep);
                        }
                    }
                    else if ((p_strIdListSql.Length == 0))
                    {
                        p_strIdListSql.Append(p_strSep);
                        // With p_blnIsString the id text is a five-digit-per-character code that
                        // GetIdToStr turns back into the original string. Its quotes are then
                        // doubled before wrapping in p_strSep.
                        p_strIdListSql.Append(GetIdToStr(p_arrNbRef[i].Substring(j + 1, p_arrNbRef[i].Length - 1 - j)).Replace("'", "''"));
                        p_strIdListSql.Append(p_strSep);
                    }
                    else
                    {
                        p_strIdListSql.Append(",");
                        p_strIdListSql.Append(p_strSep);
                        p_strIdListSql.Append(GetIdToStr(p_arrNbRef[i].Substring(j + 1, p_arrNbRef[i].Length - 1 - j)).Replace("'", "''"));
                        p_strIdListSql.Append(p_strSep);
                    }
                }



                // With an empty p_strNbRefRq no count is run and the result stays false, even
                // though p_strIdListSql has been filled.
                if (!string.IsNullOrEmpty(p_strNbRefRq))
                {
                    System.Text.StringBuilder l_strSql = new System.Text.StringBuilder("", 4096);

                    l_strSql.Append(" select count(*) AS CNT from ");
                    l_strSql.Append(p_strTabName);
                    l_strSql.Append(" WHERE ");
                    l_strSql.Append(p_strIdName);
                    l_strSql.Append(" in (");
                    // p_strTabName, p_strIdName and p_strNbRefRq are inserted as written.
                    // p_strNbRefRq must therefore be a valid IN list or subquery.
                    l_strSql.Append(p_strNbRefRq);
                    l_strSql.Append(") ");

                    // Removed ids are excluded so only the rows that will really be processed are
                    // counted.
                    if (p_strIdListSql.Length != 0)
                    {
                        l_strSql.Append(" and ");
                        l_strSql.Append(p_strIdName);
                        l_strSql.Append(" not in (");
                        l_strSql.Append(p_strIdListSql.ToString());
                        l_strSql.Append(")");
                    }

                    // Without a command the count cannot run and synchronous mode is returned.
                    if (p_oCmd == null)
                    {
                        goAsyncMode = false;
                    }
                    else
                    {
                        p_oCmd.CommandText = l_strSql.ToString();
                        ADODB.Recordset l_objRs = p_oCmd.Execute(out TempVar, ref TempVar2, -1);
                        // The threshold is strict: a count of 50 stays synchronous, 51 switches to
                        // asynchronous. The count recordset is not closed here.
                        if (Conversions.ToLong(l_objRs.Fields[0].Value) > 50L)
                        {
                            goAsyncMode = true;
                        }
                        else
                        {
                            goAsyncMode = false;
                        }
                    }
                }
            }
            else
            {
                // The piece count includes the text before the first separator. For "aµbµc" the
                // array has 3 entries, and only an array of 51 or more entries returns true.
                p_arrNbRef = p_strNbRef.Split('µ');
                if (p_arrNbRef.GetLength(0) > 50)
                {
                    goAsyncMode = true;
                }
                else
                {
                    goAsyncMode = false;
                }
            }

            return goAsyncMode;
        }


        /// <summary>
        /// Returns the user's web language as a zero-based index: the stored NUMLGUETWEB value
        /// minus one. It returns 0 when the user has no row, or when the column is null or empty.
        /// </summary>
        public int GetUsrLang(string p_strVuName, ref ADODB.Command p_oCmd)
        {
            int GetUsrLang = default;
            System.Text.StringBuilder l_strPath = new System.Text.StringBuilder("", 512);
            ADODB.Recordset l_objRecordset = null;
            object TempVar = System.Reflection.Missing.Value;

            l_strPath.Append("SELECT NUMLGUETWEB FROM UTILS WHERE VUNAME = '");
            // Replace is called directly on the name, so a null p_strVuName throws here instead of
            // becoming an empty literal as with EscapeSqlStr.
            l_strPath.Append(p_strVuName.Replace("'", "''"));
            l_strPath.Append("'");
            object TempVar2 = System.Reflection.Missing.Value;
            p_oCmd.CommandText = l_strPath.ToString();
            l_objRecordset = p_oCmd.Execute(out TempVar, ref TempVar2, -1);
            if (!l_objRecordset.EOF)
            {
                if ((object)l_objRecordset.Fields["NUMLGUETWEB"].Value != System.DBNull.Value && !string.IsNullOrEmpty(l_objRecordset.Fields["NUMLGUETWEB"].Value.ToString()))
                {
                    // A stored 1 gives 0 and a stored 3 gives 2. A stored 0 would give -1.
                    GetUsrLang = Conversions.ToInteger(l_objRecordset.Fields["NUMLGUETWEB"].Value) - 1;
                }
                else
                {
                    GetUsrLang = 0;
                }
            }

            l_objRecordset.Close();
            l_objRecordset = null;
            l_strPath = null;
            return GetUsrLang;
        }


        /// <summary>
        /// Reads a yes/no setting from the profile object. Empty or missing values give
        /// p_blnValueDefaut, "NO" gives false and "YES" gives true. Any other value goes through VB
        /// boolean conversion, which accepts "True"/"False" and numeric text such as "0" or "1" and
        /// throws InvalidCastException otherwise. p_strServiceName and p_strDSN do not influence
        /// the lookup.
        /// </summary>
        public bool GetValueProfilEx(string p_strServiceName, string p_strDSN, string p_strProfilName, string p_strValueToFind, bool p_blnValueDefaut)
        {

            // The profile object is created on first use and kept in m_objProfil, so every later
            // call and all three overloads reuse the same instance.
            if (m_objProfil == null)
            {
                m_objProfil = new SERVEROBRLib.Profil();
            }

            object l_objValue = m_objProfil.GetValue(p_strProfilName, p_strValueToFind);
            bool GetValueProfilEx;
            if (l_objValue != null)
            {
                if (string.IsNullOrEmpty(l_objValue.ToString()))
                {
                    GetValueProfilEx = p_blnValueDefaut;
                }
                else if (Operators.CompareString(l_objValue.ToString(), "NO", false) == 0)
                {
                    GetValueProfilEx = false;
                }
                else if (Operators.CompareString(l_objValue.ToString(), "YES", false) == 0)
                {
                    GetValueProfilEx = true;
                }
                else
                {
                    GetValueProfilEx = Conversions.ToBoolean(l_objValue);
                }
            }
            else
            {
                GetValueProfilEx = p_blnValueDefaut;
            }

            l_objValue = null;
            return GetValueProfilEx;
        }

        /// <summary>
        /// Integer variant: empty or missing values give p_intValueDefaut. Anything else goes
        /// through Conversions.ToInteger, which throws InvalidCastException for text that is not
        /// numeric.
        /// </summary>
        public int GetValueProfilEx(string p_strServiceName, string p_strDSN, string p_strProfilName, string p_strValueToFind, int p_intValueDefaut)
        {

            if (m_objProfil == null)
            {
                m_objProfil = new SERVEROBRLib.Profil();
            }

            object l_objValue = m_objProfil.GetValue(p_strProfilName, p_strValueToFind);
            int GetValueProfilEx;
            if (l_objValue != null)
            {
                if (string.IsNullOrEmpty(l_objValue.ToString()))
                {
                    GetValueProfilEx = p_intValueDefaut;
                }
                else
                {
                    GetValueProfilEx = Conversions.ToInteger(l_objValue);
                }
            }
            else
            {
                GetValueProfilEx = p_intValueDefaut;
            }

            l_objValue = null;
            return GetValueProfilEx;
        }
        /// <summary>
        /// String variant: a missing or empty value gives p_strValueDefaut, any other value is
        /// returned as its string form.
        /// </summary>
        public string GetValueProfilEx(string p_strServiceName, string p_strDSN, string p_strProfilName, string p_strValueToFind, string p_strValueDefaut)
        {

            if (m_objProfil == null)
            {
                m_objProfil = new SERVEROBRLib.Profil();
            }

            object l_objValue = m_objProfil.GetValue(p_strProfilName, p_strValueToFind);
            string GetValueProfilEx;
            if (l_objValue != null)
            {
                if (string.IsNullOrEmpty(l_objValue.ToString()))
                {
                    GetValueProfilEx = p_strValueDefaut;
                }
                else
                {
                    GetValueProfilEx = Conversions.ToString(l_objValue);
                }
            }
            else
            {
                GetValueProfilEx = p_strValueDefaut;
            }

            l_objValue = null;
            return GetValueProfilEx;
        }

        /// <summary>
        /// Encrypt text and encode it in Base64
        /// </summary>
        public string TxtToBase64Enc(string p_strTxt)
        {

            string TxtToBase64Enc = "";
            // TripleDES takes only 16- or 24-byte keys, and Encoding.Unicode uses two bytes per
            // character. The key text must therefore be 8 or 12 characters long, and
            // Base64ToTxtEnc must use the same key and ECB mode to decrypt.
            var l_objTripleDES = new System.Security.Cryptography.TripleDESCryptoServiceProvider
            {
                Key = System.Text.Encoding.Unicode.GetBytes("CHANGEME"),
                Mode = System.Security.Cryptography.CipherMode.ECB
            };


            // Text is encrypted as UTF-16 bytes, two per character. A null p_strTxt makes GetBytes
            // throw ArgumentNullException.
            byte[] l_arrTextToEncrypt = System.Text.Encoding.Unicode.GetBytes(p_strTxt);

            byte[] l_arrTextEncrypt = null;

            if (l_arrTextToEncrypt.Length == 0)
            {
                TxtToBase64Enc = "";
            }
            else
            {
                // Default PKCS7 padding rounds the ciphertext up to whole 8-byte blocks. "AB" (4
                // bytes) becomes one 8-byte block, or 12 Base64 characters, and "ABCD" (8 bytes)
                // becomes 16 bytes because a full padding block is added.
                l_arrTextEncrypt = l_objTripleDES.CreateEncryptor().TransformFinalBlock(l_arrTextToEncrypt, 0, l_arrTextToEncrypt.Length);
                TxtToBase64Enc = System.Convert.ToBase64String(l_arrTextEncrypt);
            }

            l_arrTextToEncrypt = null;
            l_arrTextEncrypt = null;
            l_objTripleDES = null;
            return TxtToBase64Enc;
        }

        /// <summary>
        /// Reverses TxtToBase64Enc: Base64-decode, TripleDES-decrypt with the same key and mode,
        /// then read the bytes as UTF-16. An empty input returns "". A null input throws on
        /// .Length, and invalid Base64 throws FormatException.
        /// </summary>
        public string Base64ToTxtEnc(string p_strTxt)
        {
            string Base64ToTxtEnc = "";
            if (p_strTxt.Length == 0)
            {
                Base64ToTxtEnc = "";
            }
            else
            {
                var l_objTripleDES = new System.Security.Cryptography.TripleDESCryptoServiceProvider
                {
                    Key = System.Text.Encoding.Unicode.GetBytes("CHANGEME"),
                    Mode = System.Security.Cryptography.CipherMode.ECB
                };
                byte[] l_arrTextDecrypt = System.Convert.FromBase64String(p_strTxt);
                Base64ToTxtEnc = System.Text.Encoding.Unicode.GetString(l_objTripleDES.CreateDecryptor().TransformFinalBlock(l_arrTextDecrypt, 0, l_arrTextDecrypt.Length));
                l_arrTextDecrypt = null;
                l_objTripleDES = null;
            }
            return Base64ToTxtEnc;
        }

        /// <summary>
        /// Base64 of the UTF-16LE bytes of the text, without encryption. "A" gives bytes 41 00,
        /// which encode to "QQA=". An empty string gives "".
        /// </summary>
        public string TxtToBase64(string p_strTxt)
        {
            string TxtToBase64 = "";
            byte[] l_arrTextToEncrypt = System.Text.Encoding.Unicode.GetBytes(p_strTxt);

            if (l_arrTextToEncrypt.Length == 0)
            {
                TxtToBase64 = "";
            }
            else
            {
                TxtToBase64 = System.Convert.ToBase64String(l_arrTextToEncrypt);
            }

            l_arrTextToEncrypt = null;

            return TxtToBase64;
        }

        /// <summary>
        /// Inverse of TxtToBase64: decodes Base64 and reads the bytes as UTF-16LE, so "QQA=" gives
        /// "A". It does not read Base64 produced from UTF-8 text.
        /// </summary>
        public string Base64ToTxt(string p_strTxt)
        {
            string Base64ToTxt = "";
            if (p_strTxt.Length == 0)
            {
                Base64ToTxt = "";
            }
            else
            {
                Base64ToTxt = System.Text.Encoding.Unicode.GetString(System.Convert.FromBase64String(p_strTxt));
            }
            return Base64ToTxt;
        }
        /// <summary>
        /// Same as TxtToBase64 but with UTF-8 bytes, so "A" gives "QQ==" instead of "QQA=". The two
        /// encodings are not interchangeable.
        /// </summary>
        public string JsonToBase64(string p_strTxt)
        {
            string JsonToBase64 = "";
            byte[] l_arrTextToEncrypt = System.Text.Encoding.UTF8.GetBytes(p_strTxt);

            if (l_arrTextToEncrypt.Length == 0)
            {
                JsonToBase64 = "";
            }
            else
            {
                JsonToBase64 = System.Convert.ToBase64String(l_arrTextToEncrypt);
            }

            l_arrTextToEncrypt = null;

            return JsonToBase64;
        }

        /// <summary>
        /// Inverse of JsonToBase64: decodes Base64 and reads the bytes as UTF-8. Empty input gives
        /// "", and null input throws on .Length.
        /// </summary>
        public string Base64ToJson(string p_strTxt)
        {
            string Base64ToJson = "";
            if (p_strTxt.Length == 0)
            {
                Base64ToJson = "";
            }
            else
            {
                Base64ToJson = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(p_strTxt));
            }
            return Base64ToJson;
        }
        /// <summary>
        /// Replaces the five XML special characters with entities, so values can go into element
        /// text or attribute values. "a&lt;b &amp; 'c'" becomes "a&amp;lt;b &amp;amp;
        /// &amp;apos;c&amp;apos;". Other characters are copied unchanged, and a null input throws
        /// on ToCharArray.
        /// </summary>
        public string XmlEncode(string p_strData)
        {
            char[] l_objString;
            int l_iCnt;

            System.Text.StringBuilder aResult = new System.Text.StringBuilder("", 4096);

            l_objString = p_strData.ToCharArray();

            var loopTo = l_objString.GetLength(0) - 1;
            for (l_iCnt = 0; l_iCnt <= loopTo; l_iCnt++)
            {
                if (l_objString[l_iCnt] == '&')
                {
                    aResult.Append("&amp;");
                }
                else if (l_objString[l_iCnt] == '<')
                {
                    aResult.Append("&lt;");
                }
                else if (l_objString[l_iCnt] == '>')
                {
                    aResult.Append("&gt;");
                }
                else if (l_objString[l_iCnt] == '\'')
                {
                    aResult.Append("&apos;");
                }
                else if (l_objString[l_iCnt] == '"')
                {
                    aResult.Append("&quot;");
                }
                else
                {
                    aResult.Append(l_objString[l_iCnt]);
                }
            }

            return aResult.ToString();
        }
        public string GetStrToId(string p_strW)
        {
            int i;
            int l_intIdChar;
            string l_strResult = "";
            string l_strComplete;
            if (!string.IsNullOrEmpty(p_strW))
            {
                var loopTo = p_strW.Length - 1;
                l_strResult = "";
                // Each character becomes its code plus 32768 minus 32, written in decimal. Codes 0
                // to 65535 map to 32736 to 98271, so every character yields exactly five digits.
                // "A" (65) becomes "32801" and "AB" becomes "3280132802". GetIdToStr relies on
                // this fixed width.
                for (i = 0; i <= loopTo; i++)
                {


                    // convert the character to MS
                    l_intIdChar = unchecked(Convert.ToInt32(p_strW[i]) + 32768 - 32);

                    // StrComp signifie que le format de l'identifiant doit toujours étre sur 5 caracteres.
                    if (l_intIdChar < 10)
                    {
                        l_strComplete = "0000" + l_intIdChar;

                    }
                    else if ((l_intIdChar >= 10 & l_intIdChar < 100))
                    {
                        l_strComplete = "000" + l_intIdChar;

                    }
                    else if ((l_intIdChar >= 100 & l_intIdChar < 1000))
                    {
                        l_strComplete = "00" + l_intIdChar;

                    }
                    else if ((l_intIdChar >= 1000 & l_intIdChar < 10000))
                    {
                        l_strComplete = "0" + l_intIdChar;

                    }
                    else
                    {
                        l_strComplete = l_intIdChar.ToString();
                    }

                    // convert the character to MS
                    if (string.Compare(l_strResult, "", false) == 0)
                    {
                        l_strResult = l_strComplete;
                    }
                    else
                    {
                        l_strResult = l_strResult + l_strComplete;
                    }
                }
            }
            return l_strResult;
        }

        /// <summary>
        /// Inverse of GetStrToId: reads the id five digits at a time and subtracts 32768 minus 32
        /// from each group to get back the character code.
        /// </summary>
        public string GetIdToStr(string p_strId)
        {
            int i;
            string l_strResult = "";
            if (!string.IsNullOrEmpty(p_strId))
            {
                var loopTo = p_strId.Length - 1;
                l_strResult = "";
                for (i = 0; i <= loopTo; i = i + 5)
                {
                    if (string.Compare(l_strResult, "", false) == 0)
                    {
                        // "32801" gives 32801 + 32 - 32768 = 65, the character 'A'. The length
                        // must be a multiple of five, otherwise Substring throws
                        // ArgumentOutOfRangeException on the last short group. Non-digit text
                        // makes Convert.ToInt64 throw FormatException.
                        l_strResult = Conversions.ToString(Convert.ToChar(unchecked((long)(Convert.ToInt64(p_strId.Substring(i, 5)) + 32L - 32768L))));
                    }
                    else
                    {
                        l_strResult += Conversions.ToString(Convert.ToChar(unchecked((long)(Convert.ToInt64(p_strId.Substring(i, 5)) + 32L - 32768L))));
                    }
                }
            }
            return l_strResult;
        }
        /// <summary>
        /// Loads every column of the PAYBATCH row with the given id into p_oRS. The id is a long,
        /// so it goes into the SQL without escaping.
        /// </summary>
        public void GetBatchInfo(long p_lngIdBatch, ref ADODB.Command p_oCmd, ref ADODB.Recordset p_oRS)
        {
            System.Text.StringBuilder l_strSql = new System.Text.StringBuilder("", 256);
            object TempVar = System.Reflection.Missing.Value;
            object TempVar2 = System.Reflection.Missing.Value;

            l_strSql.Append("SELECT * FROM PAYBATCH WHERE IDBATCH =");
            l_strSql.Append(p_lngIdBatch.ToString());
            p_oCmd.CommandText = l_strSql.ToString();
            l_strSql.Remove(0, l_strSql.Length);
            // The recordset is handed to the caller through the ref argument and left open, so
            // closing it is up to the caller.
            p_oRS = p_oCmd.Execute(out TempVar, ref TempVar2, -1);
            l_strSql = null;
        }

        /// <summary>
        /// For "PAYE" returns select-list expressions that take each beneficiary column from
        /// BENEF_TMP when VIR.IS_PAYE_TIERS_OCC = 1 and from BENEF otherwise. It is meant for a
        /// query with a VIR alias and the joins built by GetLeftOuterJoinBenefInfo. Any other
        /// value, including "paye" in lower case, returns "".
        /// </summary>
        public string GetFieldBenefInfo(string l_strWho)
        {
            // renvoie BENEF_COUNTRY, BENEF_TOWN, BENEF_BANK_NAME, BENEF_BANK_COUNTRY, BENEF_BANK_TOWN, BENEF_BIC_CODE, BENEF_RIB_TYPE, BENEF_LABEL, BENEF_RIB

            System.Text.StringBuilder l_strFieldBenef= new System.Text.StringBuilder("",512);

            if(string.Compare(l_strWho,"PAYE")==0)
                {
                l_strFieldBenef.Append("case when VIR.IS_PAYE_TIERS_OCC=1 then BENEF_TMP.BENEF_COUNTRY  else BENEF.BENEF_COUNTRY end as BENEF_COUNTRY,");
                l_strFieldBenef.Append("case when VIR.IS_PAYE_TIERS_OCC=1 then BENEF_TMP.BENEF_TOWN  else BENEF.BENEF_TOWN end as BENEF_TOWN,");
                l_strFieldBenef.Append("case when VIR.IS_PAYE_TIERS_OCC=1 then BENEF_TMP.BENEF_BANK_NAME  else BENEF.BENEF_BANK_NAME end as BENEF_BANK_NAME,");
                l_strFieldBenef.Append("case when VIR.IS_PAYE_TIERS_OCC=1 then BENEF_TMP.BENEF_BANK_COUNTRY  else BENEF.BENEF_BANK_COUNTRY end as BENEF_BANK_COUNTRY,");
                l_strFieldBenef.Append("case when VIR.IS_PAYE_TIERS_OCC=1 then BENEF_TMP.BENEF_BANK_TOWN  else BENEF.BENEF_BANK_TOWN end as BENEF_BANK_TOWN,");
                l_strFieldBenef.Append("case when VIR.IS_PAYE_TIERS_OCC=1 then BENEF_TMP.BENEF_BIC_CODE  else BENEF.BENEF_BIC_CODE end as BENEF_BIC_CODE,");
                l_strFieldBenef.Append("case when VIR.IS_PAYE_TIERS_OCC=1 then BENEF_TMP.BENEF_RIB_TYPE  else BENEF.BENEF_RIB_TYPE end as BENEF_RIB_TYPE,");
                l_strFieldBenef.Append("case when VIR.IS_PAYE_TIERS_OCC=1 then BENEF_TMP.BENEF_LABEL  else BENEF.BENEF_LABEL end as BENEF_LABEL,");
                l_strFieldBenef.Append("case when VIR.IS_PAYE_TIERS_OCC=1 then BENEF_TMP.BENEF_RIB  else BENEF.BENEF_RIB end as BENEF_RIB");
                }

            return l_strFieldBenef.ToString();
        }

/// <summary>
/// For "PAYE" returns the two LEFT OUTER JOINs that GetFieldBenefInfo's expressions read from.
/// Outer joins keep the VIR row even when no beneficiary matches, in which case those columns are
/// null.
/// </summary>
public string GetLeftOuterJoinBenefInfo(string l_strWho, short p_iCpType)
        {
            // renvoie les jointures sur BENEF et BENEF_TMP

            System.Text.StringBuilder l_strFieldBenef = new System.Text.StringBuilder("",512);

            if (string.Compare(l_strWho,"PAYE")==0)
            {
                l_strFieldBenef.Append(" left outer join BENEF on VIR.PAYE=BENEF.BENEF_NAME ");
                // p_iCpType selects the VP column for the BENEF match: 1 uses VIR.VPNAME, any
                // other value uses VIR.PAYEUR.
                if (p_iCpType != 1)
                {
                    l_strFieldBenef.Append(" and VIR.PAYEUR=BENEF.VPNAME ");
                }
                else
                {
                    l_strFieldBenef.Append(" and VIR.VPNAME=BENEF.VPNAME ");
                }
                // BENEF_TMP rows are tied to the specific transfer through IDTRSVIRPROD as well as
                // to the payee name.
                l_strFieldBenef.Append(" left outer join BENEF_TMP on VIR.PAYE=BENEF_TMP.BENEF_NAME and VIR.IDTRSVIR=BENEF_TMP.IDTRSVIRPROD");
            }

            return l_strFieldBenef.ToString();
        }

    }
}

/*
 * Reads one page of sanctions identity entries from DTSAFOFACSDNENTRY and turns each row into an
 * OfacIdentity. Child tables (programs and, on request, birth data, nationalities, citizenships,
 * IDs, aliases and addresses) are folded into single columns by correlated subqueries that join
 * values with 'µ'. Both a LISTAGG form and a STUFF/FOR XML PATH form are built, chosen by
 * IsOracleConnection, so the same C# parsing works on either database. The SELECT is then wrapped
 * as derived table T, so filters can use column aliases. An optional COUNT query runs first, then
 * a ROW_NUMBER query limited to the requested page.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Xml.Xsl;
using System.Xml.XPath;
using ADODB;
using UMAPILib;
using System.Text.RegularExpressions;
using System.Globalization;
using System.IO.Compression;
using SevenZip;

namespace SELLATOR
{
    public partial class OfficialExclude
    {
        /// <summary>
        /// Returns the rows of page currentPage (1-based) of size pageSize. p_itotalRecords is
        /// written only when p_oParams.bGetCount is set, and only if the count query returns a row;
        /// otherwise the caller's value stays as it was.
        /// </summary>
        public static List<OfacIdentity> OfacIdentityList(UMAPIUser p_oLoggedUser, Ofacsqlparams p_oParams, ref int p_itotalRecords)
        {
            List<OfacIdentity> itemList = new List<OfacIdentity>();
            ADODB.Connection conn = new ADODB.Connection();
            ADODB.Command cmd = new ADODB.Command();
            ADODB.Recordset rst = new ADODB.Recordset();
            // Receives the affected-record count from each Execute call; the method does not read
            // it afterwards.
            object cnt = Type.Missing;

            // Always-true starting condition, so every filter below can start with " AND " and
            // still form valid SQL when it is the first one applied.
            string sqlwhere = "ID IS NOT NULL";

            try
            {
                // The user's culture, used later only to format dates with the short "d" pattern.
                System.Globalization.CultureInfo ci = p_oLoggedUser.GetUserLanguageCulture();

                // The connection string comes from the logged user; empty user id and password
                // leave credentials to that string.
                conn.Open(p_oLoggedUser.ActiveConnection, String.Empty, String.Empty, (int)ConnectOptionEnum.adConnectUnspecified);

                cmd.ActiveConnection = conn;

                // Joins all PROGRAM rows of the same SDNUID and LIST into one string. In the STUFF
                // form each value is prefixed with 'µ' and STUFF removes the first character, so
                // "µAµB" becomes "AµB". With no program rows the subquery yields NULL and the item
                // gets a null program list.
                string subQueryItemList = p_oLoggedUser.IsOracleConnection() ? "(SELECT LISTAGG(PROGRAM, N'µ') FROM DTSAFOFACSDNPROGRAMLIST P WHERE P.SDNUID = E.SDNUID AND P.LIST = E.LIST)" : "(SELECT STUFF((SELECT N'µ' + PROGRAM FROM DTSAFOFACSDNPROGRAMLIST P WHERE P.SDNUID = E.SDNUID AND P.LIST = E.LIST FOR XML PATH('')), 1, 1, ''))";

                // CONCAT is nested two arguments at a time, which is the form both dialects
                // accept. NAME is "LASTNAME FIRSTNAME" and is trimmed when read, which removes the
                // space left when either part is empty.
                string sql = String.Format("SELECT E.SDNUID AS ID, CONCAT(E.LASTNAME, CONCAT(N' ', E.FIRSTNAME)) AS NAME, E.SDNTYPE AS TYPE, {0} AS PROGRAM, E.LIST AS LIST", subQueryItemList);

                if (p_oParams.filter != null)
                {
                    if (p_oParams.filter.searchinfos)
                    {
                        // Dates are rendered as yyyy-MM-dd text in both dialects (style 20 cut to
                        // 10 characters, or the 'YYYY-MM-DD' mask), because the reader parses
                        // exactly that pattern.
                        string subQueryBirthdate = p_oLoggedUser.IsOracleConnection() ? "(SELECT LISTAGG(TO_NCHAR(DATEOFBIRTH, 'YYYY-MM-DD'), N'µ') FROM DTSAFOFACSDNDATEOFBIRTHLIST D WHERE D.SDNUID = E.SDNUID AND D.LIST = E.LIST)" : "(SELECT STUFF((SELECT N'µ' + CONVERT(VARCHAR(10), DATEOFBIRTH, 20) FROM DTSAFOFACSDNDATEOFBIRTHLIST D WHERE D.SDNUID = E.SDNUID AND D.LIST = E.LIST FOR XML PATH('')), 1, 1, ''))";
                        string subQueryBirthplace = p_oLoggedUser.IsOracleConnection() ? "(SELECT LISTAGG(PLACEOFBIRTH, N'µ') FROM DTSAFOFACSDNPLACEOFBIRTHLIST P WHERE P.SDNUID = E.SDNUID AND P.LIST = E.LIST)" : "(SELECT STUFF((SELECT N'µ' + PLACEOFBIRTH FROM DTSAFOFACSDNPLACEOFBIRTHLIST P WHERE P.SDNUID = E.SDNUID AND P.LIST = E.LIST FOR XML PATH('')), 1, 1, ''))";
                        string subQueryNationality = p_oLoggedUser.IsOracleConnection() ? "(SELECT LISTAGG(COUNTRY, N'µ') FROM DTSAFOFACSDNNATLIST N WHERE N.SDNUID = E.SDNUID AND N.LIST = E.LIST)" : "(SELECT STUFF((SELECT N'µ' + COUNTRY FROM DTSAFOFACSDNNATLIST N WHERE N.SDNUID = E.SDNUID AND N.LIST = E.LIST FOR XML PATH('')), 1, 1, ''))";
                        string subQueryCitizenship = p_oLoggedUser.IsOracleConnection() ? "(SELECT LISTAGG(COUNTRY, N'µ') FROM DTSAFOFACSDNCITIZLIST C WHERE C.SDNUID = E.SDNUID AND C.LIST = E.LIST)" : "(SELECT STUFF((SELECT N'µ' + COUNTRY FROM DTSAFOFACSDNCITIZLIST C WHERE C.SDNUID = E.SDNUID AND C.LIST = E.LIST FOR XML PATH('')), 1, 1, ''))";
                        // Each ID row becomes five '~'-separated fields in a fixed order: type,
                        // number, country, issue date, expiration date. A NULL field is replaced
                        // by the _NULL_ marker so positions never shift when the reader splits on
                        // '~'.
                        string subQueryIdList = p_oLoggedUser.IsOracleConnection() ? "(SELECT LISTAGG(CASE WHEN IDTYPE IS NULL THEN N'" + _NULL_ + "' ELSE IDTYPE END || N'~' || CASE WHEN IDNUMBER IS NULL THEN N'" + _NULL_ + "' ELSE IDNUMBER END || N'~' || CASE WHEN IDCOUNTRY IS NULL THEN N'" + _NULL_ + "' ELSE IDCOUNTRY END || N'~' || CASE WHEN ISSUEDATE IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(ISSUEDATE, 'YYYY-MM-DD') END || N'~' || CASE WHEN EXPIRATIONDATE IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(EXPIRATIONDATE, 'YYYY-MM-DD') END, N'µ') FROM DTSAFOFACSDNIDLIST I WHERE I.SDNUID = E.SDNUID AND I.LIST = E.LIST)" : "(SELECT STUFF((SELECT N'µ' + CASE WHEN IDTYPE IS NULL THEN N'" + _NULL_ + "' ELSE IDTYPE END + N'~' + CASE WHEN IDNUMBER IS NULL THEN N'" + _NULL_ + "' ELSE IDNUMBER END + N'~' + CASE WHEN IDCOUNTRY IS NULL THEN N'" + _NULL_ + "' ELSE IDCOUNTRY END + N'~' + CASE WHEN ISSUEDATE IS NULL THEN N'" + _NULL_ + "' ELSE CONVERT(VARCHAR(10), ISSUEDATE, 20) END + N'~' + CASE WHEN EXPIRATIONDATE IS NULL THEN N'" + _NULL_ + "' ELSE CONVERT(VARCHAR(10), EXPIRATIONDATE, 20) END FROM DTSAFOFACSDNIDLIST I WHERE I.SDNUID = E.SDNUID AND I.LIST = E.LIST FOR XML PATH('')), 1, 1, ''))";
                        string subQueryAliaslist = p_oLoggedUser.IsOracleConnection() ? "(SELECT LISTAGG(CASE WHEN SDNTYPE IS NULL THEN N'" + _NULL_ + "' ELSE SDNTYPE END || N'~' || CASE WHEN CATEGORY IS NULL THEN N'" + _NULL_ + "' ELSE CATEGORY END || N'~' || CASE WHEN LASTNAME IS NULL THEN N'" + _NULL_ + "' ELSE LASTNAME END || N'~' || CASE WHEN FIRSTNAME IS NULL THEN N'" + _NULL_ + "' ELSE FIRSTNAME END, N'µ') FROM DTSAFOFACSDNALIASLIST A WHERE A.SDNUID = E.SDNUID AND A.LIST = E.LIST)" : "(SELECT STUFF((SELECT N'µ' + CASE WHEN SDNTYPE IS NULL THEN N'" + _NULL_ + "' ELSE SDNTYPE END + N'~' + CASE WHEN CATEGORY IS NULL THEN N'" + _NULL_ + "' ELSE CATEGORY END + N'~' + CASE WHEN LASTNAME IS NULL THEN N'" + _NULL_ + "' ELSE LASTNAME END + N'~' + CASE WHEN FIRSTNAME IS NULL THEN N'" + _NULL_ + "' ELSE FIRSTNAME END FROM DTSAFOFACSDNALIASLIST A WHERE A.SDNUID = E.SDNUID AND A.LIST = E.LIST FOR XML PATH('')), 1, 1, ''))";
                        // Same scheme with five fields: address, city, state, postal code,
                        // country. Only ADDRESS1 decides whether the marker is used; when it is
                        // present, ADDRESS2 and ADDRESS3 are appended with spaces.
                        string subQueryAddresslist = p_oLoggedUser.IsOracleConnection() ? "(SELECT LISTAGG(CASE WHEN ADDRESS1 IS NULL THEN N'" + _NULL_ + "' ELSE CONCAT(ADDRESS1, CONCAT(N' ', CONCAT(ADDRESS2, CONCAT(N' ', ADDRESS3)))) END || N'~' || CASE WHEN CITY IS NULL THEN N'" + _NULL_ + "' ELSE CITY END || N'~' || CASE WHEN STATEORPROVINCE IS NULL THEN N'" + _NULL_ + "' ELSE STATEORPROVINCE END || N'~' || CASE WHEN POSTALCODE IS NULL THEN N'" + _NULL_ + "' ELSE POSTALCODE END || N'~' || CASE WHEN COUNTRY IS NULL THEN N'" + _NULL_ + "' ELSE COUNTRY END, N'µ') FROM DTSAFOFACSDNADDRESSLIST A WHERE A.SDNUID = E.SDNUID AND A.LIST = E.LIST)" : "(SELECT STUFF((SELECT N'µ' + CASE WHEN ADDRESS1 IS NULL THEN N'" + _NULL_ + "' ELSE CONCAT(ADDRESS1, CONCAT(N' ', CONCAT(ADDRESS2, CONCAT(N' ', ADDRESS3)))) END + N'~' + CASE WHEN CITY IS NULL THEN N'" + _NULL_ + "' ELSE CITY END + N'~' + CASE WHEN STATEORPROVINCE IS NULL THEN N'" + _NULL_ + "' ELSE STATEORPROVINCE END + N'~' + CASE WHEN POSTALCODE IS NULL THEN N'" + _NULL_ + "' ELSE POSTALCODE END + N'~' + CASE WHEN COUNTRY IS NULL THEN N'" + _NULL_ + "' ELSE COUNTRY END FROM DTSAFOFACSDNADDRESSLIST A WHERE A.SDNUID = E.SDNUID AND A.LIST = E.LIST FOR XML PATH('')), 1, 1, ''))";

                        // These extra columns exist only when searchinfos is true; the reading
                        // loop checks the same flag before touching them, so both checks must stay
                        // in step.
                        sql += String.Format(", E.TITLE, E.LASTNAME, E.FIRSTNAME, {0} AS BIRTHDATE, {1} AS BIRTHPLACE, {2} AS NATIONALITY, {3} AS CITIZENSHIP, E.REMARKS, E.PUBLISHDATE, {4} AS IDLIST, {5} AS ALIASLIST, {6} AS ADDRESSLIST", subQueryBirthdate, subQueryBirthplace, subQueryNationality, subQueryCitizenship, subQueryIdList, subQueryAliaslist, subQueryAddresslist);
                    }

                    // Replaces the starting condition instead of appending, so this test must stay
                    // ahead of the others; a later filter appended before it would be lost.
                    if (p_oParams.filter.searchid != null)
                        sqlwhere = String.Format(" ID = N'{0}'", p_oParams.filter.searchid.Replace("'", "''"));

                    if (p_oParams.filter.searchtype != null)
                        sqlwhere += String.Format(" AND TYPE = N'{0}'", p_oParams.filter.searchtype.Replace("'", "''"));

                    // Matches against the joined 'µ' string, so a value matches if it appears
                    // inside any program name.
                    if (p_oParams.filter.searchprogram != null)
                        sqlwhere += String.Format(" AND PROGRAM LIKE N'%{0}%'", p_oParams.filter.searchprogram.Replace("'", "''"));

                    if (p_oParams.filter.searchlist != null)
                        sqlwhere += String.Format(" AND LIST = N'{0}'", p_oParams.filter.searchlist.Replace("'", "''"));

                    // The EXISTS subqueries refer to ID and T.LIST, which resolve only because the
                    // WHERE clause is applied to the wrapped query aliased T. Country is an exact
                    // match, while name, ID number, address, state and city below use substring
                    // LIKE.
                    if (p_oParams.filter.searchcountry != null)
                        sqlwhere += String.Format(" AND EXISTS (SELECT 1 FROM DTSAFOFACSDNADDRESSLIST A WHERE A.SDNUID = ID AND A.LIST = T.LIST AND A.COUNTRY = N'{0}')", p_oParams.filter.searchcountry.Replace("'", "''"));
                        
                    // A name filter matches either the entry's own "LAST FIRST" name or any of its
                    // aliases built the same way.
                    if (p_oParams.filter.searchname != null)
                        sqlwhere += String.Format(" AND (NAME LIKE N'%{0}%' OR EXISTS (SELECT 1 FROM DTSAFOFACSDNALIASLIST A WHERE A.SDNUID = ID AND A.LIST = T.LIST AND CONCAT(A.LASTNAME, CONCAT(N' ', A.FIRSTNAME)) LIKE N'%{0}%'))", p_oParams.filter.searchname.Replace("'", "''"));

                    if (p_oParams.filter.searchidnumber != null)
                        sqlwhere += String.Format(" AND EXISTS (SELECT 1 FROM DTSAFOFACSDNIDLIST I WHERE I.SDNUID = ID AND I.LIST = T.LIST AND I.IDNUMBER LIKE N'%{0}%')", p_oParams.filter.searchidnumber.Replace("'", "''"));

                    if (p_oParams.filter.searchaddress != null)
                        sqlwhere += String.Format(" AND EXISTS (SELECT 1 FROM DTSAFOFACSDNADDRESSLIST A WHERE A.SDNUID = ID AND A.LIST = T.LIST AND CONCAT(A.ADDRESS1, CONCAT(N' ', CONCAT(A.ADDRESS2, CONCAT(N' ', A.ADDRESS3)))) LIKE N'%{0}%')", p_oParams.filter.searchaddress.Replace("'", "''"));

                    if (p_oParams.filter.searchstate != null)
                        sqlwhere += String.Format(" AND EXISTS (SELECT 1 FROM DTSAFOFACSDNADDRESSLIST A WHERE A.SDNUID = ID AND A.LIST = T.LIST AND A.STATEORPROVINCE LIKE N'%{0}%')", p_oParams.filter.searchstate.Replace("'", "''"));

                    if (p_oParams.filter.searchcity != null)
                        sqlwhere += String.Format(" AND EXISTS (SELECT 1 FROM DTSAFOFACSDNADDRESSLIST A WHERE A.SDNUID = ID AND A.LIST = T.LIST AND A.CITY LIKE N'%{0}%')", p_oParams.filter.searchcity.Replace("'", "''"));
                }

                // No WHERE here: every filter is applied by the outer queries that wrap this
                // statement as T.
                sql += " FROM DTSAFOFACSDNENTRY E";

                object parameters = Type.Missing;
                // The count uses the same inner query and filters as the page query, so the total
                // matches the rows that paging can reach.
                if (p_oParams.bGetCount)
                {
                    cmd.CommandText = String.Format("SELECT COUNT(*) AS NB FROM ({0}) T WHERE {1}", sql, sqlwhere);
                    rst = cmd.Execute(out cnt, ref parameters, (int)CommandTypeEnum.adCmdUnspecified);
                    if (!rst.EOF)
                        p_itotalRecords = Convert.ToInt32(rst["NB"]);
                    rst.Close();
                    rst = null;
                }

                // A sort column is used only if it looks like a plain identifier; anything else,
                // including null, falls back to ID. Any sortOrder other than "DESC"
                // (case-insensitive) sorts ascending.
                string sortColumn = (p_oParams.sortedColumn != null && Regex.IsMatch(p_oParams.sortedColumn, @"^[A-Za-z_][A-Za-z0-9_]*$")) ? p_oParams.sortedColumn : "ID";
                string sortDirection = "DESC".Equals(p_oParams.sortOrder, StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
                string sqlorder = String.Format("{0} {1}", sortColumn, sortDirection);
                // ROW_NUMBER numbers the filtered rows in sort order, and the outer filter keeps
                // one page. Example: currentPage 3 and pageSize 20 give rows 41 to 60. Only {0} is
                // a format argument; sql and sqlwhere are concatenated into the text.
                cmd.CommandText = String.Format("SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY {0}) SQLROWNUM, T.* from (" + sql + ") T WHERE " + sqlwhere + ") TAB " +
                    " WHERE TAB.SQLROWNUM BETWEEN " + ((p_oParams.currentPage - 1) * p_oParams.pageSize + 1).ToString() + (" AND ") + (p_oParams.currentPage * p_oParams.pageSize).ToString(), sqlorder);
                parameters = Type.Missing;
                rst = cmd.Execute(out cnt, ref parameters, (int)CommandTypeEnum.adCmdUnspecified);
                while (!rst.EOF)
                {
                    OfacIdentity item = new OfacIdentity();
                    // Scalar columns map NULL to an empty string, while list columns below map
                    // NULL to a null list.
                    item.id = (System.DBNull.Value.Equals(rst["ID"]) ? "" : rst["ID"].ToString());
                    item.name = (System.DBNull.Value.Equals(rst["NAME"]) ? "" : rst["NAME"].ToString().Trim());
                    item.type = (System.DBNull.Value.Equals(rst["TYPE"]) ? "" : rst["TYPE"].ToString());

                    if (System.DBNull.Value.Equals(rst["PROGRAM"]))
                        item.program = null;
                    else
                    {
                        // Splits the joined programs back into separate values; a single program
                        // gives a one-element list.
                        string[] strPrograms = ((string)rst["PROGRAM"]).Split('µ');
                        item.program = new List<string>();
                        for (int i = 0; i < strPrograms.Length; i++)
                        {
                            item.program.Add(strPrograms[i].Trim());
                        }
                    }

                    item.list = (System.DBNull.Value.Equals(rst["LIST"]) ? "" : rst["LIST"].ToString());

                    // Dans le cas de stricte vérification des identités on affiche des informations supplémentaires
                    if (p_oParams.filter != null && p_oParams.filter.searchinfos)
                    {
                        // The columns read in this block exist only when searchinfos added them to
                        // the SELECT.
                        item.title = (System.DBNull.Value.Equals(rst["TITLE"]) ? "" : rst["TITLE"].ToString());
                        item.lastname = (System.DBNull.Value.Equals(rst["LASTNAME"]) ? "" : rst["LASTNAME"].ToString());
                        item.firstname = (System.DBNull.Value.Equals(rst["FIRSTNAME"]) ? "" : rst["FIRSTNAME"].ToString());

                        if (System.DBNull.Value.Equals(rst["BIRTHDATE"]))
                            item.birthdate = null;
                        else
                        {
                            string[] birthdate = ((string)rst["BIRTHDATE"]).Split('µ');
                            item.birthdate = new List<string>();
                            for (int i = 0; i < birthdate.Length; i++)
                            {
                                // Each date goes from the fixed yyyy-MM-dd text to the user's
                                // short date. Example: "1970-01-31" becomes "31/01/1970" under a
                                // French culture.
                                item.birthdate.Add(DateTime.ParseExact(birthdate[i], "yyyy-MM-dd", CultureInfo.InvariantCulture).ToString("d", ci));
                            }
                        }

                        if (System.DBNull.Value.Equals(rst["BIRTHPLACE"]))
                            item.birthplace = null;
                        else
                        {
                            string[] birthplace = ((string)rst["BIRTHPLACE"]).Split('µ');
                            item.birthplace = new List<string>();
                            for (int i = 0; i < birthplace.Length; i++)
                            {
                                item.birthplace.Add(birthplace[i].Trim());
                            }
                        }

                        if (System.DBNull.Value.Equals(rst["NATIONALITY"]))
                            item.nationality = null;
                        else
                        {
                            string[] nationality = ((string)rst["NATIONALITY"]).Split('µ');
                            item.nationality = new List<string>();
                            for (int i = 0; i < nationality.Length; i++)
                            {
                                item.nationality.Add(nationality[i].Trim());
                            }
                        }

                        if (System.DBNull.Value.Equals(rst["CITIZENSHIP"]))
                            item.citizenship = null;
                        else
                        {
                            string[] citizenship = ((string)rst["CITIZENSHIP"]).Split('µ');
                            item.citizenship = new List<string>();
                            for (int i = 0; i < citizenship.Length; i++)
                            {
                                item.citizenship.Add(citizenship[i].Trim());
                            }
                        }

                        item.remarks = (System.DBNull.Value.Equals(rst["REMARKS"]) ? "" : rst["REMARKS"].ToString());
                        // PUBLISHDATE is a real date column, not joined text, so it is cast
                        // directly and formatted with the same culture.
                        item.publishdate = (System.DBNull.Value.Equals(rst["PUBLISHDATE"]) ? "" : ((DateTime)rst["PUBLISHDATE"]).ToString("d", ci));

                        if (System.DBNull.Value.Equals(rst["IDLIST"]))
                            item.idlist = null;
                        else
                        {
                            string[] sIdlist = ((string)rst["IDLIST"]).Split('µ');
                            item.idlist = new List<OfacIdentityId>();
                            for (int i = 0; i < sIdlist.Length; i++)
                            {
                                // Splits one ID row into its five fields. Each is compared with
                                // the marker before trimming and becomes null on a match, so a
                                // missing field is told apart from an empty one.
                                string[] sId = sIdlist[i].Split('~');
                                OfacIdentityId iId = new OfacIdentityId();
                                iId.type = (sId[0] == _NULL_ ? null : sId[0].Trim());
                                iId.number = (sId[1] == _NULL_ ? null : sId[1].Trim());
                                iId.country = (sId[2] == _NULL_ ? null : sId[2].Trim());
                                iId.issuedate = (sId[3] == _NULL_ ? null : DateTime.ParseExact(sId[3], "yyyy-MM-dd", CultureInfo.InvariantCulture).ToString("d", ci));
                                iId.expirationdate = (sId[4] == _NULL_ ? null : DateTime.ParseExact(sId[4], "yyyy-MM-dd", CultureInfo.InvariantCulture).ToString("d", ci));
                                item.idlist.Add(iId);
                            }
                        }

                        if (System.DBNull.Value.Equals(rst["ALIASLIST"]))
                            item.aliaslist = null;
                        else
                        {
                            string[] sIdlist = ((string)rst["ALIASLIST"]).Split('µ');
                            item.aliaslist = new List<OfacIdentityAlias>();
                            for (int i = 0; i < sIdlist.Length; i++)
                            {
                                // Four fields in the order built by the alias subquery: type,
                                // category, last name, first name.
                                string[] sId = sIdlist[i].Split('~');
                                OfacIdentityAlias iId = new OfacIdentityAlias();
                                iId.type = (sId[0] == _NULL_ ? null : sId[0].Trim());
                                iId.category = (sId[1] == _NULL_ ? null : sId[1].Trim());
                                iId.lastname = (sId[2] == _NULL_ ? null : sId[2].Trim());
                                iId.firstname = (sId[3] == _NULL_ ? null : sId[3].Trim());
                                item.aliaslist.Add(iId);
                            }
                        }

                        if (System.DBNull.Value.Equals(rst["ADDRESSLIST"]))
                            item.addresslist = null;
                        else
                        {
                            string[] sIdlist = ((string)rst["ADDRESSLIST"]).Split('µ');
                            item.addresslist = new List<OfacIdentityAddress>();
                            for (int i = 0; i < sIdlist.Length; i++)
                            {
                                // Five fields in the order built by the address subquery; the
                                // index mapping must follow that order.
                                string[] sId = sIdlist[i].Split('~');
                                OfacIdentityAddress iId = new OfacIdentityAddress();
                                iId.address = (sId[0] == _NULL_ ? null : sId[0].Trim());
                                iId.city = (sId[1] == _NULL_ ? null : sId[1].Trim());
                                iId.state = (sId[2] == _NULL_ ? null : sId[2].Trim());
                                iId.postalcode = (sId[3] == _NULL_ ? null : sId[3].Trim());
                                iId.country = (sId[4] == _NULL_ ? null : sId[4].Trim());
                                item.addresslist.Add(iId);
                            }
                        }
                    }

                    // Rows are added in the order the page query returns them.
                    itemList.Add(item);

                    // Advancing is what ends the loop; without it the while would never reach EOF.
                    rst.MoveNext();
                }
                cmd = null;

                // The connection is closed here on success; any exception skips to the catch.
                conn.Close();
                conn = null;
            }
            catch (Exception e)
            {
                // The state check handles failures raised before or during Open, when there is no
                // open connection to close; the exception is then passed on to the caller.
                if (conn != null && conn.State == (int)ObjectStateEnum.adStateOpen)
                    conn.Close();
                throw e;
            }

            return itemList;
        }
    }
}

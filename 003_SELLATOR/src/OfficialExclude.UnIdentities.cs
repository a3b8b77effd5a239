/*
 * Reads entries of DTSAFUNENTRY as a filtered, sorted, paged list and turns each row into an
 * UnIdentity object, optionally with its detail lists. One SQL string is built in stages: a base
 * select, optional detail columns, a WHERE string from the filter, and then wrappers for an
 * optional count and for row-number paging. The database flattens each entry's child-table rows
 * into one string per column. It puts 'µ' between rows and '~' between fields, and writes the
 * _NULL_ marker for missing values, using Oracle or SQL Server syntax depending on the user's
 * connection. The C# loop then splits those strings back apart by position and formats dates in
 * the user's culture.
 */
using System;
using System.Xml.Serialization;
using ADODB;
using System.Globalization;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UMAPILib;

namespace SELLATOR
{
    public partial class OfficialExclude
    {
        /// <summary>
        /// Returns one page of entries. p_itotalRecords is written only when p_oParams.bGetCount is
        /// set and the count query returns a row; otherwise the caller's value is kept.
        /// p_oParams.filter may be null, in which case no detail columns are added and the only
        /// condition is ID IS NOT NULL. Any exception closes an open connection and is rethrown to
        /// the caller.
        /// </summary>
        public static List<UnIdentity> UnIdentityList(UMAPIUser p_oLoggedUser, Unsqlparams p_oParams, ref int p_itotalRecords)
        {
            List<UnIdentity> lst = new List<UnIdentity>();

            // The connection, command and recordset are created before the try block so that the
            // catch block can still reach the connection.
            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command oCommand = new ADODB.Command();
            ADODB.Recordset oRS = new ADODB.Recordset();
            // Receives the records-affected output of each Execute call; the value is not read
            // afterwards.
            object oMissing = System.Type.Missing;
            // This default condition keeps every row, so each later filter can be appended as "
            // AND ..." without checking whether a condition already exists.
            string sWhere = "ID IS NOT NULL";
            try
            {
                // This culture is used for every date handed back, through the short date pattern
                // "d".
                CultureInfo ci = p_oLoggedUser.GetUserLanguageCulture();

                // Opens on the logged-in user's connection string, and the command shares this
                // connection for both the count query and the page query.
                oConn.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
                oCommand.ActiveConnection = oConn;
                // NAME joins NAME1 to NAME4 with single spaces. Both Oracle and SQL Server treat a
                // null CONCAT operand as empty, so missing parts leave extra spaces rather than a
                // null name, which is why the name is trimmed when read.
                string sSQL = "SELECT E.UNID AS ID, CONCAT(E.NAME1, CONCAT(N' ', CONCAT(E.NAME2, CONCAT(N' ', CONCAT(E.NAME3, CONCAT(N' ', E.NAME4)))))) AS NAME, E.UNTYPE AS TYPE, TYPELST AS PROGRAM";
                // Without a filter, the query returns only the four base columns under the default
                // condition.
                if (p_oParams.filter != null)
                {
                    // Each detail column is a correlated subquery on the child table's UNID that
                    // folds all of the entry's child rows into one string. Oracle uses LISTAGG
                    // with 'µ' as the separator. SQL Server prefixes every row with 'µ' through
                    // FOR XML PATH(''), and STUFF then removes the first character. Example:
                    // designations A and B give "µAµB" before STUFF and "AµB" after, the same
                    // result as LISTAGG.
                    if (p_oParams.filter.searchinfos)
                    {
                        // An entry with no child rows gets NULL from these subqueries, and the
                        // reader turns that into a null list rather than an empty one.
                        string sGetDesignations = p_oLoggedUser.IsOracleConnection() ? "(SELECT LISTAGG(DESIGNATION, N'µ') FROM DTSAFUNDESIGNLST D WHERE D.UNID = E.UNID)" : "(SELECT STUFF((SELECT N'µ' + DESIGNATION FROM DTSAFUNDESIGNLST D WHERE D.UNID = E.UNID FOR XML PATH('')), 1, 1, ''))";
                        string sGetNationalities = p_oLoggedUser.IsOracleConnection() ? "(SELECT LISTAGG(NATIONALITY, N'µ') FROM DTSAFUNNATIONLST N WHERE N.UNID = E.UNID)" : "(SELECT STUFF((SELECT N'µ' + NATIONALITY FROM DTSAFUNNATIONLST N WHERE N.UNID = E.UNID FOR XML PATH('')), 1, 1, ''))";
                        string sGetTitles = p_oLoggedUser.IsOracleConnection() ? "(SELECT LISTAGG(TITLE, N'µ') FROM DTSAFUNTITLELST T WHERE T.UNID = E.UNID)" : "(SELECT STUFF((SELECT N'µ' + TITLE FROM DTSAFUNTITLELST T WHERE T.UNID = E.UNID FOR XML PATH('')), 1, 1, ''))";
                        // Update dates are rendered as yyyy-mm-dd text, in Oracle by TO_NCHAR with
                        // 'YYYY-MM-DD' and in SQL Server by CONVERT style 20 cut to ten
                        // characters, because the reader parses them with exactly that format.
                        string sGetUpdatedates = p_oLoggedUser.IsOracleConnection() ? "(SELECT LISTAGG(TO_NCHAR(UPDATEDATE, 'YYYY-MM-DD'), N'µ') FROM DTSAFUNUPDATEDATELST U WHERE U.UNID = E.UNID)" : "(SELECT STUFF((SELECT N'µ' + CONVERT(VARCHAR(10), UPDATEDATE, 20) FROM DTSAFUNUPDATEDATELST U WHERE U.UNID = E.UNID FOR XML PATH('')), 1, 1, ''))";
                        // Each alias becomes six '~'-separated fields in a fixed order: quality,
                        // alias, date of birth, city of birth, country of birth, note. A null
                        // field is written as the _NULL_ marker so that the field count and
                        // positions stay fixed, and the reader relies on both.
                        string sGetAliases = p_oLoggedUser.IsOracleConnection() ?
                            "(SELECT LISTAGG(CASE WHEN QUALITY IS NULL THEN N'" + _NULL_ + "' ELSE QUALITY END || N'~' || CASE WHEN ALIAS IS NULL THEN N'" + _NULL_ + "' ELSE ALIAS END || N'~' || CASE WHEN DATEOFBIRTH IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(DATEOFBIRTH, 'YYYY-MM-DD') END || N'~' || CASE WHEN CITYOFBIRTH IS NULL THEN N'" + _NULL_ + "' ELSE CITYOFBIRTH END || N'~' || CASE WHEN CNTRYOFBIRTH IS NULL THEN N'" + _NULL_ + "' ELSE CNTRYOFBIRTH END || N'~' || CASE WHEN NOTE IS NULL THEN N'" + _NULL_ + "' ELSE NOTE END, N'µ') FROM DTSAFUNALIASLST A WHERE A.UNID = E.UNID)" :
                            "(SELECT STUFF((SELECT N'µ' + CASE WHEN QUALITY IS NULL THEN N'" + _NULL_ + "' ELSE QUALITY END + N'~' + CASE WHEN ALIAS IS NULL THEN N'" + _NULL_ + "' ELSE ALIAS END + N'~' + CASE WHEN DATEOFBIRTH IS NULL THEN N'" + _NULL_ + "' ELSE CONVERT(VARCHAR(10), DATEOFBIRTH, 20) END + N'~' + CASE WHEN CITYOFBIRTH IS NULL THEN N'" + _NULL_ + "' ELSE CITYOFBIRTH END + N'~' + CASE WHEN CNTRYOFBIRTH IS NULL THEN N'" + _NULL_ + "' ELSE CNTRYOFBIRTH END + N'~' + CASE WHEN NOTE IS NULL THEN N'" + _NULL_ + "' ELSE NOTE END FROM DTSAFUNALIASLST A WHERE A.UNID = E.UNID FOR XML PATH('')), 1, 1, ''))";
                        // Address fields, in order: street, city, state or province, zip, country,
                        // note. The reader takes these six fields back by the same indexes.
                        string sGetAddressList = p_oLoggedUser.IsOracleConnection() ?
                            "(SELECT LISTAGG(CASE WHEN STREET IS NULL THEN N'" + _NULL_ + "' ELSE STREET END || N'~' || CASE WHEN CITY IS NULL THEN N'" + _NULL_ + "' ELSE CITY END || N'~' || CASE WHEN STATEPROV IS NULL THEN N'" + _NULL_ + "' ELSE STATEPROV END || N'~' || CASE WHEN ZIP IS NULL THEN N'" + _NULL_ + "' ELSE ZIP END || N'~' || CASE WHEN COUNTRY IS NULL THEN N'" + _NULL_ + "' ELSE COUNTRY END || N'~' || CASE WHEN NOTE IS NULL THEN N'" + _NULL_ + "' ELSE NOTE END, N'µ') FROM DTSAFUNADDRESSLST A WHERE A.UNID = E.UNID)" :
                            "(SELECT STUFF((SELECT N'µ' + CASE WHEN STREET IS NULL THEN N'" + _NULL_ + "' ELSE STREET END + N'~' + CASE WHEN CITY IS NULL THEN N'" + _NULL_ + "' ELSE CITY END + N'~' + CASE WHEN STATEPROV IS NULL THEN N'" + _NULL_ + "' ELSE STATEPROV END + N'~' + CASE WHEN ZIP IS NULL THEN N'" + _NULL_ + "' ELSE ZIP END + N'~' + CASE WHEN COUNTRY IS NULL THEN N'" + _NULL_ + "' ELSE COUNTRY END + N'~' + CASE WHEN NOTE IS NULL THEN N'" + _NULL_ + "' ELSE NOTE END FROM DTSAFUNADDRESSLST A WHERE A.UNID = E.UNID FOR XML PATH('')), 1, 1, ''))";
                        // Birth date fields, in order: type of date, date, year, from year, to
                        // year, note. The year values are numbers turned into text, by TO_NCHAR in
                        // Oracle and by a cast to NVARCHAR(5) in SQL Server.
                        string sGetBirthDates = p_oLoggedUser.IsOracleConnection() ?
                            "(SELECT LISTAGG(CASE WHEN TYPEOFDATE IS NULL THEN N'" + _NULL_ + "' ELSE TYPEOFDATE END || N'~' || CASE WHEN DATEOFBIRTH IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(DATEOFBIRTH, 'YYYY-MM-DD') END || N'~' || CASE WHEN YEAROFBIRTH IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(YEAROFBIRTH) END || N'~' || CASE WHEN FROMYEAR IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(FROMYEAR) END || N'~' || CASE WHEN TOYEAR IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(TOYEAR) END || N'~' || CASE WHEN NOTE IS NULL THEN N'" + _NULL_ + "' ELSE NOTE END, N'µ') FROM DTSAFUNDATEOFBIRTHLST D WHERE D.UNID = E.UNID)" :
                            "(SELECT STUFF((SELECT N'µ' + CASE WHEN TYPEOFDATE IS NULL THEN N'" + _NULL_ + "' ELSE TYPEOFDATE END + N'~' + CASE WHEN DATEOFBIRTH IS NULL THEN N'" + _NULL_ + "' ELSE CONVERT(VARCHAR(10), DATEOFBIRTH, 20) END + N'~' + CASE WHEN YEAROFBIRTH IS NULL THEN N'" + _NULL_ + "' ELSE CAST(YEAROFBIRTH AS NVARCHAR(5)) END + N'~' + CASE WHEN FROMYEAR IS NULL THEN N'" + _NULL_ + "' ELSE CAST(FROMYEAR AS NVARCHAR(5)) END + N'~' + CASE WHEN TOYEAR IS NULL THEN N'" + _NULL_ + "' ELSE CAST(TOYEAR AS NVARCHAR(5)) END + N'~' + CASE WHEN NOTE IS NULL THEN N'" + _NULL_ + "' ELSE NOTE END FROM DTSAFUNDATEOFBIRTHLST D WHERE D.UNID = E.UNID FOR XML PATH('')), 1, 1, ''))";
                        // Birth place fields, in order: city, state or province, zip, country,
                        // note. There are five fields, one fewer than an address because there is
                        // no street.
                        string sGetBirthPlaces = p_oLoggedUser.IsOracleConnection() ?
                            "(SELECT LISTAGG(CASE WHEN CITY IS NULL THEN N'" + _NULL_ + "' ELSE CITY END || N'~' || CASE WHEN STATEPROV IS NULL THEN N'" + _NULL_ + "' ELSE STATEPROV END || N'~' || CASE WHEN ZIP IS NULL THEN N'" + _NULL_ + "' ELSE ZIP END || N'~' || CASE WHEN COUNTRY IS NULL THEN N'" + _NULL_ + "' ELSE COUNTRY END || N'~' || CASE WHEN NOTE IS NULL THEN N'" + _NULL_ + "' ELSE NOTE END, N'µ') FROM DTSAFUNPLACEOFBIRTHLST P WHERE P.UNID = E.UNID)" :
                            "(SELECT STUFF((SELECT N'µ' + CASE WHEN CITY IS NULL THEN N'" + _NULL_ + "' ELSE CITY END + N'~' + CASE WHEN STATEPROV IS NULL THEN N'" + _NULL_ + "' ELSE STATEPROV END + N'~' + CASE WHEN ZIP IS NULL THEN N'" + _NULL_ + "' ELSE ZIP END + N'~' + CASE WHEN COUNTRY IS NULL THEN N'" + _NULL_ + "' ELSE COUNTRY END + N'~' + CASE WHEN NOTE IS NULL THEN N'" + _NULL_ + "' ELSE NOTE END FROM DTSAFUNPLACEOFBIRTHLST P WHERE P.UNID = E.UNID FOR XML PATH('')), 1, 1, ''))";
                        // Document fields, eight in all: type, second type, number, issuing
                        // country, date of issue, city of issue, country of issue, note.
                        string sGetDocuments = p_oLoggedUser.IsOracleConnection() ?
                            "(SELECT LISTAGG(CASE WHEN TYPEOFDOC IS NULL THEN N'" + _NULL_ + "' ELSE TYPEOFDOC END || N'~' || CASE WHEN TYPEOFDOC2 IS NULL THEN N'" + _NULL_ + "' ELSE TYPEOFDOC2 END || N'~' || CASE WHEN NUMDOC IS NULL THEN N'" + _NULL_ + "' ELSE NUMDOC END || N'~' || CASE WHEN ISSUINGCNTRY IS NULL THEN N'" + _NULL_ + "' ELSE ISSUINGCNTRY END || N'~' || CASE WHEN DATEOFISSUE IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(DATEOFISSUE, 'YYYY-MM-DD') END || N'~' || CASE WHEN CITYOFISSUE IS NULL THEN N'" + _NULL_ + "' ELSE CITYOFISSUE END || N'~' || CASE WHEN CNTRYOFISSUE IS NULL THEN N'" + _NULL_ + "' ELSE CNTRYOFISSUE END || N'~' || CASE WHEN NOTE IS NULL THEN N'" + _NULL_ + "' ELSE NOTE END, N'µ') FROM DTSAFUNDOCUMENTLST D WHERE D.UNID = E.UNID)" :
                            "(SELECT STUFF((SELECT N'µ' + CASE WHEN TYPEOFDOC IS NULL THEN N'" + _NULL_ + "' ELSE TYPEOFDOC END + N'~' + CASE WHEN TYPEOFDOC2 IS NULL THEN N'" + _NULL_ + "' ELSE TYPEOFDOC2 END + N'~' + CASE WHEN NUMDOC IS NULL THEN N'" + _NULL_ + "' ELSE NUMDOC END + N'~' + CASE WHEN ISSUINGCNTRY IS NULL THEN N'" + _NULL_ + "' ELSE ISSUINGCNTRY END + N'~' + CASE WHEN DATEOFISSUE IS NULL THEN N'" + _NULL_ + "' ELSE CONVERT(VARCHAR(10), DATEOFISSUE, 20) END + N'~' + CASE WHEN CITYOFISSUE IS NULL THEN N'" + _NULL_ + "' ELSE CITYOFISSUE END + N'~' + CASE WHEN CNTRYOFISSUE IS NULL THEN N'" + _NULL_ + "' ELSE CNTRYOFISSUE END + N'~' + CASE WHEN NOTE IS NULL THEN N'" + _NULL_ + "' ELSE NOTE END FROM DTSAFUNDOCUMENTLST D WHERE D.UNID = E.UNID FOR XML PATH('')), 1, 1, ''))";
                        // The detail columns are appended after the four base columns. Their
                        // aliases are the names the reader looks up when searchinfos is set.
                        sSQL += String.Format(", E.NAME1, E.NAME2, E.NAME3, E.NAME4, E.REFNBRE AS NUMREF, E.LISTEDON, E.SUBMITTEDBY, E.COMMENTS AS REMARKS, {0} AS DESIGNATION, {1} AS NATIONALITY, {2} AS TITLE, {3} AS UPDATEDATE, {4} AS ALIASLIST, {5} AS ADDRESSLIST, {6} AS BIRTHDATELIST, {7} AS BIRTHPLACELIST, {8} AS DOCUMENTLIST", sGetDesignations, sGetNationalities, sGetTitles, sGetUpdatedates, sGetAliases, sGetAddressList, sGetBirthDates, sGetBirthPlaces, sGetDocuments);
                    }
                    // An id search replaces the default condition instead of extending it, and it
                    // drops single quotes rather than doubling them. Every condition added below
                    // is joined to it with AND.
                    if (p_oParams.filter.searchid != null)
                        sWhere = String.Format(" ID = '{0}'", p_oParams.filter.searchid.Replace("'", ""));
                    // The other filters double single quotes so the value stays inside its N''
                    // literal. They test the aliases of the inner select (TYPE, PROGRAM, NAME, ID)
                    // because the WHERE string is applied to that select as derived table T, not
                    // to DTSAFUNENTRY directly.
                    if (p_oParams.filter.searchtype != null)
                        sWhere += String.Format(" AND TYPE = N'{0}'", p_oParams.filter.searchtype.Replace("'", "''"));
                    if (p_oParams.filter.searchprogram != null)
                        sWhere += String.Format(" AND PROGRAM = N'{0}'", p_oParams.filter.searchprogram.Replace("'", "''"));
                    // The country must match exactly on any one of the entry's addresses. EXISTS
                    // keeps a single result row per entry even when several addresses match.
                    if (p_oParams.filter.searchcountry != null)
                        sWhere += String.Format(" AND EXISTS (SELECT 1 FROM DTSAFUNADDRESSLST A WHERE A.UNID = ID AND A.COUNTRY = N'{0}')", p_oParams.filter.searchcountry.Replace("'", "''"));
                    // The name search is a substring match on the combined NAME or on any alias,
                    // and the same value fills both {0} places. Example: "ALI" matches NAME
                    // "MOHAMED ALI" as well as an alias "ALIYEV".
                    if (p_oParams.filter.searchname != null)
                        sWhere += String.Format(" AND (NAME LIKE N'%{0}%' OR EXISTS (SELECT 1 FROM DTSAFUNALIASLST A WHERE A.UNID = ID AND A.ALIAS LIKE N'%{0}%'))", p_oParams.filter.searchname.Replace("'", "''"));
                    // The document number, street, postal code and city searches are substring
                    // matches, each against its child table in its own EXISTS subquery. Several
                    // filters combine with AND, so all of them must hold.
                    if (p_oParams.filter.searchidnumber != null)
                        sWhere += String.Format(" AND EXISTS (SELECT 1 FROM DTSAFUNDOCUMENTLST I WHERE I.UNID = ID AND I.NUMDOC LIKE N'%{0}%')", p_oParams.filter.searchidnumber.Replace("'", "''"));
                    if (p_oParams.filter.searchaddress != null)
                        sWhere += String.Format(" AND EXISTS (SELECT 1 FROM DTSAFUNADDRESSLST A WHERE A.UNID = ID AND A.STREET LIKE N'%{0}%')", p_oParams.filter.searchaddress.Replace("'", "''"));
                    if (p_oParams.filter.searchpostalcode != null)
                        sWhere += String.Format(" AND EXISTS (SELECT 1 FROM DTSAFUNADDRESSLST A WHERE A.UNID = ID AND A.ZIP LIKE N'%{0}%')", p_oParams.filter.searchpostalcode.Replace("'", "''"));
                    if (p_oParams.filter.searchcity != null)
                        sWhere += String.Format(" AND EXISTS (SELECT 1 FROM DTSAFUNADDRESSLST A WHERE A.UNID = ID AND A.CITY LIKE N'%{0}%')", p_oParams.filter.searchcity.Replace("'", "''"));
                }
                // The source table is added only after all columns, so the detail subqueries can
                // refer to the alias E.
                sSQL += " FROM DTSAFUNENTRY E";

                object oParameters;
                // The count uses the same inner select and WHERE string as the page query, so it
                // counts every matching entry across all pages, not just the returned page.
                if (p_oParams.bGetCount)
                {
                    // The whole inner select, including the detail subqueries when searchinfos is
                    // set, is wrapped as T so that the WHERE string can use its aliases.
                    oCommand.CommandText = String.Format("SELECT COUNT(*) AS NB FROM ({0}) T WHERE {1}", sSQL, sWhere);
                    oParameters = System.Type.Missing;
                    oRS = oCommand.Execute(out oMissing, ref oParameters, -1);
                    // NB is read only when a row exists. The recordset is closed and released
                    // before the command is reused for the page query.
                    if (!oRS.EOF)
                        p_itotalRecords = (int)oRS["NB"];
                    oRS.Close();
                    oRS = null;
                }

                //Récupération des données finale;
                string sSortColumn = Convert.ToString(p_oParams.sortedColumn);
                // The sort column is pasted into the SQL text, so only a plain identifier is
                // accepted; anything else, null included, falls back to ID. It must name a column
                // of the inner select, such as ID, NAME, TYPE or PROGRAM, or one of the detail
                // columns when searchinfos is set.
                if (sSortColumn == null || !Regex.IsMatch(sSortColumn, "^[A-Za-z_][A-Za-z0-9_]*$"))
                    sSortColumn = "ID";
                // Any value other than DESC, in any letter case, sorts ascending; a null sort
                // order also sorts ascending.
                string sSortOrder = String.Equals(Convert.ToString(p_oParams.sortOrder), "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
                string sOrder = String.Format("{0} {1}", sSortColumn, sSortOrder);
                // Rows of the filtered set are numbered in sort order, and only the current page's
                // numbers are kept, from (currentPage - 1) * pageSize + 1 to currentPage *
                // pageSize. Example: currentPage 3 with pageSize 20 keeps rows 41 to 60. With
                // currentPage counted from 1, page 1 keeps rows 1 to pageSize.
                oCommand.CommandText = String.Format("SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY {0}) SQLROWNUM, T.* from (" + sSQL + ") T WHERE " + sWhere + ") TAB  WHERE TAB.SQLROWNUM BETWEEN " + (((p_oParams.currentPage - 1) * p_oParams.pageSize) + 1).ToString() + " AND " + (p_oParams.currentPage * p_oParams.pageSize).ToString(), sOrder);
                oParameters = System.Type.Missing;
                oRS = oCommand.Execute(out oMissing, ref oParameters, -1);
                // Each row becomes one UnIdentity, added in the order the recordset returns the
                // rows.
                while (!oRS.EOF)
                {
                    UnIdentity oUI = new UnIdentity();
                    oUI.id = oRS["ID"].ToString();
                    // Trim removes the leading and trailing spaces left by empty name parts in the
                    // concatenation.
                    oUI.name = oRS["NAME"].ToString().Trim();
                    oUI.type = oRS["TYPE"].ToString();
                    oUI.program = oRS["PROGRAM"].ToString();
                    // Detail fields are read only under the same condition that added their
                    // columns to the query; reading them otherwise would name columns that the
                    // query did not select.
                    if (p_oParams.filter != null && p_oParams.filter.searchinfos)
                    {
                        oUI.name1 = oRS["NAME1"].ToString();
                        oUI.name2 = oRS["NAME2"].ToString();
                        oUI.name3 = oRS["NAME3"].ToString();
                        oUI.name4 = oRS["NAME4"].ToString();
                        oUI.numref = oRS["NUMREF"].ToString();
                        // A null listing date becomes an empty string, not null, unlike the list
                        // fields below. Any other listing date is formatted with the user's short
                        // date pattern.
                        oUI.listedon = (object)oRS["LISTEDON"] == DBNull.Value ? "" : ((DateTime)oRS["LISTEDON"]).ToString("d", ci);
                        oUI.submittedby = oRS["SUBMITTEDBY"].ToString();
                        oUI.remarks = oRS["REMARKS"].ToString();
                        // A null aggregate means the entry has no designation rows, and the list
                        // is then left null rather than empty. Otherwise each 'µ'-separated value
                        // becomes one trimmed item; nationality and title follow the same pattern.
                        if((object)oRS["DESIGNATION"] == DBNull.Value)
                            oUI.designation = null;
                        else
                        {
                            string[] sDesignationList = ((String)oRS["DESIGNATION"]).Split('µ');
                            oUI.designation = new List<string>();
                            for (int i = 0; i < sDesignationList.Length; i++)
                            {
                                oUI.designation.Add(sDesignationList[i].Trim());
                            }
                        }
                        if((object)oRS["NATIONALITY"] == DBNull.Value)
                            oUI.nationality = null;
                        else
                        {
                            string[] sNationalityList = ((String)oRS["NATIONALITY"]).Split('µ');
                            oUI.nationality = new List<string>();
                            for (int i = 0; i < sNationalityList.Length; i++)
                            {
                                oUI.nationality.Add(sNationalityList[i].Trim());
                            }
                        }
                        if ((object)oRS["TITLE"] == DBNull.Value)
                            oUI.title = null;
                        else
                        {
                            string[] sTitleList = ((String)oRS["TITLE"]).Split('µ');
                            oUI.title = new List<string>();
                            for (int i = 0; i < sTitleList.Length; i++)
                            {
                                oUI.title.Add(sTitleList[i].Trim());
                            }
                        }
                        // Update dates are not trimmed. Each is parsed with the exact yyyy-MM-dd
                        // format the query produces and rewritten in the user's short date
                        // pattern, for example as M/d/yyyy under en-US.
                        if ((object)oRS["UPDATEDATE"] == DBNull.Value)
                            oUI.updatedate = null;
                        else
                        {
                            string[] sUpdateDateList = ((String)oRS["UPDATEDATE"]).Split('µ');
                            oUI.updatedate = new List<string>();
                            for (int i = 0; i < sUpdateDateList.Length; i++)
                            {
                                oUI.updatedate.Add(DateTime.ParseExact(sUpdateDateList[i], "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture).ToString("d", ci));
                            }
                        }

                        // Aliases are split in two levels: 'µ' separates alias rows and '~'
                        // separates the six fields of each row. A field equal to the _NULL_ marker
                        // becomes null, and every other field is trimmed.
                        if ((object)oRS["ALIASLIST"] == DBNull.Value)
                            oUI.aliaslist = null;
                        else
                        {
                            string[] sAliasList = ((String)oRS["ALIASLIST"]).Split('µ');
                            oUI.aliaslist = new List<UnIdentityAlias>();
                            for (int i = 0; i < sAliasList.Length; i++)
                            {
                                // Field indexes 0 to 5 follow the order of the alias subquery, so
                                // changing that order or adding a field requires the same change
                                // here.
                                string[] sAlias = sAliasList[i].Split('~');
                                UnIdentityAlias oUIA = new UnIdentityAlias();
                                oUIA.quality = (sAlias[0] == _NULL_ ? null : sAlias[0].Trim());
                                oUIA.alias = (sAlias[1] == _NULL_ ? null : sAlias[1].Trim());
                                // The date field is parsed with the yyyy-MM-dd format the query
                                // writes and then shown in the user's short date pattern.
                                oUIA.birthdate = (sAlias[2] == _NULL_ ? null : DateTime.ParseExact(sAlias[2], "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture).ToString("d", ci));
                                oUIA.birthcity = (sAlias[3] == _NULL_ ? null : sAlias[3].Trim());
                                oUIA.birthcountry = (sAlias[4] == _NULL_ ? null : sAlias[4].Trim());
                                oUIA.note = (sAlias[5] == _NULL_ ? null : sAlias[5].Trim());
                                oUI.aliaslist.Add(oUIA);
                            }
                        }

                        // Addresses are read the same way as aliases, with indexes 0 to 5 matching
                        // street, city, state, zip, country and note in the address subquery.
                        if ((object)oRS["ADDRESSLIST"] == DBNull.Value)
                            oUI.addresslist = null;
                        else
                        {
                            string[] sAdresseList = ((String)oRS["ADDRESSLIST"]).Split('µ');
                            oUI.addresslist = new List<UnIdentityAddress>();
                            for (int i = 0; i < sAdresseList.Length; i++)
                            {
                                string[] sAddresse = sAdresseList[i].Split('~');
                                UnIdentityAddress oUIAddresse = new UnIdentityAddress();
                                oUIAddresse.street = (sAddresse[0] == _NULL_ ? null : sAddresse[0].Trim());
                                oUIAddresse.city = (sAddresse[1] == _NULL_ ? null : sAddresse[1].Trim());
                                oUIAddresse.state = (sAddresse[2] == _NULL_ ? null : sAddresse[2].Trim());
                                oUIAddresse.postalcode = (sAddresse[3] == _NULL_ ? null : sAddresse[3].Trim());
                                oUIAddresse.country = (sAddresse[4] == _NULL_ ? null : sAddresse[4].Trim());
                                oUIAddresse.note = (sAddresse[5] == _NULL_ ? null : sAddresse[5].Trim());
                                oUI.addresslist.Add(oUIAddresse);
                            }
                        }
                        // For birth dates, index 1 is a date reformatted for the user's culture,
                        // while year, from and to stay as the text the database produced.
                        if ((object)oRS["BIRTHDATELIST"] == DBNull.Value)
                            oUI.birthdatelist = null;
                        else
                        {
                            string[] sBirthdateList = ((String)oRS["BIRTHDATELIST"]).Split('µ');
                            oUI.birthdatelist = new List<UnIdentityBirthdate>();
                            for (int i = 0; i < sBirthdateList.Length; i++)
                            {
                                string[] sBirthdate = sBirthdateList[i].Split('~');
                                UnIdentityBirthdate oUIBirthdate = new UnIdentityBirthdate();
                                oUIBirthdate.type = (sBirthdate[0] == _NULL_ ? null : sBirthdate[0].Trim());
                                oUIBirthdate.date = (sBirthdate[1] == _NULL_ ? null : DateTime.ParseExact(sBirthdate[1], "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture).ToString("d", ci));
                                oUIBirthdate.year = (sBirthdate[2] == _NULL_ ? null : sBirthdate[2].Trim());
                                oUIBirthdate.from = (sBirthdate[3] == _NULL_ ? null : sBirthdate[3].Trim());
                                oUIBirthdate.to = (sBirthdate[4] == _NULL_ ? null : sBirthdate[4].Trim());
                                oUIBirthdate.note = (sBirthdate[5] == _NULL_ ? null : sBirthdate[5].Trim());
                                oUI.birthdatelist.Add(oUIBirthdate);
                            }
                        }
                        // Birth places have five fields, so the indexes stop at 4.
                        if ((object)oRS["BIRTHPLACELIST"] == DBNull.Value)
                            oUI.birthplacelist = null;
                        else
                        {
                            string[] sBirthplaceList = ((String)oRS["BIRTHPLACELIST"]).Split('µ');
                            oUI.birthplacelist = new List<UnIdentityBirthplace>();
                            for (int i = 0; i < sBirthplaceList.Length; i++)
                            {
                                string[] sBirthplace = sBirthplaceList[i].Split('~');
                                UnIdentityBirthplace oUIBirthplace = new UnIdentityBirthplace();
                                oUIBirthplace.city = (sBirthplace[0] == _NULL_ ? null : sBirthplace[0].Trim());
                                oUIBirthplace.state = (sBirthplace[1] == _NULL_ ? null : sBirthplace[1].Trim());
                                oUIBirthplace.postalcode = (sBirthplace[2] == _NULL_ ? null : sBirthplace[2].Trim());
                                oUIBirthplace.country = (sBirthplace[3] == _NULL_ ? null : sBirthplace[3].Trim());
                                oUIBirthplace.note = (sBirthplace[4] == _NULL_ ? null : sBirthplace[4].Trim());
                                oUI.birthplacelist.Add(oUIBirthplace);
                            }
                        }
                        // Documents have eight fields, at indexes 0 to 7. Following the subquery
                        // order, emcountry receives the issuing country and isscountry the country
                        // of issue.
                        if ((object)oRS["DOCUMENTLIST"] == DBNull.Value)
                            oUI.documentlist = null;
                        else
                        {
                            string[] sDocumentList = ((String)oRS["DOCUMENTLIST"]).Split('µ');
                            oUI.documentlist = new List<UnIdentityDocument>();
                            for (int i = 0; i < sDocumentList.Length; i++)
                            {
                                string[] sDocument = sDocumentList[i].Split('~');
                                UnIdentityDocument oUIDocument = new UnIdentityDocument();
                                oUIDocument.type = (sDocument[0] == _NULL_ ? null : sDocument[0].Trim());
                                oUIDocument.type2 = (sDocument[1] == _NULL_ ? null : sDocument[1].Trim());
                                oUIDocument.num = (sDocument[2] == _NULL_ ? null : sDocument[2].Trim());
                                oUIDocument.emcountry = (sDocument[3] == _NULL_ ? null : sDocument[3].Trim());
                                oUIDocument.issdate = (sDocument[4] == _NULL_ ? null : DateTime.ParseExact(sDocument[4], "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture).ToString("d", ci));
                                oUIDocument.isscity = (sDocument[5] == _NULL_ ? null : sDocument[5].Trim());
                                oUIDocument.isscountry = (sDocument[6] == _NULL_ ? null : sDocument[6].Trim());
                                oUIDocument.note = (sDocument[7] == _NULL_ ? null : sDocument[7].Trim());
                                oUI.documentlist.Add(oUIDocument);
                            }
                        }
                    }

                    lst.Add(oUI);

                    // Advancing the recordset is what lets the loop reach EOF and end.
                    oRS.MoveNext();
                }

                // On this path the connection is closed after the last row; the error path closes
                // it in the catch block instead.
                oCommand = null;
                oConn.Close();
                oConn = null;
            }
            catch (Exception ex)
            {
                // State 1 is ADO's open state. The connection is closed only when it is open, and
                // then the exception is passed on.
                if (oConn != null && oConn.State == 1) oConn.Close();
                throw ex;
            }
            // Returns the page of entries, which is empty when no row matches.
            return lst;
        }
    }
}
